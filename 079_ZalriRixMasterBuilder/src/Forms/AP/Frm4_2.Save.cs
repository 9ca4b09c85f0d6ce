/*
 * Saves a vendor invoice from the form's text boxes and Grid1, reporting how the attempt ended
 * through a small outcome enum. Save4_2 opens a connection, runs Save4_2Record, and turns its
 * outcome into cursor, form-reset and focus steps. Save4_2Record first refuses to edit an invoice
 * that is being paid or was changed elsewhere. When IsRecordChanged reports edits, it runs a long
 * chain of checks and prompts, any of which can return early. A new or voiding invoice then posts
 * ledger, cost, inventory, vendor, credit, use-tax, attachment, custom-field and alert data in one
 * transaction, while an existing invoice takes a shorter update path on its own connection. Form
 * fields such as Changes, CstMsg, EqpMsg, StsMsg, InvMsg and the remembered "ignored" totals make
 * some prompts appear only once and keep the form marked as changed after a failed write.
 */
using System;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.PO;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Drawings;
using static ZalriRix.StringUtilities.MBString;
using InventoryProcessor = ZalriRix.BusinessLogic.InventoryProcessor;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_2
    {
        #region Private Types

        /// <summary>
        /// Result of Save4_2Record, read by Save4_2. Exit leaves the cursor and form alone.
        /// Cancelled restores the default cursor. CancelledKeepCursor skips that cursor reset.
        /// Saved resets the cursor and clears the form for a new entry.
        /// </summary>
        private enum SaveOutcome4_2
        {
            /// <summary>
            /// Returned when nothing more should be done. Examples are a blocked edit, a failed
            /// posting-date prompt, or a hand-off to the job cost form's own save.
            /// </summary>
            Exit,
            Cancelled,
            /// <summary>
            /// Returned only when the final void re-check fails just before the posting
            /// transaction, so whatever cursor is showing stays as it is.
            /// </summary>
            CancelledKeepCursor,
            /// <summary>
            /// Returned at the end of Save4_2Record, including when IsRecordChanged reported no
            /// edits and nothing was written.
            /// </summary>
            Saved
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point for saving the invoice. invokedFromCostForm is passed through to
        /// Save4_2Record, where it suppresses re-seeding the job cost form and the budget hand-off
        /// back to that form. Any outcome other than Exit or Saved also refreshes the period fields
        /// when TmpPthDta is set.
        /// </summary>
        public void Save4_2(bool invokedFromCostForm)
        {
            GlobalConstants.WndSql = "";
            // Every outcome is handled inside this using block, because UpdatePeriodInfoFields
            // below still needs the open connection. The connection is disposed on every return.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal curRec;
                // curRec holds the record number read from Text1[0] during validation. It stays 0
                // for a new invoice and when no edits were found.
                SaveOutcome4_2 outcome = Save4_2Record(connection, invokedFromCostForm, out curRec);

                if (outcome == SaveOutcome4_2.Exit)
                {
                    // Exit means Save4_2Record has already shown its message or handed control to
                    // another form, so the cursor and field contents are left as they are.
                    return;
                }

                if (outcome == SaveOutcome4_2.Saved)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    // Clears the form for the next entry after a successful save or update.
                    Mnu_New_Click(Mnu_New, new EventArgs());
                    if (curRec == 0)
                    {
                        // Focus goes to the first entry field only when curRec is 0, which means a
                        // new invoice was just created or the form had no edits.
                        FormManager.Frm_Set_Fcs(Text1[1]);
                    }
                    return;
                }

                if (outcome == SaveOutcome4_2.Cancelled)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                // Reached for Cancelled and CancelledKeepCursor. With TmpPthDta set, the cursor is
                // reset even for CancelledKeepCursor, and the period and year boxes are reloaded.
                if (TmpPthDta != "")
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[37], Text1[35]); // year
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs every check and, if all pass, writes the invoice. It returns at the first failure.
        /// Early checks run on every call. The heavy checks run only when IsRecordChanged is
        /// non-zero. After that the code splits into two branches: one for a new or voiding record
        /// (curRec 0 or cblnIsRecVoid) and one for updating an existing record. curRec is set only
        /// inside the changed-record branch.
        /// </summary>
        private SaveOutcome4_2 Save4_2Record(Connection connection, bool invokedFromCostForm, out decimal curRec)
        {
            #region Local Variables

            string strSql = string.Empty;
            int intRet = 0, intModRet = 0, intLstSts = 0;
            decimal curBalTotAmt = 0.00M, curVndBal = 0.00M, curPrmVndSetPay = 0.00M;
            decimal curVndRemBal = 0.00M, curVndSetPay = 0.00M, curVndAvail = 0.00M;
            decimal curLgrRcd = 0.00M;
            string strArcRec = string.Empty;
            string strWrt = string.Empty;
            int intTmpStm = 0, intTmpCde = 0;
            int intSecPay = 0, intVfyOpt = 0, intGrdOpt = 0;
            string strRecNum = String.Empty;
            string strMsg = string.Empty;
            decimal curInvCst = 0.00M, curSclCst = 0.00M, curEqpCnt = 0.00M;
            decimal curJobCnt = 0.00M, curNtPchTax = 0.00M;
            decimal[] cuCst = new decimal[10];
            string strAct = string.Empty;
            string strTtlSrc = string.Empty;
            string strosSql = string.Empty;
            string strPth = string.Empty;
            decimal curDef = 0;
            decimal curBlnChk = 0;
            decimal curLgrChk = 0;
            int intStkItm = 0, intSerInv = 0;
            decimal remainingInvoiceBalance = 0;
            int sales_tax_row = 0;
            int remainingInvoiceWarningOption = 0, useTaxWarningOption = 0;
            string jobInfo = string.Empty;
            int intLstLin = 0;
            decimal subconVendor = 0, subconJob = 0, subconPhase = 0;
            string strCtcNum = string.Empty, strSubcon = string.Empty;
            decimal curDedTotal = 0;
            decimal curInvTotal = 0;
            decimal curInvNum = 0;
            string strOrdNum = string.Empty, strOrd = string.Empty, strDocNum = string.Empty, strPOSubcon = string.Empty;
            int intDocSrc = 0;
            int intFilePurgeFlag = 0;
            bool blnNoUpdate = false;
            string strTtlSrc3 = string.Empty;
            string strSecPay = string.Empty;
            string vendMsg = string.Empty;
            bool blnMsgPO = false;
            int intVrd = 0;
            // True when a previously posted invoice is loaded for voiding. It is computed once
            // here, so replacing _payableInvoiceToVoid later in the method does not change it.
            bool cblnIsRecVoid = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0;

            #endregion

            curRec = 0;

            // A value above zero means an existing invoice is being edited, so its stored state is
            // checked before anything else.
            decimal curInvRec = Str_Num_Val(Text1[0].Text);
            if (curInvRec > 0)
            {
                // GetField returns the requested columns joined by tabs. Str_Nxt_Stx removes the
                // first field (status) from record, leaving the paid total to be read next.
                string record = MiddleMan.GetField(connection, "acpinv", "status,ttlpad", curInvRec.ToString(), "recnum"), status = Str_Nxt_Stx(ref record, "\t");
                decimal paid = Str_Num_Val(Str_Nxt_Stx(ref record, "\t"));
                // A reservation on this acpinv record number blocks the edit while the invoice is
                // in a payment run.
                if (NorveTor.Database.ReservationHost<string>.ReservationExists(DatabaseConnection.singleton.Database, curInvRec.ToString(), "acpinv.recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to edit invoice. This invoice is in the process of being paid. Try again later.", 64, "");
                    return SaveOutcome4_2.Exit;
                }
                else if ((Int32)Str_Num_Val(status) > 3 && (Int32)Str_Num_Val(status) != existingRecordStatus || paid != existingRecordTotalPaid)
                {
                    // Reached when the stored status is above 3 and differs from the status
                    // captured when the record was shown, or when the stored paid total differs.
                    // With &&, the paid-total test applies at any status. Example: a paid total of
                    // 100.00 at display time and 150.00 now blocks the save even while the status
                    // is still 2.
                    MBMessageBox.mbMsgBox("Unable to edit invoice. The status or paid amount of this invoice has changed since you displayed the record. You need to reload the record, then make your changes.", 64, "");
                    return SaveOutcome4_2.Exit;
                }
            }

            // Voiding requires the original to be voidable. intVrd is filled here and used later
            // by VoidedOriginalRecord. The same check runs again right before the posting
            // transaction.
            if (cblnIsRecVoid && !IsVoidableRecord(connection, ref intVrd))
            {
                return SaveOutcome4_2.Exit;
            }

            // intTmpStm becomes the period (written as actprd) and intTmpCde the posting year
            // (written as postyr). The checks below treat period 0 as the prior year.
            mbToolBar1.GetPeriodAndYearFromButton(out intTmpStm, out intTmpCde);

            #region Check Posting Date

            string strTrd = Text1[0].Text;

            // The posting-date prompt appears at most once per form session for a new record,
            // because the flag is set before the prompt and is not cleared anywhere in this
            // method.
            if (strTrd.Length == 0 && modblnPostingDateWarningDisplayed == false)
            {
                modblnPostingDateWarningDisplayed = true;

                System.Windows.Forms.Control postingDateControl = Text1[2];
                // Pst_Msg may move focus through postingDateControl. A result of -1 stops the save
                // without any further message.
                if (MessageStrings.Pst_Msg(intTmpStm, intTmpCde, ref postingDateControl) == -1)
                {
                    return SaveOutcome4_2.Exit;
                }
            }

            #endregion

            #region Allow Freight Variance Option

            if (Mnu_AllowFreightVar.Checked == false)
            {
                // Freight (Text1[26]) and variance (Text1[24]) count only when the box has the
                // normal window background and a non-zero value. A box with another background
                // colour is ignored even if it holds an amount.
                if ((Text1[26].BackColor.Equals(System.Drawing.SystemColors.Window) && Str_Num_Val(Text1[26].Text) != 0) ||
                    (Text1[24].BackColor.Equals(System.Drawing.SystemColors.Window) && Str_Num_Val(Text1[24].Text) != 0))
                {
                    MBMessageBox.mbMsgBox("Unable to save. The entry of Freight and Variance has been disallowed. A company administrator needs to select 'Allow Freight Variance' on the Options menu.");
                    return SaveOutcome4_2.Exit;
                }
            }

            #endregion

            #region Check for Posting to Prior Year

            // Unlike the option check above, this test ignores the background colour. Any non-zero
            // freight or variance blocks posting to period 0.
            if (intTmpStm == 0 && (Str_Num_Val(Text1[26].Text) != 0 || Str_Num_Val(Text1[24].Text) != 0))
            {
                MBMessageBox.mbMsgBox("Unable to save. Freight and Variance cannot be posted to prior year!");
                return SaveOutcome4_2.Exit;
            }

            #endregion

            // Header values for the job cost, equipment cost and inventory history calls. Only
            // slots 2, 3 and 7 are filled in this method.
            String[] strHea = new String[19];

            decimal curTrd = Str_Num_Val(Text1[5].Text); //Vendor #

            // Only a new record with a PO number looks up the purchase order. The PO number is
            // padded to 20 characters to match the stored ordnum key. When its docsrc is 4, the
            // docnum is carried as strPOSubcon into the cost form's Tag.
            if (Text1[3].Text != "" && Text1[0].Text == "")
            {
                strOrdNum = Str_Pad_Wrd(Text1[3].Text, 20, false);
                strOrd = MiddleMan.GetField(connection, "pchord", "docsrc,docnum", strOrdNum, "ordnum");
                intDocSrc = (Int32)Str_Num_Val(Str_Nxt_Str(1, ref strOrd, "\t"));
                strDocNum = Str_Nxt_Str(1, ref strOrd, "\t");
                if (intDocSrc == 4)
                {
                    strPOSubcon = strDocNum;
                }
            }
            else
            {
                strPOSubcon = "";
            }

            #region Verify Job and Vendor Info

            // The cost and equipment forms receive their context before validation, so they are
            // ready if a later prompt opens them. PayCst.Tag fields are tab-separated in the
            // order: description, job, phase, vendor code default, vendor type default, PO
            // subcontract.
            PayCst._parentHasPOSubcontract = Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0;

            PayCst.Tag = Text1[7].Text + "\t" + Text1[6].Text + "\t" + Text1[8].Text + "\t" +
                         VndCdeDft + "\t" + VndTypDft + "\t" + strPOSubcon;
            // PO defaults are seeded only for a new or voiding record that is not an auto-costing
            // PO and when this save did not come from the cost form itself. This avoids
            // overwriting distributions the user has already entered there.
            if (!isAutoCostingPO && (Text1[0].Text.Length == 0 || cblnIsRecVoid) && !invokedFromCostForm)
            {
                if ((Text1[3].Text.Length > 0))
                {
                    PayCst.PODefaultGridString = GetPODefaultGridString(connection);
                }
                PayCst.SubcontractNumber = Text1[4].Text;
                PayCst.PurchaseOrderNumber = Text1[3].Text;
            }
            PayEqp.Tag = Text1[7].Text + "\t" + VndCdeDft + "\t" + VndTypDft;
            // Without edits, none of the validation or writing below runs and the method falls
            // straight through to Saved.
            if (IsRecordChanged() != 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                int intLstRow;
                Dictionary<int, string> invoiceLinesOverSubcontract;
                decimal invoiceTotalLinesOverSubcontract;
                decimal UserInvoiceJob = Str_Num_Val(Text1[6].Text);

                // The job number is stored as text. The job-security check below compares it with
                // "0", which is the value when no job is entered.
                GlobalConstants.JobAct = UserInvoiceJob.ToString();
                curInvNum = Str_Num_Val(Text1[0].Text);
                if (cblnIsRecVoid)
                {
                    #region Void invoice checks

                    // For a void, verification uses the original record number, so field checks
                    // are made against the invoice being replaced rather than a new one.
                    if (FormManager.Frm_Vfy_Txt(this, curInvNum, curTrd, false, _payableInvoiceToVoid.RecordNumber) == 0)
                    {
                        return SaveOutcome4_2.Cancelled;
                    }

                    string udfRequiredField = string.Empty;
                    // Custom-field data is loaded only when it is empty. For a void it is loaded
                    // from the original record, so its values carry into the voiding copy.
                    if (_udfMan.UDFData.Count == 0)
                    {
                        _udfMan.Populate(ThsFle, _payableInvoiceToVoid.RecordNumber);
                    }

                    if (_udfMan.UDFData.Count > 0)
                    {
                        // When the custom-field panel is open, its own fields are verified and
                        // focus then returns to this form. When it is closed, entries are
                        // validated in memory and the custom-field screen is opened on failure.
                        if (customFields != null && customFields.Visible)
                        {
                            customFields.Focus();
                            if (FormManager.Frm_Vfy_Txt(customFields, curInvNum, curTrd, false, _payableInvoiceToVoid.RecordNumber) == 0)
                            {
                                return SaveOutcome4_2.Cancelled;
                            }
                            this.Focus();
                        }
                        else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            ShowCustomFieldsScreen(false, true);
                            return SaveOutcome4_2.Cancelled;
                        }
                    }

                    // A required custom field left empty cancels the save. Focus goes to the
                    // missing field, either inside the attached panel or on the separate
                    // UserDefinedFields screen.
                    if (!FormManager.HasUDFRequiredFields(_udfMan, _payableInvoiceToVoid.RecordNumber, out udfRequiredField))
                    {
                        if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                        {
                            customFields.MissingTableDotField = udfRequiredField;
                            customFields.Focus();
                            customFields.SetFocusToMissingRequiredField();
                            return SaveOutcome4_2.Cancelled;
                        }
                        else
                        {
                            UserDefinedFields.DefInstance.MissingTableDotField = udfRequiredField;
                            ShowCustomFieldsScreen(false, true);
                            return SaveOutcome4_2.Cancelled;
                        }
                    }

                    #endregion
                }
                else
                {
                    // Same verification chain as the void branch above, but keyed on the number in
                    // Text1[0], which is 0 for a new invoice.
                    if (FormManager.Frm_Vfy_Txt(this, curInvNum, curTrd) == 0)
                    {
                        return SaveOutcome4_2.Cancelled;
                    }

                    string udfRequiredField = string.Empty;
                    if (_udfMan.UDFData.Count == 0)
                    {
                        _udfMan.Populate(ThsFle, curInvNum);
                    }

                    if (_udfMan.UDFData.Count > 0)
                    {
                        if (customFields != null && customFields.Visible)
                        {
                            customFields.Focus();
                            if (FormManager.Frm_Vfy_Txt(customFields, curInvNum, curTrd) == 0)
                            {
                                return SaveOutcome4_2.Cancelled;
                            }
                            this.Focus();
                        }
                        else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            ShowCustomFieldsScreen(false, true);
                            return SaveOutcome4_2.Cancelled;
                        }
                    }

                    if (!FormManager.HasUDFRequiredFields(_udfMan, curInvNum, out udfRequiredField))
                    {
                        if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                        {
                            customFields.MissingTableDotField = udfRequiredField;
                            customFields.Focus();
                            customFields.SetFocusToMissingRequiredField();
                            return SaveOutcome4_2.Cancelled;
                        }
                        else
                        {
                            UserDefinedFields.DefInstance.MissingTableDotField = udfRequiredField;
                            ShowCustomFieldsScreen(false, true);
                            return SaveOutcome4_2.Cancelled;
                        }
                    }
                }

                // These checks are exclusive, and the first one to fail cancels the save.
                // Dbs_Grd_Vld shows its own message for a grid problem. The A/P ledger account is
                // LedgerProps.LgrDed[6].
                if (GlobalConstants.UserSubjectToJobLevelSecurity && GlobalConstants.JobAct == "0")
                {
                    MBMessageBox.mbMsgBox("Unable to save invoice. Missing job entry which is required for users subject to job security.");
                    FormManager.Frm_Set_Fcs(Text1[6]);
                    return SaveOutcome4_2.Cancelled;
                }
                else if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
                {
                    return SaveOutcome4_2.Cancelled;
                }
                else if (!MiddleMan.RecordExists(connection, "lgract", LedgerProps.LgrDed[6].ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to save invoice. No ledger account found for A/P!");
                    return SaveOutcome4_2.Cancelled;
                }
                else if ((Str_Num_Val(Text1[0].Text) == 0 || cblnIsRecVoid) && Str_Num_Val(Text1[15].Text) == 0 && Str_Num_Val(Text1[63].Text) != 0)
                {
                    string useTaxDistrict = MiddleMan.GetFieldDescription("acpinv.usedst", GateKeeper.GetProductEdition() == ProductEdition.Accountant);
                    MBMessageBox.mbMsgBox("Unable to save invoice. A " + useTaxDistrict + " needs to be entered.");
                    FormManager.Frm_Set_Fcs(Text1[15]);
                    return SaveOutcome4_2.Cancelled;
                }

                #region Check Secondary Payee Warning

                // Dsp_Ttl recalculates the displayed totals, so the invoice total read from
                // Text1[25] reflects the current grid.
                Dsp_Ttl(connection);
                curInvTotal = Str_Num_Val(Text1[25].Text);

                // Fills the totals owed to secondary payees: overall amount, balance, and the
                // primary vendor's set-to-pay share.
                Secondary_Payees_Totals(ref curBalTotAmt, ref curVndBal, ref curPrmVndSetPay);

                // Example: balance 1000 (Text1[27]) and payee balance 300 give curVndRemBal 700.
                // Discount 20 and retain 50 leave curVndAvail 630. Set to pay 800 minus a payee
                // share of 100 gives curVndSetPay 700, which is more than 630, so the save is
                // refused.
                if (curBalTotAmt > 0)
                {
                    curVndRemBal = Str_Num_Val(Text1[27].Text) - curVndBal;
                    curVndSetPay = Str_Num_Val(Text1[21].Text) - curPrmVndSetPay;
                    curVndAvail = curVndRemBal - Str_Num_Val(Text1[19].Text) - Str_Num_Val(Text1[20].Text);

                    if (curBalTotAmt > curInvTotal)
                    {
                        MBMessageBox.mbMsgBox("Unable to save invoice. The total Amount to Secondary Payees cannot exceed the Invoice Total.");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (curVndBal > Str_Num_Val(Text1[27].Text))
                    {
                        MBMessageBox.mbMsgBox("Unable to save invoice. The total Balance to Secondary Payees cannot exceed the invoice Balance.");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (curVndSetPay > curVndAvail)
                    {
                        // The message names Retain only for the Contractor edition. strMsg keeps
                        // its earlier value if the edition is neither of the two checked.
                        if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                        {
                            strMsg = "Unable to save invoice. The vendor's To Pay amount cannot exceed the vendor's Balance minus the Discount and Retain amounts.\r\n\r\n" +
                                     "It might be helpful to review the Secondary Payee information.";
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                        {
                            strMsg = "Unable to save invoice. The vendor's To Pay amount cannot exceed the vendor's Balance minus the Discount amount.\r\n\r\n" +
                                    "It might be helpful to review the Secondary Payee information.";
                        }
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                }

                #endregion

                #region Check Values when NEW record and Status is NEW || Check Values when possible CR

                // A new record whose status is below 4 (open, partially paid or on hold) must have
                // zero credit (Text1[23]) and paid (Text1[22]) amounts. A new record saved as paid
                // in full is handled separately further down.
                if (Str_Num_Val(Text1[0].Text) == 0 && Str_Num_Val(PayInvCmb[1].Text) < 4)
                {
                    if (Math.Abs(Str_Num_Val(Text1[23].Text)) > 0 || Math.Abs(Str_Num_Val(Text1[22].Text)) > 0)
                    {
                        strMsg = "Unable to save. Credit and Paid amounts need to be 0.00 for new records.";
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                }

                #endregion

                #region Check P +

                // With a positive balance, discount, retain, set to pay and use tax must not be
                // negative. The next block applies the mirror rule to a negative balance (a
                // credit). A zero balance skips both checks.
                if (Str_Num_Val(Text1[27].Text) > 0)
                {
                    if (Str_Num_Val(Text1[19].Text) < 0 ||
                       Str_Num_Val(Text1[20].Text) < 0 ||
                       Str_Num_Val(Text1[21].Text) < 0 ||
                       Str_Num_Val(Text1[63].Text) < 0)
                    {
                        if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                        {
                            strMsg = "Unable to save. Discount, Retain, Use Tax and Set to Pay need to be positive amounts.";
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                        {
                            strMsg = "Unable to save. Discount and Set to Pay need to be positive amounts.";
                        }
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                }

                #endregion

                #region Check P -

                if (Str_Num_Val(Text1[27].Text) < 0)
                {
                    if (Str_Num_Val(Text1[19].Text) > 0 ||
                       Str_Num_Val(Text1[20].Text) > 0 ||
                       Str_Num_Val(Text1[21].Text) > 0 ||
                       Str_Num_Val(Text1[63].Text) > 0)
                    {
                        if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                        {
                            strMsg = "Unable to save. Discount, Retain, Use Tax and Set to Pay need to be negative amounts.";
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                        {
                            strMsg = "Unable to save. Discount and Set to Pay need to be negative amounts.";
                        }
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                }

                #endregion

                #region Compare Balance amounts to D + R + P

                // Uses absolute values so credits are compared the same way. Example: discount 10
                // + retain 40 + set to pay 960 = 1010, which is more than a balance of 1000, so
                // the save is refused.
                curDedTotal = Math.Abs(Str_Num_Val(Text1[19].Text) + Str_Num_Val(Text1[20].Text) + Str_Num_Val(Text1[21].Text));
                if (curDedTotal > Math.Abs(Str_Num_Val(Text1[27].Text)))
                {
                    if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                    {
                        strMsg = "Unable to save. Discount + Retain + Set to Pay is more than the invoice Balance.";
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                    {
                        strMsg = "Unable to save. Discount + Set to Pay is more than the invoice Balance.";
                    }
                    MBMessageBox.mbMsgBox(strMsg, 64, "");
                    return SaveOutcome4_2.Cancelled;
                }

                #endregion

                #region Verify Freight/Variance Accounts

                // Freight needs all three posting accounts (WipAct, DirAct, OvrAct). Variance
                // below needs only OvrAct. On failure the amount is cleared and focus goes to the
                // edition's freight or variance box.
                if (Text1[26].BackColor.Equals(System.Drawing.SystemColors.Window) && Str_Num_Val(Text1[26].Text) != 0) //if vbWindowBackground
                {
                    if (WipAct == 0 || DirAct == 0 || OvrAct == 0)
                    {
                        MBMessageBox.mbMsgBox("The Freight/Variance posting accounts have not been declared.\n\n" +
                                              "A company administrator needs to declare these accounts in General Ledger Setup (option 1-8).");
                        if (Text1[26].BackColor.Equals(System.Drawing.SystemColors.Window)) // if vbWindowBackground
                        {
                            Text1[26].Text = "";
                            if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                            {
                                FormManager.Frm_Set_Fcs(Text1[26]);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                            {
                                FormManager.Frm_Set_Fcs(Text1[50]);
                            }
                        }
                        return SaveOutcome4_2.Cancelled;
                    }
                }

                if (Text1[24].BackColor.Equals(System.Drawing.SystemColors.Window) && Str_Num_Val(Text1[24].Text) != 0 && OvrAct == 0) //if vbWindowBackground
                {
                    MBMessageBox.mbMsgBox("The Freight/Variance posting accounts have not been declared.\n\n" +
                                          "A company administrator needs to declare these accounts in General Ledger Setup (option 1-8).");
                    if (Text1[24].BackColor.Equals(System.Drawing.SystemColors.Window)) // if vbWindowBackground
                    {
                        Text1[24].Text = "";
                        if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                        {
                            FormManager.Frm_Set_Fcs(Text1[24]);
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                        {
                            FormManager.Frm_Set_Fcs(Text1[49]);
                        }
                    }
                    return SaveOutcome4_2.Cancelled;
                }

                #endregion

                // Index of the last used row in Grid1. Both subcontract loops below use it as
                // their upper bound.
                intLstRow = UIManagement.GridManager.Fnd_Lst(Grid1);

                #region Validate Contract Number information

                // CompareTo("") > 0 holds for any non-empty contract number. The number is padded
                // to 20 characters and upper-cased to match the stored ctcnum key.
                if (Text1[4].Text.CompareTo("") > 0)
                {
                    strCtcNum = Str_Pad_Wrd(Text1[4].Text, 20, false).ToUpper();
                    // The four tab-separated fields are removed in order: vendor, job, phase,
                    // record number. Vendor, job and phase must each equal the values on the form.
                    strSubcon = MiddleMan.GetField(connection, "subcon", "vndnum,jobnum,phsnum,recnum", strCtcNum, "ctcnum");

                    subconVendor = Str_Num_Val(Str_Nxt_Str(1, ref strSubcon, "\t"));
                    subconJob = Str_Num_Val(Str_Nxt_Str(1, ref strSubcon, "\t"));
                    subconPhase = Str_Num_Val(Str_Nxt_Str(1, ref strSubcon, "\t"));
                    decimal subconRecNum = Str_Num_Val(Str_Nxt_Str(1, ref strSubcon, "\t"));

                    if (subconVendor != Str_Num_Val(Text1[5].Text))
                    {
                        MBMessageBox.mbMsgBox("Unable to save. The Vendor is not valid for this contract#.", 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (subconJob != Str_Num_Val(Text1[6].Text))
                    {
                        MBMessageBox.mbMsgBox("Unable to save. The Job is not valid for this contract#.", 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (subconPhase != Str_Num_Val(Text1[8].Text))
                    {
                        MBMessageBox.mbMsgBox("Unable to save. The Phase is not valid for this contract#.", 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }

                    // Line-level subcontract rules apply only to subcontracts whose record number
                    // is above the dbprps ctcrec value. Older subcontracts skip the loop.
                    decimal subconRecLimit = Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "ctcrec", "", ""));
                    if (subconRecNum > subconRecLimit)
                    {
                        for (int intCntSubChg = 1; intCntSubChg <= intLstRow; intCntSubChg++)
                        {
                            // A row with column 2 filled must also carry a subcontract line
                            // reference in column 26. Quantities in column 5 must stay within
                            // -1..1. An out-of-range quantity resets the quantities from the
                            // subcontract before cancelling.
                            if (Grid1.get_TextMatrix(intCntSubChg, 2).Length > 0 && Grid1.get_TextMatrix(intCntSubChg, 26).Length == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Line# " + intCntSubChg.ToString() + " is not valid because it does not exist on the Subcontract.", 64, "");
                                return SaveOutcome4_2.Cancelled;
                            }
                            decimal gridRowAcplna = Str_Num_Val(Grid1.get_TextMatrix(intCntSubChg, 5));
                            if (gridRowAcplna > 1 || gridRowAcplna < -1)
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Quantity values need to be between -1.00 and 1.00 when an invoice is referenced to a subcontract record.\n\nInvalid Quantities will be reset to their original amounts and the invoice recalculated.");
                                ResetInvalidSubcontractQuantities(connection);
                                return SaveOutcome4_2.Cancelled;
                            }
                        }
                    }
                }
                else
                {
                    // Without a contract number, any leftover subcontract line links in column 26
                    // are cleared, so the saved lines carry none.
                    for (int intRow = 1; intRow <= intLstRow; intRow++)
                    {
                        Grid1.set_TextMatrix(intRow, 26, string.Empty);
                    }
                }

                #endregion

                invoiceLinesOverSubcontract = new Dictionary<int, string>();
                invoiceTotalLinesOverSubcontract = Str_Num_Val(Text1[25].Text);
                // The over-subcontract check runs only for a new or voiding record with a contract
                // number. It is skipped when the total equals the one the user last chose to
                // ignore, so each total triggers the prompt once. A true result from
                // InvoiceOverSubcontract cancels the save.
                if (Text1[4].Text.Length > 0 && (Text1[0].Text.Length == 0 || cblnIsRecVoid))
                {
                    if (invoiceTotalAtLastSubcontractWarningMessageIgrnored != invoiceTotalLinesOverSubcontract)
                    {
                        if (InvoiceOverSubcontract(connection, false, ref invoiceLinesOverSubcontract, cblnIsRecVoid))
                        {
                            return SaveOutcome4_2.Cancelled;
                        }
                        if (invoiceLinesOverSubcontract.Count > 0)
                        {
                            invoiceTotalAtLastSubcontractWarningMessageIgrnored = invoiceTotalLinesOverSubcontract;
                        }
                    }
                }

                #region Job Warnings

                string noPOSubcontractMessage = string.Empty;
                // Vendor-driven warnings apply only to a new or voiding invoice. intLstLin is also
                // set only here, so for an existing record the inventory loop below runs zero
                // times.
                if (Text1[0].Text == "" || cblnIsRecVoid)
                {
                    intLstLin = UIManagement.GridManager.Fnd_Lst(Grid1);

                    #region Required Information

                    // Reads the vendor's wrndft and utwarn options from actpay, in that order.
                    jobInfo = MiddleMan.GetField(connection, "actpay", "wrndft,utwarn", Str_Num_Val(Text1[5].Text).ToString(), "recnum");
                    remainingInvoiceWarningOption = (Int32)Str_Num_Val(Str_Nxt_Str(1, ref jobInfo, "\t"));
                    useTaxWarningOption = (Int32)Str_Num_Val(Str_Nxt_Str(1, ref jobInfo, "\t"));

                    if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                    {
                        #region Use Tax

                        // For the Contractor edition, remainingInvoiceBalance excludes the amount
                        // in column 7 of the sales-tax row. Example: total 1080 with a sales-tax
                        // row of 80 gives 1000. With no such row it is the full total.
                        sales_tax_row = Sales_Tax_Row();
                        if (sales_tax_row > 0)
                        {
                            remainingInvoiceBalance = curInvTotal - Str_Num_Val(Grid1.get_TextMatrix(sales_tax_row, 7));
                        }
                        else
                        {
                            remainingInvoiceBalance = curInvTotal;
                        }

                        // Option 1 asks once per remaining balance whether to save without use
                        // tax. Option 2 refuses outright when the use tax box is empty. Any other
                        // value has no effect.
                        if (useTaxWarningOption == 1)
                        {
                            if (Text1[63].Text == "" && invoiceTotalAtLastUseTaxWarningMessageIgrnored != remainingInvoiceBalance)
                            {
                                if (MBMessageBox.mbMsgBox("Warning: This Vendor requires a warning when an invoice does not include use tax.\n\nDo you want to save anyway?", 36) == MBMessageBox.mbNo)
                                {
                                    return SaveOutcome4_2.Cancelled;
                                }
                                else
                                {
                                    invoiceTotalAtLastUseTaxWarningMessageIgrnored = remainingInvoiceBalance;
                                }
                            }
                        }
                        else if (useTaxWarningOption == 2)
                        {
                            if (Text1[63].Text == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to save. This Vendor requires a Use Tax amount.");
                                return SaveOutcome4_2.Cancelled;
                            }
                        }

                        #endregion
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                    {
                        // For the Accountant edition, the amounts in Text1[45] and Text1[57] are
                        // subtracted from the total instead.
                        remainingInvoiceBalance = curInvTotal - Str_Num_Val(Text1[45].Text) - Str_Num_Val(Text1[57].Text);
                    }

                    #endregion

                    #region PO/SO

                    // Options 1/4 need a PO number, 2/5 a subcontract number, and 3/6 either one.
                    // Options 4-6 block the save, while 1-3 only warn. Any other option leaves the
                    // message empty, so there is no check.
                    switch (remainingInvoiceWarningOption)
                    {
                        case 1:
                        case 4:
                            if (Text1[3].Text == string.Empty)
                            {
                                noPOSubcontractMessage = "Purchase Order number";
                            }
                            break;

                        case 2:
                        case 5:
                            if (Text1[4].Text == string.Empty)
                            {
                                noPOSubcontractMessage = "Subcontract number";
                            }
                            break;

                        case 3:
                        case 6:
                            if (Text1[3].Text == string.Empty && Text1[4].Text == string.Empty)
                            {
                                noPOSubcontractMessage = "Purchase Order or Subcontract number";
                            }
                            break;
                    }

                    if (noPOSubcontractMessage != string.Empty)
                    {
                        // When the user continues past the warning, or already ignored it at this
                        // balance, blnMsgPO is set. The invoice then raises a "no PO/subcontract"
                        // program alert after it is saved.
                        if (remainingInvoiceWarningOption >= 4 && remainingInvoiceWarningOption <= 6)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. This Vendor requires a " + noPOSubcontractMessage + ".");
                            return SaveOutcome4_2.Cancelled;
                        }
                        else if (invoiceTotalAtLastPOWarningMessageIgrnored != remainingInvoiceBalance)
                        {
                            if (MBMessageBox.mbMsgBox("Warning: This record has no " + noPOSubcontractMessage + ".\n\nDo you want to continue?", 36) == MBMessageBox.mbNo)
                            {
                                return SaveOutcome4_2.Cancelled;
                            }
                            else
                            {
                                blnMsgPO = true;
                                invoiceTotalAtLastPOWarningMessageIgrnored = remainingInvoiceBalance;
                            }
                        }
                        else
                        {
                            blnMsgPO = true;
                        }
                    }

                    // The PO overrun check runs only when the remaining balance is more than POBal
                    // and that balance was not already ignored. A true return cancels. Any lines
                    // reported over the PO record the balance as ignored.
                    if (Text1[3].Text != "" && remainingInvoiceBalance > POBal && invoiceTotalAtLastPOWarningMessageIgrnored != remainingInvoiceBalance)
                    {
                        string invoiceLinesOverPO = string.Empty;
                        if (DBFunctions.InvoiceAmountOverPO(connection, Str_Num_Val(Text1[5].Text), false, remainingInvoiceBalance,
                                            PORec, POBal, out invoiceLinesOverPO, Text1[6].Text, Text1[8].Text, adjustedPORemaining,
                                            cblnIsRecVoid))
                        {
                            return SaveOutcome4_2.Cancelled;
                        }

                        if (invoiceLinesOverPO.Length > 0)
                        {
                            invoiceTotalAtLastPOWarningMessageIgrnored = remainingInvoiceBalance;
                        }
                    }

                    #endregion
                }

                #endregion

                #region Inventory Tracking

                for (int intLin = 1; intLin <= intLstLin; intLin++)
                {
                    // Column meanings follow the messages: 1 part, 5 quantity, 6 price, 14
                    // account, 16 location, 17 serial number. LedgerProps.LgrDed[3] is the account
                    // these messages tie to inventory posting.
                    decimal gridAcct = Str_Num_Val(Grid1.get_TextMatrix(intLin, 14));
                    if (Grid1.get_TextMatrix(intLin, 1) == "")
                    {
                        // A line without a part may not post to the inventory account, nor carry a
                        // location or serial number.
                        if (gridAcct > 0 && gridAcct == LedgerProps.LgrDed[3])
                        {
                            strMsg = "Unable to save. The Account on line# " + intLin.ToString() + " is not valid. Parts are required for inventory posting.";

                            MBMessageBox.mbMsgBox(strMsg);
                            return SaveOutcome4_2.Cancelled;
                        }
                        else if (Grid1.get_TextMatrix(intLin, 16) != "")
                        {
                            strMsg = "Unable to save. A Location is not allowed on line# " + intLin.ToString() + ". Parts are required for inventory tracking.";
                            MBMessageBox.mbMsgBox(strMsg);
                            return SaveOutcome4_2.Cancelled;
                        }
                        else if (Grid1.get_TextMatrix(intLin, 17) != "")
                        {
                            strMsg = "Unable to save. A serial number is not allowed on line# " + intLin.ToString() + ". Parts are required for inventory tracking.";
                            MBMessageBox.mbMsgBox(strMsg);
                            return SaveOutcome4_2.Cancelled;
                        }
                    }
                    else
                    {
                        if (gridAcct > 0 && gridAcct == LedgerProps.LgrDed[3])
                        {
                            // Reads the part's stkitm and serinv flags. A location is required,
                            // the part must be a stock item, and a serialized part needs quantity
                            // of exactly ±1, a serial number, and a price whenever there is a
                            // quantity.
                            strWrt = MiddleMan.GetField(connection, "tkfprt", "stkitm,serinv", Grid1.get_TextMatrix(intLin, 1).Trim(), "recnum");
                            intStkItm = (Int32)Str_Num_Val(Str_Nxt_Str(1, ref strWrt, "\t"));
                            intSerInv = (Int32)Str_Num_Val(Str_Nxt_Str(1, ref strWrt, "\t"));

                            if (Grid1.get_TextMatrix(intLin, 16) == "")
                            {
                                strMsg = "Unable to save. A Location is required on line# " + intLin.ToString() + " for inventory tracking.";
                                MBMessageBox.mbMsgBox(strMsg);
                                return SaveOutcome4_2.Cancelled;
                            }
                            else if (intStkItm == 0)
                            {
                                strMsg = "Unable to save. The information on line# " + intLin.ToString() + " is not valid. Posting to inventory requires parts that are marked as 'Stock Items'.";
                                MBMessageBox.mbMsgBox(strMsg);
                                return SaveOutcome4_2.Cancelled;
                            }
                            else if (intSerInv != 0 && Math.Abs(Str_Num_Val(Grid1.get_TextMatrix(intLin, 5))) != 1)
                            {
                                strMsg = "Unable to save. The Quantity on line# " + intLin.ToString() + " is not valid. Serialized parts require quantity of 1.0000 for inventory posting.";
                                MBMessageBox.mbMsgBox(strMsg);
                                return SaveOutcome4_2.Cancelled;
                            }
                            else if (intSerInv != 0 && Grid1.get_TextMatrix(intLin, 17) == "")
                            {
                                strMsg = "Unable to save. Missing Part Serial# on line# " + intLin.ToString() + ". Serialized parts require serial number entry for inventory posting.";
                                MBMessageBox.mbMsgBox(strMsg);
                                return SaveOutcome4_2.Cancelled;
                            }
                            else if (Str_Num_Val(Grid1.get_TextMatrix(intLin, 5)) != 0 && Str_Num_Val(Grid1.get_TextMatrix(intLin, 6)) == 0)
                            {
                                strMsg = "Unable to save. The information on line# " + intLin.ToString() + " is not valid. Inventory posting requires price when there is a quantity.";
                                MBMessageBox.mbMsgBox(strMsg);
                                return SaveOutcome4_2.Cancelled;
                            }
                        }
                    }
                }

                #endregion

                // Accountant edition only. Each line's holdback amount must validate. Unless the
                // record is itself a holdback bill, its tax code must also be allowed for holdback
                // with the vendor id from Text1[60]. The tax codes are then checked as a whole.
                if (GateKeeper.GetProductEdition() == ProductEdition.Accountant)
                {
                    int intVndId = (Int32)Str_Num_Val(Text1[60].Text);
                    for (int intLin = 1; intLin <= intLstLin; intLin++)
                    {
                        if (ValidateHoldbackAmount(intLin))
                        {
                            if (!IsRecordHoldbackBill)
                            {
                                if (!ValidateTaxCodeForHoldback(intLin, intVndId))
                                {
                                    return SaveOutcome4_2.Cancelled;
                                }
                            }
                        }
                        else
                        {
                            return SaveOutcome4_2.Cancelled;
                        }
                    }

                    if (!ValidateTaxCodes(connection))
                    { return SaveOutcome4_2.Cancelled; }
                }

                #region CheckStatus

                /* Status last read off file
                 * 1. Open
                 * 2. Partially Paid
                 * 3. On Hold
                 * 4. Paid in Full
                 * 5. Void
                 */

                curRec = Str_Num_Val(Text1[0].Text);
                // curRec 0 means a new invoice. A void also takes this path because it posts a
                // fresh voiding copy. All other records go to the update branch at the end.
                if (curRec == 0 || cblnIsRecVoid)
                {
                    if (curInvTotal == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save an invoice with no invoice Total.");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (VendorAllowDuplicateInvoice == 0 && !DuplicateInvoiceAlreadyWarned() && Vfy_Inv(connection) == -1)
                    {
                        return SaveOutcome4_2.Cancelled;
                    }
                    else
                    {
                        // The status chosen for the new record decides the route. 1-3 post
                        // normally after the job status reminder. 4 on a brand-new record saves
                        // without posting and stops. 0 and 5 are refused. Any other value, or 4
                        // when voiding, falls through to normal posting.
                        long newRecordStatus = UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]);
                        switch (newRecordStatus)
                        {
                            case 1:
                            case 2:
                            case 3:
                                // Job system statuses 1, 2, 5 and 6 raise a reminder, whose
                                // wording names bid, refused, completed or closed. Once accepted,
                                // StsMsg is -1 and the reminder is not shown again.
                                intRet = JobWarnings.GetJobSystemStatus(connection, Str_Num_Val(Text1[6].Text));
                                strMsg = "";
                                switch (intRet)
                                {
                                    case 1:
                                        strMsg = "Reminder: This job has a bid system status.\n\nDo you want to save this invoice anyway?";
                                        break;
                                    case 2:
                                        strMsg = "Reminder: This job has a refused system status.\n\nDo you want to save this invoice anyway?";
                                        break;
                                    case 5:
                                        strMsg = "Reminder: This job has a completed system status.\n\nDo you want to save this invoice anyway?";
                                        break;
                                    case 6:
                                        strMsg = "Reminder: This job has a closed system status.\n\nDo you want to save this invoice anyway?";
                                        break;
                                }
                                if (strMsg != "" && StsMsg == 0)
                                {
                                    if (MBMessageBox.mbMsgBox(strMsg, 36, "") != MBMessageBox.mbYes)
                                    {
                                        return SaveOutcome4_2.Cancelled;
                                    }
                                    else
                                    {
                                        StsMsg = -1;
                                    }
                                }
                                break;

                            case 4:
                                // A new invoice entered as paid in full is stored with its total
                                // copied into Text1[13] and the paid box, and with discount,
                                // retain, set to pay, credit, freight, variance, balance and
                                // Text1[32] blanked.
                                if (curRec == 0)
                                {
                                    if (GateKeeper.GetProductEdition() == ProductEdition.Accountant && IsRecordHoldbackBill)
                                    {
                                        if (!VerifyRelatedRecordsForHoldbackBilling(connection, intTmpStm, intTmpCde))
                                        {
                                            return SaveOutcome4_2.Cancelled;
                                        }
                                    }
                                    #region Create New Invoice With Paid Status
                                    Text1[13].Text = Text1[25].Text;
                                    Text1[23].Text = Text1[25].Text;
                                    Text1[19].Text = "";
                                    Text1[20].Text = "";
                                    Text1[21].Text = "";
                                    Text1[22].Text = "";
                                    Text1[24].Text = "";
                                    Text1[26].Text = "";
                                    Text1[27].Text = "";
                                    Text1[32].Text = "";

                                    try
                                    {
                                        using (Transaction transaction = connection.BeginTransaction())
                                        {
                                            string invalidReservation = string.Empty;
                                            // This path writes only the form, its grid lines,
                                            // holdback links, subcontract lines, attachments and
                                            // custom fields. None of the ledger, cost, vendor or
                                            // inventory calls of the main path run. Dbs_Sav_Frm
                                            // returns the new record number.
                                            curDef = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, strPth, out invalidReservation);
                                            strRecNum = curDef.ToString();

                                            // Grid lines are linked by the parent record number
                                            // and by the _idref value that Dbs_Sav_Frm returned
                                            // through its out parameter.
                                            Dictionary<String, String> filter = new Dictionary<string, string>();
                                            filter.Add("_idref", invalidReservation);
                                            filter.Add("recnum", curDef.ToString());
                                            DBFunctions.SaveGrid(transaction, "apivln", Grid1, filter);

                                            if (GateKeeper.GetProductEdition() == ProductEdition.Accountant && IsRecordHoldbackBill)
                                            {
                                                bool isCreatingNewRecord = false;
                                                UpdateRelatedRecordsForHoldbackBilling(transaction, isCreatingNewRecord);
                                            }

                                            if (Text1[4].Text.Length > 0 && UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[2]) == 1)
                                            {
                                                SaveSubconLines(transaction, 1);
                                            }

                                            _dropMan.UpdateAttachments(Str_Num_Val(Text1[5].Text), curDef);
                                            _dropMan.Save(transaction);

                                            _udfMan.UpdateParentRecord(curDef);
                                            _udfMan.Save(transaction, invalidReservation);

                                            transaction.Commit();
                                        }

                                    }
                                    catch (SQLException ex)
                                    {
                                        Sage.Diagnostics.Log.Exception(ex, "", "");
                                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                                        return SaveOutcome4_2.Cancelled;
                                    }

                                    // The form is cleared here, including both cost forms.
                                    // Returning Cancelled means Save4_2 only resets the cursor
                                    // instead of clearing the form again and setting focus.
                                    Changes = 0;
                                    _udfMan.Changes = false;
                                    Mnu_New_Click(Mnu_New, new EventArgs());
                                    FormManager.Frm_Clr_Frm(PayCst, ref Changes);
                                    FormManager.Frm_Clr_Frm(PayEqp, ref Changes);

                                    return SaveOutcome4_2.Cancelled;
                                    #endregion
                                }
                                else
                                {
                                    break;
                                }

                            case 0:
                            case 5:
                                // A new invoice cannot start as void or without a status.
                                MBMessageBox.mbMsgBox("Unable to save new invoice with void or missing Status.", 64);
                                return SaveOutcome4_2.Cancelled;
                        }
                    }

                    strHea[2] = Text1[1].Text;
                    strHea[3] = Text1[2].Text;
                    // strHea[2] and strHea[3] hold the transaction number and date. Both are
                    // passed to the cost posting and inventory history calls.
                    strHea[7] = "11"; // PAY CODE 11 is an INVOICE.
                    if (curLgrChk == 0)
                    {
                        decimal curGrdVal1 = 0, curGrdVal2 = 0, curGrdVal3 = 0, curGrdVal4 = 0;

                        #region GridToTempTable

                        List<string> lineItems = new List<string>();

                        // For a holdback bill, the PST posting lines are generated first. A true
                        // isGenerateHoldbackLines cancels the save. Otherwise equipment and job
                        // costs are added to the same list.
                        if (IsRecordHoldbackBill)
                        {
                            bool isGenerateHoldbackLines = false;
                            lineItems = GetHoldbackBillPSTPostingLines(connection, out isGenerateHoldbackLines);
                            if (isGenerateHoldbackLines)
                            {
                                return SaveOutcome4_2.Cancelled;
                            }
                            else
                            {
                                if (!invokedFromCostForm)
                                {
                                    AddEquipmentCostsToHoldbackBill(connection, lineItems);
                                    AddJobCostsToHoldbackBill(connection, lineItems);
                                    // With cost lines whose budget is not verified, control moves
                                    // to the job cost form. Changes is set to -1 and that form's
                                    // save is clicked. Exit leaves this form untouched while that
                                    // save runs.
                                    if (lineItems.Count > 0 && !PayCst.BudgetIsVerified(connection, false))
                                    {
                                        FormManager.Frm_Shw_Frm(PayCst, 0);
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                        Changes = -1;
                                        PayCst.Mnu_Save.PerformClick();
                                        return SaveOutcome4_2.Exit;
                                    }
                                }
                            }
                        }

                        // Lgr_Mak_Grd takes a PayableInvoice. A non-void save passes a new empty
                        // one. cblnIsRecVoid was computed earlier, so it stays false.
                        if (_payableInvoiceToVoid == null)
                        {
                            _payableInvoiceToVoid = new PayableInvoice();
                        }

                        #region Lgr_Mak_Grd

                        // Builds the ledger distribution from Grid1. Through its ref arguments it
                        // returns strTtlSrc for Dbs_Lgr_Grd, strAct for the inventory calls, and
                        // the job, equipment and other cost totals that the verification steps
                        // below compare. A non-zero return cancels.
                        if (LedgerProcessor.Lgr_Mak_Grd(0, 11, 0, ref curJobCnt, ref curNtPchTax, ref curInvCst, ref curEqpCnt, ref curSclCst, ref strTtlSrc, Grid1, ref strAct, intGrdOpt, ref curGrdVal1, ref curLgrChk, ref curGrdVal2, ref curGrdVal3, ref curGrdVal4, 0, 0, 0, 0, false, 0, 0, _payableInvoiceToVoid, lineItems, ref cuCst) != 0)
                        {
                            return SaveOutcome4_2.Cancelled;
                        }

                        #endregion
                        #endregion
                    }

                    #region Apply Referenced Credit

                    // A referenced credit in Text1[9] is handled once per form session, guarded by
                    // InvMsg. With secondary payees, RefRcd is set to 0 so no credit is applied
                    // and the user decides whether to continue. Otherwise Dbs_Inv_Ref validates
                    // the credit and sets RefRcd, which ApplyInvoice uses inside the transaction.
                    if (!cblnIsRecVoid && Text1[9].Text != "" && InvMsg == 0)
                    {
                        if (curBalTotAmt > 0)
                        {
                            RefRcd = 0;
                            if (MBMessageBox.mbMsgBox("Unable to apply invoices with secondary payees against referenced credits.\n\nDo you want to save anyway?", 36, "") == MBMessageBox.mbNo)
                            {
                                return SaveOutcome4_2.Cancelled;
                            }
                        }
                        else
                        {
                            string strRefInv = Text1[9].Text;
                            if (DBFunctions.Dbs_Inv_Ref(connection, "AcpInv", ref strRefInv, curInvTotal,
                                               Str_Num_Val(Text1[5].Text), ref RefRcd, intTmpStm, intTmpCde) != 0)
                            {
                                return SaveOutcome4_2.Cancelled;
                            }
                            InvMsg = -1;
                        }
                    }

                    #endregion

                    if (cblnIsRecVoid && !Vfy_FrtVar_Acts(connection))
                    {
                        return SaveOutcome4_2.Cancelled;
                    }

                    if (intSecPay == 0)
                    {

                        #region Verify Sub-Ledger's Distributions

                        if (cblnIsRecVoid)
                        {
                            // When voiding, a cost form still holding a ledger total from the
                            // original is cleared and hidden if the new distribution has no job or
                            // equipment cost. This stops stale distributions from being verified
                            // or posted.
                            if (curInvCst == 0 && PayCst != null && Str_Num_Val(PayCst.lbl_LgrTotal.Text) != 0)
                            {
                                PayCst.Tag = "";
                                FormManager.Frm_Clr_Frm(PayCst, ref Changes);
                                PayCst.Visible = false;
                                PayCst.hasRetrievedDefaults = false;
                            }
                            if (curEqpCnt == 0 && PayEqp != null && Str_Num_Val(PayEqp.lbl_LgrTotal.Text) != 0)
                            {
                                PayEqp.Tag = "";
                                FormManager.Frm_Clr_Frm(PayEqp, ref Changes);
                                PayEqp.Visible = false;
                                PayEqp.hasRetrievedDefaults = false;
                            }
                        }

                        // All three verifications must pass: job costs against curJobCnt and
                        // curInvCst, equipment costs against curEqpCnt, and holdback related
                        // records for an Accountant holdback bill. Lgr_Vfy_Cst and Lgr_Vfy_Eqc can
                        // update CstMsg and EqpMsg.
                        if (LedgerProcessor.Lgr_Vfy_Cst(connection, curJobCnt, curInvCst, curSclCst, PayCst, intVfyOpt, ref CstMsg, cuCst) != 0 || LedgerProcessor.Lgr_Vfy_Eqc(connection, curNtPchTax, curEqpCnt, PayEqp, ref EqpMsg) != 0 || (GateKeeper.GetProductEdition() == ProductEdition.Accountant && IsRecordHoldbackBill && !VerifyRelatedRecordsForHoldbackBilling(connection, intTmpStm, intTmpCde)))
                        {
                            return SaveOutcome4_2.Cancelled;
                        }

                        // Job cost amounts with nothing distributed prompt once, guarded by
                        // CstMsg. Answering yes opens the cost form and cancels. Answering no lets
                        // the save go on without job costs.
                        if ((curJobCnt == 0 && curInvCst > 0))
                        {
                            if (CstMsg == 0)
                            {
                                CstMsg = -1;
                                if (MBMessageBox.mbMsgBox("Do you want to post job costs?", 36, "") == MBMessageBox.mbYes)
                                {
                                    FormManager.Frm_Shw_Frm(PayCst, 0);
                                    return SaveOutcome4_2.Cancelled;
                                }
                            }
                        }

                        // When job costs are fully distributed but the budget has not been
                        // verified, the cost form's own save takes over, as in the holdback case
                        // above. This is skipped when the save came from that form.
                        if ((curJobCnt == curInvCst && curInvCst > 0 && !invokedFromCostForm && !PayCst.BudgetIsVerified(connection, false)))
                        {
                            FormManager.Frm_Shw_Frm(PayCst, 0);
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            Changes = -1;
                            PayCst.Mnu_Save.PerformClick();
                            return SaveOutcome4_2.Exit;
                        }

                        // Equipment costs work the same way as the job cost prompt, guarded by
                        // EqpMsg.
                        if (curNtPchTax == 0 && curEqpCnt > 0 && EqpMsg == 0)
                        {
                            EqpMsg = -1;
                            if (MBMessageBox.mbMsgBox("Do you want to post equipment costs?", 36, "") == MBMessageBox.mbYes)
                            {
                                FormManager.Frm_Shw_Frm(PayEqp, 0);
                                return SaveOutcome4_2.Cancelled;
                            }
                        }

                        // Vfy_Pch may set intFilePurgeFlag to -1. That value skips SavePOLines in
                        // the transaction below.
                        if (Vfy_Pch(connection, 1, ref intFilePurgeFlag) != 0)
                        {
                            return SaveOutcome4_2.Cancelled;
                        }

                        #endregion
                    }

                    // A prior-year posting (period 0) can be stopped by the archive warning.
                    if (intTmpStm == 0 && LedgerProcessor.Lgr_Archive_Warning())
                    {
                        return SaveOutcome4_2.Cancelled;
                    }

                    #region Create GLSQL

                    // Header for the ledger transaction, written as name\tvalue\t pairs. srcnum 11
                    // matches pay code 11. status 1 marks it as new.
                    strSql = "trnnum\t" + Text1[1].Text + "\t";
                    strSql += "trndte\t" + Text1[2].Text + "\t";
                    strSql += "dscrpt\t" + Text1[7].Text + "\t";
                    strSql += "status\t1\t"; // new 
                    strSql += "srcnum\t11\t";
                    strSql += "actprd\t" + intTmpStm.ToString() + "\t";
                    strSql += "postyr\t" + intTmpCde.ToString() + "\t";
                    strSql += "entdte\t" + MBDate.CurDte() + "\t";
                    strSql += "ntetxt\t" + Text1[33].Text + "\t";
                    strSql += "usrnme\t" + GlobalConstants.CurUsr + "\t";

                    if (intSecPay == -1)
                    {
                        strSql += "arcrec\t" + strArcRec + "\t";
                    }

                    if (TmpPthDta.Length == 0 || intSecPay == -1)
                    {
                        strSql += "pchord\t" + Text1[3].Text + "\t";
                    }

                    #endregion

                    // The void check is repeated just before writing, so a change made since the
                    // first check is caught. CancelledKeepCursor leaves the wait cursor as it is.
                    if (cblnIsRecVoid && !IsVoidableRecord(connection, ref intVrd))
                    {
                        return SaveOutcome4_2.CancelledKeepCursor;
                    }

                    // The dictionary and vendMsg are reset. Below they are refilled only in alert
                    // mode, and only when alert subscribers exist. Their contents decide which
                    // alerts are sent after the save.
                    invoiceLinesOverSubcontract = new Dictionary<int, string>();
                    vendMsg = string.Empty;

                    #region Check For Alerts

                    if (TmpPthDta.Length == 0 || intSecPay == -1)
                    {
                        if (Text1[4].Text.Length > 0 && ProgramAlertManager.InvoiceOverSubcontractSubscribersExist(DatabaseConnection.singleton.Database))
                        {
                            InvoiceOverSubcontract(connection, true, ref invoiceLinesOverSubcontract, cblnIsRecVoid);
                        }

                        if (Text1[3].Text.Length > 0 && ProgramAlertManager.InvoiceOverPOSubscribersExist(connection))
                        {
                            DBFunctions.InvoiceAmountOverPO(connection, Str_Num_Val(Text1[5].Text), true, remainingInvoiceBalance, PORec, POBal, out vendMsg, Text1[6].Text, Text1[8].Text, adjustedPORemaining, cblnIsRecVoid);
                        }
                    }

                    #endregion

                    try
                    {
                        // Test-only pause so a referenced item can be deleted from another session
                        // between validation and the write.
                        if (GlobalConstants.gblnQATestTransProcessing)
                        {
                            MBMessageBox.mbMsgBox("Create a record referencing a newly added vendor, phase, job or part. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
                        }

                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            // The memo (Text1[34]) and ledger reference (Text1[31]) are saved
                            // before this transaction changes them. A use tax failure puts them
                            // back.
                            string undoMemo = Text1[34].Text;
                            string undoRef = Text1[31].Text;

                            // When voiding, the original is marked void first. Its ledger
                            // reference is then appended to the memo with a "|" separator.
                            // Example: memo "Damaged" and reference 4512 give "Damaged|4512".
                            if (curRec > 0 && cblnIsRecVoid)
                            {
                                VoidedOriginalRecord(transaction, intVrd);
                                if (Text1[34].Text.Length > 0)
                                {
                                    Text1[34].Text = Text1[34].Text + "|" + _payableInvoiceToVoid.LedgerReference.ToString();
                                }
                                else
                                {
                                    Text1[34].Text = _payableInvoiceToVoid.LedgerReference.ToString();
                                }
                            }

                            if (intFilePurgeFlag != -1 && blnNoUpdate == false)
                            {
                                SavePOLines(transaction, 1);
                            }

                            if (Text1[4].Text.Length > 0 && blnNoUpdate == false && UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[2]) == 1)
                            {
                                SaveSubconLines(transaction, 1);
                            }

                            String invalidReservation = String.Empty;
                            // Writes the ledger header from strSql and then its lines from
                            // strTtlSrc. curBlnChk returned here is the ledger reference used by
                            // every later posting call.
                            curLgrRcd = BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, strSql, ref curBlnChk, out invalidReservation);
                            BusinessLogic.GL.Dbs_Lgr_Grd(transaction, invalidReservation, strTtlSrc, curLgrRcd, intTmpStm, intTmpCde, LedgerProps.LgrDed);

                            UIManagement.MBGrid cstGrid = FormManager.GetMBGridFromForm(PayCst);
                            // Job and equipment cost rows come from the cost forms' grids and are
                            // posted under the same ledger reference and period as the invoice.
                            LedgerProcessor.Lgr_Job_Cst(transaction, 1, curBlnChk, curTrd, strHea, cstGrid, intTmpStm, intTmpCde);

                            UIManagement.MBGrid eqcGrid = FormManager.GetMBGridFromForm(PayEqp);
                            LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, curBlnChk, curTrd, strHea, eqcGrid, intTmpStm, intTmpCde);

                            Changes = 0;
                            CstMsg = 0;
                            EqpMsg = 0;
                            // The ledger reference goes into Text1[31] before Dbs_Sav_Frm, so the
                            // saved invoice record carries it.
                            Text1[31].Text = curBlnChk.ToString();

                            string invalidReservationPayables = string.Empty;
                            // Dbs_Sav_Frm returns the new record number curDef. The grid lines,
                            // secondary payees, attachments and custom fields are then linked to
                            // it and to the _idref value.
                            curDef = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, strPth, out invalidReservationPayables);
                            strRecNum = curDef.ToString();

                            Dictionary<string, string> filter = new Dictionary<string, string>();
                            filter.Add("_idref", invalidReservationPayables);
                            filter.Add("recnum", curDef.ToString());
                            DBFunctions.SaveGrid(transaction, "apivln", Grid1, filter);

                            if (SecPay != "")
                            {
                                strTtlSrc3 = SecPay;
                                // A brand-new invoice inserts its secondary payee rows. A voiding
                                // copy, which has curRec above 0, goes through SaveGridFromString
                                // instead.
                                if (curRec == 0)
                                {
                                    DBFunctions.SaveNewGridFromString(transaction, "scdpay", "scdpay.paynme,scdpay.amount,scdpay.amtpad,scdpay.balnce,scdpay.setpay,scdpay._idnum", strTtlSrc3, filter);
                                }
                                else
                                {
                                    DBFunctions.SaveGridFromString(transaction, "scdpay", "scdpay.paynme,scdpay.amount,scdpay.amtpad,scdpay.balnce,scdpay.setpay,scdpay._idnum", strTtlSrc3, filter);
                                }
                            }

                            // Updates the vendor's account by the invoice total for the posting
                            // year, then moves inventory and writes its history, all under source
                            // 11 and the ledger reference.
                            BusinessLogic.GL.Upd_Vnd_Act(transaction, Str_Num_Val(Text1[5].Text), curInvTotal, intTmpCde);
                            InventoryProcessor.Mov_Inv(transaction, false, 11, curBlnChk, strAct, Text1[2].Text, intTmpStm);
                            InventoryProcessor.Inv_Hst(transaction, strAct, curDef, curBlnChk, 11, strHea[2], strHea[3], intTmpStm, intTmpCde);

                            if (GateKeeper.GetProductEdition() == ProductEdition.Accountant && IsRecordHoldbackBill)
                            {
                                bool isCreatingNewRecord = false;
                                UpdateRelatedRecordsForHoldbackBilling(transaction, isCreatingNewRecord);
                            }

                            // Apply Credit, if selected
                            if (!cblnIsRecVoid && RefRcd > 0 && !blnNoUpdate)
                            {
                                // Applies the referenced credit to the new invoice. On failure the
                                // transaction is rolled back and Changes stays -1, so the form
                                // remains marked as changed. Text1[31] and Text1[34] are not
                                // restored on this path.
                                if (!BusinessLogic.GL.ApplyInvoice(transaction, "acpinv", "acppmt", curDef, RefRcd, intTmpStm, intTmpCde))
                                {
                                    transaction.Rollback();
                                    MBMessageBox.mbMsgBox("Unable to apply invoice.");
                                    Changes = -1;
                                    return SaveOutcome4_2.Cancelled;
                                }
                            }

                            if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                            {
                                #region PostUseTax

                                string errorMessage = string.Empty;

                                // Use tax is posted only for the Contractor edition, against the
                                // remaining balance, the use tax amount and district. On failure
                                // the transaction is rolled back and the memo and reference boxes
                                // are restored.
                                if (!Ledger.PostedUseTax(transaction, curLgrRcd, curBlnChk, invalidReservation, intTmpStm,
                                    intTmpCde, remainingInvoiceBalance, Str_Num_Val(Text1[63].Text),
                                    (Int32)Str_Num_Val(Text1[15].Text), out errorMessage))
                                {
                                    transaction.Rollback();
                                    Text1[31].Text = undoRef;
                                    Text1[34].Text = undoMemo;
                                    MBMessageBox.mbMsgBox("Unable to save invoice. " + errorMessage);
                                    Changes = -1;
                                    return SaveOutcome4_2.Cancelled;
                                }

                                #endregion
                            }

                            #region Finalize

                            if (TmpPthDta.Length == 0 || intSecPay == -1)
                            {
                                // A voiding copy's freight and variance are posted in this
                                // transaction, so they commit or roll back with the invoice.
                                if (cblnIsRecVoid)
                                {
                                    Pst_Fvc(transaction, curDef);
                                }

                                _dropMan.UpdateAttachments(Str_Num_Val(Text1[5].Text), curDef);
                                _dropMan.Save(transaction);

                                _udfMan.UpdateParentRecord(curDef);
                                _udfMan.Save(transaction, invalidReservationPayables);

                                bool didDateMismatchPrint = DateFunctions.AlertPostDateMismatch(transaction, intTmpStm, intTmpCde, Text1[2].Text);

                                Dictionary<int, string> budgetVerificationExceedDescriptions = new Dictionary<int, string>();
                                Dictionary<int, string> budgetVerificationNoBudgetDescriptions = new Dictionary<int, string>();

                                // Budget verification runs only when job-cost alert subscribers
                                // exist. It is skipped for a void whose job cost grid matches the
                                // original's, so an unchanged distribution produces no budget
                                // alerts.
                                if (ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                                {
                                    bool validJobCostBudgetVerification = true;
                                    if (cblnIsRecVoid && _payableInvoiceToVoid.JobCostGrid == UIManagement.GridManager.Grd_Get(cstGrid, 1, 0, 1, 0))
                                    {
                                        validJobCostBudgetVerification = false;
                                    }
                                    if (validJobCostBudgetVerification)
                                    {
                                        PayCst.JobCostBudgetVerification(transaction, curBlnChk, ref budgetVerificationExceedDescriptions, ref budgetVerificationNoBudgetDescriptions);
                                    }
                                }

                                // One alert record carries every condition found: date mismatch,
                                // over or missing budget, missing PO/subcontract, PO overrun and
                                // subcontract overrun. It is sent inside the transaction, so it
                                // commits with the invoice.
                                if (didDateMismatchPrint
                                    || budgetVerificationExceedDescriptions.Count > 0
                                    || budgetVerificationNoBudgetDescriptions.Count > 0
                                    || blnMsgPO
                                    || vendMsg.Length > 0
                                    || invoiceLinesOverSubcontract.Count > 0)
                                {

                                    ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
                                    alert.RecordNumber = curDef;
                                    alert.TransactionSource = 11;
                                    alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                    alert.DrillTable = "acpinv";
                                    alert.PostDateMismatch = didDateMismatchPrint;
                                    alert.JobCostOverBudget = budgetVerificationExceedDescriptions.Count > 0;
                                    alert.JobCostNoBudget = budgetVerificationNoBudgetDescriptions.Count > 0;
                                    alert.InvoiceNoPOSubcontract = blnMsgPO;
                                    alert.JobCostNoBudgetList = budgetVerificationNoBudgetDescriptions;
                                    alert.JobCostOverBudgetList = budgetVerificationExceedDescriptions;
                                    alert.PostingYear = intTmpCde;
                                    alert.Period = intTmpStm;
                                    alert.TransactionDate = Text1[2].Text;
                                    alert.APInvoiceVendor = Str_Num_Val(Text1[5].Text);
                                    alert.APInvoiceOverSubcontractList = invoiceLinesOverSubcontract;
                                    alert.APInvoiceOverPOInfo = vendMsg;
                                    alert.APInvoiceJob = Str_Num_Val(Text1[6].Text);

                                    ProgramAlertManager.SendProgamAlerts(transaction, alert);
                                }
                            }
                            #endregion
                            // Messages gathered by the transaction are shown only after the
                            // commit.
                            transaction.Commit();

                            if (transaction.HasMessages())
                            {
                                using (var scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                {
                                    scrollableMessage.Show(transaction.CreateConcatenatedMessage(),
                                    ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.Ok,
                                    ScrollableMessage.MsgBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                    catch (SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        // Any SQL failure in the block rolls back through the using block, and
                        // Changes stays -1 so the edits are not treated as saved.
                        Changes = -1;
                        return SaveOutcome4_2.Cancelled;
                    }
                }
                else // Update the data, since the log number is greater than 0.
                {
                    #region Ready Record to Update

                    // Update branch. The stored status is compared with the new combo value.
                    // Examples: stored 1 with new 4 is refused as a change to void or paid. Stored
                    // 4 with new 5 passes the first two tests but fails "from paid". Only a status
                    // that stays on the same side of 3, and leaves 4 or 5 unchanged, is accepted.
                    intLstSts = (Int32)Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "status", curRec.ToString(), "recnum"));
                    // invtyp is read as it is stored now. The crossover step below compares it
                    // with the PayInvCmb[2] selection.
                    int usrInvSts_current = (Int32)Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "invtyp", curRec.ToString(), "recnum"));
                    long usrInvSts_new = UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]);
                    if (usrInvSts_new > 3 && intLstSts < 4)
                    {
                        strMsg = "Status cannot be changed to void or paid!";
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (usrInvSts_new < 4 && intLstSts > 3)
                    {
                        strMsg = "Status cannot be changed to open from paid or void!";
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (usrInvSts_new != 4 && intLstSts == 4)
                    {
                        strMsg = "Status cannot be changed from paid!";
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }
                    else if (usrInvSts_new != 5 && intLstSts == 5)
                    {
                        strMsg = "Status cannot be changed from void!";
                        MBMessageBox.mbMsgBox(strMsg, 64, "");
                        return SaveOutcome4_2.Cancelled;
                    }

                    #endregion

                    #region Validate SecondaryPay

                    // When secondary payees were edited, the stored payees are reloaded and
                    // compared with the copy taken when the record was shown. Any difference
                    // cancels, with an optional refresh of the record.
                    if (SecPayChg == -1)
                    {
                        strSecPay = Load_Secondary_Payees(connection);
                        if (strSecPay != mstrOrgSecPay)
                        {
                            if (MBMessageBox.mbMsgBox("Unable to save. The Secondary Payees information has been changed by another process. Your changes will be lost." +
                                                      GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to refresh this record?", 4) == MBMessageBox.mbYes)
                            {
                                Dsp_Rcd(connection, curRec);
                                FormManager.Frm_Nxt_Tab(this);
                            }
                            return SaveOutcome4_2.Cancelled;
                        }
                    }
                    #endregion

                    if (!Vfy_FrtVar_Acts(connection))
                    {
                        return SaveOutcome4_2.Cancelled;
                    }

                    strRecNum = Text1[0].Text;

                    // Selects the stored lines of this invoice, so Dbs_Mod_Grd can compare them
                    // with Grid1.
                    strosSql = "Select * from apivln where apivln.recnum = " + curRec.ToString();

                    // Opens its own connection. The update transaction runs on it, not on the
                    // connection passed in by Save4_2.
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (Transaction transaction = conn.BeginTransaction())
                            {
                                // Dbs_Mod_Grd returns -1 on success. Any other code rolls back and
                                // is turned into a message by Dbs_Mod_Grd_ErrMsg.
                                intModRet = DBFunctions.Dbs_Mod_Grd(transaction, "apivln", strosSql, Grid1);
                                if (intModRet != -1)
                                {
                                    transaction.Rollback();
                                    DBFunctions.Dbs_Mod_Grd_ErrMsg(intModRet);
                                    return SaveOutcome4_2.Cancelled;
                                }
                                else
                                {
                                    // Updates the existing ledger transaction named in Text1[31]
                                    // with this record number, source 11, and the transaction
                                    // number from Text1[1] together with its DataField.
                                    BusinessLogic.GL.Lgr_Upd_Trn(transaction, Str_Num_Val(Text1[31].Text), Str_Num_Val(Text1[0].Text), 11, Text1[1].Text, Text1[1].DataField);

                                    string invalidReservationPayables = string.Empty;
                                    DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, strPth, out invalidReservationPayables);
                                    curDef = Str_Num_Val(Text1[0].Text);

                                    // Secondary payee rows are rewritten only when they were
                                    // changed, keyed by the existing record number.
                                    if (SecPayChg == -1)
                                    {
                                        Dictionary<String, String> filter = new Dictionary<string, string>();
                                        filter.Add("_idref", invalidReservationPayables);
                                        filter.Add("recnum", strRecNum);
                                        DBFunctions.SaveGridFromString(transaction, "scdpay", "scdpay.paynme,scdpay.amount,scdpay.amtpad,scdpay.balnce,scdpay.setpay,scdpay._idnum", SecPay, filter);
                                    }

                                    // Freight and variance are posted in this transaction on every
                                    // update, so they commit or roll back with the record.
                                    Pst_Fvc(transaction, curDef);

                                    _dropMan.UpdateAttachments(Str_Num_Val(Text1[5].Text), curDef);
                                    _dropMan.Save(transaction);

                                    _udfMan.UpdateParentRecord(curDef);
                                    _udfMan.Save(transaction, invalidReservationPayables);

                                    //Handle crossover of subcontract and PO ledgers
                                    if (UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[2]) == 1 && usrInvSts_current == 2)
                                    {
                                        // A combo value of 1 with stored invtyp 2 posts the
                                        // subcontract lines with factor 1. A value of 2 with
                                        // stored invtyp 1 reverses them with -1. Any other
                                        // combination leaves them alone.
                                        SaveSubconLines(transaction, 1);
                                    }
                                    else if (UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[2]) == 2 && usrInvSts_current == 1)
                                    {
                                        SaveSubconLines(transaction, -1);
                                    }

                                    transaction.Commit();
                                }
                            }
                        }
                        catch (SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            return SaveOutcome4_2.Cancelled;
                        }
                    }

                    // The changed flags are cleared only after the commit succeeded. A failure
                    // above returns before reaching this line.
                    Changes = 0;
                    _udfMan.Changes = false;
                }
                #endregion
            }

            #endregion

            // Reached after a successful create, void or update, and also when there were no edits
            // to save.
            return SaveOutcome4_2.Saved;
        }

        #endregion
    }
}
