/*
 * Handles the menu actions and helpers of the accounts payable vendor form, always using the
 * vendor number in Text1[0]. Each action either fills the shared GlobalConstants dialog fields and
 * opens the generic GridForm, or opens its own screen. Custom field entry goes through the shared
 * _udfMan, which is loaded for the current vendor only when needed and is kept informed of this
 * form's history, security and modal state. Field history view and security view block normal
 * entry: key handlers ask BlockKeyEntry, and switching modes redisplays the record through Dsp_Rcd
 * on a new connection. The payment listings build tab-separated rows, one per ledger transaction,
 * followed by a totals row.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.ControlData;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UserMessages;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_4 : VbxForm
    {
        /// <summary>
        /// Needs a valid record in Text1[0] and permission for the security action named in the
        /// menu item's Tag. It then passes GridForm a query in DlgTxt that returns one row per
        /// fiscal year in ascending order, with DlgEdt set to 0.
        /// </summary>
        private void Mnu_InvoiceActivity_Click(Object sender, EventArgs e)
        {
            if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;
            if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString())) return;

            GlobalConstants.DlgEdt = 0;
            GlobalConstants.DlgTxt = "Select fscyer,ytdact From vndytd Where vndnum = " + MBString.Str_Num_Val(Text1[0].Text) + " Order By vndytd.fscyer";
            GlobalConstants.DlgTtl = "Invoice Activity";
            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }

        /// <summary>
        /// Requires both exclusive database access and supervisor rights; if either is missing, the
        /// method shows a message and stops.
        /// </summary>
        private void Mnu_MergeVendors_Click(Object sender, EventArgs e)
        {
            if (!DatabaseConnection.singleton.ExclusiveAccess
                || !Security.IsCurrentUserSupervisor)
            {
                MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
                return;
            }
            // While the vendor number box is still enabled, no vendor is preselected, so 0 and an
            // empty name go to CombineVendorsManager. Otherwise the shown vendor and its name from
            // Text1[2] are passed.
            decimal vendorNumber = (Text1[0].Enabled) ? 0 : MBString.Str_Num_Val(Text1[0].Text);
            string vendorName = (vendorNumber > 0) ? Text1[2].Text : string.Empty;
            using (var mergeCtl = new CombineVendorsManager(vendorNumber, vendorName))
            {
                mergeCtl.ShowDialog();
            }
        }

        private void Mnu_Adjust1099Balance_Click(Object sender, EventArgs e)
        {
            if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                return;

            // PmSave takes FrmSave and vendorRecord is set before the form is shown, so
            // Adjust1099Balance opens on this vendor.
            GlobalConstants.PmSave = FrmSave;
            Adjust1099Balance.DefInstance.vendorRecord = MBString.Str_Num_Val(Text1[0].Text);
            FormManager.Frm_Shw_Frm(Adjust1099Balance.DefInstance, 1);
        }

        private void Mnu_View1099Balances_Click(Object sender, EventArgs e)
        {
            if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                return;

            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                var dict = DBFunctions.GetVendor1099Balances(conn, MBString.Str_Num_Val(Text1[0].Text));

                System.Text.StringBuilder dataString = new System.Text.StringBuilder();

                // Each balance becomes one line: the key, a tab, the formatted currency amount and
                // a carriage return as the row end. Ordering by key descending puts the latest
                // year first.
                foreach (var kvp in dict.OrderByDescending(key => key.Key))
                {
                    dataString.Append(kvp.Key.ToString() + "\t" + MBString.Str_Fmt_Cur(kvp.Value) + "\r");
                }
                GlobalConstants.DlgDta = dataString.ToString();
                // DlgTag and DlgTxt are emptied so that no value left by an earlier dialog carries
                // over into this one.
                GlobalConstants.DlgTag = "";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.DlgEdt = 0;
                // Title and column format depend on the edition; for any other edition they keep
                // whatever value the last dialog set.
                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    GlobalConstants.DlgTtl = "1099 Balances";
                    GlobalConstants.DlgFmt = "Row |>Year  |>1099 Balance ";
                }
                else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    GlobalConstants.DlgTtl = "T5018 Balances by Calendar Year";
                    GlobalConstants.DlgFmt = "Row |>Year  |>T5018 Balance ";
                }
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }

        private void Frm4_4_KeyDown(Object sender, KeyEventArgs eventArgs)
        {
            // Here only Space is checked against the history and security modes, and no message is
            // shown. Every key not marked handled goes on to the shared hot-key processor, which
            // can change isDisplayingRecord through the ref argument.
            if (eventArgs.KeyCode == Keys.Space)
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void Mnu_UserDefinedFields_Click(Object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// skipCustomFieldsEntryFocus is handed to the manager as SkipSettingFocusToFirstControl.
        /// forceRedisplay makes an open, visible bolted screen close and reopen instead of only
        /// refreshing its entries.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0) // make sure the UDFData has been loaded, that is, if this form was already displayed with data, the data will already exist, otherwise load it to be shown with a list of fields (and entries if they exist), from the fld parent file table
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(this.Text1[0].Text));
            }
            // In that case a supervisor is taken straight to defining the first field, and anyone
            // else gets the manager's blocked-security message; either way the entry screen is not
            // opened.
            if (_udfMan.UDFData.Count == 0) // still empty, no custom fields defined for this module/parent table file
            {
                if(Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;

                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);

                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);

                    _udfMan.Changes = false;  // management for this form completed with populate
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
                return;  // either definitions were already made, or a supervisor just setup the initial record of definitions, so just leave the caller form to close
            }

            _udfMan.IsShowingFieldHistory = IsShowingFieldHistory; // keep UDFMan informed about the mode of the screen
            _udfMan.IsShowingSecurity = IsShowingSecurity; // keep UDFMan informed about the mode of the screen
            // IsParentModal tells the manager whether this form itself is shown modally.
            _udfMan.IsParentModal = this.Modal;

            if (_udfMan.IsBoltedEntryScreen) // new UDF payroll master sends switch to force to the same state every time .. if its open and visible, this will skip the open, if its open but not visible it will show, if its not open it will show
            {
                if (customFields != null && customFields.Visible && !forceRedisplay)
                {
                    customFields.PopulateEntries(); // refresh
                }
                else
                {
                    // Any earlier instance is closed and replaced, so this form owns at most one
                    // bolted custom-fields window, shown with this form as owner.
                    if (customFields != null)
                        customFields.Close();
                    customFields = null;
                    customFields = new UserDefinedFields();
                    customFields.SetUDFManager(_udfMan);
                    customFields.Show(this);
                }
                this.Focus(); // return focus to parent form
            }
            else
            {
                // Screens that are not bolted use the shared DefInstance and are opened through
                // FormManager like other dialogs.
                UserDefinedFields.DefInstance.SetUDFManager(_udfMan);

                FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
            }
            return;
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // The history of the actpay record is merged with the history of every child table of
            // actpay for the same record number, and everything is shown as one sortable list
            // titled with the vendor number.
            decimal parentRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
            List<AuditRecord> completeRecordHistory = RecordHistory.GetCompleteHistoryForRecord("actpay", parentRecordNumber);

            foreach (string childFileName in DataDefs.GetChildTables("actpay"))
            {
                completeRecordHistory.AddRange(RecordHistory.GetCompleteHistoryForRecord(childFileName, parentRecordNumber));
            }
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(completeRecordHistory), @"History for Vendor " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // A checked item means field history view is being entered; an unchecked item means it
            // is being left.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                    Mnu_ViewSecurity.PerformClick();

                if (IsRecordChanged() != 0)
                {
                    DialogResult dialogResult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox.EMBMsgBox.VOkCancel_Yes);
                    if (dialogResult == DialogResult.Yes)
                    {
                        // The record number is captured before Mnu_Save runs and is used to
                        // redisplay the record after the save.
                        decimal recNo = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // If IsRecordChanged still reports changes after the save, the mode is not
                        // entered and the item is unchecked.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true; ;  //quirk: PerformClick was apparently turning this off
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, recNo);
                        }
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }
                else if (sortedEditableGridWithLineNum)
                {
                    DialogResult dialogResult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, MBMessageBox.EMBMsgBox.VYesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        decimal recNo = MBString.Str_Num_Val(Text1[0].Text);
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, recNo);
                        }
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // The flag is set before the indicators are drawn. The manager and a visible
                // bolted custom-fields screen are switched too, so they also mark changed fields.
                IsShowingFieldHistory = true;   

                SetFieldHistoryIndicators();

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
                // Leaving the mode clears the flag in the form, the manager and a visible bolted
                // screen, then redisplays the record from the database.
                IsShowingFieldHistory = false;

                _udfMan.IsShowingFieldHistory = false;

                if (_udfMan.IsBoltedEntryScreen)
                    if (customFields != null && customFields.Visible)
                        customFields.IsShowingFieldHistory = false;

                using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        private void SetFieldHistoryIndicators()
        {
            // Header changes are read first because that call returns the record's creation time.
            // The creation time limits the child-row history read from vndcnt. FormManager then
            // flags the changed header controls and Grid1 cells.
            decimal recNo = MBString.Str_Num_Val(Text1[0].Text);
            DateTime recordCreationTime;
            this.headerHistories = RecordHistory.GetFieldChangesForRecord("actpay", recNo, out recordCreationTime);
            _udfMan.ParentRecordCreationTime = recordCreationTime;  //this is being modified after the _udfMan object has been passed to the UserDefinedFields screen
            this.gridHistories = RecordHistory.GetFieldChangesForChildRecords("vndcnt", recNo, recordCreationTime);

            FormManager.SetHistoryFlagForControls(this, this.headerHistories, this.Grid1, this.gridHistories);
        }
        
        private void Frm4_4_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            // KeyPress passes Keys.None, so the F12 and F7 exceptions never apply here and the
            // reminder message is offered.
            eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // Returns true to mark the key handled. In field history view or security view, a key
            // is blocked unless focus is on Text1[0] or the key is F12 (history view) or F7
            // (security view). With showMessage set, answering Yes leaves the mode through its
            // menu item.
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != ((ushort)Keys.F12))
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox.EMBMsgBox.VYesNo) == (int)DialogResult.Yes)
                {
                    Mnu_ViewFieldHistory.PerformClick();  // show changes in edit mode       
                }
                return true;
            }
            else if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != ((ushort)Keys.F7))
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBox.EMBMsgBox.VYesNo) == (int)DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();  // show changes in edit mode       
                }
                return true;
            }
            return false;
        }

        private void RefreshCustomFields()
        {
            // Loads the custom fields for the current vendor if none are loaded yet. Only when
            // some are defined does it point the manager's parent record at the current vendor
            // number.
            if (_udfMan.UDFData.Count == 0) // make sure the UDFData has been loaded, that is, if this form was already displayed with data, the data will already exist, otherwise load it to be shown with a list of fields (and entries if they exist), from the fld parent file table
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(this.Text1[0].Text));
            }

            if(_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        private int IsRecordChanged()
        {
            // Returns -1 when the form fields or the custom-field manager hold unsaved changes,
            // and 0 otherwise; callers only compare the result with 0.
            if (Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }
            return 0;
        }

        private void Mnu_AllPayments_Click(object sender, EventArgs eventArgs)
        {
            // Acts as a click on Btn_View[9], passing that button as sender.
            Btn_View_Click(Btn_View[9], eventArgs);
        }

        private void Mnu_Inactive_Click(Object sender, EventArgs e)
        {
            // The check mark is flipped first, and its new state decides the stored value: checked
            // writes 1 to actpay.inactv and unchecked writes 0, for the record numbered in
            // Text1[0].
            Mnu_Inactive.Checked = !Mnu_Inactive.Checked;
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
                    {
                        int val = 0;
                        if (Mnu_Inactive.Checked)
                            val = 1;
                        MiddleMan.IsUpdatedField(transaction, "actpay", "inactv", val.ToString(), Text1[0].Text, "recnum", false);
                        transaction.Commit();
                        // The Inactive label in Text1[54] changes only after the commit. On an SQL
                        // error, the error is logged and shown instead.
                        if (Mnu_Inactive.Checked)
                        {
                            Text1[54].Text = @"Inactive";
                        }
                        else
                        {
                            Text1[54].Text = String.Empty;
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException exc)
                {
                    Diagnostics.Log.Exception(exc, "", "");
                    MessageStrings.ShowSQLErrorMessage(exc.Message);
                }
            }   // end using
        }

        private string GetVendorPayments()
        {
            // Returns tab-separated rows, each ending in a carriage return, newest date first. The
            // rows are the vendor's ledger transactions with status below 3 from the listed source
            // numbers, plus source 3 only when vodrec is positive and amt199 is nonzero.
            System.Text.StringBuilder dataString = new System.Text.StringBuilder();
            string selectFields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgrtrn.srcnum,lgrtrn.amt199";
            string sqlCommand = "Select " + selectFields + " from lgrtrn,lgtnln,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.vndnum = " + MBString.Str_Num_Val(Text1[0].Text) + " And lgrtrn.status < 3";
            sqlCommand += " And (lgrtrn.srcnum = 1 or lgrtrn.srcnum = 4 or lgrtrn.srcnum = 14 or lgrtrn.srcnum = 15 or lgrtrn.srcnum = 25 or lgrtrn.srcnum = 26 or lgrtrn.srcnum = 29 Or (lgrtrn.srcnum = 3 And lgrtrn.vodrec > 0 And lgrtrn.amt199 <> 0))";
            sqlCommand += " Order By lgrtrn.trndte desc";
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // ConvertToStringArray turns each record into an array whose positions 1 to 9
                // follow the order of selectFields.
                ZalriRix.DataAccess.RowData rowData = MiddleMan_Extensions.ReadData(conn, sqlCommand, false, out selectFields, false, false);
                List<string> Records = rowData.GetFieldData();
                var fieldsDest = MBString.Str_Ins_Cnt(selectFields, ",") + 1;  /* never SGStr_Ins_Cnt, which is one less */
                string[] FldData = new string[fieldsDest + 1];

                decimal totalDebit = 0;
                decimal totalSales = 0;
                // i advances only inside the inner loop, which consumes the lines of one
                // transaction. The inner loop runs while lastRecNum, read from the following
                // record, equals recNum, and past the last record lastRecNum becomes -1, which
                // ends it.
                for (int i = 0; i < Records.Count; )
                {
                    FldData = MBString.ConvertToStringArray(Records[i]);

                    // Position 8 is srcnum, which chooses the label the switch below writes into
                    // column 4.
                    int type = (int)MBString.Str_Num_Val(FldData[8]); ;
                    decimal recNum = MBString.Str_Num_Val(FldData[1]);
                    decimal lastRecNum = recNum;
                    decimal tmpdebit = 0;
                    decimal tmpsales = 0;
                    string[] Data = new string[10];
                    while (recNum == lastRecNum)
                    {
                        // Position 7 is the line's ledger account. Only lines whose account has
                        // acttyp 1 or iscrcd 1 are shown and totalled, which costs two lookups per
                        // line.
                        decimal srcNum = MBString.Str_Num_Val(FldData[7]);
                        int actType = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "acttyp", srcNum.ToString(), "recnum"));
                        int actIsEFT = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "iscrcd", srcNum.ToString(), "recnum"));
                        if (actType == 1 || actIsEFT == 1)
                        {
                            Data[1] = FldData[1];
                            Data[2] = FldData[2];
                            Data[3] = FldData[3];
                            Data[4] = FldData[4];
                            decimal debit = MBString.Str_Num_Val(FldData[5]);
                            decimal cradit = MBString.Str_Num_Val(FldData[6]);
                            // The signed amount is credit minus debit, so debit 0 and credit
                            // 250.00 gives 250.00. Every qualifying line adds to both totals,
                            // while the row keeps the values of the last qualifying line in its
                            // transaction.
                            tmpdebit = -debit + cradit;
                            totalDebit = totalDebit + tmpdebit;
                            tmpsales = MBString.Str_Num_Val(FldData[9]);
                            totalSales = totalSales + tmpsales;
                            switch (type)
                            {
                                case 1:
                                case 3:
                                case 4:
                                    Data[4] = "G/L Check";
                                    break;
                                case 14:
                                    Data[4] = "A/P Check";
                                    break;
                                case 15:
                                    Data[4] = "Voucher";
                                    break;
                                case 25:
                                case 26:
                                    Data[4] = "Credit Card";
                                    break;
                                case 29:
                                    Data[4] = "ACH Transfer";
                                    break;
                            }
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                Data[4] = Data[4].Replace("Check", "Cheque");
                                Data[4] = Data[4].Replace("ACH", "EFT");
                            }
                        }
                        FldData = new string[FldData.GetUpperBound(0) + 1];
                        i++;
                        if (i < Records.Count)
                        {
                            FldData = MBString.ConvertToStringArray(Records[i]);
                            lastRecNum = MBString.Str_Num_Val(FldData[3]);
                        }
                        else
                            lastRecNum = -1;
                    }
                    Data[5] = MBString.Str_Fmt_Num(tmpdebit);
                    Data[6] = MBString.Str_Fmt_Cur(tmpsales);
                    // A transaction with no qualifying line leaves Data[1] null and adds no row.
                    if (Data[1] != null)
                    { dataString.Append(Data[1] + "\t" + Data[2] + "\t" + Data[3] + "\t" + Data[4] + "\t" + Data[5] + "\t" + Data[6] + "\r"); }
                }

                // The totals row leaves the first four columns empty and appears only when the
                // signed amounts do not sum to zero.
                if(totalDebit != 0)
                {
                    dataString.Append("\t\t\t\t" + MBString.Str_Fmt_Cur(totalDebit) + "\t" + MBString.Str_Fmt_Cur(totalSales) + "\r");
                }
            } // end using

            return dataString.ToString();
        }

        private string GetVendorCreditCardPayments()
        {
            // Uses the same grouping as GetVendorPayments, but limited to sources 25 and 26 on
            // accounts with iscrcd 1. Each row shows record, account with short name, subaccount
            // with short name, date, description, signed amount and amt199.
            System.Text.StringBuilder dataString = new System.Text.StringBuilder();
            string selectFields = "lgrtrn.recnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgtnln.subact,lgract.shtnme,lgrtrn.amt199";
            string sqlCommand = "Select " + selectFields + " from lgrtrn,lgtnln,lgract,lgrtrn Left Join lgtnln on lgrtrn.recnum = lgtnln.recnum,lgtnln inner join lgract on lgtnln.lgract = lgract.recnum Where lgrtrn.vndnum = " + MBString.Str_Num_Val(Text1[0].Text) + " And lgrtrn.status < 3";
            sqlCommand += " And lgract.iscrcd = 1 And ( lgrtrn.srcnum = 25 or lgrtrn.srcnum = 26 )";
            sqlCommand += " Order By lgrtrn.trndte desc";

            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                ZalriRix.DataAccess.RowData rowData = MiddleMan_Extensions.ReadData(conn, sqlCommand, false, out selectFields, false, false);
                List<string> Records = rowData.GetFieldData();
                var fieldsDest = MBString.Str_Ins_Cnt(selectFields, ",") + 1;  /* never SGStr_Ins_Cnt, which is one less */
                string[] FldData = new string[fieldsDest + 1];

                decimal totalDebit = 0;
                decimal totalSales = 0;
                for (int i = 0; i < Records.Count; )
                {
                    FldData = MBString.ConvertToStringArray(Records[i]);

                    decimal recNum = MBString.Str_Num_Val(FldData[1]);
                    decimal lastRecNum = recNum;
                    decimal tmpdebit = 0;
                    decimal tmpsales = 0;
                    string[] Data = new string[10];
                    while (recNum == lastRecNum)
                    {
                        Data[1] = FldData[1];
                        // Position 6 is the line's account and position 8 is its shtnme from
                        // lgract.
                        Data[2] = FldData[6] + " - " + FldData[8];
                        // store the subactivity number and code in the next field so we can retrieve the recnum when we need it
                        var subActFilter = new Dictionary<string, string>();
                        subActFilter.Add("recnum", MBString.Str_Num_Val(FldData[7]).ToString());
                        subActFilter.Add("ctract", MBString.Str_Num_Val(FldData[6]).ToString());
                        // The subaccount short name comes from lgrsub, matched on the subaccount
                        // as recnum and its account as ctract.
                        Data[3] = FldData[7] + " - " + MiddleMan.GetField(conn, "lgrsub", "shtnme", subActFilter);
                        Data[4] = FldData[2];
                        Data[5] = FldData[3];
                        decimal debit = MBString.Str_Num_Val(FldData[4]);
                        decimal cradit = MBString.Str_Num_Val(FldData[5]);
                        // Credit minus debit again: debit 80.00 with credit 0 gives -80.00.
                        tmpdebit = -debit + cradit;
                        totalDebit = totalDebit + tmpdebit;
                        tmpsales = MBString.Str_Num_Val(FldData[9]);
                        totalSales = totalSales + tmpsales;

                        FldData = new string[FldData.GetUpperBound(0) + 1];
                        i++;
                        if (i < Records.Count)
                        {
                            FldData = MBString.ConvertToStringArray(Records[i]);
                            lastRecNum = MBString.Str_Num_Val(FldData[3]);
                        }
                        else
                            lastRecNum = -1;
                    }
                    Data[6] = MBString.Str_Fmt_Num(tmpdebit);
                    Data[7] = MBString.Str_Fmt_Cur(tmpsales);
                    if (Data[1] != null)
                    { dataString.Append(Data[1] + "\t" + Data[2] + "\t" + Data[3] + "\t" + Data[4] + "\t" + Data[5] + "\t" + Data[6] + "\t" + Data[7] + "\r"); }
                }

                if (totalDebit != 0)
                {
                    // Five leading tabs put the totals under the amount columns of this wider
                    // layout.
                    dataString.Append("\t\t\t\t\t" + MBString.Str_Fmt_Cur(totalDebit) + "\t" + MBString.Str_Fmt_Cur(totalSales) + "\r");
                }
            } // end using

            return dataString.ToString();
        }

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the menu tree recursively. For each menu holding a tagged leaf item, the F7
            // handler is removed and then added, so each drop-down carries at most one
            // subscription however many tagged items it holds.
            for (int cnt = 0; cnt < menuItem.DropDownItems.Count; cnt++)
            {
                if (!(menuItem.DropDownItems[cnt] is ToolStripSeparator) && menuItem.DropDownItems[cnt] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[cnt]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[cnt]);
                    }
                    else if (menuItem.DropDownItems[cnt].Tag != null)  // need a tag, without an Action, there is nothing to show anyway
                    {
                        menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DropDownItem_KeyDown);
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Visits the same items as AddMenuItemHandlers, so every subscription that method
            // added is taken off.
            for (int cnt = 0; cnt < menuItem.DropDownItems.Count; cnt++)
            {
                if (!(menuItem.DropDownItems[cnt] is ToolStripSeparator) && menuItem.DropDownItems[cnt] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[cnt]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[cnt]);
                    }
                    else if (menuItem.DropDownItems[cnt].Tag != null)  // need a tag, without an Action, there is nothing to show anyway
                    {
                        menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.DropDownItem_KeyDown);
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 acts: it sets option security for the open drop-down and, in security view,
            // refreshes that menu's indicator.
            if (e.KeyCode != Keys.F7) return;
            ToolStripDropDownMenu menuItem = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(menuItem);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menuItem);
        }

        private void btnEditDirectDepositPaymentInfo_Click(System.Object eventSender, System.EventArgs e)
        {
            // The security check runs only when the button has a Tag. Once editing is allowed,
            // both edit buttons and the menu item are disabled so editing cannot be started a
            // second time.
            if (((Control)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
                    return;
            }

            AllowEditOfDirectDepositInfo(true);
            btnEditAchPaymentInfo.Enabled = false;
            btnEditEftPaymentInfo.Enabled = false;
            Mnu_EditDirectDepositInfo.Enabled = false;
        }

        private void Mnu_EditDirectDepositInfo_Click(System.Object eventSender, System.EventArgs e)
        {
            // Both editions open tab 4 and press their own button, ACH for the United States and
            // EFT for Canada; any other edition does nothing.
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                SSTab1.SelectedIndex = 4;
                btnEditAchPaymentInfo.PerformClick();
            }
            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                SSTab1.SelectedIndex = 4;
                btnEditEftPaymentInfo.PerformClick();
            }
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // For every command key, focusOnImportantNotes records whether the notes control had
            // focus. While the notes are visible, Enter and Escape hide them and are consumed; all
            // other keys go to the base handling.
            focusOnImportantNotes = (this.ActiveControl == ImportantNotes);

            if (ImportantNotes.Visible == true)
            {
                switch (keyData)
                {
                    case Keys.Enter:
                    case Keys.Escape:
                        ImportantNotes.Visible = false;
                        return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
