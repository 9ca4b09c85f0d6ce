/*
 * Windows Forms editor for one timeqp record: a description, a Lock Edit flag, notes, and a grid
 * of tmeqln lines in which column 1 picks an equipment type and column 2 an equipment item whose
 * three billing values fill empty columns 3 to 5. Toolbar, menu and key events go to shared
 * FormManager, GridManager and DBFunctions helpers, which read and write the form's controls and
 * the Changes flag passed to them by ref. Changes is -1 while edits are unsaved, and most actions
 * that leave the current record first ask through Frm_Ext_Msg, then stop if a Yes-save leaves
 * Changes nonzero. Records are shown through Dsp_Rcd, and save, delete and New all end by clearing
 * the form through New_Rcd; the save writes the header and its lines in one transaction. A View
 * Security mode blocks most key entry while it is on.
 */
using Microsoft.VisualBasic;
namespace ZalriRix.MasterBuilder.Forms.AR
{
	using System;
	
	using ZalriRix.MasterBuilder.CodePort;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.MasterBuilder.UIManagement;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using ZalriRix.MasterBuilder.AppInit;
	using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.DataAccess;
	
	
	internal class Frm3_10_6 : VbxForm
	{
		#region Variables et cetera
		/// <summary>
		/// Set to -1 while the mouse is over a command, shortcut or lookup button and back to 0
		/// when it leaves; Text1_Leave reads it so that leaving the record-number box toward one of
		/// those buttons skips the record lookup.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Dirty flag shared by ref with the helper classes: -1 means unsaved edits (Check1_Click
		/// sets it, and Mnu_Save_Click only saves at -1), 0 means clean. Callers that save on a Yes
		/// answer read it afterwards, and a nonzero value means the save did not go through.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Only passed by ref to Dbs_Dsp_Rcd, which keeps it between displays.
		/// </summary>
		private decimal PrvRcd;
		/// <summary>
		/// Lock state captured from Check1[1] when a record is displayed (1 for Checked) and reset
		/// to 0 in New_Rcd; Mnu_Save_Click refuses to save a record that was already locked when it
		/// was loaded.
		/// </summary>
		private int LckEdt;
		/// <summary>
		/// Equipment number whose billing values are cached in Opr, Stb and Idl; Grid1_RowColChange
		/// reads eqpmnt again only when column 2 holds a different number. New_Rcd resets it to 0.
		/// </summary>
		private decimal LstEqp;
		/// <summary>
		/// Save permission copied from the global PmSave at load and checked by Sec_Msg before each
		/// save.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Passed by ref to the grid and cell-editor mouse-down helpers, and read by Grd_Pop_Fcs
		/// after a pop-up menu choice.
		/// </summary>
		private bool TextPop;
		private bool mblnHasFormDeleteRights = false;
		/// <summary>
		/// Whether ImportantNotes had focus when the last command key arrived; ProcessCmdKey sets
		/// it before it hides the panel, so ImportantNotes_VisibleChanged knows whether to move
		/// focus on.
		/// </summary>
		private bool focusOnImportantNotes = false;
		/// <summary>
		/// True only while InitializeComponent runs in the constructor, so Resize events raised by
		/// the designer code do nothing.
		/// </summary>
		private bool isInitializingComponent;
		/// <summary>
		/// Passed by ref to DataControlHotKeyProcessor from the form's KeyDown handler; nothing
		/// else here sets it.
		/// </summary>
		private bool isDisplayingRecord = false;
		/// <summary>
		/// Header table name, set to timeqp in Load before Frm_Frm_Lod runs, and used by every
		/// record lookup, count, save, delete and paste.
		/// </summary>
		private string ThsFle = "";
		/// <summary>
		/// Key of the last displayed record, updated by ref in Dbs_Dsp_Rcd and Dbs_Sav_Frm;
		/// Previous, Next and Recall step from it.
		/// </summary>
		private string LstRcd = "";
		/// <summary>
		/// Snapshot of the form's contents, taken by Copy and before a delete, and fed back by
		/// Paste.
		/// </summary>
		private string CpyTxt = "";
		/// <summary>
		/// With Opr and Idl below, holds the stbbll, oprbll and idlbll values read for LstEqp; Opr
		/// fills empty column 3, Stb column 4 and Idl column 5.
		/// </summary>
		private string Stb = "";
		private string Opr = "";
		private string Idl = "";
		/// <summary>
		/// Shared instance returned by DefInstance; the constructor also stores itself here under
		/// the conditions it checks.
		/// </summary>
		private static Frm3_10_6 m_vb6FormDefInstance;
		/// <summary>
		/// True only while DefInstance is constructing a form, which tells the constructor to
		/// register itself as the shared instance.
		/// </summary>
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Context menu passed by ref to Grd_Mse_Dwn for grid mouse-downs and disposed in the
		/// Closed handler.
		/// </summary>
		private ContextMenuStrip popup = new ContextMenuStrip();
		/// <summary>
		/// Designer caption saved in Load; Resize and Shown rebuild the visible title from it for
		/// the current width, so a fitted title never becomes the new base.
		/// </summary>
		string formBasicCaption = "";
		/// <summary>
		/// Change histories for the header and the grid; both are reset to empty lists when
		/// Dbs_Dsp_Rcd returns 0, and headerHistories again in New_Rcd.
		/// </summary>
		List<MasterBuilder.UIManagement.FieldChange> headerHistories = new List<FieldChange>();
		List<MasterBuilder.UIManagement.FieldChange> gridHistories = new List<FieldChange>();

