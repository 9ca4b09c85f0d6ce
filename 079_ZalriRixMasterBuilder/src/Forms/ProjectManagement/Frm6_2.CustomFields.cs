/*
 * Holds the non-layout half of the 6-2 Budgets form. The constructor sizes the control arrays
 * before the Initialize methods fill them. Custom fields, field history and security view share
 * the mode flags with the UDF manager and its docked window: turning one mode on switches the
 * other off. Key and window-message handlers block entry while a view mode is on, and replay
 * clicks when the docked custom-fields window has the focus. Attachments and the grid edit box
 * mark the record changed through the shared Changes field. That field, together with the UDF
 * manager's own flag, is what IsRecordChanged reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	// 6-2 Budgets: construction, default instance, custom fields, history, security and the grid
	// text box, in the same form as the sibling job screens (6-9, 6-10).
	internal partial class Frm6_2 : VbxForm
	{
		/// <summary>
		/// Results of FormManager.Frm_Ext_Msg (the Yes/No/Cancel save prompt).
		/// </summary>
		private enum TableSaveModalResultsEnum
		{
			/// <summary>
			/// Each value equals the matching DialogResult, so a DialogResult can be cast straight
			/// to this enum.
			/// </summary>
			Cancel = DialogResult.Cancel,
			Yes = DialogResult.Yes,
			No = DialogResult.No
        }

		/// <summary>
		/// Style and result codes passed to and returned by mbMsgBox in BlockKeyEntry.
		/// </summary>
		private const int MsgBoxYesNo = 4;
		private const int MsgBoxResultYes = 6;

		/// <summary>
		/// Phase that was showing when unsaved changes existed; Save files the lines under it.
		/// </summary>
		private string ChangePhs = string.Empty;

		/// <summary>
		/// Two slots that InitializeBtn_View fills.
		/// </summary>
		public Button[] Btn_View = new Button[2];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];

		/// <summary>
		/// Creates a new form whenever the held one is missing or disposed. It marks the form with
		/// mHasDefInstance so the form knows it is the shared instance.
		/// </summary>
		public static Frm6_2 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_2();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set { m_vb6FormDefInstance = value; }
		}

		/// <summary>
		/// The form becomes the shared instance when DefInstance is creating it, or when its type
		/// declares the program's entry point. Any failure in that entry-point check is swallowed,
		/// and the form then stays unshared.
		/// </summary>
		public Frm6_2()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch { }
				}
			}
			// The arrays must exist before InitializeMnu_Pop, InitializeText1 and the others
			// assign into their slots. Text1 has 34 slots because box 33 holds the notes.
			Btn_Gtx = new Button[2];
			Text1 = new VbxTextBox[34];
			_dropMan = new DropManager();
			popup = new ContextMenuStrip();
			headerHistories = new List<FieldChange>();
			gridHistories = new List<FieldChange>();
			_udfMan = new UDFManager();
			customFields = new UserDefinedFields();
			InitializeComponent();
			InitializeMnu_Pop();
			InitializeText1();
			InitializeBtn_Gtx();
			InitializeBtn_View();
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		#region Custom Fields
		private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
		{
			ShowCustomFieldsScreen(false, true);
		}

		/// <summary>
		/// Fills the UDF manager once, from ThsFle and the record number. If there are still no
		/// fields, a supervisor goes to the field-properties window to define one, and Changes is
		/// reset so that defining a field does not mark the budget dirty. Anyone else only sees the
		/// blocked message.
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
					Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, String.Empty);
					FormManager.Frm_Shw_Frm(Common.UserDefinedFieldProperties.DefInstance, 1);
					_udfMan.Changes = false;
					return;
				}
				MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				return;
			}

			_udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
			_udfMan.IsShowingSecurity = this.IsShowingSecurity;
			_udfMan.IsParentModal = this.Modal;
			// A docked window that is already visible is only refilled unless forceRedisplay is
			// set. Otherwise it is closed and rebuilt, owned by this form, and the focus returns
			// here.
			if (_udfMan.IsBoltedEntryScreen)
			{
				if (customFields != null && (customFields.Visible && !forceRedisplay))
				{
					customFields.PopulateEntries();
				}
				else
				{
					if (customFields != null)
						customFields.Close();
					customFields = new UserDefinedFields();
					customFields.SetUDFManager(_udfMan);
					customFields.Show(this);
				}
				this.Focus();
			}
			else
			{
				// Custom fields that are not docked open in the shared window as a modal.
				UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
				FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
			}
		}

		/// <summary>
		/// Passes the current record number to the custom fields, filling them first if needed.
		/// When there are no fields it does nothing.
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
		#endregion

		/// <summary>
		/// -1 when the budget or its custom fields have unsaved changes, 0 otherwise.
		/// </summary>
		private int IsRecordChanged()
		{
			if (this.Changes != 0 || _udfMan.Changes)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// When the notes panel closes while it had the focus (as recorded in ProcessCmdKey), the
		/// focus moves to the next tab stop instead of being lost.
		/// </summary>
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			if (ImportantNotes.Visible == false && this.focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Box 33 holds the record's notes. GetImportantNotes works out what to show from them and
		/// existingNotes, and the panel is hidden when the box or the result is empty.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(this.Text1[33].Text))
			{
				this.ImportantNotes.Visible = false;
				return;
			}
			var notes = MBString.GetImportantNotes(this.Text1[33].Text, existingNotes);
			if (!string.IsNullOrEmpty(notes))
			{
				this.ImportantNotes.SetText(notes);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}

		#region History
		/// <summary>
		/// Budget lines of the job for the phase shown in BdgtCombo.
		/// </summary>
		private Dictionary<string, string> GetCriteria()
		{
			Dictionary<string, string> criteria = new Dictionary<string, string>();
			criteria.Add("recnum", MBString.Str_Num_Val(Text1[0].Text).ToString());
			criteria.Add("phsnum", MBString.Str_Num_Val(BdgtCombo.Text).ToString());
			return criteria;
		}

		/// <summary>
		/// Joins the budget's own audit history with that of every child table. The child history
		/// is limited by GetCriteria to the phase shown.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
			Dictionary<string, string> criteria = GetCriteria();

			List<AuditRecord> audits = RecordHistory.GetCompleteHistoryForRecord("budget", recnum);
			foreach (string childFilename in DataDefs.GetChildTables("budget"))
			{
				audits.AddRange(RecordHistory.GetCompleteHistoryForRecord(childFilename, criteria));
			}

			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(audits),
				"History for Budget " + Text1[0].Text + ", Phase " + BdgtCombo.Text, this);
		}

		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			// Checked already holds the new state. Turning history on first clicks security off,
			// because the two views are never on together.
			if (Mnu_ViewFieldHistory.Checked)
			{
				if (IsShowingSecurity)
					Mnu_ViewSecurity.PerformClick();
				this.IsShowingFieldHistory = true;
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
				this.IsShowingFieldHistory = false;
				SetFieldHistoryIndicators();

				_udfMan.IsShowingFieldHistory = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = false;
					customFields.ClearFieldHistoryIndicators();
				}
			}
		}

		/// <summary>
		/// Grid redraw is paused while the flags are set. The budget's creation time is handed to
		/// the UDF manager, and the same time plus one minute is passed as the bound for the
		/// cost-code grid history.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			Grid1.Redraw = false;

			if (this.IsShowingFieldHistory)
			{
				DateTime createTime;
				this.headerHistories = RecordHistory.GetFieldChangesForRecord("budget", MBString.Str_Num_Val(Text1[0].Text), out createTime);
				_udfMan.ParentRecordCreationTime = createTime;

				this.gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("bdglin", GetCriteria(), "cstcde", createTime.AddMinutes(1));
				FormManager.SetHistoryFlagForControls(this, this.headerHistories, this.Grid1, this.gridHistories, "bdglin.cstcde");
			}
			else
			{
				this.gridHistories = new List<FieldChange>();
				FormManager.ClearHistoryIndicatorsForControls(this);
			}

			Grid1.Redraw = true;
		}
		#endregion

		#region Keys
		private void Frm6_2_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			// Space is checked without a message, since the KeyPress that follows shows it. Keys
			// that are not blocked go to the toolbar hotkey handler.
			if (eventArgs.KeyCode == Keys.Space)
			{
				eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}
			if (!eventArgs.Handled)
			{
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}

		private void Frm6_2_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			// Keys.None never matches the exempt key codes, so every character typed in a view
			// mode is blocked with a message.
			eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Blocks entry while field history or security is shown (except in the job box), offering
		/// to leave that mode.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if (this.IsShowingFieldHistory && (!(this.ActiveControl == Text1[0])) && KeyAscii != 123)
			{
				if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MsgBoxYesNo) == MsgBoxResultYes)
				{
					this.Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}
			if (this.IsShowingSecurity && (!(this.ActiveControl == Text1[0])) && KeyAscii != 118)
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MsgBoxYesNo) == MsgBoxResultYes)
				{
					this.Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Focus on the notes is recorded before the key is handled, for
			// ImportantNotes_VisibleChanged to use. Return or Escape closes a visible notes panel
			// and is consumed.
			this.focusOnImportantNotes = ActiveControl == this.ImportantNotes;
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
			// While the docked custom-fields window is active, a left click on this form's toolbar
			// or menu reaches it as a parent notification and is replayed on the item under the cursor.
			if (_udfMan != null && _udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{
				// This acts only when another window, such as the docked custom-fields window, is
				// active while a left click lands on this form.
				if (m.Msg == WM_PARENTNOTIFY && ((m.WParam.ToInt32() == WM_LBUTTONDOWN) && (Form.ActiveForm != this)))
				{
					Point cursorPos = Cursor.Position;
					Point ptInClient = PointToClient(cursorPos);
					Control o = GetChildAtPoint(ptInClient);
					if (o is MBToolBar)
					{
						MBToolBar toolbar = o as MBToolBar;
						ptInClient = toolbar.PointToClient(cursorPos);
						foreach (var v in toolbar.toolStrip_CommandButtons.Items)
						{
							ToolStripButton b = v as ToolStripButton;
							if (b != null)
							{
								// The command buttons' bounds are offset by their strip's Left so
								// they match the toolbar's client point. The data-control items
								// below are compared as they are.
								Rectangle boundsInClientToolBar = new Rectangle(b.Bounds.X + toolbar.toolStrip_CommandButtons.Left, b.Bounds.Y, b.Bounds.Width, b.Bounds.Height);
								if (boundsInClientToolBar.Contains(ptInClient))
								{
									mouse_event(0x0002 | 0x0004, unchecked((uint)ptInClient.X), unchecked((uint)ptInClient.Y), 0, 0);
									return;
								}
							}
						}
						foreach (var v in toolbar.toolStrip_DataControl.Items)
						{
							ToolStripButton b = v as ToolStripButton;
							if (b != null && b.Bounds.Contains(ptInClient))
							{
								mouse_event(0x0002 | 0x0004, unchecked((uint)ptInClient.X), unchecked((uint)ptInClient.Y), 0, 0);
								return;
							}
						}
					}
					else if (o is MenuStrip)
					{
						MenuStrip menu = o as MenuStrip;
						ptInClient = menu.PointToClient(cursorPos);
						foreach (var v in menu.Items)
						{
							ToolStripMenuItem b = v as ToolStripMenuItem;
							if (b != null && b.Bounds.Contains(ptInClient))
							{
								// Top menus with sub-items are opened. Plain ones are clicked.
								if (b.HasDropDownItems) b.ShowDropDown();
								else b.PerformClick();
								return;
							}
						}
					}
				}
			}
			base.WndProc(ref m);
			// skipBtnCmd is cleared after every message that reaches the base handler. The
			// replayed-click returns above skip that reset.
			skipBtnCmd = false;
		}
		#endregion

		#region Security
		/// <summary>
		/// Walks the menu tree recursively. A drop-down that holds at least one tagged leaf gets
		/// the F7 handler. Removing it before adding keeps it attached once even when several
		/// leaves or repeated calls match.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (var i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
					continue;
				if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
				else if (menuItem.DropDownItems[i].Tag != null)
				{
					menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (var i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
					continue;
				if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
				else if (menuItem.DropDownItems[i].Tag != null)
					menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
			}
		}

		/// <summary>
		/// F7 on an open drop-down sets security for it. The indicator is redrawn only while the
		/// security view is on.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
				return;
			ToolStripDropDownMenu dropdown = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(dropdown);
			if (IsShowingSecurity)
				FormManager.UpdateSecurityIndicatorForMenuItem(this, dropdown);
		}

		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			// Turning security on first clicks field history off. Both changes are also passed to
			// the UDF manager and to a visible docked window.
			if (Mnu_ViewSecurity.Checked)
			{
				if (IsShowingFieldHistory)
					Mnu_ViewFieldHistory.PerformClick();
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = true;
					customFields.SetSecurityIndicators();
				}
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
				_udfMan.IsShowingSecurity = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = false;
					customFields.ClearSecurityIndicators();
				}
			}
		}
		#endregion

		#region Shown, attachments
		/// <summary>
		/// The title is fitted to the width. Docked custom fields open without taking the focus. A
		/// drill-down record is loaded before the drop manager is filled, so the attachments belong
		/// to the budget on screen.
		/// </summary>
		private void Frm6_2_Shown(object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			_udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// A drill-down record number opens that budget once and is then cleared.
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				}
				// Clearing the drill-down number keeps a later Shown from loading that record
				// again.
				GlobalConstants.DlgDrl = "";
			}
			_dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
		}

		private void Frm6_2_DragEnter(object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		/// <summary>
		/// A successful drop marks the record changed and turns on the attachment button.
		/// </summary>
		private void Frm6_2_DragDrop(object sender, DragEventArgs e)
		{
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		private void Mnu_Attachments_Click(object sender, EventArgs e)
		{
			bool hasAttachments = false;

			// The drop manager is pointed at the current record before the modal attachment window
			// opens. Its changes mark the budget changed, and the button then shows whether any
			// attachments remain.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			Common.Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);

			if (_dropMan.Changes)
			{
				Changes = -1;
			}
			if (_dropMan.HasUndeletedItems())
			{
				hasAttachments = true;
			}
			FormManager.Frm_Load_Attachment_Button(hasAttachments, this);
		}
		#endregion

		#region Grid text box
		private void Text2_KeyDown(object eventSender, KeyEventArgs eventArgs)
		{
			int keyCode = (int)eventArgs.KeyCode;
			// F8 opens the pick list only when a single cell is selected.
			if (keyCode == (int)Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(connection);
				}
			}
			else
			{
				// All other keys go to Grt_Dwn, which may move the cell or set Changes.
				GridManager.Grt_Dwn(Grid1, Text2, keyCode, ref Changes);
			}
		}

		private void Text2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int keyAscii = Convert.ToInt32(eventArgs.KeyChar);
				// Grd_Prt may rewrite the key. A result of 0 swallows it. Once changes exist, the
				// phase box is disabled, so the phase cannot be switched with unsaved lines.
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref keyAscii);
				if (IsRecordChanged() != 0)
				{
					BdgtCombo.Enabled = false;
				}
				if (keyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(keyAscii);
			}
		}

		private void Text2_MouseDown(object eventSender, MouseEventArgs eventArgs)
		{
			// Dividing by 0x100000 maps the left, right and middle buttons to 1, 2 and 4.
			int button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		private void Text2_Leave(object eventSender, EventArgs eventArgs)
		{
			// The cell is committed only while this form is active.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		/// <summary>
		/// Cost code pick list (grid column 1, bdglin.cstcde) for the job and phase, as on 6-9.
		/// </summary>
		private void Pick_List(Connection connection)
		{
			GlobalConstants.WndSql = "";
			if (Grid1.Picklist && Grid1.Col == 1)
			{
				if (Text1[0].Text == "")
				{
					MBMessageBox.mbMsgBox("You need to first select a job.");
					FormManager.Frm_Set_Fcs(Text1[0]);
					return;
				}
				GlobalConstants.WndTbl = "cstcde";
				GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1", "cstcde.recnum,cstcde.cdenme", 0, 2, 0m, true, FormManager.FindJobAndPhase(this, Text2));
				if (IsRecordChanged() != 0)
				{
					BdgtCombo.Enabled = false;
				}
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}
		#endregion
	}
}
