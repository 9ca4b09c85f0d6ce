/*
 * Builds per-job cost code summary and billing summary reports from job cost, budget, change order
 * and billing data. Each report method loads the cost code list into arrays indexed from 1 and
 * adds up the header height from GlobalValues.RptHdr. It then builds where clauses for each table
 * from the user's selection by putting column names into slots 1 and 2 of
 * ReportObjects.DataField1/DataField2 before each ReportUtilities.Rpt_Whr_Rpt call. For every
 * selected job, or once for all jobs combined, it hands those clauses, arrays and header state to
 * a print routine. Shared state includes mDrillDownController, GlobalValues.RepSel and RptHdr, and
 * PrintingStopLight.
 */
using System;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

#pragma warning disable 109, 114, 219, 429, 168, 162

namespace ZalriRix.Reporting {
    public partial class ProjectManagementReports {

        /// <summary>
        /// Runs the cost code summary. When GlobalValues.RptCk1 is 1 it prints one combined report
        /// over all selected jobs. Otherwise it prints one report per job, reading the jobs from an
        /// actrec query file. Errors other than CustomErrorException and NoRecordsFoundException
        /// are wrapped in a CustomErrorException whose message starts with the method name.
        /// </summary>
        public static void Rpt06010421(string[] RptLns, Controller drillDownController) {
            // Both cost arrays have 11 slots. They are created again before each print call so
            // that totals from one job never carry into the next.
            decimal[] Tot_Cst = new decimal[11];
            decimal[] Cur_Cst = new decimal[11];
            string[] Sum_Wrk_Arr = new string[12];
            // The cost code arrays start empty and grow by one element per row, so index 0 stays
            // unused and codes sit at 1..Cst_Code_Cnt.
            decimal[] Cst_Div_Nbr = new decimal[0];
            decimal[] Cst_Cde_Nbr = new decimal[0];
            string[] Cst_Cde_Nme = new string[0];
            string Qry_Flds = string.Empty;
            string Cst_Qry_Str_Tmp = string.Empty;
            string Whr_Flds = string.Empty;
            string Str_RptHdr = string.Empty;
            string Tmp_Hdr = string.Empty;
            int Prnt_X_Pos = 0;
            int Actrec_Qry_ID = 0;
            string Act_Qry_Str = string.Empty;
            string Qry_Fil_Nme = string.Empty;
            int Fil_Nbr = 0;
            string Cst_Qry_Str = string.Empty;
            string Qry_Str = string.Empty;
            int Rec_Nbr2 = 0;
            int Err_Nbr2 = 0;
            int Rec_Nbr = 0;
            int Cst_Code_Cnt = 0;
            int Cst_Cde_Rows = 0;
            int PrtHgt = 0;
            int Err_Nbr = 0;
            string TmpWhrStr = string.Empty;
            string Cst_WhrStr = string.Empty;
            string Bdg_WhrStr = string.Empty;
            string Sav_RepSel = string.Empty;
            string Chg_WhrStr = string.Empty;
            int Job_Qry_Cnt = 0;
            decimal Prt_JobNbr = 0;
            decimal Tot_Cst_Amt = 0;
            int Job_Cde_Qry = 0;
            string Job_Cde_Rtn = string.Empty;
            // These start as empty 2-D arrays. Only the *_Wrk copies are passed by ref, so any
            // array the callee assigns never reaches these, and each job's call starts from the
            // same empty arrays.
            decimal[,] Job_Totals = new decimal[0, 0];
            decimal[,] Job_Chgs = new decimal[0, 0];
            decimal[,] Bud_Adj = new decimal[0, 0];
            string Bdg_Phs_WhrStr = string.Empty;
            string Chg_Phs_WhrStr = string.Empty;
            string Job_Cst_Type = string.Empty;
            int RptOption = 0;
            string Job_WhrStr = string.Empty;

            // Stores the controller in the class-level field so the routines called later can
            // reach it. Null is allowed, as the single-argument overloads pass it.
            mDrillDownController = drillDownController;

            try {
                // Lists every field this report touches so Rpt_Chk_Scr can check them. The actrec
                // fields are added only in per-job mode, because the combined mode never queries
                // actrec.
                Qry_Flds = GlobalValues.AllFld;
                Qry_Flds += ",cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                Qry_Flds += ",prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";
                Qry_Flds += ",bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
                Qry_Flds += ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                Qry_Flds += ",cstdiv.divnme";
                if (GlobalValues.RptCk1 == 0) {
                    Qry_Flds += ",actrec.recnum,actrec.jobnme";
                }

                // Appends the calculated fields and where fields from the standard report setup to
                // the field list.
                Cst_Qry_Str_Tmp = StandardReports.Rpt_Fld_Clc();
                Whr_Flds = StandardReports.Rpt_Whr_Fld();
                Qry_Flds = Qry_Flds + Cst_Qry_Str_Tmp + Whr_Flds;

                // Rpt_Chk_Scr may rewrite the field list through ref. A result of -1 sets the stop
                // light red and returns before any query or printing.
                Err_Nbr = StandardReports.Rpt_Chk_Scr(ref Qry_Flds);
                if (Err_Nbr == -1) {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                Cst_Qry_Str = "cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                Qry_Str = "Select " + Cst_Qry_Str + " From cstcde";
                // With RptCk3 set to 1, codes are read grouped by division and then by code
                // number; otherwise they are read by code number only.
                if (GlobalValues.RptCk3 == 1) {
                    Qry_Str = Qry_Str + " order by cstcde.divnum,cstcde.recnum";
                } else {
                    Qry_Str = Qry_Str + " order by cstcde.recnum";
                }

                // The row buffer has 4 slots because the three cost code columns are read from
                // indexes 1 to 3.
                int[] Cst_Qry_Cols_Nbs = new int[11];
                string[] Cst_Qry_Rtn_Nbs = new string[4];
                string[] Cst_Qry_Col_Nms_Nbs = new string[11];

                // Dbs_Opn_Qry and Dbs_Nxt_Qry fill Cst_Qry_Rtn_Nbs and return nonzero while a row
                // was read, so the loop ends when one returns 0.
                Rec_Nbr = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Qry_Str, Cst_Qry_Rtn_Nbs, ref Cst_Qry_Str, ref Rec_Nbr2, ref Cst_Qry_Cols_Nbs, ref Cst_Qry_Col_Nms_Nbs, ref Err_Nbr2);
                while (Rec_Nbr != 0) {
                    Cst_Code_Cnt++;
                    // Resizing on each row keeps the arrays at Cst_Code_Cnt + 1 elements. For
                    // example, after three rows each array has length 4 with the data in indexes 1
                    // to 3.
                    Array.Resize(ref Cst_Cde_Nbr, Cst_Code_Cnt + 1);
                    Array.Resize(ref Cst_Cde_Nme, Cst_Code_Cnt + 1);
                    Array.Resize(ref Cst_Div_Nbr, Cst_Code_Cnt + 1);

                    Cst_Cde_Nbr[Cst_Code_Cnt] = MBString.Str_Num_Val(Cst_Qry_Rtn_Nbs[1]);
                    Cst_Cde_Nme[Cst_Code_Cnt] = Cst_Qry_Rtn_Nbs[2].Trim();
                    Cst_Div_Nbr[Cst_Code_Cnt] = MBString.Str_Num_Val(Cst_Qry_Rtn_Nbs[3]);
                    Rec_Nbr = CBFunctions.Dbs_Nxt_Qry(0, Cst_Qry_Rtn_Nbs, Cst_Qry_Str, Rec_Nbr2, Cst_Qry_Cols_Nbs, Cst_Qry_Col_Nms_Nbs);
                }
                // Closes the cost code query before any other query is opened.
                Rec_Nbr = CBFunctions.Dbs_Cls_Qry(ref Rec_Nbr2, Cst_Qry_Col_Nms_Nbs);

                // With three codes, the length is 4 and the upper bound is 3, matching
                // Cst_Code_Cnt. With no codes, the length stays 0, so the upper bound is -1 while
                // Cst_Code_Cnt is 0.
                Cst_Cde_Rows = Cst_Cde_Nbr.GetUpperBound(0);

                Str_RptHdr = GlobalValues.RptHdr;
                Tmp_Hdr = GlobalValues.RptHdr;
                // Each pass takes a tab-delimited value from the front of Tmp_Hdr and adds its
                // numeric value to Prnt_X_Pos, then the second call takes more text through the
                // ref argument. The loop ends once Tmp_Hdr is empty. Header lines carrying 10 and
                // 15 give 25.
                while (Tmp_Hdr.Length > 0) {
                    Prnt_X_Pos = (int)(Prnt_X_Pos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Tmp_Hdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref Tmp_Hdr, GlobalValues.CrtLnf);
                }
                // Saved so that Prnt_X_Pos can be put back to the header height after each job,
                // since the print call changes it by ref.
                PrtHgt = Prnt_X_Pos;

                if (GlobalValues.RptCk1 == 1) { // Combined Total Report
                    Tot_Cst = new decimal[11];
                    Cur_Cst = new decimal[11];
                    // Rpt_Whr_Rpt builds its clause from the column names in slots 1 and 2. Each
                    // set of assignments must therefore come right before its call, and TmpWhrStr
                    // holds that table's clause afterwards.
                    ReportObjects.DataField1[1] = "jobcst.jobnum";
                    ReportObjects.DataField2[1] = "jobcst.jobnum";
                    ReportObjects.DataField1[2] = "jobcst.phsnum";
                    ReportObjects.DataField2[2] = "jobcst.phsnum";
                    ReportUtilities.Rpt_Whr_Rpt("jobcst.jobnum,jobcst.phsnum", ref TmpWhrStr);
                    // An empty selection is replaced by "jobcst.jobnum > 0", so the print routine
                    // always gets a non-empty clause. The budget and change order clauses below
                    // follow the same rule.
                    if (TmpWhrStr == "") {
                        Cst_WhrStr = "jobcst.jobnum > 0";
                    } else {
                        Cst_WhrStr = TmpWhrStr;
                    }

                    // Budget lines carry the job in bdglin.recnum rather than a jobnum column, so
                    // the job part of the budget clause is keyed on recnum.
                    ReportObjects.DataField1[1] = "bdglin.recnum";
                    ReportObjects.DataField2[1] = "bdglin.recnum";
                    ReportObjects.DataField1[2] = "bdglin.phsnum";
                    ReportObjects.DataField2[2] = "bdglin.phsnum";
                    ReportUtilities.Rpt_Whr_Rpt("bdglin.recnum,bdglin.phsnum", ref TmpWhrStr);
                    if (TmpWhrStr == "") {
                        Bdg_WhrStr = "bdglin.recnum > 0";
                    } else {
                        Bdg_WhrStr = TmpWhrStr;
                    }

                    ReportObjects.DataField1[1] = "prmchg.jobnum";
                    ReportObjects.DataField2[1] = "prmchg.jobnum";
                    ReportObjects.DataField1[2] = "prmchg.phsnum";
                    ReportObjects.DataField2[2] = "prmchg.phsnum";
                    ReportUtilities.Rpt_Whr_Rpt("prmchg.jobnum,prmchg.phsnum", ref TmpWhrStr);
                    // Keeps the current selection text so that "Combined" can be added to it as
                    // the job description.
                    Sav_RepSel = GlobalValues.RepSel;
                    if (TmpWhrStr == "") {
                        Chg_WhrStr = "prmchg.jobnum > 0";
                    } else {
                        Chg_WhrStr = TmpWhrStr;
                    }

                    ReportObjects.DataField1[1] = "aiafrm.jobnum";
                    ReportObjects.DataField2[1] = "aiafrm.jobnum";
                    ReportUtilities.Rpt_Whr_Rpt("aiafrm.jobnum", ref TmpWhrStr);
                    // Combined Total Report - Job Description is "Combined"
                    GlobalValues.RepSel = Sav_RepSel + "\tCombined";

                    decimal[,] Job_Totals_Wrk = Job_Totals;
                    decimal[,] Job_Chgs_Wrk = Job_Chgs;
                    decimal[,] Bud_Adj_Wrk = Bud_Adj;
                    // In combined mode, Prt_JobNbr is 0, and the three phase-only clauses and
                    // Job_WhrStr are passed empty, since they are filled only in the per-job
                    // branch.
                    Job_Summary_PrtSum(Prt_JobNbr, Cur_Cst, ref Job_Totals_Wrk, ref Job_Chgs_Wrk, ref Bud_Adj_Wrk, Cst_WhrStr, Bdg_WhrStr, Chg_WhrStr, Cst_Cde_Rows, Cst_Code_Cnt, Cst_Cde_Nbr, GlobalValues.RptCk3, GlobalValues.RptCk2, Cst_Div_Nbr, ref Tot_Cst_Amt, ref Job_Cde_Qry, ref Job_Cde_Rtn, Sum_Wrk_Arr, RptLns, ref Str_RptHdr, ref Prnt_X_Pos, ref GlobalValues.RptHdr, GlobalValues.RptCk1, ref Job_Cst_Type, ref RptOption, Bdg_Phs_WhrStr, Chg_Phs_WhrStr, Tot_Cst, Cst_Cde_Nme, Job_WhrStr);
                } else {
                    Cst_Qry_Str = "actrec.recnum,actrec.jobnme";
                    // Selects job numbers and names from actrec, filtered by the user's selection
                    // when there is one, in record number order.
                    Qry_Str = "Select " + Cst_Qry_Str + " From actrec";

                    // build the where clause
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";
                    ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.jobnme", ref TmpWhrStr);
                    if (TmpWhrStr == "") {
                        Qry_Str += " Order By RecNum";
                    } else {
                        Qry_Str = Qry_Str + " Where " + TmpWhrStr + " Order By RecNum";
                    }

                    // A fresh 3-slot buffer: index 1 holds the job number and index 2 the job
                    // name.
                    Cst_Qry_Rtn_Nbs = new string[3];
                    // Writes the job query result to a file whose name comes back in Qry_Fil_Nme
                    // and returns the row count. The count decides between iterating and reporting
                    // no records.
                    Job_Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Actrec_Qry_ID, DataFunctions.GetDataPath(), ref Act_Qry_Str, ref Qry_Str, ref Cst_Qry_Str, ref Qry_Fil_Nme);
                    if (Job_Qry_Cnt > 0) {
                        // Opens the query file, returns its handle in Fil_Nbr and reads the first
                        // job into the buffer. A return of 0 means there is no row.
                        Rec_Nbr = DataFunctions.Dbs_Fst_Fil(Qry_Fil_Nme, out Fil_Nbr, Cst_Qry_Rtn_Nbs);
                        while (Rec_Nbr != 0) {
                            Tot_Cst = new decimal[11];
                            Cur_Cst = new decimal[11];
                            Prt_JobNbr = MBString.Str_Num_Val(Cst_Qry_Rtn_Nbs[1]);

                            // The job clause starts with the job number and adds the phase
                            // selection with " And " when there is one. For job 1024 with phase
                            // clause X, it becomes "jobcst.jobnum = 1024 And X".
                            Cst_WhrStr = "jobcst.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "jobcst.phsnum";
                            ReportObjects.DataField2[2] = "jobcst.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("jobcst.phsnum", ref TmpWhrStr);
                            // Only the phase part is kept here, without the job number.
                            Job_WhrStr = TmpWhrStr; // used for the wip reports
                            if (TmpWhrStr != "") {
                                Cst_WhrStr = Cst_WhrStr + " And " + TmpWhrStr;
                            }

                            Bdg_WhrStr = "bdglin.recnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "bdglin.phsnum";
                            ReportObjects.DataField2[2] = "bdglin.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("bdglin.phsnum", ref TmpWhrStr);
                            // The phase-only budget clause is passed on separately from the full
                            // budget clause.
                            Bdg_Phs_WhrStr = TmpWhrStr;
                            if (TmpWhrStr != "") {
                                Bdg_WhrStr = Bdg_WhrStr + " And " + TmpWhrStr;
                            }

                            Chg_WhrStr = "prmchg.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "prmchg.phsnum";
                            ReportObjects.DataField2[2] = "prmchg.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("prmchg.phsnum", ref TmpWhrStr);
                            // The phase-only change order clause is passed on separately, like the
                            // budget one.
                            Chg_Phs_WhrStr = TmpWhrStr;
                            if (TmpWhrStr != "") {
                                Chg_WhrStr = Chg_WhrStr + " And " + TmpWhrStr;
                            }

                            // Replaces the selection text with the job line, for example "Job#
                            // 1024 - " followed by the job name from the buffer.
                            GlobalValues.RepSel = "Job# " + Prt_JobNbr.ToString() + " - " + Cst_Qry_Rtn_Nbs[2];
                            decimal[,] Job_Totals_Wrk = Job_Totals;
                            decimal[,] Job_Chgs_Wrk = Job_Chgs;
                            decimal[,] Bud_Adj_Wrk = Bud_Adj;
                            Job_Summary_PrtSum(Prt_JobNbr, Cur_Cst, ref Job_Totals_Wrk, ref Job_Chgs_Wrk, ref Bud_Adj_Wrk, Cst_WhrStr, Bdg_WhrStr, Chg_WhrStr, Cst_Cde_Rows, Cst_Code_Cnt, Cst_Cde_Nbr, GlobalValues.RptCk3, GlobalValues.RptCk2, Cst_Div_Nbr, ref Tot_Cst_Amt, ref Job_Cde_Qry, ref Job_Cde_Rtn, Sum_Wrk_Arr, RptLns, ref Str_RptHdr, ref Prnt_X_Pos, ref GlobalValues.RptHdr, GlobalValues.RptCk1, ref Job_Cst_Type, ref RptOption, Bdg_Phs_WhrStr, Chg_Phs_WhrStr, Tot_Cst, Cst_Cde_Nme, Job_WhrStr);

                            // Resets the print position to the saved header height and restores
                            // the header string, so each job's output starts with the same header
                            // layout.
                            Prnt_X_Pos = PrtHgt;
                            Str_RptHdr = GlobalValues.RptHdr;
                            // Reads the next job into the buffer. A return of 0 ends the loop.
                            Rec_Nbr = DataFunctions.Dbs_Nxt_Fil(Qry_Fil_Nme, Fil_Nbr, ref Cst_Qry_Rtn_Nbs);
                        }
                    } else {
                        // With no matching jobs, deletes the query file, sets the stop light red
                        // and throws NoRecordsFoundException, which the catch below rethrows
                        // unchanged.
                        MBFile.Fil_Kil_Fle(Qry_Fil_Nme);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                }

            } catch (CustomErrorException e) {
                throw e;
            } catch (NoRecordsFoundException e) {
                throw e;
            } catch (Exception ex) {
                // Any other exception loses its type and is reported as CustomErrorException, for
                // example "Error in Rpt06010421. " followed by the original message.
                throw new CustomErrorException("Error in Rpt06010421. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the billing summary without a drill-down controller.
        /// </summary>
        public static void Rpt06010451(string[] RptLns) {
            Rpt06010451(RptLns, null);
        }

        /// <summary>
        /// Runs the billing summary once per selected job. It loads cost codes without divisions
        /// and builds job cost, budget, change order and billing clauses for each job. It saves
        /// slots 1 and 2 of the DataField arrays and writes them back at the end.
        /// </summary>
        public static void Rpt06010451(string[] RptLns, Controller drillDownController) {
            decimal[] Tot_Cst = new decimal[11];
            string[] Sum_Wrk_Arr = new string[12];
            decimal[] Cst_Cde_Nbr = new decimal[0];
            string[] Cst_Cde_Nme = new string[0];
            string Qry_Flds = string.Empty;
            string Cst_Qry_Str_Tmp = string.Empty;
            string Whr_Flds = string.Empty;
            string Str_RptHdr = string.Empty;
            string Tmp_Hdr = string.Empty;
            int Prnt_X_Pos = 0;
            int Actrec_Qry_ID = 0;
            string Act_Qry_Str = string.Empty;
            string Qry_Fil_Nme = string.Empty;
            int Fil_Nbr = 0;
            string Cst_Qry_Str = string.Empty;
            string Qry_Str = string.Empty;
            int Rec_Nbr2 = 0;
            int Err_Nbr2 = 0;
            int Rec_Nbr = 0;
            int Cst_Code_Cnt = 0;
            int Cst_Cde_Rows = 0;
            int PrtHgt = 0;
            int Err_Nbr = 0;
            string TmpFld = string.Empty;
            string TmpFld2 = string.Empty;
            string TmpFld3 = string.Empty;
            string TmpFld4 = string.Empty;
            string TmpWhrStr = string.Empty;
            int Job_Qry_Cnt = 0;
            decimal Prt_JobNbr = 0;
            string Cst_WhrStr = string.Empty;
            string Bdg_WhrStr = string.Empty;
            string Chg_WhrStr = string.Empty;
            string Aia_WhrStr = string.Empty;
            decimal[,] Job_Totals = null;
            decimal[,] Job_Chgs = null;
            decimal[,] Bud_Adj = null;
            string Bdg_Phs_WhrStr = string.Empty;
            string Job_WhrStr = string.Empty;
            string Job_Cst_Type = string.Empty;
            int RptOption = 0;

            mDrillDownController = drillDownController;
            // Sets the drill-down report option before the try block, so a failure there is not
            // wrapped in CustomErrorException.
            DDManager.SetDrillDownReportOption("06010451");

            try {
                // Codes are always read in code number order here; RptCk3 is not consulted.
                Cst_Qry_Str = "cstcde.recnum,cstcde.cdenme";
                Qry_Str = "Select " + Cst_Qry_Str + " From cstcde order by cstcde.recnum";

                int[] Cst_Qry_Cols_Nbs = new int[11];
                // Three slots, because the code number and name are read from indexes 1 and 2.
                string[] Cst_Qry_Rtn_Nbs = new string[3];
                string[] Cst_Qry_Col_Nms_Nbs = new string[11];

                Rec_Nbr = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Qry_Str, Cst_Qry_Rtn_Nbs, ref Cst_Qry_Str, ref Rec_Nbr2, ref Cst_Qry_Cols_Nbs, ref Cst_Qry_Col_Nms_Nbs, ref Err_Nbr2);
                while (Rec_Nbr != 0) {
                    Cst_Code_Cnt++;
                    Array.Resize(ref Cst_Cde_Nbr, Cst_Code_Cnt + 1);
                    Array.Resize(ref Cst_Cde_Nme, Cst_Code_Cnt + 1);

                    Cst_Cde_Nbr[Cst_Code_Cnt] = MBString.Str_Num_Val(Cst_Qry_Rtn_Nbs[1]);
                    Cst_Cde_Nme[Cst_Code_Cnt] = Cst_Qry_Rtn_Nbs[2].Trim();
                    Rec_Nbr = CBFunctions.Dbs_Nxt_Qry(0, Cst_Qry_Rtn_Nbs, Cst_Qry_Str, Rec_Nbr2, Cst_Qry_Cols_Nbs, Cst_Qry_Col_Nms_Nbs);
                }
                Rec_Nbr = CBFunctions.Dbs_Cls_Qry(ref Rec_Nbr2, Cst_Qry_Col_Nms_Nbs);

                // Equals Cst_Code_Cnt when codes exist, and -1 when there are none.
                Cst_Cde_Rows = Cst_Cde_Nbr.GetUpperBound(0);

                Str_RptHdr = GlobalValues.RptHdr;
                Tmp_Hdr = GlobalValues.RptHdr;
                while (Tmp_Hdr.Length > 0) {
                    Prnt_X_Pos = (int)(Prnt_X_Pos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Tmp_Hdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref Tmp_Hdr, GlobalValues.CrtLnf);
                }
                PrtHgt = Prnt_X_Pos;

                // Saves the caller's DataField slots 1 and 2, since the where-clause building
                // below overwrites them.
                TmpFld = ReportObjects.DataField1[1];
                TmpFld2 = ReportObjects.DataField2[1];
                TmpFld3 = ReportObjects.DataField1[2];
                TmpFld4 = ReportObjects.DataField2[2];

                // The actrec query is built before the field check, unlike the summary report.
                Cst_Qry_Str = "actrec.recnum,actrec.jobnme";
                Qry_Str = "Select " + Cst_Qry_Str + " From actrec";

                // build the where clause
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.jobnme", ref TmpWhrStr);
                if (TmpWhrStr == "") {
                    Qry_Str += " Order By RecNum";
                } else {
                    Qry_Str = Qry_Str + " Where " + TmpWhrStr + " Order By RecNum";
                }

                // The field list includes the billing line amounts from aialin, in addition to the
                // job cost, budget and change order fields.
                Qry_Flds = "actrec.recnum,actrec.jobnme";
                Qry_Flds += ",cstcde.recnum,cstcde.cdenme";
                Qry_Flds += ",aialin.cstcde,aialin.prvbll,aialin.curbll,aialin.strmat,aialin.retamt,aialin.newcon";
                Qry_Flds += ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                Qry_Flds += ",bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
                Qry_Flds += ",prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";

                Cst_Qry_Str_Tmp = StandardReports.Rpt_Fld_Clc();
                Whr_Flds = StandardReports.Rpt_Whr_Fld();
                Qry_Flds = Qry_Flds + Cst_Qry_Str_Tmp + Whr_Flds;

                // On -1 the stop light is set red, but the method continues to restore the
                // DataField slots rather than returning.
                Err_Nbr = StandardReports.Rpt_Chk_Scr(ref Qry_Flds);
                if (Err_Nbr == -1) {
                    PrintingStopLight.IsRed = true;
                } else {
                    Cst_Qry_Rtn_Nbs = new string[3];
                    Job_Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Actrec_Qry_ID, DataFunctions.GetDataPath(), ref Act_Qry_Str, ref Qry_Str, ref Cst_Qry_Str, ref Qry_Fil_Nme);
                    if (Job_Qry_Cnt > 0) {
                        Rec_Nbr = DataFunctions.Dbs_Fst_Fil(Qry_Fil_Nme, out Fil_Nbr, Cst_Qry_Rtn_Nbs);
                        while (Rec_Nbr != 0) {
                            Prt_JobNbr = MBString.Str_Num_Val(Cst_Qry_Rtn_Nbs[1]);

                            Cst_WhrStr = "jobcst.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "jobcst.phsnum";
                            ReportObjects.DataField2[2] = "jobcst.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("jobcst.phsnum", ref TmpWhrStr);
                            Job_WhrStr = TmpWhrStr; // used for the wip reports
                            if (TmpWhrStr != "") {
                                Cst_WhrStr = Cst_WhrStr + " And " + TmpWhrStr;
                            }

                            Bdg_WhrStr = "bdglin.recnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "bdglin.phsnum";
                            ReportObjects.DataField2[2] = "bdglin.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("bdglin.phsnum", ref TmpWhrStr);
                            Bdg_Phs_WhrStr = TmpWhrStr;
                            if (TmpWhrStr != "") {
                                Bdg_WhrStr = Bdg_WhrStr + " And " + TmpWhrStr;
                            }

                            Chg_WhrStr = "prmchg.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "prmchg.phsnum";
                            ReportObjects.DataField2[2] = "prmchg.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("prmchg.phsnum", ref TmpWhrStr);
                            if (TmpWhrStr != "") {
                                Chg_WhrStr = Chg_WhrStr + " And " + TmpWhrStr;
                            }

                            // The billing clause is keyed on the job number and narrowed by the
                            // phase selection, in the same way as the other three.
                            Aia_WhrStr = "aiafrm.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "aiafrm.phsnum";
                            ReportObjects.DataField2[2] = "aiafrm.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("aiafrm.phsnum", ref TmpWhrStr);
                            if (TmpWhrStr != "") {
                                Aia_WhrStr = Aia_WhrStr + " And " + TmpWhrStr;
                            }

                            // Puts the job line ahead of the current selection text, separated by
                            // GlobalValues.CrtLnf.
                            GlobalValues.RepSel = "Job# " + Prt_JobNbr.ToString() + " - " + Cst_Qry_Rtn_Nbs[2] + GlobalValues.CrtLnf + GlobalValues.RepSel;
                            // The null arrays and Tot_Cst are passed directly, so any array
                            // assigned to the ref parameters, and any values written into Tot_Cst,
                            // carry into the next job's call.
                            Billing_Summary_PrtSum(Tot_Cst, ref Job_Totals, ref Job_Chgs, ref Bud_Adj, Cst_WhrStr, Bdg_WhrStr, Chg_WhrStr, Cst_Cde_Rows, Cst_Cde_Nbr, Sum_Wrk_Arr, RptLns, ref Str_RptHdr, ref Prnt_X_Pos, ref GlobalValues.RptHdr, ref Job_Cst_Type, ref RptOption, Cst_Cde_Nme, Prt_JobNbr, Aia_WhrStr, Bdg_Phs_WhrStr, Job_WhrStr);

                            // Resets the print position and header for the next job, as in the
                            // summary report.
                            Prnt_X_Pos = PrtHgt;
                            Str_RptHdr = GlobalValues.RptHdr;
                            // Reads the next job into the buffer. A return of 0 ends the loop.
                            Rec_Nbr = DataFunctions.Dbs_Nxt_Fil(Qry_Fil_Nme, Fil_Nbr, ref Cst_Qry_Rtn_Nbs);
                        }
                    } else {
                        // With no matching jobs, deletes the query file, sets the stop light red
                        // and throws NoRecordsFoundException.
                        MBFile.Fil_Kil_Fle(Qry_Fil_Nme);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                }

                // Puts back the DataField slots saved before the where clauses were built.
                ReportObjects.DataField1[1] = TmpFld;
                ReportObjects.DataField2[1] = TmpFld2;
                ReportObjects.DataField1[2] = TmpFld3;
                ReportObjects.DataField2[2] = TmpFld4;

            } catch (CustomErrorException e) {
                throw e;
            } catch (NoRecordsFoundException e) {
                throw e;
            } catch (Exception ex) {
                // Wraps any other exception as CustomErrorException with the method name prefixed
                // to its message.
                throw new CustomErrorException("Error in Rpt06010451. " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards to the two-argument overload with a null drill-down controller.
        /// </summary>
        public static void Rpt06010431(string[] RptLns) {
            Rpt06010431(RptLns, null);
        }
    }
}