		/// <summary>
		/// Control arrays are filled by the Initialize* methods after InitializeComponent; handlers
		/// find the sender's slot with Array.IndexOf, which matches the designer name suffix (e.g.
		/// _Text1_3 is slot 3). Slots without a control stay null.
		/// </summary>
		public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
		public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public VbxCheckBox[] Check1 = new VbxCheckBox[2];
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
		/// <summary>
		/// Only slots 0 (recnum), 3 (tbldsc), 14 (notes), 15 (edit date) and 16 (user name) are
		/// filled, as their DataField settings show.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[17];
		/// <summary>
		/// Lazily creates the shared form and replaces it once the old one has been disposed, so
		/// callers get a usable instance. The flag set around the constructor makes the new form
		/// register itself, and mHasDefInstance marks it as the shared one. The setter replaces the
		/// instance without checks.
		/// </summary>
		public static Frm3_10_6 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm3_10_6();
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
		#region Wrapper Methods
		/// <summary>
		/// Loads record RcdNum into the form. Dbs_Dsp_Rcd fills the header controls and updates
		/// PrvRcd, LstRcd and Changes by ref, and its result picks the branch: -1 means the record
		/// was shown, so its tmeqln lines are read into Grid1 and the form switches to edit mode
		/// (record box disabled, Delete on, Paste off); 0 clears the histories and hides the notes
		/// panel; any other value clears the form for a new record. Afterwards the editor and
		/// lookup button are realigned over the grid.
		/// </summary>
		private void Dsp_Rcd(decimal RcdNum)
		{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string LstRcd = "";
                int Cols = 0;
                string SQLString = "";
                string GrdFld = "";
                int TmpQRow = -1;
                int TmpRst = Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref this.LstRcd, ref Changes, -1, ThsFle, RcdNum, this, LstRcd, ref TmpQRow);
                if ((TmpRst == -1))
                {
                    // The grid columns come from Grid1.Tag, with linnum always first; the Replace
                    // removes the empty field left by a Tag that starts with a comma, e.g. Tag
                    // ",a,b" gives tmeqln.linnum,a,b.
                    GrdFld = ("tmeqln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                    // RcdNum is a decimal, so only its number is joined into the query; lines come
                    // back in linnum order.
                    SQLString = "Select " + GrdFld + " from tmeqln where recnum = " + RcdNum.ToString() + " order by tmeqln.linnum";
                    Cols = Data.DBFunctions.ReadGrid(connection, SQLString, GrdFld, Grid1, Text2);
                    // CheckState.Checked casts to 1, so LckEdt is 1 only for a record stored as
                    // locked; Mnu_Save_Click compares against this value.
                    LckEdt = (int)Check1[1].CheckState;
                    // A disabled record-number box marks edit mode; Mnu_ViewSecurity_Click reads
                    // Enabled to choose between clearing and reloading.
                    Text1[0].Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnLookup", false);
                    mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                    Mnu_Paste.Enabled = false;
                    Mnu_ViewRecordHistory.Enabled = true;
                    DisplayImportantNote();
                }
                else if ((TmpRst == 0))
                {
                    this.headerHistories = new List<MasterBuilder.UIManagement.FieldChange>();
                    this.gridHistories = new List<MasterBuilder.UIManagement.FieldChange>();
                    this.ImportantNotes.Visible = false;
                }
                else
                {
                    // Reset before New_Rcd so that its unsaved-changes check is given 0.
                    Changes = 0;
                    this.New_Rcd();
                }
                // Processes pending window messages before Grt_Mve_Pos places the cell editor and
                // lookup button over the current cell.
                Application.DoEvents();
                UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
            }
		}

