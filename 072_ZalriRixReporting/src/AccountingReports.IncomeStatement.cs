/*
 * Produces income statement reports: each run builds the account field list, works out a period
 * range, and prints one section per account type through shared report helpers. Rpt02030021 covers
 * a single start-to-end period range. It takes that range from the user's two period-year
 * selections or, during drill-down, from the BETWEEN clause in GlobalValues.RepWhr. Rpt02030034
 * lays out monthly columns for the twelve periods ending at the selected period and swaps the
 * header's period labels for month names. Both store the drill-down controller and the
 * 02040021.RPF target in the shared mDrillDownController and mDrillReportRPF fields before
 * printing, and both stop early when PrintingStopLight turns red.
 */
namespace ZalriRix.Reporting
{
    using ZalriRix.DateUtilities;
    using ZalriRix.DrillDown;
    using ZalriRix.FileUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using System;
    using System.Windows.Forms;

    public partial class AccountingReports
    {
        /// <summary>
        /// Prints the period-range income statement. The running totals in decTotal and the labels
        /// in TotLbl are created once and passed to every account-type section, so amounts carry
        /// from one section into the next. Xnt_Str and Yr_Flg are threaded through every section by
        /// ref in the same way.
        /// </summary>
        public static void Rpt02030021(string[] RptLns, Controller drillDownController)
        {
            bool Xnt_Str = false;
            bool Yr_Flg = false;
            int[] I = new int[8];
            string R = null;
            string Q = null;
            string W = null;
            int Prd = 0;
            int J = 0;
            string R1 = null;
            string R2 = null;
            int A = 0;
            try
            {
                // These are shared static fields, so a later call to another report method that
                // sets them, such as Rpt02030034, replaces this run's drill-down settings.
                mDrillDownController = drillDownController;
                mDrillReportRPF = "02040021.RPF";
                R = GlobalValues.AllFld;
                // Account type, record number and long name are appended to the configured field
                // list, then the calculated fields and the where-clause fields, giving the full
                // select string checked next.
                R = R + ",lgract.acttyp,lgract.recnum,lgract.lngnme";
                W = StandardReports.Rpt_Fld_Clc();
                Q = StandardReports.Rpt_Whr_Fld();
                R = R + W + Q;
                
                // A result of -1 turns the stop light red so callers can see the print was
                // stopped, and nothing is printed.
                if (StandardReports.Rpt_Chk_Scr(ref R) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                var FsYrSt = 0;
                var FsYrEd = 0;
                // Outside drill-down, the two period-year selections give the start period and
                // year and the end period and year. A nonzero verification result ends the report
                // without printing.
                if (DDManager.IsDrillDownInEffect() == false)
                {
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Prd, out FsYrSt);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out J, out FsYrEd);
                }
                else
                {
                    // During drill-down the range is read from text of the form "BETWEEN p1 AND
                    // p2". The +8 skips "BETWEEN" and the space after it. The first period-year is
                    // the text up to the first AND. The second is the text after that AND, cut at
                    // any further AND that starts another condition. Both are written back into
                    // the selection objects.
                    var RepWhr = GlobalValues.RepWhr;
                    if (RepWhr.ToUpper().IndexOf("AND") >= 0)
                    {
                        var strPeriodYear1 = RepWhr.Substring(RepWhr.ToUpper().IndexOf("BETWEEN") + 8);
                        strPeriodYear1 = strPeriodYear1.Substring(0, strPeriodYear1.ToUpper().IndexOf("AND"));
                        ReportUtilities.GetPeriodAndYearFromCriteria(strPeriodYear1, out Prd, out FsYrSt);
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(Prd, FsYrSt);
                        var strPeriodYear2 = RepWhr.Substring(RepWhr.ToUpper().IndexOf("AND") + 3);
                        if (strPeriodYear2.ToUpper().Contains("AND"))
                        {
                            strPeriodYear2 = strPeriodYear2.Substring(0, strPeriodYear2.ToUpper().IndexOf("AND"));
                        }
                        ReportUtilities.GetPeriodAndYearFromCriteria(strPeriodYear2, out J, out FsYrEd);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(J, FsYrEd);
                    }
                    else
                    {           
                        // With no AND in the where text, the range defaults to periods 1 through
                        // 12 of the current fiscal year.
                        FsYrSt = ReportUtilities.GetCurrentFiscalYear();
                        FsYrEd = FsYrSt;
                        Prd = 1;
                        J = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }
                    // Both check flags are set to 1 whenever drill-down is in effect, whichever
                    // branch chose the range.
                    GlobalValues.RptCk1 = 1;
                    GlobalValues.RptCk2 = 1;
                }
                var decTotal = new decimal[18];
                var TotLbl = new string[18];
                var A1 = 0;
                while (A1 < TotLbl.Length)
                {
                    TotLbl[A1] = "";
                    A1 = A1 + 1;
                }
                // Dollar rounding is turned on here only when RptCk3 is 1, whereas Rpt02030034
                // always turns it on.
                if (GlobalValues.RptCk3 == 1)
                {
                    ReportUtilities.SetDollarRounding(true);
                }
                // RepSel is cleared first so the reporting-period routine fills it fresh for this
                // run.
                GlobalValues.RepSel = "";
                Income_Statement_Reporting_Period(Prd, J, FsYrSt, FsYrEd, ref GlobalValues.RepSel);
                // R1 is the header copy handed to the section printer and to Rpt_End_Rpt. R2 is a
                // scratch copy that the loop below consumes.
                R1 = GlobalValues.RptHdr;
                R2 = GlobalValues.RptHdr;
                // Each pass takes one tab-delimited token from the current header line and adds
                // its numeric value to A. It then drops the rest of that line up to the line
                // break, and repeats until R2 is empty. A ends as the sum of those values over all
                // header lines.
                while (R2.Length > 0)
                {
                    A = (int)(A + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref R2, "\t")));
                    MBString.Str_Nxt_Str(2, ref R2, GlobalValues.CrtLnf);
                }
                Populate_Account_Type_Array(I);
                
