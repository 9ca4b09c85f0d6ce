/*
 * Validates payments entered against contract invoices (table acrinv, Grid1) and service invoices
 * (table srvinv, Grid2), then posts a manually entered electronic receipt through
 * LedgerProcessor.PostElectronicReceipt. The menu handler first checks the deposit and posting
 * account and shows the receipt-details form, exchanging values through fields on the default
 * instance. It then moves the chosen period onto the toolbar button and calls
 * CreateInvoiceObjectsForElectronicReceipts, which checks every grid row against its stored
 * invoice and builds the list of invoices being paid. Any failed row goes through
 * SelectGridAfterError, which resets selection, tab and cursor and returns false. The remaining
 * handlers send popup-menu commands to the grid on the active tab and set report selectors before
 * printing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_3 : VbxForm
    {
        /// <summary>
        /// Returns true only when both grids pass every check; the out list then holds one entry
        /// for each row that carries a nonzero amount in any of its three payment columns. The out
        /// period and year are assigned before any check, so they are set even when the method
        /// returns false.
        /// </summary>
        private bool CreateInvoiceObjectsForElectronicReceipts(Connection connection,
            out List<ZalriRix.MasterBuilder.Posting.InvoicePaidByElectronicReceipt> invoicesPostedByCreditCard, out int period, out int postingYear)
        {
            decimal VerRsvTbDt = 0M;
            decimal VerRsvTbDs = 0M;
            decimal VerRsvTbRe = 0M;
            decimal VerRsvTbTp = 0M;
            string RCDFields = string.Empty;
            string tRead = string.Empty;
            string[] lngLenDta = null;
            int nStt = 0;
            decimal debitsTotal = 0M;
            decimal creditsTotal = 0M;
            decimal dblLTmFnl = 0M;
            decimal dblLothAm = 0M;
            decimal dblVdAmt = 0M;
            decimal dblPchAmt = 0M;
            decimal dblLCTmFnl = 0M;
            decimal dblTTmFnl = 0M;
            decimal dblSvBalcf = 0M;
            int lngLenRw = 0;

            // The list is created first so the out parameter is always assigned; on failure the
            // caller may receive an empty or partly filled list.
            invoicesPostedByCreditCard = new List<Posting.InvoicePaidByElectronicReceipt>();

            // Reads whatever period the toolbar button shows; the manual-entry handler sets that
            // button just before calling here, so the period chosen in the receipt form is the one
            // validated and posted.
            mbToolBar1.GetPeriodAndYearFromButton(out period, out postingYear);

            // A nonzero result from Dbs_Grd_Vld stops posting with no message of its own here; the
            // same test is then applied to Grid2.
            if (DBFunctions.Dbs_Grd_Vld(Grid1, 1, false) != 0)
                return false;

            if (DBFunctions.Dbs_Grd_Vld(Grid2, 1, false) != 0)
                return false;

            // Frm_Vfy_Txt signals failure with 0, unlike the grid checks above, which fail on
            // nonzero.
            if (FormManager.Frm_Vfy_Txt(this, 0M) == 0)
                return false;

            // Text1[5] holds the client, and posting is refused when it is empty.
            if (Text1[5].Text.Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to post. Missing required Client.");
                return false;
            }

            // Pst_Msg takes the control by ref, so the array element is first copied into a local;
            // a result of -1 aborts.
            Control tmpc = Text1[1];
            if (MessageStrings.Pst_Msg(period, postingYear, ref tmpc) == -1) return false;
            // Period 0 triggers the archive warning, and a true result from it cancels posting.
            if (period == 0 && Posting.LedgerProcessor.Lgr_Archive_Warning()) return false;

            Cursor.Current = Cursors.WaitCursor;
            // Rows are visited from index 1 to Rows - 1, so row 0 is never read as data.
            for (int lngLenIn = 1; lngLenIn <= Grid1.Rows - 1; lngLenIn++)
            {
                // Grd_Get returns the row as text and Grd_Lin splits it into lngLenDta, which is
                // sized to the grid's column count so each column index used below is within
                // bounds.
                tRead = GridManager.Grd_Get(Grid1, lngLenIn, lngLenIn, 1, 0);
                lngLenDta = new string[Grid1.Cols];
                GridManager.Grd_Lin(ref lngLenRw, ref tRead, lngLenDta);
                // Column 1 holds the invoice record number; rows whose value there is not positive
                // are skipped entirely and get no checks.
                if (MBString.Str_Num_Val(lngLenDta[1]) > 0)
                {
                    VerRsvTbTp = MBString.Str_Num_Val(lngLenDta[6]);
                    VerRsvTbRe = MBString.Str_Num_Val(lngLenDta[7]);
                    VerRsvTbDs = MBString.Str_Num_Val(lngLenDta[8]);
                    VerRsvTbDt = MBString.Str_Num_Val(lngLenDta[9]);
                    dblSvBalcf = MBString.Str_Num_Val(lngLenDta[11]);
                    dblVdAmt = MBString.Str_Num_Val(lngLenDta[12]);
                    dblPchAmt = MBString.Str_Num_Val(lngLenDta[13]);
                    creditsTotal += System.Math.Abs(dblSvBalcf);
                    debitsTotal += System.Math.Abs(dblPchAmt);
                    // GetField returns the five requested fields tab-separated, or an empty string
                    // when no acrinv record has that recnum.
                    RCDFields = MiddleMan.GetField(connection, "acrinv",
                        "invttl,amtpad,dsctkn,invbal,status", lngLenDta[1], "recnum");
                    if (RCDFields.Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Contract invoice not found on line# " + lngLenIn);
                        return SelectGridAfterError(Grid1, 0);
                    }

                    // Each Str_Nxt_Str call takes the next tab-separated value from RCDFields, so
                    // these five reads must stay in the same order as the field list: invttl,
                    // amtpad, dsctkn, invbal, status.
                    dblLCTmFnl = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    dblLTmFnl = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    dblLothAm = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    dblTTmFnl = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    nStt = (int) MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    // A voided invoice may still appear in the grid, but only if all three payment
                    // columns are zero.
                    if (nStt == (int) PostStatus.Void)
                    {
                        if (dblSvBalcf != 0M || dblVdAmt != 0M || dblPchAmt != 0M)
                        {
                            MBMessageBox.mbMsgBox("Contract invoice on line# " + lngLenIn +
                                                  " has been voided. Payment of any kind cannot be applied to a voided invoice.");
                            return SelectGridAfterError(Grid1, 0);
                        }
                    }

                    // The cursor is reset before the message box because the loop runs under the
                    // wait cursor.
                    if (dblVdAmt < 0M)
                    {
                        Cursor.Current = Cursors.Default;
                        string @string = "Negative Overpayment amounts are not allowed. (See line " + lngLenIn +
                                         " in Contract Invoices grid.)";
                        MBMessageBox.mbMsgBox(@string, 64);
                        return SelectGridAfterError(Grid1, 0);
                    }

                    // Grid number 1 tells Vfy_Csh_Grd which grid the row belongs to; the stored
                    // invoice amounts read above are passed alongside the row's entered amounts.
                    if (Vfy_Csh_Grd(1, lngLenIn, VerRsvTbTp, VerRsvTbRe, dblSvBalcf, dblVdAmt, dblPchAmt, dblLothAm,
                            dblLTmFnl, dblTTmFnl) != 0)
                        return SelectGridAfterError(Grid1, 0);
                    // The period check applies only to rows that actually carry a payment, so rows
                    // with all three amounts at zero may reference invoices from any period.
                    if (dblSvBalcf != 0M || dblVdAmt != 0M || dblPchAmt != 0M)
                    {
                        var lastPostedInvoicePeriod = string.Empty;
                        var paymentRequestedPeriod = string.Empty;
                        if (Posting.LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(connection,
                                MBString.Str_Num_Val(lngLenDta[1]), "acrinv", period, postingYear,
                                out lastPostedInvoicePeriod, out paymentRequestedPeriod))
                        {
                            string tMssg = "Unable to continue. Receipts cannot be posted to periods prior to the invoice." +
                                           GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                            tMssg += "You selected " + paymentRequestedPeriod + " for posting the receipt, but invoice record " +
                                     (lngLenDta[1].ToString()) + " on row " + (lngLenIn.ToString()) +
                                     " in the Contract Invoices grid is posted to " +
                                     lastPostedInvoicePeriod;
                            tMssg += ". The selected period needs to be " + lastPostedInvoicePeriod +
                                     " or later.";
                            MBMessageBox.mbMsgBox(tMssg, 64);
                            return SelectGridAfterError(Grid1, 0);
                        }
                    }


                    // Example: a row with 150 in column 11 and 0 in columns 12 and 13 adds an
                    // entry (record number, 150, 0, 0, 1), where the final 1 marks a contract-grid
                    // row; a row with all three at zero adds nothing.
                    if (dblSvBalcf != 0M || dblVdAmt != 0M || dblPchAmt != 0M)
                    {
                        var invoicePaidByElectronicReceipt = new Posting.InvoicePaidByElectronicReceipt(
                            MBString.Str_Num_Val(lngLenDta[1]),
                            dblSvBalcf, dblVdAmt, dblPchAmt, 1);
                        invoicesPostedByCreditCard.Add(invoicePaidByElectronicReceipt);
                    }
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            // The service grid goes through the same steps, but its payment amounts sit one column
            // earlier (10, 11, 12 instead of 11, 12, 13), and errors switch to tab 1.
            for (int lngLenIn = 1; lngLenIn <= Grid2.Rows - 1; lngLenIn++)
            {
                tRead = GridManager.Grd_Get(Grid2, lngLenIn, lngLenIn, 1, 0);
                lngLenDta = new string[Grid2.Cols];
                GridManager.Grd_Lin(ref lngLenRw, ref tRead, lngLenDta);
                if (MBString.Str_Num_Val(lngLenDta[1]) > 0)
                {
                    VerRsvTbTp = MBString.Str_Num_Val(lngLenDta[6]);
                    VerRsvTbRe = MBString.Str_Num_Val(lngLenDta[7]);
                    VerRsvTbDs = MBString.Str_Num_Val(lngLenDta[8]);
                    dblSvBalcf = MBString.Str_Num_Val(lngLenDta[10]);
                    dblVdAmt = MBString.Str_Num_Val(lngLenDta[11]);
                    dblPchAmt = MBString.Str_Num_Val(lngLenDta[12]);
                    creditsTotal += System.Math.Abs(dblSvBalcf);
                    debitsTotal += System.Math.Abs(dblPchAmt);
                    RCDFields =
                        MiddleMan.GetField(connection, "srvinv",
                            "invttl,amtpad,dsctkn,invbal,status",
                            lngLenDta[1], "recnum");
                    if (RCDFields.Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Service invoice not found on line# " + lngLenIn);
                        return SelectGridAfterError(Grid2, 1);
                    }

                    // The field order must match the srvinv field list, exactly as in the contract
                    // loop.
                    dblLCTmFnl = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    dblLTmFnl = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    dblLothAm = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    dblTTmFnl = MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    nStt = (int) MBString.Str_Num_Val((MBString.Str_Nxt_Str(1, ref RCDFields, "\t")));
                    if (nStt == (int) PostStatus.Void)
                    {
                        if (dblSvBalcf != 0M || dblVdAmt != 0M || dblPchAmt != 0M)
                        {
                            MBMessageBox.mbMsgBox("Service invoice on line# " + lngLenIn +
                                                  " has been voided. Payment of any kind cannot be applied to a voided invoice.");
                            return SelectGridAfterError(Grid2, 1);
                        }
                    }

                    if (dblVdAmt < 0M)
                    {
                        Cursor.Current = Cursors.Default;
                        string str = "Negative Overpayment amounts are not allowed. (See line " + lngLenIn +
                                     " in Service Invoices grid.)";
                        MBMessageBox.mbMsgBox(str, 64);
                        return SelectGridAfterError(Grid2, 1);
                    }

                    // Grid number 2 marks these rows as service-grid rows for Vfy_Csh_Grd.
                    if (Vfy_Csh_Grd(2, lngLenIn, VerRsvTbTp, VerRsvTbRe, dblSvBalcf, dblVdAmt, dblPchAmt, dblLothAm,
                            dblLTmFnl, dblTTmFnl) != 0)
                        return SelectGridAfterError(Grid2, 1);

                    if (dblSvBalcf != 0M || dblVdAmt != 0M || dblPchAmt != 0M)
                    {
                        var lastPostedInvoicePeriod = string.Empty;
                        var paymentRequestedPeriod = string.Empty;
                        if (Posting.LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(connection,
                                MBString.Str_Num_Val(lngLenDta[1]), "srvinv", period, postingYear,
                                out lastPostedInvoicePeriod, out paymentRequestedPeriod))
                        {
                            string tMssg = "Unable to continue. Receipts cannot be posted to periods prior to the invoice." +
                                           GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                            tMssg += "You selected " + paymentRequestedPeriod + " for posting the receipt, but invoice record " +
                                     (lngLenDta[1].ToString()) + " on row " + (lngLenIn.ToString()) +
                                     " in the Services Invoices grid is posted to " +
                                     lastPostedInvoicePeriod;
                            tMssg += ". The selected period needs to be " + lastPostedInvoicePeriod +
                                     " or later.";
                            MBMessageBox.mbMsgBox(tMssg, 64);
                            return SelectGridAfterError(Grid2, 1);
                        }
                    }

                    if (dblSvBalcf != 0M || dblVdAmt != 0M || dblPchAmt != 0M)
                    {
                        var invoicePaidByElectronicReceipt = new Posting.InvoicePaidByElectronicReceipt(
                            MBString.Str_Num_Val(lngLenDta[1]),
                            dblSvBalcf, dblVdAmt, dblPchAmt, 2);
                        invoicesPostedByCreditCard.Add(invoicePaidByElectronicReceipt);
                    }
                }
            }

            // VerifyCreditsTaken runs only after both grids have passed, and its failure also
            // restores the default cursor.
            if (!VerifyCreditsTaken(connection))
            {
                Cursor.Current = Cursors.Default;
                return false;
            }

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Always returns false so callers can write "return SelectGridAfterError(...)"; it moves
        /// the selection to row 1, column 1 of the failing grid, brings that grid's tab forward,
        /// and clears the wait cursor.
        /// </summary>
        private bool SelectGridAfterError(MBGrid grid, int tabIndex)
        {
            grid.Col = 1;
            grid.ColSel = 1;
            grid.Row = 1;
            grid.RowSel = 1;
            // The tab is changed only when it differs from the current one, which avoids
            // reassigning the selected index needlessly.
            if (SSTab1.SelectedIndex != tabIndex)
                SSTab1.SelectedIndex = tabIndex;
            Cursor.Current = Cursors.Default;
            return false;
        }

        public void Mnu_PostManualEntry_Click(Object eventSender, EventArgs eventArgs)
        {
            // A non-null Tag on the menu item is treated as a security key, and a restricted
            // action ends the handler silently.
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                    return;
            }
            // One connection serves both validation and posting and is disposed when the handler
            // leaves, including on each early return.
            using (Connection cons = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int period;
                int year;
                Dsp_Ttl();
                // Dsp_Ttl runs first, and the deposit amount is then read from its label; a
                // negative amount is allowed here and later becomes a Credit transaction.
                var amount = MBString.Str_Num_Val(lbl_Deposit.Text);
                if (amount == 0M)
                {
                    MBMessageBox.mbMsgBox("Unable to continue. There is no deposit amount.");
                    return;
                }

                //The GUI prompts users for a credit card receipt account. However, when they
                //select one of the "electronic receipts" payment types from the "Payment type" section, it's supposed to be checked.
                if (!IsCreditCardPostingAccountSelected(ElectronicReceiptsPostingAccount))
                    return;

                // The toolbar's current period and year seed the receipt form before it is shown.
                mbToolBar1.GetPeriodAndYearFromButton(out tempManualReceiptPeriod, out tempManualReceiptYear);

                // The receipt form and this handler exchange values through these fields on the
                // default instance, so the temp values are written there before showing it and
                // read back afterwards.
                Forms.AR.Frm3_3.DefInstance.manualReceiptDate = tempManualReceiptDate;
                Forms.AR.Frm3_3.DefInstance.manualReceiptVANReference = tempManualReceiptVANReference;
                Forms.AR.Frm3_3.DefInstance.manualReceiptCardHolderName = tempManualReceiptCardHolderName;
                Forms.AR.Frm3_3.DefInstance.manualReceiptPaymentType = tempManualReceiptPaymentType;
                Forms.AR.Frm3_3.DefInstance.manualReceiptLast4 = tempManualReceiptLast4;
                Forms.AR.Frm3_3.DefInstance.manualReceiptPeriod = tempManualReceiptPeriod;
                Forms.AR.Frm3_3.DefInstance.manualReceiptYear = tempManualReceiptYear;

                FormManager.Frm_Shw_Frm(Forms.GL.ElectronicReceipt.DefInstance, 1);

                //After we have shown them the form, check and see if they wanted to continue or if they hit the Cancel button.
                if (Forms.AR.Frm3_3.DefInstance.manualReceiptDate.Length == 0)
                {
                    // On cancel, every temp value is cleared so the next manual entry starts
                    // empty.
                    tempManualReceiptDate = "";
                    tempManualReceiptVANReference = "";
                    tempManualReceiptCardHolderName = "";
                    tempManualReceiptPaymentType = "";
                    tempManualReceiptLast4 = "";
                    tempManualReceiptPeriod = 0;
                    tempManualReceiptYear = 0;
                    return;
                }

                // Keeping the accepted values in the temp fields lets the next manual entry open
                // prefilled with them.
                tempManualReceiptDate = Forms.AR.Frm3_3.DefInstance.manualReceiptDate;
                tempManualReceiptVANReference = Forms.AR.Frm3_3.DefInstance.manualReceiptVANReference;
                tempManualReceiptCardHolderName = Forms.AR.Frm3_3.DefInstance.manualReceiptCardHolderName;
                tempManualReceiptPaymentType = Forms.AR.Frm3_3.DefInstance.manualReceiptPaymentType;
                tempManualReceiptLast4 = Forms.AR.Frm3_3.DefInstance.manualReceiptLast4;
                tempManualReceiptPeriod = Forms.AR.Frm3_3.DefInstance.manualReceiptPeriod;
                tempManualReceiptYear = Forms.AR.Frm3_3.DefInstance.manualReceiptYear;

                // Setting the button here is what makes CreateInvoiceObjectsForElectronicReceipts
                // read the period chosen in the receipt form.
                mbToolBar1.SetPostingPeriodOnButton(tempManualReceiptPeriod, tempManualReceiptYear);

                // Account, pay method and date are written into the form fields that the validator
                // and posting code read; the date goes into Text1[1], the control Pst_Msg is
                // given.
                Text1[15].Text = ElectronicReceiptsPostingAccount.ToString();
                Text1[4].Text = "1"; //Pay Method
                Text1[1].Text = tempManualReceiptDate;
                Text1[7].Text = "Description"; //Default text "Description". The way the architecture is used, this can't be passed around without a lot of refactoring, so 
                //just go with the default.

                var invoicesPostedByCreditCard = new List<Posting.InvoicePaidByElectronicReceipt>();
                // Posting happens only when every grid row validated.
                if (CreateInvoiceObjectsForElectronicReceipts(cons, out invoicesPostedByCreditCard, out period,
                        out year))
                {
                    var customerId = MBString.Str_Num_Val(Text1[5].Text);
                    var discountTaken = MBString.Str_Num_Val(lbl_Discount.Text);
                    var overpayment = MBString.Str_Num_Val(lbl_Ovrpay.Text);
                    var electronicTransactionType =
                        ZalriRix.MasterBuilder.Posting.LedgerProcessor.ElectronicTransactionType.Unknown;
                    // Example: a deposit of 250 gives Sale and -40 gives Credit; zero returned
                    // earlier, so Unknown is never posted from here.
                    if (amount > 0M)
                        electronicTransactionType = ZalriRix.MasterBuilder.Posting.LedgerProcessor
                            .ElectronicTransactionType.Sale;
                    else if (amount < 0M)
                        electronicTransactionType = ZalriRix.MasterBuilder.Posting.LedgerProcessor
                            .ElectronicTransactionType.Credit;

                    // On a false result the handler returns with the form unchanged, so the user
                    // can correct and retry.
                    if (!ZalriRix.MasterBuilder.Posting.LedgerProcessor.PostElectronicReceipt(cons, customerId, true,
                            invoicesPostedByCreditCard, electronicTransactionType, amount, discountTaken,
                            ElectronicReceiptsPostingAccount, tempManualReceiptDate, "", tempManualReceiptVANReference,
                            period, year, Text1[33].Text, tempManualReceiptCardHolderName,
                            tempManualReceiptPaymentType, tempManualReceiptLast4, ""))
                        return;

                    // The change marker is cleared before New_Rcd is called with the same
                    // connection.
                    Changes = 0;
                    New_Rcd(cons);
                }
            }
        }

        /// <summary>
        /// The popup command is found by the sender's position in the Mnu_Pop array, and the target
        /// grid by the selected tab: tab 0 uses Grid1 and Text2, and any other tab uses Grid2 and
        /// Text3.
        /// </summary>
        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {
            switch (SSTab1.SelectedIndex)
            {
                case 0:
                {
                    Grid1.Refresh();
                    switch (Array.IndexOf(Mnu_Pop, eventSender))
                    {
                        case 0:
                            // WndSrc records which grid (1 or 2) Grd_Wnd is acting on.
                            GlobalConstants.WndSrc = 1;
                            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                            break;
                        case 1:
                            // Item 1 is handled by sending the F6 key to the focused control.
                            SendKeys.Send("{F6}");
                            break;
                        case 2:
                        {
                            // Item 2 opens a short-lived connection just for Pck_Lst.
                            using (Connection cons =
                                   ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                Pck_Lst(cons);
                            break;
                        }
                        default:
                            // Other items go to Grd_Btn; a GrdChg of -1 marks the form as changed,
                            // and the grid's current cell text is saved in LstDta.
                            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref GrdChg, Text2, Btn_Gtx[1]);
                            if (GrdChg == -1) Changes = -1;
                            LstDta = Grid1.CtlText;
                            break;
                    }
                    // On tab 0, focus is returned through Grd_Pop_Fcs after every command; on
                    // other tabs this happens only in the default branch.
                    GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);

                    break;
                }
                default:
                {
                    Grid1.Refresh();

                    switch (Array.IndexOf(Mnu_Pop, eventSender))
                    {
                        case 0:
                            GlobalConstants.WndSrc = 2;
                            GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                            break;
                        case 1:
                            SendKeys.Send("{F6}");
                            break;
                        case 2:
                        {
                            using (Connection cons =
                                   ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                Pck_Lst(cons);
                            break;
                        }
                        default:
                            GridManager.Grd_Btn(Grid2, Array.IndexOf(Mnu_Pop, eventSender), ref GrdChg, Text3, Btn_Gtx[2]);
                            GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid2);
                            if (GrdChg == -1) Changes = -1;
                            // The service grid's current cell text is kept in LstSrv.
                            LstSrv = Grid2.CtlText;
                            break;
                    }


                    break;
                }
            }
        }

        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            // All three report selectors are set before the print form is shown; only RptMn3
            // differs, with 2 for electronic receipts and 1 otherwise.
            if (isElectronicReceipts)
            {
                GlobalConstants.RptMn1 = 3;
                GlobalConstants.RptMn2 = 3;
                GlobalConstants.RptMn3 = 2;
            }
            else
            {
                GlobalConstants.RptMn1 = 3;
                GlobalConstants.RptMn2 = 3;
                GlobalConstants.RptMn3 = 1;
            }
            // The modal flag is passed as an integer, along with the report key and this window's
            // handle.
            FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal),
                Forms.Common.ReportPrinting.reportNameKey, Handle.ToInt32());
        }
    }
}
