/*
 * Builds a quarterly state wage summary with drill-down links. It checks the report selection,
 * decides whether to read the live tables or the prior-year snapshot, and looks up the state's SDI
 * and SUI rates from the deduction table. It then walks every employee in last-name, first-name
 * order, and GetStateWages returns each employee's quarter amounts through ref parameters. Only
 * employees with a nonzero amount go into parallel 1-based arrays, while running totals build up.
 * A second pass looks up names and social security numbers, writes one detail row per kept
 * employee with a drill-down to the payroll record report, then writes the totals and footer.
 */
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.System.PayrollMaintenance;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess;
using ZalriRix.SQL;
using ZalriRix.PathUtilities;
using ZalriRix.BusinessObjects;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;


namespace ZalriRix.Reporting
{
    /// <summary>
    /// Container class for reports
    /// </summary>
    public partial class PayrollReports
    {
        #region Methods

        /// <summary>
        /// Used to print reports
        /// </summary>
        /// <param name="RptLns">Report Lines</param>
        /// <param name="Controller">Report Controller Object</param>
        public static void Rpt05010461(System.String[] RptLns, ZalriRix.DrillDown.Controller Controller)
        {
            // Working variables for the whole run; the per-employee amounts are passed by ref to
            // GetStateWages on each pass, while the total values add up only over kept employees.
            string middleInitial = string.Empty;
            string lastName = string.Empty;
            string firstName = string.Empty;
            string socialSecurity = string.Empty;
            string employeeFields = string.Empty;
            int employeeCount = 0;
            string additionalCriteria = string.Empty;

            decimal grossWages = 0;
            decimal suiWages = 0;
            decimal taxableWages = 0;
            decimal sdiWages = 0;
            decimal sdiAmount = 0;
            decimal totalWages = 0;
            decimal totalSuiWages = 0;
            decimal totalTaxableWages = 0;
            decimal totalSdiWages = 0;
            decimal totalSdiAmount = 0;
            decimal otherAmount1 = 0;
            decimal otherAmount2 = 0;
            decimal otherAmount3 = 0;
            decimal otherAmount4 = 0;
            decimal employeeRecordNumber = 0;
            int employeeRowCount = 0;
            string employeeFieldList = string.Empty;
            decimal suiRate = 0;
            decimal suiMaximum = 0;
            decimal sdiRate = 0;
            decimal sdiMaximum = 0;
            int maximumType = 0;
            string sqlText = string.Empty;
            string deductionFields = string.Empty;
            int quarter = 0;
            string stateCode = string.Empty;
            int lineCount = 0;
            string headerText = string.Empty;
            string reportText = string.Empty;
            int employeeTotal = 0;
            string whereFields = string.Empty;
            string calculatedFields = string.Empty;
            string fieldList = string.Empty;
            string bottomRows = string.Empty;
            int bottomRowIndex = 0;
            string drillDownCriteria = string.Empty;

            // Stores the controller in the class-level mController field, which every detail row's
            // drill-down uses later; the single-argument overload passes null here.
            mController = Controller;

            // Report file name handed to CodedReportMiracleWorker for every detail row's
            // drill-down.
            string gMsgFileName = "05010431.RPF";      //payded
            // gIsPriorYear and gPriorYear decide both which tables are read and the year range
            // added to the drill-down criteria.
            bool gIsPriorYear = false;
            int gPriorYear = 0;

            /*******************************************
            DrillDown report that prints state summary
            *******************************************/

            ZalriRix.DrillDown.DDManager.SetDrillDownReportOption("05010461");

            // Every CustomErrorException thrown inside this block, including the validation errors
            // below, goes through the first catch, where it is logged and rethrown; other
            // exceptions are wrapped.
            try
            {
                // One connection serves the whole report and is disposed when the block exits,
                // including on the early returns.
                using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    /***********************************

                    Set fields to use to drill down to 
                    the payrec report 
                        
                    **********************************/

                    ///////////////////////////////////////////////////////////
                    // Get and Assign Report Objects
                    ///////////////////////////////////////////////////////////
                    fieldList = "employ.recnum,employ.socsec,employ.fstnme,employ.lstnme,employ.midini,payded.maxtyp,payded.dftmax,payded.dftrte,payded.taxtyp,payded.clctyp";
                    fieldList += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                    fieldList += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";

                    calculatedFields = StandardReports.Rpt_Fld_Clc();
                    whereFields = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

                    // The calculated and where fields from StandardReports are appended so
                    // Rpt_Chk_Scr checks the full list; fieldList is passed by ref, so that call
                    // may change it.
                    fieldList = fieldList + calculatedFields + whereFields;

                    // A -1 result stops the run quietly: the stop light turns red and the method
                    // returns without throwing.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    ///////////////////////////////////////////////////////
                    //Check for a prior year report
                    //////////////////////////////////////////////////////

                    gPriorYear = (int)MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "dbprps", "pryear", "", ""));
                    // gPriorYear holds the pryear value read from dbprps, and RptCk2 equal to 1
                    // means the prior year was requested.
                    gIsPriorYear = GlobalValues.RptCk2 == 1;

