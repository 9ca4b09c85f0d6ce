/*
 * Prints the budget-versus-cost lines for one phase of a job, prints a job's grand totals and
 * over-budget lines, and reads the latest AIA application row for a filter. PhaseZero reads job
 * cost, budget line and change-order records for one job and phase, all sorted by cost code, and
 * merges them one cost code at a time. Each printed cell's GUID, fetched with GetLastReportGUIDs,
 * is appended to running formula strings passed by ref, alongside decimal running totals. NextJob
 * turns those strings into grand-total and over-budget formulas, then clears them and the totals.
 * Callers therefore keep the ref accumulators across calls and run NextJob after a job's phases.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using ZalriRix.ReportDrillDown;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.ReportUpdateExposer;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Prints one phase: a phase header once, then, for each cost code met in any of the three
        /// record sets, a budget line, the cost records, an actual line and, when actual exceeds
        /// budget, an over-budget line. PbgTtl and PbgHrs are reset here, while GbgTtl, GbgHrs and
        /// the grand formulas only grow. The method ends by advancing phaseRowCount into phaseRows
        /// and printing the phase total. If printing is stopped, it returns early and does neither.
        /// </summary>
        private static void PhaseZero(Connection connection,
            ref decimal LstPhs, ref decimal PhsHrs, ref decimal PhsTtl, ref string[] St, ref string[] RptLns,
            ref string DtlTxt, ref int TxtHgt, ref decimal PbgTtl, ref decimal PbgHrs, ref decimal GbgTtl,
            ref decimal GrdTtl, ref decimal GbgHrs, ref decimal GrdHrs, int HdrHgt, decimal Job, string ExistRepSel,
            string RptWhr, ref string TblNme, ref List<string> jobRows, decimal Phs,
            ref string[] FldDta, ref string[] PhsDta, int Ftp, int Ltp, ref string Cnm, ref string Cnn,
            string[] PayTyp, ref string Dsc, List<string> phaseRows, ref int phaseRowCount,
            ref string GrdHrsFormula, ref string GrdTtlFormula, ref string GbgHrsFormula, ref string GbgTtlFormula,
            ref string PhsHrsFormula, ref string PbgHrsFormula, ref string PbgTtlFormula,
            Dictionary<int, int> systemPayTypes)
        {
            // Phase budget totals start from zero on each call; the job-level budget totals are
            // left to accumulate.
            PbgTtl = 0;
            PbgHrs = 0;

            string SqlCmd = string.Empty;
            // JstRds, JbgRds and PrmRds are stream flags: -1 means the matching record set has a
            // current row, 0 means it is empty or used up.
            int JstRds = 0;
            int JbgRds = 0;
            int PrmRds = 0;

            decimal Csc;
            Csc = default(decimal);
            string JbgDta = string.Empty;

            

            decimal BdgHrs;
            BdgHrs = default(decimal);
            decimal BgtAmt;
            BgtAmt = default(decimal);
            decimal BgtHrs;
            BgtHrs = default(decimal);

            string JobCostFields = "jobcst.recnum,jobcst.phsnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.cstcde,"
                                   + "jobcst.vndnum,jobcst.eqpnum,jobcst.csttyp,jobcst.cstamt,jobcst.paytyp,jobcst.csthrs,"
                                   + "jobcst.empnum,jobcst.ntetxt,jobcst.jobnum";

            // Job and phase are concatenated straight into the SQL text, and the cost records come
            // back ordered by cost code, which the merge below depends on.
            SqlCmd = "Select " + JobCostFields + " From JobCst Where status = 1 And jobnum = " + Job + " And phsnum = "
                     + Phs;
            // Slots 2, 4 and 7 of DataField1 and DataField2 are pointed at this query's columns
            // before Rpt_Whr_Rpt builds the extra where clause into RptWhr.
            ReportObjects.DataField1[4] = "jobcst.phsnum";
            ReportObjects.DataField2[4] = "jobcst.phsnum";
            ReportObjects.DataField1[2] = "jobcst.cstcde";
            ReportObjects.DataField2[2] = "jobcst.cstcde";
            ReportObjects.DataField1[7] = "jobcst.csttyp";
            ReportObjects.DataField2[7] = "jobcst.csttyp";
            ReportUtilities.Rpt_Whr_Rpt(connection, "jobcst.cstcde,jobcst.trndte,jobcst.phsnum,jobcst.srcnum,jobcst.csttyp,jobcst.vndnum,jobcst.empnum,jobcst.eqpnum", ref RptWhr);

            // RepSel is set back to the caller's ExistRepSel after each where-clause build.
            GlobalValues.RepSel = ExistRepSel;

            if (RptWhr != string.Empty)
            {
                SqlCmd = SqlCmd + " And " + RptWhr;
            }

            var JobCostString = new string[16];
            SqlCmd = SqlCmd + " Order By jobcst.cstcde, jobcst.recnum";

            RowData results = MiddleMan_Extensions.ReadData(connection, SqlCmd);

            List<string> JbcDta = results.GetFieldData();

            int Counter = JbcDta.Count;
            if (Counter > 0)
            {
                // Array indexes here follow the field list counted from 1, so JobCostString[6] is
                // jobcst.cstcde. The sizes 16, 13 and 4 leave room for this.
                JobCostString = MBString.ConvertToStringArray(JbcDta[0]);
                JstRds = -1;
            }

            string BudgetFields = "bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,"
                                  + "bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.cstcde";

            // Only budget lines with a cost code above zero are read. Slot 7 is not remapped for
            // this query and keeps its jobcst value.
            JbgDta = "Select " + BudgetFields + " From bdglin Where recnum = " + Job + " And phsnum = " + Phs + " And CstCde > 0";
            ReportObjects.DataField1[4] = "bdglin.phsnum";
            ReportObjects.DataField2[4] = "bdglin.phsnum";
            ReportObjects.DataField1[2] = "bdglin.cstcde";
            ReportObjects.DataField2[2] = "bdglin.cstcde";
            ReportUtilities.Rpt_Whr_Rpt(connection, "bdglin.phsnum,bdglin.cstcde", ref RptWhr);

            GlobalValues.RepSel = ExistRepSel;

            if (RptWhr != string.Empty)
            {
                JbgDta = JbgDta + " And " + RptWhr;
            }

            var BudgetString = new string[13];
            JbgDta = JbgDta + " Order By bdglin.cstcde";

            results = MiddleMan_Extensions.ReadData(connection, JbgDta);

            List<string> JbgRcs = results.GetFieldData();

            Counter = JbgRcs.Count;
            if (Counter > 0)
            {
                BudgetString = MBString.ConvertToStringArray(JbgRcs[0]);
                JbgRds = -1;
            }

            string PrmChgFlds = "sbcgln.cstcde,sbcgln.chghrs,sbcgln.bdgprc";
            // Change-order lines come from sbcgln rows joined to open (status 1) prmchg headers
            // for this job and phase. The indexes used are [1] cstcde, [2] chghrs and [3] bdgprc.
            string PrmChgSql = "Select " + PrmChgFlds
                               + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + Job
                               + " And prmchg.phsnum = " + Phs + " And prmchg.status = 1";
            ReportObjects.DataField1[4] = "prmchg.phsnum";
            ReportObjects.DataField2[4] = "prmchg.phsnum";
            ReportObjects.DataField1[2] = "sbcgln.cstcde";
            ReportObjects.DataField2[2] = "sbcgln.cstcde";
            ReportObjects.DataField1[7] = "sbcgln.csttyp";
            ReportObjects.DataField2[7] = "sbcgln.csttyp";
            ReportUtilities.Rpt_Whr_Rpt(connection, "prmchg.phsnum,sbcgln.cstcde,sbcgln.csttyp", ref RptWhr);

            GlobalValues.RepSel = ExistRepSel;

            if (RptWhr != string.Empty)
            {
                PrmChgSql = PrmChgSql + " And " + RptWhr;
            }

            var PrmChgDta = new string[4];
            PrmChgSql = PrmChgSql + " Order By sbcgln.cstcde";

            results = MiddleMan_Extensions.ReadData(connection, PrmChgSql);

            List<string> prmChgRcs = results.GetFieldData();

            Counter = prmChgRcs.Count;
            if (Counter > 0)
            {
                PrmChgDta = MBString.ConvertToStringArray(prmChgRcs[0]);
                PrmRds = -1;
            }

            // JbRow, JcRow and PcRow are the current positions in the budget, cost and
            // change-order lists.
            int JbRow = 0;
            int JcRow = 0;
            int PcRow = 0;
            if ((JbgRds | JstRds | PrmRds) != 0)
            {

                GlobalValues.RepSel = "Job# " + Job + " - " + FldDta[2];
                // Each pass of this loop handles one cost code and ends when all three streams are
                // used up.
                while ((JbgRds | JstRds | PrmRds) != 0)
                {
                    // Pumps the UI message queue so a stop request can register. A red stop light
                    // abandons the phase without its total line.
                    System.Windows.Forms.Application.DoEvents();
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    {

                        return;
                    }

                    // BgtAmt holds the smallest current cost code among the active streams, with 0
                    // meaning none chosen yet. For example, a budget code of 100, a cost code of
                    // 50 and a change code of 75 give 50.
                    BgtAmt = default(decimal);
                    if (JbgRds != 0)
                    {
                        BgtAmt = MBString.Str_Num_Val(BudgetString[12]);
                    }

                    if (JstRds != 0)
                    {
                        if (BgtAmt == 0 || BgtAmt > MBString.Str_Num_Val(JobCostString[6]))
                        {
                            BgtAmt = MBString.Str_Num_Val(JobCostString[6]);
                        }
                    }

                    if (PrmRds != 0)
                    {
                        if (BgtAmt == 0 || BgtAmt > MBString.Str_Num_Val(PrmChgDta[1]))
                        {
                            BgtAmt = MBString.Str_Num_Val(PrmChgDta[1]);
                        }
                    }

                    // BgtHrs collects budget amounts and BdgHrs collects budget hours for the
                    // chosen code, despite the names.
                    BgtHrs = default(decimal);
                    BdgHrs = default(decimal);
                    if (JbgRds != 0)
                    {
                        // Consumes every budget line with the chosen code. Setting Csc to -1 when
                        // the list runs out ends the inner loop.
                        Csc = MBString.Str_Num_Val(BudgetString[12]);
                        while (Csc == BgtAmt)
                        {
                            // With Ftp above zero, only the amount columns Ftp+1 through Ltp+1 are
                            // summed. For example, Ftp 2 and Ltp 3 add fields 3 and 4 (labbdg,
                            // eqpbdg). Otherwise the line's ttlbdg (field 11) is used. Hours
                            // always come from field 1.
                            if (Ftp > 0)
                            {
                                BdgHrs = BdgHrs + MBString.Str_Num_Val(BudgetString[1]);
                                PbgHrs = PbgHrs + MBString.Str_Num_Val(BudgetString[1]);
                                GbgHrs = GbgHrs + MBString.Str_Num_Val(BudgetString[1]);
                                for (int cnt = (Ftp); cnt <= Ltp; cnt++)
                                {
                                    BgtHrs = BgtHrs + MBString.Str_Num_Val(BudgetString[cnt + 1]);
                                    PbgTtl = PbgTtl + MBString.Str_Num_Val(BudgetString[cnt + 1]);
                                    GbgTtl = GbgTtl + MBString.Str_Num_Val(BudgetString[cnt + 1]);
                                }
                            }
                            else
                            {
                                BgtHrs = BgtHrs + MBString.Str_Num_Val(BudgetString[11]);
                                BdgHrs = BdgHrs + MBString.Str_Num_Val(BudgetString[1]);
                                PbgTtl = PbgTtl + MBString.Str_Num_Val(BudgetString[11]);
                                PbgHrs = PbgHrs + MBString.Str_Num_Val(BudgetString[1]);
                                GbgTtl = GbgTtl + MBString.Str_Num_Val(BudgetString[11]);
                                GbgHrs = GbgHrs + MBString.Str_Num_Val(BudgetString[1]);
                            }

                            JbRow++;
                            if (JbRow == JbgRcs.Count)
                            {
                                JbgRds = 0;
                                Csc = -1;
                            }
                            else
                            {
                                BudgetString = MBString.ConvertToStringArray(JbgRcs[JbRow]);
                                JbgRds = -1;
                                Csc = MBString.Str_Num_Val(BudgetString[12]);
                            }
                        }
                    }

                    // Change-order lines with the chosen code add their bdgprc to the budget
                    // amount and their chghrs to the budget hours.
                    if (PrmRds != 0)
                    {
                        Csc = MBString.Str_Num_Val(PrmChgDta[1]);
                        while (Csc == BgtAmt)
                        {
                            BgtHrs = BgtHrs + MBString.Str_Num_Val(PrmChgDta[3]);
                            BdgHrs = BdgHrs + MBString.Str_Num_Val(PrmChgDta[2]);
                            PbgTtl = PbgTtl + MBString.Str_Num_Val(PrmChgDta[3]);
                            PbgHrs = PbgHrs + MBString.Str_Num_Val(PrmChgDta[2]);
                            GbgTtl = GbgTtl + MBString.Str_Num_Val(PrmChgDta[3]);
                            GbgHrs = GbgHrs + MBString.Str_Num_Val(PrmChgDta[2]);
                            PcRow++;
                            if (PcRow == prmChgRcs.Count)
                            {
                                PrmRds = 0;
                                Csc = -1;
                            }
                            else
                            {
                                PrmChgDta = MBString.ConvertToStringArray(prmChgRcs[PcRow]);
                                PrmRds = -1;
                                Csc = MBString.Str_Num_Val(PrmChgDta[1]);
                            }
                        }
                    }

                    // Csc becomes the current cost record's code, or 0 when no cost records
                    // remain. This decides whether cost records exist for the chosen code.
                    if (JstRds != 0)
                    {
                        Csc = MBString.Str_Num_Val(JobCostString[6]);
                    }
                    else
                    {
                        Csc = 0;
                    }

                    bool Prt;
                    Prt = false;
                    // A code prints if it has cost records or a nonzero budget. One of the budget
                    // or change-order streams always advanced above when it supplied the code, so
                    // each pass makes progress.
                    if ((Csc == BgtAmt) || (Math.Abs(BdgHrs) > 0) || (Math.Abs(BgtHrs) > 0))
                    {
                        // The phase header prints only once per phase, because LstPhs remembers
                        // the last phase printed.
                        if (Phs != LstPhs)
                        {
                            if (Phs == 0)
                            {
                                St[1] = "0 - None";
                            }
                            else
                            {
                                St[1] = Phs + " - " + PhsDta[2];
                            }

                            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*phnonm", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.DataField);
                            LstPhs = Phs;
                            Prt = true;
                        }

                        // St is replaced with a fresh array for the budget line: code, code name
                        // looked up in cstcde, budget hours and budget amount.
                        St = new string[11];
                        St[1] = BgtAmt.ToString();
                        St[2] = MiddleMan.GetField(connection, "cstcde", "cdenme", BgtAmt.ToString(), "recnum");
                        St[3] = MBString.Str_Fmt_Num(BdgHrs);
                        St[4] = BgtHrs.ToString();
                        Prt = true;
                        ReportUtilities.Rpt_Usg_Str(connection, "cstcde.recnum,cstcde.cdenme,jobcst*bdghrs,jobcst*bdgamt",
                            RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr,
                            "jobcst*bdghrs,jobcst*bdgamt", PageObject.eRowType.RunningSummaryTotal);

                        // The two GUIDs just returned are those of the budget hours and amount
                        // cells. Each is appended to the grand and phase budget formulas as "+"
                        // plus the ID wrapped in CHR167 markers.
                        string LastGuids = ReportUtilities.GetLastReportGUIDs(2);

                        string HrsGuid = string.Empty;
                        string AmtGuid = string.Empty;
                        if (LastGuids.Length > 0)
                        {
                            HrsGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");
                            AmtGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");

                            GbgHrsFormula += "+" + GlobalValues.CHR167 + HrsGuid + GlobalValues.CHR167;
                            GbgTtlFormula += "+" + GlobalValues.CHR167 + AmtGuid + GlobalValues.CHR167;
                            PbgHrsFormula += "+" + GlobalValues.CHR167 + HrsGuid + GlobalValues.CHR167;
                            PbgTtlFormula += "+" + GlobalValues.CHR167 + AmtGuid + GlobalValues.CHR167;
                        }

                        decimal HrsTmp;
                        HrsTmp = default(decimal);
                        decimal GrdTmp;
                        GrdTmp = default(decimal);
                        // HrsTmp and GrdTmp gather this code's actual figures from
                        // Job_Cost_Journal_Prt_Rcd, which also adds to the phase and grand totals.
                        if (JstRds != 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[17], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                            Csc = MBString.Str_Num_Val(JobCostString[6]);
                            // This loop relies on Job_Cost_Journal_Prt_Rcd advancing JcRow and
                            // refreshing JobCostString and Csc. Csc must stop equalling BgtAmt, or
                            // the loop never ends. JstRds then tracks whether rows remain.
                            while (Csc == BgtAmt)
                            {
                                Job_Cost_Journal_Fnd_Dsc(ref St, ref JobCostString, ref Dsc);
                                Job_Cost_Journal_Fnd_Vnd(connection, ref Cnm, ref Cnn, ref JobCostString, ref PayTyp, ref Dsc,
                                    systemPayTypes);
                                Job_Cost_Journal_Prt_Rcd(connection, ref St, Dsc, Cnn, Cnm, ref JobCostString, ref HrsTmp, ref PhsTtl, ref GrdTtl, ref GrdTmp, ref PhsHrs, ref GrdHrs, ref RptLns, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr,
                                    GlobalValues.RptCk2, JbcDta, ref Csc, ref JcRow, systemPayTypes);
                                if (JcRow < JbcDta.Count)
                                {
                                    JstRds = -1;
                                }
                                else
                                {
                                    JstRds = 0;
                                }
                            }
                        }

                        string GrdHrsGuid = string.Empty;
                        string GrdAmtGuid = string.Empty;

                        // The actual line prints when either actual figure is nonzero. Its cell
                        // GUIDs extend the grand hours, grand total and phase hours formulas.
                        if ((HrsTmp != 0) || (GrdTmp != 0) || (HrsTmp > BgtHrs) || (GrdTmp > BdgHrs))
                        {
                            Prt = true;
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                            St[1] = MBString.Str_Fmt_Num(GrdTmp);
                            St[2] = MBString.Str_Fmt_Num(HrsTmp);
                            string NumGrdTmp = string.Empty;
                            // An empty formatted value is replaced with "0" so the function text
                            // always carries a number.
                            if (St[1].Length == 0)
                            {
                                NumGrdTmp = "0";
                            }
                            else
                            {
                                NumGrdTmp = St[1];
                            }

                            // CHR164 separates a column name from its value or expression in these
                            // function strings.
                            string Functn = "jobcst*ttlhrs" + GlobalValues.CHR164 + NumGrdTmp;
                            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ttlhrs,jobcst.cstamt", RptLns[6], St,
                                ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", Functn, PageObject.eRowType.CostCalculation);

                            LastGuids = ReportUtilities.GetLastReportGUIDs(2);

                            if (LastGuids.Length > 0)
                            {
                                GrdHrsGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");
                                GrdAmtGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");

                                GrdHrsFormula += "+" + GlobalValues.CHR167 + GrdHrsGuid + GlobalValues.CHR167;
                                GrdTtlFormula += "+" + GlobalValues.CHR167 + GrdAmtGuid + GlobalValues.CHR167;
                                PhsHrsFormula += "+" + GlobalValues.CHR167 + GrdHrsGuid + GlobalValues.CHR167;

                            }
                        }

                        // The over-budget line shows only positive differences. For example,
                        // GrdTmp 12 against BdgHrs 10 puts 2 in St[1], and St[2] stays empty
                        // unless HrsTmp also exceeds BgtHrs.
                        if ((HrsTmp > BgtHrs) || (GrdTmp > BdgHrs))
                        {

                            Prt = true;
                            St = new string[11];
                            if (GrdTmp > BdgHrs)
                            {
                                St[1] = (MBString.Str_Fmt_Num(GrdTmp - BdgHrs));
                            }
                            if (HrsTmp > BgtHrs)
                            {
                                St[2] = (MBString.Str_Fmt_Num(HrsTmp - BgtHrs));
                            }

                            // Each column gets an IF(actual > budget, actual - budget, 0)
                            // expression over the GUIDs captured above, and CHR177 joins the two
                            // column specs.
                            string FnGbl = "jobcst*ttlhrs"
                                           + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + GrdHrsGuid + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + HrsGuid
                                           + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + GrdHrsGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + HrsGuid
                                           + GlobalValues.CHR167 + ", 0)";
                            FnGbl = FnGbl + GlobalValues.CHR177
                                    + "jobcst.cstamt" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + GrdAmtGuid + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + AmtGuid
                                    + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + GrdAmtGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + AmtGuid + GlobalValues.CHR167 + ", 0)";
                            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ttlhrs,jobcst.cstamt", RptLns[7], St, ref DtlTxt,
                                ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", FnGbl);
                        }
                    }

                    // A separator line follows any code that printed something.
                    if (Prt)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[16], St, ref DtlTxt, ref TxtHgt,
                            ref GlobalValues.RptHdr);
                    }
                }
            }

            // Moves to the next phase row and loads it into PhsDta when one exists, before
            // printing the phase total for LstPhs.
            phaseRowCount++;
            if (phaseRowCount < phaseRows.Count)
            {
                PhsDta = MBString.ConvertToStringArray(phaseRows[phaseRowCount]);
            }

            Job_Cost_Journal_PrnPhsTtl(connection, LstPhs, ref PhsTtl, ref PhsHrs, ref St, ref RptLns, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PbgTtl, PbgHrs, ref PhsHrsFormula, ref PbgHrsFormula, ref PbgTtlFormula);
        }

        /// <summary>
        /// Closes out a job. It may print a pending phase total, prints grand budget and actual
        /// amounts and hours with formulas built from the accumulated GUID strings, and adds
        /// over-budget lines when actual is higher. It then resets the job accumulators and starts
        /// a new report section from the header.
        /// </summary>
        private static void NextJob(Connection connection, ref decimal LstPhs, ref decimal PhsHrs, ref decimal PhsTtl, ref string[] St,
            ref string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref decimal PbgTtl, ref decimal PbgHrs, ref decimal GbgTtl,
            ref decimal GrdTtl, ref decimal GbgHrs, ref decimal GrdHrs, int HdrHgt, List<string> jobRows, ref string[] FldDta, ref int jobRowCount,
            ref string GrdHrsFormula, ref string GrdTtlFormula, ref string GbgHrsFormula, ref string GbgTtlFormula,
            ref string PhsHrsFormula, ref string PbgHrsFormula, ref string PbgTtlFormula)
        {

            // The next job row is loaded into FldDta before the current job's totals print, and
            // PhaseZero reads FldDta[2] for its selection text.
            jobRowCount++;
            if (jobRowCount < jobRows.Count)
            {
                FldDta = MBString.ConvertToStringArray(jobRows[jobRowCount]);
            }

            // With RptCk1 set to 1 and a nonzero phase total, the phase total prints here. The
            // phase state is then cleared, and LstPhs -1 forces the next phase header to print.
            if (GlobalValues.RptCk1 == 1)
            {
                if ((Math.Abs(PhsHrs) > 0) || (Math.Abs(PhsTtl) > 0))
                {
                    Job_Cost_Journal_PrnPhsTtl(connection, LstPhs, ref PhsTtl, ref PhsHrs, ref St, ref RptLns, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PbgTtl, PbgHrs, ref PhsHrsFormula, ref PbgHrsFormula, ref PbgTtlFormula);
                    LstPhs = -1;
                    PbgTtl = 0;
                    PbgHrs = 0;
                    PbgHrsFormula = "";
                    PbgTtlFormula = "";
                }
            }

            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            St[1] = MBString.Str_Fmt_Num(GbgTtl);
            St[2] = MBString.Str_Fmt_Num(GrdTtl);
            // The budget column sums the GUIDs gathered in GbgTtlFormula and the cost column sums
            // GrdTtlFormula. Each string starts with "+" because every entry was appended as "+"
            // plus an ID.
            string FnGbl = "jobcst*bdgamt" + GlobalValues.CHR164 + GbgTtlFormula;
            FnGbl = FnGbl + GlobalValues.CHR177
                    + "jobcst.cstamt" + GlobalValues.CHR164 + GrdTtlFormula;
            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*bdgamt,jobcst.cstamt", RptLns[12], St, ref DtlTxt, ref TxtHgt,
                ref GlobalValues.RptHdr, "jobcst*bdgamt,jobcst.cstamt", FnGbl);

            // The GUIDs of the two total cells just printed feed the over-budget amount formula
            // below. They stay empty if none were returned.
            string LastGuids = ReportUtilities.GetLastReportGUIDs(2);

            string GbgGuid = string.Empty;
            string GdtGuid = string.Empty;
            if (LastGuids.Length > 0)
            {
                GbgGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");
                GdtGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");
            }

            // Over-budget amount example: GrdTtl 1500 and GbgTtl 1200 print 300, with a formula
            // that falls to 0 when actual is not higher.
            if (GrdTtl > GbgTtl)
            {
                St[1] = MBString.Str_Fmt_Num(GrdTtl - GbgTtl);
                FnGbl = "jobcst.cstamt" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + GdtGuid + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 +
                        GbgGuid + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + GdtGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + GbgGuid + GlobalValues.CHR167 + ", 0)";
                ReportUtilities.Rpt_Usg_Str(connection, "jobcst.cstamt", RptLns[13], St, ref DtlTxt, ref TxtHgt,
                    ref GlobalValues.RptHdr, "jobcst.cstamt", FnGbl);
            }

            // St is reused for the hours pair. St[1] and St[2] are overwritten, and other slots
            // keep what the amount lines left.
            St[1] = MBString.Str_Fmt_Num(GbgHrs);
            St[2] = MBString.Str_Fmt_Num(GrdHrs);
            FnGbl = "jobcst*bdghrs" + GlobalValues.CHR164 + GbgHrsFormula;
            FnGbl = FnGbl + GlobalValues.CHR177 + "jobcst.ttlhrs" + GlobalValues.CHR164 + GrdHrsFormula;
            ReportUtilities.Rpt_Usg_Str(connection, "jobcst*bdghrs,jobcst*ttlhrs", RptLns[14], St, ref DtlTxt, ref TxtHgt,
                ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*ttlhrs", FnGbl);

            LastGuids = ReportUtilities.GetLastReportGUIDs(2);

            string GbhGuid = string.Empty;
            string GthGuid = string.Empty;
            if (LastGuids.Length > 0)
            {
                GbhGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");
                GthGuid = MBString.Str_Nxt_Stx(ref LastGuids, ",");
            }

            // The hours over-budget line uses the same IF pattern over the GUIDs of the hours
            // cells just printed.
            if (GrdHrs > GbgHrs)
            {
                St[1] = MBString.Str_Fmt_Num(GrdHrs - GbgHrs);
                FnGbl = "jobcst*ovrbdg" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + GthGuid
                        + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + GbhGuid + GlobalValues.CHR167 + "," + GlobalValues.CHR167
                        + GthGuid + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + GbhGuid + GlobalValues.CHR167 + ", 0)";
                ReportUtilities.Rpt_Usg_Str(connection, "jobcst*ovrbdg", RptLns[15], St, ref DtlTxt, ref TxtHgt,
                    ref GlobalValues.RptHdr, "jobcst*ovrbdg", FnGbl);
            }

            // Grand totals and formulas are cleared so the next job starts from zero.
            GrdTtl = 0;
            GbgTtl = 0;
            GbgHrs = 0;
            GrdHrs = 0;
            GbgHrsFormula = "";
            GrdHrsFormula = "";
            GbgTtlFormula = "";
            GrdTtlFormula = "";

            // Ends the current report section. DtlTxt and TxtHgt are then reset to the header text
            // and height for the next job.
            ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
            TxtHgt = HdrHgt;
            DtlTxt = GlobalValues.RptHdr;
        }

        /// <summary>
        /// Reads aiafrm rows matching the caller's AIASql with status 3 or 4, ordered by appnum,
        /// and keeps only the last row. LstApp gets its appnum and Basis gets its bllbas truncated
        /// to int, and its recnum is returned. With no rows it returns 0 and leaves LstApp and
        /// Basis unchanged.
        /// </summary>
        private static decimal AIA_Lst_App(Connection connection, string AIASql, ref int Basis,
            ref decimal LstApp)
        {
            try
            {
                string SqlCmd = string.Empty;
                decimal AIA_AppTtl;
                AIA_AppTtl = default(decimal);

                string AIAFields = "aiafrm.appnum,aiafrm.recnum,aiafrm.bllbas";

                // AIASql is placed as-is after Where, so it must be a complete condition that the
                // And can follow.
                SqlCmd = "Select " + AIAFields + " From aiafrm Where " + AIASql +
                         " And (status = 3 or status = 4) Order By aiafrm.appnum";
                var AIADta = new string[4];
                    
                RowData results = MiddleMan_Extensions.ReadData(connection, SqlCmd);

                List<string> AIARcs = results.GetFieldData();

                // Every row overwrites the outputs, so the highest appnum wins. For example,
                // appnums 1, 2 and 3 leave LstApp at 3.
                foreach (string AIARc in AIARcs)
                {
                    AIADta = MBString.ConvertToStringArray(AIARc);
                    LstApp = MBString.Str_Num_Val(AIADta[1]);
                    AIA_AppTtl = MBString.Str_Num_Val(AIADta[2]);
                    Basis = (int) MBString.Str_Num_Val(AIADta[3]);
                }

                return AIA_AppTtl;
            }
            catch (CustomErrorException e)
            {
                // CustomErrorException and NoRecordsFoundException are logged and rethrown
                // unchanged.
                Log.Exception(e, "","");
                throw;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw;
            }
            catch (Exception e)
            {
                // Any other exception is logged and replaced by a CustomErrorException carrying
                // the method name and the original message.
                Log.Exception(e, "", "");
                throw new CustomErrorException("Error in AIA_Lst_App. " + e.Message);
            }
        }

    }

}
