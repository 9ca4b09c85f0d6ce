/*
 * Builds the cash-flow summary reports and an under-billed jobs report, each as a few total lines
 * whose columns drill down into detail reports. Each cash-flow method follows the same path. It
 * opens a database connection and sums widths from the tab-separated GlobalValues.RptHdr. It cuts
 * the start and end periods out of the criteria in GlobalValues.RepWhr and totals account groups
 * with CashFlow_Account_Range. It writes the formatted totals through Rpt_Usg_Str, registers one
 * drill-down per total with CodedReportMiracleWorker and ends with Rpt_End_Rpt. The methods share
 * the static mDrillDownController and ReportObjects.PeriodYearSelection1 and 2, and the
 * under-billed report reads job rows stored beforehand through SetUnderBilledJobsData.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        #region DrillDowns

        #region Rpt70000015

        /// <summary>
        /// Reports totals for the two ledger accounts held in GlobalValues.LgrDed[1] and LgrDed[2]
        /// plus their sum, each account column drilling into report definition 70000017 filtered to
        /// that account.
        /// </summary>
        public static void Rpt70000015(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The using block disposes the connection on every exit, including the early returns
            // taken when printing is stopped, so no stop check needs its own cleanup.
            using (NorveTor.SQL.Connection Dd = DatabaseConnection.singleton.Database.CreateConnection())
            {
                {
                    string hdrDD = string.Empty;
                    int totwd = 0;
                    int o1 = 0; int pos2 = 0;
                    string DWhr = string.Empty;

                    decimal mRev = 0;
                    decimal mExp = 0;
                    string Arr2; string sAll;
                    int lngLen = 0;
                    string sElem; string[] sAmt = new string[4];
                    int mnthFr; int mnthTo;

                    // Stored in the shared static field because the drill-down calls below read
                    // mDrillDownController rather than the parameter; any report started later
                    // replaces it.
                    mDrillDownController = drillDownController;

                    // sAll starts as the whole header text and is passed by ref through
                    // Rpt_Usg_Str and Rpt_End_Rpt, so it carries the report output in call order.
                    sAll = GlobalValues.RptHdr;

                    Arr2 = GlobalValues.RptHdr;
                    // Consumes the header copy until it is empty: each pass adds the numeric value
                    // of the piece taken before a tab to lngLen, then takes the rest of the entry
                    // up to the line break. An empty RptHdr leaves lngLen at 0.
                    while (Arr2.Length > 0)
                    {
                        lngLen = (int)(lngLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Arr2, "\t")));
                        sElem = MBString.Str_Nxt_Str(2, ref Arr2, GlobalValues.CrtLnf);
                    }

                    //Setup standard parameters for rest of queries.
                    int fPos = 0; pos2 = 0;
                    DWhr = GlobalValues.RepWhr;
                    // IndexOf plus one gives a one-based position, and the phrase "lgrtrn.actprd
                    // between" has 21 characters, so o1 + 20 equals the zero-based index plus 21
                    // and the substring starts right after the phrase. The search runs on
                    // lowercased text, so any casing of "Between" is found.
                    o1 = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                    string RepWhr4 = GlobalValues.RepWhr.Substring(o1 + 20);
                    string strPrd = RepWhr4;
                    // Worked example: for criteria "lgrtrn.actprd Between P1 And P2 And
                    // lgract.recnum = 7", RepWhr4 is " P1 And P2 And lgract.recnum = 7" and strPrd
                    // becomes " P1 ", the text before the first AND in any letter case.
                    strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    // Derives mnthFr and fPos from the start-period text; together with mnthTo and
                    // pos2 they bound every CashFlow_Account_Range call below.
                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthFr, out fPos);

                    // Kept untrimmed, " P1 " in the example, and pasted back into each drill-down
                    // filter between "Between" and "And", where the extra spaces do not change the
                    // clause.
                    ReportObjects.PeriodYearSelection1 = strPrd;

                    // Skips past the first AND and its three characters to reach the end period: "
                    // P2 And lgract.recnum = 7" in the example.
                    string RepWhr2 = RepWhr4.Substring(RepWhr4.ToUpper().IndexOf("AND") + 3);
                    strPrd = RepWhr2;
                    // Any criteria after the end period are cut at the next AND, giving " P2 ";
                    // when the period is the last clause the whole remainder is kept.
                    if (strPrd.ToUpper().Contains("AND"))
                        strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthTo, out pos2);

                    // Trimmed to "P2" in the example, unlike the start selection.
                    ReportObjects.PeriodYearSelection2 = strPrd.Trim();

                    // Account-based call: one account from LgrDed with a zero type range, the same
                    // account the lgract.recnum drill-down filter uses below.
                    mRev = CashFlow_Account_Range(Dd, GlobalValues.LgrDed[1], 0, 0, mnthFr, mnthTo,
                                fPos, pos2, false, RptLns);
                    // Pumps pending window messages so a stop request can reach PrintingStopLight
                    // during the queries; when it shows red the method returns before any line is
                    // written and Rpt_End_Rpt is not called.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mExp = CashFlow_Account_Range(Dd, GlobalValues.LgrDed[2], 0, 0, mnthFr, mnthTo,
                                fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    // Slot 0 of sAmt is not filled; slots 1 to 3 line up in order with the three
                    // field names passed to Rpt_Usg_Str.
                    sAmt[1] = MBString.Str_Fmt_Num(mRev);
                    sAmt[2] = MBString.Str_Fmt_Num(mExp);
                    // The last column adds the two totals, so 500 and -120 give 380; each balance
                    // keeps whatever sign the query returned.
                    sAmt[3] = MBString.Str_Fmt_Num(mRev + mExp);

                    ReportUtilities.Rpt_Usg_Str(Dd, "lgract*acrttl,lgract*srvttl,lgract*ttlamt", RptLns[1], sAmt, ref sAll, ref lngLen, ref GlobalValues.RptHdr);

                    // Builds the drill-down header rows from the first report line and the output
                    // so far, updating totwd by ref for the drill-down calls that follow.
                    hdrDD = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAll, ref totwd);

                    // The filter is rebuilt rather than reused from RepWhr: only the period range
                    // and one account remain, e.g. "lgrtrn.actprd Between  P1  And P2 And
                    // lgract.recnum = 7".
                    DWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[1].ToString();

                    // Attaches the lgract*acrttl column to report definition 70000017.Rpf with
                    // that filter; the next call does the same for lgract*srvttl with the
                    // LgrDed[2] account.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty, "lgract*acrttl", "70000017.Rpf", DWhr, true);

                    DWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[2].ToString();

                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty, "lgract*srvttl", "70000017.Rpf", DWhr, true);

                    // Closes the report with the accumulated sAll; reached only when no stop was
                    // requested.
                    ReportUtilities.Rpt_End_Rpt(Dd, ref sAll);
                }
            }
        }

        #endregion Rpt70000015

        #region Rpt70000016

        /// <summary>
        /// Reports totals for account types 11 through 17 and a net figure, each type column
        /// drilling into report definition 70000011 filtered by lgract.acttyp.
        /// </summary>
        public static void Rpt70000016(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection Dd = DatabaseConnection.singleton.Database.CreateConnection())
            {
                {
                    string hdrDD = string.Empty;
                    int totwd = 0;
                    int o1 = 0; int pos2 = 0;
                    string DWhr = string.Empty;

                    decimal mRev = 0;
                    decimal mExp = 0;
                    decimal mDir = 0;
                    decimal mEqp = 0;
                    decimal mOvh = 0;
                    decimal mAdm = 0;
                    decimal mTax = 0;

                    string rptDetail;
                    string sAll;
                    string Arr2;
                    int lngLen = 0;
                    string sElem; string[] sAmt = new string[9];
                    int mnthFr; int mnthTo;

                    mDrillDownController = drillDownController;

                    sAll = GlobalValues.RptHdr;

                    Arr2 = GlobalValues.RptHdr;
                    while (Arr2.Length > 0)
                    {
                        lngLen = (int)(lngLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Arr2, "\t")));
                        sElem = MBString.Str_Nxt_Str(2, ref Arr2, GlobalValues.CrtLnf);
                    }

                    //Setup standard parameters for rest of queries.
                    int fPos = 0; pos2 = 0;
                    DWhr = GlobalValues.RepWhr;
                    o1 = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                    string RepWhr4 = GlobalValues.RepWhr.Substring(o1 + 20);
                    string strPrd = RepWhr4;
                    strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthFr, out fPos);

                    ReportObjects.PeriodYearSelection1 = strPrd;

                    string RepWhr2 = RepWhr4.Substring(RepWhr4.ToUpper().IndexOf("AND") + 3);
                    strPrd = RepWhr2;
                    if (strPrd.ToUpper().Contains("AND"))
                        strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthTo, out pos2);

                    ReportObjects.PeriodYearSelection2 = strPrd.Trim();

                    // Type-based call: a zero account and a type range of 11 to 11, so each call
                    // covers one account type; 11 to 17 are the codes GetCashFlowSubTitle names
                    // from Operating Income to After Tax Inc/Expense.
                    mRev = CashFlow_Account_Range(Dd, 0, 11, 11, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    // Checked after each of the seven queries; because the totals are written only
                    // after all seven, a stop leaves no partial line.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mExp = CashFlow_Account_Range(Dd, 0, 12, 12, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mDir = CashFlow_Account_Range(Dd, 0, 13, 13, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mEqp = CashFlow_Account_Range(Dd, 0, 14, 14, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mOvh = CashFlow_Account_Range(Dd, 0, 15, 15, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mAdm = CashFlow_Account_Range(Dd, 0, 16, 16, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mTax = CashFlow_Account_Range(Dd, 0, 17, 17, mnthFr, mnthTo, fPos, pos2, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    sAmt[1] = MBString.Str_Fmt_Num(mRev);
                    sAmt[2] = MBString.Str_Fmt_Num(mExp);
                    sAmt[3] = MBString.Str_Fmt_Num(mDir);
                    sAmt[4] = MBString.Str_Fmt_Num(mEqp);
                    sAmt[5] = MBString.Str_Fmt_Num(mOvh);
                    sAmt[6] = MBString.Str_Fmt_Num(mAdm);
                    sAmt[7] = MBString.Str_Fmt_Num(mTax);
                    // Both income types are added and the five other types subtracted: with 1000,
                    // 200, 300, 100, 150, 50 and 25 the net is 1000 + 200 - 300 - 100 - 150 - 50 -
                    // 25 = 575.
                    sAmt[8] = MBString.Str_Fmt_Num(mRev + mExp - mDir - mEqp - mOvh - mAdm - mTax);
                    // Eight field names for sAmt slots 1 to 8 in the order of the totals above;
                    // adding a category means growing sAmt, this list and the drill-down calls
                    // together.
                    ReportUtilities.Rpt_Usg_Str(Dd, "lgract*incttl,lgract*othttl,lgract*dirttl,lgract*eqpttl,lgract*ovhttl,lgract*admttl,lgract*taxttl,lgract*ttlamt",
                        RptLns[1], sAmt, ref sAll, ref lngLen, ref GlobalValues.RptHdr);

                    hdrDD = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAll, ref totwd);
                    hdrDD = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAll, ref totwd);

                    // Filters by account type instead of account number, matching how each total
                    // was queried; all seven columns drill into 70000011.Rpf.
                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 11";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd,
                        string.Empty, "lgract*incttl", "70000011.Rpf", rptDetail, true);

                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 12";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*othttl", "70000011.Rpf", rptDetail, true);
                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 13";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*dirttl", "70000011.Rpf", rptDetail, true);

                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 14";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*eqpttl", "70000011.Rpf", rptDetail, true);
                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 15";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*ovhttl", "70000011.Rpf", rptDetail, true);

                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 16";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*admttl", "70000011.Rpf", rptDetail, true);
                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 17";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*taxttl", "70000011.Rpf", rptDetail, true);

                    ReportUtilities.Rpt_End_Rpt(Dd, ref sAll);
                }
            }
        }

        #endregion Rpt70000016

        #region Rpt70000013

        /// <summary>
        /// Reports the fixed-asset type 5 total, the LgrDed[4] account total and the first less the
        /// second, each drilling into report definition 70000017.
        /// </summary>
        public static void Rpt70000013(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection Dd = DatabaseConnection.singleton.Database.CreateConnection())
            {
                {
                    string hdrDD = string.Empty;
                    int totwd = 0;
                    int o1 = 0;
                    string DWhr = string.Empty;

                    decimal mAssets = 0;
                    decimal mEquip = 0;

                    string Arr2; string sAll;
                    string rptDetail;
                    int lngLen = 0;
                    string sElem; string[] sAmt = new string[4];
                    int mnthFr; int mnthTo;

                    mDrillDownController = drillDownController;

                    sAll = GlobalValues.RptHdr;

                    Arr2 = GlobalValues.RptHdr;
                    while (Arr2.Length > 0)
                    {
                        lngLen = (int)(lngLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Arr2, "\t")));
                        sElem = MBString.Str_Nxt_Str(2, ref Arr2, GlobalValues.CrtLnf);
                    }

                    //Setup standard parameters for rest of queries.
                    int fPos = 0; int lPos = 0;
                    DWhr = GlobalValues.RepWhr;
                    o1 = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                    string RepWhr4 = GlobalValues.RepWhr.Substring(o1 + 20);
                    string strPrd = RepWhr4;
                    strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthFr, out fPos);

                    ReportObjects.PeriodYearSelection1 = strPrd;

                    string RepWhr2 = RepWhr4.Substring(RepWhr4.ToUpper().IndexOf("AND") + 3);
                    strPrd = RepWhr2;
                    if (strPrd.ToUpper().Contains("AND"))
                        strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthTo, out lPos);

                    ReportObjects.PeriodYearSelection2 = strPrd.Trim();

                    // Uses both query styles: a type range for the asset total and a single LgrDed
                    // account for the equipment total.
                    mAssets = CashFlow_Account_Range(Dd, 0, 5, 5, mnthFr, mnthTo, fPos, lPos, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mEquip = CashFlow_Account_Range(Dd, GlobalValues.LgrDed[4], 0, 0, mnthFr, mnthTo, fPos,
                                lPos, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    sAmt[1] = MBString.Str_Fmt_Num(mAssets);
                    sAmt[2] = MBString.Str_Fmt_Num(mEquip);
                    // The account total is subtracted from the type total, e.g. 8000 - 3000 =
                    // 5000; the drill-down filters below follow the same split, acttyp = 5 and
                    // recnum = LgrDed[4].
                    sAmt[3] = MBString.Str_Fmt_Num(mAssets - mEquip);

                    ReportUtilities.Rpt_Usg_Str(Dd, "lgract*assttl,lgract*eqpttl,lgract*ttlamt", RptLns[1], sAmt, ref sAll, ref lngLen, ref GlobalValues.RptHdr);

                    hdrDD = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAll, ref totwd);

                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 5";

                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*assttl", "70000017.Rpf", rptDetail, true);
                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + GlobalValues.LgrDed[4].ToString();

                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*eqpttl", "70000017.Rpf", rptDetail, true);

                    ReportUtilities.Rpt_End_Rpt(Dd, ref sAll);
                }
            }
        }

        #endregion Rpt70000013

        #region Rpt70000014

        /// <summary>
        /// Reports the type 2 total less the combined LgrDed[1] and LgrDed[2] accounts, the
        /// LgrDed[3] account and an optional account named in the criteria.
        /// </summary>
        public static void Rpt70000014(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection Dd = DatabaseConnection.singleton.Database.CreateConnection())
            {
                {
                    string hdrDD = string.Empty;
                    int totwd = 0;
                    int o1 = 0;
                    string DWhr = string.Empty;
                    string rptDetail;
                    decimal mBegCash = 0;
                    decimal mRec = 0;
                    decimal mInv = 0;
                    decimal mPre = 0;

                    string Arr2; string sAll;
                    int lngLen = 0;
                    string sElem; string[] sAmt = new string[6];
                    int mnthFr; int mnthTo;

                    mDrillDownController = drillDownController;

                    sAll = GlobalValues.RptHdr;

                    Arr2 = GlobalValues.RptHdr;
                    while (Arr2.Length > 0)
                    {
                        lngLen = (int)(lngLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Arr2, "\t")));
                        sElem = MBString.Str_Nxt_Str(2, ref Arr2, GlobalValues.CrtLnf);
                    }

                    //Setup standard parameters for rest of queries.
                    int fPos = 0; int lPos = 0;
                    DWhr = GlobalValues.RepWhr;
                    o1 = GlobalValues.RepWhr.ToLower().IndexOf("lgrtrn.actprd between") + 1;
                    string RepWhr4 = GlobalValues.RepWhr.Substring(o1 + 20);
                    string strPrd = RepWhr4;
                    strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthFr, out fPos);

                    ReportObjects.PeriodYearSelection1 = strPrd;

                    string RepWhr2 = RepWhr4.Substring(RepWhr4.ToUpper().IndexOf("AND") + 3);
                    strPrd = RepWhr2;
                    if (strPrd.ToUpper().Contains("AND"))
                        strPrd = strPrd.Substring(0, strPrd.ToUpper().IndexOf("AND"));

                    ReportUtilities.GetPeriodAndYearFromCriteria(strPrd, out mnthTo, out lPos);

                    ReportObjects.PeriodYearSelection2 = strPrd.Trim();

                    // DWhr is a local copy passed by ref so the call can cut it; strings are
                    // immutable, so GlobalValues.RepWhr itself is not changed.
                    MBString.Str_Nxt_Str(1, ref DWhr, "And");
                    string pretax_account = string.Empty;

                    // A pretax amount is queried only when the remaining criteria contain
                    // "lgract.recnum ="; otherwise mPre stays 0, its column receives
                    // Str_Fmt_Num(0) and its drill-down is skipped.
                    if (DWhr.IndexOf("lgract.recnum =") >= 0)
                    {
                        // Skips the 13-character "lgract.recnum" plus two more characters, so from
                        // "lgract.recnum = 7" it keeps " 7" and anything after it; this text goes
                        // into the drill-down filter as it stands.
                        pretax_account = DWhr.Substring(DWhr.IndexOf("lgract.recnum") + 15);
                        // Runs before the first stop check, so a stop request is honoured only
                        // after this query and the beginning-cash query have finished.
                        mPre = CashFlow_SelectedAccount(Dd, pretax_account, mnthFr, mnthTo, fPos, lPos, false, RptLns);
                    }

                    // Type 2 is the code GetCashFlowSubTitle names Current Assets; the drill-down
                    // below uses the same acttyp = 2.
                    mBegCash = CashFlow_Account_Range(Dd, 0, 2, 2, mnthFr, mnthTo, fPos, lPos, false, RptLns);

                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mRec = CashFlow_Account_Range(Dd, GlobalValues.LgrDed[1], 0, 0, mnthFr, mnthTo, fPos,
                                lPos, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    // The LgrDed[1] and LgrDed[2] accounts that Rpt70000015 reports separately are
                    // summed here into one figure.
                    mRec = mRec + CashFlow_Account_Range(Dd, GlobalValues.LgrDed[2], 0, 0, mnthFr, mnthTo, fPos, lPos, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    mInv = CashFlow_Account_Range(Dd, GlobalValues.LgrDed[3], 0, 0, mnthFr, mnthTo, fPos, lPos, false, RptLns);
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;

                    sAmt[1] = MBString.Str_Fmt_Num(mBegCash);
                    sAmt[2] = MBString.Str_Fmt_Num(mRec);
                    sAmt[3] = MBString.Str_Fmt_Num(mInv);
                    sAmt[4] = MBString.Str_Fmt_Num(mPre);
                    // Every later column is subtracted from the first: 9000 - 2500 - 1000 - 500 =
                    // 5000.
                    sAmt[5] = MBString.Str_Fmt_Num(mBegCash - mRec - mInv - mPre);
                    ReportUtilities.Rpt_Usg_Str(Dd, "lgract*assttl,lgract*recttl,lgract*invttl,lgract*prettl,lgract*ttlamt", RptLns[1], sAmt,
                        ref sAll, ref lngLen, ref GlobalValues.RptHdr);

                    hdrDD = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAll, ref totwd);

                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + " And lgract.acttyp = 2";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*assttl", "70000017.Rpf", rptDetail, true);

                    // This column drills into 70000015.Rpf with only the period range and no
                    // account filter, unlike the other columns here.
                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                ReportObjects.PeriodYearSelection2 + "";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                                "lgract*recttl", "70000015.Rpf", rptDetail, true);

                    rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + 
                                ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + 
                                GlobalValues.LgrDed[3].ToString();
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                        "lgract*invttl", "70000017.Rpf", rptDetail, true);

                    // Mirrors the guard above: the pretax drill-down is registered only when an
                    // account number was cut from the criteria.
                    if (pretax_account.Length > 0)
                    {
                        rptDetail = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                                    ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + pretax_account;
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, string.Empty,
                            "lgract*prettl", "70000017.Rpf", rptDetail, true);
                    }
                    ReportUtilities.Rpt_End_Rpt(Dd, ref sAll);
                }
            }
        }

        /// <summary>
        /// Maps the account-type codes 1 to 17 to display titles; any other value, including 0,
        /// returns an empty string.
        /// </summary>
        private static string GetCashFlowSubTitle(int accountType)
        {
            string title = string.Empty;

            switch (accountType)
            {
                case 1:
                {
                    title = "Cash Beginning of Period";
                    break;
                }
                case 2:
                {
                    title = "Current Assets";
                    break;
                }
                case 3:
                {
                    title = "WIP";
                    break;
                }
                case 4:
                {
                    title = "Other Assets";
                    break;
                }
                case 5:
                {
                    title = "Fixed Assets";
                    break;
                }
                case 6:
                {
                    title = "Accumulated Depreciation";
                    break;
                }
                case 7:
                {
                    title = "Current Liabilities";
                    break;
                }
                case 8:
                {
                    title = "Long Term Liabilities";
                    break;
                }
                case 9:
                {
                    title = "Equity";
                    break;
                }
                case 10:
                {
                    title = "Owner's Drawing/Dividend";
                    break;
                }
                case 11:
                {
                    title = "Operating Income";
                    break;
                }
                case 12:
                {
                    title = "Other Income";
                    break;
                }
                case 13:
                {
                    title = "Direct Expense";
                    break;
                }
                case 14:
                {
                    title = "Equip/Shop Expense";
                    break;
                }
                case 15:
                {
                    title = "Overhead Expense";
                    break;
                }
                case 16:
                {
                    title = "Administrative Expense";
                    break;
                }
                case 17:
                {
                    title = "After Tax Inc/Expense";
                    break;
                }
            }

            return title;
        }

        #endregion Rpt70000014

        #region Rpt70000141

        /// <summary>
        /// Runs the under-billed report with a null drill-down controller, which is then stored in
        /// mDrillDownController for its drill-down calls.
        /// </summary>
        public static void Rpt70000141(string[] RptLns)
        {
            Rpt70000141(RptLns, null);
        }

        /// <summary>
        /// Writes one line per under-billed job, each drilling into report definition 06010721 for
        /// that job, then total lines from RptLns[2] and RptLns[3]; SetUnderBilledJobsData must
        /// have supplied the rows first.
        /// </summary>
        public static void Rpt70000141(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            using (NorveTor.SQL.Connection Dd = DatabaseConnection.singleton.Database.CreateConnection())
            {
                {
                    string hdrDD = string.Empty;
                    int totwd = 0;
                    decimal totUnderBilled = 0;
                    string GorldPerct;
                    string xRpHdr; string sAll;
                    int lngLen = 0;
                    string sElem; string sCont; string jobNum; string[] sUnEarnedPerct = new string[4];

                    mDrillDownController = drillDownController;

                    sAll = GlobalValues.RptHdr;

                    xRpHdr = GlobalValues.RptHdr;
                    while (xRpHdr.Length > 0)
                    {
                        lngLen = (int)(lngLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref xRpHdr, "\t")));
                        sElem = MBString.Str_Nxt_Str(2, ref xRpHdr, GlobalValues.CrtLnf);
                    }

                    // The loop below cuts only this local copy, so the stored text is left intact
                    // and the report can be run again with the same data.
                    GorldPerct = GetUnderBilledJobData();

                    // Rows are split on carriage returns and fields on tabs: job number,
                    // under-billed amount, percentage. Example: "101\t250\t40\r102\t100\t10" gives
                    // two job lines, filters "actrec.recnum = 101" and "actrec.recnum = 102", and
                    // a total of 350; empty data gives no job lines and a zero total.
                    while (GorldPerct.Length > 0)
                    {
                        sCont = MBString.Str_Nxt_Str(1, ref GorldPerct, "\r");
                        sUnEarnedPerct[1] = MBString.Str_Nxt_Str(1, ref sCont, "\t");
                        // The job field goes through Str_Num_Val and back to text, so the filter
                        // holds the value it reads rather than the raw field.
                        jobNum = "actrec.recnum = " + MBString.Str_Num_Val(sUnEarnedPerct[1]).ToString();
                        sUnEarnedPerct[2] = MBString.Str_Nxt_Str(1, ref sCont, "\t");
                        totUnderBilled = totUnderBilled + MBString.Str_Num_Val(sUnEarnedPerct[2]);
                        sUnEarnedPerct[3] = MBString.Str_Nxt_Str(1, ref sCont, "\t");
                        // Slots 1 to 3 map in order to jobnum, undamt and prccnt; this loop has no
                        // stop-light check, so it runs through every row.
                        ReportUtilities.Rpt_Usg_Str(Dd, "undbil*jobnum,undbil*undamt,undbil*prccnt", RptLns[1],
                            sUnEarnedPerct, ref sAll, ref lngLen, ref GlobalValues.RptHdr);

                        hdrDD = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sAll, ref totwd);
                        // Here "undbil*jobnum" is also passed as the fifth argument and the last
                        // flag is false, while the cash-flow drill-downs pass an empty string and
                        // true.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], hdrDD, mDrillDownController, ref totwd, "undbil*jobnum",
                            "undbil*jobnum", "06010721.RPF", jobNum, false);
                    }

                    // Only slot 1 is overwritten with the grand total; slots 2 and 3 still hold
                    // the last job's amount and percentage when the total lines are written.
                    sUnEarnedPerct[1] = MBString.Str_Fmt_Num(totUnderBilled);
                    // RptLns[2] is written with an empty field list; RptLns[3] then takes the
                    // total from slot 1 as its one named field.
                    ReportUtilities.Rpt_Usg_Str(Dd, string.Empty, RptLns[2], sUnEarnedPerct, ref sAll, ref lngLen,
                        ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(Dd, "undbil*undamt", RptLns[3], sUnEarnedPerct, ref sAll, ref lngLen, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_End_Rpt(Dd, ref sAll);
                }
            }
        }

        /// <summary>
        /// Returns the static text last stored by SetUnderBilledJobsData; it is shared by all
        /// callers and stays until replaced.
        /// </summary>
        private static string GetUnderBilledJobData()
        {
            return _underBilledJobs;
        }

        /// <summary>
        /// Call before Rpt70000141 to supply its rows in the carriage-return and tab layout read
        /// there; each call replaces the earlier value.
        /// </summary>
        public static void SetUnderBilledJobsData(string underBilledJobData)
        {
            _underBilledJobs = underBilledJobData;
        }

        #endregion Rpt70000141

        #endregion DrillDowns
    }
}
