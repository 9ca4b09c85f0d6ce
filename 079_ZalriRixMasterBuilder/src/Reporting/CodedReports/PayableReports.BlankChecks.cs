/*
 * Prints accounts-payable checks on blank stock: it asks for the starting number, date and cash
 * account, then reads the set-to-pay invoices through the report query and groups them into
 * checks. It works in two passes over parallel 1-based arrays. The first pass validates each
 * invoice and builds one check per vendor, per invoice for separate-check vendors, and per
 * second-payee split. The second pass renders each check's stub lines and amount fields through
 * GlobalValues.VarDta and ReportUtilities, and records one tab-separated posting line per check
 * number. After printer output, the PostChecks dialog decides through GlobalConstants.ChkAsg which
 * printed checks are posted to the ledger inside a single transaction.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using System.Linq;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;


namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayableReports
    {

        /// <summary>
        /// RptLns[1] is rendered as the stub header, RptLns[2] as each regular detail row and
        /// RptLns[3] as the closing detail row; its third tab field also sets the stub row height.
        /// The method returns nothing; every early exit sets PrintingStopLight.IsRed so the caller
        /// stops printing.
        /// </summary>
        public static void Rpt04030523(string[] RptLns)
        {
            // One connection serves every lookup, the reservation pass and the posting
            // transaction, and is disposed when the method exits by any path.
            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string checkNumber = string.Empty;
                string postLine = string.Empty;
                string amountText = string.Empty;
                string amountDigits = string.Empty;
                string overflowLines = string.Empty;
                int stubLine = 0;
                int pagePosition = 0;
                string pageBuffer = string.Empty;
                int lineCount = 0;
                string paidList = string.Empty;
                decimal discountTotal = 0;
                decimal checkTotal = 0;
                string secondPayee = string.Empty;
                string vendorName = string.Empty;
                string remitName = string.Empty;
                int moreLines = 0;
                string payeeSuffix = string.Empty;
                string checkLines = string.Empty;
                int postCount = 0;
                string existingChecks = string.Empty;
                string ledgerFields = string.Empty;
                // Record number of the last invoice handled; rows that repeat it, as a join can
                // produce, are skipped in the first pass.
                decimal lastInvoice = 0;
                // Counts checks for the reminder prompt, including extra stub-overflow forms,
                // while storedCount below counts only the entries stored in the check arrays.
                int checkCount = 0;
                int storedCount = 0;
                System.Text.StringBuilder sbc;
                decimal splitAmount = 0;
                string payeeFields = string.Empty;
                decimal remainingPay = 0;
                decimal openBalance = 0;
                decimal paymentTotal = 0;
                string vendorLines = string.Empty;
                int checkLine = 0;
                decimal vendorTotal = 0;
                decimal currentVendor = 0;
                decimal discountTaken = 0;
                decimal amountPaid = 0;
                decimal invoiceTotal = 0;
                string invoiceFields = string.Empty;
                decimal invoiceRecord = 0;
                int separateCheck = 0;
                decimal vdr = 0;
                int pct = 0;
                int cgi = 0;
                String bdy = string.Empty;
                int amp = 0;
                int vln = 0;
                int pcn = 0;
                String hdr = string.Empty;
                String hld = string.Empty;
                int nameColumn = 0;
                int vendorColumn = 0;
                int invoiceColumn = 0;
                int paymentColumn = 0;
                int discountColumn = 0;
                int act = 0;
                int iFieldCount = 0;
                string whereFields = string.Empty;
                string calcFields = string.Empty;
                string checkFields = string.Empty;
                string selectFields = string.Empty;
                int fromPos = 0;
                string sqlBody = string.Empty;
                decimal startNumber = 0;
                string accountText = string.Empty;
                string accountName = string.Empty;
                int accountType = 0;
                decimal cashAccount = 0;
                string payeeName = string.Empty;

                // Default wording; the Canadian edition swaps these four strings below so every
                // message reads cheque and chequing.
                string ttx = "check";
                string tyt = "Check";
                string bst = "Checking";
                string ckb = "checking";

                // Slots 1 to 11 are used, and index 0 is left unused. The dialog fills 1 (start
                // number or "Cancel"), 2 and 11 (date); 3 to 10 are set per check before each page
                // is closed.
                GlobalValues.VarDta = new String[12];
                // Parallel arrays indexed from 1 to storedCount, one entry per check. They hold
                // the tab-joined detail lines, the vendor number, the second payee name (empty for
                // none) and the amount; slot 0 stays unused.
                decimal[] checkVendors = null;
                string[] checkPayees = null;
                decimal[] checkAmounts = null;
                string[] checkDetails = null;
                string[] payeeRow = new string[3];
                // Names the eleven check variables, matched by position to VarDta slots 1 to 11,
                // that the check layout can print.
                GlobalValues.VarLst = "ChkNbr[*],ChkDat[*],ChkTot[*],ChkTotAst[*],ChkNmc[*],ChkAmc[*],ChkSpl[*],ScdPye[*],Payees[*],Check21Amt[*],ChqFmt[*]";

                var DlgBox = Forms.Common.CheckPrintingVariables.DefInstance;

                // Zero means no check number has been assigned yet; each printed check raises it
                // to the next unused number, and the PostChecks dialog can overwrite it before
                // posting.
                GlobalConstants.ChkAsg = 0;
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.CAN_CORE)
                {
                    ttx = "cheque";
                    tyt = "Cheque";
                    bst = "Chequing";
                    ckb = "chequing";
                }

                // Set just before the dialog opens so it takes its general-ledger setting; the
                // dialog returns its entries through VarDta and GlobalConstants.DlgTxt.
                GlobalConstants.ShwGnrlAct = -1;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(DlgBox, 1);

                // The dialog reports cancellation by writing "Cancel" into the start-number slot,
                // so the slot is cleared before stopping.
                if (GlobalValues.VarDta[1] == "Cancel")
                {
                    GlobalValues.VarDta[1] = "";
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // Start number, date and cash account must all be given; an empty value in any one
                // of them stops the run before the database is touched.
                if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Starting " + ttx + " number, " + ttx + " date and " + ckb + " account are required!");
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                cashAccount = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.DlgTxt);
                // DlgTxt is cleared once read so a later dialog does not see a leftover account
                // number.
                GlobalConstants.DlgTxt = "";

                // Looks up the account type of the entered ledger record; only type 1 is accepted
                // as a bank account, and an unknown record number also fails this test.
                accountType = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(cnn, "lgract", "acttyp", cashAccount.ToString(), "recnum"));

                if (accountType != 1)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("The " + bst + " account you entered is not valid.");
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                accountName = MiddleMan.GetField(cnn, "lgract", "shtnme", cashAccount.ToString(), "recnum");
                // Display text for the reminder prompt, for example 1010 with short name
                // "Operating" gives "1010 - Operating".
                accountText = cashAccount.ToString().Trim() + " - " + accountName;

                startNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                // Rewrites the start number with the digits-only format, so any fraction typed in
                // is rounded away and the number is printed without grouping.
                GlobalValues.VarDta[1] = startNumber.ToString("###############");

                // Drops the six-character leading keyword of the report SQL and keeps the column
                // list that precedes FROM. fromPos is one-based, so fromPos - 1 is the zero-based
                // index where FROM starts.
                sqlBody = GlobalValues.RptSql.Substring(6).Trim();
                fromPos = sqlBody.ToUpper().IndexOf("FROM") + 1;
                selectFields = sqlBody.Substring(0, Math.Min(sqlBody.Length, fromPos - 1)).Trim();
                GlobalValues.GlbFld = selectFields;
                hld = GlobalValues.RptSql;

                // Report option 2 restricts the invoices to those with no job and option 3 to
                // job-costed ones; any other option adds no filter.
                switch (GlobalValues.RptOpt)
                {
                    case 2:		//Regular Payables
                        hld = hld + " and acpinv.jobnum = 0";
                        break;
                    case 3:		//Job Costing
                        hld = hld + " and acpinv.jobnum <> 0";
                        break;
                }

                // The row order matters: the grouping loop below relies on all rows of one vendor
                // being adjacent. RptCk2 picks vendor name or vendor number as the first key, and
                // RptCk4 picks invoice number or invoice record as the second key.
                if (GlobalValues.RptCk2 == 1)
                {
                    if (GlobalValues.RptCk4 == 1)
                    {
                        hld = hld + " order by actpay.vndnme,acpinv.invnum";
                    }
                    else
                    {
                        hld = hld + " order by actpay.vndnme,acpinv.recnum";
                    }
                }
                else
                {
                    if (GlobalValues.RptCk4 == 1)
                    {
                        hld = hld + " order by acpinv.vndnum,acpinv.invnum";
                    }
                    else
                    {
                        hld = hld + " order by acpinv.vndnum,acpinv.recnum";
                    }
                }

                // Fields the check logic reads, plus the report's calculated and filter fields.
                // All are passed to Rpt_Chk_Scr, which stops the run when it returns -1.
                checkFields = GlobalValues.AllFld;
                checkFields = checkFields + ",acpinv.invttl";
                checkFields = checkFields + ",acpinv.amtpad";
                checkFields = checkFields + ",acpinv.dsctkn";
                checkFields = checkFields + ",scdpay.paynme";
                checkFields = checkFields + ",scdpay.setpay";
                checkFields = checkFields + ",lgrtrn.trnnum";
                checkFields = checkFields + ",lgrtrn.recnum";
                checkFields = checkFields + ",lgtnln.lgract";
                checkFields = checkFields + ",vndrmt.rmtnme";

                calcFields = StandardReports.Rpt_Fld_Clc();
                whereFields = StandardReports.Rpt_Whr_Fld();
                checkFields = checkFields + calcFields + whereFields;

                if (StandardReports.Rpt_Chk_Scr(ref checkFields) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                RowData result = null;

                // selectFields is replaced by the field list the query actually returned. Column
                // positions found by Vfy_AP_Chk and used in the column loops below refer to this
                // list.
                result = MiddleMan_Extensions.ReadData(cnn, hld, false, out selectFields, false, false);
                var arrFields = result.GetFieldData();
                iFieldCount = arrFields.Count;

                // One slot per selected field plus the unused slot 0, so a three-field list (two
                // commas) gives an array of length 4.
                act = StringUtilities.MBString.Str_Ins_Cnt(selectFields, ",") + 1;
                string[] RstFld = new string[act + 1];

                // Locates the discount, payment, invoice record, vendor number and vendor name
                // columns in the returned field list; -1 means a required column is missing.
                if (Vfy_AP_Chk(selectFields, ref discountColumn, ref paymentColumn, ref invoiceColumn, ref vendorColumn, ref nameColumn) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                if (iFieldCount == 0)
                {
                    Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // On screen output the reminder text is appended to the confirmation prompt
                // further down; hdr is reused later for the padded check number.
                if (!GlobalValues.IsPrinterOutput)
                {
                    hdr = "Reminder: Printing to screen will not update " + ttx + " numbers!";
                }

                // Difference between the physical page height and the printable height, subtracted
                // from the detail band height so the row count fits the printable area.
                pcn = (int)(PrintingUtilities.PrinterSetup.GetPrinterHeight() - PrintingUtilities.PrinterSetup.GetPrintableAreaHeight());

                vln = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
                amp = GlobalValues.ObjDta[vln].Height - GlobalValues.ObjDta[vln].Top - pcn;
                bdy = RptLns[2];
                cgi = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref bdy, "\t"));
                // Number of detail rows that fit on one stub. For example, a usable band of 300
                // units with a row height of 14 gives floor(300 / 15) - 1 = 19 rows.
                pct = (int)System.Math.Floor(amp / (double)(cgi + 1)) - 1;

                // Reservations taken in this block are held until the block ends, which covers
                // both passes and the posting.
                using (NorveTor.Database.ReservationHost<string> rsv = new NorveTor.Database.ReservationHost<string>(DatabaseConnection.singleton.Database, "acpinv.recnum"))
                {
                    // Only printer output reserves the invoice record numbers, since a screen
                    // preview neither numbers nor posts checks.
                    if (GlobalValues.IsPrinterOutput)
                    {
                        foreach (string record in arrFields)
                        {
                            RstFld = StringUtilities.MBString.ConvertToStringArray(record);
                            string recordNbr = RstFld[invoiceColumn];

                            rsv.Reserve(recordNbr);
                        }
                    }

                    // First pass: walks the rows once, vendor by vendor, and turns them into check
                    // entries without printing anything.
                    int RstSetIndex = 0;
                    while (RstSetIndex < arrFields.Count)
                    {
                        RstFld = StringUtilities.MBString.ConvertToStringArray(arrFields[RstSetIndex]);
                        // Lets the UI process events so a stop request that sets the stop light
                        // can end the run between rows.
                        Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        vdr = StringUtilities.MBString.Str_Num_Val(RstFld[vendorColumn]);
                        // A sepchk value of 1 on the vendor record makes every invoice of that
                        // vendor its own check.
                        separateCheck = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(cnn, "actpay", "sepchk", vdr.ToString(), "recnum"));

                        invoiceRecord = StringUtilities.MBString.Str_Num_Val(RstFld[invoiceColumn]);
                        // The three values come back tab-separated in the order requested and are
                        // read off the front of the string one at a time.
                        invoiceFields = MiddleMan.GetField(cnn, "acpinv", "invttl,amtpad,dsctkn", invoiceRecord.ToString(), "recnum");

                        invoiceTotal = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceFields, "\t"));
                        amountPaid = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceFields, "\t"));
                        discountTaken = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceFields, "\t"));

                        // The inner loop consumes every row of the current vendor; it ends when
                        // the next row carries another vendor or when currentVendor is set to 0
                        // after the last row.
                        currentVendor = vdr;
                        vendorTotal = 0;
                        // Starts at 2 so the stub-overflow test below counts the header rows ahead
                        // of the first invoice.
                        checkLine = 2;
                        vendorLines = "";
                        while (currentVendor == vdr)
                        {
                            // A row whose invoice record equals the one just handled is a repeat
                            // and only advances the loop.
                            if (StringUtilities.MBString.Str_Num_Val(RstFld[invoiceColumn]) != lastInvoice)
                            {
                                paymentTotal = StringUtilities.MBString.Str_Num_Val(RstFld[paymentColumn]) + StringUtilities.MBString.Str_Num_Val(RstFld[discountColumn]);
                                openBalance = invoiceTotal - amountPaid - discountTaken;
                                // Payment plus discount may not exceed the open balance by more
                                // than half a cent, or fall below it for negative amounts. For
                                // example, total 100, paid 40 and no discount leave 60; paying 55
                                // with a 10 discount is 65, and 60 - 65 = -5 stops the run.
                                if ((paymentTotal > 0 && ((double)openBalance - (double)paymentTotal) < -.005) || (paymentTotal < 0
                                        && ((double)openBalance - (double)paymentTotal) > .005))
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to print. Invoice record# " + invoiceRecord.ToString()
                                        + " set to pay more than balance!");
                                    PrintingUtilities.PrintingStopLight.IsRed = true;
                                    return;
                                }

                                // The period test runs only for nonzero payments that will
                                // actually post, comparing the invoice's period with the AP
                                // posting period and year held by the class.
                                if (paymentTotal != 0 && GlobalValues.IsPrinterOutput)
                                {
                                    string invoicePeriod = String.Empty;
                                    string paymentPeriod = String.Empty;
                                    if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(cnn, invoiceRecord, "acpinv", APPrd, APPostingYear, out invoicePeriod, out paymentPeriod))
                                    {
                                        string pmp = "Unable to continue. Payments cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                        pmp = pmp + "You selected " + paymentPeriod + " for posting the payment, but invoice record " + invoiceRecord.ToString() + " for vendor " + vdr.ToString() + " is posted to " + invoicePeriod;
                                        pmp = pmp + ". The selected period needs to be " + invoicePeriod + " or later.";
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(pmp);
                                        PrintingUtilities.PrintingStopLight.IsRed = true;
                                        return;
                                    }
                                }

                                // Starts as the full set-to-pay amount; each second-payee split
                                // below is carved out of it, and what remains goes on the vendor's
                                // own check.
                                remainingPay = StringUtilities.MBString.Str_Num_Val(RstFld[paymentColumn]);
                                payeeFields = "scdpay.paynme,scdpay.setpay";
                                hld = "Select " + payeeFields + " from scdpay Where recnum = " + invoiceRecord.ToString();

                                payeeRow = new string[3];
                                RowData scdpayrslt = MiddleMan_Extensions.ReadData(cnn, hld);
                                List<string> prs = scdpayrslt.GetFieldData();

                                // Each second-payee row yields its own check, in field order name
                                // then amount, as long as both its amount and the remaining
                                // payment are positive. For example, paying 500 with a 200 split
                                // gives a 200 joint check and leaves 300 for the vendor.
                                foreach (var set in prs)
                                {
                                    payeeRow = StringUtilities.MBString.ConvertToStringArray(set);
                                    splitAmount = StringUtilities.MBString.Str_Num_Val(payeeRow[2]);

                                    if (splitAmount > 0 && remainingPay > 0)
                                    {
                                        remainingPay = remainingPay - splitAmount;
                                        sbc = new StringBuilder("");
                                        // Copies the invoice row with the payment column replaced
                                        // by the split amount, so the split check lists the
                                        // invoice at that amount.
                                        for (int cls = 1; cls <= paymentColumn - 1; cls++)
                                        {
                                            sbc.Append(RstFld[cls] + "\t");
                                        }
                                        sbc.Append(ZalriRix.StringUtilities.MBString.Str_Fmt_Num(splitAmount, 0) + "\t");

                                        for (int cls = paymentColumn + 1; cls <= RstFld.GetUpperBound(0); cls++)
                                        {
                                            sbc.Append(RstFld[cls] + "\t");
                                        }
                                        storedCount = storedCount + 1;
                                        checkCount = checkCount + 1;
                                        checkLine = 0;

                                        // Each new entry grows all four arrays together so index
                                        // storedCount refers to the same check in every one of
                                        // them.
                                        System.Array.Resize(ref checkDetails, storedCount + 1);
                                        System.Array.Resize(ref checkVendors, storedCount + 1);
                                        System.Array.Resize(ref checkPayees, storedCount + 1);
                                        System.Array.Resize(ref checkAmounts, storedCount + 1);

                                        checkDetails[storedCount] = sbc.ToString();
                                        checkVendors[storedCount] = vdr;
                                        checkPayees[storedCount] = payeeRow[1];
                                        checkAmounts[storedCount] = splitAmount;
                                    }
                                }

                                // The remainder is added even when it is zero, so vendorTotal is
                                // the sum of every remainder for this vendor since the last stored
                                // check.
                                vendorTotal = vendorTotal + remainingPay;
                                if (remainingPay != 0)
                                {
                                    checkLine = checkLine + 1;
                                    // In stub-overflow mode a vendor whose detail lines pass the
                                    // stub capacity needs an extra voided form, so the reminder
                                    // count grows by one and the line counter starts again.
                                    if (checkLine > pct && GlobalValues.RptCk1 == 1 && vendorTotal != 0)
                                    {
                                        checkCount = checkCount + 1;
                                        checkLine = 0;
                                    }
                                    for (int cls = 1; cls <= paymentColumn - 1; cls++)
                                    {
                                        // The invoice line is appended tab-separated with the
                                        // remaining amount in the payment column; the second pass
                                        // reads it back field by field in the same column order.
                                        vendorLines = vendorLines + RstFld[cls] + "\t";
                                    }
                                    vendorLines = vendorLines + StringUtilities.MBString.Str_Fmt_Num(remainingPay, 0) + "\t";
                                    for (int cls = paymentColumn + 1; cls <= RstFld.GetUpperBound(0); cls++)
                                    {
                                        vendorLines = vendorLines + RstFld[cls] + "\t";
                                    }
                                    // For a separate-check vendor the invoice becomes a check at
                                    // once, and the running total and lines are reset so the next
                                    // invoice starts fresh.
                                    if (separateCheck == 1)
                                    {
                                        // The && binds tighter than ||, so a positive total always
                                        // qualifies and a zero total qualifies only when RptCk3
                                        // allows zero-amount checks; negative totals are never
                                        // stored here.
                                        if (vendorTotal > 0 || GlobalValues.RptCk3 == 1 && vendorTotal == 0)
                                        {
                                            storedCount = storedCount + 1;
                                            checkCount = checkCount + 1;
                                            checkLine = 0;

                                            System.Array.Resize(ref checkDetails, storedCount + 1);
                                            System.Array.Resize(ref checkVendors, storedCount + 1);
                                            System.Array.Resize(ref checkPayees, storedCount + 1);
                                            System.Array.Resize(ref checkAmounts, storedCount + 1);

                                            checkDetails[storedCount] = vendorLines;
                                            checkVendors[storedCount] = vdr;
                                            checkPayees[storedCount] = "";
                                            checkAmounts[storedCount] = vendorTotal;
                                            vendorTotal = 0;
                                            vendorLines = "";
                                        }
                                    }
                                }
                                // Marks this invoice as handled so the repeat test above skips any
                                // following row with the same record number.
                                lastInvoice = invoiceRecord;
                            }

                            // Clears the row before the next one is loaded, which leaves RstFld
                            // empty when the last row has been used.
                            RstFld = new string[RstFld.GetUpperBound(0) + 1];
                            RstSetIndex++;
                            if (RstSetIndex == arrFields.Count)
                            {
                                // Zero ends the inner loop after the last row.
                                currentVendor = 0;
                            }
                            else
                            {
                                RstFld = StringUtilities.MBString.ConvertToStringArray(arrFields[RstSetIndex]);
                                // The vendor and invoice amounts are refreshed only for a new
                                // invoice; a repeat row keeps the current vendor so the inner loop
                                // skips it.
                                if (StringUtilities.MBString.Str_Num_Val(RstFld[invoiceColumn]) != lastInvoice)
                                {
                                    currentVendor = StringUtilities.MBString.Str_Num_Val(RstFld[vendorColumn]);
                                    invoiceRecord = StringUtilities.MBString.Str_Num_Val(RstFld[invoiceColumn]);
                                    // Here paid amount comes before invoice total, and the reads
                                    // below follow that same order.
                                    invoiceFields = MiddleMan.GetField(cnn, "acpinv", "amtpad,invttl,dsctkn", invoiceRecord.ToString(), "recnum");

                                    amountPaid = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceFields, "\t"));
                                    invoiceTotal = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceFields, "\t"));
                                    discountTaken = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceFields, "\t"));
                                }
                            }
                        }
                        // Stores the vendor's combined check from the lines not already stored. A
                        // separate-check vendor whose lines were all stored has empty vendorLines
                        // and is left out, so it does not get an extra check.
                        if ((vendorTotal > 0 || GlobalValues.RptCk3 == 1 && vendorTotal == 0) && !(separateCheck == 1 && vendorLines == ""))
                        {
                            storedCount = storedCount + 1;
                            checkCount = checkCount + 1;

                            System.Array.Resize(ref checkVendors, storedCount + 1);
                            System.Array.Resize(ref checkPayees, storedCount + 1);
                            System.Array.Resize(ref checkAmounts, storedCount + 1);
                            System.Array.Resize(ref checkDetails, storedCount + 1);

                            checkDetails[storedCount] = vendorLines;
                            checkVendors[storedCount] = vdr;
                            checkPayees[storedCount] = "";
                            checkAmounts[storedCount] = vendorTotal;
                        }
                    }

                    // Shows the check count, first number, account and date for confirmation;
                    // Cancel stops before anything is printed or reserved numbers are used.
                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: " + checkCount.ToString() + " " + ttx +
                        "(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                        "First " + ttx + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf +
                        bst + " account " + accountText + GlobalConstants.CrtLnf + "Date on " + ttx + "(s): " +
                        GlobalValues.VarDta[11] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + hdr,
                        65) == MBMessageBox.mbCancel)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Pads the start number to 20 characters to match the width of stored
                    // transaction numbers in the ledger.
                    hdr = StringUtilities.MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20, false);
                    ledgerFields = "lgrtrn.trnnum,lgrtrn.recnum";
                    // Looks for an open ledger transaction (status below 3) on the same cash
                    // account whose upper-cased number equals the padded start number.
                    hld = "Select " + ledgerFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + cashAccount.ToString() + " and lgrtrn.status < 3 And UCase$(lgrtrn.trnnum) = '" + hdr + " '";
                    payeeRow = new string[3];

                    RowData rslt = MiddleMan_Extensions.ReadData(cnn, hld);
                    var lst = rslt.GetFieldData();

                    // Only the first match is shown; the warning lets the user stop before
                    // printing a number that is already in use.
                    if (lst.Count > 0)
                    {
                        payeeRow = StringUtilities.MBString.ConvertToStringArray(lst[0]);
                        existingChecks = existingChecks + tyt + "# " + payeeRow[1] + "\t\tLedger Record# " + payeeRow[2] + GlobalConstants.CrtLnf;
                    }
                    if (existingChecks != "" && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: The starting " + ttx +
                                                                             " number already exists in the General Ledger:" + GlobalConstants.CrtLnf + existingChecks + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                                                             "Do you want to continue?", 260) == MBMessageBox.mbNo)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    string[] postLines = null;
                    // Second pass: renders the stored checks in order, skipping any entry whose
                    // amount is negative or is zero without RptCk3.
                    for (int ato = 1; checkVendors != null && ato <= checkVendors.GetUpperBound(0); ato++)
                    {
                        if (checkAmounts[ato] > 0 || checkAmounts[ato] == 0 && GlobalValues.RptCk3 == 1)
                        {
                            Application.DoEvents();
                            if (PrintingUtilities.PrintingStopLight.IsRed)
                            {
                                return;
                            }

                            postCount = postCount + 1;
                            System.Array.Resize(ref postLines, postCount + 1);
                            // checkLines holds all tab-joined lines of this check; each parse
                            // takes the next block of fields off its front into RstFld.
                            checkLines = checkDetails[ato];
                            for (int ato2 = 1; ato2 <= RstFld.GetUpperBound(0); ato2++)
                            {
                                RstFld[ato2] = StringUtilities.MBString.Str_Nxt_Str(1, ref checkLines, "\t");
                            }

                            // A second-payee check prints "name And" in slot 8 and adds the joint
                            // name to the payee line. The discount column is blanked so the
                            // discount stays with the vendor's own check.
                            if (checkPayees[ato] != "")
                            {
                                GlobalValues.VarDta[8] = checkPayees[ato] + " And";
                                payeeSuffix = "    And    " + checkPayees[ato];
                                RstFld[discountColumn] = "";
                            }
                            else
                            {
                                GlobalValues.VarDta[8] = "";
                                payeeSuffix = "";
                            }

                            // Set to -1 so the line loop runs once for the line already parsed,
                            // even when checkLines is already empty.
                            moreLines = -1;
                            vdr = StringUtilities.MBString.Str_Num_Val(RstFld[vendorColumn]);

                            // A remittance name on the vendor, when present, replaces the vendor
                            // name as the payee; payeeName is also what is posted.
                            remitName = MiddleMan.GetField(cnn, "vndrmt", "rmtnme", vdr.ToString(), "recnum");
                            vendorName = RstFld[nameColumn];
                            if (remitName != "")
                            {
                                GlobalValues.VarDta[9] = remitName + payeeSuffix;
                                payeeName = remitName;
                            }
                            else
                            {
                                GlobalValues.VarDta[9] = vendorName + payeeSuffix;
                                payeeName = vendorName;
                            }
                            secondPayee = checkPayees[ato];
                            currentVendor = checkVendors[ato];
                            checkTotal = 0;
                            discountTotal = 0;
                            paidList = "";
                            lineCount = 0;
                            // RptCk1 selects the stub mode: 0 lists at most pct rows and totals
                            // the rest silently, while 1 continues extra rows on voided overflow
                            // forms.
                            switch (GlobalValues.RptCk1)
                            {
                                case 0:
                                    ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[1], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                    lineCount = 1;
                                    // Each pass adds the current line to the totals and to
                                    // paidList, renders it if there is room, then loads the next
                                    // line from checkLines.
                                    while (checkLines.Length > 0 || moreLines == -1)
                                    {
                                        moreLines = 0;
                                        checkTotal = checkTotal + StringUtilities.MBString.Str_Num_Val(RstFld[paymentColumn]);
                                        discountTotal = discountTotal + StringUtilities.MBString.Str_Num_Val(RstFld[discountColumn]);
                                        // paidList records invoice, payment and discount joined by
                                        // CHR165, one tab-separated entry per invoice; posting
                                        // uses it to apply the payment to each invoice.
                                        paidList = paidList + RstFld[invoiceColumn] + StringUtilities.MBString.CHR165 + RstFld[paymentColumn] + StringUtilities.MBString.CHR165 + RstFld[discountColumn] + "\t";
                                        lineCount = lineCount + 1;

                                        // With the header counted as row 1 and pct = 19, invoices
                                        // 1 to 17 print as regular rows, invoice 18 prints as the
                                        // closing row, and later invoices are only totaled.
                                        if (lineCount == pct)
                                        {
                                            //Ending detail row
                                            ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[3], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                        }
                                        else if (lineCount <= pct)
                                        {
                                            //Regular detail rows
                                            ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[2], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                        }

                                        // Keeps a copy of the line just handled in GlbDta before
                                        // RstFld is cleared for the next line.
                                        GlobalValues.GlbDta = new String[RstFld.GetUpperBound(0) + 1];
                                        for (int cws = 1; cws <= RstFld.GetUpperBound(0); cws++)
                                        {
                                            GlobalValues.GlbDta[cws] = RstFld[cws];
                                        }
                                        RstFld = new String[RstFld.GetUpperBound(0) + 1];
                                        // Leaves the loop after the last line, so the empty RstFld
                                        // is never added to the totals.
                                        if (checkLines.Length == 0)
                                        {
                                            break;
                                        }
                                        for (int cws = 1; cws <= RstFld.GetUpperBound(0); cws++)
                                        {
                                            RstFld[cws] = StringUtilities.MBString.Str_Nxt_Str(1, ref checkLines, "\t");
                                            moreLines = -1;
                                        }
                                    }
                                    // Slot 5 wraps the check number in C markers, zero-padded to
                                    // six digits when shorter. For example, 1234 gives C001234C
                                    // and 1234567 gives C1234567C.
                                    if (GlobalValues.VarDta[1].Length < 7)
                                    {
                                        GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                                    }
                                    else
                                    {
                                        GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                                    }

                                    // The total is formatted and its decimal point removed, giving
                                    // a digits-only string; for example 1234.56 becomes 123456.
                                    amountDigits = StringUtilities.MBString.Str_Stp_Chr(StringUtilities.MBString.Str_Fmt_NoC(checkTotal), ".");
                                    // More than ten digits is beyond the 99,999,999.99 limit. The
                                    // check is then voided and its paid list emptied, so posting
                                    // applies nothing to its invoices.
                                    if (amountDigits.Length > 10)
                                    {
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to print " +
                                                                                 ttx + " number " +
                                                                                 GlobalValues.VarDta[1] +
                                                                                 " for vendor " + GlobalValues.VarDta[9] +
                                                                                 ".  The " + ttx + " amount of " +
                                                                                 StringUtilities.MBString.Str_Fmt_Cur(checkTotal) +
                                                                                 " is greater than the limit of 99,999,999.99.  This " +
                                                                                 ttx + " number will be printed as a voided " +
                                                                                 ttx + " and the invoice(s) will remain unpaid.");
                                        checkTotal = 0;
                                        amountDigits = "";
                                        paidList = "";
                                    }
                                    // Slot 6 wraps the digits in B markers, zero-padded to ten;
                                    // 123456 gives B0000123456B.
                                    GlobalValues.VarDta[6] = "B" + new string('0', 10 - amountDigits.Length) + amountDigits + "B";

                                    // A zero total, including one set by the limit test above,
                                    // prints as a void check.
                                    if (checkTotal == 0)
                                    {
                                        GlobalValues.VarDta[3] = "0";
                                        GlobalValues.VarDta[4] = "**VOID**";
                                        GlobalValues.VarDta[10] = "**VOID**";
                                        GlobalValues.VarDta[7] = "0";
                                    }
                                    else
                                    {
                                        amountText = StringUtilities.MBString.Str_Fmt_Cur(checkTotal);
                                        GlobalValues.VarDta[3] = amountText;
                                        // Fills the amount field to a fixed width with leading
                                        // asterisks. If the currency text is 8 characters long, 12
                                        // - (8 - 3) = 7 asterisks come before the "$".
                                        GlobalValues.VarDta[4] = new string('*', 12 - (amountText.Length - 3)) + "$" + amountText;
                                        GlobalValues.VarDta[10] = "*" + amountText;
                                        GlobalValues.VarDta[7] = checkTotal.ToString();
                                    }

                                    // The check's variable slots are filled before Rpt_New_Pge
                                    // closes the page, and the page position restarts for the next
                                    // check.
                                    pagePosition = 0;
                                    ReportUtilities.Rpt_New_Pge(cnn, ref pageBuffer, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                                    // Posting line layout: check number, total, discount, vendor,
                                    // payee, second payee, then the paid list. The posting step
                                    // reads these fields in this order.
                                    postLines[postCount] = GlobalValues.VarDta[1] + "\t" + checkTotal.ToString().Trim() + "\t" + discountTotal.ToString().Trim() + "\t" + currentVendor.ToString().Trim() + "\t" + payeeName + "\t" + secondPayee + "\t" + paidList;
                                    // Each check uses the next number; ChkAsg then holds the
                                    // number after the last one printed, which the PostChecks
                                    // dialog and posting rely on.
                                    GlobalConstants.ChkAsg = StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                                    GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                                    break;

                                // Same flow as mode 0, but rows past the stub capacity are
                                // collected for continuation forms instead of being dropped from
                                // the printout.
                                case 1:
                                    ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[1], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                    stubLine = 1;
                                    while (checkLines.Length > 0 || moreLines == -1)
                                    {
                                        moreLines = 0;
                                        stubLine = stubLine + 1;
                                        checkTotal = checkTotal + StringUtilities.MBString.Str_Num_Val(RstFld[paymentColumn]);
                                        discountTotal = discountTotal + StringUtilities.MBString.Str_Num_Val(RstFld[discountColumn]);
                                        paidList = paidList + RstFld[invoiceColumn] + StringUtilities.MBString.CHR165 + RstFld[paymentColumn] + StringUtilities.MBString.CHR165 + RstFld[discountColumn] + "\t";
                                        // Rows past pct are still counted in the check total but
                                        // go to overflowLines, to be printed on the voided forms
                                        // below.
                                        if (stubLine <= pct)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[2], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                        }
                                        else
                                        {
                                            for (int ato2 = 1; ato2 <= RstFld.GetUpperBound(0); ato2++)
                                            {
                                                overflowLines = overflowLines + RstFld[ato2] + "\t";
                                            }
                                        }
                                        GlobalValues.GlbDta = new String[RstFld.GetUpperBound(0) + 1];
                                        for (int ato2 = 1; ato2 <= RstFld.GetUpperBound(0); ato2++)
                                        {
                                            GlobalValues.GlbDta[ato2] = RstFld[ato2];
                                        }
                                        RstFld = new String[RstFld.GetUpperBound(0) + 1];
                                        if (checkLines.Length == 0)
                                        {
                                            break;
                                        }
                                        for (int ato2 = 1; ato2 <= RstFld.GetUpperBound(0); ato2++)
                                        {
                                            RstFld[ato2] = StringUtilities.MBString.Str_Nxt_Str(1, ref checkLines, "\t");
                                            moreLines = -1;
                                        }
                                    }
                                    if (GlobalValues.VarDta[1].Length < 7)
                                    {
                                        GlobalValues.VarDta[5] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                                    }
                                    else
                                    {
                                        GlobalValues.VarDta[5] = "C" + GlobalValues.VarDta[1] + "C";
                                    }

                                    amountDigits = StringUtilities.MBString.Str_Stp_Chr(StringUtilities.MBString.Str_Fmt_NoC(checkTotal), ".");
                                    if (amountDigits.Length > 10)
                                    {
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to print " +
                                                                                 ttx + " number " +
                                                                                 GlobalValues.VarDta[1] +
                                                                                 " for vendor " + GlobalValues.VarDta[9] +
                                                                                 ".  The " + ttx + " amount of " +
                                                                                 StringUtilities.MBString.Str_Fmt_Cur(checkTotal) +
                                                                                 " is greater than the limit of 99,999,999.99.  This " +
                                                                                 ttx + " number will be printed as a voided " + ttx + " and the invoice(s) will remain unpaid.");
                                        checkTotal = 0;
                                        amountDigits = "";
                                        paidList = "";
                                    }
                                    GlobalValues.VarDta[6] = "B" + new string('0', 10 - amountDigits.Length) + amountDigits + "B";

                                    if (checkTotal == 0)
                                    {
                                        GlobalValues.VarDta[3] = "0";
                                        GlobalValues.VarDta[4] = "**VOID**";
                                        GlobalValues.VarDta[10] = "**VOID**";
                                        GlobalValues.VarDta[7] = "0";
                                    }
                                    else
                                    {
                                        amountText = StringUtilities.MBString.Str_Fmt_Cur(checkTotal);
                                        GlobalValues.VarDta[3] = amountText;
                                        GlobalValues.VarDta[4] = new string('*', 12 - (amountText.Length - 3)) + "$" + amountText;
                                        GlobalValues.VarDta[10] = "*" + amountText;
                                        GlobalValues.VarDta[7] = checkTotal.ToString();
                                    }
                                    pagePosition = 0;
                                    ReportUtilities.Rpt_New_Pge(cnn, ref pageBuffer, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                                    postLines[postCount] = GlobalValues.VarDta[1] + "\t" + checkTotal.ToString().Trim() + "\t" +
                                        discountTotal.ToString().Trim() + "\t" + currentVendor.ToString().Trim() + "\t" + payeeName +
                                        "\t" + secondPayee + "\t" + paidList;

                                    GlobalConstants.ChkAsg = StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                                    GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                                    paidList = "";
                                    // Each continuation form is a void check with its own number.
                                    // Its stub shows the header and up to pct - 1 overflow rows,
                                    // so 40 overflow rows with pct = 19 need three forms (18 + 18
                                    // + 4).
                                    while (overflowLines.Length > 0)
                                    {
                                        GlobalValues.VarDta[3] = "0";
                                        GlobalValues.VarDta[4] = "**VOID**";
                                        GlobalValues.VarDta[10] = "**VOID**";
                                        GlobalValues.VarDta[7] = "0";
                                        ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[1], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                        checkLine = 1;
                                        // checkLine starts at 1 for the header, so the loop
                                        // renders at most pct - 1 detail rows per form.
                                        while (checkLine < pct && overflowLines.Length > 0)
                                        {
                                            checkLine = checkLine + 1;
                                            for (int ato2 = 1; ato2 <= RstFld.GetUpperBound(0); ato2++)
                                            {
                                                RstFld[ato2] = StringUtilities.MBString.Str_Nxt_Str(1, ref overflowLines, "\t");
                                            }
                                            ReportUtilities.Rpt_Usg_Str(cnn, selectFields, RptLns[2], RstFld, ref pageBuffer, ref pagePosition, ref GlobalValues.RptHdr);
                                        }
                                        pagePosition = 0;
                                        ReportUtilities.Rpt_New_Pge(cnn, ref pageBuffer, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                                        postCount = postCount + 1;
                                        System.Array.Resize(ref postLines, postCount + 1);
                                        // Voided forms post with zero amount and discount and an
                                        // empty paid list (cleared above). This keeps their
                                        // numbers on record without paying any invoice.
                                        postLines[postCount] = GlobalValues.VarDta[1] + "\t0\t0\t" + currentVendor.ToString().Trim() + "\t" + payeeName + "\t" + secondPayee + "\t" + paidList;
                                        GlobalConstants.ChkAsg = StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                                        GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                                    }
                                    break;
                            }
                        }
                    }
                    // Finishes the report output before any posting; a screen preview stops here
                    // because the condition below requires printer output.
                    ReportUtilities.Rpt_End_Rpt(cnn, ref pageBuffer);
                    // Posting happens only after printer output and only once at least one number
                    // was assigned.
                    if (GlobalValues.IsPrinterOutput && GlobalConstants.ChkAsg > 0)
                    {
                        ReportInitializer rpi = new ReportInitializer();
                        rpi.OutputReport(null, null, GlobalValues.RptFnm);
                        ZalriRix.MasterBuilder.Forms.Common.PostChecks.DefInstance.TypeOfCheck = ZalriRix.MasterBuilder.Forms.Common.PostChecks.CheckType.APChecks;
                        // The dialog sets ChkAsg again. 0 means post every printed check; a
                        // positive value no greater than the next number means post checks up to
                        // that number; any other value posts nothing.
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.PostChecks.DefInstance, 1);
                        if (GlobalConstants.ChkAsg == 0)
                        {
                            try
                            {
                                using (var tran = cnn.BeginTransaction())
                                {
                                    // All checks are posted in one transaction, so an SQL error
                                    // rolls back every posting and the next-number update
                                    // together.
                                    for (int ato3 = 1; ato3 <= postLines.GetUpperBound(0); ato3++)
                                    {
                                        postLine = postLines[ato3];
                                        checkNumber = StringUtilities.MBString.Str_Nxt_Str(1, ref postLine, "\t");
                                        // Posts the full posting line, with the check number
                                        // included, against the cash account in the AP posting
                                        // period and year. The returned value drives the
                                        // posting-date alert.
                                        decimal postVendCheck = ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Pst_Vnd_Chk(tran, postLines[ato3], GlobalValues.VarDta[11], cashAccount, APPrd, APPostingYear);
                                        HandleVendorCheckPostingDateAlert(tran, APPostingYear, APPrd, GlobalValues.VarDta[11], postVendCheck);
                                    }

                                    // The last posting line's number is written as the account's
                                    // next check number; the bound check keeps the value within
                                    // 64-bit range.
                                    if (StringUtilities.MBString.Str_Num_Val(checkNumber) < Int64.MaxValue)
                                    {
                                        MiddleMan.IsUpdatedField(tran, "lgract", "nxtchk", checkNumber, cashAccount.ToString(), "recnum", false);
                                    }

                                    tran.Commit();
                                }
                            }
                            catch (SQLException ex)
                            {
                                // A database failure is logged and shown; the transaction is
                                // disposed without commit, so nothing from this run is posted.
                                Sage.Diagnostics.Log.Exception(ex, "", "");
                                UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                PrintingUtilities.PrintingStopLight.IsRed = true;
                                return;
                            }

                            MBMessageBox.mbMsgBox(tyt + " Posting is Complete!");
                        }
                        else if (GlobalConstants.ChkAsg > 0 && GlobalConstants.ChkAsg <= StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]))
                        {
                            try
                            {
                                using (var tran = cnn.BeginTransaction())
                                {
                                    for (int ovay = 1; ovay <= postLines.GetUpperBound(0); ovay++)
                                    {
                                        postLine = postLines[ovay];
                                        checkNumber = StringUtilities.MBString.Str_Nxt_Str(1, ref postLine, "\t");
                                        // Posting lines are in ascending check order, so the loop
                                        // stops at the first number past the accepted one.
                                        if (StringUtilities.MBString.Str_Num_Val(checkNumber) > GlobalConstants.ChkAsg)
                                        {
                                            break;
                                        }
                                        decimal postVendCheck = ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Pst_Vnd_Chk(tran, postLines[ovay], GlobalValues.VarDta[11], cashAccount, APPrd, APPostingYear);
                                        HandleVendorCheckPostingDateAlert(tran, APPostingYear, APPrd, GlobalValues.VarDta[11], postVendCheck);
                                    }
                                    // Here the accepted number from the dialog, rather than the
                                    // last printed one, becomes the account's next check number.
                                    if (GlobalConstants.ChkAsg < Int64.MaxValue)
                                    {
                                        MiddleMan.IsUpdatedField(tran, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), cashAccount.ToString(), "recnum", false);
                                    }
                                    tran.Commit();
                                }
                            }
                            catch (SQLException ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex, "", "");
                                UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                PrintingUtilities.PrintingStopLight.IsRed = true;
                                return;
                            }
                            MBMessageBox.mbMsgBox(tyt + " Posting is Complete!");
                        }
                        // An open set-to-pay list is refreshed so it no longer shows invoices that
                        // were just paid.
                        if (ZalriRix.MasterBuilder.Forms.AP.Frm4_3_2.HasInstance())
                        {
                            ZalriRix.MasterBuilder.Forms.AP.Frm4_3_2.DefInstance.UpdateSetToPayList(cnn);
                        }
                        // Sets the stop light after posting so the caller does not run any further
                        // print steps for this report.
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                    }
                    return;
                }
            }
        }
    }
}
