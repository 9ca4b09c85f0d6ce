/*
 * Produces income statement reports from ledger account data, either for a chosen span of periods
 * (Rpt02030021) or as twelve consecutive periods ending at a selected period (Rpt02030034). Both
 * methods follow the same order. They build the field list and check the screen selection, then
 * work out the periods and years and fill the selection text in GlobalValues.RepSel. Next they
 * count the header lines, then print one section per account type for types 1 to 7, and finish the
 * report. The shared fields mDrillDownController and mDrillReportRPF are set first so that printed
 * lines can drill down into report 02040021. GlobalValues carries the header, selection and option
 * flags between these methods and the helpers they call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Foundation;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Prints the income statement for one span of periods, read either from the period/year
        /// selection boxes or, during a drill-down, from the active where-clause text; errors are
        /// logged and rethrown as report exceptions.
        /// </summary>
        public static void Rpt02030021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string mrhdr = string.Empty;
            string rhdr1 = string.Empty;
            int ln_cnt = 0;

            try
            {
                using (NorveTor.SQL.Connection Dbcn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    bool rtn_code = false;
                    bool NetProfit = false;
                    int[] ActTypes = new int[8];
                    string fld1 = string.Empty;
                    string whr1 = string.Empty;
                    string whr2 = string.Empty;
                    string tstr = string.Empty;

                    // These shared fields must be set before any section prints, because the
                    // printing helpers read them to link lines to the drill-down report.
                    mDrillDownController = drillDownController;
                    mDrillReportRPF = "02040021.RPF";
                    int fromPeriod = 0;
                    int toPeriod = 0;
                    int fromFiscalYear = 0;
                    int toFiscalYear = 0;
                    string scrStr = string.Empty;
                    string scrStr1 = string.Empty;
                    string scrStr2 = string.Empty;

                    // The ledger account type, record number and long name are added to the
                    // selected fields, then the calculated and where fields, before the screen
                    // check sees the full list.
                    fld1 = GlobalValues.AllFld;
                    fld1 += ",lgract.acttyp,lgract.recnum,lgract.lngnme";
                    whr1 = StandardReports.Rpt_Fld_Clc();
                    whr2 = StandardReports.Rpt_Whr_Fld();
                    fld1 = fld1 + whr1 + whr2;
                    // A -1 from the screen check turns the stop light red so that callers see the
                    // report was cancelled, and nothing is printed.
                    if (StandardReports.Rpt_Chk_Scr(ref fld1) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    #region set fromPeriod, toPeriod, fromFiscalYear, and toFiscalYear.
                    // A normal run takes the periods from the two selection boxes; a drill-down
                    // run has no boxes filled and must rebuild them from GlobalValues.RepWhr.
                    if (!DDManager.IsDrillDownInEffect())
                    {
                        // Any nonzero result from the period check ends the report without
                        // printing or setting the stop light.
                        if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                        {
                            return;
                        }
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out fromPeriod, out fromFiscalYear);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out toPeriod, out toFiscalYear);
                    }
                    else
                    {
                        // The from value is the text between the first "BETWEEN " and the next
                        // "AND", and the to value is the text after the first "AND", cut at the
                        // following "AND" if there is one; each is written back to its selection
                        // box so later helpers see the same periods.
                        scrStr = GlobalValues.RepWhr;
                        //glstlt.FsclYr between 2017 and 2017 AND glstlt.FsclPr between 6 and 6
                        if (scrStr.ToUpper().IndexOf("AND") >= 0)
                        {
                            // The offset of 8 skips the seven letters of "BETWEEN" and the space
                            // after it.
                            scrStr1 = scrStr.Substring(scrStr.ToUpper().IndexOf("BETWEEN") + 8);
                            scrStr1 = scrStr1.Substring(0, scrStr1.ToUpper().IndexOf("AND"));
                            ReportUtilities.GetPeriodAndYearFromCriteria(scrStr1, out fromPeriod, out fromFiscalYear);
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(fromPeriod, fromFiscalYear);
                            scrStr2 = scrStr.Substring(scrStr.ToUpper().IndexOf("AND") + 3);
                            // Without this cut, the to value would run on into the next condition
                            // of the where-clause.
                            if (scrStr2.ToUpper().Contains("AND"))
                            {
                                scrStr2 = scrStr2.Substring(0, scrStr2.ToUpper().IndexOf("AND"));
                            }
                            ReportUtilities.GetPeriodAndYearFromCriteria(scrStr2, out toPeriod, out toFiscalYear);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(toPeriod, toFiscalYear);
                        }
                        else
                        {
                            // With no "AND" in the where-clause, the drill-down covers periods 1
                            // to 12 of the current fiscal year.
                            fromFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                            toFiscalYear = fromFiscalYear;
                            fromPeriod = 1;
                            toPeriod = 12;
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }
                        

                        // Both check flags are forced to 1 only on the drill-down path, as no
                        // screen set them.
                        GlobalValues.RptCk1 = 1;
                        GlobalValues.RptCk2 = 1;
                    }

                    #endregion

                    decimal[] Periodendg = new decimal[18];
                    decimal[] Periodendg2 = new decimal[18];
                    string[] RptHdr = new string[2];
                    string[] GrpHrf = new string[21];
                    string[] Rpt2Tbs = new string[18]; 
                    // Every tab cell starts as an empty string, so the section printer never meets
                    // a null cell.
                    for (int i = 0; i < Rpt2Tbs.Length; i++) { Rpt2Tbs[i] = string.Empty; }

                    if (GlobalValues.RptCk3 == 1) //amounts in third box
                    {
                        ReportUtilities.SetDollarRounding(true);
                    }

                    // RepSel is cleared first because the period routine fills it through the ref
                    // argument.
                    GlobalValues.RepSel = string.Empty;
                    Income_Statement_Reporting_Period(fromPeriod, toPeriod, fromFiscalYear, toFiscalYear, ref GlobalValues.RepSel);

                    mrhdr = GlobalValues.RptHdr;
                    rhdr1 = GlobalValues.RptHdr;
                    // Each pass adds the number read from a tab-delimited token to ln_cnt, then
                    // consumes the rest of the line up to GlobalValues.CrtLnf; the loop stops once
                    // the copy of the header is used up.
                    while (rhdr1.Length > 0)
                    {
                        ln_cnt = (int)(ln_cnt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref rhdr1, "\t")));
                        tstr = StringUtilities.MBString.Str_Nxt_Str(2, ref rhdr1, GlobalValues.CrtLnf);
                    } // pops through mrhdr line by line to deteremine how many lines to set aside for the whr pages count.

                    // Only slots 1 to 7 of ActTypes are read below, so slot 0 goes unused.
                    Populate_Account_Type_Array(ActTypes);

                    // main logic to create income statement
                    for (int k = 1; k <= 7; k++)
                    {
                        // DoEvents keeps the window responsive and lets a stop request set the
                        // stop light before each account type prints.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // A false result ends the report at once, without Rpt_End_Rpt, so no
                        // closing lines are printed.
                        if (!Printed_Income_Statement(Dbcn, ActTypes[k], Periodendg2, RptLns, GlobalValues.RptHdr,
                                        ref mrhdr, ref ln_cnt, fromPeriod, toPeriod,
                                        ref rtn_code, ref NetProfit, Rpt2Tbs, fromFiscalYear, toFiscalYear))
                            return;
                    }

                    // The report is closed only after all seven account types have printed.
                    ReportUtilities.Rpt_End_Rpt(Dbcn, ref mrhdr);
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException cse)
            {
                // Report exceptions are logged and passed on unchanged; any other exception is
                // wrapped below with the method name so that callers only handle report exception
                // types.
                Log.Exception(cse, "", "");
                throw cse;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nrf)
            {
                Log.Exception(nrf, "", "");
                throw nrf;
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02030021. " + e.Message);
            }
        }
        //start of new routine to do ytd always and each period to date.
        public static void Rpt02030034(string[] RptLns)
        {
            // Runs the twelve-period report with no drill-down controller.
            Rpt02030034(RptLns, null);
        }
        public static void Rpt02030034(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The header is rewritten with month names below, so the original is saved here and
            // put back on every exit after that point, including stops, failures and exceptions.
            string RestoreHeader = GlobalValues.RptHdr;
            try
            {
                using (NorveTor.SQL.Connection Dbcn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    int[] ActTypes = new int[8];
                    string fld1 = string.Empty;
                    string whr1 = string.Empty;
                    string whr2 = string.Empty;
                    string tstr = string.Empty;
                    string rhdr1 = string.Empty;
                    string Xrhdr1 = string.Empty;
                    int ln_cnt = 0;

                    mDrillDownController = drillDownController;
                    mDrillReportRPF = "02040021.RPF";
                    string fyrhdr1 = string.Empty;
                    fld1 = GlobalValues.AllFld;
                    fld1 += ",lgract.acttyp,lgract.recnum,lgract.lngnme";
                    // The twelve per-period amount columns of the account are added so that each
                    // month can fill its own column.
                    fld1 += ",lgract.actpr1,lgract.actpr2,lgract.actpr3,lgract.actpr4,lgract.actpr5,lgract.actpr6,lgract.actpr7,lgract.actpr8,lgract.actpr9,lgract.actp10,lgract.actp11,lgract.actp12";
                    whr1 = StandardReports.Rpt_Fld_Clc();
                    whr2 = StandardReports.Rpt_Whr_Fld();
                    fld1 = fld1 + whr1 + whr2;
                    if (StandardReports.Rpt_Chk_Scr(ref fld1) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // The first index follows the account type section and the second follows the
                    // period column; both arrays are sized 18 by 14.
                    decimal[,] Periodendg = new decimal[18, 14]; /// so that I can take the ++ of the current perios and cumulate it into the max(periods) of that year for the next year.
                    bool[] NetProfit = new bool[18];

                    string[] RptHdr = new string[2];
                    string[] GrpHrf = new string[21];
                    string[,] Rpt2Tbs = new string[18, 14];

                    #region clear RptTbs
                    // All cells of the 18-by-14 tab table are set to empty strings before any
                    // section uses them.
                    for (int i = 0; i <= Rpt2Tbs.GetUpperBound(0); i++)
                    {
                        for (int j = 0; j <= Rpt2Tbs.GetUpperBound(1); j++)
                        {
                            Rpt2Tbs[i, j] = string.Empty;
                        }
                    }
                    #endregion

                    
                    // Rounding to whole dollars is always on for this report, whatever the third
                    // check box holds.
                    ReportUtilities.SetDollarRounding(true); // no cents
                    int fromPeriod = 0;
                    int fromFiscalYear = 0;
                    int toFiscalYear = 0;

                    #region Identify each period, how many years will be included, depending on whether fiscal or year to date, etc. int tmpPeriod = 0;
                    int tmpPeriod = 0;
                    // Only the first selection box is read; its period decides the span, and its
                    // year becomes the last year shown.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out tmpPeriod, out toFiscalYear);
                    List<PeriodYear> ListPeriodYear = new List<PeriodYear>();
                    // A period of 0 means the whole current fiscal year, periods 1 to 12.
                    if (tmpPeriod == 0) //fiscal year to end of current fiscal
                    {
                        toFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                        fromFiscalYear = toFiscalYear;
                        fromPeriod = 1;
                        for (int i = 1; i < 13; i++)
                        { PeriodYear py = new PeriodYear(toFiscalYear, i); ListPeriodYear.Add(py); }
                    }
                    else //12 months to a particular month.
                    {
                        // The second box is made to match the first, so that helpers reading it
                        // see the same end period.
                        ReportObjects.PeriodYearSelection2 = ReportObjects.PeriodYearSelection1;
                        // Example: an end period of 5 gives 7 periods from the prior year, so
                        // fromPeriod is 6; prior-year periods 6 to 12 are listed (counter reaches
                        // 7), then periods 1 to 5 of the end year, making 12 in date order.
                        int lastYearPeriods = 12 - tmpPeriod;
                        if (lastYearPeriods > 0)
                        {
                            fromPeriod = 13 - lastYearPeriods;
                            int counter = 0;
                            for (int i = fromPeriod; i < 13; i++)
                            { counter += 1; PeriodYear py = new PeriodYear(toFiscalYear - 1, i); ListPeriodYear.Add(py); }
                            for (int i = 1; i < 13 - counter; i++)
                            { PeriodYear py = new PeriodYear(toFiscalYear, i); ListPeriodYear.Add(py); }
                            fromFiscalYear = toFiscalYear - 1;
                        }
                        else
                        {
                            // An end period of 12 or more leaves no prior-year periods, so the
                            // span is periods 1 to 12 of the selected year.
                            fromFiscalYear = toFiscalYear;
                            fromPeriod = 1;
                            for (int i = 1; i < 13; i++)
                            { PeriodYear py = new PeriodYear(toFiscalYear, i); ListPeriodYear.Add(py); }
                        }
                    }
                    #endregion

                    // The calendar month of the first listed period is the start for the twelve
                    // column names.
                    System.DateTime beginningMonth = ReportUtilities.GetCalendarDateForPeriod(fromFiscalYear, fromPeriod);
                    
                    fyrhdr1 = ReportUtilities.SetPeriodYearSelection(fromPeriod, fromFiscalYear);

                    #region  replace the header with Periods Names
                    // Each column takes the full month name, one month after the column before, so
                    // the names follow the order of ListPeriodYear.
                    string p1m = beginningMonth.ToString("MMMM");
                    string p2m = beginningMonth.AddMonths(1).ToString("MMMM");
                    string p3m = beginningMonth.AddMonths(2).ToString("MMMM");
                    string p4m = beginningMonth.AddMonths(3).ToString("MMMM");
                    string p5m = beginningMonth.AddMonths(4).ToString("MMMM");
                    string p6m = beginningMonth.AddMonths(5).ToString("MMMM");
                    string p7m = beginningMonth.AddMonths(6).ToString("MMMM");
                    string p8m = beginningMonth.AddMonths(7).ToString("MMMM");
                    string p9m = beginningMonth.AddMonths(8).ToString("MMMM");
                    string p10m = beginningMonth.AddMonths(9).ToString("MMMM");
                    string p11m = beginningMonth.AddMonths(10).ToString("MMMM");
                    string p12m = beginningMonth.AddMonths(11).ToString("MMMM");
                    // "Period 1 " keeps its trailing space so that it cannot match the start of
                    // "Period 10", "Period 11" or "Period 12"; those are replaced later in their
                    // own calls.
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 1 ", p1m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 2", p2m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 3", p3m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 4", p4m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 5", p5m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 6", p6m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 7", p7m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 8", p8m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 9", p9m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 10", p10m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 11", p11m);
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 12", p12m);

                    #endregion

                    GlobalValues.RepSel = string.Empty;
                    // The selected end period is passed as the to period, so it is 0 in the
                    // whole-fiscal-year case.
                    Income_Statement_Reporting_Period(fromPeriod, tmpPeriod, fromFiscalYear, toFiscalYear, ref GlobalValues.RepSel);
                    // When the third check box is set, the selection text also states that amounts
                    // are shown in thousands.
                    if (GlobalValues.RptCk3 == 1)
                    {GlobalValues.RepSel = GlobalValues.RepSel + ", Shown in $1,000's";}

                    #region RptColTbs = new string[GlobalValues.DetSel.Length];
                    // rhdr1 is the header passed on and updated by the printing helpers, while
                    // Xrhdr1 is a copy used up by the line count below.
                    rhdr1 = GlobalValues.RptHdr;
                    Xrhdr1 = GlobalValues.RptHdr;
                    while (Xrhdr1.Length > 0)
                    {
                        ln_cnt = (int)(ln_cnt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Xrhdr1, "\t")));
                        tstr = StringUtilities.MBString.Str_Nxt_Str(2, ref Xrhdr1, GlobalValues.CrtLnf);
                    }
                    #endregion pops through mrhdr line by line to deteremine how many lines to set aside for the whr pages count

                    Populate_Account_Type_Array(ActTypes);

                    // Each account type is printed in turn; a stop request or a failed section
                    // puts the header back and ends the report without the closing lines.
                    for (int k = 1; k <= 7; k++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = RestoreHeader;
                            return;
                        }
                        // ListPeriodYear tells the section printer which year and period goes in
                        // each of the twelve columns.
                        if (!Printed_Income_Statement_AllPeriods(Dbcn, ActTypes[k], Periodendg, NetProfit, RptLns, GlobalValues.RptHdr,
                                        ref rhdr1, ref ln_cnt, Rpt2Tbs, ListPeriodYear))
                        {
                            GlobalValues.RptHdr = RestoreHeader;
                            return;
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str(Dbcn, "", RptLns[6], GrpHrf, ref rhdr1, ref ln_cnt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(Dbcn, "", RptLns[7], GrpHrf, ref rhdr1, ref ln_cnt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_End_Rpt(Dbcn, ref rhdr1);

                    // Restored after a normal finish too, so the next report starts from the
                    // unchanged header.
                    GlobalValues.RptHdr = RestoreHeader;
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException cse)
            {
                // Each catch puts the header back before rethrowing; other exceptions are wrapped
                // with the method name.
                Log.Exception(cse, "", "");
                GlobalValues.RptHdr = RestoreHeader;
                throw cse;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nrf)
            {
                Log.Exception(nrf, "", "");
                GlobalValues.RptHdr = RestoreHeader;
                throw nrf;
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                GlobalValues.RptHdr = RestoreHeader;
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02030034. " + e.Message);
            }
        }
        /// <summary>
        /// Forwards to the overload that takes a drill-down controller, passing null.
        /// </summary>
        public static void Rpt02040041(string[] RptLns)
        {
            Rpt02040041(RptLns, null);
        }
    }
}
