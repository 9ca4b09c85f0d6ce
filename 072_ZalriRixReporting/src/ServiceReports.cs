/*
 * Produces grouped, totalled reports from database query results, among them invoice aging in a
 * short and a long column set, invoice counts by source, per-client ledger listings, client
 * balance activity and invoice cost and profit. Each public Rpt method follows the same path. It
 * primes DtlTxt and TxtHgt from the shared report header and builds or extends
 * GlobalValues.RptSql. It screens the field list with Rpt_Chk_Scr and runs the query into a result
 * file with Dbs_Qry_Fil. It then walks that file with Dbs_Fst_Fil and Dbs_Nxt_Fil, printing RptLns
 * layout lines through Rpt_Usg_Str and recording drill-downs. Control-break loops compare each
 * row's group key with the next row's key, so every ORDER BY has to match the grouping. The
 * private Invoice_Aging helpers share total arrays and the file cursor with their callers, and the
 * PrintingStopLight.IsRed flag is both polled to stop and set on failure.
 */
namespace ZalriRix.Reporting {
    using System.Windows.Forms;
    using System;
    using ZalriRix.DB;
    using ZalriRix.ReportManager;
    using ZalriRix.DrillDown;
    using ZalriRix.StringUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.DateUtilities;
    using ZalriRix.FileUtilities;
    
    /// <summary>
    /// Holds only static members, so nothing is instantiated. Every report reads and writes shared
    /// ReportManager state (GlobalValues.RptSql, RptHdr, RepSel, ReportObjects selections and
    /// DataField slots), which means one run can leave changes that the next run sees.
    /// </summary>
    public class ServiceReports {
        
        /// <summary>
        /// Shared by every report and written at the start of each public Rpt overload, including
        /// with null from the one-argument overloads. The private helpers take it by ref and pass
        /// it on to CodedReportMiracleWorker, so the latest run's controller gets the drill-downs.
        /// </summary>
        public static ZalriRix.DrillDown.Controller mDrillDownController;
        