		/// <summary>
		/// Shows the record-number box in the toolbar's data control and removes the attachments
		/// button, then hooks every ToolStripButton: data-control buttons to Btn_Dta_Click, and
		/// command buttons to Btn_Cmd_Click plus the LstFcs mouse handlers. Load calls it once; a
		/// second call would subscribe each handler again and fire it twice per click.
		/// </summary>
		private void ConfigureToolBar()
		{
			// Keeps the record-number box first in tab order.
			Text1[0].TabIndex = 0;

			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.RemoveCommandButton("btnAttachments", false);

			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += this.Btn_Dta_Click;
				}
			}

			//cmdbuttons
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += this.Btn_Cmd_Click;
					item.MouseEnter += this.Btn_Cmd_MouseEnter;
					item.MouseLeave += this.Btn_Cmd_MouseLeave;
				}
			}
		}

		/// <summary>
		/// Dispatches a toolbar command by button name to the matching menu handler, so toolbar and
		/// menu behave the same; names with no case do nothing. Focus first moves to the next tab
		/// stop, so the Leave handling of the field being left runs before the command.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnSave":
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					break;
				case "btnNew":
					New_Rcd();
					break;
				case "btnRecall":
					Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
					break;
				case "btnFind":
					Mnu_Find_Click(this.Mnu_Find, eventArgs);
					break;
				case "btnCut":
					Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
					break;
				case "btnCopy":
					Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
					break;
				case "btnPaste":
					Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
					break;
				case "btnNotes":
					Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(this.Mnu_Print, eventArgs);
					break;
			}
		}

		/// <summary>
		/// Marks the pointer as over a command button so that Text1_Leave skips its record lookup
		/// when focus leaves for the toolbar.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Navigates to the first, previous, looked-up, next or last record. Unsaved edits come
		/// first: Cancel stops, Yes saves and stops if Changes stays nonzero, No discards them by
		/// clearing the form. The data strip is disabled while the record is found and shown, so
		/// clicks processed by Application.DoEvents inside Dsp_Rcd cannot start a second
		/// navigation. Previous and Next step from LstRcd, and a result of 0 or less displays
		/// nothing.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = default(decimal);
                switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
                {
                    case MsgBoxResult.Cancel:
                        return;
                    case MsgBoxResult.Yes:
                        Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        if ((Changes != 0))
                        {
                            return;
                        }
                        break;
                    case MsgBoxResult.No:
                        Changes = 0;
                        Mnu_New_Click(this.Mnu_New, eventArgs);
                        break;
                }
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        RcdNum = Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious":
                        RcdNum = Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        RcdNum = Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        RcdNum = Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        RcdNum = Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }
                if ((RcdNum > 0))
                {
                    Dsp_Rcd(RcdNum);
                }
                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

                // Focus stays where it is while the important-notes panel is showing.
                if (!this.ImportantNotes.Visible)
                    FormManager.Frm_Nxt_Tab(this);
            }
		}

		/// <summary>
		/// Slot 1 is the only filled slot of Btn_Gtx; it opens the lookup window for the current
		/// grid cell, with WndSql cleared first.
		/// </summary>
		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.GlobalConstants.WndSql = "";
			int Index = Array.IndexOf(this.Btn_Gtx, eventSender);

			switch (Index)
			{
				case 1:
					UIManagement.GridManager.Grd_Wnd(this.Grid1, Text2, ref Changes);
					break;
			}
		}

        /// <summary>
        /// Fills the current grid cell from a pick list, only when Grid1.Picklist is set: column 1
        /// lists eqptyp records by type name and column 2 lists eqpmnt records by equipment name,
        /// with WndTbl set to that table first; other columns get no list. The editor and lookup
        /// button are realigned in every case. F8 in the grid or the cell editor reaches it when
        /// exactly one cell is selected.
        /// </summary>
        private void Pck_Lst(NorveTor.SQL.Connection connection)
        {
            decimal RcdNum;
            RcdNum = default(decimal);
            if ((Grid1.Picklist))
            {
                ZalriRix.MasterBuilder.GlobalConstants.WndSql = "";
                if ((Grid1.Col == 1))
                {
                    ZalriRix.MasterBuilder.GlobalConstants.WndTbl = "eqptyp";
                    UIManagement.GridManager.Imp_Lst(connection, Grid1, ZalriRix.MasterBuilder.GlobalConstants.WndTbl, ref Changes, "1,1", "eqptyp.recnum,eqptyp.typnme", 0, 2, RcdNum);

                }
                else if ((Grid1.Col == 2))
                {
                    ZalriRix.MasterBuilder.GlobalConstants.WndTbl = "eqpmnt";
                    UIManagement.GridManager.Imp_Lst(connection, Grid1, ZalriRix.MasterBuilder.GlobalConstants.WndTbl, ref Changes, "2,2", "eqpmnt.recnum,eqpmnt.eqpnme", 0, 3, RcdNum);
                }
                UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
            }
        }

		/// <summary>
		/// The shortcut and lookup buttons act on the Text1 box with the same slot number, here
		/// slot 0, the record number; the helper may set Changes.
		/// </summary>
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] tmpTxt = Text1;
			System.Windows.Forms.Button[] tmpBtn = Btn_Sht;
			FormManager.Frm_Sht_Clk(tmpTxt[System.Array.IndexOf(tmpBtn, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Same slot pairing as Btn_Sht_Click, opening the lookup window for the paired box.
		/// </summary>
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxTextBox[] tmpTxt = Text1;
			System.Windows.Forms.Button[] tmpBtn = Btn_Wnd;
			FormManager.Frm_Wnd_Clk(tmpTxt[System.Array.IndexOf(tmpBtn, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Any click or state change of the Lock Edit box marks the form dirty, so toggling only
		/// the lock can still be saved.
		/// </summary>
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		/// <summary>
		/// Forwarded so that keyboard and programmatic state changes mark the form dirty as clicks
		/// do.
		/// </summary>
		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			VbxCheckBox[] tmpChk = Check1;
			VbxCheckBox[] tmpChk2 = Check1;
			FormManager.Frm_Cmb_Gfc(tmpChk[System.Array.IndexOf(tmpChk2, eventSender)]);
		}

		/// <summary>
		/// The security indicator for the checkbox is refreshed after the key when the security
		/// view is on.
		/// </summary>
		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
			VbxCheckBox[] tmpChk = Check1;
			VbxCheckBox[] tmpChk2 = Check1;
			FormManager.Frm_Chk_Dwn(tmpChk[System.Array.IndexOf(tmpChk2, eventSender)], KeyCode);
			if (IsShowingSecurity)
			{
				VbxCheckBox[] tmpChk3 = Check1;
				VbxCheckBox[] tmpChk4 = Check1;
				FormManager.UpdateSecurityIndicator(tmpChk3[Array.IndexOf(tmpChk4, eventSender)]);
			}
		}

		/// <summary>
		/// KeyPress pattern used throughout: the helper may change or zero the character; zero
		/// marks the key handled, and the possibly changed character is written back.
		/// </summary>
		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Clears the global SkipActivate flag when it is -1; activation does nothing else.
		/// </summary>
		private void Frm3_10_6_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (ZalriRix.MasterBuilder.GlobalConstants.SkipActivate == -1)
			{
				ZalriRix.MasterBuilder.GlobalConstants.SkipActivate = 0;
			}
			
		}

		/// <summary>
		/// Clears the form for a new record after offering to save unsaved edits (Cancel stops; Yes
		/// saves and stops if Changes stays nonzero). Redraw is off while the form and grid are
		/// cleared. Edit-only commands are disabled and Lookup and Paste enabled, the edit date is
		/// set to today, and the equipment cache and lock state are reset so the next record starts
		/// from nothing.
		/// </summary>
		private void New_Rcd()
		{
			switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
			{
				case MsgBoxResult.Cancel:
					return;
				case MsgBoxResult.Yes:
					Mnu_Save_Click(this.Mnu_Save, new EventArgs());
					if ((Changes != 0))
					{
						return;
					}
					break;
			}
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			ImportantNotes.Visible = false;

			mbToolBar1.SetCommandButtonEnablement("btnLookup", true);
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			Text1[15].Text = ZalriRix.DateUtilities.MBDate.CurDte();

			headerHistories = new List<FieldChange>();
			Mnu_ViewRecordHistory.Enabled = false;

			LckEdt = 0;
			LstEqp = 0;
			Opr = "";
			Stb = "";
			Idl = "";
		}

		/// <summary>
		/// Sets ThsFle before Frm_Frm_Lod, which receives it, and saves the caption for the titles
		/// built in Resize and Shown. Delete stays off until a record is displayed. Supervisors
		/// keep the View menu, with Record History disabled until a record is shown; for other
		/// users the whole View menu, Security included, is removed. The edit date is filled and
		/// Changes reset last, after the loading done by the helpers.
		/// </summary>
		private void Frm3_10_6_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Redraw = false;
			ThsFle = "timeqp";
			formBasicCaption = this.Text;
			ConfigureToolBar();

			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

			ImportantNotes.SetFonts();
			FrmSave = ZalriRix.MasterBuilder.GlobalConstants.PmSave;

			mblnHasFormDeleteRights = ZalriRix.MasterBuilder.GlobalConstants.gblnHasDeleteRights;

			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;

			Grid1.Redraw = true;

			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
				Mnu_ViewRecordHistory.Enabled = false;
			else
				MainMenu1.Items.RemoveByKey("Mnu_View");

			Text1[15].Text = ZalriRix.DateUtilities.MBDate.CurDte();
			Changes = 0;
			// Item 1 of the status strip is the grid-sum label; it starts empty.
			StatusBar1.Items[1].Text = string.Empty;
			this.WindowState = FormManager.GetDefaultWindowState(this);
		}
		
		/// <summary>
		/// Only user, Windows shutdown and Task Manager closes ask about unsaved edits; Cancel or a
		/// failed save cancels the close, and other close reasons close without asking. The local
		/// named Cancel holds the close reason.
		/// </summary>
		private void Frm3_10_6_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;

			if (Cancel == System.Windows.Forms.CloseReason.WindowsShutDown || Cancel == System.Windows.Forms.CloseReason.UserClosing || Cancel == System.Windows.Forms.CloseReason.TaskManagerClosing)
			{
				switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
				{
					case MsgBoxResult.Cancel:
						eventArgs.Cancel = true;
						return;
					case MsgBoxResult.Yes:
						Mnu_Save_Click(this.Mnu_Save, eventArgs);
						if ((Changes != 0))
						{
							eventArgs.Cancel = true;
							return;
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// Skipped while InitializeComponent runs. Errors from the grid repositioning are logged
		/// and ignored, so Redraw is always turned back on and the title is still refitted to the
		/// new width from formBasicCaption.
		/// </summary>
		private void Frm3_10_6_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
				return;
			Grid1.Redraw = false;
			try
			{
				GridManager.Grd_Scrl(this.Grid1, Btn_Gtx[1], Text2);
			}
			catch (Exception exc)
			{
				Sage.Diagnostics.Log.Exception(exc);
			}

			Grid1.Redraw = true;
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

		}
		
		/// <summary>
		/// Disposes the grid context menu, calls Frm_Unl_Glb for this form and resets the lookup
		/// globals WndSql and WndSrc.
		/// </summary>
		private void Frm3_10_6_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			popup.Dispose();
			UIManagement.FormManager.Frm_Unl_Glb(this);
			ZalriRix.MasterBuilder.GlobalConstants.WndSql = "";
			ZalriRix.MasterBuilder.GlobalConstants.WndSrc = 0;
		}

		/// <summary>
		/// Passes the editor and lookup button to Grd_Col_Sze after a column is resized.
		/// </summary>
		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		/// <summary>
		/// Sorts by the double-clicked column header, then clears any multi-cell selection and
		/// repaints the current row and the headers.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool Field = false;
			GridManager.Grd_Srt(Grid1, false, ref Field);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}
		/// <summary>
		/// Clears WndSql before the grid takes focus, as the lookup paths do.
		/// </summary>
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid1);
		}
		/// <summary>
		/// F8 with exactly one cell selected (Col equals ColSel and Row equals RowSel) opens the
		/// pick list through a short-lived connection; every other key goes to Grd_Dwn, which may
		/// set Changes.
		/// </summary>
		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int temp = 0;
			if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
			}
			else
			{
				GridManager.Grd_Dwn(ref temp, 1000, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers);

				if (IsShowingSecurity == true)
					FormManager.UpdateSecurityIndicator(Grid1);
			}
		}
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}
		
		/// <summary>
		/// Shows the sum of the selected cells in status item 1, the grid-sum label.
		/// </summary>
		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
		}

		/// <summary>
		/// Only while Grid1.Redraw is on, entering an empty cell in column 3, 4 or 5 of a row whose
		/// column 2 holds an equipment number fills it with that item's oprbll, stbbll or idlbll.
		/// The three are read together and cached against LstEqp. Example: column 2 holds 12,
		/// LstEqp is 7, the cursor enters an empty column 4; the values for 12 are fetched, LstEqp
		/// becomes 12 and Stb is written. Redraw is off while New_Rcd and Load update the grid, so
		/// no defaults are written then.
		/// </summary>
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string Dft = "";
                    decimal EqpNum;
                    EqpNum = default(decimal);
                    // Text1[0].Enabled tells Grd_Chg whether the form holds a new record.
                    GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Convert.ToBoolean(Text1[0].Enabled));
                    if ((Grid1.Redraw))
                    {
                        this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
                        if (((Grid1.Col == 3) && (Grid1.get_TextMatrix(Grid1.Row, 3).Trim().Length == 0) && (Grid1.get_TextMatrix(Grid1.Row, 2).Trim().Length > 0)))
                        {
                            EqpNum =ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2));
                            if ((LstEqp != EqpNum))
                            {
                                LstEqp = EqpNum;
                                Dft = MiddleMan.GetField(connection, "eqpmnt", "oprbll,stbbll,idlbll", EqpNum.ToString(),"recnum");
                                // The three reads take the tab-separated result in the order the
                                // columns were requested, with Dft passed by ref each time.
                                Opr = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                                Stb = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                                Idl = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, Opr);
                        }
                        if (((Grid1.Col == 4) && (Grid1.get_TextMatrix(Grid1.Row, 4).Trim().Length == 0) && (Grid1.get_TextMatrix(Grid1.Row, 2).Trim().Length > 0)))
                        {
                            EqpNum = ZalriRix.StringUtilities.MBString.Str_Num_Val( Grid1.get_TextMatrix(Grid1.Row, 2));
                            if ((LstEqp != EqpNum))
                            {
                                LstEqp = EqpNum;
                                Dft = MiddleMan.GetField(connection, "eqpmnt", "oprbll,stbbll,idlbll", Convert.ToString(EqpNum), "recnum");
                                Opr = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                                Stb = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                                Idl = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, Stb);
                        }
                        if (((Grid1.Col == 5) && (Grid1.get_TextMatrix(Grid1.Row, 5).Trim().Length == 0) && (Grid1.get_TextMatrix(Grid1.Row, 2).Trim().Length > 0)))
                        {
                            EqpNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2));
                            if ((LstEqp != EqpNum))
                            {
                                LstEqp = EqpNum;
							Dft = MiddleMan.GetField(connection, "eqpmnt", "oprbll,stbbll,idlbll", Convert.ToString(EqpNum), "recnum");
                                Opr = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                                Stb = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                                Idl = StringUtilities.MBString.Str_Nxt_Str(1, ref Dft, "\t");
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, Idl);
                        }
                    }
                }
		}
		/// <summary>
		/// Passes the editor and lookup button to Grd_Scrl on every scroll, as Resize does.
		/// </summary>
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
		/// <summary>
		/// Opens help for HelpContextID, set to 566 in the designer; the help manager is disposed
		/// as soon as ShowHelp returns.
		/// </summary>
		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (ZalriRix.HelpViewer.HelpManager helpManager = new VELNENIX.HelpViewer.HelpManager(VELNENIX.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
                helpManager.ShowHelp(HelpContextID);
		}
		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}
		/// <summary>
		/// Reports the number of ThsFle records in a message box.
		/// </summary>
		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int RcdCnt = 0;
                RcdCnt = Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                Messaging.MBMessageBox.mbMsgBox((RcdCnt.ToString() + " records found."));
            }
		}
		/// <summary>
		/// Stops without asking when the user lacks delete rights or when HasDeleteReferences
		/// reports references to this recnum. The form is copied into CpyTxt before confirming, so
		/// the deleted record can be pasted back. After confirmation the tmeqln lines and then the
		/// header are deleted in one transaction, committed only when Dbs_Del_Rcd returns true,
		/// after which the form is cleared. SQL errors are logged and shown, and the form keeps its
		/// contents.
		/// </summary>
		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int RfrVar = 0;
                string SQLString = "";
                string SQLString2 = "";
                string RecNum = "";
                if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(ZalriRix.MasterBuilder.GlobalConstants.CurUsr,
                    mblnHasFormDeleteRights))
                {
                    return;
                }

                if (Data.DBFunctions.HasDeleteReferences(connection,
                    StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", ThsFle))
                {
                    return;
                }
                CpyTxt = FormManager.Frm_Cpy_Txt(this);
                RecNum = StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
                if (Data.DBFunctions.Dbs_Cnf_Del())
                {
                    try
                    {
                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            // Lines are removed before the header inside the same transaction, so
                            // both are committed together or not at all.
                            SQLString2 = "Select recnum from tmeqln Where recnum = " + RecNum;
                            MiddleMan.DeleteRecords(transaction, SQLString2);

                            System.Collections.Generic.Dictionary<string, string> recordValues = new System.Collections.Generic.Dictionary<string, string>();
                            recordValues.Add("recnum", RecNum);

                            if (Data.DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, recordValues, RfrVar))
                            {
                                transaction.Commit();
                                Changes = 0;
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc);
                        UserMessages.MessageStrings.ShowSQLErrorMessage(exc.Message);
                    }
                }
            }
		}
		/// <summary>
		/// Closes after the usual save prompt; Cancel, or a Yes whose save leaves Changes nonzero,
		/// keeps the form open.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
			{
				case MsgBoxResult.Cancel:
					return;
				case MsgBoxResult.Yes:
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					if ((Changes != 0))
					{
						return;
					}
					break;
			}
			Close();
		}
		/// <summary>
		/// FndQry is -1 while the query dialog is shown for ThsFle with drill-down set, and goes
		/// back to 0 once Frm_Shw_Frm returns.
		/// </summary>
		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.GlobalConstants.FndQry = -1;
			ZalriRix.MasterBuilder.GlobalConstants.DlgTxt = ThsFle;
			ZalriRix.MasterBuilder.GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
			ZalriRix.MasterBuilder.GlobalConstants.FndQry = 0;
		}
		public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
		}
		/// <summary>
		/// Routes New through the toolbar path, with the New button focused first, so the focus
		/// move and the save prompt in New_Rcd match a toolbar click.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
		/// <summary>
		/// The notes from before editing are kept so DisplayImportantNote can compare them with the
		/// edited text; when the global HideImportantNotesPopUpOnSave is set, the panel is hidden
		/// instead.
		/// </summary>
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string OriginalNotes = this.Text1[14].Text;
			FormManager.Frm_Edt_Nte(Text1[14], ref Changes);

			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(OriginalNotes);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}
		/// <summary>
		/// Paste always clears Lock Edit so a pasted copy starts unlocked; when the box was
		/// checked, this fires CheckStateChanged and marks the form dirty.
		/// </summary>
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			Check1[1].CheckState = System.Windows.Forms.CheckState.Unchecked;
		}
		/// <summary>
		/// Pop-up index 0 opens the grid lookup window, index 2 the pick list, and any other index
		/// goes to Grd_Btn; focus then returns through Grd_Pop_Fcs using TextPop.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			ZalriRix.MasterBuilder.GlobalConstants.WndSql = "";
			int Index = Array.IndexOf(this.Mnu_Pop, eventSender);
			switch (Index)
			{
				case 0:
					UIManagement.GridManager.Grd_Wnd(this.Grid1, Text2, ref Changes);
					break;
				case 2:
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Pck_Lst(connection);
                    }
					break;
				default:
					GridManager.Grd_Btn(this.Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					break;
			}
			GridManager.Grd_Pop_Fcs(TextPop,Text2,Grid1);
		}
		/// <summary>
		/// After the save prompt, sets the report globals to 3, 10 and 6, the numbers in this
		/// form's caption, and shows the report dialog.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
			{
				case MsgBoxResult.Cancel:
					return;
				case MsgBoxResult.Yes:
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					if ((Changes != 0))
					{
						return;
					}
					break;
			}
			GlobalConstants.RptMn1 = 3;
			GlobalConstants.RptMn2 = 10;
			GlobalConstants.RptMn3 = 6;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		/// <summary>
		/// After the save prompt, redisplays the record Frm_Lst_Rcd derives from LstRcd and moves
		/// focus on.
		/// </summary>
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
			{
				case MsgBoxResult.Cancel:
					return;
				case MsgBoxResult.Yes:
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					if ((Changes != 0))
					{
						return;
					}
					break;
			}
			Dsp_Rcd(FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			FormManager.Frm_Nxt_Tab(this);
		}
		/// <summary>
		/// Saves only when Changes is -1, after the save-permission check. A stored record that was
		/// locked when loaded (LckEdt 1), with Lock Edit still checked, is refused with message 32;
		/// a record loaded unlocked can be locked and saved. Field and grid validation run before
		/// any connection opens. The header and tmeqln lines are written in one transaction. On an
		/// SQL error Changes stays -1, which callers read as a failed save. A successful save
		/// clears the form through New.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string Cnd = "";
			string Dlt = "";
			string SQLString = "";
			decimal RcdNum;
			RcdNum = default(decimal);
			string Refer = "";
			decimal OldRcd;
			OldRcd = default(decimal);
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			if (Changes == -1)
			{
				OldRcd =ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				if (OldRcd > 0 && Check1[1].CheckState == CheckState.Checked && LckEdt == 1)
				{
					int Res = 0;
					ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(32, ref  Res, "");
					return;
				}
				if (UIManagement.FormManager.Frm_Vfy_Txt(this, OldRcd) == 0)
				{
					return;
				}
				if (Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				{
					return;
				}

                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            string Cln = "";
                            // Returns the saved record number and, through Cln, the value stored
                            // in each line's _idref.
                            RcdNum = Data.DBFunctions.Dbs_Sav_Frm(transaction, ref this.LstRcd, ThsFle, this, Refer, out Cln);
                            // 0 means the header was not saved, so nothing is committed.
                            if (RcdNum == 0)
                            {
                                transaction.Rollback();
                                return;
                            }
                            Dictionary<string, string> lineValues = new Dictionary<string, string>();
                            lineValues.Add("_idref", Cln);
                            lineValues.Add("recnum", RcdNum.ToString());

                            Data.DBFunctions.SaveGrid(transaction, "tmeqln", Grid1, lineValues);
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc);
                        UserMessages.MessageStrings.ShowSQLErrorMessage(exc.Message);
                        return;
                    }
                }
				// When the global AssNew is -1, the saved record number is passed to
				// Dbs_Sav_Frm_AssNewMsg.
				if (ZalriRix.MasterBuilder.GlobalConstants.AssNew == -1)
				{
					Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(RcdNum);
				}
				Changes = 0;
				Mnu_New_Click(Mnu_New, eventArgs);
			}
		}
		/// <summary>
		/// When the grid cell editor is active, undo goes to Grd_Ctl; otherwise Ctrl+Z is sent
		/// through SendKeys to the focused control. The name test ignores case.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}
			System.Windows.Forms.SendKeys.Send("^Z");
		}
		/// <summary>
		/// Resets LstFcs because focus reached a text box, then hands the box and Changes to
		/// Frm_Txt_Gfc.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
			ref int tmpRef = ref Changes;
			VbxTextBox[] tmpTxt = Text1;
			VbxTextBox[] tmpTxt2 = Text1;
			FormManager.Frm_Txt_Gfc(ref tmpRef, tmpTxt[System.Array.IndexOf(tmpTxt2, eventSender)]);
		}
		/// <summary>
		/// Shift holds the modifier bits of KeyData shifted down: Shift gives 1, Control 2 and Alt
		/// 4, so Ctrl+Shift+A (0x30041) gives 3. While security is shown, every key but F7 is
		/// swallowed before any helper runs.
		/// </summary>
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
			int Shift = Convert.ToInt32((int)eventArgs.KeyData / 65536);

			// can't enter notes if viewing security
			if (IsShowingSecurity == true && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			LstFcs = 0;
			VbxTextBox[] tmpTxt = Text1;
			VbxTextBox[] tmpTxt2 = Text1;
			FormManager.Frm_Key_Dwn(tmpTxt[Array.IndexOf(tmpTxt2, eventSender)], KeyCode, Shift, ref Changes);
			if (IsShowingSecurity == true)
			{
				VbxTextBox[] tmpTxt3 = Text1;
				VbxTextBox[] tmpTxt4 = Text1;
				FormManager.UpdateSecurityIndicator(tmpTxt3[Array.IndexOf(tmpTxt4, eventSender)]);
			}
		}
		/// <summary>
		/// Frm_Txt_Lng may alter or zero the key, as in Check1_KeyPress, and may set Changes.
		/// </summary>
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			ref int tmpRef = ref Changes;
			VbxTextBox[] tmpTxt = Text1;
			VbxTextBox[] tmpTxt2 = Text1;
			FormManager.Frm_Txt_Lng(ref tmpRef, ref KeyAscii, tmpTxt[Array.IndexOf(tmpTxt2, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		/// <summary>
		/// Leaving toward a button (LstFcs -1) only resets the flag. Otherwise Frm_Txt_Lfc handles
		/// the leave, and when this form is the active one (captions compared) and the box left is
		/// the record number with text in it, that record is displayed. Example: typing 25 and
		/// tabbing away shows record 25.
		/// </summary>
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal RcdNum;
			RcdNum = default(decimal);
			int TmpLfc = 0;
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				VbxTextBox[] tmpTxt = Text1;
				VbxTextBox[] tmpTxt2 = Text1;
				TmpLfc = FormManager.Frm_Txt_Lfc(tmpTxt[Array.IndexOf(tmpTxt2, eventSender)]);
				if (Form.ActiveForm != null)
				{
					VbxTextBox[] tmpTxt3 = Text1;
					VbxTextBox[] tmpTxt4 = Text1;
					if (tmpTxt3[Array.IndexOf(tmpTxt4, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
						tmpTxt4 = Text1;
						int Index = System.Array.IndexOf(tmpTxt4, eventSender);
						if(Index == 0 && Text1[0].Text.Length > 0) {
							RcdNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
							Dsp_Rcd(RcdNum);                  
						}
					}
				}
			}
		}
		/// <summary>
		/// Each edit in the cell editor is passed to Grd_Tbc with the grid.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid1, Text2);
		}
		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}
		/// <summary>
		/// KeyCode 119 is Keys.F8: with one cell selected it opens the pick list, as in the grid;
		/// other keys go to Grt_Dwn.
		/// </summary>
		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
			int Shift = Convert.ToInt32((int)eventArgs.KeyData / 65536);
			if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
			}
			else
			{
				GridManager.Grt_Dwn(this.Grid1, Text2, KeyCode, ref Changes);
			}
		}
		/// <summary>
		/// Grd_Prt gets its own connection for this key press and may alter or zero the character,
		/// handled as in the other KeyPress handlers.
		/// </summary>
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, this.Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
		}

		/// <summary>
		/// Runs the grid's leave-cell handling only when this form is the active one, compared by
		/// caption, then calls Grt_Lfc and hides the editor.
		/// </summary>
		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int TmpLfc = 0;
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			TmpLfc = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			this.Text2.Visible = false;
		}
		/// <summary>
		/// MouseButtons values are bit flags starting at 0x100000, so dividing by 1048576 maps Left
		/// to 1, Right to 2 and Middle to 4 for Grt_Mse_Dwn.
		/// </summary>
		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 1048576;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
		}
		#region InitForm.InitializeComponent Wrapper Methods
		/// <summary>
		/// Each Initialize* method copies designer controls into their array slots; the constructor
		/// calls them after InitializeComponent, which creates those controls.
		/// </summary>
		private void InitializeMnu_Pop()
		{
			
			this.Mnu_Pop[0] = this._Mnu_Pop_0;
		}
		
		private void InitializeBtn_Find()
		{
			
			this.Btn_Find[0] = this._Btn_Find_0;
		}
		
		private void InitializeBtn_Sht()
		{
			
			this.Btn_Sht[0] = this._Btn_Sht_0;
		}
		
		private void InitializeBtn_Gtx()
		{
			
			this.Btn_Gtx[1] = this._Btn_Gtx_1;
		}
		
		private void InitializeCheck1()
		{
			
			this.Check1[1] = this._Check1_1;
		}
		
		private void InitializeBtn_Wnd()
		{
			
			this.Btn_Wnd[0] = this._Btn_Wnd_0;
		}
		
		private void InitializeText1()
		{
			
			this.Text1[14] = this._Text1_14;
			this.Text1[16] = this._Text1_16;
			this.Text1[15] = this._Text1_15;
			this.Text1[0] = this._Text1_0;
			this.Text1[3] = this._Text1_3;
		}
		#endregion
		#endregion

		/// <summary>
		/// Required by the Visual Basic .NET Windows Form Designer.
		/// It can be modified using the Windows Form Designer.  
		/// Do not modify it using the code editor.
		/// </summary>
		private System.Windows.Forms.Button _Btn_Gtx_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;

        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		/// <summary>
		/// Borderless editor placed over the current grid cell; it is hidden whenever it loses
		/// focus.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		/// <summary>
		/// Line grid; its Tag, tmeqln in the designer, supplies the column list that Dsp_Rcd reads.
		/// </summary>
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        /// <summary>
        /// Panel showing the important part of the record's notes; Return or Escape hides it.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;
		/// <summary>
		/// Registers itself as the shared instance when none exists yet: always when DefInstance
		/// creates it, otherwise only when this form type declares the assembly's entry point.
		/// Errors from that reflection, such as a null EntryPoint, are logged and ignored.
		/// isInitializingComponent guards Resize during InitializeComponent, and the Initialize*
		/// calls must follow it because they read the controls it creates.
		/// </summary>
		public Frm3_10_6()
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
					catch (System.Exception exc)
					{
						Sage.Diagnostics.Log.Exception(exc);
					}
				}
			}
			isInitializingComponent = true;
			InitializeComponent();
            isInitializingComponent = false;
			InitializeMnu_Pop();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializeBtn_Gtx();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeText1();
		}
		
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_10_6));
			System.Drawing.StringFormat _Btn_Find_0_TextWidthStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat Frame_Total_TextWidthStringFormat = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(246, 119);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 31;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(128)));
            this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._Btn_Find_0.CurrentX = 0;
            this._Btn_Find_0.CurrentY = 0;
            this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Find_0.DataField = "";
            this._Btn_Find_0.DragIcon = null;
            this._Btn_Find_0.DrawMode = 0;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.Location = new System.Drawing.Point(112, 60);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 30;
            this._Btn_Find_0.TabStop = false;
            _Btn_Find_0_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            _Btn_Find_0_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Btn_Find_0_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_TextWidthStringFormat;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(15, 66);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 17;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(1, 66);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 16;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(754, 24);
            this.MainMenu1.TabIndex = 33;
            // 
            // Mnu_View
            // 
            this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.toolStripSeparator2,
            this.Mnu_ViewSecurity});
            this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewRecordHistory
            // 
            this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewRecordHistory.Text = "&Record History";
            this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep3,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.Mnu_New.Size = new System.Drawing.Size(146, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R);
            this.Mnu_Recall.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F);
            this.Mnu_Find.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            // 
            // Mnu_FileSep3
            // 
            this.Mnu_FileSep3.Name = "Mnu_FileSep3";
            this.Mnu_FileSep3.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
            this.Mnu_Print.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep,
            this.Mnu_Notes,
            this.Mnu_EditSep2,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Delete.Text = "&Delete Record";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Copy.Text = "&Copy Record";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Paste.Text = "&Paste Record";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "&Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(176, 22);
            this._Mnu_Pop_0.Text = "Display Lookup List";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // Text2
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
            this.Text2.Location = new System.Drawing.Point(86, 119);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(130, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 32;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 0;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 18;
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
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = true;
            this.Grid1.FontWidth = 9F;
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
            this.Grid1.Location = new System.Drawing.Point(0, 89);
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
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(754, 245);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 3;
            this.Grid1.Tag = "tmeqln";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "timeqp.lckedt";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(391, 62);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(74, 19);
            this._Check1_1.TabIndex = 2;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Lock Edit";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "timeqp.ntetxt";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(356, 63);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Multiline = true;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(25, 17);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 4;
            this._Text1_14.Tag = " ND";
            this._Text1_14.Text = "Notes";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Visible = false;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this._Text1_16);
            this.Frame_Total.Controls.Add(this._Text1_15);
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
            this.Frame_Total.Location = new System.Drawing.Point(0, 339);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(754, 26);
            this.Frame_Total.TabIndex = 26;
            Frame_Total_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            Frame_Total_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            Frame_Total_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            Frame_Total_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            Frame_Total_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = Frame_Total_TextWidthStringFormat;
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "timeqp.usrnme";
            this._Text1_16.Enabled = false;
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(280, 0);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(100, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 28;
            this._Text1_16.TabStop = false;
            this._Text1_16.Tag = "";
            this._Text1_16.Text = "User";
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "timeqp.edtdte";
            this._Text1_15.Enabled = false;
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(90, 0);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(100, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 26;
            this._Text1_15.TabStop = false;
            this._Text1_15.Tag = "";
            this._Text1_15.Text = "Entered";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "timeqp.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(36, 61);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(70, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "timeqp.tbldsc";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(154, 60);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 1;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Table Dsc";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 365);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(754, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(683, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(754, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(498, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 193;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm3_10_6
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(754, 387);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Check1_1);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_14);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.HelpContextID = 566;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(9, 56);
            this.MinimumSize = new System.Drawing.Size(489, 266);
            this.Name = "Frm3_10_6";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_11_3";
            this.Text = "3-10-6 T&M Equipment Rates";
            this.Activated += new System.EventHandler(this.Frm3_10_6_Activated);
            this.Closed += new System.EventHandler(this.Frm3_10_6_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_10_6_FormClosing);
            this.Load += new System.EventHandler(this.Frm3_10_6_Load);
            this.Shown += new System.EventHandler(this.Frm3_10_6_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm3_10_6_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_10_6_KeyPress);
            this.Resize += new System.EventHandler(this.Frm3_10_6_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Fits the title, then, if the global DlgDrl holds a record number above 0, displays that
        /// record and clears DlgDrl so it is used only once.
        /// </summary>
        private void Frm3_10_6_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			if (StringUtilities.MBString.Str_Num_Val(ZalriRix.MasterBuilder.GlobalConstants.DlgDrl) > 0)
			{
				Dsp_Rcd(StringUtilities.MBString.Str_Num_Val(ZalriRix.MasterBuilder.GlobalConstants.DlgDrl));
				ZalriRix.MasterBuilder.GlobalConstants.DlgDrl = "";
			}
		}

		/// <summary>
		/// Space is checked against the security-view block without a message; keys that are not
		/// blocked go to the toolbar hotkey processor.
		/// </summary>
		private void Frm3_10_6_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space)
				eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);

			if (!eventArgs.Handled)
				FormManager.DataControlHotKeyProcessor(this, this.mbToolBar1, eventArgs, ref isDisplayingRecord);
		}

		/// <summary>
		/// Moves focus on once the notes panel hides, but only when it had focus, as ProcessCmdKey
		/// recorded.
		/// </summary>
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			if (!this.ImportantNotes.Visible && this.focusOnImportantNotes == true)
				FormManager.Frm_Nxt_Tab(this);
		}

		/// <summary>
		/// Hides the panel when the notes box is empty or when GetImportantNotes returns nothing
		/// for the notes and existingNotes; otherwise the panel gets the returned text. Dsp_Rcd
		/// calls it without existingNotes and Mnu_Notes_Click with the notes from before editing.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(this.Text1[14].Text))
			{
				this.ImportantNotes.Visible = false;
				return;
			}
					
			string importantNote = StringUtilities.MBString.GetImportantNotes(this.Text1[14].Text, existingNotes);

			if (!string.IsNullOrEmpty(importantNote))
			{
				this.ImportantNotes.SetText(importantNote);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}

		/// <summary>
		/// Runs before the focused control handles the key. Focus on the notes panel is recorded
		/// first; then, while the panel is visible, Return or Escape hides it and is consumed, and
		/// every other key takes normal processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			this.focusOnImportantNotes = System.Object.ReferenceEquals(this.ActiveControl, this.ImportantNotes);
			if (this.ImportantNotes.Visible == true)
			{
				if (keyData == Keys.Return || keyData == Keys.Escape)
				{
					this.ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

        /// <summary>
        /// Collects the change history for this recnum in timeqp and in each child table of timeqp
        /// into one list and shows it as a sortable list titled with the record number. The local
        /// list is separate from the headerHistories field.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            decimal RecNum = StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            var headerHistories = UIManagement.RecordHistory.GetCompleteHistoryForRecord("timeqp", RecNum);
            // Get all CHILD histories  
            foreach (string childTable in DataDefs.GetChildTables("timeqp"))
            {
                headerHistories.AddRange(UIManagement.RecordHistory.GetCompleteHistoryForRecord(childTable, RecNum));
            }
            UIManagement.RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(headerHistories), "History for T&M Equipment Rate " + Text1[0].Text, this);
        }

		/// <summary>
		/// CheckOnClick has already toggled Checked when this runs. Turning the view on with
		/// unsaved edits asks first: Yes saves and redisplays the record, and unchecks the view if
		/// the save fails; No reloads the stored record, or clears the form when no stored record
		/// exists; Cancel unchecks and stops. Turning the view off clears the indicators, then
		/// clears or reloads the record depending on whether the record-number box is enabled.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			if (this.Mnu_ViewSecurity.Checked == true)
			{
				if (Changes != 0)
				{
					decimal formRecordNumber = StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
					// Bullet character (code point 8226) that marks the three options in the
					// prompt.
					char ch = Convert.ToChar(8226);
					string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n"
						+ "   " + ch.ToString() + " Click " + DialogResult.Yes.ToString() + " to save your changes.\n"
						+ "   " + ch.ToString() + " Click " + DialogResult.No.ToString() + " to discard your changes.\n"
						+ "   " + ch.ToString() + " Click " + DialogResult.Cancel.ToString() + " to return to the record without viewing security.";

					DialogResult dialogResult = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, (int)MessageBoxButtons.YesNoCancel);

					if (dialogResult == DialogResult.Yes)
					{
						this.Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            this.Mnu_ViewSecurity.Checked = false;
                            return;
                        }
						// The save ends by clearing the form, so the record is shown again from
						// the number read before saving.
						Dsp_Rcd(formRecordNumber);
					}
					else if (dialogResult == DialogResult.No)
					{
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							if (MiddleMan.RecordExists(connection, this.ThsFle, formRecordNumber.ToString(), "recnum") == true)
							{
								this.Dsp_Rcd(formRecordNumber);
							}
							else
							{
								this.Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						this.Mnu_ViewSecurity.Checked = false;
						return;
					}
				}

				// The flag is set only after any save or reload, so the indicators apply to the
				// stored record.
				this.IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				this.IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);

				if (Text1[0].Enabled == true)
					Mnu_New.PerformClick();
				else
					Dsp_Rcd(StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}

		}

		/// <summary>
		/// Every typed character is checked against the security-view block, with a message that
		/// offers to leave the mode.
		/// </summary>
		private void Frm3_10_6_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Returns true to suppress the key while security is shown, except in the record-number
		/// box or for code 118, the Keys.F7 value that Text1_KeyDown also lets through. With
		/// showMessage set, the user may leave security mode, which clicks the View Security item
		/// and so runs Mnu_ViewSecurity_Click.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if (IsShowingSecurity == true && (ActiveControl != this.Text1[0]) && KeyAscii != 118)
			{
				if (showMessage == true)
				{
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\n"
						+ "Do you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
					{
						this.Mnu_ViewSecurity.PerformClick();
					}
				}

                // Supress Key
                return true;
			}

            // Allow Key
            return false;
		}
	}
}
