/*
 * Event handlers and helpers for a data-entry form that edits one record of table "reqinf", shown
 * to the user as "Request for Information". When the record number, client or vendor text box
 * loses focus, the code loads the record or fills the address and contact boxes from the database.
 * Two read-only modes, field history and security, are kept exclusive and enforced by several key
 * handlers that swallow input unless it is the mode's toggle key or a key the text box allows.
 * User-defined fields go through _udfMan and an optional bolted customFields window, and
 * attachments go through _dropMan. The handlers share the dirty flag Changes (-1 means changed),
 * the one-shot LstFcs flag and the mode flags.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Forms;
using PelraRo.VisualBasic.Compatibility;
using NorveTor.ORM;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using Bsl = ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_2 : VbxForm
	{
		/// <summary>
		/// Runs when a Text1 box loses focus. Index is the sender's position in the Text1 control
		/// array, and it selects which field-specific branch runs below.
		/// </summary>
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			int Index = Array.IndexOf(Text1, eventSender);
			decimal Lst_Job = 0;
			decimal Tmp_Clnnum = 0;
			decimal Tmp_Vndnum = 0;
			String Tmp_Key = String.Empty;
			String Addrss = String.Empty;
			decimal Sme_Nmbrs = 0;
			int LostFocusResult = 0;
			// A value of -1 is set just before focus is moved on purpose in the client branch. The
			// next Leave event is then ignored once and the flag goes back to 0, so that the
			// programmatic focus change does not trigger another lookup. Any value other than -1
			// or 0 skips all handling.
			if(LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if(LstFcs == 0)
			{
				// One connection serves every lookup in this handler and is disposed when the
				// using block ends.
				using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
				{
					if (Form.ActiveForm != null)
					{
						// The owning form is matched to the active form by caption text, so this
						// work is skipped when focus moved because another window was activated.
						if (Text1[Index].FindForm().Text == Form.ActiveForm.Text)
						{
							if (Array.IndexOf(Text1, eventSender) == 8)
							{
								// When box 8 is left, the numeric value of box 3 is stored
								// globally as a string, for example "  42" becomes "42".
								GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString();
							}
						}
					}
					// The shared lost-focus routine runs for every box before the per-field
					// branches below.
					LostFocusResult = FormManager.Frm_Txt_Lfc(Text1[Index]);

					//Handle highlighted textboxes
					if(Form.ActiveForm != null)
					{
						if(Text1[Index].FindForm().Text == Form.ActiveForm.Text)
						{
							switch(Array.IndexOf(Text1, eventSender))
							{
								case 0:
									// An empty record number does nothing. Otherwise its numeric
									// value is passed to Dsp_Rcd to load that record.
									if(Text1[0].Text != "")
									{
										Lst_Job = MBString.Str_Num_Val(Text1[0].Text);
										Dsp_Rcd(Lst_Job);
									}
									break;
								case 22:
									// The lookup only runs while the box has the normal window
									// background, so a box drawn in any other color is left alone.
									if(Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window))
									{
										Tmp_Clnnum = MBString.Str_Num_Val(Text1[22].Text);
										Tmp_Vndnum = MBString.Str_Num_Val(Text1[3].Text);
										// The cross-check runs only when both numbers are
										// positive. On a mismatch it shows a warning and still
										// goes on to load the address.
										if(Tmp_Vndnum > 0 && Tmp_Clnnum > 0)
										{
											Sme_Nmbrs = MBString.Str_Num_Val(MiddleMan.GetField(db, "actrec", "clnnum", Tmp_Vndnum.ToString(), "recnum"));
											if(Sme_Nmbrs != Tmp_Clnnum)
											{
												MBMessageBox.mbMsgBox("Warning: Selected Client is not the Client on the job.");
											}
										}
										Tmp_Key = Tmp_Clnnum.ToString();
										// GetField returns the five columns in one tab-separated
										// string. If nothing comes back, the length is zero and no
										// box is changed.
										Addrss = MiddleMan.GetField(db, "reccln", "addrs1,addrs2,ctynme,state_,zipcde", Tmp_Key, "Recnum");
										if(Addrss.Length > 0)
										{
											// Clearing the vendor box keeps only one of client or
											// vendor set. The vendor branch clears the client box
											// in the same way.
											Text1[6].Text = "";
											// Str_Nxt_Str takes Addrss by ref and removes each
											// piece it returns, so the five calls read addrs1,
											// addrs2, ctynme, state_ and zipcde in order.
											// Reordering these lines would put values in the wrong
											// boxes.
											Text1[13].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[14].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[12].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[21].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[23].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											String fieldForContact = "cntnme";
											// Only the contact row with linnum 1 is read for this
											// client number.
											string queryForContact = "SELECT " + fieldForContact + " FROM clncnt WHERE recnum = " + Tmp_Key + " And linnum = 1";
											string[] cntPhone = new string[2];
											// Execute Query
											RowData rdCon = MiddleMan_Extensions.ReadData(db, queryForContact);
											List<string> ivCon = rdCon.GetFieldData();
											// The contact box is cleared first, so it stays empty
											// when no contact row exists.
											Text1[10].Text = string.Empty;
											if (ivCon.Count > 0)
											{
												cntPhone = MBString.ConvertToStringArray(ivCon[0]);
												// The second element of the converted first row is
												// what goes into the contact box.
												Text1[10].Text = cntPhone[1];
											}
											// This is set before the focus move, so the next Leave
											// event is skipped by the check at the top.
											LstFcs = -1;
											FormManager.Frm_Set_Fcs(Text1[10]);
										}
									}
									break;
								case 6:
									// This mirrors the client branch but reads actpay and vndcnt.
									// It does not set LstFcs before moving focus, so the next
									// Leave event is handled normally.
									if(Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window))
									{
										Tmp_Vndnum = MBString.Str_Num_Val(Text1[6].Text);
										Tmp_Key = Tmp_Vndnum.ToString();
										Addrss = MiddleMan.GetField(db, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", Tmp_Key, "Recnum");
										if(Addrss.Length > 0)
										{
											Text1[22].Text = "";
											Text1[13].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[14].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[12].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[21].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											Text1[23].Text = MBString.Str_Nxt_Str(1, ref Addrss, "\t");
											String que_fld = "cntnme";
											string wss = "SELECT " + que_fld + " FROM vndcnt WHERE recnum = " + Tmp_Key + " And linnum = 1";
											string[] cntPhone = new string[2];
											// Execute Query
											RowData rdCon = MiddleMan_Extensions.ReadData(db, wss);
											List<string> ivCon = rdCon.GetFieldData();
											Text1[10].Text = string.Empty;
											if (ivCon.Count > 0)
											{
												cntPhone = MBString.ConvertToStringArray(ivCon[0]);
												Text1[10].Text = cntPhone[1];
											}
											FormManager.Frm_Set_Fcs(Text1[10]);
										}
									}
									break;
							}
						}
					}
				}
		
			}

		}

		private void TextNote_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Changes is passed by ref so the spell-checker entry routine can update the form's
			// dirty flag.
			FormManager.Frm_Txt_Gfc_SpellChecker(ref Changes, TextNote[Array.IndexOf(TextNote, eventSender)]);
		}

		private void TextNote_KeyDown(Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
		{
			// In field-history mode every key is marked handled, so the text is never edited. F12
			// on a box that has change history opens its history list using headerHistories, which
			// SetFieldHistoryIndicators fills.
			if (this.IsShowingFieldHistory)
			{
				// ignore modifications
				WpfTextBox activeHistoryTextBox = (WpfTextBox)eventSender;
				if (activeHistoryTextBox.HasChangeHistory && eventArgs.Key == Key.F12)
				{
                    bool toshowMessage = false;
					if (!activeHistoryTextBox.IsAllowedKeyForHistoryOrSecurityMode(eventArgs.Key, ref toshowMessage))
					{
						RecordHistory.ShowFieldHistory(this.headerHistories, activeHistoryTextBox.DataField, "Request for Information", Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}
			else if (this.IsShowingSecurity && eventArgs.Key != Key.F7)
			{
				// ignore modifications
                bool tohideSecurityModeMessage = false;
				if (!((WpfTextBox)eventSender).IsAllowedKeyForHistoryOrSecurityMode(eventArgs.Key, ref tohideSecurityModeMessage))
				{
					eventArgs.Handled = true;
					return;
				}
			}

			// The spell-checker key routine may set Changes through the ref argument.
			FormManager.Frm_Key_Dwn_SpellChecker(TextNote[Array.IndexOf(TextNote, eventSender)], eventArgs.Key, ref Changes);

			// This runs after the key is processed, so pressing F7 in security mode refreshes the
			// indicator for this box.
			if (this.IsShowingSecurity)
			{
				// Update Security indicator based on the Control the Security Mode Hotkey was pressed
				FormManager.UpdateSecurityIndicator(TextNote[Array.IndexOf(TextNote, eventSender)]);
			}
		}

		private void TextNote_KeyPress(Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
		{
			if (eventArgs.Key == Key.Escape)
			{
				// "%{F4}" is SendKeys syntax for Alt+F4, so Escape closes the active window.
				SendKeys.Send("%{F4}");
			}
		}

		private void TextNote_PreviewKeyDown(Object eventSender, System.Windows.Input.KeyEventArgs eventArgs)
		{
			// Showing the reminder prompt is allowed here. The WPF-specific check below decides
			// whether the key is swallowed.
			if (BlockKeyEntryForWpfTextbox(eventSender, eventArgs.Key, true))
			{
				eventArgs.Handled = true;
				return;
			}
		}

		private void TextNote_PreviewMouseClick(Object eventSender, MouseButtonEventArgs eventArgs)
		{
			if (IsShowingFieldHistory || IsShowingSecurity)
			{
				// Set the focus first to the listbox_fieldHistory because the link click
				// event will refresh the listbox, so the index will be retained.
				// Else the index will be reset to zero because the event listener requires having focus on the listbox
                if (eventArgs.LeftButton == MouseButtonState.Pressed)
				    ((Control)eventSender).Focus();

				// Prevent the change of mouse cursors
				eventArgs.Handled = true;
			}
		}

		private void TextNote_Leave(Object eventSender, EventArgs eventArgs)
		{
			// The shared lost-focus routine is applied to the note box. No field-specific handling
			// follows.
			int LostFocusResult = FormManager.Frm_Txt_Lfc(TextNote[Array.IndexOf(TextNote, eventSender)]);
		}

		private void TextNote_TextChanged(System.Object sender, EventArgs args)
		{
			// Any edit marks the record dirty. IsRecordChanged reads this flag together with the
			// user-defined-field changes.
			Changes = -1;  
		}

		private void Frm6_11_2_Shown(Object eventSender, EventArgs eventArgs)
		{
			// The form is compressed before the title is built, because the title depends on the
			// final width.
			CompressTheForm();

			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

			// refresh IsParentMaximized because form.Shown is the last event called when form is displayed.
            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;

			// if the custom fields is a bolted form, display it
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				// A bolted user-defined-field screen is shown without taking focus, and any open
				// instance is rebuilt.
				ShowCustomFieldsScreen(true, true);
			}

			FormManager.Frm_Tmp_Mnu(this, "M6M11M2");

			//Display a record if one is passed
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				Dsp_Rcd(MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				GlobalConstants.DlgDrl = "";
			}

			// The drop manager is filled after any passed record has been displayed, so it is
			// keyed to the loaded record's numbers and to the trimmed text of box 5.
			_dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text), ThsFle,
																			MBString.Str_Num_Val(Text1[0].Text),
																			Text1[5].Text.Trim(),
																			"Request for Information");

		}

		private void Frm6_11_2_DragDrop(Object eventSender, DragEventArgs eventArgs)
		{
					// The attachment button and the dirty flag change only when StoreFiles reports
					// that files were stored.
					if (_dropMan.StoreFiles(eventArgs))
					{
						FormManager.Frm_Load_Attachment_Button(true, this);
						Changes = -1;
					}
				
		}

        private void Frm6_11_2_DragEnter(Object eventSender, DragEventArgs eventArgs)
        {
						// The drag effect is set by ref on the event arguments that the drop
						// manager receives.
						_dropMan.SetEffect(ref eventArgs);
        }

        private void Mnu_Attachments_Click(System.Object eventSender, EventArgs eventArgs)
        {
            bool Continue_ = false;
            // The owner keys are refreshed from the current boxes before the attachment screen
            // opens, so attachments belong to the record on screen.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[5].Text.Trim());

            ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance, 1);
            // After Frm_Shw_Frm returns, changes made to attachments mark the record dirty.
            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            if (_dropMan.HasUndeletedItems()) //46916
            {
                Continue_ = true;
            }
            // The attachment button is shown as populated only when undeleted items remain.
            FormManager.Frm_Load_Attachment_Button(Continue_, this);
        }

        private void Frm6_11_2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            short keyCode = (short)eventArgs.KeyCode;

            // Only Space is checked against the view modes here, with no prompt. Every other key
            // goes straight to the hotkey processor.
            if (keyCode == (short)Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(eventSender, (ushort)keyCode, false);
            }

            // Check if Hotkeys needs to be processed first
            // Key F7 = Toggle Security
            // Key F8 = Toggle Column Options
            // Key F10 = Toggle Importent Notes
            // Key F12 = Toggle History
            // Shif + F12 = Toggle Record History
            if (!eventArgs.Handled)
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
        }

        /// <summary>
        /// Passing forceRedisplay as true rebuilds a bolted screen even if one is already visible.
        /// </summary>
        private void Mnu_UserDefinedFields_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// this is assigned here to avoid focusing to the custom fields screen during new() in ShowCustomFieldsScreen
			ShowCustomFieldsScreen(false, true);
		}

        /// <summary>
        /// Shows the user-defined fields for the current record. It first loads the definitions if
        /// none are loaded. If there are still none, a supervisor can define new ones and anyone
        /// else gets the blocked message.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            // The definitions are loaded at most once while UDFData stays empty, using ThsFle and
            // the current record number.
            if(_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count == 0)
            {
                if (Bsl.Security.IsCurrentUserSupervisor)
                {
                    ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance, 1);
                    // The dirty flag is reset after the properties screen closes, so defining
                    // fields does not count as a change to the record.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                // The form's modes and modality are copied to the manager before anything is
                // shown, so the fields screen opens in the same mode.
                _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = this.IsShowingSecurity;
                _udfMan.IsParentModal = this.Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A visible bolted screen is only refilled unless a redisplay is forced.
                    // Otherwise any old instance is closed and a new one is shown owned by this
                    // form.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                        customFields.PopulateEntries();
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

                    // Focus returns to this form after the bolted screen is shown or refilled.
                    this.Focus();
                }
                else
                {
                    // A non-bolted screen uses the shared default instance, which gets this form's
                    // manager each time.
                    ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance, 1);
                }
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // focusOnImportantNotes is recorded in ProcessCmdKey. When the notes panel is hidden
            // while it had focus, focus moves on to the next tab stop.
            if (ImportantNotes.Visible == false)
            {
                if(focusOnImportantNotes)
                    FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // Box 33 holds the important-notes text. When it is empty, the panel is hidden and
            // nothing else is done.
            if (string.IsNullOrEmpty(this.Text1[33].Text)) //IMPORTANT_NOTES
            {
                this.ImportantNotes.Visible = false;
                return;
            }

            // GetImportantNotes receives the existing notes as well. An empty result hides the
            // panel instead of showing it.
            string importantNoteText = MBString.GetImportantNotes(this.Text1[33].Text, existingNotes); //IMPORTANT_NOTES
            if (!String.IsNullOrEmpty(importantNoteText))
            {
                this.ImportantNotes.SetText(importantNoteText);
            }
            else
                this.ImportantNotes.Visible = false;
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // The parent's history is listed first, and then the history of each child table of
            // "reqinf" for the same record number is appended. The sortable list lets the viewer
            // reorder the combined entries.
            decimal RecordId = MBString.Str_Num_Val(Text1[0].Text);
            List<AuditRecord> RecordHistory = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetCompleteHistoryForRecord("reqinf", RecordId);

            var childTables = ZalriRix.DataAccess.DataDefs.GetChildTables("reqinf");
            foreach (var child in childTables)
            {
                RecordHistory.AddRange(ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetCompleteHistoryForRecord(child, RecordId));
            }

            ZalriRix.MasterBuilder.UIManagement.RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(RecordHistory),
                "History for Request for Information " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Checked holds the state the menu item has just taken. True enters history mode and
            // false leaves it.
            if (Mnu_ViewFieldHistory.Checked)
            {
                // Security mode is switched off first, so both read-only modes are never on
                // together.
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                if(IsRecordChanged() != 0)
                {
                    // With unsaved changes, Yes saves and then reloads, No discards the edits by
                    // reloading, and Cancel unchecks the item and stays in normal mode.
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MsgBoxStyle.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        // The record number is captured before the save, so the same record is
                        // reloaded afterwards.
                        decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // If the record is still dirty after the save, the save is treated as
                        // failed and history mode is not entered.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;
                        // Load the saved data
                        this.Dsp_Rcd(recnum);
                    }
                    else if (result == DialogResult.No)
                    {
                        decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
                        this.Dsp_Rcd(recnum);
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // The mode flag is set before the indicators, and then the same mode is passed to
                // the manager and to a visible bolted screen.
                this.IsShowingFieldHistory = true;
                this.SetFieldHistoryIndicators();

                _udfMan.IsShowingFieldHistory = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                this.IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }

                // On leaving history mode the record is redisplayed from the database to restore
                // normal display.
                this.Dsp_Rcd(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        private void SetFieldHistoryIndicators()
        {
            decimal recordId = MBString.Str_Num_Val(Text1[0].Text);

            DateTime recordCreationTime;
            // Returns the per-field change lists, which are kept in headerHistories for the F12
            // lookups, and gives the record's creation time through the out parameter.
            headerHistories = RecordHistory.GetFieldChangesForRecord("reqinf", recordId, out recordCreationTime);
            _udfMan.ParentRecordCreationTime = recordCreationTime;
            // The controls are flagged from the same list, so the indicators match what F12 will
            // show.
            FormManager.SetHistoryFlagForControls(this, this.headerHistories);
        }

        private void Frm6_11_2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Keys.None never equals F12 or F7, so while either mode is on, every key press
            // outside box 0 is blocked and prompts the user.
            eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when the key should be swallowed. History mode is checked before security
        /// mode. Box 0, the record number, stays editable so the user can move to another record,
        /// and each mode's own toggle key still passes.
        /// </summary>
        private bool BlockKeyEntry(System.Object eventSender, int KeyAscii, bool showMessage)
        {
            if (this.IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != (int)Keys.F12)
            {
                if (showMessage)
                {
                    // Answering Yes leaves the mode through its menu item. The key is still
                    // blocked, because the method returns true either way.
                    if ((DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText,
                                                                            (int)MsgBoxStyle.YesNo) == DialogResult.Yes)
                    {
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                }
                return true;
            }
            else if (this.IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != (int)Keys.F7)
            {
                if (showMessage)
                {
                    if ((DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security." +
                                "\n\nDo you want to exit this mode and return to normal entry mode?",
                                (int)MsgBoxStyle.YesNo) == DialogResult.Yes)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// This is the WPF text-box variant. It also asks the box whether the key is allowed, for
        /// example for navigation, and that check may reset showMessage through its ref argument.
        /// </summary>
        private bool BlockKeyEntryForWpfTextbox(System.Object sender, Key key, bool showMessage)
        {
            if (this.IsShowingFieldHistory && this.ActiveControl != Text1[0] && key != Key.F12)
            {
                // This is enough to thwart any modification in the fields.
                if (!((WpfTextBox)sender).IsAllowedKeyForHistoryOrSecurityMode(key, ref showMessage))
                {
                    if (showMessage)
                    {
                        if ((DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText,
                                                                                (int)MsgBoxStyle.YesNo) == DialogResult.Yes)
                        {
                            Mnu_ViewFieldHistory.PerformClick();
                        }
                    }
                    return true;
                }
            }
            // This is a separate check rather than an else branch, so security mode is still
            // tested after the history branch lets a key through.
            if (this.IsShowingSecurity && ActiveControl != Text1[0] && key != Key.F7)
            {
                if (!((WpfTextBox)sender).IsAllowedKeyForHistoryOrSecurityMode(key, ref showMessage))
                {
                    if (showMessage)
                    {
                        if ((DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security." +
                                    "\n\nDo you want to exit this mode and return to normal entry mode?",
                                    (int)MsgBoxStyle.YesNo) == DialogResult.Yes)
                        {
                            Mnu_ViewSecurity.PerformClick();
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        #region UDF Methods

        private void RefreshCustomFields()
        {
            // Definitions are loaded only when none are loaded yet. The parent record is updated
            // only if any fields exist.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }
        #endregion UDF Methods

        private int IsRecordChanged()
        {
            // It follows the form's -1/0 convention, returning -1 when either the form or the
            // user-defined fields are dirty.
            if (Changes != 0 || _udfMan.Changes)
                return -1;
            else
                return 0;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Whether the notes panel was active is recorded before any key is processed, for use
            // by ImportantNotes_VisibleChanged.
            focusOnImportantNotes = (this.ActiveControl == this.ImportantNotes);

            if (this.ImportantNotes.Visible)
            {
                // While the panel is visible, Escape or Enter hides it and is consumed, so the key
                // does not reach the form.
                if (keyData == Keys.Escape || keyData == Keys.Enter)
                {
                    this.ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // While a bolted fields window is visible and this form is not active, a click on this
            // form arrives as WM_PARENTNOTIFY with WM_LBUTTONDOWN. The code looks up the child
            // under the pointer and acts on the click itself.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                // for custom Fields displayed, accommodate the click events of the buttons and menu items
                // Capture Click of mouse outside the current locus
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                    {
                        if (Form.ActiveForm != this)
                        {
                            // get the absolute position of the mouse
                            System.Drawing.Point absolutePosMouse = System.Windows.Forms.Cursor.Position;

                            // get point of the mouse in the form
                            System.Drawing.Point thisFormMouse = this.PointToClient(absolutePosMouse);

                            // get the child located on the point clicked
                            Control childControlWithMouse = this.GetChildAtPoint(thisFormMouse);

                            if (childControlWithMouse is MBToolBar)
                            {
                                MBToolBar mbToolbar = childControlWithMouse as MBToolBar;
                                // The pointer is converted to toolbar coordinates before the
                                // button bounds are compared.
                                thisFormMouse = mbToolbar.PointToClient(absolutePosMouse);

                                foreach (var item in mbToolbar.toolStrip_CommandButtons.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        var btn = item as ToolStripButton;
                                        // Command-button bounds are relative to their own strip,
                                        // so the strip's Left offset is added before the hit test.
                                        // The data-control buttons below are tested without an
                                        // offset.
                                        Rectangle btnRectangle = new Rectangle(btn.Bounds.X + mbToolbar.toolStrip_CommandButtons.Left, btn.Bounds.Y, btn.Bounds.Width, btn.Bounds.Height);
                                        if (btn != null && btnRectangle.Contains(thisFormMouse))
                                        {
                                            // A matching button passes the click to mouse_event,
                                            // and the method returns without running base.WndProc.
                                            mouse_event(6, (uint)thisFormMouse.X, (uint)thisFormMouse.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }

                                foreach (var item in mbToolbar.toolStrip_DataControl.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        var btn = item as ToolStripButton;
                                        if (btn.Bounds.Contains(thisFormMouse))
                                        {
                                            mouse_event(6, (uint)thisFormMouse.X, (uint)thisFormMouse.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (childControlWithMouse is MenuStrip)
                            {
                                var menuStrip = childControlWithMouse as MenuStrip;
                                thisFormMouse = menuStrip.PointToClient(absolutePosMouse);

                                foreach (var item in menuStrip.Items)
                                {
                                    if (item is ToolStripMenuItem)
                                    {
                                        var menuItem = item as ToolStripMenuItem;
                                        if (menuItem.Bounds.Contains(thisFormMouse))
                                        {
                                            // A top-level menu item opens its drop-down if it has
                                            // one. Otherwise it is clicked directly.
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
                }
            }
            base.WndProc(ref m);
            // The flag is cleared after each message that reaches base processing. The early
            // returns above leave it unchanged.
            skipBtnCmd = false;
        }

        /// <summary>
        /// Walks a menu's drop-down items recursively and skips separators. Any drop-down that
        /// holds a leaf item with a Tag gets DropDownItem_KeyDown on its KeyDown event.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            // The handler is removed before it is added, so a drop-down keeps
                            // exactly one subscription even when several tagged items or repeated
                            // calls reach this line.
                            menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                            menuItem.DropDown.KeyDown += new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers and removes the same subscriptions along the same recursive
        /// walk.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
           // Only F7 is handled. It applies option security to the open drop-down and, in security
           // mode, refreshes that drop-down's indicator.
           if (e.KeyCode != Keys.F7)
               return;

            ToolStripDropDownMenu menuDropDown = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(menuDropDown);
            if (this.IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menuDropDown);
            }
        }
	}
}
