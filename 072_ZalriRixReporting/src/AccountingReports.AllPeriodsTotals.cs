/*
 * Prints the total rows of an income statement that shows all periods at once: twelve period
 * columns plus an annual column. The total is printed for one account type, and then, depending on
 * that type, derived rows such as gross profit, income from operations and net income. Each
 * printed row carries a formula string. The formula tags every amount column with a marker and
 * lists the GUIDs of the balance rows the amount comes from. aAccountTypeBalanceGUID is shared
 * across calls: each call records the GUIDs of its own total row, and later calls read the rows of
 * other types. So the types feeding a derived row must be printed before the type that prints it.
 * Printed_Dynamic_Header starts a new page with a custom header when Rpt_Test_Lines reports one is
 * needed.
 */
namespace ZalriRix.Reporting
{
    using System;
    using System.Windows.Forms;
    using ZalriRix.DrillDown;
    using ZalriRix.DateUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    public partial class AccountingReports
    {
        /// <summary>
        /// Balances are read from acurTtlBal[type, period] for periods 1 to 13, where 13 is the
        /// annual column. The GUIDs of printed totals are written back into
        /// aAccountTypeBalanceGUID, and strDtlTxt and lngTxtHgt are advanced by each Rpt_Usg_Str
        /// call. The derived cases read rows 11 to 17 of both arrays, so those bounds must exist.
        /// </summary>
        private static void Print_Income_Statement_Totals_AllPeriods(int intActTyp, decimal[,] acurTtlBal, string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt, int intSkip0Accounts, string[] astrLgrType, string[,] aAccountTypeBalanceGUID, string[] startTotalGUID, string[] endTotalGUID)
        {
            // These hold one period's derived value at a time. Each is recomputed per period and
            // is not summed across periods.
            decimal totalIndirectExpense = 0, periodTotal = 0, grossProfit = 0, netIncomeBeforeTax = 0, incomeFromOperations = 0;
            // Slot 1 is the row label and slots 2 to 14 are periods 1 to 13. Slot 0 is never
            // filled.
            string[] incomestatement = new string[15];
            incomestatement[1] = "Total " + astrLgrType[1] + ":";
            string formula = string.Empty;
            //prd 1-12, plus annual sum
            for (int prd = 1; prd < 14; prd++)
            {
                // With skipping on (intSkip0Accounts nonzero), a balance such as 0.004 is treated
                // as zero. Its slot stays null and nothing is added to the formula for that
                // period.
                if (Math.Abs(acurTtlBal[intActTyp, prd]) >= 0.005M || intSkip0Accounts == 0)
                {
                    decimal tempbalance = 0;
                    // Amounts are rounded to whole units before display, and the derived rows
                    // below also round each term before combining.
                    tempbalance = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[intActTyp, prd], 0);
                    // For example, 1234567 shows as "1,234,567" and -451 as "-451". Zero shows as
                    // "0" because of the trailing 0 in the pattern.
                    incomestatement[prd + 1] = tempbalance.ToString("###,###,##0");
                    string strrange = string.Empty;
                    // A range is added only when both ends are known. Otherwise the column marker
                    // is still appended, but with no formula after it.
                    if (startTotalGUID[prd].Length > 0 && endTotalGUID[prd].Length > 0)
                    {
                        // This builds SUM(<CHR167>start<CHR167>..<CHR167>end<CHR167>), a range
                        // over the rows between the first and last GUIDs of this type's detail
                        // lines for the period.
                        strrange = "SUM(" + GlobalValues.CHR167 + startTotalGUID[prd] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + endTotalGUID[prd] + GlobalValues.CHR167 + ")";
                    }
                    // The column marker must come before its expression, because each marker
                    // introduces the formula for the next column.
                    formula += IncomeStatementAllPeriodAddToFormula(prd);
                    formula += strrange;
                }
            }
            // The list "3,4" names the templates printed next, in the order they are printed. The
            // same pattern is followed by the later Rpt_Wid_Orp calls.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
            // The field list names the label column and then the 13 amount columns. This is the
            // same order in which incomestatement[1] to [14] are filled.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", formula);
            // This fetches the GUIDs assigned to the row just printed, as one comma-separated
            // string.
            string actTypeGUID = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(13);
            string[] bizschedulegjournalGUIDS = actTypeGUID.Split(new char[] { char.Parse(",") });
            // The GUIDs are recorded only when the split yields exactly 14 parts. Otherwise this
            // type's slots keep whatever they held before, and the derived formulas below leave
            // them out.
            if (bizschedulegjournalGUIDS.Length == 14)
            {
                for (int prd = 1; prd < 14; prd++)
                {
                    if (Math.Abs(acurTtlBal[intActTyp, prd]) >= 0.005M || intSkip0Accounts == 0)
                    {
                        // Part prd-1 goes to period prd, so parts 0 to 12 cover periods 1 to 13.
                        // The same skip test as above applies, so only printed columns get a GUID.
                        aAccountTypeBalanceGUID[intActTyp, prd] = bizschedulegjournalGUIDS[prd - 1];
                    }
                }
            }

            // Any type not listed here prints only the total row above. The derived cases replace
            // the label and all 13 amounts of incomestatement, ignoring the skip flag.
            switch (intActTyp)
            {
                case 11: //Op Act Inc
                case 13: //Dir Buz Exp
                case 15:
                    if (Math.Abs(acurTtlBal[intActTyp, 13]) >= 0.005M || intSkip0Accounts == 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }
                    break;

                case 12:
                    incomestatement[1] = "Net Income Before Tax:";
                    string strformula2 = string.Empty;
                    for (int prd = 1; prd < 14; prd++)
                    {
                        // Net income before tax is type 12 plus type 11, minus types 13, 14, 15
                        // and 16. For example, 1000.4, 50.6, 300, 0, 200 and 100.2 round to 1000,
                        // 51, 300, 0, 200 and 100, which gives 451.
                        netIncomeBeforeTax = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[12, prd], 0) + ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0);
                        incomestatement[prd + 1] = netIncomeBeforeTax.ToString("###,###,##0");
                        strformula2 += IncomeStatementAllPeriodAddToFormula(prd);
                        // Each slot is read with .Length, so every entry in rows 11 to 17 must be
                        // a non-null string, empty when unknown. The formula mirrors the
                        // arithmetic above, with a "+" or "-" before each GUID after the first.
                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        {
                            strformula2 += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[12, prd].Length > 0)
                        {
                            strformula2 += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        {
                            strformula2 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        {
                            strformula2 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                        {
                            strformula2 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                        {
                            strformula2 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167;
                        }
                    }
                    // The same field list is used as for the total row, but with this row's own
                    // formula.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strformula2);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 14: //dir buz cost
                    incomestatement[1] = "Total Direct & Equip/Shop Expense:";
                    string strformula4 = string.Empty;
                    for (int prd = 1; prd < 14; prd++)
                    {
                        // Direct plus equipment/shop expense is type 13 plus type 14. For example,
                        // 300.4 and 120.6 round to 300 and 121, which gives 421.
                        periodTotal = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) + ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0);
                        incomestatement[prd + 1] = periodTotal.ToString("###,###,##0");
                        strformula4 += IncomeStatementAllPeriodAddToFormula(prd);
                        // Unlike the other derived rows, both GUIDs are appended here without a
                        // length check.
                        strformula4 += GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167;
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("6,4,3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strformula4);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    // Only the label and amounts are replaced before the next row. The slots are
                    // reused from the previous row.
                    incomestatement[1] = "Gross Profit:";
                    string strformula5 = string.Empty;
                    for (int prd = 1; prd < 14; prd++)
                    {
                        // Gross profit is type 11 minus types 13 and 14. For example, 1000, 300
                        // and 121 give 579.
                        grossProfit = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0);
                        incomestatement[prd + 1] = grossProfit.ToString("###,###,##0");
                        strformula5 += IncomeStatementAllPeriodAddToFormula(prd);
                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        {
                            strformula5 += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        {
                            strformula5 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        {
                            strformula5 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167;
                        }
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strformula5);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 16:
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    incomestatement[1] = "Total Indirect Expense:";
                    string strformula6 = string.Empty;
                    for (int prd = 1; prd < 14; prd++)
                    {
                        // Total indirect expense is type 15 plus type 16. For example, 200 and 100
                        // give 300.
                        totalIndirectExpense = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) + ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0);
                        incomestatement[prd + 1] = totalIndirectExpense.ToString("###,###,##0");
                        strformula6 += IncomeStatementAllPeriodAddToFormula(prd);
                        if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                        {
                            strformula6 += GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                        {
                            strformula6 += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167;
                        }
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strformula6);
                    incomestatement[1] = "Income from Operations:";
                    string strformula7 = string.Empty;
                    for (int prd = 1; prd < 14; prd++)
                    {
                        // Income from operations is type 11 minus types 13 and 14, minus the sum
                        // of 15 and 16. For example, 1000 - 300 - 121 - (200 + 100) gives 279.
                        incomeFromOperations = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0) - (ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) + ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0));
                        incomestatement[prd + 1] = incomeFromOperations.ToString("###,###,##0");
                        strformula7 += IncomeStatementAllPeriodAddToFormula(prd);
                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        {
                            strformula7 += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        {
                            strformula7 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        {
                            strformula7 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167;
                        }
                        // This tests whether any period of the indirect formula contained a GUID.
                        // If so, a grouped "-( ... )" term is appended for every period, even one
                        // whose own 15 and 16 GUIDs are empty.
                        if (strformula6.IndexOf(GlobalValues.CHR167) > -1)
                        {
                            string intbusschedule_totalindexp = string.Empty;
                            if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                            {
                                intbusschedule_totalindexp += GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167;
                            }
                            if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                            {
                                intbusschedule_totalindexp += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167;
                            }
                            strformula7 += "-(" + intbusschedule_totalindexp + ")";
                        }
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strformula7);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 17: //net income
                    incomestatement[1] = "Net Income:";
                    string strformula8 = string.Empty;
                    for (int prd = 1; prd < 14; prd++)
                    {
                        // Net income is types 11 and 12, minus types 13 to 17. For example, 1000 +
                        // 51 - 300 - 0 - 200 - 100 - 90 gives 361.
                        periodTotal = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[11, prd], 0) + ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[12, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[13, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[14, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[15, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[16, prd], 0) - ZalriRix.NumberUtilities.MBNumber.Rnd_Num(acurTtlBal[17, prd], 0);
                        incomestatement[prd + 1] = periodTotal.ToString("###,###,##0");
                        strformula8 += IncomeStatementAllPeriodAddToFormula(prd);
                        // Types 11 to 16 are grouped in parentheses, and type 17 is then
                        // subtracted outside the group.
                        strformula8 += "(";
                        if (aAccountTypeBalanceGUID[11, prd].Length > 0)
                        {
                            strformula8 += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[12, prd].Length > 0)
                        {
                            strformula8 += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13, prd].Length > 0)
                        {
                            strformula8 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14, prd].Length > 0)
                        {
                            strformula8 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[15, prd].Length > 0)
                        {
                            strformula8 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15, prd] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[16, prd].Length > 0)
                        {
                            strformula8 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16, prd] + GlobalValues.CHR167;
                        }

                        strformula8 += ")";
                        if (aAccountTypeBalanceGUID[17, prd].Length > 0)
                        {
                            strformula8 += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[17, prd] + GlobalValues.CHR167;
                        }
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("5,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[5], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", astrRptLns[4], incomestatement, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl", strformula8);
                    break;
            }
        }

        /// <summary>
        /// Maps a period number to its amount-column marker: CHR177, then the column name, then
        /// CHR164. Period 1 maps to the column named ttlamt and period 13 to amtttl, matching the
        /// field list used when printing. Any other value gives an empty string, so nothing is
        /// tagged.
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

        private static bool Printed_Dynamic_Header(string strLinNum, string[] strRptLns, ref int lngTxtHgt, ref string strDtlTxt, ref string strRptHdr, string[] astrDynamicHeader)
        {
            bool setResult = false;
            if (ZalriRix.ReportManager.ReportUtilities.Rpt_Test_Lines(strLinNum, strRptLns, lngTxtHgt) == true)
            {
                ZalriRix.ReportManager.ReportUtilities.Rpt_New_Pge(ref strDtlTxt, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                // The height is reset before the header prints, so the header lines are counted
                // from the top of the new page.
                lngTxtHgt = 0;
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*pgehdr", strRptLns[1], astrDynamicHeader, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", strRptLns[2], astrDynamicHeader, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                setResult = true;
            }
            return setResult;
        }
    }
}
