/*
 * Checks one vendor's payables records against the general ledger and prints each mismatch under
 * its own section header. Rpt01060021 first finds the lowest positive ledger id and then runs its
 * passes in a fixed order: ledger lines against invoices, ledger payment postings against acppmt
 * history, payment groups by lgrrec that were not already reported, each invoice against the
 * collected payment history, invoices with no or unexpected ledger postings, and finally repeated
 * invoice record numbers and repeated ledger records. All passes share RptUse, RptKey, LnCnt, the
 * header flags and the global RptHdr, which each section rewrites before it prints its first line.
 * The payment pass must run before the EFT pass, because it fills ArchivedLgr. It must also run
 * before the invoice checks, because it fills ApHistory and sets InvoicesPaid.
 */
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Text;
using NorveTor.SQL;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        /// <summary>
        /// Builds the vendor reconciliation audit for the single vendor in Selection1[1]. It prints
        /// up to nine sections, each with its own header flag, and each header is emitted only the
        /// first time a line qualifies for it. RptLns holds the report line templates, indexed from
        /// 1.
        /// </summary>
        public static void Rpt01060021(string[] RptLns, Controller drillDownController)
        {
            // Starts empty and then takes the full header text. It is passed by ref to every print
            // call, and its length is compared with RptHdr after each Rpt_Wid_Orp to decide
            // whether header lines must be printed by hand.
            string RptKey = string.Empty;
            // Running line count. It is seeded from the header line counts and then updated by ref
            // by every Rpt_Wid_Orp and Rpt_Usg_Str call, so it must never be reset between
            // sections.
            int LnCnt = 0;
            // Working copy of the header, consumed while the header line counts are summed.
            string RptCnt = string.Empty;
            // Untouched copy of the header on entry. Every section header is built as OrgHdr plus
            // its own template lines, and OrgHdr is written back to RptHdr when the report ends.
            string OrgHdr = string.Empty;
            string BldStr = string.Empty;
            string TmpStr = string.Empty;
            // Print slots read from index 1 upward. Twelve elements give slots 1..11 for the
            // widest layout, the ledger-versus-invoice detail line.
            string[] RptUse = new string[12];
            // Cmd holds a field list and CmdAlt the full select built from it. Both are reused by
            // several sections.
            string Cmd = string.Empty;
            string CmdAlt = string.Empty;
            // InvoiceTotal, InvoiceBalance, InvoicePaid and InvoiceDiscount hold one invoice's
            // stored amounts, and NetInvoiceBalance is the balance recomputed from them.
            decimal InvoiceTotal = 0;
            decimal InvoiceBalance = 0;
            decimal InvoicePaid = 0;
            decimal InvoiceDiscount = 0;
            decimal NetInvoiceBalance = 0;
            // Vendor selection parsed as a decimal. Its ToString text is inserted directly into
            // every query as subact or vndnum.
            decimal TmpStrt = 0;
            string FieldsGL = string.Empty;
            string SelectStatementGL = string.Empty;
            // Row buffer reused by many queries. It is always read from index 1, and each query
            // gives it its own field order.
            string[] RetFlds = null;
            // Running ledger sum, debit minus credit, for the current lgrrec group. It must be
            // zero at the start of each group, which is why it is cleared after every group and
            // between sections.
            decimal AmtPaid = 0;
            string FieldsPmt = string.Empty;
            string SelectStatementPmt = string.Empty;
            // Payment side of a comparison, cash plus discount, for the current group.
            decimal PaymentTotal = 0;
            // Key of the current lgrrec group in the first two passes, and the invoice's own
            // lgrrec in the missing-from-ledger pass.
            decimal LedgerRecord = 0;
            // recnum of the most recently read ledger row. It is printed as the transaction column
            // and, in the EFT pass, used as the ArchivedLgr lookup key.
            decimal TransactionRecord = 0;
            // Collects one line per payment, in the form chknum, tab, chkdte, tab, recnum, tab,
            // amount, carriage return. The print loops later consume it line by line.
            string LedgerDescription = string.Empty;
            string LedgerStatus = string.Empty;
            string InvoiceStatus = string.Empty;
            string LedgerSource = string.Empty;
            // Holds one carriage-return-delimited line taken from LedgerDescription while its four
            // tab fields are split off.
            string RedLit = string.Empty;
            // Set when any invoice test fails for the current group. It is cleared for each
            // invoice read, so a pass never carries over.
            bool PrintDetail = false;
            // One flag per section. Each flag makes its section header print once, and later
            // sections test the earlier flags to decide whether to print the separator line
            // RptLns[11] first.
            bool HdrPrinted1 = false;
            bool HdrPrinted2 = false;
            bool HdrPrinted3 = false;
            bool HdrPrinted4 = false;
            bool HdrPrinted5 = false;
            bool HdrPrinted6 = false;
            bool HdrPrinted7 = false;
            bool HdrPrinted8 = false;
            bool HdrPrinted9 = false;
            // acpinv.status as an integer, so it can be compared with the fixed codes in the
            // invoice checks.
            int InvoiceStatusCode = 0;
            // Per-group cash total in the payment passes. In the invoice checks it holds the
            // history total of one invoice.
            decimal TotalPayments = 0;
            decimal TotalDiscounts = 0;
            // Per-invoice payment totals built in the payment pass. It stays null until the first
            // acppmt row is read, and InvoicesPaid records whether it has been allocated.
            PaymentHistoryType[] ApHistory = null;
            // Filled by BuildArrayVoidedInvoicePayments. Null means no voided payments were
            // returned, and a non-null array is searched from index 1 just like ApHistory.
            PaymentHistoryType[] ApHistoryVoided = null;
            // acpinv record number taken from an acppmt row. It is the key used to find or add an
            // ApHistory slot.
            decimal RecordNumber = 0;
            // Highest used index of ApHistory or ApHistoryVoided, read just before each linear
            // search.
            int UpperBound = 0;
            // Slot found in ApHistory (IDX) or ApHistoryVoided (IDX2). Zero means not found,
            // because slot 0 is never filled.
            int IDX = 0;
            int IDX2 = 0;
            // It stays false when the payment pass reads no acppmt row. The invoice checks then
            // fall back to the no-history test alone.
            bool InvoicesPaid = false;                           // Array is populated flag
            // Set only when the voided-payment array comes back non-null.
            bool HasVoidedPayments = false;
            // Lowest positive lgrrec in lgrtrn. Every later query limits itself to lgrrec at or
            // above this value.
            decimal LastLedgerId = 0;
            // lgrtrn.srcnum of the first ledger line found for an invoice in the
            // missing-from-ledger pass.
            int SourceNumber = 0;
            // acpinv.refnum text. When it is non-empty, the invoice is excused from the no-history
            // tests.
            string ReferenceNumber = string.Empty;
            // Sum of acppmt.aplcrd for the current invoice. When it is non-zero, the invoice is
            // also excused from the no-history tests.
            decimal AppliedCredits = 0;
            // Replaced by a new builder holding a single comma before the payment pass. This first
            // instance and its empty append have no effect on what the EFT pass searches.
            StringBuilder ArchivedLgr = new StringBuilder();
            ArchivedLgr.Append(string.Empty);
            // Grouping keys for the repeated-record-number pass. Current is the key of the group
            // being read, and Next is the key of the row just fetched, or -1 at the end.
            decimal RecordNumberCurrent = 0;
            decimal RecordNumberNext = 0;
            // The same pair of grouping keys for the repeated-ledger-record pass.
            decimal LedgerIdCurrent = 0;
            decimal LedgerIdNext = 0;
            // LastLedgerId2 is the lgrrec of the payment group being collected in the EFT pass.
            // NextLedgerId is the key of the row just fetched, or -1 after the last row.
            decimal LastLedgerId2 = 0;
            decimal NextLedgerId = 0;
            // Returned by GetBottomDetailRows after each detail print and passed with BottomCount
            // to CodedReportMiracleWorker, which attaches drill-down links to those rows.
            string BottomRows = string.Empty;
            int BottomCount = 0;

            // Every exception is caught below and logged. Unexpected ones are wrapped before they
            // leave, so callers see only two exception types.
            try
            {
                // One connection serves every query and print call in the report. The using block
                // disposes it on every exit, including the early returns on cancel.
                using (Connection dbCommand = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Default Selections
                    if (ReportObjects.Selection1[1].Length == 0)
                    {
                        // Turning the stop light red before throwing tells the print pipeline to
                        // stop. No vendor means there is nothing to reconcile.
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        // This is caught by the CustomErrorException handler at the end, which
                        // logs it and throws it again.
                        throw new CustomErrorException("Vendor selection is required for this report.");
                    }

                    //  Reset the drilldown controller
                    mDrillDownController = drillDownController;

                    // Make sure we have all of our records
                    BldStr = "acpinv.invttl,acpinv.invbal,acpinv.amtpad,acpinv.dsctkn,acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status";
                    // Rpt_Chk_Scr runs on this field list before any query. A return of -1 makes
                    // the report stop here with the stop light red.
                    BldStr += ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";

                    // BldStr is passed by ref, and this method does not read it again after the
                    // call.
                    if (StandardReports.Rpt_Chk_Scr(ref BldStr) == -1)
                    {
                        // This return skips Rpt_End_Rpt and leaves RptHdr as it was on entry.
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The vendor selection is parsed once as a number. It is used as the ledger
                    // sub-account in the ledger queries and as the vendor number in the payables
                    // queries.
                    TmpStrt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[1]);

                    // RptKey begins as the whole header, so the first Rpt_Wid_Orp call sees it
                    // already matching RptHdr's starting text.
                    RptKey = GlobalValues.RptHdr;                   // Main header line
                    // RptCnt is eaten piece by piece by Str_Nxt_Str below, so it needs its own
                    // copy. RptKey and OrgHdr must keep the full header.
                    RptCnt = GlobalValues.RptHdr;                   // Consumed while counting the header lines
                    OrgHdr = GlobalValues.RptHdr;                   // Keep our original info

                    // The loop ends when RptCnt is empty. For example, a header of two lines whose
                    // third fields are 2 and 1 leaves LnCnt at 3.
                    while (RptCnt.Length > 0)
                    {
                        // Each header line carries its line count in the third tab field. Those
                        // counts are summed into LnCnt. The rest of the line up to CrtLnf is then
                        // dropped so the loop moves to the next header line.
                        LnCnt = (int)(LnCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptCnt, "\t")));
                        // The text returned here is not used. The call only advances RptCnt past
                        // the current header line.
                        TmpStr = MBString.Str_Nxt_Str(2, ref RptCnt, GlobalValues.CrtLnf);
                    }

                    // Only lgrrec is selected, so the converted row has its value at index 1.
                    string FieldsGLTR = "lgrtrn.lgrrec";
                    // Only the first row matters: the lowest positive lgrrec. Every later query
                    // starts from this ledger id. If lgrtrn has no such rows, LastLedgerId stays 0
                    // and all records from 0 upward are included.
                    string SelectStatementGLTR = "Select " + FieldsGLTR + " from lgrtrn Where lgrrec > 0 Order By lgrtrn.lgrrec";

                    // This preset size is replaced by whatever ConvertToStringArray returns.
                    string[] RetFldsGLTR = new string[2];
                    
                    // The whole result is read, but only its first row is used.
                    var resultGLTR = dbCommand.ReadData(SelectStatementGLTR);
                    var dataGLTR = resultGLTR.GetFieldData();
                    // With no rows, LastLedgerId keeps its initial 0.
                    if (dataGLTR.Count > 0)
                    {
                        RetFldsGLTR = MBString.ConvertToStringArray(dataGLTR[0]);
                        // RetFldsGLTR is read at index 1, so the array returned by
                        // ConvertToStringArray is treated as 1-based. Index 0 is never read
                        // anywhere in this method.
                        LastLedgerId = MBString.Str_Num_Val(RetFldsGLTR[1]);
                    }

                    // These totals must start at zero before the first grouped pass adds to them.
                    AmtPaid = 0;
                    PaymentTotal = 0;

                    #region LEDGER VERSUS INVOICES

                    // The order of this field list fixes the RetFldsGL indexes used below: 1
                    // debit, 2 credit, 3 lgrrec, 4 recnum, 5 srcnum, 6 status.
                    FieldsGL = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status";
                    // Ledger lines on the payables control account (LgrDed[6]) for this vendor's
                    // sub-account, with invoice sources 11–13. Source 26 rows are included only
                    // when they carry a vendor. Rows are grouped by lgrrec in the loop below,
                    // which relies on the rows for one lgrrec arriving next to each other. This
                    // query is ordered by lgrrec.
                    SelectStatementGL = "Select " + FieldsGL + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum" +
                        " where lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + TmpStrt.ToString() +
                        " And (lgrtrn.srcnum = 11 Or lgrtrn.srcnum = 12 Or lgrtrn.srcnum = 13 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) And lgrtrn.lgrrec >= " + LastLedgerId.ToString() + " Order By lgrtrn.lgrrec";

                    // This preset size is replaced by the converted row.
                    string[] RetFldsGL = new string[7];
                    
                    // All matching rows are loaded into memory at once. The loop below walks them
                    // by index.
                    var resultGL = dbCommand.ReadData(SelectStatementGL);
                    var dataGL = resultGL.GetFieldData();
                    if (dataGL.Count > 0)
                    {
                        // Print out the lines
                        int i = 0;
                        // i is advanced once per pass through the body, halfway down, so each row
                        // is added to AmtPaid exactly once.
                        while (i < dataGL.Count)
                        {
                            // This re-reads row i. It is the same row that the look-ahead at the
                            // bottom of the previous pass already converted.
                            RetFldsGL = MBString.ConvertToStringArray(dataGL[i]);

                            //  Keep the screen moving along
                            System.Windows.Forms.Application.DoEvents();

                            // The user can cancel during DoEvents. The header is cleared so a
                            // partial section header is not left behind for a later report.
                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // LedgerRecord keeps the group key while RetFldsGL is overwritten by
                            // the look-ahead below.
                            LedgerRecord = MBString.Str_Num_Val(RetFldsGL[3]);
                            // When a group has several rows, the recnum of its last row is the one
                            // printed.
                            TransactionRecord = MBString.Str_Num_Val(RetFldsGL[4]);

                            // This flag is declared inside the loop, so it is cleared for every
                            // row.
                            var HasSubledgerRecord = false;
                            // A source-26 ledger row that has a matching acppmt record is treated
                            // as a payment, not an invoice. It is left out of both the invoice
                            // total and the invoice comparison.
                            if (MBString.Str_Num_Val(RetFldsGL[5]) == 26)
                            {
                                // The lookup result is parsed as a number. An empty or zero result
                                // leaves the flag false, and any value above zero sets it.
                                if (MBString.Str_Num_Val(MiddleMan.GetField(dbCommand, "acppmt", "recnum", MBString.Str_Num_Val(RetFldsGL[3]).ToString(), "lgrrec")) > 0)
                                {
                                    HasSubledgerRecord = true;
                                }
                            }
                            // Only rows not treated as payments add to the group's ledger sum.
                            if (HasSubledgerRecord == false)
                            {
                                // Debit minus credit is added up over every line of the same
                                // lgrrec. For example, a 100.00 invoice posted as a 100.00 credit
                                // gives AmtPaid = -100.00. Only absolute values are compared
                                // later, so the sign does not matter.
                                AmtPaid += (MBString.Str_Num_Val(RetFldsGL[1]) - MBString.Str_Num_Val(RetFldsGL[2]));
                            }

                            // The source text is the source number, a dash, and the name read from
                            // the source table by that number. It is rebuilt for every row, so the
                            // group keeps its last row's value.
                            LedgerSource = MBString.Str_Num_Val(RetFldsGL[5]).ToString() + "-" + MiddleMan.GetField(dbCommand, "source", "srcnme", MBString.Str_Num_Val(RetFldsGL[5]).ToString(), "recnum");
                            // This is the text printed in the ledger-status column and parsed for
                            // the status tests below.
                            LedgerStatus = GetLedgerStatus(RetFldsGL[6]);

                            //Fetch Next Detail Record
                            i++;
                            // RetFldsGL now holds the next row only to find where this lgrrec
                            // group ends. At the top of the loop the same row is converted again.
                            // On the last row the current row is kept, and the i == Count test
                            // closes the group.
                            if (i < dataGL.Count) RetFldsGL = MBString.ConvertToStringArray(dataGL[i]);

                            // A row marked as a source-26 payment never reaches the group check
                            // below.
                            if (HasSubledgerRecord == false)
                            {
                                // The check runs once per lgrrec group, after the last line of
                                // that group.
                                if (MBString.Str_Num_Val(RetFldsGL[3]) != LedgerRecord || i == dataGL.Count)
                                {
                                    //Retrieve Additional Invoice Information

                                    Cmd = "acpinv.invttl,acpinv.invbal,acpinv.amtpad,acpinv.dsctkn,acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status";
                                    // Only invoices whose lgrrec equals the group key are
                                    // selected, and only the first one returned is examined.
                                    CmdAlt = "Select " + Cmd + " from acpinv where acpinv.lgrrec = " + LedgerRecord.ToString();

                                    // The nine-element preset is replaced on conversion. Index
                                    // order follows Cmd: 1 invttl, 2 invbal, 3 amtpad, 4 dsctkn, 5
                                    // lgrrec, 6 recnum, 7 invnum, 8 status.
                                    RetFlds = new string[9];
                                    var result = dbCommand.ReadData(CmdAlt);
                                    var data = result.GetFieldData();
                                    // With no invoice row for this lgrrec, the else branch prints
                                    // the ledger side alone.
                                    if (data.Count > 0)
                                    {
                                        RetFlds = MBString.ConvertToStringArray(data[0]);

                                        // Cleared per invoice, so one group's failed tests never
                                        // cause the next group to print.
                                        PrintDetail = false;

                                        InvoiceTotal = MBString.Str_Num_Val(RetFlds[1]);
                                        InvoiceBalance = MBString.Str_Num_Val(RetFlds[2]);
                                        InvoicePaid = MBString.Str_Num_Val(RetFlds[3]);
                                        InvoiceDiscount = MBString.Str_Num_Val(RetFlds[4]);

                                        // Expected balance = total − (paid + discount). For
                                        // example, 500 − (300 + 10) = 190. Any stored balance more
                                        // than half a cent away is reported.
                                        NetInvoiceBalance = InvoiceTotal - (InvoicePaid + InvoiceDiscount);
                                        // The tolerance 0.004M keeps differences of a tenth of a
                                        // cent or less from being reported. For example, a stored
                                        // 190.00 against a computed 190.01 is flagged.
                                        if (Math.Abs(InvoiceBalance - NetInvoiceBalance) > .004M)
                                        {
                                            PrintDetail = true;
                                        }

                                        // The invoice total must match the sum of the ledger lines
                                        // for this lgrrec in absolute value. A half-cent tolerance
                                        // absorbs rounding.
                                        if (Math.Abs(Math.Abs(InvoiceTotal) - Math.Abs(AmtPaid)) > .004M)
                                        {
                                            PrintDetail = true;
                                        }

                                        // The ledger status and the invoice status must agree.
                                        // Ledger status 1 must not go with invoice status 5, and
                                        // ledger status 3 must go with invoice status 5.
                                        if ((MBString.Str_Num_Val(LedgerStatus) == 1) && MBString.Str_Num_Val(RetFlds[8]) == 5)
                                        {
                                            PrintDetail = true;
                                        }
                                        // This pairs with the test above: ledger status 3 with any
                                        // invoice status other than 5 is a mismatch.
                                        if (MBString.Str_Num_Val(LedgerStatus) == 3 && (MBString.Str_Num_Val(RetFlds[8]) != 5))
                                        {
                                            PrintDetail = true;
                                        }

                                        // A zero status on either side is always flagged.
                                        // Str_Num_Val is applied to LedgerStatus, the text
                                        // returned by GetLedgerStatus.
                                        if (MBString.Str_Num_Val(LedgerStatus) == 0 || MBString.Str_Num_Val(RetFlds[8]) == 0)
                                        {
                                            PrintDetail = true;
                                        }

                                        // Several failed tests still print only one detail line
                                        // for the invoice.
                                        if (PrintDetail == true)
                                        {
                                            if (HdrPrinted1 == false)
                                            {
                                                // The section header is set into RptHdr first, so a
                                                // page break inside Rpt_Wid_Orp repeats it. When
                                                // RptKey ends up a different length from RptHdr, the
                                                // header lines are printed here by hand.
                                                GlobalValues.RptHdr = OrgHdr + RptLns[8] + GlobalValues.CrtLnf + RptLns[9] + GlobalValues.CrtLnf;

                                                // RptLns indexes 8, 9 and 10 are the header lines
                                                // and the detail line of this section. The call
                                                // updates RptKey and LnCnt.
                                                ReportUtilities.Rpt_Wid_Orp(dbCommand, "8,9,10", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                                // Equal lengths after Rpt_Wid_Orp means the header
                                                // lines are already in RptKey. A difference means
                                                // they still have to be printed below.
                                                if (RptKey.Length != GlobalValues.RptHdr.Length)
                                                {
                                                    // These calls use an empty field list and only a
                                                    // header template, so no RptUse value is placed into
                                                    // them.
                                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[8], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[9], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                }
                                                // It is set only after the header lines are out, so
                                                // a later section that tests this flag knows a
                                                // separator is due.
                                                HdrPrinted1 = true;
                                            }

                                            // invnum goes in slot 1. Slots 2 to 5 hold the invoice
                                            // amounts, formatted with the second Str_Fmt_Num
                                            // argument set to 0.
                                            RptUse[1] = RetFlds[6];
                                            RptUse[2] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                                            RptUse[3] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                                            RptUse[4] = MBString.Str_Fmt_Num(InvoiceDiscount, 0);
                                            RptUse[5] = MBString.Str_Fmt_Num(InvoiceBalance, 0);
                                            RptUse[6] = GetInvoiceStatus(RetFlds[8]);
                                            // Slots 7 and 8 link the line to the ledger
                                            // transaction and the ledger record. Slot 9 is the
                                            // group sum without its sign.
                                            RptUse[7] = TransactionRecord.ToString();
                                            RptUse[8] = LedgerRecord.ToString();
                                            RptUse[9] = MBString.Str_Fmt_Num(Math.Abs(AmtPaid), 0);
                                            RptUse[10] = LedgerStatus;
                                            RptUse[11] = LedgerSource;

                                            // Each entry in this field list maps to RptUse[1..11]
                                            // in order. Changing either the list or the slots
                                            // means changing both together.
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*invamt,acpinv*padamt,acpinv*crdamt,acpinv*balnce,acpinv*status,acpinv*glrrcd,acpinv*lgrrec,acpinv*glramt,acpinv*glstat,acpinv*source", RptLns[10], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                            // The detail template is followed by CrtLnf so it can
                                            // be matched against the rows just added to RptKey.
                                            BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                            // This adds drill-down links for the lines just
                                            // printed: one to the invoice and one to the ledger
                                            // transaction.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[10], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "", "", "", true);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[10], BottomRows, mDrillDownController, ref BottomCount, "lgrtrn.recnum", "acpinv*glrrcd", "", "", true);
                                        }
                                    }
                                    else
                                    {
                                        // This header block is the same as the one in the
                                        // found-invoice branch. Either branch may be the first to
                                        // print the section.
                                        if (HdrPrinted1 == false)
                                        {
                                            GlobalValues.RptHdr = OrgHdr + RptLns[8] + GlobalValues.CrtLnf + RptLns[9] + GlobalValues.CrtLnf;

                                            ReportUtilities.Rpt_Wid_Orp(dbCommand, "8,9,10", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                            if (RptKey.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[8], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[9], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }
                                            HdrPrinted1 = true;
                                        }

                                        // No payables invoice points at this ledger record. The
                                        // invoice columns are left blank, and only the ledger link
                                        // is added.
                                        RptUse[1] = "";
                                        // Slots 1 to 6 are cleared so no values from the previous
                                        // invoice line are printed.
                                        RptUse[2] = "";
                                        RptUse[3] = "";
                                        RptUse[4] = "";
                                        RptUse[5] = "";
                                        RptUse[6] = "";
                                        RptUse[7] = TransactionRecord.ToString();
                                        RptUse[8] = LedgerRecord.ToString();
                                        RptUse[9] = MBString.Str_Fmt_Num(Math.Abs(AmtPaid), 0);
                                        RptUse[10] = LedgerStatus;
                                        RptUse[11] = LedgerSource;

                                        // The same eleven-field list is used as for a matched
                                        // invoice, so both kinds of line share the RptLns[10]
                                        // layout.
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*invamt,acpinv*padamt,acpinv*crdamt,acpinv*balnce,acpinv*status,acpinv*glrrcd,acpinv*lgrrec,acpinv*glramt,acpinv*glstat,acpinv*source", RptLns[10], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        // Only the ledger link is added. Its last argument is
                                        // false, while the two-link case passes true.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[10], BottomRows, mDrillDownController, ref BottomCount, "lgrtrn.recnum", "acpinv*glrrcd", "", "", false);
                                    }

                                    // The running ledger amount is reset for the next lgrrec
                                    // group.
                                    AmtPaid = 0;
                                }
                            }
                        }
                    }

                    #endregion LEDGER VERSUS INVOICES

                    // The ledger-versus-invoice pass can leave AmtPaid non-zero, for example when
                    // its last row was a source-26 payment. It is cleared before payment groups
                    // start.
                    AmtPaid = 0;
                    PaymentTotal = 0;
                    // ArchivedLgr starts with a comma, so every id is stored as ",id,". The EFT
                    // section can then match a whole id and not a prefix, for example ",12," will
                    // not match ",123,".
                    ArchivedLgr = new StringBuilder(",");

                    #region PAYMENTS HISTORY

                    // There is no status field here. Status is filtered in the query, so
                    // RetFldsGL[5] is srcnum.
                    FieldsGL = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum";
                    // Payment sources, with status below 3. Grouping by lgrrec works the same way
                    // as in the invoice section.
                    SelectStatementGL = "Select " + FieldsGL + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum" +
                        " where lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + TmpStrt.ToString() +
                        " And (lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 14 Or lgrtrn.srcnum = 15 Or lgrtrn.srcnum = 25 Or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 26 And lgrtrn.vndnum > 0)) And lgrtrn.status < 3 And lgrtrn.lgrrec >= " + LastLedgerId.ToString() + " Order By lgrtrn.lgrrec";

                    // This preset size is replaced by each converted row.
                    RetFldsGL = new string[6];
                    var resultGL1 = dbCommand.ReadData(SelectStatementGL);
                    var dataGL1 = resultGL1.GetFieldData();
                    // With no payment rows, ApHistory stays null and InvoicesPaid stays false for
                    // the invoice checks.
                    if (dataGL1.Count > 0)
                    {
                        // Print out the lines
                        int i = 0;
                        // This uses the same read-ahead grouping as the ledger-versus-invoice
                        // pass. i advances once per pass through the body.
                        while (i < dataGL1.Count)
                        {
                            RetFldsGL = MBString.ConvertToStringArray(dataGL1[i]);

                            //  Keep the screen moving along
                            System.Windows.Forms.Application.DoEvents();

                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // This is the group key, kept while the look-ahead overwrites
                            // RetFldsGL.
                            LedgerRecord = MBString.Str_Num_Val(RetFldsGL[3]);
                            TransactionRecord = MBString.Str_Num_Val(RetFldsGL[4]);

                            // This flag is declared inside the loop, so it is cleared for every
                            // row.
                            var HasSubledgerRecord = false;
                            if (MBString.Str_Num_Val(RetFldsGL[5]) == 26)
                            {
                                // This check looks in acpinv, while the invoice section looked in
                                // acppmt. A source-26 row tied to an invoice is skipped here as
                                // not being a payment.
                                if (MBString.Str_Num_Val(MiddleMan.GetField(dbCommand, "acpinv", "recnum", MBString.Str_Num_Val(RetFldsGL[3]).ToString(), "lgrrec")) > 0)
                                {
                                    HasSubledgerRecord = true;
                                }
                            }
                            // Only rows counted as payments add to the group's ledger sum.
                            if (HasSubledgerRecord == false)
                            {
                                AmtPaid += (MBString.Str_Num_Val(RetFldsGL[1]) - MBString.Str_Num_Val(RetFldsGL[2]));
                            }

                            //Fetch Next Detail Record
                            i++;
                            // On the last row the buffer keeps the current row, so the i == Count
                            // test below closes the group.
                            if (i < dataGL1.Count) RetFldsGL = MBString.ConvertToStringArray(dataGL1[i]);

                            if (HasSubledgerRecord == false)
                            {
                                // This fires once per lgrrec group, after its last row, just as in
                                // the ledger-versus-invoice pass.
                                if (MBString.Str_Num_Val(RetFldsGL[3]) != LedgerRecord || i == dataGL1.Count)
                                {
                                    // The per-group payment totals and check lines are cleared
                                    // before this group's acppmt rows are read.
                                    PaymentTotal = 0;
                                    TotalPayments = 0;
                                    TotalDiscounts = 0;
                                    LedgerDescription = "";

                                    // Fetch the Payment History Information
                                    FieldsPmt = "acppmt.amount,acppmt.recnum,acppmt.chknum,acppmt.chkdte,acppmt.dsctkn,acppmt.aplcrd";
                                    // Every acppmt row posted under this lgrrec is read. They may
                                    // belong to several invoices.
                                    SelectStatementPmt = "Select " + FieldsPmt + " From acppmt Where acppmt.lgrrec = " + LedgerRecord.ToString();

                                    // Column order from FieldsPmt: 1 amount, 2 recnum, 3 chknum, 4
                                    // chkdte, 5 dsctkn, 6 aplcrd.
                                    RetFlds = new string[7];
                                    var resultPmt = dbCommand.ReadData(SelectStatementPmt);
                                    var dataPmt = resultPmt.GetFieldData();
                                    // With no acppmt rows, both totals stay 0 and
                                    // LedgerDescription stays empty. Any ledger sum above 0.004 in
                                    // absolute value is then a mismatch.
                                    foreach (var PmtRow in dataPmt)
                                    {
                                        RetFlds = MBString.ConvertToStringArray(PmtRow);
                                        TotalPayments += MBString.Str_Num_Val(RetFlds[1]);
                                        TotalDiscounts += MBString.Str_Num_Val(RetFlds[5]);
                                        // acppmt.recnum is the invoice record number used as the
                                        // ApHistory key.
                                        RecordNumber = MBString.Str_Num_Val(RetFlds[2]);

                                        // ApHistory is 1-based, and slot 0 is never used. The
                                        // first payment allocates slots 0..1. Each entry sums
                                        // payments, discounts and credits per acpinv record
                                        // number, for use in the invoice checks further down.
                                        if (!InvoicesPaid)
                                        {
                                            // Array.Resize on a null array creates a new one, here
                                            // of length 2. Slot 1 then takes this first payment.
                                            InvoicesPaid = true;
                                            Array.Resize(ref ApHistory, 2);
                                            ApHistory[1].RecNum = RecordNumber;
                                            ApHistory[1].TotalPayments = MBString.Str_Num_Val(RetFlds[1]);
                                            ApHistory[1].TotalDiscountsTaken = MBString.Str_Num_Val(RetFlds[5]);
                                            ApHistory[1].TotalCreditsTaken = MBString.Str_Num_Val(RetFlds[6]);
                                        }
                                        else
                                        {
                                            // This is the highest filled slot. All slots from 1 to
                                            // UpperBound hold entries.
                                            UpperBound = ApHistory.GetUpperBound(0);
                                            IDX = 0;
                                            // This is a linear search by invoice record number. A
                                            // match adds to the existing slot, and no match grows
                                            // the array by one slot.
                                            for (int Pos = 1; Pos <= UpperBound; Pos++)
                                            {
                                                // Record numbers are compared as decimals, so "12"
                                                // and "12.0" from the database count as the same
                                                // key.
                                                if (RecordNumber == ApHistory[Pos].RecNum)
                                                {
                                                    IDX = Pos;
                                                    break;
                                                }
                                            }
                                            // Check for NO MATCH, if IDX = 0 then no match
                                            if (IDX > 0)
                                            {
                                                ApHistory[IDX].TotalPayments += MBString.Str_Num_Val(RetFlds[1]);
                                                ApHistory[IDX].TotalDiscountsTaken += MBString.Str_Num_Val(RetFlds[5]);
                                                ApHistory[IDX].TotalCreditsTaken += MBString.Str_Num_Val(RetFlds[6]);
                                            }
                                            else
                                            {
                                                // Example: UpperBound 3 gives length 5, and the new
                                                // entry goes in slot 4.
                                                Array.Resize(ref ApHistory, UpperBound + 2);
                                                ApHistory[UpperBound + 1].RecNum = RecordNumber;
                                                ApHistory[UpperBound + 1].TotalPayments = MBString.Str_Num_Val(RetFlds[1]);
                                                ApHistory[UpperBound + 1].TotalDiscountsTaken = MBString.Str_Num_Val(RetFlds[5]);
                                                ApHistory[UpperBound + 1].TotalCreditsTaken = MBString.Str_Num_Val(RetFlds[6]);
                                            }
                                        }

                                        // The check lines are kept as
                                        // "chknum\tchkdte\trecnum\tamount\r" so they can be
                                        // printed one per report line after the summary line.
                                        LedgerDescription = LedgerDescription + RetFlds[3] + "\t" + RetFlds[4] + "\t" + MBString.Str_Num_Val(RetFlds[2]).ToString() + "\t" + MBString.Str_Num_Val(RetFlds[1]).ToString() + "\r";
                                    }

                                    // The payment side is cash plus discount. For example, 490
                                    // paid + 10 discount = 500, which must match the ledger amount
                                    // within half a cent.
                                    PaymentTotal = TotalPayments + TotalDiscounts;

                                    // Example: ledger sum -500.00 against 490 paid plus 10
                                    // discount gives 0, so nothing prints. A ledger sum of -510.00
                                    // gives a 10.00 difference, and the group prints.
                                    if (Math.Abs(Math.Abs((double)AmtPaid) - (Math.Abs((double)PaymentTotal))) > .004)
                                    {
                                        // The payment section header prints once, whichever of
                                        // this pass or the EFT pass finds the first mismatch.
                                        if (!HdrPrinted2)
                                        {
                                            // The separator is printed only when the
                                            // ledger-versus-invoice section printed something
                                            // above.
                                            if (HdrPrinted1 == true)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }

                                            // RptLns 1 to 3 are the header lines of the payment
                                            // section, and RptLns[4] is its detail line.
                                            GlobalValues.RptHdr = OrgHdr + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;

                                            // The list "1,2,3,4" covers the three header lines and
                                            // the detail line.
                                            ReportUtilities.Rpt_Wid_Orp(dbCommand, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                            if (RptKey.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[1], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[2], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[3], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }
                                            // The EFT pass tests this same flag, so it never
                                            // prints a second copy of this header.
                                            HdrPrinted2 = true;
                                        }

                                        // A new, smaller array is used for the payment layout.
                                        // Later sections write only slots 1..9, and those fit.
                                        RptUse = new string[11];

                                        // Reported payment transactions are recorded so the EFT
                                        // section does not report the same transaction a second
                                        // time.
                                        ArchivedLgr.Append(TransactionRecord.ToString() + ",");

                                        // Slot 1 is the transaction recnum, slot 2 the ledger
                                        // record, and slot 3 the signed ledger sum for the group.
                                        RptUse[1] = TransactionRecord.ToString();
                                        RptUse[2] = LedgerRecord.ToString();
                                        RptUse[3] = MBString.Str_Fmt_Num(AmtPaid, 0);

                                        // This loop consumes only the first check line. The while
                                        // exits because RedLit is emptied by the four reads. Any
                                        // remaining lines are printed below with the transaction
                                        // columns blank.
                                        RedLit = MBString.Str_Nxt_Str(1, ref LedgerDescription, "\r");
                                        while (RedLit.Length > 0)
                                        {
                                            // The four tab fields go in order: check number, check
                                            // date, invoice record number, amount.
                                            RptUse[4] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            RptUse[5] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            RptUse[6] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            RptUse[7] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        }

                                        // The seven names in this field list line up with
                                        // RptUse[1..7].
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        // After the summary line, two links are added: to the
                                        // ledger transaction through acppmt*glrcnm, and to the
                                        // invoice.
                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRows, mDrillDownController, ref BottomCount, "lgrtrn.recnum", "acppmt*glrcnm", "", "", true);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "", "", "", true);

                                        // Each remaining check line is printed with the first
                                        // three slots blank, so only the first line of a group
                                        // shows the transaction and ledger amount.
                                        while (LedgerDescription.Length > 0)
                                        {
                                            // This splits off the next carriage-return line. The
                                            // four reads below consume its tab fields.
                                            RedLit = MBString.Str_Nxt_Str(1, ref LedgerDescription, "\r");
                                            RptUse[1] = "";
                                            RptUse[2] = "";
                                            RptUse[3] = "";
                                            RptUse[4] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            RptUse[5] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            RptUse[6] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            RptUse[7] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                            BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                            // Continuation lines get only the invoice link,
                                            // because their transaction column is blank.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "", "", "", true);
                                        }
                                        // A subtotal of the payments is printed only when there is
                                        // something to total.
                                        if (PaymentTotal != 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(dbCommand, "5,6", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                            if (RptKey.Length != GlobalValues.RptHdr.Length)
                                            {
                                                // The RptLns[5] separator is printed by hand only
                                                // when Rpt_Wid_Orp left RptKey a different length
                                                // from RptHdr.
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[5], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }
                                            // Only slot 1 is filled for the subtotal, and its
                                            // field list has one entry.
                                            RptUse[1] = MBString.Str_Fmt_Num(PaymentTotal, 0);

                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv*pmtamt", RptLns[6], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            // This closing separator ends each printed payment
                                            // group.
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }
                                    }
                                    // The reset happens for every closed group, whether or not the
                                    // group was printed.
                                    AmtPaid = 0;
                                }
                            }
                        }
                    }
                    #endregion PAYMENTS HISTORY
                    

                    #region PAYMENTS VIA EFT
                    // lgrrec is added at index 7 so rows can be grouped. The other indexes match
                    // the payment pass: 1 amount, 2 recnum, 3 chknum, 4 chkdte, 5 dsctkn, 6
                    // aplcrd.
                    FieldsPmt = "acppmt.amount,acppmt.recnum,acppmt.chknum,acppmt.chkdte,acppmt.dsctkn,acppmt.aplcrd,acppmt.lgrrec";
                    // All payments of this vendor's invoices, ordered by lgrrec, so payments that
                    // share one ledger posting are next to each other and can be grouped below.
                    SelectStatementPmt = "Select " + FieldsPmt + " From acppmt,acpinv,acppmt inner join acpinv on acppmt.recnum = acpinv.recnum Where acpinv.vndnum = " + TmpStrt.ToString() + " And acppmt.lgrrec >= " + LastLedgerId.ToString() + " Order By acppmt.lgrrec";

                    // This preset size is replaced by each converted row.
                    RetFldsGL = new string[8];
                    var resultRetFldsAlt = dbCommand.ReadData(SelectStatementPmt);
                    var dataRetFldsAlt = resultRetFldsAlt.GetFieldData();

                    // With no rows, this pass prints nothing and the voided-payment step follows.
                    if (dataRetFldsAlt.Count > 0)
                    {
                        // Print out the lines
                        int i = 0;
                        // The inner loop advances i, so each outer pass handles one whole lgrrec
                        // group.
                        while (i < dataRetFldsAlt.Count)
                        {
                            // After the first group, this re-reads the row that the inner loop
                            // already converted as the start of the next group.
                            RetFldsGL = MBString.ConvertToStringArray(dataRetFldsAlt[i]);

                            //  Keep the screen moving along
                            System.Windows.Forms.Application.DoEvents();

                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // Cleared for each group, so check lines and totals never mix across
                            // ledger postings.
                            LedgerDescription = "";
                            TotalPayments = 0;
                            TotalDiscounts = 0;

                            // NextLedgerId is set equal to the group key so the inner loop runs at
                            // least once.
                            LastLedgerId2 = MBString.Str_Num_Val(RetFldsGL[7]);
                            NextLedgerId = LastLedgerId2;

                            // Rows are collected while lgrrec stays the same. Using -1 as the end
                            // marker ends the group on the last row, because lgrrec is never
                            // negative here. When the loop exits, RetFldsGL already holds the
                            // first row of the next group.
                            while (LastLedgerId2 == NextLedgerId)
                            {
                                // The line is built in the same tab layout as in the payment pass,
                                // so the same print loops can consume it.
                                LedgerDescription = LedgerDescription + RetFldsGL[3] + "\t" + RetFldsGL[4] + "\t" + MBString.Str_Num_Val(RetFldsGL[2]).ToString() + "\t" + MBString.Str_Num_Val(RetFldsGL[1]).ToString() + "\r";

                                TotalPayments += MBString.Str_Num_Val(RetFldsGL[1]);
                                // Only cash and discount are summed here. Applied credits in field
                                // 6 are not part of the payment total.
                                TotalDiscounts += MBString.Str_Num_Val(RetFldsGL[5]);

                                i++;
                                if (i < dataRetFldsAlt.Count)
                                {
                                    RetFldsGL = MBString.ConvertToStringArray(dataRetFldsAlt[i]);
                                    NextLedgerId = MBString.Str_Num_Val(RetFldsGL[7]);
                                }
                                else
                                {
                                    // This ends the inner loop after the last row, because no real
                                    // lgrrec equals -1.
                                    NextLedgerId = -1;
                                }
                            }

                            // Groups whose payments and discounts are both zero get no ledger
                            // lookup and print nothing.
                            if (TotalPayments != 0 || TotalDiscounts != 0)
                            {
                                FieldsGL = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                                // Only the vendor's lines on the control account under this one
                                // ledger record are summed.
                                SelectStatementGL = "Select " + FieldsGL + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + LastLedgerId2.ToString() + " And lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + TmpStrt.ToString();

                                // Column order from this FieldsGL: 1 debit, 2 credit, 3 lgrrec, 4
                                // recnum.
                                RetFlds = new string[5];
                                
                                var resultSelectStatementGL = dbCommand.ReadData(SelectStatementGL);
                                var resultSelectStatementGLList = resultSelectStatementGL.GetFieldData();
                                // The ledger side is rebuilt for this posting alone.
                                // TransactionRecord is the last row's recnum, and it is the key
                                // checked against ArchivedLgr.
                                AmtPaid = 0;
                                // If the ledger query returns no rows, TransactionRecord stays 0
                                // and AmtPaid stays 0. The group is then tested with a zero ledger
                                // side.
                                TransactionRecord = 0;
                                foreach (var GLRow in resultSelectStatementGLList)
                                {
                                    RetFlds = MBString.ConvertToStringArray(GLRow);
                                    // When several lines match, the last one read sets the recnum
                                    // that is printed and searched for in ArchivedLgr.
                                    TransactionRecord = MBString.Str_Num_Val(RetFlds[4]);

                                    AmtPaid += MBString.Str_Num_Val(RetFlds[1]) - MBString.Str_Num_Val(RetFlds[2]);
                                }

                                // This is computed the same way as in the payment pass, so both
                                // passes apply the same mismatch rule.
                                PaymentTotal = TotalPayments + TotalDiscounts;

                                // Only mismatches not already reported in the payment history
                                // section are printed. IndexOf + 1 == 0 means the ",id," was not
                                // found.
                                if (Math.Abs(Math.Abs((double)AmtPaid) - Math.Abs((double)PaymentTotal)) > .004 && ArchivedLgr.ToString().Length > 0 && ArchivedLgr.ToString().IndexOf("," + TransactionRecord.ToString() + ",") + 1 == 0)
                                {
                                    // This is the same payment-section header as in the payment
                                    // pass. It prints only if that pass printed nothing.
                                    if (!HdrPrinted2)
                                    {
                                        if (HdrPrinted1 == true)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        GlobalValues.RptHdr = OrgHdr + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;

                                        ReportUtilities.Rpt_Wid_Orp(dbCommand, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                        if (RptKey.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[1], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[2], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[3], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        HdrPrinted2 = true;
                                    }

                                    // A fresh array clears every slot from the previous group
                                    // before filling.
                                    RptUse = new string[11];

                                    RptUse[1] = TransactionRecord.ToString();
                                    // Slot 2 is the lgrrec the group was keyed on, not one read
                                    // from the ledger rows.
                                    RptUse[2] = LastLedgerId2.ToString();
                                    RptUse[3] = MBString.Str_Fmt_Num(AmtPaid, 0);

                                    // Only the first check line is split here. The rest print
                                    // below with the transaction columns blank.
                                    RedLit = MBString.Str_Nxt_Str(1, ref LedgerDescription, "\r");
                                    while (RedLit.Length > 0)
                                    {
                                        RptUse[4] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        RptUse[5] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        RptUse[6] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        RptUse[7] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                    }

                                    // The field list and template are the same as in the payment
                                    // pass, so EFT groups print with the same layout.
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                    BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                    // The first line gets both the ledger link and the invoice
                                    // link.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRows, mDrillDownController, ref BottomCount, "lgrtrn.recnum", "acppmt*glrcnm", "", "", true);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "", "", "", true);

                                    // Each further check line in this group is printed with slots
                                    // 1 to 3 blank.
                                    while (LedgerDescription.Length > 0)
                                    {
                                        RedLit = MBString.Str_Nxt_Str(1, ref LedgerDescription, "\r");
                                        RptUse[1] = "";
                                        RptUse[2] = "";
                                        RptUse[3] = "";
                                        RptUse[4] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        RptUse[5] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        RptUse[6] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        RptUse[7] = MBString.Str_Nxt_Str(1, ref RedLit, "\t");
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acppmt*glrcnm,acppmt*lgrrec,acppmt*glramt,acppmt.chknum,acppmt.chkdte,acpinv.recnum,acppmt*pmtamt", RptLns[4], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        // Continuation lines carry only the invoice link.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "", "", "", true);
                                    }

                                    // The subtotal and closing separator follow only when the
                                    // payment total is non-zero.
                                    if (PaymentTotal != 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(dbCommand, "5,6", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                        if (RptKey.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[5], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }
                                        // Slot 1 holds the group's cash plus discount, formatted
                                        // the same way as in the payment pass.
                                        RptUse[1] = MBString.Str_Fmt_Num(PaymentTotal, 0);

                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv*pmtamt", RptLns[6], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                    }
                                }
                            }
                        }
                    }
                    #endregion PAYMENTS VIA EFT

                    // Cleared before the voided history is fetched, so only the result of this
                    // call decides the value.
                    HasVoidedPayments = false;

                    // Fetch Voided Payment Information
                    BuildArrayVoidedInvoicePayments(dbCommand, TmpStrt, LastLedgerId, ref ApHistoryVoided);

                    // A non-null array is taken as containing voided payments. It is searched from
                    // slot 1 below.
                    if (ApHistoryVoided != null)
                    {
                        HasVoidedPayments = true;
                    }

                    // refnum is appended at index 9. The others are 1 invttl, 2 invbal, 3 amtpad,
                    // 4 dsctkn, 5 lgrrec, 6 recnum, 7 invnum, 8 status.
                    Cmd = "acpinv.invttl,acpinv.invbal,acpinv.amtpad,acpinv.dsctkn,acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.refnum";
                    // There is no ordering here, because each invoice is checked on its own.
                    CmdAlt = "Select " + Cmd + " from acpinv where acpinv.vndnum = " + TmpStrt.ToString() + " And acpinv.lgrrec >= " + LastLedgerId.ToString();
                    // This preset size is replaced by each converted row.
                    RetFlds = new string[10];
                    var resultFldsAlt = dbCommand.ReadData(CmdAlt);
                    var dataFldsAlt = resultFldsAlt.GetFieldData();
                    
                    // Each invoice is tested in turn. A line printed for it in the no-history
                    // section skips the remaining tests through continue.
                    foreach (var InvRow in dataFldsAlt)
                    {
                        RetFlds = MBString.ConvertToStringArray(InvRow);
                        //  Keep the screen moving along
                        System.Windows.Forms.Application.DoEvents();

                        // A cancel between invoices stops the report at once, with the header
                        // cleared.
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }

                        InvoiceTotal = MBString.Str_Num_Val(RetFlds[1]);
                        InvoiceBalance = MBString.Str_Num_Val(RetFlds[2]);
                        InvoicePaid = MBString.Str_Num_Val(RetFlds[3]);
                        InvoiceDiscount = MBString.Str_Num_Val(RetFlds[4]);
                        // The status code is cast to int for comparison with codes 4 and 5.
                        // InvoiceStatus is the display text of the same field.
                        InvoiceStatusCode = (int)MBString.Str_Num_Val(RetFlds[8]);
                        ReferenceNumber = RetFlds[9];
                        InvoiceStatus = GetInvoiceStatus(RetFlds[8]);

                        // Applied credits are summed per invoice, so they must start from zero for
                        // each one.
                        AppliedCredits = 0;
                        FieldsPmt = "acppmt.aplcrd";
                        // Credits applied against this invoice. Any applied credit excuses an
                        // invoice that has no payment history.
                        SelectStatementPmt = "Select " + FieldsPmt + " From acppmt Where acppmt.recnum = " + MBString.Str_Num_Val(RetFlds[6]).ToString() + " And acppmt.aplcrd <> 0";

                        // This preset size is replaced by each converted row. Only index 1,
                        // aplcrd, is read.
                        RetFldsGL = new string[2];
                        var resultCredits = dbCommand.ReadData(SelectStatementPmt);
                        var dataCredits = resultCredits.GetFieldData();

                        foreach (var CrdRow in dataCredits)
                        {
                            RetFldsGL = MBString.ConvertToStringArray(CrdRow);
                            // Several credit rows add up. For example, 25.00 and 10.00 give
                            // AppliedCredits = 35.00.
                            AppliedCredits += MBString.Str_Num_Val(RetFldsGL[1]);
                        }

                        // Invoices paid but without any payment history
                        if (!InvoicesPaid && !HasVoidedPayments)
                        {
                            // An invoice with nothing paid, no discount and status code other than
                            // 4 is not a candidate here.
                            if (InvoicePaid != 0 || InvoiceDiscount != 0 || InvoiceStatusCode == 4)
                            {
                                // Any one of status 5, a non-empty refnum or a non-zero applied
                                // credit excuses the invoice.
                                if (InvoiceStatusCode != 5 && ReferenceNumber.Length == 0 && AppliedCredits == 0)
                                {
                                    if (!HdrPrinted3)
                                    {
                                        // HdrPrinted4 is not tested here. When this branch runs
                                        // there is no history at all, so sections 4 and 5 have not
                                        // printed.
                                        if (HdrPrinted1 || HdrPrinted2)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        GlobalValues.RptHdr = OrgHdr + RptLns[16] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;

                                        ReportUtilities.Rpt_Wid_Orp(dbCommand, "16,17,18", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                        if (RptKey.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[16], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[17], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        HdrPrinted3 = true;
                                    }

                                    // recnum is printed in slot 1 and invnum in slot 2. It is the
                                    // reverse of the ledger-versus-invoice layout.
                                    RptUse[1] = MBString.Str_Num_Val(RetFlds[6]).ToString();
                                    RptUse[2] = RetFlds[7];
                                    RptUse[3] = InvoiceStatus;

                                    RptUse[4] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                                    RptUse[5] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                                    RptUse[6] = MBString.Str_Fmt_Num(InvoiceBalance, 0);
                                    // The six names match RptUse[1..6]. The paid column shows
                                    // amtpad and the last column shows invbal.
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[18], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                    BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                    // The link is keyed on acpinv.recnum, and the last argument is
                                    // false.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[18], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                    // An invoice reported here is not checked again by the later
                                    // tests.
                                    continue;
                                }
                            }
                        }

                        // An invoice reaches these tests only when some live or voided history
                        // exists. Otherwise nothing more is checked for it.
                        if (InvoicesPaid || HasVoidedPayments)
                        {
                            // Both indexes are cleared for each invoice, so a match from the
                            // previous invoice is never reused.
                            IDX = 0;
                            IDX2 = 0;
                            if (InvoicesPaid == true)
                            {
                                // The invoice's slot is looked up in the live and voided histories
                                // separately. Zero in either index means it was not found there.
                                UpperBound = ApHistory.GetUpperBound(0);
                                RecordNumber = MBString.Str_Num_Val(RetFlds[6]);
                                // This is a linear search over the slots filled in the payment
                                // pass. The first slot whose RecNum equals this invoice's recnum
                                // wins.
                                for (int Pos = 1; Pos <= UpperBound; Pos++)
                                {
                                    if (RecordNumber == ApHistory[Pos].RecNum)
                                    {
                                        IDX = Pos;
                                        break;
                                    }
                                }
                            }
                            if (HasVoidedPayments == true)
                            {
                                // ApHistoryVoided is non-null here because HasVoidedPayments is
                                // only set after a non-null return.
                                UpperBound = ApHistoryVoided.GetUpperBound(0);
                                RecordNumber = MBString.Str_Num_Val(RetFlds[6]);
                                for (int Pos = 1; Pos <= UpperBound; Pos++)
                                {
                                    if (RecordNumber == ApHistoryVoided[Pos].RecNum)
                                    {
                                        IDX2 = Pos;
                                        break;
                                    }
                                }
                            }
                            // Invoices with status 5 skip every history test below.
                            if (InvoiceStatusCode != 5)
                            {
                                // Invoices paid but not found in the payment history
                                if (IDX == 0 && IDX2 == 0)
                                {
                                    if (InvoicePaid != 0 || InvoiceDiscount != 0 || InvoiceStatusCode == 4)
                                    {
                                        if (ReferenceNumber.Length == 0 && AppliedCredits == 0)
                                        {
                                            if (!HdrPrinted3)
                                            {
                                                // Section 4 may already have printed for an earlier
                                                // invoice, so it is included in this separator test.
                                                if (HdrPrinted1 || HdrPrinted2 || HdrPrinted4)
                                                {
                                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                }

                                                // This is the same header text as the earlier
                                                // no-history branch, so both branches add to one
                                                // section.
                                                GlobalValues.RptHdr = OrgHdr + RptLns[16] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;

                                                ReportUtilities.Rpt_Wid_Orp(dbCommand, "16,17,18", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                                if (RptKey.Length != GlobalValues.RptHdr.Length)
                                                {
                                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[16], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[17], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                }

                                                HdrPrinted3 = true;
                                            }
                                            RptUse[1] = MBString.Str_Num_Val(RetFlds[6]).ToString();
                                            RptUse[2] = RetFlds[7];
                                            RptUse[3] = InvoiceStatus;

                                            RptUse[4] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                                            RptUse[5] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                                            RptUse[6] = MBString.Str_Fmt_Num(InvoiceBalance, 0);
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[18], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                            BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[18], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                            // The history tests below are skipped, because without
                                            // a history slot they would compare against zero.
                                            continue;
                                        }
                                    }
                                }

                                // Invoices whose amount paid differs from the payment history
                                TotalPayments = 0;
                                // The totals are rebuilt from history slots only. Zero in both
                                // indexes leaves them at 0.
                                TotalDiscounts = 0;
                                if (IDX > 0)
                                {
                                    TotalPayments = ApHistory[IDX].TotalPayments;
                                    TotalDiscounts = ApHistory[IDX].TotalDiscountsTaken;
                                }
                                // Voided totals are added on top of the live ones. For example,
                                // live 200 plus voided 100 gives 300, which is compared with
                                // amtpad.
                                if (IDX2 > 0)
                                {
                                    TotalPayments += ApHistoryVoided[IDX2].TotalPayments;
                                    TotalDiscounts += ApHistoryVoided[IDX2].TotalDiscountsTaken;
                                }

                                // Only cash payments are compared with amtpad. Discounts are not
                                // part of this check.
                                if (Math.Abs((double)TotalPayments - (double)InvoicePaid) > .004)
                                {
                                    if (!HdrPrinted4)
                                    {
                                        // Section 3 is tested here because it can print before
                                        // section 4 within the same invoice loop.
                                        if (HdrPrinted1 || HdrPrinted2 || HdrPrinted3)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        GlobalValues.RptHdr = OrgHdr + RptLns[19] + GlobalValues.CrtLnf + RptLns[20] + GlobalValues.CrtLnf;

                                        ReportUtilities.Rpt_Wid_Orp(dbCommand, "19,20,21", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                        if (RptKey.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[19], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[20], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        HdrPrinted4 = true;
                                    }

                                    // Slot 6 holds the history total, not the balance, so the line
                                    // shows amtpad beside what the history adds up to.
                                    RptUse[1] = MBString.Str_Num_Val(RetFlds[6]).ToString();
                                    RptUse[2] = RetFlds[7];
                                    RptUse[3] = InvoiceStatus;

                                    RptUse[4] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                                    RptUse[5] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                                    RptUse[6] = MBString.Str_Fmt_Num(TotalPayments, 0);

                                    // The last field name, acppmt*ttlpad, labels the history total
                                    // column in this layout.
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acppmt*ttlpad", RptLns[21], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                    BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[21] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                    // The link is keyed on the invoice record number.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[21], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                }

                                // Invoices fully paid with a zero balance whose status is not closed
                                if (Math.Abs((double)TotalPayments) > 0 && Math.Abs((double)InvoicePaid) > 0 && InvoiceBalance == 0 && Math.Abs(InvoiceTotal) - Math.Abs(TotalPayments) - Math.Abs(TotalDiscounts) == 0 && InvoiceStatusCode != 4)
                                {
                                    if (!HdrPrinted5)
                                    {
                                        // Separator test: any of sections 1 to 4 printed earlier.
                                        if (HdrPrinted1 || HdrPrinted2 || HdrPrinted3 || HdrPrinted4)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        GlobalValues.RptHdr = OrgHdr + RptLns[22] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;

                                        ReportUtilities.Rpt_Wid_Orp(dbCommand, "22,17,18", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                        if (RptKey.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[22], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[17], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        }

                                        HdrPrinted5 = true;
                                    }

                                    RptUse[1] = MBString.Str_Num_Val(RetFlds[6]).ToString();
                                    RptUse[2] = RetFlds[7];
                                    RptUse[3] = InvoiceStatus;

                                    RptUse[4] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                                    RptUse[5] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                                    RptUse[6] = MBString.Str_Fmt_Num(InvoiceBalance, 0);

                                    // The balance printed here is always 0, because the test above
                                    // requires it.
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[18], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                    BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[18], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                }
                            }
                        }
                    }

                    // This field order differs from the earlier invoice query: 1 lgrrec, 2 recnum,
                    // 3 invnum, 4 status, 5 invttl, 6 invbal, 7 amtpad.
                    Cmd = "acpinv.lgrrec,acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.invttl,acpinv.invbal,acpinv.amtpad";
                    // These are the same invoices as the previous pass, read again with the new
                    // column order.
                    CmdAlt = "Select " + Cmd + " from acpinv where acpinv.vndnum = " + TmpStrt.ToString() + " And acpinv.lgrrec >= " + LastLedgerId.ToString();
                    // This preset size is replaced by each converted row.
                    RetFlds = new string[9];
                    
                    var result2 = dbCommand.ReadData(CmdAlt);
                    var data2 = result2.GetFieldData();

                    #region Invoices missing from Ledger
                    // Each invoice is checked for ledger lines under its own lgrrec, one query per
                    // invoice.
                    foreach (var InvRow in data2)
                    {
                        RetFlds = MBString.ConvertToStringArray(InvRow);
                        //  Keep the screen moving along
                        System.Windows.Forms.Application.DoEvents();

                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }

                        // Indexes 5 to 7 follow this query's order, not the earlier invoice
                        // query's.
                        InvoiceTotal = MBString.Str_Num_Val(RetFlds[5]);
                        InvoiceBalance = MBString.Str_Num_Val(RetFlds[6]);
                        InvoicePaid = MBString.Str_Num_Val(RetFlds[7]);

                        InvoiceStatusCode = (int)MBString.Str_Num_Val(RetFlds[4]);
                        InvoiceStatus = GetInvoiceStatus(RetFlds[4]);

                        // The invoice's own lgrrec is used as the ledger key for the lookup below.
                        LedgerRecord = MBString.Str_Num_Val(RetFlds[1]);

                        // Column order: 1 lgrrec, 2 recnum, 3 srcnum, 4 status, 5 dbtamt, 6
                        // crdamt.
                        FieldsGL = "lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status,lgtnln.dbtamt,lgtnln.crdamt";
                        // The query is filtered to the control account and this vendor's
                        // sub-account, so ledger lines posted elsewhere count as missing.
                        SelectStatementGL = "Select " + FieldsGL + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + LedgerRecord.ToString() + " And lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + " And lgtnln.subact = " + TmpStrt.ToString();

                        // This preset size is replaced by the converted first row.
                        RetFldsGL = new string[7];
                        var resultSelectStatementGL = dbCommand.ReadData(SelectStatementGL);
                        var resultSelectStatementGLList = resultSelectStatementGL.GetFieldData();

                        // No ledger lines on the control account for this invoice's lgrrec. The
                        // invoice never reached the ledger.
                        if (resultSelectStatementGLList.Count == 0)
                        {
                            if (!HdrPrinted6)
                            {
                                // Each section prints the separator line RptLns[11] only when an
                                // earlier section was printed. HdrPrinted4 is not in this list.
                                if (HdrPrinted1 || HdrPrinted2 || HdrPrinted3 || HdrPrinted5 || HdrPrinted7)
                                {
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                }

                                GlobalValues.RptHdr = OrgHdr + RptLns[23] + GlobalValues.CrtLnf + RptLns[31] + GlobalValues.CrtLnf;

                                ReportUtilities.Rpt_Wid_Orp(dbCommand, "23,31,32", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                if (RptKey.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[23], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[31], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                }

                                HdrPrinted6 = true;
                            }

                            // Slot 1 is recnum, slot 2 is lgrrec, slot 3 is invnum and slot 4 is
                            // the status text.
                            RptUse[1] = MBString.Str_Num_Val(RetFlds[2]).ToString();
                            RptUse[2] = MBString.Str_Num_Val(RetFlds[1]).ToString();
                            RptUse[3] = RetFlds[3];
                            RptUse[4] = InvoiceStatus;

                            RptUse[5] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                            RptUse[6] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                            RptUse[7] = MBString.Str_Fmt_Num(InvoiceBalance, 0);

                            // The seven names match RptUse[1..7] of this layout.
                            ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv.invbal", RptLns[32], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                            BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[32] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                            // Only an invoice link is added, because there is no ledger
                            // transaction to point at.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[32], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                        }
                        else
                        {
                            // Only the first ledger line returned is examined, so source and
                            // status come from that row.
                            RetFldsGL = MBString.ConvertToStringArray(resultSelectStatementGLList[0]);

                            // The source number is cast to int for the list of allowed sources in
                            // the test below.
                            SourceNumber = (int)MBString.Str_Num_Val(RetFldsGL[3]);
                            // && binds tighter than ||. Sources below 11 are always flagged. Above
                            // 13, only sources not in 25, 26, 29 and 34 are flagged. Sources 11–13
                            // pass.
                            if (SourceNumber < 11 || SourceNumber > 13 && SourceNumber != 25 && SourceNumber != 26 && SourceNumber != 29 && SourceNumber != 34)
                            {
                                // Ledger transaction posted from an unexpected source
                                if (!HdrPrinted7)
                                {
                                    if (HdrPrinted1 || HdrPrinted2 || HdrPrinted3 || HdrPrinted5 || HdrPrinted6)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                    }

                                    // This header is set before the first detail line of the
                                    // section.
                                    GlobalValues.RptHdr = OrgHdr + RptLns[24] + GlobalValues.CrtLnf + RptLns[25] + GlobalValues.CrtLnf;

                                    ReportUtilities.Rpt_Wid_Orp(dbCommand, "24,25,26", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                    if (RptKey.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[24], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[25], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                    }

                                    HdrPrinted7 = true;
                                }

                                // Slot 1 is recnum, then invnum, status text, total and paid.
                                // Slots 6 to 9 hold the ledger side.
                                RptUse[1] = MBString.Str_Num_Val(RetFlds[2]).ToString();
                                RptUse[2] = RetFlds[3];
                                RptUse[3] = InvoiceStatus;

                                RptUse[4] = MBString.Str_Fmt_Num(InvoiceTotal, 0);
                                RptUse[5] = MBString.Str_Fmt_Num(InvoicePaid, 0);
                                // Only the first ledger line is examined. RptUse[6] is its recnum,
                                // and RptUse[8] is built from RetFldsGL[4].
                                RptUse[6] = RetFldsGL[2];
                                // Slot 7 is the invoice's lgrrec, parsed from the acpinv row.
                                RptUse[7] = MBString.Str_Num_Val(RetFlds[1]).ToString();
                                RptUse[8] = GetLedgerStatus(RetFldsGL[4]);
                                // The source is shown as its number, a dash and the name from the
                                // source table, the same form as in the ledger-versus-invoice
                                // pass.
                                RptUse[9] = MBString.Str_Num_Val(RetFldsGL[3]).ToString() + "-" + MiddleMan.GetField(dbCommand, "source", "srcnme", MBString.Str_Num_Val(RetFldsGL[3]).ToString(), "recnum");

                                // The nine names match RptUse[1..9].
                                ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv.invnum,acpinv*status,acpinv*invttl,acpinv.amtpad,acpinv*glrrcd,acpinv*lgrrec,acpinv*glstat,acpinv*source", RptLns[26], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[26] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                // Two links are added, to the invoice and to the ledger
                                // transaction through acpinv*glrrcd, both with the last argument
                                // true.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[26], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", true);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[26], BottomRows, mDrillDownController, ref BottomCount, "lgrtrn.recnum", "acpinv*glrrcd", "", "", true);
                            }
                        }
                    }
                    #endregion Invoices missing from Ledger

                    #region Duplicate Invoices

                    // This pass and the next read only identity fields: 1 recnum, 2 invnum, 3
                    // status, 4 lgrrec.
                    Cmd = "acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.lgrrec";
                    // Ordered by record number, so duplicate invoice records are next to each
                    // other.
                    CmdAlt = "Select " + Cmd + " from acpinv where acpinv.vndnum = " + TmpStrt.ToString() + " And acpinv.lgrrec >= " + LastLedgerId.ToString() + " Order By acpinv.recnum";

                    // This preset size is replaced by each converted row.
                    RetFldsGL = new string[5];
                    var resultisInvoiceVendor = dbCommand.ReadData(CmdAlt);
                    var dataisInvoiceVendor = resultisInvoiceVendor.GetFieldData();
                    // With no invoices, neither grouping pass prints anything.
                    if (dataisInvoiceVendor.Count > 0)
                    {
                        // Print out the lines
                        int i = 0;
                        // The inner loop advances i, so each outer pass covers one run of equal
                        // record numbers.
                        while (i < dataisInvoiceVendor.Count)
                        {
                            // Each run starts by reading its first row. After the first run, this
                            // row is the one that ended the previous run.
                            RetFldsGL = MBString.ConvertToStringArray(dataisInvoiceVendor[i]);
                            //  Keep the screen moving along
                            System.Windows.Forms.Application.DoEvents();

                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // Current is the run key. Next starts equal so the inner loop runs at
                            // least once.
                            RecordNumberCurrent = MBString.Str_Num_Val(RetFldsGL[1]);
                            RecordNumberNext = RecordNumberCurrent;
                            // Same grouping pattern: RptUse keeps the previous row. On a repeat,
                            // both the previous and the current row are printed. When three or
                            // more rows share the key, the middle rows are printed twice.
                            while (RecordNumberCurrent == RecordNumberNext)
                            {
                                // The slots are filled from the current row before the look-ahead
                                // overwrites RetFldsGL, so RptUse always holds the previous row
                                // when a repeat is found.
                                RptUse[1] = MBString.Str_Num_Val(RetFldsGL[1]).ToString();
                                RptUse[2] = MBString.Str_Num_Val(RetFldsGL[4]).ToString();
                                RptUse[3] = RetFldsGL[2];
                                RptUse[4] = GetInvoiceStatus(RetFldsGL[3]);

                                // Example: recnums 7, 7, 8 read row 1 (key 7), see a repeat at row
                                // 2 and print both, then see 8 and end the run.
                                i++;
                                if (i == dataisInvoiceVendor.Count)
                                {
                                    // After the last row there is no look-ahead. -1 ends the run,
                                    // since no record number equals it.
                                    RecordNumberNext = -1;
                                }
                                else
                                {
                                    RetFldsGL = MBString.ConvertToStringArray(dataisInvoiceVendor[i]);
                                    // RecordNumberNext still equals the run key here, so this
                                    // compares the fetched row with the run.
                                    if (MBString.Str_Num_Val(RetFldsGL[1]) == RecordNumberNext)
                                    {
                                        if (!HdrPrinted8)
                                        {
                                            // This separator test leaves out section 4, just as
                                            // the tests for sections 6 and 7 do.
                                            if (HdrPrinted1 || HdrPrinted2 || HdrPrinted3 || HdrPrinted5 || HdrPrinted6 || HdrPrinted7)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }

                                            GlobalValues.RptHdr = OrgHdr + RptLns[27] + GlobalValues.CrtLnf + RptLns[28] + GlobalValues.CrtLnf;

                                            ReportUtilities.Rpt_Wid_Orp(dbCommand, "27,28,29", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                            if (RptKey.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[27], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[28], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }

                                            HdrPrinted8 = true;
                                        }

                                        // This prints the previous row, still held in RptUse.
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);

                                        // The slots are refilled from the repeating row just
                                        // fetched, which is then printed as the second line of the
                                        // pair.
                                        RptUse[1] = MBString.Str_Num_Val(RetFldsGL[1]).ToString();
                                        RptUse[2] = MBString.Str_Num_Val(RetFldsGL[4]).ToString();
                                        RptUse[3] = RetFldsGL[2];
                                        RptUse[4] = GetInvoiceStatus(RetFldsGL[3]);

                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                    }
                                    else
                                    {
                                        // A different key ends the run. The outer loop then starts
                                        // the next run from row i, which RetFldsGL already holds.
                                        RecordNumberNext = MBString.Str_Num_Val(RetFldsGL[1]);
                                    }
                                }
                            }
                        }
                    }

                    // These are the same columns as the previous pass. Only the ordering changes.
                    Cmd = "acpinv.recnum,acpinv.invnum,acpinv.status,acpinv.lgrrec";
                    // The second pass groups by lgrrec to find several invoices sharing one ledger
                    // record.
                    CmdAlt = "Select " + Cmd + " from acpinv where acpinv.vndnum = " + TmpStrt.ToString() + " And acpinv.lgrrec >= " + LastLedgerId.ToString() + " Order By acpinv.lgrrec";

                    // This preset size is replaced by each converted row.
                    RetFldsGL = new string[5];
                    var resultVendor = dbCommand.ReadData(CmdAlt);
                    var dataVendor = resultVendor.GetFieldData();

                    if (dataVendor.Count > 0)
                    {
                        // Print out the lines
                        int i = 0;
                        // This uses the same run-grouping pattern as the record-number pass, keyed
                        // on lgrrec at index 4.
                        while (i < dataVendor.Count)
                        {
                            // Each run starts from row i, which is the row that ended the previous
                            // run.
                            RetFldsGL = MBString.ConvertToStringArray(dataVendor[i]);

                            //  Keep the screen moving along
                            System.Windows.Forms.Application.DoEvents();

                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // LedgerIdCurrent is the run key and stays fixed while the run is
                            // read.
                            LedgerIdCurrent = MBString.Str_Num_Val(RetFldsGL[4]);
                            LedgerIdNext = LedgerIdCurrent;
                            while (LedgerIdCurrent == LedgerIdNext)
                            {
                                RptUse[1] = MBString.Str_Num_Val(RetFldsGL[1]).ToString();
                                // Slot 2 takes the run key directly. Every row in the run shares
                                // that lgrrec.
                                RptUse[2] = LedgerIdCurrent.ToString();
                                RptUse[3] = RetFldsGL[2];
                                RptUse[4] = GetInvoiceStatus(RetFldsGL[3]);

                                i++;
                                if (i == dataVendor.Count)
                                {
                                    // After the last row, -1 ends the run, since no lgrrec equals
                                    // it.
                                    LedgerIdNext = -1;
                                }
                                else
                                {
                                    RetFldsGL = MBString.ConvertToStringArray(dataVendor[i]);
                                    // A repeated lgrrec means two or more invoices point at one
                                    // ledger record.
                                    if (MBString.Str_Num_Val(RetFldsGL[4]) == LedgerIdNext)
                                    {
                                        if (!HdrPrinted9)
                                        {
                                            // Section 9 adds section 8 to its separator test,
                                            // because duplicates by record number print just
                                            // before it.
                                            if (HdrPrinted1 || HdrPrinted2 || HdrPrinted3 || HdrPrinted5 || HdrPrinted6 || HdrPrinted7 || HdrPrinted8)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[11], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }

                                            GlobalValues.RptHdr = OrgHdr + RptLns[30] + GlobalValues.CrtLnf + RptLns[28] + GlobalValues.CrtLnf;

                                            ReportUtilities.Rpt_Wid_Orp(dbCommand, "30,28,29", RptLns, GlobalValues.RptHdr, ref RptKey, ref LnCnt);

                                            if (RptKey.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[30], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(dbCommand, "", RptLns[28], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);
                                            }

                                            HdrPrinted9 = true;
                                        }

                                        // This prints the earlier invoice of the pair, still held
                                        // in RptUse.
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);

                                        // This refills from the invoice just fetched and prints it
                                        // as the second line.
                                        RptUse[1] = MBString.Str_Num_Val(RetFldsGL[1]).ToString();
                                        RptUse[2] = MBString.Str_Num_Val(RetFldsGL[4]).ToString();
                                        RptUse[3] = RetFldsGL[2];
                                        RptUse[4] = GetInvoiceStatus(RetFldsGL[3]);
                                        ReportUtilities.Rpt_Usg_Str(dbCommand, "acpinv.recnum,acpinv*lgrrec,acpinv.invnum,acpinv*status", RptLns[29], RptUse, ref RptKey, ref LnCnt, ref GlobalValues.RptHdr);

                                        BottomRows = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, RptKey, ref BottomCount);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], BottomRows, mDrillDownController, ref BottomCount, "acpinv.recnum", "acpinv.recnum", "", "", false);
                                    }
                                    else
                                    {
                                        // A new lgrrec ends the run, and the outer loop starts the
                                        // next one from row i.
                                        LedgerIdNext = MBString.Str_Num_Val(RetFldsGL[4]);
                                    }
                                }
                            }
                        }
                    }
                    #endregion Duplicate Invoices

                    // Closing the report prints the totals. The header is restored so the next
                    // report starts from the original header text.
                    ReportUtilities.Rpt_End_Rpt(dbCommand, ref RptKey);                 // Complete the Report, print totals
                    // This restore is reached only on normal completion. Cancel paths clear RptHdr
                    // instead.
                    GlobalValues.RptHdr = OrgHdr;                                 // Load up original header line
                }
            }

            #region Error Handling

            catch (CustomErrorException ex)
            {
                // The exception is logged and thrown again, so the caller still receives a
                // CustomErrorException.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                // This lets a NoRecordsFoundException from a called helper reach the caller as
                // that type, after logging.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged first. It then leaves as a new CustomErrorException
                // that carries only the original message text.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Errors that were not expected are wrapped with the report name, so every error
                // leaves this method as a CustomErrorException or a NoRecordsFoundException.
                throw new CustomErrorException("Error in Rpt01060021. " + ex.Message);
            }

            #endregion Error Handling
        }
    }
}
