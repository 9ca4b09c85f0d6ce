/*
 * Handles the events of an inventory allocation entry form and the helpers behind them. This
 * covers the header text boxes, the in-place grid editor, attachments, custom (user-defined)
 * fields, record and field history, bulk removal of allocations, and window-message handling.
 * Leaving a header box can load a record, pull the job's address, or set the posting period; the
 * grid editor passes its events to GridManager. Two shared flags, IsShowingFieldHistory and
 * IsShowingSecurity, switch the form into view-only modes that BlockKeyEntry enforces. Custom
 * fields go through _udfMan, either as a window bolted to this form or as a popup; WndProc replays
 * clicks on this form's toolbar and menu while the bolted window is visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using Strings = ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	partial class Frm12_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
        /// <summary>
        /// Runs when focus leaves any header box; Index is the box's position in the Text1 array.
        /// LstFcs acts as a one-shot skip: when it is -1, this leave only resets it to 0. Any value
        /// other than -1 or 0 skips all work. The database lookups run only while this form is the
        /// active window, checked by comparing window captions.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Index = Array.IndexOf(Text1, eventSender);
            string DbFld = string.Empty;
            decimal Rcd = 0;
            int FcsVlu = 0;
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                if (System.Windows.Forms.Form.ActiveForm != null)
                {
                    if (Text1[Index].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        // Leaving box 3 copies the numeric value of box 2, turned back into text,
                        // into the shared GlobalConstants.JobAct.
                        if (Array.IndexOf(Text1, eventSender) == 3)
                        {
                            GlobalConstants.JobAct = Strings.Str_Num_Val(Text1[2].Text).ToString();
                        }
                    }
                }

                FcsVlu = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                if (System.Windows.Forms.Form.ActiveForm != null)
                {
                    if (Text1[Index].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        // One connection serves whichever lookup the switch performs, and it is
                        // disposed when the switch ends.
                        using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            switch (Array.IndexOf(Text1, eventSender))
                            {
                                // Box 0 holds the record number; a non-empty value displays that
                                // record through Dsp_Rcd.
                                case 0:
                                    if (Text1[0].Text.Length > 0)
                                    {
                                        Rcd = Strings.Str_Num_Val(Text1[0].Text);
                                        Dsp_Rcd(conn, Rcd);
                                    }
                                    break;
                                case 2:
                                    if (Text1[2].Text.Length > 0)
                                    {
                                        // Box 2 is read as an actrec recnum. GetField returns the
                                        // five named columns in one string, and each Str_Nxt_Str
                                        // call takes the next tab-delimited piece through the ref
                                        // argument. The five assignments must therefore stay in
                                        // the same order as the column list.
                                        DbFld = MiddleMan.GetField(conn, "actrec", "addrs1,addrs2,ctynme,state_,zipcde", Strings.Str_Num_Val(Text1[2].Text).ToString(), "recnum");
                                        JobAdd1 = Strings.Str_Nxt_Str(1, ref DbFld, "\t");
                                        JobAdd2 = Strings.Str_Nxt_Str(1, ref DbFld, "\t");
                                        JobCty = Strings.Str_Nxt_Str(1, ref DbFld, "\t");
                                        JobSte = Strings.Str_Nxt_Str(1, ref DbFld, "\t");
                                        JobZip = Strings.Str_Nxt_Str(1, ref DbFld, "\t");
                                    }
                                    break;
                                // Box 11 is the transaction date. When the status box reads 4, the
                                // posting period is filled from that date, but only if the
                                // allocation is new (box 0 empty) or its stored invalc status is
                                // below 4.
                                case 11:
                                    if (Strings.Str_Num_Val(InvStatus[0].Text) == 4)
                                    {
                                        bool missingDate = false;
                                        if (Text1[0].Text.Length == 0) // New allocation, missing date
                                        {
                                            missingDate = true;
                                        }
                                        else
                                        {
                                            int status = (int)Strings.Str_Num_Val(MiddleMan.GetField(conn, "invalc", "status", Strings.Str_Num_Val(Text1[0].Text).ToString(), "recnum"));
                                            if (status < 4) // Shelved allocation, with date not set
                                            {
                                                missingDate = true;
                                            }

                                        }
                                        if (missingDate == true)
                                        {
                                            SetPeriodFromDate(conn);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text2 is the editor laid over Grid1; this handler and the Enter handler below pass both
        /// to GridManager.
        /// </summary>
        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // F8 opens the pick list only when the grid selection is a single cell, meaning Col
            // equals ColSel and Row equals RowSel. Every other key, including F8 over a multi-cell
            // selection, goes to Grt_Dwn, which can update Changes through its ref argument.
            if (KeyCode == (int)System.Windows.Forms.Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(conn);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
            }
        }

        private void Text2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;

                // Grd_Prt may rewrite KeyAscii. A result of 0 marks the key as handled, so it is
                // swallowed. Otherwise the possibly replaced character is written back to KeyChar.
                GridManager.Grd_Prt(conn, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        /// <summary>
        /// The two leave-cell handlers run only while this form is the active window, and always in
        /// this order: the special handler first. Grt_Lfc and hiding the editor run in every case.
        /// </summary>
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Zro = 0;
            if (System.Windows.Forms.Form.ActiveForm != null)
            {
                if (this.Text == System.Windows.Forms.Form.ActiveForm.Text)
                {
                    Grid1_LeaveCellSpecial(Grid1, eventArgs);
                    Grid1_LeaveCell(Grid1, eventArgs);
                }
            }
            Zro = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons.Left, Right and Middle are 0x100000, 0x200000 and 0x400000, so this
            // division gives 1, 2 or 4; for example, a right click gives 2.
            int Button = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
        }
        /// <summary>
        /// Order matters here. The form is compressed first, and the caption is then fitted to the
        /// resulting Width. A bolted custom fields window is shown with a forced redisplay, but
        /// only if the manager already holds field data.
        /// </summary>
        private void Frm12_2_Shown(Object sender, System.EventArgs e)
        {
            CompressTheForm();

            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }
            FormManager.Frm_Tmp_Mnu(this, "M12M2");
            // DlgDrl is a one-shot drill-down record number. It is displayed and then cleared so
            // that a later Shown does not load it again.
            if (Strings.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, Strings.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }
            // A pending job number from elsewhere is copied into box 2 and then cleared in the
            // same way.
            if (GlobalConstants.ProjectWorkCenterJob.Length > 0)
            {
                Text1[2].Text = GlobalConstants.ProjectWorkCenterJob;
                GlobalConstants.ProjectWorkCenterJob = string.Empty;
            }
            // The drop manager is populated last, so it uses whatever record number box 0 holds
            // after any drill-down display.
            _dropMan.Populate("invalc", Strings.Str_Num_Val(Text1[0].Text), ThsFle, Strings.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim(), "");
        }

        private void Frm12_2_DragDrop(Object sender, DragEventArgs e)
        {
            // Storing dropped files lights the attachment button and sets Changes to -1, which
            // IsRecordChanged treats as unsaved.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }
        private void Frm12_2_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Mnu_Attachments_Click(Object sender, System.EventArgs e)
        {
            bool hasFiles = false;
            // The drop manager's owner is refreshed from box 0 and box 1 before the shared
            // Attachments form receives it. Changes and leftover items are checked once
            // Frm_Shw_Frm returns.
            _dropMan.UpdateParentOwner(Strings.Str_Num_Val(Text1[0].Text), Strings.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
            ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance, 1);
            if (_dropMan.Changes == true)
            {
                Changes = -1;
            }

            if (_dropMan.HasUndeletedItems())
            {
                hasFiles = true;
            }
            FormManager.Frm_Load_Attachment_Button(hasFiles, this);
        }

        /// <summary>
        /// Sends an inventory-quantity alert for a saved allocation within the caller's
        /// transaction. Quantities are checked only when Igd is non-empty and subscribers for part
        /// verification exist. Otherwise the dictionary stays empty and no alert is built.
        /// </summary>
        private void HandleInventoryQuantityAlert(NorveTor.SQL.Transaction transaction, string Igd, decimal RcdNbr)
        {
            Dictionary<int, string> InventoryQuantityLevel = new Dictionary<int, string>();

            if (Igd.Length > 0 && ZalriRix.ReportManager.ProgramAlertManager.InventoryAllocationPartVerificationSubscribersExist(transaction))
            {
                ZalriRix.ReportManager.ProgramAlertManager.VerifyInventoryQuantity(transaction, Igd, ref InventoryQuantityLevel);
            }

            if (InventoryQuantityLevel.Count > 0)
            {
                ZalriRix.ReportManager.ProgramAlertManager.ProgramAlert alert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
                alert.RecordNumber = RcdNbr;
                alert.DrillTable = "invalc";
                alert.TransactionSource = 23; //InventoryAllocation
                alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                // The alert carries the form's transaction date from box 11 as text, not a parsed
                // date.
                alert.TransactionDate = Text1[11].Text;
                alert.InvtPartQty = (InventoryQuantityLevel.Count > 0);
                alert.InvtPartQtyPartList = InventoryQuantityLevel;

                ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);
            }
        }

        /// <summary>
        /// Empties the three posting-period boxes: 25, 27 and 29.
        /// </summary>
        private void ClearPostingPeriodFields()
        {
            Text1[25].Text = string.Empty;
            Text1[27].Text = string.Empty;
            Text1[29].Text = string.Empty;
        }

        private void Frm12_2_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Only Space goes through BlockKeyEntry here, with no message. Keys.Space is 32, so
            // neither key exemption in BlockKeyEntry applies. Any key not blocked goes to the
            // shared hot-key processor, which may change isDisplayingRecord.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = this.BlockKeyEntry(sender, (int)eventArgs.KeyCode, false);
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        #region Custom Fields Screen
        private void Mnu_UserDefinedFields_Click(System.Object sender, System.EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// Shows the custom fields for the current record. Field data is loaded on first use, keyed
        /// by ThsFle and the record number in box 0. skipCustomFieldsEntryFocus tells the manager
        /// not to focus its first control, and forceRedisplay rebuilds a bolted window even when it
        /// is visible.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, Strings.Str_Num_Val(Text1[0].Text));
            }

            // With no fields defined, a user who is not a supervisor gets the manager's blocked
            // message. A supervisor gets the properties form to define a new field.
            // _udfMan.Changes is reset afterwards, so defining a field alone does not mark the
            // record unsaved.
            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor == false)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                    return;
                }

                ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance, 1);
                _udfMan.Changes = false;
                return;
            }
            // The manager receives this form's view modes and modal state before any screen is
            // built, so that the screen opens in the same mode.
            _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
            _udfMan.IsShowingSecurity = IsShowingSecurity;
            _udfMan.IsParentModal = Modal;

            if (_udfMan.IsBoltedEntryScreen)
            {
                // A visible bolted window is refreshed in place unless a redisplay is forced.
                // Otherwise any old window is closed and a new one is created, owned by this form,
                // and focus is then returned to this form.
                if (customFields != null && customFields.Visible == true && !forceRedisplay)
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

                    customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();
                    customFields.SetUDFManager(_udfMan);
                    customFields.Show(this);
                }
                this.Focus();
            }
            else // popup screen
            {
                // In popup mode the single shared UserDefinedFields instance is reused, with this
                // form's manager handed to it each time.
                ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance, 1);
            }
        }
        #endregion

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // focusOnImportantNotes is set in ProcessCmdKey. When the notes panel hides while it
            // held focus, focus moves to the next tab stop instead of being lost.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        /// <summary>
        /// Box 33 holds the notes text, and an empty box hides the panel. Otherwise
        /// GetImportantNotes builds the note from that text and existingNotes; an empty result
        /// hides the panel as well.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string note = Strings.GetImportantNotes(Text1[33].Text, existingNotes);
            if (!string.IsNullOrEmpty(note))
            {
                ImportantNotes.SetText(note);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        private void Mnu_ViewRecordHistory_Click(System.Object sender, System.EventArgs e)
        {
            // Gathers the history of the invalc record and of every child table for the same
            // record number into one list, then shows it as a sortable list under a caption
            // carrying the record number.
            decimal Rcd = Strings.Str_Num_Val(Text1[0].Text);

            var records = RecordHistory.GetCompleteHistoryForRecord("invalc", Rcd);
            var childTables = ZalriRix.DataAccess.DataDefs.GetChildTables("invalc");
            foreach (var table in childTables)
            {
                records.AddRange(RecordHistory.GetCompleteHistoryForRecord(table, Rcd));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(records), "History for Inventory Allocation " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(System.Object sender, System.EventArgs e)
        {
            // Checked is read as the requested mode. Entering history mode first turns off
            // security view, because BlockKeyEntry honours only one of the two modes at a time.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                // With unsaved changes, Yes saves through the Save menu. The record number is
                // captured beforehand, and if changes remain after the save the mode is abandoned.
                // No discards the edits by redisplaying the record. Cancel abandons the mode.
                if (IsRecordChanged() != 0)
                {
                    DialogResult result = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox.MSGBOX_MESSAGE_TYPES.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        decimal r = Strings.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;
                        using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, r);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, Strings.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // The flag is set on the form, on the manager and on a visible bolted window, so
                // that both screens show indicators.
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
                // Leaving history mode clears the flags and redisplays the record, which removes
                // the indicators.
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.IsShowingFieldHistory = false;
                    }
                }
                using (var conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {

                    Dsp_Rcd(conn, Strings.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        /// <summary>
        /// Grid redraw is turned off while indicators are set and back on at the end, so both
        /// branches must reach the final line.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            Grid1.Redraw = false;

            if (IsShowingFieldHistory)
            {
                decimal rNbr = Strings.Str_Num_Val(Text1[0].Text);
                DateTime createDate;

                // createDate comes back from the header lookup. It is passed to the custom fields
                // manager and used as the base for the grid cut-off below.
                headerHistories = RecordHistory.GetFieldChangesForRecord("invalc", rNbr, out createDate);

                _udfMan.ParentRecordCreationTime = createDate;

                string keyFromGridField = "prtnum";
                Dictionary<string, string> params1 = new Dictionary<string, string>();
                params1.Add("recnum", rNbr.ToString());
                // Grid changes are read from invtln rows that share this recnum, matched to grid
                // rows by prtnum. Only changes after the creation time plus one minute are taken;
                // for a record created at 10:00 the cut-off is 10:01.
                gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("invtln", params1, keyFromGridField, createDate.AddMinutes(1));

                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, "invtln.prtnum");
            }
            else
            {
                // An empty list, rather than null, is left for grid history once the mode is off.
                gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }

            Grid1.Redraw = true;
        }

        #region WndProc and custom key logic
        private void Frm12_2_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            // Every character is blocked while a view mode is active. Keys.None is 0, so no
            // exemption applies.
            eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when the key must be blocked. Box 0 stays editable in both modes so that
        /// another record number can be typed. The 123 and 118 exemptions only match if a caller
        /// passes those codes. With showMessage set, a Yes answer leaves the mode by clicking its
        /// menu item.
        /// </summary>
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != 123) // '123 is '{'
            {
                if (showMessage)
                {
                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox.MSGBOX_MESSAGE_TYPES.YesNo) == (int)DialogResult.Yes)
                    {
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                }
                return true;
            }
            else if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 118) // '118 is 'v'
            {
                if (showMessage)
                {
                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBox.MSGBOX_MESSAGE_TYPES.YesNo) == (int)DialogResult.Yes)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads field data on first use, then updates the fields' parent record to the number in
        /// box 0. Nothing happens when no fields are defined.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, Strings.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Returns -1 for changed and 0 for unchanged, and callers compare the result against 0.
        /// Either form edits or custom field edits count as a change.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }
            return 0;
        }

        #endregion WndProc and custom key logic

        /// <summary>
        /// Removes old allocations that have no Job#. The user must be a supervisor and the
        /// connection must hold exclusive access.
        /// </summary>
        private void Mnu_RemoveInventoryAllocations_Click(object sender, EventArgs e)
        {
            const string taskHeader = "Remove Inventory Allocations";
            string cutoffDate = string.Empty;
            int removedCount = 0;

            if (DataAccess.DatabaseConnection.singleton.ExclusiveAccess == false || Security.IsCurrentUserSupervisor == false)
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
                return;
            }

            bool Prompt = true;
            using (var ePopC = new ZalriRix.MasterBuilder.Forms.Common.RemoveRecords())
            {
                ePopC.Text = taskHeader;
                ePopC.lblInstruction.Text = "This option will remove all inventory allocations that have no Job#, and have a transaction Date on or before the entered cutoff date." + 
                                                GlobalConstants.CrtLnf +
                                                GlobalConstants.CrtLnf +
                                                "Reminder: You should have a backup of this company data before continuing.";
                ePopC.HasDateSelection = true;
                ePopC.ShowDialog(this);
                // A cutoff is kept only when the dialog returns OK. Without OK, or without a valid
                // date, the method returns before anything is removed.
                if (ePopC.DialogResult == DialogResult.OK)
                {
                    Prompt = false;
                    cutoffDate = ePopC.CutoffDate;
                }
            }

            if (Prompt == false && DateUtilities.MBDate.MbIsDate(cutoffDate))
            {
                // Combining YesNo with Button2 makes No the default button, so pressing Enter
                // cancels the removal.
                if (Messaging.MBMessageBox.mbMsgBox("You have selected to remove all inventory allocations that have no Job#, and have a transaction Date on or before "
                    + cutoffDate + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", MBMessageBox.MSGBOX_MESSAGE_TYPES.YesNo | (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.No)
                {
                    return;
                }
            }
            else
            {
                return;
            }

            const string progressHeading = "Removing Inventory Allocations with no Job#";
            const string currentTaskDescription = "Removing inventory allocations...";

            using (var prog = new ZalriRix.BusinessLogic.ProgressIndicator(GlobalConstants.dpiFactor))
            {
                prog.ProgressTitle = progressHeading;
                prog.StaticDescription = currentTaskDescription;
                prog.CancelVisible = true;
                using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        // The removal runs in one transaction and commits only after
                        // RemoveInventoryAllocations returns. A SQL exception skips the commit,
                        // shows the error and returns. removedCount is filled through the ref
                        // argument.
                        using (var transaction = connection.BeginTransaction())
                        {
                            BusinessLogic.MaintenanceFunctions.RemoveInventoryAllocations(transaction, prog, cutoffDate, ref removedCount);
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
                    {
                        MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
                        return;
                    }
                }
            }

            if (removedCount > 0)
            {
                // The wording changes for exactly one removal, for example "One inventory
                // allocation removed." versus "3 inventory allocations removed."
                if (removedCount == 1)
                {
                    Messaging.MBMessageBox.mbMsgBox("One inventory allocation removed.");
                }
                else
                {
                    Messaging.MBMessageBox.mbMsgBox(removedCount.ToString() + " inventory allocations removed.");
                }
            }
            else
            {
                Messaging.MBMessageBox.mbMsgBox("There were no inventory allocations that could be removed.");
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Records whether the notes panel held focus before the key is handled;
            // ImportantNotes_VisibleChanged reads this.
            focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;

            if (this.ImportantNotes.Visible)
            {
                // keyData includes modifiers, so only a plain Return or Escape closes the visible
                // notes panel. That key is then consumed and goes no further.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    this.ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // While a bolted custom fields window is visible, another window can be active. A
            // WM_PARENTNOTIFY carrying WM_LBUTTONDOWN on this inactive form means the click hit a
            // child, so the click is replayed on the toolbar or menu.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible && m.Msg == WM_PARENTNOTIFY)
            {
                if (m.WParam.ToInt32() == WM_LBUTTONDOWN && this != System.Windows.Forms.Form.ActiveForm)
                {
                    var pos = System.Windows.Forms.Cursor.Position;
                    var clientPos = this.PointToClient(pos);
                    Control childControlClicked = this.GetChildAtPoint(clientPos);

                    if (childControlClicked is MBToolBar)
                    {
                        var mbToolBar = childControlClicked as MBToolBar;
                        clientPos = mbToolBar.PointToClient(pos);
                        foreach (var item in mbToolBar.toolStrip_CommandButtons.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                ToolStripButton button = item as ToolStripButton;
                                // Bounds are relative to the command strip, while clientPos is
                                // relative to the toolbar. The strip's Left is therefore added to
                                // X; the data-control strip below is compared without that offset.
                                Rectangle r = new Rectangle(button.Bounds.X + mbToolBar.toolStrip_CommandButtons.Left, button.Bounds.Y, button.Bounds.Width, button.Bounds.Height);
                                if (button != null && r.Contains(clientPos))
                                {
                                    // Flag 6 combines the Win32 left-button-down (2) and
                                    // left-button-up (4) flags, sending a full click. The message
                                    // then goes no further.
                                    mouse_event(6u, (uint)clientPos.X, (uint)clientPos.Y, 0, 0);
                                    return;
                                }
                            }
                        }

                        foreach (var item in mbToolBar.toolStrip_DataControl.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                ToolStripButton button = item as ToolStripButton;
                                Rectangle r = button.Bounds;
                                if (r.Contains(clientPos))
                                {
                                    mouse_event(6u, (uint)clientPos.X, (uint)clientPos.Y, 0, 0);
                                    return;
                                }
                            }
                        }
                    }
                    else if (childControlClicked is MenuStrip)
                    {
                        var menuStrip = childControlClicked as MenuStrip;
                        clientPos = menuStrip.PointToClient(pos);
                        foreach (var item in menuStrip.Items)
                        {
                            if (item is ToolStripMenuItem)
                            {
                                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                                Rectangle r = menuItem.Bounds;
                                if (r.Contains(clientPos))
                                {
                                    // A menu item with a submenu has its dropdown opened; any
                                    // other item is clicked directly.
                                    if (menuItem.HasDropDownItems)
                                    {
                                        menuItem.ShowDropDown();
                                    }
                                    else
                                    {
                                        menuItem.PerformClick();
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // Every message not replayed above reaches the base handler. skipBtnCmd is reset only
            // on this path.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks nested submenus. A KeyDown handler is attached to a dropdown once, however
            // many tagged leaf items it holds. RemoveMenuItemHandlers walks the same way.
            for (int j = 0; j < menuItem.DropDownItems.Count; j++)
            {
                if (!(menuItem.DropDownItems[j] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[j] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[j]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[j]);
                        }
                        else if ((menuItem.DropDownItems[j].Tag != null))
                        {
                            // Removing before adding keeps a single subscription, even when
                            // several tagged items share this dropdown or the method is called
                            // again.
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int j = 0; j < menuItem.DropDownItems.Count; j++)
            {
                if (!(menuItem.DropDownItems[j] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[j] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[j]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[j]);
                        }
                        else if ((menuItem.DropDownItems[j].Tag != null))
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on F7. The sender is the dropdown that AddMenuItemHandlers subscribed. Option
        /// security is applied to it, and its indicator is refreshed only while security view is
        /// on.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            var dropDown = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(dropDown);

            if (this.IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
            }
        }
    }
}
