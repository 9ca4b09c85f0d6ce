/*
 * Runs a general ledger subaccount maintenance window: it finds, shows, creates, saves, deletes
 * and deactivates rows of lgrsub under one controlling account, and edits per-period budgets kept
 * in subbal. Toolbar, menu and text-box events all lead into Dsp_Rcd to load a record and
 * Mnu_New_Click to clear the form, and most of them first ask about unsaved work through
 * Frm_Ext_Msg and the shared Changes flag. Budget edits are collected in periodBudgets by
 * Text1_TextChanged and only reach the database through SaveBudgetAmounts, inside the same
 * transaction as the main save. A ReservationHost marks a new subaccount number as taken while it
 * is being entered, and the window gives that mark up on New, on a record load and on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using NorveTor.Database;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class SubAccounts
		: VbxForm
	{
		#region Fields

		/// <summary>
		/// Focus-tracking flag shared by the mouse and Leave handlers: -1 while the pointer is over
		/// a toolbar or field button, so the next Text1_Leave skips Frm_Txt_Lfc once, and 0
		/// otherwise.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Unsaved-changes flag. FormManager helpers update it by ref, and every
		/// prompt-before-leaving path treats nonzero as dirty and checks it again after a save to
		/// see whether the save worked.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Position state kept between record displays. Dbs_Dsp_Rcd updates it by ref, and the
		/// Previous, Next and Recall actions read LstRcd.
		/// </summary>
		private decimal PrvRcd;
		/// <summary>
		/// Save permission level copied from GlobalConstants.PmSave at load and checked by Sec_Msg
		/// before each save.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Set to -1 when the window was opened with a drill-in value in DlgDrl. After a save the
		/// form then passes the record number back in DlgTxt and closes itself.
		/// </summary>
		private int OnlFrm;
		private bool mblnHasFormDeleteRights;
		private bool isDisplayingBalances;
		private bool focusOnImportantNotes;
		private bool isInitializingComponent;

		private static SubAccounts m_vb6FormDefInstance;

		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Table name "lgrsub", assigned in SubAccounts_Load before the toolbar and the shared load
		/// helpers use it.
		/// </summary>
		private string ThsFle = string.Empty;
		private string LstRcd = string.Empty;
		private string QryFil = string.Empty;
		/// <summary>
		/// Controlling account text captured at load as "number - short name". Each clear and
		/// display writes it back into Text1[4], so the form always stays bound to the same ledger
		/// account.
		/// </summary>
		private string CtrlAc = string.Empty;
		/// <summary>
		/// Budget cells for the current subaccount across all fiscal years, holding both loaded and
		/// edited values. It survives fiscal-year switches, so unsaved edits made under one year
		/// are still saved after the user picks another year.
		/// </summary>
		private List<PeriodSubBudget> periodBudgets = new List<PeriodSubBudget>();

		/// <summary>
		/// Cross-session reservation list keyed on the subaccount identity. It stops two users from
		/// creating the same subaccount number under the same controlling account at the same time.
		/// </summary>
		private ReservationHost<string> glSubaccountRecordReservation = new ReservationHost<string>(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, "lgrsub.recnum");
		/// <summary>
		/// Key currently held in the reservation list, or empty. It is released before another
		/// record is shown or the form is cleared, so one form never holds two reservations.
		/// </summary>
		private string lastReservation = String.Empty;

		/// <summary>
		/// Designer caption saved at load. It is the base for the width-dependent title built on
		/// Shown and on Resize.
		/// </summary>
		private string formBasicCaption = string.Empty;

		private bool isDisplayingRecord;

		public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_Wnd = new Button[1];
		public Label[] Label3 = new Label[3];
		/// <summary>
		/// Control array with all 45 slots filled by InitializeText1. Code addresses fields by
		/// index: 0 record number, 4 controlling account, 33 hidden notes, 44 inactive marker, and
		/// the period and budget grid.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[45];
		#endregion


		#region Nested Types

		/// <summary>
		/// One budget amount, identified by controlling account, subaccount, fiscal year and period
		/// (1-12). Lookups in periodBudgets match on all four values.
		/// </summary>
		internal class PeriodSubBudget
		{
			internal decimal LedgerAccount { get; set; }
			internal decimal SubAccount { get; set; }
			internal int FiscalYear { get; set; }
			internal int Period { get; set; }
			internal decimal Budget { get; set; }

			internal PeriodSubBudget(decimal ledgerAccount, decimal subAccount, int fiscalYear, int period, decimal budget)
			{
				LedgerAccount = ledgerAccount;
				SubAccount = subAccount;
				FiscalYear = fiscalYear;
				Period = period;
				Budget = budget;
			}
		}
		#endregion


		#region Constructors

		/// <summary>
		/// Registers this form as the default instance only if none exists yet. That happens either
		/// because DefInstance is building it, or because this type declares the assembly entry
		/// point. The reflection probe is wrapped in a catch-all because EntryPoint can be null.
		/// </summary>
		public SubAccounts()
		{
			if ( m_vb6FormDefInstance == null )
			{
				if ( m_InitializingDefInstance )
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						if ( System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType() )
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch
					{
					}
				}
			}
			// isInitializingComponent is raised around InitializeComponent so SubAccounts_Resize
			// ignores layout events before Label3 is filled. The control arrays are filled
			// afterwards, so they are only usable once the constructor has finished.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			InitializeBtn_Find();
			InitializeBtn_Wnd();
			InitializeText1();
			InitializeLabel3();
			InitializeBtn_Sht();
		}
		#endregion


		#region Methods

		/// <summary>
		/// Loads record RcdNum under the controlling account shown in Text1[4]. The first token of
		/// Text1[4] is the account number, and Str_Num_Val of the whole text is used as the number
		/// in the reservation key.
		/// </summary>
		private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
		{
			int Rcd_Fnd = 0;
			int Prv_Cmd_Index = 0;
			string Old_Yr = String.Empty;

			decimal Num_Val = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text);

			string tempRefParam = Text1[4].Text;
			Old_Yr = MBString.Str_Nxt_Str(1, ref tempRefParam, " ");

			// Rcd_Fnd picks the path. -1 is handled as an existing record: it reads the inactive
			// marker and notes. 0 is handled as a number with no row yet, so a reservation is
			// taken. Any other value resets the form.
			Rcd_Fnd = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, Prv_Cmd_Index, ThsFle, RcdNum, this, Old_Yr, ref Rcd_Fnd);
			if (Rcd_Fnd == -1)
			{
				// An existing record is being shown, so any reservation held for a new number is
				// given up.
				if (lastReservation.Length > 0)
				{
					glSubaccountRecordReservation.Release(lastReservation);
					lastReservation = String.Empty;
				}

				// Only supervisors can toggle the inactive flag, and only on a loaded record. The
				// check mark mirrors the "inactive" text that Dbs_Dsp_Rcd placed in Text1[44],
				// compared without regard to case.
				if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_Inactive.Enabled = true;
				}
				DisplayImportantNote("");
				Mnu_Inactive.Checked = Text1[44].Text.ToLower() == "inactive";
			}
			else if (Rcd_Fnd == 0)
			{
				ImportantNotes.Visible = false;

				//If user beginning out new record, we should check if another user has reserved it already
				if (Text1[0].Text.Length > 0)
				{
					string reservee = String.Empty;
					// The key joins the ledger number and the typed subaccount text, each padded
					// to width 10 by Str_Pad_Str. This gives a fixed-width pair, so the same
					// subaccount number under different controlling accounts gets a different key.
					string uniqueKey = MBString.Str_Pad_Str(Num_Val.ToString(), " ", 10) + MBString.Str_Pad_Str(Text1[0].Text, " ", 10);
					if (glSubaccountRecordReservation.Reserve(uniqueKey, ref reservee))
					{
						lastReservation = uniqueKey;
					} else
					{
						// Another session holds the number, so the field is emptied and focused so
						// the user can choose another one. Nothing is reserved in that case.
						MBMessageBox.mbMsgBox("Subaccount# " + Text1[0].Text + " is currently being created by " + reservee + ". Select a different subaccount number.");
						Text1[0].Enabled = true;
						Text1[0].Text = String.Empty;
						FormManager.Frm_Set_Fcs(Text1[0]);
					}
				}


				Mnu_Inactive.Checked = false;
				Mnu_Inactive.Enabled = false;
			}
			else
			{
				Changes = 0;
				// The record could not be shown in either mode. Changes is zeroed first so
				// Mnu_New_Click clears the form without asking to save.
				Mnu_New_Click("Dsp_Rcd", new EventArgs());
			}
			
			if (Text1[0].Text != "")
			{
				// Budgets for every year are loaded into periodBudgets before the grid is drawn,
				// because DisplayPeriodBalances reads budgets only from that list.
				LoadBudgetAmountsForAllYears();
				DisplayPeriodBalances((int)MBString.Str_Num_Val(cmbFiscalYears.Text));
			}

			// Restores the controlling account text after the display helpers have run, so later
			// reads of Text1[4] still give the account captured at load.
			Text1[4].Text = CtrlAc;
		}

		/// <summary>
		/// Keeps only the listed command buttons and wires every remaining toolbar button to the
		/// shared dispatchers. It is called once from SubAccounts_Load; a second call would attach
		/// the handlers twice.
		/// </summary>
		private void ConfigureToolBar()
		{
			this.Text1[0].TabIndex = 0;
			this.mbToolBar1.ShowDataControl(this.Text1[0]);
			this.mbToolBar1.RemoveAllCommandButtonsExcept(new string[] {
				"btnSave",
				"btnSaveSeparator",
				"btnNew",
				"btnRecall",
				"btnFind",
				"btnFindSeparator",
				"btnNotes",
				"btnNotesSeparator",
				"btnPrint"
			});
			foreach ( ToolStripItem i in this.mbToolBar1.toolStrip_DataControl.Items )
			{
				if ( i is ToolStripButton )
				{
					i.Click += Btn_Dta_Click;
				}
			}

			foreach ( ToolStripItem i2 in this.mbToolBar1.toolStrip_CommandButtons.Items )
			{
				if ( i2 is ToolStripButton )
				{
					i2.Click += Btn_Cmd_Click;
					i2.MouseEnter += Btn_Cmd_MouseEnter;
					i2.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
		}

		#region Lookup Toolbar Event Handlers
		/// <summary>
		/// Dispatches a command toolbar button to the matching menu handler by button name. Names
		/// that are not listed do nothing.
		/// </summary>
		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			string name = ((ToolStripButton) eventSender).Name;
			switch ( name )
			{
			case "btnSave":
				Mnu_Save_Click(Mnu_Save, eventArgs);
				return;
			case "btnNew":
				Mnu_New_Click(Mnu_New, eventArgs);
				return;
			case "btnRecall":
				Mnu_Recall_Click(Mnu_Recall, eventArgs);
				return;
			case "btnFind":
				Mnu_Find_Click(Mnu_Find, eventArgs);
				return;
			case "btnNotes":
				Mnu_Notes_Click(Mnu_Notes, eventArgs);
				return;
			case "btnPrint":
				Mnu_Print_Click(Mnu_Print, eventArgs);
				return;
			default:
				return;
			}
		}

		void Btn_Cmd_MouseEnter(object sender, EventArgs e)
		{
			LstFcs = -1;
		}

		void Btn_Cmd_MouseLeave(object sender, EventArgs e)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Record navigation. It first resolves unsaved changes, then finds the target record
		/// number by button name, and shows it only when that number is positive.
		/// </summary>
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal Rcd_Num;
				Rcd_Num = 0;
				string Old_Yr = String.Empty;
				int tempForEachVar = FormManager.Frm_Ext_Msg(Changes);
				// The reply from Frm_Ext_Msg decides the path: 2 abandons navigation; 6 saves and
				// stops if Changes is still set, meaning the save did not complete; 7 discards
				// edits by zeroing Changes and clearing the form.
				switch (tempForEachVar)
				{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if ( Changes != 0 )
					{
						return;
					}
					break;
				case 7:
					Changes = 0;
					Mnu_New_Click(Mnu_New, eventArgs);
					break;
				}
				// The navigation strip is disabled while the lookup and display run and enabled
				// again afterwards.
				ControlEnabled(this.mbToolBar1.toolStrip_DataControl, false);
				string tempRefParam = Text1[4].Text;
				// Navigation is limited to subaccounts of the controlling account, taken as the
				// first space-delimited token of Text1[4].
				Old_Yr = MBString.Str_Nxt_Str(1, ref tempRefParam, " ");
				switch (((ToolStripButton) eventSender).Name)
				{
				case "btnFirst":
					Rcd_Num = ZalriRix.MasterBuilder.Forms.GL.SubAccounts.Fst_Sub_Rcd(Old_Yr);
					break;
				case "btnPrevious":
					Rcd_Num = DBFunctions.Dbs_Prv_Sub_Rcd(connection, LstRcd, Old_Yr);
					break;
				case "btnLookup":
					Rcd_Num = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
					break;
				case "btnNext":
					Rcd_Num = DBFunctions.Dbs_Nxt_Sub_Rcd(connection, LstRcd, Old_Yr);
					break;
				case "btnLast":
					Rcd_Num = ZalriRix.MasterBuilder.Forms.GL.SubAccounts.Lst_Sub_Rcd(Old_Yr);
					break;
				}
				// The first/last helpers return 0 after showing "No records found!", so an empty
				// set leaves the current screen unchanged.
				if ( Rcd_Num > 0 )
				{
					Dsp_Rcd(connection, Rcd_Num);
				}
				ControlEnabled(this.mbToolBar1.toolStrip_DataControl, true);
				// Focus moves on only when no important-notes popup is showing, so the popup keeps
				// focus until it is dismissed.
				if ( !this.ImportantNotes.Visible )
				{
					FormManager.Frm_Nxt_Tab(this);
				}
			}
		}

		/// <summary>
		/// Each Btn_Sht and Btn_Wnd button acts on the Text1 field with the same array index. With
		/// one button each, that field is Text1[0].
		/// </summary>
		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			int Index = System.Array.IndexOf(this.Btn_Sht, eventSender);
			FormManager.Frm_Sht_Clk(Text1[Index], ref Changes);
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			int Index = System.Array.IndexOf(this.Btn_Wnd, eventSender);
			FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		#endregion

		#region Form Event Handlers

		/// <summary>
		/// Consumes a one-time -1 in GlobalConstants.SkipActivate by resetting it to 0. No other
		/// action is taken on activation.
		/// </summary>
		void SubAccounts_Activated(Object eventSender, EventArgs eventArgs)
		{
			{ var tempFormSkipActivate = GlobalConstants.SkipActivate; switch ( tempFormSkipActivate )
				{
					case -1:
						GlobalConstants.SkipActivate = 0;
						return;
				} }
		}

		private void SubAccounts_Load(Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string Act_No = String.Empty;
				string Act_Nam = String.Empty;
				// ThsFle must be set before ConfigureToolBar and Frm_Frm_Lod, because later
				// queries and the shared helpers use it as the table name.
				ThsFle = "lgrsub";
				formBasicCaption = this.Text;
				ConfigureToolBar();
				FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
				this.ImportantNotes.SetFonts();
				FrmSave = GlobalConstants.PmSave;
				mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
				Act_No = GlobalConstants.CtlAct;
				Act_Nam = MiddleMan.GetField(connection, "lgract", "shtnme", Act_No, "recnum");
				// Builds the controlling account text as "number - short name" from
				// GlobalConstants.CtlAct and the lgract short name, for example "4000 - Sales".
				// Both parts are trimmed.
				Text1[4].Text = Act_No.Trim() + " - " + Act_Nam.Trim();

				CtrlAc = Text1[4].Text;

				// A value left in DlgTxt by the caller is placed in the record-number field.
				if ( GlobalConstants.DlgTxt.Length > 0 )
				{
					Text1[0].Text = GlobalConstants.DlgTxt;
				}
				// Delete is offered only while the ending, starting and beginning balance fields
				// (3, 17, 18) are all empty.
				Mnu_Delete.Enabled = (Text1[3].Text.Length == 0) && (Text1[17].Text.Length == 0) && (Text1[18].Text.Length == 0);
				Mnu_Inactive.Enabled = false;

				// periods header and fields
				List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(connection, false);
				if ( fiscalYears.Count > 0 )
				{
					// Years are added from last to first. If GetAvailableFiscalYears returns 2021,
					// 2022, 2023, the list shows "2023 Balances" first, and Lst_Dft_Cmb then
					// selects the current fiscal year.
					for (int i = (fiscalYears.Count - 1); i >= 0; i--)
					{
						cmbFiscalYears.Items.Add(fiscalYears[i].ToString() + " Balances");
					}
					ListBoxManager.Lst_Dft_Cmb(1, cmbFiscalYears, PeriodHelper.GetCurrentFiscalYear(connection).ToString(), true);
				}
				else
				{
					// With no fiscal years the combo and every budget box are disabled, and
					// SubAccounts_Shown warns the user.
					cmbFiscalYears.Enabled = false;
					SetBudgetTextBoxesEnablement(false);
				}

				// Clamps a height within 20 pixels of the maximum up to the maximum. With
				// MaximumSize.Height 658, any height above 638 becomes 658.
				if ( this.Height > this.MaximumSize.Height - 20 )
				{
					this.Height = this.MaximumSize.Height;
				}

				// Non-supervisors lose the View menu, and with it the security view.
				if ( !Security.IsUserSupervisor(GlobalConstants.CurUsr) )
				{
					this.MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				// Changes starts clean unless the caller set the one-time SetChg flag to -1. In
				// that case the form opens marked dirty and the flag is consumed.
				Changes = 0;

				{ var tempFormSetChg = GlobalConstants.SetChg; switch ( tempFormSetChg )
					{
						case -1:
							Changes = -1;
							GlobalConstants.SetChg = 0;
							break;
					} }
			}
		}

		/// <summary>
		/// Returns the lowest active record number under the controlling account whose number is
		/// the leading value of IdxRcd. It returns 0 after a message box when there is none. The "
		/// top 1 " argument is passed to ReadData with the ascending query.
		/// </summary>
		public static decimal Fst_Sub_Rcd(string IdxRcd)
		{
			decimal returnValue;
			returnValue = default(decimal);
			string QryFil = String.Empty;
			string TmpQry = string.Empty;
			TmpQry = "Select recnum From lgrsub where ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(IdxRcd).ToString() + " And lgrsub.inactv = 0 ORDER BY lgrsub.recnum asc";
			
			string[] Saved_Strg = new string[3];

			RowData rowData = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(TmpQry, true, out QryFil, " top 1 ");
			List<String> TmpStr = rowData.GetFieldData();
			if (TmpStr.Count > 0)
			{
				returnValue = MBString.Str_Num_Val(TmpStr[0]);
			}
			else
			{
				MBMessageBox.mbMsgBox("No records found!");
			}
			return returnValue;
		}

		/// <summary>
		/// Mirror of Fst_Sub_Rcd with a descending sort, so the single row returned is the highest
		/// active record number, or 0 after a message box.
		/// </summary>
		public static decimal Lst_Sub_Rcd(string IdxRcd)
		{
			decimal returnValue;
			returnValue = default(decimal);
			string QryFil = String.Empty;
			string TmpQry = string.Empty;
			TmpQry = "Select lgrsub.recnum From lgrsub where lgrsub.ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(IdxRcd).ToString() + " And lgrsub.inactv = 0 ORDER BY lgrsub.recnum desc";
			string[] Saved_Strg = new string[3];

			RowData rowData = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(TmpQry, true, out QryFil, " top 1 ");
			List<String> TmpStr = rowData.GetFieldData();
			if (TmpStr.Count > 0)
			{
				returnValue = MBString.Str_Num_Val(TmpStr[0]);
			}
			else
			{
				MBMessageBox.mbMsgBox("No records found!");
			}
			return returnValue;
		}

		/// <summary>
		/// Prompts about unsaved changes only for user, task manager or system shutdown closes.
		/// Other close reasons skip the prompt. Cancel keeps the window open, and a failed save,
		/// seen as Changes still set, also cancels the close.
		/// </summary>
		void SubAccounts_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason UnloadMode = eventArgs.CloseReason;
			if ( UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing )
			{
				int tempFormFrmSave = FormManager.Frm_Ext_Msg(Changes);
				switch (tempFormFrmSave)
				{
				case 2:
					eventArgs.Cancel = true;
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if ( Changes != 0 )
					{
						eventArgs.Cancel = true;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Disposes the reservation host when the window closes, then clears the drill-in flag and
		/// lets FormManager drop its references to the form.
		/// </summary>
		private void SubAccounts_Closed(Object eventSender, EventArgs eventArgs)
		{
			glSubaccountRecordReservation.Dispose();
			OnlFrm = 0;
			FormManager.Frm_Unl_Glb(this);
		}

        public void mnu_Context_Click(System.Object eventSender, EventArgs eventArgs)
        {
            using (HelpManager helpManager = new HelpManager(null, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Count_Click(System.Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Rcd_Cnt = 0;
				Rcd_Cnt = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
				MBMessageBox.mbMsgBox(Rcd_Cnt.ToString() + " records found.");
			}
		}

		/// <summary>
		/// Deletes the shown subaccount only after every guard passes, in order: a nonzero number,
		/// field verification, delete rights, no balances, no ledger transaction lines, and no
		/// references from other tables.
		/// </summary>
		public void Mnu_Delete_Click(System.Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Msg_Rpl = 0;
				string Idx_Rcd = String.Empty;
				string Qry_Str = String.Empty;
				string Ctrl_Act = string.Empty;

				decimal lgrsubRecnum;
				lgrsubRecnum = 0;
				decimal ctractRecnum;
				ctractRecnum = 0;

				string Sub_Acct = Text1[0].Text;
				// ctractRecnum holds the number from Text1[0], and lgrsubRecnum below holds the
				// controlling account read from Text1[4]. The queries combine them as
				// lgrsub.recnum and ctract.
				ctractRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                if (ctractRecnum == 0)
                {
                    return;
                }
				if (FormManager.Frm_Vfy_Txt(this, ctractRecnum) == 0)
				{
					return;
				}
				
				lgrsubRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text);
				if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
				{
					return;
				}
				// Any nonzero ending, beginning or starting balance on the row blocks the delete.
				Qry_Str = "Select lgrsub.recnum from lgrsub where lgrsub.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Sub_Acct).ToString() + "  and lgrsub.ctract = " + lgrsubRecnum.ToString() + " And (lgrsub.endbal <> 0 or lgrsub.begbal <> 0 or lgrsub.strbal <> 0) ";
				if (DBFunctions.Dbs_Fnd_Qry(connection, Qry_Str, false))
				{
					MBMessageBox.mbMsgBox("Unable to delete account with balance in current year!", 64, "");
					return;
				}
				Qry_Str = "Select lgtnln.recnum from lgtnln where lgtnln.subact = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Sub_Acct).ToString() + " And lgtnln.lgract = " + lgrsubRecnum.ToString();
				if (DBFunctions.Dbs_Fnd_Qry(connection, Qry_Str, false))
				{
					MBMessageBox.mbMsgBox("Unable to delete account with transactions in current year!", 64, "");
					return;
				}

                // Check if referenced by other tables
                Dictionary<string, string> primaryKeys = new Dictionary<string, string>();
                primaryKeys.Add("recnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Sub_Acct).ToString());
                primaryKeys.Add("ctract", lgrsubRecnum.ToString());

                if (DBFunctions.HasDeleteReferences(connection, primaryKeys, "lgrsub", new List<string> { }))
                {
                    return;
                }
                
                // Delete the selected account
                Idx_Rcd = FormManager.Frm_Cpy_Txt(this);
				if (DBFunctions.Dbs_Cnf_Del())
				{
					try
					{
						using ( var transaction = connection.BeginTransaction() )
						{
							// Commit runs only when Dbs_Del_Rcd reports success. Otherwise the
							// transaction is disposed without committing.
							if ( DBFunctions.Dbs_Del_Rcd(transaction, "lgrsub", primaryKeys, Msg_Rpl) )
							{
								transaction.Commit();
							}
						}
					}
					catch ( NorveTor.SQL.Exceptions.SQLException e)
					{
						MessageStrings.ShowSQLErrorMessage(e.Message);
						return;
					}
					// After the attempt the form is cleared, unless an SQL error returned early.
					Mnu_New_Click(Mnu_New, eventArgs);
				}
			}
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			int tempFormFrmSave = FormManager.Frm_Ext_Msg(Changes);
			switch (tempFormFrmSave)
			{
			case 2:
				return;
			case 6:
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if ( Changes != 0 )
				{
					return;
				}
				break;
			}
			Close();
		}

		/// <summary>
		/// Opens the shared query window for this table. FndQry, DlgTxt and QGrdDrill are set
		/// before the call, and FndQry is reset once Frm_Shw_Frm returns.
		/// </summary>
		public void Mnu_Find_Click(System.Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}

		/// <summary>
		/// Clears the form for a new entry after resolving unsaved changes. It also releases any
		/// reservation, forgets all budget edits, selects the current fiscal year again and
		/// restores the controlling account text.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Msg_Rpl = FormManager.Frm_Ext_Msg(Changes);
				switch (Msg_Rpl)
				{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if ( Changes != 0 )
					{
						return;
					}
					break;
				}
				if (lastReservation.Length > 0)
				{
					glSubaccountRecordReservation.Release(lastReservation);
					lastReservation = String.Empty;
				}
				FormManager.Frm_Clr_Frm(this, ref Changes);
				this.ClearPeriodInfoFields();
				this.ImportantNotes.Visible = false;
				periodBudgets.Clear();
				ListBoxManager.Lst_Dft_Cmb(1, cmbFiscalYears, PeriodHelper.GetCurrentFiscalYear(connection).ToString(), true);
				Text1[4].Text = CtrlAc;
				Mnu_Inactive.Enabled = false;
				Mnu_Inactive.Checked = false;
			}
		}

		public void Mnu_Notes_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// Notes are captured before editing so DisplayImportantNote can compare the old text
			// with the new text when building the popup.
			string existingNotes = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if ( GlobalConstants.HideImportantNotesPopUpOnSave == false )
			{
				DisplayImportantNote(existingNotes);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			int tempFormFrmSave = FormManager.Frm_Ext_Msg(Changes);
			switch (tempFormFrmSave)
			{
			case 2:
				return;
			case 6:
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if ( Changes != 0 )
				{
					return;
				}
				break;
			}
			// The three RptMn globals choose which report the shared printing window opens.
			GlobalConstants.RptMn1 = 1;
			GlobalConstants.RptMn2 = 7;
			GlobalConstants.RptMn3 = 1;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		}

		/// <summary>
		/// Shows the record selected by Frm_Lst_Rcd from LstRcd, after the same unsaved-changes
		/// prompt used elsewhere.
		/// </summary>
		public void Mnu_Recall_Click(System.Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Msg_Rpl = FormManager.Frm_Ext_Msg(Changes);
				switch (Msg_Rpl)
				{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if ( Changes != 0 )
					{
						return;
					}
					break;
				}
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Saves the record and its budget edits in one transaction, so either both are committed
		/// or neither is. A zero Recnum from Dbs_Sav_Frm returns before Commit.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal Recnum;
			Recnum = 0;
			string YrPst = String.Empty;
			decimal Ctr_Number;
			Ctr_Number = 0;
			// Sec_Msg returning true means the user lacks save permission at level FrmSave, and
			// nothing is written.
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			Ctr_Number = MBString.Str_Num_Val(Text1[0].Text);
			string Ldg_Nmr = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text).ToString();
			// Verification is given the subaccount number and the controlling account number, the
			// same pair that identifies the row.
			if (FormManager.Frm_Vfy_Txt(this, Ctr_Number, 0, false, 0, Ldg_Nmr) == 0)
			{
				return;
			}
			
			string tempRefParam = Text1[4].Text;
			YrPst = MBString.Str_Nxt_Str(1, ref tempRefParam, " ");

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string Desc_Key = String.Empty;
				try
				{
					using ( var transaction = connection.BeginTransaction() )
					{
						Recnum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, YrPst, out Desc_Key);
						if ( Recnum == 0 )
						{
							return;
						}

						SaveBudgetAmounts(transaction);
						transaction.Commit();

						if ( GlobalConstants.AssNew == -1 )
						{
							DBFunctions.Dbs_Sav_Frm_AssNewMsg(Recnum);
						}
					}
				}
				catch ( NorveTor.SQL.Exceptions.SQLException exc)
				{
					MessageStrings.ShowSQLErrorMessage(exc.Message);
					return;
				}
			}

			// Changes is zeroed before Mnu_New_Click so clearing does not ask to save again. A
			// drill-in caller gets the saved number back in DlgTxt before the window exits.
			Changes = 0;
			Mnu_New_Click(Mnu_New, eventArgs);
			if ( OnlFrm != 0 )
			{
				GlobalConstants.DlgTxt = Recnum.ToString();
				Mnu_Exit_Click(Mnu_Exit, eventArgs);
			}
		}

		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{
			// Undo is delegated to the focused control by sending Ctrl+Z as keystrokes.
			SendKeys.Send("^Z");
		}

		void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;

			// Fields inside the scrolling period panel are scrolled into view when entered, so
			// tabbing through the grid never lands on a hidden box.
			if ( (eventSender as Control).Parent == pnlScrollingPanel )
			{
				pnlScrollingPanel.ScrollControlIntoView(eventSender as Control);
			}

			int Index = System.Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
		}

		void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyAscii = (int) eventArgs.KeyCode;
			// Integer division moves the modifier bits down: Shift is 0x10000, Control 0x20000,
			// Alt 0x40000. Ctrl+Shift+S (KeyData 0x30053) gives Shift = 3.
			int Shift = (int) eventArgs.KeyData / 0x10000;

            // While security is being viewed, every key except F7 is swallowed.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

			LstFcs = 0;
            int Index = System.Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Key_Dwn(Text1[Index], KeyAscii, Shift, ref Changes);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Index]);
            }
		}

		void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int Index = System.Array.IndexOf(Text1, eventSender);
			// Frm_Txt_Lng may replace or reject the character by setting KeyAscii. A value of 0
			// marks the key as handled, and the possibly altered character is written back to the
			// event.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}

		void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			int dcmRtrn = 0;
			decimal Ctr_Num;
			Ctr_Num = default(decimal);
			int Index = System.Array.IndexOf(Text1, eventSender);
			// Leaving the record-number field with a positive number while it is enabled loads
			// that record. This happens only when this form is the active one, compared by window
			// title, so focus moving to another window does not trigger a load.
			if ( Index == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled) // leave record#
			{
				if (Form.ActiveForm != null)
				{
					if (Text1[Index].FindForm().Text == Form.ActiveForm.Text)
					{
						Ctr_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, Ctr_Num);
						}
					}
				}
			}
			else 
			{
				// A Leave caused by clicking a button (LstFcs -1) skips the field's leave
				// processing once and resets the flag.
				if ( LstFcs == -1 )
				{
					LstFcs = 0;
				}
				else
				{
					if ( LstFcs == 0 )
					{
						dcmRtrn = FormManager.Frm_Txt_Lfc(Text1[Index]);
					}
				}
			}
		}

		/// <summary>
		/// Records a typed budget in periodBudgets. The change is ignored while
		/// DisplayPeriodBalances is filling boxes, and when the account, subaccount, year or period
		/// is missing. For example, typing 500 into Text1[13] under "2023 Balances" for ledger
		/// 4000, subaccount 12 stores (4000, 12, 2023, 3, 500).
		/// </summary>
		void Text1_TextChanged(System.Object eventSender, EventArgs eventArgs)
		{
			decimal ledgerAccount = MBString.Str_Num_Val(Text1[4].Text);
			decimal subAccount = MBString.Str_Num_Val(Text1[0].Text);
			int year = (int)MBString.Str_Num_Val(cmbFiscalYears.Text);
			int periodIndex = Array.IndexOf((Array)Text1, eventSender);
			int period = GetPeriodForBudgetTextBox(periodIndex);
			if ( !isDisplayingBalances && ledgerAccount > 0 && subAccount > 0 && year > 0 && period > 0 )
			{
				decimal budget = MBString.Str_Num_Val(((TextBox)eventSender).Text);
				// An existing entry for the same four values is updated in place, so periodBudgets
				// holds at most one entry per cell.
				PeriodSubBudget periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount &&
					                                               pb.SubAccount == subAccount && pb.FiscalYear == year &&
					                                               pb.Period == period);
				if ( periodBudget != null )
				{
					periodBudget.Budget = budget;
				}
				else
				{
					periodBudgets.Add(new PeriodSubBudget(ledgerAccount, subAccount, year, period, budget));
				}
			}
		}

		/// <summary>
		/// Maps a budget box index to its period number, following the designer layout. Every other
		/// index returns -1, which the period &gt; 0 check in Text1_TextChanged rejects.
		/// </summary>
		private int GetPeriodForBudgetTextBox(int index)
		{
			switch ( index )
			{
				case 7:  return 1;
				case 10: return 2;
				case 13: return 3;
				case 14: return 4;
				case 15: return 5;
				case 16: return 6;
				case 19: return 7;
				case 20: return 8;
				case 21: return 9;
				case 22: return 10;
				case 23: return 11;
				case 24: return 12;
				default: return -1;
			}
		}

		private void SubAccounts_Shown(object sender, EventArgs e)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

				FormManager.Frm_Set_Fcs(Text1[0]);
				// A positive DlgDrl is a record to open at once. The value is cleared after use,
				// and the form is marked as opened for drill-in. "-2" marks drill-in mode without
				// loading a record.
				decimal recordIdToDisplay = MBString.Str_Num_Val(GlobalConstants.DlgDrl);
				if ( recordIdToDisplay > 0 )
				{
					Dsp_Rcd(connection, recordIdToDisplay);
					GlobalConstants.DlgDrl = "";
					OnlFrm = -1;
				}
				else if ( GlobalConstants.DlgDrl == "-2" )
				{
					OnlFrm = -1;
				}

				SetScrollingPanelProperties();

				if ( !cmbFiscalYears.Enabled )
				{
					MBMessageBox.mbMsgBox("Unable to display period information because the company's accounting period definitions are missing or invalid.");
				}
			}
		}

		private void SubAccounts_Resize(object sender, EventArgs e)
		{
			// Label3 is filled only after InitializeComponent, so a Resize raised during it would
			// reach a null Label3[1] in SetScrollingPanelProperties.
			if ( isInitializingComponent )
			{
				return;
			}

			SetScrollingPanelProperties();

			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// Places the period panel just under the "Previous Year" label and sizes it to end at the
		/// status bar. It uses a single border and a slightly tighter offset only while the
		/// vertical scrollbar is showing.
		/// </summary>
		private void SetScrollingPanelProperties()
		{
			if ( this.pnlScrollingPanel.VerticalScroll.Visible )
			{ 
				this.pnlScrollingPanel.Left = -2;
				this.pnlScrollingPanel.Top = this.Label3[1].Top + this.Label3[1].Height + 3;
				this.pnlScrollingPanel.BorderStyle = BorderStyle.FixedSingle;
			}
			else 
			{
				this.pnlScrollingPanel.Left = -1;
				this.pnlScrollingPanel.Top = this.Label3[1].Top + this.Label3[1].Height + 4;
				this.pnlScrollingPanel.BorderStyle = BorderStyle.None;
			}
			this.pnlScrollingPanel.Height = this.pnlStatusInactive.Top - pnlScrollingPanel.Top;
		}

		/// <summary>
		/// Fills the balance grid for the selected year and the year before it, then the budget
		/// column. It does nothing unless subaccount, account and year are all positive.
		/// </summary>
		private void DisplayPeriodBalances(int year)
		{
			if ( MBString.Str_Num_Val(Text1[0].Text) > 0 && MBString.Str_Num_Val(Text1[4].Text) > 0 && year > 0 )
			{
				// The flag stays raised through the clearing and all box writes, so
				// Text1_TextChanged does not treat blanked or displayed budgets as user edits.
				isDisplayingBalances = true;
                ClearPeriodInfoFields();

				string Tmp_Qry = String.Empty;
                string queryFields = String.Empty;
                queryFields = "recnum,actprd,postyr,balnce";
                // Only year and year-1 rows are fetched. Each row lands in either the this-year
                // column or the last-year column.
                Tmp_Qry = "Select " + queryFields + " From subbal Where ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text).ToString() + " And subact = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " And (postyr = " + year.ToString() + " Or postyr = " + (year - 1).ToString() + ") Order By subbal.actprd";

                string[] Saved_Strg = new string[5];

                RowData rowData = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(Tmp_Qry);
				List<String> TmpStr = rowData.GetFieldData();
                foreach (string row in TmpStr)
                {
                    Saved_Strg = MBString.ConvertToStringArray(row);

                    // Indexes 2-4 match the second to fourth selected fields (actprd, postyr,
                    // balnce), so position 1 holds recnum.
                    int period = (int)MBString.Str_Num_Val(Saved_Strg[2]);
                    int fiscalYear = (int)MBString.Str_Num_Val(Saved_Strg[3]);

                    // For selected year 2023, a row with period 4 and postyr 2022 goes to
                    // Text1[25] (last year), while one with postyr 2023 goes to Text1[35] (this
                    // year).
                    switch ( period )
                    {
                        case 1:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[6].Text = Saved_Strg[4];
	                        }
                            else
	                        {
                                Text1[5].Text = Saved_Strg[4];
	                        }
                            break;

                        case 2:
                            if ( fiscalYear == year - 1 )
	                        {
                                Text1[9].Text = Saved_Strg[4];
	                        }
                            else
	                        {
                                Text1[8].Text = Saved_Strg[4];
	                        }
                            break;

                        case 3:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[12].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[11].Text = Saved_Strg[4];
                            }
                            break;

                        case 4:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[25].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[35].Text = Saved_Strg[4];
                            }
                            break;

                        case 5:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[26].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[36].Text = Saved_Strg[4];
                            }
                            break;

                        case 6:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[27].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[37].Text = Saved_Strg[4];
                            }
                            break;

                        case 7:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[28].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[38].Text = Saved_Strg[4];
                            }
                            break;

                        case 8:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[29].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[39].Text = Saved_Strg[4];
                            }
                            break;

                        case 9:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[30].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[40].Text = Saved_Strg[4];
                            }
                            break;

                        case 10:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[31].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[41].Text = Saved_Strg[4];
                            }
                            break;

                        case 11:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[32].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[42].Text = Saved_Strg[4];
                            }
                            break;

                        case 12:
                            if ( fiscalYear == year - 1 )
                            {
                                Text1[34].Text = Saved_Strg[4];
                            }
                            else
                            {
                                Text1[43].Text = Saved_Strg[4];
                            }
                            break;
                    }
                }
                
                DisplayBudgetAmounts(year);
				isDisplayingBalances = false;
			}
		}

		/// <summary>
		/// Writes each budget for the given year as formatted currency into its period box. Periods
		/// with no entry in periodBudgets keep the blank left by ClearPeriodInfoFields.
		/// </summary>
		private void DisplayBudgetAmounts(int year)
		{	
			decimal account = MBString.Str_Num_Val(Text1[4].Text);
			decimal subAccount = MBString.Str_Num_Val(Text1[0].Text);

			PeriodSubBudget periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 1);
			if ( periodBudget != null )
			{
				Text1[7].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 2);
			if ( periodBudget != null )
			{
				Text1[10].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 3);
			if ( periodBudget != null )
			{
				Text1[13].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 4);
			if ( periodBudget != null )
			{
				Text1[14].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 5);
			if ( periodBudget != null )
			{
				Text1[15].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 6);
			if ( periodBudget != null )
			{
				Text1[16].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 7);
			if ( periodBudget != null )
			{
				Text1[19].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 8);
			if ( periodBudget != null )
			{
				Text1[20].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 9);
			if ( periodBudget != null )
			{
				Text1[21].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 10);
			if ( periodBudget != null )
			{
				Text1[22].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 11);
			if ( periodBudget != null )
			{
				Text1[23].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}

			periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == account &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == 12);
			if ( periodBudget != null )
			{
				Text1[24].Text = MBString.Str_Fmt_Cur(periodBudget.Budget);
			}
		}

		/// <summary>
		/// Rebuilds periodBudgets from every nonzero subbal budget for this account and subaccount,
		/// in all years. Any unsaved edits held in the list are dropped.
		/// </summary>
		private void LoadBudgetAmountsForAllYears()
		{	
			periodBudgets.Clear();

			decimal ledgerAccount = MBString.Str_Num_Val(Text1[4].Text);
			decimal subAccount = MBString.Str_Num_Val(Text1[0].Text);

			string Tmp_Qry = String.Empty;
			string fields = String.Empty;
			fields = "recnum,actprd,postyr,budget";
			Tmp_Qry = "Select " + fields + " From subbal Where ctract = " + ledgerAccount.ToString() + " and subact = " + subAccount.ToString() + " and budget <> 0";
			
			string[] Saved_Strg = new string[5];

			RowData rowData = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(Tmp_Qry);
			List<String> TmpStr = rowData.GetFieldData();
			foreach (string row in TmpStr)
			{
				Saved_Strg = MBString.ConvertToStringArray(row);

				// Positions 2-4 are actprd, postyr and budget, in the order of the selected
				// fields.
				int period = (int)MBString.Str_Num_Val(Saved_Strg[2]);
				int year = (int)MBString.Str_Num_Val(Saved_Strg[3]);
				decimal budget = MBString.Str_Num_Val(Saved_Strg[4]);

				PeriodSubBudget periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount &&
			                                                        pb.SubAccount == subAccount && pb.FiscalYear == year &&
			                                                        pb.Period == period);

				if ( periodBudget != null )
				{
					periodBudget.Budget = budget;
				}
				else
				{
					periodBudgets.Add(new PeriodSubBudget(ledgerAccount, subAccount, year, period, budget));
				}
			}
		}

		/// <summary>
		/// Blanks the grid: indexes 5-16, 19-32 and 34-43. The balance fields 17 and 18, the hidden
		/// notes (33) and the inactive marker (44) are left alone.
		/// </summary>
		private void ClearPeriodInfoFields()
		{
			for (int i = 5; i < 17; i++ )
			{
				Text1[i].Text = String.Empty;
			}

			for (int i = 19; i < 33; i++ )
			{
				Text1[i].Text = String.Empty;
			}

			for (int i = 34; i < 44; i++)
			{
				Text1[i].Text = String.Empty;
			}
		}

		private void SetBudgetTextBoxesEnablement(bool isEnabled)
		{
			Text1[7].Enabled  = isEnabled; // period 1
			Text1[10].Enabled = isEnabled; //   period 2
			Text1[13].Enabled = isEnabled; //   period 3
			Text1[14].Enabled = isEnabled; //   period 4
			Text1[15].Enabled = isEnabled; //   period 5
			Text1[16].Enabled = isEnabled; //   period 6
			for (int i = 19; i<25; i++) //   period 7-12
			{
				Text1[i].Enabled  = isEnabled;
			}
		}

		/// <summary>
		/// Writes list entries for the shown subaccount only. An existing subbal row has its budget
		/// updated. A missing row is inserted only for a nonzero budget, so a zero typed where no
		/// row exists writes nothing.
		/// </summary>
		private void SaveBudgetAmounts(NorveTor.SQL.Transaction transaction)
		{
			decimal account = MBString.Str_Num_Val(Text1[4].Text);
			decimal subAccount = MBString.Str_Num_Val(Text1[0].Text);

			foreach ( PeriodSubBudget budget in periodBudgets )
			{
				// do the check because if user was logged in on multiple consoles modifying same subact (very unlikely)
				// rows in subbal may not exist.  
				if ( budget.LedgerAccount == account && budget.SubAccount == subAccount )
				{ 
					decimal subbalRecNum;
					subbalRecNum = 0;
					// Looks up the subbal row for this subaccount, account, period and year.
					// subbalRecNum stays 0 when there is none.
					LedgerProcessor.GetSubaccountPeriodBudget(transaction, out subbalRecNum, subAccount, account, budget.Period, budget.FiscalYear);
					if ( subbalRecNum > 0 )
					{
						MiddleMan.IsUpdatedField(transaction, "subbal", "budget", budget.Budget.ToString(), subbalRecNum.ToString(), "recnum", false);
					}
                    else if (budget.Budget != 0)
					{
						Dictionary<string, string> primaryKeys = new Dictionary<string, string>();
                        primaryKeys.Add("ctract", account.ToString());
						primaryKeys.Add("recnum", subAccount.ToString());

						// The new subbal row is linked to its parent through _idref, which is set
						// to the lgrsub row's _idnum. Its balance starts at 0.
						string lgrsubIdrNum = MiddleMan.GetField(transaction, "lgrsub", "_idnum", primaryKeys);

						List<RecordDataInfo> recordInfoList = new List<RecordDataInfo>();
						recordInfoList.Add(new RecordDataInfo("_idref", lgrsubIdrNum));
						recordInfoList.Add(new RecordDataInfo("ctract", account.ToString()));
						recordInfoList.Add(new RecordDataInfo("subact", subAccount.ToString()));
						recordInfoList.Add(new RecordDataInfo("postyr", budget.FiscalYear.ToString()));
						recordInfoList.Add(new RecordDataInfo("actprd", budget.Period.ToString()));
						recordInfoList.Add(new RecordDataInfo("balnce", "0"));
						recordInfoList.Add(new RecordDataInfo("budget", budget.Budget.ToString()));

						MiddleMan.AddNewChildRecord(transaction, "subbal", recordInfoList);
					}
 				}
			}
		}

		private void cmbFiscalYears_Enter(System.Object sender, EventArgs eventArgs)
		{
			StatusBar1.Items[0].Text = "Select the fiscal year for which to display period balances and budgets";
		}

		private void cmbFiscalYears_KeyDown(System.Object sender, KeyEventArgs eventArgs)
		{
			int fldDwnKey = (int) eventArgs.KeyCode;
			FormManager.Frm_Cmb_Dwn(cmbFiscalYears, ref fldDwnKey);
		}

		private void cmbFiscalYears_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
		{
			int fldComboAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref fldComboAscii);
			if (fldComboAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(fldComboAscii);
		}
		#endregion

		/// <summary>
		/// The combo text begins with the year, for example "2023 Balances", so Str_Num_Val yields
		/// 2023. The grid is redrawn and the budget header becomes "2023 Budget".
		/// </summary>
		private void cmbFiscalYears_SelectedIndexChanged(object sender, EventArgs e)
		{
			int year = (int)MBString.Str_Num_Val(cmbFiscalYears.Text);
			DisplayPeriodBalances(year);
			Label3[2].Text = year.ToString() + " Budget";
		}

		/// <summary>
		/// Passes form-level key presses to the shared hot-key processor for the data toolbar.
		/// isDisplayingRecord is the state it keeps between calls.
		/// </summary>
		private void SubAccounts_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
		}

		/// <summary>
		/// The check mark is flipped first, and its new state is written as inactv 1 or 0 on the
		/// row keyed by recnum and ctract. After a commit the status-bar marker shows "Inactive" or
		/// is cleared to match.
		/// </summary>
		private void Mnu_Inactive_Click(object sender, EventArgs e)
		{
			Mnu_Inactive.Checked = !Mnu_Inactive.Checked;
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using ( var transaction = connection.BeginTransaction() )
					{
						int value = 0;
						if ( Mnu_Inactive.Checked )
						{
							value = 1;
						}
						Dictionary<string, string> primaryKeys = new Dictionary<string, string>();
						primaryKeys.Add("recnum", MBString.Str_Num_Val(Text1[0].Text).ToString());
						primaryKeys.Add("ctract", MBString.Str_Num_Val(Text1[4].Text).ToString());

						MiddleMan.IsUpdatedField(transaction, "lgrsub", "inactv", value.ToString(), primaryKeys, false);

						transaction.Commit();

						if (Mnu_Inactive.Checked)
						{
							Text1[44].Text = "Inactive";
						}
						else
						{
							Text1[44].Text = String.Empty;
						}
					}
				}
				catch ( NorveTor.SQL.Exceptions.SQLException exc)
				{
					MessageStrings.ShowSQLErrorMessage(exc.Message);
					return;
				}
			}
		}

		/// <summary>
		/// When the notes popup hides while it held focus (recorded in ProcessCmdKey), focus moves
		/// to the next field.
		/// </summary>
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			if ( !ImportantNotes.Visible && focusOnImportantNotes )
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Hides the popup when the record has no notes, or when GetImportantNotes finds nothing to
		/// show from the current and previous notes text. Otherwise it passes the result to the
		/// popup.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if ( string.IsNullOrEmpty(Text1[33].Text) )
			{
				ImportantNotes.Visible = false;
				return;
			}

			string text = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
			if ( !string.IsNullOrEmpty(text) )
			{
				ImportantNotes.SetText(text);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Whether the popup was focused is saved before any key handling, for
			// ImportantNotes_VisibleChanged.
			focusOnImportantNotes = ActiveControl == ImportantNotes;

			if ( ImportantNotes.Visible )
			{
				// While the popup is visible, Enter and Escape dismiss it and are consumed, so
				// they do not reach the form's fields.
				if ( keyData == Keys.Return || keyData == Keys.Escape )
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Mnu_ViewSecurity has CheckOnClick set, so Checked already holds the new state when this
		/// runs. Turning security on with unsaved changes offers save, discard or cancel. Cancel
		/// and a failed save both untick the item and stay in normal mode.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			if ( Mnu_ViewSecurity.Checked )
            {
                if ( Changes != 0 )
                {
                    decimal currAccount = MBString.Str_Num_Val(Text1[0].Text);
					char chr_8226 = Convert.ToChar(8226);
					string dialogMsg = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n";
					dialogMsg += "   " + chr_8226 + " Click Yes to save your changes.\n";
					dialogMsg += "   " + chr_8226 + " Click No to discard your changes.\n";
					dialogMsg += "   " + chr_8226 + " Click Cancel to return to the record without viewing security.";
					
					var clickResult = (DialogResult)MBMessageBox.mbMsgBox(dialogMsg, (int)(MessageBoxButtons.YesNoCancel));
                    if ( clickResult == DialogResult.Yes )
                    {
                        Mnu_Save.PerformClick();
                        if ( Changes != 0 )
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }           
                        using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, currAccount);
                        }
                    }
                    else if ( clickResult == DialogResult.No )
                    {
                        using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Discarding reloads the saved row if one exists. For a number never
                            // saved, the form is cleared instead.
                            if ( MiddleMan.RecordExists(connection, ThsFle, currAccount.ToString(), "recnum") )
                            {
                                Dsp_Rcd(connection, currAccount);
                            }
                            else
                            {
                                Changes = 0;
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
                // Leaving security view removes the indicators and clears the form.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                Mnu_New.PerformClick();
            }
		}

		private void SubAccounts_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// In security view, typing anywhere except the record-number field is blocked. The user
		/// may answer Yes to leave the mode, which clicks the checked menu item and so unchecks it.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if ( IsShowingSecurity && ActiveControl != this.Text1[0] && KeyAscii != 118 ) // 'v'
            {
				if ( showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?",(int)MessageBoxButtons.YesNo) == (int) DialogResult.Yes )
				{
					Mnu_ViewSecurity.PerformClick();
				}
                return true;
            }
            return false;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Lazily creates the shared instance, and creates a new one if the previous one was
		/// disposed. m_InitializingDefInstance tells the constructor to register itself, and
		/// mHasDefInstance marks the instance as the shared one.
		/// </summary>
		public static SubAccounts DefInstance
		{
			get
			{
				if ( m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed )
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new SubAccounts();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}
		#endregion
	}
}
