/*
 * Hosts a Windows Forms user control with five groups of administration tools for the connected
 * SQL Server host and its company databases: a health dashboard, server tools, per-company tools,
 * copying of per-user files, and running a support SQL script against one company. The public
 * SelectedOperationIndex picks the group. ToolBox_VisibleChanged and ConfigureFormForSelectedTask
 * show that group's panels and relabel the single action button btnDoIt, whose click hands the
 * group to RunTask. RunTask reads the checked radio button or the filled inputs and does the work
 * through Program.ConnectedServer, DatabaseManager and the utility classes. SetButtonEnablement
 * decides from the current inputs whether btnDoIt may be pressed, and SetControlsEnablement greys
 * the control during long steps. The dashboard keeps its last measurements in static fields so the
 * 'view details' links can show them later.
 */
using Microsoft.VisualBasic.FileIO;
using NorveTor.Database;
using Sage.InProductMessaging.Common;
using NorveTor.SQL;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// The panels share one area near the top of the control and overlap, so only the panels for
    /// the current Operation are made visible; the status label lblOutput and the action button
    /// btnDoIt are used by every group.
    /// </summary>
    public class ToolBox : UserControl
    {
        #region Constructor

        /// <summary>
        /// Builds the controls. Unless the application setting ShowAllToolBoxTools is set, it then
        /// trims the radio buttons by host type: when Cloud.IsSageCloud() is true it hides seven
        /// server tools and one company tool and moves the rest to close the gaps; otherwise only
        /// the machine-restart option is hidden.
        /// </summary>
        public ToolBox()
        {
            InitializeComponent();

            if (Sage.Settings.Application.IsSet("ShowAllToolBoxTools") == false)
            {
                if (Cloud.IsSageCloud())
                {
                    this.rdoStartProfiler.Visible = false;
                    this.rdoOpenSupportConsole.Visible = false;
                    this.rdoRestoreFilePermissions.Visible = false;
                    this.rdoRestoreFirewallRules.Visible = false;
                    this.rdoSetPowerPlan.Visible = false;
                    this.rdoMoveTempdbToSageLocation.Visible = false;
                    this.rdoMoveTempdbToSqlServerLocation.Visible = false;

                    //Shift radio buttons upwards:
                    int topYStart = this.rdoRestoreFilePermissions.Top;
                    // The row pitch comes from two adjacent rows. With the positions set in
                    // InitializeComponent, rdoStartProfiler is at 18 and rdoRemoveOrphanedShares
                    // at 50, so the pitch is 32. The rows then restart at
                    // rdoRestoreFilePermissions' top of 114, giving 114, 146, 178, 210 and 242 for
                    // the five options left visible. topYStart is read before any button moves,
                    // and rdoRestoreFilePermissions is only hidden, so its top stays valid.
                    int y = this.rdoRemoveOrphanedShares.Top - this.rdoStartProfiler.Top;
                    this.rdoRemoveOrphanedShares.Top = topYStart;
                    this.rdoRemoveOrphanedTasks.Top = topYStart + y;
                    this.rdoCreateSYSTEMLogin.Top = topYStart + y * 2;
                    this.rdoOpenLog.Top = topYStart + y * 3;
                    this.rdoRestartMachine.Top = topYStart + y * 4;

                    //Company options:
                    this.rdoRestoreFilePermissionsForSingleCompany.Visible = false;

                    // Each assignment reads the next button's Top before that button is moved, so
                    // the chain only works in this order. With the InitializeComponent positions,
                    // the four buttons each move down one slot (16 to 48, 48 to 80, 80 to 112, 112
                    // to 144). The last takes the slot of the hidden single-company permissions
                    // option, and the first slot at 16 is left empty.
                    this.rdoReportRogueDataModifications.Top = this.rdoReportRogueSchemaChanges.Top;
                    this.rdoReportRogueSchemaChanges.Top = this.rdoRebuildFieldDefinitions.Top;
                    this.rdoRebuildFieldDefinitions.Top = this.rdoRunCheckDB.Top;
                    this.rdoRunCheckDB.Top = this.rdoRestoreFilePermissionsForSingleCompany.Top;


                }
                else
                {
                    // When the cloud check is false, only the restart option is hidden; everything
                    // else keeps its InitializeComponent position.
                    this.rdoRestartMachine.Visible = false;
                }
            }
        }
        /// <summary>
        /// Places the company tools panel below the company selector, with a 16-pixel gap scaled by
        /// DpiFactor; at a factor of 1.5 the gap is 24 pixels. It then gives each checkbox list one
        /// headerless, borderless column and calls ToolBox_Resize to repaint the combo boxes.
        /// </summary>
        public void ToolBox_Load(object sender, EventArgs e)
        {
            this.pnlCompanyTools.Top = this.pnlSelectDatabase.Bottom + (int)(16m * ZalriRix.DatabaseAdministration.Common.UIManagement.DpiFactor);


            // The single column spans the list width less 24 pixels; with the list width of 288
            // set in InitializeComponent that is 264.
            this.lstCopyToUsers.Columns.Add("Company Users", this.lstCopyToUsers.Width - 24);
            this.lstCopyToUsers.HeaderStyle = ColumnHeaderStyle.None;
            this.lstCopyToUsers.GridLines = false;
            this.lstCopyToUsers.BorderStyle = BorderStyle.None;

            this.lstFilesToCopy.Columns.Add("User Files", this.lstFilesToCopy.Width - 24);
            this.lstFilesToCopy.HeaderStyle = ColumnHeaderStyle.None;
            this.lstFilesToCopy.GridLines = false;
            this.lstFilesToCopy.BorderStyle = BorderStyle.None;

            ToolBox_Resize(sender, e);
        }

        /// <summary>
        /// Rebuilds cmbDatabases from DatabaseManager.Databases, the cached list that
        /// ToolBox_VisibleChanged fills through LoadAllDatabases when it is empty. Clearing first
        /// stops repeated calls from duplicating names, and the sorted combo box orders them.
        /// </summary>
        private void LoadDatabaseList()
        {
            this.cmbDatabases.Items.Clear();

            foreach (NorveTor.Database.DatabaseInfo dbInfo in DatabaseManager.Databases)
            {
                this.cmbDatabases.Items.Add(dbInfo.DatabaseName);
            }
        }
        /// <summary>
        /// Switches the visible panels and the action button's caption and tooltip for the given
        /// Operation. The switch happens beneath a temporary panel the size of this control,
        /// brought to the front and painted with DoEvents and a 200 ms pause. Disposing the panel
        /// at the end of the using block uncovers the new layout.
        /// </summary>
        private void ConfigureFormForSelectedTask(Operation task)
        {
            using (Panel overlayPanel = new Panel())
            {
                // The status lights are blanked on every switch, so coming back to the dashboard
                // shows no stale result until RunTask measures again.
                this.ClearDashboardStatusLights();
                overlayPanel.BackColor = this.BackColor;
                overlayPanel.Location = this.Location;
                overlayPanel.Parent = this;
                overlayPanel.Size = this.Size;
                overlayPanel.BringToFront();
                Application.DoEvents();
                System.Threading.Thread.Sleep(200);


                // Each case hides the other panels before showing its own. An Operation value
                // outside the five cases leaves the panels as they were and only runs the common
                // steps after the switch.
                switch (task)
                {
                    case Operation.Dashboard:
                        this.pnlSelectDatabase.Visible = false;
                        this.pnlRunScript.Visible = false;
                        this.pnlCompanyTools.Visible = false;
                        this.pnlServerTools.Visible = false;
                        this.pnlCopyUserSettings.Visible = false;

                        this.pnlDashboard.Visible = true;
                        this.btnDoIt.Text = "Refresh";
                        this.toolTip1.SetToolTip(this.btnDoIt, "Refresh the dashboard");
                        this.btnDoIt.Visible = true;
                        break;
                    case Operation.ServerTools:
                        this.pnlSelectDatabase.Visible = false;
                        this.pnlRunScript.Visible = false;
                        this.pnlDashboard.Visible = false;
                        this.pnlCompanyTools.Visible = false;
                        this.pnlCopyUserSettings.Visible = false;

                        this.pnlServerTools.Visible = true;
                        // When Cloud.IsSageCloud() is true the constructor has hidden
                        // rdoStartProfiler, so orphaned-share removal becomes the default choice
                        // there.
                        if (Cloud.IsSageCloud())
                        {
                            this.rdoRemoveOrphanedShares.Checked = true;
                            this.btnDoIt.Text = "Remove Orphans";
                            this.toolTip1.SetToolTip(this.btnDoIt, "Remove remaining file shares for companies that no longer exist");
                        }
                        else
                        {
                            this.rdoStartProfiler.Checked = true;
                            this.btnDoIt.Text = "Start SQL Profiler";
                            this.toolTip1.SetToolTip(this.btnDoIt, "Start the SQL Server Profiler tool with preferred settings");
                        }
                        this.btnDoIt.Visible = true;
                        break;
                    case Operation.CompanyTools:
                        this.pnlRunScript.Visible = false;
                        this.pnlDashboard.Visible = false;
                        this.pnlServerTools.Visible = false;
                        this.pnlCopyUserSettings.Visible = false;

                        this.pnlSelectDatabase.Visible = true;
                        this.pnlCompanyTools.Visible = true;
                        // Company tools start on the data-modifications report each time this
                        // group is shown, and the caption set here matches that option.
                        this.rdoReportRogueDataModifications.Checked = true;
                        this.btnDoIt.Text = "View Changes";
                        this.toolTip1.SetToolTip(this.btnDoIt, "View third-party data modifications made to the selected database");
                        this.btnDoIt.Visible = true;
                        break;
                    case Operation.CopyUserFiles:
                        this.pnlSelectDatabase.Visible = false;
                        this.pnlDashboard.Visible = false;
                        this.pnlServerTools.Visible = false;
                        this.pnlCompanyTools.Visible = false;
                        this.pnlRunScript.Visible = false;

                        this.pnlCopyUserSettings.Visible = true;
                        // Copying user files starts from a blank state on every switch: the source
                        // user, the file type and both checkbox lists are reset, then
                        // LoadUserAccounts refills the user choices from the server's folders.
                        this.cmbCopyUserFilesFrom.Items.Clear();
                        this.cmbCopyFileType.SelectedIndex = -1;
                        this.lstCopyToUsers.Items.Clear();
                        this.lstFilesToCopy.Items.Clear();
                        LoadUserAccounts();
                        this.btnDoIt.Text = "Copy Files";
                        this.toolTip1.SetToolTip(this.btnDoIt, "Copy selected files to the selected users");
                        this.btnDoIt.Visible = true;
                        break;
                    case Operation.SupportScript:
                        this.pnlDashboard.Visible = false;
                        this.pnlCompanyTools.Visible = false;
                        this.pnlServerTools.Visible = false;
                        this.pnlCopyUserSettings.Visible = false;

                        //Display the select database panel:
                        this.pnlSelectDatabase.Visible = true;

                        //Display the run script panel:
                        this.pnlRunScript.Visible = true;
                        this.btnDoIt.Text = "Run Script";
                        this.toolTip1.SetToolTip(this.btnDoIt, "Run the support script on the selected company database");
                        this.btnDoIt.Visible = true;
                        break;
                }

                // The company list is loaded only when a panel that needs it is shown and the
                // combo box has never been filled.
                if (this.pnlSelectDatabase.Visible && this.cmbDatabases.Items.Count == 0)
                {
                    LoadDatabaseList();
                }

                this.lblOutput.Text = string.Empty;

                // The caption changes above do not look at inputs, so this recomputes btnDoIt's
                // enabled state from the current selections.
                SetButtonEnablement();

                // DoEvents inside the using block lets the new layout paint while still covered;
                // the call after the block lets the uncovered control repaint.
                Application.DoEvents();
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Executes the operation for the selected Operation.
        /// </summary>
        /// <param name="task"></param>
        private void RunTask(Operation task)
        {
            // failureMessage collects text for the user from CreateBackup and
            // MoreExceptionMessage. backupFile receives the path CreateBackup wrote, so the script
            // branch can restore from it or delete it.
            string failureMessage = string.Empty;
            string errorMessage = string.Empty;
            string backupFile = string.Empty;
            this.lblOutput.Text = string.Empty;

            // One usage event per run names the Operation group; several branches below send a
            // second event naming the specific tool.
            Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", task.ToString());

            switch (task)
            {
                // The dashboard measures only when the cloud check is false; on the cloud host
                // this case only resets the cursor.
                case Operation.Dashboard:
                    //=============================================================================================================//
                    //Dashboard
                    //=============================================================================================================//
                    if (Cloud.IsSageCloud() == false)
                    {
                        // The wait cursor is set on the parent form rather than on this control.
                        // The controls stay greyed until the reset after the switch, and each
                        // Set*Status call repaints its own row, so the lights appear one at a
                        // time.
                        this.FindForm().Cursor = Cursors.WaitCursor;
                        this.SetControlsEnablement(false);

                        //Clear the out dashboard rules:
                        this.ClearDashboardStatusLights();

                        //Power Plan
                        this.SetPowerPlanStatus();

                        //Database Usage:
                        this.SetDatabaseUsageStatus();

                        //Memory Allocation
                        this.SetMemoryAllocationStatus();

                        //Disk Performance
                        this.SetDiskPerformanceStatus();

                        //Network Configuration
                        this.SetNetworkConfigurationStatus();
                    }
                    this.FindForm().Cursor = Cursors.Default;
                    break;
                // Only the first checked radio button in the else-if chain runs. If none is
                // checked, nothing happens apart from the reset after the switch.
                case Operation.ServerTools:
                    //=============================================================================================================//
                    //Server Tools
                    //=============================================================================================================//
                    if (this.rdoStartProfiler.Checked)
                    {
                        //Start the SQL Server Profiler
                        ServerToolsUtilities.StartSQLProfiler();
                    }
                    else if (this.rdoRemoveOrphanedShares.Checked)
                    {
                        //Remove file shares that do not have the corresponding SQL Server instances/databases:
                        this.Cursor = Cursors.WaitCursor;
                        SetControlsEnablement(false);
                        this.lblOutput.Text = "Searching for orphaned file shares...";
                        this.lblOutput.Refresh();

                        // totalOrphans counts shares that look orphaned, and totalActualOrphans
                        // counts those actually deleted. Both go to
                        // HandleResultsForRemovalOfOrphans; for example, 3 candidates of which 1
                        // is still in use give counts 3 and 2.
                        int totalOrphans = 0;
                        int totalActualOrphans = 0;
                        List<string> allCompanyShares = ServerToolsUtilities.GetAllCompanySharesOnServer();

                        foreach (string share in allCompanyShares)
                        {
                            // Each share name is treated as a folder name under the data root's
                            // Company folder, so share 'Demo' is checked at <data
                            // root>\Company\Demo.
                            string physicalDataPath = Path.Combine(ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer, "Company", share);

                            //A share whose folder is missing, or whose folder holds no .MDF files,
                            //belongs either to a company still being created or to an orphaned company.
                            if (Directory.Exists(physicalDataPath) == false || Directory.GetFiles(physicalDataPath, "*.MDF").Length == 0)
                            {
                                totalOrphans++; //Track that we have a new/orphaned share (increment count)

                                //Now, before deleting, check to see if ANYONE has this file share open (connected):
                                List<string> sessionsConnected = new List<string>();
                                // The two lists are handed to CompanyShareDeletable together with
                                // the share name; this code does not read them afterwards.
                                List<string> sessionsInfo = new List<string>();

                                // Only when CompanyShareDeletable returns true are the share and
                                // its folder contents deleted and the company name dropped from
                                // the users' cache files. A share that is not deletable stays and
                                // is counted only in totalOrphans.
                                if (NorveTor.Database.Server_Extensions.CompanyShareDeletable(Program.ConnectedServer, share, sessionsConnected, sessionsInfo))
                                {
                                    totalActualOrphans++;

                                    NorveTor.Database.Server_Extensions.DeleteShareAndContents(Program.ConnectedServer, share);

                                    DatabaseManager.RemoveCompanyFromUsersCacheFiles(share);
                                    //Orphan file share REMOVED.
                                }
                            }
                        }

                        this.lblOutput.Text = ServerToolsUtilities.HandleResultsForRemovalOfOrphans(totalOrphans, totalActualOrphans, "file share");
                        this.lblOutput.Refresh();
                    }
                    else if (this.rdoRemoveOrphanedTasks.Checked)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        SetControlsEnablement(false);
                        this.lblOutput.Text = "Searching for orphaned maintenance tasks...";
                        this.lblOutput.Refresh();

                        //Remove scheduled maintenance tasks for companies that do not exist (SQL Instance/databases).

                        int totalOrphans = 0;
                        int totalActualOrphans = 0;
                        // Reloads TaskManager.Tasks from the scheduler, so the comparison below
                        // uses the tasks that exist now.
                        TaskManager.LoadTasksFromScheduler();

                        List<string> orphans = new List<string>();
                        foreach (TaskObject windowsTask in TaskManager.Tasks)
                        {
                            // A task counts as orphaned when no database in
                            // DatabaseManager.Databases has its DatabaseName. Both sides are
                            // lowercased, so 'Demo' and 'DEMO' match.
                            if (DatabaseManager.Databases.Find(x => x.DatabaseName.ToLower() == windowsTask.DatabaseName.ToLower()) == null)
                            {
                                totalOrphans++;
                                orphans.Add(windowsTask.TaskID);
                            }
                        }

                        // Deletion runs in a second pass over the collected IDs, after the
                        // enumeration of TaskManager.Tasks has ended. An ID whose deletion returns
                        // false is counted only in totalOrphans.
                        foreach (string taskId in orphans)
                        {
                            if (TaskManager.DeleteTaskFromScheduler(taskId))
                            {
                                totalActualOrphans++;
                            }
                        }

                        Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RemoveOrphanTasks");

                        this.lblOutput.Text = ServerToolsUtilities.HandleResultsForRemovalOfOrphans(totalOrphans, totalActualOrphans, "maintenance task");
                        this.lblOutput.Refresh();
                    }
                    else if (this.rdoRestoreFilePermissions.Checked)
                    {
                        //Restore file permissions:
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            SetControlsEnablement(false);
                            this.lblOutput.Text = "Restoring file permissions...";
                            this.lblOutput.Refresh();

                            // Permissions are repaired for the service account found for the
                            // connected SQL Server instance. An exception from either call lands
                            // in the catch below, which logs it and shows the full exception text.
                            PathHelper.RepairFilePermissions(NorveTor.Database.Server_Extensions.FindOwnerInstanceServiceAccount(Program.ConnectedServer));

                            Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RestoreFilePermissions");

                            this.lblOutput.Text = "File permissions successfully restored";
                            this.lblOutput.Refresh();
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                            this.lblOutput.Text = "File permissions failed";
                            this.lblOutput.Refresh();
                            // The cursor is reset before the message box so the user is not shown
                            // a wait cursor while reading it.
                            this.Cursor = Cursors.Default;
                            MBMessageBox.mbMsgBox(string.Format("An error occurred while restoring file permissions for all folders in the Sage 100 Contractor file system. {0}", ex.ToString()));
                        }
                    }
                    else if (this.rdoRestoreFirewallRules.Checked)
                    {
                        //Restore firewall rules:
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            SetControlsEnablement(false);
                            this.lblOutput.Text = "Restoring firewall rules...";
                            this.lblOutput.Refresh();

                            // Existing SQL Server firewall exceptions are removed first and then
                            // created again. If the create step throws, the deletes have already
                            // happened and the catch reports the failure.
                            Program.ConnectedServer.DeleteFirewallExceptionsForSQLServer();
                            Program.ConnectedServer.CreateFirewallExceptionsForSQLServer();

                            Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RestoreFirewallRules");

                            this.lblOutput.Text = "Firewall rules successfully restored";
                            this.lblOutput.Refresh();
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                            this.lblOutput.Text = "Firewall rules failed";
                            this.lblOutput.Refresh();
                            this.Cursor = Cursors.Default;
                            MBMessageBox.mbMsgBox(string.Format("An error occurred while restoring firewall rules for this instance of SQL Server. {0}", ex.ToString()));
                        }
                    }
                    else if (this.rdoSetPowerPlan.Checked)
                    {
                        //Set the computer's power plan to high performance.
                        NorveTor.SQL.Server.Power.SetPlanToHighPerformance();

                        Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "SetPowerPlan");

                        this.lblOutput.Text = "Power plan successfully set to high performance";
                        this.lblOutput.Refresh();
                    }
                    else if (this.rdoCreateSYSTEMLogin.Checked)
                    {
                        //Create SQL Login for the NT SYSTEM account.
                        if (Program.ConnectedServer.VerifyLoginForSystemAccount() == null)
                        {
                            // The login is created only when VerifyLoginForSystemAccount returns
                            // null, and EnableLoginForSystemAccount runs in both cases, so an
                            // existing login is passed through it as well. Scheduled tasks are
                            // then set to run as SYSTEM.
                            Program.ConnectedServer.CreateLoginForSystemAccount();
                        }
                        Program.ConnectedServer.EnableLoginForSystemAccount();

                        //Configure the task manager to run the scheduled tasks as SYSTEM:
                        TaskManager.userAccountForTasks = "SYSTEM";

                        this.lblOutput.Text = "SQL login created for the SYSTEM user account";
                        this.lblOutput.Refresh();
                    }
                    else if (this.rdoMoveTempdbToSageLocation.Checked || this.rdoMoveTempdbToSqlServerLocation.Checked)
                    {
                        // userSageLocation selects the destination. True uses the directory
                        // returned by CreateDatabaseCompanyDirectory; false uses SQL Server's
                        // default data location from DetermineDefaultDataFileLocation.
                        bool userSageLocation = false;
                        if (this.rdoMoveTempdbToSageLocation.Checked)
                        {
                            userSageLocation = true;
                        }

                        //Verify no active database connections
                        this.Cursor = Cursors.WaitCursor;
                        SetControlsEnablement(false);
                        this.lblOutput.Text = "Checking for active connections to the server...";
                        this.lblOutput.Refresh();
                        // databaseList starts as every non-system database on the instance. Each
                        // database DatabaseManager knows about is removed from it and checked for
                        // active users, so whatever remains afterwards is a database this tool
                        // does not manage.
                        List<string> databaseList = Program.ConnectedServer.EnumerateNonSystemDatabases();
                        foreach (DatabaseInfo dbi in DatabaseManager.Databases)
                        {
                            databaseList.Remove(dbi.DatabaseName);
                            // HasActiveUsers is given the action text and the form. A true result
                            // stops the whole move, re-enables the controls and returns before
                            // anything on the server has changed.
                            if (DatabaseManager.HasActiveUsers(Program.ConnectedServer, dbi.DatabaseName, "move the tempdb system database", this.FindForm()))
                            {
                                this.lblOutput.Text = "Process aborted";
                                this.lblOutput.Refresh();
                                this.Cursor = Cursors.Default;
                                this.SetControlsEnablement(true);
                                return;
                            }
                        }
                        // The telemetry database is removed by name as well, so its presence alone
                        // does not trigger the warning below.
                        databaseList.Remove("SageApplicationTelemetry");
                        if (databaseList.Count > 0)
                        {
                            this.Cursor = Cursors.Default;
                            // The prompt defaults to No (DefaultButton2), so pressing Enter
                            // cancels. The cursor is reset first because the dialog waits for the
                            // user, and it goes back to the wait cursor only after a Yes.
                            if ((DialogResult)MBMessageBox.mbMsgBox("There are non-Sage 100 Contractor databases in this server instance. Before continuing, be sure that there are no active connections to these databases." +
                                " Continuing this process will result in the SQL Service service being restarted which will immediatly drop any active database connections without warning." +
                                "\n\nDo you want to continue?", (int)(Microsoft.VisualBasic.MsgBoxStyle.YesNo | Microsoft.VisualBasic.MsgBoxStyle.DefaultButton2)) == System.Windows.Forms.DialogResult.No)
                            {
                                this.lblOutput.Text = "Process aborted";
                                this.lblOutput.Refresh();
                                this.SetControlsEnablement(true);
                                return;
                            }
                            this.Cursor = Cursors.WaitCursor;
                        }

                        this.lblOutput.Text = "Moving the tempdb database...";
                        this.lblOutput.Refresh();

                        //Build a list of files to delete from the old location
                        List<string> oldTempFiles = new List<string>();
                        // The file list is read before MoveTempDatabaseLocation, so it still names
                        // the files at the old location. Those files are deleted once the service
                        // has restarted.
                        using (NorveTor.SQL.Database tempdb = Program.ConnectedServer.GetTempDatabase())
                        {
                            oldTempFiles = tempdb.GetPhysicalFiles();
                        }

                        //Determine the path destination to pass to the move command
                        string newLocation = string.Empty;
                        if (userSageLocation)
                        {
                            newLocation = Program.ConnectedServer.CreateDatabaseCompanyDirectory();
                        }
                        else
                        {
                            newLocation = Program.ConnectedServer.DetermineDefaultDataFileLocation();
                        }

                        // The new location is recorded first, and then the local SQL Server
                        // service is stopped and started. The old files are removed only after the
                        // restart.
                        Program.ConnectedServer.MoveTempDatabaseLocation(newLocation);
                        this.lblOutput.Text = "Restarting the SQL Server service...";
                        this.lblOutput.Refresh();

                        Program.ConnectedServer.StopLocalSQLService();

                        Program.ConnectedServer.StartLocalSQLService();

                        //Delete the files from the old location
                        foreach (string tempFile in oldTempFiles)
                        {
                            // Each old tempdb file is removed by the full path that
                            // GetPhysicalFiles returned before the move.
                            MBFile.Delete(tempFile);
                        }

                        Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "MoveTempDB");

                        this.lblOutput.Text = "tempdb successfully moved to " + newLocation;
                        this.lblOutput.Refresh();
                    }
                    else if (this.rdoOpenSupportConsole.Checked)
                    {
                        //Start the Sage 100 Contractor Support Console
                        try
                        {
                            // The support console executable is looked up in the installation
                            // folder. A failure to start it is only logged; the user sees no
                            // message and the status text stays empty.
                            ProcessStartInfo test = new ProcessStartInfo();
                            test.FileName = Path.Combine(ZalriRix.PathUtilities.PathHelper.RalviZoRootInstallationFolder, "Sage.100.Contractor.SupportConsole.exe");
                            test.CreateNoWindow = true;
                            Process.Start(test);
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }
                    else if (this.rdoOpenLog.Checked)
                    {
                        // OpenLogFile is called with true. This option writes no status text and
                        // no telemetry.
                        Sage.Diagnostics.Log.OpenLogFile(true);
                    }
                    else if (this.rdoRestartMachine.Checked)
                    {


                        // shouldDisplay turns false at the first database that reports active
                        // users, and then no confirmation is shown at all.
                        bool shouldDisplay = true;
                        //Verify that there aren't any active users first...
                        List<DatabaseInfo> validDbs = NorveTor.Database.Server_Extensions.EnumerateAllValidRalviZoDatabases(Program.ConnectedServer);
                        foreach (DatabaseInfo dbi in validDbs)
                        {
                            if (DatabaseManager.HasActiveUsers(Program.ConnectedServer, dbi.DatabaseName, "restart the server", this.FindForm()))
                            {
                                shouldDisplay = false;
                                break;
                            }
                        }

                        if (shouldDisplay)
                        {
                            // Only an explicit Yes to the confirmation goes ahead.
                            if ((DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox("Are you sure you want to restart this machine?", (int)Microsoft.VisualBasic.MsgBoxStyle.YesNo) == DialogResult.Yes)
                            {
                                //Are we allowed to generate a shutdown command?
                                if (Sage.Settings.Application.IsSet("DontShutdown") == false)
                                {
                                    // shutdown.exe with -r -t 3 asks Windows to restart after
                                    // three seconds. When the DontShutdown setting is present the
                                    // command is skipped, but the application still exits.
                                    Process.Start("shutdown.exe", "-r -t 3");
                                }

                                // The application exits whether or not the shutdown command was
                                // issued.
                                System.Windows.Forms.Application.Exit();
                            }
                        }
                    }
                    break;
                // The checks run in this order: a company must be chosen, its database version
                // must reach the minimum, and an option must be checked. Each failure shows a
                // message, disables btnDoIt and returns early, which also skips the reset after
                // the switch.
                case Operation.CompanyTools:
                    //============================================================================================================//
                    //Company Tools
                    //============================================================================================================//
                    if (this.cmbDatabases.Text.Length == 0)
                    {
                        MBMessageBox.mbMsgBox("You need to first select a company for which to display changes.");
                        this.btnDoIt.Enabled = false;
                        return;
                    }

                    // The database object stays open for whichever option runs and is disposed at
                    // the end of the using block.
                    using (NorveTor.SQL.Database database = Program.ConnectedServer.GetDatabase(this.cmbDatabases.Text))
                    {
                        // The version is compared with the fixed minimum built here, and any
                        // database reporting a lower version is refused.
                        if (database.GetVersion() < new NorveTor.SQL.Database.Version(20, 1, 1.0161m))
                        {
                            MBMessageBox.mbMsgBox("This company database does not meet the minimum database version for running diagnostics. You need to first upgrade the database to the latest version.");
                            this.btnDoIt.Enabled = false;
                            return;
                        }

                        //Ensure a radio button was selected:
                        if (rdoReportRogueSchemaChanges.Checked == false &&
                            rdoReportRogueDataModifications.Checked == false &&
                            rdoRebuildFieldDefinitions.Checked == false &&
                            rdoRunCheckDB.Checked == false &&
                            rdoRestoreFilePermissionsForSingleCompany.Checked == false &&
                            rdoRepairOrphanedUsers.Checked == false &&
                            rdoReassignServerNameForAttachmentLinks.Checked == false)
                        {
                            MBMessageBox.mbMsgBox("You need to first select an operation to perform.");
                            this.btnDoIt.Enabled = false;
                            return;
                        }

                        this.Cursor = Cursors.WaitCursor;
                        this.SetControlsEnablement(false);

                        // Both third-party edit reports fetch a list. They show a message when it
                        // is empty, and otherwise a sortable results window owned by the parent
                        // form.
                        if (this.rdoReportRogueDataModifications.Checked)
                        {
                            List<RogueDataEdit> edits = CompanyToolsUtilities.GetRogueDataEdits(database);
                            this.Cursor = Cursors.Default;
                            if (edits.Count() == 0)
                            {
                                MBMessageBox.mbMsgBox("There are no data modifications that have been made by a program other than Sage 100 Contractor.");
                            }
                            else
                            {
                                // SortableBindingList wraps the list so the results window can
                                // sort it by column.
                                SortableBindingList<RogueDataEdit> results = new SortableBindingList<RogueDataEdit>(edits);
                                CompanyToolsUtilities.DisplayRogueDataEdits(results, "Data Modifications Not Made by Sage 100 Contractor", this.ParentForm);
                            }
                        }
                        else if (this.rdoReportRogueSchemaChanges.Checked)
                        {
                            List<RogueSchemaEdit> edits = CompanyToolsUtilities.GetRogueSchemaEdits(database);
                            this.Cursor = Cursors.Default;
                            if (edits.Count() == 0)
                            {
                                MBMessageBox.mbMsgBox("There are no schema alterations that have been made by a program other than Sage 100 Contractor.");
                            }
                            else
                            {
                                SortableBindingList<RogueSchemaEdit> results = new SortableBindingList<RogueSchemaEdit>(edits);
                                CompanyToolsUtilities.DisplayRogueSchemaEdits(results, "Schema Alterations Not Made by Sage 100 Contractor", this.ParentForm);
                            }
                        }
                        else if (this.rdoRebuildFieldDefinitions.Checked)
                        {
                            // Rebuilding field definitions is a single stored-procedure call in
                            // the chosen company database.
                            database.ExecuteNonQuery("EXEC [Common].[Refresh_LoadStaticColumnPropertiesCache_dbo]");

                            Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RebuildFieldDefinitions");

                            this.lblOutput.Text = "Field definitions have been rebuilt";
                            this.lblOutput.Refresh();
                        }
                        else if (this.rdoRunCheckDB.Checked)
                        {
                            string errors;
                            // DoesDatabaseHaveCorruption returns a status code and passes the DBCC
                            // text out through errors. HandleCheckDBResults treats 1 as
                            // corruption, 2 as an unreachable database and any other value as
                            // clean, and returns the status text shown below.
                            int corruptionFoundStatus = database.Server.DoesDatabaseHaveCorruption(database.Name, out errors);
                            string corruptStatus = this.HandleCheckDBResults(database, corruptionFoundStatus, errors);

                            Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RunCheckDB");

                            lblOutput.Text = corruptStatus;
                            lblOutput.Refresh();
                        }
                        else if (this.rdoRestoreFilePermissionsForSingleCompany.Checked)
                        {
                            //Restore file permissions for a selected company:
                            try
                            {
                                this.Cursor = Cursors.WaitCursor;
                                SetControlsEnablement(false);
                                this.lblOutput.Text = "Restoring file permissions...";
                                this.lblOutput.Refresh();

                                // The same permission repair as the server-wide option, limited to
                                // the chosen company's directory and reported with the company
                                // name on failure.
                                PathHelper.Repair_CompanyDirectory(NorveTor.Database.Server_Extensions.FindOwnerInstanceServiceAccount(Program.ConnectedServer), this.cmbDatabases.Text);

                                Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RestoreFilePermissionsForSingleCompany");

                                this.lblOutput.Text = "File permissions successfully restored";
                                this.lblOutput.Refresh();
                            }
                            catch (Exception ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                                this.lblOutput.Text = "File permissions failed";
                                this.lblOutput.Refresh();
                                this.Cursor = Cursors.Default;
                                MBMessageBox.mbMsgBox(string.Format("An error occurred while restoring file permissions for all folders in the {0} file system. {1}", this.cmbDatabases.Text, ex.ToString()));
                            }
                        }
                        else if (this.rdoRepairOrphanedUsers.Checked)
                        {
                            // RepairLogins runs on a connection made for this call and disposed
                            // straight after.
                            using (NorveTor.SQL.Connection connection = database.CreateConnection())
                            {
                                NorveTor.Database.Database_Extensions.RepairLogins(connection);
                            }

                            Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RepairOrphanedUsers");

                            this.lblOutput.Text = "Orphaned users have been repaired";
                            this.lblOutput.Refresh();
                        }
                        else if (this.rdoReassignServerNameForAttachmentLinks.Checked)
                        {
                            // The empty-name checks repeat what SetButtonEnablement already
                            // requires. The equality test compares trimmed, upper-cased names, so
                            // 'srv1 ' and 'SRV1' count as the same. Each failure resets the
                            // cursor, re-enables the controls, focuses the field concerned and
                            // then disables btnDoIt.
                            if (this.cmbOldServerName.Text.Length == 0)
                            {
                                this.Cursor = Cursors.Default;
                                SetControlsEnablement(true);
                                MBMessageBox.mbMsgBox("You need to first enter both the old server name and the new server name.");
                                this.cmbOldServerName.Focus();
                                this.btnDoIt.Enabled = false;
                                return;
                            }
                            else if (this.txtNewServerName.Text.Length == 0)
                            {
                                this.Cursor = Cursors.Default;
                                SetControlsEnablement(true);
                                MBMessageBox.mbMsgBox("You need to first enter both the old server name and the new server name.");
                                this.txtNewServerName.Focus();
                                this.btnDoIt.Enabled = false;
                                return;
                            }
                            else if (this.txtNewServerName.Text.Trim().ToUpper() == this.cmbOldServerName.Text.Trim().ToUpper())
                            {
                                this.Cursor = Cursors.Default;
                                SetControlsEnablement(true);
                                MBMessageBox.mbMsgBox("The new server name needs to be different from the old server name.");
                                this.txtNewServerName.Focus();
                                this.btnDoIt.Enabled = false;
                                return;
                            }
                            else
                            {
                                // Backslashes are stripped from the new name only, so '\\NEWSRV'
                                // typed by the user becomes 'NEWSRV'. The parameters below add the
                                // leading and trailing separators themselves.
                                string oldServerName = this.cmbOldServerName.Text.Trim();
                                string newServerName = this.txtNewServerName.Text.Trim().Replace("\\", "");

                                int numPathsUpdated = 0;
                                using (NorveTor.SQL.Connection con = database.CreateConnection())
                                {
                                    this.lblOutput.Text = "Updating file paths...";
                                    this.lblOutput.Refresh();
                                    using (NorveTor.SQL.Command comm = con.CreateCommand())
                                    {
                                        // With old 'OLDSRV' and new 'NEWSRV', the parameters are
                                        // \\OLDSRV\, \\NEWSRV\ and \\OLDSRV\%. A target of
                                        // \\OLDSRV\Docs\a.pdf then becomes \\NEWSRV\Docs\a.pdf.
                                        // REPLACE acts on every occurrence inside a matched
                                        // target. A target starting with \\OLDSRV2\ does not
                                        // match, because the trailing separator is part of the
                                        // pattern.
                                        comm.SetParameter("oldServer", "\\\\" + oldServerName + "\\");
                                        comm.SetParameter("newServer", "\\\\" + newServerName + "\\");
                                        comm.SetParameter("likeOldServer", "\\\\" + oldServerName + "\\%");

                                        string sql = @"UPDATE[dbo].[attdtl] SET[target] = REPLACE([target], @oldServer, @newServer) WHERE [target] LIKE @likeOldServer";
                                        // ExecuteNonQuery returns the number of rows changed,
                                        // which picks the message below.
                                        numPathsUpdated = comm.ExecuteNonQuery(sql);
                                    }
                                    Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "UpdateServerNameInAttachmentPaths");
                                    if (numPathsUpdated == 0)
                                    {
                                        this.lblOutput.Text = "No file paths were updated";
                                    }
                                    else
                                    {
                                        this.lblOutput.Text = "File paths have been updated in " + numPathsUpdated.ToString() + " attachment links";
                                    }
                                    this.lblOutput.Refresh();

                                    // The server list is reloaded after the update, so the old
                                    // name leaves cmbOldServerName once no link uses it any more.
                                    this.LoadListOfServersForAttachments();
                                }
                            }
                        }
                    }
                    break;
                // Files are first copied from the source user's folder into a scratch folder,
                // <data root>\Temp\CopyUserFiles\<type folder>. That folder is then copied into
                // each checked user's folder, and the scratch area is deleted at the end whether
                // or not a step failed.
                case Operation.CopyUserFiles:
                    //================================================================================================================//
                    //Copy User Files
                    //================================================================================================================//
                    this.lblOutput.Text = "Preparing files to copy...";
                    this.lblOutput.Refresh();
                    this.Cursor = Cursors.WaitCursor;
                    bool failed = false;

                    string allUserFilesRootFolder = Path.Combine(PathHelper.CommonDataDirectoryOnServer, PathHelper.UserDataFolderName);
                    string sourceUserFolderName = this.cmbCopyUserFilesFrom.Text.Replace("\\", "¦");

                    //Create a temporary directory from which to copy the files from:
                    string tempDir = Path.Combine(PathHelper.DataDirectoryRootOnServer, "Temp", "CopyUserFiles");
                    // With file type 'Private Report Forms' the type folder is 'Report Forms', so
                    // the scratch folder is <data root>\Temp\CopyUserFiles\Report Forms.
                    string fileTypeFolderName = GetFolderNameForFileType(this.cmbCopyFileType.Text);
                    string tempSourceFilesFolder = Path.Combine(tempDir, fileTypeFolderName);

                    try
                    {
                        //Delete the folder and all of its contents if it already existed:
                        if (Directory.Exists(tempSourceFilesFolder))
                        {
                            // Leftovers from an earlier run are removed first, because File.Copy
                            // below is called without overwrite and throws if a file of the same
                            // name exists.
                            ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(tempSourceFilesFolder);
                        }
                        Directory.CreateDirectory(tempSourceFilesFolder);
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        failureMessage = "An error occured while attempting to create a temporary working directory:";
                        MoreExceptionMessage(ex, ref failureMessage);
                        MBMessageBox.mbMsgBox(failureMessage);
                        failed = true;
                    }

                    //Copy to a temporary location first, then copy to each user:
                    if (!failed)
                    {
                        string tempSourceFile = string.Empty;
                        // Each checked file is copied in turn. A failure sets failed and shows a
                        // message, but the loop continues with the remaining files; the copy to
                        // users is then skipped.
                        foreach (ListViewItem item in this.lstFilesToCopy.CheckedItems)
                        {
                            tempSourceFile = Path.Combine(allUserFilesRootFolder, sourceUserFolderName, fileTypeFolderName, item.Text);
                            try
                            {
                                System.IO.File.Copy(tempSourceFile, Path.Combine(tempSourceFilesFolder, item.Text));
                            }
                            catch (Exception ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                                failureMessage = "An error occured while attempting to copying files from  " + this.cmbCopyUserFilesFrom.Text + ":";
                                MoreExceptionMessage(ex, ref failureMessage);
                                MBMessageBox.mbMsgBox(failureMessage);
                                failed = true;
                            }
                        }
                    }

                    //Copy files to each of the selected users:
                    if (!failed)
                    {
                        foreach (ListViewItem item in this.lstCopyToUsers.CheckedItems)
                        {
                            this.lblOutput.Text = "Copying user files to " + item.Text + "...";
                            this.lblOutput.Refresh();
                            string destUserFolderName = item.Text.Replace("\\", "¦");
                            string destFolder = Path.Combine(allUserFilesRootFolder, destUserFolderName, fileTypeFolderName);
                            try
                            {
                                // FileSystem.CopyDirectory with UIOption.AllDialogs shows the
                                // shell's progress and conflict dialogs, and
                                // UICancelOption.DoNothing means a user cancel does not throw. An
                                // error for one user is reported but does not set failed, so the
                                // other users still receive the files.
                                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(tempSourceFilesFolder, destFolder, UIOption.AllDialogs, UICancelOption.DoNothing);
                            }
                            catch (Exception ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                                failureMessage = "An error occured while attempting to copying files to " + item.Text + ":";
                                MoreExceptionMessage(ex, ref failureMessage);
                                MBMessageBox.mbMsgBox(failureMessage);
                            }
                        }
                    }

                    //Delete the temporary sources folder:
                    try
                    {
                        // The whole CopyUserFiles scratch root is deleted, not only the type
                        // folder. A failure here is only logged.
                        if (Directory.Exists(tempDir))
                        {
                            ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(tempDir);
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                    }

                    //Uncheck all items:
                    foreach (ListViewItem item in this.lstFilesToCopy.CheckedItems)
                    {
                        // Unchecking raises ItemChecked on each list, and those handlers rerun
                        // SetButtonEnablement.
                        item.Checked = false;
                    }
                    foreach (ListViewItem item in this.lstCopyToUsers.CheckedItems)
                    {
                        item.Checked = false;
                    }
                    // Both lists are scrolled back to their first item.
                    this.lstFilesToCopy.EnsureVisible(0);
                    this.lstCopyToUsers.EnsureVisible(0);

                    Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "CopyUserFiles");

                    if (!failed)
                    {
                        this.lblOutput.Text = "User files copied";
                    }
                    else
                    {
                        this.lblOutput.Text = "Error occurred while copying user files";
                    }
                    this.lblOutput.Refresh();
                    this.Cursor = Cursors.Default;
                    // The button state is recomputed here because the checks were cleared above.
                    SetButtonEnablement();
                    break;
                // The guards run in this order: a company is chosen, the script parsed as valid,
                // the database reaches the minimum version, the script has not run there before,
                // any company mismatch is confirmed, and the database has no active users. Only
                // then is a backup made and the script run.
                case Operation.SupportScript:
                    //============================================================================================================//
                    //Support Scripts
                    //============================================================================================================//
                    if (this.cmbDatabases.Text.Length == 0)
                    {
                        MBMessageBox.mbMsgBox("You need to first select a company on which to run the script.");
                        this.btnDoIt.Enabled = false;
                        return;
                    }
                    if (!this.ScriptProps.IsValid)
                    {
                        MBMessageBox.mbMsgBox("Unable to run script: The file contents are not in a valid format for this process.");
                        this.btnDoIt.Enabled = false;
                        return;
                    }

                    using (NorveTor.SQL.Database database = Program.ConnectedServer.GetDatabase(this.cmbDatabases.Text))
                    {
                        //If Database version doesn't allow this, then we can't do this:
                        if (database.GetVersion() < new NorveTor.SQL.Database.Version(20, 1, 1.0160m))
                        {
                            MBMessageBox.mbMsgBox("This company database does not meet the minimum database version for running scripts. You need to first upgrade the database to the latest version.");
                            this.btnDoIt.Enabled = false;
                            return;
                        }
                        // HasSQLSupportFileBeenRun gets both the script ID and its SQL text, and a
                        // script already recorded against this database is refused.
                        if (database.HasSQLSupportFileBeenRun(this.ScriptProps.ScriptID, this.ScriptProps.SqlScript))
                        {
                            MBMessageBox.mbMsgBox("This script has already been run on this company database.");
                            this.btnDoIt.Enabled = false;
                            return;
                        }
                        // The script's specified company is compared case-insensitively. A
                        // mismatch asks the user, with No as the default. Answering No returns
                        // with btnDoIt left as it was, so another company can be picked and the
                        // run tried again.
                        if (this.txtScriptCompanySpecified.Text.Length > 0 &&
                            (this.cmbDatabases.Text.ToLower() != this.txtScriptCompanySpecified.Text.ToLower()) &&
                            (DialogResult)MBMessageBox.mbMsgBox("WARNING: This script is specifically designed for the " + this.txtScriptCompanySpecified.Text + " database, but this does not match the company selected above.\n\nDo you want to run this script on '" + this.cmbDatabases.Text + "' anyway?", (int)(Microsoft.VisualBasic.MsgBoxStyle.YesNo | Microsoft.VisualBasic.MsgBoxStyle.DefaultButton2)) == System.Windows.Forms.DialogResult.No)
                        {
                            //Allow the user to go back and change the database:
                            return;
                        }

                        // When HasActiveUsers returns true, nothing else happens here; the reset
                        // after the switch re-enables the controls.
                        if (!DatabaseManager.HasActiveUsers(Program.ConnectedServer, this.cmbDatabases.Text, "run a support script", this.FindForm()))
                        {
                            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            this.SetControlsEnablement(false);
                            this.lblOutput.Text = "Backing up '" + this.cmbDatabases.Text + "'...";
                            this.lblOutput.Refresh();

                            //Create a safety backup, then run the script. If there is an error, restore and alert the user. Otherwise, inform the user.
                            if (!CreateBackup(database, "_ScriptedCompanies", out backupFile, out failureMessage))
                            {
                                // The path CreateBackup returned is deleted, and the script is not
                                // run; the user sees the first backup error message.
                                MBFile.Delete(backupFile);
                                this.lblOutput.Text = "Unable to run script: failed to create backup";
                                this.lblOutput.Refresh();
                                this.Cursor = System.Windows.Forms.Cursors.Default;

                                MBMessageBox.mbMsgBox(failureMessage);
                            }
                            else
                            {
                                // scriptFailed chooses between the result summary and the
                                // restored-database message. The two counters are filled by
                                // ExecuteSQLSupportFile through its out parameters.
                                bool scriptFailed = false;
                                Int32 intNumRowsAffected = 0;
                                Int32 intNumRowsWithErrors = 0;

                                try
                                {
                                    this.lblOutput.Text = "Running support script...";
                                    this.lblOutput.Refresh();
                                    // The connection held by DatabaseManager is closed and
                                    // reopened on the chosen company.
                                    // DatabaseConnection.singleton.Database therefore refers to
                                    // that company when exclusive access is requested next.
                                    DatabaseManager.CloseCommunicationWithDatabase();
                                    DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(this.cmbDatabases.Text));

                                    //Acquire an exclusive lock on the database being worked on:
                                    DatabaseConnection.singleton.Database.SetExclusiveAccess();

                                    //Execute the support file:
                                    database.ExecuteSQLSupportFile(this.ScriptProps.FileName, this.ScriptProps.ScriptID, this.ScriptProps.Author, this.ScriptProps.SupportTicket, this.ScriptProps.KBArticle, this.ScriptProps.SpecifiedCompany, this.ScriptProps.Description, this.ScriptProps.SqlScript, out intNumRowsAffected, out intNumRowsWithErrors);

                                    // The shared connection is closed again once the script has
                                    // run, before the script copy is made. On an exception, the
                                    // catch below closes it instead, before restoring.
                                    DatabaseManager.CloseCommunicationWithDatabase();

                                    //Keep a copy of the script in the company's data folder:
                                    try
                                    {
                                        // A copy of the script file is kept under the company's
                                        // data folder in SupportScripts and marked read-only. Any
                                        // error in this inner block is only logged and does not
                                        // count as a script failure.
                                        string path = Path.Combine(database.GetDataFolderLocation(), "SupportScripts");

                                        if (Directory.Exists(path) == false)
                                        {
                                            Directory.CreateDirectory(path);
                                        }

                                        string newName = Path.Combine(path, Path.GetFileName(this.ScriptFileName));

                                        // File.Copy without overwrite throws when a file of that
                                        // name is already in SupportScripts, and that exception
                                        // lands in the inner catch.
                                        File.Copy(this.ScriptFileName, newName);

                                        //Make the copy read-only:
                                        File.SetAttributes(newName, File.GetAttributes(newName) | FileAttributes.ReadOnly);
                                    }
                                    catch (Exception ex)
                                    {
                                        Sage.Diagnostics.Log.Exception(ex);
                                        //This part is informative and not needed for the actual functionality to occur.
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Any exception from reconnecting, locking or running the
                                    // script restores the backup made above. The message for the
                                    // user is built from the exception chain.
                                    Sage.Diagnostics.Log.Exception(ex);
                                    scriptFailed = true;

                                    //Restore the backup, then display an error message to the user.
                                    this.lblOutput.Text = "Restoring backup due to error in script operation...";
                                    this.lblOutput.Refresh();

                                    DatabaseManager.CloseCommunicationWithDatabase();

                                    List<string> scriptErrorMessagesGenerated = new List<string>();
                                    // RestoreDataAndAttachments is called with the backup path and
                                    // two fixed flags, and collects its messages in
                                    // scriptErrorMessagesGenerated.
                                    NorveTor.Database.Server_Extensions.RestoreDataAndAttachments(Program.ConnectedServer, backupFile, true, false, scriptErrorMessagesGenerated);

                                    failureMessage = "An error occured while attempting to run the script:";
                                    MoreExceptionMessage(ex, ref failureMessage);
                                }

                                Sage.ApplicationTelemetry.AppTel.Event(Sage.ApplicationTelemetry.Datum.ScopeType.User, "DatabaseAdministrationToolboxUsage", "ToolName", "RunSupportScript");

                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                if (!scriptFailed)
                                {
                                    // HandleResultsForRunningSupportScript builds the status text
                                    // from the counts of rows with errors and rows affected.
                                    this.lblOutput.Text = ServerToolsUtilities.HandleResultsForRunningSupportScript(intNumRowsWithErrors, intNumRowsAffected);
                                    this.lblOutput.Refresh();
                                }
                                else
                                {
                                    this.lblOutput.Text = "Script operation failed; database has been restored";
                                    this.lblOutput.Refresh();
                                    MBMessageBox.mbMsgBox(failureMessage + System.Environment.NewLine + System.Environment.NewLine + "The original database has been restored.");
                                }
                                this.btnDoIt.Enabled = false;
                            }
                        }
                    }
                    break;
            }

            // Early returns inside the switch skip this reset. Every path that reaches it gets the
            // default cursor and re-enabled controls, with btnDoIt recomputed by
            // SetButtonEnablement.
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.SetControlsEnablement(true);
        }

        #endregion

        #region Properties and Variables

        /// <summary>
        /// Index of the active tool group, cast to Operation by btnDoIt_Click, SetButtonEnablement
        /// and ToolBox_VisibleChanged: 0 Dashboard, 1 ServerTools, 2 CompanyTools, 3 CopyUserFiles,
        /// 4 SupportScript.
        /// </summary>
        public int SelectedOperationIndex;
        /// <summary>
        /// Header fields of the script named in txtScriptFileName. They are replaced each time an
        /// existing .sql path is entered, and the field is null until the first one.
        /// </summary>
        ScriptProperties ScriptProps;

        #endregion

        #region Events


        private void btnDoIt_Click(object sender, EventArgs e)
        {
            // The button runs the group held in SelectedOperationIndex, and RunTask picks the
            // specific tool from the checked radio button.
            RunTask((Operation)SelectedOperationIndex);
        }


        #region "Dashboard"

        /// <summary>
        /// The dashboard results are static, so all ToolBox instances share them. Each Set*Status
        /// call overwrites its own field, and the details links show what the last refresh stored,
        /// or these empty defaults before the first refresh.
        /// </summary>
        internal static PowerPlan powerPlan = new PowerPlan();
        internal static List<DatabaseUsage> databaseUsages = new List<DatabaseUsage>();
        internal static DiskUsage diskUsage = new DiskUsage();

        internal static MemoryAllocation memoryAllocation = new MemoryAllocation();
        internal static List<DatabasePLE> databasePLEs = new List<DatabasePLE>();

        internal static DiskPerformance diskPerformance = new DiskPerformance();

        /// <summary>
        /// Server and client adapters are kept in separate lists because the summary and the
        /// details dialog both take them as two arguments.
        /// </summary>
        internal static List<NetworkAdapter> serverNetworkAdapters = new List<NetworkAdapter>();
        internal static List<NetworkAdapter> clientNetworkAdapters = new List<NetworkAdapter>();

        /// <summary>
        /// Blanks every light and hides every 'view details' link; each Set*Status call shows its
        /// own link again when it finishes.
        /// </summary>
        private void ClearDashboardStatusLights()
        {
            //Power Plan
            this.picPowerPlanStatusLight.Image = null;
            this.picPowerPlanStatusLight.Refresh();

            //Database Usage
            this.picDatabaseUsageStatusLight.Image = null;
            this.picDatabaseUsageStatusLight.Refresh();

            //Memory Allocation
            this.picMemoryAllocationStatusLight.Image = null;
            this.picMemoryAllocationStatusLight.Refresh();

            //Disk Performance
            this.picDiskPerformanceStatusLight.Image = null;
            this.picDiskPerformanceStatusLight.Refresh();

            //Network Configuration
            this.picNetworkConfigurationStatusLight.Image = null;
            this.picNetworkConfigurationStatusLight.Refresh();

            //Hide the view details 
            this.lnkPowerPlanDetails.Visible = false;
            this.lnkDatabaseUsageDetails.Visible = false;
            this.lnkMemoryAllocationDetails.Visible = false;
            this.lnkDiskPerformanceDetails.Visible = false;
            this.lnkNetworkConfigurationDetails.Visible = false;
        }

        /// <summary>
        /// Power plan light: Green and Red map to their own images, and any other status, including
        /// NotApplicable, shows Yellow.
        /// </summary>
        private void SetPowerPlanStatus()
        {
            //Power Plan
            powerPlan = DashboardUtilities.GetPowerPlan();

            if (powerPlan.Status == DashboardStatus.Green)
            {
                this.picPowerPlanStatusLight.Image = this.StoplightImages.Images["Green"];
            }
            else if (powerPlan.Status == DashboardStatus.Red)
            {
                this.picPowerPlanStatusLight.Image = this.StoplightImages.Images["Red"];
            }
            else
            {
                this.picPowerPlanStatusLight.Image = this.StoplightImages.Images["Yellow"];
            }
            this.lblPowerPlan.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
            this.lnkPowerPlanDetails.Visible = true;
            // Refresh repaints at once, so this row's light appears while RunTask moves on to the
            // next check.
            this.Refresh();
        }

        /// <summary>
        /// Combines disk usage with the summary over all databases. Red from either one wins, then
        /// Yellow from either, and only otherwise Green; a green disk with one yellow database
        /// therefore shows Yellow.
        /// </summary>
        private void SetDatabaseUsageStatus()
        {
            diskUsage = DashboardUtilities.GetDiskUsage();
            databaseUsages = DashboardUtilities.GetAllDatabaseUsages();
            DashboardStatus databaseStatus = DashboardUtilities.GetSummaryUsageStatusFromAllDatabases(databaseUsages);
            if (databaseStatus == DashboardStatus.Red || diskUsage.Status == DashboardStatus.Red)
            {
                this.picDatabaseUsageStatusLight.Image = this.StoplightImages.Images["Red"];
            }
            else if (databaseStatus == DashboardStatus.Yellow || diskUsage.Status == DashboardStatus.Yellow)
            {
                this.picDatabaseUsageStatusLight.Image = this.StoplightImages.Images["Yellow"];
            }
            else
            {
                this.picDatabaseUsageStatusLight.Image = this.StoplightImages.Images["Green"];
            }

            this.lblDatabaseUsage.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
            this.lnkDatabaseUsageDetails.Visible = true;
            this.Refresh();
        }

        /// <summary>
        /// The same combining rule as database usage: SQL Server memory allocation and the summary
        /// of per-database page life expectancy values, with Red beating Yellow and Yellow beating
        /// Green.
        /// </summary>
        private void SetMemoryAllocationStatus()
        {
            memoryAllocation = DashboardUtilities.GetMemoryAllocation();
            databasePLEs = DashboardUtilities.GetAllDatabasePLEs();
            DashboardStatus databaseStatus = DashboardUtilities.GetSummaryPLEStatusFromAllDatabases(databasePLEs);
            if (databaseStatus == DashboardStatus.Red || memoryAllocation.Status == DashboardStatus.Red)
            {
                this.picMemoryAllocationStatusLight.Image = this.StoplightImages.Images["Red"];
            }
            else if (databaseStatus == DashboardStatus.Yellow || memoryAllocation.Status == DashboardStatus.Yellow)
            {
                this.picMemoryAllocationStatusLight.Image = this.StoplightImages.Images["Yellow"];
            }
            else
            {
                this.picMemoryAllocationStatusLight.Image = this.StoplightImages.Images["Green"];
            }

            this.lblMemoryAllocation.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
            this.lnkMemoryAllocationDetails.Visible = true;
            this.Refresh();
        }

        /// <summary>
        /// Disk performance maps each of four statuses to its own image, with Gray for
        /// NotApplicable. Any other value keeps the current image, which after
        /// ClearDashboardStatusLights is none.
        /// </summary>
        private void SetDiskPerformanceStatus()
        {
            diskPerformance = DashboardUtilities.GetDiskPerformance();

            if (diskPerformance.Status == DashboardStatus.Green)
            {
                this.picDiskPerformanceStatusLight.Image = this.StoplightImages.Images["Green"];
            }
            else if (diskPerformance.Status == DashboardStatus.Yellow)
            {
                this.picDiskPerformanceStatusLight.Image = this.StoplightImages.Images["Yellow"];
            }
            else if (diskPerformance.Status == DashboardStatus.Red)
            {
                this.picDiskPerformanceStatusLight.Image = this.StoplightImages.Images["Red"];
            }
            else if (diskPerformance.Status == DashboardStatus.NotApplicable)
            {
                this.picDiskPerformanceStatusLight.Image = this.StoplightImages.Images["Gray"];
            }

            this.lblDiskPerformance.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
            this.lnkDiskPerformanceDetails.Visible = true;
            this.Refresh();
        }

        /// <summary>
        /// When neither the server nor the client reports an adapter, no light is set but the
        /// details link is still shown. Otherwise the summary over both lists picks Red, Yellow or
        /// Green.
        /// </summary>
        private void SetNetworkConfigurationStatus()
        {
            serverNetworkAdapters = DashboardUtilities.GetServerNetworkConfiguration();
            clientNetworkAdapters = DashboardUtilities.GetClientNetworkConfiguration();
            if (serverNetworkAdapters.Count > 0 ||
                clientNetworkAdapters.Count > 0)
            {
                DashboardStatus networkStatus = DashboardUtilities.GetSummaryNetworkStatus(serverNetworkAdapters, clientNetworkAdapters);
                if (networkStatus == DashboardStatus.Red)
                {
                    this.picNetworkConfigurationStatusLight.Image = this.StoplightImages.Images["Red"];
                }
                else if (networkStatus == DashboardStatus.Yellow)
                {
                    this.picNetworkConfigurationStatusLight.Image = this.StoplightImages.Images["Yellow"];
                }
                else
                {
                    this.picNetworkConfigurationStatusLight.Image = this.StoplightImages.Images["Green"];
                }
            }

            this.lblNetworkConfiguration.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
            this.lnkNetworkConfigurationDetails.Visible = true;
            this.Refresh();
        }

        #endregion

        /// <summary>
        /// Clears the status text when a company is chosen and reloads the old-server-name list for
        /// it. Any exception from that lookup is swallowed, so picking a company still updates
        /// button enablement.
        /// </summary>
        private void cmbDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbDatabases.SelectedIndex > -1)
            {
                this.lblOutput.Text = string.Empty;
            }
            try
            {
                LoadListOfServersForAttachments();
            }
            catch
            {
            }
            SetButtonEnablement();
        }
        /// <summary>
        /// Treats the text as a script path only when it ends in .sql (any case) and MBFile.Exist
        /// finds the file; the header fields are then parsed and shown. ScriptFileName is set,
        /// lowercased, only for a valid script. SetButtonEnablement needs it non-empty, so an
        /// invalid or missing file keeps the Run Script button disabled.
        /// </summary>
        private void txtScriptFileName_TextChanged(object sender, EventArgs e)
        {
            if (this.txtScriptFileName.Text.Length > 0)
            {
                this.lblOutput.Text = string.Empty;
                this.lblOutput.Refresh();
            }

            //If the value has a valid file name, then assume a value and verify that the file exists:
            if (this.txtScriptFileName.Text.ToLower().EndsWith(".sql") == true && MBFile.Exist(this.txtScriptFileName.Text))
            {
                //Get the information about the file:
                this.ScriptProps = ScriptUtilities.GetScriptPropertiesFromFile(this.txtScriptFileName.Text);
                // An invalid header clears the shown fields and ScriptFileName but keeps the
                // parsed ScriptProps, which RunTask checks again through IsValid.
                if (this.ScriptProps.IsValid == false)
                {
                    this.ScriptFileName = string.Empty;
                    this.txtScriptTicketNumber.Text = string.Empty;
                    this.txtScriptKBArticle.Text = string.Empty;
                    this.txtScriptCompanySpecified.Text = string.Empty;
                    this.txtScriptDescription.Text = string.Empty;
                }
                else
                {
                    this.ScriptFileName = this.txtScriptFileName.Text.ToLower();
                    this.txtScriptTicketNumber.Text = this.ScriptProps.SupportTicket;
                    this.txtScriptKBArticle.Text = this.ScriptProps.KBArticle;
                    this.txtScriptCompanySpecified.Text = this.ScriptProps.SpecifiedCompany;
                    this.txtScriptDescription.Text = this.ScriptProps.Description;
                }
            }
            else
            {
                this.ScriptFileName = string.Empty;
                this.txtScriptTicketNumber.Text = string.Empty;
                this.txtScriptKBArticle.Text = string.Empty;
                this.txtScriptCompanySpecified.Text = string.Empty;
                this.txtScriptDescription.Text = string.Empty;
            }

            SetButtonEnablement();
        }

        /// <summary>
        /// Bound to every company-tool radio button, so it fires for the button being unchecked as
        /// well as the one being checked. It reads the current state each time, so the last call
        /// leaves the right caption.
        /// </summary>
        private void CompanyToolsOptions_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonEnablement();

            if (this.rdoReportRogueDataModifications.Checked)
            {
                this.btnDoIt.Text = "View Changes";
                this.toolTip1.SetToolTip(this.btnDoIt, "View third-party data modifications made to the selected database");
            }
            else if (this.rdoReportRogueSchemaChanges.Checked)
            {
                // The schema report reuses the caption and tooltip text of the data report.
                this.btnDoIt.Text = "View Changes";
                this.toolTip1.SetToolTip(this.btnDoIt, "View third-party data modifications made to the selected database");
            }
            else if (this.rdoRebuildFieldDefinitions.Checked)
            {
                this.btnDoIt.Text = "Rebuild Field Defs";
                this.toolTip1.SetToolTip(this.btnDoIt, "Rebuild field definitions in the selected database");
            }
            else if (this.rdoRunCheckDB.Checked)
            {
                this.btnDoIt.Text = "Check Database";
                this.toolTip1.SetToolTip(this.btnDoIt, "Check integrity of the selected database");
            }
            else if (this.rdoRestoreFilePermissionsForSingleCompany.Checked)
            {
                this.btnDoIt.Text = "Restore Permissions";
                this.toolTip1.SetToolTip(this.btnDoIt, "Restore file permissions for the selected company");
            }
            else if (this.rdoRepairOrphanedUsers.Checked)
            {
                this.btnDoIt.Text = "Repair Users";
                this.toolTip1.SetToolTip(this.btnDoIt, "Repair orphaned users in the selected database");
            }
            else if (this.rdoReassignServerNameForAttachmentLinks.Checked)
            {
                this.btnDoIt.Text = "Update File Paths";
                this.toolTip1.SetToolTip(this.btnDoIt, "Update file paths with new server name for linked file attachments");
                // The server-name list is refreshed when this option is picked, so it reflects the
                // chosen company's current attachment links.
                this.LoadListOfServersForAttachments();
            }

            // Leaving the attachment option clears and disables the old and new server fields, so
            // stale names are not reused when it is picked again.
            SetServerNameSectionEnablement(this.rdoReassignServerNameForAttachmentLinks.Checked);

            this.lblOutput.Text = string.Empty;
            this.lblOutput.Refresh();
        }

        /// <summary>
        /// Enter on a company-tool option presses the action button; PerformClick does nothing
        /// while the button is disabled.
        /// </summary>
        private void CompanyToolsOptions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnDoIt.PerformClick();
            }
        }

        /// <summary>
        /// Keeps the Server Tools caption and tooltip in line with the checked tool, using the same
        /// texts ConfigureFormForSelectedTask sets for its defaults, and clears the status line.
        /// </summary>
        private void ServerToolsOptions_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoStartProfiler.Checked)
            {
                this.btnDoIt.Text = "Start SQL Profiler";
                this.toolTip1.SetToolTip(this.btnDoIt, "Start the SQL Server Profiler tool with preferred settings");
            }
            else if (this.rdoRemoveOrphanedShares.Checked)
            {
                this.btnDoIt.Text = "Remove Orphans";
                this.toolTip1.SetToolTip(this.btnDoIt, "Remove remaining file shares for companies that no longer exist");
            }
            else if (this.rdoRemoveOrphanedTasks.Checked)
            {
                this.btnDoIt.Text = "Remove Orphans";
                this.toolTip1.SetToolTip(this.btnDoIt, "Remove remaining nightly maintenance tasks for companies that no longer exist");
            }
            else if (this.rdoRestoreFilePermissions.Checked)
            {
                this.btnDoIt.Text = "Restore Permissions";
                this.toolTip1.SetToolTip(this.btnDoIt, "Restore file permissions for the Sage 100 Contractor file system");
            }
            else if (this.rdoRestoreFirewallRules.Checked)
            {
                this.btnDoIt.Text = "Restore Firewall";
                this.toolTip1.SetToolTip(this.btnDoIt, "Restore firewall rules for SQL Server");
            }
            else if (this.rdoSetPowerPlan.Checked)
            {
                this.btnDoIt.Text = "Set Power Plan";
                this.toolTip1.SetToolTip(this.btnDoIt, "Set the computer's power plan to high performance");
            }
            else if (this.rdoCreateSYSTEMLogin.Checked)
            {
                this.btnDoIt.Text = "Create Login";
                this.toolTip1.SetToolTip(this.btnDoIt, "Create a SQL login for the SYSTEM user account");
            }
            else if (this.rdoMoveTempdbToSageLocation.Checked)
            {
                this.btnDoIt.Text = "Move tempdb";
                this.toolTip1.SetToolTip(this.btnDoIt, "Move the tempdb database to Sage 100 Contractor's preferred location");
            }
            else if (this.rdoMoveTempdbToSqlServerLocation.Checked)
            {
                this.btnDoIt.Text = "Move tempdb";
                this.toolTip1.SetToolTip(this.btnDoIt, "Move the tempdb database to SQL Server's default location");
            }
            else if (this.rdoOpenSupportConsole.Checked)
            {
                this.btnDoIt.Text = "Support Console";
                this.toolTip1.SetToolTip(this.btnDoIt, "Open the Support Console to find shortcuts to useful tools and settings");
            }
            else if (this.rdoOpenLog.Checked)
            {
                this.btnDoIt.Text = "Open Log File";
                this.toolTip1.SetToolTip(this.btnDoIt, "Open the current log file for Database Administration");
            }
            else if (this.rdoRestartMachine.Checked)
            {
                this.btnDoIt.Text = "Restart Machine";
                this.toolTip1.SetToolTip(this.btnDoIt, "Restart the Sage 100 Contractor Cloud virtual machine.");
            }
            this.lblOutput.Text = string.Empty;
            this.lblOutput.Refresh();
        }
        private void ServerToolsOptions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnDoIt.PerformClick();
            }
        }

        /// <summary>
        /// The details dialog reports through hasChanged whether the power plan was altered. Only
        /// then is the power plan re-read and its light redrawn.
        /// </summary>
        private void lnkPowerPlanDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool hasChanged = false;
            DashboardUtilities.DisplayPowerPlanDetails(powerPlan, out hasChanged);
            if (hasChanged == true)
            {
                this.SetPowerPlanStatus();
            }
        }

        private void lnkDatabaseUsageDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the database usage list stored by the last dashboard refresh, in a window
            // owned by the parent form.
            DashboardUtilities.DisplayDatabaseUsageDetails(databaseUsages, "Database Usage Details", this.FindForm());
        }

        private void lnkMemoryAllocationDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DashboardUtilities.DisplayMemoryAllocationDetails(memoryAllocation, databasePLEs, "SQL Server Memory Allocation Details", this.FindForm());
        }

        private void lnkDiskPerformanceDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DashboardUtilities.DisplayDiskPerformanceDetails(diskPerformance);
        }

        private void lnkNetworkConfigurationDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DashboardUtilities.DisplayNetworkConfigurationDetails(serverNetworkAdapters, clientNetworkAdapters, "Network Configuration Details", this.FindForm());
        }

        /// <summary>
        /// Enables the action button when the selected operation has everything it needs.
        /// </summary>
        private void SetButtonEnablement()
        {
            // Dashboard and server tools need no input. Company tools need a company and a checked
            // option, and the attachment option also needs both server names. Copying needs a
            // source user plus at least one checked file and one checked target. The script needs
            // a company and a non-empty ScriptFileName.
            switch ((Operation)this.SelectedOperationIndex)
            {
                case Operation.Dashboard:
                case Operation.ServerTools:
                    this.btnDoIt.Enabled = true;
                    break;
                case Operation.CompanyTools:
                    this.btnDoIt.Enabled = this.cmbDatabases.Text.Length > 0 &&
                        (this.rdoReportRogueSchemaChanges.Checked ||
                        this.rdoReportRogueDataModifications.Checked ||
                        this.rdoRebuildFieldDefinitions.Checked ||
                        this.rdoRunCheckDB.Checked ||
                        this.rdoRestoreFilePermissionsForSingleCompany.Checked ||
                        this.rdoRepairOrphanedUsers.Checked ||
                        (this.rdoReassignServerNameForAttachmentLinks.Checked && this.cmbOldServerName.Text.Length > 0 && this.txtNewServerName.Text.Length > 0));
                    break;
                case Operation.CopyUserFiles:
                    this.btnDoIt.Enabled = this.cmbCopyUserFilesFrom.Text.Length > 0 &&
                        this.lstFilesToCopy.CheckedItems.Count > 0 &&
                        this.lstCopyToUsers.CheckedItems.Count > 0;
                    break;
                case Operation.SupportScript:
                    this.btnDoIt.Enabled = this.cmbDatabases.Text.Length > 0 && this.ScriptFileName.Length > 0;
                    break;
            }
        }

        /// <summary>
        /// Each time the control is shown, it covers itself, loads the database cache if empty,
        /// lays out the panels for SelectedOperationIndex, syncs the server-name fields with their
        /// option, rebuilds the company list and then uncovers itself. When the dashboard is the
        /// selected group, it is measured right after the cover is gone.
        /// </summary>
        private void ToolBox_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                using (Panel overlayPanel = new Panel())
                {
                    overlayPanel.BackColor = this.BackColor;
                    overlayPanel.Location = this.Location;
                    overlayPanel.Parent = this;
                    overlayPanel.Size = this.Size;
                    overlayPanel.BringToFront();
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(200);

                    // DatabaseManager.Databases is loaded only when it is empty; later showings
                    // reuse it and only rebuild the combo box.
                    if (DatabaseManager.Databases.Count == 0)
                    {
                        DatabaseManager.LoadAllDatabases();
                    }
                    ConfigureFormForSelectedTask((Operation)this.SelectedOperationIndex);
                    SetServerNameSectionEnablement(rdoReassignServerNameForAttachmentLinks.Checked);
                    LoadDatabaseList();
                    Application.DoEvents();
                }

                Application.DoEvents();

                if (SelectedOperationIndex == (int)Operation.Dashboard)
                {
                    RunTask(Operation.Dashboard);
                }
            }
        }

        /// <summary>
        /// Enables or Disables all controls on the form except the lblOutput (Status display label).
        /// </summary>
        private void SetControlsEnablement(bool areControlsEnabled)
        {
            // Labels, link labels and radio buttons are only recoloured, never disabled, so they
            // keep their Enabled state; every other control found by GetAllControls is switched on
            // or off. lblOutput is skipped so the status text keeps its colour.
            List<Control> subAndParentControls = ZalriRix.DatabaseAdministration.Common.TabPageUtilities.GetAllControls(this);
            foreach (Control c in subAndParentControls)
            {
                if (c.Name != "lblOutput") //skip the label
                {
                    if (areControlsEnabled)
                    {
                        //If we are setting them as enabled, then just determine the button's
                        //enablement based on the information we have (just in case it SHOULD be disabled, then that check applies here)

                        if (c.Name == "btnDoIt")
                        {
                            // On re-enable the action button is not simply switched on but
                            // recomputed, so it stays off when the selected operation still lacks
                            // input.
                            SetButtonEnablement();
                        }
                        else
                        {
                            if (c is LinkLabel)
                            {
                                ((LinkLabel)c).LinkColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
                            }
                            else if ((c is Label) || (c is RadioButton))
                            {
                                c.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
                            }
                            else
                            {
                                c.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        if (c is LinkLabel)
                        {
                            ((LinkLabel)c).LinkColor = ZalriRix.DatabaseAdministration.Common.UIManagement.DisabledTextColor;
                        }
                        else if ((c is Label) || (c is RadioButton))
                        {
                            c.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.DisabledTextColor;
                        }
                        else
                        {
                            // On disable the action button falls into this branch as well and is
                            // switched off.
                            c.Enabled = false;
                        }
                    }
                }
            }

            this.Refresh();
        }


        private void pnlEnterScriptFilename_Paint(object sender, PaintEventArgs e)
        {
            // Draws custom borders around the five script text-box backgrounds. The handler is
            // bound to pnlRunScript and also to the specified-company background panel.
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground_ScriptFileName);
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground_ScriptTicketNumber);
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground_ScriptKBArticle);
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground_ScriptCompanySpecified);
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground_ScriptDescription);
        }

        private void pnlCompanyTools_Paint(object sender, PaintEventArgs e)
        {
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground_NewServerName);
        }

        /// <summary>
        /// Invalidating on resize makes the Paint handler redraw the custom borders at the new
        /// size.
        /// </summary>
        private void pnlEnterScriptFilename_Resize(object sender, EventArgs e)
        {
            ((Panel)sender).Invalidate(); //Cause the border to redraw
        }

        private void pnlCompanyTools_Resize(object sender, EventArgs e)
        {
            ((Panel)sender).Invalidate(); //Cause the border to redraw
        }


        #region CopyUserFiles


        /// <summary>
        /// This returns the folder name of the files that are to be copied within the user's DocumentRoot (Data Directory\Company\UserData\userdocumentroot\...).
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        private string GetFolderNameForFileType(string fileType)
        {
            // Maps the three labels in cmbCopyFileType to the folder names inside a user folder.
            // Any other text, including an empty selection, returns an empty string.
            string folderName = string.Empty;

            if (fileType == "Private Custom Reports") { folderName = "Custom Reports"; }
            else if (fileType == "Private Report Forms") { folderName = "Report Forms"; }
            else if (fileType == "Process Maps") { folderName = "User Maps"; }

            return folderName;
        }

        private void ToolBox_Resize(object sender, EventArgs e)
        {
            //Redraw the combo boxes so that the contents fit the size as the user changes the window size.
            this.cmbDatabases.Refresh();
            this.cmbCopyUserFilesFrom.Refresh();
            this.cmbCopyFileType.Refresh();
        }

        private void btnBrowseScriptFile_Click(object sender, EventArgs e)
        {
            //Set up the initial directory:
            string path = Path.Combine(PathHelper.DataDirectoryRootOnServer, "SupportScripts");
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }

            this.openFileDialog1.Title = "Select SQL Repair Script";
            this.openFileDialog1.Filter = "SQL Scripts (*.sql)|*.sql";
            this.openFileDialog1.DefaultExt = ".sql";
            this.openFileDialog1.InitialDirectory = path;
            this.openFileDialog1.FileName = string.Empty;

            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtScriptFileName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Backs up the database's data and attachments into DefaultBackupLocation plus the given
        /// subfolder, for example &lt;backup location&gt;\_ScriptedCompanies. Success is judged
        /// only by the message list: any message makes it return false with the first one in
        /// failureMessage. backupFile is whatever path BackupDataAndAttachments returned.
        /// </summary>
        private static bool CreateBackup(NorveTor.SQL.Database database, string backupSubfolder, out string backupFile, out string failureMessage)
        {
            failureMessage = string.Empty;
            List<string> createFailureMessages = new List<string>();
            string backupLocation = Path.Combine(DatabaseManager.DefaultBackupLocation, backupSubfolder);
            backupFile = NorveTor.Database.Database_Extensions.BackupDataAndAttachments(database, backupLocation, createFailureMessages, true, false);
            if (createFailureMessages.Count > 0)
            {
                failureMessage = "Unable to create the backup.\n\n" + createFailureMessages[0];
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends the exception message and then each inner message, each after a blank line,
        /// stopping at the first inner exception whose message repeats the one above it. For
        /// messages 'A', 'B', 'B' the result is ' A', a blank line, then 'B'.
        /// </summary>
        private void MoreExceptionMessage(Exception x, ref string msg)
        {
            msg += " " + x.Message;
            while (x.InnerException != null && x.InnerException.Message != x.Message)
            {
                msg += System.Environment.NewLine + System.Environment.NewLine + x.InnerException.Message;
                x = x.InnerException;
            }
        }

        /// <summary>
        /// Loads the user accounts that have a "copiable" files on the server.
        /// </summary>
        private void LoadUserAccounts()
        {
            // All three lists are emptied, and the source user must be picked again before any
            // files are listed.
            this.cmbCopyUserFilesFrom.Items.Clear();
            this.lstCopyToUsers.Items.Clear();
            this.lstFilesToCopy.Items.Clear(); //The user hasn't yet selected a user, so don't populate;

            string allUserFilesRootFolder = Path.Combine(PathHelper.CommonDataDirectoryOnServer, PathHelper.UserDataFolderName);

            // Only top-level folders under the user data root are considered, and only those
            // holding a custom reports, report forms or user maps folder. When the root is
            // missing, the lists stay empty.
            if (Directory.Exists(allUserFilesRootFolder))
            {
                IEnumerable<string> foundSubfolders = Directory.EnumerateDirectories(allUserFilesRootFolder, "*", System.IO.SearchOption.TopDirectoryOnly);
                foreach (string f in foundSubfolders)
                {
                    //Now, find files that can be copied from one folder to another.

                    //Report Forms and Custom Reports are found within the folder. Those are copied directly.
                    if (Directory.Exists(Path.Combine(f, PathHelper.CustomReportsFolderName)) || Directory.Exists(Path.Combine(f, PathHelper.ReportFormsFolderName)) || Directory.Exists(Path.Combine(f, PathHelper.UserMapsFolderName)))
                    {
                        //Remove the PathHelper-encrypted path from the folder name:
                        string encryptedUserFolderName = Path.GetFileName(f);
                        string decrpytedUserFolderName = encryptedUserFolderName.Replace("¦", "\\");


                        // The same name goes into both the source combo box and the target list,
                        // so each user can be on either side.
                        this.cmbCopyUserFilesFrom.Items.Add(decrpytedUserFolderName);
                        this.lstCopyToUsers.Items.Add(decrpytedUserFolderName);
                    }
                }
            }
        }
        /// <summary>
        /// The chosen source user is unchecked and greyed in the target list, and all others are
        /// set back to black. The file list is then reloaded for the new source.
        /// </summary>
        private void cmbCopyUserSettingsFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Enable all of the users in the copy to list;
            //then also disable the selected user in the list since we cannot copy to our selves.
            foreach (ListViewItem item in this.lstCopyToUsers.Items)
            {
                if (item.Text == this.cmbCopyUserFilesFrom.Text)
                {
                    item.Checked = false;
                    item.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.DisabledListItemColor;
                }
                else
                {
                    item.ForeColor = Color.Black;
                }
            }

            LoadFilesForUserAndFileType();
            SetButtonEnablement();

            //Clear any prior messages:
            this.lblOutput.Text = string.Empty;
            this.lblOutput.Refresh();
        }


        /// <summary>
        /// Clears the file list first, so a missing user or file type always leaves it empty. When
        /// the folder is absent or holds no files, a message '&lt;user&gt; has no &lt;type&gt;.' is
        /// shown.
        /// </summary>
        private void LoadFilesForUserAndFileType()
        {
            //Don't load anything if we haven't picked a user and or a file type:
            this.lstFilesToCopy.Items.Clear();
            if (this.cmbCopyUserFilesFrom.Text.Length == 0 || this.cmbCopyFileType.Text.Length == 0)
            {
                return;
            }

            string msgPromptForCopyFilesNotFound = this.cmbCopyUserFilesFrom.Text + " has no " + this.cmbCopyFileType.Text + ".";

            string folderName = Path.Combine(PathHelper.CommonDataDirectoryOnServer, PathHelper.UserDataFolderName, this.cmbCopyUserFilesFrom.Text.Replace("\\", "¦"), GetFolderNameForFileType(this.cmbCopyFileType.Text));
            if (!Directory.Exists(folderName))
            {

                ZalriRix.Messaging.MBMessageBox.mbMsgBox(msgPromptForCopyFilesNotFound);
                return;
            }

            // Only files directly in the folder are listed, by file name, and the sorted list
            // orders them.
            IEnumerable<string> foundFiles = Directory.EnumerateFiles(folderName);
            if (foundFiles.ToList().Count == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(msgPromptForCopyFilesNotFound);
                return;
            }

            foreach (string s in foundFiles)
            {
                this.lstFilesToCopy.Items.Add(Path.GetFileName(s));
            }

        }


        private void pnlCopyUserSettings_Paint(object sender, PaintEventArgs e)
        {
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomSMBListViewBorder(e, this.lstCopyToUsers);
            ZalriRix.DatabaseAdministration.Common.UIManagement.DrawCustomSMBListViewBorder(e, this.lstFilesToCopy);
        }

        private void pnlCopyUserSettings_Resize(object sender, EventArgs e)
        {
            ((Panel)sender).Invalidate(); //Cause the border to redraw
        }

        private void cmbCopyFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadFilesForUserAndFileType();
            this.lblOutput.Text = string.Empty;
            this.lblOutput.Refresh();
        }
        private void lstFilesToCopy_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the column at the list width less 24 pixels; the guard covers size changes
            // that come before ToolBox_Load has added the column.
            if (this.lstFilesToCopy.Columns.Count > 0)
            {
                this.lstFilesToCopy.Columns[0].Width = this.lstFilesToCopy.Width - 24;
            }
        }


        private void lstFilesToCopy_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Checking or unchecking a file can change whether copying has enough input.
            SetButtonEnablement();
        }


        private void lstFilesToCopy_Leave(object sender, EventArgs e)
        {
            // Leaving the list clears only the highlight; checked items stay checked.
            this.lstFilesToCopy.SelectedItems.Clear();
        }

        private void lstCopyToUsers_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Rejects a check on the current source user by unchecking it again. That second
            // change raises this handler once more with Checked false, which passes straight
            // through.
            if (e.Item.Checked && e.Item.Text == this.cmbCopyUserFilesFrom.Text)
            {
                e.Item.Checked = false;
            }
            SetButtonEnablement();
        }

        private void lstCopyToUsers_Leave(object sender, EventArgs e)
        {
            this.lstCopyToUsers.SelectedItems.Clear();
        }





        #endregion

        private void cmbOldServerName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change to either server name can complete or break the attachment option's inputs,
            // so button enablement is recomputed.
            SetButtonEnablement();
        }

        private void txtNewServerName_TextChanged(object sender, EventArgs e)
        {
            SetButtonEnablement();
        }

        private void rdoRestartMachine_KeyDown(object sender, KeyEventArgs e)
        {
            // The restart option has its own Enter handler, which behaves like the shared ones and
            // presses the action button.
            if (e.KeyCode == Keys.Return)
            {
                this.btnDoIt.PerformClick();
            }
        }


        #endregion

        #region Functions

        /// <summary>
        /// Disabling also clears the selected old name and the typed new name, so the attachment
        /// option never carries values over.
        /// </summary>
        private void SetServerNameSectionEnablement(bool enabled)
        {
            if (enabled)
            {
                this.lblOldServerName.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
                this.lblNewServerName.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.EnabledTextColor;
                this.cmbOldServerName.Enabled = true;
                this.txtNewServerName.Enabled = true;
            }
            else
            {
                this.lblOldServerName.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.DisabledTextColor;
                this.lblNewServerName.ForeColor = ZalriRix.DatabaseAdministration.Common.UIManagement.DisabledTextColor;
                this.cmbOldServerName.SelectedIndex = -1;
                this.txtNewServerName.Text = string.Empty;
                this.cmbOldServerName.Enabled = false;
                this.txtNewServerName.Enabled = false;
            }
        }
        /// <summary>
        /// Get a list of the server names for the attached file attachments
        /// in the selected database and load the cmbOldServerName combobox.
        /// </summary>
        private void LoadListOfServersForAttachments()
        {
            // The list is rebuilt from the chosen company each time; with no company chosen it
            // stays empty.
            cmbOldServerName.Items.Clear();
            if (cmbDatabases.Text.Length > 0)
            {
                using (NorveTor.SQL.Database database = Program.ConnectedServer.GetDatabase(this.cmbDatabases.Text))
                {
                    using (NorveTor.SQL.Connection con = database.CreateConnection())
                    {
                        using (NorveTor.SQL.Command comm = con.CreateCommand())
                        {
                            // The inner query keeps attachment targets that start with two
                            // backslashes and are longer than two characters, and drops those two
                            // characters; the outer query keeps the text up to the next backslash.
                            // For \\FILESRV\Docs\a.pdf that is FILESRV, and DISTINCT returns each
                            // server once.
                            string sql = @"SELECT DISTINCT
(
	-- SECOND: Take the first results and read up to the next backslash to get just the first segment, which is the server name
    SUBSTRING(a.trimmedTarget, 1, CHARINDEX('\', a.trimmedtarget) - 1)
)
FROM
(
	-- FIRST: Remove the leading double-backslash from the URL
    SELECT SUBSTRING([target], 3, LEN([target]) - 2) trimmedtarget FROM[dbo].[attdtl] WHERE[target] LIKE N'\\%' AND LEN([target]) > 2
) a";
                            using (NorveTor.SQL.Reader results = comm.ExecuteQuery(sql))
                            {
                                while (results.Read())
                                {
                                    // Names are trimmed and blank ones skipped; the sorted combo
                                    // box orders the rest.
                                    string serverName = results.GetString(0).Trim();
                                    if (serverName.Length > 0)
                                    {
                                        cmbOldServerName.Items.Add(serverName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the check status into side effects and a status text. Status 1 records a
        /// DataCorruptionFound extended property with the UTC time and writes a
        /// __DataCorruptionFound note file; status 2 writes an __UnableToCheckDataIntegrity note.
        /// Both write an Error entry to the Application event log. Any other value drops the
        /// property and deletes both note files.
        /// </summary>
        private string HandleCheckDBResults(
            NorveTor.SQL.Database database,
            int corruptionFoundStatus,
            string dbccErrors)
        {
            string status = string.Empty;
            // Timestamps in the log text use the invariant culture with this fixed 24-hour
            // pattern, so they do not vary with the user's locale.
            string dateFormat = "yyyy-MM-dd HH:mm:ss";
            StringBuilder details = new StringBuilder();
            StringBuilder previousDetails = new StringBuilder();

            using (EventLog eventLog = new EventLog("Application"))
            {

                // Every event-log entry written below uses this source name.
                eventLog.Source = "Sage 100 Contractor Database Administration";

                if (corruptionFoundStatus == 1) //Data corruption found
                {
                    //Extended Property:
                    try
                    {
                        // Setting the property is best-effort; a failure is swallowed, so the note
                        // file and event-log entry are still written.
                        database.SetExtendedProperty("Sage.Database.DataCorruptionFound", DateTime.UtcNow);
                    }
                    catch
                    {

                    }

                    //Write a bread crumb file
                    try
                    {
                        // The note is written to <data root>\Company\<database
                        // name>\Files\__DataCorruptionFound and replaced on each run, because the
                        // StreamWriter is opened with append false.
                        string errorFilePath = Path.Combine(new[] {
                                                        PathHelper.DataDirectoryRootOnServer, "Company",
                                                        database.Name,
                                                        "Files",
                                                        "__DataCorruptionFound"});

                        using (StreamWriter writer = new StreamWriter(errorFilePath, false))
                        {
                            writer.WriteLine("A SEVERE SQL SERVER ERROR CONDITION was discovered while running a check on the logical and physical integrity of the database.");
                            writer.WriteLine("SQL Server reported the following data integrity issues from DBCC CHECKDB:");
                            writer.WriteLine(dbccErrors);
                        }
                    }
                    catch
                    {

                    }


                    // details holds timestamped lines tagged with the database name for the
                    // application log; previousDetails holds the same text without timestamps for
                    // the event log.
                    details.AppendLine(DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture) + "   [" + database.Name + "]  A SEVERE SQL SERVER ERROR CONDITION was discovered while running a check on the logical and physical integrity of the database");
                    details.AppendLine(DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture) + "   [" + database.Name + "]  SQL Server reported the following data integrity issues from DBCC CHECKDB:");
                    details.AppendLine(dbccErrors);
                    details.AppendLine("");

                    previousDetails.AppendLine("A SEVERE SQL SERVER ERROR CONDITION was discovered while running a check on the logical and physical integrity of the '" + database.Name + "' database.");
                    previousDetails.AppendLine("SQL Server reported the following data integrity issues from DBCC CHECKDB:");
                    previousDetails.AppendLine(dbccErrors);

                    eventLog.WriteEntry(previousDetails.ToString(), EventLogEntryType.Error);
                    status = "Database corruption found";
                }
                else if (corruptionFoundStatus == 2) //Unable to run check on DB
                {
                    //Write a bread crumb file
                    try
                    {
                        string errorFilePath = Path.Combine(new[] {
                                                        PathHelper.DataDirectoryRootOnServer, "Company",
                                                        database.Name,
                                                        "Files",
                                                        "__UnableToCheckDataIntegrity"});
                        using (StreamWriter writer = new StreamWriter(errorFilePath, false))
                        {
                            writer.WriteLine("The database could not be accessed when attempting to run a check on the logical and physical integrity of the database");
                            writer.WriteLine("SQL Server reported the following error from DBCC CHECKDB:");
                            writer.WriteLine(dbccErrors);
                        }
                    }
                    catch
                    {

                    }
                    details.AppendLine(DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture) + "   [" + database.Name + "]  The database could not be accessed when attempting to run a check on the logical and physical integrity of the database");
                    details.AppendLine(DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture) + "   [" + database.Name + "]  SQL Server reported the following error from DBCC CHECKDB:");
                    details.AppendLine(dbccErrors);
                    details.AppendLine("");

                    previousDetails.AppendLine("The database could not be accessed while attempting to run a check on the logical and physical integrity of the '" + database.Name + "' database.");
                    previousDetails.AppendLine("SQL Server reported the following error from DBCC CHECKDB:");
                    previousDetails.AppendLine(dbccErrors);

                    eventLog.WriteEntry(previousDetails.ToString(), EventLogEntryType.Error);
                    status = "Unable to access database";
                }
                else //No corruption found
                {
                    try
                    {
                        // A clean result removes the property and both note files, so marks left
                        // by earlier failing checks do not remain.
                        database.DropExtendedProperty("Sage.Database.DataCorruptionFound");
                    }
                    catch
                    {

                    }
                    //Delete any bread crumb file
                    MBFile.Delete(Path.Combine(new[] {
                                                        PathHelper.DataDirectoryRootOnServer, "Company",
                                                        database.Name,
                                                        "Files",
                                                        "__DataCorruptionFound"}));

                    MBFile.Delete(Path.Combine(new[] {
                                                        PathHelper.DataDirectoryRootOnServer, "Company",
                                                        database.Name,
                                                        "Files",
                                                        "__UnableToCheckDataIntegrity"}));
                    status = "No issues found";
                }
            }
            // The application log gets details in every case; when no issue was found it is empty.
            Sage.Diagnostics.Log.Information(details.ToString());
            // Any DBCC text is also shown in a scrollable message, even when the status is 'No
            // issues found'; the cursor is reset first.
            if (dbccErrors.Length > 0)
            {
                this.Cursor = Cursors.Default;
                using (ScrollableMessage result = new ScrollableMessage(Main.ProgramTitle, database, (double)ZalriRix.DatabaseAdministration.Common.UIManagement.DpiFactor))
                {
                    result.Show("SQL Server reported the following error from DBCC CHECKDB:" + Environment.NewLine + Environment.NewLine + dbccErrors, ScrollableMessage.MsgBoxIcon.mbString, true);
                }
            }
            return status;
        }


        #endregion
        #region Designer code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the ToolTip and ImageList created in InitializeComponent; they are
            // disposed only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBox));
            this.lblOutput = new System.Windows.Forms.Label();
            this.btnDoIt = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlRunScript = new System.Windows.Forms.Panel();
            this.lblScriptDescription = new System.Windows.Forms.Label();
            this.lblScriptCompanySpecified = new System.Windows.Forms.Label();
            this.lblScriptKBArticle = new System.Windows.Forms.Label();
            this.lblScriptTicketNumber = new System.Windows.Forms.Label();
            this.pnlTextBoxBackground_ScriptTicketNumber = new System.Windows.Forms.Panel();
            this.txtScriptTicketNumber = new System.Windows.Forms.TextBox();
            this.pnlTextBoxBackground_ScriptKBArticle = new System.Windows.Forms.Panel();
            this.txtScriptKBArticle = new System.Windows.Forms.TextBox();
            this.pnlTextBoxBackground_ScriptCompanySpecified = new System.Windows.Forms.Panel();
            this.txtScriptCompanySpecified = new System.Windows.Forms.TextBox();
            this.pnlTextBoxBackground_ScriptDescription = new System.Windows.Forms.Panel();
            this.txtScriptDescription = new System.Windows.Forms.TextBox();
            this.pnlTextBoxBackground_ScriptFileName = new System.Windows.Forms.Panel();
            this.txtScriptFileName = new System.Windows.Forms.TextBox();
            this.btnBrowseScriptFile = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlSelectDatabase = new System.Windows.Forms.Panel();
            this.cmbDatabases = new System.Windows.Forms.ComboBox();
            this.lblSelectDatabase = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pnlCompanyTools = new System.Windows.Forms.Panel();
            this.rdoRestoreFilePermissionsForSingleCompany = new System.Windows.Forms.RadioButton();
            this.rdoRunCheckDB = new System.Windows.Forms.RadioButton();
            this.cmbOldServerName = new System.Windows.Forms.ComboBox();
            this.pnlTextBoxBackground_NewServerName = new System.Windows.Forms.Panel();
            this.txtNewServerName = new System.Windows.Forms.TextBox();
            this.rdoRebuildFieldDefinitions = new System.Windows.Forms.RadioButton();
            this.rdoRepairOrphanedUsers = new System.Windows.Forms.RadioButton();
            this.rdoReportRogueDataModifications = new System.Windows.Forms.RadioButton();
            this.rdoReportRogueSchemaChanges = new System.Windows.Forms.RadioButton();
            this.lblNewServerName = new System.Windows.Forms.Label();
            this.lblOldServerName = new System.Windows.Forms.Label();
            this.rdoReassignServerNameForAttachmentLinks = new System.Windows.Forms.RadioButton();
            this.pnlServerTools = new System.Windows.Forms.Panel();
            this.rdoRestartMachine = new System.Windows.Forms.RadioButton();
            this.rdoOpenLog = new System.Windows.Forms.RadioButton();
            this.rdoOpenSupportConsole = new System.Windows.Forms.RadioButton();
            this.rdoCreateSYSTEMLogin = new System.Windows.Forms.RadioButton();
            this.rdoSetPowerPlan = new System.Windows.Forms.RadioButton();
            this.rdoMoveTempdbToSqlServerLocation = new System.Windows.Forms.RadioButton();
            this.rdoMoveTempdbToSageLocation = new System.Windows.Forms.RadioButton();
            this.rdoRestoreFirewallRules = new System.Windows.Forms.RadioButton();
            this.rdoRemoveOrphanedTasks = new System.Windows.Forms.RadioButton();
            this.rdoRemoveOrphanedShares = new System.Windows.Forms.RadioButton();
            this.rdoRestoreFilePermissions = new System.Windows.Forms.RadioButton();
            this.rdoStartProfiler = new System.Windows.Forms.RadioButton();
            this.pnlDashboard = new System.Windows.Forms.Panel();
            this.picNetworkConfigurationStatusLight = new System.Windows.Forms.PictureBox();
            this.lnkNetworkConfigurationDetails = new System.Windows.Forms.LinkLabel();
            this.lblNetworkConfiguration = new System.Windows.Forms.Label();
            this.picDiskPerformanceStatusLight = new System.Windows.Forms.PictureBox();
            this.picMemoryAllocationStatusLight = new System.Windows.Forms.PictureBox();
            this.picPowerPlanStatusLight = new System.Windows.Forms.PictureBox();
            this.picDatabaseUsageStatusLight = new System.Windows.Forms.PictureBox();
            this.lnkDiskPerformanceDetails = new System.Windows.Forms.LinkLabel();
            this.lnkMemoryAllocationDetails = new System.Windows.Forms.LinkLabel();
            this.lnkPowerPlanDetails = new System.Windows.Forms.LinkLabel();
            this.lnkDatabaseUsageDetails = new System.Windows.Forms.LinkLabel();
            this.lblDiskPerformance = new System.Windows.Forms.Label();
            this.lblMemoryAllocation = new System.Windows.Forms.Label();
            this.lblPowerPlan = new System.Windows.Forms.Label();
            this.lblDatabaseUsage = new System.Windows.Forms.Label();
            this.StoplightImages = new System.Windows.Forms.ImageList(this.components);
            this.pnlCopyUserSettings = new System.Windows.Forms.Panel();
            this.cmbCopyFileType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lstFilesToCopy = new ZalriRix.DatabaseAdministration.Common.SMBListView(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lstCopyToUsers = new ZalriRix.DatabaseAdministration.Common.SMBListView(this.components);
            this.cmbCopyUserFilesFrom = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlRunScript.SuspendLayout();
            this.pnlTextBoxBackground_ScriptTicketNumber.SuspendLayout();
            this.pnlTextBoxBackground_ScriptKBArticle.SuspendLayout();
            this.pnlTextBoxBackground_ScriptCompanySpecified.SuspendLayout();
            this.pnlTextBoxBackground_ScriptDescription.SuspendLayout();
            this.pnlTextBoxBackground_ScriptFileName.SuspendLayout();
            this.pnlSelectDatabase.SuspendLayout();
            this.pnlCompanyTools.SuspendLayout();
            this.pnlTextBoxBackground_NewServerName.SuspendLayout();
            this.pnlServerTools.SuspendLayout();
            this.pnlDashboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picNetworkConfigurationStatusLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDiskPerformanceStatusLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMemoryAllocationStatusLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPowerPlanStatusLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDatabaseUsageStatusLight)).BeginInit();
            this.pnlCopyUserSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblOutput
            // 
            this.lblOutput.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblOutput.AutoSize = true;
            this.lblOutput.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblOutput.ForeColor = System.Drawing.Color.Khaki;
            this.lblOutput.Location = new System.Drawing.Point(38, 426);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(55, 17);
            this.lblOutput.TabIndex = 45;
            this.lblOutput.Text = "output...";
            this.lblOutput.UseMnemonic = false;
            // 
            // btnDoIt
            // 
            this.btnDoIt.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnDoIt.BackColor = System.Drawing.Color.LightGray;
            this.btnDoIt.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnDoIt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDoIt.ForeColor = System.Drawing.Color.Black;
            this.btnDoIt.Location = new System.Drawing.Point(514, 387);
            this.btnDoIt.Name = "btnDoIt";
            this.btnDoIt.Size = new System.Drawing.Size(138, 30);
            this.btnDoIt.TabIndex = 20;
            this.btnDoIt.Text = "Do It";
            this.toolTip1.SetToolTip(this.btnDoIt, "Perform the selected task");
            this.btnDoIt.UseVisualStyleBackColor = false;
            this.btnDoIt.Click += new System.EventHandler(this.btnDoIt_Click);
            // 
            // pnlRunScript
            // 
            this.pnlRunScript.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlRunScript.Controls.Add(this.lblScriptDescription);
            this.pnlRunScript.Controls.Add(this.lblScriptCompanySpecified);
            this.pnlRunScript.Controls.Add(this.lblScriptKBArticle);
            this.pnlRunScript.Controls.Add(this.lblScriptTicketNumber);
            this.pnlRunScript.Controls.Add(this.pnlTextBoxBackground_ScriptTicketNumber);
            this.pnlRunScript.Controls.Add(this.pnlTextBoxBackground_ScriptKBArticle);
            this.pnlRunScript.Controls.Add(this.pnlTextBoxBackground_ScriptCompanySpecified);
            this.pnlRunScript.Controls.Add(this.pnlTextBoxBackground_ScriptDescription);
            this.pnlRunScript.Controls.Add(this.pnlTextBoxBackground_ScriptFileName);
            this.pnlRunScript.Controls.Add(this.btnBrowseScriptFile);
            this.pnlRunScript.Controls.Add(this.label3);
            this.pnlRunScript.Location = new System.Drawing.Point(0, 83);
            this.pnlRunScript.Name = "pnlRunScript";
            this.pnlRunScript.Size = new System.Drawing.Size(696, 268);
            this.pnlRunScript.TabIndex = 1;
            this.pnlRunScript.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlEnterScriptFilename_Paint);
            this.pnlRunScript.Resize += new System.EventHandler(this.pnlEnterScriptFilename_Resize);
            // 
            // lblScriptDescription
            // 
            this.lblScriptDescription.AutoSize = true;
            this.lblScriptDescription.ForeColor = System.Drawing.Color.White;
            this.lblScriptDescription.Location = new System.Drawing.Point(38, 198);
            this.lblScriptDescription.Name = "lblScriptDescription";
            this.lblScriptDescription.Size = new System.Drawing.Size(114, 17);
            this.lblScriptDescription.TabIndex = 31;
            this.lblScriptDescription.Text = "Script Description:";
            // 
            // lblScriptCompanySpecified
            // 
            this.lblScriptCompanySpecified.AutoSize = true;
            this.lblScriptCompanySpecified.ForeColor = System.Drawing.Color.White;
            this.lblScriptCompanySpecified.Location = new System.Drawing.Point(38, 160);
            this.lblScriptCompanySpecified.Name = "lblScriptCompanySpecified";
            this.lblScriptCompanySpecified.Size = new System.Drawing.Size(123, 17);
            this.lblScriptCompanySpecified.TabIndex = 30;
            this.lblScriptCompanySpecified.Text = "Specified Company:";
            // 
            // lblScriptKBArticle
            // 
            this.lblScriptKBArticle.AutoSize = true;
            this.lblScriptKBArticle.ForeColor = System.Drawing.Color.White;
            this.lblScriptKBArticle.Location = new System.Drawing.Point(38, 122);
            this.lblScriptKBArticle.Name = "lblScriptKBArticle";
            this.lblScriptKBArticle.Size = new System.Drawing.Size(144, 17);
            this.lblScriptKBArticle.TabIndex = 29;
            this.lblScriptKBArticle.Text = "Knowledgebase Article:";
            // 
            // lblScriptTicketNumber
            // 
            this.lblScriptTicketNumber.AutoSize = true;
            this.lblScriptTicketNumber.ForeColor = System.Drawing.Color.White;
            this.lblScriptTicketNumber.Location = new System.Drawing.Point(38, 84);
            this.lblScriptTicketNumber.Name = "lblScriptTicketNumber";
            this.lblScriptTicketNumber.Size = new System.Drawing.Size(95, 17);
            this.lblScriptTicketNumber.TabIndex = 28;
            this.lblScriptTicketNumber.Text = "Support Ticket:";
            // 
            // pnlTextBoxBackground_ScriptTicketNumber
            // 
            this.pnlTextBoxBackground_ScriptTicketNumber.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlTextBoxBackground_ScriptTicketNumber.BackColor = System.Drawing.Color.LightGray;
            this.pnlTextBoxBackground_ScriptTicketNumber.Controls.Add(this.txtScriptTicketNumber);
            this.pnlTextBoxBackground_ScriptTicketNumber.Location = new System.Drawing.Point(201, 80);
            this.pnlTextBoxBackground_ScriptTicketNumber.Name = "pnlTextBoxBackground_ScriptTicketNumber";
            this.pnlTextBoxBackground_ScriptTicketNumber.Size = new System.Drawing.Size(449, 23);
            this.pnlTextBoxBackground_ScriptTicketNumber.TabIndex = 2;
            // 
            // txtScriptTicketNumber
            // 
            this.txtScriptTicketNumber.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtScriptTicketNumber.BackColor = System.Drawing.Color.LightGray;
            this.txtScriptTicketNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScriptTicketNumber.Enabled = false;
            this.txtScriptTicketNumber.Location = new System.Drawing.Point(3, 4);
            this.txtScriptTicketNumber.Name = "txtScriptTicketNumber";
            this.txtScriptTicketNumber.Size = new System.Drawing.Size(443, 18);
            this.txtScriptTicketNumber.TabIndex = 0;
            // 
            // pnlTextBoxBackground_ScriptKBArticle
            // 
            this.pnlTextBoxBackground_ScriptKBArticle.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlTextBoxBackground_ScriptKBArticle.BackColor = System.Drawing.Color.LightGray;
            this.pnlTextBoxBackground_ScriptKBArticle.Controls.Add(this.txtScriptKBArticle);
            this.pnlTextBoxBackground_ScriptKBArticle.Location = new System.Drawing.Point(201, 118);
            this.pnlTextBoxBackground_ScriptKBArticle.Name = "pnlTextBoxBackground_ScriptKBArticle";
            this.pnlTextBoxBackground_ScriptKBArticle.Size = new System.Drawing.Size(449, 23);
            this.pnlTextBoxBackground_ScriptKBArticle.TabIndex = 3;
            // 
            // txtScriptKBArticle
            // 
            this.txtScriptKBArticle.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtScriptKBArticle.BackColor = System.Drawing.Color.LightGray;
            this.txtScriptKBArticle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScriptKBArticle.Enabled = false;
            this.txtScriptKBArticle.Location = new System.Drawing.Point(3, 4);
            this.txtScriptKBArticle.Name = "txtScriptKBArticle";
            this.txtScriptKBArticle.Size = new System.Drawing.Size(443, 18);
            this.txtScriptKBArticle.TabIndex = 0;
            // 
            // pnlTextBoxBackground_ScriptCompanySpecified
            // 
            this.pnlTextBoxBackground_ScriptCompanySpecified.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlTextBoxBackground_ScriptCompanySpecified.BackColor = System.Drawing.Color.LightGray;
            this.pnlTextBoxBackground_ScriptCompanySpecified.Controls.Add(this.txtScriptCompanySpecified);
            this.pnlTextBoxBackground_ScriptCompanySpecified.Location = new System.Drawing.Point(201, 156);
            this.pnlTextBoxBackground_ScriptCompanySpecified.Name = "pnlTextBoxBackground_ScriptCompanySpecified";
            this.pnlTextBoxBackground_ScriptCompanySpecified.Size = new System.Drawing.Size(449, 23);
            this.pnlTextBoxBackground_ScriptCompanySpecified.TabIndex = 4;
            this.pnlTextBoxBackground_ScriptCompanySpecified.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlEnterScriptFilename_Paint);
            // 
            // txtScriptCompanySpecified
            // 
            this.txtScriptCompanySpecified.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtScriptCompanySpecified.BackColor = System.Drawing.Color.LightGray;
            this.txtScriptCompanySpecified.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScriptCompanySpecified.Enabled = false;
            this.txtScriptCompanySpecified.Location = new System.Drawing.Point(3, 4);
            this.txtScriptCompanySpecified.Name = "txtScriptCompanySpecified";
            this.txtScriptCompanySpecified.Size = new System.Drawing.Size(443, 18);
            this.txtScriptCompanySpecified.TabIndex = 0;
            // 
            // pnlTextBoxBackground_ScriptDescription
            // 
            this.pnlTextBoxBackground_ScriptDescription.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlTextBoxBackground_ScriptDescription.BackColor = System.Drawing.Color.LightGray;
            this.pnlTextBoxBackground_ScriptDescription.Controls.Add(this.txtScriptDescription);
            this.pnlTextBoxBackground_ScriptDescription.Location = new System.Drawing.Point(201, 194);
            this.pnlTextBoxBackground_ScriptDescription.Name = "pnlTextBoxBackground_ScriptDescription";
            this.pnlTextBoxBackground_ScriptDescription.Size = new System.Drawing.Size(449, 72);
            this.pnlTextBoxBackground_ScriptDescription.TabIndex = 5;
            // 
            // txtScriptDescription
            // 
            this.txtScriptDescription.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtScriptDescription.BackColor = System.Drawing.Color.LightGray;
            this.txtScriptDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScriptDescription.Enabled = false;
            this.txtScriptDescription.Location = new System.Drawing.Point(3, 4);
            this.txtScriptDescription.Multiline = true;
            this.txtScriptDescription.Name = "txtScriptDescription";
            this.txtScriptDescription.Size = new System.Drawing.Size(443, 67);
            this.txtScriptDescription.TabIndex = 0;
            // 
            // pnlTextBoxBackground_ScriptFileName
            // 
            this.pnlTextBoxBackground_ScriptFileName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlTextBoxBackground_ScriptFileName.BackColor = System.Drawing.Color.LightGray;
            this.pnlTextBoxBackground_ScriptFileName.Controls.Add(this.txtScriptFileName);
            this.pnlTextBoxBackground_ScriptFileName.Location = new System.Drawing.Point(43, 30);
            this.pnlTextBoxBackground_ScriptFileName.Name = "pnlTextBoxBackground_ScriptFileName";
            this.pnlTextBoxBackground_ScriptFileName.Size = new System.Drawing.Size(526, 23);
            this.pnlTextBoxBackground_ScriptFileName.TabIndex = 0;
            // 
            // txtScriptFileName
            // 
            this.txtScriptFileName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtScriptFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtScriptFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.txtScriptFileName.BackColor = System.Drawing.Color.LightGray;
            this.txtScriptFileName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScriptFileName.Location = new System.Drawing.Point(3, 4);
            this.txtScriptFileName.Name = "txtScriptFileName";
            this.txtScriptFileName.Size = new System.Drawing.Size(520, 18);
            this.txtScriptFileName.TabIndex = 0;
            this.txtScriptFileName.TextChanged += new System.EventHandler(this.txtScriptFileName_TextChanged);
            // 
            // btnBrowseScriptFile
            // 
            this.btnBrowseScriptFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnBrowseScriptFile.BackColor = System.Drawing.Color.LightGray;
            this.btnBrowseScriptFile.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBrowseScriptFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseScriptFile.Location = new System.Drawing.Point(577, 29);
            this.btnBrowseScriptFile.Name = "btnBrowseScriptFile";
            this.btnBrowseScriptFile.Size = new System.Drawing.Size(75, 26);
            this.btnBrowseScriptFile.TabIndex = 1;
            this.btnBrowseScriptFile.Text = "Browse...";
            this.btnBrowseScriptFile.UseVisualStyleBackColor = false;
            this.btnBrowseScriptFile.Click += new System.EventHandler(this.btnBrowseScriptFile_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(38, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(215, 17);
            this.label3.TabIndex = 22;
            this.label3.Text = "Enter the script file you want to run:";
            // 
            // pnlSelectDatabase
            // 
            this.pnlSelectDatabase.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlSelectDatabase.Controls.Add(this.cmbDatabases);
            this.pnlSelectDatabase.Controls.Add(this.lblSelectDatabase);
            this.pnlSelectDatabase.Location = new System.Drawing.Point(0, 39);
            this.pnlSelectDatabase.Name = "pnlSelectDatabase";
            this.pnlSelectDatabase.Size = new System.Drawing.Size(696, 45);
            this.pnlSelectDatabase.TabIndex = 0;
            // 
            // cmbDatabases
            // 
            this.cmbDatabases.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.cmbDatabases.BackColor = System.Drawing.Color.LightGray;
            this.cmbDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbDatabases.FormattingEnabled = true;
            this.cmbDatabases.Location = new System.Drawing.Point(200, 1);
            this.cmbDatabases.Name = "cmbDatabases";
            this.cmbDatabases.Size = new System.Drawing.Size(452, 25);
            this.cmbDatabases.Sorted = true;
            this.cmbDatabases.TabIndex = 0;
            this.cmbDatabases.SelectedIndexChanged += new System.EventHandler(this.cmbDatabases_SelectedIndexChanged);
            // 
            // lblSelectDatabase
            // 
            this.lblSelectDatabase.AutoSize = true;
            this.lblSelectDatabase.ForeColor = System.Drawing.Color.White;
            this.lblSelectDatabase.Location = new System.Drawing.Point(38, 5);
            this.lblSelectDatabase.Name = "lblSelectDatabase";
            this.lblSelectDatabase.Size = new System.Drawing.Size(124, 17);
            this.lblSelectDatabase.TabIndex = 33;
            this.lblSelectDatabase.Text = "Select the company:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // pnlCompanyTools
            // 
            this.pnlCompanyTools.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.pnlCompanyTools.Controls.Add(this.rdoRestoreFilePermissionsForSingleCompany);
            this.pnlCompanyTools.Controls.Add(this.rdoRunCheckDB);
            this.pnlCompanyTools.Controls.Add(this.cmbOldServerName);
            this.pnlCompanyTools.Controls.Add(this.pnlTextBoxBackground_NewServerName);
            this.pnlCompanyTools.Controls.Add(this.rdoRebuildFieldDefinitions);
            this.pnlCompanyTools.Controls.Add(this.rdoRepairOrphanedUsers);
            this.pnlCompanyTools.Controls.Add(this.rdoReportRogueDataModifications);
            this.pnlCompanyTools.Controls.Add(this.rdoReportRogueSchemaChanges);
            this.pnlCompanyTools.Controls.Add(this.lblNewServerName);
            this.pnlCompanyTools.Controls.Add(this.lblOldServerName);
            this.pnlCompanyTools.Controls.Add(this.rdoReassignServerNameForAttachmentLinks);
            this.pnlCompanyTools.Location = new System.Drawing.Point(0, 39);
            this.pnlCompanyTools.Name = "pnlCompanyTools";
            this.pnlCompanyTools.Size = new System.Drawing.Size(679, 336);
            this.pnlCompanyTools.TabIndex = 2;
            this.pnlCompanyTools.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCompanyTools_Paint);
            this.pnlCompanyTools.Resize += new System.EventHandler(this.pnlCompanyTools_Resize);
            // 
            // rdoRestoreFilePermissionsForSingleCompany
            // 
            this.rdoRestoreFilePermissionsForSingleCompany.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoRestoreFilePermissionsForSingleCompany.AutoSize = true;
            this.rdoRestoreFilePermissionsForSingleCompany.ForeColor = System.Drawing.Color.White;
            this.rdoRestoreFilePermissionsForSingleCompany.Location = new System.Drawing.Point(199, 144);
            this.rdoRestoreFilePermissionsForSingleCompany.Name = "rdoRestoreFilePermissionsForSingleCompany";
            this.rdoRestoreFilePermissionsForSingleCompany.Size = new System.Drawing.Size(322, 21);
            this.rdoRestoreFilePermissionsForSingleCompany.TabIndex = 4;
            this.rdoRestoreFilePermissionsForSingleCompany.Text = "Restore permissions for the company\'s file system.";
            this.rdoRestoreFilePermissionsForSingleCompany.UseVisualStyleBackColor = true;
            this.rdoRestoreFilePermissionsForSingleCompany.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoRestoreFilePermissionsForSingleCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // rdoRunCheckDB
            // 
            this.rdoRunCheckDB.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoRunCheckDB.AutoSize = true;
            this.rdoRunCheckDB.ForeColor = System.Drawing.Color.White;
            this.rdoRunCheckDB.Location = new System.Drawing.Point(199, 112);
            this.rdoRunCheckDB.Name = "rdoRunCheckDB";
            this.rdoRunCheckDB.Size = new System.Drawing.Size(350, 21);
            this.rdoRunCheckDB.TabIndex = 3;
            this.rdoRunCheckDB.Text = "Check the logical and physical integrity of the database.";
            this.rdoRunCheckDB.UseVisualStyleBackColor = true;
            this.rdoRunCheckDB.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoRunCheckDB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // cmbOldServerName
            // 
            this.cmbOldServerName.BackColor = System.Drawing.Color.LightGray;
            this.cmbOldServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOldServerName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbOldServerName.FormattingEnabled = true;
            this.cmbOldServerName.Location = new System.Drawing.Point(376, 260);
            this.cmbOldServerName.Name = "cmbOldServerName";
            this.cmbOldServerName.Size = new System.Drawing.Size(211, 25);
            this.cmbOldServerName.Sorted = true;
            this.cmbOldServerName.TabIndex = 7;
            this.cmbOldServerName.SelectedIndexChanged += new System.EventHandler(this.cmbOldServerName_SelectedIndexChanged);
            // 
            // pnlTextBoxBackground_NewServerName
            // 
            this.pnlTextBoxBackground_NewServerName.BackColor = System.Drawing.Color.LightGray;
            this.pnlTextBoxBackground_NewServerName.Controls.Add(this.txtNewServerName);
            this.pnlTextBoxBackground_NewServerName.Location = new System.Drawing.Point(377, 296);
            this.pnlTextBoxBackground_NewServerName.Name = "pnlTextBoxBackground_NewServerName";
            this.pnlTextBoxBackground_NewServerName.Size = new System.Drawing.Size(208, 23);
            this.pnlTextBoxBackground_NewServerName.TabIndex = 11;
            // 
            // txtNewServerName
            // 
            this.txtNewServerName.BackColor = System.Drawing.Color.LightGray;
            this.txtNewServerName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNewServerName.Location = new System.Drawing.Point(3, 4);
            this.txtNewServerName.Name = "txtNewServerName";
            this.txtNewServerName.Size = new System.Drawing.Size(202, 18);
            this.txtNewServerName.TabIndex = 8;
            this.txtNewServerName.TextChanged += new System.EventHandler(this.txtNewServerName_TextChanged);
            // 
            // rdoRebuildFieldDefinitions
            // 
            this.rdoRebuildFieldDefinitions.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoRebuildFieldDefinitions.AutoSize = true;
            this.rdoRebuildFieldDefinitions.ForeColor = System.Drawing.Color.White;
            this.rdoRebuildFieldDefinitions.Location = new System.Drawing.Point(199, 80);
            this.rdoRebuildFieldDefinitions.Name = "rdoRebuildFieldDefinitions";
            this.rdoRebuildFieldDefinitions.Size = new System.Drawing.Size(315, 21);
            this.rdoRebuildFieldDefinitions.TabIndex = 2;
            this.rdoRebuildFieldDefinitions.Text = "Rebuild field definitions for the database schema.";
            this.rdoRebuildFieldDefinitions.UseVisualStyleBackColor = true;
            this.rdoRebuildFieldDefinitions.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoRebuildFieldDefinitions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // rdoRepairOrphanedUsers
            // 
            this.rdoRepairOrphanedUsers.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoRepairOrphanedUsers.ForeColor = System.Drawing.Color.White;
            this.rdoRepairOrphanedUsers.Location = new System.Drawing.Point(199, 176);
            this.rdoRepairOrphanedUsers.Name = "rdoRepairOrphanedUsers";
            this.rdoRepairOrphanedUsers.Size = new System.Drawing.Size(460, 40);
            this.rdoRepairOrphanedUsers.TabIndex = 5;
            this.rdoRepairOrphanedUsers.Text = "Repair orphaned SQL users (reassociate orphaned SQL database users with their cor" +
    "responding SQL server login).";
            this.rdoRepairOrphanedUsers.UseVisualStyleBackColor = true;
            this.rdoRepairOrphanedUsers.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoRepairOrphanedUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // rdoReportRogueDataModifications
            // 
            this.rdoReportRogueDataModifications.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoReportRogueDataModifications.AutoSize = true;
            this.rdoReportRogueDataModifications.ForeColor = System.Drawing.Color.White;
            this.rdoReportRogueDataModifications.Location = new System.Drawing.Point(199, 16);
            this.rdoReportRogueDataModifications.Name = "rdoReportRogueDataModifications";
            this.rdoReportRogueDataModifications.Size = new System.Drawing.Size(352, 21);
            this.rdoReportRogueDataModifications.TabIndex = 0;
            this.rdoReportRogueDataModifications.Text = "Display all data modifications made by other programs.";
            this.rdoReportRogueDataModifications.UseVisualStyleBackColor = true;
            this.rdoReportRogueDataModifications.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoReportRogueDataModifications.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // rdoReportRogueSchemaChanges
            // 
            this.rdoReportRogueSchemaChanges.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoReportRogueSchemaChanges.AutoSize = true;
            this.rdoReportRogueSchemaChanges.ForeColor = System.Drawing.Color.White;
            this.rdoReportRogueSchemaChanges.Location = new System.Drawing.Point(199, 48);
            this.rdoReportRogueSchemaChanges.Name = "rdoReportRogueSchemaChanges";
            this.rdoReportRogueSchemaChanges.Size = new System.Drawing.Size(411, 21);
            this.rdoReportRogueSchemaChanges.TabIndex = 1;
            this.rdoReportRogueSchemaChanges.Text = "Display all database schema alterations made by other programs.";
            this.rdoReportRogueSchemaChanges.UseVisualStyleBackColor = true;
            this.rdoReportRogueSchemaChanges.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoReportRogueSchemaChanges.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // lblNewServerName
            // 
            this.lblNewServerName.ForeColor = System.Drawing.Color.White;
            this.lblNewServerName.Location = new System.Drawing.Point(258, 300);
            this.lblNewServerName.Name = "lblNewServerName";
            this.lblNewServerName.Size = new System.Drawing.Size(116, 20);
            this.lblNewServerName.TabIndex = 6;
            this.lblNewServerName.Text = "New server name:";
            // 
            // lblOldServerName
            // 
            this.lblOldServerName.ForeColor = System.Drawing.Color.White;
            this.lblOldServerName.Location = new System.Drawing.Point(258, 263);
            this.lblOldServerName.Name = "lblOldServerName";
            this.lblOldServerName.Size = new System.Drawing.Size(116, 20);
            this.lblOldServerName.TabIndex = 5;
            this.lblOldServerName.Text = "Old server name:";
            // 
            // rdoReassignServerNameForAttachmentLinks
            // 
            this.rdoReassignServerNameForAttachmentLinks.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.rdoReassignServerNameForAttachmentLinks.AutoSize = true;
            this.rdoReassignServerNameForAttachmentLinks.ForeColor = System.Drawing.Color.White;
            this.rdoReassignServerNameForAttachmentLinks.Location = new System.Drawing.Point(199, 226);
            this.rdoReassignServerNameForAttachmentLinks.Name = "rdoReassignServerNameForAttachmentLinks";
            this.rdoReassignServerNameForAttachmentLinks.Size = new System.Drawing.Size(395, 21);
            this.rdoReassignServerNameForAttachmentLinks.TabIndex = 6;
            this.rdoReassignServerNameForAttachmentLinks.Text = "Assign new server name in file paths for linked file attachments:";
            this.rdoReassignServerNameForAttachmentLinks.UseVisualStyleBackColor = true;
            this.rdoReassignServerNameForAttachmentLinks.CheckedChanged += new System.EventHandler(this.CompanyToolsOptions_CheckedChanged);
            this.rdoReassignServerNameForAttachmentLinks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyToolsOptions_KeyDown);
            // 
            // pnlServerTools
            // 
            this.pnlServerTools.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlServerTools.Controls.Add(this.rdoRestartMachine);
            this.pnlServerTools.Controls.Add(this.rdoOpenLog);
            this.pnlServerTools.Controls.Add(this.rdoOpenSupportConsole);
            this.pnlServerTools.Controls.Add(this.rdoCreateSYSTEMLogin);
            this.pnlServerTools.Controls.Add(this.rdoSetPowerPlan);
            this.pnlServerTools.Controls.Add(this.rdoMoveTempdbToSqlServerLocation);
            this.pnlServerTools.Controls.Add(this.rdoMoveTempdbToSageLocation);
            this.pnlServerTools.Controls.Add(this.rdoRestoreFirewallRules);
            this.pnlServerTools.Controls.Add(this.rdoRemoveOrphanedTasks);
            this.pnlServerTools.Controls.Add(this.rdoRemoveOrphanedShares);
            this.pnlServerTools.Controls.Add(this.rdoRestoreFilePermissions);
            this.pnlServerTools.Controls.Add(this.rdoStartProfiler);
            this.pnlServerTools.Location = new System.Drawing.Point(0, 3);
            this.pnlServerTools.Name = "pnlServerTools";
            this.pnlServerTools.Size = new System.Drawing.Size(696, 380);
            this.pnlServerTools.TabIndex = 4;
            // 
            // rdoRestartMachine
            // 
            this.rdoRestartMachine.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoRestartMachine.AutoSize = true;
            this.rdoRestartMachine.ForeColor = System.Drawing.Color.White;
            this.rdoRestartMachine.Location = new System.Drawing.Point(198, 370);
            this.rdoRestartMachine.Name = "rdoRestartMachine";
            this.rdoRestartMachine.Size = new System.Drawing.Size(345, 21);
            this.rdoRestartMachine.TabIndex = 11;
            this.rdoRestartMachine.Text = "Restart the Sage 100 Contractor Cloud virtual machine.";
            this.rdoRestartMachine.UseVisualStyleBackColor = true;
            this.rdoRestartMachine.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoRestartMachine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rdoRestartMachine_KeyDown);
            // 
            // rdoOpenLog
            // 
            this.rdoOpenLog.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoOpenLog.AutoSize = true;
            this.rdoOpenLog.ForeColor = System.Drawing.Color.White;
            this.rdoOpenLog.Location = new System.Drawing.Point(198, 338);
            this.rdoOpenLog.Name = "rdoOpenLog";
            this.rdoOpenLog.Size = new System.Drawing.Size(295, 21);
            this.rdoOpenLog.TabIndex = 10;
            this.rdoOpenLog.Text = "Open the log file for Database Administration.";
            this.rdoOpenLog.UseVisualStyleBackColor = true;
            this.rdoOpenLog.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoOpenLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoOpenSupportConsole
            // 
            this.rdoOpenSupportConsole.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoOpenSupportConsole.AutoSize = true;
            this.rdoOpenSupportConsole.ForeColor = System.Drawing.Color.White;
            this.rdoOpenSupportConsole.Location = new System.Drawing.Point(198, 306);
            this.rdoOpenSupportConsole.Name = "rdoOpenSupportConsole";
            this.rdoOpenSupportConsole.Size = new System.Drawing.Size(185, 21);
            this.rdoOpenSupportConsole.TabIndex = 9;
            this.rdoOpenSupportConsole.Text = "Open the Support Console.";
            this.rdoOpenSupportConsole.UseVisualStyleBackColor = true;
            this.rdoOpenSupportConsole.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoOpenSupportConsole.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoCreateSYSTEMLogin
            // 
            this.rdoCreateSYSTEMLogin.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoCreateSYSTEMLogin.AutoSize = true;
            this.rdoCreateSYSTEMLogin.ForeColor = System.Drawing.Color.White;
            this.rdoCreateSYSTEMLogin.Location = new System.Drawing.Point(198, 210);
            this.rdoCreateSYSTEMLogin.Name = "rdoCreateSYSTEMLogin";
            this.rdoCreateSYSTEMLogin.Size = new System.Drawing.Size(393, 21);
            this.rdoCreateSYSTEMLogin.TabIndex = 6;
            this.rdoCreateSYSTEMLogin.Text = "Create SQL login for the NT AUTHORITY\\SYSTEM user account.";
            this.rdoCreateSYSTEMLogin.UseVisualStyleBackColor = true;
            // 
            // rdoSetPowerPlan
            // 
            this.rdoSetPowerPlan.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoSetPowerPlan.AutoSize = true;
            this.rdoSetPowerPlan.ForeColor = System.Drawing.Color.White;
            this.rdoSetPowerPlan.Location = new System.Drawing.Point(198, 178);
            this.rdoSetPowerPlan.Name = "rdoSetPowerPlan";
            this.rdoSetPowerPlan.Size = new System.Drawing.Size(332, 21);
            this.rdoSetPowerPlan.TabIndex = 5;
            this.rdoSetPowerPlan.Text = "Set the computer\'s power plan to high performance.";
            this.rdoSetPowerPlan.UseVisualStyleBackColor = true;
            this.rdoSetPowerPlan.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoSetPowerPlan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoMoveTempdbToSqlServerLocation
            // 
            this.rdoMoveTempdbToSqlServerLocation.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoMoveTempdbToSqlServerLocation.AutoSize = true;
            this.rdoMoveTempdbToSqlServerLocation.ForeColor = System.Drawing.Color.White;
            this.rdoMoveTempdbToSqlServerLocation.Location = new System.Drawing.Point(198, 274);
            this.rdoMoveTempdbToSqlServerLocation.Name = "rdoMoveTempdbToSqlServerLocation";
            this.rdoMoveTempdbToSqlServerLocation.Size = new System.Drawing.Size(305, 21);
            this.rdoMoveTempdbToSqlServerLocation.TabIndex = 8;
            this.rdoMoveTempdbToSqlServerLocation.Text = "Move \'tempdb\' to SQL Server\'s default location.";
            this.rdoMoveTempdbToSqlServerLocation.UseVisualStyleBackColor = true;
            this.rdoMoveTempdbToSqlServerLocation.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoMoveTempdbToSqlServerLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoMoveTempdbToSageLocation
            // 
            this.rdoMoveTempdbToSageLocation.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoMoveTempdbToSageLocation.AutoSize = true;
            this.rdoMoveTempdbToSageLocation.ForeColor = System.Drawing.Color.White;
            this.rdoMoveTempdbToSageLocation.Location = new System.Drawing.Point(198, 242);
            this.rdoMoveTempdbToSageLocation.Name = "rdoMoveTempdbToSageLocation";
            this.rdoMoveTempdbToSageLocation.Size = new System.Drawing.Size(377, 21);
            this.rdoMoveTempdbToSageLocation.TabIndex = 7;
            this.rdoMoveTempdbToSageLocation.Text = "Move \'tempdb\' to Sage 100 Contractor\'s preferred location.";
            this.rdoMoveTempdbToSageLocation.UseVisualStyleBackColor = true;
            this.rdoMoveTempdbToSageLocation.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoMoveTempdbToSageLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoRestoreFirewallRules
            // 
            this.rdoRestoreFirewallRules.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoRestoreFirewallRules.AutoSize = true;
            this.rdoRestoreFirewallRules.ForeColor = System.Drawing.Color.White;
            this.rdoRestoreFirewallRules.Location = new System.Drawing.Point(198, 146);
            this.rdoRestoreFirewallRules.Name = "rdoRestoreFirewallRules";
            this.rdoRestoreFirewallRules.Size = new System.Drawing.Size(331, 21);
            this.rdoRestoreFirewallRules.TabIndex = 4;
            this.rdoRestoreFirewallRules.Text = "Restore firewall rules for this instance of SQL Server.";
            this.rdoRestoreFirewallRules.UseVisualStyleBackColor = true;
            this.rdoRestoreFirewallRules.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoRestoreFirewallRules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoRemoveOrphanedTasks
            // 
            this.rdoRemoveOrphanedTasks.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoRemoveOrphanedTasks.AutoSize = true;
            this.rdoRemoveOrphanedTasks.ForeColor = System.Drawing.Color.White;
            this.rdoRemoveOrphanedTasks.Location = new System.Drawing.Point(198, 82);
            this.rdoRemoveOrphanedTasks.Name = "rdoRemoveOrphanedTasks";
            this.rdoRemoveOrphanedTasks.Size = new System.Drawing.Size(289, 21);
            this.rdoRemoveOrphanedTasks.TabIndex = 2;
            this.rdoRemoveOrphanedTasks.Text = "Remove orphaned nightly maintenance tasks.";
            this.rdoRemoveOrphanedTasks.UseVisualStyleBackColor = true;
            this.rdoRemoveOrphanedTasks.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoRemoveOrphanedTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoRemoveOrphanedShares
            // 
            this.rdoRemoveOrphanedShares.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoRemoveOrphanedShares.AutoSize = true;
            this.rdoRemoveOrphanedShares.ForeColor = System.Drawing.Color.White;
            this.rdoRemoveOrphanedShares.Location = new System.Drawing.Point(198, 50);
            this.rdoRemoveOrphanedShares.Name = "rdoRemoveOrphanedShares";
            this.rdoRemoveOrphanedShares.Size = new System.Drawing.Size(200, 21);
            this.rdoRemoveOrphanedShares.TabIndex = 1;
            this.rdoRemoveOrphanedShares.Text = "Remove orphaned file shares.";
            this.rdoRemoveOrphanedShares.UseVisualStyleBackColor = true;
            this.rdoRemoveOrphanedShares.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoRemoveOrphanedShares.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoRestoreFilePermissions
            // 
            this.rdoRestoreFilePermissions.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoRestoreFilePermissions.AutoSize = true;
            this.rdoRestoreFilePermissions.ForeColor = System.Drawing.Color.White;
            this.rdoRestoreFilePermissions.Location = new System.Drawing.Point(198, 114);
            this.rdoRestoreFilePermissions.Name = "rdoRestoreFilePermissions";
            this.rdoRestoreFilePermissions.Size = new System.Drawing.Size(380, 21);
            this.rdoRestoreFilePermissions.TabIndex = 3;
            this.rdoRestoreFilePermissions.Text = "Restore permissions for the Sage 100 Contractor file system.";
            this.rdoRestoreFilePermissions.UseVisualStyleBackColor = true;
            this.rdoRestoreFilePermissions.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            this.rdoRestoreFilePermissions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerToolsOptions_KeyDown);
            // 
            // rdoStartProfiler
            // 
            this.rdoStartProfiler.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.rdoStartProfiler.AutoSize = true;
            this.rdoStartProfiler.Checked = true;
            this.rdoStartProfiler.ForeColor = System.Drawing.Color.White;
            this.rdoStartProfiler.Location = new System.Drawing.Point(198, 18);
            this.rdoStartProfiler.Name = "rdoStartProfiler";
            this.rdoStartProfiler.Size = new System.Drawing.Size(306, 21);
            this.rdoStartProfiler.TabIndex = 0;
            this.rdoStartProfiler.TabStop = true;
            this.rdoStartProfiler.Text = "Start SQL Server Profiler with preferred settings.";
            this.rdoStartProfiler.UseVisualStyleBackColor = true;
            this.rdoStartProfiler.CheckedChanged += new System.EventHandler(this.ServerToolsOptions_CheckedChanged);
            // 
            // pnlDashboard
            // 
            this.pnlDashboard.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlDashboard.Controls.Add(this.picNetworkConfigurationStatusLight);
            this.pnlDashboard.Controls.Add(this.lnkNetworkConfigurationDetails);
            this.pnlDashboard.Controls.Add(this.lblNetworkConfiguration);
            this.pnlDashboard.Controls.Add(this.picDiskPerformanceStatusLight);
            this.pnlDashboard.Controls.Add(this.picMemoryAllocationStatusLight);
            this.pnlDashboard.Controls.Add(this.picPowerPlanStatusLight);
            this.pnlDashboard.Controls.Add(this.picDatabaseUsageStatusLight);
            this.pnlDashboard.Controls.Add(this.lnkDiskPerformanceDetails);
            this.pnlDashboard.Controls.Add(this.lnkMemoryAllocationDetails);
            this.pnlDashboard.Controls.Add(this.lnkPowerPlanDetails);
            this.pnlDashboard.Controls.Add(this.lnkDatabaseUsageDetails);
            this.pnlDashboard.Controls.Add(this.lblDiskPerformance);
            this.pnlDashboard.Controls.Add(this.lblMemoryAllocation);
            this.pnlDashboard.Controls.Add(this.lblPowerPlan);
            this.pnlDashboard.Controls.Add(this.lblDatabaseUsage);
            this.pnlDashboard.Location = new System.Drawing.Point(0, 71);
            this.pnlDashboard.Name = "pnlDashboard";
            this.pnlDashboard.Size = new System.Drawing.Size(696, 312);
            this.pnlDashboard.TabIndex = 46;
            // 
            // picNetworkConfigurationStatusLight
            // 
            this.picNetworkConfigurationStatusLight.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.picNetworkConfigurationStatusLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picNetworkConfigurationStatusLight.Location = new System.Drawing.Point(154, 199);
            this.picNetworkConfigurationStatusLight.Name = "picNetworkConfigurationStatusLight";
            this.picNetworkConfigurationStatusLight.Size = new System.Drawing.Size(32, 32);
            this.picNetworkConfigurationStatusLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picNetworkConfigurationStatusLight.TabIndex = 14;
            this.picNetworkConfigurationStatusLight.TabStop = false;
            // 
            // lnkNetworkConfigurationDetails
            // 
            this.lnkNetworkConfigurationDetails.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkNetworkConfigurationDetails.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lnkNetworkConfigurationDetails.AutoSize = true;
            this.lnkNetworkConfigurationDetails.DisabledLinkColor = System.Drawing.Color.DarkGray;
            this.lnkNetworkConfigurationDetails.ForeColor = System.Drawing.Color.White;
            this.lnkNetworkConfigurationDetails.LinkColor = System.Drawing.Color.White;
            this.lnkNetworkConfigurationDetails.Location = new System.Drawing.Point(501, 207);
            this.lnkNetworkConfigurationDetails.Name = "lnkNetworkConfigurationDetails";
            this.lnkNetworkConfigurationDetails.Size = new System.Drawing.Size(75, 17);
            this.lnkNetworkConfigurationDetails.TabIndex = 13;
            this.lnkNetworkConfigurationDetails.TabStop = true;
            this.lnkNetworkConfigurationDetails.Tag = "NetworkPerformance";
            this.lnkNetworkConfigurationDetails.Text = "view details";
            this.lnkNetworkConfigurationDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkNetworkConfigurationDetails_LinkClicked);
            // 
            // lblNetworkConfiguration
            // 
            this.lblNetworkConfiguration.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lblNetworkConfiguration.AutoSize = true;
            this.lblNetworkConfiguration.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblNetworkConfiguration.ForeColor = System.Drawing.Color.White;
            this.lblNetworkConfiguration.Location = new System.Drawing.Point(193, 197);
            this.lblNetworkConfiguration.Name = "lblNetworkConfiguration";
            this.lblNetworkConfiguration.Size = new System.Drawing.Size(258, 32);
            this.lblNetworkConfiguration.TabIndex = 12;
            this.lblNetworkConfiguration.Text = "Network Configuration";
            // 
            // picDiskPerformanceStatusLight
            // 
            this.picDiskPerformanceStatusLight.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.picDiskPerformanceStatusLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picDiskPerformanceStatusLight.Location = new System.Drawing.Point(154, 152);
            this.picDiskPerformanceStatusLight.Name = "picDiskPerformanceStatusLight";
            this.picDiskPerformanceStatusLight.Size = new System.Drawing.Size(32, 32);
            this.picDiskPerformanceStatusLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picDiskPerformanceStatusLight.TabIndex = 11;
            this.picDiskPerformanceStatusLight.TabStop = false;
            // 
            // picMemoryAllocationStatusLight
            // 
            this.picMemoryAllocationStatusLight.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.picMemoryAllocationStatusLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picMemoryAllocationStatusLight.Location = new System.Drawing.Point(154, 106);
            this.picMemoryAllocationStatusLight.Name = "picMemoryAllocationStatusLight";
            this.picMemoryAllocationStatusLight.Size = new System.Drawing.Size(32, 32);
            this.picMemoryAllocationStatusLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picMemoryAllocationStatusLight.TabIndex = 10;
            this.picMemoryAllocationStatusLight.TabStop = false;
            // 
            // picPowerPlanStatusLight
            // 
            this.picPowerPlanStatusLight.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.picPowerPlanStatusLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picPowerPlanStatusLight.Location = new System.Drawing.Point(154, 14);
            this.picPowerPlanStatusLight.Name = "picPowerPlanStatusLight";
            this.picPowerPlanStatusLight.Size = new System.Drawing.Size(32, 32);
            this.picPowerPlanStatusLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPowerPlanStatusLight.TabIndex = 9;
            this.picPowerPlanStatusLight.TabStop = false;
            // 
            // picDatabaseUsageStatusLight
            // 
            this.picDatabaseUsageStatusLight.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.picDatabaseUsageStatusLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picDatabaseUsageStatusLight.Location = new System.Drawing.Point(154, 60);
            this.picDatabaseUsageStatusLight.Name = "picDatabaseUsageStatusLight";
            this.picDatabaseUsageStatusLight.Size = new System.Drawing.Size(32, 32);
            this.picDatabaseUsageStatusLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picDatabaseUsageStatusLight.TabIndex = 8;
            this.picDatabaseUsageStatusLight.TabStop = false;
            // 
            // lnkDiskPerformanceDetails
            // 
            this.lnkDiskPerformanceDetails.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkDiskPerformanceDetails.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lnkDiskPerformanceDetails.AutoSize = true;
            this.lnkDiskPerformanceDetails.DisabledLinkColor = System.Drawing.Color.DarkGray;
            this.lnkDiskPerformanceDetails.ForeColor = System.Drawing.Color.White;
            this.lnkDiskPerformanceDetails.LinkColor = System.Drawing.Color.White;
            this.lnkDiskPerformanceDetails.Location = new System.Drawing.Point(501, 160);
            this.lnkDiskPerformanceDetails.Name = "lnkDiskPerformanceDetails";
            this.lnkDiskPerformanceDetails.Size = new System.Drawing.Size(75, 17);
            this.lnkDiskPerformanceDetails.TabIndex = 7;
            this.lnkDiskPerformanceDetails.TabStop = true;
            this.lnkDiskPerformanceDetails.Tag = "DiskPerformance";
            this.lnkDiskPerformanceDetails.Text = "view details";
            this.lnkDiskPerformanceDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDiskPerformanceDetails_LinkClicked);
            // 
            // lnkMemoryAllocationDetails
            // 
            this.lnkMemoryAllocationDetails.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkMemoryAllocationDetails.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lnkMemoryAllocationDetails.AutoSize = true;
            this.lnkMemoryAllocationDetails.DisabledLinkColor = System.Drawing.Color.DarkGray;
            this.lnkMemoryAllocationDetails.ForeColor = System.Drawing.Color.White;
            this.lnkMemoryAllocationDetails.LinkColor = System.Drawing.Color.White;
            this.lnkMemoryAllocationDetails.Location = new System.Drawing.Point(501, 114);
            this.lnkMemoryAllocationDetails.Name = "lnkMemoryAllocationDetails";
            this.lnkMemoryAllocationDetails.Size = new System.Drawing.Size(75, 17);
            this.lnkMemoryAllocationDetails.TabIndex = 6;
            this.lnkMemoryAllocationDetails.TabStop = true;
            this.lnkMemoryAllocationDetails.Tag = "Memory";
            this.lnkMemoryAllocationDetails.Text = "view details";
            this.lnkMemoryAllocationDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMemoryAllocationDetails_LinkClicked);
            // 
            // lnkPowerPlanDetails
            // 
            this.lnkPowerPlanDetails.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkPowerPlanDetails.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lnkPowerPlanDetails.AutoSize = true;
            this.lnkPowerPlanDetails.DisabledLinkColor = System.Drawing.Color.DarkGray;
            this.lnkPowerPlanDetails.ForeColor = System.Drawing.Color.White;
            this.lnkPowerPlanDetails.LinkColor = System.Drawing.Color.White;
            this.lnkPowerPlanDetails.Location = new System.Drawing.Point(501, 22);
            this.lnkPowerPlanDetails.Name = "lnkPowerPlanDetails";
            this.lnkPowerPlanDetails.Size = new System.Drawing.Size(75, 17);
            this.lnkPowerPlanDetails.TabIndex = 5;
            this.lnkPowerPlanDetails.TabStop = true;
            this.lnkPowerPlanDetails.Tag = "PowerPlan";
            this.lnkPowerPlanDetails.Text = "view details";
            this.lnkPowerPlanDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPowerPlanDetails_LinkClicked);
            // 
            // lnkDatabaseUsageDetails
            // 
            this.lnkDatabaseUsageDetails.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkDatabaseUsageDetails.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lnkDatabaseUsageDetails.AutoSize = true;
            this.lnkDatabaseUsageDetails.DisabledLinkColor = System.Drawing.Color.DarkGray;
            this.lnkDatabaseUsageDetails.ForeColor = System.Drawing.Color.White;
            this.lnkDatabaseUsageDetails.LinkColor = System.Drawing.Color.White;
            this.lnkDatabaseUsageDetails.Location = new System.Drawing.Point(501, 68);
            this.lnkDatabaseUsageDetails.Name = "lnkDatabaseUsageDetails";
            this.lnkDatabaseUsageDetails.Size = new System.Drawing.Size(75, 17);
            this.lnkDatabaseUsageDetails.TabIndex = 4;
            this.lnkDatabaseUsageDetails.TabStop = true;
            this.lnkDatabaseUsageDetails.Tag = "DatabaseUsage";
            this.lnkDatabaseUsageDetails.Text = "view details";
            this.lnkDatabaseUsageDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDatabaseUsageDetails_LinkClicked);
            // 
            // lblDiskPerformance
            // 
            this.lblDiskPerformance.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lblDiskPerformance.AutoSize = true;
            this.lblDiskPerformance.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDiskPerformance.ForeColor = System.Drawing.Color.White;
            this.lblDiskPerformance.Location = new System.Drawing.Point(193, 150);
            this.lblDiskPerformance.Name = "lblDiskPerformance";
            this.lblDiskPerformance.Size = new System.Drawing.Size(200, 32);
            this.lblDiskPerformance.TabIndex = 3;
            this.lblDiskPerformance.Text = "Disk Performance";
            // 
            // lblMemoryAllocation
            // 
            this.lblMemoryAllocation.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lblMemoryAllocation.AutoSize = true;
            this.lblMemoryAllocation.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMemoryAllocation.ForeColor = System.Drawing.Color.White;
            this.lblMemoryAllocation.Location = new System.Drawing.Point(193, 104);
            this.lblMemoryAllocation.Name = "lblMemoryAllocation";
            this.lblMemoryAllocation.Size = new System.Drawing.Size(266, 32);
            this.lblMemoryAllocation.TabIndex = 2;
            this.lblMemoryAllocation.Text = "SQL Memory Allocation";
            // 
            // lblPowerPlan
            // 
            this.lblPowerPlan.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lblPowerPlan.AutoSize = true;
            this.lblPowerPlan.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPowerPlan.ForeColor = System.Drawing.Color.White;
            this.lblPowerPlan.Location = new System.Drawing.Point(193, 12);
            this.lblPowerPlan.Name = "lblPowerPlan";
            this.lblPowerPlan.Size = new System.Drawing.Size(260, 32);
            this.lblPowerPlan.TabIndex = 1;
            this.lblPowerPlan.Text = "Computer\'s Power Plan";
            // 
            // lblDatabaseUsage
            // 
            this.lblDatabaseUsage.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lblDatabaseUsage.AutoSize = true;
            this.lblDatabaseUsage.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDatabaseUsage.ForeColor = System.Drawing.Color.White;
            this.lblDatabaseUsage.Location = new System.Drawing.Point(193, 58);
            this.lblDatabaseUsage.Name = "lblDatabaseUsage";
            this.lblDatabaseUsage.Size = new System.Drawing.Size(184, 32);
            this.lblDatabaseUsage.TabIndex = 0;
            this.lblDatabaseUsage.Text = "Database Usage";
            // 
            // StoplightImages
            // 
            this.StoplightImages.Images.AddStrip((System.Drawing.Image)(resources.GetObject("StoplightImages.Images")));
            this.StoplightImages.TransparentColor = System.Drawing.Color.Transparent;
            this.StoplightImages.Images.SetKeyName(0, "Green");
            this.StoplightImages.Images.SetKeyName(1, "Yellow");
            this.StoplightImages.Images.SetKeyName(2, "Red");
            this.StoplightImages.Images.SetKeyName(3, "Gray");
            // 
            // pnlCopyUserSettings
            // 
            this.pnlCopyUserSettings.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.pnlCopyUserSettings.Controls.Add(this.cmbCopyFileType);
            this.pnlCopyUserSettings.Controls.Add(this.label5);
            this.pnlCopyUserSettings.Controls.Add(this.lstFilesToCopy);
            this.pnlCopyUserSettings.Controls.Add(this.label4);
            this.pnlCopyUserSettings.Controls.Add(this.label2);
            this.pnlCopyUserSettings.Controls.Add(this.lstCopyToUsers);
            this.pnlCopyUserSettings.Controls.Add(this.cmbCopyUserFilesFrom);
            this.pnlCopyUserSettings.Controls.Add(this.label1);
            this.pnlCopyUserSettings.Location = new System.Drawing.Point(0, 39);
            this.pnlCopyUserSettings.Name = "pnlCopyUserSettings";
            this.pnlCopyUserSettings.Size = new System.Drawing.Size(688, 324);
            this.pnlCopyUserSettings.TabIndex = 1;
            this.pnlCopyUserSettings.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCopyUserSettings_Paint);
            this.pnlCopyUserSettings.Resize += new System.EventHandler(this.pnlCopyUserSettings_Resize);
            // 
            // cmbCopyFileType
            // 
            this.cmbCopyFileType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.cmbCopyFileType.BackColor = System.Drawing.Color.LightGray;
            this.cmbCopyFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCopyFileType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbCopyFileType.FormattingEnabled = true;
            this.cmbCopyFileType.Items.AddRange(new object[] {
            "Private Custom Reports",
            "Private Report Forms",
            "Process Maps"});
            this.cmbCopyFileType.Location = new System.Drawing.Point(225, 45);
            this.cmbCopyFileType.Name = "cmbCopyFileType";
            this.cmbCopyFileType.Size = new System.Drawing.Size(427, 25);
            this.cmbCopyFileType.Sorted = true;
            this.cmbCopyFileType.TabIndex = 1;
            this.cmbCopyFileType.SelectedIndexChanged += new System.EventHandler(this.cmbCopyFileType_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(38, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(165, 17);
            this.label5.TabIndex = 47;
            this.label5.Text = "Select type of files to copy:";
            // 
            // lstFilesToCopy
            // 
            this.lstFilesToCopy.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lstFilesToCopy.AutoArrange = false;
            this.lstFilesToCopy.BackColor = System.Drawing.Color.LightGray;
            this.lstFilesToCopy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstFilesToCopy.CheckBoxes = true;
            this.lstFilesToCopy.FullRowSelect = true;
            this.lstFilesToCopy.GridLines = true;
            this.lstFilesToCopy.HideSelection = false;
            this.lstFilesToCopy.Location = new System.Drawing.Point(43, 113);
            this.lstFilesToCopy.Name = "lstFilesToCopy";
            this.lstFilesToCopy.ShowGroups = false;
            this.lstFilesToCopy.Size = new System.Drawing.Size(288, 206);
            this.lstFilesToCopy.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstFilesToCopy.TabIndex = 2;
            this.lstFilesToCopy.UseCompatibleStateImageBehavior = false;
            this.lstFilesToCopy.View = System.Windows.Forms.View.Details;
            this.lstFilesToCopy.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstFilesToCopy_ItemChecked);
            this.lstFilesToCopy.SizeChanged += new System.EventHandler(this.lstFilesToCopy_SizeChanged);
            this.lstFilesToCopy.Leave += new System.EventHandler(this.lstFilesToCopy_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(38, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 17);
            this.label4.TabIndex = 44;
            this.label4.Text = "Select files to copy:";
            // 
            // label2
            // 
            this.label2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(356, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(179, 17);
            this.label2.TabIndex = 37;
            this.label2.Text = "Copy files to selected user(s):";
            // 
            // lstCopyToUsers
            // 
            this.lstCopyToUsers.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lstCopyToUsers.AutoArrange = false;
            this.lstCopyToUsers.BackColor = System.Drawing.Color.LightGray;
            this.lstCopyToUsers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstCopyToUsers.CheckBoxes = true;
            this.lstCopyToUsers.FullRowSelect = true;
            this.lstCopyToUsers.GridLines = true;
            this.lstCopyToUsers.HideSelection = false;
            this.lstCopyToUsers.Location = new System.Drawing.Point(362, 113);
            this.lstCopyToUsers.Name = "lstCopyToUsers";
            this.lstCopyToUsers.ShowGroups = false;
            this.lstCopyToUsers.Size = new System.Drawing.Size(288, 206);
            this.lstCopyToUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstCopyToUsers.TabIndex = 3;
            this.lstCopyToUsers.UseCompatibleStateImageBehavior = false;
            this.lstCopyToUsers.View = System.Windows.Forms.View.Details;
            this.lstCopyToUsers.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstCopyToUsers_ItemChecked);
            this.lstCopyToUsers.Leave += new System.EventHandler(this.lstCopyToUsers_Leave);
            // 
            // cmbCopyUserFilesFrom
            // 
            this.cmbCopyUserFilesFrom.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.cmbCopyUserFilesFrom.BackColor = System.Drawing.Color.LightGray;
            this.cmbCopyUserFilesFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCopyUserFilesFrom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbCopyUserFilesFrom.FormattingEnabled = true;
            this.cmbCopyUserFilesFrom.Location = new System.Drawing.Point(225, 1);
            this.cmbCopyUserFilesFrom.Name = "cmbCopyUserFilesFrom";
            this.cmbCopyUserFilesFrom.Size = new System.Drawing.Size(427, 25);
            this.cmbCopyUserFilesFrom.Sorted = true;
            this.cmbCopyUserFilesFrom.TabIndex = 0;
            this.cmbCopyUserFilesFrom.SelectedIndexChanged += new System.EventHandler(this.cmbCopyUserSettingsFrom_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(38, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 17);
            this.label1.TabIndex = 35;
            this.label1.Text = "Select user to copy files from:";
            // 
            // ToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(127)), ((byte)(100)));
            this.Controls.Add(this.pnlServerTools);
            this.Controls.Add(this.pnlCompanyTools);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.btnDoIt);
            this.Controls.Add(this.pnlRunScript);
            this.Controls.Add(this.pnlSelectDatabase);
            this.Controls.Add(this.pnlCopyUserSettings);
            this.Controls.Add(this.pnlDashboard);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "ToolBox";
            this.Size = new System.Drawing.Size(696, 455);
            this.Load += new System.EventHandler(this.ToolBox_Load);
            this.VisibleChanged += new System.EventHandler(this.ToolBox_VisibleChanged);
            this.Resize += new System.EventHandler(this.ToolBox_Resize);
            this.pnlRunScript.ResumeLayout(false);
            this.pnlRunScript.PerformLayout();
            this.pnlTextBoxBackground_ScriptTicketNumber.ResumeLayout(false);
            this.pnlTextBoxBackground_ScriptTicketNumber.PerformLayout();
            this.pnlTextBoxBackground_ScriptKBArticle.ResumeLayout(false);
            this.pnlTextBoxBackground_ScriptKBArticle.PerformLayout();
            this.pnlTextBoxBackground_ScriptCompanySpecified.ResumeLayout(false);
            this.pnlTextBoxBackground_ScriptCompanySpecified.PerformLayout();
            this.pnlTextBoxBackground_ScriptDescription.ResumeLayout(false);
            this.pnlTextBoxBackground_ScriptDescription.PerformLayout();
            this.pnlTextBoxBackground_ScriptFileName.ResumeLayout(false);
            this.pnlTextBoxBackground_ScriptFileName.PerformLayout();
            this.pnlSelectDatabase.ResumeLayout(false);
            this.pnlSelectDatabase.PerformLayout();
            this.pnlCompanyTools.ResumeLayout(false);
            this.pnlCompanyTools.PerformLayout();
            this.pnlTextBoxBackground_NewServerName.ResumeLayout(false);
            this.pnlTextBoxBackground_NewServerName.PerformLayout();
            this.pnlServerTools.ResumeLayout(false);
            this.pnlServerTools.PerformLayout();
            this.pnlDashboard.ResumeLayout(false);
            this.pnlDashboard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picNetworkConfigurationStatusLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDiskPerformanceStatusLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMemoryAllocationStatusLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPowerPlanStatusLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDatabaseUsageStatusLight)).EndInit();
            this.pnlCopyUserSettings.ResumeLayout(false);
            this.pnlCopyUserSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
        #region Enum
        /// <summary>
        /// The order matches the SelectedOperationIndex values; an index outside 0 to 4 matches no
        /// case in any switch on this enum.
        /// </summary>
        private enum Operation
        {
            Dashboard,
            ServerTools,
            CompanyTools,
            CopyUserFiles,
            SupportScript
        }

        #endregion

        #region UI Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.Button btnDoIt;
        private ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlRunScript;
        private Panel pnlTextBoxBackground_ScriptFileName;
        private TextBox txtScriptFileName;
        private Button btnBrowseScriptFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlSelectDatabase;
        private System.Windows.Forms.ComboBox cmbDatabases;
        private System.Windows.Forms.Label lblSelectDatabase;
        private OpenFileDialog openFileDialog1;
        private Label lblScriptCompanySpecified;
        private System.Windows.Forms.Label lblScriptKBArticle;
        private System.Windows.Forms.Label lblScriptTicketNumber;
        private System.Windows.Forms.Label lblScriptDescription;
        private Panel pnlCompanyTools;
        private RadioButton rdoReportRogueDataModifications;
        private RadioButton rdoReportRogueSchemaChanges;
        private Panel pnlServerTools;
        private RadioButton rdoMoveTempdbToSageLocation;
        private RadioButton rdoRestoreFirewallRules;
        private RadioButton rdoRemoveOrphanedTasks;
        private RadioButton rdoRemoveOrphanedShares;
        private RadioButton rdoRestoreFilePermissions;
        private RadioButton rdoStartProfiler;
        private RadioButton rdoMoveTempdbToSqlServerLocation;
        private Panel pnlTextBoxBackground_ScriptTicketNumber;
        private TextBox txtScriptTicketNumber;
        private Panel pnlTextBoxBackground_ScriptKBArticle;
        private TextBox txtScriptKBArticle;
        private Panel pnlTextBoxBackground_ScriptCompanySpecified;
        private TextBox txtScriptCompanySpecified;
        private Panel pnlTextBoxBackground_ScriptDescription;
        private TextBox txtScriptDescription;
        private System.Windows.Forms.RadioButton rdoSetPowerPlan;
        private System.Windows.Forms.Panel pnlDashboard;
        private System.Windows.Forms.Label lblPowerPlan;
        private System.Windows.Forms.Label lblDatabaseUsage;
        private System.Windows.Forms.LinkLabel lnkDiskPerformanceDetails;
        private System.Windows.Forms.LinkLabel lnkMemoryAllocationDetails;
        private System.Windows.Forms.LinkLabel lnkPowerPlanDetails;
        private System.Windows.Forms.LinkLabel lnkDatabaseUsageDetails;
        private System.Windows.Forms.Label lblDiskPerformance;
        private System.Windows.Forms.Label lblMemoryAllocation;
        //Stoplights
        private System.Windows.Forms.ImageList StoplightImages;
        //Network status
        private System.Windows.Forms.LinkLabel lnkNetworkConfigurationDetails;
        private System.Windows.Forms.Label lblNetworkConfiguration;
        #endregion

        #region UI Properties
        /// <summary>
        /// Lowercased path of the chosen valid script. It is empty when no valid .sql file is
        /// selected; SetButtonEnablement requires it for the script operation, and RunTask copies
        /// this file into the company's SupportScripts folder.
        /// </summary>
        private string ScriptFileName = string.Empty;
      
        protected PictureBox picDiskPerformanceStatusLight;
        protected PictureBox picMemoryAllocationStatusLight;
        protected PictureBox picPowerPlanStatusLight;
        protected PictureBox picDatabaseUsageStatusLight;
        protected PictureBox picNetworkConfigurationStatusLight;
        private RadioButton rdoCreateSYSTEMLogin;
        private RadioButton rdoRepairOrphanedUsers;
        private Panel pnlCopyUserSettings;
        private ComboBox cmbCopyUserFilesFrom;
        private Label label1;
        private Label label2;
        private Common.SMBListView lstCopyToUsers;
        private Label label4;
        private Common.SMBListView lstFilesToCopy;
        private ComboBox cmbCopyFileType;
        private Label label5;
        private RadioButton rdoRebuildFieldDefinitions;
        private RadioButton rdoReassignServerNameForAttachmentLinks;
        private Label lblNewServerName;
        private Label lblOldServerName;
        private Panel pnlTextBoxBackground_NewServerName;
        private TextBox txtNewServerName;
        private ComboBox cmbOldServerName;
        private RadioButton rdoOpenLog;
        private RadioButton rdoOpenSupportConsole;
        private RadioButton rdoRunCheckDB;
        private RadioButton rdoRestoreFilePermissionsForSingleCompany;
        private RadioButton rdoRestartMachine;

        #endregion
    }
}
