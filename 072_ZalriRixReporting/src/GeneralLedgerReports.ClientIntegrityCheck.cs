/*
 * Cross-checks one client's receivables data across the general ledger lines and transactions
 * (lgtnln, lgrtrn), service invoices (srvinv) and payments (srvpmt), and prints each disagreement
 * as a detail row with drill-down links. Rpt01060023 runs seven query passes in a fixed order.
 * Each pass opens one outer query and, per row or per group, short inner queries on a second
 * handle. All passes share the report text in BalFrm, the line count in StkLin, the Fields array
 * and once-only heading flags. The source 10/30 pass must run before the payment and invoice
 * passes, since it fills AplCrdString and PaymentHistory, which they read.
 */
using System;
using System.Text;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        public static void Rpt01060023(string[] RptLns, Controller drillDownController)
        {
            // CurRecNum and LedPrevRec are the group keys of the third pass (payments by lgrrec)
            // and the seventh pass (invoices by lgrrec). LedPrevRec is the key of the group being
            // read. CurRecNum is the key of the row just fetched, or -1 once the query is used up.
            decimal CurRecNum = 0;
            decimal LedPrevRec = 0;

            // StkLin is a running line count. It is seeded from the header below, then handed by
            // reference to every print call, which updates it as rows are written.
            int StkLin = 0;
            string ALine = string.Empty;
            // BalFrm collects the report text. It starts as the header and grows with each
            // Rpt_Usg_Str call. After Rpt_Wid_Orp, comparing its length with RptHdr's decides
            // whether the heading lines still have to be written out by hand.
            string BalFrm = string.Empty;
            string ExtKey = string.Empty;
            // Slots 1 to 11 carry one detail row's column values for Rpt_Usg_Str. The array is
            // reused from row to row, so every slot a layout prints must be set or cleared before
            // each row, or the previous row's value shows through.
            string[] Fields = new string[12];

            string InvKeys = string.Empty;
            // hQueryKyz is the handle of each pass's outer query and PmtQuery the handle of the
            // inner query opened under it, so two queries can be open at once. Each must be closed
            // with the object array that was passed when it was opened.
            int hQueryKyz = 0;
            int LenKyz = 0;
            int ErrKyz = 0;

            decimal TotInvAmt = 0;
            decimal TotBalAmt = 0;
            decimal TotAmtPad = 0;
            decimal TotCrdAmt = 0;
            decimal AplCrd = 0;
            decimal TotCalBalAmt = 0m;
            // Parsed once from the selection text. It is used as the ledger subaccount
            // (lgtnln.subact), as srvinv.clnnum, and to test which client owns each payment's
            // invoice.
            decimal ClientRecNum = 0;
            string LedKeys = string.Empty;
            string LedBuf = string.Empty;
            string[] PmtBufs = null;
            int[] PmtLens = null;
            string[] PmtObjs = null;
            int PmtQuery = 0;
            int PmtLength = 0;
            int Error = 0;
            decimal totalLedgerDbt = 0;
            string PmtKeyz = string.Empty;
            string PmtBuffer = string.Empty;
            decimal TotPmtAmt = 0;
            decimal LgrPrevRec = 0;
            string PmtChkNum = string.Empty;

            // Set when any invoice check in the first pass fails. It is reset to false for each
            // invoice before the checks run, so one bad invoice does not mark the next.
            bool LedErr = false;
            // Once-only heading flags, one per report section. Each becomes true when its
            // section's heading is printed. Later sections test the earlier flags to decide
            // whether the closing line RptLns[11] must come before their own heading.
            bool PriPrh = false;
            bool SecPrh = false;
            bool ThrPrh = false;

            string PmtLine = string.Empty;
            string Ins = string.Empty;
            string Status = string.Empty;

            decimal LgrRec = 0;
            int InvStatus = 0;

            decimal PmtTotal = 0;
            decimal DiscountsTaken = 0;
            // Holds the ledger transaction record numbers already listed by the source 10/30 pass,
            // each wrapped in commas, so the third pass can skip them.
            StringBuilder AplCrdString = new StringBuilder();
            AplCrdString.Append(String.Empty);

            // Per-invoice payment totals. The source 10/30 pass builds them and the invoice pass
            // searches them. Entries start at index 1, and the array is replaced by a copy one
            // slot longer whenever a new invoice appears.
            PaymentHistoryType[] PaymentHistory = null;
            PaymentHistoryType[] NewHistory;
            decimal PmtSub = 0;
            int PmtIndx = 0;
            int PmtRec;
            int LedCounter = 0;
            // True once any payment of the client has been recorded. It decides whether
            // PaymentHistory exists, and it chooses the branch of the invoice pass that runs for
            // every invoice.
            Boolean PmtFound = false;

            // Keeps the header as it was on entry. Each section heading is built as this text plus
            // its own lines, and the copy is put back into RptHdr at the end.
            string HollaHoll = string.Empty;
            // Lower bound on lgrrec for every later query. It is taken from the first row of a
            // scan ordered by lgrrec.
            decimal FirstLgrRec = 0;
            int SrcNum = 0;
            string InvRefNum = string.Empty;
            decimal InvAplCrd = 0;

            bool FthPrh = false;
            bool FifPrh = false;
            bool SixPrh = false;
            bool SvnPrh = false;
            bool EgtPrh = false;
            bool NinPrh = false;
            bool TenPrh = false;

            string InvBuff = string.Empty;
            decimal InvPrevRec = 0;
            string BottomRow = string.Empty;
            // YVal is passed by reference from GetBottomDetailRows to each
            // CodedReportMiracleWorker call for the same row. Every link on one row is therefore
            // placed from the value set for that row.
            int YVal = 0;

            try
            {
                // A client must be chosen. The stop light is set first so that callers watching it
                // stop too.
                if (ReportObjects.Selection1[1].Length == 0)
                {
                    PrintingStopLight.IsRed = true;
                    // This exception reaches the caller unchanged through the first catch clause,
                    // with the stop light already red.
                    throw new CustomErrorException("Client selection is required for this report.");
                }

                // Stored in the class-level field that every drill-down call below passes on.
                mDrillDownController = drillDownController;

                // ExtKey names the fields this report reads. It is handed by reference to
                // Rpt_Chk_Scr before any query opens.
                ExtKey = "srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status";
                ExtKey = ExtKey + ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";

                // A return of -1 from the screen check ends the report with the stop light set.
                // Nothing is printed and no query is open yet.
                if (StandardReports.Rpt_Chk_Scr(ref ExtKey) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Every later query filters on this record number as the ledger subaccount or the
                // invoice client.
                ClientRecNum = MBString.Str_Num_Val(ReportObjects.Selection1[1]);
                // BalFrm, ALine and HollaHoll each take the header text. ALine is consumed by the
                // loop below, while HollaHoll keeps an untouched copy for building section
                // headings.
                BalFrm = GlobalValues.RptHdr;
                ALine = GlobalValues.RptHdr;
                HollaHoll = GlobalValues.RptHdr;
                // Adds up the third tab-separated field of each header line into StkLin, then
                // drops the rest of that line. This runs until the header text is used up, so an
                // empty header leaves StkLin at 0.
                while (ALine.Length > 0)
                {
                    // The sum is kept in decimal and cast back to int on each step. Example: a
                    // header of two lines whose third fields are 2 and 3 leaves StkLin at 5.
                    StkLin = (int)((decimal)StkLin + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref ALine, Convert.ToString('\t'))));
                    MBString.Str_Nxt_Str(2, ref ALine, Convert.ToString(GlobalValues.CrtLnf));
                }

                LedKeys = "lgrtrn.lgrrec";
                // The smallest positive ledger record number becomes the lower bound for all later
                // queries.
                LedBuf = "Select " + LedKeys + " from lgrtrn Where lgrrec > 0 Order By lgrtrn.lgrrec";
                // Buffer arrays are one longer than the key count because field values are read
                // from index 1. Here there is one key and two slots.
                string[] LedBufs = new string[2];
                string[] LedObjs = new string[2];
                int[] LedLens = new int[2];

                // Only the first row matters, so the query is opened, read once and closed.
                ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    LedBuf, LedBufs, ref LedKeys, ref hQueryKyz,
                                    ref LedLens, ref LedObjs, ref LenKyz);
                if (ErrKyz != 0)
                {
                    // When lgrtrn has no rows, FirstLgrRec stays 0, and every later "lgrrec >= 0"
                    // filter then covers all records.
                    FirstLgrRec = MBString.Str_Num_Val(LedBufs[1]);
                }

                // Closed right after the single read, so the handle is free for the source 22
                // query.
                CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                totalLedgerDbt = 0;
                TotPmtAmt = 0;
                //
                // Compute Total Credits and Debits for this client.
                //
                LedKeys = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status";

                // The first pass covers only source 22 postings on the client's subaccount of the
                // ledger account in LgrDed[2]. Each posting group is then matched to the invoice
                // carrying the same lgrrec.
                LedBuf = "Select " + LedKeys + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " +
                            GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + ClientRecNum.ToString() +
                            " And lgrtrn.srcnum = 22 And lgrtrn.lgrrec >= " + FirstLgrRec.ToString();
                LedBufs = new string[7];
                LedObjs = new string[3];
                LedLens = new int[3];

                // Opens the pass and reads its first row. A zero result means the client has no
                // source 22 postings, and the loop body never runs.
                ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    LedBuf, LedBufs, ref LedKeys, ref hQueryKyz,
                                    ref LedLens, ref LedObjs, ref LenKyz);

                // Rows are grouped by lgrrec. The current row's values are taken first, then the
                // query advances. The group closes when the next row carries a different lgrrec or
                // the query ends. Rows of one ledger record must arrive next to each other, or one
                // record is split into several groups.
                while (ErrKyz != 0)
                {
                    // DoEvents lets the form process a cancel request between rows. The stop light
                    // is tested right after.
                    System.Windows.Forms.Application.DoEvents();

                    // On cancel, the open query is closed and the report header blanked before
                    // returning, so no partial header remains. Every pass repeats this.
                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }

                    // LgrPrevRec takes lgrtrn.lgrrec from slot 3, the grouping key. LgrRec takes
                    // lgrtrn.recnum from slot 4, the value the glrrcd drill link uses.
                    LgrPrevRec = MBString.Str_Num_Val(LedBufs[3]);
                    LgrRec = MBString.Str_Num_Val(LedBufs[4]);
                    // Example: a line with debit 250 adds 250, and a line with credit 250 adds
                    // -250. The lines of one group add up, so debit 100 and credit 350 give -250.
                    totalLedgerDbt += MBString.Str_Num_Val(LedBufs[1]) - MBString.Str_Num_Val(LedBufs[2]);
                    // The source label joins the number and its name, for example "22-" followed
                    // by the srcnme of source record 22.
                    Ins = MBString.Str_Num_Val(LedBufs[5]).ToString() + "-" + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "source", "srcnme",
                                        MBString.Str_Num_Val(LedBufs[5]).ToString(), "recnum");
                    // Status keeps the text GetLedgerStatus returns. The status checks below turn
                    // it back into a number with Str_Num_Val.
                    Status = GetLedgerStatus(LedBufs[6]);
                    // Advancing here leaves LedBufs holding the next row, so the group test
                    // compares the next row's lgrrec with the saved one. Every value of the
                    // current row must be copied out before this call.
                    ErrKyz = CBFunctions.Dbs_Nxt_Qry(0, LedBufs, LedKeys, hQueryKyz, LedLens, LedObjs);

                    // This is the group break. Ins, Status and LgrRec hold the values of the last
                    // row read in the group, while totalLedgerDbt holds the net debit of all its
                    // rows.
                    if (MBString.Str_Num_Val(LedBufs[3]) != LgrPrevRec || ErrKyz == 0)
                    {
                        //
                        // Verification of Balance from Service Invoice
                        //
                        InvKeys = "srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status";
                        // LgrPrevRec is the lgrrec of the group just closed. Invoices are read in
                        // record number order, so the first row compared is the one with the
                        // lowest recnum.
                        InvBuff = "Select " + InvKeys + " from srvinv where srvinv.lgrrec = " +
                                        LgrPrevRec + " Order By srvinv.recnum";
                        // Nine slots for the eight invoice keys: 1 invttl, 2 invbal, 3 amtpad, 4
                        // dsctkn, 5 lgrrec, 6 recnum, 7 invnum, 8 status.
                        PmtBufs = new string[9];
                        PmtObjs = new string[2];
                        PmtLens = new int[2];

                        // Opened on PmtQuery while the source 22 query stays open on hQueryKyz, so
                        // the outer query's position is kept.
                        Error = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                            InvBuff, PmtBufs, ref InvKeys, ref PmtQuery,
                                            ref PmtLens, ref PmtObjs, ref PmtLength);

                        // A nonzero result means an invoice was found for this ledger record. Only
                        // the first invoice row is compared.
                        if (Error != 0)
                        {
                            LedErr = false;
                            TotInvAmt = MBString.Str_Num_Val(PmtBufs[1]);
                            TotBalAmt = MBString.Str_Num_Val(PmtBufs[2]);
                            TotAmtPad = MBString.Str_Num_Val(PmtBufs[3]);
                            TotCrdAmt = MBString.Str_Num_Val(PmtBufs[4]);

                            // dsctkn is read into TotCrdAmt and subtracted. Example: total 100,
                            // paid 60, discount 5 gives an expected balance of 45. A stored
                            // balance that differs by more than 0.004 marks the invoice.
                            TotCalBalAmt = TotInvAmt - TotAmtPad - TotCrdAmt;
                            if (System.Math.Abs(TotBalAmt - TotCalBalAmt) > 0.004m)
                            {
                                LedErr = true;
                            }
                            // Only magnitudes are compared, so an invoice of 250 against a ledger
                            // net of -250 passes. A ledger net of 240 is flagged.
                            if (System.Math.Abs(System.Math.Abs(TotInvAmt) - System.Math.Abs(totalLedgerDbt)) > 0.004m)
                            {
                                LedErr = true;
                            }
                            // Ledger status 1 conflicts with invoice status 5, ledger status 3
                            // requires invoice status 5, and a zero status on either side is
                            // always flagged. Any of these sets LedErr even when the amounts
                            // agree.
                            if ((MBString.Str_Num_Val(Status) == 1) && (MBString.Str_Num_Val(PmtBufs[8]) == 5))
                            {
                                LedErr = true;
                            }
                            if ((MBString.Str_Num_Val(Status) == 3) && (MBString.Str_Num_Val(PmtBufs[8]) != 5))
                            {
                                LedErr = true;
                            }
                            if ((MBString.Str_Num_Val(Status) == 0) || (MBString.Str_Num_Val(PmtBufs[8]) == 0))
                            {
                                LedErr = true;
                            }
                            if (LedErr)
                            {
                                // Each section's heading is printed once, on its first detail
                                // line; PriPrh remembers that this one is out. Rpt_Wid_Orp is
                                // given the heading and detail line numbers together. When BalFrm
                                // and RptHdr differ in length after it, the heading lines are
                                // written out explicitly.
                                if (!PriPrh)
                                {
                                    GlobalValues.RptHdr = HollaHoll + RptLns[8] + GlobalValues.CrtLnf + RptLns[9] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("" + 8 + "," + 9 + "," + 10 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                    if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[8], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[9], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    PriPrh = true;
                                }
                                // Fields is filled from index 1; slot 0 is unused by every layout
                                // here.
                                Fields[1] = PmtBufs[6];
                                // Columns 1 to 6 describe the invoice: recnum, total, amount paid,
                                // dsctkn, stored balance and status text. Columns 7 to 11 describe
                                // the ledger group.
                                Fields[2] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                                Fields[3] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                                Fields[4] = MBString.Str_Fmt_Num((TotCrdAmt), 0);
                                Fields[5] = MBString.Str_Fmt_Num((TotBalAmt), 0);
                                Fields[6] = GetServiceInvoiceStatus(PmtBufs[8]);
                                // Column 7 is lgrtrn.recnum, which the glrrcd link on this row
                                // points at. Column 8 is the group's lgrrec, and column 9 the
                                // magnitude of the net debit, so a net of -250 prints as 250.
                                Fields[7] = Convert.ToString(LgrRec);
                                Fields[8] = Convert.ToString(LgrPrevRec);
                                Fields[9] = MBString.Str_Fmt_Num((decimal)System.Math.Abs(totalLedgerDbt), 0);
                                Fields[10] = Status;
                                Fields[11] = Ins;
                                // The comma list names the column formats in the same order as
                                // Fields[1..11].
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "invamt" + "," + "srvinv" + "*" + "padamt" + "," + "srvinv" + "*" + "crdamt" + "," + "srvinv" + "*" + "balnce" + "," + "srvinv" + "*" + "status" + "," + "srvinv" + "*" + "glrrcd" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv" + "*" + "glramt" + "," + "srvinv" + "*" + "glstat" + "," + "srvinv" + "*" + "source" + "", RptLns[10], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                // GetBottomDetailRows works from the detail layout and the report
                                // text so far, and sets YVal for the link calls that follow on
                                // this row.
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                // Two drill-down links go on the row: the ledger transaction
                                // through the glrrcd column, and the invoice record. A true last
                                // argument appears only where a further link follows on the same
                                // row.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[10], BottomRow, mDrillDownController, ref YVal,
                                                                         "lgrtrn.recnum", "srvinv" + "*" + "glrrcd", "", "", true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[10], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "", "", "", true);
                            }
                            // The invoice query is closed inside this branch, once its first row
                            // has been compared.
                            CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);
                        }
                        else
                        {
                            // No invoice carries this ledger record. The posting is still listed,
                            // with the invoice columns left blank.
                            if (!PriPrh)
                            {
                                // Same once-only heading as in the invoice branch, so a group
                                // without an invoice can open the section too.
                                GlobalValues.RptHdr = HollaHoll + RptLns[8] + GlobalValues.CrtLnf + RptLns[9] + GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("" + 8 + "," + 9 + "," + 10 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[8], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[9], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                PriPrh = true;
                            }
                            // The invoice columns are blanked because Fields still holds the
                            // previous row's invoice values.
                            Fields[1] = "";
                            Fields[2] = "";
                            Fields[3] = "";
                            Fields[4] = "";
                            Fields[5] = "";
                            Fields[6] = "";
                            Fields[7] = Convert.ToString(LgrRec);
                            Fields[8] = Convert.ToString(LgrPrevRec);
                            // The ledger side of the row is filled exactly as when an invoice was
                            // found.
                            Fields[9] = MBString.Str_Fmt_Num((decimal)System.Math.Abs(totalLedgerDbt), 0);
                            Fields[10] = Status;
                            Fields[11] = Ins;
                            ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "invamt" + "," + "srvinv" + "*" + "padamt" + "," + "srvinv" + "*" + "crdamt" + "," + "srvinv" + "*" + "balnce" + "," + "srvinv" + "*" + "status" + "," + "srvinv" + "*" + "glrrcd" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv" + "*" + "glramt" + "," + "srvinv" + "*" + "glstat" + "," + "srvinv" + "*" + "source" + "", RptLns[10], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                            // Only the ledger link is added, since there is no invoice to drill
                            // into.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[10], BottomRow, mDrillDownController, ref YVal,
                                                                     "lgrtrn.recnum", "srvinv" + "*" + "glrrcd", "", "", false);
                        }
                        // The net debit is per ledger record, so it must be cleared before the
                        // next group starts.
                        totalLedgerDbt = 0;
                    }
                }

                // Ends the source 22 pass. The running totals are cleared before the payment pass
                // starts.
                CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                totalLedgerDbt = 0;
                TotPmtAmt = 0;
                // The leading comma lets the later search for ",N," match the first ledger record
                // too. After records 1012 and 1040 are appended, the string is ",1012,1040,". A
                // search for ",1012," then finds it, and a search for ",101," does not.
                AplCrdString = new StringBuilder(",");

                // Slots: 1 dbtamt, 2 crdamt, 3 lgrtrn.lgrrec, 4 lgrtrn.recnum.
                LedKeys = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                // The second pass covers source 10 and 30 postings below status 3, meaning
                // payment-type entries on the client subaccount.
                LedBuf = "Select " + LedKeys + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " +
                            GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + ClientRecNum.ToString() +
                            " And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30)  And lgrtrn.status < 3 And lgrtrn.lgrrec >= " + FirstLgrRec.ToString();
                LedBufs = new string[5];
                LedObjs = new string[3];
                LedLens = new int[3];

                ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    LedBuf, LedBufs, ref LedKeys, ref hQueryKyz,
                                    ref LedLens, ref LedObjs, ref LenKyz);

                while (ErrKyz != 0)
                {
                    System.Windows.Forms.Application.DoEvents();

                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }

                    // Uses the same read-ahead grouping as the source 22 pass. The current row is
                    // copied out, the next row is fetched, and a change of lgrrec in slot 3, or
                    // the end of the query, closes the group.
                    LgrPrevRec = MBString.Str_Num_Val(LedBufs[3]);
                    totalLedgerDbt += MBString.Str_Num_Val(LedBufs[1]) - MBString.Str_Num_Val(LedBufs[2]);
                    LgrRec = MBString.Str_Num_Val(LedBufs[4]);
                    ErrKyz = CBFunctions.Dbs_Nxt_Qry(0, LedBufs, LedKeys, hQueryKyz, LedLens, LedObjs);

                    if (MBString.Str_Num_Val(LedBufs[3]) != LgrPrevRec || ErrKyz == 0)
                    {
                        // Per-group totals are cleared here, while PaymentHistory and PmtFound
                        // deliberately carry over across all groups and passes.
                        TotPmtAmt = 0;
                        PmtTotal = 0;
                        DiscountsTaken = 0;
                        AplCrd = 0;
                        // PmtChkNum collects one text line per matching payment of this group. The
                        // lines are taken off it again when the group is printed.
                        PmtChkNum = "";
                        PmtKeyz = "srvpmt.amount,srvpmt.recnum,srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd";
                        // Selects all payments posted under the group's lgrrec, whichever client
                        // owns them; the owner test in the loop narrows them. Slots: 1 amount, 2
                        // invoice recnum, 3 chknum, 4 chkdte, 5 dsctkn, 6 aplcrd.
                        PmtBuffer = "Select " + PmtKeyz + " From srvpmt Where srvpmt.lgrrec = " + LgrPrevRec.ToString();
                        PmtBufs = new string[7];
                        PmtObjs = new string[2];
                        PmtLens = new int[2];

                        // A zero first result means no payments under this lgrrec. The payment
                        // side then stays 0, and any ledger net larger than 0.004 in magnitude is
                        // printed.
                        Error = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                            PmtBuffer, PmtBufs, ref PmtKeyz, ref PmtQuery,
                                            ref PmtLens, ref PmtObjs, ref PmtLength);

                        while (Error != 0)
                        {
                            // Payments posted under this ledger record count only when their
                            // invoice belongs to the selected client; other clients' payments in
                            // the same posting are ignored.
                            if (ClientRecNum == MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "srvinv", "clnnum", MBString.Str_Num_Val(PmtBufs[2]).ToString(), "recnum")))
                            {
                                // The group totals take the amount, discount and applied credit of
                                // each payment whose invoice belongs to the client.
                                PmtTotal += MBString.Str_Num_Val(PmtBufs[1]);
                                DiscountsTaken += MBString.Str_Num_Val(PmtBufs[5]);
                                AplCrd += MBString.Str_Num_Val(PmtBufs[6]);
                                // PmtSub is the invoice record number that keys PaymentHistory.
                                PmtSub = MBString.Str_Num_Val(PmtBufs[2]);

                                // PaymentHistory is 1-based. On the first payment of the whole
                                // run, it is created with one usable entry at index 1.
                                if (!PmtFound)
                                {
                                    PmtFound = true;

                                    // Length 2 gives an upper bound of 1, so slot 0 stays empty
                                    // and slot 1 takes this payment.
                                    NewHistory = new PaymentHistoryType[2];

                                    // PaymentHistory is still null on the first payment of a run,
                                    // so nothing is copied then.
                                    if (PaymentHistory != null)
                                    {
                                        Array.Copy(PaymentHistory, NewHistory, Math.Min(PaymentHistory.Length, NewHistory.Length));
                                    }

                                    PaymentHistory = NewHistory;

                                    PaymentHistory[1].RecNum = PmtSub;
                                    PaymentHistory[1].TotalPayments = MBString.Str_Num_Val(PmtBufs[1]);
                                    PaymentHistory[1].TotalDiscountsTaken = MBString.Str_Num_Val(PmtBufs[5]);
                                    PaymentHistory[1].TotalCreditsTaken = MBString.Str_Num_Val(PmtBufs[6]);
                                }
                                else
                                {
                                    // This is a linear search for the invoice in the history. A
                                    // found invoice accumulates its totals. An unseen invoice
                                    // grows the array by one slot, and Array.Copy keeps the
                                    // earlier entries.
                                    PmtIndx = PaymentHistory.GetUpperBound(0);
                                    // LedCounter stays 0 while the invoice is not found. 0 can
                                    // mean "not found" because slot 0 never holds an entry.
                                    LedCounter = 0;

                                    for (PmtRec = 1; PmtRec <= PmtIndx; ++PmtRec)
                                    {
                                        if (PmtSub == PaymentHistory[PmtRec].RecNum)
                                        {
                                            LedCounter = PmtRec;
                                            break;
                                        }
                                    }

                                    if (LedCounter > 0)
                                    {
                                        PaymentHistory[LedCounter].TotalPayments += MBString.Str_Num_Val(PmtBufs[1]);
                                        PaymentHistory[LedCounter].TotalDiscountsTaken += MBString.Str_Num_Val(PmtBufs[5]);
                                        PaymentHistory[LedCounter].TotalCreditsTaken += MBString.Str_Num_Val(PmtBufs[6]);
                                    }
                                    else
                                    {
                                        // Example: an upper bound of 3 (entries 1 to 3) gives a
                                        // new array of length 5, and the new invoice goes in slot
                                        // 4.
                                        NewHistory = new PaymentHistoryType[PmtIndx + 1 + 1];

                                        if (PaymentHistory != null)
                                        {
                                            Array.Copy(PaymentHistory, NewHistory, Math.Min(PaymentHistory.Length, NewHistory.Length));
                                        }

                                        PaymentHistory = NewHistory;
                                        PaymentHistory[PmtIndx + 1].RecNum = PmtSub;
                                        PaymentHistory[PmtIndx + 1].TotalPayments = MBString.Str_Num_Val(PmtBufs[1]);
                                        PaymentHistory[PmtIndx + 1].TotalDiscountsTaken = MBString.Str_Num_Val(PmtBufs[5]);
                                        PaymentHistory[PmtIndx + 1].TotalCreditsTaken = MBString.Str_Num_Val(PmtBufs[6]);
                                    }
                                }

                                // Each payment is kept as "chknum TAB chkdte TAB invoice recnum
                                // TAB amount", ending in CR, for printing after the comparison.
                                PmtChkNum = PmtChkNum + PmtBufs[3] + "\t" + PmtBufs[4] + "\t" + MBString.Str_Num_Val(PmtBufs[2]) + "\t" + MBString.Str_Num_Val(PmtBufs[1]) + "\r";
                            }
                            // The query advances for every row, also when the owner test fails, so
                            // other clients' payments are simply passed over.
                            Error = CBFunctions.Dbs_Nxt_Qry(0, PmtBufs, PmtKeyz, PmtQuery, PmtLens, PmtObjs);
                        }

                        CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);
                        // The payment side includes discounts and applied credit. Example: 90
                        // paid, 5 discount and 5 credit make 100, which matches a ledger net of
                        // -100 by magnitude, so nothing is printed.
                        TotPmtAmt = PmtTotal + DiscountsTaken + AplCrd;
                        // Both sides are turned into double and compared by magnitude, and
                        // differences up to 0.004 pass. Example: a ledger net of -100.003 against
                        // a payment side of 100 differs by 0.003 and prints nothing.
                        if (System.Math.Abs(System.Math.Abs((double)totalLedgerDbt) - System.Math.Abs((double)TotPmtAmt)) > 0.004)
                        {
                            // Before the first payment section heading, the closing line
                            // RptLns[11] ends any section printed earlier.
                            if (!ThrPrh)
                            {
                                if (PriPrh || SecPrh)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                GlobalValues.RptHdr = HollaHoll + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("" + 1 + "," + 2 + "," + 3 + "," + 4 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[1], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                ThrPrh = true;
                            }

                            // A fresh array drops values left over from the invoice sections, so
                            // unused columns print empty.
                            Fields = new string[11];

                            // Records this ledger record as reported, so the third pass can skip
                            // it.
                            AplCrdString.Append(Convert.ToString(LgrRec) + ",");
                            // Column 1 is the ledger transaction recnum, which the glrcnm link
                            // uses. Column 2 is the lgrrec and column 3 the signed net debit, so a
                            // credit-heavy group prints negative here.
                            Fields[1] = Convert.ToString(LgrRec);
                            Fields[2] = Convert.ToString(LgrPrevRec);
                            Fields[3] = MBString.Str_Fmt_Num(totalLedgerDbt, 0);
                            // The first payment line goes on the summary row with the ledger
                            // columns. Its four tab fields fill Fields[4..7].
                            PmtLine = MBString.Str_Nxt_Str(1, ref PmtChkNum, "\r");
                            // Each pass of this loop takes four tab fields off PmtLine, so a
                            // well-formed line runs it once. When PmtChkNum was empty, PmtLine is
                            // empty, the loop is skipped, and columns 4 to 7 stay empty from the
                            // fresh array.
                            while (PmtLine.Length > 0)
                            {
                                Fields[4] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[5] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[6] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[7] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                            }
                            // The seven format names match Fields[1..7] in order: ledger recnum,
                            // lgrrec, amount, check number, check date, invoice recnum, payment
                            // amount.
                            ReportUtilities.Rpt_Usg_Str("srvpmt" + "*" + "glrcnm" + "," + "srvpmt" + "*" + "lgrrec" + "," + "srvpmt" + "*" + "glramt" + "," + "srvpmt" + "." + "chknum" + "," + "srvpmt" + "." + "chkdte" + "," + "srvinv" + "." + "recnum" + "," + "srvpmt" + "*" + "pmtamt" + "", RptLns[4], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                            // As in the invoice section, the ledger link comes first and the
                            // invoice link follows on the same row.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRow, mDrillDownController, ref YVal,
                                                                     "lgrtrn.recnum", "srvpmt" + "*" + "glrcnm", "", "", true);

                            // The second link uses the invoice recnum held in column 6 of the same
                            // row.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", true);
                            // The remaining payment lines follow with the ledger columns blank.
                            while (PmtChkNum.Length > 0)
                            {
                                // Takes the next CR-terminated payment line off PmtChkNum. The
                                // loop ends once the collected text is used up.
                                PmtLine = MBString.Str_Nxt_Str(1, ref PmtChkNum, "\r");
                                Fields[1] = "";
                                Fields[2] = "";
                                Fields[3] = "";
                                Fields[4] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[5] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[6] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[7] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                ReportUtilities.Rpt_Usg_Str("srvpmt" + "*" + "glrcnm" + "," + "srvpmt" + "*" + "lgrrec" + "," + "srvpmt" + "*" + "glramt" + "," + "srvpmt" + "." + "chknum" + "," + "srvpmt" + "." + "chkdte" + "," + "srvinv" + "." + "recnum" + "," + "srvpmt" + "*" + "pmtamt" + "", RptLns[4], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                // Continuation rows carry only the invoice link, since their
                                // ledger columns are blank.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRow, mDrillDownController, ref YVal,
                                                                         "srvinv.recnum", "srvinv.recnum", "", "", false);
                            }
                            // A totals line follows only when the payment side is nonzero.
                            if (TotPmtAmt != 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("" + 5 + "," + 6 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                // The printed total is payments plus discounts plus applied
                                // credit, the same figure the comparison used.
                                Fields[1] = MBString.Str_Fmt_Num(TotPmtAmt, 0);
                                ReportUtilities.Rpt_Usg_Str("srvinv" + "*" + "pmtamt" + "", RptLns[6], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                // When the totals print, the closing line follows them and fences
                                // off this ledger record's rows from the next.
                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            }
                        }
                        // Cleared whether or not the group printed, so the next lgrrec starts from
                        // zero.
                        totalLedgerDbt = 0;
                    }
                }

                // Ends the source 10/30 pass. From here on, AplCrdString and PaymentHistory are
                // only read.
                CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                // Slot 7 now carries srvpmt.lgrrec, the grouping key. Slots 1 to 6 keep the
                // meaning they had in the payment query of the second pass.
                PmtKeyz = "srvpmt.amount,srvpmt.recnum,srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd,srvpmt.lgrrec";
                // The third pass lists every payment on the client's invoices, ordered by lgrrec
                // so each ledger record's payments form one group.
                PmtBuffer = "Select " + PmtKeyz + " From srvpmt,srvinv,srvpmt inner join srvinv on srvpmt.recnum = srvinv.recnum" +
                            " Where srvinv.clnnum = " + ClientRecNum.ToString() + " And srvpmt.lgrrec >= " + FirstLgrRec.ToString() + " Order By srvpmt.lgrrec";
                LedBufs = new string[8];
                LedObjs = new string[3];
                LedLens = new int[3];
                // The join keeps only payments whose invoice belongs to the client, so this pass
                // needs no owner lookup per payment.
                ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    PmtBuffer, LedBufs, ref PmtKeyz, ref hQueryKyz,
                                    ref LedLens, ref LedObjs, ref LenKyz);
                while (ErrKyz != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }
                    // Each outer iteration starts a new lgrrec group from the row already in
                    // LedBufs.
                    PmtChkNum = "";
                    PmtTotal = 0;
                    DiscountsTaken = 0;
                    // Payment groups are collected up to the change of lgrrec. -1 is the end
                    // sentinel; it cannot equal a real lgrrec, since all are at least FirstLgrRec,
                    // which is never negative.
                    LedPrevRec = MBString.Str_Num_Val(LedBufs[7]);
                    CurRecNum = LedPrevRec;

                    // Runs at least once, since both keys start equal.
                    while (LedPrevRec == CurRecNum)
                    {
                        PmtChkNum = PmtChkNum + LedBufs[3] + "\t" + LedBufs[4] + "\t" + MBString.Str_Num_Val(LedBufs[2]) + "\t" + MBString.Str_Num_Val(LedBufs[1]) + "\r";
                        PmtTotal += MBString.Str_Num_Val(LedBufs[1]);
                        DiscountsTaken += MBString.Str_Num_Val(LedBufs[5]);
                        // Reading ahead ends the inner loop on the first row of the next group.
                        // That row stays in LedBufs, and the outer loop starts the next group from
                        // it without another read.
                        ErrKyz = CBFunctions.Dbs_Nxt_Qry(0, LedBufs, PmtKeyz, hQueryKyz, LedLens, LedObjs);
                        if (ErrKyz == 0)
                        {
                            CurRecNum = -1;
                        }
                        else
                        {
                            CurRecNum = MBString.Str_Num_Val(LedBufs[7]);
                        }
                    }
                    //
                    // Sum the Journal Entries Amounts for this Payment Record Number
                    //
                    if (PmtTotal != 0 || DiscountsTaken != 0)
                    {
                        // Slots: 1 dbtamt, 2 crdamt, 3 lgrtrn.lgrrec, 4 lgrtrn.recnum.
                        LedKeys = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                        // Takes the net of every client-subaccount line under the group's lgrrec.
                        // Unlike the first two passes, it has no source or status filter.
                        LedBuf = "Select " + LedKeys + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " +
                                    Convert.ToString(LedPrevRec) + " And lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() +
                                    " And lgtnln.subact = " + ClientRecNum.ToString();
                        PmtBufs = new string[5];
                        PmtObjs = new string[3];
                        PmtLens = new int[3];

                        // Opened on PmtQuery while the grouped payment query stays open on
                        // hQueryKyz.
                        Error = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                            LedBuf, PmtBufs, ref LedKeys, ref PmtQuery,
                                            ref PmtLens, ref PmtObjs, ref PmtLength);
                        // LgrRec stays 0 when the client subaccount has no line under this ledger
                        // record. The ledger side then counts as zero.
                        totalLedgerDbt = 0;
                        LgrRec = 0;
                        while (Error != 0)
                        {
                            // With several lines, LgrRec ends up as the recnum of the last one
                            // read.
                            LgrRec = MBString.Str_Num_Val(PmtBufs[4]);
                            totalLedgerDbt += MBString.Str_Num_Val(PmtBufs[1]) - MBString.Str_Num_Val(PmtBufs[2]);
                            Error = CBFunctions.Dbs_Nxt_Qry(0, PmtBufs, LedKeys, PmtQuery, PmtLens, PmtObjs);
                        }
                        CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);
                        //
                        // Test that the Ledger Debits and Ledger Credits tally 
                        //
                        TotPmtAmt = new decimal(0);
                        // Example: payments 80 and discounts 20 give 100. A ledger net of -100
                        // passes, while a net of -90 is listed.
                        TotPmtAmt = PmtTotal + DiscountsTaken;
                        // A ledger record already reported by the source 10/30 pass is listed in
                        // AplCrdString and is skipped here, so the same posting is not printed
                        // twice. Applied credit is not part of TotPmtAmt in this pass; only
                        // payment amounts and discounts are compared with the ledger.
                        if (System.Math.Abs(System.Math.Abs((double)totalLedgerDbt) - System.Math.Abs((double)TotPmtAmt)) > 0.004 &&
                            AplCrdString.ToString().Length > 0 && AplCrdString.ToString().IndexOf("," + LgrRec.ToString() + ",") + 1 == 0)
                        {
                            if (!ThrPrh)
                            {
                                if (PriPrh)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                GlobalValues.RptHdr = HollaHoll + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;
                                // This is the same payment heading as in the source 10/30 pass.
                                // ThrPrh is shared, so whichever pass lists first prints it.
                                ReportUtilities.Rpt_Wid_Orp("" + 1 + "," + 2 + "," + 3 + "," + 4 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[1], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                ThrPrh = true;
                            }
                            Fields = new string[11];

                            // Column 1 is the looked-up ledger recnum, or 0 when no line was
                            // found. Column 2 is the group's lgrrec from the payments.
                            Fields[1] = LgrRec.ToString();
                            Fields[2] = Convert.ToString(LedPrevRec);
                            Fields[3] = MBString.Str_Fmt_Num(totalLedgerDbt, 0);
                            // The four-field split is the same as in the source 10/30 pass.
                            PmtLine = MBString.Str_Nxt_Str(1, ref PmtChkNum, "\r");
                            while (PmtLine.Length > 0)
                            {
                                Fields[4] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[5] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[6] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[7] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                            }
                            ReportUtilities.Rpt_Usg_Str("srvpmt" + "*" + "glrcnm" + "," + "srvpmt" + "*" + "lgrrec" + "," + "srvpmt" + "*" + "glramt" + "," + "srvpmt" + "." + "chknum" + "," +
                                                        "srvpmt" + "." + "chkdte" + "," + "srvinv" + "." + "recnum" + "," + "srvpmt" + "*" + "pmtamt" + "", RptLns[4], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRow, mDrillDownController, ref YVal,
                                                                     "lgrtrn.recnum", "srvpmt" + "*" + "glrcnm", "", "", true);
                            // The second link names no column here, while the source 10/30 pass
                            // points it at srvinv.recnum.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRow, mDrillDownController, ref YVal,
                                                                 "srvinv.recnum", "", "", "", true);
                            while (PmtChkNum.Length > 0)
                            {
                                PmtLine = MBString.Str_Nxt_Str(1, ref PmtChkNum, "\r");
                                Fields[1] = "";
                                Fields[2] = "";
                                Fields[3] = "";
                                Fields[4] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[5] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[6] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                Fields[7] = MBString.Str_Nxt_Str(1, ref PmtLine, "\t");
                                ReportUtilities.Rpt_Usg_Str("srvpmt" + "*" + "glrcnm" + "," + "srvpmt" + "*" + "lgrrec" + "," + "srvpmt" + "*" + "glramt" + "," + "srvpmt" + "." + "chknum" + "," +
                                                            "srvpmt" + "." + "chkdte" + "," + "srvinv" + "." + "recnum" + "," + "srvpmt" + "*" + "pmtamt" + "", RptLns[4], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "", "", "", false);
                            }
                            // The total printed here is payments plus discounts only, matching
                            // this pass's comparison.
                            if (TotPmtAmt != 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp("" + 5 + "," + 6 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                Fields[1] = MBString.Str_Fmt_Num(TotPmtAmt, 0);
                                ReportUtilities.Rpt_Usg_Str("srvinv" + "*" + "pmtamt" + "", RptLns[6], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            }
                        }
                    }
                }

                // Ends the third pass. The invoice query below uses PmtQuery, and hQueryKyz is
                // reused inside it for the applied-credit sum.
                CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                // The fourth pass checks each client invoice against the payment history collected
                // in the second pass.
                InvKeys = "srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.refnum";
                // No ordering is requested, since each invoice is judged on its own. Slots: 1
                // invttl, 2 invbal, 3 amtpad, 4 dsctkn, 5 lgrrec, 6 recnum, 7 invnum, 8 status, 9
                // refnum.
                InvBuff = "Select " + InvKeys + " from srvinv where srvinv.clnnum = " +
                                ClientRecNum.ToString() + " And srvinv.lgrrec >= " + FirstLgrRec.ToString();
                PmtBufs = new string[10];
                PmtObjs = new string[2];
                PmtLens = new int[2];

                // A zero result means the client has no invoices from FirstLgrRec on, and the loop
                // is skipped.
                Error = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    InvBuff, PmtBufs, ref InvKeys, ref PmtQuery,
                                    ref PmtLens, ref PmtObjs, ref PmtLength);
                // The advance sits in the for header, so continue still moves on to the next
                // invoice.
                for (; Error != 0; Error = CBFunctions.Dbs_Nxt_Qry(0, PmtBufs, InvKeys, PmtQuery, PmtLens, PmtObjs))
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }
                    TotInvAmt = MBString.Str_Num_Val(PmtBufs[1]);
                    TotBalAmt = MBString.Str_Num_Val(PmtBufs[2]);
                    TotAmtPad = MBString.Str_Num_Val(PmtBufs[3]);
                    // TotCrdAmt again holds dsctkn, from slot 4.
                    TotCrdAmt = MBString.Str_Num_Val(PmtBufs[4]);
                    // The cast drops any fraction, so the status is compared as a whole number.
                    InvStatus = (int)MBString.Str_Num_Val(PmtBufs[8]);
                    InvRefNum = PmtBufs[9];
                    // Status now holds the invoice status text for printing. It replaces the
                    // ledger status text that the first pass kept in it.
                    Status = GetServiceInvoiceStatus(PmtBufs[8]);
                    // Applied credits recorded on the invoice's own payments are summed. A nonzero
                    // result excuses an invoice from the "paid without payments" listing.
                    InvAplCrd = 0;
                    PmtKeyz = "srvpmt.aplcrd";
                    // Applied credit comes from the invoice's own payments, found by its recnum in
                    // slot 6. Only rows with nonzero aplcrd are read.
                    PmtBuffer = "Select " + PmtKeyz + " From srvpmt Where srvpmt.recnum = " + MBString.Str_Num_Val(PmtBufs[6]) + " And srvpmt.aplcrd <> 0";
                    LedBufs = new string[2];
                    LedObjs = new string[2];
                    LedLens = new int[2];

                    // Opened on hQueryKyz while the invoice query stays open on PmtQuery, and
                    // closed before the next invoice is read.
                    ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                        PmtBuffer, LedBufs, ref PmtKeyz, ref hQueryKyz,
                                        ref LedLens, ref LedObjs, ref LenKyz);
                    while (ErrKyz != 0)
                    {
                        InvAplCrd += MBString.Str_Num_Val(LedBufs[1]);
                        ErrKyz = CBFunctions.Dbs_Nxt_Qry(0, LedBufs, PmtKeyz, hQueryKyz, LedLens, LedObjs);
                    }

                    CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                    // When no payment was matched to the client at all, any invoice showing paid
                    // or credited amounts, or status 4, is listed. Invoices with status 5, a
                    // reference number, or applied credit are excepted. continue skips the
                    // remaining checks for that invoice.
                    if (!PmtFound)
                    {
                        // Example: no payments in the run, amtpad 50, status 2, no refnum and no
                        // applied credit. The invoice is listed under heading 16.
                        if (TotAmtPad != 0 || TotCrdAmt != 0 || InvStatus == 4)
                        {
                            if (InvStatus != 5 && InvRefNum.Length == 0 && InvAplCrd == 0)
                            {
                                if (!FthPrh)
                                {
                                    // The closing line comes first only when the
                                    // invoice-versus-ledger or payment section is already open.
                                    if (PriPrh || ThrPrh)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    GlobalValues.RptHdr = HollaHoll + RptLns[16] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("" + 16 + "," + 17 + "," + 18 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                    if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[16], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[17], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    FthPrh = true;
                                }
                                // The columns are invoice recnum, invnum, status text, total,
                                // amount paid and stored balance.
                                Fields[1] = MBString.Str_Num_Val(PmtBufs[6]).ToString();
                                Fields[2] = PmtBufs[7];
                                Fields[3] = Status;
                                Fields[4] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                                Fields[5] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                                Fields[6] = MBString.Str_Fmt_Num((TotBalAmt), 0);
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[18], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[18], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                                continue;
                            }
                        }
                    }
                    // Reached when no payments exist and the invoice was not listed above, or when
                    // payments exist. Only the second case does anything.
                    if (PmtFound)
                    {
                        // This is the same linear search as in the payment pass, keyed by invoice
                        // recnum.
                        PmtIndx = PaymentHistory.GetUpperBound(0);
                        LedCounter = 0;
                        // PmtSub takes the recnum from slot 6, the same key the history was built
                        // with.
                        PmtSub = MBString.Str_Num_Val(PmtBufs[6]);
                        for (PmtRec = 1; PmtRec <= PmtIndx; ++PmtRec)
                        {
                            if (PmtSub == PaymentHistory[PmtRec].RecNum)
                            {
                                LedCounter = PmtRec;
                                break;
                            }
                        }
                        // Invoices with status 5 take none of the payment checks below.
                        if (InvStatus != 5)
                        {
                            // The invoice has no entry in the history. The same exception rules
                            // apply as when no payments exist at all.
                            if (LedCounter == 0)
                            {
                                // This lists invoices the same way as the no-payments branch,
                                // except that status 5 is already excluded by the enclosing test.
                                if (TotAmtPad != 0 || TotCrdAmt != 0 || InvStatus == 4)
                                {
                                    if (InvRefNum.Length == 0 && InvAplCrd == 0)
                                    {
                                        if (!FthPrh)
                                        {
                                            if (PriPrh || ThrPrh)
                                            {
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                            }
                                            GlobalValues.RptHdr = HollaHoll + RptLns[16] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp("" + 16 + "," + 17 + "," + 18 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                            if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[16], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[17], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                            }
                                            FthPrh = true;
                                        }
                                        Fields[1] = MBString.Str_Num_Val(PmtBufs[6]).ToString();
                                        Fields[2] = PmtBufs[7];
                                        Fields[3] = Status;
                                        Fields[4] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                                        Fields[5] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                                        Fields[6] = MBString.Str_Fmt_Num((TotBalAmt), 0);
                                        ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[18], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[18], BottomRow, mDrillDownController, ref YVal,
                                                                             "srvinv.recnum", "srvinv.recnum", "", "", false);
                                        continue;
                                    }
                                }
                            }
                            // PaymentHistory[0] is never written, because entries are stored from
                            // index 1 upward. When LedCounter is 0, the totals read here are
                            // therefore zero.
                            PmtTotal = PaymentHistory[LedCounter].TotalPayments;
                            // Applied credit from the history is not read here. Only payments and
                            // discounts enter the checks below.
                            DiscountsTaken = PaymentHistory[LedCounter].TotalDiscountsTaken;
                            // Example: amtpad 100 against history payments of 80 differs by 20, so
                            // the invoice is listed.
                            if (System.Math.Abs((double)PmtTotal - (double)TotAmtPad) > 0.004)
                            {
                                if (!FifPrh)
                                {
                                    if (PriPrh || ThrPrh || FthPrh)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    GlobalValues.RptHdr = HollaHoll + RptLns[19] + GlobalValues.CrtLnf + RptLns[20] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("" + 19 + "," + 20 + "," + 21 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                    if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[19], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[20], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    FifPrh = true;
                                }
                                Fields[1] = MBString.Str_Num_Val(PmtBufs[6]).ToString();
                                Fields[2] = PmtBufs[7];
                                Fields[3] = Status;
                                Fields[4] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                                Fields[5] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                                // Column 6 is the history's payment total, printed beside the
                                // invoice's own amtpad for comparison.
                                Fields[6] = MBString.Str_Fmt_Num((PmtTotal), 0);
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvpmt*ttlpad", RptLns[21], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[21] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[21], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                            }
                            // This lists invoices with nonzero payments and amount paid, zero
                            // balance and total equal to payments plus discounts, unless the
                            // status is 4. Example: total 100, payments 95, discounts 5, balance
                            // 0.
                            if (System.Math.Abs((double)PmtTotal) > 0 && System.Math.Abs((double)TotAmtPad) > 0 && TotBalAmt == 0 &&
                                System.Math.Abs((double)TotInvAmt) - System.Math.Abs((double)PmtTotal) - System.Math.Abs((double)DiscountsTaken) == 0 && InvStatus != 4)
                            {
                                if (!SixPrh)
                                {
                                    if (PriPrh || ThrPrh || FthPrh || FifPrh)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    GlobalValues.RptHdr = HollaHoll + RptLns[19] + GlobalValues.CrtLnf + RptLns[20] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("" + 22 + "," + 17 + "," + 18 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                    if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[22], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[17], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    SixPrh = true;
                                }
                                // Same columns and layout 18 as the unpaid-invoice listing.
                                Fields[1] = MBString.Str_Num_Val(PmtBufs[6]).ToString();
                                Fields[2] = PmtBufs[7];
                                Fields[3] = Status;
                                Fields[4] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                                Fields[5] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                                Fields[6] = MBString.Str_Fmt_Num((TotBalAmt), 0);
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[18], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[18], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                            }
                        }
                    }
                }
                // Ends the invoice payment pass, with PmtQuery free for the next one.
                CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);

                // The fifth pass checks that each client invoice's ledger record has a line on the
                // client subaccount.
                InvKeys = "srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.invttl,srvinv.invbal,srvinv.amtpad";
                // Slots: 1 lgrrec, 2 recnum, 3 invnum, 4 status, 5 invttl, 6 invbal, 7 amtpad.
                // This order differs from the fourth pass.
                InvBuff = "Select " + InvKeys + " from srvinv where srvinv.clnnum = " +
                                ClientRecNum.ToString() + " And srvinv.lgrrec >= " + FirstLgrRec.ToString();
                PmtBufs = new string[9];
                PmtObjs = new string[2];
                PmtLens = new int[2];

                // A zero result means the client has no invoices from FirstLgrRec on, and the loop
                // is skipped.
                Error = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    InvBuff, PmtBufs, ref InvKeys, ref PmtQuery, ref PmtLens,
                                    ref PmtObjs, ref PmtLength);

                while (Error != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }
                    TotInvAmt = MBString.Str_Num_Val(PmtBufs[5]);
                    TotBalAmt = MBString.Str_Num_Val(PmtBufs[6]);
                    TotAmtPad = MBString.Str_Num_Val(PmtBufs[7]);
                    InvStatus = (int)MBString.Str_Num_Val(PmtBufs[4]);
                    Status = GetServiceInvoiceStatus(PmtBufs[4]);
                    // LgrPrevRec is the invoice's ledger record, looked up under the client
                    // subaccount below.
                    LgrPrevRec = MBString.Str_Num_Val(PmtBufs[1]);

                    // Slots: 1 lgrrec, 2 lgrtrn.recnum, 3 srcnum, 4 status, 5 dbtamt, 6 crdamt.
                    LedKeys = "lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status,lgtnln.dbtamt,lgtnln.crdamt";
                    LedBuf = "Select " + LedKeys + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " +
                                LgrPrevRec.ToString() + " And lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() +
                                " And lgtnln.subact = " + ClientRecNum.ToString();
                    LedBufs = new string[7];
                    LedObjs = new string[3];
                    LedLens = new int[3];
                    // Opened on hQueryKyz while the invoice query stays open on PmtQuery. Only its
                    // first row is looked at.
                    ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                        LedBuf, LedBufs, ref LedKeys, ref hQueryKyz,
                                        ref LedLens, ref LedObjs, ref LenKyz);
                    // No ledger line exists for the invoice's lgrrec on this subaccount, so the
                    // invoice is listed with its ledger record number.
                    if (ErrKyz == 0)
                    {
                        if (!SvnPrh)
                        {
                            // The closing line comes first when any earlier section other than
                            // FifPrh's has printed.
                            if (PriPrh || ThrPrh || FthPrh || SixPrh || EgtPrh)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            }
                            GlobalValues.RptHdr = HollaHoll + RptLns[23] + GlobalValues.CrtLnf + RptLns[31] + GlobalValues.CrtLnf;
                            ReportUtilities.Rpt_Wid_Orp("" + 23 + "," + 31 + "," + 32 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                            if (BalFrm.Length != GlobalValues.RptHdr.Length)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[23], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[31], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            }
                            SvnPrh = true;
                        }
                        // The columns are invoice recnum, lgrrec, invnum, status text, total,
                        // amount paid and balance.
                        Fields[1] = MBString.Str_Num_Val(PmtBufs[2]).ToString();
                        Fields[2] = LgrPrevRec.ToString();
                        Fields[3] = PmtBufs[3];
                        Fields[4] = Status;
                        Fields[5] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                        Fields[6] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                        Fields[7] = MBString.Str_Fmt_Num((TotBalAmt), 0);
                        ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv.invnum" + "," +
                                                    "srvinv" + "*" + "status" + "," + "srvinv" + "*" + "invttl" + "," + "srvinv.amtpad" + "," + "srvinv.invbal" + "", RptLns[32], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                        BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[32] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[32], BottomRow, mDrillDownController, ref YVal,
                                                                 "srvinv.recnum", "srvinv.recnum", "", "", false);
                    }
                    else
                    {
                        // A linked ledger line whose source is not 22 is listed with its ledger
                        // record, status and source label. Only the first line's source is tested.
                        SrcNum = (int)MBString.Str_Num_Val(LedBufs[3]);
                        if (SrcNum != 22)
                        {
                            if (!EgtPrh)
                            {
                                if (PriPrh || ThrPrh || FthPrh || SixPrh || SvnPrh)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                GlobalValues.RptHdr = HollaHoll + RptLns[24] + GlobalValues.CrtLnf + RptLns[25] + GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("" + 24 + "," + 25 + "," + 26 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[24], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[25], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                }
                                EgtPrh = true;
                            }
                            Fields[1] = MBString.Str_Num_Val(PmtBufs[2]).ToString();
                            Fields[2] = PmtBufs[3];
                            Fields[3] = Status;
                            Fields[4] = MBString.Str_Fmt_Num((TotInvAmt), 0);
                            Fields[5] = MBString.Str_Fmt_Num((TotAmtPad), 0);
                            // Column 6 is the ledger transaction recnum, which the glrrcd link
                            // uses. Column 7 is the invoice's lgrrec.
                            Fields[6] = LedBufs[2];
                            Fields[7] = MBString.Str_Num_Val(PmtBufs[1]).ToString();
                            // Column 8 takes the ledger status text from slot 4. Column 9 joins
                            // the source number with its srcnme, as in the first pass.
                            Fields[8] = GetLedgerStatus(LedBufs[4]);
                            Fields[9] = MBString.Str_Num_Val(LedBufs[3]).ToString() + "-" + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "source", "srcnme",
                                        MBString.Str_Num_Val(LedBufs[3]).ToString(), "recnum");
                            ReportUtilities.Rpt_Usg_Str("srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl," +
                                                        "srvinv.amtpad,srvinv*glrrcd,srvinv*lgrrec,srvinv*glstat,srvinv*source", RptLns[26], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                            BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[26] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                            // The row gets both the ledger link and the invoice link, as in the
                            // first section.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[26], BottomRow, mDrillDownController, ref YVal,
                                                                   "lgrtrn.recnum", "srvinv" + "*" + "glrrcd", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[26], BottomRow, mDrillDownController, ref YVal,
                                                                 "srvinv.recnum", "srvinv.recnum", "", "", true);
                        }
                        CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                    }
                    // The invoice query advances last, after this invoice's ledger lookup is
                    // finished.
                    Error = CBFunctions.Dbs_Nxt_Qry(0, PmtBufs, InvKeys, PmtQuery, PmtLens, PmtObjs);
                }
                CBFunctions.Dbs_Cls_Qry(ref PmtQuery, PmtObjs);

                // The sixth pass, ordered by invoice record number, lists both rows whenever two
                // consecutive rows carry the same recnum.
                InvKeys = "srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.lgrrec";
                // Ordering by recnum makes equal record numbers adjacent, which the pairwise check
                // below relies on. Slots: 1 recnum, 2 invnum, 3 status, 4 lgrrec.
                InvBuff = "Select " + InvKeys + " from srvinv where srvinv.clnnum = " +
                                ClientRecNum.ToString() + " And srvinv.lgrrec >= " + FirstLgrRec.ToString() + " Order By srvinv.recnum";
                LedBufs = new string[5];
                LedObjs = new string[2];
                LedLens = new int[2];

                // A zero result means no invoices, and the pass prints nothing.
                ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    InvBuff, LedBufs, ref InvKeys, ref hQueryKyz,
                                    ref LedLens, ref LedObjs, ref LenKyz);
                while (ErrKyz != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }
                    // Same read-ahead grouping as the third pass, keyed here on the invoice
                    // recnum.
                    InvPrevRec = MBString.Str_Num_Val(LedBufs[1]);
                    CurRecNum = InvPrevRec;

                    // Fields holds the previous row when the next one is read. On a match it is
                    // printed first, then the new row is printed.
                    while (InvPrevRec == CurRecNum)
                    {
                        // Column 2 is lgrrec and column 3 invnum, matching the order of the format
                        // list.
                        Fields[1] = MBString.Str_Num_Val(LedBufs[1]).ToString();
                        Fields[2] = MBString.Str_Num_Val(LedBufs[4]).ToString();
                        Fields[3] = LedBufs[2];
                        Fields[4] = GetServiceInvoiceStatus(LedBufs[3]);
                        ErrKyz = CBFunctions.Dbs_Nxt_Qry(0, LedBufs, InvKeys, hQueryKyz, LedLens, LedObjs);
                        if (ErrKyz == 0)
                        {
                            // -1 stops the inner loop once the query is used up, and the outer
                            // loop then ends because ErrKyz is 0.
                            CurRecNum = -1;
                        }
                        else
                        {
                            // Example: two rows with recnum 77 make this true. The first 77 still
                            // sits in Fields and is printed, then the second is loaded and
                            // printed.
                            if (MBString.Str_Num_Val(LedBufs[1]) == CurRecNum)
                            {
                                if (!NinPrh)
                                {
                                    // The closing line comes first when any earlier section, apart
                                    // from FifPrh's, has printed.
                                    if (PriPrh || ThrPrh || FthPrh || SixPrh || SvnPrh || EgtPrh)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    GlobalValues.RptHdr = HollaHoll + RptLns[27] + GlobalValues.CrtLnf + RptLns[28] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("" + 27 + "," + 28 + "," + 29 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                    if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[27], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[28], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    NinPrh = true;
                                }
                                // Prints the earlier row, still held in Fields.
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv.invnum" + "," + "srvinv" + "*" + "status" + "", RptLns[29], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                                // Loads the row just read, so it prints right after its twin.
                                Fields[1] = MBString.Str_Num_Val(LedBufs[1]).ToString();
                                Fields[2] = MBString.Str_Num_Val(LedBufs[4]).ToString();
                                Fields[3] = LedBufs[2];
                                Fields[4] = GetServiceInvoiceStatus(LedBufs[3]);
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv.invnum" + "," + "srvinv" + "*" + "status" + "", RptLns[29], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                            }
                            else
                            {
                                // A different recnum ends the inner loop. The outer loop then
                                // starts a new group from this row, which is already in LedBufs.
                                CurRecNum = MBString.Str_Num_Val(LedBufs[1]);
                            }
                        }
                    }
                }

                // Ends the sixth pass. The seventh reuses the same handle and buffer sizes.
                CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                // The seventh pass orders by lgrrec and lists consecutive invoices sharing one
                // ledger record. It uses heading 30 with the same column and detail lines as the
                // sixth pass.
                InvKeys = "srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.lgrrec";
                // Same keys as the sixth pass. Only the ordering changes, so equal lgrrec values
                // are adjacent.
                InvBuff = "Select " + InvKeys + " from srvinv where srvinv.clnnum= " +
                                ClientRecNum.ToString() + " And srvinv.lgrrec >= " + FirstLgrRec.ToString() + " Order By srvinv.lgrrec";
                LedBufs = new string[5];
                LedObjs = new string[2];
                LedLens = new int[2];
                ErrKyz = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
                                    InvBuff, LedBufs, ref InvKeys, ref hQueryKyz,
                                    ref LedLens, ref LedObjs, ref LenKyz);
                while (ErrKyz != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                        GlobalValues.RptHdr = "";
                        return;
                    }
                    // The group key is the lgrrec in slot 4.
                    LedPrevRec = MBString.Str_Num_Val(LedBufs[4]);
                    CurRecNum = LedPrevRec;

                    while (LedPrevRec == CurRecNum)
                    {
                        Fields[1] = MBString.Str_Num_Val(LedBufs[1]).ToString();
                        Fields[2] = MBString.Str_Num_Val(LedBufs[4]).ToString();
                        Fields[3] = LedBufs[2];
                        Fields[4] = GetServiceInvoiceStatus(LedBufs[3]);
                        ErrKyz = CBFunctions.Dbs_Nxt_Qry(0, LedBufs, InvKeys, hQueryKyz, LedLens, LedObjs);
                        if (ErrKyz == 0)
                        {
                            CurRecNum = -1;
                        }
                        else
                        {
                            // Example: two invoices in a row with lgrrec 5120 are both listed
                            // under heading 30.
                            if (MBString.Str_Num_Val(LedBufs[4]) == CurRecNum)
                            {
                                if (!TenPrh)
                                {
                                    // Every earlier section flag except FifPrh is tested before
                                    // the closing line.
                                    if (PriPrh || ThrPrh || FthPrh || SixPrh || SvnPrh || EgtPrh || NinPrh)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    GlobalValues.RptHdr = HollaHoll + RptLns[30] + GlobalValues.CrtLnf + RptLns[28] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("" + 30 + "," + 28 + "," + 29 + "", RptLns, GlobalValues.RptHdr, ref BalFrm, ref StkLin);
                                    if (BalFrm.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[30], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[28], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                    }
                                    TenPrh = true;
                                }
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv.invnum" + "," + "srvinv" + "*" + "status" + "", RptLns[29], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                                Fields[1] = MBString.Str_Num_Val(LedBufs[1]).ToString();
                                Fields[2] = MBString.Str_Num_Val(LedBufs[4]).ToString();
                                Fields[3] = LedBufs[2];
                                Fields[4] = GetServiceInvoiceStatus(LedBufs[3]);
                                ReportUtilities.Rpt_Usg_Str("srvinv.recnum" + "," + "srvinv" + "*" + "lgrrec" + "," + "srvinv.invnum" + "," + "srvinv" + "*" + "status" + "", RptLns[29], Fields, ref BalFrm, ref StkLin, ref GlobalValues.RptHdr);
                                BottomRow = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, BalFrm, ref YVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRow, mDrillDownController, ref YVal,
                                                                     "srvinv.recnum", "srvinv.recnum", "", "", false);
                            }
                            else
                            {
                                // A new lgrrec ends the inner loop, and the outer loop regroups
                                // from this row.
                                CurRecNum = MBString.Str_Num_Val(LedBufs[4]);
                            }
                        }
                    }
                }

                // Closes the last query before the report output is finished.
                CBFunctions.Dbs_Cls_Qry(ref hQueryKyz, LedObjs);
                // Closes the report output once all sections are done.
                ReportUtilities.Rpt_End_Rpt(ref BalFrm);

                // The sections overwrote RptHdr with their own headings, so the original header is
                // put back.
                GlobalValues.RptHdr = HollaHoll;
            }

            catch (CustomErrorException ex) { throw ex; }
            catch (NoRecordsFoundException ex) { throw ex; }
            catch (Exception ex) { throw new CustomErrorException("Error in Rpt01060023. " + ex.Message); }
        }
    }
}
