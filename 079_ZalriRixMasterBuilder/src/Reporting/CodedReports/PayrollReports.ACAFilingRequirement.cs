/*
 * Builds a payroll report that estimates, month by month for a chosen calendar year, how many
 * full-time plus full-time-equivalent employees a company has. It loads ACA payroll records, and
 * for an archive company optionally the next year's company, then groups them by employee. Each
 * employee's hours are spread into calendar months. Each month is marked as full-time, exempt,
 * variance-flagged or capped at 120 hours, and the capped hours are added to company totals. After
 * the detail rows it prints monthly hours, FTE counts, combined counts, an annual average and
 * footnotes, with drill-down links on each employee month.
 */
namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    using Sage.Diagnostics;
    using NorveTor.SQL;
    using ZalriRix.BusinessObjects.Payroll;
    using ZalriRix.DataAccess;
    using ZalriRix.DateUtilities;
    using ZalriRix.DrillDown;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.Messaging;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.Reporting;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public partial class PayrollReports
    {
        /// <summary>
        /// Prints one detail line per employee and then the summary lines, using the layout
        /// templates in RptLns. Indices 1 through 13 of RptLns are read, so the array needs at
        /// least 14 entries. Controller is handed to the drill-down setup for each printed row.
        /// </summary>
        public static void Rpt05040321(string[] RptLns, Controller Controller)
        {
            // connection2 reads the current company's data, and every output call uses it; the
            // using block closes it on every exit path, including early returns and rethrown
            // exceptions.
            using (Connection connection2 = DatabaseConnection.singleton.Database.CreateConnection())
            {
            // row holds the cells of one output line: 0x15 gives indices 0 to 20. Detail lines use
            // row[1] for the employee and row[2]..row[13] for January to December, while summary
            // lines use row[1]..row[12] for the months.
            string[] row = new string[0x15];
            string CVt = string.Empty;
            string TWh;
            string Fld;
            string Whr;
            string CFld;
            string Stx;
            int CLn = 0;
            string Ln;
            string Lns;
            string CWh = string.Empty;
            string CCs;
            string CCr;
            string CCw;
            // Per-month arrays use indices 1 to 12 for January to December, and index 0 stays
            // unused; these four are re-created for each employee.
            decimal[] mCountHours = new decimal[13];
            bool[] volAny = new bool[13];
            bool[] volAll = new bool[13];
            // indicators keeps the WorkStatusIndex found for each month: 1 is shown as "FT" and 4
            // as "Ex", and any other value falls through to the hours logic.
            int[] indicators = new int[0xd];
            // allocatedHours and MACount are never reset inside the employee loop, so they add up
            // company-wide totals per month across all employees.
            decimal[] allocatedHours = new decimal[13];
            int[] MACount = new int[0xd];
            try
            {
                int outOfScopeMonthNumber = 0;
                int RC = 0;
                // param is the marker put before a month's hours when they were capped; the
                // footnote text in CVt explains that marker.
                string param = "‡";
                // ftelimit is the monthly hour cap for each employee and also the divisor that
                // turns total hours into FTEs.
                int ftelimit = 120;
                GlobalValues.RepSel += "Use report to determine if subject to ACA filing requirements based on Full Time Equivalent (FTE) employee count";
                // The calendar year comes from the first report selection, and a value of zero
                // stops the report with an error.
                int inReportYear = (int)MBString.Str_Num_Val(ReportObjects.Selection1[1]);
                if (inReportYear == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Missing required entry for Calendar Year.");
                }
                TWh = "Select payrec.empnum,employ.fstnme,employ.lstnme,payrec.strprd,payrec.payprd,payrec.acahr1,payrec.acahr2,payrec.ttlhrs,payrec.grspay,payrec.paytyp from payrec,employ,payrec Inner Join employ On payrec.empnum = employ.recnum Where payrec.status < 4  Order By payrec.empnum";
                Fld = GlobalValues.AllFld;
                Fld += ",payrec.empnum,payrec.strprd,payrec.payprd,payrec.acahr1,payrec,acahr2,payrec.ttlhrs,acaemp.calmnt,acaemp.wrksts";
                CFld = StandardReports.Rpt_Fld_Clc();
                Whr = StandardReports.Rpt_Whr_Fld();
                Fld = Fld + CFld + Whr;
                // A return of -1 from the field check ends the report quietly, with the stop light
                // set red but no exception.
                if (StandardReports.Rpt_Chk_Scr(ref Fld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // employeeData supplies per-employee, per-month work status records for the report
                // year; it is searched later by CalendarMonth and EmployeeNumber.
                List<ACAEmployeeInfo> employeeData = PayrollReports.LoadACAData(inReportYear);

                bool blnFTE = false;
                bool blnMax = false;
                Stx = GlobalValues.RptHdr;
                Ln = Stx;
                Lns = GlobalValues.RptHdr;
                // Walks through the report header text: each pass takes a tab-delimited value,
                // adds its numeric value to the running line count CLn, and then takes text up to
                // the next CrtLnf break. The loop depends on these ref calls using up Ln until it
                // is empty.
                while (Ln.Length > 0)
                {
                    CLn = (int)(CLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Ln, "\t")));
                    outOfScopeMonthNumber = CLn;
                    CCw = MBString.Str_Nxt_Str(2, ref Ln, GlobalValues.CrtLnf);
                }
                string compPayAct = string.Empty;
                List<ACAPayrollInfo> acaPayrollData = new List<ACAPayrollInfo>();
                // Loads the current company's ACA payroll records into acaPayrollData, passing
                // true for the third argument; later loads from another company pass false.
                ZalriRix.Reporting.PayrollReports.LoadACAPayrollData(connection2, ref acaPayrollData, true, 0);

               
                // For an archive company, the user is asked to pick the following year's live
                // payroll company, so that its records can be compiled together with this
                // company's data for the report year.
                if(GlobalConstants.IsArchiveCompany == true)
                {
                    string comp = DataAccess.MiddleMan.GetField(connection2, "cmpany", "cmpnme","",string.Empty);
                    GlobalConstants.CmbMultCmp = "";
                    CombineCompanies.DefInstance.IsACAReport = true;
                    CombineCompanies.DefInstance.Text = (inReportYear + 1).ToString() + " Payroll Company for ACA Reporting";
                    CombineCompanies.DefInstance.Label1.Text = "Select the " + (inReportYear + 1).ToString() + " current payroll company to compile the ACA information for " + inReportYear.ToString();
                    FormManager.Frm_Shw_Frm(CombineCompanies.DefInstance, 1);
                    Application.DoEvents();
                    // The selection form signals cancel with the literal "CANCEL"; in that case
                    // the value is cleared and the report stops without an error. An empty
                    // selection skips the extra load.
                    if (GlobalConstants.CmbMultCmp == "CANCEL")
                    {
                        GlobalConstants.CmbMultCmp = string.Empty;
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    else if (GlobalConstants.CmbMultCmp.Length > 0)
                    {
                        string str2 = GlobalConstants.CmbMultCmp;
                        // The first tab-delimited field of the selection is used as the database
                        // name to open, and compPayAct is later passed to every drill-down
                        // criterion.
                        compPayAct = MBString.Str_Nxt_Str(1, ref str2, "\t").Trim();
                        using (Database database = DatabaseConnection.singleton.Database.Server.GetDatabase(compPayAct))
                        {
                            using (Connection connection = database.CreateConnection())
                            {
                                string recCompany = DataAccess.MiddleMan.GetField(connection, "cmpany", "cmpnme","",string.Empty);
                                // Company names are compared as exact strings. On a mismatch the
                                // extra data is loaded only if the user answers yes; otherwise the
                                // report continues with the current company's records alone.
                                if (recCompany != comp)
                                {
                                    if (MBMessageBox.mbMsgBox("The company name " + recCompany.ToString() + " to compile ACA information with doesn't match the current company " + comp + ".\n\nDo you want to continue anyway?", 4) == MBMessageBox.mbYes)
                                    {
                                        ZalriRix.Reporting.PayrollReports.LoadACAPayrollData(connection, ref acaPayrollData, false, 0);
                                    }
                                }
                                else
                                {
                                    ZalriRix.Reporting.PayrollReports.LoadACAPayrollData(connection, ref acaPayrollData, false, 0);
                                }
                            }
                        }
                    }
                }


                // When no payroll records were loaded from either company, NoRecordsFoundException
                // is raised after the stop light is set.
                if (acaPayrollData.Count == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
                else
                {
                    // Records are grouped by employee number and the groups are sorted ascending,
                    // so detail lines print in employee-number order.
                    var groupedEmployeeData = acaPayrollData.GroupBy(payRecord => payRecord.EmployeeNumber).OrderBy(newGroup => newGroup.Key);
                    
                    foreach (IGrouping<decimal, ACAPayrollInfo> newGroup in groupedEmployeeData)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed == true)
                        {
                            return;
                        }

                        // Each employee starts with fresh month arrays. acaEmployeeFTE turns true
                        // only if at least one pay period starts or ends in the report year;
                        // otherwise the employee gets no line.
                        mCountHours = new decimal[13];
                        indicators = new int[13];
                        volAny = new bool[13];
                        volAll = new bool[13];
                        var acaEmplyee = string.Empty;
                        var acaEmployeeFTE = false;
                        decimal acaEmployeeNum = 0;

                        foreach (ACAPayrollInfo payRecord in newGroup)
                        {
                            
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed == true)
                            {
                                return;
                            }

                            acaEmployeeNum = payRecord.EmployeeNumber;
                            acaEmplyee = payRecord.EmployeeNumber.ToString() + " - " + payRecord.EmployeeFirstName + " " + payRecord.EmployeeLastName;

                            int payStartMonth = MBDate.GetMonthValue(payRecord.PayPeriodStart);
                            int payStartYr = MBDate.GetYearValue(payRecord.PayPeriodStart);
                            int payEndMonth = MBDate.GetMonthValue(payRecord.PayPeriodEnd);
                            int payEndYr = MBDate.GetYearValue(payRecord.PayPeriodEnd);

                            // Records whose start year and end year both differ from the report
                            // year are skipped entirely and add nothing.
                            if (payStartYr == inReportYear || payEndYr == inReportYear) 
                            {
                                //has data for inReportYear
                                acaEmployeeFTE = true;

                                // A period counts as single-month when the start month equals the
                                // end month. In that case all of its ACAHours1 goes to that month,
                                // and the work status for that month is taken from employeeData if
                                // a record exists.
                                if (payStartMonth == payEndMonth) 
                                {
                                    //pay period is within same month
                                        ACAEmployeeInfo employeeInMonth = employeeData.Find(x => x.CalendarMonth == payStartMonth
                                                                                && x.EmployeeNumber == payRecord.EmployeeNumber);
                                        if (employeeInMonth != null)
                                        {
                                            indicators[payStartMonth] = employeeInMonth.WorkStatusIndex;
                                        }
                                        mCountHours[payStartMonth] += payRecord.ACAHours1;
                                        // A variance is flagged when the ACA hours differ from
                                        // total hours. If they match and both are zero but there
                                        // is gross pay with PayType other than 2, the month gets
                                        // both volAny and volAll unless its status is 1 or 4. For
                                        // example, TotalHours 0, ACAHours1 0, GrossPay 500,
                                        // PayType 1 and status 2 sets both flags.
                                        if (payRecord.ACAHours1 != payRecord.TotalHours) 
                                        {
                                            volAny[payStartMonth] = true;
                                        }
                                        else if (payRecord.TotalHours == 0 && payRecord.GrossPay != 0 && payRecord.PayType != 2) 
                                        {
                                            //verify not exempt or FT
                                            bool isFT = indicators[payStartMonth] == 1 || indicators[payStartMonth] == 4;
                                            if (!isFT)
                                            {
                                                volAny[payStartMonth] = true;
                                                volAll[payStartMonth] = true;
                                            }
                                        }
                                }
                                else 
                                {
                                    //pay period is overlapping two months
                                    if (payStartYr == inReportYear) 
                                    {
                                        // For a period spanning two months, ACAHours1 belongs to
                                        // the start month and ACAHours2 to the end month. Each
                                        // part is added only when that side's year is the report
                                        // year, so for a period running from December of the prior
                                        // year into January only ACAHours2 reaches January.
                                        ACAEmployeeInfo employeeInMonth = employeeData.Find(x => x.CalendarMonth == payStartMonth
                                                                                && x.EmployeeNumber == acaEmployeeNum);
                                        if (employeeInMonth != null)
                                        {
                                            indicators[payStartMonth] = employeeInMonth.WorkStatusIndex;
                                        }
                                        mCountHours[payStartMonth] += payRecord.ACAHours1;
                                    }
                                    
                                    // The end-month hours are added before the status is looked
                                    // up, but the order does not matter here because the status
                                    // check below reads only the start month's indicator.
                                    if (payEndYr == inReportYear) 
                                    {
                                        mCountHours[payEndMonth] += payRecord.ACAHours2;

                                        ACAEmployeeInfo employeeInMonth = employeeData.Find(x => x.CalendarMonth == payEndMonth
                                                                                && x.EmployeeNumber == acaEmployeeNum);
                                        if (employeeInMonth != null)
                                        {
                                            indicators[payEndMonth] = employeeInMonth.WorkStatusIndex;
                                        }
                                    }

                                    // If total hours are nonzero and ACAHours1 plus ACAHours2 does
                                    // not equal them, both months are flagged with volAny. For
                                    // example, 40 total hours split as 16 and 20 flags both
                                    // months.
                                    decimal allocatedHoursTotal = payRecord.TotalHours;
                                    if (allocatedHoursTotal != 0)
                                    {
                                        if ((payRecord.ACAHours1 + payRecord.ACAHours2) != allocatedHoursTotal)
                                        {
                                            volAny[payStartMonth] = true;
                                            volAny[payEndMonth] = true;
                                        }
                                    }
                                    else if (payRecord.GrossPay != 0 && payRecord.PayType != 2)
                                    {
                                        //verify not exempt or FT
                                        bool isFT = indicators[payStartMonth] == 1 || indicators[payStartMonth] == 4;
                                        // The FT/exempt test uses only the start month's
                                        // indicator, yet sets volAny and volAll on both months
                                        // when the employee is not FT or exempt.
                                        if (!isFT)
                                        {
                                            volAny[payStartMonth] = true;
                                            volAll[payStartMonth] = true;
                                            volAny[payEndMonth] = true;
                                            volAll[payEndMonth] = true;
                                        }
                                    }
                                } //end dates in same or different months
                            }
                        } //end process payroll record

                        if (acaEmployeeFTE)
                        {
                            // Clears cells 1 through 20 so that no values from the previous
                            // employee remain in this line.
                            Array.Clear(row, 1, 20);
                            row[1] = acaEmplyee;
                            // Builds the employee's twelve month cells in row[2]..row[13],
                            // choosing one of several display forms for each month.
                            for (int index2 = 1; index2 < 13; index2++)
                            {
                                // Full-time months show "FT" and add one to that month's
                                // headcount. Both FT and exempt months add no hours to
                                // allocatedHours.
                                if (indicators[index2] == 1)
                                {
                                    row[index2 + 1] = "FT";
                                    MACount[index2]++; 
                                }
                                else if (indicators[index2] == 4)
                                {
                                    row[index2 + 1] = "Ex";
                                }
                                else
                                {
                                    // When a month has a variance, several cases apply. With
                                    // volAll and hours under 120, the hours are shown as currency
                                    // with "* ". Over 120 they are capped and marked. Otherwise
                                    // they are shown as a number with "* ". Exactly 120 with
                                    // volAll falls to that last "* " branch.
                                    if (volAny[index2])
                                    {
                                        if (volAll[index2] && mCountHours[index2] < ftelimit)
                                        {
                                            blnMax = true;
                                            row[index2 + 1] = "* " + MBString.Str_Fmt_Cur(mCountHours[index2]);
                                        }
                                        else if (mCountHours[index2] > ftelimit)
                                        {
                                            // Capping replaces the month's hours with 120 before
                                            // they are added to the total. For example, 150 hours
                                            // is shown as the marker followed by 120 and adds 120,
                                            // not 150.
                                            blnFTE = true;
                                            mCountHours[index2] = ftelimit;
                                            row[index2 + 1] = param + " " + MBString.Str_Fmt_Num(mCountHours[index2]);
                                        }
                                        else
                                        {
                                            blnMax = true;
                                            row[index2 + 1] = "* " + MBString.Str_Fmt_Num(mCountHours[index2]);
                                        }
                                    }
                                    else if (mCountHours[index2] > ftelimit)
                                    {
                                        blnFTE = true;
                                        mCountHours[index2] = ftelimit;
                                        row[index2 + 1] = param + " " + MBString.Str_Fmt_Num(mCountHours[index2]);
                                    }
                                    else
                                    {
                                        row[index2 + 1] = MBString.Str_Fmt_Num(mCountHours[index2]);
                                    }
                                    // Only months that are neither FT nor exempt reach this line,
                                    // and they add their possibly capped hours to the company
                                    // total for that month.
                                    allocatedHours[index2] += mCountHours[index2];
                                }
                            }
                            // Prints the employee line, mapping row cells to the employee column
                            // and the twelve month columns. Stx, CLn and the report header are
                            // passed by ref, so each print updates the shared output state.
                            ReportUtilities.Rpt_Usg_Str(connection2, "payrec*empnum,payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[1], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                            CCs = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Stx, ref RC);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, "employ.recnum", "payrec*empnum", string.Empty, string.Empty, true);
                            // CCr limits drill-downs to this employee and report year;
                            // GetACADrillWhere adds month-specific criteria for each of the twelve
                            // months and the chosen company.
                            CCr = "payrec.empnum = " + acaEmployeeNum.ToString() + " And acaemp.calyer = " + inReportYear.ToString();
                            
                            // The first drill-down call links the employee column to the employee
                            // record. Each following call links one month column to the same
                            // detail report using that month's criteria.
                            string CL = GetACADrillWhere(CCr, 1, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acajan", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 2, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acafeb", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 3, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acamar", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 4, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acaapr", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 5, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acamay", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 6, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acajun", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 7, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acajul", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 8, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acaaug", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 9, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acasep", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 10, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acaoct", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 11, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acanov", "70000152.RPF", CL, true);
                            CL = GetACADrillWhere(CCr, 12, compPayAct);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], CCs, Controller, ref RC, string.Empty, "payrec*acadec", "70000152.RPF", CL, true);
                        }
                    } //end process new group (employee)
                    

                    // The summary block begins here. It reuses row, which still holds cells from
                    // the last employee until they are overwritten below.
                    ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[2], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    // The monthly hours totals go into row[1]..row[12] for the summary layout, not
                    // into the 2..13 offsets used by detail lines.
                    for (int index3 = 1; index3 < 13; index3++)
                    {
                        row[index3] = MBString.Str_Fmt_Num(allocatedHours[index3]);
                    }

                    ReportUtilities.Rpt_Usg_Str(connection2, "payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[3], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    decimal[] values = new decimal[13];
                    for (int index4 = 1; index4 < 13; index4++)
                    {
                        // Monthly FTEs are total hours divided by 120, rounded to two places with
                        // midpoint away from zero. For example, 1,830 hours gives 15.25. The
                        // formatted text is parsed back into values so later sums use the printed
                        // figures.
                        row[index4] = MBString.Str_Fmt_Num(Math.Round(allocatedHours[index4] / ftelimit, 2, System.MidpointRounding.AwayFromZero));
                        values[index4] = MBString.Str_Num_Val(row[index4]);
                    }
                    
                    ReportUtilities.Rpt_Usg_Str(connection2, "payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[4], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);

                    ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[5], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    decimal TmpNum = 0;
                    for (int index5 = 1; index5 < 13; index5++)
                    {
                        // Each month's combined count is the FT headcount plus the FTEs, for
                        // example 10 + 15.25 = 25.25. TmpNum adds up the twelve printed results.
                        row[index5] = MBString.Str_Fmt_Num(MACount[index5] + values[index5]);
                        TmpNum += MBString.Str_Num_Val(row[index5]);
                    }
                    ReportUtilities.Rpt_Usg_Str(connection2, "payrec*acajan,payrec*acafeb,payrec*acamar,payrec*acaapr,payrec*acamay,payrec*acajun,payrec*acajul,payrec*acaaug,payrec*acasep,payrec*acaoct,payrec*acanov,payrec*acadec", RptLns[6], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[7], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    row[1] = MBString.Str_Fmt_Num(TmpNum);
                    ReportUtilities.Rpt_Usg_Str(connection2, "payrec*acadec", RptLns[8], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);

                    // The annual average is the twelve-month sum divided by 12, printed before it
                    // is converted to a whole number.
                    decimal TmpNum2 = TmpNum / 12;
                    row[1] = MBString.Str_Fmt_Num(TmpNum2);
                    ReportUtilities.Rpt_Usg_Str(connection2, "payrec*acadec", RptLns[9], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    // The whole-number figure is at least 1. Otherwise the cast truncates, so an
                    // average of 25.6 prints 25 and 0.4 prints 1.
                    if (TmpNum2 < 1)
                    {
                        row[1] = "1";
                    }
                    else
                    {
                        // The int cast drops the fractional part rather than rounding it.
                        int TNm = (int)TmpNum2;
                        row[1] = TNm.ToString();
                    }
                    ReportUtilities.Rpt_Usg_Str(connection2, "payrec*acadec", RptLns[10], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[11], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    // Footnotes depend on what appeared in the detail lines. If any "* " month was
                    // printed, the RptLns[12] note prints. If any capped month was printed, the
                    // CVt text explaining the marker prints through RptLns[13].
                    CVt = "‡ Indicates employee’s allocated hours exceeded the 120 hour cap and were reduced to 120 for FTE calculation purposes";
                    // Each footnote path first prints RptLns[7], the same template used before the
                    // annual figures.
                    if (blnMax)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[7], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[12], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                        if (blnFTE)
                        {
                            row[1] = CVt;
                            ReportUtilities.Rpt_Usg_Str(connection2, "payrec*mthmax", RptLns[13], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                        }
                    }
                    else if (blnFTE)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection2, CWh, RptLns[7], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                        row[1] = CVt;
                        ReportUtilities.Rpt_Usg_Str(connection2, "payrec*mthmax", RptLns[13], row, ref Stx, ref CLn, ref GlobalValues.RptHdr);
                    }
                    // Closes the report output using the accumulated Stx state; it is reached only
                    // after every summary line has been printed.
                    ReportUtilities.Rpt_End_Rpt(connection2, ref Stx);
                    return;
                }
            }
            
            catch (CustomErrorException exception1)
            {
                // CustomErrorException and NoRecordsFoundException are logged and then rethrown as
                // the same type, so callers can tell a missing year or empty data apart from other
                // failures.
                CustomErrorException exception = exception1;
                Log.Exception(exception, string.Empty, string.Empty);
                throw exception;
            }
            catch (NoRecordsFoundException exception3)
            {
                NoRecordsFoundException exception2 = exception3;
                Log.Exception(exception2, string.Empty, string.Empty);
                throw exception2;
            }
            catch (Exception exception4)
            {
                // Any other exception is logged and then wrapped in a CustomErrorException whose
                // message carries the original message.
                Log.Exception(exception4, string.Empty, string.Empty);
                throw new CustomErrorException("Error in Rpt05030421. " + exception4.Message);
            }
            }
        }

        /// <summary>
        /// Overload without a controller; it forwards RptLns together with a null controller.
        /// </summary>
        public static void Rpt05040331(string[] RptLns)
        {
            Rpt05040331(RptLns, null);
        }

    }
}
