/*
 * Reconciles one supplier's payables ledger postings with its invoice and payment records, and
 * writes each discrepancy into the report buffer RecNam, section by section. It first finds the
 * lowest positive ledger record number to use as a lower bound. It then runs a fixed chain of
 * queries, each opened with Dbs_Opn_Qry, walked with Dbs_Nxt_Qry and closed with Dbs_Cls_Qry
 * before the next one starts. State carries between passes: the ledger payment pass fills PmtHst
 * and checkedRecNum, and the grouped-payment and invoice passes read them, so the passes must keep
 * this order. One flag per section controls its single heading, and the shared stop light can end
 * any loop early.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        /// <summary>
        /// Builds the supplier reconciliation report in up to eight sections, all written into the
        /// shared report buffer. The sections are ledger invoice entries against invoices, ledger
        /// payment entries against payments, payment groups against the ledger, invoices without
        /// payments, payment totals against invoices, discount-only settlements, invoices without a
        /// matching ledger entry or with the wrong source, and duplicate record or ledger numbers.
        /// RptLns is read from index 1 to 32; its slots are column and heading templates, not data.
        /// Each section prints its heading only once, when its first row is found, and closes the
        /// section before it with RptLns[11].
        /// </summary>
        public static void Rpt01060021(System.String[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Rpt01060021 Ledger/AP Reconciliation
            //
            int LptLen = 0, RecVal = 0, j;
            // Two query handle pairs let a second query run inside the loop of another without
            // closing it. In the first three passes the hst pair drives the outer loop and the apr
            // pair does the inner lookups. In the invoice comparison pass the roles swap: aprqid
            // holds the invoice cursor and hstqid runs the applied-credit query inside it.
            int hstqid = 0, hstajt = 0, hstRet = 0;
            int aprqid = 0, aprajt = 0, RetVal = 0;
            // PmtIdx and VoidIdx hold a 1-based slot in PmtHst or VoidHst, with 0 meaning the
            // invoice has no entry. HalNum holds the upper bound of whichever array is being
            // searched. InvSts and Source are integer codes read from the current row.
            int InvSts = 0, Source = 0, PmtIdx = 0, VoidIdx = 0, HalNum = 0;
            System.String HdrStr = "", RecNam = "", AprTag = "", fameH = "", FilInf = "";
            System.String APStr = "", AprPth = "", PmtStr = "", PmtPth = "", primary = "", src = "";
            // PmtFlt is a text buffer of payment lines for one ledger record, and PmtLin is the
            // line being split. SrcTxt is the number-and-name source text. statNut holds a ledger
            // status in the first pass and an invoice status in the later invoice passes.
            System.String PmtFlt = "", PmtLin = "", SrcTxt = "", statNut = "", InvRef = "";
            // Column values for Rpt_Usg_Str are placed from slot 1 upward. The first section fills
            // slots 1 to 11, so the array starts at length 12. The payment sections replace it
            // with an 11-slot array, and every later section fills at most nine slots, so the
            // shorter array is enough for them.
            System.String[] UsedStr = new System.String[12];
            // Field, record and where arrays for the database calls. Each field array is sized one
            // more than its field list because results start at index 1. The record arrays are
            // sized 3 for the two-table joins and 2 for single-table queries throughout.
            System.String[] AprFldAry = null, AprRecAry = null, LgrFldAry = null, LgrRecAry = null;
            int[] AprRecNum = null, LgrRecNum = null;
            // StrLgrRec is the lower bound applied to every main query. LgrRec is the ledger
            // record number of the rows being grouped. recbwd is the ledger transaction's record
            // number, saved before the cursor moves on.
            decimal vndnum = 0.0M, StrLgrRec = 0.0M, LgrRec = 0.0M, recbwd = 0.0M;
            // Amounts read for each invoice. CalBal is the balance the invoice should have from
            // its total, paid amount and discount, and AplCrd is the sum of credits applied to it.
            decimal InvTtl = 0.0M, InvBal = 0.0M, InvPad = 0.0M, InvDsc = 0.0M, CalBal = 0.0M, AplCrd = 0.0M;
            // LgrlBal sums debit minus credit over one ledger record. LdgPmtDwDsct is payments
            // plus discounts, for comparison with it. PmtRecNum is the invoice record number that
            // a payment row points to.
            decimal LgrlBal = 0.0M, LdgPmtDwDsct = 0.0M, PmtAmt = 0.0M, DscAmt = 0.0M, PmtRecNum = 0.0M;
            // Current and next values for the three loops that group adjacent rows by invoice
            // record number, ledger record number, or payment ledger record. A next value of -1
            // marks the end of the data and ends the group.
            decimal CurRec, NxtRec, CurLgr, NxtLgr, CurPmtLgr, NxtPmtLgr;
            // PmtHst gathers per-invoice payment totals during the ledger payment pass, and the
            // invoice pass reads them. VoidHst holds the same kind of totals for voided payments.
            // NewHst is the scratch array used when PmtHst grows.
            PaymentHistoryType[] PmtHst = null, VoidHst = null, NewHst;
            bool ChgFnd, VoidFnd, PmtHstFnd = false, InvDifFnd = false;
            // One flag per report section, each set when that section prints its heading. Later
            // sections test the earlier flags to decide whether to write the RptLns[11] separator
            // before their own heading.
            bool Val01Fnd = false, FndRedFis = false, NoPmtFnd = false, PmtDifFnd = false, DscDifFnd = false;
            bool NoLgrFnd = false, FndWitTrl = false, DupRecFnd = false, noLdgRecFnd = false;
            // Starts empty. It is replaced with a comma-led builder just before the payment pass,
            // which is the first code to write or read it.
            System.Text.StringBuilder checkedRecNum = new System.Text.StringBuilder();
            checkedRecNum.Append("");
            try
            {
                // The report covers exactly one supplier, so running it without a selection stops
                // the print and raises an error.
                if (ReportObjects.Selection1[1].Length == 0)
                {
                    // The stop light is set before throwing, and the CustomErrorException catch at
                    // the end rethrows this exception as it is instead of wrapping it.
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Vendor selection is required for this report.");
                }
                // Stores the controller in the class-wide field that every drill-down call in this
                // method reads. It is set only after the selection check passes.
                mDrillDownController = drillDownController;

                // Get Reports tag file
                AprTag = "acpinv.invttl,acpinv.invbal,acpinv.amtpad,acpinv.dsctkn,acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status";
                // The tag list names the invoice and ledger fields the report reads, and
                // Rpt_Chk_Scr receives it by reference.
                AprTag = AprTag + ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                // -1 from the tag check stops printing and returns without raising an error.
                if (StandardReports.Rpt_Chk_Scr(ref AprTag) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Extract vendor number of report selection
                vndnum = MBString.Str_Num_Val(ReportObjects.Selection1[1]);
                // Three copies of the report heading. RecNam is passed by reference to every print
                // call and holds the growing report body. HdrStr is consumed by the width loop
                // below. fameH stays unchanged as the base of each section heading and of the
                // restore at the end.
                RecNam = ReportManager.GlobalValues.RptHdr;
                HdrStr = ReportManager.GlobalValues.RptHdr;
                fameH = ReportManager.GlobalValues.RptHdr;

                // Get total positions
                while (HdrStr.Length > 0)
                {
                    // Adds up the third TAB field of each heading line to get the total width. For
                    // example, heading lines with 40 and 25 in that field give LptLen 65. The rest
                    // of each line, up to CrtLnf, is discarded.
                    LptLen = (int)(LptLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrStr, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrStr, ReportManager.GlobalValues.CrtLnf);
                }

                // Get the first ledger record
                primary = "lgrtrn.lgrrec";
                // Finds the lowest positive ledger record number. Every later query starts from it
                // with lgrrec >= StrLgrRec. If nothing is found it stays 0, and the bound then
                // includes lgrrec 0.
                src = "Select " + primary + " from lgrtrn Where lgrrec > 0 Order By lgrtrn.lgrrec";
                LgrFldAry = new System.String[2];
                LgrRecAry = new System.String[2];
                LgrRecNum = new int[2];
                // The loops in this method treat a nonzero return as a row loaded into the field
                // array from index 1. Only the first row is used here, and because the query is
                // ordered by lgrrec it holds the lowest number.
                hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), src, LgrFldAry, ref primary, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                if (hstRet != 0)
                {
                    StrLgrRec = MBString.Str_Num_Val(LgrFldAry[1]);
                }
                // The query is closed whether or not a row came back, so hstqid is free for the
                // next query.
                DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);

                LgrlBal = 0.0M;
                LdgPmtDwDsct = 0.0M;

                // Ledger invoice entries compared with their invoices
                primary = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status";
                // Selects lines on the payables ledger account (LgrDed[6]) whose sub-account is
                // this supplier, from invoice sources 11 to 13 and from source 26 entries that
                // carry a supplier.
                src = "Select " + primary + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ReportManager.GlobalValues.LgrDed[6] + " And lgtnln.subact = " + vndnum + " And (lgrtrn.srcnum = 11 Or lgrtrn.srcnum = 12 Or lgrtrn.srcnum = 13 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) And lgrtrn.lgrrec >= " + StrLgrRec;
                // Seven slots hold six fields: 1 debit, 2 credit, 3 lgrrec, 4 recnum, 5 srcnum and
                // 6 status.
                LgrFldAry = new System.String[7];
                LgrRecAry = new System.String[3];
                LgrRecNum = new int[3];
                hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), src, LgrFldAry, ref primary, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                while (hstRet != 0)
                {
                    // Lets the interface handle a cancel while the report runs. On cancel, the
                    // open query is closed and the heading is cleared before returning. Every loop
                    // below does the same.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    // Both numbers are saved from the current row because the fetch below
                    // overwrites LgrFldAry before the end-of-record test runs.
                    LgrRec = MBString.Str_Num_Val(LgrFldAry[3]);
                    recbwd = MBString.Str_Num_Val(LgrFldAry[4]);
                    ChgFnd = false;
                    if (MBString.Str_Num_Val(LgrFldAry[5]) == 26M)
                    {
                        // Source 26 rows belong to both sections. When the lookup in acppmt
                        // returns a positive value, the row is treated as a payment. It is left
                        // out of this invoice balance and out of the end-of-record check below.
                        if (MBString.Str_Num_Val(DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "acppmt", "recnum", MBString.Str_Num_Val(LgrFldAry[3]).ToString(), "lgrrec")) > 0M)
                        {
                            ChgFnd = true;
                        }
                    }
                    if (ChgFnd == false)
                    {
                        // Debits add and credits subtract, so a record with a single credit line
                        // of 250.00 ends with LgrlBal at -250.00.
                        LgrlBal = LgrlBal + MBString.Str_Num_Val(LgrFldAry[1]) - MBString.Str_Num_Val(LgrFldAry[2]);
                    }
                    // Built from the current row before the fetch: the source number, a dash, and
                    // the name looked up in the source table by record number.
                    SrcTxt = MBString.Str_Num_Val(LgrFldAry[5]) + "-" + DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "source", "srcnme", MBString.Str_Num_Val(LgrFldAry[5]).ToString(), "recnum");
                    // Keeps the status text of the last row read for this ledger record. The
                    // checks below pass this text back to Str_Num_Val and compare the result with
                    // 1, 3 and 0, so they rely on the leading code in the text.
                    statNut = GetLedgerStatus(LgrFldAry[6]);
                    // Reads the next row before the end-of-record test below. That test compares
                    // the new row's lgrrec with the saved LgrRec, so it must run after this call.
                    hstRet = DB.CBFunctions.Dbs_Nxt_Qry(0, LgrFldAry, primary, hstqid, LgrRecNum, LgrRecAry);

                    // End of a ledger record
                    if (ChgFnd == false)
                    {
                        // A ledger record can span several rows, and its balance is summed row by
                        // row. LgrRec was saved before Dbs_Nxt_Qry overwrote LgrFldAry, so a
                        // changed lgrrec in the new row means the saved record is complete. hstRet
                        // == 0 flushes the last record at end of data. This only works if rows of
                        // one ledger record arrive next to each other.
                        if (MBString.Str_Num_Val(LgrFldAry[3]) != LgrRec || hstRet == 0)
                        {
                            // Go get AP Invoice information
                            APStr = "acpinv.invttl,acpinv.invbal,acpinv.amtpad,acpinv.dsctkn,acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status";
                            // Looks up the invoice that carries this ledger record number. Only
                            // the first returned row is read and compared.
                            AprPth = "Select " + APStr + " from acpinv where acpinv.lgrrec = " + LgrRec;
                            AprFldAry = new System.String[9];
                            AprRecAry = new System.String[2];
                            AprRecNum = new int[2];
                            RetVal = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), AprPth, AprFldAry, ref APStr, ref aprqid, ref AprRecNum, ref AprRecAry, ref aprajt);
                            // A returned row means an invoice exists, and its amounts and status
                            // are checked. With no row, the else branch lists the ledger entry
                            // with blank invoice columns.
                            if (RetVal != 0)
                            {
                                // Cleared for each invoice so that a mismatch on one invoice does
                                // not carry into the next.
                                InvDifFnd = false;
                                // Indexes follow APStr: 1 total, 2 balance, 3 amount paid, 4
                                // discount taken, 6 record number, 7 invoice number and 8 status.
                                InvTtl = MBString.Str_Num_Val(AprFldAry[1]);
                                InvBal = MBString.Str_Num_Val(AprFldAry[2]);
                                InvPad = MBString.Str_Num_Val(AprFldAry[3]);
                                InvDsc = MBString.Str_Num_Val(AprFldAry[4]);
                                // Expected balance is total less paid less discount. For example,
                                // 100.00 - (60.00 + 2.00) = 38.00; a stored balance of 38.00
                                // passes, while 40.00 is flagged.
                                CalBal = InvTtl - (InvPad + InvDsc);
                                // 0.004 is under half a cent, so rounding differences in stored
                                // amounts are not reported.
                                if (Math.Abs(InvBal - CalBal) > 0.004M)
                                {
                                    InvDifFnd = true;
                                }
                                // Invoices and their ledger postings can carry opposite signs, so
                                // only the sizes are compared. A ledger balance of -250.00 against
                                // an invoice total of 250.00 matches.
                                if (Math.Abs(Math.Abs(InvTtl) - Math.Abs(LgrlBal)) > 0.004M)
                                {
                                    InvDifFnd = true;
                                }
                                // The ledger status and the invoice status must agree. Ledger
                                // status 1 with invoice status 5, or ledger status 3 with any
                                // invoice status other than 5, is listed. A zero on either side is
                                // always listed.
                                if (MBString.Str_Num_Val(statNut) == 1M && MBString.Str_Num_Val(AprFldAry[8]) == 5M)
                                {
                                    InvDifFnd = true;
                                }
                                if (MBString.Str_Num_Val(statNut) == 3M && MBString.Str_Num_Val(AprFldAry[8]) != 5M)
                                {
                                    InvDifFnd = true;
                                }
                                if (MBString.Str_Num_Val(statNut) == 0M || MBString.Str_Num_Val(AprFldAry[8]) == 0M)
                                {
                                    InvDifFnd = true;
                                }
                                // An invoice is listed once, on one row with all its columns, no
                                // matter how many of the checks above it failed.
                                if (InvDifFnd == true)
                                {
                                    if (Val01Fnd == false)
                                    {
                                        // The heading for this section is built once, on its first
                                        // mismatch. fameH is the report heading as it was on entry
                                        // and stays the base of every section heading.
                                        ReportManager.GlobalValues.RptHdr = fameH + RptLns[8] + ReportManager.GlobalValues.CrtLnf + RptLns[9] + ReportManager.GlobalValues.CrtLnf;
                                        ReportUtilities.Rpt_Wid_Orp("8,9,10", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                        // The heading rows are written out explicitly only when
                                        // RecNam and RptHdr lengths differ after Rpt_Wid_Orp. The
                                        // same test guards every section heading below.
                                        if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[8], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str("", RptLns[9], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        }
                                        Val01Fnd = true;
                                    }
                                    // UsedStr slots 1 to 11 line up in order with the field list
                                    // passed to Rpt_Usg_Str below.
                                    UsedStr[1] = AprFldAry[6];
                                    UsedStr[2] = MBString.Str_Fmt_Num(InvTtl, 0);
                                    UsedStr[3] = MBString.Str_Fmt_Num(InvPad, 0);
                                    UsedStr[4] = MBString.Str_Fmt_Num(InvDsc, 0);
                                    UsedStr[5] = MBString.Str_Fmt_Num(InvBal, 0);
                                    UsedStr[6] = GetInvoiceStatus(AprFldAry[8]);
                                    UsedStr[7] = recbwd.ToString();
                                    UsedStr[8] = LgrRec.ToString();
                                    // The ledger amount is printed as an absolute value, matching
                                    // the sign-free comparison above.
                                    UsedStr[9] = MBString.Str_Fmt_Num(Math.Abs(LgrlBal), 0);
                                    UsedStr[10] = statNut;
                                    UsedStr[11] = SrcTxt;
                                    ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*invamt,acpinv*padamt,acpinv*crdamt,acpinv*balnce,acpinv*status,acpinv*glrrcd,acpinv*lgrrec,acpinv*glramt,acpinv*glstat,acpinv*source", RptLns[10], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    // GetBottomDetailRows receives the row template and the report
                                    // buffer and updates RecVal by reference. Both drill-down
                                    // calls that follow then receive that same RecVal.
                                    FilInf = ReportUtilities.GetBottomDetailRows(RptLns[10] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                    // Two drill-downs on the same row: one to the invoice, and one
                                    // to the ledger transaction through the glrrcd column.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[10], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "", "", "", true);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[10], FilInf, mDrillDownController, ref RecVal, "lgrtrn.recnum", "acpinv*glrrcd", "", "", true);
                                }
                                // Closes the invoice lookup so that aprqid is free when the next
                                // ledger record opens its own lookup.
                                DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);
                            }
                            else
                            {
                                // No invoice carries this ledger record number. The ledger entry
                                // is listed with blank invoice columns, and only the ledger
                                // drill-down is added.
                                if (Val01Fnd == false)
                                {
                                    ReportManager.GlobalValues.RptHdr = fameH + RptLns[8] + ReportManager.GlobalValues.CrtLnf + RptLns[9] + ReportManager.GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("8,9,10", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                    if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[8], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[9], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    Val01Fnd = true;
                                }
                                // The invoice slots are cleared because UsedStr still holds the
                                // values of the last row printed.
                                UsedStr[1] = "";
                                UsedStr[2] = "";
                                UsedStr[3] = "";
                                UsedStr[4] = "";
                                UsedStr[5] = "";
                                UsedStr[6] = "";
                                UsedStr[7] = recbwd.ToString();
                                UsedStr[8] = LgrRec.ToString();
                                UsedStr[9] = MBString.Str_Fmt_Num(Math.Abs(LgrlBal), 0);
                                UsedStr[10] = statNut;
                                UsedStr[11] = SrcTxt;
                                ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*invamt,acpinv*padamt,acpinv*crdamt,acpinv*balnce,acpinv*status,acpinv*glrrcd,acpinv*lgrrec,acpinv*glramt,acpinv*glstat,acpinv*source", RptLns[10], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                FilInf = ReportUtilities.GetBottomDetailRows(RptLns[10] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[10], FilInf, mDrillDownController, ref RecVal, "lgrtrn.recnum", "acpinv*glrrcd", "", "", false);
                            }
                            // Starts the next ledger record's balance from zero. Without this,
                            // balances would carry from one record into the next.
                            LgrlBal = 0.0M;
                        }
                    }
                }
                // Closes the ledger invoice query so that hstqid can be reopened for the payment
                // pass.
                DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);

                // Ledger payment entries compared with the payments posted to them
                LgrlBal = 0.0M;
                LdgPmtDwDsct = 0.0M;
                // The leading comma lets every entry be searched as ",n,", so only whole numbers
                // match. With ",12,145," a search for ",45," finds nothing, while a plain search
                // for "45" would have matched inside 145.
                checkedRecNum = new System.Text.StringBuilder(",");
                // Five fields, with no status column, because the where clause below already
                // limits the ledger status.
                primary = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum";
                // Selects payment sources 1, 14, 15, 25 and 29, plus source 26 with a supplier, on
                // the same account and supplier. Only ledger status below 3 is included.
                src = "Select " + primary + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ReportManager.GlobalValues.LgrDed[6] + " And lgtnln.subact = " + vndnum + " And (lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 15 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) And lgrtrn.status < 3 And lgrtrn.lgrrec >= " + StrLgrRec;
                // Six slots for five fields: 1 debit, 2 credit, 3 lgrrec, 4 recnum and 5 srcnum.
                LgrFldAry = new System.String[6];
                LgrRecAry = new System.String[3];
                LgrRecNum = new int[3];
                hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), src, LgrFldAry, ref primary, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                while (hstRet != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    LgrRec = MBString.Str_Num_Val(LgrFldAry[3]);
                    recbwd = MBString.Str_Num_Val(LgrFldAry[4]);
                    ChgFnd = false;
                    if (MBString.Str_Num_Val(LgrFldAry[5]) == 26M)
                    {
                        // This mirrors the invoice section. A source 26 row whose lookup in acpinv
                        // returns a positive value counts as an invoice. It is skipped here so it
                        // is not also reconciled against payments.
                        if (MBString.Str_Num_Val(DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "acpinv", "recnum", MBString.Str_Num_Val(LgrFldAry[3]).ToString(), "lgrrec")) > 0M)
                        {
                            // ChgFnd keeps this row out of the balance and out of the
                            // end-of-record test below.
                            ChgFnd = true;
                        }
                    }
                    if (ChgFnd == false)
                    {
                        LgrlBal = LgrlBal + MBString.Str_Num_Val(LgrFldAry[1]) - MBString.Str_Num_Val(LgrFldAry[2]);
                    }

                    hstRet = DB.CBFunctions.Dbs_Nxt_Qry(0, LgrFldAry, primary, hstqid, LgrRecNum, LgrRecAry);

                    if (ChgFnd == false)
                    {
                        // Uses the same end-of-record test as the invoice pass, so payments are
                        // gathered once per ledger record, after its last line has been summed.
                        if (MBString.Str_Num_Val(LgrFldAry[3]) != LgrRec || hstRet == 0)
                        {
                            // Go get all the payments for this ledger record
                            LdgPmtDwDsct = 0.0M;
                            PmtAmt = 0.0M;
                            DscAmt = 0.0M;
                            PmtFlt = "";
                            PmtStr = "acppmt.amount,acppmt.recnum,acppmt.chknum,acppmt.chkdte,acppmt.dsctkn,acppmt.aplcrd";
                            // Selects every payment posted to this ledger record. Each row
                            // supplies 1 amount, 2 invoice record number, 3 check number, 4 check
                            // date, 5 discount taken and 6 applied credit.
                            PmtPth = "Select " + PmtStr + " From acppmt Where acppmt.lgrrec = " + LgrRec;
                            AprFldAry = new System.String[7];
                            AprRecAry = new System.String[2];
                            AprRecNum = new int[2];
                            RetVal = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), PmtPth, AprFldAry, ref PmtStr, ref aprqid, ref AprRecNum, ref AprRecAry, ref aprajt);
                            // Every payment row of the ledger record is read. The ledger
                            // comparison uses their combined sum, while PmtHst keeps separate
                            // totals for each invoice.
                            while (RetVal != 0)
                            {
                                PmtAmt = PmtAmt + MBString.Str_Num_Val(AprFldAry[1]);
                                DscAmt = DscAmt + MBString.Str_Num_Val(AprFldAry[5]);
                                // acppmt.recnum is the key of the invoice the payment applies to.
                                // The invoice pass later matches it against acpinv.recnum.
                                PmtRecNum = MBString.Str_Num_Val(AprFldAry[2]);
                                // Keep a total of payments, discounts and credits per invoice
                                if (PmtHstFnd == false)
                                {
                                    // PmtHstFnd is never cleared, so only the first payment of the
                                    // whole report takes this branch. Every later payment, for any
                                    // ledger record, goes to the search in the else branch.
                                    PmtHstFnd = true;
                                    // PmtHst is 1-based and slot 0 is never used. The first
                                    // payment therefore creates an array of length 2, and each new
                                    // invoice record number grows it by one slot.
                                    NewHst = new PaymentHistoryType[2];
                                    if (PmtHst != null)
                                    {
                                        // PmtHst is still null on the first payment, so nothing is
                                        // copied then.
                                        Array.Copy(PmtHst, NewHst, Math.Min(PmtHst.Length, NewHst.Length));
                                    }
                                    PmtHst = NewHst;
                                    // PaymentHistoryType is used as a value type here: its fields
                                    // are set directly on the new array slot without constructing
                                    // it.
                                    PmtHst[1].RecNum = PmtRecNum;
                                    PmtHst[1].TotalPayments = MBString.Str_Num_Val(AprFldAry[1]);
                                    PmtHst[1].TotalDiscountsTaken = MBString.Str_Num_Val(AprFldAry[5]);
                                    PmtHst[1].TotalCreditsTaken = MBString.Str_Num_Val(AprFldAry[6]);
                                }
                                else
                                {
                                    // Linear search for an existing total for this invoice record
                                    // number. PmtIdx stays 0 when the number is new, which is safe
                                    // because index 0 is never a real slot.
                                    HalNum = PmtHst.GetUpperBound(0);
                                    PmtIdx = 0;
                                    for (j = 1; j <= HalNum; j++)
                                    {
                                        if (PmtRecNum == PmtHst[j].RecNum)
                                        {
                                            PmtIdx = j;
                                            break;
                                        }
                                    }
                                    if (PmtIdx > 0)
                                    {
                                        // Adds this payment's amount, discount and credit to the
                                        // totals already held for the same invoice. For example,
                                        // an invoice paid by two checks of 50.00 ends with
                                        // TotalPayments of 100.00.
                                        PmtHst[PmtIdx].TotalPayments = PmtHst[PmtIdx].TotalPayments + MBString.Str_Num_Val(AprFldAry[1]);
                                        PmtHst[PmtIdx].TotalDiscountsTaken = PmtHst[PmtIdx].TotalDiscountsTaken + MBString.Str_Num_Val(AprFldAry[5]);
                                        PmtHst[PmtIdx].TotalCreditsTaken = PmtHst[PmtIdx].TotalCreditsTaken + MBString.Str_Num_Val(AprFldAry[6]);
                                    }
                                    else
                                    {
                                        // Grows the array by one and copies the old slots across.
                                        // With HalNum 3, the new length is 5 and the new total
                                        // goes in slot 4.
                                        NewHst = new PaymentHistoryType[(HalNum + 1) + 1];
                                        if (PmtHst != null)
                                        {
                                            Array.Copy(PmtHst, NewHst, Math.Min(PmtHst.Length, NewHst.Length));
                                        }
                                        PmtHst = NewHst;
                                        PmtHst[HalNum + 1].RecNum = PmtRecNum;
                                        PmtHst[HalNum + 1].TotalPayments = MBString.Str_Num_Val(AprFldAry[1]);
                                        PmtHst[HalNum + 1].TotalDiscountsTaken = MBString.Str_Num_Val(AprFldAry[5]);
                                        PmtHst[HalNum + 1].TotalCreditsTaken = MBString.Str_Num_Val(AprFldAry[6]);
                                    }
                                }
                                // Keeps each payment as one line: check number, TAB, check date,
                                // TAB, invoice record number, TAB, amount, then CR. The printing
                                // loops below take this buffer apart field by field in the same
                                // order.
                                PmtFlt = PmtFlt + AprFldAry[3] + "\t" + AprFldAry[4] + "\t" + MBString.Str_Num_Val(AprFldAry[2]) + "\t" + MBString.Str_Num_Val(AprFldAry[1]) + "\r";
                                RetVal = DB.CBFunctions.Dbs_Nxt_Qry(0, AprFldAry, PmtStr, aprqid, AprRecNum, AprRecAry);
                            }

                            // Closes the payment lookup so that aprqid is free for the next ledger
                            // record.
                            DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);
                            // The ledger holds the payment including any discount taken. For
                            // example, a payment of 98.00 with a discount of 2.00 is matched
                            // against a ledger balance of 100.00 (or -100.00, since absolute
                            // values are compared).
                            LdgPmtDwDsct = PmtAmt + DscAmt;
                            // Uses a tolerance of 0.004, which is under half a cent, so rounding
                            // in stored amounts does not show up as a mismatch.
                            if (Math.Abs(Math.Abs((double)LgrlBal) - Math.Abs((double)LdgPmtDwDsct)) > 0.004d)
                            {
                                // The section heading is written once, on the first ledger record
                                // whose payments do not match.
                                if (FndRedFis == false)
                                {
                                    // Reset the header.
                                    if (Val01Fnd == true)
                                    {
                                        // Closes the invoice section before starting this one, but
                                        // only if that section printed anything.
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    // This section's heading has three lines, RptLns[1] to
                                    // RptLns[3], and RptLns[4] is its row template.
                                    ReportManager.GlobalValues.RptHdr = fameH + RptLns[1] + ReportManager.GlobalValues.CrtLnf + RptLns[2] + ReportManager.GlobalValues.CrtLnf + RptLns[3] + ReportManager.GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                    if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[1], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[2], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    FndRedFis = true;
                                }
                                // A fresh 11-slot array clears values left by an earlier section,
                                // so they cannot show in columns this row does not set.
                                UsedStr = new System.String[10 + 1];
                                // Records this ledger record so the next section does not list the
                                // same entry again.
                                checkedRecNum.Append(recbwd + ",");
                                UsedStr[1] = recbwd.ToString();
                                UsedStr[2] = LgrRec.ToString();
                                // The ledger balance is printed with its sign here. The invoice
                                // section prints the absolute value instead.
                                UsedStr[3] = MBString.Str_Fmt_Num(LgrlBal, 0);
                                // The first payment line is printed on the same row as the ledger
                                // columns. The inner loop only splits its four fields, because
                                // Str_Nxt_Str empties PmtLin. Any further payments are printed
                                // below with blank ledger columns.
                                PmtLin = MBString.Str_Nxt_Str(1, ref PmtFlt, "\r");
                                while (PmtLin.Length > 0)
                                {
                                    UsedStr[4] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    UsedStr[5] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    UsedStr[6] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    UsedStr[7] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                }
                                // Slots 1 to 7 line up with this field list: ledger transaction
                                // record number, ledger record number and ledger balance, then the
                                // check number, check date, invoice record number and amount from
                                // the payment line.
                                ReportUtilities.Rpt_Usg_Str("acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                FilInf = ReportUtilities.GetBottomDetailRows(RptLns[4] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                // The first row carries two drill-downs, one to the ledger
                                // transaction and one to the invoice. The continuation rows below
                                // carry only the invoice drill-down, since their ledger columns
                                // are blank.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], FilInf, mDrillDownController, ref RecVal, "lgrtrn.recnum", "acppmt*glrcnm", "", "", true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "", "", "", true);
                                // Each remaining payment line for the same ledger record gets its
                                // own row. Slots 1 to 3 are blanked so the ledger values appear
                                // only once.
                                while (PmtFlt.Length > 0)
                                {
                                    PmtLin = MBString.Str_Nxt_Str(1, ref PmtFlt, "\r");
                                    UsedStr[1] = "";
                                    UsedStr[2] = "";
                                    UsedStr[3] = "";
                                    UsedStr[4] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    UsedStr[5] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    UsedStr[6] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    UsedStr[7] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                    ReportUtilities.Rpt_Usg_Str("acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    FilInf = ReportUtilities.GetBottomDetailRows(RptLns[4] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "", "", "", true);
                                }
                                // The total row is printed only when there is something to total.
                                // A ledger entry with no payments at all shows just its rows.
                                if (LdgPmtDwDsct != 0M)
                                {
                                    ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                    if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    // Slot 1 is reused for the total because RptLns[6] reads a
                                    // single field.
                                    UsedStr[1] = MBString.Str_Fmt_Num(LdgPmtDwDsct, 0);
                                    ReportUtilities.Rpt_Usg_Str("acpinv*pmtamt", RptLns[6], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                            }
                            // Resets the balance whether or not the record was listed, so the next
                            // ledger record starts from zero.
                            LgrlBal = 0.0M;
                        }
                    }
                }
                DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);

                // Payments grouped by ledger record compared with the ledger
                PmtStr = "acppmt.amount,acppmt.recnum,acppmt.chknum,acppmt.chkdte,acppmt.dsctkn,acppmt.aplcrd,acppmt.lgrrec";
                // Ordered by acppmt.lgrrec so the inner loop can collect all payments for one
                // ledger record as one consecutive group.
                PmtPth = "Select " + PmtStr + " From acppmt,acpinv,acppmt inner join acpinv on acppmt.recnum = acpinv.recnum Where acpinv.vndnum = " + vndnum + " And acppmt.lgrrec >= " + StrLgrRec + " Order By acppmt.lgrrec";
                // Eight slots for seven fields. Index 7 is acppmt.lgrrec, which is the grouping
                // key.
                LgrFldAry = new System.String[8];
                LgrRecAry = new System.String[3];
                LgrRecNum = new int[3];
                hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), PmtPth, LgrFldAry, ref PmtStr, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                while (hstRet != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    // The totals and the text buffer start empty for each ledger record's group of
                    // payments.
                    PmtFlt = "";
                    PmtAmt = 0.0M;
                    DscAmt = 0.0M;
                    CurPmtLgr = MBString.Str_Num_Val(LgrFldAry[7]);
                    NxtPmtLgr = CurPmtLgr;

                    // Each ledger record
                    while (CurPmtLgr == NxtPmtLgr)
                    {
                        // Uses the same TAB and CR layout as the payment pass, so the printing
                        // code below splits it the same way.
                        PmtFlt = PmtFlt + LgrFldAry[3] + "\t" + LgrFldAry[4] + "\t" + MBString.Str_Num_Val(LgrFldAry[2]) + "\t" + MBString.Str_Num_Val(LgrFldAry[1]) + "\r";
                        PmtAmt = PmtAmt + MBString.Str_Num_Val(LgrFldAry[1]);
                        DscAmt = DscAmt + MBString.Str_Num_Val(LgrFldAry[5]);
                        // The fetch happens inside the group loop, so the outer loop never calls
                        // Dbs_Nxt_Qry itself.
                        hstRet = DB.CBFunctions.Dbs_Nxt_Qry(0, LgrFldAry, PmtStr, hstqid, LgrRecNum, LgrRecAry);
                        if (hstRet == 0)
                        {
                            // End of recordset
                            NxtPmtLgr = -1M;
                        }
                        else
                        {
                            // A different lgrrec ends the group. The row already in LgrFldAry
                            // becomes the first row of the next group in the outer loop, without
                            // another fetch.
                            NxtPmtLgr = MBString.Str_Num_Val(LgrFldAry[7]);
                        }
                    }
                    // A group whose payments and discounts both sum to zero has nothing to
                    // reconcile and is skipped.
                    if (PmtAmt != 0M || DscAmt != 0M)
                    {
                        primary = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                        // All ledger lines of this ledger record on the payables account for this
                        // supplier are summed. recbwd keeps the record number from the last such
                        // row, and that number is used for the duplicate check below.
                        src = "Select " + primary + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + CurPmtLgr + " And lgtnln.lgract = " + ReportManager.GlobalValues.LgrDed[6] + " And lgtnln.subact = " + vndnum;
                        AprFldAry = new System.String[5];
                        AprRecAry = new System.String[3];
                        AprRecNum = new int[3];
                        RetVal = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), src, AprFldAry, ref primary, ref aprqid, ref AprRecNum, ref AprRecAry, ref aprajt);
                        // Starts from zero, so a ledger record with no matching lines compares as
                        // 0.00 and leaves recbwd at 0.
                        LgrlBal = 0.0M;
                        recbwd = 0.0M;
                        while (RetVal != 0)
                        {
                            recbwd = MBString.Str_Num_Val(AprFldAry[4]);
                            LgrlBal = LgrlBal + MBString.Str_Num_Val(AprFldAry[1]) - MBString.Str_Num_Val(AprFldAry[2]);
                            RetVal = DB.CBFunctions.Dbs_Nxt_Qry(0, AprFldAry, primary, aprqid, AprRecNum, AprRecAry);
                        }
                        DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);
                        LdgPmtDwDsct = 0.0M;
                        // For example, payments of 98.00 plus a discount of 2.00 give 100.00. That
                        // matches a ledger balance of -100.00, because both sides are compared as
                        // absolute values.
                        LdgPmtDwDsct = PmtAmt + DscAmt;
                        // Find the payment not on the report already
                        if (Math.Abs(Math.Abs((double)LgrlBal) - Math.Abs((double)LdgPmtDwDsct)) > 0.004d && checkedRecNum.ToString().Length > 0 && checkedRecNum.ToString().IndexOf("," + recbwd + ",") + 1 == 0)
                        {
                            if (FndRedFis == false)
                            {
                                // Reset the header.
                                if (Val01Fnd == true)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                ReportManager.GlobalValues.RptHdr = fameH + RptLns[1] + ReportManager.GlobalValues.CrtLnf + RptLns[2] + ReportManager.GlobalValues.CrtLnf + RptLns[3] + ReportManager.GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[1], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                FndRedFis = true;
                            }
                            UsedStr = new System.String[10 + 1];
                            UsedStr[1] = recbwd.ToString();
                            // The ledger record column shows the group key, CurPmtLgr. This is
                            // also the lgrrec that the ledger lines above were selected by.
                            UsedStr[2] = CurPmtLgr.ToString();
                            UsedStr[3] = MBString.Str_Fmt_Num(LgrlBal, 0);
                            PmtLin = MBString.Str_Nxt_Str(1, ref PmtFlt, "\r");
                            while (PmtLin.Length > 0)
                            {
                                UsedStr[4] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                UsedStr[5] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                UsedStr[6] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                UsedStr[7] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                            }
                            ReportUtilities.Rpt_Usg_Str("acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            FilInf = ReportUtilities.GetBottomDetailRows(RptLns[4] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], FilInf, mDrillDownController, ref RecVal, "lgrtrn.recnum", "acppmt*glrcnm", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "", "", "", true);
                            while (PmtFlt.Length > 0)
                            {
                                PmtLin = MBString.Str_Nxt_Str(1, ref PmtFlt, "\r");
                                UsedStr[1] = "";
                                UsedStr[2] = "";
                                UsedStr[3] = "";
                                UsedStr[4] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                UsedStr[5] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                UsedStr[6] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                UsedStr[7] = MBString.Str_Nxt_Str(1, ref PmtLin, "\t");
                                ReportUtilities.Rpt_Usg_Str("acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                FilInf = ReportUtilities.GetBottomDetailRows(RptLns[4] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "", "", "", true);
                            }
                            if (LdgPmtDwDsct != 0M)
                            {
                                ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[5], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                UsedStr[1] = MBString.Str_Fmt_Num(LdgPmtDwDsct, 0);
                                ReportUtilities.Rpt_Usg_Str("acpinv*pmtamt", RptLns[6], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            }
                        }
                    }
                }
                // Closes the grouped payment query. From here on, aprqid holds the outer cursor of
                // the invoice passes.
                DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);

                // Compare each invoice with its payments, including voided ones
                VoidFnd = false;
                // VoidHst holds per-invoice totals of voided payments. A null value means there
                // are none, and VoidFnd then keeps the void lookups below from running.
                BuildArrayVoidedInvoicePayments(vndnum, StrLgrRec, ref VoidHst);
                if (VoidHst != null)
                {
                    VoidFnd = true;
                }
                // Nine fields: 1 total, 2 balance, 3 paid, 4 discount, 5 lgrrec, 6 record number,
                // 7 invoice number, 8 status and 9 reference number.
                APStr = "acpinv.invttl,acpinv.invbal,acpinv.amtpad,acpinv.dsctkn,acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.refnum";
                AprPth = "Select " + APStr + " from acpinv where acpinv.vndnum = " + vndnum + " And acpinv.lgrrec >= " + StrLgrRec;
                AprFldAry = new System.String[10];
                AprRecAry = new System.String[2];
                AprRecNum = new int[2];
                RetVal = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), AprPth, AprFldAry, ref APStr, ref aprqid, ref AprRecNum, ref AprRecAry, ref aprajt);
                // Dbs_Nxt_Qry sits in the for increment, so each continue below still advances to
                // the next invoice.
                for (; RetVal != 0; RetVal = DB.CBFunctions.Dbs_Nxt_Qry(0, AprFldAry, APStr, aprqid, AprRecNum, AprRecAry))
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    InvTtl = MBString.Str_Num_Val(AprFldAry[1]);
                    InvBal = MBString.Str_Num_Val(AprFldAry[2]);
                    InvPad = MBString.Str_Num_Val(AprFldAry[3]);
                    InvDsc = MBString.Str_Num_Val(AprFldAry[4]);
                    InvSts = (int)MBString.Str_Num_Val(AprFldAry[8]);
                    InvRef = AprFldAry[9];
                    // statNut now holds the invoice status text, and these sections print it in
                    // their status column.
                    statNut = GetInvoiceStatus(AprFldAry[8]);
                    AplCrd = 0.0M;
                    PmtStr = "acppmt.aplcrd";
                    // Applied credits are summed for each invoice. An invoice settled only by
                    // credit is not reported as "paid without payments".
                    PmtPth = "Select " + PmtStr + " From acppmt Where acppmt.recnum = " + MBString.Str_Num_Val(AprFldAry[6]) + " And acppmt.aplcrd <> 0";
                    LgrFldAry = new System.String[2];
                    LgrRecAry = new System.String[2];
                    LgrRecNum = new int[2];
                    // The credit lookup uses the hst handle because aprqid holds the open invoice
                    // cursor.
                    hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), PmtPth, LgrFldAry, ref PmtStr, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                    while (hstRet != 0)
                    {
                        AplCrd = AplCrd + MBString.Str_Num_Val(LgrFldAry[1]);
                        hstRet = DB.CBFunctions.Dbs_Nxt_Qry(0, LgrFldAry, PmtStr, hstqid, LgrRecNum, LgrRecAry);
                    }
                    DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                    // No payment history and no voids at all, so any invoice marked as paid,
                    // discounted or status 4 has nothing behind it. Status 5, a reference number
                    // or an applied credit exempts it.
                    if (PmtHstFnd == false && VoidFnd == false)
                    {
                        // An invoice counts as settled if it records a paid amount, a discount, or
                        // status 4.
                        if (InvPad != 0M || InvDsc != 0M || InvSts == 4)
                        {
                            if (InvSts != 5 && InvRef.Length == 0 && AplCrd == 0.0M)
                            {
                                if (NoPmtFnd == false)
                                {
                                    // Only the first two sections can have printed at this point.
                                    // PmtDifFnd and DscDifFnd are set only when payment or void
                                    // history exists, and this branch excludes that case.
                                    if (Val01Fnd == true || FndRedFis == true)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    // Heading lines are RptLns[16] and RptLns[17], with RptLns[18]
                                    // as the row template.
                                    ReportManager.GlobalValues.RptHdr = fameH + RptLns[16] + ReportManager.GlobalValues.CrtLnf + RptLns[17] + ReportManager.GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("16,17,18", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                    if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[16], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[17], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    NoPmtFnd = true;
                                }
                                // Slots 1 to 6 are the invoice record number, invoice number,
                                // status text, total, paid amount and balance.
                                UsedStr[1] = MBString.Str_Num_Val(AprFldAry[6]).ToString();
                                UsedStr[2] = AprFldAry[7];
                                UsedStr[3] = statNut;
                                UsedStr[4] = MBString.Str_Fmt_Num(InvTtl, 0);
                                UsedStr[5] = MBString.Str_Fmt_Num(InvPad, 0);
                                UsedStr[6] = MBString.Str_Fmt_Num(InvBal, 0);
                                ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[18], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                FilInf = ReportUtilities.GetBottomDetailRows(RptLns[18] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                // Both the drill-down key and its column are acpinv.recnum, which
                                // links the row to its invoice.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[18], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                // An invoice listed as having no payments is not checked again in
                                // the payment-total comparison.
                                continue;
                            }
                        }
                    }
                    // Runs only when the report found some payment or void history. Without any,
                    // invoices not listed above get no further check.
                    if (PmtHstFnd == true || VoidFnd == true)
                    {
                        PmtIdx = 0;
                        VoidIdx = 0;
                        if (PmtHstFnd == true)
                        {
                            HalNum = PmtHst.GetUpperBound(0);
                            // Matches the invoice's record number against the keys gathered from
                            // acppmt.recnum in the payment pass.
                            PmtRecNum = MBString.Str_Num_Val(AprFldAry[6]);
                            for (j = 1; j <= HalNum; j++)
                            {
                                if (PmtRecNum == PmtHst[j].RecNum)
                                {
                                    PmtIdx = j;
                                    break;
                                }
                            }
                        }
                        if (VoidFnd == true)
                        {
                            // Void totals are searched the same way, on the same invoice record
                            // number.
                            HalNum = VoidHst.GetUpperBound(0);
                            PmtRecNum = MBString.Str_Num_Val(AprFldAry[6]);
                            for (j = 1; j <= HalNum; j++)
                            {
                                if (PmtRecNum == VoidHst[j].RecNum)
                                {
                                    VoidIdx = j;
                                    break;
                                }
                            }
                        }
                        // Status 5 invoices get none of the checks below.
                        if (InvSts != 5)
                        {
                            // The invoice appears in neither the payment totals nor the void
                            // totals. It gets the same no-payment test as above.
                            if (PmtIdx == 0 && VoidIdx == 0)
                            {
                                if (InvPad != 0M || InvDsc != 0M || InvSts == 4)
                                {
                                    if (InvRef.Length == 0 && AplCrd == 0.0M)
                                    {
                                        if (NoPmtFnd == false)
                                        {
                                            // PmtDifFnd is part of this separator test because
                                            // payment differences for earlier invoices may already
                                            // have printed in this same loop.
                                            if (Val01Fnd == true || FndRedFis == true || PmtDifFnd == true)
                                            {
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                            }
                                            ReportManager.GlobalValues.RptHdr = fameH + RptLns[16] + ReportManager.GlobalValues.CrtLnf + RptLns[17] + ReportManager.GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp("16,17,18", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                            if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[16], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str("", RptLns[17], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                            }
                                            NoPmtFnd = true;
                                        }
                                        UsedStr[1] = MBString.Str_Num_Val(AprFldAry[6]).ToString();
                                        UsedStr[2] = AprFldAry[7];
                                        UsedStr[3] = statNut;
                                        UsedStr[4] = MBString.Str_Fmt_Num(InvTtl, 0);
                                        UsedStr[5] = MBString.Str_Fmt_Num(InvPad, 0);
                                        UsedStr[6] = MBString.Str_Fmt_Num(InvBal, 0);
                                        ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[18], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        FilInf = ReportUtilities.GetBottomDetailRows(RptLns[18] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[18], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                        continue;
                                    }
                                }
                            }
                            // Totals start at zero, so an invoice with only void history is
                            // checked against the void totals alone.
                            PmtAmt = 0.0M;
                            DscAmt = 0.0M;
                            if (PmtIdx > 0)
                            {
                                // Live payment totals for the invoice, gathered in the payment
                                // pass.
                                PmtAmt = PmtHst[PmtIdx].TotalPayments;
                                DscAmt = PmtHst[PmtIdx].TotalDiscountsTaken;
                            }
                            // Voided payments are added back in. An invoice whose payments were
                            // later voided is then compared with everything that was ever paid on
                            // it.
                            if (VoidIdx > 0)
                            {
                                // For example, with 150.00 paid on the invoice, live payments of
                                // 100.00 and voided payments of 50.00, PmtAmt becomes 150.00 and
                                // the invoice passes the check below.
                                PmtAmt = PmtAmt + VoidHst[VoidIdx].TotalPayments;
                                DscAmt = DscAmt + VoidHst[VoidIdx].TotalDiscountsTaken;
                            }
                            // The invoice's paid amount must equal its payments, including voided
                            // ones, within 0.004.
                            if (Math.Abs((double)PmtAmt - (double)InvPad) > 0.004d)
                            {
                                if (PmtDifFnd == false)
                                {
                                    if (Val01Fnd == true || FndRedFis == true || NoPmtFnd == true)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    // Heading lines are RptLns[19] and RptLns[20], with RptLns[21]
                                    // as the row template.
                                    ReportManager.GlobalValues.RptHdr = fameH + RptLns[19] + ReportManager.GlobalValues.CrtLnf + RptLns[20] + ReportManager.GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("19,20,21", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                    if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[19], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[20], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    PmtDifFnd = true;
                                }
                                UsedStr[1] = MBString.Str_Num_Val(AprFldAry[6]).ToString();
                                UsedStr[2] = AprFldAry[7];
                                UsedStr[3] = statNut;
                                UsedStr[4] = MBString.Str_Fmt_Num(InvTtl, 0);
                                UsedStr[5] = MBString.Str_Fmt_Num(InvPad, 0);
                                // Slot 6 shows the payment total found instead of the balance that
                                // the other invoice sections print, so both paid figures appear on
                                // one row.
                                UsedStr[6] = MBString.Str_Fmt_Num(PmtAmt, 0);
                                ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acppmt*ttlpad", RptLns[21], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                FilInf = ReportUtilities.GetBottomDetailRows(RptLns[21] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[21], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                            }
                            // Lists a zero-balance invoice settled exactly by payment plus
                            // discount, unless it has status 4. For example, total 100.00, paid
                            // 98.00 and discount 2.00 gives 100 - 98 - 2 = 0.
                            if (Math.Abs(PmtAmt) > 0M && Math.Abs(InvPad) > 0M && InvBal == 0.0M && Math.Abs(InvTtl) - Math.Abs(PmtAmt) - Math.Abs(DscAmt) == 0M && InvSts != 4)
                            {
                                if (DscDifFnd == false)
                                {
                                    // Reset the header.
                                    if (Val01Fnd == true || FndRedFis == true || NoPmtFnd == true || PmtDifFnd == true)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    // This section reuses RptLns[17] and RptLns[18] from the
                                    // no-payment section and changes only the first heading line,
                                    // to RptLns[22].
                                    ReportManager.GlobalValues.RptHdr = fameH + RptLns[22] + ReportManager.GlobalValues.CrtLnf + RptLns[17] + ReportManager.GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp("22,17,18", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                    if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[22], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str("", RptLns[17], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    }
                                    DscDifFnd = true;
                                }
                                UsedStr[1] = MBString.Str_Num_Val(AprFldAry[6]).ToString();
                                UsedStr[2] = AprFldAry[7];
                                UsedStr[3] = statNut;
                                UsedStr[4] = MBString.Str_Fmt_Num(InvTtl, 0);
                                UsedStr[5] = MBString.Str_Fmt_Num(InvPad, 0);
                                UsedStr[6] = MBString.Str_Fmt_Num(InvBal, 0);
                                ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[18], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                FilInf = ReportUtilities.GetBottomDetailRows(RptLns[18] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[18], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                            }
                        }
                    }
                }
                // Closes the invoice cursor before the next pass reopens aprqid.
                DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);

                // Check each invoice against its ledger entry
                APStr = "acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.invttl,acpinv.invbal,acpinv.amtpad";
                AprPth = "Select " + APStr + " from acpinv where acpinv.vndnum = " + vndnum + " And acpinv.lgrrec >= " + StrLgrRec;
                AprFldAry = new System.String[9];
                AprRecAry = new System.String[2];
                AprRecNum = new int[2];
                RetVal = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), AprPth, AprFldAry, ref APStr, ref aprqid, ref AprRecNum, ref AprRecAry, ref aprajt);
                while (RetVal != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    InvTtl = MBString.Str_Num_Val(AprFldAry[5]);
                    InvBal = MBString.Str_Num_Val(AprFldAry[6]);
                    InvPad = MBString.Str_Num_Val(AprFldAry[7]);
                    statNut = GetInvoiceStatus(AprFldAry[4]);
                    LgrRec = MBString.Str_Num_Val(AprFldAry[1]);
                    primary = "lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status,lgtnln.dbtamt,lgtnln.crdamt";
                    // Selects the ledger lines for the invoice's ledger record on this supplier's
                    // payables account. The six fields are 1 lgrrec, 2 recnum, 3 srcnum, 4 status,
                    // 5 debit and 6 credit.
                    src = "Select " + primary + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + LgrRec + " And lgtnln.lgract = " + ReportManager.GlobalValues.LgrDed[6] + " And lgtnln.subact = " + vndnum;
                    LgrFldAry = new System.String[7];
                    LgrRecAry = new System.String[3];
                    LgrRecNum = new int[3];
                    hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), src, LgrFldAry, ref primary, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                    // No ledger line on this supplier's payables account carries the invoice's
                    // ledger record number.
                    if (hstRet == 0)
                    {
                        if (NoLgrFnd == false)
                        {
                            // FndWitTrl is part of the test because rows of the wrong-source
                            // section, which shares this loop, may already have printed for
                            // earlier invoices.
                            if (Val01Fnd == true || FndRedFis == true || NoPmtFnd == true || DscDifFnd == true || FndWitTrl == true)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            }
                            // Heading lines are RptLns[23] and RptLns[31], with RptLns[32] as the
                            // row template.
                            ReportManager.GlobalValues.RptHdr = fameH + RptLns[23] + ReportManager.GlobalValues.CrtLnf + RptLns[31] + ReportManager.GlobalValues.CrtLnf;
                            ReportUtilities.Rpt_Wid_Orp("23,31,32", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                            if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[23], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str("", RptLns[31], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            }
                            NoLgrFnd = true;
                        }
                        // Slots 1 to 7 are the invoice record number, its ledger record number,
                        // invoice number, status, total, paid amount and balance.
                        UsedStr[1] = MBString.Str_Num_Val(AprFldAry[2]).ToString();
                        UsedStr[2] = MBString.Str_Num_Val(AprFldAry[1]).ToString();
                        UsedStr[3] = AprFldAry[3];
                        UsedStr[4] = statNut;
                        UsedStr[5] = MBString.Str_Fmt_Num(InvTtl, 0);
                        UsedStr[6] = MBString.Str_Fmt_Num(InvPad, 0);
                        UsedStr[7] = MBString.Str_Fmt_Num(InvBal, 0);
                        ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[32], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                        FilInf = ReportUtilities.GetBottomDetailRows(RptLns[32] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[32], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                    }
                    else
                    {
                        // Only the first ledger line returned is tested, since this loop reads no
                        // further rows of this query.
                        Source = (int)MBString.Str_Num_Val(LgrFldAry[3]);
                        // && binds tighter than ||, so this reads Source < 11 || (Source > 13 &&
                        // Source not 25, 26 or 29). The sources let through are 11 to 13, 25, 26
                        // and 29. For example, 12 and 25 pass silently, while 5 and 14 are listed.
                        if (Source < 11 || Source > 13 && Source != 25 && Source != 26 && Source != 29)
                        {
                            if (FndWitTrl == false)
                            {
                                if (Val01Fnd == true || FndRedFis == true || NoPmtFnd == true || DscDifFnd == true || NoLgrFnd == true)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                ReportManager.GlobalValues.RptHdr = fameH + RptLns[24] + ReportManager.GlobalValues.CrtLnf + RptLns[25] + ReportManager.GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("24,25,26", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[24], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[25], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                FndWitTrl = true;
                            }
                            // Columns 6 to 9 come from the ledger row, so the report shows the
                            // source the entry was actually posted from.
                            UsedStr[1] = MBString.Str_Num_Val(AprFldAry[2]).ToString();
                            UsedStr[2] = AprFldAry[3];
                            UsedStr[3] = statNut;
                            UsedStr[4] = MBString.Str_Fmt_Num(InvTtl, 0);
                            UsedStr[5] = MBString.Str_Fmt_Num(InvPad, 0);
                            // Slot 6 is the ledger transaction's record number, which the second
                            // drill-down below uses through the glrrcd column. Slot 7 is the
                            // invoice's own ledger record number.
                            UsedStr[6] = LgrFldAry[2];
                            UsedStr[7] = MBString.Str_Num_Val(AprFldAry[1]).ToString();
                            UsedStr[8] = GetLedgerStatus(LgrFldAry[4]);
                            // Built the same way as SrcTxt in the first section, from the ledger
                            // row's source number and the name in the source table.
                            UsedStr[9] = MBString.Str_Num_Val(LgrFldAry[3]) + "-" + DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "source", "srcnme", MBString.Str_Num_Val(LgrFldAry[3]).ToString(), "recnum");
                            ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv*glrrcd,acpinv*lgrrec,acpinv*glstat,acpinv*source", RptLns[26], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            FilInf = ReportUtilities.GetBottomDetailRows(RptLns[26] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[26], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[26], FilInf, mDrillDownController, ref RecVal, "lgrtrn.recnum", "acpinv*glrrcd", "", "", true);
                        }
                        // Closes the ledger lookup so that hstqid can be reopened for the next
                        // invoice.
                        DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                    }
                    RetVal = DB.CBFunctions.Dbs_Nxt_Qry(0, AprFldAry, APStr, aprqid, AprRecNum, AprRecAry);
                }
                DB.CBFunctions.Dbs_Cls_Qry(ref aprqid, AprRecAry);

                // Look for duplicate invoice record numbers
                APStr = "acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.lgrrec";
                // Sorted by acpinv.recnum so that equal record numbers arrive on adjacent rows.
                AprPth = "Select " + APStr + " from acpinv where acpinv.vndnum = " + vndnum + " And acpinv.lgrrec >= " + StrLgrRec + " Order By acpinv.recnum";
                LgrFldAry = new System.String[5];
                LgrRecAry = new System.String[2];
                LgrRecNum = new int[2];
                hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), AprPth, LgrFldAry, ref APStr, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                while (hstRet != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    // The rows are ordered by record number, so duplicates come next to each
                    // other. UsedStr keeps the previous row before Dbs_Nxt_Qry overwrites
                    // LgrFldAry, and on a match both the stored row and the new row are printed.
                    CurRec = MBString.Str_Num_Val(LgrFldAry[1]);
                    NxtRec = CurRec;
                    while (CurRec == NxtRec)
                    {
                        // Slots 1 to 4 are the record number, ledger record number, invoice number
                        // and status text, held from the current row before the fetch.
                        UsedStr[1] = MBString.Str_Num_Val(LgrFldAry[1]).ToString();
                        UsedStr[2] = MBString.Str_Num_Val(LgrFldAry[4]).ToString();
                        UsedStr[3] = LgrFldAry[2];
                        UsedStr[4] = GetInvoiceStatus(LgrFldAry[3]);
                        // Reads ahead. The held slots keep the earlier row so it can be printed if
                        // the new row repeats its number.
                        hstRet = DB.CBFunctions.Dbs_Nxt_Qry(0, LgrFldAry, APStr, hstqid, LgrRecNum, LgrRecAry);
                        if (hstRet == 0)
                        {
                            // End of recordset
                            NxtRec = -1M;
                        }
                        else if (MBString.Str_Num_Val(LgrFldAry[1]) == NxtRec)
                        {
                            // The heading is written on the first repeated record number, and
                            // DupRecFnd keeps it from being written again.
                            if (DupRecFnd == false)
                            {
                                if (Val01Fnd == true || FndRedFis == true || NoPmtFnd == true || DscDifFnd == true || NoLgrFnd == true || FndWitTrl == true)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                ReportManager.GlobalValues.RptHdr = fameH + RptLns[27] + ReportManager.GlobalValues.CrtLnf + RptLns[28] + ReportManager.GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("27,28,29", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[27], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[28], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                DupRecFnd = true;
                            }
                            // Prints the held earlier row first, then loads the new row into
                            // UsedStr and prints it, so each repeated row appears right after the
                            // one it matches.
                            ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            FilInf = ReportUtilities.GetBottomDetailRows(RptLns[29] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[29], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                            UsedStr[1] = MBString.Str_Num_Val(LgrFldAry[1]).ToString();
                            UsedStr[2] = MBString.Str_Num_Val(LgrFldAry[4]).ToString();
                            UsedStr[3] = LgrFldAry[2];
                            UsedStr[4] = GetInvoiceStatus(LgrFldAry[3]);
                            ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            FilInf = ReportUtilities.GetBottomDetailRows(RptLns[29] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[29], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                        }
                        else
                        {
                            // A different record number ends the group. The row already fetched
                            // starts the next group in the outer loop, without another fetch.
                            NxtRec = MBString.Str_Num_Val(LgrFldAry[1]);
                        }
                    }
                }
                // Closes the duplicate-record query so that hstqid can be reopened sorted by
                // ledger record.
                DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);

                // Look for invoices sharing a ledger record
                APStr = "acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.lgrrec";
                // Sorted by acpinv.lgrrec so that invoices sharing a ledger record arrive next to
                // each other.
                AprPth = "Select " + APStr + " from acpinv where acpinv.vndnum = " + vndnum + " And acpinv.lgrrec >= " + StrLgrRec + " Order By acpinv.lgrrec";
                LgrFldAry = new System.String[5];
                LgrRecAry = new System.String[2];
                LgrRecNum = new int[2];
                hstRet = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), AprPth, LgrFldAry, ref APStr, ref hstqid, ref LgrRecNum, ref LgrRecAry, ref hstajt);
                while (hstRet != 0)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingUtilities.PrintingStopLight.IsRed == true)
                    {
                        DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);
                        ReportManager.GlobalValues.RptHdr = "";
                        return;
                    }
                    // Same pattern as the duplicate record check, but grouped by ledger record
                    // number, to find invoices that share one ledger entry.
                    CurLgr = MBString.Str_Num_Val(LgrFldAry[4]);
                    NxtLgr = CurLgr;
                    while (CurLgr == NxtLgr)
                    {
                        UsedStr[1] = MBString.Str_Num_Val(LgrFldAry[1]).ToString();
                        // The ledger record column shows CurLgr, the group key, which equals the
                        // held row's lgrrec.
                        UsedStr[2] = CurLgr.ToString();
                        UsedStr[3] = LgrFldAry[2];
                        UsedStr[4] = GetInvoiceStatus(LgrFldAry[3]);
                        hstRet = DB.CBFunctions.Dbs_Nxt_Qry(0, LgrFldAry, APStr, hstqid, LgrRecNum, LgrRecAry);
                        if (hstRet == 0)
                        {
                            // End of recordset
                            NxtLgr = -1M;
                        }
                        else if (MBString.Str_Num_Val(LgrFldAry[4]) == NxtLgr)
                        {
                            if (noLdgRecFnd == false)
                            {
                                if (Val01Fnd == true || FndRedFis == true || NoPmtFnd == true || DscDifFnd == true || NoLgrFnd == true || FndWitTrl == true || DupRecFnd == true)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[11], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                // This section reuses RptLns[28] and RptLns[29] from the
                                // duplicate-record section, with its own first heading line,
                                // RptLns[30].
                                ReportManager.GlobalValues.RptHdr = fameH + RptLns[30] + ReportManager.GlobalValues.CrtLnf + RptLns[28] + ReportManager.GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp("30,28,29", RptLns, ReportManager.GlobalValues.RptHdr, ref RecNam, ref LptLen);
                                if (RecNam.Length != ReportManager.GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[30], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[28], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                                }
                                noLdgRecFnd = true;
                            }
                            ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            FilInf = ReportUtilities.GetBottomDetailRows(RptLns[29] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[29], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                            UsedStr[1] = MBString.Str_Num_Val(LgrFldAry[1]).ToString();
                            UsedStr[2] = MBString.Str_Num_Val(LgrFldAry[4]).ToString();
                            UsedStr[3] = LgrFldAry[2];
                            UsedStr[4] = GetInvoiceStatus(LgrFldAry[3]);
                            ReportUtilities.Rpt_Usg_Str("acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], UsedStr, ref RecNam, ref LptLen, ref ReportManager.GlobalValues.RptHdr);
                            FilInf = ReportUtilities.GetBottomDetailRows(RptLns[29] + ReportManager.GlobalValues.CrtLnf, RecNam, ref RecVal);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[29], FilInf, mDrillDownController, ref RecVal, "acpinv.recnum", "acpinv.recnum", "", "", false);
                        }
                        else
                        {
                            // A different ledger record number ends the group. The current row
                            // becomes the first row of the next group in the outer loop.
                            NxtLgr = MBString.Str_Num_Val(LgrFldAry[4]);
                        }
                    }
                }
                DB.CBFunctions.Dbs_Cls_Qry(ref hstqid, LgrRecAry);

                // Finishes the report and puts the heading back to what it was on entry.
                ReportUtilities.Rpt_End_Rpt(ref RecNam);
                ReportManager.GlobalValues.RptHdr = fameH;
            }
            catch (CustomErrorException ex)
            {
                // Errors this report has already raised, such as the missing-selection error, are
                // passed on as they are.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // CustomErrorException and NoRecordsFoundException pass through as they are. Any
                // other error is wrapped with the report name.
                throw new CustomErrorException("Error in Rpt01060021. " + ex.Message);
            }
        }
    }
}
