using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

using ZalriRix.DB;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.WizardBase;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using NorveTor.Database;

namespace ZalriRix.MasterBuilder.Forms.GL.FiscalYearArchiveWizard
{
    [DefaultEvent("SetActive")]
    public partial class Preparation_Page : WizardBasePage
    {
        
        #region Constructors, etc.
        public Preparation_Page()
        {
            InitializeComponent();
        }

        private void Preparation_Load(object sender, EventArgs e)
        {
            // Get reference to parent wizard form
            wizard = (ArchiveFiscalYear)this.ParentForm;

            // Need to do some display initialization here (instead of the designer)
            // because we need to account for non-standard text for some labels

            // Reset all task label texts to the NotRun values
            lblUnprintedChecks.Text = UNPRINTEDCHECKS_NOTRUN;
            // The Canadian edition spells the word "cheques"; btnStart_Click checks this spelling
            // too.
            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada) { lblUnprintedChecks.Text = lblUnprintedChecks.Text.Replace("checks", "cheques"); }
            lblRebuildIndexes.Text = REBUILDINDEXES_NOTRUN;
            lblAuditLedger.Text = AUDITLEDGER_NOTRUN;
            lblAuditInventory.Text = AUDITINVENTORY_NOTRUN;
            lblCreateBackup.Text = CREATEBACKUP_NOTRUN;

            // Need to make the icons prettier if running at a high DPI than 96
            AdjustmentForDpiSetting();

            // Need to show/hide the inventory audit task whether or not inventory is installed
            SetTaskRowPlacement();
        }

        private void Preparation_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Enable/disable start button based on whether the page is complete
            btnStart.Enabled = !isPageComplete;

            // Enable/disable the Next button etc. based on whether the page is complete (and error-free)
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

