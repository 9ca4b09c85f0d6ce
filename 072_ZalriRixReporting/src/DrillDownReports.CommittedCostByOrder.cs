/*
 * Builds four committed-cost drill-down reports from the filter text in GlobalValues.RepWhr:
 * purchase-order lines for a job and cost code in two layouts, subcontract costs for a job and
 * cost code, and a contract amount with its change orders. Each method first sums column widths
 * from GlobalValues.RptHdr and pulls numbers out of RepWhr by searching for fixed markers. It then
 * fetches tab- and line-delimited rows, renders each through ReportUtilities.Rpt_Usg_Str and
 * registers it with the drill-down controller kept in mDrillDownController. Total lines follow the
 * detail rows, and Rpt_End_Rpt closes the report. Application.DoEvents runs between steps so a
 * press of PrintingStopLight can end a report part way.
 */
using System;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DB;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        #region "PelraRo Committed Cost Report By Purchase Order Drilldown"
        /// <summary>
        /// Lists purchase-order lines for one job and cost code with ordered, received, cancelled
        /// and remaining quantities, price, remaining value and a tax column, then prints totals.
        /// Apart from RptLns and the controller, every input comes from GlobalValues and DDManager,
        /// so RepWhr and RptHdr must be set before the call.
        /// </summary>
        public static void Rpt70000003(string[] RptLns, Controller drillDownController)
        {
            // Cells are filled from index 1 upward to match the column keys passed to Rpt_Usg_Str;
            // index 0 is never set and indexes 1 to 8 are used here.
            string[] r = new string[10];

            int rptRowNum = 0;
            decimal jobNum = 0;
            int jobNumSPos = 0;
            int jobNumEPos = 0;
            decimal phaseNum = 0;
            int costCdePos = 0;
            decimal costCde = 0;

            decimal totalOriginalAmount80 = 0;
            decimal totalAmount80 = 0;
            decimal totalAmount81 = 0;
            string myResults80 = string.Empty;
            string poDetailResult = string.Empty;
            decimal orderQty = 0;
            decimal receivedQty = 0;
            decimal cancelledQty = 0;
            decimal remainingQty = 0;
            decimal outstanding = 0;
            decimal currentAmount = 0;

            string rpthdr = string.Empty;
            string crtLinefeed = GlobalValues.CrtLnf;

            int totalWidth = 0;
            string tempReptLn = string.Empty;

            int tempQsValue = 0;
            // Check box 2 is only handed on to Read_PO_Amounts_For_CostCode; check box 4 decides
            // whether a phase number is parsed and passed as well.
            tempQsValue = DDManager.GetReportCheckBox2();
            int showSubs = 0;
            showSubs = DDManager.GetReportCheckBox4();

            mDrillDownController = drillDownController;
            rpthdr = GlobalValues.RptHdr;

            string restOfRptLn = string.Empty;
            restOfRptLn = GlobalValues.RptHdr;

            // Walks RptHdr one line at a time, adding the number in a tab-delimited field of each
            // line to totalWidth; the second Str_Nxt_Str call moves restOfRptLn on past the line
            // break, and the loop ends once nothing is left.
            while (restOfRptLn.Length > 0)
            {
                totalWidth = (int)(totalWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref restOfRptLn, "\t")));
                MBString.Str_Nxt_Str(2, ref restOfRptLn, crtLinefeed);
            }

            // IndexOf gives a zero-based index and the +1 makes it one-based, so adding 14 lands
            // just past the 15-character marker ending in '='; for 'pchord.jobnum = 42 And ...'
            // the index is 0, the position 1, and Substring(15) hands ' 42 And ...' to
            // Str_Num_Val.
            jobNumSPos = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            jobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jobNumSPos + 14));
            // Same offset rule for the cost code marker, which is also 15 characters long.
            costCdePos = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            costCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring((costCdePos + 14)));
            // Phase is read only when check box 4 is on; otherwise phaseNum stays 0 when passed
            // below.
            if (showSubs == (int)enumBoolean.True)
            {
                jobNumEPos = (GlobalValues.RepWhr.IndexOf("pchord.phsnum =") + 1);
                phaseNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring((int)jobNumEPos + 14));
            }

            // DoEvents lets the window process a click on the stop light before the check;
            // returning here ends the method with no rows or totals written.
            Application.DoEvents();
            if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
            {
                return;
            }

            // Fills myResults80 with one line per order line, fields split by tabs, and fills the
            // ref totals printed in the footer; Rpt70000008 passes true instead of false here and
            // zeros for the show-subs and phase inputs.
            Read_PO_Amounts_For_CostCode(jobNum, costCde, ref totalOriginalAmount80, tempQsValue, ref totalAmount80,
                                        showSubs, phaseNum, ref myResults80, false, ref totalAmount81);

            while (myResults80.Length > 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
                {
                    return;
                }
                // Fields are taken in a fixed order: purchase-order value, ordered, received and
                // cancelled quantities, price, then tax; this must match how
                // Read_PO_Amounts_For_CostCode builds each line.
                tempReptLn = MBString.Str_Nxt_Str(1, ref myResults80, crtLinefeed);
                r[1] = MBString.Str_Nxt_Str(1, ref tempReptLn, "\t");
                orderQty = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                // The second argument of Str_Fmt_Num differs by column: 4 for quantities, 6 for
                // price, none for money amounts.
                r[2] = MBString.Str_Fmt_Num(orderQty, 4);
                receivedQty = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                r[3] = MBString.Str_Fmt_Num(receivedQty, 4);
                cancelledQty = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                r[4] = MBString.Str_Fmt_Num(cancelledQty, 4);
                // Remaining quantity and value are computed here rather than read: ordering 10,
                // receiving 4 and cancelling 1 leaves 5, and a price of 2.5 gives a current amount
                // of 12.5.
                remainingQty = (orderQty - receivedQty - cancelledQty);
                r[5] = MBString.Str_Fmt_Num(remainingQty, 4);
                outstanding = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                r[6] = MBString.Str_Fmt_Num(outstanding, 6);
                currentAmount = (remainingQty * outstanding);
                r[7] = MBString.Str_Fmt_Num(currentAmount);

                // Both branches parse the last field the same way; only the key for the eighth
                // column changes, slstax versus pstamt.
                if (!GlobalValues.IsCanadaVersion)
                {
                    r[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t")));
                    // Column keys are matched to r[1] onward in order, and the call can update
                    // rpthdr, totalWidth and GlobalValues.RptHdr through its ref parameters.
                    ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*ordqty,cmtcst*rcvqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*slstax", RptLns[1], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
                }
                else
                {
                    r[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t")));
                    ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*ordqty,cmtcst*rcvqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*pstamt", RptLns[1], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
                }

                // rptRowNum is passed by ref through both calls and across loop passes, so it
                // keeps counting rows while each row is registered with the controller, pairing
                // the cmtcst*pchord cell with pchord.recnum.
                poDetailResult = ReportUtilities.GetBottomDetailRows(RptLns[1] + crtLinefeed, rpthdr, ref rptRowNum);
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], poDetailResult, mDrillDownController, ref rptRowNum, "pchord.recnum", "cmtcst*pchord");
            }

            // Emits the RptLns[2] line with no column keys before the totals.
            ReportUtilities.Rpt_Usg_Str("", RptLns[2], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            // r still holds the last detail row; only r[1] and r[2] are refilled, matching the two
            // keys listed for the total line.
            r[1] = MBString.Str_Fmt_Num(totalOriginalAmount80);
            // The footer tax total comes from totalAmount80 or totalAmount81 depending on
            // IsCanadaVersion, mirroring the detail column choice.
            if (!GlobalValues.IsCanadaVersion)
            {
                r[2] = MBString.Str_Fmt_Num(totalAmount80);
                ReportUtilities.Rpt_Usg_Str("cmtcst*balnce,cmtcst*slstax", RptLns[3], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            }
            else
            {
                r[2] = MBString.Str_Fmt_Num(totalAmount81);
                ReportUtilities.Rpt_Usg_Str("cmtcst*balnce,cmtcst*pstamt", RptLns[3], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            }
            // Reached only when the loop runs to the end; a stop-light return leaves before this
            // call.
            ReportUtilities.Rpt_End_Rpt(ref rpthdr);
        }
        #endregion

        #region "PelraRo Committed Cost Report By Purchase Order Drilldown Open And Closed"
        /// <summary>
        /// Same flow as Rpt70000003 without the received quantity: rows have seven cells, remaining
        /// quantity is ordered minus cancelled, and no phase is parsed from RepWhr.
        /// </summary>
        public static void Rpt70000008(string[] RptLns, Controller drillDownController)
        {
            string[] r = new string[10];

            int rptRowNum = 0;
            decimal jobNum = 0;
            int jobNumSPos = 0;
            int costCdePos = 0;
            decimal costCde = 0;

            decimal totalOriginalAmount80 = 0;
            decimal totalAmount80 = 0;
            decimal totalAmount81 = 0;
            string myResults80 = string.Empty;
            string poDetailResult = string.Empty;
            decimal orderQty = 0;
            decimal cancelledQty = 0;
            decimal remainingQty = 0;
            decimal outstanding = 0;
            decimal currentAmount = 0;

            string rpthdr = string.Empty;
            string crtLinefeed = GlobalValues.CrtLnf;

            int totalWidth = 0;
            string tempReptLn = string.Empty;

            int tempQsValue = 0;
            tempQsValue = DDManager.GetReportCheckBox2();
            DDManager.GetReportCheckBox4();

            mDrillDownController = drillDownController;
            rpthdr = GlobalValues.RptHdr;

            string restOfRptLn = string.Empty;
            restOfRptLn = GlobalValues.RptHdr;

            while (restOfRptLn.Length > 0)
            {
                totalWidth = (int)(totalWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref restOfRptLn, "\t")));
                MBString.Str_Nxt_Str(2, ref restOfRptLn, crtLinefeed);
            }

            jobNumSPos = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            jobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jobNumSPos + 14));
            costCdePos = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            costCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring((costCdePos + 14)));

            Application.DoEvents();
            if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
            {
                return;
            }

            // Passes 0 for the show-subs and phase inputs and true for the flag Rpt70000003 sets
            // to false.
            Read_PO_Amounts_For_CostCode(jobNum, costCde, ref totalOriginalAmount80, tempQsValue, ref totalAmount80,
                                        0, 0, ref myResults80, true, ref totalAmount81);

            while (myResults80.Length > 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
                {
                    return;
                }
                tempReptLn = MBString.Str_Nxt_Str(1, ref myResults80, crtLinefeed);
                r[1] = MBString.Str_Nxt_Str(1, ref tempReptLn, "\t");
                orderQty = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                // Str_Fmt_Num is called without a second argument for every value in this report,
                // unlike the quantity and price columns of Rpt70000003.
                r[2] = MBString.Str_Fmt_Num(orderQty);
                cancelledQty = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                r[3] = MBString.Str_Fmt_Num(cancelledQty);
                // Without a received quantity, ordering 10 with 2 cancelled leaves 8, and a price
                // of 3 gives a current amount of 24.
                remainingQty = (orderQty - cancelledQty);
                r[4] = MBString.Str_Fmt_Num(remainingQty);
                outstanding = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t"));
                r[5] = MBString.Str_Fmt_Num(outstanding);
                currentAmount = (remainingQty * outstanding);
                r[6] = MBString.Str_Fmt_Num(currentAmount);

                // Only the key for the seventh column changes between the two branches.
                if (!GlobalValues.IsCanadaVersion)
                {
                    r[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t")));
                    ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*ordqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*slstax", RptLns[1], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
                }
                else
                {
                    r[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t")));
                    ReportUtilities.Rpt_Usg_Str("cmtcst*pchord,cmtcst*ordqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*pstamt", RptLns[1], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
                }

                poDetailResult = ReportUtilities.GetBottomDetailRows(RptLns[1] + crtLinefeed, rpthdr, ref rptRowNum);
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], poDetailResult, mDrillDownController, ref rptRowNum, "pchord.recnum", "cmtcst*pchord");
            }

            // The footer follows the same two-cell layout and IsCanadaVersion choice as
            // Rpt70000003.
            ReportUtilities.Rpt_Usg_Str("", RptLns[2], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            r[1] = MBString.Str_Fmt_Num(totalOriginalAmount80);
            if (!GlobalValues.IsCanadaVersion)
            {
                r[2] = MBString.Str_Fmt_Num(totalAmount80);
                ReportUtilities.Rpt_Usg_Str("cmtcst*balnce,cmtcst*slstax", RptLns[3], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            }
            else
            {
                r[2] = MBString.Str_Fmt_Num(totalAmount81);
                ReportUtilities.Rpt_Usg_Str("cmtcst*balnce,cmtcst*pstamt", RptLns[3], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            }
            ReportUtilities.Rpt_End_Rpt(ref rpthdr);
        }
        #endregion

        #region "PelraRo Committed Cost Report By Subcontract Drilldown"
        /// <summary>
        /// Lists subcontract cost rows for one job and cost code, three cells each, then their
        /// total; phase handling follows check box 4 as in Rpt70000003.
        /// </summary>
        public static void Rpt70000004(string[] RptLns, Controller drillDownController)
        {
            string[] r = new string[4];

            int rptRowNum = 0;
            decimal jobNum = 0;
            int jobNumSPos = 0;
            int jobNumEPos = 0;
            decimal phaseNum = 0;
            int costCdePos = 0;
            decimal costCde = 0;

            decimal totalSubCost = 0;
            string mySubContracts = string.Empty;
            string subContractDetailResult = string.Empty;

            string rpthdr = string.Empty;
            string crtLinefeed = GlobalValues.CrtLnf;

            int totalWidth = 0;
            string tempReptLn = string.Empty;

            int showSubs = 0;
            showSubs = DDManager.GetReportCheckBox4();

            mDrillDownController = drillDownController;
            rpthdr = GlobalValues.RptHdr;

            string restOfRptLn = string.Empty;
            restOfRptLn = GlobalValues.RptHdr;

            while (restOfRptLn.Length > 0)
            {
                totalWidth = (int)(totalWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref restOfRptLn, "\t")));
                MBString.Str_Nxt_Str(2, ref restOfRptLn, crtLinefeed);
            }


            jobNumSPos = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
            jobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jobNumSPos + 14));
            costCdePos = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
            costCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring((costCdePos + 14)));
            if (showSubs == (int)enumBoolean.True)
            {
                jobNumEPos = (GlobalValues.RepWhr.IndexOf("pchord.phsnum =") + 1);
                phaseNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring((int)jobNumEPos + 14));
            }

            Application.DoEvents();
            if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
            {
                return;
            }

            // Fills mySubContracts with line-separated rows whose tab fields feed the
            // cmtcst*ctcnum, cmtcst*recnum and cmtcst*cstamt columns, and sets totalSubCost for
            // the footer.
            Read_Subcontract_Job_Costs_For_CostCode(jobNum, costCde, ref totalSubCost, showSubs, phaseNum, ref mySubContracts);
            while (mySubContracts.Length > 0)
            {
                Application.DoEvents();
                if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
                {
                    return;
                }
                tempReptLn = MBString.Str_Nxt_Str(1, ref mySubContracts, crtLinefeed);
                // The first two fields are shown as given; only the amount is parsed and
                // reformatted.
                r[1] = MBString.Str_Nxt_Str(1, ref tempReptLn, "\t");
                r[2] = MBString.Str_Nxt_Str(1, ref tempReptLn, "\t");
                r[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempReptLn, "\t")));

                ReportUtilities.Rpt_Usg_Str("cmtcst*ctcnum,cmtcst*recnum,cmtcst*cstamt", RptLns[1], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);

                subContractDetailResult = ReportUtilities.GetBottomDetailRows(RptLns[1] + crtLinefeed, rpthdr, ref rptRowNum);
                // The drill target here is jobcst.recnum, linked through the cmtcst*recnum cell
                // rather than an order column.
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], subContractDetailResult, mDrillDownController, ref rptRowNum, "jobcst.recnum", "cmtcst*recnum");
            }

            ReportUtilities.Rpt_Usg_Str("", RptLns[2], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            // The footer total comes from Read_Subcontract_Job_Costs_For_CostCode, not from adding
            // the printed rows.
            r[1] = MBString.Str_Fmt_Num(totalSubCost);
            ReportUtilities.Rpt_Usg_Str("cmtcst*cstamt", RptLns[3], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_End_Rpt(ref rpthdr);
        }
        #endregion

        #region "PelraRo Committed Cost Report By Sub-Contract-Item Drilldown"
        /// <summary>
        /// Prints one row for a job: a contract amount, the sum of change-order amounts up to a
        /// period, and their total, with separate drill-downs on the contract and change cells.
        /// </summary>
        public static void Rpt70000005(string[] RptLns, Controller drillDownController)
        {
            string[] r = new string[4];

            int rptRowNum = 0;
            decimal jobNum = 0;
            int jobNumSPos = 0;
            decimal poJobNum = 0;
            decimal totalChanges = 0;
            int subContractChangeOrderSPos = 0;
            string changeOrdersQry = string.Empty;

            string rpthdr = string.Empty;
            string crtLinefeed = GlobalValues.CrtLnf;

            int totalWidth = 0;

            mDrillDownController = drillDownController;
            rpthdr = GlobalValues.RptHdr;

            string restOfRptLn = string.Empty;
            restOfRptLn = GlobalValues.RptHdr;

            while (restOfRptLn.Length > 0)
            {
                totalWidth = (int)(totalWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref restOfRptLn, "\t")));
                MBString.Str_Nxt_Str(2, ref restOfRptLn, crtLinefeed);
            }

            // 'acrinv.actper <=' is 16 characters, so position plus 15 starts just past '<='; the
            // job marker keeps the 15-character rule.
            jobNumSPos = GlobalValues.RepWhr.IndexOf("acrinv.jobnum =") + 1;
            jobNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(jobNumSPos + 14));
            subContractChangeOrderSPos = GlobalValues.RepWhr.IndexOf("acrinv.actper <=") + 1;
            string myCriteria = GlobalValues.RepWhr.Substring(subContractChangeOrderSPos + 15);
            // Rewrites the period text as a condition on prmchg.actper with ' <= ' so it can be
            // joined into the change-order query.
            myCriteria = ReportUtilities.GetPeriodYearCriteria("prmchg.actper", " <= ", myCriteria);


            string tmpqry = "prmchg.appamt";

            // Status is compared with the integer value of enumBoolean.True, and jobNum is
            // appended as decimal text.
            changeOrdersQry = "Select " + tmpqry + " From prmchg Where prmchg.jobnum = " + jobNum + " And prmchg.status = " + (int)enumBoolean.True + " And " + myCriteria;


            // Buffers for the query calls; the loop reads appamt from mySelFlds[1], leaving index
            // 0 unread.
            string[] mySelFlds = new string[2];
            string[] mySelFldsFlags = new string[2];
            int[] myFieldLengths = new int[2];

            int SQLKey = 0;
            int Rzlts2 = 0;
            int Rzlts = 0;

            Rzlts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), changeOrdersQry, mySelFlds, ref tmpqry, ref SQLKey, ref myFieldLengths, ref mySelFldsFlags, ref Rzlts2);

            // Dbs_Opn_Qry and Dbs_Nxt_Qry drive the loop until they return the enumBoolean.False
            // value; each row's appamt is added to totalChanges.
            while (Rzlts != (int)enumBoolean.False)
            {

                Application.DoEvents();
                if (PrintingStopLight.IsRed) // USER PRESSED PRINTER STOP LIGHT
                {
                    // The query is closed before the early return so the handle in SQLKey is
                    // closed on this path too.
                    Rzlts = CBFunctions.Dbs_Cls_Qry(ref SQLKey, mySelFldsFlags);
                    return;
                }
                totalChanges += MBString.Str_Num_Val(mySelFlds[1]);
                Rzlts = CBFunctions.Dbs_Nxt_Qry(0, mySelFlds, tmpqry, SQLKey, myFieldLengths, mySelFldsFlags);
            }

            Rzlts = CBFunctions.Dbs_Cls_Qry(ref SQLKey, mySelFldsFlags);

            // Looks up the cntrct field in actrec using jobNum and the recnum field; that value is
            // shown as the contract cell.
            poJobNum = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "cntrct", jobNum.ToString(), "recnum"));
            r[1] = MBString.Str_Fmt_Num(poJobNum);
            r[2] = MBString.Str_Fmt_Num(totalChanges);
            // Total is contract plus changes, so 100000 and 5000 give 105000.
            r[3] = MBString.Str_Fmt_Num(poJobNum + totalChanges);

            ReportUtilities.Rpt_Usg_Str("actrec*cntrct,actrec*change,actrec*total_", RptLns[1], r, ref rpthdr, ref totalWidth, ref GlobalValues.RptHdr);

            string changeOrderDetailResult = string.Empty;
            changeOrderDetailResult = ReportUtilities.GetBottomDetailRows(RptLns[1] + crtLinefeed, rpthdr, ref rptRowNum);
            // First drill link: the contract cell opens actrec by recnum, with jobNum passed as
            // the last argument.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], changeOrderDetailResult, mDrillDownController, ref rptRowNum, "actrec.recnum", "actrec*cntrct", "", "", true, jobNum.ToString());

            // where1 repeats the query's conditions so the change-order drill-down uses the same
            // filter as the summed total.
            string where1 = "prmchg.jobnum = " + jobNum.ToString() + " And prmchg.status = " + (int)enumBoolean.True + " And " + myCriteria;
            // Second drill link on the change cell goes to the 06040421.RPF report with where1
            // instead of a record key.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], changeOrderDetailResult, mDrillDownController, ref rptRowNum, "", "actrec*change", "06040421.RPF", where1, true);

            ReportUtilities.Rpt_End_Rpt(ref rpthdr);
        }
        #endregion
    }
}