                var B = 1;
                while (B <= 7)
                {
                    // DoEvents lets the UI handle pending messages between sections. That is where
                    // a stop request can turn the light red and end the report before the next
                    // section.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // A false return ends the report at once, so Rpt_End_Rpt is not called for
                    // that run.
                    if (!Printed_Income_Statement(I[B], decTotal, RptLns, GlobalValues.RptHdr, ref R1, ref A, Prd, J, ref Xnt_Str, ref Yr_Flg, TotLbl, FsYrSt, FsYrEd))
                    {
                        return;
                    }
                    B = B + 1;
                }

                // Reached only after all seven sections have printed.
                ReportUtilities.Rpt_End_Rpt(ref R1);
            }
            catch (CustomErrorException ex)
            {
                // The two known report exceptions are rethrown as they are. Any other exception is
                // wrapped in a CustomErrorException naming this method.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt02030021. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the monthly statement with a null drill-down controller.
        /// </summary>
        public static void Rpt02030034(string[] RptLns)
        {
            Rpt02030034(RptLns, (Controller)null);
        }

        /// <summary>
        /// Twelve-column monthly statement. The header is edited in place in the shared
        /// GlobalValues.RptHdr, so the original is saved in strReportHeader and restored on every
        /// exit path, normal or exceptional.
        /// </summary>
        public static void Rpt02030034(string[] RptLns, Controller drillDownController)
        {
            string strReportHeader = GlobalValues.RptHdr;
            try
            {
                var I = new int[8];
                string rptSelects = null;
                string rptWhere = null;
                string rptFieldCalcs = null;
                string strReportHeader2 = null;
                string rptHdrTotal = null;
                int A = 0;
                mDrillDownController = drillDownController;
                mDrillReportRPF = "02040021.RPF";

                rptSelects = GlobalValues.AllFld;
                rptSelects = rptSelects + ",lgract.acttyp,lgract.recnum,lgract.lngnme";
                // Adds the twelve per-period amount columns to the select list, so each account
                // row carries its period amounts.
                rptSelects = rptSelects + ",lgract.actpr1,lgract.actpr2,lgract.actpr3,lgract.actpr4,lgract.actpr5,lgract.actpr6,lgract.actpr7,lgract.actpr8,lgract.actpr9,lgract.actp10,lgract.actp11,lgract.actp12";
                rptFieldCalcs = StandardReports.Rpt_Fld_Clc();
                rptWhere = StandardReports.Rpt_Whr_Fld();
                rptSelects = rptSelects + rptFieldCalcs + rptWhere;

                if (StandardReports.Rpt_Chk_Scr(ref rptSelects) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Totals and labels are 18 rows by 14 columns. strRptHdr holds 21 header entries
                // for Rpt_Usg_Str.
                decimal[,] decTotal = new decimal[18, 14];
                string[] strRptHdr = new string[21];
                string[,] strTotLbl = new string[18, 14];
                int iXX;
                int iYY;

                for (iXX = 0; iXX <= strTotLbl.GetUpperBound(0); iXX++)
                {
                    for (iYY = 0; iYY <= strTotLbl.GetUpperBound(1); iYY++)
                    {
                        strTotLbl[iXX, iYY] = "";
                    }
                }
                ReportUtilities.SetDollarRounding(true);

                int intFiscalYear = 0;
                int startingFiscalYear = 0;
                int startingPeriod = 0;
                int startingEndPeriod = 0;
                // Only the first selection is read. Its period becomes the last month of the
                // twelve-month window, and its year is that period's fiscal year.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out startingEndPeriod, out startingFiscalYear);
                System.Collections.Generic.List<PeriodYear> periodYearList = new System.Collections.Generic.List<PeriodYear>();
                // A period of 0 means no usable selection, so the window is periods 1 to 12 of the
                // current fiscal year.
                if (startingEndPeriod == 0)
                {
                    intFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                    startingFiscalYear = intFiscalYear;
                    startingPeriod = 1;
                    for (int iPeriod = 1; iPeriod < 13; iPeriod++)
                    {
                        PeriodYear pYear = new PeriodYear(intFiscalYear, iPeriod);
                        periodYearList.Add(pYear);
                    }
                }
                else
                {
                    // The second selection is set equal to the first, so the range ends at the
                    // chosen period.
                    ReportObjects.PeriodYearSelection2 = ReportObjects.PeriodYearSelection1;

                    // Example: end period 4 in fiscal year Y gives 12 - 4 = 8 earlier periods, so
                    // startingPeriod = 13 - 8 = 5. Periods 5 to 12 of Y-1 are added first, then
                    // periods 1 to 4 of Y, because the second loop stops below 13 - 8. That makes
                    // twelve entries, and the window is labelled from Y-1.
                    var numOfLastFiscalYearPeriods = (12 - startingEndPeriod);

                    if (numOfLastFiscalYearPeriods > 0)
                    {
                        startingPeriod = (13 - numOfLastFiscalYearPeriods);
                        var intSelectedCount = 0;
                        for (int iPeriod = startingPeriod; iPeriod < 13; iPeriod++)
                        {
                            intSelectedCount++;
                            PeriodYear pYear = new PeriodYear(startingFiscalYear - 1, iPeriod);
                            periodYearList.Add(pYear);
                        }
                        for (int iPeriod = 1; iPeriod < 13 - intSelectedCount; iPeriod++)
                        {
                            PeriodYear pYear = new PeriodYear(startingFiscalYear, iPeriod);
                            periodYearList.Add(pYear);
                        }
                        intFiscalYear = startingFiscalYear - 1;
                    }
                    else
                    {
                        // An end period of 12 or more leaves no earlier-year periods, so the
                        // window is periods 1 to 12 of the selected year.
                        intFiscalYear = startingFiscalYear;
                        startingPeriod = 1;
                        for (int iPeriod = 1; iPeriod < 13; iPeriod++)
                        {
                            PeriodYear pYear = new PeriodYear(startingFiscalYear, iPeriod);
                            periodYearList.Add(pYear);
                        }
                    }
                }
                // The calendar date of the first window period supplies the first month name. The
                // other eleven come from adding one to eleven months to that date.
                DateTime firstMonthDate = ReportUtilities.GetCalendarDateForPeriod(intFiscalYear, startingPeriod);
                ReportUtilities.SetPeriodYearSelection(startingPeriod, intFiscalYear); // Reset period year selection
                string firstMonthString = firstMonthDate.ToString("MMMM");
                string secondMonthString = firstMonthDate.AddMonths(1).ToString("MMMM");
                string thirdMonthString = firstMonthDate.AddMonths(2).ToString("MMMM");
                string fourthMonthString = firstMonthDate.AddMonths(3).ToString("MMMM");
                string fifthMonthString = firstMonthDate.AddMonths(4).ToString("MMMM");
                string sixthMonthString = firstMonthDate.AddMonths(5).ToString("MMMM");
                string seventhMonthString = firstMonthDate.AddMonths(6).ToString("MMMM");
                string eighthMonthString = firstMonthDate.AddMonths(7).ToString("MMMM");
                string ninethMonthString = firstMonthDate.AddMonths(8).ToString("MMMM");
                string tenthMonthString = firstMonthDate.AddMonths(9).ToString("MMMM");
                string eleventhMonthString = firstMonthDate.AddMonths(10).ToString("MMMM");
                string twelvethMonthString = firstMonthDate.AddMonths(11).ToString("MMMM");
                // "Period 1 " keeps its trailing space so it does not also match the start of
                // "Period 10", "Period 11" or "Period 12", which are replaced later with their own
                // months.
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 1 ", firstMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 2", secondMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 3", thirdMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 4", fourthMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 5", fifthMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 6", sixthMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 7", seventhMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 8", eighthMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 9", ninethMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 10", tenthMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 11", eleventhMonthString);
                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Period 12", twelvethMonthString);

                GlobalValues.RepSel = "";
                // Passes the start period with the window's first fiscal year, then the selected
                // end period with its year. When no selection was made, the end period passed is
                // 0.
                Income_Statement_Reporting_Period(startingPeriod, startingEndPeriod, intFiscalYear, startingFiscalYear, ref GlobalValues.RepSel);
                strReportHeader2 = GlobalValues.RptHdr;
                rptHdrTotal = GlobalValues.RptHdr;
                // Same header-value sum as in Rpt02030021, added into A.
                while (rptHdrTotal.Length > 0)
                {
                    A = (int)(A + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHdrTotal, "\t")));
                    MBString.Str_Nxt_Str(2, ref rptHdrTotal, GlobalValues.CrtLnf);
                }
                Populate_Account_Type_Array(I);
                
                var B = 1;
                while (B <= 7)
                {
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        GlobalValues.RptHdr = strReportHeader;
                        return;
                    }
                    // periodYearList tells the printer which fiscal year and period feed each
                    // monthly column. A false return, like a red light, restores the saved header
                    // before leaving.
                    if (!Printed_Income_Statement_AllPeriods(I[B], decTotal, RptLns, GlobalValues.RptHdr, ref strReportHeader2, ref A, strTotLbl, periodYearList))
                    {
                        GlobalValues.RptHdr = strReportHeader;
                        return;
                    }
                    B = B + 1;
                }
                // After all seven sections, the report-line templates at indexes 6 and 7 are
                // emitted through Rpt_Usg_Str before the report is closed.
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], strRptHdr, ref strReportHeader2, ref A, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], strRptHdr, ref strReportHeader2, ref A, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(ref strReportHeader2);
                // Puts back the header saved on entry, removing the month names.
                GlobalValues.RptHdr = strReportHeader;
            }
            catch (CustomErrorException ex)
            {
                GlobalValues.RptHdr = strReportHeader;
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                GlobalValues.RptHdr = strReportHeader;
                throw ex;
            }
            catch (Exception ex)
            {
                // Every catch restores the header before rethrowing, so a failed run does not
                // leave month names in the shared header.
                GlobalValues.RptHdr = strReportHeader;
                throw new CustomErrorException("Error in Rpt02030034. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs this report with a null drill-down controller.
        /// </summary>
        public static void Rpt02040041(string[] RptLns)
        {
            Rpt02040041(RptLns, (Controller)null);
        }
    }
}
