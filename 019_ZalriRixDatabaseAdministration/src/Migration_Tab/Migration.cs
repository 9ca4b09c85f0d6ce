using System.Windows.Forms;
using ZalriRix.DatabaseAdministration.Common;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    /// <summary>
    /// The working panel that Main shows for the Migration node. Migrator.MigrateIt reports into
    /// its output label and log link, reads the company administrator from its login list, and
    /// disables its controls while a migration runs.
    /// </summary>
    public class Migration : UserControl
    {
        public int SelectedOperationIndex;

        internal Label lblOutput = new Label { AutoSize = true, Dock = DockStyle.Bottom };
        internal LinkLabel lnkLogFile = new LinkLabel { AutoSize = true, Dock = DockStyle.Bottom, Visible = false };
        internal ComboBox cmbSqlLogins = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal Button btnCancel = new Button { Text = "Cancel" };
        internal Button btnBrowseDataFolder = new Button { Text = "Browse..." };
        internal ScheduleSettings scheduleSettings1 = new ScheduleSettings { Visible = false };

        public Migration()
        {
            Controls.AddRange(new Control[] { lblOutput, lnkLogFile, cmbSqlLogins, btnCancel, btnBrowseDataFolder, scheduleSettings1 });
        }

        /// <summary>
        /// Enables or disables the panel's inputs; Cancel stays usable while a migration runs.
        /// </summary>
        internal void SetControlsEnablement(bool enabled)
        {
            cmbSqlLogins.Enabled = enabled;
            btnBrowseDataFolder.Enabled = enabled;
            scheduleSettings1.SetEnablement(enabled);
        }
    }
}
