/*
 * Builds the daily payroll recap grids. It reads daily payroll rows grouped one of four ways,
 * chosen by Srt: by employee, job, repaired equipment or operated equipment. It totals them and
 * leaves the tab- and carriage-return-delimited grid text, title and column format in
 * GlobalConstants before asking FormManager for the grid form. For the first three groupings,
 * GetRecapHours sums each record's rows per pay type and keeps report-wide totals per pay type.
 * GetRecapDisplayData flattens those sums into one cell entry per record and pay type, plus
 * headers and a Total column keyed 100. FixTotalColumn fills in missing Total cells, and
 * GetRecapHeaderLine turns the sorted headers into column titles. The operated-equipment grouping
 * skips those helpers and sums three hour columns straight from consecutive rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.DateUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Models.Contractor;
using ZalriRix.BusinessLogic;
using ZalriRix.NumberUtilities;
using ZalriRix.SharedWithWebApi.Business;
using ZalriRix.SharedBetweenClientAndServer.Business;
using ZalriRix.MasterBuilder.PayrollEngine.Helpers;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.MasterBuilder.Forms.Payroll.DailyPayroll;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_5_1 : VbxForm
    {
        #region Get Daily Payroll Recaps
        /// <summary>
        /// Srt 1 to 4 selects the grouping. Any other value leaves RecDta empty, but the globals
        /// are still set and the grid form is still requested. Each case runs once per call, so the
        /// locals below need no reset between groupings.
        /// </summary>
        private void GetDailyPayrollRecapsFromDB(Connection connection, int Srt)
        {
            List<DailyPayrollRecords> DailyPayrollsRecords = new List<DailyPayrollRecords>();

            string strSQL = string.Empty;

            string RecDta = string.Empty;
            RecDta = "";

            // Both dictionaries map a pay type record number to its report-wide total, holding
            // hours for hourly types and amounts for the others. GetRecapHours fills them, and
            // GetRecapDisplayData uses them to tell which kind a pay type is.
            Dictionary<int, decimal> recapHourValueForHourlyPayTypes = new Dictionary<int, decimal>();
            Dictionary<int, decimal> recapHourValueForNonHourlyPayTypes = new Dictionary<int, decimal>();

            List<DailyPayrollRecapDisplay> dailyPayrollRecapsDisplay = new List<DailyPayrollRecapDisplay>();

            // GetRecapDisplayData sets this flag once any record gets a Total cell (pay type 100).
            // FixTotalColumn and GetRecapLines read it afterwards.
            bool addedTotalColumn = false;

            //This is the grand total of all hours in the table
            decimal grandTotalHours = 0;

            List<DailyPayrollRecapHeader> dailyPayrollRecapHeaders = new List<DailyPayrollRecapHeader>();

            List<DailyPayrollRecapCompletedDisplay> dailyPayrollRecapsCompletedDisplay = new List<DailyPayrollRecapCompletedDisplay>();

            // Maps each record number to its display name, one entry per record. FixTotalColumn
            // walks it to find records that still lack a Total cell.
            Dictionary<decimal, string> lineRecords = new Dictionary<decimal, string>();

            switch (Srt)
            {
                case 1:
                    // Columns come back in SELECT order and are read from FldDta index 1 upward.
                    // Index 1 is the employee number, 2 the pay type, 3 to 6 rate, hours, piece
                    // rate and pieces, and 7 and 8 the first and last name.
                    strSQL = "Select dlypyr.empnum, dlypyr.paytyp, dlypyr.payrte, dlypyr.payhrs, dlypyr.pcerte, dlypyr.pieces, employ.fstnme, employ.lstnme";
                    strSQL = strSQL + " From dlypyr,paytyp,employ,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum";
                    strSQL = strSQL + ",dlypyr inner join employ on dlypyr.empnum = employ.recnum";
                    strSQL = strSQL + " Where dlypyr.empnum > 0 Order By dlypyr.empnum";
                    string[] FldDta = new string[9];
                    var RecSet = connection.ReadData(strSQL);
                    var linesFromDB = RecSet.GetFieldData();

                    foreach (string row in linesFromDB)
                    {
                        FldDta = row.ConvertToStringArray();
                        // Rows whose pay type number is not in _payTypes are dropped here, so they
                        // appear in no column and no total.
                        var rowPayType = _payTypes.Find(x => x.RecordNumber == MBString.Str_Num_Val(FldDta[2]));
                        if (rowPayType != null)
                        {
                            // A SystemPayType below 7 makes the line hourly. Types 7 and above
                            // become money columns in GetRecapHours.
                            DailyPayrollRecords paytypeLine = new DailyPayrollRecords()
                            {
                                RecordNumber = MBString.Str_Num_Val(FldDta[1]),
                                RecordName = FldDta[7] + " " + FldDta[8],
                                LinePayType = rowPayType,
                                IsHourlyPayType = rowPayType.SystemPayType < 7,
                                PayRate = MBString.Str_Num_Val(FldDta[3]),
                                Hours = MBString.Str_Num_Val(FldDta[4]),
                                PieceRate = MBString.Str_Num_Val(FldDta[5]),
                                Pieces = MBString.Str_Num_Val(FldDta[6]),
                            };
                            DailyPayrollsRecords.Add(paytypeLine);
                        }
                    }



                    // The order of these calls matters. GetRecapDisplayData needs both total
                    // dictionaries from GetRecapHours to classify pay types, and FixTotalColumn
                    // needs the flag and lineRecords that GetRecapDisplayData produces.
                    GetRecapHours(DailyPayrollsRecords, ref dailyPayrollRecapsDisplay, ref recapHourValueForHourlyPayTypes, ref recapHourValueForNonHourlyPayTypes);
                    GetRecapDisplayData(dailyPayrollRecapsDisplay, ref lineRecords, recapHourValueForHourlyPayTypes, ref dailyPayrollRecapHeaders, ref dailyPayrollRecapsCompletedDisplay, recapHourValueForNonHourlyPayTypes, out addedTotalColumn, out grandTotalHours);

                    FixTotalColumn(addedTotalColumn, lineRecords, ref dailyPayrollRecapsCompletedDisplay);

                    // Hourly headers sort first, then headers go by pay type number. The same
                    // ordered sequence goes to both the header line and GetRecapLines.
                    var orderedHeaders = dailyPayrollRecapHeaders.OrderByDescending(x => x.IsHourlyPayType).ThenBy(x => x.LinePayType);
                    string headerLine = GetRecapHeaderLine(orderedHeaders);

                    RecDta = GetRecapLines(dailyPayrollRecapsCompletedDisplay, lineRecords, orderedHeaders, recapHourValueForHourlyPayTypes, recapHourValueForNonHourlyPayTypes, grandTotalHours, addedTotalColumn);

                    GlobalConstants.DlgTtl = "Payroll Totals by Employee";
                    // The fixed Row and name columns come first, followed by one column per header
                    // from GetRecapHeaderLine.
                    GlobalConstants.DlgFmt = "Row    |<Employee        |>" + headerLine;

                    break;
                case 2:
                    // Only rows with eqpnum equal to 0 are taken, so the job recap leaves out rows
                    // tied to repaired equipment. Here the name is the single column at index 7.
                    strSQL = "Select dlypyr.jobnum, dlypyr.paytyp, dlypyr.payrte, dlypyr.payhrs,dlypyr.pcerte,dlypyr.pieces,actrec.jobnme";
                    strSQL = strSQL + " From dlypyr,paytyp,actrec,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum";
                    strSQL = strSQL + ",dlypyr inner join actrec on dlypyr.jobnum = actrec.recnum";
                    strSQL = strSQL + " Where dlypyr.eqpnum = 0 Order By dlypyr.jobnum";
                    string[] FldDta1 = new string[8];
                    RecSet = connection.ReadData(strSQL);
                    var linesFromDB1 = RecSet.GetFieldData();

                    foreach (string row in linesFromDB1)
                    {
                        FldDta1 = row.ConvertToStringArray();
                        // As in the employee grouping, rows with an unknown pay type are skipped.
                        var rowPayType = _payTypes.Find(x => x.RecordNumber == MBString.Str_Num_Val(FldDta1[2]));
                        if (rowPayType != null)
                        {
                            DailyPayrollRecords paytypeLine = new DailyPayrollRecords()
                            {
                                RecordNumber = MBString.Str_Num_Val(FldDta1[1]),
                                RecordName = FldDta1[7],
                                LinePayType = rowPayType,
                                IsHourlyPayType = rowPayType.SystemPayType < 7,
                                PayRate = MBString.Str_Num_Val(FldDta1[3]),
                                Hours = MBString.Str_Num_Val(FldDta1[4]),
                                PieceRate = MBString.Str_Num_Val(FldDta1[5]),
                                Pieces = MBString.Str_Num_Val(FldDta1[6]),
                            };
                            DailyPayrollsRecords.Add(paytypeLine);
                        }
                    }

                    // The same helper sequence as the employee grouping, now keyed by job number.
                    GetRecapHours(DailyPayrollsRecords, ref dailyPayrollRecapsDisplay, ref recapHourValueForHourlyPayTypes, ref recapHourValueForNonHourlyPayTypes);
                    GetRecapDisplayData(dailyPayrollRecapsDisplay, ref lineRecords, recapHourValueForHourlyPayTypes, ref dailyPayrollRecapHeaders, ref dailyPayrollRecapsCompletedDisplay, recapHourValueForNonHourlyPayTypes, out addedTotalColumn, out grandTotalHours);

                    FixTotalColumn(addedTotalColumn, lineRecords, ref dailyPayrollRecapsCompletedDisplay);


                    var orderedHeadersByJob = dailyPayrollRecapHeaders.OrderByDescending(x => x.IsHourlyPayType).ThenBy(x => x.LinePayType);
                    string headerLineByJob = GetRecapHeaderLine(orderedHeadersByJob);

                    RecDta = GetRecapLines(dailyPayrollRecapsCompletedDisplay, lineRecords, orderedHeadersByJob, recapHourValueForHourlyPayTypes, recapHourValueForNonHourlyPayTypes, grandTotalHours, addedTotalColumn);

                    GlobalConstants.DlgTtl = "Payroll Totals by Job";
                    GlobalConstants.DlgFmt = "Row    |<Job            |>" + headerLineByJob;
                    break;
                case 3:
                    // The eqpnum > 0 filter is the complement of the job grouping's eqpnum = 0, so
                    // each repair row lands in this recap instead.
                    strSQL = "Select dlypyr.eqpnum, dlypyr.paytyp, dlypyr.payrte, dlypyr.payhrs,dlypyr.pcerte,dlypyr.pieces,eqpmnt.eqpnme";
                    strSQL = strSQL + " From dlypyr,paytyp,eqpmnt,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum";
                    strSQL = strSQL + ",dlypyr inner join eqpmnt on dlypyr.eqpnum = eqpmnt.recnum";
                    strSQL = strSQL + " Where dlypyr.eqpnum > 0 Order By dlypyr.eqpnum";
                    string[] FldDta3 = new string[8];
                    RecSet = connection.ReadData(strSQL);
                    var linesFromDB3 = RecSet.GetFieldData();

                    foreach (string row in linesFromDB3)
                    {
                        FldDta3 = row.ConvertToStringArray();
                        var rowPayType = _payTypes.Find(x => x.RecordNumber == MBString.Str_Num_Val(FldDta3[2]));
                        if (rowPayType != null)
                        {
                            DailyPayrollRecords paytypeLine = new DailyPayrollRecords()
                            {
                                RecordNumber = MBString.Str_Num_Val(FldDta3[1]),
                                RecordName = FldDta3[7],
                                LinePayType = rowPayType,
                                IsHourlyPayType = rowPayType.SystemPayType < 7,
                                PayRate = MBString.Str_Num_Val(FldDta3[3]),
                                Hours = MBString.Str_Num_Val(FldDta3[4]),
                                PieceRate = MBString.Str_Num_Val(FldDta3[5]),
                                Pieces = MBString.Str_Num_Val(FldDta3[6]),
                            };
                            DailyPayrollsRecords.Add(paytypeLine);
                        }
                    }

                    GetRecapHours(DailyPayrollsRecords, ref dailyPayrollRecapsDisplay, ref recapHourValueForHourlyPayTypes, ref recapHourValueForNonHourlyPayTypes);
                    GetRecapDisplayData(dailyPayrollRecapsDisplay, ref lineRecords, recapHourValueForHourlyPayTypes, ref dailyPayrollRecapHeaders, ref dailyPayrollRecapsCompletedDisplay, recapHourValueForNonHourlyPayTypes, out addedTotalColumn, out grandTotalHours);

                    FixTotalColumn(addedTotalColumn, lineRecords, ref dailyPayrollRecapsCompletedDisplay);


                    var orderedHeadersByEquipment = dailyPayrollRecapHeaders.OrderByDescending(x => x.IsHourlyPayType).ThenBy(x => x.LinePayType);
                    string headerLineByEquipment = GetRecapHeaderLine(orderedHeadersByEquipment);

                    RecDta = GetRecapLines(dailyPayrollRecapsCompletedDisplay, lineRecords, orderedHeadersByEquipment, recapHourValueForHourlyPayTypes, recapHourValueForNonHourlyPayTypes, grandTotalHours, addedTotalColumn);

                    GlobalConstants.DlgTtl = "Payroll Totals by Repaired Equipment";
                    GlobalConstants.DlgFmt = "Row    |<Equipment            |>" + headerLineByEquipment;
                    break;
                case 4:
                    // Operated equipment carries three hour columns and no pay type join. Grouping
                    // and totalling are therefore done inline rather than through the pay type
                    // helpers.
                    strSQL = "Select dlypyr.opreqp, dlypyr.oprhrs, dlypyr.stdhrs, dlypyr.idlhrs,eqpmnt.eqpnme";
                    strSQL = strSQL + " From dlypyr,eqpmnt,dlypyr inner join eqpmnt on dlypyr.opreqp = eqpmnt.recnum";
                    strSQL = strSQL + " Where dlypyr.opreqp > 0 Order By dlypyr.opreqp";
                    string[] FldDta4 = new string[6];
                    RecSet = connection.ReadData(strSQL);
                    var linesFromDB4 = RecSet.GetFieldData();
                    // G is handed to AddEmployeeHours on every run, and its indexes 1 to q are
                    // printed as the final totals row below.
                    decimal[] G = new decimal[11];

                    // q counts the numeric columns written per row: operated, standby, idle and
                    // total.
                    int q = 4;
                    int rowIndex = 0;
                    // Each pass of this loop consumes one run of consecutive rows sharing an
                    // equipment number. The ORDER BY opreqp puts all rows of one equipment into a
                    // single run.
                    while (rowIndex < linesFromDB4.Count)
                    {
                        FldDta4 = linesFromDB4[rowIndex].ConvertToStringArray();
                        decimal currentEquipment = MBString.Str_Num_Val(FldDta4[1]);
                        decimal nextEquipment = currentEquipment;
                        // Index 0 is unused. Indexes 1 to 3 hold operated, standby and idle hours,
                        // and index 4 holds their sum.
                        decimal[] eqpTotals = new decimal[5];

                        // The row label is the number and name, for example equipment 15 named
                        // Loader gives "15 - Loader" followed by a tab.
                        RecDta = RecDta + currentEquipment.ToString().Trim() +  " - " + FldDta4[5] + "\t";

                        // nextEquipment starts equal to currentEquipment, so the first row of the
                        // run is always counted.
                        while (nextEquipment == currentEquipment)
                        {
                            eqpTotals[1] += MBString.Str_Num_Val(FldDta4[2]);
                            eqpTotals[2] += MBString.Str_Num_Val(FldDta4[3]);
                            eqpTotals[3] += MBString.Str_Num_Val(FldDta4[4]);
                            // Index 4 adds all three columns of the row, for example 6 + 1.5 + 0.5
                            // adds 8 hours.
                            eqpTotals[4] = eqpTotals[4] + MBString.Str_Num_Val(FldDta4[2]) + MBString.Str_Num_Val(FldDta4[3]) + MBString.Str_Num_Val(FldDta4[4]);
                            rowIndex++;
                            // At the last row the loop ends. Setting nextEquipment to 0 cannot
                            // match a real number, because the WHERE clause keeps only opreqp > 0.
                            if (rowIndex == linesFromDB4.Count)
                            {
                                nextEquipment = 0;
                                break;
                            }
                            // When this row belongs to another equipment, the loop exits with
                            // rowIndex still on it. The outer loop then rereads it as the start of
                            // the next run.
                            FldDta4 = linesFromDB4[rowIndex].ConvertToStringArray();
                            nextEquipment = MBString.Str_Num_Val(FldDta4[1]);
                        }

                        // This run's four totals are passed with RecDta by reference and the
                        // shared G array.
                        AddEmployeeHours(q, eqpTotals, ref RecDta, G);
                    }

                    // The leading tab leaves the label column blank on the totals row. G[1] to
                    // G[4] follow, separated by tabs, with a carriage return after the last; for
                    // example 1234.5 prints as 1,234.50 and 0 as 0.00.
                    RecDta += "\t";
                    for (int i = 1; i <= q; i++)
                    {
                        RecDta += G[i].ToString("#,###,##0.00");
                        if (i < q)
                        {
                            RecDta += "\t";
                        }
                        else
                        {
                            RecDta += "\r";
                        }
                    }
                    GlobalConstants.DlgTtl = "Payroll Totals by Operated Equipment";

                    // The format holds four numeric columns after the label, matching q.
                    GlobalConstants.DlgFmt = "Row    |<Equipment            |>Operated      |>Standby        |>Idle        |>Total        ";
                    break;

                default:
                    break;
            }

            // The finished grid text, title and format are all left in GlobalConstants before the
            // form is requested below.
            GlobalConstants.DlgDta = RecDta;
            GlobalConstants.DlgTxt = "";
            GlobalConstants.DlgEdt = 0;
            GlobalConstants.AllowGridSortOnGroupedGrid = true;
            // This is the number of carriage returns in the grid text less one. In the
            // operated-equipment grouping, the last carriage return is the one ending the totals
            // row.
            GlobalConstants.RowCountBeforeGroup = MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }
        /// <summary>
        /// Joins header titles in the given order. Pay type 100 becomes "   Total" and every other
        /// key becomes its pay type name; for example headers 3, 100 and 9 give "NameOf3  |&gt;
        /// Total  |&gt;NameOf9".
        /// </summary>
        private string GetRecapHeaderLine(IEnumerable<DailyPayrollRecapHeader> headers)
        {
            string headerLine = string.Empty;
            string separatorValue = string.Empty;

            foreach (var hType in headers)
            {
                // separatorValue is empty on the first pass, so separators fall only between
                // titles.
                headerLine += separatorValue;

                if (hType.LinePayType == 100)
                {
                    headerLine += "   Total";
                }
                else
                {
                    // A key missing from _payTypes yields null, which appends nothing and leaves
                    // that column's title empty.
                    headerLine += _payTypes.Where(x => x.RecordNumber == hType.LinePayType).Select(x => x.TypeName).FirstOrDefault();
                }

                separatorValue = "  |>";
            }

            return headerLine;
        }
        /// <summary>
        /// Collapses raw lines into one DailyPayrollRecapDisplay per record number, whose
        /// dictionary maps pay type to a summed value. Each summed value is also added to the
        /// hourly or non-hourly report-wide totals.
        /// </summary>
        private void GetRecapHours(List<DailyPayrollRecords> dailyPayrollRecords, ref List<DailyPayrollRecapDisplay> dailyPayrollRecapsDisplay, ref Dictionary<int, decimal> totalHourlyPayTypes, ref Dictionary<int, decimal> totalNonHourlyPayTypes)
        {
            // Hourly lines sort ahead of others within each record, so pay types enter each
            // record's dictionary hourly first and in pay type number order.
            var dailyPayrollsRecordsGrouped = dailyPayrollRecords.OrderBy(x => x.RecordNumber).ThenByDescending(x => x.IsHourlyPayType).ThenBy(x => x.LinePayType.RecordNumber).GroupBy(x => x.RecordNumber);

            /*We group by employee, by job or by equipment*/
            foreach (var currentRecord in dailyPayrollsRecordsGrouped)
            {
                foreach (var line in currentRecord)
                {
                    DailyPayrollRecapDisplay currentDailyPayrollsRecords = new DailyPayrollRecapDisplay();

                    currentDailyPayrollsRecords.RecordNumber = line.RecordNumber;

                    currentDailyPayrollsRecords.RecordName = line.RecordName;

                    currentDailyPayrollsRecords.LinePayType = line.LinePayType.RecordNumber;

                    // Only the first line of a record number creates a display entry. Later lines
                    // find the existing one, and the object built above is then discarded.
                    if (!dailyPayrollRecapsDisplay.Exists(x => x.RecordNumber == line.RecordNumber))
                    {
                        currentDailyPayrollsRecords.PayTypeDisplayedValue = new Dictionary<int, decimal>();
                        dailyPayrollRecapsDisplay.Add(currentDailyPayrollsRecords);
                    }
                    currentDailyPayrollsRecords = dailyPayrollRecapsDisplay.Find(x => x.RecordNumber == line.RecordNumber);

                    int currentPayType = line.LinePayType.RecordNumber;

                    decimal typeValue = 0;

                    // Each pay type is summed once per record over the whole group, and later
                    // lines of the same type skip it. For example, two hourly lines of type 3 with
                    // 4 and 3.5 hours store 7.5 once, and the second line does nothing.
                    if (!currentDailyPayrollsRecords.PayTypeDisplayedValue.TryGetValue(line.LinePayType.RecordNumber, out typeValue))
                    {
                        if (line.IsHourlyPayType)
                        {
                            // Hourly pay types report the sum of hours, not money.
                            decimal recordValue = currentRecord.Where(x => x.LinePayType.RecordNumber == line.LinePayType.RecordNumber).Sum(x => x.Hours);

                            currentDailyPayrollsRecords.PayTypeDisplayedValue.Add(line.LinePayType.RecordNumber, recordValue);

                            decimal totalValue = 0;

                            // The record's sum is added to the report-wide total for this pay
                            // type, or starts that total if the type is new.
                            if (totalHourlyPayTypes.TryGetValue(line.LinePayType.RecordNumber, out totalValue))
                            {
                                totalHourlyPayTypes[line.LinePayType.RecordNumber] = totalValue + recordValue;
                            }
                            else
                            {
                                totalHourlyPayTypes.Add(line.LinePayType.RecordNumber, recordValue);
                            }
                        }
                        else
                        {
                            decimal recordValue = 0;

                            // System pay type 7 totals pieces times piece rate. For example, 120
                            // pieces and 80 pieces at 0.25 give 30 + 20 = 50.
                            if (line.LinePayType.SystemPayType == 7)
                            {
                                recordValue = currentRecord.Where(x => x.LinePayType.RecordNumber == line.LinePayType.RecordNumber).Sum(x => (x.Pieces * x.PieceRate));
                                currentDailyPayrollsRecords.PayTypeDisplayedValue.Add(line.LinePayType.RecordNumber, recordValue);
                            }
                            else
                            {
                                // Other non-hourly types sum PayRate directly, so each line
                                // contributes its rate as a flat amount.
                                recordValue = currentRecord.Where(x => x.LinePayType.RecordNumber == line.LinePayType.RecordNumber).Sum(x => x.PayRate);
                                currentDailyPayrollsRecords.PayTypeDisplayedValue.Add(line.LinePayType.RecordNumber, recordValue);
                            }

                            decimal totalValue = 0;

                            if (totalNonHourlyPayTypes.TryGetValue(line.LinePayType.RecordNumber, out totalValue))
                            {
                                totalNonHourlyPayTypes[line.LinePayType.RecordNumber] = totalValue + recordValue;
                            }
                            else
                            {
                                totalNonHourlyPayTypes.Add(line.LinePayType.RecordNumber, recordValue);
                            }
                            
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Flattens each record's pay type dictionary into cell entries and builds the header list.
        /// It inserts a Total cell (pay type 100) holding the record's hourly sum once more than
        /// one hourly pay type exists. grandTotalHours sums only hourly values.
        /// </summary>
        private void GetRecapDisplayData(List<DailyPayrollRecapDisplay> dailyPayrollRecapsDisplay, ref Dictionary<decimal, string> lineRecords, Dictionary<int, decimal> totalHourlyPayTypes, ref List<DailyPayrollRecapHeader> dailyPayrollRecapHeaders, ref List<DailyPayrollRecapCompletedDisplay> dailyPayrollRecapsCompletedDisplay, Dictionary<int, decimal> totalNonHourlyPayTypes, out bool addedTotalColumn, out decimal grandTotalHours)
        {
            addedTotalColumn = false;

            //Order by employe/job/equipment number, IsHourlyPayType then by PayType
            var recapRecordsOrderByAndGroup = dailyPayrollRecapsDisplay.OrderBy(x => x.RecordNumber)
                .ThenByDescending(x => x.IsHourlyPayType)
                .ThenBy(x => x.LinePayType);

            // This list sits outside the record loop and grows only when a new hourly header is
            // created. Its count is therefore the number of distinct hourly pay types seen so far
            // in the whole report, not in this record.
            List<int> countPayTypes = new List<int>();

            grandTotalHours = 0;

            foreach (var line in recapRecordsOrderByAndGroup)
            {
                int hoursCounter = 0;
                bool hourHaveBeenAdded = false;
                // Adding a duplicate key would throw, but GetRecapHours yields one display entry
                // per record number.
                lineRecords.Add(line.RecordNumber, line.RecordName);

                decimal totalsAddedForPayType = 0;
                foreach (KeyValuePair<int, decimal> typ in line.PayTypeDisplayedValue)
                {
                    // print total hours if hours type
                    // print dollar amount if non-hours type
                    decimal tPay = 0;
                    // A key is treated as hourly exactly when it appears in the hourly totals
                    // dictionary.
                    if (totalHourlyPayTypes.TryGetValue(typ.Key, out tPay))
                    {
                        hoursCounter++;
                        if (!dailyPayrollRecapHeaders.Exists(x => x.LinePayType == typ.Key))
                        {
                            countPayTypes.Add(typ.Key);
                            DailyPayrollRecapHeader dailyPayrollRecapHeader = new DailyPayrollRecapHeader();
                            dailyPayrollRecapHeader.LinePayType = typ.Key;
                            dailyPayrollRecapHeader.IsHourlyPayType = true;
                            dailyPayrollRecapHeaders.Add(dailyPayrollRecapHeader);
                        }
                        DailyPayrollRecapCompletedDisplay dailyPayrollRecapCompletedDisplay = new DailyPayrollRecapCompletedDisplay();
                        dailyPayrollRecapCompletedDisplay.RecordNumber = line.RecordNumber;
                        dailyPayrollRecapCompletedDisplay.RecordName = line.RecordName;
                        dailyPayrollRecapCompletedDisplay.LinePayType = typ.Key;
                        dailyPayrollRecapCompletedDisplay.PayTypeDisplayedValue = typ.Value;
                        dailyPayrollRecapCompletedDisplay.IsHourlyPayType = true;
                        dailyPayrollRecapsCompletedDisplay.Add(dailyPayrollRecapCompletedDisplay);
                        totalsAddedForPayType += typ.Value;
                        grandTotalHours += typ.Value;
                    }
                    else
                    {
                        // The Total cell goes in at the first non-hourly type, holding the hours
                        // summed so far. For example, a record with type 3 at 8 hours, type 4 at 2
                        // hours and a money type gets Total 10 before its money cell.
                        if (countPayTypes.Count > 1 && !hourHaveBeenAdded)
                        {
                            addedTotalColumn = true;
                            hourHaveBeenAdded = true;
                            DailyPayrollRecapCompletedDisplay dailyPayrollRecapCompletedDisplay = new DailyPayrollRecapCompletedDisplay();
                            dailyPayrollRecapCompletedDisplay.RecordNumber = line.RecordNumber;
                            dailyPayrollRecapCompletedDisplay.RecordName = line.RecordName;
                            dailyPayrollRecapCompletedDisplay.LinePayType = 100;
                            dailyPayrollRecapCompletedDisplay.PayTypeDisplayedValue = totalsAddedForPayType;
                            dailyPayrollRecapCompletedDisplay.IsHourlyPayType = true;
                            dailyPayrollRecapsCompletedDisplay.Add(dailyPayrollRecapCompletedDisplay);
                            if (!dailyPayrollRecapHeaders.Exists(x => x.LinePayType == 100))
                            {
                                DailyPayrollRecapHeader dailyPayrollRecapHeader = new DailyPayrollRecapHeader();
                                dailyPayrollRecapHeader.LinePayType = 100;
                                dailyPayrollRecapHeader.IsHourlyPayType = true;
                                dailyPayrollRecapHeaders.Add(dailyPayrollRecapHeader);
                            }
                        }

                        // Non-hourly cells keep the money value computed by GetRecapHours and
                        // never add to totalsAddedForPayType.
                        if (totalNonHourlyPayTypes.TryGetValue(typ.Key, out tPay))
                        {
                            if (!dailyPayrollRecapHeaders.Exists(x => x.LinePayType == typ.Key))
                            {
                                DailyPayrollRecapHeader dailyPayrollRecapHeader = new DailyPayrollRecapHeader();
                                dailyPayrollRecapHeader.LinePayType = typ.Key;
                                dailyPayrollRecapHeader.IsHourlyPayType = false;
                                dailyPayrollRecapHeaders.Add(dailyPayrollRecapHeader);
                            }
                            DailyPayrollRecapCompletedDisplay dailyPayrollRecapCompletedDisplay = new DailyPayrollRecapCompletedDisplay();
                            dailyPayrollRecapCompletedDisplay.RecordNumber = line.RecordNumber;
                            dailyPayrollRecapCompletedDisplay.RecordName = line.RecordName;
                            dailyPayrollRecapCompletedDisplay.LinePayType = typ.Key;
                            dailyPayrollRecapCompletedDisplay.PayTypeDisplayedValue = typ.Value;
                            dailyPayrollRecapCompletedDisplay.IsHourlyPayType = false;
                            dailyPayrollRecapsCompletedDisplay.Add(dailyPayrollRecapCompletedDisplay);
                        }
                    }
                }

                // This covers records with only hourly types, which never reach the branch above
                // and so get their Total after the loop. Records handled before the second hourly
                // type first appeared get none here.
                if (countPayTypes.Count > 1 && !hourHaveBeenAdded)
                {
                    addedTotalColumn = true;
                    if (!dailyPayrollRecapHeaders.Exists(x => x.LinePayType == 100))
                    {
                        DailyPayrollRecapHeader dailyPayrollRecapHeader = new DailyPayrollRecapHeader();
                        dailyPayrollRecapHeader.LinePayType = 100;
                        dailyPayrollRecapHeader.IsHourlyPayType = true;
                        dailyPayrollRecapHeaders.Add(dailyPayrollRecapHeader);
                    }
                    DailyPayrollRecapCompletedDisplay dailyPayrollRecapCompletedDisplay = new DailyPayrollRecapCompletedDisplay();
                    dailyPayrollRecapCompletedDisplay.RecordNumber = line.RecordNumber;
                    dailyPayrollRecapCompletedDisplay.RecordName = line.RecordName;
                    dailyPayrollRecapCompletedDisplay.LinePayType = 100;
                    dailyPayrollRecapCompletedDisplay.PayTypeDisplayedValue = totalsAddedForPayType;
                    dailyPayrollRecapCompletedDisplay.IsHourlyPayType = true;
                    dailyPayrollRecapsCompletedDisplay.Add(dailyPayrollRecapCompletedDisplay);
                }
            }
        }
        /// <summary>
        /// Back-fills a Total cell for any record without one. For example, a record with only type
        /// 3 at 6 hours, processed before type 4 appeared in a later record, gets a Total of 6.
        /// </summary>
        private void FixTotalColumn(bool addedTotalColumn, Dictionary<decimal, string> lineRecords, ref List<DailyPayrollRecapCompletedDisplay> dailyPayrollRecapsCompletedDisplay)
        {
            if (addedTotalColumn)
            {
                //We need to make sure that all line has a Total column so we can stretch all lines over whole report
                foreach (var line in lineRecords)
                {
                    var recordCount = dailyPayrollRecapsCompletedDisplay
                        .Where(x => x.RecordNumber == line.Key)
                        .Where(x => x.LinePayType == 100)
                        .Count();
                    if (recordCount == 0)
                    {
                        DailyPayrollRecapCompletedDisplay dailyPayrollRecapCompletedDisplay = new DailyPayrollRecapCompletedDisplay();
                        dailyPayrollRecapCompletedDisplay.RecordNumber = line.Key;
                        dailyPayrollRecapCompletedDisplay.RecordName = line.Value;
                        dailyPayrollRecapCompletedDisplay.LinePayType = 100;
                        // The Total is the sum of the record's hourly cells only; money cells are
                        // left out.
                        dailyPayrollRecapCompletedDisplay.PayTypeDisplayedValue = dailyPayrollRecapsCompletedDisplay
                            .Where(x => x.RecordNumber == line.Key)
                            .Where(x => x.IsHourlyPayType)
                            .Select(x => x.PayTypeDisplayedValue)
                            .Sum();
                        dailyPayrollRecapCompletedDisplay.IsHourlyPayType = true;
                        dailyPayrollRecapsCompletedDisplay.Add(dailyPayrollRecapCompletedDisplay);
                    }
                }
            }
        }
        #endregion Get Daily Payroll Recaps
    }
}
