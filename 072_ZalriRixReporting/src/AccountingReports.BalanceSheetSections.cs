/*
 * Builds one account-type section of a balance-sheet report. It queries the lgract rows of a
 * single account type and works out each account's figure for the selected period and for one year
 * earlier. It adds those figures into per-type total arrays owned by the caller and, on a printing
 * pass, writes the detail rows, the type total and the summary lines that close groups of types. A
 * call with blnFirstPass true only accumulates. A call with it false prints, and the summaries at
 * types 4, 6, 8 and 17 read the total slots and row GUIDs of other types, so those slots must
 * already hold values by then. Totals also carry spreadsheet formulas built from the GUIDs of
 * earlier report rows, so the printed cells stay linked when exported.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities.PageObject;

using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region COA_Balances_Report

        /// <summary>
        /// Returns false only when the print stop light turns red during the row loop, after
        /// closing the query; every other path returns true. acurTtlBal and acurTtlYtd hold current
        /// and last-year totals indexed by account type, and the NoRound arrays hold the matching
        /// unrounded sums. aAccountTypeBalanceGUID and aAccountTypeBalanceLastYearGUID receive the
        /// GUIDs of each type's printed total cells so later summary formulas can refer to them.
        /// strDtlTxt, lngTxtHgt and strRptHdr are threaded by ref through every print helper, so
        /// the order of the print calls below is the order of the report.
        /// </summary>
        private static bool Printed_Balance_Sheet(
        decimal profitLossPriorYears, // profit loss for all prior years
        decimal profitLossPriorYearsForLastYearComparison, // profit loss for all prior years for comparison last year only
        int intActTyp, 
        decimal[] acurTtlBal, decimal[] acurTtlYtd, 
        string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt, int endingPeriod, 
        ref bool blnPrintedSignFirstCol, ref bool blnPrintedSignSecondCol, bool blnPrintCompareRpt,
        decimal[] acurTtlBalNoRound,
        decimal[] acurTtlLastYrNoRound,
        bool blnFirstPass,
        string[] aAccountTypeBalanceGUID,
        string[] aAccountTypeBalanceLastYearGUID,
        int endingYear,
            int startingPeriod,
        int startingYear,
            string oldestPeriodStatus)
        {

            // Per-row amounts: curAcctAmt and curAcctLastYr are the figures that get printed and
            // totalled. The NoRound pair is assigned only when RptCk3 is 1, so with rounding off
            // they stay 0 and add nothing to the NoRound totals.
            decimal curAcctAmt = 0;
            decimal curAcctLastYr = 0;
            decimal curAcctAmtNoRound = 0;
            decimal curAcctLastYrNoRound = 0;
            decimal curLastYr = 0;
            decimal dblBalanceSheetDifference = 0;
            decimal curHldAcctAmt = 0;
            decimal curHldAcctLastYr = 0;
            // Filled by ref from Checked_Balance_Sheet_Rounding_Adjust. They are printed as the
            // current and last-year amounts of the rounding adjustment row in the Equity/Capital
            // section.
            decimal curBalanceSheetRoundingAdjustDifference = 0;
            decimal curBalanceSheetRoundingAdjustLastYear = 0;
            decimal curTemp = 0;
            decimal curTmp_1 = 0;
            decimal i_lngDiffer = 0;
            decimal intRecNum = 0;

            int lngErrCk = 0;
            int lngFldLen = 0;
            int fileQryId = 0;
            int reportObjectCounter = 0;

            // printSubTotalRoundingRow records that the rounding check found something to print.
            // printTotalRoundingRow is set once that row is written, so it appears at most once
            // per call.
            bool printSubTotalRoundingRow = false;
            bool printTotalRoundingRow = false;
            // Set when the group header lines are first written. A type whose rows are all
            // filtered out therefore prints no header at all.
            bool firstRowPrinted = false;
            bool blnSignFlag = false;

            string strNxtLn = string.Empty;
            string strAccTyp = string.Empty;
            string strWrkDef = string.Empty;
            string strPrvSrt = string.Empty;
            string firstAccountTypeReportGUID = string.Empty;
            string lastAccountTypeReportGUID = string.Empty;
            string tempReportAccountsGUID = string.Empty;
            string compareReportGUIDs = string.Empty;
            string drillDownSelection = string.Empty;
            string grandTotalExcelFormula = string.Empty;
            string tempGrandTotalExcelFormula = string.Empty;
            string tempGrandTotalExcelFormulaLastYear = string.Empty;
            string totalDifferenceExcelFormula = string.Empty;
            // Indexes 1 to 4 are used as account name, current amount, last-year amount and
            // change; index 0 stays empty.
            string[] a_strRptGrd = new string[5];
            // Only index 1 is used, holding the group title that the header and separator lines
            // print.
            string[] a_strGrpRow = new string[2];

            int[] aintRptAcs = new int[2];
            // The query helpers fill this array starting at index 1, so astrSelCol[1] is recnum,
            // [2] is acttyp and [3] is lngnme, as the reads below show.
            string[] astrSelCol = new string[6]; // lgract.recnum, lgract.acttyp, lgract.lngnme, lgract.begbal, lgract.endbal               
            string[] astrPgdPtr = new string[2];

            const string strSelCol =
                   "lgract.recnum," +
                   "lgract.acttyp," +
                    "lgract.lngnme," +
                    "lgract.begbal," +
                    "lgract.endbal";

            // Type 1 is queried as the range 1 to 2 and then handled as type 2. For example, a
            // call with intActTyp 1 prints one section titled "Current Assets" and adds every row
            // into slot 2 of the total arrays.
            if (intActTyp == 1)
            {
                strWrkDef = "Select " + strSelCol + "  From lgract Where acttyp Between 1 And 2 Order BY recnum";
                intActTyp = 2;
            }
            else
            {
                // Any other type, including the income-type values 11 and above, is queried on its
                // own.
                strWrkDef = "Select " + strSelCol + " From lgract Where acttyp = " + intActTyp.ToString() + " Order BY recnum";
            }


            // Types above 10 match no case, so strAccTyp stays empty and no title is set for them.
            // Case 1 cannot be reached here because type 1 was changed to 2 above.
            switch (intActTyp)
            {
                case (1):
                    strAccTyp = "Cash Accounts";
                    break;
                case (2):
                    strAccTyp = "Current Assets";
                    break;
                case 3:
                    strAccTyp = "WIP Assets";
                    break;
                case 4:
                    strAccTyp = "Other Assets";
                    break;
                case 5:
                    strAccTyp = "Long Term Assets";
                    break;
                case 6:
                    strAccTyp = "Accumulated Depreciation";
                    break;
                case 7:
                    strAccTyp = "Current Liabilities";
                    break;
                case 8:
                    strAccTyp = "Long Term Liabilities";
                    break;
                case 9:
                    strAccTyp = "Equity/Capital";
                    break;
                case 10:
                    strAccTyp = "Owner's Drawing/Dividend";
                    break;
            }
            a_strGrpRow[1] = strAccTyp;

            // Opens the query and loads the first row into astrSelCol. A nonzero result keeps the
            // loop below running, and Dbs_Nxt_Qry returns the same kind of code for each later
            // row.
            lngErrCk = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strWrkDef, astrSelCol, ref strPrvSrt, ref fileQryId, ref aintRptAcs, ref astrPgdPtr, ref lngFldLen);

            // isFirstRowRpt marks the first detail row printed in non-compare mode. afirst and
            // alast then capture the GUIDs of the first and last such rows, and the type total
            // turns them into a sum formula.
            bool isFirstRowRpt = false;

            bool isLastRowRpt = false;

            string afirstAccountTypeReportGUID = string.Empty;

            string alastAccountTypeReportGUID = string.Empty;

            // When type 10 returns no rows, the whole block is skipped and the call prints
            // nothing, not even a total. Every other type reaches the totals section even when its
            // query is empty.
            if (lngErrCk != 0 || intActTyp != 10)
            {

                while ((lngErrCk != 0))
                {
                    // Pending window messages are processed once per row, before the stop light is
                    // checked.
                    System.Windows.Forms.Application.DoEvents();

                    // Checking for Red Status
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        // The query is closed before leaving, so a stopped report does not leave
                        // it open.
                        lngErrCk = CBFunctions.Dbs_Cls_Qry(ref fileQryId, astrPgdPtr);
                        return false;
                    }

                    // Check to see if extended account names are turned on
                    if (GlobalValues.RptCk2 == 1)
                    {
                        // With RptCk2 at 1, the label is the trimmed recnum, three spaces, then
                        // the long name. Otherwise it is the long name alone.
                        a_strRptGrd[1] = astrSelCol[1].Trim() + "   " + astrSelCol[3];
                    }
                    else
                    {
                        a_strRptGrd[1] = astrSelCol[3];
                    }
                    // Only the printable amounts are reset for each row. The NoRound values keep
                    // whatever the previous row set until they are assigned again.
                    curAcctAmt = 0;
                    curAcctLastYr = 0;
                    intRecNum = MBString.Str_Num_Val(astrSelCol[1]);
                    // Income or profit/loss account types accumulate over the selected periods
                    if (MBString.Str_Num_Val(astrSelCol[2]) >= 11)
                    {
                        curAcctAmt = AccumulateAccountEndingBalance(intRecNum, startingPeriod, endingPeriod, startingYear, endingYear);
                        curAcctLastYr = AccumulateAccountEndingBalance(intRecNum, startingPeriod, endingPeriod, startingYear - 1, endingYear - 1);
                        // With RptCk3 at 1, the unrounded figures are kept first and only the
                        // printed pair is rounded. The difference between the two total sets is
                        // what the rounding check works from.
                        if (GlobalValues.RptCk3 == 1)
                        {
                            // Round the total below

                            curAcctAmtNoRound = curAcctAmt;
                            curAcctLastYrNoRound = curAcctLastYr;
                            curAcctAmt = MBNumber.Rnd_Num(curAcctAmt, 0);
                            curAcctLastYr = MBNumber.Rnd_Num(curAcctLastYr, 0);
                        }
                    }
                    else // BALANCE SHEET RETAINED EARNINGS OR NORMAL BALANCE SHEET ACCOUNT
                    {
                        // Balance-sheet types use the balance at endingPeriod of endingYear,
                        // compared with the same period one year earlier. Both branches fetch the
                        // same way and differ only in keeping and rounding the NoRound copies.
                        if (GlobalValues.RptCk3 == 0)
                        {//NOT rounded
                            curAcctAmt = GetAccountPeriodBalance(intRecNum, endingPeriod, endingYear);
                            curAcctLastYr = GetAccountPeriodBalance(intRecNum, endingPeriod, endingYear - 1);
                        }
                        else
                        {
                            curAcctAmt = GetAccountPeriodBalance(intRecNum, endingPeriod, endingYear);
                            curAcctLastYr = GetAccountPeriodBalance(intRecNum, endingPeriod, endingYear - 1);
                            curAcctAmtNoRound = curAcctAmt;
                            curAcctLastYrNoRound = curAcctLastYr;
                            curAcctAmt = MBNumber.Rnd_Num(curAcctAmt, 0);
                            curAcctLastYr = MBNumber.Rnd_Num(curAcctLastYr, 0);
                        }
                    }

                    // The retained-earnings account is the row whose recnum equals LgrDed[9]. The
                    // prior-year profit or loss passed in by the caller is added to its balance
                    // for each year.
                    if (intRecNum == GlobalValues.LgrDed[9])
                    {//RETAINED EARNINGS ALWAYS PRINT in balance sheet account
                        // Retained Earnings Specific
                        // Add Prior year profit or loss
                        curAcctAmt = curAcctAmt + profitLossPriorYears;
                        curAcctLastYr = curAcctLastYr + profitLossPriorYearsForLastYearComparison;
                        // Rounding is applied again to the combined figure rather than to each
                        // part. For example, 1,000.40 plus 200.30 gives 1,200.70 as the NoRound
                        // value, and the printed value is that sum rounded as one number.
                        if (GlobalValues.RptCk3 == 1)
                        {
                            // Round the retained earnings below
                            curAcctAmtNoRound = curAcctAmt;
                            curAcctLastYrNoRound = curAcctLastYr;
                            // round the retained earnings
                            curAcctAmt = MBNumber.Rnd_Num(curAcctAmt, 0);
                            curAcctLastYr = MBNumber.Rnd_Num(curAcctLastYr, 0);
                        }
                    }
                    // End retained earnings specific


                    if (GlobalValues.RptCk3 == 0 || blnFirstPass) //if NOT rounding OR is first pass which is no rounding
                    {
                        // Add Not Rounded Account to the accounts in the selected Account Type
                        // The first pass will use no rounding rules
                        acurTtlBal[intActTyp] = acurTtlBal[intActTyp] + curAcctAmt;
                        acurTtlYtd[intActTyp] = acurTtlYtd[intActTyp] + curAcctLastYr;

                        acurTtlBalNoRound[intActTyp] = acurTtlBalNoRound[intActTyp] + curAcctAmtNoRound;
                        acurTtlLastYrNoRound[intActTyp] = acurTtlLastYrNoRound[intActTyp] + curAcctLastYrNoRound;
                    }

                    // Nothing below is printed on the first pass; that pass only fills the total
                    // arrays.
                    if (blnFirstPass == false)
                    {
                        //********************************************************************
                        // Print Details DETAILS DETAILS DETAILS DETAILS DETAILS DETAILS DETAILS DETAILS DETAILS DETAILS

                        switch (intActTyp)
                        {
                            // Types 10 and 6 are shown with the sign reversed. For example, stored
                            // amounts of -800 now and -600 last year print as 800 and 600, with a
                            // change of 200. All detail cells share blnPrintedSignFirstCol by ref.
                            case (10):
                            case (6): //Accumulated Depreciation
                                // Changes the sign (+/-) from standard because it is always a credit
                                curAcctAmt = -curAcctAmt;
                                curAcctLastYr = -curAcctLastYr;

                                a_strRptGrd[2] = Format_Dollar_With_Sign(curAcctAmt, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                a_strRptGrd[3] = Format_Dollar_With_Sign(curAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
          
                                a_strRptGrd[4] = Format_Dollar_With_Sign(curAcctAmt - curAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                
                                break;
                            // For Equity/Capital, the rounding check runs at the retained-earnings
                            // row using the total arrays as they stand at that point. Its bool
                            // result decides whether the adjustment row may follow that row.
                            case (9):
                                a_strRptGrd[2] = Format_Dollar_With_Sign(curAcctAmt, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                a_strRptGrd[3] = Format_Dollar_With_Sign(curAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);

                                a_strRptGrd[4] = Format_Dollar_With_Sign(curAcctAmt - curAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);

                                if (GlobalValues.RptCk3 == 1 && MBString.Str_Num_Val(astrSelCol[1]) == GlobalValues.LgrDed[9])
                                {
                                    printSubTotalRoundingRow = Checked_Balance_Sheet_Rounding_Adjust(acurTtlBal, acurTtlYtd, acurTtlBalNoRound, acurTtlLastYrNoRound, blnPrintCompareRpt, ref curBalanceSheetRoundingAdjustDifference, ref curBalanceSheetRoundingAdjustLastYear);
                                }
                                break;
                            default:
                                a_strRptGrd[2] = Format_Dollar_With_Sign(curAcctAmt, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                a_strRptGrd[3] = Format_Dollar_With_Sign(curAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                
                                a_strRptGrd[4] = Format_Dollar_With_Sign((curAcctAmt - curAcctLastYr), GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                break;
                        }

                        // Only balance-sheet types 1 to 10 print detail rows. Income types 11 and
                        // above are accumulated for the profit line but are never listed.
                        if (intActTyp <= 10)
                        {
                            if (blnPrintCompareRpt)
                            {
                                // In compare mode a row prints when either year is nonzero or
                                // RptCk1 is 0. For example, an account with 0 in both years is
                                // skipped when RptCk1 is 1.
                                if (Math.Abs(curAcctAmt) > 0 || Math.Abs(curAcctLastYr) > 0 || GlobalValues.RptCk1 == 0)
                                {
                                    if (firstRowPrinted == false)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("1,2,3", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        ReportUtilities.Rpt_Usg_Str("lgract*acttyp", astrRptLns[1], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, eRowType.GroupPage);
                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[2], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        firstRowPrinted = true;
                                    }
                                    // The change column carries a formula key: the column name,
                                    // the CHR164 separator, then the amount cell minus the
                                    // last-year cell, each wrapped in CHR167 markers.
                                    string compareColumnTotal = "lgract*change" + GlobalValues.CHR164 + GlobalValues.CHR167 + "lgract*amount" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgract*lastyr" + GlobalValues.CHR167;
                                    ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[3], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", compareColumnTotal);
                                    // MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER
                                    strNxtLn = ReportUtilities.GetBottomDetailRows(astrRptLns[3] + GlobalValues.CrtLnf, strDtlTxt, ref reportObjectCounter);

                                    // The retained-earnings row gets no drill-down link; its
                                    // printed figure includes profitLossPriorYears, which is added
                                    // above rather than coming from its own rows.
                                    if (MBString.Str_Num_Val(astrSelCol[1]) != GlobalValues.LgrDed[9])//retained earnings
                                    {
                                        // Drill Down Drill Down Drill Down Drill Down Drill Down Drill Down Drill Down Drill Down
                                        drillDownSelection = "lgrtrn.actprd Between " + oldestPeriodStatus + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And lgract.recnum = " + astrSelCol[1].Trim();
                                        ReportUtilities.CodedReportMiracleWorker(astrRptLns[3], strNxtLn, mDrillDownController, ref reportObjectCounter, "", "lgract*actnme", mDrillReportRPF, drillDownSelection, false, MBString.Str_Num_Val(astrSelCol[1]).ToString());
                                    }
                                    // The adjustment row follows the retained-earnings row only
                                    // once, and only when the check flagged it and at least one of
                                    // the two differences is nonzero.
                                    if (printSubTotalRoundingRow && printTotalRoundingRow == false && (curBalanceSheetRoundingAdjustDifference != 0 || curBalanceSheetRoundingAdjustLastYear != 0))
                                    {
                                        printTotalRoundingRow = true;
                                        // The change column is left blank for the adjustment row,
                                        // and no change formula key is passed for it.
                                        a_strRptGrd[1] = "**** Adjustment due to rounding";

                                        a_strRptGrd[2] = Format_Dollar_With_Sign(curBalanceSheetRoundingAdjustDifference, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                        a_strRptGrd[3] = Format_Dollar_With_Sign(curBalanceSheetRoundingAdjustLastYear, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                        a_strRptGrd[4] = "";
                                        ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[3], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change");
                                    }
                                }
                            }
                            else
                            {
                                // Without comparison, only the current amount decides whether the
                                // row prints, so a row with 0 now and 500 last year is dropped
                                // when RptCk1 is 1.
                                if (Math.Abs(curAcctAmt) > 0 || GlobalValues.RptCk1 == 0) // zero balances print only when requested
                                {
                                    if (firstRowPrinted == false)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("1,6,2", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        ReportUtilities.Rpt_Usg_Str("lgract*acttyp", astrRptLns[1], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, eRowType.GroupPage);
                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        firstRowPrinted = true;
                                        // isFirstRowRpt is set only together with the header, so
                                        // the GUID captured below belongs to the first row printed
                                        // under that header.
                                        isFirstRowRpt = true;
                                    }

                                    // Only the name and current amount are printed; the last-year
                                    // and change cells filled above are not used on this line.
                                    ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");
                                    // MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER MIRACLE WORKER
                                    strNxtLn = ReportUtilities.GetBottomDetailRows(astrRptLns[2] + GlobalValues.CrtLnf, strDtlTxt, ref reportObjectCounter);

                                    if (MBString.Str_Num_Val(astrSelCol[1]) != GlobalValues.LgrDed[9])//retained earnings
                                    {
                                        // Drill Down Drill Down Drill Down Drill Down Drill Down Drill Down Drill Down Drill Down
                                        drillDownSelection = "lgrtrn.actprd Between " + oldestPeriodStatus + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And lgract.recnum = " + astrSelCol[1].Trim();
                                        ReportUtilities.CodedReportMiracleWorker(astrRptLns[2], strNxtLn, mDrillDownController, ref reportObjectCounter, "", "lgract*actnme", mDrillReportRPF, drillDownSelection, false, MBString.Str_Num_Val(astrSelCol[1]).ToString());
                                    }


                                    if (printSubTotalRoundingRow)
                                    {
                                        if (printTotalRoundingRow == false)
                                        {
                                            if (curBalanceSheetRoundingAdjustDifference != 0 || curBalanceSheetRoundingAdjustLastYear != 0)
                                            {
                                                printTotalRoundingRow = true;
                                                // print rounding row
                                                a_strRptGrd[1] = "**** Adjustment due to rounding";

                                                a_strRptGrd[2] = Format_Dollar_With_Sign(curBalanceSheetRoundingAdjustDifference, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                                a_strRptGrd[3] = Format_Dollar_With_Sign(curBalanceSheetRoundingAdjustLastYear, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                                a_strRptGrd[4] = "";
                                                ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");
                                            }
                                        }

                                    }

                                    // remember the first and last detail rows of this account type for the total formula
                                    if (isFirstRowRpt)
                                    {
                                        // GetLastReportGUID is read after any adjustment row, so
                                        // when that row is printed it becomes the last GUID and
                                        // falls inside the total's sum range.
                                        afirstAccountTypeReportGUID = ReportUtilities.GetLastReportGUID();
                                        alastAccountTypeReportGUID = afirstAccountTypeReportGUID;
                                        isFirstRowRpt = false;
                                    }
                                    else
                                    {
                                        alastAccountTypeReportGUID = ReportUtilities.GetLastReportGUID();
                                    }
                                }
                            }
                        }
                    }

                    // Loads the next row into astrSelCol. The loop ends when this returns 0.
                    lngErrCk = CBFunctions.Dbs_Nxt_Qry(0, astrSelCol, strPrvSrt, fileQryId, aintRptAcs, astrPgdPtr);
                } // LOOP


                // Closes the query after the last row, before any totals are printed.
                lngErrCk = CBFunctions.Dbs_Cls_Qry(ref fileQryId, astrPgdPtr);


                // Totals and summaries are printed on the second pass only; the first pass ends
                // here and returns true.
                if (blnFirstPass == false)
                {

                    if (intActTyp <= 10)
                    {
                        // After the loop, Equity/Capital gets a second chance at the adjustment
                        // row. It covers the case where the retained-earnings row never printed or
                        // never triggered the check, running the check now with the finished
                        // totals if it has not run yet.
                        if (intActTyp == 9)
                        {
                            if (GlobalValues.RptCk3 == 1)
                            {
                                if (!printTotalRoundingRow || !printSubTotalRoundingRow)
                                {
                                    if (!printSubTotalRoundingRow)
                                    {
                                        printSubTotalRoundingRow = Checked_Balance_Sheet_Rounding_Adjust(acurTtlBal, acurTtlYtd, acurTtlBalNoRound, acurTtlLastYrNoRound, blnPrintCompareRpt, ref curBalanceSheetRoundingAdjustDifference, ref curBalanceSheetRoundingAdjustLastYear);
                                    }

                                    if (curBalanceSheetRoundingAdjustDifference != 0 || curBalanceSheetRoundingAdjustLastYear != 0)
                                    {
                                        // If no detail row has printed, the header is written here
                                        // so the adjustment row still appears under a heading.
                                        if (firstRowPrinted == false)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp("1,6,2", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                            ReportUtilities.Rpt_Usg_Str("lgract*acttyp", astrRptLns[1], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                            firstRowPrinted = true;
                                        }
                                        // print rounding row
                                        a_strRptGrd[1] = "**** Adjustment due to rounding";

                                        a_strRptGrd[2] = Format_Dollar_With_Sign(curBalanceSheetRoundingAdjustDifference, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                        a_strRptGrd[3] = Format_Dollar_With_Sign(curBalanceSheetRoundingAdjustLastYear, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                        a_strRptGrd[4] = "";
                                        ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");

                                        // Only the last GUID is updated. When no detail row
                                        // printed, afirst stays empty and the type total gets no
                                        // formula.
                                        alastAccountTypeReportGUID = ReportUtilities.GetLastReportGUID();
                                    }
                                }
                            }

                            // Equity/Capital is labelled a subtotal because the full "Total
                            // Equity/Capital" line, which adds current profit, is printed later at
                            // type 17.
                            a_strRptGrd[1] = "Subtotal " + a_strGrpRow[1] + ":";
                        }
                        else
                        {
                            a_strRptGrd[1] = "Total " + a_strGrpRow[1] + ":";
                        }
                        // Totals for types 6 and 10 are reversed like their detail rows. For
                        // example, a slot 6 total of -1,500 prints as 1,500. Total cells share
                        // blnPrintedSignSecondCol, separate from the detail columns.
                        switch (intActTyp)
                        {
                            case (6):

                                curHldAcctAmt = acurTtlBal[intActTyp] * -1;
                                curHldAcctLastYr = acurTtlYtd[intActTyp] * -1;

                                a_strRptGrd[2] = Format_Dollar_With_Sign(curHldAcctAmt, GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                a_strRptGrd[3] = Format_Dollar_With_Sign(curHldAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
             
                                a_strRptGrd[4] = Format_Dollar_With_Sign(curHldAcctAmt - curHldAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                break;
                            case (10):
                                curHldAcctAmt = acurTtlBal[intActTyp] * -1;
                                curHldAcctLastYr = acurTtlYtd[intActTyp] * -1;
                                a_strRptGrd[2] = Format_Dollar_With_Sign(curHldAcctAmt, GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                a_strRptGrd[3] = Format_Dollar_With_Sign(curHldAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                
                                a_strRptGrd[4] = Format_Dollar_With_Sign(curHldAcctAmt - curHldAcctLastYr, GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                break;
                            default:
                                a_strRptGrd[2] = Format_Dollar_With_Sign(acurTtlBal[intActTyp], GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                a_strRptGrd[3] = Format_Dollar_With_Sign(acurTtlYtd[intActTyp], GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                a_strRptGrd[4] = Format_Dollar_With_Sign(acurTtlBal[intActTyp] - acurTtlYtd[intActTyp], GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                                break;
                        }

                        if (blnPrintCompareRpt)
                        {
                            // The total prints under the same zero rule as detail rows, applied to
                            // the type's totals.
                            if (Math.Abs(acurTtlBal[intActTyp]) > 0 || Math.Abs(acurTtlYtd[intActTyp]) > 0 || GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("4,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                ReportUtilities.Rpt_Usg_Str("", astrRptLns[4], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", eRowType.Summary);

                                // Takes the GUIDs of the three cells just printed. The first two,
                                // in the order assigned here, become the current and last-year
                                // total cells for this type; the third is dropped.
                                compareReportGUIDs = ReportUtilities.GetLastReportGUIDs(3);
                                aAccountTypeBalanceGUID[intActTyp] = MBString.Str_Nxt_Stx(ref compareReportGUIDs, ",");
                                aAccountTypeBalanceLastYearGUID[intActTyp] = MBString.Str_Nxt_Stx(ref compareReportGUIDs, ",");
                            }
                        }
                        else
                        {
                            // If this total is skipped, the type's GUID slot is not written here,
                            // and later formulas that test Length leave it out.
                            if (Math.Abs(acurTtlBal[intActTyp]) > 0 || GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                tempGrandTotalExcelFormula = string.Empty;
                                // With both row GUIDs known, the formula sums the range from the
                                // first to the last detail row. For example, rows A through F give
                                // sum(A..F), with each GUID wrapped in CHR167 markers.
                                if (afirstAccountTypeReportGUID.Length > 0 && alastAccountTypeReportGUID.Length > 0)
                                {
                                    tempGrandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + "sum(" + GlobalValues.CHR167 + afirstAccountTypeReportGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + alastAccountTypeReportGUID + GlobalValues.CHR167 + ")";
                                }
                                // A lone first GUID is referenced directly instead of as a range.
                                // With no GUIDs, the total is printed with an empty formula.
                                if (afirstAccountTypeReportGUID.Length > 0 && alastAccountTypeReportGUID.Length == 0)
                                {
                                    tempGrandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + afirstAccountTypeReportGUID + GlobalValues.CHR167;
                                }
                                switch (intActTyp)
                                {
                                    case 5:
                                    case 6:
                                    case 9:
                                    case 10:
                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[10], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", tempGrandTotalExcelFormula);
                                        break;
                                    default:
                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[4], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", tempGrandTotalExcelFormula);
                                        break;
                                }

                                // The total row's GUID is stored so the summaries of types 4, 6, 8
                                // and 17 can reference this cell.
                                tempReportAccountsGUID = ReportUtilities.GetLastReportGUID();
                                aAccountTypeBalanceGUID[intActTyp] = tempReportAccountsGUID;
                            }
                        }
                    }

                    // Total Assets is printed while handling type 4, but it reads slots 1 through
                    // 6 and their GUIDs, so slots 5 and 6 must already hold values when type 4 is
                    // processed.
                    if (intActTyp == 4)  // Total Assets: Account lgract*actnme
                    {

                        a_strRptGrd[1] = "Total Assets:";
                        // The sum of slots 1 to 5 minus slot 6. For example, 1,000 + 500 + 0 + 200
                        // + 3,000 - 800 = 3,900.
                        curTemp = acurTtlBal[2] + acurTtlBal[3] + acurTtlBal[4] + acurTtlBal[5] + acurTtlBal[1] - acurTtlBal[6];
                        // Format_Dollar_With_Sign takes the flag by ref, so it is reset before
                        // each call. The current column starts with true in compare mode and false
                        // otherwise; the other columns start with true.
                        if (blnPrintCompareRpt)
                        {
                            blnSignFlag = true;
                            a_strRptGrd[2] = Format_Dollar_With_Sign(curTemp, GlobalValues.RptCk3, ref blnSignFlag);
                        }
                        else
                        {
                            blnSignFlag = false;
                            a_strRptGrd[2] = Format_Dollar_With_Sign(curTemp, GlobalValues.RptCk3, ref blnSignFlag);
                        }
                        curTmp_1 = acurTtlYtd[2] + acurTtlYtd[3] + acurTtlYtd[4] + acurTtlYtd[5] + acurTtlYtd[1] - acurTtlYtd[6];
                        blnSignFlag = true;
                        a_strRptGrd[3] = Format_Dollar_With_Sign(curTmp_1, GlobalValues.RptCk3, ref blnSignFlag);
                        
                        blnSignFlag = true;
                        a_strRptGrd[4] = Format_Dollar_With_Sign(curTemp - curTmp_1, GlobalValues.RptCk3, ref blnSignFlag);

                        if (blnPrintCompareRpt)
                        {
                            ReportUtilities.Rpt_Wid_Orp("4,5,9", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[4], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                            // Builds (cell1+cell2+cell3+cell4+cell5) from the stored total cells,
                            // skipping empty slots. Slot 1 has no leading plus sign.
                            grandTotalExcelFormula = "lgract*amount" + GlobalValues.CHR164 + "(";

                            if (aAccountTypeBalanceGUID[1].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[1] + GlobalValues.CHR167;
                            }

                            if (aAccountTypeBalanceGUID[2].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[2] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[3].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[3] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[4].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[4] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[5].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + GlobalValues.CHR167;
                            }


                            grandTotalExcelFormula = grandTotalExcelFormula + ")";
                            // Slot 6 is subtracted as an absolute value, so the formula gives the
                            // same result whichever sign its total cell shows.
                            if (aAccountTypeBalanceGUID[6].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + GlobalValues.CHR167 + ")";
                            }
                            // The last-year formula has the same shape over the last-year cells
                            // and starts with CHR177 so it can be joined to the current-year key.
                            tempGrandTotalExcelFormulaLastYear = GlobalValues.CHR177 + "lgract*lastyr" + GlobalValues.CHR164 + "(";

                            if (aAccountTypeBalanceLastYearGUID[1].Length > 0)
                            {
                                tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[1] + GlobalValues.CHR167;
                            }

                            if (aAccountTypeBalanceLastYearGUID[2].Length > 0)
                            {
                                tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[2] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceLastYearGUID[3].Length > 0)
                            {
                                tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[3] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceLastYearGUID[4].Length > 0)
                            {
                                tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[4] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceLastYearGUID[5].Length > 0)
                            {
                                tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[5] + GlobalValues.CHR167;
                            }


                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + ")";
                            if (aAccountTypeBalanceLastYearGUID[6].Length > 0)
                            {
                                tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[6] + GlobalValues.CHR167 + ")";
                            }
                            // BuildBalanceSheetExcelDifferenceFormula combines the two keys into
                            // one string, which is passed as a single formula argument for the
                            // three-column row.
                            totalDifferenceExcelFormula = BuildBalanceSheetExcelDifferenceFormula(grandTotalExcelFormula, tempGrandTotalExcelFormulaLastYear);

                            ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", totalDifferenceExcelFormula);

                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[9], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        }
                        else
                        {
                            ReportUtilities.Rpt_Wid_Orp("5,12,7", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                            // Same formula as compare mode, but keyed to the single total column
                            // lgract*ttlamt.
                            grandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + "(";
                            if (aAccountTypeBalanceGUID[1].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[1] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[2].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[2] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[3].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[3] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[4].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[4] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[5].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + GlobalValues.CHR167;
                            }

                            grandTotalExcelFormula = grandTotalExcelFormula + ")";
                            if (aAccountTypeBalanceGUID[6].Length > 0)
                            {
                                grandTotalExcelFormula = grandTotalExcelFormula + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + GlobalValues.CHR167 + ")";
                            }

                            // You need a different style line, part of Group page, because it is the last line of the summary
                            ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", grandTotalExcelFormula);
                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        }

                    }
                    else
                    {
                        // Net Long Term Assets is slot 5 minus slot 6. For example, 3,000 - 800 =
                        // 2,200, and the last-year figure is worked out the same way.
                        if (intActTyp == 6)  // Net Long Term Assets: Account lgract*actnme
                        {
                            a_strRptGrd[1] = "Net Long Term Assets:";
                            curTemp = acurTtlBal[5] - acurTtlBal[6];
                            blnSignFlag = true;
                            a_strRptGrd[2] = Format_Dollar_With_Sign(curTemp, GlobalValues.RptCk3, ref blnSignFlag);
                            blnSignFlag = true;
                            a_strRptGrd[3] = Format_Dollar_With_Sign(acurTtlYtd[5] - acurTtlYtd[6], GlobalValues.RptCk3, ref blnSignFlag);
                            
                            blnSignFlag = true;
                            a_strRptGrd[4] = Format_Dollar_With_Sign(curTemp - (acurTtlYtd[5] - acurTtlYtd[6]), GlobalValues.RptCk3, ref blnSignFlag);

                            if (blnPrintCompareRpt)
                            {
                                ReportUtilities.Rpt_Wid_Orp("4,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                ReportUtilities.Rpt_Usg_Str("", astrRptLns[4], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                // Slot 5's GUID is used without a length test; slot 6 is
                                // subtracted as an absolute value only when present.
                                grandTotalExcelFormula = "lgract*amount" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + GlobalValues.CHR167;
                                if (aAccountTypeBalanceGUID[6].Length > 0)
                                {
                                    grandTotalExcelFormula = grandTotalExcelFormula + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + GlobalValues.CHR167 + ")";
                                }
                                tempGrandTotalExcelFormulaLastYear = GlobalValues.CHR177 + "lgract*lastyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[5] + GlobalValues.CHR167;
                                if (aAccountTypeBalanceLastYearGUID[6].Length > 0)
                                {
                                    tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[6] + GlobalValues.CHR167 + ")";
                                }
                                totalDifferenceExcelFormula = BuildBalanceSheetExcelDifferenceFormula(grandTotalExcelFormula, tempGrandTotalExcelFormulaLastYear);
                                ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", totalDifferenceExcelFormula);
                                ReportUtilities.Rpt_Usg_Str("", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                            else
                            {
                                ReportUtilities.Rpt_Wid_Orp("3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                grandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + GlobalValues.CHR167;
                                if (aAccountTypeBalanceGUID[6].Length > 0)
                                {
                                    grandTotalExcelFormula = grandTotalExcelFormula + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + GlobalValues.CHR167 + ")";
                                }

                                ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[4], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", grandTotalExcelFormula);
                                ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }

                        }
                        else
                        {
                            // Total Liabilities is slot 7 plus slot 8. For example, 4,000 + 6,000
                            // = 10,000, with a formula that adds the two stored total cells.
                            if (intActTyp == 8)  // Total Liabilities: Account lgract*actnme
                            {

                                a_strRptGrd[1] = "Total Liabilities:";
                                curTemp = acurTtlBal[7] + acurTtlBal[8];
                                blnSignFlag = true;
                                a_strRptGrd[2] = Format_Dollar_With_Sign(curTemp, GlobalValues.RptCk3, ref blnSignFlag);

                                blnSignFlag = true;
                                a_strRptGrd[3] = Format_Dollar_With_Sign(acurTtlYtd[7] + acurTtlYtd[8], GlobalValues.RptCk3, ref blnSignFlag);
                                
                                blnSignFlag = true;
                                a_strRptGrd[4] = Format_Dollar_With_Sign(curTemp - (acurTtlYtd[7] + acurTtlYtd[8]), GlobalValues.RptCk3, ref blnSignFlag);
                                if (blnPrintCompareRpt)
                                {
                                    ReportUtilities.Rpt_Wid_Orp("4,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[4], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                                    // Slot 7 opens the formula without a test, and slot 8 is
                                    // appended only when its GUID is present. The last-year
                                    // formula follows the same pattern.
                                    grandTotalExcelFormula = "lgract*amount" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + GlobalValues.CHR167;
                                    if (aAccountTypeBalanceGUID[8].Length > 0)
                                    {
                                        grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + GlobalValues.CHR167;
                                    }

                                    tempGrandTotalExcelFormulaLastYear = GlobalValues.CHR177 + "lgract*lastyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[7] + GlobalValues.CHR167;
                                    if (aAccountTypeBalanceLastYearGUID[8].Length > 0)
                                    {
                                        tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[8] + GlobalValues.CHR167;
                                    }
                                    totalDifferenceExcelFormula = BuildBalanceSheetExcelDifferenceFormula(grandTotalExcelFormula, tempGrandTotalExcelFormulaLastYear);
                                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", totalDifferenceExcelFormula);

                                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Wid_Orp("5,12", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[5], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                                    grandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + GlobalValues.CHR167;
                                    if (aAccountTypeBalanceGUID[8].Length > 0)
                                    {
                                        grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + GlobalValues.CHR167;
                                    }
                                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", grandTotalExcelFormula);
                                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                }

                            }
                            else
                            {

                                // Type 17 is the last income type, so this is where the equity
                                // summary is printed. Current profit is slots 11 and 12 minus
                                // slots 13 to 17. For example, 5,000 + 200 - 3,000 - 500 - 400 -
                                // 100 - 300 = 900.
                                if (intActTyp == 17)
                                {
                                    // Print datas
                                    a_strRptGrd[1] = "Current Profit (Loss):";
                                    dblBalanceSheetDifference = acurTtlBal[11] + acurTtlBal[12] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16] - acurTtlBal[17];
                                    i_lngDiffer = acurTtlYtd[11] + acurTtlYtd[12] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16] - acurTtlYtd[17];
                                    blnSignFlag = true;
                                    a_strRptGrd[2] = Format_Dollar_With_Sign(dblBalanceSheetDifference, GlobalValues.RptCk3, ref blnSignFlag);
                                    blnSignFlag = true;
                                    a_strRptGrd[3] = Format_Dollar_With_Sign(i_lngDiffer, GlobalValues.RptCk3, ref blnSignFlag);
                                    blnSignFlag = true;
                                    a_strRptGrd[4] = Format_Dollar_With_Sign(dblBalanceSheetDifference - i_lngDiffer, GlobalValues.RptCk3, ref blnSignFlag);

                                    // These hold the current and last-year GUIDs of the profit row
                                    // for the equity formulas. They are cleared first so that a
                                    // missing GUID drops out through the Length tests.
                                    tempReportAccountsGUID = string.Empty;
                                    lastAccountTypeReportGUID = string.Empty;
                                    if (blnPrintCompareRpt)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("7,4,5,9", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[7], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr");

                                        // GetLastReportGUIDs(2) returns the profit row's two
                                        // amount cells as a comma list. firstAccountTypeReportGUID
                                        // is used only as the list being split.
                                        firstAccountTypeReportGUID = ReportUtilities.GetLastReportGUIDs(2);
                                        tempReportAccountsGUID = MBString.Str_Nxt_Stx(ref firstAccountTypeReportGUID, ",");
                                        lastAccountTypeReportGUID = MBString.Str_Nxt_Stx(ref firstAccountTypeReportGUID, ",");

                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[4], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                    }
                                    else
                                    {
                                        ReportUtilities.Rpt_Wid_Orp("11,3,12,5,12,7", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[11], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt");

                                        tempReportAccountsGUID = ReportUtilities.GetLastReportGUID();

                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                    }

                                    a_strRptGrd[1] = "Total Equity/Capital:";
                                    // Total Equity/Capital is slot 9 minus slot 10 plus current
                                    // profit. For example, 10,000 - 2,000 + 900 = 8,900.
                                    curLastYr = acurTtlBal[9] - acurTtlBal[10] + dblBalanceSheetDifference;
                                    curHldAcctLastYr = acurTtlYtd[9] - acurTtlYtd[10] + i_lngDiffer;
                                    blnSignFlag = true;
                                    a_strRptGrd[2] = Format_Dollar_With_Sign(curLastYr, GlobalValues.RptCk3, ref blnSignFlag);
                                    blnSignFlag = true;
                                    a_strRptGrd[3] = Format_Dollar_With_Sign(curHldAcctLastYr, GlobalValues.RptCk3, ref blnSignFlag);
                                    
                                    blnSignFlag = true;
                                    a_strRptGrd[4] = Format_Dollar_With_Sign(curLastYr - curHldAcctLastYr, GlobalValues.RptCk3, ref blnSignFlag);

                                    if (blnPrintCompareRpt)
                                    {
                                        // The formula adds the type 10 cell rather than
                                        // subtracting it. That cell shows the slot 10 total with
                                        // its sign reversed, so adding it matches subtracting slot
                                        // 10 above.
                                        grandTotalExcelFormula = "lgract*amount" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + GlobalValues.CHR167;
                                        if (aAccountTypeBalanceGUID[10].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + GlobalValues.CHR167;
                                        }
                                        if (tempReportAccountsGUID.Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + tempReportAccountsGUID + GlobalValues.CHR167;
                                        }

                                        tempGrandTotalExcelFormulaLastYear = GlobalValues.CHR177 + "lgract*lastyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[9] + GlobalValues.CHR167;
                                        if (aAccountTypeBalanceLastYearGUID[10].Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[10] + GlobalValues.CHR167;
                                        }
                                        if (lastAccountTypeReportGUID.Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + lastAccountTypeReportGUID + GlobalValues.CHR167;
                                        }

                                        totalDifferenceExcelFormula = BuildBalanceSheetExcelDifferenceFormula(grandTotalExcelFormula, tempGrandTotalExcelFormulaLastYear);
                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", totalDifferenceExcelFormula);

                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[4], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                    }
                                    else
                                    {
                                        // Single-column form of the same formula: the slot 9 cell,
                                        // plus the type 10 cell and the profit cell when their
                                        // GUIDs are present.
                                        grandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + GlobalValues.CHR167;
                                        if (aAccountTypeBalanceGUID[10].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + GlobalValues.CHR167;
                                        }
                                        if (tempReportAccountsGUID.Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + tempReportAccountsGUID + GlobalValues.CHR167;
                                        }
                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", grandTotalExcelFormula);

                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                    }

                                    // Total Liabilities + Equity:  Account lgract*actnme
                                    a_strRptGrd[1] = "Total Liabilities + Equity:";
                                    // Slots 7, 8 and 9, minus slot 10, plus profit. For example,
                                    // 4,000 + 6,000 + 10,000 - 2,000 + 900 = 18,900.
                                    curTemp = acurTtlBal[7] + acurTtlBal[8] + acurTtlBal[9] - acurTtlBal[10] + dblBalanceSheetDifference;
                                    curTmp_1 = acurTtlYtd[7] + acurTtlYtd[8] + acurTtlYtd[9] - acurTtlYtd[10] + i_lngDiffer;
                                    if (blnPrintCompareRpt) {
                                        blnSignFlag = true;
                                        a_strRptGrd[2] = Format_Dollar_With_Sign(curTemp, GlobalValues.RptCk3, ref blnSignFlag);
                                    } else {
                                        blnSignFlag = false;
                                        a_strRptGrd[2] = Format_Dollar_With_Sign(curTemp, GlobalValues.RptCk3, ref blnSignFlag);
                                    }

                                    blnSignFlag = true;
                                    a_strRptGrd[3] = Format_Dollar_With_Sign(curTmp_1, GlobalValues.RptCk3, ref blnSignFlag);

                                    
                                    blnSignFlag = true;
                                    a_strRptGrd[4] = Format_Dollar_With_Sign(curTemp - curTmp_1, GlobalValues.RptCk3, ref blnSignFlag);

                                    if (blnPrintCompareRpt)
                                    {
                                        // Built as (cell7+cell8+cell9), then plus the type 10 cell
                                        // and the profit cell. It uses the same sign reasoning as
                                        // the Total Equity/Capital formula.
                                        grandTotalExcelFormula = "lgract*amount" + GlobalValues.CHR164 + "(";
                                        if (aAccountTypeBalanceGUID[7].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + GlobalValues.CHR167;
                                        }
                                        if (aAccountTypeBalanceGUID[8].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + GlobalValues.CHR167;
                                        }
                                        if (aAccountTypeBalanceGUID[9].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + GlobalValues.CHR167;
                                        }
                                        grandTotalExcelFormula = grandTotalExcelFormula + ")";
                                        if (aAccountTypeBalanceGUID[10].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + GlobalValues.CHR167;
                                        }
                                        if (tempReportAccountsGUID.Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + tempReportAccountsGUID + GlobalValues.CHR167;
                                        }


                                        // The last-year formula mirrors the current one over the
                                        // last-year cells and the profit row's second GUID.
                                        tempGrandTotalExcelFormulaLastYear = GlobalValues.CHR177 + "lgract*lastyr" + GlobalValues.CHR164 + "(";
                                        if (aAccountTypeBalanceLastYearGUID[7].Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[7] + GlobalValues.CHR167;
                                        }
                                        if (aAccountTypeBalanceLastYearGUID[8].Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[8] + GlobalValues.CHR167;
                                        }
                                        if (aAccountTypeBalanceLastYearGUID[9].Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[9] + GlobalValues.CHR167;
                                        }
                                        tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + ")";
                                        if (aAccountTypeBalanceLastYearGUID[10].Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[10] + GlobalValues.CHR167;
                                        }
                                        if (lastAccountTypeReportGUID.Length > 0)
                                        {
                                            tempGrandTotalExcelFormulaLastYear = tempGrandTotalExcelFormulaLastYear + "+" + GlobalValues.CHR167 + lastAccountTypeReportGUID + GlobalValues.CHR167;
                                        }

                                        totalDifferenceExcelFormula = BuildBalanceSheetExcelDifferenceFormula(grandTotalExcelFormula, tempGrandTotalExcelFormulaLastYear);

                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", totalDifferenceExcelFormula);

                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[9], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                                    }
                                    else
                                    {
                                        grandTotalExcelFormula = "lgract*ttlamt" + GlobalValues.CHR164 + "(";
                                        if (aAccountTypeBalanceGUID[7].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + GlobalValues.CHR167;
                                        }
                                        if (aAccountTypeBalanceGUID[8].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + GlobalValues.CHR167;
                                        }
                                        if (aAccountTypeBalanceGUID[9].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + GlobalValues.CHR167;
                                        }
                                        grandTotalExcelFormula = grandTotalExcelFormula + ")";
                                        if (aAccountTypeBalanceGUID[10].Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + GlobalValues.CHR167;
                                        }
                                        if (tempReportAccountsGUID.Length > 0)
                                        {
                                            grandTotalExcelFormula = grandTotalExcelFormula + "+" + GlobalValues.CHR167 + tempReportAccountsGUID + GlobalValues.CHR167;
                                        }

                                        ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", grandTotalExcelFormula);

                                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], a_strGrpRow, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                                    }
                                }
                                else if (intActTyp < 11 || intActTyp > 16)
                                {
                                    if (blnPrintCompareRpt)
                                    {
                                        if (Math.Abs(acurTtlBal[intActTyp]) != 0 || Math.Abs(acurTtlYtd[intActTyp]) != 0 || GlobalValues.RptCk1 == 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[2], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(acurTtlBal[intActTyp]) != 0 || GlobalValues.RptCk1 == 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], a_strRptGrd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }// end if have data loop
            // Reached after a full pass. It is also reached straight away when type 10 had no
            // rows.
            return true;

        }
        
        #endregion

    }
}
