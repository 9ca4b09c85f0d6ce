/*
 * Builds a job's budget-versus-cost report without phase breakdown, and supplies readers that
 * total budget lines, change order lines and posted job costs by cost code. The summing readers
 * run a query through CBFunctions and find each row's cost code in the caller's CstCde array with
 * MBNumber.Sch_Num_Cur. They add the amount to that slot and to slot 0, so slot 0 is the grand
 * total and values add onto whatever the arrays already hold. NoPhase fills these arrays and
 * writes one detail line per active cost code, with drill-downs. It then writes a totals row whose
 * cell formulas sum the first to last detail cells. The _Fil methods build a sorted, joined query
 * and pass it to Dbs_Qry_Fil instead of summing rows.
 */
using System;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Writes the detail, extra and totals lines of the report for one job. St is the shared
        /// cell buffer, and DtlTxt, TxtHgt, detailRows and rowNumber carry the report text and row
        /// position across the ReportUtilities calls. CstTtl is the caller's array and is added to,
        /// not reset.
        /// </summary>
        private static void NoPhase(int NumCde, decimal Job, decimal[] CstCde, decimal[] BdgTtl, decimal[] CmtCon, int Developer, decimal[] CmtPos, decimal Rte, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, int OpnChg, string FldStr, string[] FldDta, decimal[] CstTtl, ref string detailRows, ref int rowNumber)
        {
            // Sized NumCde + 1 so that index 0 can take the readers' grand total and indexes
            // 1..NumCde line up with CstCde.
            decimal[] ChgTtl = new decimal[NumCde + 1];
            decimal[] NoUprTtl = new decimal[NumCde + 1];
            decimal[] PrpTtl = new decimal[NumCde + 1];
            string rptLastCstCode = string.Empty;
            string QryWhr = string.Empty;
            // The readers run before the loop because each detail line needs every column for its
            // code. CmtCon is added to by Red_Chg, Red_Sbc and Red_Jst, so it ends up holding the
            // sum of all three.
            Red_Bgr(Job, CstCde, BdgTtl);
            Red_Prp(Job, CstCde, PrpTtl);
            Red_Chg(Job, OpnChg, CstCde, ChgTtl, CmtCon, 0);
            Red_Sbc(Job, CstCde, CmtCon);
            Red_Jst(Job, CstCde, CstTtl, CmtCon, Developer, 0);
            Red_Pbl(Job, CstCde, CmtPos, Developer, GlobalValues.RptCk2);
            Red_Ctm(Job, Rte, CstCde, NoUprTtl);

            decimal rptBudgetAmt = 0;
            decimal rptTodateAmt = 0;
            decimal rptCommitCost = 0;
            decimal rptAccruedLabor = 0;
            decimal rptRemainingBudget = 0;
            bool SubTotal = false;
            string rptFirstBugAmt = String.Empty;
            string rptFirstTodateAmt = String.Empty;
            string rptFirstCommitCost = String.Empty;
            string rptFirstAccruedLabor = String.Empty;
            string rptFirstRemainingBudget = String.Empty;
            string rptLastBugAmt = String.Empty;
            string rptLastTodateAmt = String.Empty;
            string rptLastCommitCost = String.Empty;
            string rptLastAccruedLabor = String.Empty;
            string rptLastRemainingBudget = String.Empty;

            int i;
            // Index 0 is skipped because it holds totals, not a cost code.
            for (i = 1; i <= NumCde; i++)
            {
                // A code gets a line only if at least one of the six amounts is nonzero. A code
                // with all zeros produces no line, no drill-down and no cell references.
                if (Math.Abs(BdgTtl[i]) > 0 | Math.Abs(ChgTtl[i]) > 0 | Math.Abs(CstTtl[i]) > 0 | Math.Abs(CmtCon[i]) > 0 | Math.Abs(CmtPos[i]) > 0 | Math.Abs(NoUprTtl[i]) > 0)
                {
                    // The format always shows at least one integer digit and exactly three
                    // decimals, so a code of 12.5 prints as "12.500".
                    rptLastCstCode = CstCde[i].ToString("##############0.000");
                    // The code's name is looked up in cstcde by recnum and shown after the
                    // formatted code.
                    St[1] = rptLastCstCode + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", CstCde[i].ToString(), "recnum");
                    // Each amount is formatted into St, then parsed back with Str_Num_Val before
                    // it is added to its running total. The totals row therefore adds the same
                    // values the detail lines display.
                    St[2] = MBString.Str_Fmt_Num(BdgTtl[i] + ChgTtl[i]);
                    rptBudgetAmt = rptBudgetAmt + MBString.Str_Num_Val(St[2]);
                    St[3] = MBString.Str_Fmt_Num(CstTtl[i]);
                    rptTodateAmt = rptTodateAmt + MBString.Str_Num_Val(St[3]);
                    St[4] = MBString.Str_Fmt_Num(CmtCon[i]);
                    rptCommitCost = rptCommitCost + MBString.Str_Num_Val(St[4]);
                    St[5] = MBString.Str_Fmt_Num(CmtPos[i]);
                    rptAccruedLabor = rptAccruedLabor + MBString.Str_Num_Val(St[5]);
                    St[6] = MBString.Str_Fmt_Num(NoUprTtl[i]);
                    rptRemainingBudget = rptRemainingBudget + MBString.Str_Num_Val(St[6]);
                    // The last cell is budget plus changes, minus cost to date, minus the three
                    // commitment columns. For example, budget 10,000 plus changes 2,000, cost
                    // 5,000, and commitments 3,000 + 1,000 + 500 gives 12,000 - 5,000 - 4,500 =
                    // 2,500.
                    St[7] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(St[2]) - MBString.Str_Num_Val(St[3]) - (MBString.Str_Num_Val(St[4]) + MBString.Str_Num_Val(St[5]) + MBString.Str_Num_Val(St[6]))));

                    // This expression lets the report recompute rembdg from the row's own cells.
                    // The target field comes before CHR164, each referenced field is wrapped in
                    // CHR167, and the operators match the sum computed in St[7].
                    string rptLineTotalFormula = (@"sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 +
                    @"sbcgln*budchg" + GlobalValues.CHR167 + @"-" + GlobalValues.CHR167 + @"sbcgln*todate" +
                    GlobalValues.CHR167 + @"-(" + GlobalValues.CHR167 + @"sbcgln*comcst" + GlobalValues.CHR167 + "+" +
                    GlobalValues.CHR167 + @"sbcgln*pchord" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*acclab" +
                    GlobalValues.CHR167 + ")");

                    // The seven field names are listed in the same order as St[1]..St[7]. The
                    // second list names the six columns that are numeric and can be referenced,
                    // and the last argument attaches the rembdg formula.
                    ReportUtilities.Rpt_Usg_Str("sbcgln*cstcde,sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",
                        RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",
                        rptLineTotalFormula);
                    // Asks for the identifiers of the last six cells just written. Only the first
                    // five tokens are read below, in field order budchg, todate, comcst, pchord,
                    // acclab. The totals row rebuilds rembdg from its own cells instead of summing
                    // it.
                    string Arr = ReportUtilities.GetLastReportGUIDs(6);
                    if (Arr.Length > 0)
                    {
                        // The first written line sets both ends of every range. Later lines only
                        // move the end, so the ranges run from the first reported line to the
                        // last.
                        if (!SubTotal)
                        {
                            SubTotal = true;
                            // Each Str_Nxt_Stx call takes the next comma-separated token off Arr.
                            // The order of these calls must match the order of the columns. The
                            // names are positional: the fourth token is the pchord cell and the
                            // fifth is the acclab cell.
                            rptFirstBugAmt = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastBugAmt = rptFirstBugAmt;
                            rptFirstTodateAmt = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastTodateAmt = rptFirstTodateAmt;
                            rptFirstCommitCost = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastCommitCost = rptFirstCommitCost;
                            rptFirstAccruedLabor = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastAccruedLabor = rptFirstAccruedLabor;
                            rptFirstRemainingBudget = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastRemainingBudget = rptFirstRemainingBudget;
                        }
                        else
                        {
                            rptLastBugAmt = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastTodateAmt = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastCommitCost = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastAccruedLabor = MBString.Str_Nxt_Stx(ref Arr, ",");
                            rptLastRemainingBudget = MBString.Str_Nxt_Stx(ref Arr, ",");
                        }
                    }

                    // Gets the rows just added to DtlTxt and advances rowNumber. The drill-down
                    // calls below attach to these rows.
                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                    // Links the cost code cell to the cstcde record by recnum, with no report file
                    // or filter.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);

                    // Budget
                    QryWhr = "bdglin.recnum = " + Job.ToString() + " And bdglin.cstcde = " + CstCde[i].ToString();
                    // The budget drill-down is filtered to this job's budget lines for this cost
                    // code. The values are built into the text from the decimals' ToString.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*budchg", "70000001.RPF", QryWhr, true);

                    // Todate
                    QryWhr = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + CstCde[i].ToString() + " And jobcst.status = 1";
                    // The status = 1 filter matches the posted costs that Red_Jst_Jbs reads, so
                    // the drill-down lists the same kind of rows the to-date column sums.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*todate", "06010221.RPF", QryWhr, true);

                    // Purchase Orders
                    QryWhr = "pchord.jobnum = " + Job.ToString() + " And pcorln.cstcde = " + CstCde[i].ToString();
                    // One drill-down covers all three commitment columns, filtered by the order's
                    // job and the order line's cost code.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst,sbcgln*pchord,sbcgln*acclab", "70000002.RPF", QryWhr, true);
                }
            }

            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
            // Writes the caller-supplied FldStr/FldDta line on RptLns[3] between the detail lines
            // and the totals.
            ReportUtilities.Rpt_Usg_Str(FldStr, RptLns[3], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

            // The totals row has no cost code column, so every amount moves down one slot: St[1]
            // is budget, and St[6] is the remaining amount.
            St[1] = MBString.Str_Fmt_Num(rptBudgetAmt);
            St[2] = MBString.Str_Fmt_Num(rptTodateAmt);
            St[3] = MBString.Str_Fmt_Num(rptCommitCost);
            St[4] = MBString.Str_Fmt_Num(rptAccruedLabor);
            St[5] = MBString.Str_Fmt_Num(rptRemainingBudget);
            // Recomputes the remaining total from the formatted totals, as was done for each line.
            // It is not a sum of the per-line St[7] values.
            St[6] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(St[1]) - MBString.Str_Num_Val(St[2]) - (MBString.Str_Num_Val(St[3]) + MBString.Str_Num_Val(St[4]) + MBString.Str_Num_Val(St[5]))));
            string rptSubtotalFormula = string.Empty;
            // A formula is built only if at least one detail line returned cell identifiers.
            // Otherwise the totals row keeps its typed values and gets an empty formula.
            if (rptFirstBugAmt.Length > 0)
            {
                // Each range is written as SUM of the first to the last recorded cell. Column
                // definitions are separated by CHR177, and cell identifiers are wrapped in CHR167
                // like field names.
                rptSubtotalFormula = (@"sbcgln*budchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + rptFirstBugAmt +
                GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + rptLastBugAmt + GlobalValues.CHR167 + ")");
                rptSubtotalFormula += GlobalValues.CHR177 + @"sbcgln*todate" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + rptFirstTodateAmt +
                GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + rptLastTodateAmt + GlobalValues.CHR167 + ")";
                rptSubtotalFormula += GlobalValues.CHR177 + @"sbcgln*comcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + rptFirstCommitCost +
                GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + rptLastCommitCost + GlobalValues.CHR167 + ")";
                // The pchord column sums the range held in the AccruedLabor variables, and the
                // next line sums the acclab column over the RemainingBudget range. These variables
                // took the fourth and fifth tokens.
                rptSubtotalFormula += GlobalValues.CHR177 + @"sbcgln*pchord" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + rptFirstAccruedLabor +
                GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + rptLastAccruedLabor + GlobalValues.CHR167 + ")";
                rptSubtotalFormula += GlobalValues.CHR177 + @"sbcgln*acclab" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + rptFirstRemainingBudget +
                GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + rptLastRemainingBudget + GlobalValues.CHR167 + ")";
                // rembdg is not summed. It is recomputed from the totals row's own summed cells
                // with the same expression used on each line.
                rptSubtotalFormula += GlobalValues.CHR177 + @"sbcgln*rembdg" + GlobalValues.CHR164 +  GlobalValues.CHR167 + @"sbcgln*budchg" + GlobalValues.CHR167 + @"-" 
                + GlobalValues.CHR167 + @"sbcgln*todate" + GlobalValues.CHR167 + @"-(" + GlobalValues.CHR167 + @"sbcgln*comcst" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + @"sbcgln*pchord" 
                + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*acclab" + GlobalValues.CHR167 + ")";
            }
            // Written as a Subtotal row type, with the six numeric columns made formula-capable.
            ReportUtilities.Rpt_Usg_Str("sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", RptLns[4], St, ref DtlTxt, ref
               TxtHgt, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", 
               rptSubtotalFormula, PageObject.eRowType.Subtotal);
            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
        }

        /// <summary>
        /// Adds each budget line's ttlbdg for the job into BdgTtl at the position of its cost code,
        /// and adds it to BdgTtl[0] as well. When ByPhs is nonzero, only lines of phase Phs are
        /// read.
        /// </summary>
        public static void Red_Bgr(decimal Job, decimal[] CstCde, decimal[] BdgTtl, int ByPhs, decimal Phs)
        {
            try
            {
                string QryFld = string.Empty;
                string QryAry = string.Empty;
                int NumFld = 0;
                int UpBound = 0;
                int NumCde = 0;
                int Ndx = 0;
                decimal Tmp = 0;

                QryFld = "bdglin.cstcde,bdglin.ttlbdg";
                // ByPhs is a flag: zero reads all phases of the job, and any other value adds the
                // phsnum filter.
                if (ByPhs == 0)
                {
                    QryAry = "Select " + QryFld + " From bdglin Where recnum = " + Job.ToString();
                }
                else
                {
                    QryAry = "Select " + QryFld + " From bdglin Where recnum = " + Job.ToString() + " and phsnum = " + Phs.ToString();
                }
                int[] Siz = new int[11];
                string[] Res = new string[3];
                string[] Typ = new string[11];
                // Res[1] and Res[2] receive cstcde and ttlbdg in QryFld order. The loop runs while
                // the returned value is nonzero, and each Dbs_Nxt_Qry refills Res with the next
                // row.
                Ndx = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QryAry, Res, ref QryFld, ref NumFld, ref Siz, ref Typ, ref UpBound);
                // The search covers indexes 1 through the array's upper bound. Slot 0 is left out
                // because it holds the total.
                NumCde = CstCde.GetUpperBound(0);
                while (Ndx != 0)
                {
                    Tmp = MBString.Str_Num_Val(Res[1]);
                    int Fnd = MBNumber.Sch_Num_Cur(1, CstCde, Tmp, NumCde);
                    // Rows whose cost code is not in CstCde are skipped entirely and do not reach
                    // the total either.
                    if (Fnd > 0)
                    {
                        BdgTtl[Fnd] = BdgTtl[Fnd] + MBString.Str_Num_Val(Res[2]);
                        BdgTtl[0] = BdgTtl[0] + MBString.Str_Num_Val(Res[2]);
                    }
                    Ndx = CBFunctions.Dbs_Nxt_Qry(0, Res, QryFld, NumFld, Siz, Typ);
                }
                // The query is closed only after the loop has used up every row.
                Ndx = CBFunctions.Dbs_Cls_Qry(ref NumFld, Typ);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Bgr. " + e.Message);
            }
        }

        /// <summary>
        /// Reads with the given ByPhs flag and phase 0.
        /// </summary>
        public static void Red_Bgr(decimal Job, decimal[] CstCde, decimal[] BdgTtl, int ByPhs)
        {
            decimal Phs = 0;
            Red_Bgr(Job, CstCde, BdgTtl, ByPhs, Phs);
        }

        /// <summary>
        /// Reads all phases: ByPhs and Phs are both 0.
        /// </summary>
        public static void Red_Bgr(decimal Job, decimal[] CstCde, decimal[] BdgTtl)
        {
            int ByPhs = 0;
            decimal Phs = 0;
            Red_Bgr(Job, CstCde, BdgTtl, ByPhs, Phs);
        }

        /// <summary>
        /// Builds a budget line query sorted by division, cost code and job, and passes it to
        /// Dbs_Qry_Fil. NumBdg receives that call's result, and QryFilBdg is handed to it by
        /// reference.
        /// </summary>
        public static void Red_Bgr_Fil(string RptWhr, string[] BdgFil, ref int NumBdg, ref string QryFilBdg)
        {
            try
            {
                int NumFld = 0;
                string QryAry = string.Empty;
                string QryFld = string.Empty;

                QryFld = "cstcde.divnum,bdglin.cstcde,bdglin.recnum,bdglin.ttlbdg";
                // A non-empty RptWhr is appended after Where as written, so it must be a valid
                // condition over bdglin, budget, actrec or cstcde. With an empty RptWhr, only
                // bdglin joined to cstcde is read, with no filter.
                if (RptWhr.Length > 0)
                {
                    QryAry = "Select " + QryFld + " From bdglin,budget,actrec,cstcde,bdglin inner join budget on bdglin.recnum = budget.recnum,budget inner join actrec on budget.recnum = actrec.recnum,bdglin inner join cstcde on bdglin.cstcde = cstcde.recnum Where " + RptWhr;
                }
                else
                {
                    QryAry = "Select " + QryFld + " From bdglin,cstcde,bdglin inner join cstcde on bdglin.cstcde = cstcde.recnum";
                }
                // The order by is appended in both cases so that rows group by division, then cost
                // code, then job.
                QryAry += " order by cstcde.divnum,bdglin.cstcde,bdglin.recnum";
                string Typ = string.Empty;
                // BdgFil is a value parameter, so this new array is seen only inside the method.
                BdgFil = new string[5];
                NumBdg = CBFunctions.Dbs_Qry_Fil("T", NumFld, DataFunctions.GetDataPath(), ref Typ, ref QryAry, ref QryFld, ref QryFilBdg);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Bgr_Fil. " + e.Message);
            }
        }

        /// <summary>
        /// Sums posted job costs (status 1) by cost code for up to four jobs, each into its own
        /// array, with slot 0 as that job's total. Job1 is always read. Job2 to Job4 are read only
        /// when they are positive and differ from every job already read.
        /// </summary>
        public static void Red_Jst_Jbs(decimal[] CstCde, decimal Job1, decimal[] CstTtl1, decimal Job2, decimal[] CstTtl2, decimal Job3, decimal[] CstTtl3, decimal Job4, decimal[] CstTtl4)
        {
            decimal Wrk_Job = 0;
            int Job2_Done = 0;
            int Job3_Done = 0;
            int Job4_Done = 0;
            string QryFld = string.Empty;
            string QryAry = string.Empty;
            int NumFld = 0;
            int UpBound = 0;
            int Ndx = 0;
            int NumCde = 0;
            decimal Tmp = 0;
            int Fnd = 0;

            try
            {
                // Each pass of the loop reads one job. A pass first marks as done any later job
                // equal to the current one, so a repeated job number is not queried twice.
                Wrk_Job = Job1;
                while (true)
                {
                    if (Wrk_Job == Job2)
                    {
                        Job2_Done = -1;
                    }
                    if (Wrk_Job == Job3)
                    {
                        Job3_Done = -1;
                    }
                    if (Wrk_Job == Job4)
                    {
                        Job4_Done = -1;
                    }

                    QryFld = "jobcst.cstcde,jobcst.cstamt";
                    QryAry = "Select " + QryFld + " From jobcst Where jobnum = " + Wrk_Job.ToString() + " And status = 1";
                    int[] Siz = new int[11];
                    string[] Res = new string[3];
                    string[] Typ = new string[11];
                    Ndx = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QryAry, Res, ref QryFld, ref NumFld, ref Siz, ref Typ, ref UpBound);
                    NumCde = CstCde.GetUpperBound(0);
                    while (Ndx != 0)
                    {
                        Tmp = MBString.Str_Num_Val(Res[1]);
                        Fnd = MBNumber.Sch_Num_Cur(1, CstCde, Tmp, NumCde);
                        if (Fnd > 0)
                        {
                            // Rows go to the first array whose job matches. For example, with Job1
                            // = Job2 = 100, Job3 = 200 and Job4 = 0, job 100's costs go only to
                            // CstTtl1, job 200's costs go to CstTtl3, and CstTtl2 stays as given.
                            if (Wrk_Job == Job1)
                            {
                                CstTtl1[Fnd] = CstTtl1[Fnd] + MBString.Str_Num_Val(Res[2]);
                                CstTtl1[0] = CstTtl1[0] + MBString.Str_Num_Val(Res[2]);
                            }
                            else if (Wrk_Job == Job2)
                            {
                                CstTtl2[Fnd] = CstTtl2[Fnd] + MBString.Str_Num_Val(Res[2]);
                                CstTtl2[0] = CstTtl2[0] + MBString.Str_Num_Val(Res[2]);
                            }
                            else if (Wrk_Job == Job3)
                            {
                                CstTtl3[Fnd] = CstTtl3[Fnd] + MBString.Str_Num_Val(Res[2]);
                                CstTtl3[0] = CstTtl3[0] + MBString.Str_Num_Val(Res[2]);
                            }
                            else if (Wrk_Job == Job4)
                            {
                                CstTtl4[Fnd] = CstTtl4[Fnd] + MBString.Str_Num_Val(Res[2]);
                                CstTtl4[0] = CstTtl4[0] + MBString.Str_Num_Val(Res[2]);
                            }
                        }
                        Ndx = CBFunctions.Dbs_Nxt_Qry(0, Res, QryFld, NumFld, Siz, Typ);
                    }
                    Ndx = CBFunctions.Dbs_Cls_Qry(ref NumFld, Typ);

                    // The next job is the first one not yet done that is positive. Every pass
                    // marks its own job done, so the loop reads at most four jobs and then stops.
                    if (Job2_Done == 0 && Job2 > 0)
                    {
                        Wrk_Job = Job2;
                    }
                    else if (Job3_Done == 0 && Job3 > 0)
                    {
                        Wrk_Job = Job3;
                    }
                    else if (Job4_Done == 0 && Job4 > 0)
                    {
                        Wrk_Job = Job4;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Jst_Jbs. " + e.Message);
            }
        }

        /// <summary>
        /// Adds change order line amounts (bdgprc) for the job into ChgTtl by cost code, and into
        /// slot 0. Orders with status 5 or above are left out. Lines that have a vndctc value are
        /// also added to CmtCon, unless POonly is nonzero.
        /// </summary>
        public static void Red_Chg(decimal Job, int OpnChg, decimal[] CstCde, decimal[] ChgTtl, decimal[] CmtCon, int POonly, int ByPhs, decimal Phs)
        {
            try
            {
                string QryFld = string.Empty;
                string QryAry = string.Empty;
                int NumFld = 0;
                int UpBound = 0;
                int NumCde = 0;
                decimal Tmp = 0;
                int Fnd = 0;

                QryFld = "prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,sbcgln.vndnum,sbcgln.linref";
                // Only orders with status below 5 are read. Status 2 is filtered further in the
                // loop, depending on OpnChg.
                QryAry = "Select " + QryFld + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status < 5";
                if (ByPhs != 0)
                {
                    QryAry = QryAry + " And prmchg.phsnum = " + Phs.ToString();
                }
                int[] Siz = new int[11];
                // Res[1]..Res[6] hold status, bdgprc, cstcde, vndctc, vndnum and linref, in QryFld
                // order.
                string[] Res = new string[7];
                string[] Typ = new string[11];
                int Ndx = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QryAry, Res, ref QryFld, ref NumFld, ref Siz, ref Typ, ref UpBound);
                NumCde = CstCde.GetUpperBound(0);
                while (Ndx != 0)
                {
                    // An OpnChg of -1 keeps status 2 orders. Any other value drops them, while all
                    // other statuses below 5 are still counted.
                    if (OpnChg == -1 || MBString.Str_Num_Val(Res[1]) != 2)
                    {
                        Tmp = MBString.Str_Num_Val(Res[3]);
                        // A line with cost code 0 or less is skipped before the search.
                        if (Tmp > 0)
                        {
                            Fnd = MBNumber.Sch_Num_Cur(1, CstCde, Tmp, NumCde);
                            if (Fnd > 0)
                            {
                                ChgTtl[Fnd] = ChgTtl[Fnd] + MBString.Str_Num_Val(Res[2]);
                                ChgTtl[0] = ChgTtl[0] + MBString.Str_Num_Val(Res[2]);
                                // A blank vndctc adds only to the change total. With POonly
                                // nonzero, no line adds to CmtCon.
                                if (Res[4].Trim().Length > 0 && POonly == 0)
                                {
                                    CmtCon[Fnd] = CmtCon[Fnd] + MBString.Str_Num_Val(Res[2]);
                                    CmtCon[0] = CmtCon[0] + MBString.Str_Num_Val(Res[2]);
                                    // In the Canadian setup, a line with a linref has its GST and
                                    // PST flags looked up in sbcnln by linref. The flags come back
                                    // as tab-separated values, and each counts as set when it
                                    // equals Y in either case.
                                    if (GlobalValues.IsCanadaVersion && Res[6].Length > 0)
                                    {
                                        string CdnTax = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "sbcnln", "gstsbj,pstsbj", Res[6], "linref");
                                        bool GSTTax = MBString.Str_Nxt_Stx(ref CdnTax, "\t").ToUpper() == "Y";
                                        bool PSTTax = MBString.Str_Nxt_Stx(ref CdnTax, "\t").ToUpper() == "Y";
                                        // Only when PST applies is the GetPST result on the vendor
                                        // number and amount added to the commitment. That amount
                                        // is not added to ChgTtl.
                                        if (PSTTax)
                                        {
                                            decimal tmpPSTTax = GetPST(MBString.Str_Num_Val(Res[5]), MBString.Str_Num_Val(Res[2]), GSTTax, PSTTax);
                                            CmtCon[Fnd] = CmtCon[Fnd] + tmpPSTTax;
                                            CmtCon[0] = CmtCon[0] + tmpPSTTax;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Ndx = CBFunctions.Dbs_Nxt_Qry(0, Res, QryFld, NumFld, Siz, Typ);
                }
                Ndx = CBFunctions.Dbs_Cls_Qry(ref NumFld, Typ);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Chg. " + e.Message);
            }
        }

        /// <summary>
        /// Reads with the given ByPhs flag and phase 0.
        /// </summary>
        public static void Red_Chg(decimal Job, int OpnChg, decimal[] CstCde, decimal[] ChgTtl, decimal[] CmtCon, int POonly, int ByPhs)
        {
            decimal Phs = 0;
            Red_Chg(Job, OpnChg, CstCde, ChgTtl, CmtCon, POonly, ByPhs, Phs);
        }

        /// <summary>
        /// Reads all phases: ByPhs and Phs are both 0.
        /// </summary>
        public static void Red_Chg(decimal Job, int OpnChg, decimal[] CstCde, decimal[] ChgTtl, decimal[] CmtCon, int POonly)
        {
            int ByPhs = 0;
            decimal Phs = 0;
            Red_Chg(Job, OpnChg, CstCde, ChgTtl, CmtCon, POonly, ByPhs, Phs);
        }

        /// <summary>
        /// Builds a change order line query sorted by division, cost code and job, and passes it to
        /// Dbs_Qry_Fil. Like Red_Chg, it leaves out status 5 and above, and it also leaves out
        /// lines with cost code 0.
        /// </summary>
        public static void Red_Chg_Fil(string RptWhr, string[] ChgFil, ref int NumChg, ref string QryFilChg)
        {
            try
            {
                int NumFld = 0;
                string QryAry = string.Empty;
                string QryFld = string.Empty;

                QryFld = "cstcde.divnum,sbcgln.cstcde,prmchg.jobnum,sbcgln.bdgprc,sbcgln.vndctc,prmchg.status,sbcgln.vndnum,sbcgln.linref";
                if (RptWhr.Length > 0)
                {
                    // RptWhr is inserted after Where as written and combined by And with the fixed
                    // status and cost code filters. It may refer to sbcgln, prmchg, actrec or
                    // cstcde.
                    QryAry = "Select " + QryFld + " From sbcgln,prmchg,actrec,cstcde,sbcgln inner join prmchg On prmchg.recnum = sbcgln.recnum,prmchg inner join actrec on prmchg.jobnum = actrec.recnum,sbcgln inner join cstcde on sbcgln.cstcde = cstcde.recnum Where " + RptWhr + " And prmchg.status < 5 And sbcgln.cstcde > 0";
                }
                else
                {
                    QryAry = "Select " + QryFld + " From sbcgln,prmchg,cstcde,sbcgln inner join prmchg On prmchg.recnum = sbcgln.recnum,sbcgln inner join cstcde on sbcgln.cstcde = cstcde.recnum Where prmchg.status < 5 And sbcgln.cstcde > 0";
                }
                QryAry = QryAry + " order by cstcde.divnum,sbcgln.cstcde,prmchg.jobnum";
                string Typ = string.Empty;
                // ChgFil is a value parameter, so this new array is seen only inside the method.
                ChgFil = new string[9];
                NumChg = CBFunctions.Dbs_Qry_Fil("T", NumFld, DataFunctions.GetDataPath(), ref Typ, ref QryAry, ref QryFld, ref QryFilChg);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Chg_Fil. " + e.Message);
            }
        }

        /// <summary>
        /// Like Red_Chg, but it reads only status 1 orders and has no phase filter. Each amount
        /// goes into ChgTtlUp when the order's upgrde field is 1, and into ChgTtlNoUp otherwise.
        /// </summary>
        public static void Red_Chg_Upg(decimal Job, decimal[] CstCde, decimal[] ChgTtlNoUp, decimal[] CmtCon, decimal[] ChgTtlUp, int POonly)
        {
            try
            {
                string QryFld = string.Empty;
                string QryAry = string.Empty;
                int Ndx = 0;
                int NumFld = 0;
                int NumCde = 0;
                int UpBound = 0;
                decimal Tmp = 0;
                int Fnd = 0;
                int Upg = 0;

                QryFld = "sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.upgrde,sbcgln.vndnum,sbcgln.linref";
                QryAry = "Select " + QryFld + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + Job.ToString() + " And prmchg.status = 1";
                int[] Siz = new int[11];
                // Res[1]..Res[6] hold bdgprc, cstcde, vndctc, upgrde, vndnum and linref. The
                // indexes differ from Red_Chg because status is not selected.
                string[] Res = new string[7];
                string[] Typ = new string[11];
                Ndx = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QryAry, Res, ref QryFld, ref NumFld, ref Siz, ref Typ, ref UpBound);
                NumCde = CstCde.GetUpperBound(0);
                while (Ndx != 0)
                {
                    Tmp = MBString.Str_Num_Val(Res[2]);
                    if (Tmp > 0)
                    {
                        Fnd = MBNumber.Sch_Num_Cur(1, CstCde, Tmp, NumCde);
                        if (Fnd > 0)
                        {
                            // The parsed value is cast to int, so only a value that becomes
                            // exactly 1 counts as an upgrade. Every other value, including blank,
                            // goes to ChgTtlNoUp.
                            Upg = (int)MBString.Str_Num_Val(Res[4]);
                            if (Upg == 1)
                            {
                                ChgTtlUp[Fnd] = ChgTtlUp[Fnd] + MBString.Str_Num_Val(Res[1]);
                                ChgTtlUp[0] = ChgTtlUp[0] + MBString.Str_Num_Val(Res[1]);
                            }
                            else
                            {
                                ChgTtlNoUp[Fnd] = ChgTtlNoUp[Fnd] + MBString.Str_Num_Val(Res[1]);
                                ChgTtlNoUp[0] = ChgTtlNoUp[0] + MBString.Str_Num_Val(Res[1]);
                            }
                            // Commitments are added the same way for upgrade and non-upgrade
                            // lines: only when vndctc is not blank and POonly is 0.
                            if (Res[3].Trim().Length > 0 && POonly == 0)
                            {
                                CmtCon[Fnd] = CmtCon[Fnd] + MBString.Str_Num_Val(Res[1]);
                                CmtCon[0] = CmtCon[0] + MBString.Str_Num_Val(Res[1]);
                                // The Canadian PST step matches the one in Red_Chg, using bdgprc
                                // from Res[1] and the vendor number from Res[5].
                                if (GlobalValues.IsCanadaVersion && Res[6].Length > 0)
                                {
                                    string CdnTax = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "sbcnln", "gstsbj,pstsbj", Res[6], "linref");
                                    bool GSTTax = MBString.Str_Nxt_Stx(ref CdnTax, "\t").ToUpper() == "Y";
                                    bool PSTTax = MBString.Str_Nxt_Stx(ref CdnTax, "\t").ToUpper() == "Y";
                                    if (PSTTax)
                                    {
                                        decimal tmpPSTTax = GetPST(MBString.Str_Num_Val(Res[5]), MBString.Str_Num_Val(Res[1]), GSTTax, PSTTax);
                                        CmtCon[Fnd] = CmtCon[Fnd] + tmpPSTTax;
                                        CmtCon[0] = CmtCon[0] + tmpPSTTax;
                                    }
                                }
                            }
                        }
                    }
                    Ndx = CBFunctions.Dbs_Nxt_Qry(0, Res, QryFld, NumFld, Siz, Typ);
                }
                Ndx = CBFunctions.Dbs_Cls_Qry(ref NumFld, Typ);
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Chg_Upg. " + e.Message);
            }
        }
    }
}
#pragma warning restore 612, 618
