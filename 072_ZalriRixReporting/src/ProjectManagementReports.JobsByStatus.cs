/*
 * Builds a project management report that lists jobs grouped by job status, with contract, budget,
 * cost, billing and earned-revenue figures per job. Control runs through these steps: build the
 * job query, check the fields the report reads, run the query to a sort file, then read it row by
 * row with a one-row lookahead to find each status group's end. Each job row is computed, written,
 * linked to drill-down reports and added into group and grand totals, followed by a subtotal row
 * per status and one grand-total row. The method shares state through GlobalValues,
 * ReportObjects.DataField1/DataField2 and PrintingStopLight, whose red flag stops the read loop.
 */
#region Namespaces

using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing.Printing;


using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
#endregion Namespaces

namespace ZalriRix.Reporting
{
    /// <summary>
    /// This class contains all of the project management reports.
    /// </summary>
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Writes the jobs-by-status report into the shared report header text, using the line
        /// templates in RptLns (indices 1 to 5 are used) and the given drill-down controller. It
        /// throws NoRecordsFoundException when the query returns nothing and wraps other unexpected
        /// errors in CustomErrorException.
        /// </summary>
        public static void Rpt06010731(
            string[] RptLns, 
            Controller drillDownController)
        {

            // Per-job figures, rebuilt for every row; slots 1 to 15 are used and slot 0 is left
            // unused. Rpt_Lvl_Var holds the same slots summed for the current status group, and
            // Rpt_Fin_Var sums them over the whole report.
            decimal[] Fld_Tot = new decimal[16];
            decimal[] Rpt_Lvl_Var = new decimal[16];
            decimal[] Rpt_Fin_Var = new decimal[16];
            // Values for one output row. Slots 1 to 14 fill the columns of a detail row, and slots
            // 1 to 12 fill the columns of a total row.
            string[] RptFlds = new string[15];
            string Str_Fld_Whr = string.Empty;
            string Str_Wrk_Fld = string.Empty;
            string RptHdr = string.Empty;
            string Hdr_Wrk = string.Empty;
            string Col_Wid_Cmn = string.Empty;
            string Col_Wid_Var = string.Empty;
            int Val_Otp_Typ = 0;
            int Val_Res_Pth = 0;
            int rptLnVar = 0;
            string Job_Psg = string.Empty;
            string File_Ids = string.Empty;
            string Fld_Nme = string.Empty;
            int No_Fle = 0;
            string Data_Str = string.Empty;
            string Fle_Nme = string.Empty;
            int Flg_Fst = 0;
            int i_Tmp = 0;
            int Fst_Prd = 0;
            string Hld_Dta_1 = string.Empty;
            string Hld_Dta_2 = string.Empty;
            int varJobSts = 0;
            int Jb_Sts_Ary_Dwn = 0;
            decimal j_Var_Fnd = 0;
            decimal j_Cgs = 0;
            decimal j_Ren = 0;
            string Srt_Fld = string.Empty;
            int LstRow = 0;
            string dtlBotStr = string.Empty;
            // The controller is kept in the class-level field because every
            // CodedReportMiracleWorker call below reads it from there.
            mDrillDownController = drillDownController;
            DDManager.SetDrillDownReportOption("06010731");
            string rptType = string.Empty;
            bool Dta_Swp = false;

            try
            {
                // Fst_Prd and the current fiscal year produce PeriodYearSelection1, the cutoff
                // that every cost, budget and invoice lookup below is limited to.
                Fst_Prd = 12;
                int FscYrVar = ReportUtilities.GetCurrentFiscalYear();
                ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(Fst_Prd, FscYrVar);
                // The caller's first data-field slots are saved here so they can be written back
                // on the normal exit, the cancel exit and in finally.
                Hld_Dta_1 = ReportObjects.DataField1[1];
                Hld_Dta_2 = ReportObjects.DataField2[1];
                // The report reads job records by actrec.recnum, so the first data-field slots are
                // swapped here. The caller's values were saved just above and are put back
                // whenever the report leaves.
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                // The flag tells the finally block that the slots were changed and must be
                // restored, even if an exception occurs later.
                Dta_Swp = true;
                // Rpt_Whr_Rpt builds a where clause for the record number, supervisor and status
                // selection fields into Fle_Nme. If the clause is empty, no filter is added to the
                // query.
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.sprvsr,actrec.status", ref Fle_Nme, true);
                RptHdr = GlobalValues.RptHdr;
                Hdr_Wrk = GlobalValues.RptHdr;

                // Each pass pulls a tab-delimited value and then the rest of that line from
                // Hdr_Wrk, adding the value into rptLnVar. The loop runs until the header copy is
                // used up, giving a starting line count for the report.
                while (Hdr_Wrk.Length > 0)
                {
                    rptLnVar = (int)(rptLnVar + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr_Wrk, "\t")));
                    MBString.Str_Nxt_Str(2, ref Hdr_Wrk, GlobalValues.CrtLnf);
                }

