/*
 * Builds two payroll reports and three print helpers, all as static members of the partial
 * PayrollReports class. Rpt05010466 reads the state's rate rows, gets each employee's quarterly
 * state wage through Ste_Wge, keeps employees with amounts, then prints a line and a drill-down
 * subreport for each, followed by totals. Rpt05050221 groups daily payroll rows by job and
 * employee into wage lines and job totals, then prints the job's equipment cost lines. Both store
 * the controller in mController for drill-downs, and both return early once PrintingStopLight
 * turns red. The Print_Alaska helpers fill an St string array and add into a totals array that is
 * passed in.
 */
using System;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Payroll;
using NorveTor.SQL;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing.Printing;



namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {

        /// <summary>
        /// Quarterly state wage report for the state and quarter chosen in Selection1. It can read
        /// the live tables or, when the prior-year checkbox is set, the snapshot tables for the
        /// previous payroll year. Controller is kept in mController so that each employee's
        /// drill-down subreport can reach it.
        /// </summary>
        public static void Rpt05010466(string[] RptLns, Controller Controller)
        {
            // Sum of the weeks worked by every printed employee; it is written formatted as
            // currency in the totals block.
            decimal totalWeeks = 0;
            string middleInitial = String.Empty;
            string lastName = String.Empty;
            string firstName = String.Empty;
            string socialSecurity = String.Empty;
            string employeeFields = String.Empty;
            decimal totalBase = 0;
            decimal totalStateTax = 0;
            decimal totalStateUnemployment = 0;
            decimal totalStateDeduction = 0;
            decimal totalStateWage = 0;
            // Number of employees kept so far, and also the last filled index of the 1-based dec*
            // arrays below.
            int selectedCount = 0;
            int weeksWorked = 0;
            string wageOption = String.Empty;
            decimal baseAmount = 0;
            decimal stateUnemployment = 0;
            decimal stateDeduction = 0;
            decimal otherAmount3 = 0;
            decimal otherAmount2 = 0;
            decimal otherAmount1 = 0;
            decimal stateTax = 0;
            decimal stateWage = 0;
            decimal employeeId = 0;
            int rowCount = 0;
            // Never assigned in this method, so it is still empty when it is passed to Fil_Kil_Fle
            // in the no-records branch.
            string tempFile = String.Empty;
            string employeeIdField = String.Empty;
            // Wage bases and rates from the payded rate rows of the chosen state; each stays 0
            // when its query returns no row.
            decimal surchargeWageBase = 0;
            decimal surchargeRate = 0;
            decimal uiWageBase = 0;
            decimal uiRate = 0;
            decimal ucWageBase = 0;
            int maxType = 0;
            decimal ucRate = 0;
            string sql = String.Empty;
            string rateFields = String.Empty;
            int quarter = 0;
            string state = String.Empty;
            string stateSql = String.Empty;
            string headerLine = String.Empty;
            int textHeight = 0;
            string headerText = String.Empty;
            string detailText = String.Empty;
            int employeeCount = 0;
            string whereFields = String.Empty;
            string calcFields = String.Empty;
            string fieldNames = String.Empty;
            string bottomRows = String.Empty;
            int subTextHeight = 0;
            string subWhere = String.Empty;
            mController = Controller;
            // Year-to-date subreport drawn under every employee line as its drill-down.
            string subReport = "05010431.RPF";  // Payroll Year-To-Date report

            int payrollYear = 0;
            // True when the prior-year checkbox (RptCk2) is 1; it switches every query to the
            // snapshot tables for payrollYear - 1.
            bool priorYear = false;
            try
            {
                // One connection is used for all queries and for the report writer calls, and the
                // using block releases it even when an exception leaves the method.
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Columns that Rpt_Chk_Scr checks before the report runs; the calc and where
                    // fields of the current report definition are appended to them.
                    fieldNames = "employ.recnum,employ.socsec,employ.fstnme,employ.lstnme,employ.midini,payded.maxtyp,payded.dftmax,payded.dftrte,payded.taxtyp,payded.clctyp";
                    fieldNames = fieldNames + ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                    fieldNames = fieldNames + ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";

                    // Test to see if there are records in the data.
                    calcFields = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    whereFields = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                    fieldNames = fieldNames + calcFields + whereFields;

                    // A result of -1 from Rpt_Chk_Scr stops the report silently: the stop light is
                    // set and nothing is printed or thrown.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref fieldNames) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The current payroll year comes from the dbprps record; a value that does not
                    // parse gives 0.
                    payrollYear = (int)MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
                    priorYear = ZalriRix.ReportManager.GlobalValues.RptCk2 == 1; // Prior year checkbox
                    // A payroll year of 0 means the year has never been closed, so there is no
                    // prior year to go back to and the run is refused.
                    if (payrollYear == 0 & priorYear == true)// Prior year
                    {
                        PrintingStopLight.IsRed = true;
                        throw (new CustomErrorException("Unable to run report for the prior year. The prior year is defined when you close the payroll year, but payroll has never been closed.\n\nClear the Prior Year checkbox and then try again."));
                    }
                    if (priorYear == true) // prior year
                    {
                        // The prior year is the year before the stored one; for example, a stored
                        // year of Y selects snapshot data tagged Y-1.
                        payrollYear = payrollYear - 1;
                    }
                    if (payrollYear > 0)
                    {
                        // The resolved year is appended to RepSel. A year of 0 adds nothing, and
                        // the check-date range on the drill-down filter is then skipped as well.
                        ZalriRix.ReportManager.GlobalValues.RepSel += payrollYear.ToString();
                    }


                    // Field slots for Rpt_Usg_Str are used from index 1. The detail line fills
                    // slots 1 to 4, and the totals block reuses slots 1 and 2.
                    string[] SelectedEmployees = new string[11];

                    // Get count of employees from snap shot for the prior year
                    if (priorYear == true)
                    {
                        // Employees in the snapshot for that year; if there are none, the year's
                        // data has been archived out of this database.
                        employeeCount = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(connection, "employ", String.Empty, payrollYear);
                        if (employeeCount == 0) // Are there any employees in snapshot
                        {
                            PrintingStopLight.IsRed = true;
                            throw (new CustomErrorException("Unable to run report for the prior year. Payroll data for " + payrollYear.ToString() + " was archived. Run this report from the payroll archive for that year."));
                        }
                    }
                    else
                    {
                        // For the current year every live employee is counted, so the arrays below
                        // have room for all of them.
                        employeeCount = MiddleMan.Dbs_Qry_Cnt(connection, "select recnum from employ");
                    }

                    // Initialize dynamic arrays
                    decimal[] decRecNumber = new decimal[employeeCount + 1];
                    // Parallel 1-based arrays with one slot per counted employee plus the unused
                    // slot 0, indexed by selectedCount.
                    decimal[] decStateWage = new decimal[employeeCount + 1];
                    decimal[] decStateDeduction = new decimal[employeeCount + 1];
                    decimal[] decStateUnemployment = new decimal[employeeCount + 1];
                    decimal[] decStateTax = new decimal[employeeCount + 1];
                    decimal[] decHours = new decimal[employeeCount + 1];
                    decimal[] decBase = new decimal[employeeCount + 1];

                    // Get column header
                    detailText = ZalriRix.ReportManager.GlobalValues.RptHdr;

                    // Parse the rpt headers
                    headerText = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    // Each pass adds the numeric value taken from the tab-delimited header text to
                    // textHeight, then consumes up to the line break. textHeight therefore starts
                    // as the total for all header lines.
                    while (headerText.Length > 0)
                    {
                        textHeight = (int)(textHeight + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref headerText, "\t")));
                        headerLine = MBString.Str_Nxt_Str(2, ref headerText, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // Get the State and Quarter from the user.

                    state = ZalriRix.ReportManager.ReportObjects.Selection1[1].Trim().ToUpper();
                    // Single quotes are doubled so the state code can sit inside the quoted SQL
                    // literals below.
                    stateSql = state.Replace("'", "''");
                    // A blank or zero quarter is rejected before any wage work starts.
                    quarter = (int)MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[2]);
                    if (quarter == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw (new CustomErrorException("Quarter is a required entry for this report."));
                    }

                    // Get the UC contribution information.

                    RowData RowRetVals5 = new RowData();
                    // The same three columns are read for the UC, UI and surcharge rows. The
                    // converted arrays are 1-based in this order: [1] maxtyp, [2] dftmax, [3]
                    // dftrte.
                    rateFields = "payded.maxtyp,payded.dftmax,payded.dftrte";
                    if (priorYear == true)
                    {
                        // Snapshot query for the UC row: tax type 9, calc type 3, this state,
                        // limited to the chosen payroll year.
                        sql = "Select " + rateFields + " from [dbo_SnapShot].[payded] where [taxtyp] = 9 And [clctyp] = 3 And [taxste] = '" + stateSql + " ' And [payrollyear] = " + payrollYear.ToString();
                        RowRetVals5 = MiddleMan_Extensions.ReadData_FromSnapShot(connection, sql, rateFields);
                    }
                    else
                    {
                        // Live query for the UC row; the stored state code is upper-cased to match
                        // the upper-cased selection.
                        sql = "Select " + rateFields + " from payded where taxtyp = 9 And clctyp = 3 And Ucase$(taxste) = '" + stateSql + " '";
                        RowRetVals5 = MiddleMan_Extensions.ReadData(connection, sql);
                    }
                    List<String> FldDta = RowRetVals5.GetFieldData();
                    string[] curFldDta = new string[4];
                    // Only the first matching row is used. With no row, ucRate and ucWageBase stay
                    // 0.
                    if (FldDta.Count > 0)
                    {
                        curFldDta = MBString.ConvertToStringArray(FldDta[0]);
                        ucRate = MBString.Str_Num_Val(curFldDta[3]); // dftrte
                        maxType = (int)MBString.Str_Num_Val(curFldDta[1]); // maxtyp
                        // When maxtyp is above 4 and the rate is positive, dftmax is turned into a
                        // wage base as 100 × dftmax / rate. For example, dftmax 270 and rate 2.7
                        // give 100 × 100 = 10000. Otherwise dftmax is used as the wage base
                        // itself, and a zero rate never reaches the division.
                        if (maxType > 4 && ucRate > decimal.Zero)
                        {
                            ucWageBase = 100 * (MBString.Str_Num_Val(curFldDta[2]) / ucRate);
                        }
                        else
                        {
                            ucWageBase = MBString.Str_Num_Val(curFldDta[2]); // dftmax
                        }
                    }


                    // Get the UI contribution information.

                    RowData RowRetVals06 = new RowData();
                    // Same lookup as the UC row, this time for tax type 8 with calc type 1, with
                    // the same wage base rule.
                    if (priorYear == true)
                    {
                        sql = "Select " + rateFields + " from [dbo_SnapShot].[payded] where [taxtyp] = 8 And [clctyp] = 1 And [taxste] = '" + stateSql + " ' And [payrollyear] = " + payrollYear.ToString();
                        RowRetVals06 = MiddleMan_Extensions.ReadData_FromSnapShot(connection, sql, rateFields);
                    }
                    else
                    {
                        sql = "Select " + rateFields + " from payded where taxtyp = 8 And clctyp = 1 And Ucase$(taxste) = '" + stateSql + " '";
                        RowRetVals06 = MiddleMan_Extensions.ReadData(connection, sql);
                    }
                    List<String> FldDta2 = RowRetVals06.GetFieldData();
                    // The array is replaced so that no values from the UC row carry over when this
                    // query returns no row.
                    curFldDta = new string[4];
                    if (FldDta2.Count > 0)
                    {
                        curFldDta = MBString.ConvertToStringArray(FldDta2[0]);
                        uiRate = MBString.Str_Num_Val(curFldDta[3]); // dftrte
                        maxType = (int)MBString.Str_Num_Val(curFldDta[1]); // maxtyp
                        if (maxType > 4 && uiRate > decimal.Zero)
                        {
                            uiWageBase = 100 * (MBString.Str_Num_Val(curFldDta[2]) / uiRate);
                        }
                        else
                        {
                            uiWageBase = MBString.Str_Num_Val(curFldDta[2]); // dftmax
                        }
                    }



                    // Get the SUTA added tax or surcharge contribution information.

                    RowData RowRetVals07 = new RowData();
                    // Surcharge row: tax type 10 for the state, with no calc type condition. Its
                    // wage base comes from the same maxtyp rule.
                    if (priorYear == true)
                    {
                        sql = "Select " + rateFields + " from [dbo_SnapShot].[payded] where [taxtyp] = 10 And [taxste] = '" + stateSql + " ' And [payrollyear] = " + payrollYear.ToString();
                        RowRetVals07 = MiddleMan_Extensions.ReadData_FromSnapShot(connection, sql, rateFields);
                    }
                    else
                    {
                        sql = "Select " + rateFields + " from payded where taxtyp = 10 And Ucase$(taxste) = '" + stateSql + " '";
                        RowRetVals07 = MiddleMan_Extensions.ReadData(connection, sql);
                    }
                    List<String> FldDta3 = RowRetVals07.GetFieldData();
                    curFldDta = new string[4];
                    if (FldDta3.Count > 0)
                    {
                        curFldDta = MBString.ConvertToStringArray(FldDta3[0]);
                        surchargeRate = MBString.Str_Num_Val(curFldDta[3]); // dftrte
                        maxType = (int)MBString.Str_Num_Val(curFldDta[1]); // maxtyp
                        if (maxType > 4 && surchargeRate > decimal.Zero)
                        {
                            surchargeWageBase = 100 * (MBString.Str_Num_Val(curFldDta[2]) / surchargeRate);
                        }
                        else
                        {
                            surchargeWageBase = MBString.Str_Num_Val(curFldDta[2]); // dftmax
                        }
                    }

                    // Get all employee ids in the alfnme sort.

                    RowData RowRetVals08 = new RowData();
                    employeeIdField = "employ.recnum";
                    if (priorYear == true)
                    {
                        // Employee ids ordered by last name and then first name; the report lines
                        // come out in this order.
                        sql = "Select " + employeeIdField + " From [dbo_SnapShot].[employ] Where [payrollyear] = " + payrollYear.ToString() + " Order by [employ].[lstnme], [employ].[fstnme]";
                        RowRetVals08 = MiddleMan_Extensions.ReadData_FromSnapShot(connection, sql, employeeIdField);
                    }
                    else
                    {
                        sql = "Select " + employeeIdField + " From employ Order by employ.lstnme, employ.fstnme";
                        RowRetVals08 = MiddleMan_Extensions.ReadData(connection, sql, false, out employeeIdField, false, false);
                    }
                    List<String> FldDta4 = RowRetVals08.GetFieldData();
                    rowCount = FldDta4.Count;
                    string[] EmpId = new string[2];
                    // With no employee rows at all, the else branch below throws "No employee
                    // records found!".
                    if (rowCount > 0)
                    {
                        foreach (string FldDta5 in FldDta4)
                        {
                            EmpId = MBString.ConvertToStringArray(FldDta5);
                            // Lets the UI process pending events, including a stop request that
                            // turns the light red. The report then returns without ending the
                            // report output.
                            Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed == true)
                            {
                                return;
                            }

                            // The converted row is 1-based, so [1] is the only selected column,
                            // recnum.
                            employeeId = MBString.Str_Num_Val(EmpId[1]);  // Employee ID

                            // Get the State wage and EE portions of the State taxes for the quarter for the employee.
                            Ste_Wge(connection, employeeId, quarter, payrollYear, priorYear, state, ref stateWage, ref stateTax, ref otherAmount1, ref otherAmount2, ref otherAmount3, ref stateDeduction, ref stateUnemployment, ucWageBase, surchargeWageBase, ref baseAmount, wageOption, ref weeksWorked);
                            // Because && binds tighter than ||, an employee is kept when state
                            // wage, state deduction or state unemployment is non-zero, or when
                            // baseAmount is non-zero while report format RptFmt is 4.
                            if (Math.Abs(stateWage) > 0 || Math.Abs(stateDeduction) > 0 || Math.Abs(stateUnemployment) > 0 || Math.Abs(baseAmount) > 0 && ZalriRix.ReportManager.GlobalValues.RptFmt == 4)
                            {
                                // The count is raised before storing, so the first kept employee
                                // goes to index 1 and slot 0 stays empty.
                                selectedCount = selectedCount + 1;
                                decRecNumber[selectedCount] = employeeId;
                                decStateWage[selectedCount] = stateWage;
                                decStateDeduction[selectedCount] = stateDeduction;
                                decStateUnemployment[selectedCount] = stateUnemployment;
                                decStateTax[selectedCount] = stateTax;
                                decHours[selectedCount] = weeksWorked;
                                decBase[selectedCount] = baseAmount;
                                // Running totals cover only the kept employees. totalWeeks is
                                // summed later, in the print loop.
                                totalStateWage = totalStateWage + stateWage;
                                totalStateDeduction = totalStateDeduction + stateDeduction;
                                totalStateUnemployment = totalStateUnemployment + stateUnemployment;
                                totalStateTax = totalStateTax + stateTax;
                                totalBase = totalBase + baseAmount;
                            }
                            // Replaces EmpId with a fresh array of the same size.
                            EmpId = new string[EmpId.GetUpperBound(0) + 1];
                        } // Loop thru array
                        // Second pass: prints every kept employee in the name order gathered
                        // above.
                        for (int ii = 1; ii <= selectedCount; ii++)
                        {
                            employeeId = decRecNumber[ii];
                            if (priorYear == true)
                            {
                                // A prior-year run reads the identity fields from that year's
                                // snapshot. An empty result falls through to the live employ table
                                // just below.
                                employeeFields = ZalriRix.DataAccess.MiddleMan.GetField_FromSnapShot(connection, "employ", "socsec,fstnme,lstnme,midini", employeeId.ToString(), "recnum", payrollYear);
                            }
                            if (employeeFields.Length == 0)
                            {
                                employeeFields = ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "socsec,fstnme,lstnme,midini", employeeId.ToString(), "recnum");
                            }
                            // GetField returns the four columns tab-separated in the requested
                            // order, and each Str_Nxt_Str call takes the next one off the front.
                            socialSecurity = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            firstName = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            lastName = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            middleInitial = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            // Identifiers of 3 characters or fewer print blank, whatever the mask
                            // setting.
                            if (socialSecurity.Length > 3)
                            {
                                // When the mask checkbox RptCk1 is set, only the tail of the
                                // number is shown.
                                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1) // mask ss#
                                {
                                    if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion == true)
                                    {
                                        // Canada keeps the last 3 digits; for example, a number
                                        // ending 789 prints as XXX-XXX-789.
                                        SelectedEmployees[1] = "XXX-XXX-" + socialSecurity.Substring(socialSecurity.Length - 3); // Canada has a 9-digit SIN number
                                    }
                                    else // USA
                                    {
                                        // The US format keeps the last 4 digits; for example,
                                        // 123456789 prints as XXX-XX-6789.
                                        SelectedEmployees[1] = "XXX-XX-" + socialSecurity.Substring(socialSecurity.Length - 4);
                                    }
                                }
                                else
                                {
                                    SelectedEmployees[1] = socialSecurity;
                                }
                            }
                            else
                            {
                                SelectedEmployees[1] = "";
                            }
                            // Name as "Last, First M"; an empty middle initial leaves a trailing
                            // space.
                            SelectedEmployees[2] = lastName + ", " + firstName + " " + middleInitial;
                            SelectedEmployees[3] = MBString.Str_Fmt_Num(decStateWage[ii], 0);
                            // decHours holds the weeks worked from Ste_Wge, not hours.
                            SelectedEmployees[4] = MBString.Str_Fmt_Num(decHours[ii], 0);
                            totalWeeks = totalWeeks + decHours[ii];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "employ*socsec,employ*empnme,employ*grswge,employ*wkswrk", RptLns[1], SelectedEmployees, ref detailText, ref textHeight, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            // Now print subreports out for source or info for totals
                            bottomRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, detailText, ref subTextHeight);
                            // The subreport is limited to this employee's checks in the chosen
                            // quarter.
                            subWhere = "employ.recnum = " + employeeId.ToString() + " And payrec.qtrnum = " + quarter.ToString();
                            if (payrollYear > 0)
                            {
                                // Adds the check-date range of the payroll year: from January 1 of
                                // the year up to, but not including, January 1 of the next year.
                                // The # delimiters are Access date literals.
                                subWhere = subWhere + " And payrec.chkdte >= #01/01/" + payrollYear.ToString() + "# And payrec.chkdte < #01/01/" + (payrollYear + 1).ToString() + "#";
                            }
                            if (state.Length > 0)
                            {
                                // State filter with the quoted, escaped state code.
                                subWhere = subWhere + " And payrec.taxste = '" + stateSql + " '";
                            }
                            // Renders the year-to-date subreport under the employee line, using
                            // mController and the filter built above.
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mController, ref subTextHeight, "", "employ*grswge", subReport, subWhere, false);
                        } // Loop thru table and print

                        // The totals block reuses slots 1 and 2: total state wage, then total
                        // weeks, both formatted as currency.
                        SelectedEmployees[1] = MBString.Str_Fmt_Cur(totalStateWage);
                        SelectedEmployees[2] = MBString.Str_Fmt_Cur(totalWeeks);

                        // Now write the total lines to the report.

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref detailText, ref textHeight);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], SelectedEmployees, ref detailText, ref textHeight, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "employ*grswge,employ*wkswrk", RptLns[3], SelectedEmployees, ref detailText, ref textHeight, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.ftr);

                        // Finish off the report.

                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref detailText);
                    } // Have we found any records?
                    else
                    {
                        MBFile.Fil_Kil_Fle(tempFile);
                        // With no employee rows, the stop light is set and the run fails with a
                        // message instead of printing.
                        PrintingStopLight.IsRed = true;
                        throw (new CustomErrorException("No employee records found!"));
                    }
                }
            }catch (CustomErrorException ex)
            {
                // Errors raised on purpose by this method, and no-record errors, are logged and
                // passed on to the caller unchanged.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and wrapped in a CustomErrorException that names
                // this report, so callers only see that type.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt05010466. " + ex.Message);

            }
        }


        /// <summary>
        /// Overload without a controller. mController is then set to null for the drill-down calls.
        /// </summary>
        public static void Rpt05010466(string[] RptLns) { Rpt05010466(RptLns, null); }

        /// <summary>
        /// Formats one time card line into St and adds its hours, base and the four contribution
        /// columns into RcdTtl[1..6]. St and RcdTtl are shared across calls, which is why fields
        /// unused by some pay types are cleared below. FldDta is 1-based: [13] employee record,
        /// [19] hours, [20] payroll number, [21] pay type record, [22] pay group, [23] rate or
        /// amount.
        /// </summary>
        private static void Print_Alaska_Line_Details(NorveTor.SQL.Connection  connection,string[] St, string[] FldDta, decimal[] RcdTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, List<PayType> payTypes)

        {

            decimal BenCor = 0;
            decimal BenHea = 0;
            decimal BenVac = 0;
            decimal BenSic = 0;
            decimal BenHol = 0;
            decimal BenSck = 0;
            decimal BenStu = 0;
            decimal BenLnr = 0;
            decimal BenPen = 0;
            decimal BenOth = 0;
            decimal PayPst = 0;
            decimal EmpNum = 0;
            decimal PayGrp = 0;
            int Typ = 0;

            // Columns 1 to 3 (payroll number, trade and pay type) are set for every line, whatever
            // the pay type.
            St[1] = FldDta[20]; // Payroll Number
            EmpNum = MBString.Str_Num_Val(FldDta[13]); // Employee record
                                                       // Get the Pay Type Description.
            Typ = (int)MBString.Str_Num_Val(FldDta[21]);

            // Maps the line's pay type record to its system pay type. If no record matches,
            // FirstOrDefault gives the default value, and neither switch below then writes
            // anything.
            var systemPayType = payTypes.Where(x => x.RecordNumber == Typ).Select(x => x.SystemPayType).FirstOrDefault();

            // The printed name is the abbreviation of the pay type marked as default for that
            // system type, so every pay type sharing a system type prints under one name.
            var paytypeDescription = payTypes.Where(x => x.SystemPayType == systemPayType && x.IsDefaultForSystempayType).Select(x => x.AbbreviatedName).FirstOrDefault();

            // Get the trade from the pay group, or from the employee's position.
            PayGrp = MBString.Str_Num_Val(FldDta[22]);
            // The trade comes from the pay group's work class when a pay group is set. Otherwise
            // it is the name of the employee's position.
            if (PayGrp > 0)
            {
                St[2] = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paygrp", "wrkcls", PayGrp.ToString(), "recnum");
            }
            else
            {
                PayPst = MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "employ", "paypst", EmpNum.ToString(), "recnum"));
                St[2] = ZalriRix.DataAccess.MiddleMan.GetField(connection, "paypst", "pstnme", PayPst.ToString(), "recnum");
            }
            // Ben_Rte fills the ten rates by ref for this pay group, system pay type and employee;
            // four of them are used below as per-hour amounts.
            Ben_Rte(connection, PayGrp, systemPayType, EmpNum, ref BenLnr, ref BenSck, ref BenStu, ref BenSic, ref BenCor, ref BenHol, ref BenPen, ref BenHea, ref BenVac, ref BenOth);

            St[3] = paytypeDescription; // Pay Type	

            switch (systemPayType)
            {
                case (int)PayType.SystemPayTypes.REG: // Regular
                case (int)PayType.SystemPayTypes.OTE: // Overtime earning Export (1x earning)
                case (int)PayType.SystemPayTypes.DTE: // Doubletime earning Export (2x earning factor)
                case (int)PayType.SystemPayTypes.DDD: // Tips declared
                    // Hour-based types: base = hours × rate. For example, 40 hours at 25 gives
                    // 1000. RcdTtl[1] adds hours and RcdTtl[2] adds base.
                    St[4] = FldDta[19]; // hours
                    St[5] = FldDta[23]; // rate
                    St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[19]) * MBString.Str_Num_Val(FldDta[23]), 0); // Base = Hourly rate x Hours
                    // The totals add the value parsed back from the formatted text, so they match
                    // what is printed.
                    RcdTtl[1] = RcdTtl[1] + MBString.Str_Num_Val(St[4]); // tot hrs
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]); // tot base
                    break;
                case (int)PayType.SystemPayTypes.ONE: //(Regular Expenses) change from (NE) to (RE) (1x non-factorable)
                    St[4] = FldDta[19]; // hours
                    St[5] = FldDta[23]; // rate
                    St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[19]) * MBString.Str_Num_Val(FldDta[23]), 0); // Base = Hourly rate x hrs
                    RcdTtl[1] = RcdTtl[1] + MBString.Str_Num_Val(St[4]); // tot hrs
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]); // tot base
                    break;
                case (int)PayType.SystemPayTypes.OTN: // Overtime non-earning Export (0.5x non-earning)
                    St[4] = FldDta[19]; // hours
                    St[5] = FldDta[23]; // rate
                    St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[19]) * MBString.Str_Num_Val(FldDta[23]), 0); // Hourly Rate x hrs
                    RcdTtl[1] = RcdTtl[1] + MBString.Str_Num_Val(St[4]); // tot hrs
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]); // tot base
                    break;
                case (int)PayType.SystemPayTypes.DDN: // Tips reported (1x non-earning)
                    // Amount-only types: the value in FldDta[23] is the base itself, and no hours
                    // are added to RcdTtl[1].
                    St[6] = FldDta[23]; // base
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]); // tot base
                    break;
                case (int)PayType.SystemPayTypes.IDD: // Imputed interest taxable as income
                    St[6] = FldDta[23]; // base
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]); // tot base
                    break;
            }



            switch (systemPayType)
            {
                case (int)PayType.SystemPayTypes.REG: // Regular
                case (int)PayType.SystemPayTypes.OTE: // Overtime earning Export (1x factorable)
                case (int)PayType.SystemPayTypes.DTE: // Doubletime earning Export (2x factorable)
                case (int)PayType.SystemPayTypes.ONE: //(RE) Regular Expenses (1x non factorable)
                case (int)PayType.SystemPayTypes.OTN: // Overtime non-earning Export (.5x non factorable)
                case (int)PayType.SystemPayTypes.DDD: // Tips Declared (1x factorable)
                    // Each contribution is its rate × the line's hours. For example, a BenLnr rate
                    // of 1.5 on 40 hours gives 60 in column 7. Columns 7 to 10 use BenLnr, BenStu,
                    // BenSck and BenSic, and their values go into RcdTtl[3..6].
                    St[7] = MBString.Str_Fmt_Num(BenLnr * MBString.Str_Num_Val(FldDta[19]), 0); // vac contrb for line
                    St[8] = MBString.Str_Fmt_Num(BenStu * MBString.Str_Num_Val(FldDta[19]), 0); // pension cntrb for line
                    St[9] = MBString.Str_Fmt_Num(BenSck * MBString.Str_Num_Val(FldDta[19]), 0); // health contrb for line
                    St[10] = MBString.Str_Fmt_Num(BenSic * MBString.Str_Num_Val(FldDta[19]), 0); // other contrb for line
                    RcdTtl[3] = RcdTtl[3] + MBString.Str_Num_Val(St[7]); // vac total for record
                    RcdTtl[4] = RcdTtl[4] + MBString.Str_Num_Val(St[8]); // pension total for record
                    RcdTtl[5] = RcdTtl[5] + MBString.Str_Num_Val(St[9]); // health total for record
                    RcdTtl[6] = RcdTtl[6] + MBString.Str_Num_Val(St[10]); // Other total for record
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[8], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
                case (int)PayType.SystemPayTypes.DDN: // Tips Reported (1x non factorable)
                case (int)PayType.SystemPayTypes.IDD: // Interest Taxable as income (1x non factorable)
                    // Amount-only lines have no hours, rate or contributions. Those slots are
                    // blanked so that values from an earlier line in the shared St array do not
                    // print.
                    St[4] = "";
                    St[5] = "";
                    for (int ii = 7; ii <= 10; ii++)
                    {
                        St[ii] = "";
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr); // Without hours 
                    break;
            }
        }

        private static void Print_Alaska_Employee_Ttl(NorveTor.SQL.Connection connection,string[] St, decimal[] curEmpTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {

            // Print the employee totals to the report.

            string NullStr = string.Empty;
            // Only slots 1 to 6 of St are overwritten here; slots from 7 up keep what the last
            // detail line left.
            for (int ii = 1; ii <= 6; ii++)
            {
                St[ii] = MBString.Str_Fmt_Num(curEmpTtl[ii], 0);
            }
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "9,10", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, NullStr, RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other", RptLns[12], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.stt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, NullStr, RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
        private static void Print_Alaska_Record_Ttl(NorveTor.SQL.Connection connection, string[] St, decimal[] RcdTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {

            // Print the record totals to the report.

            string NullStr = string.Empty;
            for (int ii = 1; ii <= 6; ii++)
            {
                St[ii] = MBString.Str_Fmt_Num(RcdTtl[ii], 0);
            }
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "9,10", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, NullStr, RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.rtt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, NullStr, RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }

        /// <summary>
        /// Overload without a controller. mController is then set to null for the drill-down calls.
        /// </summary>
        public static void Rpt05050221(string[] RptLns) { Rpt05050221(RptLns, null); }

        /// <summary>
        /// Daily payroll by job: per job, one line per employee with regular, overtime and premium
        /// hours, wages, pieces and other pay (by the line's pay type), the job's totals, then its
        /// equipment lines (operated, standby and idle hours at each unit's rates) and their total,
        /// each job on its own page. Rows must come sorted by job and employee.
        /// </summary>
        public static void Rpt05050221(string[] RptLns, Controller Controller)
        {
            // RunRis holds the placeholder values for each printed line from slot 1. It is
            // refilled for employee lines, job totals, equipment lines and equipment totals in
            // turn.
            string[] RunRis = new string[11];
            // TotRun[1..6] are the job totals for the wage columns; slots 1 to 4 are later reused
            // for the equipment totals.
            decimal[] TotRun = new decimal[7];
            // DetSel for each employee: [1..3] hours of pay types 1 to 3, [4] pieces, [5] other
            // pay, [6] wages for the hours.
            decimal[] DetSel = new decimal[7];
            decimal[] EqpRun = new decimal[4];
            decimal[] RunEqp = new decimal[5];
            string Filter = string.Empty;
            int BotRow = 0;
            bool StpRpt = false;
            // Template of the job heading line. It is changed for every job and put back once the
            // loop ends.
            string JobStr = RptLns[10];

            mController = Controller;
            // The drill-down option is set before any database call.
            DDManager.SetDrillDownReportOption("05050221");
            try
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The report's own field list plus the job, employee and equipment columns,
                    // checked by Rpt_Chk_Scr the same way as in the quarterly report.
                    string FldNams = GlobalValues.AllFld;
                    FldNams += ",actrec.jobnme,employ.fstnme,employ.midini,employ.lstnme,dlypyr.opreqp,dlypyr.eqpunt,dlypyr.oprhrs,dlypyr.stdhrs,dlypyr.idlhrs";
                    FldNams += ",eqpmnt.oprcst,eqpmnt.stbcst,eqpmnt.idlcst,eqpmnt.eqpnme";
                    FldNams = FldNams + StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();
                    if (StandardReports.Rpt_Chk_Scr(ref FldNams) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The base header is saved in StrTmp so each job can start its page header
                    // again from it.
                    GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                    string StrTmp = GlobalValues.RptHdr;
                    string VrbStr = GlobalValues.RptHdr;
                    string HdrLns = GlobalValues.RptHdr;
                    int HndErr = 0;
                    // Adds up the header heights into HndErr. IntMdl keeps that start value so the
                    // height can be reset for every job.
                    while (HdrLns.Length > 0)
                    {
                        HndErr = (int)(HndErr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLns, "\t")));
                        MBString.Str_Nxt_Str(2, ref HdrLns, GlobalValues.CrtLnf);
                    }
                    int IntMdl = HndErr;
                    // The selection text is saved here and put back after each equipment filter is
                    // built.
                    string ChkVrb = GlobalValues.RepSel;

                    string QryFlds;
                    // Rows of the report query, each as tab-joined text. The grouping below
                    // requires them sorted by job ([1]) and then employee ([3]).
                    List<string> rows = connection.ReadData(GlobalValues.RptSql, false, out QryFlds, false, false).GetFieldData();
                    if (rows.Count == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    int row = 0;
                    // Converted rows are 1-based: [1] job, [3] employee, [4] pay type, [5] hours,
                    // [6] rate or amount, [7] pieces, [8] piece rate.
                    string[] C_VarSet = MBString.ConvertToStringArray(rows[row]);
                    while (row < rows.Count)
                    {
                        // A fresh job starts with zeroed totals, the header height from before the
                        // loop and the base page header.
                        TotRun = new decimal[7];
                        HndErr = IntMdl;
                        GlobalValues.RptHdr = StrTmp;
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            // A stop request breaks out before the next job, and StpRpt then skips
                            // ending the report.
                            StpRpt = true;
                            break;
                        }
                        decimal JobNum = MBString.Str_Num_Val(C_VarSet[1]);
                        // Job label as "number - name", with the name taken from actrec.
                        RunRis[1] = JobNum.ToString().Trim() + " - " + MiddleMan.GetField(connection, "actrec", "jobnme", JobNum.ToString(), "recnum");
                        // PrcChk follows the job of the current row; once it differs from JobNum,
                        // this job's loop ends.
                        decimal PrcChk = JobNum;
                        // The job heading (line 10) joins the page header of this job.
                        RptLns[10] = JobStr.Replace("dlypyr*jobnme", RunRis[1]);
                        GlobalValues.RptHdr = StrTmp + RptLns[10] + GlobalValues.CrtLnf;
                        VrbStr = GlobalValues.RptHdr;
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[1], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                        GlobalValues.PagRpc = 1;
                        // One pass of this loop for each employee group within the job.
                        while (PrcChk == JobNum)
                        {
                            decimal SlfKey = MBString.Str_Num_Val(C_VarSet[3]);
                            decimal SlfChk = SlfKey;
                            DetSel = new decimal[7];
                            // Adds every row of one employee in this job into DetSel, then stops
                            // when the employee or the job changes.
                            while (SlfKey == SlfChk && PrcChk == JobNum)
                            {
                                // Pay types 1 to 3 are hours with their wages; 4 to 6 wages only;
                                // 7 pieces at the piece rate; 8 and 9 flat amounts.
                                switch ((int)MBString.Str_Num_Val(C_VarSet[4]))
                                {
                                    case 1:
                                    case 2:
                                    case 3:
                                        // Pay types 1 to 3 add their hours to the matching DetSel
                                        // slot and hours × rate to the wages in slot 6. For
                                        // example, type 2 with 8 hours at 30 adds 8 to DetSel[2]
                                        // and 240 to DetSel[6].
                                        DetSel[(int)MBString.Str_Num_Val(C_VarSet[4])] += MBString.Str_Num_Val(C_VarSet[5]);
                                        DetSel[6] += MBString.Str_Num_Val(C_VarSet[5]) * MBString.Str_Num_Val(C_VarSet[6]);
                                        break;
                                    case 4:
                                    case 5:
                                    case 6:
                                        // Types 4 to 6 add only hours × rate, into other pay.
                                        DetSel[5] += MBString.Str_Num_Val(C_VarSet[5]) * MBString.Str_Num_Val(C_VarSet[6]);
                                        break;
                                    case 7:
                                        DetSel[4] += MBString.Str_Num_Val(C_VarSet[7]);
                                        // Type 7 counts pieces and adds pieces × piece rate to
                                        // other pay. For example, 100 pieces at 0.5 add 100 to
                                        // DetSel[4] and 50 to DetSel[5].
                                        DetSel[5] += MBString.Str_Num_Val(C_VarSet[7]) * MBString.Str_Num_Val(C_VarSet[8]);
                                        break;
                                    case 8:
                                    case 9:
                                        // Types 8 and 9 add the value in column 6 directly as an
                                        // amount. Any other type adds nothing, but its row is
                                        // still used up.
                                        DetSel[5] += MBString.Str_Num_Val(C_VarSet[6]);
                                        break;
                                }
                                row++;
                                if (row >= rows.Count)
                                {
                                    C_VarSet = new string[C_VarSet.GetUpperBound(0) + 1];
                                    // After the last row, -1 is used as the key for both employee
                                    // and job so that both loops end. The row array is replaced by
                                    // an empty one of the same size.
                                    SlfKey = -1;
                                    PrcChk = -1;
                                }
                                else
                                {
                                    C_VarSet = MBString.ConvertToStringArray(rows[row]);
                                    SlfKey = MBString.Str_Num_Val(C_VarSet[3]);
                                    PrcChk = MBString.Str_Num_Val(C_VarSet[1]);
                                }
                            }
                            // An employee whose amounts are all zero gets no line and no
                            // drill-down.
                            if (DetSel[1] != 0 || DetSel[2] != 0 || DetSel[3] != 0 || DetSel[4] != 0 || DetSel[5] != 0 || DetSel[6] != 0)
                            {
                                string strNm = MiddleMan.GetField(connection, "employ", "fstnme,midini,lstnme", SlfChk.ToString(), "recnum");
                                string strFstNm = MBString.Str_Nxt_Str(1, ref strNm, "\t");
                                string strNmMidIni = MBString.Str_Nxt_Str(1, ref strNm, "\t");
                                string strLstNm = MBString.Str_Nxt_Str(1, ref strNm, "\t");
                                RunRis[1] = SlfChk.ToString().Trim();
                                // The middle initial is left out when empty, so the name never has
                                // a double space.
                                RunRis[2] = strNmMidIni == "" ? strFstNm + " " + strLstNm : strFstNm + " " + strNmMidIni + " " + strLstNm;
                                for (int i = 1; i <= 3; i++)
                                {
                                    // Slots 3 to 5 print the three hour kinds; slot 6 the wages
                                    // from DetSel[6]; slot 7 pieces; slot 8 other pay. Each value
                                    // is also added to the matching job total.
                                    RunRis[i + 2] = MBString.Str_Fmt_Num(DetSel[i]);
                                    TotRun[i] += DetSel[i];
                                }
                                RunRis[6] = MBString.Str_Fmt_Num(DetSel[6]);
                                TotRun[4] += DetSel[6];
                                RunRis[7] = MBString.Str_Fmt_Num(DetSel[4]);
                                TotRun[5] += DetSel[4];
                                RunRis[8] = MBString.Str_Fmt_Num(DetSel[5]);
                                TotRun[6] += DetSel[5];
                                ReportUtilities.Rpt_Usg_Str(connection, "dlypyr*empnum,dlypyr*empnme,dlypyr*reghrs,dlypyr*ovrhrs,dlypyr*prmhrs,dlypyr*ttlwge,dlypyr*pieces,dlypyr*othwge", RptLns[2], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                                string BotRlns = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, VrbStr, ref BotRow);
                                // The employee drill-down is limited to this job and employee.
                                string DrlFlt = "dlypyr.jobnum = " + JobNum.ToString() + " And dlypyr.empnum = " + SlfChk.ToString();
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], BotRlns, mController, ref BotRow, "", "dlypyr*empnum", "70000018.RPF", DrlFlt, false);
                            }
                        }
                        ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, GlobalValues.RptHdr, ref VrbStr, ref HndErr);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                        for (int i = 1; i <= 6; i++)
                        {
                            RunRis[i] = MBString.Str_Fmt_Cur(TotRun[i]);
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "dlypyr*reghrs,dlypyr*ovrhrs,dlypyr*prmhrs,dlypyr*ttlwge,dlypyr*pieces,dlypyr*othwge", RptLns[4], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);

                        // Equipment of the job, within the pay date selection.
                        ReportUtilities.Rpt_Whr_Rpt(connection, "dlypyr.paydte", ref Filter);
                        GlobalValues.RepSel = ChkVrb;
                        List<string> eqpRows;
                        using (Command command = connection.CreateCommand())
                        {
                            // The job number is bound as a parameter, and a non-empty date filter
                            // is joined with " And " in front of it.
                            command.SetParameter("@jobnum", JobNum);
                            DataTable table = command.FillTable("Select dlypyr.opreqp,dlypyr.eqpunt,dlypyr.oprhrs,dlypyr.stdhrs,dlypyr.idlhrs from dlypyr Where " +
                                (Filter == "" ? "" : Filter + " And ") + "dlypyr.jobnum = @jobnum And dlypyr.opreqp > 0 Order By dlypyr.opreqp");
                            // Each row becomes tab-joined text in the invariant culture, so
                            // decimals always use '.' whatever the machine's culture.
                            eqpRows = table.Rows.Cast<DataRow>().Select(r => string.Join("\t", r.ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))).ToList();
                        }
                        // TotRun[1..4] are cleared for reuse as equipment totals; slots 5 and 6
                        // are not printed again.
                        TotRun[1] = 0;
                        TotRun[2] = 0;
                        TotRun[3] = 0;
                        TotRun[4] = 0;
                        if (eqpRows.Count > 0)
                        {
                            // The equipment heading is printed only when the job has equipment
                            // rows.
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref VrbStr, ref HndErr);
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                            int e = 0;
                            while (e < eqpRows.Count)
                            {
                                // A leading tab makes the split 1-based: [1] equipment, [2] unit,
                                // [3] operated, [4] standby and [5] idle hours.
                                string[] EqpDivTxt = ("\t" + eqpRows[e]).Split('\t');
                                decimal EqpKey = MBString.Str_Num_Val(EqpDivTxt[1]);
                                decimal EqpChk = EqpKey;
                                // The unit's operated, standby and idle rates are read once per
                                // equipment group.
                                string EqpStr = MiddleMan.GetField(connection, "eqpmnt", "oprcst,stbcst,idlcst", EqpKey.ToString(), "recnum");
                                EqpRun[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpStr, "\t"));
                                EqpRun[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpStr, "\t"));
                                EqpRun[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpStr, "\t"));
                                RunEqp = new decimal[5];
                                int EqpDiv = 0;
                                // Rows are ordered by equipment, so this loop adds up all of one
                                // unit's rows; a key of -1 after the last row ends it.
                                while (EqpChk == EqpKey)
                                {
                                    // Operated, standby and idle hours, each at its own rate.
                                    EqpDiv = (int)MBString.Str_Num_Val(EqpDivTxt[2]);
                                    for (int k = 1; k <= 3; k++)
                                    {
                                        // RunEqp[1..3] add up each kind of hours, and RunEqp[4]
                                        // adds hours × rate. For example, 5 operated at 40, 2
                                        // standby at 10 and 1 idle at 5 give a cost of 225.
                                        RunEqp[k] += MBString.Str_Num_Val(EqpDivTxt[k + 2]);
                                        RunEqp[4] += MBString.Str_Num_Val(EqpDivTxt[k + 2]) * EqpRun[k];
                                    }
                                    e++;
                                    if (e >= eqpRows.Count)
                                    {
                                        EqpKey = -1;
                                    }
                                    else
                                    {
                                        EqpDivTxt = ("\t" + eqpRows[e]).Split('\t');
                                        EqpKey = MBString.Str_Num_Val(EqpDivTxt[1]);
                                    }
                                }
                                RunRis[1] = EqpChk.ToString().Trim();
                                RunRis[2] = MiddleMan.GetField(connection, "eqpmnt", "eqpnme", EqpChk.ToString(), "recnum");
                                string[] unitNames = { "0 - None", "1 - Hours", "2 - Days", "3 - Weeks", "4 - Months", "5 - Miles" };
                                // Units 0 to 5 get a label; any other value sets no label here.
                                if (EqpDiv >= 0 && EqpDiv < unitNames.Length)
                                {
                                    RunRis[3] = unitNames[EqpDiv];
                                }
                                for (int i = 1; i <= 4; i++)
                                {
                                    RunRis[i + 3] = MBString.Str_Fmt_Num(RunEqp[i]);
                                }
                                ReportUtilities.Rpt_Usg_Str(connection, "dlypyr*opreqp,dlypyr*eqpdsc,dlypyr*linunt,dlypyr*opramt,dlypyr*stbamt,dlypyr*idlamt,dlypyr*cstamt", RptLns[7], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                                string BotRlns = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, VrbStr, ref BotRow);
                                // The equipment drill-down is limited to this job and unit.
                                string DrlFlt = "dlypyr.jobnum = " + JobNum.ToString() + " And dlypyr.opreqp = " + EqpChk.ToString();
                                ReportUtilities.CodedReportMiracleWorker(RptLns[7], BotRlns, mController, ref BotRow, "", "dlypyr*opreqp", "70000019.RPF", DrlFlt, false);
                                for (int i = 1; i <= 4; i++)
                                {
                                    TotRun[i] += RunEqp[i];
                                }
                            }
                            ReportUtilities.Rpt_Wid_Orp(connection, "8,9", RptLns, GlobalValues.RptHdr, ref VrbStr, ref HndErr);
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                            for (int i = 1; i <= 4; i++)
                            {
                                RunRis[i] = MBString.Str_Fmt_Cur(TotRun[i]);
                            }
                            ReportUtilities.Rpt_Usg_Str(connection, "dlypyr*opramt,dlypyr*stbamt,dlypyr*idlamt,dlypyr*cstamt", RptLns[9], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr, PageObject.eRowType.kSingleRow);
                        }
                        // Starts a new page after every job, whether or not it had equipment.
                        ReportUtilities.Rpt_New_Pge(connection, ref VrbStr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    }
                    if (!StpRpt)
                    {
                        ReportUtilities.Rpt_End_Rpt(connection, ref VrbStr);
                    }
                    // Restores the job heading template, which was replaced for each job above.
                    RptLns[10] = JobStr;
                }
            }
            catch (CustomErrorException e)
            {
                // Errors raised on purpose, including the no-rows case, are logged and passed on
                // unchanged.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception e)
            {
                // Any other failure is logged and wrapped in a CustomErrorException that names
                // this report.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw new CustomErrorException("Error in Rpt05050221. " + e.Message);
            }
        }
    }
}
