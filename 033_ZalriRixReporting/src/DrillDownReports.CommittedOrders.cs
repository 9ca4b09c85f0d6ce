/*
 * Builds four drill-down report bodies for committed costs on one job and cost code. Three of them
 * list purchase order lines and one lists subcontract job-cost records. Each method copies the
 * header from GlobalValues.RptHdr, sums a number from every header line, and pulls the job, cost
 * code and sometimes phase out of the text of GlobalValues.RepWhr. It then asks a reader method
 * for a block of CrtLnf-separated, tab-delimited rows plus totals. Each row is formatted into
 * Rpt_Flds and printed through Rpt_Usg_Str, GetBottomDetailRows and CodedReportMiracleWorker, in
 * that order; totals and Rpt_End_Rpt follow unless PrintingStopLight turns red first.
 */
namespace ZalriRix.Reporting
{
    using ZalriRix.DrillDown;
    using ZalriRix.DataAccess;
    using ZalriRix.ReportManager;
    using System;
    using ZalriRix.StringUtilities;
    using System.Windows.Forms;
    using Connection = NorveTor.SQL.Connection;
    using Application = System.Windows.Forms.Application;

    //===================================================================================
    //====================================================================DrillDownReports
    //===================================================================================
    public partial class DrillDownReports
    {
        //-------------------------------------------------------------------
        public static void Rpt70000003(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Lists committed purchase order lines with ordered, received and cancelled
            // quantities, optionally limited to one phase. The connection lives for the whole
            // method and is disposed by the using block on every return, including an early stop.
            using (Connection Dir_Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Fields are filled from index 1 upward and slot 0 is never written, so
                // Rpt_Flds[1] lines up with the first column name passed to Rpt_Usg_Str.
                string[] Rpt_Flds = new string[10];
                string Rpt_Dtl_Rows = string.Empty;
                string Rpt_Btm_Rows;

                string rptHdr_Ini;
                string Rpt_Wid = string.Empty;
                int Rpt_Flds_sL = 0;
                string rptHdr_Wrk;

                decimal Rpt_Flds_PrjNum;
                decimal Rpt_Flds_CstCde;
                int Rpt_Flds_C1 = 0;
                int Rpt_Flds_C2 = 0;
                decimal Rpt_Flds_PhsNum = 0;
                int Rpt_Flds_Q2 = 0;
                int Rpt_Flds_Q4 = 0;

                decimal Rpt_Tot_OrdVal = 0;
                decimal Rpt_Tot_SlsTax = 0;

                string lstLin;
                int lstLen = 0;

                string wrkFld;
                decimal wrkNum;
                decimal wrkQty;
                decimal wrkCnl;
                decimal wrkBal;

                decimal wrkPrc;


                // Q2 is passed to the reader unchanged. Only a Q4 value of 1 turns on the phase
                // filter below; any other value leaves Rpt_Flds_PhsNum at 0.
                Rpt_Flds_Q2 = DDManager.GetReportCheckBox2();
                Rpt_Flds_Q4 = DDManager.GetReportCheckBox4();

                // The static controller is set before any row is printed, because every
                // CodedReportMiracleWorker call in the loop reads mDrillDownController.
                mDrillDownController = drillDownController;

                // rptHdr_Ini is the header passed by ref through every Rpt_Usg_Str call and
                // finally to Rpt_End_Rpt. rptHdr_Wrk is a separate local that the loop below eats
                // away, so GlobalValues.RptHdr is not shortened by that loop.
                rptHdr_Ini = GlobalValues.RptHdr;
                rptHdr_Wrk = GlobalValues.RptHdr;
                decimal Rpt_Flds_TaxActv = 0;

                // Determine the Print File length and width

                while (rptHdr_Wrk.Length > 0)
                {
                    // The loop relies on Str_Nxt_Str shortening rptHdr_Wrk through its ref
                    // parameter and ends once the string is empty. The tab-delimited piece is
                    // converted by Str_Num_Val and summed; the cast to int drops any fraction.
                    // Rpt_Wid is overwritten on every pass and keeps only the last line's piece.
                    Rpt_Flds_sL = (int)(Rpt_Flds_sL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHdr_Wrk, "\t")));
                    Rpt_Wid = MBString.Str_Nxt_Str(2, ref rptHdr_Wrk, GlobalValues.CrtLnf);
                }

