/*
 * Runs the archive step of a fiscal-year archiving wizard. First it creates an archive database
 * from the wizard's backup file and audits it. Then, inside one transaction on the current company
 * database, it removes the archived year, runs any chosen maintenance removals and audits the
 * result. btnStart_Click drives the sequence, and each Run*Task method reports through
 * SetTaskToRunning, SetTaskToPassed, SetTaskToWarning or SetTaskToFailed. Those helpers set the
 * shared flags stopProcess, hasError and hasWarning, which gate the later steps and pick the
 * wizard buttons. A task counts as not yet run while its label still shows its NOTRUN text, so a
 * resumed or retried run skips finished steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

using Sage.Diagnostics;
using NorveTor.Database;
using RENBERENCommon = ZalriRix.DatabaseAdministration.Common;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DatabaseAdministration.WizardBase;
using ZalriRix.FileUtilities;
using ZalriRix.LicensingHelper;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using SMBDataAccess = ZalriRix.DataAccess;
using ZalriRix.ApplicationTelemetry;

namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    [global::System.ComponentModel.DefaultEvent("SetActive")]
    public partial class Archive_Page : WizardBasePage
    {
        #region Constants

        /// <summary>
        /// Label texts for the create-archive row in each state. The NOTRUN text doubles as the
        /// marker btnStart_Click and linkTryAgain_LinkClicked use to decide whether this step still
        /// has to run.
        /// </summary>
        private const string CREATEARCHIVE_NOTRUN = "Create company archive";
        private const string CREATEARCHIVE_RUNNING = "Creating company archive";
        private const string CREATEARCHIVE_PASSED = "Archive company created";
        private const string CREATEARCHIVE_FAILED = "Unable to create archive";

        /// <summary>
        /// VERIFYARCHIVE_FAILED is also compared by SetTaskToWarning, where it decides whether a
        /// warning stops the rest of the run.
        /// </summary>
        private const string VERIFYARCHIVE_NOTRUN = "Verify archive";
        private const string VERIFYARCHIVE_RUNNING = "Verifying archive";
        private const string VERIFYARCHIVE_PASSED = "Archive verified";
        private const string VERIFYARCHIVE_FAILED = "Archive verification failed";

        /// <summary>
        /// These are fields rather than constants because ArchiveYear_Load rewrites them with the
        /// year when payroll is archived. btnStart_Click compares lblRemoveYear.Text with
        /// REMOVEYEAR_NOTRUN, so the label and this field must always be updated together.
        /// </summary>
        private string REMOVEYEAR_NOTRUN = "Remove fiscal year";
        private string REMOVEYEAR_RUNNING = "Removing fiscal year";
        private string REMOVEYEAR_PASSED = "Fiscal year removed";
        private string REMOVEYEAR_FAILED = "Unable to remove fiscal year";

        /// <summary>
        /// Texts for the optional maintenance row; MAINTENANCETASKS_NOTRUN is also the not-yet-run
        /// test in btnStart_Click.
        /// </summary>
        private const string MAINTENANCETASKS_NOTRUN = "Perform maintenance tasks";
        private const string MAINTENANCETASKS_RUNNING = "Performing maintenance tasks";
        private const string MAINTENANCETASKS_PASSED = "Maintenance tasks complete";
        private const string MAINTENANCETASKS_FAILED = "Maintenance tasks failed";

        /// <summary>
        /// Texts for the final audit of the current company; the NOTRUN text gates that step in
        /// btnStart_Click.
        /// </summary>
        private const string VERIFYCURRENTDATA_NOTRUN = "Verify current company";
        private const string VERIFYCURRENTDATA_RUNNING = "Verifying current company";
        private const string VERIFYCURRENTDATA_PASSED = "Current company verified";
        private const string VERIFYCURRENTDATA_FAILED = "Company verification failed";

        /// <summary>
        /// Marker appended to the remove-year, maintenance and verify-current-data failure
        /// messages. After the restore attempt, btnStart_Click swaps it for ROLLBACKMESSAGE or
        /// ROLLBACKFAILEDMESSAGE, so the View Results text reports the outcome.
        /// </summary>
        private const string ROLLBACKMESSAGEPLACEHOLDER = "ROLLBACKMESSAGEPLACEHOLDER";

        /// <summary>
        /// Substituted for the placeholder when RollBack reports that the restore from the backup
        /// file succeeded.
        /// </summary>
        private const string ROLLBACKMESSAGE = "The archiving process has been aborted. The company archive " +
                                               "has been deleted and your company data has been fully restored " +
                                               "to its condition before the archiving process began.";

        /// <summary>
        /// Substituted for the placeholder when RollBack returns false; it tells the user to
        /// restore a backup before working further in the company.
        /// </summary>
        private const string ROLLBACKFAILEDMESSAGE = "The archiving process has been aborted. The company archive " +
                                                     "has been deleted; however, the program was unable to restore " +
                                                     "your company data to its condition before the archiving " +
                                                     "process began.\r\n\n" +
                                                     "IMPORTANT: You should restore a backup of this company data " +
                                                     "before doing any further work in this company.";
        #endregion


        #region Variables

        /// <summary>
        /// Filled by RemoveArchiveYearFromBooks through its out parameter, and set to true by the
        /// QA test hook in RunMaintenanceTask.
        /// </summary>
        private bool QASimulateRollbackFailure = false;
        /// <summary>
        /// Set only by SetTaskToFailed and cleared only by the Try again link. It picks the Cancel
        /// path in ArchiveYear_WizardCancel and limits the final wizard buttons to Cancel and Help.
        /// </summary>
        private bool hasError = false;
        /// <summary>
        /// Set by SetTaskToWarning and not reset by the Try again link. It makes Next ask for
        /// confirmation, enables Resume Archiving, and makes Cancel clean up.
        /// </summary>
        private bool hasWarning = false;
        /// <summary>
        /// Reset at the start of every btnStart_Click. It is set by SetTaskToFailed, and by
        /// SetTaskToWarning for the archive check, and then blocks every later step and the commit
        /// of the current-data transaction.
        /// </summary>
        private bool stopProcess = false;
        /// <summary>
        /// Once true, btnStart_Click skips the name checks, so a resumed run does not reject the
        /// archive name it created itself.
        /// </summary>
        private bool hasCreatedArchive = false;
        /// <summary>
        /// Set as soon as the remove-year step has run, even if it failed. Cancel then restores the
        /// company from the backup instead of only dropping the archive.
        /// </summary>
        private bool hasModifiedCurrentData = false;
        /// <summary>
        /// Set once the current-data audit has run, pass or warning. With a warning it decides
        /// whether Next is offered or Resume Archiving is needed.
        /// </summary>
        private bool isPageComplete = false;
        /// <summary>
        /// Result of the archive audit; the row label, not this flag, controls whether the step is
        /// re-run.
        /// </summary>
        private bool hasVerifyArchivePassed = false;
        /// <summary>
        /// Result of the current-company audit performed inside the remove-year transaction.
        /// </summary>
        private bool hasVerifiedCurrentData = false;
        /// <summary>
        /// Recomputed on every SetActive. It decides whether the maintenance row is shown, whether
        /// it counts in the row spacing, and whether RunMaintenanceTask is called.
        /// </summary>
        private bool isDoingAnyMaintenance = false;
        /// <summary>
        /// Keeps the "are you sure" prompt in btnStart_Click to the first click only, including
        /// re-entries from Try again and Resume Archiving.
        /// </summary>
        private bool hasShownInitialWarning = false;
        /// <summary>
        /// Copied from the wizard in ArchiveYear_Load; it changes the remove-year label texts and
        /// the start prompt.
        /// </summary>
        private bool isArchivingPayroll = false;

        /// <summary>
        /// Becomes false after the remove-year step runs. From then on SetActive offers only Next
        /// and Help, because the current company has been changed.
        /// </summary>
        private bool canGoBack = true;

        /// <summary>
        /// Receives the failure text that ArchiveProcessor.CreateArchive returns through its out
        /// parameter.
        /// </summary>
        private string archiveCreationFailureMessage = String.Empty;

        private string currentCompanyDataConnection = String.Empty;
        private string archiveDataConnection = String.Empty;

        /// <summary>
        /// Per-task report texts, each shown by its View Results link. An empty string makes the
        /// link fall back to an audit log file or a generic message.
        /// </summary>
        private string messageForCreateArchive = String.Empty;
        private string messageForVerifyArchive = String.Empty;
        private string messageForRemoveYear = String.Empty;
        private string messageForMaintenance = String.Empty;
        private string messageForVerifyCurrentData = String.Empty;

        /// <summary>
        /// The hosting wizard form, assigned in ArchiveYear_Load. Almost every method reads
        /// settings from it, so none of them can run before Load.
        /// </summary>
        private ArchiveFiscalYear wizard = null;

        /// <summary>
        /// Paths of the failure logs from the most recent VerifyData call, which writes both fields
        /// through out parameters. An empty string means that audit passed, and RemoveAuditLogFiles
        /// deletes whatever paths remain.
        /// </summary>
        private string ledgerAuditLogFile = String.Empty;
        private string inventoryAuditLogFile = String.Empty;

        /// <summary>
        /// Ceiling the timer may push pbarCreateArchive to while the archive is being restored.
        /// RunCreateArchiveTask halves it when payroll is archived because the same bar is then
        /// shared with the payroll removal work.
        /// </summary>
        private int progressBarMaxForCreatingArchiveTask = 10;

        #endregion


        // ////////////////////////////////////////////////////////////////////////
        #region Constructor

        public Archive_Page()
        {
            // InitializeComponent must run first so the labels exist before their NOTRUN texts are
            // assigned. The designer leaves the labels disabled, so they look greyed until
            // SetTaskToRunning enables them.
            InitializeComponent();

            lblCreateArchive.Text = CREATEARCHIVE_NOTRUN;
            lblVerifyArchive.Text = VERIFYARCHIVE_NOTRUN;
            lblRemoveYear.Text = REMOVEYEAR_NOTRUN;
            lblPerformMaintenance.Text = MAINTENANCETASKS_NOTRUN;
            lblVerifyCurrentData.Text = VERIFYCURRENTDATA_NOTRUN;
        }

        #endregion


        // ////////////////////////////////////////////////////////////////////////
        #region Subroutines
        private void ArchiveYear_Load(object sender, EventArgs e)
        {
            // The page must be hosted in an ArchiveFiscalYear form; otherwise the cast throws.
            // Load is the first point where ParentForm is available.
            wizard = (ArchiveFiscalYear)this.ParentForm;
            isArchivingPayroll = wizard.isArchivingPayroll;

            if (isArchivingPayroll)
            {
                // With payroll, the remove-year texts name the year, e.g. year 2023 gives "Remove
                // 2023 data" and "2023 data removed". The label is reassigned so it still matches
                // REMOVEYEAR_NOTRUN.
                int year = wizard.fiscalYearToArchive;
                REMOVEYEAR_NOTRUN = "Remove " + year.ToString() + " data";
                REMOVEYEAR_RUNNING = "Removing " + year.ToString() + " data";
                REMOVEYEAR_PASSED = year.ToString() + " data removed";
                REMOVEYEAR_FAILED = "Unable to remove " + year.ToString() + " data";
                lblRemoveYear.Text = REMOVEYEAR_NOTRUN;
            }

            // Shifts the status icons once for the wizard's DPI factor; later placement in
            // SetTaskRowPlacement builds on these positions.
            AdjustmentForDpiSetting();
            // Start stays disabled until txtArchiveFolder_TextChanged sees a non-blank name.
            btnStart.Enabled = false;  // default to false until txtArchiveFolder has a length GT 0

        }

        /// <summary>
        /// Runs each time the page is shown. Maintenance choices on earlier pages may have changed,
        /// so the row count and layout are recomputed first.
        /// </summary>
        private void ArchiveYear_SetActive(object sender, CancelEventArgs e)
        {
            isDoingAnyMaintenance = IsDoingAnyMaintenance();
            SetTaskRowPlacement();

            // Clear out the name of the archive from the folder name.  The folder name, at least in this instance,
            // has the format "Archive of...." -- that "Archive of" will interfere with logic in this and other tab page
            // files for determining whether the data in this current folder is an actual archive or just who-knows-what.
            this.txtArchiveName.Text = wizard.archiveDatabaseName;

            // Focus goes to the name box because entering a name is the only action the page needs
            // before Start.
            this.txtArchiveName.Focus();

            // Before the current company is changed, the page offers Back but no Next; Next
            // appears only from btnStart_Click after a successful run. Once data has been changed,
            // Back is gone for good.
            if (canGoBack)
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help);
            }
            else
            {
                SetWizardButtons(WizardButtons.Next | WizardButtons.Help);
            }
        }

        /// <summary>
        /// Saves the typed archive name into the wizard so SetActive can put it back if the user
        /// returns to this page.
        /// </summary>
        private void ArchiveYear_Page_WizardBack(object sender, WizardBasePageEventArgs e)
        {
            PreserveUserSelections();
        }

        /// <summary>
        /// With a warning, the user must confirm the results; the dialog defaults to No, and No
        /// cancels the move. Otherwise the audit logs are deleted and the database link is closed
        /// before leaving.
        /// </summary>
        private void ArchiveYear_Page_WizardNext(object sender, WizardBasePageEventArgs e)
        {
            if (this.hasWarning)
            {
                DialogResult result = MBMessageBox.mbMsgBox("Do you want to accept these archive results?", MsgBoxFlags.YesNo | MsgBoxFlags.DefaultButton2);

                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            RemoveAuditLogFiles();
            RENBERENCommon.DatabaseManager.CloseCommunicationWithDatabase();
        }

        /// <summary>
        /// Two cancel paths. Without an error, the user confirms, and a warning triggers cleanup: a
        /// full restore if the current company was touched, or just dropping the archive. With an
        /// error, btnStart_Click has already rolled back any current-data changes, so only the
        /// archive and the logs are removed.
        /// </summary>
        private void ArchiveYear_WizardCancel(object sender, CancelEventArgs e)
        {
            if (!hasError == true)
            {
                if (MBMessageBox.mbMsgBox("Do you want to cancel the wizard?", MsgBoxFlags.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                if (this.hasWarning == true)
                {
                    // The likely scenario here (hopefully all scenarios where this is true.  If it has some other meaning, then this
                    // code may not be correct) is that the archivedata folder was created, but that either the remove year task or the
                    // verify current data task failed (this appears to be due to an audit error, or can conceivable due to issues with
                    // the password verification).  We're going to remove the related files, make a best effort attempt
                    // to restore back to the point prior to the task starting, and then remove the archivedata folder.

                    this.Cursor = Cursors.WaitCursor;

                    RemoveAuditLogFiles();

                    // hasModifiedCurrentData means the remove-year step ran on the current
                    // company, so the archive alone cannot be dropped; RollBack also restores the
                    // company from the backup file.
                    if (hasModifiedCurrentData)
                    {
                        string message;
                        if (RollBack(out message))
                        {
                            this.Cursor = Cursors.Default;
                            MBMessageBox.mbMsgBox(ROLLBACKMESSAGE);
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                            // RollBack's failure text, which is empty if it failed by exception,
                            // is put before the standard failed-restore notice.
                            MBMessageBox.mbMsgBox(message + "\r\n\r\n" +
                                                  "The archiving process has been aborted. The company archive " +
                                                  "has been deleted; however, the program was unable to restore " +
                                                  "your company data to its condition before the archiving " +
                                                  "process began.\r\n\n" +
                                                  "IMPORTANT: You should restore a backup of this company data " +
                                                  "before doing any further work in this company.");
                        }
                    }
                    else
                    {
                        // Only the archive database exists at this point, so dropping it undoes
                        // everything; the current company is untouched.
                        RemoveArchive();
                        Thread.Sleep(1000);
                        this.Cursor = Cursors.Default;
                        MBMessageBox.mbMsgBox("The archiving process has been aborted. The company archive " +
                                              "has been deleted; data in the current company has not been changed.");
                    }
                }
            }
            else
            {
                if (this.linkTryAgain.Visible == true)
                {
                    RemoveArchive();
                }

                RemoveAuditLogFiles();
            }
        }

        /// <summary>
        /// True when any removal option is chosen. Employee removal counts only through
        /// IsRemovingEmployees, which also needs payroll archiving.
        /// </summary>
        private bool IsDoingAnyMaintenance()
        {
            if (wizard.isRemovingJobs ||
                wizard.isRemovingPayableInvoices ||
                wizard.isRemovingServiceInvoices ||
                wizard.isRemovingPurchaseOrders ||
                wizard.isRemovingInventoryAllocations ||
                IsRemovingEmployees())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Employee removal applies only when payroll is archived and at least one of the ten
        /// status flags (all or inactive, for quit, laid off, deceased, terminated or retired) is
        /// set.
        /// </summary>
        private bool IsRemovingEmployees()
        {
            if (wizard.isArchivingPayroll &&
                ( wizard.isRemovingAllQuitEmployees ||
                  wizard.isRemovingInactiveQuitEmployees ||
                  wizard.isRemovingAllLaidOffEmployees ||
                  wizard.isRemovingInactiveLaidOffEmployees ||
                  wizard.isRemovingAllDeceasedEmployees ||
                  wizard.isRemovingInactiveDeceasedEmployees ||
                  wizard.isRemovingAllTerminatedEmployees ||
                  wizard.isRemovingInactiveTerminatedEmployees ||
                  wizard.isRemovingAllRetiredEmployees ||
                  wizard.isRemovingInactiveRetiredEmployees))
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Moves each 16 px icon down by half the gap between its height and that height divided by
        /// the DPI factor. For example, with dpiFactor 2: (16 - 16/2) = 8, then 8 / 2 = 4 px lower.
        /// Nothing changes when the factor is 1.
        /// </summary>
        private void AdjustmentForDpiSetting()
        {
            if (wizard.dpiFactor != 1)
            {
                this.picCreateArchive.Top += (int)(picCreateArchive.Height - picCreateArchive.Height / wizard.dpiFactor) / 2;
                this.picVerifyArchive.Top += (int)(picVerifyArchive.Height - picVerifyArchive.Height / wizard.dpiFactor) / 2;
                this.picRemoveYear.Top += (int)(picRemoveYear.Height - picRemoveYear.Height / wizard.dpiFactor) / 2;
                this.picPerformMaintenance.Top += (int)(picPerformMaintenance.Height - picPerformMaintenance.Height / wizard.dpiFactor) / 2;
                this.picVerifyCurrentData.Top += (int)(picVerifyCurrentData.Height - picVerifyCurrentData.Height / wizard.dpiFactor) / 2;
            }
         }

        /// <summary>
        /// Spreads the task rows evenly between the create-archive row, which stays at its designer
        /// position, and a DPI-scaled bottom line, with at most 27 px of scaled space between rows.
        /// At factor 1 with top 81 and label height 13: five rows give (139 - 65) / 4 = 18, so rows
        /// sit at 81, 112, 143, 174 and 205. Four rows give min(27, 29) = 27, so rows sit at 81,
        /// 121, 161 and 201.
        /// </summary>
        private void SetTaskRowPlacement()
        {
            int topOfFirstRow = this.lblCreateArchive.Top;
            int bottomOfTaskArea = (int)(220 * wizard.dpiFactor);  // If we move these buttons or add additional buttons, we'll need to readjust this
            int totalSpace = bottomOfTaskArea - topOfFirstRow;
            int heightOfLabel = this.lblCreateArchive.Height;

            // Where the Tab page adds controls they appear to all be normal size, at least DPI-wise
            // and yet since they are layered onto the wizard the "wizard DPI" also goes into the
            // effect. Compensating for the algorithm here therefore is a debate on how/where to
            // maintain compensations. If we compensate here the client view is half the size relative
            // to the monitor, however if we don't we are under-compensating for wizard-Dpi when active.

            int numberOfRows = 5;
            // Without maintenance the hidden row is left out, so the spare space is shared over
            // three gaps instead of four.
            if (!this.isDoingAnyMaintenance)
            {
                numberOfRows--;
            }
            int preferredSpacing = (int)(27 * wizard.dpiFactor);
            // numberOfRows is 4 or 5 here, so the divisor is at least 3. If labels outgrow the
            // area, the spacing can become negative and the rows overlap.
            int suggestedSpacing = Math.Min(preferredSpacing, (totalSpace - (numberOfRows * heightOfLabel)) / (numberOfRows - 1));

            // Row index multiplier; row 0 is the create-archive row, which this method does not
            // move.
            int tasksDone = 1;

            // Row 2 -- Verify Archive task
            int currentRowTopPoint = topOfFirstRow + ((heightOfLabel + suggestedSpacing) * tasksDone);

            // Each row's icon sits one pixel above its label; the progress bar and report link
            // share the label's top because they overlay the same slot.
            this.picVerifyArchive.Top = currentRowTopPoint - 1;
            this.lblVerifyArchive.Top = currentRowTopPoint;
            this.pbarVerifyArchive.Top = currentRowTopPoint;
            this.linkViewVerifyArchiveReport.Top = currentRowTopPoint;
            tasksDone++;

            // Row 3 -- Point to the Main column and the Remove Fiscal Year task
            currentRowTopPoint = topOfFirstRow + ((heightOfLabel + suggestedSpacing) * tasksDone);

            this.picRemoveYear.Top = currentRowTopPoint - 1;
            this.lblRemoveYear.Top = currentRowTopPoint;
            this.pbarRemoveYear.Top = currentRowTopPoint;
            this.linkViewRemoveYearReport.Top = currentRowTopPoint;
            tasksDone++;

            // Row 4 -- Perform Maintenance Tasks
            this.picPerformMaintenance.Visible = isDoingAnyMaintenance;
            this.lblPerformMaintenance.Visible = isDoingAnyMaintenance;
            // The maintenance row is positioned only when shown. Otherwise tasksDone is not
            // advanced and the verify row moves up into its slot.
            if (isDoingAnyMaintenance)
            {
		        // Same formula as the other rows, using the row index reached so far.
		        currentRowTopPoint = topOfFirstRow + ((heightOfLabel + suggestedSpacing) * tasksDone);

                this.picPerformMaintenance.Top = currentRowTopPoint - 1;
                this.lblPerformMaintenance.Top = currentRowTopPoint;
                this.pbarPerformMaintenance.Top = currentRowTopPoint;
                this.linkViewMaintenanceReport.Top = currentRowTopPoint;

                tasksDone++;
            }

            // Row 5 -- Verify task
		currentRowTopPoint = topOfFirstRow + ((heightOfLabel + suggestedSpacing) * tasksDone);

            // The verify-current-data row is row 4 with maintenance and row 3 without it.
            this.picVerifyCurrentData.Top = currentRowTopPoint - 1;
            this.lblVerifyCurrentData.Top = currentRowTopPoint;
            this.pbarVerifyCurrentData.Top = currentRowTopPoint;
            this.linkViewVerifyCurrentDataReport.Top = currentRowTopPoint;

            return;
        }

        /// <summary>
        /// Only the archive name is kept; all other state on this page lives in its own fields.
        /// </summary>
        private void PreserveUserSelections()
        {
            wizard.archiveDatabaseName = txtArchiveName.Text;
        }

        /// <summary>
        /// Creates the archive, then cleans it up. While CreateArchive runs on a worker thread, the
        /// timer creeps the bar toward its ceiling. When creation succeeds, the database link is
        /// switched to the archive, and one transaction removes later years and marks the archive,
        /// committing only when stopProcess is clear. Any exception marks the row failed and shows
        /// Try again.
        /// </summary>
        private async Task RunCreateArchiveTask()
        {
            int archiveYear = wizard.fiscalYearToArchive;
            SetTaskToRunning(this.lblCreateArchive, CREATEARCHIVE_RUNNING, this.pbarCreateArchive);

            try
            {
                if (wizard.isArchivingPayroll)
                {
                    // Progress bar is being shared with "remove payroll" task
                    progressBarMaxForCreatingArchiveTask = progressBarMaxForCreatingArchiveTask / 2;
                }
                // The timer ticks on the UI thread while the restore runs off it, so the bar keeps
                // moving during the await below.
                tmrRestoreBackupAsArchive.Start();

                #region Close payroll to create correct year end balancing entries
                // Only close if there are no til bals for the year already created
                if (wizard.isArchivingPayroll)
                {
                    using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        int yearFromBalTable = 0;
                        using (NorveTor.SQL.Command cmd = cn.CreateCommand())
                        {
                            // Reads the earliest payroll year from the snapshot employee table. No
                            // row gives null and leaves the year at 0, which is the case where
                            // payroll must be closed before the archive is taken.
                            object dataResult = cmd.ExecuteScalar("SELECT TOP 1 CAST([payrollyear] as int) FROM [dbo_SnapShot].[employ] ORDER BY [payrollyear]");
                            if (dataResult != null) yearFromBalTable = (int)dataResult;
                        }
                        if (yearFromBalTable == 0)
                        {
                            // Besides telling ClosePayroll to skip extra work, this flag later
                            // makes btnStart_Click recalculate year and quarter totals on the
                            // current company.
                            wizard.isClosingPayroll = true; // tell close payroll not to bother being fancy
                            Payroll.ClosePayroll(cn, archiveYear);
                        }
                    }
                }
                #endregion
                // Exceptions from the background restore come back through this await and land in
                // the catch below.
                hasCreatedArchive = await CreateArchive_Async();
                tmrRestoreBackupAsArchive.Stop();
                // Snaps the bar to the timer ceiling so the later cleanup steps continue from a
                // known value.
                pbarCreateArchive.Value = progressBarMaxForCreatingArchiveTask;
                pbarCreateArchive.Refresh();
                Application.DoEvents();

                if (hasCreatedArchive)
                {
                    // The backup file doesn't call the right table function, so we need to do it here
                    RENBERENCommon.DatabaseManager.CloseCommunicationWithDatabase();
                    // Re-points the shared DatabaseConnection singleton at the new archive. The
                    // connection below, and VerifyArchive_Async after it, therefore work on the
                    // archive rather than the company.
                    RENBERENCommon.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(wizard.archiveDatabaseName));

                    using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        using (NorveTor.SQL.Transaction transaction = cn.BeginTransaction())
                        {
                            // This will delete all transactions in an archive data file posted after the fiss year
                            // to be archived.
                            ArchiveProcessor.RemoveFutureYearsFromArchive(transaction, archiveYear, pbarCreateArchive, this.isArchivingPayroll, Common.ApplicationInfo.Product);
                            if (wizard.isArchivingPayroll)
                            {
                                ArchivePayroll.RemoveFuturePayrollFromArchive(transaction, archiveYear, wizard.archiveDatabaseName, null, pbarCreateArchive);
                            }
                            // During archiving, the extensions in Dbprps are not getting updated in the Archived DB.
                            // Adding extension explicitly for this reason
                            MiddleMan.IsUpdatedField(transaction, "dbprps", "isarch", "1", "", "_idnum", false);

                            // Add a red color to indicate this database is an archive
                            string redColor = System.Drawing.Color.Red.A.ToString() + "|" + System.Drawing.Color.Red.R.ToString() + "|" + System.Drawing.Color.Red.G.ToString() + "|" + System.Drawing.Color.Red.B.ToString();
                            MiddleMan.IsUpdatedField(transaction, "cmpany", "cmpclr", redColor, "", "_idnum", false);

                            // If stopProcess is set here, the transaction is left uncommitted when
                            // it is disposed.
                            if (!stopProcess)
                            {
                                transaction.Commit();
                            }
                        }
                    }
                    if (wizard.isArchivingPayroll)
                    {
                        int basePercent = 6;
                        // Run this on the archive data to go ahead and get the bals set correctly
                        ArchivePayroll.RecalculateYtdQtd(archiveYear, true, wizard.archiveDatabaseName, null, pbarCreateArchive, basePercent);
                    }
                    // paint this guy 100%
                    if (pbarCreateArchive != null)
                    {
                        // The designer leaves Maximum at the ProgressBar default of 100, so this
                        // shows the bar full.
                        pbarCreateArchive.Value = 100;
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes the View Results message. If CreateArchive only
                // returns false, that message stays empty and the link shows its generic text.
                Log.Exception(ex, "", "");
                
                hasCreatedArchive = false;
                messageForCreateArchive = "Unable to create archive. " + ex.Message;
            }

            if (hasCreatedArchive == true)
            {
                SetTaskToPassed(this.picCreateArchive, this.lblCreateArchive, CREATEARCHIVE_PASSED, this.pbarCreateArchive);
            }
            else
            {
                // The single Try again link is moved onto whichever row failed;
                // linkTryAgain_LinkClicked then drops the archive and repeats creation.
                this.linkTryAgain.Top = this.lblCreateArchive.Top;
                this.linkTryAgain.Visible = true;
                SetTaskToFailed(this.picCreateArchive, this.lblCreateArchive, CREATEARCHIVE_FAILED, this.pbarCreateArchive, this.linkViewCreateArchiveReport);
            }
        }

        /// <summary>
        /// There are three outcomes. A clean audit passes. A failure limited to the inventory
        /// audit, while the wizard allows inventory errors, becomes a warning. Anything else fails.
        /// Even the warning sets stopProcess through SetTaskToWarning, so the current-data steps
        /// wait until the user clicks Resume Archiving or Try again.
        /// </summary>
        private async Task RunVerifyArchiveTask()
        {
            SetTaskToRunning(this.lblVerifyArchive, VERIFYARCHIVE_RUNNING, this.pbarVerifyArchive);

            hasVerifyArchivePassed = await VerifyArchive_Async();
            if (hasVerifyArchivePassed == true)
            {
                SetTaskToPassed(this.picVerifyArchive, this.lblVerifyArchive, VERIFYARCHIVE_PASSED, this.pbarVerifyArchive);
            }
            else if (this.ledgerAuditLogFile.Length == 0 && this.inventoryAuditLogFile.Length > 0 && this.wizard.hasInventoryErrorsWarning == true)
            {
                // if the only failure came from inventory, and from a package without sensitive inventory, allow this error, otherwise cancel the archiving
                this.ShowValidationFailedMessage("Verification of the archive data failed", true, true);
                
                this.linkTryAgain.Top = this.lblVerifyArchive.Top;
                this.linkTryAgain.Visible = true;
                SetTaskToWarning(this.picVerifyArchive, this.lblVerifyArchive, VERIFYARCHIVE_FAILED, this.pbarVerifyArchive, this.linkViewVerifyArchiveReport);
            }
            else
            {
                this.linkTryAgain.Top = this.lblVerifyArchive.Top;
                this.linkTryAgain.Visible = true;
                SetTaskToFailed(this.picVerifyArchive, this.lblVerifyArchive, VERIFYARCHIVE_FAILED, this.pbarVerifyArchive, this.linkViewVerifyArchiveReport);
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction on the current company; nothing is committed here.
        /// On failure, the message gets the rollback placeholder, and SetTaskToFailed sets
        /// stopProcess so btnStart_Click rolls back and restores.
        /// </summary>
        private void RunRemoveYearTask(NorveTor.SQL.Transaction transaction)
        {
            bool success = false;
            int archiveYear = wizard.fiscalYearToArchive;
            SetTaskToRunning(this.lblRemoveYear, REMOVEYEAR_RUNNING, this.pbarRemoveYear);

            try
            {
                // Removes the archived year from the current books; payroll removal follows only
                // when payroll is being archived.
                ArchiveProcessor.RemoveArchiveYearFromBooks(transaction, archiveYear, pbarRemoveYear, this.isArchivingPayroll, out this.QASimulateRollbackFailure);
                if (wizard.isArchivingPayroll)
                {
                    int basePercent = 35;
                    ArchivePayroll.RemoveArchivePayrollFromCurrentBooks(transaction, archiveYear, wizard.archiveDatabaseName, wizard.companyDatabaseName, null, pbarRemoveYear, basePercent);
                }

                // Put the archive name in the company file so the Archive Control File Window can use it properly when showing information about the archive in this company
                MiddleMan.IsUpdatedField(transaction, "cmpany", "archiv", wizard.archiveDatabaseName, "", "cmpnme", false);

                success = true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                success = false;
                // The exception text is kept for View Results; the failure branch below appends
                // the restore outcome placeholder and help advice to it.
                messageForRemoveYear = "Unable to remove " + "fiscal year" + " data for " + archiveYear + ". " + ex.Message;
            }

            if (success == true)
            {
                SetTaskToPassed(this.picRemoveYear, this.lblRemoveYear, REMOVEYEAR_PASSED, this.pbarRemoveYear);
            }
            else
            {
                this.messageForRemoveYear += "\r\n\r\n" + ROLLBACKMESSAGEPLACEHOLDER;
                this.messageForRemoveYear += "\r\n\r\nClick Help for other advice if you continue to encounter problems with this process.";
                SetTaskToFailed(this.picRemoveYear, this.lblRemoveYear, REMOVEYEAR_FAILED, this.pbarRemoveYear, this.linkViewRemoveYearReport);
            }
        }
        /// <summary>
        /// Builds the employee removal list for each status that has a flag set. It removes jobs
        /// first, then splits the rest of the progress bar among the remaining tasks. Each later
        /// removal runs only if all earlier ones succeeded. Counts feed a summary shown through
        /// View Results, and a failure gets the rollback placeholder.
        /// </summary>
        private void RunMaintenanceTask(NorveTor.SQL.Transaction transaction)
        {
            int jobsRemoved = 0;
            int jobsUnableToRemove = 0;
            int payableInvoicesRemoved = 0;
            int serviceInvoicesRemoved = 0;
            int purchaseOrdersRemoved = 0;
            int inventoryAllocationsRemoved = 0;
            int employeesRemoved = 0;
            int employeesInactivated = 0;

            bool success = false;
            int archiveYear = wizard.fiscalYearToArchive;

            SetTaskToRunning(this.lblPerformMaintenance, MAINTENANCETASKS_RUNNING, this.pbarPerformMaintenance);

            List<EmployeeRemoval> employeeRemovalList = new List<EmployeeRemoval>();
            if (wizard.isArchivingPayroll)
            {
                if (wizard.isRemovingAllQuitEmployees || wizard.isRemovingInactiveQuitEmployees)
                {
                    employeeRemovalList.Add(new EmployeeRemoval(EmployeeRemoval.EmployeeStatus.Quit, wizard.isRemovingAllQuitEmployees, wizard.isRemovingInactiveQuitEmployees));
                }
                if (wizard.isRemovingAllLaidOffEmployees || wizard.isRemovingInactiveLaidOffEmployees)
                {
                    employeeRemovalList.Add(new EmployeeRemoval(EmployeeRemoval.EmployeeStatus.LaidOff, wizard.isRemovingAllLaidOffEmployees, wizard.isRemovingInactiveLaidOffEmployees));
                }
                if (wizard.isRemovingAllTerminatedEmployees || wizard.isRemovingInactiveTerminatedEmployees)
                {
                    employeeRemovalList.Add(new EmployeeRemoval(EmployeeRemoval.EmployeeStatus.Terminated, wizard.isRemovingAllTerminatedEmployees, wizard.isRemovingInactiveTerminatedEmployees));
                }
                if (wizard.isRemovingAllDeceasedEmployees || wizard.isRemovingInactiveDeceasedEmployees)
                {
                    employeeRemovalList.Add(new EmployeeRemoval(EmployeeRemoval.EmployeeStatus.Deceased, wizard.isRemovingAllDeceasedEmployees, wizard.isRemovingInactiveDeceasedEmployees));
                }
                if (wizard.isRemovingAllRetiredEmployees || wizard.isRemovingInactiveRetiredEmployees)
                {
                    employeeRemovalList.Add(new EmployeeRemoval(EmployeeRemoval.EmployeeStatus.Retired, wizard.isRemovingAllRetiredEmployees, wizard.isRemovingInactiveRetiredEmployees));
                }
            }
            // Each chosen option adds one, via Convert.ToInt32(bool), and all employee statuses
            // count as a single task. Jobs are excluded because they are removed first and get
            // this count to size their share of the bar.
            int numberOfMaintenanceTasks = Convert.ToInt32(wizard.isRemovingPayableInvoices) +
                                           Convert.ToInt32(wizard.isRemovingServiceInvoices) +
                                           Convert.ToInt32(wizard.isRemovingPurchaseOrders) +
                                           Convert.ToInt32(wizard.isRemovingInventoryAllocations) +
                                           Convert.ToInt32(employeeRemovalList.Count > 0);
            try
            {
                // Starts true so that a run with no job removal still reaches the other tasks.
                success = true;

                if (wizard.isRemovingJobs)
                {
                    success = MaintenanceFunctions.RemoveJobs(
                        transaction,
                        pbarPerformMaintenance,
                        numberOfMaintenanceTasks,
                        ref jobsRemoved,
                        ref jobsUnableToRemove,
                        wizard.isSettingUnremovableJobsToInactive,
                        false
                    );
                }

                // QA hook, active only when the ledger test flag is on. It throws into the catch
                // below to exercise the failed-maintenance path, optionally also flagging a
                // simulated restore failure.
                if ((LedgerProps.gblnQATestArchivingFailure == true) && (MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate a maintenance task failure?", MsgBoxFlags.YesNo) == DialogResult.Yes))
                {
                    if (MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate a rollback failure?", MsgBoxFlags.YesNo) == DialogResult.Yes)
                    {
                        this.QASimulateRollbackFailure = true;
                    }

                    throw new Exception("YOU PULLED THE PLUG BEFORE I WAS FINISHED!!!");
                }

                // The zero check also prevents a divide by zero when jobs are the only task.
                // Example: bar at 40 after jobs, with three tasks, gives (100 - 40) / 3 = 20 per
                // task.
                if (numberOfMaintenanceTasks > 0 && success)
                {
                    // ************* subdivide up the progress bar amongst all the maintenance tasks
                    int percentPerTask = (100 - pbarPerformMaintenance.Value) / numberOfMaintenanceTasks;

                    if (wizard.isRemovingPayableInvoices)
                    {
                        success = MaintenanceFunctions.RemovePayableInvoices(
                            transaction,
                            pbarPerformMaintenance,
                            percentPerTask,
                            archiveYear,
                            ref payableInvoicesRemoved
                        );
                    }

                    if (wizard.isRemovingServiceInvoices && success)
                    {
                        success = MaintenanceFunctions.RemoveServiceInvoices(
                            transaction,
                            pbarPerformMaintenance,
                            percentPerTask,
                            wizard.removeServiceInvoicesDate,
                            archiveYear,
                            ref serviceInvoicesRemoved
                        );
                    }

                    if (wizard.isRemovingPurchaseOrders && success)
                    {
                        success = MaintenanceFunctions.RemovePurchaseOrders(
                            transaction,
                            pbarPerformMaintenance,
                            percentPerTask,
                            wizard.removePurchaseOrdersDate,
                            ref purchaseOrdersRemoved
                        );
                    }

                    if (wizard.isRemovingInventoryAllocations && success)
                    {
                        success = MaintenanceFunctions.RemoveInventoryAllocations(
                            transaction,
                            pbarPerformMaintenance,
                            percentPerTask,
                            wizard.removeInventoryAllocationsDate,
                            ref inventoryAllocationsRemoved
                        );
                    }

                    if (employeeRemovalList.Count > 0 && success)
                    {
                        success = ArchivePayroll.RemoveEmployees(transaction, wizard.companyDatabaseName, employeeRemovalList, false, out employeesRemoved, out employeesInactivated, null, pbarPerformMaintenance, true, percentPerTask);
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                success = false;
                messageForMaintenance = "Unable to complete maintenance tasks. " + ex.Message;
            }

            if (success == true)
            {
                // The connection's database name is only used to name the jobs log file in the
                // summary footnote.
                string msg = BuildMesssageForMaintenanceResults(transaction.Connection.Database, jobsRemoved, jobsUnableToRemove, payableInvoicesRemoved, serviceInvoicesRemoved, purchaseOrdersRemoved, inventoryAllocationsRemoved, employeesRemoved, employeesInactivated, wizard.isSettingUnremovableJobsToInactive);
                if (String.IsNullOrEmpty(msg) == false)
                {
                    // The link is shown but kept disabled; EnableLinkLabels(true) at the end of
                    // btnStart_Click turns it on once the run is over.
                    linkViewMaintenanceReport.Visible = true;
                    linkViewMaintenanceReport.Enabled = false;
                    this.messageForMaintenance = "The selected maintenance tasks resulted in the following changes to this company database:" + '\n' + msg;
                }
                SetTaskToPassed(this.picPerformMaintenance, this.lblPerformMaintenance, MAINTENANCETASKS_PASSED, this.pbarPerformMaintenance);
            }
            else
            {
                // Used when success turned false without an exception, e.g. a removal function
                // returned false.
                if (this.messageForMaintenance.Length == 0)
                {
                    this.messageForMaintenance = "The selected maintenance tasks failed to complete.";
                }

                this.messageForMaintenance += "\r\n\r\n" + ROLLBACKMESSAGEPLACEHOLDER;
                this.messageForMaintenance += "\r\n\r\nClick Help for other advice if you continue to encounter problems with this process.";
                SetTaskToFailed(this.picPerformMaintenance, this.lblPerformMaintenance, MAINTENANCETASKS_FAILED, this.pbarPerformMaintenance, this.linkViewMaintenanceReport);
            }
        }

        /// <summary>
        /// Audits the current books inside the same transaction as the removals, so btnStart_Click
        /// can still commit or roll back. Unlike the archive check, a warning here does not set
        /// stopProcess, so the changes are committed and Next is offered behind a confirmation.
        /// </summary>
        private async Task RunVerifyCurrentDataTask(NorveTor.SQL.Transaction transaction)
        {
            SetTaskToRunning(this.lblVerifyCurrentData, VERIFYCURRENTDATA_RUNNING, this.pbarVerifyCurrentData);

            hasVerifiedCurrentData = await VerifyCurrent_Async(transaction);
            if (hasVerifiedCurrentData == true)
            {
                SetTaskToPassed(this.picVerifyCurrentData, this.lblVerifyCurrentData, VERIFYCURRENTDATA_PASSED, this.pbarVerifyCurrentData);
            }
            else if (this.ledgerAuditLogFile.Length == 0 && this.inventoryAuditLogFile.Length > 0 && this.wizard.hasInventoryErrorsWarning == true)
            {
                // if the only failure came from inventory, and from a package without sensitive inventory, allow this error, otherwise cancel the archiving
                this.ShowValidationFailedMessage("Verification of the current books failed", false, true);

                SetTaskToWarning(this.picVerifyCurrentData, this.lblVerifyCurrentData, VERIFYCURRENTDATA_FAILED, this.pbarVerifyCurrentData, this.linkViewVerifyCurrentDataReport);
            }
            else
            {
                // A failed audit without an exception message gets a default text naming the year.
                if (this.messageForVerifyCurrentData.Length == 0)
                {
                    int archiveYear = wizard.fiscalYearToArchive;
                    this.messageForVerifyCurrentData = "Errors were found while verifying the results of removing " + "fiscal year" + " " + archiveYear + " from the current data.";
                }

                this.messageForVerifyCurrentData += "\r\n\r\n" + ROLLBACKMESSAGEPLACEHOLDER;
                this.messageForVerifyCurrentData += "\r\n\r\nClick Help for other advice if you continue to encounter problems with this process.";
                SetTaskToFailed(this.picVerifyCurrentData, this.lblVerifyCurrentData, VERIFYCURRENTDATA_FAILED, this.pbarVerifyCurrentData, this.linkViewVerifyCurrentDataReport);
            }
        }

        /// <summary>
        /// The designer disables the labels, so enabling one marks its step as started. Refresh
        /// paints the change at once, before the long work that follows.
        /// </summary>
        private void SetTaskToRunning(Label taskLabel, string taskRunningText, ProgressBar taskProgress)
        {
            taskLabel.Enabled = true;
            taskLabel.Text = taskRunningText;
            taskLabel.Refresh();

            taskProgress.Visible = true;
        }

        /// <summary>
        /// Hides the bar and shows the first image in imageList1 (ok). The short sleep lets the
        /// change register visually between steps.
        /// </summary>
        private void SetTaskToPassed(PictureBox taskIcon, Label taskLabel, string taskPassedText, ProgressBar taskProgress)
        {
            taskProgress.Visible = false;

            Thread.Sleep(100);
            taskIcon.Image = imageList1.Images[0];  // ok.png
            taskIcon.Refresh();
            taskLabel.Text = taskPassedText;
            taskLabel.Refresh();
        }

        /// <summary>
        /// Marks a non-blocking problem: it sets hasWarning, shows the warning image in bold and
        /// reveals the report link. Only the archive-verification warning also sets stopProcess,
        /// which keeps the current-company steps waiting for Resume Archiving.
        /// </summary>
        private void SetTaskToWarning(PictureBox taskIcon, Label taskLabel, string taskFailedText, ProgressBar taskProgress, LinkLabel linkViewReport)
        {
            // Pass in null to taskProgress if there is no actual progress bar object to make visible false 
            if (taskFailedText == VERIFYARCHIVE_FAILED)
            {
                stopProcess = true;
            }

            hasWarning = true;
            if (taskProgress != null)
            {
                taskProgress.Visible = false;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }

            Thread.Sleep(100);
            taskIcon.Image = imageList1.Images[1];  // warning.png
            taskIcon.Refresh();
            taskLabel.Font = new System.Drawing.Font(taskLabel.Font, FontStyle.Bold);
            taskLabel.Text = taskFailedText;
            taskLabel.Refresh();

            // Pass in null if there is no Report to view
            if (linkViewReport != null)
            {
                linkViewReport.Visible = true;
            }

            // Allow to continue
        }

        /// <summary>
        /// Marks a blocking problem: it sets stopProcess and hasError, shows the failed image and
        /// leaves only Cancel and Help. A null progress bar means there is none to hide, so the
        /// cursor is reset instead.
        /// </summary>
        private void SetTaskToFailed(PictureBox taskIcon, Label taskLabel, string taskFailedText, ProgressBar taskProgress, LinkLabel linkViewReport )
        {
            stopProcess = true;

            // Pass in null to taskProgress if there is no actual progress bar object to make visible false 
            if (taskProgress != null)
            {
                taskProgress.Visible = false;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }

            Thread.Sleep(100);
            hasError = true;
            taskIcon.Image = imageList1.Images[2];  // failed.png -- X
            taskIcon.Refresh();
            taskLabel.Font = new System.Drawing.Font(taskLabel.Font, FontStyle.Bold);
            taskLabel.Text = taskFailedText;
            taskLabel.Refresh();

            // Pass in null if there is no Report to view
            if (linkViewReport != null)
            {
                linkViewReport.Visible = true;
            }

            // Block continue
            SetWizardButtons(WizardButtons.Cancel | WizardButtons.Help);
        }

        /// <summary>
        /// Drops the archive database if it exists. Any error is only logged, so callers such as
        /// RollBack and Cancel carry on whether or not the drop worked.
        /// </summary>
        private void RemoveArchive()
        {
            this.Cursor = Cursors.WaitCursor;  // Arrow & Hourglass

            try
            {
                if (DatabaseConnection.Server.DoesDatabaseExist(wizard.archiveDatabaseName))
                {
                    DatabaseConnection.Server.DropCompanyDatabase(wizard.archiveDatabaseName);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }

            this.Cursor = Cursors.Default; // Standard, black Arrow
        }

        /// <summary>
        /// Drops the archive, releases the shared connection, then restores the company from the
        /// wizard's backup file. An empty result list means success. Otherwise the first entry
        /// becomes failureMessage; after an exception it stays empty. Every failure path asks the
        /// wizard to save a temporary backup on exit.
        /// </summary>
        private bool RollBack(out string failureMessage)
        {
            failureMessage = string.Empty;
            this.Cursor = Cursors.WaitCursor;  // Arrow & hourglass

            try
            {
                RemoveArchive();

                if (DatabaseConnection.singleton.Database != null)
                {
                    DatabaseConnection.singleton.Dispose();
                }

                List<string> result = new List<string>();
                DatabaseConnection.Server.RestoreDataAndAttachments(wizard.backupFile, true, false, result);
                if (result.Count == 0)
                {
                    this.Cursor = Cursors.Default; // Standard, black Arrow
                    return true;
                }
                else
                {
                    failureMessage = result[0];
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }

            // If the restore failed, we'll want to create a temporary backup of the database so the user doesn't
            // permanently lose anything in case a restore attempt from the other backup didn't work either.
            this.wizard.saveTempBackupOnExit = true;

            this.Cursor = Cursors.Default; // Standard, black Arrow
            return false;
        }

        /// <summary>
        /// Explains an inventory-only audit failure the user may accept. With canResume true
        /// (archive check) it names Try Again, Resume Archiving and Cancel. Otherwise
        /// (current-company check) it names Next and Cancel, matching the buttons btnStart_Click
        /// enables in each case.
        /// </summary>
        private void ShowValidationFailedMessage(string failureMessage, bool canResume, bool hasViewResultsLink)
        {
            // Character used as the list marker in front of each option line.
            char bullet = Convert.ToChar(8226);

            string resultsLink = string.Empty;
            string inventoryAuditMessage = string.Empty;
            string resumeContinueCancelMessage = string.Empty;

            if (hasViewResultsLink)
            {
                resultsLink = "click the View Results link for details.";
            }

            inventoryAuditMessage = "We strongly recommend that you compare the results of this inventory audit with the inventory audit errors reported on the Preparation page. " +
                                    "If this audit is the same or similar to the earlier audit you can decide to continue; if this audit is significantly different we suggest you abort the archiving process.";

            if (canResume)
            {
                resumeContinueCancelMessage = "Do one of the following after closing this message:" + '\n' +
                                               "   " + bullet + " Click the Try Again link to recreate the archive." + '\n' +
                                               "   " + bullet + " Click Resume Archiving to accept the results and continue." + '\r' + '\n' +
                                               "   " + bullet + " Click Cancel to abort the process.";
            }
            else
            {
                resumeContinueCancelMessage = "Do one of the following after closing this message:" + '\n' +
                                               "   " + bullet + " Click Next to accept these results." + '\n' +
                                               "   " + bullet + " Click Cancel to abort the process.";
            }

            MBMessageBox.mbMsgBox(failureMessage + ": " + resultsLink + "\n\n" +
                                                        inventoryAuditMessage + "\n\n" +
                                                        resumeContinueCancelMessage);
        }

        /// <summary>
        /// Builds one newline-prefixed line per non-zero count, singular or plural, e.g. "\n3 jobs
        /// removed.\n1 job could not be removed; set to 'Inactive'. *". A footnote naming the
        /// RemoveJobs log follows when any job stayed. All-zero counts give an empty string, which
        /// keeps the report link hidden.
        /// </summary>
        private string BuildMesssageForMaintenanceResults(NorveTor.SQL.Database database, int numberJobsRemoved, int numberJobsUnableToRemove  , int numberPayableInvoicesRemoved
                                                           , int numberServiceInvoicesRemoved   , int numberPurchaseOrdersRemoved  , int numberInventoryAllocationsRemoved
                                                           , int numberEmployeesRemoved         , int numberEmployeesInactivated   , bool isSettingUnremovableJotsToInactive)
        {
            // The name is used only to build the jobs log file name in the footnote.
            string databaseName = database.Name;
            StringBuilder sb = new StringBuilder();

            if (numberJobsRemoved > 0)
            {
                if (numberJobsRemoved == 1)
                {
                    sb.Append("" + '\n' + numberJobsRemoved.ToString() + " job removed.");
                }
                else
                {
                    sb.Append("" + '\n' + numberJobsRemoved.ToString() + " jobs removed.");
                }
            }

            if (numberJobsUnableToRemove > 0)
            {
                string unableToRemoveMessage = isSettingUnremovableJotsToInactive ? "; set to 'Inactive'" : string.Empty;
                if (numberJobsUnableToRemove == 1)
                {
                    sb.Append("" + '\n' + numberJobsUnableToRemove.ToString() + " job could not be removed" + unableToRemoveMessage + ". *");
                }
                else
                {
                    sb.Append("" + '\n' + numberJobsUnableToRemove.ToString() + " jobs could not be removed" + unableToRemoveMessage + ". *");
                }
            }

            if (numberPayableInvoicesRemoved > 0)
            {
                if (numberPayableInvoicesRemoved == 1)
                {
                    sb.Append("" + '\n' + numberPayableInvoicesRemoved.ToString() + " payable invoice removed.");
                }
                else
                {
                    sb.Append("" + '\n' + numberPayableInvoicesRemoved.ToString() + " payable invoices removed.");
                }
            }

            if (numberServiceInvoicesRemoved > 0)
            {
                if (numberServiceInvoicesRemoved == 1)
                {
                    sb.Append("" + '\n' + numberServiceInvoicesRemoved.ToString() + " service invoice removed.");
                }
                else
                {
                    sb.Append("" + '\n' + numberServiceInvoicesRemoved.ToString() + " service invoices removed.");
                }
            }

            if (numberPurchaseOrdersRemoved > 0)
            {
                if (numberPurchaseOrdersRemoved == 1)
                {
                    sb.Append("" + '\n' + numberPurchaseOrdersRemoved.ToString() + " purchase order removed.");
                }
                else
                {
                    sb.Append("" + '\n' + numberPurchaseOrdersRemoved.ToString() + " purchase orders removed.");
                }
            }

            if (numberInventoryAllocationsRemoved > 0)
            {
                if (numberInventoryAllocationsRemoved == 1)
                {
                    sb.Append("" + '\n' + numberInventoryAllocationsRemoved.ToString() + " inventory allocation removed.");
                }
                else
                {
                    sb.Append("" + '\n' + numberInventoryAllocationsRemoved.ToString() + " inventory allocations removed.");
                }
            }

            if (numberEmployeesRemoved > 0)
            {
                if (numberEmployeesRemoved == 1)
                {
                    sb.Append("" + '\n' + numberEmployeesRemoved.ToString() + " employee removed.");
                }
                else
                {
                    sb.Append("" + '\n' + numberEmployeesRemoved.ToString() + " employees removed.");
                }
            }
            if (numberEmployeesInactivated > 0)
            {
                if (numberEmployeesInactivated == 1)
                {
                    sb.Append("" + '\n' + numberEmployeesInactivated.ToString() + " employee could not be removed; set to 'Inactive'.");
                }
                else
                {
                    sb.Append("" + '\n' + numberEmployeesInactivated.ToString() + " employees could not be removed; set to 'Inactive'.");
                }
            }
            // The asterisk on the unremovable-jobs line points to this footnote, which names the
            // log file in the temporary SQL folder.
            if (numberJobsUnableToRemove > 0)
            {
                sb.Append("" + '\n' + '\n' + "* See  'RemoveJobs " + databaseName + ".log'  file in the  '" + PathHelper.TempFileFolderSQL + "'  folder for details about jobs that could not be removed.");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Audits the books through the given transaction. The first ledger pass corrects, and the
        /// second counts failures and returns the log path. A passing audit clears the path; a
        /// failing one adds the log to wizard.killFiles. The inventory audit runs only if the
        /// ledger passed and the wizard has inventory.
        /// </summary>
        private bool VerifyData(NorveTor.SQL.Transaction transaction, bool isArchive, out string ledgerAuditLogFile, out string inventoryAuditLogFile)
        {
            ledgerAuditLogFile = String.Empty;
            inventoryAuditLogFile = String.Empty;
            bool success = false;

            // can pass controls contrived here, out-values will be ignored
            Control pctLabel = new Control();
            Control lblAuditDesc = new Control();

            LedgerProps.StopAudit = false;
            Ledger.Lgr_Aud_Bks(transaction, ref pctLabel, ref lblAuditDesc, true);     // first run fixes stuff
            System.Windows.Forms.Application.DoEvents();

            // Only this second pass's failure count decides the ledger result.
            int failures = Ledger.Lgr_Aud_Bks(transaction, ref pctLabel, ref lblAuditDesc, false, out ledgerAuditLogFile);  // second run confirms fixes are complete
            System.Windows.Forms.Application.DoEvents();

            if (failures == 0)
            {
                success = true;
                ledgerAuditLogFile = String.Empty;
            }
            else
            {
                success = false;
                wizard.killFiles.Add(ledgerAuditLogFile);
            }

            // Used for testing exceptions that might occur -- the test then needs to browing to the SQLChangeLog - File folder, select the file
            // that was just created (ignoring any backup files the program may have created), paste it into a "Reply to all" email and
            // send it to our team with the issue.  Then we can discuss what might be happening with details of where and when exceptions
            // can happen.
            #region Simulate ledger audit error
            if ((LedgerProps.gblnQATestArchivingFailure == true) && MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate a ledger audit error?", MsgBoxFlags.YesNo) == DialogResult.Yes)
            {
                // QA path: writes a one-line placeholder report and marks the audit failed, so the
                // failure handling and the View Results link can be exercised.
                string dummyAuditReport = MBFile.IncrementFileName(PathHelper.TempFileFolderSQL, "DummyAuditReport.txt", true);

                using (GenWriter dummyAuditReportWriter = new GenWriter(dummyAuditReport))
                {
                    dummyAuditReportWriter.WriteLine("You asked for it; you got it. Here is your bogus ledger audit error.");

                    ledgerAuditLogFile = dummyAuditReport;
                    success = false;
                }
            }
            #endregion

            if (success && wizard.hasInventory)
            {
                Label lblPercent = new Label();
                Label lblDesc = new Label();
                ProgressBar pbar = new ProgressBar();
                bool useStopButton = true;

                failures = 0;
                string param = string.Empty;
                // param is filled by the lookup; a numeric value of 0 skips the inventory audit,
                // and failures stays 0, which counts as a pass.
                int ivMethod = GL.Lgr_Inv_Method(transaction, ref param);

                if (MBString.Str_Num_Val(param) > 0)    // no need to audit GLs and Inventory if no Inventory on a mixed GL
                {
                    LedgerProps.StopAudit = false;

                    // isArchive is passed through so the inventory audit knows whether it checks
                    // the archive or the current company.
                    failures = InventoryProcessor.Inv_Audit(transaction, ivMethod, param, pbar, lblPercent, lblDesc, useStopButton, out inventoryAuditLogFile, true, isArchive);
                    System.Windows.Forms.Application.DoEvents();
                }

                if (failures == 0)
                {
                    success = true;
                    inventoryAuditLogFile = String.Empty;
                }
                else
                {
                    success = false;
                    wizard.killFiles.Add(inventoryAuditLogFile);
                }
            }

            return success;
        }

        /// <summary>
        /// Runs the restore on a thread-pool thread so the UI thread stays free for the progress
        /// timer. The result comes back through the captured local, and the failure text goes into
        /// archiveCreationFailureMessage.
        /// </summary>
        private async Task<bool> CreateArchive_Async()
        {
            bool createdArchive = false;
            await Task.Run(() =>
            {
                createdArchive = ArchiveProcessor.CreateArchive(this.wizard.backupFile, this.wizard.archiveDatabaseName, true, out archiveCreationFailureMessage);
            });

            return createdArchive;
        }

        /// <summary>
        /// Opens its own connection on the singleton database, which RunCreateArchiveTask has
        /// pointed at the archive, and commits the audit's corrections there. Exceptions are
        /// logged, stored as the View Results message, and reported as failure.
        /// </summary>
        private async Task<bool> VerifyArchive_Async()
        {
            bool hasVerifyArchivePassed = false;
            try
            {
                await Task.Run(() =>
                {
                    using (RENBEREN.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        using (RENBEREN.SQL.Transaction transaction = cn.BeginTransaction())
                        {
                            hasVerifyArchivePassed = VerifyData(transaction, true, out this.ledgerAuditLogFile, out this.inventoryAuditLogFile);

                            transaction.Commit();
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                int archiveYear = wizard.fiscalYearToArchive;
                this.messageForVerifyArchive = "Unable to verify archive data. " + ex.Message;
            }

            return hasVerifyArchivePassed;
        }

        /// <summary>
        /// Works inside the caller's transaction and does not commit; btnStart_Click decides
        /// between commit and rollback. Exceptions become the View Results message and count as
        /// failure.
        /// </summary>
        private async Task<bool> VerifyCurrent_Async(RENBEREN.SQL.Transaction transaction)
        {
            bool hasVerifiedCurrentData = false;
            try
            {
                await Task.Run(() =>
                {
                    hasVerifiedCurrentData = VerifyData(transaction, false, out this.ledgerAuditLogFile, out this.inventoryAuditLogFile);
                });
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                this.messageForVerifyCurrentData = "Unable to verify current data. " + ex.Message;
            }

            return hasVerifiedCurrentData;
        }

        /// <summary>
        /// Runs every 6000 ms while the archive is created, adding one step up to the ceiling. With
        /// a ceiling of 10 the bar fills its share after about a minute, or about 30 seconds at 5
        /// when payroll is archived.
        /// </summary>
        private void tmrRestoreBackupAsArchive_Tick(object sender, EventArgs e)
        {
            if (pbarCreateArchive.Value < progressBarMaxForCreatingArchiveTask)
            {
                pbarCreateArchive.Value++;
            }
        }

        /// <summary>
        /// Runs the whole sequence and is re-entered by Resume Archiving and Try again. Each step
        /// runs only while its label shows NOTRUN and stopProcess is clear. The current-company
        /// steps share one transaction that is committed, or rolled back and followed by a restore.
        /// Finally the links are re-enabled and the wizard buttons are chosen from hasError,
        /// hasWarning and isPageComplete.
        /// </summary>
        private async void btnStart_Click(object sender, EventArgs e)
        {
            int archiveYear = wizard.fiscalYearToArchive;

            // Name checks apply only before an archive exists; after a warning, Resume Archiving
            // reuses the name already used to create it.
            if (!hasCreatedArchive)
            {
                #region edit checks
                // must have archive name
                if (this.txtArchiveName.Text.Trim().Length == 0)
                {
                    MBMessageBox.mbMsgBox("You need to first enter a name for the archive.", MsgBoxFlags.Critical);
                    this.txtArchiveName.Focus();
                    return;
                }

                string reason;
                // Rejects names that fail the company-name rules, showing the reason returned by
                // IsValidCompanyName.
                if (RENBERENCommon.TabPageUtilities.IsValidCompanyName(this.txtArchiveName.Text.Trim(), out reason) != RENBERENCommon.IsValidDatabaseNameResult.OK)
                {
                    MBMessageBox.mbMsgBox("The name for the archive is not valid. "+reason, MsgBoxFlags.Critical);
                    this.txtArchiveName.Focus();
                    return;
                }

                // An existing database with this name would collide with the archive that
                // CreateArchive restores.
                if (DatabaseConnection.Server.DoesDatabaseExist(this.txtArchiveName.Text.Trim()))
                {
                    MBMessageBox.mbMsgBox("The name for the archive already exists. You need to enter a new name.", MsgBoxFlags.Critical);
                    this.txtArchiveName.Focus();
                    return;
                }

                // The prompt defaults to No, and answering No leaves the page unchanged so the
                // user can click Start again.
                if (!hasShownInitialWarning)
                {
                    string typeOfData = isArchivingPayroll ? "accounting and payroll data for " : "accounting data for fiscal year ";
                    string withOrWithoutPayroll = isArchivingPayroll ? "and payroll records " : string.Empty;
                    if (MBMessageBox.mbMsgBox("You are about to archive " + typeOfData + archiveYear + ". All accounting transactions " + withOrWithoutPayroll + "for the year will be removed from the current company." +
                        "\r\n\r\nReminder: You should have at least one backup before proceeding." +
                        "\r\n\r\nDo you want to continue?", MsgBoxFlags.YesNo | MsgBoxFlags.DefaultButton2) == DialogResult.No)
                    {
                        return;
                    }
                    hasShownInitialWarning = true;
                }
                #endregion
            }

            // block the wizard until the dust settles
            this.stopProcess = false;
            // Every control that could start another action is disabled until the run ends,
            // including the wizard buttons.
            this.linkTryAgain.Visible = false;
            this.btnStart.Enabled = false;
            this.txtArchiveName.Enabled = false;
            EnableLinkLabels(false);
            SetWizardButtons(WizardButtons.None);
            this.Refresh();

            // The trimmed name is what the create, verify and remove steps read from the wizard.
            wizard.archiveDatabaseName = this.txtArchiveName.Text.Trim();

            // After a Try again this label is back at NOTRUN, so creation repeats; on Resume
            // Archiving it is skipped.
            if (this.lblCreateArchive.Text == CREATEARCHIVE_NOTRUN)
            {
                await RunCreateArchiveTask();
                System.Threading.Thread.Sleep(100);
            }

            if (!this.stopProcess)
            {
                if (this.lblVerifyArchive.Text == VERIFYARCHIVE_NOTRUN)
                {
                    await RunVerifyArchiveTask();
                    System.Threading.Thread.Sleep(100);
                }
            }

            // Always switches the shared connection back to the current company, even when
            // stopped, so the link closed at the end is the company's.
            RENBERENCommon.DatabaseManager.CloseCommunicationWithDatabase();
            RENBERENCommon.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(wizard.companyDatabaseName));

            // Exclusive access is taken before any current-company change.
            DatabaseConnection.singleton.Database.SetExclusiveAccess();

            if (!stopProcess)
            {
                // This code has to be happening a "few nestings" after the Tasks so that the .NETFramework "using" offshoot is capturing
                // the Transaction and/or Connection in a using{} of its own.  If these are done at the same level as the RemoveYear and
                // Maintenance Tasks, and the Maintenance task succeeds, but the VerifyCurrentDataTask fails the first time through, the
                // rollback will fail.

                string message = String.Empty;

                using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    #region transaction work
                    // Create the transaction and call rollback if exception
                    using (NorveTor.SQL.Transaction transaction = cn.BeginTransaction())
                    {
                        // The flags are set even if the step failed. Cancel then knows the company
                        // was touched, and Back is no longer offered.
                        if ((!this.stopProcess && this.lblRemoveYear.Text == REMOVEYEAR_NOTRUN))
                        {
                            RunRemoveYearTask(transaction);
                            canGoBack = false;
                            hasModifiedCurrentData = true;
                            System.Threading.Thread.Sleep(100);
                        }

                        // Runs only when maintenance was chosen; the row keeps its NOTRUN text
                        // otherwise.
                        if (!this.stopProcess && this.isDoingAnyMaintenance && this.lblPerformMaintenance.Text == MAINTENANCETASKS_NOTRUN)
                        {
                            RunMaintenanceTask(transaction);
                            System.Threading.Thread.Sleep(100);
                        }

                        // isPageComplete is set after the audit runs, whether it passed or only
                        // warned; a failure sets stopProcess and hasError instead.
                        if (!this.stopProcess && this.lblVerifyCurrentData.Text == VERIFYCURRENTDATA_NOTRUN)
                        {
                            await RunVerifyCurrentDataTask(transaction);
                            System.Threading.Thread.Sleep(100);

                            isPageComplete = true;
                        }

                        if (!this.stopProcess)
                        {
                            // Commits removals and maintenance only when no step failed.
                            transaction.Commit();
                        }
                        else
                        {
                            // The rollback undoes this transaction, and RollBack then restores the
                            // whole company from the backup. Each message's placeholder is
                            // replaced with the outcome; messages without one stay as they are.
                            transaction.Rollback();

                            // We've got an issue with the Remove Year / Maintenance / Verify processes. Likely due to an audit error or
                            // possibly because data can't be removed due to dependencies between tables.
                            //
                            // Here is before any Remove Year process has been invoked. So we need to roll back to our normal production
                            // version not to the temporary version of the Archived Books.

                            string restoreMessage;
                            if (RollBack(out restoreMessage))
                            {
                                messageForRemoveYear = messageForRemoveYear.Replace(ROLLBACKMESSAGEPLACEHOLDER, ROLLBACKMESSAGE);
                                messageForMaintenance = messageForMaintenance.Replace(ROLLBACKMESSAGEPLACEHOLDER, ROLLBACKMESSAGE);
                                messageForVerifyCurrentData = messageForVerifyCurrentData.Replace(ROLLBACKMESSAGEPLACEHOLDER, ROLLBACKMESSAGE);
                            }
                            else
                            {
                                messageForRemoveYear = messageForRemoveYear.Replace(ROLLBACKMESSAGEPLACEHOLDER, ROLLBACKFAILEDMESSAGE);
                                messageForMaintenance = messageForMaintenance.Replace(ROLLBACKMESSAGEPLACEHOLDER, ROLLBACKFAILEDMESSAGE);
                                messageForVerifyCurrentData = messageForVerifyCurrentData.Replace(ROLLBACKMESSAGEPLACEHOLDER, ROLLBACKFAILEDMESSAGE);
                            }
                        }
                    }
                    #endregion
                    #region update the latest year
                    // Only when payroll was closed during archive creation are the year and
                    // quarter totals recalculated for the latest payroll year in dbprps.
                    if (wizard.isClosingPayroll && !this.stopProcess)
                    {
                        using (NorveTor.SQL.Command cmd = cn.CreateCommand())
                        {
                            int yearFromBalTable = (int)cmd.ExecuteScalar("SELECT CAST([pryear] as int) FROM [dbo].[dbprps]");
                            int initialPercentToCount = 4;
                            ArchivePayroll.RecalculateYtdQtd(yearFromBalTable, true, wizard.companyDatabaseName, null, pbarRemoveYear, initialPercentToCount);
                        }
                    }
                    #endregion
                }
            }

            // Ends this run's database session; later pages or retries open a new one.
            RENBERENCommon.DatabaseManager.CloseCommunicationWithDatabase();

            EnableLinkLabels(true);

            // Example: an inventory-only warning on the archive check stops the run before the
            // current data is touched, so Start is re-enabled as Resume Archiving to continue from
            // the next NOTRUN step.
            if (!isPageComplete && !hasError && hasWarning)
            {
                this.btnStart.Text = "Resume Archiving";
                this.btnStart.Enabled = true;
            }
            // Error: only Cancel. Warning after the last audit: Next, which asks for confirmation.
            // Warning before it: wait for Resume. No problems: Next, with no Back, since data may
            // be changed.
            if (hasError)
            {
                SetWizardButtons(WizardButtons.Cancel | WizardButtons.Help);
            }
            else if (hasWarning)
            {
                if (isPageComplete)
                {
                    SetWizardButtons(WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
                }
                else
                {
                    SetWizardButtons(WizardButtons.Cancel | WizardButtons.Help);
                }
            }
            else
            {
                SetWizardButtons(WizardButtons.Next | WizardButtons.Help);
            }
        }

        /// <summary>
        /// Links are turned off during a run and on again at its end; hidden links stay hidden.
        /// </summary>
        private void EnableLinkLabels(bool enablement)
        {
            this.linkViewCreateArchiveReport.Enabled = enablement;
            this.linkViewVerifyArchiveReport.Enabled = enablement;
            this.linkViewRemoveYearReport.Enabled = enablement;
            this.linkViewMaintenanceReport.Enabled = enablement;
            this.linkViewVerifyCurrentDataReport.Enabled = enablement;
        }

        /// <summary>
        /// Hover feedback on every link: a bold copy of the font on enter, a regular one on leave.
        /// </summary>
        private void linkLabel_MouseEnter(object sender, EventArgs e)
        {
            LinkLabel linkLabel = (LinkLabel)sender;
            linkLabel.Font = new Font(linkLabel.Font, FontStyle.Bold);
        }

        private void linkLabel_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel linkLabel = (LinkLabel)sender;
            linkLabel.Font = new Font(linkLabel.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Shows the stored creation error, or a generic message when creation failed without one.
        /// </summary>
        private void linkViewCreateArchiveReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (messageForCreateArchive.Length > 0)
            {
                MBMessageBox.mbMsgBox(messageForCreateArchive);
            }
            else
            {
                // This is a default catch-all. 
                MBMessageBox.mbMsgBox("An unknown problem occurred. You can click 'Try again' to repeat the creation of the archive.");
            }
        }

        /// <summary>
        /// The message already has the rollback outcome in place of the placeholder when the link
        /// becomes visible.
        /// </summary>
        private void linkViewRemoveYearReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MBMessageBox.mbMsgBox(messageForRemoveYear);
        }

        /// <summary>
        /// Priority: a stored exception message, then the ledger audit log, then the inventory
        /// audit log, then a generic message.
        /// </summary>
        private void linkViewVerifyArchiveReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (messageForVerifyArchive.Length > 0)
            {
                MBMessageBox.mbMsgBox(messageForVerifyArchive);
            }
            else if (this.ledgerAuditLogFile.Length > 0)
            {
                this.ShowAuditReport(this.ledgerAuditLogFile, "Archive Ledger Audit Report");
            }
            else if (this.inventoryAuditLogFile.Length > 0)
            {
                this.ShowAuditReport(this.inventoryAuditLogFile, "Archive Inventory Audit Report");
            }
            else
            {
                // This is a default catch-all. 
                MBMessageBox.mbMsgBox("An unknown problem occurred. You can click 'Try again' to repeat the creation of the archive.");
            }
        }

        /// <summary>
        /// Shows either the success summary or the failure text with the rollback outcome.
        /// </summary>
        private void linkViewMaintenanceReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MBMessageBox.mbMsgBox(messageForMaintenance);
        }

        /// <summary>
        /// Same priority as the archive link, with titles for the current-company audit.
        /// </summary>
        private void linkViewVerifyCurrentDataReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.messageForVerifyCurrentData.Length > 0)
            {
                MBMessageBox.mbMsgBox(messageForVerifyCurrentData);
            }
            else if (this.ledgerAuditLogFile.Length > 0)
            {
                this.ShowAuditReport(this.ledgerAuditLogFile, "Ledger Audit Report");
            }
            else if (this.inventoryAuditLogFile.Length > 0)
            {
                this.ShowAuditReport(this.inventoryAuditLogFile, "Inventory Audit Report");
            }
            else
            {
                // This is a default catch-all. 
                MBMessageBox.mbMsgBox("An unknown problem occurred.");
            }
        }

        /// <summary>
        /// Shown only after the create or archive-verify step fails, before the current company is
        /// touched. It drops the archive, resets those rows and the blocking flags, then re-enters
        /// btnStart_Click. That click skips the confirmation prompt, reruns the name checks and
        /// runs creation again.
        /// </summary>
        private void linkTryAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // During the "try again" we close down the archivedata folder that we created, but do not want to remove the month-by-month
            // backups that the CreateArchive went through -- these can be used for troubleshooting, can be copied to be moved around to
            // different environments and tested if further errors create the need for that.

            RemoveArchive();

            // set default values for all controls in the top half of the frame
            // don't run SetNextControls because it bases values off the menu selection in Page1, which doesn't change

            hasError = false;
            // Clearing these flags lets btnStart_Click rerun the creation step and its name
            // checks.
            stopProcess = false;
            hasCreatedArchive = false;

            messageForCreateArchive = String.Empty;

            picCreateArchive.Image = null;
            picCreateArchive.Refresh();
            this.lblCreateArchive.Font = new Font(lblCreateArchive.Font, FontStyle.Regular);
            this.lblCreateArchive.Text = CREATEARCHIVE_NOTRUN;
            this.lblCreateArchive.Refresh();
            this.pbarCreateArchive.Value = 0;
            this.linkViewCreateArchiveReport.Visible = false;

            if (this.picVerifyArchive.Visible)
            {
                picVerifyArchive.Image = null;
                picVerifyArchive.Refresh();
                this.lblVerifyArchive.Font = new Font(lblVerifyArchive.Font, FontStyle.Regular);
                this.lblVerifyArchive.Text = VERIFYARCHIVE_NOTRUN;
                this.lblVerifyArchive.Refresh();
                this.pbarVerifyArchive.Value = 0;
                this.linkViewVerifyArchiveReport.Visible = false;
            }

            this.linkTryAgain.Visible = false;

            // btnStart_Click is async void, so this call returns at its first await and the run
            // goes on in the background of the UI loop.
            btnStart_Click(sender, e);
        }

        /// <summary>
        /// Wraps the audit log lines in a title and header and shows them in a scrollable column
        /// window. Any error, such as an unreadable file, instead tells the user where the file is.
        /// </summary>
        private void ShowAuditReport(string logFile, string reportTitle)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine(reportTitle);
                sb.AppendLine();
                sb.AppendLine("The following errors were encountered in the audit:");
                sb.AppendLine();

                using (GenReader reader = new GenReader(logFile))
                {
                    string nextLine = String.Empty;
                    while ((nextLine = reader.ReadLine()) != null)
                    {
                        sb.AppendLine(nextLine);
                    }
                }

                using (ScrollableMessage message = new ScrollableMessage(Main.ProgramTitle, DatabaseConnection.singleton.Database, (double)Common.UIManagement.DpiFactor))
                {
                    message.UseColumnarFormat = true;
                    message.Show(sb.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox("Unable to open the audit report. You can view the report by opening the file '" + logFile + "' in Notepad or WordPad.");
            }
        }

        /// <summary>
        /// Only a blank name is caught here; full validation waits for the Start click so no
        /// message appears while typing.
        /// </summary>
        private void txtArchiveFolder_TextChanged(object sender, EventArgs e)
        {
            // enable btnStart only if btnName can call it good (but don't display error message unless user clicks the button)
            btnStart.Enabled = this.txtArchiveName.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Return moves focus on with a Tab, which also triggers the trimming in
        /// txtArchiveFolder_Leave.
        /// </summary>
        private void txtArchiveFolder_KeyDown(object sender, KeyEventArgs e)
        {
            // kill the "ding" of wrong key because trim doesn't like trailing blanks
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Trimming on leave keeps the stored name the same as the trimmed name btnStart_Click
        /// validates.
        /// </summary>
        private void txtArchiveFolder_Leave(object sender, EventArgs e)
        {
            // Remove leading and trailing spaces
            txtArchiveName.Text = txtArchiveName.Text.Trim();
        }

        /// <summary>
        /// Deletes the failure logs from the last audit; paths of passing audits were already
        /// cleared by VerifyData, so those are skipped.
        /// </summary>
        private void RemoveAuditLogFiles()
        {
            if (ledgerAuditLogFile.Length > 0)
            {
                MBFile.Fil_Kil_Fle(ledgerAuditLogFile);
            }
            if (inventoryAuditLogFile.Length > 0)
            {
                MBFile.Fil_Kil_Fle(inventoryAuditLogFile);
            }
        }
        #endregion
    }
}
