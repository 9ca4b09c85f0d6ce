/*
 * Shows each equipment record's capitalized, depreciated, remaining and current-period
 * depreciation amounts in an editable grid, and posts the current-period amounts to the ledger. On
 * load the form configures the toolbar, lets FormManager set up the grid, fills it with Dsp_Eqp,
 * and totals columns 2 to 5 with Dsp_Ttl. Grid and in-cell editor events mostly hand off to
 * GridManager and share the Changes counter and the EntDta cell snapshot. Mnu_Save_Click validates
 * every row, then writes the journal, equipment cost records and last-posted stamps in one
 * transaction, and closes through Mnu_Exit_Click.
 */
using System;
using static ZalriRix.DataAccess.MiddleMan_Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal class Frm8_6 : VbxForm
	{

		private string TblNme = string.Empty;
		/// <summary>
		/// Column list for the eqpmnt query in Dsp_Eqp, in the order the grid columns are filled.
		/// </summary>
		private string FldStr = string.Empty;
		/// <summary>
		/// Text of the current grid cell when it was entered; Grid1_LeaveCell writes it back if an
		/// edit to column 5 is rejected.
		/// </summary>
		private string EntDta = string.Empty;
		/// <summary>
		/// Unsaved-change counter passed by ref to GridManager and FormManager; Mnu_Exit_Click uses
		/// it to decide whether to prompt, and a successful post resets it to 0.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Caption from the designer, kept so the title can be rebuilt for the current width on
		/// resize and on first show.
		/// </summary>
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Set through Grd_Mse_Dwn and read by Grd_Pop_Fcs to decide where focus returns after a
		/// pop-up menu action.
		/// </summary>
		private bool TextPop;

		private ContextMenuStrip popup = new ContextMenuStrip();

		/// <summary>
		/// Security value taken from GlobalConstants.PmSave at load and checked by Sec_Msg before
		/// posting.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Period setting taken at load and copied back to GlobalConstants.PmPrd before the period
		/// dialog opens.
		/// </summary>
		private int FrmPrd;
		/// <summary>
		/// True only while InitializeComponent runs, so Frm8_6_Resize ignores resize events raised
		/// during designer setup.
		/// </summary>
		private bool isInitializingComponent;

		/// <summary>
		/// Shared default instance returned by DefInstance; it is replaced when it is null or
		/// disposed.
		/// </summary>
		private static Frm8_6 m_vb6FormDefInstance;
		/// <summary>
		/// Tells the constructor that DefInstance is creating it, so the new form registers itself
		/// as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components = null;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Period;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		public VbxTextBox Text2;
		private Button _Btn_Gtx_1;
		public UIManagement.MBGrid Grid1;
		private Button _Btn_View_1;
		private Label _Label1_1;
		private Label _Label1_0;
		private Label _Label1_13;
		private Label _Label1_10;
		public VbxPanel Frame_Total;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private VbxTextBox lbl_Capital;
		private VbxTextBox lbl_CurrTotal;
		private VbxTextBox lbl_Balance;
		private VbxTextBox lbl_CostTotal;
		public MBToolBar mbToolBar1;
		private Panel panel1;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		private ToolStripMenuItem Mnu_DfltCstCde;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewSecurity;

		/// <summary>
		/// Every toolbar button is routed here and dispatched by its Name: btnPostDepreciation
		/// posts, btnPeriod opens the period dialog, btnPrint prints, and any other name does
		/// nothing. Frm_Nxt_Tab runs first, for every button.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			string name = ((ToolStripButton)eventSender).Name;
			if (!(name == "btnPostDepreciation"))
			{
				if (!(name == "btnPeriod"))
				{
					if (name == "btnPrint")
					{
						Mnu_Print_Click(Mnu_Print, eventArgs);
					}
					return;
				}
				Mnu_Period_Click(Mnu_Period, eventArgs);
				return;
			}
			Mnu_Save_Click(Mnu_Save, eventArgs);
		}

		private void ConfigureToolBar()
		{
			// Every command button except print is removed. Period is then added relative to
			// btnPrint and post relative to btnPeriod, so the second call depends on the first one
			// having added btnPeriod.
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPrint" });
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnPrint",
				MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_PostDepreciation, "btnPeriod",
				MBToolBar.InsertRelation.InsertBefore, true);

			// Each ToolStripButton, including the kept print button, gets the same handler. This
			// works only because Btn_Cmd_Click tells the buttons apart by name.
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				// change the OnClick routine using the control name for the check
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
				}
			}

			//Set the initial posting period value to the period date stamp method in the configuration table
			using (var middleConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Starting value is the ledger's default period in the current fiscal year.
				// Frm8_6_Load later resets it from today's date through SetPostingPeriodFromDate.
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod,
					PeriodHelper.GetCurrentFiscalYear(middleConnection));
			}
		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// WndSql is cleared so the lookup window opens for the current cell without an earlier
			// query.
			GlobalConstants.WndSql = "";
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Mnu_DrillDwn_Click();

			// The clicked button is found by its position in the Btn_View array, and only slot 1
			// is filled. It is disabled and re-enabled right after the drill-down returns.
			Button[] _Btn_View = Btn_View;
			Btn_View[Array.IndexOf<object>(_Btn_View, eventSender)].Enabled = false;
			_Btn_View = Btn_View;
			Btn_View[Array.IndexOf<object>(_Btn_View, eventSender)].Enabled = true;
		}

		private void Frm8_6_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// This local shadows the field, and only the local is passed to Frm_Frm_Lod.
			string TblNme = string.Empty;
			FrmSave = GlobalConstants.PmSave;
			FrmPrd = GlobalConstants.PmPrd;
			Grid1.Redraw = false;
			// Grid columns as table.field pairs, set before Frm_Frm_Lod, which receives the form.
			Grid1.Tag = "mscfld.msceqp,mscfld.capend,mscfld.depend,mscfld.dpbl86,eqpmnt.deprte,mscfld.lstpst";
			TblNme = "mscfld";
			formBasicCaption = this.Text;
			ConfigureToolBar();

			FormManager.Frm_Frm_Lod(ref Changes, TblNme, this);
			// Reset after loading so that setup work done by Frm_Frm_Lod does not count as unsaved
			// edits.
			Changes = 0;
			if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				// Users who are not supervisors lose the whole View menu, and with it the security
				// view.
				MainMenu1.Items.RemoveByKey(Mnu_View.Name);
			}
			// Redraw is turned back on before Dsp_Eqp. Grid1_LeaveCell validates only while Redraw
			// is true.
			Grid1.Redraw = true;
			Dsp_Eqp();
			// Item 1 is the grid-sum label, which the selection handlers refill.
			StatusBar1.Items[1].Text = string.Empty;

			foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				// Hooks the F7 handler onto drop-downs that contain tagged items. Frm8_6_Closed
				// removes these hooks again.
				AddMenuItemHandlers(item);
			}

			using (NorveTor.SQL.Connection middleConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				FormManager.SetPostingPeriodFromDate(middleConnection, mbToolBar1, MBDate.CurDte());
			}

			WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// One query reads all equipment ordered by recnum and builds one tab-separated text block,
		/// with "\r" between rows, for Grd_Put. Grid columns 1 to 6 receive: record number and
		/// name, capital, depreciated, balance, current depreciation and last-posted period. If the
		/// table has no rows, the grid and the totals are left as they were.
		/// </summary>
		public void Dsp_Eqp()
		{
			string strl = string.Empty;
			int ilst = 0;
			decimal cur = 0;
			decimal bal = 0;
			decimal depen = 0;
			decimal capen = 0;
			string v = string.Empty;
			FldStr = "Recnum,Eqpnme,CapEnd,DepEnd,DepRte,LstPrd";
			v = "Select " + FldStr + " From eqpmnt Order By eqpmnt.recnum";
			string[] Col = new string[7];
			RowData rowData = DatabaseConnection.singleton.Database.ReadData(v);
			List<string> array = rowData.GetFieldData();
			foreach (string vrow in array)
			{
				// Col is indexed from 1: [1] Recnum, [2] Eqpnme, [3] CapEnd, [4] DepEnd, [5]
				// DepRte, [6] LstPrd.
				Col = MBString.ConvertToStringArray(vrow);
				capen = MBString.Str_Num_Val(Col[3]);
				depen = MBString.Str_Num_Val(Col[4]);
				bal = capen - depen;
				cur = MBString.Str_Num_Val(Col[5]);
				// The suggested amount is capped at the remaining capital. With capital 1000,
				// depreciated 900 and rate 150, 900+150 exceeds 1000, so cur becomes 100. If
				// depreciated is already 1100, cur would be -100 and is clamped to 0.
				if (depen + cur > capen)
				{
					cur = capen - depen;
					if (cur < 0)
					{
						cur = 0;
					}
				}
				ilst = ilst + 1;
				strl = strl + Col[1].Trim() + " - " + Col[2] + "\t";
				// Zero amounts leave the cell empty instead of showing 0.00. Balance is tested
				// with Math.Abs, so a negative balance still shows.
				if (capen > 0)
				{
					strl = strl + MBString.Str_Fmt_Cur(capen);
				}
				strl = strl + "\t";
				if (depen > 0)
				{
					strl = strl + MBString.Str_Fmt_Cur(depen);
				}
				strl = strl + "\t";
				if (Math.Abs(bal) > 0)
				{
					strl = strl + MBString.Str_Fmt_Cur(bal);
				}
				strl = strl + "\t";
				if (cur > 0)
				{
					strl = strl + MBString.Str_Fmt_Cur(cur);
				}
				strl = strl + "\t";
				strl = strl + Col[6];
				strl = strl + "\r";
			}
			// ilst counts rows read. Grd_Put and the totals run only when at least one row was
			// read.
			if (ilst > 0)
			{
				GridManager.Grd_Put(Grid1, 1, 0, 1, 0, strl);
				Dsp_Ttl();
			}
		}

		/// <summary>
		/// Sums grid columns 2 to 5 into the four total boxes. It is called after load and after
		/// any change that can alter column values: deletes, cuts, column 5 edits and some pop-up
		/// actions.
		/// </summary>
		public void Dsp_Ttl()
		{

			decimal Ttl = 0;

			Ttl = GridManager.Grd_Ttl(Grid1, 2);
			lbl_Capital.Text = MBString.Str_Fmt_Cur(Ttl);

			Ttl = GridManager.Grd_Ttl(Grid1, 3);
			lbl_CostTotal.Text = MBString.Str_Fmt_Cur(Ttl);

			Ttl = GridManager.Grd_Ttl(Grid1, 4);
			lbl_Balance.Text = MBString.Str_Fmt_Cur(Ttl);

			Ttl = GridManager.Grd_Ttl(Grid1, 5);
			lbl_CurrTotal.Text = MBString.Str_Fmt_Cur(Ttl);

		}

		private void Frm8_6_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}
			// Redraw is off while the editor and lookup button are moved, which also keeps
			// LeaveCell validation from running.
			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;

			// Calculate dynamic width of window title and update form caption
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Frm8_6_Closed(Object eventSender, EventArgs eventArgs)
		{
			// Removes the F7 handlers added in Frm8_6_Load before the form is unloaded, and
			// disposes the pop-up menu owned by this form.
			foreach (ToolStripMenuItem item in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(item);
			}
			popup.Dispose();
			FormManager.Frm_Unl_Glb(this);
		}

		private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Stup is a throwaway ref argument. After sorting, any multi-cell selection is cleared
			// so stale highlights are not repainted.
			bool Stup = false;
			GridManager.Grd_Srt(Grid1, false, ref Stup);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			Mnu_DrillDwn_Click();
		}

		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = 0;

			// KeyCode is a local starting at 0, passed by ref only because the GridManager
			// signature needs it.
			GridManager.Grd_Dwn(ref KeyCode, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Grid1);
			}

			// && binds tighter than ||, so either Delete alone or Ctrl+X triggers the totals
			// refresh, because both can blank cells.
			if (eventArgs.KeyCode == Keys.Delete || eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X)
			{
				Dsp_Ttl();
			}
		}

		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = 0;
			// Escape (27) is swallowed and treated as Exit, which may prompt to save or cancel.
			if (eventArgs.KeyChar == 27)
			{
				eventArgs.KeyChar = '\0';
				EventArgs e = new EventArgs();
				Mnu_Exit_Click(Mnu_Exit, e);
				return;
			}

			KeyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}

		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
			// Skipped while Redraw is off, so bulk grid updates do not run the column 5 check.
			if (Grid1.Redraw)
			{
				int CColSave = Grid1.Col;
				if (CColSave == 5)
				{
					// The current depreciation (column 5) may not exceed the balance (column 4).
					// With a balance of 100, entering 150 shows the message, restores the value
					// from EntDta and keeps the cursor in column 5.
					if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)) > MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)))
					{
						MBMessageBox.mbMsgBox("Depreciation cannot be greater than the Depreciation Balance!");
						Grid1.set_TextMatrix(Grid1.Row, 5, EntDta);
						Grid1.Col = 5;
					}
					// Totals are recomputed only when the cell text differs from the text it had
					// on entry.
					if (EntDta != System.Convert.ToString(Grid1.CtlText))
					{
						Dsp_Ttl();
					}
				}
				// The snapshot is refreshed so the next comparison starts from the accepted value.
				EntDta = Grid1.CtlText;
			}
		}

		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
		{
			// Shows the sum of the selected cells in status item 1.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}


		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (HelpManager help = new HelpManager())
			{
				help.ShowHelp(HelpContextID);
			}
		}

		private void Mnu_DrillDwn_Click()
		{
			// Acts only when the selection covers a single row. Column 1 supplies the equipment
			// record number, which is passed through DlgDrl to the eqpmnt table form; a zero or
			// non-numeric value opens nothing.
			if (Grid1.Row != Grid1.RowSel)
			{
				return;
			}

			decimal eqp = 0;

			eqp = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
			if (eqp != 0)
			{
				GlobalConstants.DlgDrl = eqp.ToString();
				FormManager.Frm_Shw_Tbl("eqpmnt");
			}
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Yes runs the post. A failed post leaves Changes nonzero, so the form stays open. A
			// successful post calls this method itself after setting Changes to 0. Any other
			// answer apart from Cancel falls through to Close.
			int Response = FormManager.Frm_Ext_Msg(Changes);
			switch (Response)
			{
				case 2: // Cancel
					return;
				case 6: // Yes
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			Close();
		}

		public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Restores the period value captured at load before FormManager opens the period
			// dialog.
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}

		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			int Index;
			object[] _Mnu_Pop = Mnu_Pop;
			// The index is the sender's position in Mnu_Pop, or -1 if it is not there, which falls
			// to default. Index 0 opens the lookup. Indices 4, 6, 9 and 10 go to Grd_Btn and then
			// refresh the totals. Every other index goes to Grd_Btn without a totals refresh.
			Index = Array.IndexOf<object>(_Mnu_Pop, eventSender);
			switch (Index)
			{
				case 0:
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 4:
				case 6:
				case 9:
				case 10:
					_Mnu_Pop = Mnu_Pop;
					GridManager.Grd_Btn(Grid1, Array.IndexOf<Object>(_Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					EntDta = Grid1.CtlText;
					Dsp_Ttl();
					break;
				default:
					_Mnu_Pop = Mnu_Pop;
					GridManager.Grd_Btn(Grid1, Array.IndexOf<Object>(_Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					EntDta = Grid1.CtlText;
					break;
			}

			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Report selection values read by ReportPrinting; Modal is converted to the show mode.
			GlobalConstants.RptMn1 = 8;
			GlobalConstants.RptMn2 = 6;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}

		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Every caller passes a ToolStripMenuItem, and the toolbar path passes Mnu_Save. Its
			// Tag is the security key checked before anything else runs.
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			string tTxt = string.Empty;
			string WndSql = string.Empty;
			string jurnl = string.Empty;
			decimal lgrTrn = 0;
			decimal lgrRec = 0;
			string Ldgr = string.Empty;
			string sformula = string.Empty;
			StringBuilder LnDte = new StringBuilder();
			LnDte.Append(string.Empty);
			string comma = string.Empty;
			int calendarYear = 0;
			int iMonth = 0;
			string @value = string.Empty;
			int currentYear = 0;
			decimal tRecnum = 0;
			decimal depreciationExpense = 0;
			decimal remainingCapital = 0;
			decimal depreciationBalance = 0;
			decimal equipmentAcct = 0;
			decimal subledgerAcct = 0;
			string tDesc = string.Empty;
			string dateLastPosted = string.Empty;
			decimal depreciationMonthsLeft = 0;
			decimal depreciationTotalMonths = 0;

			int lastCol = 0;

			Dictionary<decimal, decimal> equipmentDepreciation = new Dictionary<decimal, decimal>();

			// Checks run in this order: user security, grid validation, period choice, then the
			// ledger deduction account. Any failure returns before a transaction is opened.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 1, false) != 0)
			{
				return; //Validate Grid
			}

			// lastCol holds the posting period number, and currentYear the fiscal year shown on
			// the toolbar button.
			mbToolBar1.GetPeriodAndYearFromButton(out lastCol, out currentYear);
			using (NorveTor.SQL.Connection middleConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (GlobalConstants.UsePeriodSetFromDate)
				{
					int Yr = PeriodHelper.GetCurrentFiscalYear(middleConnection);
					string strMsg = "The program will post this transaction to period " + lastCol + " of fiscal year " + currentYear + ", based on today's date.";
					strMsg = strMsg + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
					strMsg = strMsg + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Click No if you want to post to the current period " + LedgerProps.DefaultPeriod + " of fiscal year " + Yr + ".";

					// Answering No switches to the ledger's default period and the current fiscal
					// year. Any other answer keeps the button's values.
					if (MBMessageBox.mbMsgBox(strMsg, 4) == MBMessageBox.mbNo) // Yes/No, answered No
					{
						lastCol = LedgerProps.DefaultPeriod;
						currentYear = Yr;
					}
				}

				// LgrDed[5] is the account that receives the offsetting line for every equipment
				// row, so it must exist before any row is checked.
				if (!MiddleMan.RecordExists(middleConnection, "lgract", LedgerProps.LgrDed[5].ToString(), "recnum"))
				{
					MBMessageBox.mbMsgBox("Unable to post. Missing equipment depreciation account.\n\nSolution: Enter an equipment depreciation account in option 1-8.");
					return;
				}

				// Period 0 first goes through Lgr_Archive_Warning, and posting stops if that
				// returns true.
				if (lastCol == 0)
				{
					if (LedgerProcessor.Lgr_Archive_Warning())
					{
						return;
					}
				}

				// The calendar month and year of the chosen period drive the last-posted check and
				// the LstPrd stamp written later.
				DateTime d = PeriodHelper.GetCalendarDateForPeriod(middleConnection, currentYear, lastCol);
				iMonth = d.Month;
				calendarYear = d.Year;

				//  set up the ledger grid for posting
				int gridRows = GridManager.Fnd_Lst(Grid1);
				//Set the formula of the journal entry
				for (int gridRow = 1; gridRow <= gridRows; gridRow++)
				{
					// First pass: only validates and builds text, with no writes. Rows with a
					// non-positive record number or zero depreciation are skipped. Any invalid row
					// stops the whole post before the transaction.
					if (MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 1)) <= 0)
					{
						continue;
					}
					tRecnum = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 1));
					depreciationExpense = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, 5));
					if (Math.Abs(depreciationExpense) <= 0)
					{
						continue;  // only keep going for valid depreciation rows
					}

					//  set the subledger and account variable from the equipment file
					sformula = MiddleMan.GetField(middleConnection, "eqpmnt", "eqpnme,depact,intact,depend,capend,depmnt,inactv", tRecnum.ToString(), "recnum");
					// GetField returns seven tab-separated values, which are consumed in order:
					// name, depact, intact (discarded), depend, capend, depmnt and inactv.
					tDesc = MBString.Str_Nxt_Str(1, ref sformula, "\t");
					equipmentAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sformula, "\t"));
					MBString.Str_Nxt_Str(1, ref sformula, "\t");
					depreciationBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sformula, "\t"));
					remainingCapital = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sformula, "\t"));
					subledgerAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sformula, "\t"));

					// An inactv value of 1 blocks the whole post, not just this row.
					if (MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sformula, "\t")) == 1)
					{
						MBMessageBox.mbMsgBox("Unable to post. Equipment " + Grid1.get_TextMatrix(gridRow, 1) + " is inactive.");
						return;
					}

					//check that account exists
					if (!MiddleMan.RecordExists(middleConnection, "lgract", equipmentAcct.ToString(), "recnum"))
					{
						MBMessageBox.mbMsgBox("Unable to post. Equipment " + Grid1.get_TextMatrix(gridRow, 1) + " does not have a valid depreciation account!");
						return;
					}

					if (MiddleMan.RecordIsInactive(middleConnection, "lgract", equipmentAcct.ToString(), "recnum"))
					{
						MBMessageBox.mbMsgBox("Unable to post. The Depreciation Expense account " + equipmentAcct + " for equipment " + Grid1.get_TextMatrix(gridRow, 1) + " is inactive.");
						return;
					}

					//Check to see if department is used. If not, then make subledger = 0
					if (MBString.Str_Num_Val(MiddleMan.GetField(middleConnection, "lgract", "subact", equipmentAcct.ToString(), "recnum")) == 0)
					{
						// When the expense account's subact is zero, the department is dropped.
						// Otherwise a nonzero department must exist in lgrsub under this account
						// and be active.
						subledgerAcct = 0;
					}
					else
					{
						//Check to see if a subledger is present
						if (subledgerAcct > 0)
						{
							Dictionary<string, string> columns = new Dictionary<string, string>();
							columns.Add("recnum", subledgerAcct.ToString());
							columns.Add("ctract", equipmentAcct.ToString());
							if (!MiddleMan.RecordExists(middleConnection, "lgrsub", columns))
							{
								MBMessageBox.mbMsgBox("Unable to post. The Department " + subledgerAcct.ToString() + " for the Depreciation Expense account " + equipmentAcct + " for equipment " + Grid1.get_TextMatrix(gridRow, 1) + " does not exist.");
								return;
							}

							if (MiddleMan.RecordIsInactive(middleConnection, "lgrsub", columns))
							{
								MBMessageBox.mbMsgBox("Unable to post. The Department " + subledgerAcct.ToString() + " for the Depreciation Expense account " + equipmentAcct + " for equipment " + Grid1.get_TextMatrix(gridRow, 1) + " is inactive.");
								return;
							}

						}
					}

					//check if we are about to depreciate more capital than we have left
					if (depreciationExpense + depreciationBalance > remainingCapital + 0.004m)
					{
						// Reached when this amount plus the depreciation already recorded exceeds
						// the remaining capital by more than 0.004, a sub-cent rounding allowance.
						// With capital 1000.00 and 900.00 recorded, 100.00 passes and 100.01
						// fails.
						MBMessageBox.mbMsgBox("Unable to post. Equipment " + Grid1.get_TextMatrix(gridRow, 1) + " depreciation larger than remaining capital!", 64, "");
						return;
						// return to screen
					}

					// LstPrd is stored as "MM/YYYY". The names depreciationMonthsLeft and
					// depreciationTotalMonths hold the month part and the year part. Values
					// without "/" count as 0 and are never flagged.
					dateLastPosted = Grid1.get_TextMatrix(gridRow, 6).Trim();
					if (dateLastPosted.Contains("/"))
					{
						string[] dateParts = dateLastPosted.Split('/');
						depreciationMonthsLeft = (int)MBString.Str_Num_Val(dateParts[0]);
						depreciationTotalMonths = (int)MBString.Str_Num_Val(dateParts[1]);
					}
					else
					{
						depreciationMonthsLeft = 0;
						depreciationTotalMonths = 0;
					}

					// A row is flagged unless it was last posted in the month just before the
					// posting month. Posting in month 3 of year Y expects 02/Y, and posting in
					// month 1 expects 12/(Y-1). Flagged row numbers collect in LnDte as "n, ".
					if (depreciationMonthsLeft > 0 && depreciationTotalMonths > 0)
					{
						comma = ", ";
						if (iMonth > 1)
						{
							if (depreciationTotalMonths == calendarYear)
							{
								if (depreciationMonthsLeft + 1 != iMonth)
								{
									LnDte.Append(gridRow.ToString().Trim() + comma);
								}
							}
							else
							{
								LnDte.Append(gridRow.ToString().Trim() + comma);
							}
						}
						else
						{
							if (depreciationTotalMonths + 1 == calendarYear)
							{
								if (depreciationMonthsLeft != 12)
								{
									LnDte.Append(gridRow.ToString().Trim() + comma);
								}
							}
							else
							{
								LnDte.Append(gridRow.ToString().Trim() + comma);
							}
						}
					}

					// Only rows whose expense account has acttyp 14 also get an eqpcst record.
					// Dictionary.Add throws if two rows carry the same record number.
					int accountType = (int)MBString.Str_Num_Val(MiddleMan.GetField(middleConnection, "lgract", "acttyp", equipmentAcct.ToString(), "recnum"));
					if (accountType == 14)
					{
						equipmentDepreciation.Add(tRecnum, depreciationExpense);
					}

					// Each row adds a line with description, expense account, department and
					// amount. A matching line on LgrDed[5] goes to Ldgr, with the equipment number
					// as its subledger and an empty fourth field.
					jurnl = jurnl + tDesc.Trim() + "\t" + equipmentAcct.ToString() + "\t";
					jurnl = jurnl + subledgerAcct.ToString() + "\t";
					jurnl = jurnl + depreciationExpense.ToString() + "\r";
					Ldgr = Ldgr + "Equipment Depreciation\t" + LedgerProps.LgrDed[5].ToString() + "\t" + tRecnum.ToString() + "\t\t" + depreciationExpense.ToString() + "\r";
				}
				// All offset lines follow all expense lines. An empty result means no row
				// qualified.
				jurnl = jurnl + Ldgr;

				if (jurnl.Length <= 0)
				{
					MBMessageBox.mbMsgBox("No depreciation found to post!", 64, "");
					FormManager.Frm_Set_Fcs(Grid1);
					return;
				}

				// The Substring removes the trailing ", " left by the last appended row number.
				if (LnDte.ToString().Length > 0)
				{
					// set strings for posting to jurnl file
					if (MBMessageBox.mbMsgBox("Warning: Equipment found that was not last posted in the prior month. See the following line(s): " + LnDte.ToString().Substring(0, LnDte.ToString().Length - 2) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post anyway?", 36, "") == MBMessageBox.mbNo)
					{
						return;
					}
				}

				//DETERMINE DEFAULT COST CODE FOR EQPCST RECORDS
				string CstCde = string.Empty;
				// A default cost code is needed only when eqpcst records will be written. It is
				// read from MscTbl under the name padded to 150 characters and upper-cased, the
				// same key Mnu_DfltCstCde_Click writes.
				if (equipmentDepreciation.Count > 0)
				{
					string dtaNme = "EquipmentDepreciation";
					dtaNme = MBString.Str_Pad_Wrd(dtaNme, 150, false).ToUpper();
					CstCde = MiddleMan.GetField(middleConnection, "MscTbl", "DtaLin", dtaNme, "dtanme");
					if (CstCde == "")
					{
						GlobalConstants.DlgRtn = "";
						EquipmentPaymentCostCode.DefInstance.IsDepreciation = true;
						FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, 1);
						CstCde = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
						GlobalConstants.DlgRtn = "";
						// The dialog returns through DlgRtn: -1 cancels the post and 0 prompts
						// again until a nonzero code or a cancel.
						if (CstCde == "-1")
						{
							return;
						}
						while (CstCde == "0")
						{
							MBMessageBox.mbMsgBox("Please re-enter the default Cost Code (assigned to Equipment Cost records.)");
							EquipmentPaymentCostCode.DefInstance.IsDepreciation = true;
							FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, 1);
							CstCde = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
							GlobalConstants.DlgRtn = "";
							if (CstCde == "-1")
							{
								return;
							}
						}
						// SQL errors while saving the code are ignored here, and posting continues
						// with the code just entered.
						try
						{
							using (var transaction = middleConnection.BeginTransaction())
							{
								MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", CstCde, dtaNme, "dtanme");
								transaction.Commit();
							}
						}
						catch (SQLException)
						{
						}
					}
				}

				//BUILD HEADER FOR CURRENT JOURNAL
				WndSql = "trnnum\tEqpDep\t";
				// The header is tab-separated name/value pairs handed to Dbs_Lgr_Rcd.
				WndSql = WndSql + "trndte\t" + MBDate.CurDte() + "\t";
				WndSql += "dscrpt\tDepreciation\t";
				WndSql += "status\t1\t";
				WndSql += "srcnum\t21\t";
				WndSql = WndSql + "actprd\t" + lastCol.ToString() + "\t";
				WndSql = WndSql + "postyr\t" + currentYear.ToString() + "\t";
				WndSql = WndSql + "entdte\t" + MBDate.CurDte() + "\t";
				WndSql = WndSql + "usrnme\t" + GlobalConstants.CurUsr + "\t";

				// The header, journal lines, eqpcst rows and LstPrd stamps all share one
				// transaction. An SQLException anywhere shows the error and returns with Changes
				// unchanged.
				try
				{
					using (var transaction = middleConnection.BeginTransaction())
					{
						string lgrHdr = string.Empty;
						// Returns the transaction number and sets lgrRec by ref. Dbs_Lgr_Grd and
						// the eqpcst records need both values.
						lgrTrn = GL.Dbs_Lgr_Rcd(transaction, WndSql, ref lgrRec, out lgrHdr);
						//BREAK DOWN INTO EACH FIELD AND POST TO LGR & EQPCST FILES
						GL.Dbs_Lgr_Grd(transaction, lgrHdr, jurnl, lgrTrn, lastCol, currentYear, LedgerProps.LgrDed);

						// Each collected equipment gets one cost record for its depreciation
						// amount, linked back to the ledger header through lgrrec.
						if (equipmentDepreciation.Count > 0)
						{
							foreach (var tEqp in equipmentDepreciation)
							{
								List<RecordDataInfo> fields = new List<RecordDataInfo>();
								fields.Add(new RecordDataInfo("eqpnum", tEqp.Key.ToString()));
								fields.Add(new RecordDataInfo("trnnum", "EqpDep"));
								fields.Add(new RecordDataInfo("dscrpt", "Depreciation"));
								fields.Add(new RecordDataInfo("trndte", MBDate.CurDte()));
								fields.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
								fields.Add(new RecordDataInfo("actprd", lastCol.ToString()));
								fields.Add(new RecordDataInfo("srcnum", "21"));
								fields.Add(new RecordDataInfo("status", "1"));
								fields.Add(new RecordDataInfo("cstcde", CstCde));
								fields.Add(new RecordDataInfo("csttyp", "3"));
								fields.Add(new RecordDataInfo("cstamt", tEqp.Value.ToString()));
								fields.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
								fields.Add(new RecordDataInfo("lgrrec", lgrRec.ToString()));
								fields.Add(new RecordDataInfo("postyr", currentYear.ToString()));

								string newEqpRecnum = string.Empty;
								MiddleMan.AddNewParentRecord(transaction, "eqpcst", fields, out newEqpRecnum);
							}
						}

						// Second pass, using the same skip rules as the first, stamps each posted
						// equipment's LstPrd with the posting month and calendar year.
						for (int x = 1; x <= gridRows; x++)
						{
							tRecnum = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 1));
							depreciationExpense = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 5));
							if (tRecnum <= 0)
							{
								continue;
							}
							if (Math.Abs(depreciationExpense) <= 0)
							{
								continue;
							}
							// Pads the month to two digits, so month 3 becomes "03" and the stamp
							// reads "03/Y", the form the next run's check parses.
							if (iMonth.ToString().Trim().Length == 1)
							{
								value = "0" + iMonth.ToString();
							}
							else
							{
								value = iMonth.ToString();
							}
							tTxt = value + "/" + calendarYear.ToString();
							MiddleMan.IsUpdatedField(transaction, "eqpmnt", "LstPrd", tTxt, tRecnum.ToString(), "recnum", false);
						}

						// commit the sql
						transaction.Commit();

						// Messages gathered by the transaction are shown only after the commit.
						if (transaction.HasMessages())
						{
							using (var frm = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
							{
								frm.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.DefaultButton1);
							}
						}
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
					return;
				}

				// Setting Changes to 0 before exiting lets Mnu_Exit_Click close without prompting.
				Changes = 0;
				MBMessageBox.mbMsgBox("Equipment depreciation posted!");
				Mnu_Exit_Click(Mnu_Exit, eventArgs);
			}
		}

		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// While the in-cell editor has focus, the undo goes to Grd_Ctl. Otherwise a Ctrl+Z
			// keystroke is sent to the focused control.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				SendKeys.Send("^Z");
			}
		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection middleConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				// Grd_Prt may change or zero KeyAscii. Zero marks the key as handled, and any
				// other value replaces the typed character.
				GridManager.Grd_Prt(middleConnection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Column validation runs only when this form is the active one (matched by caption),
			// so switching to another window does not trigger the column 5 check.
			if ((Form.ActiveForm != null) && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Mnu_DfltCstCde_Click(object sender, System.EventArgs e)
		{
			// The Tag security key is checked first. The prompt loop matches the posting path: -1
			// cancels and 0 prompts again.
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

			GlobalConstants.DlgRtn = "";
			EquipmentPaymentCostCode.DefInstance.IsDepreciation = true;
			FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, 1);
			var CstCde = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
			GlobalConstants.DlgRtn = "";

			if (CstCde == "-1")
				return;

			while (CstCde == "0")
			{
				MBMessageBox.mbMsgBox("Please re-enter the default Cost Code (assigned to Equipment Cost records.)");
				EquipmentPaymentCostCode.DefInstance.IsDepreciation = true;
				FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, 1);
				CstCde = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
				GlobalConstants.DlgRtn = "";
				if (CstCde == "-1")
				{
					return;
				}
			}

			string dtaNme = "EquipmentDepreciation";
			// The same padded, upper-cased key that Mnu_Save_Click reads. Unlike the posting path,
			// SQL errors here are reported.
			dtaNme = MBString.Str_Pad_Wrd(dtaNme, 150, false).ToUpper();

			using (NorveTor.SQL.Connection middleConnection = DatabaseConnection.singleton.Database.CreateConnection())
				try
				{
					using (var transaction = middleConnection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", CstCde, dtaNme, "dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
		}


		private void Frm8_6_Shown(System.Object sender, System.EventArgs e)
		{
			// Rebuilt on first show, when the final width is known.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// Recursive walk over the drop-downs. A drop-down that has a tagged leaf item gets the F7
		/// handler. Removing before adding keeps one subscription even when several tagged items
		/// share a drop-down.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) &&
					 menuItem.DropDownItems[i] is ToolStripMenuItem)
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

		/// <summary>
		/// Mirrors AddMenuItemHandlers, unhooking the same drop-downs.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) &&
					 menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;

					}
				}
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// Only F7 is handled, for the drop-down that raised the event.
			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			ToolStripDropDownMenu dropdown = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(dropdown);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, dropdown);
			}
		}

		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			// CheckOnClick has already flipped Checked when this runs, so Checked gives the new
			// mode.
			if (Mnu_ViewSecurity.Checked)
			{
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
			}
		}

		private void Frm8_6_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			// Keys.None is 0, which is never 'v', so every key press is blocked while the security
			// view is on.
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			// While security is shown, any key except 'v' is blocked. Answering Yes leaves the
			// mode by clicking the menu item, which runs Mnu_ViewSecurity_Click.
			if (IsShowingSecurity && KeyAscii != 'v')
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}

		public static Frm8_6 DefInstance
		{
			get
			{
				// Created on demand. The flag makes the constructor register the new form before
				// it is returned.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm8_6();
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

		/// <summary>
		/// Index-based control arrays. Only the slots assigned in the Initialize methods are
		/// filled, and the rest stay null. Btn_Gtx[1] is the lookup button passed to GridManager.
		/// </summary>
		public Button[] Btn_Gtx = new Button[2];

		public Button[] Btn_View = new Button[2];


		public Label[] Label1 = new Label[14];

		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];

		public Frm8_6()
		{
			// A form becomes the default instance only when DefInstance creates it, or when it is
			// the startup form. EntryPoint is null when there is no entry assembly method, and the
			// catch absorbs the resulting exception.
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
					catch
					{
					}
				}
			}

			// The flag brackets InitializeComponent so Resize ignores designer events. The control
			// arrays are filled afterwards because they refer to controls created there.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			InitializeLabel1();
			InitializeMnu_Pop();
			InitializeBtn_Gtx();
			InitializeBtn_View();
		}

		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Designer setup. The Tags on Mnu_Save and Mnu_DfltCstCde are the security keys checked by
		/// their handlers. Mnu_PopUp is hidden and holds the item behind Mnu_Pop[0]. Grid1.Tag is
		/// overwritten in Frm8_6_Load.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat Label4_TextWidthStringFormat = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_DfltCstCde = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.lbl_CurrTotal = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_Balance = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_CostTotal = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_Capital = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_0 = new System.Windows.Forms.Label();
			this._Label1_1 = new System.Windows.Forms.Label();
			this._Label1_10 = new System.Windows.Forms.Label();
			this._Label1_13 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			//_Btn_Gtx_1
			//
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(272, 87);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 16;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			//
			//_Btn_View_1
			//
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_1.TabIndex = 15;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Text = "Drill Down";
			this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays the selected record");
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
			//
			//MainMenu1
			//
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_File,
			this.Mnu_Edit,
			this.Mnu_View,
			this.Mnu_Options,
			this.Mnu_Help,
			this.Mnu_PopUp
			});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(756, 24);
			this.MainMenu1.TabIndex = 18;
			//
			//Mnu_File
			//
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Print,
			this.toolStripSeparator1,
			this.Mnu_Exit
			});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			//
			//Mnu_Print
			//
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			this.Mnu_Print.Size = new System.Drawing.Size(140, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			//
			//toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
			//
			//Mnu_Exit
			//
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(140, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			//
			//Mnu_Edit
			//
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Period,
			this.Mnu_Undo
			});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			//
			//Mnu_Period
			//
			this.Mnu_Period.Name = "Mnu_Period";
			this.Mnu_Period.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
			this.Mnu_Period.Size = new System.Drawing.Size(185, 22);
			this.Mnu_Period.Text = "P&eriod";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			//
			//Mnu_Undo
			//
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
			this.Mnu_Undo.Size = new System.Drawing.Size(185, 22);
			this.Mnu_Undo.Text = "&Undo Typing ";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
			//
			//Mnu_View
			//
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_ViewSecurity
			});
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			//
			//Mnu_ViewSecurity
			//
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			//
			//Mnu_Options
			//
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Save,
			this.Mnu_DfltCstCde
			});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Tag = "mscfld.86000a";
			this.Mnu_Options.Text = "&Options";
			//
			//Mnu_Save
			//
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.Size = new System.Drawing.Size(170, 22);
			this.Mnu_Save.Tag = "mscfld.86000a";
			this.Mnu_Save.Text = "&Post Depreciation";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			//
			//Mnu_DfltCstCde
			//
			this.Mnu_DfltCstCde.Name = "Mnu_DfltCstCde";
			this.Mnu_DfltCstCde.Size = new System.Drawing.Size(170, 22);
			this.Mnu_DfltCstCde.Tag = "mscfld.86000b";
			this.Mnu_DfltCstCde.Text = "Default &Cost Code";
			this.Mnu_DfltCstCde.Click += new System.EventHandler(this.Mnu_DfltCstCde_Click);
			//
			//Mnu_Help
			//
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Context
			});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			//
			//Mnu_Context
			//
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
			//
			//Mnu_PopUp
			//
			this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._Mnu_Pop_0
			});
			this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopUp.Name = "Mnu_PopUp";
			this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
			this.Mnu_PopUp.Text = "Mnu_PopUp";
			this.Mnu_PopUp.Visible = false;
			//
			//_Mnu_Pop_0
			//
			this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
			this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
			this._Mnu_Pop_0.Text = "Display Lookup Window";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			//
			//Text2
			//
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = true;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(73, 90);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(183, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 17;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			//
			//Grid1
			//
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = true;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Grid1.BackColor = System.Drawing.SystemColors.Window;
			this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
			this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 1;
			this.Grid1.CellBackColor = System.Drawing.Color.White;
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9.0F;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9.0F;
			this.Grid1.CellForeColor = System.Drawing.Color.Black;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 37;
			this.Grid1.ColSel = 1;
			this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
			this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid1.ColumnHeadersVisible = true;
			this.Grid1.ColumnHeaderText = "";
			this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.CtlEnabled = true;
			this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
			this.Grid1.CtlText = "";
			this.Grid1.CurrentCellEnabled = true;
			this.Grid1.CurrentCellHasChangeHistory = false;
			this.Grid1.CurrentCellOverridden = false;
			this.Grid1.CursorDirection = 0;
			this.Grid1.FillRepeat = true;
			this.Grid1.FixedCols = 1;
			this.Grid1.FixedRows = 1;
			this.Grid1.FocusRect = false;
			this.Grid1.FontWidth = 9.0F;
			this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			this.Grid1.ForeColorSel = System.Drawing.Color.White;
			this.Grid1.FormatString = "";
			this.Grid1.GridColor = System.Drawing.Color.Silver;
			this.Grid1.GridColorFixed = System.Drawing.Color.Black;
			this.Grid1.GridLinesVisible = true;
			this.Grid1.GridLineWidth = 1;
			this.Grid1.HorisontalGridLinesVisibleOnly = true;
			this.Grid1.IsGridWorkingControl = false;
			this.Grid1.IsShowingChangeHistory = false;
			this.Grid1.KeepLineGuidsWithRowContent = false;
			this.Grid1.KillHighlight = false;
			this.Grid1.LeftCol = 1;
			this.Grid1.Location = new System.Drawing.Point(0, 60);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.PictureType = 0;
			this.Grid1.Quicklist = false;
			this.Grid1.Redraw = false;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(756, 168);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 0;
			this.Grid1.Tag = "";
			this.Grid1.TextDefault = "";
			this.Grid1.TextDisplay = true;
			this.Grid1.TextOffset = 0;
			this.Grid1.TopRow = 1;
			this.Grid1.UserTag1 = "";
			this.Grid1.WordWrap = false;
			this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
			this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
			this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
			this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
			this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
			this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
			this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
			this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			//
			//Frame_Total
			//
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this.lbl_CurrTotal);
			this.Frame_Total.Controls.Add(this.lbl_Balance);
			this.Frame_Total.Controls.Add(this.lbl_CostTotal);
			this.Frame_Total.Controls.Add(this.lbl_Capital);
			this.Frame_Total.Controls.Add(this._Label1_0);
			this.Frame_Total.Controls.Add(this._Label1_1);
			this.Frame_Total.Controls.Add(this._Label1_10);
			this.Frame_Total.Controls.Add(this._Label1_13);
			this.Frame_Total.CurrentX = 0;
			this.Frame_Total.CurrentY = 0;
			this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_Total.DataField = "";
			this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Frame_Total.DrawMode = 0;
			this.Frame_Total.DrawStyle = 0;
			this.Frame_Total.DrawWidth = 1;
			this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.FillStyle = 0;
			this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.Location = new System.Drawing.Point(0, 230);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(756, 48);
			this.Frame_Total.TabIndex = 4;
			this.Frame_Total.Text = "Frame2";
			Label4_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			Label4_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			Label4_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			Label4_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			Label4_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = Label4_TextWidthStringFormat;
			//
			//lbl_CurrTotal
			//
			this.lbl_CurrTotal.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_CurrTotal.DataChanged = true;
			this.lbl_CurrTotal.DataField = "";
			this.lbl_CurrTotal.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_CurrTotal.HasChangeHistory = false;
			this.lbl_CurrTotal.HasSecurity = false;
			this.lbl_CurrTotal.HideCaret = false;
			this.lbl_CurrTotal.IsGridTextBox = false;
			this.lbl_CurrTotal.KillF7Default = false;
			this.lbl_CurrTotal.Location = new System.Drawing.Point(549, 20);
			this.lbl_CurrTotal.Name = "lbl_CurrTotal";
			this.lbl_CurrTotal.ReadOnly = true;
			this.lbl_CurrTotal.SelectTextOnEnter = true;
			this.lbl_CurrTotal.Size = new System.Drawing.Size(100, 23);
			this.lbl_CurrTotal.SuppressMessages = false;
			this.lbl_CurrTotal.SuppressSelectOnFocus = false;
			this.lbl_CurrTotal.TabIndex = 9;
			this.lbl_CurrTotal.TabStop = false;
			this.lbl_CurrTotal.Text = "Curr. Total";
			this.lbl_CurrTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_CurrTotal.UnderlineColor = System.Drawing.Color.Red;
			//
			//lbl_Balance
			//
			this.lbl_Balance.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_Balance.DataChanged = true;
			this.lbl_Balance.DataField = "";
			this.lbl_Balance.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_Balance.HasChangeHistory = false;
			this.lbl_Balance.HasSecurity = false;
			this.lbl_Balance.HideCaret = false;
			this.lbl_Balance.IsGridTextBox = false;
			this.lbl_Balance.KillF7Default = false;
			this.lbl_Balance.Location = new System.Drawing.Point(443, 20);
			this.lbl_Balance.Name = "lbl_Balance";
			this.lbl_Balance.ReadOnly = true;
			this.lbl_Balance.SelectTextOnEnter = true;
			this.lbl_Balance.Size = new System.Drawing.Size(100, 23);
			this.lbl_Balance.SuppressMessages = false;
			this.lbl_Balance.SuppressSelectOnFocus = false;
			this.lbl_Balance.TabIndex = 14;
			this.lbl_Balance.TabStop = false;
			this.lbl_Balance.Text = "Balance";
			this.lbl_Balance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_Balance.UnderlineColor = System.Drawing.Color.Red;
			//
			//lbl_CostTotal
			//
			this.lbl_CostTotal.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_CostTotal.DataChanged = true;
			this.lbl_CostTotal.DataField = "";
			this.lbl_CostTotal.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_CostTotal.HasChangeHistory = false;
			this.lbl_CostTotal.HasSecurity = false;
			this.lbl_CostTotal.HideCaret = false;
			this.lbl_CostTotal.IsGridTextBox = false;
			this.lbl_CostTotal.KillF7Default = false;
			this.lbl_CostTotal.Location = new System.Drawing.Point(337, 20);
			this.lbl_CostTotal.Name = "lbl_CostTotal";
			this.lbl_CostTotal.ReadOnly = true;
			this.lbl_CostTotal.SelectTextOnEnter = true;
			this.lbl_CostTotal.Size = new System.Drawing.Size(100, 23);
			this.lbl_CostTotal.SuppressMessages = false;
			this.lbl_CostTotal.SuppressSelectOnFocus = false;
			this.lbl_CostTotal.TabIndex = 5;
			this.lbl_CostTotal.TabStop = false;
			this.lbl_CostTotal.Text = "Depr. Total";
			this.lbl_CostTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_CostTotal.UnderlineColor = System.Drawing.Color.Red;
			//
			//lbl_Capital
			//
			this.lbl_Capital.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_Capital.DataChanged = true;
			this.lbl_Capital.DataField = "";
			this.lbl_Capital.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_Capital.HasChangeHistory = false;
			this.lbl_Capital.HasSecurity = false;
			this.lbl_Capital.HideCaret = false;
			this.lbl_Capital.IsGridTextBox = false;
			this.lbl_Capital.KillF7Default = false;
			this.lbl_Capital.Location = new System.Drawing.Point(231, 20);
			this.lbl_Capital.Name = "lbl_Capital";
			this.lbl_Capital.ReadOnly = true;
			this.lbl_Capital.SelectTextOnEnter = true;
			this.lbl_Capital.Size = new System.Drawing.Size(100, 23);
			this.lbl_Capital.SuppressMessages = false;
			this.lbl_Capital.SuppressSelectOnFocus = false;
			this.lbl_Capital.TabIndex = 6;
			this.lbl_Capital.TabStop = false;
			this.lbl_Capital.Text = "Capital Total";
			this.lbl_Capital.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_Capital.UnderlineColor = System.Drawing.Color.Red;
			//
			//_Label1_0
			//
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point(558, 2);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size(94, 15);
			this._Label1_0.TabIndex = 10;
			this._Label1_0.Text = "Depreciation";
			this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Label1_1
			//
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(451, 2);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(95, 15);
			this._Label1_1.TabIndex = 13;
			this._Label1_1.Text = "Remaining";
			this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Label1_10
			//
			this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_10.Location = new System.Drawing.Point(345, 2);
			this._Label1_10.Name = "_Label1_10";
			this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_10.Size = new System.Drawing.Size(95, 15);
			this._Label1_10.TabIndex = 7;
			this._Label1_10.Text = "Depreciated";
			this._Label1_10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//_Label1_13
			//
			this._Label1_13.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_13.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_13.Location = new System.Drawing.Point(244, 2);
			this._Label1_13.Name = "_Label1_13";
			this._Label1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_13.Size = new System.Drawing.Size(91, 15);
			this._Label1_13.TabIndex = 8;
			this._Label1_13.Text = "Capitalized";
			this._Label1_13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//StatusBar1
			//
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatuBar1,
			this.toolStripStatusLabel_GridSum
			});
			this.StatusBar1.Location = new System.Drawing.Point(0, 306);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(756, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			//
			//StatuBar1
			//
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(685, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//toolStripStatusLabel_GridSum
			//
			this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			//
			//mbToolBar1
			//
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(756, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			//
			//panel1
			//
			this.panel1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.panel1.Controls.Add(this._Btn_View_1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 278);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(756, 28);
			this.panel1.TabIndex = 56;
			//
			//Frm8_6
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(756, 328);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.HelpContextID = 1527;
			this.Icon = Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(29, 124);
			this.MinimumSize = new System.Drawing.Size(676, 283);
			this.Name = "Frm8_6";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "8-6 Equipment Depreciation";
			this.Closed += new System.EventHandler(this.Frm8_6_Closed);
			this.Load += new System.EventHandler(this.Frm8_6_Load);
			this.Shown += new System.EventHandler(this.Frm8_6_Shown);
			this.Resize += new System.EventHandler(this.Frm8_6_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Fills only indices 0, 1, 10 and 13 of Label1, matching the designer labels' names.
		/// </summary>
		private void InitializeLabel1()
		{
			this.Label1[1] = _Label1_1;
			this.Label1[0] = _Label1_0;
			this.Label1[13] = _Label1_13;
			this.Label1[10] = _Label1_10;
		}

		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeBtn_View()
		{
			this.Btn_View[1] = _Btn_View_1;
		}
	}
}
