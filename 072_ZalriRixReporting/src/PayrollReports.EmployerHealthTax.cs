/*
 * Builds a payroll report of employer health tax per employee, and loads ACA payroll rows into a
 * caller-supplied list. Rpt05010471 reads a rate record number from the report selections and
 * builds a filtered, sorted employee query. It then looks up the percentage in payded.dftrte and
 * walks the query rows, passing running amounts to Ste_Wge. Each employee with a nonzero amount
 * gets a detail line, and totals follow unless the run is stopped. It temporarily overrides the
 * shared DataField1[1]/DataField2[1] entries and restores them in its finally block.
 * LoadACAPayrollData turns each payrec/employ row with status below 4 into an ACAPayrollInfo.
 */
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;

#pragma warning disable 1591
namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region 47-10 Quebec
        public static void Rpt05010471(string[] RptLns, bool isQuebec)
        {
            decimal curRpt = 0;
            decimal curEht = 0;
            decimal curTotEht = 0;
            int intRt;
            int intSteCnt = 0;
            string strSteCde = string.Empty;
            string strPed;
            decimal curEmGrs = 0;
            decimal curTax = 0;
            decimal curSte = 0;
            decimal curNic = 0;
            decimal curEmpDed = 0;
            decimal curLocTax = 0;
            decimal curCppCur = 0;
            decimal curCppSup = 0;
            decimal curCppPrv = 0;
            decimal curWcb = 0;
            decimal curStUI = 0;
            decimal curUnion = 0;
            decimal curTips = 0;
            decimal curDlrEar = 0;
            decimal curExpenses = 0;
            decimal curMedCrd = 0;
            string[] strDta = new string[11];

            string strCLCdt = string.Empty;
            string strSql, strQry = string.Empty;
            int intQryCol;
            int intQRow;
            int intOqCnt;
            int intFDim;
            decimal curGross;
            int intLst = 0;
            int intLWd = 0;
            string strLn;
            string strRln;
            int intTLn = 0;
            string strHdX = string.Empty;
            string strHdL = string.Empty;
            string strHdM = string.Empty;
            string strHdR = string.Empty;
            int intSWd = 0;
            string[] strCLC = new string[2];
            string[] strWHR = new string[2];
            string[] strQWH = new string[3];
            string[] strCLA = new string[6];

            string strFDS;
            string strTCL = string.Empty;
            decimal curEHT;
            string strRltDir;
            bool blnStopped = false;

            // Selection1[5] holds the payded record number whose dftrte column supplies the tax
            // percentage used later.
            strCLCdt = ZalriRix.ReportManager.ReportObjects.Selection1[5].Trim();
            intRt = (int)MBString.Str_Num_Val(strCLCdt);
            // A selection that converts to 0 means no rate record was chosen, so the report halts
            // before any query is built.
            if (intRt == 0)
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Missing required entry for EHT Calculation.");
            }

            try
            {
                strPed = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";

                GlobalValues.RptSql = "Select " + strPed + " From employ";

                // The current first data field entries are saved so that the finally block can put
                // them back even if the report fails.
                strQWH[1] = ReportObjects.DataField1[1];
                strQWH[2] = ReportObjects.DataField2[1];

                ReportObjects.DataField1[1] = "employ.recnum";
                ReportObjects.DataField2[1] = "employ.recnum";


                // RepSel is saved and restored around Rpt_Whr_Rpt so that building the employee
                // where clause leaves it as it was.
                strRltDir = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("employ.recnum", ref strTCL);
                GlobalValues.RepSel = strRltDir;

                strCLA[2] = ReportObjects.Selection1[2].Trim();
                strCLA[3] = ReportObjects.Selection2[2].Trim();
                strCLA[4] = ReportObjects.Selection1[3].Trim();
                strCLA[5] = ReportObjects.Selection2[3].Trim();

                strCLC[1] = ReportObjects.Selection1[4].Trim();

                // An empty strTCL means no record filter was selected, and every employee row is
                // queried.
                if (strTCL != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + strTCL;
                }

                // RptCk1 set to 1 sorts by last and first name; any other value sorts by employee
                // record number.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql += " Order By employ.lstnme, employ.fstnme";
                }
                else
                {
                    GlobalValues.RptSql += " Order By recnum";
                }


                strSql = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                strSql += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                strSql += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";

                strFDS = StandardReports.Rpt_Fld_Clc();
                strWHR[1] = StandardReports.Rpt_Whr_Fld();
                strSql = strSql + strFDS + strWHR[1];

                // Rpt_Chk_Scr returning -1 stops the report without an exception, so nothing is
                // printed.
                if (StandardReports.Rpt_Chk_Scr(ref strSql) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // RptCk2 picks which gross label appears in the header, and the same flag is
                    // passed to Ste_Wge as a boolean.
                    if (GlobalValues.RptCk2 == 0)
                    {
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                    }
                    else
                    {
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                    }

                    strLn = GlobalValues.RptHdr;
                    strRln = GlobalValues.RptHdr;
                    // Sums a numeric value from each header line into intSWd. Each pass reads a
                    // tab-delimited value, then advances strRln past the next CrtLnf, and the loop
                    // depends on those calls shortening strRln until it is empty.
                    while (strRln.Length > 0)
                    {
                        intSWd = (int)(intSWd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRln, "\t")));
                        MBString.Str_Nxt_Str(2, ref strRln, GlobalValues.CrtLnf);

                    }

                    intOqCnt = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref strHdX, ref GlobalValues.RptSql, ref strPed, ref strQry);

                    // intFDim is the field count of strPed (commas plus one), and the row buffer
                    // gets one extra slot so columns can be read from index 1.
                    intFDim = MBString.Str_Ins_Cnt(strPed, ",") + 1;
                    string[] rlgPtrQry = new string[intFDim + 1];
                    int intLen = 0;

                    // With no matching rows, the temporary query file is deleted before
                    // NoRecordsFoundException is raised.
                    if (intOqCnt == 0)
                    {
                        MBFile.Fil_Kil_Fle(strQry);

                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    curEHT = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "dftrte", intRt.ToString(), "recnum"));

                    //  fetching first query of SQL
                    intQryCol = DataFunctions.Dbs_Fst_Fil(strQry, out intQRow, rlgPtrQry);
                    while (intQryCol != 0)
                    {
                        // DoEvents keeps the UI responsive so a stop request can turn the stop
                        // light red; the loop then exits and the totals are skipped.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            blnStopped = true;
                            break;
                        }

                        curGross = MBString.Str_Num_Val(rlgPtrQry[1]);

                        decimal curStewge = 0;

                        // The accumulators are passed by reference, and curTax and curStewge feed
                        // the detail and total columns below.
                        Ste_Wge(curGross, strHdL, strHdM, strHdR, ref intLen, ref intLst, ref intLWd, intTLn, strCLA[2], ref strCLA[3], strCLA[4], ref strCLA[5], strCLC[1], ref curTax, ref curSte, ref curNic, ref curEmpDed, ref curLocTax, ref curCppCur, ref curCppSup, curCppPrv, curWcb, ref curStUI, strSteCde, ref intSteCnt, ref curUnion, ref curTips, ref curDlrEar, ref curExpenses, ref curMedCrd, ref curEmGrs, GlobalValues.RptCk2 == 1, intRt, ref curStewge);
                        bool bchkAmtIsNotZero = false;
                        // A detail line is written only when at least one of these amounts is
                        // nonzero, so employees with nothing to report are left out.
                        if (curTax != 0 || curSte != 0 || curMedCrd != 0 || curEmGrs != 0
                        || curUnion != 0 || curTips != 0 || curDlrEar != 0 || curExpenses != 0) bchkAmtIsNotZero = true;

                        if (bchkAmtIsNotZero)
                        {
                            strDta[1] = curGross.ToString();
                            strDta[2] = rlgPtrQry[2].Trim() + ", " + rlgPtrQry[3].Trim() + " " + rlgPtrQry[4].Trim();
                            strDta[3] = MBString.Str_Fmt_Num(curTax, 0);
                            strDta[4] = MBString.Str_Fmt_Num(curStewge, 0);
                            // Tax due is the taxable amount times the rate percentage, rounded to
                            // cents with halves away from zero. For example, 12345.67 at 4.26
                            // gives 525.925542, which becomes 525.93.
                            decimal d = Math.Round(curTax * (curEHT / 100), 2, MidpointRounding.AwayFromZero);
                            strDta[5] = MBString.Str_Fmt_Num(d, 0);
                            ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*taxgrs,payrec*ehtamt,payrec*ehtdue", RptLns[1], strDta, ref strLn, ref intSWd, ref GlobalValues.RptHdr);
                            curRpt += curTax;
                            curEht += curStewge;
                            // The grand total adds the already rounded per-employee amounts, so it
                            // matches the sum of the printed lines.
                            curTotEht += d;
                        }
                        // A fresh buffer of the same length is allocated for each row, so values
                        // from the previous row cannot carry into fields the next fetch leaves
                        // unset.
                        rlgPtrQry = new string[rlgPtrQry.GetUpperBound(0) + 1];
                        intQryCol = DataFunctions.Dbs_Nxt_Fil(strQry, intQRow, ref rlgPtrQry);
                    }

                    // The totals and the report ending are written only when the loop ran to
                    // completion.
                    if (!blnStopped)
                    {
                        strDta[1] = MBString.Str_Fmt_Num(curRpt, 0);
                        strDta[2] = MBString.Str_Fmt_Num(curEht, 0);
                        strDta[3] = MBString.Str_Fmt_Num(curTotEht, 0);
                        ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref strLn, ref intSWd);

                        ReportUtilities.Rpt_Usg_Str("", RptLns[2], strDta, ref strLn, ref intSWd, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*ehtamt,payrec*ehtdue", RptLns[3], strDta, ref strLn, ref intSWd, ref GlobalValues.RptHdr, PageObject.eRowType.TOTALROW);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[4], strDta, ref strLn, ref intSWd, ref GlobalValues.RptHdr, PageObject.eRowType.TOTALROW);

                        // The rate line shows the percentage read from payded.dftrte, followed by
                        // a percent sign.
                        strDta[1] = MBString.Str_Fmt_Cur(curEHT) + " %";
                        ReportUtilities.Rpt_Usg_Str("payrec*ehtprc", RptLns[5], strDta, ref strLn, ref intSWd, ref GlobalValues.RptHdr, PageObject.eRowType.TOTALROW);

                        ReportUtilities.Rpt_End_Rpt(ref strLn);
                    }
                }

            }
            catch (CustomErrorException ex)
            {
                // Known report exceptions are rethrown unchanged. Anything else is wrapped in
                // CustomErrorException with the method name in the message.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt05010471. " + e.Message);
            }
            finally
            {
                // Restoring here runs on success, on a stop and on every exception path, so later
                // reports see the original data fields.
                ReportObjects.DataField1[1] = strQWH[1];
                ReportObjects.DataField2[1] = strQWH[2];
            }
        }
        #endregion 47-10 Quebec

        /// <summary>
        /// Load the collection list from the payrec tables
        /// </summary>
        /// <param name="dataPath"></param>
        /// <param name="ACAPayInfo"></param>
        /// <param name="isCurrentLoggedInComapny"></param>
        /// <param name="employee">0 = load all employees that match criteria or load one specific <> 0</param>
        /// <returns></returns>
        public static List<ACAPayrollInfo> LoadACAPayrollData(string dataPath, ref List<ACAPayrollInfo> ACAPayInfo, bool isCurrentLoggedInComapny, decimal employee)
        {
            string strSQL = string.Empty;
            string strPath = string.Empty;
            string[] strDta;
            int[] intQry = new int[3];
            string[] strQry = new string[3];
            int intQry_Dim = 0;
            int intLen;
            int intLin = 0;

            strDta = new string[12];

            string strWhere = string.Empty;

            // A positive employee number restricts the query to that employee; zero or a negative
            // value loads every qualifying row.
            if (employee > 0)
            {
                strWhere = " And payrec.empnum = " + employee.ToString();
            }

            strSQL = "payrec.empnum,employ.fstnme,employ.lstnme,payrec.strprd,payrec.payprd,payrec.acahr1,payrec.acahr2,payrec.ttlhrs,payrec.grspay,payrec.paytyp,payrec.recnum";
            // Only payroll records with status below 4 are read, joined to employ for the
            // employee's name.
            strPath = "Select " + strSQL + " from payrec,employ,payrec Inner Join employ On payrec.empnum = employ.recnum Where payrec.status < 4" + strWhere;

            // A single employee's rows are ordered by pay period start; the full load is ordered
            // by employee number.
            if (strWhere.Length > 0)
            {
                strPath += " Order By payrec.strprd";
            }
            else
            {
                strPath += " Order By payrec.empnum";
            }

            // strDta receives each row's columns from index 1 onward, in the order listed in
            // strSQL, so index 11 is payrec.recnum and index 1 is payrec.empnum. A nonzero return
            // means a row was fetched.
            intLen = CBFunctions.Dbs_Opn_Qry(0, dataPath, strPath, strDta, ref strSQL, ref intQry_Dim, ref intQry, ref strQry, ref intLin);
            while (intLen != 0)
            {
                ACAPayrollInfo payrollRecord = new ACAPayrollInfo();

                payrollRecord.IsCurrentLoggedInCompany = isCurrentLoggedInComapny;
                payrollRecord.PayrollRecordNumber = MBString.Str_Num_Val(strDta[11]);
                payrollRecord.EmployeeNumber = MBString.Str_Num_Val(strDta[1]);
                payrollRecord.EmployeeFirstName = strDta[2];
                payrollRecord.EmployeeLastName = strDta[3];
                payrollRecord.PayPeriodStart = strDta[4];
                payrollRecord.PayPeriodEnd = strDta[5];
                payrollRecord.ACAHours1 = MBString.Str_Num_Val(strDta[6]);
                payrollRecord.ACAHours2 = MBString.Str_Num_Val(strDta[7]);
                payrollRecord.TotalHours = MBString.Str_Num_Val(strDta[8]);
                payrollRecord.GrossPay = MBString.Str_Num_Val(strDta[9]);
                payrollRecord.PayType = (int)MBString.Str_Num_Val(strDta[10]);

                // Records are appended to the list the caller passed in, so rows already there are
                // kept.
                ACAPayInfo.Add(payrollRecord);

                // Fetches the next row into the same strDta array; the loop ends when the call
                // returns 0.
                intLen = CBFunctions.Dbs_Nxt_Qry(0, strDta, strSQL, intQry_Dim, intQry, strQry);
            }
            //close query
            intLen = CBFunctions.Dbs_Cls_Qry(ref intQry_Dim, strQry);

            // The returned list is the same instance the caller passed by reference.
            return ACAPayInfo;
        }
    }
}
#pragma warning restore 1591
