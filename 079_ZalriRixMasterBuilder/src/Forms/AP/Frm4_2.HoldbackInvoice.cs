/*
 * Payables invoice form logic: subcontract over-billing checks against tolerance settings, menu
 * handlers for warning settings, removal of old paid or void invoices, holdback billing entry, and
 * helpers that keep the invoice-type list, retention overrides and paired tax fields in step.
 * InvoiceOverSubcontract reads the subcontract header and each linked grid line from the database.
 * It compares each grid amount with the line's remaining balance, then blocks the save, asks the
 * user, or records the excess for the caller. The holdback handler fills Grid1 from a dialog's
 * tab-separated result, then reloads defaults and totals, hides columns and disables copy, paste
 * and template commands. The holdback verify and update wrappers call one transaction-based
 * routine with fixed flag combinations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using System.Windows.Forms;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using Interaction = Microsoft.VisualBasic;
namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Returns true when saving must stop, either because the alert level is DontAllow or
        /// because the user declined the warning. Otherwise it returns false, and
        /// invoiceOverSubcontractList holds one tab-separated entry for each over-tolerance line
        /// the caller accepted or tested.
        /// </summary>
        bool InvoiceOverSubcontract(Connection connection, bool isTestingProgramAlert, ref Dictionary<int, string> invoiceOverSubcontractList, bool isEditingPostedTran)
        {
            // Never set after this line, so every path that finishes the loop returns false; only
            // the early returns inside the loop give true.
            bool processAppr = false;
            int cnt = 0;
            // The caller's list is emptied first, so it only describes this call; the keys are the
            // running count cnt, starting at 0.
            invoiceOverSubcontractList.Clear();
            // The subcontract key comes from Text1[4], padded to 20 and upper-cased before it is
            // matched against ctcnum.
            string subId = MBString.Str_Pad_Wrd(Text1[4].Text, 20, false).ToUpper();
            string subData = MiddleMan.GetField(connection, "subcon", "recnum,status", subId, "ctcnum");

            // GetField returns the requested columns tab-separated in the order asked for, so
            // recnum is taken first and status second.
            decimal recordNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subData, "\t"));
            int subStatus = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref subData, "\t"));
            // A subcontract with status 2 gets no checks at all, and the method returns false with
            // an empty list.
            if (subStatus != 2)
            {
                JobWarnings.WarningMessageType alertLevel = JobWarnings.WarningMessageType.None;
                JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.None;
                decimal tolerancePercent = 0;
                decimal toleranceAmount = 0;
                decimal maximumToleranceAmount = 0;
                // The Payables settings are read once and reused for every grid row below.
                JobWarnings.GetOverBudgetSetting(connection, JobWarnings.TransactionType.Payables, ref alertLevel, ref toleranceType, ref toleranceAmount, ref tolerancePercent, ref maximumToleranceAmount);
                // Only these two alert levels lead to row checks; any other level returns false
                // without inspecting the grid.
                if (alertLevel == JobWarnings.WarningMessageType.WarnAndRespond || alertLevel == JobWarnings.WarningMessageType.DontAllow)
                {
                    // Rows run from 1 through Fnd_Lst inclusive.
                    for (int row = 1; row <= MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1); row++)
                    {
                        string strSubcontractLineGUID = MasterBuilder.UIManagement.GridManager.GetGridFieldValueOnRow("apivln.linref", row, this.Grid1);
                        // Rows with no line reference, or with the USETAX marker, are not
                        // subcontract lines and are skipped.
                        if (strSubcontractLineGUID.Length > 0 && strSubcontractLineGUID != "USETAX")
                        {
                            // The four values come back tab-separated and are consumed in this
                            // order: description, contract amount, billed, remaining.
                            string subLine = MiddleMan.GetField(connection, "sbcnln", "dscrpt,cntrct,billed,remain", strSubcontractLineGUID, "linref");
                            string subcontractLineItem = MBString.Str_Nxt_Str(1, ref subLine, "\t");
                            decimal subcontractedAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref subLine, "\t"));
                            decimal billedToDate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref subLine, "\t"));
                            decimal linRem = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref subLine, "\t"));
                            // When a posted invoice is edited, the lines of _payableInvoiceToVoid
                            // with the same reference are backed out so the invoice is not counted
                            // against itself. For example, billed 600 with a posted line of 200
                            // becomes 400, and with a contract of 1000 the remaining balance is
                            // 600.
                            if (isEditingPostedTran == true)
                            {
                                IEnumerable<PayableInvoice.InvoiceLine> il = from invoiceLine in _payableInvoiceToVoid.InvoiceLines where invoiceLine.LineReferenceGUID.Length > 0 && invoiceLine.LineReferenceGUID != "USETAX" && invoiceLine.LineReferenceGUID == strSubcontractLineGUID select invoiceLine;
                                foreach (var invoiceLine in il)
                                {
                                    //To show actual amount
                                    billedToDate = billedToDate + (invoiceLine.ExtendedTotal * -1);//To reduce invoiceamount which is posted
                                    // The remaining balance is recomputed from the contract amount
                                    // and replaces the stored remain value, but only for lines
                                    // that had a matching posted line.
                                    linRem = subcontractedAmount - billedToDate;
                                }
                            }
                            decimal subcontractAmount = MBString.Str_Num_Val(MasterBuilder.UIManagement.GridManager.GetGridFieldValueOnRow("apivln.extttl", row, this.Grid1));
                            // A negative result means over-billing. For example, 200 remaining and
                            // 350 invoiced gives -150, so the variance is 150.
                            var refreshvariance = linRem - subcontractAmount;
                            int testRow = 0;
                            decimal toleranceAllowed = 0.00M;
                            decimal variance = Math.Abs(refreshvariance); // Modified to work with positive or negative invoices
                            // The percentage tolerance is based on the whole contracted amount,
                            // not the remaining balance. For example, 10 percent of 1000 gives
                            // 100.00.
                            decimal percentOfSubline = MBNumber.Rnd_Num(((tolerancePercent / 100) * subcontractedAmount), 2);
                            // Only over-billing is tested. A zero or positive result leaves
                            // testRow at 0, so the row passes whatever the tolerance type.
                            if (refreshvariance < 0) // overblled so set variance and tolerance values based off of negative values
                            {
                                switch (toleranceType)
                                {
                                    case JobWarnings.WarningToleranceType.None:     // no calc needed
                                        break;
                                    // NoTolerance flags any over-billing, and the tolerance shown
                                    // stays 0.
                                    case JobWarnings.WarningToleranceType.NoTolerance:
                                        testRow = row;
                                        break;
                                    case JobWarnings.WarningToleranceType.Fixed:
                                        // The comparison is strict, so a variance exactly equal to
                                        // the tolerance passes. When the row passes,
                                        // toleranceAllowed stays 0, but no message is built.
                                        if (variance > toleranceAmount)
                                        {
                                            toleranceAllowed = toleranceAmount;
                                            testRow = row;
                                        }
                                        break;
                                    case JobWarnings.WarningToleranceType.Percentage:
                                        if (variance > percentOfSubline)
                                        {
                                            toleranceAllowed = percentOfSubline;
                                            testRow = row;
                                        }
                                        break;
                                    // The allowance is the smaller of the percentage and the
                                    // maximum. For example, a percentage of 100 and a maximum of
                                    // 75 allow 75, so a variance of 150 is flagged with 75 over
                                    // tolerance.
                                    case JobWarnings.WarningToleranceType.FixedOrPercentage:
                                        if (percentOfSubline < maximumToleranceAmount)
                                        {
                                            toleranceAllowed = percentOfSubline;
                                        }
                                        else
                                        {
                                            toleranceAllowed = maximumToleranceAmount;
                                        }
                                        if (variance > toleranceAllowed)
                                        {
                                            testRow = row; 
                                        }
                                        break;
                                    default:        // Shouldn't be here
                                        break;
                                }
                            }

                            // testRow is declared inside the loop, so it is 0 again for each row
                            // and is only non-zero for a row flagged above.
                            if (testRow > 0)
                            {
                                string poPhase = string.Empty;
                                // A blank phase is shown as "0 - None", and the same text is later
                                // turned into a phase number with Str_Num_Val.
                                if (this.Text1[8].Text.Length > 0)
                                {
                                    poPhase = this.Text1[8].Text;
                                }
                                else
                                {
                                    poPhase = "0 - None";
                                 }
                                string messageText = "The invoiced amount exceeds the remaining balance on the " + subcontractLineItem + " subcontract line plus the tolerance amount.";
                                messageText = messageText + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                messageText = messageText + "Subcontract Record:  " + recordNumber.ToString() + GlobalConstants.CrtLnf;
                                messageText = messageText + "Job:  " + this.Text1[6].Text + GlobalConstants.CrtLnf;
                                messageText = messageText + "Phase:  " + poPhase + GlobalConstants.CrtLnf;
                                messageText = messageText + "Invoiced Amount:  " + MBString.Str_Fmt_Cur(subcontractAmount) + GlobalConstants.CrtLnf;
                                messageText = messageText + "Subcontract Remaining:  " + MBString.Str_Fmt_Cur(linRem) + GlobalConstants.CrtLnf;
                                messageText = messageText + "Variance:  " + MBString.Str_Fmt_Cur(variance) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                messageText = messageText + "Tolerance Amount:  " + MBString.Str_Fmt_Cur(toleranceAllowed) + GlobalConstants.CrtLnf;
                                messageText = messageText + "Over Tolerance:  " + MBString.Str_Fmt_Cur(variance - toleranceAllowed) + GlobalConstants.CrtLnf;
                                if (alertLevel == JobWarnings.WarningMessageType.DontAllow)
                                {
                                    // Under DontAllow, the first flagged row ends the method;
                                    // later rows are not checked and nothing is added to the list.
                                    Messaging.MBMessageBox.mbMsgBox("Unable to save. " + messageText);
                                    return true;
                                }
                                else
                                {
                                    // In test mode no dialog appears: the row is recorded and the
                                    // loop continues to the next row.
                                    if (isTestingProgramAlert)
                                    {
                                        // The entry holds line item, record number, job number,
                                        // phase number, invoiced amount, remaining, variance,
                                        // tolerance and over-tolerance amount, separated by tabs.
                                        string testString = subcontractLineItem + "\t" + recordNumber.ToString() + "\t" + MBString.Str_Num_Val(this.Text1[6].Text).ToString() + "\t" + MBString.Str_Num_Val(poPhase).ToString() + "\t";
                                        testString = testString + subcontractAmount.ToString() + "\t" + linRem.ToString() + "\t" + variance.ToString() + "\t" + toleranceAllowed.ToString() + "\t" + (variance - toleranceAllowed).ToString();
                                        invoiceOverSubcontractList.Add(cnt, testString);
                                        cnt++;
                                    }
                                    else
                                    {
                                        // DefaultButton2 makes No the default. Yes records the row
                                        // in the same format as test mode and continues. No
                                        // returns true and leaves any entries already added in the
                                        // list.
                                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: " + messageText + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?",
                                            (int) Interaction.MsgBoxStyle.YesNo + (int) Interaction.MsgBoxStyle.Exclamation + (int) Interaction.MsgBoxStyle.DefaultButton2) == MBMessageBox.mbYes)
                                        {     // User has elected to save the over-subbed record
                                            // Don't change process appr - we can save anyway
                                            string testString = subcontractLineItem + "\t" + recordNumber.ToString() + "\t" + MBString.Str_Num_Val(this.Text1[6].Text).ToString() + "\t" + MBString.Str_Num_Val(poPhase).ToString() + "\t";
                                            testString = testString + subcontractAmount.ToString() + "\t" + linRem.ToString() + "\t" + variance.ToString() + "\t" + toleranceAllowed.ToString() + "\t" + (variance - toleranceAllowed).ToString();
                                            invoiceOverSubcontractList.Add(cnt, testString);
                                            cnt++;

                                        }
                                        else
                                        {
                                            return true;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return processAppr;
        }

        /// <summary>
        /// Both warning menu handlers set _transactionType on the shared DefInstance before showing
        /// it, so the settings form opens for whichever type was set last; this one chooses
        /// Payables.
        /// </summary>
        void Mnu_SetOverSubcontractWarning_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.Payables;
            MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, 1);
        }

        void Mnu_SetOverPOWarning_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.PurchaseOrders;
            MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, 1);
        }
        private void Mnu_UseTaxExpenseAccountForInventory_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(UseTaxExpenseAccountForInventory.DefInstance, 1);
        }

        /// <summary>
        /// Deletes old paid or void payable invoices that have no job. It requires exclusive access
        /// and supervisor rights, a fiscal year list, and two confirmations before the removal runs
        /// inside one transaction.
        /// </summary>
        void Mnu_RemoveInvoices_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int numberOfRemovedRecords = 0;

            // Both the exclusive-access check and the supervisor check must pass; either failure
            // shows the same message and stops.
            if (!DatabaseConnection.singleton.ExclusiveAccess)
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
                return;
            }
            if (!Security.IsCurrentUserSupervisor)
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
                return;
            }

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The first entry of the returned list is used as the cutoff year in the prompts
                // and in the removal call. An empty list stops the task before any dialog appears.
                List<int> years = PeriodHelper.GetAvailableFiscalYears(connection, true);
                if (years.Count == 0)
                {
                    Messaging.MBMessageBox.mbMsgBox("Unable to continue. The fiscal year structure for the current books doesn't exist.");
                    return;
                }
                int yearPriorTo = years[0];

                bool doIt = false;
                // Date selection is turned off because the cutoff year is fixed. The result is
                // read before the form is disposed at the end of the using block.
                using (Forms.Common.RemoveRecords removeRecordsForm = new Forms.Common.RemoveRecords())
                {
                    removeRecordsForm.Text = "Remove Paid/Void Invoices";
                    removeRecordsForm.lblInstruction.Text = "This option will remove all payable invoices that are Paid or Void, have no Job#, and were posted and paid in fiscal year " + yearPriorTo.ToString() + " or earlier." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Reminder: You should have a backup of this company data before continuing.";
                    removeRecordsForm.HasDateSelection = false;
                    removeRecordsForm.ShowDialog(this);
                    doIt = (removeRecordsForm.DialogResult == DialogResult.OK);
                }

                if (doIt)
                {
                    // The second confirmation defaults to No, and answering No returns without
                    // removing anything.
                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have selected to remove all payable invoices that are Paid or Void, have no Job#, and were posted and paid in fiscal year "
                        + yearPriorTo.ToString() + " or earlier." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?",
                        (int) Interaction.MsgBoxStyle.YesNo + (int) Interaction.MsgBoxStyle.DefaultButton2) == MBMessageBox.mbNo)
                        return;

                    bool success = false;
                    using (BusinessLogic.ProgressIndicator progress = new BusinessLogic.ProgressIndicator(GlobalConstants.dpiFactor))
                    {
                        progress.ProgressTitle = "Removing Paid/Void Invoices with no Job#";
                        progress.StaticDescription = "Removing invoices...";
                        progress.CancelVisible = true;
                        try
                        {
                            // Commit is reached only if RemovePayableInvoices returns normally;
                            // the number of removed invoices comes back through the ref argument.
                            using (Transaction trans = connection.BeginTransaction())
                            {
                                ZalriRix.BusinessLogic.MaintenanceFunctions.RemovePayableInvoices(trans, progress, yearPriorTo, ref numberOfRemovedRecords);
                                trans.Commit();
                                success = true;
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            // A SQL exception is logged and shown, and success stays false, so no
                            // count message follows. Other exception types are not caught here.
                            Sage.Diagnostics.Log.Exception(ex);
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }

                    if (success)
                    {
                        // Shows a singular message for one invoice, a count for more than one, and
                        // the "no invoices" text for zero.
                        if (numberOfRemovedRecords > 0)
                        {
                            if (numberOfRemovedRecords == 1)
                            {
                                Messaging.MBMessageBox.mbMsgBox("One payable invoice removed.");
                            }
                            else
                            {
                                Messaging.MBMessageBox.mbMsgBox(numberOfRemovedRecords.ToString() + " payable invoices removed.");
                            }
                        }
                        else
                        {
                            Messaging.MBMessageBox.mbMsgBox("There were no payable invoices that could be removed.");
                        }
                    }
                }
                else
                {
                    // Cancelling the first dialog also shows the "no invoices could be removed"
                    // message.
                    Messaging.MBMessageBox.mbMsgBox("There were no payable invoices that could be removed.");
                }
            }
        }

        /// <summary>
        /// Asks once, when retention applies (RetRte above 0) and the amount in Text1[20] differs
        /// from lastCalculatedRetentionAmount. Yes sets userOverrodeRetentionAmount, so later calls
        /// skip the prompt. No puts the calculated amount back in the field. The flag is returned
        /// either way.
        /// </summary>
        private bool IsUserOverridingRetentionAmount()
        {
            if (!userOverrodeRetentionAmount && RetRte > 0)
            {
                if (MBString.Str_Num_Val(Text1[20].Text) != lastCalculatedRetentionAmount)
                {
                    if (Messaging.MBMessageBox.mbMsgBox("Reminder: You have overridden the retention amount. The program will no longer automatically calculate retention for this record.\n\n"
                            + "Do you want to continue?", (int)Interaction.MsgBoxStyle.YesNo) == (int)Interaction.MsgBoxResult.Yes)
                    {
                        userOverrodeRetentionAmount = true;
                    }
                    else
                    {
                        // Declining restores the formatted calculated amount, so the next call
                        // finds no difference and does not ask again.
                        Text1[20].Text = MBString.Str_Fmt_Cur(lastCalculatedRetentionAmount);
                    }
                }
            }
            return userOverrodeRetentionAmount;
        }

        /// <summary>
        /// Returns false only when the user answers No. After one Yes,
        /// hasElectedToSaveNewRecordWithVoidStatus stays true, and every later call returns true
        /// without showing the prompt.
        /// </summary>
        private bool ConfirmSavingNewRecordWithPaidStatus()
        {
            if (!hasElectedToSaveNewRecordWithVoidStatus)  // don't keep asking
            {
                if (Messaging.MBMessageBox.mbMsgBox("Reminder: Paid entries will not post to the general ledger or job costs.\n\n" +
                "Do you want to continue?", (int)Interaction.MsgBoxStyle.YesNo + (int)Interaction.MsgBoxStyle.Question) == (int)Interaction.MsgBoxResult.No)
                {
                    return false;
                }
                else
                {
                    hasElectedToSaveNewRecordWithVoidStatus = true;
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Space is passed to BlockKeyEntry first. If that marks the key handled, the hot-key
        /// processing is skipped; all other keys always go to DataControlHotKeyProcessor.
        /// </summary>
        private void Frm4_2_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }
            if (!eventArgs.Handled)
            {
                MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        /// <summary>
        /// Calls JobCostPurchaseOrder with the flag set to true, so the caller gets the string that
        /// Lgr_Cst_Pch returns in that mode.
        /// </summary>
        private string GetPODefaultGridString(Connection connection)
        {
            return JobCostPurchaseOrder(connection, true);
        }

        /// <summary>
        /// Builds the arguments from Text1 fields and calls Lgr_Cst_Pch according to product
        /// edition. labExtra and reimExtra are always 0. Editions other than UnitedStates and CAD
        /// make no call and return an empty string.
        /// </summary>
        string JobCostPurchaseOrder(Connection connection, bool getPODefaultGridString)
        {
            string defaultGridString = string.Empty;
            string inv = Text1[3].Text; // Invoice
            string date = Text1[7].Text; // transaction date
            string job = string.Empty;
            string phase = string.Empty;
            decimal labExtra = 0;
            decimal reimExtra = 0;
            string purchaseOrderNumber = string.Empty;

            if (Text1[6].Text != "")
            {
                job = Text1[6].Text;
            }
            if (Text1[8].Text != "")
            {
                phase = Text1[8].Text;
            }
            // The flag on PayCst is set before either Lgr_Cst_Pch call, which receives PayCst as
            // an argument.
            PayCst._parentHasPOSubcontract = true;
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.UnitedStates)
            {
                defaultGridString = MasterBuilder.Posting.LedgerProcessor.Lgr_Cst_Pch(connection, Grid1, PayCst, phase, date, inv, job, reimExtra, labExtra, 14, 7, 0, getPODefaultGridString);
            }
            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.CAD)
            {
                // The CAD edition passes 0 in this argument position when the tax code number in
                // Text1[60] has a QST paid account, and 12 when it does not; the UnitedStates
                // edition always passes 0.
                bool hasQsTPaidAccountOnCanSalesTax = BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, (int)MBString.Str_Num_Val(Text1[60].Text));
                if (hasQsTPaidAccountOnCanSalesTax)
                {
                    defaultGridString = MasterBuilder.Posting.LedgerProcessor.Lgr_Cst_Pch(connection, Grid1, PayCst, phase, date, inv, job, reimExtra, labExtra, 14, 7, 0, getPODefaultGridString);
                }
                else
                {
                    defaultGridString = MasterBuilder.Posting.LedgerProcessor.Lgr_Cst_Pch(connection, Grid1, PayCst, phase, date, inv, job, reimExtra, labExtra, 14, 7, 12, getPODefaultGridString);
                }
            }

            return defaultGridString;
        }

        private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            var index = 0;
            // IndexOf gives -1 for a sender outside Text1, which matches no case and does nothing.
            index = Array.IndexOf(Text1, eventSender);
            switch (index)
            {
                // Synchronize the data for the Deprecated fields on the Details Tab with 
                // the renamed fields on the Configuration Information Tab (in VB6 these
                // field were in the footer at the end of the page).
                case 16:
                case 19:
                case 21:
                case 24:
                case 26:
                    SyncFooterFields(SyncDirection.UsaToCanada); // Deprecated 
                    break;
                // Synchronize the data the renamed fields on the Configuration Information Tab with
                // the Deprecated fields on the Details Tab (in VB6 these field were in the
                // footer at the end of the page).
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                    SyncFooterFields(SyncDirection.CanadaToUsa); // Sales Taxes 
                    break;
            }
        }

        /// <summary>
        /// The pairs are 19 and 52, 21 and 48, 24 and 49, 26 and 50, and 16 and 51. Both branches
        /// must keep the same pairing, or edits will be copied into the wrong field.
        /// </summary>
        private void SyncFooterFields(SyncDirection syncDirection)
        {
            // Move the updated field values to
            // Configuration Information (good place to
            // look in CAD)
            if (syncDirection == SyncDirection.UsaToCanada)
            {
                Text1[52].Text = Text1[19].Text;
                Text1[48].Text = Text1[21].Text;
                Text1[49].Text = Text1[24].Text;
                Text1[50].Text = Text1[26].Text;
                Text1[51].Text = Text1[16].Text;
            }
            // Move the updated field values to the Details
            // tab (in case someone runs a report)
            else if (syncDirection == SyncDirection.CanadaToUsa)
            {
                Text1[19].Text = Text1[52].Text;
                Text1[21].Text = Text1[48].Text;
                Text1[24].Text = Text1[49].Text;
                Text1[26].Text = Text1[50].Text;
                Text1[16].Text = Text1[51].Text;
            }
        }

        private void Grid1_MouseUp(object sender, MouseEventArgs e)
        {
            // Column 27 holds the related invoice sequence that the holdback loader writes, so a
            // selection reaching it or beyond is pulled back to column 26.
            if (Grid1.ColSel >= 27)
            {
                Grid1.ColSel = 26; // dont let the user click on any hidden columns
            }
        }

        /// <summary>
        /// Adds all three types, including Holdback, and enables the list without changing the
        /// selection.
        /// </summary>
        private void LoadAllInvoiceTypes()
        {
            PayInvCmb[2].Items.Clear();
            PayInvCmb[2].Items.Add("1 - Contract");
            PayInvCmb[2].Items.Add("2 - Memo");
            PayInvCmb[2].Items.Add("3 - Holdback");
            PayInvCmb[2].Enabled = true;
        }

        private void LoadStandardInvoiceTypes(bool setToCurrentValue = true)
        {
            int currentValue = 0;
            // The current selection is kept only when it is Contract, Memo or none (-1); a
            // Holdback selection at index 2 would not exist after the list is rebuilt, so it falls
            // back to index 0.
            if (PayInvCmb[2].SelectedIndex < 2)
            {
                currentValue = PayInvCmb[2].SelectedIndex;
            }

            PayInvCmb[2].Items.Clear();
            PayInvCmb[2].Items.Add("1 - Contract");
            PayInvCmb[2].Items.Add("2 - Memo");
            PayInvCmb[2].Enabled = true;

            if (setToCurrentValue)
                PayInvCmb[2].SelectedIndex = currentValue;
        }

        /// <summary>
        /// Leaves Holdback as the only item, selects it and disables the list, so the type cannot
        /// be changed for this billing.
        /// </summary>
        private void SetInvoiceTypeToHoldbackBilling()
        {
            PayInvCmb[2].Items.Clear();
            PayInvCmb[2].Items.Add("3 - Holdback");
            PayInvCmb[2].SelectedIndex = 0;
            PayInvCmb[2].Enabled = false;
        }

        /// <summary>
        /// Stops if the menu item's Tag names a restricted action. It then checks the holdback
        /// payable account, clears the displayed record and grid with confirmations, and loads the
        /// rows chosen in the HoldbackBilling dialog into Grid1. Finally it resets header fields,
        /// defaults, column visibility, totals and menu commands for a holdback bill.
        /// </summary>
        private void Mnu_EnterHoldbackInvoice_Click(System.Object sender, System.EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)sender).Tag != null && MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()) == true)
            {
                return;
            }

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string apNumber = Text1[5].Text;      // AP supplier number
                string jobNumber = Text1[6].Text;     // job
                // The holdback payable account comes from the ap_hld column of lgrset, read with
                // empty key arguments. An account that fails VerifyPostingAccount stops the whole
                // action.
                decimal holdbackPayableAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ap_hld", "", ""));

                if (!BusinessLogic.GL.VerifyPostingAccount(connection, holdbackPayableAccount, 0, "Holdback Payable", "holdback amount"))
                {
                    return;
                }

                // A non-empty Text1[0] means a record is displayed; New_Rcd clears it only after
                // the user agrees.
                if (Text1[0].Text.Length > 0)
                {
                    if (Messaging.MBMessageBox.mbMsgBox("To create a holdback billing the displayed record needs to first be cleared.\n\nDo you want to continue?",
                        (int)Interaction.MsgBoxStyle.YesNo + (int)Interaction.MsgBoxStyle.Question) == (int)Interaction.MsgBoxResult.No)
                    {
                        return;
                    }
                    New_Rcd(connection);
                }

                // The prompt appears only when the grid has data. Clr_Grd runs in both cases, so
                // the grid is always emptied before loading.
                if (MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1) > 0 && Messaging.MBMessageBox.mbMsgBox("To create a holdback billing the grid needs to first be cleared of all data and any changes will be lost.\n\nDo you want to continue?",
                    (int)Interaction.MsgBoxStyle.YesNo + (int)Interaction.MsgBoxStyle.Question) == (int)Interaction.MsgBoxResult.No)
                {
                    return;
                }
                MasterBuilder.UIManagement.GridManager.Clr_Grd(this.Grid1);

                using (var holdbackBillingForm = new ZalriRix.MasterBuilder.Forms.Common.HoldbackBilling())
                {
                    holdbackBillingForm.ConfigureForPayables = true;
                    holdbackBillingForm.VendorValue = apNumber;
                    holdbackBillingForm.JobValue = jobNumber;
                    holdbackBillingForm.ShowDialog();
                    if (holdbackBillingForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        // Redraw stays off while rows are written and is turned back on after
                        // totals are calculated.
                        this.Grid1.Redraw = false;

                        string taxCode = string.Empty;
                        string holdbackInvoices = holdbackBillingForm.ReturnBillingInfo;
                        int gridRow = 1;
                        // Each line of the dialog result, split on CrtLnf, fills one grid row. Its
                        // tab-separated fields are read in order: sequence, two invoice parts,
                        // then amount.
                        while (holdbackInvoices.Length > 0)
                        {
                            string holdbackInvoice = MBString.Str_Nxt_Str(1, ref holdbackInvoices, GlobalConstants.CrtLnf);  // replicate VB6 logic
                            Grid1.set_TextMatrix(gridRow, 27, MBString.Str_Nxt_Stx(ref holdbackInvoice, "\t"));
                            // The two fields are joined as "INV#: first - second" in column 2.
                            string invoiceInfo = "INV#: " + MBString.Str_Nxt_Stx(ref holdbackInvoice, "\t") + " - " + MBString.Str_Nxt_Stx(ref holdbackInvoice, "\t");
                            Grid1.set_TextMatrix(gridRow, 2, invoiceInfo);
                            decimal amountBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref holdbackInvoice, "\t"));
                            // The sign goes into column 5 and the amount into column 6 as a
                            // positive value. For example, -250 gives "-1.0000" and the formatted
                            // 250.
                            if (amountBilled < 0)
                            {
                                Grid1.set_TextMatrix(gridRow, 5, "-1.0000");
                                Grid1.set_TextMatrix(gridRow, 6, MBString.Str_Fmt_Cur(Math.Abs(amountBilled)));
                            }
                            else
                            {
                                Grid1.set_TextMatrix(gridRow, 5, "1.0000");
                                Grid1.set_TextMatrix(gridRow, 6, MBString.Str_Fmt_Cur(amountBilled));
                            }

                            // Every loaded row is charged to the holdback payable account read
                            // above.
                            Grid1.set_TextMatrix(gridRow, 14, holdbackPayableAccount.ToString());

                            // The sequence in column 27 is used as a recnum in acpinv to find that
                            // invoice's tax code, and the description is then read from ca_tax.
                            decimal uniqueSequence = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 27));
                            if(uniqueSequence > 0)
                            {
                                int recNumberOfTaxCode = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "taxcde", uniqueSequence.ToString(), "recnum"));
                                string taxCodeDescription = MiddleMan.GetField(connection, "ca_tax", "dscrpt", recNumberOfTaxCode.ToString(), "recnum");
                                if (taxCodeDescription.Length > 0)
                                {
                                    // taxCode keeps the last code found across all rows, and that
                                    // value is copied into Text1[60] after the loop.
                                    taxCode = recNumberOfTaxCode + " - " + taxCodeDescription;
                                    Grid1.set_TextMatrix(gridRow, 10, taxCode);
                                }
                            }

                            gridRow++;
                            // Keeps one spare row after the last filled row. For example, after
                            // row 3 is filled gridRow is 4 and Rows grows to at least 5.
                            if (Grid1.Rows < gridRow + 1)
                            {
                                Grid1.Rows = gridRow + 1;
                            }
                        }
                        Grid1.RenumberRowHeaders(1);

                        // The edit definition is the grid's Tag with "apivln.taxcde," removed,
                        // which takes the tax code column out of the edit definition passed to
                        // Grd_Set_Edt.
                        string gridDef = Grid1.Tag.ToString();
                        string ntyGrdReb = gridDef.Replace("apivln.taxcde,", "");
                        MasterBuilder.UIManagement.GridManager.Grd_Set_Edt(this.Grid1, ntyGrdReb);

                        Text1[5].Text = holdbackBillingForm.VendorValue;
                        Text1[6].Text = holdbackBillingForm.JobValue;
                        Text1[8].Text = string.Empty;    // guarantee phase is zero since no phase validation happened
                        // Set Background color (without security)
                        Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                        Text1[3].Text = string.Empty;  // must be entered manually by user in case of duplicate entry error message
                                                       // Set Background color (without security)
                        Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                        Text1[4].Text = string.Empty;
                        // Set Background color (without security)
                        Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                        // Shows the tax code carried over from the loop, or an empty string when
                        // no row had a code with a description.
                        Text1[60].Text = taxCode;
                        // Set Background color (without security)
                        Text1[60].BackColor = Text1[60].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                        SetInvoiceTypeToHoldbackBilling();

                        // The description is filled only when the user has not already entered
                        // one.
                        if (Text1[7].Text.Length == 0)
                        {
                            Text1[7].Text = "Holdback Billing";
                        }

                        // Vendor and job defaults are loaded after Text1[5] and Text1[6] are set
                        // from the dialog, so they use the values that were returned.
                        GetVndDft(connection);
                        Get_Job_Defaults(connection);
                        // set invisible columns for a holdback billing bill
                        SetPartColumnsVisible(false);
                        SetQuantityPriceAndTotalColumnsVisible(false);
                        SetHoldbackColumnVisible(false);
                        SetAccountColumnsVisible(false);
                        SetTaxAmountColumnsVisible(connection);

                        MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
                        Ttl_Clc(connection);

                        this.Grid1.Redraw = true;

                        // Copy, paste, templates, related records, manufacturing details and
                        // auto-cost are disabled for the holdback bill in both the menu and the
                        // toolbar.
                        Mnu_Copy.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnCopy", false);
                        Mnu_Paste.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                        Mnu_SaveTmpl.Enabled = false;
                        Mnu_Template.Enabled = false;
                        Mnu_ViewRelatedRecords.Enabled = false;
                        Mnu_ManfactDetails.Enabled = false;
                        Mnu_AutoCost.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnSaveAutoCost", false);

                        // A fresh dictionary is created, so no debit accounts from an earlier
                        // holdback bill are carried over.
                        holdbackBillUserSpecifiedDebitAccounts = new Dictionary<decimal, string>();

                        MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);   // Jump to the invoice field (usually)
                    }
                }
            }
        }

        /// <summary>
        /// Only for holdback bills: rows whose columns 2, 5 and 6 are all empty have column 27
        /// cleared, so a blank row keeps no related invoice sequence.
        /// </summary>
        private void ClearRelatedInvoiceRecordNumberInGrid()
        {
            if (IsRecordHoldbackBill)
            {
                for (int gridRow = 1; gridRow < Grid1.Rows; gridRow++)
                {
                    // In VB6, they were looking for a value equal to zero, but in C++ the query returns an empty value
                    if (Grid1.get_TextMatrix(gridRow, 2).Length == 0 && Grid1.get_TextMatrix(gridRow, 5).Length == 0 && Grid1.get_TextMatrix(gridRow, 6).Length == 0)
                    {
                        Grid1.set_TextMatrix(gridRow, 27, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Fixes the flags at verifying true, posting false and voiding false, and passes the
        /// posting period and year through.
        /// </summary>
        private bool VerifyRelatedRecordsForHoldbackBilling(NorveTor.SQL.Connection connection, int postingPeriod, int postingYear)
        {
            bool isVerifying = true;
            bool isPosting = false;
            bool isVoiding = false;
            //So that we are always passing the right sequence of arguments
            bool result = this.VerifyOrUpdateRelatedRecordsForHoldbackBilling(connection, isVerifying, isPosting, isVoiding, postingPeriod, postingYear);
            return result;
        }

        /// <summary>
        /// Fixes verifying false and posting true, and runs inside the caller's transaction with
        /// period and year set to 0.
        /// </summary>
        private void UpdateRelatedRecordsForHoldbackBilling(Transaction transaction, bool isVoiding)
        {
            bool isVerifying = false;
            bool isPosting = true;
            //So that we are always passing the right sequence of arguments
            VerifyOrUpdateRelatedRecordsForHoldbackBilling(transaction, isVerifying, isPosting, isVoiding, 0, 0);
        }

        /// <summary>
        /// Opens its own transaction around the transaction-based overload. If that overload
        /// throws, Commit is skipped and the exception propagates.
        /// </summary>
        private bool VerifyOrUpdateRelatedRecordsForHoldbackBilling(Connection connection, bool isVerifying, bool isPosting, bool isVoiding, int postingPeriod, int postingYear)
        {
            bool processAppr = false;
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                processAppr = VerifyOrUpdateRelatedRecordsForHoldbackBilling(transaction, isVerifying, isPosting, isVoiding, postingPeriod, postingYear);
                transaction.Commit();
            }
            return processAppr;
        }
    }
}
