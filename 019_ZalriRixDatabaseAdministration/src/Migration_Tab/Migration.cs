/*
 * Lets a user move a company's data from a company data folder into a new company on the connected
 * server, or copy that folder's custom reports to one login. Main sets SelectedOperationIndex and
 * then shows the panel. Each show re-reads the server's logins and switches the prompts and button
 * between the two modes, while Load places the fields. The Do It button checks the input for the
 * chosen mode and hands the panel and its feedback controls to Migrator or FileMover, so they can
 * write progress and disable the inputs; the finally block always enables them again. Cancel only
 * raises the shared Utilities.HasUserCancelled flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.PathUtilities;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    /// <summary>
    /// The working panel that Main shows for the Migration node. Migrator.MigrateIt reports into
    /// its output label and log link, reads the company administrator from its login list, and
    /// disables its controls while a migration runs. Migrate Company Data starts MigrateIt with the
    /// 19.8 data folder, the new company's name and its administrator; Migrate Custom Reports
    /// copies the folder's custom reports and report forms into the chosen login's user data folder.
    /// </summary>
    public class Migration : UserControl
    {
        /// <summary>
        /// The member order is the SelectedOperationIndex contract, the order of the node's children.
        /// </summary>
        private enum Operation
        {
            MigrateCompanyData,
            MigrateCustomReports
        }

        /// <summary>
        /// Set by the caller before the panel is shown, then cast to Operation. 0 selects company
        /// data; any other value takes the custom-reports path in both VisibleChanged and
        /// btnDoIt_Click.
        /// </summary>
        public int SelectedOperationIndex;

        /// <summary>
        /// UseMnemonic is off so an ampersand in a company, login or error text is shown as typed
        /// rather than turned into an access-key underline.
        /// </summary>
        internal Label lblOutput = new Label { AutoSize = true, ForeColor = UIManagement.FeedbackTextColor, Location = new Point(38, 426), Anchor = AnchorStyles.Bottom | AnchorStyles.Left, UseMnemonic = false };
        /// <summary>
        /// Hidden again each time the panel is shown. The link opens ErrorHandler.TerseLogFile with
        /// the program the shell associates with that file.
        /// </summary>
        internal LinkLabel lnkLogFile = new LinkLabel { AutoSize = true, Text = "View the migration log", LinkColor = Color.White, Location = new Point(38, 395), Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Visible = false };
        internal Label lblDataFolder = new Label { AutoSize = true, ForeColor = UIManagement.EnabledTextColor, Location = new Point(38, 44), Text = "Select the 19.8 company data folder:" };
        internal TextBox txtDataFolderToMigrate = new TextBox { BackColor = UIManagement.ControlBackColor, Location = new Point(264, 40), Size = new Size(290, 25) };
        internal Button btnBrowseDataFolder = new Button { Text = "Browse...", BackColor = UIManagement.ControlBackColor, FlatStyle = FlatStyle.Flat, ForeColor = Color.Black, Location = new Point(560, 38), Size = new Size(92, 28) };
        internal Label lblCompanyName = new Label { AutoSize = true, ForeColor = UIManagement.EnabledTextColor, Location = new Point(38, 84), Text = "Enter a name for the new company:" };
        internal TextBox txtCompanyName = new TextBox { BackColor = UIManagement.ControlBackColor, Location = new Point(264, 80), Size = new Size(388, 25), MaxLength = 80 };
        internal Label lblSqlLogins = new Label { AutoSize = true, ForeColor = UIManagement.EnabledTextColor, Location = new Point(38, 124) };
        /// <summary>
        /// Sorted, so item positions do not follow SqlLogins; the chosen login is passed on by its
        /// name (cmbSqlLogins.Text), and the index is only tested against -1.
        /// </summary>
        internal ComboBox cmbSqlLogins = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, BackColor = UIManagement.ControlBackColor, FlatStyle = FlatStyle.Flat, Sorted = true, Location = new Point(264, 120), Size = new Size(388, 25) };
        /// <summary>
        /// Shown only for company data; its time and retention lists are reset to the last used
        /// values on every show.
        /// </summary>
        internal ScheduleSettings scheduleSettings1 = new ScheduleSettings { Visible = false, BackColor = UIManagement.WorkingAreaBackColor, Location = new Point(0, 160), Size = new Size(696, 148) };
        internal ProgressBar progressBar = new ProgressBar { Location = new Point(38, 320), Size = new Size(614, 16) };
        internal Label lblErrorCount = new Label { AutoSize = true, ForeColor = UIManagement.FeedbackTextColor, Location = new Point(38, 345) };
        internal Button btnCancel = new Button { Text = "Cancel", BackColor = UIManagement.ControlBackColor, FlatStyle = FlatStyle.Flat, ForeColor = Color.Black, Location = new Point(370, 387), Size = new Size(138, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Enabled = false };
        internal Button btnDoIt = new Button { BackColor = UIManagement.ControlBackColor, FlatStyle = FlatStyle.Flat, ForeColor = Color.Black, Location = new Point(514, 387), Size = new Size(138, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

        /// <summary>
        /// Replaced by a fresh list from the server on each show while connected; MigrateIt
        /// receives it together with the chosen name.
        /// </summary>
        private List<NorveTor.SQL.Server.Login> SqlLogins = new List<NorveTor.SQL.Server.Login>();

        public Migration()
        {
            BackColor = UIManagement.WorkingAreaBackColor;
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Size = new Size(696, 455);
            Controls.AddRange(new Control[] { lblOutput, lnkLogFile, lblDataFolder, txtDataFolderToMigrate, btnBrowseDataFolder, lblCompanyName, txtCompanyName, lblSqlLogins, cmbSqlLogins, scheduleSettings1, progressBar, lblErrorCount, btnCancel, btnDoIt });

            VisibleChanged += Migration_VisibleChanged;
            Load += Migration_Load;
            btnBrowseDataFolder.Click += btnBrowseDataFolder_Click;
            btnCancel.Click += (sender, e) => Utilities.HasUserCancelled = true;
            btnDoIt.Click += btnDoIt_Click;
            lnkLogFile.LinkClicked += (sender, e) => Process.Start(ErrorHandler.TerseLogFile);
        }

        /// <summary>
        /// Laid out as the sibling panels are: the fields start right of the longest prompt, and the
        /// schedule's lists line up with the button.
        /// </summary>
        private void Migration_Load(object sender, EventArgs e)
        {
            // The fields' left edge is measured from the longest prompt text rather than from
            // lblSqlLogins, whose text changes with the mode, so both modes share one layout. For
            // example, a 240-pixel prompt at DpiFactor 1 gives 38 + 240 + 10 = 288.
            int left = lblDataFolder.Left + TextRenderer.MeasureText("Select the login to receive the reports:", Font).Width + (int)(10 * UIManagement.DpiFactor);
            txtDataFolderToMigrate.Left = txtCompanyName.Left = cmbSqlLogins.Left = left;
            // Continuing the example, the folder box stops 6 pixels short of Browse, 560 - 6 - 288
            // = 266 wide, and the name and login fields run to the button's right edge, 652 - 288
            // = 364 wide.
            txtDataFolderToMigrate.Width = btnBrowseDataFolder.Left - (int)(6 * UIManagement.DpiFactor) - left;
            txtCompanyName.Width = cmbSqlLogins.Width = btnDoIt.Right - left;
            scheduleSettings1.AlignWith(btnDoIt, lblDataFolder.Left);
        }

        private void Migration_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;

            bool companyData = (Operation)SelectedOperationIndex == Operation.MigrateCompanyData;
            lblCompanyName.Visible = txtCompanyName.Visible = scheduleSettings1.Visible = companyData;
            lblSqlLogins.Text = companyData ? "Select a company administrator:" : "Select the login to receive the reports:";
            btnDoIt.Text = companyData ? "Migrate Company" : "Migrate Reports";
            // Every show clears the previous run's messages and link, so old results do not stay
            // on screen.
            lblOutput.Text = lblErrorCount.Text = string.Empty;
            lnkLogFile.Visible = false;
            scheduleSettings1.SetCombosToLastUsedValues();

            // Cleared even when no server is connected; with no login selected, the reports path
            // then stops at the 'select a login' message.
            cmbSqlLogins.Items.Clear();
            if (Program.ConnectedServer != null)
            {
                SqlLogins = Program.ConnectedServer.GetServerLogins();
                foreach (var login in SqlLogins)
                    cmbSqlLogins.Items.Add(login.Name);
            }
        }

        private void btnBrowseDataFolder_Click(object sender, EventArgs e)
        {
            // SelectedPath starts at the typed folder, so the dialog opens there; cancelling
            // leaves the text unchanged.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = "Select the folder of the company to migrate", SelectedPath = txtDataFolderToMigrate.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtDataFolderToMigrate.Text = dialog.SelectedPath;
            }
        }

        private void btnDoIt_Click(object sender, EventArgs e)
        {
            try
            {
                if ((Operation)SelectedOperationIndex == Operation.MigrateCompanyData)
                {
                    // Whitespace counts as empty, e.g. "   " trims to length 0. The return still
                    // passes through finally, which re-enables the controls.
                    if (txtCompanyName.Text.Trim().Length == 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first enter a name for the new company.");
                        txtCompanyName.Focus();
                        return;
                    }
                    // Here only the name is checked. The folder, the administrator's name (empty
                    // when none is chosen) and the connection's credentials go to MigrateIt as
                    // they are, along with the panel it disables while running.
                    Migrator.MigrateIt(this, txtDataFolderToMigrate, txtCompanyName.Text.Trim(), SqlLogins, cmbSqlLogins.Text, DatabaseManager.DataSource, Program.ConnectedServer.UserName, Program.ConnectedServer.Password, lblOutput, lblErrorCount, progressBar);
                }
                else if (cmbSqlLogins.SelectedIndex == -1)
                {
                    // Copying reports needs a login, because that login's user data folder is the
                    // copy's target.
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select a login.");
                }
                else
                {
                    // The share as a full path: under Mono, Path.GetDirectoryName turns "\\server\share" into "\\server/share", which no folder call takes.
                    FileMover.CopyCustomReportFiles(txtDataFolderToMigrate.Text, System.IO.Path.GetFullPath(PathHelper.UserAppDataRootSQL(cmbSqlLogins.Text)), lblOutput, lblErrorCount);
                    // Written after the copy returns, so it replaces whatever
                    // CopyCustomReportFiles left in lblOutput; if the copy throws, the catch
                    // writes the error instead.
                    lblOutput.Text = "The custom reports have been copied for '" + cmbSqlLogins.Text + "'";
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // The message names the mode that failed, e.g. "Unable to migrate the selected
                // company: " followed by the exception's message. ErrorHandler.Close runs only on
                // the company path.
                lblOutput.Text = "Unable to migrate the selected " + ((Operation)SelectedOperationIndex == Operation.MigrateCompanyData ? "company: " : "reports: ") + ex.Message;
                if ((Operation)SelectedOperationIndex == Operation.MigrateCompanyData)
                    ErrorHandler.Close();
            }
            finally
            {
                // Runs after success, failure and the validation returns alike, so the cursor and
                // inputs are restored whatever state the migration left them in.
                Cursor = Cursors.Default;
                SetControlsEnablement(true);
            }
        }

        /// <summary>
        /// Enables or disables the panel's inputs; Cancel stays usable while a migration runs.
        /// </summary>
        internal void SetControlsEnablement(bool enabled)
        {
            cmbSqlLogins.Enabled = enabled;
            btnBrowseDataFolder.Enabled = enabled;
            txtDataFolderToMigrate.Enabled = txtCompanyName.Enabled = btnDoIt.Enabled = enabled;
            scheduleSettings1.SetEnablement(enabled);
        }
    }
}
