using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.PathUtilities;

namespace ZalriRix.DatabaseAdministration
{
    /// <summary>
    /// Asks on which drive the program's data (the Sage100Con folder) goes, when no data folder
    /// has been chosen yet. DriveSelected stays empty when the user cancels.
    /// </summary>
    internal class DataLocationPrompt : Form
    {
        internal static string DriveSelected { get; private set; } = string.Empty;

        private readonly ComboBox cmbDrives = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 40), Width = 200 };

        /// <summary>
        /// True while the data root is unset or its folder does not exist.
        /// </summary>
        internal static bool NeedsDataLocation()
        {
            string root = PathHelper.DataDirectoryRootOnServer;
            return string.IsNullOrEmpty(root) || !Directory.Exists(root);
        }

        public DataLocationPrompt()
        {
            Text = "Data Location";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(340, 110);

            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady))
                cmbDrives.Items.Add(drive.RootDirectory.FullName);
            if (cmbDrives.Items.Count > 0)
                cmbDrives.SelectedIndex = 0;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, 76) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, 76) };
            DriveSelected = string.Empty;
            ok.Click += (s, e) => DriveSelected = cmbDrives.SelectedItem as string ?? string.Empty;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { new Label { Text = "Drive for the Sage 100 Contractor data:", Location = new Point(12, 15), AutoSize = true }, cmbDrives, ok, cancel });
        }
    }
}
