/*
 * Builds a cost-code report for one job that compares budget plus changes against costs to date,
 * contract and purchase-order commitments and markup, and supplies the readers that total those
 * amounts per cost code. NoPhase fills parallel decimal arrays through the Red_ readers, writes
 * one row per cost code with any non-zero amount, and ends with a grand-total row. The readers
 * share one layout: slot 0 of each array gets the running total for the job, and slots 1..upper
 * bound match the codes held in CstCde. The readers only add to the arrays, so callers pass fresh
 * or deliberately pre-loaded arrays. The _Fil readers instead return raw rows across jobs, ordered
 * for grouping by division and cost code.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Writes the detail rows, the drill-down links and the total row for Job into DtlTxt, and
        /// reports progress through detailRows and rowNumber. CstCde must hold NumCde codes in
        /// slots 1..NumCde. St needs at least eight slots and RptLns at least five. CmtCon, CmtPos
        /// and CstTtl are filled here by the readers rather than read from the caller.
        /// </summary>
        private static void NoPhase(NorveTor.SQL.Connection connection, int NumCde, decimal Job, decimal[] CstCde,
                decimal[] BdgTtl, decimal[] CmtCon, int Developer, decimal[] CmtPos, decimal Rte, string[] St,
                string[] RptLns, ref string DtlTxt, ref int TxtHgt, int OpnChg, string FldStr, string[] FldDta,
                decimal[] CstTtl, ref string detailRows, ref int rowNumber, Dictionary<int, int> systemPayTypes)
        {
            // Sized NumCde + 1 so slot 0 can take the job total and slots 1..NumCde line up with
            // CstCde.
            decimal[] ChgTtl = new decimal[NumCde + 1];
            decimal[] MrkUp = new decimal[NumCde + 1];
            decimal[] BdgMkt = new decimal[NumCde + 1];
            string ThsVle, tableView;

            ThsVle = String.Empty;
            tableView = String.Empty;
            
            // The readers run before any row is written, because every row needs all six arrays
            // complete. Red_Chg is called with POonly 0, so contractor change amounts also go into
            // CmtCon.
            Red_Bgr(connection, Job, CstCde, BdgTtl);
            Red_Prp(connection, Job, CstCde, BdgMkt);
            Red_Chg(connection, Job, OpnChg, CstCde, ChgTtl, CmtCon, 0);
            Red_Sbc(connection, Job, CstCde, CmtCon);
            Red_Jst(connection, Job, CstCde, CstTtl, CmtCon, Developer, 0);
            Red_Pbl(connection, Job, CstCde, CmtPos, Developer, GlobalValues.RptCk2);
            Red_Ctm(connection, Job, Rte, CstCde, MrkUp, systemPayTypes);
            // Grand totals for the six money columns. ChgGrd sums CmtCon, ComGrd sums CmtPos and
            // BmrGrd sums MrkUp.
            decimal BnmGrd = 0;
            decimal XalGrd = 0;
            decimal ChgGrd = 0;
            decimal ComGrd = 0;
            decimal BmrGrd = 0;
            decimal XmrGrd = 0;
            // The first row that yields report GUIDs fixes lastUsedGUID1..5. Every later such row
            // only moves recNum1..5, so each pair brackets the range from the first row to the
            // last.
            bool firstRun = false;
            string lastUsedGUID1 = string.Empty,recNum1 = string.Empty;
            string lastUsedGUID2 = string.Empty, recNum2 = string.Empty;
            string lastUsedGUID3 = string.Empty, recNum3 = string.Empty;
            string lastUsedGUID4 = string.Empty, recNum4 = string.Empty;
            string lastUsedGUID5 = string.Empty, recNum5 = string.Empty;

            string ext = string.Empty;
            for (int CstPt = 1; CstPt <= NumCde; CstPt++)
            {
                // A cost code is printed only when at least one of the six amounts is non-zero.
                // Absolute values keep a +100 and a -100 from cancelling and hiding the row.
                if ((Math.Abs(BdgTtl[CstPt]) + Math.Abs(ChgTtl[CstPt]) + Math.Abs(CstTtl[CstPt]) + Math.Abs(CmtCon[CstPt])
                     + Math.Abs(CmtPos[CstPt])
                     + Math.Abs(MrkUp[CstPt])) > 0)
                {
                    // The code prints with at least one digit before the point and exactly three
                    // after, so 12 prints as 12.000. The code's name is looked up by record number
                    // and appended after " - ".
                    ThsVle = CstCde[CstPt].ToString("##############0.000");
                    St[1] = ThsVle + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", CstCde[CstPt].ToString(), "recnum");
                    // The first money column is budget plus changes. Each grand total adds the
                    // value read back from the formatted string, so the totals match the rounding
                    // of the printed rows.
                    St[2] = MBString.Str_Fmt_Num(BdgTtl[CstPt] + ChgTtl[CstPt]);
                    BnmGrd = BnmGrd + MBString.Str_Num_Val(St[2]);
                    St[3] = MBString.Str_Fmt_Num(CstTtl[CstPt]);
                    XalGrd = XalGrd + MBString.Str_Num_Val(St[3]);
                    St[4] = MBString.Str_Fmt_Num(CmtCon[CstPt]);
                    ChgGrd = ChgGrd + MBString.Str_Num_Val(St[4]);
                    St[5] = MBString.Str_Fmt_Num(CmtPos[CstPt]);
                    ComGrd = ComGrd + MBString.Str_Num_Val(St[5]);
                    St[6] = MBString.Str_Fmt_Num(MrkUp[CstPt]);
                    BmrGrd = BmrGrd + MBString.Str_Num_Val(St[6]);
                    // The remaining amount is taken from the printed values. For example, budget
                    // 1000 plus change 200 gives 1200; with 500 to date, 300 contract, 100 PO and
                    // 50 markup, 1200 - 500 - (300 + 100 + 50) = 250.
                    St[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[2]) - MBString.Str_Num_Val(St[3]) - (MBString.Str_Num_Val(St[4]) + MBString.Str_Num_Val(St[5]) + MBString.Str_Num_Val(St[6])));
                    // This is the same remaining-budget formula written against column names for
                    // the report row, using the GlobalValues separator characters around each
                    // column reference.
                    string sums = @"sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + @"sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + @"sbcgln*todate" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + @"sbcgln*comcst" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + @"sbcgln*pchord" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + @"sbcgln*acclab" + GlobalValues.CHR167 + ")";

                    // The first field list names the columns filled from St[1..7]. The second
                    // names the numeric columns, and sums gives the formula for rembdg.
                    ReportUtilities.Rpt_Usg_Str(connection,"sbcgln*cstcde,sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",  RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", sums);
                    // This fetches the identifiers of the six cells just written as a
                    // comma-separated list. Only the first five are taken, in the order budchg,
                    // todate, comcst, pchord, acclab. If the list is empty, the first/last
                    // trackers keep their earlier values.
                    string lastGUIDs = ReportUtilities.GetLastReportGUIDs(6);

                    if (lastGUIDs.Length > 0)
                    {
                        if (!firstRun)
                        {
                            firstRun = true;
                            lastUsedGUID1 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum1 = lastUsedGUID1;
                            lastUsedGUID2 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum2 = lastUsedGUID2;
                            lastUsedGUID3 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum3 = lastUsedGUID3;
                            lastUsedGUID4 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum4 = lastUsedGUID4;
                            lastUsedGUID5 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum5 = lastUsedGUID5;
                        }
                        else
                        {
                            // After the first row, only the end of each range moves forward.
                            recNum1 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum2 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum3 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum4 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                            recNum5 = MBString.Str_Nxt_Stx(ref lastGUIDs, ",");
                        }
                    }

                    // This recomputes the detail rows for the line just added, and rowNumber moves
                    // on with it.
                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);

                    // The cost-code cell drills into the cost code record. The following calls
                    // attach a report and a filter built from Job and this row's code to each
                    // money column.
                    ReportUtilities.CodedReportMiracleWorker((RptLns[2]), detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);
                    // Budget-change drill-down is limited to budget lines of this job and cost
                    // code.
                    tableView = "bdglin.recnum = " + Job.ToString() + " And bdglin.cstcde = " + CstCde[CstPt].ToString();
                    ReportUtilities.CodedReportMiracleWorker((RptLns[2]), detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*budchg", "70000001.RPF", tableView, true);
                    // Cost-to-date drill-down uses the same status = 1 filter that the job cost
                    // totals use.
                    tableView = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + CstCde[CstPt].ToString() + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker((RptLns[2]), detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*todate", "06010221.RPF", tableView, true);
                    // One filter serves contract, PO and markup drill-downs: purchase orders of
                    // this job with lines on this cost code.
                    tableView = "pchord.jobnum = " + Job.ToString() + " And pcorln.cstcde = " + CstCde[CstPt].ToString();
                    ReportUtilities.CodedReportMiracleWorker((RptLns[2]), detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst,sbcgln*pchord,sbcgln*acclab", "70000002.RPF", tableView, true);
                }
            }

            // These lines close the detail block and write the footer line with the caller's
            // FldStr and FldDta before the totals.
            ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
            ReportUtilities.Rpt_Usg_Str(connection,FldStr, RptLns[3], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            // The totals row has no cost-code column, so the values move one slot left compared
            // with the detail rows, and St[7] is not used.
            St[1] = MBString.Str_Fmt_Num(BnmGrd);
            St[2] = MBString.Str_Fmt_Num(XalGrd);
            St[3] = MBString.Str_Fmt_Num(ChgGrd);
            St[4] = MBString.Str_Fmt_Num(ComGrd);
            St[5] = MBString.Str_Fmt_Num(BmrGrd);
            // The total remaining is recomputed from the printed totals in the same way as each
            // row's remaining amount.
            St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[1]) - MBString.Str_Num_Val(St[2]) - (MBString.Str_Num_Val(St[3]) + MBString.Str_Num_Val(St[4]) + MBString.Str_Num_Val(St[5])));
            ext = String.Empty;

            // Column formulas are added only if at least one row returned GUIDs. Each is a SUM
            // over the range from the first row's cell to the last row's cell, and rembdg reuses
            // the remaining formula. With no GUIDs, ext stays empty and only the computed values
            // are written.
            if (lastUsedGUID1.Length > 0)
            {
                ext = "sbcgln*budchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + lastUsedGUID1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + recNum1 + GlobalValues.CHR167 + ")" + GlobalValues.CHR177 + "sbcgln*todate" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + lastUsedGUID2 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + recNum2 + GlobalValues.CHR167 + ")" + GlobalValues.CHR177 + "sbcgln*comcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + lastUsedGUID3 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + recNum3 + GlobalValues.CHR167 + ")" + GlobalValues.CHR177 + "sbcgln*pchord" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + lastUsedGUID4 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + recNum4 + GlobalValues.CHR167 + ")" + GlobalValues.CHR177 + "sbcgln*acclab" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + lastUsedGUID5 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + recNum5 + GlobalValues.CHR167 + ")" + GlobalValues.CHR177 + "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*pchord" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*acclab" + GlobalValues.CHR167 + ")";
            }
            
            // This is written as a srcTotal row so the report treats it as the total line.
            ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg"
                , RptLns[4],
                    St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", ext, PageObject.eRowType.srcTotal);
            // Finishes the report text after the total row.
            ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
        }

        /// <summary>
        /// Adds ttlbdg from budget lines of job Job, and of phase Phs only when ByPhs is non-zero,
        /// into BdgTtl at the slot whose CstCde matches and into slot 0. Lines whose code is not in
        /// CstCde are skipped.
        /// </summary>
        public static void Red_Bgr(NorveTor.SQL.Connection connection, decimal Job, decimal[] CstCde, decimal[] BdgTtl, int ByPhs, decimal Phs)
        {
            try
            {
                string FldNme, RedSql;
                int NumCde = 0;
                int Hits = 0;
                decimal ThsVle = default(decimal);
                string[] Fld=new string[3];
                FldNme = String.Empty;
                RedSql = String.Empty;

                FldNme = "bdglin.cstcde,bdglin.ttlbdg";
                // A ByPhs of 0 reads every phase of the job.
                if (ByPhs == 0)
                {
                    RedSql = "Select " + FldNme + " From bdglin Where recnum = " + Job.ToString();
                }
                else
                {
                    RedSql = "Select " + FldNme + " From bdglin Where recnum = " + Job.ToString() + " and phsnum = " + Phs.ToString();
                }
                List<string> budgetRows = new List<string>();
                RowData result = MiddleMan_Extensions.ReadData(connection, RedSql);
                budgetRows = result.GetFieldData();
                // The search covers slots 1 through the array's upper bound, so slot 0 of CstCde
                // is never matched.
                NumCde = CstCde.GetUpperBound(0);
                foreach (string budgetRow in budgetRows)
                {
                    // Fields are taken as 1-based, so Fld[1] is the cost code and Fld[2] is the
                    // budget total, in the order of FldNme.
                    Fld = MBString.ConvertToStringArray(budgetRow);
                    ThsVle = MBString.Str_Num_Val(Fld[1]);
                    // A positive result is the matching CstCde slot. Any other result drops the
                    // row.
                    Hits = MBNumber.Sch_Num_Cur(1, CstCde, ThsVle, NumCde);
                    if (Hits > 0)
                    {
                        BdgTtl[Hits] = BdgTtl[Hits] + MBString.Str_Num_Val(Fld[2]);
                        BdgTtl[0] = BdgTtl[0] + MBString.Str_Num_Val(Fld[2]);
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                // Errors that are already custom, and the no-records error, are logged and passed
                // on unchanged. Any other exception is logged and wrapped in a
                // CustomErrorException naming this method.
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Red_Bgr. " + ex.Message);
            }
        }

        /// <summary>
        /// Red_Bgr
        /// This procedure totals costs from BDGLIN
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="CstCde"></param>
        /// <param name="BdgTtl"></param>
        /// <param name="ByPhs">To Determine Only One Phase</param>
        public static void Red_Bgr(NorveTor.SQL.Connection connection, decimal Job, decimal[] CstCde,
            decimal[] BdgTtl, int ByPhs)
        {
            // Phase 0 is passed, and it is only used when ByPhs is non-zero.
            Red_Bgr(connection, Job, CstCde, BdgTtl, ByPhs, 0);
        }

        /// <summary>
        /// Red_Bgr
        /// This procedure totals costs from BDGLIN
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="CstCde"></param>
        /// <param name="BdgTtl"></param>
        public static void Red_Bgr(NorveTor.SQL.Connection connection, decimal Job, decimal[] CstCde, decimal[] BdgTtl)
        {
            // Reads every phase of the job.
            Red_Bgr(connection, Job, CstCde, BdgTtl, 0, 0);
        }
        /// <summary>
        /// Reads budget lines across jobs, filtered by RptWhr when it is not empty, and returns
        /// them in budgetRows with their count in NumBdg. Each row carries division, cost code, job
        /// record number and total budget.
        /// </summary>
        public static void Red_Bgr_Fil(NorveTor.SQL.Connection connection, string RptWhr, string[] BdgFil, ref int NumBdg,
            ref List<string> budgetRows)
        {
            try
            {
                string FldNme, RedSql;

                FldNme = "cstcde.divnum,bdglin.cstcde,bdglin.recnum,bdglin.ttlbdg";

                // A non-empty RptWhr adds the budget and actrec joins so the caller's condition
                // can refer to those tables. It is appended as SQL text.
                if (RptWhr.Length > 0)
                {
                    RedSql = "Select " + FldNme + " From bdglin,budget,actrec,cstcde,bdglin inner join budget on bdglin.recnum = budget.recnum,budget inner join actrec on budget.recnum = actrec.recnum,bdglin inner join cstcde on bdglin.cstcde = cstcde.recnum Where " + RptWhr;
                }
                else
                {
                    RedSql = "Select " + FldNme + " From bdglin,cstcde,bdglin inner join cstcde on bdglin.cstcde = cstcde.recnum";
                }

                // Ordering by division, then cost code, then job lets callers group rows with
                // breaks on those keys.
                RedSql = RedSql + " order by cstcde.divnum,bdglin.cstcde,bdglin.recnum";

                BdgFil = new string[5];

                budgetRows = new List<string>();
                RowData result = MiddleMan_Extensions.ReadData(connection, RedSql);
                budgetRows = result.GetFieldData();
                // NumBdg is the row count only, so 0 means no rows were returned.
                NumBdg = budgetRows.Count;
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");

                throw new CustomErrorException("Error in Red_Bgr_Fil. " + ex.Message);
            }
        }
        /// <summary>
        /// Red_Jst_Jbs
        /// This procedure totals costs from JOBCST for four jobs
        /// </summary>
        /// <param name="CstCde"></param>
        /// <param name="CstTtl1"></param>
        /// <param name="CstTtl2"></param>
        /// <param name="CstTtl3"></param>
        /// <param name="CstTtl4"></param>
        public static void Red_Jst_Jbs(NorveTor.SQL.Connection connection, decimal[] CstCde, decimal Job1,
            decimal[] CstTtl1, decimal Job2, decimal[] CstTtl2, decimal Job3, decimal[] CstTtl3, decimal Job4,
            decimal[] CstTtl4)
        {
            // Reads status-1 job cost rows for up to four jobs in one pass, adding cstamt into the
            // CstTtl array of the first parameter whose job equals the current one, per matched
            // code slot and slot 0. Job2..Job4 are visited only when greater than zero and not
            // already visited.
            decimal Blk = new decimal();
            int Fst = 0;
            int Scd = 0;
            int Thd = 0;
            string FldNme, RedSql;

            int NumCde = 0;
            decimal ThsVle = default(decimal);

            try
            {
                // Job1 is always read, even when it is zero.
                Blk = Job1;

                while (true)
                {
                  
                    // These flags mark later jobs equal to the current one as done, so a repeated
                    // job number is read only once.
                    if (Blk == Job2)
                    {
                        Fst = -1;
                    }
                    if (Blk == Job3)
                    {
                        Scd = -1;
                    }
                    if (Blk == Job4)
                    {
                        Thd = -1;
                    }

                    FldNme = "jobcst.cstcde,jobcst.cstamt";
                    // Only rows with status 1 are counted.
                    RedSql = "Select " + FldNme + " From jobcst Where jobnum = " + Blk.ToString() + " And status = 1";

                    String[] Fld = new string[3];
                    int Hits = 0;
                    List<string> jobRows = new List<string>();
                    RowData result = MiddleMan_Extensions.ReadData(connection, RedSql);
                    jobRows = result.GetFieldData();
                    NumCde = CstCde.GetUpperBound(0);

                    foreach (string jobRow in jobRows)
                    {
                        Fld = MBString.ConvertToStringArray(jobRow);
                        ThsVle = MBString.Str_Num_Val(Fld[1]);

                        Hits = MBNumber.Sch_Num_Cur(1, CstCde, ThsVle, NumCde);
                        if (Hits > 0)
                        {


                            // The else-if chain sends amounts to the earliest matching array. With
                            // Job1 = Job2 = 10, every amount goes to CstTtl1 and CstTtl2 stays
                            // untouched.
                            if (Blk == Job1)
                            {
                                CstTtl1[Hits] = CstTtl1[Hits] + MBString.Str_Num_Val(Fld[2]);
                                CstTtl1[0] = CstTtl1[0] + MBString.Str_Num_Val(Fld[2]);
                            }
                            else if (Blk == Job2)
                            {
                                CstTtl2[Hits] = CstTtl2[Hits] + MBString.Str_Num_Val(Fld[2]);
                                CstTtl2[0] = CstTtl2[0] + MBString.Str_Num_Val(Fld[2]);
                            }
                            else if (Blk == Job3)
                            {
                                CstTtl3[Hits] = CstTtl3[Hits] + MBString.Str_Num_Val(Fld[2]);
                                CstTtl3[0] = CstTtl3[0] + MBString.Str_Num_Val(Fld[2]);
                            }
                            else if (Blk == Job4)
                            {
                                CstTtl4[Hits] = CstTtl4[Hits] + MBString.Str_Num_Val(Fld[2]);
                                CstTtl4[0] = CstTtl4[0] + MBString.Str_Num_Val(Fld[2]);
                            }
                        }
                    }
                    // The next job is the first of Job2, Job3, Job4 that is not flagged and is
                    // greater than zero. For example, with Job1 10, Job2 0, Job3 12 and Job4 0,
                    // job 10 is read, then 12, and the loop then stops.
                    if (Fst == 0 && Job2 > 0)
                    {
                        Blk = Job2;
                    }
                    else if (Scd == 0 && Job3 > 0)
                    {
                        Blk = Job3;
                    }
                    else
                    {
                        // The loop ends when no unread positive job is left.
                        if (!(Thd == 0 && Job4 > 0))
                            break;
                        Blk = Job4;
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");

                throw new CustomErrorException("Error in Red_Jst_Jbs. " + ex.Message);
            }
        }
        /// <summary>
        /// Red_Chg
        /// This procedure totals costs from SBCGLN for a Job
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="OpnChg">Include Open Changes</param>
        /// <param name="CstCde"></param>
        /// <param name="ChgTtl"></param>
        /// <param name="CmtCon">Commited To Contractor For Markup</param>
        /// <param name="ByPhs">To Determine Only One Phase</param>
        public static void Red_Chg(NorveTor.SQL.Connection connection, decimal Job, int OpnChg, decimal[] CstCde,
            decimal[] ChgTtl, decimal[] CmtCon, int POonly, int ByPhs, decimal Phs)
        {
            try
            {

                string FldNme, RedSql;
                int NumCde = 0;
                decimal ThsVle = default(decimal);
                int Hits = 0;
                string[] Fld=new string[7];
               
              
                // Fields come back 1-based: status, bdgprc, cost code, vndctc, vndnum, linref.
                FldNme = "prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,sbcgln.vndnum,sbcgln.linref";
                // Change lines are read only when their change status is below 5. Phase filtering
                // is added only when ByPhs is non-zero.
                RedSql = "Select " + FldNme + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status < 5";
                if (ByPhs != 0) RedSql = RedSql + " And prmchg.phsnum = " + Phs.ToString();

                List<string> changeRows = new List<string>();
                RowData result = MiddleMan_Extensions.ReadData(connection, RedSql);
                changeRows = result.GetFieldData();
                NumCde = CstCde.GetUpperBound(0);

                foreach (string changeRow in changeRows)
                {
                    Fld = MBString.ConvertToStringArray(changeRow);

                    // Status 2 rows are counted only when OpnChg is -1. All other statuses below 5
                    // are always counted.
                    if ((OpnChg == -1 || MBString.Str_Num_Val(Fld[1]) != 2))
                    {
                        ThsVle = MBString.Str_Num_Val(Fld[3]);
                        // Lines with a zero or negative cost code are skipped before the search.
                        if (ThsVle > 0)
                        {
                            Hits = MBNumber.Sch_Num_Cur(1, CstCde, ThsVle, NumCde);
                            if (Hits > 0)
                            {
                                // Every counted line adds bdgprc to the change totals, for its
                                // slot and for slot 0.
                                ChgTtl[Hits] = ChgTtl[Hits] + MBString.Str_Num_Val(Fld[2]);
                                ChgTtl[0] = ChgTtl[0] + MBString.Str_Num_Val(Fld[2]);

                                // When vndctc is not blank and POonly is 0, the same amount is
                                // also added to CmtCon.
                                if (Fld[4].Trim().Length > 0 && POonly == 0)
                                {
                                    CmtCon[Hits] = CmtCon[Hits] + MBString.Str_Num_Val(Fld[2]);
                                    CmtCon[0] = CmtCon[0] + MBString.Str_Num_Val(Fld[2]);
                                    // In the Canadian version, a non-empty linref looks up the GST
                                    // and PST flags on the matching sbcnln line. They arrive
                                    // tab-separated, and a flag counts only when it is "Y" in any
                                    // case.
                                    if (GlobalValues.IsCanadaVersion && Fld[6].Length > 0)
                                    {
                                        string CT = MiddleMan.GetField(connection, "sbcnln", "gstsbj,pstsbj", Fld[6], "linref");
                                        bool GSTSubj = MBString.Str_Nxt_Stx(ref CT, "\t").ToUpper() == "Y";
                                        bool PSTSubj = MBString.Str_Nxt_Stx(ref CT, "\t").ToUpper() == "Y";
                                        if (PSTSubj)
                                        {
                                            // When the line is PST-subject, the amount from GetPST
                                            // for this vendor and bdgprc is added to CmtCon on top
                                            // of the line amount. The GST flag is only passed
                                            // along.
                                            decimal mkup = GetPST(connection, MBString.Str_Num_Val(Fld[5]), MBString.Str_Num_Val(Fld[2]), GSTSubj, PSTSubj);
                                            CmtCon[Hits] = CmtCon[Hits] + mkup;
                                            CmtCon[0] = CmtCon[0] + mkup;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");

                throw new CustomErrorException("Error in Red_Chg. " + ex.Message);
            }
        }

        /// <summary>
        /// Red_Chg
        /// This procedure totals costs from SBCGLN for a Job
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="OpnChg">Include Open Changes</param>
        /// <param name="CstCde"></param>
        /// <param name="ChgTtl"></param>
        /// <param name="CmtCon">Commited To Contractor For Markup</param>
        /// <param name="ByPhs">To Determine Only One Phase</param>
        public static void Red_Chg(NorveTor.SQL.Connection connection, decimal Job, int OpnChg, decimal[] CstCde,
            decimal[] ChgTtl, decimal[] CmtCon, int POonly, int ByPhs)
        {
            // Phase 0 is passed, and it is only used when ByPhs is non-zero.
            Red_Chg(connection, Job, OpnChg, CstCde, ChgTtl, CmtCon, POonly, ByPhs, 0);
        }
        /// <summary>
        /// Red_Chg
        /// This procedure totals costs from SBCGLN for a Job
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="OpnChg">Include Open Changes</param>
        /// <param name="CstCde"></param>
        /// <param name="ChgTtl"></param>
        /// <param name="CmtCon">Commited To Contractor For Markup</param>
        public static void Red_Chg(NorveTor.SQL.Connection connection, decimal Job, int OpnChg, decimal[] CstCde,
            decimal[] ChgTtl, decimal[] CmtCon, int POonly)
        {
            // Reads change lines from every phase.
            Red_Chg(connection, Job, OpnChg, CstCde, ChgTtl, CmtCon, POonly, 0, 0);
        }
        /// <summary>
        /// Reads change lines across jobs, filtered by RptWhr when it is not empty, and returns
        /// them in changeRows with their count in NumChg. The filter also keeps only status below 5
        /// and cost code above 0.
        /// </summary>
        public static void Red_Chg_Fil(NorveTor.SQL.Connection connection, string RptWhr, string[] ChgFil,
            ref int NumChg, ref List<string> changeRows)
        {
            try
            {

                string FldNme, RedSql;

                // These are the columns each returned row carries. Callers read them by position
                // in this order.
                FldNme = "cstcde.divnum,sbcgln.cstcde,prmchg.jobnum,sbcgln.bdgprc,sbcgln.vndctc,prmchg.status,sbcgln.vndnum,sbcgln.linref";


                // A non-empty RptWhr adds the actrec join on the change's job so the caller's
                // condition can use it. It is appended as SQL text ahead of the fixed status and
                // cost-code conditions.
                if (RptWhr.Length > 0)
                {
                    RedSql = "Select " + FldNme + " From sbcgln,prmchg,actrec,cstcde,sbcgln inner join prmchg On prmchg.recnum = sbcgln.recnum,prmchg inner join actrec on prmchg.jobnum = actrec.recnum,sbcgln inner join cstcde on sbcgln.cstcde = cstcde.recnum Where " + RptWhr + " And prmchg.status < 5 And sbcgln.cstcde > 0";
                }
                else
                {
                    RedSql = "Select " + FldNme + " From sbcgln,prmchg,cstcde,sbcgln inner join prmchg On prmchg.recnum = sbcgln.recnum,sbcgln inner join cstcde on sbcgln.cstcde = cstcde.recnum Where prmchg.status < 5 And sbcgln.cstcde > 0";
                }

                // Rows are grouped by division, cost code and job, in the same order as
                // Red_Bgr_Fil, so both lists can be walked side by side.
                RedSql = RedSql + " order by cstcde.divnum,sbcgln.cstcde,prmchg.jobnum";

                ChgFil = new string[9];


                changeRows = new List<string>();
                RowData result = MiddleMan_Extensions.ReadData(connection, RedSql);
                changeRows = result.GetFieldData();
                // NumChg is just the row count, so 0 means no change lines matched.
                NumChg = changeRows.Count;
            }
            catch (CustomErrorException ex)
            {

                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");

                throw ex;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");

                throw new CustomErrorException("Error in Red_Chg_Fil. " + ex.Message);
            }
        }
    }
}
