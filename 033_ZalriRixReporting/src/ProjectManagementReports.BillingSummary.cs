/*
 * Builds the 'Billing Summary' section of the job summary report and the per-division detail,
 * subtotal and drill-down rows of the job summary itself. Billing_Summary_PrtSum reads cost,
 * budget and change amounts per cost code into arrays. It then reads the job's latest progress
 * billing application and prints one line per billing line, an 'Undefined' line for billing lines
 * whose code is not in the code list, and a grand total row. Job_Summary_PrtDiv prints the
 * buffered detail lines of one division, calling Job_Summary_Drill_Down for each line and
 * Job_Summary_PrtSbt for the subtotal. It then picks the next division.
 */
using System;
using RENBEREN = NorveTor;
using SMBCSUtilities = ZalriRix.ReportManager;
using MBString = ZalriRix.StringUtilities.MBString;
using MBNumber = ZalriRix.NumberUtilities.MBNumber;
using System.Reflection;
namespace ZalriRix.Reporting
{
    /// <summary>
    /// This class contains all the reports that belong to the 'Project Management Reports' task.
    /// </summary>
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Grt is a value parameter, so the new array assigned below exists only inside this method
        /// and the caller's array is left as it was. Bdg, Chg and Cst are ref, so the resized
        /// arrays do reach the caller. The St, RptLns and CdeNme arrays are read and written from
        /// index 1 upward.
        /// </summary>
        private static void Billing_Summary_PrtSum(RENBEREN.SQL.Connection connection, decimal[] Grt, ref decimal[, ] Bdg, ref decimal[, ] Chg, ref decimal[, ] Cst, string CstSql, string BdgSql, string ChgSql, int NumCde, decimal[] CdeNum, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber, string[] CdeNme, decimal Job, string AIASql, string strBudgetPhaseCriteria, string strCostsPhaseCriteria)
        {
            // This function is part of 'PrtJsm'.

            string[] AIARec = new string[7];
            Grt = new decimal[11];

            //redim the arrays 0 to number of cost codes
            Bdg = new decimal[NumCde+1, 10];
            Chg = new decimal[NumCde+1, 10];
            Cst = new decimal[NumCde+1, 10];
            string fldLst = string.Empty;
            string sql = string.Empty;
            decimal AIAcde = 0;
            int CodPos = 0;
            decimal AIARev = 0;
            decimal AIAnet = 0;
            decimal AIAreb = 0;
            decimal AIAtot = 0;
            string tmpDrillDownCriteria = string.Empty;

            // 5734
            Job_Summary_RedCst(connection, CstSql, Cst, CdeNum, NumCde);
            Job_Summary_RedBgt(connection, BdgSql, Bdg, CdeNum, NumCde);
            Job_Summary_RedCgt(connection, ChgSql, Chg, CdeNum, NumCde);

            int badCmpCde = 0;
            decimal newContract = 0;
            int TmpCde = 0;
            decimal tmpSTot = 0;
            decimal tmpSBil = 0;
            decimal tmpSReb = 0;
            decimal tmpSpTot = 0;


            // AIA_Lst_App returns the application record number and sets badCmpCde and newContract
            // through ref. A result of zero or less means the job has no progress billing and only
            // a warning is recorded.
            decimal AIAId = AIA_Lst_App(connection, AIASql, ref badCmpCde, ref newContract);
            if (AIAId > 0)
            {
                // A zero badCmpCde stops the report with a warning, so every later step runs only
                // for cost code based billing with a nonzero contract amount.
                if (badCmpCde == 0)
                {
                    WarningManager.Instance().Add("Warning: Progress billing for job# " + Job.ToString() + " is division based. Only cost code based progress billing allowed for 'Billing Summary'.");
                }
                else if (newContract == 0)
                {
                    WarningManager.Instance().Add("Warning: Application# required on progress billing for 'Billing Summary' report for job# " + Job.ToString());


                }
                else
                {

                    // We now put the rest of the function in an Else Statement.
                    // To make it more readable.

                    fldLst = "aialin.cstcde,aialin.prvbll,aialin.curbll,aialin.strmat,aialin.retamt,aialin.newcon";
                    // The selected fields come back in fldLst order, so AIARec[1] is the cost
                    // code, [2] to [4] are previous, current and stored amounts, [5] is retention
                    // and [6] is the contract amount.
                    sql = "Select " + fldLst;
                    sql += " From aialin,aiafrm,aialin Inner Join aiafrm On aiafrm.recnum = aialin.recnum Where aiafrm.recnum = " + AIAId.ToString() + " order by aialin.cstcde";

                    AIARec = new String[7];
                    ZalriRix.DataAccess.RowData data = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, sql);
                    System.Collections.Generic.List<string> records = data.GetFieldData();

                    // r1 to r4 wrap report field names in CHR167 markers so Rpt_Usg_Str can read
                    // them as field references inside formula text.
                    string r1 = SMBCSUtilities.GlobalValues.CHR167 + "acrinv*revbud" + SMBCSUtilities.GlobalValues.CHR167;
                    string r2 = SMBCSUtilities.GlobalValues.CHR167 + "acrinv*bildte" + SMBCSUtilities.GlobalValues.CHR167;
                    string r3 = SMBCSUtilities.GlobalValues.CHR167 + "acrinv*budchg" + SMBCSUtilities.GlobalValues.CHR167;
                    string r4 = SMBCSUtilities.GlobalValues.CHR167 + "acrinv*cstdte" + SMBCSUtilities.GlobalValues.CHR167;
                    // r5 is the formula text "billed to date minus total retention", reused as the
                    // net billed formula for both the detail and the 'Undefined' lines.
                    string r5 = string.Concat(r2, "-", SMBCSUtilities.GlobalValues.CHR167, "acrinv*ttlret", SMBCSUtilities.GlobalValues.CHR167);

                    foreach (string curRec in records)
                    {
                        // The record is split into an array each pass, and only indices 1 to 6 are
                        // read.
                        AIARec = MBString.ConvertToStringArray(curRec);
                        AIAcde = MBString.Str_Num_Val(AIARec[1]);
                        // Sch_Num_Cur gives the code's position in CdeNum, and 0 marks a code that
                        // is not in the list. TmpCde is set to -1 once and is never cleared, so a
                        // single unmatched line is enough to print the 'Undefined' row later.
                        CodPos = MBNumber.Sch_Num_Cur(1, CdeNum, AIAcde, NumCde);
                        if (CodPos == 0)
                        {
                            TmpCde = -1;
                        }
                        // For example, previous 1000, current 500 and stored 200 give AIARev 1700.
                        // A retention of 170 then gives AIAnet 1530.
                        AIARev = (MBString.Str_Num_Val(AIARec[2]) + MBString.Str_Num_Val(AIARec[3]) + MBString.Str_Num_Val(AIARec[4]));
                        AIAreb = MBString.Str_Num_Val(AIARec[5]);
                        AIAnet = AIARev - AIAreb;
                        // For an unmatched code CodPos is 0, so AIAtot and Cst[CodPos, 0] read row
                        // 0 rather than a real code's amounts.
                        AIAtot = (Bdg[CodPos, 0] + Chg[CodPos, 0]);

                        // Unmatched lines are not printed one by one. Their amounts are only
                        // summed into the tmpS* totals for the single 'Undefined' row.
                        if (CodPos == 0)
                        {
                            tmpSpTot = tmpSpTot + MBString.Str_Num_Val(AIARec[6]);
                            tmpSBil = tmpSBil + AIARev;
                            tmpSReb = tmpSReb + AIAreb;
                            tmpSTot = tmpSTot + AIAnet;
                        }
                        else
                        {
                            St[1] = AIARec[1];
                            St[2] = CdeNme[CodPos];
                            St[3] = AIARec[6];
                            St[4] = MBString.Str_Fmt_Num(AIARev);
                            St[5] = MBString.Str_Fmt_Num(AIAreb);
                            St[6] = MBString.Str_Fmt_Num(AIAnet);
                            // Both values are checked before dividing so a zero contract cannot
                            // divide by zero. With AIARev 1700 and a contract of 3400, St[7] is
                            // 50.
                            if (AIARev != 0 && MBString.Str_Num_Val(AIARec[6]) != 0)
                            {
                                St[7] = MBString.Str_Fmt_Num((AIARev / MBString.Str_Num_Val(AIARec[6])) * 100);
                            }
                            else
                            {
                                St[7] = "";
                            }
                            St[8] = MBString.Str_Fmt_Num(AIAtot);
                            St[9] = MBString.Str_Fmt_Num(Cst[CodPos, 0]);
                            // With a budget of 3000 plus changes of 400, AIAtot is 3400. A cost of
                            // 1700 then gives St[10] = 50, and St[11] below is 1530 - 1700 = -170.
                            if (Cst[CodPos, 0] != 0 && AIAtot != 0)
                            {
                                St[10] = MBString.Str_Fmt_Num((Cst[CodPos, 0] / AIAtot) * 100);
                            }
                            else
                            {
                                St[10] = "";
                            }
                            St[11] = MBString.Str_Fmt_Num(AIAnet - Cst[CodPos, 0]);

                            // FlgStr pairs each computed column with its formula text. CHR164
                            // separates a field from its expression and CHR177 separates entries.
                            // The IF guards mirror the zero checks above so the report's own
                            // recalculation also avoids dividing by zero.
                            string FlgStr = "acrinv*netbil" + SMBCSUtilities.GlobalValues.CHR164 + r5;
                            FlgStr += SMBCSUtilities.GlobalValues.CHR177 + "acrinv*prcb" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r1 + "<>0,(" + r2 + "/" + r1 + ")*100,0)";
                            FlgStr += SMBCSUtilities.GlobalValues.CHR177 + "acrinv*pr" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r3 + "<>0,(" + r4 + "/" + r3 + ")*100,0)";
                            FlgStr += SMBCSUtilities.GlobalValues.CHR177 + "acrinv*cshflw" + SMBCSUtilities.GlobalValues.CHR164 + r5 + "-" + r4;

                            // The first list names the columns in the order of St[1] to St[11].
                            // The second names the columns passed as numeric or summed fields, and
                            // FlgStr supplies their formulas.
                            SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstcde,acrinv*cdenme,acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", FlgStr);

                            // Drill Down Program: We now add our drill down as we print our lines. Then to accomodate the
                            // extra row per column that it adds, we added the amount of rows into the ReportManager's line height which
                            // gets used by DailyProcessing_Controller to print our report.
                            detailRows = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + SMBCSUtilities.GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                            // GetBottomDetailRows must run after Rpt_Usg_Str has added the line to
                            // DtlTxt. The four drill-down calls that follow share the same
                            // detailRows and advance rowNumber by ref.
                            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "", true);

                            // The billing columns drill down to the application record itself,
                            // keyed by AIAId, while the cost code column drills down by
                            // cstcde.recnum.
                            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "aiafrm.recnum", "acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil", "", "", true, AIAId.ToString());

                            tmpDrillDownCriteria = "bdglin.recnum = " + Job.ToString() + " And bdglin.cstcde = " + MBString.Str_Num_Val(AIARec[1]).ToString();
                            // Phase criteria are joined with " And " only when present, so an
                            // empty phase string leaves the budget criteria as job and code alone.
                            if (strBudgetPhaseCriteria.Length > 0) {
                                tmpDrillDownCriteria = Convert.ToString(
                                    tmpDrillDownCriteria + " And " + strBudgetPhaseCriteria );
                            }
                            
                            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*budchg", "70000001.RPF", tmpDrillDownCriteria, true);

                            // ----5801--2/15/02------------------------------------------------------
                            tmpDrillDownCriteria = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + MBString.Str_Num_Val(AIARec[1]).ToString() + " And jobcst.status = 1";
                            // Only posted costs (status 1) for this job and code are selected,
                            // narrowed by the cost phase criteria when one is given.
                            if (strCostsPhaseCriteria.Length > 0) {
                                tmpDrillDownCriteria = Convert.ToString(tmpDrillDownCriteria + " And " + strCostsPhaseCriteria);
                            }
                            
                            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*cstdte", "06010221.RPF", tmpDrillDownCriteria, true);
                            // ----5801------------------------------------------------------
                        }

                        // Grand totals gather every billing line, matched or not, so the unmatched
                        // amounts count here as well as in the 'Undefined' row.
                        Grt[1] = Grt[1] + MBString.Str_Num_Val(AIARec[6]);
                        Grt[2] = Grt[2] + AIARev;
                        Grt[3] = Grt[3] + AIAreb;
                        Grt[4] = Grt[4] + AIAnet;
                        Grt[5] = Grt[5] + AIAtot;
                        Grt[6] = Grt[6] + Cst[CodPos, 0];
                    }

