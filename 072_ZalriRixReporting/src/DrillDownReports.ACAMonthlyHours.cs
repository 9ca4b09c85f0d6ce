/*
 * Builds a drill-down report of ACA payroll hours for one employee in one calendar month. The
 * employee number, year, month and an optional second company path are parsed out of
 * GlobalValues.RepWhr, and payroll records are loaded from the current data path and, if a path
 * was given, from that company too. Each pay period that starts or ends in the chosen month
 * becomes a detail line that splits its hours into prior, this and next month columns, and its
 * this-month share is added to the total line. RptBuff and ByteTot are passed by ref through every
 * ReportUtilities call, so the detail lines, the RptLns[2] line, the total line and Rpt_End_Rpt
 * must run in that order.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System.Collections.Generic;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// These fields are static, so every caller of the partial class shares one copy rather
        /// than each report holding its own.
        /// </summary>
        public static Controller mDrillDownController = null;
        public static string mDrillReportRPF = string.Empty;
        public static string mDrillSelectionCriteria = string.Empty;
        public static string mCashFlowSubTitle = string.Empty;
        private static string _underBilledJobs = string.Empty;
        private static string _allTopExpenses = string.Empty;
        private static string _allJobHoursOverBudget = string.Empty;

        public static void Rpt70000152(string[] RptLns, Controller drillDownController)
        {
            // Slot 0 is never filled; slots 1 to 9 line up in order with the nine names in the
            // detail field list.
            string[] tdatVal = new string[10];
            string s1;
            string TopDet = string.Empty;
            string RptBuff = string.Empty;
            int ByteTot = 0;
            string LnByteTot = string.Empty;
            decimal EmpNum, PriThsTot, PriMth, ThsMth;
            int CalYear, CalMonth;
            int ThsMCnt = 0;
            string CurSel1 = string.Empty;
            try
            {
                // IndexOf plus one, then plus 14, moves just past the 15-character "payrec.empnum
                // =", so the number is read from right after the equals sign; the year and month
                // below use the same offset.
                int EmpLoc = GlobalValues.RepWhr.ToLower().IndexOf("payrec.empnum =") + 1;
                EmpNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(EmpLoc + 14));
                int CalYearStart = GlobalValues.RepWhr.ToLower().IndexOf("acaemp.calyer =") + 1;
                CalYear = (int)MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(CalYearStart + 14));
                int CalMnthStart = GlobalValues.RepWhr.ToLower().IndexOf("acaemp.calmnt =") + 1;
                CalMonth = (int)MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(CalMnthStart + 14));
                string CompanyPath = string.Empty;
                // Adding one makes a missing key give 0, which the test below reads as no second
                // company; the path is taken from just after the 20-character key to the end of
                // the string.
                int CompLoc = GlobalValues.RepWhr.ToLower().IndexOf("combinedcompanypath=") + 1;
                if (CompLoc > 0)
                {
                    CompanyPath = GlobalValues.RepWhr.Substring(CompLoc + 19);
                }

                // The year 2010 only serves to turn the month into its full English name; a month
                // outside 1 to 12 throws here and is wrapped by the last catch.
                System.DateTime CalDt = new System.DateTime(2010, CalMonth, 1);
                string FullMName = CalDt.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture);
                int ACALocation = GlobalValues.RepSel.IndexOf("Calendar Year =");
                // Cuts the selection text at "Calendar Year =" and appends the month and year,
                // giving for example "... for March 2024".
                if (ACALocation > -1)
                {
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, ACALocation);
                    GlobalValues.RepSel = GlobalValues.RepSel + " for " + FullMName + " " + CalYear;
                }

                RptBuff = GlobalValues.RptHdr;
                LnByteTot = GlobalValues.RptHdr;

                // Each pass reads one tab-delimited value from the current header line, adds it to
                // ByteTot, then drops text up to the next CrtLnf, until nothing is left.
                while (LnByteTot.Length > 0)
                {
                    ByteTot = (int)(ByteTot + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref LnByteTot, "\t")));
                    MBString.Str_Nxt_Str(2, ref LnByteTot, GlobalValues.CrtLnf);
                }
                List<ACAPayrollInfo> myPayroll = new List<ACAPayrollInfo>();
                PayrollReports.LoadACAPayrollData((DataFunctions.GetDataPath()), ref myPayroll, true, EmpNum);

                // The flag differs from the first load, and all databases are closed before and
                // after so the second company is read with no connection from the first left open.
                if (CompanyPath.Length > 0)
                {
                    CBFunctions.Dbs_Cls_All();
                    PayrollReports.LoadACAPayrollData(CompanyPath, ref myPayroll, false, EmpNum);
                    CBFunctions.Dbs_Cls_All();
                }

                if (myPayroll.Count == 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                PriThsTot = 0;
                foreach (ACAPayrollInfo temp in myPayroll)
                {
                    // Lets the UI process messages so a cancel can set the stop light; returning
                    // here skips the total line and Rpt_End_Rpt.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    int PrimStr = MBDate.GetMonthValue(temp.PayPeriodStart);
                    int PrimYear = MBDate.GetYearValue(temp.PayPeriodStart);
                    int ScndMth = MBDate.GetMonthValue(temp.PayPeriodEnd);
                    int ScndYear = MBDate.GetYearValue(temp.PayPeriodEnd);
                    if ((PrimYear == CalYear && PrimStr == CalMonth) || (ScndYear == CalYear && ScndMth == CalMonth))
                    {
                        if (PrimStr == CalMonth || ScndMth == CalMonth)
                        {

                        tdatVal = new string[10];

                        s1 = temp.PayrollRecordNumber.ToString();

                        for (int x = 1; x < 10; x++)
                        {
                            tdatVal[x] = string.Empty;
                        }

                        tdatVal[1] = s1;
                        tdatVal[2] = temp.PayPeriodStart;
                        tdatVal[3] = temp.PayPeriodEnd;
                        // A period that begins before the month shows Hours1 as prior month and
                        // Hours2 as this month, e.g. Dec 28 to Jan 3 with January chosen passes
                        // through the year test, and only Hours2 joins the total.
                        if (PrimStr < CalMonth || PrimYear < CalYear)
                        {
                            tdatVal[4] = MBString.Str_Fmt_Num(temp.ACAHours1);
                            PriThsTot += temp.ACAHours2;
                            tdatVal[5] = MBString.Str_Fmt_Num(temp.ACAHours2);
                        }
                        else if (PrimStr == CalMonth)
                        {
                            tdatVal[5] = MBString.Str_Fmt_Num(temp.ACAHours1);
                            PriThsTot += temp.ACAHours1;
                        }

                        if (ScndMth > CalMonth || ScndYear > CalYear)
                        {
                            tdatVal[6] = MBString.Str_Fmt_Num(temp.ACAHours2);
                        }

                        // Example: Hours1 10, Hours2 30 and TotalHours 42 give an ACA total of 40,
                        // total hours of 42 and a difference of 2.
                        PriMth = temp.ACAHours1 + temp.ACAHours2;
                        ThsMth = temp.TotalHours - PriMth;
                        tdatVal[7] = MBString.Str_Fmt_Num(PriMth);
                        tdatVal[8] = MBString.Str_Fmt_Num(temp.TotalHours);
                        tdatVal[9] = MBString.Str_Fmt_Num(ThsMth);

                        ReportUtilities.Rpt_Usg_Str("payrec*recnum,payrec*strprd,payrec*payprd,payrec*primth,payrec*thsmth,payrec*nxtmth,payrec*ttlaca,payrec*ttlhrs,payrec*ttldif",
                       RptLns[1],
                       tdatVal,
                       ref RptBuff,
                       ref ByteTot,
                       ref GlobalValues.RptHdr);
                        TopDet = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptBuff, ref ThsMCnt);
                        // Only rows from the logged-in company get a drill-down entry keyed on
                        // payrec.recnum; rows from the second company are printed without one.
                        if (temp.IsCurrentLoggedInCompany)
                        {
                            ReportUtilities.CodedReportMiracleWorker(
                               RptLns[1],
                               TopDet,
                               drillDownController,
                               ref ThsMCnt,
                               "payrec.recnum",
                               "payrec*recnum",
                               string.Empty,
                               string.Empty,
                               false);
                        }
                    }
                    }
                }

                // CurSel1 is empty and tdatVal still holds the last detail row, or the blank array
                // if no period matched.
                ReportUtilities.Rpt_Usg_Str(CurSel1, RptLns[2], tdatVal, ref RptBuff, ref ByteTot, ref GlobalValues.RptHdr);
                tdatVal[1] = MBString.Str_Fmt_Num(PriThsTot);
                ReportUtilities.Rpt_Usg_Str("payrec*thsmth", RptLns[3], tdatVal, ref RptBuff, ref ByteTot, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(ref RptBuff);
            }
            catch (CustomErrorException ex)
            {
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt05030421. " + ex.Message);
            }
        }
    }
}
