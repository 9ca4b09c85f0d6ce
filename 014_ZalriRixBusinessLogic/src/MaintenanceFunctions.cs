/*
 * Static maintenance routines that purge old, closed or unlinked records inside a transaction the
 * caller supplies: jobs, payable and service invoices, purchase orders, inventory allocations,
 * employees and payroll records. Most bulk routines read candidate record numbers with one query
 * and then delete them row by row. After a successful delete they also delete the row's
 * attachments and add to a ref or out counter. While working they move a WinForms ProgressBar or a
 * ProgressIndicator form and call Application.DoEvents so the window keeps repainting. RemoveJobs
 * works in two passes: it first sorts jobs into two temp files using IsJobRemovable, then deletes
 * or inactivates them. The bool routines catch SQLException, log it and return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// MaintenanceFunctions class provides various maintenance features.
    /// </summary>
    public static class MaintenanceFunctions
    {
        /// <summary>
        /// Remove Jobs from the database. Additionally, set the status of non-removable jobs to inactive if desired.
        /// </summary>
        /// <param name="transaction">SQL Transaction.</param>
        /// <param name="pBar">Progress bar.</param>
        /// <param name="numberSimpleTasks">Number of simple tasks sharing the progress bar.</param>
        /// <param name="numberRemovableJobs">Number of removable jobs.</param>
        /// <param name="numberJobsUnableToRemove">Number of jobs that are unable to be removed.</param>
        /// <param name="isSettingUnremovableJobsToInactive">Set the status of non-removable jobs to inactive.</param>
        /// <param name="verifyOnly">Verify only (and not removing jobs).</param>
        /// <returns></returns>
        public static bool RemoveJobs(Transaction transaction, ProgressBar pBar, int numberSimpleTasks, ref int numberRemovableJobs, ref int numberJobsUnableToRemove, bool isSettingUnremovableJobsToInactive, bool verifyOnly)
        {
            // Counts jobs checked so far in the first pass; it is the numerator of the first-pass
            // progress value.
            int jobRecordNumber = 0;
            // Record number of the job currently being checked, parsed from the query row.
            decimal jobRecNum;
            jobRecNum = 0;
            bool removeJobsReturn = true;
            // The first pass fills the bar from 0 up to the bias value, and the second pass adds
            // the multiplier on top. 8 + 92 reaches 100. When simple tasks share the bar, 5 + 60
            // reaches 65, which leaves 35 points for those tasks.
            int complexTaskPercentCompleteBiasing = 8;
            int complexTaskPercentCompleteMultiplier = 92;
            if (numberSimpleTasks > 0)
            {
                complexTaskPercentCompleteBiasing = 5;
                complexTaskPercentCompleteMultiplier = 60;
            }

            // Lets the UI repaint before the job scan, which can take a long time.
            Application.DoEvents(); // cr13853

            // Identify the jobs that cannot be removed.
            string tempFileForJobsWithNoBalances = string.Empty;
            // Both temp files hold one job record number per line and are read back after the
            // scan. The first holds jobs that passed every IsJobRemovable check, the second holds
            // jobs that failed one.
            string tempFileForJobsWithBalances = string.Empty;
            // Create log file in SQLData folder as well.
            string dbName = transaction.Connection.Database.Name;
            // Holds the numbers of jobs that passed every check; the second pass reopens it with
            // GenReader to delete them.
            tempFileForJobsWithNoBalances = MBFile.CreateUniqueFileNameInTempfile();
            using (GenWriter jobsThatWillBeRemoved = new GenWriter(tempFileForJobsWithNoBalances))
            {
                // The log sits in the SQL temp folder under a fixed name per database. It receives
                // one human-readable reason per job that cannot be removed.
                string tempFileFullPath = Path.Combine(PathHelper.TempFileFolderSQL, "RemoveJobs " + dbName + ".log");
                // Deleting first means the log only lists reasons from this run instead of adding
                // to an earlier one.
                MBFile.Delete(tempFileFullPath); // Remove existing log file first.
                // Holds the numbers of jobs that failed a check; the third loop reads it to set
                // them inactive.
                tempFileForJobsWithBalances = MBFile.CreateUniqueFileNameInTempfile();
                using (GenWriter jobsThatCannotBeRemoved = new GenWriter(tempFileForJobsWithBalances))
                using (GenWriter jobsThatCannotBeRemovedLog = new GenWriter(tempFileFullPath))
                {
                    // Only SQLException is caught here. The using blocks still close all three
                    // writers when the method returns early.
                    try
                    {
                        // Row arrays from MBString.ConvertToStringArray are read from index 1, so
                        // a single selected field needs a size of 2.
                        string[] rowValues = new string[2];
                        string fieldNames1 = "actrec.recnum";
                        // Picks every job whose status row has a sysjob value of 2 or 6. The
                        // verify message describes these to the user as 'Refused' or 'Closed'
                        // jobs.
                        string stSQL1 = "Select " + fieldNames1 + " from actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob = 2 or jobsts.sysjob = 6";
                        RowData rowData1 = MiddleMan.ReadData(transaction, stSQL1);
                        List<string> listOfRows1 = rowData1.GetFieldData();
                        // The total is the divisor for first-pass progress. Inside the loop it is
                        // at least 1.
                        int totalNumberOfJobsToRemove = listOfRows1.Count;
                        foreach (string rowString in listOfRows1)
                        {
                            rowValues = MBString.ConvertToStringArray(rowString);

                            jobRecordNumber++;
                            // Integer arithmetic: with bias 8 and 4 jobs the bar reads 2, 4, 6 and
                            // 8.
                            pBar.Value = Math.Min(100, complexTaskPercentCompleteBiasing * jobRecordNumber / totalNumberOfJobsToRemove);
                            Application.DoEvents(); // cr13853

                            // rowValues[1] is actrec.recnum, the only field selected.
                            jobRecNum = MBString.Str_Num_Val(rowValues[1]);
                            string reasonNotRemovable = string.Empty;
                            // Uses the transaction overload, so every check reads through the
                            // caller's transaction. reasonNotRemovable stays empty when the job
                            // passes.
                            if (IsJobRemovable(transaction, jobRecNum, out reasonNotRemovable))
                            {
                                // Removable jobs are only recorded here. Nothing is deleted until
                                // the verify-only check below has been passed.
                                jobsThatWillBeRemoved.WriteLine(jobRecNum.ToString());
                                numberRemovableJobs++;
                                // Skips the logging below, which only applies to jobs that failed
                                // a check.
                                continue;
                            }

                            // We can't remove this job.  Log it for reporting purposes.
                            jobsThatCannotBeRemoved.WriteLine(jobRecNum.ToString());
                            // Only the first failing check's reason is logged, because
                            // IsJobRemovable returns at its first failure.
                            jobsThatCannotBeRemovedLog.WriteLine(reasonNotRemovable);
                            numberJobsUnableToRemove++;
                        }

                    }
                    catch (SQLException ex)
                    {
                        // Returns false before any job is deleted. The counters may already
                        // include jobs checked before the error.
                        Log.Exception(ex, "", "");
                        return false;
                    }
                }
            }

            // Return if the verify button was pressed (we don't actually remove any jobs).
            if (verifyOnly)
            {
                // With blockers, the message reports both counts and points to the log written
                // above. Without blockers, every selected job is removable.
                if (numberJobsUnableToRemove > 0)
                    MBMessageBox.mbMsgBox(numberRemovableJobs.ToString().Trim() + " jobs are ready to be removed from the database.\r"
                                         + "\r" + numberJobsUnableToRemove.ToString().Trim() + " jobs are unable to be removed. (See  'RemoveJobs " + dbName + ".Log'  file in the " + PathHelper.TempFileFolderSQL + " folder for details.)", 64);
                else
                    MBMessageBox.mbMsgBox("All jobs with a system status of 'Refused' or 'Closed' are ready to be removed from the database.", 64);
                // Verify mode ends after classification. No job is deleted or inactivated.
                return true;
            }

            // Shared by both following loops, so progress keeps climbing across removable and
            // unremovable jobs.
            int complexTaskCount = 0;
            using (GenReader jobsThatWillBeRemoved = new GenReader(tempFileForJobsWithNoBalances))
            {
                // Now that we know which jobs can be removed, go ahead and remove them one by one.
                string jobNoBalanceRecordNumberString = string.Empty;
                // ReadLine returns null at end of file, which ends the loop.
                while ((jobNoBalanceRecordNumberString = jobsThatWillBeRemoved.ReadLine()) != null)
                {
                    // If Ledger.Del_Job reports failure for a job that passed the checks, the job
                    // is set inactive when the caller asked for that. Otherwise it is left as it
                    // is.
                    if (!Ledger.Del_Job(transaction, MBString.Str_Num_Val(jobNoBalanceRecordNumberString), true))
                    {
                        if (isSettingUnremovableJobsToInactive)
                            MiddleMan.IsUpdatedField(transaction, "actrec", "inactv", "1", jobNoBalanceRecordNumberString, "recnum", false);
                    }

                    // Removing the job could take a long time... so make the progress bar keep moving.
                    complexTaskCount++;
                    // The divisor is the count of all jobs scanned. Example with bias 8,
                    // multiplier 92, 3 removable and 1 unremovable: the removable jobs move the
                    // bar to 31, 54 and 77, and the unremovable one moves it to 100.
                    pBar.Value = Math.Min(100, complexTaskPercentCompleteBiasing + complexTaskPercentCompleteMultiplier * complexTaskCount / (numberRemovableJobs + numberJobsUnableToRemove));
                    Application.DoEvents();
                } // End while
            }

            // Runs even when isSettingUnremovableJobsToInactive is false. In that case it only
            // advances the progress bar.
            using (GenReader jobsThatCannotBeRemoved = new GenReader(tempFileForJobsWithBalances))
            {
                // Now we're going to set the status of inremovable jobs to inactive.
                string jobHasBalanceRecordNumberString = string.Empty;
                // Each line is a job record number written during the first pass.
                while ((jobHasBalanceRecordNumberString = jobsThatCannotBeRemoved.ReadLine()) != null)
                {
                    // Sets actrec.inactv to 1 for the job whose recnum is on this line.
                    if (isSettingUnremovableJobsToInactive)
                        MiddleMan.IsUpdatedField(transaction, "actrec", "inactv", "1", jobHasBalanceRecordNumberString, "recnum", false);

                    // Keep the progress bar moving.
                    complexTaskCount++;
                    // Same formula as the first loop, continuing from its count.
                    pBar.Value = Math.Min(100, complexTaskPercentCompleteBiasing + complexTaskPercentCompleteMultiplier * complexTaskCount / (numberRemovableJobs + numberJobsUnableToRemove));
                    Application.DoEvents();
                } // End while
            }

            // Sets the bar to the end of this task's share, 100 or 65, even when there were no
            // jobs.
            pBar.Value = complexTaskPercentCompleteBiasing + complexTaskPercentCompleteMultiplier;
            Application.DoEvents();

            // Finally, delete the temp files.
            MBFile.Delete(tempFileForJobsWithNoBalances);
            // Both temp files are removed only on this path. The log file in the SQL temp folder
            // is kept for the user.
            MBFile.Delete(tempFileForJobsWithBalances);

            // removeJobsReturn is not changed after it is set to true at the start, so reaching
            // this point returns true.
            return removeJobsReturn;
        }

        /// <summary>
        /// Determine if a Job is removable.
        /// </summary>
        /// <param name="connection">SQL connection.</param>
        /// <param name="jobNumber">Job number.</param>
        /// <param name="reasonNotRemovable">Reason that a job is not removable.</param>
        /// <returns>True if job may be removed, otherwise false.</returns>
        public static bool IsJobRemovable(Connection connection, decimal jobNumber, out string reasonNotRemovable)
        {
            // Wraps the transaction overload for callers that hold only a connection. It opens its
            // own transaction and commits it after the checks.
            bool isJobRemovable = false;
            using (Transaction transaction = connection.BeginTransaction())
            {
                // The out reason is filled by the inner overload before the commit.
                isJobRemovable = IsJobRemovable(transaction, jobNumber, out reasonNotRemovable);
                transaction.Commit();
            }
            return isJobRemovable;
        }

        /// <summary>
        /// Determine if a Job is removable.
        /// </summary>
        /// <param name="transaction">SQL Transaction.</param>
        /// <param name="jobNumber">Job number.</param>
        /// <param name="reasonNotRemovable">Reason that a job is not removable.</param>
        /// <returns>True if job may be removed, otherwise false.</returns>
        public static bool IsJobRemovable(Transaction transaction, decimal jobNumber, out string reasonNotRemovable)
        {
            // Cleared first so a removable job always reports an empty reason.
            reasonNotRemovable = string.Empty;
            // The checks run in a fixed order and the first failure returns. A job with both a
            // balance and open invoices is reported only as having an open balance.
            if (JobHasBalances(transaction, jobNumber)) // Check if this job has a balance.
            {
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has an open balance.";
                return false;
            }

            // Ledger activity here means any lgtnln line posted to this job as a subaccount of the
            // ledger account in LedgerProps.LgrDed[1].
            if (JobHasLedgerActivity(transaction, jobNumber)) // Check if the job has ledger activity.
            {
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has ledger activity.";
                return false;
            }

            // Open means a receivable invoice status below 4 for this job.
            if (JobHasOpenInvoices(transaction, jobNumber)) // Check if this job has open invoices.
            {
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has open receivable invoices/credits.";
                return false;
            }

            // Same status rule as receivables, applied to acpinv.
            if (JobHasOpenPayables(transaction, jobNumber)) // Check if this job has open payables.
            {
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has open payable invoices/credits.";
                return false;
            }

            // Permit deletion if Jobcst amounts are in a prior batch (not including the current books).
            if (JobHasJobCostsInCurrentBooks(transaction, jobNumber)) // Check if this job has job costs in the current open period.
            {
                // Only job cost rows with a nonzero actprd block removal. Rows with actprd 0 do
                // not count.
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has job costs in the current books.";
                return false;
            }

            // Permit deletion if Acppmt amounts are in a prior batch (not including the current books).
            if (JobHasPayablesInCurrentBooks(transaction, jobNumber)) // Check if this job has payables in the current open period.
            {
                // Blocks removal if the payable invoice or a matching acppmt row has actper above
                // 0.
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has payable activity in the current books.";
                return false;
            }

            // Check WIP balances
            if (JobHasWipBalanceOrActivity(transaction, jobNumber))
            {
                // The WIP test is delegated to GL.Job_Has_WIP_BalanceOrActivity. Its message
                // covers both a balance and activity.
                reasonNotRemovable = "Job# " + jobNumber.ToString() + " has a balance or activity in the current books for at least one WIP account.";
                return false;
            }

            // Reached only when all seven checks are false.
            return true;
        }

        /// <summary>
        /// Reads the job's actrec row and treats any nonzero ending or beginning balance as a
        /// balance.
        /// </summary>
        private static bool JobHasBalances(Transaction transaction, decimal jobNumber)
        {
            bool jobHasBalance = false;
            // Does this job have a balance?
            string stData = MiddleMan.GetField(transaction, "actrec", "endbal,begbal", jobNumber.ToString(), "recnum");
            // GetField returns the requested fields tab-separated in the order asked. Each
            // Str_Nxt_Stx call takes the next piece from stData through ref, so endbal comes out
            // first and begbal second. Example: "150\t0" gives 150 and 0, so the job has a
            // balance.
            decimal endBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref stData, "\t"));
            decimal beginBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref stData, "\t"));
            if (endBalance != 0 || beginBalance != 0)
                jobHasBalance = true;
            return jobHasBalance;
        }

        /// <summary>
        /// Counts lgtnln rows whose lgract equals LedgerProps.LgrDed[1] and whose subact equals the
        /// job number.
        /// </summary>
        private static bool JobHasLedgerActivity(Transaction transaction, decimal jobNumber)
        {
            string fieldNames = "recnum";
            string stSql = "Select " + fieldNames + " from lgtnln where lgtnln.lgract = " + LedgerProps.LgrDed[1].ToString() + " And lgtnln.subact = " + jobNumber.ToString();
            int ledgerActivityCount = MiddleMan.Dbs_Qry_Cnt(transaction, stSql, false);
            return ledgerActivityCount != 0;
        }

        /// <summary>
        /// Counts receivable invoices for the job with status below 4. Any count above zero blocks
        /// removal.
        /// </summary>
        private static bool JobHasOpenInvoices(Transaction transaction, decimal jobNumber)
        {
            string fieldNames = "recnum";
            string stSql1 = "Select " + fieldNames + " from acrinv where status < 4 And jobnum = " + jobNumber.ToString();
            int openReceivablesCount = MiddleMan.Dbs_Qry_Cnt(transaction, stSql1, false);
            return openReceivablesCount != 0;
        }

        /// <summary>
        /// Counts payable invoices for the job with status below 4.
        /// </summary>
        private static bool JobHasOpenPayables(Transaction transaction, decimal jobNumber)
        {
            string fieldNames = "recnum";
            string stSql1 = "Select " + fieldNames + " from acpinv where status < 4 And jobnum = " + jobNumber.ToString();
            int openPayablesCount = MiddleMan.Dbs_Qry_Cnt(transaction, stSql1, false);
            return openPayablesCount != 0;
        }

        /// <summary>
        /// Joins acppmt to acpinv on matching recnum, then counts rows where either side has actper
        /// above 0.
        /// </summary>
        private static bool JobHasPayablesInCurrentBooks(Transaction transaction, decimal jobNumber)
        {
            string stSql1 = "Select acpinv.recnum from acpinv,acppmt,acpinv inner join acppmt on acppmt.recnum = acpinv.recnum where acpinv.jobnum = " + jobNumber.ToString() +
                            " and (acpinv.actper > 0 or acppmt.actper > 0)";
            int hasPayablesInCurrentBooksCount = MiddleMan.Dbs_Qry_Cnt(transaction, stSql1, false);
            return hasPayablesInCurrentBooksCount != 0;
        }

        /// <summary>
        /// Counts jobcst rows for the job whose actprd is above 0.
        /// </summary>
        private static bool JobHasJobCostsInCurrentBooks(Transaction transaction, decimal jobNumber)
        {
            string fieldNames = "recnum";
            string stSql1 = "Select " + fieldNames + " from jobcst where actprd > 0 And jobnum = " + jobNumber.ToString();
            int hasJobCostsInCurrentBooksCount = MiddleMan.Dbs_Qry_Cnt(transaction, stSql1, false);
            return hasJobCostsInCurrentBooksCount != 0;
        }

        /// <summary>
        /// Thin wrapper so every check in IsJobRemovable has the same shape.
        /// </summary>
        private static bool JobHasWipBalanceOrActivity(Transaction transaction, decimal jobNumber)
        {
            return GL.Job_Has_WIP_BalanceOrActivity(transaction, jobNumber);
        }

        /// <summary>
        /// ProgressBar variant: passes a null ProgressIndicator to the shared worker.
        /// </summary>
        public static bool RemovePayableInvoices(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, int maxFiscalYear, ref int numberInvoicesRemoved)
        {
            return RemovePayableInvoices(transaction, pbarPerformMaintenance, pbarPortionForSimpleTask, maxFiscalYear, null, ref numberInvoicesRemoved);
        }

        /// <summary>
        /// ProgressIndicator variant: passes a null bar and a zero portion to the shared worker.
        /// </summary>
        public static bool RemovePayableInvoices(Transaction transaction, ProgressIndicator progressForm, int maxFiscalYear, ref int numberInvoicesRemoved)
        {
            return RemovePayableInvoices(transaction, null, 0, maxFiscalYear, progressForm, ref numberInvoicesRemoved);
        }

        /// <summary>
        /// Deletes payable invoices that are not tied to a job (jobnum 0), have status 4 or 5 and
        /// were posted in or before maxFiscalYear. It skips any invoice that has a payment posted
        /// after that year.
        /// </summary>
        private static bool RemovePayableInvoices(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, int maxFiscalYear, ProgressIndicator progressForm, ref int numberInvoicesRemoved)
        {
            bool returnValue = true;
            int recordCount = 0;

            try
            {
                string[] rowValues = new string[2];
                // Remove POST-Paid payable invoices.
                string fieldNames1 = "recnum";
                // maxFiscalYear is always applied here. The service invoice routine drops this
                // filter when the year is 0.
                string stSQL1 = "Select " + fieldNames1 + " from acpinv where postyr <= " + maxFiscalYear.ToString() + " and (status = 4 or status = 5) and jobnum = 0";
                RowData rowData1 = MiddleMan.ReadData(transaction, stSQL1);
                List<string> listOfRows1 = rowData1.GetFieldData();
                int totalNumberOfInvoices = listOfRows1.Count;
                int pbarStartingPoint = 0;
                if (pbarPerformMaintenance != null)
                {
                    // The bar continues from its current value so this task fills only its own
                    // slice of pbarPortionForSimpleTask points.
                    pbarStartingPoint = pbarPerformMaintenance.Value;
                }

                if (progressForm != null)
                {
                    // The form is primed with the total and a zero count before it is shown.
                    progressForm.TotalRecordCount = totalNumberOfInvoices;
                    progressForm.RefreshProgress(0, string.Empty);
                    progressForm.Show();
                }

                foreach (string rowString in listOfRows1)
                {
                    rowValues = MBString.ConvertToStringArray(rowString);
                    Application.DoEvents();
                    // Cancelling closes the form and stops the loop. Rows already deleted stay
                    // deleted in the caller's transaction, and the method still returns true.
                    if (progressForm != null && progressForm.Cancel)
                    {
                        progressForm.Close();
                        break;
                    }

                    recordCount++;

                    // Don't delete where match found in ACPPMT.
                    // Additional check on ACPPMT table to see if we should bother investing.
                    string fieldNames2 = "recnum";
                    // rowValues[1] is the acpinv recnum. Any acppmt row with the same recnum and a
                    // later postyr keeps the invoice.
                    string stSQL2 = "Select " + fieldNames2 + " from acppmt where postyr > " + maxFiscalYear.ToString() + " and recnum = " + MBString.Str_Num_Val(rowValues[1]).ToString();
                    int payablesPostedAfterCutoffCount = MiddleMan.Dbs_Qry_Cnt(transaction, stSQL2, false);
                    // Skipped invoices do not update the progress display. The next deletion
                    // catches up because the formula uses recordCount.
                    if (payablesPostedAfterCutoffCount == 0) // Do nothing if there is a match.
                    {
                        Application.DoEvents();
                        // Attachments are removed and the counter raised only when the invoice row
                        // itself was deleted.
                        if (MiddleMan.DeleteRecord(transaction, "acpinv", rowValues[1], "recnum"))
                        {
                            Application.DoEvents();
                            AttachmentsManager.DeleteAttachments(transaction, "acpinv", MBString.Str_Num_Val(rowValues[1]));
                            Application.DoEvents();
                            numberInvoicesRemoved++;
                        }

                        if (pbarPerformMaintenance != null)
                        {
                            // Example: bar at 65, portion 7, 10 invoices. After the third invoice
                            // the bar reads 65 + 7*3/10 = 67.
                            pbarPerformMaintenance.Value = Math.Min(100, pbarStartingPoint + pbarPortionForSimpleTask * recordCount / totalNumberOfInvoices);
                        }

                        if (progressForm != null)
                        {
                            progressForm.RefreshProgress(recordCount, string.Empty);
                        }

                        Application.DoEvents();
                    }
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex, "", "");
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// ProgressBar variant of the service invoice purge; it passes no ProgressIndicator.
        /// </summary>
        public static bool RemoveServiceInvoices(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, string cutoffDate, int maxFiscalYear, ref int numberInvoicesRemoved)
        {
            return RemoveServiceInvoices(transaction, pbarPerformMaintenance, pbarPortionForSimpleTask, null, cutoffDate, maxFiscalYear, ref numberInvoicesRemoved);
        }

        /// <summary>
        /// ProgressIndicator variant; it passes no bar and a zero portion.
        /// </summary>
        public static bool RemoveServiceInvoices(Transaction transaction, ProgressIndicator progressForm, string cutoffDate, int maxFiscalYear, ref int numberInvoicesRemoved)
        {
            return RemoveServiceInvoices(transaction, null, 0, progressForm, cutoffDate, maxFiscalYear, ref numberInvoicesRemoved);
        }

        /// <summary>
        /// Deletes service invoices with status 4 or 5 dated by invdte, and those with status 8
        /// dated by orddte. For each deleted invoice that has an ordnum, it clears that number from
        /// job cost, payroll and timesheet rows and unlinks matching purchase orders.
        /// </summary>
        public static bool RemoveServiceInvoices(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, ProgressIndicator progressForm, string cutoffDate, int maxFiscalYear, ref int numberInvoicesRemoved)
        {
            bool returnValue = true;
            int recordCount = 0;

            try
            {
                // Index 1 holds recnum and index 2 holds ordnum.
                string[] rowValues = new string[3];
                // Remove POST-Paid and CLOSED - SERVICE invoice records...  but not if the service invoice is app'd.
                string fieldNames1 = "recnum,ordnum";
                // Built in parts so the date limits are optional. With a cutoff the result reads
                // (((status = 4 or status = 5) And invdte <= #cutoff#) Or (status = 8 And orddte
                // <= #cutoff#)). An empty cutoff leaves only the status tests.
                string stSQL1 = "Select " + fieldNames1 + " from srvinv where (((status = 4 or status = 5)";
                if (cutoffDate.Length > 0)
                {
                    stSQL1 = stSQL1 + " And invdte <= #" + cutoffDate + "#";
                }
                stSQL1 += ") Or (status = 8";
                if (cutoffDate.Length > 0)
                {
                    stSQL1 = stSQL1 + " And orddte <= #" + cutoffDate + "#";
                }
                stSQL1 += "))";
                // Ignore service invoices that have posted transactions after the cutoff.
                if (maxFiscalYear > 0)
                {
                    // A maxFiscalYear of 0 or less removes the posting-year limit.
                    stSQL1 = stSQL1 + " and postyr <= " + maxFiscalYear.ToString();
                }
                RowData rowData1 = MiddleMan.ReadData(transaction, stSQL1);
                List<string> listOfRows1 = rowData1.GetFieldData();
                int totalNumberOfInvoices = listOfRows1.Count;
                int pbarStartingPoint = 0;
                if (pbarPerformMaintenance != null)
                {
                    pbarStartingPoint = pbarPerformMaintenance.Value;
                }

                if (progressForm != null)
                {
                    progressForm.TotalRecordCount = totalNumberOfInvoices;
                    progressForm.RefreshProgress(0, string.Empty);
                    progressForm.Show();
                }

                Application.DoEvents();
                foreach (string rowString in listOfRows1)
                {
                    rowValues = MBString.ConvertToStringArray(rowString);
                    if (progressForm != null && progressForm.Cancel)
                    {
                        progressForm.Close();
                        break;
                    }

                    recordCount++;

                    // Don't delete where match found in SRVPMT.
                    // Additional check on SRVPMT table to see if we should bother investing.
                    string fieldNames2 = "recnum";
                    string stSQL2 = "Select " + fieldNames2 + " from srvpmt where postyr > " + maxFiscalYear.ToString() + " and recnum = " + MBString.Str_Num_Val(rowValues[1]).ToString();
                    // When maxFiscalYear is 0 or less, the srvpmt lookup is skipped and the count
                    // is taken as zero, so every selected invoice is eligible.
                    int payablesPostedAfterCutoffCount = maxFiscalYear > 0 ? MiddleMan.Dbs_Qry_Cnt(transaction, stSQL2, false) : 0;
                    if (payablesPostedAfterCutoffCount == 0) // Do nothing if there is a match.
                    {
                        Application.DoEvents();
                        // Unlike the payable routine, there is no DoEvents between this delete and
                        // the attachment delete.
                        if (MiddleMan.DeleteRecord(transaction, "srvinv", rowValues[1], "recnum"))
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "srvinv", MBString.Str_Num_Val(rowValues[1]));
                            Application.DoEvents();
                            numberInvoicesRemoved++;
                            // An empty ordnum means nothing else refers to this invoice by order
                            // number.
                            if (rowValues[2].Length > 0)
                            {
                                // Update all the Job Cost records.
                                string wrkord = MBString.Str_Pad_Wrd(rowValues[2], 20, false).Replace("'", "''");
                                string fieldNames4 = "recnum";
                                string stSQL4 = "Select " + fieldNames4 + " from jobcst where Ucase$(wrkord)  = '" + wrkord + " '";
                                // Dbs_Upd_Qry sets the named field to the given value on every row
                                // the select finds. Here wrkord is set to an empty string.
                                MiddleMan.Dbs_Upd_Qry(transaction, stSQL4, "wrkord", "");
                                Application.DoEvents();

                                // Update all the Employee Pay records.
                                string fieldNames6 = "paydte";
                                // Payroll rows are selected by paydte, but the same wrkord value
                                // is cleared.
                                string stSQL6 = "Select " + fieldNames6 + " from dlypyr where Ucase$(wrkord)  = '" + wrkord + " '";
                                MiddleMan.Dbs_Upd_Qry(transaction, stSQL6, "wrkord", "");
                                Application.DoEvents();

                                // Update all the Timesheet records.
                                string fieldNames7 = "recnum";
                                string stSQL7 = "Select " + fieldNames7 + " from tmcdln where Ucase$(wrkord)  = '" + wrkord + " '";
                                MiddleMan.Dbs_Upd_Qry(transaction, stSQL7, "wrkord", "");
                                Application.DoEvents();

                                // Unlink all the Purchase Order records.
                                string fieldNames8 = "recnum";
                                // Only purchase orders with docsrc 4 whose docnum matches the
                                // order number are affected.
                                string stSQL8 = "Select " + fieldNames8 + " from pchord where docsrc = 4 and Ucase$(docnum)  = '" + wrkord + " '";
                                string fieldNames8b = "docsrc\tdocnum";
                                string values8 = "0\t";
                                // Field names and values are paired by tab position: docsrc
                                // becomes 0 and docnum becomes empty.
                                MiddleMan.Dbs_Upd_Qry(transaction, stSQL8, fieldNames8b, values8);
                                Application.DoEvents();
                            }
                        }

                        if (pbarPerformMaintenance != null)
                        {
                            pbarPerformMaintenance.Value = Math.Min(100, pbarStartingPoint + pbarPortionForSimpleTask * recordCount / totalNumberOfInvoices);
                        }

                        if (progressForm != null)
                        {
                            progressForm.RefreshProgress(recordCount, string.Empty);
                        }

                        Application.DoEvents();
                    }
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex, "", "");
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// ProgressBar variant of the purchase order purge.
        /// </summary>
        public static bool RemovePurchaseOrders(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, string cutoffDate, ref int numberPurchaseOrdersRemoved)
        {
            return RemovePurchaseOrders(transaction, pbarPerformMaintenance, pbarPortionForSimpleTask, null, cutoffDate, ref numberPurchaseOrdersRemoved);
        }

        /// <summary>
        /// ProgressIndicator variant of the purchase order purge.
        /// </summary>
        public static bool RemovePurchaseOrders(Transaction transaction, ProgressIndicator progressForm, string cutoffDate, ref int numberPurchaseOrdersRemoved)
        {
            return RemovePurchaseOrders(transaction, null, 0, progressForm, cutoffDate, ref numberPurchaseOrdersRemoved);
        }

        /// <summary>
        /// Deletes purchase orders that are not tied to a job (jobnum 0) and have status 4,
        /// optionally only those ordered before the cutoff.
        /// </summary>
        public static bool RemovePurchaseOrders(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, ProgressIndicator progressForm, string cutoffDate, ref int numberPurchaseOrdersRemoved)
        {
            int recordCount = 0;
            bool returnValue = true;

            try
            {
                string[] rowValues = new string[2];
                // Remove Jobless POST-Purchased purchase orders.
                string fieldNames1 = "recnum";
                // This query does not test any posting year.
                string stSQL1 = "Select " + fieldNames1 + " from pchord where jobnum = 0 And status = 4";
                if (cutoffDate.Length > 0)
                {
                    // The cutoff here is exclusive (<). The service invoice query uses <=.
                    stSQL1 = stSQL1 + " and orddte < #" + cutoffDate + "#";
                }
                RowData rowData1 = MiddleMan.ReadData(transaction, stSQL1);
                List<string> listOfRows1 = rowData1.GetFieldData();
                int totalNumberOfPurchaseOrders = listOfRows1.Count;
                int pbarStartingPoint = 0;
                if (pbarPerformMaintenance != null)
                {
                    pbarStartingPoint = pbarPerformMaintenance.Value;
                }

                if (progressForm != null)
                {
                    progressForm.TotalRecordCount = totalNumberOfPurchaseOrders;
                    progressForm.RefreshProgress(0, string.Empty);
                    progressForm.Show();
                }

                foreach (string rowString in listOfRows1)
                {
                    rowValues = MBString.ConvertToStringArray(rowString);
                    Application.DoEvents();
                    if (progressForm != null && progressForm.Cancel)
                    {
                        progressForm.Close();
                        break;
                    }

                    recordCount++;

                    // rowValues[1] is the pchord recnum.
                    if (MiddleMan.DeleteRecord(transaction, "pchord", rowValues[1], "recnum"))
                    {
                        Application.DoEvents();
                        AttachmentsManager.DeleteAttachments(transaction, "pchord", MBString.Str_Num_Val(rowValues[1]));
                        Application.DoEvents();
                        numberPurchaseOrdersRemoved++;
                    }

                    // Progress is updated for every row, including rows whose delete returned
                    // false.
                    if (pbarPerformMaintenance != null)
                    {
                        pbarPerformMaintenance.Value = Math.Min(100, pbarStartingPoint + pbarPortionForSimpleTask * recordCount / totalNumberOfPurchaseOrders);
                    }

                    if (progressForm != null)
                    {
                        progressForm.RefreshProgress(recordCount, string.Empty);
                    }

                    Application.DoEvents();
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex, "", "");
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// ProgressBar variant of the allocation purge.
        /// </summary>
        public static bool RemoveInventoryAllocations(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, string cutoffDate, ref int numberInventoryAllocationsRemoved)
        {
            return RemoveInventoryAllocations(transaction, pbarPerformMaintenance, pbarPortionForSimpleTask, null, cutoffDate, ref numberInventoryAllocationsRemoved);
        }

        /// <summary>
        /// ProgressIndicator variant of the allocation purge.
        /// </summary>
        public static bool RemoveInventoryAllocations(Transaction transaction, ProgressIndicator progressForm, string cutoffDate, ref int numberInventoryAllocationsRemoved)
        {
            return RemoveInventoryAllocations(transaction, null, 0, progressForm, cutoffDate, ref numberInventoryAllocationsRemoved);
        }

        /// <summary>
        /// Deletes inventory allocations that are not tied to a job (jobnum 0), optionally only
        /// those with a trndte before the cutoff. Allocations with status 3 are reversed through
        /// InventoryProcessor before deletion.
        /// </summary>
        public static bool RemoveInventoryAllocations(Transaction transaction, ProgressBar pbarPerformMaintenance, int pbarPortionForSimpleTask, ProgressIndicator progressForm, string cutoffDate, ref int numberInventoryAllocationsRemoved)
        {
            int recordCount = 0;
            bool returnValue = true;

            try
            {
                // Index 1 holds recnum and index 2 holds status.
                string[] rowValues = new string[3];
                // Remove jobless inventory allocations.
                string fieldNames1 = "recnum,status";
                string stSQL1 = "Select " + fieldNames1 + " from invalc where jobnum = 0";
                if (cutoffDate.Length > 0)
                {
                    stSQL1 = stSQL1 + " and trndte < #" + cutoffDate + "#";
                }
                RowData rowData1 = MiddleMan.ReadData(transaction, stSQL1);
                List<string> listOfRows1 = rowData1.GetFieldData();
                int totalNumberOfAllocations = listOfRows1.Count;
                int pbarStartingPoint = 0;
                if (pbarPerformMaintenance != null)
                {
                    pbarStartingPoint = pbarPerformMaintenance.Value;
                }

                if (progressForm != null)
                {
                    progressForm.TotalRecordCount = totalNumberOfAllocations;
                    progressForm.RefreshProgress(0, string.Empty);
                    progressForm.Show();
                }

                foreach (string rowString in listOfRows1)
                {
                    rowValues = MBString.ConvertToStringArray(rowString);
                    Application.DoEvents();
                    if (progressForm != null && progressForm.Cancel)
                    {
                        progressForm.Close();
                        break;
                    }

                    recordCount++;
                    // Only status 3 counts as on hold. Every other status is deleted without a
                    // reversal.
                    bool allocationOnHold = (MBString.Str_Num_Val(rowValues[2]) == 3);
                    if (allocationOnHold)
                    {
                        // Return inventory to original stock.
                        InventoryProcessor.Rev_Hld(transaction, MBString.Str_Num_Val(rowValues[1]));
                    }

                    // The hold reversal has already run before this delete is attempted.
                    if (MiddleMan.DeleteRecord(transaction, "invalc", rowValues[1], "recnum"))
                    {
                        Application.DoEvents();
                        AttachmentsManager.DeleteAttachments(transaction, "invalc", MBString.Str_Num_Val(rowValues[1]));
                        Application.DoEvents();
                        numberInventoryAllocationsRemoved++;
                    }

                    if (pbarPerformMaintenance != null)
                    {
                        // Same slice formula as the other purges, relative to the bar value when
                        // the task started.
                        pbarPerformMaintenance.Value = Math.Min(100, pbarStartingPoint + pbarPortionForSimpleTask * recordCount / totalNumberOfAllocations);
                    }

                    if (progressForm != null)
                    {
                        progressForm.RefreshProgress(recordCount, string.Empty);
                    }

                    Application.DoEvents();
                }
            }
            catch (SQLException ex)
            {
                Log.Exception(ex, "", "");
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Walks the given employee record numbers, optionally asking the user about each one. It
        /// deletes each employee's remids rows and then tries to delete the employee. If the delete
        /// fails and the employee is active, it sets the employee inactive; if it succeeds, it
        /// deletes the email list, fax list and attachments.
        /// </summary>
        public static void RemoveEmployees(Transaction transaction, List<decimal> employees, bool approveEachEmployeeRemoval, out int numberEmployeesRemoved, out int numberEmployeesInactivated, ProgressBar progressBar1, bool forceProgressBarVisibility, int pbarPortionForThisTask = 100)
        {
            int totalCount = 0;
            int itemCount = 0;
            // The out counters are set before the empty check, so an empty list reports zero for
            // both.
            numberEmployeesRemoved = 0;
            numberEmployeesInactivated = 0;
            if (employees.Count > 0)
            {
                totalCount = employees.Count;
                int pbarStartingPoint = 0;
                if (progressBar1 != null)
                {
                    pbarStartingPoint = progressBar1.Value;
                    // The bar is shown when the caller forces it or when there are more than 50
                    // employees.
                    progressBar1.Visible = forceProgressBarVisibility || employees.Count > 50;
                }

                foreach (decimal recordNumber in employees)
                {
                    // Reads fulfst and inactv tab-separated. The first piece is shown in the
                    // prompt, and the second decides whether the employee counts as active.
                    string fulfillmentStatusString = MiddleMan.GetField(transaction, "employ", "fulfst,inactv", recordNumber.ToString(), "recnum");
                    string displayName = MBString.Str_Nxt_Stx(ref fulfillmentStatusString, "\t");
                    // An inactv value of 0 means active. Only active employees can be counted as
                    // inactivated below.
                    bool isActive = (MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fulfillmentStatusString, "\t")) == 0.0m);
                    // Without approval every employee proceeds. With approval, any answer other
                    // than No proceeds.
                    if (!approveEachEmployeeRemoval
                        || MBMessageBox.mbMsgBox("Do you want to remove employee " + recordNumber.ToString() + " - " + displayName + "?", MBMessageBox.DialogButtons.YesNo) != MBMessageBox.DialogResponses.No)
                    {
                        // Only employees that proceed advance the bar, so declined ones leave it
                        // short of the full portion. Example: start 0, portion 100, 4 employees,
                        // all approved: 25, 50, 75, 100.
                        itemCount++;
                        if (progressBar1 != null)
                            progressBar1.Value = Math.Min(100, pbarStartingPoint + pbarPortionForThisTask * itemCount / totalCount);
                        Application.DoEvents();

                        string stSQL1 = string.Empty;

                        // Delete all rows in remids attached to this employee.
                        stSQL1 = "Select recnum from remids where empnum = " + recordNumber.ToString();
                        // remids rows are deleted before the employee and stay deleted even when
                        // the employee row cannot be deleted.
                        MiddleMan.DeleteRecords(transaction, stSQL1);

                        // A false result means the employee row was not deleted. In that case the
                        // employee is kept, and may be inactivated.
                        bool isEmployeeRemoved = MiddleMan.DeleteRecordNoFailure(transaction, "employ", recordNumber.ToString(), "recnum");
                        if (isEmployeeRemoved)
                        {
                            numberEmployeesRemoved++;
                            Application.DoEvents();
                        }
                        else
                        {
                            // Couldn't delete it.  If the employee was active, set the inactive flag.
                            if (isActive)
                            {
                                // Sets employ.inactv to 1. Already inactive employees are neither
                                // updated nor counted.
                                MiddleMan.IsUpdatedField(transaction, "employ", "inactv", "1", recordNumber.ToString(), "recnum", false);
                                numberEmployeesInactivated++;
                                Application.DoEvents();
                            }
                        }

                        // The contact lists and attachments are left in place for employees that
                        // were only inactivated.
                        if (isEmployeeRemoved)
                        {
                            // Delete email list.
                            stSQL1 = "Select ent_id from emllst where ent_id = " + recordNumber.ToString() + " and enttyp = 'E '";
                            MiddleMan.DeleteRecords(transaction, stSQL1);

                            // Delete fax list.
                            stSQL1 = "Select ent_id from faxlst where ent_id = " + recordNumber.ToString() + " and enttyp = 'E '";
                            MiddleMan.DeleteRecords(transaction, stSQL1);
                            Application.DoEvents();

                            AttachmentsManager.DeleteAttachments(transaction, "employ", recordNumber);
                            Application.DoEvents();
                        }
                    }
                }
            }

            // The bar is hidden at the end even when the list was empty or the bar was never
            // shown.
            if (progressBar1 != null)
                progressBar1.Visible = false;
        }

        /// <summary>
        /// Clears payroll check records on one side of the first day of the year after archiveYear.
        /// It first unlinks job cost and equipment cost rows from those checks, then deletes the
        /// checks and their attachments. percentResponsible is the number of bar points this method
        /// may use.
        /// </summary>
        public static void RemovePayrollRecords(Transaction transaction, int archiveYear, bool isArchive, ProgressBar progressBar, int percentResponsible)
        {
            string stDatePortion = string.Empty;
            // The boundary is the first day of archiveYear + 1, inserted between # delimiters in
            // the filters below.
            string firstDayOfYearAfterArchiveYear = MBDate.CreateNewDateString(archiveYear + 1, 1, 1, false);
            if (isArchive)
            {
                // Archive mode targets checks dated on or after the boundary, which keeps
                // archiveYear and earlier.
                stDatePortion = "payrec.chkdte >= #" + firstDayOfYearAfterArchiveYear + "#";
            }
            else
            {
                // Purge mode targets checks dated before the boundary, which removes archiveYear
                // and earlier.
                stDatePortion = "payrec.chkdte < #" + firstDayOfYearAfterArchiveYear + "#";
            }

            // Reset payrec.
            // Update job cost.
            string stSQL1 = "Select jobcst.recnum from jobcst,payrec,jobcst inner join payrec on payrec.recnum = jobcst.payrec where jobcst.payrec > 0 and " + stDatePortion;
            // Job cost rows pointing at affected checks get payrec reset to 0 before the checks
            // are deleted, so no job cost row refers to a removed check.
            MiddleMan.Dbs_Upd_Qry(transaction, stSQL1, "payrec", "0");
            if (progressBar != null)
            {
                // Two points of this task's share are spent on the job cost step. The rest is left
                // for deleting checks.
                percentResponsible -= 2;
                progressBar.Value = Math.Min(100, progressBar.Value + 2);
                Application.DoEvents();
            }

            // Update equipment cost.
            stSQL1 = "Select eqpcst.recnum from eqpcst,payrec,eqpcst inner join payrec on payrec.recnum = eqpcst.payrec where eqpcst.payrec > 0 and " + stDatePortion;
            // Equipment cost rows are unlinked the same way, for one more point.
            MiddleMan.Dbs_Upd_Qry(transaction, stSQL1, "payrec", "0");
            if (progressBar != null)
            {
                percentResponsible -= 1;
                progressBar.Value = Math.Min(100, progressBar.Value + 1);
            }

            // Clear out PAYREC.
            Application.DoEvents();
            string[] rowValues = new string[2];
            stSQL1 = "Select recnum from payrec where " + stDatePortion;
            RowData rowData1 = MiddleMan.ReadData(transaction, stSQL1);
            List<string> listOfRows1 = rowData1.GetFieldData();
            // The delete loop measures progress from the bar value after the two unlink steps.
            int startingPoint = 0;
            if (progressBar != null)
            {
                startingPoint = progressBar.Value;
            }

            int totalNumberOfRows = listOfRows1.Count;
            int numberOfRowsProcessedSoFar = 0;
            if (totalNumberOfRows > 0)
            {
                foreach (string rowString1 in listOfRows1)
                {
                    rowValues = MBString.ConvertToStringArray(rowString1);
                    if (MiddleMan.DeleteRecord(transaction, "payrec", rowValues[1], "recnum"))
                    {
                        AttachmentsManager.DeleteAttachments(transaction, "payrec", MBString.Str_Num_Val(rowValues[1]));
                    }

                    numberOfRowsProcessedSoFar++;
                    if (progressBar != null)
                    {
                        // Example: percentResponsible 10 and a bar at 50. The unlink steps move it
                        // to 53. Four checks then move it to 54, 56, 58 and 60, which is the full
                        // 10 points.
                        progressBar.Value = Math.Min(100, startingPoint + percentResponsible * numberOfRowsProcessedSoFar / totalNumberOfRows);
                    }

                    Application.DoEvents();
                }
            }
            else
            {
                if (progressBar != null)
                {
                    // With nothing to delete, the bar jumps straight to the end of the remaining
                    // share.
                    progressBar.Value = Math.Min(100, startingPoint + percentResponsible);
                }

                Application.DoEvents();
            }

            // Runs only after a purge, not an archive, and only when payrec has no rows left.
            if (!isArchive && MiddleMan.Dbs_Qry_Cnt(transaction, "Select recnum from payrec", false) == 0)
            {
                using (Command iCommand = transaction.CreateCommand())
                {
                    // DBCC CHECKIDENT with RESEED 0 resets the identity seed of payrec to 0, so
                    // its numbering restarts for the next inserted row.
                    iCommand.ExecuteNonQuery(string.Format("DBCC CHECKIDENT ([payrec], RESEED, 0)"));
                }
            }
        }
    }
}
