/*
 * Maintains general-ledger account records from the "lgract" table in a form whose fields are
 * indexed control arrays such as Text1, Combo1 and Cmb_Lst. Frm1_7_Load reads ledger preferences
 * from "lgrset", fills the fiscal-year list and wires the toolbar and menus. The toolbar's data
 * buttons go through Btn_Dta_Click, which settles pending edits, finds a record number through
 * DBFunctions and hands it to Dsp_Rcd. Dsp_Rcd shows the record and enables or locks controls by
 * subaccount mode, activity and account type. The shared Changes flag (-1 edited, 0 clean) is set
 * by edit handlers, saved and restored around focus and list edits, and cleared after display and
 * load.
 */
#pragma warning disable 108
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_7
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Dirty flag shared by every handler: -1 means unsaved edits, 0 means clean; it is passed
		/// by ref to FormManager and DBFunctions helpers, which may change it.
		/// </summary>
		private int Changes = 0;
		/// <summary>
		/// Set to -1 while the pointer is over a command, shortcut or window button, and back to 0
		/// when it leaves.
		/// </summary>
		int LstFcs = 0;
		/// <summary>
		/// Passed by ref to Dbs_Dsp_Rcd on every display, so its value carries over from one record
		/// to the next.
		/// </summary>
		decimal PrvRcd = 0;
		int OnlFrm = 0;
		/// <summary>
		/// HghCsh and LowCsh are filled from the third and fourth "lgrset" values in Frm1_7_Load.
		/// </summary>
		decimal HghCsh = 0;
		decimal LowCsh = 0;
		/// <summary>
		/// Copied from GlobalConstants.PmSave when the form loads.
		/// </summary>
		int FrmSave = 0;
		/// <summary>
		/// Copied from GlobalConstants.gblnHasDeleteRights when the form loads.
		/// </summary>
		private bool mblnHasFormDeleteRights = false;
		private bool isDisplayingBalances = false;
		private bool focusOnImportantNotes = false;
		private bool isInitializingComponent = false;
		private bool isDisplayingRecord = false;
		
		#region Windows Form Designer generated code 
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SubAccnts;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Combo1_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Check1;
		
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
		private System.Windows.Forms.Button _Cmb_Lst_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_45;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_44;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_43;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_42;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_41;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_40;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_39;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_38;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_37;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_36;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_35;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_34;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_31;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_29;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_27;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_26;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_24;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_23;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_22;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Combo1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
		
		private System.Windows.Forms.Button _Qry_Btn_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		public System.Windows.Forms.Label Label5;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Label4;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Label2;
		private System.Windows.Forms.Label _Label3_2;
		private System.Windows.Forms.Label _Label3_1;
		public System.Windows.Forms.Label Label1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private System.Windows.Forms.Panel pnlOptionButtons;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel pnlScrollingPanel;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbFiscalYears;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlStatusInactive;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlStatus;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlInactive;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_46;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Inactive;


		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		
		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;

		#endregion 
		private static Frm1_7 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Shows record RcdNum. Dbs_Dsp_Rcd's result picks one of three branches; the rest then
		/// sets controls from the shown values. Nw_Rcd is true only in the -1 branch and is used
		/// only by the cost-type lock further down.
		/// </summary>
		private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
		{
			decimal acttyp = 0;
			int I = 0;
			string SlcStr = "";
			bool Nw_Rcd = false;
			int sharedValue = 0;
			// Receives PrvRcd, LstRcd, Changes and sharedValue by ref, so each can hold new values
			// after the call; LstRcd is what the Previous and Next buttons in Btn_Dta_Click step
			// from.
			int displayResult = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, 0, ThsFle, RcdNum, this, SlcStr, ref sharedValue);
			switch (displayResult)
			{
				case -1 : 
					// Frees the account number this form last reserved, so a number typed for a
					// new account stays locked only while it is being entered.
					if (lastReservation.Length > 0)
					{
						glAccountRecordReservation.Release(lastReservation);
						lastReservation = string.Empty;
					} 
					
					// Only supervisors get the menu enabled here; for other users its enabled
					// state is left unchanged.
					if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr)) 
					{
						this.Mnu_Inactive.Enabled = true;
					}
					
					// The check mark follows Text1[46], compared in lower case, so "Inactive" or
					// "INACTIVE" both check it.
					this.Mnu_Inactive.Checked = (this.Text1[46].Text.ToLower() == "inactive");
					Nw_Rcd = true;
					
					DisplayImportantNote(string.Empty);
					
					break;
				case 0 : 
					// The typed number is reserved so two users cannot create the same account. On
					// failure the field is cleared and refocused. On success the number is kept in
					// lastReservation so the -1 branch can release it on a later display.
					if (Text1[0].Text.Length > 0) 
					{
						string reservedByUserName = string.Empty;
						if (!glAccountRecordReservation.Reserve(Text1[0].Text, ref reservedByUserName)) 
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Account# " + Text1[0].Text + " is currently being created by " + reservedByUserName + ". Select a different account number.");
							Text1[0].Enabled = true;
							Text1[0].Text = string.Empty;
							ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
						}
						else
						{
							lastReservation = Text1[0].Text;
						}
					} 
					
					// In this branch the notes panel is hidden and the inactive menu is both
					// unchecked and disabled, whoever the user is.
					ImportantNotes.Visible = false;
					Mnu_Inactive.Checked = false;
					Mnu_Inactive.Enabled = false;
					break;
				default:
					// Changes is cleared before Mnu_New_Click so the form is no longer marked
					// modified when that handler runs.
					Changes = 0;
					Mnu_New_Click("Dsp_Rcd", new EventArgs());
					break;
			}
			
			if (Text1[0].Text != "") 
			{
				// The mode items added in Frm1_7_Load begin with their number, e.g. "2 -
				// Departments". Any value other than 0, 1 or 2 leaves the buttons, menu and check
				// box as they were.
				I = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1[1].Text);
				
				switch (I)
				{
					case 0:  //0 - None
						Qry_Btn[1].Enabled = false;
						Mnu_SubAccnts.Enabled = false;
						Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;
						Check1.Enabled = false;
						break;
					case 1:  //1-Subaccounts
						Qry_Btn[1].Enabled = true;
						Mnu_SubAccnts.Enabled = true;
						Check1.Enabled = true;
						break;
					case 2:  //2-Dpartments
						Qry_Btn[1].Enabled = true;
						Mnu_SubAccnts.Enabled = true;
						Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;
						Check1.Enabled = false;
						break;
				}
				
				// Load budgets
				LoadBudgetAmountsForAllYears();
				// The selected fiscal-year entry is text such as a year followed by " Balances";
				// its numeric value is the year passed in.
				DisplayPeriodBalances((int) ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbFiscalYears.Text));
			} 
			// if account number is not null
			
			if (Text1[3].Text == "" && Text1[4].Text == "" && Text1[18].Text == "") 
			{
				// Allow records with no activity to be deleted
				Mnu_Delete.Enabled = true;
				Combo1[1].Enabled = true;
			}
			else
			{
				// Text in any of Text1[3], Text1[4] or Text1[18] locks both deletion and the mode
				// combo.
				Mnu_Delete.Enabled = false;
				Combo1[1].Enabled = false;
			}
			
			// The account type is read from the database row whose recnum equals the numeric
			// account number, not from any field on the form.
			acttyp = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum"));
			switch ((int) acttyp)
			{
				case 1:  // subtype accounts
					Combo1[1].Enabled = false;
					Combo1[2].Enabled = false;
					Cmb_Lst[2].Enabled = false;
					break;
				case 3: // account types that allow cost types
				case 13: //user-defined account that allows cost types
					// Cost type is locked only when all four hold: the -1 branch ran, the ledger
					// requires a cost type, one is already chosen (value above 0), and the account
					// has activity. If any one fails, the cost-type controls are enabled.
					if (Nw_Rcd && ZalriRix.BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount == 1 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1[2].Text) > 0 && ZalriRix.MasterBuilder.Posting.LedgerProcessor.AccountHasActivity(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text)))
					{
						//the account already has activity, cannot change cost type and tagging no longer allowed either.
						Combo1[2].Enabled = false;
						Cmb_Lst[2].Enabled = false;
					}
					else
					{
						Combo1[2].Enabled = true;
						Cmb_Lst[2].Enabled = true;
					} 
					break;
				case 14: //user-defined account that allows cost types and tagging of WIP application 
					Combo1[2].Enabled = true;
					Cmb_Lst[2].Enabled = true;
					break;
				default:  //All other values
					Combo1[2].Enabled = false;
					Cmb_Lst[2].Enabled = false;
					break;
			}
			
			// Setting Check1.CheckState above can reach handlers such as Check1_CheckStateChanged
			// that set Changes to -1, so it is cleared last.
			Changes = 0;  // Don't take new record for modified record
		}
		
		/// <summary>
		/// Puts Text1[0] first in tab order, shows it in the toolbar's data area and keeps only the
		/// listed command buttons. It then attaches the click and hover handlers. Each call adds
		/// another subscription to every button.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			
			mbToolBar1.ShowDataControl(Text1[0]);
			
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] {"btnSave", "btnSaveSeparator", "btnNew", "btnRecall", "btnFind", "btnFindSeparator", "btnNotes", "btnNotesSeparator", "btnPrint"});
			
			foreach (ToolStripItem c in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (c is ToolStripButton)
				{
					c.Click += Btn_Dta_Click;
				}
			}
			
			foreach (ToolStripItem c in this.mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (c is ToolStripButton)
				{
					c.Click += Btn_Cmd_Click;
					c.MouseEnter += Btn_Cmd_MouseEnter;
					c.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
		}

		/// <summary>
		/// Moves focus to the next tab stop, then runs the menu handler matching the button name,
		/// passing the menu item as sender. A name not listed only moves focus.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			
			switch (((System.Windows.Forms.ToolStripButton) eventSender).Name)
			{
				case "btnSave" :
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew" :
					Mnu_New_Click(Mnu_New, eventArgs);
					break;
				case "btnRecall" :
					Mnu_Recall_Click(Mnu_Recall, eventArgs);
					break;
				case "btnFind" :
					Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnNotes" :
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				case "btnPrint" :
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
			}
		}

		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Resolves pending edits first: on Cancel it exits; on Yes it saves and stops if Changes
		/// is still nonzero; on No it clears Changes and starts a new record. Any other answer goes
		/// straight on. The data toolbar is disabled while the next record is fetched.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal RcdNum = 0;
				switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
				{
					case 2:  //Cancel
						return;  // Exit Event
					case 6:  //Yes
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0)
						{
							return;  // Needed to Save Changes
						}
						break;
					case 7:  //No
						Changes = 0; // Don't save modified record
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				
				// Lookup uses the account number typed in Text1[0]; the other buttons move
				// relative to LstRcd or to the ends of ThsFle.
				switch (((System.Windows.Forms.ToolStripButton) eventSender).Name)
				{
					case "btnFirst" :
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious" :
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
				}
				
				// A result of 0, from an unmatched name or a lookup that finds nothing, leaves the
				// current display as it is.
				if (RcdNum > 0)
				{
					Dsp_Rcd(connection, RcdNum);
				}
				
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
				
				// Focus moves on only when the important-notes panel is hidden.
				if (!ImportantNotes.Visible)
				{
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
				}
			}
		}
		
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{ 
			// Button i of Btn_Sht acts on Text1[i]; Changes goes by ref so the helper can mark the
			// record edited.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(Text1[System.Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same index pairing as Btn_Sht_Click: Btn_Wnd[i] acts on Text1[i].
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check1_CheckStateChanged(System.Object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1);
		}

		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Dividing KeyData by 0x10000 leaves the modifier bits: Shift gives 1, Control 2, Alt
			// 4, and Shift+Control gives 3.
			int Shift = (int) eventArgs.KeyData / 0x10000;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1, KeyCode);
			
			if (this.IsShowingSecurity)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(this.Check1);
			}
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// The helper may replace the key; a result of 0 marks the key handled, and KeyChar is
			// still written back, so it becomes '\0'.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Only Cmb_Lst[2] acts. The label text decides whether cost types apply; when they do, the
		/// cost-type list editor opens only if DBFunctions reports at least one cost type group.
		/// </summary>
		private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Both values are taken before the list editor runs, because it gets Combo1[2] by
				// ref and can change its text or selection.
				int prvChanges = Changes;
				string prvCstTyp = Combo1[2].Text;
				int Index = System.Array.IndexOf(Cmb_Lst, eventSender);

				switch (Index)
				{
					case 2:
						switch (Label2.Text)
						{
							case "WIP Assets" : 
							case "Equip/Shop Expense" :
							case "Direct Expense" :
								Combo1[2].Enabled = true;
								Cmb_Lst[2].Enabled = true;
								
								//Check if cost type exists before allowing user to select cost type we should have at least one cost type
								if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp_CostTypes(connection))
								{
									ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Edt_Lst(ref Combo1[2], "csttyp", "Cost Types");
								}
								break;
							default: 
								Combo1[2].Enabled = false;
								Cmb_Lst[2].Enabled = false;
								break;
						} 
						break;
				}
				
				// Editing the cost-type list does not count as a change to the account record;
				// earlier edits and a changed cost-type selection still do.
				Changes = (prvChanges != 0 || Combo1[2].Text != prvCstTyp) ? -1 : 0;
			}
		}

		/// <summary>
		/// Any click or selection change marks the record edited. For Combo1[1], mode 1 enables
		/// Check1; any other mode unchecks and disables it.
		/// </summary>
		private void combo1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
			int Index = System.Array.IndexOf(Combo1, eventSender);
			switch (Index)
			{
				case 1:
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1[1].Text) == 1)
					{
						Check1.Enabled = true;
					}
					else
					{
						Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;
						Check1.Enabled = false;
					} 
					break;
			}
		}

		private void combo1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			combo1_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// Changes is saved first and restored at the end, so entering a combo does not count as an
		/// edit, even when the default branch resets the cost type to its first item.
		/// </summary>
		private void Combo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int prvChanges = Changes;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Combo1[System.Array.IndexOf(Combo1, eventSender)]);

			int Index = System.Array.IndexOf(Combo1, eventSender);
			
			switch (Index)
			{
				case 2:
					
					switch (Label2.Text)
					{
						case "WIP Assets" :  
						case "Equip/Shop Expense" :
						case "Direct Expense" :
							Combo1[2].Enabled = true;
							Cmb_Lst[2].Enabled = true;
							break;
						default: 
							Combo1[2].SelectedIndex = 0;
							Combo1[2].Enabled = false;
							Cmb_Lst[2].Enabled = false;
							break;
					}
					
					break;
			}

			Changes = prvChanges;
		}

		/// <summary>
		/// While security is shown, only F7 reaches the helper; every other key is marked handled
		/// and ignored.
		/// </summary>
		private void Combo1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			if (this.IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(Combo1[System.Array.IndexOf(Combo1, eventSender)], ref KeyCode);
			
			if (this.IsShowingSecurity)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Combo1[System.Array.IndexOf(Combo1, eventSender)]);
			}
		}

		private void Combo1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// A SkipActivate of -1 is used up once, reset to 0 and the event ignored; any other value
		/// also leaves the form as it is.
		/// </summary>
		private void Frm1_7_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		/// <summary>
		/// ThsFle is set before ConfigureToolBar and Frm_Frm_Lod because both the toolbar's record
		/// buttons and the load helper use the table name.
		/// </summary>
		private void Frm1_7_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string Lst_Str = "";
				string fields = "";

				Combo1[1].Items.Add("0 - None");
				Combo1[1].Items.Add("1 - Subaccounts");
				Combo1[1].Items.Add("2 - Departments");
				
				ThsFle = "lgract";
				this.formBasicCaption = this.Text;
				ConfigureToolBar();
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
				
				FrmSave = GlobalConstants.PmSave;
				mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
				
				ImportantNotes.SetFonts();
				
				//Not delete till open delete
				Mnu_Delete.Enabled = false;
				//===
				Mnu_Inactive.Enabled = false;
				
				// Load Prefrences
				fields = "lowlgr,hghlgr,lowcsh,hghcsh,lowopr,ded_ar,ded_sr,dedinv,dedeqp,deddpr,ded_ap,dedlns,";
				fields = fields + "ar_ern,ar_fin,ap_dsc,ar_dsc,ap_cmp,invofs,ar_hld,ap_hld,usewip,usedcs,useohc,useeqc";
				// The result holds the 24 requested values separated by tabs, in field order. Each
				// Str_Nxt_Stx call removes the next value from Lst_Str. That makes 4 numbers,
				// IncLow, 7 values joined into SubStr and 12 into PstStr, so the reads must keep
				// the order of the field list. An empty result leaves all of them unchanged.
				Lst_Str = ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrset", fields, "", "");
				if (Lst_Str.Length > 0)
				{
					ZalriRix.BusinessLogic.LedgerProps.LowLgr = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t"));
					ZalriRix.BusinessLogic.LedgerProps.HghLgr = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t"));
					LowCsh = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t"));
					HghCsh = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t"));
					IncLow = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					//Set up the substitution strings
					SubStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					SubStr = SubStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					SubStr = SubStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					SubStr = SubStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					SubStr = SubStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					SubStr = SubStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					SubStr = SubStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
					PstStr = PstStr + "\t" + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Lst_Str, "\t");
				}

				var years = ZalriRix.BusinessLogic.PeriodHelper.GetAvailableFiscalYears(connection, false);
				if (years.Count > 0)
				{
					// Years are added last to first, so the list shows them in reverse of the
					// order GetAvailableFiscalYears returns; then the current fiscal year is
					// selected.
					for (int index = years.Count - 1; index >= 0; index--)
					{
						cmbFiscalYears.Items.Add(years[index].ToString() + " Balances");
					}
					ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbFiscalYears, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection).ToString(), true);
				}
				else
				{
					// With no fiscal years, balance selection and budget editing are both
					// disabled.
					cmbFiscalYears.Enabled = false;
					SetBudgetTextBoxesEnablement(false);
				}
				
				// A height within 20 of the maximum snaps to it: with a maximum of 600, a height
				// of 590 becomes 600, while 570 is left alone.
				if (this.Height > this.MaximumSize.Height - 20)
				{
					this.Height = this.MaximumSize.Height;
				}

				if (!ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					// Removed before menu handlers are attached, so non-supervisors lose the View
					// menu and none of its handlers are added.
					this.MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				foreach (ToolStripMenuItem mitem in MainMenu1.Items)
				{
					AddMenuItemHandlers(mitem);
				}

				// Cleared last because filling combos, selecting the default year and the load
				// helper may have marked the form edited.
				Changes = 0;
			}
		}
	}
}
