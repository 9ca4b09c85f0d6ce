/*
 * Prints a job cost journal for every job on file that passes the user's selection. For each job
 * it either lets PhaseZero work through the job's phases one at a time (RptCk1 == 1) or, in the
 * code below, opens three record streams for budget lines, posted job cost rows and change-order
 * lines, all sorted by cost code, and merges them into one section per cost code. Each section
 * prints budget hours and amount, the detail rows, totals and an over-budget line. The running
 * sums, label strings and cursor handles are locals that are passed by ref to the helper methods,
 * so those helpers and this loop update the same values. PrintingStopLight.IsRed acts as a shared
 * cancel flag: it is checked at every step and is set here when the field check fails or no jobs
 * are found.
 */
using System;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// RptLns holds the line templates that this code passes to Rpt_Usg_Str; slots 2, 5, 6, 7,
        /// 16 and 17 are used here, and the whole array goes to the helpers. A user cancel returns
        /// without printing anything more and without throwing. The three catch blocks at the end
        /// decide which exception the caller sees.
        /// </summary>
        public static void Rpt06010247(string[] RptLns)
        {
            // STANDARD REPORT FUNCTIONS
            string[] aryTmp05;	   // temporary temp holder
            // aryTmp05, aryTmp06 and aryTmp07 receive the current budget, job cost and
            // change-order row. They are read from slot 1 upward, in the same order as the columns
            // of their SELECT.
            string[] aryTmp06;	   // temporary temp holder
            string[] aryTmp07;	   // temporary temp holder

            // Print buffer for one report line. It is reallocated before each cost-code line so
            // that values from the previous section do not carry over.
            string[] aryPrt = new string[11];
            string[] hrsid;

            // Slots 0 and 10 stay null. The labels in slots 1 to 9 are handed to
            // Job_Cost_Journal_Fnd_Vnd and PhaseZero, which receive the whole array.
            hrsid = new string[11];
            hrsid[1] = "Reg";
            hrsid[2] = "Ovt";
            hrsid[3] = "Prm";
            hrsid[4] = "Sck";
            hrsid[5] = "Vac";
            hrsid[6] = "Hol";
            hrsid[7] = "Pce";
            hrsid[8] = "Pdm";
            hrsid[9] = "Msc";

            // REGULAR REPORT VARIABLES

            string strFldRpt = string.Empty;
            string strFldWhr = string.Empty;
            int intPagNbr = 0;
            string strDatHdr = string.Empty;
            string strTmpHdr = string.Empty;
            int intPagWdt = 0;
            int intPhsBgn = 0;
            int intPhsEnd = 0;
            string strBufBgn = string.Empty;
            string strBufEnd = string.Empty;
            string strSQLTmp = string.Empty;
            int intRecCnt = 0;
            int intReturn = 0;
            int intJobTop = 0;
            int intAExitPath = 0;
            string strFile = string.Empty;
            string strRecordID = string.Empty;
            decimal dcmJob = 0;
            string strJob = string.Empty;

            string strJSTrnFld = string.Empty;
            string strJSSbcFld = string.Empty;
            string strJSVtchFld = string.Empty;

            // Starts the list of every column the report may reference; the blocks below append to
            // it and Rpt_Chk_Scr checks it before any query runs.
            string strActFld = "actrec.recnum,actrec.jobnme,actrec.status";

            // GENERIC REPORT VARIABLES
            string jobcstFld = "jobcst.recnum,jobcst.phsnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.cstcde,jobcst.vndnum,jobcst.eqpnum,jobcst.csttyp,jobcst.cstamt,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.ntetxt,jobcst.jobnum,jobcst.status";
            string bdglinFld = "bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.cstcde,bdglin.phsnum";
            string prmchgFld = "sbcgln.cstcde,sbcgln.chghrs,sbcgln.bdgprc,prmchg.phsnum,prmchg.jobnum,prmchg.status,sbcgln.csttyp";
            string jobalcFld = "jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
            string employFld = "employ.fstnme,employ.midini,employ.lstnme,actpay.vndnme,eqpmnt.eqpnme";

            string jobActSQL = string.Empty;
            string bdgSQL = string.Empty;

            string whereCondition = string.Empty;
            int intBeg15 = 0;
            int prtBdgItm = 0;

            string jobPhsNum01 = string.Empty;
            string strPhsRecordID = string.Empty;
            int intPhsRecCnt = 0;
            int intPhsCt = 0;
            int intPhsReturn = 0;
            decimal dcmPhsNum = 0;

            string strCstRecordID = string.Empty;
            int intJobCstCnt = 0;
            int intJobCstTop = 0;
            int intJobCstReturn = 0;

            string strBdgRecordID = string.Empty;
            int intBdgCnt = 0;
            int intBdgTop = 0;
            int intBdgReturn = 0;

            string strPrmRecordID = string.Empty;
            int intPrmChgCnt = 0;
            int intPrmChgTop = 0;
            int intPrmChgReturn = 0;

            // selectPrvPrm is set to -1 only when a job has no phase rows, and it is passed by ref
            // into PhaseZero.
            int selectPrvPrm = 0;
            int propTag;

            // dcmLinNbr is reset to -1 for each job and passed to the phase total and PhaseZero
            // helpers.
            decimal dcmLinNbr = 0;
            decimal jobPhsPrvCst = 0;
            decimal jobPhsTotQty = 0;
            decimal jobPhsPrvBdg = 0;
            decimal jobCstPrt = 0;
            decimal jobChgPrt = 0;
            decimal jobChgQty = 0;

            decimal curCstCde = 0;
            decimal nxtCstCde = 0;
            decimal prvCstCde = 0;
            // segCstPrt and segBdgPrt hold one cost code's totals and are cleared for each code.
            // dcmCstPrt and dcmBdgPrt keep adding across codes and are handed by ref to PhaseZero
            // and NextJob.
            decimal segCstPrt = 0;
            decimal segBdgPrt = 0;
            decimal dcmCstPrt = 0;
            decimal dcmBdgPrt = 0;
            // testCstPrt and testBdgPrt collect what Job_Cost_Journal_Prt_Rcd adds for the posted
            // rows of the current cost code; they are compared against the segment figures.
            decimal testCstPrt = 0;
            decimal testBdgPrt = 0;

            // These four strings build running '+' expressions from report GUID labels, one term
            // per printed cost code, and are passed by ref to PhaseZero and NextJob.
            string jobLblBdgHrs = string.Empty;
            string strBdgTmp1 = string.Empty;
            string jobLblCstHrs = string.Empty;
            string strCstTmp1 = string.Empty;

            string transDate = string.Empty;
            string coDescription = string.Empty;
            string vendor = string.Empty;

            string reportSelectTemp;
            string reportSelection;
            string reportSelectionAmt;
            string lblPreviousCostSum;
            string lblPreviousChgSum;

            try
            {

                // *****************************************************************************
                // * Fields that are Contained in report
                // *****************************************************************************
                strActFld += "," + jobcstFld;
                strActFld += "," + bdglinFld;
                strActFld += "," + prmchgFld;
                strActFld += "," + jobalcFld;
                strActFld += "," + employFld;

                strFldRpt = StandardReports.Rpt_Fld_Clc();
                strFldWhr = StandardReports.Rpt_Whr_Fld();
                strActFld += strFldRpt + strFldWhr;
                // If the column check returns -1, the stop light is set and the method returns
                // before any query, so nothing is printed.
                if (StandardReports.Rpt_Chk_Scr(ref strActFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                strDatHdr = GlobalValues.RptHdr;
                // The work copy is used up by the loop below. Because ref only reassigns this
                // local, GlobalValues.RptHdr itself keeps its text.
                strTmpHdr = GlobalValues.RptHdr;
                while (strTmpHdr.Length > 0)
                {
                    // For each header line, adds the numeric value of the field that
                    // Str_Nxt_Str(3, …, tab) takes, then skips to the next CrtLnf. The loop ends
                    // once the copy is empty, leaving the summed width in intPagWdt.
                    intPagWdt = (int)(intPagWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strTmpHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref strTmpHdr, GlobalValues.CrtLnf);
                }
                // The summed header width is passed to PhaseZero and NextJob as intPagNbr.
                intPagNbr = intPagWdt;

                // The begin and end numbers come from selection slot 7, the slot later bound to
                // csttyp. Below, when the begin value is above zero, they choose which budget
                // columns are added up.
                intPhsBgn = (int)MBString.Str_Num_Val(ReportObjects.Selection1[7]);
                intPhsEnd = (int)MBString.Str_Num_Val(ReportObjects.Selection2[7]);
                strBufBgn = ReportObjects.DataField1[1];
                strBufEnd = ReportObjects.DataField2[1];
                strBufBgn = ReportObjects.DataField1[2];
                strBufEnd = ReportObjects.DataField2[2];
                strBufBgn = ReportObjects.DataField1[4];
                strBufEnd = ReportObjects.DataField2[4];
                strBufBgn = ReportObjects.DataField1[7];
                strBufEnd = ReportObjects.DataField2[7];
                strBufBgn = ReportObjects.DataField1[5];
                strBufEnd = ReportObjects.DataField2[5];

                // *****************************************************************************
                // * Select All Jobs on File
                // *****************************************************************************
                jobActSQL = "actrec.recnum,actrec.jobnme";
                strSQLTmp = "Select " + jobActSQL + " From actrec";
                // Before each Rpt_Whr_Rpt call, the slots of DataField1/DataField2 are bound to
                // the columns of the query being built, so that the user's range criteria are
                // written against that table. Here slot 1 is the job number and slot 5 the status.
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                ReportObjects.DataField1[5] = "actrec.status";
                ReportObjects.DataField2[5] = "actrec.status";
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.status", ref whereCondition);

                // An empty condition means no job or status restriction was given, so only the
                // ordering is added.
                if (whereCondition == "")
                {
                    strSQLTmp += " Order By RecNum";
                }
                else
                {
                    strSQLTmp = strSQLTmp + " Where " + whereCondition + " Order By RecNum";
                }

                // Three slots: index 0 is unused, slot 1 is actrec.recnum and slot 2 is jobnme.
                string[] aryTmp01 = new string[3];

                // Dbs_Qry_Fil runs the query and returns the row count; strRecordID then
                // identifies the result that Dbs_Fst_Fil and Dbs_Nxt_Fil move through. A count of
                // zero takes the else branch at the end and throws NoRecordsFoundException.
                intRecCnt = CBFunctions.Dbs_Qry_Fil("T", intAExitPath, DataFunctions.GetDataPath(), ref strFile, ref strSQLTmp, ref jobActSQL, ref strRecordID);
                if (intRecCnt > 0)
                {
                    intReturn = DataFunctions.Dbs_Fst_Fil(strRecordID, out intJobTop, aryTmp01);

                    // This loop moves to the next job only through the continue branches,
                    // PhaseZero and NextJob; each of these gets intReturn and the job cursor by
                    // ref.
                    while (intReturn != 0)
                    {
                        // Lets the form process pending events so that a cancel can set IsRed; the
                        // check right after it ends the report quietly.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        dcmJob = MBString.Str_Num_Val(aryTmp01[1]);
                        // Builds the job label; for example, recnum "1234" and name "Main St" give
                        // "Job# 1234 - Main St". strJob keeps it so RepSel can be put back after
                        // each condition is built.
                        GlobalValues.RepSel = "Job# " + dcmJob.ToString() + " - " + aryTmp01[2];
                        strJob = GlobalValues.RepSel;

                        dcmLinNbr = -1;

                        // Clearing the record IDs at the start of each job means no cursor from
                        // the previous job is reused.
                        strCstRecordID = "";
                        strBdgRecordID = "";
                        strPrmRecordID = "";
                        strPhsRecordID = "";


                        // *****************************************************************************
                        // * PASSED SELECTION CRITERIA TO RESTRICT IF GIVEN.
                        // *****************************************************************************


                        if (GlobalValues.RptCk1 == 1)
                        {
                            // *****************************************************************************
                            // * Check to see if we are only printing jobs with job cost
                            // *****************************************************************************

                            if (GlobalValues.RptCk3 == 1)
                            {
                                // When only jobs with activity are wanted, a job without job cost
                                // activity is skipped. The job cursor must be advanced before
                                // continue, or the same row would be processed again.
                                if (JobHasJobCostActivity(dcmJob) == false)
                                {
                                    intReturn = DataFunctions.Dbs_Nxt_Fil(strRecordID, intJobTop, ref aryTmp01);
                                    continue;
                                }
                            }

                            // If no starting value is given in selection slot 4 (the phase slot),
                            // prtBdgItm is set to -1; nothing here sets it back for later jobs.
                            intBeg15 = (int)MBString.Str_Num_Val(ReportObjects.Selection1[4]);
                            if (intBeg15 == 0)
                            {
                                prtBdgItm = -1;
                            }

                            jobPhsNum01 = "jobphs.phsnum,jobphs.phsnme";
                            // Phase rows for this job only. The user's phase range from
                            // Rpt_Whr_Rpt is joined with And because this query already has a
                            // Where.
                            strSQLTmp = "Select " + jobPhsNum01 + " From jobphs Where jobphs.recnum =" + dcmJob.ToString();

                            ReportObjects.DataField1[4] = "jobphs.phsnum";
                            ReportObjects.DataField2[4] = "jobphs.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("jobphs.phsnum", ref whereCondition);

                            GlobalValues.RepSel = strJob;
                            if (whereCondition == "")
                            {
                                strSQLTmp += " Order By phsnum";
                            }
                            else
                            {
                                strSQLTmp = strSQLTmp + " And " + whereCondition + " Order By phsnum";
                            }

                            // Three slots: phsnum in slot 1 and phsnme in slot 2, index 0 unused.
                            string[] aryTmp02 = new string[3];

                            intPhsRecCnt = CBFunctions.Dbs_Qry_Fil("T", intAExitPath, DataFunctions.GetDataPath(), ref strFile, ref strSQLTmp, ref jobPhsNum01, ref strPhsRecordID);
                            if (intPhsRecCnt > 0)
                            {
                                intPhsReturn = DataFunctions.Dbs_Fst_Fil(strPhsRecordID, out intPhsCt, aryTmp02);

                                // Nothing in this loop changes intPhsReturn except the call to
                                // PhaseZero, which gets it by ref along with the phase cursor.
                                // That call is what moves the loop to the next phase.
                                while (intPhsReturn != 0)
                                {
                                    // The cost, budget and change-order cursor IDs are cleared for
                                    // each phase, so PhaseZero opens its own for the phase.
                                    strCstRecordID = "";
                                    strBdgRecordID = "";
                                    strPrmRecordID = "";

                                    Application.DoEvents();
                                    if (PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }

                                    dcmPhsNum = MBString.Str_Num_Val(aryTmp02[1]);

                                    // Phase totals are printed ahead of PhaseZero only for phase
                                    // numbers above zero, using the running totals as they are at
                                    // that point.
                                    if (dcmPhsNum > 0)
                                    {
                                        Job_Cost_Journal_PrnPhsTtl(dcmLinNbr, ref jobPhsTotQty, ref jobPhsPrvCst, ref prtBdgItm, ref aryPrt,
                                            ref RptLns, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr, jobPhsPrvBdg, jobCstPrt, ref strJSTrnFld, ref strJSSbcFld, ref strJSVtchFld);
                                    }

                                    PhaseZero(ref dcmLinNbr, ref jobPhsPrvCst, ref jobPhsTotQty, ref prtBdgItm, ref aryPrt,
                                        ref RptLns, ref strDatHdr, ref intPagWdt, ref jobPhsPrvBdg, ref jobCstPrt, ref dcmCstPrt, ref jobChgPrt, ref dcmBdgPrt, ref jobChgQty, intPagNbr, dcmJob, strJob, whereCondition, intAExitPath, ref strFile, ref strCstRecordID, intJobCstTop, dcmPhsNum, ref strBdgRecordID, intBdgTop, ref strPrmRecordID, intPrmChgTop, ref strRecordID, ref intJobTop, ref aryTmp01, ref aryTmp02, intPhsBgn, intPhsEnd, ref coDescription, ref vendor, hrsid, ref transDate, ref strPhsRecordID, intPhsCt, intPhsRecCnt, ref intPhsReturn, ref selectPrvPrm, ref intReturn, ref jobLblCstHrs, ref strCstTmp1, ref jobLblBdgHrs, ref strBdgTmp1,
                                        ref strJSTrnFld, ref strJSSbcFld, ref strJSVtchFld);
                                }
                            }
                            else
                            {
                                // When the job has no phase rows, selectPrvPrm is set to -1 and
                                // PhaseZero runs once with a phase record count of zero.
                                selectPrvPrm = -1;
                                PhaseZero(ref dcmLinNbr, ref jobPhsPrvCst, ref jobPhsTotQty, ref prtBdgItm, ref aryPrt,
                                    ref RptLns, ref strDatHdr, ref intPagWdt, ref jobPhsPrvBdg, ref jobCstPrt, ref dcmCstPrt, ref jobChgPrt, ref dcmBdgPrt, ref jobChgQty, intPagNbr, dcmJob, strJob, whereCondition, intAExitPath, ref strFile, ref strCstRecordID, intJobCstTop, dcmPhsNum, ref strBdgRecordID, intBdgTop, ref strPrmRecordID, intPrmChgTop, ref strRecordID, ref intJobTop, ref aryTmp01, ref aryTmp02, intPhsBgn, intPhsEnd, ref coDescription, ref vendor, hrsid, ref transDate, ref strPhsRecordID, intPhsCt, intPhsRecCnt, ref intPhsReturn, ref selectPrvPrm, ref intReturn, ref jobLblCstHrs, ref strCstTmp1, ref jobLblBdgHrs, ref strBdgTmp1,
                                    ref strJSTrnFld, ref strJSSbcFld, ref strJSVtchFld);

                            }
                        }
                        else
                        {

                            // *****************************************************************************
                            // * Search JobCst File for corresponding Job #
                            // *****************************************************************************
                            strSQLTmp = "jobcst.recnum,jobcst.phsnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.cstcde,jobcst.vndnum,jobcst.eqpnum,jobcst.csttyp,jobcst.cstamt,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.ntetxt,jobcst.jobnum";
                            // Only job cost rows with status 1 for this job are read. They are
                            // ordered by cost code and then recnum, because the merge below needs
                            // each stream in ascending cost-code order.
                            jobActSQL = "Select " + strSQLTmp + " From JobCst Where status = 1 And jobnum =" + dcmJob.ToString();
                            ReportObjects.DataField1[4] = "jobcst.phsnum";
                            ReportObjects.DataField2[4] = "jobcst.phsnum";
                            ReportObjects.DataField1[2] = "jobcst.cstcde";
                            ReportObjects.DataField2[2] = "jobcst.cstcde";
                            ReportObjects.DataField1[7] = "jobcst.csttyp";
                            ReportObjects.DataField2[7] = "jobcst.csttyp";

                            ReportUtilities.Rpt_Whr_Rpt("jobcst.cstcde,jobcst.trndte,jobcst.srcnum,jobcst.phsnum,jobcst.csttyp,jobcst.vndnum,jobcst.empnum,jobcst.eqpnum", ref whereCondition);

                            GlobalValues.RepSel = strJob;
                            if (whereCondition != "")
                            {
                                jobActSQL = jobActSQL + " And " + whereCondition;
                            }

                            // Sixteen slots hold the fifteen selected columns; slot 6 is cstcde,
                            // which the merge reads.
                            aryTmp06 = new string[16];
                            jobActSQL = jobActSQL + " Order By jobcst.cstcde, jobcst.recnum";

                            intJobCstCnt = CBFunctions.Dbs_Qry_Fil("T", intAExitPath, DataFunctions.GetDataPath(), ref strFile, ref jobActSQL, ref strSQLTmp, ref strCstRecordID);
                            // The merge loop only exits once all three Return values are zero, so
                            // a query with no rows here leaves its stream empty for this job.
                            if (intJobCstCnt > 0)
                            {
                                intJobCstReturn = DataFunctions.Dbs_Fst_Fil(strCstRecordID, out intJobCstTop, aryTmp06);
                            }
                            else
                            {
                                // When only jobs with job cost are printed, a job without job cost
                                // rows is skipped here before its budget and change orders are
                                // read.
                                if (GlobalValues.RptCk3 == 1)
                                {
                                    intReturn = DataFunctions.Dbs_Nxt_Fil(strRecordID, intJobTop, ref aryTmp01);
                                    continue;
                                }
                            }

                            // *****************************************************************************
                            // * Search Bdglin Budget File for corresponding Job #
                            // *****************************************************************************
                            bdgSQL = "bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.cstcde,bdglin.phsnum";
                            // CstCde > 0 keeps budget codes above zero, which matters because the
                            // merge uses 0 to mean that no cost code has been picked yet.
                            jobActSQL = "Select " + bdgSQL + " From bdglin Where recnum =" + dcmJob.ToString() + " And CstCde > 0";
                            ReportObjects.DataField1[4] = "bdglin.phsnum";
                            ReportObjects.DataField2[4] = "bdglin.phsnum";
                            ReportObjects.DataField1[2] = "bdglin.cstcde";
                            ReportObjects.DataField2[2] = "bdglin.cstcde";
                            ReportUtilities.Rpt_Whr_Rpt("bdglin.phsnum,bdglin.cstcde", ref whereCondition);

                            GlobalValues.RepSel = strJob;
                            if (whereCondition != "")
                            {
                                jobActSQL = jobActSQL + " And " + whereCondition;
                            }

                            // Fourteen slots for thirteen columns: slot 1 is hrsbdg, slots 2 to 10
                            // are the amount columns from matbdg through usrcs9, slot 11 is ttlbdg
                            // and slot 12 is cstcde.
                            aryTmp05 = new string[14];
                            jobActSQL = jobActSQL + " Order By bdglin.cstcde";

                            intBdgCnt = CBFunctions.Dbs_Qry_Fil("T", intAExitPath, DataFunctions.GetDataPath(), ref strFile, ref jobActSQL, ref bdgSQL, ref strBdgRecordID);
                            if (intBdgCnt > 0)
                            {
                                intBdgReturn = DataFunctions.Dbs_Fst_Fil(strBdgRecordID, out intBdgTop, aryTmp05);
                            }

                            // *****************************************************************************
                            // * Search Prmchg File for corresponding Job #
                            // *****************************************************************************
                            prmchgFld = "sbcgln.cstcde,sbcgln.chghrs,sbcgln.bdgprc,prmchg.phsnum";

                            jobActSQL = "Select " + prmchgFld + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + dcmJob.ToString() + " And prmchg.status = 1";
                            ReportObjects.DataField1[4] = "prmchg.phsnum";
                            ReportObjects.DataField2[4] = "prmchg.phsnum";
                            ReportObjects.DataField1[2] = "sbcgln.cstcde";
                            ReportObjects.DataField2[2] = "sbcgln.cstcde";
                            ReportObjects.DataField1[7] = "sbcgln.csttyp";
                            ReportObjects.DataField2[7] = "sbcgln.csttyp";

                            ReportUtilities.Rpt_Whr_Rpt("prmchg.phsnum,sbcgln.cstcde,sbcgln.csttyp", ref whereCondition);

                            GlobalValues.RepSel = strJob;

                            if (whereCondition != "")
                            {
                                jobActSQL = jobActSQL + " And " + whereCondition;
                            }

                            // The results are ordered by sbcgln.cstcde to match the ascending
                            // order of the other two streams.
                            aryTmp07 = new string[5];
                            jobActSQL = jobActSQL + " Order By sbcgln.cstcde";

                            intPrmChgCnt = CBFunctions.Dbs_Qry_Fil("T", intAExitPath, DataFunctions.GetDataPath(), ref strFile, ref jobActSQL, ref prmchgFld, ref strPrmRecordID);
                            if (intPrmChgCnt > 0)
                            {
                                intPrmChgReturn = DataFunctions.Dbs_Fst_Fil(strPrmRecordID, out intPrmChgTop, aryTmp07);
                            }

                            // *****************************************************************************
                            // * Read through budget, job cost and change order files by cost code
                            // *****************************************************************************
                            while ((intBdgReturn | intJobCstReturn | intPrmChgReturn) != 0)
                            {
                                Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // 0 means no code has been picked yet; each stream with a current
                                // row replaces it if its code is smaller. For example, heads of
                                // 120 (budget), 100 (cost) and 150 (change) give 100. The budget
                                // and change streams then stay where they are, and only the job
                                // cost rows for 100 are printed.
                                curCstCde = 0;

                                if (intBdgReturn != 0)
                                {
                                    curCstCde = MBString.Str_Num_Val(aryTmp05[12]);
                                }

                                if (intJobCstReturn != 0)
                                {
                                    if ((curCstCde == 0) || (curCstCde > MBString.Str_Num_Val(aryTmp06[6])))
                                    {
                                        curCstCde = MBString.Str_Num_Val(aryTmp06[6]);
                                    }
                                }

                                if (intPrmChgReturn != 0)
                                {
                                    if ((curCstCde == 0) || (curCstCde > MBString.Str_Num_Val(aryTmp07[1])))
                                    {
                                        curCstCde = MBString.Str_Num_Val(aryTmp07[1]);
                                    }
                                }

                                segCstPrt = 0;
                                segBdgPrt = 0;
                                if (intBdgReturn != 0)
                                {
                                    nxtCstCde = MBString.Str_Num_Val(aryTmp05[12]);

                                    // Uses up every budget line for the current code. A stream
                                    // whose head code differs from curCstCde adds nothing on this
                                    // pass.
                                    while (nxtCstCde == curCstCde)
                                    {
                                        // Check to see if we are only printing selected cost types
                                        if (intPhsBgn > 0)
                                        {
                                            segBdgPrt += MBString.Str_Num_Val(aryTmp05[1]);
                                            dcmBdgPrt += MBString.Str_Num_Val(aryTmp05[1]);
                                            for (propTag = intPhsBgn; propTag <= intPhsEnd; propTag++)
                                            {
                                                segCstPrt += MBString.Str_Num_Val(aryTmp05[propTag + 1]);
                                                dcmCstPrt += MBString.Str_Num_Val(aryTmp05[propTag + 1]);
                                            }
                                        }
                                        else
                                        {
                                            segCstPrt += MBString.Str_Num_Val(aryTmp05[11]);
                                            segBdgPrt += MBString.Str_Num_Val(aryTmp05[1]);
                                            dcmCstPrt += MBString.Str_Num_Val(aryTmp05[11]);
                                            dcmBdgPrt += MBString.Str_Num_Val(aryTmp05[1]);
                                        }

                                        intBdgReturn = DataFunctions.Dbs_Nxt_Fil(strBdgRecordID, intBdgTop, ref aryTmp05);
                                        if (intBdgReturn == 0)
                                        {
                                            // -1 ends the inner loop once the stream is used up,
                                            // and the Return value of 0 keeps the outer merge from
                                            // reading that stream again.
                                            nxtCstCde = -1;
                                        }
                                        else
                                        {
                                            nxtCstCde = MBString.Str_Num_Val(aryTmp05[12]);
                                        }
                                    }

                                }

                                if (intPrmChgReturn != 0)
                                {
                                    nxtCstCde = MBString.Str_Num_Val(aryTmp07[1]);
                                    while (nxtCstCde == curCstCde)
                                    {
                                        // For change-order lines, bdgprc is added to the amount
                                        // totals and chghrs to the hours totals, so the "Bdg" sums
                                        // hold hours and the "Cst" sums hold amounts.
                                        segCstPrt += MBString.Str_Num_Val(aryTmp07[3]);
                                        segBdgPrt += MBString.Str_Num_Val(aryTmp07[2]);
                                        dcmCstPrt += MBString.Str_Num_Val(aryTmp07[3]);
                                        dcmBdgPrt += MBString.Str_Num_Val(aryTmp07[2]);
                                        intPrmChgReturn = DataFunctions.Dbs_Nxt_Fil(strPrmRecordID, intPrmChgTop, ref aryTmp07);
                                        if (intPrmChgReturn == 0)
                                        {
                                            nxtCstCde = -1;
                                        }
                                        else
                                        {
                                            nxtCstCde = MBString.Str_Num_Val(aryTmp07[1]);
                                        }
                                    }
                                }

                                if (intJobCstReturn != 0)
                                {
                                    // prvCstCde holds the code of the current job cost row, or 0
                                    // when no rows are left.
                                    prvCstCde = MBString.Str_Num_Val(aryTmp06[6]);
                                }
                                else
                                {
                                    prvCstCde = 0;
                                }

                                // A section is printed when job cost rows exist for the code or
                                // when the budget or change-order hours or amount are not zero. A
                                // code whose budget and change-order figures are all zero and that
                                // has no posted cost is skipped, although its rows were still
                                // read.
                                if (prvCstCde == curCstCde || Math.Abs(segBdgPrt) > 0 || Math.Abs(segCstPrt) > 0)
                                {
                                    aryPrt = new string[11];
                                    aryPrt[1] = curCstCde.ToString();
                                    // The code name is looked up in the cstcde table by recnum;
                                    // the hours are formatted, while the amount is passed as plain
                                    // ToString text.
                                    aryPrt[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", curCstCde.ToString(), "recnum");
                                    aryPrt[3] = MBString.Str_Fmt_Num(segBdgPrt);
                                    aryPrt[4] = segCstPrt.ToString();
                                    ReportUtilities.Rpt_Usg_Str("cstcde.recnum,cstcde.cdenme,jobcst*bdghrs,jobcst*bdgamt", RptLns[2], aryPrt, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*bdgamt", (PageObject.eRowType)2);
                                    // Takes the first two comma-separated GUIDs of the line just
                                    // printed (hours, then amount) and adds each one, wrapped in
                                    // CHR167, as a '+' term to the running budget expressions.
                                    reportSelectTemp = ReportUtilities.GetLastReportGUIDs(2);
                                    reportSelection = string.Empty;
                                    reportSelectionAmt = string.Empty;
                                    if (reportSelectTemp.Length > 0)
                                    {
                                        reportSelection = MBString.Str_Nxt_Stx(ref reportSelectTemp, ",");
                                        reportSelectionAmt = MBString.Str_Nxt_Stx(ref reportSelectTemp, ",");
                                        jobLblBdgHrs = jobLblBdgHrs + "+" + GlobalValues.CHR167 + reportSelection + GlobalValues.CHR167;
                                        strBdgTmp1 = strBdgTmp1 + "+" + GlobalValues.CHR167 + reportSelectionAmt + GlobalValues.CHR167;
                                    }
                                    testCstPrt = 0;
                                    testBdgPrt = 0;
                                    if (intJobCstReturn != 0)
                                    {

                                        // The RptLns[17] line is printed only when there are job
                                        // cost rows left, just before the detail rows for this
                                        // code.
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[17], aryPrt, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr);
                                        prvCstCde = MBString.Str_Num_Val(aryTmp06[6]);
                                        // Job_Cost_Journal_Prt_Rcd gets prvCstCde, intJobCstReturn
                                        // and the cost cursor by ref. It must move the cursor
                                        // forward, or this loop would not end.
                                        while (prvCstCde == curCstCde)
                                        {
                                            Job_Cost_Journal_Fnd_Dsc(ref aryPrt, ref aryTmp06, ref transDate);
                                            Job_Cost_Journal_Fnd_Vnd(ref coDescription, ref vendor, ref aryTmp06, ref hrsid, ref transDate);
                                            Job_Cost_Journal_Prt_Rcd(ref aryPrt, transDate, vendor, coDescription, ref aryTmp06, ref testCstPrt, ref jobPhsTotQty, ref jobChgPrt, ref testBdgPrt, ref jobPhsPrvCst, ref jobChgQty, ref RptLns, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr, GlobalValues.RptCk2, ref strCstRecordID, ref intJobCstTop, ref prvCstCde, ref intJobCstReturn);
                                        }
                                    }
                                    lblPreviousCostSum = string.Empty;
                                    lblPreviousChgSum = string.Empty;
                                    // The totals lines are printed only when the detail rows added
                                    // up to a non-zero total or went above the segment.
                                    if ((testCstPrt != 0) || (testBdgPrt != 0) || (testCstPrt > segCstPrt) || (testBdgPrt > segBdgPrt))
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], aryPrt, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr);
                                        aryPrt[1] = MBString.Str_Fmt_Num(testBdgPrt);
                                        aryPrt[2] = MBString.Str_Fmt_Num(testCstPrt);
                                        string aryPrtHrsValue = string.Empty;
                                        // An empty formatted hours value is replaced by "0", so
                                        // the field expression always has a value after CHR164.
                                        if (aryPrt[1].Length == 0)
                                        {
                                            aryPrtHrsValue = "0";
                                        }
                                        else
                                        {
                                            aryPrtHrsValue = aryPrt[1];
                                        }
                                        string aryPrtHrsFld = "jobcst*ttlhrs" + GlobalValues.CHR164 + aryPrtHrsValue;
                                        ReportUtilities.Rpt_Usg_Str("jobcst*ttlhrs,jobcst.cstamt", RptLns[6], aryPrt, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", aryPrtHrsFld, (PageObject.eRowType)8);
                                        // The GUIDs of the totals line are kept for the
                                        // over-budget formula below and added as '+' terms to the
                                        // running cost expressions.
                                        reportSelectTemp = ReportUtilities.GetLastReportGUIDs(2);
                                        if (reportSelectTemp.Length > 0)
                                        {
                                            lblPreviousCostSum = MBString.Str_Nxt_Stx(ref reportSelectTemp, ",");
                                            lblPreviousChgSum = MBString.Str_Nxt_Stx(ref reportSelectTemp, ",");
                                            jobLblCstHrs = jobLblCstHrs + "+" + GlobalValues.CHR167 + lblPreviousCostSum + GlobalValues.CHR167;
                                            strCstTmp1 = strCstTmp1 + "+" + GlobalValues.CHR167 + lblPreviousChgSum + GlobalValues.CHR167;
                                        }
                                    }
                                    // The over-budget line shows only the part above budget. For
                                    // example, budget hours 10 and posted hours 12 put 2 in slot
                                    // 1, and a column that is not over stays empty.
                                    if ((testCstPrt > segCstPrt) || (testBdgPrt > segBdgPrt))
                                    {
                                        aryPrt = new string[11];
                                        if (testBdgPrt > segBdgPrt)
                                        {
                                            aryPrt[1] = MBString.Str_Fmt_Num(testBdgPrt - segBdgPrt);
                                        }
                                        if (testCstPrt > segCstPrt)
                                        {
                                            aryPrt[2] = MBString.Str_Fmt_Num(testCstPrt - segCstPrt);
                                        }
                                        // Builds the field formula IF(cost label > budget label,
                                        // difference, 0) for hours, and CHR177 joins it to the
                                        // same formula for amount. If no GUIDs were returned, the
                                        // labels stay empty.
                                        string jobLblTotHrFld = "jobcst*ttlhrs" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + lblPreviousCostSum + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + reportSelection + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + lblPreviousCostSum + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + reportSelection + GlobalValues.CHR167 + ", 0)";
                                        string jobLblTotAmtFld = jobLblTotHrFld + GlobalValues.CHR177 + "jobcst.cstamt" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + lblPreviousChgSum + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + reportSelectionAmt + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + lblPreviousChgSum + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + reportSelectionAmt + GlobalValues.CHR167 + ", 0)";
                                        ReportUtilities.Rpt_Usg_Str("jobcst*ttlhrs,jobcst.cstamt", RptLns[7], aryPrt, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", jobLblTotAmtFld);
                                    }

                                    // RptLns[16] closes every printed cost-code section, whether
                                    // or not the totals and over-budget lines were printed.
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[16], aryPrt, ref strDatHdr, ref intPagWdt, ref GlobalValues.RptHdr);
                                }
                            }
                        }

                        // NextJob is called only when intReturn is -1, and in phase mode only if
                        // the job had phase rows; it gets the job cursor and all running totals by
                        // ref.
                        if (intReturn == -1)
                        {
                            if ((GlobalValues.RptCk1 == 0) || ((GlobalValues.RptCk1 == 1) && (intPhsRecCnt > 0)))
                            {
                                NextJob(ref dcmLinNbr, ref jobPhsPrvCst, ref jobPhsTotQty, ref prtBdgItm, ref aryPrt,
                                    ref RptLns, ref strDatHdr, ref intPagWdt, ref jobPhsPrvBdg, ref jobCstPrt, ref dcmCstPrt, ref jobChgPrt, ref dcmBdgPrt, ref jobChgQty, intPagNbr, ref strRecordID, ref intJobTop, ref aryTmp01, ref intReturn,
                                    ref jobLblCstHrs, ref strCstTmp1, ref jobLblBdgHrs, ref strBdgTmp1, ref strJSTrnFld, ref strJSSbcFld, ref strJSVtchFld);
                            }
                        }
                    }
                }
                else
                {
                    // Setting the stop light before throwing lets code watching IsRed see that the
                    // run ended.
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
            }
            catch (CustomErrorException errorException)
            {
                // The report's own exception types are passed on as they are.
                throw errorException;
            }
            catch (NoRecordsFoundException notFoundException)
            {
                throw notFoundException;
            }
            catch (Exception generalError)
            {
                // Any other error becomes a CustomErrorException whose message starts with the
                // method name; the original exception itself is not attached.
                throw new CustomErrorException("Error in Rpt06010247. " + generalError.Message);
            }
        }
    }
}
