/*
 * Builds income statement reports from the LgrAct ledger accounts. Each row shows an account's
 * balance for the chosen periods, that balance as a percent of the account type 11 total, and a
 * comparison balance with its own percent. Each report first checks the report setup and period
 * selection. It then makes one pass over types 11 through 17, adding balances into arrays indexed
 * by type, and a second pass that prints group headers, qualifying accounts and drill-down links,
 * with a totals call after each type. Rpt02030031 compares the range with year-to-date, while
 * Rpt02030032 compares it with the same periods a year earlier. Both write static drill-down
 * fields and GlobalValues report state, so two reports built at once would share them.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    ///<summary>
    /// This section of the utilites code is responsible for creating the individual
    /// reports that are part of the Accounting Reports reporting module.  These reports will
    /// contain needed information in a format that will be easy for the user to digest
    /// and use.  Reports stored here will include those that interact with the
    /// user to set report parameters, and those that just print data to reports.
    ///</summary>
    public partial class AccountingReports
    {

        #region Income Statement Reports

        /// <summary>
        /// Overload that runs the income statement with a null drill-down controller, so
        /// mDrillDownController ends up null for this run.
        /// </summary>
        public static void Rpt02030031(string[] RptLns)
        {
            Rpt02030031(RptLns, null);
        }

        ///<summary>
        ///Income Statement reporting.
        ///</summary>
        public static void Rpt02030031(string[] RptLns, Controller drillDownController)
        {

            // One set of query handle state serves all fourteen queries (seven per pass) through
            // Dbs_Opn_Qry, Dbs_Nxt_Qry and Dbs_Cls_Qry, which is why each query is closed before
            // the next one opens.
            int[] hstmt = { 0, 0, 0, 0 };
            string[] wsQryAry = new string[0];
            string[] chr = new string[4];

            try
            {

                int[] wsAcctTypeAry = new int[8];
                bool wsTotalDollarsOnly = false;

                string wsRptFld = string.Empty;
                string wsRptClc = string.Empty;
                string wsRptWhr = string.Empty;

                int period1 = 0;
                int period2 = 0;
                string wsWrkStr = string.Empty;
                string wsRptStr = string.Empty;
                string wsLin = string.Empty;
                int wsLinRws = 0;
                string wsQry = string.Empty;
                int wsCol = 0;
                int wsQryPos = 0;
                int wsQryRet = 0;
                int wsQryRetCode = 0;
                decimal wsEndingBalance = 0;
                decimal wsTotalIncome = 0;
                decimal wsTotalIncomePY = 0;
                decimal wsPercentOfTotalIncome = 0;
                var wsPeriodTotalCurrent = string.Empty;
                var wsPeriodTotalPrior = string.Empty;
                int wsRowsPrinted = 0;
                string wsRepWhr = null;


                //Drill Down Additions Start
                mDrillDownController = drillDownController;
                // mDrillDownController and mDrillReportRPF are static fields of the partial class,
                // so these assignments replace whatever an earlier report left there; the
                // drill-down calls below read the fields, not the parameter.
                mDrillReportRPF = "02040021.RPF";
                //Drill Down Additions End


                #region Validate / Warn / Set Up Standard Reports

                wsRptFld = GlobalValues.AllFld;
                // The ledger account fields this report reads are added to the standard field list
                // before the combined field, calculation and where strings are checked.
                wsRptFld += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";
                wsRptClc = StandardReports.Rpt_Fld_Clc();
                wsRptWhr = StandardReports.Rpt_Whr_Fld();
                wsRptStr = wsRptFld + wsRptClc + wsRptWhr;

                // A -1 from the check turns the printing stop light red and ends the report with
                // no output.
                if (StandardReports.Rpt_Chk_Scr(ref wsRptStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }


                // A nonzero period verification result also ends the report, but leaves the stop
                // light alone.
                if (StandardReports.Rpt_Vfy_Prd() != 0)
                {
                    return;
                }

                int WsPeriod1 = 0;
                int WsPeriod2 = 0;

                // Each selection is split into a period and a year: period1 and period2 receive
                // the periods, and WsPeriod1 and WsPeriod2 the years, as their later use with
                // SetPeriodYearSelection and GetCurrentFiscalYear shows.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out period1, out WsPeriod1);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out period2, out WsPeriod2);

                // The report stops quietly when IsReportSingleYearSelectionCriteria rejects the
                // pair of years.
                if (!StandardReports.IsReportSingleYearSelectionCriteria(WsPeriod1, WsPeriod2))
                {
                    return;
                }

                // Period 1 of the starting year, used as the lower bound of the year-to-date
                // drill-down filter.
                string wsPriorSelection = ReportUtilities.SetPeriodYearSelection(1, WsPeriod1);

                // RptCk2 of 0 sets wsTotalDollarsOnly, which is handed to Format_Dollar and the
                // totals routine; any other value turns dollar rounding on, and each balance below
                // goes through Rnd_Num when RptCk2 is 1.
                if (GlobalValues.RptCk2 == 0)
                {
                    wsTotalDollarsOnly = true;
                }
                else
                {
                    ReportUtilities.SetDollarRounding(true);
                }

                #endregion Validate / Warn / Set Up Standard Reports


                #region Report Logic

                // Eighteen slots let an account type from 11 to 17 serve directly as the index;
                // slots 0 to 10 stay zero.
                var wsPeriodTotalColl = new decimal[18];
                var wsPeriodTotalCollPrev = new decimal[18];

                var wsRowArr = new string[21];
                var wsRowArr7 = new string[2];
                var wsTotalCurrent = new String[18];
                var wsTotalPrior = new String[18];

                // Every slot starts as an empty string, so neither array holds a null when it
                // reaches Print_Comparitive_Income_Statement_Totals.
                for (int x = 0; x < wsTotalCurrent.Length; x++)
                {
                    wsTotalCurrent[x] = String.Empty;
                    wsTotalPrior[x] = String.Empty;
                }


                GlobalValues.RepSel = string.Empty;
                // RepSel is cleared and then filled by Income_Statement_Reporting_Period from the
                // two periods and years.
                Income_Statement_Reporting_Period(period1, period2, WsPeriod1, WsPeriod2, ref GlobalValues.RepSel);

                wsWrkStr = GlobalValues.RptHdr;
                wsRptStr = GlobalValues.RptHdr;
                // Starts wsRowsPrinted at the header's row count: each pass takes a tab-delimited
                // value from RptHdr, adds its numeric value, then advances past the next CrtLnf,
                // until RptHdr is used up.
                while (wsRptStr.Length > 0)
                {
                    wsRowsPrinted += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref wsRptStr, "\t"));
                    MBString.Str_Nxt_Str(2, ref wsRptStr, GlobalValues.CrtLnf);
                }

                // First pass: totals every account of types 11 to 17 before any row prints,
                // because the percent columns of the second pass need the type 11 totals up front.
                for (int x = 11; x <= 17; x++)
                {
                    wsLin = "recnum,lngnme";
                    wsQry = "Select " + wsLin + " FROM LgrAct Where acttyp = " + x + " Order By Recnum";

                    wsQryAry = new string[3];
                    wsQryRetCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), wsQry, wsQryAry, ref wsLin, ref wsQryRet, ref hstmt, ref chr, ref wsQryPos);
                    while (wsQryRetCode != 0)
                    {
                        wsEndingBalance = 0;
                        // Current column: the balance from period1 through period2 of the selected
                        // years, rounded when RptCk2 is 1.
                        wsEndingBalance = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), period1, period2, WsPeriod1, WsPeriod2);
                        if (GlobalValues.RptCk2 == 1)
                        {
                            wsEndingBalance = MBNumber.Rnd_Num(wsEndingBalance);
                        }

                        wsPeriodTotalColl[x] += wsEndingBalance;
                        wsEndingBalance = 0;
                        // Comparison column here is year-to-date: the start period is fixed at 1,
                        // so a selection of periods 4 to 6 sums periods 1 to 6.
                        wsEndingBalance = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), 1, period2, WsPeriod1, WsPeriod2);
                        if (GlobalValues.RptCk2 == 1)
                        {
                            wsEndingBalance = MBNumber.Rnd_Num(wsEndingBalance);
                        }

                        wsPeriodTotalCollPrev[x] += wsEndingBalance;
                        wsQryRetCode = CBFunctions.Dbs_Nxt_Qry(0, wsQryAry, wsLin, wsQryRet, hstmt, chr);
                    }

                    // Closing frees the shared handles before the next account type's query
                    // reopens them.
                    wsQryRetCode = CBFunctions.Dbs_Cls_Qry(ref wsQryRet, chr);
                }

                // The type 11 sums divide every percent on the report: the first for the current
                // column, the second for the comparison column.
                wsTotalIncome = wsPeriodTotalColl[11];
                wsTotalIncomePY = wsPeriodTotalCollPrev[11];

                // wsAcctTypeAry, slots 1 to 7, fixes the order in which types are printed;
                // Get_Account_Type_Description gives each group its caption in wsRowArr7[1].
                Populate_Account_Type_Array(wsAcctTypeAry);

                // Second pass: each account's two balances are computed again the same way as in
                // the first pass, this time to print rows.
                for (int x = 1; x <= 7; x++)
                {
                    wsRowArr7[1] = Get_Account_Type_Description(wsAcctTypeAry[x]);
                    wsLin = "recnum,lngnme";
                    wsQry = "Select " + wsLin + " FROM LgrAct Where acttyp = " + wsAcctTypeAry[x] + " Order By Recnum";

                    wsQryAry = new string[3];
                    wsQryRetCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), wsQry, wsQryAry, ref wsLin, ref wsQryRet, ref hstmt, ref chr, ref wsQryPos);
                    wsCol = 0;

                    while (wsQryRetCode != 0)
                    {
                        // Query column 2 is the account's long name and column 1 its record
                        // number, following the select list order.
                        wsRowArr[1] = wsQryAry[2];
                        wsEndingBalance = 0;
                        wsPercentOfTotalIncome = 0;
                        wsEndingBalance = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), period1, period2, WsPeriod1, WsPeriod2);
                        // wsPercentOfTotalIncome receives the year-to-date balance here, not a
                        // percent; the percent is computed later into wsRowArr[5].
                        wsPercentOfTotalIncome = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), 1, period2, WsPeriod1, WsPeriod2);
                        if (GlobalValues.RptCk2 == 1)
                        {
                            wsEndingBalance = MBNumber.Rnd_Num(wsEndingBalance);
                            wsPercentOfTotalIncome = MBNumber.Rnd_Num(wsPercentOfTotalIncome);
                        }



                        // An account is skipped only when both balances are under half a cent and
                        // RptCk1 is nonzero. With RptCk1 = 1, balances of 0.004 and -0.003 print
                        // nothing. RptCk1 = 0 prints every account, zero balances included.
                        if (Math.Abs(wsPercentOfTotalIncome) >= .005M || Math.Abs(wsEndingBalance) >= .005M ||
                            GlobalValues.RptCk1 == 0)
                        {

                            // wsCol records whether this type's group header is out: the header
                            // from RptLns[1] and RptLns[7] is written just before the first
                            // printed account. A type with no qualifying accounts gets no header,
                            // but its totals are still printed after the loop.
                            if (wsCol == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("1,7,2", RptLns, GlobalValues.RptHdr, ref wsWrkStr, ref wsRowsPrinted);
                                ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], wsRowArr7, ref wsWrkStr, ref wsRowsPrinted, ref GlobalValues.RptHdr, PageObject.eRowType.Group1);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[7], wsRowArr7, ref wsWrkStr, ref wsRowsPrinted, ref GlobalValues.RptHdr);
                                wsCol = -1;
                            }

                            // Percent of the type 11 total: a balance of 2,500 against a total of
                            // 10,000 shows 25.00. A total within one dollar of zero prints " 0.00"
                            // instead of dividing.
                            wsRowArr[2] = Format_Dollar(wsEndingBalance, wsTotalDollarsOnly, false);
                            if (Math.Abs(wsTotalIncome) > 1)
                            {
                                wsRowArr[3] = MBString.Str_Fmt_Cur(100 * wsEndingBalance / wsTotalIncome);
                            }
                            else
                            {
                                wsRowArr[3] = " 0.00";
                            }

                            // The comparison balance and its percent of the comparison type 11
                            // total follow the same rule.
                            wsRowArr[4] = Format_Dollar(wsPercentOfTotalIncome, wsTotalDollarsOnly, false);
                            if (Math.Abs(wsTotalIncomePY) > 1)
                            {
                                wsRowArr[5] = MBString.Str_Fmt_Cur(100 * wsPercentOfTotalIncome / wsTotalIncomePY);
                            }
                            else
                            {
                                wsRowArr[5] = " 0.00";
                            }

                            string wsFormatFlags = string.Empty;
                            var wsFormatFormula1 = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
                            var wsFormatFormula3 = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;

                            // Format flags attach IF/ROUND formulas to the percent cells,
                            // rebuilding each percent as 100 * amount / total rounded to 2 places
                            // when the total exceeds 1, and 0 otherwise. The totals strings start
                            // empty and change only through the ref arguments of the totals call,
                            // so accounts of the first printed type carry no formula.
                            if (wsPeriodTotalCurrent.Length > 0)
                            {
                                wsFormatFlags = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + wsPeriodTotalCurrent + ">1,ROUND((100*" + wsFormatFormula1 + ")/" + wsPeriodTotalCurrent + ",2),0)";
                            }

                            if (wsPeriodTotalPrior.Length > 0)
                            {
                                // The ytdprc formula is appended after the CHR177 separator, so
                                // both formulas travel in the one flags string.
                                wsFormatFlags += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + wsPeriodTotalPrior + ">1,ROUND((100*" + wsFormatFormula3 + ")/" + wsPeriodTotalPrior + ",2),0)";
                            }


                            // The row is written from wsRowArr slots 1 to 5 using RptLns[2], with
                            // the four numeric fields named for formatting.
                            ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2],
                                wsRowArr, ref wsWrkStr, ref wsRowsPrinted, ref GlobalValues.RptHdr,
                                "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", wsFormatFlags);


                            //Drill Down Additions
                            wsRepWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + wsQryAry[1].Trim();

                            // GetBottomDetailRows takes RptLns[2] and the accumulated wsWrkStr and
                            // updates wsLinRws; its result and wsLinRws go to both drill-down
                            // calls below.
                            String wsBottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, wsWrkStr, ref wsLinRws);


                            // Links the prdamt cell to mDrillReportRPF, filtered to this account's
                            // transactions between the two selected period-years.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], wsBottomDetailRows, mDrillDownController, ref wsLinRws,
                                    string.Empty, "lgract*prdamt", mDrillReportRPF, wsRepWhr, true);


                            // The ytdamt link starts its range at wsPriorSelection, period 1 of
                            // the starting year, matching the year-to-date balance.
                            wsRepWhr = "lgrtrn.actprd Between " + wsPriorSelection + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + wsQryAry[1].Trim();

                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], wsBottomDetailRows, mDrillDownController, ref wsLinRws,
                                  string.Empty, "lgract*ytdamt", mDrillReportRPF, wsRepWhr, true);
                            //Drill Down Additions

                        }

                        wsQryRetCode = CBFunctions.Dbs_Nxt_Qry(0, wsQryAry, wsLin, wsQryRet, hstmt, chr);
                    }

                    // Closed before the next type's query opens, as in the first pass.
                    wsQryRetCode = CBFunctions.Dbs_Cls_Qry(ref wsQryRet, chr);


                    // After each type, the totals routine receives both sums arrays, the type 11
                    // divisors and the suppression flag, and it may change wsPeriodTotalCurrent
                    // and wsPeriodTotalPrior, which feed the formulas of later rows.
                    Print_Comparitive_Income_Statement_Totals(wsPeriodTotalColl, wsPeriodTotalCollPrev, wsAcctTypeAry[x],
                        GlobalValues.RptCk1, wsRowArr7, wsTotalDollarsOnly, wsTotalIncome, wsTotalIncomePY, RptLns,
                        GlobalValues.RptHdr, ref wsWrkStr, ref wsRowsPrinted, wsTotalCurrent, wsTotalPrior, ref wsPeriodTotalCurrent, ref wsPeriodTotalPrior);
                }

                // Rpt_End_Rpt finishes the report text accumulated in wsWrkStr.
                ReportUtilities.Rpt_End_Rpt(ref wsWrkStr);

                #endregion Report Logic
            }
            catch (CustomErrorException ex)
            {
                // These two exception types are rethrown as they are, so the catch-all below does
                // not wrap them; any other error becomes a CustomErrorException that starts with
                // the report name.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt02030031. " + ex.Message);
            }
        }




        /// <summary>
        /// Overload that runs the prior-year comparison with a null drill-down controller.
        /// </summary>
        public static void Rpt02030032(string[] RptLns)
        {
            Rpt02030032(RptLns, null);
        }
        /// <summary>
        /// Income statement that compares the selected periods with the same periods of the
        /// previous year. When drill-down is in effect, it takes its range from GlobalValues.RepWhr
        /// instead of running the standard period checks.
        /// </summary>
        public static void Rpt02030032(string[] RptLns, Controller drillDownController)
        {

            int[] hstmt = { 0, 0, 0, 0 };
            string[] wsQryAry = new string[0];
            string[] chr = new string[4];

            try
            {
                int[] wsAcctTypeAry = new int[8];
                bool wsTotalDollarsOnly = false;

                string wsRptFld = string.Empty;
                string wsRptClc = string.Empty;
                string wsRptWhr = string.Empty;

                int period1 = 0;
                int period2 = 0;
                string wsWrkStr = string.Empty;
                string wsRptStr = string.Empty;
                string wsLin = string.Empty;
                int wsLinRws = 0;
                string wsQry = string.Empty;
                int wsCol = 0;
                int wsQryPos = 0;
                int wsQryRet = 0;
                int wsQryRetCode = 0;
                decimal wsEndingBalance = 0;
                decimal wsTotalIncome = 0;
                decimal wsTotalIncomePY = 0;
                decimal wsPercentOfTotalIncome = 0;
                var wsPeriodTotalCurrent = string.Empty;
                var wsPeriodTotalPrior = string.Empty;
                int wsRowsPrinted = 0;
                string wsRepWhr = null;

                //Drill Down Additions Start
                mDrillDownController = drillDownController;
                // Sets the same static drill-down state as Rpt02030031.
                mDrillReportRPF = "02040021.RPF";
                //Drill Down Additions End


                #region Validate / Warn / Set Up Standard Reports

                wsRptFld = GlobalValues.AllFld;
                wsRptFld += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";
                wsRptClc = StandardReports.Rpt_Fld_Clc();
                wsRptWhr = StandardReports.Rpt_Whr_Fld();
                wsRptStr = wsRptFld + wsRptClc + wsRptWhr;

                // Period checks are deferred into the branch below because drill-down mode
                // bypasses them.
                if (StandardReports.Rpt_Chk_Scr(ref wsRptStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                #endregion Validate / Warn / Set Up Standard Reports


                #region Report Logic

                var wsPeriodTotalColl = new decimal[18];
                var wsPeriodTotalCollPrev = new decimal[18];

                var wsRowArr = new string[21];
                var wsRowArr7 = new string[2];
                var wsTotalCurrent = new String[18];
                var wsTotalPrior = new String[18];

                for (int x = 0; x < wsTotalCurrent.Length; x++)
                {
                    wsTotalCurrent[x] = String.Empty;
                    wsTotalPrior[x] = String.Empty;
                }

                int WsPeriod1 = 0;
                int WsPeriod2 = 0;

                //If the report is running Period-Specific
                if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                {
                    // Without drill-down, period verification and the single-year check run as in
                    // Rpt02030031, and either one can end the report silently.
                    if (StandardReports.Rpt_Vfy_Prd() != 0)
                    {
                        return;
                    }

                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out period1, out WsPeriod1);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out period2, out WsPeriod2);

                    if (!StandardReports.IsReportSingleYearSelectionCriteria(WsPeriod1, WsPeriod2))
                    {
                        return;
                    }
                }
                else
                {

                    //This section is for the Drill Down from the Income Statement's Period Column.


                    String wsWhereQuery = GlobalValues.RepWhr;
                    // With a filter shaped like those built in this file, such as "lgrtrn.actprd
                    // Between A And B And lgract.recnum = 5", the two bounds are cut out of
                    // RepWhr. With no "AND" in any case, the whole current fiscal year, periods 1
                    // to 12, is used instead.
                    if (wsWhereQuery.ToUpper().IndexOf("AND") >= 0)
                    {
                        // Skips "BETWEEN" and the space after it (8 characters) and stops at the
                        // first AND, so the example yields "A " as the starting selection.
                        String wsHold3 = wsWhereQuery.Substring(wsWhereQuery.ToUpper().IndexOf("BETWEEN") + 8);
                        wsHold3 = wsHold3.Substring(0, wsHold3.ToUpper().IndexOf("AND"));
                        ReportUtilities.GetPeriodAndYearFromCriteria(wsHold3, out period1, out WsPeriod1);
                        // The parsed bounds are written back because each row's drill-down filter
                        // is built from PeriodYearSelection1 and PeriodYearSelection2.
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(period1, WsPeriod1);

                        // The ending bound starts after the first AND; a later AND, such as the
                        // recnum condition, is cut off, leaving " B ". Without a later AND the
                        // rest of the string is used.
                        String wsHold4 = wsWhereQuery.Substring(wsWhereQuery.ToUpper().IndexOf("AND") + 3);
                        if (wsHold4.ToUpper().Contains("AND"))
                            wsHold4 = wsHold4.Substring(0, wsHold4.ToUpper().IndexOf("AND"));
                        ReportUtilities.GetPeriodAndYearFromCriteria(wsHold4, out period2, out WsPeriod2);

                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(period2, WsPeriod2);
                    }

                    else
                    {
                        //then select the whole current fiscal year.
                        WsPeriod1 = ReportUtilities.GetCurrentFiscalYear();
                        WsPeriod2 = WsPeriod1;

                        period1 = 1;
                        period2 = 12;

                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);

                    }

                    GlobalValues.RepSel = "Period " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1) +
                       " to " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection2);

                    // A drill-down run forces zero-balance suppression on (RptCk1 = 1) and
                    // wsTotalDollarsOnly on (RptCk2 = 0), whatever the saved settings were.
                    GlobalValues.RptCk1 = 1;
                    GlobalValues.RptCk2 = 0;
                }
                if (GlobalValues.RptCk2 == 0)
                {
                    wsTotalDollarsOnly = true;
                }
                else
                {
                    ReportUtilities.SetDollarRounding(true);
                }

                GlobalValues.RepSel = string.Empty;
                Income_Statement_Reporting_Period(period1, period2, WsPeriod1, WsPeriod2, ref GlobalValues.RepSel);

                wsWrkStr = GlobalValues.RptHdr;
                wsRptStr = GlobalValues.RptHdr;
                while (wsRptStr.Length > 0)
                {
                    wsRowsPrinted += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref wsRptStr, "\t"));
                    MBString.Str_Nxt_Str(2, ref wsRptStr, GlobalValues.CrtLnf);
                }

                // wsLin is set once for both passes; because it is passed by ref to Dbs_Opn_Qry,
                // each later select list uses its value after the previous open.
                wsLin = "recnum,lngnme";
                for (int x = 11; x <= 17; x++)
                {
                    wsQry = "Select " + wsLin + " FROM LgrAct Where acttyp = " + x + " Order By Recnum";

                    wsQryAry = new string[3];
                    wsQryRetCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), wsQry, wsQryAry, ref wsLin, ref wsQryRet, ref hstmt, ref chr, ref wsQryPos);
                    while (wsQryRetCode != 0)
                    {
                        wsEndingBalance = 0;
                        wsPercentOfTotalIncome = 0;
                        wsEndingBalance = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), period1, period2, WsPeriod1, WsPeriod2);
                        // Comparison column: the same periods with both years lowered by one, so
                        // periods 4 to 6 of year Y compare with periods 4 to 6 of Y - 1.
                        wsPercentOfTotalIncome = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), period1, period2, WsPeriod1 - 1, WsPeriod2 - 1);

                        if (GlobalValues.RptCk2 == 1)
                        {
                            wsPercentOfTotalIncome = MBNumber.Rnd_Num(wsPercentOfTotalIncome);
                            wsEndingBalance = MBNumber.Rnd_Num(wsEndingBalance);
                        }

                        // Both sums are kept per type; slot 11 later supplies the current-year and
                        // prior-year divisors.
                        wsPeriodTotalColl[x] += wsEndingBalance;
                        wsPeriodTotalCollPrev[x] += wsPercentOfTotalIncome;

                        wsQryRetCode = CBFunctions.Dbs_Nxt_Qry(0, wsQryAry, wsLin, wsQryRet, hstmt, chr);
                    }

                    wsQryRetCode = CBFunctions.Dbs_Cls_Qry(ref wsQryRet, chr);
                }

                // As in Rpt02030031, the type 11 sums divide every percent, here for the current
                // and prior year.
                wsTotalIncome = wsPeriodTotalColl[11];
                wsTotalIncomePY = wsPeriodTotalCollPrev[11];

                Populate_Account_Type_Array(wsAcctTypeAry);

                for (int x = 1; x <= 7; x++)
                {
                    wsRowArr7[1] = Get_Account_Type_Description(wsAcctTypeAry[x]);
                    wsQry = "Select " + wsLin + "  FROM LgrAct Where acttyp = " + wsAcctTypeAry[x] + " Order By Recnum";

                    wsQryAry = new string[3];
                    wsQryRetCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), wsQry, wsQryAry, ref wsLin, ref wsQryRet, ref hstmt, ref chr, ref wsQryPos);
                    wsCol = 0;

                    while (wsQryRetCode != 0)
                    {
                        wsRowArr[1] = wsQryAry[2];
                        wsEndingBalance = 0;
                        wsPercentOfTotalIncome = 0;
                        wsEndingBalance = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), period1, period2, WsPeriod1, WsPeriod2);
                        // The same prior-year balance as in the first pass, held in
                        // wsPercentOfTotalIncome.
                        wsPercentOfTotalIncome = AccumulateAccountEndingBalance(MBString.Str_Num_Val(wsQryAry[1]), period1, period2, WsPeriod1 - 1, WsPeriod2 - 1);
                        if (GlobalValues.RptCk2 == 1)
                        {
                            wsEndingBalance = MBNumber.Rnd_Num(wsEndingBalance);
                            wsPercentOfTotalIncome = MBNumber.Rnd_Num(wsPercentOfTotalIncome);
                        }



                        // Same half-cent suppression rule as Rpt02030031, governed by RptCk1.
                        if (Math.Abs(wsEndingBalance) >= .005M || Math.Abs(wsPercentOfTotalIncome) >= .005M ||
                            GlobalValues.RptCk1 == 0)
                        {

                            if (wsCol == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("1,7,2", RptLns, GlobalValues.RptHdr, ref wsWrkStr, ref wsRowsPrinted);
                                ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], wsRowArr7, ref wsWrkStr, ref wsRowsPrinted, ref GlobalValues.RptHdr, PageObject.eRowType.Group1);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[7], wsRowArr7, ref wsWrkStr, ref wsRowsPrinted, ref GlobalValues.RptHdr);
                                wsCol = -1;
                            }

                            wsRowArr[2] = Format_Dollar(wsEndingBalance, wsTotalDollarsOnly, false);
                            if (Math.Abs(wsTotalIncome) > 1)
                            {
                                wsRowArr[3] = MBString.Str_Fmt_Cur(100 * wsEndingBalance / wsTotalIncome);
                            }
                            else
                            {
                                wsRowArr[3] = " 0.00";
                            }

                            wsRowArr[4] = Format_Dollar(wsPercentOfTotalIncome, wsTotalDollarsOnly, false);
                            if (Math.Abs(wsTotalIncomePY) > 1)
                            {
                                wsRowArr[5] = MBString.Str_Fmt_Cur(100 * wsPercentOfTotalIncome / wsTotalIncomePY);
                            }
                            else
                            {
                                wsRowArr[5] = " 0.00";
                            }

                            string wsFormatFlags = string.Empty;
                            var wsFormatFormula1 = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
                            var wsFormatFormula3 = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;

                            if (wsPeriodTotalCurrent.Length > 0)
                            {
                                wsFormatFlags = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + wsPeriodTotalCurrent + ">1,ROUND((100*" + wsFormatFormula1 + ")/" + wsPeriodTotalCurrent + ",2),0)";
                            }

                            if (wsPeriodTotalPrior.Length > 0)
                            {
                                wsFormatFlags += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + wsPeriodTotalPrior + ">1,ROUND((100*" + wsFormatFormula3 + ")/" + wsPeriodTotalPrior + ",2),0)";
                            }


                            ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2],
                                wsRowArr, ref wsWrkStr, ref wsRowsPrinted, ref GlobalValues.RptHdr,
                                "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", wsFormatFlags);

                            //Drill Down Additions
                            wsRepWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + wsQryAry[1].Trim();

                            String wsBottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, wsWrkStr, ref wsLinRws);


                            // Only the prdamt cell gets a link here, filtered to the selected
                            // range. The last argument is false, where Rpt02030031 passes true.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], wsBottomDetailRows, mDrillDownController, ref wsLinRws,
                                    string.Empty, "lgract*prdamt", mDrillReportRPF, wsRepWhr, false);
                            //Drill Down Additions

                        }

                        wsQryRetCode = CBFunctions.Dbs_Nxt_Qry(0, wsQryAry, wsLin, wsQryRet, hstmt, chr);
                    }

                    wsQryRetCode = CBFunctions.Dbs_Cls_Qry(ref wsQryRet, chr);


                    // Totals for the type follow its accounts, with the prior-year sums in the
                    // comparison slot.
                    Print_Comparitive_Income_Statement_Totals(wsPeriodTotalColl, wsPeriodTotalCollPrev, wsAcctTypeAry[x],
                        GlobalValues.RptCk1, wsRowArr7, wsTotalDollarsOnly, wsTotalIncome, wsTotalIncomePY, RptLns,
                        GlobalValues.RptHdr, ref wsWrkStr, ref wsRowsPrinted, wsTotalCurrent, wsTotalPrior, ref wsPeriodTotalCurrent, ref wsPeriodTotalPrior);
                }

                ReportUtilities.Rpt_End_Rpt(ref wsWrkStr);

                #endregion Report Logic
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
                // Any other error is wrapped with this report's name.
                throw new CustomErrorException("Error in Rpt02030032. " + ex.Message);
            }

        }



        /// <summary>
        /// Overload that forwards to the two-argument Rpt02030033 with a null drill-down
        /// controller.
        /// </summary>
        public static void Rpt02030033(string[] RptLns)
        {
            Rpt02030033(RptLns, null);
        }

        #endregion Income Statement Reports
    }
}
