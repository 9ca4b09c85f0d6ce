/*
 * Shows a modal dialog for an administrator user name and password, with an option to remember
 * them. The constructor tries the saved credentials first. When both the name and the password are
 * non-empty, it fills the fields and sets Prefilled, which has no setter and so can change only
 * here. After OK, the caller reads the entered values through Username, Password and Remember.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
    /// <summary>
    /// Asks for the Microsoft Entra (Azure AD) administrator that installs the application proxy
    /// connector. Saved credentials (Credentials) fill it in, and Prefilled is then true so the
    /// caller need not show it.
    /// </summary>
    internal class AzureLogin : Form
    {
        private readonly TextBox txtUsername = new TextBox { Location = new Point(110, 12), Width = 260 };
        private readonly TextBox txtPassword = new TextBox { Location = new Point(110, 42), Width = 260, UseSystemPasswordChar = true };
        private readonly CheckBox chkRemember = new CheckBox { Location = new Point(110, 72), AutoSize = true, Text = "Remember these credentials" };

        public bool Prefilled { get; }
        /// <summary>
        /// The user name is trimmed, but the password is returned exactly as typed.
        /// </summary>
        public string Username => txtUsername.Text.Trim();
        public string Password => txtPassword.Text;
        public bool Remember => chkRemember.Checked;

        public AzureLogin()
        {
            Text = "Azure Administrator";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(384, 140);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(214, 104) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(295, 104) };
            ok.Click += (s, e) =>
            {
                // An empty name or password resets DialogResult, which the OK button set before
                // Click, so the dialog stays open.
                if (Username.Length == 0 || Password.Length == 0)
                    DialogResult = DialogResult.None;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] {
                new Label { Text = "User name:", Location = new Point(12, 15), AutoSize = true }, txtUsername,
                new Label { Text = "Password:", Location = new Point(12, 45), AutoSize = true }, txtPassword,
                chkRemember, ok, cancel });

            // Saved values are used only if loading succeeds and neither value is empty; otherwise
            // the fields stay blank and Prefilled stays false.
            if (Credentials.LoadCredentials(out string username, out string password, out bool remember) && username.Length > 0 && password.Length > 0)
            {
                txtUsername.Text = username;
                txtPassword.Text = password;
                chkRemember.Checked = remember;
                Prefilled = true;
            }
        }
    }
}
