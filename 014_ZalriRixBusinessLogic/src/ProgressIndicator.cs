using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Small modeless window that shows how far a long job has come: a title, a fixed
    /// description, a line about the current item, a progress bar and a Cancel button.
    /// The caller sets TotalRecordCount, shows the window, and calls RefreshProgress with the
    /// number of records done; it polls Cancel between records and closes the window itself.
    /// </summary>
    public class ProgressIndicator : Form
    {
        private readonly Label staticDescriptionLabel = new Label();
        private readonly Label currentItemLabel = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button cancelButton = new Button();

        private int totalRecordCount;
        private int currentCount;

        public ProgressIndicator() : this(1.0)
        {
        }

        /// <param name="dpiFactor">Scale of the screen against 96 dpi; sizes are multiplied by it.</param>
        public ProgressIndicator(double dpiFactor)
        {
            int Scale(int value) => (int)(value * dpiFactor);

            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ControlBox = false;
            this.ClientSize = new Size(Scale(400), Scale(130));

            staticDescriptionLabel.SetBounds(Scale(12), Scale(10), Scale(376), Scale(18));
            currentItemLabel.SetBounds(Scale(12), Scale(30), Scale(376), Scale(18));
            progressBar.SetBounds(Scale(12), Scale(54), Scale(376), Scale(22));
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            cancelButton.SetBounds(Scale(156), Scale(90), Scale(88), Scale(28));
            cancelButton.Text = "Cancel";
            cancelButton.Click += (sender, e) => Cancel = true;

            this.Controls.Add(staticDescriptionLabel);
            this.Controls.Add(currentItemLabel);
            this.Controls.Add(progressBar);
            this.Controls.Add(cancelButton);
            this.CancelButton = cancelButton;
        }

        /// <summary>
        /// Set once the user presses Cancel; it stays set.
        /// </summary>
        public bool Cancel { get; private set; }

        /// <summary>
        /// The same flag under the name the report loops (012) read.
        /// </summary>
        public bool CancelReport
        {
            get { return Cancel; }
        }

        public string ProgressTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string StaticDescription
        {
            get { return staticDescriptionLabel.Text; }
            set { staticDescriptionLabel.Text = value; }
        }

        public bool CancelVisible
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }

        /// <summary>
        /// The count that stands for a full bar. Zero or less leaves the bar empty.
        /// </summary>
        public int TotalRecordCount
        {
            get { return totalRecordCount; }
            set
            {
                totalRecordCount = value;
                progressBar.Maximum = Math.Max(value, 1);
                SetBarValue(currentCount);
            }
        }

        /// <summary>
        /// Moves the bar to count records of TotalRecordCount and shows description as the
        /// current item. Counts beyond the total show a full bar.
        /// </summary>
        public void RefreshProgress(int count, string description)
        {
            currentCount = count;
            SetBarValue(count);
            currentItemLabel.Text = description ?? string.Empty;
            this.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Shows the record number and name being worked on; a zero record number shows the name
        /// alone.
        /// </summary>
        public void RefreshProgress(int count, decimal recordNumber, string name)
        {
            RefreshProgress(count, recordNumber == decimal.Zero ? name : recordNumber + " " + name);
        }

        /// <summary>
        /// The count last given to RefreshProgress, as the bar shows it (0 to TotalRecordCount).
        /// </summary>
        public int GetProgressValue()
        {
            return progressBar.Value;
        }

        private void SetBarValue(int count)
        {
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(count, progressBar.Maximum));
        }
    }
}
