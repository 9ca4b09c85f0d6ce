/*
 * Prints a ledger account activity statement with one row per account. The row shows the account's
 * beginning balance, its debit and credit totals, and its ending balance over the selected period
 * range. The two-argument method first verifies the period and narrows the report query to account
 * numbers. It then validates the field list and reads the accounts. For each account it works out
 * the opening balance, sums that account's transaction lines and prints the row with a drill-down
 * filter. A single open connection, the shared report header string and the first and last cell
 * GUIDs carry state across accounts until the grand total line closes the report.
 */
using System;
using System.Collections.Generic;

using NorveTor.SQL;

using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using Sage.Diagnostics;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        #region Statements
        public static void Rpt02040041(string[] RptLns, Controller drillDownController)
        {
            string strBase = string.Empty;
            // These arrays are filled and read from index 1, so each is sized one past its highest
            // used slot and slot 0 stays unused.
            string[] strDetail = new string[(6 + 1)];
            string[] strGrand = new string[(3 + 1)];
            decimal[] decGrand = new decimal[(3 + 1)];
            string[] strTemp = new string[(10 + 1)];
            string[] strData;
            string strFld = string.Empty;
            string strCons = string.Empty;
            string strSum = string.Empty;
            int intPrd1 = 0;
            int intPrd2 = 0;
            string strHeader = string.Empty;
            string strTemp1 = string.Empty;
            int intLen = 0;
            string strTemp2 = string.Empty;
            string strFld1 = string.Empty;
            int intErrorCode = 0;
            int intCount = 0;
            string strSql = string.Empty;
            decimal decBalance = 0;
            string strBegbal;
            decimal decTemp3 = 0;
            int intNormal = 0;
            int intPO;
            int intRecordCount = 0;
            decimal decAccount = 0;
            decimal decTemp2 = 0;
            decimal decTemp4 = 0;
            decimal decTemp5 = 0;

            int iTemp = 0;
            int intYear1 = 0;
            int intYear2 = 0;

            string strTemp10 = string.Empty;

            string strFirstDebit = string.Empty;
            string strLastDebit = string.Empty;
            string strFirstCredit = string.Empty;
            string strLastCredit = string.Empty;
            string strFirstBalance = string.Empty;
            string strLastBalance = string.Empty;
            string strTotals = string.Empty;

            // The drill-down controller and the 02040021.RPF report are stored in class fields and
            // passed on for every printed account row.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02040021.RPF";

            try
            {
                // One connection serves the account query, the beginning balance lookups and each
                // account's detail query, and it is disposed when the report ends or fails.
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //  Verify Period                
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        // A nonzero result from the period check ends the report quietly, before
                        // any query runs.
                        return;
                    }

                    strHeader = GlobalValues.RptHdr;

                    intLen = 0;
                    strTemp2 = GlobalValues.RptHdr;

                    // Each pass adds a numeric tab-delimited value from the header to intLen and
                    // consumes text up to the next line break, so intLen ends up totalling that
                    // value over every header line.
                    while (strTemp2.Length > 0)
                    {
                        intLen = (int)(intLen + (MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strTemp2, "\t"))));
                        strTemp1 = MBString.Str_Nxt_Str(2, ref strTemp2, GlobalValues.CrtLnf);
                    }

                    // IndexOf plus one gives a 1-based position, so 0 means the query never
                    // references LGRTRN.ACTPRD; an index of 40 gives 41.
                    intPO = GlobalValues.RptSql.ToUpper().IndexOf("LGRTRN.ACTPRD") + 1;

                    if (intPO > 0)
                    {
                        string strWhere = string.Empty;
                        ReportUtilities.Rpt_Whr_Rpt(cnn, "lgract.recnum", ref strWhere, true);

                        iTemp = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;

                        // The text before WHERE is kept, and the filter built on lgract.recnum
                        // replaces the original one, with rows ordered by account number.
                        strBase = ReportUtilities.BuildNewQuery(GlobalValues.RptSql.Substring(0, iTemp - 1), strWhere, " order by lgract.recnum");
                    }

                    strFld = GlobalValues.AllFld;

                    strFld = strFld + ",lgract.begbal";
                    strFld = strFld + ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
                    strSum = StandardReports.Rpt_Fld_Clc();
                    strCons = StandardReports.Rpt_Whr_Fld();
                    // The computed-field and constraint-field strings are appended after the
                    // beginning balance and transaction columns.
                    strFld = strFld + strSum + strCons;

                    if (StandardReports.Rpt_Chk_Scr(ref strFld) == -1)
                    {
                        // A -1 from the screen check turns the stop light red and returns without
                        // printing anything.
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    Boolean blnFirstRow = false;

                    if (string.IsNullOrEmpty(strBase))
                    {
                        // When the query has no period column, strBase is still empty and the
                        // report query runs unchanged.
                        strBase = GlobalValues.RptSql;
                    }

                    RowData rdSet = cnn.ReadData(strBase, false, out strFld1, false, false);

                    List<string> rstRecordset = rdSet.GetFieldData();
                    intRecordCount = rstRecordset.Count;

                    // The field count is one more than the number of commas, so "a,b,c" gives 3.
                    intCount = MBString.Str_Ins_Cnt(strFld1, ",") + 1;
                    
                    strData = new String[intCount + 1];

                    if (intRecordCount == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        // Zero accounts raises NoRecordsFoundException, which the handler below
                        // logs and rethrows unchanged.
                        throw new NoRecordsFoundException();
                    }

                    strFirstDebit = string.Empty;
                    strLastDebit = string.Empty;
                    strFirstCredit = string.Empty;
                    strLastCredit = string.Empty;
                    strFirstBalance = string.Empty;
                    strLastBalance = string.Empty;
                    intYear1 = 0;
                    intYear2 = 0;

                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out intPrd1, out intYear1);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out intPrd2, out intYear2);

                    // No period selected: report the whole current fiscal year
                    if (intPrd1 == 0)
                    {
                        intYear1 = ReportUtilities.GetCurrentFiscalYear();
                        intYear2 = intYear1;
                        intPrd1 = 1;
                        intPrd2 = 12;
                        // The defaults are also written back into the selections, because the
                        // detail query and the drill-down filter read the selections rather than
                        // intPrd1 and intPrd2.
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    foreach (string strRec in rstRecordset)
                    {                        

                        strData = MBString.ConvertToStringArray(strRec);

                        // Pending UI messages are processed here so the stop light can turn red
                        // partway through; the report then returns without printing totals.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        decAccount = MBString.Str_Num_Val(strData[1]);

                        // A value of 1 in the third field marks the account's natural sign as
                        // positive; any other value flips debits minus credits to negative.
                        if (MBString.Str_Num_Val(strData[3]) == decimal.One)
                        {
                            intNormal = 1;
                        }
                        else
                        {
                            intNormal = -1;
                        }

                        decBalance = 0;

                        // Getting BegBal for the account depending on the report criteria
                        strBegbal = MiddleMan.GetField(cnn, "lgract", "begbal,acttyp", decAccount.ToString(), "recnum");
            
                        // GetField returns the begbal and acttyp values tab-separated, in that
                        // order, so the first piece is the stored beginning balance and the second
                        // is the account type.
                        decTemp2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strBegbal, "\t"));
                        iTemp =  (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strBegbal, "\t"));

                        // Types below 11 take the closing balance of the period just before the
                        // range, while types 11 and above are built up by
                        // AccumulateAccountBeginningBalance from the start period and year.
                        if (iTemp < 11)
                        {
                            // Period 1 has no earlier period in its own year, so the opening
                            // balance comes from period 12 of the year before.
                            if (intPrd1 == 1)
                            {
                                // the account's own beginning balance applies when the selected year follows the period zero year
                                if (decAccount == GlobalValues.LgrDed[9] && intYear1 - 1 == ReportUtilities.GetPeriodZeroYear(cnn))
                                {
                                    decBalance = decTemp2;
                                }
                                else
                                {
                                    // If intPrd1 is 1 and intYear1 is year Y, this reads period 12
                                    // of year Y-1.
                                    decBalance = GetAccountPeriodBalance(cnn, decAccount, 12, intYear1 - 1);
                                }
                            }
                            else
                            {
                                // A start period of 4 takes the balance at the end of period 3 in
                                // the same year.
                                decBalance = GetAccountPeriodBalance(cnn, decAccount, intPrd1 - 1, intYear1);
                            }
                        }
                        else
                        {
                            decBalance = AccumulateAccountBeginningBalance(cnn, decAccount, intPrd1, intYear1);
                        }

                        // Column 1 joins the first two account fields with a space, and column 2
                        // holds the formatted opening balance.
                        strTemp[1] = strData[1].Trim() + " " + strData[2].Trim();
                        strTemp[2] = MBString.Str_Fmt_Cur(decBalance);

                        strFld = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";

                        // The filter limits transactions to posting periods between the two
                        // period-year selections.
                        string strPeriodYear = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                        strSql = "Select " + strFld + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + decAccount.ToString() + " And lgrtrn.status < 3 And " + strPeriodYear;                        

                        RowData rd = cnn.ReadData(strSql, true, false);

                        List<string> rstDetail = rd.GetFieldData();

                        // The running balance starts at the opening balance, while the debit and
                        // credit totals restart at zero for each account.
                        decTemp3 = decBalance;
                        decTemp4 = 0;
                        decTemp5 = 0;

                        // When RptCk1 is nonzero, accounts with no transactions in the range are
                        // neither printed nor added to the grand totals.
                        if (rstDetail.Count > 0 || GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Wid_Orp(cnn, "1,2,3", RptLns, GlobalValues.RptHdr, ref strHeader, ref intLen);

                            foreach (string strRow in rstDetail)
                            {
                                strDetail = MBString.ConvertToStringArray(strRow);

                                // use intNormal to make credit negitive
                                decTemp3 = ((MBString.Str_Num_Val(strDetail[5]) - MBString.Str_Num_Val(strDetail[6])) * intNormal) + decTemp3;

                                decTemp4 = decTemp4 + MBString.Str_Num_Val(strDetail[5]);
                                decTemp5 = decTemp5 + MBString.Str_Num_Val(strDetail[6]);
                            }

                            strTemp[3] = MBString.Str_Fmt_Cur(decTemp4);
                            strTemp[4] = MBString.Str_Fmt_Cur(decTemp5);
                            strTemp[5] = MBString.Str_Fmt_Cur(decTemp3);

                            // The first printed account fixes the first GUIDs of the debit, credit
                            // and balance cells, and every later account only moves the last
                            // GUIDs. This lets the grand total line sum the whole range of cells.
                            if (!blnFirstRow)
                            {
                                blnFirstRow = true;

                                ReportUtilities.Rpt_Usg_Str(cnn, "lgtnln*lgract,lgtnln*begbal,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", RptLns[1], strTemp, ref strHeader, ref intLen, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal");

                                // The three GUIDs are read in the same order as the debit, credit
                                // and ending balance columns named as the last argument of the row
                                // call.
                                string strGuids = ReportUtilities.GetLastReportGUIDs(3);
                                strFirstDebit = MBString.Str_Nxt_Stx(ref strGuids, ",");
                                strLastDebit = strFirstDebit;
                                strFirstCredit = MBString.Str_Nxt_Stx(ref strGuids, ",");
                                strLastCredit = strFirstCredit;
                                strFirstBalance = MBString.Str_Nxt_Stx(ref strGuids, ",");
                                strLastBalance = strFirstBalance;
                            }
                            else
                            {
                                ReportUtilities.Rpt_Usg_Str(cnn, "lgtnln*lgract,lgtnln*begbal,lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", RptLns[1], strTemp, ref strHeader, ref intLen, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal");

                                string strGuids = ReportUtilities.GetLastReportGUIDs(3);
                                strLastDebit = MBString.Str_Nxt_Stx(ref strGuids, ",");
                                strLastCredit = MBString.Str_Nxt_Stx(ref strGuids, ",");
                                strLastBalance = MBString.Str_Nxt_Stx(ref strGuids, ",");
                            }

                            strTemp10 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strHeader, ref intErrorCode);

                            // The drill-down filter pairs the period range with this account's
                            // record number, so drilling opens only this account's transactions.
                            strFld = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + strData[1].Trim();

                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strTemp10, mDrillDownController, ref intErrorCode, "", "lgtnln*lgract", mDrillReportRPF, strFld, false);

                            // The grand ending balance is the sum of each printed account's ending
                            // balance.
                            decGrand[1] = decGrand[1] + decTemp4;
                            decGrand[2] = decGrand[2] + decTemp5;
                            decGrand[3] = decGrand[3] + decTemp3;
                        }

                        // The data array is replaced with a fresh one of the same length before
                        // the next account row is parsed.
                        strData = new string[strData.GetUpperBound(0) + 1];
                    }

                    ReportUtilities.Rpt_Wid_Orp(cnn, "2,3", RptLns, GlobalValues.RptHdr, ref strHeader, ref intLen);
                    ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[2], strGrand, ref strHeader, ref intLen, ref GlobalValues.RptHdr);

                    strGrand[1] = MBString.Str_Fmt_Cur(decGrand[1]);
                    strGrand[2] = MBString.Str_Fmt_Cur(decGrand[2]);
                    strGrand[3] = MBString.Str_Fmt_Cur(decGrand[3]);

                    // Each total piece names a column and wraps its first-to-last GUID range in
                    // Sum, with the pieces joined by CHR177. If no account was printed, every GUID
                    // is empty and strTotals stays empty.
                    strTotals = string.Empty;
                    if (strFirstDebit.Length > 0 && strLastDebit.Length > 0)
                    {
                        strTotals = "lgtnln*dbtamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + strFirstDebit + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + strLastDebit + GlobalValues.CHR167 + ")";
                    }
                    if (strFirstCredit.Length > 0 && strLastCredit.Length > 0)
                    {
                        strTotals = strTotals + GlobalValues.CHR177 + "lgtnln*crdamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + strFirstCredit + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + strLastCredit + GlobalValues.CHR167 + ")";
                    }
                    if (strFirstBalance.Length > 0 && strLastBalance.Length > 0)
                    {
                        strTotals = strTotals + GlobalValues.CHR177 + "lgtnln*endbal" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + strFirstBalance + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + strLastBalance + GlobalValues.CHR167 + ")";
                    }

                    // The grand totals line receives the GUID formulas together with the
                    // accumulated numbers.
                    ReportUtilities.Rpt_Usg_Str(cnn, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", RptLns[3], strGrand, ref strHeader, ref intLen, ref GlobalValues.RptHdr, "lgtnln*dbtamt,lgtnln*crdamt,lgtnln*endbal", strTotals);
                    ReportUtilities.Rpt_End_Rpt(cnn, ref strHeader);
                }
            }

            //  Exception Handling
            catch (CustomErrorException errEx)
            {
                // Custom errors are logged and rethrown as they are, so they are not wrapped a
                // second time by the general handler.
                Log.Exception(errEx, "", "");
                throw errEx;
            }

            catch (NoRecordsFoundException errEx)
            {
                Log.Exception(errEx, "", "");
                throw errEx;
            }

            catch (Exception err)
            {
                // Any other failure is logged and wrapped in CustomErrorException, with the report
                // name prefixed to its message.
                Log.Exception(err, "", "");
                throw new CustomErrorException("Error in Rpt02040041. " + err.Message);
            }
        }

        public static void Rpt02030051(string[] RptLns)
        {
            // Runs the two-argument overload with a null drill-down controller.
            Rpt02030051(RptLns, null);
        }
        #endregion
    }
}
