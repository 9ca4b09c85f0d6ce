/*
 * Prints the subtotal rows of a thirteen-column income statement, one account type per call, and
 * the derived rows (net income before tax, gross profit, operating income, net income) that
 * combine several types. For each row, a 15-slot field array is filled with a label and per-period
 * amounts, and a formula string is built in which each column marker is followed by an expression
 * over GUIDs of cells already printed. Both are handed to ReportUtilities, which writes them into
 * the shared detail text and text height. After a subtotal prints, its cell GUIDs are stored in
 * aAccountTypeBalanceGUID so that later calls for other types can reference them. A separate
 * helper starts a new page with a repeated header when the next lines do not fit.
 */
using NorveTor.SQL;
using ZalriRix.ReportManager;
using System;


namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {

        #region backupaccountingreports

        /// <summary>
        /// Prints the total row for account type intActTyp and, for types 12, 14, 16 and 17, one or
        /// two further combined rows. acurTtlBal is indexed by type and period 1 to 13. strDtlTxt,
        /// lngTxtHgt and strRptHdr are threaded by ref through every print call, so the output
        /// order here is the order on the page.
        /// </summary>
        private static void Print_Income_Statement_Totals_AllPeriods(Connection connection, int intActTyp, System.Decimal[,] acurTtlBal, System.Boolean[] accountTypeHasActiveAccount, System.String[] astrRptLns, System.String strRptHdr, ref System.String strDtlTxt, ref System.Int32 lngTxtHgt, System.Int32 intSkip0Accounts, System.String[] astrLgrType, System.String[,] aAccountTypeBalanceGUID, System.String[] startTotalGUID, System.String[] endTotalGUID)
        {
            // Slot 1 holds the row label and slots 2 to 14 hold periods 1 to 13 (index prd + 1);
            // slot 0 is never assigned, and a period that fails the print test stays null.
            System.String[] astrRptTtlFld = new System.String[15];
            System.String[] strGUIDs;
            System.String strParam = System.String.Empty, strGUID = System.String.Empty;
            System.Decimal curTtlAmt, curTtlAmt2,
                       curTtlAmt3, curTtlAmt4, curDol_Amt,
                       curTtlAmt5;


            astrRptTtlFld[1] = "Total " + astrLgrType[1] + ":";
            // Every printed amount is divided by this value, which is 1000 when RptCk3 is 1 and 1
            // otherwise.
            int millionconsolidation = 1;
            if (GlobalValues.RptCk3 == 1) { millionconsolidation = 1000; }
            for (int prd = 1; prd < (13+1); prd++)
            {
                // A period prints when its scaled balance is at least .0005 in magnitude, or when
                // zero rows are wanted (intSkip0Accounts is 0) and the type has an active account.
                // With a divisor of 1000, a balance of 0.4 scales to 0.0004 and is skipped, while
                // a balance of 1 scales to .001 and is kept.
                if (System.Math.Abs(acurTtlBal[intActTyp, prd] / millionconsolidation) >= (decimal).0005 || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp] == true))
                {
                    // The balance is divided first and then rounded, unlike the derived rows
                    // below, which round each balance before combining and dividing.
                    decimal ttlAmt0 = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[intActTyp, prd] / millionconsolidation, 0);
                    astrRptTtlFld[prd + 1] = ttlAmt0.ToString("###,###,##0");
                    string startEndFormula = string.Empty;
                    // The SUM range is added only when both the start and end GUIDs for the period
                    // are non-empty; otherwise the column marker is written with no expression
                    // after it.
                    if (startTotalGUID[prd].Length > 0 && endTotalGUID[prd].Length > 0)
                    {
                        startEndFormula = "SUM(" + GlobalValues.CHR167 + startTotalGUID[prd] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + endTotalGUID[prd] + GlobalValues.CHR167 + ")";
                    }

                    // The column marker must come before its expression, because it names the
                    // column that the following text applies to.
                    strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);
                    strParam = strParam + startEndFormula;


                }
            }

            ReportUtilities.Rpt_Wid_Orp(connection, "3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
            ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
            // The second field list names the same thirteen amount columns that
            // IncomeStatementAllPeriodAddToFormula writes as markers in strParam.
            ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);

            // The GUIDs of the row just printed are read right after it. Only a split into exactly
            // 14 pieces is accepted, with pieces 0 to 12 mapped to periods 1 to 13. On any other
            // count, the array keeps whatever it held before.
            strGUID = ReportUtilities.GetLastReportGUIDs(13);
            strGUIDs = strGUID.Split(char.Parse(","));

            if (strGUIDs.Length == (13+1))
            {
                for (int prd = 1; prd < (13+1); prd++)
                {
                    // The same test as the first loop, so a GUID is stored only for periods that
                    // received an amount.
                    if (System.Math.Abs(acurTtlBal[intActTyp, prd] / millionconsolidation) >= (decimal).0005 || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp] == true))
                    {

                        // Later calls for types 12, 14, 16 and 17 read these entries to reference
                        // this type's cells in their formulas.
                        aAccountTypeBalanceGUID[intActTyp, prd] = strGUIDs[prd - 1];
                    }
                }
            }

            switch (intActTyp)
            {
                case 11:
                case 13:
                case 15:
                    if (System.Math.Abs(acurTtlBal[intActTyp, 13] / millionconsolidation) >= (decimal).0005 || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp] == true))
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }
                    break;
                case 12:
                    // The label is overwritten and strParam is cleared so that this row's formula
                    // does not carry over the subtotal's SUM expressions.
                    astrRptTtlFld[1] = "Net Income Before Tax:";
                    strParam = System.String.Empty;

                    for (int prd = 1; prd < (13+1); prd++)
                    {
                        // Each balance is rounded to whole units first and then combined as 12 +
                        // 11 − 13 − 14 − 15 − 16. For example, 20,000 + 500,000 − 300,000 − 50,000
                        // − 40,000 − 10,000 = 120,000, which prints as "120,000", or as "120" with
                        // the divisor of 1000.
                        curDol_Amt = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[12, prd], 0) + NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0);
                        // The formatting pattern shows no decimals, so a fraction left after
                        // dividing by 1000 is rounded by ToString.
                        astrRptTtlFld[prd + 1] = (curDol_Amt / millionconsolidation).ToString("###,###,##0");

                        strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);

                        // The first term gets no sign and the others get + or −. The entries come
                        // from earlier calls for those types, and a type with no stored GUID is
                        // simply absent from the formula.
                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        { strParam = strParam + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[12, prd].Length > 0)
                        { strParam = strParam + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167; }

                    }

                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    break;

                case 14:
                    // Type 14 adds two rows: direct plus equipment/shop expense (types 13 and 14),
                    // then gross profit.
                    astrRptTtlFld[1] = "Total Direct & Equip/Shop Expense:";
                    strParam = System.String.Empty;

                    for (int prd = 1; prd < (13+1); prd++)
                    {
                        // For example, 300,000 + 50,000 gives 350,000.
                        curTtlAmt = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) + NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0); ;
                        astrRptTtlFld[prd + 1] = (curTtlAmt / millionconsolidation).ToString("###,###,##0");

                        strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);

                        // Each GUID is added only when its entry is non-empty, so a missing entry
                        // drops that term.
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        { strParam = strParam + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        { strParam = strParam + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167; }
                    }

                    // The four line indexes passed here match the four prints that follow (6, 4, 3
                    // and then the later 4).
                    ReportUtilities.Rpt_Wid_Orp(connection, "6,4,3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    // The label and formula are reset before the second row; the field slots are
                    // simply overwritten period by period.
                    astrRptTtlFld[1] = "Gross Profit:";
                    strParam = System.String.Empty;

                    for (int prd = 1; prd < (13+1); prd++)
                    {
                        // Revenue minus both direct expense types: 500,000 − 300,000 − 50,000 =
                        // 150,000.
                        curTtlAmt2 = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0);
                        astrRptTtlFld[prd + 1] = (curTtlAmt2 / millionconsolidation).ToString("###,###,##0");

                        strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);

                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        { strParam = strParam + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167; }

                    }

                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    break;

                case 16:
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    // Type 16 adds two rows: total indirect expense (types 15 and 16), then income
                    // from operations.
                    astrRptTtlFld[1] = "Total Indirect Expense:";
                    strParam = System.String.Empty;

                    for (int prd = 1; prd < (13+1); prd++)
                    {
                        // For example, 40,000 + 10,000 gives 50,000.
                        curTtlAmt3 = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) + NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0);
                        astrRptTtlFld[prd + 1] = (curTtlAmt3 / millionconsolidation).ToString("###,###,##0");

                        strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);

                        if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                        { strParam = strParam + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                        { strParam = strParam + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167; }

                    }

                    ReportUtilities.Rpt_Wid_Orp(connection, "4,3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);

                    astrRptTtlFld[1] = "Income from Operations:";
                    // The indirect formula is kept before strParam is cleared, because the next
                    // loop uses it to decide whether to subtract the indirect terms.
                    string strIndirectParam = strParam;
                    strParam = System.String.Empty;

                    for (int prd = 1; prd < (13+1); prd++)
                    {
                        // Gross profit minus indirect expense: 500,000 − 300,000 − 50,000 −
                        // (40,000 + 10,000) = 100,000.
                        curTtlAmt4 = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0) - (NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) + NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0));
                        astrRptTtlFld[prd + 1] = (curTtlAmt4 / millionconsolidation).ToString("###,###,##0");

                        strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);

                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        { strParam = strParam + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167; }
                        // The test runs against the whole indirect formula across all periods. If
                        // any GUID was written there, every period gets the grouped subtraction,
                        // even when its own type 15 and 16 entries are empty.
                        if (strIndirectParam.IndexOf(GlobalValues.CHR167) > -1)
                        {
                            string strParam2 = System.String.Empty;
                            if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                            { strParam2 = strParam2 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167; }
                            if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                            { strParam2 = strParam2 + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167; }

                            // The indirect terms are wrapped in parentheses so that the leading
                            // minus applies to their sum, matching the arithmetic above.
                            strParam = strParam + "-(" + strParam2 + ")";
                        }

                    }

                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    break;

                case 17:
                    // Net income subtracts type 17 from the pre-tax figure: 120,000 − 20,000 (type
                    // 17) = 100,000.
                    astrRptTtlFld[1] = "Net Income:";
                    strParam = System.String.Empty;

                    for (int prd = 1; prd < (13+1); prd++)
                    {
                        curTtlAmt5 = NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) + NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[12, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0) - NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[17, prd], 0);
                        astrRptTtlFld[prd + 1] = (curTtlAmt5 / millionconsolidation).ToString("###,###,##0");

                        strParam = strParam + IncomeStatementAllPeriodAddToFormula(prd);
                        // The parentheses group the pre-tax terms, and the type 17 term is
                        // appended outside them.
                        strParam = strParam + "(";
                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        { strParam = strParam + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[12, prd].Length > 0)
                        { strParam = strParam + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167; }
                        if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167; }
                        strParam = strParam + ")";
                        if (aAccountTypeBalanceGUID[17, prd].Length > 0)
                        { strParam = strParam + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[17, prd] + GlobalValues.CHR167; }
                    }

                    ReportUtilities.Rpt_Wid_Orp(connection, "5,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[5], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], astrRptTtlFld, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strParam);
                    break;
            }
        }

        /// <summary>
        /// Returns the column marker for a period: the column name wrapped between the CHR177 and
        /// CHR164 delimiters. Period 1 maps to ttlamt, periods 2 to 12 map to amtprN or amtpN, and
        /// period 13 maps to amtttl. Any other value returns an empty string, so no marker is
        /// written.
        /// </summary>
        private static string IncomeStatementAllPeriodAddToFormula(int prd)
        {
            string result = string.Empty;
            switch (prd)
            {
                case 1:
                    result = GlobalValues.CHR177 + "lgract*ttlamt" + GlobalValues.CHR164;
                    break;
                case 2:
                    result = GlobalValues.CHR177 + "lgract*amtpr2" + GlobalValues.CHR164;
                    break;
                case 3:
                    result = GlobalValues.CHR177 + "lgract*amtpr3" + GlobalValues.CHR164;
                    break;
                case 4:
                    result = GlobalValues.CHR177 + "lgract*amtpr4" + GlobalValues.CHR164;
                    break;
                case 5:
                    result = GlobalValues.CHR177 + "lgract*amtpr5" + GlobalValues.CHR164;
                    break;
                case 6:
                    result = GlobalValues.CHR177 + "lgract*amtpr6" + GlobalValues.CHR164;
                    break;
                case 7:
                    result = GlobalValues.CHR177 + "lgract*amtpr7" + GlobalValues.CHR164;
                    break;
                case 8:
                    result = GlobalValues.CHR177 + "lgract*amtpr8" + GlobalValues.CHR164;
                    break;
                case 9:
                    result = GlobalValues.CHR177 + "lgract*amtpr9" + GlobalValues.CHR164;
                    break;
                case 10:
                    result = GlobalValues.CHR177 + "lgract*amtp10" + GlobalValues.CHR164;
                    break;
                case 11:
                    result = GlobalValues.CHR177 + "lgract*amtp11" + GlobalValues.CHR164;
                    break;
                case 12:
                    result = GlobalValues.CHR177 + "lgract*amtp12" + GlobalValues.CHR164;
                    break;
                case 13:
                    result = GlobalValues.CHR177 + "lgract*amtttl" + GlobalValues.CHR164;
                    break;

            }

            return result;
        }

        #endregion backupaccountingreports

        /// <summary>
        /// Checks whether the lines named by strLinNum still fit at the current text height. If
        /// they do not, it starts a new page and reprints the two dynamic header lines, and it
        /// returns true only in that case so the caller can tell the header was repeated.
        /// </summary>
        private static bool Printed_Dynamic_Header(Connection connection, System.String strLinNum, System.String[] strRptLns, ref System.Int32 lngTxtHgt,
         ref System.String strDtlTxt, ref System.String strRptHdr, System.String[] astrDynamicHeader)
        {
            bool headerPrinted = false;
            if (ReportUtilities.Rpt_Test_Lines(strLinNum, strRptLns, lngTxtHgt))
            {
                // Rpt_New_Pge takes GlobalValues.DspPgn by ref, so this shared page state can
                // change on every page break.
                ReportUtilities.Rpt_New_Pge(connection, ref strDtlTxt, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                // The height is reset before the header lines are printed, so that their height,
                // added through the ref parameter, is counted from the top of the new page.
                lngTxtHgt = 0;

                ReportUtilities.Rpt_Usg_Str(connection, "lgract*pgehdr", strRptLns[1], astrDynamicHeader, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, "", strRptLns[2], astrDynamicHeader, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                headerPrinted = true;
            }

            return headerPrinted;
        }


    }
}
