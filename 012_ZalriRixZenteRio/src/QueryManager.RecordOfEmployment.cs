/*
 * Builds an output file of CMP, EMP and ROE records for a list of employees, and also assembles
 * per-check ESI and ELI record strings from tax calcs. ROEDataManager writes the header and a CMP
 * record. For each employee it reads the first day worked, last ROE date and pay period type, then
 * calls RunROEForDatabase on the main connection and, when an archive database name is given,
 * again on the archive. Both passes add into the same hours, earnings, per-period dictionary and
 * semi-monthly start days through ref parameters. Each pass walks pay periods backward from the
 * final period end, summing regular wages derived from each check's gross and the adjustments
 * GetWageAdjustmentsForCheck reads against the list GetListOfAdjustmentCalcs builds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Writes one file: the header, one CMP record, then an EMP record and an ROE record per
        /// employee in list order, and finally closes it. An employee whose semi-monthly schedule
        /// can't be determined still gets an ROE record, built from whatever totals were gathered
        /// before that pass returned early.
        /// </summary>
        private void ROEDataManager(Connection connection, List<decimal> employees, string finalPayPeriodEnding,
            string payrollArchiveDatabaseName, out bool hasFailureToDetermineSemiMonthlyPaySchedule, out decimal employeeWithFailure)
        {
            // Defaults that stand when the employee list is empty and no pass runs.
            hasFailureToDetermineSemiMonthlyPaySchedule = false;
            employeeWithFailure = 0;

            //SEMI-MONTHLY PAY SCHEDULE VARIABLES
            //Used if semi-monthly schedule
            var periodStartForFirstHalfOfMonth = 0;
            var periodStartForSecondHalfOfMonth = 0;

            //PAY SCHEDULE VARIABLES
            //Used to hold number of periods required for each category of employee (weekly/biweekly/semimonth/monthly)
            var numberOfPeriodsToReport = 0;
            var numberOfPeriodsForTotalEarnings = 0;

            var assembler = new Assembler();

            // Build Application Header (CMP)
            var bratalinUniversalFile = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            // The header goes out before any record, and the CMP record below is written once
            // before all employee records.
            bratalinUniversalFile.WriteAufHeader(_VER, _DAT);
            var cmpMap = CreateCMPRecord(connection, 1);
            var recordString = assembler.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
            bratalinUniversalFile.WriteAufRecord(recordString);
            cmpMap = null;

            foreach (var employee in employees)
            {
                // Per-employee totals; both database passes add into them by ref before the ROE
                // record is built.
                decimal totalHours = 0;
                decimal totalEarnings = 0;
                var payPeriodEarnings = new Dictionary<int, decimal>();

                // Create EMP record
                var empMap = CreateEMPRecord(connection, employee);
                recordString = assembler.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
                bratalinUniversalFile.WriteAufRecord(recordString);
                empMap = null;

                // GetField returns the three columns tab-separated; Str_Nxt_Stx takes fields off
                // the front of query by ref, so after two calls only the pay period value is left
                // for Str_Num_Val.
                var query =
                    MiddleMan.GetField(connection, "employ", "fstwrk,lstroe,payprd", employee.ToString(), "recnum");
                var firstDayWorked = MBString.Str_Nxt_Stx(ref query, "\t");
                var lastROE = MBString.Str_Nxt_Stx(ref query, "\t");
                var payPeriodType = (int)MBString.Str_Num_Val(query);

                // Weekly, for example, reports up to 53 periods but takes total earnings from only
                // the first 27 pay records read. An unrecognised type gives zero for both, so no
                // pay records are read and the ROE record carries zero totals and an empty
                // dictionary.
                switch (payPeriodType)
                {
                    case (int)Employee.PayPeriod.WeeklyPeriod:
                        {
                            numberOfPeriodsToReport = 53;
                            numberOfPeriodsForTotalEarnings = 27;
                        }
                        break;
                    case (int)Employee.PayPeriod.BiWeeklyPeriod:
                        {
                            numberOfPeriodsToReport = 27;
                            numberOfPeriodsForTotalEarnings = 14;
                        }
                        break;
                    case (int)Employee.PayPeriod.SemiMonthlyPeriod:
                        {
                            numberOfPeriodsToReport = 25;
                            numberOfPeriodsForTotalEarnings = 13;
                        }
                        break;
                    case (int)Employee.PayPeriod.MonthlyPeriod:
                        {
                            numberOfPeriodsToReport = 13;
                            numberOfPeriodsForTotalEarnings = 7;
                        }
                        break;
                    default:  //Error
                        {
                            numberOfPeriodsToReport = 0;
                            numberOfPeriodsForTotalEarnings = 0;
                        }
                        break;
                }//switch payPeriodType

                // Main database pass first. Period 1 is the period ending on finalPayPeriodEnding
                // in both passes, so the archive pass below adds into the same numbered slots.
                RunROEForDatabase(connection, employee, numberOfPeriodsToReport, firstDayWorked, lastROE, finalPayPeriodEnding, payPeriodType, ref totalHours, ref numberOfPeriodsForTotalEarnings, ref totalEarnings, ref payPeriodEarnings, ref periodStartForFirstHalfOfMonth, ref periodStartForSecondHalfOfMonth, out hasFailureToDetermineSemiMonthlyPaySchedule, out employeeWithFailure);

                // An empty name skips the archive; the archive database and its connection are
                // disposed as soon as its pass ends.
                if (payrollArchiveDatabaseName.Length > 0)
                {
                    using (var databaseArchive = DatabaseConnection.singleton.Database.Server.GetDatabase(payrollArchiveDatabaseName))
                    {
                        using (var connectionArchive = databaseArchive.CreateConnection())
                        {
                            RunROEForDatabase(connectionArchive, employee, numberOfPeriodsToReport, firstDayWorked, lastROE, finalPayPeriodEnding, payPeriodType, ref totalHours, ref numberOfPeriodsForTotalEarnings, ref totalEarnings, ref payPeriodEarnings, ref periodStartForFirstHalfOfMonth, ref periodStartForSecondHalfOfMonth, out hasFailureToDetermineSemiMonthlyPaySchedule, out employeeWithFailure);
                        }
                    }
                }

                // Create ROE record
                var roeMap = CreateROERecord(connection, employee, payPeriodType, firstDayWorked, finalPayPeriodEnding, totalHours, totalEarnings, payPeriodEarnings);
                // The ROE record uses the combined totals of both passes and is written right
                // after the employee's EMP record.
                bratalinUniversalFile.WriteAufRecord(assembler.GenerateRecordFile(Assembler.eRecordType.ROE, roeMap));
                roeMap = null;
            }

            // Closed once after every employee has been written.
            bratalinUniversalFile.CloseAufFile();
            bratalinUniversalFile = null;
            assembler = null;
        }

        /// <summary>
        /// Walks up to numberOfPeriodsToReport pay periods backward from finalPayPeriodEnding on
        /// one connection. It adds each period's regular wages into payPeriodEarnings under its
        /// period number, with 1 the latest, sums hours into totalHours, and puts the first counted
        /// records' wages into totalEarnings. It returns early, with the failure flag and employee
        /// set, when a semi-monthly second-half start day can't be found.
        /// </summary>
        private void RunROEForDatabase(Connection connection, decimal employee, int numberOfPeriodsToReport,
            string firstDayWorked, string lastROE, string finalPayPeriodEnding, int payPeriodType, ref decimal totalHours,
            ref int numberOfPeriodsForTotalEarnings, ref decimal totalEarnings, ref Dictionary<int, decimal> payPeriodEarnings,
            ref int periodStartForFirstHalfOfMonth, ref int periodStartForSecondHalfOfMonth, out bool hasFailureToDetermineSemiMonthlyPaySchedule, out decimal employeeWithFailure)
        {
            hasFailureToDetermineSemiMonthlyPaySchedule = false;
            employeeWithFailure = 0;

            // The adjustment list is rebuilt on every pass before any check is read, since
            // GetWageAdjustmentsForCheck filters against _addAndDeductCalcs.
            GetPayrollCalcs(connection);
            _addAndDeductCalcs = GetListOfAdjustmentCalcs();

            // Zero when the pay period type was not recognised, in which case no dates are read
            // and nothing is added.
            if (numberOfPeriodsToReport > 0)
            {// Set first date and total periods to process
                // An unparsable date stays default(DateTime), the earliest possible value, so the
                // comparison below picks the other date; if both fail, only the period count
                // bounds the walk.
                DateTime dFirstWorkDay = default(DateTime);
                if (MBDate.MbIsDate(firstDayWorked))
                    dFirstWorkDay = MBDate.CreateNewDateTime(MBDate.GetYearValue(firstDayWorked),
                                MBDate.GetMonthValue(firstDayWorked), MBDate.GetDayValue(firstDayWorked));

                DateTime dLastROE = default(DateTime);
                if (MBDate.MbIsDate(lastROE))
                    dLastROE = MBDate.CreateNewDateTime(MBDate.GetYearValue(lastROE),
                                MBDate.GetMonthValue(lastROE), MBDate.GetDayValue(lastROE));

                DateTime dtPayPeriodEnd = default(DateTime);
                // dtPayPeriodEnd becomes the later of first day worked and last ROE date; the walk
                // stops once a period end reaches it.
                int dateCompare = DateTime.Compare(dFirstWorkDay, dLastROE);
                if (dateCompare < 0)
                    dtPayPeriodEnd = dLastROE;
                else
                    dtPayPeriodEnd = dFirstWorkDay;

                // dStartDate holds the end date of the period being processed; it starts at
                // finalPayPeriodEnding and moves back one period per iteration.
                var dStartDate = MBDate.CreateNewDateTime(MBDate.GetYearValue(finalPayPeriodEnding),
                    MBDate.GetMonthValue(finalPayPeriodEnding), MBDate.GetDayValue(finalPayPeriodEnding));       //Last processed

                DateTime dtPayPeriodStart = default(DateTime);
                var payPeriodDates = new string[2];
                // Finds the start date stored on a pay record ending exactly on the final period
                // end; only the first row returned is used.
                var query =
                    "Select strprd From payrec Where empnum = " +
                    employee +
                    " And (status = 2 or status = 3) And paytyp <> 5 And payprd = #" +
                    MBDate.FormatDate(dStartDate) + "#";
                var rowData = connection.ReadData(query);
                List<String> fieldData = rowData.GetFieldData();

                // Set pay period start date
                if (fieldData.Count > 0)
                {
                    // ConvertToStringArray places fields from index 1 upward, so [1] is strprd
                    // here.
                    payPeriodDates = MBString.ConvertToStringArray(fieldData[0]);
                    dtPayPeriodStart = MBDate.GetDateTime(payPeriodDates[1]);
                }

                // Start days are worked out only while the second-half start is unknown. A final
                // end day below 20 is taken as a first-half period, otherwise as a second-half
                // one.
                if (payPeriodType == (int)ZalriRix.DataAccess.Employee.PayPeriod.SemiMonthlyPeriod && periodStartForSecondHalfOfMonth == 0)
                {
                    //NOTE: Semi-monthly pay day has crossed over day of month boundaries (15 or <last day of month>)
                    if (dStartDate.Day < 20)
                    {
                        // The first half starts on the record's start day and the second half the
                        // day after the final end, e.g. final end the 10th with a record start of
                        // the 26th gives 26 and 11. With no record found, dtPayPeriodStart keeps
                        // default(DateTime), whose Day is 1.
                        periodStartForFirstHalfOfMonth = dtPayPeriodStart.Day;
                        periodStartForSecondHalfOfMonth = dStartDate.Day + 1;
                    }
                    else
                    {
                        // The first half starts on the 1st when the final end is the month's last
                        // day, else the day after it, and the second half takes the record's start
                        // day, e.g. end the 25th with a record start of the 11th gives 26 and 11.
                        if (dStartDate.Day == DateTime.DaysInMonth(dStartDate.Year, dStartDate.Month))
                            periodStartForFirstHalfOfMonth = 1;
                        else
                            periodStartForFirstHalfOfMonth = dStartDate.Day + 1;

                        periodStartForSecondHalfOfMonth = fieldData.Count > 0 ? dtPayPeriodStart.Day : 0;
                    }

                    // Reached at zero only in the second-half case with no pay record on the final
                    // date; the pass stops before reading any period, leaving totals from an
                    // earlier pass as they were.
                    if (periodStartForSecondHalfOfMonth == 0)
                    {
                        hasFailureToDetermineSemiMonthlyPaySchedule = true;
                        employeeWithFailure = employee;
                        return;
                    }
                }//if paytype is semi-monthly and first day of second period is 0

                // Each iteration derives the period start from dStartDate, reads the pay records
                // between start and end, then moves dStartDate to the day before the start.
                for (var period = 1; period <= numberOfPeriodsToReport; period++)
                {
                    // Stops once a period end is on or before the later of first day worked and
                    // last ROE, so no earlier period is reported.
                    if (dStartDate <= dtPayPeriodEnd)
                        break;

                    {//Get period dates
                        // Weekly example from the offset in the code comment: an end on the 14th
                        // with -6 gives a start on the 8th. Monthly periods start the day after
                        // the same date a month earlier: end Mar 31 gives Apr 1, then Mar 1; end
                        // Feb 28 gives Mar 1, then Feb 1.
                        if (payPeriodType == (int)Employee.PayPeriod.WeeklyPeriod ||
                            payPeriodType == (int)Employee.PayPeriod.BiWeeklyPeriod)
                            dtPayPeriodStart = dStartDate.AddDays(-7 * payPeriodType + 1);      //Weekly = -6, Bi-Weekly = -13
                        else if (payPeriodType == (int)Employee.PayPeriod.SemiMonthlyPeriod)
                        {//NOTE: Semi-monthly pay day has crossed over day of month boundaries (15 or <last day of month>)
                            // With starts 26 and 11, an end on the 10th equals 11 minus 1, so the
                            // start is the 26th of the same month; that is after the end, so it
                            // moves back to the 26th of the prior month. The next end, the 25th,
                            // gives a start on the 11th.
                            if (dStartDate.Day == (periodStartForSecondHalfOfMonth - 1))
                                dtPayPeriodStart = new DateTime(dStartDate.Year, dStartDate.Month, periodStartForFirstHalfOfMonth);
                            else
                                dtPayPeriodStart = new DateTime(dStartDate.Year, dStartDate.Month, periodStartForSecondHalfOfMonth);

                            if (dtPayPeriodStart > dStartDate)
                            {
                                dtPayPeriodStart = dtPayPeriodStart.AddMonths(-1);
                            }
                        }//else Semi-monthly
                        else
                            dtPayPeriodStart = dStartDate.AddDays(1).AddMonths(-1);
                    }//Get period dates

                    payPeriodDates = new string[4];
                    // Takes every pay record whose pay period date falls within the period, both
                    // ends inclusive, so several pay runs in one period all count.
                    query =
                        "Select recnum,ttlhrs,grspay From payrec Where empnum = " +
                        employee +
                        " And (status = 2 or status = 3) And paytyp <> 5 And payprd >= #" +
                        MBDate.FormatDate(dtPayPeriodStart) + "# and payprd <= #" + MBDate.FormatDate(dStartDate) + "#";
                    rowData = connection.ReadData(query);
                    fieldData = rowData.GetFieldData();

                    if (fieldData.Count > 0)
                    {
                        decimal totalPeriodEarnings = 0;

                        foreach (var field in fieldData)
                        {
                            payPeriodDates = MBString.ConvertToStringArray(field);
                            // For this three-field select, [1] is recnum, [2] is ttlhrs and [3] is
                            // grspay.
                            var recordNumber = (int) MBString.Str_Num_Val(payPeriodDates[1]);
                            var wageAdjustments = GetWageAdjustmentsForCheck(connection, recordNumber);

                            var checkGross = MBString.Str_Num_Val(payPeriodDates[3]);

                            // Every wage bucket starts at the check gross and
                            // CalculateCanadaWageAmounts adjusts them by ref from the check's
                            // adjustments; only regularWage is used here.
                            decimal stateGross = checkGross, regularWage = checkGross, overtimeWage = checkGross,
                                doubleTimeWage = checkGross, taxableFutaWage = 0;

                            CalculateCanadaWageAmounts(wageAdjustments, ref stateGross, ref regularWage, ref overtimeWage, ref doubleTimeWage,
                                ref taxableFutaWage);

                            totalPeriodEarnings += regularWage;

                            //WARNING:	Deviation from spec to sum hours across all pay runs in the pay period
                            totalHours += MBString.Str_Num_Val(payPeriodDates[2]);

                            // The countdown drops once per pay record, not per period, and is
                            // shared by ref, so the main database's latest records are counted
                            // before any from the archive.
                            if (numberOfPeriodsForTotalEarnings > 0)
                            {
                                totalEarnings += regularWage;
                                numberOfPeriodsForTotalEarnings--;
                            }//if numberOfPeriodsForTotalEarnings > 0
                        }//foreach fieldData

                        // The archive pass can reach a period number the main pass already filled,
                        // so the amount is added rather than replacing it.
                        if (!payPeriodEarnings.ContainsKey(period))
                        {
                            payPeriodEarnings.Add(period, totalPeriodEarnings);
                        }
                        else
                        {
                            payPeriodEarnings[period] += totalPeriodEarnings;
                        }
                    }
                    else
                    {
                        //for all periods that do not have a pay run within, we must put a zero in the period to get the correct number of periods
                        if (!payPeriodEarnings.ContainsKey(period))
                        {
                            // A period already stored by another pass keeps its earnings; only a
                            // missing slot gets zero.
                            payPeriodEarnings.Add(period, decimal.Zero);
                        }
                    }

                    // The next period ends the day before this one started.
                    dStartDate = dtPayPeriodStart.AddDays(-1);
                }//for each period
            }//if numberOfPeriodstoReport
        }//RunRoeForDatabase

        /// <summary>
        /// Builds a comma-wrapped list of calc numbers from AllAdds, AllDeducts and
        /// AddsExcludedFromEarnings, e.g. adds 12 and 40 with deduct 7 give ",12,40,7,". The outer
        /// commas let callers test Contains(",7,") without matching 17 or 70. If all three are
        /// empty the result is "", which makes GetWageAdjustmentsForCheck skip its first read.
        /// </summary>
        private string GetListOfAdjustmentCalcs()
        {
            var adjustmentCalcs = new StringBuilder();

            foreach (var add in AllAdds)
            {
                adjustmentCalcs.Append(",");
                adjustmentCalcs.Append(add.ToString());
            }

            foreach (int deduct in AllDeducts)
            {
                adjustmentCalcs.Append(",");
                adjustmentCalcs.Append(deduct.ToString());
            }

            foreach (var add in AddsExcludedFromEarnings)
            {
                adjustmentCalcs.Append(",");
                adjustmentCalcs.Append(add.ToString());
            }

            // The closing comma is added only when some number was written, so an empty list stays
            // "".
            if (adjustmentCalcs.Length > 0)
            {
                adjustmentCalcs.Append(",");
            }

            return adjustmentCalcs.ToString();
        }

        /// <summary>
        /// Returns calc number to amount for one pay record, taking tmcddd rows whose calc number
        /// appears in _addAndDeductCalcs and, in a second read of the same rows, in
        /// _nonReportableAdds. An empty list string skips its read; both empty give an empty
        /// dictionary.
        /// </summary>
        private Dictionary<int, decimal> GetWageAdjustmentsForCheck(Connection connection, int recordNumber)
        {
            var wageAdjustments = new Dictionary<int, decimal>();

            if (!string.IsNullOrEmpty(_addAndDeductCalcs))
            {
                const string calcFields = "clcnum,amount";

                var checkItemsQuery = "Select " + calcFields + " From tmcddd Where recnum = " + recordNumber;

                var checkItemsData = new[] { string.Empty, string.Empty, string.Empty };

                var checkItemsRowData = connection.ReadData(checkItemsQuery, true, true);

                var checkItemsFieldData = checkItemsRowData.GetFieldData();

                foreach (var checkItemsLine in checkItemsFieldData)
                {
                    checkItemsData = MBString.ConvertToStringArray(checkItemsLine);
                    
                    // The match compares the text of field [1] wrapped in commas, so it must be
                    // written exactly as in the list, e.g. "12" rather than "12.00".
                    if (_addAndDeductCalcs.Contains("," + checkItemsData[1] + ","))
                    {
                        // Dictionary.Add throws if one calc number is added twice, whether from
                        // repeated rows or from appearing in both lists.
                        wageAdjustments.Add((int)MBString.Str_Num_Val(checkItemsData[1]), MBString.Str_Num_Val(checkItemsData[2]));
                    }
                }
            }

            if (!string.IsNullOrEmpty(_nonReportableAdds))
            {
                const string calcFields = "clcnum,amount";

                var checkNonReportableAddsQuery = "Select " + calcFields + " From tmcddd Where recnum = " + recordNumber;

                var checkNonReportableAddsData = new[] { string.Empty, string.Empty, string.Empty };

                var checkNonReportableAddsRowData = connection.ReadData(checkNonReportableAddsQuery, true, true);

                var checkNonReportableAddsFieldData = checkNonReportableAddsRowData.GetFieldData();

                foreach (var checkNonReportableAddsLine in checkNonReportableAddsFieldData)
                {
                    checkNonReportableAddsData = MBString.ConvertToStringArray(checkNonReportableAddsLine);

                    // Same whole-number text match as the first read, against the second list.
                    if ((_nonReportableAdds).Contains("," + checkNonReportableAddsData[1] + ","))
                    {
                        wageAdjustments.Add((int)MBString.Str_Num_Val(checkNonReportableAddsData[1]), MBString.Str_Num_Val(checkNonReportableAddsData[2]));
                    }
                }
            }

            return wageAdjustments;
        }

        /// <summary>
        /// For each of the employee's calcs, looks up the calc and copies its check amount, 0 when
        /// the check has no item for it, into the out value matching its tax type; other tax types
        /// are ignored. When two calcs share a tax type, the later one in empCalcs wins, even with
        /// an amount of 0.
        /// </summary>
        private void GetFederalTaxAmountsForCheck(List<int> empCalcs, Dictionary<int, decimal> checkItems,
            out decimal socialWithheld, out decimal medicareWithheld, out decimal fedWithheld, out decimal socialEmployer,
            out decimal medicareEmployer, out decimal futaEmployer, out decimal eicPayment)
        {
            // Every out value starts at zero, so a tax type with no calc reports zero.
            socialWithheld = 0.00m;
            medicareWithheld = 0.00m;
            fedWithheld = 0.00m;
            socialEmployer = 0.00m;
            medicareEmployer = 0.00m;
            futaEmployer = 0.00m;
            eicPayment = 0.00m;
            decimal amount;

            foreach (var calc in empCalcs)
            {
                var foundCalc = FindCalcByRecordNumber(calc);
                if (checkItems.ContainsKey(calc))
                {
                    amount = checkItems[calc];
                }
                else
                {
                    amount = 0;
                }

                switch (foundCalc.TaxType)
                {
                    case (int)PCAMap.eTaxEmployerType.Social:
                        socialWithheld = amount;
                        break;
                    case (int)PCAMap.eTaxEmployerType.Medicare:
                        medicareWithheld = amount;
                        break;
                    case (int)PCAMap.eTaxEmployerType.SocialEmployer:
                        socialEmployer = amount;
                        break;
                    case (int)PCAMap.eTaxEmployerType.MedicareEmployer:
                        medicareEmployer = amount;
                        break;
                    case (int)PCAMap.eTaxEmployerType.Federal:
                        fedWithheld = amount;
                        break;
                    case (int)PCAMap.eTaxEmployerType.FutaEmployer:
                        futaEmployer = amount;
                        break;
                    case (int)PCAMap.eTaxEmployerType.AdvanceEarnedIncomeCredit:
                        eicPayment = amount;
                        break;
                }
            }
        }

        /// <summary>
        /// Appends ESI or ELI record strings for one check: one per kept calc with nonzero wages or
        /// amount, plus fixed-ID ESI records for HIRE Act wages and qualified overtime. The wage
        /// dictionaries are keyed by the calc's TaxState.
        /// </summary>
        private void CreateESIandELIRecordsForCheck(Connection connection, string payRecordID, bool isEligibleUnderHIREAct, 
            List<int> empCalcs, Dictionary<int, decimal> checkItems, 
            string checkDate, string payPeriodStart, string payPeriodEnd,
            decimal hoursWorked, decimal hoursPaid, decimal sickHours, int daysWorked, int daysPaid,
            string employeeResidentState, Dictionary<string, decimal> taxableStateWages, Dictionary<string, decimal> suiWages,
            Dictionary<string, decimal> taxableSuiWages, Dictionary<string, decimal> sdiWages, Dictionary<string, decimal> taxableSdiWages,
            Dictionary<string, decimal> pfmlWages, Dictionary<string, decimal> taxablePfmlWages, 
            decimal socialWage, decimal qualifiedOvertimeCompensation, ref List<string> ESIs, ref List<string> ELIs)
        {
            var assembler = new Assembler();
            // Holds ",a,b," of Bratalin tax types already given wages on this check; the first
            // calc of a type gets the wages, later ones of the same type keep zero wages and are
            // written only when their own amount is nonzero.
            var stateTaxesWrittenForCheck = ",";
            decimal amount;

            foreach (var empCalc in empCalcs)
            {
                var calc = FindCalcByRecordNumber(empCalc);

                // Skips tax types from the first non-None value through FutaEmployer in enum
                // order, plus SdiEmployer; these produce no record here.
                if ((calc.TaxType != (int)PCAMap.eTaxEmployerType.None 
                    && calc.TaxType <= (int)PCAMap.eTaxEmployerType.FutaEmployer)
                    || calc.TaxType == (int)PCAMap.eTaxEmployerType.SdiEmployer)
                    continue;

                var taxState = string.Empty;
                decimal stateGross = 0.00m, taxableStateGross = 0.00m;
                decimal reportedHours = 0;
                var reportedDays = 0;

                decimal categoryCode = 0;
                decimal daysOfService = 0;

                if (checkItems.ContainsKey(empCalc))
                {
                    amount = checkItems[empCalc];
                }
                else
                {
                    amount = 0;
                }

                // Bratalin tax types 3001 to 3499 get state "FE" and no wages, so they are written
                // only when their amount is nonzero.
                if (calc.BratalinTaxType > 3000 &&
                    calc.BratalinTaxType < 3500)
                {
                    taxState = "FE";
                }
                else
                //else if not federal tax
                {
                    taxState = calc.TaxState;

                    // A Bratalin tax type of 0 never receives wages.
                    if (calc.BratalinTaxType > 0 && !stateTaxesWrittenForCheck.Contains("," + calc.BratalinTaxType + ","))
                    {
                        stateTaxesWrittenForCheck = stateTaxesWrittenForCheck + calc.BratalinTaxType.ToString() + ",";

                        // Family leave calcs take gross and taxable wages from pfmlWages and
                        // taxablePfmlWages for the calc's state, when that state is present.
                        if (calc.TaxType == (int)PCAMap.eTaxEmployerType.FamilyLeaveEmployee ||
                            calc.TaxType == (int)PCAMap.eTaxEmployerType.FamilyLeaveEmployer)
                        {
                            if (pfmlWages.ContainsKey(calc.TaxState))
                            {
                                // For code 5880 the wages only go with a non-zero amount, and the
                                // calc is switched to an ELI record. This sets BratalinAufType on
                                // the shared calc, so the change carries over to later checks.
                                if (calc.BratalinTaxType == 5880)
                                {
                                    if (amount != 0)
                                    {
                                        stateGross = pfmlWages[calc.TaxState];
                                        taxableStateGross = pfmlWages[calc.TaxState];
                                    }
                                    calc.BratalinAufType = "ELI";
                                }
                                else
                                {
                                    stateGross = pfmlWages[calc.TaxState];
                                    taxableStateGross = taxablePfmlWages[calc.TaxState];
                                }

                                // Codes 5730 and 5731 also report hours paid.
                                if (calc.BratalinTaxType == 5730 ||
                                    calc.BratalinTaxType == 5731)
                                {
                                    reportedHours = hoursPaid;
                                }
                            }
                        }

                        // Gross stays 0 for state tax calcs; only taxable wages are filled. Code
                        // 5666 for an employee resident in "OR" sums taxable wages over every
                        // state; any other case takes the tax state's own entry.
                        if (calc.TaxType == (int)PCAMap.eTaxEmployerType.State 
                            && taxableStateWages.ContainsKey(calc.TaxState))
                        {
                            if (calc.BratalinTaxType == 5666)
                            {
                                if (employeeResidentState == "OR")
                                {
                                    foreach (var state in taxableStateWages.Values)
                                    {
                                        taxableStateGross += state;
                                    }
                                }
                                else
                                {
                                    taxableStateGross = taxableStateWages[calc.TaxState];
                                }
                            }
                            else
                            {
                                taxableStateGross = taxableStateWages[calc.TaxState];
                            }
                            // For AL, a numeric value read from custom field alexwg on the pay
                            // record goes into the ESI ExemptOTWages field, when that custom field
                            // exists.
                            if (taxState == "AL" 
                                && MiddleMan.CustomFieldNameExistsNotDeleted(connection, "payr_u", "alexwg"))
                            {
                                categoryCode = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payr_u", "alexwg",
                                    payRecordID, "_idnum"));
                            }
                        }

                        // SUI calcs report wages, hours and days paid, and a week count of
                        // floor((end minus start) / 7) plus 1, e.g. a 13-day span gives
                        // floor(1.86) + 1 = 2 and a 6-day span gives 1.
                        if (calc.TaxType == (int)PCAMap.eTaxEmployerType.Unemployment 
                            || calc.TaxType == (int)PCAMap.eTaxEmployerType.SuiEmployer)
                        {
                            if (suiWages.ContainsKey(calc.TaxState))
                            {
                                stateGross = suiWages[calc.TaxState];
                                taxableStateGross = taxableSuiWages[calc.TaxState];

                                reportedHours = hoursPaid;
                                reportedDays = daysPaid;
                                daysOfService = (int)Math.Floor((MBDate.Date2Num(payPeriodEnd) 
                                    - MBDate.Date2Num(payPeriodStart)) / 7.0) + 1;

                                // For WA, sick hours are taken out of the hours reported.
                                if (taxState == "WA")
                                {
                                    reportedHours = reportedHours - sickHours;
                                }
                            }
                        }
                        // SDI employee calcs use the SDI wage dictionaries for the state.
                        if (calc.TaxType == (int)PCAMap.eTaxEmployerType.SdiEmployee 
                            && sdiWages.ContainsKey(calc.TaxState))
                        {
                            stateGross = sdiWages[calc.TaxState];
                            taxableStateGross = taxableSdiWages[calc.TaxState];
                        }
                    }//if aaatrix tax type >0 and not already written for this check
                }//else not federal tax

                // A record is written only when gross, taxable wages or amount is nonzero;
                // BratalinAufType picks ELI or ESI, and code 5880 was switched to ELI above.
                if (stateGross != 0 || taxableStateGross != 0 || amount != 0)
                {
                    if (calc.BratalinAufType == "ELI")
                    {
                        var eliMap = new ELIMap();
                        eliMap.SetData(eELI.State, taxState);
                        eliMap.SetData(eELI.CheckDate, checkDate);
                        eliMap.SetData(eELI.PIM_ID, calc.RecNum.ToString());
                        eliMap.SetData(eELI.TotalWagesAndTips, FormatDecimalValue(stateGross));
                        eliMap.SetData(eELI.TaxableWagesAndTips, FormatDecimalValue(taxableStateGross));
                        eliMap.SetData(eELI.Amount, FormatDecimalValue(amount));
                        eliMap.SetData(eELI.Hours, FormatDecimalValue(reportedHours));
                        eliMap.SetData(eELI.Days, FormatDecimalValue(reportedDays));
                        eliMap.SetData(eELI.Weeks, FormatDecimalValue(daysOfService));
                        eliMap.SetData(eELI.PayPeriodStart, payPeriodStart);
                        eliMap.SetData(eELI.PayPeriodEnd, payPeriodEnd);

                        ELIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ELI, eliMap));
                        eliMap = null;
                    }
                    else
                    {
                        var esiMap = new ESIMap();
                        esiMap.SetData(eESI.State, taxState);
                        esiMap.SetData(eESI.CheckDate, checkDate);
                        esiMap.SetData(eESI.PIM_ID, calc.RecNum.ToString());
                        esiMap.SetData(eESI.TotalWagesAndTips, FormatDecimalValue(stateGross));
                        esiMap.SetData(eESI.TaxableWagesAndTips, FormatDecimalValue(taxableStateGross));
                        esiMap.SetData(eESI.Amount, FormatDecimalValue(amount));
                        esiMap.SetData(eESI.Hours, FormatDecimalValue(reportedHours));
                        esiMap.SetData(eESI.Days, FormatDecimalValue(reportedDays));
                        esiMap.SetData(eESI.Weeks, FormatDecimalValue(daysOfService));
                        esiMap.SetData(eESI.PayPeriodStart, payPeriodStart);
                        esiMap.SetData(eESI.PayPeriodEnd, payPeriodEnd);
                        // categoryCode is nonzero only for the AL custom field case.
                        esiMap.SetData(eESI.ExemptOTWages, FormatDecimalValue(categoryCode));

                        ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, esiMap));
                        esiMap = null;
                    }

                    // For code 5731 while isMissingBratalinTaxType5730 is set, a second ELI with
                    // ID 99991 and a zero amount repeats the same wages, hours, days and weeks.
                    if (calc.BratalinTaxType == 5731
                        && isMissingBratalinTaxType5730)
                    {
                        var eliMap = new ELIMap();
                        eliMap.SetData(eELI.State, taxState);
                        eliMap.SetData(eELI.CheckDate, checkDate);
                        eliMap.SetData(eELI.PIM_ID, "99991");
                        eliMap.SetData(eELI.TotalWagesAndTips, FormatDecimalValue(stateGross));
                        eliMap.SetData(eELI.TaxableWagesAndTips, FormatDecimalValue(taxableStateGross));
                        eliMap.SetData(eELI.Amount, "0.00");
                        eliMap.SetData(eELI.Hours, FormatDecimalValue(reportedHours));
                        eliMap.SetData(eELI.Days, FormatDecimalValue(reportedDays));
                        eliMap.SetData(eELI.Weeks, FormatDecimalValue(daysOfService));
                        eliMap.SetData(eELI.PayPeriodStart, payPeriodStart);
                        eliMap.SetData(eELI.PayPeriodEnd, payPeriodEnd);

                        ELIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ELI, eliMap));
                        eliMap = null;
                    }
                }//if grsWag,taxwag or tax withheld are non-zero
            }//for each empCalc

            // Both ends of the HIRE Act window are inclusive, and the bounds are compared with
            // Date2Num of the check date, so they must be in that same numeric form.
            var checkDateValue = MBDate.Date2Num(checkDate);
            //Write ESI-FE(99999) for HIRE ACT exempt wages
            if (isEligibleUnderHIREAct 
                && checkDateValue >= hireActExemptionStartDateNum 
                && checkDateValue <= hireActExemptionEndDateNum)
            {
                // Only state, check date, ID and amount are set; the other fields keep whatever
                // ESIMap starts with.
                var esiMap = new ESIMap();
                esiMap.SetData(eESI.State, "FE");
                esiMap.SetData(eESI.CheckDate, checkDate);
                esiMap.SetData(eESI.PIM_ID, "99999");
                esiMap.SetData(eESI.Amount, FormatDecimalValue(socialWage));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, esiMap));
                esiMap = null;
            }

            //Write ESI-FE(99998) for qualified overtime compensation
            if(qualifiedOvertimeCompensation != 0)
            {
                // Written for any nonzero overtime value, negative included, independent of the
                // calcs above.
                var esiMap = new ESIMap();
                esiMap.SetData(eESI.State, "FE");
                esiMap.SetData(eESI.CheckDate, checkDate);
                esiMap.SetData(eESI.PIM_ID, "99998");
                esiMap.SetData(eESI.Amount, FormatDecimalValue(qualifiedOvertimeCompensation));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, esiMap));
                esiMap = null;
            }

            assembler = null;
        } //CreateESIandELIRecordsForCheck
    }
}
