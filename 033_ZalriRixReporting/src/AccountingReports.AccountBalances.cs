/*
 * Reads general ledger balances and sums them over period and year ranges, either straight from
 * the lgrbal table for one account or from an in-memory list of subaccount balance records. The
 * subaccount methods never query the database. They filter the list that PopulateSubBalList builds
 * from subbal, so that list must cover the years later asked for, or those sums come out as 0.
 * Every balance query and filter skips rows whose period is 0. The ending-balance sums also return
 * a matching budget total through an out parameter. Helper queries on prdsts find the earliest
 * posting year and the earliest period row for display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    #region Class AccountingReports
    public partial class AccountingReports
    {
        #region Public Fields

        public static string mDrillReportRPF = String.Empty;
        public static string mDrillSelectionCriteria = String.Empty;

        #endregion

        #region AccumulateAccountEndingBalance

        /// <summary>
        /// Get the accumulated total (balnce) for a specifc account from 
        /// the Ledger Account Control file from period x to period y.
        /// </summary>
        public static decimal AccumulateAccountEndingBalance(Connection connection,
            decimal ledgerAccount, int period1, int period2, int year1, int year2)
        {
            decimal budget = 0;

            // Convenience overload: the budget total is still accumulated but discarded, so
            // callers wanting only the balance need not declare an out variable.
            return AccumulateAccountEndingBalance(connection,
                ledgerAccount, period1, period2, year1, year2, out budget);
        }

        /// <summary>
        /// Sums balnce and budget for one ledger account over a period span that may cross years.
        /// The SQL narrows rows by year only; the loop applies the period bounds, because period1
        /// limits only the first year and period2 only the last. Example: period1 = 10, period2 = 3
        /// and year2 = year1 + 2 takes periods 10 and up of year1, every period of the middle year,
        /// and periods 1 to 3 of year2. When year1 equals year2, both bounds apply to that single
        /// year. If year1 exceeds year2, no row matches and both totals are 0.
        /// </summary>
        public static decimal AccumulateAccountEndingBalance(Connection connection,
            decimal ledgerAccount, int period1, int period2, int year1, int year2, out decimal budget)
        {
            string stringValue = String.Empty;
            string columns = String.Empty;
            decimal dbBalnce = 0;
            string[] returnValues = new string[5];
            int actPeriod;
            int postYear;

            // An out parameter must be assigned on every path, including when the query returns no
            // rows.
            budget = 0;

            columns = "postyr,actprd,balnce,budget";
            stringValue = "Select " + columns + " from lgrbal Where lgract = " + ledgerAccount.ToString() +
                " And postyr >= " + year1.ToString() + " And postyr <= " + year2.ToString() + " And actprd > 0";

            RowData rowData = connection.ReadData(stringValue);
            List<string> dataRows = rowData.GetFieldData();
            foreach (string readValues in dataRows)
            {
                // The converted row holds the selected columns from index 1 in select order, so 1
                // is postyr, 2 actprd, 3 balnce and 4 budget.
                returnValues = readValues.ConvertToStringArray();

                actPeriod = (int)returnValues[2].Str_Num_Val();
                postYear = (int)returnValues[1].Str_Num_Val();

                if (year1 == year2)
                {
                    if (actPeriod >= period1 && actPeriod <= period2)
                    {
                        dbBalnce += returnValues[3].Str_Num_Val();
                        budget += returnValues[4].Str_Num_Val();
                    }
                }
                else if (postYear == year1)
                {
                    if (actPeriod >= period1)
                    {
                        dbBalnce += returnValues[3].Str_Num_Val();
                        budget += returnValues[4].Str_Num_Val();
                    }
                }
                else if (postYear == year2)
                {
                    if (actPeriod <= period2)
                    {
                        dbBalnce += returnValues[3].Str_Num_Val();
                        budget += returnValues[4].Str_Num_Val();
                    }
                }
                else
                {
                    // A year strictly between year1 and year2 counts in full, whatever its period.
                    dbBalnce += returnValues[3].Str_Num_Val();
                    budget += returnValues[4].Str_Num_Val();
                }

            }

            return dbBalnce;
        }

        private static decimal AccumulateSubAccountEndingBalance(List<LedgerSubaccountBalance> subBalList,
            decimal ledgerAccount, decimal subAccount, int period1, int period2, int year1, int year2)
        {
            decimal budget = 0;
            // Same overload pattern as the ledger version: the budget total is computed and
            // dropped.
            return AccumulateSubAccountEndingBalance(
                subBalList, ledgerAccount, subAccount, period1, period2, year1, year2, out budget);
        }

        /// <summary>
        /// Applies the same year and period rules as the ledger ending-balance method, but over
        /// records already loaded by PopulateSubBalList, matched on both controlling account and
        /// subaccount. The Where filter stands in for the SQL year filter, and the loop applies
        /// period1 to the first year and period2 to the last. Records for years the list was not
        /// loaded with are absent and add nothing.
        /// </summary>
        private static decimal AccumulateSubAccountEndingBalance(List<LedgerSubaccountBalance> subBalList,
            decimal ledgerAccount, decimal subAccount, int period1, int period2, int year1, int year2,
            out decimal budget)
        {
            string stringValue = String.Empty;
            string columns = String.Empty;
            decimal dbBalnce = 0;
            budget = 0;

            // Where is deferred, so the filter runs as the foreach walks the list, scanning the
            // whole list once per call.
            IEnumerable<LedgerSubaccountBalance> results = subBalList.Where(balRecord =>
                balRecord.LedgerControllingAccount == ledgerAccount && balRecord.LedgerSubaccount == subAccount &&
                balRecord.Year >= year1 && balRecord.Year <= year2 && balRecord.Period > 0);


            foreach (LedgerSubaccountBalance record in results)
            {
                int actPeriod = record.Period;
                int postYear = record.Year;

                if (year1 == year2)
                {
                    if (actPeriod >= period1 && actPeriod <= period2)
                    {
                        dbBalnce += record.Balance;
                        budget += record.Budget;
                    }
                }
                else if (postYear == year1)
                {
                    if (actPeriod >= period1)
                    {
                        dbBalnce += record.Balance;
                        budget += record.Budget;
                    }
                }
                else if (postYear == year2)
                {
                    if (actPeriod <= period2)
                    {
                        dbBalnce += record.Balance;
                        budget += record.Budget;
                    }
                }
                else
                {
                    dbBalnce += record.Balance;
                    budget += record.Budget;
                }

            }

            return dbBalnce;
        }

        #endregion

        #region AccumulateAccountBeginningBalance
        /// <summary>
        ///  Get the accumulated beginning balance (balnce) for a specifc account
        /// from the Ledger Account Control file from period x of year y.
        /// </summary>
        public static decimal AccumulateAccountBeginningBalance(Connection connection,
            decimal ledgerAccount, int period1, int year1)
        {
            // Sums balnce for the periods of year1 before period1. Example: period1 = 4 adds
            // periods 1, 2 and 3, while period1 = 1 matches nothing and returns 0. Rows from
            // earlier years are not included.
            string stringValue = String.Empty;
            string columns = String.Empty;
            decimal dbBalnce = 0;
            string[] returnValues = new string[2];

            columns = "balnce";
            stringValue = "Select " + columns + " from lgrbal Where lgract = " + ledgerAccount.ToString() +
                " And postyr = " + year1.ToString() + " And actprd > 0 And actprd < " + period1.ToString();

            RowData rowData = connection.ReadData(stringValue);
            List<string> dataRows = rowData.GetFieldData();
            foreach (string readValues in dataRows)
            {
                // Only balnce is selected, so it sits at index 1 of the converted row.
                returnValues = readValues.ConvertToStringArray();
                dbBalnce += returnValues[1].Str_Num_Val();
            }

            return dbBalnce;
        }

        public static decimal AccumulatePriorYearAccountBeginningBalance(
            Connection connection, decimal ledgerAccount, int firstAvailableYear, int year1)
        {
            // Sums balnce for every non-zero period of every year from firstAvailableYear through
            // year1. SQL Between includes both ends, so all periods of year1 itself are counted
            // too. If firstAvailableYear is greater than year1, nothing matches and 0 is returned.
            string stringValue = String.Empty;
            string columns = String.Empty;
            decimal dbBalnce = 0;
            string[] returnValues = new string[2];

            columns = "balnce";
            stringValue = "Select " + columns + " from lgrbal Where lgract = " + ledgerAccount.ToString() +
                " And postyr Between " + firstAvailableYear.ToString() + " And " + year1.ToString() + " And actprd > 0";

            RowData rowData = connection.ReadData(stringValue);
            List<string> dataRows = rowData.GetFieldData();
            foreach (string readValues in dataRows)
            {
                returnValues = readValues.ConvertToStringArray();
                dbBalnce += returnValues[1].Str_Num_Val();
            }

            return dbBalnce;

        }

        private static decimal AccumulateSubAccountBeginningBalance(List<LedgerSubaccountBalance> subBalList,
            decimal ledgerAccount, decimal subAccount, int period1, int year1)
        {
            // In-memory counterpart of AccumulateAccountBeginningBalance for one subaccount:
            // periods 1 through period1 - 1 of year1 from the preloaded list.
            decimal dbBalnce = 0;
            IEnumerable<LedgerSubaccountBalance> results = subBalList.Where(balRecord =>
                balRecord.LedgerControllingAccount == ledgerAccount && balRecord.LedgerSubaccount == subAccount &&
                balRecord.Year == year1 && balRecord.Period > 0 && balRecord.Period < period1);

            foreach (LedgerSubaccountBalance record in results)
            {
                dbBalnce += record.Balance;
            }

            return dbBalnce;

        }
        #endregion


        /// <summary>
        /// Get the balnce value for a specifc account from the Ledger Account Control
        /// file from period x of year y.
        /// </summary>
        public static decimal GetAccountPeriodBalance(Connection connection,
            decimal ledgerAccount, int period, int year)
        {
            // Returns balnce from the row for this account, year and period, or 0 when no row
            // exists. Only the first returned row is read.
            string stringValue = String.Empty;
            string columns = String.Empty;
            decimal dbBalnce = 0;
            string[] returnValues = new string[2];

            columns = "balnce";
            stringValue = "Select " + columns + " from lgrbal Where lgract = " + ledgerAccount.ToString() +
                " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            RowData rowData = connection.ReadData(stringValue);
            List<string> dataRows = rowData.GetFieldData();
            if(dataRows.Count > 0)
            {
                returnValues = dataRows[0].ConvertToStringArray();
                dbBalnce = returnValues[1].Str_Num_Val();
            }
            return dbBalnce;
        }

        private static decimal GetSubAccountPeriodBalance(List<LedgerSubaccountBalance> subBalList,
            decimal ledgerAccount, decimal subAccount, int period, int year)
        {
            // Same lookup against the preloaded subaccount list. The loop keeps the first match
            // and stops; with no match the result is 0.
            decimal dbBalnce = 0;

            IEnumerable<LedgerSubaccountBalance> results = subBalList.Where(balRecord =>
                balRecord.LedgerControllingAccount == ledgerAccount && balRecord.LedgerSubaccount == subAccount &&
                balRecord.Year == year && balRecord.Period == period);

            foreach (LedgerSubaccountBalance record in results)
            {
                dbBalnce = record.Balance;
                break;
            }

            return dbBalnce;
        }

        /// <summary>
        /// Get the oldest open period.
        /// </summary>
        public static string GetOldestPeriodStatus(Connection connection)
        {
            // Orders period rows by posting year, then by period, and keeps only the first, so the
            // result is the earliest row with a period above 0. The text reads as the period,
            // three spaces, the year, then in parentheses the calendar month and year that
            // GetCalendarMonthAndYearForPeriod derives from the year and period, passed in that
            // argument order. With no rows an empty string is returned.
            string stringValue = String.Empty;
            string columns = String.Empty;
            string resultDisplay = String.Empty;
            string[] returnValues = new string[3];

            stringValue = "Select actprd,postyr from prdsts Where actprd > 0 order by prdsts.postyr,prdsts.actprd";

            RowData rowData = connection.ReadData(stringValue);
            List<string> dataRows = rowData.GetFieldData();
            if (dataRows.Count > 0)
            {
                returnValues = dataRows[0].ConvertToStringArray();
                resultDisplay = returnValues[1] + "   " + returnValues[2] + "    (" +
                    ReportUtilities.GetCalendarMonthAndYearForPeriod((int)returnValues[2].Str_Num_Val(), (int)returnValues[1].Str_Num_Val()) + ")";
            }
            return resultDisplay;
        }


        private static int GetFirstAvailablePostingYear(Connection connection)
        {
            // Takes the lowest postyr among prdsts rows with a period above 0; because the query
            // is ordered, the first row holds the smallest year. When there are no rows, or the
            // year reads as 0, it falls back to the current fiscal year from ReportUtilities.
            int result = 0;

            string columns = "postyr";
            string stringValue = "Select " + columns + " from prdsts Where actprd > 0 Order By prdsts.postyr";
            string[] returnValues = new string[2];
            bool microsoftSql = true;

            RowData rowData = connection.ReadData(stringValue, microsoftSql, false);
            List<string> dataRows = rowData.GetFieldData();
            if (dataRows.Count > 0)
            {
                returnValues = dataRows[0].ConvertToStringArray();
                result = (int)returnValues[1].Str_Num_Val();
            }

            if (result == 0)
            {
                result = ReportUtilities.GetCurrentFiscalYear();
            }

            return result;
        }

        private static List<LedgerSubaccountBalance> PopulateSubBalList(
            Connection connection, string subAccountWhereClause, int startPostingYear, int endPostingYear,
            bool isDepartmentalReport)
        {
            // Loads subbal rows with a period above 0 in the posting-year range into
            // LedgerSubaccountBalance objects, which the subaccount balance methods then filter in
            // memory. A departmental report keeps only rows whose controlling lgract record has
            // subact = 2.
            List<LedgerSubaccountBalance> subBalList = new List<LedgerSubaccountBalance>();
            string stringValue = String.Empty;
            string columns = String.Empty;
            columns = "subbal.recnum,subbal.ctract,subbal.subact,subbal.actprd,subbal.postyr,subbal.balnce,subbal.budget";
            stringValue = "Select " + columns + " from subbal,lgract," +
                "subbal inner join lgract on subbal.ctract = lgract.recnum " +
                "Where subbal.postyr >= " + startPostingYear.ToString() +
                " And subbal.postyr <= " + endPostingYear.ToString() +
                " And subbal.actprd > 0";
            if (isDepartmentalReport)
            {
                stringValue += " And lgract.subact = 2";
            }

            if (subAccountWhereClause.Length > 0)
            {
                // A caller's where clause may be written against dptmnt or lgrsub columns. These
                // replacements point it at the matching subbal columns before it is appended. Both
                // recnum forms map to the subaccount column.
                subAccountWhereClause = subAccountWhereClause.Replace("dptmnt.recnum", "subbal.subact");
                subAccountWhereClause = subAccountWhereClause.Replace("lgrsub.recnum", "subbal.subact");
                subAccountWhereClause = subAccountWhereClause.Replace("lgrsub.ctract", "subbal.ctract");
                stringValue += " And " + subAccountWhereClause;
            }

            string[] returnValues = new string[8];
            RowData rowData = connection.ReadData(stringValue);
            List<string> dataRows = rowData.GetFieldData();
            foreach (string readValues in dataRows)
            {
                returnValues = readValues.ConvertToStringArray();
                // Processes pending window messages on each row so the application stays
                // responsive during a long load. If PrintingStopLight has turned red, the rows
                // gathered so far are returned and the rest are skipped.
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    return subBalList;
                }
                // The columns map by index: 1 recnum, 2 ctract, 3 subact, 4 actprd, 5 postyr, 6
                // balnce, 7 budget. Period and year are cast to int.
                LedgerSubaccountBalance obj = new LedgerSubaccountBalance(returnValues[1].Str_Num_Val(),
                    returnValues[2].Str_Num_Val(), returnValues[3].Str_Num_Val(), (int)returnValues[4].Str_Num_Val(),
                    (int)returnValues[5].Str_Num_Val(), returnValues[6].Str_Num_Val(), returnValues[7].Str_Num_Val());

                subBalList.Add(obj);
            }

            return subBalList;
        }
    }
    #endregion
}
