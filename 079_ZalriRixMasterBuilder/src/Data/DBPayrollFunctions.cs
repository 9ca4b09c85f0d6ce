/*
 * Writes the effects of computed payroll records into the database and derives several payroll
 * figures from them. Pay_Sav_Pyd stores per-calculation breakout rows with year-to-date amounts.
 * Pay_Upd_Pyr posts a record's calculation amounts, taxable wages and time-off accruals to the
 * employee's quarter-to-date and master rows, and also to a prior-year snapshot when the check
 * date falls in an earlier year. The direct deposit methods split net pay across an employee's
 * accounts. Other methods compute state-exempt or federally qualified overtime, create the custom
 * fields that hold those results, check check-date years, and repair general ledger payroll
 * postings. Rows come back from MiddleMan as strings, and MBString splits them into 1-based field
 * arrays; ClcAry and TcdLin arrays are likewise filled from index 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;

namespace ZalriRix.MasterBuilder.Data
{
    using NorveTor.Database;
    using NorveTor.SQL;
    using NorveTor.SQL.Exceptions;
    using ZalriRix.BusinessLogic;
    using ZalriRix.BusinessObjects.Payroll;
    using ZalriRix.DataAccess;
    using ZalriRix.DateUtilities;
    using ZalriRix.HelpViewer;
    using ZalriRix.Messaging;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.StringUtilities;
    using Sage.Diagnostics;
    using System.Windows.Forms;
    using ZalriRix.MasterBuilder.UserMessages;

    partial class DBPayrollFunctions
    {
        /// <summary>
        /// Outcome of a payroll update. Callers of Pay_Upd_Pyr must handle exceedsVacationAvailable
        /// separately from success, because it is returned after the employee and payroll updates
        /// have already been made inside the caller's transaction.
        /// </summary>
        public enum UpdatePayrollResult
        {
            /// <summary>
            /// Pay_Upd_Pyr sets this as soon as its try block starts and replaces it only when a
            /// record is missing, an accrual limit is broken, or an exception is caught.
            /// </summary>
            success = 0,
            failure = 1,
            /// <summary>
            /// Set when a regular paycheck's vacation hours leave the live vacation available below
            /// zero. It is returned in place of the normal result, and exceedVacationHoursAvailable
            /// carries the size of the shortfall.
            /// </summary>
            exceedsVacationAvailable = 2,
        }

        /// <summary>
        /// Save Payroll Deduction Breakout Database
        /// </summary>
        /// <param name="transaction">Transaction being used</param>
        /// <param name="payrollRecordIdNum">ID Number of Payroll Record</param>
        /// <param name="Opr">Operation Number</param>
        /// <param name="Rcn">Record Number</param>
        /// <param name="ClcPrp">Deduction array ofr current employee</param>
        /// <param name="DedAmt">Amount of deduction</param>
        /// <param name="DedOvr">Override status</param>
        /// <param name="SteWge">Subject to Wage Amount</param>
        /// <param name="SteGwg">Subject to Gross Wage Amount</param>
        /// <param name="employeeNumber">Record number of the Employee.</param>
        /// <param name="checkDate">Check date for the current payroll record.</param>
        /// <param name="currentPayrollYear">Year of the start of the current payroll period.</param>
        public static void Pay_Sav_Pyd(Transaction transaction, string payrollRecordIdNum, int Opr, decimal Rcn, ClcAry[] ClcPrp, decimal[] DedAmt, string[] DedOvr, decimal[] SteWge, decimal[] SteGwg, decimal employeeNumber, string checkDate, int currentPayrollYear)
        {
            // Pnt is the 1-based slot in ClcPrp and in the parallel DedAmt, DedOvr, SteWge and
            // SteGwg arrays whose calculation matches an existing breakout row. A value of 0 means
            // the calculation is not in ClcPrp.
            int Pnt = 0;
            int Clc = 0;
            string Sql_Stg = string.Empty;
            string[] Fld;
            // Year-to-date total per calculation number for this employee, read before this
            // record's amounts are added. Every ytdamt written below is this record's amount plus
            // that prior total.
            Dictionary<decimal, decimal> empYtdCalcs = GetEmpYtdCalcs(transaction, employeeNumber, checkDate, currentPayrollYear);
            // Calculation numbers that already have a breakout row on this payroll record. The
            // last passes use it so they do not add a second row for the same calculation.
            List<decimal> calculationsAddedToDb = new List<decimal>();
            string pStr;
            decimal Ytd;

            // Existing breakout rows of this payroll record. Opr decides which of their columns
            // are rewritten from the arrays.
            Sql_Stg = "Select clcnum from tmcddd Where recnum = " + Rcn.ToString();

            // Go Read the Database
            bool blnUseSpecialSorting = true;
            string errMsg = string.Empty;
            // errMsg receives any read error text, but it is not examined here. A failed read
            // therefore just yields no rows to update.
            RowData records = MiddleMan.ReadData(transaction, Sql_Stg, false, out errMsg, string.Empty, blnUseSpecialSorting, false);
            List<string> strRecordsList = records.GetFieldData();

            Fld = new string[2];

            // First pass: update the rows that already exist. Because field arrays are 1-based,
            // Fld[1] is clcnum, the only selected column.
            foreach (string records_loopVariable in strRecordsList)
            {
                Fld = MBString.ConvertToStringArray(records_loopVariable);
                pStr = Fld[1];
                Clc = (int)MBString.Str_Num_Val(pStr);
                // Sch_RecNum returns 0 when the row's calculation is not in ClcPrp, and such rows
                // are left exactly as stored.
                Pnt = Sch_RecNum(ClcPrp, Clc);

                if (Pnt > 0)
                {
                    List<RecordDataInfo> fieldsToCheck = new List<RecordDataInfo>();

                    switch (Opr)
                    {
                        // Opr 1 rewrites the amount and both subject-to-wage figures but keeps the
                        // stored override flag.
                        case 1:
                            fieldsToCheck.Add(new RecordDataInfo("amount", DedAmt[Pnt].ToString()));
                            fieldsToCheck.Add(new RecordDataInfo("stewge", SteWge[Pnt].ToString()));
                            fieldsToCheck.Add(new RecordDataInfo("stegrs", SteGwg[Pnt].ToString()));
                            break;

                        // Opr 2 rewrites the amount and override flag but keeps the stored
                        // subject-to-wage figures. Any other Opr value adds only ytdamt to the
                        // update.
                        case 2:
                            fieldsToCheck.Add(new RecordDataInfo("amount", DedAmt[Pnt].ToString()));
                            fieldsToCheck.Add(new RecordDataInfo("ovrrid", DedOvr[Pnt].ToString()));
                            break;
                    }

                    Ytd = 0.0m;

                    // TryGetValue leaves Ytd at 0 when the employee has no quarter-to-date row for
                    // this calculation, so ytdamt is then this record's amount alone. Example:
                    // DedAmt 25 with a prior total of 300 stores 325.
                    empYtdCalcs.TryGetValue(Clc, out Ytd);
                    fieldsToCheck.Add(new RecordDataInfo("ytdamt", (DedAmt[Pnt] + Ytd).ToString()));

                    // Clearing the slot marks it as saved. The second pass tests only the amount,
                    // the subject-to-wage figure and the override flag, so it skips this
                    // calculation and does not insert a duplicate row.
                    DedAmt[Pnt] = 0;
                    SteWge[Pnt] = 0;
                    DedOvr[Pnt] = "";

                    // These two keys match the single breakout row for this payroll record and
                    // calculation.
                    Dictionary<string, string> wherePredicates = new Dictionary<string, string>();
                    wherePredicates.Add("recnum", Rcn.ToString());
                    wherePredicates.Add("clcnum", Fld[1]);
                    MiddleMan.IsUpdatedField(transaction, "tmcddd", fieldsToCheck, wherePredicates, false);

                    // Stored as a decimal so it compares directly with the decimal keys of
                    // empYtdCalcs in the later passes.
                    if (!calculationsAddedToDb.Contains(MBString.Str_Num_Val(Fld[1])))
                    {
                        calculationsAddedToDb.Add(MBString.Str_Num_Val(Fld[1]));
                    }
                }
            }

            // Save Deduction if They Are New
            for (int i = 1; i <= DedAmt.GetUpperBound(0); i++)
            {
                // Second pass: insert rows for calculations in ClcPrp that had no existing row.
                // Slots with RecNum 0 hold nothing and are skipped.
                if (ClcPrp[i].RecNum > 0)
                {
                    // A row is written only if something is worth keeping: a nonzero amount of
                    // either sign, a nonzero subject-to-wage figure, or an override of "Yes".
                    // Example: a zero amount with override "Yes" still gets a row.
                    if ((Math.Abs(DedAmt[i]) > 0) || (Math.Abs(SteWge[i]) > 0) || (DedOvr[i] == "Yes"))
                    {
                        List<RecordDataInfo> newPayrollData = new List<RecordDataInfo>();
                        // _idref ties the new child row to the parent payroll record's id, which
                        // the caller passes in as a string.
                        newPayrollData.Add(new RecordDataInfo("_idref", payrollRecordIdNum));
                        newPayrollData.Add(new RecordDataInfo("recnum", Rcn.ToString()));
                        newPayrollData.Add(new RecordDataInfo("clcnum", ClcPrp[i].RecNum.ToString()));
                        newPayrollData.Add(new RecordDataInfo("amount", DedAmt[i].ToString()));
                        newPayrollData.Add(new RecordDataInfo("ovrrid", DedOvr[i].ToString()));
                        newPayrollData.Add(new RecordDataInfo("stewge", SteWge[i].ToString()));
                        newPayrollData.Add(new RecordDataInfo("stegrs", SteGwg[i].ToString()));

                        decimal empAndClcYtd = 0;

                        empYtdCalcs.TryGetValue(ClcPrp[i].RecNum, out empAndClcYtd);
                        newPayrollData.Add(new RecordDataInfo("ytdamt", (DedAmt[i] + empAndClcYtd).ToString()));

                        // Inserts into the caller's transaction, so nothing is final until the
                        // caller commits.
                        MiddleMan.AddNewChildRecord(transaction, "tmcddd", newPayrollData);

                        if (!calculationsAddedToDb.Contains(ClcPrp[i].RecNum))
                        {
                            calculationsAddedToDb.Add(ClcPrp[i].RecNum);
                        }
                    }
                }
            }

            // Save any YTD's with 0 Amount
            foreach (KeyValuePair<decimal, decimal> empClcYtd in empYtdCalcs)
            {
                // Third pass: a calculation with a year-to-date balance but no row on this record
                // gets a zero-amount row that carries the balance. This way ytdamt on this record
                // also covers calculations not used on this check.
                if (!calculationsAddedToDb.Contains(empClcYtd.Key))
                {
                    // Calculations whose year-to-date total is zero get no row.
                    if (empClcYtd.Value != 0)
                    {
                        List<RecordDataInfo> newPayrollData = new List<RecordDataInfo>();
                        newPayrollData.Add(new RecordDataInfo("_idref", payrollRecordIdNum));
                        newPayrollData.Add(new RecordDataInfo("recnum", Rcn.ToString()));
                        newPayrollData.Add(new RecordDataInfo("clcnum", empClcYtd.Key.ToString()));
                        newPayrollData.Add(new RecordDataInfo("amount", "0"));
                        newPayrollData.Add(new RecordDataInfo("stewge", "0"));
                        newPayrollData.Add(new RecordDataInfo("stegrs", "0"));

                        newPayrollData.Add(new RecordDataInfo("ytdamt", empClcYtd.Value.ToString()));

                        MiddleMan.AddNewChildRecord(transaction, "tmcddd", newPayrollData);

                        // Recording the key here stops any later pass from writing the same
                        // calculation again.
                        if (!calculationsAddedToDb.Contains(empClcYtd.Key))
                        {
                            calculationsAddedToDb.Add(empClcYtd.Key);
                        }
                    }
                }
            }

            // Save dedBreakout records if the employee already has a YTD balance.
            foreach (KeyValuePair<decimal, decimal> empClcYtd in empYtdCalcs)
            {
                if (!calculationsAddedToDb.Contains(empClcYtd.Key))
                {
                    if (empClcYtd.Value != 0)
                    {
                        List<RecordDataInfo> newPayrollData = new List<RecordDataInfo>();
                        newPayrollData.Add(new RecordDataInfo("_idref", payrollRecordIdNum));
                        newPayrollData.Add(new RecordDataInfo("recnum", Rcn.ToString()));
                        newPayrollData.Add(new RecordDataInfo("clcnum", empClcYtd.Key.ToString()));
                        newPayrollData.Add(new RecordDataInfo("amount", "0"));
                        newPayrollData.Add(new RecordDataInfo("stewge", "0"));
                        newPayrollData.Add(new RecordDataInfo("stegrs", "0"));

                        newPayrollData.Add(new RecordDataInfo("ytdamt", empClcYtd.Value.ToString()));

                        MiddleMan.AddNewChildRecord(transaction, "tmcddd", newPayrollData);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a map from calculation number to the employee's year-to-date amount by adding the
        /// four quarter columns of each quarter-to-date row. When the check date's year is before
        /// the current payroll year, the rows are read from that year's snapshot, but only if the
        /// employee exists there; otherwise the map stays empty.
        /// </summary>
        private static Dictionary<decimal, decimal> GetEmpYtdCalcs(Transaction transaction, decimal employeeNumber, string checkDate, int currentPayrollYear)
        {
            Dictionary<decimal, decimal> yearToDateCalcsPayments = new Dictionary<decimal, decimal>();
            RowData empQtdRecords = new RowData();

            // The check date's year decides between the live table and a prior-year snapshot.
            int yearOfCheckDate = DateUtilities.MBDate.GetYearValue(checkDate);

            if (yearOfCheckDate < currentPayrollYear)
            {
                // Counts this employee in the snapshot for the check-date year. Zero leaves
                // empQtdRecords empty, so an empty map is returned.
                int payrollYearExists = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(transaction, "employ", "where employ.recnum = " + employeeNumber.ToString(), yearOfCheckDate);
                if (payrollYearExists > 0)
                {
                    string columns = "empqtd.clcnum,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
                    // The snapshot query names its schema and filters on payrollyear, because one
                    // snapshot table holds rows for several years.
                    string empqtdSql = string.Concat("Select ", columns, " from [dbo_SnapShot].[empqtd] Where [recnum] = ", employeeNumber.ToString(), " and [payrollyear] = ", yearOfCheckDate.ToString(), " Order By [clcnum]");
                    empQtdRecords = MiddleMan.ReadData_FromSnapShot_NoSecurity(transaction, empqtdSql, columns);
                }
            }
            else
            {
                // Current or later year: read the live quarter-to-date table, which has no year
                // column.
                string empqtdSql = "Select clcnum, fstqtr, scdqtr, thdqtr, fthqtr from empqtd Where recnum = " + employeeNumber.ToString() + " Order By clcnum";
                empQtdRecords = MiddleMan.ReadData(transaction, empqtdSql);
            }
            
            List<string> recordsEmpQtd = empQtdRecords.GetFieldData();

            string[] empQtdFld = new string[6];

            foreach (string rcdsEmpQtd in recordsEmpQtd)
            {
                empQtdFld = MBString.ConvertToStringArray(rcdsEmpQtd);
                // Fields 2 to 5 are the four quarters, since field 1 is clcnum. Example: quarters
                // 100, 150, 0 and 50 give a year-to-date of 300.
                decimal yearToDateCalc = MBString.Str_Num_Val(empQtdFld[2]) + MBString.Str_Num_Val(empQtdFld[3]) + MBString.Str_Num_Val(empQtdFld[4]) + MBString.Str_Num_Val(empQtdFld[5]);
                // Dictionary.Add throws on a repeated clcnum. Each calculation must therefore have
                // at most one quarter-to-date row per employee in the source being read.
                yearToDateCalcsPayments.Add(MBString.Str_Num_Val(empQtdFld[1]), yearToDateCalc);
            }

            return yearToDateCalcsPayments;
        }

        /// <summary>
        /// Search the Schedule Array for an Schedule Ptr
        /// </summary>
        /// <param name="SchAry"></param>
        /// <param name="SchNum"></param>
        /// <returns></returns>
        private static int Sch_RecNum(ClcAry[] SchAry, int SchNum)
        {
            int i = 0;

            int Sch_RecNum = 0;

            // Linear search that starts at index 1, the first used slot. The first match wins, and
            // 0 is returned when nothing matches; callers treat 0 as not found.
            for (i = 1; i <= (SchAry.GetUpperBound(0)); i++)
            {
                if (SchNum == SchAry[i].RecNum)
                {
                    Sch_RecNum = i;
                    break;
                }
            }

            return Sch_RecNum;
        }

        /// <summary>
        /// Adds up one calculation's breakout amounts over the employee's payroll records with
        /// status 2 or 3 whose check dates are in the same month as Pdt. It first builds an OR list
        /// of the matching payroll record numbers, then reads the calculation's breakout rows
        /// limited to those records. It returns 0 for an invalid date or when no record qualifies.
        /// </summary>
        public static decimal Pay_Mth_Dtl(Transaction transaction, decimal EmpNum, string Pdt, int Clc)
        {
            decimal Pay_Mth_Dtl = 0;
            string Pql = string.Empty;
            StringBuilder StgBdr = new StringBuilder();
            StgBdr.Append(string.Empty);
            int Sts = 0;
            string SqlStg = string.Empty;
            string FrsDte, LstDte;
            string Fld;

            // An invalid date returns 0 before any query is run.
            if (!DateUtilities.MBDate.MbIsDate(Pdt))
            {
                return 0;
            }

            Fld = "payrec.recnum,payrec.chkdte,payrec.status";

            DateTime Dt = DateUtilities.MBDate.Parse(Pdt);
            // The lower bound is the first day of Pdt's month.
            FrsDte = DateUtilities.MBDate.SetToFirstOfTheMonth(Dt);
            // The upper bound is Pdt moved one month ahead, not the first of the next month. A
            // mid-month Pdt therefore lets some next-month checks through the query, and the month
            // test in the loop drops them. Example: a Pdt on the 15th gives a range from the 1st
            // of its month to the 15th of the next.
            LstDte = DateUtilities.MBDate.FormatDate(Dt.AddMonths(1));

            // Date literals use # delimiters, as the other date queries in this file do.
            SqlStg = "Select " + Fld + " from payrec where payrec.empnum = " + EmpNum.ToString() + " And payrec.chkdte >= #" + FrsDte + "# and payrec.chkdte < #" + LstDte + "#";
            string[] Fld1 = new string[4];

            RowData records = MiddleMan.ReadData(transaction, SqlStg);

            List<string> strRecordsList = records.GetFieldData();

            foreach (string records_loopVariable in strRecordsList)
            {
                Fld1 = MBString.ConvertToStringArray(records_loopVariable);

                // Field 2 is chkdte. Only checks in Pdt's own month are kept.
                if (DateUtilities.MBDate.Parse(Fld1[2]).Month == Dt.Month)
                {
                    Sts = (int)MBString.Str_Num_Val(Fld1[3]);
                    // Only status 2 or 3 is summed; GetYTDGrossAndNet and Verify_CheckDate_Year
                    // filter on the same pair.
                    if (Sts >= 2 && Sts <= 3)
                    {
                        // Builds text of the form "recnum = a OR recnum = b". Pql is empty for the
                        // first term and " OR " after it.
                        StgBdr.Append(Pql + "recnum = " + MBString.Str_Num_Val(Fld1[1]).ToString());
                        Pql = " OR ";
                    }
                }
            }

            // With no qualifying record there is no second query, and the result stays 0.
            if (StgBdr.ToString().Length > 0)
            {
                Fld = "tmcddd.amount";

                // The OR list is wrapped in parentheses so the clcnum condition applies to every
                // term.
                SqlStg = "Select " + Fld + " from tmcddd where clcnum = " + Clc.ToString() + " And (" + StgBdr.ToString() + ")";

                Fld1 = new string[2];

                // Go Read the Database
                bool blnUseSpecialSorting = true;
                string errMsg = string.Empty;
                RowData records1 = MiddleMan.ReadData(transaction, SqlStg, false, out errMsg, string.Empty, blnUseSpecialSorting, false);
                List<string> strRecordsList1 = records1.GetFieldData();

                foreach (string records_loopVariable in strRecordsList1)
                {
                    Fld1 = MBString.ConvertToStringArray(records_loopVariable);
                    // Adds each breakout amount. Fld1[1] is the only selected column.
                    Pay_Mth_Dtl = Pay_Mth_Dtl + MBString.Str_Num_Val(Fld1[1]);
                }
            }

            return Pay_Mth_Dtl;
        }

        /// <summary>
        /// Overload that reads the current payroll year from the pryear field of dbprps and
        /// discards the vacation overdraw hours before calling the full version.
        /// </summary>
        public static UpdatePayrollResult Pay_Upd_Pyr(Transaction transaction, PayrollRecord payRecord, Decimal Fct, decimal Rcd, List<PayType> payTypes)
        {
            decimal exceedVacHoursAvailable = 0;
            // The stored year text is turned into a number with Str_Num_Val and then cast to int.
            int currentYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "pryear", "", ""));
            return Pay_Upd_Pyr(transaction, payRecord, Fct, Rcd, out exceedVacHoursAvailable, currentYear, payTypes);
        }

        /// <summary>
        /// The Normal/Default version of Pay_Upd_Pyr.
        /// Updates the payroll record and employee record.
        /// </summary>
        /// <param name="transaction">Database transaction</param>
        /// <param name="payRecord">The payroll record being updated</param>
        /// <param name="Fct"></param>
        /// <param name="Rcd">The record number of the payroll being updated</param>
        public static UpdatePayrollResult Pay_Upd_Pyr(Transaction transaction, PayrollRecord payRecord, Decimal Fct, decimal Rcd, out decimal exceedVacationHoursAvailable, int currentPayrollYear, List<PayType> payTypes)
        {
            // Starting at failure covers the case where nothing in the try block runs. Success is
            // set on entry to the try. Early returns from the accrual limit checks return failure
            // directly and skip the vacation check at the end.
            UpdatePayrollResult resultOfUpdate = UpdatePayrollResult.failure;
            // An out parameter must be assigned on every path. It stays 0 unless the live vacation
            // available would go negative.
            exceedVacationHoursAvailable = 0;

            // Pnt is the employee's record number here, not an array index as in Pay_Sav_Pyd.
            decimal Pnt = 0;
            int quarterNumber = 0;
            int payType = 0;
            string checkDate = string.Empty;
            string taxState = string.Empty;
            string birthDate = string.Empty;

            decimal ficaRate = 0;
            decimal medicareRate = 0;
            decimal ficaMaximum = 0;
            decimal medicareMaximum = 0;
            int ficaType = 0;
            int medicareType = 0;

            int TaxTyp = 0;
            int calculationType = 0;
            // These flags come from the calculation definition. They decide whether the
            // calculation's amount moves FICA wages (SscFic) and Medicare wages (MedElnetia) in
            // the loop below.
            int SscFic = 0;
            int MedElnetia = 0;
            string deductionFields = string.Empty;

            int ficaExempt = 0;
            bool empExemptFromCpp = false;
            int timeCardLinePayType = 0;
            bool fndRcd = false;
            bool exceedsVacation = false;

            try
            {
                resultOfUpdate = UpdatePayrollResult.success;

                // Both the payroll record and the employee must exist. Either one missing adds an
                // error to the transaction and sets failure, and no employee update is made.
                if (MiddleMan.RecordExists(transaction, "payrec", Rcd.ToString(), "recnum"))
                {
                    decimal grossPayAmount = 0;
                    decimal vacationPay = 0;
                    decimal advance = 0;
                    decimal accruedSick = 0;
                    decimal accruedVacation = 0;
                    decimal accruedFederalSick = 0;
                    decimal accruedStandardSick = 0;

                    // With a PayrollRecord supplied, its values are used. Otherwise the same
                    // fields are read from payrec.
                    if (payRecord != null)
                    {
                        Pnt = payRecord.EmployeeNumber;
                        quarterNumber = payRecord.QuaterNumber;
                        payType = payRecord.PayType;
                        checkDate = payRecord.CheckDate;
                        grossPayAmount = payRecord.GrossPay;
                        advance = payRecord.Advance;
                        vacationPay = payRecord.Vacation;
                        accruedSick = payRecord.AccruedSick;
                        accruedVacation = payRecord.AccruedVacation;
                        accruedFederalSick = payRecord.AccruedFederalSick;
                        accruedStandardSick = payRecord.AccruedStandardSick;
                        taxState = payRecord.TaxState;
                    }
                    else
                    {
                        // The field order here must match the sequence of Str_Nxt_Stx calls below,
                        // because each call takes the next tab-separated value off nStr.
                        string nStr = MiddleMan.GetField(transaction, "payrec", "empnum,qtrnum,paytyp,chkdte,grspay,advnce,vacatn,accsck,accvac,fedsck,stdsck,taxste", Rcd.ToString(), "recnum");
                        Pnt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        quarterNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        payType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        checkDate = MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab);
                        grossPayAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        advance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        vacationPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        accruedSick = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        accruedVacation = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        accruedFederalSick = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        accruedStandardSick = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab));
                        taxState = MBString.Str_Nxt_Stx(ref nStr, GlobalConstants.CrtTab);
                    }

                    bool useSnapShot = false;
                    bool employeeAddedToSnapShot = false;

                    // The check date's year selects between the live tables and a snapshot of a
                    // closed earlier year.
                    int valueOfCheckDateYear = DateUtilities.MBDate.GetYearValue(checkDate);

                    // Check if the year of the check date is less than the current payroll year.
                    if (valueOfCheckDateYear < currentPayrollYear)
                    {
                        // The employee is already in that year's snapshot, so the snapshot is
                        // updated along with the live tables.
                        if (MiddleMan.Dbs_Qry_Cnt_FromSnapShot(transaction, "employ", "where employ.recnum = " + Pnt.ToString(), valueOfCheckDateYear) > 0)
                        {
                            // useSnapShot stays false when the check year is current or later, or
                            // when the earlier year has no snapshot at all. In both cases only the
                            // live tables change.
                            useSnapShot = true;
                        }
                        else if (MiddleMan.Dbs_Qry_Cnt_FromSnapShot(transaction, "employ", string.Empty, valueOfCheckDateYear) > 0)
                        {
                            // The payroll year has been snapshotted, but not this employee.
                            BusinessLogic.Payroll.AddSingleRecordToSnapShot(transaction, "employ", "recnum", Pnt, valueOfCheckDateYear);
                            useSnapShot = true;
                            // employeeAddedToSnapShot makes the US path skip the snapshot
                            // FICA-exempt lookup, so ficaExempt stays 0 for an employee just
                            // copied into the snapshot.
                            employeeAddedToSnapShot = true;
                        }
                    }

                    decimal secondaryRate = 0;
                    decimal secondaryMaximum = 0;
                    int secondaryType = 0;

                    /* Get the current applicable maximums for FICA */
                    if (!useSnapShot)
                    {
                        // Fic_Max fills the rates, maximums and types through ref parameters. On
                        // the Canadian edition the secondary maximum replaces ficaMaximum, and the
                        // qtNfic cap below uses it.
                        BusinessLogic.Payroll.Fic_Max(transaction, ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum,
                            ref ficaType, ref medicareType, ref secondaryRate, ref secondaryMaximum, ref secondaryType);
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            ficaMaximum = secondaryMaximum;
                        }
                    }
                    else
                    {
                        // The snapshot variant reads the same figures as they stood for the
                        // check-date year.
                        BusinessLogic.Payroll.Fic_Max_FromSnapShot(transaction, ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum,
                            ref ficaType, ref medicareType, ref secondaryRate, ref secondaryMaximum, ref secondaryType, valueOfCheckDateYear);
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            ficaMaximum = secondaryMaximum;
                        }
                    }

                    // The employee must exist in the live table even when the snapshot is also
                    // being updated.
                    if (MiddleMan.RecordExists(transaction, "employ", Pnt.ToString(), "recnum"))
                    {
                        decimal BasAdv = 0;
                        decimal BasVac = 0;
                        decimal BasAdv_SnapShot = 0;
                        decimal BasVac_SnapShot = 0;
                        string idno = string.Empty;
                        string Adm = string.Empty;

                        // Live values: birth date, advance due, vacation due, and the _idnum used
                        // as the parent id of any new quarter-to-date row.
                        Adm = MiddleMan.GetField(transaction, "employ", "dtebth,advdue,vacdue,_idnum", Pnt.ToString(), "recnum");
                        birthDate = MBString.Str_Nxt_Stx(ref Adm, GlobalConstants.CrtTab);
                        BasAdv = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Adm, GlobalConstants.CrtTab));
                        BasVac = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Adm, GlobalConstants.CrtTab));
                        idno = MBString.Str_Nxt_Stx(ref Adm, GlobalConstants.CrtTab);

                        if (useSnapShot)
                        {
                            // Snapshot balances are kept in separate variables, because the live
                            // and snapshot rows can differ and each one is adjusted from its own
                            // starting value.
                            Adm = MiddleMan.GetField_FromSnapShot(transaction, "employ", "advdue,vacdue", Pnt.ToString(), "recnum", valueOfCheckDateYear);
                            BasAdv_SnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Adm, GlobalConstants.CrtTab));
                            BasVac_SnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref Adm, GlobalConstants.CrtTab));
                        }

                        if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                        {
                            if (!useSnapShot)
                            {
                                // US edition: a nonzero result means the employee is exempt, and
                                // the whole FICA and Medicare wage block below is skipped.
                                ficaExempt = BusinessLogic.Payroll.Pay_Emp_Fic(transaction, Pnt);
                            }
                            else if (!employeeAddedToSnapShot)
                            {
                                ficaExempt = BusinessLogic.Payroll.Pay_Emp_Fic_FromSnapShot(transaction, Pnt, valueOfCheckDateYear);
                            }
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            // Canadian edition: the birth date and check date decide whether wages
                            // are excluded from CPP earnings. A tax state of QC is passed as a
                            // separate flag.
                            empExemptFromCpp = BusinessLogic.Payroll.AreWagesExcludedFromCPPEarnings(birthDate, checkDate, taxState == "QC");
                        }

                        // Pay types 1 to 4, 6 and 7 share the wage and calculation posting, and 5
                        // posts only the advance. Any other pay type leaves the employee
                        // untouched.
                        switch (payType)
                        {
                            /* Regular Paycheck */
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 6:
                            case 7:
                                // Fct scales every amount posted. With 1 the record's values are
                                // added, and a negative Fct subtracts them. Accrual amounts are
                                // computed fresh only when Fct is 1.
                                decimal grossWages = grossPayAmount * Fct;
                                // FICA and Medicare wages start at the scaled gross and are
                                // adjusted for each calculation in the loop below.
                                decimal ficaWages = grossPayAmount * Fct;
                                decimal medicareWages = grossPayAmount * Fct;

                                // Get the hours worked
                                string Pql = "Select tmcdln.paytyp,tmcdln.hrswrk,actrec.fedsck from tmcdln,actrec,tmcdln inner join actrec on actrec.recnum = tmcdln.jobnum Where tmcdln.recnum = " + Rcd.ToString();
                                string[] fld = new string[3];

                                RowData records = MiddleMan.ReadData(transaction, Pql, true);
                                List<string> strRecordsList = records.GetFieldData();

                                // Indexed by system pay type. Slot 4 collects sick hours and slot
                                // 5 vacation hours, and both are later subtracted from the
                                // available balances.
                                decimal[] lineWorkAmounts = new decimal[11];

                                decimal federalSickHours = 0;
                                decimal accrualHours = 0;

                                foreach (string recs in strRecordsList)
                                {
                                    fld = MBString.ConvertToStringArray(recs);
                                    timeCardLinePayType = (int)MBString.Str_Num_Val(fld[1]);

                                    // Maps the line's pay type record to its system pay type.
                                    // FirstOrDefault gives 0 for an unknown pay type, and such a
                                    // line falls through the switch without being counted
                                    // anywhere.
                                    int systemPayType = payTypes.Where(x => x.RecordNumber == timeCardLinePayType).Select(x => x.SystemPayType).FirstOrDefault();

                                    decimal hoursWorked = MBString.Str_Num_Val(fld[2]);

                                    // The federal sick flag is stored as a number, and any nonzero
                                    // value counts as true.
                                    bool subjectToFederalSick = Convert.ToBoolean(MBString.Str_Num_Val(fld[3]));

                                    // Lines whose pay type is flagged for time-off accrual add to
                                    // accrualHours, which drives the hours-based accrual method.
                                    bool isSubjectToAccrual = payTypes.Where(x => x.RecordNumber == timeCardLinePayType && x.IsSubjectToTimeOffAccrual).Count() > 0;

                                    switch (systemPayType)
                                    {
                                        // Worked-hour system types also count toward federal sick
                                        // hours when the line's job is flagged.
                                        case 1: // Regular
                                        case 2: // Overtime
                                        case 3: // Premium Time
                                        case 7: // Piecework
                                            lineWorkAmounts[systemPayType] = lineWorkAmounts[systemPayType] + hoursWorked;
                                            if (isSubjectToAccrual)
                                            {
                                                accrualHours += hoursWorked;
                                            }
                                            if (subjectToFederalSick)
                                            {
                                                federalSickHours += hoursWorked;
                                            }

                                            break;
                                        // Sick, vacation and type 6 hours are tallied and may
                                        // count for accrual, but they never count toward federal
                                        // sick hours.
                                        case 4: // Sick
                                        case 5: // Vacation
                                        case 6:
                                            lineWorkAmounts[systemPayType] = lineWorkAmounts[systemPayType] + hoursWorked;
                                            if (isSubjectToAccrual)
                                            {
                                                accrualHours += hoursWorked;
                                            }
                                            break;
                                    }
                                }

                                // Update the quarter to date amounts of the calculations
                                Pql = "Select clcnum,amount from tmcddd Where recnum = " + Rcd.ToString();

                                fld = new string[3];

                                bool blnUseSpecialSorting = true;
                                string errMsg = string.Empty;

                                RowData records1 = MiddleMan.ReadData(transaction, Pql, true, out errMsg, string.Empty, blnUseSpecialSorting, false);
                                List<string> strRecords = records1.GetFieldData();

                                foreach (string records_loopVariable in strRecords)
                                {
                                    fld = MBString.ConvertToStringArray(records_loopVariable);
                                    // Cmd is the calculation number and Qty the row's amount
                                    // scaled by Fct. Example: an amount of 40 with Fct -1 gives
                                    // -40.
                                    decimal Cmd = MBString.Str_Num_Val(fld[1]);
                                    decimal Qty = Fct * MBString.Str_Num_Val(fld[2]);

                                    // Update the year to date for this deduction.
                                    Dictionary<string, string> sqlWhereClause = new Dictionary<string, string>();
                                    // These keys match the employee's quarter-to-date row for this
                                    // calculation.
                                    sqlWhereClause.Add("recnum", Pnt.ToString());
                                    sqlWhereClause.Add("clcnum", Cmd.ToString());

                                    string quarterField = string.Empty;

                                    // quarterNumber picks one of the four quarter columns. A value
                                    // outside 1 to 4 leaves quarterField empty.
                                    switch (quarterNumber)
                                    {
                                        case 1:
                                            quarterField = "fstqtr";
                                            break;
                                        case 2:
                                            quarterField = "scdqtr";
                                            break;
                                        case 3:
                                            quarterField = "thdqtr";
                                            break;
                                        case 4:
                                            quarterField = "fthqtr";
                                            break;
                                    }

                                    // The quarter-to-date row is read from and written to either
                                    // the live table or the snapshot, never both.
                                    if (!useSnapShot)
                                    {
                                        fndRcd = MiddleMan.RecordExists(transaction, "empqtd", sqlWhereClause);
                                    }
                                    else
                                    {
                                        fndRcd = MiddleMan.RecordExists_InSnapShot(transaction, "empqtd", sqlWhereClause, valueOfCheckDateYear);
                                    }

                                    // No row yet: insert one marked active, with this amount in
                                    // the current quarter's column.
                                    if (!fndRcd)
                                    {
                                        List<RecordDataInfo> empQtdData = new List<RecordDataInfo>();
                                        empQtdData.Add(new RecordDataInfo("_idref", idno));
                                        empQtdData.Add(new RecordDataInfo("recnum", Pnt.ToString()));
                                        empQtdData.Add(new RecordDataInfo("clcnum", Cmd.ToString()));
                                        empQtdData.Add(new RecordDataInfo("active", "Y"));

                                        // Canadian edition: for a calculation of tax type 11, the
                                        // default maximum from its definition is stored as dedmax
                                        // on the new row.
                                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                        {
                                            string idx2 = string.Empty;

                                            if (!useSnapShot)
                                            {
                                                idx2 = MiddleMan.GetField(transaction, "payded", "taxtyp,dftmax", Cmd.ToString(), "recnum");
                                            }
                                            else
                                            {
                                                // A calculation definition missing from the snapshot
                                                // is copied in before it is read from there.
                                                if (!MiddleMan.RecordExists_InSnapShot(transaction, "payded", Cmd.ToString(), "recnum", valueOfCheckDateYear))
                                                {
                                                    BusinessLogic.Payroll.AddSingleRecordToSnapShot(transaction, "payded", "recnum", Cmd, valueOfCheckDateYear);
                                                }

                                                idx2 = MiddleMan.GetField_FromSnapShot(transaction, "payded", "taxtyp,dftmax", Cmd.ToString(), "recnum", valueOfCheckDateYear);
                                            }

                                            // Values are taken in the order the fields are listed
                                            // in the read above.
                                            int taxType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref idx2, GlobalConstants.CrtTab));
                                            decimal dftMax = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref idx2, GlobalConstants.CrtTab));

                                            if (taxType == 11)
                                            {
                                                empQtdData.Add(new RecordDataInfo("dedmax", dftMax.ToString()));
                                            }
                                        }

                                        empQtdData.Add(new RecordDataInfo(quarterField, Qty.ToString()));

                                        if (!useSnapShot)
                                        {
                                            MiddleMan.AddNewChildRecord(transaction, "empqtd", empQtdData);
                                        }
                                        else
                                        {
                                            MiddleMan.AddNewChildRecord_ForSnapShot(transaction, "empqtd", empQtdData, valueOfCheckDateYear);
                                        }
                                    }
                                    else
                                    {
                                        // Existing row: the current quarter's stored value is read
                                        // and this amount is added. Example: 120 stored plus a Qty
                                        // of 30 writes 150.
                                        decimal Ytd = 0;
                                        if (!useSnapShot)
                                        {
                                            Ytd = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "empqtd", quarterField, sqlWhereClause));
                                        }
                                        else
                                        {
                                            Ytd = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(transaction, "empqtd", quarterField, sqlWhereClause, valueOfCheckDateYear));
                                        }

                                        List<RecordDataInfo> empqtdData = new List<RecordDataInfo>();
                                        empqtdData.Add(new RecordDataInfo(quarterField, (Qty + Ytd).ToString()));
                                        if (!useSnapShot)
                                        {
                                            MiddleMan.IsUpdatedField(transaction, "empqtd", empqtdData, sqlWhereClause, false);
                                        }
                                        else
                                        {
                                            MiddleMan.IsUpdatedField_ForSnapShot(transaction, "empqtd", empqtdData, sqlWhereClause, valueOfCheckDateYear);
                                        }
                                    }

                                    // Reads the tax type, calculation type and FICA and Medicare
                                    // flags of the calculation, from the same source as the
                                    // quarter-to-date row.
                                    if (!useSnapShot)
                                    {
                                        deductionFields = MiddleMan.GetField(transaction, "payded", "taxtyp,clctyp,ssctax,medcre", Cmd.ToString(), "recnum");
                                    }
                                    else
                                    {
                                        if (!MiddleMan.RecordExists_InSnapShot(transaction, "payded", Cmd.ToString(), "recnum", valueOfCheckDateYear))
                                        {
                                            BusinessLogic.Payroll.AddSingleRecordToSnapShot(transaction, "payded", "recnum", Cmd, valueOfCheckDateYear);
                                        }

                                        deductionFields = MiddleMan.GetField_FromSnapShot(transaction, "payded", "taxtyp,clctyp,ssctax,medcre", Cmd.ToString(), "recnum", valueOfCheckDateYear);
                                    }

                                    if (deductionFields.Length > 0)
                                    {
                                        // Str_Nxt_Str(1, ...) takes the first tab-separated value
                                        // and shortens the string, so these four calls read the
                                        // fields in the listed order.
                                        TaxTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref deductionFields, GlobalConstants.CrtTab));
                                        calculationType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref deductionFields, GlobalConstants.CrtTab));
                                        SscFic = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref deductionFields, GlobalConstants.CrtTab));
                                        MedElnetia = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref deductionFields, GlobalConstants.CrtTab));
                                    }

                                    // Tax type 14 lowers the employee's advance due by Qty in the
                                    // live record, and also in the snapshot when the snapshot is
                                    // in use.
                                    if (TaxTyp == 14)
                                    {
                                        // Update employee's advance due
                                        MiddleMan.IsUpdatedField(transaction, "employ", "advdue", (BasAdv - Qty).ToString(), Pnt.ToString(), "recnum", false);

                                        if (useSnapShot)
                                        {
                                            MiddleMan.IsUpdatedField_ForSnapShot(transaction, "employ", "advdue", (BasAdv_SnapShot - Qty).ToString(), Pnt.ToString(), "recnum", valueOfCheckDateYear);
                                        }
                                    }

                                    // Canadian edition: tax type 6 amounts add to vacation due.
                                    // The total is written after the loop, less vacation pay.
                                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && TaxTyp == 6)
                                    {
                                        BasVac = BasVac + Qty;
                                        if (useSnapShot)
                                        {
                                            BasVac_SnapShot = BasVac_SnapShot + Qty;
                                        }
                                    }

                                    // Deductions reduce the wages subject to FICA and Medicare unless they are taxed; other calculations add to them when taxed.
                                    if (calculationType == 1)
                                    {
                                        // A calculation of type 1 subtracts Qty from FICA wages
                                        // when SscFic is 0, and from Medicare wages when
                                        // MedElnetia is 0. Example: gross 1000 with a 50 deduction
                                        // not subject to FICA gives FICA wages of 950.
                                        if (SscFic == 0)
                                        {
                                            ficaWages = ficaWages - Qty;
                                        }
                                        if (MedElnetia == 0)
                                        {
                                            medicareWages = medicareWages - Qty;
                                        }
                                    }
                                    else if (calculationType >= 2 && calculationType <= 4)
                                    {
                                        // Types 2 to 4 add Qty when the flag is 1. Every other
                                        // calculation type leaves both wage figures unchanged.
                                        if (SscFic == 1)
                                        {
                                            ficaWages = ficaWages + Qty;
                                        }
                                        if (MedElnetia == 1)
                                        {
                                            medicareWages = medicareWages + Qty;
                                        }
                                    }
                                }

                                // li collects the live employee updates, snapShotLi the snapshot
                                // updates, and payrollRecordUpdates the accruals written back onto
                                // this payroll record.
                                List<RecordDataInfo> li = new List<RecordDataInfo>();
                                List<RecordDataInfo> snapShotLi = new List<RecordDataInfo>();
                                List<RecordDataInfo> payrollRecordUpdates = new List<RecordDataInfo>();

                                // Builds the quarter's gross field name; for example, quarter 2
                                // gives qt2grs.
                                string fieldName = "qt" + quarterNumber.ToString() + "grs";
                                if (!useSnapShot)
                                {
                                    decimal quarterGross = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "employ", fieldName, Pnt.ToString(), "recnum"));
                                    li.Add(new RecordDataInfo(fieldName, (quarterGross + grossWages).ToString()));
                                }
                                else
                                {
                                    decimal quarterGross = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(transaction, "employ", fieldName, Pnt.ToString(), "recnum", valueOfCheckDateYear));
                                    snapShotLi.Add(new RecordDataInfo(fieldName, (quarterGross + grossWages).ToString()));
                                }

                                // wageUpdates points to whichever list matches the target, so the
                                // FICA and Medicare figures land in the same place as the gross.
                                List<RecordDataInfo> wageUpdates = !useSnapShot ? li : snapShotLi;
                                decimal quarterValue = 0;

                                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                {
                                    // For an exempt employee this is skipped entirely, and no FICA
                                    // or Medicare wages are added.
                                    if (ficaExempt == 0)
                                    {
                                        string medicareField = "qt" + quarterNumber.ToString() + "med";
                                        // All four FICA quarters are read to get the year total,
                                        // plus the current quarter's Medicare value.
                                        string ficaFields = "qt1fic,qt2fic,qt3fic,qt4fic," + medicareField;
                                        string ficaValues;
                                        if (!useSnapShot)
                                        {
                                            ficaValues = MiddleMan.GetField(transaction, "employ", ficaFields, Pnt.ToString(), "recnum");
                                        }
                                        else
                                        {
                                            ficaValues = MiddleMan.GetField_FromSnapShot(transaction, "employ", ficaFields, Pnt.ToString(), "recnum", valueOfCheckDateYear);
                                        }

                                        decimal[] quarterFica = new decimal[5];
                                        for (int quarter = 1; quarter <= 4; quarter++)
                                        {
                                            quarterFica[quarter] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ficaValues, GlobalConstants.CrtTab));
                                        }
                                        decimal quarterMedicare = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ficaValues, GlobalConstants.CrtTab));

                                        // Caps FICA wages so the year total cannot pass the
                                        // maximum. Example: maximum 160000, prior total 158000 and
                                        // 5000 on this check gives ficaWages of 2000.
                                        decimal ficaWagesYtd = quarterFica[1] + quarterFica[2] + quarterFica[3] + quarterFica[4];
                                        if (ficaWagesYtd + ficaWages > ficaMaximum)
                                        {
                                            // When the prior total is already above the maximum
                                            // this result is negative; the quarter value is raised
                                            // back to 0 below.
                                            ficaWages = ficaMaximum - ficaWagesYtd;
                                        }

                                        // Guards the array index. A quarter number outside 1 to 4
                                        // uses 0 as the current quarter value.
                                        decimal currentQuarterFica = (quarterNumber >= 1 && quarterNumber <= 4) ? quarterFica[quarterNumber] : 0;

                                        fieldName = "qt" + quarterNumber.ToString() + "fic";
                                        // The stored quarter value is the prior quarter value plus
                                        // the capped wages, and never below 0.
                                        quarterValue = currentQuarterFica + ficaWages;
                                        if (quarterValue < 0)
                                        {
                                            quarterValue = 0;
                                        }
                                        wageUpdates.Add(new RecordDataInfo(fieldName, quarterValue.ToString()));
                                        // On the US path Medicare wages are added to the quarter
                                        // without any cap.
                                        wageUpdates.Add(new RecordDataInfo(medicareField, (medicareWages + quarterMedicare).ToString()));
                                    }
                                }
                                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    // Canadian edition: pay type 7, and employees whose wages are
                                    // excluded from CPP earnings, skip the qtNfic update.
                                    if (!empExemptFromCpp && payType != 7)
                                    {
                                        string ficaValues;
                                        if (!useSnapShot)
                                        {
                                            ficaValues = MiddleMan.GetField(transaction, "employ", "qt1fic,qt2fic,qt3fic,qt4fic", Pnt.ToString(), "recnum");
                                        }
                                        else
                                        {
                                            ficaValues = MiddleMan.GetField_FromSnapShot(transaction, "employ", "qt1fic,qt2fic,qt3fic,qt4fic", Pnt.ToString(), "recnum", valueOfCheckDateYear);
                                        }

                                        decimal[] quarterFica = new decimal[5];
                                        for (int quarter = 1; quarter <= 4; quarter++)
                                        {
                                            quarterFica[quarter] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ficaValues, GlobalConstants.CrtTab));
                                        }

                                        decimal ficaWagesYtd = quarterFica[1] + quarterFica[2] + quarterFica[3] + quarterFica[4];
                                        decimal currentQuarterFica = (quarterNumber >= 1 && quarterNumber <= 4) ? quarterFica[quarterNumber] : 0;

                                        // Same cap as on the US path, using the secondary maximum
                                        // that replaced ficaMaximum earlier.
                                        if (ficaWagesYtd + ficaWages > ficaMaximum)
                                        {
                                            ficaWages = ficaMaximum - ficaWagesYtd;
                                        }

                                        fieldName = "qt" + quarterNumber.ToString() + "fic";
                                        quarterValue = currentQuarterFica + ficaWages;
                                        if (quarterValue < 0)
                                        {
                                            quarterValue = 0;
                                        }
                                        wageUpdates.Add(new RecordDataInfo(fieldName, quarterValue.ToString()));
                                    }

                                    // Canadian Medicare fields are capped by medicareMaximum,
                                    // which the US path does not do. Pay type 7 skips them as
                                    // well.
                                    if (payType != 7)
                                    {
                                        string medicareValues;
                                        if (!useSnapShot)
                                        {
                                            medicareValues = MiddleMan.GetField(transaction, "employ", "qt1med,qt2med,qt3med,qt4med", Pnt.ToString(), "recnum");
                                        }
                                        else
                                        {
                                            medicareValues = MiddleMan.GetField_FromSnapShot(transaction, "employ", "qt1med,qt2med,qt3med,qt4med", Pnt.ToString(), "recnum", valueOfCheckDateYear);
                                        }

                                        decimal[] quarterMedicare = new decimal[5];
                                        for (int quarter = 1; quarter <= 4; quarter++)
                                        {
                                            quarterMedicare[quarter] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref medicareValues, GlobalConstants.CrtTab));
                                        }

                                        decimal medicareWagesYtd = quarterMedicare[1] + quarterMedicare[2] + quarterMedicare[3] + quarterMedicare[4];
                                        decimal currentQuarterMedicare = (quarterNumber >= 1 && quarterNumber <= 4) ? quarterMedicare[quarterNumber] : 0;

                                        // Example: maximum 1000, prior total 900 and 300 on this
                                        // check gives medicareWages of 100.
                                        if (medicareWagesYtd + medicareWages > medicareMaximum)
                                        {
                                            medicareWages = medicareMaximum - medicareWagesYtd;
                                        }

                                        fieldName = "qt" + quarterNumber.ToString() + "med";
                                        quarterValue = currentQuarterMedicare + medicareWages;
                                        if (quarterValue < 0)
                                        {
                                            quarterValue = 0;
                                        }
                                        wageUpdates.Add(new RecordDataInfo(fieldName, quarterValue.ToString()));
                                    }
                                }

                                // Time-off accruals are handled only for pay type 1.
                                if (payType == 1)
                                {
                                    MiddleMan.FldPrp fieldProperties = default(MiddleMan.FldPrp);
                                    // Both the snapshot read and the live read take these fifteen
                                    // fields in this order, so each parsing sequence below must
                                    // follow it exactly.
                                    const string accrualFields = "sckmth,accsck,sckrte,vacmth,accvac,vacrte,sckmax,vacmax,scklmt,sckytd,vaclmt,vacytd,fdskrt,fdsklm,fdsktd";

                                    decimal sickMethodSnapShot = 0;
                                    decimal sickAvailableSnapShot = 0;
                                    decimal sickRateSnapShot = 0;
                                    decimal vacationMethodSnapShot = 0;
                                    decimal vacationAvailableSnapShot = 0;
                                    decimal vacationRateSnapShot = 0;
                                    decimal sickMaximumSnapShot = 0;
                                    decimal vacationMaximumSnapShot = 0;
                                    decimal sickYearlyLimitSnapShot = 0;
                                    decimal sickAccruedYtdSnapShot = 0;
                                    decimal vacationYearlyLimitSnapShot = 0;
                                    decimal vacationAccruedYtdSnapShot = 0;
                                    decimal federalSickRateSnapShot = 0;
                                    decimal federalSickLimitSnapShot = 0;
                                    decimal federalSickAccruedYtdSnapShot = 0;

                                    // The snapshot values are read first. When the snapshot is in
                                    // use, some of them replace the live values below: rate and
                                    // method, yearly limits and accrued-to-date.
                                    if (useSnapShot)
                                    {
                                        string snapShotValues = MiddleMan.GetField_FromSnapShot(transaction, "employ", accrualFields, Pnt.ToString(), "recnum", valueOfCheckDateYear);
                                        sickMethodSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        sickAvailableSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        sickRateSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        vacationMethodSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        vacationAvailableSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        vacationRateSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        sickMaximumSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        vacationMaximumSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        sickYearlyLimitSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        sickAccruedYtdSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        vacationYearlyLimitSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        vacationAccruedYtdSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        federalSickRateSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        federalSickLimitSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                        federalSickAccruedYtdSnapShot = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref snapShotValues, GlobalConstants.CrtTab));
                                    }

                                    // Live accrual settings and balances of the employee.
                                    string accrualValues = MiddleMan.GetField(transaction, "employ", accrualFields, Pnt.ToString(), "recnum");
                                    decimal sickMethod = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal sickAvailable = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal sickRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal vacationMethod = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal vacationAvailable = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal vacationRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal sickMaximum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal vacationMaximum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal sickYearlyLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal sickAccruedYtd = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal vacationYearlyLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal vacationAccruedYtd = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal federalSickRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal federalSickLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));
                                    decimal federalSickAccruedYtd = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accrualValues, GlobalConstants.CrtTab));

                                    decimal standardSickAccrual = 0;
                                    decimal federalSickAccrual = 0;
                                    decimal maximumValue = 0;

                                    // Fct 1 computes a fresh accrual. Any other Fct reuses the
                                    // accrual stored on the payroll record, so a negative Fct
                                    // takes back that stored amount.
                                    if (Fct == 1)
                                    {
                                        if (useSnapShot)
                                        {
                                            sickRate = sickRateSnapShot;
                                            sickMethod = sickMethodSnapShot;
                                        }

                                        // Method 1 accrues a flat rate per record, method 2 the
                                        // rate per accrual hour, and any other method accrues
                                        // nothing. Example: rate 0.05 with 40 accrual hours gives
                                        // 2 hours.
                                        switch ((int)sickMethod)
                                        {
                                            case 1:
                                                standardSickAccrual = sickRate;
                                                break;
                                            case 2:
                                                standardSickAccrual = sickRate * accrualHours;
                                                break;
                                            default:
                                                standardSickAccrual = 0;
                                                break;
                                        }
                                        // Federal sick accrual is always the federal rate times
                                        // the federal sick hours.
                                        federalSickAccrual = federalSickRate * federalSickHours;
                                    }
                                    else
                                    {
                                        standardSickAccrual = accruedStandardSick;
                                        federalSickAccrual = accruedFederalSick;
                                    }

                                    if (Fct == 1)
                                    {
                                        if (useSnapShot)
                                        {
                                            sickYearlyLimit = sickYearlyLimitSnapShot;
                                            sickAccruedYtd = sickAccruedYtdSnapShot;
                                            federalSickLimit = federalSickLimitSnapShot;
                                            federalSickAccruedYtd = federalSickAccruedYtdSnapShot;
                                        }

                                        // Caps the accrual so available sick after this record,
                                        // counting the sick hours used on it, stays within the
                                        // maximum. Example: maximum 40, available 38 and 4 sick
                                        // hours used give a cap of 6.
                                        if (sickMaximum > 0)
                                        {
                                            standardSickAccrual = Math.Min(standardSickAccrual, sickMaximum - sickAvailable + lineWorkAmounts[4]);
                                            federalSickAccrual = Math.Min(federalSickAccrual, sickMaximum - sickAvailable + lineWorkAmounts[4]);
                                        }
                                        // A yearly limit caps the accrual at what is left of that
                                        // year's allowance. A zero limit means no yearly cap.
                                        if (sickYearlyLimit > 0)
                                        {
                                            standardSickAccrual = Math.Min(standardSickAccrual, sickYearlyLimit - sickAccruedYtd);
                                        }
                                        if (federalSickLimit > 0)
                                        {
                                            federalSickAccrual = Math.Min(federalSickAccrual, federalSickLimit - federalSickAccruedYtd);
                                        }

                                        // Field metadata gives the column's highest storable
                                        // value. An accrual above it adds an error and returns
                                        // failure before li or payrollRecordUpdates are written.
                                        // The quarter-to-date and advance writes made earlier in
                                        // this method remain in the transaction.
                                        MiddleMan.Dbs_Get_Prp("payrec.stdsck", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;
                                        if (standardSickAccrual > maximumValue)
                                        {
                                            transaction.AddError("37693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". The standard sick accrual exceeds the maximum of " + maximumValue.ToString() + " for a payroll record." + Environment.NewLine + Environment.NewLine + "You need to adjust the sick accrual rate or method (or both) in the employee's record so the computed accrual for this payroll record does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }

                                        MiddleMan.Dbs_Get_Prp("payrec.fedsck", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;
                                        if (federalSickAccrual > maximumValue)
                                        {
                                            transaction.AddError("38693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". The federal sick accrual exceeds the maximum of " + maximumValue.ToString() + " for a payroll record." + Environment.NewLine + Environment.NewLine + "You need to adjust the hourly federal sick accrual rate in the employee's record so the computed accrual for this payroll record does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }

                                        // The accruals are stored on the payroll record, where a
                                        // later run with Fct other than 1 picks them up.
                                        payrollRecordUpdates.Add(new RecordDataInfo("stdsck", standardSickAccrual.ToString()));
                                        payrollRecordUpdates.Add(new RecordDataInfo("fedsck", federalSickAccrual.ToString()));
                                    }

                                    // Accrued-to-date moves by Fct times the accrual and never
                                    // drops below 0.
                                    decimal newSickAccruedYtd = Math.Max(0, sickAccruedYtd + Fct * standardSickAccrual);
                                    decimal newFederalSickAccruedYtd = Math.Max(0, federalSickAccruedYtd + Fct * federalSickAccrual);

                                    // Snapshot case: only the snapshot receives the new
                                    // year-to-date values, and they are not checked against field
                                    // metadata.
                                    if (useSnapShot)
                                    {
                                        snapShotLi.Add(new RecordDataInfo("sckytd", newSickAccruedYtd.ToString()));
                                        snapShotLi.Add(new RecordDataInfo("fdsktd", newFederalSickAccruedYtd.ToString()));
                                    }
                                    else
                                    {
                                        MiddleMan.Dbs_Get_Prp("employ.sckytd", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;
                                        if (newSickAccruedYtd > maximumValue)
                                        {
                                            transaction.AddError("3C693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". This record will cause the value for the employee's Accrued YTD sick hours to exceed the maximum of " + maximumValue.ToString() + "." + Environment.NewLine + Environment.NewLine + "You need to adjust the sick accrual rate or method (or both) or reduce the amount of sick Accrued YTD in the employee's record, so the new value for Accrued YTD for this employee does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }
                                        li.Add(new RecordDataInfo("sckytd", newSickAccruedYtd.ToString()));

                                        MiddleMan.Dbs_Get_Prp("employ.fdsktd", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;
                                        if (newFederalSickAccruedYtd > maximumValue)
                                        {
                                            transaction.AddError("3D693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". This record will cause the value for the employee's Federal YTD sick hours to exceed the maximum of " + maximumValue.ToString() + "." + Environment.NewLine + Environment.NewLine + "You need to adjust the hourly federal accrual rate or reduce the amount of Federal YTD sick hours in the employee's record, so the new value for Federal YTD for this employee does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }
                                        li.Add(new RecordDataInfo("fdsktd", newFederalSickAccruedYtd.ToString()));
                                    }

                                    // Net change to sick available: the larger of the two accruals
                                    // minus the sick hours used, times Fct. Example: accruals 2
                                    // and 3 with 1 sick hour used and Fct 1 give +2.
                                    decimal sickChange = Fct * (Math.Max(standardSickAccrual, federalSickAccrual) - lineWorkAmounts[4]);
                                    decimal newSickAvailableSnapShot = 0;

                                    if (useSnapShot)
                                    {
                                        // For the snapshot, the change is reduced so the snapshot
                                        // balance lands exactly on its maximum.
                                        if (sickMaximumSnapShot > 0 && sickAvailableSnapShot + sickChange > sickMaximumSnapShot)
                                        {
                                            sickChange = sickChange - (sickAvailableSnapShot + sickChange - sickMaximumSnapShot);
                                            // Don't allow decrementing this value below zero
                                            sickChange = Math.Max(0, sickChange);
                                        }
                                        newSickAvailableSnapShot = sickAvailableSnapShot + sickChange;
                                    }

                                    // The live balance uses the change before any snapshot
                                    // reduction and is then clamped to the live maximum.
                                    decimal newSickAvailable = sickAvailable + sickChange;

                                    // If the accrual would exceed the max, set it to equal exactly the max.
                                    if (sickMaximum > 0 && newSickAvailable > sickMaximum)
                                    {
                                        newSickAvailable = sickMaximum;
                                    }

                                    if (Fct == 1)
                                    {
                                        MiddleMan.Dbs_Get_Prp("payrec.accsck", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;

                                        // The larger accrual is the value stored as accsck on the
                                        // payroll record, so that is the value checked.
                                        if (Math.Max(standardSickAccrual, federalSickAccrual) > maximumValue)
                                        {
                                            transaction.AddError("3A693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". The calculated sick accrual exceeds the maximum of " + maximumValue.ToString() + " for a payroll record." + Environment.NewLine + Environment.NewLine + "You need to adjust the sick accrual rate or method (or both) in the employee's record, so the computed accrual for this payroll record does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }

                                        payrollRecordUpdates.Add(new RecordDataInfo("accsck", Math.Max(standardSickAccrual, federalSickAccrual).ToString()));
                                    }

                                    MiddleMan.Dbs_Get_Prp("employ.accsck", ref fieldProperties);
                                    maximumValue = fieldProperties.HghVal;

                                    // Checked against the column's highest value even after the
                                    // clamp, because a sickMaximum of 0 means no clamp was
                                    // applied.
                                    if (newSickAvailable > maximumValue)
                                    {
                                        transaction.AddError("3B693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". This record will cause the value for the employee's Sick Available hours to exceed the maximum of " + maximumValue.ToString() + "." + Environment.NewLine + Environment.NewLine + "You need to adjust the sick accrual rate or method (or both) or reduce the amount of Sick Available in the employee's record, so the new value for Sick Available for this employee does not exceed the maximum.");
                                        return UpdatePayrollResult.failure;
                                    }

                                    // The live sick available is written even when the snapshot is
                                    // in use.
                                    li.Add(new RecordDataInfo("accsck", newSickAvailable.ToString()));

                                    if (useSnapShot)
                                    {
                                        // With a snapshot, its new sick available also becomes the
                                        // live sckbeg.
                                        snapShotLi.Add(new RecordDataInfo("accsck", newSickAvailableSnapShot.ToString()));
                                        li.Add(new RecordDataInfo("sckbeg", newSickAvailableSnapShot.ToString()));
                                    }

                                    // Vacation follows the same steps as sick, without a federal
                                    // part.
                                    decimal vacationAccrual = 0;

                                    if (Fct == 1)
                                    {
                                        if (useSnapShot)
                                        {
                                            vacationRate = vacationRateSnapShot;
                                            vacationMethod = vacationMethodSnapShot;
                                        }

                                        switch ((int)vacationMethod)
                                        {
                                            case 1:
                                                vacationAccrual = vacationRate;
                                                break;
                                            case 2:
                                                vacationAccrual = vacationRate * accrualHours;
                                                break;
                                            default:
                                                vacationAccrual = 0;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        vacationAccrual = accruedVacation;
                                    }

                                    if (Fct == 1)
                                    {
                                        if (useSnapShot)
                                        {
                                            vacationYearlyLimit = vacationYearlyLimitSnapShot;
                                            vacationAccruedYtd = vacationAccruedYtdSnapShot;
                                        }

                                        if (vacationMaximum > 0)
                                        {
                                            // Example: maximum 80, available 78 and 8 vacation
                                            // hours used cap the accrual at 10.
                                            vacationAccrual = Math.Min(vacationAccrual, vacationMaximum - vacationAvailable + lineWorkAmounts[5]);
                                        }
                                        if (vacationYearlyLimit > 0)
                                        {
                                            vacationAccrual = Math.Min(vacationAccrual, vacationYearlyLimit - vacationAccruedYtd);
                                        }
                                    }

                                    decimal newVacationAccruedYtd = Math.Max(0, vacationAccruedYtd + Fct * vacationAccrual);

                                    if (useSnapShot)
                                    {
                                        snapShotLi.Add(new RecordDataInfo("vacytd", newVacationAccruedYtd.ToString()));
                                    }
                                    else
                                    {
                                        MiddleMan.Dbs_Get_Prp("employ.vacytd", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;
                                        if (newVacationAccruedYtd > maximumValue)
                                        {
                                            transaction.AddError("3F693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". This record will cause the value for the employee's Accrued YTD vacation hours to exceed the maximum of " + maximumValue.ToString() + "." + Environment.NewLine + Environment.NewLine + "You need to adjust the vacation accrual rate or method (or both) or reduce the amount of vacation Accrued YTD in the employee's record, so the new value for Accrued YTD for this employee does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }
                                        li.Add(new RecordDataInfo("vacytd", newVacationAccruedYtd.ToString()));
                                    }

                                    // Example: an accrual of 3 with 8 vacation hours used and Fct
                                    // 1 gives -5.
                                    decimal vacationChange = Fct * (vacationAccrual - lineWorkAmounts[5]);
                                    decimal newVacationAvailableSnapShot = 0;

                                    if (useSnapShot)
                                    {
                                        if (vacationMaximumSnapShot > 0 && vacationAvailableSnapShot + vacationChange > vacationMaximumSnapShot)
                                        {
                                            vacationChange = vacationChange - (vacationAvailableSnapShot + vacationChange - vacationMaximumSnapShot);
                                            // Don't allow decrementing this value below zero
                                            vacationChange = Math.Max(0, vacationChange);
                                        }
                                        newVacationAvailableSnapShot = vacationAvailableSnapShot + vacationChange;
                                    }

                                    decimal newVacationAvailable = vacationAvailable + vacationChange;
                                    if (vacationMaximum > 0 && newVacationAvailable > vacationMaximum)
                                    {
                                        newVacationAvailable = vacationMaximum;
                                    }

                                    // An overdraw is flagged only when vacation hours were used,
                                    // the vacation rate is positive, the caller passed a
                                    // PayrollRecord and the live table is the target. The updates
                                    // still go ahead. Example: available 3 with a change of -5
                                    // sets exceedVacationHoursAvailable to 2.
                                    if (lineWorkAmounts[5] > 0 && vacationRate > 0 && payRecord != null && !useSnapShot && newVacationAvailable < 0)
                                    {
                                        exceedsVacation = true;
                                        exceedVacationHoursAvailable = Math.Abs(newVacationAvailable);
                                    }

                                    if (Fct == 1)
                                    {
                                        MiddleMan.Dbs_Get_Prp("payrec.accvac", ref fieldProperties);
                                        maximumValue = fieldProperties.HghVal;

                                        if (vacationAccrual > maximumValue)
                                        {
                                            transaction.AddError("39693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". The vacation accrual exceeds the maximum of " + maximumValue.ToString() + " for a payroll record." + Environment.NewLine + Environment.NewLine + "You need to adjust the vacation accrual rate or method (or both) in the employee's record, so the computed accrual for this payroll record does not exceed the maximum.");
                                            return UpdatePayrollResult.failure;
                                        }

                                        payrollRecordUpdates.Add(new RecordDataInfo("accvac", vacationAccrual.ToString()));
                                    }

                                    MiddleMan.Dbs_Get_Prp("employ.accvac", ref fieldProperties);
                                    maximumValue = fieldProperties.HghVal;

                                    if (newVacationAvailable > maximumValue)
                                    {
                                        transaction.AddError("3E693422-38D5-4464-A757-1F89EEABE3DA", "Unable to compute payroll record " + Rcd.ToString() + ". This record will cause the value for the employee's Vacation Available hours to exceed the maximum of " + maximumValue.ToString() + "." + Environment.NewLine + Environment.NewLine + "You need to adjust the vacation accrual rate or method (or both) or reduce the amount of Vacation Available in the employee's record, so the new value for Vacation Available for this employee does not exceed the maximum.");
                                        return UpdatePayrollResult.failure;
                                    }

                                    li.Add(new RecordDataInfo("accvac", newVacationAvailable.ToString()));

                                    if (useSnapShot)
                                    {
                                        snapShotLi.Add(new RecordDataInfo("accvac", newVacationAvailableSnapShot.ToString()));
                                        li.Add(new RecordDataInfo("vacbeg", newVacationAvailableSnapShot.ToString()));
                                    }
                                }

                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    // Canadian edition: vacation due is the balance read before
                                    // the loop, plus any tax type 6 amounts, less vacation pay
                                    // times Fct. The live and snapshot values are worked out
                                    // separately.
                                    decimal vacationDue = BasVac - vacationPay * Fct;
                                    li.Add(new RecordDataInfo("vacdue", vacationDue.ToString()));

                                    if (useSnapShot)
                                    {
                                        vacationDue = BasVac_SnapShot - vacationPay * Fct;
                                        snapShotLi.Add(new RecordDataInfo("vacdue", vacationDue.ToString()));
                                    }
                                }

                                Dictionary<string, string> whereClauseDict = new Dictionary<string, string>();
                                whereClauseDict.Add("recnum", Pnt.ToString());

                                // All live employee changes go in one update.
                                if (li.Count > 0)
                                {
                                    MiddleMan.IsUpdatedField(transaction, "employ", li, whereClauseDict, false);
                                }

                                if (useSnapShot && snapShotLi.Count > 0)
                                {
                                    MiddleMan.IsUpdatedField_ForSnapShot(transaction, "employ", snapShotLi, whereClauseDict, valueOfCheckDateYear);
                                }

                                // Update Payment record
                                if (Fct == 1 && payrollRecordUpdates.Count > 0)
                                {
                                    // Payroll record accrual fields are written only when Fct is
                                    // 1, because only then were they computed.
                                    Dictionary<string, string> udpatePaymentRecordWhereClause = new Dictionary<string, string>();
                                    udpatePaymentRecordWhereClause.Add("recnum", Rcd.ToString());
                                    MiddleMan.IsUpdatedField(transaction, "payrec", payrollRecordUpdates, udpatePaymentRecordWhereClause, false);
                                }

                                break;

                            // Advance Pay
                            case 5:
                                decimal advDue = 0;
                                // Advance pay adds the advance times Fct to the employee's advance
                                // due. Example: 100 due plus an advance of 200 with Fct 1 gives
                                // 300.
                                advDue = BasAdv + advance * Fct;

                                MiddleMan.IsUpdatedField(transaction, "employ", "advdue", advDue.ToString(), Pnt.ToString(), "recnum", false);

                                if (useSnapShot)
                                {
                                    advDue = BasAdv_SnapShot + advance * Fct;
                                    MiddleMan.IsUpdatedField_ForSnapShot(transaction, "employ", "advdue", advDue.ToString(), Pnt.ToString(), "recnum", valueOfCheckDateYear);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Errors are collected on the transaction, and the caller decides whether
                        // to commit.
                        transaction.AddError("38501033-8037-4AB6-8189-2CFADE072580", "Unable to find employee to update. Please report this problem to tech support.");
                        resultOfUpdate = UpdatePayrollResult.failure;
                    }
                }
                else
                {
                    transaction.AddError("398B3CFB-2079-4982-9B7B-F86AF9EB74C7", "Unable to find record to update. Please report this problem to tech support.");
                    resultOfUpdate = UpdatePayrollResult.failure;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and added to the transaction with the employee and
                // record numbers. The result becomes failure unless the vacation flag was already
                // set.
                Log.Exception(e);
                transaction.AddError("8948A2E7-E08B-4328-AD17-D6CB1CD41F7B", "An error occurred while updating Employee# " + Pnt + " for payroll record " + Rcd + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + e.Message);
                resultOfUpdate = UpdatePayrollResult.failure;
            }

            // The vacation overdraw result wins over any other outcome that reaches this point,
            // including a failure from the catch.
            if (exceedsVacation)
            {
                return UpdatePayrollResult.exceedsVacationAvailable;
            }
            return resultOfUpdate;
        }

        /// <summary>
        /// Rebuilds the direct deposit split for one payroll record. It deletes the record's ddpnet
        /// rows, and when the record's dirdep value is 1 it writes new rows from the employee's
        /// deposit accounts ordered by index. An exception is logged, added to the transaction and
        /// reported as failure.
        /// </summary>
        public static UpdatePayrollResult UpdateDirectDepositNetPay(Transaction transaction, decimal payrollRecordNetPay, decimal payRecordNumber, decimal empRecord, string payrollRecordIdNum)
        {
            UpdatePayrollResult value = UpdatePayrollResult.success;

            try
            {
                // Old rows are removed first, so a record whose dirdep is not 1 ends up with no
                // split rows.
                string ddpSql = "Select recnum from ddpnet where recnum = " + payRecordNumber;
                MiddleMan.DeleteRecords(transaction, ddpSql);

                string strDirDep = MiddleMan.GetField(transaction, "payrec", "dirdep", payRecordNumber.ToString(), "recnum");
                if (MBString.Str_Num_Val(strDirDep) == 1)
                {
                    // Ordering by IndexNumber decides which percent account receives any shortfall
                    // in AddDirectDepositNetPayRecords.
                    var employeeDirectDepositInfo = GetEmployeeActiveDirectDepositAccounts(transaction, empRecord).OrderBy(x => x.IndexNumber).ToList();

                    AddDirectDepositNetPayRecords(transaction, employeeDirectDepositInfo, payrollRecordNetPay, payRecordNumber, payrollRecordIdNum);
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
                transaction.AddError("0672618F-68B2-434B-B42A-1E8F6A480DA9", "An error occurred while updating direct deposit net pay information for Employee# " + empRecord + " for payroll record " + payRecordNumber + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + e.Message);
                value = UpdatePayrollResult.failure;
            }

            return value;
        }

        /// <summary>
        /// Splits net pay across the given accounts in three passes: fixed amounts first, then
        /// percentages of the full net pay, then balance accounts take the rest. Each pass caps an
        /// account so the running total never goes above net pay. Any shortfall goes to the first
        /// percent account in list order that received money. One ddpnet row is written per account
        /// with a positive amount, and pre-note accounts never receive money.
        /// </summary>
        public static void AddDirectDepositNetPayRecords(Transaction transaction, List<DirectDepositEmployeeInfo> employeeDirectDepositInfo, decimal payrollRecordNetPay, decimal payRecordNumber, string payrollRecordIdNum)
        {
            // An empty list writes nothing.
            if (employeeDirectDepositInfo.Count > 0)
            {
                // Indexed by each account's IndexNumber, so it holds slots 0 to 4.
                decimal[] depositAmount = { 0, 0, 0, 0, 0 };
                decimal totalAmountDeposited = 0;

                foreach (DirectDepositEmployeeInfo employeeInfo in employeeDirectDepositInfo)
                {
                    if (employeeInfo.RateType == (int)DirectDeposit.RateType.Fixed && employeeInfo.DepositAmount > 0 && !employeeInfo.IsPreNote)
                    {
                        depositAmount[employeeInfo.IndexNumber] = employeeInfo.DepositAmount;

                        // Example: net 500 with fixed accounts of 300 and then 400 gives 300 and
                        // 200.
                        if (totalAmountDeposited + depositAmount[employeeInfo.IndexNumber] > payrollRecordNetPay)
                            depositAmount[employeeInfo.IndexNumber] = payrollRecordNetPay - totalAmountDeposited;

                        totalAmountDeposited += depositAmount[employeeInfo.IndexNumber];
                    }
                }

                foreach (DirectDepositEmployeeInfo employeeInfo in employeeDirectDepositInfo)
                {
                    if (employeeInfo.RateType == (int)DirectDeposit.RateType.Percent && employeeInfo.DepositAmount > 0 && !employeeInfo.IsPreNote)
                    {
                        // Percentages apply to the full net pay and are rounded to cents. Example:
                        // 10 percent of 512.30 is 51.23.
                        depositAmount[employeeInfo.IndexNumber] = Math.Round(0.01m * employeeInfo.DepositAmount * payrollRecordNetPay, 2);

                        if (totalAmountDeposited + depositAmount[employeeInfo.IndexNumber] > payrollRecordNetPay)
                            depositAmount[employeeInfo.IndexNumber] = payrollRecordNetPay - totalAmountDeposited;

                        totalAmountDeposited += depositAmount[employeeInfo.IndexNumber];
                    }
                }

                foreach (DirectDepositEmployeeInfo employeeInfo in employeeDirectDepositInfo)
                {
                    // Balance accounts take whatever is left. When there are several, the first in
                    // list order takes it all and the others get 0.
                    if (employeeInfo.RateType == (int)DirectDeposit.RateType.Balance && !employeeInfo.IsPreNote)
                    {
                        depositAmount[employeeInfo.IndexNumber] = payrollRecordNetPay - totalAmountDeposited;
                        totalAmountDeposited += depositAmount[employeeInfo.IndexNumber];
                    }
                }
                
                // A shortfall, for example from rounding with no balance account, goes to the
                // first percent account with a positive amount. Example: two 50 percent accounts
                // on 100.01 round to 50.00 each, and the first one gets the extra 0.01.
                if (totalAmountDeposited < payrollRecordNetPay)
                {
                    foreach (DirectDepositEmployeeInfo employeeInfo in employeeDirectDepositInfo)
                    {
                        if (depositAmount[employeeInfo.IndexNumber] > decimal.Zero && employeeInfo.RateType == (int)DirectDeposit.RateType.Percent && !employeeInfo.IsPreNote)
                        {
                            depositAmount[employeeInfo.IndexNumber] += payrollRecordNetPay - totalAmountDeposited;
                            totalAmountDeposited = payrollRecordNetPay;
                        }
                    }
                }

                if (totalAmountDeposited < payrollRecordNetPay)
                {
                    foreach (DirectDepositEmployeeInfo employeeInfo in employeeDirectDepositInfo)
                    {
                        if (depositAmount[employeeInfo.IndexNumber] > decimal.Zero && employeeInfo.RateType == (int)DirectDeposit.RateType.Percent && !employeeInfo.IsPreNote)
                        {
                            depositAmount[employeeInfo.IndexNumber] += payrollRecordNetPay - totalAmountDeposited;
                            totalAmountDeposited = payrollRecordNetPay;
                        }
                    }
                }

                int index = 0;

                // idxnum is numbered 1, 2 and so on over only the accounts that receive money, so
                // gaps in IndexNumber do not show up in ddpnet.
                foreach (DirectDepositEmployeeInfo employeeInfo in employeeDirectDepositInfo)
                {
                    if (depositAmount[employeeInfo.IndexNumber] > decimal.Zero)
                    {
                        ++index;

                        List<RecordDataInfo> newDirDepData = new List<RecordDataInfo>();
                        newDirDepData.Add(new RecordDataInfo("_idref", payrollRecordIdNum));
                        newDirDepData.Add(new RecordDataInfo("recnum", payRecordNumber.ToString()));
                        newDirDepData.Add(new RecordDataInfo("idxnum", index.ToString()));
                        newDirDepData.Add(new RecordDataInfo("actnum", employeeInfo.AccountNumber.ToString()));
                        newDirDepData.Add(new RecordDataInfo("eftact", employeeInfo.EFTAccountNumber.ToString()));
                        newDirDepData.Add(new RecordDataInfo("amount", depositAmount[employeeInfo.IndexNumber].ToString()));
                        newDirDepData.Add(new RecordDataInfo("rtnmbr", employeeInfo.RoutingNumber.ToString()));
                        newDirDepData.Add(new RecordDataInfo("acttyp", employeeInfo.AccountType.ToString()));
                        newDirDepData.Add(new RecordDataInfo("rtetyp", employeeInfo.RateType.ToString()));
                        newDirDepData.Add(new RecordDataInfo("eftiid", employeeInfo.InstituionId.ToString()));
                        newDirDepData.Add(new RecordDataInfo("eftrtn", employeeInfo.EFTRoutingNumber.ToString()));

                        // Each row copies the account details as they stand when the split is
                        // made.
                        MiddleMan.AddNewChildRecord(transaction, "ddpnet", newDirDepData);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the stored split rows of one payroll record into DirectDepositNetPay objects. A
        /// record number of 0 or less returns an empty list without a query.
        /// </summary>
        public static List<DirectDepositNetPay> GetDirectDepositNetPay(Connection connection, decimal payRecordNumber)
        {
            List<DirectDepositNetPay> value = new List<DirectDepositNetPay>();

            if (payRecordNumber > 0)
            {
                string sqlFields = "ddpnet._idnum,ddpnet.actnum,ddpnet.eftact,ddpnet.amount,ddpnet.rtnmbr,ddpnet.acttyp,ddpnet.rtetyp,ddpnet.eftiid,ddpnet.eftrtn";
                string sqlStatement = "Select " + sqlFields + " from ddpnet where ddpnet.recnum = " + payRecordNumber;

                string[] strData = new string[10];

                RowData records = MiddleMan.ReadData(connection, sqlStatement, true);
                List<string> recordsList = records.GetFieldData();

                foreach (string rcds in recordsList)
                {
                    // Field positions follow the select list, from 1 for _idnum through 9 for
                    // eftrtn.
                    strData = MBString.ConvertToStringArray(rcds);

                    DirectDepositNetPay balance = new DirectDepositNetPay
                    {
                        IDNum = strData[1],
                        RecordNumber = payRecordNumber,
                        AccountNumber = strData[2],
                        EFTAccountNumber = strData[3],
                        Amount = MBString.Str_Num_Val(strData[4]),
                        RoutingNumber = strData[5],
                        AccountType = (int)MBString.Str_Num_Val(strData[6]),
                        RateType = (int)MBString.Str_Num_Val(strData[7]),
                        InstituionId = strData[8],
                        EFTRoutingNumber = strData[9]

                    };
                    value.Add(balance);
                }
            }

            return value;
        }

        /// <summary>
        /// Runs the transaction overload inside a no-op transaction from the connection and commits
        /// it.
        /// </summary>
        public static List<DirectDepositEmployeeInfo> GetEmployeeActiveDirectDepositAccounts(Connection connection, decimal employeeRecord)
        {
            List<DirectDepositEmployeeInfo> directDepositEmployeeInfo = new List<DirectDepositEmployeeInfo>();

            using (Transaction transaction = connection.BeginNoopTransaction())
            {
                directDepositEmployeeInfo = GetEmployeeActiveDirectDepositAccounts(transaction, employeeRecord);
                transaction.Commit();
            }

            return directDepositEmployeeInfo;
        }

        /// <summary>
        /// Reads up to four account slots stored as repeated column groups on the employee record
        /// and returns the ones eligible for deposit, with IndexNumber set to the slot number. The
        /// US and Canadian editions use different columns and rules. Any other edition, or a record
        /// number of 0 or less, gives an empty list.
        /// </summary>
        public static List<DirectDepositEmployeeInfo> GetEmployeeActiveDirectDepositAccounts(Transaction transaction, decimal employeeRecord)
        {
            List<DirectDepositEmployeeInfo> directDepositEmployeeInfo = new List<DirectDepositEmployeeInfo>();

            if (employeeRecord > 0)
            {
                // The arrays are sized 5 so slots 1 to 4 can be indexed directly.
                string[] rutNum = new string[5];
                int[] typNum = new int[5];
                string[] actNum = new string[5];
                string[] eftNum = new string[5];
                int[] rteTyp = new int[5];
                int[] eftStg = new int[5];
                decimal[] depAmt = new decimal[5];

                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {             
                    // Six columns per slot, in slot order. The parse loop below takes them in
                    // exactly this order.
                    string sql = "rtnmbr,acttyp,actnum,rtetyp,depamt,prente,";
                    sql += "rtnmb2,acttp2,actnm2,rtetp2,dp2amt,prent2,";
                    sql += "rtnmb3,acttp3,actnm3,rtetp3,dp3amt,prent3,";
                    sql += "rtnmb4,acttp4,actnm4,rtetp4,dp4amt,prent4";

                    string strDplDef = MiddleMan.GetField(transaction, "employ", sql, employeeRecord.ToString(), "recnum");
                    for (int i = 1; i <= 4; i++)
                    {
                        string strRutNum = string.Empty;
                        strRutNum = MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab);
                        // Routing numbers longer than 9 characters are cut to 9.
                        rutNum[i] = strRutNum.Substring(0, Math.Min(strRutNum.Length, 9));
                        typNum[i] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                        actNum[i] = MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab);
                        rteTyp[i] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                        depAmt[i] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                        eftStg[i] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                        // Pre-note slots, status 1, get a zero amount. They are still returned,
                        // flagged IsPreNote, and the split skips them.
                        if (eftStg[i] == 1)
                            depAmt[i] = 0;
                    }

                    for (int i = 1; i <= 4; i++)
                    {
                        // A US slot needs both a routing number and an account number. Only status
                        // 3 or 1 is returned.
                        if ((rutNum[i].Trim()).Length > 0 && (actNum[i].Trim()).Length > 0)
                        {
                            if (eftStg[i] == 3 || eftStg[i] == 1)
                            {                            
                                DirectDepositEmployeeInfo employeeInfo = new DirectDepositEmployeeInfo
                                {
                                    EmployeeNumber = employeeRecord,
                                    IndexNumber = i,
                                    AccountNumber = actNum[i],
                                    EFTAccountNumber = string.Empty,
                                    RoutingNumber = rutNum[i],
                                    AccountType = typNum[i],
                                    RateType = rteTyp[i],
                                    DepositAmount = depAmt[i],
                                    InstituionId = string.Empty,
                                    EFTRoutingNumber = string.Empty,
                                    IsPreNote = eftStg[i] == 1 ? true : false
                                };
                                directDepositEmployeeInfo.Add(employeeInfo);
                            }
                        }
                    }
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    string sql = "eftrtn,eftiid,eftact,rtetyp,depamt,eftsts,";
                    sql += "eftrt2,eftid2,eftac2,rtetp2,dp2amt,eftst2,";
                    sql += "eftrt3,eftid3,eftac3,rtetp3,dp3amt,eftst3,";
                    sql += "eftrt4,eftid4,eftac4,rtetp4,dp4amt,eftst4";

                    string strDplDef = MiddleMan.GetField(transaction, "employ", sql, employeeRecord.ToString(), "recnum");
                    int[] eftSts = new int[5];
                    for (int i = 1; i <= 4; i++)
                    {
                        string strRutNum = string.Empty;
                        strRutNum = MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab);
                        // Canadian routing values are cut to 5 characters.
                        rutNum[i] = strRutNum.Substring(0, Math.Min(strRutNum.Length, 5));
                        // Here actNum holds the eftiid column and eftNum the eftact column. They
                        // map to InstituionId and EFTAccountNumber below.
                        actNum[i] = MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab);
                        eftNum[i] = MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab);
                        rteTyp[i] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                        depAmt[i] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                        eftSts[i] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDplDef, GlobalConstants.CrtTab));
                    }

                    for (int i = 1; i <= 4; i++)
                    {
                        // A Canadian slot needs institution, routing and account values and a
                        // status of 1, and it is never a pre-note.
                        if ((actNum[i].Trim()).Length > 0 && (rutNum[i].Trim()).Length > 0 && (eftNum[i].Trim()).Length > 0 && eftSts[i] == 1)
                        {

                            DirectDepositEmployeeInfo employeeInfo = new DirectDepositEmployeeInfo
                            {
                                EmployeeNumber = employeeRecord,
                                IndexNumber = i,
                                AccountNumber = string.Empty,
                                EFTAccountNumber = eftNum[i],
                                RoutingNumber = string.Empty,
                                AccountType = 0,
                                RateType = rteTyp[i],
                                DepositAmount = depAmt[i],
                                InstituionId = actNum[i],
                                EFTRoutingNumber = rutNum[i],
                                IsPreNote = false
                            };
                            directDepositEmployeeInfo.Add(employeeInfo);
                        }
                    }
                }                              
            }

            return directDepositEmployeeInfo;
        }

        /// <summary>
        /// Checks to see if lngCurrentLocality is lngSearchedLocality. 
        /// Or does a search on lngCurrentLocality in lngSearchedLocality 
        /// Gets the description of lngSearchedLocality from the database.
        /// </summary>
        /// <param name="lngCurrentLocality">The current locality</param>
        /// <param name="lngSearchedLocality">The Searched Locality</param>
        /// <returns>True if found, False otherwise</returns>
        /// <remarks>
        /// Locality is used to keep track of Local Taxes and Unemployment.
        /// The locality (local geographic region with its own tax rates) for the employee in Hand is used to 
        /// determine whether or not to include the amount of a particular deduction in the total for that state/locality.
        /// This is mostly for states that have special or extra taxes for certain localities. 
        /// Wherever possible, the productized version of the system has a special tax deduction and associated table making it
        /// easier for the data-entry operator to deal with these taxes. For localities with special taxes or tax rates, 
        /// there are entries in the local table. This function determines if the locality for the employee in Hand matches the 
        /// one for this particular deduction. If the initial check of the deduction to employee locality match fails, this 
        /// function uses the description from the local table to determine if the deduction locality is part of this locality. 
        /// This is done because localities are normally based on hierarchical geographic regions. For example, a deduction 
        /// might be applied in South Carolina. There is a connection between states and national taxes in that the national tax
        /// returns and state returns are related to one another. The same is true with localities. A locality for a general 
        /// state location such as South Carolina is generic and therefore not stored in the local table. With the Locality 
        /// based kickback stuff, there is a need to determine if this generic location contains Richland City. The work around
        /// was to encode the Locality number associated with a deduction as a part of the local table description for the 
        /// "Richland City, SC" location. In this example, 0 would be encoded as the locality for the deduction. In Hand might
        /// be Richland City and have a locality associated with it in the local table. If a match is not found, the local 
        /// table entry, in this example for Richland City, is examined and a good number can be extracted from the
        /// description. Knowing the deduction is applied for locality 0 and the locality for the employee is Richland City
        /// makes it easy to determine if the deduction for 0 is applicable to Richland City because 0 is a locality parent
        /// of Richland City.
        /// </remarks>
        public static bool Is_Locality_Found_In_Locality(Transaction transaction, int lngCurrentLocality, int lngSearchedLocality)
        {
            bool Is_Locality_Found_In_Locality = false;

            object varChild = null;
            int posStart = 0;

            int posEnd = 0;
            string FldWth = string.Empty;

            // Equal numbers match without reading the database.
            if (lngCurrentLocality == lngSearchedLocality)
            {
                Is_Locality_Found_In_Locality = true;
            }
            else
            {
                // The searched locality's description can carry a comma-separated list of locality
                // numbers in parentheses.
                var strSearchedLocality = MiddleMan.GetField(transaction, "loctax", "dscrpt", lngSearchedLocality.ToString(), "recnum");

                // Both positions are one past their character, so an IndexOf result of -1 becomes
                // 0 and fails the test below. Example: "Area (12,15)" gives posStart 6 and posEnd
                // 12.
                posStart = strSearchedLocality.IndexOf('(') + 1;
                posEnd = strSearchedLocality.IndexOf(')') + 1;

                if (posStart > 0 && posEnd > posStart)
                {
                    // Takes the text between the parentheses; the example above gives "12,15".
                    FldWth = strSearchedLocality.Substring(posStart, posEnd - posStart - 1);
                    while (FldWth.Length > 0)
                    {
                        // Str_Nxt_Str takes the next comma-separated item and shortens FldWth, and
                        // the loop ends once the list is used up. The first item equal to
                        // lngCurrentLocality returns true.
                        varChild = MBString.Str_Nxt_Str(1, ref FldWth, ",");
                        if (MBString.Str_Num_Val(Convert.ToString(varChild)) == lngCurrentLocality)
                        {
                            Is_Locality_Found_In_Locality = true;
                            break;
                        }
                    }
                }
            }

            return Is_Locality_Found_In_Locality;
        }

        /// <summary>
        /// Adds up net and gross pay over the employee's payroll records dated in the check date's
        /// calendar year with status 2 or 3, leaving out pay type 5. Both outputs stay 0 when no
        /// record matches.
        /// </summary>
        public static void GetYTDGrossAndNet(Transaction transaction, decimal employee, string checkDate, out decimal ytdGross, out decimal ytdNet)
        {
            ytdGross = 0;
            ytdNet = 0;

            // The year bounds are January 1 and December 31 of the check date's year, and both are
            // inclusive.
            string beginYear = MBDate.FormatDate(MBDate.CreateNewDateString(MBDate.GetYearValue(checkDate), 1, 1));
            string endYear = MBDate.FormatDate(MBDate.CreateNewDateString(MBDate.GetYearValue(checkDate), 12, 31));

            string sql = "Select netpay,grspay from payrec Where empnum = " + employee.ToString() + " And chkdte >= #" + beginYear + "# And chkdte <= #" + endYear + "# And status >= 2 And status <= 3 And paytyp <> 5";

            RowData records = MiddleMan.ReadData(transaction, sql);

            List<string> strRecordsList = records.GetFieldData();

            string[] fld = new string[3];

            foreach (string records_loopVariable in strRecordsList)
            {
                fld = MBString.ConvertToStringArray(records_loopVariable);

                // Field 1 is netpay and field 2 is grspay, matching the select order.
                ytdNet = ytdNet + MBString.Str_Num_Val(fld[1]);
                ytdGross = ytdGross + MBString.Str_Num_Val(fld[2]);
            }
        }

        /// <summary>
        /// Check to see if we should warn that Check Date is in a calendar year later than the payroll year.
        /// </summary>
        /// <param name="checkDate">The check date we'd like to check out</param>
        public static bool Verify_CheckDate_Year(string checkDate, int currentPayrollYear, bool blnIncludeContinueQuestionInMessage, ref bool mblnCheckDateValidationMessageDisplayed, out bool hasHardStop)
        {
            string msgStg = string.Empty;
            bool hasSoftStop = false;
            hasHardStop = false;

            // A global switch turns off every year check, returning no soft stop and no hard stop.
            if (GlobalConstants.gblnSkipYearEndWarnings)
            {
                return hasSoftStop;
            }

            // An invalid date causes no stop here.
            if (!MBDate.MbIsDate(checkDate))
            {
                return hasSoftStop;
            }

            string checkTermForMessage = AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada ? "cheque" : "check";

            int valueOfCheckDateYear = DateUtilities.MBDate.GetYearValue(checkDate);

            // With a payroll year set, a later year gives a warning, and a year more than one
            // before it is a hard stop. Example: for payroll year N, years N-1 and N pass
            // silently, N+1 warns, and N-2 stops.
            if (currentPayrollYear > 0)
            {
                if (valueOfCheckDateYear > currentPayrollYear)
                {
                    msgStg = "Warning: The " + checkTermForMessage + " date you entered is for a new calendar year. You should enter payroll records for payment in a future calendar year only after you close payroll for the current calendar year using the 5-3-8 Close Payroll Year window.";
                    // The ref flag is only ever set to true in this method, never cleared.
                    mblnCheckDateValidationMessageDisplayed = true;
                }
                else if (valueOfCheckDateYear < currentPayrollYear - 1)
                {
                    MBMessageBox.mbMsgBox("Invalid " + checkTermForMessage + " date. Entry of payroll records with " + checkTermForMessage + " dates older than January " + (currentPayrollYear - 1).ToString() + " is not allowed.");
                    hasHardStop = true;
                    // A hard stop returns true at once, after its own message box and without the
                    // warning dialog.
                    return true;
                }
            }
            else
            {
                // Make sure we don't have a record with a "Check" status for a calendar year earlier than the year associated with the current date.
                string sortingColumn = "chkdte";
                // With no payroll year set, the check year is compared with the earliest check
                // date among status 2 or 3 records. Sorting by chkdte puts that date first.
                string sql = string.Concat("Select ", sortingColumn, " From payrec where status = 2 or status = 3 order by ", sortingColumn);

                string[] strData = new string[2];
                // This read goes through the shared application database, not a caller's
                // transaction.
                RowData records = MiddleMan.ReadData(DatabaseConnection.singleton.Database, sql);
                List<string> recordsList = records.GetFieldData();

                if (recordsList.Count > 0)
                {
                    strData = MBString.ConvertToStringArray(recordsList[0]);
                    int yearOfEarlistCheckDateWithCheckStatus = MBDate.GetYearValue(strData[1]);
                    // Only a later year warns. With no such records there is no warning.
                    if (valueOfCheckDateYear > yearOfEarlistCheckDateWithCheckStatus)
                    {
                        msgStg = "Warning: The " + checkTermForMessage + " date you entered is for a calendar year later than the " + checkTermForMessage + " date of the first computed or posted payroll record. You should enter payroll records for payment in a future calendar year only after you close payroll for the current calendar year using the 5-3-8 Close Payroll Year window.";
                        mblnCheckDateValidationMessageDisplayed = true;
                    }
                }
            }

            if (msgStg.Length > 0)
            {
                using (ScrollableMessage messageWin = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    messageWin.SetHelpSystem = HelpSystem.RalviZo;
                    messageWin.SetHelpEdition = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition();

                    // When the question is included, any answer other than Yes is a soft stop.
                    // Without it the warning is only shown, and the result stays false.
                    if (blnIncludeContinueQuestionInMessage)
                    {
                        if (messageWin.Show(msgStg + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?",
                            ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button2, true, 1017) != DialogResult.Yes)
                        {
                            hasSoftStop = true;
                        }
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox(msgStg);
                    }
                }
            }

            return hasSoftStop;
        }

        /// <summary>
        /// Calculates the exempt overtime wages and hours for employees in a given locality based on Alabama state law.
        /// This method is used to compute the overtime hours exempt from Alabama state income tax.
        /// </summary>
        /// <param name="payRecord">The payroll record.</param>
        /// <param name="LinDta">An array of time card lines associated with the payroll record.</param>
        /// <param name="localPayrollTaxes">The local payroll tax data.</param>
        /// <param name="payPeriod">The pay period (1 for weekly, 2 for biweekly,  3 for monthly).</param>
        /// <param name="alabamaExemptOvertimeExpiration">The expiration date for Alabama exempt overtime provisions.</param>
        /// <param name="exemptOvertimeHours">Output: The total exempt overtime hours.</param>
        /// <param name="exemptOvertimeWages">Output: The total exempt overtime wages.</param>
        public static void GetAlabamaExemptOvertimeHoursAndWages(PayrollRecord payRecord, TcdLin[] LinDta, List<LocalPayrollTax> localPayrollTaxes, int payPeriod,
            DateTime alabamaExemptOvertimeExpiration, out decimal exemptOvertimeHours, out decimal exemptOvertimeWages)
        {
            exemptOvertimeHours = 0;
            exemptOvertimeWages = 0;
            bool standardPayTypeOnly = true;

            // Only weekly and biweekly pay periods are processed. Any higher value returns zero
            // hours and wages.
            if (payPeriod > 2) // payPeriod 3 is Monthly pay.
            {
                exemptOvertimeHours = 0;
                exemptOvertimeWages = 0;
                return;
            }

            // Checks dated on or after the expiration date return zero. A caller that passes
            // DateTime.MaxValue gets no expiration.
            if (DateUtilities.MBDate.GetDateTime(payRecord.CheckDate).Date >= alabamaExemptOvertimeExpiration)
            {
                return;
            }

            // Applies only to pay type 1 with no salary and more than 40 total hours. Otherwise
            // both outputs stay 0.
            if (payRecord.PayType == 1 && payRecord.Salary == 0 && payRecord.TotalHours > 40)
            {
                // Shortcut test: a record taxed in AL whose lines have no pay type 7 and no
                // locality in another state can use its own overtime and premium totals.
                if (payRecord.TaxState == "AL")
                {
                    for (int i = 1; i < LinDta.Length; i++)
                    {
                        if (LinDta[i].PayTyp == 7)
                        {
                            standardPayTypeOnly = false;
                            break;
                        }
                        if (LinDta[i].LocTax > 0)
                        {
                            // SingleOrDefault throws when two localities share a district number,
                            // and returns null when none matches.
                            LocalPayrollTax localTax = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == LinDta[i].LocTax);
                            if (localTax != null && localTax.TaxState != "AL")
                            {
                                standardPayTypeOnly = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A record taxed outside AL always goes through the per-line count, which
                    // includes only lines taxed in AL.
                    standardPayTypeOnly = false;
                }
                if (standardPayTypeOnly)
                {
                    // Shortcut: all of the record's overtime and premium hours and pay are exempt.
                    exemptOvertimeHours = payRecord.OvertimeHours + payRecord.PremiumHours;
                    exemptOvertimeWages = payRecord.OvertimePay + payRecord.PremiumPay;
                    return;
                }

                decimal firstWeekHours = 0;
                decimal secondWeekHours = 0;

                decimal secondWeekOvertimeHours = 0;
                decimal secondWeekOvertimeWages = 0;

                // In a biweekly period, lines dated 7 or more days after the period start belong
                // to the second week.
                DateTime beginSecondCheckDateWeek = DateUtilities.MBDate.GetDateTime(payRecord.PeriodStart).AddDays(7);

                for (int i = 1; i < LinDta.Length; i++)
                {
                    string timeCardLinePayTypeTaxState = string.Empty;
                    if (LinDta[i].LocTax > 0)
                    {
                        LocalPayrollTax localTax = localPayrollTaxes.SingleOrDefault(loc => loc.DistrictNumber == LinDta[i].LocTax);
                        if (localTax != null)
                        {
                            timeCardLinePayTypeTaxState = localTax.TaxState;
                        }
                    }

                    // A line counts for AL when it has no locality and the record is taxed in AL,
                    // or when its locality's state is AL. The && binds tighter than the ||.
                    if (LinDta[i].LocTax == 0 && payRecord.TaxState == "AL" || timeCardLinePayTypeTaxState == "AL")
                    {
                        // Only worked-hour system pay types are counted.
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Regular ||
                            LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.OverTime ||
                            LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.PremiumTime ||
                            LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Piecework)
                        {
                            bool isSecondCheckDateWeek = false;
                            // Undated lines, and every line of a weekly period, count toward the
                            // first week.
                            if (payPeriod == 2 && MBDate.MbIsDate(LinDta[i].DteWrk) && DateUtilities.MBDate.GetDateTime(LinDta[i].DteWrk) >= beginSecondCheckDateWeek)
                            {
                                isSecondCheckDateWeek = true;
                                secondWeekHours += LinDta[i].HrsWrk;
                            }
                            else
                            {
                                firstWeekHours += LinDta[i].HrsWrk;
                            }

                            if (isSecondCheckDateWeek)
                            {
                                // The first line that pushes a week past 40 contributes only its
                                // hours beyond 40, and each later line in that week counts in
                                // full. Example: lines of 38 and 5 hours give 3 overtime hours at
                                // the second line's rate.
                                if (secondWeekHours > 40)
                                {
                                    if (secondWeekOvertimeHours == 0)
                                    {
                                        secondWeekOvertimeHours = secondWeekHours - 40;
                                        secondWeekOvertimeWages = secondWeekOvertimeHours * LinDta[i].PayRte;
                                    }
                                    else
                                    {
                                        secondWeekOvertimeHours += LinDta[i].HrsWrk;
                                        secondWeekOvertimeWages += LinDta[i].HrsWrk * LinDta[i].PayRte;
                                    }
                                }
                                continue;
                            }
                            else if (firstWeekHours > 40)
                            {
                                if (exemptOvertimeHours == 0)
                                {
                                    exemptOvertimeHours = firstWeekHours - 40;
                                    // For a piecework line, the wages are its piece pay prorated
                                    // to the overtime share of its hours. Example: 50 pieces at
                                    // 2.00 over 10 hours with 3 overtime hours gives 30.
                                    if (LinDta[i].PayTyp == (int)PayType.SystemPayTypes.Piecework)
                                    {
                                        decimal piecesRate = LinDta[i].Pieces * LinDta[i].PceRte;
                                        exemptOvertimeWages = (piecesRate * exemptOvertimeHours) / LinDta[i].HrsWrk;
                                    }
                                    else
                                    {
                                        exemptOvertimeWages = exemptOvertimeHours * LinDta[i].PayRte;
                                    }
                                }
                                else
                                {
                                    exemptOvertimeHours += LinDta[i].HrsWrk;
                                    if (LinDta[i].PayTyp == (int)PayType.SystemPayTypes.Piecework)
                                    {
                                        // Later piecework lines add their full piece pay.
                                        exemptOvertimeWages += LinDta[i].Pieces * LinDta[i].PceRte;
                                    }
                                    else
                                    {
                                        exemptOvertimeWages += LinDta[i].HrsWrk * LinDta[i].PayRte;
                                    }
                                }
                            }
                        }
                    }
                }

                // Second-week overtime is added to the first week's totals.
                exemptOvertimeHours += secondWeekOvertimeHours;
                exemptOvertimeWages += secondWeekOvertimeWages;
            }
        }

        /// <summary>
        /// Batch command that asks for confirmation, finds the AL state income tax calculation (tax
        /// type 7), and runs CalculateAlabamaExemptOvertime for each payroll record in the
        /// hard-coded calendar year. Only records with status below 4 and a positive stegrs
        /// breakout for that calculation are included. A message reports the outcome.
        /// </summary>
        public static void CalculateAlabamaOvertimeFor2023Payroll()
        {
            // Choosing Cancel ends the command before anything is read.
            if (MBMessageBox.mbMsgBox("This process will calculate applicable Alabama overtime for all 2023 payroll.\n\nSelect OK to continue.", 1) == MBMessageBox.mbCancel)
            {
                return;
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int alabamaStateIncomeTaxCalcNumber = 0;
                ClcAry[] clcAry = null;

                int PayRollMax = 0;
                int qty = 0;

                // Loads every calculation definition into clcAry from index 1. The two ref
                // counters are not used here.
                Clc_Red_Ded(connection, ref clcAry, ref PayRollMax, ref qty);

                // Slot 0 holds default values and never matches. The first AL state income tax
                // calculation found is the one used.
                for (int i = 0; i < clcAry.Length; i++)
                {
                    if (clcAry[i].TaxTyp == 7 && clcAry[i].TaxSte == "AL")
                    {
                        alabamaStateIncomeTaxCalcNumber = clcAry[i].RecNum;
                        break;
                    }
                }
                if (alabamaStateIncomeTaxCalcNumber == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to calculate Alabama overtime. No payroll calculation for Alabama state income tax was found.");
                    return;
                }

                List<LocalPayrollTax> localPayrollTaxes = GetLocalPayrollTaxes(connection);

                string payrollRecordFields = "payrec.recnum";
                // The join keeps only payroll records that have a breakout row for this
                // calculation with stegrs above 0.
                string sql = "Select " + payrollRecordFields + " from payrec,tmcddd,payrec inner join tmcddd on tmcddd.recnum = payrec.recnum where payrec.chkdte >= #01/01/2023# and payrec.chkdte <= #12/31/2023# and payrec.status < 4 and tmcddd.clcnum = " + alabamaStateIncomeTaxCalcNumber + " and tmcddd.stegrs > 0";

                RowData records = MiddleMan.ReadData(connection, sql);
                List<string> recordsList = records.GetFieldData();

                if (recordsList.Count > 0)
                {
                    foreach (string rcd in recordsList)
                    {
                        decimal payrollRecordNumber = MBString.Str_Num_Val(rcd);
                        // Each record is computed and saved in its own transaction, so earlier
                        // records stay saved even if a later one fails.
                        CalculateAlabamaExemptOvertime(connection, payrollRecordNumber, alabamaStateIncomeTaxCalcNumber, localPayrollTaxes);
                    }
                    MBMessageBox.mbMsgBox("All payroll records with Alabama wages for 2023 have been calculated with the Alabama applicable overtime hours and wages.\n\nTo see the results, open the Custom Fields window in 5-2-2 Payroll Records.");
                }
                else
                {
                    MBMessageBox.mbMsgBox("No payroll records were found with Alabama wages for 2023.");
                }
            }
        }

        /// <summary>
        /// Calculates the amount of overtime exempt from Alabama state income tax withholding.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="payrollRecordNumber">The payroll record number.</param>
        /// <param name="alabamaStateIncomeTaxCalcNumber">The Alabama state income tax CalcNumber</param>
        /// <param name="localPayrollTaxes">The local payroll tax data</param>
        static void CalculateAlabamaExemptOvertime(Connection connection, decimal payrollRecordNumber, int alabamaStateIncomeTaxCalcNumber, List<LocalPayrollTax> localPayrollTaxes)
        {
            PayrollRecord payRecord = null;
            TcdLin[] LinDta = null;

            int lngUb = 0;
            int employeePayPeriod = 0;

            // The two custom fields are checked, or created, before each record. A failure shows a
            // message and skips this record only.
            if (!CreateCustomFieldsForAlabamaExemptOvertime(connection))
            {
                MBMessageBox.mbMsgBox("Unable to calculate Alabama overtime. The Alabama exempt overtime information requires two custom fields for 5-2-2 Payroll Records. " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " was unable to create these required fields.\n\nSee the program's error log for details.");
                return;
            }

            payRecord = GetPayrollRecord(connection, payrollRecordNumber);
            Red_Tim_Lin(connection, payrollRecordNumber, ref LinDta, ref lngUb);
            // The pay period comes from the employee record. A value of 0 skips the calculation.
            employeePayPeriod = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "payprd", payRecord.EmployeeNumber.ToString(), "recnum"));

            // With no expiration date found, every check date qualifies.
            DateTime alabamaExemptOvertimeExpiration = DateTime.MaxValue.Date;

            if (alabamaStateIncomeTaxCalcNumber > 0)
            {
                // The expiration date is kept in a custom field of the calculation definition,
                // located through the definition's _idnum.
                string incomeTaxDefFieldId = MiddleMan.GetField(connection, "payded", "_idnum", alabamaStateIncomeTaxCalcNumber.ToString(), "recnum");
                string expirationDate = MiddleMan.GetField(connection, "payd_u", "alotex", incomeTaxDefFieldId, "_idnum");
                if (MBDate.MbIsDate(expirationDate))
                {
                    alabamaExemptOvertimeExpiration = MBDate.GetDateTime(expirationDate).Date;
                }
            }

            decimal exemptOvertimeHours = 0;
            decimal exemptOvertimeWages = 0;

            if (payRecord != null && LinDta != null && employeePayPeriod > 0)
            {
                GetAlabamaExemptOvertimeHoursAndWages(payRecord, LinDta, localPayrollTaxes, employeePayPeriod, alabamaExemptOvertimeExpiration, out exemptOvertimeHours, out exemptOvertimeWages);
            }

            // Only positive hours are saved. A record without them keeps its previous custom field
            // values.
            if (exemptOvertimeHours > 0)
            {
                UDFManager udfManager = new UDFManager();
                udfManager.ParentTable = "payrec";
                udfManager.ParentIDNum = payRecord.IDNumber;
                udfManager.Populate("payrec", payRecord.RecordNumber);
                // Custom field entries are found by table and field name, and a missing entry is
                // skipped.
                int idxExemptOvertimeHours = udfManager.UDFData.FindIndex((x => { return x.TableDotField == "payr_u.alexhr"; }));
                if (idxExemptOvertimeHours > -1)
                {
                    udfManager.UDFData[idxExemptOvertimeHours].Value = exemptOvertimeHours.ToString();
                }
                int idxExemptOvertimeWages = udfManager.UDFData.FindIndex((x => { return x.TableDotField == "payr_u.alexwg"; }));
                if (idxExemptOvertimeWages > -1)
                {
                    udfManager.UDFData[idxExemptOvertimeWages].Value = exemptOvertimeWages.ToString();
                }

                using (Transaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        udfManager.Changes = true;
                        // Saves under the payroll record's id with Changes set to true. The commit
                        // is reached only if Save completes; an SQLException is logged and shown
                        // instead.
                        udfManager.Save(transaction, payRecord.IDNumber);
                        udfManager = null;
                        transaction.Commit();
                    }
                    catch (SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Gets the amount of overtime federally defined as "qualified" for the pay period.
        /// Qualified overtime wages means that the compensation paid is in excess of the base hourly wage, 
        /// and it does not include the employee's base compensation for these hours. 
        /// Qualified overtime compensation is limited to the premium rate of pay of an employee over the regular 
        /// rate of pay (i.e., the excess compensation as required by § 7 of the Fair Labor Standards Act).
        /// Only includes weeks in which over 40 hours were work.
        /// </summary>
        /// <param name="connection">Sage 100 connection</param>
        /// <param name="payRecord">PayrollRecord object with basic info populated</param>
        /// <param name="LinDta">Payroll pay type detail</param>
        /// <param name="payPeriod">Weekly(1) Biweekly (2) or Monthly(3)</param>
        /// <param name="qualifiedOvertimeHours">Qualified Overtime Hours</param>
        /// <param name="qualifiedOvertimeCompensation">Qualified Overtime Compensation</param>
        public static void GetFederallyQualifiedOvertime(Connection connection, PayrollRecord payRecord, TcdLin[] LinDta, int payPeriod, out decimal qualifiedOvertimeHours, out decimal qualifiedOvertimeCompensation)
        {
            // Runs the transaction overload inside a no-op transaction, so its pay group lookups
            // have a transaction, and then commits it.
            using(Transaction transaction = connection.BeginNoopTransaction())
            {
                GetFederallyQualifiedOvertime(transaction, payRecord, LinDta, payPeriod, out qualifiedOvertimeHours, out qualifiedOvertimeCompensation);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Gets the amount of overtime federally defined as "qualified" for the pay period.
        /// Qualified overtime wages means that the compensation paid is in excess of the base hourly wage, 
        /// and it does not include the employee's base compensation for these hours. 
        /// Qualified overtime compensation is limited to the premium rate of pay of an employee over the regular 
        /// rate of pay (i.e., the excess compensation as required by § 7 of the Fair Labor Standards Act).
        /// Only includes weeks in which over 40 hours were work.
        /// </summary>
        /// <param name="transaction">Sage 100 transaction</param>
        /// <param name="payRecord">PayrollRecord object with basic info populated</param>
        /// <param name="LinDta">Payroll pay type detail</param>
        /// <param name="payPeriod">Weekly(1) Biweekly (2) or Monthly(3)</param>
        /// <param name="qualifiedOvertimeHours">Qualified Overtime Hours</param>
        /// <param name="qualifiedOvertimeCompensation">Qualified Overtime Compensation</param>
        public static void GetFederallyQualifiedOvertime(Transaction transaction, PayrollRecord payRecord, TcdLin[] LinDta, int payPeriod, out decimal qualifiedOvertimeHours, out decimal qualifiedOvertimeCompensation)
        {
            decimal totalHours = 0;
            qualifiedOvertimeHours = 0;
            qualifiedOvertimeCompensation = 0;
            // Pay periods above 2 return zero.
            if (payPeriod > 2) // payPeriod 3 is Monthly pay.
            {
                return;
            }

            // The code should not process beyond the year the qualified overtime is scheduled to go into effect and 4 years after, 
            // per instructions from federal government.
            int yearOfChecDdate = DateUtilities.MBDate.GetYearValue(payRecord.CheckDate);
            // Both ends of the year range are inclusive. Check dates outside it return zero hours
            // and compensation.
            if(yearOfChecDdate < 2025 || yearOfChecDdate > 2028)
            {
                return;
            }

            // Same eligibility as the Alabama calculation: pay type 1, no salary, and more than 40
            // total hours.
            if (payRecord.PayType == 1 && payRecord.Salary == 0 && payRecord.TotalHours > 40)
            {
                // The shortcut applies to weekly records with exactly 40 regular hours, no
                // piecework lines, and regular, overtime and premium lines paid at the record's
                // rates 1, 2 and 3.
                bool standardPayTypeOnly = payPeriod == 1 && payRecord.RegularHours == 40;
                int i;
                if (standardPayTypeOnly)
                {
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Piecework)
                        {
                            standardPayTypeOnly = false;
                            break;
                        }
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Regular && LinDta[i].PayRte != payRecord.PayRate1)
                        {
                            standardPayTypeOnly = false;
                            break;
                        }
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.OverTime && LinDta[i].PayRte != payRecord.PayRate2)
                        {
                            standardPayTypeOnly = false;
                            break;
                        }
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.PremiumTime && LinDta[i].PayRte != payRecord.PayRate3)
                        {
                            standardPayTypeOnly = false;
                            break;
                        }
                    }
                }
                if (standardPayTypeOnly)
                {
                    qualifiedOvertimeHours = payRecord.OvertimeHours + payRecord.PremiumHours;
                    // Shortcut compensation is half of rate 1 for each overtime or premium hour.
                    // Example: 5 hours at rate 20 gives 50.
                    qualifiedOvertimeCompensation = qualifiedOvertimeHours * payRecord.PayRate1 / 2;
                    return;
                }

                // Weekly: regular and piecework lines are counted first and overtime and premium
                // lines after them, so the hours past 40 fall on overtime lines where possible.
                if (payPeriod == 1)
                {
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Regular || LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Piecework)
                        {                        
                            totalHours += LinDta[i].HrsWrk;
                            // totalHours is the running total including this line. The helper
                            // turns the part past 40 into qualified hours, and into compensation
                            // for overtime and premium lines.
                            GetOvertimeHoursAndQualifiedCompensationForLine(transaction, LinDta[i], payRecord, totalHours, ref qualifiedOvertimeHours, ref qualifiedOvertimeCompensation);                    
                        }
                    }
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.OverTime || LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.PremiumTime)
                        {                       
                            totalHours += LinDta[i].HrsWrk;
                            GetOvertimeHoursAndQualifiedCompensationForLine(transaction, LinDta[i], payRecord, totalHours, ref qualifiedOvertimeHours, ref qualifiedOvertimeCompensation);                        
                        }
                    }

                }
                else
                {
                    // Biweekly: the same two passes run once for each week, split at 7 days after
                    // the period start. Undated lines are not counted at all.
                    DateTime dateForSecondWeekOfPayPeriod;
                    decimal firstWeekHours = 0;
                    decimal secondWeekOvertimeHours = 0;
                    decimal secondWeekQualifiedOvertimeCompensation = 0;

                    // beginSecondWeek is reused below to hold each line's work date.
                    DateTime beginSecondWeek = DateUtilities.MBDate.GetDateTime(payRecord.PeriodStart);
                    beginSecondWeek = beginSecondWeek.AddDays(7);

                    dateForSecondWeekOfPayPeriod = beginSecondWeek.Date;

                    totalHours = 0;
                    qualifiedOvertimeHours = 0;
                    qualifiedOvertimeCompensation = 0;                
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (MBDate.MbIsDate(LinDta[i].DteWrk))
                        {
                            beginSecondWeek = DateUtilities.MBDate.GetDateTime(LinDta[i].DteWrk);
                            if (beginSecondWeek.Date < dateForSecondWeekOfPayPeriod)
                            {
                                if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Regular || LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Piecework)
                                {                                
                                    totalHours += LinDta[i].HrsWrk;
                                    GetOvertimeHoursAndQualifiedCompensationForLine(transaction, LinDta[i], payRecord, totalHours, ref qualifiedOvertimeHours, ref qualifiedOvertimeCompensation);                          
                                }
                            }
                        }
                    }
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (MBDate.MbIsDate(LinDta[i].DteWrk))
                        {
                            beginSecondWeek = DateUtilities.MBDate.GetDateTime(LinDta[i].DteWrk);
                            if (beginSecondWeek.Date < dateForSecondWeekOfPayPeriod)
                            {
                                if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.OverTime || LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.PremiumTime)
                                {                                
                                    totalHours += LinDta[i].HrsWrk;
                                    GetOvertimeHoursAndQualifiedCompensationForLine(transaction, LinDta[i], payRecord, totalHours, ref qualifiedOvertimeHours, ref qualifiedOvertimeCompensation);                              
                                }
                            }
                        }
                    }

                    firstWeekHours = 0;
                    secondWeekOvertimeHours = 0;
                    secondWeekQualifiedOvertimeCompensation = 0;

                    // Second week: firstWeekHours here is the second week's running total. Its
                    // results go into separate variables and are added at the end.
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (MBDate.MbIsDate(LinDta[i].DteWrk))
                        {
                            beginSecondWeek = DateUtilities.MBDate.GetDateTime(LinDta[i].DteWrk);
                            if (beginSecondWeek.Date >= dateForSecondWeekOfPayPeriod)
                            {
                                if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Regular || LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.Piecework)
                                {                                
                                    firstWeekHours += LinDta[i].HrsWrk;
                                    GetOvertimeHoursAndQualifiedCompensationForLine(transaction, LinDta[i], payRecord, firstWeekHours, ref secondWeekOvertimeHours, ref secondWeekQualifiedOvertimeCompensation);                            
                                }
                            }
                        }
                    }
                    for (i = 1; i < LinDta.Length; i++)
                    {
                        if (MBDate.MbIsDate(LinDta[i].DteWrk))
                        {
                            beginSecondWeek = DateUtilities.MBDate.GetDateTime(LinDta[i].DteWrk);
                            if (beginSecondWeek.Date >= dateForSecondWeekOfPayPeriod)
                            {
                                if (LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.OverTime || LinDta[i].SystemPayType == (int)PayType.SystemPayTypes.PremiumTime)
                                {                                
                                    firstWeekHours += LinDta[i].HrsWrk;
                                    GetOvertimeHoursAndQualifiedCompensationForLine(transaction, LinDta[i], payRecord, firstWeekHours, ref secondWeekOvertimeHours, ref secondWeekQualifiedOvertimeCompensation);                            
                                }
                            }
                        }
                    }

                    // Combines both weeks' hours and compensation.
                    qualifiedOvertimeHours = qualifiedOvertimeHours + secondWeekOvertimeHours;
                    qualifiedOvertimeCompensation = qualifiedOvertimeCompensation + secondWeekQualifiedOvertimeCompensation;
                }
            }
        }

        /// <summary>
        /// Allows for calculating qualified overtime in existing payroll
        /// </summary>
        /// <param name="firstCheckDate">The first check date range.</param>
        /// <param name="lastCheckDate">The last check date range.</param>
        /// <param name="firstRecordNumber">The first payroll record number.</param>
        /// <param name="lastRecordNumber">The last payroll record number.</param>
        /// <param name="recordPickList">The record pick list like "67,89,115".</param>
        public static void RecalculateFederalOvertimeForExistingPayroll(DateTime? firstCheckDate, DateTime? lastCheckDate, decimal firstRecordNumber, decimal lastRecordNumber, string recordPickList)
        {
            // Explanatory text shown before the recalculation starts.
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.Append(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " will calculate the amount of federally qualified overtime compensation for the selected payroll.");
            messageBuilder.AppendLine("\n\n");
            messageBuilder.AppendLine("\n\n");
            messageBuilder.Append("Only hours worked greater than 40 hours in a single week are counted as qualified overtime. " +
             "This means if your company pays overtime after 8 hours in a day, the federal calculation of overtime may differ from what you actually paid in overtime.");
            messageBuilder.AppendLine("\n\n");
            messageBuilder.AppendLine("\n\n");
            messageBuilder.Append("Qualified overtime compensation refers only to the federally mandated overtime premium, which is the difference between the employee’s regular hourly rate " +
                "and the time-and-a-half premium required by federal law. If you paid a higher amount for overtime, only the required premium " +
                "qualifies for the deduction. For example, even if you paid double time for overtime, only half the regular rate qualifies for the deduction.");

            DialogResult dialogResult = DialogResult.None;

            using (ScrollableMessage messageWin = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
            {
                messageWin.SetHelpSystem = HelpSystem.RalviZo;
                messageWin.SetHelpEdition = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition();

                dialogResult = messageWin.Show(messageBuilder.ToString(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OKCancel, true, 5677);
            }

            // Only Cancel stops the command; any other result goes ahead.
            if (dialogResult == DialogResult.Cancel)
            {
                return;
            }

            // When both dates are given, the check date range is clamped into these bounds. If
            // either date is missing, no date filter is applied.
            DateTime minimumDate = new DateTime(2025, 1, 1).Date;
            DateTime maximumDate = new DateTime(2028, 12, 31).Date;
            
            bool hasChangeOccurred = false;

            using (WaitCursor waitCursor = new WaitCursor())
            {
                string sqlWhereStatement = string.Empty;
                if (firstCheckDate.HasValue && lastCheckDate.HasValue)
                {
                    if (firstCheckDate.Value.Date < minimumDate)
                    {
                        firstCheckDate = minimumDate;
                    }
                    if (lastCheckDate.Value.Date > maximumDate)
                    {
                        lastCheckDate = maximumDate;
                    }
                    
                    sqlWhereStatement = "payrec.chkdte >= #" + MBDate.FormatDate(firstCheckDate.Value) + "# and payrec.chkdte <= #" + MBDate.FormatDate(lastCheckDate.Value) + "#";
                }
                
                // A pick list takes priority over the record number range. Str_Pck_Txt turns the
                // list into a condition on payrec.recnum.
                if (recordPickList.Length > 0)
                {
                    if (sqlWhereStatement.Length > 0)
                    {
                        sqlWhereStatement = sqlWhereStatement + " and ";
                    }
                    string clause = recordPickList;
                    MBString.Str_Pck_Txt("payrec.recnum", ref clause);
                    sqlWhereStatement = sqlWhereStatement + clause;
                }
                else if (firstRecordNumber > 0 || lastRecordNumber > 0)
                {
                    if (sqlWhereStatement.Length > 0)
                    {
                        sqlWhereStatement = sqlWhereStatement + " and ";
                    }
                    // Example: 100 and 200 give "payrec.recnum >= 100 and payrec.recnum <= 200".
                    sqlWhereStatement = sqlWhereStatement + "payrec.recnum >= " + firstRecordNumber + " and payrec.recnum <= " + lastRecordNumber;
                }
                
                // The trailing "and" joins the user's conditions to the fixed ones added in the
                // query.
                if (sqlWhereStatement.Length > 0)
                {
                    sqlWhereStatement += " and ";
                }

                using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string payrollRecordFields = "recnum";
                    // Fixed conditions: status below 4, some overtime or premium hours, and fotovr
                    // of 0. Records with fotovr set are never recalculated.
                    string sql = "Select " + payrollRecordFields + " from payrec where " + sqlWhereStatement + "payrec.status < 4" + 
                        " and (payrec.ovthrs > 0 or payrec.prmhrs > 0) and payrec.fotovr = 0";

                    RowData records = MiddleMan.ReadData(connection, sql);
                    List<string> recordsList = records.GetFieldData();

                    if (recordsList.Count > 0)
                    {
                        // The closing message reports success whenever a record was found, even if
                        // no hours were saved for it.
                        hasChangeOccurred = true;
                        foreach (string rcd in recordsList)
                        {
                            decimal payrollRecordNumber = MBString.Str_Num_Val(rcd);
                            CalculateFederallyQualifiedOvertime(connection, payrollRecordNumber);
                        }
                    }
                }
            }

            if (hasChangeOccurred)
            {
                MBMessageBox.mbMsgBox("All payroll records with overtime or premium wages for the selected payroll have been calculated to determine the federally qualified overtime compensation." +
                    "\n\nThe results have been recorded in the Federal Qualified Overtime Comp textbox in 5-2-2 Payroll Records.");
            }
            else
            {
                MBMessageBox.mbMsgBox("No payroll records were found with overtime or premium wages for the selected payroll.");
            }
        }

        /// <summary>
        /// Calculates and stores the federally qualified overtime amounts for a payroll record.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="payrollRecordNumber">The payroll record number.</param>
        static void CalculateFederallyQualifiedOvertime(Connection connection, decimal payrollRecordNumber)
        {
            PayrollRecord payRecord = null;
            TcdLin[] LinDta = null;

            int lngUb = 0;
            int employeePayPeriod = 0;

            // Loads the payroll record and its time-card lines, then reads the employee's pay
            // period.
            payRecord = GetPayrollRecord(connection, payrollRecordNumber);
            Red_Tim_Lin(connection, payrollRecordNumber, ref LinDta, ref lngUb);
            employeePayPeriod = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "payprd", payRecord.EmployeeNumber.ToString(), "recnum"));

            decimal qualifiedOvertimeHours = 0;
            decimal qualifiedOvertimeCompensation = 0;

            if (payRecord != null && LinDta != null && employeePayPeriod > 0)
            {
                GetFederallyQualifiedOvertime(connection, payRecord, LinDta, employeePayPeriod, out qualifiedOvertimeHours, out qualifiedOvertimeCompensation);
            }
            // Only positive hours are saved, so a record that no longer qualifies keeps its
            // previous values.
            if (qualifiedOvertimeHours > 0)
            {            
                using (Transaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // Both values go in one update, with field names and values tab-separated
                        // in the same order.
                        MiddleMan.IsUpdatedField(transaction, "payrec", "fovthr\tfovtwg", qualifiedOvertimeHours.ToString() + GlobalConstants.CrtTab + qualifiedOvertimeCompensation.ToString(), payRecord.RecordNumber.ToString(), "recnum", false);
                        transaction.Commit();
                    }
                    catch (SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one time-card line's qualified overtime to the running totals, given the week's
        /// running hours including this line. The first line past 40 adds only the hours beyond 40,
        /// and later lines add all their hours. Compensation is added only for overtime and premium
        /// lines: per hour, the smaller of the premium over the straight rate and half the straight
        /// rate, never negative.
        /// </summary>
        private static void GetOvertimeHoursAndQualifiedCompensationForLine(Transaction transaction, TcdLin lineData, PayrollRecord payrollRecord, decimal hoursWorked, ref decimal qualifiedOvertimeHours, 
            ref decimal qualifiedOvertimeCompensation)
        {
            if (hoursWorked > 40)
            {
                // The straight rate is the record's rate 1. A line with a pay group uses rate 1 of
                // that pay group instead, unless it is an overtime or premium line paid at the
                // record's own rate 2 or 3.
                decimal straightRate = payrollRecord.PayRate1;
                if (lineData.PayGrp > 0)
                {
                    if (lineData.SystemPayType != 2 || lineData.PayRte != payrollRecord.PayRate2)
                    {
                        if (lineData.SystemPayType != 3 || lineData.PayRte != payrollRecord.PayRate3)
                        {
                            straightRate = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "paygrp", "payrt1", lineData.PayGrp.ToString(), "recnum"));
                        }
                    }
                }
                // Example: a line rate of 40 against a straight rate of 20 gives a premium of 20,
                // limited to half of 20, so 10 per hour.
                decimal incrementalPremiumRate = Math.Max(0, lineData.PayRte - straightRate);

                if (qualifiedOvertimeHours == 0)
                {
                    // First qualifying line: the hours beyond 40 in the running total. Example: a
                    // running total of 43 gives 3.
                    qualifiedOvertimeHours = hoursWorked - 40;

                    if (lineData.SystemPayType == (int)PayType.SystemPayTypes.OverTime || lineData.SystemPayType == (int)PayType.SystemPayTypes.PremiumTime)
                    {
                        qualifiedOvertimeCompensation = Math.Max(0, qualifiedOvertimeHours * Math.Min(incrementalPremiumRate, straightRate / 2));
                    }
                }
                else
                {
                    // Later lines add their full hours, because the week is already past 40.
                    qualifiedOvertimeHours += lineData.HrsWrk;

                    if (lineData.SystemPayType == (int)PayType.SystemPayTypes.OverTime || lineData.SystemPayType == (int)PayType.SystemPayTypes.PremiumTime)
                    {
                        qualifiedOvertimeCompensation += Math.Max(0, lineData.HrsWrk * (Math.Min(incrementalPremiumRate, straightRate / 2)));
                    }
                }
            }        
        }

        /// <summary>
        /// Loads every calculation definition, ordered by record number, into ClcPrp from index 1,
        /// growing the array one slot per row. Pdm receives the index of the last definition with
        /// tax type 15, and Cnt the number of definitions loaded. The return value is always 0.
        /// </summary>
        private static int Clc_Red_Ded(Connection connection, ref ClcAry[] ClcPrp, ref int Pdm, ref int Cnt)
        {
            int i = 0;
            string fld = "recnum,clcnme,dbtact,dbtshp,dbtovh,dbtadm,taxste,taxloc,taxtyp,clctyp,clcmth,bsdded,maxtyp,uninum,bnftyp,ssctax,medcre,fedtax,ftatax,stetax,steunp,stedsb,wkrcmp,libins,";
            fld += "loctax,benovr,dspchk,empsub,exmdol,addexm,dspinc,shrtyp,dftrte,dftmax";

            string SqlStg = string.Empty;

            SqlStg = "Select " + fld + " From PayDed Order By payded.recnum";
            string[] Fld = new string[35];

            RowData records = MiddleMan.ReadData(connection, SqlStg);

            List<string> strRecordsList = records.GetFieldData();

            foreach (string records_loopVariable in strRecordsList)
            {
                Fld = MBString.ConvertToStringArray(records_loopVariable);
                i = i + 1;

                // Array.Resize on a null array creates a new one. Slot 0 keeps its default values.
                Array.Resize(ref ClcPrp, i + 1);
                ClcPrp[i].RecNum = (int)MBString.Str_Num_Val(Fld[1]);
                ClcPrp[i].ClcNme = Fld[2];
                ClcPrp[i].DbtAct = MBString.Str_Num_Val(Fld[3]);
                ClcPrp[i].DbtShp = MBString.Str_Num_Val(Fld[4]);
                ClcPrp[i].DbtOvh = MBString.Str_Num_Val(Fld[5]);
                ClcPrp[i].DbtAdm = MBString.Str_Num_Val(Fld[6]);
                ClcPrp[i].TaxSte = Fld[7];
                ClcPrp[i].TaxLoc = (int)MBString.Str_Num_Val(Fld[8]);
                ClcPrp[i].TaxTyp = (int)MBString.Str_Num_Val(Fld[9]);

                // Negative tax types are stored as 0.
                if (ClcPrp[i].TaxTyp < 0)
                {
                    ClcPrp[i].TaxTyp = 0;
                }

                ClcPrp[i].ClcTyp = (int)MBString.Str_Num_Val(Fld[10]);
                ClcPrp[i].ClcMth = (int)MBString.Str_Num_Val(Fld[11]);
                ClcPrp[i].BsdDed = (int)MBString.Str_Num_Val(Fld[12]);
                ClcPrp[i].MaxTyp = (int)MBString.Str_Num_Val(Fld[13]);
                ClcPrp[i].UniNum = (int)MBString.Str_Num_Val(Fld[14]);
                ClcPrp[i].BnfTyp = (int)MBString.Str_Num_Val(Fld[15]);
                ClcPrp[i].SscTax = (int)MBString.Str_Num_Val(Fld[16]);
                ClcPrp[i].MedElnetia = (int)MBString.Str_Num_Val(Fld[17]);
                ClcPrp[i].FedTax = (int)MBString.Str_Num_Val(Fld[18]);
                ClcPrp[i].FtaTax = (int)MBString.Str_Num_Val(Fld[19]);
                ClcPrp[i].SteTax = (int)MBString.Str_Num_Val(Fld[20]);
                ClcPrp[i].SteUnp = (int)MBString.Str_Num_Val(Fld[21]);
                ClcPrp[i].SteDsb = (int)MBString.Str_Num_Val(Fld[22]);
                ClcPrp[i].WkrCmp = (int)MBString.Str_Num_Val(Fld[23]);
                ClcPrp[i].LibIns = (int)MBString.Str_Num_Val(Fld[24]);
                ClcPrp[i].LocTax = (int)MBString.Str_Num_Val(Fld[25]);
                ClcPrp[i].BenOvr = (int)MBString.Str_Num_Val(Fld[26]);
                ClcPrp[i].DspChk = (int)MBString.Str_Num_Val(Fld[27]);
                ClcPrp[i].EmpSub = (int)MBString.Str_Num_Val(Fld[28]);
                ClcPrp[i].ExmDol = MBString.Str_Num_Val(Fld[29]);
                ClcPrp[i].AddExm = MBString.Str_Num_Val(Fld[30]);
                ClcPrp[i].DspInc = (int)MBString.Str_Num_Val(Fld[31]);
                ClcPrp[i].ShrTyp = (int)MBString.Str_Num_Val(Fld[32]);
                ClcPrp[i].DftRte = MBString.Str_Num_Val(Fld[33]);
                ClcPrp[i].DftMax = MBString.Str_Num_Val(Fld[34]);
                
                // A later definition with tax type 15 overwrites Pdm, so the last one wins.
                if (ClcPrp[i].TaxTyp == 15)
                {
                    Pdm = i;
                }
            }
            
            Cnt = i;

            return 0;
        }

        /// <summary>
        /// Builds a PayrollRecord from the payrec row with the given number. Only the fields listed
        /// are filled.
        /// </summary>
        private static PayrollRecord GetPayrollRecord(Connection connection, decimal record)
        {
            PayrollRecord payrollRecord = new PayrollRecord();
            payrollRecord.RecordNumber = record;

            // The field order must match the sequence of assignments below, because each
            // Str_Nxt_Str call takes the next value.
            string tcdFld = "empnum,qtrnum,strprd,payprd,perdim,chkdte,grspay,salary,vacatn,payrt1,payrt2,payrt3,taxste,paytyp,advnce,_idnum,accsck,fedsck,reghrs,regpay,ovthrs,ovtpay,prmhrs,prmpay,ttlhrs";
            string tcd = MiddleMan.GetField(connection, "payrec", tcdFld, record.ToString(), "recnum");
            payrollRecord.EmployeeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.QuaterNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            // PeriodStart is read from strprd and PeriodEnd from payprd.
            payrollRecord.PeriodStart = MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab);
            payrollRecord.PeriodEnd = MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab);
            payrollRecord.PerDiem = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.CheckDate = MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab);
            payrollRecord.GrossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.Salary = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.Vacation = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.PayRate1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.PayRate2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.PayRate3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.TaxState = MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab);
            payrollRecord.PayType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.Advance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.IDNumber = MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab);
            payrollRecord.AccruedSick = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.AccruedFederalSick = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.RegularHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.RegularPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.OvertimeHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.OvertimePay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.PremiumHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.PremiumPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));
            payrollRecord.TotalHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tcd, GlobalConstants.CrtTab));

            return payrollRecord;
        }

        /// <summary>
        /// Loads every locality from loctax. inctax becomes TaxState, and a kckbck of "Y" sets
        /// HasKickback.
        /// </summary>
        private static List<LocalPayrollTax> GetLocalPayrollTaxes(Connection connection)
        {
            List<LocalPayrollTax> localPayrollTaxes = new List<LocalPayrollTax>();
            string sqlFields = "recnum,dscrpt,resrte,nonrte,inctax,kckbck";
            string sqlStatement = "Select " + sqlFields + " from loctax";
            RowData records = MiddleMan.ReadData(connection, sqlStatement);
            List<string> recordsList = records.GetFieldData();
            string[] strData = new string[7];
            foreach (string rcds in recordsList)
            {
                strData = MBString.ConvertToStringArray(rcds);
                LocalPayrollTax loc = new LocalPayrollTax();
                loc.DistrictNumber = (int)MBString.Str_Num_Val(strData[1]);
                loc.DistrictName = strData[2];
                loc.ResidentRate = MBString.Str_Num_Val(strData[3]);
                loc.NonResidentRate = MBString.Str_Num_Val(strData[4]);
                loc.TaxState = strData[5];
                loc.HasKickback = strData[6] == "Y" ? true : false;
                localPayrollTaxes.Add(loc);
            }
            return localPayrollTaxes;
        }

        /// <summary>
        /// Reads a payroll record's time-card lines, joined to their pay types, into LinDta from
        /// index 1. TtlLin is the index of the last line, or 0 when there are none.
        /// </summary>
        private static void Red_Tim_Lin(Connection connection, decimal RcdNbr, ref TcdLin[] LinDta, ref int TtlLin)
        {
            int i = 0;
            string tcd;
            string fld = "tmcdln.recnum,tmcdln.linnum,tmcdln.dtewrk,tmcdln.dscrpt,tmcdln.wrkord,tmcdln.jobnum,tmcdln.eqpnum,tmcdln.loctax";
            fld += ",tmcdln.crtfid,tmcdln.phsnum,tmcdln.cstcde,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte,tmcdln.hrswrk,tmcdln.pcerte,tmcdln.pieces";
            fld += ",tmcdln.cmpcde,tmcdln.dptmnt,tmcdln.jobcst,tmcdln.cmpsub,tmcdln.bensub,tmcdln.ntetxt,paytyp.systyp";

            tcd = string.Empty;
            // Replaces the caller's array with one holding a single unused slot.
            LinDta = new TcdLin[1];
            TtlLin = 0;

            tcd = "Select " + fld + " From tmcdln,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + RcdNbr.ToString();

            string[] Fld = new string[25];

            bool blockUpdatesToFavAreas = true;

            RowData records = MiddleMan.ReadData(connection, tcd, blockUpdatesToFavAreas);
            List<string> strRecordsList = records.GetFieldData();

            foreach (string records_loopVariable in strRecordsList)
            {
                Fld = MBString.ConvertToStringArray(records_loopVariable);

                // Each row grows the array by one slot, and i is the new last index.
                i = LinDta.GetUpperBound(0) + 1;
                Array.Resize(ref LinDta, i + 1);

                LinDta[i].RecNum = (int)MBString.Str_Num_Val(Fld[1]);
                LinDta[i].LinNum = (int)MBString.Str_Num_Val(Fld[2]);
                LinDta[i].DteWrk = Fld[3];
                LinDta[i].Dscrpt = Fld[4];
                LinDta[i].WrkOrd = Fld[5];
                LinDta[i].JobNum = MBString.Str_Num_Val(Fld[6]);
                LinDta[i].EqpNum = MBString.Str_Num_Val(Fld[7]);
                LinDta[i].LocTax = (int)MBString.Str_Num_Val(Fld[8]);
                LinDta[i].CrtFid = Fld[9];
                LinDta[i].PhsNum = MBString.Str_Num_Val(Fld[10]);
                LinDta[i].CstCde = MBString.Str_Num_Val(Fld[11]);
                LinDta[i].PayTyp = (int)MBString.Str_Num_Val(Fld[12]);
                // Field 24 is paytyp.systyp, the last selected column.
                LinDta[i].SystemPayType = (int)MBString.Str_Num_Val(Fld[24]);
                LinDta[i].PayGrp = MBString.Str_Num_Val(Fld[13]);
                LinDta[i].PayRte = MBString.Str_Num_Val(Fld[14]);
                LinDta[i].HrsWrk = MBString.Str_Num_Val(Fld[15]);
                LinDta[i].PceRte = MBString.Str_Num_Val(Fld[16]);
                LinDta[i].Pieces = MBString.Str_Num_Val(Fld[17]);
                LinDta[i].CmpCde = MBString.Str_Num_Val(Fld[18]);
                LinDta[i].dptmnt = MBString.Str_Num_Val(Fld[19]);
                LinDta[i].JobCst = MBString.Str_Num_Val(Fld[20]);
                LinDta[i].CmpSub = MBString.Str_Num_Val(Fld[21]);
                LinDta[i].BenSub = MBString.Str_Num_Val(Fld[22]);
                LinDta[i].NteTxt = Fld[23];
            }

            TtlLin = i;
            return;
        }

        /// <summary>
        /// Create the custom fields for Alabama exempt overtime calculations if they don't exist
        /// </summary>
        /// <param name="connection">Database Connection</param>
        /// <returns>True if successful, false if not</returns>
        public static bool CreateCustomFieldsForAlabamaExemptOvertime(Connection connection)
        {
            bool fieldManagerRefreshRequired = false;

            if (!MiddleMan.CustomFieldNameExistsNotDeleted(connection, "payr_u", "alexhr"))
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        // Hours column: precision 6 with 2 decimals, ranging from 0 to 999.99.
                        transaction.AddUDFColumn("dbo", "payrec", "payr_u", "alexhr", UDFDataType.Numeric, 0, 6, 2, null, 0, 999.99m);

                        Dictionary<string, string> wherePredicates = new Dictionary<string, string>();

                        wherePredicates.Add("tblnam", "payr_u");
                        wherePredicates.Add("fldnme", "alexhr");

                        // These values follow udfdefFields one for one, and both strings end with
                        // a tab.
                        string udfdefData = "N" + GlobalConstants.CrtTab +
                                                "6" + GlobalConstants.CrtTab +
                                                "2" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "999.99" + GlobalConstants.CrtTab +
                                                "payrec._idnum" + GlobalConstants.CrtTab +
                                                "Payroll Record Custom Fields" + GlobalConstants.CrtTab +
                                                "5" + GlobalConstants.CrtTab +
                                                "2" + GlobalConstants.CrtTab +
                                                "2" + GlobalConstants.CrtTab +
                                                "AlabamaExemptOvertimeHours" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab;

                        string udfdefFields = "fldtyp" + GlobalConstants.CrtTab +
                                              "fldlen" + GlobalConstants.CrtTab +
                                              "flddec" + GlobalConstants.CrtTab +
                                              "lowval" + GlobalConstants.CrtTab +
                                              "hghval" + GlobalConstants.CrtTab +
                                              "relfld" + GlobalConstants.CrtTab +
                                              "tbldsc" + GlobalConstants.CrtTab +
                                              "rptmn1" + GlobalConstants.CrtTab +
                                              "rptmn2" + GlobalConstants.CrtTab +
                                              "rptmn3" + GlobalConstants.CrtTab +
                                              "xmltag" + GlobalConstants.CrtTab +
                                              "qwklst" + GlobalConstants.CrtTab +
                                              "usredt" + GlobalConstants.CrtTab +
                                              "delfld" + GlobalConstants.CrtTab +
                                              "clcexp" + GlobalConstants.CrtTab;

                        string usrfldData = "Alabama Exempt Overtime Hours" + GlobalConstants.CrtTab +
                                            "Alabama overtime hours not subject to Alabama income tax withholding" + GlobalConstants.CrtTab +
                                            "1" + GlobalConstants.CrtTab;

                        string usrfldFields = "usrdsc" + GlobalConstants.CrtTab +
                                              "usrprm" + GlobalConstants.CrtTab +
                                              "lckedt" + GlobalConstants.CrtTab;

                        // The udfdef and usrfld rows are keyed by table name and field name.
                        MiddleMan.IsUpdatedRecord(transaction, "udfdef", udfdefFields, udfdefData, wherePredicates);
                        MiddleMan.IsUpdatedRecord(transaction, "usrfld", usrfldFields, usrfldData, wherePredicates);

                        transaction.Commit();
                    }                
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex);
                    return false;
                }
                fieldManagerRefreshRequired = true;
            }
            else
            {
                Dictionary<string, string> wherePredicates = new Dictionary<string, string>();
                wherePredicates.Add("tblnam", "payr_u");
                wherePredicates.Add("fldnme", "alexhr");
                string sqlStg = MiddleMan.GetField(connection, "udfdef", "fldtyp,flddec,hghval", wherePredicates);
                string fldType = MBString.Str_Nxt_Stx(ref sqlStg, GlobalConstants.CrtTab);
                int deci = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sqlStg, GlobalConstants.CrtTab));
                decimal high = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sqlStg, GlobalConstants.CrtTab));
                // An existing field is accepted if it is numeric, has 2 decimals, and has a high
                // value of at least 999.00.
                if (fldType != "N" || deci != 2 || high < 999.00m)
                {
                    Log.Error("Unable to compute payroll. A custom field named 'alexhr' exists but it does not have the required properties for Alabama exempt overtime hours.");
                    return false;
                }
            }

            if (!MiddleMan.CustomFieldNameExistsNotDeleted(connection, "payr_u", "alexwg"))
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        // Wages column: precision 8 with 2 decimals, up to 99999.99.
                        transaction.AddUDFColumn("dbo", "payrec", "payr_u", "alexwg", UDFDataType.Numeric, 0, 8, 2, null, 0, 99999.99m);

                        Dictionary<string, string> wherePredicates = new Dictionary<string, string>();

                        wherePredicates.Add("tblnam", "payr_u");
                        wherePredicates.Add("fldnme", "alexwg");

                        string udfdefData = "N" + GlobalConstants.CrtTab +
                                                "8" + GlobalConstants.CrtTab +
                                                "2" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "99999.99" + GlobalConstants.CrtTab +
                                                "payrec._idnum" + GlobalConstants.CrtTab +
                                                "Payroll Record Custom Fields" + GlobalConstants.CrtTab +
                                                "5" + GlobalConstants.CrtTab +
                                                "2" + GlobalConstants.CrtTab +
                                                "2" + GlobalConstants.CrtTab +
                                                "AlabamaExemptOvertimeWages" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab +
                                                "0" + GlobalConstants.CrtTab;

                        string udfdefFields = "fldtyp" + GlobalConstants.CrtTab +
                                              "fldlen" + GlobalConstants.CrtTab +
                                              "flddec" + GlobalConstants.CrtTab +
                                              "lowval" + GlobalConstants.CrtTab +
                                              "hghval" + GlobalConstants.CrtTab +
                                              "relfld" + GlobalConstants.CrtTab +
                                              "tbldsc" + GlobalConstants.CrtTab +
                                              "rptmn1" + GlobalConstants.CrtTab +
                                              "rptmn2" + GlobalConstants.CrtTab +
                                              "rptmn3" + GlobalConstants.CrtTab +
                                              "xmltag" + GlobalConstants.CrtTab +
                                              "qwklst" + GlobalConstants.CrtTab +
                                              "usredt" + GlobalConstants.CrtTab +
                                              "delfld" + GlobalConstants.CrtTab +
                                              "clcexp" + GlobalConstants.CrtTab;

                        string usrfldData = "Alabama Exempt Overtime Wages" + GlobalConstants.CrtTab +
                                            "Alabama overtime wages not subject to Alabama income tax withholding" + GlobalConstants.CrtTab +
                                            "1" + GlobalConstants.CrtTab;

                        string usrfldFields = "usrdsc" + GlobalConstants.CrtTab +
                                              "usrprm" + GlobalConstants.CrtTab +
                                              "lckedt" + GlobalConstants.CrtTab;

                        MiddleMan.IsUpdatedRecord(transaction, "udfdef", udfdefFields, udfdefData, wherePredicates);
                        MiddleMan.IsUpdatedRecord(transaction, "usrfld", usrfldFields, usrfldData, wherePredicates);

                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex);
                    return false;
                }
                fieldManagerRefreshRequired = true;
            }
            else
            {
                Dictionary<string, string> wherePredicates = new Dictionary<string, string>();
                wherePredicates.Add("tblnam", "payr_u");
                wherePredicates.Add("fldnme", "alexwg");
                string sqlStg = MiddleMan.GetField(connection, "udfdef", "fldtyp,flddec,hghval", wherePredicates);
                string fldType = MBString.Str_Nxt_Stx(ref sqlStg, GlobalConstants.CrtTab);
                int deci = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sqlStg, GlobalConstants.CrtTab));
                decimal high = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sqlStg, GlobalConstants.CrtTab));
                if (fldType != "N" || deci != 2 || high < 99999.00m)
                {
                    Log.Error("Unable to compute payroll. A custom field named 'alexwg' exists but it does not have the required properties for Alabama exempt overtime wages.");
                    return false;
                }
            }

            // The refresh runs only when a field was created, so that later reads see the new
            // columns.
            if (fieldManagerRefreshRequired)
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        // Runs a stored procedure that refreshes the cached column properties in
                        // the database. The in-process caches are then cleared and reloaded below.
                        DatabaseConnection.singleton.Database.ExecuteNonQuery(transaction, "EXEC [Common].[Refresh_LoadStaticColumnPropertiesCache_dbo]");
                        transaction.Commit();
                    }

                    /* Call ClearFieldLibraryCache to clear out the parts of Field Library Cache that are out of date.
                     * Call LoadStaticColumnProperties and LoadStaticFieldProperties to refresh the FieldLibrary Cache,
                     * and avoid problems that would result from using stale metadata.
                     */

                    MiddleMan.ClearFieldLibraryCache(true);
                    MiddleMan.LoadStaticColumnProperties(connection);
                    MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex);
                    return false;
                }
            }
            return true;
        }   

        public static void RepairDoubleExpensedPayrollPostings(Connection connection)
        {
            string payrollRecordFields = "lgrtrn.recnum,lgrtrn.status,lgrtrn.actprd,lgrtrn.postyr";
            string sql = "Select " + payrollRecordFields + " from lgrtrn, lgtnln, lgrtrn inner join lgtnln on lgrtrn.recnum = lgtnln.recnum where lgrtrn.srcnum = 16 and lgrtrn.trndte > #10/01/2024# and lgtnln.dscrpt = 'Adjustment ' and lgtnln.crdamt + lgtnln.dbtamt > 1.00";
            RowData records = MiddleMan.ReadData(connection, sql);
            List<string> recordsList = records.GetFieldData();
            string[] strData1 = new string[5];
            // The wait cursor is shown only when there are more than two candidates.
            if (recordsList.Count > 2)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            int successfulRepairs = 0;

            foreach (string rcd in recordsList)
            {
                strData1 = MBString.ConvertToStringArray(rcd);
                decimal recordNumberGeneralJournalTransactionHeader = MBString.Str_Num_Val(strData1[1]);
                int statusGeneralJournalTransactionHeader = (int)MBString.Str_Num_Val(strData1[2]);
                int periodGeneralJournalTransactionHeader = (int)MBString.Str_Num_Val(strData1[3]);
                int yearGeneralJournalTransactionHeader = (int)MBString.Str_Num_Val(strData1[4]);

                // Tuple items: 1 line number, 2 description, 3 ledger account, 4 subaccount, 5
                // debit, 6 credit.
                List<ValueTuple<int, string, decimal, decimal, decimal, decimal>> generalLedgerLines = new List<ValueTuple<int, string, decimal, decimal, decimal, decimal>>();
                string fields = "lgtnln.linnum,lgtnln.dscrpt,lgtnln.lgract,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt";
                string strGenrImp = "Select " + fields + " from lgtnln where lgtnln.recnum = " + recordNumberGeneralJournalTransactionHeader.ToString() + " order by lgtnln.linnum";
                RowData recordsGenrImp = MiddleMan.ReadData(connection, strGenrImp);
                List<string> strRecordsGenrImp = recordsGenrImp.GetFieldData();
                string[] strGenrImp1 = new string[7];
                foreach (string rcdGenrImp in strRecordsGenrImp)
                {
                    strGenrImp1 = MBString.ConvertToStringArray(rcdGenrImp);
                    int lineNumber = (int)MBString.Str_Num_Val(strGenrImp1[1]);
                    string descriptionLine = strGenrImp1[2];
                    decimal ledgerAccount = MBString.Str_Num_Val(strGenrImp1[3]);
                    decimal subaccount = MBString.Str_Num_Val(strGenrImp1[4]);
                    decimal debitAmount = MBString.Str_Num_Val(strGenrImp1[5]);
                    decimal creditAmount = MBString.Str_Num_Val(strGenrImp1[6]);
                    var tupleGeneratedLedgerLine = new ValueTuple<int, string, decimal, decimal, decimal, decimal>(lineNumber, descriptionLine, ledgerAccount, subaccount, debitAmount, creditAmount);
                    generalLedgerLines.Add(tupleGeneratedLedgerLine);
                }

                if (generalLedgerLines.Count > 0)
                {
                    // Find returns a default tuple, with zero amounts and a null description, when
                    // no line matches.
                    var payrollExpenseLine = generalLedgerLines.Find(x => x.Item1 == 1);
                    var payrollAdjustmentLine = generalLedgerLines.Find(x => x.Item2 == "Adjustment");
                    // Debit plus credit gives the size of the adjustment regardless of which side
                    // it is on.
                    decimal adjustmentAmount = payrollAdjustmentLine.Item5 + payrollAdjustmentLine.Item6;
                    decimal debitsMinusCredits = 0.0m;
                    int lastLineWithData = 0;

                    // Only repair transactions whose adjustment is larger than the payroll expense line.
                    if (payrollAdjustmentLine.Item5 + payrollAdjustmentLine.Item6 > payrollExpenseLine.Item5 + payrollExpenseLine.Item6)
                    {
                        // A locked period ends the whole run, including any transactions not yet
                        // visited.
                        if (PeriodHelper.Is_Period_Locked(connection, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader))
                        {
                            MBMessageBox.mbMsgBox("Unable to repair record " + recordNumberGeneralJournalTransactionHeader.ToString() + ". Repairing this record will result in accounting changes to period " + periodGeneralJournalTransactionHeader.ToString() +
                                " of " + yearGeneralJournalTransactionHeader.ToString() + ", but this period is locked.\n\nYou need to unlock the period and then return to this window and recall record " +
                                recordNumberGeneralJournalTransactionHeader.ToString() + ".");
                            return;
                        }

                        // Find the lines before the adjustment whose net amount makes up the double expensed part of the adjustment.
                        while (adjustmentAmount > 0.10m && lastLineWithData < payrollAdjustmentLine.Item1)
                        {
                            // Walks lines from 1, adding each line's debit minus credit, while
                            // more than 0.10 of the adjustment remains. A line that would
                            // overshoot by more than 0.10 is excluded, and the walk stops.
                            // Example: an adjustment of 500 with lines netting 300 and 200 leaves
                            // 0 after two lines.
                            lastLineWithData++;
                            var recordInQuestion = generalLedgerLines.Find(x => x.Item1 == lastLineWithData);
                            debitsMinusCredits += recordInQuestion.Item5 - recordInQuestion.Item6;
                            if (payrollAdjustmentLine.Item5 + payrollAdjustmentLine.Item6 - debitsMinusCredits > -0.10m)
                            {
                                adjustmentAmount = payrollAdjustmentLine.Item5 + payrollAdjustmentLine.Item6 - debitsMinusCredits;
                            }
                            else
                            {
                                lastLineWithData--;
                                break;
                            }
                        }

                        // The repair runs only when the walk stopped before reaching the
                        // adjustment line itself.
                        if (lastLineWithData < payrollAdjustmentLine.Item1)
                        {
                            try
                            {
                                using (Transaction transaction = connection.BeginTransaction())
                                {
                                    int howManyLinesDeleted = 0;
                                    // Delete the double expensed lines
                                    for (int i = 1; i <= lastLineWithData; i++)
                                    {
                                        if (MiddleMan.DeleteRecords(transaction, "Select recnum from lgtnln where recnum = " + recordNumberGeneralJournalTransactionHeader.ToString() +
                                            " and linnum = " + i.ToString()) == 1)
                                        {
                                            // When the header status is below 3, the account and
                                            // subaccount balances are changed by the line's credit
                                            // minus its debit.
                                            if (statusGeneralJournalTransactionHeader < 3)
                                            {
                                                var currentLedgerLine = generalLedgerLines.Find(x => x.Item1 == i);
                                                GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, currentLedgerLine.Item3, currentLedgerLine.Item6 - currentLedgerLine.Item5, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                if (currentLedgerLine.Item4 > 0)
                                                {
                                                    GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, currentLedgerLine.Item3, currentLedgerLine.Item4, currentLedgerLine.Item6 - currentLedgerLine.Item5, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                }

                                            }
                                            howManyLinesDeleted += 1;
                                        }
                                    }
                                    for (int i = lastLineWithData + 1; i < payrollAdjustmentLine.Item1; i++)
                                    {
                                        Dictionary<string, string> sqlWhereClause = new Dictionary<string, string>();
                                        sqlWhereClause.Add("recnum", recordNumberGeneralJournalTransactionHeader.ToString());
                                        sqlWhereClause.Add("linnum", i.ToString());
                                        MiddleMan.IsUpdatedField(transaction, "lgtnln", "linnum", (i - lastLineWithData).ToString(), sqlWhereClause, false);
                                    }
                                    // An adjustment reduced to exactly 0 is deleted and its amount
                                    // reversed in the balances. Otherwise it keeps the remaining
                                    // amount and gets a new line number.
                                    if (adjustmentAmount == 0)
                                    {
                                        if (MiddleMan.DeleteRecords(transaction, "Select recnum from lgtnln where recnum = " + recordNumberGeneralJournalTransactionHeader.ToString() + " and linnum = " + payrollAdjustmentLine.Item1.ToString()) == 1)
                                        {
                                            if (statusGeneralJournalTransactionHeader < 3)
                                            {
                                                if (payrollAdjustmentLine.Item6 != 0)
                                                {
                                                    GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item6, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    if (payrollAdjustmentLine.Item4 > 0)
                                                    {
                                                        GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item4, payrollAdjustmentLine.Item6, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    }

                                                }
                                                else
                                                {
                                                    GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item5 * -1, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    if (payrollAdjustmentLine.Item4 > 0)
                                                    {
                                                        GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item4, payrollAdjustmentLine.Item5 * -1, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    }
                                                }
                                            }
                                            howManyLinesDeleted += 1;
                                        }
                                    }
                                    else
                                    {
                                        Dictionary<string, string> sqlWhereClause = new Dictionary<string, string>();
                                        sqlWhereClause.Add("recnum", recordNumberGeneralJournalTransactionHeader.ToString());
                                        sqlWhereClause.Add("linnum", payrollAdjustmentLine.Item1.ToString());
                                        if (payrollAdjustmentLine.Item6 != 0)
                                        {
                                            // A credit-side adjustment gets the new credit, and
                                            // the balances change by the old credit less the new
                                            // amount.
                                            if (MiddleMan.IsUpdatedField(transaction, "lgtnln", "linnum\tcrdamt", (payrollAdjustmentLine.Item1 - howManyLinesDeleted).ToString() + GlobalConstants.CrtTab + adjustmentAmount.ToString(), sqlWhereClause, false))
                                            {
                                                if (statusGeneralJournalTransactionHeader < 3)
                                                {
                                                    GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item6 - adjustmentAmount, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    if (payrollAdjustmentLine.Item4 > 0)
                                                    {
                                                        GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item4, payrollAdjustmentLine.Item6 - adjustmentAmount, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A debit-side adjustment gets the new debit, and the
                                            // balances change by the new amount less the old
                                            // debit.
                                            if (MiddleMan.IsUpdatedField(transaction, "lgtnln", "linnum\tdbtamt", (payrollAdjustmentLine.Item1 - howManyLinesDeleted).ToString() + GlobalConstants.CrtTab + adjustmentAmount.ToString(), sqlWhereClause, false))
                                            {
                                                if (statusGeneralJournalTransactionHeader < 3)
                                                {
                                                    GL.Dbs_Lgr_Upd(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, adjustmentAmount - payrollAdjustmentLine.Item5, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    if (payrollAdjustmentLine.Item4 > 0)
                                                    {
                                                        GL.Dbs_Upd_Sub(transaction, LedgerProps.LgrDed, payrollAdjustmentLine.Item3, payrollAdjustmentLine.Item4, adjustmentAmount - payrollAdjustmentLine.Item5, periodGeneralJournalTransactionHeader, yearGeneralJournalTransactionHeader);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // reset the line numbers on all subsequent lgtnln records to the correct value after the deletions.
                                    for (int i = payrollAdjustmentLine.Item1 + 1; i <= generalLedgerLines.Count; i++)
                                    {
                                        Dictionary<string, string> sqlWhereClause = new Dictionary<string, string>();
                                        sqlWhereClause.Add("recnum", recordNumberGeneralJournalTransactionHeader.ToString());
                                        sqlWhereClause.Add("linnum", i.ToString());
                                        MiddleMan.IsUpdatedField(transaction, "lgtnln", "linnum", (i - howManyLinesDeleted).ToString(), sqlWhereClause, false);
                                    }
                                    transaction.Commit();
                                    // Counted only after a successful commit.
                                    successfulRepairs += 1;
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex);
                                ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                return;
                            }
                        }
                    }
                }
            }
            Cursor.Current = Cursors.Default;
            // Reports how many transactions were repaired.
            MBMessageBox.mbMsgBox(successfulRepairs.ToString() + " records corrected.");
        }
    }
}
