/*
 * Validates a credit card receipt entered on the form and posts it to the database. Every check
 * reads the form fields (the Text1 array, Grid1 and the two card combos). When a check fails it
 * shows a message and jumps to the shared ErrHnd4_7_3_FrmSav label. Once all checks pass, one
 * transaction writes PO and subcontract lines, a ledger transaction and job and equipment costs.
 * When a vendor is entered, the same transaction also writes an AP invoice, its lines, a payment
 * ledger transaction and a payment record. Form fields such as Changes, CstMsg, EqpMsg, StsMsg and
 * the invoiceTotalAtLast...Igrnored amounts persist across save attempts, so a warning the user
 * accepted is not asked again for the same amount.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessLogic;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_7_3 : VbxForm
    {
        /// <summary>
        /// Saves the receipt, or stops at the first failed check. There is no return value: on
        /// success Changes is cleared and the form is either reset or given DialogResult OK; on
        /// failure Changes keeps its value so the edits stay pending. invokedFromCostForm is true
        /// when the save is re-entered from the job cost form; it keeps the PO and subcontract
        /// settings already on CrdCst and skips the budget check that would otherwise hand control
        /// to that form.
        /// </summary>
        public void Save4_7_3(bool invokedFromCostForm)
        {
            GlobalConstants.WndSql = "";

            // A single connection serves all the lookups and the transaction opened later. The
            // error label sits inside this using block, so a jump to it still ends with the
            // connection disposed when the method returns.
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string PostYrDta = string.Empty;
                // Filled by reference when the main ledger record is written. It is then passed to
                // job cost, equipment cost and inventory posting, and stored as the invoice's
                // lgrrec.
                decimal LgrRec = default;
                // Record number returned for the main ledger transaction. Its grid lines, the
                // attachments when there is no vendor, the alert drill-down and the bank-feed
                // reconciliation entry all point to it.
                decimal NewRecord = default;
                decimal PaymentRecord = default;
                // Filled by reference when the second, payment-side ledger record is written for a
                // vendor receipt; the acppmt row stores it as lgrrec.
                decimal PaymentLgrRec = default;
                // Filled by Lgr_Mak_Grd and handed unchanged to the inventory movement and history
                // calls.
                string WJpvnm = string.Empty;
                // Ledger distribution built by Lgr_Mak_Grd from Grid1 and posted under the main
                // ledger record by Dbs_Lgr_Grd.
                string LgrGrdDta = string.Empty;
                // Wst1 through Wst5 are written by Lgr_Mak_Grd. Wst1, Wst3 and Wst5 go to the job
                // cost check and Wst2 and Wst4 to the equipment check; the pairs Wst1/Wst3 and
                // Wst2/Wst4 then decide whether to prompt for the cost forms.
                decimal Wst1 = default;
                decimal Wst2 = default;
                decimal Wst3 = default;
                decimal Wst4 = default;
                decimal Wst5 = default;
                // Becomes true when the user goes ahead without a required PO or subcontract
                // number, or had already accepted that warning for the same amount. It is reported
                // in the program alert.
                bool noPOSubcontract = false;
                // Set by Vfy_Pch. A value of -1 skips SavePOLines inside the transaction.
                int ContundBackIfErr = 0;
                string DataCodes = string.Empty;
                string TmpStr = string.Empty;
                decimal LineAmt = default;
                // Ten amounts filled by Lgr_Mak_Grd and passed on to Lgr_Vfy_Cst.
                decimal[] JobCostAmounts = new decimal[10];

                // Period and year come from the toolbar. They are written to every ledger, invoice
                // and payment record. A period of 0 triggers the archive warning before posting.
                mbToolBar1.GetPeriodAndYearFromButton(out int Post, out int Year);
                // The posting date warning appears at most once while
                // modblnPostingDateWarningDisplayed stays true. The flag is set before the prompt,
                // so a later save does not ask again even if this one is cancelled. A result of -1
                // returns at once, before the wait cursor or any validation.
                if ((!modblnPostingDateWarningDisplayed))
                {
                    modblnPostingDateWarningDisplayed = true;
                    // Pst_Msg takes the control by reference as a Control, so the field is copied
                    // into a local of that type first. Text1[2] is the same field later written as
                    // trndte and invdte.
                    System.Windows.Forms.Control postingDateControl = Text1[2];
                    if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(Post, Year, ref postingDateControl) == -1)
                    {
                        return;
                    }

                }

                // Nineteen slots, of which only index 2 (receipt number), 3 (date) and 7 are
                // filled. The array is passed to job cost, equipment cost and inventory history
                // posting.
                string[] acc = new string[19];
                // Holds the numeric vendor value at first, and is passed to Frm_Vfy_Txt and to the
                // job and equipment cost posting. After the AP invoice is added, the same variable
                // is reused to hold the new invoice record number.
                decimal TmpAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);

                string PnlChk = "";
                // When a PO number is entered, pchord is searched on ordnum using the text padded
                // to the 20-character key width. The returned docsrc and docnum come back
                // tab-separated and are read in order by successive Str_Nxt_Str calls.
                if ((Text1[9].Text != ""))
                {
                    string TmpStr9 = MBString.Str_Pad_Wrd(Text1[9].Text, 20, false);
                    string SwpRec = GetField(conn, "pchord", "docsrc,docnum", TmpStr9, "ordnum");
                    int TmpRecDsc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SwpRec, "\t"));
                    string TmpRecNum = MBString.Str_Nxt_Str(1, ref SwpRec, "\t");
                    // Only a docsrc of 4 makes the docnum the value appended to the job cost tag;
                    // any other source leaves PnlChk empty.
                    if ((TmpRecDsc == 4))
                    {
                        PnlChk = TmpRecNum;
                    }
                }

                // Sect0 is the credit card account and Sect1 the card issuer account, both taken
                // as numbers from the combos. They feed Lgr_Mak_Grd, the payment journal lines and
                // the combo defaults restored after a save.
                decimal Sect0 = MBString.Str_Num_Val(cmbCreditCard.Text);
                decimal Sect1 = MBString.Str_Num_Val(cmbCardIssuer.Text);
                // The cost forms read their context from Tag as tab-separated text: description,
                // job and phase for job cost, and description for equipment. The cost code, cost
                // type and a third value are appended below.
                CrdCst.Tag = Text1[7].Text + "\t" + Text1[6].Text + "\t" + Text1[8].Text + "\t";
                CrdEqp.Tag = Text1[7].Text + "\t";

                // Vendor defaults win when either one is non-empty. For example, VndCdeDft "12"
                // with an empty type gives "desc\tjob\tphase\t12\t\t" followed by PnlChk.
                // Otherwise the _AddTran values are used, with the work order or the equipment as
                // the third value.
                if ((VndCdeDft.Length > 0 | VndTypDft.Length > 0))
                {
                    CrdCst.Tag += VndCdeDft + "\t" + VndTypDft + "\t" + PnlChk;
                    CrdEqp.Tag += VndCdeDft + "\t" + VndTypDft;
                }
                else
                {
                    CrdCst.Tag += _AddTranJobCostCode + "\t" + _AddTranJobCostType + "\t" + _AddTranWorkOrder;
                    CrdEqp.Tag += _AddTranEqpCostCode + "\t" + _AddTranEqpCostType + "\t" + _AddTranEquipment;
                }

                // When the save is re-entered from the cost form, or the PO is auto-costing, the
                // PO and subcontract settings already on CrdCst are left as they are. Otherwise
                // they are refreshed from the current fields, and the PO default grid string is
                // only rebuilt when a PO number is present.
                if (!isAutoCostingPO && !invokedFromCostForm)
                {
                    if (!string.IsNullOrEmpty(Text1[9].Text))
                    {
                        CrdCst.PODefaultGridString = GetPODefaultGridString(conn);
                    }
                    CrdCst.SubcontractNumber = Text1[4].Text;
                    CrdCst.PurchaseOrderNumber = Text1[9].Text;
                }

                // When Changes is 0, all validation and posting is skipped. Control falls through
                // to the cursor reset, and the print block is also skipped because Changes is
                // still 0.
                if (Changes != 0)
                {
                    // The wait cursor lasts until this block is left. A jump to the error label
                    // leaves it too, so the cursor is disposed on every failure path.
                    using (new WaitCursor(null))
                    {
                        GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[6].Text).ToString();

                        // This is the same value as Sect1. A result of 0 means no issuer was
                        // chosen, which would leave the payment journal without an issuer account.
                        decimal cardIssuerAccount = MBString.Str_Num_Val(cmbCardIssuer.Text);
                        if (cardIssuerAccount == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save credit card receipt. You need to select a Card Issuer Account before saving the receipt.");
                            FormManager.Frm_Set_Fcs(cmbCardIssuer);
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // Frm_Vfy_Txt returns 0 when the form's required fields fail; it receives
                        // the vendor value read earlier.
                        if (FormManager.Frm_Vfy_Txt(this, 0, TmpAmt) == 0)
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // A user under job-level security must name a job whenever a vendor is
                        // entered. A blank vendor field skips the rule.
                        if (GlobalConstants.UserSubjectToJobLevelSecurity && Text1[6].Text.Length == 0 && Text1[5].Text.Length > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Users subject to job security need to select a job when a vendor is entered.");
                            FormManager.Frm_Set_Fcs(Text1[6]);
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            // Canada only: unless the header cell reads "ROW", the receipt
                            // description fills an empty column 2 on the first grid line. Fnd_Lst
                            // returns the last used row, so a positive result means at least one
                            // line exists.
                            if (Grid1.get_TextMatrix(0, 0).ToUpper() != "ROW")
                            {
                                if (GridManager.Fnd_Lst(Grid1) > 0 && Grid1.get_TextMatrix(1, 2).Length == 0)
                                {
                                    Grid1.set_TextMatrix(1, 2, Text1[7].Text);
                                }
                            }
                        }

                        // Populate Tax Class Code when it is blank and Tax Code is selected.
                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            var SelectedTaxCodeRec = MBString.Str_Num_Val(Text1[45].Text);
                            // The loop covers every grid row, not only the used ones. A row whose
                            // column 2 is empty has column 10 cleared, so blank lines carry no tax
                            // code. For example, with Text1[45] "3", a row with text in column 2
                            // and an empty column 10 gets "3".
                            for (int i = 1; i <= Grid1.Rows - 1; i++)
                            {
                                if (Grid1.get_TextMatrix(i, 2).Length > 0)
                                {
                                    if (string.IsNullOrEmpty(Grid1.get_TextMatrix(i, 10)))
                                    {
                                        Grid1.set_TextMatrix(i, 10, SelectedTaxCodeRec.ToString());
                                    }
                                }
                                else
                                {
                                    Grid1.set_TextMatrix(i, 10, string.Empty);
                                }
                            }
                        }


                        // Grid Validation
                        if ((DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0))
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // The AP ledger account LgrDed[6] must exist, because the payment journal
                        // posts to it when a vendor is entered.
                        if (!RecordExists(conn, "lgract", LedgerProps.LgrDed[6].ToString(), "recnum"))
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The invoice for this credit card receipt cannot be created because the Accounts Payable ledger account was not found.");
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // The issuer and card accounts from the combos must both exist. No message
                        // is shown here before the jump.
                        if (!LedgerProcessor.CreditCardAccountsExist(conn, MBString.Str_Num_Val(cmbCardIssuer.Text), MBString.Str_Num_Val(cmbCreditCard.Text), false))
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        int grdRows = GridManager.Fnd_Lst(Grid1);
                        decimal invoiceTotal = MBString.Str_Num_Val(Text1[15].Text);
                        decimal invoiceUseTax = MBString.Str_Num_Val(Text1[63].Text);
                        // With no vendor, no line may carry a part (a numeric column 1 above 0). A
                        // nonzero use tax distribution (Text1[15]) or use tax amount (Text1[63])
                        // is also refused.
                        if (MBString.Str_Num_Val(Text1[5].Text) == 0)
                        {
                            for (int i = 1; i <= grdRows; i++)
                            {
                                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1)) > 0)
                                {
                                    MBMessageBox.mbMsgBox("You cannot save a credit card receipt without a Vendor when the grid contains Part information.");
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                            }

                            if (invoiceTotal != 0 || invoiceUseTax != 0)
                            {
                                MBMessageBox.mbMsgBox("You cannot save a credit card receipt without a Vendor when use tax is applied.");
                                goto ErrHnd4_7_3_FrmSav;
                            }
                        }


                        // Check for omitted sales tax
                        if (MBString.Str_Num_Val(Text1[15].Text) == 0 && MBString.Str_Num_Val(Text1[63].Text) != 0)
                        {
                            string FieldDescription = GetFieldDescription("acpinv.usedst", ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada);
                            MBMessageBox.mbMsgBox("Unable to save invoice. A " + FieldDescription + " needs to be entered.");
                            FormManager.Frm_Set_Fcs(Text1[15]);
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // This is the same last-row count as grdRows, counted again here for the
                        // subcontract line loop.
                        int SplTtl2 = GridManager.Fnd_Lst(Grid1);

                        if(!string.IsNullOrEmpty(Text1[4].Text))
                        {
                            // The subcontract is looked up by ctcnum using the upper-cased,
                            // 20-character padded text. The vendor, job and phase stored on it
                            // must equal the numeric values on the form.
                            string SwpRec = MBString.Str_Pad_Wrd(Text1[4].Text, 20, false).ToUpper();
                            string strTmp = GetField(conn, "subcon", "vndnum,jobnum,phsnum,recnum", SwpRec, "ctcnum");
                            decimal TmpVndNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strTmp, "\t"));
                            decimal TmpJobNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strTmp, "\t"));
                            decimal TmpPhsNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strTmp, "\t"));
                            decimal TmpRecNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strTmp, "\t"));

                            if (TmpVndNum != MBString.Str_Num_Val(Text1[5].Text))
                            {
                                MBMessageBox.mbMsgBox("Unable to save. The Vendor is not valid for this contract#.", 64);
                                goto ErrHnd4_7_3_FrmSav;
                            }

                            if (TmpJobNum != MBString.Str_Num_Val(Text1[6].Text))
                            {
                                MBMessageBox.mbMsgBox("Unable to save. The Job is not valid for this contract#.", 64);
                                goto ErrHnd4_7_3_FrmSav;
                            }

                            if (TmpPhsNum != MBString.Str_Num_Val(Text1[8].Text))
                            {
                                MBMessageBox.mbMsgBox("Unable to save. The Phase is not valid for this contract#.", 64);
                                goto ErrHnd4_7_3_FrmSav;
                            }

                            for (int i = 1; i <= SplTtl2; i++)
                            {
                                // A filled line needs a value in column 26, which ties it to a
                                // subcontract line.
                                if (Grid1.get_TextMatrix(i, 2).Length > 0 && Grid1.get_TextMatrix(i, 26).Length == 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Line# " + i + " is not valid because it does not exist on the Subcontract.", 64);
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                                decimal tmpLineAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
                                // The column 5 quantity must lie in [-1, 1]. For example, 1.5 or
                                // -2 is refused, after which ResetInvalidSubcontractQuantities
                                // restores the stored quantities before the jump.
                                if (tmpLineAmt > 1 || tmpLineAmt < -1)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Quantity values need to be between -1.00 and 1.00 when an invoice is referenced to a subcontract record.\n\nInvalid Quantities will be reset to their original amounts and the invoice recalculated.");
                                    ResetInvalidSubcontractQuantities(conn);
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                            }
                        }
                        // Dsp_Ttl recalculates the totals, so every check below reads the updated
                        // Text1[25] total; the checks above used the values as they were.
                        Dsp_Ttl();

                        decimal tmpInvoiceTotal = MBString.Str_Num_Val(Text1[25].Text);
                        var invalidRecordsPair = new Dictionary<int, string>();
                        if (!string.IsNullOrEmpty(Text1[4].Text))
                        {
                            // The over-subcontract check is skipped when the total equals the one
                            // for which the user last let the warning pass. A true result from
                            // InvoiceOverSubcontract stops the save. If it reported records but
                            // returned false, that total is remembered; for example, after
                            // proceeding at 500, saving again at 500 skips the check, while 520
                            // runs it again.
                            if (invoiceTotalAtLastSubcontractWarningMessageIgrnored != tmpInvoiceTotal)
                            {
                                if (InvoiceOverSubcontract(conn, false, ref invalidRecordsPair))
                                {
                                    goto ErrHnd4_7_3_FrmSav;
                                }

                                if (invalidRecordsPair.Count > 0)
                                {
                                    invoiceTotalAtLastSubcontractWarningMessageIgrnored = tmpInvoiceTotal;
                                }
                            }
                        }

                        // wrndft and utwarn are read for the vendor. wrndft becomes lclPONum (the
                        // PO/subcontract rule) and utwarn becomes lclUsePrt (the use tax rule).
                        // PostYrDta is reused only as a scratch string here.
                        PostYrDta = GetField(conn, "actpay", "wrndft,utwarn", MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum");
                        int lclPONum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PostYrDta, "\t"));
                        int lclUsePrt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PostYrDta, "\t"));

                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                        {
                            // United States only: use tax must have the same sign as the total.
                            // For example, a total of 100 with use tax -5 is refused, and so is
                            // -100 with 5; a use tax of 0 always passes.
                            if (tmpInvoiceTotal > 0 && MBString.Str_Num_Val(Text1[63].Text) < 0)
                            {
                                TmpStr = "Unable to save. Use Tax needs to be a positive amount.";
                                MBMessageBox.mbMsgBox(TmpStr, 64);
                                goto ErrHnd4_7_3_FrmSav;
                            }

                            if (tmpInvoiceTotal < 0 && MBString.Str_Num_Val(Text1[63].Text) > 0)
                            {
                                TmpStr = "Unable to save. Use Tax needs to be a negative amount.";
                                MBMessageBox.mbMsgBox(TmpStr, 64);
                                goto ErrHnd4_7_3_FrmSav;
                            }
                            // LineAmt is the total less the sales tax row's column 7 amount; for
                            // example, 107 with a 7 tax line gives 100. It is the amount used for
                            // the PO overrun check and to remember accepted warnings.
                            int taxRow = Sales_Tax_Row();
                            if (taxRow > 0)
                            {
                                LineAmt = tmpInvoiceTotal - MBString.Str_Num_Val(Grid1.get_TextMatrix(taxRow, 7));
                            }
                            else
                            {
                                LineAmt = tmpInvoiceTotal;
                            }
                            // Rule 1 warns once per amount, and rule 2 requires a value. Only an
                            // empty field counts as missing, so a field holding 0 passes both. Any
                            // other lclUsePrt value applies no rule.
                            switch (lclUsePrt)
                            {
                                case 1:
                                    if (Text1[63].Text == "" && invoiceTotalAtLastUseTaxWarningMessageIgrnored != LineAmt)
                                    {
                                        // Style 36 offers Yes and No. Only No stops the save; Yes
                                        // remembers LineAmt so the same amount is not asked again.
                                        if (MBMessageBox.mbMsgBox("Warning: This Vendor requires a warning when an invoice does not include use tax.\n\nDo you want to save anyway?", 36) == (int)DialogResult.No)
                                        {
                                            goto ErrHnd4_7_3_FrmSav;
                                        }
                                        else
                                        {
                                            invoiceTotalAtLastUseTaxWarningMessageIgrnored = LineAmt;
                                        }
                                    }
                                    break;
                                case 2:
                                    if (Text1[63].Text == "")
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. This Vendor requires a Use Tax amount.");
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                    break;
                            }
                        }
                        else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            // Sales tax is a direct dollar amount
                            // PST + GST + HST = Sales Tax
                            LineAmt = tmpInvoiceTotal - MBString.Str_Num_Val(Text1[41].Text) - MBString.Str_Num_Val(Text1[42].Text) - MBString.Str_Num_Val(Text1[43].Text);
                        }

                        if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                        {
                            string strPONumError = string.Empty;
                            // Rules 1 and 4 need a PO number, 2 and 5 a subcontract number, and 3
                            // and 6 either one. Any other value, including 0, sets no requirement.
                            switch (lclPONum)
                            {
                                case 1:
                                case 4:
                                    if (Text1[9].Text == string.Empty)
                                        strPONumError = "Purchase Order number";
                                    break;
                                case 2:
                                case 5:
                                    if (Text1[4].Text == string.Empty)
                                        strPONumError = "Subcontract number";
                                    break;
                                case 3:
                                case 6:
                                    if (Text1[9].Text == string.Empty && Text1[4].Text == string.Empty)
                                        strPONumError = "Purchase Order or Subcontract number";
                                    break;
                            }

                            if (!string.IsNullOrEmpty(strPONumError))
                            {
                                // Rules 4 to 6 refuse the save outright. Rules 1 to 3 only warn:
                                // the warning is skipped when it was already accepted for this
                                // LineAmt, and in either case noPOSubcontract is set so the alert
                                // records the missing reference.
                                if (lclPONum >= 4 && lclPONum <= 6)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. This Vendor requires a " + strPONumError + ".");
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                                else if (invoiceTotalAtLastPOWarningMessageIgrnored != LineAmt)
                                {
                                    if (MBMessageBox.mbMsgBox("Warning: This record has no " + strPONumError + ".\n\nDo you want to continue?", 36) == (int)DialogResult.No)
                                    {
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                    else
                                    {
                                        noPOSubcontract = true;
                                        invoiceTotalAtLastPOWarningMessageIgrnored = LineAmt;
                                    }
                                }
                                else
                                {
                                    noPOSubcontract = true;
                                }
                            }
                        }

                        // The PO overrun check runs only when the net amount exceeds POBal and
                        // that amount was not already accepted. It shares the remembered amount
                        // with the missing-PO warning, so accepting one also silences the other
                        // for the same amount.
                        if (Text1[9].Text != string.Empty && LineAmt > POBal && invoiceTotalAtLastPOWarningMessageIgrnored != LineAmt)
                        {
                            var amountOverPO = string.Empty;
                            // InvoiceAmountOverPO returning true stops the save. A non-empty
                            // amountOverPO with a false result means the overrun was reported and
                            // the user chose to continue, so the amount is remembered.
                            if (DBFunctions.InvoiceAmountOverPO(conn, MBString.Str_Num_Val(Text1[5].Text),
                                false, LineAmt, PORec, POBal, out amountOverPO, Text1[6].Text, Text1[8].Text))
                            {
                                goto ErrHnd4_7_3_FrmSav;
                            }

                            if (!string.IsNullOrEmpty(amountOverPO))
                            {
                                invoiceTotalAtLastPOWarningMessageIgrnored = LineAmt;
                            }
                        }

                        for (int i = 1; i <= grdRows; i++)
                        {
                            // LgrDed[3] is compared as the inventory account. A line without a
                            // part may not use that account, and may not give a location in column
                            // 16 or a serial number in column 17.
                            decimal gridRowAccNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 14));
                            if (Grid1.get_TextMatrix(i, 1) == "")
                            {
                                if (gridRowAccNum > 0 && gridRowAccNum == LedgerProps.LgrDed[3])
                                {
                                    MBMessageBox.mbMsgBox("You cannot save this receipt because the Account on line# " + i + " requires a Part entry for inventory posting.");
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                                else if (Grid1.get_TextMatrix(i, 16) != "")
                                {
                                    MBMessageBox.mbMsgBox("You cannot save this receipt because entering a Location on line# " + i + " requires a Part entry for inventory posting.");
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                                else if (Grid1.get_TextMatrix(i, 17) != "")
                                {
                                    MBMessageBox.mbMsgBox("You cannot save this receipt because entering a Part Serial number on line# " + i + " requires a Part entry for inventory posting.");
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                            }
                            else
                            {
                                if (gridRowAccNum > 0 && gridRowAccNum == LedgerProps.LgrDed[3])
                                {
                                    // For a part line posting to the inventory account, a location
                                    // is required, the part's stkitm flag must be nonzero, and a
                                    // part with a nonzero serinv flag needs a quantity of exactly
                                    // 1 or -1 plus a serial number in column 17. For example, a
                                    // quantity of 2 on a serialized part is refused.
                                    TmpStr = GetField(conn, "tkfprt", "stkitm,serinv", Grid1.get_TextMatrix(i, 1).Trim(), "recnum");
                                    int idStockItem = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpStr, "\t"));
                                    int idSerialInventory = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpStr, "\t"));
                                    if (Grid1.get_TextMatrix(i, 16) == "")
                                    {
                                        MBMessageBox.mbMsgBox("You cannot save this receipt because Location on line# " + i + " is missing. Posting to inventory requires Location entry.");
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                    else if (idStockItem == 0)
                                    {
                                        MBMessageBox.mbMsgBox("You cannot save this receipt with the Part entered on line# " + i + ". Posting to inventory requires parts that are marked as 'Stock Items'.");
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                    else if (idSerialInventory != 0 && Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5))) != 1)
                                    {
                                        MBMessageBox.mbMsgBox("You cannot save this receipt because the Quantity on line# " + i + " is not valid. Serialized parts require Quantity of 1.0000 for inventory posting.");
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                    else if (idSerialInventory != 0 && Grid1.get_TextMatrix(i, 17) == "")
                                    {
                                        MBMessageBox.mbMsgBox("You cannot save this receipt because Part Serial# on line# " + i + " is missing. Serialized parts require serial number entry for inventory posting.");
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                }
                            }
                        }

                        // A zero total after recalculation cannot be saved.
                        if (tmpInvoiceTotal == 0)
                        {
                            MBMessageBox.mbMsgBox("You cannot save a credit card receipt with no Total.");
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        if (bankFeedsTransaction != null)
                        {
                            // The bank feed amount is negated before comparing. For example, a
                            // feed amount of -45.10 requires a receipt total of 45.10.
                            decimal bankFeedsTransactionAmount = (decimal)bankFeedsTransaction.TransactionAmount * -1;
                            if (tmpInvoiceTotal != bankFeedsTransactionAmount)
                            {
                                MBMessageBox.mbMsgBox("The credit card receipt Total must equal the Total Charge.");
                                goto ErrHnd4_7_3_FrmSav;
                            }
                        }

                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && !ValidateTaxCodes(conn))
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // The duplicate invoice check runs only when the vendor does not allow
                        // duplicates and the user has not already been warned. A result of -1 from
                        // Vfy_Inv stops the save.
                        if(VendorAllowDuplicateInvoice == 0)
                        {
                            if(!DuplicateInvoiceAlreadyWarned())
                            {
                                if(Vfy_Inv(conn) == -1)
                                    goto ErrHnd4_7_3_FrmSav;
                            }
                        }

                        // Status Message Processing
                        // 
                        int lclStsVal = JobWarnings.GetJobSystemStatus(conn, MBString.Str_Num_Val(Text1[6].Text));

                        TmpStr = "";
                        switch (lclStsVal)
                        {
                            case 1:
                                // Sts_Bid
                                TmpStr = "Reminder: This job has a bid system status." + "\n" + "\n" + "Do you want to save this credit card receipt anyway?";
                                break;
                            case 2:
                                // Sts_Refused
                                TmpStr = "Reminder: This job has a refused system status." + "\n" + "\n" + "Do you want to save this credit card receipt anyway?";
                                break;
                            case 5:
                                // Sts_Completed
                                TmpStr = "Reminder: This job has a completed system status." + "\n" + "\n" + "Do you want to save this credit card receipt anyway?";
                                break;
                            case 6:
                                // Sts_Closed
                                TmpStr = "Reminder: This job has a closed system status." + "\n" + "\n" + "Do you want to save this credit card receipt anyway?";
                                break;
                        }
                        // StsMsg 0 means the job status reminder has not yet been accepted. After
                        // a Yes it becomes -1, so later saves skip the reminder, because nothing
                        // in this method resets it. Any answer other than Yes stops the save.
                        if (TmpStr != "")
                        {
                            if (StsMsg == 0)
                            {
                                if (MBMessageBox.mbMsgBox(TmpStr, 36) != (int)DialogResult.Yes)
                                {
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                                StsMsg = -1;
                            }
                        }

                        // Message Processing End
                        // 

                        // Populate the invoice's array.
                        acc[2] = Text1[1].Text;
                        acc[3] = Text1[2].Text;
                        // The value 26 is also written as srcnum, passed to the ledger and
                        // inventory calls, and set as the alert's TransactionSource; these must
                        // stay the same.
                        acc[7] = "26";

                        decimal lclRetPct = default;
                        decimal NumInvGLAcctsPosted = default;
                        decimal SplTtl = default;
                        decimal PstTax = default;
                        decimal gstTax = default;
                        // Lgr_Mak_Grd builds the ledger distribution from Grid1 using the issuer
                        // and card accounts. Through its ref arguments it fills LgrGrdDta, WJpvnm,
                        // Wst1 to Wst5, the tax and split totals and JobCostAmounts. A nonzero
                        // result stops the save before anything is written.
                        if (LedgerProcessor.Lgr_Mak_Grd(0, 26, 0, ref Wst1, ref Wst2, ref Wst3, ref Wst4, ref Wst5, ref LgrGrdDta, Grid1, ref WJpvnm, 0, ref lclRetPct, ref NumInvGLAcctsPosted, ref SplTtl, ref PstTax, ref gstTax, 0, 0, 0, 0, false, Sect1, Sect0, ref JobCostAmounts) != 0)
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // The amounts from Lgr_Mak_Grd are checked against the job cost and
                        // equipment cost forms. CstMsg and EqpMsg are passed by reference, so
                        // these checks can change which prompts appear next.
                        if (LedgerProcessor.Lgr_Vfy_Cst(conn, Wst1, Wst3, Wst5, CrdCst, 0, ref CstMsg, JobCostAmounts) != 0)
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        if (LedgerProcessor.Lgr_Vfy_Eqc(conn, Wst2, Wst4, CrdEqp, ref EqpMsg) != 0)
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // The job cost prompt appears once: CstMsg is set before asking and is
                        // only reset after a successful post. Yes opens the cost form and abandons
                        // this save. No continues without opening it.
                        if (Wst1 == 0 & Wst3 > 0)
                        {
                            if (CstMsg == 0)
                            {
                                CstMsg = -1;
                                if (MBMessageBox.mbMsgBox("Do you want to post job costs?", 36) == (int)DialogResult.Yes)
                                {
                                    FormManager.Frm_Shw_Frm(CrdCst);
                                    goto ErrHnd4_7_3_FrmSav;
                                }
                            }
                        }

                        // When Wst1 equals a positive Wst3, the save is not coming from the cost
                        // form and the budget is not verified, control passes to the cost form.
                        // Changes is set to -1 so this receipt stays pending, and the cost form's
                        // Save is clicked. The method returns directly, so the cursor is reset
                        // here rather than at the error label.
                        if (Wst1 == Wst3 && Wst3 > 0 && !invokedFromCostForm && !CrdCst.BudgetIsVerified(conn, false))
                        {
                            FormManager.Frm_Shw_Frm(CrdCst);
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            Changes = -1;
                            CrdCst.Mnu_Save.PerformClick();
                            return;
                        }

                        // The equipment prompt follows the same once-only pattern as the job cost
                        // prompt, with EqpMsg checked and set in the same step.
                        if (Wst2 == 0 & Wst4 > 0 && EqpMsg == 0)
                        {
                            EqpMsg = -1;
                            if (MBMessageBox.mbMsgBox("Do you want to post equipment costs?", 36) == (int)DialogResult.Yes)
                            {
                                FormManager.Frm_Shw_Frm(CrdEqp);
                                goto ErrHnd4_7_3_FrmSav;
                            }
                        }

                        // Vfy_Pch runs in mode 1 and sets ContundBackIfErr, which decides later
                        // whether PO lines are saved. A nonzero result stops the save.
                        if (Vfy_Pch(conn, 1, ref ContundBackIfErr) != 0)
                        {
                            goto ErrHnd4_7_3_FrmSav;
                        }

                        // Period 0 triggers the ledger archive warning, and a true result cancels
                        // the save.
                        if (Post == 0)
                        {
                            if (LedgerProcessor.Lgr_Archive_Warning())
                            {
                                goto ErrHnd4_7_3_FrmSav;
                            }
                        }

                        // Post Ledger Transaction.

                        DataCodes = "trnnum" + "\t" + Text1[1].Text + "\t";
                        // DataCodes is a run of name, tab, value, tab pairs for the ledger record.
                        // For example, a receipt number of 1001 begins the string with
                        // "trnnum\t1001\t".
                        DataCodes = DataCodes + "trndte" + "\t" + Text1[2].Text + "\t";
                        DataCodes = DataCodes + "dscrpt" + "\t" + Text1[7].Text + "\t";
                        DataCodes = DataCodes + "payee1" + "\t" + Text1[3].Text + "\t";

                        DataCodes += "status" + "\t" + "1" + "\t";
                        DataCodes += "srcnum" + "\t" + "26" + "\t";

                        // The tax code record number is read once here and used for the QST test,
                        // the invoice taxcde column and the invoice line update.
                        var ReceiptTaxCode = (int)MBString.Str_Num_Val(Text1[45].Text);
                        string TaxCode = string.Empty;
                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            // Canada only: the province abbreviation of the tax code becomes the
                            // state_ value when there is no vendor.
                            TaxCode = GetField(conn, "ca_tax", "prvabr", ReceiptTaxCode.ToString(), "recnum");
                        }

                        // A fresh dictionary is used, so the alert lists only what the notify-mode
                        // subcontract check below collects, not what the earlier warning check
                        // found.
                        invalidRecordsPair = new Dictionary<int, string>();
                        var amountOverPO1 = string.Empty;

                        if (MBString.Str_Num_Val(Text1[5].Text) > 0)  // Vendor
                        {
                            // For a vendor, the address fields and the numeric vendor number are
                            // read from actpay and appended to the ledger record.
                            string TmpStr1 = GetField(conn, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum");
                            string TmpStr2 = MBString.Str_Nxt_Str(1, ref TmpStr1, "\t");
                            string TmpStr3 = MBString.Str_Nxt_Str(1, ref TmpStr1, "\t");
                            string TmpStr4 = MBString.Str_Nxt_Str(1, ref TmpStr1, "\t");
                            string TmpStr5 = MBString.Str_Nxt_Str(1, ref TmpStr1, "\t");
                            string TmpStr6 = MBString.Str_Nxt_Str(1, ref TmpStr1, "\t");

                            DataCodes = DataCodes + "addrs1" + "\t" + TmpStr2 + "\t";
                            DataCodes = DataCodes + "addrs2" + "\t" + TmpStr3 + "\t";
                            DataCodes = DataCodes + "ctynme" + "\t" + TmpStr4 + "\t";
                            DataCodes = DataCodes + "state_" + "\t" + TmpStr5 + "\t";
                            DataCodes = DataCodes + "zipcde" + "\t" + TmpStr6 + "\t";
                            DataCodes = DataCodes + "vndnum" + "\t" + MBString.Str_Num_Val(Text1[5].Text).ToString() + "\t";

                            // When TmpPthDta is empty and alert subscribers exist, the subcontract
                            // and PO overrun checks run again in notify mode. Only the collected
                            // records and amountOverPO1 are used later, for the program alert.
                            if (TmpPthDta.Length == 0)
                            {
                                if (Text1[4].Text.Length > 0 && ProgramAlertManager.InvoiceOverSubcontractSubscribersExist(DatabaseConnection.singleton.Database))
                                {
                                    InvoiceOverSubcontract(conn, true, ref invalidRecordsPair);
                                }

                                if (Text1[9].Text.Length > 0 && ProgramAlertManager.InvoiceOverPOSubscribersExist(conn))
                                {
                                    DBFunctions.InvoiceAmountOverPO(conn, MBString.Str_Num_Val(Text1[5].Text), true, LineAmt, PORec, POBal, out amountOverPO1, Text1[6].Text, Text1[8].Text);
                                }
                            }
                        }
                        else // not a vendor
                        {
                            // Without a vendor, the only address value written is state_, set to
                            // the Canada province abbreviation, which stays empty in other
                            // editions.
                            DataCodes = DataCodes + "state_" + "\t" + TaxCode + "\t";
                        }

                        DataCodes = DataCodes + "actprd" + "\t" + Post + "\t";
                        DataCodes = DataCodes + "postyr" + "\t" + Year + "\t";
                        DataCodes = DataCodes + "entdte" + "\t" + MBDate.CurDte() + "\t";
                        DataCodes = DataCodes + "ntetxt" + "\t" + Text1[33].Text + "\t";
                        DataCodes = DataCodes + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
                        DataCodes = DataCodes + "usrdf1" + "\t" + Text1[17].Text + "\t";
                        DataCodes = DataCodes + "usrdf2" + "\t" + Text1[18].Text + "\t";

                        // Without a vendor, the card transaction hash goes on the main ledger
                        // record. With a vendor, it is written on the payment journal record
                        // instead.
                        if (MBString.Str_Num_Val(Text1[5].Text) == 0)
                        {
                            DataCodes = DataCodes + "crdhsh" + "\t" + _AddTranTransactionHash + "\t";
                        }

                        // Only SQLException is caught. Other exceptions leave the method through
                        // the using blocks without reaching the error label.
                        try
                        {
                            // All writes from here go through tr, and nothing is committed unless
                            // control reaches tr.Commit.
                            using (Transaction tr = conn.BeginTransaction())
                            {
                                // PO lines are saved unless Vfy_Pch set ContundBackIfErr to -1.
                                if (ContundBackIfErr != -1)
                                {
                                    SavePOLines(tr, 1);
                                }

                                if (Text1[4].Text.Length > 0)
                                {
                                    SaveSubconLines(tr, 1);
                                }

                                var lclHashTotal = string.Empty;
                                // Dbs_Lgr_Rcd writes the ledger header from DataCodes, returns its
                                // record number, fills LgrRec and outputs the hash total.
                                // Dbs_Lgr_Grd then posts the distribution lines under that record
                                // with that hash.
                                NewRecord = BusinessLogic.GL.Dbs_Lgr_Rcd(tr, DataCodes, ref LgrRec, out lclHashTotal);

                                BusinessLogic.GL.Dbs_Lgr_Grd(tr, lclHashTotal, LgrGrdDta, NewRecord, Post, Year, LedgerProps.LgrDed);

                                // Process Job and Equipment Costs.
                                MBGrid jcGrid = FormManager.GetMBGridFromForm(CrdCst);
                                // The job and equipment cost grids are read from their forms and
                                // posted against LgrRec. At this point TmpAmt still holds the
                                // vendor value read at the start.
                                LedgerProcessor.Lgr_Job_Cst(tr, 1, LgrRec, TmpAmt, acc, jcGrid, Post, Year);

                                MBGrid eqpGrid = FormManager.GetMBGridFromForm(CrdEqp);
                                LedgerProcessor.Lgr_Eqp_Cst(tr, 1, LgrRec, TmpAmt, acc, eqpGrid, Post, Year);
                                // Clearing both flags lets the next receipt prompt for job and
                                // equipment costs again.
                                CstMsg = 0;
                                EqpMsg = 0;

                                // Create the AP Invoice
                                if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                                {
                                    // When the tax code has a QST paid account, Text1[42] is
                                    // stored as qstamt instead of pstamt, which also changes how
                                    // invamt and slstax are calculated below.
                                    var isCanadaQSTTaxCode = false;
                                    if (ReceiptTaxCode > 0)
                                    {
                                        isCanadaQSTTaxCode = BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(tr, ReceiptTaxCode);
                                    }

                                    // The invoice date, due date and discount date are all set to
                                    // the receipt date. The total is written to amtpad, invttl and
                                    // ttlpad alike.
                                    List<ZalriRix.DataAccess.RecordDataInfo> columnNameValue = new List<RecordDataInfo>();
                                    columnNameValue.Add(new RecordDataInfo("invnum", Text1[1].Text));
                                    columnNameValue.Add(new RecordDataInfo("vndnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text).ToString()));
                                    columnNameValue.Add(new RecordDataInfo("pchord", Text1[9].Text));
                                    columnNameValue.Add(new RecordDataInfo("ctcnum", Text1[4].Text));
                                    columnNameValue.Add(new RecordDataInfo("jobnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString()));
                                    columnNameValue.Add(new RecordDataInfo("phsnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text).ToString()));
                                    columnNameValue.Add(new RecordDataInfo("dscrpt", Text1[7].Text));
                                    columnNameValue.Add(new RecordDataInfo("invdte", Text1[2].Text));
                                    columnNameValue.Add(new RecordDataInfo("duedte", Text1[2].Text));
                                    columnNameValue.Add(new RecordDataInfo("dscdte", Text1[2].Text));
                                    columnNameValue.Add(new RecordDataInfo("invtyp", "1"));
                                    columnNameValue.Add(new RecordDataInfo("status", "4"));
                                    columnNameValue.Add(new RecordDataInfo("usrdf1", Text1[17].Text));
                                    columnNameValue.Add(new RecordDataInfo("usrdf2", Text1[18].Text));
                                    columnNameValue.Add(new RecordDataInfo("amtpad", Text1[25].Text));
                                    columnNameValue.Add(new RecordDataInfo("invttl", Text1[25].Text));
                                    columnNameValue.Add(new RecordDataInfo("ttlpad", Text1[25].Text));
                                    columnNameValue.Add(new RecordDataInfo("actper", Post.ToString()));
                                    columnNameValue.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                    columnNameValue.Add(new RecordDataInfo("lgrrec", LgrRec.ToString()));
                                    columnNameValue.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                    columnNameValue.Add(new RecordDataInfo("ntetxt", Text1[33].Text));
                                    columnNameValue.Add(new RecordDataInfo("subttl", Text1[40].Text));

                                    // Without QST, invamt is the subtotal plus PST and slstax is
                                    // GST plus HST. With QST, invamt is the subtotal alone and
                                    // slstax also includes QST. For example, with subtotal 100,
                                    // GST 5, PST/QST 7 and HST 0, the first case gives 107 and 5,
                                    // the second 100 and 12.
                                    if (!isCanadaQSTTaxCode)
                                    {
                                        columnNameValue.Add(new RecordDataInfo("pstamt", Text1[42].Text));
                                        columnNameValue.Add(new RecordDataInfo("invamt", (MBString.Str_Num_Val(Text1[40].Text) + MBString.Str_Num_Val(Text1[42].Text)).ToString()));
                                        columnNameValue.Add(new RecordDataInfo("slstax", (MBString.Str_Num_Val(Text1[41].Text) + MBString.Str_Num_Val(Text1[43].Text)).ToString()));
                                    }
                                    else
                                    {
                                        columnNameValue.Add(new RecordDataInfo("qstamt", Text1[42].Text));
                                        columnNameValue.Add(new RecordDataInfo("invamt", MBString.Str_Num_Val(Text1[40].Text).ToString()));
                                        columnNameValue.Add(new RecordDataInfo("slstax", (MBString.Str_Num_Val(Text1[41].Text) + MBString.Str_Num_Val(Text1[43].Text) + MBString.Str_Num_Val(Text1[42].Text)).ToString()));
                                    }

                                    columnNameValue.Add(new RecordDataInfo("gstamt", Text1[41].Text));
                                    columnNameValue.Add(new RecordDataInfo("hstamt", Text1[43].Text));
                                    columnNameValue.Add(new RecordDataInfo("postyr", Year.ToString()));
                                    columnNameValue.Add(new RecordDataInfo("taxcde", ReceiptTaxCode.ToString()));
                                    columnNameValue.Add(new RecordDataInfo("rcpamt", Text1[46].Text));
                                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                    {
                                        columnNameValue.Add(new RecordDataInfo("usedst", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text).ToString()));
                                        columnNameValue.Add(new RecordDataInfo("usettl", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[63].Text).ToString()));
                                    }

                                    string tmpInvTotal = string.Empty;
                                    // AddNewParentRecord returns the new invoice record number,
                                    // which TmpAmt now holds, and outputs the _idref value. Both
                                    // values link the invoice lines and the payment record to this
                                    // invoice.
                                    TmpAmt = AddNewParentRecord(tr, "acpinv", columnNameValue, out tmpInvTotal);
                                    PostYrDta = TmpAmt.ToString();

                                    var columnNameValueParent = new Dictionary<string, string>();
                                    columnNameValueParent.Add("_idref", tmpInvTotal);
                                    columnNameValueParent.Add("recnum", PostYrDta);
                                    // SaveGrid writes every Grid1 line to apivln under the new
                                    // invoice's _idref and recnum.
                                    DBFunctions.SaveGrid(tr, "apivln", Grid1, columnNameValueParent);

                                    // The query selects the apivln rows whose recnum is the new
                                    // invoice number, and Dbs_Upd_Qry sets their taxcde to the
                                    // receipt's tax code.
                                    var tmpSQLAdd = "Select recnum from apivln Where recnum = " + PostYrDta;
                                    Dbs_Upd_Qry(tr, tmpSQLAdd, "taxcde", ReceiptTaxCode.ToString());

                                    if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                                    {
                                        // Vendor activity for the posting year is updated by the
                                        // full receipt total.
                                        BusinessLogic.GL.Upd_Vnd_Act(tr, MBString.Str_Num_Val(Text1[5].Text), tmpInvoiceTotal, Year);
                                    }

                                    // Inventory movement and history use the WJpvnm data from
                                    // Lgr_Mak_Grd. The history entry is tied to the new invoice
                                    // number and the main ledger record.
                                    BusinessLogic.InventoryProcessor.Mov_Inv(tr, false, 26, LgrRec, WJpvnm, Text1[2].Text, Post);
                                    BusinessLogic.InventoryProcessor.Inv_Hst(tr, WJpvnm, TmpAmt, LgrRec, 26, acc[2], acc[3], Post, Year);


                                    // Credit Card Invoice Journal Transaction

                                    DataCodes = "trnnum" + "\t" + Text1[1].Text + "\t";
                                    DataCodes = DataCodes + "trndte" + "\t" + Text1[2].Text + "\t";
                                    DataCodes = DataCodes + "dscrpt" + "\t" + Text1[7].Text + "\t";
                                    DataCodes = DataCodes + "payee1" + "\t" + Text1[3].Text + "\t";

                                    DataCodes += "status" + "\t" + "1" + "\t";
                                    DataCodes += "srcnum" + "\t" + "26" + "\t";

                                    string venName = GetField(tr, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum");
                                    string venAddress1 = MBString.Str_Nxt_Str(1, ref venName, "\t");
                                    string venAddress2 = MBString.Str_Nxt_Str(1, ref venName, "\t");
                                    string venCity = MBString.Str_Nxt_Str(1, ref venName, "\t");
                                    string venState = MBString.Str_Nxt_Str(1, ref venName, "\t");
                                    string venZip = MBString.Str_Nxt_Str(1, ref venName, "\t");

                                    DataCodes = DataCodes + "addrs1" + "\t" + venAddress1 + "\t";
                                    DataCodes = DataCodes + "addrs2" + "\t" + venAddress2 + "\t";
                                    DataCodes = DataCodes + "ctynme" + "\t" + venCity + "\t";
                                    DataCodes = DataCodes + "state_" + "\t" + venState + "\t";
                                    DataCodes = DataCodes + "zipcde" + "\t" + venZip + "\t";
                                    DataCodes = DataCodes + "vndnum" + "\t" + MBString.Str_Num_Val(Text1[5].Text).ToString() + "\t";

                                    DataCodes = DataCodes + "actprd" + "\t" + Post + "\t";
                                    DataCodes = DataCodes + "postyr" + "\t" + Year + "\t";
                                    DataCodes = DataCodes + "entdte" + "\t" + MBDate.CurDte() + "\t";
                                    DataCodes = DataCodes + "ntetxt" + "\t" + Text1[33].Text + "\t";
                                    DataCodes = DataCodes + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
                                    DataCodes = DataCodes + "usrdf1" + "\t" + Text1[17].Text + "\t";
                                    DataCodes = DataCodes + "usrdf2" + "\t" + Text1[18].Text + "\t";

                                    DataCodes = DataCodes + "crdhsh" + "\t" + _AddTranTransactionHash + "\t";

                                    var lclHashTotal1 = string.Empty;
                                    // This writes a second ledger record for the payment side,
                                    // filling PaymentLgrRec by reference and producing its own
                                    // hash total.
                                    PaymentRecord = BusinessLogic.GL.Dbs_Lgr_Rcd(tr, DataCodes, ref PaymentLgrRec, out lclHashTotal1);

                                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                    {
                                        // Canada only: Dbs_Upd_199 receives the payment ledger
                                        // record and the receipt total.
                                        ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_199(tr, PaymentLgrRec, MBString.Str_Num_Val(Text1[25].Text));
                                    }

                                    // Debit Invoice Payable control account for Credit Card
                                    DataCodes = "Invoice Payment" + "\t" + LedgerProps.LgrDed[6] + "\t" + MBString.Str_Num_Val(Text1[5].Text).ToString() + "\t" + MBString.Str_Num_Val(Text1[25].Text).ToString() + "\t" + "\r";
                                    // Lines are separated by \r and fields by \t. The first line
                                    // carries the AP account, the vendor and the total in its
                                    // fourth field; the card line carries issuer, card and the
                                    // total in its fifth field. For example, a total of 250 gives
                                    // "Invoice Payment\t<ap>\t<vendor>\t250\t\r" and "Credit Card
                                    // Charge\t<issuer>\t<card>\t\t250\r".
                                    DataCodes = DataCodes + "Credit Card Charge" + "\t" + Sect1.ToString() + "\t" + Sect0.ToString() + "\t" + "\t" + MBString.Str_Num_Val(Text1[25].Text).ToString() + "\r";
                                    BusinessLogic.GL.Dbs_Lgr_Grd(tr, lclHashTotal1, DataCodes, PaymentRecord, Post, Year, LedgerProps.LgrDed);

                                    var receiptPastTransferRow = new List<RecordDataInfo>();
                                    receiptPastTransferRow.Add(new RecordDataInfo("_idref", tmpInvTotal));
                                    receiptPastTransferRow.Add(new RecordDataInfo("recnum", TmpAmt.ToString()));
                                    receiptPastTransferRow.Add(new RecordDataInfo("dscrpt", "Credit Card"));
                                    receiptPastTransferRow.Add(new RecordDataInfo("chknum", Text1[1].Text));
                                    receiptPastTransferRow.Add(new RecordDataInfo("chkdte", Text1[2].Text));
                                    receiptPastTransferRow.Add(new RecordDataInfo("actper", Post.ToString()));
                                    receiptPastTransferRow.Add(new RecordDataInfo("amount", Text1[25].Text));
                                    receiptPastTransferRow.Add(new RecordDataInfo("lgrrec", PaymentLgrRec.ToString()));
                                    receiptPastTransferRow.Add(new RecordDataInfo("postyr", Year.ToString()));

                                    // The acppmt row links to the invoice through _idref and
                                    // recnum. It stores the receipt number as chknum, the total as
                                    // amount and the payment ledger record as lgrrec.
                                    AddNewChildRecord(tr, "acppmt", receiptPastTransferRow);
                                }

                                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                {
                                    string Msg2 = string.Empty;
                                    decimal lclTaxAmt = this.GetSalesTax();
                                    // United States only: use tax is posted on the net of the
                                    // total less sales tax. For example, 107 with 7 tax posts use
                                    // tax against 100. The distribution field is passed as an
                                    // integer.
                                    decimal lclInvTtl = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[25].Text) - lclTaxAmt;

                                    if (!Ledger.PostedUseTax(tr, NewRecord, LgrRec, lclHashTotal, Post, Year, lclInvTtl, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[63].Text), (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text), out Msg2))
                                    {
                                        // A failure rolls the transaction back explicitly before
                                        // the message and the jump, so none of this receipt's
                                        // writes remain.
                                        tr.Rollback();
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save this receipt. " + Msg2);
                                        goto ErrHnd4_7_3_FrmSav;
                                    }
                                }

                                if (TmpPthDta.Length == 0)
                                {
                                    if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                                    {
                                        // Attachments added while the receipt was unsaved are
                                        // copied into the AP manager with RecordNumber 0 and their
                                        // attach details kept, and the GL list is then cleared. AP
                                        // attachments are tied to the vendor and the invoice
                                        // number. With no vendor, the GL attachments are tied to
                                        // the ledger record instead.
                                        if (_dropManGL.AttachedRecords.Count > 0)
                                        {
                                            foreach (AttachmentFile glAttachment in _dropManGL.AttachedRecords)
                                            {
                                                AttachmentFile apAttachment = new AttachmentFile(glAttachment.Target, glAttachment.Description, glAttachment.IsCopy, glAttachment.IsReadOnly);
                                                apAttachment.RecordNumber = 0;
                                                apAttachment.AttachedBy = glAttachment.AttachedBy;
                                                apAttachment.AttachedDate = glAttachment.AttachedDate;
                                                _dropManAP.AddAttachmentFile(apAttachment, true, glAttachment.IsChild);
                                            }
                                            _dropManGL.ClearAll();
                                        }
                                        _dropManAP.UpdateAttachments(MBString.Str_Num_Val(Text1[5].Text), TmpAmt);
                                        _dropManAP.Save(tr);
                                    }
                                    else
                                    {
                                        _dropManGL.UpdateAttachments(NewRecord, NewRecord);
                                        _dropManGL.Save(tr);
                                    }

                                    // AlertPostDateMismatch compares the period and year with the
                                    // receipt date. Its result is one of the conditions that can
                                    // raise an alert.
                                    var postDateWarning = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(tr, Post, Year, Text1[2].Text);

                                    var invalidCostRecords = new Dictionary<int, string>();
                                    var zeroBudgetCostRecords = new Dictionary<int, string>();

                                    // The job cost budget verification runs only when someone
                                    // subscribes to it. It fills the over-budget and no-budget
                                    // lists.
                                    if (ProgramAlertManager.JobCostVerificationSubscribersExist(tr))
                                    {
                                        CrdCst.JobCostBudgetVerification(tr, LgrRec, ref invalidCostRecords, ref zeroBudgetCostRecords);
                                    }

                                    // An alert is sent if any one condition holds. It drills to
                                    // the invoice when there is a vendor and to the ledger
                                    // transaction otherwise.
                                    if (postDateWarning || invalidCostRecords.Count > 0 || zeroBudgetCostRecords.Count > 0
                                        || noPOSubcontract || amountOverPO1.Length > 0 || invalidRecordsPair.Count > 0)
                                    {
                                        var programAlert = ProgramAlertManager.InitializeAlert();
                                        if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                                        {
                                            programAlert.RecordNumber = TmpAmt;
                                            programAlert.DrillTable = "acpinv";
                                        }
                                        else
                                        {
                                            programAlert.RecordNumber = NewRecord;
                                            programAlert.DrillTable = "lgrtrn";
                                        }

                                        programAlert.TransactionSource = 26;
                                        programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                        programAlert.PostDateMismatch = postDateWarning;
                                        programAlert.JobCostOverBudget = invalidCostRecords.Count > 0;
                                        programAlert.JobCostNoBudget = zeroBudgetCostRecords.Count > 0;
                                        programAlert.JobCostNoBudgetList = zeroBudgetCostRecords;
                                        programAlert.JobCostOverBudgetList = invalidCostRecords;
                                        programAlert.PostingYear = Year;
                                        programAlert.Period = Post;
                                        programAlert.TransactionDate = Text1[2].Text;
                                        // Vendor-specific details, including the subcontract and
                                        // PO findings gathered in notify mode, are added only for
                                        // vendor receipts.
                                        if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                                        {
                                            programAlert.APInvoiceVendor = MBString.Str_Num_Val(Text1[5].Text);
                                            programAlert.APInvoiceOverSubcontractList = invalidRecordsPair;
                                            programAlert.InvoiceNoPOSubcontract = noPOSubcontract;
                                            programAlert.APInvoiceOverPOInfo = amountOverPO1;
                                            programAlert.APInvoiceJob = MBString.Str_Num_Val(Text1[6].Text);
                                        }

                                        ProgramAlertManager.SendProgamAlerts(tr, programAlert);
                                    }
                                }

                                // After the commit, any messages gathered on the transaction are
                                // shown together in one scrollable box.
                                tr.Commit();
                                if (tr.HasMessages())
                                {
                                    using (ZalriRix.Messaging.ScrollableMessage msg = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        msg.Show(tr.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.MsgBoxInformation, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.MsgBoxYesNo, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.MsgBoxDefaultButton1);
                                    }
                                }
                            }

                        }
                        catch (SQLException duse)
                        {
                            // The SQL error is logged and shown. For a bank feed or manual import
                            // receipt, DialogResult is set to No so the caller can tell the save
                            // failed.
                            Log.Exception(duse);
                            MessageStrings.ShowSQLErrorMessage(duse.Message);
                            if (bankFeedsTransaction != null || IsManualImportCreditCardReceipt)
                            {
                                DialogResult = System.Windows.Forms.DialogResult.No;
                            }
                            goto ErrHnd4_7_3_FrmSav;
                        }
                    }

                   // This is reached after a successful commit, or straight from the Changes check
                   // when there was nothing to save.
                   System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    // Print Receipt On Save
                    if (Changes != 0)
                    {
                        // Changes is only still nonzero here after a successful save, because
                        // every failure jumps past this block.
                        Changes = 0;
                        if (chkPrintReceiptOnSave.Checked == true)
                        {
                            // Receipt data for printing is built as tab-terminated fields in a
                            // fixed order: issuer, card, number, date, description, payee, vendor,
                            // PO, subcontract and job. Edition-specific totals follow, then one
                            // \r-terminated entry per grid line.
                            GlobalValues.CCRcptDta = cmbCardIssuer.Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + cmbCreditCard.Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[1].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[2].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[7].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[3].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[5].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[9].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[4].Text + "\t";
                            GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[6].Text + "\t";
                            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                            {
                                GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[25].Text + "\t";
                                // United States layout: the total, then for each line columns 2,
                                // 5, 6 and 7.
                                for (int lclk = 1; lclk <= GridManager.Fnd_Lst(Grid1); lclk++)
                                {
                                    GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Grid1.get_TextMatrix(lclk, 2) + "\t" + Grid1.get_TextMatrix(lclk, 5) + "\t" + Grid1.get_TextMatrix(lclk, 6) + "\t" + Grid1.get_TextMatrix(lclk, 7) + "\r";
                                }
                            }
                            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[40].Text + "\t";
                                GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[41].Text + "\t";
                                GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[42].Text + "\t";
                                GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[43].Text + "\t";
                                GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Text1[44].Text + "\t";
                                // Canada layout: fields 40 to 44, then for each line columns 2, 5,
                                // 6, 7, 11, column 12 or an empty field, and 13. When ritcRate is
                                // nonzero, column 12 is replaced by an empty field, so every line
                                // keeps the same number of fields.
                                for (int lclk = 1; lclk <= GridManager.Fnd_Lst(Grid1); lclk++)
                                {
                                    if (ritcRate != 0)
                                    {
                                        GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Grid1.get_TextMatrix(lclk, 2) + "\t" +
                                            Grid1.get_TextMatrix(lclk, 5) + "\t" + Grid1.get_TextMatrix(lclk, 6) + "\t" + Grid1.get_TextMatrix(lclk, 7) + "\t" + Grid1.get_TextMatrix(lclk, 11) + "\t\t" + Grid1.get_TextMatrix(lclk, 13) + "\r";
                                    }
                                    else
                                    {
                                        GlobalValues.CCRcptDta = GlobalValues.CCRcptDta + Grid1.get_TextMatrix(lclk, 2) + "\t" +
                                            Grid1.get_TextMatrix(lclk, 5) + "\t" + Grid1.get_TextMatrix(lclk, 6) + "\t" + Grid1.get_TextMatrix(lclk, 7) + "\t" + Grid1.get_TextMatrix(lclk, 11) + "\t" + Grid1.get_TextMatrix(lclk, 12) + "\t" + Grid1.get_TextMatrix(lclk, 13) + "\r";
                                    }
                                }
                            }
                            // The report menu values are set just before the report printing form
                            // is shown with the Modal value.
                            GlobalConstants.RptMn1 = 4;
                            GlobalConstants.RptMn2 = 7;
                            GlobalConstants.RptMn3 = 3;
                            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
                        }

                        // Bank Feeds Part
                        if (bankFeedsTransaction != null)
                        {
                            // For a bank feed receipt, a reconciliation entry is added to the
                            // shared local list when one exists. It uses the ledger record number
                            // and the negated feed amount, and DialogResult OK reports success.
                            if (cCReconciliationTransactionsLocal != null)
                            {
                                ccReconciliationTransaction = new CreditCardReconciliationTransaction();
                                ccReconciliationTransaction.RecordNumber = NewRecord;
                                ccReconciliationTransaction.CreditCardAccount = cmbCreditCard.Text;
                                ccReconciliationTransaction.TransactionNumber = Text1[1].Text;
                                ccReconciliationTransaction.TransactionDate = MBDate.Parse(Text1[2].Text);
                                ccReconciliationTransaction.Payee = Text1[3].Text;
                                ccReconciliationTransaction.Amount = (decimal)bankFeedsTransaction.TransactionAmount * -1;

                                // Add to list
                                cCReconciliationTransactionsLocal.Add(ccReconciliationTransaction);
                            }
                            DialogResult = DialogResult.OK;
                        }
                        else if (IsManualImportCreditCardReceipt)
                        {
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else
                        {
                            // Clear Screen and restart 
                            Mnu_New_Click(Mnu_New, new System.EventArgs());
                        }

                        // The issuer and card combos are set back to the accounts just used, so
                        // the next receipt starts with the same cards. Changes is then cleared and
                        // focus moves to the first tab stop.
                        ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, Sect1.ToString());
                        ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard, Sect0.ToString());
                        Changes = 0;
                        FormManager.Frm_Nxt_Tab(this);
                    }
                    // A successful save returns here, so the label below runs only for failures.
                    return;

                // Every failed check jumps here. Leaving the wait cursor block disposes it, the
                // default cursor is set, and Changes keeps its value so the receipt can be
                // corrected and saved again.
                ErrHnd4_7_3_FrmSav:
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }
    }
}
