/*
 * Handles the transmittal entry form's events. Leaving a client or vendor code box fills the
 * address and contact boxes from that record, and leaving the record-number box loads the record.
 * Grid-editor and combo-box keys are passed to the GridManager and FormManager helpers. Other
 * handlers cover attachments, user-defined fields, record and field history, key blocking while
 * history or security is being viewed, and click forwarding while a bolted custom-fields window is
 * open. The handlers share the Changes dirty flag, LstFcs, IsShowingFieldHistory,
 * IsShowingSecurity, _udfMan, customFields and the history lists, so one handler's step changes
 * how the others behave.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.AlertProcessorAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Subscriptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CrossAppIntegration;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_3 : CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Runs when a Text1 box loses focus. The sender's index in Text1 picks the action: 0 loads
		/// a record, 13 fills from a client and 12 fills from a vendor. Lookups run only when this
		/// form's caption matches the active form's caption, so leave events raised while another
		/// form is active do not query the database.
		/// </summary>
		void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			decimal JSt = 0;
			string FldNme = "";
			string FldStg = "";
			decimal SubCde = 0;
			decimal JobCde = 0;
			decimal IntNum = 0;
			int Indx = 0;

			// LstFcs of -1 means the focus move was made by code, at the end of the client branch
			// below. The next leave is ignored once and the flag is reset to 0, so normal handling
			// resumes on the following leave.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			// Only a flag of 0 goes on to the lookups; any other value skips the whole handler.
			if (LstFcs == 0)
			{

				if (Form.ActiveForm != null)
				{
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
						// Leaving box 8 copies the numeric job number from Text1[3] into
						// GlobalConstants.JobAct. This runs before the shared leave handling.
						if (Array.IndexOf(Text1, eventSender) == 8)
						{
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
						}
					}
				}

				// FormManager's leave handling runs for every box, whether or not this form is
				// active.
				Indx = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

				if (Form.ActiveForm != null)
				{
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
                        using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                            switch (Array.IndexOf(Text1, eventSender))
                            {
                                // An empty record-number box loads nothing. Otherwise the numeric
                                // value is passed to Dsp_Rcd on the shared connection.
                                case 0:
                                    if (Text1[0].Text != "")
                                    {
                                        JobCde = MBString.Str_Num_Val(Text1[0].Text);
                                        Dsp_Rcd(db, JobCde);
                                    }
                                    break;
                                case 13:
                                    // The client lookup runs only when the box has the standard
                                    // window background. A box drawn in another colour is left
                                    // alone.
                                    if (Text1[13].BackColor.Equals(SystemColors.Window))
                                    {
                                        SubCde = MBString.Str_Num_Val(Text1[13].Text);
                                        JSt = MBString.Str_Num_Val(Text1[3].Text);
                                        // Cross-check against the job. The client number stored on
                                        // the job (actrec.clnnum for the job number in Text1[3])
                                        // is compared with the entered code. For example, job 120
                                        // holding client 45 with 46 entered gives the warning, but
                                        // filling still goes on with 46. A zero job or code skips
                                        // the check.
                                        if (JSt > 0 && SubCde > 0)
                                        {
                                            IntNum = MBString.Str_Num_Val(MiddleMan.GetField(db, "actrec", "clnnum", JSt.ToString(), "recnum"));
                                            if (IntNum != SubCde)
                                            {
                                                MBMessageBox.mbMsgBox("Warning: Selected Client is not the Client on the job.");
                                            }
                                        }
                                        FldStg = SubCde.ToString();
                                        // GetField returns the five address columns as one
                                        // tab-separated string. Each Str_Nxt_Str call takes the
                                        // next piece and shortens ClnStg through ref, so the boxes
                                        // must be filled in column order: "a\tb\tc\td\te" puts a
                                        // in Text1[11], b in Text1[4], c in Text1[2], d in
                                        // Text1[21] and e in Text1[20].
                                        var ClnStg = MiddleMan.GetField(db, "reccln", "addrs1,addrs2,ctynme,state_,zipcde", FldStg, "Recnum");
                                        if (ClnStg.Length > 0)
                                        {
                                            // The client and vendor codes cancel each other:
                                            // filling from a client clears the vendor code in
                                            // Text1[12], and the vendor branch clears Text1[13].
                                            Text1[12].Text = "";
                                            Text1[11].Text = MBString.Str_Nxt_Str(1, ref ClnStg, "\t");
                                            Text1[4].Text = MBString.Str_Nxt_Str(1, ref ClnStg, "\t");
                                            Text1[2].Text = MBString.Str_Nxt_Str(1, ref ClnStg, "\t");
                                            Text1[21].Text = MBString.Str_Nxt_Str(1, ref ClnStg, "\t");
                                            Text1[20].Text = MBString.Str_Nxt_Str(1, ref ClnStg, "\t");
                                            FldNme = "cntnme";

                                            // The first contact line (linnum = 1) of the client
                                            // supplies the contact name. FldStg is the numeric
                                            // SubCde turned back into text.
                                            var sql = "SELECT " + FldNme + " FROM clncnt WHERE recnum = " + FldStg + " And linnum = 1";
                                            string[] ClnCnt = new string[2];
                                            RowData rstClient = db.ReadData(sql);
                                            List<String> fieldData = rstClient.GetFieldData();
                                            // The contact box is cleared first, so a client with
                                            // no contact line leaves it blank rather than showing
                                            // the previous contact. When a row is found, element 1
                                            // of its converted field array is shown.
                                            Text1[1].Text = String.Empty;
                                            if (fieldData.Count > 0)
                                            {
                                                ClnCnt = MBString.ConvertToStringArray(fieldData[0]);
                                                Text1[1].Text = ClnCnt[1];
                                            }

                                            // The flag is set before focus moves to the contact
                                            // box, so the leave event raised by that move is
                                            // skipped once (see the check at the top).
                                            LstFcs = -1;
                                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
                                        }
                                    }
                                    break;
                                // Same as the client branch, but it reads the vendor address from
                                // actpay and the contact from vndcnt. There is no job cross-check
                                // and focus is not moved afterwards.
                                case 12:
                                    if (Text1[12].BackColor.Equals(SystemColors.Window))
                                    {
                                        SubCde = MBString.Str_Num_Val(Text1[12].Text);
                                        FldStg = SubCde.ToString();
                                        var LnStg = MiddleMan.GetField(db, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", FldStg, "Recnum");
                                        if (LnStg.Length > 0)
                                        {
                                            Text1[13].Text = "";
                                            Text1[11].Text = MBString.Str_Nxt_Str(1, ref LnStg, "\t");
                                            Text1[4].Text = MBString.Str_Nxt_Str(1, ref LnStg, "\t");
                                            Text1[2].Text = MBString.Str_Nxt_Str(1, ref LnStg, "\t");
                                            Text1[21].Text = MBString.Str_Nxt_Str(1, ref LnStg, "\t");
                                            Text1[20].Text = MBString.Str_Nxt_Str(1, ref LnStg, "\t");
                                            FldNme = "cntnme";
                                            var sql = "SELECT " + FldNme + " FROM vndcnt WHERE recnum = " + FldStg + " And linnum = 1";
                                            string[] VndCnt = new string[2];
                                            RowData rstVendor = db.ReadData(sql);
                                            List<string> fieldData = rstVendor.GetFieldData();
                                            Text1[1].Text = string.Empty;
                                            if (fieldData.Count > 0)
                                            {
                                                VndCnt = MBString.ConvertToStringArray(fieldData[0]);
                                                Text1[1].Text = VndCnt[1];
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
					}
				}
			}
		}

		/// <summary>
		/// Text2 is the floating editor over Grid1. Its handlers pass each event to GridManager
		/// with the grid and the editor.
		/// </summary>
		void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
		{
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid1, Text2);
		}

		void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid1, Text2);
		}

		void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
            // Changes goes by ref so the grid helper can mark the record as changed.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}

		void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
            using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                int KeyAscii = eventArgs.KeyChar;
                // The helper may rewrite or cancel the key through the ref KeyAscii. A result of 0
                // marks the key handled, and any other value replaces the typed character.
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(db, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
		}

		void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
            // Turns the WinForms MouseButtons value into a small code. Left (0x100000) gives 1,
            // Right (0x200000) gives 2 and Middle (0x400000) gives 4.
            int Button = (int)eventArgs.Button / 0x100000;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			// The cell is committed through Grid1_LeaveCell only while this form is active. The
			// editor is then handed back to the grid and hidden, in that order, so the edit is
			// saved before the editor disappears.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		void TrnType_Click(Object eventSender, EventArgs eventArgs)
		{
			// Any click or change of selection on the transaction-type combo marks the record as
			// changed. -1 is the "changed" value read by IsRecordChanged.
			Changes = -1;
		}

		void TrnType_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			TrnType_Click(eventSender, eventArgs);
		}

		void TrnType_Enter(Object eventSender, EventArgs eventArgs)
		{
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(TrnType);
		}

		void TrnType_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

            // While field history is shown, every key on the combo is swallowed so no value can
            // change. Only F12 does anything, and only when the combo has change history: it opens
            // that field's history for the transmittal number in Text1[0].
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox cmb = (VbxComboBox)eventSender;
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, cmb.DataField, "Transmittal", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(TrnType, ref KeyCode);

            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(TrnType);
            }
		}

		void TrnType_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// The typed character goes through FormManager's combo key filter. A result of 0
			// cancels the key.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// The order matters. The form is compressed before the title is sized to the final width.
		/// The bolted custom-fields window opens only when data already exists. A positive
		/// GlobalConstants.DlgDrl is a record number to open on show, and it is cleared so it is
		/// used only once. Attachments are loaded last, so they use the job and record numbers that
		/// Dsp_Rcd just filled in.
		/// </summary>
		private void Frm6_11_3_Shown(object sender, EventArgs e)
		{
			CompressTheForm();
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Tmp_Mnu(this, "M6M11M3");
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                    Dsp_Rcd(db, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }
            _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
		}

        private void Frm6_11_3_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped files count only if StoreFiles accepts them. The attachment button is then
            // shown as holding items and the record is marked as changed, so the new files get
            // saved.
            if (_dropMan.StoreFiles(e))
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Frm6_11_3_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Mnu_Attachments_Click(System.Object sender, System.EventArgs e)
        {
            bool HaveAtts = false;
            // The owner job and record are set first, so the attachments form works on the record
            // now shown. Once Frm_Shw_Frm returns, any attachment change marks the record as
            // changed, and the button state follows whether any items remain undeleted.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), "");
            Attachments.DefInstance.SetDropManager(_dropMan);
            UIManagement.FormManager.Frm_Shw_Frm(Attachments.DefInstance);
            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            if (_dropMan.HasUndeletedItems())
            {
                HaveAtts = true;
            }
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(HaveAtts, this);
        }

		private void Frm6_11_3_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // Space is checked against the view-mode block without a message, and the form-level
            // KeyPress shows the reminder. Unblocked keys go to the toolbar hotkey processor,
            // which may change isDisplayingRecord.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);    // prevent default processing
            }

            if (!eventArgs.Handled)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        #region User Defined Fields

        private void Mnu_UserDefinedFields_Click(System.Object sender, System.EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// Loads the user-defined field values for the current record if none are loaded. If the
        /// record still has none, a supervisor is offered the dialog that defines a new field, and
        /// everyone else gets a blocked message. Otherwise the current view modes and modal state
        /// are copied to the manager before the screen is shown.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }
            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan);
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance);
                    // Defining a new field is not treated as an edit of this record, so the
                    // manager's change flag is reset after the dialog.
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
                _udfMan.IsParentModal = this.Modal;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A bolted window that is already visible is refreshed in place unless
                    // forceRedisplay is set. Otherwise any old window is closed and a new one is
                    // shown, owned by this form. Focus then goes back to this form so entry
                    // continues here.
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
                    this.Focus();
                }
                else
                {
                    // Without the bolted layout, the shared UserDefinedFields instance is shown
                    // instead.
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    UIManagement.FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance);
                }
            }
        }

        #endregion

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // When the notes panel is hidden while it had focus (focusOnImportantNotes is set in
            // ProcessCmdKey), focus moves to the next tab stop so it does not stay on a hidden
            // control.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // Text1[14] holds the notes text. If it is empty, or GetImportantNotes finds nothing
            // to show against existingNotes, the panel is hidden.
            if (String.IsNullOrEmpty(Text1[14].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string note = MBString.GetImportantNotes(Text1[14].Text, existingNotes);
            if (!String.IsNullOrEmpty(note))
            {
                ImportantNotes.SetText(note);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // The history is gathered for the trnmtl row and for every child table of trnmtl with
            // the same record id, and shown as one sortable list titled with the transmittal
            // number.
            decimal recordId = MBString.Str_Num_Val(Text1[0].Text);

            var auditRecords = RecordHistory.GetCompleteHistoryForRecord("trnmtl", recordId);

            foreach (var childTableName in DataDefs.GetChildTables("trnmtl"))
            {
                auditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTableName, recordId));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(auditRecords), "History for Transmittal " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // Checked already holds the state the user asked for. Turning history on switches
            // security viewing off first, because the two modes block entry in different ways.
            if (Mnu_ViewFieldHistory.Checked) // They wanna turn it on, so here we go
            {
                if (IsShowingSecurity)
                    Mnu_ViewSecurity.PerformClick();

                // History is read from the database, so unsaved edits must be settled first. Yes
                // saves, and if the record is still changed afterwards the save did not complete,
                // so the mode stays off. No reloads the record to drop the edits. Cancel leaves
                // the mode off.
                if (IsRecordChanged() != 0)
                {
                    // They made changes, but they want History...
                    var result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBoxArgs.mbYesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        // The record number is captured before saving, and the saved record is
                        // reloaded under that number once history is confirmed on.
                        decimal Rec_id = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;
                        using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                            Dsp_Rcd(db, Rec_id);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                            Dsp_Rcd(db, MBString.Str_Num_Val(Text1[0].Text));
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
                    var result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, MBMessageBoxArgs.mbYesNo);

                    if (result == DialogResult.Yes)
                    {
                        decimal Rec_id = MBString.Str_Num_Val(Text1[0].Text);

                        using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                            Dsp_Rcd(db, Rec_id);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // The header and grid indicators are set on this form and on a visible bolted
                // custom-fields window, so both show the same mode.
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
                _udfMan.IsShowingFieldHistory = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                // Turning history off clears the flags and reloads the record, which removes the
                // history indicators and shows current data.
                IsShowingFieldHistory = false;   // They don't hafta worry bout ever seeing this again...
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }
                using (var db = DatabaseConnection.singleton.Database.CreateConnection()) {
                    Dsp_Rcd(db, MBString.Str_Num_Val(Text1[0].Text));  // Let's reload the screen...  fresh from the Changes...
                }
            }
        }

        /// <summary>
        /// Grid redraw is paused while indicators change and turned back on at the end. Header
        /// changes also give the record's creation time. That time is passed to the custom-fields
        /// manager, and one minute after it is the cutoff for the tnmtln line changes: a record
        /// created at 10:00 passes 10:01.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            Grid1.Redraw = false;
            if (IsShowingFieldHistory)
            {
                decimal recordId = MBString.Str_Num_Val(Text1[0].Text);
                DateTime recordCreationTime;

                headerHistories = RecordHistory.GetFieldChangesForRecord("trnmtl", recordId, out recordCreationTime);
                _udfMan.ParentRecordCreationTime = recordCreationTime;

                gridHistories = RecordHistory.GetFieldChangesForChildRecords("tnmtln", recordId, recordCreationTime.AddMinutes(1));

                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
            }
            else
            {
                // With history off the grid list becomes empty, not null, so later code can go
                // through it without a null check.
                gridHistories = new List<FieldChange>();
                ZalriRix.MasterBuilder.UIManagement.FormManager.ClearHistoryIndicatorsForControls(this);
            }

            Grid1.Redraw = true;
        }

        private void Frm6_11_3_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Typed characters are checked with Keys.None (0), which matches neither allowed code.
            // So in either view mode every typed character is blocked with a reminder unless
            // Text1[0] has focus.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when the key must be blocked. Text1[0] is always exempt, so a record number
        /// can still be typed to move between records. As key codes, 123 is Keys.F12 and 118 is
        /// Keys.F7. If the user answers Yes to the reminder, the mode is left through its menu
        /// item, but the current key is still swallowed.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != 123)     // allow "{"
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBoxArgs.mbYesNo) == MBMessageBoxResults.Yes)
                        Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            else if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 118)    // only allow security request
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBoxArgs.mbYesNo) == MBMessageBoxResults.Yes)
                        Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the field values if none are loaded yet, then points any loaded values at the
        /// current record number. A record with no user-defined fields is left as it is.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }
            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Returns -1 when either the form or the custom-fields manager has unsaved changes, and 0
        /// otherwise. Callers test it against 0.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes)
                return -1;

            return 0;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Whether the notes panel has focus is recorded before each command key, for the
            // VisibleChanged handler. While the panel is visible, Return or Escape only hides it
            // and the key goes no further.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible)
            {
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);

        }

        protected override void WndProc(ref Message m)
        {
            // While a bolted custom-fields window is visible and this form is not active, a left
            // click on one of its children arrives as WM_PARENTNOTIFY. The control under the
            // cursor is found, so a click on a toolbar button or a menu can be carried out here
            // rather than lost.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible && m.Msg == WM_PARENTNOTIFY)
            {

                if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
                {
                    Point ScreenPoint = Cursor.Position;
                    Point ContainerPoint = this.PointToClient(ScreenPoint);
                    Control Control = this.GetChildAtPoint(ContainerPoint);

                    if (Control is MBToolBar)
                    {
                        var toolbar = Control as MBToolBar;
                        // Button bounds are relative to their ToolStrip, so the command strip's
                        // Left offset is added to compare them with a point relative to the
                        // toolbar.
                        ContainerPoint = toolbar.PointToClient(ScreenPoint); // need to be relative to toolbar
                        foreach (var item in toolbar.toolStrip_CommandButtons.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                var button = item as ToolStripButton;
                                Rectangle bounds = new Rectangle(button.Bounds.X + toolbar.toolStrip_CommandButtons.Left,
                                                                 button.Bounds.Y,
                                                                 button.Bounds.Width,
                                                                 button.Bounds.Height);

                                if (button != null && bounds.Contains(ContainerPoint))
                                {
                                    // A left down/up pair is injected and the message is not
                                    // passed to the base class, so the click takes effect once.
                                    mouse_event((uint)(MouseEventFlags.LEFTDOWN | MouseEventFlags.LEFTUP), (uint)ContainerPoint.X, (uint)ContainerPoint.Y, 0, 0);
                                    return; // don't process the click further up
                                }
                            }
                        }
                        foreach (var item in toolbar.toolStrip_DataControl.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                var button = item as ToolStripButton;
                                if (button.Bounds.Contains(ContainerPoint))
                                {
                                    mouse_event((uint)(MouseEventFlags.LEFTDOWN | MouseEventFlags.LEFTUP), (uint)ContainerPoint.X, (uint)ContainerPoint.Y, 0, 0);
                                    return; // don't process the click further up
                                }
                            }
                        }
                    }
                    else if (Control is MenuStrip)
                    {
                        MenuStrip MenuStrip = Control as MenuStrip;
                        ContainerPoint = MenuStrip.PointToClient(ScreenPoint); // need to be relative to MenuStrip
                        foreach (var menuEntry in MenuStrip.Items)
                        {
                            ToolStripMenuItem Item = menuEntry as ToolStripMenuItem;
                            if (Item != null && Item.Bounds.Contains(ContainerPoint))
                            {
                                // A top menu with children opens its drop-down list, and a leaf
                                // menu item runs directly.
                                if (Item.HasDropDownItems)
                                {
                                    Item.ShowDropDown();
                                }
                                else
                                {
                                    Item.PerformClick();
                                }
                                return; // don't process the click further up
                            }
                        }
                    }

                }
            }
            base.WndProc(ref m);
            // skipBtnCmd is reset after every message that reaches base handling.
            skipBtnCmd = false;

        }

        /// <summary>
        /// The handler is added once to each drop-down that holds tagged leaf items, however
        /// many it holds. RemoveMenuItemHandlers walks the items the same way.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Submenus are handled recursively. Removing before adding keeps exactly one
            // subscription when the method runs again on the same menu.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // Goes through the items in the same order as AddMenuItemHandlers.
                        // Removing a handler that was never added does nothing.
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 is handled here. It sets option security on the whole drop-down list, and
            // refreshes that menu's security indicator only while security is being viewed.
            if (e.KeyCode != Keys.F7) return;

            ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;

            ZalriRix.MasterBuilder.UIManagement.FormManager.SetOptionSecurity(menu);

            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
            }
        }

    }
}
