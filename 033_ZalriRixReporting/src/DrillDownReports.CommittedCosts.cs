/*
 * Produces committed-cost drill-down reports for one job and cost code, which are read out of the
 * report's where clause in GlobalValues.RepWhr. Each method reads the dialog's settings from
 * DDManager and stores the controller in the shared static mDrillDownController. It then sums a
 * starting count from GlobalValues.RptHdr and gathers amounts through the Read_..._For_CostCode
 * helpers, checking PrintingStopLight between steps so that a stop request ends the report early.
 * The amounts are formatted into a column table and written as a total row by Rpt_Usg_Str;
 * GetBottomDetailRows and a chain of CodedReportMiracleWorker calls then append detail sections,
 * each with its own filter and report file. Rpt_End_Rpt closes the report; the first two methods
 * use the caller's connection, while Rpt70000007 opens and disposes its own.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using System;
using System.Windows.Forms;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Committed cost sub report.
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Committed_Cost_Sub_Report(NorveTor.SQL.Connection connection, string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Nine slots, but index 0 is never filled: the US layout uses 1 to 8 and the other
            // layout 1 to 7, so slot k lines up with the k-th key passed to Rpt_Usg_Str.
            string[] cStngTbl = new string[9];

            string theRptStrB = string.Empty;
            int theRptStrC = 0;
            string theLine = string.Empty;
            int theIndex = 0;
            decimal theJobNumb = 0;
            int indx = 0;
            decimal theCstCde = 0;
            int checkBox1 = 0;
            int checkBox2 = 0;
            int checkBox3 = 0;
            int checkBox4 = 0;
            int optBtnBrns = 0;
            decimal thePOAmt = 0;
            decimal thePOTax = 0;
            decimal theCOAft = 0;
            decimal thePayRl = 0;
            decimal theDlyPy = 0;
            decimal theSubAmt = 0;
            decimal theSubBck = 0;
            decimal theOvdHld = 0;
            decimal thePhsNum = 0;
            string theRptSoFar = string.Empty;
            string theDetSoFar = string.Empty;
            int theRptStr = 0;
            string theRptWhat = string.Empty;

            // Only the value 1 is tested for these boxes below: checkBox1 goes to the change-order
            // read, checkBox2 to the PO read, checkBox3 switches on the payroll totals and
            // checkBox4 turns on phase filtering for every read and every detail filter.
            checkBox1 = DDManager.GetReportCheckBox1();
            checkBox2 = DDManager.GetReportCheckBox2();
            checkBox3 = DDManager.GetReportCheckBox3();    //-- Incl Uncomputed Payroll.
            checkBox4 = DDManager.GetReportCheckBox4();    //-- Phase
            optBtnBrns = DDManager.GetReportOptionButton();//-- Printed Cost Details By
            // mDrillDownController is a shared static field, so it must be set here before the
            // CodedReportMiracleWorker calls below receive it; the last method to run leaves its
            // controller in place.
            mDrillDownController = drillDownController;

            //-- ========================================
            theRptSoFar = GlobalValues.RptHdr;
            // Both copies start from the current header: theRptSoFar accumulates the report text
            // and is passed on by ref, while theDetSoFar is a scratch copy that the loop below
            // consumes.
            theDetSoFar = GlobalValues.RptHdr;

            //-- compute starting lpi
            while (theDetSoFar.Length > 0)
            {
                // Each pass takes a tab-delimited piece through Str_Nxt_Str, adds its numeric
                // value to theRptStr and then takes the rest up to GlobalValues.CrtLnf. The loop
                // ends only because both calls shorten theDetSoFar through ref; the sum becomes
                // the starting count handed to Rpt_Usg_Str.
                theRptStr = (int)(theRptStr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref theDetSoFar, "\t")));
                theRptWhat = MBString.Str_Nxt_Str(2, ref theDetSoFar, GlobalValues.CrtLnf);
            }

            //-- extract job from where clause
            theIndex = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            // IndexOf gives a 0-based start and the +1 makes it 1-based, so theIndex + 14 equals
            // the start plus 15, the length of "pchord.jobnum =", and the substring begins just
            // after the equals sign. For "pchord.jobnum = 123 And ..." the start is 0, so
            // Substring(15) gives " 123 And ...", from which Str_Num_Val reads the job number. If
            // the text is absent, IndexOf gives -1 and reading starts at offset 14 of the clause.
            theJobNumb = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(theIndex + 14));

            indx = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            // Same offset rule for "pcorln.cstcde =", which is also 15 characters long.
            theCstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(indx + 14));

            //-- when checkbox is on (1)
            if (checkBox4 == 1)
            {
                //-- extract phase from where clause
                int pha = GlobalValues.RepWhr.IndexOf("pchord.phsnum =") + 1;
                // The phase is parsed only when phase filtering is on; otherwise thePhsNum stays
                // 0, and checkBox4 alone decides below whether a phase condition is added.
                thePhsNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(pha + 14));
            }

            // DoEvents lets the window handle a stop request; if PrintingStopLight is red the
            // method returns at once, before the total row is written and without calling
            // Rpt_End_Rpt.
            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            // Option 1 reads purchase orders only, 2 subcontracts only and 3 both; any other value
            // skips both groups and leaves their amounts at 0 in the total.
            if (optBtnBrns == 1 || optBtnBrns == 3)
            {
                //-- PO Amounts
                Read_PO_Amounts_For_CostCode(connection, theJobNumb, theCstCde, ref thePOAmt, checkBox2, ref thePOTax, checkBox4, thePhsNum);
            }

            // Checked again after each database read so a stop takes effect between reads.
            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            // Options 2 and 3 gate the subcontract change orders and AP job costs here and the
            // subcontract amount in the next block; the change-order read fills theOvdHld and the
            // job-cost read fills theSubAmt.
            if (optBtnBrns == 2 || optBtnBrns == 3)
            {
                //-- Subcontract change orders
                Read_Change_Order_Amount_For_CostCode(connection, theJobNumb, theCstCde, checkBox1, ref theCOAft, checkBox4, thePhsNum, false, ref theOvdHld);

                //-- AP job costs
                Read_Subcontract_Job_Costs_For_CostCode(connection, theJobNumb, theCstCde, ref theSubAmt, checkBox4, thePhsNum);
            }

            // Stop check between the subcontract reads.
            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            if (optBtnBrns == 2 || optBtnBrns == 3)
            {
                //-- Subcontract comm amount
                Read_Subcontract_Amount_For_CostCode(connection, theJobNumb, theCstCde, ref theSubBck, checkBox4, thePhsNum);
            }

            // Last stop check; after this point the report runs to its end.
            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            // Payroll is read only when checkBox3 is 1; otherwise thePayRl and theDlyPy stay 0 and
            // add nothing to the total.
            if (checkBox3 == 1)
            {
                //-- check bx True
                //-- Uncomputed payrol< cost debits and credits
                Read_Uncomputed_Payroll_For_Cost_Code(connection, theJobNumb, theCstCde, ref thePayRl, ref theDlyPy, checkBox4, thePhsNum);
            }

            // The two layouts differ only by the sales tax column: the US layout puts thePOTax in
            // slot 2 and shifts every later amount one slot to the right.
            if (GlobalValues.IsCanadaVersion)
            {
                //-- Canadian version
                cStngTbl[1] = MBString.Str_Fmt_Num(thePOAmt);
                cStngTbl[2] = MBString.Str_Fmt_Num(theSubBck);
                cStngTbl[3] = MBString.Str_Fmt_Num(theOvdHld);
                cStngTbl[4] = MBString.Str_Fmt_Num(theSubAmt);
                cStngTbl[5] = MBString.Str_Fmt_Num(thePayRl);
                cStngTbl[6] = MBString.Str_Fmt_Num(theDlyPy);
                // The total adds the PO, subcontract, change order and payroll amounts and
                // subtracts AP job costs. For example, PO 1000, subcontract 2000, change orders
                // 300, AP job costs 500, payroll 100 and daily payroll 20 give 2920.
                cStngTbl[7] = MBString.Str_Fmt_Num(thePOAmt + theSubBck + theOvdHld - theSubAmt + thePayRl + theDlyPy);
                // The column keys are listed in the same order as the table slots; the accumulated
                // report, the running count and GlobalValues.RptHdr are all updated by ref.
                ReportUtilities.Rpt_Usg_Str(connection, "cmtcst*pchord,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], cStngTbl, ref theRptSoFar, ref theRptStr, ref GlobalValues.RptHdr);
            }
            else
            {
                //-- US version
                cStngTbl[1] = MBString.Str_Fmt_Num(thePOAmt);
                cStngTbl[2] = MBString.Str_Fmt_Num(thePOTax);
                cStngTbl[3] = MBString.Str_Fmt_Num(theSubBck);
                cStngTbl[4] = MBString.Str_Fmt_Num(theOvdHld);
                cStngTbl[5] = MBString.Str_Fmt_Num(theSubAmt);
                cStngTbl[6] = MBString.Str_Fmt_Num(thePayRl);
                cStngTbl[7] = MBString.Str_Fmt_Num(theDlyPy);
                // Same total with sales tax added: with the figures above and a tax of 50 it is
                // 2970.
                cStngTbl[8] = MBString.Str_Fmt_Num(thePOAmt + thePOTax + theSubBck + theOvdHld - theSubAmt + thePayRl + theDlyPy);
                ReportUtilities.Rpt_Usg_Str(connection, "cmtcst*pchord,cmtcst*slstax,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], cStngTbl, ref theRptSoFar, ref theRptStr, ref GlobalValues.RptHdr);
            }

            //-- Cstcde Total Lines
            theRptStrB = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, theRptSoFar, ref theRptStrC);

            //-- PO Lines
            theLine = "pchord.jobnum = " + theJobNumb + " And pcorln.cstcde = " + theCstCde + " And pchord.status < 5";
            // GetBottomDetailRows above derived theRptStrB and theRptStrC from the report so far.
            // Every detail section gets the same theRptStrB and passes theRptStrC by ref, so each
            // section continues from the value the previous one left and the order of sections
            // matters. The phase condition is appended only when checkBox4 is 1.
            if (checkBox4 == 1) theLine = theLine + " And pchord.phsnum = " + thePhsNum;
            if (GlobalValues.IsCanadaVersion)
            {
                // PO lines are limited to orders with status below 5; the US call adds the sales
                // tax key so the detail matches that column.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pchord", "70000003.RPF", theLine, true);
            }
            else
            {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pchord,cmtcst*slstax", "70000003.RPF", theLine, true);
            }

            //-- AP Vend Inv Job Costs Lines
            theLine = "pchord.jobnum = " + theJobNumb + " And pcorln.cstcde = " + theCstCde;
            // AP job cost lines use the same job and cost code but no status condition.
            if (checkBox4 == 1) theLine = theLine + " And pchord.phsnum = " + thePhsNum;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*apjcst", "70000004.RPF", theLine, true);

            //=====================================================
            //-- Progress Payment Detail
            string theL1 = "06070322.RPF";
            // The Canadian version swaps in other report files; theL1 serves the subcontract
            // section and theL2 the change-order section.
            string theL2 = "06040521.RPF";

            if (GlobalValues.IsCanadaVersion)
            {
                //-- Canadian version
                theL1 = "70000150.RPF";
                theL2 = "70000149.RPF";
            }

            //-- A/P Invoice, Pay Request & Sub Payment By Job and Cost Code
            theLine = "subcon.jobnum = " + theJobNumb + " And subcon.status <> 2 And sbcnln.CstCde = " + theCstCde;
            // Subcontracts with status 2 are left out; the phase condition is on subcon.phsnum.
            if (checkBox4 == 1) theLine = theLine + " And subcon.phsnum = " + thePhsNum;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*subcnt", theL1, theLine, true);

            //-- Change Orders Detail
            theLine = "prmchg.jobnum = " + theJobNumb + " And sbcgln.cstcde = " + theCstCde + " And prmchg.status < 5 And sbcgln.vndctc > 0";
            // Change-order detail keeps headers with status below 5 and lines whose vndctc is
            // positive.
            if (checkBox4 == 1) theLine = theLine + " And prmchg.phsnum = " + thePhsNum;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*cntchg", theL2, theLine, true);

            //-- Cost Uncomputed Payroll lines
            theLine = "payrec.status = 1 And tmcdln.jobnum = " + theJobNumb + " And tmcdln.cstcde = " + theCstCde;
            // Payroll detail requires payrec.status = 1 and is built whatever checkBox3 is; only
            // the payroll totals depend on that box.
            if (checkBox4 == 1) theLine = theLine + " And tmcdln.phsnum = " + thePhsNum;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pyroll", "05020222.RPF", theLine, true);

            //-- Cost Uncomputed Daily Payroll lines
            theLine = "dlypyr.jobnum = " + theJobNumb + " And dlypyr.cstcde = " + theCstCde;
            if (checkBox4 == 1) theLine = theLine + " And dlypyr.phsnum = " + thePhsNum;
            // Daily payroll detail is filtered by the dlypyr job, cost code and, if chosen, phase.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*dlypyr", "05050321.RPF", theLine, true);

            // Finishes the report from the accumulated text; this is reached only when no stop was
            // requested.
            ReportUtilities.Rpt_End_Rpt(connection, ref theRptSoFar);
        }
        /// <summary>
        /// Job settlement committed cost sub report.
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Job_Settlement_Committed_Cost_Sub_Report(NorveTor.SQL.Connection connection, string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Same layout as the committed cost sub report, but without phase filtering: every
            // read gets 0 for the phase flag and number, and no detail filter has a phase
            // condition.
            string[] cStngTbl = new string[9];

            string theRptStrB = string.Empty;
            int theRptStrC = 0;
            string theLine = string.Empty;
            int theIndex = 0;
            decimal theJobNumb = 0;
            int indx = 0;
            decimal theCstCde = 0;
            int checkBox1 = 0;
            int checkBox2 = 0;
            int optBtnBrns = 0;
            decimal thePOAmt = 0;
            decimal thePOTax = 0;
            decimal theCOAft = 0;
            decimal thePayRl = 0;
            decimal theDlyPy = 0;
            decimal theSubAmt = 0;
            decimal theSubBck = 0;
            decimal theOvdHld = 0;
            string theRptSoFar = string.Empty;
            string theDetSoFar = string.Empty;
            int theRptStr = 0;
            string theRptWhat = string.Empty;

            // Only these two boxes and the option button are read; checkBox1 feeds the PO read and
            // checkBox2 switches on the payroll totals.
            checkBox1 = DDManager.GetReportCheckBox1();    //-- Inc Purch Freight/Tax.
            checkBox2 = DDManager.GetReportCheckBox2();    //-- Incl Uncomputed Payroll.
            optBtnBrns = DDManager.GetReportOptionButton();
            mDrillDownController = drillDownController;

            //-- ========================================
            theRptSoFar = GlobalValues.RptHdr;
            theDetSoFar = GlobalValues.RptHdr;

            //-- compute starting lpi
            while (theDetSoFar.Length > 0)
            {
                // Same header scan as above: the tab-delimited values are summed into theRptStr
                // until theDetSoFar is used up.
                theRptStr = (int)(theRptStr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref theDetSoFar, "\t")));
                theRptWhat = MBString.Str_Nxt_Str(2, ref theDetSoFar, GlobalValues.CrtLnf);
            }

            //-- extract job from where clause
            theIndex = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            // The +1 and +14 together skip the 15 characters of "pchord.jobnum =" so parsing
            // starts after the equals sign.
            theJobNumb = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(theIndex + 14));

            indx = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            theCstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(indx + 14));

            Application.DoEvents();
            // A stop request returns before any amount is read and without ending the report.
            if (PrintingStopLight.IsRed) return;

            // Same option mapping as the committed cost sub report: 1 purchase orders, 2
            // subcontracts, 3 both.
            if (optBtnBrns == 1 || optBtnBrns == 3)
            {
                //-- PO Amounts
                Read_PO_Amounts_For_CostCode(connection, theJobNumb, theCstCde, ref thePOAmt, checkBox1, ref thePOTax, 0, 0);
            }

            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            // The change-order read gets 0 for the check box and true as its eighth argument,
            // where the committed cost sub report passes checkBox1 and false.
            if (optBtnBrns == 2 || optBtnBrns == 3)
            {
                //-- Subcontract change orders
                Read_Change_Order_Amount_For_CostCode(connection, theJobNumb, theCstCde, 0, ref theCOAft, 0, 0, true, ref theOvdHld);

                //-- AP job costs
                Read_Subcontract_Job_Costs_For_CostCode(connection, theJobNumb, theCstCde, ref theSubAmt, 0, 0);
            }

            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            if (optBtnBrns == 2 || optBtnBrns == 3)
            {
                //-- Subcontract comm amount
                Read_Subcontract_Amount_For_CostCode(connection, theJobNumb, theCstCde, ref theSubBck, 0, 0);
            }

            Application.DoEvents();
            if (PrintingStopLight.IsRed) return;

            // Here checkBox2, not checkBox3, switches on the payroll totals.
            if (checkBox2 == 1)
            {
                //-- check bx True
                //-- Uncomputed payrol< cost debits and credits
                Read_Uncomputed_Payroll_For_Cost_Code(connection, theJobNumb, theCstCde, ref thePayRl, ref theDlyPy, 0, 0);
            }

            if (GlobalValues.IsCanadaVersion)
            {
                //-- Canadian version
                cStngTbl[1] = MBString.Str_Fmt_Num(thePOAmt);
                cStngTbl[2] = MBString.Str_Fmt_Num(theSubBck);
                cStngTbl[3] = MBString.Str_Fmt_Num(theOvdHld);
                cStngTbl[4] = MBString.Str_Fmt_Num(theSubAmt);
                cStngTbl[5] = MBString.Str_Fmt_Num(thePayRl);
                cStngTbl[6] = MBString.Str_Fmt_Num(theDlyPy);
                // Same total as the committed cost sub report, with AP job costs subtracted.
                cStngTbl[7] = MBString.Str_Fmt_Num(thePOAmt + theSubBck + theOvdHld - theSubAmt + thePayRl + theDlyPy);
                ReportUtilities.Rpt_Usg_Str(connection, "cmtcst*pchord,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], cStngTbl, ref theRptSoFar, ref theRptStr, ref GlobalValues.RptHdr);
            }
            else
            {
                //-- US version
                cStngTbl[1] = MBString.Str_Fmt_Num(thePOAmt);
                cStngTbl[2] = MBString.Str_Fmt_Num(thePOTax);
                cStngTbl[3] = MBString.Str_Fmt_Num(theSubBck);
                cStngTbl[4] = MBString.Str_Fmt_Num(theOvdHld);
                cStngTbl[5] = MBString.Str_Fmt_Num(theSubAmt);
                cStngTbl[6] = MBString.Str_Fmt_Num(thePayRl);
                cStngTbl[7] = MBString.Str_Fmt_Num(theDlyPy);
                // US total including sales tax; slot 8 is the last one used.
                cStngTbl[8] = MBString.Str_Fmt_Num(thePOAmt + thePOTax + theSubBck + theOvdHld - theSubAmt + thePayRl + theDlyPy);
                ReportUtilities.Rpt_Usg_Str(connection, "cmtcst*pchord,cmtcst*slstax,cmtcst*subcnt,cmtcst*cntchg,cmtcst*apjcst,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], cStngTbl, ref theRptSoFar, ref theRptStr, ref GlobalValues.RptHdr);
            }

            //-- Cstcde Total Lines
            theRptStrB = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, theRptSoFar, ref theRptStrC);

            //-- PO Lines
            theLine = "pchord.jobnum = " + theJobNumb + " And pcorln.cstcde = " + theCstCde + " And pchord.status < 5";
            // The Canadian version keeps 70000003.RPF for PO lines, while the US call uses
            // 70000155.RPF.
            if (GlobalValues.IsCanadaVersion)
            {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pchord", "70000003.RPF", theLine, true);
            }
            else
            {
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pchord,cmtcst*slstax", "70000155.RPF", theLine, true);
            }

            //-- AP Vend Inv Job Costs Lines
            theLine = "pchord.jobnum = " + theJobNumb + " And pcorln.cstcde = " + theCstCde;
            // AP job cost lines without a status or phase condition.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*apjcst", "70000004.RPF", theLine, true);

            //=====================================================
            //-- Progress Payment Detail
            string theL1 = "06070322.RPF";
            string theL2 = "06040521.RPF";

            if (GlobalValues.IsCanadaVersion)
            {
                //-- Canadian version
                theL2 = "70000149.RPF";
                // Same Canadian files as in the committed cost sub report, only assigned in the
                // opposite order.
                theL1 = "70000150.RPF";
            }

            //-- A/P Invoice, Pay Request & Sub Payment By Job and Cost Code
            theLine = "subcon.jobnum = " + theJobNumb + " And subcon.status <> 2 And sbcnln.CstCde = " + theCstCde;
            // Subcontracts with status 2 are left out.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*subcnt", theL1, theLine, true);

            //-- Change Orders Detail
            theLine = "prmchg.jobnum = " + theJobNumb + " And sbcgln.cstcde = " + theCstCde + " And prmchg.status = 1 And sbcgln.vndctc > 0";
            // Change orders are limited to status 1 here, narrower than the status below 5 used in
            // the other two methods.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*cntchg", theL2, theLine, true);

            //-- Cost Uncomputed Payroll lines
            theLine = "payrec.status = 1 And tmcdln.jobnum = " + theJobNumb + " And tmcdln.cstcde = " + theCstCde;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pyroll", "05020222.RPF", theLine, true);

            //-- Cost Uncomputed Daily Payroll lines
            theLine = "dlypyr.jobnum = " + theJobNumb + " And dlypyr.cstcde = " + theCstCde;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*dlypyr", "05050321.RPF", theLine, true);

            // Ends the report once all sections are appended.
            ReportUtilities.Rpt_End_Rpt(connection, ref theRptSoFar);
        }


        //-------------------------------
        // Rpt70000007: Committed Cost Details
        //-------------------------------

        /// <summary>
        /// Committed Cost Details
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        public static void Rpt70000007(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // The method opens its own connection; the using block disposes of it on every exit,
            // including the early returns after a stop request.
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Eight slots: the US layout fills 1 to 7 and the other layout 1 to 6, because
                // this report has no AP job cost column.
                string[] cStngTbl = new string[8];

                string theRptStrB = string.Empty;
                int theRptStrC = 0;
                string theLine = string.Empty;
                int theIndex = 0;
                decimal theJobNumb = 0;
                int indx = 0;
                decimal theCstCde = 0;
                int checkBox1 = 0;
                int checkBox2 = 0;
                int checkBox3 = 0;
                int optBtnBrns = 0;
                decimal thePOAmt = 0;
                decimal thePOTax = 0;
                decimal theCOAft = 0;
                decimal thePayRl = 0;
                decimal theDlyPy = 0;
                decimal theSubBck = 0;
                decimal theOvdHld = 0;
                string theRptSoFar = string.Empty;
                string theDetSoFar = string.Empty;
                int theRptStr = 0;
                string theRptWhat = string.Empty;

                // checkBox1 feeds the change-order read, checkBox2 the PO read and checkBox3 the
                // payroll totals; there is no phase box.
                checkBox1 = DDManager.GetReportCheckBox1();    //-- Opened/Pending Only.
                checkBox2 = DDManager.GetReportCheckBox2();    //-- Inc Purch Freight/Tax.
                checkBox3 = DDManager.GetReportCheckBox3();    //-- Incl Uncomputed Payroll.
                optBtnBrns = DDManager.GetReportOptionButton();
                mDrillDownController = drillDownController;
                //-- ========================================
                theRptSoFar = GlobalValues.RptHdr;
                theDetSoFar = GlobalValues.RptHdr;

                //-- compute starting lpi
                while (theDetSoFar.Length > 0)
                {
                    // Same header scan: the running count starts from the sum of the tab-delimited
                    // values in GlobalValues.RptHdr.
                    theRptStr = (int)(theRptStr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref theDetSoFar, "\t")));
                    theRptWhat = MBString.Str_Nxt_Str(2, ref theDetSoFar, GlobalValues.CrtLnf);
                }

                //-- extract job from where clause
                theIndex = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
                theJobNumb = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(theIndex + 14));
                indx = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
                theCstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(indx + 14));

                Application.DoEvents();
                if (PrintingStopLight.IsRed) return;

                // The option mapping differs from the two sub reports: 1 reads both groups, 2
                // purchase orders only and 3 subcontracts only.
                if (optBtnBrns == 1 || optBtnBrns == 2)
                {
                    //-- PO Amounts
                    string poHdrRows = string.Empty;
                    Decimal cfhAmt = 0;
                    // This overload also takes poHdrRows and true, and returns an extra amount in
                    // cfhAmt that is added into the PO total; for example, PO 800 plus 40 gives
                    // 840 in the PO column.
                    Read_PO_Amounts_For_CostCode(connection, theJobNumb, theCstCde, ref thePOAmt, checkBox2, ref thePOTax, 0, 0, ref poHdrRows, true, ref cfhAmt);
                    thePOAmt += cfhAmt;
                }

                Application.DoEvents();
                if (PrintingStopLight.IsRed) return;

                if (optBtnBrns == 1 || optBtnBrns == 3)
                {
                    //-- Subcontract change orders
                    Read_Change_Order_Amount_For_CostCode(connection, theJobNumb, theCstCde, checkBox1, ref theCOAft, 0, 0, false, ref theOvdHld);
                }

                Application.DoEvents();
                if (PrintingStopLight.IsRed) return;

                if (optBtnBrns == 1 || optBtnBrns == 3)
                {
                    //-- Subcontract comm amount
                    Read_Subcontract_Amount_For_CostCode(connection, theJobNumb, theCstCde, ref theSubBck, 0, 0);
                }

                Application.DoEvents();
                if (PrintingStopLight.IsRed) return;

                // Payroll totals are read only when checkBox3 is 1.
                if (checkBox3 == 1)
                {
                    //-- check bx True
                    //-- Uncomputed payrol< cost debits and credits
                    Read_Uncomputed_Payroll_For_Cost_Code(connection, theJobNumb, theCstCde, ref thePayRl, ref theDlyPy, 0, 0);
                }

                if (GlobalValues.IsCanadaVersion)
                {
                    //-- Canadian version
                    cStngTbl[1] = MBString.Str_Fmt_Num(thePOAmt);
                    cStngTbl[2] = MBString.Str_Fmt_Num(theSubBck);
                    cStngTbl[3] = MBString.Str_Fmt_Num(theOvdHld);
                    cStngTbl[4] = MBString.Str_Fmt_Num(thePayRl);
                    cStngTbl[5] = MBString.Str_Fmt_Num(theDlyPy);
                    // The total has no AP job cost term: PO 1000, subcontract 2000, change orders
                    // 300, payroll 100 and daily payroll 20 give 3420.
                    cStngTbl[6] = MBString.Str_Fmt_Num(thePOAmt + theSubBck + theOvdHld + thePayRl + theDlyPy);
                    ReportUtilities.Rpt_Usg_Str(connection, "cmtcst*pchord,cmtcst*subcnt,cmtcst*cntchg,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], cStngTbl, ref theRptSoFar, ref theRptStr, ref GlobalValues.RptHdr);
                }
                else
                {
                    //-- US version
                    cStngTbl[1] = MBString.Str_Fmt_Num(thePOAmt);
                    cStngTbl[2] = MBString.Str_Fmt_Num(thePOTax);
                    cStngTbl[3] = MBString.Str_Fmt_Num(theSubBck);
                    cStngTbl[4] = MBString.Str_Fmt_Num(theOvdHld);
                    cStngTbl[5] = MBString.Str_Fmt_Num(thePayRl);
                    cStngTbl[6] = MBString.Str_Fmt_Num(theDlyPy);
                    // With a sales tax of 50 added, the same figures give 3470.
                    cStngTbl[7] = MBString.Str_Fmt_Num(thePOAmt + thePOTax + theSubBck + theOvdHld + thePayRl + theDlyPy);
                    ReportUtilities.Rpt_Usg_Str(connection, "cmtcst*pchord,cmtcst*slstax,cmtcst*subcnt,cmtcst*cntchg,cmtcst*pyroll,cmtcst*dlypyr,cmtcst*total_", RptLns[1], cStngTbl, ref theRptSoFar, ref theRptStr, ref GlobalValues.RptHdr);
                }

                //-- Global
                theRptStrB = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, theRptSoFar, ref theRptStrC);

                //-- PO Lines
                theLine = "pchord.jobnum = " + theJobNumb + " And pcorln.cstcde = " + theCstCde;
                // PO lines have no status condition here, and 70000008.RPF serves both versions;
                // unlike the sub reports, there is no AP job cost section after this.
                if (GlobalValues.IsCanadaVersion)
                {
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pchord", "70000008.RPF", theLine, true);
                }
                else
                {
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pchord,cmtcst*slstax", "70000008.RPF", theLine, true);
                }

                //=====================================================
                //-- Progress Payment Detail
                string theL1 = "06070322.RPF";
                string theL2 = "06040521.RPF";

                if (GlobalValues.IsCanadaVersion)
                {
                    //-- Canadian version
                    theL2 = "70000149.RPF";
                    // Same Canadian report files as the other two methods.
                    theL1 = "70000150.RPF";
                }

                //-- A/P Invoice, Pay Request & Sub Payment By Job and Cost Code
                theLine = "subcon.jobnum = " + theJobNumb + " And subcon.status <> 2 And sbcnln.CstCde = " + theCstCde;
                // Subcontracts with status 2 are left out.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*subcnt", theL1, theLine, true);

                //-- Change Orders Detail
                theLine = "prmchg.jobnum = " + theJobNumb + " And sbcgln.cstcde = " + theCstCde + " And prmchg.status < 5 And sbcgln.vndctc > 0";
                // Change orders with status below 5 and a positive vndctc.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*cntchg", theL2, theLine, true);

                //-- Cost Uncomputed Payroll lines
                theLine = "payrec.status = 1 And tmcdln.jobnum = " + theJobNumb + " And tmcdln.cstcde = " + theCstCde;
                // Payroll detail is built whatever checkBox3 is.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*pyroll", "05020222.RPF", theLine, true);

                //-- Cost Uncomputed Daily Payroll lines
                theLine = "dlypyr.jobnum = " + theJobNumb + " And dlypyr.cstcde = " + theCstCde;
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], theRptStrB, mDrillDownController, ref theRptStrC, "", "cmtcst*dlypyr", "05050321.RPF", theLine, true);

                // Ends the report inside the using block, before the connection is disposed.
                ReportUtilities.Rpt_End_Rpt(connection, ref theRptSoFar);
            }
        }
    }
}
