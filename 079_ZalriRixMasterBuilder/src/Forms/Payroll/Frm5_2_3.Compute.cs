/*
 * Runs payroll compute for the selected payroll records when OK is clicked, or undoes a final
 * compute when the undo option is chosen. It first loads shared lookup data (localities, pay
 * groups, workers' comp rates, positions, ledger accounts, equipment, WIP jobs) in one committed
 * transaction, then walks a tab-separated list of payroll record numbers. Each record gets its own
 * transaction, in which a fixed chain of Clc_ helpers computes gross pay, additions, taxes,
 * deductions and net pay. Depending on Trial[1], it then saves either just the totals or the
 * totals plus job and equipment cost, child detail rows, postings and employee updates. The
 * per-record transaction is then committed or rolled back by the result. A finally block always
 * re-enables the form's controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.Equipment;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;
using LinAry = ZalriRix.MasterBuilder.TcdLin;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_3 : VbxForm
    {

        /// <summary>
        /// Event handler for the OK button. Each early return inside the record loop stops the
        /// whole run, but records whose transactions were already committed stay computed, so a
        /// rerun only picks up what remains.
        /// </summary>
        private void OK_Click(Object eventSender, EventArgs eventArgs)
        {
            // conn carries the per-record transactions and most reads; a second connection,
            // newconn, is opened below only to load the lookup lists.
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // These locals are declared once and reused across loop passes; several, such as
                // StrPsc, DirNum and the totals written by ref helpers, keep whatever the previous
                // record left in them unless a later step resets them.
                int PstNum = 0;
                string StrPsc = string.Empty;
                int UpdatedRecords = 0;
                string Gsx = string.Empty;
                string newCycleDate = string.Empty;
                decimal SchVal = 0.0M;
                decimal AccVal = 0.0M;
                string fldlst = string.Empty;
                string RprNum = string.Empty;
                string RprHrs = string.Empty;
                int RprMil = 0;
                decimal RprEqp = 0.0M;
                string Val = string.Empty;
                string Flds = string.Empty;
                int DirNum = 0;
                decimal KrsAct = 0.0M;
                int AccTyp = 0;
                decimal DbtAct = 0.0M;
                decimal DebAmt = 0.0M;
                string fieldlist = string.Empty;
                string valuelist = string.Empty;
                decimal ChkTtl = 0.0M;
                decimal AddTtl = 0.0M;
                decimal DedTtl = 0.0M;
                decimal NetPay = 0.0M;
                int Rtn = 0;
                string Sdn = string.Empty;
                int Eic = 0;
                int TmeHld = 0;
                int TrgNum = 0;
                int Non_Cus = 0;
                decimal Dpt = 0.0M;
                decimal OthAc = 0.0M;
                decimal EqpAct = 0.0M;
                decimal CstAct = 0.0M;
                int Jbc = 0;
                decimal Cmp = 0.0M;
                string Prv = string.Empty;
                decimal KrsPrv = 0.0M;
                decimal KrsQtr = 0.0M;
                decimal KrsCur = 0.0M;
                decimal BenPrv = 0.0M;
                decimal BenQtr = 0.0M;
                decimal BenCur = 0.0M;
                decimal EYTCK = 0.0M;
                decimal TtlMfc = 0.0M;
                decimal TtlFic = 0.0M;
                decimal TotErn = 0.0M;
                string DstTxt = string.Empty;
                int Sva = 0;
                int Day = 0;
                string TstStr = string.Empty;
                string TaxState = string.Empty;
                decimal Lct = 0.0M;
                decimal KniAct = 0.0M;
                decimal Dfp = 0.0M;
                int Eip = 0;
                int PpeNum = 0;
                decimal PrtSal = 0.0M;
                decimal TmeVal = 0.0M;
                decimal InvAct = 0.0M;
                decimal MetShr = 0.0M;
                string PrtDat = string.Empty;
                string PrdStr = string.Empty;
                int StatVl = 0;
                decimal EmpNum = 0.0M;
                decimal PerDiemAmnt = 0.0M;
                int Lnt = 0;
                decimal Gro = 0.0M;
                int Ept = 0;
                int CntRec = 0;
                decimal CloneRecord = 0.0M;
                int Lnc = 0;
                int Wcn = 0;
                string StrPcc = string.Empty;
                int Cps = 0;
                string StrWck = string.Empty;
                string DteTxt = string.Empty;
                int PriYr = 0;
                decimal AuditEmpNum = 0.0M;
                // Set true only when the final-save branch updates the prior-year sick summary; it
                // triggers the payroll audit run after the record's transaction is finished.
                bool sickCarryoverUpdated = false;
                // Filled by Clc_Red_Ded with the calculation entries; its upper bound sizes the
                // per-record deduction arrays and its entries are indexed from 1 in the
                // debit-balancing loop.
                ClcAry[] ClcFlg = null;
                // Filled by Red_Tim_Lin for each record with that record's time lines; the
                // cost-posting loops read it from index 1, while the sick-hours scan starts at
                // index 0.
                LinAry[] Tim_Dta = null;
                List<EmployeeQuarterToDate> Emp_Qtr_Gro = new List<EmployeeQuarterToDate>();

                // Sec_Msg returns true when the current user may not save, so the handler stops
                // before any control is disabled or data is touched.
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) { return; }

                // Indexed by the employee's pay-period code to give Eip, which goes to
                // Clc_Tax_Ded; for example code 2 gives 26 and code 4 gives 12, while code 0 gives
                // 0. A code above 7 would throw IndexOutOfRangeException.
                int[] periodConversionFactors = new int[8] { 0, 52, 26, 24, 12, 4, 2, 1 };

                // StrWck joins the two text boxes with a comma when both have text; e.g. "A" and
                // "B" give "A,B", and only the second box's text is kept if the first is blank.
                if (Text1[4].Text.Trim().Length > 0)
                {
                    StrWck = Text1[4].Text;
                }
                if (Text1[7].Text.Trim().Length > 0)
                {
                    if (StrWck.Trim().Length > 0)
                    {
                        StrWck = StrWck + "," + Text1[7].Text;
                    }
                    else
                    {
                        StrWck = Text1[7].Text;
                    }
                }

                // These are declared outside the try and assigned only on the compute path, so
                // nothing reads them on the undo path.
                int DocNum;
                List<LocalPayrollTax> localPayrollTaxes;
                List<PayGroup> payGroups;
                List<WorkersComp> workersComps;
                List<PayrollPosition> payrollPositions;
                List<LedgerAccount> payrollAccounts;
                List<ZalriRix.BusinessObjects.Equipment.Equipment> equipment;
                List<decimal> wipJobs;
                bool maritalStatusHasNew_2020W4Values;
                bool maritalStatusHasNew_2020W4ValuesForMultipleJobs;
                List<LocalPayrollTax> localitiesForSHS;
                List<LocalPayrollTax> localitiesForPFA;

                // Everything below runs inside try/finally so that controls, the cursor and the
                // progress bar are restored on every exit, including the many early returns.
                try
                {
                    // All controls are disabled during the run, then Cancel alone is re-enabled so
                    // the user can still request a stop while DoEvents pumps messages.
                    foreach (Control ctl in Controls)
                    {
                        ctl.Enabled = false;
                    }
                    Cancel.Enabled = true;
                    SetComputeUncomputeButtonsEnablement();
                    // StpCmp is cleared before the run; it is polled after each DoEvents call, and
                    // a nonzero value halts computing.
                    StpCmp = 0;
                    if (rdoUndoFinalCompute.Checked)
                    {
                        // Undo needs supervisor rights, plus payroll admin rights whenever a
                        // payroll admin exists; with no payroll admin defined, supervisor rights
                        // alone are enough. The three else branches name exactly which rights are
                        // missing.
                        if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && (!PayrollSecurity.PayrollAdminExists || (PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights)))
                        {
                            UncomputePayroll(conn);
                        }
                        else if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                        {
                            MBMessageBox.mbMsgBox("You also need payroll administration rights to undo final payroll computation.");
                        }
                        else if (PayrollSecurity.PayrollAdminExists)
                        {
                            MBMessageBox.mbMsgBox("You need both company administrator rights and payroll administration rights to undo final payroll computation.");
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("You need company administrator rights to undo final payroll computation.");
                        }
                    }
                    else
                    {
                        // Compute path: the wait cursor stays until completion or the finally
                        // block resets it.
                        Cursor.Current = Cursors.WaitCursor;
                        // The compute continues only when Lgr_Vfy_Pac returns 0; any other result
                        // ends the handler silently.
                        if (LedgerProcessor.Lgr_Vfy_Pac(conn) == 0)
                        {
                            // Clc_Rcd_Lst returns the record numbers to compute as a tab-separated
                            // string and sets Cps to their count; Cps is later the divisor for the
                            // progress bar.
                            StrPcc = Clc_Rcd_Lst(ref Cps, false);
                            // Clc_Red_Ded loads the calculation flags into ClcFlg and sets Wcn,
                            // Lnc and DocNum; a result of -1, or a zero record count, skips the
                            // whole compute.
                            if (Cps != 0 && !((Clc_Red_Ded(ref ClcFlg, ref Wcn, ref Lnc, out DocNum) == -1)))
                            {
                                // DateTime.MaxValue.Date is the reference date used when DocNum is
                                // not positive; it is later passed to Clc_Ste_Tax.
                                DateTime altexReferenceDate = DateTime.MaxValue.Date;
                                // With a positive DocNum, the reference date is read from the
                                // alotex custom field on the payd_u row that the payded record
                                // with that recnum points to. A non-date value keeps the MaxValue
                                // date, and a fixed built-in date applies when that custom field
                                // does not exist.
                                if (DocNum > 0)
                                {
                                    if (MiddleMan.CustomFieldNameExistsNotDeleted(conn, "payd_u", "alotex"))
                                    {
                                        string payd_uIDNum = MiddleMan.GetField(conn, "payded", "_idnum", DocNum.ToString(), "recnum");
                                        string alotexValue = MiddleMan.GetField(conn, "payd_u", "alotex", payd_uIDNum, "_idnum");
                                        if (MBDate.MbIsDate(alotexValue))
                                            altexReferenceDate = MBDate.GetDateTime(alotexValue).Date;
                                    }
                                    else
                                        altexReferenceDate = new DateTime(2025, 06, 30).Date; // default to 6/30/2025
                                }

                                if (Lnc == 0)
                                {
                                    // Lnc of zero means Clc_Red_Ded found no calculation records,
                                    // so nothing is computed and only this message is shown.
                                    MBMessageBox.mbMsgBox("No payroll calculation records were found. Cannot continue with payroll calculation.");
                                }
                                else if (Sage.Settings.Application.IsSet("SkipFederalTaxMaximumsCheckInPayrollCompute") || VerifyFederalTaxMaximums(ClcFlg))
                                {
                                    // Fresh lists are created before the load so that each
                                    // variable is assigned on every path that reaches the record
                                    // loop.
                                    localPayrollTaxes = new List<LocalPayrollTax>();
                                    payGroups = new List<PayGroup>();
                                    workersComps = new List<WorkersComp>();
                                    payrollPositions = new List<PayrollPosition>();
                                    payrollAccounts = new List<LedgerAccount>();
                                    equipment = new List<ZalriRix.BusinessObjects.Equipment.Equipment>();
                                    wipJobs = new List<decimal>();
                                    maritalStatusHasNew_2020W4Values = false;
                                    maritalStatusHasNew_2020W4ValuesForMultipleJobs = false;
                                    localitiesForSHS = new List<LocalPayrollTax>();
                                    localitiesForPFA = new List<LocalPayrollTax>();
                                    // set up a transaction so I can start manipulating data
                                    List<PayType> customPayTypes = ZalriRix.BusinessLogic.Payroll.GetCustomPayTypes(conn);

                                    // If the calculation entry with ClcTyp 6 has a positive
                                    // RecNum, the Alabama custom fields must exist or be created
                                    // on conn; failure aborts the run before any record is read.
                                    using (Connection newconn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // the Alabama state income tax calculation needs its custom fields
                                        if (ClcFlg.FirstOrDefault(p => p.ClcTyp == 6).RecNum > 0 && !ZalriRix.MasterBuilder.Data.DBPayrollFunctions.CreateCustomFieldsForAlabamaExemptOvertime(conn))
                                        {
                                            MBMessageBox.mbMsgBox("Unable to compute payroll. The Alabama state income tax calculation requires two custom fields for 5-2-2 Payroll Records. " + GateKeeper.FullProdName + " was unable to create these required fields.\n\nSee the program's error log for details.");
                                            return;
                                        }

                                        // All lookup lists are read inside a single transaction on
                                        // newconn and committed together, so a SQLException at any
                                        // step aborts the run with no record touched.
                                        try
                                        {
                                            using (Transaction OwnTrn = newconn.BeginTransaction())
                                            {
                                                // PriYr is the numeric value of the pryear field in
                                                // dbprps. It decides prior-year sick handling, is
                                                // passed to Pay_Sav_Pyd and Pay_Upd_Pyr, and selects
                                                // the audit year.
                                                PriYr = (int)MBString.Str_Num_Val(MiddleMan.GetField(OwnTrn, "dbprps", "pryear", "", ""));
                                                localPayrollTaxes = GetLocalPayrollTaxes(OwnTrn, out maritalStatusHasNew_2020W4Values, out maritalStatusHasNew_2020W4ValuesForMultipleJobs);
                                                payGroups = GetPayGroups(OwnTrn);
                                                workersComps = GetWorkerCompRates(OwnTrn);
                                                payrollPositions = GetPayrollPositions(OwnTrn);
                                                payrollAccounts = GetPayrollAccounts(OwnTrn, payrollPositions);
                                                // GetDeductionAccounts adds the accounts used by the
                                                // calculation entries to payrollAccounts by ref, so
                                                // later account-type lookups by number also find
                                                // deduction debit accounts.
                                                GetDeductionAccounts(OwnTrn, ClcFlg, ref payrollAccounts);
                                                equipment = GetEquipment(OwnTrn);
                                                wipJobs = GetWIPJobs(OwnTrn);
                                                OwnTrn.Commit();
                                            }
                                        }
                                        catch (SQLException e)
                                        {
                                            // Both the log entry and the short message are needed:
                                            // the log keeps the detail and the message tells the
                                            // user where to find it.
                                            Sage.Diagnostics.Log.Exception(e, "", ""); // Issue a short error message to let the user know there was an SQL exception captured in the log.
                                            MessageStrings.ShowSQLErrorMessage(e.Message);
                                            return;
                                        }
                                    }

                                    // The SHS and PFA locality subsets are derived once from the
                                    // loaded localities and passed unchanged to Clc_Tax_Ded for
                                    // every record.
                                    localitiesForSHS = GetLocalitiesForSHS(localPayrollTaxes);
                                    localitiesForPFA = GetLocalitiesForPFA(localPayrollTaxes);
                                    // Str_Nxt_Str removes the first tab-delimited item from StrPcc
                                    // by ref, so the loop ends when the list has been consumed.
                                    while (StrPcc != "")
                                    {
                                        CloneRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrPcc, "\t"));
                                        CntRec++;
                                        // Integer progress: with Cps = 8 and the third record, 100
                                        // * 3 / 8 = 37. CntRec is decremented when a record is
                                        // rolled back after the vacation warning.
                                        ProgressBar1.Value = 100 * CntRec / Cps;
                                        // The deduction arrays are re-created for every record at
                                        // ClcFlg's size, so values from one record never carry
                                        // into the next; DedAdd starts as "N" for every entry.
                                        Ept = ClcFlg.GetUpperBound(0);
                                        decimal[] DedVal = new decimal[Ept + 1];
                                        decimal[] DedMax = new decimal[Ept + 1];
                                        decimal[] DedTot = new decimal[Ept + 1];
                                        decimal[] DedOvr = new decimal[Ept + 1];
                                        string[] DedAdd = new string[Ept + 1];
                                        bool recalculatedState;
                                        Emp_Qtr_Gro = new List<EmployeeQuarterToDate>();
                                        List<PayGroupBenefit> payGroupBenefits = new List<PayGroupBenefit>();
                                        for (int i = 0; i < DedAdd.Length; i++)
                                        {
                                            DedAdd[i] = "N";
                                        }

                                        Gro = 0;
                                        // DoEvents lets the Cancel click run and set StpCmp; the
                                        // check must follow it or the stop request is never seen
                                        // before the next record.
                                        System.Windows.Forms.Application.DoEvents();
                                        if (StpCmp != 0)
                                        {
                                            MBMessageBox.mbMsgBox("Computing halted by user!");
                                            return;
                                        }
                                        StatusBar1.Items[0].Text = "Reading record# " + CloneRecord;

                                        try
                                        {
                                            // testing hack where we can feed in a date to use in the check date field
                                            if (Sage.Settings.Application.IsSet("QA_CheckDateForComputingIncomeTax"))
                                            {
                                                // When the QA setting holds a valid date, it is
                                                // written into the payroll record's chkdte in its
                                                // own committed transaction before the record is
                                                // read, so every later check-date step uses it. Any
                                                // exception from that write is swallowed.
                                                string testingCheckDate = Sage.Settings.Application.GetSetting("QA_CheckDateForComputingIncomeTax").Trim();

                                                if (MBDate.MbIsDate(testingCheckDate))
                                                {
                                                    using (NorveTor.SQL.Transaction yourTrans = conn.BeginTransaction())
                                                        try
                                                        {
                                                            MiddleMan.IsUpdatedField(yourTrans, "payrec", "chkdte", testingCheckDate, CloneRecord.ToString(), "recnum", false);
                                                            yourTrans.Commit();
                                                        }
                                                        catch
                                                        {
                                                            // ignored
                                                        }
                                                }
                                            }

                                            // One transaction per payroll record: every read,
                                            // delete, insert and update for this record goes
                                            // through OwnTrn and is committed or rolled back at
                                            // the end as a unit.
                                            using (Transaction OwnTrn = conn.BeginTransaction())
                                            {
                                                // Red_Tim_Lin fills Tim_Dta and sets Lnt, which
                                                // sizes the per-line wage arrays below; PerDiemAmnt
                                                // is cleared before the record's own per-diem is
                                                // read.
                                                Red_Tim_Lin(OwnTrn, CloneRecord, ref Tim_Dta, ref Lnt);
                                                PerDiemAmnt = 0;
                                                // read the payroll record
                                                PayrollRecord pRecord = GetPayrollRecord(OwnTrn, CloneRecord);

                                                // AuditEmpNum is taken before the status check so
                                                // that the post-transaction audit uses this record's
                                                // employee.
                                                AuditEmpNum = pRecord.EmployeeNumber;
                                                sickCarryoverUpdated = false;

                                                // 785 - if status != "created" then no more processing is necessary
                                                if (pRecord.Status != 1)
                                                {
                                                    // Skipped records are committed, not rolled back, so
                                                    // anything the reads placed in the transaction ends
                                                    // cleanly before the loop moves on.
                                                    OwnTrn.Commit();
                                                    continue;
                                                }

                                                // StatVl is the record's quarter number and selects
                                                // which quarter's Medicare-labeled total goes into
                                                // EYTCK below.
                                                EmpNum = pRecord.EmployeeNumber;
                                                StatVl = pRecord.QuaterNumber;

                                                DteTxt = pRecord.PeriodEnd;
                                                if (!string.IsNullOrEmpty(DteTxt))
                                                {
                                                    // PrdStr is used later as trndte for cost postings
                                                    // whose time line has no valid work date.
                                                    PrdStr = MBDate.FormatDate(DteTxt);
                                                }

                                                PerDiemAmnt = pRecord.PerDiem;
                                                DteTxt = pRecord.CheckDate;
                                                if (!string.IsNullOrEmpty(DteTxt))
                                                {
                                                    PrtDat = MBDate.FormatDate(DteTxt);
                                                }

                                                MetShr = pRecord.GrossPay;
                                                PrtSal = pRecord.Salary;
                                                TmeVal = pRecord.Vacation;
                                                // InvAct starts as the vacation amount and is passed
                                                // by ref to Clc_Tax_Ded and Clc_Net_Ded before
                                                // MetShr - InvAct is used in debit balancing.
                                                InvAct = TmeVal;
                                                // 1198 - Vacation Pay is now included with Salary for Canada payroll calculations
                                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                                {
                                                    // In the Canada edition, vacation is added to the
                                                    // salary passed to the calculation helpers.
                                                    PrtSal += TmeVal;
                                                }
                                                // read the employee record
                                                Employee empRecord = GetEmployeeRecord(OwnTrn, EmpNum);
                                                PpeNum = empRecord.PayPeriod;
                                                // Eip is the per-year factor for the employee's
                                                // pay-period code, via periodConversionFactors.
                                                Eip = periodConversionFactors[PpeNum];
                                                Dfp = empRecord.Position;

                                                KniAct = empRecord.AdvancesDue;

                                                Lct = empRecord.PayrollLocale;

                                                TaxState = empRecord.TaxState;

                                                // SingleOrDefault throws if two localities share
                                                // this locale number; no match leaves TstStr empty
                                                // and DstTxt blank.
                                                LocalPayrollTax locTax = localPayrollTaxes.SingleOrDefault(x => x.Locale == Lct);
                                                TstStr = string.Empty;
                                                if (locTax != null)
                                                {
                                                    TstStr = locTax.DistrictName;
                                                }

                                                // DstTxt is the text between the first "(" and the
                                                // first ")" of the district name. For "City (ABC)":
                                                // Day = 6, Sva = 10, and Substring(6, 3) gives
                                                // "ABC". No parentheses, or ")" before "(", yields
                                                // "".
                                                Day = TstStr.IndexOf('(') + 1;
                                                Sva = TstStr.IndexOf(')') + 1;
                                                if (Day > 0 && Sva > Day)
                                                {
                                                    DstTxt = TstStr.Substring(Day, Sva - Day - 1);
                                                }
                                                else
                                                {
                                                    DstTxt = "";
                                                }

                                                // Year-to-date gross, FICA-labeled and
                                                // Medicare-labeled totals are sums of the four
                                                // quarter fields on the employee record, taken
                                                // before this check is added.
                                                TotErn = empRecord.Qtr1Gross + empRecord.Qtr2Gross + empRecord.Qtr3Gross + empRecord.Qtr4Gross;
                                                TtlFic = empRecord.Qtr1Fica + empRecord.Qtr2Fica + empRecord.Qtr3Fica + empRecord.Qtr4Fica;
                                                TtlMfc = empRecord.Qtr1Med + empRecord.Qtr2Med + empRecord.Qtr3Med + empRecord.Qtr4Med;
                                                EYTCK = 0.0M;
                                                // A quarter number outside 1 to 4 leaves EYTCK at 0.
                                                switch (StatVl)
                                                {
                                                    case 1:
                                                        EYTCK = empRecord.Qtr1Med;
                                                        break;
                                                    case 2:
                                                        EYTCK = empRecord.Qtr2Med;
                                                        break;
                                                    case 3:
                                                        EYTCK = empRecord.Qtr3Med;
                                                        break;
                                                    case 4:
                                                        EYTCK = empRecord.Qtr4Med;
                                                        break;
                                                }

                                                // Red_Ded_Ovr fills DedOvr and DedAdd from this
                                                // record's overrides; Red_Emp_Ded then fills the
                                                // quarter-to-date list and the by-ref Ben and Krs
                                                // totals used by Clc_Tax_Ded.
                                                Red_Ded_Ovr(OwnTrn, CloneRecord, ClcFlg, DedOvr, DedAdd);
                                                Red_Emp_Ded(OwnTrn, ClcFlg, ref Emp_Qtr_Gro, EmpNum, TotErn, ref BenCur, ref BenQtr, ref BenPrv, ref KrsCur, ref KrsQtr, ref KrsPrv);

                                                // verify employee number before proceeding
                                                if (MBString.Str_Num_Val(EmpNum.ToString()) < 1.0M)
                                                {
                                                    // An employee number below 1 stops the whole run
                                                    // rather than skipping the record; the transaction
                                                    // is committed first.
                                                    OwnTrn.Commit();
                                                    Prv = "The Employee# on record " + CloneRecord.ToString() + " is not valid.";
                                                    MBMessageBox.mbMsgBox(Prv, 64, "");
                                                    return;
                                                }

                                                // set up some arrays for this computation
                                                decimal[] OtrCou = new decimal[11];
                                                // The per-line wage arrays use Lnt + 1 slots so they
                                                // can be indexed directly by a time line's LinNum.
                                                // HrsOth's second dimension holds 13 buckets; row 0
                                                // supplies the Canada earnings and column 8 goes to
                                                // bensub.
                                                decimal[] GrsWge = new decimal[Lnt + 1];
                                                decimal[] CurWge = new decimal[Lnt + 1];
                                                decimal[] HrsWrk = new decimal[Lnt + 1];
                                                decimal[,] HrsOth = new decimal[Lnt + 1, 13];
                                                decimal[] CurOth = new decimal[Lnt + 1];
                                                decimal[] CmpWge = new decimal[Lnt + 1];
                                                decimal[] CmpGrs = new decimal[Lnt + 1];
                                                // JbAudit and TrgAuditVal hold up to 101 audit
                                                // entries, and Jbc counts how many the Clc_ helpers
                                                // have added; all three go by ref to Sav_Pst at save
                                                // time.
                                                string[] JbAudit = new string[101];
                                                decimal[] TrgAuditVal = new decimal[101];
                                                decimal[] Cwo = new decimal[Lnt + 1];
                                                decimal[] Cri = new decimal[Lnt + 1];
                                                decimal[] OvtDif = new decimal[Lnt + 1];
                                                Cmp = 0.0M;

                                                Jbc = 0;
                                                // State sick lists stay empty outside the Premium
                                                // edition, and Clc_Non_Tax receives them either way.
                                                List<StateSickHours> stateSickHours = new List<StateSickHours>();
                                                List<StateSickHoursTaken> stateSickHoursTaken = new List<StateSickHoursTaken>();
                                                if (GateKeeper.GetProductEdition() == ProductEdition.PremiumEdition)
                                                {
                                                    // If the check-date year is the year before PriYr,
                                                    // the list ends up holding the prior-year summary,
                                                    // because the second call replaces the first;
                                                    // otherwise it holds current sick data as of now.
                                                    if (MBDate.GetYearValue(pRecord.CheckDate) == PriYr - 1)
                                                    {
                                                        //running payroll for 12/31 thru 1/4 then get the detail records for the prior year - specifically for Massachussets payroll
                                                        stateSickHours = ZalriRix.BusinessLogic.Payroll.GetEmployeeStateSickHours_ForPriorYear(OwnTrn, EmpNum, new DateTime(PriYr - 1, 12, 31));
                                                        // replace it with the stateSickHoursSummary
                                                        stateSickHours = ZalriRix.BusinessLogic.Payroll.GetEmployeeStateSickHoursSummaryForPriorYear(OwnTrn, EmpNum, PriYr - 1);
                                                    }
                                                    else
                                                    {
                                                        stateSickHours = ZalriRix.BusinessLogic.Payroll.GetEmployeeStateSickHours(OwnTrn, EmpNum, DateTime.Now);
                                                    }
                                                    // Every SICK time line is charged to a state: the
                                                    // payroll record's tax state, or the tax state of
                                                    // the line's locality when that locality is found.
                                                    // Hours are collected only when that state has a
                                                    // sick-hours entry and the line's work date parses.
                                                    for (int Dta = 0; Dta <= Tim_Dta.GetUpperBound(0); Dta++)
                                                    {
                                                        if (Tim_Dta[Dta].SystemPayType == (int)SystemPayType.SICK)
                                                        {
                                                            string sickState = pRecord.TaxState;

                                                            if (Tim_Dta[Dta].LocTax > 0)
                                                            {
                                                                LocalPayrollTax localPayrollTax = localPayrollTaxes.SingleOrDefault(x => x.Locale == Tim_Dta[Dta].LocTax);
                                                                if (localPayrollTax != null)
                                                                {
                                                                    sickState = localPayrollTax.TaxState;
                                                                }
                                                            }

                                                            // now see if there's a match in the stateSickHours
                                                            StateSickHours hoursRec = stateSickHours.Find(x => x.State == sickState);

                                                            if (hoursRec != null)
                                                            {
                                                                if (MBDate.MbIsDate(Tim_Dta[Dta].DteWrk))
                                                                    stateSickHoursTaken.Add(new StateSickHoursTaken() { State = sickState, DateTaken = MBDate.GetDateTime(Tim_Dta[Dta].DteWrk), HoursTaken = Tim_Dta[Dta].HrsWrk });
                                                            }
                                                        }
                                                    }
                                                }

                                                // Position lookup uses the employee's Position
                                                // number; a missing position leaves all four
                                                // accounts at 0, which the next check rejects.
                                                PayrollPosition position = payrollPositions.SingleOrDefault(x => x.PositionNumber == Dfp);
                                                string JobAcc = string.Empty;
                                                CstAct = 0.0M;
                                                EqpAct = 0.0M;
                                                OthAc = 0.0M;
                                                Dpt = 0.0M;
                                                if (position != null)
                                                {
                                                    JobAcc = position.Description;
                                                    CstAct = position.JobWagesAccount;
                                                    EqpAct = position.EquipmentShopWagesAccount;
                                                    OthAc = position.OtherAccount;
                                                    Dpt = position.Department;
                                                }

                                                // Job wages and other accounts are always required;
                                                // the equipment shop account is required only when
                                                // equipment is available. A missing one stops the
                                                // whole run with the position named.
                                                if (CstAct == 0.0M || (EqpAct == 0.0M && GateKeeper.Is_Equipment_Available()) || OthAc == 0.0M)
                                                {
                                                    OwnTrn.Commit();
                                                    MBMessageBox.mbMsgBox("Unable to continue. Missing wage accounts in Employee Position " + Dfp.ToString() + " - " + JobAcc);
                                                    return;
                                                }

                                                // Non_Cus becomes -1 when the other-wages account is
                                                // found with account type 16, otherwise 0, and is
                                                // passed to the later calculation steps.
                                                LedgerAccount chartAccount = payrollAccounts.SingleOrDefault(x => x.AccountNumber == OthAc);
                                                if ((chartAccount != null) && (chartAccount.AccountType == 16))
                                                    Non_Cus = -1;
                                                else
                                                    Non_Cus = 0;

                                                // Clc_Grs_Pay fills the per-line wage arrays,
                                                // OtrCou, Cmp, TrgNum, TmeHld and audit entries; a
                                                // result of 0 ends the run after committing and
                                                // showing any queued transaction messages.
                                                int NumSal = Clc_Grs_Pay(OwnTrn, pRecord, payrollAccounts, wipJobs, payGroups, CloneRecord, EmpNum, ref TrgNum, Wcn, ClcFlg, Tim_Dta, OtrCou, GrsWge, CurWge, HrsWrk, CurOth, ref Cmp, ref JbAudit, ref TrgAuditVal, ref Jbc, ref TmeHld, CstAct, EqpAct, OthAc, Dpt, OvtDif);

                                                // The stop pattern repeats for each step: commit
                                                // what is in the transaction, show its queued
                                                // messages in a scrollable box, then return.
                                                if (NumSal == 0)
                                                {
                                                    OwnTrn.Commit();
                                                    if (OwnTrn.HasMessages())
                                                    {
                                                        using (ScrollableMessage newmsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                        {
                                                            newmsg.Show(OwnTrn.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OK);
                                                        }
                                                    }
                                                    return;
                                                }

                                                bool MstDrc;
                                                // Clc_Add_Sal also sets MstDrc, which decides below
                                                // whether the line wages are balanced against the
                                                // debit total before posting.
                                                NumSal = Clc_Add_Sal(OwnTrn, pRecord, empRecord, payrollAccounts, wipJobs, ref PrtSal, Cmp, CloneRecord, Tim_Dta, CurWge, GrsWge, HrsWrk, EmpNum, ref JbAudit, ref TrgAuditVal, ref Jbc, TmeHld, CstAct, EqpAct, OthAc, Dpt, Cri, out MstDrc);
                                                if (NumSal == -1)
                                                {
                                                    OwnTrn.Commit();
                                                    if (OwnTrn.HasMessages())
                                                    {
                                                        using (ScrollableMessage newmsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                        {
                                                            newmsg.Show(OwnTrn.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OK);
                                                        }
                                                    }
                                                    return;
                                                }

                                                // Clc_Unc_Sal and then Clc_Non_Tax run in this
                                                // order; each consumes arrays filled by the steps
                                                // before it, and -1 from either ends the run.
                                                NumSal = Clc_Unc_Sal(OwnTrn, pRecord, empRecord, payrollAccounts, wipJobs, PrtSal, ClcFlg, DedAdd, DedVal, CloneRecord, Emp_Qtr_Gro, TtlMfc, EYTCK, EmpNum, TmeHld, Cmp, MetShr, HrsOth, Tim_Dta, GrsWge, Non_Cus, ref JbAudit, ref TrgAuditVal, ref Jbc, CurWge, Dpt, CstAct, EqpAct, OthAc, PrtDat, Cwo);
                                                if (NumSal == -1)
                                                {
                                                    OwnTrn.Commit();
                                                    if (OwnTrn.HasMessages())
                                                    {
                                                        using (ScrollableMessage newmsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                        {
                                                            newmsg.Show(OwnTrn.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OK);
                                                        }
                                                    }
                                                    return;
                                                }

                                                // payGroupBenefits, created empty for this record,
                                                // is passed only to this call before the final save
                                                // reads it, so any tmcdbn rows come from entries
                                                // added here.
                                                NumSal = Clc_Non_Tax(OwnTrn, pRecord, empRecord, payrollAccounts, localPayrollTaxes, wipJobs, payGroups, payGroupBenefits, ClcFlg, Emp_Qtr_Gro, DedOvr, DedAdd, DedVal, CurWge, TmeHld, TmeVal, MetShr, Tim_Dta, GrsWge, HrsOth, HrsWrk, Non_Cus, CloneRecord, EmpNum, ref JbAudit, ref TrgAuditVal, ref Jbc, PrtDat, EYTCK, TtlMfc, Dpt, CstAct, EqpAct, OthAc, Cmp, TrgNum, Cwo, Cri, stateSickHours, stateSickHoursTaken);
                                                if (NumSal == -1)
                                                {
                                                    OwnTrn.Commit();
                                                    if (OwnTrn.HasMessages())
                                                    {
                                                        using (ScrollableMessage newmsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                        {
                                                            newmsg.Show(OwnTrn.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OK);
                                                        }
                                                    }
                                                    return;
                                                }

                                                string[] TaxStr = new string[11];
                                                decimal[] TaxSav = new decimal[11];
                                                decimal[] TaxSav2 = new decimal[11];
                                                decimal alabamaExtraEICToDate;
                                                decimal alabamaNonExemptExtraEICToDate;
                                                // Clc_Ste_Tax fills TaxStr, TaxSav and TaxSav2,
                                                // updates Eic, and reports whether the state was
                                                // recalculated together with two year-to-date
                                                // amounts.
                                                Clc_Ste_Tax(OwnTrn, pRecord, localPayrollTaxes, Emp_Qtr_Gro, ClcFlg, CloneRecord, MetShr, HrsOth, GrsWge, TaxStr, TaxSav, TaxSav2, TmeHld, Tim_Dta, PpeNum, ref Eic, altexReferenceDate, out recalculatedState, out alabamaExtraEICToDate, out alabamaNonExemptExtraEICToDate);
                                                // When the state was recalculated, the two amounts
                                                // are stored in the record's deminfl1 and deminfl2
                                                // custom fields, matched by case-insensitive name. A
                                                // missing field is left out, but Changes is set and
                                                // Save runs in any case.
                                                if (recalculatedState)
                                                {
                                                    // set the deminimis flag and store away the amounts
                                                    UDFManager udf = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
                                                    udf.ParentTable = "payrec";
                                                    udf.ParentIDNum = pRecord.IDNumber;
                                                    udf.Populate("payrec", pRecord.RecordNumber);
                                                    // fill in the data fields
                                                    int fieldIndex = udf.UDFData.FindIndex(x => x.Name.ToLower() == "deminfl1");
                                                    if (fieldIndex > -1)
                                                    {
                                                        udf.UDFData[fieldIndex].Value = alabamaExtraEICToDate.ToString();
                                                    }
                                                    fieldIndex = udf.UDFData.FindIndex(x => x.Name.ToLower() == "deminfl2");
                                                    if (fieldIndex > -1)
                                                    {
                                                        udf.UDFData[fieldIndex].Value = alabamaNonExemptExtraEICToDate.ToString();
                                                    }
                                                    udf.Changes = true;
                                                    udf.Save(OwnTrn, pRecord.IDNumber);
                                                    udf = null;
                                                }

                                                // Existing tmcdtx rows for this record are deleted
                                                // before Clc_Tax_Ded, which runs next, so a
                                                // recompute does not stack on rows from an earlier
                                                // pass.
                                                Sdn = "Select recnum from tmcdtx where recnum = " + CloneRecord;
                                                MiddleMan.DeleteRecords(OwnTrn, Sdn);

                                                int PcN;
                                                decimal PrmAmt;
                                                // Clc_Tax_Ded computes taxes and deductions into
                                                // DedVal, DedMax and DedTot, may update ClcFlg, Rtn,
                                                // Gro and InvAct by ref, and returns PcN and PrmAmt.
                                                NumSal = Clc_Tax_Ded(OwnTrn, pRecord, empRecord, payrollAccounts, wipJobs, workersComps, localPayrollTaxes, ref ClcFlg, DedAdd, DedOvr, Emp_Qtr_Gro, Eic, TaxStr, Eip, PpeNum, Lct, KniAct, ref Rtn, ref Gro, TaxSav, TaxSav2, HrsWrk, DedMax, DedTot, DedVal, TmeHld, TmeVal, MetShr, HrsOth, Tim_Dta, GrsWge, CurWge, TotErn, TtlFic, TtlMfc, EYTCK, BenCur, BenQtr, BenPrv, KrsCur, KrsQtr, PerDiemAmnt, Non_Cus, CloneRecord, EmpNum, ref JbAudit, ref TrgAuditVal, ref Jbc, Dpt, DstTxt, CstAct, EqpAct, OthAc, PrtDat, CmpGrs, CmpWge, Cwo, ref InvAct, Cri, localitiesForSHS, localitiesForPFA, out PcN, out PrmAmt);
                                                if (NumSal == -1)
                                                {
                                                    OwnTrn.Commit();
                                                    if (OwnTrn.HasMessages())
                                                    {
                                                        using (ScrollableMessage newmsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                        {
                                                            newmsg.Show(OwnTrn.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OK);
                                                        }
                                                    }
                                                    return;
                                                }

                                                // A positive PrmAmt is added to the deduction at
                                                // index PcN; e.g. PcN = 3 and PrmAmt = 12.50 raise
                                                // DedVal[3] by 12.50.
                                                if (PrmAmt > 0.00M && PcN > 0)
                                                {
                                                    DedVal[PcN] += PrmAmt;
                                                }

                                                // ca5 - Calculate Canada Income Tax
                                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                                {
                                                    // Canada earnings bases are gross pay plus HrsOth
                                                    // row 0 buckets 3, 1 and 2 respectively;
                                                    // year-to-date values reuse the quarter sums taken
                                                    // before this check.
                                                    decimal canadaFTEarn = MetShr + HrsOth[0, 3];
                                                    decimal canadaTERTEarn = MetShr + HrsOth[0, 1];
                                                    decimal canadaSEERTEarn = MetShr + HrsOth[0, 2];
                                                    decimal canadaYTDGrs = TotErn;
                                                    decimal canadaYTDCPP = TtlFic;
                                                    decimal canadaYTDMed = TtlMfc;

                                                    CalculateCanadaIncomeTax(OwnTrn, pRecord, empRecord, ClcFlg, Emp_Qtr_Gro, DedAdd, DedVal, Eip, CloneRecord, EmpNum,
                                                                             canadaFTEarn, canadaTERTEarn, canadaSEERTEarn, canadaYTDGrs, canadaYTDCPP, canadaYTDMed);
                                                }

                                                // Clc_Net_Pay derives NetPay, DedTtl, AddTtl and
                                                // ChkTtl from gross and DedVal; Clc_Net_Ded then
                                                // adjusts them by ref.
                                                Clc_Net_Pay(MetShr, ref NetPay, ref DedTtl, ref AddTtl, ClcFlg, DedVal, ref ChkTtl);
                                                // Clc_Net_Ded's result steers the loop: 6 moves to
                                                // the next record without reaching the commit below,
                                                // 7 ends the run, and any other value continues to
                                                // the save.
                                                int Clc = Clc_Net_Ded(OwnTrn, pRecord, ClcFlg, DedAdd, DedVal, CloneRecord, Emp_Qtr_Gro, EmpNum, Rtn, ref Gro, MetShr, ref NetPay, ref ChkTtl, PrtDat, EYTCK, TtlMfc, ref DedTtl, payrollAccounts, wipJobs, TmeHld, Tim_Dta, GrsWge, HrsOth, Non_Cus, ref JbAudit, ref TrgAuditVal, ref Jbc, CurWge, Dpt, CstAct, EqpAct, OthAc, TmeVal, ref InvAct, Cri);

                                                // Only the codes 6 and 7 are acted on here; every
                                                // other value falls through to the totals and save.
                                                if (Clc == 6)
                                                {
                                                    continue;
                                                }
                                                else if (Clc == 7)
                                                {
                                                    return;
                                                }

                                                // Each line value is rounded to cents before
                                                // summing, so 1.234 + 1.234 gives 2.46, not the 2.47
                                                // that rounding the sum would give.
                                                decimal CmpGrsTot = 0.0M;
                                                foreach (decimal Tempdec in CmpGrs)
                                                {
                                                    CmpGrsTot = CmpGrsTot + MBNumber.Rnd_Num(Tempdec, 2);
                                                }

                                                decimal CmpWgeTot = 0.0M;
                                                foreach (decimal Tempdec in CmpWge)
                                                {
                                                    CmpWgeTot = CmpWgeTot + MBNumber.Rnd_Num(Tempdec, 2);
                                                }

                                                // 935 added
                                                decimal previousYTDGross = 0.0M;
                                                decimal previousYTDNet = 0.0M;
                                                // Prior year-to-date gross and net are read as of
                                                // the check date, and this record's net and gross
                                                // are added to them to give the totals stored on the
                                                // record.
                                                DBPayrollFunctions.GetYTDGrossAndNet(OwnTrn, EmpNum, pRecord.CheckDate, out previousYTDGross, out previousYTDNet);

                                                decimal YTDNetPay = previousYTDNet + NetPay;
                                                decimal YTDGrossPay = previousYTDGross + pRecord.GrossPay;

                                                // payrollResult starts as success, so the Trial[1]
                                                // path, which never changes it, always ends with a
                                                // commit.
                                                decimal vacationAvailable = 0M;
                                                DBPayrollFunctions.UpdatePayrollResult payrollResult = DBPayrollFunctions.UpdatePayrollResult.success;

                                                // With Trial[1] checked, only the deduction details
                                                // and totals are saved. The status field, cost
                                                // postings, child rows, postings and employee
                                                // updates are all skipped.
                                                if (Trial[1].Checked)
                                                {
                                                    StatusBar1.Items[0].Text = "Saving record# " + CloneRecord;
                                                    System.Windows.Forms.Application.DoEvents();

                                                    // A stop request seen here commits the computed but
                                                    // unsaved record's transaction and reports the last
                                                    // record reached.
                                                    if (StpCmp != 0)
                                                    {
                                                        OwnTrn.Commit();
                                                        MBMessageBox.mbMsgBox("Computing halted!");
                                                        StatusBar1.Items[0].Text = "Payroll compute halted! Last computed record is " + CloneRecord + ".";
                                                        return;
                                                    }

                                                    // Pay_Sav_Pyd writes this record's per-deduction
                                                    // values, additions, maximums and totals.
                                                    DBPayrollFunctions.Pay_Sav_Pyd(OwnTrn, pRecord.IDNumber, 1, CloneRecord, ClcFlg, DedVal, DedAdd, DedMax, DedTot, pRecord.EmployeeNumber, pRecord.CheckDate, PriYr);

                                                    // valuelist and fieldlist must stay in the same
                                                    // order, tab for tab, because IsUpdatedField pairs
                                                    // them by position.
                                                    valuelist = NetPay.ToString() + "\t" + DedTtl.ToString() + "\t" + AddTtl.ToString() + "\t" + CmpGrsTot.ToString() + "\t" + CmpWgeTot.ToString() + "\t";
                                                    valuelist += YTDNetPay.ToString() + "\t" + YTDGrossPay.ToString() + "\t";

                                                    fieldlist = "netpay\tdedttl\taddttl\tcmpgrs\tcmpwge\t";
                                                    fieldlist += "ytdnet\tytdgrs\t";

                                                    MiddleMan.IsUpdatedField(OwnTrn, "payrec", fieldlist, valuelist, CloneRecord.ToString(), "recnum", false);
                                                }
                                                else
                                                {
                                                    // The final path repeats the stop check before any
                                                    // cost is posted, so a halt leaves no partial
                                                    // postings for the record being saved.
                                                    StatusBar1.Items[0].Text = "Saving record# " + CloneRecord;
                                                    System.Windows.Forms.Application.DoEvents();
                                                    if (StpCmp != 0)
                                                    {
                                                        OwnTrn.Commit();
                                                        MBMessageBox.mbMsgBox("Computing halted!");
                                                        StatusBar1.Items[0].Text = "Payroll compute halted! Last computed record is " + CloneRecord + ".";
                                                        return;
                                                    }

                                                    // The current fiscal year is read on conn outside
                                                    // OwnTrn and is stamped as postyr on every job and
                                                    // equipment cost row.
                                                    int PstYr = PeriodHelper.GetCurrentFiscalYear(conn);
                                                    StatusBar1.Items[0].Text = "Posting costs for record# " + CloneRecord;
                                                    this.Refresh();

                                                    // Costs, the tmcdln updates and equipment schedule
                                                    // updates are produced only when the record has time
                                                    // lines and is not pure salary.
                                                    if (Lnt > 0)
                                                    {
                                                        //1838 - don't create job cost when the pay is salary only
                                                        if (!(PrtSal > 0.0M && PrtSal == MetShr && Cmp == 0.0M && PerDiemAmnt == 0.0M))
                                                        {
                                                            // Debit balancing: DebAmt is gross minus InvAct,
                                                            // plus each calculation entry of type 2, 3 or 4
                                                            // whose debit account has type 13 or 14. The rounded
                                                            // line wages are then forced to equal it.
                                                            if (MstDrc)
                                                            {
                                                                DebAmt = MetShr - InvAct;
                                                                int CordCnt = 1;
                                                                // ClcFlg is walked from index 1 up to its upper
                                                                // bound, with the deduction value taken from DedVal
                                                                // at the same index.
                                                                while (CordCnt <= ClcFlg.GetUpperBound(0))
                                                                {
                                                                    int StpNum = ClcFlg[CordCnt].ClcTyp;
                                                                    switch (StpNum)
                                                                    {
                                                                        case 2:
                                                                        case 3:
                                                                        case 4:
                                                                            DbtAct = ClcFlg[CordCnt].DbtAct;
                                                                            LedgerAccount payrollAccount = payrollAccounts.SingleOrDefault(x => x.AccountNumber == DbtAct);

                                                                            if (payrollAccount != null)
                                                                            {
                                                                                AccTyp = payrollAccount.AccountType;
                                                                                if (AccTyp == 13 || AccTyp == 14)
                                                                                {
                                                                                    DebAmt = DebAmt + DedVal[CordCnt];
                                                                                }
                                                                            }
                                                                            break;
                                                                    }

                                                                    CordCnt += 1;
                                                                }

                                                                // Each line's CurWge is rounded to cents in place,
                                                                // so the postings below use the rounded values, and
                                                                // KrsAct is their sum.
                                                                KrsAct = 0.0M;
                                                                for (int Num = 1; Num <= Tim_Dta.GetUpperBound(0); Num++)
                                                                {
                                                                    DirNum = Tim_Dta[Num].LinNum;
                                                                    CurWge[DirNum] = MBNumber.Rnd_Num(CurWge[DirNum], 2);
                                                                    KrsAct = (KrsAct + CurWge[DirNum]);
                                                                }

                                                                if (Math.Abs(KrsAct - DebAmt) > 0.005M)
                                                                {
                                                                    CurWge[DirNum] = CurWge[DirNum] + (DebAmt - KrsAct);
                                                                }
                                                            }

                                                            // These lists make sure each pay group and each comp
                                                            // code gets only one detail row per payroll record,
                                                            // however many time lines use it.
                                                            List<int> payGroupIDs = new List<int>();
                                                            List<int> workCompNIDs = new List<int>();

                                                            // Per-line posting: pay-group and comp-code detail
                                                            // rows, then a job or equipment cost row, the tmcdln
                                                            // update, and the equipment schedule update.
                                                            for (int Dta = 1; Dta <= Tim_Dta.GetUpperBound(0); Dta++)
                                                            {
                                                                DirNum = Tim_Dta[Dta].LinNum;

                                                                // record the pay group and comp code info
                                                                if (Tim_Dta[Dta].PayGrp > 0)
                                                                {
                                                                    // The pay group's settings at compute time are
                                                                    // copied into a tmcdpg child row of the payroll
                                                                    // record.
                                                                    PayGroup payGroup = payGroups.SingleOrDefault(x => x.PayGroupNumber == Tim_Dta[Dta].PayGrp);

                                                                    if ((payGroup != null) && !(payGroupIDs.Contains(payGroup.PayGroupNumber)))
                                                                    {
                                                                        List<RecordDataInfo> parentData = new List<RecordDataInfo>();
                                                                        parentData.Add(new RecordDataInfo("_idref", pRecord.IDNumber)); // payrec idref
                                                                        parentData.Add(new RecordDataInfo("recnum", pRecord.RecordNumber.ToString())); // payrec recnum
                                                                        parentData.Add(new RecordDataInfo("grpnum", payGroup.PayGroupNumber.ToString()));
                                                                        parentData.Add(new RecordDataInfo("grpnme", payGroup.GroupName));
                                                                        parentData.Add(new RecordDataInfo("wrkcls", payGroup.WorkClassification));
                                                                        parentData.Add(new RecordDataInfo("clslvl", payGroup.ClassificationLevel.ToString()));
                                                                        parentData.Add(new RecordDataInfo("clsprc", payGroup.ClassificationPercent.ToString()));
                                                                        parentData.Add(new RecordDataInfo("clscde", payGroup.ClassificationCode));
                                                                        parentData.Add(new RecordDataInfo("ovrrde", payGroup.Override));
                                                                        parentData.Add(new RecordDataInfo("payrt1", payGroup.Rate1.ToString()));
                                                                        parentData.Add(new RecordDataInfo("payrt2", payGroup.Rate2.ToString()));
                                                                        parentData.Add(new RecordDataInfo("payrt3", payGroup.Rate3.ToString()));
                                                                        parentData.Add(new RecordDataInfo("pcerte", payGroup.PieceRate.ToString()));

                                                                        MiddleMan.AddNewChildRecord(OwnTrn, "tmcdpg", parentData);
                                                                        payGroupIDs.Add(payGroup.PayGroupNumber);
                                                                    }
                                                                }

                                                                // Comp code settings, such as rates, modifier and
                                                                // maximum wage, are copied into a tmcdwc child row
                                                                // in the same way.
                                                                if (Tim_Dta[Dta].CmpCde > 0)
                                                                {
                                                                    WorkersComp workersComp = workersComps.SingleOrDefault(x => x.CompCodeNumber == Tim_Dta[Dta].CmpCde);

                                                                    if ((workersComp != null) && !(workCompNIDs.Contains(workersComp.CompCodeNumber)))
                                                                    {
                                                                        List<RecordDataInfo> parentData = new List<RecordDataInfo>();
                                                                        parentData.Add(new RecordDataInfo("_idref", pRecord.IDNumber)); // payrec idref
                                                                        parentData.Add(new RecordDataInfo("recnum", pRecord.RecordNumber.ToString())); // payrec recnum
                                                                        parentData.Add(new RecordDataInfo("cdenum", workersComp.CompCodeNumber.ToString()));
                                                                        parentData.Add(new RecordDataInfo("cdenme", workersComp.Description));
                                                                        parentData.Add(new RecordDataInfo("taxste", workersComp.TaxState));
                                                                        parentData.Add(new RecordDataInfo("pctrte", workersComp.EmployerPercentage.ToString()));
                                                                        parentData.Add(new RecordDataInfo("emehrs", workersComp.EmployeeHourly.ToString()));
                                                                        parentData.Add(new RecordDataInfo("emrhrs", workersComp.EmployerHourly.ToString()));
                                                                        parentData.Add(new RecordDataInfo("libins", workersComp.Liability.ToString()));
                                                                        parentData.Add(new RecordDataInfo("expmod", workersComp.ExperienceModifier.ToString()));
                                                                        parentData.Add(new RecordDataInfo("maxwge", workersComp.MaximumWage.ToString()));

                                                                        MiddleMan.AddNewChildRecord(OwnTrn, "tmcdwc", parentData);
                                                                        workCompNIDs.Add(workersComp.CompCodeNumber);
                                                                    }
                                                                }

                                                                // 2353 - try skipping postings of zero dollars
                                                                if (Math.Abs(CurWge[DirNum]) > 0.00M && Tim_Dta[Dta].JobNum > 0)
                                                                {
                                                                    // Job cost is posted when the line has a job and a
                                                                    // nonzero wage; it takes precedence, so a line with
                                                                    // both a job and equipment posts job cost only.
                                                                    List<RecordDataInfo> dataInfo = new List<RecordDataInfo>();
                                                                    dataInfo.Add(new RecordDataInfo("wrkord", Tim_Dta[Dta].WrkOrd));
                                                                    dataInfo.Add(new RecordDataInfo("jobnum", Tim_Dta[Dta].JobNum.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("trnnum", Tim_Dta[Dta].RecNum.ToString()));
                                                                    if (Tim_Dta[Dta].Dscrpt != "")
                                                                    {
                                                                        dataInfo.Add(new RecordDataInfo("dscrpt", Tim_Dta[Dta].Dscrpt));
                                                                    }
                                                                    else
                                                                    {
                                                                        dataInfo.Add(new RecordDataInfo("dscrpt", "Payroll"));
                                                                    }

                                                                    // trndte is the line's work date when valid,
                                                                    // otherwise the record's period-end date.
                                                                    if (MBDate.MbIsDate(Tim_Dta[Dta].DteWrk))
                                                                        dataInfo.Add(new RecordDataInfo("trndte", ZalriRix.DateUtilities.MBDate.FormatDate(Tim_Dta[Dta].DteWrk)));
                                                                    else
                                                                        dataInfo.Add(new RecordDataInfo("trndte", PrdStr));
                                                                    dataInfo.Add(new RecordDataInfo("entdte", ZalriRix.DateUtilities.MBDate.CurDte()));
                                                                    dataInfo.Add(new RecordDataInfo("actprd", LedgerProps.DefaultPeriod.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("srcnum", "16"));
                                                                    dataInfo.Add(new RecordDataInfo("status", "1"));
                                                                    dataInfo.Add(new RecordDataInfo("bllsts", "1"));
                                                                    dataInfo.Add(new RecordDataInfo("phsnum", Tim_Dta[Dta].PhsNum.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("cstcde", Tim_Dta[Dta].CstCde.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("csttyp", "2"));
                                                                    dataInfo.Add(new RecordDataInfo("empnum", EmpNum.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("payrec", CloneRecord.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("paytyp", Tim_Dta[Dta].PayTyp.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("csthrs", Tim_Dta[Dta].HrsWrk.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("cstamt", CurWge[DirNum].ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("blgqty", Tim_Dta[Dta].HrsWrk.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("blgamt", CurWge[DirNum].ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("pieces", Tim_Dta[Dta].Pieces.ToString()));
                                                                    // The job cost's grswge is the line gross less its
                                                                    // Cri amount, while the equipment branch stores the
                                                                    // full line gross.
                                                                    dataInfo.Add(new RecordDataInfo("grswge", (GrsWge[DirNum] - Cri[DirNum]).ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                                                    dataInfo.Add(new RecordDataInfo("ntetxt", Tim_Dta[Dta].NteTxt));
                                                                    dataInfo.Add(new RecordDataInfo("postyr", PstYr.ToString()));

                                                                    string LstRcd = string.Empty;

                                                                    MiddleMan.AddNewParentRecord(OwnTrn, "JobCst", dataInfo, out LstRcd);
                                                                }
                                                                else if (Math.Abs(CurWge[DirNum]) > 0.00M && Tim_Dta[Dta].EqpNum > 0)
                                                                {
                                                                    // Equipment cost is posted when there is no job but
                                                                    // the line has equipment and a nonzero wage; it
                                                                    // carries no phase, billing fields or pieces.
                                                                    List<RecordDataInfo> dataInfo = new List<RecordDataInfo>();
                                                                    dataInfo.Add(new RecordDataInfo("eqpnum", Tim_Dta[Dta].EqpNum.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("trnnum", Tim_Dta[Dta].RecNum.ToString()));
                                                                    if (Tim_Dta[Dta].Dscrpt != "")
                                                                    {
                                                                        dataInfo.Add(new RecordDataInfo("dscrpt", Tim_Dta[Dta].Dscrpt));
                                                                    }
                                                                    else
                                                                    {
                                                                        dataInfo.Add(new RecordDataInfo("dscrpt", "Payroll"));
                                                                    }

                                                                    if (MBDate.MbIsDate(Tim_Dta[Dta].DteWrk))
                                                                        dataInfo.Add(new RecordDataInfo("trndte", ZalriRix.DateUtilities.MBDate.FormatDate(Tim_Dta[Dta].DteWrk)));
                                                                    else
                                                                        dataInfo.Add(new RecordDataInfo("trndte", PrdStr));
                                                                    dataInfo.Add(new RecordDataInfo("entdte", ZalriRix.DateUtilities.MBDate.CurDte()));
                                                                    dataInfo.Add(new RecordDataInfo("actprd", LedgerProps.DefaultPeriod.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("srcnum", "16"));
                                                                    dataInfo.Add(new RecordDataInfo("status", "1"));
                                                                    dataInfo.Add(new RecordDataInfo("cstcde", Tim_Dta[Dta].CstCde.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("csttyp", "2"));
                                                                    dataInfo.Add(new RecordDataInfo("empnum", EmpNum.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("payrec", CloneRecord.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("paytyp", Tim_Dta[Dta].PayTyp.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("csthrs", Tim_Dta[Dta].HrsWrk.ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("cstamt", CurWge[DirNum].ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("grswge", GrsWge[DirNum].ToString()));
                                                                    dataInfo.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                                                    dataInfo.Add(new RecordDataInfo("ntetxt", Tim_Dta[Dta].NteTxt));
                                                                    dataInfo.Add(new RecordDataInfo("postyr", PstYr.ToString()));

                                                                    string LstRcd = string.Empty;

                                                                    MiddleMan.AddNewParentRecord(OwnTrn, "EqpCst", dataInfo, out LstRcd);
                                                                }

                                                                // Each time line's tmcdln row is updated by record
                                                                // and line number, even when no cost row was created
                                                                // for it.
                                                                Sdn = "Select recnum from tmcdln where recnum = " + CloneRecord + " And linnum = " + Tim_Dta[Dta].LinNum;
                                                                Flds = "jobcst,cmpsub,bensub,cmpwge,cmpgrs,ovtdif";
                                                                // The value list follows Flds in order and ends with
                                                                // a comma; jobcst is the rounded line wage and
                                                                // bensub is HrsOth column 8.
                                                                Val = MBNumber.Rnd_Num(CurWge[DirNum], 2) + "," + CurOth[DirNum] + "," + HrsOth[DirNum, 8] + "," + CmpWge[DirNum] + "," + CmpGrs[DirNum] + "," + OvtDif[DirNum] + ",";
                                                                MiddleMan.Dbs_Upd_Qry(OwnTrn, Sdn, Flds, Val);

                                                                // Update Equipment Schedule
                                                                RprEqp = Tim_Dta[Dta].EqpNum;
                                                                // Equipment maintenance schedule: only lines with
                                                                // equipment are checked against its maintenance
                                                                // lines for the same cost code with a day or hour
                                                                // cycle.
                                                                if (RprEqp > 0)
                                                                {
                                                                    ZalriRix.BusinessObjects.Equipment.Equipment equipmentRecord = equipment.SingleOrDefault(x => x.EquipmentNumber == RprEqp);

                                                                    // Unit, hours and miles reset for each line; with no
                                                                    // equipment match, RprMil stays 0 and AccVal keeps
                                                                    // the value it had before.
                                                                    RprMil = 0;
                                                                    RprHrs = "";
                                                                    RprNum = "";
                                                                    if (equipmentRecord != null)
                                                                    {
                                                                        RprMil = equipmentRecord.Unit;
                                                                        RprHrs = equipmentRecord.Hours.ToString();
                                                                        RprNum = equipmentRecord.Miles.ToString();
                                                                    }

                                                                    // 1520
                                                                    fldlst = "eqpmln.recnum,eqpmln.linnum,eqpmln.cycday,eqpmln.cychrs";
                                                                    // The query's selected fields come back at indices 1
                                                                    // to 4 of each row array: recnum, linnum, cycle
                                                                    // days, cycle hours.
                                                                    Sdn = "Select " + fldlst + " from eqpmln where recnum = " + RprEqp.ToString() + " And cstcde = " + Tim_Dta[Dta].CstCde + " and (eqpmln.cychrs > 0 or eqpmln.cycday > 0)";

                                                                    string[] value = new string[5];
                                                                    RowData jobrec = MiddleMan.ReadData(OwnTrn, Sdn);
                                                                    List<string> data = jobrec.GetFieldData();
                                                                    if (data.Count > 0)
                                                                    {
                                                                        foreach (string str in data)
                                                                        {
                                                                            //values are RecNum - LinNum - Cycle Day - Cycle Hours
                                                                            value = MBString.ConvertToStringArray(str);

                                                                            // StrPsc holds only the most recent "recnum linnum"
                                                                            // key that was updated, because it is assigned, not
                                                                            // appended; the update runs when Str_Sch_Str returns
                                                                            // 0 for the row's key.
                                                                            if (MBString.Str_Sch_Str(StrPsc, value[1].Trim() + " " + value[2].Trim()) == 0)
                                                                            {
                                                                                // compute the odometer or hour reading
                                                                                // RprMil is the unit of measure for the equipment. If it's 5 then miles are tracked, 1 hours. none = 0
                                                                                if (RprMil == 1)
                                                                                {
                                                                                    // With unit 1, hours are read; with unit 5, miles;
                                                                                    // any other unit leaves AccVal as it was.
                                                                                    AccVal = MBString.Str_Num_Val(RprHrs);
                                                                                }
                                                                                else if (RprMil == 5)
                                                                                {
                                                                                    AccVal = MBString.Str_Num_Val(RprNum);
                                                                                }

                                                                                // Flds and Val are built in step: empnum always,
                                                                                // then cmphrs and schhrs only for an hour cycle,
                                                                                // schdte only when the day cycle is not blank, and
                                                                                // finally cmpday.
                                                                                Flds = "empnum,";
                                                                                Val = EmpNum.ToString() + ",";

                                                                                // The next hour-based service is the current reading
                                                                                // plus the cycle; e.g. a reading of 1200 with a
                                                                                // 250-hour cycle gives schhrs 1450.
                                                                                if (MBString.Str_Num_Val(value[4]) > 0.0M)
                                                                                {
                                                                                    SchVal = AccVal + MBString.Str_Num_Val(value[4]);
                                                                                    Flds += "cmphrs,schhrs,";
                                                                                    Val = Val + AccVal + "," + SchVal + ",";
                                                                                }

                                                                                // The next service date is the line's work date plus
                                                                                // the cycle days.
                                                                                if (value[3] != "")
                                                                                {
                                                                                    newCycleDate = MBDate.AddDays(Tim_Dta[Dta].DteWrk, (int)MBString.Str_Num_Val(value[3]));
                                                                                    Flds += "schdte,";
                                                                                    Val = Val + newCycleDate + ",";
                                                                                }

                                                                                // Val ends with a comma after the last value while
                                                                                // Flds does not.
                                                                                Flds += "cmpday";
                                                                                Val = Val + Tim_Dta[Dta].DteWrk + ",";

                                                                                // The update targets the exact maintenance line by
                                                                                // the recnum and linnum read from the row.
                                                                                Gsx = "Select recnum from eqpmln where recnum = " + MBString.Str_Num_Val(value[1]).ToString() + " And linnum = " + MBString.Str_Num_Val(value[2]).ToString();
                                                                                UpdatedRecords = MiddleMan.Dbs_Upd_Qry(OwnTrn, Gsx, Flds, Val);

                                                                                if (UpdatedRecords > 0)
                                                                                {
                                                                                    StrPsc = value[1].Trim() + " " + value[2].Trim() + "\t";
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Benefit rows are written only for entries with a
                                                    // pay group, a calculation number and a name.
                                                    foreach (PayGroupBenefit rec in payGroupBenefits)
                                                    {
                                                        if ((rec.PayGroupNumber > 0) && (rec.CalculationNumber > 0) && (rec.CalculationName.Length > 0))
                                                        {
                                                            List<RecordDataInfo> parentData = new List<RecordDataInfo>();
                                                            parentData.Add(new RecordDataInfo("_idref", pRecord.IDNumber)); // payrec idref
                                                            parentData.Add(new RecordDataInfo("recnum", pRecord.RecordNumber.ToString())); // payrec recnum
                                                            parentData.Add(new RecordDataInfo("grpnum", rec.PayGroupNumber.ToString()));
                                                            parentData.Add(new RecordDataInfo("dednum", rec.CalculationNumber.ToString()));
                                                            parentData.Add(new RecordDataInfo("dednme", rec.CalculationName));
                                                            parentData.Add(new RecordDataInfo("dedrte", rec.CalculationRate.ToString()));
                                                            parentData.Add(new RecordDataInfo("offset", rec.EmployeeOffset.ToString()));

                                                            MiddleMan.AddNewChildRecord(OwnTrn, "tmcdbn", parentData);
                                                        }
                                                    }

                                                    // In final mode the deduction details are saved,
                                                    // then Sav_Pst writes the audit entries gathered by
                                                    // the Clc_ steps.
                                                    DBPayrollFunctions.Pay_Sav_Pyd(OwnTrn, pRecord.IDNumber, 1, CloneRecord, ClcFlg, DedVal, DedAdd, DedMax, DedTot, pRecord.EmployeeNumber, pRecord.CheckDate, PriYr);
                                                    Sav_Pst(OwnTrn, pRecord.IDNumber, Jbc, JbAudit, TrgAuditVal, CloneRecord, PstNum);

                                                    // status is written as 2 along with the totals, with
                                                    // fieldlist and valuelist kept in the same order.
                                                    valuelist = NetPay.ToString() + "\t" + DedTtl.ToString() + "\t" + AddTtl.ToString() + "\t" + "2" + "\t" + CmpGrsTot.ToString() + "\t" + CmpWgeTot.ToString() + "\t";
                                                    valuelist += YTDNetPay.ToString() + "\t" + YTDGrossPay.ToString() + "\t";
                                                    fieldlist = "netpay\tdedttl\taddttl\tstatus\tcmpgrs\tcmpwge\t";
                                                    fieldlist += "ytdnet\tytdgrs\t";

                                                    MiddleMan.IsUpdatedField(OwnTrn, "payrec", fieldlist, valuelist, CloneRecord.ToString(), "recnum", false);

                                                    // 807 - if the check date falls in the prior tax year, update the state sick data summary for that year.
                                                    if (MBDate.GetYearValue(pRecord.CheckDate) < PriYr)
                                                    {
                                                        // This sick summary update runs only for a check
                                                        // date in a year before PriYr, and it flags the
                                                        // audit to run once the transaction is finished.
                                                        StatusBar1.Items[0].Text = "Updating sick carryovers for record# " + CloneRecord;
                                                        this.Refresh();

                                                        ZalriRix.BusinessLogic.Payroll.UpdateEmployeeStateSickHoursSummaryForPriorYear(OwnTrn, pRecord, false);
                                                        sickCarryoverUpdated = true;
                                                    }

                                                    // Pay_Upd_Pyr updates the employee's payroll totals
                                                    // and reports the vacation shortfall; only on
                                                    // success is the direct deposit net pay updated.
                                                    payrollResult = DBPayrollFunctions.Pay_Upd_Pyr(OwnTrn, pRecord, 1.00M, CloneRecord, out vacationAvailable, PriYr, customPayTypes);
                                                    if (payrollResult == DBPayrollFunctions.UpdatePayrollResult.success)
                                                    {
                                                        payrollResult = DBPayrollFunctions.UpdateDirectDepositNetPay(OwnTrn, NetPay, CloneRecord, pRecord.EmployeeNumber, pRecord.IDNumber);
                                                    }
                                                }

                                                // success commits the record; a vacation overdraw
                                                // with no pending SQL errors asks the user; any
                                                // other result shows errors and rolls back.
                                                if (payrollResult == DBPayrollFunctions.UpdatePayrollResult.success)
                                                {
                                                    OwnTrn.Commit();
                                                }
                                                else if ((payrollResult == DBPayrollFunctions.UpdatePayrollResult.exceedsVacationAvailable) && !OwnTrn.HasErrors()) // only display this warning if there are no pending sql errors. It's a more serious issue
                                                {
                                                    // No is the default button, so dismissing the prompt
                                                    // with Enter rolls the record back.
                                                    DialogResult ans;
                                                    using (ScrollableMessage newMsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                    {
                                                        Prv = "Warning: Vacation hours taken will exceed the number of hours available plus hours accrued for employee " + EmpNum.ToString() + " - " + empRecord.FullNameFirst + " by " + MBString.Str_Fmt_Cur(vacationAvailable) + " hours on record # " + CloneRecord.ToString() + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to compute this record?";
                                                        ans = newMsg.Show(Prv, ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button2);
                                                    }

                                                    if (ans == DialogResult.Yes)
                                                    {
                                                        OwnTrn.Commit();
                                                    }
                                                    else
                                                    {
                                                        // On rollback CntRec is decremented so the progress
                                                        // count excludes the record; the loop then moves on
                                                        // to the next record.
                                                        OwnTrn.Rollback();
                                                        CntRec -= 1;
                                                    }
                                                }
                                                else
                                                {
                                                    // 1075
                                                    if (OwnTrn.HasErrors())
                                                    {
                                                        using (ScrollableMessage newMsg = new ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                                        {
                                                            newMsg.Show(OwnTrn.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Error, ScrollableMessage.MsgBoxButtons.OK);
                                                        }
                                                    }

                                                    // The rollback discards every cost row, detail row
                                                    // and update made for this record.
                                                    OwnTrn.Rollback();
                                                }
                                            }

                                            // The audit runs after OwnTrn is finished, for this
                                            // record's employee, with a progress bar and labels
                                            // that are created here and never shown.
                                            if (sickCarryoverUpdated)
                                            {
                                                bool reReadPayrollData = true;
                                                bool freeToOverwriteAuditData = true;
                                                ProgressBar progressBar = new ProgressBar();
                                                Label statusLBL1 = new Label();
                                                Label statusLBL2 = new Label();
                                                string warnings, errors;

                                                PayrollAudit.Payroll_Audit(GateKeeper.GetProductEdition(), PriYr, true, AuditEmpNum, reReadPayrollData, ref progressBar, ref statusLBL1, ref statusLBL2, freeToOverwriteAuditData, out warnings, out errors, 0, 100);
                                            }
                                        }
                                        catch (SQLException SqlEx)
                                        {
                                            // A SQLException in any record's steps ends the whole
                                            // run, and records committed earlier stay computed.
                                            Sage.Diagnostics.Log.Exception(SqlEx, "", ""); // Issue a short error message to let the user know there was an SQL exception captured in the log.
                                            MessageStrings.ShowSQLErrorMessage(SqlEx.Message);
                                            return;
                                        }
                                    }

                                    // Completion status and message are reached only when the loop
                                    // drains the list without an early return.
                                    StatusBar1.Items[0].Text = "Payroll compute complete.";
                                    Cursor.Current = Cursors.Default;
                                    ProgressBar1.Value = 0;

                                    MBMessageBox.mbMsgBox("Payroll compute complete!", 64, "");
                                    FormManager.Frm_Set_Fcs(Cancel);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs on every exit: restores the cursor, re-enables all controls, disables
                    // Cancel, refreshes the compute and uncompute buttons and resets the progress
                    // bar.
                    Cursor.Current = Cursors.Default;
                    foreach (Control ctl in Controls)
                    {
                        ctl.Enabled = true;
                    }
                    Cancel.Enabled = false;
                    SetComputeUncomputeButtonsEnablement();
                    ProgressBar1.Value = 0;
                }
            }
        }
    }

}
