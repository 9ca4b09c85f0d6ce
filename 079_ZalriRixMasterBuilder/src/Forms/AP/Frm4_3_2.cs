/*
 * Lists every vendor with invoices set to pay as a checkable grid row and turns the checked rows
 * into a payment run. Load and refresh call InitializeVendorList: Build_List groups open acpinv
 * rows by vendor into parallel arrays, and Place_In_List turns those arrays into rows plus four
 * zero-width data columns. Checking rows updates the running total and enables the Pay button.
 * Command1_Click then re-reads each selected invoice, validates it, and hands off to report
 * printing or a payment form through globals such as GlobalConstants.PrtRecNum and RptMn1–RptMn3.
 * Period and year come from the toolbar button that Load sets.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.UserMessages;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.StringUtilities;
using MsgBoxButtons = Microsoft.VisualBasic.MsgBoxStyle;

namespace ZalriRix.MasterBuilder.Forms.AP
{

    internal partial class Frm4_3_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Caption as the designer set it, saved at load so each resize or show rebuilds the title
        /// from it rather than from a title GetDynamicWindowTitle has already changed.
        /// </summary>
        private string formBasicCaption = string.Empty;

        /// <summary>
        /// Index 0 is the Pay Vendors / Record Payment button and index 1 is Cancel.
        /// InitializeCommand1 fills both after InitializeComponent, so the entries are null until
        /// the constructor finishes. Command1_Click tells the two buttons apart by their position
        /// here.
        /// </summary>
        public Button[] Command1 = new Button[2];

        public VbxTextBox[] Text1 = new VbxTextBox[3];

        /// <summary>
        /// Parallel arrays filled by Build_List, one slot per grid row, all at the same index. Slot
        /// 0 is left unused, so real entries start at 1. VendNum holds the vendor number, which
        /// repeats when a vendor also has rows for secondary payees.
        /// </summary>
        decimal[] VendNum;
        /// <summary>
        /// Set-to-pay total for the row: the sum of the vendor's invoice remainders, or the single
        /// amount assigned to one secondary payee.
        /// </summary>
        decimal[] VendAmount;
        /// <summary>
        /// dscavl summed over the vendor's set-to-pay invoices.
        /// </summary>
        decimal[] VendDiscountAmount;
        /// <summary>
        /// Tab-terminated list of acpinv record numbers whose remaining amount belongs to this row.
        /// It is empty for secondary-payee rows. Command1_Click walks it to re-validate each
        /// invoice.
        /// </summary>
        string[] VendInvoiceRecords;
        /// <summary>
        /// Tab-terminated amounts matching VendInvoiceRecords entry by entry. Each is the invoice's
        /// set-to-pay left after secondary payees were taken out.
        /// </summary>
        string[] VendInvoiceRecordsToPayAmount;
        /// <summary>
        /// Secondary payee name for a two-party row, or empty for the vendor's own row. A non-empty
        /// value hides ACH/EFT availability for that row, and the ACH/EFT and record-payment
        /// options refuse such rows.
        /// </summary>
        string[] SecondPayee;
        /// <summary>
        /// Passed by reference to Frm_Frm_Lod at load.
        /// </summary>
        int Changes;
        /// <summary>
        /// Column last used for sorting. InitializeVendorList re-applies it after every rebuild, so
        /// the grid keeps its order across refreshes.
        /// </summary>
        private int _lastColumnSelected = 0;

        /// <summary>
        /// Shared default instance handed out by DefInstance.
        /// </summary>
        private static Frm4_3_2 m_vb6FormDefInstance;
        /// <summary>
        /// True only while DefInstance is constructing the form, so the constructor registers
        /// itself as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Click handler that ConfigureToolBar attaches to every toolbar button. It calls
        /// Frm_Nxt_Tab first, then routes by button name to the handlers the menu items use. Any
        /// other name gets only the Frm_Nxt_Tab call.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.FormManager.Frm_Nxt_Tab(this);
            
            // The sender is cast to ToolStripButton because only buttons of that type are wired to
            // this handler.
            string btnID = ((ToolStripButton)eventSender).Name;

            if (btnID == "btnPeriod")
            {
                Mnu_Period_Click(this.Mnu_Period, eventArgs);
            }
            else if (btnID == "btnRefreshGrid")
            {
                MnuRefresh_Click(MnuRefresh, eventArgs);
            }
        }

        /// <summary>
        /// Turns the checked rows into a report filter in GlobalConstants.PrtRecNum:
        /// "INLIST\tacpinv.vndnum," followed by the distinct vendor numbers in grid order. Example:
        /// checked rows for vendors 12, 15 and 12 give "INLIST\tacpinv.vndnum,12,15". With nothing
        /// checked it stores an empty string.
        /// </summary>
        private void SetReportVendorSelectionCriteria()
        {
            string vendorList = string.Empty;
            List<decimal> vendors = new List<decimal>();

            foreach (ListViewItem listItem in listView1.CheckedItems)
            {
                decimal vendor = MBString.Str_Num_Val(listItem.Text);
                // A vendor can own several rows (its own row plus secondary-payee rows), so
                // duplicates are dropped before the list is built.
                if (!vendors.Contains(vendor))
                {
                    vendors.Add(vendor);
                }
            }

            foreach (var value in vendors)
            {
                vendorList += value.ToString() + ",";
            }

            // Substring drops the trailing comma the loop leaves.
            if (vendorList.Length > 0)
            {
                GlobalConstants.PrtRecNum = "INLIST\tacpinv.vndnum," + vendorList.Substring(0, vendorList.Length - 1);
            }
            else
            {
                GlobalConstants.PrtRecNum = string.Empty;
            }
        }

        /// <summary>
        /// Handles both bottom buttons; index 1 closes the form. Index 0 runs the payment path: it
        /// checks subscription, rights and selection, asks about preferred payment methods,
        /// re-reads every selected invoice from acpinv, then branches on the option and combo
        /// chosen. Each failed check shows a message and returns before any payment form is shown.
        /// One connection serves every database read.
        /// </summary>
        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Period = 0;
                int PostingYear = 0;
                string paymentType = string.Empty;

                // The local array shadows the field so Array.IndexOf can match the sender by
                // reference; array covariance lets the Button[] be viewed as object[].
                object[] Command1 = this.Command1;

                // Position 0 is the Pay Vendors / Record Payment button. Any other sender falls to
                // the else branch and closes the form.
                if (Array.IndexOf(Command1, eventSender) == 0)
                {
                    // Wording used in messages; it switches to UK terms below when the edition is
                    // UK.
                    string report = "ACH";
                    string paymentsName = "checks";
                    string singlePaymentName = "Check";
                    // Kept as int because later switches compare it against ProductEdition values
                    // again.
                    int type = (int)AppInit.GateKeeper.GetProductEdition();
                    if (type == (int)ProductEdition.UK)
                    {
                        paymentsName = "cheques";
                        singlePaymentName = "Cheque";
                        report = "EFT";
                    }

                    int mRes;
                    // An expired subscription stops the run with standard message 35, before any
                    // other check.
                    if (GlobalConstants.IsExpiredSubscription)
                    {
                        mRes = 0;
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(35, ref mRes, "");
                        return;
                    }

                    // Supervisors pass; other users need a nonzero GlobalConstants.PmChk.
                    if (!Security.IsCurrentUserSupervisor && GlobalConstants.PmChk == 0)
                    {
                        MBMessageBox.mbMsgBox("You have not been granted rights to print " + paymentsName + ", vouchers, pay by credit card, or pay using " + report + " in this company.");
                        return;
                    }

                    if (optCreatePaymentAndPost.Checked)
                    {
                        // Indexes 0 and 1 of cmbPayBy are Check/Cheque and Voucher, so this rule
                        // covers only those: if any row of a vendor is checked, every row of that
                        // vendor must be checked. InvalidSelectionList returns the unchecked rows
                        // that break the rule.
                        if (cmbPayBy.SelectedIndex < 2)  // paying by cheque or voucher
                        {
                            string list = InvalidSelectionList();
                            if (list.Length > 0)
                            {
                                string errorMessage = "You cannot pay by " + singlePaymentName + " or Voucher with the current selection. All payments for a vendor need to be selected if there is any payment selected for the vendor. The following payments need to be selected:" + GlobalConstants.CrtLnf;
                                errorMessage += GlobalConstants.CrtLnf + list;
                                MBMessageBox.mbMsgBox(errorMessage);
                                return;
                            }
                        }
                    }

                    // This can uncheck rows for vendors the user chose to skip, so it runs before
                    // the invoice loop reads CheckedIndices. It returns true on Cancel or when no
                    // rows are left checked.
                    if (CancelPaymentDuringPreferredPaymentMethodValidation(connection))
                    {
                        return;
                    }

                    // Period and year come from the toolbar button that Load set and Mnu_Period
                    // can change.
                    mbToolBar1.GetPeriodAndYearFromButton(out Period, out PostingYear);

                    foreach (var index in listView1.CheckedIndices)
                    {
                        // The invoice list comes from the hidden VendInvoiceRecords column, found
                        // by its key. Secondary-payee rows hold an empty list, so they skip this
                        // loop.
                        string invoiceRecords = listView1.Items[(int)index].SubItems[listView1.Columns["VendInvoiceRecords"].Index].Text;
                        // Each pass takes one record number off the front of invoiceRecords, until
                        // the tab-terminated list is empty.
                        while (invoiceRecords.Length > 0)
                        {
                            //get current invoice record number
                            string currentInvoiceRecord = MBString.Str_Nxt_Stx(ref invoiceRecords, "\t");
                            // Reads the invoice fresh from acpinv by record number, because its
                            // status or amounts may have changed since the grid was built. The
                            // values are taken off fieldRead in the same order as the field list.
                            string fieldRead = MiddleMan.GetField(connection,"acpinv", "status,invttl,amtpad,dsctkn,setpay,dscavl", MBString.Str_Num_Val(currentInvoiceRecord).ToString(), "recnum");
                            int status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldRead, "\t"));
                            decimal invoiceTotal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldRead, "\t"));
                            decimal amountPaid = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldRead, "\t"));
                            decimal discTaken = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldRead, "\t"));
                            decimal setToPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldRead, "\t"));
                            decimal discount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldRead, "\t"));

                            // Build_List loads only rows with status below 4, so a higher status
                            // now means the invoice was settled after the grid was built. Status 4
                            // is reported as paid and anything higher as voided.
                            if (status > 3)
                            {
                                string statusDescription = "voided";
                                if (status == 4)
                                {
                                    statusDescription = "paid";
                                }
                                // Yes refreshes the grid; either answer ends the run.
                                if (MBMessageBox.mbMsgBox("Unable to process payment. Invoice record# " + currentInvoiceRecord + " for Payee " + listView1.Items[(int)index].Text + " has already been " + statusDescription + ".\n\n" 
                                    + " The payment grid must be re-displayed. Do you want the system to refresh the grid now?", (int)MsgBoxButtons.YesNo) == (int)DialogResult.Yes)
                                {
                                    MnuRefresh_Click(MnuRefresh, eventArgs);
                                }
                                return;
                            }

                            // Rejects an invoice whose set-to-pay exceeds its remaining balance by
                            // more than half a cent; see HasValidInvoiceSetToPayAmount.
                            if (!HasValidInvoiceSetToPayAmount(invoiceTotal, amountPaid, discTaken, setToPay, discount))
                            {
                                MBMessageBox.mbMsgBox("Unable to process payment. Invoice record# " + currentInvoiceRecord + " for Payee " + listView1.Items[(int)index].Text + " is set to pay for more than the balance.");
                                return;
                            }

                            string invPeriod = string.Empty;
                            string invPostYear = string.Empty;
                            // Blocks payment to a period earlier than the invoice's own period.
                            // invPeriod and invPostYear come back filled for the message.
                            if (LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(connection, MBString.Str_Num_Val(currentInvoiceRecord), "acpinv", 
                                Period, PostingYear, out invPeriod, out invPostYear))
                            {
                                string errorMessage = "Unable to process payment. Payments cannot be posted to periods prior to the invoice." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                errorMessage += "You selected " + invPostYear + " for posting the payments, but invoice record " + currentInvoiceRecord + " for Payee " + listView1.Items[(int)index].Text + " is posted to " + invPeriod + ". The selected period needs to be " + invPeriod + " or later.";
                                MBMessageBox.mbMsgBox(errorMessage);
                                return;
                            }
                        }
                    }

                    // With period 0, Lgr_Archive_Warning gets a chance to stop the run; a true
                    // result returns.
                    if (Period == 0 && LedgerProcessor.Lgr_Archive_Warning())
                    {
                        return;
                    }

                    // Lowercase wording used in the zero-dollar messages below.
                    paymentType = "check";

                    switch (type)
                    {
                        case (int)ProductEdition.UK:
                            paymentType = "cheque";
                            break;
                    }

                    if (optCreatePaymentAndPost.Checked)
                    {
                        // The index follows the order in which Place_In_List adds items: 0
                        // check/cheque, 1 voucher, 2 ACH or EFT. Item 2 exists only when some
                        // listed vendor has ACH/EFT.
                        switch (cmbPayBy.SelectedIndex)
                        {
                            case 0: // paying by cheque
                                // Report selectors and the period are stored in globals before
                                // ReportPrinting is shown. This branch uses 4, 3, 5; the voucher
                                // branch uses 4, 3, 4.
                                GlobalConstants.RptMn1 = 4;
                                GlobalConstants.RptMn2 = 3;
                                GlobalConstants.RptMn3 = 5;
                                GlobalConstants.NoVarVal = -1;
                                PayableReports.APPrd = Period;
                                PayableReports.APPostingYear = PostingYear;
                                // Sets PrtRecNum from the checked vendors so the printed run
                                // covers only them.
                                SetReportVendorSelectionCriteria();
                                UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));  //show the print preview window
                                break;
                            case 1:  // paying by voucher
                                 //make sure none of the selected vendors have zero dollar payment
                                Dictionary<decimal, string> zeroDollarVendors = new Dictionary<decimal,string>();
                                // Voucher payments refuse rows with a zero set-to-pay. The
                                // dictionary keeps one entry per vendor, with the payee text of
                                // its first zero row; vendor 12 with two zero rows is listed once.
                                foreach (int selected in listView1.CheckedIndices)
                                {
                                    decimal vendor = MBString.Str_Num_Val(listView1.Items[selected].Text);
                                    // Column 2 holds the formatted set-to-pay amount, parsed back
                                    // to a number.
                                    decimal setPayAmount = MBString.Str_Num_Val(listView1.Items[selected].SubItems[2].Text);
                                    if (setPayAmount == 0 && !zeroDollarVendors.ContainsKey(vendor))
                                    {
                                        zeroDollarVendors.Add(vendor, listView1.Items[selected].SubItems[1].Text);
                                    }
                                }
                                if (zeroDollarVendors.Count > 0)
                                {
                                    // One vendor gets a plain message box; several get a
                                    // scrollable list with one line per vendor.
                                    if (zeroDollarVendors.Count == 1)
                                    {
                                        // cmbPostOnlyBy.Items[2] is always Manual Check or Manual
                                        // Cheque, the third item Place_In_List adds.
                                        MBMessageBox.mbMsgBox("Vendor " + zeroDollarVendors.Keys.First().ToString() + " - " + zeroDollarVendors.Values.First() + " has a zero dollar payment. You can only make zero dollar payments using the pay by " + paymentType + " option or record the payment by using the " + cmbPostOnlyBy.Items[2] + " option.");
                                    }
                                    else
                                    {
                                        var messageBuilder = new System.Text.StringBuilder();
                                        messageBuilder.Append("The following vendors have a zero dollar payment. You can only make zero dollar payments by using the pay by " + paymentType + " option or record the payment by using the " + cmbPostOnlyBy.Items[2] + " option." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
                                        foreach (KeyValuePair<decimal,string> info in zeroDollarVendors)
                                        {
                                            messageBuilder.Append("     " + info.Key + " - " + info.Value + GlobalConstants.CrtLnf);
                                        }

                                        // ScrollableMessage is disposable, so the using block
                                        // releases it once the user closes the message.
                                        using (ScrollableMessage voucherMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                        {
                                            voucherMessage.Show(messageBuilder.ToString(),
                                                ScrollableMessage.MsgBoxIcon.Information,
                                                ScrollableMessage.MsgBoxButtons.mbOkOnly);
                                        }
                                    }
                                    
                                    // Leaves the switch, and with it the method, without printing.
                                    break;
                                }

                                GlobalConstants.RptMn1 = 4;
                                GlobalConstants.RptMn2 = 3;
                                GlobalConstants.RptMn3 = 4;
                                GlobalConstants.NoVarVal = -1;
                                ZalriRix.MasterBuilder.Reporting.CodedReports.PayableReports.APPrd = Period;
                                ZalriRix.MasterBuilder.Reporting.CodedReports.PayableReports.APPostingYear = PostingYear;
                                SetReportVendorSelectionCriteria();
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));  //show the print preview window
                                break;
                            case 2:  // paying by eft or ach
                                if (type == (int)ProductEdition.UK)
                                {
                                    report = "EFT";
                                }
                                //make sure none of the selected vendors is not ACH/EFT enabled
                                if (NonACHEFTVendorsSelected())
                                {
                                    // Every checked row must show Yes in the ACH/EFT column.
                                    // NonACHEFTVendorsSelected returns true as soon as one row
                                    // does not.
                                    MBMessageBox.mbMsgBox("You can only pay vendors using " + report + " payments if the vendor has " + report + " available.");
                                    break;
                                }
                                //make sure none of the selected vendors has secondary payees
                                List<string> names = SelectedVendorsWithSecondaryPayeesAvailable(connection);
                                // A non-empty list means some checked row is a two-party row. The
                                // message lists the vendor and each vendor-and-payee pair.
                                if (names.Count > 0)
                                {
                                    string message = "You cannot pay vendors using " + report + " that have a two-party payment available. See the following Payees:" + GlobalConstants.CrtLnf;
                                    foreach (string name in names)
                                    {
                                        message = message + GlobalConstants.CrtLnf + name;
                                    }
                                    MBMessageBox.mbMsgBox(message);
                                    break;
                                }

                                // Filled with the vendor number only when the stop was a zero
                                // amount, so the message can name the vendor. It stays 0 when the
                                // stop was a negative amount.
                                decimal vendorZeroDollarPayment;
                                //make sure none of the selected vendors has zero dollar payment or negative set to pay amount
                                if (ZeroAmountOrNegativeACHEFTVendorsSelected(out vendorZeroDollarPayment))
                                {
                                    // Tells the zero case from the negative case: a positive
                                    // vendor number means
                                    // ZeroAmountOrNegativeACHEFTVendorsSelected stopped on a zero
                                    // row.
                                    if (vendorZeroDollarPayment > 0)
                                    {
                                        MBMessageBox.mbMsgBox("Vendor " + vendorZeroDollarPayment.ToString() + " has a zero dollar payment. You can only make zero dollar payments by paying by " + paymentType + " or record the payment by using the " + cmbPostOnlyBy.Items[2] + " option.");
                                    }
                                    else
                                    {
                                        MBMessageBox.mbMsgBox("You can only pay vendors using " + report + " that have positive set to pay amounts.");
                                    }
                                    break;
                                }

                                // UK editions pay through VendorEFT and others through
                                // VendorDirectDeposit. Both get the period and year before
                                // Frm_Shw_Frm is called with 1.
                                if (type == (int)ProductEdition.UK)
                                {
                                    VendorEFT.DefInstance.PrdSet = Period;
                                    VendorEFT.DefInstance.PostingYear = PostingYear;
                                    UIManagement.FormManager.Frm_Shw_Frm(VendorEFT.DefInstance, 1);
                                }
                                else
                                {
                                    VendorDirectDeposit.DefInstance.PrdSet = Period;
                                    VendorDirectDeposit.DefInstance.PostingYear = PostingYear;
                                    UIManagement.FormManager.Frm_Shw_Frm(VendorDirectDeposit.DefInstance, 1);
                                }
                                break;
                        }
                    }
                    else
                    {
                        //record payment option
                        //can't be used for ach/eft payment and vendors with secondary payees

                        List<string> names = SelectedVendorsWithSecondaryPayeesAvailable(connection);
                        // The two-party list is built once and used by every record option. This
                        // message is completed only when that list is non-empty.
                        string message = "You cannot record a payment using this option to a vendor that has a two-party payment available. See the following Payees:" + GlobalConstants.CrtLnf;

                        // The index follows cmbPostOnlyBy's fixed order: 0 Credit Card, 1 Online
                        // Banking, 2 Manual Check or Cheque.
                        switch (cmbPostOnlyBy.SelectedIndex)
                        {
                            case 0:
                                if (names.Count > 0)
                                {
                                    foreach (string name in names)
                                    {
                                        message = message + GlobalConstants.CrtLnf + name;
                                    }
                                    MBMessageBox.mbMsgBox(message);
                                    break;
                                }
                                else
                                {
                                    // Credit card accepts negative amounts but stops at the first
                                    // checked row whose set-to-pay is zero; return leaves the
                                    // method at once.
                                    foreach (int selected in listView1.CheckedIndices)
                                    {
                                        decimal vendor = MBString.Str_Num_Val(listView1.Items[selected].Text);
                                        decimal setPayAmount = MBString.Str_Num_Val(listView1.Items[selected].SubItems[2].Text);
                                        if (setPayAmount == 0)
                                        {
                                            MBMessageBox.mbMsgBox("Vendor " + vendor.ToString() + " has a zero dollar payment. You can only record zero dollar payments by using the " + cmbPostOnlyBy.Items[2] + " option.");
                                            return;
                                        }
                                    }
                                    // The selected period and year go onto the credit-card form
                                    // before it is shown.
                                    VendorPaymentsCreditCardSelection.DefInstance.PrdSet = Period;
                                    VendorPaymentsCreditCardSelection.DefInstance.PostingYear = PostingYear;
                                    UIManagement.FormManager.Frm_Shw_Frm(VendorPaymentsCreditCardSelection.DefInstance, 1);
                                    break;
                                }
                            case 1:
                            case 2:
                                // Online banking and manual check record one payee at a time, so
                                // more than one checked row stops here.
                                if (listView1.CheckedItems.Count > 1)
                                {
                                    MBMessageBox.mbMsgBox("You can only record a single payment at a time using this option.");
                                    break;
                                }

                                if (names.Count > 0)
                                {
                                    foreach (string name in names)
                                    {
                                        message = message + GlobalConstants.CrtLnf + name;
                                    }
                                    MBMessageBox.mbMsgBox(message);
                                    break;
                                }
                                else
                                {
                                    // Only online banking checks the amount sign, and it needs a
                                    // positive amount. Manual check accepts zero and negative
                                    // amounts, which is why the zero-dollar messages point users
                                    // to Items[2].
                                    if (cmbPostOnlyBy.SelectedIndex == 1)   //online banking allows negative set to pay amounts
                                    {
                                        // With one checked row, CheckedItems[0] is that row and
                                        // column 2 holds its amount.
                                        decimal setPayAmount = MBString.Str_Num_Val(listView1.CheckedItems[0].SubItems[2].Text);
                                        if (setPayAmount < 0)
                                        {
                                            MBMessageBox.mbMsgBox("You can only record payment to a vendor using this option that has positive set to pay amount.");
                                            break;
                                        }
                                        else if (setPayAmount == 0)
                                        {
                                            MBMessageBox.mbMsgBox("You can only record zero dollar payments by using the " + cmbPostOnlyBy.Items[2] + " option.");
                                            break;
                                        }
                                    }
                                    RecordExternalPayment.DefInstance.Period = Period;
                                    RecordExternalPayment.DefInstance.PostingYear = PostingYear;
                                    // The payee text comes from column 1. Two-party rows, whose
                                    // text holds both names, were refused above.
                                    RecordExternalPayment.DefInstance.PayeeName = listView1.CheckedItems[0].SubItems[1].Text;
                                    // IsCheckPosting is true only for the Manual Check/Cheque
                                    // item.
                                    RecordExternalPayment.DefInstance.IsCheckPosting = (cmbPostOnlyBy.SelectedIndex == 2);
                                    UIManagement.FormManager.Frm_Shw_Frm(RecordExternalPayment.DefInstance, 1);
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // The Cancel button goes through the Exit menu handler, which closes the form.
                    Mnu_Exit_Click(this.Mnu_File, eventArgs);
                }
            }
        }

        /// <summary>
        /// Lists rows that must also be checked before a check or voucher run. It first collects
        /// each checked vendor number once. It then scans every row and adds each unchecked row of
        /// those vendors as "number - payee" on its own line. Example: vendor 12 has its own row
        /// checked and a secondary-payee row unchecked, so the secondary row is returned. An empty
        /// string means the selection is complete.
        /// </summary>
        private string InvalidSelectionList()
        {
            string result = string.Empty;
            string tempVendNumString = string.Empty;
            string vendorNumber;
            decimal vendNum;

            foreach (ListViewItem item in listView1.CheckedItems)
            {
                //create vendor number string of the payments that were Checked
                vendNum = MBString.Str_Num_Val(item.Text);
                // Numbers are normalised through Str_Num_Val and ToString, so the second pass
                // compares the same text form.
                vendorNumber = vendNum.ToString();

                // The surrounding commas keep a number like 12 from matching inside 123 or 112.
                if (("," + tempVendNumString).IndexOf("," + vendorNumber + ",") == -1)
                {
                    tempVendNumString = tempVendNumString + vendorNumber + ",";
                }
            }

            while (tempVendNumString.Length > 0)
            {
                // Takes the next vendor number off the front of the comma list; the loop ends when
                // the list is used up.
                string tempVendNum = MBString.Str_Nxt_Stx(ref tempVendNumString, ",");
                foreach (ListViewItem item in listView1.Items)
                {
                    vendNum = MBString.Str_Num_Val(item.Text);
                    string vendNumToCheck = vendNum.ToString();
                    // Compares the same normalised text form that was used when the list was
                    // built.
                    if (vendNumToCheck == tempVendNum)
                    {
                        if (!item.Checked)
                        {
                            result = result + item.Text + " - " + item.SubItems[1].Text + GlobalConstants.CrtLnf;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For checked two-party rows, returns the vendor's "number - name" once, then one "number
        /// - name And payee" line per such row. The name is read from actpay.vndnme. Checked rows
        /// without a second payee add nothing. The ACH/EFT and record-payment branches refuse the
        /// run when the list is not empty.
        /// </summary>
        private List<string> SelectedVendorsWithSecondaryPayeesAvailable(NorveTor.SQL.Connection connection)
        {
            List<string> result = new List<string>();
            foreach (int selected in listView1.CheckedIndices)
            {
                decimal vendor = MBString.Str_Num_Val(listView1.Items[selected].Text);

                string fieldRead = MiddleMan.GetField(connection, "actpay", "vndnme", vendor.ToString(), "recnum");
                string vendName = vendor.ToString() + " - " + fieldRead;

                // The hidden SecondPayee column is looked up by its key, not by a fixed index.
                string secondPayee = listView1.Items[selected].SubItems[listView1.Columns["SecondPayee"].Index].Text;
                if (!String.IsNullOrEmpty(secondPayee))
                {
                    // Guards only the vendor line; the vendor-and-payee line is added for every
                    // such row.
                    if (!result.Contains(vendName))
                    {
                        result.Add(vendName);
                    }

                    result.Add(vendName + " And " + secondPayee);
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the grid from the database without keeping check marks. It closes the form when
        /// nothing is left to pay.
        /// </summary>
        public void UpdateSetToPayList(NorveTor.SQL.Connection connection)
        {
            InitializeVendorList(connection, false);
            if (listView1.Items.Count == 0)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Checks an invoice's set-to-pay against its open balance, invTtl - amtPad - dscTkn, with
        /// a half-cent tolerance; the two constructed decimals are -0.005 and 0.005. Positive
        /// example: with a balance of 80.00, a set-to-pay of 80.004 leaves -0.004 and passes, while
        /// 80.01 leaves -0.01 and fails. Negative amounts are checked the other way: a balance of
        /// -50 with a set-to-pay of -60 leaves 10 and fails. A zero set-to-pay always passes.
        /// </summary>
        private bool HasValidInvoiceSetToPayAmount(decimal invTtl, decimal amtPad, decimal dscTkn, decimal stp, decimal dscAvl)
        {
            bool result = true;
            string fieldRead = string.Empty;
            decimal invTtlCent;
            invTtlCent = default(decimal);
            invTtlCent = stp + dscAvl;

            decimal invbal = invTtl - amtPad - dscTkn;
            // set to pay amount cannot be greater than the invoice balance
            if ((stp > 0m && invbal - stp < new decimal(5, 0, 0, true, 3)) || 
                (stp < 0m && invbal - stp > new decimal(5, 0, 0, false, 3)))
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Closes the form, after which FormClosed runs Frm_Unl_Glb. The Cancel button reaches
        /// Close through here.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Close();
        }


        /// <summary>
        /// Hands the form to Frm_Act_Prd. The toolbar Period button routes here too.
        /// </summary>
        public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Act_Prd(this);
        }

        /// <summary>
        /// Acts as a click on the Pay button, index 0 of Command1, so it runs the full payment
        /// path.
        /// </summary>
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Command1_Click(this.Command1[0], eventArgs);
        }


        /// <summary>
        /// Loads every acpinv invoice with a nonzero set-to-pay and status below 4, ordered by
        /// vendor, and groups each vendor's consecutive rows. For each invoice it first reads
        /// scdpay. Each positive secondary-payee amount is subtracted while the invoice amount
        /// stays positive, and it gets its own slot with that payee's name. The invoice's
        /// remainder, if nonzero, goes to the vendor's slot with its record number. Example: an
        /// invoice set to pay 1000 with a secondary payee at 400 gives a 400 two-party slot and
        /// adds 600 to the vendor slot.
        /// </summary>
        private void Build_List(NorveTor.SQL.Connection connection)
        {
            string sqlCommand = string.Empty;
            string[] fields = new string[5];
            decimal vendorNumber;
            vendorNumber = default(decimal);
            decimal lastVendorNumber;
            lastVendorNumber = default(decimal);
            decimal amount;
            amount = default(decimal);
            decimal discount;
            discount = default(decimal);
            string invoiceRecords = string.Empty;

            string fieldName = "acpinv.vndnum,acpinv.setpay,acpinv.recnum,acpinv.dscavl";
            // ORDER BY vndnum lets the grouping loop treat a change of vendor number as the end of
            // a group.
            sqlCommand = "Select " + fieldName + " From acpinv " + "Where acpinv.setpay <> 0 " + "And acpinv.status < 4 " + "Order By acpinv.vndnum";

            RowData vendorSetToPayData = connection.ReadData(sqlCommand);

            List<string> vendors = vendorSetToPayData.GetFieldData();

            if (vendors.Count > 0)
            {
                int index = 0;
                while (index < vendors.Count)
                {
                    // fields[1] to fields[4] hold vndnum, setpay, recnum and dscavl, in the order
                    // selected.
                    fields = MBString.ConvertToStringArray(vendors[index]);
                    vendorNumber = MBString.Str_Num_Val(fields[1]);
                    // lastVendorNumber marks the group; the inner loop runs while the next row has
                    // the same vendor.
                    lastVendorNumber = vendorNumber;
                    amount = 0m;
                    discount = 0m;

                    int vendNumIndex = 0;
                    // Per-group accumulators, reset for each vendor.
                    invoiceRecords = string.Empty;
                    string tempVendInvoiceRecordsToPayAmount = string.Empty;

                    while (index < vendors.Count && vendorNumber == lastVendorNumber)
                    {
                        // Discount is summed for every invoice in the group, including one whose
                        // whole amount goes to secondary payees.
                        discount += MBString.Str_Num_Val(fields[4]);

                        //calculate set to pay for each invoice if there are secondary payees associated with the vendor
                        decimal invPaymentRecord = MBString.Str_Num_Val(fields[2]);
                        // Secondary payees are looked up by the invoice record number in
                        // fields[3].
                        string invoiceQuery = "scdpay.paynme,scdpay.setpay";
                        string invSql = "Select " + invoiceQuery + " from scdpay Where recnum = " + MBString.Str_Num_Val(fields[3]).ToString();
                        string[] secondaryPayeeInfo = new string[3];
                        RowData secondaryPayeeSetToPayData = connection.ReadData(invSql);
                        List<string> secondaryPayees = secondaryPayeeSetToPayData.GetFieldData();
                        foreach (string secondaryPayee in secondaryPayees)
                        {
                            secondaryPayeeInfo = MBString.ConvertToStringArray(secondaryPayee);
                            // secondaryPayeeInfo[1] is the payee name and secondaryPayeeInfo[2] is
                            // its amount, in the order selected.
                            decimal amountSetByVendor = MBString.Str_Num_Val(secondaryPayeeInfo[2]);
                            // Only positive amounts are split off, and only while the invoice
                            // still has a positive remainder. An invoice with a negative
                            // set-to-pay is never split.
                            if (amountSetByVendor > 0 && invPaymentRecord > 0)
                            {
                                invPaymentRecord -= amountSetByVendor;
                                // Resizing to GetUpperBound(0) + 2 grows an array by one slot:
                                // length 2 (upper bound 1) becomes length 3, and the new slot is
                                // index 2. All six arrays grow together so their indexes stay
                                // aligned.
                                Array.Resize(ref VendNum, VendNum.GetUpperBound(0) + 2);
                                VendNum[VendNum.GetUpperBound(0)] = vendorNumber;
                                Array.Resize(ref VendAmount, VendAmount.GetUpperBound(0) + 2);
                                VendAmount[VendAmount.GetUpperBound(0)] = amountSetByVendor;
                                Array.Resize(ref VendDiscountAmount, VendDiscountAmount.GetUpperBound(0) + 2);
                                VendDiscountAmount[VendDiscountAmount.GetUpperBound(0)] = 0m;
                                Array.Resize(ref VendInvoiceRecords, VendInvoiceRecords.GetUpperBound(0) + 2);
                                // A two-party slot carries no invoice record list, so
                                // Command1_Click does not re-validate it.
                                VendInvoiceRecords[VendInvoiceRecords.GetUpperBound(0)] = string.Empty;
                                Array.Resize(ref SecondPayee, SecondPayee.GetUpperBound(0) + 2);
                                SecondPayee[SecondPayee.GetUpperBound(0)] = secondaryPayeeInfo[1];
                                Array.Resize(ref VendInvoiceRecordsToPayAmount, VendInvoiceRecordsToPayAmount.GetUpperBound(0) + 2);
                                VendInvoiceRecordsToPayAmount[VendInvoiceRecordsToPayAmount.GetUpperBound(0)] = string.Empty;
                                vendNumIndex = vendNumIndex + 1;
                            }
                        }

                        // An invoice fully taken by secondary payees leaves 0 and is not listed
                        // under the vendor.
                        if (invPaymentRecord != 0)
                        {
                            amount += invPaymentRecord;
                            invoiceRecords = invoiceRecords + fields[3] + "\t";

                            // Records the remainder for each invoice, in the same order as
                            // invoiceRecords.
                            tempVendInvoiceRecordsToPayAmount = tempVendInvoiceRecordsToPayAmount + invPaymentRecord.ToString() + "\t";
                        }
                        index = index + 1;
                        // At the end of the data, vendorNumber is set to 0 to end the inner loop.
                        // Otherwise the next row is read so the loop condition can compare its
                        // vendor.
                        if (index == vendors.Count)
                        {
                            vendorNumber = default(decimal);
                        }
                        else
                        {
                            fields = MBString.ConvertToStringArray(vendors[index]);
                            vendorNumber = MBString.Str_Num_Val(fields[1]);
                        }
                    }

                    // A vendor slot is added only when at least one invoice has a remainder;
                    // otherwise the group yields only its two-party slots.
                    if (invoiceRecords.Length > 0)
                    {
                        Array.Resize(ref VendNum, VendNum.GetUpperBound(0) + 2);
                        VendNum[VendNum.GetUpperBound(0)] = lastVendorNumber;
                        Array.Resize(ref VendAmount, VendAmount.GetUpperBound(0) + 2);
                        Array.Resize(ref VendDiscountAmount, VendDiscountAmount.GetUpperBound(0) + 2);
                        Array.Resize(ref VendInvoiceRecords, VendInvoiceRecords.GetUpperBound(0) + 2);
                        VendInvoiceRecords[VendInvoiceRecords.GetUpperBound(0)] = string.Empty;
                        Array.Resize(ref SecondPayee, SecondPayee.GetUpperBound(0) + 2);
                        SecondPayee[SecondPayee.GetUpperBound(0)] = string.Empty;
                        Array.Resize(ref VendInvoiceRecordsToPayAmount, VendInvoiceRecordsToPayAmount.GetUpperBound(0) + 2);
                        VendInvoiceRecordsToPayAmount[VendInvoiceRecordsToPayAmount.GetUpperBound(0)] = string.Empty;

                        VendAmount[VendAmount.GetUpperBound(0)] = amount;
                        VendInvoiceRecords[VendInvoiceRecords.GetUpperBound(0)] = invoiceRecords;
                        VendInvoiceRecordsToPayAmount[VendInvoiceRecordsToPayAmount.GetUpperBound(0)] = tempVendInvoiceRecordsToPayAmount;
                    }
                    // Stores the group's summed discount in the last slot added.
                    VendDiscountAmount[VendAmount.GetUpperBound(0)] = discount;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one checked row lacks "yes" (in any case) in column 4, the
        /// ACH/EFT Available column. A secondary-payee row always holds an empty string there.
        /// </summary>
        private bool NonACHEFTVendorsSelected()
        {
            bool nonACHEFTVendorsSelected = false;
            foreach (var index in listView1.CheckedIndices)
            {
                if (listView1.Items[(int)index].SubItems[4].Text.ToLower() != "yes")
                {
                    nonACHEFTVendorsSelected = true;
                    break;
                }
            }
            return nonACHEFTVendorsSelected;
        }

        /// <summary>
        /// Looks only at checked rows marked yes in column 4 and stops at the first with a negative
        /// or zero set-to-pay. For zero it also returns that row's vendor number. For a negative
        /// amount it returns 0, which is how the caller tells the two cases apart.
        /// </summary>
        private bool ZeroAmountOrNegativeACHEFTVendorsSelected(out decimal vendorZeroDollarPayment)
        {
            bool zeroAmountOrNegativeACHEFTVendorsSelected = false;
            vendorZeroDollarPayment = default(decimal);

            foreach (var index in listView1.CheckedIndices)
            {
                if (listView1.Items[(int)index].SubItems[4].Text.ToLower() == "yes")
                {
                    //if ACH vendor, check if set to pay amount is negative or zero
                    decimal setPayAmount = MBString.Str_Num_Val(listView1.Items[(int)index].SubItems[2].Text);
                    if (setPayAmount < 0)
                    {
                        zeroAmountOrNegativeACHEFTVendorsSelected = true;
                        break;
                    }
                    else if (setPayAmount == 0)
                    {
                        zeroAmountOrNegativeACHEFTVendorsSelected = true;
                        //if ACH vendor has zero dollar set to pay amount, display the vendor number so that it can be included in the
                        //error message
                        vendorZeroDollarPayment = MBString.Str_Num_Val(listView1.Items[(int)index].Text);
                        break;
                    }
                }
            }
            return zeroAmountOrNegativeACHEFTVendorsSelected;
        }

        /// <summary>
        /// Rebuilds the grid from the arrays, from index 1 to the upper bound, then refills both
        /// payment combos. It adds the ACH/EFT column and four hidden data columns after the
        /// designer's four. Each row's subitems are: 0 vendor number, 1 payee, 2 set-to-pay, 3
        /// preferred method, 4 Yes or empty, 5 invoice records, 6 per-invoice amounts, 7 discount,
        /// 8 second payee.
        /// </summary>
        private void Place_In_List(NorveTor.SQL.Connection connection)
        {
            int index = 0;
            // Clears rows only. The columns added here stay until InitializeVendorList removes
            // them on refresh.
            listView1.Items.Clear();

            bool eftAch = false;

            //determine whether any of the vendors is eft/ach enabled
            for (index = 1; index <= VendNum.GetUpperBound(0); index++)
            {
                // Two-party rows are not checked for ACH/EFT, so only a vendor's own row can make
                // the column visible.
                if (SecondPayee[index].Length == 0)    //show ach/eft information only if there's no secondary payee
                {
                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
                    {
                        if (IsValidEFTVendor(connection, VendNum[index]))
                        {
                            eftAch = true;
                            break;
                        }
                    }
                    else
                    {
                        if (IsValidACHVendor(connection, VendNum[index]))
                        {
                            eftAch = true;
                            break;
                        }
                    }
                }
            }
            // The column is always added, with width 100 when any vendor qualifies and 0
            // otherwise. That keeps the hidden columns after it at indexes 5 to 8.
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
            {
                listView1.Columns.Add("EFT Available", eftAch ? 100 : 0);
            }
            else
            {
                listView1.Columns.Add("ACH Available", eftAch ? 100 : 0);
            }

            if (eftAch)
            {
                // The minimum width scales with the DPI factor and is truncated: at 1.25 it is 810
                // * 1.25 = 1012.5, so 1012. The form only grows here, never shrinks.
                int minWidth = (int)(810.0 * GlobalConstants.dpiFactor);
                if (Width < minWidth)
                {
                    Width = minWidth;
                }
            }
            else
            {
                int minWidth = (int)(695.0 * GlobalConstants.dpiFactor);
                if (Width < minWidth)
                {
                    Width = minWidth;
                }
            }
            // Data columns carry a key so other methods can find them by name. Width 0 hides them,
            // and listView1_ColumnWidthChanging keeps them hidden.
            listView1.Columns.Add("VendInvoiceRecords", "VendInvoiceRecords", 0);
            listView1.Columns.Add("VendInvoiceRecordsToPayAmount", "VendInvoiceRecordsToPayAmount", 0);
            listView1.Columns.Add("VendDiscountAmount", "VendDiscountAmount", 0);
            listView1.Columns.Add("SecondPayee", "SecondPayee", 0);

            for (index = 1; index <= VendNum.GetUpperBound(0); index++)
            {
                // The vendor name and preferred payment method come from actpay, read in the order
                // requested.
                string fieldRead = MiddleMan.GetField(connection,"actpay", "vndnme,paymth", VendNum[index].ToString(), "recnum");

                string payee = MBString.Str_Nxt_Stx(ref fieldRead, "\t");
                int vendPayMeth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fieldRead, "\t"));

                bool eftAchVendor = false;
                // A two-party row shows "vendor And payee" and never gets the Yes marker.
                if (SecondPayee[index].Length > 0)
                {
                    payee = payee + " And " + SecondPayee[index];
                }
                //show ach/eft information only if there's no secondary payee
                else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
                {
                    if (IsValidEFTVendor(connection, VendNum[index]))
                    {
                        eftAchVendor = true;
                    }
                }
                else if (IsValidACHVendor(connection, VendNum[index]))
                {
                    eftAchVendor = true;
                }

                // The item text is the vendor number. Subitems must be added in the column order
                // above, because other methods read them by index.
                ListViewItem newItem = new ListViewItem(VendNum[index].ToString());

                newItem.SubItems.Add(payee);
                // Amounts go in as formatted currency text and are parsed back with Str_Num_Val
                // wherever they are used.
                newItem.SubItems.Add(MBString.Str_Fmt_Cur(VendAmount[index]));
                // Capitalised description for display; a method of 0 gives an empty cell.
                newItem.SubItems.Add(GetPaymentDescription(vendPayMeth, true));

                if (eftAchVendor)
                {
                    newItem.SubItems.Add("Yes");
                }
                else
                {
                    newItem.SubItems.Add("");
                }
                newItem.SubItems.Add(VendInvoiceRecords[index]);
                newItem.SubItems.Add(VendInvoiceRecordsToPayAmount[index]);
                newItem.SubItems.Add(MBString.Str_Fmt_Cur(VendDiscountAmount[index]));
                newItem.SubItems.Add(SecondPayee[index]);
                listView1.Items.Add(newItem);
            }

            cmbPayBy.Items.Clear();
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
            {
                cmbPayBy.Items.Add("Cheque");
            }
            else
            {
                cmbPayBy.Items.Add("Check");
            }

            cmbPayBy.Items.Add("Voucher");
            // The third pay-now item exists only when some vendor can take ACH/EFT, so index 2 of
            // cmbPayBy can be chosen only then.
            if (eftAch)
            {
                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
                {
                    cmbPayBy.Items.Add("EFT Payment");
                }
                else
                {
                    cmbPayBy.Items.Add("ACH Payment");
                }
            }
            // Resets both combos to their first item; a refresh puts the earlier choices back
            // afterwards.
            cmbPayBy.SelectedIndex = 0;

            // The record-payment combo always has three items, so Items[2] is always the manual
            // check entry used in messages.
            cmbPostOnlyBy.Items.Clear();
            cmbPostOnlyBy.Items.Add("Credit Card");
            cmbPostOnlyBy.Items.Add("Online Banking");
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
            {
                cmbPostOnlyBy.Items.Add("Manual Cheque");
            }
            else
            {
                cmbPostOnlyBy.Items.Add("Manual Check");
            }
            cmbPostOnlyBy.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs once when the form loads. It saves the caption, sets up the toolbar, and puts the
        /// default period and current fiscal year on the toolbar button. It then sizes the grid
        /// against the bottom panel, switches UK report labels and builds the list. An empty list
        /// is handled in Shown, not here.
        /// </summary>
        private void Frm4_3_2_Load(System.Object sender, System.EventArgs e)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                formBasicCaption = Text;
                ConfigureToolBar();
                // Changes is passed by reference to the shared form-load routine, along with the
                // mscfld table name.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, "mscfld", this);

                //set period and year data on the command button
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));

                // Stretches the grid down to the top of the docked bottom panel.
                listView1.Height = panel1.Top - listView1.Top;
                // Payee fills the space up to the total box, less the vendor column and 2 pixels.
                // The amount column is the total box's width plus 3, so the set-to-pay figures
                // line up above the total.
                listView1.Columns[1].Width = (lbl_Total.Left - listView1.Left) - listView1.Columns[0].Width - 2;
                listView1.Columns[2].Width = lbl_Total.Width + 3;

                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK)
                {
                    lblCheckTransmittalReport.Text = "Print cheque transmittals";
                    Mnu_CheckReport.Text = "&Cheque Transmittal Report";
                }

                InitializeVendorList(connection, false);
            }
        }

        /// <summary>
        /// Leaves only RefreshGrid and then Period on the toolbar. Period is added after btnSave
        /// before RemoveAllCommandButtonsExcept runs, so the button exists to be kept; RefreshGrid
        /// is then placed before it. All ToolStripButtons share Btn_Cmd_Click.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPeriod" });

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshGrid, "btnPeriod", MBToolBar.InsertRelation.InsertBefore, false);

            mbToolBar1.SetCommandButtonToolTip("btnRefreshGrid", "Refresh the payment list");

            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Cmd_Click;
                }
            }
        }

        /// <summary>
        /// If the list is empty after loading, shows a message and closes the form. It then
        /// recalculates the window title for the current width. It also takes the three report
        /// links out of the tab order, which the designer had set as tab stops.
        /// </summary>
        private void Frm4_3_2_Shown(System.Object sender, System.EventArgs e)
        {
            if (listView1.Items.Count == 0)
            {
                MBMessageBox.mbMsgBox("No invoices are set to pay.");
                Close();
            }
            Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

            lblSetToPayReport.TabStop = false;
            lblCheckTransmittalReport.TabStop = false;
            lblLienWaivers.TabStop = false;
        }

        /// <summary>
        /// Rebuilds the arrays and the grid. On refresh it first saves both combo texts and the
        /// checked rows and removes the five columns Place_In_List added. Afterwards it rechecks
        /// matching rows and restores the combos. The Pay button ends disabled on first load, and
        /// on refresh it is enabled only when rows are checked again.
        /// </summary>
        private void InitializeVendorList(NorveTor.SQL.Connection connection, bool isRefresh)
        {
            // Cleared here; rechecking rows below recalculates it through listView1_ItemChecked.
            lbl_Total.Text = string.Empty;
            // Length-1 arrays leave slot 0 unused, so Build_List's first resize creates slot 1.
            VendNum = new decimal[1];
            SecondPayee = new string[1];
            VendAmount = new decimal[1];
            VendDiscountAmount = new decimal[1];
            VendInvoiceRecords = new string[1];
            VendInvoiceRecordsToPayAmount = new string[1];

            string paymethod = string.Empty;
            string postMethod = string.Empty;
            List<decimal> vendors = new List<decimal>();
            List<string> vendorPayees = new List<string>();

            if (isRefresh)
            {
                paymethod = cmbPayBy.Text;
                postMethod = cmbPostOnlyBy.Text;

                foreach (ListViewItem checkedItem in listView1.CheckedItems)
                {
                    decimal vendor = MBString.Str_Num_Val(checkedItem.Text);
                    string vendorPayee = checkedItem.SubItems[1].Text;
                    // A pair is stored only when neither its vendor number nor its payee text is
                    // already stored.
                    if (!vendors.Contains(vendor) && !vendorPayees.Contains(vendorPayee))
                    {
                        vendors.Add(vendor);
                        vendorPayees.Add(vendorPayee);
                    }
                }
                // Columns 8 down to 4 are removed starting from the highest index, so the lower
                // indexes do not shift between calls. The designer's four columns stay.
                listView1.Columns.RemoveAt(8);
                listView1.Columns.RemoveAt(7);
                listView1.Columns.RemoveAt(6);
                listView1.Columns.RemoveAt(5);
                listView1.Columns.RemoveAt(4);
            }

            Build_List(connection);
            Place_In_List(connection);

            //restore information on previously selected items
            if (vendors.Count > 0)
            {
                // A row is rechecked when its vendor number appears in vendors and its payee text
                // appears in vendorPayees, each list checked on its own.
                foreach (ListViewItem item in listView1.Items)
                {
                    string vendorPayee = item.SubItems[1].Text;
                    if (vendors.Contains(MBString.Str_Num_Val(item.Text)) && vendorPayees.Contains(vendorPayee))
                    {
                        item.Checked = true;
                    }
                }
            }

            //trigger column click event for continuity
            ColumnClickEventArgs args = new ColumnClickEventArgs(_lastColumnSelected);
            // Re-sorts on the last clicked column so the new rows keep the user's order.
            ColumnClick(listView1, args);

            //turn cmdSubmit off
            Command1[0].Enabled = false;

            // Rechecking rows above enabled the button through ItemChecked, so it is disabled
            // first. Only a refresh re-enables it, based on the final checked count.
            if (isRefresh)
            {
                //restore default selections
                ListBoxManager.Lst_Dft_Cmb(2, cmbPayBy, paymethod, true);
                // Lst_Dft_Cmb receives the saved texts for both combos.
                ListBoxManager.Lst_Dft_Cmb(2, cmbPostOnlyBy, postMethod, true);

                Command1[0].Enabled = listView1.CheckedItems.Count > 0;
            }
        }

        /// <summary>
        /// Sums the formatted set-to-pay text in column 2 of every checked row; with nothing
        /// checked it returns 0.
        /// </summary>
        private decimal CalcTotal()
        {
            decimal total;
            total = default(decimal);
            foreach (ListViewItem item in listView1.CheckedItems)
            {
                total += MBString.Str_Num_Val(item.SubItems[2].Text);
            }

            return total;
        }


        /// <summary>
        /// Checking each row fires listView1_ItemChecked, so the total is recomputed once per row.
        /// </summary>
        private void cmd_SelectAll_Click(System.Object sender, System.EventArgs e)
        {
            for (int index = 0; index <= listView1.Items.Count - 1; index++)
            {
                listView1.Items[index].Checked = true;
            }
        }

        /// <summary>
        /// Runs for every check change, including those made in code. It recomputes the whole total
        /// and enables the Pay button only while at least one row is checked.
        /// </summary>
        private void listView1_ItemChecked(System.Object sender, System.Windows.Forms.ItemCheckedEventArgs eventArg)
        {
            decimal total = CalcTotal();
            //enable/disable OK button based on selections
            if (listView1.CheckedItems.Count > 0)
            {
                Command1[0].Enabled = true;
            }
            else
            {
                Command1[0].Enabled = false;
            }
            lbl_Total.Text = MBString.Str_Fmt_Cur(total);
        }

        /// <summary>
        /// Unchecks every row, each firing ItemChecked, so the total ends at zero and the Pay
        /// button ends disabled.
        /// </summary>
        private void button1_Click(System.Object sender, System.EventArgs e)
        {
            //clear all the selected Payees
            for (int index = 0; index <= listView1.Items.Count - 1; index++)
            {
                listView1.Items[index].Checked = false;
            }
            //don't run frm_Set_Fcs(Me) since it will reset the Vendor grid.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(listView1);
        }

        /// <summary>
        /// Prints the Set to Pay report for the checked vendors, storing 4, 3, 1 in the report
        /// globals. With nothing checked, PrtRecNum is empty. The link label reaches this handler
        /// through PerformClick.
        /// </summary>
        private void Mnu_SetToPayReport_Click(System.Object sender, System.EventArgs e)
        {
            SetReportVendorSelectionCriteria();
            GlobalConstants.RptMn1 = 4;
            GlobalConstants.RptMn2 = 3;
            GlobalConstants.RptMn3 = 1;

            UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Same pattern as the Set to Pay report, with 2 as the third value.
        /// </summary>
        private void Mnu_CheckReport_Click(System.Object sender, System.EventArgs e)
        {
            SetReportVendorSelectionCriteria();
            GlobalConstants.RptMn1 = 4;
            GlobalConstants.RptMn2 = 3;
            GlobalConstants.RptMn3 = 2;
            UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Same pattern as the Set to Pay report, with 3 as the third value.
        /// </summary>
        private void Mnu_LienWaivers_Click(System.Object sender, System.EventArgs e)
        {
            SetReportVendorSelectionCriteria();
            GlobalConstants.RptMn1 = 4;
            GlobalConstants.RptMn2 = 3;
            GlobalConstants.RptMn3 = 3;
            UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Focus handling for the pay-now combo is left to Frm_Cmb_Gfc.
        /// </summary>
        private void cmbPayBy_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(cmbPayBy);
        }

        /// <summary>
        /// The key code is copied to an int because Frm_Cmb_Dwn takes it by reference.
        /// </summary>
        private void cmbPayBy_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(cmbPayBy, ref keyCode);
        }

        /// <summary>
        /// Frm_Cmb_Prs may change the character. A result of 0 means it swallowed the key, so the
        /// event is marked handled; the resulting value is written back to KeyChar.
        /// </summary>
        private void cmbPayBy_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref keyAscii);
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// Same focus handling as cmbPayBy, for the record-payment combo.
        /// </summary>
        private void cmbPostOnlyBy_Enter(System.Object sender, System.EventArgs e)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(cmbPostOnlyBy);
        }

        private void cmbPostOnlyBy_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(cmbPostOnlyBy, ref keyCode);
        }

        /// <summary>
        /// Same key handling as cmbPayBy_KeyPress.
        /// </summary>
        private void cmbPostOnlyBy_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref keyAscii);
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// Setting ListViewItemSorter sorts the items at once. Resetting it to null right after
        /// stops later additions and check changes from re-sorting. The column is kept so
        /// InitializeVendorList can sort the same way after a rebuild.
        /// </summary>
        private void ColumnClick(object o, ColumnClickEventArgs e)
        {
            _lastColumnSelected = e.Column;
            listView1.ListViewItemSorter = new ListViewItemComparerPayAP(e.Column);
            listView1.ListViewItemSorter = null;
        }

        /// <summary>
        /// Frm_Unl_Glb runs whenever the form closes, whether through Cancel, Exit, Escape or the
        /// empty-list close.
        /// </summary>
        private void Frm4_3_2_FormClosed(System.Object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Each link label clicks its menu item, so both reach the same report handler.
        /// </summary>
        private void lblSetToPayReport_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Mnu_SetToPayReport.PerformClick();
        }

        private void lblCheckTransmittalReport_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Mnu_CheckReport.PerformClick();
        }

        private void lblLienWaivers_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Mnu_LienWaivers.PerformClick();
        }

        /// <summary>
        /// Bold on hover and regular on leave. A new Font is built each time from the current
        /// family and size.
        /// </summary>
        private void lblSetToPayReport_MouseEnter(System.Object sender, System.EventArgs e)
        {
            lblSetToPayReport.Font = new Font(lblSetToPayReport.Font.FontFamily, lblSetToPayReport.Font.Size, FontStyle.Bold);
        }

        private void lblSetToPayReport_MouseLeave(System.Object sender, System.EventArgs e)
        {
            lblSetToPayReport.Font = new Font(lblSetToPayReport.Font.FontFamily, lblSetToPayReport.Font.Size, FontStyle.Regular);
        }

        private void lblCheckTransmittalReport_MouseEnter(System.Object sender, System.EventArgs e)
        {
            lblCheckTransmittalReport.Font = new Font(lblCheckTransmittalReport.Font.FontFamily, lblCheckTransmittalReport.Font.Size, FontStyle.Bold);
        }

        private void lblCheckTransmittalReport_MouseLeave(System.Object sender, System.EventArgs e)
        {
            lblCheckTransmittalReport.Font = new Font(lblCheckTransmittalReport.Font.FontFamily, lblCheckTransmittalReport.Font.Size, FontStyle.Regular);
        }

        private void lblLienWaivers_MouseEnter(System.Object sender, System.EventArgs e)
        {
            lblLienWaivers.Font = new Font(lblLienWaivers.Font.FontFamily, lblLienWaivers.Font.Size, FontStyle.Bold);
        }

        private void lblLienWaivers_MouseLeave(System.Object sender, System.EventArgs e)
        {
            lblLienWaivers.Font = new Font(lblLienWaivers.Font.FontFamily, lblLienWaivers.Font.Size, FontStyle.Regular);
        }

        /// <summary>
        /// Redraws the grid after each scroll event that MbListView raises.
        /// </summary>
        private void listView1_ScrollEvent(System.Object sender, System.EventArgs e)
        {
            listView1.Refresh();
        }

        /// <summary>
        /// Opens help for this form's HelpContextID; the HelpManager is disposed after ShowHelp
        /// returns.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager help = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Escape closes the form.
        /// </summary>
        private void Frm4_3_2_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            if (keyCode == (int)Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// A vendor counts as ACH-capable when actpay.dirdep parses to exactly 1.
        /// </summary>
        private bool IsValidACHVendor(NorveTor.SQL.Connection connection,decimal vendor)
        {
            return (MBString.Str_Num_Val(MiddleMan.GetField(connection,"actpay", "dirdep", vendor.ToString(), "recnum")) == 1m);
        }

        /// <summary>
        /// UK editions use actpay.eftpay in the same way.
        /// </summary>
        private bool IsValidEFTVendor(NorveTor.SQL.Connection connection,decimal vendor)
        {
            return (MBString.Str_Num_Val(MiddleMan.GetField(connection,"actpay", "eftpay", vendor.ToString(), "recnum")) == 1m);
        }

        /// <summary>
        /// Rebuilds the title from the saved caption for the new width.
        /// </summary>
        private void Frm4_3_2_Resize(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// The two radio buttons share a group, so one change fires both handlers, and both set the
        /// same state. Only the chosen option's combo is enabled, and the main button reads Record
        /// Payment or Pay Vendors.
        /// </summary>
        private void optPostOnly_CheckedChanged(object sender, EventArgs e)
        {
            cmbPayBy.Enabled = !optPostOnly.Checked;
            cmbPostOnlyBy.Enabled = optPostOnly.Checked;
            if (optPostOnly.Checked)
            {
                Command1[0].Text = "Record Payment";
            }
            else
            {
                Command1[0].Text = "Pay Vendors";
            }
        }

        /// <summary>
        /// Mirror of optPostOnly_CheckedChanged.
        /// </summary>
        private void optCreatePaymentAndPost_CheckedChanged(object sender, EventArgs e)
        {
            cmbPayBy.Enabled = optCreatePaymentAndPost.Checked;
            cmbPostOnlyBy.Enabled = !optCreatePaymentAndPost.Checked;

            if (optCreatePaymentAndPost.Checked)
            {
                Command1[0].Text = "Pay Vendors";
            }
            else
            {
                Command1[0].Text = "Record Payment";
            }
        }

        /// <summary>
        /// Warns about each checked vendor whose preferred method in actpay.paymth is set and
        /// differs from the chosen one. Yes keeps the vendor, No adds it to a skip list, and Cancel
        /// returns true at once without changing anything. Afterwards every row of a skipped vendor
        /// is unchecked, and true is also returned when that leaves nothing checked. Example:
        /// paying by voucher (6) prompts for a vendor who prefers check (1); a vendor with paymth 0
        /// gets no prompt.
        /// </summary>
        private bool CancelPaymentDuringPreferredPaymentMethodValidation(NorveTor.SQL.Connection connection)
        {
            int paymentMethod = GetPaymentMethod();
            string paymentMethodDescription = GetPaymentDescription(paymentMethod, false);
            List<decimal> changedVendors = new List<decimal>();

            foreach (ListViewItem listItem in listView1.CheckedItems)
            {
                decimal vendor = MBString.Str_Num_Val(listItem.Text);
                // A vendor the user answered No for is not asked again for its other rows.
                if (!changedVendors.Contains(vendor))
                {
                    string fieldRead = MiddleMan.GetField(connection, "actpay", "paymth,vndnme", vendor.ToString(), "recnum");
                    int vendPayMeth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fieldRead, "\t"));
                    string payee = MBString.Str_Nxt_Stx(ref fieldRead, "\t");

                    if (vendPayMeth > 0 && vendPayMeth != paymentMethod)
                    {
                        string vendPayMethDescription = GetPaymentDescription(vendPayMeth, false);
                        string message = "Warning: Vendor " + vendor.ToString() + " - " + payee + " prefers payment by " + vendPayMethDescription + ". ";
                        message = message + "You are paying by by " + paymentMethodDescription + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;

                        //determine if the user wants to pay the vendor anyway using the selected payment method
                        message = message + "Do you want to pay this vendor by " + paymentMethodDescription + " anyway?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;

                        message += "Click No to skip the payment for this vendor.";

                        int result = MBMessageBox.mbMsgBox(message, (int)MsgBoxButtons.YesNoCancel, "");
                        //cancel the payment if the user hits "Cancel"
                        if (result == (int)DialogResult.Cancel)
                        {
                            return true;
                        }
                        //Skip this vendor's payment if "No" is selected
                        else if (result == (int)DialogResult.No)
                        {
                            changedVendors.Add(vendor);
                        }
                    }
                }
            }

            if (changedVendors.Count > 0)
            {
                // Unchecks all rows of skipped vendors, two-party rows included, which also
                // updates the total through ItemChecked.
                foreach (ListViewItem listItem in listView1.Items)
                {
                    decimal vendor = MBString.Str_Num_Val(listItem.Text);
                    if (changedVendors.Contains(vendor))
                    {
                        listItem.Checked = false;
                    }
                }


            }


            //user has cancelled all the selected vendors to pay.
            return listView1.CheckedIndices.Count == 0;
        }

        /// <summary>The vendor payment methods as actpay.paymth stores them (the 4-4 list).</summary>
        private enum PaymentMethodType { NotSet = 0, Check = 1, CreditCard = 2, ACH = 3, OnlineBanking = 4, ManualCheck = 5, Voucher = 6 }

        /// <summary>
        /// Maps the active option and combo to a PaymentMethodType value. Pay now items 0, 1, 2
        /// give Check, Voucher and ACH; the UK EFT item uses the same ACH value. Record payment
        /// items 0, 1, 2 give CreditCard, OnlineBanking and ManualCheck. No selection (-1) gives 0,
        /// NotSet.
        /// </summary>
        private int GetPaymentMethod()
        {
            int paymentMethod = 0;
            if (optCreatePaymentAndPost.Checked)
            {
                switch (cmbPayBy.SelectedIndex)
                {
                    case 0:
                        paymentMethod = (int)PaymentMethodType.Check;
                        break;
                    case 1:
                        paymentMethod = (int)PaymentMethodType.Voucher;
                        break;
                    case 2:
                        paymentMethod = (int)PaymentMethodType.ACH;
                        break;
                }
            }
            else
            {
                switch (cmbPostOnlyBy.SelectedIndex)
                {
                    case 0:
                        paymentMethod = (int)PaymentMethodType.CreditCard;
                        break;
                    case 1:
                        paymentMethod = (int)PaymentMethodType.OnlineBanking;
                        break;
                    case 2:
                        paymentMethod = (int)PaymentMethodType.ManualCheck;
                        break;
                }
            }

            return paymentMethod;
        }

        /// <summary>
        /// Returns the display text for a payment method, with UK spelling for check and ACH.
        /// capitalize gives title case for the grid and lower case for messages. NotSet and any
        /// value outside the enum give an empty string.
        /// </summary>
        private string GetPaymentDescription(int paymentMethod, bool capitalize)
        {
            string paymentMethodDescription = string.Empty;

            bool isUK = (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UK);

            switch (paymentMethod)
            {
                case (int)PaymentMethodType.NotSet:
                    paymentMethodDescription = "";
                    break;
                case (int)PaymentMethodType.Check:
                    if (capitalize)
                    {
                        paymentMethodDescription = "Check";
                        if (isUK) paymentMethodDescription = "Cheque";
                    }
                    else
                    {
                        paymentMethodDescription = "check";
                        if (isUK) paymentMethodDescription = "cheque";
                    }
                    break;
                case (int)PaymentMethodType.CreditCard:
                    if (capitalize)
                    {
                        paymentMethodDescription = "Credit Card";
                    }
                    else
                    {
                        paymentMethodDescription = "credit card";
                    }
                    break;
                case (int)PaymentMethodType.ACH:
                    if (capitalize)
                    {
                        paymentMethodDescription = "ACH Payment";
                        if (isUK) paymentMethodDescription = "EFT Payment";
                    }
                    else
                    {
                        paymentMethodDescription = "ACH payment";
                        if (isUK) paymentMethodDescription = "EFT payment";
                    }
                    break;
                case (int)PaymentMethodType.OnlineBanking:
                    if (capitalize)
                    {
                        paymentMethodDescription = "Online Banking";
                    }
                    else
                    {
                        paymentMethodDescription = "online banking";
                    }
                    break;
                case (int)PaymentMethodType.ManualCheck:
                    if (capitalize)
                    {
                        paymentMethodDescription = "Manual Check";
                        if (isUK) paymentMethodDescription = "Manual Cheque";
                    }
                    else
                    {
                        paymentMethodDescription = "manual check";
                        if (isUK) paymentMethodDescription = "manual cheque";
                    }
                    break;
                case (int)PaymentMethodType.Voucher:
                    if (capitalize)
                    {
                        paymentMethodDescription = "Voucher";
                    }
                    else
                    {
                        paymentMethodDescription = "voucher";
                    }
                    break;
            }

            return paymentMethodDescription;
        }

        /// <summary>
        /// Hidden data columns (index above 4) are held at width 0 unless gblnQAShowHiddenColumns
        /// is set. Visible columns cannot be dragged narrower than 8 pixels.
        /// </summary>
        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex > 4)
            {
                if (!GlobalConstants.gblnQAShowHiddenColumns)
                {
                    e.Cancel = true;
                    e.NewWidth = 0;
                }
            }
            else
            {
                if (e.NewWidth < 8)
                {
                    e.Cancel = true;
                    e.NewWidth = 8;
                }
            }
        }

        /// <summary>
        /// Refresh path that keeps checks and combo choices. It opens its own connection because
        /// the menu, F5, the toolbar and the status warning in Command1_Click all call it.
        /// </summary>
        private void MnuRefresh_Click(System.Object sender, System.EventArgs e)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                InitializeVendorList(connection, true);
            }
        }

        #region VB6 form management code for ZalriRix.MasterBuilder.Forms.AP.Frm4_3_2
        /// <summary>
        /// Lazy shared instance, created on first use or after the previous one was disposed.
        /// m_InitializingDefInstance is set so the constructor registers the new form itself.
        /// </summary>
        public static Frm4_3_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm4_3_2();
                    m_InitializingDefInstance = false;
                    //This class has been created at least once.  Keep track for Windows Forms app.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Returns false until a default instance exists, and otherwise whatever HasDefInstance
        /// reports.
        /// </summary>
        public static bool HasInstance()
        {
            if (m_vb6FormDefInstance == null)
            {
                return false;
            }
            else
            {
                return m_vb6FormDefInstance.HasDefInstance;
            }
        }

        /// <summary>
        /// A form built directly becomes the default instance only if none exists and this form's
        /// type declares the assembly's entry point. A failure in that check is logged and ignored.
        /// InitializeComponent must run before InitializeCommand1, which copies the designer
        /// buttons into Command1.
        /// </summary>
        public Frm4_3_2()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            InitializeCommand1();
        }

        /// <summary>
        /// Index 0 is the Pay button and index 1 is Cancel, the order Command1_Click relies on.
        /// </summary>
        private void InitializeCommand1()
        {
            Command1[1] = _Command1_1;
            Command1[0] = _Command1_0;
        }

        #endregion
        /// <summary>
        /// Sort order for the grid, chosen by the clicked column.
        /// </summary>
        private class ListViewItemComparerPayAP : System.Collections.IComparer
        {
            private int column;
            public ListViewItemComparerPayAP()
            {
                column = 0;
            }
            public ListViewItemComparerPayAP(int columnClicked)
            {
                column = columnClicked;
            }
            public int Compare(object x, object y)
            {
                decimal xValue;
                decimal yValue;
                string xSubValue;
                string ySubValue;

                // Columns 3 and 4: equal text sorts by vendor number. When exactly one cell is
                // empty the comparison is reversed, so empty cells sort after filled ones;
                // otherwise plain string order applies. Example for column 4: "Yes" rows come
                // first, ordered by vendor.
                if (column == 3 || column == 4)  //compare the second column only
                {
                    xValue = MBString.Str_Num_Val(((ListViewItem)x).Text);
                    yValue = MBString.Str_Num_Val(((ListViewItem)y).Text);
                    xSubValue = ((ListViewItem)x).SubItems[column].Text;
                    ySubValue = ((ListViewItem)y).SubItems[column].Text;
                    if (xSubValue == ySubValue)
                    {
                        return decimal.Compare(xValue, yValue);
                    }
                    else if ((xSubValue.Length == 0 && ySubValue.Length > 0) || ((xSubValue.Length > 0 && ySubValue.Length == 0)))
                    {
                        return String.Compare(((ListViewItem)y).SubItems[column].Text, ((ListViewItem)x).SubItems[column].Text);
                    }
                    else
                    {
                        return String.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
                    }
                }
                else if (column == 1)
                {
                    // Payee names in string order, with no tie-breaker.
                    return String.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
                }
                else if (column == 2)
                {
                    // Amounts are compared as numbers; equal amounts fall back to the vendor
                    // number text.
                    decimal xValue1 = MBString.Str_Num_Val(((ListViewItem)x).SubItems[column].Text);
                    decimal yValue1 = MBString.Str_Num_Val(((ListViewItem)y).SubItems[column].Text);
                    if (decimal.Compare(xValue1, yValue1) == 0)
                    {
                        return String.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
                    }
                    else
                    {
                        return decimal.Compare(xValue1, yValue1);
                    }

                }
                else
                {
                    // Column 0 and any hidden column sort by vendor number, with equal numbers
                    // ordered by text.
                    xValue = MBString.Str_Num_Val(((ListViewItem)x).Text);
                    yValue = MBString.Str_Num_Val(((ListViewItem)y).Text);
                    if (decimal.Compare(xValue, yValue) == 0)
                    {
                        return String.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
                    }
                    else
                    {
                        return decimal.Compare(xValue, yValue);
                    }
                }
            }

        }

    }

}
