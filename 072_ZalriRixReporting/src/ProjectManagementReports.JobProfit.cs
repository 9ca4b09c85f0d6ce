/*
 * Builds a combined job profit report from the accounting data. Rpt06010471 checks the report
 * criteria and queries actrec for the selected jobs in recnum order. For each job it totals
 * contract billing, service billing and nine cost types, then prints either one line for the job
 * or a line for each matching phase, optionally preceded by a job-total line.
 * Combined_Profit_Report_Drill_Down uses the static mDrillDownController set by Rpt06010471 to
 * attach cost, contract-invoice and service-invoice detail to a printed row. Dtl_06010461 sums
 * cost, contract billing and service billing for one job, adds them to caller-held running and
 * grand totals, and returns the selection text it used. Several steps work by setting
 * ReportObjects.DataField slots just before each ReportUtilities.Rpt_Whr_Rpt call, so those
 * assignments must stay directly ahead of the call.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// RptLns and drillDownController are not used for the totals themselves. RptLns goes to
        /// each printed detail line, and the controller is kept for the drill-down. Cancellation
        /// through PrintingStopLight ends the method by returning. A missing result set or any
        /// other failure ends it with an exception.
        /// </summary>
        public static void Rpt06010471(string[] RptLns, Controller drillDownController)
        {
            string vFldLngs = string.Empty;
            string vFOFL = string.Empty;
            string vWhrFlds = string.Empty;
            string vWhr = string.Empty;
            int vFlsCnt = 0;
            int vfilhan = 0;
            decimal vCurJob = 0;
            decimal vClnNum = 0;
            int vRecCnt = 0;
            decimal vCntrctBil = 0;
            decimal vSrvBil = 0;
            decimal vACC = 0;
            decimal vMAT = 0;
            decimal vLBR = 0;
            decimal vPER = 0;
            decimal vSUB = 0;
            decimal vEQI = 0;
            decimal vOHD = 0;
            decimal vDPR = 0;
            decimal vTLB = 0;
            decimal vTtlCst = 0;
            decimal vTotProfitBal = 0;
            decimal vTotProfitPct = 0;
            string[] vCstDsc = new string[3];
            int vRcLNum = 0;
            string vCstDsc1 = string.Empty;
            string vCstDsc2 = string.Empty;
            string workLine = string.Empty;
            string workField = string.Empty;
            int vfilrst = 0;
            int vfilwhn = 0;
            string vPerDes = string.Empty;
            string vOhdDes = string.Empty;
            bool NoCosts = false;
            string vRptFormat = string.Empty;
            string vRptTotal = string.Empty;
            int vPriCnt = 0;
            int vColWidth = 0;
            string VRCConSel = string.Empty;
            string VRCSrvSel = string.Empty;
            string VRCJCostSel = string.Empty;

            // This is static shared state. Combined_Profit_Report_Drill_Down reads
            // mDrillDownController, so it must be assigned before any detail line is printed.
            mDrillDownController = drillDownController;
            try
            {
                //v100-00008 - Rewritten Combined Profit Report by Type (06010471.cs)
                #region Read Header String to Get Column Widths
                vRptFormat = GlobalValues.RptHdr;
                // vRptFormat keeps the whole header, while vRptTotal is a working copy that the
                // parsing loop consumes.
                vRptTotal = GlobalValues.RptHdr;
                // Each pass reads a tab-delimited value from the remaining header text, adds its
                // numeric value to vPriCnt, and then moves past the next line break. The loop
                // depends on these calls shortening vRptTotal until it is empty. For example,
                // header lines yielding 10, 25 and 12 give vPriCnt = 47.
                while (vRptTotal.Length > 0)
                {
                    vPriCnt = (int)((decimal)vPriCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref vRptTotal, "\t")));
                    MBString.Str_Nxt_Str(2, ref vRptTotal, GlobalValues.CrtLnf);
                }
                // vColWidth is a snapshot of the summed widths. vPriCnt itself is later passed by
                // ref to the printer, which may change it.
                vColWidth = vPriCnt;
                #endregion Read Header String to Get Column Widths

                #region Build Properties String for Numeric Edit Checking
                // The list of fields to check combines all report fields, the job-cost and invoice
                // amount columns, calculated fields and criteria fields. Rpt_Chk_Scr can then
                // validate numeric criteria against every field this report touches.
                vFldLngs = GlobalValues.AllFld;
                vFldLngs += ",jobcst.cstamt,acrinv.taxabl,acrinv.nontax,srvinv.taxabl,srvinv.nontax,acrinv.invamt,srvinv.invamt";
                workField = StandardReports.Rpt_Fld_Clc();
                workLine = StandardReports.Rpt_Whr_Fld();
                vFldLngs = vFldLngs + workField + workLine;

                // A result of -1 means bad numeric criteria were entered. The stop light is set
                // and the method returns quietly instead of throwing.
                if (StandardReports.Rpt_Chk_Scr(ref vFldLngs) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    //'end of sub - bad numeric criteria entered
                    return;
                }
                #endregion Build Properties String for Numeric Edit Checking

                #region Get Report Rows & Criteria
                //This is modified from the sub Rpt_Whr_and_Fld

                // enter where clause string for the primary table below
                vWhrFlds = GlobalValues.RepSel;

                // call subroutine
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref vWhr);
                // RepSel was saved before Rpt_Whr_Rpt and is written back here. Whatever that call
                // leaves in it is replaced by the original selection text.
                GlobalValues.RepSel = vWhrFlds;

                // init fldlngs for primary table below
                vFldLngs = "actrec.recnum,actrec.jobnme,actrec.clnnum";
                // If no criteria were chosen, the Where clause is omitted entirely so the query
                // does not end with an empty condition.
                if (vWhr != "")
                    GlobalValues.RptSql = "Select " + vFldLngs + " from actrec Where " + vWhr;
                else
                    GlobalValues.RptSql = "Select " + vFldLngs + " from actrec";

                //v5.1 Critical Senstivity Report - Where Statement Fix
                GlobalValues.RptSql += " Order by actrec.recnum";

                // The return value is the number of matching rows. vFOFL receives the result
                // handle that Dbs_Fst_Fil and Dbs_Nxt_Fil use later in the job loop.
                vFlsCnt = CBFunctions.Dbs_Qry_Fil("T", vfilhan, DataFunctions.GetDataPath(),
                                ref workLine, ref GlobalValues.RptSql, ref vFldLngs, ref vFOFL);

                // The field count is the number of commas plus one, and the array gets one extra
                // slot so fields can be indexed from 1. With the three actrec fields: 2 commas + 1
                // = 3, the array length is 4, and workFields[1] and workFields[3] are read in the
                // loop.
                vRecCnt = MBString.Str_Ins_Cnt(vFldLngs, ",") + 1;
                string[] workFields = new string[(vRecCnt + 1)];

                // An empty result marks the run as stopped and throws NoRecordsFoundException. The
                // catch below passes that exception through unchanged.
                if (vFlsCnt == 0)
                {
                    PrintingStopLight.IsRed = true;
                    //'fix for call log 46078
                    throw new NoRecordsFoundException();
                }
                #endregion Get Report Rows & Criteria

                #region MBS Desc Constants
                // This reads the typnme of csttyp records 6 through 9. These names are passed to
                // every detail line as column descriptions.
                vCstDsc1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "csttyp", "typnme", "6", "recnum");
                vCstDsc2 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "csttyp", "typnme", "7", "recnum");
                vPerDes = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "csttyp", "typnme", "8", "recnum");
                vOhdDes = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "csttyp", "typnme", "9", "recnum");
                #endregion MBS Desc Constants

                #region Exclude Prior Yrs
                //Exclude Prior Years
                if (GlobalValues.RptCk1 == 1)
                {
                    // With "exclude prior years" on, a one-line selection under 60 characters is
                    // cut at its carriage return before the suffix is appended. That keeps the
                    // note on the same line.
                    if (MBString.Str_Ins_Cnt(vWhrFlds, GlobalValues.CrtLnf) == 1 && vWhrFlds.Length < 60)
                        vWhrFlds = vWhrFlds.Remove(vWhrFlds.IndexOf("\r"));
                    GlobalValues.RepSel = vWhrFlds + ", Exclude Previous Years";
                }
                #endregion Exclude Prior Yrs

                #region Job Loop
                // This is a cursor-style loop. Dbs_Fst_Fil fills workFields with the first job and
                // returns nonzero while a row is present, and Dbs_Nxt_Fil at the bottom advances
                // it.
                vfilrst = DataFunctions.Dbs_Fst_Fil(vFOFL, out vfilwhn, workFields);
                while (vfilrst != 0)
                {
                    // DoEvents lets the UI process messages so a cancel that turns the stop light
                    // red is seen. It is checked once per job.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;
                    // Column 1 is actrec.recnum, which is the job number used in every query, and
                    // column 3 is the client number.
                    vCurJob = MBString.Str_Num_Val(workFields[1]);
                    vClnNum = MBString.Str_Num_Val(workFields[3]);

                    #region Print Detail Rows
                    // All totals are cleared for each job so nothing carries over from the
                    // previous job. NoCosts is only cleared here, once per job.
                    vACC = 0;
                    vMAT = 0;
                    vLBR = 0;
                    vPER = 0;
                    vSUB = 0;
                    vEQI = 0;
                    vOHD = 0;
                    vDPR = 0;
                    vTLB = 0;
                    vTtlCst = 0;
                    vTotProfitBal = 0;
                    vTotProfitPct = 0;
                    vCntrctBil = 0;
                    vSrvBil = 0;
                    NoCosts = false;

                    //v100-00008 - Rewritten Combined Profit Report by Type (06010471.cs)
                    //Phase Select
                    ReportObjects.DataField1[2] = "jobphs.phsnum";
                    // DataField slot 2 is pointed at the phase number so that Rpt_Whr_Rpt builds
                    // the phase criteria into vwFlds2. An empty result means no phase criteria
                    // were entered.
                    ReportObjects.DataField2[2] = "jobphs.phsnum";
                    string vwFlds2 = string.Empty;
                    ReportUtilities.Rpt_Whr_Rpt("jobphs.phsnum", ref vwFlds2, true);

                    //No Phase Selected Print only 1 line
                    if (vwFlds2.Length == 0)
                    {
                        // Without phase criteria, phase 0 and false are passed, and one line
                        // covers the whole job. The VRC selection strings come back by ref and go
                        // to the printer for drill-down filters.
                        vCntrctBil = ContractBilling(vCurJob, 0, false, ref VRCConSel);
                        vSrvBil = ServiceBilling(vCurJob, ref VRCSrvSel);
                        vACC = JobCostsByType(vCurJob, 0, 1, false, ref VRCJCostSel);
                        vMAT = JobCostsByType(vCurJob, 0, 2, false, ref VRCJCostSel);
                        vLBR = JobCostsByType(vCurJob, 0, 3, false, ref VRCJCostSel);
                        vPER = JobCostsByType(vCurJob, 0, 4, false, ref VRCJCostSel);
                        vSUB = JobCostsByType(vCurJob, 0, 5, false, ref VRCJCostSel);
                        vEQI = JobCostsByType(vCurJob, 0, 6, false, ref VRCJCostSel);
                        vOHD = JobCostsByType(vCurJob, 0, 7, false, ref VRCJCostSel);
                        vDPR = JobCostsByType(vCurJob, 0, 8, false, ref VRCJCostSel);
                        vTLB = JobCostsByType(vCurJob, 0, 9, false, ref VRCJCostSel);
                        // NoCosts marks a job whose nine cost-type totals are all zero. Billing
                        // alone does not clear it.
                        if (vACC == 0 && vMAT == 0 && vLBR == 0 && vPER == 0 && vSUB == 0 && vEQI == 0 && vOHD == 0 && vDPR == 0 && vTLB == 0)
                            NoCosts = true;
                        // Profit is total billing minus total cost. For example, contract 10,000
                        // plus service 2,000 minus cost 9,000 gives 3,000, and 3,000 / 12,000 ×
                        // 100 = 25 percent.
                        vTtlCst = vACC + vMAT + vLBR + vPER + vSUB + vEQI + vOHD + vDPR + vTLB;
                        vTotProfitBal = (vCntrctBil + vSrvBil) - vTtlCst;
                        // When total billing is zero, the percentage is forced to 0 because
                        // decimal division by zero would throw.
                        if (vCntrctBil + vSrvBil != 0)
                            vTotProfitPct = (vTotProfitBal / (vCntrctBil + vSrvBil)) * 100;
                        else
                            vTotProfitPct = 0;
                        // This prints the job line with the phase flag false and phase 0.
                        PrintJobIncomeStatementDetail(vCurJob, false, 0, RptLns, workFields, ref vRptFormat, ref vPriCnt,
                            vCstDsc, vClnNum, vCntrctBil, vSrvBil, NoCosts, vACC, vMAT, vLBR, vPER, vSUB, vEQI,
                            vOHD, vDPR, vTLB, vTtlCst, vTotProfitBal, vTotProfitPct, vColWidth, vCstDsc1, vCstDsc2, vPerDes, vOhdDes, ref vRcLNum,
                            VRCJCostSel, VRCConSel, VRCSrvSel);
                    }
                    //Multi-Phase selected
                    else
                    {
                        // Service billing is taken once per job and is not reset in the phase
                        // paths. Every phase line and the job-total line therefore include the
                        // job's full service billing in revenue and profit.
                        vSrvBil = ServiceBilling(vCurJob, ref VRCSrvSel);

                        //If user didn't choose specific phases print 1 line with Job Total else print a line with Job Total and then print
                        //the selected phases
                        int vCurPhs = 0;
                        // A job-total line is printed when the criteria text contains
                        // "jobphs.phsnum = 0", ignoring case. It is also printed when the text has
                        // a "<" but no "<>" and no "and". For example, "jobphs.phsnum < 5"
                        // qualifies, while "jobphs.phsnum >= 1 and jobphs.phsnum <= 3" does not
                        // because it contains "and".
                        if (vwFlds2.ToLower().IndexOf("jobphs.phsnum = 0") > -1 || (vwFlds2.IndexOf("<>") == -1 && vwFlds2.ToLower().IndexOf("and") == -1 && vwFlds2.IndexOf("<") > -1))
                        {
                            vCurPhs = 0;
                            vACC = 0;
                            vMAT = 0;
                            vLBR = 0;
                            vPER = 0;
                            vSUB = 0;
                            vEQI = 0;
                            vOHD = 0;
                            vDPR = 0;
                            vTLB = 0;
                            vTtlCst = 0;
                            vTotProfitBal = 0;
                            vTotProfitPct = 0;
                            vCntrctBil = 0;

                            // For this line, phase 0 is passed with the phase flag true.
                            vCntrctBil = ContractBilling(vCurJob, vCurPhs, true, ref VRCConSel);
                            vACC = JobCostsByType(vCurJob, vCurPhs, 1, true, ref VRCJCostSel);
                            vMAT = JobCostsByType(vCurJob, vCurPhs, 2, true, ref VRCJCostSel);
                            vLBR = JobCostsByType(vCurJob, vCurPhs, 3, true, ref VRCJCostSel);
                            vPER = JobCostsByType(vCurJob, vCurPhs, 4, true, ref VRCJCostSel);
                            vSUB = JobCostsByType(vCurJob, vCurPhs, 5, true, ref VRCJCostSel);
                            vEQI = JobCostsByType(vCurJob, vCurPhs, 6, true, ref VRCJCostSel);
                            vOHD = JobCostsByType(vCurJob, vCurPhs, 7, true, ref VRCJCostSel);
                            vDPR = JobCostsByType(vCurJob, vCurPhs, 8, true, ref VRCJCostSel);
                            vTLB = JobCostsByType(vCurJob, vCurPhs, 9, true, ref VRCJCostSel);

                            vTtlCst = vACC + vMAT + vLBR + vPER + vSUB + vEQI + vOHD + vDPR + vTLB;
                            if (vACC == 0 && vMAT == 0 && vLBR == 0 && vPER == 0 && vSUB == 0 && vEQI == 0 && vOHD == 0 && vDPR == 0 && vTLB == 0)
                                NoCosts = true;
                            vTotProfitBal = (vCntrctBil + vSrvBil) - vTtlCst;
                            if (vCntrctBil + vSrvBil != 0)
                                vTotProfitPct = (vTotProfitBal / (vCntrctBil + vSrvBil)) * 100;
                            else
                                vTotProfitPct = 0;
                            PrintJobIncomeStatementDetail(vCurJob, true, vCurPhs, RptLns, workFields, ref vRptFormat, ref vPriCnt,
                                vCstDsc, vClnNum, vCntrctBil, vSrvBil, NoCosts, vACC, vMAT, vLBR, vPER, vSUB, vEQI,
                                vOHD, vDPR, vTLB, vTtlCst, vTotProfitBal, vTotProfitPct, vColWidth, vCstDsc1, vCstDsc2, vPerDes, vOhdDes, ref vRcLNum,
                                VRCJCostSel, VRCConSel, VRCSrvSel);
                        }

                        //this is called even if it we're dealing with a job total
                        string vCrtPhs = "jobphs.phsnum";
                        // Phase lines come from a second query of this job's jobphs rows that
                        // match the phase criteria, in phase order. It runs whether or not the
                        // job-total line was printed.
                        string vPhsStr = "Select " + vCrtPhs + " From jobphs Where recnum =" + vCurJob.ToString() + " And " + vwFlds2 + " Order By phsnum";

                        //First Query
                        string[] workFields2 = new string[2];
                        // workFields2 has one data slot at index 1 for the phase number.
                        decimal vFlsCnt2 = 0;
                        int vfilrst2 = 0;
                        string vFOFL2 = string.Empty;
                        string vFNFL2 = string.Empty;
                        int vfilwhn2 = 0;

                        // This query reuses the same file handle value as the job query. Its
                        // result set is read through vFOFL2, so the outer cursor vFOFL is left in
                        // place.
                        vFlsCnt2 = CBFunctions.Dbs_Qry_Fil("T", vfilhan, DataFunctions.GetDataPath(),
                                ref vFNFL2, ref vPhsStr, ref vCrtPhs, ref vFOFL2);

                        //Query Returned Records
                        if (vFlsCnt2 > 0)
                        {
                            vfilrst2 = DataFunctions.Dbs_Fst_Fil(vFOFL2, out vfilwhn2, workFields2);
                            while (vfilrst2 != 0)
                            {
                                //printing field records
                                vCurPhs = (int)(MBString.Str_Num_Val(workFields2[1]));
                                // All amounts except service billing are recomputed for each
                                // phase.
                                vACC = 0;
                                vMAT = 0;
                                vLBR = 0;
                                vPER = 0;
                                vSUB = 0;
                                vEQI = 0;
                                vOHD = 0;
                                vDPR = 0;
                                vTLB = 0;
                                vTtlCst = 0;
                                vTotProfitBal = 0;
                                vTotProfitPct = 0;
                                vCntrctBil = 0;
                                // Each phase gets its own contract billing and nine cost-type
                                // totals, with the phase flag true.
                                vCntrctBil = ContractBilling(vCurJob, vCurPhs, true, ref VRCConSel);
                                vACC = JobCostsByType(vCurJob, vCurPhs, 1, true, ref VRCJCostSel);
                                vMAT = JobCostsByType(vCurJob, vCurPhs, 2, true, ref VRCJCostSel);
                                vLBR = JobCostsByType(vCurJob, vCurPhs, 3, true, ref VRCJCostSel);
                                vPER = JobCostsByType(vCurJob, vCurPhs, 4, true, ref VRCJCostSel);
                                vSUB = JobCostsByType(vCurJob, vCurPhs, 5, true, ref VRCJCostSel);
                                vEQI = JobCostsByType(vCurJob, vCurPhs, 6, true, ref VRCJCostSel);
                                vOHD = JobCostsByType(vCurJob, vCurPhs, 7, true, ref VRCJCostSel);
                                vDPR = JobCostsByType(vCurJob, vCurPhs, 8, true, ref VRCJCostSel);
                                vTLB = JobCostsByType(vCurJob, vCurPhs, 9, true, ref VRCJCostSel);
                                vTtlCst = vACC + vMAT + vLBR + vPER + vSUB + vEQI + vOHD + vDPR + vTLB;
                                if (vACC == 0 && vMAT == 0 && vLBR == 0 && vPER == 0 && vSUB == 0 && vEQI == 0 && vOHD == 0 && vDPR == 0 && vTLB == 0)
                                    NoCosts = true;
                                vTotProfitBal = (vCntrctBil + vSrvBil) - vTtlCst;
                                if (vCntrctBil + vSrvBil != 0)
                                    vTotProfitPct = (vTotProfitBal / (vCntrctBil + vSrvBil)) * 100;
                                else
                                    vTotProfitPct = 0;
                                // This prints one line per phase using the same job fields and
                                // running line number vRcLNum.
                                PrintJobIncomeStatementDetail(vCurJob, true, vCurPhs, RptLns, workFields, ref vRptFormat, ref vPriCnt,
                                    vCstDsc, vClnNum, vCntrctBil, vSrvBil, NoCosts, vACC, vMAT, vLBR, vPER, vSUB, vEQI,
                                    vOHD, vDPR, vTLB, vTtlCst, vTotProfitBal, vTotProfitPct, vColWidth, vCstDsc1, vCstDsc2, vPerDes, vOhdDes, ref vRcLNum,
                                    VRCJCostSel, VRCConSel, VRCSrvSel);
                                // This advances the phase cursor. The loop ends when Dbs_Nxt_Fil
                                // returns 0.
                                vfilrst2 = DataFunctions.Dbs_Nxt_Fil(vFOFL2, vfilwhn2, ref workFields2);
                            }
                        }
                    }
                    //v100-00008 - END Rewritten Combined Profit Report by Type (06010471.cs)
                    #endregion Print Detail Rows

                    //Call db_next_record for next selected record
                    vfilrst = DataFunctions.Dbs_Nxt_Fil(vFOFL, vfilwhn, ref workFields);
                }
                #endregion Job Loop
            }
            catch (CustomErrorException ex)
            {
                // The two report exception types are rethrown so callers can tell "no records" and
                // known errors apart from unexpected failures.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped with the method name. Only its message is kept.
                throw new CustomErrorException("Error in Rpt06010471. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds drill-down detail to a printed row with four
        /// ReportUtilities.CodedReportMiracleWorker calls. The first sets the actrec.recnum key,
        /// and the others attach job-cost, contract-invoice and service-invoice reports. rowNumber
        /// is passed by ref, so each call continues from where the previous one left off.
        /// </summary>
        private static void Combined_Profit_Report_Drill_Down(string[] RptLns, decimal CurJob, string costSelection, string arSelection, string serviceSelection, int rowNumber, string detailRows)
        {
            //v6.0 SP2 - Called by the Drill Down in Print_Job_Income_Statemet_Detail
            string lMiracleWorkerTables = string.Empty;

            //Set the Key Parameter
            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "actrec*jobnme", "", "", true);

            // Job-cost detail is limited to status 1 rows for the job. The cost selection is added
            // when present, for example "jobcst.jobnum = 125 And jobcst.status = 1 And
            // <criteria>".
            lMiracleWorkerTables = "jobcst.jobnum = " + CurJob.ToString() + " And jobcst.status = 1";
            if (costSelection.Length > 0)
                lMiracleWorkerTables = lMiracleWorkerTables + " And " + costSelection;

            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "actrec*jobcst", "06010221.RPF", lMiracleWorkerTables, true);

            // Contract invoices use the same base filter as the Dtl_06010461 contract totals:
            // status up to 4 and invoice type 1.
            lMiracleWorkerTables = "acrinv.jobnum = " + CurJob.ToString() + " And acrinv.status <= 4 And acrinv.invtyp = 1";
            if (arSelection.Length > 0)
                lMiracleWorkerTables = lMiracleWorkerTables + " And " + arSelection;

            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "actrec*cntbil", "03010221.RPF", lMiracleWorkerTables, true);

            // Service invoices are limited to status up to 4, with the service selection appended
            // when it is non-empty.
            lMiracleWorkerTables = "srvinv.jobnum = " + CurJob.ToString() + " And srvinv.status <= 4";
            if (serviceSelection.Length > 0)
                lMiracleWorkerTables = lMiracleWorkerTables + " And " + serviceSelection;

            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "actrec*srvbil", "11010221.RPF", lMiracleWorkerTables, true);
        }

        //v100-00008 - Rewritten Combined Profit Report by Type (06010471.cs)
        private static void Dtl_06010461(decimal Job, ref decimal CstTtl, ref decimal TtlJobCst, ref decimal GrndTtlJobCst, ref decimal CntTtl,
            ref decimal TtlCntBil, ref decimal GrndTtlCntBil, ref decimal SrvTtl, ref decimal TtlSrvBil, ref decimal GrndTtlSrvBil,
            ref string costSelection, ref string arSelection, ref string serviceSelection)
        {
            // Dtl_06010461 totals job cost, contract billing and service billing for one job. The
            // per-job totals CstTtl, CntTtl and SrvTtl are overwritten. The running and grand
            // totals are added to. The three selection strings are replaced with the criteria
            // used, for drill-down.
            string WhrFlds = string.Empty;
            int vSrtFld = 0;
            int vfilrt2 = 0;
            int vfilrst = 0;

            try
            {
                #region JOBCOST
                //v100-00008 - Rewritten Combined Profit Report by Type (06010471.cs)
                string vRCFFld = "jobcst.cstamt";
                // The base cost query takes cstamt from status 1 job-cost rows. Date and period
                // criteria are appended below.
                string vRCFStr = "Select " + vRCFFld + " From jobcst Where jobnum = " + Job + " And status = 1";
                // Slots 1 and 2 are set to the transaction date and accounting period so
                // Rpt_Whr_Rpt builds criteria for those columns. The result is also kept as
                // costSelection.
                ReportObjects.DataField1[1] = "jobcst.trndte";
                ReportObjects.DataField2[1] = "jobcst.trndte";
                ReportObjects.DataField1[2] = "jobcst.actprd";
                ReportObjects.DataField2[2] = "jobcst.actprd";
                ReportUtilities.Rpt_Whr_Rpt("jobcst.trndte,jobcst.actprd", ref WhrFlds);
                costSelection = WhrFlds;
                vRCFStr = vRCFStr + " And " + WhrFlds;

                int[] array4 = new int[2];
                string[] es2 = new string[2];
                string[] es = new string[2];
                // es2 has length 2, so the single selected column arrives in es2[1]. Dbs_Opn_Qry
                // returns nonzero while a row is present, and the loop sums until Dbs_Nxt_Qry
                // returns 0.
                int val1 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), vRCFStr, es2, ref vRCFFld, ref vfilrt2,
                     ref array4, ref es, ref vSrtFld);

                // The per-job cost total starts from zero on each call, whatever value the caller
                // passed in.
                CstTtl = 0;
                while (val1 != 0)
                {
                    CstTtl = CstTtl + MBString.Str_Num_Val(es2[1]);
                    val1 = CBFunctions.Dbs_Nxt_Qry(0, es2, vRCFFld, vfilrt2, array4, es);
                }
                // The query is closed before vfilrt2 and the arrays are reused for the next query.
                val1 = CBFunctions.Dbs_Cls_Qry(ref vfilrt2, es);

                #region Adj Entries Postdated Only with Actper=0
                // With "exclude prior years" on, a second pass adds rows that match only the date
                // criteria and have accounting period 0. This lets postdated adjustment entries
                // count even when the period criteria exclude them.
                if (GlobalValues.RptCk1 == 1)
                {
                    vRCFStr = "Select " + vRCFFld + " From jobcst Where jobnum = " + Job + " And status = 1";
                    ReportObjects.DataField1[1] = "jobcst.trndte";
                    ReportObjects.DataField2[1] = "jobcst.trndte";
                    ReportUtilities.Rpt_Whr_Rpt("jobcst.trndte", ref WhrFlds);
                    string ap;
                    if (WhrFlds.Length > 0)
                        ap = " And ";
                    else
                        ap = "";
                    var sWhr = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearBetweenCriteria("jobcst.actprd", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                    // The drill-down selection becomes date criteria AND (period range OR period
                    // zero), so it covers rows from both passes. ap avoids a leading " And " when
                    // there are no date criteria.
                    costSelection = WhrFlds + ap + "(" + sWhr + " Or " + ZalriRix.ReportManager.ReportUtilities.GetPeriodZeroCriteria("jobcst.actprd") + ")";

                    if (WhrFlds != "")
                        vRCFStr = vRCFStr + " And " + WhrFlds + " And jobcst.actprd = 0";
                    else
                        vRCFStr += " And jobcst.actprd = 0";

                    // The arrays are reallocated so nothing from the first pass is left in them.
                    es2 = new string[2];
                    es = new string[2];
                    array4 = new int[2];
                    vfilrst = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), vRCFStr,
                         es2, ref vRCFFld, ref vfilrt2, ref array4, ref es, ref vSrtFld);
                    while (vfilrst != 0)
                    {
                        CstTtl = CstTtl + MBString.Str_Num_Val(es2[1]);
                        vfilrst = CBFunctions.Dbs_Nxt_Qry(0, es2, vRCFFld, vfilrt2, array4, es);
                    }
                    vfilrst = CBFunctions.Dbs_Cls_Qry(ref vfilrt2, es);
                }
                #endregion Adj Entries Postdated Only with Actper=0

                // Running and grand totals accumulate across calls. For example, a job cost of 500
                // moves a running total from 1,000 to 1,500.
                TtlJobCst = TtlJobCst + CstTtl;
                GrndTtlJobCst = GrndTtlJobCst + CstTtl;
                #endregion JOBCOST

                #region ARINV
                // AR Downpayment report
                vRCFFld = "acrinv.taxabl,acrinv.nontax,acrinv.subttl";
                // Contract billing reads three columns from acrinv, limited to status up to 4 and
                // invoice type 1. es2 has length 4, so the columns land in indexes 1 to 3.
                vRCFStr = "Select " + vRCFFld + " From acrinv Where jobnum = " + Job + " And status <= 4 And invtyp = 1";
                ReportObjects.DataField1[1] = "acrinv.invdte";
                ReportObjects.DataField2[1] = "acrinv.invdte";
                ReportObjects.DataField1[2] = "acrinv.actper";
                ReportObjects.DataField2[2] = "acrinv.actper";
                ReportUtilities.Rpt_Whr_Rpt("acrinv.invdte,acrinv.actper", ref WhrFlds);
                arSelection = WhrFlds;
                vRCFStr = vRCFStr + " And " + WhrFlds;

                es2 = new string[4];
                es = new string[2];
                array4 = new int[2];
                val1 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), vRCFStr, es2,
                     ref vRCFFld, ref vfilrt2, ref array4, ref es, ref vSrtFld);
                CntTtl = 0;
                while (val1 != 0)
                {
                    // The Canada version adds subttl (index 3). Otherwise taxabl plus nontax is
                    // added, for example 800 + 200 = 1,000.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        CntTtl = CntTtl + MBString.Str_Num_Val(es2[3]);
                    }
                    else
                    {
                        CntTtl = CntTtl + MBString.Str_Num_Val(es2[1]) +
                         MBString.Str_Num_Val(es2[2]);
                    }
                    val1 = CBFunctions.Dbs_Nxt_Qry(0, es2, vRCFFld, vfilrt2, array4, es);
                }
                val1 = CBFunctions.Dbs_Cls_Qry(ref vfilrt2, es);

                // This follows the same second-pass rule as job cost. Rows with actper 0 that
                // match the date criteria are added, and arSelection is widened to include period
                // zero.
                if (GlobalValues.RptCk1 == 1)
                {
                    vRCFStr = "Select " + vRCFFld + " From acrinv Where jobnum = " + Job + " And status <= 4 And invtyp = 1";
                    ReportObjects.DataField1[1] = "acrinv.invdte";
                    ReportObjects.DataField2[1] = "acrinv.invdte";
                    ReportUtilities.Rpt_Whr_Rpt("acrinv.invdte", ref WhrFlds);
                    string ap;
                    if (WhrFlds.Length > 0)
                        ap = " And ";
                    else
                        ap = "";

                    var sWhr = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearBetweenCriteria("acrinv.actper", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                    arSelection = WhrFlds + ap + "(" + sWhr + " Or " + ZalriRix.ReportManager.ReportUtilities.GetPeriodZeroCriteria("acrinv.actper") + ")";

                    if (WhrFlds != "")
                        vRCFStr = vRCFStr + " And " + WhrFlds + " And acrinv.actper = 0";
                    else
                        vRCFStr += " And acrinv.actper = 0";

                    es2 = new string[4];
                    es = new string[2];
                    array4 = new int[2];
                    vfilrst = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), vRCFStr, es2, ref vRCFFld, ref vfilrt2, ref array4, ref es, ref vSrtFld);

                    while (vfilrst != 0)
                    {
                        if (GlobalValues.IsCanadaVersion)
                        {
                            CntTtl = CntTtl + MBString.Str_Num_Val(es2[3]);
                        }
                        else
                        {
                            CntTtl = CntTtl + MBString.Str_Num_Val(es2[1]) +
                             MBString.Str_Num_Val(es2[2]);
                        }

                        vfilrst = CBFunctions.Dbs_Nxt_Qry(0, es2, vRCFFld, vfilrt2, array4, es);
                    }

                    vfilrst = CBFunctions.Dbs_Cls_Qry(ref vfilrt2, es);
                }

                // The per-job contract total is added to the running and grand totals.
                TtlCntBil = TtlCntBil + CntTtl;
                GrndTtlCntBil = GrndTtlCntBil + CntTtl;
                #endregion ARINV

                #region SRVINV
                //AR Service report
                vRCFFld = "srvinv.taxabl,srvinv.nontax,srvinv.invamt";
                // Service billing reads taxabl, nontax and invamt from srvinv rows with status up
                // to 4, using the same index layout as the contract query.
                vRCFStr = "Select " + vRCFFld + " From srvinv Where jobnum = " + Job + " And status <= 4";
                ReportObjects.DataField1[1] = "srvinv.invdte";
                ReportObjects.DataField2[1] = "srvinv.invdte";
                ReportObjects.DataField1[2] = "srvinv.actper";
                ReportObjects.DataField2[2] = "srvinv.actper";
                ReportUtilities.Rpt_Whr_Rpt("srvinv.invdte,srvinv.actper", ref WhrFlds);
                serviceSelection = WhrFlds;
                vRCFStr = vRCFStr + " And " + WhrFlds;

                //v100-00008 - Rewritten Combined Profit Report by Type (06010471.cs)
                es2 = new string[4];
                es = new string[2];
                array4 = new int[2];
                var vfilrst44 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), vRCFStr, es2, ref vRCFFld, ref vfilrt2, ref array4, ref es, ref vSrtFld);
                SrvTtl = 0;

                while (vfilrst44 != 0)
                {
                    // The Canada version adds invamt (index 3). Otherwise taxabl plus nontax is
                    // added.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        SrvTtl = SrvTtl + MBString.Str_Num_Val(es2[3]);
                    }
                    else
                    {
                        SrvTtl = SrvTtl + MBString.Str_Num_Val(es2[1]) +
                      MBString.Str_Num_Val(es2[2]);
                    }

                    vfilrst44 = CBFunctions.Dbs_Nxt_Qry(0, es2, vRCFFld, vfilrt2, array4, es);
                }

                vfilrst44 = CBFunctions.Dbs_Cls_Qry(ref vfilrt2, es);

                //Future Postings
                if (GlobalValues.RptCk1 == 1)
                {
                    // The service second pass adds date-matching rows with actper 0 and widens
                    // serviceSelection in the same way as the cost and contract passes.
                    vRCFStr = "Select " + vRCFFld + " From srvinv Where jobnum = " + Job + " And status <= 4";
                    ReportObjects.DataField1[1] = "srvinv.invdte";
                    ReportObjects.DataField2[1] = "srvinv.invdte";
                    ReportUtilities.Rpt_Whr_Rpt("srvinv.invdte", ref WhrFlds);
                    string u;
                    if (WhrFlds.Length > 0)
                        u = " And ";
                    else
                        u = "";

                    var sWhr = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearBetweenCriteria("srvinv.actper", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                    serviceSelection = WhrFlds + u + "(" + sWhr + " Or " + ZalriRix.ReportManager.ReportUtilities.GetPeriodZeroCriteria("srvinv.actper") + ")";

                    if (WhrFlds != "")
                        vRCFStr = vRCFStr + " And " + WhrFlds + " And srvinv.actper = 0";
                    else
                        vRCFStr += " And srvinv.actper = 0";
                    es2 = new string[4];
                    es = new string[2];
                    array4 = new int[2];
                    vfilrst44 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), vRCFStr, es2, ref vRCFFld, ref vfilrt2, ref array4, ref es, ref vSrtFld);

                    while (vfilrst44 != 0)
                    {
                        if (GlobalValues.IsCanadaVersion)
                        {
                            SrvTtl = SrvTtl + MBString.Str_Num_Val(es2[3]);
                        }
                        else
                        {
                            SrvTtl = SrvTtl + MBString.Str_Num_Val(es2[1]) +
                          MBString.Str_Num_Val(es2[2]);
                        }

                        vfilrst44 = CBFunctions.Dbs_Nxt_Qry(0, es2, vRCFFld, vfilrt2, array4, es);
                    }

                    vfilrst44 = CBFunctions.Dbs_Cls_Qry(ref vfilrt2, es);
                }
                // The per-job service total is added to the running and grand totals.
                TtlSrvBil = TtlSrvBil + SrvTtl;
                GrndTtlSrvBil = GrndTtlSrvBil + SrvTtl;
                #endregion END SRVINV
            }
            catch (CustomErrorException ex)
            {
                // Known report exceptions pass through unchanged.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Unexpected failures are wrapped with this method's name, and only the message is
                // kept.
                throw new CustomErrorException("Error in Dtl_06010461. " + ex.Message);
            }
        }
    }
}
