/*
 * Converts between fiscal years, numbered posting periods and calendar dates, and reads or writes
 * the prdsts rows that record which years and periods exist and whether each is open, locked or
 * hidden. Every date calculation starts from the fiscal year end cached as a string in
 * LedgerProps.FiscalYearEnd. Each method reloads that value from the lgrset fscyrd field whenever
 * the cached text is not ten characters long, so the first caller fills the cache for later ones.
 * Connection overloads open a transaction, delegate to the Transaction overload and commit. Period
 * 12 falls in the month of the fiscal year end, and period 1 falls eleven months earlier.
 */
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.BusinessLogic
{
    public class PeriodHelper
    {
        /// <summary>
        /// Custom pattern giving the abbreviated month name followed by the four-digit year.
        /// </summary>
        const string SHORT_MONTH_FORMAT = "MMM yyyy";
        /// <summary>
        /// Standard .NET year-month pattern, whose exact layout follows the current culture.
        /// </summary>
        const string LONG_MONTH_FORMAT = "y";

        #region Public Methods

        /// <summary>
        /// Wraps the Transaction overload in a no-op transaction so the fiscal year end can be read
        /// starting from a bare connection.
        /// </summary>
        public static int GetCurrentFiscalYear(Connection connection)
        {
            int fiscalYear = 0;
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                fiscalYear = GetCurrentFiscalYear(transaction);
                transaction.Commit();
            }
            return fiscalYear;
        }

        public static int GetCurrentFiscalYear(Transaction transaction)
        {
            // Get the Fiscal Year End Date, if we do not already have it, and determine FYE
            if (LedgerProps.FiscalYearEnd.Length != 10)
            {
                LedgerProps.FiscalYearEnd = MiddleMan.GetField(transaction, "lgrset", "fscyrd", "", "");
            }
            // The current fiscal year is the calendar year of the cached fiscal year end date, so
            // an end of 2016-06-30 gives 2016.
            return MBDate.GetYearValue(LedgerProps.FiscalYearEnd);
        }
        
        #region Periods

        public static string GetCalendarMonthAndYearForPeriod(Connection connection, int fiscalYear, int period, bool abbreviate)
        {
            string monthYear = string.Empty;
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                monthYear = GetCalendarMonthAndYearForPeriod(transaction, fiscalYear, period, abbreviate);
                transaction.Commit();
            }
            return monthYear;
        }

        /// <summary>
        /// A period of 0 or below returns the label Prior Year without reading the fiscal year end.
        /// </summary>
        public static string GetCalendarMonthAndYearForPeriod(Transaction transaction, int fiscalYear, int period, bool abbreviate)
        {
            string monthYear = string.Empty;
            if (period > 0)
            {
                //Get the Fiscal Year End Date, if we do not already have it.
                if (LedgerProps.FiscalYearEnd.Length != 10)
                {
                    LedgerProps.FiscalYearEnd = MiddleMan.GetField(transaction, "lgrset", "fscyrd", "", "");
                }

                DateTime fiscalYearEnd = MBDate.Parse(LedgerProps.FiscalYearEnd);
                // Moves the fiscal year end into the requested fiscal year while keeping its month
                // and day, so an end of 2015-06-30 with fiscalYear 2016 gives 2016-06-30.
                DateTime calendarYear = fiscalYearEnd.AddYears(fiscalYear - fiscalYearEnd.Year);

                // Counts back from the year end month. With 2016-06-30, period 12 stays June 2016
                // and period 1 is AddMonths(-11), which is July 2015. AddMonths clamps the day to
                // the target month, which does not change the month and year text.
                DateTime calendarPeriod = calendarYear.AddMonths(period - 12);

                if(abbreviate)
                    monthYear = calendarPeriod.ToString(SHORT_MONTH_FORMAT);//Jun 2015
                else
                    monthYear = calendarPeriod.ToString(LONG_MONTH_FORMAT);//June 2015
            }
            else
            {
                monthYear = "Prior Year";
            }

            return monthYear;
        }

        /// <summary>
        /// Unlike the no-op wrappers above, this overload opens a regular transaction with
        /// BeginTransaction.
        /// </summary>
        public static DateTime GetCalendarDateForPeriod(Connection connection, int fiscalYear, int period)
        {
            DateTime calendarDate;
            using (Transaction transaction = connection.BeginTransaction())
            {
                calendarDate = GetCalendarDateForPeriod(transaction, fiscalYear, period);
                transaction.Commit();
            }
            return calendarDate;
        }

        public static DateTime GetCalendarDateForPeriod(Transaction transaction, int fiscalYear, int period)
        {
            //Get the Fiscal Year End Date, if we do not already have it.
            if (LedgerProps.FiscalYearEnd.Length != 10)
            {
                LedgerProps.FiscalYearEnd = MiddleMan.GetField(transaction, "lgrset", "fscyrd", "", "");
            }
            DateTime fiscalYearEnd = MBDate.Parse(LedgerProps.FiscalYearEnd);
            DateTime calendarYear = fiscalYearEnd.AddYears(fiscalYear - fiscalYearEnd.Year);

            // A period of 0 or below returns the fiscal year end itself. Positive periods shift
            // back as in GetCalendarMonthAndYearForPeriod, and the day is clamped by AddMonths, so
            // an end of 2016-12-31 with period 2 gives AddMonths(-10), which is 2016-02-29.
            if (period > 0)
            {
                return calendarYear.AddMonths(period - 12);
            }
            else
            {
                return calendarYear;
            }
        }
        
        /// <summary>
        /// The fiscal year end date for the year, read through the open company's database.
        /// </summary>
        public static DateTime GetFiscalYearEndDateForYear(int year)
        {
            // Opens its own connection from the shared DatabaseConnection singleton, and the using
            // block disposes it even though the return happens inside it.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return GetFiscalYearEndDateForYear(connection, year);
            }
        }

        public static DateTime GetFiscalYearEndDateForYear(Connection connection, int year)
        {
            DateTime calendarYearEndDate;
            using (Transaction transaction = connection.BeginTransaction())
            {
                calendarYearEndDate = GetFiscalYearEndDateForYear(transaction, year);
                transaction.Commit();
            }
            return calendarYearEndDate;
        }

        public static DateTime GetFiscalYearEndDateForYear(Transaction transaction, int year)
        {
            //Get the Fiscal Year End Date, if we do not already have it.
            if (LedgerProps.FiscalYearEnd.Length != 10)
            {
                LedgerProps.FiscalYearEnd = MiddleMan.GetField(transaction, "lgrset", "fscyrd", "", "");
            }
            DateTime fiscalYearEnd = MBDate.Parse(LedgerProps.FiscalYearEnd);

            // A fiscal year that ends in February on day 28 or later always ends on the last day
            // of February. For example, year 2024 gives Feb 29, and 2023 and 2100 give Feb 28.
            if (fiscalYearEnd.Month == 2 && fiscalYearEnd.Day >= 28)
            {
                if (DateTime.IsLeapYear(year))
                {
                    return new DateTime(year, 2, 29);
                }
                else
                {
                    return new DateTime(year, 2, 28);
                }
            }
            else
            {
                // Any month and day other than a late-February end exists in every year, so this
                // constructor only receives valid dates. The stored year is replaced by the year
                // argument.
                return new DateTime(year, fiscalYearEnd.Month, fiscalYearEnd.Day);
            }
        }

        /// <summary>
        /// Returns the postyr of every prdsts row for period 1, plus the period 0 rows when
        /// includePeriodZeroYear is true, in ascending order. No DISTINCT is applied, so a year
        /// that has both a period 0 row and a period 1 row is listed twice.
        /// </summary>
        public static List<int> GetAvailableFiscalYears(Transaction transaction, bool includePeriodZeroYear)
        {
            string[] periodFields;
            const int NUM_FIELDS = 2;
            const int YEAR = 1;
            periodFields = new string[NUM_FIELDS];
            string sqlStatement = string.Empty;
            List<int> fiscalYears = new List<int>();


            if (includePeriodZeroYear)
            {
                // Get Fiscal Years with Active or Prior Year Periods (actprd = 0 or 1)
                sqlStatement = "Select postyr from prdsts where actprd = 1 or actprd = 0 order by postyr";
            }
            else
            {
                // Get Fiscal Years with Active Periods (actprd = 1)
                sqlStatement = "Select postyr from prdsts where actprd = 1 order by postyr";
            }

            RowData rowData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> dataArray = rowData.GetFieldData();
            foreach (string dataInfo in dataArray)
            {
                // Each row string is split by MBString.ConvertToStringArray. Element 1 holds the
                // postyr value, which is converted to a number and cast to int.
                periodFields = MBString.ConvertToStringArray(dataInfo);
                fiscalYears.Add((int)MBString.Str_Num_Val(periodFields[YEAR]));
            }

            return fiscalYears;
        }

        /// <summary>
        /// Runs the same query and parsing as the Transaction overload, but reads straight through
        /// the connection with MiddleMan_Extensions.ReadData instead of opening a transaction.
        /// </summary>
        public static List<int> GetAvailableFiscalYears(Connection connection, bool includePeriodZeroYear)
        {
            string[] periodFields;
            const int NUM_FIELDS = 2;
            const int YEAR = 1;
            periodFields = new string[NUM_FIELDS];
            string sqlStatement = string.Empty;
            List<int> fiscalYears = new List<int>();


            if (includePeriodZeroYear)
            {
                // Get Fiscal Years with Active or Prior Year Periods (actprd = 0 or 1)
                sqlStatement = "Select postyr from prdsts where actprd = 1 or actprd = 0 order by postyr";
            }
            else
            {
                // Get Fiscal Years with Active Periods (actprd = 1)
                sqlStatement = "Select postyr from prdsts where actprd = 1 order by postyr";
            }

            RowData rowData = MiddleMan_Extensions.ReadData(connection, sqlStatement);
            List<string> dataArray = rowData.GetFieldData();
            foreach (string dataInfo in dataArray)
            {
                periodFields = MBString.ConvertToStringArray(dataInfo);
                fiscalYears.Add((int)MBString.Str_Num_Val(periodFields[YEAR]));
            }

            return fiscalYears;
        }

        public static bool IsFiscalYearAvailable(Connection connection, int fiscalYear, bool includePeriodZeroYear)
        {
            List<int> postingYears = GetAvailableFiscalYears(connection, includePeriodZeroYear);

            // The full year list is re-read from prdsts on every call, then searched for
            // fiscalYear.
            return postingYears.Contains(fiscalYear);
        }

        /// <summary>
        /// Builds a PeriodStatus for each prdsts row whose actprd is 0 or more when
        /// includePeriodZero is set, and above 0 otherwise.
        /// </summary>
        public static List<PeriodStatus> GetPeriodStatuses(Connection connection, bool includePeriodZero)
        {
            string[] periodFields;
            string sqlStatement = string.Empty;

            PeriodStatus periodObj;
            List<PeriodStatus> periodStatuses = new List<PeriodStatus>();

            if (includePeriodZero)
            {
                sqlStatement = "Select postyr,actprd,status from prdsts where actprd >= 0";
            }
            else
            {
                // This query omits the status column, and rows without a fourth array element get
                // status 0 below.
                sqlStatement = "Select postyr,actprd from prdsts where actprd > 0";
            }

            RowData rowData = MiddleMan.ReadData(connection, sqlStatement);
            List<string> dataArray = rowData.GetFieldData();
            for (int dataCounter = 0; dataCounter < dataArray.Count; dataCounter++)
            {
                periodFields = MBString.ConvertToStringArray(dataArray[dataCounter]);
                // A four-element array carries postyr, actprd and status in elements 1 to 3, and
                // element 0 is not read.
                if (periodFields.Length == 4)
                {
                    periodObj = new PeriodStatus((int)MBString.Str_Num_Val(periodFields[1]), (int)MBString.Str_Num_Val(periodFields[2]), 
                        (int)MBString.Str_Num_Val(periodFields[3]));
                }
                else
                {
                    periodObj = new PeriodStatus((int)MBString.Str_Num_Val(periodFields[1]), (int)MBString.Str_Num_Val(periodFields[2]), 0);
                }

                periodStatuses.Add(periodObj);
            }

            if (periodStatuses.Count > 0)
            {
                // Neither query has an ORDER BY, so the list is sorted here by year and then by
                // period, for example (2016,1), then (2016,2), then (2017,1).
                periodStatuses = periodStatuses.OrderBy(x => x.Year).ThenBy(n => n.Period).ToList();
            }

            return periodStatuses;
        }

        /// <summary>
        /// Gets the Applicatiion level Posting Year Parameter
        /// </summary>
        /// <returns>Posting Year</returns>
        public static int GetHighestAvailablePostingYear(Connection connection)
        {
            int postingYear = 0;
            string strFields = "postyr";
            // Ascending order makes the last row read the highest year, which the loop keeps by
            // overwriting postingYear on each pass.
            string sqlStatement = "Select " + strFields + " from prdsts Order By prdsts.postyr";

            string[] periodFields = { "", "" };
            bool loadKeyFields = true;

            RowData rowData = MiddleMan_Extensions.ReadData(connection, sqlStatement, loadKeyFields, false);
            List<string> dataArray = rowData.GetFieldData();
            foreach (string dataInfo in dataArray)
            {
                periodFields = MBString.ConvertToStringArray(dataInfo);
                postingYear = (int)MBString.Str_Num_Val(periodFields[1]);
            }

            // When there are no prdsts rows, or the stored year converts to 0, the method falls
            // back to the current fiscal year taken from the cached fiscal year end.
            if (postingYear == 0)
            {
                postingYear = GetCurrentFiscalYear(connection);
            }

            return postingYear;
        }

        /// <summary>
        /// Boolean function that takes a period and a posting year and queries
        /// the period record (prdsts) and returns if it is locked or not.
        /// </summary>
        /// <param name="intPeriod">integer</param>
        /// <returns>boolean - True if record exists, 
        ///                    true if record is locked
        ///                    false if record does not exist, 
        ///                    false if record is not locked</returns>
        public static bool Is_Period_Locked(Connection connection, int intPeriod, int postingYear)
        {
            bool tempBool = false;
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                tempBool = Is_Period_Locked(transaction, intPeriod, postingYear);
                transaction.Commit();
            }
            return tempBool;
        }

        /// <summary>
        /// Boolean function that takes a period and a posting year and queries
        /// the period record (prdsts) and returns if it is locked or not.
        /// </summary>
        /// <param name="intPeriod">integer</param>
        /// <returns>boolean - True if record exists, 
        ///                    true if record is locked
        ///                    false if record does not exist, 
        ///                    false if record is not locked</returns>
        public static bool Is_Period_Locked(Transaction transaction, int intPeriod, int postingYear)
        {
            int intStatus = 0;
            string strFields = "status";
            // Reads the status of the single prdsts row keyed by postingYear and intPeriod, with
            // both integers written straight into the SQL text.
            string sqlStatement = "Select " + strFields + " from prdsts Where postyr = " + postingYear.ToString() + " And actprd = " + intPeriod.ToString();

            const int NUM_FIELDS = 2;
            string[] periodFields = new string[NUM_FIELDS];
            bool loadKeyFields = true;

            RowData rowData = MiddleMan.ReadData(transaction, sqlStatement, loadKeyFields);
            List<string> dataArray = rowData.GetFieldData();
            // A missing row leaves intStatus at 0, so a period with no row reports as not locked.
            if (dataArray.Count > 0)
            {
                //Get the query into an array.
                periodFields = MBString.ConvertToStringArray(dataArray[0]);
                //Get status and test.
                intStatus = (int)MBString.Str_Num_Val(periodFields[1]);
            }

            // Only status 1 counts as locked. Status 2, which GetPostingStatus maps to Hidden,
            // returns false.
            return intStatus == 1 ? true : false;
        }

        /// <summary>
        /// Maps a stored prdsts status to the enum: 1 is Locked, 2 is Hidden, and 0 or any other
        /// value is Open.
        /// </summary>
        public static PeriodPostingStatus GetPostingStatus(int status)
        {
            if (status == 1)
            {
                return PeriodPostingStatus.Locked;
            }
            else if (status == 2)
            {
                return PeriodPostingStatus.Hidden;
            }
            else
            {
                return PeriodPostingStatus.Open;
            }
        }

        /// <summary>
        /// Writes thirteen prdsts rows: period 0 under the previous fiscal year and periods 1 to 12
        /// under currentFiscalYear, each taking its status from periodStatuses keyed by period. For
        /// example, currentFiscalYear 2016 writes (2015,0) and then (2016,1) through (2016,12).
        /// </summary>
        public static void InitializePeriodStatusRecords(Transaction transaction, int currentFiscalYear, int currentPeriod, Dictionary<int, PeriodPostingStatus> periodStatuses)
        {
            // An empty dictionary is first filled with Open for keys 0 to 12. A non-empty
            // dictionary must already hold all thirteen keys, or the lookups below throw
            // KeyNotFoundException.
            if (periodStatuses != null && periodStatuses.Count == 0)
            {
                for (int currentMonth = 0; currentMonth < 13; currentMonth++)
                {
                    periodStatuses.Add(currentMonth, PeriodPostingStatus.Open);
                }
            }

            //Period Zero is not in the list, but needs to be added.
            List<RecordDataInfo> recordData = new List<RecordDataInfo>();
            recordData.Add(new RecordDataInfo("postyr", (currentFiscalYear - 1).ToString()));
            recordData.Add(new RecordDataInfo("actprd", "0"));
            // The enum is cast to int so the stored status is the same code that GetPostingStatus
            // decodes.
            recordData.Add(new RecordDataInfo("status", ((int)periodStatuses[0]).ToString()));
            string errorMessage = string.Empty;
            MiddleMan.AddNewParentRecord(transaction, "prdsts", recordData, out errorMessage);

            for (int currentMonth = 1; currentMonth < 13; currentMonth++)
            {
                // One list is cleared and refilled for each month, so each insert carries only its
                // own three fields.
                recordData.Clear();
                recordData.Add(new RecordDataInfo("postyr", currentFiscalYear.ToString()));
                recordData.Add(new RecordDataInfo("actprd", currentMonth.ToString()));
                recordData.Add(new RecordDataInfo("status", ((int)periodStatuses[currentMonth]).ToString()));
                errorMessage = string.Empty;
                MiddleMan.AddNewParentRecord(transaction, "prdsts", recordData, out errorMessage);
            }

            if (currentPeriod == 12)
            {
                //This would mean that the next month entered would be in the next fiscal year.  
                //Therefore we need to create the prdsts rows for the next fiscal year
                Ledger.SetupPeriodsAndBalanceRecordsForNewFiscalYear(transaction, currentFiscalYear + 1);
            }

        }

        /// <summary>
        /// Writes prdsts rows for periods 1 to 12 of newFiscalYear: period 1 gets status 0 and
        /// periods 2 to 12 get status 2. GetPostingStatus reads these as Open and Hidden, and
        /// Is_Period_Locked reports none of them as locked.
        /// </summary>
        public static void CreatePeriodsForNextYear(Transaction transaction, int newFiscalYear)
        {
            const byte OPEN = 0;
            const byte ADJUSTING_PERIODS_ONLY = 2;
            byte status = OPEN;

            for (int currentMonth = 1; currentMonth < 13; currentMonth++)
            {
                if (currentMonth == 1)
                {
                    status = OPEN;
                }
                else
                {
                    status = ADJUSTING_PERIODS_ONLY;
                }

                List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                recordData.Add(new RecordDataInfo("postyr", newFiscalYear.ToString()));
                recordData.Add(new RecordDataInfo("actprd", currentMonth.ToString()));
                recordData.Add(new RecordDataInfo("status", status.ToString()));
                string errorMessage = string.Empty;
                MiddleMan.AddNewParentRecord(transaction, "prdsts", recordData, out errorMessage);
            }
        }

        public static void GetPostingPeriodFromDate(Connection connection, string tranDate, out int postingPeriod, out int postingYear, bool checkPostingInCurrentBooks)
        {
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                GetPostingPeriodFromDate(transaction, tranDate, out postingPeriod, out postingYear, checkPostingInCurrentBooks);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Finds the fiscal period and year that a calendar date posts to. Both stay at -1 when the
        /// date is invalid, when it falls after the cached fiscal year end, or, with
        /// checkPostingInCurrentBooks, when it lands in a year with no period 1 row.
        /// </summary>
        public static void GetPostingPeriodFromDate(Transaction transaction, string tranDate, out int postingPeriod, out int postingYear, bool checkPostingInCurrentBooks)
        {
            postingPeriod = -1;
            postingYear = -1;
            if (MBDate.MbIsDate(tranDate))
            {
                DateTime transactionDate = MBDate.Parse(tranDate);
                //Get the Fiscal Year End Date, if we do not already have it.
                if (LedgerProps.FiscalYearEnd.Length != 10)
                {
                    LedgerProps.FiscalYearEnd = MiddleMan.GetField(transaction, "lgrset", "fscyrd", "", "");
                }
                DateTime fiscalYearEnd = MBDate.Parse(LedgerProps.FiscalYearEnd);
                if (transactionDate <= fiscalYearEnd)
                {
                    // Shifting the date forward by the months left after the year end month lines
                    // the fiscal year up with the calendar year. For an end of 2016-06-30 the
                    // shift is 6, so 2015-09-15 becomes 2016-03-15, which is period 3 of 2016 and
                    // maps back to Sep 2015.
                    int adjustmentMonth = 12 - fiscalYearEnd.Month;
                    DateTime postingDate = transactionDate.AddMonths(adjustmentMonth);
                    if (checkPostingInCurrentBooks)
                    {
                        // Only years returned by GetAvailableFiscalYears without period 0 rows are
                        // accepted, and any other year leaves the -1 defaults in place.
                        List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(transaction, false);
                        if (fiscalYears.Contains(postingDate.Year))
                        {
                            postingPeriod = postingDate.Month;
                            postingYear = postingDate.Year;
                            return;
                        }
                    }
                    else
                    {
                        postingPeriod = postingDate.Month;
                        postingYear = postingDate.Year;
                        return;
                    }
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// These integer values are the codes stored in prdsts.status, written by
        /// InitializePeriodStatusRecords and decoded by GetPostingStatus.
        /// </summary>
        public enum PeriodPostingStatus : int
        {
            Open = 0,
            Locked = 1,
            Hidden = 2
        }
    }
}
