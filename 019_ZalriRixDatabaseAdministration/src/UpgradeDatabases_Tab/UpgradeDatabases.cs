/*
 * Runs a user control that lists company databases with their versions, pre-checks those older
 * than the latest version and upgrades the checked ones one at a time on the UI thread. Showing
 * the control loads the database list if it is empty and fills the list view; checking items
 * drives the upgrade button's state and label. For each checked database the upgrade click backs
 * it up, upgrades it, runs maintenance, and on failure either restores the backup or marks the
 * database corrupted. The cancel button only sets a flag that the upgrade loop reads between
 * databases, which works because the loop pumps messages with Application.DoEvents.
 */
namespace ZalriRix.DatabaseAdministration.UpgradeDatabases_Tab
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using NorveTor.BusinessLogic;
    using NorveTor.Database;
    using NorveTor.SQL;
    using ZalriRix.DatabaseAdministration.Common;
    using ZalriRix.Messaging;

    public partial class UpgradeDatabases : UserControl
    {
        public UpgradeDatabases()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the cancel button and read at the top of each upgrade iteration; reset to false
        /// at the start of every run.
        /// </summary>
        private bool HasUserCancelled;

        private void UpgradeDatabases_Load(object sender, EventArgs e)
        {
            lblOutput.Text = String.Empty;
            
            smbListView1.GridLines = false;
            smbListView1.BorderStyle = BorderStyle.None;
            // Shrinks the list so its bottom sits 40 scaled pixels above the buttons; with a
            // factor of 1 and the designer positions that is 387 - 77 - 40 = 270.
            smbListView1.Height = btnUpgradeDatabases.Top - smbListView1.Top - (int)(40 * UIManagement.DpiFactor);
        }

        /// <summary>
        /// Builds on msg rather than returning a new string: it appends the full ToString of x,
        /// then the Message of each inner exception in turn, each after a blank line. For x
        /// wrapping inner exception B, msg gains a newline, x.ToString(), two newlines and
        /// B.Message.
        /// </summary>
        private void MoreExceptionMessage(Exception x, ref string msg)
        {            
            msg += Environment.NewLine + x.ToString();
            while(x.InnerException != null)
            {
                x = x.InnerException;
                msg += Environment.NewLine + Environment.NewLine + x.Message;                
            }
        }

        /// <summary>
        /// Locks the list, upgrade and clear buttons for the run and enables only Cancel, whose
        /// cursor stays normal so it still looks clickable under the wait cursor.
        /// </summary>
        private void btnUpgradeDatabases_Click(object sender, EventArgs e)
        {
            HasUserCancelled = false;
            lblOutput.Text = String.Empty;
            lblOutput.Refresh();
            smbListView1.Enabled = false;
            btnUpgradeDatabases.Enabled = false;
            btnClearAllSelections.Enabled = false;
            btnCancel.Enabled = true;
            Cursor = Cursors.WaitCursor;
            btnCancel.Cursor = Cursors.Default;

            // Collects backup and restore errors; any entry also suppresses the final completion
            // message.
            List<string> backupErrorList = new List<string>();
            int numUpgradedDatabases = 0;

            foreach (ListViewItem databaseItem in (smbListView1.CheckedItems))
            {
                // Lets a pending Cancel click run its handler before the next database is started,
                // so cancelling stops between databases, not during one.
                Application.DoEvents();
                if (HasUserCancelled) break;

                using(var database = Program.ConnectedServer.GetDatabase(databaseItem.Text))
                    if (!DatabaseManager.HasActiveUsers(Program.ConnectedServer, databaseItem.Text, "upgrade a database", this.FindForm()))
                        using (new MaintenanceMode(databaseItem.Text, 15, "Upgrade"))
                        {
                            lblOutput.Text = "Backing up '" + databaseItem.Text + "'...";
                            lblOutput.Refresh();

                            //create zip file before upgrade (unless disabled)
                            string BeforeUpgradeZipFilePath = "";                            
                            
                            // When the NoDatabaseBackupOnUpgrade setting is present no backup is
                            // taken and BeforeUpgradeZipFilePath stays empty, which is why the
                            // catch block only restores under the same condition.
                            if (!Sage.Settings.Application.IsSet("NoDatabaseBackupOnUpgrade"))
                            {
                                BeforeUpgradeZipFilePath = database.BackupDataAndAttachments(System.IO.Path.Combine(DatabaseManager.DefaultBackupLocation, "_UpgradedCompanies"), backupErrorList, true, false);
                                if (backupErrorList.Count > 0)
                                {
                                    lblOutput.Text = "Unable to upgrade '" + databaseItem.Text + "'";
                                    lblOutput.Refresh();
                                    MBMessageBox.mbMsgBox("Unable to upgrade '" + databaseItem.Text + "'. Backup could not be created." + "\n\n" + backupErrorList[0]);
                                }
                            }

                            // A non-empty error list skips the upgrade of this database entirely.
                            if (backupErrorList.Count > 0)
                                continue;

                            lblOutput.Text = "Upgrading the '" + databaseItem.Text + "' database...";
                            lblOutput.Refresh();
                            
                            // Exclusive access is taken before Upgrade and released after
                            // maintenance; the catch releases it too, so it is cleared whether or
                            // not the upgrade fails.
                            try
                            {
                                database.SetExclusiveAccess();
                                
                                // Upgrade the selected company's database.
                                database.Upgrade();

                                lblOutput.Text = "Tuning up the '" + databaseItem.Text + "' database...";
                                lblOutput.Refresh();
                                database.RunDatabaseMaintenance();

                                database.ClearExlusiveAccess();

                                numUpgradedDatabases++;
                                // Updates the cached DatabaseInfo so a later PopulateListControl
                                // shows this database as current and leaves it unchecked.
                                DatabaseInfo dbInfo = DatabaseManager.Databases.Find(x => x.DatabaseName == databaseItem.Text);
                                if (dbInfo != null)
                                    dbInfo.Version = DatabaseManager.LatestDatabaseVersion;

                                // Unchecks the item and gives it the disabled colour, which
                                // smbListView1_ItemChecked uses to refuse re-checking it.
                                databaseItem.Checked = false;
                                databaseItem.SubItems[1].Text = lblCurrentAppVersion.Text;
                                databaseItem.ForeColor = UIManagement.DisabledListItemColor;                            
                                smbListView1.Refresh();
                            }
                            catch (Exception ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex, "", ""); //make it easy for support and development to track these issues

                                //if there was a problem with the upgrade, then restore the database from the zip file.
                                database.ClearExlusiveAccess();
                                
                                if (!Sage.Settings.Application.IsSet("NoDatabaseBackupOnUpgrade"))
                                {
                                    // Remembers the error count so only errors added by this
                                    // restore are reported; if the list held 0 and the restore
                                    // adds 2, just those 2 are joined into the message.
                                    int errorsBeforeRestore = backupErrorList.Count;
                                    Program.ConnectedServer.RestoreDataAndAttachments(BeforeUpgradeZipFilePath, true, false, backupErrorList);
                                    string restoreResult = backupErrorList.Count > errorsBeforeRestore
                                        ? "The original database could not be restored.\r\n\r\n" + string.Join("\r\n", backupErrorList.Skip(errorsBeforeRestore)) + "\r\n"
                                        : "The original database has been restored.\r\n";
                                    string upgradeExMsg = string.Format("An error occured while attempting to upgrade the '{0}' database.\r\n\r\n{1}", databaseItem.Text, restoreResult);
                                    MoreExceptionMessage(ex, ref upgradeExMsg);
                                    MBMessageBox.mbMsgBox(upgradeExMsg); // show them the error they might send to support
                                }
                                else
                                {
                                    // With no backup to restore, the database is marked corrupted,
                                    // dropped from the manager's list and the list view is rebuilt
                                    // without it.
                                    database.MarkAsCorrupted("UpgradeFailure");
                                    string upgradeExMsg = string.Format("An error occured while attempting to upgrade the '{0}' database.\r\n\r\nThe original database has not been restored because the Global Setting 'NoDatabaseBackupOnUpgrade' is defined.\r\n\r\nThe database has been marked as 'Corrupted' and will not appear as a viable Sage 100 Contractor database.\r\n", databaseItem.Text);
                                    MoreExceptionMessage(ex, ref upgradeExMsg);
                                    MBMessageBox.mbMsgBox(upgradeExMsg); // show them the error they might send to support
                                    
                                    //After marking as corrupted, remove from list
                                    DatabaseManager.RemoveDatabaseFromList(database.Name);
                                    PopulateListControl();
                                }
                            }
                        }
            }
            // The upgrade button is not re-enabled here; smbListView1_ItemChecked re-enables it
            // when an item is checked again.
            btnCancel.Enabled = false;
            btnClearAllSelections.Enabled = true;
            Cursor = Cursors.Default;

            if (backupErrorList.Count == 0)
            {
                lblOutput.Text = numUpgradedDatabases == 1 ? "Database upgrade complete" : "Database upgrades complete";
            }
            lblOutput.Refresh();
            smbListView1.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the items from DatabaseManager.Databases, reusing existing columns and their
        /// widths from Main.Tab3Col1Width and Main.Tab3Col2Width.
        /// </summary>
        private void PopulateListControl()
        {
            smbListView1.Items.Clear();
            if (smbListView1.Columns.Count == 0)  //they can get recreated if list paint changes so don't re-add
            {
                smbListView1.Columns.Add("Company", Main.Tab3Col1Width);
                smbListView1.Columns.Add("Database Version", Main.Tab3Col2Width);
                smbListView1.Columns[0].Tag = ColumnDataType.String;
                smbListView1.Columns[1].Tag = ColumnDataType.Version;
            }

            foreach (DatabaseInfo database in DatabaseManager.Databases)
            {
                ListViewItem item = new ListViewItem(database.DatabaseName);
                item.SubItems.Add(database.Version.ToString());
                // Checking an item here raises ItemChecked, so the upgrade button state and its
                // label follow the pre-selection.
                if (database.Version < DatabaseManager.LatestDatabaseVersion)
                {
                    item.Checked = true;
                }
                else
                {
                    // Databases already at or above the latest version get the disabled colour,
                    // which marks them as not upgradable.
                    item.ForeColor = UIManagement.DisabledListItemColor;
                }

                smbListView1.Items.Add(item);
            }
        }

        private void UpgradeDatabases_Resize(object sender, EventArgs e)
        {
            // Keeps Cancel 6 pixels left of the upgrade button on the same row; with the designer
            // sizes that is 505 - 76 - 6 = 423.
            btnCancel.Location = new Point(btnUpgradeDatabases.Left - btnCancel.Width - 6, btnUpgradeDatabases.Top);
            this.Invalidate();  //redraw label that says 'output...', as if its a label it involt auto updates on size changed.
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {            
            if (MBMessageBox.mbMsgBox("Do you want to abort the running process?" + "\n\nThe process will end when the upgrade of the company currently in progress is complete.", MBMessageBox.MBButtons.YesNo) == DialogResult.Yes)
            {
                HasUserCancelled = true; 
                btnCancel.Cursor = Cursors.WaitCursor;
                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Clears any old output, then immediately unchecks disabled-colour items; that uncheck
        /// raises this event again, so the count and label logic runs for the corrected state.
        /// </summary>
        private void smbListView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            //prevent from checking an item that has already been upgraded.  Since the list is now sorted alphabetically its a bit confusing 
            //which row is disabled since its highlighted blue when selected.  

            lblOutput.Text = string.Empty;
            lblOutput.Refresh();

            if (e.Item.Checked && e.Item.ForeColor == UIManagement.DisabledListItemColor)
            {
                e.Item.Checked = false;
            }

            btnUpgradeDatabases.Enabled = smbListView1.CheckedItems.Count > 0;
            // Keeps the button label singular or plural: with 0 or 1 checked items "Upgrade
            // Databases" loses its trailing "s", and with 2 or more it regains it.
            if (smbListView1.CheckedItems.Count <= 1)
            {
                if (btnUpgradeDatabases.Text.EndsWith("s"))
                    btnUpgradeDatabases.Text = btnUpgradeDatabases.Text.Substring(0, btnUpgradeDatabases.Text.Length - 1);
            }
            else
            {
                if (!btnUpgradeDatabases.Text.EndsWith("s"))
                    btnUpgradeDatabases.Text += "s";
            }
        }

        /// <summary>
        /// Stores the user's column widths so PopulateListControl recreates columns at the same
        /// size.
        /// </summary>
        private void smbListView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0)
                Main.Tab3Col1Width = smbListView1.Columns[0].Width;
            if (e.ColumnIndex == 1)
                Main.Tab3Col2Width = smbListView1.Columns[1].Width;
        }

        /// <summary>
        /// On becoming visible, a temporary panel of the control's colour covers it while databases
        /// load and the list fills, then is disposed to reveal the finished list.
        /// </summary>
        private void UpgradeDatabases_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                using (Panel temp = new Panel()) // to workaround graphical glitch cause by the progress form being covered
                {
                    //listview control does not lose visibility. Control UI error when appearing late.  Added this to workaround paint errors
                    temp.BackColor = BackColor;
                    temp.Location = Location;
                    temp.Parent = this;
                    temp.Size = Size;
                    temp.BringToFront();
                    Application.DoEvents();
                    // Holds the covering panel on screen for 200 ms after pumping messages so the
                    // repaint happens behind it.
                    Thread.Sleep(200);

                    // Loads the databases only when the list is empty, so returning to the control
                    // reuses the cached list.
                    if (DatabaseManager.Databases.Count == 0)
                        DatabaseManager.LoadAllDatabases();

                    if (DatabaseManager.LatestDatabaseVersion != null)
                    {
                        lblCurrentAppVersion.Text = DatabaseManager.LatestDatabaseVersion.ToString();
                        // Places the version text just after the end of the label4 text,
                        // overlapping it by 4 pixels.
                        lblCurrentAppVersion.Left = label4.Right - 4;
                    }

                    PopulateListControl();

                    //trigger refresh of list view with only the CheckedItems selected
                    btnUpgradeDatabases.Enabled = smbListView1.CheckedItems.Count > 0;

                    Application.DoEvents();
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Draws the list view's border on the control itself, since Load turns off the list's own
        /// border.
        /// </summary>
        private void UpgradeDatabases_Paint(object sender, PaintEventArgs e)
        {
            UIManagement.DrawCustomSMBListViewBorder(e, smbListView1);
        }

        /// <summary>
        /// Unchecking each item raises ItemChecked, which disables the upgrade button once none
        /// remain; focus then returns to the list.
        /// </summary>
        private void btnClearAllSelections_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in smbListView1.CheckedItems)
            {
                item.Checked = false;
            }
            smbListView1.Select();
        }
    }
}
