/*
 * Builds printed job-cost reports for project management. Each public entry point reads the cost
 * code list and the selected jobs, and fills per-cost-code amount arrays or sorted row lists
 * through the Red_ and Read_ helpers. It then writes detail, subtotal and total rows with
 * spreadsheet-style formulas through ReportUtilities. Options, headings and header layout come
 * from the shared GlobalValues and GlobalConstants, which some reports change and later restore.
 * Row writers advance DtaStr and RptRow by ref, so rows must be written in page order. Drill-down
 * links use the static controller that each report stores when it starts.
 */
using System;
using System.Collections.Generic;

using ZalriRix.ReportManager;
using ZalriRix.DataAccess;

using BusinessLogic = ZalriRix.BusinessLogic;
using NumberUtilities = ZalriRix.NumberUtilities;
using StringUtilities = ZalriRix.StringUtilities;
using MasterBuilder = ZalriRix.MasterBuilder;
using PrintingUtilities = ZalriRix.PrintingUtilities;
using DrillDown = ZalriRix.DrillDown;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    /// <summary>
    /// Every report routine here is static and shares process-wide state: the drill-down controller
    /// field below plus GlobalValues and GlobalConstants. Each entry point reassigns that state
    /// when it starts, so a report must run to its end before another one begins.
    /// </summary>
    public class ProjectManagementReports
    {
        public static string PORcptDta = string.Empty;


        //Project Management code Reports supporters
        public static DrillDown.Controller mDrillDownController = null;
        public static string mDrillReportRPF = string.Empty;
        public static string mDrillSelectionCriteria = string.Empty;

        /// <summary>
        /// Runs the report with no drill-down controller. The null is stored in
        /// mDrillDownController and then handed to every CodedReportMiracleWorker call the report
        /// makes.
        /// </summary>
        public static void Rpt06011221(string[] RptLns)
        {
            Rpt06011221(RptLns, null);
        }


        /// <summary>
        /// For each job, prints one row per cost code: budget plus changes, cost to date, committed
        /// amount and remaining budget, followed by a job total. When RptCk4 is 1 the rows are
        /// grouped under each phase of the job instead. When a drill-down rerun is in effect, the
        /// options, the burden rate and the job filter are taken from DDManager and
        /// GlobalValues.RepWhr instead of the current dialog values.
        /// </summary>
        public static void Rpt06011221(string[] RptLns, DrillDown.Controller drillDownController)
        {

            // The connection lives for the whole report and is disposed when the using block ends,
            // including on any early return. NoPhase opens a connection of its own rather than
            // borrowing this one.
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {

                string Sql_Sel = String.Empty;
                string JobFsc = String.Empty;
                string SelFlds = String.Empty;

                int Job_Cnt = 0;
                decimal Job = 0;

                string PhsFlt = String.Empty;
                string PhsSel = String.Empty;
                int Phs_Cnt = 0;
                decimal Phs = 0;
                // POonly becomes -1 when RptOpt is 1 and is passed to Red_Chg and Red_Jst. Nothing
                // sets it back to 0 between jobs, so once set it stays -1 for the rest of the run.
                int POonly = 0;
                // Developer stays 0 throughout this method and is passed unchanged to Red_Jst and
                // Red_Pbl.
                int Developer = 0;

                // RptRow is the current vertical position on the page. It goes back to RptTop
                // whenever a new job or phase starts its own page body.
                int RptRow = 0;
                // RptTop adds up the heights found while walking the header text further down.
                // Every page body starts below that point.
                int RptTop = 0;

                string DtaStr = String.Empty;
                string LneStr = String.Empty;
                // PrmHgt turns to -1 when RptCk1 is 1 (the option shown as "Open Changes" in the
                // heading) and is passed to Red_Chg as its flag.
                int PrmHgt = 0;
                int CstCnt = 0;
                string CstLne = String.Empty;
                string CostString = String.Empty;
                decimal LaborBurdenRate = 0m;
                // LneDta holds the text for one printed row. Slots 1 to 10 are filled, and slot 0
                // is never written here.
                string[] LneDta = new string[11];
                // CstSrt starts out null and grows by one slot for each cost code read, so slot 0
                // stays 0 and the real codes start at slot 1. For example, codes 10 and 20 give
                // CstSrt = [0, 10, 20] with CstCnt = 2.
                decimal[] CstSrt = null;
                // These four arrays start empty. They are reallocated with CstCnt + 1 slots for
                // each phase or job, so amounts never carry over from the previous group.
                decimal[] CmtCon = new decimal[0];
                decimal[] CmtPos = new decimal[0];
                decimal[] CstTtl = new decimal[0];
                decimal[] BdgTtl = new decimal[0];
                string detailRows = String.Empty;
                int rowNumber = 0;
                string selCriteria = String.Empty;

                // Registers this report's number with the drill-down manager before any options
                // are stored or read back.
                ZalriRix.DrillDown.DDManager.SetDrillDownReportOption("06011221");

                mDrillDownController = drillDownController;

                // On a normal run, the current dialog options are stored in the drill-down
                // manager. The else branch reads them back from there when a drill-down rerun
                // calls the report again.
                if (!DrillDown.DDManager.IsDrillDownInEffect())
                {
                    ZalriRix.DrillDown.DDManager.SetAllReportOptions(GlobalValues.RptCk1,
                                                                    GlobalValues.RptCk2,
                                                                    GlobalValues.RptCk3,
                                                                    GlobalValues.RptCk4,
                                                                    GlobalValues.RptCk5,
                                                                    GlobalValues.RptOpt);

                    // The labor burden prompt only appears when uncomputed payroll is included
                    // (RptCk3 = 1). Without it, LaborBurdenRate stays 0.
                    if (GlobalValues.RptCk3 == 1)
                    {
                        string LabCayLuc = "Labor";
                        // The Canadian edition spells the prompt word "Labour"; every other
                        // edition keeps "Labor".
                        if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                        {
                            LabCayLuc = "Labour";
                        }
                        // On a refresh the dialog is skipped, and the rate is read from
                        // GlobalValues.VarDta as it currently stands.
                        if (!PrintingUtilities.PrintingStopLight.IsRefresh)
                        {
                            // The prompt definition is handed to the shared ReportVariables form
                            // through GlobalConstants.DlgTxt. The answer comes back in
                            // GlobalConstants.DlgRtn and GlobalValues.VarDta.
                            GlobalConstants.DlgTxt = "sbcgln^labbur\t" + LabCayLuc + " Burden %\t{labbur[N]}\t";
                            MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportVariables.DefInstance, 1);
                            // A cancel turns the stop light red and ends the report before any
                            // query runs. DlgRtn is cleared first, so the next dialog does not see
                            // a stale "cancel".
                            if (GlobalConstants.DlgRtn == "cancel")
                            {
                                GlobalConstants.DlgRtn = string.Empty;
                                PrintingUtilities.PrintingStopLight.IsRed = true;
                                return;
                            }
                        }

                        // The first dialog variable is parsed as the burden percentage. It is
                        // stored in DDManager so that a drill-down rerun can reuse it without
                        // showing the prompt again.
                        LaborBurdenRate = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                        DrillDown.DDManager.SetLaborBurdenRate(LaborBurdenRate);
                    }

                    // Both report data fields are pointed at actrec.recnum before the job where
                    // fragment is requested below.
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = "actrec.recnum";
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = "actrec.recnum";

                    // Rpt_Whr_Rpt writes a where fragment for actrec.recnum into JobFsc. An empty
                    // fragment means no range was chosen, so every job with a recnum above 0 is
                    // selected, in recnum order.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(cn, "actrec.recnum", ref JobFsc);
                    if (JobFsc == "")
                    {
                        Sql_Sel = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                    }
                    else
                    {
                        // The filtered query keeps the same recnum order, and the job loop below
                        // relies on that order for page sequence.
                        Sql_Sel = "Select recnum,jobnme from actrec Where " + JobFsc + " order by actrec.recnum";
                    }
                }
                else
                {

                    // In a drill-down rerun the dialog flags saved earlier are restored into
                    // GlobalValues. The rest of the method then reads them exactly as it would on
                    // a first run.
                    GlobalValues.RptCk1 = DrillDown.DDManager.GetReportCheckBox1();
                    GlobalValues.RptCk2 = DrillDown.DDManager.GetReportCheckBox2();
                    GlobalValues.RptCk3 = DrillDown.DDManager.GetReportCheckBox3();
                    GlobalValues.RptOpt = DrillDown.DDManager.GetReportOptionButton();

                    LaborBurdenRate = DrillDown.DDManager.GetLaborBurdenRate();

                    // The rerun filters jobs with the where clause kept in GlobalValues.RepWhr,
                    // and this query adds no order by clause.
                    Sql_Sel = "Select recnum,jobnme from actrec Where " + GlobalValues.RepWhr;
                }


                // RptCk1 only changes the flag passed to the change readers; the heading text for
                // it is added later, inside the job loop.
                if (GlobalValues.RptCk1 == 1)
                {
                    PrmHgt = -1;
                }


                // Reads every cost code number in ascending order. The resulting list is the same
                // for all jobs, and its positions index every per-cost-code amount array.
                CostString = "Select recnum From cstcde order by cstcde.recnum";

                // Cost Code Table
                string[] CstCde = new string[2];
                // Each returned item is one row, which ConvertToStringArray splits so that the
                // code number sits at index 1.
                ZalriRix.DataAccess.RowData CstRow = cn.ReadData(CostString);
                List<string> CstCdeData = CstRow.GetFieldData();
                CstCnt = 0;
                foreach (string Cost_Item in CstCdeData)
                {
                    CstCde = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Cost_Item);
                    CstCnt = CstCnt + 1;
                    // Array.Resize keeps the existing values and adds one slot per code. Reading
                    // 50 codes therefore resizes 50 times and leaves CstSrt with 51 slots.
                    Array.Resize(ref CstSrt, CstCnt + 1);
                    CstSrt[CstCnt] = ZalriRix.StringUtilities.MBString.Str_Num_Val(CstCde[1]);
                }

                //job data - ALL Records
                JobFsc = "cstcde.recnum,actrec.recnum,actrec.jobnme";
                // From here on, JobFsc no longer holds the job filter, which has already been
                // built into Sql_Sel. It now collects the comma list of table fields the report
                // reads, which is passed to Rpt_Chk_Scr below.
                JobFsc = JobFsc + ",bdglin.cstcde,bdglin.ttlbdg,bdglin.jobnum";
                JobFsc = JobFsc + ",prplin.cstcde,prplin.ttlpr,prplin.recnum";
                JobFsc = JobFsc + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
                // The phase columns are added only when the report is grouped by phase (RptCk4 =
                // 1).
                if (GlobalValues.RptCk4 == 1)
                { // Phase
                    JobFsc = JobFsc + ",bdglin.phsnum,prplin.phsnum,prmchg.phsnum";
                }
                // RptOpt 2 or 3 brings in the subcontract fields. The same test decides later
                // whether Red_Sbc runs.
                if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                    JobFsc = JobFsc + ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum";
                    if (GlobalValues.RptCk4 == 1)
                    { // Phase
                        JobFsc = JobFsc + ",subcon.phsnum";
                    }
                }
                JobFsc = JobFsc + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum";
                if (GlobalValues.RptCk4 == 1)
                { // Phase
                    JobFsc = JobFsc + ",jobcst.phsnum";
                }
                // RptOpt 1 or 3 brings in the purchase order fields. The same test decides later
                // whether Red_Pbl runs.
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // POs
                    JobFsc = JobFsc + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
                    if (GlobalValues.RptCk4 == 1)
                    { // Phase
                        JobFsc = JobFsc + ",pchord.phsnum";
                    }
                }
                // The payroll fields are listed only when uncomputed payroll is included, matching
                // the Red_Ctm call further on.
                if (GlobalValues.RptCk3 == 1)
                { // Uncom Payroll
                    JobFsc = JobFsc + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum";
                    if (GlobalValues.RptCk4 == 1)
                    { // Phase
                        JobFsc = JobFsc + ",tmcdln.phsnum,dlypyr.phsnum";
                    }
                }
                string DateField = "";
                // The date field and the standard where fields from StandardReports are appended
                // to the field list before it is checked.
                DateField = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                string StandardReportWhere = "";
                StandardReportWhere = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                JobFsc = JobFsc + DateField + StandardReportWhere;

                // A result of -1 from Rpt_Chk_Scr turns the stop light red and ends the report
                // before any job is read.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref JobFsc) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }
                // DtaStr starts as the full header text. The loop then consumes a copy, LneStr,
                // piece by piece.
                DtaStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                // Each pass takes one header entry from LneStr: the numeric piece read with a tab
                // delimiter adds to RptTop, and the rest up to the line break goes into DtaStr.
                // The loop ends once LneStr is used up, leaving RptTop as the total header height.
                while (LneStr.Length > 0)
                {
                    RptTop = (int)(RptTop + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    DtaStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref LneStr, GlobalConstants.CrtLnf);
                }
                // The first page body starts directly under the header.
                RptRow = RptTop;

                // Job Info table
                // Breaks on job
                RowData JobRow = cn.ReadData(Sql_Sel, false, out SelFlds, false, false);
                // Each item is one selected job row, and the call also returns in SelFlds the
                // names of the selected fields.
                List<string> JobInfo = JobRow.GetFieldData();
                Job_Cnt = JobInfo.Count;
                // Phs_Cnt is the number of selected fields: the comma count in SelFlds plus one.
                // Two field names with one comma give 2, so JobDta gets slots 0 to 2.
                Phs_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(SelFlds, ",") + 1;
                string[] JobDta = new string[Phs_Cnt + 1];
                // When no job matches, a message is shown and the report stops red before anything
                // is printed.
                if (Job_Cnt == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // The pay type map is read once and shared by every Red_Ctm call, so there is no
                // payroll lookup per job.
                Dictionary<int, int> systemPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cn);

                foreach (string Job_Item in JobInfo)
                {
                    JobDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Job_Item);
                    // Each job starts again from the header text and from RptTop, so its rows
                    // begin a new page body.
                    DtaStr = GlobalValues.RptHdr;
                    RptRow = RptTop;
                    // DoEvents lets the user interface process a stop request. IsRed is checked
                    // right afterwards, so a stop takes effect between jobs.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // Field 1 of the job row is the job number and field 2 is the job name,
                    // matching the "Select recnum,jobnme" queries.
                    Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(JobDta[1]);
                    // RepSel is rebuilt from scratch for every job, so the heading shows only the
                    // current job and the current options.
                    GlobalValues.RepSel = "Job# " + Job.ToString() + " " + JobDta[2];

                    GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
                    // In this report, RptOpt 1 means purchase orders only, 2 means subcontracts
                    // and 3 means both.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            GlobalValues.RepSel = GlobalValues.RepSel + " Purchase Orders";
                            POonly = -1;
                            break;
                        case 2:
                            GlobalValues.RepSel = GlobalValues.RepSel + " Subcontracts";
                            break;
                        case 3:
                            GlobalValues.RepSel = GlobalValues.RepSel + " POs and Subcontracts";
                            break;
                    }
                    if (GlobalValues.RptCk1 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Open Changes";
                    }
                    if (GlobalValues.RptCk2 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
                    }
                    if (GlobalValues.RptCk3 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Uncomputed Payroll";
                    }
                    if (GlobalValues.RptCk4 == 1)
                    { // sort by Phase instead of cost code
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Sort By Phase";
                    }

                    // Passes the finished heading to Rpt_Sze_Txt with a width of 60 and the comma
                    // as the break character.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");

                    // Phase mode repeats the whole gather-and-print sequence for each phase of the
                    // job, ending a report section per phase.
                    if (GlobalValues.RptCk4 == 1)
                    { // sort by Phase instead of cost code
                        PhsFlt = "jobphs.phsnum,jobphs.phsnme";
                        // Phases come back in phase number order. The job number goes straight
                        // into the query text.
                        PhsSel = "Select " + PhsFlt + " from jobphs where recnum = " + Job.ToString() + " order by phsnum";
                        string[] PhaseDta = new string[3];
                        RowData PhsRow = cn.ReadData(PhsSel);
                        List<string> PhsInfo = PhsRow.GetFieldData();

                        // When a job has no phases, this branch prints nothing at all for that
                        // job, not even a total line.
                        if (PhsInfo.Count > 0)
                        {
                            foreach (string Phs_Item in PhsInfo)
                            {
                                PhaseDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Phs_Item);

                                // Fresh arrays with CstCnt + 1 slots are made for each phase, so
                                // amounts from the previous phase are never added in.
                                decimal[] OpnChg1 = new decimal[CstCnt + 1];
                                decimal[] PayCst = new decimal[CstCnt + 1];
                                decimal[] CostPhs = new decimal[CstCnt + 1];
                                CmtCon = new decimal[CstCnt + 1];
                                CmtPos = new decimal[CstCnt + 1];
                                CstTtl = new decimal[CstCnt + 1];
                                BdgTtl = new decimal[CstCnt + 1];

                                // Phs is the phase number taken from field 1 of the phase row. The
                                // readers below receive it together with -1 to limit their rows to
                                // this phase.
                                Phs = ZalriRix.StringUtilities.MBString.Str_Num_Val(PhaseDta[1]);
                                // Budget changes
                                ZalriRix.Reporting.ProjectManagementReports.Red_Bgr(cn, Job, CstSrt, BdgTtl, -1, Phs);
                                // Job data
                                ZalriRix.Reporting.ProjectManagementReports.Red_Prp(cn, Job, CstSrt, CostPhs, -1, Phs);
                                // Change Data
                                ZalriRix.Reporting.ProjectManagementReports.Red_Chg(cn, Job, PrmHgt, CstSrt, OpnChg1, CmtCon, POonly, -1, Phs);
                                // CmtCon is handed in turn to Red_Chg, Red_Sbc (when subcontracts
                                // are included) and Red_Jst. The printed committed column shows
                                // whatever CmtCon holds after all of them have run.
                                if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                                { // Subcontracts
                                    // Subcontract Change Data
                                    ZalriRix.Reporting.ProjectManagementReports.Red_Sbc(cn, Job, CstSrt, CmtCon, -1, Phs);
                                }
                                // Job Cost Data
                                ZalriRix.Reporting.ProjectManagementReports.Red_Jst(cn, Job, CstSrt, CstTtl, CmtCon, Developer, POonly, -1, Phs);
                                // Purchase orders go into the separate CmtPos array, together with
                                // the RptCk2 sales tax flag.
                                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                                { // POs
                                    ZalriRix.Reporting.ProjectManagementReports.Red_Pbl(cn, Job, CstSrt, CmtPos, Developer, GlobalValues.RptCk2, -1, Phs);
                                }
                                // Uncomputed payroll goes into PayCst, using the burden rate and
                                // the pay type map read earlier.
                                if (GlobalValues.RptCk3 == 1)
                                { // Uncom Payroll
                                    ZalriRix.Reporting.ProjectManagementReports.Red_Ctm(cn, Job, LaborBurdenRate, CstSrt, PayCst, -1, Phs, systemPayTypes);
                                }
                                // The phase header text is the phase number, three spaces and the
                                // phase name. Phase 4, for example, prints as "4   " followed by
                                // its name.
                                LneDta[1] = Phs.ToString().Trim() + "   " + PhaseDta[2];
                                // The phase header is written with the PhaseHeader row type.
                                // DtaStr and RptRow come back advanced.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "jobphs*phsnum", RptLns[1], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.PhaseHeader);
                                // GetBottomDetailRows receives the line just written plus DtaStr
                                // and moves rowNumber forward. Its result links the header to
                                // drill-down.
                                detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                                // Makes the phase header cell a drill-down target keyed on
                                // jobphs.recnum, with the job number passed as extra data.
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "jobphs.recnum", "jobphs*phsnum", string.Empty, Job.ToString(), false);

                                // These running totals start at zero for each phase. They are
                                // built from the printed values, not from the raw amounts.
                                decimal budTotal = 0m, cmtTotal = 0m, bid = 0m;
                                // swPrt records whether any cost code row in this phase has
                                // returned formula GUIDs yet.
                                bool swPrt = false;

                                // These hold the GUIDs of the first and last printed budget, cost
                                // and committed cells. The total row uses them to sum that range.
                                string fncHldBud1 = string.Empty;
                                string fncHldBud2 = string.Empty;
                                string fncHldCmt1 = string.Empty;
                                string fncHldCmt2 = string.Empty;
                                string fncHldTtl1 = string.Empty;
                                string fncHldTtl2 = string.Empty;

                                // Slot 0 is skipped; the loop covers only real cost codes, from 1
                                // to CstCnt.
                                for (int Cst_Cnt = 1; Cst_Cnt <= CstCnt; Cst_Cnt++)
                                {
                                    // A cost code is printed only if at least one of its six
                                    // amounts is non-zero. Codes with no activity leave no row.
                                    if (System.Math.Abs(BdgTtl[Cst_Cnt]) > 0
                                        || System.Math.Abs(OpnChg1[Cst_Cnt]) > 0
                                        || System.Math.Abs(CstTtl[Cst_Cnt]) > 0
                                        || System.Math.Abs(CmtCon[Cst_Cnt]) > 0
                                        || System.Math.Abs(CmtPos[Cst_Cnt]) > 0
                                        || System.Math.Abs(PayCst[Cst_Cnt]) > 0)
                                    {
                                        // The code prints with at least one integer digit and
                                        // exactly three decimals. Code 10.5, for example, prints
                                        // as "10.500".
                                        CstLne = CstSrt[Cst_Cnt].ToString("##############0.000");
                                        // The cost code name is looked up in cstcde by recnum,
                                        // once per printed row.
                                        LneDta[1] = CstLne + " - " + MiddleMan.GetField(cn, "cstcde", "cdenme", CstSrt[Cst_Cnt].ToString(), "recnum");
                                        // The budget column is the budget plus open changes,
                                        // formatted through Str_Fmt_Num with 0 as its second
                                        // argument.
                                        LneDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(BdgTtl[Cst_Cnt] + OpnChg1[Cst_Cnt], 0);
                                        // The total adds the value parsed back from the formatted
                                        // text. The phase total therefore sums exactly what was
                                        // printed on each row.
                                        budTotal = budTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[2]);
                                        // Column 3 is the cost to date from CstTtl, and cmtTotal
                                        // accumulates it.
                                        LneDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt], 0);
                                        cmtTotal = cmtTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[3]);
                                        // The committed column adds contract commitments, PO
                                        // commitments and uncomputed payroll. bid accumulates its
                                        // parsed value.
                                        LneDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt] + PayCst[Cst_Cnt], 0);
                                        bid = bid + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]);
                                        // Remaining = budget − cost − committed, all taken from
                                        // the printed text. For example, 10,000 − 6,000 − 2,500
                                        // gives 1,500.
                                        LneDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[3]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]));
                                        // Formula text for the remaining cell: the target field,
                                        // CHR164, then the expression with each field name wrapped
                                        // in CHR167. The cell therefore computes budchg − todate −
                                        // comcst itself.
                                        string Str2Use = "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
                                        // Writes the row with five data fields. Four of them are
                                        // named as formula-capable fields, and the remaining cell
                                        // is given the formula built above.
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*cstcde,sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", RptLns[2], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", Str2Use);

                                        // Fetches the four GUIDs recorded for the row just
                                        // written. The first three are taken below in the order
                                        // budchg, todate, comcst, matching the formula field list.
                                        string myRef = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(4);
                                        if (myRef.Length > 0)
                                        {
                                            // On the first row that returns GUIDs, the start and
                                            // end of each range are set to the same cell.
                                            if (!swPrt)
                                            {
                                                swPrt = true;
                                                fncHldBud1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                                fncHldBud2 = fncHldBud1;
                                                fncHldCmt1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                                fncHldCmt2 = fncHldCmt1;
                                                fncHldTtl1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                                fncHldTtl2 = fncHldTtl1;
                                            }
                                            else
                                            {
                                                // Later rows move only the end of each range, so the
                                                // total formula spans from the first printed row to
                                                // the last.
                                                fncHldBud2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                                fncHldCmt2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                                fncHldTtl2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                            }
                                        }

                                        // The drill-down detail is gathered again for the cost
                                        // code row just written.
                                        detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                                        // Makes the cost code cell a drill-down target keyed on
                                        // cstcde.recnum.
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);

                                        // Filter for drilling from the budget cell. It is limited
                                        // to this job, cost code and phase, and the job number and
                                        // code go straight into the text.
                                        selCriteria = "bdglin.recnum = " + Job.ToString() + " And " + "bdglin.cstcde = " + CstSrt[Cst_Cnt].ToString() + " And " + "bdglin.phsnum = " + Phs.ToString();

                                        // Links the budget cell to report file 70000001.RPF, using
                                        // the filter above.
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                                        "sbcgln*budchg",
                                                                        "70000001.RPF", selCriteria, true);

                                        // Filter for drilling from the cost-to-date cell: job cost
                                        // rows with status 1 for this job, cost code and phase.
                                        selCriteria = "jobcst.jobnum = " + Job.ToString() + " And " +
                                                      "jobcst.cstcde = " + CstSrt[Cst_Cnt].ToString() + " And " +
                                                      "jobcst.status = 1 And " +
                                                      "jobcst.phsnum = " + Phs.ToString();

                                        // Links the cost-to-date cell to report file 06010221.RPF.
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                                        "sbcgln*todate",
                                                                        "06010221.RPF", selCriteria, true);

                                        // Filter for drilling from the committed cell: purchase
                                        // order lines for this job, cost code and phase.
                                        selCriteria = "pchord.jobnum = " + Job.ToString() + " And " +
                                                      "pcorln.cstcde = " + CstSrt[Cst_Cnt].ToString() + " And " +
                                                      "pchord.phsnum = " + Phs.ToString();

                                        // Links the committed cell to report file 70000002.RPF.
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                                        "sbcgln*comcst",
                                                                        "70000002.RPF", selCriteria, true);
                                    }
                                }
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "3,4", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[3], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                                // The phase total reuses LneDta slots 1 to 4: budget, cost,
                                // committed and remaining.
                                LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(budTotal);
                                LneDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(cmtTotal);
                                LneDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bid);
                                // The total's remaining amount is recomputed from the three
                                // printed totals, the same way each row's remaining amount is.
                                LneDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[1]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[3]));

                                // Str2Use2 stays empty when no row returned GUIDs, and the total
                                // line then carries only the values computed here.
                                string Str2Use2 = string.Empty;
                                if (fncHldBud1.Length > 0)
                                {
                                    // Each total cell becomes SUM over the range from the first to
                                    // the last matching cell. With rows in positions A, B and C,
                                    // for example, the budget total reads SUM of A to C.
                                    Str2Use2 = "sbcgln*budchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fncHldBud1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + fncHldBud2 + GlobalValues.CHR167 + ")";
                                    Str2Use2 = Str2Use2 + GlobalValues.CHR177 + "sbcgln*todate" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fncHldCmt1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + fncHldCmt2 + GlobalValues.CHR167 + ")";
                                    Str2Use2 = Str2Use2 + GlobalValues.CHR177 + "sbcgln*comcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fncHldTtl1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + fncHldTtl2 + GlobalValues.CHR167 + ")";
                                    // The total's remaining cell again uses the budchg − todate −
                                    // comcst form, applied to this line's own cells.
                                    Str2Use2 = Str2Use2 + GlobalValues.CHR177 + "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
                                }

                                // Writes the total with the JobTotal row type, which is used here
                                // even in phase mode.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", RptLns[4], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", Str2Use2, ZalriRix.ReportManager.PageObject.eRowType.JobTotal);
                                // Each phase closes its own report section. DtaStr and RptRow are
                                // then reset so the next phase starts from the header.
                                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
                                DtaStr = GlobalValues.RptHdr;
                                RptRow = RptTop;

                            }
                        }
                    }
                    else
                    {
                        // Without phase grouping, the four shared arrays are reallocated for this
                        // job before being handed to NoPhase.
                        CmtCon = new decimal[CstCnt + 1];
                        CmtPos = new decimal[CstCnt + 1];
                        CstTtl = new decimal[CstCnt + 1];
                        BdgTtl = new decimal[CstCnt + 1];
                        // NoPhase receives the cost code list, the arrays, the row and page state
                        // by ref, and the job row. It prints the whole job and ends its section.
                        NoPhase(CstCnt, Job, CstSrt, BdgTtl, CmtCon, Developer, CmtPos, LaborBurdenRate, LneDta, RptLns, ref DtaStr, ref RptRow, PrmHgt, SelFlds, JobDta, CstTtl, ref detailRows, ref rowNumber, POonly, systemPayTypes);
                    }
                    // JobDta is replaced by an empty array of the same length, so no field from
                    // this job is left over for the next one.
                    JobDta = new string[JobDta.GetUpperBound(0) + 1];
                } // End Of Job Loop
            }
        }

        /// <summary>
        /// Prints one job without phase grouping. Parameter mapping from the caller: NumCde is the
        /// cost code count, CstCde the code list, St the row buffer, DtlTxt and TxtHgt the page
        /// text and row, OpnChg the RptCk1 flag, and FldStr and FldDta the job's field names and
        /// values.
        /// </summary>
        private static void NoPhase(System.Int32 NumCde
                          , System.Decimal Job
                          , System.Decimal[] CstCde
                          , System.Decimal[] BdgTtl
                          , System.Decimal[] CmtCon
                          , System.Int32 Developer
                          , System.Decimal[] CmtPos
                          , System.Decimal Rte
                          , System.String[] St
                          , System.String[] RptLns
                          , ref System.String DtlTxt
                          , ref System.Int32 TxtHgt
                          , System.Int32 OpnChg
                          , System.String FldStr
                          , System.String[] FldDta
                          , System.Decimal[] CstTtl,
                          ref string detailRows,
                          ref int rowNumber,
                          System.Int32 POonly,
                          Dictionary<int, int> systemPayTypes)
        {

            // Opens a connection of its own for the reads and writes of this one job.
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The arrays that only this method needs are created here with one slot per code
                // plus slot 0. The caller's arrays arrive already reset.
                decimal[] OpnChg1 = new decimal[NumCde + 1];
                decimal[] PayCst = new decimal[NumCde + 1];
                decimal[] CostPhs = new decimal[NumCde + 1];
                string CstLnd = string.Empty;
                string selCriteria = string.Empty;

                //Budget changes
                ZalriRix.Reporting.ProjectManagementReports.Red_Bgr(cn, Job, CstCde, BdgTtl);

                //Job Data
                ZalriRix.Reporting.ProjectManagementReports.Red_Prp(cn, Job, CstCde, CostPhs);

                //Change Data
                ZalriRix.Reporting.ProjectManagementReports.Red_Chg(cn, Job, OpnChg, CstCde, OpnChg1, CmtCon, POonly);
                // Subcontract rows feed CmtCon only when RptOpt is 2 or 3, the same test the phase
                // path uses.
                if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                  // Subcontract Change Data
                    ZalriRix.Reporting.ProjectManagementReports.Red_Sbc(cn, Job, CstCde, CmtCon);
                }

                //Job Cost Data
                ZalriRix.Reporting.ProjectManagementReports.Red_Jst(cn, Job, CstCde, CstTtl, CmtCon, Developer, POonly);
                // Purchase order rows feed CmtPos only when RptOpt is 1 or 3.
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // POs
                    ZalriRix.Reporting.ProjectManagementReports.Red_Pbl(cn, Job, CstCde, CmtPos, Developer, GlobalValues.RptCk2);
                }
                // Uncomputed payroll is read only when RptCk3 is 1. Otherwise PayCst stays all
                // zero and adds nothing to the committed column.
                if (GlobalValues.RptCk3 == 1)
                { // Uncom Payroll
                    ZalriRix.Reporting.ProjectManagementReports.Red_Ctm(cn, Job, Rte, CstCde, PayCst, systemPayTypes);
                }

                // The job totals start at zero and, as in the phase path, are summed from the
                // printed row values.
                decimal budTotal = 0m, cmtTotal = 0m, bid = 0m;
                // swPrt and the fncHld strings track the first and last formula cells, so the
                // total row can use SUM ranges.
                bool swPrt = false;

                string fncHldBud1 = string.Empty;
                string fncHldBud2 = string.Empty;
                string fncHldCmt1 = string.Empty;
                string fncHldCmt2 = string.Empty;
                string fncHldTtl1 = string.Empty;
                string fncHldTtl2 = string.Empty;

                // Loops over the real cost codes only, from 1 to NumCde.
                for (int Cst_Cnt = 1; Cst_Cnt <= NumCde; Cst_Cnt++)
                {
                    // A cost code with all six amounts at zero is not printed.
                    if (System.Math.Abs(BdgTtl[Cst_Cnt]) > 0
                        || System.Math.Abs(OpnChg1[Cst_Cnt]) > 0
                        || System.Math.Abs(CstTtl[Cst_Cnt]) > 0
                        || System.Math.Abs(CmtCon[Cst_Cnt]) > 0
                        || System.Math.Abs(CmtPos[Cst_Cnt]) > 0
                        || System.Math.Abs(PayCst[Cst_Cnt]) > 0)
                    {
                        // Formats the code with three decimals, for example 7 as "7.000", and
                        // joins the name looked up in cstcde.
                        CstLnd = CstCde[Cst_Cnt].ToString("##############0.000");
                        St[1] = CstLnd + " - " + MiddleMan.GetField(cn, "cstcde", "cdenme", CstCde[Cst_Cnt].ToString(), "recnum");
                        // The budget column is budget plus open changes. budTotal adds the value
                        // parsed from the printed text.
                        St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(BdgTtl[Cst_Cnt] + OpnChg1[Cst_Cnt], 0);
                        budTotal = budTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[2]);
                        // The cost to date goes into column 3 and cmtTotal adds it.
                        St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt], 0);
                        cmtTotal = cmtTotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[3]);
                        // Committed = contract + PO + uncomputed payroll. bid adds the printed
                        // value.
                        St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt] + PayCst[Cst_Cnt], 0);
                        bid = (bid + (ZalriRix.StringUtilities.MBString.Str_Num_Val(St[4])));
                        // Remaining = printed budget − printed cost − printed committed. For
                        // example, 8,000 − 3,000 − 4,000 gives 1,000.
                        St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(St[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(St[3]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(St[4]));

                        // Formula text that lets the remaining cell compute budchg − todate −
                        // comcst from its neighbouring cells.
                        string Str2Use2 = "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*cstcde,sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", Str2Use2);

                        // The four GUIDs of the row just written are taken in order: budget, cost,
                        // committed, with the fourth left unused.
                        string myRef = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(4);
                        if (myRef.Length > 0)
                        {
                            // The first row fixes both ends of each range, and later rows only
                            // move the end.
                            if (!swPrt)
                            {
                                swPrt = true;
                                fncHldBud1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                fncHldBud2 = fncHldBud1;
                                fncHldCmt1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                fncHldCmt2 = fncHldCmt1;
                                fncHldTtl1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                fncHldTtl2 = fncHldTtl1;
                            }
                            else
                            {
                                fncHldBud2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                fncHldCmt2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                                fncHldTtl2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref myRef, ",");
                            }
                        }

                        // The detail rows for the line just written feed the drill-down links
                        // below.
                        detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, DtlTxt, ref rowNumber);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum",
                                                        "sbcgln*cstcde", "", "", true);

                        // This budget drill filter has no phase condition, because this path
                        // covers all phases of the job together.
                        selCriteria = "bdglin.recnum = " + Job.ToString() + " And " +
                                      "bdglin.cstcde = " + CstCde[Cst_Cnt].ToString();

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                        "sbcgln*budchg",
                                                        "70000001.RPF", selCriteria, true);

                        // The cost drill is limited to job cost rows with status 1 for this job
                        // and cost code.
                        selCriteria = "jobcst.jobnum = " + Job.ToString() + " And " +
                                      "jobcst.cstcde = " + CstCde[Cst_Cnt].ToString() + " And " +
                                      "jobcst.status = 1";

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                        "sbcgln*todate",
                                                        "06010221.RPF", selCriteria, true);

                        // The committed drill covers purchase order lines for this job and cost
                        // code.
                        selCriteria = "pchord.jobnum = " + Job.ToString() + " And pcorln.cstcde = " + CstCde[Cst_Cnt].ToString();

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                        "sbcgln*comcst",
                                                        "70000002.RPF", selCriteria, true);
                    }
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "3,4", RptLns, GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, FldStr, RptLns[3], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                // Reuses the row buffer for the job total: budget, cost, committed, then remaining
                // recomputed from those printed values.
                St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(budTotal);
                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(cmtTotal);
                St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bid);
                St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(St[1]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(St[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(St[3]));

                string Str2Use = string.Empty;
                // When no row returned GUIDs, the formula stays empty and the total line carries
                // only its computed values.
                if (fncHldBud1.Length > 0)
                {
                    // Each total cell sums from the first to the last row cell of its column.
                    Str2Use = "sbcgln*budchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fncHldBud1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + fncHldBud2 + GlobalValues.CHR167 + ")";
                    Str2Use = Str2Use + GlobalValues.CHR177 + "sbcgln*todate" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fncHldCmt1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + fncHldCmt2 + GlobalValues.CHR167 + ")";
                    Str2Use = Str2Use + GlobalValues.CHR177 + "sbcgln*comcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + fncHldTtl1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + fncHldTtl2 + GlobalValues.CHR167 + ")";
                    Str2Use = Str2Use + GlobalValues.CHR177 + "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
                }

                // Writes the total with the JobTotal row type and closes this job's section.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*rembdg", Str2Use, ZalriRix.ReportManager.PageObject.eRowType.JobTotal);
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtlTxt);
            }
        }

        /// <summary>
        /// Per job, prints one row per cost code with original amount, change amount, revised
        /// amount, cost to date, committed, projected or estimate, total and variance, followed by
        /// job totals. The burden prompt and uncomputed payroll are always used. RptCk3 switches
        /// the header wording and the line layout.
        /// </summary>
        public static void Rpt06011299(string[] RptLns)
        {
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string JobFsc = String.Empty;
                string Sql_Sel = String.Empty;
                string SelFlds = String.Empty;
                int Job_Cnt = 0;
                decimal Job = 0;
                int Developer = 0;
                int POonly = 0;

                string DateField = "";
                string StandardReportWhere = "";

                int Phs_Cnt = 0;
                int RptRow = 0;
                int RptTop = 0;

                string DtaStr = String.Empty;
                string LneStr = String.Empty;
                int PrmHgt = 0;
                int CstCnt = 0;

                string CstLne = String.Empty;
                string CostString = String.Empty;
                string[] LneDta = new string[11];
                decimal[] CstTot = null;
                string LabelCaption = String.Empty;

                // The header text is saved because the RptCk3 branch rewrites GlobalValues.RptHdr.
                // It is put back once all jobs are printed.
                LabelCaption = GlobalValues.RptHdr;
                // RptCk1 sets the open-change flag passed to Red_Chg and Red_Prm_Chg.
                if (GlobalValues.RptCk1 == 1)
                {
                    PrmHgt = -1;
                }

                // This report always asks for the labor burden, whatever the options are. A
                // refresh skips the dialog and reuses the stored variables.
                string LabCayLuc = "Labor";
                if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    LabCayLuc = "Labour";
                }
                if (!PrintingUtilities.PrintingStopLight.IsRefresh)
                {
                    GlobalConstants.DlgTxt = "sbcgln^labbur\t" + LabCayLuc + " Burden %\t{labbur[N]}\t";
                    MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportVariables.DefInstance, 1);
                    // On cancel the report stops red before the header is touched, so nothing
                    // needs restoring.
                    if (GlobalConstants.DlgRtn == "cancel")
                    {
                        GlobalConstants.DlgRtn = string.Empty;
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // The burden percentage is read straight from the first dialog variable and is not
                // stored in DDManager.
                decimal LaborBurdenRate = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                // CstTot collects the cost code numbers themselves, in ascending order, starting
                // at slot 1.
                CostString = "Select recnum From cstcde order by cstcde.recnum";

                // Cost Code Table
                string[] CstCde = new string[2];
                ZalriRix.DataAccess.RowData CstRow = cn.ReadData(CostString);
                List<string> CstCdeData = CstRow.GetFieldData();
                CstCnt = 0;
                foreach (string Cost_Item in CstCdeData)
                {
                    CstCde = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Cost_Item);
                    CstCnt = CstCnt + 1;
                    // One extra slot per code keeps slot 0 free. The amount arrays built from
                    // CstCnt use that slot for job-wide values.
                    Array.Resize(ref CstTot, CstCnt + 1);
                    CstTot[CstCnt] = ZalriRix.StringUtilities.MBString.Str_Num_Val(CstCde[1]);
                }

                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";

                // An empty fragment selects every job with a recnum above 0.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(cn, "actrec.recnum", ref JobFsc);
                if (JobFsc == "")
                {
                    Sql_Sel = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                }
                else
                {
                    Sql_Sel = "Select recnum,jobnme from actrec Where " + JobFsc + " order by actrec.recnum";
                }

                //job data - ALL Records
                JobFsc = "cstcde.recnum,actrec.recnum,actrec.jobnme";
                // The field list always includes the project manager change fields, pmcgln. They
                // feed the change column filled by Red_Prm_Chg.
                JobFsc = JobFsc + ",prplin.cstcde,prplin.ttlpr,prplin.recnum";
                JobFsc = JobFsc + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum,pmcgln.aprprc,pmcgln.reqprc,pmcgln.cstcde";

                // Subcontract fields are listed only for RptOpt 2 or 3.
                if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                    JobFsc = JobFsc + ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum";
                }
                JobFsc = JobFsc + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum";
                // Purchase order fields are listed only for RptOpt 1 or 3.
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // POs
                    JobFsc = JobFsc + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.taxabl";
                }
                // Uncomputed Payroll
                JobFsc = JobFsc + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum";


                // The standard date and where fields are appended before the list is checked.
                DateField = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                StandardReportWhere = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                JobFsc = JobFsc + DateField + StandardReportWhere;

                // A -1 from the check stops the report red before the header is changed.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref JobFsc) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Adds up the header heights, as in the other reports, before any header wording
                // is changed below.
                DtaStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                while (LneStr.Length > 0)
                {
                    RptTop = (int)(RptTop + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    DtaStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref LneStr, GlobalConstants.CrtLnf);
                }
                RptRow = RptTop;

                // With uncomputed payroll selected, the column headings are rewritten in place.
                // Order matters: "At Completion" is replaced before "Complete", otherwise it would
                // become "At Sub-Totalion".
                if (GlobalValues.RptCk3 == 1)
                { // Uncom Payroll
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Estimated", "Projected");
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Variance", "");
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Estimate To", "");
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("At Completion", "Costs");
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Complete", "Sub-Total");
                    // "#6" is turned into "(4+5)" before "#7 = (4+5+6)" is turned into "#6". Done
                    // in the other order, the new "#6" would also become "(4+5)".
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("#6", "(4+5)");
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("#7 = (4+5+6)", "#6");
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("#8 = (3-7)", "");
                }

                // Job Info table
                // Breaks on job
                RowData JobRow = cn.ReadData(Sql_Sel, false, out SelFlds, false, false);
                // Each item is one job row, and SelFlds receives the names of the selected fields.
                List<string> JobInfo = JobRow.GetFieldData();
                Job_Cnt = JobInfo.Count;
                Phs_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(SelFlds, ",") + 1;
                string[] JobDta = new string[Phs_Cnt + 1];
                // With no jobs, the message is shown and the else branch is skipped. Execution
                // then reaches the header restore after it.
                if (Job_Cnt == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                }
                else
                {

                    // Read once and shared by every Red_Ctm call in the job loop.
                    Dictionary<int, int> systemPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cn);

                    foreach (string Job_Item in JobInfo)
                    {
                        JobDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Job_Item);
                        // Each job starts its page body again from the possibly rewritten header.
                        DtaStr = GlobalValues.RptHdr;
                        RptRow = RptTop;
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            // break rather than return, so the restore of GlobalValues.RptHdr
                            // after the loop still runs when the user stops the report.
                            break;
                        }
                        // The job number comes from field 1 and the name from field 2.
                        Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(JobDta[1]);
                        GlobalValues.RepSel = "Job# " + Job.ToString() + " " + JobDta[2];

                        GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
                        // RptOpt 1 means purchase orders only and sets POonly to -1, 2 means
                        // subcontracts, and 3 means both.
                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                GlobalValues.RepSel = GlobalValues.RepSel + " Purchase Orders";
                                POonly = -1;
                                break;
                            case 2:
                                GlobalValues.RepSel = GlobalValues.RepSel + " Subcontracts";
                                break;
                            case 3:
                                GlobalValues.RepSel = System.Convert.ToString(GlobalValues.RepSel + " POs and Subcontracts");
                                break;
                        }
                        if (GlobalValues.RptCk1 == 1)
                        {
                            GlobalValues.RepSel = GlobalValues.RepSel + ", Open Changes";
                        }
                        if (GlobalValues.RptCk2 == 1)
                        {
                            GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
                        }

                        // "Uncomputed Payroll" is always added to the heading, because this report
                        // always reads it.
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Uncomputed Payroll";

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");

                        // Eight arrays per job, each with slot 0 plus one slot per cost code. Slot
                        // 0 is printed as the job total below.
                        decimal[] OpnChg = new decimal[CstCnt + 1];
                        decimal[] CstDte = new decimal[CstCnt + 1];
                        decimal[] CmtCon = new decimal[CstCnt + 1];
                        decimal[] CmtPos = new decimal[CstCnt + 1];
                        decimal[] UnPrCt = new decimal[CstCnt + 1];
                        decimal[] CstTtl = new decimal[CstCnt + 1];
                        decimal[] EstCmp = new decimal[CstCnt + 1];
                        decimal[] PrmCst = new decimal[CstCnt + 1];

                        //Job Data
                        ZalriRix.Reporting.ProjectManagementReports.Red_Prp(cn, Job, CstTot, CstTtl);

                        //Change Data
                        ZalriRix.Reporting.ProjectManagementReports.Red_Chg(cn, Job, PrmHgt, CstTot, OpnChg, CmtCon, POonly);

                        //Project Manager Change Data
                        ZalriRix.Reporting.ProjectManagementReports.Red_Prm_Chg(cn, Job, PrmHgt, CstTot, PrmCst);

                        // Subcontract amounts go into CmtCon only for RptOpt 2 or 3.
                        if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                        { // Subcontracts
                            // Subcontract Change Data
                            ZalriRix.Reporting.ProjectManagementReports.Red_Sbc(cn, Job, CstTot, CmtCon);
                        }

                        //Job Cost Data
                        ZalriRix.Reporting.ProjectManagementReports.Red_Jst(cn, Job, CstTot, CstDte, CmtCon, Developer, POonly);
                        // Purchase order amounts go into CmtPos only for RptOpt 1 or 3.
                        if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                        { // POs
                            ZalriRix.Reporting.ProjectManagementReports.Red_Pbl(cn, Job, CstTot, CmtPos, Developer, GlobalValues.RptCk2);
                        }

                        // Uncomputed Payroll
                        ZalriRix.Reporting.ProjectManagementReports.Red_Ctm(cn, Job, LaborBurdenRate, CstTot, UnPrCt, systemPayTypes);


                        // Red_Cst_Cmp fills EstCmp. The estimate column prints it only when RptCk3
                        // is 0.
                        ZalriRix.Reporting.ProjectManagementReports.Red_Cst_Cmp(cn, Job, CstTot, EstCmp);

                        // Loops over the real cost codes, 1 to CstCnt. Slot 0 is left for the
                        // totals.
                        for (int Cst_Cnt = 1; Cst_Cnt <= CstCnt; Cst_Cnt++)
                        {
                            // A cost code is printed only if at least one of its seven amounts is
                            // non-zero.
                            if (System.Math.Abs(CstTtl[Cst_Cnt]) > 0
                                || System.Math.Abs(PrmCst[Cst_Cnt]) > 0
                                || System.Math.Abs(CstDte[Cst_Cnt]) > 0
                                || System.Math.Abs(CmtCon[Cst_Cnt]) > 0
                                || System.Math.Abs(CmtPos[Cst_Cnt]) > 0
                                || System.Math.Abs(UnPrCt[Cst_Cnt]) > 0
                                || System.Math.Abs(EstCmp[Cst_Cnt]) > 0)
                            {
                                // The code prints with three decimals and is joined to the cost
                                // code name from cstcde.
                                CstLne = CstTot[Cst_Cnt].ToString("##############0.000");
                                LneDta[1] = CstLne + " - " + MiddleMan.GetField(cn, "cstcde", "cdenme", CstTot[Cst_Cnt].ToString(), "recnum");
                                // Column 2 is the amount filled by Red_Prp and column 3 the
                                // project manager change amount.
                                LneDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt], 0);
                                LneDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(PrmCst[Cst_Cnt], 0);
                                // Revised = CstTtl + PrmCst. For example, 100,000 + 5,000 gives
                                // 105,000.
                                LneDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt] + PrmCst[Cst_Cnt], 0);
                                LneDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstDte[Cst_Cnt], 0);
                                // Committed = contract + PO + uncomputed payroll.
                                LneDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt] + UnPrCt[Cst_Cnt], 0);

                                // With uncomputed payroll, column 7 becomes a subtotal of cost to
                                // date plus everything committed. Otherwise it is the estimate
                                // from EstCmp.
                                if (GlobalValues.RptCk3 == 1)
                                { // Uncom Payroll
                                    LneDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstDte[Cst_Cnt] + CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt] + UnPrCt[Cst_Cnt], 0);
                                }
                                else
                                {
                                    LneDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(EstCmp[Cst_Cnt], 0);
                                }

                                // Column 8 adds the cost to date to the printed columns 6 and 7.
                                // With 40,000 cost, 20,000 committed and 35,000 estimate, for
                                // example, it shows 95,000.
                                LneDta[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstDte[Cst_Cnt] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[6]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[7]), 0);
                                // Variance = revised − column 8. With the figures above and a
                                // revised amount of 105,000, it shows 10,000.
                                LneDta[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[8]), 0);

                                //  Report for w/ uncomputed payroll
                                if (GlobalValues.RptCk3 == 1)
                                {
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*cstcde,sbcgln*orgcnt,sbcgln*prmchg,sbcgln*revcnt,sbcgln*todate,sbcgln*comcst,sbcgln*subttl", RptLns[6], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*cstcde,sbcgln*orgcnt,sbcgln*prmchg,sbcgln*revcnt,sbcgln*todate,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RptLns[1], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "2,3", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[2], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        // The job totals are read from slot 0 of each amount array, not summed
                        // from the printed rows. LneDta shifts left by one because there is no
                        // code column.
                        LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[0], 0);
                        LneDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(PrmCst[0], 0);
                        LneDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[0] + PrmCst[0], 0);
                        LneDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstDte[0], 0);
                        LneDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtCon[0] + CmtPos[0] + UnPrCt[0], 0);

                        if (GlobalValues.RptCk3 == 1)
                        { // Uncom Payroll
                            // As in the rows, the uncomputed payroll layout puts cost plus
                            // committed in the estimate slot.
                            LneDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstDte[0] + CmtCon[0] + CmtPos[0] + UnPrCt[0], 0);
                        }
                        else
                        {
                            LneDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(EstCmp[0], 0);
                        }

                        // The total's column 7 is cost + printed committed + printed estimate.
                        // Column 8 is then revised − column 7.
                        LneDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstDte[0] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[5]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[6]), 0);
                        LneDta[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[3]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[7]), 0);

                        if (GlobalValues.RptCk3 == 1)
                        { // Uncom Payroll
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*orgcnt,sbcgln*prmchg,sbcgln*revcnt,sbcgln*todate,sbcgln*comcst,sbcgln*subttl", RptLns[8], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*orgcnt,sbcgln*prmchg,sbcgln*revcnt,sbcgln*todate,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RptLns[3], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        }
                        // The footnote is printed only when the job's uncomputed payroll total in
                        // slot 0 is above zero.
                        if (UnPrCt[0] > 0)
                        {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[4], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                            // The amount goes into the text unformatted, through decimal ToString.
                            LneDta[1] = "* Committed Costs include $" + UnPrCt[0].ToString() + " of uncomputed payroll.";
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*uncpay", RptLns[5], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        }

                        // Ends this job's report section. JobDta is then cleared for the next job.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
                        JobDta = new string[JobDta.GetUpperBound(0) + 1];
                    } // End Of Job Loop
                } // End Of Loop
                // Puts the header back as it was before the RptCk3 rewrite, so later reports see
                // the original wording.
                GlobalValues.RptHdr = LabelCaption;
            }
        }

        /// <summary>
        /// Runs the report with no drill-down controller; null is stored and passed to every
        /// drill-down call.
        /// </summary>
        public static void Rpt06011321(string[] RptLns)
        {
            Rpt06011321(RptLns, null);
        }

        /// <summary>
        /// Per job, prints the cost codes grouped by cost code division, with budget, committed,
        /// difference, cost to date, percent complete, remaining and overrun. Each division is
        /// printed through Committed_Budget_Job_Cost_Variance_PrtDiv, followed by job totals,
        /// profit lines and an optional detail comparison. RptCk5 switches to a division summary.
        /// </summary>
        public static void Rpt06011321(string[] RptLns, DrillDown.Controller controller)
        {

            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // CntAmt holds the job's contract amount from actrec.actprc, used by the two
                // profit lines.
                decimal CntAmt = 0m;
                decimal ActRmn = 0m;
                // DivHld is the division of the last printed row. A change in division starts a
                // new group.
                decimal DivHld = 0m;
                string DivNme = String.Empty;
                decimal DivNum = 0m;
                // DivCnt counts the rows gathered for the current division. Zero means there is
                // nothing to flush.
                int DivCnt = 0;

                // The Job totals change only through the by-ref PrtDiv calls, and are printed and
                // reset once per job.
                decimal JobBdg = 0m;
                decimal JobCmt = 0m;
                decimal JobDif = 0m;
                decimal JobCst = 0m;
                decimal JobRmn = 0m;
                decimal JobVar = 0m;
                // Division totals gather row amounts until the division is handed to PrtDiv.
                decimal DivBdg = 0m;
                decimal DivCmt = 0m;
                decimal DivDif = 0m;
                decimal DivCst = 0m;
                decimal DivRmn = 0m;
                decimal DivVar = 0m;
                // DivTxt gathers the current division's rows as tab-separated text, one row per
                // carriage return.
                string DivTxt = String.Empty;

                string JobFsc = String.Empty;
                string JobWhr = String.Empty;
                string Sql_Sel = String.Empty;
                string SelFlds = String.Empty;
                int Job_Cnt = 0;
                decimal Job = 0;
                decimal Cst_Cde = 0;
                int PrmHgt = 0;
                int POonly = 0;
                decimal LaborBurdenRate = 0m;

                int CstCnt = 0;
                string CostString;

                int PhsCnt = 0;
                int RptTop = 0;
                string DtaStr = String.Empty;
                string LneStr = String.Empty;
                int RptRow = 0;

                string[] LneDta = new string[11];
                decimal[] CstTot = null;
                decimal[] CstDiv = null;
                string CstPrt;
                string detailRows = String.Empty;
                int rowNumber = 0;

                // Registers this report's number with the drill-down manager.
                DrillDown.DDManager.SetDrillDownReportOption("06011321");

                mDrillDownController = controller;
                // The options are always stored from the current dialog values; this report has no
                // drill-down restore branch.
                DrillDown.DDManager.SetAllReportOptions(GlobalValues.RptCk1,
                                                       GlobalValues.RptCk2,
                                                       GlobalValues.RptCk3,
                                                       GlobalValues.RptCk4,
                                                       GlobalValues.RptCk5,
                                                       GlobalValues.RptOpt);
                // Check box 4 is stored as 0 right after the full set of options is saved.
                DrillDown.DDManager.SetReportCheckBox4(0);

                // RptCk1 sets the open-change flag passed to Red_Chg.
                if (GlobalValues.RptCk1 == 1)
                {
                    PrmHgt = -1;
                }

                // The burden prompt appears only when uncomputed payroll is selected.
                if (GlobalValues.RptCk3 == 1)
                {
                    string LceCayLuc = "Labor";
                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                    {
                        LceCayLuc = "Labour";
                    }
                    if (!PrintingUtilities.PrintingStopLight.IsRefresh)
                    {
                        GlobalConstants.DlgTxt = "sbcgln^labbur\t" + LceCayLuc + " Burden %\t{labbur[N]}\t";
                        MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportVariables.DefInstance, 1);
                        if (GlobalConstants.DlgRtn == "cancel")
                        {
                            GlobalConstants.DlgRtn = string.Empty;
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            return;
                        }
                    }

                    // The burden percentage is stored in DDManager for later drill-down use.
                    LaborBurdenRate = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                    DrillDown.DDManager.SetLaborBurdenRate(LaborBurdenRate);
                }

                // Cost codes are read with their division, ordered by division and then by code.
                // The division grouping below depends on that order.
                CstPrt = "cstcde.recnum,cstcde.divnum";
                CostString = "Select " + CstPrt + " From cstcde order by cstcde.divnum,cstcde.recnum";

                // Cost Code Table
                string[] CstCde = new string[3];
                ZalriRix.DataAccess.RowData CstRow = cn.ReadData(CostString);
                List<string> CstCdeData = CstRow.GetFieldData();
                foreach (string Cost_Item in CstCdeData)
                {
                    CstCde = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Cost_Item);
                    CstCnt = CstCnt + 1;
                    // CstTot and CstDiv grow together, so both are indexed by the same cost code
                    // position. For example, codes 1.1 and 1.2 in division 1 give CstTot = [0,
                    // 1.1, 1.2] and CstDiv = [0, 1, 1].
                    Array.Resize(ref CstTot, CstCnt + 1);
                    CstTot[CstCnt] = ZalriRix.StringUtilities.MBString.Str_Num_Val(CstCde[1]);
                    Array.Resize(ref CstDiv, CstCnt + 1);
                    CstDiv[CstCnt] = ZalriRix.StringUtilities.MBString.Str_Num_Val(CstCde[2]);
                }

                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";

                // The where fragment goes into JobWhr and falls back to "recnum > 0" when empty.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(cn, "actrec.recnum", ref JobWhr);
                if (JobWhr == "")
                {
                    JobWhr = "recnum > 0";
                }

                // BuildNewQuery joins the base select, the where fragment and the order by clause.
                Sql_Sel = ZalriRix.ReportManager.ReportUtilities.BuildNewQuery("Select recnum,jobnme from actrec", JobWhr, " Order By actrec.recnum");

                //job data - ALL Records
                JobFsc = "cstcde.recnum,cstcde.divnum,actrec.recnum,actrec.jobnme";
                JobFsc = JobFsc + ",bdglin.cstcde,bdglin.ttlbdg";
                JobFsc = JobFsc + ",prplin.cstcde,prplin.ttlpr";
                JobFsc = JobFsc + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
                // In this report RptOpt 1 or 3 brings in the subcontract fields, and 1 or 2 the
                // purchase order fields. That numbering differs from Rpt06011221.
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                    JobFsc = JobFsc + ",sbcnln.cstcde,sbcnln.amount";
                }
                JobFsc = JobFsc + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 2)
                { // POs
                    JobFsc = JobFsc + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
                }

                // The standard date and where fields are appended before the check.
                string DateField = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                string StandardReportWhere = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                JobFsc = JobFsc + DateField + StandardReportWhere;

                // A -1 from the check stops the report red.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref JobFsc) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Adds up the header heights to find where each page body starts.
                DtaStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                while (LneStr.Length > 0)
                {
                    RptTop = (int)(RptTop + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    DtaStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref LneStr, GlobalConstants.CrtLnf);
                }
                RptRow = RptTop;

                // Job Info table
                // Breaks on job
                RowData RptData = cn.ReadData(Sql_Sel, false, out SelFlds, false, false);
                // Each item is one job. SelFlds receives the field names, and their count sizes
                // RptLine.
                List<string> RptRecord = RptData.GetFieldData();
                Job_Cnt = RptRecord.Count;
                PhsCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(SelFlds, ",") + 1;
                string[] RptLine = new string[PhsCnt + 1];
                // With no jobs, a message is shown and the report stops red.
                if (Job_Cnt == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // The pay type map is read once for every Red_Ctm call.
                Dictionary<int, int> systemPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cn);

                foreach (string Job_Item in RptRecord)
                {
                    RptLine = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Job_Item);
                    // Each job restarts from the header text at the top row.
                    DtaStr = GlobalValues.RptHdr;
                    RptRow = RptTop;
                    // DoEvents lets a stop request through, and IsRed ends the report between
                    // jobs.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(RptLine[1]);
                    // With RptCk5 set, the heading announces a division summary for the job.
                    if (GlobalValues.RptCk5 == 1)
                    {
                        GlobalValues.RepSel = "Summary By Division For Job# " + Job.ToString() +
                                             " " + RptLine[2];
                    }
                    else
                    {
                        GlobalValues.RepSel = "Job# " + Job.ToString() + " " + RptLine[2];
                    }

                    GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
                    // Here option 1 is "POs and Subcontracts", option 2 is purchase orders only
                    // and sets POonly to -1, and option 3 is subcontracts.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            GlobalValues.RepSel = GlobalValues.RepSel + " POs and Subcontracts";
                            break;
                        case 2:
                            GlobalValues.RepSel = GlobalValues.RepSel + " Purchase Orders";
                            POonly = -1;
                            break;
                        case 3:
                            GlobalValues.RepSel = GlobalValues.RepSel + " Subcontracts";
                            break;
                    }
                    if (GlobalValues.RptCk1 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Open Changes";
                    }
                    if (GlobalValues.RptCk2 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");

                    // Six fresh arrays per job, indexed like CstTot. Slot 0 of BdgTtl, OpnChg,
                    // CstTtl, CmtCon, CmtPos and PayCst is read later as the job-wide value.
                    decimal[] BdgTtl = new decimal[CstCnt + 1];
                    decimal[] OpnChg = new decimal[CstCnt + 1];
                    decimal[] CstTtl = new decimal[CstCnt + 1];
                    decimal[] CmtCon = new decimal[CstCnt + 1];
                    decimal[] CmtPos = new decimal[CstCnt + 1];
                    decimal[] PayCst = new decimal[CstCnt + 1];

                    // Budget changes
                    ZalriRix.Reporting.ProjectManagementReports.Red_Bgr(cn, Job, CstTot, BdgTtl);

                    // Change Data
                    ZalriRix.Reporting.ProjectManagementReports.Red_Chg(cn, Job, PrmHgt, CstTot, OpnChg, CmtCon, POonly);

                    // Subcontract amounts are added through Red_Sbc for option 1 or 3.
                    if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                    { // Subcontracts
                      // Subcontract Change Data
                        ZalriRix.Reporting.ProjectManagementReports.Red_Sbc(cn, Job, CstTot, CmtCon);
                    }

                    // Job Cost Data
                    ZalriRix.Reporting.ProjectManagementReports.Read_Job_Costs(cn, Job, CstTot, CstTtl);

                    // Purchase order amounts come from Read_PO_Amounts_By_CostCode for option 1 or
                    // 2, with RptCk2 as the tax flag.
                    if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 2)
                    { // POs
                        ZalriRix.Reporting.ProjectManagementReports.Read_PO_Amounts_By_CostCode(cn, Job, CstTot, CmtPos, GlobalValues.RptCk2);
                    }
                    // Uncomputed payroll goes into PayCst only when RptCk3 is 1.
                    if (GlobalValues.RptCk3 == 1)
                    { // Uncom Payroll
                        ZalriRix.Reporting.ProjectManagementReports.Red_Ctm(cn, Job, LaborBurdenRate, CstTot, PayCst, systemPayTypes);
                    }
                    // Cost codes are visited in division order, so each division's codes are next
                    // to each other.
                    for (int Cst_Cnt = 1; Cst_Cnt <= CstCnt; Cst_Cnt++)
                    {
                        // Cst_Cde is the code at this position, used in the code columns.
                        Cst_Cde = CstTot[Cst_Cnt];
                        // A change of division from the last printed row closes the previous
                        // group. DivHld only moves when a row is printed.
                        if (CstDiv[Cst_Cnt] != DivHld)
                        {
                            // Hands the gathered division rows and totals to PrtDiv. All the Div
                            // and Job totals travel by ref, so PrtDiv can change them.
                            if (DivCnt > 0)
                            {
                                ZalriRix.Reporting.ProjectManagementReports.Committed_Budget_Job_Cost_Variance_PrtDiv(cn, GlobalValues.RptCk5, ref DivTxt, RptLns, LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ref detailRows, ref rowNumber, Job, ref DivBdg, ref DivCmt, ref DivDif, ref DivCst, ref DivRmn, ref DivVar, ref JobBdg, ref JobCmt, ref JobDif, ref JobCst, ref JobRmn, ref JobVar, mDrillDownController);
                            }

                            // DivNum stays non-zero until the division header is printed. The
                            // header therefore comes out once, just before the division's first
                            // printed row.
                            DivNum = CstDiv[Cst_Cnt];
                            DivNme = MiddleMan.GetField(cn, "cstdiv", "divnme", DivNum.ToString(), "recnum");
                            DivCnt = 0;
                        }

                        // A code is printed only if one of its six amounts is non-zero. Divisions
                        // with no activity produce no header.
                        if (System.Math.Abs(BdgTtl[Cst_Cnt]) > 0
                            || System.Math.Abs(OpnChg[Cst_Cnt]) > 0
                            || System.Math.Abs(CstTtl[Cst_Cnt]) > 0
                            || System.Math.Abs(CmtCon[Cst_Cnt]) > 0
                            || System.Math.Abs(CmtPos[Cst_Cnt]) > 0
                            || System.Math.Abs(PayCst[Cst_Cnt]) > 0)
                        {
                            // In detail mode (RptCk5 = 0), the division header is written once and
                            // DivNum is then zeroed. In summary mode the header is not written,
                            // and DivNum keeps the division number.
                            if (DivNum > decimal.Zero)
                            {
                                LneDta[1] = DivNum.ToString();
                                LneDta[2] = DivNme;
                                if (GlobalValues.RptCk5 == 0)
                                {
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "1,2", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                                    // The division header uses the PhaseHeader row type.
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*divnum,sbcgln*divnme", RptLns[1], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.PhaseHeader);
                                    detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                                    // Makes the division header cell a drill-down target keyed on
                                    // cstdiv.recnum.
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "cstdiv.recnum", "sbcgln*divnum", "", "", false);
                                    DivNum = decimal.Zero;
                                }
                            }

                            // Only detail mode puts the cost code into columns 1 and 2. In summary
                            // mode those columns still hold the division number and name set
                            // above.
                            if (GlobalValues.RptCk5 == 0)
                            {
                                if (Cst_Cde > decimal.Zero)
                                {
                                    // Codes print with three decimals, for example 2.25 as
                                    // "2.250". A code of zero prints blank.
                                    LneDta[1] = Cst_Cde.ToString("##############0.000");
                                    LneDta[2] = MiddleMan.GetField(cn, "cstcde", "cdenme", Cst_Cde.ToString(), "recnum");
                                }
                                else
                                {
                                    LneDta[1] = "";
                                    LneDta[2] = "";
                                }
                            }

                            // Budget column = budget + open changes, and the division budget total
                            // adds the raw amount.
                            LneDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(BdgTtl[Cst_Cnt] + OpnChg[Cst_Cnt], 0);
                            DivBdg = DivBdg + BdgTtl[Cst_Cnt] + OpnChg[Cst_Cnt];
                            // Committed column = contract + PO + uncomputed payroll, summed raw
                            // into DivCmt.
                            LneDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt] + PayCst[Cst_Cnt], 0);
                            DivCmt = DivCmt + CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt] + PayCst[Cst_Cnt];
                            // Difference = printed budget − printed committed. DivDif adds the
                            // printed difference.
                            LneDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[3]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]), 0);
                            DivDif = DivDif + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[5]);
                            LneDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt], 0);
                            DivCst = DivCst + CstTtl[Cst_Cnt];
                            // The percent complete is only computed when committed is above zero.
                            // Otherwise it stays blank, which also avoids a division by zero.
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]) > decimal.Zero)
                            {
                                // Percent = cost ÷ committed × 100, rounded to 2 decimals. For
                                // example, 4,500 ÷ 6,000 gives 75.00.
                                LneDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.NumberUtilities.MBNumber.Rnd_Num(CstTtl[Cst_Cnt] / ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]) * 100m, 2));
                                // Values at or above 100 print as "100.00". For example, 7,000 ÷
                                // 6,000 = 116.67 is shown as 100.00.
                                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[7]) >= 100m)
                                {
                                    LneDta[7] = "100.00";
                                }
                            }
                            else
                            {
                                LneDta[7] = "";
                            }

                            // Remaining is shown only when committed exceeds cost. For example,
                            // 6,000 − 4,500 gives 1,500, which is added to DivRmn.
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]) - CstTtl[Cst_Cnt] > 0)
                            {
                                LneDta[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]) - CstTtl[Cst_Cnt]);
                                DivRmn = DivRmn + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[8]);
                            }
                            else
                            {
                                LneDta[8] = string.Empty;
                            }
                            // The overrun is shown only when cost exceeds committed. For example,
                            // 7,000 − 6,000 gives 1,000, added to DivVar. When the two are equal,
                            // both columns are blank.
                            if (CstTtl[Cst_Cnt] - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]) > 0)
                            {
                                LneDta[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt] - ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[4]));
                                DivVar = DivVar + ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[9]);
                            }
                            else
                            {
                                LneDta[9] = "";
                            }

                            // Records this row's division. The next change of division then closes
                            // the group.
                            DivHld = CstDiv[Cst_Cnt];
                            DivCnt = DivCnt + 1;
                            // Appends the nine columns as one tab-separated row ending in a
                            // carriage return, for PrtDiv to print.
                            DivTxt = DivTxt + LneDta[1] + "\t" + LneDta[2] + "\t" + LneDta[3] + "\t" + LneDta[4] + "\t" + LneDta[5] + "\t" + LneDta[6] + "\t" + LneDta[7] + "\t" + LneDta[8] + "\t" + LneDta[9] + "\r";

                        }
                    }

                    // Flushes the last division of the job, which no later division change would
                    // close.
                    if (DivCnt > 0)
                    {
                        ZalriRix.Reporting.ProjectManagementReports.Committed_Budget_Job_Cost_Variance_PrtDiv(cn, GlobalValues.RptCk5, ref DivTxt, RptLns, LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ref detailRows, ref rowNumber, Job, ref DivBdg, ref DivCmt, ref DivDif, ref DivCst, ref DivRmn, ref DivVar, ref JobBdg, ref JobCmt, ref JobDif, ref JobCst, ref JobRmn, ref JobVar, mDrillDownController);
                    }

                    // The group state is cleared so the next job starts a fresh division.
                    DivHld = decimal.Zero;
                    DivCnt = 0;

                    // The job totals row shows the six sums accumulated by the PrtDiv calls.
                    LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobBdg, 0);
                    LneDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCmt, 0);
                    LneDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobDif, 0);
                    LneDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobCst, 0);
                    LneDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobRmn, 0);
                    LneDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JobVar, 0);
                    // Actual remaining = remaining − overrun. For example, 12,000 − 3,000 gives
                    // 9,000.
                    ActRmn = JobRmn - JobVar;
                    // Writes the job totals as a GrandTotal row. Four of its fields can carry
                    // formulas: prmbdg, cstdte, cmtrmn, varnce.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[6], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "sbcgln*prmbdg,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", ZalriRix.ReportManager.PageObject.eRowType.GrandTotal);
                    // The four GUIDs are split in that same order: budget, cost, remaining,
                    // overrun. Reordering either list would break the formulas below.
                    string JobGuids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(4);
                    string BdgGuid = string.Empty;
                    string CstGuid = string.Empty;
                    string RmnGuid = string.Empty;
                    string VarGuid = string.Empty;
                    if (JobGuids.Length > 0)
                    {
                        BdgGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref JobGuids, ",");
                        CstGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref JobGuids, ",");
                        RmnGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref JobGuids, ",");
                        VarGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref JobGuids, ",");
                    }
                    // Division totals are cleared here at the end of the job, as well as anything
                    // PrtDiv did.
                    DivBdg = decimal.Zero;
                    DivCmt = decimal.Zero;
                    DivDif = decimal.Zero;
                    DivCst = decimal.Zero;
                    DivRmn = decimal.Zero;
                    DivVar = decimal.Zero;
                    LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ActRmn, 0);
                    // Formula making the actual remaining cell = remaining cell − overrun cell.
                    string JobList = "sbcgln*actrmn" + GlobalValues.CHR164 + GlobalValues.CHR167 + RmnGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + VarGuid + GlobalValues.CHR167;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*actrmn", RptLns[7], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "sbcgln*actrmn", JobList);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "8,9,10", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                    // The contract amount is read from actrec.actprc for this job.
                    LneDta[1] = ZalriRix.DataAccess.MiddleMan.GetField(cn, "actrec", "actprc", Job.ToString(), "recnum");
                    CntAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(LneDta[1]);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*actprc", RptLns[8], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*actprc");
                    // BidPrt is the GUID of the contract cell just written, used by both profit
                    // formulas.
                    string BidPrt = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                    // Estimated profit = contract − (budget + open changes) for the whole job. For
                    // example, 250,000 − 220,000 gives 30,000.
                    LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CntAmt - (BdgTtl[0] + OpnChg[0]));
                    JobList = "actrec*estpft" + GlobalValues.CHR164 + GlobalValues.CHR167 + BidPrt + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + BdgGuid + GlobalValues.CHR167;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*estpft", RptLns[9], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*estpft", JobList);

                    // Actual profit = contract − job cost to date from slot 0. For example,
                    // 250,000 − 180,000 gives 70,000.
                    LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CntAmt - CstTtl[0]);
                    JobList = "actrec*actpft" + GlobalValues.CHR164 + GlobalValues.CHR167 + BidPrt + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + CstGuid + GlobalValues.CHR167;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*actpft", RptLns[10], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*actpft", JobList);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[11], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    if (GlobalValues.RptCk4 == 1)
                    { // Detail Job Cost Comparison
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "12,13,14", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                        LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtCon[0], 0);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*cmtcon", RptLns[12], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(CmtPos[0], 0);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*cmtpos", RptLns[13], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        if (GlobalValues.RptCk3 == 1)
                        {
                            // Uncomputed payroll is formatted with Str_Fmt_Cur, unlike the two
                            // lines above it.
                            LneDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(PayCst[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*uncpyr", RptLns[14], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[15], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "16,17,18,19", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                        if (GlobalValues.RptCk5 == 0)
                        {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[16], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[17], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[18], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[19], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    }

                    // Ends the job's section and clears the job totals before the next job.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
                    RptRow = 0;
                    JobBdg = decimal.Zero;
                    JobCmt = decimal.Zero;
                    JobDif = decimal.Zero;
                    JobCst = decimal.Zero;
                    JobRmn = decimal.Zero;
                    JobVar = decimal.Zero;
                    // Replaces RptLine with an empty array of the same size.
                    RptLine = new string[RptLine.GetUpperBound(0) + 1];
                }
            }

        }

        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt06011326(string[] RptLns)
        {

            Rpt06011326(RptLns, null);
        }

        /// <summary>
        /// Prints one report across all selected jobs, grouped by cost code division and then by
        /// cost code, with a row per job under each code. Several row lists, each sorted by
        /// division, cost code and job, are merged by stepping through them together. Each cost
        /// code gets a subtotal, and the run ends with the list of jobs.
        /// </summary>
        public static void Rpt06011326(string[] RptLns, DrillDown.Controller Controller)
        {
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The Hld variables hold the last printed key; comparing against them decides
                // which headers and subtotals to print.
                decimal JobHld = 0m;
                decimal DivHld = 0m;
                decimal CstHld = 0m;
                // The Tot variables gather the rows of the current cost code for its subtotal.
                decimal TotOvr = 0m;
                decimal TotRmn = 0m;
                decimal TotCst = 0m;
                decimal TotDif = 0m;
                decimal TotCmt = 0m;
                decimal TotBdg = 0m;
                int PayTyp = 0;
                decimal pufTmp = 0m;
                decimal Puf2 = 0m;
                decimal OpcTmp = 0m;
                // PayTot, OpcTtl, CstCmt, CmtCon, ChgTot and BdgTot collect one key's amounts and
                // are cleared at the start of every pass.
                decimal PayTot = 0m;
                decimal OpcTtl = 0m;
                decimal CstCmt = 0m;
                decimal CmtCon = 0m;
                decimal ChgTot = 0m;
                decimal BdgTot = 0m;
                // PrevCmt turns to -1 once a cost code header has been printed, which allows a
                // subtotal when the code changes.
                int PrevCmt = 0;
                // Job, CstCde and CstDiv hold the current merge key, set by Srt_Low_Div.
                decimal Job = 0m;
                decimal CstCde = 0m;
                decimal CstDiv = 0m;

                // The Cnt variables are the sizes of the row lists: budget, change, subcontract,
                // job cost, PO and two payroll lists.
                int BidCnt = 0, ChgCnt = 0, SbcCnt = 0, JobCnt = 0, PboCnt = 0, UncCnt = 0, Pc2Cnt = 0;
                // Each Hld flag is -1 while its list still has an unread row and 0 once the list
                // is used up.
                int BidHld = 0, ChgHld = 0, SbcHld = 0, JstHld = 0, PboHld = 0, UnpHld = 0, PctHld = 0;
                // Each Row variable is the index of that list's current row.
                int BidRow, ChgRow, SbcRow, JobRow, PboRow, UncRow, Pc2Row, payType;

                int Job_Cnt = 0;
                int Phs_Cnt = 0;
                string SelFlds = String.Empty;
                int RptRow = 0;
                int RptTop = 0;
                string HdrLne = String.Empty;
                string LneStr = String.Empty;
                string DtaStr = String.Empty;
                string StandardReportWhere = String.Empty;
                string DateField = String.Empty;
                string JobFsc = String.Empty;
                decimal RateHld = 0m;
                int DgiChk = 0;
                string JobWhr = String.Empty;
                string[] LneDta = new string[11];
                string detailRows = String.Empty;
                int rowNumber = 0;
                string selCriteria = String.Empty;

                DrillDown.DDManager.SetDrillDownReportOption("06011326");
                // The controller is kept in the shared static field for every drill-down call.
                mDrillDownController = Controller;

                // The incoming heading is saved and restored at the end, because the option text
                // is appended to RepSel.
                string OrgRpt = GlobalValues.RepSel;

                DrillDown.DDManager.SetAllReportOptions(GlobalValues.RptCk1,
                                                       GlobalValues.RptCk2,
                                                       GlobalValues.RptCk3,
                                                       GlobalValues.RptCk4,
                                                       GlobalValues.RptCk5,
                                                       GlobalValues.RptOpt);
                // Check box 4 is stored as 0 after the full set of options is saved.
                DrillDown.DDManager.SetReportCheckBox4(0); // don't use this checkbox

                // One job where fragment over recnum, status and job type is built once and passed
                // to every list reader.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(cn, "actrec.recnum,actrec.status,actrec.jobtyp", ref JobWhr);

                // DgiChk = -1 lets change rows whose column 6 is 2 be counted as well.
                if (GlobalValues.RptCk1 == 1)
                {
                    DgiChk = -1;
                }

                // The burden rate is asked for only when uncomputed payroll is selected.
                if (GlobalValues.RptCk3 == 1)
                {
                    string LabCayLuc = "Labor";
                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                    {
                        LabCayLuc = "Labour";
                    }
                    if (!PrintingUtilities.PrintingStopLight.IsRefresh)
                    {
                        GlobalConstants.DlgTxt = "sbcgln^labbur\t" + LabCayLuc + " Burden %\t{labbur[N]}\t";
                        MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportVariables.DefInstance, 1);
                        if (GlobalConstants.DlgRtn == "cancel")
                        {
                            GlobalConstants.DlgRtn = string.Empty;
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                    // RateHld is the percentage used by the payroll cases below, and it is also
                    // stored in DDManager.
                    RateHld = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                    DrillDown.DDManager.SetLaborBurdenRate(RateHld);
                }

                // Builds the field list that Rpt_Chk_Scr checks, using the same option numbering
                // as Rpt06011321.
                JobFsc = "cstcde.recnum,cstcde.divnum,actrec.recnum,actrec.jobnme";
                JobFsc = JobFsc + ",bdglin.cstcde,bdglin.ttlbdg";
                JobFsc = JobFsc + ",prplin.cstcde,prplin.ttlpr";
                JobFsc = JobFsc + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                    JobFsc = JobFsc + ",sbcnln.cstcde,sbcnln.amount";
                }
                JobFsc = JobFsc + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 2)
                { // POs
                    JobFsc = JobFsc + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
                }
                DateField = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                StandardReportWhere = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                JobFsc = JobFsc + DateField + StandardReportWhere;

                // A -1 from the check stops the report red.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref JobFsc) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Adds up the header heights. HdrLne ends up holding the last header piece, while
                // DtaStr keeps the full header.
                DtaStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                while (LneStr.Length > 0)
                {
                    RptTop = (int)(RptTop + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    HdrLne = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref LneStr, GlobalConstants.CrtLnf);
                }
                RptRow = RptTop;

                // The job list comes from GlobalValues.RptSql. It is used only for the empty check
                // and the closing job list.
                string Sql_Sel = GlobalValues.RptSql;
                RowData RptData = cn.ReadData(Sql_Sel, false, out SelFlds, false, false);
                List<string> JobInfo = RptData.GetFieldData();
                Job_Cnt = JobInfo.Count;
                Phs_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(SelFlds, ",") + 1;
                String[] JobDta = new String[Phs_Cnt + 1];
                // With no jobs, the message is shown and the report stops red.
                if (Job_Cnt == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // The option text is appended once to the incoming heading, because this report is
                // a single section covering all jobs.
                GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
                // Option 1 means POs and subcontracts, 2 purchase orders and 3 subcontracts.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        GlobalValues.RepSel = GlobalValues.RepSel + " POs and Subcontracts";
                        break;
                    case 2:
                        GlobalValues.RepSel = GlobalValues.RepSel + " Purchase Orders";
                        break;
                    case 3:
                        GlobalValues.RepSel = GlobalValues.RepSel + " Subcontracts";
                        break;
                }

                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RepSel = GlobalValues.RepSel + ", Open Changes";
                }
                if (GlobalValues.RptCk2 == 1)
                {
                    GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
                }

                ZalriRix.ReportManager.ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
                // DoEvents and the IsRed check come between list reads, so a stop request can end
                // the report between queries.
                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                // Budget changes
                String[] ChgLne = new String[5];
                // BidLst holds the budget rows, and ChgLne their current row. Columns 1 to 3 are
                // division, cost code and job, and column 4 is the amount.
                List<string> BidLst = new List<string>();
                // Red_Bgr_Fil fills the list and its count from the job filter.
                ZalriRix.Reporting.ProjectManagementReports.Red_Bgr_Fil(cn, JobWhr, ChgLne, ref BidCnt, ref BidLst);
                if (BidCnt > 0)
                {
                    ChgLne = StringUtilities.MBString.ConvertToStringArray(BidLst[0]);
                    // Loads the first budget row and marks the list as active.
                    BidHld = -1;
                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                // Change Data
                String[] SvcLln = new String[9];
                // ChgLst holds the change rows and SvcLln the current one. Columns 1 to 3 form the
                // key, and 4 to 8 are read by the change loop.
                List<string> ChgLst = new List<string>();
                // Red_Chg_Fil fills the change list from the same job filter.
                ZalriRix.Reporting.ProjectManagementReports.Red_Chg_Fil(cn, JobWhr, SvcLln, ref ChgCnt, ref ChgLst);
                if (ChgCnt > 0)
                {
                    SvcLln = StringUtilities.MBString.ConvertToStringArray(ChgLst[0]);
                    ChgHld = -1;
                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                String[] JstLne = new String[9];
                // SbcLst holds the subcontract rows and JstLne the current one. It is filled only
                // for option 1 or 3.
                List<string> SbcLst = new List<string>();
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                    // Subcontract Change Data
                    ZalriRix.Reporting.ProjectManagementReports.Red_Sbc_Fil(cn, JobWhr, JstLne, ref SbcCnt, ref SbcLst);
                    if (SbcCnt > 0)
                    {
                        JstLne = StringUtilities.MBString.ConvertToStringArray(SbcLst[0]);
                        SbcHld = -1;
                    }

                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                // Job Cost Data
                String[] BidLne = new String[6];
                // JstLst holds the job cost rows and BidLne the current one. Column 4 is added to
                // the cost to date.
                List<string> JstLst = new List<string>();
                // Red_Jst_Fil fills the job cost list.
                ZalriRix.Reporting.ProjectManagementReports.Red_Jst_Fil(cn, JobWhr, BidLne, ref JobCnt, ref JstLst);
                if (JobCnt > 0)
                {
                    BidLne = StringUtilities.MBString.ConvertToStringArray(JstLst[0]);
                    JstHld = -1;
                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                String[] ChcLne = new String[14];
                // PboLst holds the purchase order rows and ChcLne the current one. It is filled
                // only for option 1 or 2.
                List<string> PboLst = new List<string>();
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 2)
                { // POs
                    ZalriRix.Reporting.ProjectManagementReports.Red_Pbl_Fil(cn, JobWhr, ChcLne, ref PboCnt, ref PboLst);
                    if (PboCnt > 0)
                    {
                        ChcLne = StringUtilities.MBString.ConvertToStringArray(PboLst[0]);
                        PboHld = -1;
                    }
                }

                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                String[] pct = new String[9];
                // pctRcs and pc2Rcs are two payroll row lists, read together by Red_Ctm_Fil only
                // when RptCk3 is 1.
                List<string> pctRcs = new List<string>();
                String[] pc2 = new String[9];
                List<string> pc2Rcs = new List<string>();
                if (GlobalValues.RptCk3 == 1)
                { // Uncom Payroll
                    ZalriRix.Reporting.ProjectManagementReports.Red_Ctm_Fil(cn, JobWhr, pct, ref UncCnt, ref pctRcs, pc2, ref Pc2Cnt, ref pc2Rcs);
                    if (UncCnt > 0)
                    {
                        pct = StringUtilities.MBString.ConvertToStringArray(pctRcs[0]);
                        UnpHld = -1;
                    }
                    if (Pc2Cnt > 0)
                    {
                        pc2 = StringUtilities.MBString.ConvertToStringArray(pc2Rcs[0]);
                        PctHld = -1;
                    }
                }

                // If every list is empty there is nothing to merge, so the report stops red.
                if ((BidCnt == 0) && (ChgCnt == 0) && (SbcCnt == 0) && (JobCnt == 0) && (PboCnt == 0) && (UncCnt == 0) && (Pc2Cnt == 0))
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Srt_Low_Div receives the current row of each list and sets CstDiv, CstCde and
                // Job, the key that the loops below consume.
                ZalriRix.Reporting.ProjectManagementReports.Srt_Low_Div(ChgLne, SvcLln, JstLne, BidLne, ChcLne, pct, pc2, ref CstDiv, ref CstCde, ref Job);
                // A key with division 0 ends the report with a message before anything is printed.
                if (CstDiv == 0m)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to print report. No cost code divisions found.");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                PrevCmt = 0;
                // Every list starts at its first row; the first row was loaded above when the list
                // was not empty.
                BidRow = 0; ChgRow = 0; SbcRow = 0; JobRow = 0; PboRow = 0; UncRow = 0; Pc2Row = 0; payType = 0;

                // The pay type map is read once for both payroll loops.
                Dictionary<int, int> systemPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cn);

                // Each flag is 0 or -1, so the bitwise OR stays non-zero while any list still has
                // a row left to consume.
                while ((BidHld | ChgHld | SbcHld | JstHld | PboHld | UnpHld | PctHld) != 0)
                {
                    // Clears one key's amounts, so each printed job row covers only the rows for
                    // its own division, cost code and job.
                    BdgTot = 0m;
                    ChgTot = 0m;
                    CmtCon = 0m;
                    CstCmt = 0m;
                    OpcTtl = 0m;
                    PayTot = 0m;

                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    //Budget Changes
                    if (BidLst.Count > 0)
                    {
                        // Consumes every budget row in a row that matches the current key and adds
                        // column 4 to BdgTot.
                        while (BidRow < BidLst.Count && (StringUtilities.MBString.Str_Num_Val(ChgLne[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(ChgLne[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(ChgLne[3]) == Job))
                        {
                            BdgTot = (BdgTot + (StringUtilities.MBString.Str_Num_Val(ChgLne[4])));

                            // The consumed row is cleared before the next one is loaded, and the
                            // flag drops to 0 when the list runs out.
                            ChgLne = new string[ChgLne.GetUpperBound(0) + 1];
                            BidRow = BidRow + 1;

                            if (BidRow < BidLst.Count)
                            {
                                ChgLne = ZalriRix.StringUtilities.MBString.ConvertToStringArray(BidLst[BidRow]);
                                BidHld = -1;
                            }
                            else
                            {
                                BidHld = 0;
                            }
                        }
                    }

                    // Change Data
                    if (ChgLst.Count > 0)
                    {
                        // Consumes the change rows that match the current key.
                        while (ChgRow < ChgLst.Count && (StringUtilities.MBString.Str_Num_Val(SvcLln[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(SvcLln[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(SvcLln[3]) == Job))
                        {
                            // Rows whose column 6 is 2 are skipped, unless DgiChk is -1.
                            if ((DgiChk == -1) || (StringUtilities.MBString.Str_Num_Val(SvcLln[6]) != 2))
                            {
                                ChgTot = (ChgTot + (StringUtilities.MBString.Str_Num_Val(SvcLln[4])));
                                // A change row with text in column 5 is also counted as committed,
                                // except when option 2 is chosen.
                                if ((SvcLln[5].Trim().Length > 0) && (GlobalValues.RptOpt != 2))
                                {
                                    CmtCon = CmtCon + StringUtilities.MBString.Str_Num_Val(SvcLln[4]);
                                    // In the Canadian version, a non-empty column 8 is looked up
                                    // in sbcnln by linref to get the GST and PST flags.
                                    if (GlobalValues.IsCanadaVersion && SvcLln[8].Length > 0)
                                    {
                                        string sqlStr = MiddleMan.GetField(cn, "sbcnln", "gstsbj,pstsbj", SvcLln[8], "linref");
                                        // The GetField result is split on tabs. "Y", in any case,
                                        // in the first or second value sets the GST or PST flag.
                                        bool SbjGst = (ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref sqlStr, "\t").ToUpper() == "Y");
                                        bool SbjPst = (ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref sqlStr, "\t").ToUpper() == "Y");

                                        if (SbjPst)
                                        {
                                            // When subject to PST, GetPST receives column 7 and
                                            // the change amount, and the tax it returns is added
                                            // to the committed amount.
                                            decimal SlsTax = ZalriRix.Reporting.ProjectManagementReports.GetPST(cn, StringUtilities.MBString.Str_Num_Val(SvcLln[7]), StringUtilities.MBString.Str_Num_Val(SvcLln[4]), SbjGst, SbjPst);
                                            CmtCon = CmtCon + SlsTax;
                                        }
                                    }
                                }
                            }
                            SvcLln = new string[SvcLln.GetUpperBound(0) + 1];
                            ChgRow = ChgRow + 1;
                            if (ChgRow < ChgLst.Count)
                            {
                                SvcLln = ZalriRix.StringUtilities.MBString.ConvertToStringArray(ChgLst[ChgRow]);
                                ChgHld = -1;
                            }
                            else
                            {
                                ChgHld = 0;
                            }
                        }
                    }

                    // Subcontract Change Data
                    if (SbcLst.Count > 0)
                    {
                        // Consumes the subcontract rows that match the key, adding column 4 to
                        // CmtCon.
                        while (SbcRow < SbcLst.Count && (StringUtilities.MBString.Str_Num_Val(JstLne[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(JstLne[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(JstLne[3]) == Job))
                        {
                            CmtCon = (CmtCon + (StringUtilities.MBString.Str_Num_Val(JstLne[4])));

                            // In the Canadian version, columns 6 and 7 carry the GST and PST
                            // flags, and column 5 is passed to GetPST.
                            if (GlobalValues.IsCanadaVersion)
                            {
                                bool SbjGst = JstLne[6].ToUpper() == "Y";
                                bool SbjPst = JstLne[7].ToUpper() == "Y";
                                if (SbjPst)
                                {
                                    decimal SlsTax = ZalriRix.Reporting.ProjectManagementReports.GetPST(cn, StringUtilities.MBString.Str_Num_Val(JstLne[5]), StringUtilities.MBString.Str_Num_Val(JstLne[4]), SbjGst, SbjPst);
                                    CmtCon = CmtCon + SlsTax;
                                }
                            }

                            JstLne = new string[JstLne.GetUpperBound(0) + 1];
                            SbcRow = SbcRow + 1;

                            if (SbcRow < SbcLst.Count)
                            {
                                JstLne = ZalriRix.StringUtilities.MBString.ConvertToStringArray(SbcLst[SbcRow]);
                                SbcHld = -1;
                            }
                            else
                            {
                                SbcHld = 0;
                            }
                        }
                    }

                    // Job Cost Data
                    if (JstLst.Count > 0)
                    {
                        // Consumes the job cost rows that match the key, adding column 4 to
                        // CstCmt.
                        while (JobRow < JstLst.Count && (StringUtilities.MBString.Str_Num_Val(BidLne[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(BidLne[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(BidLne[3]) == Job))
                        {
                            CstCmt = CstCmt + StringUtilities.MBString.Str_Num_Val(BidLne[4]);

                            BidLne = new string[BidLne.GetUpperBound(0) + 1];
                            JobRow = JobRow + 1;

                            if (JobRow < JstLst.Count)
                            {
                                BidLne = ZalriRix.StringUtilities.MBString.ConvertToStringArray(JstLst[JobRow]);
                                JstHld = -1;
                            }
                            else
                            {
                                JstHld = 0;
                            }
                        }
                    }

                    // Purchase Orders
                    if (PboLst.Count > 0)
                    {
                        while (PboRow < PboLst.Count && (StringUtilities.MBString.Str_Num_Val(ChcLne[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(ChcLne[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(ChcLne[3]) == Job))
                        {
                            // OpcTmp = column 4 − column 6. For example, 10 − 4 gives 6, and a
                            // zero result adds nothing.
                            OpcTmp = StringUtilities.MBString.Str_Num_Val(ChcLne[4]) - StringUtilities.MBString.Str_Num_Val(ChcLne[6]);
                            if (System.Math.Abs(OpcTmp) > 0)
                            {
                                // The PO amount is OpcTmp times column 7. For example, 6 × 25
                                // gives 150.
                                OpcTtl = (OpcTtl + (OpcTmp * StringUtilities.MBString.Str_Num_Val(ChcLne[7])));
                                decimal Opc2 = (OpcTmp * StringUtilities.MBString.Str_Num_Val(ChcLne[7]));

                                bool SbjGst = ChcLne[10].ToUpper() == "Y";
                                bool SbjPst = ChcLne[11].ToUpper() == "Y";
                                // In the Canadian version, PST from GetPST is added using column
                                // 12 when column 11 is "Y".
                                if (GlobalValues.IsCanadaVersion & SbjPst)
                                {
                                    decimal SlsTax = ZalriRix.Reporting.ProjectManagementReports.GetPST(cn, StringUtilities.MBString.Str_Num_Val(ChcLne[12]), Opc2, SbjGst, SbjPst);
                                    OpcTtl = OpcTtl + SlsTax;
                                }

                                // Outside Canada, with RptCk2 set, Lgr_Clc_Stx computes sales tax
                                // when column 9 is above zero and column 13 is "Y". Otherwise Puf2
                                // stays zero.
                                if ((GlobalValues.RptCk2 == 1) && !GlobalValues.IsCanadaVersion)
                                {
                                    Puf2 = decimal.Zero;
                                    pufTmp = StringUtilities.MBString.Str_Num_Val(ChcLne[9]);
                                    bool dftTax = (ChcLne[13].ToUpper() == "Y");
                                    if (pufTmp > 0 & dftTax)
                                    {
                                        Puf2 = MasterBuilder.Posting.LedgerProcessor.Lgr_Clc_Stx(cn, (OpcTmp * StringUtilities.MBString.Str_Num_Val(ChcLne[7])), Job, pufTmp, "", 0, decimal.Zero, decimal.Zero, ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ZalriRix.ReportManager.ReportUtilities.GetCurrentFiscalYear());
                                    }
                                    OpcTtl = OpcTtl + Puf2;
                                }
                            }

                            ChcLne = new string[ChcLne.GetUpperBound(0) + 1];
                            PboRow = PboRow + 1;
                            if (PboRow < PboLst.Count)
                            {
                                ChcLne = ZalriRix.StringUtilities.MBString.ConvertToStringArray(PboLst[PboRow]);
                                PboHld = -1;
                            }
                            else
                            {
                                PboHld = 0;
                            }
                        }
                    }

                    // Uncomputed Payroll
                    if (pctRcs.Count > 0)
                    {
                        while (UncRow < pctRcs.Count && (StringUtilities.MBString.Str_Num_Val(pct[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(pct[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(pct[3]) == Job))
                        {
                            // The pay type in column 4 is mapped through systemPayTypes. A type
                            // not in the map leaves payType at 0, matches no case and adds
                            // nothing.
                            PayTyp = (int)StringUtilities.MBString.Str_Num_Val(pct[4]);
                            payType = 0;
                            systemPayTypes.TryGetValue(PayTyp, out payType);
                            switch (payType)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                case 6:
                                    // Cases 1 to 6: column 5 × column 6 × (1 + RateHld ÷ 100).
                                    // With RateHld 15, for example, 8 × 30 × 1.15 gives 276.
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pct[5]) * StringUtilities.MBString.Str_Num_Val(pct[6]) * (1m + RateHld / 100m);
                                    break;
                                case 7:
                                    // Case 7: column 7 × column 8, with the same burden factor.
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pct[7]) * StringUtilities.MBString.Str_Num_Val(pct[8]) * (1m + RateHld / 100m);
                                    break;
                                case 8:
                                    // Case 8 adds column 6 with no burden, while case 9 adds
                                    // column 6 with the burden.
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pct[6]);
                                    break;
                                case 9:
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pct[6]) * (1m + RateHld / 100m);
                                    break;
                            }

                            pct = new string[pct.GetUpperBound(0) + 1];
                            UncRow = UncRow + 1;
                            if (UncRow < pctRcs.Count)
                            {
                                pct = ZalriRix.StringUtilities.MBString.ConvertToStringArray(pctRcs[UncRow]);
                                UnpHld = -1;
                            }
                            else
                            {
                                UnpHld = 0;
                            }
                        }
                    }

                    if (pc2Rcs.Count > 0)
                    {
                        // The second payroll list is consumed with the same key test and the same
                        // pay type cases, adding to the same PayTot.
                        while (Pc2Row < pc2Rcs.Count && (StringUtilities.MBString.Str_Num_Val(pc2[1]) == CstDiv) && (StringUtilities.MBString.Str_Num_Val(pc2[2]) == CstCde) && (StringUtilities.MBString.Str_Num_Val(pc2[3]) == Job))
                        {
                            PayTyp = (int)StringUtilities.MBString.Str_Num_Val(pc2[4]);
                            payType = 0;
                            systemPayTypes.TryGetValue(PayTyp, out payType);
                            switch (payType)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                case 6:
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pc2[5]) * StringUtilities.MBString.Str_Num_Val(pc2[6]) * (1m + RateHld / 100m);
                                    break;
                                case 7:
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pc2[7]) * StringUtilities.MBString.Str_Num_Val(pc2[8]) * (1m + RateHld / 100m);
                                    break;
                                case 8:
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pc2[6]);
                                    break;
                                case 9:
                                    PayTot = PayTot + StringUtilities.MBString.Str_Num_Val(pc2[6]) * (1m + RateHld / 100m);
                                    break;
                            }
                            pc2 = new String[pc2.GetUpperBound(0) + 1];
                            Pc2Row = Pc2Row + 1;
                            if (Pc2Row < pc2Rcs.Count)
                            {
                                pc2 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(pc2Rcs[Pc2Row]);
                                PctHld = -1;
                            }
                            else
                            {
                                PctHld = 0;
                            }
                        }
                    }

                    // When the cost code changes after a code header has been printed, the
                    // previous code's subtotal is written and its totals cleared.
                    if (PrevCmt == -1 && CstCde != CstHld)
                    {
                        LneDta[1] = StringUtilities.MBString.Str_Fmt_Num(TotBdg, 0);
                        LneDta[2] = StringUtilities.MBString.Str_Fmt_Num(TotCmt, 0);
                        LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(TotDif, 0);
                        LneDta[4] = StringUtilities.MBString.Str_Fmt_Num(TotCst, 0);
                        LneDta[5] = StringUtilities.MBString.Str_Fmt_Num(TotRmn, 0);
                        LneDta[6] = StringUtilities.MBString.Str_Fmt_Num(TotOvr, 0);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "4,5", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[4], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[5], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.JobTotal);
                        TotBdg = decimal.Zero;
                        TotCmt = decimal.Zero;
                        TotDif = decimal.Zero;
                        TotCst = decimal.Zero;
                        TotRmn = decimal.Zero;
                        TotOvr = decimal.Zero;
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[6], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    }

                    // A new division prints its header with a drill-down link on cstdiv.recnum.
                    if (CstDiv != DivHld)
                    {
                        LneDta[1] = CstDiv.ToString();
                        LneDta[2] = MiddleMan.GetField(cn, "cstdiv", "divnme", CstDiv.ToString(), "recnum");
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "1,2,3", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*divnum,sbcgln*divnme", RptLns[1], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                        detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "cstdiv.recnum", "sbcgln*divnum", "", "", false);
                    }

                    // A new cost code prints its header with the PhaseHeader row type and allows a
                    // subtotal at the next change of code.
                    if (CstCde != CstHld)
                    {
                        LneDta[1] = CstCde.ToString("##############0.000");
                        LneDta[2] = MiddleMan.GetField(cn, "cstcde", "cdenme", CstCde.ToString(), "recnum");
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "2,3", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*cstcde,sbcgln*cdedsc", RptLns[2], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.PhaseHeader);
                        detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", false);
                        PrevCmt = -1;
                    }

                    // One row per job under each code. The key always changes between passes, so
                    // this runs on every pass.
                    if ((Job != JobHld) || (CstCde != CstHld))
                    {
                        // Job number and name, the name looked up in actrec.
                        LneDta[1] = Job.ToString();
                        LneDta[2] = MiddleMan.GetField(cn, "actrec", "jobnme", Job.ToString(), "recnum");
                        // Budget = budget rows + counted change rows. TotBdg adds the printed
                        // value.
                        LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(BdgTot + ChgTot, 0);
                        TotBdg = TotBdg + StringUtilities.MBString.Str_Num_Val(LneDta[3]);
                        // Committed = contract + PO + payroll. TotCmt adds the printed value.
                        LneDta[4] = StringUtilities.MBString.Str_Fmt_Num(CmtCon + OpcTtl + PayTot, 0);
                        TotCmt = TotCmt + StringUtilities.MBString.Str_Num_Val(LneDta[4]);
                        // The difference subtracts the raw committed amount from the printed
                        // budget.
                        LneDta[5] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(LneDta[3]) - (CmtCon + OpcTtl + PayTot));
                        TotDif = TotDif + StringUtilities.MBString.Str_Num_Val(LneDta[5]);
                        LneDta[6] = StringUtilities.MBString.Str_Fmt_Num(CstCmt, 0);
                        TotCst = TotCst + StringUtilities.MBString.Str_Num_Val(LneDta[6]);

                        // As in Rpt06011321, the percent is cost ÷ committed × 100, rounded to 2,
                        // blank when committed is 0 and capped at "100.00".
                        if (StringUtilities.MBString.Str_Num_Val(LneDta[4]) > 0m)
                        {
                            LneDta[7] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(CstCmt / StringUtilities.MBString.Str_Num_Val(LneDta[4]) * 100m, 2));
                            if (StringUtilities.MBString.Str_Num_Val(LneDta[7]) >= 100m)
                            {
                                LneDta[7] = "100.00";
                            }
                        }
                        else
                        {
                            LneDta[7] = "";
                        }

                        // Remaining is committed − cost when positive, added to TotRmn. Otherwise
                        // it is blank.
                        if (StringUtilities.MBString.Str_Num_Val(LneDta[4]) - CstCmt > 0m)
                        {
                            LneDta[8] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(LneDta[4]) - CstCmt);
                            TotRmn = TotRmn + StringUtilities.MBString.Str_Num_Val(LneDta[8]);
                        }
                        else
                        {
                            LneDta[8] = "";
                        }
                        // Overrun is cost − committed when positive, added to TotOvr. Otherwise it
                        // is blank.
                        if (CstCmt - StringUtilities.MBString.Str_Num_Val(LneDta[4]) > 0m)
                        {
                            LneDta[9] = StringUtilities.MBString.Str_Fmt_Num(CstCmt - StringUtilities.MBString.Str_Num_Val(LneDta[4]));
                            TotOvr = TotOvr + StringUtilities.MBString.Str_Num_Val(LneDta[9]);
                        }
                        else
                        {
                            LneDta[9] = "";
                        }

                        // Build List of cost variance formula fields
                        string bdgTag = GlobalValues.CHR167 + "sbcgln*prmbdg" + GlobalValues.CHR167;
                        // Each tag wraps a field name in CHR167 so the formula refers to that cell
                        // on the same row.
                        string cmtTag = GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
                        string cstTag = GlobalValues.CHR167 + "sbcgln*cstdte" + GlobalValues.CHR167;
                        // difnce = prmbdg − comcst.
                        string CmtPrd = "sbcgln*difnce" + GlobalValues.CHR164 + bdgTag + "-" + cmtTag;
                        // PctFld rounds cstdte ÷ comcst × 100 to two places.
                        string PctFld = "ROUND(" + cstTag + " / " + cmtTag + " * 100, 2)";
                        // prccom uses the percent when committed is above 0, capped at 100, and 0
                        // otherwise.
                        CmtPrd = CmtPrd + GlobalValues.CHR177 + "sbcgln*prccom" + GlobalValues.CHR164 + "IF(" + cmtTag + ">0,IF(" + PctFld + ">100,100," + PctFld + "),0)";
                        // cmtrmn = comcst − cstdte when positive, else 0.
                        CmtPrd = CmtPrd + GlobalValues.CHR177 + "sbcgln*cmtrmn" + GlobalValues.CHR164 + "IF(" + cmtTag + "-" + cstTag + ">0," + cmtTag + "-" + cstTag + ",0)";
                        // varnce = cstdte − comcst when positive, else 0, mirroring the values
                        // computed above.
                        CmtPrd = CmtPrd + GlobalValues.CHR177 + "sbcgln*varnce" + GlobalValues.CHR164 + "IF(" + cstTag + "-" + cmtTag + ">0," + cstTag + "-" + cmtTag + ",0)";

                        // Writes the job row with nine fields, seven of which carry the formulas
                        // above.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*jobnum,sbcgln*jobnme,sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*prccom,sbcgln*cmtrmn,sbcgln*varnce", RptLns[3], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*prccom,sbcgln*cmtrmn,sbcgln*varnce", CmtPrd);

                        detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[3] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                        // Makes the job number cell a drill-down target keyed on actrec.recnum.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "sbcgln*jobnum", "", "", true);

                        // Budget drill filter for this job and cost code, linked to 70000001.RPF.
                        selCriteria = "bdglin.recnum = " + Job.ToString() + " And " +
                                      "bdglin.cstcde = " + CstCde.ToString();

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                    "sbcgln*prmbdg",
                                                    "70000001.RPF", selCriteria, true);

                        // PO drill filter, linked from the committed cell to 70000007.RPF.
                        selCriteria = "pchord.jobnum = " + Job.ToString() + " And " +
                                      "pcorln.cstcde = " + CstCde.ToString();

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                    "sbcgln*comcst",
                                                    "70000007.RPF", selCriteria, true);

                        // Job cost drill filter with status 1, linked from the cost cell to
                        // 06010221.RPF.
                        selCriteria = "jobcst.jobnum = " + Job.ToString() + " And " +
                                      "jobcst.cstcde = " + CstCde.ToString() + " And " +
                                      "jobcst.status = 1";

                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                    "sbcgln*cstdte",
                                                    "06010221.RPF", selCriteria, true);
                    }

                    // The printed key becomes the held key before the next key is chosen.
                    DivHld = CstDiv;
                    CstHld = CstCde;
                    JobHld = Job;

                    // Calculate Values for Next Row Data
                    ZalriRix.Reporting.ProjectManagementReports.Srt_Low_Div(ChgLne, SvcLln, JstLne, BidLne, ChcLne, pct, pc2, ref CstDiv, ref CstCde, ref Job);
                } // End Of Number Array Loop


                // Writes the subtotal of the last cost code, which no later code change would
                // trigger, unless all six totals are zero.
                if (TotBdg != decimal.Zero || TotCmt != decimal.Zero || TotDif != decimal.Zero || TotCst != decimal.Zero || TotRmn != decimal.Zero || TotOvr != decimal.Zero)
                {
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Num(TotBdg, 0);
                    LneDta[2] = StringUtilities.MBString.Str_Fmt_Num(TotCmt, 0);
                    LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(TotDif, 0);
                    LneDta[4] = StringUtilities.MBString.Str_Fmt_Num(TotCst, 0);
                    LneDta[5] = StringUtilities.MBString.Str_Fmt_Num(TotRmn, 0);
                    LneDta[6] = StringUtilities.MBString.Str_Fmt_Num(TotOvr, 0);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "4,5", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[4], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[5], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.JobTotal);
                    TotBdg = decimal.Zero;
                    TotCmt = decimal.Zero;
                    TotDif = decimal.Zero;
                    TotCst = decimal.Zero;
                    TotRmn = decimal.Zero;
                    TotOvr = decimal.Zero;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[6], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                }

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[6], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "7,8,9", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[7], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[8], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);

                foreach (string itemStr in JobInfo)
                {
                    JobDta = StringUtilities.MBString.ConvertToStringArray(itemStr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[9], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[9] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[9], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);
                    JobDta = new string[JobDta.GetUpperBound(0) + 1];
                }

                // Ends the single report section and restores the heading saved at the start.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
                GlobalValues.RepSel = OrgRpt;

            }

        }

        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt06011341(string[] RptLns)
        {

            Rpt06011341(RptLns, null);
        }

        /// <summary>
        /// Per job, prints one row per cost code with budget plus changes, upgrade budget, total
        /// budget, cost, committed, variance, upgrade price and upgrade margin. A summary of
        /// contract, upgrade, cost, profit, amount from invoices and balance follows. RptCk1 is the
        /// PO sales tax flag here, and RptCk2 the uncomputed payroll flag.
        /// </summary>
        public static void Rpt06011341(string[] RptLns, DrillDown.Controller Controller)
        {
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {

                // PdTot sums ttlpad from the job's acrinv rows with status below 5.
                decimal PdTot = 0m;
                string PdFld = "";
                // EstCst is the job's price total: JobDta[3] + JobDta[4] + the upgrade price
                // total.
                decimal EstCst = 0;
                string CstLne = String.Empty;
                int POonly = 0;
                decimal Job = 0;
                int Phs_Cnt = 0;
                int Job_Cnt = 0;
                string SelFlds = "";

                String Sql_Sel = "", JobFsc = "";
                int RptRow = 0;
                int RptTop = 0;
                int CstCnt = 0;
                String DtaStr = String.Empty, LneStr = String.Empty;
                decimal LaborBurdenRate = 0m;

                String[] LneDta = new string[11];
                decimal[] CstTot = null;
                string detailRows = String.Empty;
                int rowNumber = 0;
                string selCriteria = String.Empty;

                // The controller is stored for every drill-down call, and the current options are
                // saved.
                mDrillDownController = Controller;
                DrillDown.DDManager.SetAllReportOptions(GlobalValues.RptCk1,
                                                       GlobalValues.RptCk2,
                                                       GlobalValues.RptCk3,
                                                       GlobalValues.RptCk4,
                                                       GlobalValues.RptCk5,
                                                       GlobalValues.RptOpt);


                // Registers this report's number with the drill-down manager.
                DrillDown.DDManager.SetDrillDownReportOption("06011341");

                // Here the burden prompt depends on RptCk2, the flag that adds "Uncomputed
                // Payroll" to the heading.
                if (GlobalValues.RptCk2 == 1)
                {
                    string LabCayLuc = "Labor";
                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                    {
                        LabCayLuc = "Labour";
                    }
                    if (!PrintingUtilities.PrintingStopLight.IsRefresh)
                    {
                        GlobalConstants.DlgTxt = "sbcgln^labbur\t" + LabCayLuc + " Burden %\t{labbur[N]}\t";
                        MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportVariables.DefInstance, 1);
                        if (GlobalConstants.DlgRtn == "cancel")
                        {
                            GlobalConstants.DlgRtn = string.Empty;
                            PrintingUtilities.PrintingStopLight.IsRed = true;
                            return;
                        }
                    }

                    // The rate is stored in DDManager for drill-down use.
                    LaborBurdenRate = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);

                    DrillDown.DDManager.SetLaborBurdenRate(LaborBurdenRate);
                }

                //  Cost Code Table
                Sql_Sel = "Select recnum From cstcde order by cstcde.recnum";
                // CstTot collects the cost code numbers from slot 1 up, in ascending order.
                String[] CstCde = new String[2];
                RowData RptCost = cn.ReadData(Sql_Sel);
                List<string> CostRec = RptCost.GetFieldData();
                CstCnt = 0;
                foreach (string ItemStr in CostRec)
                {
                    CstCde = ZalriRix.StringUtilities.MBString.ConvertToStringArray(ItemStr);
                    CstCnt = CstCnt + 1;
                    Array.Resize(ref CstTot, CstCnt + 1);
                    CstTot[CstCnt] = ZalriRix.StringUtilities.MBString.Str_Num_Val(CstCde[1]);
                }

                //job data - ALL Records
                JobFsc = "cstcde.recnum,actrec.recnum,actrec.jobnme,prmchg.upgrde";
                // The field list includes the prmchg upgrade flag and the pmcgln price fields used
                // by the upgrade readers.
                JobFsc = JobFsc + ",bdglin.cstcde,bdglin.ttlbdg,bdglin.jobnum";
                JobFsc = JobFsc + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum,pmcgln.aprprc,pmcgln.reqprc,pmcgln.cstcde";
                // Subcontract fields are listed for option 2 or 3, and purchase order fields for
                // option 1 or 3.
                if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                { // Subcontracts
                    JobFsc = JobFsc + ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum";
                }
                JobFsc = JobFsc + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum";
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                { // POs
                    JobFsc = JobFsc + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
                }
                // The payroll fields are listed only when RptCk2 is 1.
                if (GlobalValues.RptCk2 == 1)
                { // Uncom Payroll
                    JobFsc = JobFsc + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum";
                }

                string DateField = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                string StandardReportWhere = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                JobFsc = JobFsc + DateField + StandardReportWhere;

                // A -1 from the check stops the report red.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref JobFsc) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }
                // Adds up the header heights to find where each page body starts.
                DtaStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                while (LneStr.Length > 0)
                {
                    RptTop = (int)(RptTop + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    DtaStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref LneStr, GlobalConstants.CrtLnf);
                }
                RptRow = RptTop;

                // After the check, JobFsc is reused to hold the job query from
                // GlobalValues.RptSql.
                JobFsc = GlobalValues.RptSql;
                RowData RptData = cn.ReadData(JobFsc, false, out SelFlds, false, false);
                List<string> RptInfo = RptData.GetFieldData();
                Job_Cnt = RptInfo.Count;
                Phs_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(SelFlds, ",") + 1;
                String[] JobDta = new string[Phs_Cnt + 1];
                // With no jobs, the message is shown, and the loop below has no rows to run.
                if (Job_Cnt == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                }

                // The pay type map is read once for every Red_Ctm call.
                Dictionary<int, int> systemPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cn);

                foreach (string Job_Item in RptInfo)
                {
                    JobDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Job_Item);

                    // Each job restarts from the header at the top row.
                    DtaStr = GlobalValues.RptHdr;
                    RptRow = RptTop;

                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    // This query puts the job number in field 5 and the name in field 6. Fields 3
                    // and 4 are printed into the actrec.actprc and actrec.lotprm cells further
                    // down.
                    Job = ZalriRix.StringUtilities.MBString.Str_Num_Val(JobDta[5]);
                    GlobalValues.RepSel = "Job# " + Job.ToString()
                                          + " " + JobDta[6];

                    GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
                    // Option 1 means purchase orders and sets POonly to -1, 2 means subcontracts,
                    // and 3 means both.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            GlobalValues.RepSel = GlobalValues.RepSel + " Purchase Orders";
                            POonly = -1;
                            break;
                        case 2:
                            GlobalValues.RepSel = GlobalValues.RepSel + " Subcontracts";
                            break;
                        case 3:
                            GlobalValues.RepSel = GlobalValues.RepSel + " POs and Subcontracts";
                            break;
                    }
                    // RptCk1 adds "PO Sales Tax" to the heading and is also the tax flag passed to
                    // Red_Pbl.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
                    }
                    if (GlobalValues.RptCk2 == 1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Uncomputed Payroll";
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");


                    // Eight fresh arrays per job, indexed like CstTot. Slot 0 is read later as the
                    // job total.
                    decimal[] BdgTtl = new decimal[CstCnt + 1];
                    decimal[] ChgBdg = new decimal[CstCnt + 1];
                    decimal[] UpgBdg = new decimal[CstCnt + 1];
                    decimal[] CstTtl = new decimal[CstCnt + 1];
                    decimal[] CmtCon = new decimal[CstCnt + 1];
                    decimal[] CmtPos = new decimal[CstCnt + 1];
                    decimal[] PayCst = new decimal[CstCnt + 1];
                    decimal[] UpgPrc = new decimal[CstCnt + 1];

                    //Budget changes
                    ZalriRix.Reporting.ProjectManagementReports.Red_Bgr(cn, Job, CstTot, BdgTtl);

                    // Change Data
                    ZalriRix.Reporting.ProjectManagementReports.Red_Chg_Upg(cn, Job, CstTot, ChgBdg, CmtCon, UpgBdg, POonly);
                    // Red_Prm_Chg_Upg fills UpgPrc, which prints as the upgrade price column.
                    ZalriRix.Reporting.ProjectManagementReports.Red_Prm_Chg_Upg(cn, Job, CstTot, UpgPrc);

                    // Subcontract amounts go into CmtCon for option 2 or 3.
                    if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
                    { // Subcontracts
                        // Subcontract Change Data
                        ZalriRix.Reporting.ProjectManagementReports.Red_Sbc(cn, Job, CstTot, CmtCon);
                    }
                    //Job Cost Data
                    ZalriRix.Reporting.ProjectManagementReports.Red_Jst(cn, Job, CstTot, CstTtl, CmtCon, 0, POonly);
                    // Purchase orders go into CmtPos for option 1 or 3, with Developer passed as
                    // 0.
                    if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                    { // POs
                        ZalriRix.Reporting.ProjectManagementReports.Red_Pbl(cn, Job, CstTot, CmtPos, 0, GlobalValues.RptCk1);
                    }

                    // Uncomputed payroll goes into PayCst only when RptCk2 is 1.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        // Uncomputed Payroll
                        ZalriRix.Reporting.ProjectManagementReports.Red_Ctm(cn, Job, LaborBurdenRate, CstTot, PayCst, systemPayTypes);
                    }
                    //  Print Results 
                    for (int Cst_Cnt = 1; Cst_Cnt <= CstCnt; Cst_Cnt++)
                    {

                        // A cost code is printed only if one of its eight amounts is non-zero.
                        if (System.Math.Abs(BdgTtl[Cst_Cnt]) > 0
                            || System.Math.Abs(ChgBdg[Cst_Cnt]) > 0
                            || System.Math.Abs(UpgBdg[Cst_Cnt]) > 0
                            || System.Math.Abs(CstTtl[Cst_Cnt]) > 0
                            || System.Math.Abs(CmtCon[Cst_Cnt]) > 0
                            || System.Math.Abs(CmtPos[Cst_Cnt]) > 0
                            || System.Math.Abs(PayCst[Cst_Cnt]) > 0
                            || System.Math.Abs(UpgPrc[Cst_Cnt]) > 0)
                        {
                            // The code goes in column 1 with three decimals, and its name in
                            // column 2.
                            CstLne = CstTot[Cst_Cnt].ToString("##############0.000");
                            LneDta[1] = CstLne;
                            LneDta[2] = MiddleMan.GetField(cn, "cstcde", "cdenme", CstTot[Cst_Cnt].ToString(), "recnum");
                            // Column 3 = budget + change budget, column 4 = upgrade budget, and
                            // column 5 = their sum.
                            LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(BdgTtl[Cst_Cnt] + ChgBdg[Cst_Cnt], 0);
                            LneDta[4] = StringUtilities.MBString.Str_Fmt_Num(UpgBdg[Cst_Cnt], 0);
                            LneDta[5] = StringUtilities.MBString.Str_Fmt_Num(BdgTtl[Cst_Cnt] + ChgBdg[Cst_Cnt] + UpgBdg[Cst_Cnt], 0);
                            LneDta[6] = StringUtilities.MBString.Str_Fmt_Num(CstTtl[Cst_Cnt], 0);
                            LneDta[7] = StringUtilities.MBString.Str_Fmt_Num(CmtCon[Cst_Cnt] + CmtPos[Cst_Cnt]
                                                                                + PayCst[Cst_Cnt], 0);
                            // Variance = printed total budget − (cost + printed committed). For
                            // example, 50,000 − (30,000 + 15,000) gives 5,000.
                            LneDta[8] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(LneDta[5]) - (CstTtl[Cst_Cnt] + StringUtilities.MBString.Str_Num_Val(LneDta[7])));
                            LneDta[9] = StringUtilities.MBString.Str_Fmt_Num(UpgPrc[Cst_Cnt], 0);
                            // The upgrade margin is computed only for a positive upgrade price:
                            // (price − upgrade budget) ÷ price × 100. For example, 5,000 and 4,000
                            // give 20.
                            if (StringUtilities.MBString.Str_Num_Val(LneDta[9]) > 0)
                            {
                                LneDta[10] = StringUtilities.MBString.Str_Fmt_Num((StringUtilities.MBString.Str_Num_Val(LneDta[9]) - UpgBdg[Cst_Cnt]) / StringUtilities.MBString.Str_Num_Val(LneDta[9]) * 100);
                            }
                            else
                            {
                                LneDta[10] = "";
                            }
                            // Each part wraps a field name in CHR167 so the formulas refer to
                            // cells on the same row.
                            string CommonPart = GlobalValues.CHR167 + "actrec*budchg" + GlobalValues.CHR167;
                            string UpgradedPart = GlobalValues.CHR167 + "actrec*upgbdg" + GlobalValues.CHR167;
                            string UpSumPart = GlobalValues.CHR167 + "actrec*ttlbdg" + GlobalValues.CHR167;
                            string CstdtePart = GlobalValues.CHR167 + "actrec*cstdte" + GlobalValues.CHR167;
                            string ComdtePart = GlobalValues.CHR167 + "actrec*comdte" + GlobalValues.CHR167;
                            string UpgprcPart = GlobalValues.CHR167 + "actrec*upgprc" + GlobalValues.CHR167;

                            // ttlbdg = budchg + upgbdg, and varnce = ttlbdg − (cstdte + comdte).
                            string Str2Use2 = "actrec*ttlbdg" + GlobalValues.CHR164 + CommonPart + "+" + UpgradedPart;
                            Str2Use2 = Str2Use2 + GlobalValues.CHR177 + "actrec*varnce" + GlobalValues.CHR164 + UpSumPart + "-(" + CstdtePart + "+" + ComdtePart + ")";
                            // upgmrg repeats the margin rule: blank-safe 0 when the upgrade price
                            // is not above 0.
                            Str2Use2 = Str2Use2 + GlobalValues.CHR177 + "actrec*upgmrg" + GlobalValues.CHR164 + "IF(" + UpgprcPart + ">0,(" + UpgprcPart + "-" + UpgradedPart + ")/" + UpgprcPart + "*100,0)";

                            // Writes the row with ten fields, eight of which can carry the
                            // formulas above.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*cstcde,actrec*cdedsc,actrec*budchg,actrec*upgbdg,actrec*ttlbdg,actrec*cstdte,actrec*comdte,actrec*varnce,actrec*upgprc,actrec*upgmrg", RptLns[1], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*budchg,actrec*upgbdg,actrec*ttlbdg,actrec*cstdte,actrec*comdte,actrec*varnce,actrec*upgprc,actrec*upgmrg", Str2Use2);

                            detailRows = DrillDown.DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, DtaStr, ref rowNumber);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "actrec*cstcde", "", "", true);

                            // Budget drill filter for this job and cost code, linked to
                            // 70000001.RPF.
                            selCriteria = "bdglin.recnum = " + Job.ToString() + " And " + "bdglin.cstcde = " + CstTot[Cst_Cnt].ToString();

                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                            "actrec*budchg",
                                                            "70000001.RPF", selCriteria, true);

                            // Upgrade budget drill: change rows with status 1 and the upgrade flag
                            // set, linked to 06040521.RPF.
                            selCriteria = "prmchg.jobnum = " + Job.ToString() + " And " +
                                          "sbcgln.cstcde = " + CstTot[Cst_Cnt].ToString() + " And " +
                                          "prmchg.status = 1 And " +
                                          "prmchg.upgrde = 1";

                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                            "actrec*upgbdg",
                                                            "06040521.RPF", selCriteria, true);

                            // PO drill for this job and code, linked from the committed cell to
                            // 70000002.RPF.
                            selCriteria = "pchord.jobnum = " + Job.ToString() + " And " +
                                          "pcorln.cstcde = " + CstTot[Cst_Cnt].ToString();

                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                            "actrec*comdte",
                                                            "70000002.RPF", selCriteria, true);

                            // Job cost drill with status 1, linked from the cost cell to
                            // 06010221.RPF.
                            selCriteria = "jobcst.jobnum = " + Job.ToString() + " And " +
                                          "jobcst.cstcde = " + CstTot[Cst_Cnt].ToString() + " And " +
                                          "jobcst.status = 1";

                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                            "actrec*cstdte",
                                                            "06010221.RPF", selCriteria, true);

                            // Upgrade price drill on pmcgln for this code, with status 1 and the
                            // upgrade flag, linked to 06040422.RPF.
                            selCriteria = "prmchg.jobnum = " + Job.ToString() + " And " +
                                          "prmchg.status = 1 And " +
                                          "pmcgln.cstcde = " + CstTot[Cst_Cnt].ToString() + " And " +
                                          "prmchg.upgrde = 1";

                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, string.Empty,
                                                            "actrec*upgprc",
                                                            "06040422.RPF", selCriteria, true);
                        }
                    } // End of Cost Count
                      // Print Job Total line
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Num(BdgTtl[0] + ChgBdg[0], 0);
                    // The job totals come from slot 0 of each array and shift one column left,
                    // because there is no name column.
                    LneDta[2] = StringUtilities.MBString.Str_Fmt_Num(UpgBdg[0], 0);
                    LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(BdgTtl[0] + ChgBdg[0] + UpgBdg[0], 0);
                    LneDta[4] = StringUtilities.MBString.Str_Fmt_Num(CstTtl[0], 0);
                    LneDta[5] = StringUtilities.MBString.Str_Fmt_Num(CmtCon[0] + CmtPos[0] + PayCst[0], 0);
                    // The total variance is printed total budget − (cost + printed committed), the
                    // same rule as on the rows.
                    LneDta[6] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(LneDta[3]) - (CstTtl[0] + StringUtilities.MBString.Str_Num_Val(LneDta[5])));
                    LneDta[7] = StringUtilities.MBString.Str_Fmt_Num(UpgPrc[0], 0);

                    // Writes the totals as a GrandTotal row with seven formula-capable fields.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*budchg,actrec*upgbdg,actrec*ttlbdg,actrec*cstdte,actrec*comdte,actrec*varnce,actrec*upgprc", RptLns[2], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*budchg,actrec*upgbdg,actrec*ttlbdg,actrec*cstdte,actrec*comdte,actrec*varnce,actrec*upgprc", ZalriRix.ReportManager.PageObject.eRowType.GrandTotal);

                    // The seven GUIDs arrive in field order. The sixth, varnce, is read and
                    // discarded, so CmtPrc gets the upgrade price cell.
                    string CmtPcon = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(7);
                    string CmtBud = string.Empty;
                    string CmtUpg = string.Empty;
                    string CmtTtl = string.Empty;
                    string CmtCst = string.Empty;
                    string CmtCom = string.Empty;
                    string CmtPrc = string.Empty;

                    if (CmtPcon.Length > 0)
                    {
                        CmtBud = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",") + GlobalValues.CHR167;
                        CmtUpg = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",") + GlobalValues.CHR167;
                        CmtTtl = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",") + GlobalValues.CHR167;
                        CmtCst = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",") + GlobalValues.CHR167;
                        CmtCom = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",") + GlobalValues.CHR167;
                        ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",");
                        CmtPrc = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPcon, ",") + GlobalValues.CHR167;
                    }

                    // RptLns[3] is written three times in a row.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[3], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[3], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[3], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);

                    // Save Subtotal Information
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "4,5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[4], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[5], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[6], JobDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);

                    // Print out totals
                    LneDta[1] = JobDta[3];
                    // Column 2 is budget + changes, and column 3 is JobDta[3] minus it. For
                    // example, 300,000 − 260,000 gives 40,000.
                    LneDta[2] = StringUtilities.MBString.Str_Fmt_Num(BdgTtl[0] + ChgBdg[0], 0);
                    LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(JobDta[3]) - (BdgTtl[0] + ChgBdg[0]));

                    // The budget cell is tied to the total budget cell. The profit cell is the
                    // actrec.actprc cell minus that budget.
                    string CmtLst = "actrec*budchg" + GlobalValues.CHR164 + CmtBud;
                    CmtLst = CmtLst + GlobalValues.CHR177 + "actrec*bdgpft" + GlobalValues.CHR164 + GlobalValues.CHR167 + "actrec.actprc" + GlobalValues.CHR167 + "-" + CmtBud;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec.actprc,actrec*budchg,actrec*bdgpft", RptLns[7], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec.actprc,actrec*budchg,actrec*bdgpft", CmtLst);

                    // CmtPdn takes the first of the three GUIDs, the cell written into
                    // actrec.actprc.
                    string CmtPup = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                    string CmtPdn = string.Empty;
                    if (CmtPup.Length > 0)
                    {
                        CmtPdn = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPup, ",") + GlobalValues.CHR167;
                    }

                    LneDta[1] = JobDta[4];
                    LneDta[2] = JobDta[4];

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec.lotprm,actrec*bdgpft", RptLns[8], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*bdgpft");

                    string CmtBid = GlobalValues.CHR167 + ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                    // Upgrade profit = upgrade price total − upgrade budget total. For example,
                    // 12,000 − 9,000 gives 3,000.
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Num(UpgPrc[0], 0);
                    LneDta[2] = StringUtilities.MBString.Str_Fmt_Num(UpgBdg[0], 0);
                    LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(UpgPrc[0] - UpgBdg[0]);
                    CmtLst = "actrec*upgprc" + GlobalValues.CHR164 + CmtPrc;
                    CmtLst = CmtLst + GlobalValues.CHR177 + "actrec*upgbdg" + GlobalValues.CHR164 + CmtUpg;
                    CmtLst = CmtLst + GlobalValues.CHR177 + "actrec*bdgpft" + GlobalValues.CHR164 + GlobalValues.CHR167 + "actrec*upgprc" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "actrec*upgbdg" + GlobalValues.CHR167;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*upgprc,actrec*upgbdg,actrec*bdgpft", RptLns[9], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*upgprc,actrec*upgbdg,actrec*bdgpft", CmtLst);

                    // The total price adds both job fields and the upgrade price, and the parsed
                    // result is kept in EstCst.
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(JobDta[3]) + StringUtilities.MBString.Str_Num_Val(JobDta[4]) + UpgPrc[0], 0);
                    EstCst = StringUtilities.MBString.Str_Num_Val(LneDta[1]);
                    LneDta[2] = StringUtilities.MBString.Str_Fmt_Num(BdgTtl[0] + ChgBdg[0] + UpgBdg[0], 0);
                    // The total profit adds the base profit, JobDta[4] and the upgrade profit, and
                    // the formula below mirrors that sum with cell references.
                    LneDta[3] = StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(JobDta[3]) - (BdgTtl[0] + ChgBdg[0]) + StringUtilities.MBString.Str_Num_Val(JobDta[4]) + (UpgPrc[0] - UpgBdg[0]));
                    CmtLst = "actrec*ttlprc" + GlobalValues.CHR164 + CmtPdn + "+" + CmtBid + "+" + CmtPrc;
                    CmtLst = CmtLst + GlobalValues.CHR177 + "actrec*ttlbdg" + GlobalValues.CHR164 + CmtTtl;
                    CmtLst = CmtLst + GlobalValues.CHR177 + "actrec*bdgpft" + GlobalValues.CHR164 + CmtPdn + "-" + CmtBud + "+" + CmtBid + "+(" + CmtPrc + "-" + CmtUpg + ")";
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*ttlprc,actrec*ttlbdg,actrec*bdgpft", RptLns[10], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*ttlprc,actrec*ttlbdg,actrec*bdgpft", CmtLst);


                    // CmtTup takes the first of the last three GUIDs, the total price cell.
                    CmtPup = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                    string CmtTup = string.Empty;
                    if (CmtPup.Length > 0)
                    {
                        CmtTup = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtPup, ",") + GlobalValues.CHR167;
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[11], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "12,13,14,15,16,17,18,19", RptLns, GlobalValues.RptHdr, ref DtaStr, ref RptRow);

                    // Cost to date, formatted with Str_Fmt_Cur and tied to the cost total cell.
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Cur(CstTtl[0]);
                    CmtLst = "actrec*cstdte" + GlobalValues.CHR164 + CmtCst;

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*cstdte", RptLns[12], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*cstdte", CmtLst);

                    // Committed = contract + PO + payroll, tied to the committed total cell.
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Cur(CmtCon[0] + CmtPos[0] + PayCst[0]);
                    CmtLst = "actrec*comdte" + GlobalValues.CHR164 + CmtCom;

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*comdte", RptLns[13], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*comdte", CmtLst);

                    // Total cost = cost + committed, with a formula summing the two cells.
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Cur(CstTtl[0] + CmtCon[0] + CmtPos[0] + PayCst[0]);
                    CmtLst = "actrec*ttlcst" + GlobalValues.CHR164 + CmtCst + "+" + CmtCom;

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*ttlcst", RptLns[14], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*ttlcst", CmtLst);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[15], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);

                    // Actual profit = EstCst − total cost. For example, 320,000 − 290,000 gives
                    // 30,000.
                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Cur(EstCst - (CstTtl[0] + CmtCon[0] + CmtPos[0] + PayCst[0]));
                    CmtLst = "actrec*actpft" + GlobalValues.CHR164 + CmtTup + "-(" + CmtCst + "+" + CmtCom + ")";

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*actpft", RptLns[16], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*actpft", CmtLst);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, SelFlds, RptLns[17], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr);

                    PdFld = "ttlpad";
                    // Reads ttlpad from every acrinv row of this job with status below 5.
                    Sql_Sel = "Select " + PdFld + " from acrinv where jobnum = " + Job.ToString() + " And status < 5";
                    CstCde = new String[2];
                    RowData PdData = cn.ReadData(Sql_Sel);
                    List<string> PdRec = PdData.GetFieldData();
                    PdTot = 0m;
                    foreach (string PdItem in PdRec)
                    {
                        // JobDta is reused to hold each invoice row, so no job field can be read
                        // from it after this loop.
                        JobDta = StringUtilities.MBString.ConvertToStringArray(PdItem);
                        // PdTot is the plain sum of the first field of each invoice row, and 0
                        // when there are none.
                        PdTot = PdTot + StringUtilities.MBString.Str_Num_Val(JobDta[1]);
                    }

                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Cur(PdTot);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*pddate", RptLns[18], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*pddate");

                    string CmtPup2 = GlobalValues.CHR167 + ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                    LneDta[1] = StringUtilities.MBString.Str_Fmt_Cur(EstCst - PdTot);
                    CmtLst = "actrec*balnce" + GlobalValues.CHR164 + CmtTup + "-" + CmtPup2;

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "actrec*balnce", RptLns[19], LneDta, ref DtaStr, ref RptRow, ref GlobalValues.RptHdr, "actrec*balnce", CmtLst);

                    // Ends the job's section and clears JobDta.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
                    JobDta = new string[JobDta.GetUpperBound(0) + 1];
                } // End Of Job Loop
            }


        }

        /// <summary>
        /// Prints a one-page job summary from the text currently shown on the Frm6_12 form. Form
        /// controls are found by field name, their text is placed into fixed report lines with
        /// formulas linking the totals, and any grid rows on the form are appended.
        /// </summary>
        public static void Rpt06120021(string[] RptLns)
        {
            using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Sql_Sel = String.Empty;

                string DtaStr = String.Empty;
                string LneStr = String.Empty;
                string HdrLne = String.Empty;
                // DtaRow adds up the header heights, as RptTop does in the other reports, and then
                // serves as the current row.
                int DtaRow = 0;
                // PgeCnt is never changed here, so every Rpt_Pge_Fed call gets 0.
                int PgeCnt = 0;
                // Clears GlobalConstants.RepSel; the heading used by the other reports lives in
                // GlobalValues.
                GlobalConstants.RepSel = "";

                DtaStr = GlobalValues.RptHdr;
                LneStr = GlobalValues.RptHdr;
                while (LneStr.Length > 0)
                {
                    DtaRow = (int)(DtaRow + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref LneStr, "\t")));
                    HdrLne = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref LneStr, GlobalConstants.CrtLnf);
                }

                string[] LneDta = new string[11];


                // Reads the "Text1" control array from the form by field name through
                // TypeResolver. Slot 1 holds the job name.
                MasterBuilder.CodePort.Controls.VbxTextBox[] JobLbl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox[]>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "Text1");
                LneDta[1] = JobLbl[1].Text;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*jobnme", RptLns[1], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[2], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                MasterBuilder.CodePort.Controls.VbxTextBox[] JobLbl2 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox[]>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblClient");
                LneDta[1] = JobLbl2[0].Text;
                LneDta[2] = JobLbl2[3].Text;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*clnnme,wrkcnt*phnnum", RptLns[3], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                LneDta[1] = JobLbl2[1].Text;
                LneDta[2] = JobLbl2[4].Text;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*contct,wrkcnt*faxnum", RptLns[4], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                LneDta[1] = JobLbl2[2].Text;
                LneDta[2] = JobLbl2[5].Text;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*email_,wrkcnt*cellnum", RptLns[5], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[6], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                // Each label below is fetched by name from the same form, and only its Text is
                // used.
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl3 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblContract");
                LneDta[1] = JobLbl3.Text;
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl4 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblBudget");
                LneDta[2] = JobLbl4.Text;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*cntamt,wrkcnt*orgbdg", RptLns[7], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr, "wrkcnt*cntamt,wrkcnt*orgbdg");

                // The first GUID is the contract cell (Chg1) and the second the original budget
                // cell (Bdg1).
                string CmtArw = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(2);
                string Chg1 = string.Empty;
                string Bdg1 = string.Empty;
                if (CmtArw.Length > 0)
                {
                    Chg1 = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtArw, ",") + GlobalValues.CHR167;
                    Bdg1 = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtArw, ",") + GlobalValues.CHR167;
                }
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl5 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblApprvdChanges");
                LneDta[1] = JobLbl5.Text;
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl6 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblChngBudget");
                LneDta[2] = JobLbl6.Text;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*aprchg,wrkcnt*bdgchg", RptLns[8], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr, "wrkcnt*aprchg,wrkcnt*bdgchg");

                // The first GUID is the approved changes cell (Chg2) and the second the budget
                // change cell (Rec2).
                CmtArw = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(2);
                string Chg2 = string.Empty;
                string Rec2 = string.Empty;
                if (CmtArw.Length > 0)
                {
                    Chg2 = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtArw, ",") + GlobalValues.CHR167;
                    Rec2 = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtArw, ",") + GlobalValues.CHR167;
                }
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl7 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblTotContract");
                LneDta[1] = JobLbl7.Text;
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl8 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblTotBudget");
                LneDta[2] = JobLbl8.Text;
                // Dollar rounding is switched on before the totals and percentage lines are
                // written.
                ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);

                // Total contract = contract cell + approved changes cell, and total budget =
                // budget cell + budget change cell.
                Sql_Sel = "wrkcnt*ttlcnt" + GlobalValues.CHR164 + Chg1 + "+" + Chg2;
                Sql_Sel = Sql_Sel + GlobalValues.CHR177 + "wrkcnt*ttlbdg" + GlobalValues.CHR164 + Bdg1 + "+" + Rec2;

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*ttlcnt,wrkcnt*ttlbdg", RptLns[9], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr, "wrkcnt*ttlcnt,wrkcnt*ttlbdg", Sql_Sel);

                CmtArw = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(2);
                string Chg3 = string.Empty;
                if (CmtArw.Length > 0)
                {
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtArw, ",");
                    Chg3 = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref CmtArw, ",") + GlobalValues.CHR167;
                }
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl9 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblCostsToDate");
                LneDta[1] = JobLbl9.Text;
                MasterBuilder.CodePort.Controls.VbxTextBox JobLbl10 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox>(MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, "lblPrcntBudget");
                LneDta[2] = JobLbl10.Text;

                string CstFld = GlobalValues.CHR167 + "wrkcnt*cstdte" + GlobalValues.CHR167;

                // Percent of budget = cost ÷ total budget × 100, rounded to 0 when the budget is
                // above 0, otherwise 0. For example, 45,000 ÷ 90,000 gives 50.
                Sql_Sel = "wrkcnt*cstprc" + GlobalValues.CHR164 + "IF(" + Chg3 + ">0,ROUND((" + CstFld + "/" + Chg3 + ")*100,0),0)";

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "wrkcnt*cstdte,wrkcnt*cstprc", RptLns[10], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr, "wrkcnt*cstdte,wrkcnt*cstprc", Sql_Sel);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[11], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                // When the form left grid rows in GlobalConstants.GridData, the header switches to
                // the grid header before the grid rows are printed.
                if (GlobalConstants.GridData.Count > 0)
                {
                    GlobalValues.RptHdr = GlobalConstants.GrdHdr;
                    // RptLns[12] is overwritten with the grid header and written as the grid title
                    // line.
                    RptLns[12] = GlobalConstants.GrdHdr;
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[12], LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);

                    List<string> CmtCur = GlobalConstants.GridData;

                    // Each grid row is printed as its own line, after Rpt_Pge_Fed receives the
                    // page state.
                    foreach (string ItmCmt in CmtCur)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Pge_Fed(cn, PgeCnt, GlobalValues.RptHdr, ref DtaStr, ref DtaRow);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "", ItmCmt, LneDta, ref DtaStr, ref DtaRow, ref GlobalValues.RptHdr);
                    }

                    // Ends the report once the grid rows are written, and returns so the end is
                    // not written a second time.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
                    return;
                }

                // With no grid rows, the page is ended with the job status rows only.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref DtaStr);
            }
        }
    }
}