            // Set the default button for the page
            btnStart.Focus();

        }

        private void Preparation_Page_WizardNext(object sender, WizardBasePageEventArgs e)
        {
            // Allow next page unless the cannotGoNext flag has been set by a task function
            if (hasError)
            {
                MBMessageBox.mbMsgBox("You MUST correct the issues reported on this page with red Xs before continuing!");
                e.Cancel = true;
                return;
            }
            
            // Unprinted checks and an inventory that does not audit are warnings only; they do not
            // block Next the way hasError does.
            if (hasUnprintedChecksWarning || wizard.hasInventoryErrorsWarning)
            {
                // The warning prompt is shown only once per wizard run; after that, Next goes
                // through without asking again.
                if (!wizard.hasPreparationPageShownWarningOnNext)
                {
                    wizard.hasPreparationPageShownWarningOnNext = true;

                    int returnValue = MBMessageBox.mbMsgBox("It is recommended that you correct the warning issues reported on this page before continuing!" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Are you sure you want to continue?", 4 + 256);

                    // A return of 7 from this prompt keeps the user on the page.
                    if (returnValue == 7)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void Preparation_WizardCancel(object sender, CancelEventArgs e)
        {
            // Prompt the user for confirmation if they really   want to cancel the wizard...
            // (don't prompt if there is an error, since there is nothing else for them to do except cancel)

            if (hasError == false && MBMessageBox.mbMsgBox("Are you sure you want to cancel the wizard?", 4) == MBMessageBox.mbNo)
            {
                e.Cancel = true;
            }
        }
        #endregion


        #region Local methods

        private const string REBUILDINDEXES_NOTRUN = "Rebuild indexes";
        private const string REBUILDINDEXES_RUNNING = "Rebuilding indexes";
        private const string REBUILDINDEXES_PASSED = "Indexes rebuilt";
        private const string REBUILDINDEXES_FAILED = "Indexes could not be rebuilt";
        private const string UNPRINTEDCHECKS_NOTRUN = "Search for unprinted checks";
        private const string UNPRINTEDCHECKS_RUNNING = "Searching for unprinted checks";
        private const string UNPRINTEDCHECKS_PASSED = "All checks have been printed";
        private const string UNPRINTEDCHECKS_FAILED = "Unprinted checks found";
        private const string AUDITLEDGER_NOTRUN = "Audit ledger activity";
        private const string AUDITLEDGER_RUNNING = "Auditing ledger";
        private const string AUDITLEDGER_PASSED = "Ledger audited";
        private const string AUDITLEDGER_FAILED = "Ledger does not audit";
        private const string AUDITINVENTORY_NOTRUN = "Audit inventory activity";
        private const string AUDITINVENTORY_RUNNING = "Auditing inventory";
        private const string AUDITINVENTORY_PASSED = "Inventory audited";
        private const string AUDITINVENTORY_FAILED = "Inventory does not audit";
        private const string CREATEBACKUP_NOTRUN = "Create temporary backup";
        private const string CREATEBACKUP_RUNNING = "Creating temporary backup";
        private const string CREATEBACKUP_PASSED = "Temporary backup created";
        private const string CREATEBACKUP_FAILED = "Backup could not be created";

        private bool hasUnprintedChecksWarning = false;
        private bool hasError = false;
        private bool stopProcess = false;
        private bool canGoNext = true;
        private bool isPageComplete = false;
        private ArchiveFiscalYear wizard;
        private string gridFormQueryForUnprintedChecks = String.Empty;
        private string gridFormTitleForUnprintedChecks = String.Empty;
        private string ledgerAuditLogFile = String.Empty;
        private string messageForInventoryAudit = String.Empty;
        private string inventoryAuditLogFile = String.Empty;
        private string messageForCreateBackupFailure = String.Empty;

        // Adjusts the status icon placement for high-resolution display settings
        private void AdjustmentForDpiSetting()
        {
            if (GlobalConstants.dpiFactor != 1)
            {
                // The icon is moved down by half of the height lost to scaling. With dpiFactor 1.5
                // and a height of 24, 24 / 1.5 = 16, so the top moves down (24 - 16) / 2 = 4
                // pixels.
                picRebuildIndexes.Top = picRebuildIndexes.Top + ((int)(picRebuildIndexes.Height - (picRebuildIndexes.Height / GlobalConstants.dpiFactor)) / 2);
                picUnprintedChecks.Top = picUnprintedChecks.Top + ((int)(picUnprintedChecks.Height - (picUnprintedChecks.Height / GlobalConstants.dpiFactor)) / 2);
                picAuditLedger.Top = picAuditLedger.Top + ((int)(picAuditLedger.Height - (picAuditLedger.Height / GlobalConstants.dpiFactor)) / 2);
                picAuditInventory.Top = picAuditInventory.Top + ((int)(picAuditInventory.Height - (picAuditInventory.Height / GlobalConstants.dpiFactor)) / 2);
                picCreateBackup.Top = picCreateBackup.Top + ((int)(picCreateBackup.Height - (picCreateBackup.Height / GlobalConstants.dpiFactor)) / 2);
            }
        }

        // Sets the placement of the request status lines: 5-status rows for inventory, else 4
        private void SetTaskRowPlacement()
        {
            // The distance between the inventory and backup rows is one row height: 175 - 140 = 35
            // in the designer layout.
            int rowAdjustmentHeight = lblCreateBackup.Top - lblAuditInventory.Top;
            if (wizard.hasInventory == false)
            {
                picAuditInventory.Visible = false;
                lblAuditInventory.Visible = false;
                pbarAuditInventory.Visible = false;
                linkViewAuditInventoryResults.Visible = false;

                // Without inventory, the backup row moves up into the hidden inventory row so no
                // gap is left.
                picCreateBackup.Top -= rowAdjustmentHeight;
                lblCreateBackup.Top -= rowAdjustmentHeight;
                pbarCreateBackup.Top -= rowAdjustmentHeight;
                linkViewCreateBackupResults.Top -= rowAdjustmentHeight;
                linkCreateBackupTryAgain.Top -= rowAdjustmentHeight;
            }
        }

        private void RunRebuildIndexesTask()
        {
            bool rebuildIndexOutcome = false;

            SetTaskToRunning(picRebuildIndexes, lblRebuildIndexes, REBUILDINDEXES_RUNNING, pbarRebuildIndexes, null, null);

            // We just clear out all databases rather than try to get a count and see whether it was zero!
            // (The result wouldn't reliably tell us whether databases were currently being indexed.)
            CBFunctions.Dbs_Cls_All();

            // The company's indexes are rebuilt by its SQL Server maintenance procedure, as 019's
            // archive wizard runs it; the procedure skips a company that other users have open.
            try
            {
                DatabaseConnection.singleton.Database.RunDatabaseMaintenance();
                rebuildIndexOutcome = true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            
            if (rebuildIndexOutcome == true)
            {
                SetTaskToPassed(picRebuildIndexes, lblRebuildIndexes, REBUILDINDEXES_PASSED, pbarRebuildIndexes);
            }
            else
            {
                // Indexing is so basic to everything else that we shouldn't let them go next
                canGoNext = false;
                SetTaskToFailed(picRebuildIndexes, lblRebuildIndexes, REBUILDINDEXES_FAILED, pbarRebuildIndexes, null, null);
            }
        }

        private void RunUnprintedChecksTask()
        {
            bool unprintedChecksFound = false;
            decimal lowCashRange = 0, highCashRange = 0;

            string taskRunningText = UNPRINTEDCHECKS_RUNNING;
            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada) { taskRunningText = taskRunningText.Replace("checks", "cheques"); }
            SetTaskToRunning(picUnprintedChecks, lblUnprintedChecks, taskRunningText, null, linkViewUnprintedChecksReport, linkUnprintedChecksTryAgain);

            // Find out the cash account range
            string workString = "lowcsh,hghcsh";
            string valString = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgrset", workString);
            if (valString.Length > 0)
            {
                lowCashRange = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref valString, "\t"));
                highCashRange = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref valString, "\t"));
            }

            // Find search for unprinted checks
            int postedYear = wizard.fiscalYearToArchive;
            string workFields = "lgrtrn.recnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgrtrn.chkamt";
            // The search covers checks with status below 3, posted in or before the year being
            // archived, whose number matches the padded "0000" value, with a credit to an account
            // inside the cash range read above. If the cash range was not found, both ends stay 0
            // and only account 0 falls in range. The query text is kept so the View Results link
            // can rerun it in the grid.
            string queryString = "Select" + workFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.status < 3 and lgrtrn.postyr <= " + postedYear.ToString() + " and UCase$(lgrtrn.trnnum) = '" + MBString.Str_Pad_Wrd("0000", 15) + " ' and lgtnln.crdamt <> 0 and (lgtnln.lgract >= " + lowCashRange.ToString() + " and lgtnln.lgract <= " + highCashRange.ToString() + ") order by lgrtrn.recnum";
            string[] datFldNme = new string[6];
            string[] opnFldNme = new string[3];
            int[] opnFldTyp = new int[3];
            int dbsArrayNumb = 0, recnum = 0;

            // Open a global recordset
            int foundRecnum = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, queryString, datFldNme, ref workFields, ref dbsArrayNumb, ref opnFldTyp, ref opnFldNme, ref recnum);
            if (foundRecnum != 0)
            {
                unprintedChecksFound = true;

                gridFormQueryForUnprintedChecks = queryString;
                string checkLabel = "Checks";
                if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada) { checkLabel = "Cheques"; }
                gridFormTitleForUnprintedChecks = "Unprinted " + checkLabel;
            }

            // Close the recordset
            foundRecnum = CBFunctions.Dbs_Cls_Qry(ref dbsArrayNumb, opnFldNme);

            if (unprintedChecksFound == false)
            {
                hasUnprintedChecksWarning = false;

                string taskPassedText = UNPRINTEDCHECKS_PASSED;
                if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada) { taskPassedText = taskPassedText.Replace("checks", "cheques"); }
                SetTaskToPassed(picUnprintedChecks, lblUnprintedChecks, taskPassedText, null);
            }
            else
            {
                // We should let them go next
                canGoNext = true;
                hasUnprintedChecksWarning = true;

                // Show the task failed status with appropriate links
                string taskFailedText = UNPRINTEDCHECKS_FAILED;
                if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada) { taskFailedText = taskFailedText.Replace("checks", "cheques"); }
                SetTaskToFailed(picUnprintedChecks, lblUnprintedChecks, taskFailedText, null, linkViewUnprintedChecksReport, linkUnprintedChecksTryAgain);
            }
        }

        private void RunAuditLedgerTask()
        {
            int auditReturnedValue = 0;

            SetTaskToRunning(picAuditLedger, lblAuditLedger, AUDITLEDGER_RUNNING, pbarAuditLedger, linkViewAuditLedgerResults, null);

            // Prevent posting updates since we have not taken backup yet
            // as well as blocking access to the backup process
            Control canQuitW = new Control();
            Control cmnOpenW = new Control();
            GlobalConstants.StpAud = 0;
            GlobalConstants.UsrSpr = -1;

            // The first audit runs with UsrSpr at -1 and StpAud cleared; UsrSpr is restored to 0
            // before the logged run, whose return value alone decides pass or fail.
            LedgerProcessor.Lgr_Aud_Bks(ref canQuitW, ref cmnOpenW);

            GlobalConstants.UsrSpr = 0;

            // Perform report - display the grid report
            bool makeLogFile = true;
            auditReturnedValue = LedgerProcessor.Lgr_Aud_Bks(ref canQuitW, ref cmnOpenW, makeLogFile, out ledgerAuditLogFile);

            // Zero means the ledger audits; any other value blocks moving on.
            if (auditReturnedValue == 0)
            {
                SetTaskToPassed(picAuditLedger, lblAuditLedger, AUDITLEDGER_PASSED, pbarAuditLedger);
            }
            else
            {
                // We don't let them go next until audit rolls in balance
                canGoNext = false;
                SetTaskToFailed(picAuditLedger, lblAuditLedger, AUDITLEDGER_FAILED, pbarAuditLedger, linkViewAuditLedgerResults, null);
            }
        }

        private void RunAuditInventoryTask()
        {
            int auditReturnedValue = 0;

            SetTaskToRunning(picAuditInventory, lblAuditInventory, AUDITINVENTORY_RUNNING, pbarAuditInventory, linkViewAuditInventoryResults, null);

            // Verify required account data first
            int invMethodIndex = 0;
            string invAuditAccountString = String.Empty;

            invMethodIndex = LedgerProcessor.Lgr_Inv_Method(ref invAuditAccountString);
            // Without an offset account, the audit is not run: the result is forced to -1 and the
            // message is kept so View Results shows it instead of a log.
            if (MBString.Str_Num_Val(invAuditAccountString) == 0)
            {
                auditReturnedValue = -1;
                messageForInventoryAudit = "Unable to audit inventory: There is no account specified for the inventory offset account. Solution: Add Offset Account on the Inventory tab in option 1-8.";
            }
            else
            {
                // Clear breaks
                GlobalConstants.StpAud = 0;

                // Inv_Audit needs the historical inventory tables, which may not have been recreated from a backup yet:
                RepairHistoricalAverageCostTable();

                // Perform report - display the grid report
                Label bldMsgW = new Label();
                Label cRptW = new Label();
                ProgressBar pbrWorkW = new ProgressBar();
                bool makeLogFile = true;
                bool userIsSuperviser = false;
                auditReturnedValue = InventoryProcessor.Inv_Audit(invMethodIndex, invAuditAccountString, pbrWorkW, bldMsgW, cRptW, makeLogFile, userIsSuperviser, out inventoryAuditLogFile, true, false);
                // The log file is added to the wizard's killFiles list.
                wizard.killFiles.Add(inventoryAuditLogFile);
            }

            if (auditReturnedValue == 0)
            {
                wizard.hasInventoryErrorsWarning = false;
                SetTaskToPassed(picAuditInventory, lblAuditInventory, AUDITINVENTORY_PASSED, pbarAuditInventory);
            }
            else
            {
                // We let them go next, but warn them that the inventory does not audit
                canGoNext = true;
                wizard.hasInventoryErrorsWarning = true;
                SetTaskToFailed(picAuditInventory, lblAuditInventory, AUDITINVENTORY_FAILED, pbarAuditInventory, linkViewAuditInventoryResults, null);
            }
        }

        private void RunCreateBackupTask()
        {
            bool createBackupOutcome = false;

            SetTaskToRunning(picCreateBackup, lblCreateBackup, CREATEBACKUP_RUNNING, pbarCreateBackup, linkViewCreateBackupResults, linkCreateBackupTryAgain);

            // We just clear out all databases rather than try to get a count and see whether it was zero!
            CBFunctions.Dbs_Cls_All();

            // Make sure backup folder exists with a unique name
            wizard.backupFolder = SetBackupFolderPath();
            
            // Perform the filecopy operation
            createBackupOutcome = CreateBackup(wizard.backupFolder, pbarCreateBackup);
            if (createBackupOutcome == true)
            {
                SetTaskToPassed(picCreateBackup, lblCreateBackup, CREATEBACKUP_PASSED, pbarCreateBackup);
            }
            else
            {
                // We must have a backup if we are to run the archive wizard
                canGoNext = false;
                SetTaskToFailed(picCreateBackup, lblCreateBackup, CREATEBACKUP_FAILED, pbarCreateBackup, linkViewCreateBackupResults, linkCreateBackupTryAgain);
            }
        }

        private void SetTaskToRunning(PictureBox taskIcon, Label taskLabel, string taskRunningText, ProgressBar taskProgress, LinkLabel linkViewReport, LinkLabel linkTryAgain)
        {
            taskLabel.Enabled = true;
            taskLabel.Text = taskRunningText;
            taskLabel.Font = new Font(taskLabel.Font, FontStyle.Regular);
            taskLabel.Refresh();
            taskIcon.Image = null;
            taskIcon.Refresh();
            if (linkViewReport != null) { linkViewReport.Visible = false; }
            if (linkTryAgain != null) { linkTryAgain.Visible = false; }
            // Tasks without a progress bar show a wait cursor instead; SetTaskToPassed and
            // SetTaskToFailed undo whichever was used.
            if (taskProgress != null) { taskProgress.Visible = true; } else { this.Cursor = Cursors.WaitCursor; }
        }
       
        private void SetTaskToPassed(PictureBox taskIcon, Label taskLabel, string taskPassedText, ProgressBar taskProgress)
        {
            if (taskProgress != null) { taskProgress.Visible = false; } else { this.Cursor = Cursors.Default; }
            // The short pause lets the progress bar disappear on screen before the status icon
            // appears.
            System.Threading.Thread.Sleep(100);
            // Image 0 is the check mark, 1 the warning and 2 the stop sign, matching the image
            // list order.
            taskIcon.Image = imageList1.Images[0]; //checkmark
            taskIcon.Refresh();
            taskLabel.Text = taskPassedText;
            taskLabel.Refresh();
        }
        
        private void SetTaskToFailed(PictureBox taskIcon, Label taskLabel, string taskFailedText,  ProgressBar taskProgress, LinkLabel linkViewReport, LinkLabel linkTryAgain)
        {
            // Set stopProcess to true since we are stopping immediately
            stopProcess = true;
            if (taskProgress != null) { taskProgress.Visible = false; } else { this.Cursor = Cursors.Default; }
            System.Threading.Thread.Sleep(100);
            // canGoNext must be set by the caller before this runs: false marks a blocking failure
            // with the stop icon and sets hasError, true marks a warning. The same flag also
            // chooses the wording in ShowTaskFailedMessage.
            if (canGoNext == true)
            {
                taskIcon.Image = imageList1.Images[1]; //warning
            }
            else
            {
                hasError = true;
                taskIcon.Image = imageList1.Images[2]; //stop sign
            }
            taskIcon.Refresh();
            taskLabel.Font = new Font(taskLabel.Font, FontStyle.Bold);
            taskLabel.Text = taskFailedText;
            taskLabel.Refresh();

            // Show the view results link if a GridForm will show a report about the task outcome
            bool showHelpForViewResults = false;
            if (linkViewReport != null) { showHelpForViewResults = true; linkViewReport.Visible = true; }

            // Show the try again link if the task can be repeated
            bool showHelpForTryAgain = false;
            if (linkTryAgain != null) { showHelpForTryAgain = true; linkTryAgain.Visible = true; }

            ShowTaskFailedMessage(taskFailedText, showHelpForTryAgain, showHelpForViewResults);
        }
        
        private void ShowTaskFailedMessage(string failureMessage, bool canTryAgain, bool hasViewResultsLink)
        {
            string viewResultsExtra = String.Empty;
            string exitRecommendation = String.Empty;
            string resumeRecommendation = String.Empty;
            string tryAgainText = String.Empty;

            if (hasViewResultsLink == true)
            {
                viewResultsExtra = "Click the View Results link for details."; 
            }
            if (canGoNext == true)
            {
                exitRecommendation = "We strongly recommend that you resolve this condition before continuing with archiving fiscal year " + wizard.fiscalYearToArchive.ToString() + ".";   
            }
            else
            {
                exitRecommendation = "You must resolve this condition before archiving fiscal year " + wizard.fiscalYearToArchive.ToString() + ".";   
            }
            if (canTryAgain == true)
            {
                tryAgainText = "Click the Try Again link to repeat this task.";   
            }
            else
            {
                tryAgainText = "Click the Help button for information on resolving this issue.";   
            }
            if (hasError == true)
            {
                // After an error, Resume Preparation only continues the remaining checks; Next
                // stays disabled.
                resumeRecommendation = "Click Resume Preparation to continue with remaining validation.";   
            }
            else
            {
                resumeRecommendation = "Click Resume Preparation to continue archive preparation.";   
            }
            MBMessageBox.mbMsgBox(failureMessage + ": " + viewResultsExtra + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + exitRecommendation + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + tryAgainText + GlobalConstants.CrtLnf + resumeRecommendation);    
        }
        
        // Only run when "Start Validation" clicked
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            stopProcess = false;
            btnStart.Enabled = false;
            EnableLinkLabels(false);
            SetWizardButtons(WizardButtons.None);
            
            // Rebuild indexes
            if (lblRebuildIndexes.Text == REBUILDINDEXES_NOTRUN)
            {
                RunRebuildIndexesTask();
                // The pause and DoEvents let the page repaint between tasks, since all tasks run
                // on the UI thread.
                System.Threading.Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }

            if (stopProcess == false)
            {
                // Check for unprinted checks (which may not be archived),
                // but only if user hasn't asked to quit
                if (lblUnprintedChecks.Text == UNPRINTEDCHECKS_NOTRUN || lblUnprintedChecks.Text == "Search for unprinted cheques")
                {
                    RunUnprintedChecksTask();
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            
            // Run first audit (before backup, so we know the charts are balanced at the time of the backup,
            // but only if user hasn't asked to quit
            if (stopProcess == false)
            {
                if (lblAuditLedger.Text == AUDITLEDGER_NOTRUN)
                {
                    RunAuditLedgerTask();
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            if (stopProcess == false)
            {
                // Run inventory audit (before backup, so we know the charts are balanced at the time of the backup
                // but only if user hasn't asked to quit
                if (wizard.hasInventory == true)
                {
                    if (lblAuditInventory.Text == AUDITINVENTORY_NOTRUN)
                    {
                        RunAuditInventoryTask();
                        System.Threading.Thread.Sleep(100);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }

            if (stopProcess == false)
            {
                // Create backup, but only if user hasn't asked to quit
                if (lblCreateBackup.Text == CREATEBACKUP_NOTRUN)
                {
                    RunCreateBackupTask();
                    // The page counts as complete once the backup task has run, whether it passed
                    // or not; a failed backup still blocks Next through hasError.
                    isPageComplete = true;
                }
            }
            
            EnableLinkLabels(true);
            // Make sure buttons are as appropriate based on whether this page is complete
            if (isPageComplete == false) { btnStart.Text = "Resume Preparation"; }
            if (isPageComplete == true) { btnStart.Enabled = false; } else { btnStart.Enabled = true; }
            // Next is offered only when every task has run and none failed with a blocking error.
            if (isPageComplete == true && hasError == false) { SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help); } else { SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help); }
        }
        
        private void btnStop_Click(object sender, System.EventArgs e)
        {
        }

        private void EnableLinkLabels(bool enablement)
        {
            linkViewUnprintedChecksReport.Enabled = enablement;
            linkViewAuditLedgerResults.Enabled = enablement;
            // The inventory link is left alone when its row is hidden.
            if (wizard.hasInventory == true) { linkViewAuditInventoryResults.Enabled = enablement; }
            linkViewCreateBackupResults.Enabled = enablement;
            linkUnprintedChecksTryAgain.Enabled = enablement;
            linkCreateBackupTryAgain.Enabled = enablement;
        }

        private string SetBackupFolderPath()
        {
            string backupFolderPath;
            string backupParentFolder = PathHelper.CommonApplicationDataFolder.TrimEnd('\\');

            // Make sure the Backups folder exists
            if (Directory.Exists(backupParentFolder) == false)
            {
                Directory.CreateDirectory(backupParentFolder);
            }
            
            // Create a unique name based on the company name (which we will truncate to a reasonable length)
            string companyFolderName = DatabaseConnection.singleton.Database.Name;
            // The company folder name is cut to at most 40 characters before it becomes part of
            // the backup folder name.
            companyFolderName = companyFolderName.Substring(0, Math.Min(companyFolderName.Length, 40));
            backupFolderPath = FileIO.Combine(backupParentFolder, "Backup of " + companyFolderName);
            int uniqueNumber = 0;
            // The folder name gets a growing number until it is unused: if "Backup of X" exists,
            // try "Backup of X1"; if that exists, strip the 1 and try "Backup of X2".
            while (Directory.Exists(backupFolderPath))
            {
                string currentUniqueNumber = uniqueNumber.ToString();
                if (backupFolderPath.EndsWith(currentUniqueNumber))
                {
                    // Erase the uniqueNumber if we've already added it
                    backupFolderPath = backupFolderPath.Remove(backupFolderPath.Length - (currentUniqueNumber.Length));
                }
                uniqueNumber++;
                backupFolderPath = backupFolderPath + uniqueNumber; 
            }
            return backupFolderPath;
        }

        private bool CreateBackup(String backupDirName, ProgressBar taskProgress)
        {
            taskProgress.Value = 0;
            taskProgress.Refresh();

            // The company is backed up from SQL Server, with its attachments, into a zip in the
            // backup folder, as 019's archive wizard makes its backup; the Archive page restores
            // the archive company from it.
            List<string> errorMessages = new List<string>();
            wizard.backupFile = DatabaseConnection.singleton.Database.BackupDataAndAttachments(backupDirName, errorMessages, true, false);
            taskProgress.Value = taskProgress.Maximum;
            taskProgress.Refresh();

            // On any failure the message is kept for the View Results link.
            if (errorMessages.Count > 0)
            {
                messageForCreateBackupFailure = "Unable to create the temporary backup. " + errorMessages[0];
                return false;
            }

            return true;
        }

        private void linkLabel_MouseEnter(object sender, EventArgs e)
        {
            // Highlight the link label since it's clickable
            LinkLabel currentLabel = (LinkLabel) sender;
            currentLabel.Font = new Font(currentLabel.Font, FontStyle.Bold);
        }

        private void linkLabel_MouseLeave(object sender, EventArgs e)
        {
            // Remove the highlight from the link label since it won't be clicked
            LinkLabel currentLabel = (LinkLabel)sender;
            currentLabel.Font = new Font(currentLabel.Font, FontStyle.Regular);
        }

        private void showAuditReport(string logFile, string reportTitle)
        {
            // Translate logFile contents to GlobalConstants.DlgDta and GlobalConstants.GridData
            StringBuilder lineString = new StringBuilder(String.Empty);
            StreamReader logFileContents = new StreamReader(logFile);
            string textLine;
            while (logFileContents.EndOfStream != true)
            {
                textLine = logFileContents.ReadLine();
                // Log lines are joined with carriage returns, the row separator the grid data uses
                // here.
                lineString.Append(textLine + "\r");
            }
            logFileContents.Close();
            logFileContents.Dispose();

            // Show report in grid form
            GlobalConstants.DlgTtl = reportTitle;
            GlobalConstants.DlgDta = lineString.ToString();
            GlobalConstants.DlgTxt = String.Empty;
            GlobalConstants.QGrdLog = -1;
            GlobalConstants.DlgFmt = " |<    ";
            var dlg = new GridForm();
            dlg.MyOnLoad(null);

            var gridPrintIntializer = new GridPrintIntializer();
            gridPrintIntializer.Init_GridPrinting(dlg.Grid1);
            GlobalConstants.GridData = gridPrintIntializer.GridData;

            // Mark to hide drilldown button when viewing ledger report
            GlobalConstants.RptMn1 = 0;
            GlobalConstants.RptMn2 = 1;
            GlobalConstants.RptMn3 = 0;
            GlobalConstants.CodeRpt = -1;

            // Note: Can't use ShowDialog here since this would return the user to the finished archive wizard page
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);

            dlg.Close();
            GlobalConstants.QGrdLog = 0;
        }

        private void linkViewUnprintedChecksReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Show report and allow drilldown on grid report
            GlobalConstants.DlgTxt = gridFormQueryForUnprintedChecks;
            GlobalConstants.DlgTtl = gridFormTitleForUnprintedChecks;
            GlobalConstants.DlgEdt = 0;
            GlobalConstants.QGrdDrill = 1;

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }

        private void linkViewAuditLedgerResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            showAuditReport(ledgerAuditLogFile, "Ledger Audit Report");
        }

        private void linkViewAuditInventoryResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A stored message means the audit never ran, so there is no log file to show.
            if (!String.IsNullOrEmpty(messageForInventoryAudit))
            {
                MBMessageBox.mbMsgBox(messageForInventoryAudit);
                return;
            }

            showAuditReport(inventoryAuditLogFile, "Inventory Audit Report");
        }

        private void linkViewCreateBackupResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MBMessageBox.mbMsgBox(messageForCreateBackupFailure);
        }

        private void linkUnprintedChecksTryAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Just execute the task, using visuals as normal...
            btnStart.Enabled = false;
            EnableLinkLabels(false);
            SetWizardButtons(WizardButtons.None);

            // Only the unprinted checks task is repeated; other task states and the page
            // completion flag stay as they were.
            RunUnprintedChecksTask();         

            EnableLinkLabels(true);
            // Make sure buttons are as appropriate based on whether this page is complete
            if (isPageComplete == true) 
            { 
                btnStart.Enabled = false; 
            } 
            else 
            { 
                btnStart.Enabled = true; 
            }
            if (isPageComplete == true && hasError == false) 
            { 
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help); 
            } 
            else 
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help); 
            }
        }

        private void linkCreateBackupTryAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Just execute the task, using visuals as normal...
            btnStart.Enabled = false;
            EnableLinkLabels(false);
            SetWizardButtons(WizardButtons.None);

            // hasError is reset before the retry to reflect only the earlier blocking tasks, so a
            // successful backup can enable Next again; a failed retry sets it again through SetTaskToFailed.
            hasError = (lblRebuildIndexes.Text == REBUILDINDEXES_FAILED || lblAuditLedger.Text == AUDITLEDGER_FAILED);
            RunCreateBackupTask();           

            EnableLinkLabels(true);
            // Make sure buttons are as appropriate based on whether this page is complete
            if (isPageComplete == true) 
            { 
                btnStart.Enabled = false; 
            } 
            else 
            { 
                btnStart.Enabled = true; 
            }
            if (isPageComplete == true && hasError == false) 
            { 
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help); 
            } 
            else 
            { 
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help); 
            }
        }

        // Inventory method needs the history costs to be accurate; we need to find backed-up tables in old data folders
        private void RepairHistoricalAverageCostTable()
        {
            // Get the record count for hiscst in the actual data directory
            int recordCount = CBFunctions.Dbs_Rcd_Cnt(GlobalConstants.DtaPth, "hiscst");

            // Old tables are copied back only when the current hiscst table is empty and the old
            // copy has records; both the .cdx and .dbf files are overwritten.
            if (recordCount == 0)
            {
                // Get the old (prior to DataBoost) path
                string archiveSubDirectory = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "cmpany", "archiv");
                if (archiveSubDirectory.Length > 0)
                {
                    string oldHistoryCostsDirectoryPath = System.IO.Path.Combine(PathHelper.DataRoot, archiveSubDirectory) + "\\";
                    if (FileIO.DirExists(System.IO.Path.Combine(PathHelper.DataRoot, oldHistoryCostsDirectoryPath)))
                    {
                        if (FileIO.Exist(System.IO.Path.Combine(oldHistoryCostsDirectoryPath, "hiscst.dbf")))
                        {
                            recordCount = CBFunctions.Dbs_Rcd_Cnt(oldHistoryCostsDirectoryPath, "hiscst");
                            if (recordCount > 0)
                            {
                                // Copy back hiscst
                                FileIO.Fil_Cpy_Fle(System.IO.Path.Combine(oldHistoryCostsDirectoryPath, "hiscst.cdx"), System.IO.Path.Combine(GlobalConstants.DtaPth,"hiscst.cdx"), true); 
                                FileIO.Fil_Cpy_Fle(System.IO.Path.Combine(oldHistoryCostsDirectoryPath, "hiscst.dbf"), System.IO.Path.Combine(GlobalConstants.DtaPth, "hiscst.dbf"), true); 
                            }
                        }
                    }                
                }
            }
        }

        #endregion
    }
}
