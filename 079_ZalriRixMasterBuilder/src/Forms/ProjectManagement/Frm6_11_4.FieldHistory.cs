/*
 * Handles the submittal entry form's text-box and grid-editor events, attachments, user-defined
 * fields and the field-history and security viewing modes. When a header box loses focus, the form
 * reloads a record or fills address and contact boxes from a client or vendor record. Every
 * history or reload path ends in Dsp_Rcd, and `Changes` with `_udfMan.Changes` decides whether a
 * record counts as edited. Key handling is shared: `BlockKeyEntry` stops typing while a viewing
 * mode is on, and `WndProc` forwards clicks on this form while the bolted custom-fields window is
 * open.
 */
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_4
		: CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Runs when any `Text1` box loses focus; the sender's position in the `Text1` array picks
		/// the work to do. `LstFcs` of -1 makes the handler skip exactly one call and reset to 0,
		/// so the focus move made after a client lookup does not start another lookup.
		/// </summary>
		private void Text1_Leave(Object eventSender, System.EventArgs eventArgs)
		{
			decimal Cst_Num = 0;
			int Indx = 0;
			decimal ThsCnt = 0;
			decimal ClnRlt = 0;
			decimal ActRlt = 0;
			decimal Doc_Num = 0;
			String Tbl_Nme = String.Empty;
			String strHolder = String.Empty;

			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}


			if (LstFcs == 0)
			{

				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					// Work is done only when the form owning the box has the same caption as the
					// active form, so leaving because another window was activated changes
					// nothing.
					if (Text1[(Array.IndexOf(Text1, eventSender))].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
					{
						if ( Array.IndexOf( Text1, eventSender) == 8)
						{
							// Leaving box 8 copies box 3's numeric value into
							// `GlobalConstants.JobAct` as text.
							GlobalConstants.JobAct = Str_Num_Val( Text1[3].Text).ToString();
						}
					}
				}
				// `Indx` is assigned here but none of the branches below read it.
				Indx = UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					{
						var withBlock = Text1[(Array.IndexOf(Text1, eventSender))];
						if (withBlock.FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
						{
							using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
							{
								switch(  Array.IndexOf( Text1, eventSender))
								{ 
								// Box 0 holds the record number; a non-empty value reloads that
								// record through Dsp_Rcd.
								case  0 : 
									if ( Text1[0].Text != "")
									{
										Cst_Num = Str_Num_Val(Text1[0].Text);
										Dsp_Rcd(cnn, Cst_Num);
									} 

									break;
								case  22 : 
									// The lookup only runs while the box has the normal window
									// background, so a box shown with another colour is skipped.
									if (Text1[(Array.IndexOf(Text1, eventSender))].BackColor.Equals(SystemColors.Window))
									{
										ClnRlt = Str_Num_Val(Text1[22].Text);
										ActRlt = Str_Num_Val(Text1[3].Text);
										// The job-mismatch warning needs both numbers above zero.
										// It only informs the user, and the address fill below
										// still runs.
										if (ActRlt > 0 && ClnRlt > 0)
										{
											ThsCnt = Str_Num_Val(MiddleMan.GetField(cnn, "actrec", "clnnum", ActRlt.ToString(), "recnum"));
											if (ThsCnt != ClnRlt)
											{
												MBMessageBox.mbMsgBox("Warning: Selected Client is not the Client on the job.");
											}
										}

										Tbl_Nme = ClnRlt.ToString();
										// The five columns come back in one tab-separated string
										// and are read off in the order they are listed, so addrs1
										// goes to box 11, addrs2 to 4, ctynme to 2, state_ to 21
										// and zipcde to 20.
										strHolder = MiddleMan.GetField(cnn, "reccln", "addrs1,addrs2,ctynme,state_,zipcde", Tbl_Nme, "Recnum");
										if ((strHolder.Length > 0))
										{
											// Clearing box 12 keeps a vendor number from standing
											// next to the client address just loaded; the vendor
											// branch clears box 22 the same way.
											Text1[12].Text = "";
											Text1[11].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[4].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[2].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[21].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[20].Text = Str_Nxt_Str(1, ref strHolder, "\t");

											String SqlQry = "cntnme";
											String strSql = "SELECT " + SqlQry + " FROM clncnt WHERE recnum = " + Tbl_Nme + " And linnum = 1";
											string[] strCur = new string[2];
											RowData rd1 = cnn.ReadData(strSql);

											List<string> fieldData = rd1.GetFieldData();
											Text1[1].Text = string.Empty;
											if (fieldData.Count > 0)
											{
												strCur = ConvertToStringArray(fieldData[0]);
												// The contact name is taken from element 1 of the
												// array built from the first returned row.
												Text1[1].Text = strCur[1];
											}
											// Marks the next Leave event to be skipped before
											// focus is moved to the contact box.
											LstFcs = -1;
											UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
										}
									} 

									break; 
								case  12 : 
									if (Text1[(Array.IndexOf(Text1, eventSender))].BackColor.Equals(SystemColors.Window))
									{
										// Same fill as the client branch, but it reads the vendor
										// tables and does not set `LstFcs` before moving focus.
										Doc_Num = Str_Num_Val(Text1[12].Text);
										Tbl_Nme = Doc_Num.ToString();
										strHolder = MiddleMan.GetField(cnn, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", Tbl_Nme, "Recnum");
										if ((strHolder.Length > 0))
										{
											Text1[22].Text = "";
											Text1[11].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[4].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[2].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[21].Text = Str_Nxt_Str(1, ref strHolder, "\t");
											Text1[20].Text = Str_Nxt_Str(1, ref strHolder, "\t");

											String SqlQry = "cntnme";
											String strSql = "SELECT " + SqlQry + " FROM vndcnt WHERE recnum = " + Tbl_Nme + " And linnum = 1";
											string[] strCur = new string[2];
											RowData rd = cnn.ReadData(strSql);

											List<string> fieldData = rd.GetFieldData();
											Text1[1].Text = string.Empty;
											if (fieldData.Count > 0)
											{
												strCur = ConvertToStringArray(fieldData[0]);
												Text1[1].Text = strCur[1];
											}

											UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
										}
									}

									break;
								}
							}
						}
					}
				}
			}
		} 

		/// <summary>
		/// `Text2` is the floating editor laid over `Grid1`; its handlers pass typing, focus and
		/// mouse actions to GridManager.
		/// </summary>
		private void Text2_TextChanged(Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.GridManager.Grd_Tbc(Grid1, Text2);
		} 

		private void Text2_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.GridManager.Grd_Fcs(Grid1, Text2);
		} 

		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// `Changes` is passed by reference so the grid manager can mark the record as edited.
			UIManagement.GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref  Changes);
		} 

		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
            using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                UIManagement.GridManager.Grd_Prt(cnn, Grid1, Text2, ref  Changes,  ref KeyAscii);
				// Setting `KeyAscii` to 0 is how the grid manager rejects a character. Any other
				// value replaces the typed character.
				if ( KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		} 

		private void SubType_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.FormManager.Frm_Cmb_Gfc(SubType);
		} 

		private void SubType_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// The combo helper can rewrite or cancel the key the same way the grid editor does,
			// with 0 meaning the key is dropped.
			UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		} 
		private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			// Dividing the MouseButtons flag by 0x100000 gives a small button number, so Left
			// becomes 1 and Right becomes 2.
			int Button = (int)eventArgs.Button / 0x100000;
			UIManagement.GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		} 

		private void Text2_Leave(Object eventSender, System.EventArgs eventArgs)
		{
			if (Form.ActiveForm != null)
			{
				if (this.Text == Form.ActiveForm.Text)
				{
					// Grid1_LeaveCell only runs when this form is the active one, so switching
					// windows does not commit the cell. The editor is hidden on every leave either
					// way.
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			UIManagement.GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		} 


		#region Non-Event Code

		private void Frm6_11_4_Shown(object sender, EventArgs e)
		{
			CompressTheForm();

			//set dynamic window title and add the ending "..."
			this.Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

			// The custom-fields manager is told whether this form opened maximized before the
			// bolted custom-fields window is shown.
			_udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, true);
			}

			UIManagement.FormManager.Frm_Tmp_Mnu(this, "M6M11M4");
			
			//reload record when invoked with a record number
			if (Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(cnn, Str_Num_Val(GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";
			}

			//set the dropmanager
			_dropMan.Populate("actrec", Str_Num_Val(Text1[3].Text), ThsFle, Str_Num_Val(Text1[0].Text), Text1[14].Text.Trim(), "");

		}


		private void Frm6_11_4_DragDrop(object sender, DragEventArgs e)
		{
			if (_dropMan.StoreFiles(e))
			{
				UIManagement.FormManager.Frm_Load_Attachment_Button(true, this);
				// A successful drop sets `Changes` to -1, which IsRecordChanged treats as an
				// unsaved edit.
				Changes = -1;
			}
		}

		private void Frm6_11_4_DragEnter(object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		private void Mnu_Attachments_Click(object sender, EventArgs e)
		{
			bool HavAttDoc = false;
			// The owner keys are refreshed before the attachments form opens, because the boxes
			// may have changed since the form was shown.
			_dropMan.UpdateParentOwner(Str_Num_Val(Text1[3].Text), Str_Num_Val(Text1[0].Text), Text1[14].Text.Trim());
			Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
			UIManagement.FormManager.Frm_Shw_Frm(Forms.Common.Attachments.DefInstance, 1);
			
			// `_dropMan.Changes` and HasUndeletedItems are read once the show call returns, and
			// they decide the dirty flag and the attachment button state.
			if (_dropMan.Changes)
			{
				Changes = -1;
			}

			if (_dropMan.HasUndeletedItems())
			{
				HavAttDoc = true;
			}

			UIManagement.FormManager.Frm_Load_Attachment_Button(HavAttDoc, this);
		}
		private void Frm6_11_4_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			//added for WI 5651 
			//Blocked Space Key entry while in showing history mode or showing history security mode
			if (eventArgs.KeyCode == Keys.Space)
			{
				// Space is checked without a message box, because the KeyPress handler shows the
				// reminder for the same keystroke.
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}

			if (!eventArgs.Handled)
			{
				// The hotkey processor only sees keys that BlockKeyEntry let through.
				UIManagement.FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}
		#endregion

		#region UDF

		private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
		{
			ShowCustomFieldsScreen(false, true);
		}

		/// <summary>
		/// `skipCustomFieldsEntryFocus` leaves focus where it is, and `forceRedisplay` rebuilds a
		/// bolted window that is already visible instead of refreshing it.
		/// </summary>
		private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
		{
			_udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

			if (_udfMan.UDFData.Count == 0)
			{
				// Definitions are loaded on demand, keyed by `ThsFle` and the current record
				// number.
				_udfMan.Populate(ThsFle, Str_Num_Val(Text1[0].Text));
			}

			if (_udfMan.UDFData.Count == 0)
			{
				//if user is permitted, provide this form for them
				if (BusinessLogic.Security.IsCurrentUserSupervisor)
				{
					Forms.Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					Forms.Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
					UIManagement.FormManager.Frm_Shw_Frm(Forms.Common.UserDefinedFieldProperties.DefInstance, 1);
					// Defining fields from here is not a change to the record, so the manager's
					// dirty flag is reset afterwards.
					_udfMan.Changes = false;
				}
				else
				{
					MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				}

				return;
			}

			_udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
			_udfMan.IsShowingSecurity = IsShowingSecurity;
			// The viewing-mode flags are copied to the manager on every call, so the custom-fields
			// screen opens in the same mode as this form.
			_udfMan.IsParentModal = Modal;

			if (_udfMan.IsBoltedEntryScreen)
			{
				if (customFields != null && customFields.Visible && !forceRedisplay)
				{
					customFields.PopulateEntries();
				}
				else
				{
					if (customFields != null) customFields.Close();
					customFields = null;
					// A new bolted window is created each time, shown as owned by this form, and
					// focus is handed back to this form.
					customFields = new Forms.Common.UserDefinedFields();
					customFields.SetUDFManager(_udfMan);
					customFields.Show(this);
				}

				this.Focus();
			}
			else
			{
				Forms.Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
				UIManagement.FormManager.Frm_Shw_Frm(Forms.Common.UserDefinedFields.DefInstance, 1);
			}
		}

		#endregion
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			// `focusOnImportantNotes` is recorded in ProcessCmdKey just before the notes are
			// hidden, so focus only moves on when the notes panel held it.
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}

		private void DisplayImportantNote(string existingNotes = "")
		{
			// Box 33 feeds the notes panel. The panel is hidden when the box is empty or when
			// GetImportantNotes returns nothing.
			if (string.IsNullOrEmpty(Text1[33].Text))
			{
				ImportantNotes.Visible = false;
			}
			else
			{
				string notes = GetImportantNotes(Text1[33].Text, existingNotes);
				if (!string.IsNullOrEmpty(notes))
				{
					ImportantNotes.SetText(notes);
				}
				else
				{
					ImportantNotes.Visible = false;
				}
			}
		}

		#region Record Audit History

		
		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			//get key for this record - Recnum
			decimal recordKey = Str_Num_Val(Text1[0].Text);

			//Fetch history for this record
			List<UIManagement.AuditRecord> history = UIManagement.RecordHistory.GetCompleteHistoryForRecord("submtl", recordKey);

			//add child records' history also. -- Added for WI 2370
			List<string> childTables = DataDefs.GetChildTables("submtl");
			foreach (string tblName in childTables)
			{
				//add child table history
				history.AddRange(UIManagement.RecordHistory.GetCompleteHistoryForRecord(tblName, recordKey));
			}

			UIManagement.RecordHistory.DisplayRecordHistory(
				new SortableBindingList<UIManagement.AuditRecord>(history),
				"History for Submittal " + Text1[0].Text,
				this);
		}

		#endregion

		/// <summary>
		/// The menu's Checked state on entry is the mode the user asked for. Every path that
		/// refuses the switch sets Checked back to false.
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			//------------- you are turning the field history mode ON -----------
			if (Mnu_ViewFieldHistory.Checked)
			{
				if (IsShowingSecurity)
				{
					// Security view and field-history view exclusive, so security view is switched
					// off first.
					Mnu_ViewSecurity.PerformClick();
				}

				//If a New Record or there are cahnges, ask Save
				if (IsRecordChanged() != 0)
				{
					DialogResult promptChecker =
						(DialogResult) MBMessageBox.mbMsgBox(
						UIManagement.RecordHistory.UnsavedChangesMessageText,
						(int)MessageBoxButtons.YesNoCancel);

					if (promptChecker == DialogResult.Yes)
					{
						//save current record
						decimal recordKey = Str_Num_Val(Text1[0].Text);
						// If the record still counts as changed after the save, the save did not
						// go through, so the switch is abandoned.
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;

						//Re-read the saved record with edits
						{
							using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(cnn, recordKey);
                            }
						}
					}
					else if (promptChecker == DialogResult.No)
					{
                        using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Choosing No drops the edits by reloading the stored record.
                            Dsp_Rcd(cnn, Str_Num_Val(Text1[0].Text));
                        }
					}
					else
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				//check if grids have content with line num that will be sorted after loading
				else if (sortedEditableGridWithLineNum)
				{
					DialogResult promptChecker =
						(DialogResult) MBMessageBox.mbMsgBox(
						UIManagement.RecordHistory.GridSortedMessageText,
						(int)MessageBoxButtons.YesNo);

					if (promptChecker == DialogResult.Yes)
					{
						decimal recordKey = Str_Num_Val(Text1[0].Text);
                        using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(cnn, recordKey);
                        }
					}
					else if (promptChecker == DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				//set audit history booleans to true
				IsShowingFieldHistory = true;

				//fetch field history and flag changed fields
				SetFieldHistoryIndicators();

				_udfMan.IsShowingFieldHistory = true;

				//set UDF showing history flag
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = true;
					customFields.SetFieldHistoryIndicators();
				}
			}
			//------------- you are turning the field history mode OFF -----------
			else
			{
				IsShowingFieldHistory = false;
				_udfMan.IsShowingFieldHistory = false;

				//set UDF showing history flag
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = false;
				}

				//reload current record
                using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(cnn, Str_Num_Val(Text1[0].Text));
                }
			}
		}
		/// <summary>
		/// Grid redraw is turned off while the indicators are set and turned back on at the end, on
		/// both paths.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			Grid1.Redraw = false;

			if (IsShowingFieldHistory)
			{
				//get parent record key and table name
				decimal recordKey = Str_Num_Val(Text1[0].Text);

				// Added WI1654 - changed flag to changed date optional out parameter
				DateTime parentCreationTime;
				headerHistories =
					UIManagement.RecordHistory.GetFieldChangesForRecord(
					"submtl", recordKey, out parentCreationTime);

				// The parent's creation time goes to the custom-fields manager and also sets the
				// start point for child changes.
				_udfMan.ParentRecordCreationTime = parentCreationTime;

				//add a minute to the previously fetched date
				//since change timestamps are in miliseconds
				gridHistories =
					UIManagement.RecordHistory.GetFieldChangesForChildRecords(
					"sbmtln", recordKey, parentCreationTime.AddMinutes(1d));

				UIManagement.FormManager.SetHistoryFlagForControls(this, 
					headerHistories, 
					Grid1, 
					gridHistories,
					null);
			}
			else
			{
				// Leaving history mode resets `gridHistories` to an empty list rather than null.
				gridHistories = new List<UIManagement.FieldChange>();
				UIManagement.FormManager.ClearHistoryIndicatorsForControls(this);
			}

			Grid1.Redraw = true;
		}

		private void Frm6_11_4_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
		}
		/// <summary>
		/// Returns true when the key must be blocked. Field-history mode is checked before security
		/// mode, and the record-number box always stays editable so the user can move to another
		/// record. A Yes answer to the reminder leaves the mode by clicking its menu item.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
            //Blocked any key entry while in show history mode. 
            if (IsShowingFieldHistory && (!(ActiveControl == Text1[0]) && !(KeyAscii == 123)))
			{
				if (showMessage)
				{
					if (MBMessageBox.mbMsgBox(UIManagement.RecordHistory.InViewHistoryModeReminderMessageText,
						(int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
					{
						Mnu_ViewFieldHistory.PerformClick();
					}
				}
				return true;
			}
            //Blocked any key entry while in show history security mode. 
            else if (IsShowingSecurity && (!(ActiveControl == Text1[0]) && !(KeyAscii == 118)))
			{
				if (showMessage)
				{
					string msg = "Reminder: Entry cannot be done while viewing security.\n\n" +
						"Do you want to exit this mode and return to normal entry mode?";

					if (MBMessageBox.mbMsgBox(msg, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
					{
						Mnu_ViewSecurity.PerformClick();
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Loads definitions if none are held yet, then points existing ones at the current record
		/// number. No change is made when the table has no custom fields.
		/// </summary>
		private void RefreshCustomFields()
		{
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, Str_Num_Val(Text1[0].Text));
			}
			if (_udfMan.UDFData.Count > 0)
			{
				_udfMan.UpdateParentRecord(Str_Num_Val(Text1[0].Text));
			}
		}

		private int IsRecordChanged()
		{
			// -1 means unsaved changes on the form or in the custom fields, and 0 means none.
			return (Changes != 0 || _udfMan.Changes) ? -1 : 0;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Records whether the notes panel had focus before any key can hide it.
			focusOnImportantNotes = (ActiveControl == ImportantNotes);

			if (ImportantNotes.Visible)
			{
				if (keyData == Keys.Enter || keyData == Keys.Escape)
				{
					// Enter or Escape only closes the visible notes panel, and the key goes no
					// further.
					ImportantNotes.Visible = false;
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref Message m)
		{
			#region Added to respond to click events on other forms when the UDF form is open - check also Frm6_11_Custom.cs for VELNENIX-628

			// While the bolted custom-fields window is open and this form is not active, a left
			// click on one of this form's children reaches here as a parent notification. The
			// click is sent on to the toolbar button or menu item under the cursor.
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{                                   
				if (m.Msg == WM_PARENTNOTIFY)
				{
					if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
					{
						// a child control is being clicked
						// Get the Mouse Cursor Location - abstracted to screen coordinates.
						Point clickedPoint = Cursor.Position;

						// Convert to the coordinate system of the target form 
						Point ptTarget = PointToClient(clickedPoint);

						// Determine if a child control is at this point, and if so,
						// get a reference
						Control ctlChild = GetChildAtPoint(ptTarget);

						#region MasterBuilder MBTooBar and MenuStrip
						if (ctlChild is MasterBuilder.CodePort.Controls.MBToolBar)
						{
							CodePort.Controls.MBToolBar toolBar = ctlChild as CodePort.Controls.MBToolBar;
							// convert to MBToolbar coords for bounds checking
							ptTarget = toolBar.PointToClient(clickedPoint);

							//check if mouse is on Command button toolbar
							foreach (var item in toolBar.toolStrip_CommandButtons.Items)
							{
								if (item is ToolStripButton)
								{
									ToolStripButton toolStripButton = item as ToolStripButton;
									// Command-button bounds are taken relative to their strip, so
									// the strip's Left offset is added before the point is tested.
									Rectangle rect = new Rectangle(
										(toolStripButton.Bounds.X + toolBar.toolStrip_CommandButtons.Left),
										toolStripButton.Bounds.Y,
										toolStripButton.Bounds.Width,
										toolStripButton.Bounds.Height);

									if (toolStripButton != null && rect.Contains(ptTarget))
									{
										// send the left click to our own window message queue.
										// This prevents the messagebox from being displayed before
										// our mouse click has been processed.
										mouse_event(0x0002 | 0x0004, (uint)ptTarget.X, (uint)ptTarget.Y, 0, 0);

										// Returning here also skips base processing and the
										// `skipBtnCmd` reset below, and the menu-item return does
										// the same.
										return;
									}
								}
							}

							//else. probably on the DataControl Toolbar
							foreach (var item in toolBar.toolStrip_DataControl.Items)
							{
								if (item is ToolStripButton)
								{
									ToolStripButton toolStripButton = item as ToolStripButton;
									Rectangle rect = toolStripButton.Bounds;

									if (rect.Contains(ptTarget))
									{
										// send the left click to our own window message queue.
										// This prevents the messagebox from being displayed before
										// our mouse click has been processed.
										mouse_event(0x0002 | 0x0004, (uint)ptTarget.X, (uint)ptTarget.Y, 0, 0);

										return;
									}
								}
							}
						}
						else if (ctlChild is MenuStrip)
						{
							MenuStrip menuStrip = (ctlChild as MenuStrip);
							ptTarget = menuStrip.PointToClient(clickedPoint);

							foreach (var item in menuStrip.Items)
							{
								if (item is ToolStripMenuItem)
								{
									ToolStripMenuItem menuItem = item as ToolStripMenuItem;
									Rectangle rect = menuItem.Bounds;

									if (rect.Contains(ptTarget))
									{
										// A menu item with a submenu is opened, and any other item
										// is clicked.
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
						#endregion
					}
				}
			}
			#endregion
			base.WndProc(ref m);

			// `skipBtnCmd` is cleared after every message that reaches base processing.
			skipBtnCmd = false;
		}

		/// <summary>
		/// Walks nested menus recursively. A submenu holding at least one tagged leaf item gets the
		/// key handler on its dropdown. Removing before adding keeps exactly one subscription, even
		/// when the method runs more than once.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator)
					&& menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// The handler is added to the parent dropdown once, however many tagged leaf
						// items it holds.
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
						menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors AddMenuItemHandlers and detaches the handler from every dropdown that has a
		/// tagged leaf.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator)
					&& menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			// The sender is the dropdown that holds the items, not a single menu item, so security
			// is set for that dropdown. Its indicator is only refreshed while security view is on.
			ToolStripDropDownMenu item = (ToolStripDropDownMenu)sender;
			UIManagement.FormManager.SetOptionSecurity(item);

			if (IsShowingSecurity)
			{
				UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, item);
			}
		}
	}
}
