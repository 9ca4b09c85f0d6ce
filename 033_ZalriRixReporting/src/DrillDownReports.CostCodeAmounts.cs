/*
 * Totals the committed and pending amounts booked against one job cost code for drill-down
 * reports: purchase order lines, change orders, subcontract lines, posted subcontract job costs
 * and uncomputed payroll. It also prints a ledger account balance list with optional drill-down
 * rows. Each reader builds a SQL string from the job, cost code and optional phase, reads rows
 * through MiddleMan_Extensions.ReadData, splits each row and accumulates into ref parameters.
 * Shorter overloads forward to fuller ones and discard the detail text and tax totals.
 * GlobalValues.IsCanadaVersion decides whether PST or sales tax applies. The change order readers
 * reset their totals, while the PO, subcontract, job cost and payroll readers add onto whatever
 * the caller passes.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.BusinessLogic;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
            /// <summary>
            /// Short form of the PO reader. It supplies a throwaway detail string, turns off the
            /// cancelled-only mode, and folds the PST collected by the full reader into
            /// curPOAmount. curPOAmount and curPOSalesTax keep any value the caller passed in and
            /// are added to.
            /// </summary>
            private static void Read_PO_Amounts_For_CostCode(Connection connection, decimal CurJob, decimal curCstCde, ref decimal curPOAmount,
                                           int intInclSales, ref decimal curPOSalesTax,
                                                        int intByPhase, decimal curPhase)
            {
                string strPOLines = "";
                decimal poPSTAmount = 0;
                Read_PO_Amounts_For_CostCode(connection, CurJob, curCstCde, ref curPOAmount, intInclSales, ref curPOSalesTax,
                                                   intByPhase, curPhase, ref strPOLines, false, ref poPSTAmount);
                // The full reader keeps PST apart from curPOAmount, so this overload adds it back.
                // Callers of this form therefore get a PO total that includes PST.
                curPOAmount = curPOAmount + poPSTAmount;
            }

            /// <summary>
            /// Sums the open value of purchase order lines for a cost code. Each line's remaining
            /// quantity times its price is added to curPOAmount. It also builds one tab-separated
            /// detail line per counted PO line in strPOLines, and adds PST (Canada) or sales tax
            /// (otherwise) into poPSTAMount and curPOSalesTax. Only strPOLines is cleared here; the
            /// numeric ref values are added to.
            /// </summary>
            private static void Read_PO_Amounts_For_CostCode(Connection connection, decimal CurJob, decimal curCstCde, ref decimal curPOAmount,
                                int intInclSales, ref decimal curPOSalesTax,
                                int intByPhase, decimal curPhase, ref string strPOLines, bool blnReduceQuantityByCancelledOnly,
                                ref decimal poPSTAMount
                                )
            {
                decimal curFldVal = 0;
                decimal curTaxDs = 0;
                decimal curTaxable = 0;
                decimal PSTAmount = 0;
                decimal curCurPopamt=0;
                bool isTaxable = false;
                bool isPSTTaxable = false;
                strPOLines = "";
                // The row indexes used below follow this select order starting at 1: linqty is 1,
                // rcvdte 2, cancel 3, linprc 4, recnum 5, taxdst 6, gstsbj 7, pstsbj 8, vndnum 9
                // and taxabl 10. That is why the array is sized 11.
                string strSelFlds = "pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum,pcorln.taxabl";
                // Joins PO lines to their headers for this job and cost code. Only headers with
                // status below 5 are read.
                string strSQL = "Select " + strSelFlds + " from pcorln,pchord,pcorln Inner Join " +
                                "pchord On pchord.recnum = pcorln.recnum Where " +
                                "pchord.jobnum = " + CurJob.ToString() +
                                " And pcorln.cstcde = " + curCstCde.ToString() + " And pchord.status < 5";
                // Phase filtering applies only when intByPhase is exactly 1; any other value reads
                // every phase.
                if (intByPhase == 1)
                {
                    strSQL = strSQL + " And pchord.phsnum = " + curPhase.ToString();
                }
                // Ordering by PO record number keeps the detail lines grouped by purchase order.
                strSQL += " Order by pchord.recnum";
                string[] strSFlds = new string[11];
                RowData rowGl = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsGl = rowGl.GetFieldData();
                foreach (string row in rowsGl)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    // Reset for each row, so a line with zero linqty keeps curFldVal at 0 and is
                    // skipped by the check below.
                    curFldVal = 0;
                    if (MBString.Str_Num_Val(strSFlds[1]) != 0)
                    {
                        // Example with linqty 10, column 2 equal to 4, cancel 1 and linprc 5.
                        // Cancelled-only mode gives (10 - 1) * 5 = 45. The normal mode also
                        // subtracts column 2, giving (10 - 4 - 1) * 5 = 25.
                        if (blnReduceQuantityByCancelledOnly == true)
                        {
                            curFldVal = MBString.Str_Num_Val(strSFlds[1]) - MBString.Str_Num_Val(strSFlds[3]);
                        }
                        else
                            curFldVal = MBString.Str_Num_Val(strSFlds[1]) - MBString.Str_Num_Val(strSFlds[2]) - MBString.Str_Num_Val(strSFlds[3]);
                    }
                    // Math.Abs lets a negative remaining quantity through as well, so
                    // over-received or over-cancelled lines reduce the total instead of being
                    // ignored.
                    if (Math.Abs(curFldVal) > 0)
                    {
                        curCurPopamt = curFldVal * MBString.Str_Num_Val(strSFlds[4]);
                        curPOAmount =  curPOAmount + curCurPopamt;
                        // The detail columns match the quantity formula. Cancelled-only mode
                        // writes recnum, linqty, cancel and linprc. The normal mode also writes
                        // column 2 between linqty and cancel.
                        if (blnReduceQuantityByCancelledOnly == true)
                        {
                            strPOLines = strPOLines + strSFlds[5] + "\t" + strSFlds[1] + "\t" + strSFlds[3] + "\t" + strSFlds[4];
                        }
                        else
                            strPOLines = strPOLines + strSFlds[5] + "\t" + strSFlds[1] + "\t" + strSFlds[2] + "\t" + strSFlds[3] + "\t" + strSFlds[4];
                        // In the Canadian branch only the pstsbj flag gates the PST calculation.
                        // The gstsbj flag is passed along to GetPST, together with vndnum (field
                        // 9) and this line's extended amount.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            isTaxable = (strSFlds[7].ToUpper() == "Y");
                            isPSTTaxable = (strSFlds[8].ToUpper() == "Y");
                            if (isPSTTaxable == true)
                            {
                                PSTAmount = ProjectManagementReports.GetPST(connection, MBString.Str_Num_Val(strSFlds[9]), curCurPopamt, isTaxable, isPSTTaxable);
                                // The PST amount becomes an extra tab column on the current detail
                                // line, before the line break is written.
                                strPOLines = strPOLines + "\t" + PSTAmount.ToString();
                                poPSTAMount =  poPSTAMount + PSTAmount;
                            }
                        }
                        // Sales tax is computed only when the caller asks for it and the build is
                        // not the Canadian one. Canadian lines never reach this block, so they get
                        // PST only.
                        if (intInclSales == 1 && !GlobalValues.IsCanadaVersion)
                        {
                            curTaxDs = MBString.Str_Num_Val(strSFlds[6]);
                            isTaxable = (strSFlds[10].ToUpper() == "Y");
                            // A line is taxed only when its header has a positive tax district and
                            // its own taxabl flag is Y. A district of 0 skips tax.
                            if (curTaxDs > 0 & isTaxable)
                            {
                                curTaxable = GetPOSalesTax(connection, curCurPopamt, CurJob,
                                                       curTaxDs);
                                strPOLines = strPOLines + "\t" + curTaxable.ToString();
                                curPOSalesTax = curPOSalesTax + curTaxable;
                            }
                        }
                        // Every counted PO line ends with the line break, whether or not tax
                        // columns were appended.
                        strPOLines = strPOLines + GlobalValues.CrtLnf;
                    }
                }
            }
            /// <summary>
            /// Only the tax district and the taxable amount reach JobWarnings.CalculateSalesTax;
            /// the job number is not used in the calculation.
            /// </summary>
            private static decimal GetPOSalesTax(Connection connection, decimal curTaxable, decimal CurJob,
                                     decimal curTaxDs)
        {
            return JobWarnings.CalculateSalesTax(connection, curTaxDs, curTaxable);
        }
            /// <summary>
            /// Sums bdgprc of approved (status 1) change order lines for a cost code and one cost
            /// type. curChangeAmount is reset to 0 first. rptPhase is not a number here: it is a
            /// ready-made SQL condition appended with And, and an empty string means no phase
            /// filter.
            /// </summary>
            private static void Read_Change_Order_Amount_For_CostCode_CostType(Connection connection,
                                                                               decimal rptJob, decimal rptCstCde, int rptCstTyp, ref decimal curChangeAmount, string rptPhase)
            {
                int curFldVal = 0;
                curChangeAmount = 0;
                string strSelFlds = "sbcgln.bdgprc,sbcgln.csttyp";
                string strSQL = "Select " + strSelFlds + " from sbcgln,prmchg,sbcgln Inner Join " +
                                "prmchg On prmchg.recnum = sbcgln.recnum Where " +
                                "prmchg.jobnum = " + rptJob.ToString() +
                                " And sbcgln.cstcde = " + rptCstCde.ToString() + " And prmchg.status = 1";
                if (rptPhase.Length > 0)
                {
                    strSQL = strSQL + " And " + rptPhase;
                }
                string[] strSFlds = new string[3];
                RowData rowGl = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsGl = rowGl.GetFieldData();
                foreach (string row in rowsGl)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    // Field 2 is csttyp. It is cast to int, so any fraction is truncated before
                    // the comparison.
                    curFldVal = (int)MBString.Str_Num_Val(strSFlds[2]);
                    // Cost type 5 also collects every type above 5. For example, with rptCstTyp 5,
                    // rows of type 5, 7 and 9 all count, while with rptCstTyp 3 only type 3 rows
                    // count.
                    if (curFldVal == rptCstTyp ||
                        (rptCstTyp == 5 && curFldVal > 5))
                    {
                        curChangeAmount = curChangeAmount + MBString.Str_Num_Val(strSFlds[1]);
                    }
                }
            }

        /// <summary>
        /// Returns the total bdgprc of change order lines for a job, cost code and exact cost type,
        /// filtered in SQL. onlyApprovedStatus limits the total to status 1. Otherwise every status
        /// below 5 counts. Types above 5 are not folded in here, unlike the method above.
        /// </summary>
        private static decimal Read_Change_Order_Amount_For_CostCode_CostType_StatusPassed(Connection connection, 
    decimal rptJob, decimal rptCstCde, int rptCstTyp, bool onlyApprovedStatus)
        {
            decimal changeOrderAmount = 0;

            string selectFlds = "sbcgln.bdgprc";
            string sql = "Select " + selectFlds + " from sbcgln,prmchg,sbcgln Inner Join " +
                            "prmchg On prmchg.recnum = sbcgln.recnum Where " +
                            "prmchg.jobnum = " + rptJob.ToString() +
                            " And sbcgln.cstcde = " + rptCstCde.ToString() +
                            " And sbcgln.csttyp = " + rptCstTyp.ToString();

            if (onlyApprovedStatus)
            {
                sql += " And prmchg.status = 1";
            }
            else
                sql += " And prmchg.status < 5";

            string[] fields = new string[2];
            RowData rowGl = MiddleMan_Extensions.ReadData(connection, sql);
            List<string> rowsGl = rowGl.GetFieldData();
            foreach (string row in rowsGl)
            {
                fields = MBString.ConvertToStringArray(row);
                // Only bdgprc is selected, so field 1 is the whole row. An empty result returns 0.
                changeOrderAmount += MBString.Str_Num_Val(fields[1]);
            }
            return changeOrderAmount;
        }

            /// <summary>
            /// Convenience form that drops the subcontract share. It passes a local to the fuller
            /// overload and returns only curChangeAmount.
            /// </summary>
            private static void Read_Change_Order_Amount_For_CostCode(Connection connection, 
                                              decimal rptJob, decimal rptCstCde, 
                                              int intIncludeChanges, ref decimal curChangeAmount, 
                                              int intByPhase, decimal rptPhase, bool blnOnlyOpenStatus)
            {
                decimal curSubcontractChangeAmount = 0;
                Read_Change_Order_Amount_For_CostCode(connection , rptJob , rptCstCde, 
                    intIncludeChanges, ref curChangeAmount, intByPhase, rptPhase, blnOnlyOpenStatus, ref curSubcontractChangeAmount);
            }

        /// <summary>
        /// Middle overload that returns the change order total and the subcontract share. It
        /// discards the PST total and the Canadian detail lines built by the full reader.
        /// </summary>
        private static void Read_Change_Order_Amount_For_CostCode(Connection connection,
                                          decimal rptJob, decimal rptCstCde,
                                          int intIncludeChanges, ref decimal curChangeAmount,
                                          int intByPhase, decimal rptPhase, bool blnOnlyOpenStatus,
                                                                  ref decimal curSubcontractChangeAmount)
        {
            decimal subcontractPSTAmount = 0;
            string subcontractChangeLines = "";
            Read_Change_Order_Amount_For_CostCode(connection, rptJob, rptCstCde,
                intIncludeChanges, ref curChangeAmount, intByPhase, rptPhase, blnOnlyOpenStatus, 
                                 ref curSubcontractChangeAmount, ref subcontractPSTAmount,
                                 ref subcontractChangeLines);
        }

        /// <summary>
        /// Totals change order lines for a cost code into curChangeAmount, and the subset tied to a
        /// vendor contact into curSubcontractChangeAmount. In the Canadian build it also appends
        /// detail lines and PST for that subset. Both amount totals are reset here.
        /// subcontractChangePSTAmount and subcontractChangeLines are appended to, not cleared.
        /// </summary>
        private static void Read_Change_Order_Amount_For_CostCode(Connection connection, decimal rptJob, decimal rptCstCde, int intIncludeChanges, ref decimal curChangeAmount, int intByPhase, decimal rptPhase, bool blnOnlyOpenStatus, 
                                                                  ref decimal curSubcontractChangeAmount, ref decimal subcontractChangePSTAmount,
                                                                  ref string subcontractChangeLines)
            {
                bool include = false;
                curChangeAmount = 0;
                curSubcontractChangeAmount = 0;
                // Index order is bdgprc 1, status 2, vndctc 3, upgrde 4, vndnum 5, linref 6,
                // recnum 7, chgnum 8, chgdte 9 and dscrpt 10.
                string selectFlds = "sbcgln.bdgprc,prmchg.status,sbcgln.vndctc,prmchg.upgrde,sbcgln.vndnum,sbcgln.linref,prmchg.recnum,prmchg.chgnum,sbcgln.chgdte,sbcgln.dscrpt";
                string sql = "Select " + selectFlds + " from sbcgln,prmchg,sbcgln Inner Join " +
                                "prmchg On prmchg.recnum = sbcgln.recnum Where " +
                    "prmchg.jobnum = " + rptJob.ToString() +
                                " And sbcgln.cstcde = " + rptCstCde.ToString() + " And prmchg.status < 5";
                // Phase filtering uses rptPhase as a number here, and only when intByPhase is 1.
                if (intByPhase == 1)
                {
                    sql = sql + " And prmchg.phsnum = " + rptPhase.ToString();
                }
                string[] fieldArrays = new string[11];
                RowData rowData = MiddleMan_Extensions.ReadData(connection, sql);
                List<string> rows = rowData.GetFieldData();
                foreach (string row in rows)
                {
                    fieldArrays = MBString.ConvertToStringArray(row);
                    include = false;
                    // This mode keeps only status 1 rows. Such a row counts toward curChangeAmount
                    // only when upgrde is 0, yet it still qualifies for the subcontract share
                    // below whatever upgrde holds.
                    if (blnOnlyOpenStatus == true)
                    {
                        if (MBString.Str_Num_Val(fieldArrays[2]) == 1)
                        {
                            include = true;
                            if (MBString.Str_Num_Val(fieldArrays[4]) == 0)
                                curChangeAmount = curChangeAmount + MBString.Str_Num_Val(fieldArrays[1]);
                        }
                    }
                    else
                    {
                        // Otherwise every row below status 5 counts, except that status 2 rows are
                        // dropped unless intIncludeChanges is 1. For example, with
                        // intIncludeChanges 0, rows of status 1, 3 and 4 are summed and status 2
                        // rows are skipped.
                        if (intIncludeChanges == 1 || MBString.Str_Num_Val(fieldArrays[2]) != 2)
                        {
                            include = true;
                            curChangeAmount = curChangeAmount + MBString.Str_Num_Val(fieldArrays[1]);
                        }
                    }

                    // A non-blank vndctc marks the line as a subcontract change. Its bdgprc is
                    // added to the subcontract share even when the upgrde rule above kept it out
                    // of curChangeAmount.
                    if (include == true && fieldArrays[3].Trim().Length > 0)
                    {
                        curSubcontractChangeAmount =
                            curSubcontractChangeAmount + MBString.Str_Num_Val(fieldArrays[1]);
                        if (GlobalValues.IsCanadaVersion)
                        {
                            string strStatus = string.Empty;
                            // Turns the numeric status into a label for the detail line. Any
                            // status outside 1 to 4 leaves the label empty.
                            switch ((int)MBString.Str_Num_Val(fieldArrays[2]))
                            {
                                case 1:
                                    strStatus = "Approved";
                                    break;
                                case 2:
                                    strStatus = "Open";
                                    break;
                                case 3:
                                    strStatus = "Review";
                                    break;
                                case 4:
                                    strStatus = "Disputed";
                                    break;
                            }
                            // Detail columns are chgnum, chgdte, dscrpt, the status label and
                            // bdgprc. A PST column may follow.
                            subcontractChangeLines = subcontractChangeLines + fieldArrays[7]
                              + "\t" + fieldArrays[8] + "\t" + fieldArrays[9]
                              + "\t" + fieldArrays[10] + "\t" + strStatus
                              + "\t" + fieldArrays[1];

                            // PST flags come from the subcontract line whose linref matches this
                            // change line. A blank linref skips the lookup, so no PST is added for
                            // that line.
                            if (fieldArrays[6].Length > 0)
                            {
                                string poLine = MiddleMan.GetField(connection, "sbcnln", "gstsbj,pstsbj", fieldArrays[6], "linref");
                                // GetField returns the two flags as one tab-separated string.
                                // Str_Nxt_Stx is called twice to take them in select order: gstsbj
                                // first, then pstsbj.
                                bool taxableGST = MBString.Str_Nxt_Stx(ref poLine, "\t").ToUpper() == "Y";
                                bool taxablePST = MBString.Str_Nxt_Stx(ref poLine, "\t").ToUpper() == "Y";
                                if (taxablePST == true)
                                {
                                    decimal PSTAmount = ProjectManagementReports.GetPST(connection, MBString.Str_Num_Val(fieldArrays[5]), MBString.Str_Num_Val(fieldArrays[1]), taxableGST, taxablePST);
                                    // PST raises the subcontract share itself and is also tracked
                                    // on its own in subcontractChangePSTAmount. curChangeAmount
                                    // does not include it.
                                    curSubcontractChangeAmount = curSubcontractChangeAmount + PSTAmount;
                                    subcontractChangePSTAmount = subcontractChangePSTAmount + PSTAmount;
                                    subcontractChangeLines = subcontractChangeLines + "\t" + PSTAmount.ToString();
                                }
                            }
                            // Each Canadian subcontract change line ends with a line break, with
                            // or without the PST column.
                            subcontractChangeLines = subcontractChangeLines + GlobalValues.CrtLnf;
                        }
                    }
                }
            }
            /// <summary>
            /// Short form of the subcontract reader. It discards the PST total and the detail text,
            /// but curSubcontractAmount still includes PST in the Canadian build.
            /// </summary>
            private static void Read_Subcontract_Amount_For_CostCode(Connection connection, decimal CurJob,
                                                                     decimal curCstCde, ref decimal curSubcontractAmount,
                                                                     int intByPhase, decimal curPhase)
            {
                decimal amount = 0;
                string subcontractLines = string.Empty;
                Read_Subcontract_Amount_For_CostCode(connection, CurJob, curCstCde, ref curSubcontractAmount, intByPhase, curPhase,
                    ref amount, ref subcontractLines);
            }
            /// <summary>
            /// Sums subcontract line amounts for a cost code, skipping subcontracts with status 2,
            /// and appends one detail line per row. In the Canadian build PST is added both to
            /// curSubcontractAmount and to subcontractPSTAmount. None of the ref values are cleared
            /// here.
            /// </summary>
            private static void Read_Subcontract_Amount_For_CostCode(Connection connection, decimal CurJob,
                                                                     decimal curCstCde, ref decimal curSubcontractAmount,
                                                                     int intByPhase, decimal curPhase, ref decimal subcontractPSTAmount, ref string subcontractLines)
            {
                // Index order is amount 1, vndnum 2, gstsbj 3, pstsbj 4, recnum 5, ctcnum 6 and
                // contyp 7.
                string strSelFlds = "sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj,subcon.recnum,subcon.ctcnum,subcon.contyp";
                string strSQL = "Select " + strSelFlds + " from sbcnln,subcon,sbcnln Inner Join " +
                                "subcon On subcon.recnum = sbcnln.recnum Where " +
                                "subcon.jobnum = " + CurJob.ToString() + " And subcon.status <> 2" +
                                " And sbcnln.CstCde = " + curCstCde.ToString();
                if (intByPhase == 1)
                {
                    strSQL = strSQL + " And subcon.phsnum = " + curPhase.ToString();
                }
                string[] strSFlds = new string[8];
                RowData rowGl = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsGl = rowGl.GetFieldData();
                foreach (string row in rowsGl)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    // Every returned row is added; there is no zero-amount check like the one in
                    // the PO reader.
                    curSubcontractAmount = curSubcontractAmount + MBString.Str_Num_Val(strSFlds[1]);
                    // Detail columns are subcontract recnum, ctcnum, contyp and amount. A PST
                    // column may follow, then a line break.
                    subcontractLines = subcontractLines + strSFlds[5] + "\t" + strSFlds[6] + "\t" + strSFlds[7]
                        + "\t" + strSFlds[1];
                    if (GlobalValues.IsCanadaVersion)
                    {
                        bool taxableGST = strSFlds[3].ToUpper() == "Y";
                        bool taxablePST = strSFlds[4].ToUpper() == "Y";
                        if (taxablePST == true)
                        {
                            // PST is computed from vndnum and the line amount. The GST flag is
                            // passed along but does not gate the call.
                            decimal PSTAmount = ProjectManagementReports.GetPST(connection, MBString.Str_Num_Val(strSFlds[2]), MBString.Str_Num_Val(strSFlds[1]), taxableGST, taxablePST);
                            curSubcontractAmount = curSubcontractAmount + PSTAmount;
                            subcontractPSTAmount = subcontractPSTAmount + PSTAmount;
                            subcontractLines = subcontractLines + "\t" + PSTAmount.ToString();
                        }
                    }
                    subcontractLines = subcontractLines + GlobalValues.CrtLnf;
                }
            }

            /// <summary>
            /// Short form that discards the per-entry detail text.
            /// </summary>
            private static void Read_Subcontract_Job_Costs_For_CostCode(Connection connection, decimal CurJob,
                                                                   decimal curCstCde, ref decimal curSubcontractCost,
                                                                   int intByPhase, decimal curPhase)
            {
                string strLogStr = "";
                Read_Subcontract_Job_Costs_For_CostCode(connection, CurJob, curCstCde, ref curSubcontractCost, intByPhase,
                    curPhase, ref strLogStr);
            }

            /// <summary>
            /// Adds posted job cost entries (status 1) that carry a ledger record into
            /// curSubcontractCost. An entry counts only when a matching acpinv row with a non-empty
            /// ctcnum is found. strSubcontractCosts is rebuilt, while curSubcontractCost is added
            /// to.
            /// </summary>
            private static void Read_Subcontract_Job_Costs_For_CostCode(Connection connection, decimal CurJob,
                                                     decimal curCstCde, ref decimal curSubcontractCost,
                                                     int intByPhase, decimal curPhase, ref string strSubcontractCosts)
            {
                string strGlAcct = string.Empty;
                strSubcontractCosts = "";
                string strSelFlds = "jobcst.cstamt,jobcst.lgrrec,jobcst.recnum";
                // lgrrec > 0 keeps out entries with no ledger record, because that value is the
                // lookup key used below.
                string strSQL = "Select " + strSelFlds + " From jobcst Where jobnum = " + CurJob.ToString() + " And " +
                                "cstcde = " + curCstCde.ToString() + " And status = 1 And lgrrec > 0";
                if (intByPhase == 1)
                {
                    strSQL = strSQL + " And phsnum = " + curPhase.ToString();
                }
                string[] strSFlds = new string[4];
                RowData rowGl = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsGl = rowGl.GetFieldData();
                foreach (string row in rowsGl)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    // One extra lookup per row: it reads ctcnum from acpinv where lgrrec equals
                    // this entry's lgrrec (field 2).
                    strGlAcct = MiddleMan.GetField(connection, "acpinv", "ctcnum", strSFlds[2], "lgrrec");
                    // An empty result is the filter. Entries whose invoice has no ctcnum are
                    // neither totalled nor listed.
                    if (strGlAcct.Length > 0)
                    {
                        curSubcontractCost = curSubcontractCost + MBString.Str_Num_Val(strSFlds[1]);
                        // Detail columns are the ctcnum found, the job cost recnum and cstamt.
                        strSubcontractCosts = strSubcontractCosts + strGlAcct + "\t" + strSFlds[3] + "\t" + strSFlds[1]
                            + GlobalValues.CrtLnf;
                    }
                }
            }

            /// <summary>
            /// Adds unposted time card payroll (payroll status 1) into curUncomputedPayroll, and
            /// daily payroll entries into curUncomputedDailyPayroll, for a cost code. Both are
            /// added to rather than reset. The labor burden rate is a percentage applied to most
            /// pay types.
            /// </summary>
            private static void Read_Uncomputed_Payroll_For_Cost_Code(Connection connection, decimal CurJob, decimal curCstCde, ref decimal curUncomputedPayroll,
                                                                     ref decimal curUncomputedDailyPayroll,
                                                                     int intByPhase, decimal curPhase)
            {
                int rptPayTyp = 0;
                // The rate is read once and used for both queries. A rate of 20 gives a multiplier
                // of 1.2.
                decimal rptLabBurRte = DDManager.GetLaborBurdenRate();
                // Index order is cstcde 1, systyp 2, hrswrk 3, payrte 4, pcerte 5 and pieces 6.
                // rptPayTyp therefore holds paytyp.systyp.
                string strSelFlds = "tmcdln.cstcde,paytyp.systyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces";
                string strSQL = "Select " + strSelFlds + " From tmcdln,payrec,paytyp,tmcdln Inner Join PayRec On " +
                                "TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = " +
                                "paytyp.recnum Where payrec.status = 1 And tmcdln.jobnum = " + CurJob.ToString() + " And tmcdln.cstcde = " + curCstCde.ToString();
                if (intByPhase == 1)
                {
                    strSQL = strSQL + " And tmcdln.PhsNum = " + curPhase.ToString();
                }
                string[] strSFlds = new string[7];
                RowData rowGl = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsGl = rowGl.GetFieldData();
                foreach (string row in rowsGl)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    rptPayTyp = (int)MBString.Str_Num_Val(strSFlds[2]);
                    switch (rptPayTyp)
                    {
                        // System types 1 to 6 are hours times rate plus burden. For example, 8
                        // hours at 25 with a burden of 20 gives 8 * 25 * 1.2 = 240.
                        case 1: case 2: case 3: case 4: case 5: case 6:
                            curUncomputedPayroll = curUncomputedPayroll + (MBString.Str_Num_Val(strSFlds[3]) *
                                                      MBString.Str_Num_Val(strSFlds[4]) * (1 + rptLabBurRte / 100));
                            break;
                        // Type 7 prices by piece: pcerte times pieces plus burden. For example,
                        // 100 pieces at 0.5 with a burden of 20 give 60.
                        case 7:
                            curUncomputedPayroll = curUncomputedPayroll + (MBString.Str_Num_Val(strSFlds[5]) *
                                                      MBString.Str_Num_Val(strSFlds[6]) * (1 + rptLabBurRte / 100));
                            break;
                        // Type 8 adds payrte as a flat amount, with no hours and no burden.
                        case 8:
                            curUncomputedPayroll = curUncomputedPayroll + MBString.Str_Num_Val(strSFlds[4]);
                            break;
                        // Type 9 adds payrte as a flat amount with burden applied. Any system type
                        // outside 1 to 9 adds nothing.
                        case 9:
                            curUncomputedPayroll = curUncomputedPayroll + MBString.Str_Num_Val(strSFlds[4]) * (1 + rptLabBurRte / 100);
                            break;
                    }
                }
                // The daily payroll query uses the same column order with payhrs in place of
                // hrswrk, so the switch below applies the same rules. This table has no payroll
                // status filter.
                strSelFlds = "dlypyr.cstcde,paytyp.systyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces";
                strSQL = "Select " + strSelFlds + " From dlypyr,paytyp,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum Where dlypyr.jobnum = " + CurJob.ToString()
                         + " And dlypyr.cstcde = " + curCstCde.ToString();
                if (intByPhase == 1)
                {
                    strSQL = strSQL + " And dlypyr.PhsNum = " + curPhase.ToString();
                }
                strSFlds = new string[7];
                RowData rowdailydata = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsdaily = rowdailydata.GetFieldData();
                foreach (string row in rowsdaily)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    rptPayTyp = (int)MBString.Str_Num_Val(strSFlds[2]);
                    switch (rptPayTyp)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            curUncomputedDailyPayroll = curUncomputedDailyPayroll + (MBString.Str_Num_Val(strSFlds[3]) *
                                                      MBString.Str_Num_Val(strSFlds[4]) * (1 + rptLabBurRte / 100));
                            break;
                        case 7:
                            curUncomputedDailyPayroll = curUncomputedDailyPayroll + (MBString.Str_Num_Val(strSFlds[5]) *
                                                      MBString.Str_Num_Val(strSFlds[6]) * (1 + rptLabBurRte / 100));
                            break;
                        case 8:
                            curUncomputedDailyPayroll = curUncomputedDailyPayroll + MBString.Str_Num_Val(strSFlds[4]);
                            break;
                        case 9:
                            curUncomputedDailyPayroll = curUncomputedDailyPayroll + MBString.Str_Num_Val(strSFlds[4]) * (1 + rptLabBurRte / 100);
                            break;
                    }
                }
            }
            /// <summary>
            /// Ledger account report with drill-down rows under each account.
            /// </summary>
            public static void Rpt70000102(NorveTor.SQL.Connection connection, string[] RptLns, Controller drillDownController)
            {
                OtherAccounts(connection, RptLns, drillDownController, false);
            }
            /// <summary>
            /// Credit card variant of the same report, which prints no drill-down rows.
            /// </summary>
            public static void Rpt70000104(NorveTor.SQL.Connection connection, string[] RptLns, Controller drillDownController)
            {
                OtherAccounts(connection, RptLns, drillDownController, true);
            }


            /// <summary>
            /// Lists the ledger accounts chosen by GlobalValues.RepWhr, one line each with number,
            /// short name and ending balance, then prints a grand total. When isCreditCard is
            /// false, each account is followed by drill-down rows for its recent transactions.
            /// </summary>
            private static void OtherAccounts(NorveTor.SQL.Connection connection, string[] RptLns, Controller drillDownController, bool isCreditCard)
            {
                string[] Flds = new string[3];
                int DetPrt = 0;
                string HldHdr = "";
                int HldPrt = 0;
                string TmpDsc = "";
                decimal TmpBal = 0;
                string strTrnMonth = "";
                string strTrnYear = "";
                string strFrmMonth = "";
                string strFrmYear = "";
                string strTrnFrmDate = "";
                // The controller is kept in the class's mDrillDownController field, which is the
                // value later handed to CodedReportMiracleWorker.
                mDrillDownController = drillDownController;
                strTrnMonth = MBDate.GetMonth(MBDate.CurDte());
                strTrnYear = MBDate.GetYear(MBDate.CurDte());
                // The from-date is the same day in the previous month, or that month's last day when
                // it is shorter. In January it rolls back to December of the previous year.
                // Example: 03/15 becomes 02/15.
                if (MBString.Str_Num_Val(strTrnMonth) > 1)
                {
                    // The month is padded back to two digits, for example 3 - 1 gives "2" and then
                    // "02", so the date string keeps the MM/dd/yyyy shape.
                    strFrmMonth = (MBString.Str_Num_Val(strTrnMonth) - 1).ToString();
                    if (strFrmMonth.Length == 1)
                    {
                        strFrmMonth = "0" + strFrmMonth;
                    }
                    strFrmYear = strTrnYear;
                }
                else
                {
                    strFrmMonth = "12";
                    strFrmYear = (MBString.Str_Num_Val(strTrnYear) - 1).ToString();
                }
                // The day is clamped to the length of the target month. For example, March 31 in a
                // non-leap year gives February 28, since DaysInMonth returns 28.
                int intFrmDay = Math.Min((int)MBString.Str_Num_Val(MBDate.GetDay(MBDate.CurDte())),
                    DateTime.DaysInMonth((int)MBString.Str_Num_Val(strFrmYear), (int)MBString.Str_Num_Val(strFrmMonth)));
                strTrnFrmDate = MBDate.FormatDate(strFrmMonth + "/" + intFrmDay.ToString("00") + "/" + strFrmYear);
                GlobalValues.RepSel = "";
                HldHdr = GlobalValues.RptHdr;
                string Hdr = GlobalValues.RptHdr;
                // Consumes a copy of the report header entry by entry, adding a numeric piece of
                // each entry to HldPrt. The loop ends only because each Str_Nxt_Str call shortens
                // Hdr. TmpDsc is overwritten on every pass.
                while (Hdr.Length > 0)
                {
                    HldPrt = (int)(HldPrt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                    TmpDsc = MBString.Str_Nxt_Str(2, ref Hdr, GlobalValues.CrtLnf);
                }          

                // Index order is recnum 1, shtnme 2 and endbal 3. Ordering by recnum fixes the
                // print order.
                string strSelFlds = "recnum,shtnme,endbal";
                string strSQL = "Select " + strSelFlds + " from lgract Where " + GlobalValues.RepWhr + " order by recnum";
               

                string[] strSFlds = new string[4];
                RowData rowGl = MiddleMan_Extensions.ReadData(connection, strSQL);
                List<string> rowsGl = rowGl.GetFieldData();
                foreach (string row in rowsGl)
                {
                    strSFlds = MBString.ConvertToStringArray(row);
                    // DoEvents lets the UI process input while the report runs, which lets
                    // PrintingStopLight turn red during the loop.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        // A stop request returns at once, so neither the total lines nor
                        // Rpt_End_Rpt are printed for a cancelled run.
                        return;
                    }
                    // recnum is the account number used in the drill-down filter below.
                    decimal curActNumForDetail = MBString.Str_Num_Val(strSFlds[1]);  //act num needed for drilldown
                    Flds[1] = strSFlds[1] + " - " + strSFlds[2];
                    Flds[2] = strSFlds[3];
                    // The running total counts every account printed, including in the credit card
                    // variant.
                    TmpBal = TmpBal + MBString.Str_Num_Val(strSFlds[3]);
                    // Prints the account through the detail layout RptLns[1]. HldHdr, HldPrt and
                    // GlobalValues.RptHdr are shared by ref across every print call here, so the
                    // calls must stay in this order.
                    ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnum,lgract*balnce", RptLns[1], Flds, ref HldHdr, ref HldPrt, ref GlobalValues.RptHdr);
                    if (isCreditCard == false)
                    {
                        string ccRows = ReportUtilities.GetBottomDetailRows(RptLns[1]
                                                + GlobalValues.CrtLnf, HldHdr, ref DetPrt);
                        // Drill-down rows are limited to transaction lines for this account dated
                        // on or after the from-date, with actprd not 0. The # marks delimit the
                        // date literal in the SQL text.
                        string strDrillDownSQLFilter = "lgtnln.lgract = " + curActNumForDetail.ToString()
                                    + " and lgrtrn.trndte >= #" + strTrnFrmDate + "# and lgrtrn.actprd <> 0";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], ccRows, mDrillDownController, ref DetPrt
                                                , "", "lgract*actnum", "02060031.RPF", strDrillDownSQLFilter, false);
                    }
                }
                // RptLns[2] is printed with whatever Flds held last, and RptLns[3] carries the
                // formatted grand total in Flds[1].
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], Flds, ref HldHdr, ref HldPrt, ref GlobalValues.RptHdr);
                Flds[1] = MBString.Str_Fmt_Num(TmpBal);
                ReportUtilities.Rpt_Usg_Str(connection, "lgract*balnce", RptLns[3], Flds, ref HldHdr, ref HldPrt, ref GlobalValues.RptHdr);
                // Ends the report using the header state built up through the shared ref value.
                ReportUtilities.Rpt_End_Rpt(connection, ref HldHdr);
            }                        

    }    

}