                    // A stored year of 0 leaves a prior-year request with no year to read, so it
                    // is refused.
                    if (gPriorYear == 0 & gIsPriorYear)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to run report for the prior year. The prior year is defined when you close the payroll year, but payroll has never been closed.\n\nClear the Prior Year checkbox and then try again."); // Translatable
                    }

                    if (gIsPriorYear)
                    {
                        // With a stored value P, the snapshot queries and date ranges below use P
                        // - 1.
                        gPriorYear -= 1;
                    }

                    // This also runs for current-year reports whenever the stored value is
                    // positive, so the year text is appended to GlobalValues.RepSel in both modes.
                    if (gPriorYear > 0)
                    {
                        GlobalValues.RepSel += gPriorYear.ToString();
                    }

                    // Slots 1 to 7 carry one detail row's columns, and slots 1 to 5 are reused
                    // later for the totals; slot 0 is not used.
                    string[] Rgvals = new System.String[11];

                    /*******************
                    Count selected records
                    ********************/

                    if (gIsPriorYear)
                    {
                        // For the prior year the employee count comes from the snapshot, and a
                        // count of zero is reported to the user as archived data.
                        employeeTotal = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt_FromSnapShot(conn, "employ", string.Empty, gPriorYear);
                        if (employeeTotal == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new CustomErrorException("Unable to run report for the prior year. Payroll data for " + gPriorYear.ToString() + " was archived. Run this report from the payroll archive for that year."); // Translatable
                        }
                    }
                    else
                    {
                        // The count sets the size of the arrays below, so it bounds how many
                        // employees can be kept.
                        employeeTotal = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(conn, "select recnum from employ");
                    }
                    // The arrays are sized employeeTotal + 1 because kept employees are stored
                    // from index 1; the same index in every array refers to the same employee.
                    decimal[] SSN = new decimal[employeeTotal + 1];
                    decimal[] Wages = new decimal[employeeTotal + 1];
                    decimal[] Taxable = new decimal[employeeTotal + 1];
                    decimal[] sdiAmt = new decimal[employeeTotal + 1];
                    decimal[] sdiWge = new decimal[employeeTotal + 1];
                    decimal[] suiWge = new decimal[employeeTotal + 1];
                    // reportText starts as the report header, and every line written later is
                    // appended to it through the ref calls.
                    reportText = GlobalValues.RptHdr;
                    headerText = GlobalValues.RptHdr;

