using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.Reporting
{

	/// <summary>
	/// This class contains all of reports for Reports/Financials
	/// </summary>
    public partial class AccountingReports
    {
        #region Support Functions

        //When both Balance Sheets are Printed, this function should be used to build the 
        //readListDefn, The difference row needs a special formula to calculate difference
        //between total assets and liabilities and equity
        private static string BuildBalanceSheetExcelDifferenceFormula(string formula1, string formula2)
        {
            string formula = string.Empty;

            string strFormula1 = formula1;
            // Removes the leading token, up to and including the CHR164 separator, from each
            // formula so only the expression part goes into the difference.
            MBString.Str_Nxt_Stx(ref strFormula1, GlobalValues.CHR164);
            string strFormula2 = formula2;
            MBString.Str_Nxt_Stx(ref strFormula2, GlobalValues.CHR164);

            // Builds the difference as (first)-(second) and tags it with lgract*change, so it can
            // be appended as one more definition after the two source formulas.
            string difference = GlobalValues.CHR177 + "lgract*change" + GlobalValues.CHR164 + "(" + strFormula1 + ")-(" + strFormula2 + ")";
            
            // The order matters: the difference entry comes after the two formulas it refers to.
            formula = formula1 + formula2 + difference;

            return formula;
        }

        #region Unformatted Functions

        /// <summary>
        /// This function prints a row of Income statement, it calculates the total income/expenses as well
        /// </summary>
        private static bool Printed_Income_Statement(int intActTyp, decimal[] acurTtlBal,
            string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt,
            int intFirstPeriod, int intLastPeriod, ref bool blnPrintedSignFirstCol,
            ref bool blnPrintedSignSecondCol, string[] aAccountTypeBalanceGUID,
            int postingYear1, int postingYear2)
        {
            string[] arrString = new string[2];
            int lngStatus = 0;
            string strFields = string.Empty;
            decimal curEndingBalance = 0;
            int intRstNum = 0;
            string[] strRcd = new string[3];
            int lngBottomTxtHgt = 0;

            arrString[1] = Get_Account_Type_Description(intActTyp);
            strFields = "recnum,lngnme";
            string strSelectStatement = "Select " + strFields + " " +
                " FROM LgrAct Where acttyp = " + intActTyp + " Order By Recnum";

            //Open query, the first row is not used, in this case to keep consistency on
            //FormatDbFunctions
            string[] arrUnformattedRow = new string[3];
            int[] arrBinaryFieldLocation = new int[2];
            string[] arrFields = new string[2];
            lngStatus = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strSelectStatement, arrUnformattedRow, ref strFields, ref intRstNum, ref arrBinaryFieldLocation, ref arrFields, ref lngStatus);

            bool blnPrinted1 = false;
            // for rpl mul lvl grp GUIDs
            bool blnPrinted2 = false;
            string strLastActtypGUID = string.Empty;
            string strLastCredLgractACTNMEandAmountGUID = string.Empty;

            while (lngStatus != 0)
            {
                // Lets the UI handle events, such as a stop request, during a long account loop.
                Application.DoEvents();
                // On a stop request the query is closed before returning false, so no recordset is
                // left open; totals for the section are not printed.
                if (PrintingStopLight.IsRed)
                {
                    lngStatus = CBFunctions.Dbs_Cls_Qry(ref intRstNum, arrFields);

                    return false;
                }

                if (GlobalValues.RptCk2 == 1)
                {
                    strRcd[1] = arrUnformattedRow[1].Trim() + "   " + arrUnformattedRow[2];
                }
                else
                {
                    strRcd[1] = arrUnformattedRow[2];
                }

                curEndingBalance = 0;
                curEndingBalance = AccumulateAccountEndingBalance(MBString.Str_Num_Val(arrUnformattedRow[1]), intFirstPeriod, intLastPeriod, postingYear1, postingYear2);

                
                // With RptCk3 set, the balance is rounded before it is summed, so the section
                // total equals the sum of the printed whole-unit figures.
                if (GlobalValues.RptCk3 == 1)
                {
                    curEndingBalance = MBNumber.Rnd_Num(curEndingBalance, 0);
                }
                strRcd[2] = Format_Dollar_With_Sign(curEndingBalance, GlobalValues.RptCk3, ref blnPrintedSignFirstCol);

                // acurTtlBal are summed
                acurTtlBal[intActTyp] += curEndingBalance;


                // if account is not rpl mul lvl grp util and 
                // if balance is greater .0005 then print the row
                if (Math.Abs(curEndingBalance) >= .0005m || GlobalValues.RptCk1 == 0)
                {
                    //Print the account type, only once
                    if (!blnPrinted1)
                    {
                        ReportUtilities.Rpt_Wid_Orp("1,6,2", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str("lgract*acttyp", astrRptLns[1], arrString, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], arrString, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                        blnPrinted1 = true;
                        blnPrinted2 = true;

                    }

                    ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount", astrRptLns[2], strRcd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*amount");
                    // The first printed row's GUID is kept as the section's type GUID; later rows
                    // only update the last-row GUID that the totals link to.
                    if (blnPrinted2)
                    {
                        strLastActtypGUID = ReportUtilities.GetLastReportGUID();
                        strLastCredLgractACTNMEandAmountGUID = strLastActtypGUID;
                        blnPrinted2 = false;
                    }
                    else
                    {
                        strLastCredLgractACTNMEandAmountGUID = ReportUtilities.GetLastReportGUID();
                    }
                    //Drill Down Code
                    //we need to reparce multiple lined objects simulataniously because the drilldown has to find the corresponding comprobar and readlistdefn item
                    //without doing it while we are reparsing we would have no way of knowing which lines were from a single debit or credit.
                    //this will also uncode the multi lined object
                    string bottomDetailRows = ReportUtilities.GetBottomDetailRows(astrRptLns[2] + GlobalValues.CrtLnf, strDtlTxt, ref lngBottomTxtHgt);

                    // The drilldown covers the whole selected period range, matching the single
                    // balance column.
                    string strDrilldownFilter = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
                        ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + arrUnformattedRow[1].Trim();

                    ReportUtilities.CodedReportMiracleWorker(astrRptLns[2], bottomDetailRows, mDrillDownController, ref lngBottomTxtHgt, "",
                        "lgract*actnme", mDrillReportRPF, strDrilldownFilter, false, MBString.Str_Num_Val(arrUnformattedRow[1]).ToString());
     
                }


                // Fetching the next row is the only place lngStatus changes inside the loop; a
                // zero status ends it.
                lngStatus = CBFunctions.Dbs_Nxt_Qry(0, arrUnformattedRow, strFields, intRstNum, arrBinaryFieldLocation, arrFields);
            }

            lngStatus = CBFunctions.Dbs_Cls_Qry(ref intRstNum, arrFields);

            //Calculates and Print Totals for Income or Expenses Section
            Print_Income_Statement_Totals(intActTyp, acurTtlBal, astrRptLns, strRptHdr,
                ref strDtlTxt, ref lngTxtHgt, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol,
                GlobalValues.RptCk1, GlobalValues.RptCk3, arrString, strLastActtypGUID, 
                strLastCredLgractACTNMEandAmountGUID, aAccountTypeBalanceGUID);

            return true;

        }
        private static bool Printed_Income_Statement_AllPeriods(int intActTyp, decimal[,] acurTtlBal,
            string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt,
            string[,] aAccountTypeBalanceGUID, System.Collections.Generic.List<PeriodYear> periodYears)
        {
            string[] arrString = new string[2];
            int lngStatus = 0;
            string strFields = string.Empty;
            int intRstNum = 0;
            // all col (acct name and 14 periods)
            string[] strRcd = new string[15];
            int lngBottomTxtHgt = 0;

            arrString[1] = Get_Account_Type_Description(intActTyp);
            strFields = "recnum,lngnme";
            string strSelectStatement = "Select " + strFields + " " +
                " FROM LgrAct Where acttyp = " + intActTyp + " Order By Recnum";

            //Open query, the first row is not used, in this case to keep consistency on
            //FormatDbFunctions
            string[] arrUnformattedRow = new string[3];
            int[] arrBinaryFieldLocation = new int[4];
            string[] arrFields = new string[4];
            lngStatus = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strSelectStatement, arrUnformattedRow, ref strFields, ref intRstNum, ref arrBinaryFieldLocation, ref arrFields, ref lngStatus);

            bool blnPrinted1 = false;
            // for rpl mul lvl grp GUIDs
            bool blnPrinted2 = false;
            bool blnPrinted3 = false;

            // all col (all GUIDs for all 14 periods + 1)
            string[] strLastActtypGUID = new string[14];
            string[] strLastCredLgractACTNMEandAmountGUID = new string[14];


            // The arrays start as empty strings so the totals get empty GUIDs, not nulls, when no
            // account row is printed.
            for (int n = 0; n < strLastActtypGUID.Length; n++)
            {
                strLastActtypGUID[n] = string.Empty;
                strLastCredLgractACTNMEandAmountGUID[n] = string.Empty;
            }

            while (lngStatus != 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    lngStatus = CBFunctions.Dbs_Cls_Qry(ref intRstNum, arrFields);

                    return false;
                }

                if (GlobalValues.RptCk2 == 1)
                {
                    // prints the account code before the acct name
                    strRcd[1] = arrUnformattedRow[1].Trim() + " " + arrUnformattedRow[2];
                }
                else
                {
                    strRcd[1] = arrUnformattedRow[2];
                }

                // for drilldown, curAccountRecordNumbers wont have leading spaces
                decimal curAccountRecordNumbers = MBString.Str_Num_Val(arrUnformattedRow[1]);

                decimal curEndingBalance = 0; ;
                int allColIndex = 0;


                // Reset for each account so that a non-zero period in one account does not cause a
                // later all-zero account to be shown.
                blnPrinted2 = false;
                foreach (PeriodYear periodYear in periodYears)
                {
                    decimal curPeriodBalance = new decimal(0);

                    // Each column covers a single period of a single year, so a list spanning a
                    // year end still yields one balance per month.
                    decimal curTemp = AccumulateAccountEndingBalance(curAccountRecordNumbers, periodYear.Period, periodYear.Period, periodYear.Year, periodYear.Year);

                    // Monthly figures are always rounded to whole units here, regardless of
                    // RptCk3, because the month-by-month layout prints with no decimals.
                    curPeriodBalance = MBNumber.Rnd_Num(curTemp, 0);

                    // assign period balance

                    allColIndex++;
                    // Column 2 holds the first period and the name sits in column 1, so with 12
                    // periods the months fill columns 2 to 13; more than 13 periods would index
                    // past the 15-slot record.
                    strRcd[allColIndex + 1] = curPeriodBalance.ToString("###,###,##0");


                    // acurTtlBal are summed per period
                    acurTtlBal[intActTyp, allColIndex] += curTemp;
                    curEndingBalance += curTemp;

                    // if any period balance is not zero
                    if (curTemp != 0)
                    {
                        // mark to print the account
                        blnPrinted2 = true;
                    }

                }

                // get total for year
                curEndingBalance = MBNumber.Rnd_Num(curEndingBalance, 0);
                // Slot 14 is the last slot of the record and matches the lgract*amtttl column, the
                // final field in the field list below.
                strRcd[15 - 1] = curEndingBalance.ToString("###,###,##0");
                // The year-total column sums the unrounded period balances and rounds once, so it
                // can differ from the sum of the rounded monthly figures shown in the same row;
                // slot 13 of the type totals holds this year total.
                acurTtlBal[intActTyp, 14 - 1] += curEndingBalance;

                // if account not rpl mul lvl grp util and
                // if any balance is not zero then print the row
                if (blnPrinted2 || GlobalValues.RptCk1 == 0)
                {
                    //Print the account type, only once
                    if (!blnPrinted1)
                    {
                        ReportUtilities.Rpt_Wid_Orp("1,2,3", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                        ReportUtilities.Rpt_Usg_Str("lgract*acttyp", astrRptLns[1], arrString, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, PageObject.eRowType.BeginningOfPage);
                        blnPrinted1 = true;
                        blnPrinted3 = true;

                    }

                    ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*amount,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl",
                        astrRptLns[2], strRcd, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr,
                        "lgract*amount,lgract*amtpr2,lgract*amtpr3,lgract*amtpr4,lgract*amtpr5,lgract*amtpr6,lgract*amtpr7,lgract*amtpr8,lgract*amtpr9,lgract*amtp10,lgract*amtp11,lgract*amtp12,lgract*amtttl");



                    // Only the first printed account of the section records its GUIDs as the type
                    // GUIDs; every printed row updates the last-row GUIDs that the totals use.
                    if (blnPrinted3)
                    {
                        // The row just printed produced 13 linked cells (12 months plus the
                        // total); their GUIDs fill slots 1 to 13, and slot 0 stays empty.
                        string guids = ReportUtilities.GetLastReportGUIDs(13);
                        for (int n = 1; n < strLastActtypGUID.Length; n++)
                        {
                            strLastActtypGUID[n] = MBString.Str_Nxt_Stx(ref guids, ",");
                            strLastCredLgractACTNMEandAmountGUID[n] = strLastActtypGUID[n];
                        }
                        blnPrinted3 = false;
                    }
                    else
                    {
                        string guids = ReportUtilities.GetLastReportGUIDs(13);
                        for (int n = 1; n < strLastCredLgractACTNMEandAmountGUID.Length; n++)
                        {
                            strLastCredLgractACTNMEandAmountGUID[n] = MBString.Str_Nxt_Stx(ref guids, ",");
                        }
                    }
                    //Drill Down Code
                    //we need to reparce multiple lined objects simulataniously because the drilldown has to find the corresponding comprobar and readlistdefn item
                    //without doing it while we are reparsing we would have no way of knowing which lines were from a single debit or credit.
                    //this will also uncode the multi lined object
                    string bottomDetailRows = ReportUtilities.GetBottomDetailRows(astrRptLns[2] + GlobalValues.CrtLnf, strDtlTxt, ref lngBottomTxtHgt);

                    //        Drilldown Code:
                    // ===============================================
                    // 1) for every month make filter and link
                    //      - note that the STR_ReportObjects.PeriodYearSelection for each month will be different now
                    // 
                    // 2) after the month loop is complete make filter to link the Amtttl column
                    //      - note that the STR_ReportObjects.PeriodYearSelection for this filter is between the first and last columns of the above month data
                    //

                    // 1) month loop
                    // ===============================================
                    string periodRange1 = string.Empty;
                    string periodRange2 = string.Empty;
                    int cnt = 0;
                    foreach (PeriodYear periodYear in periodYears)
                    {

                        string periodRange = ReportUtilities.SetPeriodYearSelection(periodYear.Period, periodYear.Year);

                        string strDrilldownFilter = "lgrtrn.actprd = " + periodRange + " And lgract.recnum = " + arrUnformattedRow[1].Trim();


                        // set the column name

                        string columnName = string.Empty;

                        cnt ++;
                        // Column names follow the order of periodYears, so the list must be in
                        // display order; any period after the twelfth gets an empty column name.
                        switch (cnt)
                        {
                            case 1:
                                columnName = "lgract*amount";
                                // The first and twelfth periods become the bounds of the
                                // year-total drilldown range.
                                periodRange1 = periodRange;
                                break;
                            case 2:
                                columnName = "lgract*amtpr2";
                                break;
                            case 3:
                                columnName = "lgract*amtpr3";
                                break;
                            case 4:
                                columnName = "lgract*amtpr4";
                                break;
                            case 5:
                                columnName = "lgract*amtpr5";
                                break;
                            case 6:
                                columnName = "lgract*amtpr6";
                                break;
                            case 7:
                                columnName = "lgract*amtpr7";
                                break;
                            case 8:
                                columnName = "lgract*amtpr8";
                                break;
                            case 9:
                                columnName = "lgract*amtpr9";
                                break;
                            case 10:
                                columnName = "lgract*amtp10";
                                break;
                            case 11:
                                columnName = "lgract*amtp11";
                                break;
                            case 12:
                                columnName = "lgract*amtp12";
                                // for amtttl col
                                periodRange2 = periodRange;
                                break;

                        }

                        ReportUtilities.CodedReportMiracleWorker(astrRptLns[2], bottomDetailRows, mDrillDownController, ref lngBottomTxtHgt, "",
                            columnName, mDrillReportRPF, strDrilldownFilter, true, curAccountRecordNumbers.ToString());
                    }                    

                    // 2) make filter to link the Amtttl column
                    // ===============================================
                    string strDrilldownFilter2 = "lgrtrn.actprd Between " + periodRange1 + " And " + periodRange2 + " And lgract.recnum = " + arrUnformattedRow[1].Trim();

                    ReportUtilities.CodedReportMiracleWorker(astrRptLns[2], bottomDetailRows, mDrillDownController, ref lngBottomTxtHgt, "",
                        "lgract*amtttl", mDrillReportRPF, strDrilldownFilter2, true, curAccountRecordNumbers.ToString());

                }


                lngStatus = CBFunctions.Dbs_Nxt_Qry(0, arrUnformattedRow, strFields, intRstNum, arrBinaryFieldLocation, arrFields);
            }

            lngStatus = CBFunctions.Dbs_Cls_Qry(ref intRstNum, arrFields);

            //Calculates and Print Totals for Income or Expenses Section
            Print_Income_Statement_Totals_AllPeriods(intActTyp, acurTtlBal, astrRptLns, strRptHdr,
                ref strDtlTxt, ref lngTxtHgt,
                GlobalValues.RptCk1, arrString, aAccountTypeBalanceGUID, strLastActtypGUID, strLastCredLgractACTNMEandAmountGUID);

            return true;

        }

		#endregion
		#endregion
		#region ReportNumber="02040021"

		/// <summary>
		/// 02040021 - Income statement etc
		/// </summary>

		public static void Rpt02040021(String[] RptLns)
		{
			Rpt02040021(RptLns, null);
		}

		#endregion
	}

}
