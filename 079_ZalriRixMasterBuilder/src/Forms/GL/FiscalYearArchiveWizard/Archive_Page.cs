/*
 * Runs the fiscal-year archive as five steps started by the Start button, each shown through a
 * label, a progress bar, a status icon and, where there is something to report, a View Results
 * link. The two archive steps work on a separate archive database, each in its own transaction.
 * The year removal, maintenance and current-company audit share one transaction on the current
 * company, so a failure in any of them undoes all three. A step's label doubles as its state:
 * while it shows its not-run text, btnStart_Click treats the step as pending, so Try Again resets
 * only the archive labels and calls Start again. SetTaskToFailed sets the stopProcess and hasError
 * flags that every later step and the button setup check, and audit log paths are kept in fields
 * for the View Results links until the wizard moves on or is cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.WizardBase;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL.FiscalYearArchiveWizard
{
    /// <summary>
    /// The wizard's archiving page, as 019's archive wizard does it over SQL Server: the archive
    /// company is restored from the Preparation page's backup and keeps only the fiscal year, the
    /// archive is audited, then the year is removed from the current company, the chosen
    /// maintenance tasks run, and the current company is audited. The current company's changes
    /// are made in one transaction, which is rolled back (and the archive dropped) when a step
    /// fails.
    /// </summary>
    [DefaultEvent("SetActive")]
    public partial class Archive_Page : WizardBasePage
    {
        #region Constants
        /// <summary>
        /// Each step has a not-run, running, passed and failed text. The not-run texts are compared
        /// against the labels to decide which steps still need to run, so they must stay distinct
        /// from the other three texts of their step.
        /// </summary>
        private const string CREATEARCHIVE_NOTRUN = "Create company archive";
        private const string CREATEARCHIVE_RUNNING = "Creating company archive";
        private const string CREATEARCHIVE_PASSED = "Archive company created";
        private const string CREATEARCHIVE_FAILED = "Unable to create archive";
        private const string VERIFYARCHIVE_NOTRUN = "Verify archive";
        private const string VERIFYARCHIVE_RUNNING = "Verifying archive";
        private const string VERIFYARCHIVE_PASSED = "Archive verified";
        private const string VERIFYARCHIVE_FAILED = "Archive verification failed";
        private const string REMOVEYEAR_NOTRUN = "Remove fiscal year";
        private const string REMOVEYEAR_RUNNING = "Removing fiscal year";
        private const string REMOVEYEAR_PASSED = "Fiscal year removed";
        private const string REMOVEYEAR_FAILED = "Unable to remove fiscal year";
        private const string MAINTENANCETASKS_NOTRUN = "Perform maintenance tasks";
        private const string MAINTENANCETASKS_RUNNING = "Performing maintenance tasks";
        private const string MAINTENANCETASKS_PASSED = "Maintenance tasks complete";
        private const string MAINTENANCETASKS_FAILED = "Maintenance tasks failed";
        private const string VERIFYCURRENTDATA_NOTRUN = "Verify current company";
        private const string VERIFYCURRENTDATA_RUNNING = "Verifying current company";
        private const string VERIFYCURRENTDATA_PASSED = "Current company verified";
        private const string VERIFYCURRENTDATA_FAILED = "Company verification failed";
        private const string ROLLBACKMESSAGE = "The archiving process has been aborted. The company archive has been deleted and the changes to your company data have been undone.";
        #endregion

        #region Variables
        /// <summary>
        /// Set in Load from the parent form; it holds the choices made on earlier pages, the backup
        /// file path and the list of files to delete later.
        /// </summary>
        private ArchiveFiscalYear wizard;
        /// <summary>
        /// Set by SetTaskToFailed and cleared only by Try Again. It decides whether Cancel asks for
        /// confirmation and which buttons remain after a run.
        /// </summary>
        private bool hasError = false;
        /// <summary>
        /// Cleared at the start of each run and set by any failing step; each later step checks it
        /// before running.
        /// </summary>
        private bool stopProcess = false;
        /// <summary>
        /// True only after all current-company steps ran, and reset when the transaction is rolled
        /// back. Together with hasError it decides whether SetActive offers Next.
        /// </summary>
        private bool isPageComplete = false;
        private bool isDoingAnyMaintenance = false;
        /// <summary>
        /// Keeps the data-removal confirmation from being asked again on a rerun.
        /// </summary>
        private bool hasShownInitialWarning = false;
        /// <summary>
        /// Text for each step's View Results link, filled by the step's catch block or, for
        /// maintenance, by its summary. The three current-company messages also get the rollback
        /// outcome appended.
        /// </summary>
        private string messageForCreateArchive = String.Empty;
        private string messageForVerifyArchive = String.Empty;
        private string messageForRemoveYear = String.Empty;
        private string messageForMaintenance = String.Empty;
        private string messageForVerifyCurrentData = String.Empty;
        /// <summary>
        /// Paths of audit logs kept for View Results. VerifyData fills one only when that audit
        /// fails and empties both otherwise, so an empty value means there is no log to show.
        /// </summary>
        private string ledgerAuditLogFile = String.Empty;
        private string inventoryAuditLogFile = String.Empty;
        #endregion

        public Archive_Page()
        {
            InitializeComponent();

            // Every step starts at its not-run text, which is what marks it as pending for
            // btnStart_Click.
            lblCreateArchive.Text = CREATEARCHIVE_NOTRUN;
            lblVerifyArchive.Text = VERIFYARCHIVE_NOTRUN;
            lblRemoveYear.Text = REMOVEYEAR_NOTRUN;
            lblPerformMaintenance.Text = MAINTENANCETASKS_NOTRUN;
            lblVerifyCurrentData.Text = VERIFYCURRENTDATA_NOTRUN;
        }

        #region Page events
        private void ArchiveYear_Load(object sender, EventArgs e)
        {
            // The cast throws if the page is hosted by any other form type, since every later step
            // reads its settings from this object.
            wizard = (ArchiveFiscalYear)this.ParentForm;
            // Start is enabled by the name box's TextChanged once it holds a name.
            btnStart.Enabled = false;
        }

        private void ArchiveYear_SetActive(object sender, CancelEventArgs e)
        {
            // The maintenance options are chosen on the page before, so this is worked out each
            // time the page shows.
            isDoingAnyMaintenance = wizard.isRemovingJobs || wizard.isRemovingPayableInvoices || wizard.isRemovingServiceInvoices || wizard.isRemovingPurchaseOrders;
            // With no maintenance option chosen, the row is hidden, and btnStart_Click skips the
            // step on the same flag.
            picPerformMaintenance.Visible = isDoingAnyMaintenance;
            lblPerformMaintenance.Visible = isDoingAnyMaintenance;

            // Restores the name saved by Back or Start, so it survives leaving the page and
            // returning to it.
            txtArchiveName.Text = wizard.archiveFolderName;
            txtArchiveName.Focus();

            // Start is the only way forward from this page until the archive is done.
            if (isPageComplete && !hasError)
            {
                SetWizardButtons(WizardButtons.Next | WizardButtons.Help);
            }
            else
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Cancel | WizardButtons.Help);
            }
        }

        private void ArchiveYear_Page_WizardBack(object sender, WizardBasePageEventArgs e)
        {
            // Saves the typed name so SetActive can restore it if the user returns to this page.
            wizard.archiveFolderName = txtArchiveName.Text;
        }

        private void ArchiveYear_Page_WizardNext(object sender, WizardBasePageEventArgs e)
        {
            // Deletes any audit log whose path is still recorded; after a fully passing run both
            // paths are empty, so nothing is deleted.
            RemoveAuditLogFiles();
        }

        private void ArchiveYear_WizardCancel(object sender, CancelEventArgs e)
        {
            // Without an error, the user must confirm; answering No cancels the close. After a
            // failure the wizard closes without asking.
            if (!hasError && MBMessageBox.mbMsgBox("Do you want to cancel the wizard?", 4) == MBMessageBox.mbNo)
            {
                e.Cancel = true;
                return;
            }
            // An archive that was made but failed its audit is not kept.
            if (hasError && linkTryAgain.Visible)
            {
                RemoveArchive();
            }
            // Any failing audit log still recorded is deleted on the way out.
            RemoveAuditLogFiles();
        }
        #endregion

        #region Tasks
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The trimmed name is used both as the archive's database name on the server and as
            // the value stored in the company record.
            int archiveYear = wizard.fiscalYearToArchive;
            string archiveName = txtArchiveName.Text.Trim();

            // The name check and the confirmation apply only while the archive is still pending.
            // Try Again drops the old archive before resetting this label, so its name passes the
            // check on the retry.
            if (lblCreateArchive.Text == CREATEARCHIVE_NOTRUN)
            {
                if (DatabaseConnection.Server.DoesDatabaseExist(archiveName))
                {
                    // Nothing has changed at this point; the user picks another name and presses
                    // Start again.
                    MBMessageBox.mbMsgBox("The name for the archive already exists. You need to enter a new name.");
                    txtArchiveName.Focus();
                    return;
                }
                // The confirmation appears once; Try Again reruns without asking again.
                if (!hasShownInitialWarning)
                {
                    if (MBMessageBox.mbMsgBox("You are about to archive accounting data for fiscal year " + archiveYear + ". All accounting transactions for the year will be removed from the current company." +
                        GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 4 + 256) == MBMessageBox.mbNo)
                    {
                        return;
                    }
                    hasShownInitialWarning = true;
                }
            }

            // Locks the page while the steps run, because all the work is done synchronously on
            // the UI thread; Refresh paints the disabled state before the work begins.
            stopProcess = false;
            linkTryAgain.Visible = false;
            btnStart.Enabled = false;
            txtArchiveName.Enabled = false;
            EnableLinkLabels(false);
            SetWizardButtons(WizardButtons.None);
            this.Refresh();
            // Saved before any step runs, because the create, verify and drop code all read the
            // name from the wizard rather than from the text box.
            wizard.archiveFolderName = archiveName;

            // DoEvents after each step lets the window repaint between long steps, since no step
            // runs on another thread.
            if (lblCreateArchive.Text == CREATEARCHIVE_NOTRUN)
            {
                RunCreateArchiveTask(archiveYear);
                Application.DoEvents();
            }
            if (!stopProcess && lblVerifyArchive.Text == VERIFYARCHIVE_NOTRUN)
            {
                RunVerifyArchiveTask();
                Application.DoEvents();
            }

            // From here on, the current company is changed only inside this transaction. Each step
            // is given it and none commits, so the decision to keep or undo is made once, below.
            if (!stopProcess)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                using (Transaction transaction = connection.BeginTransaction())
                {
                    RunRemoveYearTask(transaction, archiveYear);
                    Application.DoEvents();
                    if (!stopProcess && isDoingAnyMaintenance)
                    {
                        // Maintenance runs only when an option was chosen; otherwise the run goes
                        // straight from removal to the audit.
                        RunMaintenanceTask(transaction, archiveYear);
                        Application.DoEvents();
                    }
                    if (!stopProcess)
                    {
                        RunVerifyCurrentDataTask(transaction);
                        // Set once the audit has run, even if it failed; a failed audit sets
                        // stopProcess, and the rollback branch below then clears this flag again.
                        isPageComplete = true;
                    }

                    if (!stopProcess)
                    {
                        // Commit happens only when removal, maintenance and the audit all passed,
                        // so the year's data and the archive link are saved together.
                        transaction.Commit();
                    }
                    else
                    {
                        // The current company is left as it was: the transaction is undone and the
                        // archive dropped. A failed rollback keeps the temporary backup.
                        isPageComplete = false;
                        // Holds the standard rollback text unless the rollback itself throws, in
                        // which case it is replaced by a warning naming the backup file.
                        string outcome = ROLLBACKMESSAGE;
                        try
                        {
                            transaction.Rollback();
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                            // Keeps the temporary backup file when the wizard exits, because it is
                            // the only copy of the data from before the removal.
                            wizard.saveTempBackupOnExit = true;
                            outcome = "The archiving process has been aborted; the program was unable to undo the changes to your company data." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                "IMPORTANT: You should restore the backup '" + wizard.backupFile + "' before doing any further work in this company.";
                        }
                        // The archive is dropped whether or not the rollback worked, so a failed
                        // run never leaves an archive database behind.
                        RemoveArchive();
                        // The outcome is appended to all three messages, so whichever of these
                        // links is visible shows what happened to the company data.
                        messageForRemoveYear += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + outcome;
                        messageForMaintenance += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + outcome;
                        messageForVerifyCurrentData += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + outcome;
                    }
                }
            }

            // SetTaskToFailed has already limited the buttons to Cancel and Help on failure; this
            // sets the final state for both outcomes. After an archive failure, the Try Again link
            // also remains visible.
            EnableLinkLabels(true);
            if (hasError)
            {
                SetWizardButtons(WizardButtons.Cancel | WizardButtons.Help);
            }
            else
            {
                SetWizardButtons(WizardButtons.Next | WizardButtons.Help);
            }
        }

        private void RunCreateArchiveTask(int archiveYear)
        {
            bool hasCreatedArchive = false;
            SetTaskToRunning(lblCreateArchive, CREATEARCHIVE_RUNNING, pbarCreateArchive);
            try
            {
                // Builds the archive database named by wizard.archiveFolderName from the backup
                // file. A false return leaves the reason in messageForCreateArchive for the View
                // Results link.
                hasCreatedArchive = BusinessLogic.ArchiveProcessor.CreateArchive(wizard.backupFile, wizard.archiveFolderName, true, out messageForCreateArchive);
                if (hasCreatedArchive)
                {
                    // Trimming and marking the archive are committed in their own transaction on
                    // the archive database, separate from any change to the current company.
                    using (NorveTor.SQL.Database archive = DatabaseConnection.Server.GetDatabase(wizard.archiveFolderName))
                    using (Connection connection = archive.CreateConnection())
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        // The archive keeps the archived year only, and is marked as an archive
                        // (shown in red).
                        BusinessLogic.ArchiveProcessor.RemoveFutureYearsFromArchive(transaction, archiveYear, pbarCreateArchive, false, GateKeeper.GetProductEdition());
                        MiddleMan.IsUpdatedField(transaction, "dbprps", "isarch", "1", "", "_idnum", false);
                        // The colour is stored as decimal A|R|G|B; for Color.Red this gives
                        // "255|255|0|0".
                        string redColor = Color.Red.A.ToString() + "|" + Color.Red.R.ToString() + "|" + Color.Red.G.ToString() + "|" + Color.Red.B.ToString();
                        MiddleMan.IsUpdatedField(transaction, "cmpany", "cmpclr", redColor, "", "_idnum", false);
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // An exception after CreateArchive returned true still fails the step, even though
                // the database may exist; Try Again and Cancel both drop it through RemoveArchive.
                hasCreatedArchive = false;
                messageForCreateArchive = "Unable to create archive. " + ex.Message;
            }

            if (hasCreatedArchive)
            {
                SetTaskToPassed(picCreateArchive, lblCreateArchive, CREATEARCHIVE_PASSED, pbarCreateArchive);
            }
            else
            {
                // The single Try Again link is moved level with the failed row.
                linkTryAgain.Top = lblCreateArchive.Top;
                linkTryAgain.Visible = true;
                SetTaskToFailed(picCreateArchive, lblCreateArchive, CREATEARCHIVE_FAILED, pbarCreateArchive, linkViewCreateArchiveReport);
            }
        }

        private void RunVerifyArchiveTask()
        {
            bool passed = false;
            // The audit runs on the archive database only; the current company is not touched
            // until this step passes.
            SetTaskToRunning(lblVerifyArchive, VERIFYARCHIVE_RUNNING, pbarVerifyArchive);
            try
            {
                using (NorveTor.SQL.Database archive = DatabaseConnection.Server.GetDatabase(wizard.archiveFolderName))
                using (Connection connection = archive.CreateConnection())
                using (Transaction transaction = connection.BeginTransaction())
                {
                    // A false result without an exception leaves messageForVerifyArchive empty,
                    // but VerifyData has kept the log path, so View Results shows the log instead.
                    passed = VerifyData(transaction, true);
                    // The audit's repairs to the archive are kept even when it fails.
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // An exception also leaves passed false, so the step is marked failed.
                messageForVerifyArchive = "Unable to verify archive data. " + ex.Message;
            }

            if (passed)
            {
                SetTaskToPassed(picVerifyArchive, lblVerifyArchive, VERIFYARCHIVE_PASSED, pbarVerifyArchive);
            }
            else
            {
                // A failed archive audit offers Try Again, which drops this archive and builds a
                // new one from the same backup.
                linkTryAgain.Top = lblVerifyArchive.Top;
                linkTryAgain.Visible = true;
                SetTaskToFailed(picVerifyArchive, lblVerifyArchive, VERIFYARCHIVE_FAILED, pbarVerifyArchive, linkViewVerifyArchiveReport);
            }
        }

        private void RunRemoveYearTask(Transaction transaction, int archiveYear)
        {
            bool success = false;
            SetTaskToRunning(lblRemoveYear, REMOVEYEAR_RUNNING, pbarRemoveYear);
            try
            {
                bool simulateRollbackFailure;
                // All deletions go through the shared transaction, so they are undone if
                // maintenance or the audit fails later.
                BusinessLogic.ArchiveProcessor.RemoveArchiveYearFromBooks(transaction, archiveYear, pbarRemoveYear, false, out simulateRollbackFailure);
                // The company record names its archive, for the archive control window.
                MiddleMan.IsUpdatedField(transaction, "cmpany", "archiv", wizard.archiveFolderName, "", "cmpnme", false);
                success = true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // There is no Try Again for this step; its failure leads btnStart_Click to roll
                // back and drop the archive.
                messageForRemoveYear = "Unable to remove fiscal year data for " + archiveYear + ". " + ex.Message;
            }

            if (success)
            {
                SetTaskToPassed(picRemoveYear, lblRemoveYear, REMOVEYEAR_PASSED, pbarRemoveYear);
            }
            else
            {
                SetTaskToFailed(picRemoveYear, lblRemoveYear, REMOVEYEAR_FAILED, pbarRemoveYear, linkViewRemoveYearReport);
            }
        }

        private void RunMaintenanceTask(Transaction transaction, int archiveYear)
        {
            // Counts are filled by reference by each removal call and are used only for the
            // summary shown when the step passes.
            int jobsRemoved = 0, jobsUnableToRemove = 0, payableInvoicesRemoved = 0, serviceInvoicesRemoved = 0, purchaseOrdersRemoved = 0;
            bool success = true;
            SetTaskToRunning(lblPerformMaintenance, MAINTENANCETASKS_RUNNING, pbarPerformMaintenance);

            // Job removal takes its share of the bar itself; the others split what is left.
            int numberOfMaintenanceTasks = Convert.ToInt32(wizard.isRemovingPayableInvoices) + Convert.ToInt32(wizard.isRemovingServiceInvoices) + Convert.ToInt32(wizard.isRemovingPurchaseOrders);
            try
            {
                if (wizard.isRemovingJobs)
                {
                    // RemoveJobs is given the number of other tasks, which it uses to size its own
                    // share of the progress bar.
                    success = BusinessLogic.MaintenanceFunctions.RemoveJobs(transaction, pbarPerformMaintenance, numberOfMaintenanceTasks, ref jobsRemoved, ref jobsUnableToRemove, false, false);
                }
                // Each removal after the first runs only while every earlier one returned true.
                if (numberOfMaintenanceTasks > 0 && success)
                {
                    // The bar space left after job removal is split evenly using integer division.
                    // For example, with payable invoices and purchase orders chosen and the bar at
                    // 40, each task gets (100 - 40) / 2 = 30; with three tasks from 0, each gets
                    // 33 and the bar ends at 99.
                    int percentPerTask = (100 - pbarPerformMaintenance.Value) / numberOfMaintenanceTasks;
                    if (wizard.isRemovingPayableInvoices)
                    {
                        success = BusinessLogic.MaintenanceFunctions.RemovePayableInvoices(transaction, pbarPerformMaintenance, percentPerTask, archiveYear, ref payableInvoicesRemoved);
                    }
                    if (wizard.isRemovingServiceInvoices && success)
                    {
                        success = BusinessLogic.MaintenanceFunctions.RemoveServiceInvoices(transaction, pbarPerformMaintenance, percentPerTask, wizard.removeServiceInvoicesDate, archiveYear, ref serviceInvoicesRemoved);
                    }
                    if (wizard.isRemovingPurchaseOrders && success)
                    {
                        success = BusinessLogic.MaintenanceFunctions.RemovePurchaseOrders(transaction, pbarPerformMaintenance, percentPerTask, wizard.removePurchaseOrdersDate, ref purchaseOrdersRemoved);
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                success = false;
                messageForMaintenance = "Unable to complete maintenance tasks. " + ex.Message;
            }

            if (success)
            {
                // Builds one line per non-zero count. For example, 1 job and 3 purchase orders
                // give "\n1 job removed.\n3 purchase orders removed.".
                StringBuilder sb = new StringBuilder();
                AppendCount(sb, jobsRemoved, "job removed.", "jobs removed.");
                AppendCount(sb, jobsUnableToRemove, "job could not be removed.", "jobs could not be removed.");
                AppendCount(sb, payableInvoicesRemoved, "payable invoice removed.", "payable invoices removed.");
                AppendCount(sb, serviceInvoicesRemoved, "service invoice removed.", "service invoices removed.");
                AppendCount(sb, purchaseOrdersRemoved, "purchase order removed.", "purchase orders removed.");
                if (sb.Length > 0)
                {
                    // The link is shown even when the step passes, so the user can see what was
                    // removed; if nothing was removed, it stays hidden.
                    linkViewMaintenanceReport.Visible = true;
                    messageForMaintenance = "The selected maintenance tasks resulted in the following changes to this company:" + sb.ToString();
                }
                SetTaskToPassed(picPerformMaintenance, lblPerformMaintenance, MAINTENANCETASKS_PASSED, pbarPerformMaintenance);
            }
            else
            {
                // A removal that returns false without throwing leaves the message empty, so a
                // general failure text is used instead.
                if (messageForMaintenance.Length == 0)
                {
                    messageForMaintenance = "The selected maintenance tasks failed to complete.";
                }
                SetTaskToFailed(picPerformMaintenance, lblPerformMaintenance, MAINTENANCETASKS_FAILED, pbarPerformMaintenance, linkViewMaintenanceReport);
            }
        }

        private static void AppendCount(StringBuilder sb, int count, string one, string many)
        {
            // Zero or negative counts add nothing, so unused tasks do not appear in the summary.
            if (count > 0)
            {
                sb.Append("\n" + count.ToString() + " " + (count == 1 ? one : many));
            }
        }

        private void RunVerifyCurrentDataTask(Transaction transaction)
        {
            bool passed = false;
            SetTaskToRunning(lblVerifyCurrentData, VERIFYCURRENTDATA_RUNNING, pbarVerifyCurrentData);
            try
            {
                // Runs inside the shared transaction and does not commit. Repairs made by the
                // audit's repairing pass are kept or undone along with the removal.
                passed = VerifyData(transaction, false);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                messageForVerifyCurrentData = "Unable to verify current data. " + ex.Message;
            }

            if (passed)
            {
                SetTaskToPassed(picVerifyCurrentData, lblVerifyCurrentData, VERIFYCURRENTDATA_PASSED, pbarVerifyCurrentData);
            }
            else
            {
                if (messageForVerifyCurrentData.Length == 0)
                {
                    // This general text is used when the audit fails without an exception; the
                    // kept log path normally takes precedence in View Results.
                    messageForVerifyCurrentData = "Errors were found while verifying the results of removing fiscal year " + wizard.fiscalYearToArchive + " from the current data.";
                }
                SetTaskToFailed(picVerifyCurrentData, lblVerifyCurrentData, VERIFYCURRENTDATA_FAILED, pbarVerifyCurrentData, linkViewVerifyCurrentDataReport);
            }
        }

        /// <summary>
        /// The ledger audit, a repairing pass then a checking one, and, with inventory, the
        /// inventory audit. A failing audit keeps its log for View Results.
        /// </summary>
        private bool VerifyData(Transaction transaction, bool isArchive)
        {
            // Cleared first so View Results never shows a log left over from an earlier audit run.
            ledgerAuditLogFile = String.Empty;
            inventoryAuditLogFile = String.Empty;
            // These controls are never displayed; they exist only to satisfy the audit's ref
            // parameters.
            Control pctLabel = new Control();
            Control lblAuditDesc = new Control();

            // Reset before each audit so an earlier stop request does not cut this audit short.
            BusinessLogic.LedgerProps.StopAudit = false;
            // The first pass is run with true and its result is ignored; only the second call's
            // failure count decides the outcome.
            BusinessLogic.Ledger.Lgr_Aud_Bks(transaction, ref pctLabel, ref lblAuditDesc, true);
            Application.DoEvents();
            int failures = BusinessLogic.Ledger.Lgr_Aud_Bks(transaction, ref pctLabel, ref lblAuditDesc, false, out ledgerAuditLogFile);
            Application.DoEvents();
            if (failures != 0)
            {
                // A failing log is added to the wizard's file list and its path stays in the field
                // for View Results.
                wizard.killFiles.Add(ledgerAuditLogFile);
                return false;
            }
            // Cleared after a passing ledger audit so View Results falls through to the inventory
            // log or the message.
            ledgerAuditLogFile = String.Empty;

            if (wizard.hasInventory)
            {
                string offsetAccount = string.Empty;
                int inventoryMethod = BusinessLogic.GL.Lgr_Inv_Method(transaction, ref offsetAccount);
                // Without an offset account there is no inventory ledger to audit.
                if (MBString.Str_Num_Val(offsetAccount) > 0)
                {
                    BusinessLogic.LedgerProps.StopAudit = false;
                    // Only this audit is told whether it is checking the archive; its progress
                    // controls are new and never displayed.
                    failures = BusinessLogic.InventoryProcessor.Inv_Audit(transaction, inventoryMethod, offsetAccount, new ProgressBar(), new Label(), new Label(), true, out inventoryAuditLogFile, true, isArchive);
                    Application.DoEvents();
                }
                if (failures != 0)
                {
                    wizard.killFiles.Add(inventoryAuditLogFile);
                    return false;
                }
                inventoryAuditLogFile = String.Empty;
            }
            return true;
        }

        private void RemoveArchive()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The existence check lets this be called more than once, for example by Try Again
                // and then Cancel, without error.
                if (DatabaseConnection.Server.DoesDatabaseExist(wizard.archiveFolderName))
                {
                    DatabaseConnection.Server.DropCompanyDatabase(wizard.archiveFolderName);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers always continue and the cursor is
                // always restored.
                Sage.Diagnostics.Log.Exception(ex);
            }
            this.Cursor = Cursors.Default;
        }

        private void RemoveAuditLogFiles()
        {
            // Only recorded paths are deleted; both are empty when the last audit passed.
            if (ledgerAuditLogFile.Length > 0 && File.Exists(ledgerAuditLogFile))
            {
                File.Delete(ledgerAuditLogFile);
            }
            if (inventoryAuditLogFile.Length > 0 && File.Exists(inventoryAuditLogFile))
            {
                File.Delete(inventoryAuditLogFile);
            }
        }
        #endregion

        #region Task display
        private void SetTaskToRunning(Label taskLabel, string taskRunningText, ProgressBar taskProgress)
        {
            taskLabel.Enabled = true;
            taskLabel.Text = taskRunningText;
            // Repaints at once, because the UI thread is about to stay busy with the step's work.
            taskLabel.Refresh();
            taskProgress.Value = 0;
            taskProgress.Visible = true;
        }

        private void SetTaskToPassed(PictureBox taskIcon, Label taskLabel, string taskPassedText, ProgressBar taskProgress)
        {
            taskProgress.Visible = false;
            System.Threading.Thread.Sleep(100);
            // Image index 0 is the passed icon and index 2, in SetTaskToFailed, is the failed
            // icon.
            taskIcon.Image = imageList1.Images[0]; // ok
            taskIcon.Refresh();
            taskLabel.Text = taskPassedText;
            taskLabel.Refresh();
        }

        private void SetTaskToFailed(PictureBox taskIcon, Label taskLabel, string taskFailedText, ProgressBar taskProgress, LinkLabel linkViewReport)
        {
            // Any failure stops the remaining steps; only Cancel and Help stay until Try Again.
            stopProcess = true;
            hasError = true;
            taskProgress.Visible = false;
            System.Threading.Thread.Sleep(100);
            taskIcon.Image = imageList1.Images[2]; // failed
            taskIcon.Refresh();
            // A bold label marks the failed row; Try Again resets the archive labels to regular.
            taskLabel.Font = new Font(taskLabel.Font, FontStyle.Bold);
            taskLabel.Text = taskFailedText;
            taskLabel.Refresh();
            // A null link is accepted, for callers that have no report to offer.
            if (linkViewReport != null)
            {
                linkViewReport.Visible = true;
            }
            SetWizardButtons(WizardButtons.Cancel | WizardButtons.Help);
        }

        private void EnableLinkLabels(bool enablement)
        {
            // Only enablement changes here; each link's visibility is set separately by the step
            // that fails or reports.
            linkViewCreateArchiveReport.Enabled = enablement;
            linkViewVerifyArchiveReport.Enabled = enablement;
            linkViewRemoveYearReport.Enabled = enablement;
            linkViewMaintenanceReport.Enabled = enablement;
            linkViewVerifyCurrentDataReport.Enabled = enablement;
        }
        #endregion

        #region Control events
        private void linkLabel_MouseEnter(object sender, EventArgs e)
        {
            // This handler is shared by the link labels, so the sender is cast; the label is bold
            // while the pointer is over it.
            LinkLabel linkLabel = (LinkLabel)sender;
            linkLabel.Font = new Font(linkLabel.Font, FontStyle.Bold);
        }

        private void linkLabel_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel linkLabel = (LinkLabel)sender;
            linkLabel.Font = new Font(linkLabel.Font, FontStyle.Regular);
        }

        private void linkViewCreateArchiveReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A fallback text is shown when the step failed without leaving a message.
            MBMessageBox.mbMsgBox(messageForCreateArchive.Length > 0 ? messageForCreateArchive : "An unknown problem occurred. You can click 'Try again' to repeat the creation of the archive.");
        }

        private void linkViewVerifyArchiveReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The prefix produces titles such as "Archive Ledger Audit Report".
            ShowVerifyResults(messageForVerifyArchive, "Archive ");
        }

        private void linkViewRemoveYearReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // This link becomes visible only when removal failed, and that failure always sets
            // this message.
            MBMessageBox.mbMsgBox(messageForRemoveYear);
        }

        private void linkViewMaintenanceReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MBMessageBox.mbMsgBox(messageForMaintenance);
        }

        private void linkViewVerifyCurrentDataReport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowVerifyResults(messageForVerifyCurrentData, string.Empty);
        }

        /// <summary>
        /// A kept log is shown in preference to the message, and the ledger log before the
        /// inventory log. Both fields hold the most recent VerifyData run, and a failed archive
        /// audit stops the run before the current company is audited.
        /// </summary>
        private void ShowVerifyResults(string message, string titlePrefix)
        {
            if (ledgerAuditLogFile.Length > 0)
            {
                ShowAuditReport(ledgerAuditLogFile, titlePrefix + "Ledger Audit Report");
            }
            else if (inventoryAuditLogFile.Length > 0)
            {
                ShowAuditReport(inventoryAuditLogFile, titlePrefix + "Inventory Audit Report");
            }
            else
            {
                MBMessageBox.mbMsgBox(message.Length > 0 ? message : "An unknown problem occurred.");
            }
        }

        private void ShowAuditReport(string logFile, string reportTitle)
        {
            try
            {
                // The whole log file is read into the report under a fixed heading.
                string report = reportTitle + "\r\n\r\nThe following errors were encountered in the audit:\r\n\r\n" + File.ReadAllText(logFile);
                using (ScrollableMessage message = new ScrollableMessage(Application.ProductName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    message.Show(report, true);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // If the log cannot be read or shown, the user is given its path to open it
                // directly.
                MBMessageBox.mbMsgBox("Unable to open the audit report. You can view the report by opening the file '" + logFile + "' in Notepad or WordPad.");
            }
        }

        private void linkTryAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The archive is made again from the same backup.
            RemoveArchive();
            hasError = false;
            stopProcess = false;
            messageForCreateArchive = String.Empty;
            messageForVerifyArchive = String.Empty;
            foreach (PictureBox icon in new[] { picCreateArchive, picVerifyArchive })
            {
                // The failed icons are cleared so the retried steps start blank.
                icon.Image = null;
            }
            // The bold font set on failure is returned to regular before the labels go back to
            // their not-run texts, which mark the steps as pending again.
            lblCreateArchive.Font = new Font(lblCreateArchive.Font, FontStyle.Regular);
            lblCreateArchive.Text = CREATEARCHIVE_NOTRUN;
            lblVerifyArchive.Font = new Font(lblVerifyArchive.Font, FontStyle.Regular);
            lblVerifyArchive.Text = VERIFYARCHIVE_NOTRUN;
            linkViewCreateArchiveReport.Visible = false;
            linkViewVerifyArchiveReport.Visible = false;
            linkTryAgain.Visible = false;
            // Calls Start directly. hasShownInitialWarning is already true, so no second
            // confirmation is asked; the name check runs again against the dropped archive.
            btnStart_Click(sender, e);
        }

        private void txtArchiveFolder_TextChanged(object sender, EventArgs e)
        {
            // A name of only spaces keeps Start disabled, matching the trim done by
            // btnStart_Click.
            btnStart.Enabled = txtArchiveName.Text.Trim().Length > 0;
        }

        private void txtArchiveFolder_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the next control.
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        private void txtArchiveFolder_Leave(object sender, EventArgs e)
        {
            // Trims on leaving the box, so the saved and displayed name matches what Start uses.
            txtArchiveName.Text = txtArchiveName.Text.Trim();
        }
        #endregion
    }
}
