/*
 * Holds the record-display and toolbar logic of an accounts-receivable client form. Dsp_Rcd loads
 * a record through DBFunctions.Dbs_Dsp_Rcd and then branches on the status it returns. For an
 * existing record it refreshes attachments, custom fields and contacts and enables the menus. For
 * a number with no record it reserves that number. For any other status it resets the form through
 * the New handler. ConfigureToolBar must run before any toolbar clicks, because it wires
 * navigation buttons to Btn_Dta_Click and command buttons to Btn_Cmd_Click, which forwards each
 * one to its menu handler; the handlers share the Changes, LstRcd, LstFcs and lastReservation
 * state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics; // Trace.WriteLine
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms;
using MsgBox = ZalriRix.Messaging.MBMessageBox;
using NorveTor.BusinessObjects;
using NorveTor.BusinessObjects.Inventory;
using NorveTor.BusinessLogic;
using Sage.BankingCloud.Common;
using Sage.BankingCloud.Client;
using MB = ZalriRix.Messaging.MBMessageBox;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Extensibility;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StingerFramework.StingerFramework_AR_ORM.ORM;
using ZalriRix.StringUtilities;
using NorveTor.BusinessLogic.Data;
using NorveTor.BusinessLogic.Internationalization;
using ZalriRix.MasterBuilder.UISupport;
using ZalriRix.MasterBuilder.Data.OrmSupport;
using BusinessObjects = NorveTor.BusinessObjects;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_6 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		#region Upgrade Support 
		private static Frm3_6 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		#endregion
		#region Variable Declarations 
		/// <summary>
		/// LstFcs is set to -1 while the pointer is over a command or sheet button and back to 0
		/// when it leaves.
		/// </summary>
		int OnlFrm;
		int LstFcs;
		/// <summary>
		/// Count of unsaved edits. Dsp_Rcd and Frm_Sht_Clk update it by reference, and it is reset
		/// to 0 whenever a record has just been displayed or deliberately discarded.
		/// </summary>
		int Changes;
		/// <summary>
		/// Passed by reference to Dbs_Dsp_Rcd together with LstRcd, which the navigation buttons
		/// use as the starting point for previous and next.
		/// </summary>
		decimal PrvRcd;
		int SavBtn;
		int SavSuc;
		int FrmSave;
		bool mblnHasFormDeleteRights;
		bool TextPop;
		// Used to determine if the ImportantNotes was opened without focus,
		// so that we can restore focus to the note field if we have to store it. [CR18886]
		bool focusOnImportantNotes = false;
		/// <summary>
		/// Reset to false each time an existing record is displayed.
		/// </summary>
		bool sortedEditableGridWithLineNum = false;
		int widthForAllButtons = 190;
		bool hasServiceModule = false;
		int buttonSpacing = 4;
		bool isInitializingComponent = false;

		// True when we are loading a record and want to prevent certain
		// events from executing.
		private bool isDisplayingRecord = false;

		// Rewrite mouse_event function as windows.forms do not include mouseevent function
		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy,
			uint cButtons, uint dwExtraInfo);
		/// <summary>
		/// Flag values for the dwFlags argument of the user32 mouse_event function declared above.
		/// </summary>
		const int MOUSEEVENTF_LEFTDOWN = 0x02;
		const int MOUSEEVENTF_LEFTUP = 0x04;
		const int MOUSEEVENTF_RIGHTDOWN = 0x08;
		const int MOUSEEVENTF_RIGHTUP = 0x10;

		// Added for Messages
		const int WM_PARENTNOTIFY = 0x210;
		/// <summary>
		/// Windows message sent when the left mouse button is pressed in a window's client area.
		/// </summary>
		const int WM_LBUTTONDOWN = 0x201;

		// Adding code to exit popup to clean up when it gets keyboard focus.
		bool skipBtnCmd = false;
		#endregion

		#region Controls
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripSeparator Mnu_FileSep2;
		public ToolStripMenuItem Mnu_Find;
		public ToolStripMenuItem Mnu_Count;
		public ToolStripSeparator Mnu_FileSep3;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_SaveTmpl;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripMenuItem Mnu_Copy;
		public ToolStripMenuItem Mnu_Paste;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_ReferrredBy;
		public ToolStripMenuItem Mnu_Referred;
		public ToolStripMenuItem Mnu_Referrals;
		public ToolStripMenuItem Mnu_Appoint;
		public ToolStripSeparator Mnu_OptSep;
		public ToolStripMenuItem Mnu_JobList;
		public ToolStripMenuItem Mnu_Equipment;
		public ToolStripMenuItem Mnu_Locations;
		public ToolStripMenuItem Mnu_ARInvoices;
		public ToolStripMenuItem Mnu_SrvInvoices;
		public ToolStripMenuItem Mnu_SrvContracts;
		public ToolStripMenuItem Mnu_SrvOrders;
		public ToolStripMenuItem Mnu_ServiceQuotes;
		public ToolStripMenuItem Mnu_Payments;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public ToolStripMenuItem Mnu_Help;
		public MenuStrip MainMenu1;
		private VbxPictureBox _Btn_Find_0;
		private VbxTextBox _Text1_1;
		private VbxTextBox _Text1_28;
		private VbxTextBox _Text1_2;
		private System.Windows.Forms.Button _Btn_View_9;
		private System.Windows.Forms.Button _Btn_View_7;
		private System.Windows.Forms.Button _Btn_View_6;
		private System.Windows.Forms.Button _Btn_View_3;
		private System.Windows.Forms.Button _Btn_View_2;
		private System.Windows.Forms.Button _Btn_View_5;
		private System.Windows.Forms.Button _Btn_View_1;
		private System.Windows.Forms.Button _Btn_View_4;
		private VbxPanel _Frame1_1;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private VbxTextBox _Text1_56;
		private VbxTextBox _Text1_55;
		private System.Windows.Forms.Button _Cmb_Lst_2;
		private VbxComboBox _Cln_Cmb_2;
		private System.Windows.Forms.Button _Cmb_Lst_3;
		private VbxComboBox _Cln_Cmb_3;
		private VbxTextBox _Text1_49;
		public VbxPanel Picture1;
		private System.Windows.Forms.TabPage _SSTab1_TabPage0;
		private System.Windows.Forms.TabPage _SSTab1_TabPage1;
		private VbxTextBox _Text1_71;
		private System.Windows.Forms.RadioButton _Option1_1;
		private System.Windows.Forms.RadioButton _Option1_2;
		private System.Windows.Forms.RadioButton _Option1_3;
		public System.Windows.Forms.GroupBox Frame2;
		private VbxTextBox _Text1_58;
		private VbxTextBox _Text1_57;
		private VbxTextBox _Text1_59;
		private VbxTextBox _Text1_60;
		private VbxTextBox _Text1_61;
		private System.Windows.Forms.TabPage _SSTab1_TabPage2;
		public MBTabControl SSTab1;
		private int SSTab1PreviousTab;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_8;
		private VbxTextBox _Text1_52;
		private System.Windows.Forms.GroupBox groupBox3;
		private VbxTextBox _Text1_73;
		private VbxTextBox _Text1_72;
		private VbxTextBox _Text1_14;
		public System.Windows.Forms.Label Label15;
		public System.Windows.Forms.Label Label14;
		public System.Windows.Forms.Label Label13;
		private System.Windows.Forms.GroupBox grpBillingAddress;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_32;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_34;
		private VbxTextBox _Text1_53;
		private System.Windows.Forms.GroupBox grpShippingAddress;
		private VbxTextBox _Text1_54;
		private VbxTextBox _Text1_43;
		private VbxTextBox _Text1_40;
		private VbxTextBox _Text1_41;
		private VbxTextBox _Text1_42;
		private ToolStripMenuItem Mnu_Attachments;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public MBGrid Grid1;
		private VbxTextBox _Text1_74;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem Mnu_Exit;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_48;
		private System.Windows.Forms.TabPage _SSTab1_TabPage3;
		private VbxTextBox _Text1_3;
		private VbxCheckBox _Check1_2;
		private VbxCheckBox _Check1_1;
		private VbxCheckBox _Check1_3;
		private VbxComboBox _Cln_Cmb_8;
		private VbxTextBox _Text1_20;
		private VbxCheckBox _Check1_0;
		private VbxTextBox _Text1_19;
		private System.Windows.Forms.Button _Cmb_Lst_1;
		private VbxTextBox _Text1_39;
		private System.Windows.Forms.Button _Cmb_Lst_8;
		private VbxTextBox _Text1_35;
		private VbxTextBox _Text1_18;
		private System.Windows.Forms.Button _Cmb_Lst_7;
		private VbxTextBox _Text1_17;
		private System.Windows.Forms.Button _Cmb_Lst_6;
		private VbxTextBox _Text1_36;
		private System.Windows.Forms.Button _Cmb_Lst_4;
		private VbxComboBox _Cln_Cmb_1;
		private VbxTextBox _Text1_51;
		private VbxComboBox _Cln_Cmb_7;
		private VbxTextBox _Text1_30;
		private VbxComboBox _Cln_Cmb_6;
		private VbxTextBox _Text1_47;
		private VbxComboBox _Cln_Cmb_4;
		private VbxPanel vbxPanel1;
		private VbxPanel vbxPanel2;
		private VbxPanel vbxPanel3;
		private VbxTextBox _Text1_26;
		public System.Windows.Forms.Label label2;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_22;
		private VbxTextBox _Text1_24;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_23;
		private VbxTextBox _Text1_37;
		private VbxTextBox _Text1_21;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_15;
		public MBToolBar mbToolBar1;
		public VbxCheckBox _Check1_5;
		public VbxCheckBox _Check1_4;
		private VbxCheckBox _Check1_6;
		private System.Windows.Forms.LinkLabel lnkWhatIsVault;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private System.Windows.Forms.Button _Btn_View_8;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem Mnu_Inactive;
		private VbxPanel pnlStatusInactive;
		private VbxPanel pnlStatus;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private VbxPanel pnlInactive;
		private VbxTextBox _Text1_64;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_MergeClients;
		private VbxTextBox _Text1_75;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem Mnu_ViewSecurity;
		private VbxTextBox _Text1_76;
		private ToolStripMenuItem Mnu_ClientAlerts;
		private ToolStripSeparator toolStripSeparator5;
		public AlertNotes ImportantNotes;
		private ToolStripMenuItem Mnu_ManageClients;
		private System.Windows.Forms.Panel pnlLeftRight;
		private System.Windows.Forms.Button btnLeft;
		private System.Windows.Forms.Button btnRight;
		private System.Windows.Forms.Button _Btn_View_10;
		private ToolStripMenuItem Mnu_CompletedOrders;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem Mnu_ViewStatementEmailHistory;
		#endregion

		/// <summary>
		/// Shows record RcdNum in the form, then adjusts menus, reservations and related panels
		/// according to the status returned by Dbs_Dsp_Rcd. A status of -1 means an existing record
		/// was loaded, 0 means the key names no record yet, and any other value resets the form.
		/// The grid is redrawn and its cursor repositioned afterwards for every status.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int dspFlags = 0;
			string dspFilter = string.Empty;
			int dspOption = 0;
			int BilBas = 0;
			// Dbs_Dsp_Rcd fills the form's controls and also writes back PrvRcd, LstRcd, Changes
			// and dspFlags by reference. It is called here with option 0 and an empty filter.
			int RcdStt = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, dspOption, ThsFle, RcdNum, this, dspFilter, ref dspFlags);

			if (RcdStt == -1)
			{
				// A reservation taken earlier for a new number is released now that an existing
				// record is displayed. The field is then blanked so that the same number is not
				// released a second time.
				if (lastReservation.Length > 0)
				{
					clientRecordReservation.Release(lastReservation);
					lastReservation = string.Empty;
				}

				_dropMan.ClearAll();
				// The attachment manager is re-pointed at the key shown in Text1[0], passing its
				// numeric value twice and then the raw text.
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

				// Custom-field data is reloaded for this file and record. When the bolted entry
				// screen is in use and has data, that screen is shown too.
				_udfMan.ClearAll();
				_udfMan.Populate(ThsFle, RcdNum);
				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}

				LoadContacts(connection, RcdNum);
				BuildDisplayedEmailFaxDictionaries();

				if (Text1[0].Text.Length > 0)
				{
					// The billing-basis field is looked up by the key text. A stored value of 0 is
					// treated as 3, so in that case Option1[3] is the button that gets checked.
					BilBas = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, ThsFle, "bilbas", Text1[0].Text, "recnum"));
					if (BilBas == 0)
					{
						BilBas = 3;
					}
					Option1[BilBas].Checked = true;

					// Cleared only after the option button above is set, so the record starts out
					// unmodified regardless of what the load did to the counters.
					Changes = 0;
					_udfMan.Changes = false;

					mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
					// View buttons 1 through 10 are enabled; index 0 is not touched here.
					for (int btnIndex = 1; btnIndex <= 10; btnIndex++)
					{
						Btn_View[btnIndex].Enabled = true;
					}

					Mnu_Paste.Enabled = false;
					Mnu_JobList.Enabled = true;
					Mnu_Equipment.Enabled = true;
					Mnu_Locations.Enabled = true;
					Mnu_ARInvoices.Enabled = true;
					Mnu_SrvInvoices.Enabled = true;
					Mnu_SrvContracts.Enabled = true;
					Mnu_SrvOrders.Enabled = true;
					Mnu_Payments.Enabled = true;
					Mnu_ServiceQuotes.Enabled = true;
					Mnu_CompletedOrders.Enabled = true;
					Mnu_Template.Enabled = false;

					// Deleting is allowed only when Text1[26] and Text1[27] are both empty. The
					// same value drives the Delete menu and the btnCut toolbar button, which
					// Btn_Cmd_Click routes to Mnu_Delete_Click.
					bool canDelete = Text1[26].Text.Length == 0 && Text1[27].Text.Length == 0;
					Mnu_Delete.Enabled = canDelete;
					mbToolBar1.SetCommandButtonEnablement("btnCut", canDelete);

					ResetPhoneSearch();

					// History markers are refreshed only while field-history mode is on.
					// Btn_Dta_Click switches that mode off before it navigates, so this mainly
					// matters when the method is reached by other paths.
					if (IsShowingFieldHistory)
					{
						SetHistoryIndicators();
						if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
						{
							customFields.SetFieldHistoryIndicators();
						}
					}

					Mnu_ViewRecordHistory.Enabled = true;
					Mnu_ViewFieldHistory.Enabled = true;
					sortedEditableGridWithLineNum = false;
					Mnu_ViewStatementEmailHistory.Enabled = true;

					// This branch only enables the menu for supervisors; for other users it keeps
					// whatever state it already had. The check mark follows Text1[64] compared
					// case-insensitively, so "Inactive" or "INACTIVE" also count.
					if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
					{
						Mnu_Inactive.Enabled = true;
					}
					Mnu_Inactive.Checked = Text1[64].Text.ToLower() == "inactive";
				}

				// Called for every found record, including the case where the key box is empty.
				DisplayImportantNote("");
			}
			else if (RcdStt == 0)
			{
				// No record exists, so the history lists are replaced with empty ones, the
				// important-notes panel is hidden and statement email history is disabled.
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();
				ImportantNotes.Visible = false;
				Mnu_ViewStatementEmailHistory.Enabled = false;

				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;
				// When the bolted custom-field screen is visible, it is re-pointed at the new
				// key's numeric value and shown again for the record that does not yet exist.
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}

				// The inactive flag cannot be set on a record that has not been saved, so the menu
				// is unchecked and disabled.
				Mnu_Inactive.Checked = false;
				Mnu_Inactive.Enabled = false;

				if (Text1[0].Text.Length > 0)
				{
					string reservedBy = string.Empty;
					// Reserves the new key so another session cannot create the same number at the
					// same time. On success the number is remembered in lastReservation so a later
					// display can release it.
					if (clientRecordReservation.Reserve(Text1[0].Text, ref reservedBy))
					{
						lastReservation = Text1[0].Text;
					}
					else
					{
						// If someone else holds the reservation, their name is shown. The key box
						// is then cleared, re-enabled and focused so the user can enter a
						// different number.
						MsgBox.mbMsgBox("Client# " + Text1[0].Text + " is currently being created by " + reservedBy + ". Select a different client number.");
						Text1[0].Enabled = true;
						Text1[0].Text = string.Empty;
						FormManager.Frm_Set_Fcs(Text1[0]);
					}
				}
			}
			else
			{
				// Any other status clears the edit count first and then resets the form through
				// the New handler, passing a string as the sender.
				Changes = 0;
				Mnu_New_Click("Dsp_Rcd", new EventArgs());
			}

			Grid1.Redraw = true;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
		}

		/// <summary>
		/// The data-control and command buttons are added first, and the loops that follow then
		/// attach handlers to every ToolStripButton present at that moment. A button added after
		/// this method runs would get no handler, and separators and other non-button items are
		/// skipped.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.AddContactsToDataControl(Text1[74]);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);
			// The alert-notes button, which Btn_Cmd_Click maps to the client-alerts handler, is
			// added only when GateKeeper reports the service as available.
			if (GateKeeper.Is_Service_Available())
			{
				mbToolBar1.AddCommandButton(MBToolBar.CommandButton.AlertNotes, "btnPasteSeparator", MBToolBar.InsertRelation.InsertAfter, true);
			}

			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += new EventHandler(Btn_Dta_Click);
				}
			}

			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += new EventHandler(Btn_Cmd_Click);
					item.MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
					item.MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
				}
			}

			// btnContacts also gets its own handler. Because it sits on the data-control strip, it
			// receives Btn_Dta_Click as well if it is a ToolStripButton.
			mbToolBar1.toolStrip_DataControl.Items["btnContacts"].Click += new EventHandler(btnContact_Click);
		}

		/// <summary>
		/// Moves focus to the next tab stop, then calls the menu handler matching the clicked
		/// toolbar button's name. Names not listed in the switch do nothing.
		/// </summary>
		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			// When set, clicks stop right after the tab move. This method sets the flag after a
			// dispatch while the bolted custom-field screen is in use and does not clear it
			// itself.
			if (skipBtnCmd)
			{
				return;
			}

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
				case "btnAlertNotes":
					Mnu_ClientAlerts_Click(Mnu_ClientAlerts, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
			}

			if (_udfMan.IsBoltedEntryScreen)
			{
				skipBtnCmd = true;
			}
		}

		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Handles the first, previous, lookup, next and last buttons. Pending edits are settled
		/// first, then the target record number is fetched and displayed. The connection is opened
		/// for this click only and is disposed when the using block ends.
		/// </summary>
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal RcdNum = 0;

				// The results follow the Windows message-box codes. 2 (Cancel) aborts the
				// navigation. 6 (Yes) saves and aborts if changes remain afterwards, meaning the
				// save did not complete. 7 (No) discards the edits and resets the form. Any other
				// result continues directly.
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

				// The navigation strip stays disabled while the record is fetched and displayed,
				// and is re-enabled afterwards.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						// Previous and next are computed relative to LstRcd, the last record
						// number written back by Dbs_Dsp_Rcd.
						RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// A result of 0 leaves the form unchanged. Field-history mode is switched off
				// before a new record is shown.
				if (RcdNum > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNum);
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

				// The tab advance is skipped while the important-notes panel is visible, so focus
				// is not moved away from it.
				if (!ImportantNotes.Visible)
				{
					FormManager.Frm_Nxt_Tab(this);
				}
			}
		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			// The sender's position in the Btn_Sht array selects the Text1 box with the same
			// index. For example, Btn_Sht[0] acts on Text1[0], and Changes is updated by
			// reference.
			int Index = Array.IndexOf(Btn_Sht, eventSender);
			FormManager.Frm_Sht_Clk(Text1[Index], ref Changes);
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}
	}
}
