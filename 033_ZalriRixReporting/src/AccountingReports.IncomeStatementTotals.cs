/*
 * Prints the total line and the derived subtotal lines of an income statement for account types 11
 * through 17. Print_Income_Statement_Totals first prints a type's own total, with a SUM formula
 * over a range of report GUIDs, when that total is shown, and stores the printed line's GUID in
 * aAccountTypeBalanceGUID. Depending on the type, it then prints derived lines such as gross
 * profit, income from operations or net income. Each derived line carries both a computed amount
 * and a formula that adds and subtracts the stored GUIDs. The GUID array is shared across calls,
 * so a derived formula can only reference totals printed by earlier calls, and the caller's call
 * order decides which terms appear.
 */
using System;
using NorveTor.SQL;
using NorveTor.BusinessObjects;
using NorveTor.BusinessLogic;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Forwards to the overload of the same name that takes one more trailing string, supplying
        /// an empty string for it. The ref arguments for report text, height and operating income
        /// GUIDs are passed through, so the caller sees that overload's updates.
        /// </summary>
        private static void Print_Comparitive_Income_Statement_Totals(Connection connection, decimal[] acurTtlBal, decimal[] acurTtlYtd, bool[] accountTypeHasActiveAccount, int intActTyp, int intSkip0Accounts, string[] astrLgrTyp, bool blnShowDecimal, decimal curPrd, decimal curYtd, string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt, string[] aAccountTypeBalanceGUID, string[] aAccountTypeBalanceComparisonGUID, ref string operatingIncomeGUID, ref string operatingIncomeComaparisonGUID)
        {
            string voidDataBoundValue = string.Empty;
            Print_Comparitive_Income_Statement_Totals(connection, acurTtlBal, acurTtlYtd, accountTypeHasActiveAccount, intActTyp, GlobalValues.RptCk1, astrLgrTyp, blnShowDecimal, curPrd, curYtd, astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt, aAccountTypeBalanceGUID, aAccountTypeBalanceComparisonGUID, ref operatingIncomeGUID, ref operatingIncomeComaparisonGUID, voidDataBoundValue);
        }

        /// <summary>
        /// Handles one account type per call. acurTtlBal, accountTypeHasActiveAccount and
        /// aAccountTypeBalanceGUID must be indexable up to 17, because the cases read indexes 11
        /// through 17. GUID entries must be non-null strings, since their Length is read, and an
        /// empty entry means that type's total was not printed. The two sign flags are ref so that
        /// their state carries over from call to call.
        /// </summary>
        private static void Print_Income_Statement_Totals(Connection connection, int intActTyp, decimal[] acurTtlBal, bool[] accountTypeHasActiveAccount, string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt, ref bool blnPrintedSignFirstCol, ref bool blnPrintedSignSecondCol, int intSkip0Accounts, int intRoundChkVal, string[] astrLgrType, string startTotalGUID, string endTotalGUID, string[] aAccountTypeBalanceGUID)
        {
            // Only the amount belonging to the current case is computed; the others stay at zero
            // and are not read.
            decimal nonOpExp;
            decimal indirectExp;
            decimal dirEquExp;
            decimal curIncDefTax;
            decimal grossProfit;
            decimal curIncFrmOps;

            nonOpExp = 0;
            indirectExp = 0;
            dirEquExp = 0;
            curIncDefTax = 0;
            grossProfit = 0;
            curIncFrmOps = 0;

            // Slot 0 is unused. Slot 1 holds the label and slot 2 the formatted amount, and these
            // go with the field list "lgract*ttlnme,lgract*ttlamt" passed to Rpt_Usg_Str.
            string[] astrDtlUsg = new string[3];
            astrDtlUsg[1] = "Total " + astrLgrType[1] + ":";

            string formula;
            // A balance whose absolute value is below 0.0005 counts as zero, so 0.0004 is skipped
            // while 0.0005 prints. A zero balance still prints when intSkip0Accounts is 0 and the
            // type has an active account. Cases 11, 12, 13, 15 and 17 repeat this test so their
            // separator lines follow whether the total was printed.
            if (Math.Abs(acurTtlBal[intActTyp]) >= 0.0005M || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp]))
            {
                // Builds a range sum from startTotalGUID to endTotalGUID, with each GUID wrapped
                // in GlobalValues.CHR167 delimiters, in the form SUM(<d>start<d>..<d>end<d>).
                formula = "SUM(" + GlobalValues.CHR167 + startTotalGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + endTotalGUID + GlobalValues.CHR167 + ")";
                // Types 13 to 16 print their total on line layout 9 and use the first-column sign
                // flag. All other types use layout 12 and the second-column flag.
                if (intActTyp >= 13 && intActTyp <= 16)
                {
                    astrDtlUsg[2] = Format_Dollar_With_Sign(acurTtlBal[intActTyp], intRoundChkVal, ref blnPrintedSignFirstCol);
                    // Rpt_Wid_Orp is given the indexes of the lines about to be printed, here 3
                    // then 9, before they are printed. Every later call passes the list matching
                    // the prints that follow it.
                    ReportUtilities.Rpt_Wid_Orp(connection, "3,9", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[9], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formula);
                }
                else
                {
                    astrDtlUsg[2] = Format_Dollar_With_Sign(acurTtlBal[intActTyp], intRoundChkVal, ref blnPrintedSignSecondCol);
                    ReportUtilities.Rpt_Wid_Orp(connection, "3,12", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formula);
                }
                // Stores the GUID so later derived formulas can reference this type's total. When
                // the total is skipped, the slot is left as it was.
                aAccountTypeBalanceGUID[intActTyp] = ReportUtilities.GetLastReportGUID();
            }

            // Print totals/formulas
            string formulaOperand;
            // Values of intActTyp outside 11 to 17 match no case and print only their own total
            // above.
            switch (intActTyp)
            {
                case 11:
                case 13:
                case 15:
                    if (Math.Abs(acurTtlBal[intActTyp]) >= 0.0005M || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp]))
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 12:
                    if (Math.Abs(acurTtlBal[12]) >= 0.0005M || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp]))
                    {
                        ReportUtilities.Rpt_Wid_Orp(connection, "7,10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Wid_Orp(connection, "10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    }

                    // Print Net Income Before Tax
                    astrDtlUsg[1] = "Net Income Before Tax:";
                    // Worked example: with 11=1000, 12=50, 13=300, 14=200, 15=100 and 16=50, the
                    // result is 1000+50-300-200-100-50 = 400.
                    curIncDefTax = acurTtlBal[12] + acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16];
                    astrDtlUsg[2] = Format_Dollar_With_Sign(curIncDefTax, intRoundChkVal, ref blnPrintedSignSecondCol);
                    // The operand has the target field name, then the GlobalValues.CHR164
                    // separator, then an expression of delimited GUID references joined by + or -.
                    // If slot 11 is empty, the expression begins with the operator of the next
                    // term present.
                    formulaOperand = "lgract*ttlamt" + GlobalValues.CHR164;
                    // A term is appended only when its slot holds a GUID, which is when an earlier
                    // call printed that type's total.
                    if (aAccountTypeBalanceGUID[11].Length > 0)
                    {
                        formulaOperand += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[12].Length > 0)
                    {
                        formulaOperand += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[13].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[14].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[15].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[16].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formulaOperand);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 14:
                    // Print Total Direct & Equip/Shop Expense
                    astrDtlUsg[1] = "Total Direct & Equip/Shop Expense:";
                    // Worked example: 300 + 200 = 500 for the combined direct and equipment/shop
                    // expense.
                    dirEquExp = acurTtlBal[13] + acurTtlBal[14];
                    astrDtlUsg[2] = Format_Dollar_With_Sign(dirEquExp, intRoundChkVal, ref blnPrintedSignSecondCol);
                    ReportUtilities.Rpt_Wid_Orp(connection, "6,12,7,10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    formulaOperand = "lgract*ttlamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceGUID[13].Length > 0)
                    {
                        formulaOperand += GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[14].Length > 0)
                    {
                        formulaOperand += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formulaOperand);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    // Print Gross Profit
                    astrDtlUsg[1] = "Gross Profit:";
                    // Worked example: 1000 - 300 - 200 = 500. The formula below mirrors this as
                    // slot 11 minus slots 13 and 14.
                    grossProfit = acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14];
                    astrDtlUsg[2] = Format_Dollar_With_Sign(grossProfit, intRoundChkVal, ref blnPrintedSignSecondCol);
                    formulaOperand = "lgract*ttlamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceGUID[11].Length > 0)
                    {
                        formulaOperand += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[13].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[14].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formulaOperand);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 16:
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    // Print Total Indirect Expense
                    astrDtlUsg[1] = "Total Indirect Expense:";
                    // nonOpExp holds the Total Indirect Expense amount, the sum of types 15 and
                    // 16, for example 100 + 50 = 150. Income from Operations reuses it below.
                    nonOpExp = acurTtlBal[15] + acurTtlBal[16];
                    astrDtlUsg[2] = Format_Dollar_With_Sign(nonOpExp, intRoundChkVal, ref blnPrintedSignSecondCol);
                    ReportUtilities.Rpt_Wid_Orp(connection, "12,7,10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);

                    formulaOperand = "lgract*ttlamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceGUID[15].Length > 0)
                    {
                        formulaOperand += GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[16].Length > 0)
                    {
                        formulaOperand += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[12], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formulaOperand);
                    string endGUID = ReportUtilities.GetLastReportGUID();

                    // Print Income from Operations
                    astrDtlUsg[1] = "Income from Operations:";
                    // Worked example: 1000 - 300 - 200 - 150 = 350.
                    curIncFrmOps = acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - nonOpExp;
                    astrDtlUsg[2] = Format_Dollar_With_Sign(curIncFrmOps, intRoundChkVal, ref blnPrintedSignSecondCol);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    formulaOperand = "lgract*ttlamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceGUID[11].Length > 0)
                    {
                        formulaOperand += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[13].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[14].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    }
                    if (endGUID.Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + endGUID + GlobalValues.CHR167;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formulaOperand);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
                case 17:
                    // Print Net Income
                    astrDtlUsg[1] = "Net Income:";
                    // Worked example: with the pretax figures above giving 400 and type 17 at 80,
                    // net income is 400 - 80 = 320.
                    decimal curTtlNetInc = acurTtlBal[11] + acurTtlBal[12] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16] - acurTtlBal[17];
                    // A local flag is used here, so formatting net income leaves both column sign
                    // flags passed by ref unchanged.
                    bool blnPrintedSign = false;
                    astrDtlUsg[2] = Format_Dollar_With_Sign(curTtlNetInc, intRoundChkVal, ref blnPrintedSign);
                    if (Math.Abs(acurTtlBal[17]) >= 0.0005M || (intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp]))
                    {
                        ReportUtilities.Rpt_Wid_Orp(connection, "7,10,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Wid_Orp(connection, "10,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    }

                    // The opening parenthesis groups the pretax terms, so slot 17 is subtracted
                    // from the whole group, giving "(A+B-C-D-E-F)-G" with delimited GUIDs as A to
                    // G.
                    formulaOperand = "lgract*ttlamt" + GlobalValues.CHR164 + "(";
                    if (aAccountTypeBalanceGUID[11].Length > 0)
                    {
                        formulaOperand += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[12].Length > 0)
                    {
                        formulaOperand += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[13].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[14].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[15].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                    }
                    if (aAccountTypeBalanceGUID[16].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                    }
                    formulaOperand += ")";
                    if (aAccountTypeBalanceGUID[17].Length > 0)
                    {
                        formulaOperand += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[17] + GlobalValues.CHR167;
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrDtlUsg, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt", formulaOperand);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[5], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;
            }
        }
    }
}
