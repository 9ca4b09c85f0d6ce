/*
 * A modal dialog for editing a task's text. The caller sets TaskText, shows the form and reads
 * TaskText back only when IsOK is true. OK sets IsOK to true before closing, and Cancel or Escape
 * set it to false. The text box stretches with the form and the buttons stay at the bottom right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Edits the text of a desktop task: TaskText goes in and comes back changed when the user
    /// presses OK, which IsOK tells.
    /// </summary>
    public class TextEdit : Form
    {
        private readonly TextBox txtTask;
        private readonly Button btnOK;
        private readonly Button btnCancel;

        public TextEdit()
        {
            txtTask = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            // Layout is suspended while the children are placed, then resumed without forcing a
            // layout pass.
            SuspendLayout();
            txtTask.Multiline = true;
            txtTask.ScrollBars = ScrollBars.Vertical;
            txtTask.SetBounds(8, 8, 304, 80);
            // Anchored on all four sides, the text box grows with the form while the buttons,
            // anchored bottom-right, keep their corner.
            txtTask.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            btnOK.Text = "OK";
            btnOK.SetBounds(156, 96, 75, 23);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // IsOK is set before Close, so it is already true when ShowDialog returns.
            btnOK.Click += (sender, e) => { IsOK = true; Close(); };
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(237, 96, 75, 23);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Click += (sender, e) => { IsOK = false; Close(); };
            Controls.Add(txtTask);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Escape clicks Cancel, so closing with Escape also sets IsOK to false.
            CancelButton = btnCancel;
            ClientSize = new Size(320, 127);
            Text = "Edit Task Text";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        public string TaskText
        {
            get { return txtTask.Text; }
            set { txtTask.Text = value; }
        }

        /// <summary>True when the dialog was closed with OK.</summary>
        public bool IsOK { get; private set; }
    }
}