                    // This row has no drill-down and no budget or cost figures. Its formula string
                    // covers only net billed and percent billed.
                    if (TmpCde == -1)
                    {
                        // We have some progress billing lines that do not have
                        // a cost code assigned. These get assigned to the 'Undefined'
                        // line on the 'Billing Summary' report.

                        St[1] = "";
                        St[2] = "Undefined";
                        St[3] = MBString.Str_Fmt_Num(tmpSpTot);
                        St[4] = MBString.Str_Fmt_Num(tmpSBil);
                        St[5] = MBString.Str_Fmt_Num(tmpSReb);
                        St[6] = MBString.Str_Fmt_Num(tmpSTot);
                        if (tmpSBil != 0 && tmpSpTot != 0)
                        {
                            St[7] = MBString.Str_Fmt_Num((tmpSBil / tmpSpTot) * 100);
                        }
                        else
                        {
                            St[7] = "";
                        }
                        // Budget, cost and percent complete are left blank because unmatched lines
                        // have no cost code to draw them from.
                        St[8] = "";
                        St[9] = "";
                        St[10] = "";
                        // The profit column here is the net billed amount alone, since no cost is
                        // subtracted for the 'Undefined' row.
                        St[11] = MBString.Str_Fmt_Num(tmpSTot);

                        string FlgSt2 = "acrinv*netbil" + SMBCSUtilities.GlobalValues.CHR164 + r5;
                        FlgSt2 += SMBCSUtilities.GlobalValues.CHR177 + "acrinv*prcb" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r1 + "<>0,(" + r2 + "/" + r1 + ")*100,0)";

                        SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstcde,acrinv*cdenme,acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb", FlgSt2);

                        WarningManager.Instance().Add("Warning: Progress billing lines found for Job# " + Job.ToString() + " without cost codes. These lines were allocated to the 'Undefined' code on the 'Billing Summary' report.");
                    }

