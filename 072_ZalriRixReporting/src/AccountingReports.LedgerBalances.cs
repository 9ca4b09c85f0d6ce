/*
 * Sums general-ledger balances and budgets for an account, or for a controlling account and
 * subaccount, over a span of posting periods and years, and reads period-status facts used by
 * reports. The account-level methods each open a query on lgrbal with Dbs_Opn_Qry, walk the rows
 * with Dbs_Nxt_Qry while it returns nonzero, then close it with Dbs_Cls_Qry. The subaccount
 * methods instead filter a List<LedgerSubBalance> that PopulateSubBalList loads from subbal for a
 * range of years, so that list must cover every year later asked about. For ending-balance spans
 * the SQL limits only the years, and the period bounds are applied per row in code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Holds only static members, so there is no per-instance state; the three public fields below
    /// are shared by every caller in the process.
    /// </summary>
    public class AccountingReports
    {
        #region public static members

        /// <summary>
        /// Static, so one controller and the two strings below are shared process-wide; they start
        /// as null and empty until some caller assigns them.
        /// </summary>
        static public ZalriRix.DrillDown.Controller mDrillDownController = null;
        static public string mDrillReportRPF = string.Empty;
        static public string mDrillSelectionCriteria = string.Empty;

        #endregion

        #region public static methods

        /// <summary>
        /// Overload for callers that need only the balance; the budget total is still summed, then
        /// dropped.
        /// </summary>
        public static decimal AccumulateAccountEndingBalance(decimal ledgerAccount,
            int period1, int period2, int year1, int year2)
        {
            decimal budget = 0;
            return AccumulateAccountEndingBalance(ledgerAccount, period1, period2, year1, year2, out budget);
        }

        /// <summary>
        /// Returns the summed balnce, and through budget the summed budget, for one account from
        /// period1 of year1 through period2 of year2. If year1 &gt; year2 the query matches nothing
        /// and both totals are 0.
        /// </summary>
        public static decimal AccumulateAccountEndingBalance(decimal ledgerAccount, 
            int period1, int period2, int year1, int year2, out decimal budget)
        {
            int rtnVal = 0;
            int lenBuf = 0;

            int fld = 0;
            string flds = string.Empty;
            string sqlClause = string.Empty;

            decimal totalBalance = 0;

            budget = 0;

            flds = "postyr,actprd,balnce,budget";
            sqlClause = "Select " + flds + " from lgrbal Where " +
                "lgract = " + ledgerAccount.ToString() +
                " And postyr >= " + year1.ToString() +
                " And postyr <= " + year2.ToString() +
                " And actprd > 0";

            // Fields arrive as text in select order starting at slot 1 (postyr 1, actprd 2, balnce
            // 3, budget 4), which is why the buffer has five slots.
            string[] bufArray = new string[5];
            string[] tblArray = new string[2];
            int[] hndArray = new int[2];

            rtnVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlClause, bufArray,
                ref flds, ref fld, ref hndArray, ref tblArray, ref lenBuf);

            // The open call has already filled the buffer with the first row, so each pass reads
            // before advancing; a zero return ends the loop.
            while (rtnVal != 0)
            {
                int period = (int)StringUtilities.MBString.Str_Num_Val(bufArray[2]);
                int year = (int)StringUtilities.MBString.Str_Num_Val(bufArray[1]);

                // Single-year span: keep periods period1 through period2 inclusive, e.g. 3 to 5
                // keeps 3, 4 and 5; if period1 > period2 nothing is added.
                if (year1 == year2)
                {
                    if ((period >= period1) && (period <= period2))
                    {
                        totalBalance += StringUtilities.MBString.Str_Num_Val(bufArray[3]);
                        budget += StringUtilities.MBString.Str_Num_Val(bufArray[4]);
                    }
                }
                else
                {
                    // Multi-year span: the first year adds periods from period1 on, the last year
                    // periods up to period2, and each year in between all periods. E.g. period 10
                    // of the first year to period 3 of the third year takes 10 onward, all of the
                    // second year, then 1 through 3.
                    if (year == year1)
                    {
                        if (period >= period1)
                        {
                            totalBalance += StringUtilities.MBString.Str_Num_Val(bufArray[3]);
                            budget += StringUtilities.MBString.Str_Num_Val(bufArray[4]);
                        }
                    }
                    else if (year == year2)
                    {
                        if (period <= period2)
                        {
                            totalBalance += StringUtilities.MBString.Str_Num_Val(bufArray[3]);
                            budget += StringUtilities.MBString.Str_Num_Val(bufArray[4]);
                        }
                    }
                    else
                    {
                        totalBalance += StringUtilities.MBString.Str_Num_Val(bufArray[3]);
                        budget += StringUtilities.MBString.Str_Num_Val(bufArray[4]);
                    }
                }

                rtnVal = CBFunctions.Dbs_Nxt_Qry(0, bufArray, flds, fld, hndArray, tblArray);
            }

            // Runs after the loop whether or not any row was found.
            rtnVal = CBFunctions.Dbs_Cls_Qry(ref fld, tblArray);

            return totalBalance;
        }

        /// <summary>
        /// Overload that discards the budget total.
        /// </summary>
        private static decimal AccumulateSubAccountEndingBalance(List<LedgerSubBalance> subBalList, decimal ledgerAccount,
            decimal subAccount, int period1, int period2, int year1, int year2)
        {
            decimal budget = 0;
            return AccumulateSubAccountEndingBalance(subBalList, ledgerAccount, subAccount, period1, period2, 
                year1, year2, out budget);
        }

        /// <summary>
        /// Subaccount form of AccumulateAccountEndingBalance that reads the preloaded subBalList
        /// instead of the database, so only rows PopulateSubBalList loaded can count. The year and
        /// period rules are the same.
        /// </summary>
        private static decimal AccumulateSubAccountEndingBalance(List<LedgerSubBalance> subBalList, decimal ledgerAccount,
            decimal subAccount, int period1, int period2, int year1, int year2, out decimal budget)
        {
            string flds = string.Empty;
            string sqlClause = string.Empty;

            decimal totalBalance = 0;

            budget = 0;

            // The deferred LINQ query runs once in the foreach. It narrows by account pair, year
            // range and positive period, and leaves the per-year period bounds to the loop.
            var isPriorYearActivityFromBalance = from balRecord in subBalList
                               where balRecord.LedgerControllingAccount == ledgerAccount &&
                               balRecord.LedgerSubaccount == subAccount &&
                               balRecord.Year >= year1 &&
                               balRecord.Year <= year2 &&
                               balRecord.Period > 0
                               select balRecord;

            foreach (LedgerSubBalance balRecord in isPriorYearActivityFromBalance)
            {
                int year = balRecord.Year;
                int period = balRecord.Period;

                if (year1 == year2)
                {
                    if (period >= period1)
                    {
                        if (period <= period2)
                        {
                            totalBalance += balRecord.Balance;
                            budget += balRecord.Budget;
                        }
                    }
                }
                else
                {
                    if (year == year1)
                    {
                        if (period >= period1)
                        {
                            totalBalance += balRecord.Balance;
                            budget += balRecord.Budget;
                        }
                    }
                    else if (year == year2)
                    {
                        if (period <= period2)
                        {
                            totalBalance += balRecord.Balance;
                            budget += balRecord.Budget;
                        }
                    }
                    else
                    {
                        totalBalance += balRecord.Balance;
                        budget += balRecord.Budget;
                    }
                }
            }

            return totalBalance;
        }

        /// <summary>
        /// Sums balnce for periods 1 through period1 - 1 of year1, the activity posted before the
        /// starting period in that year. For period1 = 4 that is periods 1, 2 and 3; period1 = 1
        /// gives 0.
        /// </summary>
        public static decimal AccumulateAccountBeginningBalance(decimal ledgerAccount, int period1, int year1)
        {
            int rtnVal = 0;
            int lenBuf = 0;

            int fld = 0;
            string flds = string.Empty;
            string sqlClause = string.Empty;

            decimal totalBalance = 0;

            flds = "balnce";
            sqlClause = "Select " + flds + " from lgrbal Where " +
                "lgract = " + ledgerAccount.ToString() +
                " And postyr = " + year1.ToString() +
                " And actprd > 0 And actprd < " + period1.ToString();

            // balnce lands in slot 1; slot 0 is not read.
            string[] bufArray = new string[2];
            string[] tblArray = new string[2];
            int[] hndArray = new int[2];

            rtnVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlClause, bufArray,
                ref flds, ref fld, ref hndArray, ref tblArray, ref lenBuf);

            while (rtnVal != 0)
            {
                totalBalance += StringUtilities.MBString.Str_Num_Val(bufArray[1]);

                rtnVal = CBFunctions.Dbs_Nxt_Qry(0, bufArray, flds, fld, hndArray, tblArray);
            }

            rtnVal = CBFunctions.Dbs_Cls_Qry(ref fld, tblArray);

            return totalBalance;
        }

        /// <summary>
        /// Sums balnce over every positive period of every year from firstAvailableYear through
        /// year1. SQL Between includes both ends, so year1 counts in full; if firstAvailableYear
        /// &gt; year1 the result is 0.
        /// </summary>
        public static decimal AccumulatePriorYearAccountBeginningBalance(decimal ledgerAccount, int firstAvailableYear, int year1)
        {
            int rtnVal = 0;
            int lenBuf = 0;

            int fld = 0;
            string flds = string.Empty;
            string sqlClause = string.Empty;

            decimal totalBalance = 0;

            flds = "balnce";
            sqlClause = "Select " + flds + " from lgrbal Where " +
                "lgract = " + ledgerAccount.ToString() +
                " And postyr Between " + firstAvailableYear.ToString() + " And " + year1.ToString() +
                " And actprd > 0";

            string[] bufArray = new string[2];
            string[] tblArray = new string[2];
            int[] hndArray = new int[2];

            rtnVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlClause, bufArray,
                ref flds, ref fld, ref hndArray, ref tblArray, ref lenBuf);

            while (rtnVal != 0)
            {
                totalBalance += StringUtilities.MBString.Str_Num_Val(bufArray[1]);

                rtnVal = CBFunctions.Dbs_Nxt_Qry(0, bufArray, flds, fld, hndArray, tblArray);
            }

            rtnVal = CBFunctions.Dbs_Cls_Qry(ref fld, tblArray);

            return totalBalance;
        }

        /// <summary>
        /// In-memory form of AccumulateAccountBeginningBalance for one subaccount, with the same
        /// period1 - 1 upper bound and 0 when nothing matches.
        /// </summary>
        private static decimal AccumulateSubAccountBeginningBalance(List<LedgerSubBalance> subBalList, decimal ledgerAccount,
            decimal subAccount, int period1, int year1)
        {
            string flds = string.Empty;
            string sqlClause = string.Empty;

            decimal totalBalance = 0;

            var isPriorBeginningActivityFromBalance = from balRecord in subBalList
                                                      where balRecord.LedgerControllingAccount == ledgerAccount &&
                                                      balRecord.LedgerSubaccount == subAccount &&
                                                      balRecord.Year == year1 &&
                                                      balRecord.Period > 0 &&
                                                      balRecord.Period < period1
                                                      select balRecord;

            foreach (LedgerSubBalance balRecord in isPriorBeginningActivityFromBalance)
            {
                totalBalance += balRecord.Balance;
            }

            return totalBalance;
        }

        /// <summary>
        /// Reads only the first row for the exact account, year and period, and returns 0 when
        /// there is none; any further matching rows are ignored.
        /// </summary>
        public static decimal GetAccountPeriodBalance(decimal ledgerAccount,
            int period, int year)
        {
            int rtnVal = 0;
            int lenBuf = 0;

            int fld = 0;
            string flds = string.Empty;
            string sqlClause = string.Empty;

            decimal totalBalance = 0;

            flds = "balnce";
            sqlClause = "Select " + flds + " from lgrbal Where " +
                "lgract = " + ledgerAccount.ToString() +
                " And postyr = " + year.ToString() +
                " And actprd = " + period.ToString();

            string[] bufArray = new string[2];
            string[] tblArray = new string[2];
            int[] hndArray = new int[2];

            rtnVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlClause, bufArray,
                ref flds, ref fld, ref hndArray, ref tblArray, ref lenBuf);

            if (rtnVal != 0)
            {
                totalBalance = StringUtilities.MBString.Str_Num_Val(bufArray[1]);
            }

            rtnVal = CBFunctions.Dbs_Cls_Qry(ref fld, tblArray);

            return totalBalance;
        }

        /// <summary>
        /// Takes the balance of the first matching list entry and stops; returns 0 when the list
        /// has no entry for that account, subaccount, year and period.
        /// </summary>
        private static decimal GetSubAccountPeriodBalance(List<LedgerSubBalance> subBalList, decimal ledgerAccount,
            decimal subAccount, int period, int year)
        {
            decimal totalBalance = 0;

            var isPriorYearActivityFromBalance = from balRecord in subBalList
                               where balRecord.LedgerControllingAccount == ledgerAccount &&
                               balRecord.LedgerSubaccount == subAccount &&
                               balRecord.Year == year &&
                               balRecord.Period == period
                               select balRecord;

            foreach (LedgerSubBalance balRecord in isPriorYearActivityFromBalance)
            {
                totalBalance = balRecord.Balance;
                break;
            }

            return totalBalance;
        }

        /// <summary>
        /// Takes the earliest positive period in prdsts, ordered by year then period. It formats it
        /// as period, three spaces, year, four spaces, then the calendar month and year in
        /// parentheses. Returns an empty string when no row exists.
        /// </summary>
        public static string GetOldestPeriodStatus()
        {
            int rtnVal = 0;
            int lenBuf = 0;

            int fld = 0;
            string flds = string.Empty;
            string sqlClause = string.Empty;
            string fldVal = string.Empty;

            sqlClause = "Select actprd,postyr from prdsts Where actprd > 0 order by prdsts.postyr,prdsts.actprd";

            string[] bufArray = new string[3];
            string[] tblArray = new string[2];
            int[] hndArray = new int[2];

            rtnVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlClause, bufArray,
                ref flds, ref fld, ref hndArray, ref tblArray, ref lenBuf);

            if (rtnVal != 0)
            {
                // Slot 1 holds actprd and slot 2 postyr; GetCalendarMonthAndYearForPeriod receives
                // the year first, then the period.
                fldVal = bufArray[1] + "   " + bufArray[2] + "    (" +
                    ReportUtilities.GetCalendarMonthAndYearForPeriod((int)StringUtilities.MBString.Str_Num_Val(bufArray[2]),
                    (int)StringUtilities.MBString.Str_Num_Val(bufArray[1])) + ")";
            }

            rtnVal = CBFunctions.Dbs_Cls_Qry(ref fld, tblArray);

            return fldVal;
        }

        /// <summary>
        /// Returns the lowest postyr with a positive period from a year-ordered prdsts query opened
        /// with the port flag set. Falls back to the current fiscal year when no year was read or
        /// it parsed as 0.
        /// </summary>
        private static int GetFirstAvailablePostingYear()
        {
            int retVal = 0;

            string flds = "postyr";
            string quePort = "Select " + flds + " from prdsts Where actprd > 0 Order By prdsts.postyr";

            string[] qBufArray = new string[2];
            int[] qHndArray = new int[2];
            string[] qTblArray = new string[2];

            int qFldNum = 0;
            int qLenBuf = 0;

            bool openedViaPort = true;
            int qRtnInt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), quePort, qBufArray,
                ref flds, ref qFldNum, ref qHndArray, ref qTblArray, ref qLenBuf, openedViaPort);

            // The year is read only when this open returns -1; any other value leaves retVal at 0
            // and triggers the fallback below.
            if (qRtnInt == -1)
            {
                retVal = (int)StringUtilities.MBString.Str_Num_Val(qBufArray[1]);
            }

            qRtnInt = CBFunctions.Dbs_Cls_Qry(ref qFldNum, qTblArray);

            if (retVal == 0)
            {
                retVal = (int)ReportUtilities.GetCurrentFiscalYear();
            }

            return retVal;
        }

        /// <summary>
        /// Loads into a new list every subbal row with a positive period for posting years
        /// startPostingYear through endPostingYear, for the subaccount helpers to filter.
        /// isDepartmentalReport limits rows to ledger accounts whose lgract.subact is 2. A
        /// non-empty subAccountWhereClause is appended with And after its column names are
        /// rewritten.
        /// </summary>
        private static List<LedgerSubBalance> PopulateSubBalList(string subAccountWhereClause, int startPostingYear, 
            int endPostingYear, bool isDepartmentalReport)
        {
            List<LedgerSubBalance> subBalList = new List<LedgerSubBalance>();

            int rtnVal = 0;
            int qHandle = 0;
            int qFldNum = 0;

            string flds = string.Empty;
            string sqlClause = string.Empty;

            flds = "subbal.recnum,subbal.ctract,subbal.subact,subbal.actprd,subbal.postyr,subbal.balnce,subbal.budget";

            sqlClause = "Select " + flds + " from subbal,lgract," +
                "subbal inner join lgract on subbal.ctract = lgract.recnum " +
                "Where subbal.postyr >= " + startPostingYear.ToString() +
                " And subbal.postyr <= " + endPostingYear.ToString() +
                " And subbal.actprd > 0";

            if (isDepartmentalReport)
            {
                sqlClause += " And lgract.subact = 2"; // dept accounting
            }

            if (subAccountWhereClause.Length > 0)
            {
                // References to dptmnt.recnum, lgrsub.recnum and lgrsub.ctract are replaced
                // everywhere in the clause with the matching subbal columns, so it applies to this
                // query. E.g. lgrsub.recnum = 12 becomes subbal.subact = 12.
                subAccountWhereClause = subAccountWhereClause.Replace("dptmnt.recnum", "subbal.subact");
                subAccountWhereClause = subAccountWhereClause.Replace("lgrsub.recnum", "subbal.subact");
                subAccountWhereClause = subAccountWhereClause.Replace("lgrsub.ctract", "subbal.ctract");

                sqlClause += " And " + subAccountWhereClause;
            }

            string[] qBufArray = new string[8];
            string[] qTblArray = new string[3];
            int[] qHndArray = new int[3];

            rtnVal = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlClause, qBufArray,
                ref flds, ref qHandle, ref qHndArray, ref qTblArray, ref qFldNum);

            while (rtnVal != 0)
            {
                // Pending window messages are processed between rows. If PrintingStopLight.IsRed
                // afterwards, the list built so far is returned and no more rows are read.
                System.Windows.Forms.Application.DoEvents();
                if (PrintingStopLight.IsRed) { return subBalList; }

                // Each value is parsed from its text slot, 1 through 7 in select order: recnum,
                // ctract, subact, actprd, postyr, balnce, budget.
                LedgerSubBalance subBal = new LedgerSubBalance(StringUtilities.MBString.Str_Num_Val(qBufArray[1]),
                    StringUtilities.MBString.Str_Num_Val(qBufArray[2]), StringUtilities.MBString.Str_Num_Val(qBufArray[3]),
                    (int)StringUtilities.MBString.Str_Num_Val(qBufArray[4]), (int)StringUtilities.MBString.Str_Num_Val(qBufArray[5]),
                    StringUtilities.MBString.Str_Num_Val(qBufArray[6]), StringUtilities.MBString.Str_Num_Val(qBufArray[7]));

                subBalList.Add(subBal);

                rtnVal = CBFunctions.Dbs_Nxt_Qry(0, qBufArray, flds, qHandle, qHndArray, qTblArray);
            }

            rtnVal = CBFunctions.Dbs_Cls_Qry(ref qHandle, qTblArray);

            return subBalList;
        }
        #endregion        

    }
}
