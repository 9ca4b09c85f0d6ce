/*
 * Builds the job summary report: for each cost code it prints current budget, approved changes,
 * new budget, actual cost, percent used and remaining balance, then prints totals.
 * Job_Summary_PrtSum and Job_Summary_Phased_PrtSum each first call the three Job_Summary_Red*
 * readers, which run a database query and add amounts into per-code matrices whose row index is
 * the code's position in CdeNum. The print loops then read column 0 of those matrices, format one
 * detail line per qualifying code, and add its figures into the grand total (Grt) and subtotal
 * (Sbt) arrays. The subtotal and grand total lines are built from those arrays. Each printed line
 * also carries spreadsheet-style formulas and drill-down links. POAuditInvoiceList_PrtSubTTl
 * prints a purchase-order subtotal and records the new lines' GUIDs in running formulas.
 */
using System;
using System.Linq;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Prints the unphased summary, optionally grouped by division (RptCk3 == 1) or limited to
        /// over-budget codes (RptCk2 == 1); RptCk1 == 0 turns on drill-down links. The matrices are
        /// sized NumCde + 1 because row 0 is unused and codes sit at rows 1..NumCde. Each row has
        /// 10 columns: column 0 is the code's total, and columns 1-9 come from the readers. Sbt is
        /// changed in place and is never cleared here, so it keeps adding across calls until the
        /// caller or Job_Summary_PrtSum clears it.
        /// </summary>
        private static void Job_Summary_PrtSum(decimal Job, decimal[] Grt, ref decimal[,] Bdg, ref decimal[,] Chg, ref decimal[,] Cst, string CstSql, string BdgSql, string ChgSql, int NumCde, int CdeCnt, decimal[] CdeNum, int RptCk3, int RptCk2, decimal[] DivNum, ref decimal LstDiv, ref int DivCdeCnt, ref string DtlLn, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, int RptCk1, ref string detailRows, ref int rowNumber, string strBudgetPhaseCriteria, string strChangesPhaseCriteria, decimal[] Sbt, string[] CdeNme, string strCostsPhaseCriteria)
        {

            int Cdx = 0;
            string sql = string.Empty;

            Grt = new decimal[11];
            Bdg = new decimal[NumCde + 1, 10];
            Chg = new decimal[NumCde + 1, 10];
            Cst = new decimal[NumCde + 1, 10];
            decimal DvNum = 0;
            string divNme = string.Empty;
            decimal costCode = 0;
            string costCodeLabel = string.Empty;

            // The three readers must run before the loop, because every test and every figure
            // below reads column 0 of Cst, Bdg and Chg.
            Job_Summary_RedCst(CstSql, Cst, CdeNum, NumCde);
            Job_Summary_RedBgt(BdgSql, Bdg, CdeNum, NumCde);
            Job_Summary_RedCgt(ChgSql, Chg, CdeNum, NumCde);

            // Formula text for "current budget + changes". Each field name is wrapped in CHR167
            // delimiters, and the text is reused in the percent, new-budget and balance formulas
            // below.
            sql = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;

            for (Cdx = 1; Cdx <= CdeCnt; Cdx++)
            {
                costCode = CdeNum[Cdx];
                // With division grouping on and no over-budget filter, a change in DivNum between
                // codes flushes the previous division through Job_Summary_PrtDiv.
                // Job_Summary_PrtDiv gets DvNum and divNme by reference for the header printed
                // below.
                if (RptCk3 == 1 && RptCk2 == 0 && DivNum[Cdx] != LstDiv)
                {
                    Job_Summary_PrtDiv(Job, ref DivCdeCnt, ref DtlLn, St, RptLns, ref DtlTxt, ref TxtHgt, ref RptHdr,
                                       RptCk1, ref detailRows, ref rowNumber, strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria,
                                       Cdx, DivNum, ref DvNum, LstDiv, ref divNme, ref Sbt);
                }

                // Print detail line 
                if ((RptCk2 == 0 && (Math.Abs(Cst[Cdx, 0]) > 0 || Math.Abs(Bdg[Cdx, 0]) > 0 || Math.Abs(Chg[Cdx, 0]) > 0)) ||
                    (RptCk2 == 1 && Cst[Cdx, 0] > Bdg[Cdx, 0] + Chg[Cdx, 0]))
                {
                    // The enclosing test keeps a code when the filter is off (RptCk2 == 0) and any
                    // of its cost, budget or change totals is nonzero. With the filter on (RptCk2
                    // == 1), it keeps a code only when its cost exceeds budget plus changes.
                    // Example: budget 1000, changes 250 and cost 1300 passes the filter, but a
                    // cost of 1200 does not.
                    if (DvNum > 0 && RptCk3 == 1 && RptCk2 == 0)
                    {
                        // A pending division number prints its header once, just before the
                        // division's first qualifying code. Resetting DvNum to 0 afterwards stops
                        // the header from repeating.
                        St[1] = DvNum.ToString().Trim() + " - " + divNme;

                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str("acrinv*divnum", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.SECTION_HEADER);
                        if (RptCk1 == 0)
                        {
                            // The drill-down link is tied to the rows just added for the header,
                            // looked up through the line text plus its line feed.
                            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber,
                                 "cstdiv.recnum", "acrinv*divnum", "", "", false);
                        }

                        DvNum = 0;
                    }

                    if (costCode > 0)
                    {
                        // The format gives at least one integer digit and exactly three decimals,
                        // for example 12.5 becomes "12.500" and 0.5 becomes "0.500". A code of 0
                        // or less gets an empty label instead.
                        costCodeLabel = costCode.ToString("##############0.000");
                        St[1] = costCodeLabel + " - " + CdeNme[Cdx];

                    }
                    else
                    {
                        St[1] = "";
                    }

                    St[2] = MBString.Str_Fmt_Num(Bdg[Cdx, 0]);       // curr budget
                    St[3] = MBString.Str_Fmt_Num(Chg[Cdx, 0]);       // changes
                    St[4] = MBString.Str_Fmt_Num(Chg[Cdx, 0] + Bdg[Cdx, 0]);       // new budget
                    St[5] = MBString.Str_Fmt_Num(Cst[Cdx, 0]);      // actual costs

                    // The percent is computed only when the new budget is positive, which also
                    // prevents division by zero. Example: budget 1000, changes 250 and cost 1000
                    // give 100 * 1000 / 1250 = 80. Zero or negative new budgets leave the cell
                    // blank.
                    if (Bdg[Cdx, 0] + Chg[Cdx, 0] > 0)
                    {

                        St[6] = MBString.Str_Fmt_Num(100 * (Cst[Cdx, 0] / (Bdg[Cdx, 0] + Chg[Cdx, 0])));  // percent
                    }
                    else
                    {
                        St[6] = "";                                                     // percent
                    }

                    // Balance is new budget minus cost. With the figures above, 1250 - 1000 = 250,
                    // and an overrun gives a negative balance.
                    St[7] = MBString.Str_Fmt_Num(Bdg[Cdx, 0] + Chg[Cdx, 0] - Cst[Cdx, 0]);           // balance

                    if (RptCk3 == 1 && RptCk2 == 0)
                    {
                        // In division mode the detail is not printed yet. It is added to DtlLn as
                        // tab-separated cells ending in a carriage return, and LstDiv and
                        // DivCdeCnt are updated for the next boundary check and for
                        // Job_Summary_PrtDiv.
                        LstDiv = DivNum[Cdx];                                  // Division Cost Code Counter (saves current Division number)   
                        DivCdeCnt += 1;                                        // Division Cost Code Counter (number of cost codes in current Division)    
                        DtlLn = DtlLn + St[1] + "\t" + St[2] + "\t" + St[3] + "\t" + St[4] + "\t" + St[5] + "\t" + St[6] + "\t" + St[7] + "\r";
                    }
                    else
                    {
                        // Formula entries take the form name CHR164 expression and are joined with
                        // CHR177. The percent formula repeats the positive-denominator guard in IF
                        // form and gives 0 instead of a blank.
                        string pctFormula = "*prcnt" + GlobalValues.CHR164 + "IF(" + sql + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + sql + "),0)";
                        pctFormula += GlobalValues.CHR177 + "acrinv*newbud" + GlobalValues.CHR164 + sql;
                        pctFormula += GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + sql + "-" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;
                        
                        // The first argument lists every field on the line, and the second lists
                        // the numeric fields that are given formulas.
                        ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                                                    "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", pctFormula);

                        if (RptCk1 == 0)
                        {
                            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                            // Drill-down links are added for the cost code and its amounts,
                            // filtered by the three phase criteria and this line's code.
                            Job_Summary_Drill_Down(RptLns, Job, costCode, strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria, rowNumber, detailRows);
                        }
                    }

                    // Grt and Sbt receive the same five sums: budget, changes, new budget, cost
                    // and balance. Only codes that passed the filter are counted, so totals under
                    // the over-budget filter cover overruns only.
                    Grt[1] += Bdg[Cdx, 0];
                    Grt[2] += Chg[Cdx, 0];
                    Grt[3] += Chg[Cdx, 0] + Bdg[Cdx, 0];
                    Grt[4] += Cst[Cdx, 0];
                    Grt[5] += Bdg[Cdx, 0] + Chg[Cdx, 0] - Cst[Cdx, 0];
                    Sbt[1] += Bdg[Cdx, 0];
                    Sbt[2] += Chg[Cdx, 0];
                    Sbt[3] += Chg[Cdx, 0] + Bdg[Cdx, 0];
                    Sbt[4] += Cst[Cdx, 0];
                    Sbt[5] += Bdg[Cdx, 0] + Chg[Cdx, 0] - Cst[Cdx, 0];

                }
            }

            // After the loop Cdx equals CdeCnt + 1. This last call flushes the division collected
            // in DtlLn, which no boundary would otherwise trigger.
            if (RptCk3 == 1 && RptCk2 == 0)
            {
                Job_Summary_PrtDiv(Job, ref DivCdeCnt, ref DtlLn, St, RptLns, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                                   RptCk1, ref detailRows, ref rowNumber, strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria, 
                                   Cdx, DivNum, ref DvNum, LstDiv, ref divNme, ref Sbt);
            }

            // A separate final subtotal is printed only in plain mode. Division mode gets its
            // subtotals through Job_Summary_PrtDiv, and the over-budget filter prints none.
            if (RptCk2 == 0 && RptCk3 == 0)
            {
                // Print Final Sub-Total Line        
                Job_Summary_PrtSbt(ref Sbt, St, RptLns, ref RptHdr, ref DtlTxt, ref TxtHgt);
            }
       
            // Print Grand Total Line
            St[1] = MBString.Str_Fmt_Num(Grt[1]);                      // curr budget
            // The grand-total layout uses different slots from the detail line: St[1]-St[4] hold
            // the amounts, St[5] the percent and St[6] the balance. No label slot is used.
            St[2] = MBString.Str_Fmt_Num(Grt[2]);                      // changes
            St[3] = MBString.Str_Fmt_Num(Grt[3]);                      // new budget
            St[4] = MBString.Str_Fmt_Num(Grt[4]);                      // current costs

            St[6] = MBString.Str_Fmt_Num(Grt[5]);                      // balance

            sql = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;

            string pctFormula2 = "*prcnt" + GlobalValues.CHR164 + "IF(" + sql + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + sql + "),0)";

            if (Grt[1] + Grt[2] > 0)
            {
                // The percent uses the same positive-denominator guard as the detail lines, here
                // applied to the summed budget plus changes.
                St[5] = MBString.Str_Fmt_Num(100 * (Grt[4] / (Grt[1] + Grt[2])));        // percent
            }
            else
            {
                St[5] = "";                                               // percent
            }

            ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ReportUtilities.Rpt_Usg_Str("acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                                        "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt", pctFormula2, PageObject.eRowType.GRAND_TOTAL);

            // The report text is closed here. TxtHgt is cleared afterwards so the caller's height
            // counter starts from zero for the next output.
            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);

            TxtHgt = 0;
            
        }

        /// <summary>
        /// Prints the summary for one phase. The test and detail logic match Job_Summary_PrtSum,
        /// but without division grouping, and the over-budget filter is selected here by RptCk2 ==
        /// -1. Unlike Job_Summary_PrtSum, Grt is passed by reference, so the caller receives the
        /// new array with this phase's totals. When PrntPhs arrives as -1, the phase header from
        /// PhsStr is printed before the first qualifying code. If no code qualifies, neither the
        /// header nor the phase total is printed.
        /// </summary>
        private static void Job_Summary_Phased_PrtSum(ref decimal[] Grt, ref decimal[,] Bdg, ref decimal[,] Chg, ref decimal[,] Cst, string CstSql, string BdgSql, string ChgSql, int NumCde, int CdeCnt, decimal[] CdeNum, 
                                                      int RptCk2, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, int RptCk1, ref string detailRows, ref int rowNumber, string[] CdeNme, ref int PrntPhs, decimal Job, decimal[] Sbt, string[] PhsStr)
        {
            int Cdx = 0;
            string sql = string.Empty;

            Grt = new decimal[11];
            Bdg = new decimal[NumCde + 1, 10];
            Chg = new decimal[NumCde + 1, 10];
            Cst = new decimal[NumCde + 1, 10];
            int PrntDtl = 0;
            decimal cde = 0;

            // The readers run with whatever phase filter the caller built into CstSql, BdgSql and
            // ChgSql, so the matrices hold this phase's amounts only.
            Job_Summary_RedCst(CstSql, Cst, CdeNum, NumCde);
            Job_Summary_RedBgt(BdgSql, Bdg, CdeNum, NumCde);
            Job_Summary_RedCgt(ChgSql, Chg, CdeNum, NumCde);

            sql = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;

            for (Cdx = 1; Cdx <= CdeCnt; Cdx++)
            {
                cde = CdeNum[Cdx];
                if ((RptCk2 == 0 && ((Math.Abs(Cst[Cdx, 0]) > 0) || Math.Abs(Bdg[Cdx, 0]) > 0 || Math.Abs(Chg[Cdx, 0]) > 0)) || (RptCk2 == -1 && Cst[Cdx, 0] > Bdg[Cdx, 0] + Chg[Cdx, 0]))
                {
                    // Print detail line

                    PrntDtl = -1;
                    // PrntDtl was just set to -1, marking that at least one detail line printed,
                    // which later enables the phase total. In this layout the code and its name
                    // take separate cells, St[1] and St[2], so every amount moves one slot to the
                    // right.
                    St[1] = cde.ToString("##############0.000").Trim();
                    St[2] = CdeNme[Cdx];
                    St[3] = MBString.Str_Fmt_Num(Bdg[Cdx, 0]);
                    St[4] = MBString.Str_Fmt_Num(Chg[Cdx, 0]);
                    St[5] = MBString.Str_Fmt_Num(Chg[Cdx, 0] + Bdg[Cdx, 0]);
                    St[6] = MBString.Str_Fmt_Num(Cst[Cdx, 0]);

                    if (Bdg[Cdx, 0] + Chg[Cdx, 0] > 0)
                    {
                        // Example: budget 400, changes 100 and cost 600 give 100 * 600 / 500 =
                        // 120, so an overrun shows a percent above 100.
                        St[7] = MBString.Str_Fmt_Num(100 * (Cst[Cdx, 0] / (Bdg[Cdx, 0] + Chg[Cdx, 0])));
                    }
                    else
                    {
                        St[7] = "";                                                     // percent
                    }

                    St[8] = MBString.Str_Fmt_Num(Bdg[Cdx, 0] + Chg[Cdx, 0] - Cst[Cdx, 0]);


                    if (PrntPhs == -1)      // new phase, need new header
                    {
                        // The flag is cleared at once, so the phase header prints only once per
                        // phase even when later codes qualify. The drill-down link on the header
                        // passes the job number as its parameter.
                        PrntPhs = 0;
                        ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str("acrinv*phsnum,acrinv*phsnme", RptLns[1], PhsStr, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.SECTION_HEADER);
                        if (RptCk1 == 0)
                        {
                            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber,
                                 "jobphs.recnum", "acrinv*phsnum", "", Job.ToString(), false);
                        }
                    }

                    string pctFormula = "*prcnt" + GlobalValues.CHR164 + "IF(" + sql + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + sql + "),0)";
                    pctFormula += GlobalValues.CHR177 + "acrinv*newbud" + GlobalValues.CHR164 + sql;
                    pctFormula += GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + sql + "-" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;

                    ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                                                "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", pctFormula);
                    // Unlike Job_Summary_PrtSum, drill-down links here do not depend on RptCk1.
                    // Each detail line always gets four links: the cost code record, and one
                    // sub-report each for the budget, change and cost cells.
                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "", true);
                    // Each sub-report query is the caller's filter narrowed to this cost code. The
                    // change and cost queries also add status = 1, so they can return fewer rows
                    // than the amounts read into the matrices.
                    string sql1 = BdgSql + " And bdglin.cstcde = " + cde.ToString();
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*curbud", "06010921.RPF", sql1, true);
                    sql1 = ChgSql + " And sbcgln.cstcde = " + cde.ToString() + " And prmchg.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlchg", "06040521.RPF", sql1, true);
                    sql1 = CstSql + " And jobcst.cstcde = " + cde.ToString() + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlcst", "06010221.RPF", sql1, true);

                    // These totals use only codes that passed the test above, the same as in the
                    // unphased method.
                    Grt[1] += Bdg[Cdx, 0];
                    Grt[2] += Chg[Cdx, 0];
                    Grt[3] += Chg[Cdx, 0] + Bdg[Cdx, 0];
                    Grt[4] += Cst[Cdx, 0];
                    Grt[5] += Bdg[Cdx, 0] + Chg[Cdx, 0] - Cst[Cdx, 0];
                    Sbt[1] += Bdg[Cdx, 0];
                    Sbt[2] += Chg[Cdx, 0];
                    Sbt[3] += Chg[Cdx, 0] + Bdg[Cdx, 0];
                    Sbt[4] += Cst[Cdx, 0];
                    Sbt[5] += Bdg[Cdx, 0] + Chg[Cdx, 0] - Cst[Cdx, 0];
                }
            }

            // Print Grand Total Line
            if (PrntDtl == -1)
            {
                PrntDtl = 0;
                // Phase totals use Str_Fmt_Cur, while detail lines use Str_Fmt_Num. The St slots
                // follow the grand-total layout of the unphased report: percent in St[5] and
                // balance in St[6].
                St[1] = MBString.Str_Fmt_Cur(Grt[1]);                    // curr budget
                St[2] = MBString.Str_Fmt_Cur(Grt[2]);                    // changes
                St[3] = MBString.Str_Fmt_Cur(Grt[3]);                    // new budget
                St[4] = MBString.Str_Fmt_Cur(Grt[4]);                    // current costs

                St[6] = MBString.Str_Fmt_Cur(Grt[5]);                    // balance

                if (Grt[1] + Grt[2] > 0)
                {
                    St[5] = MBString.Str_Fmt_Num(100 * Grt[4] / (Grt[1] + Grt[2]));        // percent
                }
                else
                {
                    St[5] = "";                                               // percent
                }

                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);

                string pctFormula2 = "*prcnt" + GlobalValues.CHR164 + "IF(" + sql + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + sql + "),0)";

                ReportUtilities.Rpt_Usg_Str("acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, 
                                            "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt", pctFormula2, PageObject.eRowType.PHASE_FOOTER);

                ReportUtilities.Rpt_Usg_Str("", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }

        /// <summary>
        /// Runs the cost query and adds each row's amount into Cst for its code. Column 0 gets the
        /// total and column Cseq gets the same amount again. The result columns are used from index
        /// 1 in select order: 1 cstcde, 2 status, 3 csttyp, 4 cstamt, 5 recnum.
        /// </summary>
        private static void Job_Summary_RedCst(string CstSql, decimal[,] Cst, decimal[] CdeNum, int NumCde)
        {
            int Req = 0;
            int Up = 0;
            int Ctyp = 0;
            int Cseq = 0;
            decimal Ccde = 0;
            decimal Camt = 0;
            int Cdx = 0;

            string acrinvSqlCst = "jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
            string sql = "Select " + acrinvSqlCst + " from jobcst Where " + CstSql;

            int[] cstCDSQLTYP = new int[11];
            string[] cst = new string[6];
            string[] cstCdSQLP = new string[11];

            // Opening the query fills cst with the first row and returns nonzero while a row is
            // available. Req is the query handle that the next and close calls need.
            int Sts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, cst, ref acrinvSqlCst, ref Req, ref cstCDSQLTYP, ref cstCdSQLP, ref Up);
            while (Sts != 0)
            {
                Ccde = MBString.Str_Num_Val(cst[1]);
                Ctyp = (int)MBString.Str_Num_Val(cst[2]);
                Cseq = (int)MBString.Str_Num_Val(cst[3]);
                Camt = MBString.Str_Num_Val(cst[4]);
                // Only rows whose second column (status) is below 2 are counted. Cseq comes from
                // csttyp and is used as a column index, so it must lie within 0..9 to fit the
                // 10-column matrix.
                if (Ctyp < 2)
                {
                    // Sch_Num_Cur looks up the code's position in CdeNum[1..NumCde], and a result
                    // above 0 means it was found. Codes that are not found are left out of the
                    // totals and reported as a warning with the record number from the fifth
                    // column.
                    Cdx = MBNumber.Sch_Num_Cur(1, CdeNum, Ccde, NumCde);
                    if (Cdx > 0)
                    {
                        Cst[Cdx, 0] += Camt;
                        Cst[Cdx, Cseq] += Camt;
                        
                    }
                    else
                    {
                        WarningManager.Instance().Add("Warning: Invalid cost code#" + Ccde.ToString() + " on cost record# " + cst[5]);
                    }
                }
                Sts = CBFunctions.Dbs_Nxt_Qry(0, cst, acrinvSqlCst, Req, cstCDSQLTYP, cstCdSQLP);  // jobcst
            }
            // The close call releases the query handle once the loop has run through every row.
            Sts = CBFunctions.Dbs_Cls_Qry(ref Req, cstCdSQLP);     // Close Cost Search        
        }

        /// <summary>
        /// Adds every budget line matching BdgSql into Bdg by code. Select columns 2-11 map
        /// one-to-one onto matrix columns 0-9: ttlbdg goes to the total column, and the nine
        /// breakdown amounts fill columns 1-9. The row buffer has 13 slots for 12 columns because
        /// index 0 is unused.
        /// </summary>
        private static void Job_Summary_RedBgt(string BdgSql, decimal[,] Bdg, decimal[] CdeNum, int NumCde)
        {
            int Req = 0;
            int Up = 0;
            decimal Ccde = 0;

            int Cdx = 0;

            int[] projectBudget = new int[11];
            string acrinvSqlBgt = "bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";

            string sql = "Select " + acrinvSqlBgt + " from bdglin Where " + BdgSql;

            String[] bgt = new string[13];
            string[] bgtSQLP = new string[11];

            int Sts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, bgt, ref acrinvSqlBgt, ref Req, ref projectBudget, ref bgtSQLP, ref Up);
            while (Sts != 0)
            {
                Ccde = MBString.Str_Num_Val(bgt[1]);
                Cdx = MBNumber.Sch_Num_Cur(1, CdeNum, Ccde, NumCde);
                if (Cdx > 0)
                {
                    Bdg[Cdx, 0] += MBString.Str_Num_Val(bgt[2]);
                    Bdg[Cdx, 1] += MBString.Str_Num_Val(bgt[3]);
                    Bdg[Cdx, 2] += MBString.Str_Num_Val(bgt[4]);
                    Bdg[Cdx, 3] += MBString.Str_Num_Val(bgt[5]);
                    Bdg[Cdx, 4] += MBString.Str_Num_Val(bgt[6]);
                    Bdg[Cdx, 5] += MBString.Str_Num_Val(bgt[7]);
                    Bdg[Cdx, 6] += MBString.Str_Num_Val(bgt[8]);
                    Bdg[Cdx, 7] += MBString.Str_Num_Val(bgt[9]);
                    Bdg[Cdx, 8] += MBString.Str_Num_Val(bgt[10]);
                    Bdg[Cdx, 9] += MBString.Str_Num_Val(bgt[11]);
                }
                else
                {
                    // An unknown code adds nothing. Its budget-line record number, the twelfth
                    // column, goes into the warning list.
                    WarningManager.Instance().Add("Warning: Invalid cost code#" + Ccde.ToString() + " on job budget# " + bgt[12]);
                }

                Sts = CBFunctions.Dbs_Nxt_Qry(0, bgt, acrinvSqlBgt, Req, projectBudget, bgtSQLP);    // bdglin
            }
            Sts = CBFunctions.Dbs_Cls_Qry(ref Req, bgtSQLP);               // Close Budget Search        
        }

        /// <summary>
        /// Adds change-order lines matching ChgSql into Chg by code, putting each amount in column
        /// 0 and in the column given by csttyp. Per the select list, chg[1] is prmchg.status,
        /// chg[2] the cost code, chg[3] csttyp, chg[4] bdgprc and chg[5] the record number.
        /// </summary>
        private static void Job_Summary_RedCgt(string ChgSql, decimal[,] Chg, decimal[] CdeNum, int NumCde)
        {
            int Req = 0;
            int Up = 0;
            decimal Ccde = 0;
            int Ctyp = 0;
            int Cdx = 0;
            int Cseq = 0;

            string acrinvSqlChg = "prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";

            string sql = "Select " + acrinvSqlChg + " From sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where " + ChgSql;


            int[] chgCdSQLTYP = new int[11];
            string[] chg = new string[6];
            string[] chgCdSQLP = new string[11];


            int Sts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql, chg, ref acrinvSqlChg, ref Req, ref chgCdSQLTYP, ref chgCdSQLP, ref Up);
            while (Sts != 0)
            {
                Ctyp = (int)MBString.Str_Num_Val(chg[1]);
                Ccde = MBString.Str_Num_Val(chg[2]);
                Cseq = (int)MBString.Str_Num_Val(chg[3]);
                // A row counts only when its first column equals 1 and it has a positive cost
                // code. As in the cost reader, the third column becomes a matrix column index and
                // must fall within 0..9.
                if (Ctyp == 1 && Ccde > 0)
                {
                    Cdx = MBNumber.Sch_Num_Cur(1, CdeNum, Ccde, NumCde);
                    if (Cdx > 0)
                    {
                        Chg[Cdx, Cseq] += MBString.Str_Num_Val(chg[4]);
                        Chg[Cdx, 0] += MBString.Str_Num_Val(chg[4]);
                    }
                    else
                    {
                        WarningManager.Instance().Add("Warning: Invalid cost code#" + Ccde.ToString() + " on change order# " + chg[5]);
                    }
                }

                Sts = CBFunctions.Dbs_Nxt_Qry(0, chg, acrinvSqlChg, Req, chgCdSQLTYP, chgCdSQLP); // Next Change      

            }

            Sts = CBFunctions.Dbs_Cls_Qry(ref Req, chgCdSQLP);                  // Close Change Search    
        }

        private static void POAuditInvoiceList_PrtSubTTl(string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] SrtNme, ref decimal SubTtl, ref decimal SivTtl, string[] St,
                                                         ref string pchttlFormula, ref string invttlFormula, ref string pchttlSubFormula, ref string invttlSubFormula)
        {
            ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ReportUtilities.Rpt_Usg_Str("", RptLns[6], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);

            St[1] = MBString.Str_Fmt_Num(SubTtl);
            St[2] = MBString.Str_Fmt_Num(SivTtl);

            // This combines two formula entries, each name CHR164 expression, joined with CHR177.
            // They keep the subtotal cells tied to the formulas built up for the group's detail
            // lines.
            string sql = "pchord.pchttl" + GlobalValues.CHR164 + pchttlFormula;
            sql += GlobalValues.CHR177 + "acpinv*invttl" + GlobalValues.CHR164 + invttlFormula;

            ReportUtilities.Rpt_Usg_Str("pchord.pchttl,acpinv*invttl", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", sql);
            
            string subReportGuids = ReportUtilities.GetLastReportGUIDs(2);    // Obtain the guids for the just completed report
            pchttlSubFormula += "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref subReportGuids, ",") + GlobalValues.CHR167;                    // save guid in formula fx for subtotal line
            invttlSubFormula += "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref subReportGuids, ",") + GlobalValues.CHR167;                    // save guid in formula fx for subtotal line

            ReportUtilities.Rpt_Usg_Str("", RptLns[10], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
            
            // Reset Subtotal Accumulators
            SubTtl = 0;
            // The accumulators are cleared only after their values have been printed and
            // referenced. The next group therefore starts from zero, while the sub-formulas keep
            // growing.
            SivTtl = 0;
            pchttlFormula = "";
            invttlFormula = "";
        }
    }
}
