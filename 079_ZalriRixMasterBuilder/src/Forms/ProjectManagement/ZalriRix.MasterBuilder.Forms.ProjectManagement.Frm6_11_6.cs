/*
 * Runs an entry form for one record of the "fldrpt" table and its four child grids, keyed by the
 * record number typed into Text1[0]. Attachments pass through a DropManager and custom fields
 * through a UDFManager, and either one sets the form's Changes flag or the manager's own change
 * flag. Two view modes, field history and security, exclude each other: turning one on first
 * switches the other off, asks to save or discard unsaved changes, and reloads the record with
 * Dsp_Rcd. While a mode is on, BlockKeyEntry swallows typing. WndProc forwards clicks made while a
 * docked custom-fields window is active.
 */
#pragma warning disable 108

using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement {
	internal partial class Frm6_11_6 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {
		/// <summary>
		/// Sizes are scaled by GlobalConstants.dpiFactor and truncated by the int cast, so a factor
		/// of 1.5 gives 725 * 1.5 = 1087.5, stored as 1087.
		/// </summary>
		private int formDesignWidth = (int)(725 * GlobalConstants.dpiFactor);
		private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnTwo = (int)(150 * GlobalConstants.dpiFactor);

		/// <summary>
		/// ThsFle is the table name passed to _udfMan.Populate and MiddleMan.RecordExists.
		/// </summary>
		private String ThsFle = String.Empty, LstRcd = String.Empty, QryFil = String.Empty,
			CpyTxt = String.Empty, MtgGrd = String.Empty, IncGrd = String.Empty, OrdGrd = String.Empty, BidItem = String.Empty;

		/// <summary>
		/// Holds the current record's attachments; StoreFiles, Changes and HasUndeletedItems decide
		/// the dirty flag and whether the attachment button shows.
		/// </summary>
		private DropManager _dropMan = new DropManager();
		private ContextMenuStrip popup = new ContextMenuStrip();

		#region Field History variables

		/// <summary>
		/// Filled by SetFieldHistoryIndicators: one list for the header record and one for each
		/// child grid.
		/// </summary>
		private List<FieldChange> headerHistories = new List<FieldChange>();
		private List<FieldChange> gridHistories = new List<FieldChange>();
		private List<FieldChange> subcontractorsGridHistories = new List<FieldChange>();
		private List<FieldChange> equipmentGridHistories = new List<FieldChange>();
		private List<FieldChange> unitsGridHistories = new List<FieldChange>();

		#endregion

		private string formBasicCaption = String.Empty;
		/// <summary>
		/// Custom-field data for the current record, loaded lazily when UDFData is empty;
		/// customFields is the docked window, replaced in ShowCustomFieldsScreen.
		/// </summary>
		private UDFManager _udfMan = new UDFManager();
		private UDFManager _copyUDMan = new UDFManager();
		private UserDefinedFields customFields = new UserDefinedFields();

		/// <summary>
		/// Fixed-size control arrays filled by the Initialize* calls in the constructor; Text1[0]
		/// holds the record number and Text1[14] the important-notes text.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
		public Button[] Btn_Gtx = new Button[5];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_Wnd = new Button[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[3];
		public Button[] Command1 = new Button[4];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[19];

		/// <summary>
		/// A true result from StoreFiles means files were taken, so the button is shown and Changes
		/// goes to -1, which IsRecordChanged treats as unsaved.
		/// </summary>
		private void Frm6_11_6_DragDrop(object sender, DragEventArgs e) {
			if (_dropMan.StoreFiles(e)) {
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}
		private void Frm6_11_6_DragEnter(object sender, DragEventArgs e) {
			_dropMan.SetEffect(ref e);
		}
		private void Mnu_Attachments_Click(object sender, EventArgs e) {
			bool ShowAttach = false;
			// The owner is set from Text1[3], Text1[0] and the trimmed Text1[1] before the window
			// opens, so attachments bind to the record now on screen.
			_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
			Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
			// These checks read the drop manager's state as it stands when Frm_Shw_Frm returns.
			if (_dropMan.Changes) {
				Changes = -1;
			}
			if (_dropMan.HasUndeletedItems()) {
				ShowAttach = true;
			}
			FormManager.Frm_Load_Attachment_Button(ShowAttach, this);
		}
		private void Frm6_11_6_KeyDown(object sender, KeyEventArgs eventArgs) {
			// Space is tested here with showMessage false, so it is swallowed in a view mode
			// without a prompt; other keys go on to the hot-key processor only if not handled.
			if (eventArgs.KeyCode == Keys.Space) {
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}
			if (!eventArgs.Handled) {
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}
		private void Mnu_UserDefinedFields_Click(object sender, EventArgs e) {
			ShowCustomFieldsScreen(false, true);
		}

		/// <summary>
		/// Loads custom fields if none are cached, then shows them either in a docked window owned
		/// by this form or in the shared DefInstance window.
		/// </summary>
		private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay) {
			_udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

			if (_udfMan.UDFData.Count == 0) {
				_udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}
			// Still empty after loading means no fields are defined: a supervisor gets the
			// definition dialog, anyone else a security message, and nothing else is shown.
			if (_udfMan.UDFData.Count == 0) {
				if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor) {
					UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, String.Empty);
					FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
					// Clearing the flag keeps the definition dialog from counting as an unsaved
					// record change in IsRecordChanged.
					_udfMan.Changes = false;
				} else {
					Messaging.MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				}
				return;
			}

			// The manager copies this form's modes so the custom-field window shows the same
			// indicators.
			_udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
			_udfMan.IsShowingSecurity = this.IsShowingSecurity;
			_udfMan.IsParentModal = this.Modal;

			if (_udfMan.IsBoltedEntryScreen) {
				// A visible docked window is only refilled; forceRedisplay, a hidden window or a
				// null one makes it close and be replaced by a new window.
				if (customFields != null && customFields.Visible && !forceRedisplay) {
					customFields.PopulateEntries();
				} else {
					if (customFields != null) {
						customFields.Close();
					}
					customFields = null;
					customFields = new UserDefinedFields();
					customFields.SetUDFManager(_udfMan);
					customFields.Show(this);
				}
				// Focus goes back to this form after the docked window is shown or refilled.
				this.Focus();
			} else {
				UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
				FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
			}
		}

		private void ImportantNotes_VisibleChanged(object sender, EventArgs e) {
			// focusOnImportantNotes is recorded in ProcessCmdKey before the panel hides, so focus
			// moves on only when the panel held it.
			if (!ImportantNotes.Visible && focusOnImportantNotes) {
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Displays the important notes with all existing notes and new notes are entered.
		/// </summary>
		/// <param name="existingNotes">The existing notes formatted with line breaks.</param>
		private void DisplayImportantNote(string existingNotes = "") {
			// An empty notes field hides the panel whatever existingNotes holds.
			if (String.IsNullOrEmpty(Text1[14].Text)) {
				ImportantNotes.Visible = false;
				return;
			}

			// Get the important notes as concatenated string.
			string importantNotes = ZalriRix.StringUtilities.MBString.GetImportantNotes(Text1[14].Text, existingNotes);

			// Display to important notes panel.
			if (!String.IsNullOrEmpty(importantNotes)) {
				ImportantNotes.SetText(importantNotes);
				return;
			}

			// Make the Important Notes panel not visible.
			ImportantNotes.Visible = false;
		}

		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e) {
			decimal recordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			// The header history and the history of every child table under the same record number
			// are merged into one list before display.
			List<AuditRecord> audit = RecordHistory.GetCompleteHistoryForRecord("fldrpt", recordNumber);
			foreach (var childTable in ZalriRix.DataAccess.DataDefs.GetChildTables("fldrpt")) {
				audit.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, recordNumber));
			}
			RecordHistory.DisplayRecordHistory(
				new SortableBindingList<AuditRecord>(audit),
				"History for Daily Field Report " + Text1[0].Text,
				this);
		}

		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e) {
			// Checked is read as the new state after the click: checked turns history mode on,
			// unchecked turns it off.
			if (Mnu_ViewFieldHistory.Checked) {
				if (IsShowingSecurity) {
					// Security mode is switched off first so the two modes never run together.
					Mnu_ViewSecurity.PerformClick();
				}
				if (IsRecordChanged() != 0) {
					DialogResult DlgRet = (DialogResult)Messaging.MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);
					if (DlgRet == DialogResult.Yes) {
						// The number is read before saving so the reload uses the record just
						// saved.
						decimal currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
						Mnu_Save.PerformClick();
						// If changes remain after Save, the save did not complete, so the mode is
						// cancelled and the record left as it was.
						if (IsRecordChanged() != 0) {
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						// Re-asserts the checked state after the save, before the record is
						// reloaded.
						Mnu_ViewFieldHistory.Checked = true;

						using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
							Dsp_Rcd(conn, currentRecordNumber);
						}
					} else if (DlgRet == DialogResult.No) {
						using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
							// No discards edits by reloading the stored record over them.
							Dsp_Rcd(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
						}
					} else {
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				// Set the field history flag to true so we can display appropriate indicators for changemask.
				IsShowingFieldHistory = true;

				SetFieldHistoryIndicators();

				_udfMan.IsShowingFieldHistory = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
					customFields.IsShowingFieldHistory = true;
					customFields.SetFieldHistoryIndicators();
				}
			} else {
				// Leaving the mode clears both flags and reloads the record from the database.
				IsShowingFieldHistory = false;
				_udfMan.IsShowingFieldHistory = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
					customFields.IsShowingFieldHistory = false;
				}
				using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
					Dsp_Rcd(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
				}
			}
		}

		/// <summary>
		/// Loads the change history for the header and the four child grids and passes it to
		/// FormManager to flag the changed controls.
		/// </summary>
		private void SetFieldHistoryIndicators() {
			decimal recordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

			Dictionary<string, string> forParentKeys = new Dictionary<string, string>();
			forParentKeys.Add("recnum", recordNumber.ToString());

			DateTime recordCreationTime;
			recordCreationTime = default(DateTime);
			// The header query also returns the record's creation time through the out parameter,
			// which the custom fields and child queries then use.
			headerHistories = RecordHistory.GetFieldChangesForRecord("fldrpt", recordNumber, out recordCreationTime);
			_udfMan.ParentRecordCreationTime = recordCreationTime;

			string extraKeyField = "empnum";
			// Each child query gets the creation time plus one minute (10:00:00 becomes 10:01:00)
			// and a key column that tells rows apart within the grid.
			gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("fdrpln", forParentKeys, extraKeyField, recordCreationTime.AddMinutes(1));

			extraKeyField = "vndnum";
			subcontractorsGridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("fdrpsb", forParentKeys, extraKeyField, recordCreationTime.AddMinutes(1));

			extraKeyField = "eqpnum";
			equipmentGridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("fdrpeq", forParentKeys, extraKeyField, recordCreationTime.AddMinutes(1));

			extraKeyField = "itmnum";
			unitsGridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("fdrpun", forParentKeys, extraKeyField, recordCreationTime.AddMinutes(1));

			// Dictionary.Add throws on a duplicate key, so the four grids and their Name values
			// must be distinct.
			Dictionary<MBGrid, List<FieldChange>> gridChangesByGrid = new Dictionary<MBGrid, List<FieldChange>>();
			gridChangesByGrid.Add(Grid1, gridHistories);
			gridChangesByGrid.Add(Grid2, subcontractorsGridHistories);
			gridChangesByGrid.Add(Grid3, equipmentGridHistories);
			gridChangesByGrid.Add(Grid4, unitsGridHistories);

			Dictionary<string, string> extraKeyFieldForGridByName = new Dictionary<string, string>();
			// Keys are table-qualified key columns, paired by grid name with the child tables
			// queried above.
			extraKeyFieldForGridByName.Add(Grid1.Name, "fdrpln.empnum");
			extraKeyFieldForGridByName.Add(Grid2.Name, "fdrpsb.vndnum");
			extraKeyFieldForGridByName.Add(Grid3.Name, "fdrpeq.eqpnum");
			extraKeyFieldForGridByName.Add(Grid4.Name, "fdrpun.itmnum");

			FormManager.SetHistoryFlagForControls(this, headerHistories, gridChangesByGrid, extraKeyFieldForGridByName);
		}

		private void Frm6_11_6_KeyPress(object sender, KeyPressEventArgs eventArgs) {
			// Keys.None (0) matches neither exempt code, and showMessage is true, so a swallowed
			// keystroke offers to leave the mode.
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Returns true to swallow input when a view mode is on and focus is not on the
		/// record-number box, which stays usable for moving between records.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage) {
			// History is checked first; a KeyAscii of 123 (Keys.F12) is exempt here, as 118
			// (Keys.F7) is in the security check.
			if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != 123) {
				// Style 4 is the value of MessageBoxButtons.YesNo; Yes toggles the mode off
				// through its menu item.
				if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == (int)DialogResult.Yes) {
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}

			if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118) {
				if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == (int)DialogResult.Yes) {
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Loads custom fields if needed, then points them at the current record number only when
		/// there are any.
		/// </summary>
		private void RefreshCustomFields() {
			if (_udfMan.UDFData.Count == 0) {
				_udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}
			if (_udfMan.UDFData.Count > 0) {
				_udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}
		}

		private int IsRecordChanged() {
			// Returns -1 when the form or the custom fields have unsaved changes, else 0, in the
			// same -1/0 style as Changes.
			if (Changes != 0 || _udfMan.Changes != false) {
				return -1;
			}
			return 0;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			// Recorded before the panel can hide, for ImportantNotes_VisibleChanged.
			this.focusOnImportantNotes = ActiveControl == this.ImportantNotes;

			if (ImportantNotes.Visible) {
				// While the notes panel shows, Return and Escape only close it and are consumed.
				if (keyData == Keys.Return || keyData == Keys.Escape) {
					ImportantNotes.Visible = false;
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref Message m) {
			// Acts only while a docked custom-fields window is visible and a child-notify message
			// reports a left-button press on this form while another form is active.
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible && m.Msg == WM_PARENTNOTIFY) {
				if ((m.WParam.ToInt32() == WM_LBUTTONDOWN) && (Form.ActiveForm != this)) {
					Point CurPotn = Cursor.Position;
					// The cursor is mapped to client coordinates to find the child control under
					// it, then to that control's own coordinates for hit-testing its items.
					Point TestPotn = PointToClient(CurPotn);
					var C = GetChildAtPoint(TestPotn);
					if (C is ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar) {
						var Tb = C as ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar;
						TestPotn = Tb.PointToClient(CurPotn);
						foreach (var item in Tb.toolStrip_CommandButtons.Items) {
							if (item is ToolStripButton) {
								ToolStripButton I = item as ToolStripButton;
								// Command-button bounds are shifted by the strip's Left so they
								// are compared in toolbar coordinates.
								Rectangle R = new Rectangle(I.Bounds.X +
									Tb.toolStrip_CommandButtons.Left, I.Bounds.Y,
									I.Bounds.Width, I.Bounds.Height);
								if ((I != null) && R.Contains(TestPotn)) {
									// Click on the child toolbar control. Forward the click to the command button.
									mouse_event(0x0006, (uint)TestPotn.X, (uint)TestPotn.Y, 0, 0);
									return;
								}
							}
						}
						foreach (var item in Tb.toolStrip_DataControl.Items) {
							if (item is ToolStripButton) {
								ToolStripButton I = item as ToolStripButton;
								if (I.Bounds.Contains(TestPotn)) {
									// Click on the child toolbar control. Forward the click to the data button.
									mouse_event(0x0006, (uint)TestPotn.X, (uint)TestPotn.Y, 0, 0);
									return;
								}
							}
						}
					} else if (C is MenuStrip) {
						MenuStrip Ms = C as MenuStrip;
						TestPotn = Ms.PointToClient(CurPotn);
						foreach (var I in Ms.Items) {
							if (I is ToolStripMenuItem) {
								ToolStripMenuItem Mi = I as ToolStripMenuItem;
								if (Mi.Bounds.Contains(TestPotn)) {
									// Menu items are acted on directly: items with a submenu open
									// it, leaf items are clicked.
									if (Mi.HasDropDownItems) {
										Mi.ShowDropDown();
										return;
									} else {
										Mi.PerformClick();
										return;
									}
								}
							}
						}
					}
				}
			}
			base.WndProc(ref m);
			// skipBtnCmd is cleared after every message that reaches base processing.
			skipBtnCmd = false;
		}

		/// <summary>
		/// Walks the menu tree recursively, skipping separators, and attaches the F7 handler to
		/// each drop-down holding at least one leaf with a Tag.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem) {
			var c = menuItem.DropDownItems.Count;
			for (int i = 0; i < c; i++) {
				if (menuItem.DropDownItems[i] is ToolStripSeparator) {
					continue;
				}
				if (menuItem.DropDownItems[i] is ToolStripMenuItem) {
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0) {
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					} else {
						if (menuItem.DropDownItems[i].Tag != null) {
							// The handler goes on the parent drop-down, once however many tagged leaves it holds.
							menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
							menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors AddMenuItemHandlers, detaching the handler from the same drop-downs.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem) {
			var c = menuItem.DropDownItems.Count;
			for (int i = 0; i < c; i++) {
				if (menuItem.DropDownItems[i] is ToolStripSeparator) {
					continue;
				}
				if (menuItem.DropDownItems[i] is ToolStripMenuItem) {
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0) {
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					} else {
						if (menuItem.DropDownItems[i].Tag != null) {
							menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
						}
					}
				}
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.F7) {
				// The handler is attached only to menu drop-downs, which this cast relies on.
				ToolStripDropDownMenu dropDownMenuSender = ((ToolStripDropDownMenu)sender);

				FormManager.SetOptionSecurity(dropDownMenuSender);

				// Security is set for the drop-down's options, but its indicator is refreshed only
				// while security mode is shown.
				if (IsShowingSecurity) {
					FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenuSender);
				}
			}
		}

		/// <summary>
		/// Works like Mnu_ViewFieldHistory_Click for security mode, except for the No branch and
		/// for leaving the mode.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs) {
			if (Mnu_ViewSecurity.Checked) {
				if (IsShowingFieldHistory) {
					Mnu_ViewFieldHistory.PerformClick();
				}
				if (IsRecordChanged() != 0) {
					decimal recordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
					char bullet = Convert.ToChar(0x2022);
					string promptToSave = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n" +
						"   " + bullet + " Click Yes to save your changes." + "\n" +
						"   " + bullet + " Click No to discard your changes." + "\n" +
						"   " + bullet + " Click Cancel to return to the record without viewing security.";
					DialogResult result = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(promptToSave, (int)MessageBoxButtons.YesNoCancel);
					if (result == DialogResult.Yes) {
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0) {
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
							Dsp_Rcd(conn, recordNumber);
						}
					} else if (result == DialogResult.No) {
						using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
							// On No, a record that was never saved cannot be reloaded, so Changes
							// is cleared to skip any save prompt and a new record is started.
							if (ZalriRix.DataAccess.MiddleMan.RecordExists(conn, ThsFle, recordNumber.ToString(), "recnum")) {
								Dsp_Rcd(conn, recordNumber);
							} else {
								this.Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					} else {
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
					customFields.IsShowingSecurity = true;
					customFields.SetSecurityIndicators();
				}
			} else {
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
					customFields.IsShowingSecurity = false;
					customFields.ClearSecurityIndicators();
				}
				// When leaving the mode, an enabled record-number box means no stored record is
				// shown, so a new one is started; otherwise the record is reloaded.
				if (Text1[0].Enabled) {
					Mnu_New.PerformClick();
				} else {
					using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
						Dsp_Rcd(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}

		#region Default Instance

		/// <summary>
		/// Returns one shared instance, creating it when none exists or the last one was disposed;
		/// m_InitializingDefInstance tells the constructor to register itself.
		/// </summary>
		public new static Frm6_11_6 DefInstance {
			get {
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed) {
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_11_6();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}

				return m_vb6FormDefInstance;
			}
			set { m_vb6FormDefInstance = value; }
		}
		#endregion

		#region New Constructor

		/// <summary>
		/// Registers the first instance as the default when DefInstance is creating it, or when
		/// this type holds the assembly's entry point.
		/// </summary>
		public Frm6_11_6() {
			if (m_vb6FormDefInstance == null) {
				if (m_InitializingDefInstance) {
					m_vb6FormDefInstance = this;
				} else {
					try {
						// For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType()) {
							m_vb6FormDefInstance = this;
						}
					} catch (Exception excep) {
						Sage.Diagnostics.Log.Exception(excep, "", "");
					}
				}
			}
			// isInitializingComponent stays true only while the designer code runs.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;

			// The starting tab is recorded before any tab change can happen.
			this.SSTab1PreviousTab = SSTab1.SelectedIndex;

			// Control Arrays
			InitializeMnu_Pop();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializeBtn_Gtx();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeCommand1();
			InitializeText1();
		}
		#endregion

		#region Clean Up

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then defers to the base
		/// form.
		/// </summary>
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing) {
			if (Disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion
	}
}
