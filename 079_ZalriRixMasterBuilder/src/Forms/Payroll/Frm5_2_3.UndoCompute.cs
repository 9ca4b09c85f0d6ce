/*
 * Undoes the final payroll computation for a list of selected payroll records, one record at a
 * time, and adds helpers that read payroll, employee and local-tax rows through an open
 * transaction. UncomputePayroll asks the user to confirm, then walks the record list from
 * Clc_Rcd_Lst. It refuses a record whose check year is too old, that sits in a direct deposit
 * batch, or whose job costs are on a posted T&M invoice; it also warns about T&M costs and asks
 * once whether check numbers should be reset. Each accepted record is reverted in its own
 * transaction, committed, and followed by an audit of that employee. Success, failure and skip
 * counters feed a closing summary. The locality helpers group local taxes by the tags "[SHS]" and
 * "[PFA]" in district names, together with the district numbers listed in parentheses.
 */
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;

internal partial class Frm5_2_3 : VbxForm
{
    /// <summary>
    /// Every record gets its own transaction from the given connection. A failing record is rolled
    /// back alone, and records committed earlier in the same run stay reverted.
    /// </summary>
    private void UncomputePayroll(NorveTor.SQL.Connection connection)
    {
        // This character is put in front of each listed item in the dialog texts below.
        var cnt = Convert.ToChar(0x2022);
        // Nothing has been changed when the user cancels here, so returning leaves the database
        // untouched.
        if (MBMessageBox.mbMsgBox("Important: You are about to undo final computations for payroll records that have a 2-Computed status and 1-Regular or 2-Bonus payroll type." +
                                  "\n\nThis process will result in the following changes:" +
                                  "\n   " + cnt + " Payroll records will revert to 1-Open status." +
                                  "\n   " + cnt + " Employee records will be updated accordingly." +
                                  "\n   " + cnt + " Job and equipment costs will be deleted." +
                                  "\n\nClick OK to continue.", 257) == MBMessageBox.mbCancel)
        {
            return; //Cancelled
        }
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        // recProcessed counts every record taken from the list, whether it fails, is skipped or
        // succeeds. When a break ends the run, the records not yet reached are added to
        // recSkipped. Example: with 10 records and a cancel on the 4th, the 6 that remain are
        // counted as skipped.
        int recToProcess = 0, recProcessed = 0, recSuccess = 0, recSkipped = 0, recFail = 0;
        // The check-number question is asked at most once per run, and resetCheckNum then applies
        // to every later record.
        bool resetCheckNum = false, resetCheckNumPrompted = false; ;
        // fiscalStart is read from dbprps.pryear. Records whose check year is earlier than
        // fiscalStart - 1 are refused. Records dated in fiscalStart - 1 also have their prior-year
        // sick-hours summary unset during the undo.
        int fiscalStart = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));

        // Custom pay types are loaded once and passed to every Pay_Upd_Pyr call.
        List<PayType> payTypeList = Payroll.GetCustomPayTypes(connection);

        // Clc_Rcd_Lst returns the selected record numbers as one delimited string and sets
        // recToProcess through ref. An empty list ends the method before any dialog is shown.
        string recordList = Clc_Rcd_Lst(ref recToProcess, true);
        if (recordList.Length == 0)
        {
            return;
        }
        // Each pass removes the first record number from recordList through Str_Nxt_Str, so the
        // loop ends once every entry has been consumed or a break stops it.
        while (recordList != "")
        {
            recProcessed += 1;
            // Integer percentage; for example, the 3rd of 8 records gives 300 / 8 = 37.
            ProgressBar1.Value = (100 * recProcessed) / recToProcess;

            decimal recNumb = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref recordList));

            // The four columns come back in one string and are read off in the same order they are
            // listed here: employee, check date, check number, direct deposit batch.
            string pyDat = MiddleMan.GetField(connection, "payrec", "empnum,chkdte,chknum,ddpbch", recNumb.ToString(), "recnum");
            decimal empNum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pyDat));
            int pyrYear = MBDate.GetYearValue(MBString.Str_Nxt_Stx(ref pyDat));
            string checkNum = MBString.Str_Nxt_Stx(ref pyDat);
            // A batch number above zero means the record went into a direct deposit file that has
            // not been retracted.
            decimal directDepositBatchNum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pyDat));

            // Don't allow for payroll year prior to "fiscal start" -1
            if (pyrYear < fiscalStart - 1)
            {
                string checkOrCheque = (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) ? "check" : "cheque";
                DialogResult cont = (DialogResult)MBMessageBox.mbMsgBox("Unable to undo final computation for payroll record " + recNumb.ToString() + ". This record has a " + checkOrCheque + " date earlier than January " + (fiscalStart - 1).ToString() + ".", 257);
                // OK counts this record as failed and moves on to the next one. Any other answer
                // counts it as failed and marks all remaining records as skipped. recProcessed
                // already includes the current record, so it is not counted twice.
                if (cont == DialogResult.OK)
                {
                    recFail += 1;
                    continue;
                }
                else
                {
                    recFail += 1;
                    recSkipped += (recToProcess - recProcessed);
                    break; //we're done 
                }
            }

            //Don't allow for checks(or electronic payroll) processed in DD files, that have not been retracted
            if (directDepositBatchNum > 0)
            {
                DialogResult cont = (DialogResult)MBMessageBox.mbMsgBox("Unable to undo final computation for payroll record " + recNumb.ToString() + ". This record was processed for direct deposit in batch# " + directDepositBatchNum.ToString() + ".\n\nTo undo the final computation for this record, first retract the direct deposit batch in 5-2-5 Direct Deposit File Manager.", 257);
                if (cont == DialogResult.OK)
                {
                    recFail += 1;
                    continue;
                }
                else
                {
                    recFail += 1;
                    recSkipped += recToProcess - recProcessed;
                    break; //we're done 
                }
            }

            // If there are T&M costs on this record, display a warning
            string jobNumCol = "jobcst.jobnum";
            // Only active job cost rows linked to this payroll record through payrec trigger the
            // warning.
            string sqlJobCstFrom = "Select " + jobNumCol + " from jobcst where payrec = " + recNumb.ToString() + " and active = 1";
            RowData sqlJobCstData = MiddleMan_Extensions.ReadData(connection, sqlJobCstFrom);
            if (sqlJobCstData.Count() > 0)
            {
                string uniqueJobNumList = string.Empty;
                int uniqueJobNumCount = 0;

                List<string> sqlJobCstDataFields = sqlJobCstData.GetFieldData();
                // Duplicates are dropped by looking for "job, " in the text built so far. Example:
                // rows 12, 12, 15 give "12, 15, " and a count of 2.
                foreach (string row in sqlJobCstDataFields)
                {
                    if (uniqueJobNumList.Contains(row + ", ") == false)
                    {
                        uniqueJobNumList += row + ", ";
                        uniqueJobNumCount += 1;
                    }
                }
                // trim the last comma and space
                uniqueJobNumList = uniqueJobNumList.Substring(0, uniqueJobNumList.Length - 2);

                var invoiceOrInvoices = "invoices";
                var jobOrJobs = "jobs";
                // Singular wording is used only when exactly one distinct job number was found.
                if (uniqueJobNumCount == 1)
                {
                    invoiceOrInvoices = "invoice";
                    jobOrJobs = "job";
                }

                DialogResult cont = (DialogResult)MBMessageBox.mbMsgBox("Warning: The program is processing T&M costs for payroll record " + recNumb.ToString() + "." +
                                     "\n\nUndoing the final computation for this record can adversely affect the billing process. If you continue, you should recompute and review the affected T&M " + invoiceOrInvoices + " for " + jobOrJobs + " " + uniqueJobNumList + "." +
                                     "\n\nDo you want to undo the final computation for this record?" +
                                     "\n   " + cnt + " To skip this record, select No." +
                                     "\n   " + cnt + " To stop the entire process, select Cancel.", 259);

                // No skips only this record. Cancel counts this record and all remaining records
                // as skipped. Yes falls through to the next checks.
                if (cont == DialogResult.No)
                {
                    recSkipped += 1;
                    continue;
                }
                else if (cont == DialogResult.Cancel)
                {
                    recSkipped += 1;
                    recSkipped += (recToProcess - recProcessed);
                    break; //we're done
                }
            }

            // The question is triggered by the first record that reaches this point with a check
            // number other than "0000". Records handled before that point keep their check
            // numbers. Answering No leaves resetCheckNum false and the question is not asked
            // again.
            if (!resetCheckNumPrompted && (checkNum != "0000"))
            {
                resetCheckNumPrompted = true;
                // The wording follows the product edition; only the United States edition says
                // "Check#".
                string chequeOrCheck = (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) ? "Check#" : "Cheque#";

                //Ask once if user want to reset all check/cheque nums to zero?
                DialogResult cont = (DialogResult)MBMessageBox.mbMsgBox("Payroll record " + recNumb.ToString() + " already has a " + chequeOrCheck + ".\n\nDo you want to reset the " + chequeOrCheck + " to '0000' on this and all subsequent records included in this process?", 3);
                if (cont == DialogResult.Yes)
                {
                    resetCheckNum = true;
                }
                else if (cont == DialogResult.Cancel)
                {
                    recSkipped += 1;
                    recSkipped += (recToProcess - recProcessed);
                    break; //we're done
                }
            }

            //Don't allow for invoices with job cost for this payroll
            string invError = "";
            // A nonzero result from Vfy_Cst_Vod blocks the undo for this record. The OK and Cancel
            // handling matches the earlier refusals.
            if (GL.Vfy_Cst_Vod(connection, recNumb, true, false, true, out invError) != 0)
            {
                DialogResult cont = (DialogResult)MBMessageBox.mbMsgBox("Unable to undo final computation for payroll record " + recNumb.ToString() + ". Job costs from this record are included on a posted T&M invoice.", 257);
                if (cont == DialogResult.OK)
                {
                    recFail += 1;
                    continue;
                }
                else
                {
                    recFail += 1;
                    recSkipped += (recToProcess - recProcessed);
                    break; //we're done
                }
            }

            // Undo the final computation
            try
            {
                // The using block disposes the transaction after either the commit path or the
                // rollback path has run.
                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                {
                    // Update Updates the payroll record status, the employee balances and the backup record
                    if (DBPayrollFunctions.Pay_Upd_Pyr(transaction, null, -1, recNumb, payTypeList) == 0)
                    {
                        // Delete associated JobCst and EqpCst records
                        var whereCond = new Dictionary<string, string>();
                        // Job and equipment cost rows are keyed to the payroll record by payrec.
                        // The pstpyr rows are then deleted by recnum, reusing the same dictionary
                        // after Clear.
                        whereCond.Add("payrec", recNumb.ToString());
                        MiddleMan.DeleteRecord(transaction, "jobcst", whereCond);
                        MiddleMan.DeleteRecord(transaction, "eqpcst", whereCond);

                        whereCond.Clear();
                        whereCond.Add("recnum", recNumb.ToString());
                        MiddleMan.DeleteRecord(transaction, "pstpyr", whereCond);

                        // Only records from the year before fiscalStart need the prior-year
                        // sick-hours summary unset. GetPayrollRecord reads through the same
                        // transaction, so it sees the uncommitted changes made above.
                        if (pyrYear == fiscalStart - 1)
                        {
                            PayrollRecord payrollRecord = GetPayrollRecord(transaction, recNumb);
                            Payroll.UpdateEmployeeStateSickHoursSummaryForPriorYear(transaction, payrollRecord, true); //Unset
                        }

                        // cols and vals are parallel tab-separated lists. With the reset option
                        // they become "status\tchknum" and "1\t0000", so the record returns to
                        // status 1.
                        string cols = "status";
                        string vals = "1";
                        if (resetCheckNum)
                        {
                            cols += "\tchknum";
                            vals += "\t0000";
                        }

                        MiddleMan.IsUpdatedField(transaction, "payrec", cols, vals, recNumb.ToString(), "recnum", false);
                        recSuccess += 1;
                        // The employee audit below runs only after this commit. It is given
                        // freshly created progress and label controls that are never placed on the
                        // form.
                        transaction.Commit();

                        // Rerun the payroll audit for the employee
                        ProgressBar auditProgressBar = new ProgressBar();
                        Label auditStatusLabel = new Label();
                        Label auditDetailLabel = new Label();
                        string auditMessage, auditDetail;
                        PayrollAudit.Payroll_Audit(GateKeeper.GetProductEdition(), fiscalStart, true, empNum, true, ref auditProgressBar, ref auditStatusLabel, ref auditDetailLabel, true, out auditMessage, out auditDetail, 0, 100);
                    }
                    else
                    {
                        // cont stays None unless the transaction reports errors. In that case the
                        // record is counted as failed, and the loop continues without showing any
                        // message.
                        DialogResult cont = DialogResult.None;

                        if (transaction.HasErrors())
                        {
                            using (ScrollableMessage sb = new ScrollableMessage(GateKeeper.FullProdName,
                                DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                // The concatenated transaction errors are shown in a scrollable
                                // box. Choosing Cancel there stops the whole run after the
                                // rollback.
                                cont = sb.Show(transaction.CreateConcatenatedError(),
                                    (ScrollableMessage.MsgBoxIcon)MBMessageBox.MB_ICON_STOP, ScrollableMessage.MsgBoxButtons.OKCancel);
                            }
                        }

                        recFail += 1;
                        // Rolls back whatever Pay_Upd_Pyr changed before it returned a nonzero
                        // result.
                        transaction.Rollback();
                        if (cont == DialogResult.Cancel)
                        {
                            recSkipped += (recToProcess - recProcessed);
                            break; //we're done
                        }
                    }
                }
            }
            catch (NorveTor.SQL.Exceptions.SQLException ex)
            {
                // Any SQL exception inside the transaction block stops the whole run. It is logged
                // and shown, the current record counts as failed, and the rest count as skipped.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                recFail += 1;
                recSkipped += (recToProcess - recProcessed);
                break; //we're done
            }
        }

        // Reached after the list is exhausted or a break ends the run; the cursor and progress bar
        // are restored either way.
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        ProgressBar1.Value = 0;
        StatusBar1.Items[0].Text = "Undoing final computation is complete";

        // The summary joins up to three parts with "; " and ends with a period. Example: 3
        // successes, 1 failure and 0 skips give "3 records were processed successfully; one record
        // could not be processed."
        string msg = string.Empty;
        if (recSuccess == 0)
        {
            msg = "No records were processed successfully";
        }
        else if (recSuccess == 1)
        {
            msg = "One record was processed successfully";
        }
        else
        {
            msg = recSuccess.ToString() + " records were processed successfully";
        }
        if (recFail > 0)
        {
            msg += "; ";
            if (recFail == 1)
            {
                msg += "one record could not be processed";
            }
            else
            {
                msg += recFail.ToString() + " records could not be processed";
            }
        }
        if (recSkipped > 0)
        {
            msg += "; ";
            if (recSkipped == 1)
            {
                msg += "one record was skipped";
            }
            else
            {
                msg += recSkipped.ToString() + " records were skipped";
            }
        }
        msg += ".";

        MBMessageBox.mbMsgBox(GateKeeper.FullProdName + " has finished undoing final computations.\n\n" + msg, 64, "");
    }

    /// <summary>
    /// Builds a PayrollRecord from one payrec row through the given transaction. Each Str_Nxt_Str
    /// call takes the next value from empInfo, so reads must follow the order of cols exactly.
    /// Adding a column means adding its read at the same position. Numeric fields go through
    /// Str_Num_Val, and text fields are kept as strings.
    /// </summary>
    private PayrollRecord GetPayrollRecord(NorveTor.SQL.Transaction transaction, decimal record)
    {
        PayrollRecord payrollRecord = new PayrollRecord();
        payrollRecord.RecordNumber = record;
        string cols = "empnum,qtrnum,strprd,payprd,perdim,chkdte,grspay,salary," +
            "vacatn,payrt1,payrt2,payrt3,taxste,paytyp,advnce,_idnum,accsck,fedsck," +
            "ovthrs,ovtpay,prmhrs,prmpay,ttlhrs,status";
        string empInfo = MiddleMan.GetField(transaction, "payrec", cols, record.ToString(), "recnum");
        payrollRecord.EmployeeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.QuaterNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.PeriodStart = MBString.Str_Nxt_Str(1, ref empInfo);
        payrollRecord.PeriodEnd = MBString.Str_Nxt_Str(1, ref empInfo);
        payrollRecord.PerDiem = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.CheckDate = MBString.Str_Nxt_Str(1, ref empInfo);
        payrollRecord.GrossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.Salary = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.Vacation = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.PayRate1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.PayRate2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.PayRate3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.TaxState = MBString.Str_Nxt_Str(1, ref empInfo);
        payrollRecord.PayType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.Advance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.IDNumber = MBString.Str_Nxt_Str(1, ref empInfo);
        payrollRecord.AccruedSick = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.AccruedFederalSick = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.OvertimeHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.OvertimePay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.PremiumHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.PremiumPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.TotalHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        payrollRecord.Status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        return payrollRecord;
    }

    /// <summary>
    /// Builds an Employee from the employ row whose recnum equals the employee number. Values are
    /// taken from empInfo in the order of cols. The four values after _idnum (usrdf1, usrdf2,
    /// faxnum, pagnum) are held as factor strings instead of being stored on the employee.
    /// </summary>
    private Employee GetEmployeeRecord(NorveTor.SQL.Transaction transaction, decimal record)
    {
        Employee employee = new Employee();
        employee.EmployeeNumber = record;
        string cols = "payprd,paypst,advdue,loctax,taxste,qt1grs,qt2grs,qt3grs,qt4grs,qt1fic,qt2fic,qt3fic,qt4fic,qt1med,qt2med,qt3med,qt4med,dtebth,wrkcmp,locwrk,othded,nthzne,lbspfn,addtax,vacdue,_idnum,usrdf1,usrdf2,faxnum,pagnum,fulfst,state_,w4_1_c,w4_2_c,w4_3__,w4_4_a,w4_4_b,w4_4_c";
        string empInfo = MiddleMan.GetField(transaction, "employ", cols, record.ToString(), "recnum");
        employee.PayPeriod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Position = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.AdvancesDue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.PayrollLocale = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.TaxState = MBString.Str_Nxt_Str(1, ref empInfo);
        employee.Qtr1Gross = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr2Gross = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr3Gross = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr4Gross = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr1Fica = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr2Fica = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr3Fica = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr4Fica = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr1Med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr2Med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr3Med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.Qtr4Med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.DateOfBirth = MBString.Str_Nxt_Str(1, ref empInfo);
        employee.CompCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.WorkLocale = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.OtherDeduction = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.DeductionforPrescribedZone = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.LabourSponsoredFunds_FederallyRegistered = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.AdditionalTaxWithhold = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.VacationDue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.IDNumber = MBString.Str_Nxt_Str(1, ref empInfo);

        string b190b9Factors = MBString.Str_Nxt_Str(1, ref empInfo);
        string b190c4Factors = MBString.Str_Nxt_Str(1, ref empInfo);
        string b190dFactors = MBString.Str_Nxt_Str(1, ref empInfo);
        string b190eFactors = MBString.Str_Nxt_Str(1, ref empInfo);

        employee.FullNameFirst = MBString.Str_Nxt_Str(1, ref empInfo);
        employee.ResidenceState = MBString.Str_Nxt_Str(1, ref empInfo);

        employee.W4_Step1c_FilingStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        // Only the exact text "1" counts as true; any other value, including an empty one, gives
        // false.
        employee.W4_Step2c_HasTwoJobs = (MBString.Str_Nxt_Str(1, ref empInfo) == "1" ? true : false);
        employee.W4_Step3_Dependents = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.W4_Step4a_OtherIncome = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.W4_Step4b_Deductions = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));
        employee.W4_Step4c_ExtraWithholding = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref empInfo));

        decimal labourSponsoredFundsAmt = 0;
        // The first factor string that begins with "LSVCC:" wins, in the order b9, c4, d, e. The
        // text after the six-character prefix becomes the amount; for example, "LSVCC:250" gives
        // 250. If none match, the amount is 0.
        if (b190b9Factors.StartsWith("LSVCC:"))
        {
            labourSponsoredFundsAmt = MBString.Str_Num_Val(b190b9Factors.Substring(6));
        }
        else if (b190c4Factors.StartsWith("LSVCC:"))
        {
            labourSponsoredFundsAmt = MBString.Str_Num_Val(b190c4Factors.Substring(6));
        }
        else if (b190dFactors.StartsWith("LSVCC:"))
        {
            labourSponsoredFundsAmt = MBString.Str_Num_Val(b190dFactors.Substring(6));
        }
        else if (b190eFactors.StartsWith("LSVCC:"))
        {
            labourSponsoredFundsAmt = MBString.Str_Num_Val(b190eFactors.Substring(6));
        }
        employee.LabourSponsoredFunds_ProvinciallyRegistered = labourSponsoredFundsAmt;

        return employee;
    }

    /// <summary>
    /// Reads every loctax row through the transaction and turns each into a LocalPayrollTax. Fields
    /// are taken from array positions 1 through 6 in the order of cols. Each out flag becomes true
    /// if any row has the matching tag in its name and tax state "OR". With no rows, the list is
    /// empty and both flags are false.
    /// </summary>
    private List<LocalPayrollTax> GetLocalPayrollTaxes(NorveTor.SQL.Transaction transaction, out bool hasLocalityForSHS, out bool hasLocalityForPFA)
    {
        List<LocalPayrollTax> localPayrollTaxes = new List<LocalPayrollTax>();
        hasLocalityForSHS = false;
        hasLocalityForPFA = false;

        string cols = "recnum,dscrpt,resrte,nonrte,inctax,kckbck";
        string query = "Select " + cols + " from loctax";
        RowData resultsLocalTax = MiddleMan.ReadData(transaction, query);

        List<string> resultsLocalTaxData = resultsLocalTax.GetFieldData();
        string[] values = new string[7];
        foreach (string empInfo in resultsLocalTaxData)
        {
            values = MBString.ConvertToStringArray(empInfo);
            LocalPayrollTax localPayrollTax = new LocalPayrollTax();
            localPayrollTax.DistrictNumber = (int)MBString.Str_Num_Val(values[1]);
            localPayrollTax.DistrictName = values[2];
            localPayrollTax.ResidentRate = MBString.Str_Num_Val(values[3]);
            localPayrollTax.NonResidentRate = MBString.Str_Num_Val(values[4]);
            localPayrollTax.TaxState = values[5];
            // Only an exact "Y" marks a kickback.
            localPayrollTax.HasKickback = (values[6] == "Y");
            if ((localPayrollTax.DistrictName.IndexOf("[SHS]") >= 0) && localPayrollTax.TaxState == "OR")
            {
                //has an SHS locality
                hasLocalityForSHS = true;
            }
            if ((localPayrollTax.DistrictName.IndexOf("[PFA]") >= 0) && localPayrollTax.TaxState == "OR")
            {
                //has an PFA locality
                hasLocalityForPFA = true;
            }
            localPayrollTaxes.Add(localPayrollTax);
        }
        return localPayrollTaxes;
    }

    /// <summary>
    /// Returns the one "OR" locality tagged "[SHS]" first, followed by every locality whose
    /// parenthesized, comma-separated list contains that locality's district number.
    /// SingleOrDefault throws if more than one locality matches. If none match, the result is an
    /// empty list.
    /// </summary>
    private List<LocalPayrollTax> GetLocalitiesForSHS(List<LocalPayrollTax> localPayrollTaxes)
    {
        List<LocalPayrollTax> shsLocalitiesWithChildren = new List<LocalPayrollTax>();
        //first, need to get the locality with "[SHS]" and the listed localities for which it pays the "In Lieu of Tax"
        LocalPayrollTax shsLocality = localPayrollTaxes.SingleOrDefault(loc => ((loc.DistrictName.IndexOf("[SHS]") >= 0) && loc.TaxState == "OR"));
        if (shsLocality != null)
        {
            shsLocalitiesWithChildren.Add(shsLocality);
            foreach (LocalPayrollTax localPayrollTax in localPayrollTaxes)
            {
                // IndexOf gives -1 when a character is missing, so start is 0 without "(" and the
                // list is skipped. Example: in "X (3,7)", "(" is at 2 and ")" is at 6. That gives
                // start 3, end 7 and Substring(3, 3), which is "3,7".
                int start = localPayrollTax.DistrictName.IndexOf('(') + 1;
                int end = localPayrollTax.DistrictName.IndexOf(')') + 1;
                if ((start > 0) && (end > start))
                {
                    string localities = localPayrollTax.DistrictName.Substring(start, (end - start - 1));
                    // Each call removes the next comma-separated entry from localities. Example:
                    // "3,7" yields 3 and then 7, and the loop ends when nothing is left.
                    while (localities.Length > 0)
                    {
                        int district = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref localities, ","));
                        if (district == shsLocality.DistrictNumber)
                        {
                            //A listed locality that pays the "In Lieu of Tax"
                            shsLocalitiesWithChildren.Add(localPayrollTax);
                        }
                    }
                }
            }
        }
        return shsLocalitiesWithChildren;
    }

    /// <summary>
    /// Same matching as GetLocalitiesForSHS, but keyed on the "[PFA]" tag. The tagged locality
    /// comes first, followed by each locality that lists its district number in parentheses. More
    /// than one "[PFA]" locality with state "OR" makes SingleOrDefault throw.
    /// </summary>
    private List<LocalPayrollTax> GetLocalitiesForPFA(List<LocalPayrollTax> localPayrollTaxes)
    {
        List<LocalPayrollTax> PfaLocalitiesWithChildren = new List<LocalPayrollTax>();
        //first, need to get the locality with "[PFA]" and the listed localities for which it pays the "In Lieu of Tax"
        LocalPayrollTax pfaLocality = localPayrollTaxes.SingleOrDefault(loc => ((loc.DistrictName.IndexOf("[PFA]") >= 0) && loc.TaxState == "OR"));
        if (pfaLocality != null)
        {
            PfaLocalitiesWithChildren.Add(pfaLocality);
            foreach (LocalPayrollTax localPayrollTax in localPayrollTaxes)
            {
                int start = localPayrollTax.DistrictName.IndexOf('(') + 1;
                int end = localPayrollTax.DistrictName.IndexOf(')') + 1;
                if ((start > 0) && (end > start))
                {
                    // Example: "Town (5,9)" gives the list "5,9". The locality is added once for
                    // each entry that equals the PFA district number.
                    string localities = localPayrollTax.DistrictName.Substring(start, (end - start - 1));
                    while (localities.Length > 0)
                    {
                        int district = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref localities, ","));
                        if (district == pfaLocality.DistrictNumber)
                        {
                            //A listed locality that pays the "In Lieu of Tax"
                            PfaLocalitiesWithChildren.Add(localPayrollTax);
                        }
                    }
                }
            }
        }
        return PfaLocalitiesWithChildren;
    }

}
}