                // Determine Logic and Entity Filters

                Rpt_Flds_C1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
                // The +1 and +14 land just past the "=". For example, with "pchord.jobnum = 125
                // and ..." the match index is 0, so C1 is 1 and Substring(15) starts at " 125 and
                // ...", which Str_Num_Val then reads.
                Rpt_Flds_PrjNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C1 + 14));

                Rpt_Flds_C2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
                // "pcorln.cstcde =" is also 15 characters long, so the same +1 and +14 offsets
                // skip exactly past its "=".
                Rpt_Flds_CstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C2 + 14));

                if (Rpt_Flds_Q4 == 1)
                {
                    // C1 is reused here; the job number has already been read, so overwriting the
                    // position is harmless.
                    Rpt_Flds_C1 = GlobalValues.RepWhr.IndexOf("pchord.phsnum =") + 1;
                    Rpt_Flds_PhsNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C1 + 14));
                }


                // DoEvents lets the UI process pending messages before the stop light is checked.
                // A red light returns before anything is printed.
                Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                // Select All Applicable Order Records

                Read_PO_Amounts_For_CostCode(Dir_Conn, Rpt_Flds_PrjNum, Rpt_Flds_CstCde, ref Rpt_Tot_OrdVal, Rpt_Flds_Q2, ref Rpt_Tot_SlsTax, Rpt_Flds_Q4, Rpt_Flds_PhsNum, ref Rpt_Dtl_Rows, false, ref Rpt_Flds_TaxActv);

                // The reader just above received job, cost code, the Q2 flag, the Q4 flag with its
                // phase, and false. By ref it filled the row block, the order value total, the
                // sales tax total and Rpt_Flds_TaxActv. Totals therefore come from the reader and
                // are not summed in this loop.
                while (Rpt_Dtl_Rows.Length > 0)
                {
                    // The stop light is checked before every row. A red light returns mid-report,
                    // so Rpt_End_Rpt is not reached for this report.
                    Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                    // Takes one CrtLnf-terminated row off the front of Rpt_Dtl_Rows; the loop ends
                    // when the block is used up.
                    lstLin = MBString.Str_Nxt_Str(1, ref Rpt_Dtl_Rows, GlobalValues.CrtLnf);

                    // The PO number is kept as text and printed without numeric formatting.
                    Rpt_Flds[1] = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    //- - P O  N U M - - - 

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    // Quantities are formatted with a second argument of 4, unit price with 6, and
                    // money amounts with none.
                    wrkNum = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(wrkNum, 4);
                    //- - O R D  Q T Y - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkQty = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[3] = MBString.Str_Fmt_Num(wrkQty, 4);
                    //- - R C V  Q T Y - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkCnl = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[4] = MBString.Str_Fmt_Num(wrkCnl, 4);
                    //- - C N C  Q T Y - - -

                    wrkBal = (wrkNum - wrkQty) - wrkCnl;
                    // Open balance is ordered minus received minus cancelled. For example, 10
                    // ordered, 4 received and 1 cancelled give 5. With a unit price of 2.5, the
                    // balance cost below becomes 12.5.
                    Rpt_Flds[5] = MBString.Str_Fmt_Num(wrkBal, 4);
                    //- - B A L  O R D - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkPrc = MBString.Str_Num_Val(wrkFld);
                    // The balance cost on the next line multiplies the unformatted decimals wrkBal
                    // and wrkPrc, not the formatted strings.
                    Rpt_Flds[6] = MBString.Str_Fmt_Num(wrkPrc, 6);
                    //- - U N I T  C O S T - -

                    Rpt_Flds[7] = MBString.Str_Fmt_Num(wrkBal * wrkPrc);
                    //- - - B A L  C O S T - - 

                    if (!GlobalValues.IsCanadaVersion)
                    {
                        //- - S L S  T A X - - - -
                        wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                        // wrkNum is reused for the tax because the ordered quantity it held is no
                        // longer needed once wrkBal is computed.
                        wrkNum = MBString.Str_Num_Val(wrkFld);
                        Rpt_Flds[8] = MBString.Str_Fmt_Num(wrkNum);

                        // The eight column names are listed in the same order as Rpt_Flds[1]
                        // through [8] were filled. rptHdr_Ini, Rpt_Flds_sL and GlobalValues.RptHdr
                        // are passed by ref, so their state carries from row to row.
                        ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*pchord,cmtcst*ordqty,cmtcst*rcvqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*slstax", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        //- - P S T  - - - -
                        wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                        // The Canada branch reads the same tab field position as the sales tax
                        // branch, but prints it under the pstamt column instead of slstax.
                        wrkNum = MBString.Str_Num_Val(wrkFld);
                        Rpt_Flds[8] = MBString.Str_Fmt_Num(wrkNum);

                        ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*pchord,cmtcst*ordqty,cmtcst*rcvqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*pstamt", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    }
                    // Builds the lines that follow the detail template from rptHdr_Ini as updated
                    // by Rpt_Usg_Str. lstLen is updated here and then handed by ref to
                    // CodedReportMiracleWorker, so the two calls must stay in this order.
                    Rpt_Btm_Rows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rptHdr_Ini, ref lstLen);

                    // Passes the printed lines, the controller and the pair "pchord.recnum" and
                    // "cmtcst*pchord" so that each detail row is tied to its order record for
                    // drill-down.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Rpt_Btm_Rows, mDrillDownController, ref lstLen, "pchord.recnum", "cmtcst*pchord", "", "", false);

                }


                // Totals Lines

                ReportUtilities.Rpt_Usg_Str(Dir_Conn, "", RptLns[2], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);

                // The totals template RptLns[3] follows RptLns[2], which was printed with an empty
                // column list while Rpt_Flds still held the last row's values. The reader's order
                // value total is shown under the balnce column.
                Rpt_Flds[1] = MBString.Str_Fmt_Num(Rpt_Tot_OrdVal);
                if (!GlobalValues.IsCanadaVersion)
                {
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(Rpt_Tot_SlsTax);
                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*balnce,cmtcst*slstax", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                }
                else
                {
                    // In the Canada branch the total comes from Rpt_Flds_TaxActv, the reader's
                    // last ref output, not from Rpt_Tot_SlsTax.
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(Rpt_Flds_TaxActv);
                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*balnce,cmtcst*pstamt", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                }

                // End the Report
                ReportUtilities.Rpt_End_Rpt(Dir_Conn, ref rptHdr_Ini);
            }
        }
        //-------------------------------------------------------------------
        public static void Rpt7000155(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Prints the same eight-column purchase order layout as Rpt70000003. Here the reader
            // gets the Q1 flag instead of Q2, and no phase filter is applied.
            using (Connection Dir_Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] Rpt_Flds = new string[10];
                string Rpt_Dtl_Rows = string.Empty;
                string Rpt_Btm_Rows;

                string rptHdr_Ini;
                string Rpt_Wid = string.Empty;
                int Rpt_Flds_sL = 0;
                string rptHdr_Wrk;

                decimal Rpt_Flds_PrjNum;
                decimal Rpt_Flds_CstCde;
                int Rpt_Flds_C1 = 0;
                int Rpt_Flds_C2 = 0;
                // Filled from check box 1 and passed to the reader in the position where
                // Rpt70000003 passes Q2.
                int Rpt_Flds_Q1 = 0;

                decimal Rpt_Tot_OrdVal = 0;
                decimal Rpt_Tot_PstAmt = 0;
                decimal Rpt_Tot_SlsTax = 0;

                string lstLin;
                int lstLen = 0;

                string wrkFld;
                decimal wrkNum;
                decimal wrkQty;
                decimal wrkCnl;
                decimal wrkBal;

                decimal wrkPrc;

                Rpt_Flds_Q1 = DDManager.GetReportCheckBox1();

                mDrillDownController = drillDownController;

                rptHdr_Ini = GlobalValues.RptHdr;
                rptHdr_Wrk = GlobalValues.RptHdr;

                // Determine the Print File length and width

                while (rptHdr_Wrk.Length > 0)
                {
                    Rpt_Flds_sL = (int)(Rpt_Flds_sL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHdr_Wrk, "\t")));
                    Rpt_Wid = MBString.Str_Nxt_Str(2, ref rptHdr_Wrk, GlobalValues.CrtLnf);
                }

                // Determine Logic and Entity Filters

                Rpt_Flds_C1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
                Rpt_Flds_PrjNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C1 + 14));

                Rpt_Flds_C2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
                Rpt_Flds_CstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C2 + 14));

                // Select All Applicable Order Records

                Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                // The two zeros switch off the phase filter. Rpt_Tot_PstAmt takes the last ref
                // output, which is what the Canada total prints.
                Read_PO_Amounts_For_CostCode(Dir_Conn, Rpt_Flds_PrjNum, Rpt_Flds_CstCde, ref Rpt_Tot_OrdVal, Rpt_Flds_Q1, ref Rpt_Tot_SlsTax, 0, 0, ref Rpt_Dtl_Rows, false, ref Rpt_Tot_PstAmt);

                while (Rpt_Dtl_Rows.Length > 0)
                {
                    Application.DoEvents();
                    // A red light returns mid-report; the using block still disposes the
                    // connection, but Rpt_End_Rpt is not reached.
                    if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                    lstLin = MBString.Str_Nxt_Str(1, ref Rpt_Dtl_Rows, GlobalValues.CrtLnf);

                    Rpt_Flds[1] = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    //- - P O  N U M - - - 

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkNum = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(wrkNum, 4);
                    //- - O R D  Q T Y - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkQty = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[3] = MBString.Str_Fmt_Num(wrkQty, 4);
                    //- - R C V  Q T Y - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkCnl = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[4] = MBString.Str_Fmt_Num(wrkCnl, 4);
                    //- - C N L  Q T Y - - -

                    wrkBal = (wrkNum - wrkQty) - wrkCnl;
                    // With 8 ordered, 5 received and 0 cancelled, the balance is 3, and at a unit
                    // price of 1.25 the balance cost is 3.75.
                    Rpt_Flds[5] = MBString.Str_Fmt_Num(wrkBal, 4);
                    //- - B A L  O R D - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkPrc = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[6] = MBString.Str_Fmt_Num(wrkPrc, 6);
                    //- - U N I T  C O S T - -

                    Rpt_Flds[7] = MBString.Str_Fmt_Num(wrkBal * wrkPrc);
                    //- - - B A L  C O S T - - 

                    if (!GlobalValues.IsCanadaVersion)
                    {
                        //- - S L S  T A X - - - -
                        wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                        wrkNum = MBString.Str_Num_Val(wrkFld);
                        Rpt_Flds[8] = MBString.Str_Fmt_Num(wrkNum);

                        // The column list and its order match Rpt_Flds[1] through [8] exactly as
                        // in Rpt70000003.
                        ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*pchord,cmtcst*ordqty,cmtcst*rcvqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*slstax", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        //- - P S T  - - - -
                        wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                        wrkNum = MBString.Str_Num_Val(wrkFld);
                        Rpt_Flds[8] = MBString.Str_Fmt_Num(wrkNum);

                        ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*pchord,cmtcst*ordqty,cmtcst*rcvqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*pstamt", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    }
                    Rpt_Btm_Rows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rptHdr_Ini, ref lstLen);

                    // Uses the same drill-down key and column as the other purchase order reports.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Rpt_Btm_Rows, mDrillDownController, ref lstLen, "pchord.recnum", "cmtcst*pchord", "", "", false);

                }
                // Totals Lines

                ReportUtilities.Rpt_Usg_Str(Dir_Conn, "", RptLns[2], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);

                // The order value and tax totals were accumulated by the reader; the loop above
                // only prints rows.
                Rpt_Flds[1] = MBString.Str_Fmt_Num(Rpt_Tot_OrdVal);
                if (!GlobalValues.IsCanadaVersion)
                {
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(Rpt_Tot_SlsTax);
                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*balnce,cmtcst*slstax", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                }
                else
                {
                    // The Canada total uses Rpt_Tot_PstAmt, which the reader filled through its
                    // last ref argument.
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(Rpt_Tot_PstAmt);
                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*balnce,cmtcst*pstamt", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                }

                // End the Report
                ReportUtilities.Rpt_End_Rpt(Dir_Conn, ref rptHdr_Ini);
            }
        }
        //-------------------------------------------------------------------
        public static void Rpt70000008(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Prints a seven-column purchase order layout whose rows carry no received quantity.
            // The reader is called with true, and every number is formatted without a precision
            // argument.
            using (Connection Dir_Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] Rpt_Flds = new string[10];
                string Rpt_Dtl_Rows = string.Empty;
                string Rpt_Btm_Rows;

                string rptHdr_Ini;
                string Rpt_Wid = string.Empty;
                int Rpt_Flds_sL = 0;
                string rptHdr_Wrk;

                decimal Rpt_Flds_PrjNum;
                decimal Rpt_Flds_CstCde;
                int Rpt_Flds_Q2 = 0;
                int Rpt_Flds_Q4 = 0;

                int Rpt_Flds_C1 = 0;
                int Rpt_Flds_C2 = 0;

                decimal Rpt_Tot_OrdVal = 0;
                decimal Rpt_Tot_PstAmt = 0;
                decimal Rpt_Tot_SlsTax = 0;

                string lstLin;
                int lstLen = 0;

                string wrkFld;
                decimal wrkNum;
                decimal wrkQty;
                decimal wrkBal;

                decimal wrkPrc;


                // Q2 goes to the reader. Q4 is read, but this method passes 0 and 0 for the phase
                // arguments.
                Rpt_Flds_Q2 = DDManager.GetReportCheckBox2();
                Rpt_Flds_Q4 = DDManager.GetReportCheckBox4();

                mDrillDownController = drillDownController;

                rptHdr_Ini = GlobalValues.RptHdr;
                rptHdr_Wrk = GlobalValues.RptHdr;

                // Determine the Print File length and width

                while (rptHdr_Wrk.Length > 0)
                {
                    Rpt_Flds_sL = (int)(Rpt_Flds_sL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHdr_Wrk, "\t")));
                    Rpt_Wid = MBString.Str_Nxt_Str(2, ref rptHdr_Wrk, GlobalValues.CrtLnf);
                }

                // Determine Logic and Entity Filters

                Rpt_Flds_C1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
                // The job number is read 15 characters past the start of "pchord.jobnum =", which
                // is just after its "=".
                Rpt_Flds_PrjNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C1 + 14));

                Rpt_Flds_C2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
                Rpt_Flds_CstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C2 + 14));
                

                // Select All Applicable Order Records

                Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                // The true argument is the only difference from the Rpt7000155 call apart from the
                // check box used. Rows returned here have one quantity fewer, so the field reads
                // below are one shorter.
                Read_PO_Amounts_For_CostCode(Dir_Conn, Rpt_Flds_PrjNum, Rpt_Flds_CstCde, ref Rpt_Tot_OrdVal, Rpt_Flds_Q2, ref Rpt_Tot_SlsTax, 0, 0, ref Rpt_Dtl_Rows, true, ref Rpt_Tot_PstAmt);

                while (Rpt_Dtl_Rows.Length > 0)
                {
                    Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                    lstLin = MBString.Str_Nxt_Str(1, ref Rpt_Dtl_Rows, GlobalValues.CrtLnf);

                    Rpt_Flds[1] = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    //- - P O  N U M - - - 

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    // First quantity field of the row, printed under ordqty.
                    wrkNum = MBString.Str_Num_Val(wrkFld);
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(wrkNum);
                    //- - O R D  Q T Y - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkQty = MBString.Str_Num_Val(wrkFld);
                    // Second quantity field, printed under cnlqty; there is no received quantity
                    // in these rows.
                    Rpt_Flds[3] = MBString.Str_Fmt_Num(wrkQty);
                    //- - C N C  Q T Y - - -

                    wrkBal = wrkNum - wrkQty;
                    // Balance is ordered minus cancelled only. For example, 10 ordered and 3
                    // cancelled give 7, and a unit price of 4 makes the balance cost 28.
                    Rpt_Flds[4] = MBString.Str_Fmt_Num(wrkBal);
                    //- - B A L  O R D - - -

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkPrc = MBString.Str_Num_Val(wrkFld);
                    // Unit cost lands in slot 5 and balance cost in slot 6, one slot earlier than
                    // in the eight-column reports.
                    Rpt_Flds[5] = MBString.Str_Fmt_Num(wrkPrc);
                    //- - U N I T  C O S T - -

                    Rpt_Flds[6] = MBString.Str_Fmt_Num(wrkBal * wrkPrc);
                    //- - - B A L  C O S T - - 

                    if (!GlobalValues.IsCanadaVersion)
                    {
                        //- - S L S  T A X - - - -
                        wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                        wrkNum = MBString.Str_Num_Val(wrkFld);
                        Rpt_Flds[7] = MBString.Str_Fmt_Num(wrkNum);

                        // Seven column names, matching Rpt_Flds[1] through [7]. Slot 8 is never
                        // written in this method.
                        ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*pchord,cmtcst*ordqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*slstax", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        //- - P S T  - - - -
                        wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                        wrkNum = MBString.Str_Num_Val(wrkFld);
                        Rpt_Flds[7] = MBString.Str_Fmt_Num(wrkNum);

                        ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*pchord,cmtcst*ordqty,cmtcst*cnlqty,cmtcst*balqty,cmtcst*linprc,cmtcst*balnce,cmtcst*pstamt", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    }
                    Rpt_Btm_Rows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rptHdr_Ini, ref lstLen);

                    // Same drill-down key and column as the other purchase order reports.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Rpt_Btm_Rows, mDrillDownController, ref lstLen, "pchord.recnum", "cmtcst*pchord", "", "", false);

                }

                // Totals Lines

                ReportUtilities.Rpt_Usg_Str(Dir_Conn, "", RptLns[2], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);

                Rpt_Flds[1] = MBString.Str_Fmt_Num(Rpt_Tot_OrdVal);
                if (!GlobalValues.IsCanadaVersion)
                {
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(Rpt_Tot_SlsTax);
                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*balnce,cmtcst*slstax", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                }
                else
                {
                    // In the Canada branch Rpt_Tot_PstAmt, filled through the reader's last ref
                    // argument, replaces the sales tax total.
                    Rpt_Flds[2] = MBString.Str_Fmt_Num(Rpt_Tot_PstAmt);
                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*balnce,cmtcst*pstamt", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                }

                // End the Report
                ReportUtilities.Rpt_End_Rpt(Dir_Conn, ref rptHdr_Ini);
            }

        }
        //-------------------------------------------------------------------
        public static void Rpt70000004(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Lists subcontract job-cost records for the job and cost code, optionally one phase,
            // with a single cost total at the end.
            using (Connection Dir_Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Only slots 1 to 3 are used for detail rows and slot 1 for the total, so four
                // elements are enough.
                string[] Rpt_Flds = new string[4];
                string Rpt_Dtl_Rows = string.Empty;
                string Rpt_Btm_Rows;

                string rptHdr_Ini;
                string Rpt_Wid = string.Empty;
                int Rpt_Flds_sL = 0;
                string rptHdr_Wrk;

                decimal Rpt_Flds_PrjNum;
                decimal Rpt_Flds_CstCde;
                int Rpt_Flds_C1 = 0;
                int Rpt_Flds_C2 = 0;
                decimal Rpt_Flds_PhsNum = 0;
                int Rpt_Flds_Q4 = 0;

                decimal Rpt_Tot_TotAmt = 0;

                string lstLin;
                int lstLen = 0;

                string wrkFld;
                decimal wrkNum;

                // Only a value of 1 turns on the phase filter below; otherwise Rpt_Flds_PhsNum
                // stays 0.
                Rpt_Flds_Q4 = DDManager.GetReportCheckBox4();

                mDrillDownController = drillDownController;

                rptHdr_Ini = GlobalValues.RptHdr;
                rptHdr_Wrk = GlobalValues.RptHdr;

                // Determine the Print File length and width

                while (rptHdr_Wrk.Length > 0)
                {
                    Rpt_Flds_sL = (int)(Rpt_Flds_sL + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptHdr_Wrk, "\t")));
                    Rpt_Wid = MBString.Str_Nxt_Str(2, ref rptHdr_Wrk, GlobalValues.CrtLnf);
                }

                // Determine Logic and Entity Filters

                Rpt_Flds_C1 = GlobalValues.RepWhr.IndexOf("pchord.jobnum =") + 1;
                // The same +1 and +14 offsets as the purchase order reports skip past the "=" of
                // "pchord.jobnum =".
                Rpt_Flds_PrjNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C1 + 14));
                
                Rpt_Flds_C2 = GlobalValues.RepWhr.IndexOf("pcorln.cstcde =") + 1;
                Rpt_Flds_CstCde = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C2 + 14));

                if (Rpt_Flds_Q4 == 1)
                {
                    Rpt_Flds_C1 = GlobalValues.RepWhr.IndexOf("pchord.phsnum =") + 1;
                    // The phase is still read from the "pchord.phsnum =" text in the filter.
                    Rpt_Flds_PhsNum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(Rpt_Flds_C1 + 14));
                }
                


                // Select All Applicable Sub Contract Order Records

                Application.DoEvents();
                // A red light returns before anything is printed, skipping Rpt_End_Rpt.
                if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                // The reader fills the row block and the total by ref. Each row holds a
                // subcontract number, a record number and a cost amount, separated by tabs.
                Read_Subcontract_Job_Costs_For_CostCode(Dir_Conn, Rpt_Flds_PrjNum, Rpt_Flds_CstCde, ref Rpt_Tot_TotAmt, Rpt_Flds_Q4, Rpt_Flds_PhsNum, ref Rpt_Dtl_Rows);

                while (Rpt_Dtl_Rows.Length > 0)
                {
                    Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true) return;

                    lstLin = MBString.Str_Nxt_Str(1, ref Rpt_Dtl_Rows, GlobalValues.CrtLnf);

                    // The subcontract and record numbers are copied as text without numeric
                    // formatting.
                    Rpt_Flds[1] = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    //- - S U B C T  N U M - - - 

                    Rpt_Flds[2] = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    //- - R E C  N U M - - - 

                    wrkFld = MBString.Str_Nxt_Str(1, ref lstLin, "\t");
                    wrkNum = MBString.Str_Num_Val(wrkFld);
                    // Only the cost amount is parsed and formatted. Rpt_Tot_TotAmt comes from the
                    // reader and is not summed from these values.
                    Rpt_Flds[3] = MBString.Str_Fmt_Num(wrkNum);
                    //- - C O S T  A M T  - -

                    ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*ctcnum,cmtcst*recnum,cmtcst*cstamt", RptLns[1], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);
                    Rpt_Btm_Rows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rptHdr_Ini, ref lstLen);

                    // Drill-down ties the row to "jobcst.recnum" through the cmtcst*recnum column,
                    // not to the purchase order key.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Rpt_Btm_Rows, mDrillDownController, ref lstLen, "jobcst.recnum", "cmtcst*recnum", "", "", false);

                }


                // Totals Lines

                ReportUtilities.Rpt_Usg_Str(Dir_Conn, "", RptLns[2], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);

                // Rpt_Flds[1] is overwritten with the reader's total and printed under the single
                // cstamt column of RptLns[3].
                Rpt_Flds[1] = MBString.Str_Fmt_Num(Rpt_Tot_TotAmt);
                ReportUtilities.Rpt_Usg_Str(Dir_Conn, "cmtcst*cstamt", RptLns[3], Rpt_Flds, ref rptHdr_Ini, ref Rpt_Flds_sL, ref GlobalValues.RptHdr);

                // End the Report
                ReportUtilities.Rpt_End_Rpt(Dir_Conn, ref rptHdr_Ini);
            }

        }
    }
}
