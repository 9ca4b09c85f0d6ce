using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Small progress window for long loops that run on the UI thread. The caller sets
    /// TotalRecordCount, calls RefreshProgress for each record and stops when CancelReport turns
    /// true; RefreshProgress lets the window handle its own events, so Cancel can be pressed.
    /// </summary>
    public class ProgressIndicator : Form
    {
        private readonly Label descriptionLabel = new Label();
        private readonly Label detailLabel = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button cancelButton = new Button();
        private int totalRecordCount;

        public ProgressIndicator() : this(1.0)
        {
        }

        public ProgressIndicator(double dpiFactor)
        {
            int Scale(int value) { return (int)(value * dpiFactor); }

            Text = "Progress";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(Scale(360), Scale(120));

            descriptionLabel.SetBounds(Scale(12), Scale(10), Scale(336), Scale(18));
            detailLabel.SetBounds(Scale(12), Scale(30), Scale(336), Scale(18));
            progressBar.SetBounds(Scale(12), Scale(52), Scale(336), Scale(20));
            cancelButton.SetBounds(Scale(273), Scale(82), Scale(75), Scale(26));
            cancelButton.Text = "Cancel";
            cancelButton.Click += delegate { CancelReport = true; cancelButton.Enabled = false; };

            Controls.AddRange(new Control[] { descriptionLabel, detailLabel, progressBar, cancelButton });
        }

        /// <summary>
        /// True once the user has pressed Cancel.
        /// </summary>
        public bool CancelReport { get; private set; }

        public string ProgressTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        public string StaticDescription
        {
            get { return descriptionLabel.Text; }
            set { descriptionLabel.Text = value; }
        }

        public bool CancelVisible
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }

        public int TotalRecordCount
        {
            get { return totalRecordCount; }
            set
            {
                totalRecordCount = Math.Max(0, value);
                progressBar.Maximum = Math.Max(1, totalRecordCount);
            }
        }

        public void RefreshProgress(int currentRecord, string description)
        {
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, currentRecord));
            detailLabel.Text = description;
            Application.DoEvents();
        }

        /// <summary>
        /// Shows the record number and name being worked on; a zero record number shows the name
        /// alone.
        /// </summary>
        public void RefreshProgress(int currentRecord, decimal recordNumber, string name)
        {
            RefreshProgress(currentRecord, recordNumber == decimal.Zero ? name : recordNumber + " " + name);
        }
    }
}