                    // Starts lineCount from the header: each pass adds the number read by
                    // Str_Nxt_Str(3, ..., tab), then Str_Nxt_Str(2, ..., CrtLnf) advances
                    // headerText, until headerText is empty.
                    while (headerText.Length > 0)
                    {
                        lineCount = (int)(lineCount + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref headerText, "\t")));
                        MBString.Str_Nxt_Str(2, ref headerText, GlobalValues.CrtLnf);
                    }

                    // Selection1[1] is the state and Selection1[2] the quarter; the state is
                    // trimmed and upper-cased once here and reused in every query.
                    stateCode = ZalriRix.ReportManager.ReportObjects.Selection1[1].Trim().ToUpper();
                    quarter = (int)MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[2]);
                    // Clearing first drops any value left from an earlier run, then the state is
                    // added so drill-downs from this report carry payded.clcste.
                    ZalriRix.DrillDown.DDManager.ExtraParentSelectionFields.Clear();
                    ZalriRix.DrillDown.DDManager.ExtraParentSelectionFields.Add("payded.clcste", stateCode);


                    // A quarter of zero is refused before any query runs, since the wage lookups
                    // and drill-down criteria all filter on it.
                    if (quarter == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Quarter is a required entry for this report."); // Translatable
                    }

                    /**********
                     * SDI
                     **********/

                    RowData rs = new RowData();
                    // deductionFields is shared by the SDI and SUI lookups and is also handed to
                    // ReadData_FromSnapShot.
                    deductionFields = "payded.maxtyp,payded.dftmax,payded.dftrte";

                    if (gIsPriorYear)
                    {
                        // Prior-year reads use the dbo_SnapShot schema filtered on payrollyear,
                        // while current-year reads compare Ucase$(taxste) to the upper-cased
                        // state; single quotes in the state are doubled before it enters the SQL
                        // text.
                        sqlText = "Select " + deductionFields + " from [dbo_SnapShot].[payded] where [payded].[taxtyp] = 9 And [payded].[clctyp] = 3 And [payded].[taxste] = '" + stateCode.ToUpper().Replace("'", "''") + " ' And [payrollyear] = " + gPriorYear.ToString();
                        rs = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData_FromSnapShot(conn, sqlText, deductionFields);
                    }
                    else
                    {
                        sqlText = "Select " + deductionFields + " from payded where taxtyp = 9 And clctyp = 3 And Ucase$(taxste) = '" + stateCode.Replace("'", "''") + " '";
                        rs = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(conn, sqlText);
                    }
                    List<string> SsRvalssr = rs.GetFieldData();
                    string[] Rvals = new string[4];

                    // Only the first returned row is used; with no row, sdiRate and sdiMaximum
                    // stay 0.
                    if (SsRvalssr.Count > 0)
                    {
                        Rvals = MBString.ConvertToStringArray(SsRvalssr[0]);
                        sdiMaximum = MBString.Str_Num_Val(Rvals[3]);
                        maximumType = (int)MBString.Str_Num_Val(Rvals[1]);

                        // When maximumType exceeds 4 and the maximum is positive, the rate becomes
                        // a percentage of the maximum: Rvals[2] of 45 with Rvals[3] of 900 gives
                        // 100 * (45 / 900) = 5. Otherwise Rvals[2] is used as is, and the positive
                        // check keeps the division off zero.
                        if (maximumType > 4 && sdiMaximum > 0)
                        {
                            sdiRate = 100 * (MBString.Str_Num_Val(Rvals[2]) / sdiMaximum);
                        }
                        else
                        {
                            sdiRate = MBString.Str_Num_Val(Rvals[2]);
                        }
                    }

                    /**********
                     * SUI
                     * ********/

                    RowData rs2 = new RowData();

                    // Same lookup as the SDI block, but for taxtyp 10 with no clctyp filter;
                    // maximumType is overwritten by this row.
                    if (gIsPriorYear)
                    {
                        sqlText = "Select " + deductionFields + " from [dbo_SnapShot].[payded] where [payded].[taxtyp] = 10 And [payded].[taxste] = '" + stateCode.ToUpper().Replace("'", "''") + " ' And [payrollyear] = " + gPriorYear.ToString();
                        rs2 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData_FromSnapShot(conn, sqlText, deductionFields);
                    }
                    else
                    {
                        sqlText = "Select " + deductionFields + " from payded where taxtyp = 10 And Ucase$(taxste) = '" + stateCode.Replace("'", "''") + " '";
                        rs2 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(conn, sqlText);
                    }
                    List<string> SsRvalssr2 = rs2.GetFieldData();
                    Rvals = new string[4];

                    // Same rate rule as for SDI; with no row, suiRate and suiMaximum stay 0.
                    if (SsRvalssr2.Count > 0)
                    {
                        Rvals = MBString.ConvertToStringArray(SsRvalssr2[0]);
                        suiMaximum = MBString.Str_Num_Val(Rvals[3]);
                        maximumType = (int)MBString.Str_Num_Val(Rvals[1]);

                        if (maximumType > 4 && suiMaximum > 0)
                        {
                            suiRate = 100 * (MBString.Str_Num_Val(Rvals[2]) / suiMaximum);
                        }
                        else
                        {
                            suiRate = MBString.Str_Num_Val(Rvals[2]);
                        }
                    }

                    RowData rs3 = new RowData();
                    employeeFieldList = "employ.recnum";


                    // Record numbers come back ordered by last name, then first name, which sets
                    // the order of the detail rows.
                    if (gIsPriorYear)
                    {
                        sqlText = "Select " + employeeFieldList + " From [dbo_SnapShot].[employ] Where [payrollyear] = " + gPriorYear.ToString() + " Order by [employ].[lstnme], [employ].[fstnme]";
                        rs3 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData_FromSnapShot(conn, sqlText, employeeFieldList);
                    }
                    else
                    {
                        sqlText = "Select " + employeeFieldList + " From employ Order by employ.lstnme, employ.fstnme";
                        // This ReadData overload also returns a field list through
                        // employeeFieldList, replacing the value set above.
                        rs3 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(conn, sqlText, false, out employeeFieldList, false, false);
                    }

                    List<string> listSsR = rs3.GetFieldData();
                    employeeRowCount = listSsR.Count;
                    string[] VA = new string[2];

                    // With no employee rows the report is refused; with rows but none kept, only
                    // the summary and footer print, with zero totals.
                    if (employeeRowCount > 0)
                    {
                        foreach (string SsR in listSsR)
                        {
                            VA = MBString.ConvertToStringArray(SsR);
                            // Lets the UI process events for each employee, and if the stop light
                            // has turned red meanwhile, the method returns without calling
                            // Rpt_End_Rpt.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }

                            // The record number is read from VA[1], so the converted array is read
                            // from index 1.
                            employeeRecordNumber = MBString.Str_Num_Val(VA[1]);

                            // GetStateWages receives the quarter, the year and its mode, the
                            // state, both rates and additionalCriteria (left empty here), and
                            // returns the employee's amounts through the ref arguments;
                            // otherAmount1 to 4 are not used afterwards.
                            GetStateWages(conn, employeeRecordNumber, quarter, gPriorYear, gIsPriorYear, stateCode,
                            ref grossWages, ref otherAmount1, ref otherAmount2, ref otherAmount3, ref otherAmount4, ref taxableWages, ref sdiAmount, sdiRate, suiRate,
                            ref suiWages, ref sdiWages, additionalCriteria);

                            // An employee is kept when any of the five amounts is nonzero,
                            // negatives included; for example, gross 0 with SUI wages of 120 still
                            // keeps the row.
                            if (Math.Abs(grossWages) > 0 || Math.Abs(taxableWages) > 0 || Math.Abs(sdiAmount) > 0
                            || Math.Abs(suiWages) > 0 || Math.Abs(sdiWages) > 0)
                            {
                                // employeeCount is incremented before storing, so the first kept
                                // employee lands at index 1 and the loop below runs from 1 to
                                // employeeCount.
                                employeeCount++;
                                SSN[employeeCount] = employeeRecordNumber;
                                Wages[employeeCount] = grossWages;
                                Taxable[employeeCount] = taxableWages;
                                sdiAmt[employeeCount] = sdiAmount;
                                suiWge[employeeCount] = suiWages;
                                sdiWge[employeeCount] = sdiWages;
                                totalWages = totalWages + grossWages;
                                totalSuiWages = totalSuiWages + suiWages;
                                totalTaxableWages = totalTaxableWages + taxableWages;
                                totalSdiWages = totalSdiWages + sdiWages;
                                totalSdiAmount = totalSdiAmount + sdiAmount;
                            }
                            // Replaces VA with a new array of the same length before the next row
                            // is converted.
                            VA = new string[VA.GetUpperBound(0) + 1];

                        }
                        // The second pass looks up names only for kept employees, in the same name
                        // order as the first pass.
                        for (int t = 1; t <= employeeCount; t++)
                        {
                            employeeRecordNumber = SSN[t];

                            // Prior-year runs read the snapshot first; an empty result, and every
                            // current-year pass, falls back to the live employ table.
                            // employeeFields is empty at the check because the parsing below
                            // consumes it.
                            if (gIsPriorYear)
                            {
                                employeeFields = ZalriRix.DataAccess.MiddleMan.GetField_FromSnapShot(conn, "employ", "socsec,fstnme,lstnme,midini", employeeRecordNumber.ToString(), "recnum", gPriorYear);
                            }

                            if (employeeFields.Length == 0)
                            {
                                employeeFields = ZalriRix.DataAccess.MiddleMan.GetField(conn, "employ", "socsec,fstnme,lstnme,midini", employeeRecordNumber.ToString(), "recnum");
                            }

                            // The values come back tab-separated in socsec, fstnme, lstnme, midini
                            // order, and each ref call takes the next one off employeeFields.
                            socialSecurity = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            firstName = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            lastName = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");
                            middleInitial = MBString.Str_Nxt_Str(1, ref employeeFields, "\t");

                            // Numbers of three characters or fewer print blank. When RptCk1 is 1
                            // the number is masked: the Canadian layout keeps the last three
                            // characters after XXX-XXX-, otherwise the last four follow XXX-XX-,
                            // so a value ending 6789 prints as XXX-XX-6789.
                            if (socialSecurity.Length > 3)
                            {
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        Rgvals[1] = "XXX-XXX-" + socialSecurity.Substring(socialSecurity.Length - 3);
                                    }
                                    else
                                    {
                                        Rgvals[1] = "XXX-XX-" + socialSecurity.Substring(socialSecurity.Length - 4);
                                    }
                                }
                                else
                                {
                                    Rgvals[1] = socialSecurity;
                                }
                            }
                            else
                            {
                                Rgvals[1] = "";
                            }
                            // Detail amounts are formatted with Str_Fmt_Num(value, 0), while the
                            // totals below use Str_Fmt_Cur.
                            Rgvals[2] = lastName + ", " + firstName + " " + middleInitial;
                            Rgvals[3] = MBString.Str_Fmt_Num(Wages[t], 0);
                            Rgvals[4] = MBString.Str_Fmt_Num(suiWge[t], 0);
                            Rgvals[5] = MBString.Str_Fmt_Num(Taxable[t], 0);
                            Rgvals[6] = MBString.Str_Fmt_Num(sdiWge[t], 0);
                            Rgvals[7] = MBString.Str_Fmt_Num(sdiAmt[t], 0);

                            // Writes the detail row from RptLns[1], mapping Rgvals slots 1 to 7 to
                            // the listed employ fields in order; reportText, lineCount and the
                            // global header are passed by ref and updated by the call.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*socsec,employ*empnme,employ*grswge,employ*ttlsui,employ*suiwge,employ*ttlsdi,employ*sdiwge"
                            , RptLns[1], Rgvals, ref reportText, ref lineCount, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            // Picks up the rows just written, with bottomRowIndex as a position
                            // that this call and CodedReportMiracleWorker both carry forward by
                            // ref.
                            bottomRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportText, ref bottomRowIndex);

                            // Limits the payroll record drill-down to this employee and quarter;
                            // for example, record 42 in quarter 2 gives employ.recnum = 42 And
                            // payrec.qtrnum = 2.
                            drillDownCriteria = "employ.recnum = " + employeeRecordNumber.ToString() + " And payrec.qtrnum = " + quarter.ToString();

                            // Whenever gPriorYear is positive, a check-date range in #date# form
                            // is added: from January 1 of that year up to, but not including,
                            // January 1 of the next.
                            if (gPriorYear > 0)
                            {
                                drillDownCriteria = drillDownCriteria + " And payrec.chkdte >= #01/01/" + gPriorYear.ToString() + "# And payrec.chkdte < #01/01/" + (gPriorYear + 1).ToString() + "#";
                            }

                            // Rows with zero gross wages were kept for some other nonzero amount,
                            // so their drill-down is attached to the SUI column instead.
                            if (Wages[t] != 0)
                            {
                                // Keyed Field = Wages for Tax (State\County\City)				
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mController, ref bottomRowIndex,
                                "", "employ*grswge", gMsgFileName, drillDownCriteria, false);
                            }
                            else
                            {
                                // Keyed Field = SUI Taxable Wages					
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mController, ref bottomRowIndex,
                                "", "employ*ttlsui", gMsgFileName, drillDownCriteria, false);
                            }
                        }
                        // Totals are formatted as currency into slots 1 to 5 for the summary and
                        // footer lines.
                        Rgvals[1] = MBString.Str_Fmt_Cur(totalWages);
                        Rgvals[2] = MBString.Str_Fmt_Cur(totalSuiWages);
                        Rgvals[3] = MBString.Str_Fmt_Cur(totalTaxableWages);
                        Rgvals[4] = MBString.Str_Fmt_Cur(totalSdiWages);
                        Rgvals[5] = MBString.Str_Fmt_Cur(totalSdiAmount);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "2,3", RptLns, GlobalValues.RptHdr, ref reportText, ref lineCount);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], Rgvals, ref reportText, ref lineCount, ref ZalriRix.ReportManager.GlobalValues.RptHdr);     // Summary Line
                        // The footer is written from RptLns[3] as a label row, with the same
                        // Rgvals and the five total fields.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "employ*grswge,employ*ttlsui,employ*suiwge,employ*ttlsdi,employ*sdiwge",
                        RptLns[3], Rgvals, ref reportText, ref lineCount, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.RT_Label);       // Report Footer

                        // Finishes reportText; this is reached only when employee rows were read
                        // and the stop light stayed green through the loop.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref reportText);


                    }
                    else
                    {
                        // The stop light is set before throwing so printing halts as well as the
                        // error reaching the caller.
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("No employee records found!"); // Translatable
                    }


                }


            }

            catch (CustomErrorException Ex)
            {
                // Known report errors are logged and rethrown as they are, keeping their message
                // for the user.
                Sage.Diagnostics.Log.Exception(Ex, "", "");
                throw Ex;
            }
            catch (NoRecordsFoundException Ex)
            {
                Sage.Diagnostics.Log.Exception(Ex, "", "");
                throw Ex;
            }
            catch (Exception Ex)
            {
                // Any other exception is logged and wrapped in a CustomErrorException whose
                // message names this report.
                Sage.Diagnostics.Log.Exception(Ex, "", "");
                throw new CustomErrorException("Error in Rpt05010461. " + Ex.Message); // Translatable
            }
        }

        /// <summary>
        /// Used to print reports
        /// </summary>
        /// <param name="RptLns">Report Lines</param>
        public static void Rpt05010461(System.String[] RptLns)
        {
            // Runs the report with no drill-down controller, so mController becomes null for this
            // run.
            Rpt05010461(RptLns, null);
        }
        #endregion
    }
}
