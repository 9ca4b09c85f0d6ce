/*
 * Builds one section of a balance sheet report per call. It reads the ledger accounts of one
 * account type, looks up a this-year and a last-year balance for each, and adds them into total
 * arrays indexed by type. On the printing pass it emits detail rows, a section total and, after
 * types 4, 6, 8 and 17, the grand totals Total Assets, Net Long Term Assets, Total Liabilities,
 * Current Profit (Loss), Total Equity/Capital and Total Liabilities + Equity. Each grand total
 * reads section totals that earlier calls left in the shared arrays. Each printed total also
 * carries a formula string built from the report-cell GUIDs of the lines it adds up, and those
 * GUIDs are kept per type for later calls.
 */
using System;
using System.Collections.Generic;

using ZalriRix.DataAccess;

namespace ZalriRix.Reporting
    {
    public partial class AccountingReports
        {
        /// <summary>
        /// Prints one balance sheet section for the account type in intActTyp, plus any grand
        /// totals that follow it. It returns false only when the user cancels while rows are being
        /// read, and true otherwise. The total arrays, the flags array and the GUID arrays are
        /// indexed by account type and are shared across calls, so every call adds to the values
        /// earlier sections left there. When blnFirstPass is true, the method only accumulates
        /// totals and prints nothing.
        /// </summary>
        private static bool Printed_Balance_Sheet(NorveTor.SQL.Connection connection, decimal profitLossPriorYears, decimal profitLossPriorYearsForLastYearComparison, int intActTyp,
                                decimal[] acurTtlBal, decimal[] acurTtlYtd, bool[] accountTypeHasActiveAccount,
                                string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt,
                                int endingPeriod, ref bool blnPrintedSignFirstCol, ref bool blnPrintedSignSecondCol,
                                bool blnPrintCompareRpt,
                                decimal[] acurTtlBalNoRound, decimal[] acurTtlLastYrNoRound,
                                bool blnFirstPass,
                                string[] aAccountTypeBalanceGUID,
                                string[] aAccountTypeBalanceLastYearGUID,
                            int endingYear,
                             int startingPeriod,
                             int startingYear,
                             string oldestPeriodStatus
                             )
            {
            // strRecord is reused for several jobs in turn: the SQL text, the text returned by
            // GetBottomDetailRows for the drill-down call, a comma-separated GUID list, and the
            // combined formula for grand-total lines. Each use overwrites the last, so its value
            // only means something right after it is assigned.
            string strRecord = string.Empty;
            string strBsCai = string.Empty;
            string strSectionTitle = string.Empty;
            // curBal1 holds the current-year balance of the row being read and curBal2 holds the
            // prior-year balance. Both are set again for every row before anything reads them.
            decimal curBal1, curBal2;
            // These unrounded copies are declared outside the read loop. With rounding on, every
            // row overwrites them before they are added to the NoRound totals. With rounding off,
            // nothing assigns them, so they keep 0 for the whole call.
            decimal curBal1NoRound = 0, curBal2NoRound = 0;
            // curTtl97 and curTtl98 hold the negated detail balances of depreciation and drawing
            // rows. curTtl99 and curTtl101 hold the negated section totals for the same two types.
            decimal curTtl97 = 0, curTtl98 = 0;
            decimal curTtl99 = 0, curTtl101 = 0;
            // The remaining curTtl pairs hold the this-year and last-year values of the
            // grand-total lines: 6 and 9 for total assets, 10 and 13 for net long-term assets, 11
            // and 14 for liabilities, 29 and 32 for current profit, and 22 and 25 for equity.
            decimal curTtl6 = 0, curTtl9 = 0;
            decimal curTtl10 = 0, curTtl13 = 0;
            decimal curTtl11 = 0, curTtl14 = 0;
            decimal curTtl22 = 0, curTtl25 = 0;
            decimal curTtl29 = 0, curTtl32 = 0;
            // CurrWid and CurrLast are the this-year and last-year values of Total Liabilities +
            // Equity.
            decimal CurrWid = 0, CurrLast = 0;
            // strDetFld is filled from slot 1: slot 1 is the name or label, 2 is this year, 3 is
            // last year and 4 is the change. Detail, adjustment and total lines all share this
            // array, so each line sets the slots it needs just before it is printed.
            string[] strDetFld = new string[5];
            // strTtlFld and strDetF11 are read only at slot 1, where each holds a formula string
            // that is passed along with one printed line.
            string[] strTtlFld = new string[2];
            string[] strDetF11 = new string[2];
            // blnPrinted1 is true only between printing the section header in the single-column
            // layout and capturing the GUID of the first detail row under that header.
            bool blnPrinted1 = false;
            // intLineCount is passed by ref both to GetBottomDetailRows and to the drill-down
            // call, so each call sees the count the other left behind.
            int intLineCount = 0;
            decimal curWidAdj = 0, curLstAdj = 0; // rounding adjustments
            // blnRoundingAdjusted records whether Checked_Balance_Sheet_Rounding_Adjust has
            // already run in this call. The end-of-section fallback reads it so the adjustment is
            // not worked out a second time.
            bool blnRoundingAdjusted = false;
            // strLastEqGUID carries the formula for a section total in the single-column layout.
            // It is cleared before each total, so a section with no captured GUIDs passes an empty
            // string.
            string strLastEqGUID = string.Empty;
            string strLocalWhereClause = string.Empty;
            string strYesRecord = string.Empty;
            string strNoRecord = string.Empty;
            // The converted row is read by position: index 1 as recnum, 2 as acttyp, 3 as lngnme
            // and 6 as inactv. Reordering this list would shift those positions, so any change
            // here must match the indexes used in the loop.
            string strDetRng = "lgract.recnum,lgract.acttyp,lgract.lngnme,lgract.begbal,lgract.endbal,lgract.inactv";
            if (intActTyp == 1)
                {
                // SQL Between is inclusive, so this query returns every acttyp 1 and acttyp 2 row
                // as one list in record-number order. Cash and current-asset accounts therefore
                // interleave by recnum and are not grouped by type.
                strBsCai = " Where acttyp Between 1 And 2 Order BY recnum";
                strRecord = "Select " + strDetRng + "  From lgract";
                strRecord += strBsCai;
                // The query for type 1 also reads type 2. Switching to 2 makes the combined rows
                // print under the Current Assets title and accumulate in slot 2.
                intActTyp = 2; // cash accounts are reported together with the current assets
                }
            else
                {
                // For every other type the filter is an exact match on acttyp, built from the
                // integer. Rows come back in record-number order and print in that order.
                strBsCai = " Where acttyp = " + intActTyp.ToString() + " Order BY recnum";
                strRecord = "Select " + strDetRng + " From lgract";
                strRecord += strBsCai;
                }
            // The title is picked after the switch to 2 above, so a type 1 call is headed Current
            // Assets. There is no default branch. Types above 10 leave the title empty, and detail
            // and section-total printing both require a type of 10 or below.
            switch (intActTyp)
                {
                case 1:
                    {
                    strSectionTitle = "Cash Accounts";
                    break;
                    }
                case 2:
                    {
                    strSectionTitle = "Current Assets";
                    break;
                    }
                case 3:
                    {
                    strSectionTitle = "WIP Assets";
                    break;
                    }
                case 4:
                    {
                    strSectionTitle = "Other Assets";
                    break;
                    }
                case 5:
                    {
                    strSectionTitle = "Long Term Assets";
                    break;
                    }
                case 6:
                    {
                    strSectionTitle = "Accumulated Depreciation";
                    break;
                    }
                case 7:
                    {
                    strSectionTitle = "Current Liabilities";
                    break;
                    }
                case 8:
                    {
                    strSectionTitle = "Long Term Liabilities";
                    break;
                    }
                case 9:
                    {
                    strSectionTitle = "Equity/Capital";
                    break;
                    }
                case 10:
                    {
                    strSectionTitle = "Owner's Drawing/Dividend";
                    break;
                    }
                } //end switch
            // str44 is the field array for the section heading, with the title in slot 1. It is
            // also passed to several spacer and closing lines.
            string[] str44 = new string[2];
            str44[1] = strSectionTitle;
            string[] strAccountType = new string[7];
            // The whole result set is read before any printing starts. Each entry of the list is
            // one account row, which ConvertToStringArray splits below.
            ZalriRix.DataAccess.RowData rowData = connection.ReadData(strRecord);
            System.Collections.Generic.List<string> listOfData = rowData.GetFieldData();
            // printed makes the section header appear once: above the first account that passes
            // the show test, or above the rounding line in the fallback after the loop.
            bool printed = false;
            // This flag and the adjustment it guards live only for this call. The adjustment is
            // only ever worked out when intActTyp is 9, so an adjustment line can appear only in
            // the equity section.
            bool adjustmentDueToRoundingPrinted = false;
            // guidDetail and guidLastYear mark the first and last report cells of this section's
            // rows in the single-column layout. The comparison layout never sets them, so they
            // stay empty there.
            string guidDetail = string.Empty;
            string guidLastYear = string.Empty;
            // A drawing section (10) with no accounts is skipped entirely, including its totals
            // and blank line. Every other type prints its totals even when empty.
            if (listOfData.Count > 0 || intActTyp != 10)
                {
                // Each row goes through the same steps: its balances are fetched, added into the
                // shared totals, and on the printing pass formatted and printed if they pass the
                // show test.
                foreach (string row in listOfData)
                    {
                    // The row text becomes the positional array whose indexes follow strDetRng.
                    strAccountType = ZalriRix.StringUtilities.MBString.ConvertToStringArray(row);
                    // DoEvents lets a cancel request from the user be processed between rows. The
                    // stop light is checked right after it.
                    System.Windows.Forms.Application.DoEvents(); // support cancel during report print
                    // A cancel returns at once. This section's totals may already hold some rows,
                    // and neither the section total nor any grand total after the loop is printed.
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                        return false;
                    if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
                        {
                        // When RptCk2 is 1, the account number is shown before the name.
                        strDetFld[1] = strAccountType[1].Trim() + "   " + strAccountType[3];
                        }
                    else
                        {
                        // Without the account number, the name column shows only lngnme.
                        strDetFld[1] = strAccountType[3];
                        }

                    // Both balances start each row at 0 before the type-specific lookup below
                    // fills them.
                    curBal1 = 0;
                    curBal2 = 0;
                    // Column 1 is the account record number. It is used below to fetch balances
                    // and to match the current-earnings account.
                    decimal accountType = ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[1]);
                    // Column 2 is acttyp. Types 11 and above are accumulated over the selected
                    // start-to-end range for the year and for the year before. Lower types use the
                    // single balance at the ending period.
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[2]) >= 11)
                        {
                        // The prior-year figure keeps the same start and end periods and moves
                        // both years back by one, so a range that crosses a year boundary keeps
                        // the same shape one year earlier.
                        curBal1 = AccumulateAccountEndingBalance(connection, accountType, startingPeriod, endingPeriod, startingYear, endingYear);
                        curBal2 = AccumulateAccountEndingBalance(connection, accountType, startingPeriod, endingPeriod, startingYear - 1, endingYear - 1);

                        // Only RptCk3 == 1 rounds here. The unrounded copies are saved first, so
                        // the exact cents still reach the NoRound totals while the rounded values
                        // go to the printed totals.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
                            {
                            // user selected rounding balances to whole dollars
                            curBal1NoRound = curBal1;
                            curBal2NoRound = curBal2;
                            // Rnd_Num is called with 0 places, which gives whole dollars. For
                            // example, 1234.40 is stored as 1234 in curBal1, while 1234.40 stays
                            // in curBal1NoRound.
                            curBal1 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(curBal1, 0);
                            curBal2 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(curBal2, 0);
                            }
                        }
                    else
                        {
                        // This test is RptCk3 == 0, while the branch above tests == 1. Both paths
                        // fetch the same two balances and differ only in whether unrounded copies
                        // are kept and the printed values rounded.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 0)
                            {
                            // report will be truncated
                            curBal1 = GetAccountPeriodBalance(connection, accountType, endingPeriod, endingYear);
                            // Last year's figure uses the same period number one year back, so the
                            // change column compares the same point in each year.
                            curBal2 = GetAccountPeriodBalance(connection, accountType, endingPeriod, endingYear - 1);
                            }
                        else
                            {
                            // user selected rounding balances to whole dollars
                            curBal1 = GetAccountPeriodBalance(connection, accountType, endingPeriod, endingYear);
                            curBal2 = GetAccountPeriodBalance(connection, accountType, endingPeriod, endingYear - 1);
                            // The copies are taken before rounding, so the difference between the
                            // NoRound totals and the rounded totals builds up row by row.
                            curBal1NoRound = curBal1;
                            curBal2NoRound = curBal2;
                            curBal1 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(curBal1, 0);
                            curBal2 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(curBal2, 0);
                            }
                        }
                    // Only the current-earnings account gets the prior-years profit or loss folded
                    // in. When rounding is on, the sum is taken on the unrounded values and
                    // rounded once. For example, 100.40 + 0.40 gives 100.80, which rounds to 101.
                    // Rounding each part first would give 100.
                    if (accountType == ZalriRix.ReportManager.GlobalValues.LgrDed[0x9]) //..check to see if account is "current period earnings"
                        {
                        // profitLossPriorYears and its last-year partner come from the caller
                        // unchanged. They are added on every call that reaches this account, on
                        // both passes, and the accumulation rule below decides whether they count
                        // once or twice.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 0)
                            {
                            // report will be truncated
                            // merge current earnings with additional oldest year retained earnings if any
                            curBal1 = curBal1 + profitLossPriorYears;
                            // With rounding off, the merged balance goes straight into the totals
                            // and the printed row with no further rounding.
                            curBal2 = curBal2 + profitLossPriorYearsForLastYearComparison;
                            }
                        else
                            {
                            // user selected rounding to whole dollars
                            curBal1NoRound = curBal1NoRound + profitLossPriorYears;
                            curBal2NoRound = curBal2NoRound + profitLossPriorYearsForLastYearComparison;
                            // These lines overwrite the rounded balances set above. Without them,
                            // the prior-years amount would be missing from the printed figure.
                            curBal1 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(curBal1NoRound, 0);
                            curBal2 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(curBal2NoRound, 0);
                            }
                        }
                    // Totals are accumulated on every call when rounding is off. When rounding is
                    // on, they are accumulated only on the first pass, so the printing pass does
                    // not count each balance twice. For example, with rounding on, a 100 balance
                    // added on both passes would leave 200 in the section total.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 0 | blnFirstPass)
                        {
                        // In a type 1 call intActTyp is already 2 here, so cash rows land in slot
                        // 2 together with current-asset rows. This method never adds anything to
                        // slot 1.
                        acurTtlBal[intActTyp] = acurTtlBal[intActTyp] + curBal1;
                        acurTtlYtd[intActTyp] = acurTtlYtd[intActTyp] + curBal2;
                        // When rounding is off, the NoRound values keep their initial 0, so these
                        // lines add nothing. When rounding is on, they carry the exact cents that
                        // the rounding adjustment is later measured against.
                        acurTtlBalNoRound[intActTyp] = acurTtlBalNoRound[intActTyp] + curBal1NoRound;
                        // For example, with rounding on, rows of 10.40 and 20.40 add 10 and 20 to
                        // the slot total, giving 30, and 30.80 to the NoRound total. That 0.80 gap
                        // is what the adjustment has to cover.
                        acurTtlLastYrNoRound[intActTyp] = acurTtlLastYrNoRound[intActTyp] + curBal2NoRound;
                        }
                    // Nothing below this point in the loop runs on the first pass. That pass
                    // neither prints nor marks any type as having an active account.
                    if (blnFirstPass == false)
                        {
                        // Accumulated depreciation (6) and drawing (10) are shown negated. The
                        // running totals keep the stored sign, which is why the asset total
                        // subtracts slot 6 instead of adding it.
                        if (intActTyp == 6 || intActTyp == 10)
                            {
                            //Accumulated Depreciation, drawing should be negative
                            curTtl97 = curBal1 * -1;
                            curTtl98 = curBal2 * -1;
                            // Every detail value passes blnPrintedSignFirstCol by ref to
                            // Format_Dollar_With_Sign. Whatever the formatter does to that flag
                            // carries over from row to row and, through the caller, from section
                            // to section.
                            strDetFld[2] = Format_Dollar_With_Sign(curTtl97, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            strDetFld[3] = Format_Dollar_With_Sign(curTtl98, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            // The change is taken after negation. For example, stored balances of
                            // 800 this year and 700 last year print as -800 and -700, and the
                            // change is -800 - (-700) = -100.
                            strDetFld[4] = Format_Dollar_With_Sign(curTtl97 - curTtl98, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            }
                        else if (intActTyp == 0x9)
                            {
                            // Equity rows print with their stored sign, unlike depreciation and
                            // drawing.
                            strDetFld[2] = Format_Dollar_With_Sign(curBal1, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            strDetFld[3] = Format_Dollar_With_Sign(curBal2, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            strDetFld[4] = Format_Dollar_With_Sign(curBal1 - curBal2, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            // The rounding adjustment is computed when the current-earnings row is
                            // reached in the equity section. At that point, the first pass has
                            // already filled every balance sheet total that the check compares
                            // with the unrounded totals.
                            if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1 && ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[1]) == ZalriRix.ReportManager.GlobalValues.LgrDed[0x9])
                                {
                                // adjust for rounding for user option to round
                                blnRoundingAdjusted = Checked_Balance_Sheet_Rounding_Adjust(acurTtlBal, acurTtlYtd, acurTtlBalNoRound, acurTtlLastYrNoRound, blnPrintCompareRpt, ref curWidAdj, ref curLstAdj);
                                }
                            }
                        else
                            {
                            // All other balance sheet types print their balances as stored, with
                            // the change as this year minus last year.
                            strDetFld[2] = Format_Dollar_With_Sign(curBal1, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            strDetFld[3] = Format_Dollar_With_Sign(curBal2, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            strDetFld[4] = Format_Dollar_With_Sign(curBal1 - curBal2, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                            }
                        // Column 6 is the inactive flag. Only active accounts mark their type as
                        // having an active account, and that flag lets zero-balance sections print
                        // under the show-zero option.
                        bool inactive = ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[6]) == 1;
                        if (!inactive)
                            {
                            // The flag is only ever set to true here and is never cleared in this
                            // method. Once one active account is seen, the type stays marked for
                            // as long as the caller keeps the array.
                            accountTypeHasActiveAccount[intActTyp] = true;
                            }
                        //...Detail Lines
                        if (intActTyp <= 10)
                            {
                            // The comparison layout shows this year, last year and change on each
                            // row. The other layout shows one amount per row.
                            if (blnPrintCompareRpt)
                                {
                                // && binds tighter than ||. A row prints when either year is
                                // nonzero, or when the show-zero option (RptCk1 == 0) is on and
                                // the account is active.
                                if (System.Math.Abs(curBal1) > 0 || System.Math.Abs(curBal2) > 0 || ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && !inactive)
                                    {
                                    if (!printed)
                                        {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        // Only the title line is tagged with the Subheader row
                                        // type. The spacer after it is printed untagged.
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", astrRptLns[1], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, ZalriRix.ReportManager.PageObject.eRowType.Subheader);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[2], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        printed = true;
                                        }
                                    strTtlFld = new string[2];
                                    // The string pairs the change field with the amount field, a
                                    // minus and the last-year field, matching strDetFld[4], which
                                    // was computed as this year minus last year.
                                    strTtlFld[1] = "lgract*change" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*amount" + ZalriRix.ReportManager.GlobalValues.CHR167 + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*lastyr" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[3], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", strTtlFld[1]); //'paint string with detail
                                    // drill down to all transactions from the oldest open period up to the selected period
                                    // for the selected account, unless it is the "current earnings" account
                                    while (true)
                                        {
                                        // This call runs before the current-earnings check, so
                                        // intLineCount is updated for every printed row, including
                                        // that account.
                                        strRecord = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(astrRptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, strDtlTxt, ref intLineCount);
                                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[1]) == ZalriRix.ReportManager.GlobalValues.LgrDed[0x9])
                                            {
                                            break;
                                            }
                                        // Transactions are limited to the range from the oldest
                                        // open period up to the selected period, and to this
                                        // account's record number.
                                        strLocalWhereClause = "lgrtrn.actprd Between " + oldestPeriodStatus + " And "
                                            + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And lgract.recnum = " + strAccountType[1].Trim();
                                        // The last argument is the record number turned back into
                                        // text through Str_Num_Val, while the where clause above
                                        // uses the trimmed text of the same column.
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(astrRptLns[3], strRecord, mDrillDownController, ref intLineCount, "", "lgract*actnme", mDrillReportRPF, strLocalWhereClause, false, ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[1]).ToString());
                                        // Reaching this break means a drill-down was attached for
                                        // a non-earnings account.
                                        break;
                                        }
                                    // The adjustment line is printed at most once, directly under
                                    // the row that produced it. It is skipped when both
                                    // adjustments are zero.
                                    if (blnRoundingAdjusted
                                            && adjustmentDueToRoundingPrinted == false
                                            && (curWidAdj != 0 || curLstAdj != 0))
                                        {
                                        // The flag is set before printing, so a later row in the
                                        // same section cannot print a second adjustment line.
                                        adjustmentDueToRoundingPrinted = true;
                                        // The label overwrites strDetFld[1], so the account name
                                        // just printed is gone from the shared array.
                                        strDetFld[1] = "**** Adjustment due to rounding";
                                        strDetFld[2] = Format_Dollar_With_Sign(curWidAdj, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                        strDetFld[3] = Format_Dollar_With_Sign(curLstAdj, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                        // The change column of the adjustment line is left blank.
                                        strDetFld[4] = "";
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[3], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change");
                                        }
                                    }
                                }
                            else // Not blnPrintCompareRpt
                                {
                                // This uses the same rule as the comparison layout, with only the
                                // current-year balance tested. && still binds before ||.
                                if (System.Math.Abs(curBal1) > 0 || ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && !inactive)
                                    {
                                    if (printed == false)   // print detail section header for first printed account inside the detail section
                                        {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,6,2", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", astrRptLns[1], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, ZalriRix.ReportManager.PageObject.eRowType.Subheader);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        printed = true;
                                        // This arms the capture of the first detail row's GUID
                                        // just below.
                                        blnPrinted1 = true;
                                        }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*amount", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount"); //'paint string with detail
                                    // guidDetail is captured only from the first printed row of
                                    // the section. guidLastYear moves to every later printed row,
                                    // so the section total formula sums the range from the first
                                    // row to the last.
                                    if (blnPrinted1)
                                        {
                                        // GetLastReportGUID is read right after the row is
                                        // printed, so the GUID belongs to this row.
                                        guidDetail = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                                        guidLastYear = guidDetail;
                                        blnPrinted1 = false;
                                        }
                                    while (true)
                                        {
                                        strRecord = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(astrRptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, strDtlTxt, ref intLineCount);
                                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[1]) == ZalriRix.ReportManager.GlobalValues.LgrDed[0x9])
                                            {
                                            break;
                                            }
                                        strLocalWhereClause = "lgrtrn.actprd Between " + oldestPeriodStatus + " And "
                                           + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And lgract.recnum = " + strAccountType[1].Trim();
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(astrRptLns[2], strRecord, mDrillDownController, ref intLineCount, "", "lgract*actnme", mDrillReportRPF, strLocalWhereClause, false, ZalriRix.StringUtilities.MBString.Str_Num_Val(strAccountType[1]).ToString());
                                        break;
                                        }
                                    if (blnRoundingAdjusted
                                        && adjustmentDueToRoundingPrinted == false)
                                        {
                                        // The same once-only rule as the comparison layout
                                        // applies. The nonzero test is nested instead of joined
                                        // with &&.
                                        if (curWidAdj != 0 || curLstAdj != 0)
                                            {
                                            adjustmentDueToRoundingPrinted = true;
                                            strDetFld[1] = "**** Adjustment due to rounding";
                                            strDetFld[2] = Format_Dollar_With_Sign(curWidAdj, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                            strDetFld[3] = Format_Dollar_With_Sign(curLstAdj, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                            strDetFld[4] = "";
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*amount", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");
                                            }
                                        }
                                    // This is set after any adjustment line, so a rounding line
                                    // printed in this section falls inside the summed range.
                                    guidLastYear = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                                    }
                                }
                            }
                        }
                    } // end read loop
                // The section total and any grand totals are printed only on the printing pass.
                // The first pass ends right after the read loop.
                if (blnFirstPass == false)
                    {
                    // Section totals exist only for the balance sheet types up to 10. Types 11 and
                    // above go straight to the grand-total chain below.
                    if (intActTyp <= 10)
                        {
                        if (intActTyp == 0x9)
                            {
                            // If the current-earnings row was never printed or never reached, the
                            // adjustment is computed or printed here instead. This way a nonzero
                            // rounding difference still appears before the equity subtotal.
                            if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1 && (!blnRoundingAdjusted || !adjustmentDueToRoundingPrinted))
                                {
                                // When blnRoundingAdjusted is still false, either no
                                // current-earnings row was read in this section or the earlier
                                // check returned false. In both cases the check runs here.
                                if (!blnRoundingAdjusted)
                                    {
                                    blnRoundingAdjusted = Checked_Balance_Sheet_Rounding_Adjust(acurTtlBal, acurTtlYtd, acurTtlBalNoRound, acurTtlLastYrNoRound, blnPrintCompareRpt, ref curWidAdj, ref curLstAdj);
                                    }
                                // When both amounts are 0, no line prints and the section goes
                                // straight to its subtotal.
                                if (curWidAdj != 0 || curLstAdj != 0)
                                    {
                                    // The section header may not exist yet if every account in the
                                    // section was suppressed. It is printed first so the
                                    // adjustment line sits under a heading.
                                    if (!printed)
                                        {
                                        // This repeats the loop's header group, except that the
                                        // title is printed without the Subheader row type.
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,6,2", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", astrRptLns[1], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                        printed = true;
                                        }
                                    strDetFld[1] = "**** Adjustment due to rounding";
                                    strDetFld[2] = Format_Dollar_With_Sign(curWidAdj, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                    strDetFld[3] = Format_Dollar_With_Sign(curLstAdj, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignFirstCol);
                                    strDetFld[4] = "";
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*amount", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");
                                    // Moving guidLastYear to the adjustment line widens the summed
                                    // range to include it. The range has a start only if a detail
                                    // row set guidDetail earlier.
                                    guidLastYear = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                                    }
                                }
                            // The equity section is labelled Subtotal because Total Equity/Capital
                            // later adds current profit and drawing to it.
                            strDetFld[1] = "Subtotal " + str44[1] + ":";
                            }
                        else
                            {
                            // Every other section total reads Total followed by the section title.
                            // For example, a type 1 call prints Total Current Assets.
                            strDetFld[1] = "Total " + str44[1] + ":";
                            }
                        // Section totals for depreciation and drawing are negated for display,
                        // matching their detail lines.
                        if (intActTyp == 0x6 || intActTyp == 10)
                            {
                            //Accumulated Depreciation or drawing are in minus
                            curTtl99 = acurTtlBal[intActTyp] * -1;
                            curTtl101 = acurTtlYtd[intActTyp] * -1;
                            // Section totals use blnPrintedSignSecondCol, which is a separate
                            // by-ref flag from the one the detail rows use.
                            strDetFld[2] = Format_Dollar_With_Sign(curTtl99, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                            strDetFld[3] = Format_Dollar_With_Sign(curTtl101, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                            strDetFld[4] = Format_Dollar_With_Sign(curTtl99 - curTtl101, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                            }
                        else
                            {
                            // For a total, the change is the this-year slot minus the last-year
                            // slot. For example, 1500 - 1200 = 300.
                            strDetFld[2] = Format_Dollar_With_Sign(acurTtlBal[intActTyp], ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                            strDetFld[3] = Format_Dollar_With_Sign(acurTtlYtd[intActTyp], ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                            strDetFld[4] = Format_Dollar_With_Sign(acurTtlBal[intActTyp] - acurTtlYtd[intActTyp], ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedSignSecondCol);
                            }

                        if (blnPrintCompareRpt)
                            {
                            // A section total shows when either year's total is nonzero, or when
                            // show-zero is on and the type has at least one active account. With
                            // show-zero off, an all-zero section prints no total.
                            if (System.Math.Abs(acurTtlBal[intActTyp]) > 0 || System.Math.Abs(acurTtlYtd[intActTyp]) > 0 || ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && accountTypeHasActiveAccount[intActTyp])
                                {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "4,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[4], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                // The total is tagged with the TotalLine row type.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", ZalriRix.ReportManager.PageObject.eRowType.TotalLine);
                                // The last three report cells are this year, last year and change.
                                // Only the first two are kept, for the grand-total formulas.
                                strRecord = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                // Str_Nxt_Stx takes strRecord by ref, so the second call reads the
                                // piece after the one the first call took.
                                aAccountTypeBalanceGUID[intActTyp] = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strRecord, ",");
                                aAccountTypeBalanceLastYearGUID[intActTyp] = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strRecord, ",");
                                }
                            }
                        else
                            {
                            // This is the same show rule as the comparison layout, tested on this
                            // year's total only.
                            if (System.Math.Abs(acurTtlBal[intActTyp]) > 0 || ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && accountTypeHasActiveAccount[intActTyp])
                                {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                // The formula is cleared so a section whose detail GUIDs were
                                // never captured passes an empty formula.
                                strLastEqGUID = "";
                                // When both ends of the range are known, the total cell is a sum
                                // over that range of cells. When only the first end is known, it
                                // refers to that single cell.
                                if (guidDetail.Length > 0 && guidLastYear.Length > 0)
                                    {
                                    strTtlFld = new string[2];
                                    // The formula is the total field name, then sum( around the
                                    // first cell, two dots and the last cell, with each GUID
                                    // wrapped in CHR167.
                                    strTtlFld[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "sum(" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidDetail + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + guidLastYear + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                    strLastEqGUID = strTtlFld[1];
                                    }
                                if (guidDetail.Length > 0 && guidLastYear.Length == 0)
                                    {
                                    strTtlFld = new string[2];
                                    strTtlFld[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + guidDetail + ZalriRix.ReportManager.GlobalValues.CHR167;
                                    strLastEqGUID = strTtlFld[1];
                                    }
                                // Types 5, 6, 9 and 10 print their totals with line layout 10. All
                                // other types use layout 4.
                                if (intActTyp == 5 || intActTyp == 6 || intActTyp == 9 || intActTyp == 10)
                                    {
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[10], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strLastEqGUID);
                                    }
                                else
                                    {
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[4], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strLastEqGUID);
                                    }
                                // GetLastReportGUID now returns the total line's own cell. It
                                // replaces the text strRecord held before.
                                strRecord = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                                // The total cell is remembered per account type so the later
                                // grand-total formulas can refer to it by reference.
                                aAccountTypeBalanceGUID[intActTyp] = strRecord;  // save account type equations
                                }
                            }
                        }

                    //.......total assets
                    if (intActTyp == 0x4)
                        {
                        // Total Assets is outside the section show test, so it prints at the end
                        // of every type 4 printing pass even when the type 4 total itself was
                        // hidden.
                        strDetFld[1] = "Total Assets:";
                        // Total Assets is types 1 through 5 minus accumulated depreciation, using
                        // whatever the shared totals hold when the type 4 section finishes. For
                        // example, 1000 + 500 + 0 + 200 + 3000 - 800 gives 3900.
                        curTtl6 = acurTtlBal[1] + acurTtlBal[2] + acurTtlBal[3] + acurTtlBal[4] + acurTtlBal[5] - acurTtlBal[6];
                        if (blnPrintCompareRpt)
                            {
                            // Format_Dollar_With_Sign takes the sign flag by ref. Fresh locals are
                            // passed here so the grand-total line does not change the shared
                            // per-column flags.
                            bool blnPrintPosNumAccNum = true;
                            strDetFld[2] = Format_Dollar_With_Sign(curTtl6, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintPosNumAccNum);
                            }
                        else
                            {
                            bool blnPrintPosNumAccNum = false;
                            strDetFld[2] = Format_Dollar_With_Sign(curTtl6, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintPosNumAccNum);
                            }
                        curTtl9 = acurTtlYtd[1] + acurTtlYtd[2] + acurTtlYtd[3] + acurTtlYtd[4] + acurTtlYtd[5] - acurTtlYtd[6];
                        // The last-year and change columns always get fresh flags set to true, in
                        // both layouts.
                        bool blnPrintedAccountNumber = true;
                        strDetFld[3] = Format_Dollar_With_Sign(curTtl9, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber);
                        bool blnPrintedAccountNumber1 = true;
                        strDetFld[4] = Format_Dollar_With_Sign(curTtl6 - curTtl9, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber1);
                        if (blnPrintCompareRpt)
                            {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "4,5,9", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[4], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            // strYesRecord is the current-year formula: the kept section cells for
                            // slots 1 to 5, added inside parentheses, then the depreciation cell
                            // taken away.
                            strYesRecord = "lgract*amount" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                            // The first term has no leading "+". If slot 1 is empty, the group
                            // starts "(+", and a spreadsheet treats the "+" as a unary plus.
                            if (aAccountTypeBalanceGUID[1].Length > 0)
                                {
                                strYesRecord = strYesRecord + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[1] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[2].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[2] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[3].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[3] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[4].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[4] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            // account types without subtotals, includes intangible assets (5)
                            if (aAccountTypeBalanceGUID[5].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            // Depreciation is kept outside the parentheses, so it is taken once
                            // from the whole asset sum and not from one section.
                            strYesRecord = strYesRecord + ")";
                            if (aAccountTypeBalanceGUID[6].Length > 0)
                                {
                                // ABS is applied to the depreciation cell because that cell shows
                                // the negated total. Wrapping it makes the formula always subtract
                                // its size.
                                strYesRecord = strYesRecord + "-ABS(" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }
                            // The last-year formula is built the same way as the current-year one,
                            // using the last-year cell of each section total.
                            strNoRecord = "" + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*lastyr" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                            if (aAccountTypeBalanceLastYearGUID[1].Length > 0)
                                {
                                strNoRecord = strNoRecord + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[1] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceLastYearGUID[2].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[2] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceLastYearGUID[3].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[3] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceLastYearGUID[4].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[4] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            // account types without subtotals, includes intangible assets (5)
                            if (aAccountTypeBalanceLastYearGUID[5].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strNoRecord = strNoRecord + ")";
                            if (aAccountTypeBalanceLastYearGUID[6].Length > 0)
                                {
                                strNoRecord = strNoRecord + "-ABS(" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }
                            // This combines the current-year and last-year formulas into one
                            // spreadsheet definition for the total line with its change column.
                            strRecord = BuildBalanceSheetExcelDifferenceFormula(strYesRecord, strNoRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", strRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[9], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        else
                            {
                            //'regular lgract==== total assets
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "5,12,7", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            //'Assets
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            // The single-column version builds the same asset formula in
                            // strDetF11[1], with lgract*ttlamt as its field, because single-column
                            // totals use the total-amount field.
                            strDetF11[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                            if (aAccountTypeBalanceGUID[1].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[1] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[2].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[2] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[3].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[3] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[4].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[4] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            // account types without subtotals, includes intangible assets (5)
                            if (aAccountTypeBalanceGUID[5].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strDetF11[1] = strDetF11[1] + ")";
                            if (aAccountTypeBalanceGUID[6].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "-ABS(" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strDetF11[1]); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        }
                    //.......total long term assets
                    else if (intActTyp == 0x6)
                        {
                        // Net Long Term Assets prints at the end of the type 6 printing pass,
                        // after this call's depreciation rows have been added to slot 6. Slot 5
                        // must already hold the long-term assets total.
                        strDetFld[1] = "Net Long Term Assets:";
                        // Net long-term assets are long-term assets less accumulated depreciation.
                        // For example, 3000 - 800 gives 2200.
                        curTtl10 = acurTtlBal[5] - acurTtlBal[6];
                        bool blnPrintedAccountNumber = true;
                        // Each column of this line gets its own fresh flag set to true, so the
                        // shared sign flags are left untouched.
                        strDetFld[2] = Format_Dollar_With_Sign(curTtl10, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber);
                        curTtl13 = acurTtlYtd[5] - acurTtlYtd[6];
                        bool blnPrintedAccountNumber1 = true;
                        strDetFld[3] = Format_Dollar_With_Sign(curTtl13, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber1);
                        bool blnPrintedAccountNumber2 = true;
                        strDetFld[4] = Format_Dollar_With_Sign(curTtl10 - curTtl13, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber2);
                        if (blnPrintCompareRpt)
                            {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "4,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[4], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            // The formula starts from the long-term asset cell and takes away the
                            // size of the depreciation cell when one was kept.
                            strYesRecord = "lgract*amount" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167;

                            if (aAccountTypeBalanceGUID[6].Length > 0)
                                {
                                strYesRecord = strYesRecord + "-ABS(" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }
                            // The last-year formula follows the same shape, using the last-year
                            // cells.
                            strNoRecord = "" + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*lastyr" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167;
                            if (aAccountTypeBalanceLastYearGUID[6].Length > 0)
                                {
                                strNoRecord = strNoRecord + "-ABS(" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }
                            strRecord = BuildBalanceSheetExcelDifferenceFormula(strYesRecord, strNoRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", strRecord); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        else
                            {
                            //'regular lgract format==Net Long Term Assets
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            strDetF11[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + ZalriRix.ReportManager.GlobalValues.CHR167;

                            if (aAccountTypeBalanceGUID[6].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "-ABS(" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                }
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[4], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strDetF11[1]); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        }
                    // calculating Total Liabilities ============================
                    else if (intActTyp == 0x8)
                        {
                        // Total Liabilities prints at the end of the type 8 printing pass and
                        // reads slot 7 as it stands at that point.
                        strDetFld[1] = "Total Liabilities:";
                        // Total liabilities are current plus long-term liabilities, taken from
                        // slots 7 and 8.
                        curTtl11 = acurTtlBal[7] + acurTtlBal[8];
                        bool blnPrintedAccountNumber = true;
                        strDetFld[2] = Format_Dollar_With_Sign(curTtl11, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber);
                        curTtl14 = acurTtlYtd[7] + acurTtlYtd[8];
                        bool blnPrintedAccountNumber1 = true;
                        strDetFld[3] = Format_Dollar_With_Sign(curTtl14, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber1);
                        bool blnPrintedAccountNumber2 = true;
                        strDetFld[4] = Format_Dollar_With_Sign(curTtl11 - curTtl14, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber2);
                        if (blnPrintCompareRpt)
                            {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "4,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[4], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            // Both liability cells are added as printed, matching curTtl11. No ABS
                            // is applied here.
                            strYesRecord = "lgract*amount" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167;

                            if (aAccountTypeBalanceGUID[8].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strNoRecord = "" + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*lastyr" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167;
                            if (aAccountTypeBalanceLastYearGUID[8].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strRecord = BuildBalanceSheetExcelDifferenceFormula(strYesRecord, strNoRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", strRecord); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        else
                            {//'Non Comparison Total Liabilities
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "5,12", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            //'Liabilities
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[5], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            strDetF11[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167;

                            if (aAccountTypeBalanceGUID[8].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strDetF11[1]); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        }
                    // calculating current profit (loss), Total Equity and total Liabilities + Equity
                    else if (intActTyp == 0x11)
                        {
                        // 0x11 is 17. This block runs at the end of the type 17 printing pass,
                        // when slots 11 through 17 hold the range totals gathered by the read
                        // loops of those calls. None of those types prints detail lines or section
                        // totals.
                        strDetFld[1] = "Current Profit (Loss):";
                        // Current profit is types 11 and 12 less types 13 through 17. For example,
                        // 5000 + 200 - 3000 - 500 - 400 - 100 - 50 gives 1150.
                        curTtl29 =
                                acurTtlBal[11] +
                                acurTtlBal[12] -
                                acurTtlBal[13] -
                                acurTtlBal[14] -
                                acurTtlBal[15] -
                                acurTtlBal[16] -
                                acurTtlBal[17];

                        curTtl32 =
                                acurTtlYtd[11] +
                                acurTtlYtd[12] -
                                acurTtlYtd[13] -
                                acurTtlYtd[14] -
                                acurTtlYtd[15] -
                                acurTtlYtd[16] -
                                acurTtlYtd[17];

                        bool blnPrintedAccountNumber = true;
                        strDetFld[2] = Format_Dollar_With_Sign(curTtl29, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber);
                        bool blnPrintedAccountNumber1 = true;
                        strDetFld[3] = Format_Dollar_With_Sign(curTtl32, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber1);
                        bool blnPrintedAccountNumber2 = true;
                        strDetFld[4] = Format_Dollar_With_Sign(curTtl29 - curTtl32, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber2);
                        // These stay empty unless the profit line's cells are captured below. The
                        // equity and grand-total formulas skip them when they are empty.
                        string guidCurrentProfitLoss = string.Empty;
                        string guidCurrentProfitLossLastYear = string.Empty;
                        if (blnPrintCompareRpt)
                            {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "7,4,5,9", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[7], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr");
                            // The two cells kept here are this-year and last-year profit. The
                            // equity and liabilities-plus-equity formulas below add them in.
                            strRecord = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(2);
                            guidCurrentProfitLoss = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strRecord, ",");
                            guidCurrentProfitLossLastYear = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strRecord, ",");
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[4], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        else
                            {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "11,3,12,5,12,7", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[11], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt"); //'paint string with detail
                            // In the single-column layout, only the current-year profit cell
                            // exists. No last-year cell is captured.
                            guidCurrentProfitLoss = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        strDetFld[1] = "Total Equity/Capital:";
                        // Equity is capital less drawing plus current profit. For example, 2000 -
                        // 300 + 1150 gives 2850.
                        curTtl22 = acurTtlBal[9] - acurTtlBal[10] + curTtl29;
                        bool blnPrintedAccountNumber3 = true;
                        strDetFld[2] = Format_Dollar_With_Sign(curTtl22, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber3);
                        // The last-year equity uses the last-year slots and the last-year profit,
                        // curTtl32, so both columns apply the same formula.
                        curTtl25 = acurTtlYtd[9] - acurTtlYtd[10] + curTtl32;
                        bool blnPrintedAccountNumber4 = true;
                        strDetFld[3] = Format_Dollar_With_Sign(curTtl25, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber4);
                        bool blnPrintedAccountNumber5 = true;
                        strDetFld[4] = Format_Dollar_With_Sign(curTtl22 - curTtl25, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber5);
                        if (blnPrintCompareRpt)
                            {
                            // The equity formula adds the capital subtotal cell, the drawing cell
                            // and the profit cell, mirroring curTtl22.
                            strYesRecord = "lgract*amount" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                            if (aAccountTypeBalanceGUID[10].Length > 0)
                                {
                                // The drawing cell holds the negated drawing total, so adding it
                                // subtracts drawing in the spreadsheet. This matches the minus in
                                // the computed value.
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (guidCurrentProfitLoss.Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidCurrentProfitLoss + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            // The last-year equity formula uses the last-year cells in the same
                            // order.
                            strNoRecord = "" + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*lastyr" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                            if (aAccountTypeBalanceLastYearGUID[10].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (guidCurrentProfitLossLastYear.Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidCurrentProfitLossLastYear + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strRecord = BuildBalanceSheetExcelDifferenceFormula(strYesRecord, strNoRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", strRecord); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[4], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        else
                            {
                            //'regular lgract=== total equity/capital
                            strDetF11[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                            if (aAccountTypeBalanceGUID[10].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (guidCurrentProfitLoss.Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidCurrentProfitLoss + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strDetF11[1]); //'paint string with detail
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        strDetFld[1] = "Total Liabilities + Equity:";
                        // Liabilities plus equity uses the same parts as the totals above. For
                        // example, 600 + 450 + 2000 - 300 + 1150 gives 3900, which equals Total
                        // Assets when the books balance.
                        CurrWid = acurTtlBal[7] + acurTtlBal[8] + acurTtlBal[9] - acurTtlBal[10] + curTtl29;
                        // This uses curTtl32, the last-year profit, so both columns add the same
                        // parts.
                        CurrLast = acurTtlYtd[7] + acurTtlYtd[8] + acurTtlYtd[9] - acurTtlYtd[10] + curTtl32;
                        if (blnPrintCompareRpt)
                            {
                            // A separate local flag is used so this grand-total line does not
                            // disturb the shared sign flags. The comparison layout passes true and
                            // the single-column layout passes false.
                            bool dummy120 = true;
                            strDetFld[2] = Format_Dollar_With_Sign(CurrWid, ZalriRix.ReportManager.GlobalValues.RptCk3, ref dummy120);
                            }
                        else
                            {
                            bool dummy121 = false;
                            strDetFld[2] = Format_Dollar_With_Sign(CurrWid, ZalriRix.ReportManager.GlobalValues.RptCk3, ref dummy121);
                            }
                        // The last-year and change columns get fresh flags set to true in both
                        // layouts.
                        bool blnPrintedAccountNumber6 = true;
                        strDetFld[3] = Format_Dollar_With_Sign(CurrLast, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber6);
                        bool blnPrintedAccountNumber7 = true;
                        strDetFld[4] = Format_Dollar_With_Sign(CurrWid - CurrLast, ZalriRix.ReportManager.GlobalValues.RptCk3, ref blnPrintedAccountNumber7);
                        if (blnPrintCompareRpt)
                            {
                            // The liabilities-plus-equity formula groups the current liabilities,
                            // long-term liabilities and capital cells in parentheses, then adds
                            // the drawing and profit cells after them.
                            strYesRecord = "lgract*amount" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                            if (aAccountTypeBalanceGUID[7].Length > 0)
                                {
                                strYesRecord = strYesRecord + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[8].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[9].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strYesRecord = strYesRecord + ")";
                            // Drawing and profit are added outside the parentheses. The drawing
                            // cell already carries a negative sign from its display.
                            if (aAccountTypeBalanceGUID[10].Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (guidCurrentProfitLoss.Length > 0)
                                {
                                strYesRecord = strYesRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidCurrentProfitLoss + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strNoRecord = "" + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*lastyr" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                            if (aAccountTypeBalanceLastYearGUID[7].Length > 0)
                                {
                                strNoRecord = strNoRecord + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceLastYearGUID[8].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceLastYearGUID[9].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strNoRecord = strNoRecord + ")";
                            if (aAccountTypeBalanceLastYearGUID[10].Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceLastYearGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (guidCurrentProfitLossLastYear.Length > 0)
                                {
                                strNoRecord = strNoRecord + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidCurrentProfitLossLastYear + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strRecord = BuildBalanceSheetExcelDifferenceFormula(strYesRecord, strNoRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*amount,lgract*lastyr,lgract*change", astrRptLns[5], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount,lgract*lastyr,lgract*change", strRecord);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[9], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        else
                            {
                            // The single-column formula follows the same grouping, with
                            // lgract*ttlamt as its field and only the current-year profit cell.
                            strDetF11[1] = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
                            if (aAccountTypeBalanceGUID[7].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[8].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (aAccountTypeBalanceGUID[9].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            strDetF11[1] = strDetF11[1] + ")";
                            if (aAccountTypeBalanceGUID[10].Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            if (guidCurrentProfitLoss.Length > 0)
                                {
                                strDetF11[1] = strDetF11[1] + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + guidCurrentProfitLoss + ZalriRix.ReportManager.GlobalValues.CHR167;
                                }
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", strDetF11[1]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], str44, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                            }
                        }
                    else if (intActTyp < 11 || intActTyp > 16)
                        {
                        // blank line at the end of each section summary
                        if (blnPrintCompareRpt)
                            {
                            // && binds tighter than ||, so the blank line follows the same
                            // show-or-hide decision as the section total line.
                            if (System.Math.Abs(acurTtlBal[intActTyp]) != 0 || System.Math.Abs(acurTtlYtd[intActTyp]) != 0 || ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && accountTypeHasActiveAccount[intActTyp])
                                {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[2], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                }
                            }
                        else
                            {
                            // The single-column blank line applies the same show rule to this
                            // year's total only.
                            if (System.Math.Abs(acurTtlBal[intActTyp]) != 0 || ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && accountTypeHasActiveAccount[intActTyp])
                                {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], strDetFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                                }
                            }
                        }
                    }
                }
            // Reaching the end means no cancel was seen, whether or not anything printed. A
            // drawing section with no accounts also returns true.
            return true;
            }
        }
    }
