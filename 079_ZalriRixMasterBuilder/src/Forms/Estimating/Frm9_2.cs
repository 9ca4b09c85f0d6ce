/*
 * Loads part records into the form and keeps menus, toolbar buttons and checkboxes in step with
 * each load. It also wires the toolbar buttons to the matching menu handlers and moves between
 * records once any unsaved changes are dealt with. Dsp_Rcd is the shared display step:
 * Btn_Dta_Click picks a record number and passes it in. Dsp_Rcd then shows a stored record,
 * reserves a newly typed part number, or falls back to a new blank record. The view buttons open
 * grid forms by filling GlobalConstants dialog fields before calling Frm_Shw_Frm, usually after
 * Frm_Rec_Vld makes sure the part is saved. The Changes counter and the blnNew_Display_Rcd flag
 * are shared across these handlers, and the flag stops programmatic checkbox changes from running
 * the stock item checks.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.NumberCruncher;
using NorveTor.SQL;
using System.Linq;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DateUtilities;
using Sage.PreferencesAPI;
using ZalriRix.MasterBuilder.Forms.Common;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_2 : VbxForm
	{
		int TxtFcs;
		int OnlFrm;
		int LstFcs;
		/// <summary>
		/// Nonzero means the record has unsaved edits; Check1_Click sets it to -1, Dbs_Dsp_Rcd
		/// receives it by reference, and Btn_Dta_Click clears it when the user discards changes.
		/// </summary>
		int Changes;
		decimal PrvRcd;
		/// <summary>
		/// SavBtn and SavSuc are passed by reference into Frm_Rec_Vld, so the values it writes land
		/// in these fields and stay visible to Mnu_Save_Click and to the code that reads them after
		/// the save.
		/// </summary>
		int SavBtn;
		int SavSuc;
		int FrmSave;
		/// <summary>
		/// True while Dsp_Rcd loads a record and while Check1_Click reverts a checkbox in code, so
		/// the stock item checks in Check1_Click do not run for changes the user did not make.
		/// </summary>
		bool blnNew_Display_Rcd;
		bool mblnHasFormDeleteRights;
        bool focusOnImportantNotes;
        private InvalidData invalidData;
        /// <summary>
        /// Set true only around the Frm_Nxt_Tab call at the end of Btn_Dta_Click, so other code can
        /// tell that focus is moving because of record navigation.
        /// </summary>
        private bool dataButtonClicked;
        private bool isDisplayingRecord;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        private const int WM_PARENTNOTIFY = 0x210;
        private const int WM_LBUTTONDOWN = 0x201;

        /// <summary>
        /// Once set, Btn_Cmd_Click only moves to the next tab and no longer dispatches the clicked
        /// command.
        /// </summary>
        private bool skipBtnCmd;

        private static Frm9_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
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
        public ToolStripMenuItem Mnu_Image;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Vendor;
        public ToolStripMenuItem Mnu_Inventory;
        public ToolStripMenuItem Mnu_Serial;
        public ToolStripSeparator Mnu_OptSep;
        public ToolStripMenuItem Mnu_Barcode;
        public ToolStripMenuItem Mnu_BarcodeFormat;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem MNu_Help;
        public MenuStrip MainMenu1;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_31;
        private VbxTextBox _Text1_32;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_2;
        private VbxCheckBox _Check1_1;
        private VbxCheckBox _Check1_0;
        private VbxCheckBox _Check1_3;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_15;
        public VbxCheckBox Check2;
        private VbxTextBox _Text1_34;
        public VbxPanel Picture4;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_33;
        public Label Label1;
        public VbxPanel Picture3;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_27;
        private VbxPictureBox _Btn_Find_0;
        public Button Cmb_Lst;
        private VbxComboBox _CostTyp_1;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_39;
        private Button _Btn_View_3;
        private Button _Btn_View_2;
        private Button _Btn_View_1;
        public VbxPanel Frame1;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_5;
        private Button _Btn_Wnd_0;
        private Button _Btn_Sht_0;
        private ToolStripMenuItem Mnu_Attachments;
        private Button _Btn_View_4;
        private ToolStripMenuItem Mnu_RecentPurchaseHistory;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Panel panel1;
        private TabPage tabPage3;
        private Panel panel2;
        private TabPage tabPage0;
        private Panel panel3;
        private TabPage tabPage2;
        private TabPage tabPage4;
        private GroupBox groupBox1;
        private VbxTextBox _Text1_35;
        private ToolStripSeparator toolStripSeparator1;
        private VbxCheckBox chkSubjectToPST;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private VbxPanel pnlStatusInactive;
        private VbxPanel pnlStatus;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private VbxPanel pnlInactive;
        private VbxTextBox _Text1_40;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_Inactive;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Must be called before GetResolution, which reads invalidData directly and would throw a
        /// NullReferenceException if it is still null.
        /// </summary>
        internal void SetInvalidData(InvalidData invData)
        {
            invalidData = invData;
        }
        internal InvDataResoltuion GetResolution()
        {
            return invalidData.Resolution;
        }
        /// <summary>
        /// Shows record RcdNum by calling Dbs_Dsp_Rcd, which also updates PrvRcd, LstRcd and
        /// Changes through its ref arguments; the value it returns selects one of three branches
        /// for setting up the rest of the screen.
        /// </summary>
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum) {
			// Held true for the whole load, so checkbox events raised while fields are filled skip
			// the validation in Check1_Click.
			blnNew_Display_Rcd = true;
			int Tmr_Cnt = 0;
			int Fst_IdxFld = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, 0, ThsFle, RcdNum, this, IdxRcd, ref Tmr_Cnt);
			// In this branch the custom fields are populated for ThsFle and RcdNum and marked as
			// having a stored parent record.
			if (Fst_IdxFld == -1) {
                // A part number reserved earlier for a new entry is released here, because the
                // screen now shows a stored record and the reservation is no longer needed.
                if (lastReservation.Length > 0)
                {
                    partRecordReservation.Release(lastReservation);
                    lastReservation = string.Empty;
                }

                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

				// The serial number view is only available when the second checkbox is checked.
				if (Check1[1].CheckState == CheckState.Checked) {
					Btn_View[3].Enabled = true;
					Mnu_Serial.Enabled = true;
				} else {
					Btn_View[3].Enabled = false;
					Mnu_Serial.Enabled = false;
				}
                Text1[33].Text = ZalriRix.DataAccess.MiddleMan.GetField(connection, ThsFle, "prtunt", Text1[16].Text, "recnum");
				Mnu_Delete.Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				Mnu_Paste.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                DisplayImportantNote(string.Empty);
                // Only supervisors can change the inactive flag, but the Checked state is always
                // set from the status text, compared without regard to case.
                if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    Mnu_Inactive.Enabled = true;
                }
                Mnu_Inactive.Checked = Text1[40].Text.ToLower() == "inactive";
            } else if (Fst_IdxFld == 0) {
                headerHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }
                Mnu_Inactive.Checked = false;
                Mnu_Inactive.Enabled = false;
                // A typed part number is reserved so that two users cannot create the same part at
                // once; if someone else already holds it, the number is cleared and focus returns
                // to Text1[0] so another can be entered.
                if (Text1[0].Text.Length > 0) {
                    string userName = string.Empty;
                    if (!partRecordReservation.Reserve(Text1[0].Text, ref userName))
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Part# " + Text1[0].Text + " is currently being created by " + userName + ". Select a different part number.");
                        Text1[0].Enabled = true;
                        Text1[0].Text = string.Empty;
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
                    }
                    else
                    {
                        // Remembered so the next Dsp_Rcd that finds a stored record can release
                        // it.
                        lastReservation = Text1[0].Text;
                    }                     
                } 
			} else {
				// Any other result clears the change counter and starts a new blank record
				// instead.
				Changes = 0;
				Mnu_New_Click("Dsp_Rcd", new System.EventArgs());
			}
			blnNew_Display_Rcd = false;
			Btn_View[1].Enabled = true;
			Mnu_Vendor.Enabled = true;
			// Both checkboxes are locked whenever Text1[15] holds a positive number: "12" disables
			// them, while "0" leaves them enabled.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text) > 0) {
				Check1[1].Enabled = false;
				Check1[0].Enabled = false;
			} else {
				Check1[1].Enabled = true;
				Check1[0].Enabled = true;
			}
		}
		/// <summary>
		/// Binds the parts data control to Text1[0] and subscribes this form's handlers to every
		/// ToolStripButton, skipping separators and other item types. It should run only once,
		/// because a second call would add the handlers again and every click would then be handled
		/// twice.
		/// </summary>
		private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
			mbToolBar1.ShowPartsDataControl(Text1[0]);
			// The custom fields button is placed just before the attachments button, so its
			// command button must already exist at this point.
			mbToolBar1.AddCommandButton( MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if(item is ToolStripButton)
				{
					item.Click +=new EventHandler(Btn_Dta_Click);
				}
			}
			foreach(System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if(item is ToolStripButton)
				{
                    item.Click += new EventHandler(Btn_Cmd_Click);
                    item.MouseEnter += new System.EventHandler(Btn_Cmd_MouseEnter);
                    item.MouseLeave += new System.EventHandler(Btn_Cmd_MouseLeave);
				}
			}
		}
		/// <summary>
		/// Sends each command toolbar button to its menu handler by the button's Name; names that
		/// are not listed do nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Moves to the next tab before the command runs, so focus leaves the current field
			// first.
			FormManager.Frm_Nxt_Tab(this);

            if (!skipBtnCmd)
            {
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
                // On a bolted entry screen the flag is set after the first command, so later
                // clicks stop at Frm_Nxt_Tab while the flag stays set.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
            }
        }
		/// <summary>
		/// Handles the First, Previous, Lookup, Next and Last buttons: it first settles unsaved
		/// changes, then gets a record number for the button and shows it through Dsp_Rcd.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using(NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
                decimal RcdNum;
				// Depending on the user's answer, navigation is cancelled, or a save is attempted
				// and navigation stops if the record still has changes, or the changes are
				// discarded and a new record is started before moving.
				switch(ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2 :
                        return;
					case 6 :
						
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
                            return;
						}
						break;
					case 7 :
						
						Changes = 0;
                        _udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				
				// The data buttons are disabled while a record loads, so a second click cannot
				// start another navigation in the middle.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch(((ToolStripButton)eventSender).Name)
				{
					case "btnFirst" : 
						
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious" : 
						
						// Previous and Next step relative to LstRcd, the record last shown as
						// updated by Dbs_Dsp_Rcd.
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup" : 
						
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext" : 
						
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast" : 
						
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
					default:
						RcdNum = 0;
						break;
				}
				// A zero result, including from an unknown button name, leaves the current display
				// as it is.
				if (RcdNum > 0)
				{
                    // Field history mode is switched off before each navigation, so the new record
                    // opens in normal editing mode.
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, RcdNum);
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                dataButtonClicked = true;
                // When the important notes panel is visible after the load, focus is left where it
                // is instead of moving to the next tab.
                if(!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }

                dataButtonClicked = false;
            }
		}
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Each shortcut button works on the text box with the same index in Text1.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}
		/// <summary>
		/// Opens the vendor pricing, inventory, serial number or recent purchase history view for
		/// the current part, according to the button's index in Btn_View.
		/// </summary>
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A button whose Tag names a security action does nothing when
			// FormActionRestrictedSecurity reports that action as restricted for this user.
			if (((System.Windows.Forms.Control)eventSender).Tag != null)
			{
				if (ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString()))
				{
					return;
				}
			}
			string RecNum = string.Empty;
			switch(Array.IndexOf(Btn_View, eventSender))
			{
				case 1 : 
					
					RecNum = Text1[0].Text;
					// Vendor pricing and inventory need the part to be saved first; the dialog
					// settings below describe the query, title, editing mode and parent key that
					// the generic GridForm reads.
					if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, RecNum, "tkfprt", "vendor pricing", "part") != 0)
					{
						GlobalConstants.DlgTxt = "Select vndprc.vndprf,vndprc.vndnum,vndprc.vndord,vndprc.vnddsc,vndprc.vndprc,vndprc.lstupd from vndprc where vndprc.recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by vndprc.linnum";
						GlobalConstants.DlgTtl = "Vendors";
						GlobalConstants.DlgEdt = -1;
						GlobalConstants.DlgSav = 0;
						GlobalConstants.DlgParentFields = "vndprc.recnum\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
						FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					}
					break;
				case 2 : 
					
					RecNum = Text1[0].Text;
					if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, RecNum, "tkfprt", "inventory", "part") != 0)
					{
						GlobalConstants.DlgTxt = "Select invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.lststk,invqty.lstpck,invqty.lstinv,invqty.mstcnt,invqty.begqty,invqty.minstk,invqty.maxstk from invqty where invqty.prtnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by invqty.locnum";
						GlobalConstants.DlgTtl = "Inventory";
						GlobalConstants.DlgEdt = -1;
						GlobalConstants.DlgSav = 0;
						GlobalConstants.DlgParentFields = "invqty.prtnum\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
						FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					}
					break;
				case 3 : 
					
					// The serial number view only needs Frm_Vld_Rcd to accept Text1[0]; it does
					// not offer to save, and it opens with DlgEdt 0 instead of -1 and without
					// parent fields.
					if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]) == false)
					{
						return;
					}
					GlobalConstants.DlgTxt = "Select invser.locnum,invser.sernum,invser.stkdte from invser where invser.recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by invser.stkdte";
					GlobalConstants.DlgTtl = "Inventory Serial Numbers";
					GlobalConstants.DlgEdt = 0;
					GlobalConstants.DlgSav = 0;
					FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					break;
                case 4:
                        if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]) == false)
                        {
                            return;
                        }
                        ShowRecentPurchaseHistory();
                        break;
            }
			Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
			Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
		}
		/// <summary>
		/// Returns -1 when the part in RecNum can be used as a parent for child entries, and 0
		/// otherwise. If the record is not found, the user is offered a save, and the result
		/// depends on SavSuc after Mnu_Save_Click runs.
		/// </summary>
		public int Frm_Rec_Vld(ref int SavBtn, ref int SavSuc, string RecNum, string TblNme, string Dscrpt, string RecNme)
		{
			int Frm_Rec_Vld = 0;
			if (MBString.Str_Num_Val(RecNum) > 0)
			{
				// The starting value comes from Text1[0].ReadOnly: when it is true the database
				// lookup is skipped and the save prompt is shown directly, and when it is false
				// the prompt appears only if TblNme has no row with this recnum.
				bool Doesnt_Exist = Text1[0].ReadOnly;
				if (Doesnt_Exist == false)
				{
					using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
                        if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, TblNme, RecNum, "recnum"))
						{
							Doesnt_Exist = true;
						}
					}
				}
				if (Doesnt_Exist == true)
				{
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", the " + RecNme + " record needs to be saved.\n\nDo you want to save this " + RecNme + " now?", (int) GlobalConstants.enuMBMessageBoxIcons.Question + (int) GlobalConstants.enuMBMessageBoxButtons.YesNo) == MBMessageBox.mbYes)
					{
						// SavBtn is -1 only while this save runs, and SavSuc is cleared so that
						// only a success reported by this save counts.
						SavBtn = -1;
						SavSuc = 0;
						Mnu_Save_Click(Mnu_Save, new System.EventArgs());
						SavBtn = 0;
						if (SavSuc != 0)
						{
							Frm_Rec_Vld = -1;
						}
					}
				}
				else
				{
					Frm_Rec_Vld = -1;
				}
			}
			else
			{
				// A record number whose numeric value is not positive gets a message and returns
				// 0.
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", you need to first enter the " + RecNme + " number!");
			}
			return Frm_Rec_Vld;
		}
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Records which text box the lookup was opened for.
			TxtFcs = Array.IndexOf(Btn_Wnd, ((System.Windows.Forms.Control)eventSender));
			// The lookup button at index 16 also sets the lookup option and table before opening;
			// the others use the shared lookup as it is.
			if (Array.IndexOf(Btn_Wnd, eventSender) == 16)
			{
				GlobalConstants.DlgOpt = 2;
				GlobalConstants.WndTbl = "tkfprt";
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
			}
			else
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
			}
		}
		/// <summary>
		/// Marks the record as changed, then validates the stock item checkbox (index 0) for a part
		/// with a positive number, unless the change came from code.
		/// </summary>
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = - 1;
			string Dynamic_SQL = string.Empty;
            double Qry_Cnt = 0;
			if (MBString.Str_Num_Val(Text1[0].Text) > 0)
			{
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
                    // Stock item can be checked only after an inventory valuation method is set,
                    // and cannot be unchecked while invhst holds rows for this part.
                    if (Array.IndexOf(Check1, eventSender) == 0 && !blnNew_Display_Rcd)
					{
						if (Check1[0].CheckState == CheckState.Checked)
						{
							if (ZalriRix.BusinessLogic.GL.Lgr_Inv_Method(connection) == 0)
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to select Stock Item. Inventory valuation method needs to first be selected on screen 1-8 General Ledger Setup.");
								// The flag is raised around the revert, because changing
								// CheckState raises CheckStateChanged, which calls this method
								// again and would otherwise repeat the check and the message.
								blnNew_Display_Rcd = true;
								Check1[0].CheckState = CheckState.Unchecked;
								blnNew_Display_Rcd = false;
							}
						}
						else
						{
							Dynamic_SQL = "select recnum from invhst where prtnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString();
							Qry_Cnt = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, Dynamic_SQL);
							if (Qry_Cnt > 0)
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to uncheck Stock Item for parts with inventory activity in this fiscal year.");
								blnNew_Display_Rcd = true;
								Check1[0].CheckState = CheckState.Checked;
								blnNew_Display_Rcd = false;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Every state change, whether from the mouse, the keyboard or code, goes through the same
		/// validation as a click.
		/// </summary>
		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}
		/// <summary>
		/// Checkboxes 0, 1 and 3 are on tabPage3, so entering one brings that tab to the front
		/// before focus handling runs.
		/// </summary>
		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch(Array.IndexOf(Check1, eventSender))
			{
				case 0 : case 1 : case 3 : 
					
					if (tabControl1.SelectedTab.Name != "tabPage3")
					{
						tabControl1.SelectedTab = tabControl1.TabPages["tabPage3"];
					}
					break;
			}
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
		}
		/// <summary>
		/// In field history mode every key is swallowed so checkbox values cannot be edited; F12 on
		/// a checkbox with recorded changes opens its history list for the current part.
		/// </summary>
		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
            ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox checkBox;
            decimal value;
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                {
                    checkBox = (VbxCheckBox)eventSender;
                    value = MBString.Str_Num_Val(Text1[0].Text);
                    RecordHistory.ShowFieldHistory(headerHistories, checkBox.DataField, "Part", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
            }
            else
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
            }
		}
		/// <summary>
		/// Frm_Cmb_Prs can change or clear the key; a result of 0 marks the key as handled so the
		/// checkbox ignores it.
		/// </summary>
		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
	}


}
