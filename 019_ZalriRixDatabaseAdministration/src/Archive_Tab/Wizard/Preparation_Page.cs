/*
 * Runs the four preparation tasks of the fiscal-year archive wizard (database maintenance, ledger
 * audit, inventory audit and backup) in a fixed order when the user clicks Start. Each task's
 * status shows as an icon, label text, marquee bar and optional result links. The label's text
 * also serves as the task's state: a task runs only while its label still shows its "not run"
 * text, so Resume skips tasks that already passed or failed. The flags canGoNext, hasError,
 * stopProcess and isPageComplete, together with flags on the parent ArchiveFiscalYear form, decide
 * which icon a failure gets, whether the run halts and whether Next is offered. Long work runs on
 * thread-pool threads through Task.Run, and control updates happen on the UI thread after each
 * await.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorveTor.Database;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.WizardBase;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    using SQL = NorveTor.SQL;

    [DefaultEvent("SetActive")]
    public partial class Preparation_Page : WizardBasePage
    {
        #region Private fields
        /// <summary>
        /// Decides how SetTaskToFailed reports a failure: when true it shows a warning icon and
        /// leaves hasError alone, and when false it shows an error icon and sets hasError.
        /// Maintenance, ledger and backup failures clear it before reporting, and an inventory
        /// failure sets it, so the inventory failure is only a warning. Its value carries over
        /// between runs.
        /// </summary>
        private bool canGoNext = true;
        /// <summary>
        /// Label texts for each task's four states. btnStart_Click compares a label's current Text
        /// with the NOTRUN value to decide whether that task still needs running, so any other code
        /// that changes a label's text also changes which tasks run.
        /// </summary>
        private const string RUNMAINTENANCE_NOTRUN = "Run maintenance";
        private const string RUNMAINTENANCE_RUNNING = "Running maintenance";
        private const string RUNMAINTENANCE_PASSED = "Maintenance complete";
        private const string RUNMAINTENANCE_FAILED = "Maintenance could not be run";

        private const string AUDITLEDGER_NOTRUN = "Audit ledger activity";
        private const string AUDITLEDGER_RUNNING = "Auditing ledger";
        private const string AUDITLEDGER_PASSED = "Ledger audited";
        private const string AUDITLEDGER_FAILED = "Ledger does not audit";

        private const string AUDITINVENTORY_NOTRUN = "Audit inventory activity";
        private const string AUDITINVENTORY_RUNNING = "Auditing inventory";
        private const string AUDITINVENTORY_PASSED = "Inventory audited";
        private const string AUDITINVENTORY_FAILED = "Inventory does not audit";

        /// <summary>
        /// Also used by the designer as the backup label's initial text.
        /// </summary>
        private const string CREATEBACKUP_NOTRUN = "Create backup";
        private const string CREATEBACKUP_RUNNING = "Creating backup";
        private const string CREATEBACKUP_PASSED = "Backup created";
        private const string CREATEBACKUP_FAILED = "Backup could not be created";

        /// <summary>
        /// Set by SetTaskToFailed for a blocking failure. While it is true Next is withheld,
        /// WizardNext refuses to advance, and Cancel closes without asking for confirmation.
        /// </summary>
        private bool hasError = false;
        /// <summary>
        /// Set by every failure and cleared when Start is clicked. btnStart_Click checks it before
        /// each remaining task, so one failure ends the current run.
        /// </summary>
        private bool stopProcess = false;
        /// <summary>
        /// Becomes true once a Start run reaches and runs the backup task, whatever its result.
        /// After that Start stays disabled and only Try Again can repeat the backup.
        /// </summary>
        private bool isPageComplete = false;
        /// <summary>
        /// Parent wizard form, cast in Preparation_Load. It supplies the database name, DPI factor,
        /// fiscal year and inventory flag, and it receives the backup path, the inventory log path
        /// in killFiles, and the warning flags.
        /// </summary>
        private ArchiveFiscalYear wizard;
        /// <summary>
        /// Written by the second ledger audit pass on a background thread, then read when the
        /// ledger View Results link is clicked.
        /// </summary>
        private string ledgerAuditLogFile = string.Empty;
        /// <summary>
        /// Set only when no inventory offset account is configured. When it is non-empty, the
        /// inventory View Results link shows this text instead of the log.
        /// </summary>
        private string messageForInventoryAudit = string.Empty;
        /// <summary>
        /// Filled by the inventory audit and also added to wizard.killFiles.
        /// </summary>
        private string inventoryAuditLogFile = string.Empty;
        /// <summary>
        /// Holds the first backup error message, which the backup View Results link shows.
        /// </summary>
        private string messageForCreateBackupFailure = string.Empty;
        #endregion Private fields

        #region Construction
        public Preparation_Page()
        {
            InitializeComponent();
        }
        #endregion Construction

        #region Control events
        private void Preparation_Load(object sender, EventArgs e)
        {
            // The cast happens here rather than in the constructor because the page has no parent
            // form until it is hosted. An explicit cast throws if the host is not an
            // ArchiveFiscalYear.
            wizard = (ArchiveFiscalYear)ParentForm;
            lblRunMaintenance.Text = RUNMAINTENANCE_NOTRUN;
            lblAuditLedger.Text = AUDITLEDGER_NOTRUN;
            lblAuditInventory.Text = AUDITINVENTORY_NOTRUN;
            lblCreateBackup.Text = CREATEBACKUP_NOTRUN;
            AdjustmentForDpiSetting();
            SetTaskRowPlacement();
        }

        /// <summary>
        /// Restores the controls each time the page is shown again, by the same rule used at the
        /// end of btnStart_Click. Start is enabled until the page is complete, and Next is offered
        /// only when the page is complete with no blocking error.
        /// </summary>
        private void Preparation_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            btnStart.Enabled = !isPageComplete;
            if (isPageComplete && !hasError)
            {
                btnStop.Visible = false;
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
            }
            else
            {
                btnStop.Visible = false;
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help);
            }
            btnStart.Focus();
        }

        /// <summary>
        /// Evaluates if the process can go on
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Preparation_Page_WizardNext(object sender, WizardBasePageEventArgs e)
        {
            // A blocking failure always stops Next. The inventory-warning prompt appears once per
            // wizard because the "already shown" flag lives on the wizard. MB_DEFBUTTON2 makes No
            // the default, and answering No cancels the move. Yes, or any later Next, proceeds.
            if (this.hasError)
            {
                MBMessageBox.mbMsgBox("You need to correct the issues reported on this page with red Xs before continuing.");
                e.Cancel = true;
                return;
            }
            else if (wizard.hasInventoryErrorsWarning && (wizard.hasPreparationPageShownWarningOnNext == false))
            {
                wizard.hasPreparationPageShownWarningOnNext = true;
                if (MBMessageBox.mbMsgBox("It is recommended that you correct the warning issues reported on this page before continuing.\n\nDo you want to continue?", (MBMessageBoxYesNo.MB_YESNO | MBMessageBoxYesNo.MB_DEFBUTTON2)) == MBMessageBoxYesNo.MB_NO)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Preparation_WizardCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When a blocking error is present, Cancel goes through without confirmation.
            // Otherwise answering No keeps the wizard open.
            if (!this.hasError)
            {
                if (MBMessageBox.mbMsgBox("Do you want to cancel the wizard?", MBMessageBoxYesNo.MB_YESNO) == MBMessageBoxYesNo.MB_NO)
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion Control events

        #region Private methods
        private void AdjustmentForDpiSetting()
        {
            // At a factor of 1 nothing moves. Otherwise each icon moves down by half the height it
            // loses: Height 16 with dpiFactor 1.25 gives (16 - 12.8) / 2 = 1.6, truncated to 1
            // pixel. A factor below 1 gives a negative shift, which moves the icon up.
            if (wizard.dpiFactor != 1)
            {
                // adjustment for DPI setting (pictureBox will shrink when DPI is not 100%)
                picRunMaintenance.Top += (int)( (picRunMaintenance.Height - (picRunMaintenance.Height / wizard.dpiFactor) ) / 2);
                picAuditLedger.Top += (int)((picAuditLedger.Height - (picAuditLedger.Height / wizard.dpiFactor)) / 2);
                picAuditInventory.Top += (int)((picAuditInventory.Height - (picAuditInventory.Height / wizard.dpiFactor)) / 2);
                picCreateBackup.Top += (int)((picCreateBackup.Height - (picCreateBackup.Height / wizard.dpiFactor)) / 2);
            }
        }

        private void SetTaskRowPlacement()
        {
            // Vertical distance between two task rows as currently laid out; the designer values
            // give 161 - 119 = 42. Without inventory, the inventory row is hidden and every
            // backup-row control, including Try Again, moves up by this amount into the freed
            // slot.
            int taskRowAdjustment = this.lblCreateBackup.Top - this.lblAuditInventory.Top;
            if (wizard.hasInventory == false)
            {
                // shift the create backup row up one
                this.picAuditInventory.Visible = false;
                this.lblAuditInventory.Visible = false;
                this.pbarAuditInventory.Visible = false;
                this.linkViewAuditInventoryResults.Visible = false;
                
                this.picCreateBackup.Top -= taskRowAdjustment;
                this.lblCreateBackup.Top -= taskRowAdjustment;
                this.pbarCreateBackup.Top -= taskRowAdjustment;
                this.linkViewCreateBackupResults.Top -= taskRowAdjustment;
                this.linkCreateBackupTryAgain.Top -= taskRowAdjustment;
            }
        }

        private async Task RunMaintenanceTask()
        {
            bool maintenanceResult = false;
            // Passes null links, so a maintenance failure offers neither View Results nor Try
            // Again. Because canGoNext is cleared first, the failure is reported as blocking.
            SetTaskToRunning(picRunMaintenance, lblRunMaintenance, RUNMAINTENANCE_RUNNING, pbarRunMaintenance, null, null);

            // Maintenance will drops and recreates a number indexes. This requires exclusive access to the database,
            // so we'll first release our connection to the database.
            ZalriRix.DatabaseAdministration.Common.DatabaseManager.CloseCommunicationWithDatabase();

            // After maintenance, re-establish connection to database.
            try
            {
                // Any exception from maintenance is logged and becomes a failed result instead of
                // leaving the handler.
                await RunMaintance_Async();
                maintenanceResult = true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
            // Reconnection and exclusive access sit outside the try, so they happen after both
            // success and failure. The later tasks use DatabaseConnection.singleton, which needs
            // this connection restored.
            ZalriRix.DatabaseAdministration.Common.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(wizard.companyDatabaseName));
            DatabaseConnection.singleton.Database.SetExclusiveAccess();

            if (maintenanceResult)
            {
                SetTaskToPassed(picRunMaintenance, lblRunMaintenance, RUNMAINTENANCE_PASSED, pbarRunMaintenance);
            }
            else
            {
                canGoNext = false;
                SetTaskToFailed(picRunMaintenance, lblRunMaintenance, RUNMAINTENANCE_FAILED, pbarRunMaintenance, null, null);
            }

        }

        private async Task RunAuditLedgerTask()
        {
            int numberLedgerAuditErrors = 0;
            SetTaskToRunning(picAuditLedger, lblAuditLedger, AUDITLEDGER_RUNNING, pbarAuditLedger, linkViewAuditLedgerResults, null);

            int result = await RunLedgerAudit_Async();
            numberLedgerAuditErrors = result;

            // Any non-zero error count counts as a failure, and the View Results link then opens
            // ledgerAuditLogFile.
            if (numberLedgerAuditErrors == 0)
            {
                // from legacy: If ok (No errors), report done!
                SetTaskToPassed(picAuditLedger, lblAuditLedger, AUDITLEDGER_PASSED, pbarAuditLedger);
            }
            else
            {
                // Clearing canGoNext makes a ledger failure blocking, with the error icon and
                // hasError set.
                canGoNext = false;
                SetTaskToFailed(picAuditLedger, lblAuditLedger, AUDITLEDGER_FAILED, pbarAuditLedger, linkViewAuditLedgerResults, null);
            }
        }

        private async Task RunAuditInventoryTask()
        {
            int numberInventoryAuditErrors = 0;
            SetTaskToRunning(picAuditInventory, lblAuditInventory, AUDITINVENTORY_RUNNING, pbarAuditInventory, linkViewAuditInventoryResults, null);

            /*
             * Get the inventory method!
             * */
            int methodInventory = 0;
            string valueForOptAccount = String.Empty;
            // Reads the inventory method and the offset account in a short transaction on the UI
            // thread before the audit starts.
            using (SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                using (SQL.Transaction trnsct = con.BeginTransaction())
                {
                    methodInventory = GL.Lgr_Inv_Method(trnsct, ref valueForOptAccount);
                    trnsct.Commit();
                }
            }

            // An offset account whose numeric value is 0 is treated as missing. The audit is
            // skipped with a count of -1, and a configuration message is stored for the View
            // Results link to show in place of a log.
            if (MBString.Str_Num_Val(valueForOptAccount) == 0)
            {
                numberInventoryAuditErrors = -1;
                messageForInventoryAudit = "Unable to audit inventory. There is no account specified for the inventory offset account.\n\nSolution: Add Offset Account on the Inventory tab in option 1-8.";
            }
            else
            {
                int result = await RunInventoryAudit_Async(methodInventory, valueForOptAccount);
                numberInventoryAuditErrors = result;
                // Registers the audit's log file with the wizard so it is tracked along with the
                // wizard's other killFiles entries.
                wizard.killFiles.Add(inventoryAuditLogFile);
            }

            if ( numberInventoryAuditErrors == 0 )
            {
                // from legacy: If ok (No errors), report done!
                wizard.hasInventoryErrorsWarning = false;
                SetTaskToPassed(picAuditInventory, lblAuditInventory, AUDITINVENTORY_PASSED, pbarAuditInventory);
            }
            else
            {
                // Setting canGoNext makes SetTaskToFailed show a warning rather than an error and
                // leaves hasError untouched. The wizard flag then makes WizardNext ask for
                // confirmation once.
                canGoNext = true; 
                wizard.hasInventoryErrorsWarning = true;
                SetTaskToFailed(picAuditInventory, lblAuditInventory, AUDITINVENTORY_FAILED, pbarAuditInventory, linkViewAuditInventoryResults, null);
            }
        }

        private async Task RunCreateBackupTask()
        {
            bool backupResult = false;
            // This is the only task that passes both links, so a backup failure offers View
            // Results and Try Again.
            SetTaskToRunning(picCreateBackup, lblCreateBackup, CREATEBACKUP_RUNNING, pbarCreateBackup, linkViewCreateBackupResults, linkCreateBackupTryAgain);

            // legacy uses AllCls(0) - an in-house mechanism for locking files/closing files/closing transactions, etc.
            CBFunctions.Dbs_Cls_All();
            bool result = await RunBackup_Async();
            backupResult = result;
            if (backupResult)
            {
                SetTaskToPassed(picCreateBackup, lblCreateBackup, CREATEBACKUP_PASSED, pbarCreateBackup);
            }
            else
            {
                // A backup failure is blocking, so Next stays withheld until Try Again succeeds
                // and no earlier task failed.
                canGoNext = false;
                SetTaskToFailed(picCreateBackup, lblCreateBackup, CREATEBACKUP_FAILED, pbarCreateBackup, linkViewCreateBackupResults, linkCreateBackupTryAgain);
            }
        }

        /// <summary>
        /// Run Maintenance process
        /// </summary>
        /// <returns></returns>
        private async Task RunMaintance_Async()
        {
            // Opens a separate database object for maintenance and disposes it when maintenance
            // finishes. Task.Run keeps the UI thread free so the marquee keeps animating.
            using (SQL.Database db = Program.ConnectedServer.GetDatabase(wizard.companyDatabaseName))
            {
                await Task.Run(() => db.RunDatabaseMaintenance());
            }
        }

        /// <summary>
        /// The Audit Ledger process should be run as a background process while the user can see the task's graphics that let him/her know
        /// that activity is taking place.
        /// </summary>
        /// <returns></returns>
        private async Task<int> RunLedgerAudit_Async()
        {
            int numberLedgerAuditErrors = 0;

            // these labels are only used for the Ledger transfer process.
            System.Windows.Forms.Control unusedLabel1 = new Control();
            System.Windows.Forms.Control unusedLabel2 = new Control();

            LedgerProps.StopAudit = false;

            using (SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Lgr_Aud_Bks runs twice in turn on one connection, each time inside its own
                // committed transaction. The first pass runs with true. The second runs with false
                // and returns the error count and the log path. Only the second pass's count is
                // returned.
                await Task.Run(() =>
                {
                    using (SQL.Transaction trnsct = con.BeginTransaction())
                    {
                        Ledger.Lgr_Aud_Bks(trnsct, ref unusedLabel1, ref unusedLabel2, true);
                        trnsct.Commit();
                    }
                });
                await Task.Run(() =>
                {
                    using (SQL.Transaction trnsct = con.BeginTransaction())
                    {
                        numberLedgerAuditErrors = Ledger.Lgr_Aud_Bks(trnsct, ref unusedLabel1, ref unusedLabel2, false, out ledgerAuditLogFile);
                        trnsct.Commit();
                    }
                });
            }
            return numberLedgerAuditErrors;
        }

        /// <summary>
        /// The Audit Inventory process should be run as a background process while the user can see the task's graphics that let him/her know
        /// that activity is taking place.
        /// </summary>
        /// <param name="inventoryMethod"></param>
        /// <param name="offsetAccount"></param>
        /// <returns>The number of errors we've encountered in the audit process. If no errors, this is 0.</returns>
        private async Task<int> RunInventoryAudit_Async(int inventoryMethod, string offsetAccount)
        {
            int numberInventoryAuditErrors = 0;
            LedgerProps.StopAudit = false;
            // these objects are unused but are required to participate in the AccountingAudit mehtod.
            System.Windows.Forms.Label unusedLabel1 = new Label();
            System.Windows.Forms.Label unusedLabel2 = new Label();
            System.Windows.Forms.ProgressBar unusedProgBar = new ProgressBar();
            bool skipOptionalBalancingEntry = false;
            string auditMessages = null;

            // The connection, the transaction and the audit are all created and run on a
            // thread-pool thread.
            await Task.Run(() =>
            {
                using (SQL.Connection cnInv = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    using (SQL.Transaction trnsct = cnInv.BeginTransaction())
                    {
                        numberInventoryAuditErrors = InventoryProcessor.Inv_Audit(trnsct, inventoryMethod, offsetAccount, unusedProgBar, unusedLabel1, unusedLabel2, skipOptionalBalancingEntry, out inventoryAuditLogFile, true, false);
                        trnsct.Commit();
                        // Messages are read after the commit. This return only leaves the lambda,
                        // and the messages are shown once control is back after the await.
                        if (trnsct.HasMessages())
                        {
                            auditMessages = trnsct.CreateConcatenatedMessage();
                            return;
                        }
                    }
                }
            });
            if (auditMessages != null)
            {
                // Shows the transaction messages on the UI thread in a scrollable window with an
                // information icon, before the error count is returned to RunAuditInventoryTask.
                using (ScrollableMessage mbLdg = new ScrollableMessage(Application.ProductName, DatabaseConnection.singleton.Database, wizard.dpiFactor))
                {
                    mbLdg.Show(auditMessages, ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
                }
            }
            return numberInventoryAuditErrors;
        }

        /// <summary>
        /// Create a database backup as a background process while the user can see the task's graphics that let him/her know that activity
        /// is taking place.
        /// </summary>
        /// <returns>True if the backup succeeds, false otherwise.</returns>
        private async Task<bool> RunBackup_Async()
        {
            bool result = false;
            // CreateBackup runs on a thread-pool thread. It touches no controls, only
            // wizard.backupFile and messageForCreateBackupFailure.
            await Task.Run(() =>
            {
                result = CreateBackup();
            });
            return result;
        }


        /// <summary>
        /// Resets a task row for a new attempt. The regular font undoes the bold left by an earlier
        /// failure, the icon is cleared and any result links are hidden. With no progress bar, the
        /// wait cursor signals activity instead. Refresh and DoEvents paint these changes at once,
        /// because the caller's work starts right after.
        /// </summary>
        private void SetTaskToRunning(PictureBox taskIcon, Label taskLabel, string taskRunningText, ProgressBar taskProgress, LinkLabel linkViewReport, LinkLabel linkTryAgain)
        {
            taskLabel.Enabled = true;
            taskLabel.Text = taskRunningText;
            taskLabel.Font = new Font(taskLabel.Font, FontStyle.Regular);
            taskLabel.Refresh();
            taskIcon.Image = null;
            taskIcon.Refresh();
            if ( linkViewReport != null )
            {
                linkViewReport.Visible = false;
            }
            if ( linkTryAgain != null )
            {
                linkTryAgain.Visible = false;
            }
            if (taskProgress != null)
            {
                taskProgress.Visible = true;
            }
            else
            {
                Cursor = Cursors.WaitCursor;
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Hides the bar, or restores the cursor when there is none. It pauses 100 ms on the UI
        /// thread, then shows image 0 (keyed "ok.png" in the designer) and the passed text.
        /// </summary>
        private void SetTaskToPassed(PictureBox taskIcon, Label taskLabel, string taskPassedText, ProgressBar taskProgress)
        {
            if (taskProgress != null)
            {
                taskProgress.Visible = false;
            }
            else
            {
                Cursor = Cursors.Default;
            }
            System.Threading.Thread.Sleep(100);
            taskIcon.Image = imageList1.Images[0];
            taskIcon.Refresh();
            taskLabel.Text = taskPassedText;
            taskLabel.Refresh();
        }

        /// <summary>
        /// Every failure sets stopProcess, which ends the current Start run. canGoNext picks image
        /// 1 (keyed "warning.png") when true, or image 2 (keyed "error.png") plus hasError when
        /// false. The label turns bold, any links passed in become visible, and a message box
        /// explains what to do next.
        /// </summary>
        private void SetTaskToFailed(PictureBox taskIcon, Label taskLabel, string taskFailedText, ProgressBar taskProgress, LinkLabel linkViewReport, LinkLabel linkTryAgain)
        {
            stopProcess = true;
            if (taskProgress != null)
            {
                taskProgress.Visible = false;
            }
            else
            {
                Cursor = Cursors.Default;
            }
            System.Threading.Thread.Sleep(100);
            if (canGoNext)
            {
                taskIcon.Image = imageList1.Images[1];
            }
            else
            {
                hasError = true;
                taskIcon.Image = imageList1.Images[2];
                
            }
            taskIcon.Refresh();
            taskLabel.Font = new Font(taskLabel.Font, FontStyle.Bold);
            taskLabel.Text = taskFailedText;
            taskLabel.Refresh();

            bool hasViewResultsLink = false;
            if ( linkViewReport != null)
            {
                hasViewResultsLink = true;
                linkViewReport.Visible = true;
            }
            bool tryAgainLinkVisible = false;
            if ( linkTryAgain != null )
            {
                tryAgainLinkVisible = true;
                linkTryAgain.Visible = true;
            }
            ShowTaskFailedMessage(taskFailedText, tryAgainLinkVisible, hasViewResultsLink);
        }

        /// <summary>
        /// Builds a message whose parts depend on the links shown, canGoNext and hasError. For
        /// example, a backup failure with canGoNext false in fiscal year N gives "Backup could not
        /// be created: Click the View Results link for details.", a blank line, "You need to
        /// resolve this condition before archiving fiscal year N.", a blank line, "Click the Try
        /// Again link to repeat this task." and then "Click Resume Preparation to continue with
        /// remaining validation."
        /// </summary>
        private void ShowTaskFailedMessage(string failureMessage, bool canTryAgain, bool hasViewResultsLink)
        {
            string viewResults = string.Empty;
            string continueArchiving = string.Empty;
            string clickResume = string.Empty;
            string tryAgain = string.Empty;
            int fiscalYear = wizard.fiscalYearToArchive;

            if (hasViewResultsLink)
            {
                viewResults = "Click the View Results link for details."; 
            }

            if (canGoNext)
            {
                continueArchiving = "We strongly recommend that you resolve this condition before continuing with archiving fiscal year " + fiscalYear.ToString() + "."; 
            }
            else
            {
                continueArchiving = "You need to resolve this condition before archiving fiscal year " + fiscalYear.ToString() + ".";
            }

            if (canTryAgain)
            {
                tryAgain = "Click the Try Again link to repeat this task.";
            }
            else
            {
                tryAgain = "Click the Help button for information on resolving this issue.";
            }

            // hasError picks the closing sentence. By this point a blocking failure has already
            // set it in SetTaskToFailed.
            if ( this.hasError )
            {
                clickResume = "Click Resume Preparation to continue with remaining validation.";
            }
            else
            {
                clickResume = "Click Resume Preparation to continue archive preparation.";
            }

            MBMessageBox.mbMsgBox(failureMessage + ": " + viewResults + "\r\n\r\n" + continueArchiving +"\r\n\r\n" + tryAgain + "\r\n" + clickResume);
        }

        #endregion Private methods

        #region events

        /// <summary>
        /// When Start button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnStart_Click(object sender, EventArgs e)
        {
            // Clears the halt flag and locks Start, the links and every wizard button until the
            // run ends.
            stopProcess = false;
            btnStart.Enabled = false;
            EnableLinkLabels(false);   
            SetWizardButtons(WizardButtons.None);

            // A task runs only while its label shows its not-run text, so a task that already
            // passed or failed is skipped on Resume. For example, if maintenance passed and the
            // ledger audit failed, the next click skips both and starts the inventory audit.
            if (lblRunMaintenance.Text == RUNMAINTENANCE_NOTRUN)
            {
                await RunMaintenanceTask();
                // The short sleep and DoEvents between tasks let the finished row repaint before
                // the next task begins.
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }

            // stopProcess, set by any failure in the task just run, ends the run here.
            if (stopProcess == false)
            {
                if (lblAuditLedger.Text == AUDITLEDGER_NOTRUN)
                {
                    await RunAuditLedgerTask();
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }

            if (stopProcess == false)
            {
                // The inventory audit is skipped when the company has no inventory;
                // SetTaskRowPlacement has already hidden that row.
                if (wizard.hasInventory)
                {
                    if (lblAuditInventory.Text == AUDITINVENTORY_NOTRUN)
                    {
                        await RunAuditInventoryTask();
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }

            if (stopProcess == false)
            {
                if (lblCreateBackup.Text == CREATEBACKUP_NOTRUN)
                {
                    await RunCreateBackupTask();
                    // Marks the page complete once the backup has been run, even when the backup
                    // failed.
                    isPageComplete = true;
                }
            }

            EnableLinkLabels(true);
            if ( isPageComplete )
            {
                btnStart.Enabled = false;
            }
            else
            {
                // Any run that halts before the backup relabels Start so the next click resumes
                // with the tasks still unrun.
                btnStart.Text = "Resume Preparation";
                btnStart.Enabled = true;
            }

            // Next is offered only when every task has been reached and no blocking failure
            // remains.
            if (isPageComplete && !hasError)
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
            }
            else
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
        }

        #region Link Label Related

        /// <summary>
        /// Toggles Enabled only; visibility is left to the task methods. Without inventory, the
        /// inventory link is not touched.
        /// </summary>
        private void EnableLinkLabels(bool enablement)
        {
            linkViewAuditLedgerResults.Enabled = enablement;
            if (wizard.hasInventory)
            {
                linkViewAuditInventoryResults.Enabled = enablement;
            }
            linkViewCreateBackupResults.Enabled = enablement;
            linkCreateBackupTryAgain.Enabled = enablement;
        }

        private bool CreateBackup()
        {
            List<string> errorMessages = new List<string>();

            // Backup company database to temporary file.
            string defaultBackup = Path.Combine(DatabaseManager.DefaultBackupLocation, "_ArchivedCompanies");

            wizard.backupFile = DatabaseConnection.singleton.Database.BackupDataAndAttachments(defaultBackup, errorMessages, true, false);

            // Any reported error counts as failure, and only the first message is kept for View
            // Results.
            if (errorMessages.Count > 0)
            {
                messageForCreateBackupFailure = "Unable to create the backup.\n\n" + errorMessages[0];
                return false;
            }
            return true;
        }

        /// <summary>
        /// Change link to bold when mouse enters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabel_MouseEnter(object sender, EventArgs e)
        {
            // All four links share this handler, and the sender is cast directly, so only
            // LinkLabels may be wired to it.
            LinkLabel link = (LinkLabel)sender;
            link.Font = new Font(link.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Change link back to regular when mouse leaves
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabel_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel link = (LinkLabel)sender;
            link.Font = new Font(link.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Display an error log in a scrollable window
        /// </summary>
        /// <param name="logFile">Full path filename</param>        
        /// <param name="reportTitle">Title to show in report before error listing</param>        
        private void showAuditReport(string logFile, string reportTitle)
        {
            try
            {
                // The report is the title, a blank line, a header, another blank line, and then
                // every line of the log in order. Any failure, such as an unreadable or missing
                // file, is logged, and the user is given the file path to open by hand.
                StringBuilder message = new StringBuilder();
                message.AppendLine(reportTitle);
                message.AppendLine();
                message.AppendLine("The following errors were encountered in the audit:");
                message.AppendLine();
                using (GenReader gr = new GenReader(logFile))
                {
                    string line = string.Empty;
                    while ((line = gr.ReadLine()) != null)
                    {
                        message.AppendLine(line);
                    }
                }
                using (ScrollableMessage ldgMessage = new ScrollableMessage(Main.ProgramTitle, DatabaseConnection.singleton.Database, (double)UIManagement.DpiFactor))
                {
                    ldgMessage.UseColumnarFormat = true;
                    ldgMessage.Show(message.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox("Unable to open the audit report. You can view the report by opening the file '" + logFile + "' in Notepad or WordPad.");
            }
        }
        
        private void linkViewAuditLedgerResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            showAuditReport(ledgerAuditLogFile, "Ledger Audit Report");
        }

        private void linkViewAuditInventoryResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A configuration message takes priority over the log, because the audit never ran and
            // no log was written.
            if ( string.IsNullOrEmpty( messageForInventoryAudit ) == false )
            {
                // we have a specific message (this is NOT an audit error, but rather some config issue)
                MBMessageBox.mbMsgBox(messageForInventoryAudit);
            }
            else
            {
                showAuditReport(inventoryAuditLogFile, "Inventory Audit Report");
            }
        }

        private void linkViewCreateBackupResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the stored backup failure text, which stays empty until a backup has failed.
            MBMessageBox.mbMsgBox(messageForCreateBackupFailure);
        }

        private async void linkCreateBackupTryAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Repeats only the backup task, outside btnStart_Click, using the same
            // lock-then-restore pattern for Start, the links and the wizard buttons.
            btnStart.Enabled = false;
            EnableLinkLabels(false);
            SetWizardButtons(WizardButtons.None);
            // The error flag is reset from the earlier tasks before the retry, so a successful
            // backup leaves Next available only if no earlier task failed. A new failure sets the flag again.
            this.hasError = lblRunMaintenance.Text == RUNMAINTENANCE_FAILED || lblAuditLedger.Text == AUDITLEDGER_FAILED;
            // isPageComplete is not changed here. The Start run that reached the backup already
            // set it, so Start stays disabled afterwards.
            await RunCreateBackupTask();

            EnableLinkLabels(true);

            if (isPageComplete)
            {
                btnStart.Enabled = false;
            }
            else
            {
                btnStart.Enabled = true;
            }

            if (isPageComplete && !hasError)
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
            }
            else
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help);

            }
        }



        #endregion Link Label Related

        #endregion events

    }
}
