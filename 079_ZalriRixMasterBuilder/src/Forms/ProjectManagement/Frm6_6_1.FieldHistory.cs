using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Enums;
using ZalriRix.BusinessObjects.ProjectManagement;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.DataTypes;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Companies;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.ReportParameterScreens;
using ZalriRix.MasterBuilder.Forms.ItemInventory;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PostingProgram;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UserMessages;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic.CloudMailServices;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_6_1 : VbxForm
	{
        private void Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string key = string.Empty;
            string secondaryAutoCloseKey = string.Empty;
            string noreturn = string.Empty;

            // Only supervisors may change this company-wide setting. The check runs before the
            // menu state is toggled, so a refused click leaves the check mark as it was.
            if (!Security.IsCurrentUserSupervisor)
            {
                noreturn = "Company administrator rights are required to save changes to this information!";
                MBMessageBox.mbMsgBox(noreturn, MBMessageBox._Icons.mbInformation, "");
                return;
            }
            Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero.Checked = !Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero.Checked;

            key = "M6M6M1AutCls";
            key = MBString.Str_Pad_Wrd(key, 150, false);

            secondaryAutoCloseKey = "M6M6M1AutClsQuantitiesEqualZero";
            secondaryAutoCloseKey = MBString.Str_Pad_Wrd(secondaryAutoCloseKey, 150, false).ToUpper();

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction cmd = connection.BeginTransaction())
                    {
                        // The menu check state was already toggled, so the new value is stored as
                        // its bool text. The setting row is found by its padded 150-character
                        // name.
                        MiddleMan.IsUpdatedRecord(cmd, "MscTbl", "dtalin", Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero.Checked.ToString(), key, "dtanme");
                        // The two auto-close rules are mutually exclusive. Turning this one on
                        // also clears the quantities rule in the same transaction, so both rows
                        // commit together or not at all.
                        if (Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero.Checked)
                        {
                            MiddleMan.IsUpdatedRecord(cmd, "MscTbl", "dtalin", false.ToString(), secondaryAutoCloseKey, "dtanme");
                            Mnu_AutoCloseWhenAllQuantitiesEqualZero.Checked = false;
                        }
                        cmd.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }//end Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero_Click()

        private void Mnu_AutoCloseWhenAllQuantitiesEqualZero_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string secondaryAutoCloseKey = string.Empty;
            string primaryAutoCloseKey = string.Empty;
            string noreturn = string.Empty;

            if (!Security.IsCurrentUserSupervisor)
            {
                noreturn = "Company administrator rights are required to save changes to this information!";
                MBMessageBox.mbMsgBox(noreturn, MBMessageBox._Icons.mbInformation, "");
                return;
            }
            Mnu_AutoCloseWhenAllQuantitiesEqualZero.Checked = !Mnu_AutoCloseWhenAllQuantitiesEqualZero.Checked;

            secondaryAutoCloseKey = "M6M6M1AutClsQuantitiesEqualZero";
            secondaryAutoCloseKey = MBString.Str_Pad_Wrd(secondaryAutoCloseKey, 150, false);

            primaryAutoCloseKey = "M6M6M1AutCls";
            primaryAutoCloseKey = MBString.Str_Pad_Wrd(primaryAutoCloseKey, 150, false).ToUpper();

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction cmd = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(cmd, "MscTbl", "dtalin", Mnu_AutoCloseWhenAllQuantitiesEqualZero.Checked.ToString(), secondaryAutoCloseKey, "dtanme");
                        // This mirrors the balance rule handler: enabling this rule clears the
                        // balance rule in the same transaction and unchecks its menu item.
                        if (Mnu_AutoCloseWhenAllQuantitiesEqualZero.Checked)
                        {
                            MiddleMan.IsUpdatedRecord(cmd, "MscTbl", "dtalin", false.ToString(), primaryAutoCloseKey, "dtanme");
                            Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero.Checked = false;
                        }
                        cmd.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }//end Mnu_AutoCloseWhenAllQuantitiesEqualZero_Click()

        private void Mnu_UserDefinedFields_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ShowCustomFieldsScreen(false, true);
        }//end Mnu_UserDefinedFields_Click()

        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            // Custom field data is loaded lazily, the first time it is needed for the displayed
            // reference.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, Str_Num_Val(Text1[0].Text));
            }

            // If nothing is still loaded after populating, no custom fields are defined yet. A
            // supervisor is taken to the definition screen; anyone else only gets the security
            // message.
            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
                    // Defining a field must not count as an unsaved record change, because
                    // IsRecordChanged also reads this flag.
                    _udfMan.Changes = false;
                } 
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = IsShowingSecurity;
                _udfMan.IsParentModal = Modal;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    // An already visible bolted window is refreshed in place. When forceRedisplay
                    // is set, it is closed and rebuilt as a new modeless window owned by this
                    // form.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        customFields.PopulateEntries();
                    }
                    else
                    {
                        if (customFields != null)
                        {
                            customFields.Close();
                        }
                        customFields = null;
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    //Make sure that the parent form is focused, so that clicking on toolbar buttons does not prompt about unsaved changes
                    this.Focus();
                }
                else
                {
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
                }
            }
        }  //end ShowCustomFieldsScreen()

        private bool IsValidAccountAndCostType(Connection connection)
        {
            Boolean isValid = true;
            // Validation runs only when the ledger requires cost types on expense accounts.
            // Otherwise it always returns true.
            if (LedgerProps.RequireCostTypeOnExpenseAccount == 1)
            {
                StringBuilder warningSB = new StringBuilder();

                //determine if any rows on this PO are missing the cost type required for its expense account
                List<decimal> accountsMissingCostType = new List<decimal>();
                Dictionary<int,decimal> rowsWithWrongCostType = new Dictionary<int,decimal>();

                // Grid rows are checked from 1 through the last used row. Column 18 holds the
                // account record number and column 15 holds the row's cost type.
                for (int row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
                {
                    //accounts are 1 based in database, 0 means no account
                    decimal currentAccountNumber = Str_Num_Val(Grid1.get_TextMatrix(row, 18));

                    if (currentAccountNumber > decimal.Zero)
                    {

                        //acttyp is account type
                        //csttyp is the foreign key (field) to a cost type code in csttyp table

                        //query to get account type, and cost type in order to validate cost type expectations
                        string queryResults = MiddleMan.GetField(connection, "lgract", "acttyp,csttyp", currentAccountNumber.ToString(), "recnum");

                        // The fields come back tab-separated in the order requested, so account
                        // type is read first and cost type second.
                        int currentAccountType = (int)Str_Num_Val(Str_Nxt_Stx(ref queryResults, GlobalConstants.CrtTab));
                        int currentAccountCostType = (int)Str_Num_Val(Str_Nxt_Stx(ref queryResults, GlobalConstants.CrtTab));

                        // Only cost of sales and expense accounts are checked; other account types
                        // are skipped.
                        if (currentAccountType == 3 || currentAccountType == 13) //3=cost of sales and 13=expense
                        {
                            // row may have a cost type that is not required by the account
                            // or it might have the wrong cost type
                            int currentRowCostType = (int)Str_Num_Val(Grid1.get_TextMatrix(row, 15));

                            // An account with no cost type assigned is collected once, however
                            // many rows use it.
                            if (currentAccountCostType == 0)
                            {
                                //expense account does not have the required cost type
                                if (!accountsMissingCostType.Contains(currentAccountNumber))
                                {
                                    //if an account is used multiple times,
                                    //it only needs to be listed once
                                    accountsMissingCostType.Add(currentAccountNumber);
                                }
                            }
                            else
                            {
                                //the account has a cost type requirement that may or may not 
                                //match the value currently on the grid
                                if (currentRowCostType > 0 && currentAccountCostType != currentRowCostType)
                                {
                                    // Each row number is visited once, so Add cannot hit a
                                    // duplicate key.
                                    rowsWithWrongCostType.Add(row, currentAccountNumber);
                                }
                            }
                        }
                    }
                }//for each row on the PO Grid

                // There are two separate prompts, and answering No to either one stops the save.
                // The method returns true only if every prompt shown is answered Yes or none is
                // needed.
                if (accountsMissingCostType.Count > 0)
                {
                    warningSB.Append("The following expense account(s) in the grid " +
                        "are missing the required Cost Type assignment in 1-7 General Ledger Accounts:");

                    warningSB.Append(GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);

                    foreach (decimal key in accountsMissingCostType)
                    {
                        //create list of bullets
                        string accountDescription = MiddleMan.GetField(connection, "lgract", "shtnme", key.ToString(), "recnum");
                        warningSB.Append(key.ToString() + @" - " + accountDescription + GlobalConstants.CrtLnf);
                    }

                    warningSB.Append("\r\n\r\nDo you want to save anyway?");

                    using (ScrollableMessage message =
                        new ScrollableMessage(
                            GateKeeper.FullProdName,                            
                            DatabaseConnection.singleton.Database,
                            GlobalConstants.dpiFactor))
                    {
                        if (message.Show(warningSB.ToString(), ScrollableMessage.MsgBoxIcon.mbxExclamation, ScrollableMessage.MsgBoxButtons.mbxYesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }

                if (rowsWithWrongCostType.Count > 0)
                {
                    // The same builder is reused, so the first warning's text must be cleared
                    // first.
                    warningSB.Clear();
                    warningSB.Append("The following row(s) in the grid have the wrong Cost Type " +
                        "compared to the Account's cost type assignment:");

                    warningSB.Append(GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);

                    foreach (KeyValuePair<int, decimal> rowAccount in rowsWithWrongCostType)
                    {
                        // Retrieve multiple fields at once
                        string query = MiddleMan.GetField(connection, @"lgract", @"shtnme,csttyp", 
                            rowAccount.Value.ToString(), "recnum");

                        // Short name and cost type are read in the order they were requested.
                        string accountDescription = Str_Nxt_Stx(ref query, GlobalConstants.CrtTab);
                        int accountCostType = (int)Str_Num_Val(Str_Nxt_Stx(ref query, GlobalConstants.CrtTab));

                        string accountCostTypeDescription = MiddleMan.GetField(connection, "csttyp", "typnme", accountCostType.ToString(), "recnum");

                        //csttyp is the table
                        //recnum is the FK that is received from the account number

                        //now retrieve the cost type from the row on the grid (where the wrong cost type was found)
                        int rowCostType = (int)Str_Num_Val(Grid1.get_TextMatrix(rowAccount.Key, 15));
                        string rowCostTypeDescription = MiddleMan.GetField(connection, "csttyp", "typnme", rowCostType.ToString(), "recnum");

                        warningSB.Append(@"Row: " + rowAccount.Key + "   Cost Type: " + rowCostTypeDescription
                            + @"   Account's assigned Cost Type: " + accountCostTypeDescription + GlobalConstants.CrtLnf);
                    }

                    warningSB.Append("\r\n\r\nDo you want to save anyway?");

                    using (ScrollableMessage message =
                        new ScrollableMessage(
                            GateKeeper.FullProdName,                            
                            DatabaseConnection.singleton.Database,
                            GlobalConstants.dpiFactor))
                    {
                        if (message.Show(warningSB.ToString(), ScrollableMessage.MsgBoxIcon.mbxExclamation, ScrollableMessage.MsgBoxButtons.mbxYesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }

            }
            return isValid;

        }//end IsValidAccountAndCostType()

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            //if we received the focus with the tab key, then set the focus on the next tab order field
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }//end ImportantNotes_VisibleChanged()

        private void DisplayImportantNote(string existingNotes = "")
        {
            //if there is no note, there is no display
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string displayNote = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            //Display the important note if found
            if (!string.IsNullOrEmpty(displayNote))
            {
                ImportantNotes.SetText(displayNote);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }//end DisplayImportantNote()

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            //Gather Transaction History
            decimal reference = Str_Num_Val(Text1[0].Text);

            // History is gathered for the header table and for every child table under the same
            // reference. The combined list is unsorted until the sortable list is built.
            List<AuditRecord> history = RecordHistory.GetCompleteHistoryForRecord("pchord", reference);

            List<string> childTables = DataDefs.GetChildTables("pchord");
            foreach (string childTable in childTables)
            {
                history.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, reference));
            }
            SortableBindingList<AuditRecord> SortedHistory = new SortableBindingList<AuditRecord>(history);
            RecordHistory.DisplayRecordHistory(SortedHistory, "History for Purchase Order " + Text1[0].Text, this);
        }//end Mnu_ViewRecordHistory_Click()

        private void Mnu_ViewFieldHistory_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The handler reads Checked as the requested new state: checked means turn history
            // mode on, and unchecked means turn it off.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    //Turn off Security, can't both at the same time
                    Mnu_ViewSecurity.PerformClick();
                }

                //Make sure the View History Mode is on, tied to the unsaved changes message

                //NOTE - IsRecordChanged returns 0 if no unsaved changes
                //       IsRecordChanged returns -1 if there are unsaved changes
                if (IsRecordChanged() != 0)
                {
                    DialogResult unsavedChangesReply = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox._Buttons.mbYesNoCancel);

                    if (unsavedChangesReply == DialogResult.Yes)
                    {
                        //Save the record
                        decimal reference = Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        
                        //the record was just saved and therefore is no longer "new" - so no w we can turn on the view mode indicator 
                        // this indicator will work once this variable is set to true
                        Mnu_ViewFieldHistory.Checked = true;

                        //Redisplay the record, after the save
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The record is redisplayed after saving so the screen shows the
                            // stored values the history refers to.
                            Dsp_Rcd(connection, reference);
                        }
                    }//User elected to save - and then view the record history
                    else if (unsavedChangesReply == DialogResult.No)
                    {
                        //Reload the record, without saving the changes
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Redisplaying the stored record discards the unsaved edits before
                            // history is shown.
                            Dsp_Rcd(connection, Str_Num_Val(Text1[0].Text));
                        }
                    }//User elected to discard changes, reload the record and then display the field history indicators
                    else
                    {
                        // User pressed cancel button, do not proceed to view field history mode
                        // Set the check mark back off
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }//end check for unsavedChanges
                else if (sortedEditableGridWithLineNum)
                {
                    //We need to determine if the grid is showing in an order not equal to the database order by line number

                    DialogResult sortedGridReply = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, MBMessageBox._Buttons.mbYesNo);

                    if (sortedGridReply == DialogResult.Yes)
                    {
                        //Redisplay the record, to put data back in correct order
                        decimal reference = Str_Num_Val(Text1[0].Text);
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, reference);
                        }
                    }
                    else if (sortedGridReply == DialogResult.No)
                    {
                        // Set the check mark back off
                        Mnu_ViewFieldHistory.Checked = false;
                        return;

                    }
                }
                
                //Start process to enable Field History View Mode
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();

                // support user defined forms
                _udfMan.IsShowingFieldHistory = true;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.IsShowingFieldHistory = true;
                        customFields.SetFieldHistoryIndicators();
                    }
                }


            }
            else
            {
                //Turn OFF Field History View Mode
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.IsShowingFieldHistory = false;
                    }
                }

                //Redisplay the record, to turn off the field history mode
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, Str_Num_Val(Text1[0].Text));
                }
            }//end conditional check whether to turn ON or OFF the field history view

        }//end Mnu_ViewFieldHistory_Click()

        /// <summary>
        /// Set the field history indicators for the controls on this form
        /// This was moved to a standard method as it is needed by other forms
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            // Redraw is suspended so the grid repaints once rather than for every flagged cell.
            Grid1.Redraw = false;
            if (IsShowingFieldHistory)
            {
                decimal reference = Str_Num_Val(Text1[0].Text);

                //Header Record
                DateTime fieldChangeDateTime;
                headerHistories = RecordHistory.GetFieldChangesForRecord("pchord", reference, out fieldChangeDateTime);
                _udfMan.ParentRecordCreationTime = fieldChangeDateTime;

                //Detail Records
                //Need to Allow a little more wiggle room when getting Line Items - I.E. use a small time buffer
                //Because when we add a child, it does not get added to the same transaction as the Parent
                //Adding the Child occurs afterwards - so if we get the creation time of the Parent, and then 
                //do a get first and last, to set a time interval to get the children, we will miss any children that
                //were added to the record after initial save, or record adds
                gridHistories = RecordHistory.GetFieldChangesForChildRecords("pcorln", reference,
                    fieldChangeDateTime.AddMinutes(1));

                //If we have multiple tables represented in a grid, then create list of grid fields
                //This can be null if there is only one table involved
                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
            }//end IsShowingFieldHistory
            else
            {
                //Turning off History Viewing
                gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }
            Grid1.Redraw = true;
        }//end SetFieldHistoryIndicators()

        private void Frm6_6_1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
        }//end Frm6_6_1_KeyPress()

        //This logic is needed in the event we are in the grid (sortedEditableGridWithLineNum is true)
        //Normally process this in the Form's method, so the event handlers have access to those methods
        //However, the T_Text_Box gets a keydown, and so this is another way to get this to work
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            //Block keyboard entry while in field history mode - so you cannot update the record
            //Allow a jump to the reference field, to change screens
            if (IsShowingFieldHistory && (ActiveControl != Text1[0] && KeyAscii != 123))
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox._Buttons.mbYesNo) == (int)DialogResult.Yes)
                    {
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                }
                // Returning true marks the key as handled, so it never reaches the control.
                return true;
            }

            //Alt+v will take the focus and blow up the screen
            if (IsShowingSecurity && (ActiveControl != Text1[0] && KeyAscii != 118))
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: " +
                        "Entry cannot be done while viewing security.\n\nDo you want " +
                        "to exit this mode and return to normal entry mode?",
                        MBMessageBox._Buttons.mbYesNo) == (int)DialogResult.Yes)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }

            return false;
        }//end BlockKeyEntry()

        private void RefreshCustomFields()
        {
            // The fields are populated on demand. The parent record is updated only if fields
            // exist after that, so a company with no custom fields does nothing here.
            if (_udfMan.UDFData.Count == 0)
            {
                // fields were not visited yet
                _udfMan.Populate(ThsFle, Str_Num_Val(Text1[0].Text));
            }
            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(Str_Num_Val(Text1[0].Text));
            }
        }//end RefreshCustomFields()

        private int IsRecordChanged()
        {
            // Custom field edits count as record changes. The result is -1 when anything is
            // unsaved and 0 when nothing is.
            if (Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }//end IsRecordChanged()


        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Whether the notes box had focus is recorded before a key can hide it. VisibleChanged
            // then uses this to move focus onward.
            focusOnImportantNotes = ActiveControl == ImportantNotes;

            if (ImportantNotes.Visible)
            {
                // Return and Escape only dismiss the notes box. Returning true keeps the key from
                // also triggering the form's default action.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// When the bolted custom fields window is the active form, a click on this form's toolbar
        /// or menu arrives here as WM_PARENTNOTIFY instead of reaching the control. The click is
        /// replayed on the matching item and the message is then swallowed, so base handling never
        /// sees it.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (_udfMan.IsBoltedEntryScreen &&
                customFields != null && customFields.Visible &&
                m.Msg == WM_PARENTNOTIFY)
            {
                // This only applies when another form is active. When this form is already active,
                // the toolbar receives the click normally and nothing is replayed.
                if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
                {
                    Point screenPoint = new Point(
                        Cursor.Position.X, Cursor.Position.Y);
                    Point parentPoint = this.PointToClient(screenPoint);
                    Control toolStripContainer =
                        this.GetChildAtPoint(parentPoint);
                    Point containerPoint;
                    if (toolStripContainer is MBToolBar)
                    {
                        MBToolBar tlbContainer =
                            toolStripContainer as MBToolBar;
                        containerPoint = tlbContainer.PointToClient(screenPoint);

                        // iterate over command buttons in the toolbar container
                        foreach (Object toolItem in tlbContainer.toolStrip_CommandButtons.Items)
                        {
                            if (toolItem is ToolStripButton)
                            {
                                ToolStripButton tlbItem = toolItem as ToolStripButton;
                                // Item bounds are relative to the command strip, while
                                // containerPoint is relative to the toolbar. The strip's Left
                                // offset is added so both use the same origin.
                                Rectangle tlbItemRect = new System.Drawing.Rectangle(
                                    tlbItem.Bounds.X + tlbContainer.toolStrip_CommandButtons.Left, tlbItem.Bounds.Y, tlbItem.Bounds.Width, tlbItem.Bounds.Height);
                                if (tlbItem != null && tlbItemRect.Contains(containerPoint))
                                {
                                    // the click is in the primary menu command strip
                                    mouse_event(6/*MOUSEEVENTF_LEFTDOWN+MOUSEEVENTF_LEFTUP*/, (uint)containerPoint.X, (uint)containerPoint.Y, 0, 0);
                                    return;
                                }
                            }
                        } // commmand buttons
                        // iterate over data buttons
                        foreach (Object toolItem in tlbContainer.toolStrip_DataControl.Items)
                        {
                            if (toolItem is ToolStripButton)
                            {
                                ToolStripButton tlbItem = toolItem as ToolStripButton;
                                if (tlbItem.Bounds.Contains(containerPoint))
                                {
                                    // the click is in the data control strip
                                    mouse_event(6/*MOUSEEVENTF_LEFTDOWN+MOUSEEVENTF_LEFTUP*/, (uint)containerPoint.X, (uint)containerPoint.Y, 0, 0);
                                    return;
                                }
                            }
                        } // data buttons

                    } // MBToolBar
                    else if (toolStripContainer is MenuStrip)
                    {
                        MenuStrip tlbContainer =
                            toolStripContainer as MenuStrip;
                        containerPoint = tlbContainer.PointToClient(screenPoint);

                        // iterate over the items in the menu strip
                        foreach (Object toolItem in tlbContainer.Items)
                        {
                            if (toolItem is ToolStripMenuItem)
                            {
                                ToolStripMenuItem tlbItem = toolItem as ToolStripMenuItem;
                                if (tlbItem.Bounds.Contains(containerPoint))
                                {
                                    // Top-level menu items with children are opened rather than
                                    // clicked, because clicking a parent item has no command of
                                    // its own.
                                    if (tlbItem.HasDropDownItems)
                                    {
                                        // the click is in the primary menu bar
                                        tlbItem.ShowDropDown();
                                        return;
                                    }
                                    else
                                    {
                                        tlbItem.PerformClick();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            base.WndProc(ref m);
            // This flag is cleared only for messages that reach base handling. Replayed toolbar
            // clicks return before this line.
            skipBtnCmd = false;
        }

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Submenus are walked recursively. The handler is attached to the parent drop-down
            // once, however many tagged leaf items it holds.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    //need to check if the child drop down item is also a menu - if so call recursively
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        //if the drop down item itself has child drop down items, call recursively
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            //Add a handler if the menuitem has a tag to hold security info
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }//end check for a normal menu item
            }//end for through drop down items

        }//end AddMenuItemHandlers()

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // This must walk the same menu tree as AddMenuItemHandlers so every subscription added
            // there is removed.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    //need to check if the child drop down item is also a menu - if so call recursively
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        //if the drop down item itself has child drop down items, call recursively
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            //Remove a handler if the menuitem has a tag to hold security info
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }//end check for a normal menu item
            }//end for through drop down items

        }//end RemoveMenuItemHandlers()

        private void Mnu_SetPOEditingRules_Click(object sender, EventArgs e)
        {
            string key = string.Empty;
            string secondaryKey = string.Empty;
            string noreturn = string.Empty;

            if (!Security.IsCurrentUserSupervisor)
            {
                noreturn = "You need to be logged in with company administrator rights to use this option.";
                MBMessageBox.mbMsgBox(noreturn, MBMessageBox._Icons.mbInformation, "");
                return;
            }
            // A positive reference means a record is displayed, and the editing rules may only be
            // set with the screen cleared.
            if (Str_Num_Val(Text1[0].Text) > 0)
            {
                noreturn = "You need to first clear this record to use this option.\n\nDo you want the program to clear the record?";
                DialogResult clearScreen = (DialogResult)MBMessageBox.mbMsgBox(noreturn, MBMessageBox._Buttons.mbYesNo);
                if (clearScreen == DialogResult.Yes)
                {
                    Mnu_New.PerformClick();
                    // If changes remain after the new-record command, the record was not cleared,
                    // so the rules screen is not opened.
                    if (Changes != 0)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            FormManager.Frm_Shw_Frm(PurchaseOrderEdit.DefInstance, 1);
        }//End Mnu_SetPOEditingRules_Click()

        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {
            if (IsRecordChanged() != 0)
            {
                // The reference is captured before saving. A new record has 0 here and gets its
                // number from lastNewRecordNumber after the save.
                decimal str_Num_Val = Str_Num_Val(Text1[0].Text);
                Mnu_Save.PerformClick();
                // Changes that remain after the save mean the save did not complete, so nothing is
                // printed.
                if (IsRecordChanged() != 0)
                {
                    return;
                }
                decimal num;
                if (str_Num_Val > decimal.Zero)
                {
                    num = str_Num_Val;
                }
                else
                {
                    num = lastNewRecordNumber;
                }
                // The print request targets this purchase order's record number. Menu path 6, 6, 1
                // selects this screen's report.
                GlobalConstants.PrtRecNum = "pchord.recnum," + num;
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 6;
                GlobalConstants.RptMn3 = 1;
                FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
                return;
            }
            // With nothing unsaved, the regular print command is used instead.
            Mnu_Print.PerformClick();
        }

        private bool CancelChangingVendor()
        {
            bool isCancel = false;
            
            // Which field holds the invoice count depends on the product edition: field 9 normally
            // and field 40 in the Dollars edition.
            decimal invoiceCount = Str_Num_Val(Text1[9].Text);

            //Product Edition - Check the correct field depending upon edition
            if (GateKeeper.GetProductEdition() == ProductEdition.Dollars)
            {
                invoiceCount = Str_Num_Val(Text1[40].Text);
            }

            // The warning applies only to a referenced order that already has invoices and has a
            // loaded order to compare against.
            if (Text1[0].Text.Length > 0 && invoiceCount != decimal.Zero && null != _poDisplayed)
            {
                if (_poDisplayed.Vendor != Str_Num_Val(Text1[22].Text) && !displayedVendorChangedMessage)
                {
                    // The flag is set before the prompt, so the warning shows at most once even
                    // when the user answers No.
                    displayedVendorChangedMessage = true;
                    string messageText = "Important! You changed the vendor on this " +
                        "purchase order. Any invoices from the original vendor will not appear for this purchase " +
                        "order on the Purchase Order Audit." + GlobalConstants.CrtLnf
                        + GlobalConstants.CrtLnf +
                        "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                        "Clicking 'No' will set the vendor back to the previous.";
                    if (MBMessageBox.mbMsgBox(messageText,
                        MBMessageBox._Buttons.mbYesNo) == MBMessageBox.mbNo)
                    {
                        // True tells the caller to put the previous vendor back.
                        isCancel = true;
                    }
                }
            }

            return isCancel;
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 refreshes the security state of the drop-down items.
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;

            //If the menuItem was skipped due to security, set the enable off as appropriate
            //We want an alert if somebody tries to select the disabled item 
            FormManager.SetOptionSecurity(dropDown);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
            }

        }//end DropDownItem_KeyDown()
	}
}
