using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	// 8-3 Equipment: the record code of the equipment table (eqpmnt), shaped as the other entry
	// screens have theirs (8-2 and 8-7 for the record and toolbar handling, 4-4 Vendors for the
	// number reservation, custom fields and attachments of a master record).
	internal partial class Frm8_3 : VbxForm
	{
		private string ThsFle = string.Empty;
		private string CpyTxt = string.Empty;
		private string LstRcd = string.Empty;
		private string formBasicCaption = string.Empty;
		private int LstFcs;
		private int Changes;
		private decimal PrvRcd;
		private int FrmSave;
		private int OnlFrm;
		private int SavBtn;
		private int SavSuc;
		private bool mblnHasFormDeleteRights;
		private bool isDisplayingRecord;
		private bool focusOnImportantNotes;
		private List<FieldChange> headerHistories = new List<FieldChange>();
		private ReservationHost<string> equipmentRecordReservation = new ReservationHost<string>(DatabaseConnection.singleton.Database, "eqpmnt.recnum");
		private string lastReservation = string.Empty;
		private UDFManager _udfMan = new UDFManager();
		private UDFManager _copyUDMan = new UDFManager();
		private DropManager _dropMan = new DropManager();
		private UserDefinedFields customFields;

		private void Frm8_3_Load(object eventSender, EventArgs eventArgs)
		{
			// The leading number of each item is the stored loan type: 1 and 2 are loans whose
			// interest 8-5 works out monthly (included in the payment, or added to it), 3 a lease.
			LoanType.Items.Add("0 - None");
			LoanType.Items.Add("1 - Interest Included");
			LoanType.Items.Add("2 - Interest Added");
			LoanType.Items.Add("3 - Lease");

			ThsFle = "eqpmnt";
			formBasicCaption = Text;
			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			ImportantNotes.SetFonts();
			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			// The rights are taken once at load; the save and delete handlers read these copies.
			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

			// Nothing that needs a shown record is offered until one is shown (as Mnu_New_Click).
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			Btn_View[2].Enabled = false;
			Btn_View[3].Enabled = false;
			Mnu_Costs.Enabled = false;
			Mnu_Revenue.Enabled = false;
			Mnu_Maint.Enabled = false;
			Mnu_Inactive.Enabled = false;

			if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			SSTab1.SelectedIndex = 0;
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				AddMenuItemHandlers(menuItem);
			}

			// Loading fills fields and raises change events, so a fresh window starts unchanged.
			Changes = 0;
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm8_3_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2:
							eventArgs.Cancel = true;
							break;
						case 6:
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
					}
					break;
			}
		}

		private void Frm8_3_Closed(object eventSender, EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(menuItem);
			}

			// A number held for a new record is given back when the window goes.
			equipmentRecordReservation.Dispose();
			_dropMan.Dispose();
			OnlFrm = 0;
			FormManager.Frm_Unl_Glb(this);

			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}

		/// <summary>
		/// Shows equipment RcdNum. Dbs_Dsp_Rcd returns -1 when the record was read, 0 when no
		/// record has the number typed in Text1[0] (a new record: the number is reserved), and
		/// anything else when the display failed, which clears the form.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int Response = 0;
			int Rtn_Rsp = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, string.Empty, ref Response);

			if (Rtn_Rsp == -1)
			{
				// Moving to a saved record gives up any number held for a new one.
				if (lastReservation.Length > 0)
				{
					equipmentRecordReservation.Release(lastReservation);
					lastReservation = string.Empty;
				}

				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(RcdNum, RcdNum, Text1[0].Text);
				_udfMan.ClearAll();
				_udfMan.Populate(ThsFle, RcdNum);
				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}

				mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
				Mnu_Delete.Enabled = true;
				Mnu_Paste.Enabled = false;
				Mnu_Template.Enabled = false;
				Btn_View[2].Enabled = true;
				Btn_View[3].Enabled = true;
				Mnu_Costs.Enabled = true;
				Mnu_Revenue.Enabled = true;
				Mnu_Maint.Enabled = true;

				DisplayImportantNote("");

				if (Mnu_ViewFieldHistory.Checked)
				{
					SetFieldHistoryIndicators();
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.SetFieldHistoryIndicators();
					}
				}
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;

				// Only supervisors may change the inactive flag; the check shows it for everyone.
				if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_Inactive.Enabled = true;
				}
				Mnu_Inactive.Checked = Text1[75].Text.ToLower() == "inactive";
			}
			else if (Rtn_Rsp == 0)
			{
				headerHistories = new List<FieldChange>();
				ImportantNotes.Visible = false;
				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}
				Mnu_Inactive.Checked = false;
				Mnu_Inactive.Enabled = false;

				// The new number is reserved so two users cannot create the same equipment at once.
				if (Text1[0].Text.Length > 0)
				{
					string usr = string.Empty;
					if (!equipmentRecordReservation.Reserve(Text1[0].Text, ref usr))
					{
						MBMessageBox.mbMsgBox("Equipment# " + Text1[0].Text + " is currently being created by " + usr + ". Select a different equipment number.");
						Text1[0].Enabled = true;
						Text1[0].Text = string.Empty;
						FormManager.Frm_Set_Fcs(Text1[0]);
					}
					else
					{
						lastReservation = Text1[0].Text;
					}
				}
			}
			else
			{
				Changes = 0;
				Mnu_New_Click("Dsp_Rcd", new EventArgs());
			}
		}

		/// <summary>
		/// Record navigation through Text1[0], the custom fields button before Attachments, and
		/// every toolbar button routed to this form's handlers.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			foreach (ToolStripItem c in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (c is ToolStripButton)
				{
					c.Click += Btn_Dta_Click;
				}
			}
			foreach (ToolStripItem c in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (c is ToolStripButton)
				{
					c.Click += Btn_Cmd_Click;
					c.MouseEnter += Btn_Cmd_MouseEnter;
					c.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
		}

		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			// Focus moves first so the field being edited runs its Leave check before the command.
			FormManager.Frm_Nxt_Tab(this);

			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnSave":
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew":
					Mnu_New_Click(Mnu_New, eventArgs);
					break;
				case "btnRecall":
					Mnu_Recall_Click(Mnu_Recall, eventArgs);
					break;
				case "btnFind":
					Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnAttachments":
					Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
					break;
				case "btnCut":
					Mnu_Delete_Click(Mnu_Delete, eventArgs);
					break;
				case "btnCopy":
					Mnu_Copy_Click(Mnu_Copy, eventArgs);
					break;
				case "btnPaste":
					Mnu_Paste_Click(Mnu_Paste, eventArgs);
					break;
				case "btnUserDefinedFields":
					Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
					break;
				case "btnNotes":
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
			}
		}

		private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Moves to the first, previous, next or last equipment, or one picked from the lookup,
		/// after pending edits are saved or discarded.
		/// </summary>
		private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal curRecNum = 0;
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						return;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case 7:
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}

				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						curRecNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						curRecNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						curRecNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						curRecNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						curRecNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				if (curRecNum > 0m)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, curRecNum);
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

				if (!ImportantNotes.Visible)
				{
					FormManager.Frm_Nxt_Tab(this);
				}
			}
		}

		private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Lists the cost (2), revenue (3) or maintenance (4) records of the equipment shown, in
		/// the grid window, as the view buttons of 4-4 list a vendor's documents.
		/// </summary>
		private void Btn_View_Click(object eventSender, EventArgs eventArgs)
		{
			if (((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
			{
				return;
			}
			if (!FormManager.Frm_Vld_Rcd(Text1[0]))
			{
				return;
			}

			// The number is taken as a number, so only its numeric value reaches the query text.
			decimal eqpnum = MBString.Str_Num_Val(Text1[0].Text);
			switch (Array.IndexOf(Btn_View, eventSender))
			{
				case 2:
					GlobalConstants.DlgTxt = "Select eqpcst.recnum,eqpcst.trnnum,eqpcst.trndte,eqpcst.dscrpt,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt,eqpcst.status From eqpcst Where eqpnum = " + eqpnum.ToString() + " order by eqpcst.recnum";
					GlobalConstants.DlgTtl = "Equipment Costs";
					break;
				case 3:
					GlobalConstants.DlgTxt = "Select eqprvw.recnum,eqprvw.trnnum,eqprvw.trndte,eqprvw.dscrpt,eqprvw.jobnum,eqprvw.cstcde,eqprvw.rvnamt,eqprvw.status From eqprvw Where eqpnum = " + eqpnum.ToString() + " order by eqprvw.recnum";
					GlobalConstants.DlgTtl = "Equipment Revenue";
					break;
				case 4:
					GlobalConstants.DlgTxt = "Select eqpmln.recnum,eqpmln.linnum,eqpmln.cstcde,eqpmln.cycday,eqpmln.cychrs From eqpmln Where recnum = " + eqpnum.ToString() + " order by eqpmln.linnum";
					GlobalConstants.DlgTtl = "Equipment Maintenance";
					break;
				default:
					return;
			}
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		public void Mnu_Costs_Click(object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		public void Mnu_Revenue_Click(object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[3], eventArgs);
		}

		public void Mnu_Maint_Click(object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[4], eventArgs);
		}

		/// <summary>
		/// Equipment types are a table of their own, edited in the grid window as the menu's
		/// "eqptyp" entry does.
		/// </summary>
		private void Cmb_Lst_Click(object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (DBFunctions.Dbs_Vfy_Grp(connection, 8, 3, 0) == 0)
				{
					return;
				}
			}
			GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("eqptyp");
			GlobalConstants.DlgTtl = "Equipment Types";
			GlobalConstants.DlgEdt = -1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		private void LoanType_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		/// <summary>
		/// Leaving the equipment number shows that record; other fields are checked unless the
		/// pointer is on a toolbar or lookup button (LstFcs = -1).
		/// </summary>
		private void Text1_Leave(object eventSender, EventArgs eventArgs)
		{
			int Index = Array.IndexOf(Text1, eventSender);
			if (Index == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}
			else if (LstFcs == -1)
			{
				LstFcs = 0;
			}
			else if (LstFcs == 0)
			{
				FormManager.Frm_Txt_Lfc(Text1[Index]);
			}
		}

		public void mnu_Context_Click(object eventSender, EventArgs eventArgs)
		{
			using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}

		public void Mnu_Undo_Click(object eventSender, EventArgs eventArgs)
		{
			SendKeys.Send("^Z");
		}

		public void Mnu_SaveTmpl_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M8M3", _udfMan);
		}

		/// <summary>
		/// Loads a template under this form's key "M8M3"; the balances and last period stay blank,
		/// as after Paste.
		/// </summary>
		public void Mnu_Template_Click(object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M8M3";
			FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
			{
				FormManager.Frm_Lod_Tmp(this, "M8M3", GlobalConstants.DlgTxt, ref Changes, _udfMan);
				DisplayImportantNote("");
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}
				foreach (int i in new[] { 17, 18, 19, 21, 23, 25, 40 })
				{
					Text1[i].Text = "";
				}
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			}
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}

		private int IsRecordChanged()
		{
			if (Changes != 0 || _udfMan.Changes)
			{
				return -1;
			}
			return 0;
		}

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
		/// Shows the custom fields of the equipment: docked beside the form when the company docks
		/// them, else as a dialog. With none defined, a supervisor may define the first.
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
					UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
					FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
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
			_udfMan.IsParentModal = Modal;

			if (_udfMan.IsBoltedEntryScreen)
			{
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
					customFields = new UserDefinedFields();
					customFields.SetUDFManager(_udfMan);
					customFields.Show(this);
				}
				Focus();
			}
			else
			{
				UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
				FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
			}
		}

		/// <summary>
		/// A posting account of the equipment (Text1[38] depreciation, Text1[39] interest) may
		/// take a department but no subaccounts (lgract.subact 1): the postings of 8-5 and 8-6
		/// carry only the equipment's department.
		/// </summary>
		private bool VerifiedNoSubaccountForPostingAccount(Connection connection, int index)
		{
			decimal account = MBString.Str_Num_Val(Text1[index].Text);
			if (account == 0m)
			{
				return true;
			}
			if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", account.ToString(), "recnum")) == 1m)
			{
				MBMessageBox.mbMsgBox("Unable to save. Posting account " + Text1[index].Text + " uses subaccounts. Select an account without subaccounts.");
				FormManager.Frm_Set_Fcs(Text1[index]);
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when the account is set up for departments (lgract.subact 2), as 8-5 reads it.
		/// </summary>
		private bool AccountRequiresDepartment(Connection connection, decimal account)
		{
			if (account == 0m)
			{
				return false;
			}
			return MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", account.ToString(), "recnum")) == 2m;
		}

		/// <summary>
		/// The depreciation account (Text1[38]) must be one 8-6 can post to: an existing, active
		/// ledger account. Shows why and returns true when it is not.
		/// </summary>
		private bool IsInvalidDepreciationAccount(Connection connection)
		{
			decimal account = MBString.Str_Num_Val(Text1[38].Text);
			if (account == 0m)
			{
				return false;
			}
			string message = string.Empty;
			if (!MiddleMan.RecordExists(connection, "lgract", account.ToString(), "recnum"))
			{
				message = "Unable to save. Depreciation account " + Text1[38].Text + " does not exist.";
			}
			else if (MiddleMan.RecordIsInactive(connection, "lgract", account.ToString(), "recnum"))
			{
				message = "Unable to save. Depreciation account " + Text1[38].Text + " is inactive.";
			}
			if (message.Length == 0)
			{
				return false;
			}
			MBMessageBox.mbMsgBox(message);
			FormManager.Frm_Set_Fcs(Text1[38]);
			return true;
		}

		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			decimal curRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
			List<AuditRecord> auditRecords = RecordHistory.GetCompleteHistoryForRecord("eqpmnt", curRecordNumber);
			foreach (string childTable in DataDefs.GetChildTables("eqpmnt"))
			{
				auditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, curRecordNumber));
			}
			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(auditRecords), "History for Equipment " + Text1[0].Text, this);
		}

		/// <summary>
		/// Switches field-history mode. Security mode goes off first; unsaved changes are saved
		/// or dropped and the record shown again before the history flags are set.
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (Mnu_ViewFieldHistory.Checked)
				{
					if (IsShowingSecurity)
					{
						Mnu_ViewSecurity.PerformClick();
					}
					if (IsRecordChanged() != 0)
					{
						DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox.mbYesNoCancel);
						if (result == DialogResult.Yes)
						{
							decimal curRecordNum = MBString.Str_Num_Val(Text1[0].Text);
							Mnu_Save.PerformClick();
							if (IsRecordChanged() != 0)
							{
								Mnu_ViewFieldHistory.Checked = false;
								return;
							}
							Mnu_ViewFieldHistory.Checked = true;
							Dsp_Rcd(connection, curRecordNum);
						}
						else if (result == DialogResult.No)
						{
							Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
						}
						else
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
					}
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
					IsShowingFieldHistory = false;
					_udfMan.IsShowingFieldHistory = false;
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.IsShowingFieldHistory = false;
					}
					Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}
		}

		private void SetFieldHistoryIndicators()
		{
			DateTime recordCreationTime;
			headerHistories = RecordHistory.GetFieldChangesForRecord("eqpmnt", MBString.Str_Num_Val(Text1[0].Text), out recordCreationTime);
			_udfMan.ParentRecordCreationTime = recordCreationTime;
			FormManager.SetHistoryFlagForControls(this, headerHistories);
		}

		/// <summary>
		/// Switches security mode. Field-history mode goes off first; unsaved changes are saved or
		/// dropped (a never-saved record is cleared instead of shown again).
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				if (IsRecordChanged() != 0)
				{
					decimal curRecordNum = MBString.Str_Num_Val(Text1[0].Text);
					char bullet = '\u2022';
					string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
									 "   " + bullet + " Click Yes to save your changes.\n" +
									 "   " + bullet + " Click No to discard your changes.\n" +
									 "   " + bullet + " Click Cancel to return to the record without viewing security.";
					DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, MBMessageBox.mbYesNoCancel);
					if (result == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, curRecordNum);
						}
					}
					else if (result == DialogResult.No)
					{
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							if (MiddleMan.RecordExists(connection, ThsFle, curRecordNum.ToString(), "recnum"))
							{
								Dsp_Rcd(connection, curRecordNum);
							}
							else
							{
								Changes = 0;
								_udfMan.Changes = false;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
				if (Text1[0].Enabled)
				{
					Mnu_New.PerformClick();
				}
				else
				{
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}

		private void Frm8_3_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Blocks typing outside the number field while history or security is shown (F12 and F7
		/// still pass); with showMessage the user may leave that mode.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != (ushort)Keys.F12)
			{
				if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox.mbYesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}
			if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != (ushort)Keys.F7)
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBox.mbYesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}

		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				ToolStripMenuItem item = menuItem.DropDownItems[i] as ToolStripMenuItem;
				if (item == null)
				{
					continue;
				}
				if (item.DropDownItems.Count > 0)
				{
					AddMenuItemHandlers(item);
				}
				else if (item.Tag != null)
				{
					menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				ToolStripMenuItem item = menuItem.DropDownItems[i] as ToolStripMenuItem;
				if (item == null)
				{
					continue;
				}
				if (item.DropDownItems.Count > 0)
				{
					RemoveMenuItemHandlers(item);
				}
				else if (item.Tag != null)
				{
					menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
				}
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
			{
				return;
			}
			ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(dropDown);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
			}
		}

		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Shows the notes marked important in the equipment notes (Text1[37]); notes already there
		/// before an edit can be left out by passing them in.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(Text1[37].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}
			string notesText = MBString.GetImportantNotes(Text1[37].Text, existingNotes);
			if (!string.IsNullOrEmpty(notesText))
			{
				ImportantNotes.SetText(notesText);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			focusOnImportantNotes = ActiveControl == ImportantNotes;
			if (ImportantNotes.Visible && (keyData == Keys.Return || keyData == Keys.Escape))
			{
				ImportantNotes.Visible = false;
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
