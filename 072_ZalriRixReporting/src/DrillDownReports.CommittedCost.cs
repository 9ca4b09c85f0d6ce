/*
 * Builds the committed-cost drill-down for one job and cost code in three variants: a standard
 * version with optional phase filtering, a job-settlement version, and the variant in Rpt70000007.
 * Each reads the job and cost code back out of GlobalValues.RepWhr. It then gathers PO,
 * subcontract, change-order and payroll amounts through the Read_* helpers, as the option button
 * and check boxes select, and writes the formatted amounts into the header literals with
 * Rpt_Usg_Str. After that it appends one drill-down section per source with
 * CodedReportMiracleWorker and closes with Rpt_End_Rpt. The controller passed in is kept in a
 * shared static field, a red PrintingStopLight checked between reads abandons the report before
 * any header is written, and the Canada flag drops the PO sales-tax column and swaps two section
 * templates.
 */
using System;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting {
    public partial class DrillDownReports {
        /// <summary>
        /// Shared static controller. Each sub-report overwrites it on entry, before its section
        /// calls use it, so the report started last owns it.
        /// </summary>
        public static Controller mDrillDownController;

        /// <summary>
        /// Convenience overload that keeps the caller's detail text by ref but throws away the line
        /// counter, passing a local 0 and an empty final argument to the full overload.
        /// </summary>
        private static decimal CashFlow_Account_Range(decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt) {
            int dummyNum = 0;
            return CashFlow_Account_Range(dedicatedAccount, lowRange, highRange, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref dummyNum, "");
        }

        /// <summary>
        /// Shortest overload: the detail text and the line counter are both locals, so only the
        /// returned amount reaches the caller.
        /// </summary>
        private static decimal CashFlow_Account_Range(decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns) {
            string strDtlTxt = "";
            int dummyLineNum = 0;
            return CashFlow_Account_Range(dedicatedAccount, lowRange, highRange, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref dummyLineNum, "");
        }

        /// <summary>
        /// Standard committed-cost report. Option 1 reads PO amounts, 2 reads subcontract and
        /// change-order amounts, and 3 reads both. Checkbox 4 adds the phase number to every read
        /// and every section filter. Total = PO cost (+ PO tax outside Canada) + subcontract total
        /// + change-order work in progress − subcontract job costs + uncomputed payroll + daily
        /// payroll.
        /// </summary>
        public static void Committed_Cost_Sub_Report(string[] RptLns, Controller drillDownController) {
            // Index 0 is left empty. Slots 1 to 8 line up in order with the tag names passed to
            // Rpt_Usg_Str, so the layout outside Canada fills all eight and the Canada layout
            // fills only 1 to 7.
            string[] strBr_Stg = new string[9]; // - Strings to break into report literals.
            string strDtlTxt = string.Empty; // - Detail text from report template.
            int lngLowLn = 0; // - Current line number.
            string whereClause;
            int ptr1;
            decimal pchordJobNum;
            int ptr2;
            decimal pchordCstCde;
            int ptr3;
            decimal pchordPhsNum = 0;
            int chkBx1;
            int chkBx2;
            int chkBx3;
            int chkBx4;
            int optBx;
            decimal curPoCos = 0;
            decimal curPoTax = 0;
            decimal curScTot = 0;
            decimal curScCos = 0;
            decimal curUcsPr = 0;
            decimal curUdlPr = 0;
            decimal curChgOrdTtl = 0;
            decimal curWorkInProgress = 0;
            string wsHdr;
            string wsRptHdr;
            int lngNutLn = 0;

            // - Pick out fields we need from the string parameters. The string comes at regular intervals, so build each substring.
            chkBx1 = DDManager.GetReportCheckBox1(); // - pchord.stxfls - Include change order sales tax in the total.
            // Each flag is compared to 1 below, so any other value counts as unchecked.
            chkBx2 = DDManager.GetReportCheckBox2(); // - pcorln.slstax - Include PO sales tax in the total.
            chkBx3 = DDManager.GetReportCheckBox3(); // - Include uncomputed payroll information in the total.
            chkBx4 = DDManager.GetReportCheckBox4(); // - Use Phase Management.
            // 1 selects PO amounts, 2 subcontract amounts and 3 both; any other value skips both
            // read groups, and their amounts stay 0.
            optBx = DDManager.GetReportOptionButton(); // - Uncommitted cost option.

            // Stored before any read so that every section call at the end uses this controller.
            mDrillDownController = drillDownController;
            // wsHdr keeps the full header for Rpt_Usg_Str to update by ref. wsRptHdr is a working
            // copy that the loop below consumes.
            wsHdr = GlobalValues.RptHdr;
            wsRptHdr = GlobalValues.RptHdr;
            // Adds the leading tab-delimited value of each header row into lngLowLn. Each pass
            // relies on the two Str_Nxt_Str calls shortening wsRptHdr through the next CrtLnf;
            // otherwise the loop would not end.
            while (wsRptHdr.Length > 0) {
                lngLowLn = (int)(lngLowLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref wsRptHdr, "\t")));
                MBString.Str_Nxt_Str(2, ref wsRptHdr, GlobalValues.CrtLnf); // - Ignore cr/lf.
            }

            // IndexOf finds the start of the key, and adding 1 and then 14 skips the 15 characters
            // of "pchord.jobnum =". For "pchord.jobnum = 1234 And ..." the key is at index 0, so
            // parsing starts at " 1234 And ...".
            ptr1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            pchordJobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr1 + 14));
            // The same offset works here because "pcorln.cstcde =" is also 15 characters long, so
            // the cost code is parsed from just after its equals sign.
            ptr2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            pchordCstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr2 + 14));
            // A phase is parsed only under phase management. Otherwise pchordPhsNum stays 0 and
            // the phase flag passed to the reads is not 1.
            if (chkBx4 == 1) {
                ptr3 = GlobalValues.RepWhr.IndexOf("pchord.phsnum =") + 1;
                pchordPhsNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr3 + 14));
            }

            // Processes pending Windows messages, then checks PrintingStopLight. A red light
            // returns before any header values or sections are written, and Rpt_End_Rpt is never
            // reached.
            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            if (optBx == 1 || optBx == 3) {
                // Fills curPoCos and curPoTax by ref. Checkbox 2 goes in as the PO sales-tax flag,
                // and checkbox 4 with the phase as the phase filter.
                Read_PO_Amounts_For_CostCode(pchordJobNum, pchordCstCde, ref curPoCos, chkBx2, ref curPoTax, chkBx4, pchordPhsNum);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // - Subcontract line cost for cost code.
            if (optBx == 2 || optBx == 3) {
                // Fills curChgOrdTtl and curWorkInProgress, but only curWorkInProgress reaches the
                // header, in the cmtcst*cntchg slot. The false argument is the one the
                // job-settlement report sets to true.
                Read_Change_Order_Amount_For_CostCode(pchordJobNum, pchordCstCde, chkBx1, ref curChgOrdTtl, chkBx4, pchordPhsNum, false, ref curWorkInProgress);
                // curScCos is the amount subtracted from the total below.
                Read_Subcontract_Job_Costs_For_CostCode(pchordJobNum, pchordCstCde, ref curScCos, chkBx4, pchordPhsNum);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // - Committed costs.
            if (optBx == 2 || optBx == 3) {
                // curScTot is added to the total. Under option 1 it stays 0, and so does curScCos.
                Read_Subcontract_Amount_For_CostCode(pchordJobNum, pchordCstCde, ref curScTot, chkBx4, pchordPhsNum);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // Both payroll figures stay 0 unless checkbox 3 is set.
            if (chkBx3 == 1) {
                Read_Uncomputed_Payroll_For_Cost_Code(pchordJobNum, pchordCstCde, ref curUcsPr, ref curUdlPr, chkBx4, pchordPhsNum);
            }

            // The Canada layout has no sales-tax column, so each later value moves down one slot
            // and the total leaves out curPoTax.
            if (GlobalValues.IsCanadaVersion) {
                strBr_Stg[1] = MBString.Str_Fmt_Num(curPoCos);
                strBr_Stg[2] = MBString.Str_Fmt_Num(curScTot);
                strBr_Stg[3] = MBString.Str_Fmt_Num(curWorkInProgress);
                strBr_Stg[4] = MBString.Str_Fmt_Num(curScCos);
                strBr_Stg[5] = MBString.Str_Fmt_Num(curUcsPr);
                strBr_Stg[6] = MBString.Str_Fmt_Num(curUdlPr);
                // Example: PO 1000, subcontracts 5000, change orders 500, subcontract job costs
                // 2000, payroll 300 and daily payroll 100 give 1000 + 5000 + 500 − 2000 + 300 +
                // 100 = 4900.
                strBr_Stg[7] = MBString.Str_Fmt_Num(curPoCos + curScTot + curWorkInProgress - curScCos + curUcsPr + curUdlPr);
                // The tag order in this list must match the slot order in strBr_Stg: slot 1 goes
                // to the first tag, slot 2 to the second, and so on.
                ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], strBr_Stg, ref wsHdr, ref lngLowLn, ref GlobalValues.RptHdr);
            } else {
                strBr_Stg[1] = MBString.Str_Fmt_Num(curPoCos);
                strBr_Stg[2] = MBString.Str_Fmt_Num(curPoTax);
                strBr_Stg[3] = MBString.Str_Fmt_Num(curScTot);
                strBr_Stg[4] = MBString.Str_Fmt_Num(curWorkInProgress);
                strBr_Stg[5] = MBString.Str_Fmt_Num(curScCos);
                strBr_Stg[6] = MBString.Str_Fmt_Num(curUcsPr);
                strBr_Stg[7] = MBString.Str_Fmt_Num(curUdlPr);
                // Outside Canada the PO tax is added too, so a tax of 50 turns the example above
                // into 4950.
                strBr_Stg[8] = MBString.Str_Fmt_Num(curPoCos + curPoTax + curScTot + curWorkInProgress - curScCos + curUcsPr + curUdlPr);
                ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*slstax,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], strBr_Stg, ref wsHdr, ref lngLowLn, ref GlobalValues.RptHdr);
            }

            // Detail text that every section below reuses. lngNutLn is set here and then passed by
            // ref through every section call, so all sections share one running counter.
            strDtlTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, wsHdr, ref lngNutLn);

            // The PO section leaves out orders with status 5 or above. The phase term is appended
            // only under phase management, matching the reads above.
            whereClause = "pchord.jobnum = " + pchordJobNum.ToString() + " And pcorln.cstcde = " + pchordCstCde.ToString() + " And pchord.status < 5";
            if (chkBx4 == 1) {
                whereClause += " And pchord.phsnum = " + pchordPhsNum.ToString();
            }

            if (GlobalValues.IsCanadaVersion) {
                // Canada passes only the PO tag, because its layout has no slstax literal.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pchord", "70000003.RPF", whereClause, true);
            } else {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pchord,cmtcst*slstax", "70000003.RPF", whereClause, true);
            }

            // Same job and cost code without the status filter, for the 70000004.RPF section.
            whereClause = "pchord.jobnum = " + pchordJobNum.ToString() + " And pcorln.cstcde = " + pchordCstCde.ToString();
            if (chkBx4 == 1) {
                whereClause += " And pchord.phsnum = " + pchordPhsNum.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*apjcst", "70000004.RPF", whereClause, true);

            // Defaults for the subcontract and change-order sections; Canada replaces both
            // templates.
            string subconLit = "06070322.RPF"; // - Subcontractor payable, by package, by cost code.
            string changeOrderLit = "06040521.RPF"; // - Subcontract change order for cost code.
            if (GlobalValues.IsCanadaVersion) {
                changeOrderLit = "70000149.RPF";
                subconLit = "70000150.RPF";
            }

            // Subcontracts with status 2 are left out.
            whereClause = "subcon.jobnum = " + pchordJobNum.ToString() + " And subcon.status <> 2 And sbcnln.CstCde = " + pchordCstCde.ToString();
            if (chkBx4 == 1) {
                whereClause += " And subcon.phsnum = " + pchordPhsNum.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*subcnt", subconLit, whereClause, true);

            // Change-order lines must have status below 5 and sbcgln.vndctc above 0.
            whereClause = "prmchg.jobnum = " + pchordJobNum.ToString() + " And sbcgln.cstcde = " + pchordCstCde.ToString() + " And prmchg.status < 5 And sbcgln.vndctc > 0";
            if (chkBx4 == 1) {
                whereClause += " And prmchg.phsnum = " + pchordPhsNum.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*cntchg", changeOrderLit, whereClause, true);

            // Only payroll records with status 1 are listed.
            whereClause = "payrec.status = 1 And tmcdln.jobnum = " + Convert.ToString(pchordJobNum) + " And tmcdln.cstcde = " + pchordCstCde.ToString();
            if (chkBx4 == 1) {
                whereClause += " And tmcdln.phsnum = " + pchordPhsNum.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pyroll", "05020222.RPF", whereClause, true); // - Summary Payroll Report.

            whereClause = "dlypyr.jobnum = " + pchordJobNum.ToString() + " And dlypyr.cstcde = " + pchordCstCde.ToString();
            if (chkBx4 == 1) {
                whereClause += " And dlypyr.phsnum = " + pchordPhsNum.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*dlypyr", "05050321.RPF", whereClause, true); // - Open Daily Payroll Batches by Cost Code.
            // Closes the report on wsHdr, which Rpt_Usg_Str updated by ref.
            ReportUtilities.Rpt_End_Rpt(ref wsHdr);
        }

        /// <summary>
        /// Job-settlement variant with the same reads, columns and sections as
        /// Committed_Cost_Sub_Report, but with no phase filtering: it passes phase flag 0 and phase
        /// 0m everywhere. The change-order read gets tax flag 0 and true, and the change-order
        /// section lists only status 1.
        /// </summary>
        public static void Job_Settlement_Committed_Cost_Sub_Report(string[] RptLns, Controller drillDownController) {
            string[] strBr_Stg = new string[9]; // - Strings to break into report literals.
            string strDtlTxt = string.Empty; // - Detail text from report template.
            int lngLowLn = 0; // - Current line number.
            string whereClause;
            int ptr1;
            decimal pchordJobNum;
            int ptr2;
            decimal pchordCstCde;
            int chkBx1;
            int chkBx2;
            int optBx;
            decimal curPoCos = 0;
            decimal curPoTax = 0;
            decimal curScTot = 0;
            decimal curScCos = 0;
            decimal curUcsPr = 0;
            decimal curUdlPr = 0;
            decimal curChgOrdTtl = 0;
            decimal curWorkInProgress = 0;
            string wsHdr;
            string wsRptHdr;
            int lngNutLn = 0;

            // - Pick out fields we need from the string parameters. The string comes at regular intervals, so build each substring.
            chkBx1 = DDManager.GetReportCheckBox1(); // - pchord.stxfls - Include change order sales tax in the total.
            // Here checkbox 2 controls uncomputed payroll, where the standard report uses it as
            // the PO tax flag.
            chkBx2 = DDManager.GetReportCheckBox2(); // - Include uncomputed payroll information in the total.
            optBx = DDManager.GetReportOptionButton(); // - Uncommitted cost option.

            mDrillDownController = drillDownController;
            wsHdr = GlobalValues.RptHdr;
            wsRptHdr = GlobalValues.RptHdr;
            while (wsRptHdr.Length > 0) {
                lngLowLn = (int)(lngLowLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref wsRptHdr, "\t")));
                MBString.Str_Nxt_Str(2, ref wsRptHdr, GlobalValues.CrtLnf); // - Ignore cr/lf.
            }

            ptr1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            pchordJobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr1 + 14));
            ptr2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            pchordCstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr2 + 14));

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            if (optBx == 1 || optBx == 3) {
                // Checkbox 1 goes in the PO tax-flag position that the standard report fills with
                // checkbox 2.
                Read_PO_Amounts_For_CostCode(pchordJobNum, pchordCstCde, ref curPoCos, chkBx1, ref curPoTax, 0, 0m);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // - Subcontract line cost for cost code.
            if (optBx == 2 || optBx == 3) {
                // Tax flag 0 and the true argument are what set this call apart from the standard
                // report's.
                Read_Change_Order_Amount_For_CostCode(pchordJobNum, pchordCstCde, 0, ref curChgOrdTtl, 0, 0m, true, ref curWorkInProgress);
                Read_Subcontract_Job_Costs_For_CostCode(pchordJobNum, pchordCstCde, ref curScCos, 0, 0m);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // - Committed costs.
            if (optBx == 2 || optBx == 3) {
                Read_Subcontract_Amount_For_CostCode(pchordJobNum, pchordCstCde, ref curScTot, 0, 0m);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // In this variant payroll depends on checkbox 2.
            if (chkBx2 == 1) {
                Read_Uncomputed_Payroll_For_Cost_Code(pchordJobNum, pchordCstCde, ref curUcsPr, ref curUdlPr, 0, 0m);
            }

            if (GlobalValues.IsCanadaVersion) {
                strBr_Stg[1] = MBString.Str_Fmt_Num(curPoCos);
                strBr_Stg[2] = MBString.Str_Fmt_Num(curScTot);
                strBr_Stg[3] = MBString.Str_Fmt_Num(curWorkInProgress);
                strBr_Stg[4] = MBString.Str_Fmt_Num(curScCos);
                strBr_Stg[5] = MBString.Str_Fmt_Num(curUcsPr);
                strBr_Stg[6] = MBString.Str_Fmt_Num(curUdlPr);
                strBr_Stg[7] = MBString.Str_Fmt_Num(curPoCos + curScTot + curWorkInProgress - curScCos + curUcsPr + curUdlPr);
                ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], strBr_Stg, ref wsHdr, ref lngLowLn, ref GlobalValues.RptHdr);
            } else {
                strBr_Stg[1] = MBString.Str_Fmt_Num(curPoCos);
                strBr_Stg[2] = MBString.Str_Fmt_Num(curPoTax);
                strBr_Stg[3] = MBString.Str_Fmt_Num(curScTot);
                strBr_Stg[4] = MBString.Str_Fmt_Num(curWorkInProgress);
                strBr_Stg[5] = MBString.Str_Fmt_Num(curScCos);
                strBr_Stg[6] = MBString.Str_Fmt_Num(curUcsPr);
                strBr_Stg[7] = MBString.Str_Fmt_Num(curUdlPr);
                strBr_Stg[8] = MBString.Str_Fmt_Num(curPoCos + curPoTax + curScTot + curWorkInProgress - curScCos + curUcsPr + curUdlPr);
                ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*slstax,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], strBr_Stg, ref wsHdr, ref lngLowLn, ref GlobalValues.RptHdr);
            }

            // Shared detail text and running counter for the sections below.
            strDtlTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, wsHdr, ref lngNutLn);

            whereClause = "pchord.jobnum = " + pchordJobNum.ToString() + " And pcorln.cstcde = " + pchordCstCde.ToString() + " And pchord.status < 5";
            if (GlobalValues.IsCanadaVersion) {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pchord", "70000003.RPF", whereClause, true);
            } else {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pchord,cmtcst*slstax", "70000003.RPF", whereClause, true);
            }

            // Section filters in this variant never get a phase term.
            whereClause = "pchord.jobnum = " + pchordJobNum.ToString() + " And pcorln.cstcde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*apjcst", "70000004.RPF", whereClause, true);

            string subconLit = "06070322.RPF"; // - Subcontractor payable, by package, by cost code.
            string changeOrderLit = "06040521.RPF"; // - Subcontract change order for cost code.
            if (GlobalValues.IsCanadaVersion) {
                changeOrderLit = "70000149.RPF";
                subconLit = "70000150.RPF";
            }

            whereClause = "subcon.jobnum = " + pchordJobNum.ToString() + " And subcon.status <> 2 And sbcnln.CstCde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*subcnt", subconLit, whereClause, true);

            // Only change orders with status 1 are listed, where the standard report takes every
            // status below 5.
            whereClause = "prmchg.jobnum = " + pchordJobNum.ToString() + " And sbcgln.cstcde = " + pchordCstCde.ToString() + " And prmchg.status = 1 And sbcgln.vndctc > 0";
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*cntchg", changeOrderLit, whereClause, true);

            whereClause = "payrec.status = 1 And tmcdln.jobnum = " + pchordJobNum.ToString() + " And tmcdln.cstcde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pyroll", "05020222.RPF", whereClause, true); // - Summary Payroll Report.

            whereClause = "dlypyr.jobnum = " + pchordJobNum.ToString() + " And dlypyr.cstcde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*dlypyr", "05050321.RPF", whereClause, true); // - Open Daily Payroll Batches by Cost Code.

            ReportUtilities.Rpt_End_Rpt(ref wsHdr);
        }

        /// <summary>
        /// Variant with no subcontract job-cost column, so nothing is subtracted and the total is a
        /// plain sum. The option mapping differs: 1 reads everything, 2 only PO amounts and 3 only
        /// subcontract and change-order amounts. Phase filtering is off throughout.
        /// </summary>
        public static void Rpt70000007(string[] RptLns, Controller drillDownController) {
            // Eight slots: index 0 stays empty, 1 to 7 hold the layout outside Canada and 1 to 6
            // the Canada one.
            string[] strBr_Stg = new string[8]; // - Strings to break into report literals.
            string strDtlTxt = string.Empty; // - Detail text from report template.
            int lngLowLn = 0; // - Current line number.
            string whereClause;
            int ptr1;
            decimal pchordJobNum;
            int ptr2;
            decimal pchordCstCde;
            int chkBx1;
            int chkBx2;
            int chkBx3;
            int optBx;
            decimal curPoCos = 0;
            decimal curPoTax = 0;
            decimal curScTot = 0;
            decimal curUcsPr = 0;
            decimal curUdlPr = 0;
            decimal curChgOrdTtl = 0;
            decimal curWorkInProgress = 0;
            string wsHdr;
            string wsRptHdr;
            int lngNutLn = 0;

            // - Pick out fields we need from the string parameters. The string comes at regular intervals, so build each substring.
            chkBx1 = DDManager.GetReportCheckBox1(); // - pchord.stxfls - Include change order sales tax in the total.
            chkBx2 = DDManager.GetReportCheckBox2(); // - pcorln.slstax - Include PO sales tax in the total.
            chkBx3 = DDManager.GetReportCheckBox3(); // - Include uncomputed payroll information in the total.
            optBx = DDManager.GetReportOptionButton(); // - Uncommitted cost option.

            mDrillDownController = drillDownController;

            wsHdr = GlobalValues.RptHdr;
            wsRptHdr = GlobalValues.RptHdr;
            while (wsRptHdr.Length > 0) {
                lngLowLn = (int)(lngLowLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref wsRptHdr, "\t")));
                MBString.Str_Nxt_Str(2, ref wsRptHdr, GlobalValues.CrtLnf); // - Ignore cr/lf.
            }

            ptr1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            pchordJobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr1 + 14));
            ptr2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            pchordCstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ptr2 + 14));

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // Options 1 and 2 read PO amounts here.
            if (optBx == 1 || optBx == 2) {
                string po_Journal_Entry_Date__Temp = string.Empty;
                decimal total_Rentwk_Amts__PCO__ = 0;
                // This overload also returns a date string, which is ignored, and a separate
                // amount that the next line folds into curPoCos, so the pchord column shows both.
                Read_PO_Amounts_For_CostCode(pchordJobNum, pchordCstCde, ref curPoCos, chkBx2, ref curPoTax, 0, 0m, ref po_Journal_Entry_Date__Temp, true, ref total_Rentwk_Amts__PCO__);
                curPoCos = curPoCos + total_Rentwk_Amts__PCO__;
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // - Subcontract line cost for cost code.
            if (optBx == 1 || optBx == 3) {
                // Options 1 and 3 read change orders and subcontract totals. No subcontract job
                // costs are read in this variant.
                Read_Change_Order_Amount_For_CostCode(pchordJobNum, pchordCstCde, chkBx1, ref curChgOrdTtl, 0, 0m, false, ref curWorkInProgress);
            }
            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            // - Committed costs.
            if (optBx == 1 || optBx == 3) {
                Read_Subcontract_Amount_For_CostCode(pchordJobNum, pchordCstCde, ref curScTot, 0, 0m);
            }

            System.Windows.Forms.Application.DoEvents();
            if (PrintingStopLight.IsRed) {
                return;
            }

            if (chkBx3 == 1) {
                Read_Uncomputed_Payroll_For_Cost_Code(pchordJobNum, pchordCstCde, ref curUcsPr, ref curUdlPr, 0, 0m);
            }

            if (GlobalValues.IsCanadaVersion) {
                strBr_Stg[1] = MBString.Str_Fmt_Num(curPoCos);
                strBr_Stg[2] = MBString.Str_Fmt_Num(curScTot);
                strBr_Stg[3] = MBString.Str_Fmt_Num(curWorkInProgress);
                strBr_Stg[4] = MBString.Str_Fmt_Num(curUcsPr);
                strBr_Stg[5] = MBString.Str_Fmt_Num(curUdlPr);
                // Example: PO 1000, subcontracts 5000, change orders 500, payroll 300 and daily
                // payroll 100 give 6900, with no deduction.
                strBr_Stg[6] = MBString.Str_Fmt_Num(curPoCos + curScTot + curWorkInProgress + curUcsPr + curUdlPr);
                ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*subcnt,cmtcst*cntchg,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], strBr_Stg, ref wsHdr, ref lngLowLn, ref GlobalValues.RptHdr);
            } else {
                strBr_Stg[1] = MBString.Str_Fmt_Num(curPoCos);
                strBr_Stg[2] = MBString.Str_Fmt_Num(curPoTax);
                strBr_Stg[3] = MBString.Str_Fmt_Num(curScTot);
                strBr_Stg[4] = MBString.Str_Fmt_Num(curWorkInProgress);
                strBr_Stg[5] = MBString.Str_Fmt_Num(curUcsPr);
                strBr_Stg[6] = MBString.Str_Fmt_Num(curUdlPr);
                // Adding a PO tax of 50 gives 6950.
                strBr_Stg[7] = MBString.Str_Fmt_Num(curPoCos + curPoTax + curScTot + curWorkInProgress + curUcsPr + curUdlPr);
                ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*slstax,cmtcst*subcnt,cmtcst*cntchg,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], strBr_Stg, ref wsHdr, ref lngLowLn, ref GlobalValues.RptHdr);
            }

            strDtlTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, wsHdr, ref lngNutLn);

            // The PO section here has no status filter and uses the 70000008.RPF template, and no
            // apjcst section follows.
            whereClause = "pchord.jobnum = " + pchordJobNum.ToString() + " And pcorln.cstcde = " + pchordCstCde.ToString();
            if (GlobalValues.IsCanadaVersion) {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pchord", "70000008.RPF", whereClause, true);
            } else {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pchord,cmtcst*slstax", "70000008.RPF", whereClause, true);
            }

            string subconLit = "06070322.RPF"; // - Subcontractor payable, by package, by cost code.
            string changeOrderLit = "06040521.RPF"; // - Subcontract change order for cost code.
            if (GlobalValues.IsCanadaVersion) {
                changeOrderLit = "70000149.RPF";
                subconLit = "70000150.RPF";
            }

            whereClause = "subcon.jobnum = " + pchordJobNum.ToString() + " And subcon.status <> 2 And sbcnln.CstCde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*subcnt", subconLit, whereClause, true);
            // Change orders keep the standard report's filter of status below 5.
            whereClause = "prmchg.jobnum = " + pchordJobNum.ToString() + " And sbcgln.cstcde = " + pchordCstCde.ToString() + " And prmchg.status < 5 And sbcgln.vndctc > 0";
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*cntchg", changeOrderLit, whereClause, true);

            whereClause = "payrec.status = 1 And tmcdln.jobnum = " + Convert.ToString(pchordJobNum) + " And tmcdln.cstcde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*pyroll", "05020222.RPF", whereClause, true); // - Summary Payroll Report.

            whereClause = "dlypyr.jobnum = " + pchordJobNum.ToString() + " And dlypyr.cstcde = " + pchordCstCde.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strDtlTxt, mDrillDownController, ref lngNutLn, "", "cmtcst*dlypyr", "05050321.RPF", whereClause, true); // - Open Daily Payroll Batches by Cost Code.
            // Closes the report on the header that Rpt_Usg_Str updated.
            ReportUtilities.Rpt_End_Rpt(ref wsHdr);
        }
    }
}