                // RepSel is captured before the field checks below, and the same value is written
                // back just before the query runs.
                Data_Str = GlobalValues.RepSel;
                GlobalValues.RptSql = "Select actrec.recnum,actrec.jobnme,actrec.cntrct,actrec.status,actrec.sprvsr from actrec";

                if (Fle_Nme.Length > 0)
                {
                    GlobalValues.RptSql += " Where " + Fle_Nme;
                }

                // Sorting by status first is what makes the grouping loop work, because each group
                // ends at the first row whose status differs. RptCk1 equal to 1 orders each group
                // by job name; any other value orders it by job number.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql += " Order By actrec.status, actrec.jobnme";
                }
                else
                {
                    GlobalValues.RptSql += " Order By actrec.status, actrec.recnum";
                }

                // Fle_Nme is reused here as the list of every field the report reads, across
                // actrec, jobcst, bdglin, prmchg, sbcgln and acrinv. The calculated and
                // where-clause fields from StandardReports are appended before the check.
                Fle_Nme = "actrec.recnum,actrec.jobnme,actrec.cntrct";
                Fle_Nme += ",jobcst.cstamt,jobcst.jobnum,jobcst.status";
                Fle_Nme += ",bdglin.ttlbdg";
                Fle_Nme += ",prmchg.recnum,prmchg.chgdte,prmchg.aprdte,prmchg.appamt,sbcgln.bdgprc";
                Fle_Nme += ",acrinv.invttl,acrinv.slstax,acrinv.status,acrinv.invtyp";
                Str_Wrk_Fld = StandardReports.Rpt_Fld_Clc();
                Str_Fld_Whr = StandardReports.Rpt_Whr_Fld();
                Fle_Nme = Fle_Nme + Str_Wrk_Fld + Str_Fld_Whr;

                // A result of -1 sets the stop light and skips the whole report body. The
                // data-field slots are still restored below.
                if (StandardReports.Rpt_Chk_Scr(ref Fle_Nme) == -1)
                {
                    PrintingStopLight.IsRed = true;

                }
                else
                {
                    GlobalValues.RepSel = Data_Str;
                    // Runs RptSql and writes the rows to the sort file named in Srt_Fld, returning
                    // the field list in Fld_Nme. A return of 0 means no rows were found.
                    Val_Otp_Typ = CBFunctions.Dbs_Qry_Fil(
                        "T", 
                        Val_Res_Pth, 
                        DataFunctions.GetDataPath(), 
                        ref File_Ids, 
                        ref GlobalValues.RptSql, 
                        ref Fld_Nme, 
                        ref Srt_Fld);

                    // The field count is the number of commas plus one, and the array gets one
                    // extra slot so that fields can be indexed from 1. For example, five fields
                    // give an array of length 6.
                    No_Fle = MBString.Str_Ins_Cnt(Fld_Nme, ",") + 1;
                    string[] Fld_Dta = new string[No_Fle + 1];

                    // With no rows, the sort file is deleted and the report is stopped. The
                    // exception passes through the matching catch below unchanged, and finally
                    // restores the slots.
                    if (Val_Otp_Typ == 0)
                    {
                        MBFile.Fil_Kil_Fle(Srt_Fld);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // The rows are read as Fld_Dta[1] job number, [2] job name, [3] contract
                    // amount, [4] status and [5] supervisor number, matching the select list
                    // order.
                    Val_Res_Pth = DataFunctions.Dbs_Fst_Fil(Srt_Fld, out Flg_Fst, Fld_Dta);

                    // Both period cutoff clauses are built once, outside the loop, and then reused
                    // in every job's drill-down filter.
                    string strPrdYrBfrPrd = ReportUtilities.GetPeriodYearCriteria(
                        "jobcst.actprd",
                        " <= ",
                        ReportObjects.PeriodYearSelection1);

                    string strPrdYrPrdInv = ReportUtilities.GetPeriodYearCriteria(
                        "acrinv.actper",
                        " <= ",
                        ReportObjects.PeriodYearSelection1);

                    // The outer loop handles one status group per pass. It ends when the lookahead
                    // read finds no further row.
                    while (Val_Res_Pth != 0)
                    {
                        // DoEvents keeps the window responsive, so that a cancel can set the stop
                        // light while the report runs.
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                        {
                            ReportObjects.DataField1[1] = Hld_Dta_1;
                            ReportObjects.DataField2[1] = Hld_Dta_2;
                            // On cancel, the report returns without totals or an end marker. The
                            // slots are restored here, and finally restores them again because
                            // Dta_Swp is set.
                            return;
                        }

                        varJobSts = (int)MBString.Str_Num_Val(Fld_Dta[4]);
                        // Jb_Sts_Ary_Dwn holds the status of the row about to be processed, and
                        // varJobSts holds the status of the current group.
                        Jb_Sts_Ary_Dwn = varJobSts;

                        // A status outside 1 to 6 matches no case. The heading and total label
                        // then keep the previous group's text, or stay empty for the first group.
                        switch (Jb_Sts_Ary_Dwn)
                        {
                            case 1:
                                RptFlds[1] = "Bid (Job Status = 1)";
                                rptType = "Total Bid:";
                                break;
                            case 2:
                                RptFlds[1] = "Refused (Job Status = 2)";
                                rptType = "Total Refused:";
                                break;
                            case 3:
                                RptFlds[1] = "Contract (Job Status = 3)";
                                rptType = "Total Contract:";
                                break;
                            case 4:
                                RptFlds[1] = "Current (Job Status = 4)";
                                rptType = "Total Current:";
                                break;
                            case 5:
                                RptFlds[1] = "Complete (Job Status = 5)";
                                rptType = "Total Completed:";
                                break;
                            case 6:
                                RptFlds[1] = "Closed (Job Status = 6)";
                                rptType = "Total Closed:";
                                break;

                        }

                        // Writes the group heading row holding the status text in RptFlds[1], then
                        // the RptLns[5] line.
                        ReportUtilities.Rpt_Usg_Str(
                            "acrinv*jobsts",
                            RptLns[1],
                            RptFlds,
                            ref RptHdr,
                            ref rptLnVar,
                            ref GlobalValues.RptHdr,
                            PageObject.eRowType.ExStCmnSummaryWCR);

                        ReportUtilities.Rpt_Usg_Str(
                            "",
                            RptLns[5],
                            RptFlds,
                            ref RptHdr,
                            ref rptLnVar,
                            ref GlobalValues.RptHdr);

                        // The inner loop processes one job per pass while its status matches the
                        // group. The lookahead at the bottom sets -1 at the end of the data, which
                        // ends both loops.
                        while (Jb_Sts_Ary_Dwn == varJobSts)
                        {
                            // A fresh array per job means that slots 10 to 13 stay 0 whenever
                            // their conditions below do not hold.
                            Fld_Tot = new decimal[16];
                            j_Var_Fnd = MBString.Str_Num_Val(Fld_Dta[1]);
                            Fld_Tot[1] = MBString.Str_Num_Val(Fld_Dta[3]);

                            // When RptCk2 is nonzero, jobs with a contract amount of 0 or less are
                            // neither printed nor totalled.
                            if (GlobalValues.RptCk2 == 0 || Fld_Tot[1] > 0)
                            {
                                Fld_Tot[5] = Red_Jcs(j_Var_Fnd, Fst_Prd, ReportObjects.PeriodYearSelection1);
                                Fld_Tot[7] = Red_Jbg(j_Var_Fnd);
                                Red_Jcg(j_Var_Fnd, ref j_Cgs, ref j_Ren, Fst_Prd, ReportObjects.PeriodYearSelection1);
                                Fld_Tot[2] = j_Ren;
                                Fld_Tot[4] = Red_Jiv(j_Var_Fnd, Fst_Prd, ReportObjects.PeriodYearSelection1);
                                Fld_Tot[8] = j_Cgs;

                                // Worked example: contract 100000 plus j_Ren 5000 gives
                                // [3]=105000, and budget 80000 plus j_Cgs 4000 gives [9]=84000.
                                // [15]=21000, and with cost [5]=42000 and billed [4]=60000 the
                                // result is [6]=18000.
                                Fld_Tot[3] = Fld_Tot[1] + Fld_Tot[2];
                                Fld_Tot[6] = Fld_Tot[4] - Fld_Tot[5];
                                Fld_Tot[9] = Fld_Tot[7] + Fld_Tot[8];
                                Fld_Tot[15] = Fld_Tot[3] - Fld_Tot[9];

                                // The percentage is calculated only when the budget is positive,
                                // which avoids dividing by zero. In the example,
                                // [10]=round(100*42000/84000,2)=50.00, and
                                // [11]=round(105000*50/100,2)=52500.
                                if (Fld_Tot[9] > 0)
                                {
                                    Fld_Tot[10] = MBNumber.Rnd_Num(100 * Fld_Tot[5] / Fld_Tot[9], 2);
                                    Fld_Tot[11] = MBNumber.Rnd_Num(Fld_Tot[3] * Fld_Tot[10] / 100, 2);
                                }

                                // Only one of [12] and [13] can be nonzero. In the example,
                                // 60000-52500=7500 goes to [12] and [13] stays 0; billed 50000
                                // would instead give [13]=2500. Then [14]=52500-42000=10500.
                                if (Fld_Tot[4] - Fld_Tot[11] > 0)
                                {
                                    Fld_Tot[12] = Fld_Tot[4] - Fld_Tot[11];
                                }

                                if (Fld_Tot[4] - Fld_Tot[11] < 0)
                                {
                                    Fld_Tot[13] = Math.Abs(Fld_Tot[4] - Fld_Tot[11]);
                                }
                                
                                Fld_Tot[14] = Fld_Tot[11] - Fld_Tot[5];
                                decimal mgrNum = MBString.Str_Num_Val(Fld_Dta[5]);

                                // The supervisor's first and last names come back joined by a tab.
                                // Str_Nxt_Stx splits them so the row shows lstName, then fstName.
                                // A zero or missing number leaves the column blank.
                                if (mgrNum > 0)
                                {
                                    string fstName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,lstnme", mgrNum.ToString(), "recnum");
                                    string lstName = MBString.Str_Nxt_Stx(ref fstName, "\t");
                                    RptFlds[1] = lstName + " " + fstName;
                                }
                                else
                                {
                                    RptFlds[1] = "";
                                }

                                // The RptFlds slots map in order onto the column list passed
                                // below: [3] curcnt=[3], [4] curbud=[9], [5] estpft=[15], [6]
                                // prcbud=[10], [7] bildte=[4], [8] cstdte=[5], [9] erndte=[6],
                                // [10] ovrbil=[12], [11] undbil=[13], [12] ttlrev=[11], [13]
                                // ttlcst=[5] and [14] ttlpft=[14].
                                RptFlds[2] = Fld_Dta[1].Trim() + " - " + Fld_Dta[2];
                                RptFlds[3] = MBString.Str_Fmt_Num(Fld_Tot[3]);
                                RptFlds[4] = MBString.Str_Fmt_Num(Fld_Tot[9]);
                                RptFlds[5] = MBString.Str_Fmt_Num(Fld_Tot[15]);

                                // The test reads the formatted budget text back as a number, so
                                // the percent column is blank whenever the budget is not positive.
                                // This matches the 0 that the IF formula below gives.
                                if (MBString.Str_Num_Val(RptFlds[4]) > 0)
                                {
                                    RptFlds[6] = MBString.Str_Fmt_Num(Fld_Tot[10]);
                                }
                                else
                                {
                                    RptFlds[6] = "";
                                }

                                RptFlds[7] = MBString.Str_Fmt_Num(Fld_Tot[4]);
                                RptFlds[8] = MBString.Str_Fmt_Num(Fld_Tot[5]);
                                RptFlds[9] = MBString.Str_Fmt_Num(Fld_Tot[6]);
                                RptFlds[10] = MBString.Str_Fmt_Num(Fld_Tot[12]);
                                RptFlds[11] = MBString.Str_Fmt_Num(Fld_Tot[13]);
                                RptFlds[12] = MBString.Str_Fmt_Num(Fld_Tot[11]);
                                RptFlds[13] = MBString.Str_Fmt_Num(Fld_Tot[5]);
                                RptFlds[14] = MBString.Str_Fmt_Num(Fld_Tot[14]);

                                // Each column name is wrapped in CHR167 markers, which lets it
                                // appear as an operand in the formula text.
                                Col_Wid_Cmn = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;
                                Col_Wid_Var = GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167;
                                string colWidInvLin4 = GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167;
                                string colWidInvLin2 = GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167;
                                string colWidInvLin3 = GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167;
                                string colWidInvLin5 = GlobalValues.CHR167 + "acrinv*ttlrev" + GlobalValues.CHR167;

                                Str_Wrk_Fld = "acrinv*estpft" + GlobalValues.CHR164 + colWidInvLin4 + "-" + Col_Wid_Cmn;

                                // The formula text restates the per-job arithmetic in terms of
                                // columns: estpft=curcnt-curbud, prcbud, erndte=bildte-cstdte,
                                // ttlrev, ovrbil, undbil and ttlpft=ttlrev-cstdte. Each entry is a
                                // column name, then CHR164, then its expression, and CHR177 joins
                                // the entries. If the C# math changes, this text must change with
                                // it.
                                Str_Fld_Whr = Str_Wrk_Fld
                                    + GlobalValues.CHR177 + "acrinv*prcbud" + GlobalValues.CHR164 + "IF(" + Col_Wid_Cmn + ">0,ROUND((100*" + Col_Wid_Var + ")/" + Col_Wid_Cmn + ",2),0)"
                                    + GlobalValues.CHR177 + "acrinv*erndte" + GlobalValues.CHR164 + colWidInvLin2 + "-" + Col_Wid_Var
                                    + GlobalValues.CHR177 + "acrinv*ttlrev" + GlobalValues.CHR164 + "ROUND(" + colWidInvLin4 + "*" + colWidInvLin3 + "/100,2)"
                                    + GlobalValues.CHR177 + "acrinv*ovrbil" + GlobalValues.CHR164 + "IF(" + colWidInvLin2 + "-" + colWidInvLin5 + ">0," + colWidInvLin2 + " - " + colWidInvLin5 + ",0)"
                                    + GlobalValues.CHR177 + "acrinv*undbil" + GlobalValues.CHR164 + "IF(" + colWidInvLin2 + "-" + colWidInvLin5 + "<0," + colWidInvLin5 + " - " + colWidInvLin2 + ",0)"
                                    + GlobalValues.CHR177 + "acrinv*ttlpft" + GlobalValues.CHR164 + colWidInvLin5 + "-" + Col_Wid_Var;

                                // Writes the job's detail row. The second list names the numeric
                                // columns, and Str_Fld_Whr supplies their formulas.
                                ReportUtilities.Rpt_Usg_Str(
                                    "acrinv*prjmgr,acrinv*jobnme,acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*prcbud,acrinv*bildte,acrinv*cstdte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlrev,acrinv*ttlcst,acrinv*ttlpft",
                                    RptLns[2],
                                    RptFlds,
                                    ref RptHdr,
                                    ref rptLnVar,
                                    ref GlobalValues.RptHdr,
                                    "acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*cstdte,acrinv*prcbud,acrinv*ttlrev,acrinv*bildte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlcst,acrinv*ttlpft",
                                    Str_Fld_Whr);

                                // Finds the rows just written, and updates LstRow so that the
                                // drill-down calls below attach to this job's row.
                                dtlBotStr = ReportUtilities.GetBottomDetailRows(
                                    RptLns[2] + GlobalValues.CrtLnf,
                                    RptHdr,
                                    ref LstRow);

                                // Links the job-name column to the job record itself through
                                // actrec.recnum, with no separate report file.
                                ReportUtilities.CodedReportMiracleWorker(
                                    RptLns[2],
                                    dtlBotStr,
                                    mDrillDownController,
                                    ref LstRow,
                                    "actrec.recnum",
                                    "acrinv*jobnme",
                                    "",
                                    "",
                                    true);

                                // Cost-to-date drill-down: jobcst rows for this job with status 1,
                                // up to the period cutoff.
                                Job_Psg = "jobcst.jobnum = " + MBString.Str_Num_Val(Fld_Dta[1]).ToString() + " And jobcst.status = 1 And " + strPrdYrBfrPrd;

                                ReportUtilities.CodedReportMiracleWorker(
                                                RptLns[2],
                                                dtlBotStr,
                                                mDrillDownController,
                                                ref LstRow,
                                                "",
                                                "acrinv*cstdte",
                                                "06010221.RPF",
                                                Job_Psg,
                                                true);

                                // Budget drill-down: bdglin rows for this job, limited to change
                                // orders whose actper is not after PeriodYearSelection1.
                                Job_Psg = "bdglin.recnum = " + MBString.Str_Num_Val(Fld_Dta[1]).ToString() + " And prmchg.actper <= " + ReportObjects.PeriodYearSelection1;

                                ReportUtilities.CodedReportMiracleWorker(
                                    RptLns[2],
                                    dtlBotStr,
                                    mDrillDownController,
                                    ref LstRow,
                                    "",
                                    "acrinv*curbud",
                                    "70000001.RPF",
                                    Job_Psg,
                                    true);


                                // Contract drill-down: acrinv rows for this job whose actper is
                                // not after the cutoff.
                                Job_Psg = "acrinv.jobnum = " + MBString.Str_Num_Val(Fld_Dta[1]).ToString() + " And acrinv.actper <= " + ReportObjects.PeriodYearSelection1;

                                ReportUtilities.CodedReportMiracleWorker(
                                    RptLns[2],
                                    dtlBotStr,
                                    mDrillDownController,
                                    ref LstRow,
                                    "",
                                    "acrinv*curcnt",
                                    "70000005.RPF",
                                    Job_Psg,
                                    true);

                                // Billed-to-date drill-down: acrinv rows for this job with status
                                // below 5 and invtyp 1, up to the invoice period cutoff.
                                Job_Psg = "acrinv.jobnum = " + MBString.Str_Num_Val(Fld_Dta[1]).ToString() + " And acrinv.status < 5 And acrinv.invtyp = 1 And " + strPrdYrPrdInv;

                                ReportUtilities.CodedReportMiracleWorker(
                                    RptLns[2],
                                    dtlBotStr,
                                    mDrillDownController,
                                    ref LstRow,
                                    "",
                                    "acrinv*bildte",
                                    "03010221.RPF",
                                    Job_Psg,
                                    true);

                                // Skipped jobs never reach this point, so they add nothing to
                                // either group or grand totals.
                                for (i_Tmp = 1; i_Tmp <= 15; i_Tmp++)
                                {
                                    Rpt_Lvl_Var[i_Tmp] += Fld_Tot[i_Tmp];
                                    Rpt_Fin_Var[i_Tmp] += Fld_Tot[i_Tmp];
                                }

                            }

                            // A fresh array of the same length (upper bound plus one) receives the
                            // next row.
                            Fld_Dta = new string[Fld_Dta.GetUpperBound(0) + 1];
                            Val_Res_Pth = DataFunctions.Dbs_Nxt_Fil(Srt_Fld, Flg_Fst, ref Fld_Dta);

                            // The lookahead status decides whether the next row stays in this
                            // group. A value of -1 at the end of the data cannot match any group's
                            // status.
                            if (Val_Res_Pth != 0)
                            {
                                Jb_Sts_Ary_Dwn = (int)MBString.Str_Num_Val(Fld_Dta[4]);
                            }
                            else
                            {
                                Jb_Sts_Ary_Dwn = -1;
                            }
                        }

                        // Total rows have no percent column, and slots map onto the 12-column list
                        // below: label, curcnt=[3], curbud=[9], estpft=[15], bildte=[4],
                        // cstdte=[5], erndte=[6], ovrbil=[12], undbil=[13], ttlrev=[11],
                        // ttlcst=[5] and ttlpft=[14].
                        RptFlds[1] = rptType;
                        RptFlds[2] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[3]);
                        RptFlds[3] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[9]);
                        RptFlds[4] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[15]);
                        RptFlds[5] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[4]);
                        RptFlds[6] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[5]);
                        RptFlds[7] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[6]);
                        RptFlds[8] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[12]);
                        RptFlds[9] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[13]);
                        RptFlds[10] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[11]);
                        RptFlds[11] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[5]);
                        RptFlds[12] = MBString.Str_Fmt_Num(Rpt_Lvl_Var[14]);
                        // Group totals are cleared only after being copied into RptFlds, so each
                        // status group starts again from zero.
                        Rpt_Lvl_Var = new decimal[16];

                        // Writes the RptLns[3] line, the subtotal row with the separator row type,
                        // and then the RptLns[5] line that closes the group.
                        ReportUtilities.Rpt_Usg_Str(
                            "",
                            RptLns[3],
                            Fld_Dta,
                            ref RptHdr,
                            ref rptLnVar,
                            ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Usg_Str(
                            "acrinv*ttlnme,acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*bildte,acrinv*cstdte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlrev,acrinv*ttlcst,acrinv*ttlpft",
                            RptLns[4],
                            RptFlds,
                            ref RptHdr,
                            ref rptLnVar,
                            ref GlobalValues.RptHdr,
                            PageObject.eRowType.ExStCmnSummaryWSepGT);

                        ReportUtilities.Rpt_Usg_Str(
                            "",
                            RptLns[5],
                            Fld_Dta,
                            ref RptHdr,
                            ref rptLnVar,
                            ref GlobalValues.RptHdr);
                    }

                    // The grand total uses the same slot mapping as the group subtotal, taken from
                    // Rpt_Fin_Var, which was never reset.
                    RptFlds[1] = "Grand Total:";
                    RptFlds[2] = MBString.Str_Fmt_Num(Rpt_Fin_Var[3]);
                    RptFlds[3] = MBString.Str_Fmt_Num(Rpt_Fin_Var[9]);
                    RptFlds[4] = MBString.Str_Fmt_Num(Rpt_Fin_Var[15]);
                    RptFlds[5] = MBString.Str_Fmt_Num(Rpt_Fin_Var[4]);
                    RptFlds[6] = MBString.Str_Fmt_Num(Rpt_Fin_Var[5]);
                    RptFlds[7] = MBString.Str_Fmt_Num(Rpt_Fin_Var[6]);
                    RptFlds[8] = MBString.Str_Fmt_Num(Rpt_Fin_Var[12]);
                    RptFlds[9] = MBString.Str_Fmt_Num(Rpt_Fin_Var[13]);
                    RptFlds[10] = MBString.Str_Fmt_Num(Rpt_Fin_Var[11]);
                    RptFlds[11] = MBString.Str_Fmt_Num(Rpt_Fin_Var[5]);
                    RptFlds[12] = MBString.Str_Fmt_Num(Rpt_Fin_Var[14]);

                    // Rpt_Wid_Orp is given template indices 3 and 4, which are the two lines
                    // written just after it for the grand total.
                    ReportUtilities.Rpt_Wid_Orp(
                        "3,4",
                        RptLns,
                        GlobalValues.RptHdr,
                        ref RptHdr,
                        ref rptLnVar);

                    ReportUtilities.Rpt_Usg_Str(
                        "",
                        RptLns[3],
                        Fld_Dta,
                        ref RptHdr,
                        ref rptLnVar,
                        ref GlobalValues.RptHdr);

                    ReportUtilities.Rpt_Usg_Str(
                        "acrinv*ttlnme,acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*bildte,acrinv*cstdte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlrev,acrinv*ttlcst,acrinv*ttlpft",
                        RptLns[4],
                        RptFlds,
                        ref RptHdr,
                        ref rptLnVar,
                        ref GlobalValues.RptHdr,
                        PageObject.eRowType.ExStCmnSummaryWGT);

                    // Finishes the report text once the grand-total row has been written.
                    ReportUtilities.Rpt_End_Rpt(ref RptHdr);
                }

                // Restores the caller's data-field slots on the normal path; finally repeats this
                // because Dta_Swp is set.
                ReportObjects.DataField1[1] = Hld_Dta_1;
                ReportObjects.DataField2[1] = Hld_Dta_2;

            }
            catch (CustomErrorException err)
            {
                throw err;
            }
            catch (NoRecordsFoundException)
            {
                throw;
            }
            catch (Exception eR)
            {
                // Unexpected errors are wrapped with the report name and the original message.
                // CustomErrorException and NoRecordsFoundException are rethrown by the two
                // handlers above.
                throw new CustomErrorException("Error in Rpt06010731. " + eR.Message);
            }
            finally
            {
                // Runs on every exit after the swap, including exceptions, so the caller's
                // data-field slots never stay set to actrec.recnum.
                if (Dta_Swp)
                {
                    ReportObjects.DataField1[1] = Hld_Dta_1;
                    ReportObjects.DataField2[1] = Hld_Dta_2;
                }
            }
        }


        /// <summary>
        /// Forwards to the two-argument overload with a null drill-down controller, for callers
        /// that supply no controller.
        /// </summary>
        public static void Rpt06010131(
            string[] RptLns)
        {
            Rpt06010131(RptLns, null);
        }

        /// <summary>
        /// Forwards the same way for report 06010121, passing null as the controller.
        /// </summary>
        public static void Rpt06010121(
            string[] RptLns)
        {
            Rpt06010121(RptLns, null);
        }
    }
}
