/*
 * Prints accounts-payable vouchers from the report's selected invoice rows and then posts the ones
 * the user confirms. Dialog input is checked first. Each invoice's set-to-pay amount is split into
 * one voucher per scheduled payee, and whatever is left goes into one combined voucher per run of
 * consecutive rows with the same vendor and break key. Each voucher is printed with its totals,
 * and a tab-delimited posting line is recorded for it. After the posting form returns, some or all
 * of those lines go to PostVoucher in one transaction, and the clearing account's next number is
 * updated. The steps share GlobalValues.VarDta, GlbDta and RptHdr, GlobalConstants.ChkAsg, and
 * PrintingStopLight.IsRed, which every early exit sets or checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayableReports
    {

        /*************************************************************************
         *
         * Report:  Rpt04030421  - AP voucher printing and posting
         *
         *************************************************************************/
        public static void Rpt04030421(string[] RptLns)
        {
            // One connection serves every lookup, the row read, the schedule queries, printing and
            // the posting transaction, so everything below must stay inside this block.
            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string checkedLine = String.Empty;
                string voucherNumber = String.Empty;
                string lastLine = String.Empty;
                string invoiceList = String.Empty;

                decimal setPayTotal = 0;
                decimal discountTotal = 0;
                decimal retainageTotal = 0;
                decimal balanceTotal = 0;
                string payeeName = String.Empty;
                int pendingLine = 0;
                string remainingLines = String.Empty;
                decimal lastInvoice = 0;
                int voucherCount = 0;
                System.Text.StringBuilder payeeLine = new System.Text.StringBuilder();
                decimal scheduledAmount = 0;
                string scheduleSql = String.Empty;
                string scheduleFields = String.Empty;
                decimal invoiceRecnum = 0;
                decimal remainingPay = 0;
                string vendorLines = String.Empty;
                decimal vendorTotal = 0;
                decimal rowBreakKey = 0;
                decimal rowVendor = 0;
                decimal vendor = 0;
                decimal breakKey = 0;
                string screenReminder = String.Empty;
                int breakColumn = 0;
                int retainageColumn = 0;
                int invoiceTotalColumn = 0;
                int amountPaidColumn = 0;
                int discountTakenColumn = 0;
                int extraColumn = 0;
                int vendorColumn = 0;
                int recnumColumn = 0;
                int setPayColumn = 0;
                int discountColumn = 0;
                int fieldCount = 0;
                int recordCount = 0;
                string fieldList = String.Empty;
                int fromIndex = 0;
                string selectText = String.Empty;
                decimal firstVoucher = 0;
                string clearingDescription = String.Empty;
                decimal clearingAccount = 0;
                int saved1099 = 0;
                string savedOutput = String.Empty;
                int savedTabWidth = 0;
                int tabWidth = 0;
                string header = String.Empty;
                string output = String.Empty;
                string whereFields = String.Empty;
                string calcFields = String.Empty;
                string reportFields = String.Empty;
                // VarDta is used from index 1. Slot 1 holds the starting voucher number and is
                // then advanced to the next unused number. Slot 2 holds the voucher date, and slot
                // 3 holds the scheduled payee of the voucher being printed.
                GlobalValues.VarDta = new string[4];
                // The four voucher arrays run in parallel and are 1-based (index 0 unused). They
                // stay null until the first voucher is added, because Array.Resize on a null array
                // creates a new one.
                decimal[] voucherVendors = null;
                string[] voucherPayees = null;
                decimal[] voucherAmounts = null;
                string[] voucherLines = null;

                // Extra ledger, schedule, invoice and vendor columns are appended to the base
                // field list, followed by the calculated and where-clause fields, before the list
                // is checked. A -1 result from Rpt_Chk_Scr aborts the report.
                reportFields = GlobalValues.AllFld;
                reportFields += ",lgract.subact,lgract.shtnme,scdpay.paynme,scdpay.setpay,acpinv.setpay,acpinv.dscavl";
                reportFields += ",actpay.vndnme,actpay.addrs1,actpay.addrs2,actpay.ctynme,actpay.state_,actpay.zipcde";
                calcFields = StandardReports.Rpt_Fld_Clc();
                whereFields = StandardReports.Rpt_Whr_Fld();
                reportFields = reportFields + calcFields + whereFields;
                if (StandardReports.Rpt_Chk_Scr(ref reportFields) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // The word chosen here appears only in the screen-output reminder shown before
                // printing.
                string CheckVarLit = "check";
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                    CheckVarLit = "cheque";      // Canada's AP / AR Tender Legal term.

                GlobalValues.VarLst = "VchNbr[*],VchDat[*],ScdPye[*]";
                output = GlobalValues.RptHdr;
                header = GlobalValues.RptHdr;
                // Each pass reads one tab-delimited value from the current header line and adds it
                // to tabWidth, then advances past the line break. The loop ends when the header
                // text is used up.
                while (header.Length > 0)
                {
                    tabWidth = (int)(tabWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref header, "\t")));
                    MBString.Str_Nxt_Str(2, ref header, GlobalConstants.CrtLnf);
                }
                // Saved so that every voucher starts printing from the same header text and width;
                // both are restored before each voucher below.
                savedTabWidth = tabWidth;
                savedOutput = output;

                GlobalConstants.PrnVch = -1;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.CheckPrintingVariables.DefInstance, 1);
                // The 1099 update flag is saved for PostVoucher and then cleared.
                saved1099 = GlobalConstants.Upd1099;
                GlobalConstants.Upd1099 = 0;
                // The dialog reports cancellation by writing "Cancel" into VarDta[1], so the slot
                // is emptied before leaving.
                if (GlobalValues.VarDta[1] == "Cancel")
                {
                    GlobalValues.VarDta[1] = "";
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // The clearing account comes back through DlgTxt rather than VarDta, and all three
                // values must be non-empty.
                if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "" || GlobalConstants.DlgTxt == "")
                {
                    MBMessageBox.mbMsgBox("Starting voucher number, voucher date and voucher clearing account are required!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // DlgTxt is cleared once parsed so the value does not carry over to the next
                // dialog.
                clearingAccount = MBString.Str_Num_Val(GlobalConstants.DlgTxt);
                GlobalConstants.DlgTxt = "";
                // The lookup uses the same pattern as the description lookup below: it reads
                // lgract.subact for the row whose recnum equals the entered account. Any value
                // above zero rejects the account.
                if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "subact", clearingAccount.ToString(), "recnum")) > 0)
                {
                    MBMessageBox.mbMsgBox("The voucher clearing account you entered is not valid.");
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // The account is also rejected if it equals any of the nine ledger deduction
                // accounts, slots 1 through 9.
                for (int deduction = 1; deduction <= 9; deduction++)
                {
                    if (clearingAccount == ZalriRix.BusinessLogic.LedgerProps.LgrDed[deduction])
                    {
                        MBMessageBox.mbMsgBox("The voucher clearing account you entered is not valid.");
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }
                clearingDescription = MiddleMan.GetField(conn, "lgract", "shtnme", clearingAccount.ToString(), "recnum");
                clearingDescription = clearingAccount.ToString().Trim() + " - " + clearingDescription;

                firstVoucher = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                // The starting number is rewritten through an all-# custom format, which gives a
                // whole number with no separators. For example, 1001.0 becomes 1001, and this text
                // becomes the first printed voucher number.
                GlobalValues.VarDta[1] = firstVoucher.ToString("###############");

                // Substring(6) drops the leading keyword. fromIndex is the 1-based position of
                // FROM, so the text before it is the select list, which GlbFld receives. The local
                // fieldList is then replaced by the list that ReadData returns.
                selectText = GlobalValues.RptSql.Substring(6).Trim();
                fromIndex = selectText.ToUpper().IndexOf("FROM") + 1;
                fieldList = selectText.Substring(0, Math.Min(selectText.Length, fromIndex - 1)).Trim();
                GlobalValues.GlbFld = fieldList;
                bool isCanada = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada;

                // read the data into a list rather than holding the query open
                RowData rowData = MiddleMan_Extensions.ReadData(conn, GlobalValues.RptSql, false, out fieldList, false, false);
                List<string> rows = rowData.GetFieldData();
                recordCount = rows.Count;
                // Field arrays here are 1-based, so a list with 12 commas gives 13 fields, held in
                // slots 1 to 13 of a 14-element array.
                fieldCount = MBString.Str_Ins_Cnt(fieldList, ",") + 1;
                string[] fields = new string[fieldCount + 1];

                // Vfy_AP_Chk looks up and returns, through the ref arguments, the column positions
                // used throughout. These include discount, set-to-pay, invoice recnum, vendor,
                // break key, retainage and the invoice total, paid and discount-taken columns. A
                // -1 result aborts before any row is checked for count.
                if (Vfy_AP_Chk(fieldList, ref discountColumn, ref setPayColumn, ref recnumColumn, ref vendorColumn, ref extraColumn, -1, ref discountTakenColumn, ref amountPaidColumn, ref invoiceTotalColumn, ref retainageColumn, ref breakColumn) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                if (recordCount == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Screen output still builds and prints vouchers, but the period check,
                // reservations and posting below run only for printer output.
                if (!GlobalValues.IsPrinterOutput)
                {
                    screenReminder = "Reminder: Printing to screen will not update " + CheckVarLit + " numbers!";
                }

                // Invoice recnums are reserved only for printer output. The using block spans
                // building, printing and posting, so the reservations stay held until posting ends
                // or an early return leaves the block.
                using (NorveTor.Database.ReservationHost<string> reservations = new NorveTor.Database.ReservationHost<string>(DatabaseConnection.singleton.Database, "acpinv.recnum"))
                {
                    if (GlobalValues.IsPrinterOutput)
                    {
                        foreach (string row in rows)
                        {
                            fields = MBString.ConvertToStringArray(row);
                            reservations.Reserve(fields[recnumColumn]);
                        }
                    }

                    // Build the voucher lines: one per scheduled payee and one per vendor group for the rest
                    int rowIndex = 0;
                    // Each outer pass handles one group of consecutive rows sharing a break key
                    // and vendor. Rows must arrive ordered so a group is contiguous; otherwise the
                    // same vendor yields several combined vouchers.
                    while (rowIndex < rows.Count)
                    {
                        fields = MBString.ConvertToStringArray(rows[rowIndex]);
                        // GlbDta gets a 1-based copy of the current row, slot 0 left empty.
                        GlobalValues.GlbDta = new string[fields.GetUpperBound(0) + 1];
                        for (int field = 1; field <= fields.GetUpperBound(0); field++)
                        {
                            GlobalValues.GlbDta[field] = fields[field];
                        }
                        // DoEvents lets the UI handle a stop request, which shows up as IsRed and
                        // ends the report without posting.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        breakKey = MBString.Str_Num_Val(fields[breakColumn]);
                        vendor = MBString.Str_Num_Val(fields[vendorColumn]);
                        rowVendor = vendor;
                        rowBreakKey = breakKey;
                        vendorTotal = 0;
                        vendorLines = "";
                        // The inner loop stays in the group until the next row's vendor or break
                        // key differs. At the last row both keys are set to -1, which forces an
                        // exit.
                        while (rowBreakKey == breakKey && rowVendor == vendor && rowIndex < rows.Count)
                        {
                            // Consecutive rows with the same invoice recnum, such as repeats
                            // produced by the query's joins, are handled only once. This works
                            // only because repeats are adjacent.
                            if (MBString.Str_Num_Val(fields[recnumColumn]) != lastInvoice)
                            {
                                remainingPay = MBString.Str_Num_Val(fields[setPayColumn]);
                                invoiceRecnum = MBString.Str_Num_Val(fields[recnumColumn]);
                                // With printer output, a nonzero payment cannot be posted to a
                                // period earlier than the invoice's own period. Hitting that
                                // aborts the whole run before anything is printed.
                                if (remainingPay != 0 && GlobalValues.IsPrinterOutput)
                                {
                                    string invoicePeriod;
                                    string paymentPeriod;
                                    if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(conn, invoiceRecnum, "acpinv", APPrd, APPostingYear, out invoicePeriod, out paymentPeriod))
                                    {
                                        string message = "Unable to continue. Payments cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                        message = message + "You selected " + paymentPeriod + " for posting the payment, but invoice record " + invoiceRecnum.ToString() + " for vendor " + vendor.ToString() + " is posted to " + invoicePeriod;
                                        message = message + ". The selected period needs to be " + invoicePeriod + " or later.";
                                        MBMessageBox.mbMsgBox(message);
                                        PrintingStopLight.IsRed = true;
                                        return;
                                    }
                                }

                                scheduleFields = "scdpay.paynme,scdpay.setpay";
                                // The schedule rows for the invoice are read in the order of
                                // scheduleFields, so column 1 is the payee name and column 2 is
                                // the scheduled amount.
                                scheduleSql = "Select " + scheduleFields + " from scdpay Where recnum = " + invoiceRecnum.ToString();
                                RowData scheduleData = MiddleMan_Extensions.ReadData(conn, scheduleSql);
                                List<string> scheduleRows = scheduleData.GetFieldData();
                                foreach (string scheduleRow in scheduleRows)
                                {
                                    string[] schedule = MBString.ConvertToStringArray(scheduleRow);
                                    scheduledAmount = MBString.Str_Num_Val(schedule[2]);
                                    // Each positive schedule takes its full amount from the
                                    // invoice's remaining pay while any is left. For example, a
                                    // set-to-pay of 1000 with schedules of 300 and 500 gives payee
                                    // vouchers of 300 and 500 and leaves 200 for the vendor
                                    // voucher.
                                    if (scheduledAmount > 0 && remainingPay > 0)
                                    {
                                        remainingPay -= scheduledAmount;
                                        payeeLine = new System.Text.StringBuilder("");
                                        // The payee line copies the whole row with the set-to-pay
                                        // column replaced by the scheduled amount, so it parses
                                        // exactly like an invoice line later.
                                        for (int field = 1; field <= setPayColumn - 1; field++)
                                        {
                                            payeeLine.Append(fields[field] + "\t");
                                        }
                                        payeeLine.Append(MBString.Str_Fmt_Num(scheduledAmount, 0) + "\t");
                                        for (int field = setPayColumn + 1; field <= fields.GetUpperBound(0); field++)
                                        {
                                            payeeLine.Append(fields[field] + "\t");
                                        }
                                        // Each scheduled payee gets its own voucher holding a
                                        // single invoice line. The vendor is recorded so posting
                                        // can still tie the voucher to the vendor.
                                        voucherCount++;
                                        Array.Resize(ref voucherLines, voucherCount + 1);
                                        Array.Resize(ref voucherVendors, voucherCount + 1);
                                        Array.Resize(ref voucherPayees, voucherCount + 1);
                                        Array.Resize(ref voucherAmounts, voucherCount + 1);
                                        voucherLines[voucherCount] = payeeLine.ToString();
                                        voucherVendors[voucherCount] = vendor;
                                        voucherPayees[voucherCount] = schedule[1];
                                        voucherAmounts[voucherCount] = scheduledAmount;
                                    }
                                }

                                // The leftover from every invoice in the group is summed. A
                                // nonzero leftover also adds one tab-delimited segment to
                                // vendorLines, one token per field, so the segments can later be
                                // split field by field.
                                vendorTotal += remainingPay;
                                if (remainingPay != 0)
                                {
                                    for (int field = 1; field <= setPayColumn - 1; field++)
                                    {
                                        vendorLines = vendorLines + fields[field] + "\t";
                                    }
                                    vendorLines = vendorLines + MBString.Str_Fmt_Num(remainingPay, 0) + "\t";
                                    for (int field = setPayColumn + 1; field <= fields.GetUpperBound(0); field++)
                                    {
                                        vendorLines = vendorLines + fields[field] + "\t";
                                    }
                                }
                                lastInvoice = invoiceRecnum;
                            }

                            // A new empty array of the same size replaces fields before the next
                            // row is read, so the field count survives even after the last row.
                            fields = new string[fields.GetUpperBound(0) + 1];
                            rowIndex++;
                            if (rowIndex == rows.Count)
                            {
                                rowVendor = -1;
                                rowBreakKey = -1;
                            }
                            else
                            {
                                fields = MBString.ConvertToStringArray(rows[rowIndex]);
                                rowVendor = MBString.Str_Num_Val(fields[vendorColumn]);
                                rowBreakKey = MBString.Str_Num_Val(fields[breakColumn]);
                            }
                        }

                        // The combined vendor voucher is created only when the group's leftover
                        // total is positive. A group fully covered by scheduled payees, or with a
                        // zero or negative total, produces no combined voucher.
                        if (vendorTotal > 0)
                        {
                            voucherCount++;
                            Array.Resize(ref voucherVendors, voucherCount + 1);
                            Array.Resize(ref voucherPayees, voucherCount + 1);
                            Array.Resize(ref voucherAmounts, voucherCount + 1);
                            Array.Resize(ref voucherLines, voucherCount + 1);
                            voucherLines[voucherCount] = vendorLines;
                            voucherVendors[voucherCount] = vendor;
                            voucherPayees[voucherCount] = "";
                            voucherAmounts[voucherCount] = vendorTotal;
                        }
                    }

                    // The user sees the voucher count, first number, clearing account and date.
                    // Cancelling stops the run before anything is printed or posted.
                    if (MBMessageBox.mbMsgBox("Reminder: " + voucherCount.ToString() + " voucher(s) will be printed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                        "First voucher form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf +
                        "Clearing account " + clearingDescription + GlobalConstants.CrtLnf +
                        "Date on voucher(s): " + GlobalValues.VarDta[2] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + screenReminder, 65) == MBMessageBox.mbCancel)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Print the vouchers
                    string[] postingLines = new string[voucherCount + 1];
                    // voucherVendors is still null when no group produced a voucher, and then the
                    // print loop is skipped.
                    if (voucherVendors != null)
                    {
                        for (int voucher = 1; voucher <= voucherVendors.GetUpperBound(0); voucher++)
                        {
                            if (voucherAmounts[voucher] > 0)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed)
                                {
                                    return;
                                }

                                // VarDta[3] carries the scheduled payee into the printed voucher
                                // and is cleared for a combined vendor voucher.
                                if (voucherPayees[voucher] != "")
                                {
                                    GlobalValues.VarDta[3] = voucherPayees[voucher];
                                }
                                else
                                {
                                    GlobalValues.VarDta[3] = "";
                                }

                                remainingLines = voucherLines[voucher];
                                // The first invoice segment is split off the voucher's line text.
                                // The array size left by the build loop sets how many tokens make
                                // one invoice.
                                for (int field = 1; field <= fields.GetUpperBound(0); field++)
                                {
                                    fields[field] = MBString.Str_Nxt_Str(1, ref remainingLines, "\t");
                                }
                                // Payee vouchers print and total with blank discount and
                                // retainage, so only combined vendor vouchers carry discount into
                                // posting.
                                if (voucherPayees[voucher] != "")
                                {
                                    fields[discountColumn] = "";
                                    fields[retainageColumn] = "";
                                }
                                GlobalValues.GlbDta = new string[fields.GetUpperBound(0) + 1];
                                for (int field = 1; field <= fields.GetUpperBound(0); field++)
                                {
                                    GlobalValues.GlbDta[field] = fields[field];
                                }

                                // Setting pendingLine to -1 makes the loop below run at least
                                // once. A voucher with one invoice has empty remainingLines after
                                // the first split and would otherwise print nothing.
                                pendingLine = -1;
                                payeeName = voucherPayees[voucher];
                                rowVendor = voucherVendors[voucher];
                                balanceTotal = 0;
                                retainageTotal = 0;
                                discountTotal = 0;
                                setPayTotal = 0;
                                invoiceList = "";
                                // Output and width are reset so each voucher begins as its own
                                // report from the saved header state.
                                tabWidth = savedTabWidth;
                                output = savedOutput;
                                string[] totals = new string[5];
                                // Each pass prints the current invoice line and adds it to the
                                // totals, then splits the next segment if any text remains.
                                // Balance is total minus paid minus discount taken: an invoice of
                                // 1000 with 200 paid and 50 taken adds 750.
                                while (remainingLines.Length > 0 || pendingLine == -1)
                                {
                                    pendingLine = 0;
                                    // Each invoice adds recnum, set-to-pay and discount to the
                                    // list, separated by CHR165 with a trailing tab. PostVoucher
                                    // receives this list as the last part of the posting line.
                                    invoiceList = invoiceList + fields[recnumColumn] + MBString.CHR165 + fields[setPayColumn] + MBString.CHR165 + fields[discountColumn] + "\t";
                                    balanceTotal += MBString.Str_Num_Val(fields[invoiceTotalColumn]) - MBString.Str_Num_Val(fields[amountPaidColumn]) - MBString.Str_Num_Val(fields[discountTakenColumn]);
                                    retainageTotal += MBString.Str_Num_Val(fields[retainageColumn]);
                                    discountTotal += MBString.Str_Num_Val(fields[discountColumn]);
                                    setPayTotal += MBString.Str_Num_Val(fields[setPayColumn]);
                                    ReportUtilities.Rpt_Usg_Str(conn, fieldList, RptLns[1], fields, ref output, ref tabWidth, ref GlobalValues.RptHdr);
                                    fields = new string[fields.GetUpperBound(0) + 1];
                                    if (remainingLines.Length == 0)
                                    {
                                        break;
                                    }
                                    for (int field = 1; field <= fields.GetUpperBound(0); field++)
                                    {
                                        fields[field] = MBString.Str_Nxt_Str(1, ref remainingLines, "\t");
                                        pendingLine = -1;
                                    }
                                    GlobalValues.GlbDta = new string[fields.GetUpperBound(0) + 1];
                                    for (int field = 1; field <= fields.GetUpperBound(0); field++)
                                    {
                                        GlobalValues.GlbDta[field] = fields[field];
                                    }
                                }

                                // The totals array is 1-based to match the four-name field list
                                // given to Rpt_Usg_Str below.
                                totals[1] = MBString.Str_Fmt_Cur(balanceTotal);
                                totals[2] = MBString.Str_Fmt_Cur(retainageTotal);
                                totals[3] = MBString.Str_Fmt_Cur(discountTotal);
                                totals[4] = MBString.Str_Fmt_Cur(setPayTotal);
                                ReportUtilities.Rpt_Wid_Orp(conn, "2,3", RptLns, GlobalValues.RptHdr, ref output, ref tabWidth);
                                // The footer line prints with an empty field array, because fields
                                // was reset after the last invoice line.
                                ReportUtilities.Rpt_Usg_Str(conn, fieldList, RptLns[2], fields, ref output, ref tabWidth, ref GlobalValues.RptHdr);
                                if (isCanada)
                                {
                                    // The Canadian edition prints three totals with no retainage
                                    // column. In that case the field list covers only three of the
                                    // four totals, so discount and set-to-pay move up one place.
                                    totals[2] = MBString.Str_Fmt_Cur(discountTotal);
                                    totals[3] = MBString.Str_Fmt_Cur(setPayTotal);
                                    ReportUtilities.Rpt_Usg_Str(conn, "acpinv*balanc,acpinv*dscavl,acpinv*setpay", RptLns[3], totals, ref output, ref tabWidth, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str(conn, "acpinv*balanc,acpinv*retain,acpinv*dscavl,acpinv*setpay", RptLns[3], totals, ref output, ref tabWidth, ref GlobalValues.RptHdr);
                                }
                                // Each voucher is closed as a separate report here; the call after
                                // the loop closes the output once more.
                                ReportUtilities.Rpt_End_Rpt(conn, ref output);

                                // The posting line holds, tab-delimited: voucher number,
                                // set-to-pay total, discount total, vendor, payee (empty for a
                                // combined voucher), then the invoice list.
                                postingLines[voucher] = GlobalValues.VarDta[1] + "\t" + setPayTotal.ToString().Trim() + "\t" + discountTotal.ToString().Trim() + "\t" + rowVendor.ToString().Trim() + "\t" + payeeName + "\t" + invoiceList;
                                // Vouchers take consecutive numbers from the starting number.
                                // Afterwards VarDta[1] and ChkAsg both hold the number after the
                                // last printed voucher, which serves as the upper bound for a
                                // partial post.
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1;
                                GlobalValues.VarDta[1] = GlobalConstants.ChkAsg.ToString();
                            }
                        }
                    }
                    ReportUtilities.Rpt_End_Rpt(conn, ref output);

                    // Post the printed vouchers
                    if (GlobalValues.IsPrinterOutput && GlobalConstants.ChkAsg > 0)
                    {
                        // The printed output goes to the report file before the posting form
                        // opens, so the user can inspect the vouchers before choosing what to
                        // post.
                        ReportInitializer initializer = new ReportInitializer();
                        initializer.OutputReport(null, null, GlobalValues.RptFnm);
                        GlobalConstants.PrnVch = -1;
                        ZalriRix.MasterBuilder.Forms.Common.PostChecks.DefInstance.TypeOfCheck = ZalriRix.MasterBuilder.Forms.Common.PostChecks.CheckType.APVouchers;
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.PostChecks.DefInstance, 1);
                        // The posting form returns its choice in ChkAsg. Zero posts every voucher.
                        // A positive value no greater than the next unused number posts vouchers
                        // numbered up to that value. Any other value posts nothing.
                        if (GlobalConstants.ChkAsg == 0)
                        {
                            try
                            {
                                // All postings and the next-number update share one transaction
                                // and are committed together. An SQL error instead goes to the
                                // handler below, which stops the run.
                                using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
                                {
                                    for (int voucher = 1; voucher <= postingLines.GetUpperBound(0); voucher++)
                                    {
                                        PostVoucher(transaction, postingLines[voucher], GlobalValues.VarDta, APPostingYear, APPrd, clearingAccount, saved1099);
                                    }
                                    // After a full post, the clearing account's next number is set
                                    // to the last voucher's number, read as the first token of its
                                    // posting line.
                                    lastLine = postingLines[postingLines.GetUpperBound(0)];
                                    voucherNumber = MBString.Str_Nxt_Str(1, ref lastLine, "\t");
                                    if (MBString.Str_Num_Val(voucherNumber) < long.MaxValue)
                                    {
                                        MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", voucherNumber, clearingAccount.ToString(), "recnum", false);
                                    }
                                    transaction.Commit();
                                    if (transaction.HasMessages())
                                    {
                                        using (ScrollableMessage messages = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                        {
                                            messages.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                        }
                                    }
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException sqlException)
                            {
                                Sage.Diagnostics.Log.Exception(sqlException, "", "");
                                ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                            MBMessageBox.mbMsgBox("Voucher Posting is Complete!");
                        }
                        else if (GlobalConstants.ChkAsg > 0 && GlobalConstants.ChkAsg <= MBString.Str_Num_Val(GlobalValues.VarDta[1]))
                        {
                            // A partial post follows the same transaction pattern as a full post.
                            try
                            {
                                using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
                                {
                                    for (int voucher = 1; voucher <= postingLines.GetUpperBound(0); voucher++)
                                    {
                                        // Posting lines are in ascending voucher order, so the
                                        // first number above ChkAsg ends the loop and nothing
                                        // after it is posted.
                                        checkedLine = postingLines[voucher];
                                        voucherNumber = MBString.Str_Nxt_Str(1, ref checkedLine, "\t");
                                        if (MBString.Str_Num_Val(voucherNumber) > GlobalConstants.ChkAsg)
                                        {
                                            break;
                                        }
                                        PostVoucher(transaction, postingLines[voucher], GlobalValues.VarDta, APPostingYear, APPrd, clearingAccount, saved1099);
                                    }
                                    // After a partial post, the clearing account's next number is
                                    // set to the ChkAsg the user chose rather than a printed
                                    // number.
                                    if (GlobalConstants.ChkAsg < long.MaxValue)
                                    {
                                        MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), clearingAccount.ToString(), "recnum", false);
                                    }
                                    transaction.Commit();
                                    // Messages gathered by the transaction during posting are
                                    // shown after commit.
                                    if (transaction.HasMessages())
                                    {
                                        using (ScrollableMessage messages = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                        {
                                            messages.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                        }
                                    }
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException sqlException)
                            {
                                // The SQL error is logged and shown, and the run stops; the
                                // completion message appears only on success.
                                Sage.Diagnostics.Log.Exception(sqlException, "", "");
                                ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                            MBMessageBox.mbMsgBox("Voucher Posting is Complete!");
                        }

                        // An open set-to-pay form, if present, is refreshed so it stops listing
                        // the invoices just posted.
                        if (ZalriRix.MasterBuilder.Forms.AP.Frm4_3_2.HasInstance())
                        {
                            ZalriRix.MasterBuilder.Forms.AP.Frm4_3_2.DefInstance.UpdateSetToPayList(conn);
                        }
                        // The stop light is set once posting is handled, as the early exits do.
                        PrintingStopLight.IsRed = true;
                    }
                }
            }  // Connection

        } // Rpt04030421

    }  // Class PayableReports
}  // Namespace
