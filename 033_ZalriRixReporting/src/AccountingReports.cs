/*
 * Prints the total and subtotal rows of a comparative income statement, one account type (11 to 17
 * in the totals arrays) per call. Each call first writes the type's own total row when it is
 * non-zero or must be shown. It then adds either a closing line (types 11, 13, 15) or derived rows
 * such as gross profit and net income (types 12, 14, 16, 17). Amount rows carry both text values
 * and formulas that refer to earlier rows by GUIDs read back after printing. The GUID arrays and
 * operating-income references are updated in place, so totals printed by earlier calls feed later
 * formulas.
 */
using System;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Foundation;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// acurTtlBal and acurTtlYtd hold the period and YTD totals indexed by account type, so
        /// both need at least 18 slots because index 17 is read. curPrd and curYtd are the divisors
        /// for the percent text. astrRptLns gives report line layouts by index, and astrLgrTyp is
        /// the data for lines printed without fields; its slot 1 names the type. Entries 11 to 17
        /// and intActTyp of both GUID arrays, and both operatingIncome strings, must be non-null
        /// because their Length is read. strDtlTxt and lngTxtHgt carry the accumulated output
        /// through every report call.
        /// </summary>
        private static void Print_Comparitive_Income_Statement_Totals(Connection connection, decimal[] acurTtlBal, decimal[] acurTtlYtd, bool[] accountTypeHasActiveAccount, int intActTyp, int intSkip0Accounts, string[] astrLgrTyp, bool blnShowDecimal,
                    decimal curPrd, decimal curYtd, string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt,
                    string[] aAccountTypeBalanceGUID, string[] aAccountTypeBalanceComparisonGUID,
                    ref string operatingIncomeGUID, ref string operatingIncomeComaparisonGUID, 
                    string incomeFormula)
        {
            decimal curIc1; //this will hold calculated period or YTD amounts
            // Used only by the type 16 case to hold the Income from Operations amounts, first for
            // the period and then for YTD.
            decimal curIc2;
            decimal curNetIncome; //this will hold Net Income.

            curIc1 = 0.0M;
            curIc2 = 0.0M;
            curNetIncome = 0.0M;

            string strTmp;

            // Slots 1 to 5 hold, in order, the values for lgract*ttlnme, prdamt, prdprc, ytdamt
            // and ytdprc, the five fields named in the Rpt_Usg_Str calls; slot 0 is never set. The
            // array is reused, and each row built below sets all five slots before it is printed.
            string[] astrLgr = new string[6];


            //Formulas to be entered
            string formulaAmt = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
            // This and formulaAmt wrap the row's own amount field names in CHR167, the same
            // delimiter put around GUID references below. A percent formula can therefore point at
            // the amount cell of the row it sits in.
            string formulaYTDAmt = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;


            //for all account types let absolute of acurTtlBal or acurTtlYtd be >= .005

            if (Math.Abs(acurTtlBal[intActTyp]) >= 0.005M || Math.Abs(acurTtlYtd[intActTyp]) >= 0.005M ||
                intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp])
            {
                {
                    // In the guard above, && binds tighter than ||. The row prints when either
                    // total is at least 0.005 in magnitude, or when intSkip0Accounts is 0 and the
                    // type has an active account. Example: totals 0.004 and 0 print only in the
                    // second case. A skipped type never gets its GUIDs stored, so later formulas
                    // leave it out.
                    astrLgr[1] = "Total " + astrLgrTyp[1] + ":";
                    astrLgr[2] = Format_Dollar(acurTtlBal[intActTyp], blnShowDecimal, false);
                    // Percent of curPrd, computed only when curPrd exceeds 1 in magnitude, which
                    // also avoids dividing by zero. Example: total 2500 with curPrd 10000 gives
                    // 100*2500/10000 = 25, formatted by Str_Fmt_Cur.
                    if (Math.Abs(curPrd) > 1)
                    {
                        astrLgr[3] = MBString.Str_Fmt_Cur(100 * acurTtlBal[intActTyp] / curPrd);
                    }
                    else
                    {
                        // Fixed text used when the divisor is between -1 and 1.
                        astrLgr[3] = " 0.00";
                    }
                    astrLgr[4] = Format_Dollar(acurTtlYtd[intActTyp], blnShowDecimal, false);
                    if (Math.Abs(curYtd) > 1)
                    {
                        // Same rule as the period column, using curYtd as the divisor.
                        astrLgr[5] = MBString.Str_Fmt_Cur(100 * acurTtlYtd[intActTyp] / curYtd);
                    }
                    else
                    {
                        astrLgr[5] = " 0.00";
                    }

                    // The string lists the astrRptLns indices that the next two calls print, 3
                    // then 4. strRptHdr is passed by value here but by ref to Rpt_Usg_Str, so this
                    // call sees any header text those earlier calls changed in the local copy.
                    // Those changes never reach this method's caller.
                    ReportUtilities.Rpt_Wid_Orp(connection, "3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    
                    string strFormula = string.Empty;
                    string strFormulaPercent = string.Empty;
                    string strFormulaYTDPercent = string.Empty;
                    // The percent formula is IF(base>1, ROUND(100*amount/base, 2), 0), which
                    // mirrors the C# guard on curPrd. When operatingIncomeGUID is set, base is the
                    // type 11 total cell. Example: amount cell 2500 and base 10000 give 25.00.
                    if (operatingIncomeGUID.Length > 0)
                    {
                        strFormulaPercent = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt + @")/" + operatingIncomeGUID + ",2),0)";
                    }
                    else
                    {
                        strFormulaPercent = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + formulaAmt + ">1,ROUND((100*" + formulaAmt + @")/" + formulaAmt + ",2),0)";
                    }
                    // The YTD percent entry starts with CHR177. CHR177 separates formula entries,
                    // so this text can be appended directly after a period entry.
                    if (operatingIncomeComaparisonGUID.Length > 0)
                    {
                        strFormulaYTDPercent += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                    }
                    else
                    {
                        strFormulaYTDPercent += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + formulaYTDAmt + ">1,ROUND((100*" + formulaYTDAmt + @")/" + formulaYTDAmt + ",2),0)";
                    }

                    // incomeFormula, when given, supplies the amount entries. The period part is
                    // everything before its first CHR177, and the YTD part is everything from that
                    // CHR177 on.
                    if (incomeFormula.Length > 0)
                    {
                        // IndexOf returns -1 when CHR177 is absent, and Substring then throws. A
                        // non-empty incomeFormula must therefore contain the separator.
                        string incomeFormulaModified = incomeFormula.Substring(0, incomeFormula.IndexOf(GlobalValues.CHR177));
                        string incomeFormulaModifedYTD = incomeFormula.Substring(incomeFormula.IndexOf(GlobalValues.CHR177));
                        // Rebuilds the entries in field order. For an incomeFormula of P + CHR177
                        // + Y, the result is P, CHR177, the period percent, then CHR177 + Y, then
                        // the YTD percent.
                        strFormula = incomeFormulaModified + GlobalValues.CHR177 + strFormulaPercent + incomeFormulaModifedYTD + strFormulaYTDPercent;

                        // The first field list maps the astrLgr values. The second list names the
                        // fields that the CHR177-separated formula entries are meant for.
                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[4]
                                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);
                    }
                    else
                    {
                        // Without an income formula, only the two percent entries go in, and the
                        // row is marked as UsageFieldsWithPercentFormula. The amount cells then
                        // keep the text values from astrLgr.
                        strFormula = strFormulaPercent + strFormulaYTDPercent;

                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[4]
                                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula, PageObject.eRowType.UsageFieldsWithPercentFormula);
                    }

                    // Reads back the GUIDs of the row just printed as a comma list. The code keeps
                    // the first as the period amount cell and the third as the YTD amount cell.
                    // The second is consumed and dropped so that the next read lands on the third.
                    strTmp = ReportUtilities.GetLastReportGUIDs(4);
                    aAccountTypeBalanceGUID[intActTyp] = MBString.Str_Nxt_Stx(ref strTmp, ",");
                    MBString.Str_Nxt_Stx(ref strTmp, ",");
                    aAccountTypeBalanceComparisonGUID[intActTyp] = MBString.Str_Nxt_Stx(ref strTmp, ",");

                    // The type 11 total becomes the operating-income base. It is stored
                    // CHR167-wrapped through the ref parameters, so percent formulas built after
                    // this point, in this call and in later ones, divide by that cell. Before it
                    // is set, the fallback formulas are used.
                    if (intActTyp == 11) {
                        operatingIncomeGUID = GlobalValues.CHR167 + aAccountTypeBalanceGUID[intActTyp] + GlobalValues.CHR167;
                        operatingIncomeComaparisonGUID = GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[intActTyp] + GlobalValues.CHR167;
                    }
                }
            }

            // Adds closing lines or derived rows depending on the type. A type outside 11 to 17
            // gets nothing beyond the total row above.
            switch (intActTyp)
            {
                case 11:
                case 13:
                case 15:
                    {
                        if (Math.Abs(acurTtlBal[intActTyp]) >= 0.005M || Math.Abs(acurTtlYtd[intActTyp]) >= 0.005M ||
                            intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp])
                        {
                            ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        }

                        break;
                    }
                case 12:
                    {
                        // Net Income Before Tax combines the type totals regardless of whether
                        // type 12 itself was shown.
                        astrLgr[1] = "Net Income Before Tax:";

                        // Types 11 and 12 are added, and types 13 to 16 are subtracted. Example:
                        // 10000 + 500 - 4000 - 1000 - 2000 - 500 = 3000, which is 30.00 percent of
                        // a curPrd of 10000.
                        curIc1 = acurTtlBal[12] + acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16];
                        
                        astrLgr[2] = Format_Dollar(curIc1, blnShowDecimal, false);
                        // Here only a positive curPrd above 1 is divided by. A negative curPrd
                        // also gives " 0.00".
                        if (curPrd > 1)
                        {
                            astrLgr[3] = MBString.Str_Fmt_Cur(100 * curIc1 / curPrd);
                        }
                        else
                        {
                            astrLgr[3] = " 0.00";
                        }

                        // The YTD figure uses the same signs as the period figure.
                        curIc1 = acurTtlYtd[11] + acurTtlYtd[12] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16];
                        astrLgr[4] = Format_Dollar(curIc1, blnShowDecimal, false);
                        
                        if (curYtd > 1)
                        {
                            astrLgr[5] = MBString.Str_Fmt_Cur(100 * curIc1 / curYtd);
                        }
                        else
                        {
                            astrLgr[5] = " 0.00";
                        }

                        if (Math.Abs(acurTtlBal[12]) >= 0.005M || Math.Abs(acurTtlYtd[12]) >= 0.005M ||
                            intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp])
                        {
                            ReportUtilities.Rpt_Wid_Orp(connection, "3,6", astrRptLns, strRptHdr
                                                            , ref strDtlTxt, ref lngTxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        }
                        else
                        {
                            ReportUtilities.Rpt_Wid_Orp(connection, "6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        }

                        // Builds the period amount entry as CHR167-wrapped GUID references, 11
                        // plus 12 minus 13 to 16, skipping any type whose GUID is empty. With
                        // every GUID present, the entry reads g11+g12-g13-g14-g15-g16. A missing
                        // first term leaves a leading sign, so the expression still adds or
                        // subtracts correctly from zero.
                        string strFormula = "lgract*prdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[12].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[15].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[16].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                        }
                        // The percent entry is added only once the operating-income base exists.
                        // Otherwise the row has no period percent formula.
                        if (operatingIncomeGUID.Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt +
                                            @")/" + operatingIncomeGUID + ",2),0)";
                        }
                        // The YTD amount entry repeats the same signs, using the comparison (YTD)
                        // GUIDs.
                        strFormula = strFormula + GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceComparisonGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[12].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[12] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[15].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[15] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[16].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[16] + GlobalValues.CHR167;
                        }
                        if (operatingIncomeComaparisonGUID.Length > 0)
                        {
                            strFormula += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                        }

                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[6]
                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        break;
                    }
                case 14:
                    {
                        // Type 14 prints two derived rows: the combined direct expense total, then
                        // Gross Profit.
                        astrLgr[1] = "Total Direct & Equip/Shop Expense:";


                        // This is the sum of types 13 and 14. Example: 4000 + 1000 = 5000, which
                        // is 50.00 percent of a curPrd of 10000.
                        curIc1 = acurTtlBal[13] + acurTtlBal[14];
                        astrLgr[2] = Format_Dollar(curIc1, blnShowDecimal, false);
                        if (curPrd > 1)
                        {
                            astrLgr[3] = MBString.Str_Fmt_Cur((100M * curIc1) / curPrd);
                        }
                        else
                        {
                            astrLgr[3] = " 0.00";
                        }

                        curIc1 = acurTtlYtd[13] + acurTtlYtd[14];
                        astrLgr[4] = Format_Dollar(curIc1, blnShowDecimal, false);
                        if (curYtd > 1)
                        {
                            astrLgr[5] = MBString.Str_Fmt_Cur((100M * curIc1) / curYtd);
                        }
                        else
                        {
                            astrLgr[5] = " 0.00";
                        }


                        // These are the layout indices of the next four lines printed: 7, 6, 3 and
                        // 6.
                        ReportUtilities.Rpt_Wid_Orp(connection, "7,6,3,6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                        // Like the other lines, this one puts in the GUIDs for types 13 and 14
                        // only when they are not empty.
                        string strFormula = "lgract*prdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceGUID[13].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                        }
                        if (operatingIncomeGUID.Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164
                            + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt +
                            @")/" + operatingIncomeGUID + ",2),0)";
                        }
                        strFormula = strFormula + GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceComparisonGUID[13].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                        }
                        if (operatingIncomeComaparisonGUID.Length > 0)
                        {
                            strFormula += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                        }

                        // Prints the combined expense row, whose formula sums the type 13 and 14
                        // total cells.
                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[6]
                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);

                        astrLgr[1] = "Gross Profit:";

                        // Gross Profit subtracts types 13 and 14 from curPrd in the text value.
                        // Example: 10000 - 4000 - 1000 = 5000, 50.00 percent.
                        curIc1 = curPrd - acurTtlBal[13] - acurTtlBal[14];
                        astrLgr[2] = Format_Dollar(curIc1, blnShowDecimal, false);
                        if (curPrd > 1)
                        {
                            astrLgr[3] = MBString.Str_Fmt_Cur((100M * curIc1) / curPrd);
                        }
                        else
                        {
                            astrLgr[3] = " 0.00";
                        }

                        curIc1 = curYtd - acurTtlYtd[13] - acurTtlYtd[14];
                        astrLgr[4] = Format_Dollar(curIc1, blnShowDecimal, false);
                        if (curYtd > 1)
                        {
                            astrLgr[5] = MBString.Str_Fmt_Cur((100M * curIc1) / curYtd);
                        }
                        else
                        {
                            astrLgr[5] = " 0.00";
                        }

                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                        // strFormula is rebuilt from scratch for Gross Profit. Its amount is the
                        // type 11 cell minus the type 13 and 14 cells.
                        strFormula = "lgract*prdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                        }
                        if (operatingIncomeGUID.Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt +
                                            @")/" + operatingIncomeGUID + ",2),0)";
                        }
                        strFormula = strFormula + GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceComparisonGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                        }
                        if (operatingIncomeComaparisonGUID.Length > 0)
                        {
                            strFormula += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                        }

                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[6]
                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        break;
                    }
                case 16:
                    {
                        // Type 16 prints the combined indirect expense total, then Income from
                        // Operations.
                        astrLgr[1] = "Total Indirect Expense:";

                        // This is the sum of types 15 and 16. Example: 2000 + 500 = 2500, which is
                        // 25.00 percent of a curPrd of 10000.
                        curIc1 = acurTtlBal[15] + acurTtlBal[16];
                        astrLgr[2] = Format_Dollar(curIc1, blnShowDecimal, false);
                        if (curPrd > 1)
                        {
                            astrLgr[3] = MBString.Str_Fmt_Cur((100M * curIc1) / curPrd);
                        }
                        else
                        {
                            astrLgr[3] = " 0.00";
                        }

                        curIc1 = acurTtlYtd[15] + acurTtlYtd[16];
                        astrLgr[4] = Format_Dollar(curIc1, blnShowDecimal, false);
                        if (curYtd > 1)
                        {
                            astrLgr[5] = MBString.Str_Fmt_Cur((100M * curIc1) / curYtd);
                        }
                        else
                        {
                            astrLgr[5] = " 0.00";
                        }

                        ReportUtilities.Rpt_Wid_Orp(connection, "7,6,3,6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                        string strFormula = "lgract*prdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceGUID[15].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[16].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                        }

                        // Saves the indirect-expense amount entry before the percent entry is
                        // appended. The Income from Operations formula can then subtract it as one
                        // group.
                        string strFormulaBaseIncome = strFormula;

                        if (operatingIncomeGUID.Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt +
                                            @")/" + operatingIncomeGUID + ",2),0)";
                        }
                        // The YTD part is kept in its own string and starts with CHR177. This lets
                        // its base be saved before the YTD percent is added and then joined onto
                        // strFormula.
                        string strFormulaYTD = GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceComparisonGUID[15].Length > 0)
                        {
                            strFormulaYTD = strFormulaYTD + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[15] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[16].Length > 0)
                        {
                            strFormulaYTD = strFormulaYTD + "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[16] + GlobalValues.CHR167;
                        }
                        string strFormulaBaseIncomeYTD = strFormulaYTD;

                        if (operatingIncomeComaparisonGUID.Length > 0)
                        {
                            strFormulaYTD += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                        }

                        // Joins the period and YTD entries into the full formula for the indirect
                        // expense row.
                        strFormula = strFormula + strFormulaYTD;

                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[6]
                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);

                        astrLgr[1] = "Income from Operations:";

                        // Type 11 minus types 13 to 16. Example: 10000 - 4000 - 1000 - 2000 - 500
                        // = 2500, 25.00 percent of curPrd.
                        curIc2 = acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16];

                        astrLgr[2] = Format_Dollar(curIc2, blnShowDecimal, false);

                        if (curPrd > 1)
                        {
                            astrLgr[3] = MBString.Str_Fmt_Cur((100M * curIc2) / curPrd);
                        }
                        else
                        {
                            astrLgr[3] = " 0.00";
                        }

                        curIc2 = acurTtlYtd[11] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16];
                        astrLgr[4] = Format_Dollar(curIc2, blnShowDecimal, false);
                        
                        if (curYtd > 1)
                        {
                            astrLgr[5] = MBString.Str_Fmt_Cur((100M * curIc2) / curYtd);
                        }
                        else
                        {
                            astrLgr[5] = " 0.00";
                        }

                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                        // Rebuilds the amount entry as type 11 minus types 13 and 14. The indirect
                        // expense group is subtracted next.
                        strFormula = "lgract*prdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                        }
                        // The saved base holds a GUID only if type 15 or 16 had one, so an empty
                        // "-()" is never appended. Str_Nxt_Stx removes the leading "lgract*prdamt"
                        // and CHR164 and leaves only the expression. Example: g15+g16 becomes
                        // "-(g15+g16)".
                        if (strFormulaBaseIncome.IndexOf(GlobalValues.CHR167) > (-1))
                        {
                            MBString.Str_Nxt_Stx(ref strFormulaBaseIncome, GlobalValues.CHR164);
                            strFormula = strFormula + "-(" + strFormulaBaseIncome + ")";
                        }
                        if (operatingIncomeGUID.Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt +
                                            @")/" + operatingIncomeGUID + ",2),0)";
                        }
                        strFormula = strFormula + GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                        if (aAccountTypeBalanceComparisonGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                        }
                        // The YTD base begins with CHR177 followed by the field name. Stripping
                        // through CHR164 removes both, leaving only the expression in parentheses.
                        if (strFormulaBaseIncomeYTD.IndexOf(GlobalValues.CHR167) > (-1))
                        {
                            MBString.Str_Nxt_Stx(ref strFormulaBaseIncomeYTD, GlobalValues.CHR164);
                            strFormula = strFormula + "-(" + strFormulaBaseIncomeYTD + ")";
                        }
                        if (operatingIncomeComaparisonGUID.Length > 0)
                        {
                            strFormula += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[6]
                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        break;
                    }

                case 17:
                    {
                        // Net Income is the last row; it subtracts type 17 from the before-tax
                        // figure.
                        astrLgr[1] = "Net Income:";

                        // Adds 11 and 12, then subtracts types 13 to 17. Example: 3000 before tax
                        // minus 900 gives 2100, 21.00 percent of a curPrd of 10000.
                        curNetIncome = acurTtlBal[11] + acurTtlBal[12] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16] - acurTtlBal[17];
                        astrLgr[2] = Format_Dollar(curNetIncome, blnShowDecimal, false);
                        if (curPrd > 1)
                        {
                            astrLgr[3] = MBString.Str_Fmt_Cur(100M * curNetIncome / curPrd);
                        }
                        else
                        {
                            astrLgr[3] = " 0.00";
                        }

                        curNetIncome = acurTtlYtd[11] + acurTtlYtd[12] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16] - acurTtlYtd[17];
                        astrLgr[4] = Format_Dollar(curNetIncome, blnShowDecimal, false);
                        if (curYtd > 1)
                        {
                            astrLgr[5] = MBString.Str_Fmt_Cur(100M * curNetIncome / curYtd);
                        }
                        else
                        {
                            astrLgr[5] = " 0.00";
                        }

                        if (Math.Abs(acurTtlBal[17]) >= 0.005M || Math.Abs(acurTtlYtd[17]) >= 0.005M ||
                            intSkip0Accounts == 0 && accountTypeHasActiveAccount[intActTyp])
                        {
                            ReportUtilities.Rpt_Wid_Orp(connection, "3,6,5", astrRptLns, strRptHdr
                                                            , ref strDtlTxt, ref lngTxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        }
                        else
                        {
                            ReportUtilities.Rpt_Wid_Orp(connection, "6,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        }

                        // The before-tax terms are grouped in parentheses so the type 17 term is
                        // subtracted from their result. Example: (g11+g12-g13-g14-g15-g16)-g17.
                        string strFormula = "lgract*prdamt" + GlobalValues.CHR164 + "(";
                        if (aAccountTypeBalanceGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[12].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[15].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceGUID[16].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                        }
                        strFormula += ")";
                        // The type 17 term goes outside the group and is left out when its GUID is
                        // empty.
                        if (aAccountTypeBalanceGUID[17].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[17] + GlobalValues.CHR167;
                        }
                        if (operatingIncomeGUID.Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeGUID + ">1,ROUND((100*" + formulaAmt +
                                            @")/" + operatingIncomeGUID + ",2),0)";
                        }
                        // The YTD entry follows the same grouping, using the comparison GUIDs.
                        strFormula = strFormula + GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164 + "(";
                        if (aAccountTypeBalanceComparisonGUID[11].Length > 0)
                        {
                            strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[12].Length > 0)
                        {
                            strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[12] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[13].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[14].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[15].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[15] + GlobalValues.CHR167;
                        }
                        if (aAccountTypeBalanceComparisonGUID[16].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[16] + GlobalValues.CHR167;
                        }
                        strFormula += ")";
                        if (aAccountTypeBalanceComparisonGUID[17].Length > 0)
                        {
                            strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[17] + GlobalValues.CHR167;
                        }

                        if (operatingIncomeComaparisonGUID.Length > 0)
                        {
                            strFormula += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164
                                            + "IF(" + operatingIncomeComaparisonGUID + ">1,ROUND((100*" + formulaYTDAmt + @")/" + operatingIncomeComaparisonGUID + ",2),0)";
                        }

                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", astrRptLns[6]
                                        , astrLgr, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strFormula);
                        ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[5], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                        break;
                    }
            }
        }

    }//end Class 
}//end namespace
