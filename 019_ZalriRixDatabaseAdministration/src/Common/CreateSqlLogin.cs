/*
 * Builds a panel of WinForms controls for a new SQL Server login and exposes its values through
 * small getters. The authentication list's index doubles as the Server.Authentication value, so
 * the getters and the password enablement both compare SelectedIndex with that enum. Every field
 * change raises Changed, which lets the host re-check its own state. SetEnablement lets the host
 * lock or unlock the whole panel without breaking the password rule.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// The fields for a new server login: authentication kind, login name, password, and whether it joins sysadmin.
    /// The list order of cmbAuthentication follows Server.Authentication (0 Windows, 1 SQL Server).
    /// </summary>
    public class CreateSqlLogin : UserControl
    {
        internal Label label2;
        internal ComboBox cmbAuthentication;
        internal Label lblUserName;
        internal TextBox txtUserName;
        internal Label lblPassword;
        internal TextBox txtPassword;
        internal CheckBox chkAddSysAdminRole;

        /// <summary>
        /// Raised when any of the fields changes.
        /// </summary>
        public event EventHandler Changed;

        public CreateSqlLogin()
        {
            label2 = new Label { AutoSize = true, Location = new Point(50, 4), ForeColor = Color.White, Text = "Authentication:" };
            cmbAuthentication = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(200, 4), Width = 300 };
            cmbAuthentication.Items.AddRange(new object[] { "Windows Authentication", "SQL Server Authentication" });
            lblUserName = new Label { AutoSize = true, Location = new Point(50, 48), ForeColor = Color.White, Text = "Login name:" };
            txtUserName = new TextBox { Location = new Point(200, 48), Width = 296 };
            lblPassword = new Label { AutoSize = true, Location = new Point(50, 94), ForeColor = Color.White, Text = "Password:" };
            txtPassword = new TextBox { Location = new Point(200, 94), Width = 296, UseSystemPasswordChar = true };
            chkAddSysAdminRole = new CheckBox { AutoSize = true, Location = new Point(200, 136), ForeColor = Color.White, Text = "Add to the sysadmin server role" };

            cmbAuthentication.SelectedIndexChanged += (s, e) =>
            {
                // A Windows login has no password of its own.
                bool isSql = cmbAuthentication.SelectedIndex == (int)Server.Authentication.Sql;
                // The password box is enabled only for SQL Server Authentication. A change of list
                // selection updates this before Changed is raised, so handlers see the new state.
                lblPassword.Enabled = txtPassword.Enabled = isSql;
                OnChanged();
            };
            txtUserName.TextChanged += (s, e) => OnChanged();
            txtPassword.TextChanged += (s, e) => OnChanged();
            chkAddSysAdminRole.CheckedChanged += (s, e) => OnChanged();

            Controls.AddRange(new Control[] { label2, cmbAuthentication, lblUserName, txtUserName, lblPassword, txtPassword, chkAddSysAdminRole });
        }

        internal void SetEnablement(bool enabled)
        {
            foreach (Control control in Controls)
                control.Enabled = enabled;
            // Re-applies the password rule after enabling everything, so turning the panel back on
            // doesn't enable the password box for a Windows login.
            if (enabled)
                lblPassword.Enabled = txtPassword.Enabled = cmbAuthentication.SelectedIndex == (int)Server.Authentication.Sql;
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal Server.Authentication GetAuthentication()
        {
            // With nothing selected, SelectedIndex is -1 and is cast as it stands, so it equals
            // neither Windows nor Sql.
            return (Server.Authentication)cmbAuthentication.SelectedIndex;
        }

        internal string GetLoginName()
        {
            // Surrounding spaces are dropped from the name; the password is never trimmed.
            return txtUserName.Text.Trim();
        }

        internal string GetPassword()
        {
            // A Windows login gets an empty password even if text was typed earlier, and so does
            // an unselected list.
            return GetAuthentication() == Server.Authentication.Sql ? txtPassword.Text : string.Empty;
        }

        internal bool GetIncludeSysAdminRole()
        {
            return chkAddSysAdminRole.Checked;
        }
    }
}
