/*
 * Prints the income statement section for one ledger account type. It reads that type's accounts
 * from LgrAct, sums each account's posted balance, and writes a detail row for each qualifying
 * account. It then registers drill-down filters on the printed cells and hands the running totals
 * to the totals printers. Printed_Income_Statement prints one amount column for a period range.
 * Printed_Income_Statement_AllPeriods prints one column per PeriodYear plus a row total. Both
 * share the caller's total arrays and report text through ref parameters, and both stop with false
 * when PrintingStopLight turns red.
 */
using NorveTor.SQL;
using ZalriRix.ReportManager;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SUtils = ZalriRix.StringUtilities;
using NUtils = ZalriRix.NumberUtilities;
using PrtUtils = ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using System.Windows.Forms.VisualStyles;
using Db = ZalriRix.DataAccess.MiddleMan_Extensions;
using ZalriRix.DrillDown;


namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Builds a formula string by joining both input formulas and then a third entry for their
        /// difference. Str_Nxt_Stx removes the leading token up to the first CHR164 from each copy,
        /// so only the remainder goes into the difference entry. The difference entry is the CHR177
        /// marker, the "lgract*change" field and CHR164, followed by "(rest1)-(rest2)". The
        /// original formula1 and formula2 are kept whole in front of it.
        /// </summary>
        static string BuildBalanceSheetExcelDifferenceFormula(string formula1, string formula2)
        {
            string result;
            string temp1 = formula1;
            SUtils.MBString.Str_Nxt_Stx(ref temp1, GlobalValues.CHR164);
            string temp2 = formula2;
            SUtils.MBString.Str_Nxt_Stx(ref temp2, GlobalValues.CHR164);
            string balanceDiff =
                            GlobalValues.CHR177 + "lgract*change" + GlobalValues.CHR164 + "(" + temp1 + ")-(" + temp2 + ")";

            result = formula1 + formula2 + balanceDiff;
            return result;
        }


        /// <summary>
        /// Prints one account type over a period range as a single amount column. It returns false
        /// if printing is stopped partway, in which case no totals are printed, and true once the
        /// totals for this type have been printed.
        /// </summary>
        private static Boolean Printed_Income_Statement(
                            NorveTor.SQL.Connection connection,
                            int                intActTyp,
                            decimal[]          acurTtlBal,
                            string[]           astrRptLns,
                            string             strRptHdr,
                            ref string         strDtlTxt,
                            ref int            lngTxtHgt,
                            int                intFirstPeriod,
                            int                intLastPeriod,
                            ref Boolean        blnPrintedSignFirstCol,
                            ref Boolean        blnPrintedSignSecondCol,
                            string[]           aAccountTypeBalanceGUID,
                            int                postingYear1,
                            int                postingYear2)
        {
            // Only index 1 is used; it holds the account type description passed to the type
            // header row and to the totals.
            string[] lDta = new string[2];
            // Indexed by intActTyp, so intActTyp must be below 18. The array is new on each call,
            // so it reflects only this type's accounts.
            Boolean[] a_blnHasActRecords = new Boolean[18];
            String strSql = String.Empty;
            Decimal acurEndBal = 0;
            // Index 1 holds the account label and index 2 the formatted amount; index 0 is not
            // used.
            string[] aBalanceData = new string[3];
            string rptBalanceGUIDs = string.Empty;
            int rptObjectsAdded = 0;
            string filter = string.Empty;




            // Get the account type description:
            lDta[1] = Get_Account_Type_Description(intActTyp);

            // begin printing the income statement:
            strSql = "recnum,lngnme,inactv";
            // Accounts come out in record-number order, and that is the order their rows are
            // printed.
            string select = "Select " + strSql + " FROM LgrAct Where acttyp = " + intActTyp.ToString() + " Order By Recnum";
            string[] row = new string[4];

            ZalriRix.DataAccess.RowData rowData = (Db.ReadData(connection, select));
            List<string> fieldsArray = rowData.GetFieldData();
            bool blnHeaderPrinted = false;
            bool isFirstRow = false;
            string lastReportGUID = string.Empty;
            string firstDataReportGUID = string.Empty;
            foreach (string rawRow in fieldsArray)
            {
                // row[1], row[2] and row[3] hold recnum, lngnme and inactv in the order they are
                // selected.
                row = SUtils.MBString.ConvertToStringArray(rawRow);

                // Pending UI messages are processed once per account, before the stop-light check
                // that can abandon the section.
                Application.DoEvents();

                if (PrtUtils.PrintingStopLight.IsRed)
                    return false;

                // With RptCk2 set to 1, the account number is shown before the name, separated by
                // three spaces.
                if (GlobalValues.RptCk2 == 1)
                {
                    aBalanceData[1] = row[1].Trim() + "   " + row[2];
                }
                else
                {
                    aBalanceData[1] = row[2];
                }

                acurEndBal = 0;

                // Sums the account's balance across the given period and posting-year bounds.
                acurEndBal = AccumulateAccountEndingBalance(
    connection,
    SUtils.MBString.Str_Num_Val(row[1]),
    intFirstPeriod,
    intLastPeriod,
    postingYear1,
    postingYear2);

                // With RptCk3 set to 1, the amount is rounded to whole units before it is
                // formatted and before it is added to the type total. The total is then a sum of
                // rounded amounts.
                if (GlobalValues.RptCk3 == 1)
                {
                    acurEndBal = NUtils.MBNumber.Rnd_Num(acurEndBal, 0);
                }

                // The sign flag is passed by ref, so its state carries across accounts and across
                // calls for other account types.
                aBalanceData[2] = Format_Dollar_With_Sign(acurEndBal
                                                       , GlobalValues.RptCk3
                                                       , ref blnPrintedSignFirstCol);

                // The caller owns acurTtlBal, so this type's total stays available after the
                // method returns.
                acurTtlBal[intActTyp] = acurTtlBal[intActTyp] + acurEndBal;


                // The flag is true only when the inactv column parses to 1.
                Boolean blnActFlg = (SUtils.MBString.Str_Num_Val(row[3]) == 1);

                if (!blnActFlg)
                {
                    // Any account without that flag marks the type as having records, whether or
                    // not its row gets printed.
                    a_blnHasActRecords[intActTyp] = true;
                }

                // An account is printed when its balance is at least 0.0005 in magnitude, so
                // 0.0004 counts as zero. A zero account is still printed when RptCk1 is 0 and the
                // account's inactv flag is not set.
                if ((Math.Abs(acurEndBal) >= 0.0005M || (GlobalValues.RptCk1 == 0 && !blnActFlg)))
                {
                    // The type header is written lazily, just before the first printed account. A
                    // type with no qualifying accounts gets no header here.
                    if (blnHeaderPrinted == false)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,6,2", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", astrRptLns[1], lDta, ref  strDtlTxt, ref lngTxtHgt, ref  strRptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", astrRptLns[6], lDta, ref  strDtlTxt, ref lngTxtHgt, ref  strRptHdr);
                        blnHeaderPrinted = true;
                        isFirstRow = true;
                    }

                    // The last argument names the amount field within the detail row.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*amount", astrRptLns[2], aBalanceData, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");

                    // save the report GUID for the drill down balance
                    if (isFirstRow)
                    {
                        // The GUIDs of the first and last printed detail rows bound this type's
                        // rows for the drill-down on the total. With no printed rows, both stay
                        // empty.
                        firstDataReportGUID = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                        lastReportGUID = firstDataReportGUID;
                        isFirstRow = false;
                    }
                    else
                    {
                        lastReportGUID = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    }


                    // prepare zero record table
                    rptBalanceGUIDs = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(
                                        astrRptLns[2]
                                        + GlobalValues.CrtLnf,
                                        strDtlTxt,
                                        ref rptObjectsAdded);


                    // The transaction filter takes its period bounds from the ReportObjects
                    // selections rather than from intFirstPeriod and intLastPeriod. It also
                    // restricts the transactions to this account's recnum.
                    filter = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1
                             + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2
                             + " And lgract.recnum = " + row[1].Trim();

                    // Attaches the drill-down to the account name cell. The account number is
                    // passed after Str_Num_Val parses it and ToString reformats it.
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(
                        astrRptLns[2],
                        rptBalanceGUIDs,
                        mDrillDownController,
                        ref rptObjectsAdded,
                                                    "",
                                                    "lgract*actnme",
                                                    mDrillReportRPF,
                                                    filter,
                        false,
                        SUtils.MBString.Str_Num_Val(row[1]).ToString());
                }
            }




            // Totals are printed even when no account row qualified, using the has-records flags
            // and the first and last row GUIDs gathered above.
            Print_Income_Statement_Totals(
                connection,
                intActTyp,
                acurTtlBal,
                a_blnHasActRecords,
                astrRptLns,
                strRptHdr,
                ref strDtlTxt,
                ref lngTxtHgt,
                ref blnPrintedSignFirstCol,
                ref blnPrintedSignSecondCol,
                GlobalValues.RptCk1,
                GlobalValues.RptCk3,
                lDta,
                firstDataReportGUID,
                lastReportGUID,
                aAccountTypeBalanceGUID
                   );


            return true;
        }






        /// <summary>
        /// Prints one account type with a column for each PeriodYear and a row total. Per-period
        /// totals go into acurTtlBal[type, 1..n], and the grand total goes into column 13.
        /// </summary>
        private static Boolean Printed_Income_Statement_AllPeriods(
                                    NorveTor.SQL.Connection connection,
                                    int intActTyp,
                                    decimal[,] acurTtlBal,
                                    Boolean[] accountTypeHasActiveAccount,
                                    string[] astrRptLns,
                                    string strRptHdr,
                                    ref string strDtlTxt,
                                    ref int lngTxtHgt,
                                    string[,] aAccountTypeBalanceGUID,
                                    List<PeriodYear> periodYears)
        {



            // Only index 1 is used, for the account type description.
            string[] lDta = new string[2];
            // Get the account type description:
            lDta[1] = Get_Account_Type_Description(intActTyp);

            // begin printing the income statement:
            string strSql = "recnum,lngnme,inactv";
            string select = "Select " + strSql + " FROM LgrAct Where acttyp = " + intActTyp.ToString() + " Order By Recnum";
            string[] row = new string[4];

            ZalriRix.DataAccess.RowData rowData = (Db.ReadData(connection, select));
            List<string> fieldsArray = rowData.GetFieldData();

            decimal rowEndBal = 0;
            // Index 1 is the account label, indexes 2 to 13 hold up to twelve period amounts, and
            // index 14 holds the row total.
            string[] aBalanceData = new string[15];
            string rptBalanceGUIDs = string.Empty;
            int rptObjectsAdded = 0;
            string filter = string.Empty;

            bool blnHeaderPrinted = false;
            bool blnisFirstRow = false;
            // Index 0 is unused. Indexes 1 to 13 match the twelve period columns and the total
            // column, which is why 13 GUIDs are requested below.
            string[] lastReportGUID = new string[14];
            string[] firstDataReportGUID = new string[14];

            // Starting every slot as empty means the totals receive empty strings, not nulls, when
            // no row of this type gets printed.
            for (int index = 0; index < lastReportGUID.Length; index++)
            {
                lastReportGUID[index] = string.Empty;
                firstDataReportGUID[index] = string.Empty;
            }

            foreach (string rawRow in fieldsArray)
            {
                row = SUtils.MBString.ConvertToStringArray(rawRow);

                Application.DoEvents();

                if (PrtUtils.PrintingStopLight.IsRed)
                    return false;

                if (GlobalValues.RptCk2 == 1)
                {
                    aBalanceData[1] = row[1].Trim() + " " + row[2];
                }
                else
                {
                    aBalanceData[1] = row[2];
                }

                // The parsed account number serves both the balance lookups and the drill-down
                // calls.
                decimal dNack = SUtils.MBString.Str_Num_Val(row[1]);
                rowEndBal = 0;

                int periodArrayIndex = 0;
                Boolean blnRowEndBalWasNegative = false;
                foreach (PeriodYear periodInfo in periodYears)
                {
                    decimal rowPeriodEndBalance = 0;

                    // Passing the same period and year as both bounds gives the balance for that
                    // one period alone.
                    decimal acurEndBal = AccumulateAccountEndingBalance(
                        connection,
                        dNack,
                        periodInfo.Period,
                        periodInfo.Period,
                        periodInfo.Year,
                        periodInfo.Year);

                    if (GlobalValues.RptCk3 == 1)
                    {
                        // With RptCk3 set to 1, amounts are shown in thousands. For example,
                        // 12,345.67 divided by 1000 is 12.34567, which rounds to 12.
                        rowPeriodEndBalance = NUtils.MBNumber.Rnd_Num(acurEndBal / 1000, 0);
                    }
                    else
                    {
                        rowPeriodEndBalance = NUtils.MBNumber.Rnd_Num(acurEndBal, 0);
                    }

                    periodArrayIndex++;
                    // The first period fills index 2 and the twelfth fills index 13. The
                    // "###,###,##0" format prints 1234567 as "1,234,567" and zero as "0".
                    aBalanceData[periodArrayIndex + 1] = rowPeriodEndBalance.ToString("###,###,##0");

                    // Period totals add the unrounded balance, even though the cell shows a
                    // rounded or scaled value.
                    acurTtlBal[intActTyp, periodArrayIndex] = acurTtlBal[intActTyp, periodArrayIndex] + acurEndBal;

                    rowEndBal += acurEndBal;
                    // The flag is set when any single period balance is nonzero, whatever its
                    // sign, and it decides below whether the row is printed.
                    if (acurEndBal != 0)
                    {
                        blnRowEndBalWasNegative = true;
                    }

                }

                // The row total is scaled and rounded only for display here, so rowEndBal stays
                // unrounded.
                if (GlobalValues.RptCk3 == 1)
                {
                    aBalanceData[14] = NUtils.MBNumber.Rnd_Num(rowEndBal / 1000, 0).ToString("###,###,##0");
                }
                else
                {
                    // Here rowEndBal itself is rounded, so column 13 receives a rounded total. In
                    // the thousands branch, column 13 receives the raw sum.
                    rowEndBal = NUtils.MBNumber.Rnd_Num(rowEndBal, 0);
                    aBalanceData[14] = rowEndBal.ToString("###,###,##0");
                }

                // Column 13 of the type's totals accumulates the row totals.
                acurTtlBal[intActTyp, 13] = acurTtlBal[intActTyp, 13] + rowEndBal;


                Boolean blnActFlg = (SUtils.MBString.Str_Num_Val(row[3]) == 1);
                // The account counts toward its type's active flag unless inactv parses to 1,
                // whether or not its row gets printed.
                if (blnActFlg == false)
                {
                    accountTypeHasActiveAccount[intActTyp] = true;
                }

                // A row is printed when any period balance is nonzero, with no small-value
                // tolerance. It is also printed when RptCk1 is 0 and the account's inactv flag is
                // not set.
                if (blnRowEndBalWasNegative || (GlobalValues.RptCk1 == 0 && blnActFlg == false))
                {
                    if (blnHeaderPrinted == false)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*acttyp", astrRptLns[1], lDta, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, ZalriRix.ReportManager.PageObject.eRowType.eSecurityRow);
                        blnHeaderPrinted = true;
                        blnisFirstRow = true;
                    }

                    // The fields are the account name, twelve period amount fields and a total.
                    // The second list names the thirteen amount fields.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection,
                        "lgract*actnme,lgract*amount,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,"
                        + "lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,"
                        + "lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl"
                        , astrRptLns[2]
                        , aBalanceData, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*amount,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,"
                        + "lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,"
                        + "lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl");

                    // save the report GUIDs for the drill down balance
                    if (blnisFirstRow)
                    {
                        // GetLastReportGUIDs returns a comma-separated list. Str_Nxt_Stx removes
                        // one GUID per pass, filling slots 1 to 13 in column order.
                        var rptGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(13);
                        for (int index = 1; index < firstDataReportGUID.Length; index++)
                        {
                            firstDataReportGUID[index] = SUtils.MBString.Str_Nxt_Stx(ref rptGuids, ",");
                            lastReportGUID[index] = firstDataReportGUID[index];
                        }

                        blnisFirstRow = false;
                    }
                    else
                    {
                        var rptGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(13);
                        for (int index = 1; index < lastReportGUID.Length; index++)
                        {
                            lastReportGUID[index] = SUtils.MBString.Str_Nxt_Stx(ref rptGuids, ",");
                        }
                    }

                    // Collects the GUIDs of the detail rows just added, which the drill-down calls
                    // below then use.
                    var rptBalanceGUIDsArray = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(
                                    astrRptLns[2]
                                    + GlobalValues.CrtLnf,
                                    strDtlTxt,
                                    ref rptObjectsAdded);

                    // A second pass over the periods attaches a drill-down to each period cell,
                    // using the same order as the amounts.
                    string firstPeriodInRange = string.Empty;
                    string lastPeriodInRange = string.Empty;
                    var index2 = 0;
                    foreach (PeriodYear periodInfo in periodYears)
                    {
                        string periodYearSelection = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(periodInfo.Period, periodInfo.Year);

                        // Each period cell drills into transactions for exactly that period and
                        // this account.
                        filter = "lgrtrn.actprd = " + periodYearSelection
                                 + " And lgract.recnum = " + row[1].Trim();

                        string reportFieldToUpdate = string.Empty;

                        index2++;
                        // Within the first twelve periods, the end of the total range follows each
                        // period in turn.
                        if (index2 <= 12)
                        {
                            lastPeriodInRange = periodYearSelection;
                        }
                        switch (index2)
                        {
                            // The first period also sets the start of the total column's
                            // drill-down range.
                            case 1:
                                reportFieldToUpdate = "lgract*amount";
                                firstPeriodInRange = periodYearSelection;
                                break;
                            case 2:
                                reportFieldToUpdate = "lgract*amtpr2";
                                break;
                            case 3:
                                reportFieldToUpdate = "lgract*amtpr3";
                                break;
                            case 4:
                                reportFieldToUpdate = "lgract*amtpr4";
                                break;
                            case 5:
                                reportFieldToUpdate = "lgract*amtpr5";
                                break;
                            case 6:
                                reportFieldToUpdate = "lgract*amtpr6";
                                break;
                            case 7:
                                reportFieldToUpdate = "lgract*amtpr7";
                                break;
                            case 8:
                                reportFieldToUpdate = "lgract*amtpr8";
                                break;
                            case 9:
                                reportFieldToUpdate = "lgract*amtpr9";
                                break;
                            case 10:
                                reportFieldToUpdate = "lgract*amtp10";
                                break;
                            case 11:
                                reportFieldToUpdate = "lgract*amtp11";
                                break;
                            // The end of the total range is the last period, up to the twelfth.
                            case 12:
                                reportFieldToUpdate = "lgract*amtp12";
                                lastPeriodInRange = periodYearSelection;
                                break;
                            // Periods after the twelfth get no field name, and the call below
                            // receives an empty string for them.
                            default:
                                break;
                        }

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(
                            astrRptLns[2],
                            rptBalanceGUIDsArray,
                            mDrillDownController,
                            ref rptObjectsAdded,
                            "",
                            reportFieldToUpdate,
                            mDrillReportRPF,
                            filter,
                            true,
                            dNack.ToString());
                    }


                    // The total column drills down across the whole range, from the first to the
                    // last period.
                    filter = "lgrtrn.actprd Between "
                             + firstPeriodInRange
                             + " And "
                             + lastPeriodInRange
                             + " And lgract.recnum = " + row[1].Trim();

                    // The total cell's drill-down covers the span from the first period to the
                    // last tracked period.
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(
                        astrRptLns[2],
                        rptBalanceGUIDsArray,
                        mDrillDownController,
                        ref rptObjectsAdded,
                        "",
                        "lgract*amtttl",
                        mDrillReportRPF,
                        filter,
                        true,
                        dNack.ToString());
                }
            }

            // Print totals for this account type.
            Print_Income_Statement_Totals_AllPeriods(
                connection,
                intActTyp,
                acurTtlBal,
                accountTypeHasActiveAccount,
                astrRptLns,
                strRptHdr,
                ref strDtlTxt,
                ref lngTxtHgt,
                GlobalValues.RptCk1,
                lDta,
                aAccountTypeBalanceGUID,
                        firstDataReportGUID,
                        lastReportGUID);
            // Returning true tells the caller that this type, including its totals, was fully
            // printed.
            return true;
        }


        /// <summary>
        /// Forwards to the two-argument overload, with null as the second argument.
        /// </summary>
        public static void Rpt02040021(string[] RptLns)
        {
            Rpt02040021(RptLns, null);
        }


    }
}
