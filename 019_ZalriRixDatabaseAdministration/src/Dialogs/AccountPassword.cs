/*
 * Shows a small modal dialog that takes the Windows password for the nightly task account. It
 * stores the password in TaskManager.userAccountPassword only when OK is pressed with text
 * entered. Cancel, Escape or closing the dialog leaves the stored password unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// Asks for the password of the Windows account that the nightly tasks run as
    /// (TaskManager.userAccountForTasks); OK keeps it in TaskManager.userAccountPassword.
    /// </summary>
    internal class AccountPassword : Form
    {
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 56), Width = 360 };

        public AccountPassword()
        {
            Text = "Nightly Task Account";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(384, 130);

            // The account name is read once here, so TaskManager.userAccountForTasks must be set
            // before the dialog is created.
            var label = new Label { AutoSize = false, Location = new Point(12, 9), Size = new Size(360, 40), Text = "Enter the Windows password of “" + TaskManager.userAccountForTasks + "”, the account the nightly task runs as." };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 92) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 92) };
            ok.Click += (s, e) =>
            {
                if (txtPassword.Text.Length == 0)
                {
                    // The OK button has already set the form's DialogResult to OK when Click runs.
                    // Resetting it to None keeps the dialog open when the password is empty.
                    DialogResult = DialogResult.None;
                    return;
                }
                TaskManager.userAccountPassword = txtPassword.Text;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, txtPassword, ok, cancel });
        }
    }
}