                    // The total row uses a shorter column layout than the detail lines. St[1] to
                    // St[9] hold contract, billed, retention, net, percent billed, budget, cost,
                    // percent spent and net minus cost.
                    St[1] = MBString.Str_Fmt_Cur(Grt[1]);
                    St[2] = MBString.Str_Fmt_Cur(Grt[2]);
                    St[3] = MBString.Str_Fmt_Cur(Grt[3]);
                    St[4] = MBString.Str_Fmt_Cur(Grt[4]);
                    // When either total is zero the percentage prints as "0.00" rather than the
                    // blank the detail lines use.
                    if (Grt[2] != 0 && Grt[1] != 0)
                    {
                        St[5] = MBString.Str_Fmt_Num((Grt[2] / Grt[1]) * 100);
                    }
                    else
                    {
                        St[5] = "0.00";
                    }
                    St[6] = MBString.Str_Fmt_Cur(Grt[5]);
                    St[7] = MBString.Str_Fmt_Cur(Grt[6]);

                    if (Grt[6] != 0 && Grt[5] != 0)
                    {
                        St[8] = MBString.Str_Fmt_Num((Grt[6] / Grt[5]) * 100);
                    }
                    else
                    {
                        St[8] = "0.00";
                    }
                    St[9] = MBString.Str_Fmt_Cur(Grt[4] - Grt[6]);
                    // Totals are cleared once printed so later use of Grt inside this method
                    // starts from zero.
                    Grt[1] = 0;
                    Grt[2] = 0;
                    Grt[3] = 0;
                    Grt[4] = 0;
                    Grt[5] = 0;
                    Grt[6] = 0;

