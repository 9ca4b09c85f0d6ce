/*
 * Produces a per-job hours report that sets budgeted and change-order hours per cost code against
 * actual hours from job cost, time card and daily payroll rows. After a field check and a count of
 * the header's lines, it reads the selected jobs from actrec. For each job it runs five queries,
 * all ordered by cost code, and keeps the current row of each in an array plus a flag that is -1
 * while rows remain and 0 once they are exhausted. A merge loop repeatedly takes the lowest
 * pending cost code and writes a header, a budget summary, one detail line per actual-hours row, a
 * group total and an over-hours line, linking formulas to earlier rows by GUID. In drill-down mode
 * the user's filters are replaced by a job number and cost code parsed from GlobalValues.RepWhr.
 * The method writes through shared state in GlobalValues and ReportObjects, and checks
 * PrintingStopLight after DoEvents so it can stop between rows.
 */
using System;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System.Collections.Generic;
using System.Linq;
using Sage.Diagnostics;
using ZalriRix.Reporting;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Writes the report for every selected job. RptLns supplies the line layouts, read at
        /// indexes 1 to 10: 1 cost code header, 2 budget summary, 3 detail, 4 written once before
        /// time card and daily pay rows, 5 and 6 group total, 7 and 8 job total, 9 a line written
        /// with no fields, 10 over-hours. drillDownController is kept in mDrillDownController for
        /// the drill-down targets attached to written rows. The method returns early without an
        /// exception when the field check fails or PrintingStopLight turns red.
        /// </summary>
        public static void Rpt06010341(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Each array holds the current row of one source, split into fields and read from
            // index 1 up. ArA is job cost (1 recnum, 2 trndte, 3 cstcde, 4 paytyp, 5 csthrs, 6
            // empnum). ArB is budget (1 hrsbdg, 2 cstcde). ArD is change (1 cstcde, 2 chghrs). ArH
            // is time card (1 cstcde, 2 hrswrk, 3 dtewrk, 4 empnum, 5 paytyp, 6 recnum). ArI is
            // daily pay (1 cstcde, 2 payhrs, 3 paydte, 4 empnum, 5 paytyp).
            string[] ArA, ArB, ArD, ArH, ArI;
            // Values for the placeholders of the line being written, filled from index 1. The
            // array is reallocated for each printed cost code group and again before the
            // over-hours line.
            string [] MclArray = new string [11];
            // Pay type abbreviations, filled at indexes 1 to 9 below. A detail line reads only
            // indexes 1 to 6.
            string[] mPayTypes = new string[11];
            // Per-job caption. It is copied back into GlobalValues.RepSel after each Rpt_Whr_Rpt
            // call, so the caption stays the job text whatever those calls leave there.
            string PttSlc = "";
            // The caller's selection caption, put back once all jobs are done.
            string Hld_RepSel = "";
            string strActrec = "";
            string Hld_strHdr = "";
            string Hld_strLns = "";
            // Running line count passed by ref to every Rpt_Usg_Str call. It starts as the
            // header's line total and is reset to that total after each printed job.
            int intLinCnt = 0;
            string tmpLinLns = "";
            string tmpLinFld = "";
            // Line total of the header alone, kept so intLinCnt can be reset when a new job's
            // section starts.
            int intCrtRpt = 0;
            string strDataFld1 = "", strDataFld2 = "", strDataFld3 = "";
            string strDataFlds = "";
            string strDataFld4 = "", strDataFld5 = "";
            int counter = 0;
            string strSelect = "";
            string strWhere1 = "";
            string actRecAct = "";
            string actRecPln = "";
            string jobcstAct = "";
            string bdglinAct = "";
            string sbcglnAct = "";
            string tmcdlnAct = "";
            // Daily pay flag: -1 while a daily pay row is pending in ArI, 0 once they are
            // exhausted or none were read. bldArCount, actArCount, chgArCount and prmCount follow
            // the same scheme.
            int dlypyrAct = 0;

            decimal decTrnDoc = 0;
            string joinJobActMst = "";
            string joinJobActTrn = "";
            string actJobNum = "";
            string hldRecords = "";
            int CLAryCount = 0;
            int TCAryCount = 0;
            int DCAryCount = 0;
            decimal CostCode = 0;
            // Budget plus change hours for the whole job, summed over all cost codes and reset
            // after each job.
            decimal ttlCstHrs = 0;
            decimal cstCode1 = 0;
            string strFld = "";
            string strBldFlds = "";
            string bldActLn = "";
            // Budget flag: -1 while ArB holds a pending row, 0 otherwise. The merge loop ends only
            // when every flag is 0, so each job starts with all five flags at 0.
            int bldArCount = 0;
            int actArCount = 0;
            int chgArCount = 0;
            string strPrmFlds = "";
            string prmActLn = "";
            string strSlcFlds = "";
            string prmChLn = "";
            string joinPrmLn = "";
            int prmCount = 0;
            int bgdArCount = 0;
            int chgHrAryCount = 0;
            int prmLinCnt = 0;
            int tmcLinCnt = 0;
            int dpLinCnt = 0;
            // Change hours alone for the current cost code.
            decimal ttlBudHrs = 0;
            // Actual hours for the whole job from all three actual sources. Reset after each job.
            decimal TotHrAct = 0;
            decimal ckCstCde = 0;
            // Scratch cost code for the actual-hours sources. It is set to the group's code when
            // one of them has a row there, then used as the loop key while detail rows are
            // consumed.
            decimal ckCstCod1 = 0;
            // True once a job cost detail line has been written in the current group, so the time
            // card section gets a RptLns[9] line ahead of it.
            bool ojtsofar;
            string dataRow = "";
            // Cost code of the group being written, the lowest code among all pending rows.
            decimal ckCstCode = 0;
            // Actual hours for the current cost code from job cost, time card and daily pay rows.
            decimal TtlOvrAct = 0;
            string jobCstTtl = "";
            string jobCstAct = "";
            string jobCstBdg = "";
            string jobCstOvr = "";
            // Budget hours plus change hours for the current cost code. Compared with TtlOvrAct to
            // decide on the over-hours line.
            decimal TtlHrsAct = 0;
            decimal empNum1 = 0;
            string empName1 = "";
            string empName = "";
            decimal empNum = 0;
            decimal empNum2 = 0;
            string empName2 = "";
            decimal empNum3 = 0;
            decimal PayTyp = 0;
            int rptCode = 0;
            string tmcLns = "";
            int rowNum = 0;
            // The GUIDs of every group total row in the job, each joined as '+' and the marked
            // GUID. Used for the job's actual-hours formula.
            string strMoney = "";
            string actHrTtlFld = "";
            string srfx;
            string hldActTtl3 = "";
            // GUID of the current group's total row, or empty when no total was written.
            string hldActLns = "";
            // The GUIDs of every budget summary row in the job, joined the same way. Used for the
            // job's budget formula and reset after each job.
            string hldReportIds = "";

            try
            {
                // Stored in the member field so the CodedReportMiracleWorker calls below can
                // attach drill-down targets to written rows.
                mDrillDownController = drillDownController;
                bool rowsReturned = false;
                Hld_RepSel = GlobalValues.RepSel;

                // One connection serves every query and lookup. The using block disposes it on
                // every exit, including the early returns and exceptions.
                using (NorveTor.SQL.Connection myCN = (DatabaseConnection.singleton.Database.CreateConnection()))
                {
                    // Prepare some other payType stuff
                    for (int i = 1; i < 10; i++)
                    {
                        // Index i is passed as the pay type number, so indexes 0 and 10 stay null.
                        mPayTypes[i] = Payroll.GetDefaultPayTypeAbbreviation(myCN, i);
                    }

                    //  BuildSQL
                    strActrec = "actrec.recnum,actrec.jobnme,actrec.status";
                    // The full list of report fields, plus the derived output and where fields, is
                    // passed to Rpt_Chk_Scr as one comma-separated string.
                    strActrec += ",jobcst.recnum,jobcst.trndte,jobcst.cstcde,jobcst.csttyp,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.jobnum,jobcst.status";
                    strActrec += ",bdglin.hrsbdg,bdglin.cstcde";
                    strActrec += ",sbcgln.cstcde,sbcgln.chghrs,prmchg.jobnum,prmchg.status,sbcgln.csttyp";
                    strActrec += ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                    strActrec += ",employ.fstnme,employ.midini,employ.lstnme";
                    strActrec += ",tmcdln.cstcde,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.empnum,tmcdln.paytyp,tmcdln.recnum,tmcdln.jobnum";
                    strActrec += ",dlypyr.cstcde,dlypyr.payhrs,dlypyr.paydte,dlypyr.empnum,dlypyr.paytyp,dlypyr.jobnum";
                    strDataFld1 = StandardReports.Rpt_Fld_Clc();
                    strDataFld2 = StandardReports.Rpt_Whr_Fld();
                    strActrec = strActrec + strDataFld1 + strDataFld2;   // Append Derived outfields

                    // A result of -1 from the check turns PrintingStopLight red and ends the
                    // method before any query or output.
                    if (StandardReports.Rpt_Chk_Scr(ref strActrec) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Determine line length
                    Hld_strHdr = GlobalValues.RptHdr;
                    Hld_strLns = GlobalValues.RptHdr;
                    // Each pass adds the tab-delimited value that Str_Nxt_Str(3, ...) returns,
                    // converted by Str_Num_Val, then takes the rest of that header line up to
                    // CrtLnf. Both calls shorten Hld_strLns by ref until it is empty. For two
                    // header lines whose values are 2 and 1, intLinCnt ends at 3.
                    while (Hld_strLns.Length > 0)
                    {
                        intLinCnt = (int)(intLinCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hld_strLns, "\t")));
                        tmpLinFld = MBString.Str_Nxt_Str(2, ref Hld_strLns, GlobalValues.CrtLnf);
                    }
                    intCrtRpt = intLinCnt;

                    // Save the current data fields and build the job query
                    strDataFld1 = ReportObjects.DataField1[1];
                    strDataFld2 = ReportObjects.DataField2[1];
                    strDataFld3 = ReportObjects.DataField1[2];
                    strDataFlds = ReportObjects.DataField2[2];
                    strFld = ReportObjects.DataField1[4];
                    strBldFlds = ReportObjects.DataField2[4];
                    strDataFld4 = ReportObjects.DataField1[5];
                    strDataFld5 = ReportObjects.DataField2[5];
                    // Job list query. In each result row, results[1] is actrec.recnum and
                    // results[2] the job name.
                    strSelect = "actrec.recnum,actrec.jobnme";
                    strWhere1 = "Select " + strSelect + " From actrec";

                    string hldActNum = "";
                    string hldCstCde = "";
                    // Normal run: DataField slot 1 is set to actrec.recnum so Rpt_Whr_Rpt builds
                    // the user's job filter into joinPrmLn. An empty filter selects every job.
                    if (!DrillDown.DDManager.IsDrillDownInEffect())
                    {
                        ReportObjects.DataField1[1] = "actrec.recnum";
                        ReportObjects.DataField2[1] = "actrec.recnum";
                        ReportUtilities.Rpt_Whr_Rpt(myCN, "actrec.recnum", ref joinPrmLn);
                        if (joinPrmLn == "")
                        {
                            strWhere1 += " Order By RecNum";
                        }
                        else
                        {
                            // With a filter the query becomes the select, then Where and the
                            // filter, then Order By RecNum.
                            strWhere1 = strWhere1 + " Where " + joinPrmLn + " Order By RecNum";
                        }
                    }
                    else
                    {
                        // Drill-down run: the user's filters are not used. The job number and cost
                        // code come from the drill-down where clause instead.
                        string wrGlb = GlobalValues.RepWhr;
                        if (wrGlb.ToUpper().IndexOf("JOBCST.JOBNUM =") >= 0)
                        {
                            // Substring(15) skips the 15 characters of 'jobcst.jobnum =', so the
                            // job clause is expected at the very start of RepWhr. For
                            // 'jobcst.jobnum = 1042', the number is read from ' 1042'.
                            string hldWrGlb = wrGlb.Substring(15);
                            hldActNum = MBString.Str_Num_Val(hldWrGlb).ToString();
                            // The parsed job number limits the job query to that one actrec
                            // record.
                            strWhere1 = strWhere1 + " Where actrec.recnum = " + hldActNum;
                        }
                        if (wrGlb.ToUpper().IndexOf("JOBCST.CSTCDE =") >= 0)
                        {
                            // Here the offset comes from IndexOf, so the cost code clause may sit
                            // anywhere. For 'jobcst.jobnum = 1042 and jobcst.cstcde = 300', the
                            // text after it begins ' 300'. hldCstCde stays empty when there is no
                            // such clause, and an empty hldCstCde turns off every cost code filter
                            // below.
                            string hldCdeGlb = wrGlb.Substring(wrGlb.ToUpper().IndexOf("JOBCST.CSTCDE =") + 15);
                            hldCstCde = MBString.Str_Num_Val(hldCdeGlb).ToString();
                        }
                    }

                    // Query for Jobs and do the look up
                    string[] results = new string[3];
                    // ReadData returns the job rows. GetFieldData gives one string per row, which
                    // ConvertToStringArray splits.
                    RowData tmpJobd = myCN.ReadData(strWhere1);
                    List<string> jobResults =  tmpJobd.GetFieldData();
                    counter = jobResults.Count;
                    // No jobs: the else branch turns PrintingStopLight red and throws
                    // NoRecordsFoundException.
                    if (counter > 0)
                    {
                        int tmpPayTyp = 0;
                        // Maps a row's paytyp value to an index into mPayTypes. A value missing
                        // from the map leaves tmpPayTyp at 0, so the pay label is blank.
                        Dictionary<int, int> payTypes = Payroll.GetSystemPayTypes(myCN);
                        // The counter advances at the bottom of the body, after the job's totals
                        // are written.
                        for (int jobRangeCntr = 0; jobRangeCntr < jobResults.Count; )
                        {
                            results = MBString.ConvertToStringArray(jobResults[jobRangeCntr]);
                            rowsReturned = false;
                            // DoEvents lets the UI run between jobs. If PrintingStopLight is then
                            // red, the method returns with no further output.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                return;
                            }
                            // CostCode holds the job's actrec.recnum and serves as the job number
                            // in every query below.
                            CostCode = MBString.Str_Num_Val(results[1]);
                            // Caption such as 'Job# 1042 - ' followed by the job name. ', Cost
                            // Code 300' is added during a drill-down on a cost code.
                            GlobalValues.RepSel = "Job# " + CostCode.ToString() + " - " + results[2];
                            if (hldCstCde.Length > 0)
                            {
                                GlobalValues.RepSel += ", Cost Code " + hldCstCde;
                            }
                            PttSlc = GlobalValues.RepSel;

                            // PRC Job Cost query part 2
                            strFld = "jobcst.recnum,jobcst.trndte,jobcst.cstcde,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.jobnum";
                            // Job cost rows with status 1 and csttyp 2 for this job. All five
                            // queries are ordered by cost code, and the merge below depends on
                            // that order.
                            bldActLn = "Select " + strFld + " From JobCst Where status = 1 and csttyp = 2 And jobnum = " + CostCode.ToString();
                            // Slots 2 to 4 are pointed at this table's cost code, date and
                            // employee columns before Rpt_Whr_Rpt, so the user's filters apply to
                            // these columns. In a drill-down, only the parsed cost code filters
                            // the rows.
                            if (!(DrillDown.DDManager.IsDrillDownInEffect()))
                            {

                                ReportObjects.DataField1[2] = "jobcst.cstcde";
                                ReportObjects.DataField2[2] = "jobcst.cstcde";
                                ReportObjects.DataField1[3] = "jobcst.trndte";
                                ReportObjects.DataField2[3] = "jobcst.trndte";
                                ReportObjects.DataField1[4] = "jobcst.empnum";
                                ReportObjects.DataField2[4] = "jobcst.empnum";
                                ReportUtilities.Rpt_Whr_Rpt(myCN, "jobcst.cstcde,jobcst.trndte,jobcst.empnum", ref joinPrmLn);
                                GlobalValues.RepSel = PttSlc;
                                if (joinPrmLn != "")
                                {
                                    bldActLn = bldActLn + " And " + joinPrmLn;
                                }
                            }
                            else if (hldCstCde.Length > 0)
                            {
                                // Drill-down on a cost code: the parsed code is added as a plain
                                // equality filter.
                                bldActLn = bldActLn + " And jobcst.cstcde = " + hldCstCde;
                            }
                            // The empty array keeps ArA defined when there are no rows. In that
                            // case actArCount stays 0 and ArA is never read.
                            ArA = new string[8];
                            bldActLn += " Order By jobcst.cstcde, jobcst.recnum";
                            RowData jobCostRows = myCN.ReadData(bldActLn);
                            List<string> calcsOnJobCosts = jobCostRows.GetFieldData();
                            CLAryCount = calcsOnJobCosts.Count;
                            if (CLAryCount > 0)
                            {
                                // Only the first row is loaded here, and its flag is set to -1.
                                // Later rows are loaded as the merge consumes them.
                                ArA = MBString.ConvertToStringArray(calcsOnJobCosts[0]);
                                actArCount = -1;
                            }

                            // PRC Budget query part 2
                            strFld = "bdglin.hrsbdg,bdglin.cstcde";
                            // Budget lines of this job with a cost code above 0.
                            bldActLn = "Select " + strFld + " From bdglin Where recnum = " + CostCode.ToString() + " And CstCde > 0";

                            if (!(DrillDown.DDManager.IsDrillDownInEffect()))
                            {

                                ReportObjects.DataField1[2] = "bdglin.cstcde";
                                ReportObjects.DataField2[2] = "bdglin.cstcde";

                                ReportUtilities.Rpt_Whr_Rpt(myCN, "bdglin.cstcde", ref joinPrmLn);
                                GlobalValues.RepSel = PttSlc;
                                if (joinPrmLn != "")
                                {
                                    bldActLn = bldActLn + " And " + joinPrmLn;
                                }
                            }
                            else if (hldCstCde.Length > 0)
                            {
                                bldActLn = bldActLn + " And bdglin.cstcde = " + hldCstCde;
                            }
                            ArB = new string[3];
                            bldActLn += " Order By bdglin.cstcde";
                            RowData budgetLines = myCN.ReadData(bldActLn);
                            List<string> calcsOnBudget = budgetLines.GetFieldData();
                            bgdArCount = calcsOnBudget.Count;
                            if (bgdArCount > 0)
                            {
                                ArB = MBString.ConvertToStringArray(calcsOnBudget[0]);
                                bldArCount = -1;
                            }

                            // PRC ProjMan query part 2
                            strSlcFlds = "sbcgln.cstcde,sbcgln.chghrs";
                            // Change hours from sbcgln lines whose prmchg header belongs to this
                            // job and has status 1.
                            prmChLn = "Select " + strSlcFlds + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + CostCode.ToString() + " And prmchg.status = 1";
                            if (!(DrillDown.DDManager.IsDrillDownInEffect()))
                            {
                                ReportObjects.DataField1[2] = "sbcgln.cstcde";
                                ReportObjects.DataField2[2] = "sbcgln.cstcde";
                                // The user's filter is built on sbcgln.cstcde and sbcgln.csttyp.
                                ReportUtilities.Rpt_Whr_Rpt(myCN, "sbcgln.cstcde,sbcgln.csttyp", ref joinPrmLn);
                                GlobalValues.RepSel = PttSlc;
                                if (joinPrmLn != "")
                                {
                                    prmChLn = prmChLn + " And " + joinPrmLn;
                                }
                            }
                            else if (hldCstCde.Length > 0)
                            {
                                prmChLn = prmChLn + " And sbcgln.cstcde = " + hldCstCde;
                            }
                            ArD = new string[3];
                            prmChLn += " Order By sbcgln.cstcde";
                            RowData projMngRows = myCN.ReadData(prmChLn);
                            List<string> calcsOnProjMng = projMngRows.GetFieldData();
                            chgHrAryCount = calcsOnProjMng.Count;
                            if (chgHrAryCount > 0)
                            {
                                ArD = MBString.ConvertToStringArray(calcsOnProjMng[0]);
                                chgArCount = -1;
                            }

                            // PRC TimeCard query part 2 
                            strPrmFlds = "tmcdln.cstcde,tmcdln.hrswrk,tmcdln.dtewrk,payrec.empnum,tmcdln.paytyp,tmcdln.recnum";
                            // Time card lines for this job whose PayRec has status 1 and whose pay
                            // type has systyp 7 or below.
                            prmActLn = "Select " + strPrmFlds + " From tmcdln,payrec,paytyp,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status = 1 And paytyp.systyp <= 7 And TmCdLn.JobNum = " + CostCode.ToString();
                            if (!(DrillDown.DDManager.IsDrillDownInEffect()))
                            {
                                ReportObjects.DataField1[2] = "tmcdln.cstcde";
                                ReportObjects.DataField2[2] = "tmcdln.cstcde";
                                ReportObjects.DataField1[3] = "tmcdln.dtewrk";
                                ReportObjects.DataField2[3] = "tmcdln.dtewrk";
                                ReportObjects.DataField1[4] = "payrec.empnum";
                                ReportObjects.DataField2[4] = "payrec.empnum";

                                ReportUtilities.Rpt_Whr_Rpt(myCN, "tmcdln.cstcde,tmcdln.dtewrk,payrec.empnum", ref joinPrmLn);
                                GlobalValues.RepSel = PttSlc;
                                if (joinPrmLn != "")
                                {
                                    prmActLn = prmActLn + " And " + joinPrmLn;
                                }
                            }
                            else if (hldCstCde.Length > 0)
                            {
                                prmActLn = prmActLn + " And tmcdln.cstcde = " + hldCstCde;
                            }
                            prmActLn += " Order By TmCdLn.CstCde";
                            ArH = new string[7];
                            RowData timeCardResults = myCN.ReadData(prmActLn);
                            List<string> timeCardCalcs = timeCardResults.GetFieldData();
                            prmLinCnt = timeCardCalcs.Count;
                            if (prmLinCnt > 0)
                            {
                                ArH = MBString.ConvertToStringArray(timeCardCalcs[0]);
                                prmCount = -1;
                            }

                            // PRC Daily Pay query part 2 
                            strBldFlds = "dlypyr.cstcde,dlypyr.payhrs,dlypyr.paydte,dlypyr.empnum,dlypyr.paytyp";
                            // Daily payroll lines for this job whose pay type has systyp 7 or
                            // below.
                            actJobNum = "Select " + strBldFlds + " From DlyPyr,paytyp,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum Where paytyp.systyp <= 7 And dlypyr.JobNum = " + CostCode.ToString();
                            if (!(DrillDown.DDManager.IsDrillDownInEffect()))
                            {
                                ReportObjects.DataField1[2] = "dlypyr.cstcde";
                                ReportObjects.DataField2[2] = "dlypyr.cstcde";
                                ReportObjects.DataField1[3] = "dlypyr.paydte";
                                ReportObjects.DataField2[3] = "dlypyr.paydte";
                                ReportObjects.DataField1[4] = "dlypyr.empnum";
                                ReportObjects.DataField2[4] = "dlypyr.empnum";
                                ReportUtilities.Rpt_Whr_Rpt(myCN, "dlypyr.cstcde,dlypyr.paydte,dlypyr.empnum", ref joinPrmLn);
                                GlobalValues.RepSel = PttSlc;
                                if (joinPrmLn != "")
                                {
                                    actJobNum = actJobNum + " And " + joinPrmLn;
                                }
                            }
                            else if (hldCstCde.Length > 0)
                            {
                                actJobNum = actJobNum + " And dlypyr.cstcde = " + hldCstCde;
                            }
                            actJobNum += " Order By dlypyr.cstcde";
                            ArI = new string[6];
                            RowData dailyPayResults = myCN.ReadData(actJobNum);
                            List<string> dailyPayCalcs = dailyPayResults.GetFieldData();
                            dpLinCnt = dailyPayCalcs.Count;
                            if (dpLinCnt > 0)
                            {
                                ArI = MBString.ConvertToStringArray(dailyPayCalcs[0]);
                                dlypyrAct = -1;
                            }
                            // Position of the current row in each source list. When it reaches the
                            // list's Count, that source's flag drops to 0.
                            int jobCstIdx = 0;
                            int bdgLinIdx = 0;
                            int chgLinIdx = 0;
                            int tmcLinIdx = 0;
                            int dlyPyrIdx = 0;
                            // Only a job with rows in at least one source gets a section. For any
                            // other job nothing is written and rowsReturned stays false.
                            if ((CLAryCount > 0) || (bgdArCount > 0) || (chgHrAryCount > 0) || (prmLinCnt > 0) || (dpLinCnt > 0))
                            {
                                rowsReturned = true;
                                // Each flag is only 0 or -1, so the OR is non-zero while any
                                // source has a pending row. Every pass consumes at least one row.
                                // The chosen code always belongs to a pending row. Budget and
                                // change rows at that code are consumed in any case, and actual
                                // rows there make the group print and are consumed by the detail
                                // loops.
                                while ((bldArCount | actArCount | chgArCount | prmCount | dlypyrAct) != 0)
                                {
                                    // PRC Take the lowest cost code among the Job Cost, Budget, Change, TimeCard, and Daily Pay rows for the Header
                                    System.Windows.Forms.Application.DoEvents();
                                    if (PrintingUtilities.PrintingStopLight.IsRed)
                                    {
                                        return;
                                    }
                                    // A ckCstCode of 0 means no candidate yet, so the first
                                    // pending code is taken and later ones replace it only when
                                    // lower. With pending codes budget 100, time card 90 and job
                                    // cost 120, the group is 90.
                                    ckCstCode = 0;
                                    if (bldArCount != 0) ckCstCode = MBString.Str_Num_Val(ArB[2]);

                                    if (prmCount != 0)
                                    {
                                        if (ckCstCode == 0 || ckCstCode > MBString.Str_Num_Val(ArH[1]))
                                            ckCstCode = MBString.Str_Num_Val(ArH[1]);
                                    }

                                    if (dlypyrAct != 0)
                                    {
                                        if (ckCstCode == 0 || ckCstCode > MBString.Str_Num_Val(ArI[1]))
                                            ckCstCode = MBString.Str_Num_Val(ArI[1]);
                                    }
                                    if (actArCount != 0)
                                    {
                                        if (ckCstCode == 0 || ckCstCode > MBString.Str_Num_Val(ArA[3]))
                                            ckCstCode = MBString.Str_Num_Val(ArA[3]);
                                    }

                                    if (chgArCount != 0)
                                    {
                                        if (ckCstCode == 0 ||
                                            ckCstCode > MBString.Str_Num_Val(ArD[1]))
                                            ckCstCode = MBString.Str_Num_Val(ArD[1]);
                                    }

                                    // Group totals start at 0, while ttlCstHrs keeps running for
                                    // the whole job.
                                    ttlBudHrs = 0;
                                    TtlHrsAct = 0;
                                    if (bldArCount != 0)
                                    {
                                        ckCstCde = MBString.Str_Num_Val(ArB[2]);
                                        // Consumes every budget row at this code. On the last row
                                        // the flag drops to 0 and ckCstCde becomes -1, which ends
                                        // the loop.
                                        while (ckCstCde == ckCstCode)
                                        {
                                            TtlHrsAct += MBString.Str_Num_Val(ArB[1]);
                                            ttlCstHrs += MBString.Str_Num_Val(ArB[1]);
                                            bdgLinIdx++;
                                            if (bdgLinIdx == calcsOnBudget.Count)
                                            {
                                                bldArCount = 0;
                                                ckCstCde = -1;
                                            }
                                            else
                                            {
                                                bldArCount = -1;
                                                ArB = MBString.ConvertToStringArray(calcsOnBudget[bdgLinIdx]);
                                                ckCstCde = MBString.Str_Num_Val(ArB[2]);
                                            }
                                        }
                                    }
                                    // Budget hours alone, taken before change hours are added to
                                    // TtlHrsAct.
                                    decimal saveBudHrs = TtlHrsAct;

                                    if (chgArCount != 0)
                                    {
                                        ckCstCde = MBString.Str_Num_Val(ArD[1]);
                                        // Change hours go into ttlBudHrs alone and into TtlHrsAct
                                        // together with the budget. Budget 40 and changes of 5 and
                                        // 3 give saveBudHrs 40, ttlBudHrs 8 and TtlHrsAct 48.
                                        while (ckCstCde == ckCstCode)
                                        {
                                            ttlBudHrs += MBString.Str_Num_Val(ArD[2]);
                                            TtlHrsAct += MBString.Str_Num_Val(ArD[2]);
                                            ttlCstHrs += MBString.Str_Num_Val(ArD[2]);
                                            chgLinIdx++;
                                            if (chgLinIdx == calcsOnProjMng.Count)
                                            {
                                                chgArCount = 0;
                                                ckCstCde = -1;
                                            }
                                            else
                                            {
                                                chgArCount = -1;
                                                ArD = MBString.ConvertToStringArray(calcsOnProjMng[chgLinIdx]);
                                                ckCstCde = MBString.Str_Num_Val(ArD[1]);
                                            }
                                        }
                                    }

                                    // PRC Determine which HDR to print for Partial or complete Job

                                    if ((actArCount != 0) && (MBString.Str_Num_Val(ArA[3]) == ckCstCode))
                                    {
                                        ckCstCod1 = ckCstCode;
                                    }

                                    if ((prmCount != 0) && (MBString.Str_Num_Val(ArH[1]) == ckCstCode))
                                    {
                                        ckCstCod1 = ckCstCode;
                                    }

                                    if ((dlypyrAct != 0) && (MBString.Str_Num_Val(ArI[1]) == ckCstCode))
                                    {
                                        ckCstCod1 = ckCstCode;
                                    }

                                    if ((actArCount == 0) && (prmCount == 0) && (dlypyrAct == 0))
                                    {
                                        ckCstCod1 = 0;
                                    }

                                    ojtsofar = false;

                                    // The group prints when ckCstCod1 matches its code or when its
                                    // budget plus change hours are non-zero. Otherwise the budget
                                    // and change rows just consumed produce no output.
                                    if ((ckCstCod1 == ckCstCode) || (Math.Abs(TtlHrsAct) > 0))
                                    {
                                        // PRC Build the Header for the Report

                                        MclArray = new string[11];
                                        // Header values: index 1 is the cost code, and index 2 its
                                        // cdenme, looked up in cstcde by recnum.
                                        MclArray[1] = ckCstCode.ToString();
                                        MclArray[2] = MiddleMan.GetField(myCN, "cstcde", "cdenme", ckCstCode.ToString(), "recnum");

                                        // PRC Header Line for Cost Code Group
                                        ReportUtilities.Rpt_Usg_Str(myCN, "jobcst.cstcde,cstcde.cdenme", RptLns[1], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                        // The layout text and Hld_strHdr go to
                                        // GetBottomDetailRows, which updates rptCode. The result
                                        // and rptCode then go to CodedReportMiracleWorker with the
                                        // record key cstcde.recnum and field jobcst.cstcde. The
                                        // same pairing follows each later written row that gets a
                                        // drill-down target.
                                        dataRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Hld_strHdr, ref rptCode);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], dataRow, mDrillDownController, ref rptCode, "cstcde.recnum", "jobcst.cstcde", "", "", false);

                                        // PRC Info Line for Cost Code Group
                                        MclArray[1] = MBString.Str_Fmt_Cur(saveBudHrs);
                                        MclArray[2] = MBString.Str_Fmt_Cur(ttlBudHrs);
                                        MclArray[3] = MBString.Str_Fmt_Cur(TtlHrsAct);
                                        jobCstBdg = GlobalValues.CHR167 + "jobcst*bdghrs" + GlobalValues.CHR167;
                                        jobCstAct = GlobalValues.CHR167 + "jobcst*chghrs" + GlobalValues.CHR167;
                                        jobCstTtl = "jobcst*ttlbdg" + GlobalValues.CHR164 + jobCstBdg + "+" + jobCstAct;
                                        ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*bdghrs,jobcst*chghrs,jobcst*ttlbdg", RptLns[2], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*chghrs,jobcst*ttlbdg", jobCstTtl, PageObject.eRowType.TripleSum);

                                        // The GUID of this summary row is appended to hldReportIds
                                        // as '+' and the marked GUID, building the job's budget
                                        // total formula. The over-hours formula also uses it.
                                        string jobCstGUID = ReportUtilities.GetLastReportGUID();

                                        if (jobCstGUID.Length > 0)
                                            hldReportIds = hldReportIds + "+" + GlobalValues.CHR167 + jobCstGUID + GlobalValues.CHR167;
                                        dataRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Hld_strHdr, ref rptCode);
                                        // This drill-down target also receives CostCode, the job
                                        // number.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], dataRow, mDrillDownController, ref rptCode, "budget.recnum", "jobcst*bdghrs", "", "", false, CostCode.ToString());

                                        // Actual hours start at 0 for each group.
                                        TtlOvrAct = 0;
                                        // PRC Info Line for Job Cost hours if job is active
                                        if ((actArCount != 0))
                                        {
                                            // RptLns[9] is written with no fields before the job
                                            // cost detail lines.
                                            ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[9], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                            ckCstCod1 = MBString.Str_Num_Val(ArA[3]);
                                            // One detail line per job cost row at this code: index
                                            // 1 recnum, 2 trndte, 3 employee, 4 pay type label, 5
                                            // hours.
                                            while (ckCstCod1 == ckCstCode)
                                            {
                                                ojtsofar = true;
                                                MclArray[1] = ArA[1];
                                                MclArray[2] = ArA[2];
                                                string empLN = "";
                                                empNum1 = MBString.Str_Num_Val(ArA[6]);
                                                // Employee text is the number, ' - ', then the three
                                                // tab-separated name parts from employ joined by
                                                // spaces, so employee 17 begins '17 - '. An employee
                                                // number of 0 or less leaves the column blank.
                                                if (empNum1 > 0)
                                                {
                                                    empName1 = MiddleMan.GetField(myCN, "employ", "fstnme,midini,lstnme", empNum1.ToString(), "recnum");
                                                    empName = MBString.Str_Nxt_Str(1, ref empName1, "\t") + " " + MBString.Str_Nxt_Str(1, ref empName1, "\t") + " " + MBString.Str_Nxt_Str(1, ref empName1, "\t");
                                                    empLN = empNum1 + " - " + empName;
                                                }

                                                MclArray[3] = empLN;

                                                string PTstr = "";
                                                PayTyp = (int)MBString.Str_Num_Val(ArA[4]);
                                                tmpPayTyp = 0;
                                                // Only mapped pay types 1 to 6 get a label, the
                                                // mPayTypes entry plus ' Hrs'. Any other value
                                                // leaves the column blank.
                                                payTypes.TryGetValue((int)PayTyp, out tmpPayTyp);
                                                if (tmpPayTyp > 0 && tmpPayTyp < 7) {
                                                    PTstr = mPayTypes[tmpPayTyp] + " Hrs";
                                                }

                                                MclArray[4] = PTstr;
                                                MclArray[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ArA[5]));
                                                // The hours count toward both the group total and
                                                // the job total.
                                                TtlOvrAct += MBString.Str_Num_Val(ArA[5]);
                                                TotHrAct += MBString.Str_Num_Val(ArA[5]);
                                                ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*recnum,jobcst*dtewrk,jobcst*empnum,jobcst*paytyp,jobcst*acthrs", RptLns[3], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                dataRow = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, Hld_strHdr, ref rptCode);
                                                // Each detail row gets two drill-down targets: the
                                                // job cost record and the employee.
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], dataRow, mDrillDownController, ref rptCode, "jobcst.recnum", "jobcst*recnum", "", "", true);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], dataRow, mDrillDownController, ref rptCode, "employ.recnum", "jobcst*empnum", "", "", true);
                                                jobCstIdx++;
                                                // After the last row, the flag becomes 0 and
                                                // ckCstCod1 becomes -1, ending the loop. Otherwise
                                                // the next row is loaded and its code tested.
                                                if (jobCstIdx == calcsOnJobCosts.Count)
                                                {
                                                    actArCount = 0;
                                                    ckCstCod1 = -1;
                                                }
                                                else
                                                {
                                                    actArCount = -1;
                                                    ArA = MBString.ConvertToStringArray(calcsOnJobCosts[jobCstIdx]);
                                                    ckCstCod1 = MBString.Str_Num_Val(ArA[3]);
                                                }
                                            }
                                        }

                                        // PRC Info Line for Time Card hours if job is active
                                        bool s1 = false;

                                        if (prmCount != 0)
                                        {
                                            ckCstCod1 = MBString.Str_Num_Val(ArH[1]);
                                            while (ckCstCod1 == ckCstCode)
                                            {
                                                if (!s1)
                                                {
                                                    if (ojtsofar)
                                                    {
                                                        ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[9], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                    }

                                                    ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[4], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                    s1 = true;
                                                }

                                                // Time card lines fill the same detail layout: index
                                                // 1 is the tmcdln recnum, 2 the date worked.
                                                MclArray[1] = ArH[6];
                                                MclArray[2] = ArH[3];
                                                string empLN = "";
                                                empNum2 = MBString.Str_Num_Val(ArH[4]);
                                                if (empNum2 > 0)
                                                {
                                                    empName2 = MiddleMan.GetField(myCN, "employ", "fstnme,midini,lstnme", empNum2.ToString(), "recnum");
                                                    empName = MBString.Str_Nxt_Str(1, ref empName2, "\t") + " " + MBString.Str_Nxt_Str(1, ref empName2, "\t") + " " + MBString.Str_Nxt_Str(1, ref empName2, "\t");
                                                    empLN = empNum2 + " - " + empName;
                                                }
                                                MclArray[3] = empLN;

                                                string PTstr = "";
                                                int tmpPayTyp2 = (int)MBString.Str_Num_Val(ArH[5]);
                                                tmpPayTyp = 0;
                                                payTypes.TryGetValue(tmpPayTyp2, out tmpPayTyp);
                                                if (tmpPayTyp > 0 && tmpPayTyp < 7) {
                                                    PTstr = mPayTypes[tmpPayTyp] + " Hrs";
                                                }
                                                MclArray[4] = PTstr;
                                                MclArray[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ArH[2]));

                                                TtlOvrAct += MBString.Str_Num_Val(ArH[2]);
                                                TotHrAct += MBString.Str_Num_Val(ArH[2]);
                                                ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*recnum,jobcst*dtewrk,jobcst*empnum,jobcst*paytyp,jobcst*acthrs", RptLns[3], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                dataRow = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, Hld_strHdr, ref rptCode);
                                                // The record link uses payrec.recnum, with the
                                                // tmcdln recnum in the jobcst*recnum column.
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], dataRow, mDrillDownController, ref rptCode, "payrec.recnum", "jobcst*recnum", "", "", true);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], dataRow, mDrillDownController, ref rptCode, "employ.recnum", "jobcst*empnum", "", "", true);
                                                tmcLinIdx++;
                                                if (tmcLinIdx == timeCardCalcs.Count)
                                                {
                                                    prmCount = 0;
                                                    ckCstCod1 = -1;
                                                }
                                                else
                                                {
                                                    ArH = MBString.ConvertToStringArray(timeCardCalcs[tmcLinIdx]);
                                                    prmCount = -1;
                                                    ckCstCod1 = MBString.Str_Num_Val(ArH[1]);
                                                }
                                            }
                                        }

                                        // Daily pay rows share s1 with time cards, so when both
                                        // exist RptLns[4] is written only once for the group.
                                        if (dlypyrAct != 0)
                                        {
                                            ckCstCod1 = MBString.Str_Num_Val(ArI[1]);
                                            while (ckCstCod1 == ckCstCode)
                                            {
                                                if (!s1)
                                                {
                                                    if (ojtsofar)
                                                    {
                                                        ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[9], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                    }
                                                    ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[4], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                    s1 = true;
                                                }

                                                // The daily pay query returns no record number, so
                                                // the pay date fills both the first and the second
                                                // column.
                                                MclArray[1] = ArI[3];
                                                MclArray[2] = ArI[3];
                                                string empLN = "";
                                                empNum3 = MBString.Str_Num_Val(ArI[4]);
                                                if (empNum3 > 0)
                                                {
                                                    empName2 = MiddleMan.GetField(myCN, "employ", "fstnme,midini,lstnme", empNum3.ToString(), "recnum");
                                                    empName = MBString.Str_Nxt_Str(1, ref empName2, "\t") + " " + MBString.Str_Nxt_Str(1, ref empName2, "\t") + " " + MBString.Str_Nxt_Str(1, ref empName2, "\t");
                                                    empLN = empNum3 + " - " + empName;
                                                }
                                                MclArray[3] = empLN;

                                                string PTstr = "";
                                                PayTyp = (int)MBString.Str_Num_Val(ArI[5]);
                                                tmpPayTyp = 0;
                                                payTypes.TryGetValue((int)PayTyp, out tmpPayTyp);
                                                if (tmpPayTyp > 0 && tmpPayTyp < 7) {
                                                    PTstr = mPayTypes[tmpPayTyp] + " Hrs";
                                                }
                                                MclArray[4] = PTstr;
                                                MclArray[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(ArI[2]));
                                                TtlOvrAct += MBString.Str_Num_Val(ArI[2]);
                                                TotHrAct += MBString.Str_Num_Val(ArI[2]);
                                                ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*recnum,jobcst*dtewrk,jobcst*empnum,jobcst*paytyp,jobcst*acthrs", RptLns[3], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                                dataRow = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, Hld_strHdr, ref rptCode);
                                                // The record link is keyed by dlypyr.paydte and gets
                                                // the pay date as its extra value.
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], dataRow, mDrillDownController, ref rptCode, "dlypyr.paydte", "jobcst*recnum,jobcst*dtewrk", "", "", true, ArI[3]);
                                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], dataRow, mDrillDownController, ref rptCode, "employ.recnum", "jobcst*empnum", "", "", true);
                                                dlyPyrIdx++;
                                                if (dlyPyrIdx == dailyPayCalcs.Count)
                                                {
                                                    dlypyrAct = 0;
                                                    ckCstCod1 = -1;
                                                }
                                                else
                                                {
                                                    dlypyrAct = -1;
                                                    ArI = MBString.ConvertToStringArray(dailyPayCalcs[dlyPyrIdx]);
                                                    ckCstCod1 = MBString.Str_Num_Val(ArI[1]);
                                                }
                                            }
                                        }

                                        // The group total is written only when actual hours are
                                        // non-zero. Its GUID goes to strMoney for the job's
                                        // actual-hours formula.
                                        hldActLns = "";
                                        if (TtlOvrAct != 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[5], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                            MclArray[1] = MBString.Str_Fmt_Num(TtlOvrAct);
                                            // RptLns[6] shows TtlOvrAct as a SingleSum row.
                                            ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*acthrs", RptLns[6], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr, "jobcst*acthrs", PageObject.eRowType.SingleSum);

                                            hldActLns = ReportUtilities.GetLastReportGUID();
                                            if (hldActLns.Length > 0)
                                                strMoney = strMoney + "+" + GlobalValues.CHR167 + hldActLns + GlobalValues.CHR167;
                                        }

                                        // PRC Info Line for Total Hours Differential if job is active
                                        if (TtlOvrAct > TtlHrsAct)
                                        {
                                            MclArray = new string[11];
                                            MclArray[1] = MBString.Str_Fmt_Num(TtlOvrAct - TtlHrsAct);
                                            hldActTtl3 = "jobcst*ttlhrs" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + hldActLns + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + jobCstGUID + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + hldActLns + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + jobCstGUID + GlobalValues.CHR167 + ", 0)";
                                            ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*ovrhrs", RptLns[10], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr, "jobcst*ovrhrs", hldActTtl3);
                                        }
                                        // RptLns[9] closes every printed group.
                                        ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[9], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                    }
                                }
                            }
                            // Move on to the next job.
                            jobRangeCntr++;
                            if (jobRangeCntr < jobResults.Count)
                            {
                                results = MBString.ConvertToStringArray(jobResults[jobRangeCntr]);
                            }

                            // Job totals: RptLns[7], then RptLns[8] with budget plus change hours
                            // (ttlCstHrs) and actual hours (TotHrAct).
                            if (rowsReturned)
                            {
                                ReportUtilities.Rpt_Usg_Str(myCN, "", RptLns[7], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr);
                                MclArray[1] = MBString.Str_Fmt_Num(ttlCstHrs);
                                MclArray[2] = MBString.Str_Fmt_Num(TotHrAct);
                                // The formula starts with 'jobcst*bdghrs', CHR164 and the
                                // '+'-joined summary GUIDs. It then adds CHR177 and the
                                // actual-hours part, built the same way from strMoney. With two
                                // groups, each field name is followed by '+g1+g2' in marked form.
                                hldReportIds = "jobcst*bdghrs" + GlobalValues.CHR164 + hldReportIds;
                                hldReportIds = hldReportIds + GlobalValues.CHR177 + "jobcst*acthrs" + GlobalValues.CHR164 + strMoney;
                                ReportUtilities.Rpt_Usg_Str(myCN, "jobcst*bdghrs,jobcst*acthrs", RptLns[8], MclArray, ref Hld_strHdr, ref intLinCnt, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*acthrs", hldReportIds);

                                // Rpt_End_Rpt closes this job's section. The line count and
                                // Hld_strHdr then go back to the header alone for the next job.
                                ReportUtilities.Rpt_End_Rpt(myCN, ref Hld_strHdr);
                                intLinCnt = intCrtRpt;

                                Hld_strHdr = GlobalValues.RptHdr;
                            }

                            // Job accumulators are reset for every job, whether or not it printed.
                            ttlCstHrs = 0;
                            TotHrAct = 0;
                            strMoney = "";
                            hldReportIds = "";
                        }
                        // The caller's caption is restored after the last job.
                        GlobalValues.RepSel = Hld_RepSel;
                    }
                    else
                    {
                        // No job matched: printing stops, and NoRecordsFoundException is thrown,
                        // which its own catch logs and rethrows.
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                }
            }
            catch (CustomErrorException ceex)
            {
                // Logged and rethrown as is.
                Log.Exception(ceex);
                throw ceex;
            }
            catch (NoRecordsFoundException nrex)
            {
                // Logged and rethrown as is, not wrapped by the general clause below.
                Log.Exception(nrex);
                throw nrex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and wrapped in a CustomErrorException whose
                // message starts with the method name. The two clauses above run first, so those
                // two types are not wrapped.
                Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt06010341. " + ex.Message);
            }
        }
    }
}