        /// <summary>
        /// Prints the location subtotal block for the long aging layout. St[1] gets the label, and
        /// St[2] to St[8] take LocTtl[0] to LocTtl[6] in currency format, in the same order as the
        /// eight names in the field list below. So St[2] is the plain balance sum and St[3] to
        /// St[8] are the six aging columns. After printing, LocTtl is replaced through the ref
        /// parameter by a fresh zeroed array of 11, and the caller passes that new array to later
        /// detail rows.
        /// </summary>
        private static void Invoice_Aging_Lng_LocTtl(string[] St, ref decimal[] LocTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] FldDta, string[] Ttl) {
            St[1] = "Location Totals:";
            St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[0]);
            St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[1]);
            St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[2]);
            St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[3]);
            St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[4]);
            St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[5]);
            St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[6]);
            // Rpt_Wid_Orp receives the comma list of layout lines about to be printed, here 4 and
            // 5, before they are printed. The same call comes before every multi-line block in
            // this file, always naming the lines that follow.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            // Field names map to St by position: the first name takes St[1], the second St[2], and
            // so on. The Total row type is what separates this row from detail rows.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlnme,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Total);
            LocTtl = new decimal[11];
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
        
        private static void Invoice_Aging_Lng_ClnTtl(string[] St, ref decimal[] ClnTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] FldDta, string[] Ttl) {
            St[1] = "Client Totals:";
            St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[0]);
            St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[1]);
            St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[2]);
            St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[3]);
            St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[4]);
            St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[5]);
            St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[6]);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            // Eight names here against eight filled St slots. A change to the long column set has
            // to change this list, the St assignments above and the detail row list in
            // Invoice_Aging_Lng_PrtInv together.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlnme,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.GroupTotal);
            ClnTtl = new decimal[11];
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
        
        /// <summary>
        /// Client subtotal for the short aging layout. Only ClnTtl[1] to ClnTtl[5] are printed,
        /// into St[2] to St[6], because the short detail helper accumulates only into slot i and
        /// never into slots 0 or 6. The six names are the label plus five aging columns.
        /// </summary>
        private static void Invoice_Aging_ClnTtl(string[] St, ref decimal[] ClnTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] FldDta, string[] Ttl) {
            St[1] = "Client Totals:";
            St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[1]);
            St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[2]);
            St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[3]);
            St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[4]);
            St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnTtl[5]);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            // GroupTotal marks the client subtotal. The location subtotal in the short layout uses
            // Total instead, so the two levels stay apart.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlnme,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.GroupTotal);
            ClnTtl = new decimal[11];
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
        
        /// <summary>
        /// Advances the long-layout result file by one row and reports the next row's grouping
        /// keys. Callers rely on this being the only place their loops read ahead, whether or not
        /// the current invoice was printed.
        /// </summary>
        private static void Invoice_Aging_Lng_Inv_Cln(ref string[] FldDta, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstLc, ref decimal LstCln) {
            // A new array of the same length (upper bound + 1) replaces the caller's row through
            // ref, so Dbs_Nxt_Fil fills a blank array rather than one still holding the previous
            // row's values.
            FldDta = new string[FldDta.GetUpperBound(0) + 1];
            Rfi = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
            // A zero return means the file is exhausted. Setting both keys to -1 makes the
            // callers' same-client and same-location comparisons fail, so all nested group loops
            // exit and the outer loop stops on Rfi.
            if ((Rfi == 0)) {
                LstLc = -1;
                LstCln = -1;
            }
            else {
                // In the long layout, element 6 of a row is read as the location number and
                // element 5 as the client number. The short-layout helper reads elements 5 and 4
                // instead, and callers read the same positions when they start a group.
                LstLc = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[6]);
                LstCln = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[5]);
            }
        }
        
        /// <summary>
        /// Prints one invoice in the long aging layout, adds its balance into the location, client
        /// and grand totals, and then moves the cursor to the next row. The total arrays are
        /// changed in place, so they must be the same arrays the caller later hands to the totals
        /// helpers.
        /// </summary>
        private static bool Invoice_Aging_Lng_PrtInv(ref string[] FldDta, string Ndt, string[] St, decimal InvBal, decimal[] LocTtl, decimal[] ClnTtl, decimal[] GrdTtl, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref Controller mDrillDownController, ref string detailRows, ref int rowNumber, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstLc, ref decimal LstCln) {
            int i = 0;
            // An invoice without a due date cannot be aged, so the report is stopped. The stop
            // flag is set and a CustomErrorException naming the record number from FldDta[1] is
            // thrown; the caller's catch rethrows it unchanged.
            if ((FldDta[3].Length > 0)) {
                // Dte_Age_Dte turns the as-of date Ndt and the due date into the bucket index i,
                // which picks both the aging column and the totals slot.
                i = ZalriRix.DateUtilities.MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else {
                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new ZalriRix.ReportManager.CustomErrorException(("Unable to print report: Missing invoice Due Date on Record# " 
                                + (FldDta[1] + "")));
            }
            // St is a by-value parameter here, so this new 21-element array exists only for this
            // row. The caller's St keeps whatever the totals helpers last wrote into it.
            St = new string[21];
            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            // St[4] always shows the balance, in the invbal column.
            St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvBal);
            // With i = 1 the balance goes to St[5], the curent column. With i = 2 it goes to
            // St[6], the 30dayb column, and so on, following the order of the names in the field
            // list below.
            St[(i + 4)] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvBal);
            // The 120pls column, St[10], repeats the balance text for every invoice, whatever i
            // is.
            St[10] = St[4];
            // Slot i at each level gets the balance. Slot 6 also receives every balance, matching
            // St[10], and slot 0 below is the balance sum that feeds the invbal totals column.
            LocTtl[i] = (LocTtl[i] + InvBal);
            ClnTtl[i] = (ClnTtl[i] + InvBal);
            GrdTtl[i] = (GrdTtl[i] + InvBal);
            LocTtl[6] = (LocTtl[6] + InvBal);
            ClnTtl[6] = (ClnTtl[6] + InvBal);
            GrdTtl[6] = (GrdTtl[6] + InvBal);
            // Slot 0 adds the balance after a round trip through its string form and Str_Num_Val.
            // The same is done for the grand, location and client totals.
            GrdTtl[0] = (GrdTtl[0] 
                        + ZalriRix.StringUtilities.MBString.Str_Num_Val(InvBal.ToString()));
            LocTtl[0] = (LocTtl[0] 
                        + ZalriRix.StringUtilities.MBString.Str_Num_Val(InvBal.ToString()));
            ClnTtl[0] = (ClnTtl[0] 
                        + ZalriRix.StringUtilities.MBString.Str_Num_Val(InvBal.ToString()));
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", 
                    RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf), 
                    DtlTxt, ref rowNumber);
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);
            // The cursor moves here, after printing, so the calling loop does not read the next
            // row itself. LstLc and LstCln come back holding the next row's keys, or -1 at the end
            // of the file.
            Invoice_Aging_Lng_Inv_Cln(ref FldDta, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
            // Always returns true; failures leave by exception instead.
            return true;
        }
        
        /// <summary>
        /// Works out an invoice's outstanding balance as of the selected period for the long
        /// layout. It starts from the paid and discount figures on the row and backs out payments
        /// recorded in later periods. The results come back through the ref parameters; only InvBal
        /// is used by the callers.
        /// </summary>
        private static void Invoice_Aging_Lng_SrvPrd(string[] FldDta, ref decimal AmtPad, ref decimal DscTkn, ref decimal InvTtl, int Apd, ref decimal InvBal, string periodWhere) {
            int[] partOfs = new int[2];
            string[] pmtVals = new string[4];
            string[] pmtWhs = new string[2];
            string pmtFlds = string.Empty;
            string pmtSql = string.Empty;
            int pIvr = 0;
            int pmtRfi = 0;
            int pmtFql = 0;
            int pmtQfn = 0;
            AmtPad = 0;
            // Paid amount, discount taken and invoice total come from row elements 8, 9 and 7 in
            // this layout. The assignments of 0 just before each parse are overwritten at once.
            AmtPad = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[8]);
            DscTkn = 0;
            DscTkn = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[9]);
            InvTtl = 0;
            InvTtl = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[7]);
            // The invoice record number from element 1 keys the payment lookup below.
            decimal InvRcn = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]);
            // Apd is the selected period number. When it is 0 the report is as of today,
            // periodWhere is empty and no payment query runs. The query is also skipped when
            // nothing has been paid or discounted, since there is nothing to back out.
            if ((Apd > 0)) {
                if (((Math.Abs(AmtPad) > 0) 
                            || (Math.Abs(DscTkn) > 0))) {
                    pmtFlds = "srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
                    // The callers build periodWhere as a greater-than test of srvpmt.actper
                    // against the selected period, so only payments recorded after that period are
                    // returned for this invoice.
                    pmtSql = ("Select " 
                                + (pmtFlds + (" from srvpmt Where recnum = " 
                                + (InvRcn.ToString() + (" And " + periodWhere)))));
                    pmtRfi = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(pIvr, ZalriRix.DB.DataFunctions.GetDataPath(), pmtSql, pmtVals, ref pmtFlds, ref pmtQfn, ref partOfs, ref pmtWhs, ref pmtFql);
                    // Each later payment is backed out: its amount leaves AmtPad, and both its
                    // dsctkn and aplcrd leave DscTkn. Example: a total of 1000, with 700 paid of
                    // which one later payment is 200 and no discount, gives AmtPad 500 and InvBal
                    // 500.
                    while ((pmtRfi != 0)) {
                        AmtPad = (AmtPad - ZalriRix.StringUtilities.MBString.Str_Num_Val(pmtVals[1]));
                        DscTkn = (DscTkn - ZalriRix.StringUtilities.MBString.Str_Num_Val(pmtVals[2]));
                        DscTkn = (DscTkn - ZalriRix.StringUtilities.MBString.Str_Num_Val(pmtVals[3]));
                        pmtRfi = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(pIvr, pmtVals, pmtFlds, pmtQfn, partOfs, pmtWhs);
                    }
                    // The query is closed once the loop ends, before the balance is worked out.
                    pmtRfi = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref pmtQfn, pmtWhs);
                }
            }
            // InvBal = InvTtl − AmtPad − DscTkn. A zero result makes the caller skip the invoice
            // without printing it, but the caller still advances the cursor.
            InvBal = (InvTtl - AmtPad);
            InvBal = (InvBal - DscTkn);
        }
        
        private static void Invoice_Aging_LocTtl(string[] St, ref decimal[] LocTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] FldDta, string[] Ttl) {
            St[1] = "Location Totals:";
            St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[1]);
            St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[2]);
            St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[3]);
            St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[4]);
            St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(LocTtl[5]);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlnme,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Total);
            LocTtl = new decimal[11];
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
        
        /// <summary>
        /// Short-layout version of the cursor advance. It is the same as the long one except for
        /// the key positions: the location comes from element 5 and the client from element 4. On
        /// end of file both keys become -1 so the callers' group loops end.
        /// </summary>
        private static void Invoice_Aging_Inv_Cln(ref string[] FldDta, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstLc, ref decimal LstCln) {
            FldDta = new string[FldDta.GetUpperBound(0) + 1];
            Rfi = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
            if ((Rfi == 0)) {
                LstLc = -1;
                LstCln = -1;
            }
            else {
                LstLc = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[5]);
                LstCln = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[4]);
            }
        }
        
        /// <summary>
        /// Short-layout balance calculation, with the same steps as Invoice_Aging_Lng_SrvPrd. Paid,
        /// discount and total come from elements 7, 8 and 6, and the invoice record from element 1.
        /// Payments selected by periodWhere are subtracted only when Apd &gt; 0 and something was
        /// paid or discounted.
        /// </summary>
        private static void Invoice_Aging_SrvPrd(string[] FldDta, ref decimal AmtPad, ref decimal DscTkn, ref decimal InvTtl, int Apd, ref decimal InvBal, string periodWhere) {
            int[] PartOfs = new int[2];
            string[] pmtVals = new string[4];
            string[] pmtWhs = new string[2];
            string PmtFlds = string.Empty;
            int PIvr = 0;
            int PmtQry = 0;
            int PmtQfn = 0;
            int PmtFql = 0;
            string PmtSql = string.Empty;
            AmtPad = 0;
            AmtPad = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[7]);
            DscTkn = 0;
            DscTkn = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[8]);
            InvTtl = 0;
            InvTtl = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[6]);
            decimal InvRcn = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]);
            if ((Apd > 0)) {
                if (((Math.Abs(AmtPad) > 0) 
                            || (Math.Abs(DscTkn) > 0))) {
                    PmtFlds = "srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
                    PmtSql = ("Select " 
                                + (PmtFlds + (" from srvpmt Where recnum = " 
                                + (InvRcn.ToString() + (" And " + periodWhere)))));
                    PmtQry = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(PIvr, ZalriRix.DB.DataFunctions.GetDataPath(), PmtSql, pmtVals, ref PmtFlds, ref PmtQfn, ref PartOfs, ref pmtWhs, ref PmtFql);
                    // Each returned payment reduces AmtPad by its amount and DscTkn by both its
                    // dsctkn and aplcrd. Dbs_Nxt_Qry refills pmtVals until it returns 0.
                    while ((PmtQry != 0)) {
                        AmtPad = (AmtPad - ZalriRix.StringUtilities.MBString.Str_Num_Val(pmtVals[1]));
                        DscTkn = (DscTkn - ZalriRix.StringUtilities.MBString.Str_Num_Val(pmtVals[2]));
                        DscTkn = (DscTkn - ZalriRix.StringUtilities.MBString.Str_Num_Val(pmtVals[3]));
                        PmtQry = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(PIvr, pmtVals, PmtFlds, PmtQfn, PartOfs, pmtWhs);
                    }
                    PmtQry = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref PmtQfn, pmtWhs);
                }
            }
            // The balance is the total less the adjusted paid and discount amounts. Callers print
            // only invoices where this is nonzero.
            InvBal = (InvTtl - AmtPad);
            InvBal = (InvBal - DscTkn);
        }
        
        /// <summary>
        /// Prints one invoice in the short aging layout. It fills only the aging column chosen by
        /// Dte_Age_Dte, adds the balance to slot i of the location, client and grand totals,
        /// records drill-downs and then moves the cursor. St is ref here, so the caller's St
        /// becomes this 21-element detail array and is reused by the totals helpers.
        /// </summary>
        private static bool Invoice_Aging_PrtInv(ref string[] FldDta, string Ndt, ref string[] St, decimal InvBal, decimal[] LocTtl, decimal[] ClnTtl, decimal[] GrdTtl, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref Controller mDrillDownController, ref string detailRows, ref int rowNumber, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstLc, ref decimal LstCln) {
            int i = 0;
            if ((FldDta[3].Length > 0)) {
                i = ZalriRix.DateUtilities.MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
            }
            else {
                // A blank due date stops the whole report: the stop flag is set and a
                // CustomErrorException naming FldDta[1] goes up to the caller's catch.
                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new ZalriRix.ReportManager.CustomErrorException(("Unable to print report: Missing invoice Due Date on Record# " 
                                + (FldDta[1] + "")));
            }
            St = new string[21];
            St[1] = FldDta[1];
            St[2] = FldDta[2];
            St[3] = FldDta[3];
            // The eight names run recnum, invnum, duedte, then five aging columns from St[4]. So i
            // = 1 fills St[4] (curent) and i = 3 fills St[6] (60dayb); the other aging cells stay
            // null and print empty.
            St[(i + 3)] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvBal);
            // Only slot i is added to in this layout; slots 0 and 6 stay at zero, which is why the
            // short totals print slots 1 to 5 only.
            LocTtl[i] = (LocTtl[i] + InvBal);
            ClnTtl[i] = (ClnTtl[i] + InvBal);
            GrdTtl[i] = (GrdTtl[i] + InvBal);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day", 
                    RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf), 
                    DtlTxt, ref rowNumber);
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);
            // Advancing here means LstLc and LstCln hold the next row's keys, which the caller's
            // location and client loops test.
            Invoice_Aging_Inv_Cln(ref FldDta, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
            return true;
        }
        
        /// <summary>
        /// Runs the report without drill-down by passing a null controller, which the full overload
        /// stores in mDrillDownController.
        /// </summary>
        public static void Rpt11010421(string[] RptLns) {
            Rpt11010421(RptLns, null);
        }
        
        /// <summary>
        /// Lists ledger transaction lines for ledger account LgrDed[2], grouped by the
        /// lgtnln.subact value, which is also looked up as a reccln record number to print the
        /// client name. Within each group it prints transaction number, date, description, debit
        /// and credit, with group and grand debit and credit totals. The report's selection is
        /// applied by temporarily pointing ReportObjects.DataField1 and DataField2 slots 1 to 3 at
        /// ledger fields, so Rpt_Whr_Rpt builds a where clause over subact, actprd and entdte.
        /// Those slots are saved first and put back on every path.
        /// </summary>
        public static void Rpt11010421(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            // Only elements 1 and 2 are used: the debit and credit totals in NumFmt format.
            string[] FldDta = new string[3];
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string FlsDsc = "";
            int Ret = 0;
            int FldCnt = 0;
            int FilNum = 0;
            int TtlTxt = 0;
            int BegPrd = 0;
            int EndPrd = 0;
            string SavFld11 = "";
            string SavFld21 = "";
            string SavFld12 = "";
            string SavFld22 = "";
            string SavFld13 = "";
            string SavFld23 = "";
            string RepWhr = "";
            string WhrOrp = "";
            string ClnNme = "";
            decimal ClnNum = 0;
            decimal NxtCln = 0;
            decimal DbtTtl = 0;
            decimal CrdTtl = 0;
            decimal NxtRec = 0;
            decimal LstRec = 0;
            decimal GrdDbt = 0;
            decimal GrdCrd = 0;
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            // NumFmt gives grouped thousands and two decimals, for example 1234567.5 prints as
            // 1,234,567.50.
            string NumFmt = "###,###,##0.00";
            // Set only after the six DataField values have been saved. The finally block therefore
            // restores slots only when there is something saved to restore, and an early failure
            // does not write empty strings into them.
            bool fldSaved = false;
            mDrillDownController = drillDownController;
            try {
                // A nonzero result from Rpt_Vfy_Prd ends the report at once, before any state is
                // changed or saved.
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(ZalriRix.ReportManager.GlobalValues.RptCk1) != 0)) {
                    return;
                }
                // DtlTxt starts as the full header text. The loop below sums into TxtHgt a numeric
                // value taken with Str_Nxt_Str from each header line, then drops the rest of that
                // line up to CrtLnf. The loop ends only when the helper calls have used up HdrTxt.
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                int BegYr = 0;
                int EndYr = 0;
                // Begin and end periods are read only to test whether a beginning period was
                // chosen. The years are not used afterwards.
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out BegPrd, out BegYr);
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out EndPrd, out EndYr);
                // When RptCk1 is 1 both period selections are set to "0". Otherwise, when no
                // beginning period was chosen, they default to the selections returned for periods
                // 1 and 12. These values feed the where clause built below.
                if ((ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)) {
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = "0";
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = "0";
                }
                else {
                    if ((BegPrd == 0)) {
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                    }
                }
                // RptSql is replaced here, not extended, so any SQL set before the call is
                // discarded. The where and order clause is appended below.
                ZalriRix.ReportManager.GlobalValues.RptSql = ("Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt," 
                            + "lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ");
                // Saves the caller's DataField slots 1 to 3 so they can be restored after
                // Rpt_Whr_Rpt has used the ledger fields put in their place.
                SavFld11 = ZalriRix.ReportManager.ReportObjects.DataField1[1];
                SavFld21 = ZalriRix.ReportManager.ReportObjects.DataField2[1];
                SavFld12 = ZalriRix.ReportManager.ReportObjects.DataField1[2];
                SavFld22 = ZalriRix.ReportManager.ReportObjects.DataField2[2];
                SavFld13 = ZalriRix.ReportManager.ReportObjects.DataField1[3];
                SavFld23 = ZalriRix.ReportManager.ReportObjects.DataField2[3];
                fldSaved = true;
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = "lgtnln.subact";
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = "lgtnln.subact";
                ZalriRix.ReportManager.ReportObjects.DataField1[2] = "lgrtrn.actprd";
                ZalriRix.ReportManager.ReportObjects.DataField2[2] = "lgrtrn.actprd";
                ZalriRix.ReportManager.ReportObjects.DataField1[3] = "lgrtrn.entdte";
                ZalriRix.ReportManager.ReportObjects.DataField2[3] = "lgrtrn.entdte";
                // Rpt_Whr_Rpt reads the DataField slots just set and writes the selection clause
                // over subact, actprd and entdte into RepWhr; the third argument is passed as
                // true.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref RepWhr, true);
                // With a selection, it is joined after the fixed status and account tests. Both
                // branches end with the same ORDER BY on subact, recnum and linnum, which the
                // grouping loop below depends on.
                if ((RepWhr != "")) {
                    WhrOrp = ("Where lgrtrn.status < 3 and lgtnln.lgract = " 
                                + (ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + (" And " 
                                + (RepWhr + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum"))));
                }
                else {
                    WhrOrp = ("Where lgrtrn.status < 3 and lgtnln.lgract = " 
                                + (ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum"));
                }
                ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + WhrOrp);
                // AllFld lists every field the report touches, plus client name, calculated fields
                // from Rpt_Fld_Clc and fields from Rpt_Whr_Fld, for Rpt_Chk_Scr to screen.
                AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
                AllFld = (AllFld + ",reccln.clnnme");
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = (AllFld 
                            + (qryFld + parmWhr));
                // A -1 from Rpt_Chk_Scr sets the stop flag and skips the query and printing. The
                // DataField slots are still restored afterwards.
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                }
                else {
                    // Dbs_Qry_Fil runs RptSql into a result file named in FlsDsc and returns 0
                    // when no rows match. QryFlds comes back as the comma list of selected fields.
                    Ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref FlsDsc);
                    // The field count is commas plus one, and the row array gets one extra slot
                    // because rows are read 1-based. Eight selected fields give an array of 9.
                    FldCnt = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") + 1);
                    string[] temp_Source = new string[(FldCnt + 1)];
                    // With no rows, the result file is deleted, the stop flag is set and
                    // NoRecordsFoundException goes up unchanged through the catch below.
                    if ((Ret == 0)) {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FlsDsc);
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                    TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FlsDsc, out FilNum, temp_Source);
                    bool Stopped = false;
                    // One pass of this outer loop prints one subact group. DoEvents lets pending
                    // window messages run, and if IsRed is then set the loop breaks with Stopped
                    // true, so no grand total and no Rpt_End_Rpt follow.
                    while ((TtlTxt != 0)) {
                        System.Windows.Forms.Application.DoEvents();
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                            Stopped = true;
                            break;
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                        string[] LinDta = new string[11];
                        // The group value in element 1 is used as a reccln record number to fetch
                        // clnnme; the header reads that value, then " - ", then the name.
                        ClnNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", temp_Source[1], "recnum");
                        LinDta[1] = ((temp_Source[1].Trim() + " - ") 
                                    + ClnNme);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*clnnme", RptLns[1], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                        miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                        // The header's drill-down targets reccln.recnum through the lgrtrn*clnnme
                        // report field.
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "lgrtrn*clnnme", "", "", false);
                        // ClnNum and NxtCln start equal, and the inner loop runs until the row
                        // read ahead has a different subact or the file ends (NxtCln -1).
                        ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                        NxtCln = ClnNum;
                        while ((ClnNum == NxtCln)) {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                            // Row elements 2, 3, 4, 5, 7 and 8 map to the six printed fields.
                            // Element 6, lgract, is skipped because every row has the same
                            // account.
                            LinDta[1] = temp_Source[2];
                            LinDta[2] = temp_Source[3];
                            LinDta[3] = temp_Source[4];
                            LinDta[4] = temp_Source[5];
                            LinDta[5] = temp_Source[7];
                            LinDta[6] = temp_Source[8];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                            // Group totals add the raw debit and credit text from elements 7 and 8
                            // through Str_Num_Val.
                            DbtTtl = (DbtTtl + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[7]));
                            CrdTtl = (CrdTtl + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]));
                            // A fresh array of the same length is read into, so no values from the
                            // previous row remain.
                            temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                            TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FlsDsc, FilNum, ref temp_Source);
                            if ((TtlTxt != 0)) {
                                NxtCln = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                                NxtRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[2]);
                                // LstRec holds the recnum of the row read before this one. When
                                // the new row repeats it, its recnum, transaction number and date
                                // are blanked, so a transaction's later lines show only
                                // description and amounts. LstRec is set only inside this branch,
                                // after the comparison.
                                if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[2]) == LstRec)) {
                                    temp_Source[2] = "";
                                    temp_Source[3] = "";
                                    temp_Source[4] = "";
                                }
                                LstRec = NxtRec;
                            }
                            else {
                                // At end of file NxtCln becomes -1, which ends the inner loop, and
                                // TtlTxt being 0 then ends the outer loop.
                                NxtCln = -1;
                            }
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        FldDta[1] = DbtTtl.ToString(NumFmt);
                        FldDta[2] = CrdTtl.ToString(NumFmt);
                        // The group total row fills the debit and credit columns from FldDta[1]
                        // and FldDta[2].
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GroupTotal);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        // Grand totals build up group by group, and the group sums are then
                        // cleared for the next subact.
                        GrdDbt = (GrdDbt + DbtTtl);
                        GrdCrd = (GrdCrd + CrdTtl);
                        DbtTtl = 0;
                        CrdTtl = 0;
                    }
                    // Grand totals and the report end are written only when the loop ran to the
                    // end of the file without a stop.
                    if (!Stopped) {
                        FldDta[1] = GrdDbt.ToString(NumFmt);
                        FldDta[2] = GrdCrd.ToString(NumFmt);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("7,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[7], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[6], FldDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                        // Rpt_End_Rpt finishes DtlTxt; it is reached only on a completed,
                        // unstopped run.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
                    }
                }
                // These restores run when no exception is thrown. The finally block below
                // restores DataField slots 1 to 3 when an exception is thrown.
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = SavFld11;
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = SavFld21;
                ZalriRix.ReportManager.ReportObjects.DataField1[2] = SavFld12;
                ZalriRix.ReportManager.ReportObjects.DataField2[2] = SavFld22;
                ZalriRix.ReportManager.ReportObjects.DataField1[3] = SavFld13;
                ZalriRix.ReportManager.ReportObjects.DataField2[3] = SavFld23;
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                // These two report exception types are rethrown as they are, so the caller can
                // tell "no records" apart from other failures.
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Any other exception is wrapped in a CustomErrorException whose message starts
                // with the report name, followed by the original message.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010421. " + ex.Message));
            }
            finally {
                // Runs on every exit, including the early return and thrown exceptions, but only
                // after the slots were saved, so ReportObjects is left as the caller set it.
                if (fldSaved) {
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = SavFld11;
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = SavFld21;
                    ZalriRix.ReportManager.ReportObjects.DataField1[2] = SavFld12;
                    ZalriRix.ReportManager.ReportObjects.DataField2[2] = SavFld22;
                    ZalriRix.ReportManager.ReportObjects.DataField1[3] = SavFld13;
                    ZalriRix.ReportManager.ReportObjects.DataField2[3] = SavFld23;
                }
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010721(string[] RptLns) {
            Rpt11010721(RptLns, null);
        }
        
        /// <summary>
        /// Counts and totals invoices per srvinv.InvSrc value, showing count, total value, highest,
        /// lowest and average per source, with grand count, value and average. The caller's RptSql
        /// is extended, not replaced. When RptCk1 is nonzero each invoice is also printed, and the
        /// first and last cell GUIDs of those rows are collected. The subtotal row then carries
        /// formulas (COUNTA, SUM, MAX, MIN and an average) over that range, and the grand total row
        /// carries a formula adding up the subtotal cells.
        /// </summary>
        public static void Rpt11010721(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            // Elements 1 to 5 carry count, value, high, low and average for subtotals; the grand
            // total reuses elements 1 to 3 for count, value and average.
            string[] FldDta = new string[11];
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string FlsDsc = "";
            int Ret = 0;
            int FldCnt = 0;
            int FilNum = 0;
            int TtlTxt = 0;
            decimal InvSrc = 0;
            decimal NxtSrc = 0;
            int InvCnt = 0;
            decimal InvAmt = 0;
            decimal LowInv = 0;
            decimal HghInv = 0;
            int gTotalInvCnt = 0;
            decimal gTotalInvAmt = 0;
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            mDrillDownController = drillDownController;
            try {
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                // When Selection1[3] reads as 0, status 5 invoices are excluded. WHERE or AND is
                // chosen by searching the upper-cased SQL for "WHERE"; IndexOf returns -1 when it
                // is absent, so the +1 makes the test equal 0.
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[3]) == 0) {
                    if ((ZalriRix.ReportManager.GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0) {
                        ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Where srvinv.status <> 5";
                    }
                    else {
                        ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " And srvinv.status <> 5";
                    }
                }
                // Ordering by InvSrc keeps each source's rows together, which the grouping loop
                // needs; RecNum orders invoices within a source.
                ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Order By SrvInv.InvSrc, SrvInv.RecNum";
                AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + qryFld + parmWhr;
                // A -1 from the screen check sets the stop flag and returns without querying or
                // ending the report.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }
                Ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref FlsDsc);
                FldCnt = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") + 1);
                string[] temp_Source = new string[(FldCnt + 1)];
                // An empty result deletes the result file, sets the stop flag and throws
                // NoRecordsFoundException.
                if ((Ret == 0)) {
                    ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FlsDsc);
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                }
                TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FlsDsc, out FilNum, temp_Source);
                // Dollar rounding is switched on before any row is printed and is not switched
                // back here.
                ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
                // GrdCntFrm and GrdValFrm build up across groups as "+" followed by a subtotal
                // cell reference, for example "+x+y" after two sources, and make up the grand
                // total formulas.
                string GrdCntFrm = "";
                string GrdValFrm = "";
                string NumRef = "";
                string ValRef = "";
                string Frm = string.Empty;
                while ((TtlTxt != 0)) {
                    System.Windows.Forms.Application.DoEvents();
                    // Unlike the ledger reports, a stop deletes the result file and returns at
                    // once, without grand totals or Rpt_End_Rpt.
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FlsDsc);
                        return;
                    }
                    // The source number is normalised to its trimmed numeric text for the header.
                    // Source 0 gets "None" in element 2, the element the header shows beside the
                    // number.
                    InvSrc = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                    NxtSrc = InvSrc;
                    temp_Source[1] = InvSrc.ToString().Trim();
                    if ((InvSrc == 0)) {
                        temp_Source[2] = "None";
                    }
                    // The source header is printed from the whole row through QryFlds, as a Hdr2
                    // row.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[1], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                    miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "", "", "", "", false);
                    InvCnt = 0;
                    InvAmt = 0;
                    LowInv = 0;
                    HghInv = 0;
                    // firstInv and the four GUID strings are reset for every source, so the
                    // subtotal formulas cover only that source's detail rows.
                    bool firstInv = true;
                    string FstValGuid = "";
                    string LstValGuid = "";
                    string FstNumGuid = "";
                    string LstNumGuid = "";
                    while ((NxtSrc == InvSrc)) {
                        // Detail rows print only when RptCk1 is nonzero. Counting and totals below
                        // run either way, so the subtotal figures are the same with or without
                        // details.
                        if ((ZalriRix.ReportManager.GlobalValues.RptCk1 != 0)) {
                            // The last argument asks for cell GUIDs on srvinv.recnum and
                            // srvinv.invttl. GetLastReportGUIDs(2) then returns them as
                            // "record,value" in that order.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[2], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "srvinv.recnum,srvinv.invttl");
                            string varGUIDs = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(2);
                            string RecGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                            string ValGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                            // The first detail row sets both first and last GUIDs; later rows move
                            // only the last GUIDs, giving a first-to-last range per source.
                            if (firstInv) {
                                firstInv = false;
                                FstValGuid = ValGuid;
                                LstValGuid = FstValGuid;
                                FstNumGuid = RecGuid;
                                LstNumGuid = FstNumGuid;
                            }
                            else {
                                LstValGuid = ValGuid;
                                LstNumGuid = RecGuid;
                            }
                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                            // Two drill-downs are recorded for each detail row: one to
                            // srvinv.recnum and one to reccln.recnum, both keyed on the
                            // srvinv.recnum field, with the final argument set to true.
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "srvinv.recnum", "srvinv.recnum", "", "", true);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "reccln.recnum", "", "", true);
                        }
                        // Group and grand counts and values add element 8 for every row in the
                        // source, whether or not details print.
                        InvCnt = (InvCnt + 1);
                        InvAmt = (InvAmt 
                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]));
                        gTotalInvCnt = (gTotalInvCnt + 1);
                        gTotalInvAmt = (gTotalInvAmt 
                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]));
                        // HghInv starts at 0 for each source, so it stays 0 if every amount is
                        // negative.
                        if ((HghInv < ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]))) {
                            HghInv = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]);
                        }
                        // A LowInv of 0 also counts as not set yet. For amounts 50, 0 and 20,
                        // LowInv goes 50, then 0, then 20, because the zero is replaced by the
                        // next amount.
                        if (((LowInv > ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8])) 
                                    || (LowInv == 0))) {
                            LowInv = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]);
                        }
                        // Reading into a fresh array and recording the next row's source (or -1 at
                        // end) drives the source loop exit.
                        temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                        TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FlsDsc, FilNum, ref temp_Source);
                        if ((TtlTxt == 0)) {
                            NxtSrc = -1;
                        }
                        else {
                            NxtSrc = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                        }
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    // Example: three invoices of 100, 150 and 50 give count 3, value 300, high
                    // 150, low 50 and average 100. The InvCnt > 0 test guards the division.
                    FldDta[1] = InvCnt.ToString().Trim();
                    FldDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvAmt);
                    FldDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(HghInv);
                    FldDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LowInv);
                    if (InvCnt > 0) {
                        FldDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((InvAmt / InvCnt));
                    }
                    else {
                        FldDta[5] = "";
                    }
                    // NumRef and ValRef are references to the numinv and value fields themselves,
                    // wrapped in CHR167 the way the GUID references are. The average formula
                    // divides one by the other only when the count is above zero.
                    NumRef = ZalriRix.ReportManager.GlobalValues.CHR167 + "srvinv*numinv" + ZalriRix.ReportManager.GlobalValues.CHR167;
                    ValRef = ZalriRix.ReportManager.GlobalValues.CHR167 + "srvinv*value" + ZalriRix.ReportManager.GlobalValues.CHR167;
                    Frm = string.Empty;
                    // Formula entries take the form name, CHR164, expression, and CHR177 separates
                    // entries. With details printed, count, value, high and low are formulas over
                    // the first-to-last GUID range of this source's rows.
                    if ((ZalriRix.ReportManager.GlobalValues.RptCk1 != 0)) {
                        Frm = "srvinv*numinv" + ZalriRix.ReportManager.GlobalValues.CHR164 + "COUNTA(" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + FstNumGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                    + ":" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + LstNumGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                        Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*value" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + FstValGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                    + ":" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + LstValGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                        Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*high" + ZalriRix.ReportManager.GlobalValues.CHR164 + "MAX(" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + FstValGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                    + ":" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + LstValGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                        Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*low" + ZalriRix.ReportManager.GlobalValues.CHR164 + "MIN(" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + FstValGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                    + ":" 
                                    + ZalriRix.ReportManager.GlobalValues.CHR167 + LstValGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                        Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*avgamt" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                    + "IF(" + NumRef + ">0," + ValRef + "/" + NumRef + ",0)";
                        // The second field list names which subtotal fields get cells and
                        // formulas. GetLastReportGUIDs(5) then returns their GUIDs in that order,
                        // and the first two (count and value) are added to the grand formulas.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*numinv,srvinv*value,srvinv*high,srvinv*low,srvinv*avgamt", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "srvinv*numinv,srvinv*value,srvinv*high,srvinv*low,srvinv*avgamt", Frm);
                        string TtlGUIDs = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(5);
                        // An empty GUID list adds nothing to the grand formulas, so those
                        // subtotals are not counted in them.
                        if ((TtlGUIDs.Length > 0)) {
                            GrdCntFrm = GrdCntFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 
                                        + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                            GrdValFrm = GrdValFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 
                                        + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                    }
                    else {
                        // Without details there is no detail range, so only the average is a
                        // formula and count and value stay literal. Three fields get cells, and
                        // the first two GUIDs again feed the grand formulas.
                        Frm = "srvinv*avgamt" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                    + "IF(" + NumRef + ">0," + ValRef + "/" + NumRef + ",0)";
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*numinv,srvinv*value,srvinv*high,srvinv*low,srvinv*avgamt", RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "srvinv*numinv,srvinv*value,srvinv*avgamt", Frm);
                        string TtlGUIDs = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                        if ((TtlGUIDs.Length > 0)) {
                            GrdCntFrm = GrdCntFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 
                                        + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                            GrdValFrm = GrdValFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 
                                        + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;
                        }
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                FldDta[1] = gTotalInvCnt.ToString().Trim();
                FldDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(gTotalInvAmt);
                if (gTotalInvCnt > 0) {
                    FldDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((gTotalInvAmt 
                                    / gTotalInvCnt));
                }
                else {
                    FldDta[3] = "";
                }
                NumRef = ZalriRix.ReportManager.GlobalValues.CHR167 + "srvinv*numinv" + ZalriRix.ReportManager.GlobalValues.CHR167;
                ValRef = ZalriRix.ReportManager.GlobalValues.CHR167 + "srvinv*value" + ZalriRix.ReportManager.GlobalValues.CHR167;
                // The grand count and value formulas are the "+" chains built from each source's
                // subtotal cells, and the average reuses the same IF expression. With no chained
                // subtotals the expressions are empty after CHR164.
                Frm = "srvinv*numinv" + ZalriRix.ReportManager.GlobalValues.CHR164 + GrdCntFrm;
                Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*value" + ZalriRix.ReportManager.GlobalValues.CHR164 + GrdValFrm;
                Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*avgamt" + ZalriRix.ReportManager.GlobalValues.CHR164 
                            + "IF(" + NumRef + ">0," + ValRef + "/" + NumRef + ",0)";
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*numinv,srvinv*value,srvinv*avgamt", RptLns[7], FldDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "srvinv*numinv,srvinv*value,srvinv*avgamt", Frm);
                // Rpt_End_Rpt finishes the output only on this path; stops and screen failures
                // return earlier without it.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Other exceptions are wrapped with the report name so callers get a
                // CustomErrorException.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010721. " + ex.Message));
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010321(string[] RptLns) {
            Rpt11010321(RptLns, null);
        }
        
        /// <summary>
        /// Short-layout invoice aging, with five aging columns and no balance column. Each
        /// invoice's balance is worked out as of the selected period (Invoice_Aging_SrvPrd), and
        /// invoices with a zero balance are skipped. The rest are printed and aged by due date
        /// against Ndt. RptOpt picks the grouping: 1 lists invoices, 2 and 4 group by client, 3 and
        /// 5 group by client and then location. Client and location headers are printed only when
        /// the group's first nonzero-balance invoice appears, so groups with nothing outstanding
        /// leave no header or subtotal.
        /// </summary>
        public static void Rpt11010321(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            string[] temp_Source = new string[0];
            // Three total arrays of 11 slots. The helpers add into them in place and replace
            // ClnTtl and LocTtl through ref after each subtotal; GrdTtl is never reset.
            decimal[] ClnTtl = new decimal[11];
            decimal[] LocTtl = new decimal[11];
            decimal[] GrdTtl = new decimal[11];
            // St carries the detail row (through the ref in Invoice_Aging_PrtInv) and the subtotal
            // and grand total rows.
            string[] St = new string[21];
            // Only Ttl[1] is used: the client or location header text.
            string[] Ttl = new string[2];
            int PrdNum = 0;
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string QryFil = "";
            int QryVal = 0;
            int PartOf = 0;
            int FilNum = 0;
            int Rfi = 0;
            string Ndt = "";
            decimal InvBal = 0;
            decimal ClnNum = 0;
            decimal LstCln = 0;
            int ClnPrt = 0;
            int LocPrt = 0;
            decimal LocNum = 0;
            decimal LstLc = 0;
            string varSrt = "";
            decimal AmtPad = 0;
            decimal DscTkn = 0;
            decimal InvTtl = 0;
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            mDrillDownController = drillDownController;
            try {
                int PrdYr = 0;
                // The first period selection supplies both the as-of period and the payment
                // filter. A period of 0 means the report runs as of today.
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out PrdNum, out PrdYr);
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                // Status 5 and above is excluded. The WHERE or AND choice works as in the
                // invoice-count report.
                if ((ZalriRix.ReportManager.GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0) {
                    ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Where srvinv.status < 5";
                }
                else {
                    ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " And srvinv.status < 5";
                }
                string PmtWhr = "";
                // With a period, PmtWhr selects payments with actper after that period, and Ndt is
                // the last day of the month that GetCalendarDateForPeriod returns for the period
                // and year. Without one, PmtWhr stays empty, which is fine because the helper
                // queries payments only when the period is above zero.
                if ((PrdNum > 0)) {
                    PmtWhr = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearCriteria("srvpmt.actper", " > ", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1);
                    System.DateTime PrdDte = ZalriRix.ReportManager.ReportUtilities.GetCalendarDateForPeriod(PrdYr, PrdNum);
                    Ndt = ZalriRix.DateUtilities.MBDate.GetLastDayOfMonth(PrdDte);
                }
                else {
                    // as of today
                    Ndt = ZalriRix.DateUtilities.MBDate.CurDte();
                }
                AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;
                // Payment fields and, for the grouped options, client and location fields are
                // added so Rpt_Chk_Scr screens everything the report reads.
                AllFld = AllFld + ",srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
                switch (ZalriRix.ReportManager.GlobalValues.RptOpt) {
                    case 2:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme";
                        break;
                    case 3:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme,srvloc.locnme";
                        break;
                    case 4:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme";
                        break;
                    case 5:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme,srvloc.locnme";
                        break;
                }
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld 
                            + qryFld + parmWhr;
                // A -1 from the screen check sets the stop flag and returns before any query.
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Each option appends its own ORDER BY before querying. The nested loops below
                // need rows sorted by the same keys they compare.
                switch (ZalriRix.ReportManager.GlobalValues.RptOpt) {
                    case 1:
                        ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + " Order By srvinv.recnum");
                        // Option 1 is a flat list ordered by invoice record. The location, client
                        // and grand totals are all filled by the helper, but only the grand totals
                        // are printed.
                        QryVal = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                        PartOf = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                                    + 1);
                        temp_Source = new string[(PartOf + 1)];
                        if ((QryVal == 0)) {
                            ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFil);
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                        while ((Rfi != 0)) {
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                                return;
                            }
                            // The balance is worked out first. A nonzero balance prints the
                            // invoice, and the print helper also advances the cursor; a zero
                            // balance only advances. Either way, each pass moves exactly one row.
                            Invoice_Aging_SrvPrd(temp_Source, ref AmtPad, ref DscTkn, ref InvTtl, PrdNum, ref InvBal, PmtWhr);
                            if ((Math.Abs(InvBal) > 0)) {
                                // Invoice_Aging_PrtInv always returns true, so this return is
                                // reached only through its exceptions' absence of a false result;
                                // the loop ends when Rfi becomes 0.
                                if (!(Invoice_Aging_PrtInv(ref temp_Source, Ndt, ref St, InvBal, LocTtl, ClnTtl, GrdTtl, RptLns, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref mDrillDownController, ref miracleDrillDowns, ref miracleRowCounter, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln))) {
                                    return;
                                }
                            }
                            else {
                                Invoice_Aging_Inv_Cln(ref temp_Source, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
                            }
                        }
                        break;
                    case 2:
                    case 4:
                        // Option 2 orders by client number and option 4 by client name. In both,
                        // the grouping key read below is the client number, so rows must stay
                        // together per client either way.
                        if ((ZalriRix.ReportManager.GlobalValues.RptOpt == 2)) {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + " Order By srvinv.clnnum, srvinv.recnum");
                        }
                        else {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + " Order By reccln.clnnme, srvinv.recnum");
                        }
                        QryVal = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                        PartOf = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                                    + 1);
                        temp_Source = new string[(PartOf + 1)];
                        if ((QryVal == 0)) {
                            ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFil);
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                        while ((Rfi != 0)) {
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                                return;
                            }
                            // The client number is read from element 4 of the row. LstCln starts
                            // equal to it, and the advance helpers overwrite LstCln with the next
                            // row's client, or -1 at end.
                            ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[4]);
                            LstCln = ClnNum;
                            ClnPrt = 0;
                            while ((LstCln == ClnNum)) {
                                Invoice_Aging_SrvPrd(temp_Source, ref AmtPad, ref DscTkn, ref InvTtl, PrdNum, ref InvBal, PmtWhr);
                                if ((Math.Abs(InvBal) > 0)) {
                                    if ((ClnPrt == 0)) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,6,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                        // The header shows the client number, two spaces and the
                                        // clnnme looked up from reccln by that number.
                                        Ttl[1] = (ClnNum.ToString().Trim() 
                                                    + ("  " 
                                                    + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", ClnNum.ToString(), "recnum")));
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*clnnme", RptLns[1], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                                        miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                        // The client header's drill-down targets reccln.recnum
                                        // through the srvinv*clnnme field.
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "srvinv*clnnme", "", "", false);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        ClnPrt = -1;
                                    }
                                    if (!(Invoice_Aging_PrtInv(ref temp_Source, Ndt, ref St, InvBal, LocTtl, ClnTtl, GrdTtl, RptLns, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref mDrillDownController, ref miracleDrillDowns, ref miracleRowCounter, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln))) {
                                        return;
                                    }
                                }
                                else {
                                    // Zero-balance invoices advance the cursor without printing or
                                    // touching totals.
                                    Invoice_Aging_Inv_Cln(ref temp_Source, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
                                }
                            }
                            // A subtotal is printed only for clients whose header was printed,
                            // that is, clients with at least one nonzero balance.
                            if ((ClnPrt != 0)) {
                                Invoice_Aging_ClnTtl(St, ref ClnTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt, temp_Source, Ttl);
                            }
                        }
                        break;
                    case 3:
                    case 5:
                        // Option 3 orders by client and location numbers and option 5 by client
                        // and location names, so both keep each client's rows and each location's
                        // rows together.
                        if ((ZalriRix.ReportManager.GlobalValues.RptOpt == 3)) {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql 
                                        + " Order By srvinv.clnnum, srvinv.locnum, srvinv.recnum");
                        }
                        else {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql 
                                        + " Order By reccln.clnnme, srvloc.locnme, srvinv.recnum");
                        }
                        QryVal = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                        PartOf = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                                    + 1);
                        temp_Source = new string[(PartOf + 1)];
                        if ((QryVal == 0)) {
                            ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFil);
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                        while ((Rfi != 0)) {
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                                return;
                            }
                            ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[4]);
                            LstCln = ClnNum;
                            // Both flags are reset per client. LocPrt is reset again after each
                            // location subtotal.
                            LocPrt = 0;
                            ClnPrt = 0;
                            while ((LstCln == ClnNum)) {
                                // The location number from element 5 starts an inner loop that
                                // runs while both the location and the client of the next row
                                // match.
                                LocNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[5]);
                                LstLc = LocNum;
                                while (((LstLc == LocNum) 
                                            && (LstCln == ClnNum))) {
                                    Invoice_Aging_SrvPrd(temp_Source, ref AmtPad, ref DscTkn, ref InvTtl, PrdNum, ref InvBal, PmtWhr);
                                    if ((Math.Abs(InvBal) > 0)) {
                                        if ((ClnPrt == 0)) {
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,6,2,6,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                            Ttl[1] = (ClnNum.ToString().Trim() 
                                                        + ("  " 
                                                        + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", ClnNum.ToString(), "recnum")));
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*clnnme", RptLns[1], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "srvinv*clnnme", "", "", false);
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                            ClnPrt = -1;
                                        }
                                        // A location header is printed only for location numbers
                                        // above 0 and only once per location. Invoices with
                                        // location 0 still add into LocTtl, which is cleared when
                                        // the next location header is printed.
                                        if ((LocPrt == 0)
                                                    && (LocNum > 0))
                                            {
                                            // The srvloc lookup key joins the location number and
                                            // the client number, each padded to 10 with
                                            // Str_Pad_Str. Location 7 of client 42 gives a
                                            // 20-character key searched on the locidx index.
                                            varSrt = (ZalriRix.StringUtilities.MBString.Str_Pad_Str(LocNum.ToString(), " ", 10)
                                                        + ZalriRix.StringUtilities.MBString.Str_Pad_Str(ClnNum.ToString(), " ", 10));
                                            Ttl[1] = (LocNum.ToString().Trim() 
                                                        + ("  " 
                                                        + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "srvloc", "locnme", varSrt, "locidx")));
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*locnme", RptLns[2], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr3);
                                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                            // The location drill-down targets srvloc.recnum and
                                            // passes the client number as an extra argument, since
                                            // the lookup key above needs both values.
                                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "srvloc.recnum", "srvinv*locnme", "", ClnNum.ToString(), false);
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                            LocPrt = -1;
                                            // LocTtl is zeroed as each location header prints, so
                                            // totals left from location-0 invoices or earlier
                                            // locations are dropped.
                                            LocTtl = new decimal[11];
                                        }
                                        if (!(Invoice_Aging_PrtInv(ref temp_Source, Ndt, ref St, InvBal, LocTtl, ClnTtl, GrdTtl, RptLns, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref mDrillDownController, ref miracleDrillDowns, ref miracleRowCounter, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln))) {
                                            return;
                                        }
                                    }
                                    else {
                                        Invoice_Aging_Inv_Cln(ref temp_Source, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
                                    }
                                }
                                // The location subtotal prints only when a location header was
                                // printed for this run of rows; LocPrt is then cleared for the
                                // next location.
                                if ((LocPrt != 0)) {
                                    Invoice_Aging_LocTtl(St, ref LocTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt, temp_Source, Ttl);
                                    LocPrt = 0;
                                }
                            }
                            // The client subtotal follows its last location and resets ClnTtl
                            // through ref.
                            if ((ClnPrt != 0)) {
                                Invoice_Aging_ClnTtl(St, ref ClnTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt, temp_Source, Ttl);
                            }
                        }
                        break;
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                // Grand totals use GrdTtl[1] to GrdTtl[5], the only slots the short detail helper
                // fills, for the five aging columns.
                St[1] = "Grand Totals:";
                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[1]);
                St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[2]);
                St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[3]);
                St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[4]);
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[5]);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlnme,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                // The report is ended only after a complete pass; stops return earlier without
                // ending it.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Other exceptions are wrapped with the report name.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010321. " + ex.Message));
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010326(string[] RptLns) {
            Rpt11010326(RptLns, null);
        }
        
        /// <summary>
        /// Long-layout invoice aging. Its flow and grouping options match the short report, but it
        /// adds a balance column and six aging columns, and it reads every key one row element
        /// later. The balance calculation, printing, cursor advance and subtotals go through the
        /// Invoice_Aging_Lng helpers, which fill total slots 0 to 6. St is passed by value to the
        /// long print helper, so the detail row array stays separate from this method's St.
        /// </summary>
        public static void Rpt11010326(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            string[] temp_Source = new string[0];
            decimal[] ClnTtl = new decimal[11];
            decimal[] LocTtl = new decimal[11];
            decimal[] GrdTtl = new decimal[11];
            string[] St = new string[21];
            string[] Ttl = new string[2];
            int PrdNum = 0;
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string QryFil = "";
            int QryVal = 0;
            int PartOf = 0;
            int FilNum = 0;
            int Rfi = 0;
            string Ndt = "";
            decimal InvBal = 0;
            decimal ClnNum = 0;
            decimal LstCln = 0;
            int ClnPrt = 0;
            int LocPrt = 0;
            decimal LocNum = 0;
            decimal LstLc = 0;
            string varSrt = "";
            decimal AmtPad = 0;
            decimal DscTkn = 0;
            decimal InvTtl = 0;
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            mDrillDownController = drillDownController;
            try {
                int PrdYr = 0;
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out PrdNum, out PrdYr);
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                // Status 5 and above is excluded, as in the short report.
                if ((ZalriRix.ReportManager.GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1) == 0) {
                    ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Where srvinv.status < 5";
                }
                else {
                    ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " And srvinv.status < 5";
                }
                string PmtWhr = "";
                // Same as-of handling as the short report: a chosen period sets the payment filter
                // and the month-end date used for aging; otherwise Ndt is today.
                if ((PrdNum > 0)) {
                    PmtWhr = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearCriteria("srvpmt.actper", " > ", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1);
                    System.DateTime PrdDte = ZalriRix.ReportManager.ReportUtilities.GetCalendarDateForPeriod(PrdYr, PrdNum);
                    Ndt = ZalriRix.DateUtilities.MBDate.GetLastDayOfMonth(PrdDte);
                }
                else {
                    // as of today
                    Ndt = ZalriRix.DateUtilities.MBDate.CurDte();
                }
                AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;
                AllFld = AllFld + ",srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd";
                switch (ZalriRix.ReportManager.GlobalValues.RptOpt) {
                    case 2:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme";
                        break;
                    case 3:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme,srvloc.locnme";
                        break;
                    case 4:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme";
                        break;
                    case 5:
                        AllFld = AllFld + ",srvinv.clnnum,reccln.clnnme,srvloc.locnme";
                        break;
                }
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld 
                            + qryFld + parmWhr;
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                switch (ZalriRix.ReportManager.GlobalValues.RptOpt) {
                    case 1:
                        ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + " Order By srvinv.recnum");
                        QryVal = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                        PartOf = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                                    + 1);
                        temp_Source = new string[(PartOf + 1)];
                        if ((QryVal == 0)) {
                            ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFil);
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                        while ((Rfi != 0)) {
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                                return;
                            }
                            // The long balance helper reads paid, discount and total from elements
                            // 8, 9 and 7.
                            Invoice_Aging_Lng_SrvPrd(temp_Source, ref AmtPad, ref DscTkn, ref InvTtl, PrdNum, ref InvBal, PmtWhr);
                            if ((Math.Abs(InvBal) > 0)) {
                                // The long print helper fills the balance column, the aging column
                                // i + 4, the last column and slots 0, i and 6 of every total
                                // array, then reads the next row.
                                if (!(Invoice_Aging_Lng_PrtInv(ref temp_Source, Ndt, St, InvBal, LocTtl, ClnTtl, GrdTtl, RptLns, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref mDrillDownController, ref miracleDrillDowns, ref miracleRowCounter, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln))) {
                                    return;
                                }
                            }
                            else {
                                Invoice_Aging_Lng_Inv_Cln(ref temp_Source, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
                            }
                        }
                        break;
                    case 2:
                    case 4:
                        if ((ZalriRix.ReportManager.GlobalValues.RptOpt == 2)) {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + " Order By srvinv.clnnum, srvinv.recnum");
                        }
                        else {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + " Order By reccln.clnnme, srvinv.recnum");
                        }
                        QryVal = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                        PartOf = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                                    + 1);
                        temp_Source = new string[(PartOf + 1)];
                        if ((QryVal == 0)) {
                            ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFil);
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                        while ((Rfi != 0)) {
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                                return;
                            }
                            // In this layout the client number is element 5 of the row, matching
                            // the long cursor helper.
                            ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[5]);
                            LstCln = ClnNum;
                            ClnPrt = 0;
                            while ((LstCln == ClnNum)) {
                                Invoice_Aging_Lng_SrvPrd(temp_Source, ref AmtPad, ref DscTkn, ref InvTtl, PrdNum, ref InvBal, PmtWhr);
                                if ((Math.Abs(InvBal) > 0)) {
                                    if ((ClnPrt == 0)) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,6,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                        Ttl[1] = (ClnNum.ToString().Trim() 
                                                    + ("  " 
                                                    + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", ClnNum.ToString(), "recnum")));
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*clnnme", RptLns[1], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                                        miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "srvinv*clnnme", "", "", false);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        ClnPrt = -1;
                                    }
                                    // The client header is printed before the first
                                    // nonzero-balance invoice of each client, exactly as in the
                                    // short report.
                                    if (!(Invoice_Aging_Lng_PrtInv(ref temp_Source, Ndt, St, InvBal, LocTtl, ClnTtl, GrdTtl, RptLns, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref mDrillDownController, ref miracleDrillDowns, ref miracleRowCounter, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln))) {
                                        return;
                                    }
                                }
                                else {
                                    Invoice_Aging_Lng_Inv_Cln(ref temp_Source, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
                                }
                            }
                            if ((ClnPrt != 0)) {
                                // The long client subtotal prints the balance sum and six aging
                                // columns, then zeroes ClnTtl through ref.
                                Invoice_Aging_Lng_ClnTtl(St, ref ClnTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt, temp_Source, Ttl);
                            }
                        }
                        break;
                    case 3:
                    case 5:
                        if ((ZalriRix.ReportManager.GlobalValues.RptOpt == 3)) {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql 
                                        + " Order By srvinv.clnnum, srvinv.locnum, srvinv.recnum");
                        }
                        else {
                            ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql 
                                        + " Order By reccln.clnnme, srvloc.locnme, srvinv.recnum");
                        }
                        QryVal = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                        PartOf = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                                    + 1);
                        temp_Source = new string[(PartOf + 1)];
                        if ((QryVal == 0)) {
                            ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFil);
                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }
                        Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                        while ((Rfi != 0)) {
                            System.Windows.Forms.Application.DoEvents();
                            if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                                return;
                            }
                            // Client from element 5 and location from element 6 in the long rows.
                            ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[5]);
                            LstCln = ClnNum;
                            LocPrt = 0;
                            ClnPrt = 0;
                            while ((LstCln == ClnNum)) {
                                LocNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[6]);
                                LstLc = LocNum;
                                while (((LstLc == LocNum) 
                                            && (LstCln == ClnNum))) {
                                    Invoice_Aging_Lng_SrvPrd(temp_Source, ref AmtPad, ref DscTkn, ref InvTtl, PrdNum, ref InvBal, PmtWhr);
                                    if ((Math.Abs(InvBal) > 0)) {
                                        if ((ClnPrt == 0)) {
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,6,2,6,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                            Ttl[1] = (ClnNum.ToString().Trim() 
                                                        + ("  " 
                                                        + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", ClnNum.ToString(), "recnum")));
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*clnnme", RptLns[1], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "srvinv*clnnme", "", "", false);
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                            ClnPrt = -1;
                                        }
                                        // Same rule as the short report: a location header only
                                        // for location numbers above 0, printed once, with LocTtl
                                        // zeroed at that point.
                                        if ((LocPrt == 0)
                                                    && (LocNum > 0))
                                            {
                                            varSrt = (ZalriRix.StringUtilities.MBString.Str_Pad_Str(LocNum.ToString(), " ", 10)
                                                        + ZalriRix.StringUtilities.MBString.Str_Pad_Str(ClnNum.ToString(), " ", 10));
                                            Ttl[1] = (LocNum.ToString().Trim() 
                                                        + ("  " 
                                                        + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "srvloc", "locnme", varSrt, "locidx")));
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*locnme", RptLns[2], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr3);
                                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "srvloc.recnum", "srvinv*locnme", "", ClnNum.ToString(), false);
                                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttl, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                            LocPrt = -1;
                                            LocTtl = new decimal[11];
                                        }
                                        if (!(Invoice_Aging_Lng_PrtInv(ref temp_Source, Ndt, St, InvBal, LocTtl, ClnTtl, GrdTtl, RptLns, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref mDrillDownController, ref miracleDrillDowns, ref miracleRowCounter, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln))) {
                                            return;
                                        }
                                    }
                                    else {
                                        Invoice_Aging_Lng_Inv_Cln(ref temp_Source, ref Rfi, ref QryFil, ref FilNum, ref LstLc, ref LstCln);
                                    }
                                }
                                if ((LocPrt != 0)) {
                                    // The long location subtotal prints LocTtl[0] to LocTtl[6] and
                                    // then zeroes LocTtl through ref.
                                    Invoice_Aging_Lng_LocTtl(St, ref LocTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt, temp_Source, Ttl);
                                    LocPrt = 0;
                                }
                            }
                            if ((ClnPrt != 0)) {
                                Invoice_Aging_Lng_ClnTtl(St, ref ClnTtl, RptLns, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt, temp_Source, Ttl);
                            }
                        }
                        break;
                }
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                St[1] = "Grand Totals:";
                // Grand totals here cover slot 0, the balance sum, through slot 6, giving eight
                // printed values with the label.
                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[0]);
                St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[1]);
                St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[2]);
                St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[3]);
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[4]);
                St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[5]);
                St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[6]);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlnme,srvinv.invbal,srvinv*curent,srvinv*30dayb,srvinv*60dayb,srvinv*90dayb,srvinv*120day,srvinv*120pls", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Other exceptions are wrapped with the report name.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010326. " + ex.Message));
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010441(string[] RptLns) {
            Rpt11010441(RptLns, null);
        }
        
        /// <summary>
        /// Lists ledger lines on account LgrDed[2] whose transaction source number is 10 or 30, per
        /// subact group. Each line's amount is credit minus debit, with a group total per client
        /// and a grand total. The selection uses the same DataField swap as the other ledger
        /// reports. A client header is printed when the subact changes, and repeated lines of one
        /// transaction show only their description and amount.
        /// </summary>
        public static void Rpt11010441(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string FlsDsc = "";
            int Ret = 0;
            int FldCnt = 0;
            int FilNum = 0;
            int TtlTxt = 0;
            int BegPrd = 0;
            int EndPrd = 0;
            string SavFld11 = "";
            string SavFld21 = "";
            string SavFld12 = "";
            string SavFld22 = "";
            string SavFld13 = "";
            string SavFld23 = "";
            string RepWhr = "";
            string WhrOrp = "";
            decimal ClnNum = 0;
            decimal LstCln = 0;
            decimal ClnTtl = 0;
            string ClnNme = "";
            decimal RecNum = 0;
            decimal NxtRec = 0;
            int RecPrt = 0;
            decimal LinAmt = 0;
            int AnyPrt = 0;
            decimal GrdTtl = 0;
            string[] LinDta = new string[6];
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            mDrillDownController = drillDownController;
            try {
                // A nonzero Rpt_Vfy_Prd result ends the report before the DataField slots are
                // saved or changed.
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(ZalriRix.ReportManager.GlobalValues.RptCk1) != 0)) {
                    return;
                }
                string[] TtlDta = new string[3];
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                int BegYr = 0;
                int EndYr = 0;
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out BegPrd, out BegYr);
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out EndPrd, out EndYr);
                if ((ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)) {
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = "0";
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = "0";
                }
                else {
                    if ((BegPrd == 0)) {
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                    }
                }
                // RptSql is rebuilt from scratch here; the caller's SQL is not kept.
                ZalriRix.ReportManager.GlobalValues.RptSql = ("Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt," 
                            + "lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ");
                SavFld11 = ZalriRix.ReportManager.ReportObjects.DataField1[1];
                SavFld21 = ZalriRix.ReportManager.ReportObjects.DataField2[1];
                SavFld12 = ZalriRix.ReportManager.ReportObjects.DataField1[2];
                SavFld22 = ZalriRix.ReportManager.ReportObjects.DataField2[2];
                SavFld13 = ZalriRix.ReportManager.ReportObjects.DataField1[3];
                SavFld23 = ZalriRix.ReportManager.ReportObjects.DataField2[3];
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = "lgtnln.subact";
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = "lgtnln.subact";
                ZalriRix.ReportManager.ReportObjects.DataField1[2] = "lgrtrn.actprd";
                ZalriRix.ReportManager.ReportObjects.DataField2[2] = "lgrtrn.actprd";
                ZalriRix.ReportManager.ReportObjects.DataField1[3] = "lgrtrn.entdte";
                ZalriRix.ReportManager.ReportObjects.DataField2[3] = "lgrtrn.entdte";
                // Rpt_Whr_Rpt builds the selection over the three swapped fields. A non-empty
                // result is prefixed with " And " so it can follow the fixed tests.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref RepWhr, true);
                if ((RepWhr != "")) {
                    RepWhr = (" And " + RepWhr);
                }
                // Status below 3, account LgrDed[2] and source number 10 or 30 are fixed tests.
                // The ORDER BY on subact, recnum and linnum groups by client and then by
                // transaction.
                WhrOrp = ("Where lgrtrn.status < 3 and lgtnln.lgract = " 
                            + (ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + (" And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30)  " 
                            + (RepWhr + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum"))));
                ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + WhrOrp);
                AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
                AllFld = (AllFld + ",reccln.clnnme");
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = (AllFld 
                            + (qryFld + parmWhr));
                // A screen failure sets the stop flag; no query runs, but the DataField slots are
                // still restored below.
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                }
                else {
                    Ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref FlsDsc);
                    FldCnt = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") + 1);
                    string[] temp_Source = new string[(FldCnt + 1)];
                    if ((Ret == 0)) {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FlsDsc);
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                    TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FlsDsc, out FilNum, temp_Source);
                    bool Stopped = false;
                    while ((TtlTxt != 0)) {
                        System.Windows.Forms.Application.DoEvents();
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                            Stopped = true;
                            break;
                        }
                        // LstCln carries the previous group's client across outer passes. A
                        // header, a cleared client total and a fresh LinDta come only when the
                        // client changes, so later transactions of the same client reuse them.
                        ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                        if ((LstCln != ClnNum)) {
                            ClnTtl = 0;
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                            LinDta = new string[11];
                            ClnNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", temp_Source[1], "recnum");
                            LinDta[1] = ((temp_Source[1].Trim() + " - ") 
                                        + ClnNme);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*clnnme", RptLns[1], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "lgrtrn*clnnme", "", "", false);
                        }
                        // Each outer pass covers one transaction (recnum) of the current client.
                        // The inner loop runs while the row read ahead has the same client and the
                        // same recnum.
                        LstCln = ClnNum;
                        RecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[2]);
                        NxtRec = RecNum;
                        RecPrt = 0;
                        while (((LstCln == ClnNum) 
                                    && (RecNum == NxtRec))) {
                            // The amount is credit (element 8) minus debit (element 7). A debit of
                            // 25 and credit of 100 gives 75.
                            LinAmt = (ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]) 
                                        - ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[7]));
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                            // RecPrt is -1 after the first printed line of a transaction, so later
                            // lines blank the recnum, transaction number and date columns.
                            if ((RecPrt == -1)) {
                                LinDta[1] = "";
                                LinDta[2] = "";
                                LinDta[3] = "";
                            }
                            else {
                                LinDta[1] = temp_Source[2];
                                LinDta[2] = temp_Source[3];
                                LinDta[3] = temp_Source[4];
                            }
                            // The printed description is element 5, the transaction description
                            // from lgrtrn.
                            LinDta[4] = temp_Source[5];
                            LinDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinAmt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*dbtamt", RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                            RecPrt = -1;
                            ClnTtl = (ClnTtl + LinAmt);
                            temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                            TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FlsDsc, FilNum, ref temp_Source);
                            // The next row's client and recnum drive both loops. At end of file
                            // both become -1, so the inner loop ends and the client total below
                            // prints.
                            if ((TtlTxt != 0)) {
                                ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                                NxtRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[2]);
                            }
                            else {
                                ClnNum = -1;
                                NxtRec = -1;
                            }
                        }
                        // The client total prints only once the row read ahead belongs to another
                        // client (or the file has ended). AnyPrt records that at least one total
                        // was printed.
                        if ((LstCln != ClnNum)) {
                            AnyPrt = -1;
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            TtlDta[1] = ClnTtl.ToString("###,###,##0.00");
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt", RptLns[4], TtlDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GroupTotal);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            GrdTtl = (GrdTtl + ClnTtl);
                        }
                    }
                    // The grand total prints only after a full unstopped pass that printed at
                    // least one client total. Rpt_End_Rpt runs on any unstopped pass.
                    if (!Stopped) {
                        if ((AnyPrt == -1)) {
                            TtlDta[1] = GrdTtl.ToString("###,###,##0.00");
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt", RptLns[7], TtlDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
                    }
                }
                // Restores the caller's DataField slots 1 to 3 on the normal path; exceptions pass
                // through the catch blocks below without this step.
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = SavFld11;
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = SavFld21;
                ZalriRix.ReportManager.ReportObjects.DataField1[2] = SavFld12;
                ZalriRix.ReportManager.ReportObjects.DataField2[2] = SavFld22;
                ZalriRix.ReportManager.ReportObjects.DataField1[3] = SavFld13;
                ZalriRix.ReportManager.ReportObjects.DataField2[3] = SavFld23;
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Other exceptions are wrapped with the report name.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010441. " + ex.Message));
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010431(string[] RptLns) {
            Rpt11010431(RptLns, null);
        }
        
        /// <summary>
        /// Lists, per subact group, the ledger lines of transactions with source number 22 that
        /// post to accounts whose acttyp is 11 or 12. The main query only finds transactions
        /// touching ledger account LgrDed[2]. For each new transaction, a second query reads all of
        /// its lgtnln lines, and every qualifying nonzero line (credit minus debit) is printed and
        /// totalled. Client totals print only for clients with at least one printed line, and the
        /// DataField slots 1 to 3 are saved, swapped and restored as in the other ledger reports.
        /// </summary>
        public static void Rpt11010431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            // PartOfs, LinVals and LinWhs serve the per-transaction line query. LinVals has five
            // slots for its four 1-based fields: dscrpt, crdamt, lgract and dbtamt.
            int[] PartOfs = new int[11];
            string[] LinVals = new string[5];
            string[] LinWhs = new string[11];
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string FlsDsc = "";
            int Ret = 0;
            int FldCnt = 0;
            int FilNum = 0;
            int TtlTxt = 0;
            int BegPrd = 0;
            int EndPrd = 0;
            string SavFld11 = "";
            string SavFld21 = "";
            string SavFld12 = "";
            string SavFld22 = "";
            string SavFld13 = "";
            string SavFld23 = "";
            string RepWhr = "";
            string WhrOrp = "";
            string ClnNme = "";
            decimal ClnNum = 0;
            decimal NxtCln = 0;
            int ClnPrt = 0;
            decimal RecNum = 0;
            decimal LstRec = 0;
            string LinFlds = "";
            string LinSql = "";
            int LinQfn = 0;
            int LinFql = 0;
            int LinRfi = 0;
            int LinPrt = 0;
            decimal LinAmt = 0;
            int ActTyp = 0;
            // Set only after the six slots are saved, so the finally block restores them only
            // then.
            bool fldSaved = false;
            decimal ClnTtl = 0;
            int AnyPrt = 0;
            decimal GrdTtl = 0;
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            mDrillDownController = drillDownController;
            try {
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(ZalriRix.ReportManager.GlobalValues.RptCk1) != 0)) {
                    return;
                }
                string[] TtlDta = new string[3];
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                int BegYr = 0;
                int EndYr = 0;
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out BegPrd, out BegYr);
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out EndPrd, out EndYr);
                if ((ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)) {
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = "0";
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = "0";
                }
                else {
                    if ((BegPrd == 0)) {
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                    }
                }
                ZalriRix.ReportManager.GlobalValues.RptSql = ("Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt," 
                            + "lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ");
                SavFld11 = ZalriRix.ReportManager.ReportObjects.DataField1[1];
                SavFld21 = ZalriRix.ReportManager.ReportObjects.DataField2[1];
                SavFld12 = ZalriRix.ReportManager.ReportObjects.DataField1[2];
                SavFld22 = ZalriRix.ReportManager.ReportObjects.DataField2[2];
                SavFld13 = ZalriRix.ReportManager.ReportObjects.DataField1[3];
                SavFld23 = ZalriRix.ReportManager.ReportObjects.DataField2[3];
                fldSaved = true;
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = "lgtnln.subact";
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = "lgtnln.subact";
                ZalriRix.ReportManager.ReportObjects.DataField1[2] = "lgrtrn.actprd";
                ZalriRix.ReportManager.ReportObjects.DataField2[2] = "lgrtrn.actprd";
                ZalriRix.ReportManager.ReportObjects.DataField1[3] = "lgrtrn.entdte";
                ZalriRix.ReportManager.ReportObjects.DataField2[3] = "lgrtrn.entdte";
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref RepWhr, true);
                // The fixed tests are status below 3, account LgrDed[2] and source number 22. Any
                // selection from Rpt_Whr_Rpt is joined with And before the ORDER BY on subact,
                // recnum and linnum.
                if ((RepWhr != "")) {
                    WhrOrp = ("Where lgrtrn.status < 3 and lgtnln.lgract = " 
                                + (ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + (" And lgrtrn.srcnum = 22 And " 
                                + (RepWhr + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum"))));
                }
                else {
                    WhrOrp = ("Where lgrtrn.status < 3 and lgtnln.lgract = " 
                                + (ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + " And lgrtrn.srcnum = 22 Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum"));
                }
                ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql + WhrOrp);
                AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
                // lgtnln.dscrpt is also listed so the screen check covers the field read by the
                // line query.
                AllFld = (AllFld + ",reccln.clnnme,lgtnln.dscrpt");
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = (AllFld 
                            + (qryFld + parmWhr));
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                }
                else {
                    Ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref FlsDsc);
                    FldCnt = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") + 1);
                    string[] temp_Source = new string[(FldCnt + 1)];
                    if ((Ret == 0)) {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FlsDsc);
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                    TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FlsDsc, out FilNum, temp_Source);
                    bool Stopped = false;
                    while ((TtlTxt != 0)) {
                        System.Windows.Forms.Application.DoEvents();
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                            Stopped = true;
                            break;
                        }
                        // The client header is printed at the start of every group, before it is
                        // known whether any line will qualify. The footer and total below still
                        // depend on ClnPrt.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                        string[] LinDta = new string[11];
                        ClnNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", temp_Source[1], "recnum");
                        LinDta[1] = ((temp_Source[1].Trim() + " - ") 
                                    + ClnNme);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*clnnme", RptLns[1], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                        miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "lgrtrn*clnnme", "", "", false);
                        ClnNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                        NxtCln = ClnNum;
                        ClnPrt = 0;
                        // The loop reads rows until the subact changes. Several main rows can
                        // belong to one transaction, and only the first of them opens the line
                        // query.
                        while ((ClnNum == NxtCln)) {
                            RecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[2]);
                            // LstRec holds the last transaction whose lines were read, so repeated
                            // rows of the same transaction are skipped. It is set only when the
                            // line query opens with -1.
                            if ((RecNum != LstRec)) {
                                LinFlds = "lgtnln.dscrpt,lgtnln.crdamt,lgtnln.lgract,lgtnln.dbtamt";
                                LinSql = ("Select " + LinFlds + " from lgtnln Where lgtnln.recnum = " + RecNum.ToString());
                                LinRfi = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), LinSql, LinVals, ref LinFlds, ref LinQfn, ref PartOfs, ref LinWhs, ref LinFql);
                                LinPrt = 0;
                                // Only a return of -1 from Dbs_Opn_Qry is taken as rows found. The
                                // loop then walks every line with Dbs_Nxt_Qry until it returns 0,
                                // and the query is closed inside this branch.
                                if ((LinRfi == -1)) {
                                    LstRec = RecNum;
                                    while ((LinRfi != 0)) {
                                        // Line amount = crdamt (LinVals[2]) minus dbtamt
                                        // (LinVals[4]). A credit of 100 and debit of 0 gives 100.
                                        LinAmt = (ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[2]) 
                                                    - ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[4]));
                                        // The account type is read from the lgract table by the
                                        // line's account number in LinVals[3].
                                        ActTyp = ((int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "lgract", "acttyp", ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[3]).ToString(), "recnum"))));
                                        if ((LinAmt != 0)) {
                                            // Only nonzero lines on accounts of type 11 or 12
                                            // print. ClnPrt becomes -1 so this client's total and
                                            // footer will print.
                                            if (((ActTyp == 11) 
                                                        || (ActTyp == 12))) {
                                                ClnPrt = -1;
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                                // LinPrt blanks the recnum, number and date on later
                                                // printed lines of the same transaction. It resets
                                                // to 0 for each transaction.
                                                if ((LinPrt == -1)) {
                                                    LinDta[1] = "";
                                                    LinDta[2] = "";
                                                    LinDta[3] = "";
                                                }
                                                else {
                                                    LinDta[1] = temp_Source[2];
                                                    LinDta[2] = temp_Source[3];
                                                    LinDta[3] = temp_Source[4];
                                                }
                                                // The description column takes element 5 of the main
                                                // row, the transaction description, not the line's
                                                // own dscrpt in LinVals[1].
                                                LinDta[4] = temp_Source[5];
                                                LinDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinAmt);
                                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*crdamt", RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                                miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                                LinPrt = -1;
                                                ClnTtl = (ClnTtl + LinAmt);
                                            }
                                        }
                                        LinRfi = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(Qfn, LinVals, LinFlds, LinQfn, PartOfs, LinWhs);
                                    }
                                    LinRfi = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref LinQfn, LinWhs);
                                }
                            }
                            // The main cursor moves one row per inner pass, whether or not the row
                            // started a line query. A -1 client at end of file ends the loop.
                            temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                            TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FlsDsc, FilNum, ref temp_Source);
                            if ((TtlTxt != 0)) {
                                NxtCln = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                            }
                            else {
                                NxtCln = -1;
                            }
                        }
                        // The total prints only for clients with at least one qualifying line.
                        // ClnTtl is cleared after every group, printed or not.
                        if ((ClnPrt == -1)) {
                            AnyPrt = -1;
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            TtlDta[1] = ClnTtl.ToString("###,###,##0.00");
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*crdamt", RptLns[4], TtlDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GroupTotal);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            GrdTtl = (GrdTtl + ClnTtl);
                        }
                        ClnTtl = 0;
                    }
                    if (!Stopped) {
                        if ((AnyPrt == -1)) {
                            TtlDta[1] = GrdTtl.ToString("###,###,##0.00");
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("7,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[7], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*crdamt", RptLns[6], TtlDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
                    }
                }
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = SavFld11;
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = SavFld21;
                ZalriRix.ReportManager.ReportObjects.DataField1[2] = SavFld12;
                ZalriRix.ReportManager.ReportObjects.DataField2[2] = SavFld22;
                ZalriRix.ReportManager.ReportObjects.DataField1[3] = SavFld13;
                ZalriRix.ReportManager.ReportObjects.DataField2[3] = SavFld23;
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010431. " + ex.Message));
            }
            finally {
                // Runs on every exit after the slots were saved, including exceptions, and puts
                // the caller's DataField slots 1 to 3 back.
                if (fldSaved) {
                    ZalriRix.ReportManager.ReportObjects.DataField1[1] = SavFld11;
                    ZalriRix.ReportManager.ReportObjects.DataField2[1] = SavFld21;
                    ZalriRix.ReportManager.ReportObjects.DataField1[2] = SavFld12;
                    ZalriRix.ReportManager.ReportObjects.DataField2[2] = SavFld22;
                    ZalriRix.ReportManager.ReportObjects.DataField1[3] = SavFld13;
                    ZalriRix.ReportManager.ReportObjects.DataField2[3] = SavFld23;
                }
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010451(string[] RptLns) {
            Rpt11010451(RptLns, null);
        }
        
        /// <summary>
        /// Prints, for each client selected from reccln, an opening balance at the start of the
        /// chosen period range, every ledger line on account LgrDed[2] inside the range with a
        /// running balance, and debit, credit and closing balance totals. With RptCk1 nonzero, only
        /// clients with activity in the range are printed. Each balance cell carries a formula
        /// chaining the previous balance cell, and the totals carry SUM formulas over the
        /// first-to-last line cells. The grand total formulas add up the client total cells.
        /// </summary>
        public static void Rpt11010451(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            int[] PartOfs = new int[11];
            string[] LinVals = new string[5];
            string[] LinWhs = new string[11];
            // Elements 1 to 3 carry debit, credit and balance for both client and grand totals.
            string[] TtlDta = new string[4];
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string FlsDsc = "";
            int Ret = 0;
            int FldCnt = 0;
            int FilNum = 0;
            int TtlTxt = 0;
            string SavFld11 = "";
            string SavFld21 = "";
            int BegPrd = 0;
            int EndPrd = 0;
            string reportSel = "";
            string ClnWhr = "";
            string LinFlds = "";
            string LinSql = "";
            int LinQfn = 0;
            int LinFql = 0;
            int LinRfi = 0;
            decimal ClnBal = 0;
            int ClnAct = 0;
            int TrnPrd = 0;
            string ClnNme = "";
            decimal DbtTtl = 0;
            decimal CrdTtl = 0;
            decimal GrdDbt = 0;
            decimal GrdCrd = 0;
            decimal GrdBal = 0;
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            string NumFmt = "###,###,##0.00";
            mDrillDownController = drillDownController;
            bool FstLin = false;
            string GrdDbtFrm = "";
            string GrdCrdFrm = "";
            string GrdBalFrm = "";
            try {
                // Rpt_Vfy_Prd is called with 0 here whatever RptCk1 holds; a nonzero result ends
                // the report.
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)) {
                    return;
                }
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                // Only DataField slot 1 is swapped, to reccln.recnum, so Rpt_Whr_Rpt builds a
                // client selection. It is restored on the normal path at the end.
                SavFld11 = ZalriRix.ReportManager.ReportObjects.DataField1[1];
                SavFld21 = ZalriRix.ReportManager.ReportObjects.DataField2[1];
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = "reccln.recnum";
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = "reccln.recnum";
                int BegYr = 0;
                int EndYr = 0;
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out BegPrd, out BegYr);
                ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out EndPrd, out EndYr);
                // With no beginning period, the range defaults to periods 1 to 12 of the current
                // fiscal year. Both the local values used for the balance tests and the shared
                // selections used for the line query are set.
                if ((BegPrd == 0)) {
                    BegPrd = 1;
                    EndPrd = 12;
                    BegYr = ZalriRix.ReportManager.ReportUtilities.GetCurrentFiscalYear();
                    EndYr = BegYr;
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                    ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                }
                // RepSel is saved and restored around Rpt_Whr_Rpt, so that call leaves the shared
                // selection text as it was.
                reportSel = ZalriRix.ReportManager.GlobalValues.RepSel;
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("reccln.recnum", ref ClnWhr);
                ZalriRix.ReportManager.GlobalValues.RepSel = reportSel;
                // The main query returns only client record numbers, in record order, filtered by
                // the client selection when one exists. Every other value is fetched per client.
                if ((ClnWhr == "")) {
                    ZalriRix.ReportManager.GlobalValues.RptSql = "Select reccln.recnum from reccln order by reccln.recnum";
                }
                else {
                    ZalriRix.ReportManager.GlobalValues.RptSql = "Select reccln.recnum from reccln where " + ClnWhr + " order by reccln.recnum";
                }
                AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;
                // The ledger fields read by the per-client queries are added so Rpt_Chk_Scr can
                // screen them.
                AllFld = (AllFld + ",lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,reccln.clnnme");
                AllFld = (AllFld + ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt");
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = (AllFld 
                            + (qryFld + parmWhr));
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                }
                else {
                    Ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref FlsDsc);
                    FldCnt = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") + 1);
                    string[] temp_Source = new string[(FldCnt + 1)];
                    if ((Ret == 0)) {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FlsDsc);
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                    TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FlsDsc, out FilNum, temp_Source);
                    string[] HdrDta = new string[3];
                    string[] LinDta = new string[8];
                    string BalGuid = string.Empty;
                    bool Stopped = false;
                    while ((TtlTxt != 0)) {
                        System.Windows.Forms.Application.DoEvents();
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                            Stopped = true;
                            break;
                        }
                        // The first pass over a client's ledger lines (account LgrDed[2], status
                        // below 3, actprd above 0) works out the opening balance and checks for
                        // activity, printing nothing. LinVals has four 1-based fields: actprd,
                        // dbtamt, crdamt and postyr.
                        LinFlds = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
                        LinSql = "Select " + LinFlds + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]).ToString() + " And lgrtrn.status < 3 And lgrtrn.actprd > 0";
                        LinRfi = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), LinSql, LinVals, ref LinFlds, ref LinQfn, ref PartOfs, ref LinWhs, ref LinFql);
                        // The opening balance starts from reccln.begbal for this client.
                        ClnBal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "begbal", temp_Source[1], "recnum"));
                        ClnAct = 0;
                        while ((LinRfi != 0)) {
                            TrnPrd = ((int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[1])));
                            int TrnYr = ((int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[4])));
                            // Lines before the first selected period and year move the opening
                            // balance by debit minus credit. For example, begbal 500 with an
                            // earlier debit of 200 and credit of 50 opens at 650.
                            if (ZalriRix.ReportManager.ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(TrnPrd, TrnYr, BegPrd, BegYr)) {
                                ClnBal = (ClnBal 
                                            + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[2]) 
                                            - ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[3]));
                            }
                            else {
                                // Any line inside the selected range marks the client as active.
                                // Lines after the range affect nothing.
                                if (ZalriRix.ReportManager.ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(TrnPrd, TrnYr, BegPrd, EndPrd, BegYr, EndYr)) {
                                    ClnAct = -1;
                                }
                            }
                            LinRfi = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(Qfn, LinVals, LinFlds, LinQfn, PartOfs, LinWhs);
                        }
                        LinRfi = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref LinQfn, LinWhs);
                        // A client is printed when it has activity in the range or when RptCk1 is
                        // 0, which prints every selected client.
                        if (((ClnAct == -1) 
                                    || (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0))) {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                            ClnNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", temp_Source[1], "recnum");
                            HdrDta[1] = (temp_Source[1].Trim() + (" - " + ClnNme));
                            // The header shows the client number and name and the opening balance.
                            // Its balnce cell GUID becomes the first BalGuid that line formulas
                            // refer to.
                            HdrDta[2] = ClnBal.ToString(NumFmt);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*clnnme,lgrtrn*balnce", RptLns[1], HdrDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrtrn*balnce", PageObject.eRowType.Hdr2);
                            BalGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            FstLin = true;
                            miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "reccln.recnum", "lgrtrn*clnnme", "", "", true);
                            LinFlds = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
                            // The second query selects the same account and client restricted to
                            // the chosen range, ordered by record and line number. The arrays are
                            // recreated with seven value slots for its six fields.
                            string PrdWhr = ZalriRix.ReportManager.ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2);
                            LinSql = "Select " + LinFlds + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + ZalriRix.ReportManager.GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]).ToString() + " And lgrtrn.status < 3 And " + PrdWhr + " Order By lgtnln.recnum, lgtnln.linnum";
                            LinVals = new string[7];
                            PartOfs = new int[11];
                            LinWhs = new string[11];
                            LinRfi = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), LinSql, LinVals, ref LinFlds, ref LinQfn, ref PartOfs, ref LinWhs, ref LinFql);
                            DbtTtl = 0;
                            CrdTtl = 0;
                            string FstDbtGuid = string.Empty;
                            string LstDbtGuid = string.Empty;
                            string FstCrdGuid = string.Empty;
                            string LstCrdGuid = string.Empty;
                            string BalFrm = string.Empty;
                            while ((LinRfi != 0)) {
                                // The running balance adds debit (LinVals[5]) and subtracts credit
                                // (LinVals[6]) as each line prints: opening 650, a debit of 100
                                // gives 750, then a credit of 30 gives 720.
                                ClnBal = (ClnBal 
                                            + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[5]) 
                                            - ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[6]));
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                LinDta[1] = LinVals[1];
                                LinDta[2] = LinVals[2];
                                LinDta[3] = LinVals[3];
                                LinDta[4] = LinVals[4];
                                LinDta[5] = LinVals[5];
                                LinDta[6] = LinVals[6];
                                LinDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ClnBal);
                                // Each line's balance formula is the previous balance cell
                                // (BalGuid) plus this row's debit less its credit, using
                                // CHR167-wrapped references and CHR164 after the field name.
                                string LinFrm = "lgrtrn*balnce" 
                                            + ZalriRix.ReportManager.GlobalValues.CHR164 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + BalGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                            + "+" 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + "lgrtrn*dbtamt" + ZalriRix.ReportManager.GlobalValues.CHR167 
                                            + "-" 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + "lgrtrn*crdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", LinFrm);
                                // GetLastHorizontalFormula is kept so the last line's balance
                                // formula can be reused for the client's closing balance cell.
                                BalFrm = ZalriRix.ReportManager.ReportUtilities.GetLastHorizontalFormula();
                                string varGUIDs = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                                // GetLastReportGUIDs(3) returns debit, credit and balance GUIDs in
                                // that order. The first line sets both first and last debit and
                                // credit GUIDs; every line moves BalGuid to its own balance cell
                                // so the next line chains from it.
                                if (FstLin) {
                                    FstDbtGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                                    LstDbtGuid = FstDbtGuid;
                                    FstCrdGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                                    LstCrdGuid = FstCrdGuid;
                                    BalGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                                    FstLin = false;
                                }
                                else {
                                    LstDbtGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                                    LstCrdGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                                    BalGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref varGUIDs, ",");
                                }
                                miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                DbtTtl = (DbtTtl 
                                            + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[5]));
                                CrdTtl = (CrdTtl 
                                            + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinVals[6]));
                                LinRfi = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(Qfn, LinVals, LinFlds, LinQfn, PartOfs, LinWhs);
                            }
                            LinRfi = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref LinQfn, LinWhs);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            TtlDta[1] = DbtTtl.ToString(NumFmt);
                            TtlDta[2] = CrdTtl.ToString(NumFmt);
                            TtlDta[3] = ClnBal.ToString(NumFmt);
                            string TtlFrm = string.Empty;
                            // The debit and credit totals become Sum formulas from the first to
                            // the last line cell. With no lines in range, those formulas are left
                            // out and only the literal totals remain.
                            if ((FstDbtGuid.Length > 0)) {
                                TtlFrm = "lgrtrn*dbtamt" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                            + "Sum(" 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + FstDbtGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                            + ".." 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + LstDbtGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                            }
                            if ((FstCrdGuid.Length > 0)) {
                                TtlFrm = TtlFrm + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrtrn*crdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                            + "Sum(" 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + FstCrdGuid + ZalriRix.ReportManager.GlobalValues.CHR167 
                                            + ".." 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + LstCrdGuid + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                            }
                            // The closing balance reuses the last line's balance formula. With no
                            // lines it points at BalGuid, which is then still the header's opening
                            // balance cell.
                            if ((BalFrm.Length > 0)) {
                                TtlFrm = TtlFrm + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrtrn*balnce" + ZalriRix.ReportManager.GlobalValues.CHR164 + BalFrm;
                            }
                            else {
                                TtlFrm = TtlFrm + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgrtrn*balnce" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                            + ZalriRix.ReportManager.GlobalValues.CHR167 + BalGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                            }
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[4], TtlDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", TtlFrm);
                            // The three total cell GUIDs are appended as "+" terms to the grand
                            // debit, credit and balance formulas, so the grand totals add up each
                            // printed client's totals.
                            string TtlGUIDs = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(3);
                            string DbtGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",");
                            string CrdGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",");
                            string TtlBalGuid = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TtlGUIDs, ",");
                            GrdDbtFrm = GrdDbtFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + DbtGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                            GrdCrdFrm = GrdCrdFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + CrdGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                            GrdBalFrm = GrdBalFrm + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + TtlBalGuid + ZalriRix.ReportManager.GlobalValues.CHR167;
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            // Grand literal values add client debit, credit and closing balance.
                            // The grand balance is therefore the sum of the clients' closing
                            // balances.
                            GrdDbt = (GrdDbt + DbtTtl);
                            GrdCrd = (GrdCrd + CrdTtl);
                            GrdBal = (GrdBal + ClnBal);
                        }
                        // The main cursor moves after every client, printed or not. A zero return
                        // from Dbs_Nxt_Fil ends the loop.
                        temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                        TtlTxt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FlsDsc, FilNum, ref temp_Source);
                    }
                    // The grand totals and the report end need a run that was not stopped. Each
                    // formula part is added only if at least one client contributed to it.
                    if (!Stopped) {
                        TtlDta[1] = GrdDbt.ToString(NumFmt);
                        TtlDta[2] = GrdCrd.ToString(NumFmt);
                        TtlDta[3] = GrdBal.ToString(NumFmt);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("7,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[7], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        string GrdFrm = string.Empty;
                        if ((GrdDbtFrm.Length > 0)) {
                            GrdFrm = ("lgrtrn*dbtamt" + (ZalriRix.ReportManager.GlobalValues.CHR164 + GrdDbtFrm));
                        }
                        if ((GrdCrdFrm.Length > 0)) {
                            GrdFrm = (GrdFrm 
                                        + (ZalriRix.ReportManager.GlobalValues.CHR177 
                                        + ("lgrtrn*crdamt" 
                                        + (ZalriRix.ReportManager.GlobalValues.CHR164 + GrdCrdFrm))));
                        }
                        if ((GrdBalFrm.Length > 0)) {
                            GrdFrm = (GrdFrm 
                                        + (ZalriRix.ReportManager.GlobalValues.CHR177 
                                        + ("lgrtrn*balnce" 
                                        + (ZalriRix.ReportManager.GlobalValues.CHR164 + GrdBalFrm))));
                        }
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[6], TtlDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", GrdFrm);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
                    }
                }
                // Restores DataField slot 1 only on the normal path; this method has no finally
                // block.
                ZalriRix.ReportManager.ReportObjects.DataField1[1] = SavFld11;
                ZalriRix.ReportManager.ReportObjects.DataField2[1] = SavFld21;
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Other exceptions are wrapped with the report name.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010451. " + ex.Message));
            }
        }
        
        /// <summary>
        /// Convenience overload with no drill-down controller.
        /// </summary>
        public static void Rpt11010291(string[] RptLns) {
            Rpt11010291(RptLns, null);
        }
        
        /// <summary>
        /// Works out estimated material, labor and other cost, the percentage of the invoice amount
        /// for each, total cost and gross profit for each row. The costs are summed from part cost
        /// times extended quantity on the linked srvlin lines, split by srvlin.csttyp. Results are
        /// grouped by invoice type (RptOpt 1) or salesperson (RptOpt 2), with invoice, group and
        /// grand totals of cost, amount and profit. Each detail row also carries formulas that
        /// recompute the percentages, total cost and profit from its own cells.
        /// </summary>
        public static void Rpt11010291(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) {
            // LinCst[1], LinCst[2] and LinCst[3] hold the cost for csttyp 1, csttyp 2 and every
            // other csttyp for the current row; element 0 is not used.
            decimal[] LinCst = new decimal[4];
            int[] PartOfs = new int[3];
            string[] PrtVals = new string[4];
            string[] PrtWhs = new string[3];
            string DtlTxt = "";
            string HdrTxt = "";
            int TxtHgt = 0;
            string AllFld = "";
            string qryFld = "";
            string parmWhr = "";
            int Qfn = 0;
            string WhrFld = "";
            string QryFlds = "";
            string QryFil = "";
            int Ret = 0;
            int FldCnt = 0;
            int FilNum = 0;
            int Rfi = 0;
            decimal SlsPsn = 0;
            decimal NxtSlsPsn = 0;
            decimal InvTyp = 0;
            decimal NxtInvTyp = 0;
            int GrpPrt = 0;
            decimal InvRec = 0;
            decimal NxtInvRec = 0;
            int InvPrt = 0;
            decimal InvAmt = 0;
            string PrtFlds = "";
            string PrtSql = "";
            int PrtQfn = 0;
            int PrtFql = 0;
            int PrtRfi = 0;
            string[] LinDta = new string[13];
            // In each of these three arrays, slot 1 is total cost, slot 2 invoice amount and slot
            // 3 gross profit. InvTtl is per invoice, GrpTtl per group and GrdTtl for the whole
            // report.
            decimal[] InvTtl = new decimal[4];
            decimal[] GrpTtl = new decimal[4];
            decimal[] GrdTtl = new decimal[4];
            string miracleDrillDowns = "";
            int miracleRowCounter = 0;
            mDrillDownController = drillDownController;
            try {
                DtlTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                HdrTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
                while ((HdrTxt.Length > 0)) {
                    TxtHgt = ((int)(TxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref HdrTxt, "\t"))));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref HdrTxt, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                AllFld = ZalriRix.ReportManager.GlobalValues.AllFld;
                // The caller's AllFld is extended with the part cost and quantity read by the line
                // query, so the screen check covers them.
                AllFld = (AllFld + ",tkfprt.prtcst,srvlin.extqty");
                qryFld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                parmWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = (AllFld
                            + (qryFld + parmWhr));
                if ((ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }
                // Option 1 orders by invoice type and option 2 by salesperson, with job and order
                // numbers after. The loops below treat consecutive rows with the same key as one
                // group.
                switch (ZalriRix.ReportManager.GlobalValues.RptOpt) {
                    case 1:
                        ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql 
                                    + " Order by srvinv.invtyp, srvinv.jobnum, srvinv.ordnum");
                        ZalriRix.ReportManager.GlobalValues.RepSel = (ZalriRix.ReportManager.GlobalValues.RepSel + "By Invoice Type. ");
                        break;
                    case 2:
                        ZalriRix.ReportManager.GlobalValues.RptSql = (ZalriRix.ReportManager.GlobalValues.RptSql 
                                    + " Order by srvinv.slspsn, srvinv.jobnum, srvinv.ordnum");
                        ZalriRix.ReportManager.GlobalValues.RepSel = (ZalriRix.ReportManager.GlobalValues.RepSel + "By Salesperson. ");
                        break;
                }
                // RepSel is appended to, not replaced: first the grouping label, then fixed
                // explanatory text.
                ZalriRix.ReportManager.GlobalValues.RepSel = (ZalriRix.ReportManager.GlobalValues.RepSel + "Estimated amounts are taken from Default Cost on 9-2 Parts.");
                Ret = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", Qfn, ZalriRix.DB.DataFunctions.GetDataPath(), ref WhrFld, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref QryFlds, ref QryFil);
                FldCnt = (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFlds, ",") 
                            + 1);
                string[] temp_Source = new string[(FldCnt + 1)];
                // An empty result sets the stop flag and throws NoRecordsFoundException.
                if ((Ret == 0)) {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                }
                Rfi = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFil, out FilNum, temp_Source);
                while ((Rfi != 0)) {
                    System.Windows.Forms.Application.DoEvents();
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed) {
                        return;
                    }
                    // Element 6 is read as the salesperson and element 4 as the invoice type. Both
                    // are captured at each outer pass, but only the one for the active option ends
                    // its loop.
                    SlsPsn = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[6]);
                    NxtSlsPsn = SlsPsn;
                    InvTyp = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[4]);
                    NxtInvTyp = InvTyp;
                    GrpPrt = 0;
                    // These references name this row's own report fields, wrapped in CHR167, so
                    // the formulas below work on the cells of the row they belong to.
                    string InvTtlRef = (ZalriRix.ReportManager.GlobalValues.CHR167 
                                + ("srvinv*invttl" + ZalriRix.ReportManager.GlobalValues.CHR167));
                    string MatCstRef = (ZalriRix.ReportManager.GlobalValues.CHR167 
                                + ("srvinv*matcst" + ZalriRix.ReportManager.GlobalValues.CHR167));
                    string LabCstRef = (ZalriRix.ReportManager.GlobalValues.CHR167 
                                + ("srvinv*labcst" + ZalriRix.ReportManager.GlobalValues.CHR167));
                    string OthCstRef = (ZalriRix.ReportManager.GlobalValues.CHR167 
                                + ("srvinv*othcst" + ZalriRix.ReportManager.GlobalValues.CHR167));
                    string TtlCstRef = (ZalriRix.ReportManager.GlobalValues.CHR167 
                                + ("srvinv*ttlcst" + ZalriRix.ReportManager.GlobalValues.CHR167));
                    string GrsPrfRef = (ZalriRix.ReportManager.GlobalValues.CHR167 
                                + ("srvinv*grsprf" + ZalriRix.ReportManager.GlobalValues.CHR167));
                    // Each percentage formula returns 0 unless the invoice total is above zero.
                    // Entries are joined with CHR177, and each name is followed by CHR164 and its
                    // expression.
                    string Frm = "srvinv*matpct" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + "IF(" + InvTtlRef + ">0," + MatCstRef + "/" + InvTtlRef + "*100,0)";
                    Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*labpct" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + "IF(" + InvTtlRef + ">0," + LabCstRef + "/" + InvTtlRef + "*100,0)";
                    Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*othpct" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + "IF(" + InvTtlRef + ">0," + OthCstRef + "/" + InvTtlRef + "*100,0)";
                    // Total cost is the sum of the three cost cells, and gross profit is the
                    // invoice total minus total cost.
                    Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*ttlcst" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + MatCstRef + "+" + LabCstRef + "+" + OthCstRef;
                    Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*ttlpct" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + "IF(" + InvTtlRef + ">0," + TtlCstRef + "/" + InvTtlRef + "*100,0)";
                    Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*grsprf" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + InvTtlRef + "-" + TtlCstRef;
                    Frm = Frm + ZalriRix.ReportManager.GlobalValues.CHR177 + "srvinv*pftpct" + ZalriRix.ReportManager.GlobalValues.CHR164 
                                + "IF(" + InvTtlRef + ">0," + GrsPrfRef + "/" + InvTtlRef + "*100,0)";
                    switch (ZalriRix.ReportManager.GlobalValues.RptOpt) {
                        case 1:
                            // By Invoice Type
                            while ((InvTyp == NxtInvTyp)) {
                                if ((GrpPrt == 0)) {
                                    LinDta[1] = (InvTyp.ToString() + ("  " + temp_Source[5]));
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*intpnm", RptLns[1], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    GrpPrt = -1;
                                }
                                InvRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                                NxtInvRec = InvRec;
                                InvPrt = 0;
                                while (((InvRec == NxtInvRec) 
                                            && (InvTyp == NxtInvTyp))) {
                                    if ((InvPrt == 0)) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr3);
                                        miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "", "", "", "", false);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[4], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        InvPrt = -1;
                                    }
                                    // The invoice amount is element 11 when IsCanadaVersion is
                                    // set, and the sum of elements 8 and 9 otherwise.
                                    if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion) {
                                        InvAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[11]);
                                    }
                                    else {
                                        InvAmt = (ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]) 
                                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[9]));
                                    }
                                    // The part query selects srvlin lines for the record number in
                                    // element 10 that have a part number above 0, joined to tkfprt
                                    // for the part cost.
                                    PrtFlds = "tkfprt.prtcst,srvlin.extqty,srvlin.csttyp";
                                    PrtSql = ("Select "
                                                    + (PrtFlds + (" From srvlin,tkfprt,srvlin inner join tkfprt on srvlin.prtnum = tkfprt.recnum where srvlin.recnum = " 
                                                    + (ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[10]).ToString() + " And srvlin.prtnum > 0"))));
                                    PrtRfi = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), PrtSql, PrtVals, ref PrtFlds, ref PrtQfn, ref PartOfs, ref PrtWhs, ref PrtFql);
                                    LinCst = new decimal[4];
                                    while ((PrtRfi != 0)) {
                                        // Each line adds prtcst × extqty into the bucket chosen by
                                        // csttyp. For example, a part costing 12.50 with quantity
                                        // 4 and csttyp 2 adds 50 to LinCst[2].
                                        switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[3])) {
                                            case 1:
                                                LinCst[1] = (LinCst[1] 
                                                            + (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[1]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[2])));
                                                break;
                                            case 2:
                                                LinCst[2] = (LinCst[2] 
                                                            + (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[1]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[2])));
                                                break;
                                            default:
                                                LinCst[3] = (LinCst[3] 
                                                            + (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[1]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[2])));
                                                break;
                                        }
                                        PrtRfi = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, PrtVals, PrtFlds, PrtQfn, PartOfs, PrtWhs);
                                    }
                                    PrtRfi = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref PrtQfn, PrtWhs);
                                    // Element 3 is printed as the order number column.
                                    LinDta[1] = temp_Source[3];
                                    LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinCst[1]);
                                    LinDta[3] = "";
                                    // Each percentage is left blank when the invoice amount is 0,
                                    // so no division by zero occurs. Example: amount 1000 with
                                    // material 300 prints 30.
                                    if ((InvAmt != 0)) {
                                        LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((LinCst[1] / InvAmt) * 100));
                                    }
                                    LinDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinCst[2]);
                                    LinDta[5] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((LinCst[2] / InvAmt) * 100));
                                    }
                                    LinDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinCst[3]);
                                    LinDta[7] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((LinCst[3] / InvAmt) * 100));
                                    }
                                    // Total cost is summed from the formatted cost texts parsed
                                    // back with Str_Num_Val, so it uses the values as printed.
                                    LinDta[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[2]) 
                                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[4]) 
                                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[6])));
                                    // Total cost, invoice amount and gross profit are added at
                                    // invoice, group and grand level in the same pass.
                                    InvTtl[1] = (InvTtl[1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]));
                                    GrpTtl[1] = (GrpTtl[1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]));
                                    GrdTtl[1] = (GrdTtl[1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]));
                                    LinDta[9] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]) / InvAmt) * 100));
                                    }
                                    LinDta[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvAmt);
                                    InvTtl[2] = (InvTtl[2] + InvAmt);
                                    GrpTtl[2] = (GrpTtl[2] + InvAmt);
                                    GrdTtl[2] = (GrdTtl[2] + InvAmt);
                                    // Gross profit = invoice amount − total cost. For amount 1000
                                    // and cost 500 the profit is 500, and the percentage below is
                                    // 50.
                                    LinDta[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((InvAmt - ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8])));
                                    InvTtl[3] = (InvTtl[3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]));
                                    GrpTtl[3] = (GrpTtl[3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]));
                                    GrdTtl[3] = (GrdTtl[3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]));
                                    LinDta[12] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]) / InvAmt) * 100));
                                    }
                                    // The first field list maps LinDta[1] to LinDta[12] by
                                    // position. The second names which fields get cells for the
                                    // formula set Frm.
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv.ordnum,srvinv*matcst,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*invttl,srvinv*grsprf,srvinv*pftpct", RptLns[5], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "srvinv*matcst,srvinv*invttl,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*grsprf,srvinv*pftpct", Frm);
                                    miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[5] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                    // The drill-down targets srvinv.recnum through the invttl
                                    // field, with element 10 passed as an extra key.
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[5], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "srvinv.recnum", "srvinv*invttl", "", "", false, ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[10]).ToString());
                                    temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                                    // After reading ahead, a change of invoice or type prints the
                                    // invoice total and zeroes InvTtl. A change of type also
                                    // prints the group total and zeroes GrpTtl. At end of file
                                    // both next keys become -1, so both totals print.
                                    Rfi = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref temp_Source);
                                    if ((Rfi != 0)) {
                                        NxtInvRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                                        NxtInvTyp = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[4]);
                                    }
                                    else {
                                        NxtInvRec = -1;
                                        NxtInvTyp = -1;
                                    }
                                    if (((NxtInvRec != InvRec) 
                                                || (NxtInvTyp != InvTyp))) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[6], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        LinDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvTtl[1]);
                                        LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvTtl[2]);
                                        LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvTtl[3]);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[7], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Total);
                                        InvTtl = new decimal[4];
                                    }
                                    if ((NxtInvTyp != InvTyp)) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[8], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        LinDta[1] = "Invoice Type Totals:";
                                        LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrpTtl[1]);
                                        LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrpTtl[2]);
                                        LinDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrpTtl[3]);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*grpnme,srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[9], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GroupTotal);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        GrpTtl = new decimal[4];
                                    }
                                }
                            }
                            break;
                        case 2:
                            while ((SlsPsn == NxtSlsPsn)) {
                                if ((GrpPrt == 0)) {
                                    // Salesperson 0 is shown as "0  None"; any other number is
                                    // followed by the fullst field looked up from the employ
                                    // table.
                                    if ((SlsPsn == 0)) {
                                        LinDta[1] = "0  None";
                                    }
                                    else {
                                        LinDta[1] = (SlsPsn.ToString() + ("  " 
                                                    + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "fullst", SlsPsn.ToString(), "recnum")));
                                    }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*intpnm", RptLns[1], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr2);
                                    miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                    // The salesperson header's drill-down targets employ.recnum.
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "employ.recnum", "srvinv*intpnm", "", "", false);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    GrpPrt = -1;
                                }
                                InvRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                                NxtInvRec = InvRec;
                                InvPrt = 0;
                                while (((InvRec == NxtInvRec) 
                                            && (SlsPsn == NxtSlsPsn))) {
                                    if ((InvPrt == 0)) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[3], temp_Source, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Hdr3);
                                        miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "", "", "", "", false);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[4], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        InvPrt = -1;
                                    }
                                    // The salesperson branch computes each row exactly as the
                                    // invoice type branch does; only the group key and labels
                                    // differ.
                                    if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion) {
                                        InvAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[11]);
                                    }
                                    else {
                                        InvAmt = (ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[8]) 
                                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[9]));
                                    }
                                    PrtFlds = "tkfprt.prtcst,srvlin.extqty,srvlin.csttyp";
                                    PrtSql = ("Select "
                                                    + (PrtFlds + (" From srvlin,tkfprt,srvlin inner join tkfprt on srvlin.prtnum = tkfprt.recnum where srvlin.recnum = " 
                                                    + (ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[10]).ToString() + " And srvlin.prtnum > 0"))));
                                    PrtRfi = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), PrtSql, PrtVals, ref PrtFlds, ref PrtQfn, ref PartOfs, ref PrtWhs, ref PrtFql);
                                    LinCst = new decimal[4];
                                    while ((PrtRfi != 0)) {
                                        switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[3])) {
                                            case 1:
                                                LinCst[1] = (LinCst[1] 
                                                            + (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[1]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[2])));
                                                break;
                                            case 2:
                                                LinCst[2] = (LinCst[2] 
                                                            + (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[1]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[2])));
                                                break;
                                            default:
                                                LinCst[3] = (LinCst[3] 
                                                            + (ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[1]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(PrtVals[2])));
                                                break;
                                        }
                                        PrtRfi = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, PrtVals, PrtFlds, PrtQfn, PartOfs, PrtWhs);
                                    }
                                    PrtRfi = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref PrtQfn, PrtWhs);
                                    LinDta[1] = temp_Source[3];
                                    LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinCst[1]);
                                    LinDta[3] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((LinCst[1] / InvAmt) * 100));
                                    }
                                    LinDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinCst[2]);
                                    LinDta[5] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((LinCst[2] / InvAmt) * 100));
                                    }
                                    LinDta[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(LinCst[3]);
                                    LinDta[7] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((LinCst[3] / InvAmt) * 100));
                                    }
                                    LinDta[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[2]) 
                                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[4]) 
                                                    + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[6])));
                                    InvTtl[1] = (InvTtl[1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]));
                                    GrpTtl[1] = (GrpTtl[1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]));
                                    GrdTtl[1] = (GrdTtl[1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]));
                                    LinDta[9] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8]) / InvAmt) * 100));
                                    }
                                    LinDta[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvAmt);
                                    InvTtl[2] = (InvTtl[2] + InvAmt);
                                    GrpTtl[2] = (GrpTtl[2] + InvAmt);
                                    GrdTtl[2] = (GrdTtl[2] + InvAmt);
                                    LinDta[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((InvAmt - ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[8])));
                                    InvTtl[3] = (InvTtl[3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]));
                                    GrpTtl[3] = (GrpTtl[3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]));
                                    GrdTtl[3] = (GrdTtl[3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]));
                                    LinDta[12] = "";
                                    if ((InvAmt != 0)) {
                                        LinDta[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(((ZalriRix.StringUtilities.MBString.Str_Num_Val(LinDta[11]) / InvAmt) * 100));
                                    }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv.ordnum,srvinv*matcst,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*invttl,srvinv*grsprf,srvinv*pftpct", RptLns[5], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "srvinv*matcst,srvinv*invttl,srvinv*matpct,srvinv*labcst,srvinv*labpct,srvinv*othcst,srvinv*othpct,srvinv*ttlcst,srvinv*ttlpct,srvinv*grsprf,srvinv*pftpct", Frm);
                                    miracleDrillDowns = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows((RptLns[5] + ZalriRix.ReportManager.GlobalValues.CrtLnf), DtlTxt, ref miracleRowCounter);
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[5], miracleDrillDowns, mDrillDownController, ref miracleRowCounter, "srvinv.recnum", "srvinv*invttl", "", "", false, ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[10]).ToString());
                                    temp_Source = new string[temp_Source.GetUpperBound(0) + 1];
                                    Rfi = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref temp_Source);
                                    if ((Rfi != 0)) {
                                        NxtInvRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[1]);
                                        NxtSlsPsn = ZalriRix.StringUtilities.MBString.Str_Num_Val(temp_Source[6]);
                                    }
                                    else {
                                        NxtInvRec = -1;
                                        NxtSlsPsn = -1;
                                    }
                                    // The invoice total prints when the invoice or salesperson
                                    // changes, and the salesperson total when the salesperson
                                    // changes, each zeroing its array after printing.
                                    if (((NxtInvRec != InvRec) 
                                                || (NxtSlsPsn != SlsPsn))) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[6], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        LinDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvTtl[1]);
                                        LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvTtl[2]);
                                        LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(InvTtl[3]);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[7], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Total);
                                        InvTtl = new decimal[4];
                                    }
                                    if ((NxtSlsPsn != SlsPsn)) {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[8], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        LinDta[1] = "Salesperson Totals:";
                                        LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrpTtl[1]);
                                        LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrpTtl[2]);
                                        LinDta[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrpTtl[3]);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*grpnme,srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[9], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GroupTotal);
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[2], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                        GrpTtl = new decimal[4];
                                    }
                                }
                            }
                            break;
                    }
                }
                // The grand total block prints only if some grand slot is nonzero, so an all-zero
                // report ends without it.
                if (((GrdTtl[1] != 0) 
                            || ((GrdTtl[2] != 0) || (GrdTtl[3] != 0)))) {
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("10,11", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(QryFlds, RptLns[10], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    LinDta[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[1]);
                    LinDta[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[2]);
                    LinDta[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrdTtl[3]);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("srvinv*ttlcst,srvinv*invttl,srvinv*grsprf", RptLns[11], LinDta, ref DtlTxt, ref TxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                }
                // Rpt_End_Rpt runs whenever the loop finishes without a stop.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            }
                    catch (ZalriRix.ReportManager.CustomErrorException custErr) {
                throw custErr;
            }
                    catch (ZalriRix.ReportManager.NoRecordsFoundException noRecs) {
                throw noRecs;
            }
                    catch (System.Exception ex) {
                // Other exceptions are wrapped with the report name.
                throw new ZalriRix.ReportManager.CustomErrorException(("Error in Rpt11010291. " + ex.Message));
            }
        }
    }
}
