/*
 * Gathers job figures by cost code and writes division blocks for two job comparison reports.
 * Read_Job_Costs and Read_PO_Amounts_By_CostCode query posted job costs and open purchase order
 * lines for one job. They add each amount into caller-owned arrays, indexed by the position of its
 * cost code in a code table, with slot 0 holding the running total. The PO path prices each line
 * as open quantity times unit price and, depending on the Canada flag and intInclSales, adds PST
 * through GetPST or sales tax through PchSlsTax. The two PrtDiv methods consume a block of
 * carriage-return and tab separated detail rows and attach spreadsheet-style formulas and
 * drill-downs to each written row. They then emit a subtotal footer from caller-accumulated Ttl
 * values, roll those into the grand totals and reset them.
 */
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.DrillDown.Data;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects.Interfaces;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using NorveTor.SQL;
using ZalriRix.Foundation;



namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports

    {
        /// <summary>
        /// Adds posted job cost amounts into CstTtl by cost code. Values are added onto whatever
        /// CstTtl already holds, so a caller totalling one job at a time must zero it first. CstTtl
        /// is indexed with the position found in CstCde, so the two arrays line up slot for slot.
        /// </summary>
        static public void Read_Job_Costs(Connection connection, decimal CurJob, decimal[] CstCde, decimal[] CstTtl)
        {
            //----------------------------------------------------------------------
            // Set the job cost totals for the current job that is being processed.
            //----------------------------------------------------------------------
            int ItmNum = 0;
            decimal CurCost = 0;
            string DtaFlds = "jobcst.cstcde,jobcst.cstamt";
            // Only rows with status 1 for this job are read; the job number is written into the
            // query text as a number.
            string StrLoc = "Select " + DtaFlds + " From jobcst Where " + "jobnum" + " = " + CurJob + " And status = 1";
            string[] FldDtl = new string[1 + 2];
            RowData rows = connection.ReadData(StrLoc);
            List<string> dataRow = rows.GetFieldData();
            // Upper bound of the code table, passed to the search together with the starting
            // position 1.
            int CdeCnt = CstCde.GetUpperBound(0);

            foreach (var row in dataRow)
            {
                // After conversion the field values sit at positions 1 and 2, cstcde then cstamt,
                // in the order given in DtaFlds.
                FldDtl = MBString.ConvertToStringArray(row);
                // Despite its name CurCost holds the cost code, which is what gets looked up in
                // CstCde.
                CurCost = MBString.Str_Num_Val(FldDtl[1]);
                ItmNum = MBNumber.Sch_Num_Cur(1, CstCde, CurCost, CdeCnt);
                // A result of zero or below means the code was not found, and the row is dropped
                // from every total.
                if (ItmNum > 0)
                {
                    CstTtl[ItmNum] = CstTtl[ItmNum] + MBString.Str_Num_Val(FldDtl[2]);
                    // Slot 0 collects the sum of all matched rows, so unmatched codes are absent
                    // from it too. Example: rows (code 100, 250) and (code 200, 50) with both
                    // codes found add 250 and 50 to their slots and 300 to slot 0.
                    CstTtl[0] = CstTtl[0] + MBString.Str_Num_Val(FldDtl[2]);
                }
            }
        }

        /// <summary>
        /// Adds open purchase order line amounts into CmtPos by cost code, accumulating like
        /// Read_Job_Costs, with slot 0 as the all-code total. Only orders for CurJob with status
        /// below 5 are read. intInclSales equal to 1 adds sales tax on the non-Canada version; on
        /// the Canada version PST depends on the line's pstsbj flag instead.
        /// </summary>
        static public void Read_PO_Amounts_By_CostCode(Connection connection, decimal CurJob, decimal[] CstCde, decimal[] CmtPos, int intInclSales)
        {
            //------------------------------------------------------------------------
            // Set the committed costs totals for the current job that is being processed.
            // also added the sales tax because we need to compare exactly to the PO report.
            //------------------------------------------------------------------------
            int ItmNum = 0;
            decimal CurCost = 0;
            decimal Quantity = 0;
            decimal CurTex = 0;

            // Field positions after conversion: 1 cstcde, 2 linqty, 3 rcvdte, 4 cancel, 5 linprc,
            // 6 recnum, 7 taxdst, 8 gstsbj, 9 pstsbj, 10 vndnum, 11 taxabl. The tax helpers below
            // read fields 5, 7 and 11 by these positions.
            string DtaFlds = "pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum,pcorln.taxabl";
            string strLoc = "Select " + DtaFlds + " from pcorln,pchord," +
                            "pcorln Inner Join pchord " +
                            "On pchord.recnum = pcorln.recnum " +
                            "Where " + "pchord.jobnum" + " = " + CurJob + " And pchord.status < 5";
            string[] FldDtl = new string[12];
            RowData rows = connection.ReadData(strLoc);
            List<string> dataRow = rows.GetFieldData();
            int CdeCnt = CstCde.GetUpperBound(0);
            foreach (var row in dataRow)
            {
                FldDtl = MBString.ConvertToStringArray(row);
                CurCost = MBString.Str_Num_Val(FldDtl[1]);
                // Lines with no positive cost code are skipped before the table search.
                if (CurCost > 0)
                {
                    ItmNum = MBNumber.Sch_Num_Cur(1, CstCde, CurCost, CdeCnt);
                    if (ItmNum > 0)
                    {
                        // Reset per line so a line with zero linqty contributes nothing, even if
                        // the previous line had a quantity.
                        Quantity = 0;
                        //Don't include cancelled
                        if (MBString.Str_Num_Val(FldDtl[2]) != 0)
                            Quantity = MBString.Str_Num_Val(FldDtl[2]) - MBString.Str_Num_Val(FldDtl[4]);

                        // Abs lets negative open quantities through, so such lines reduce the
                        // committed total; only an exact zero is skipped. Example: linqty 10,
                        // cancel 2 and linprc 5 give quantity 8 and a line amount of 40.
                        if (Math.Abs(Quantity ) > 0)
                        {
                            bool bGST_D_Taxable = FldDtl[8].ToUpper() == "Y";
                            bool bPST_D_Taxable = FldDtl[9].ToUpper() == "Y";


                            // This PST step sits outside the intInclSales test, so on the Canada
                            // version a line flagged in pstsbj adds its PST whatever intInclSales
                            // is. The vndnum value from field 10 and both flags go to GetPST
                            // together with the line amount.
                            if (GlobalValues.IsCanadaVersion && bPST_D_Taxable == true)
                            {
                                decimal debitsTax = Quantity * MBString.Str_Num_Val(FldDtl[5]);
                                decimal PSTtax = GetPST(connection, MBString.Str_Num_Val(FldDtl[10]), debitsTax, bGST_D_Taxable, bPST_D_Taxable);
                                CmtPos[ItmNum] = CmtPos[ItmNum] + PSTtax;
                                CmtPos[0] = CmtPos[0] + PSTtax;
                            }

                            // When intInclSales is 1 on the Canada version, this branch adds
                            // only the line amount, since the PST is added above.
                            if (intInclSales == 1)
                            {
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    CmtPos[ItmNum] = CmtPos[ItmNum] + (Quantity * MBString.Str_Num_Val(FldDtl[5]));
                                    CmtPos[0] = CmtPos[0] + (Quantity * MBString.Str_Num_Val(FldDtl[5]));
                                }
                                if (!GlobalValues.IsCanadaVersion)
                                {
                                    // PchSlsTax clears CurTex before computing it, so a
                                    // non-taxable line adds no tax left over from an earlier line.
                                    // Continuing the example, taxdst 3 with taxabl Y adds 40 plus
                                    // CalculateSalesTax(connection, 3, 40) to the code slot and to
                                    // slot 0.
                                    PchSlsTax(connection, ref CurTex, Quantity, FldDtl, CurJob, GlobalValues.CmpPer);
                                    CmtPos[ItmNum] = CmtPos[ItmNum] + (Quantity * MBString.Str_Num_Val(FldDtl[5])) + CurTex;
                                    CmtPos[0] = CmtPos[0] + (Quantity * MBString.Str_Num_Val(FldDtl[5])) + CurTex;
                                }                               

                            }
                            else
                            {
                                // Without intInclSales set to 1, only quantity times linprc is
                                // added, on both versions.
                                CmtPos[ItmNum] = CmtPos[ItmNum] + (Quantity * MBString.Str_Num_Val(FldDtl[5]));
                                CmtPos[0] = CmtPos[0] + (Quantity * MBString.Str_Num_Val(FldDtl[5]));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets curTex to the sales tax for one PO line, using the taxdst, taxabl and linprc
        /// positions built in Read_PO_Amounts_By_CostCode. Tax is computed only when the district
        /// is positive and the flag is Y or y; otherwise curTex stays zero.
        /// </summary>
        static private void PchSlsTax(Connection connection, ref decimal curTex, decimal curQty, string[] strFldDtl, decimal CurJob, object CmpPer)
        {
            //------------------------------------------------------------------
            // Calculate the sales tax amount for the PO work table
            //------------------------------------------------------------------
            decimal CurAmt = 0;
            // Cleared first because the caller reuses one variable across all lines.
            curTex = 0;
            decimal sit = MBString.Str_Num_Val(strFldDtl[7]);
            bool taxable = (strFldDtl[11].ToUpper() == "Y");
            if (sit > 0 && taxable)
            {
                CurAmt = curQty * MBString.Str_Num_Val(strFldDtl[5]);
                curTex = ZalriRix.BusinessLogic.JobWarnings.CalculateSalesTax(connection, sit, CurAmt);                
            }
            
        }
        /// <summary>
        /// Same tax rule and field positions as PchSlsTax, returning the result through Tex. Any
        /// field array passed here needs the same order: district at 7, taxable flag at 11 and
        /// price at 5.
        /// </summary>
        static private void Red_Pbl_PchSlsTax(Connection connection, ref decimal Tex, decimal Qty, string[] FldDtl, decimal Job, int SrvCntr, decimal SrvLc, decimal Clnt, double CmpPer)
        {
            //------------------------------------------------------------------
            // Calculate the sales tax amount for the PO work table
            //------------------------------------------------------------------
            decimal Amt = 0;
            Tex = 0;
            decimal sit = MBString.Str_Num_Val(FldDtl[7]);
            bool taxable = (FldDtl[11].ToUpper() == "Y");
            if (sit > 0 && taxable)
            {
                Amt = Qty * MBString.Str_Num_Val(FldDtl[5]);
                Tex = ZalriRix.BusinessLogic.JobWarnings.CalculateSalesTax(connection, sit, Amt);
            }
        }

        /// <summary>
        /// Writes one division of the square-foot comparison report from the rows in DtlLn. For
        /// every row it adds per-square-foot and average formulas, writes the row, and attaches
        /// drill-downs for the cost code and for each job that is set. The Ttl values are only read
        /// here, then formatted into the subtotal, rolled into GrTtl and zeroed.
        /// </summary>
        static private void Completed_Jobs_SqFt_Compare_PrtDiv(Connection connection, ref string DtlLn, string[] RptLns, string[] St,
                                                              ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber,
                                                              decimal Job1, decimal Job2, decimal Job3, decimal Job4,
                                                              ref decimal Ttl1, ref decimal Ttl2, ref decimal Ttl3,
                                                              ref decimal Ttl4, ref decimal Ttl5, ref decimal Ttl6,
                                                              ref decimal Ttl7, ref decimal Ttl8, ref decimal Ttl9,
                                                              ref decimal Ttl10, ref decimal Ttl11, ref decimal Ttl12,
                                                              ref decimal GrTtl1, ref decimal GrTtl2, ref decimal GrTtl3,
                                                              ref decimal GrTtl4, ref decimal GrTtl5, ref decimal GrTtl6,
                                                              ref decimal GrTtl7, ref decimal GrTtl8, string sqftg1GUID, string sqftg2GUID, string sqftg3GUID, string sqftg4GUID)
        {
            string nme1 = string.Empty;
            string dtl = string.Empty;
            // The loop only ends when DtlLn is empty, so on return the caller's detail text has
            // been used up.
            while (DtlLn.Length > 0)
            {

                // Takes the next carriage-return separated row from DtlLn; its twelve tab
                // separated values then fill St[1] to St[12].
                dtl = MBString.Str_Nxt_Str(1, ref DtlLn, "\r");

                for (int ItmNum = 1; ItmNum <= 12; ItmNum++)
                {
                    St[ItmNum] = MBString.Str_Nxt_Str(1, ref dtl, "\t");
                }

                // Field references inside the formulas are wrapped in CHR167 on both sides.
                string sbc1 = GlobalValues.CHR167 + "sbcgln*bdgjb1" + GlobalValues.CHR167;
                string sbc2 = GlobalValues.CHR167 + "sbcgln*bdgjb2" + GlobalValues.CHR167;
                string sbc3 = GlobalValues.CHR167 + "sbcgln*bdgjb3" + GlobalValues.CHR167;
                string sbc4 = GlobalValues.CHR167 + "sbcgln*bdgjb4" + GlobalValues.CHR167;
                string sqft1 = GlobalValues.CHR167 + "jb*SF1" + GlobalValues.CHR167;
                string sqft2 = GlobalValues.CHR167 + "jb*SF2" + GlobalValues.CHR167;
                string sqft3 = GlobalValues.CHR167 + "jb*SF3" + GlobalValues.CHR167;
                string sqft4 = GlobalValues.CHR167 + "jb*SF4" + GlobalValues.CHR167;

                string Ordr = string.Empty;
                // A job's cost-per-square-foot column gets a formula only when its square-footage
                // field name is given: the budget column divided by that field, rounded to 2
                // places. Entries are joined with CHR177, and each entry is the target field name,
                // CHR164, then the formula.
                if (sqftg1GUID.Length > 0)
                {
                    Ordr = "jb*SF1" + GlobalValues.CHR164 + "ROUND(" + sbc1 + "/" + GlobalValues.CHR167 + sqftg1GUID + GlobalValues.CHR167 + ",2)";
                }
                if (sqftg2GUID.Length > 0)
                {
                    Ordr = Ordr + GlobalValues.CHR177 + "jb*SF2" + GlobalValues.CHR164 + "ROUND(" + sbc2 + "/" + GlobalValues.CHR167 + sqftg2GUID + GlobalValues.CHR167 + ",2)";
                }
                if (sqftg3GUID.Length > 0)
                {
                    Ordr = Ordr + GlobalValues.CHR177 + "jb*SF3" + GlobalValues.CHR164 + "ROUND(" + sbc3 + "/" + GlobalValues.CHR167 + sqftg3GUID + GlobalValues.CHR167 + ",2)";
                }
                if (sqftg4GUID.Length > 0)
                {
                    Ordr = Ordr + GlobalValues.CHR177 + "jb*SF4" + GlobalValues.CHR164 + "ROUND(" + sbc4 + "/" + GlobalValues.CHR167 + sqftg4GUID + GlobalValues.CHR167 + ",2)";
                }

                // Average cost over the four job columns counts only positive values. Example:
                // bdgjb1 100, bdgjb2 0, bdgjb3 300, bdgjb4 -50 gives (100 + 300) / 2 = 200.
                Ordr = Ordr + GlobalValues.CHR177 + "sbcgln*avgcst" + GlobalValues.CHR164 + "ROUND((SUMIF(" + sbc1 + ",\">0\"," + sbc1 + ")+SUMIF(" + sbc2 + ",\">0\"," + sbc2 + ")+SUMIF(" + sbc3 + ",\">0\"," + sbc3 + ")+SUMIF(" + sbc4 + ",\">0\"," + sbc4 + "))/" +
                                                "(COUNTIF(" + sbc1 + ",\">0\")+COUNTIF(" + sbc2 + ",\">0\")+COUNTIF(" + sbc3 + ",\">0\")+COUNTIF(" + sbc4 + ",\">0\")),2)";
                // Same positive-only average, applied to the four square-foot columns.
                Ordr = Ordr + GlobalValues.CHR177 + "*avgsf" + GlobalValues.CHR164 + "ROUND((SUMIF(" + sqft1 + ",\">0\"," + sqft1 + ")+SUMIF(" + sqft2 + ",\">0\"," + sqft2 + ")+SUMIF(" + sqft3 + ",\">0\"," + sqft3 + ")+SUMIF(" + sqft4 + ",\">0\"," + sqft4 + "))/" +
                                                "(COUNTIF(" + sqft1 + ",\">0\")+COUNTIF(" + sqft2 + ",\">0\")+COUNTIF(" + sqft3 + ",\">0\")+COUNTIF(" + sqft4 + ",\">0\")),2)";


                // The first list names the columns filled from St in order. The second is the same
                // columns minus cstcde and cdedsc, and Ordr supplies their formulas.
                ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*cstcde,sbcgln*cdedsc,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[2], St,
                                         ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", Ordr);

                // Fetches the rows just written from DtlTxt and advances rowNumber, which the
                // drill-down calls then use.
                detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);

                // Job1 always gets a drill-down; jobs 2 to 4 only when their number is above zero.
                // Each filter picks status 1 cost rows for that job and the row's cost code, taken
                // from St[1] as a number.
                nme1 = "jobcst.jobnum = " + Job1 + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]) + " And jobcst.status = 1";
                ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb1", mDrillReportRPF, nme1,  true);
                if (Job2 > 0)
                {                   
                    nme1 = "jobcst.jobnum = " + Job2 + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]) + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb2", mDrillReportRPF, nme1, true);
                }
                if (Job3 > 0)
                {                   
                    nme1 = "jobcst.jobnum = " + Job3 + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]) + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb3", mDrillReportRPF, nme1, true);
                }
                if (Job4 > 0)
                {
                    nme1 = "jobcst.jobnum = " + Job4 + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]) + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*bdgjb4", mDrillReportRPF, nme1, true);
                }
            }
            // Ttl1 and Ttl2 can trigger the footer but are not printed; St[2] to St[11] show Ttl3
            // to Ttl12.
            if (Ttl1 != 0 || Ttl2 != 0 || Ttl3 != 0 || Ttl4 != 0 || Ttl5 != 0 || Ttl6 != 0 || Ttl7 != 0 || Ttl8 != 0 || Ttl9 != 0 || Ttl10 != 0 || Ttl11 != 0 || Ttl12 != 0)
            {
                St[1] = "Sub Totals";
                St[2] = MBString.Str_Fmt_Num(Ttl3);
                St[3] = MBString.Str_Fmt_Num(Ttl4);
                St[4] = MBString.Str_Fmt_Num(Ttl5);
                St[5] = MBString.Str_Fmt_Num(Ttl6);
                St[6] = MBString.Str_Fmt_Num(Ttl7);
                St[7] = MBString.Str_Fmt_Num(Ttl8);
                St[8] = MBString.Str_Fmt_Num(Ttl9);
                St[9] = MBString.Str_Fmt_Num(Ttl10);
                St[10] = MBString.Str_Fmt_Num(Ttl11);
                St[11] = MBString.Str_Fmt_Num(Ttl12);
                // Grand totals add the values parsed back from the formatted strings, and only
                // Ttl3 to Ttl10 are rolled up. Ttl11 and Ttl12 appear on the line but feed no
                // grand total.
                GrTtl1 = GrTtl1 + MBString.Str_Num_Val(St[2]);
                GrTtl2 = GrTtl2 + MBString.Str_Num_Val(St[3]);
                GrTtl3 = GrTtl3 + MBString.Str_Num_Val(St[4]);
                GrTtl4 = GrTtl4 + MBString.Str_Num_Val(St[5]);
                GrTtl5 = GrTtl5 + MBString.Str_Num_Val(St[6]);
                GrTtl6 = GrTtl6 + MBString.Str_Num_Val(St[7]);
                GrTtl7 = GrTtl7 + MBString.Str_Num_Val(St[8]);
                GrTtl8 = GrTtl8 + MBString.Str_Num_Val(St[9]);
                // All twelve are zeroed so the next division starts its own subtotal.
                Ttl1 = 0;
                Ttl2 = 0;
                Ttl3 = 0;
                Ttl4 = 0;
                Ttl5 = 0;
                Ttl6 = 0;
                Ttl7 = 0;
                Ttl8 = 0;
                Ttl9 = 0;
                Ttl10 = 0;
                Ttl11 = 0;
                Ttl12 = 0;
                ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*ttllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[3], St,
                                                            ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.FooterLine);
            }
            // The RptLns[4] line is written with no fields after every division, whether or not a
            // subtotal was printed.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);            
        }

        /// <summary>
        /// Writes one division of the committed cost against budget and cost-to-date report for a
        /// single job. RptCk5 of 0 prints each detail row with formulas and drill-downs, then a
        /// subtotal block and a closing line. Any other value skips the rows, leaves DtlLn
        /// untouched and writes one division line from the totals using RptLns[20]. In both modes
        /// the six Ttl values feed GrTtl1 to GrTtl6 and are reset whenever any of them is non-zero.
        /// </summary>
        static public void Committed_Budget_Job_Cost_Variance_PrtDiv(
                                             Connection connection,
                                             int RptCk5,
                                             ref string DtlLn, string[] RptLns,
                                             string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber,
                                             decimal Job, ref decimal Ttl1, ref decimal Ttl2, ref decimal Ttl3,
                                             ref decimal Ttl4, ref decimal Ttl5, ref decimal Ttl6,
                                             ref decimal GrTtl1, ref decimal GrTtl2, ref decimal GrTtl3,
                                             ref decimal GrTtl4, ref decimal GrTtl5, ref decimal GrTtl6,
                                             ZalriRix.DrillDown.Controller mDrillDownController)
        {
            string nme1 = string.Empty;
            string dtl = string.Empty;
            string data = string.Empty;
            string sbg1 = GlobalValues.CHR167 + "sbcgln*prmbdg" + GlobalValues.CHR167;
            string sbc1 = GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
            string stc1 = GlobalValues.CHR167 + "sbcgln*cstdte" + GlobalValues.CHR167;
            // difnce is prmbdg minus comcst; this formula is used on detail rows and on the
            // summary line.
            string ord1 = "sbcgln*difnce" + GlobalValues.CHR164 + sbg1 + "-" + sbc1;

            if (RptCk5 == 0)
            {
                while (DtlLn.Length > 0)
                {

                    dtl = MBString.Str_Nxt_Str(1, ref DtlLn, "\r");

                    // Detail rows carry ten tab separated values, placed in St[1] to St[10].
                    for (int ItmNum = 1; ItmNum <= 10; ItmNum++)
                    {
                        St[ItmNum] = MBString.Str_Nxt_Str(1, ref dtl, "\t");
                    }

                    data = ord1;
                    string prez = "ROUND(" + stc1 + " / " + sbc1 + " * 100, 2)";

                    // prccom is cstdte as a percent of comcst, capped at 100, and 0 when comcst is
                    // not positive. cmtrmn and varnce keep only the positive side of comcst minus
                    // cstdte and of its reverse. Example: comcst 1000 and cstdte 1200 give prccom
                    // 100 (120 capped), cmtrmn 0 and varnce 200.
                    data = data + GlobalValues.CHR177 + "sbcgln*prccom" + GlobalValues.CHR164 + "IF(" + sbc1 + ">0,IF(" + prez + ">100,100," + prez + "),0)";
                    data = data + GlobalValues.CHR177 + "sbcgln*cmtrmn" + GlobalValues.CHR164 + "IF(" + sbc1 + "-" + stc1 + ">0," + sbc1 + "-" + stc1 + ",0)";
                    data = data + GlobalValues.CHR177 + "sbcgln*varnce" + GlobalValues.CHR164 + "IF(" + stc1 + "-" + sbc1 + ">0," + stc1 + "-" + sbc1 + ",0)";

                    ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*cstcde,sbcgln*cdedsc,sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*prccom,sbcgln*cmtrmn,sbcgln*varnce", RptLns[2], St,
                                         ref DtlTxt, ref TxtHgt, ref RptHdr,"sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*prccom,sbcgln*cmtrmn,sbcgln*varnce", data);

                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);
                    
                    // Drill-downs point to budget lines, PO lines and posted cost rows for this
                    // job and the row's cost code, each opening the named RPF report.
                    nme1 = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + MBString.Str_Num_Val(St[1]);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*prmbdg", "70000001.RPF", nme1,  true);

                    nme1 = "pchord.jobnum = " + Job + " And pcorln.cstcde = " + MBString.Str_Num_Val(St[1]);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst", "70000007.RPF", nme1, true);
                    nme1 = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]) + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*cstdte", "06010221.RPF", nme1, true);
                }
            }



            if (Ttl1 != 0 || Ttl2 != 0 || Ttl3 != 0 || Ttl4 != 0 || Ttl5 != 0 || Ttl6 != 0)
            {
                if (RptCk5 == 0)
                {
                    // Detail mode writes RptLns[3] with no fields, then puts the six totals in
                    // St[1] to St[6] for the RptLns[4] footer.
                    ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    St[1] = MBString.Str_Fmt_Num(Ttl1);
                    St[2] = MBString.Str_Fmt_Num(Ttl2);
                    St[3] = MBString.Str_Fmt_Num(Ttl3);
                    St[4] = MBString.Str_Fmt_Num(Ttl4);
                    St[5] = MBString.Str_Fmt_Num(Ttl5);
                    St[6] = MBString.Str_Fmt_Num(Ttl6);
                    // Grand totals are added from the formatted strings parsed back to numbers.
                    GrTtl1 = GrTtl1 + MBString.Str_Num_Val(St[1]);
                    GrTtl2 = GrTtl2 + MBString.Str_Num_Val(St[2]);
                    GrTtl3 = GrTtl3 + MBString.Str_Num_Val(St[3]);
                    GrTtl4 = GrTtl4 + MBString.Str_Num_Val(St[4]);
                    GrTtl5 = GrTtl5 + MBString.Str_Num_Val(St[5]);
                    GrTtl6 = GrTtl6 + MBString.Str_Num_Val(St[6]);
                    ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[4], St,
                                                ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.FooterLine);
                }
                else
                {                   
                    // Summary mode puts the totals in St[3] to St[8], after the division number
                    // and name columns. It passes only the difnce formula, and prccom is not on
                    // this line.
                    St[3] = MBString.Str_Fmt_Num(Ttl1);
                    St[4] = MBString.Str_Fmt_Num(Ttl2);
                    St[5] = MBString.Str_Fmt_Num(Ttl3);
                    St[6] = MBString.Str_Fmt_Num(Ttl4);
                    St[7] = MBString.Str_Fmt_Num(Ttl5);
                    St[8] = MBString.Str_Fmt_Num(Ttl6);
                    GrTtl1 = GrTtl1 + MBString.Str_Num_Val(St[3]);
                    GrTtl2 = GrTtl2 + MBString.Str_Num_Val(St[4]);
                    GrTtl3 = GrTtl3 + MBString.Str_Num_Val(St[5]);
                    GrTtl4 = GrTtl4 + MBString.Str_Num_Val(St[6]);
                    GrTtl5 = GrTtl5 + MBString.Str_Num_Val(St[7]);
                    GrTtl6 = GrTtl6 + MBString.Str_Num_Val(St[8]);
                    ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*divnum,sbcgln*divnme,sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", RptLns[20], St,
                                              ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*prmbdg,sbcgln*comcst,sbcgln*difnce,sbcgln*cstdte,sbcgln*cmtrmn,sbcgln*varnce", ord1);
                }
                // Reset for the next division in both modes.
                Ttl1 = 0;
                Ttl2 = 0;
                Ttl3 = 0;
                Ttl4 = 0;
                Ttl5 = 0;
                Ttl6 = 0;
            }


            // The closing line is written only in detail mode.
            if (RptCk5 == 0)
            {
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }

    }
}