                    string r6 = "acrinv*prcb" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r1 + "<>0,(" + r2 + "/" + r1 + ")*100,0)";
                    r6 = r6 + SMBCSUtilities.GlobalValues.CHR177 + "acrinv*pr" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r3 + "<>0,(" + r4 + "/" + r3 + ")*100,0)";

                    SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*revbud,acrinv*bildte,acrinv*ttlnet,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*bildte,acrinv*ttlnet,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr", r6, SMBCSUtilities.PageObject.eRowType.UnlineTotalFormat);
                    SMBCSUtilities.ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);

                }
            }
            else
            {
                WarningManager.Instance().Add("Warning: No progress billing for job# " + Job.ToString());
            }
            // TxtHgt is reset on every path, including the two warning-only paths.
            TxtHgt = 0;
        }

        private static void Job_Summary_Drill_Down(string[] RptLns, decimal CurJob, decimal curCostCode, string strBudgetPhaseCriteria, string strChangesPhaseCriteria, string strCostsPhaseCriteria, int rowNumber, string detailRows)
        {
            // This function is part of 'PrtJsm'.

            string tmpDrillDownCriteria = string.Empty;

            

            // We now have added in our drill down line right below the main line that we just printed.

            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "", true);

            // ----5734---Select Budgeted Amount--------------------------------
            tmpDrillDownCriteria = "bdglin.recnum = " + CurJob.ToString() + " And bdglin.cstcde = " + curCostCode.ToString();
            if (strBudgetPhaseCriteria.Length > 0) {
                tmpDrillDownCriteria = Convert.ToString(tmpDrillDownCriteria + " And " + strBudgetPhaseCriteria);
            }
            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*curbud", "06010921.RPF", Convert.ToString(tmpDrillDownCriteria), true);
            // ----5734------------------------------------------------------
            // ------5734---Select Budget Changes-----------------------------
            tmpDrillDownCriteria = "prmchg.jobnum = " + CurJob.ToString() + " And sbcgln.cstcde = " + curCostCode.ToString() + " And prmchg.status = 1";
            if (strChangesPhaseCriteria.Length > 0) {
                tmpDrillDownCriteria = Convert.ToString(tmpDrillDownCriteria + " And " + strChangesPhaseCriteria);
            }
            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlchg", "06040521.RPF", Convert.ToString(tmpDrillDownCriteria), true);
            // ------5734------------------------------------------------------

            // ------5734---Select Costs - All Types-------------------------
            tmpDrillDownCriteria = "jobcst.jobnum = " + CurJob.ToString() + " And jobcst.cstcde = " + curCostCode.ToString() + " And jobcst.status = 1";
            if (strCostsPhaseCriteria.Length > 0) {
                tmpDrillDownCriteria = Convert.ToString(tmpDrillDownCriteria + " And " + strCostsPhaseCriteria);
            }
            SMBCSUtilities.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlcst", "06010221.RPF", Convert.ToString(tmpDrillDownCriteria), true);
            // ------5734------------------------------------------------------

        }

        private static void Job_Summary_PrtDiv(RENBEREN.SQL.Connection connection, decimal Job, ref int DivCdeCnt, ref string DtlLn, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, int RptCk1, ref string detailRows, ref int rowNumber, string strBudgetPhaseCriteria, string strChangesPhaseCriteria, string strCostsPhaseCriteria, int Cnt, decimal[] DivNum, ref decimal SDiv, decimal LstDiv, ref string Sbn, ref decimal[] Sbt)
        {
            //  PRINT SUBROUTINE FOR DIVISIONAL STUFF (PrtJsm)

            string RecLn = string.Empty;

            // Nothing is printed when the division has no codes, but the next division is still
            // selected below.
            if (DivCdeCnt > 0)
            {
                // DtlLn holds buffered lines separated by "\r" with fields separated by tabs.
                // Str_Nxt_Str takes text through ref, and this loop can only end once that text
                // has been removed from DtlLn.
                while (DtlLn.Length > 0)
                {
                    RecLn = MBString.Str_Nxt_Str(1, ref DtlLn, "\r");

                    // Seven tab-separated fields fill St[1] to St[7] in the column order of the
                    // list given to Rpt_Usg_Str below.
                    for (var I = 1; I <= 7; I++)
                        St[I] = MBString.Str_Nxt_Str(1, ref RecLn, "\t");

                    // r1 is budget plus changes. The percent formula is 100 * cost / r1 only when
                    // r1 is positive and 0 otherwise. For example, a budget of 1000, changes of
                    // 200 and a cost of 600 give 50, a new budget of 1200 and a balance of 600.
                    string r1 = SMBCSUtilities.GlobalValues.CHR167 + "acrinv*curbud" + SMBCSUtilities.GlobalValues.CHR167 + "+" + SMBCSUtilities.GlobalValues.CHR167 + "acrinv*ttlchg" + SMBCSUtilities.GlobalValues.CHR167;
                    string r2 = "*prcnt" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r1 + ">0,100*" + SMBCSUtilities.GlobalValues.CHR167 + "acrinv*ttlcst" + SMBCSUtilities.GlobalValues.CHR167 + "/(" + r1 + "),0)";
                    r2 = r2 + SMBCSUtilities.GlobalValues.CHR177 + "acrinv*newbud" + SMBCSUtilities.GlobalValues.CHR164 + r1;
                    r2 = r2 + SMBCSUtilities.GlobalValues.CHR177 + "acrinv*balnce" + SMBCSUtilities.GlobalValues.CHR164 + r1 + "-" + SMBCSUtilities.GlobalValues.CHR167 + "acrinv*ttlcst" + SMBCSUtilities.GlobalValues.CHR167;

                    SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstcde,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", r2);

                    // Drill-down rows are added only when RptCk1 is zero, and the cost code handed
                    // over is the numeric value of the line's first field.
                    if (RptCk1 == 0)
                    {
                        detailRows = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + SMBCSUtilities.GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        Job_Summary_Drill_Down(RptLns, Job, MBString.Str_Num_Val(St[1]), strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria, rowNumber, detailRows);
                    }
                }
                Job_Summary_PrtSbt(connection, ref Sbt, St, RptLns, ref RptHdr, ref DtlTxt, ref TxtHgt);

                SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            // A Cnt past the last index of DivNum means the list is used up, so LstDiv is taken as
            // the next division instead.
            if (Cnt > DivNum.GetUpperBound(0))
            {
                SDiv = LstDiv;
            }
            else
            {
                SDiv = DivNum[Cnt];
            }
            // The division name is looked up from cstdiv by record number. DivCdeCnt is then
            // cleared so the next division counts its codes from zero.
            Sbn = ZalriRix.DataAccess.MiddleMan.GetField(connection, "cstdiv", "divnme", SDiv.ToString(), "recnum");
            DivCdeCnt = 0;
        }

        /// <summary>
        /// Sbt holds the division subtotals at indices 1 to 5, namely budget, changes, new budget,
        /// cost and balance, by the way they are placed into St.
        /// </summary>
        private static void Job_Summary_PrtSbt(RENBEREN.SQL.Connection connection, ref decimal[] Sbt, string[] St, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {
            // Part of the Job_Summary_PrtDiv Subroutine
            if (System.Math.Abs(Sbt[1]) + System.Math.Abs(Sbt[2]) + System.Math.Abs(Sbt[3]) + System.Math.Abs(Sbt[4]) + System.Math.Abs(Sbt[5]) >= 0.005M)
            {
                // The guard above prints nothing when the absolute subtotals add up to under half
                // a cent. In that case Sbt is also not reset.
                St[1] = MBString.Str_Fmt_Num(Sbt[1]);
                St[2] = MBString.Str_Fmt_Num(Sbt[2]);
                St[3] = MBString.Str_Fmt_Num(Sbt[3]);
                St[4] = MBString.Str_Fmt_Num(Sbt[4]);
                St[6] = MBString.Str_Fmt_Num(Sbt[5]);
                // The percent is cost over budget plus changes. With 1000 and 200 budgeted and 600
                // spent, St[5] is 50, and it is left blank when the sum is zero or negative.
                if (Sbt[1] + Sbt[2] > 0M)
                {
                    St[5] = MBString.Str_Fmt_Num(100M * (Sbt[4] / (Sbt[1] + Sbt[2])));
                }
                else
                {
                    St[5] = "";
                }

                string r1 = SMBCSUtilities.GlobalValues.CHR167 + "acrinv*curbud" + SMBCSUtilities.GlobalValues.CHR167 + "+" + SMBCSUtilities.GlobalValues.CHR167 + "acrinv*ttlchg" + SMBCSUtilities.GlobalValues.CHR167;
                string r2 = "*prcnt" + SMBCSUtilities.GlobalValues.CHR164 + "IF(" + r1 + ">0,100*" + SMBCSUtilities.GlobalValues.CHR167 + "acrinv*ttlcst" + SMBCSUtilities.GlobalValues.CHR167 + "/(" + r1 + "),0)";

                SMBCSUtilities.ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                SMBCSUtilities.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt", r2, SMBCSUtilities.PageObject.eRowType.SubtotalFormat);
                // Sbt is replaced through ref, so the caller starts the next division with zero
                // subtotals.
                Sbt = new decimal[6];
            }
        }

    }
}
