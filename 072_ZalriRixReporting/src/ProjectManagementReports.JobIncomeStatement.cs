/*
 * Builds a per-job report that compares budgeted labor hours with actual labor hours, cost code by
 * cost code. For each job row read from actrec, it opens five result sets that are each ordered by
 * cost code: budget lines, change-order lines joined to prmchg, job cost labor entries, timecard
 * lines joined to payrec, and direct pay rows. It then merges them in ascending cost code order,
 * the way a multi-way merge walks several sorted lists at once. Each printed cost code gets a
 * heading, a budget row, actual-hours detail rows with drill-down hotspots, an actual subtotal and
 * an optional over-budget row. Each job with detail ends with a total line whose formulas refer to
 * the GUIDs of rows already written. Filters come either from the report's selection fields or,
 * under drill-down, from numbers read out of GlobalValues.RepWhr.
 */
using System;

using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// RptLns supplies the row templates by index from 1 to 10: 1 is the cost code heading, 2
        /// the budget row, 3 a labor detail row, 4 a labor sub-heading, 5 and 6 the actual
        /// subtotal, 7 and 8 the job total, 9 a row written with no fields between blocks, and 10
        /// the over-budget row. The method returns quietly whenever PrintingStopLight turns red. It
        /// throws NoRecordsFoundException when the actrec query finds no job.
        /// </summary>
        public static void Rpt06010341(string[] RptLns, Controller drillDownController)
        {
            string[] ActRecAry, JobCstFlds, BdgLinWrk, SbcGlnWrk, TmCdLnWrk, DlyPyrWrk;
            // ctrl holds the values for the row being written, filled from index 1 to line up with
            // the field list passed to Rpt_Usg_Str. It is reallocated before each cost code
            // heading and before the over-budget row, so those rows start with every slot null.
            string[] ctrl = new string[10 + 1];
            // Pay type numbers index this table directly. The switches further down read only
            // slots 1 to 6.
            string[] CstTypAry = new string[10 + 1];
            string FlsToUse, ActRecFlds, ActRecWhr, RptBdy, SavHeader;
            // SavAryCtr is the detail-row count taken from the header. It is kept so nDtlRws can
            // be put back after each job's report is ended.
            int SavAryCtr = 0;
            int nDtlRws;
            // nTotRws is a running row count that GetBottomDetailRows and CodedReportMiracleWorker
            // update by ref, which lets each hotspot land on the row just written.
            int nTotRws = 0;
            int gbHdlCvt = 0;
            string gsWrkDir = "";
            string ActRecWrk, ActRecTmp = "", WrkSts, WhrSel = "";
            int gvntRecordCount, gbStop, ActRecHdl;
            decimal GetJobNbr;
            string gsTmpDsc;
            string JobCstFld, JobCstSql, JobCstTmp;
            int JobCstCnt, JobCstHdl = 0, JobCstSts = 0;
            string BdgLinFld, BdgLinSql, BdgLinTmp;
            int BdgLinCnt, BdgLinHdl = 0, BdgLinSts = 0;
            string SbcGlnFld, SbcGlnSql, SbcGlnTmp;
            int SbcGlnCnt, SbcGlnHdl = 0, SbcGlnSts = 0;
            string TmCdLnFld, TmCdLnSql, TmCdLnTmp;
            int TmCdLnCnt, TmCdLnHdl = 0, TmCdLnSts = 0;
            string DlyPyrFld, DlyPyrSql, DlyPyrTmp;
            int DlyPyrCnt, DlyPyrHdl = 0, DlyPyrSts = 0;
            // MatCde is declared outside every loop, so its value carries over from one cost code
            // pass to the next unless a later line sets it again.
            decimal CurCstCde, ChgHrs, TtlBdg, NxtCde = 0, MatCde = 0, ActHrs;
            // Both totals build up across all cost codes of the current job. JobBdgTtl includes
            // budget hours and change-order hours. Both are reset after the job's total line.
            decimal JobBdgTtl = 0, JobActTtl = 0;
            // These strings collect "+"-prefixed references to row GUIDs, one per printed budget
            // row or actual subtotal, for the job total formulas.
            string BdgGuids = "", ActGuids = "";
            string EmpRec, EmpNme, BtmRows;
            bool HasDtl;

            // The controller is copied into the class-level field mDrillDownController, which
            // every hotspot call below passes on. The field stays set after this method returns.
            mDrillDownController = drillDownController;
            try
            {
                // Slot 0 is left empty so that a pay type number from the data can be used as the
                // index without adjustment.
                CstTypAry[1] = "Reg";CstTypAry[2] = "Ovt";CstTypAry[3] = "Prm";
                CstTypAry[4] = "Sck";CstTypAry[5] = "Vac";CstTypAry[6] = "Hol";
                CstTypAry[7] = "Pce";CstTypAry[8] = "Pdm";CstTypAry[9] = "Msc";

                // FlsToUse names every column the report may touch. Together with the calculated
                // and where fields it is checked by Rpt_Chk_Scr before any query runs. A result of
                // -1 leaves the stop light red and ends the method.
                FlsToUse = "actrec.recnum,actrec.jobnme,actrec.status"; 
                FlsToUse = FlsToUse + ",jobcst.recnum,jobcst.trndte,jobcst.cstcde,jobcst.csttyp,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.jobnum,jobcst.status";
                FlsToUse = FlsToUse + ",bdglin.hrsbdg,bdglin.cstcde";
                FlsToUse = FlsToUse + ",sbcgln.cstcde,sbcgln.chghrs,prmchg.jobnum,prmchg.status,sbcgln.csttyp";
                FlsToUse = FlsToUse + ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                FlsToUse = FlsToUse + ",employ.fstnme,employ.midini,employ.lstnme";
                FlsToUse = FlsToUse + ",tmcdln.cstcde,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.empnum,tmcdln.paytyp,tmcdln.recnum,tmcdln.jobnum";
                FlsToUse = FlsToUse + ",dlypyr.cstcde,dlypyr.payhrs,dlypyr.paydte,dlypyr.empnum,dlypyr.paytyp,dlypyr.jobnum";

                ActRecFlds = StandardReports.Rpt_Fld_Clc();
                ActRecWhr = StandardReports.Rpt_Whr_Fld();
                FlsToUse = FlsToUse + ActRecFlds + ActRecWhr;
                if (StandardReports.Rpt_Chk_Scr(ref FlsToUse) == -1)
                {
                     PrintingStopLight.IsRed = true;
                     return;
                }
                // RptBdy starts as the report header, and rows are appended to it. SavHeader is a
                // separate copy that the loop below consumes.
                RptBdy = GlobalValues.RptHdr;
                SavHeader = GlobalValues.RptHdr;
                while (SavHeader.Length > 0)
                {
                   // Each pass adds the numeric value that Str_Nxt_Str returns for field 3, split
                   // on tabs, to SavAryCtr. The next call then removes text up to the line break,
                   // so the loop ends once SavHeader is empty. For example, two header lines whose
                   // third fields are 2 and 3 give nDtlRws 5.
                   SavAryCtr = (int)((decimal)SavAryCtr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref SavHeader, "\x0009")));
                   MBString.Str_Nxt_Str(2, ref SavHeader, GlobalValues.CrtLnf);
                }
                //... Save the number of detail rows
                nDtlRws = SavAryCtr;

                // ** SELECT THE ACTREC FILE
                ActRecWrk = "actrec.recnum,actrec.jobnme";
                // Only recnum and jobnme are selected, so ActRecAry[1] holds the job number and
                // ActRecAry[2] holds the job name.
                WrkSts = "Select " + ActRecWrk + " From " + "actrec";
                string OnlyJobNum = "";
                string OnlyCstCde = "";

                // In a normal run, slot 1 of DataField1 and DataField2 maps the job selection onto
                // actrec.recnum. With no selection, every job is read in recnum order.
                if (!DDManager.IsDrillDownInEffect())
                {
                    ReportObjects.DataField1[1] = "actrec.recnum"; ReportObjects.DataField2[1] = "actrec.recnum";
                    ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref WhrSel);
                    if (WhrSel == "") { WrkSts = WrkSts + " Order By RecNum"; }
                    else { WrkSts = WrkSts + " Where " + WhrSel + " Order By RecNum"; }
                }
                else
                {
                    // Under drill-down, the job and cost code come from the text of the where
                    // clause in GlobalValues.RepWhr, matched without regard to case.
                    string OriWrkSts = GlobalValues.RepWhr;
                    if (OriWrkSts.ToUpper().IndexOf("JOBCST.JOBNUM =") >= 0)
                    {
                        // This starts reading just past "JOBCST.JOBNUM =", wherever it appears in
                        // the clause.
                        string StrTmp = OriWrkSts.Substring(OriWrkSts.ToUpper().IndexOf("JOBCST.JOBNUM =") + 15);
                        // The offset of 15 is the length of the marker "JOBCST.JOBNUM =". For
                        // example, "jobcst.jobnum = 512 And ..." leaves " 512 And ..." in StrTmp,
                        // and whatever number Str_Num_Val reads from that text becomes the only
                        // actrec recnum queried. If the marker is absent, no Where is added and
                        // every job is read.
                        OnlyJobNum = MBString.Str_Num_Val(StrTmp).ToString();
                        WrkSts = WrkSts + " Where actrec.recnum = " + OnlyJobNum;
                    }
                    if (OriWrkSts.ToUpper().IndexOf("JOBCST.CSTCDE =") >= 0)
                    {
                        string StrTmp = OriWrkSts.Substring(OriWrkSts.ToUpper().IndexOf("JOBCST.CSTCDE =") + 15);
                        // OnlyCstCde does not filter actrec. It is appended as an equality filter
                        // to each of the five per-job queries and shown in the job caption.
                        OnlyCstCde = MBString.Str_Num_Val(StrTmp).ToString();
                    }
                }

                // Three slots hold the two selected fields at indexes 1 and 2.
                ActRecAry = new string[3];
                // Dbs_Qry_Fil runs the query and returns a record count. ActRecTmp receives the
                // value that Dbs_Fst_Fil and Dbs_Nxt_Fil later read from. A count of zero or less
                // goes to the else branch, which reports no records.
                gvntRecordCount = CBFunctions.Dbs_Qry_Fil("T", gbHdlCvt, DataFunctions.GetDataPath(), ref gsWrkDir, ref WrkSts, ref ActRecWrk, ref ActRecTmp);
                if (gvntRecordCount > 0)
                {
                    // gbStop stays nonzero while there is a current job row in ActRecAry.
                    gbStop = DataFunctions.Dbs_Fst_Fil(ActRecTmp, out ActRecHdl, ActRecAry);

                    while (gbStop != 0) // *** JOB LOOP
                    {
                        HasDtl = false;
                        // DoEvents lets the form process input, and a red stop light set that way
                        // is checked right after, once per job here and once per cost code below.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed) { return; }

                        // The job number is parsed to decimal once. Its ToString form is placed
                        // into every per-job query and into the budget hotspot.
                        GetJobNbr = MBString.Str_Num_Val(ActRecAry[1]);

                        // The caption is saved in gsTmpDsc so it can be put back after each
                        // Rpt_Whr_Rpt call below.
                        GlobalValues.RepSel = "Job# " + GetJobNbr.ToString() + " - " + ActRecAry[2];
                        if (OnlyCstCde.Length > 0) { GlobalValues.RepSel = GlobalValues.RepSel + ", Cost Code " + OnlyCstCde; }

                        gsTmpDsc = GlobalValues.RepSel;

                        // The five result names are cleared for each job, so a name left from the
                        // previous job's query is not passed by ref into the next one.
                        JobCstTmp = "";
                        BdgLinTmp = "";
                        SbcGlnTmp = "";
                        TmCdLnTmp = "";
                        DlyPyrTmp = "";

                        // *** SELECT THE JOBCST FILE
                        JobCstFld = "jobcst.recnum,jobcst.trndte,jobcst.cstcde,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.jobnum";
                        // Only job cost rows with status 1 and csttyp 2 for this job are read.
                        // Ordering by cost code is what the merge below relies on; recnum then
                        // orders rows within one code.
                        JobCstSql = "Select " + JobCstFld + " From JobCst Where status = 1 and csttyp = 2 And jobnum =" + GetJobNbr.ToString();

                        // Slots 2, 3 and 4 map the cost code, date and employee selections onto
                        // this table's columns before Rpt_Whr_Rpt builds the extra where text.
                        if (!DDManager.IsDrillDownInEffect())
                        {
                            ReportObjects.DataField1[2] = "jobcst.cstcde";
                            ReportObjects.DataField2[2] = "jobcst.cstcde";

                            ReportObjects.DataField1[3] = "jobcst.trndte";
                            ReportObjects.DataField2[3] = "jobcst.trndte";

                            ReportObjects.DataField1[4] = "jobcst.empnum";
                            ReportObjects.DataField2[4] = "jobcst.empnum";

                            ReportUtilities.Rpt_Whr_Rpt("jobcst.cstcde,jobcst.trndte,jobcst.empnum", ref WhrSel);
                            // GlobalValues.RepSel is set back to the job caption, so the caption,
                            // not anything written during the call, stays as the selection text.
                            GlobalValues.RepSel = gsTmpDsc;
                            if (WhrSel != "")
                            {
                                JobCstSql = JobCstSql + " And " + WhrSel;
                            }
                        }
                        else if (OnlyCstCde.Length > 0)
                        {
                            JobCstSql = JobCstSql + " And jobcst.cstcde = " + OnlyCstCde;
                        }
                        // The 8 slots hold the 7 selected fields at indexes 1 to 7: recnum,
                        // trndte, cstcde, paytyp, csthrs, empnum and jobnum, in that order.
                        JobCstFlds = new string[7 + 1];
                        JobCstSql = JobCstSql + " Order By jobcst.cstcde, jobcst.recnum";
                        // When the count is zero, JobCstSts is not assigned. It is already zero,
                        // because the previous job's cost code loop only ends once all five
                        // statuses are zero. The same holds for the four queries below.
                        JobCstCnt = CBFunctions.Dbs_Qry_Fil("T", gbHdlCvt, DataFunctions.GetDataPath(), ref gsWrkDir, ref JobCstSql, ref JobCstFld, ref JobCstTmp);
                        if (JobCstCnt > 0)
                        {
                            JobCstSts = DataFunctions.Dbs_Fst_Fil(JobCstTmp, out JobCstHdl, JobCstFlds);
                        }

                        // *** SELECT THE BDGLIN FILE
                        BdgLinFld = "bdglin.hrsbdg,bdglin.cstcde";
                        // Budget lines are matched on recnum equal to the job number. CstCde > 0
                        // keeps code 0 out, and 0 is used as the "not set yet" value when the
                        // lowest code is chosen.
                        BdgLinSql = "Select " + BdgLinFld + " From bdglin Where recnum =" + GetJobNbr.ToString() + " And CstCde > 0";
                        if (!DDManager.IsDrillDownInEffect())
                        {
                            // Slot 2 is pointed at bdglin.cstcde so the cost code selection
                            // applies to this table. Slots 3 and 4 keep the job cost columns set
                            // above, but only the cost code is passed to Rpt_Whr_Rpt here.
                            ReportObjects.DataField1[2] = "bdglin.cstcde";
                            ReportObjects.DataField2[2] = "bdglin.cstcde";

                            ReportUtilities.Rpt_Whr_Rpt("bdglin.cstcde", ref WhrSel);
                            GlobalValues.RepSel = gsTmpDsc;
                            if (WhrSel != "")
                            {
                                BdgLinSql = BdgLinSql + " And " + WhrSel;
                            }
                        }
                        else if (OnlyCstCde.Length > 0)
                        {
                            BdgLinSql = BdgLinSql + " And bdglin.cstcde = " + OnlyCstCde;
                        }
                        // Index 1 holds hrsbdg and index 2 holds cstcde, matching the order of
                        // BdgLinFld.
                        BdgLinWrk = new string[3];
                        BdgLinSql = BdgLinSql + " Order By bdglin.cstcde";
                        BdgLinCnt = CBFunctions.Dbs_Qry_Fil("T", gbHdlCvt, DataFunctions.GetDataPath(), ref gsWrkDir, ref BdgLinSql, ref BdgLinFld, ref BdgLinTmp);

                        if (BdgLinCnt > 0)
                        {
                            BdgLinSts = DataFunctions.Dbs_Fst_Fil(BdgLinTmp, out BdgLinHdl, BdgLinWrk);
                        }

                        // *** SELECT THE SBCGLN FILE
                        SbcGlnFld = "sbcgln.cstcde,sbcgln.chghrs";
                        // Change-order hours come from sbcgln rows whose joined prmchg row belongs
                        // to this job and has status 1, ordered by cost code for the merge.
                        SbcGlnSql = "Select " + SbcGlnFld + " from" + " sbcgln,prmchg," + "sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + GetJobNbr.ToString() + " And prmchg.status = 1";
                        if (!DDManager.IsDrillDownInEffect())
                        {
                            ReportObjects.DataField1[2] = "sbcgln.cstcde";
                            ReportObjects.DataField2[2] = "sbcgln.cstcde";

                            ReportUtilities.Rpt_Whr_Rpt("sbcgln.cstcde,sbcgln.csttyp", ref WhrSel);
                            GlobalValues.RepSel = gsTmpDsc;
                            
                            if (WhrSel != "")
                            {
                                SbcGlnSql = SbcGlnSql + " And " + WhrSel;
                            }
                        }
                        else if (OnlyCstCde.Length > 0)
                        {
                            SbcGlnSql = SbcGlnSql + " And sbcgln.cstcde = " + OnlyCstCde;
                        }
                        // Index 1 holds cstcde and index 2 holds chghrs.
                        SbcGlnWrk = new string[3];
                        SbcGlnSql = SbcGlnSql + " Order By sbcgln.cstcde";
                        SbcGlnCnt = CBFunctions.Dbs_Qry_Fil("T", gbHdlCvt, DataFunctions.GetDataPath(), ref gsWrkDir, ref SbcGlnSql, ref SbcGlnFld, ref SbcGlnTmp);

                        if (SbcGlnCnt > 0)
                        {
                            SbcGlnSts = DataFunctions.Dbs_Fst_Fil(SbcGlnTmp, out SbcGlnHdl, SbcGlnWrk);
                        }

                        // *** SELECT THE LABOR COST PRE-TIMECARD FILE
                        TmCdLnFld = "tmcdln.cstcde,tmcdln.hrswrk,tmcdln.dtewrk,payrec.empnum,tmcdln.paytyp,tmcdln.recnum";
                        // Timecard lines are joined to payrec and limited to payrec status 1 and
                        // pay types up to 7. The employee number is taken from payrec, not from
                        // tmcdln.
                        TmCdLnSql = "Select " + TmCdLnFld + " From tmcdln,payrec,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum Where PayRec.Status = 1 And TmCdLn.PayTyp <= 7 And TmCdLn.JobNum =" + GetJobNbr.ToString();
                        if (!DDManager.IsDrillDownInEffect())
                        {
                            ReportObjects.DataField1[2] = "tmcdln.cstcde"; ReportObjects.DataField2[2] = "tmcdln.cstcde";
                            ReportObjects.DataField1[3] = "tmcdln.dtewrk"; ReportObjects.DataField2[3] = "tmcdln.dtewrk";
                            ReportObjects.DataField1[4] = "payrec.empnum"; ReportObjects.DataField2[4] = "payrec.empnum";
                            ReportUtilities.Rpt_Whr_Rpt("tmcdln.cstcde,tmcdln.dtewrk,payrec.empnum", ref WhrSel);
                            GlobalValues.RepSel = gsTmpDsc;
                            if (WhrSel != "") { TmCdLnSql = TmCdLnSql + " And " + WhrSel; }
                        }
                        else if (OnlyCstCde.Length > 0) { TmCdLnSql = TmCdLnSql + " And tmcdln.cstcde = " + OnlyCstCde; }
                        TmCdLnSql = TmCdLnSql + " Order By TmCdLn.CstCde";
                        // Slots 1 to 6 hold cstcde, hrswrk, dtewrk, payrec.empnum, paytyp and
                        // recnum.
                        TmCdLnWrk = new string[6 + 1];
                        TmCdLnCnt = CBFunctions.Dbs_Qry_Fil("T", gbHdlCvt, DataFunctions.GetDataPath(), ref gsWrkDir, ref TmCdLnSql, ref TmCdLnFld, ref TmCdLnTmp);
                        if (TmCdLnCnt > 0)
                        {
                            TmCdLnSts = DataFunctions.Dbs_Fst_Fil(TmCdLnTmp, out TmCdLnHdl, TmCdLnWrk);
                        }

                        // *** LABOR COST DIRECT PAY FILE
                        DlyPyrFld = "dlypyr.cstcde,dlypyr.payhrs,dlypyr.paydte,dlypyr.empnum,dlypyr.paytyp";
                        // Direct pay rows for this job, with pay types up to 7, ordered by cost
                        // code.
                        DlyPyrSql = "Select " + DlyPyrFld + " From DlyPyr Where DlyPyr.PayTyp <= 7 And JobNum =" + GetJobNbr.ToString();
                        if (!DDManager.IsDrillDownInEffect())
                        {
                            ReportObjects.DataField1[2] = "dlypyr.cstcde"; ReportObjects.DataField2[2] = "dlypyr.cstcde";
                            ReportObjects.DataField1[3] = "dlypyr.paydte"; ReportObjects.DataField2[3] = "dlypyr.paydte";
                            ReportObjects.DataField1[4] = "dlypyr.empnum"; ReportObjects.DataField2[4] = "dlypyr.empnum";
                            ReportUtilities.Rpt_Whr_Rpt("dlypyr.cstcde,dlypyr.paydte,dlypyr.empnum", ref WhrSel);
                            GlobalValues.RepSel = gsTmpDsc;
                            if (WhrSel != "") { DlyPyrSql = DlyPyrSql + " And " + WhrSel; }
                        }
                        else if (OnlyCstCde.Length > 0) { DlyPyrSql = DlyPyrSql + " And dlypyr.cstcde = " + OnlyCstCde; }
                        DlyPyrSql = DlyPyrSql + " Order By dlypyr.cstcde";
                        // Slots 1 to 5 hold cstcde, payhrs, paydte, empnum and paytyp.
                        DlyPyrWrk = new string[5 + 1];
                        DlyPyrCnt = CBFunctions.Dbs_Qry_Fil("T", gbHdlCvt, DataFunctions.GetDataPath(), ref gsWrkDir, ref DlyPyrSql, ref DlyPyrFld, ref DlyPyrTmp);
                        if (DlyPyrCnt > 0)
                        {
                            DlyPyrSts = DataFunctions.Dbs_Fst_Fil(DlyPyrTmp, out DlyPyrHdl, DlyPyrWrk);
                        }

                        // The bitwise OR is nonzero while any of the five streams still has a
                        // current row. HasDtl is set only here, so a job with no rows in any
                        // stream prints no total line.
                        if ((BdgLinSts | JobCstSts | SbcGlnSts | TmCdLnSts | DlyPyrSts) != 0) // ** COST CODE LOOP
                        {
                            HasDtl = true;
                            // Each pass handles one cost code and uses up every row at that code
                            // in all five streams. The loop ends once every stream is exhausted.
                            while ((BdgLinSts | JobCstSts | SbcGlnSts | TmCdLnSts | DlyPyrSts) != 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed) { return; }

                                // *** FIND THE LOWEST COST CODE LEFT
                                CurCstCde = 0;
                                // The budget code is taken first, and each other live stream
                                // replaces it when smaller, with 0 meaning "not set". For example,
                                // budget at 120, timecard at 80 and job cost at 150, with the
                                // others exhausted, gives CurCstCde 80.
                                if (BdgLinSts != 0) { CurCstCde = MBString.Str_Num_Val(BdgLinWrk[2]); }
                                if (TmCdLnSts != 0) { if (CurCstCde == 0 || CurCstCde > MBString.Str_Num_Val(TmCdLnWrk[1])) { CurCstCde = MBString.Str_Num_Val(TmCdLnWrk[1]); } }
                                if (DlyPyrSts != 0) { if (CurCstCde == 0 || CurCstCde > MBString.Str_Num_Val(DlyPyrWrk[1])) { CurCstCde = MBString.Str_Num_Val(DlyPyrWrk[1]); } }
                                if (JobCstSts != 0) { if (CurCstCde == 0 || CurCstCde > MBString.Str_Num_Val(JobCstFlds[3])) { CurCstCde = MBString.Str_Num_Val(JobCstFlds[3]); } }
                                if (SbcGlnSts != 0) { if (CurCstCde == 0 || CurCstCde > MBString.Str_Num_Val(SbcGlnWrk[1])) { CurCstCde = MBString.Str_Num_Val(SbcGlnWrk[1]); } }

                                // Both sums start at zero for every cost code pass.
                                ChgHrs = 0; TtlBdg = 0;

                                // ** SUM BUDGET BASED ON COST CODE
                                if (BdgLinSts != 0)
                                {
                                    NxtCde = MBString.Str_Num_Val(BdgLinWrk[2]);
                                    // Because the stream is sorted, all budget rows for this code
                                    // are next to each other. Setting NxtCde to -1 at the end of
                                    // the stream stops the loop.
                                    while (NxtCde == CurCstCde)
                                    {
                                        TtlBdg = TtlBdg + MBString.Str_Num_Val(BdgLinWrk[1]);
                                        JobBdgTtl = JobBdgTtl + MBString.Str_Num_Val(BdgLinWrk[1]);

                                        BdgLinSts = DataFunctions.Dbs_Nxt_Fil(BdgLinTmp, BdgLinHdl, ref BdgLinWrk);
                                        if (BdgLinSts == 0) { NxtCde = -1; }
                                        else { NxtCde = MBString.Str_Num_Val(BdgLinWrk[2]); }
                                    }
                                }

                                // BdgHrs keeps the budget before change hours are added. For
                                // example, 40 budget hours and 8 change hours print as 40, 8 and
                                // 48.
                                decimal BdgHrs = TtlBdg;

                                // ** SUM CHANGE ORDER HOURS BASED ON COST CODE
                                if (SbcGlnSts != 0)
                                {
                                    NxtCde = MBString.Str_Num_Val(SbcGlnWrk[1]);
                                    while (NxtCde == CurCstCde)
                                    {
                                        ChgHrs = ChgHrs + MBString.Str_Num_Val(SbcGlnWrk[2]);
                                        TtlBdg = TtlBdg + MBString.Str_Num_Val(SbcGlnWrk[2]);
                                        JobBdgTtl = JobBdgTtl + MBString.Str_Num_Val(SbcGlnWrk[2]);

                                        SbcGlnSts = DataFunctions.Dbs_Nxt_Fil(SbcGlnTmp, SbcGlnHdl, ref SbcGlnWrk);
                                        if (SbcGlnSts == 0) { NxtCde = -1; }
                                        else { NxtCde = MBString.Str_Num_Val(SbcGlnWrk[1]); }
                                    }
                                }

                                // ** ANY ACTUAL HOURS ON THIS COST CODE
                                if (JobCstSts != 0 && MBString.Str_Num_Val(JobCstFlds[3]) == CurCstCde) { MatCde = CurCstCde; }
                                // MatCde becomes CurCstCde when any actual-hours stream is sitting
                                // on this code, and it is forced to 0 once all three actual
                                // streams are exhausted.
                                if (TmCdLnSts != 0 && MBString.Str_Num_Val(TmCdLnWrk[1]) == CurCstCde) { MatCde = CurCstCde; }
                                if (DlyPyrSts != 0 && MBString.Str_Num_Val(DlyPyrWrk[1]) == CurCstCde) { MatCde = CurCstCde; }
                                if (JobCstSts == 0 && TmCdLnSts == 0 && DlyPyrSts == 0) { MatCde = 0; }

                                bool HasJobCst = false;
                                // A code prints when it has actual rows or a nonzero budget
                                // including change hours. Otherwise its budget and change rows
                                // have already been read past and nothing is written for it.
                                if (MatCde == CurCstCde || Math.Abs(TtlBdg) > 0)
                                {
                                    ctrl = new string[10 + 1];
                                    ctrl[1] = CurCstCde.ToString();
                                    // The cost code name is looked up in the cstcde table by
                                    // recnum for the heading row.
                                    ctrl[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", CurCstCde.ToString(), "recnum");
                                    ReportUtilities.Rpt_Usg_Str("jobcst.cstcde,cstcde.cdenme", RptLns[1], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);

                                    // *** DRILL DOWN HOTSPOT - COST CODES
                                    BtmRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptBdy, ref nTotRws);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmRows, mDrillDownController, ref nTotRws, "cstcde.recnum", "jobcst.cstcde", "", "", false);

                                    ctrl[1] = MBString.Str_Fmt_Cur(BdgHrs); ctrl[2] = MBString.Str_Fmt_Cur(ChgHrs); ctrl[3] = MBString.Str_Fmt_Cur(TtlBdg);
                                    string BdgRef = GlobalValues.CHR167 + "jobcst*bdghrs" + GlobalValues.CHR167;
                                    string ChgRef = GlobalValues.CHR167 + "jobcst*chghrs" + GlobalValues.CHR167;
                                    // ClcStr defines ttlbdg as the sum of this row's bdghrs and
                                    // chghrs references, so the row keeps its total as a formula.
                                    // The row is written as a HeaderLine.
                                    string ClcStr = "jobcst*ttlbdg" + GlobalValues.CHR164 + BdgRef + "+" + ChgRef;
                                    ReportUtilities.Rpt_Usg_Str("jobcst*bdghrs,jobcst*chghrs,jobcst*ttlbdg", RptLns[2], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*chghrs,jobcst*ttlbdg", ClcStr, PageObject.eRowType.HeaderLine);
                                    // The budget row's GUID is appended to BdgGuids for the job
                                    // total, and it is also used by the over-budget formula. An
                                    // empty GUID is not appended.
                                    string BdgGuid = ReportUtilities.GetLastReportGUID();
                                    if (BdgGuid.Length > 0) 
                                    {
                                        BdgGuids = BdgGuids + "+" + GlobalValues.CHR167 + BdgGuid + GlobalValues.CHR167;
                                    }

                                    // *** DRILL DOWN HOTSPOT - BUDGETED HOURS
                                    BtmRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptBdy, ref nTotRws);
                                    // The budget hotspot also passes the job number.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], BtmRows, mDrillDownController, ref nTotRws, "budget.recnum", "jobcst*bdghrs", "", "", false, GetJobNbr.ToString());

                                    ActHrs = 0;
                                    string EmpDsc, PayDsc;
                                    decimal EmpNbr;
                                    int PayTyp;

                                    // *** JOB COST LABOR ENTRIES
                                    if (JobCstSts != 0)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[9], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                        // The job cost loop starts from the stream's current code.
                                        // If that code is higher than CurCstCde, the loop body
                                        // does not run.
                                        MatCde = MBString.Str_Num_Val(JobCstFlds[3]);

                                        while (MatCde == CurCstCde)
                                        {
                                            // HasJobCst later decides whether a spacer row goes
                                            // before the labor sub-heading.
                                            HasJobCst = true;
                                            ctrl[1] = JobCstFlds[1]; ctrl[2] = JobCstFlds[2];
                                            EmpDsc = "";
                                            // An employee number of 0, or text that parses to 0,
                                            // leaves the employee column blank. Otherwise the
                                            // three tab-separated name fields are joined with
                                            // spaces. For example, "first", "M" and "last" for
                                            // employee 17 give "17 - first M last".
                                            EmpNbr = MBString.Str_Num_Val(JobCstFlds[6]);
                                            if (EmpNbr > 0)
                                            {
                                                EmpRec = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", EmpNbr.ToString(), "recnum");
                                                EmpNme = MBString.Str_Nxt_Str(1, ref EmpRec, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpRec, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                                                EmpDsc = EmpNbr.ToString() + " - " + EmpNme;
                                            }
                                            ctrl[3] = EmpDsc;

                                            // Pay types 1 to 6 map to table entries, so 2 gives
                                            // "Ovt Hrs". Any other value leaves the column blank,
                                            // though its hours are still counted.
                                            PayDsc = ""; PayTyp = (int)MBString.Str_Num_Val(JobCstFlds[4]);
                                            switch (PayTyp)
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                case 4:
                                                case 5:
                                                case 6:
                                                    PayDsc = CstTypAry[PayTyp] + " Hrs"; break;
                                            }
                                            ctrl[4] = PayDsc; ctrl[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(JobCstFlds[5]));
                                            // The hours count toward both the cost code subtotal
                                            // and the job total.
                                            ActHrs = ActHrs + MBString.Str_Num_Val(JobCstFlds[5]);
                                            JobActTtl = JobActTtl + MBString.Str_Num_Val(JobCstFlds[5]);
                                            ReportUtilities.Rpt_Usg_Str("jobcst*recnum,jobcst*dtewrk,jobcst*empnum,jobcst*paytyp,jobcst*acthrs", RptLns[3], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);

                                            BtmRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RptBdy, ref nTotRws);
                                            // Two hotspots are added to the row just written: one
                                            // to the job cost record and one to the employee.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmRows, mDrillDownController, ref nTotRws, "jobcst.recnum", "jobcst*recnum", "", "", true);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmRows, mDrillDownController, ref nTotRws, "employ.recnum", "jobcst*empnum", "", "", true);

                                            // Moving to the next row and re-reading its code is
                                            // what ends the loop. The value -1 marks the end of
                                            // the stream.
                                            JobCstSts = DataFunctions.Dbs_Nxt_Fil(JobCstTmp, JobCstHdl, ref JobCstFlds);
                                            if (JobCstSts == 0) { MatCde = -1; }
                                            else { MatCde = MBString.Str_Num_Val(JobCstFlds[3]); }
                                        }
                                    }

                                    // *** TIMECARD LABOR ENTRIES
                                    bool HasLabor = false;
                                    if (TmCdLnSts != 0)
                                    {
                                        MatCde = MBString.Str_Num_Val(TmCdLnWrk[1]);
                                        while (MatCde == CurCstCde)
                                        {
                                            // HasLabor is shared by the timecard and direct pay
                                            // loops, so the sub-heading from RptLns[4] is written
                                            // once per cost code, before the first labor row of
                                            // either kind, and after a spacer only when job cost
                                            // rows were printed.
                                            if (!HasLabor)
                                            { // *** WRITE OUT AN EMPTY ROW
                                                if (HasJobCst)
                                                {
                                                    ReportUtilities.Rpt_Usg_Str("", RptLns[9], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                                }
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[4], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                                HasLabor = true;
                                            }

                                            // The first two columns show the timecard record
                                            // number and the date worked.
                                            ctrl[1] = TmCdLnWrk[6]; ctrl[2] = TmCdLnWrk[3];

                                            // *** GET THE EMPLOYEES NAME
                                            EmpDsc = "";
                                            EmpNbr = MBString.Str_Num_Val(TmCdLnWrk[4]);
                                            if (EmpNbr > 0)
                                            {
                                                EmpRec = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", EmpNbr.ToString(), "recnum");
                                                EmpNme = MBString.Str_Nxt_Str(1, ref EmpRec, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpRec, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                                                EmpDsc = EmpNbr.ToString() + " - " + EmpNme;
                                            }
                                            ctrl[3] = EmpDsc;
                                            PayDsc = "";
                                            PayTyp = (int)MBString.Str_Num_Val(TmCdLnWrk[5]);
                                            switch (PayTyp)
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                case 4:
                                                case 5:
                                                case 6:
                                                    PayDsc = CstTypAry[PayTyp] + " Hrs"; break;
                                            }
                                            ctrl[4] = PayDsc; ctrl[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(TmCdLnWrk[2]));
                                            ActHrs = ActHrs + MBString.Str_Num_Val(TmCdLnWrk[2]);
                                            JobActTtl = JobActTtl + MBString.Str_Num_Val(TmCdLnWrk[2]);

                                            ReportUtilities.Rpt_Usg_Str("jobcst*recnum,jobcst*dtewrk,jobcst*empnum,jobcst*paytyp,jobcst*acthrs", RptLns[3], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);

                                            BtmRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RptBdy, ref nTotRws);
                                            // The record hotspot goes to payrec.recnum, using the
                                            // timecard recnum value in the first column.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmRows, mDrillDownController, ref nTotRws, "payrec.recnum", "jobcst*recnum", "", "", true);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmRows, mDrillDownController, ref nTotRws, "employ.recnum", "jobcst*empnum", "", "", true);

                                            TmCdLnSts = DataFunctions.Dbs_Nxt_Fil(TmCdLnTmp, TmCdLnHdl, ref TmCdLnWrk);
                                            if (TmCdLnSts == 0) { MatCde = -1; }
                                            else { MatCde = MBString.Str_Num_Val(TmCdLnWrk[1]); }
                                        }
                                    }

                                    // *** GET THE DIRECT PAY INFO
                                    if (DlyPyrSts != 0)
                                    {
                                        MatCde = MBString.Str_Num_Val(DlyPyrWrk[1]);
                                        while (MatCde == CurCstCde)
                                        {
                                            if (!HasLabor)
                                            { // *** WRITE OUT AN EMPTY ROW
                                                if (HasJobCst)
                                                {
                                                    ReportUtilities.Rpt_Usg_Str("", RptLns[9], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                                }
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[4], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                                HasLabor = true;
                                            }

                                            // No record number is selected for direct pay, so the
                                            // pay date fills both of the first two columns. The
                                            // hotspot below passes that date.
                                            ctrl[1] = DlyPyrWrk[3]; ctrl[2] = DlyPyrWrk[3];
                                            EmpDsc = "";
                                            EmpNbr = MBString.Str_Num_Val(DlyPyrWrk[4]);
                                            if (EmpNbr > 0)
                                            {
                                                EmpRec = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", EmpNbr.ToString(), "recnum");
                                                EmpNme = MBString.Str_Nxt_Str(1, ref EmpRec, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpRec, "\t") + " " + MBString.Str_Nxt_Str(1, ref EmpRec, "\t");
                                                EmpDsc = EmpNbr.ToString() + " - " + EmpNme;
                                            }
                                            ctrl[3] = EmpDsc;
                                            PayDsc = ""; PayTyp = (int)MBString.Str_Num_Val(DlyPyrWrk[5]);
                                            switch (PayTyp)
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                case 4:
                                                case 5:
                                                case 6:
                                                    PayDsc = CstTypAry[PayTyp] + " Hrs"; break;
                                            }
                                            ctrl[4] = PayDsc; ctrl[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DlyPyrWrk[2]));
                                            ActHrs = ActHrs + MBString.Str_Num_Val(DlyPyrWrk[2]);
                                            JobActTtl = JobActTtl + MBString.Str_Num_Val(DlyPyrWrk[2]);

                                            ReportUtilities.Rpt_Usg_Str("jobcst*recnum,jobcst*dtewrk,jobcst*empnum,jobcst*paytyp,jobcst*acthrs", RptLns[3], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);

                                            BtmRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RptBdy, ref nTotRws);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmRows, mDrillDownController, ref nTotRws, "dlypyr.paydte", "jobcst*recnum,jobcst*dtewrk", "", "", true, DlyPyrWrk[3]);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmRows, mDrillDownController, ref nTotRws, "employ.recnum", "jobcst*empnum", "", "", true);

                                            // *** MOVE POINTER TO THE NEXT RECORD
                                            DlyPyrSts = DataFunctions.Dbs_Nxt_Fil(DlyPyrTmp, DlyPyrHdl, ref DlyPyrWrk);
                                            if (DlyPyrSts == 0) { MatCde = -1; }
                                            else { MatCde = MBString.Str_Num_Val(DlyPyrWrk[1]); }
                                        }
                                    }

                                    // *** ACTUAL HOURS TOTAL FOR THE COST CODE
                                    string ActGuid = "";
                                    // The subtotal row is written only when the actual hours are
                                    // nonzero. Otherwise ActGuid stays empty and nothing is added
                                    // to ActGuids.
                                    if (ActHrs != 0)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                        ctrl[1] = MBString.Str_Fmt_Num(ActHrs);
                                        ClcStr = "";
                                        // This row is written as a TotalLine. Its GUID is what the
                                        // over-budget formula and the job total refer to.
                                        ReportUtilities.Rpt_Usg_Str("jobcst*acthrs", RptLns[6], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr, "jobcst*acthrs", PageObject.eRowType.TotalLine);

                                        ActGuid = ReportUtilities.GetLastReportGUID();
                                        if (ActGuid.Length > 0)
                                        {
                                            ActGuids = ActGuids + "+" + GlobalValues.CHR167 + ActGuid + GlobalValues.CHR167;
                                        }
                                    }

                                    // *** TOTAL -vs- BUDGET
                                    if (ActHrs > TtlBdg)
                                    {
                                        ctrl = new string[10 + 1];
                                        // For example, 52 actual hours against a total budget of
                                        // 48 prints 4. The formula repeats this as IF(actual >
                                        // budget, actual - budget, 0) over the two row GUIDs, so
                                        // it stays non-negative when values change.
                                        ctrl[1] = MBString.Str_Fmt_Num(ActHrs - TtlBdg);
                                        ClcStr = "jobcst*ttlhrs" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + ActGuid + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + BdgGuid + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + ActGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + BdgGuid + GlobalValues.CHR167 + ", 0)";
                                        ReportUtilities.Rpt_Usg_Str("jobcst*ovrhrs", RptLns[10], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr, "jobcst*ovrhrs", ClcStr);
                                    }
                                    // A row with no fields closes the cost code block.
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[9], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                }
                            }
                        }

                        if (gbStop == -1)
                        { // *** PRINT OUT THE JOB TOTAL LINE
                            // The next job is fetched before the totals print. The totals use the
                            // accumulators, not ActRecAry, so fetching first does not change them.
                            gbStop = DataFunctions.Dbs_Nxt_Fil(ActRecTmp, ActRecHdl, ref ActRecAry);
                            if (HasDtl)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[7], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr);
                                ctrl[1] = MBString.Str_Fmt_Num(JobBdgTtl); ctrl[2] = MBString.Str_Fmt_Num(JobActTtl);
                                // The total line defines bdghrs as the sum of the budget row
                                // references, such as "+ref1+ref2" for two cost codes. CHR177
                                // separates it from the second definition, which sums the actual
                                // subtotal references.
                                string TotClc = "jobcst*bdghrs" + GlobalValues.CHR164 + BdgGuids;
                                TotClc = TotClc + GlobalValues.CHR177 + "jobcst*acthrs" + GlobalValues.CHR164 + ActGuids;
                                ReportUtilities.Rpt_Usg_Str("jobcst*bdghrs,jobcst*acthrs", RptLns[8], ctrl, ref RptBdy, ref nDtlRws, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*acthrs", TotClc);
                                // Rpt_End_Rpt ends this job's report. RptBdy and nDtlRws are then
                                // reset to the header and the saved row count, so the next job
                                // starts a new body.
                                ReportUtilities.Rpt_End_Rpt(ref RptBdy);
                                nDtlRws = SavAryCtr;
                                RptBdy = GlobalValues.RptHdr;
                            }
                            // The accumulators are cleared even for a job without detail, so
                            // nothing carries into the next job.
                            JobBdgTtl = 0; JobActTtl = 0; ActGuids = ""; BdgGuids = "";
                        }
                    } // *** WEND ON JOB LOOP
                }
                else
                {
                    // With no matching job, the stop light is set red and NoRecordsFoundException
                    // is raised for the caller.
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
            }
            catch (CustomErrorException)
            {
                // The method's own exception types pass through unchanged.
                throw;
            }
            catch (NoRecordsFoundException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown as CustomErrorException, with the method name
                // placed before the original message.
                throw new CustomErrorException("Error in Rpt06010341. " + ex.Message);
            }
        }
    }
}
