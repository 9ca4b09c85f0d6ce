/*
 * Produces a job profitability report and the totals behind it. Rpt06010471 reads the selected
 * jobs from actrec. For each job it gathers contract billing, service billing and job costs of
 * cost types 1 through 9, works out profit and profit percent, and prints the result once per job,
 * or once per phase when the selection filters on phase. Dtl_06010461 adds one job's costs,
 * contract billings and service billings into running totals owned by the caller, and returns the
 * where clauses it used; Combined_Profit_Report_Drill_Down turns such clauses into four drill-down
 * regions. These methods share static state: GlobalValues.RepSel, the DataField1/DataField2 slots
 * filled before each Rpt_Whr_Rpt call, the RptCk1 switch, the PrintingStopLight flag and
 * mDrillDownController, which Rpt06010471 stores.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Prints one profitability block per selected job, or per phase, through
        /// PrintJobIncomeStatementDetail, passing RptLns along unchanged. An empty selection ends
        /// in NoRecordsFoundException. A failed field check or a stop request returns quietly with
        /// the stop light red, and any other failure surfaces as CustomErrorException.
        /// </summary>
        public static void Rpt06010471(string[] RptLns, Controller drillDownController)
        {
            // LoDtlLn and LoHdrLnLen are passed by ref to every print call, so whatever the print
            // routine leaves in them carries over into the next printed row.
            string LoDtlLn = string.Empty;
            int LoHdrLnLen = 0;
            string DtlPos = string.Empty;
            string LoHdrDsc = string.Empty;
            string LiAllFld = string.Empty;
            string LcAllFld = string.Empty;
            string LoAllFld = string.Empty;
            string LoSubJoi = string.Empty;
            string LoTxAuthJoi = string.Empty;
            int LiCntRc = 0;
            int NonAlCnt = 0;
            decimal LdJobNum = 0;
            decimal LdClnNum = 0;
            decimal LdProjTtl = 0;
            decimal LdLabor = 0;
            decimal LdMaterial = 0;
            decimal LdSub = 0;
            decimal LdEq = 0;
            decimal LdO = 0;
            decimal LdExtAmt = 0;
            decimal LdCntPrAmt = 0;
            decimal LdSrvOrdAmt = 0;
            decimal LdEitmAmt = 0;
            decimal LdAmtReq = 0;
            decimal LdCurrCst = 0;
            decimal LdFtTotalCost = 0;
            decimal LdFtPerComp = 0;
            // Three-slot buffer handed to every print call; the same array is reused for all jobs
            // and phases.
            string[] LiDscLines = new string[3];
            // Passed by ref to every print call, so the count runs on across all jobs and phases
            // instead of restarting per job.
            int LiLineCnt = 0;
            int LiLiLen = 0;
            bool LbZroCst = false;
            string CstTyp6 = string.Empty;
            string CstTyp7 = string.Empty;
            string CstTyp8 = string.Empty;
            string CstTyp9 = string.Empty;
            string CstSelection = string.Empty;
            string ArSelection = string.Empty;
            string SrvSelection = string.Empty;
            // Selection text as it stood on entry; it is written back to GlobalValues.RepSel once
            // every row has printed, undoing the "Exclude Previous Years" suffix added below.
            string RepStr = ZalriRix.ReportManager.GlobalValues.RepSel;
            // Kept in a static field because Combined_Profit_Report_Drill_Down takes no controller
            // parameter and reads this field instead.
            mDrillDownController = drillDownController;
            try
            {
                {
                    using (NorveTor.SQL.Connection pConn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        LoDtlLn = GlobalValues.RptHdr;
                        DtlPos = GlobalValues.RptHdr;
                        // Each pass reads a tab-delimited value from the header text and adds its
                        // numeric value to LoHdrLnLen, then reads up to the line break, advancing
                        // DtlPos by ref; the loop ends when the header text is used up. LoHdrLnLen
                        // therefore ends as the sum of that value over all header lines.
                        while (DtlPos.Length > 0)
                        {
                            LoHdrLnLen = (int)(LoHdrLnLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref DtlPos, "\t")));
                            LoHdrDsc = MBString.Str_Nxt_Str(2, ref DtlPos, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                        }

                        // Snapshot of the header width as computed here. LoHdrLnLen is later
                        // passed by ref to the print routine, but LiLiLen keeps this original
                        // total.
                        LiLiLen = LoHdrLnLen;
                        //  This section sets up the selection for the other report records cached in the report detail
                        LiAllFld = ZalriRix.ReportManager.GlobalValues.AllFld;
                        // Amount fields from job costs, contract invoices and service invoices are
                        // added so the Rpt_Chk_Scr check below covers them. The combined list
                        // serves only that check; it is replaced before any query runs.
                        LiAllFld = LiAllFld + ",jobcst.cstamt,acrinv.taxabl,acrinv.nontax,srvinv.taxabl,srvinv.nontax,acrinv.invamt,srvinv.invamt";
                        LcAllFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                        LoAllFld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                        LiAllFld = LiAllFld + LcAllFld + LoAllFld;
                        // A result of -1 stops the report before any query runs; RepSel has not
                        // been changed yet, so nothing needs restoring.
                        if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref LiAllFld) == -1) { ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true; return; }

                        // RepSel is saved here and written back right after Rpt_Whr_Rpt, so any
                        // change that call makes to the selection text is discarded.
                        LoTxAuthJoi = ZalriRix.ReportManager.GlobalValues.RepSel;
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "actrec.recnum", ref LoSubJoi);
                        ZalriRix.ReportManager.GlobalValues.RepSel = LoTxAuthJoi;                        
                        LiAllFld = "actrec.recnum,actrec.jobnme,actrec.clnnum";
                        // Reads job number, job name and client number for every job that passes
                        // the user's selection, in job-number order.
                        string SqlString1 = ReportUtilities.BuildNewQuery("Select " + LiAllFld + " from actrec", LoSubJoi, " Order by actrec.recnum");
                        // The out parameter replaces LiAllFld with the field list of the result,
                        // which is used only to size the row array.
                        ZalriRix.DataAccess.RowData LoRowData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, SqlString1, false, out LiAllFld, false, false);
                        List<string> LoRecords = LoRowData.GetFieldData();
                        LiCntRc = LoRecords.Count;

                        // The field count is the comma count plus one, and the array gets one
                        // extra slot for 1-based field positions. For example,
                        // "actrec.recnum,actrec.jobnme,actrec.clnnum" has 2 commas, giving 3
                        // fields and an array of 4.
                        NonAlCnt = MBString.Str_Ins_Cnt(LiAllFld, ",") + 1;
                        string[] LoAllFlds = new string[NonAlCnt + 1];
                        // With no matching jobs, the stop light is set red and the exception goes
                        // to its own catch below, which logs it and throws it again.
                        if (LiCntRc == 0)
                        {
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }

                        // The names of cost types 6 through 9 are read from csttyp once per run,
                        // by record number, and passed to every print call.
                        CstTyp6 = ZalriRix.DataAccess.MiddleMan.GetField(pConn, "csttyp", "typnme", "6", "recnum");
                        CstTyp7 = ZalriRix.DataAccess.MiddleMan.GetField(pConn, "csttyp", "typnme", "7", "recnum");
                        CstTyp8 = ZalriRix.DataAccess.MiddleMan.GetField(pConn, "csttyp", "typnme", "8", "recnum");
                        CstTyp9 = ZalriRix.DataAccess.MiddleMan.GetField(pConn, "csttyp", "typnme", "9", "recnum");


                        // In "exclude previous years" mode the selection text gets a suffix. A
                        // short single-line selection is first cut at its first carriage return,
                        // so the suffix sits on the same line.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                        {
                            if (MBString.Str_Ins_Cnt(LoTxAuthJoi, ZalriRix.ReportManager.GlobalValues.CrtLnf) == 1 && LoTxAuthJoi.Length < 60)
                            {
                                LoTxAuthJoi = LoTxAuthJoi.Remove(LoTxAuthJoi.IndexOf("\r"));
                            }
                            ZalriRix.ReportManager.GlobalValues.RepSel = LoTxAuthJoi + ", Exclude Previous Years";
                        }
                        foreach (string LoRow in LoRecords)
                        {
                            // Row fields are 1-based: [1] is actrec.recnum and [3] is
                            // actrec.clnnum. The whole array is also passed to the print routine.
                            LoAllFlds = MBString.ConvertToStringArray(LoRow);

                            // Lets pending window messages run. If one of them turned the stop
                            // light red, the report ends at once.
                            Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) { return; }
                            LdJobNum = MBString.Str_Num_Val(LoAllFlds[1]);
                            LdClnNum = MBString.Str_Num_Val(LoAllFlds[3]);
                            // Every amount is reset per job so that no figure from the previous
                            // job leaks into this job's row.
                            LdLabor = 0;
                            LdMaterial = 0;
                            LdSub = 0;
                            LdEq = 0;
                            LdO = 0;
                            LdExtAmt = 0;
                            LdCntPrAmt = 0;
                            LdSrvOrdAmt = 0;
                            LdEitmAmt = 0;
                            LdCurrCst = 0;
                            LdFtTotalCost = 0;
                            LdFtPerComp = 0;
                            LdProjTtl = 0;
                            LdAmtReq = 0;

                            LbZroCst = false;

                            // The phase field is put into slot 2 of both data-field arrays before
                            // the Rpt_Whr_Rpt call on jobphs.phsnum below.
                            ZalriRix.ReportManager.ReportObjects.DataField1[2] = "jobphs.phsnum";
                            ZalriRix.ReportManager.ReportObjects.DataField2[2] = "jobphs.phsnum";

                            {
                                string LsPhsSqlWhr = "";
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "jobphs.phsnum", ref LsPhsSqlWhr, true);

                                // An empty phase clause means no phase filter. The job is then
                                // printed once, with phase 0 and the phase flag false on every
                                // billing, cost and print call.
                                if (LsPhsSqlWhr.Length == 0)
                                {
                                    LdProjTtl = ContractBilling(pConn, LdJobNum, 0, false, ref ArSelection);
                                    LdAmtReq = ServiceBilling(pConn, LdJobNum, ref SrvSelection);
                                    LdLabor = JobCostsByType(pConn, LdJobNum, 0, 1, false, ref CstSelection);
                                    LdMaterial = JobCostsByType(pConn, LdJobNum, 0, 2, false, ref CstSelection);
                                    LdSub = JobCostsByType(pConn, LdJobNum, 0, 3, false, ref CstSelection);
                                    LdEq = JobCostsByType(pConn, LdJobNum, 0, 4, false, ref CstSelection);
                                    LdO = JobCostsByType(pConn, LdJobNum, 0, 5, false, ref CstSelection);
                                    LdExtAmt = JobCostsByType(pConn, LdJobNum, 0, 6, false, ref CstSelection);
                                    LdCntPrAmt = JobCostsByType(pConn, LdJobNum, 0, 7, false, ref CstSelection);
                                    LdSrvOrdAmt = JobCostsByType(pConn, LdJobNum, 0, 8, false, ref CstSelection);
                                    LdEitmAmt = JobCostsByType(pConn, LdJobNum, 0, 9, false, ref CstSelection);
                                    // Marks a job with no cost in any of the nine types; the flag
                                    // goes to the print routine.
                                    if (LdLabor == 0 && LdMaterial == 0 && LdSub == 0 && LdEq == 0 && LdO == 0 && LdExtAmt == 0 && LdCntPrAmt == 0 && LdSrvOrdAmt == 0 && LdEitmAmt == 0)
                                    {
                                        LbZroCst = true;
                                    }

                                    // Current cost is the sum of all nine cost types.
                                    LdCurrCst = LdLabor + LdMaterial + LdSub + LdEq + LdO + LdExtAmt + LdCntPrAmt + LdSrvOrdAmt + LdEitmAmt;

                                    // Profit is contract billing plus service billing minus cost.
                                    // For example, 10000 billed on contract, 2000 in service and
                                    // 9000 of cost give 3000, and the next step gives 3000 / 12000
                                    // * 100 = 25 percent.
                                    LdFtTotalCost = LdProjTtl + LdAmtReq - LdCurrCst;
                                    // With no billing at all, the percent is left at 0 instead of
                                    // dividing by zero.
                                    if (LdProjTtl + LdAmtReq != 0)
                                    {
                                        LdFtPerComp = (LdFtTotalCost / (LdProjTtl + LdAmtReq)) * 100;
                                    }

                                    // Phase flag false and phase 0. The three selection strings
                                    // returned by the billing and cost calls are passed along.
                                    PrintJobIncomeStatementDetail(pConn, LdJobNum, false, 0, RptLns, LoAllFlds, ref LoDtlLn, ref LoHdrLnLen, LiDscLines, LdClnNum, LdProjTtl, LdAmtReq, LbZroCst, LdLabor, LdMaterial, LdSub, LdEq, LdO, LdExtAmt, LdCntPrAmt, LdSrvOrdAmt, LdEitmAmt, LdCurrCst, LdFtTotalCost, LdFtPerComp, LiLiLen, CstTyp6, CstTyp7, CstTyp8, CstTyp9, ref LiLineCnt, CstSelection, ArSelection, SrvSelection);
                                }

                                else
                                {
                                    // Service billing is read once per job and not per phase. The
                                    // same amount is added to the profit of the phase-0 row and of
                                    // every phase row below.
                                    LdAmtReq = ServiceBilling(pConn, LdJobNum, ref SrvSelection);
                                    int LiPhaseNum = 0;

                                    // A separate phase-0 row is printed when the clause names
                                    // phase 0 explicitly, or when it is a plain less-than test
                                    // with no "<>" and no "and". For example, "jobphs.phsnum < 5"
                                    // qualifies, but "jobphs.phsnum >= 1 and jobphs.phsnum <= 3"
                                    // does not.
                                    if (LsPhsSqlWhr.ToLower().IndexOf("jobphs.phsnum = 0") > -1 || (LsPhsSqlWhr.IndexOf("<>") == -1 && LsPhsSqlWhr.ToLower().IndexOf("and") == -1 && LsPhsSqlWhr.IndexOf("<") > -1))
                                    {
                                        LiPhaseNum = 0;
                                        LdLabor = 0;
                                        LdMaterial = 0;
                                        LdSub = 0;
                                        LdEq = 0;
                                        LdO = 0;
                                        LdExtAmt = 0;
                                        LdCntPrAmt = 0;
                                        LdSrvOrdAmt = 0;
                                        LdEitmAmt = 0;
                                        LdCurrCst = 0;
                                        LdFtTotalCost = 0;
                                        LdFtPerComp = 0;
                                        LdProjTtl = 0;

                                        // Same calculation as the whole-job path, but per phase:
                                        // phase 0 with the phase flag true.
                                        LdProjTtl = ContractBilling(pConn, LdJobNum, LiPhaseNum, true, ref ArSelection);
                                        LdLabor = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 1, true, ref CstSelection);
                                        LdMaterial = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 2, true, ref CstSelection);
                                        LdSub = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 3, true, ref CstSelection);
                                        LdEq = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 4, true, ref CstSelection);
                                        LdO = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 5, true, ref CstSelection);
                                        LdExtAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 6, true, ref CstSelection);
                                        LdCntPrAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 7, true, ref CstSelection);
                                        LdSrvOrdAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 8, true, ref CstSelection);
                                        LdEitmAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 9, true, ref CstSelection);

                                        LdCurrCst = LdLabor + LdMaterial + LdSub + LdEq + LdO + LdExtAmt + LdCntPrAmt + LdSrvOrdAmt + LdEitmAmt;
                                        if (LdLabor == 0 && LdMaterial == 0 && LdSub == 0 && LdEq == 0 && LdO == 0 && LdExtAmt == 0 && LdCntPrAmt == 0 && LdSrvOrdAmt == 0 && LdEitmAmt == 0)
                                        {
                                            LbZroCst = true;
                                        }

                                        LdFtTotalCost = LdProjTtl + LdAmtReq - LdCurrCst;
                                        if (LdProjTtl + LdAmtReq != 0)
                                        {
                                            LdFtPerComp = (LdFtTotalCost / (LdProjTtl + LdAmtReq)) * 100;
                                        }

                                        PrintJobIncomeStatementDetail(pConn, LdJobNum, true, LiPhaseNum, RptLns, LoAllFlds, ref LoDtlLn, ref LoHdrLnLen, LiDscLines, LdClnNum, LdProjTtl, LdAmtReq, LbZroCst, LdLabor, LdMaterial, LdSub, LdEq, LdO, LdExtAmt, LdCntPrAmt, LdSrvOrdAmt, LdEitmAmt, LdCurrCst, LdFtTotalCost, LdFtPerComp, LiLiLen, CstTyp6, CstTyp7, CstTyp8, CstTyp9, ref LiLineCnt, CstSelection, ArSelection, SrvSelection);
                                    }
                                    // Lists this job's phases that pass the user's phase clause,
                                    // in phase order, each of which gets its own printed row.
                                    string LsAllFldPhs = "jobphs.phsnum";
                                    string LsSqlLinePhs = "Select " + LsAllFldPhs + " From jobphs Where recnum = " + LdJobNum.ToString() + " And " + LsPhsSqlWhr + " Order By phsnum";
                                    string[] LoPhsFlds = new string[2];
                                    decimal LdPhsCnt = 0;
                                    ZalriRix.DataAccess.RowData LoPhsData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSqlLinePhs);
                                    List<string> LoPhsRecords = LoPhsData.GetFieldData();
                                    LdPhsCnt = LoPhsRecords.Count;
                                    // With no matching phases, nothing more is printed for this
                                    // job beyond any phase-0 row printed above.
                                    if (LdPhsCnt > 0)
                                    {
                                        foreach (string LoPhsRow in LoPhsRecords)
                                        {
                                            // Column [1] of each phase row holds jobphs.phsnum.
                                            LoPhsFlds = MBString.ConvertToStringArray(LoPhsRow);

                                            LiPhaseNum = (int)MBString.Str_Num_Val(LoPhsFlds[1]);
                                            // Flag and amounts are reset for each phase so that no
                                            // figure from the previous phase carries into this
                                            // row.
                                            LbZroCst = false;
                                            LdLabor = 0;
                                            LdMaterial = 0;
                                            LdSub = 0;
                                            LdEq = 0;
                                            LdO = 0;
                                            LdExtAmt = 0;
                                            LdCntPrAmt = 0;
                                            LdSrvOrdAmt = 0;
                                            LdEitmAmt = 0;
                                            LdCurrCst = 0;
                                            LdFtTotalCost = 0;
                                            LdFtPerComp = 0;
                                            LdProjTtl = 0;

                                            // Contract billing and the nine cost types for this
                                            // phase only; service billing stays the job-wide
                                            // figure read above.
                                            LdProjTtl = ContractBilling(pConn, LdJobNum, LiPhaseNum, true, ref ArSelection);
                                            LdLabor = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 1, true, ref CstSelection);
                                            LdMaterial = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 2, true, ref CstSelection);
                                            LdSub = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 3, true, ref CstSelection);
                                            LdEq = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 4, true, ref CstSelection);
                                            LdO = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 5, true, ref CstSelection);
                                            LdExtAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 6, true, ref CstSelection);
                                            LdCntPrAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 7, true, ref CstSelection);
                                            LdSrvOrdAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 8, true, ref CstSelection);
                                            LdEitmAmt = JobCostsByType(pConn, LdJobNum, LiPhaseNum, 9, true, ref CstSelection);
                                            LdCurrCst = LdLabor + LdMaterial + LdSub + LdEq + LdO + LdExtAmt + LdCntPrAmt + LdSrvOrdAmt + LdEitmAmt;
                                            if (LdLabor == 0 && LdMaterial == 0 && LdSub == 0 && LdEq == 0 && LdO == 0 && LdExtAmt == 0 && LdCntPrAmt == 0 && LdSrvOrdAmt == 0 && LdEitmAmt == 0)
                                            {
                                                LbZroCst = true;
                                            }

                                            LdFtTotalCost = LdProjTtl + LdAmtReq - LdCurrCst;
                                            if (LdProjTtl + LdAmtReq != 0)
                                            {
                                                LdFtPerComp = (LdFtTotalCost / (LdProjTtl + LdAmtReq)) * 100;
                                            }

                                            // Each phase row is printed with the phase flag true
                                            // and its own phase number.
                                            PrintJobIncomeStatementDetail(pConn, LdJobNum, true, LiPhaseNum, RptLns, LoAllFlds, ref LoDtlLn, ref LoHdrLnLen, LiDscLines, LdClnNum, LdProjTtl, LdAmtReq, LbZroCst, LdLabor, LdMaterial, LdSub, LdEq, LdO, LdExtAmt, LdCntPrAmt, LdSrvOrdAmt, LdEitmAmt, LdCurrCst, LdFtTotalCost, LdFtPerComp, LiLiLen, CstTyp6, CstTyp7, CstTyp8, CstTyp9, ref LiLineCnt, CstSelection, ArSelection, SrvSelection);

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Puts the selection text back to its value on entry, after all jobs are done.
                    ZalriRix.ReportManager.GlobalValues.RepSel = RepStr;
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException odcee)
            {
                // The two report exceptions are logged and thrown again unchanged. Anything else
                // reaches the last catch, which logs it and wraps its message in a
                // CustomErrorException prefixed with the method name.
                Sage.Diagnostics.Log.Exception(odcee, "", "");
                throw odcee;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException orrnfe)
            {
                Sage.Diagnostics.Log.Exception(orrnfe, "", "");
                throw orrnfe;
            }
            catch (System.Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06010471. " + e.Message);
            }
        }

        /// <summary>
        /// Adds four drill-down regions for one job, in order: job name, job costs, contract
        /// billing and service billing. rowNumber is shared by ref across the four calls. Each
        /// selection string is appended to its region's filter only when non-empty; these are the
        /// kind of clauses Dtl_06010461 returns through its ref parameters.
        /// </summary>
        private static void Combined_Profit_Report_Drill_Down(string[] RptLns, decimal CurJob, string costSelection, string arSelection, string serviceSelection, int rowNumber, string detailRows)
        {
            string LsSql = string.Empty;

            //  Job Qualifier
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "actrec*jobnme", "", "", true);  //  jobname region
            // Job-cost rows need status 1, the same filter Dtl_06010461 uses for its totals. For
            // example, job 125 with an empty costSelection gives "jobcst.jobnum = 125 And
            // jobcst.status = 1".
            LsSql = "jobcst.jobnum = " + CurJob.ToString() + " And jobcst.status = 1";
            if (costSelection.Length > 0)
            {
                LsSql = LsSql + " And " + costSelection;
            }
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "actrec*jobcst", "06010221.RPF", LsSql, true);  //  job cost region
            // Contract billing uses invoice type 1 with status up to 4, the same filter used for
            // the contract totals in Dtl_06010461.
            LsSql = "acrinv.jobnum = " + CurJob.ToString() + " And acrinv.status <= 4 And acrinv.invtyp = 1";
            if (arSelection.Length > 0)
            {
                LsSql = LsSql + " And " + arSelection;
            }
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "actrec*cntbil", "03010221.RPF", LsSql, true);  //  contract billing region

            // Service invoices are filtered only by status up to 4, with no invoice-type test,
            // matching the service totals in Dtl_06010461.
            LsSql = "srvinv.jobnum = " + CurJob.ToString() + " And srvinv.status <= 4";
            if (serviceSelection.Length > 0)
            {
                LsSql = LsSql + " And " + serviceSelection;
            }
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "actrec*srvbil", "11010221.RPF", LsSql, true);  //  service billing region 
        }

        /// <summary>
        /// Adds one job's job costs, contract billings and service billings to three levels of
        /// totals. The first total of each set is reset here; the other two only grow, so the
        /// caller must clear them. The where clause used for each section is returned through
        /// costSelection, arSelection and serviceSelection.
        /// </summary>
        private static void Dtl_06010461(decimal Job, ref decimal CstTtl, ref decimal TtlJobCst, ref decimal GrndTtlJobCst, ref decimal CntTtl, ref decimal TtlCntBil, ref decimal GrndTtlCntBil, ref decimal SrvTtl, ref decimal TtlSrvBil, ref decimal GrndTtlSrvBil, ref string costSelection, ref string arSelection, ref string serviceSelection)
        {
            string TbItmFlds = string.Empty;
            string LsSql = string.Empty;
            string PerSelect = string.Empty;
            string WhrSql= string.Empty;

            try
            {
                {
                    using (NorveTor.SQL.Connection pConn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        TbItmFlds = "jobcst.cstamt";
                        // Only posted job-cost rows (status 1) for this job are summed.
                        LsSql = "Select " + TbItmFlds + " From jobcst Where jobnum = " + Job.ToString() + " And status = 1";
                        // The date field goes into slot 1 and the period field into slot 2 just
                        // before the Rpt_Whr_Rpt call that builds the clause from those two
                        // fields.
                        ZalriRix.ReportManager.ReportObjects.DataField1[1] = "jobcst.trndte";
                        ZalriRix.ReportManager.ReportObjects.DataField2[1] = "jobcst.trndte";
                        ZalriRix.ReportManager.ReportObjects.DataField1[2] = "jobcst.actprd";
                        ZalriRix.ReportManager.ReportObjects.DataField2[2] = "jobcst.actprd";

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "jobcst.trndte,jobcst.actprd", ref WhrSql);
                        // The clause is returned to the caller as built, even when it is empty.
                        costSelection = WhrSql;
                        if (WhrSql.Length > 0)
                        {
                            LsSql = LsSql + " And " + WhrSql;
                        }
                        string[] pSplitString = new string[] { };
                        ZalriRix.DataAccess.RowData LoRowData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSql);
                        List<string> LoRecords = LoRowData.GetFieldData();
                        // Resets the per-job cost total; the running totals passed in are only
                        // added to.
                        CstTtl = 0;

                        foreach (string LoRow in LoRecords)
                        {
                            pSplitString = MBString.ConvertToStringArray(LoRow);
                            // Column [1] is jobcst.cstamt.
                            CstTtl = CstTtl + MBString.Str_Num_Val(pSplitString[1]);
                        }
                        // In "exclude previous years" mode, rows posted to period 0 are added on
                        // top of the rows already summed. Their where clause uses only the date
                        // field.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                        {
                            LsSql = "Select " + TbItmFlds + " From jobcst Where jobnum = " + Job.ToString() + " And status = 1";
                            ZalriRix.ReportManager.ReportObjects.DataField1[1] = "jobcst.trndte";
                            ZalriRix.ReportManager.ReportObjects.DataField2[1] = "jobcst.trndte";

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "jobcst.trndte", ref WhrSql);
                            if (WhrSql.Length > 0)
                            {
                                // The connector is needed only when a date clause precedes the
                                // period-year test.
                                PerSelect = " And ";
                            }
                            else
                            {
                                PerSelect = "";
                            }

                            string PerYearSql = ReportUtilities.GetPeriodYearBetweenCriteria("jobcst.actprd", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                            // The returned selection becomes the date clause, joined to the
                            // period-year range OR period 0 in parentheses. With no date clause it
                            // is just "(range Or period-zero)".
                            costSelection = WhrSql + PerSelect + "(" + PerYearSql + " Or " + ReportUtilities.GetPeriodZeroCriteria(pConn, "jobcst.actprd") + ")";
                            if (WhrSql != "")
                            {
                                // The second query reads only period-0 rows, so it adds to the
                                // earlier total.
                                LsSql = LsSql + " And " + WhrSql + " And jobcst.actprd = 0";
                            }
                            else
                            {
                                LsSql = LsSql + " And jobcst.actprd = 0";
                            }

                            pSplitString = new string[] { };
                            ZalriRix.DataAccess.RowData LoRowData1 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSql);
                            List<string> LoRecords1 = LoRowData1.GetFieldData();
                            foreach (string LoRow in LoRecords1)
                            {
                                pSplitString = MBString.ConvertToStringArray(LoRow);
                                CstTtl = CstTtl + MBString.Str_Num_Val(pSplitString[1]);
                            }
                        }
                        // The job's cost total is added to both the per-group and the grand total.
                        TtlJobCst = TtlJobCst + CstTtl;
                        GrndTtlJobCst = GrndTtlJobCst + CstTtl;
                        
                        //  Contract Billing
                        TbItmFlds = "acrinv.taxabl,acrinv.nontax,acrinv.subttl";
                        // Contract billing counts invoices of type 1 with status up to 4.
                        LsSql = "Select " + TbItmFlds + " From acrinv Where jobnum = " + Job.ToString() + " And status <= 4 And invtyp = 1";
                        // Slots 1 and 2 now point at the invoice date and accounting period for
                        // the contract-billing clause.
                        ZalriRix.ReportManager.ReportObjects.DataField1[1] = "acrinv.invdte";
                        ZalriRix.ReportManager.ReportObjects.DataField2[1] = "acrinv.invdte";
                        ZalriRix.ReportManager.ReportObjects.DataField1[2] = "acrinv.actper";
                        ZalriRix.ReportManager.ReportObjects.DataField2[2] = "acrinv.actper";

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "acrinv.invdte,acrinv.actper", ref WhrSql);
                        arSelection = WhrSql;
                        if (WhrSql.Length > 0)
                        {
                            LsSql = LsSql + " And " + WhrSql;
                        }

                        pSplitString = new string[] { };
                        ZalriRix.DataAccess.RowData LoRowData2 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSql);
                        List<string> LoRecords2 = LoRowData2.GetFieldData();
                        CntTtl = 0;

                        foreach (string LoRow in LoRecords2)
                        {
                            pSplitString = MBString.ConvertToStringArray(LoRow);
                            // In the Canadian version the third column (acrinv.subttl) is summed.
                            // Otherwise the taxable and non-taxable amounts are added; for
                            // example, 800 taxable and 200 non-taxable add 1000.
                            if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                            {
                                CntTtl = (CntTtl + MBString.Str_Num_Val(pSplitString[3]));
                            }
                            else
                            {
                                CntTtl = (CntTtl + MBString.Str_Num_Val(pSplitString[1]) + MBString.Str_Num_Val(pSplitString[2]));
                            }
                        }
                        // Same period-0 top-up as for job costs, here for contract invoices
                        // filtered by invoice date only.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                        {
                            LsSql = "Select " + TbItmFlds + " From acrinv Where jobnum = " + Job.ToString() + " And status <= 4 And invtyp = 1";
                            ZalriRix.ReportManager.ReportObjects.DataField1[1] = "acrinv.invdte";
                            ZalriRix.ReportManager.ReportObjects.DataField2[1] = "acrinv.invdte";

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "acrinv.invdte", ref WhrSql);
                            if (WhrSql.Length > 0)
                            {
                                PerSelect = " And ";
                            }
                            else
                            {
                                PerSelect = "";
                            }

                            string PerYearSql = ReportUtilities.GetPeriodYearBetweenCriteria("acrinv.actper", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                            // The returned contract selection is built the same way as
                            // costSelection, with acrinv.actper as the period field.
                            arSelection = WhrSql + PerSelect + "(" + PerYearSql + " Or " + ReportUtilities.GetPeriodZeroCriteria(pConn, "acrinv.actper") + ")";
                            if (WhrSql != "")
                            {
                                LsSql = LsSql + " And " + WhrSql + " And acrinv.actper = 0";
                            }
                            else
                            {
                                LsSql = LsSql + " And acrinv.actper = 0";
                            }

                            ZalriRix.DataAccess.RowData LoRowData3 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSql);
                            List<string> LoRecords3 = LoRowData3.GetFieldData();
                            foreach (string LoRow in LoRecords3)
                            {
                                pSplitString = MBString.ConvertToStringArray(LoRow);
                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                {
                                    CntTtl = (CntTtl + MBString.Str_Num_Val(pSplitString[3]));
                                }
                                else
                                {
                                    CntTtl = (CntTtl + MBString.Str_Num_Val(pSplitString[1]) + MBString.Str_Num_Val(pSplitString[2]));
                                }
                            }
                        }
                        // The contract billing for the job is added to both running totals.
                        TtlCntBil = TtlCntBil + CntTtl;
                        GrndTtlCntBil = GrndTtlCntBil + CntTtl;

                        //  Service Billing
                        TbItmFlds = "srvinv.taxabl,srvinv.nontax,srvinv.invamt";
                        // Service billing covers service invoices with status up to 4, with no
                        // invoice-type filter.
                        LsSql = "Select " + TbItmFlds + " From srvinv Where jobnum = " + Job.ToString() + " And status <= 4";
                        ZalriRix.ReportManager.ReportObjects.DataField1[1] = "srvinv.invdte";
                        ZalriRix.ReportManager.ReportObjects.DataField2[1] = "srvinv.invdte";
                        ZalriRix.ReportManager.ReportObjects.DataField1[2] = "srvinv.actper";
                        ZalriRix.ReportManager.ReportObjects.DataField2[2] = "srvinv.actper";

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "srvinv.invdte,srvinv.actper", ref WhrSql);
                        // The date-and-period clause for service invoices is returned as
                        // serviceSelection.
                        serviceSelection = WhrSql;
                        if (WhrSql.Length > 0)
                        {
                            LsSql = LsSql + " And " + WhrSql;
                        }

                        pSplitString = new string[] { };
                        ZalriRix.DataAccess.RowData LoRowData4 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSql);
                        List<string> LoRecords4 = LoRowData4.GetFieldData();
                        SrvTtl = 0;

                        foreach (string LoRow in LoRecords4)
                        {
                            pSplitString = MBString.ConvertToStringArray(LoRow);

                            // In the Canadian version srvinv.invamt, column 3, is summed;
                            // otherwise taxable plus non-taxable.
                            if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                            {
                                SrvTtl = SrvTtl + MBString.Str_Num_Val(pSplitString[3]);
                            }
                            else
                            {
                                SrvTtl = SrvTtl + MBString.Str_Num_Val(pSplitString[1]) + MBString.Str_Num_Val(pSplitString[2]);
                            }
                        }
                        // Same period-0 top-up as for the other two sections, filtered by invoice
                        // date only.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                        {
                            LsSql = "Select " + TbItmFlds + " From srvinv Where jobnum = " + Job.ToString() + " And status <= 4";
                            ZalriRix.ReportManager.ReportObjects.DataField1[1] = "srvinv.invdte";
                            ZalriRix.ReportManager.ReportObjects.DataField2[1] = "srvinv.invdte";

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(pConn, "srvinv.invdte", ref WhrSql);
                            if (WhrSql.Length > 0)
                            {
                                PerSelect = " And ";
                            }
                            else
                            {
                                PerSelect = "";
                            }

                            string PerYearSql = ReportUtilities.GetPeriodYearBetweenCriteria("srvinv.actper", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                            // The returned service selection combines the date clause with the
                            // period-year range OR period 0.
                            serviceSelection = WhrSql + PerSelect + "(" + PerYearSql + " Or " + ReportUtilities.GetPeriodZeroCriteria(pConn, "srvinv.actper") + ")";
                            if (WhrSql != "")
                            {
                                LsSql = LsSql + " And " + WhrSql + " And srvinv.actper = 0";
                            }
                            else
                            {
                                LsSql = LsSql + " And srvinv.actper = 0";
                            }

                            ZalriRix.DataAccess.RowData LoRowData5 = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(pConn, LsSql);
                            List<string> LoRecords5 = LoRowData5.GetFieldData();
                            foreach (string LoRow in LoRecords5)
                            {
                                pSplitString = MBString.ConvertToStringArray(LoRow);
                                if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                                {
                                    SrvTtl = SrvTtl + MBString.Str_Num_Val(pSplitString[3]);
                                }
                                else
                                {
                                    SrvTtl = SrvTtl + MBString.Str_Num_Val(pSplitString[1]) + MBString.Str_Num_Val(pSplitString[2]);
                                }
                            }
                        }
                        // The service billing for the job is added to both running totals.
                        TtlSrvBil = TtlSrvBil + SrvTtl;
                        GrndTtlSrvBil = GrndTtlSrvBil + SrvTtl;                                              
                    }
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException odcee)
            {
                Sage.Diagnostics.Log.Exception(odcee, "", "");
                throw odcee;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException orrnfe)
            {
                Sage.Diagnostics.Log.Exception(orrnfe, "", "");
                throw orrnfe;
            }
            catch (System.Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                // Unexpected failures are logged, then rethrown as CustomErrorException with the
                // method name before the original message.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Dtl_06010461. " + e.Message);
            }
        }
    }
}
