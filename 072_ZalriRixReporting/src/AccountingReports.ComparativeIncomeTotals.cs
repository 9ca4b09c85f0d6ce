/*
 * Prints the total row for one account type of a comparative income statement and, for types 12,
 * 14, 16 and 17, the subtotal rows that follow it: net income before tax, direct and equip/shop
 * expense with gross profit, indirect expense with income from operations, and net income. Every
 * printed row gets display text, with amounts and percentages computed here in decimal, plus a
 * formula string that rebuilds the same cells from GUIDs of rows printed earlier. After a type's
 * total row is printed, the GUIDs of its period and comparison amount cells go into caller-owned
 * arrays, and the type 11 pair becomes the percentage denominator for later rows. The caller must
 * pass the same arrays and ref strings on every call. A type must be handled before any subtotal
 * that names it, because a type not yet handled still has an empty GUID and is left out of the
 * formula.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Balances and year-to-date totals are indexed by account type. A nonzero intSkip0Accounts
        /// hides rows whose amounts are near zero. curPrd and curYtd are the percentage
        /// denominators. astrRptLns holds layout lines by index. strDtlTxt, lngTxtHgt and strRptHdr
        /// go by ref into every ReportUtilities call, so output builds up across calls. The two
        /// GUID arrays and both operating income refs are written here. incomeFormula, when not
        /// empty, supplies the amount formulas for the type's own total row.
        /// </summary>
        private static void Print_Comparitive_Income_Statement_Totals
            (
            decimal[] acurTtlBal, decimal[] acurTtlYtd, int intActTyp, int intSkip0Accounts, string[] astrLgrTyp,
            bool blnShowDecimal, decimal curPrd, decimal curYtd, string[] astrRptLns, string strRptHdr,
            ref string strDtlTxt, ref int lngTxtHgt, string[] aAccountTypeBalanceGUID,
            string[] aAccountTypeBalanceComparisonGUID, ref string operatingIncomeGUID,
            ref string operatingIncomeComaparisonGUID, string incomeFormula)
        {
            // curIntmTtlAmt is reused for each subtotal's period figure and then its comparison
            // figure. curNetInc is used only by type 17.
            decimal curIntmTtlAmt = 0, curNetInc = 0;
            string strTtlPrd, strTtlPrdGuid;
            string strTtlYtd, strTtlYtdGuid, strKeyGUIDs;
            string strIntmTtlAmt, strIntmTtlAmt2;
            // Slots 1 to 5 hold the row label, period amount, period percent, comparison amount
            // and comparison percent. Slot 0 is never set here. The array is overwritten for each
            // row, so each row must be printed before its slots are refilled.
            string[] astrTtl = new string [6];
            // These are field names wrapped in CHR167. Inside a row's formula they refer to that
            // row's own amount cell, so a percent formula can divide the row's amount by the type
            // 11 cell.
            string strTtlPrdAmtGUID = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
            string strTtlYtdAmtGUID = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;

            // A row prints when either amount is at least half a cent or the skip flag is 0.
            // Example: with a flag of 1, amounts of 0.004 and -0.003 print nothing, and the GUID
            // arrays are not updated for this type, so later formulas leave it out.
            if (Math.Abs(acurTtlBal[intActTyp]) >= .005M
                || Math.Abs(acurTtlYtd[intActTyp]) >= .005M
                || intSkip0Accounts == 0)
            {
                // The label is read from astrLgrTyp[1], not from an index based on intActTyp, so
                // the caller must place the current type's name in slot 1.
                astrTtl[1] = "Total " + astrLgrTyp[1] + ":";
                astrTtl[2] = Format_Dollar(acurTtlBal[intActTyp], blnShowDecimal, false);
                // The denominator is tested with Math.Abs here, but inside the switch only curPrd
                // > 1 is checked. Example: 250 against curPrd 1000 gives Str_Fmt_Cur(25). A curPrd
                // of 0.50 gives " 0.00", which avoids division by zero.
                if (Math.Abs(curPrd) > 1M)
                    astrTtl[3] = MBString.Str_Fmt_Cur(100M * acurTtlBal[intActTyp] / curPrd);
                else astrTtl[3] = " 0.00";                        
                astrTtl[4] = Format_Dollar(acurTtlYtd[intActTyp], blnShowDecimal, false);
                if (Math.Abs(curYtd) > 1M)
                    astrTtl[5] = MBString.Str_Fmt_Cur(100M * acurTtlYtd[intActTyp] / curYtd);
                else astrTtl[5] = " 0.00";                       
                #region print
                // Rpt_Wid_Orp receives the indexes of the layout lines printed next, here 3 and
                // then 4. Keep this list in step with the calls below if lines are added or moved.
                ReportUtilities.Rpt_Wid_Orp("3,4", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);


                strTtlPrd = string.Empty;
                strTtlPrdGuid = string.Empty;
                strTtlYtdGuid = string.Empty;

                // This is the period percent formula for the row's prdprc cell: IF(type11 > 1,
                // ROUND(100*amount/type11, 2), 0). CHR164 separates the field name from its
                // formula. Example: amount 250 with type 11 at 1000 gives 25.00, matching the
                // displayed text.
                if (operatingIncomeGUID.Length > 0)
                {
                    strTtlPrdGuid = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                    operatingIncomeGUID + ">1,ROUND((100*" +
                    strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                }
                else
                {
                    // With no type 11 GUID yet, the row divides its own amount by itself. Example:
                    // 250 gives 100.00, while 0.80 fails the > 1 test and gives 0.
                    strTtlPrdGuid = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                    strTtlPrdAmtGUID + ">1,ROUND((100*" +
                    strTtlPrdAmtGUID + ")/" + strTtlPrdAmtGUID + ",2),0)";
                }

                // The comparison entry starts with CHR177, which separates field entries, so it
                // can be appended directly after the period entry.
                if (operatingIncomeComaparisonGUID.Length > 0)
                {
                    strTtlYtdGuid += GlobalValues.CHR177 +
                    "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                    operatingIncomeComaparisonGUID + ">1,ROUND((100*" +
                    strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";
                }
                else
                {
                    strTtlYtdGuid += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + strTtlYtdAmtGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID +
                    ")/" + strTtlYtdAmtGUID + ",2),0)";
                }


                // incomeFormula must contain CHR177. The text before the first one becomes the
                // period amount entry, and the text from it onward, separator included, becomes
                // the comparison amount entry. If there is no CHR177, IndexOf returns -1 and
                // Substring throws ArgumentOutOfRangeException.
                if (incomeFormula.Length > 0)
                {
                      //***** inject the formula at the start of the total lines
                    strTtlPrd = incomeFormula.Substring(0, incomeFormula.IndexOf(GlobalValues.CHR177));
                    strTtlYtd = incomeFormula.Substring(incomeFormula.IndexOf(GlobalValues.CHR177));
                    // The assembled order is period amount, period percent, comparison amount,
                    // comparison percent, which matches the key field list passed to Rpt_Usg_Str.
                    strKeyGUIDs = strTtlPrd + GlobalValues.CHR177 + strTtlPrdGuid + strTtlYtd + strTtlYtdGuid;
                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[4], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strKeyGUIDs);
                }
                else
                {
                    // Without incomeFormula, only the two percent entries are sent and the amount
                    // cells get no formula. Only this branch passes the total_Detail row type.
                    strKeyGUIDs = strTtlPrdGuid + strTtlYtdGuid;
                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[4], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strKeyGUIDs,
                        PageObject.eRowType.total_Detail);
                }

                // The GUIDs of the row just printed come back as a comma list. Str_Nxt_Stx takes
                // one token at a time from the front. The first token is kept as the type's period
                // GUID, the second is discarded, and the third is kept as its comparison GUID.
                string accountTypeGUIDs = ReportUtilities.GetLastReportGUIDs(4);
                aAccountTypeBalanceGUID[intActTyp] = MBString.Str_Nxt_Stx(ref accountTypeGUIDs, ",");
                string temp = MBString.Str_Nxt_Stx(ref accountTypeGUIDs, ",");
                aAccountTypeBalanceComparisonGUID[intActTyp] =  MBString.Str_Nxt_Stx(ref accountTypeGUIDs, ",");

                // Type 11's two GUIDs, wrapped in CHR167 so they read as formula references,
                // become the percent denominators for every later row through the ref parameters.
                // They are set only when the type 11 row actually prints.
                if (intActTyp == 11)
                {
                    operatingIncomeGUID = GlobalValues.CHR167 + aAccountTypeBalanceGUID[intActTyp] + GlobalValues.CHR167;
                    operatingIncomeComaparisonGUID = GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[intActTyp] + GlobalValues.CHR167;
                }

             #endregion print
            }

            // The switch adds section-closing lines and subtotal rows after the type's own total.
            // Types not listed print nothing more.
            switch (intActTyp)
            {
               case 11: // Sales
               case 13:
               case 15:
                    if (Math.Abs(acurTtlBal[intActTyp]) >= .005M
                        || Math.Abs(acurTtlYtd[intActTyp]) >= .005M
                        || intSkip0Accounts == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }                                                                              
                    break;

               // Net income before tax is type 11 + 12 - 13 - 14 - 15 - 16. Example: 1000 + 50 -
               // 300 - 100 - 200 - 150 = 300, which shows 30.00 against curPrd 1000. A negative
               // curPrd gives " 0.00" here.
               case 12:
                    astrTtl[1] = "Net Income Before Tax:";
                    curIntmTtlAmt = acurTtlBal[12] + acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16];
                    astrTtl[2] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curPrd > 1M)
                        astrTtl[3] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curPrd);
                    else
                        astrTtl[3] = " 0.00";
                    curIntmTtlAmt = acurTtlYtd[11] + acurTtlYtd[12] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16];
                    astrTtl[4] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curYtd > 1M)
                        astrTtl[5] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curYtd);
                    else
                        astrTtl[5] = " 0.00";

                    if (Math.Abs(acurTtlBal[12]) >= .005M
                        || Math.Abs(acurTtlYtd[12]) >= .005M
                        || intSkip0Accounts == 0)
                    {                    
                        ReportUtilities.Rpt_Wid_Orp("3,6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Wid_Orp("6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    }
                    //***** Put together the formulas
                    strTtlPrd = "lgract*prdamt" + GlobalValues.CHR164;
                    // A term is added only when its GUID is not empty, so a type that is
                    // suppressed or not yet handled is left out. If type 11 is missing, the
                    // expression starts with the operator of the first term present, such as "+"
                    // before type 12.
                    if (aAccountTypeBalanceGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[12].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[15].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[16].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                    // The percent entry is added only once type 11's GUID is known. Otherwise the
                    // prdprc cell of this row gets no formula at all, unlike the self-division
                    // fallback used for type totals.
                    if (operatingIncomeGUID.Length > 0)
                    {
                        strTtlPrd += GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeGUID + ">1,ROUND((100*" + strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                    }
                    // The comparison amount entry follows the same pattern using the comparison
                    // GUIDs. CHR177 joins all the entries into one string.
                    strTtlPrd += GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceComparisonGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[12].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[12] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[15].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[15] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[16].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[16] + GlobalValues.CHR167;
                    if (operatingIncomeComaparisonGUID.Length > 0)
                    {
                        strTtlPrd += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeComaparisonGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";
                    }
                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[6], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strTtlPrd);

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;


               // Two rows print here. The first is the direct and equip/shop total, type 13 + 14.
               // Example: 300 + 100 = 400, which shows 40.00 against curPrd 1000.
               case 14:
                    astrTtl[1] = "Total Direct & Equip/Shop Expense:";
                    curIntmTtlAmt = (acurTtlBal[13] + acurTtlBal[14]);
                    astrTtl[2] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curPrd > 1M)
                        astrTtl[3] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curPrd);
                    else
                        astrTtl[3] = " 0.00";
                    curIntmTtlAmt = (acurTtlYtd[13] + acurTtlYtd[14]);
                    astrTtl[4] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curYtd > 1M)
                        astrTtl[5] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curYtd);
                    else
                        astrTtl[5] = " 0.00";

                    ReportUtilities.Rpt_Wid_Orp("7,6,3,6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    //***** Put together the formula
                    strTtlPrd = "lgract*prdamt" + GlobalValues.CHR164;
                    // Both terms are added, each only when its GUID is present.
                    if (aAccountTypeBalanceGUID[13].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[14].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    if (operatingIncomeGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeGUID + ">1,ROUND((100*" + strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                    strTtlPrd += GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceComparisonGUID[13].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[14].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                    if (operatingIncomeComaparisonGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeComaparisonGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";

                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[6], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strTtlPrd);
                    // Displayed gross profit subtracts from curPrd, while its formula starts from
                    // type 11's cell. Example: curPrd 1000, type 13 at 300 and type 14 at 100 give
                    // 600 and 60.00. Slots 1 to 5 are overwritten only after the first row has
                    // printed.
                    astrTtl[1] = "Gross Profit:";
                    astrTtl[2] = Format_Dollar(curPrd - acurTtlBal[13] - acurTtlBal[14], blnShowDecimal, false);
                    if (curPrd > 1M)
                        astrTtl[3] = MBString.Str_Fmt_Cur(100M * (curPrd - acurTtlBal[13] - acurTtlBal[14]) / curPrd);
                    else
                        astrTtl[3] = " 0.00";
                    astrTtl[4] = Format_Dollar(curYtd - acurTtlYtd[13] - acurTtlYtd[14], blnShowDecimal, false);
                    if (curYtd > 1M)
                        astrTtl[5] = MBString.Str_Fmt_Cur(100M * (curYtd - acurTtlYtd[13] - acurTtlYtd[14]) / curYtd);
                    else
                        astrTtl[5] = " 0.00";

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    //***** Put together the formula
                    strTtlPrd = "lgract*prdamt" + GlobalValues.CHR164;
                    // The formula is type 11 - 13 - 14, with absent GUIDs skipped.
                    if (aAccountTypeBalanceGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    if (operatingIncomeGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeGUID + ">1,ROUND((100*" + strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                    strTtlPrd += GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceComparisonGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                    if (operatingIncomeComaparisonGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeComaparisonGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";

                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[6], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strTtlPrd);

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;

               // Two rows print here. The first is the indirect expense total, type 15 + 16; the
               // second is income from operations.
               case 16:
                    astrTtl[1] = "Total Indirect Expense:";
                    curIntmTtlAmt = acurTtlBal[15] + acurTtlBal[16];
                    astrTtl[2] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curPrd > 1M)
                        astrTtl[3] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curPrd);
                    else
                        astrTtl[3] = " 0.00";
                        curIntmTtlAmt = acurTtlYtd[15] + acurTtlYtd[16];
                    astrTtl[4] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curYtd > 1M)
                        astrTtl[5] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curYtd);
                    else
                        astrTtl[5] = " 0.00";
                    ReportUtilities.Rpt_Wid_Orp("7,6,3,6", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    //***** Put together the formula
                    strTtlPrd = "lgract*prdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceGUID[15].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[16].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                    // This saves the period amount entry before the percent entry is appended, so
                    // the income from operations formula can reuse its expression.
                    strIntmTtlAmt = strTtlPrd;
                    if (operatingIncomeGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeGUID + ">1,ROUND((100*" + strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                    // This entry starts with CHR177, so strTtlPrd + strTtlYtd joins correctly into
                    // four entries.
                    strTtlYtd = GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceComparisonGUID[15].Length > 0) strTtlYtd += GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[15] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[16].Length > 0) strTtlYtd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[16] + GlobalValues.CHR167;
                    // This saves the comparison amount entry, including its leading CHR177 and
                    // field name, before its percent entry is appended.
                    strIntmTtlAmt2 = strTtlYtd;
                    if (operatingIncomeComaparisonGUID.Length > 0) strTtlYtd += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeComaparisonGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";

                    string strTotalAmounts = strTtlPrd + strTtlYtd;

                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[6], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strTotalAmounts);

                    // Income from operations is type 11 - 13 - 14 - 15 - 16, leaving out types 12
                    // and 17. Example: 1000 - 300 - 100 - 200 - 150 = 250, which shows 25.00.
                    astrTtl[1] = "Income from Operations:";
                    curIntmTtlAmt = acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16];
                    astrTtl[2] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curPrd > 1M)
                        astrTtl[3] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curPrd);
                    else
                        astrTtl[3] = " 0.00";
                    curIntmTtlAmt = acurTtlYtd[11] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16];
                    astrTtl[4] = Format_Dollar(curIntmTtlAmt, blnShowDecimal, false);
                    if (curYtd > 1M)
                        astrTtl[5] = MBString.Str_Fmt_Cur(100M * curIntmTtlAmt / curYtd);
                    else
                        astrTtl[5] = " 0.00";

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    //***** Put together the formula
                    strTtlPrd = "lgract*prdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    // The saved indirect expression contains CHR167 only if at least one of the
                    // type 15 or 16 GUIDs was present. Str_Nxt_Stx removes everything up to the
                    // first CHR164, which is the field name prefix. The expression is then
                    // subtracted in parentheses, so both terms are subtracted, as in -(a+b).
                    if (strIntmTtlAmt.IndexOf(GlobalValues.CHR167) > -1)
                    {
                        MBString.Str_Nxt_Stx(ref strIntmTtlAmt, GlobalValues.CHR164);
                        strTtlPrd += "-(" + strIntmTtlAmt + ")";
                    }
                    if (operatingIncomeGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeGUID + ">1,ROUND((100*" + strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                    strTtlPrd += GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164;
                    if (aAccountTypeBalanceComparisonGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                    if (strIntmTtlAmt2.IndexOf(GlobalValues.CHR167) > -1)
                    {
                        // In the comparison copy, the leading CHR177 and the field name both sit
                        // before the first CHR164, so the same call removes both.
                        MBString.Str_Nxt_Stx(ref strIntmTtlAmt2, GlobalValues.CHR164);
                        strTtlPrd += "-(" + strIntmTtlAmt2 + ")";
                    }
                    if (operatingIncomeComaparisonGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeComaparisonGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";

                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[6], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strTtlPrd);

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    break;

                // Net income is type 11 + 12 - 13 - 14 - 15 - 16 - 17. Example: the net income
                // before tax of 300 above, less type 17 at 90, gives 210, which shows 21.00.
                case 17:
                    astrTtl[1] = "Net Income:";
                    curNetInc = acurTtlBal[11] + acurTtlBal[12] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16] - acurTtlBal[17];
                    astrTtl[2] = Format_Dollar(curNetInc, blnShowDecimal, false);
                    if (curPrd > 1M)
                        astrTtl[3] = MBString.Str_Fmt_Cur(100M * curNetInc / curPrd);
                    else
                        astrTtl[3] = " 0.00";
                        curNetInc = acurTtlYtd[11] + acurTtlYtd[12] - acurTtlYtd[13] - acurTtlYtd[14] - acurTtlYtd[15] - acurTtlYtd[16] - acurTtlYtd[17];
                    astrTtl[4] = Format_Dollar(curNetInc, blnShowDecimal, false);
                    if (curYtd > 1M)
                        astrTtl[5] = MBString.Str_Fmt_Cur(100M * curNetInc / curYtd);
                    else
                        astrTtl[5] = " 0.00";
                    if (Math.Abs(acurTtlBal[17]) >= .005M
                        || Math.Abs(acurTtlYtd[17]) >= .005M
                        || intSkip0Accounts == 0)
                    {
                        ReportUtilities.Rpt_Wid_Orp("3,6,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[3], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Wid_Orp("6,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    }

                    // The formula puts types 11 to 16 in parentheses and subtracts type 17 outside
                    // them. This mirrors the displayed figure as net income before tax less type
                    // 17.
                    strTtlPrd = "lgract*prdamt" + GlobalValues.CHR164 + "(";
                    if (aAccountTypeBalanceGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[12].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[15].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceGUID[16].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
                    strTtlPrd += ")";
                    if (aAccountTypeBalanceGUID[17].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[17] + GlobalValues.CHR167;
                    if (operatingIncomeGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + 
                        operatingIncomeGUID + ">1,ROUND((100*" + strTtlPrdAmtGUID + ")/" + operatingIncomeGUID + ",2),0)";
                    // The comparison entry repeats the same grouping using the comparison GUIDs.
                    strTtlPrd += GlobalValues.CHR177 + "lgract*ytdamt" + GlobalValues.CHR164 + "(";
                    if (aAccountTypeBalanceComparisonGUID[11].Length > 0) strTtlPrd += GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[11] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[12].Length > 0) strTtlPrd += "+" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[12] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[13].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[13] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[14].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[14] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[15].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[15] + GlobalValues.CHR167;
                    if (aAccountTypeBalanceComparisonGUID[16].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[16] + GlobalValues.CHR167;
                    strTtlPrd += ")";
                    if (aAccountTypeBalanceComparisonGUID[17].Length > 0) strTtlPrd += "-" + GlobalValues.CHR167 + aAccountTypeBalanceComparisonGUID[17] + GlobalValues.CHR167;
                    if (operatingIncomeComaparisonGUID.Length > 0) strTtlPrd += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" +
                            operatingIncomeComaparisonGUID + ">1,ROUND((100*" + strTtlYtdAmtGUID + ")/" + operatingIncomeComaparisonGUID + ",2),0)";

                    ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
                        astrRptLns[6], astrTtl, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", strTtlPrd);

                    ReportUtilities.Rpt_Usg_Str("", astrRptLns[5], astrLgrTyp, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

                    break;
           } // switch
        } // Print_Comparitive_Income_Statement_Totals    

    }
}
