/*
 * Builds a job budget balance report from the rows of the main report query, grouped by runs of
 * equal values in the second field. For each job in a group it runs three more queries on the same
 * connection: one sums bdglin.hrsbdg, one sums sbcgln.chghrs for change orders with status 1, and
 * one sums jobcst.csthrs. It then emits a detail row with current budget, changes, new budget,
 * cost, over-budget and under-budget columns, plus a drill-down link. Group subtotals and an
 * optional grand total follow, each given formula strings so ReportUtilities can recompute the
 * calculated columns. The header, flags and SQL come from GlobalValues, and PrintingStopLight is
 * used to abort.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
#endregion

namespace ZalriRix.Reporting
{
    #region ------------------------------------------------------- ProjectManagementReports Class ---
    public partial class ProjectManagementReports
    {
        #region --------------------------------------------------------- Object Reports          ---
        #region ------------------------------------------------------------------------ Rpt06010482 ---
        /// <summary>
        /// Lines in RptLns are used by index: 1 is the group head, 2 the job detail, 3 and 4 the
        /// subtotal caption and values, and 5 and 6 the grand total caption and values.
        /// </summary>
        public static void Rpt06010482(string[] RptLns, Controller drillDownController)
        {
            //------------
            decimal nSbc = 0M;
            // Per-job sums, zeroed only after that job's detail row is emitted: nJblbc holds
            // bdglin.hrsbdg, nJblcs holds the matching jobcst.csthrs, and nSbc (above) holds
            // sbcgln.chghrs.
            decimal nJblbc = 0M;
            decimal nJblcs = 0M;
            // Per-group accumulators whose names do not match their contents: nSbcjblbc sums job
            // costs (nJblcs), nSbcjblcs sums budgets (nJblbc), and nSbcjblbcjblcs sums change
            // amounts (nSbc).
            decimal nSbcjblbc = 0M;
            decimal nSbcjblcs = 0M;
            decimal nSbcjblbcjblcs = 0M;
            // Grand-total sum of the per-group change amounts; nTtl_Job_Bud_Cst and
            // nTtl_Job_Bng_Bil below hold the grand totals of group costs and group budgets.
            decimal nUnassLbrSbcAcm = 0M;
            // Receives Rpt_Chk_Scr's result; -1 stops the report before any query runs.
            decimal nRet = 0;
            //------------
            string[] cDet = new string[11];
            // Row buffers for the three per-job queries, read by index 1 (amount) and 2 (cost
            // code).
            string[] cJobBdg;
            string[] cSbLns;
            string[] cJobCst;
            string cFields = string.Empty;
            string cFlds = string.Empty;
            string sClcFlds = string.Empty;
            string sWhrFlds = string.Empty;
            string cBdgFlds = string.Empty;
            string cChgBdgFlds = string.Empty;
            string cUneFld = string.Empty;
            string cRptHdr = string.Empty;
            string cGetHdr = string.Empty;
            string cHdr = string.Empty;
            // Running header line count; Rpt_Usg_Str updates it by reference as rows are emitted.
            int nHdr = 0;
            string cTmp;
            //------------
            string[] cDetBS = new string[1];
            //------------
            int nCntLns = 0;
            //------------
            int nCnt = 0;
            // Group key of the current row and of the next row; the inner loop runs while they are
            // equal.
            decimal iSubNum = 0;
            decimal iNxtNum = 0;
            decimal nJobNum = 0;
            string cSql = string.Empty;
            int nCnt_Lup = 0;
            // Grand totals across all printed groups; they are printed only when RptCk2 is 0.
            decimal nTtl_Job_Bud_Cst = 0M;
            decimal nTtl_Job_Bng_Bil = 0M;
            // Set when the current group emitted at least one job row; it controls whether a
            // subtotal is printed for the group.
            bool bSom_Dtl = false;
            //------------
            string cCur_Bud = string.Empty;
            string cTtl_Chg = string.Empty;
            string cNew_Bud = string.Empty;
            string cTtl_Cst = string.Empty;
            string cClcFrm = string.Empty;
            string cWhrFlds = string.Empty;
            string cBStRpts = string.Empty;
            string cBStWhrFlds = string.Empty;
            // Passed by reference between GetBottomDetailRows and CodedReportMiracleWorker when
            // wiring each detail row's drill-down.
            int nAddCnt = 0;
            //------------

            // Set incoming parameters
            mDrillDownController = drillDownController;

            // Hook To DrillDown Checkbox
            DDManager.SetReportCheckBox1(GlobalValues.RptCk1);
            // Becomes true once any group subtotal is printed, so the grand total is skipped when
            // every group was empty.
            bool bFirst = false;
            // The report selection is saved here and written back after output, so the global
            // filter is left unchanged.
            string sSavePOFilter = GlobalValues.RepSel;
            // Select Start
            try
            {
                // One connection serves the main query and every per-job query, and it is disposed
                // when the report finishes or throws.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The field list covers every column the report and its sub-queries touch, so
                    // Rpt_Chk_Scr can validate it before the main SQL runs.
                    cFields = "actrec.recnum,actrec.jobnme,actrec.status";
                    cFields = cFields + ",jobcst.recnum,jobcst.trndte,jobcst.cstcde,jobcst.csttyp,jobcst.csthrs,jobcst.jobnum,jobcst.status";
                    cFields = cFields + ",bdglin.hrsbdg,bdglin.cstcde";
                    cFields = cFields + ",sbcgln.cstcde,sbcgln.chghrs,prmchg.jobnum,prmchg.status";
                    cFields = cFields + ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.recnum";//Most Not Be In Order Where Standard Fields Cross Tables
                    sClcFlds = StandardReports.Rpt_Fld_Clc();
                    sWhrFlds = StandardReports.Rpt_Whr_Fld();
                    // Calculated and where-clause fields from StandardReports are appended so they
                    // are checked together with the fixed list.
                    cFields = cFields + sClcFlds + sWhrFlds;
                    nRet = StandardReports.Rpt_Chk_Scr(ref cFields);
                    if (nRet == -1)
                    {
                        // A red stop light tells the caller that the report was cancelled or not
                        // produced.
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // Beginning Check
                    cRptHdr = GlobalValues.RptHdr;
                    // cRptHdr keeps the full header text for output, while cGetHdr is a copy that
                    // the loop below consumes.
                    cGetHdr = GlobalValues.RptHdr;

                    // Each pass removes one entry from cGetHdr: a numeric value read up to a tab
                    // is added to nHdr, and the rest up to CrtLnf is skipped. The loop ends when
                    // the copy is empty.
                    while (cGetHdr.Length > 0)
                    {
                        nHdr = (int)decimal.Add(nHdr, MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref cGetHdr, "\t")));
                        cHdr = MBString.Str_Nxt_Str(2, ref cGetHdr, GlobalValues.CrtLnf);
                    }
                    // The starting header count is kept so it can be restored after each per-group
                    // report end when RptCk2 is 1.
                    nCntLns = nHdr;
                    // Execute Main Select
                    cTmp = string.Empty;
                    cSql = GlobalValues.RptSql;
                    // ReadData overwrites cFields with the field list of the actual result, which
                    // then sizes the row buffer below.
                    RowData oRowData = connection.ReadData(cSql,false,out cFields,false,false);
                    List<string> listRows = oRowData.GetFieldData();
                    int nCnt_FldScr = MBString.Str_Ins_Cnt(cFields, ",") + 1;
                    // Sized from the comma count plus one; ConvertToStringArray replaces the array
                    // for each row anyway.
                    cDetBS = new string[nCnt_FldScr + 1];
                    
                    nCnt = listRows.Count;
                    if (nCnt > 0)
                    {
                        nCnt_Lup = 0;
                        // Calculated Columns
                        cCur_Bud = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;
                        // Formula for the calculated columns: newbud is curbud plus ttlchg, balnce
                        // is the cost above the new budget, and undbdg is the new budget above the
                        // cost. Each part is 0 when its side is not larger. CHR164 separates a
                        // target field from its expression, and CHR177 separates the formulas.
                        cTtl_Chg = GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
                        cTtl_Cst = GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;
                        cNew_Bud = "acrinv*newbud" + GlobalValues.CHR164 + cCur_Bud + "+" + cTtl_Chg;
                        cClcFrm = cNew_Bud + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + "IF(" + cTtl_Cst + " > " + cCur_Bud + "+" + cTtl_Chg + "," + cTtl_Cst + "- (" + cCur_Bud + "+" + cTtl_Chg + "), 0)";
                        cClcFrm = cClcFrm + GlobalValues.CHR177 + "acrinv*undbdg" + GlobalValues.CHR164 + "IF(" + cCur_Bud + "+" + cTtl_Chg + " > " + cTtl_Cst + "," + cCur_Bud + "+" + cTtl_Chg + "-" + cTtl_Cst + ", 0)";
                        // Outer loop, one pass per group; nCnt_Lup is advanced only by the inner
                        // loop, which reads ahead to the next row.
                        while (nCnt_Lup < listRows.Count)
                        {
                            cDetBS = MBString.ConvertToStringArray(listRows[nCnt_Lup]);
                            bSom_Dtl = false;
                            // Lets the UI process events such as a cancel, which would set the
                            // stop light. The check runs once per group, not once per job.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }

                            // Grouping relies on rows with the same key arriving one after
                            // another; a key that shows up again later starts a new group with its
                            // own head and subtotal.
                            iSubNum = MBString.Str_Num_Val(cDetBS[1]);
                            iNxtNum = iSubNum;
                            if (0 == iSubNum)
                            {
                                // The group label is stored in cDet[1] so the head row printed on
                                // the group's first emitted job shows it. For example, key 12 with
                                // name "North" gives "12 - North".
                                cDet[1] = "0 - None";
                            }
                            else
                            {
                                cDet[1] = iSubNum.ToString() + " - " + cDetBS[2];
                            }
                            // Per-group state: whether the head was printed, and the first and
                            // last drill-down GUIDs of the current budget, change and cost cells,
                            // used to build SUM ranges for the subtotal.
                            bool bTableDefsPrinted = false;
                            string cGetJobDetGuids = string.Empty;
                            string cFrstGUID = string.Empty;
                            string cLstGUID = string.Empty;
                            string cBStFrst = string.Empty;
                            string cBStLst = string.Empty;
                            string cFABFrst = string.Empty;
                            string cFABLst = string.Empty;
                            bool bSubTotal = false;
                            while (iSubNum == iNxtNum)
                            {
                                nJobNum = MBString.Str_Num_Val(cDetBS[3]);
                                string csJbnme = cDetBS[4];
                                // Cost codes found in this job's budget and approved change lines;
                                // cost rows are counted only for these codes unless RptCk1 is 1.
                                var hsLscCost = new HashSet<decimal>();
                                // JobBdg
                                // For Job/Change Order Bud And Chg All Standard Cost Codes
                                // Standard Cst Cde
                                cBdgFlds = "bdglin.hrsbdg,bdglin.cstcde";
                                // Budget lines for the job with a positive cost code and nonzero
                                // hrsbdg, summed into nJblbc.
                                cFlds = "Select " + cBdgFlds + " From bdglin Where recnum = " + nJobNum.ToString() + " And CstCde > 0 And bdglin.hrsbdg <> 0";
                                cJobBdg = new string[2];
                                cFlds = cFlds + " Order By bdglin.cstcde";
                                RowData oData = connection.ReadData(cFlds);
                                List<string> listData = oData.GetFieldData();
                                foreach(string aData in listData)
                                {
                                    cJobBdg = MBString.ConvertToStringArray(aData);
                                    nJblbc = nJblbc + MBString.Str_Num_Val(cJobBdg[1]);
                                    if (!hsLscCost.Contains(MBString.Str_Num_Val(cJobBdg[2])))
                                    {
                                        hsLscCost.Add(MBString.Str_Num_Val(cJobBdg[2]));
                                    }
                                }
                                // ChgBdg
                                // For Job/Change Orders Bud And Chg All Standard Cost Codes
                                // Standard Cst Cde
                                cChgBdgFlds = "sbcgln.chghrs,sbcgln.cstcde";
                                // Change lines whose change order belongs to this job and has
                                // status 1, with nonzero chghrs and cost code, are summed into
                                // nSbc and add their codes to the set.
                                cFlds = "Select " + cChgBdgFlds + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum"
                                        + " Where prmchg.jobnum = " + nJobNum.ToString() + " And prmchg.status = 1"
                                        + " And sbcgln.chghrs <> 0 And sbcgln.cstcde <> 0";
                                cSbLns = new string[2];
                                oData = connection.ReadData(cFlds);
                                listData = oData.GetFieldData();
                                foreach (string aData in listData)
                                {
                                    cSbLns = MBString.ConvertToStringArray(aData);
                                    nSbc = nSbc + MBString.Str_Num_Val(cSbLns[1]);
                                    if (!hsLscCost.Contains(MBString.Str_Num_Val(cSbLns[2])))
                                    {
                                        hsLscCost.Add(MBString.Str_Num_Val(cSbLns[2]));
                                    }
                                }
                                // Jcs
                                cUneFld = "jobcst.csthrs,jobcst.cstcde";
                                // Job cost rows with status 1 and csttyp 2 are read; only those
                                // whose cost code is in the set, or all of them when RptCk1 is 1,
                                // are added to nJblcs.
                                cFlds = "Select " + cUneFld + " From JobCst Where status = 1 and csttyp = 2 And jobnum = " + nJobNum.ToString();
                                // collect JCS Hours into an array and then enumerate it.
                                cJobCst = new string[2];
                                cFlds = cFlds + " Order By jobcst.recnum";
                                oData = connection.ReadData(cFlds); 
                                listData = oData.GetFieldData();
                                foreach (string aData in listData)
                                {
                                    cJobCst = MBString.ConvertToStringArray(aData);
                                    // For example, with budget codes {100, 200} and RptCk1 0, a
                                    // cost row on code 300 is ignored. With RptCk1 1 it is
                                    // counted.
                                    if (hsLscCost.Contains(MBString.Str_Num_Val(cJobCst[2])) || GlobalValues.RptCk1 == 1)
                                    {
                                        nJblcs = nJblcs + MBString.Str_Num_Val(cJobCst[1]);
                                    }
                                }
                                // Determine Bud/Chg Needed
                                if (nSbc != 0 || nJblbc != 0 || (nJblcs != 0 && GlobalValues.RptCk1 == 1))
                                {
                                    bSom_Dtl = true;
                                    if (!bTableDefsPrinted)
                                    {
                                        // Print Head
                                        ReportUtilities.Rpt_Usg_Str(connection, "actrec*supvsr", RptLns[1], cDet, ref cRptHdr, ref nHdr, ref GlobalValues.RptHdr, PageObject.eRowType.Head);
                                        // The head must print before cDet[1] is overwritten with
                                        // the job label below, because it uses the group label
                                        // currently held there.
                                        bTableDefsPrinted = true;
                                    }
                                    nSbcjblbc = nSbcjblbc + nJblcs;
                                    nSbcjblcs = nSbcjblcs + nJblbc;
                                    nSbcjblbcjblcs = nSbcjblbcjblcs + nSbc;
                                    // Columns: 2 budget, 3 changes, 4 new budget, 5 cost, 6 cost
                                    // over the new budget, 7 new budget over the cost. Example:
                                    // budget 100, change 20, cost 150 give new budget 120, column
                                    // 6 = 30, and column 7 blank.
                                    cDet[1] = nJobNum.ToString() + " - " + csJbnme;
                                    cDet[2] = MBString.Str_Fmt_Num(nJblbc);
                                    cDet[3] = MBString.Str_Fmt_Num(nSbc);
                                    cDet[4] = MBString.Str_Fmt_Num(nJblbc + nSbc);
                                    cDet[5] = MBString.Str_Fmt_Num(nJblcs);
                                    cDet[6] = string.Empty;
                                    if (nJblcs > (nJblbc + nSbc))
                                    {
                                        cDet[6] = MBString.Str_Fmt_Num(nJblcs - (nJblbc + nSbc));
                                    }
                                    cDet[7] = string.Empty;
                                    if (nJblcs < (nJblbc + nSbc))
                                    {
                                        cDet[7] = MBString.Str_Fmt_Num(nJblbc + nSbc - nJblcs);
                                    }
                                    // The calculated-field list and cClcFrm let the page engine
                                    // recompute newbud, balnce and undbdg for this row.
                                    ReportUtilities.Rpt_Usg_Str(connection, "actrec*jobnme,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", RptLns[2], cDet, ref cRptHdr, ref nHdr, ref GlobalValues.RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", cClcFrm, PageObject.eRowType.Detail);
                                    // Reads the GUIDs of the cells just emitted as a comma list.
                                    // Entries one, two and four are kept as the curbud, ttlchg and
                                    // ttlcst cells, and the third (newbud) is consumed and
                                    // dropped.
                                    cGetJobDetGuids = ReportUtilities.GetLastReportGUIDs(6);
                                    if (cGetJobDetGuids.Length > 0)
                                    {
                                        // The first job of the group sets both range ends; later
                                        // jobs move only the last ends, so each range spans the
                                        // group's first through last detail rows.
                                        if (!bSubTotal)
                                        {
                                            bSubTotal = true;
                                            cFrstGUID = MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            cLstGUID = cFrstGUID;
                                            cBStFrst = MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            cBStLst = cBStFrst;
                                            MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            cFABFrst = MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            cFABLst = cFABFrst;
                                        }
                                        else
                                        {
                                            cLstGUID = MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            cBStLst = MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                            cFABLst = MBString.Str_Nxt_Stx(ref cGetJobDetGuids, ",");
                                        }
                                    }
                                    // The drill-down for this row is bound to the job number and
                                    // the 06010481.RPF report file.
                                    cBStRpts = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, cRptHdr, ref nAddCnt);
                                    cBStWhrFlds = "jobcst.jobnum = " + nJobNum.ToString();
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], cBStRpts, mDrillDownController, ref nAddCnt, "acrinv*jobnme", "actrec*jobnme", "06010481.RPF", cBStWhrFlds, false);
                                    // The per-job sums are zeroed only when a row was emitted.
                                    nJblbc = 0;
                                    nSbc = 0;
                                    nJblcs = 0;
                                }
                                // Next Record
                                nCnt_Lup++;
                                // Reads ahead to the next row's group key; -1 marks the end of the
                                // data and ends the inner loop.
                                if (nCnt_Lup == listRows.Count)
                                {
                                    iNxtNum = -1;
                                }
                                else
                                {
                                    cDetBS = MBString.ConvertToStringArray(listRows[nCnt_Lup]);
                                    iNxtNum = MBString.Str_Num_Val(cDetBS[1]);
                                }
                            }
                            if (bSom_Dtl)
                            {
                                // Group sums roll into the grand totals. The accumulator names
                                // differ: budgets go to nTtl_Job_Bng_Bil and costs go to
                                // nTtl_Job_Bud_Cst.
                                nTtl_Job_Bud_Cst = nTtl_Job_Bud_Cst + nSbcjblbc;
                                nTtl_Job_Bng_Bil = nTtl_Job_Bng_Bil + nSbcjblcs;
                                nUnassLbrSbcAcm = nUnassLbrSbcAcm + nSbcjblbcjblcs;
                                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[3], cDet, ref cRptHdr, ref nHdr, ref GlobalValues.RptHdr);
                                // Subtotal columns move one place left of the detail layout
                                // because there is no job label: 1 budget, 2 changes, 3 new
                                // budget, 4 cost, 5 over, 6 under.
                                cDet[1] = MBString.Str_Fmt_Num(nSbcjblcs);
                                cDet[2] = MBString.Str_Fmt_Num(nSbcjblbcjblcs);
                                cDet[3] = MBString.Str_Fmt_Num((nSbcjblcs + nSbcjblbcjblcs));
                                cDet[4] = MBString.Str_Fmt_Num(nSbcjblbc);
                                cDet[5] = string.Empty;
                                if (nSbcjblbc > (nSbcjblcs + nSbcjblbcjblcs))
                                {
                                    cDet[5] = MBString.Str_Fmt_Num((nSbcjblbc - (nSbcjblcs + nSbcjblbcjblcs)));
                                }
                                cDet[6] = string.Empty;
                                if (nSbcjblbc < (nSbcjblcs + nSbcjblbcjblcs))
                                {
                                    cDet[6] = MBString.Str_Fmt_Num((nSbcjblcs + nSbcjblbcjblcs - nSbcjblbc));
                                }
                                cWhrFlds = string.Empty;
                                // When GUIDs were recorded, the subtotal formula keeps cClcFrm and
                                // adds SUM ranges over the detail cells for curbud, ttlchg and
                                // ttlcst. Otherwise an empty formula string is passed.
                                if (cFrstGUID.Length > 0)
                                {
                                    // Using Condition Fld = Value Program
                                    cWhrFlds = cClcFrm;
                                    cWhrFlds = cWhrFlds + GlobalValues.CHR177 + "acrinv*curbud" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + cFrstGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + cLstGUID + GlobalValues.CHR167 + ")";
                                    cWhrFlds = cWhrFlds + GlobalValues.CHR177 + "acrinv*ttlchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + cBStFrst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + cBStLst + GlobalValues.CHR167 + ")";
                                    cWhrFlds = cWhrFlds + GlobalValues.CHR177 + "acrinv*ttlcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + cFABFrst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + cFABLst + GlobalValues.CHR167 + ")";
                                }
                                ReportUtilities.Rpt_Usg_Str(connection, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", RptLns[4], cDet, ref cRptHdr, ref nHdr, ref GlobalValues.RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", cWhrFlds, PageObject.eRowType.Total);
                                bFirst = true;
                                // When RptCk2 is 1, each group ends its own report, and the header
                                // count and text are reset to their starting values for the next
                                // group.
                                if (GlobalValues.RptCk2 == 1)
                                {
                                    ReportUtilities.Rpt_End_Rpt(connection, ref cRptHdr);
                                    nHdr = nCntLns;
                                    cRptHdr = GlobalValues.RptHdr;
                                }
                            }
                            // Group accumulators and GUID ranges are cleared whether or not the
                            // group printed, so nothing carries into the next group.
                            nSbcjblcs = 0;
                            nSbcjblbcjblcs = 0;
                            nSbcjblbc = 0;
                            cFrstGUID = string.Empty;
                            cLstGUID = string.Empty;
                            cBStFrst = string.Empty;
                            cBStLst = string.Empty;
                            cFABFrst = string.Empty;
                            cFABLst = string.Empty;
                        }
                        // The grand total and the single report end are produced only when groups
                        // are not ended one by one.
                        if (GlobalValues.RptCk2 == 0)
                        {
                            if (bFirst)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[5], cDet, ref cRptHdr, ref nHdr, ref GlobalValues.RptHdr);
                                // Same column layout as the subtotal, but the grand total uses
                                // cClcFrm without SUM ranges, so only the derived columns are
                                // recomputed.
                                cDet[1] = MBString.Str_Fmt_Num(nTtl_Job_Bng_Bil);
                                cDet[2] = MBString.Str_Fmt_Num(nUnassLbrSbcAcm);
                                cDet[3] = MBString.Str_Fmt_Num(nTtl_Job_Bng_Bil + nUnassLbrSbcAcm);
                                cDet[4] = MBString.Str_Fmt_Num(nTtl_Job_Bud_Cst);
                                cDet[5] = string.Empty;
                                if (nTtl_Job_Bud_Cst > (nTtl_Job_Bng_Bil + nUnassLbrSbcAcm))
                                {
                                    cDet[5] = MBString.Str_Fmt_Num(nTtl_Job_Bud_Cst - (nTtl_Job_Bng_Bil + nUnassLbrSbcAcm));
                                }
                                cDet[6] = string.Empty;
                                if (nTtl_Job_Bud_Cst < (nTtl_Job_Bng_Bil + nUnassLbrSbcAcm))
                                {
                                    cDet[6] = MBString.Str_Fmt_Num(nTtl_Job_Bng_Bil + nUnassLbrSbcAcm - nTtl_Job_Bud_Cst);
                                }
                                ReportUtilities.Rpt_Usg_Str(connection, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", RptLns[6], cDet, ref cRptHdr, ref nHdr, ref GlobalValues.RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,acrinv*balnce,acrinv*undbdg", cClcFrm, PageObject.eRowType.GrandTotal);
                            }
                            ReportUtilities.Rpt_End_Rpt(connection, ref cRptHdr);
                        }
                        // Restored only on this path; the early returns and the exceptions leave
                        // GlobalValues.RepSel as it is.
                        GlobalValues.RepSel = sSavePOFilter;
                    }
                    else
                    {
                        // An empty main query turns the stop light red and raises
                        // NoRecordsFoundException, which the catch below logs and rethrows.
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                }
            }
            catch (CustomErrorException e)
            {
                // Report and no-records exceptions are logged and passed on unchanged in type.
                Sage.Diagnostics.Log.Exception(e, string.Empty, string.Empty);
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Sage.Diagnostics.Log.Exception(e, string.Empty, string.Empty);
                throw e;
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, string.Empty, string.Empty);
                // Any other exception is logged and wrapped in CustomErrorException, with the
                // method name added before the original message.
                throw new CustomErrorException("Error in Rpt06010482. " + e.Message);
            }
        }
        #endregion
        #region ------------------------------------------------------------------------ Rpt06030041 ---
/// <summary>
/// Forwards to the overload that takes a drill-down controller, passing null.
/// </summary>
public static void Rpt06030041(string[] RptLns)
{
	Rpt06030041(RptLns, null);
}
#endregion
#endregion
}
#endregion
}
