//------------------------------------------------------------------------------
/// This module contains the member functions for class UpdateSampleCompany.       *
/// UpdateSampleCompany - Performs date updates for the Sample Company feature.     *
//------------------------------------------------------------------------------

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mbCodeBase;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.DB
{
    /// <summary>
    /// Moves every date in a company's database tables into a chosen year. Its static dictionaries
    /// carry values from the table-by-table date pass into the follow-up passes for job cost,
    /// general ledger and schedules, so all state is static and is reset at the start of each run.
    /// </summary>
    public class UpdateSampleCompany
    {
        /// <summary>
        /// Maps a payroll record's lgrrec value (only when above zero) to its new check date;
        /// filled during the payrec pass and consumed by UpdateGLTranDate, which seeks lgrtrn by
        /// that key.
        /// </summary>
        private static Dictionary<decimal, string> _payrollLedgerRefCheckDate = new Dictionary<decimal, string>();
        /// <summary>
        /// Maps a payroll record's recnum to its new payprd date; consumed by
        /// UpdatelJobCostTranDate, which seeks jobcst through its payrec tag with this key.
        /// </summary>
        private static Dictionary<decimal, string> _payrollRecordEndingDate = new Dictionary<decimal, string>();
        /// <summary>
        /// Maps a schedl recnum to its strdte before the year shift, so UpdateScheduleDates can
        /// measure how many days the start moved. Only the first value seen for a recnum is kept.
        /// </summary>
        private static Dictionary<decimal, string> _scheduleExistingStartDate = new Dictionary<decimal, string>();
        /// <summary>
        /// Maps an lgrrec key to the adjusted actprd written into lgrtrn; filled by
        /// UpdateGLTranDate and read by UpdateJobCostPeriod, so those two must run in that order.
        /// </summary>
        private static Dictionary<decimal, string> _jobCostLedgerRefPeriod = new Dictionary<decimal, string>();

        /// <summary>
        /// Updates the date fields of the current company DB tables to the new year.
        /// </summary>
        public static void UpdateSampleCompanyDates(int newYear)
        {
            // Dbs_Cls_All is called both here and again at the end of the run; every later step
            // opens the tables it needs itself.
            CBFunctions.Dbs_Cls_All();
            // The dictionaries are static and outlive a call, so they are emptied first; otherwise
            // keys from an earlier run would stay, and the plain Add calls in
            // BuildUpdateCollections would meet keys that already exist.
            _payrollLedgerRefCheckDate.Clear();
            _payrollRecordEndingDate.Clear();
            _scheduleExistingStartDate.Clear();
            _jobCostLedgerRefPeriod.Clear();

            // get list of all database tables in company
            List<string> tableNames = GetTableNames();
            // First pass: each table that has at least one date field gets every eligible date
            // moved into newYear. This pass also fills the dictionaries that the follow-up steps
            // below depend on.
            foreach (string table in tableNames)
            {
                if (TableHasDateField(table))
                {
                    UpdateDateField(table, newYear); 
                }
            }
            // PAYREC and GLTRAN should be processed in this order, because we need the new GLTRAN.TRNDTE from PAYREC.CHKDTE
            UpdatelJobCostTranDate();
            // Must run before UpdateJobCostPeriod, because this step is what fills
            // _jobCostLedgerRefPeriod with the adjusted ledger periods.
            UpdateGLTranDate();
            // Runs after UpdatelJobCostTranDate, so for a jobcst record that is also found by its
            // lgrrec key, the period copied from the ledger replaces the period set in the earlier
            // step.
            UpdateJobCostPeriod();
            // Shifts schedule finish dates and the dates in related line and date records by the
            // same number of days as each schedule's start date moved in the first pass.
            UpdateScheduleDates();

            // Update the posting year of the transaction tables.
            UpdatePostingYear(newYear);
            // ACA: set CALYER (ACAEMP/ACAIND) to the new year.
            UpdateACACalendarYear(newYear);
            // Update Period Status POSTYR field
            // Update Balance Tables - match the POSTYR field from Period Status
            int priorYear = 0;
            // UpdatePeriodStatus reports the old posting year of the period-zero row through
            // priorYear. UpdateBalanceTables needs that value, so the order of these two calls
            // must stay as it is.
            UpdatePeriodStatus(newYear, out priorYear);
            UpdateBalanceTables(newYear, priorYear);

            // Runs again once all the passes have flushed and unlocked their tables.
            CBFunctions.Dbs_Cls_All();
        }

        /// <summary>
        /// This method checks to see if user is exclusive in Tortebex.
        /// </summary>
        /// <returns></returns>
        public static bool GotExclusiveAccess()
        {
            // Returns true only when the lock on the lckcmp table is obtained; otherwise returns
            // false.
            bool retValue = false;

            int rc = 0;

            // CdeDbs.lockAttempts is set to 2 before the lock attempt and changed to -1 only after
            // the lock succeeds; on failure it is left at 2.
            CBFunctions.Dbs_Cls_All();
            CBFunctions.CdeDbs.lockAttempts = (short)2;
            // The table path is the data path plus "lckcmp", lowercased as a whole. The opened
            // table is kept in the shared CBFunctions.LckCmp field, so the lock belongs to that
            // object after this method returns.
            CBFunctions.LckCmp = new Data4(CBFunctions.CdeDbs, (DataFunctions.GetDataPath() + "lckcmp").ToLower());

            // A return code of 0 means the file lock was obtained.
            rc = CBFunctions.LckCmp.lockFile();
            if (rc == 0)
            {
                retValue = true;
                CBFunctions.CdeDbs.lockAttempts = (short)-1;
                return retValue;
            }

            retValue = false;

            return retValue;
        }

        #region Begin private methods

        /// <summary>
        /// Gets the table names of the Tortebex company
        /// </summary>
        /// <returns></returns>
        private static List<string> GetTableNames()
        {
            // qryHndl and aNumTags are passed by ref to Dbs_Opn_Qry and come back filled in. The
            // later next and close calls rely on the handle.
            int rc = 0, aNumTags = 0;
            int qryHndl = 0;
            string qryFldNm = "TblNam";
            // Selects one TblNam per row whose FldNum is 0, in name order; qryFldNm is passed into
            // the query calls along with the buffer.
            string qryBuf = "Select " + qryFldNm + " From FldLib Where FldNum = 0 Order By TblNam";

            // The query runs against a copy of fldlib in the temp folder, not against the database
            // folder. The copy is deleted once the query is closed.
            UACManager.CopyFoxProTableToTempLocation(PathHelper.DatabaseFolder, "fldlib");

            string[] qryInfo = new string[2];
            string[] iHFileName = new string[2];
            int[] fieldInfo = new int[2];

            rc = CBFunctions.Dbs_Opn_Qry(0, PathHelper.TempFileFolder, qryBuf, qryInfo, ref qryFldNm, ref qryHndl, ref fieldInfo, ref iHFileName, ref aNumTags);

            List<string> tableNames = new List<string>();
            // In this query loop a nonzero rc means a row was returned; qryInfo[1] holds that
            // row's TblNam value.
            while (rc != 0)
            {
                switch (qryInfo[1].ToUpper())
                {
                    // MSCFLD is matched case-insensitively through ToUpper and is left out of the
                    // list. Every other name is added as it was returned.
                    case "MSCFLD":
                        break;
                    default:
                        tableNames.Add(qryInfo[1]);
                        break;
                }
                rc = CBFunctions.Dbs_Nxt_Qry(0, qryInfo, qryFldNm, qryHndl, fieldInfo, iHFileName);
            }
            rc = CBFunctions.Dbs_Cls_Qry(ref qryHndl, iHFileName);

            UACManager.DeleteFoxProTableFromTempLocation("fldlib");

            return tableNames;
        }

        /// <summary>
        /// Checks if tortebex table has a date field
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static bool TableHasDateField(string tableName)
        {
            bool retVal = false;

            Field4 fieldValue = null;
            // The table is opened from the data path and is not closed here.
            Data4 masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), tableName);
            // Field numbers are 1-based and run up to numFields(). The loop stops at the first
            // field whose type is 'D' in either case. A table with no fields returns false.
            for (short fieldNumber = 1; fieldNumber <= masterTable.numFields(); fieldNumber++)
            {
                fieldValue = new Field4(masterTable, fieldNumber);

                if (char.ToUpper(fieldValue.type()) == 'D')
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Changes date field value.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="newYear"></param>
        private static void UpdateDateField(string tableName, int newYear)
        {
            Field4 fieldValue = null;
            // The whole file is locked for the update and unlocked after the final flush at the
            // end.
            Data4 masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), tableName);
            int retVal = CBFunctions.d4lockFile(masterTable);

            bool deferUpdates = false;
            int[] theRecords = new int[0];

            // For dlypyr and calend, the first scan only collects record numbers, and the dates
            // are rewritten afterwards by moving to each saved record. Those records get no
            // payroll-start handling, no schedule capture, no dictionary entries and no quarter
            // update.
            switch (tableName)
            {
                case "dlypyr":
                case "calend":
                    deferUpdates = true;
                    break;
            }

            // top() and skip(1) return 0 while positioned on a record, so the scan ends at the
            // first nonzero code. Records whose deleted() is nonzero are passed over.
            retVal = masterTable.top();
            while (retVal == 0)
            {
                if (masterTable.deleted() == 0)
                {
                    if (deferUpdates == false)
                    {

                        bool bIsPayrollStartRecord = false;
                        if (tableName == "payrec")
                        {
                            // A payrec row with paytyp 6 is treated as a start-up record. For such
                            // a row AdvanceDate only shifts the year and never moves the date to
                            // match the old day of the week.
                            int payType = Convert.ToInt32(CBFunctions.Dbs_Fld_Val(0, masterTable, "paytyp", 0));
                            if (payType == 6)
                                bIsPayrollStartRecord = true;
                        }

                        for (short fieldNumber = 1; fieldNumber <= masterTable.numFields(); fieldNumber++)
                        {
                            fieldValue = new Field4(masterTable, fieldNumber);
                            if (char.ToUpper(fieldValue.type()) == 'D')
                            {
                                // add the new year to the date
                                string existingDate = fieldValue.str().Trim();
                                // Blank dates are trimmed to empty and skipped. Only 8-character
                                // raw values, laid out year-month-day, are converted.
                                if (existingDate.Length != 0 && existingDate.Length == 8)
                                {
                                    // Rearranges the raw value into month/day/year before it is
                                    // formatted; for example "20190315" becomes "03/15/2019". Only
                                    // a result that MbIsDate accepts is processed further.
                                    existingDate = MBDate.FormatDate(existingDate.Substring(4, 2) + "/" + existingDate.Substring(6, 2) + "/" + existingDate.Substring(0, Math.Min(existingDate.Length, 4)));
                                    if (MBDate.MbIsDate(existingDate))
                                    {
                                        // Keys such as "payrec.chkdte" are what SkipField,
                                        // FieldIsDayOfWeekSensitive and BuildUpdateCollections
                                        // switch on.
                                        string tableDotField = tableName.ToLower() + "." + fieldValue.name().ToLower();

                                        // The schedule start date is recorded before it is
                                        // overwritten below. UpdateScheduleDates later compares
                                        // this old value with the new one to get the day shift.
                                        if (tableDotField == "schedl.strdte")
                                        {
                                            GetExistingSchedulesStartDate(existingDate, masterTable);
                                        }

                                        // Skipped fields keep their old value in this pass. The
                                        // schedule fields among them are moved later by the day
                                        // shift worked out in UpdateScheduleDates.
                                        if (!SkipField(tableDotField))
                                        {
                                            string assignDate = AdvanceDate(bIsPayrollStartRecord, tableDotField, existingDate, newYear);
                                            // The date string from AdvanceDate is written into the
                                            // field. The dictionaries are then filled from the
                                            // same value, so the follow-up passes use exactly what
                                            // was stored.
                                            CBFunctions.Dbs_Asg_FdJ(masterTable, fieldNumber, assignDate);
                                            BuildUpdateCollections(tableDotField, assignDate, masterTable);

                                            // PAYREC.QTRNUM must match the check date because quarterly payroll taxes depend on the numeric value, not the label.
                                            if (tableDotField == "payrec.chkdte")
                                            {
                                                // Fix payroll record qtrnum
                                                FixPayrollQuarter(assignDate, masterTable);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Add these to an array to be processed at the end of updating dates.
                        Array.Resize(ref theRecords, theRecords.Length + 1);
                        // Only the record number is kept; the array grows by one element for each
                        // record.
                        theRecords[theRecords.Length - 1] = masterTable.recNo();
                    }
                }
                retVal = masterTable.skip(1);
            }

            if (deferUpdates)
            {
                for (int i = 0; i < theRecords.Length; i++)
                {
                    // A nonzero return from go() means the saved record could not be reached, and
                    // that record is skipped.
                    retVal = masterTable.go(theRecords[i]);
                    if (retVal == 0)
                    {
                        for (short fieldNumber = 1; fieldNumber <= masterTable.numFields(); fieldNumber++)
                        {
                            fieldValue = new Field4(masterTable, fieldNumber);
                            if (char.ToUpper(fieldValue.type()) == 'D')
                            {
                                // add the new year to the date
                                string existingDate = fieldValue.str().Trim();
                                if (existingDate.Length != 0 && existingDate.Length == 8)
                                {
                                    existingDate = MBDate.FormatDate(existingDate.Substring(4, 2) + "/" + existingDate.Substring(6, 2) + "/" + existingDate.Substring(0, Math.Min(existingDate.Length, 4)));
                                    if (MBDate.MbIsDate(existingDate))
                                    {
                                        string tableDotField = tableName.ToLower() + "." + fieldValue.name().ToLower();
                                        if (!SkipField(tableDotField))
                                        {
                                            // Deferred records always pass false, so day-of-week
                                            // matching still applies to them if a field is in the
                                            // sensitive list.
                                            string assignDate = AdvanceDate(false, tableDotField, existingDate, newYear);
                                            CBFunctions.Dbs_Asg_FdJ(masterTable, fieldNumber, assignDate);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Changes are flushed before the file lock is released.
            retVal = CBFunctions.Dbs_Flush(masterTable);
            retVal = CBFunctions.d4unlock(masterTable);
        }


        /// <summary>
        /// Gets the existing schedules start date.
        /// </summary>
        /// <param name="existingStartDate">The existing start date.</param>
        /// <param name="tblNbr">The TBL NBR.</param>
        private static void GetExistingSchedulesStartDate(string existingStartDate, Data4 tblNbr)
        {
            // The key is the record's recnum field value, not its physical record number.
            decimal recordNumber = MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, tblNbr, "recnum", 0));
            // If a recnum appears more than once, only the first start date seen is kept.
            if (!_scheduleExistingStartDate.ContainsKey(recordNumber))
            {
                _scheduleExistingStartDate.Add(recordNumber, existingStartDate);
            }
        }

        /// <summary>
        /// Advances the date to the new year.
        /// For day of week sensitive fields the day of the week of the existing date is kept:
        /// for an even newYear the date moves forward one day at a time until the day of the week matches,
        /// for an odd newYear it moves backwards. Except for the schedule start date, it does not leave the new year.
        /// </summary>
        /// <param name="isStartUpPayRecord">True for a start up payroll record.</param>
        /// <param name="tableDotField">The table DOT field.</param>
        /// <param name="existingDate">The existing date.</param>
        /// <param name="newYear">The new year.</param>
        /// <returns></returns>
        private static string AdvanceDate(bool isStartUpPayRecord, string tableDotField, string existingDate, int newYear)
        {
            // existingDate is in the month/day/year form built by UpdateDateField.
            DateTime sourceDate = MBDate.Parse(existingDate);
            int yearDifference = newYear - sourceDate.Year;
            // AddYears keeps the month and day. A 29 February source moved into a non-leap year
            // becomes 28 February.
            DateTime targetDate = sourceDate.AddYears(yearDifference);

            if (!isStartUpPayRecord)
            {
                // Is this field one whose date falls on a specific DOW?
                if (FieldIsDayOfWeekSensitive(tableDotField))  
                {
                    // Example: 15 Mar 2019 (Friday) with newYear 2020 first becomes 15 Mar 2020
                    // (Sunday). 2020 is even, so the loop steps forward through 16 to 19 March and
                    // stops on Friday 20 Mar 2020.
                    DayOfWeek dow = sourceDate.DayOfWeek;
                    // For an odd newYear the date steps backwards instead. At most six steps are
                    // needed, unless the year boundary stops the loop earlier.
                    while (targetDate.DayOfWeek != dow)
                    {
                        if (newYear % 2 == 0/*an even number*/)
                        {
                            if (tableDotField == "schedl.strdte")
                                targetDate = targetDate.AddDays(1);
                            else
                            {
                                // A step that would cross into newYear + 1 ends the loop, leaving
                                // the date on 31 December of newYear even if the weekday does not
                                // match. schedl.strdte has no such limit.
                                DateTime testDate = targetDate.AddDays(1);
                                if (testDate.Year > newYear)
                                    break;
                                targetDate = targetDate.AddDays(1);
                            }                               
                        }
                        else
                        {
                            if (tableDotField == "schedl.strdte")
                                targetDate = targetDate.AddDays(-1);
                            else
                            {
                                DateTime testDate = targetDate.AddDays(-1);
                                // In the same way, a step that would fall back into newYear - 1
                                // stops the loop on 1 January of newYear.
                                if (testDate.Year < newYear)
                                    break;
                                targetDate = targetDate.AddDays(-1);
                            }                               
                        }
                    }
                }
            }
            // DateTime.ToString() uses the current culture's default date and time format. This
            // string is what gets written to the field and stored in the dictionaries.
            return targetDate.ToString();
        }

        /// <summary>
        /// Return True if the field record is week dependent so it can be adjusted to correct day of week
        /// </summary>
        /// <param name="tableDotField"></param>
        /// <returns>flag to indicate this date value is week dependent</returns>
        private static bool FieldIsDayOfWeekSensitive(string tableDotField)
        {
            bool retValue = false;
            // The key is lowercased before it is compared, so mixed-case input matches too.
            // Exactly five fields keep their old day of the week.
            switch (tableDotField.ToLower())
            {
                case "payrec.strprd":
                case "payrec.payprd":
                case "payrec.chkdte":
                case "tmcdln.dtewrk":
                case "schedl.strdte":
                    retValue = true;
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// Skips the specified field.
        /// </summary>
        /// <param name="tableDotField"></param>
        /// <returns></returns>
        private static bool SkipField(string tableDotField)
        {
            bool retValue = false;
            // Birth and hire dates are never moved. The schedule finish date and all the schlin
            // and schdte dates are moved later by UpdateScheduleFields using a day shift, not a
            // year change.
            switch (tableDotField.ToLower())
            {
                case "employ.dtebth":
                case "employ.dtehre":
                case "schedl.findte":
                case "schdte.schdte":   //SCHDTE.SCHDTE
                case "schlin.fxddte":
                case "schlin.notbfr":
                case "schlin.notaft":
                case "schlin.strdte":
                case "schlin.findte":
                case "schlin.ltestr":
                case "schlin.ltefin":
                case "schlin.orgdur":
                case "schlin.orgstr":
                case "schlin.orgfin":
                    retValue = true;  
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// Fix payroll record QTRNUM so it matches the quarter of the check date.
        /// </summary>
        /// <param name="assignDate"></param>
        /// <param name="tblNbr"></param>
        private static void FixPayrollQuarter(string assignDate, Data4 tblNbr)
        {
            // The stored quarter is read as a number and compared with the quarter Dte_Dft_Qtr
            // derives from the new check date.
            int qtrnum = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, tblNbr, "qtrnum", 0));
            int testqtrnum = MBDate.Dte_Dft_Qtr(assignDate);
            // The field is rewritten only when the two quarters differ.
            if (qtrnum != testqtrnum)
            {
                Field4 f = new Field4(tblNbr, "qtrnum");
                CBFunctions.Dbs_Asg_FdJ(tblNbr, f.number(), testqtrnum.ToString());
            }
        }

        /// <summary>
        /// Builds the update collections used to update GL transaction date and Job Cost transaction date
        /// </summary>
        /// <param name="tableDotField"></param>
        /// <param name="assignDate"></param>
        /// <param name="tblNbr"></param>
        private static void BuildUpdateCollections(string tableDotField, string assignDate, Data4 tblNbr)
        {
            // Only two fields feed the follow-up passes: payprd, keyed by recnum, and chkdte,
            // keyed by lgrrec.
            switch (tableDotField.ToLower())
            {
                case "payrec.payprd":
                    decimal recordNumber = MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, tblNbr, "recnum", 0));
                    _payrollRecordEndingDate.Add(recordNumber, assignDate);
                    break;
                case "payrec.chkdte":
                    decimal payrollLedgerRef = MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, tblNbr, "lgrrec", 0));
                    // Check dates whose lgrrec is zero or less have no ledger record to update and
                    // are not added.
                    if (payrollLedgerRef > 0)
                    {
                        _payrollLedgerRefCheckDate.Add(payrollLedgerRef, assignDate);
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates the general ledger transactions date.
        /// </summary>
        private static void UpdateGLTranDate()
        {
            if (_payrollLedgerRefCheckDate.Count > 0)
            {
                // Runs only when at least one payroll check date was gathered. lgrtrn is searched
                // through its lgrrec tag.
                Data4 masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "lgrtrn");
                int retVal = CBFunctions.d4lockFile(masterTable);
                masterTable.select(new Tag4(masterTable, "lgrrec"));

                foreach (KeyValuePair<decimal, string> kvp in _payrollLedgerRefCheckDate)
                {
                    // The key is passed to seek() as its decimal string. Only the record the seek
                    // lands on is updated.
                    retVal = masterTable.seek(kvp.Key.ToString());
                    if (retVal == 0)
                    {
                        // The old transaction date is read before it is overwritten; the period is
                        // adjusted by comparing it with the new one.
                        string tranDate = CBFunctions.Dbs_Fld_Val(0, masterTable, "trndte", 0);
                        Field4 field = new Field4(masterTable, "trndte");
                        string value = kvp.Value.ToString();
                        if (field != null)
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), value);

                        int actualPeriod = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, masterTable, "actprd", 0));
                        DateTime fromDate = MBDate.Parse(tranDate);
                        DateTime toDate = MBDate.Parse(value);
                        // The period changes by one when only the month differs. For example,
                        // 03/31 moved to 04/02 turns actprd 3 into 4, and the reverse move lowers
                        // it by one. A gap of several months still changes it by only one.
                        if (toDate.Month > fromDate.Month)
                            actualPeriod++;
                        if (toDate.Month < fromDate.Month)
                            actualPeriod--;

                        field = new Field4(masterTable, "actprd");
                        if (field != null)
                        {
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), actualPeriod.ToString());
                            // The adjusted period is recorded for UpdateJobCostPeriod, and only
                            // the first period for each key is kept.
                            if (!_jobCostLedgerRefPeriod.ContainsKey(kvp.Key))
                            {
                                _jobCostLedgerRefPeriod.Add(kvp.Key, actualPeriod.ToString());
                            }
                        }
                    }
                }
                retVal = CBFunctions.Dbs_Flush(masterTable);
                retVal = CBFunctions.d4unlock(masterTable);
            }
        }
        /// <summary>
        /// Updates the job cost tran date.
        /// </summary>
        private static void UpdatelJobCostTranDate()
        {
            if (_payrollRecordEndingDate.Count > 0)
            {
                // jobcst is searched through its payrec tag, using the payroll record keys
                // gathered from the payprd dates.
                Data4 masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "jobcst");
                int retVal = CBFunctions.d4lockFile(masterTable);
                masterTable.select(new Tag4(masterTable, "payrec"));

                foreach (KeyValuePair<decimal, string> kvp in _payrollRecordEndingDate)
                {
                    retVal = masterTable.seek(kvp.Key.ToString());
                    if (retVal == 0)
                    {
                        string tranDate = CBFunctions.Dbs_Fld_Val(0, masterTable, "trndte", 0);
                        // Both the old date and the old period are read before any field is
                        // written; the same month-comparison rule as in UpdateGLTranDate then
                        // moves actprd by at most one.
                        int actualPeriod = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, masterTable, "actprd", 0));
                        Field4 field = new Field4(masterTable, "trndte");
                        string value = kvp.Value.ToString();
                        if (field != null)
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), value);

                        DateTime fromDate = MBDate.Parse(tranDate);
                        DateTime toDate = MBDate.Parse(value);
                        if (toDate.Month > fromDate.Month)
                            actualPeriod++;
                        if (toDate.Month < fromDate.Month)
                            actualPeriod--;

                        field = new Field4(masterTable, "actprd");
                        if (field != null)
                        {
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), actualPeriod.ToString());
                        }
                    }
                }
                retVal = CBFunctions.Dbs_Flush(masterTable);
                retVal = CBFunctions.d4unlock(masterTable);
            }
        }

        /// <summary>
        /// Copies each ledger period computed by UpdateGLTranDate onto the jobcst record found
        /// through the lgrrec tag. It does nothing when no periods were gathered.
        /// </summary>
        private static void UpdateJobCostPeriod()
        {
            if (_jobCostLedgerRefPeriod.Count > 0)
            {
                Data4 masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "jobcst");
                int retVal = CBFunctions.d4lockFile(masterTable);
                masterTable.select(new Tag4(masterTable, "lgrrec"));

                foreach (KeyValuePair<decimal, string> kvp in _jobCostLedgerRefPeriod)
                {
                    retVal = masterTable.seek(kvp.Key.ToString());
                    if (retVal == 0)
                    {
                        Field4 field = new Field4(masterTable, "actprd");
                        if (field != null)
                        {
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), kvp.Value.ToString());
                        }
                    }
                }
                retVal = CBFunctions.Dbs_Flush(masterTable);
                retVal = CBFunctions.d4unlock(masterTable);
            }
        }

        /// <summary>
        /// Uses the old start dates gathered in the first pass. For each schedule it computes how
        /// many days strdte moved, then moves the schedule's finish date and its line and date
        /// records by the same amount.
        /// </summary>
        private static void UpdateScheduleDates()
        {
            if (_scheduleExistingStartDate.Count > 0)
            {
                Data4 SCHEDL = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "schedl");
                int retVal = CBFunctions.d4lockFile(SCHEDL);
                // All three tables are locked and indexed on recnum before the loop. They are
                // flushed and unlocked only after every schedule has been handled.
                SCHEDL.select(new Tag4(SCHEDL, "recnum"));

                Data4 SCHLIN = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "schlin");
                CBFunctions.d4lockFile(SCHLIN);
                SCHLIN.select(new Tag4(SCHLIN, "recnum"));

                Data4 SCHDTE = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "schdte");
                CBFunctions.d4lockFile(SCHDTE);
                SCHDTE.select(new Tag4(SCHDTE, "recnum"));

                foreach (KeyValuePair<decimal, string> kvp in _scheduleExistingStartDate)
                {
                    decimal scheduleRecord = kvp.Key;
                    retVal = SCHEDL.seek(scheduleRecord.ToString());
                    if (retVal == 0)
                    {
                        DateTime savedDate = MBDate.Parse(kvp.Value);
                        // This is the new start date, already written in the first pass. Example:
                        // 03/15/2019 becomes 03/20/2020, a span of 371 days (366 for the leap-year
                        // move plus 5 for the weekday match).
                        DateTime newDate = MBDate.Parse(CBFunctions.Dbs_Fld_Val(0, SCHEDL, "strdte", 0));
                        TimeSpan span = newDate - savedDate;
                        int plusDays = span.Days;
                        UpdateScheduleFields(scheduleRecord, SCHEDL, SCHLIN, SCHDTE, plusDays);
                    }
                }
                retVal = CBFunctions.Dbs_Flush(SCHEDL);
                retVal = CBFunctions.d4unlock(SCHEDL);

                retVal = CBFunctions.Dbs_Flush(SCHLIN);
                retVal = CBFunctions.d4unlock(SCHLIN);

                retVal = CBFunctions.Dbs_Flush(SCHDTE);
                retVal = CBFunctions.d4unlock(SCHDTE);
            }
        }

        /// <summary>
        /// tblNbr is schedl, tblNbr2 is schlin and tblNbr3 is schdte, as passed from
        /// UpdateScheduleDates.
        /// </summary>
        private static void UpdateScheduleFields(decimal scheduleRecord, Data4 tblNbr, Data4 tblNbr2, Data4 tblNbr3, int addDays)
        {
            string tableDotField = null;
            string existingDate = null;

            // Shift the SCHEDL finish date by the same number of days as the start date
            tableDotField = "findte";
            existingDate = CBFunctions.Dbs_Fld_Val(0, tblNbr, tableDotField, 0);
            // Only a 10-character value that MbIsDate accepts (month/day/year) is moved. If the
            // finish date fails this test, the related schlin and schdte rows are not moved
            // either, because their loops sit inside this block.
            if (existingDate.Length == 10 && MBDate.MbIsDate(existingDate))
            {
                DateTime savedDate = MBDate.Parse(existingDate);
                Field4 f = new Field4(tblNbr, "findte");
                if (f != null)
                {
                    savedDate = savedDate.AddDays(addDays);
                    CBFunctions.Dbs_Asg_FdJ(tblNbr, f.number(), savedDate.ToString());
                }
              
                Relate4set relate = new Relate4set(tblNbr2);
                // Selects the related rows whose recnum equals the schedule's record key and that
                // are not deleted. The same query is then reused for schdte.
                string escapedQueryString = "recnum = " + scheduleRecord.ToString() + " .AND. .NOT. Deleted()";
                relate.querySet(escapedQueryString);

                // Start One-to-Many Loops for First Level Related Tables
                int retVal = relate.top();
                while (retVal == 0)
                {
                    // Update likely date fields in SCHLIN record candidates
                    UpdateScheduleLineTable(tblNbr2, "fxddte,notbfr,notaft,strdte,findte,ltestr,ltefin,orgdur,orgstr,orgfin", addDays);

                    retVal = relate.skip(1);
                }

                // Start One-to-Many Loops for First Level Related Tables
                relate = new Relate4set(tblNbr3);
                relate.querySet(escapedQueryString);

                retVal = relate.top();
                while (retVal == 0)
                {
                    // Update date field in SCHDTE record candidates
                    UpdateScheduleLineTable(tblNbr3, "schdte", addDays);

                    retVal = relate.skip(1);
                }
            }
        }

        private static void UpdateScheduleLineTable(Data4 schData4, string fieldNames, int addDays)
        {
            // Str_Nxt_Stx takes the next comma-separated name and shortens fieldNames through ref.
            // The loop ends once the list is used up.
            while (fieldNames.Length > 0)
            {
                string fieldName = MBString.Str_Nxt_Stx(ref fieldNames, ",");
                string existingDate = CBFunctions.Dbs_Fld_Val(0, schData4, fieldName, 0);
                // Fields that are blank or not a valid 10-character date keep their value. Every
                // field that passes is moved by the same addDays.
                if (existingDate.Length == 10 && MBDate.MbIsDate(existingDate))
                {
                    DateTime savedDate = MBDate.Parse(existingDate);
                    Field4 f = new Field4(schData4, fieldName);
                    if (f != null)
                    {
                        DateTime updatedDate = savedDate.AddDays(addDays);
                        CBFunctions.Dbs_Asg_FdJ(schData4, f.number(), updatedDate.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list of tables which contain a posting year field to be updated.
        /// </summary>
        /// <returns></returns>
        private static List<string> GetTablesWithPostingYear()
        {
            // The list holds thirteen tables. UpdatePostingYear checks five of them against actprd
            // and the rest against actper.
            List<string> retValue = new List<string>(new string[]{"acpinv", "acppmt", 
              "acrinv", "acrpmt", "eqpcst", "eqprvw",
              "invalc", "invhst", "jobcst", "lgrtrn",
              "prmchg", "srvinv", "srvpmt"});
            return retValue;
        }

        /// <summary>
        /// Check to see if the posting year has to be updated in a table.
        /// Requirement: Regardless of the "in use" value of the original company, the posting year date should conform to the new year.
        /// </summary>
        /// <param name="newYear"></param>
        private static void UpdatePostingYear(int newYear)
        {
            List<string> tableNames = GetTablesWithPostingYear();
            
            string fieldOne;
            Data4 masterTable;
            int retVal;
            Relate4set relate;
            string escapedQueryString;
            int actualPeriod;
            Field4 field;
            foreach (string tableName in tableNames)
            {
                // actper is the default period field; the five tables in the switch use actprd
                // instead.
                fieldOne = "actper";
                switch(tableName)
                {
                    case "eqpcst":
                    case "eqprvw":
                    case "invhst":
                    case "jobcst":
                    case "lgrtrn":
                        fieldOne = "actprd";
                        break;

                }

                masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), tableName);
                retVal = CBFunctions.d4lockFile(masterTable);

                masterTable.select(new Tag4(masterTable, "recnum"));
                relate = new Relate4set(masterTable);
                // Only non-deleted rows that already have a posting year above zero are changed.
                escapedQueryString = "postyr > 0 .AND. .NOT. Deleted()";
                relate.querySet(escapedQueryString);
                retVal = relate.top();
                while (retVal == 0)
                {
                    actualPeriod = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, masterTable, fieldOne , 0));
                    field = new Field4(masterTable, "postyr");
                    if (field != null)
                    {
                        // Rows in period 0 get the year before newYear, and all other periods get
                        // newYear. For example, with newYear 2020, period 0 gets 2019 and period 5
                        // gets 2020.
                        if (actualPeriod == 0)
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), (newYear - 1).ToString());
                        else
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), newYear.ToString());
                    }
                    retVal = relate.skip(1);
                }
                retVal = CBFunctions.Dbs_Flush(masterTable);
                retVal = CBFunctions.d4unlock(masterTable);
            }
        }

        /// <summary>
        /// Sets calyer to newYear on every non-deleted row with a recnum above zero in acaemp and
        /// acaind.
        /// </summary>
        private static void UpdateACACalendarYear(int newYear)
        {
            List<string> tables = new List<string>();
            tables.Add("acaemp");
            tables.Add("acaind");

            Data4 masterTable;
            int retVal;
            Relate4set relate;
            string escapedQueryString;
            Field4 field;
            foreach (string tableName in tables)
            {
                masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), tableName);
                retVal = CBFunctions.d4lockFile(masterTable);

                masterTable.select(new Tag4(masterTable, "recnum"));
                relate = new Relate4set(masterTable);
                escapedQueryString = "recnum > 0 .AND. .NOT. Deleted()";
                relate.querySet(escapedQueryString);
                retVal = relate.top();
                while (retVal == 0)
                {
                    field = new Field4(masterTable, "calyer");
                    if (field != null)
                    {
                        CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), newYear.ToString());
                    }
                    retVal = relate.skip(1);
                }
                retVal = CBFunctions.Dbs_Flush(masterTable);
                retVal = CBFunctions.d4unlock(masterTable);
            }
        }


        /// <summary>
        /// Uses the same period-0 rule as UpdatePostingYear. The old postyr of the period-0 row is
        /// returned through priorYear.
        /// </summary>
        private static void UpdatePeriodStatus(int newYear, out int priorYear)
        {
            // If no row has period 0, priorYear stays 0.
            priorYear = 0;
            Data4 masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), "prdsts");
            int retVal = CBFunctions.d4lockFile(masterTable);

            masterTable.select(new Tag4(masterTable, "actprd"));
            Relate4set relate = new Relate4set(masterTable);
            string escapedQueryString = ".NOT. Deleted()";
            relate.querySet(escapedQueryString);
            retVal = relate.top();
            while (retVal == 0)
            {
                int actualPeriod = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, masterTable, "actprd", 0));
                Field4 field = new Field4(masterTable, "postyr");
                if (field != null)
                {
                    if (actualPeriod == 0)
                    {
                        // The old value is read before it is overwritten. If several rows have
                        // period 0, the last one visited in actprd order wins.
                        priorYear = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, masterTable, "postyr", 0));
                        CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), (newYear - 1).ToString());
                    }
                    else
                        CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), newYear.ToString());
                }
                retVal = relate.skip(1);
            }
            retVal = CBFunctions.Dbs_Flush(masterTable);
            retVal = CBFunctions.d4unlock(masterTable);
        }


        /// <summary>
        /// Must run after UpdatePeriodStatus so that priorYear holds the period-0 posting year as
        /// it was before the update.
        /// </summary>
        private static void UpdateBalanceTables(int newYear, int priorYear)
        {

            List<string> tables = new List<string>();
            tables.Add("lgrbal");
            tables.Add("subbal");

            Data4 masterTable;
            int retVal;
            Relate4set relate;
            string escapedQueryString;
            Field4 field;
            foreach (string tableName in tables)
            {
                masterTable = CBFunctions.Dbs_Opn_Tbl(0, DataFunctions.GetDataPath(), tableName);
                retVal = CBFunctions.d4lockFile(masterTable);

                masterTable.select(new Tag4(masterTable, "recnum"));
                relate = new Relate4set(masterTable);
                escapedQueryString = ".NOT. Deleted()";
                relate.querySet(escapedQueryString);
                retVal = relate.top();
                while (retVal == 0)
                {
                    int postingYear = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, masterTable, "postyr", 0));
                    field = new Field4(masterTable, "postyr");
                    if (field != null)
                    {
                        // Rows matching the old period-0 year move to newYear - 1, and all others
                        // move to newYear. For example, with priorYear 2017 and newYear 2020, rows
                        // with 2017 become 2019 and rows with 2018 become 2020. If priorYear is 0,
                        // only rows whose postyr reads as 0 get newYear - 1.
                        if (postingYear == priorYear)
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), (newYear - 1).ToString());
                        else
                            CBFunctions.Dbs_Asg_FdJ(masterTable, field.number(), newYear.ToString());
                    }
                    retVal = relate.skip(1);
                }
                retVal = CBFunctions.Dbs_Flush(masterTable);
                retVal = CBFunctions.d4unlock(masterTable);
            }
        }

        #endregion End private methods
    }
}
