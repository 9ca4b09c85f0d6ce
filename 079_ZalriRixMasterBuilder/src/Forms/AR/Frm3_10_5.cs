/*
 * Maintains a header record in the timemp table and its detail lines in tmemln. Header fields sit
 * in the Text1 boxes and Check1, while the lines sit in Grid1 and are edited through the floating
 * Text2 box. Toolbar, menu and key events funnel into a few routines: Dsp_Rcd loads a record
 * number into header and grid, New_Rcd clears the form, and Mnu_Save_Click and Mnu_Delete_Click
 * write header and lines inside one transaction. The Changes field is the shared unsaved-edit
 * state. Navigation, recall, new, print, exit and close first pass it to Frm_Ext_Msg, save on Yes,
 * and stop if the save leaves Changes nonzero. A security-view mode blocks entry keys, and a panel
 * shows the important parts of the notes field.
 */
namespace ZalriRix.MasterBuilder.Forms.AR
{
	#region Using Directives
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using ZalriRix.DataAccess;
	using ZalriRix.DateUtilities;
	using ZalriRix.HelpViewer;
	using ZalriRix.Messaging;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.MasterBuilder.UserMessages;
	using ZalriRix.BusinessLogic;
	using ZalriRix.StringUtilities;
	using NorveTor.SQL;
	using NorveTor.SQL.Exceptions;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.AppInit;
    #endregion Using Directives

    /// <summary>
    /// Members used below but not declared here, such as IsShowingSecurity, mHasDefInstance and
    /// HelpContextID, come from the VbxForm base chain.
    /// </summary>
    internal class Frm3_10_5
        : VbxForm
    {
        /// <summary>
        /// Set to -1 while the pointer is over a command, shortcut or lookup button, and back to 0
        /// when it leaves. Text1_Leave sees -1, resets it and skips its own processing, so clicking
        /// such a button does not run a field's leave logic or record load.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Unsaved-edit flag shared with FormManager and GridManager through ref parameters: -1
        /// after an edit, 0 when clean. Saving proceeds only at -1, and every caller of
        /// Mnu_Save_Click reads a nonzero value afterwards as a failed save.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Passed by ref to Dbs_Dsp_Rcd, which maintains it together with LstRcd.
        /// </summary>
        private decimal PrvRcd;
        /// <summary>
        /// Lock state captured by Dsp_Rcd when a record is shown (1 when Check1 was checked, 0
        /// otherwise) and reset to 0 by New_Rcd. Save refuses only records that were already locked
        /// at load time, so ticking the box on an open record still allows that save.
        /// </summary>
        private int LckEdt;
        /// <summary>
        /// Save permission copied from GlobalConstants.PmSave at load and handed to Sec_Msg before
        /// any save.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Shared by ref between the grid and editor mouse-down handlers and Grd_Pop_Fcs after a
        /// popup item runs.
        /// </summary>
        private bool TextPop;
        /// <summary>
        /// Delete permission captured once at load; Mnu_Delete_Click stops early when
        /// Displayed_No_Delete_Right_Message reports no right.
        /// </summary>
        private bool mblnHasFormDeleteRights;
        /// <summary>
        /// Recorded in ProcessCmdKey before a key is handled, so ImportantNotes_VisibleChanged
        /// knows whether the panel held focus at the moment it was hidden.
        /// </summary>
        private bool focusOnImportantNotes;
        /// <summary>
        /// Shared instance returned by DefInstance; it is replaced when null or disposed.
        /// </summary>
        private static Frm3_10_5 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter runs the constructor, which tells the constructor
        /// to register itself as the shared instance.
        /// </summary>
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components = null;
        public ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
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
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public VbxTextBox Text2;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxPictureBox _Btn_Find_0;
        public VbxCheckBox Check1;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_15;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_0;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        #region Additional Properties
        /// <summary>
        /// Lazily creates the shared form. The flag is raised around construction so the
        /// constructor stores itself, then mHasDefInstance marks it. A disposed instance is
        /// replaced on the next read, so a reference obtained before a close still points at the
        /// disposed form.
        /// </summary>
        public static Frm3_10_5 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm3_10_5();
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
        #endregion Additional Properties

        #region CodePort Variables
        public MBToolBar mbToolBar1;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;
        #endregion CodePort Variables

        /// <summary>
        /// Header table name, set to "timemp" in Load before Frm_Frm_Lod runs, and used by the
        /// navigation, display, save, delete, reference-check and count calls.
        /// </summary>
        private String ThsFle = string.Empty;
        /// <summary>
        /// Key of the last displayed record as text, maintained by Dbs_Dsp_Rcd and Dbs_Sav_Frm.
        /// Next, previous and Recall start from it.
        /// </summary>
        private String LstRcd = string.Empty;
        private String QryFil = string.Empty;
        /// <summary>
        /// Form contents captured by Copy, and also by Delete just before a record is removed, for
        /// Paste to re-enter later.
        /// </summary>
        private String CpyTxt = string.Empty;
        /// <summary>
        /// Context menu handed by ref to Grd_Mse_Dwn for the grid's right-click menu; disposed in
        /// the Closed handler.
        /// </summary>
        private ContextMenuStrip popup = new ContextMenuStrip();

        #region Header Changes History
        /// <summary>
        /// Designer caption captured at load, before Resize and Shown overwrite Text with a
        /// width-dependent title built from it.
        /// </summary>
        string formBasicCaption = string.Empty;

        /// <summary>
        /// Change lists replaced with empty ones when Dsp_Rcd gets status 0; New_Rcd resets only
        /// headerHistories.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        #endregion Header Changes History

        #region Header/Detail Support
        /// <summary>
        /// Shows one record. Dbs_Dsp_Rcd fills the header controls and updates PrvRcd, LstRcd and
        /// Changes. Status -1 then reads the record's lines into Grid1 and switches the toolbar and
        /// menus to edit-existing mode, status 0 clears the change lists and hides the notes panel,
        /// and any other status falls back to a blank new record. In every case the grid editor
        /// button is then realigned.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            string RetSql = string.Empty;
            int CurRow = 0;
            string Sql = string.Empty;
            string Fld = string.Empty;
            int QueryAlreadyRun = -1;
            int Status;

            Status = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, RetSql, ref QueryAlreadyRun);

            if (Status == -1)
            {
                // The column list starts with the line number, followed by Grid1.Tag's list.
                // Replacing ",," with "," removes the empty entry when Tag begins with a comma;
                // for example, Tag ",a,b" gives "tmemln.linnum,a,b".
                Fld = "tmemln.linnum" + "," + Grid1.Tag.ToString();
                Fld = Fld.Replace(",,", ",");
                // Ordering by linnum makes the grid rows follow the stored line order.
                Sql = "Select " + Fld + " from tmemln where recnum = " + RcdNum.ToString() + " order by tmemln.linnum";

                CurRow = DBFunctions.ReadGrid(connection, Sql, Fld, Grid1, Text2);

                // An enum's hash code is its underlying value, so Checked yields 1 and Unchecked
                // 0, which is the value Mnu_Save_Click compares with 1.
                LckEdt = System.Convert.ToInt32(Check1.CheckState.GetHashCode());
                // The record-number box is disabled once a record is shown. Leaving security mode
                // reads this Enabled state to tell a loaded record from a new one.
                Text1[0].Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnLookup", false);
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                Mnu_Delete.Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;
                Mnu_ViewRecordHistory.Enabled = true;

                // An empty "previous notes" string makes the whole current note eligible for the
                // important-notes panel.
                DisplayImportantNote("");
            }
            else if (Status == 0)
            {
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();

                ImportantNotes.Visible = false;
            }
            else
            {
                // Changes is cleared first, so New_Rcd receives a clean state when it calls
                // Frm_Ext_Msg.
                Changes = 0;
                New_Rcd();
            }

            Application.DoEvents();
            // Realigns the grid's lookup button with the current cell after the grid contents have
            // changed.
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
        }
        #endregion Header/Detail Support

        #region Click Events
        /// <summary>
        /// Wires the toolbar once, from Load. Every ToolStripButton in the data-control strip goes
        /// to Btn_Dta_Click, and every one in the command strip gets the click and hover handlers;
        /// other item types are skipped. Each call adds further subscriptions, so a second call
        /// would make every click run twice.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);
            mbToolBar1.RemoveCommandButton("btnAttachments", false);

            // Attach the data control handler to the navigation buttons
            foreach (ToolStripItem control in mbToolBar1.toolStrip_DataControl.Items) {
                if (control is ToolStripButton) {
                    control.Click += new EventHandler(this.Btn_Dta_Click);
                }
            }

            // Attach the command handlers to the command buttons
            foreach (ToolStripItem control in mbToolBar1.toolStrip_CommandButtons.Items) {
                if (control is ToolStripButton) {
                    control.Click += new EventHandler(this.Btn_Cmd_Click);
                    control.MouseEnter += new EventHandler(this.Btn_Cmd_MouseEnter);
                    control.MouseLeave += new EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }
        }

        /// <summary>
        /// Dispatches on the clicked button's Name to the matching menu handler, so toolbar and
        /// menu share one code path; names not listed do nothing. Frm_Nxt_Tab runs first on every
        /// click. Mnu_New_Click also routes through here by passing the btnNew item.
        /// </summary>
        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    New_Rcd();
                    break;
                case "btnRecall":
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                    break;
                case "btnFind":
                    Mnu_Find_Click(Mnu_Find, eventArgs);
                    break;
                case "btnCut":
                    Mnu_Delete_Click(Mnu_Delete, eventArgs); // Cut=Delete
                    break;
                case "btnCopy":
                    Mnu_Copy_Click(Mnu_Copy, eventArgs);
                    break;
                case "btnPaste":
                    Mnu_Paste_Click(Mnu_Paste, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }

        }

        /// <summary>
        /// Marks the pointer as over a command button so a text box losing focus to this click
        /// skips its leave processing.
        /// </summary>
        private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Record navigation. It first settles unsaved edits: Cancel aborts, Yes saves and aborts
        /// if the save left changes, and No discards them and resets the form. It then finds a
        /// record number by button name, shows it when positive, and re-enables the navigation
        /// strip.
        /// </summary>
        private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = 0m;

                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)DialogResult.Cancel:
                        return;
                    case (int)DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                    case (int)DialogResult.No:
                        // Changes is cleared before the reset so the New path does not ask about
                        // the same edits again.
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The strip is disabled only after the prompt, so a Cancel return above leaves it
                // enabled.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious":
                        RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        // Lookup works from the Text1[0] field instead of the open connection.
                        RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }

                // A result of 0 means nothing was found or chosen, and the form stays as it is.
                if (RcdNum > 0)
                {
                    Dsp_Rcd(connection, RcdNum);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                // Moving to the next field is skipped while the important-notes panel is visible.
                if (!ImportantNotes.Visible)
                    FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Btn_Gtx holds a button only at index 1, so only that button opens the grid lookup
        /// window; WndSql is cleared beforehand.
        /// </summary>
        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {

            int Index;
            GlobalConstants.WndSql = "";
            Index = Array.IndexOf(this.Btn_Gtx, eventSender);

            if (Index == 1)
            {
                GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            }
        }

        /// <summary>
        /// Runs only when the grid reports a picklist. Column 1 imports employee fields from the
        /// employ table and column 2 code names from cstcde; any other column imports nothing. The
        /// lookup button is realigned afterwards either way.
        /// </summary>
        private void Pck_Lst(Connection connection)
        {
            decimal CcrFlg = 0m;
            if (Grid1.Picklist)
            {
                GlobalConstants.WndSql = "";

                if (Grid1.Col == 1)
                {
                    GlobalConstants.WndTbl = "employ";
                    GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1,1,1", "employ.recnum,employ.fstnme,employ.midini,employ.lstnme", 0, 2, CcrFlg);
                }

                else if (Grid1.Col == 2)
                {
                    GlobalConstants.WndTbl = "cstcde";
                    GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "2,2", "cstcde.recnum,cstcde.cdenme", 0, 3, CcrFlg);
                }
                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
            }
        }

        /// <summary>
        /// The button's index in Btn_Sht selects the Text1 box with the same index; only index 0
        /// exists, pairing it with the record-number box.
        /// </summary>
        private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
        {
            var index = Array.IndexOf(this.Btn_Sht, eventSender);
            FormManager.Frm_Sht_Clk(Text1[index], ref Changes);
        }

        private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Same index pairing as Btn_Sht_Click, opening the lookup window for the matching Text1
        /// box.
        /// </summary>
        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            var index = Array.IndexOf(this.Btn_Wnd, eventSender);
            FormManager.Frm_Wnd_Clk(Text1[index], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        #endregion Click Events

        #region GotFocus Events

        /// <summary>
        /// Any click marks the form dirty. CheckStateChanged calls this too, so a programmatic
        /// change such as Paste unchecking the box also sets Changes to -1.
        /// </summary>
        private void Check1_Click(Object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Check1 gets the same got-focus treatment FormManager applies to combo boxes.
            FormManager.Frm_Cmb_Gfc(Check1);
        }

        #endregion GotFocus Events

        #region KeyDown Events

        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
            // Modifier bits start at 0x10000 in Keys, so the division gives 1 for Shift, 2 for
            // Ctrl and 4 for Alt.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            FormManager.Frm_Chk_Dwn(Check1, KeyCode);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(Check1);
        }

        #endregion KeyDown Events

        #region KeyPress Events

        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Frm_Cmb_Prs may set KeyAscii to 0, which marks the key as handled so the check box
            // ignores it.
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);

            FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        #endregion KeyPress Events

        #region Activate Events

        /// <summary>
        /// SkipActivate acts as a one-shot flag: a value of -1 is consumed and reset to 0 on the
        /// next activation.
        /// </summary>
        private void Frm3_10_5_Activated(Object eventSender, EventArgs eventArgs)
        {
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        #endregion Activate Events

        #region New Record
        /// <summary>
        /// Clears the form for a new record after the same save prompt the other actions use, but
        /// with no No branch here. It switches the toolbar and menus to new-record mode (delete
        /// off, paste on, history off), defaults the entered date to today and resets the lock
        /// state.
        /// </summary>
        private void New_Rcd()
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Redraw is off while clearing, which also makes Grid1_RowColChange skip its
            // defaulting and sum logic for the cleared cells.
            Grid1.Redraw = false;

            FormManager.Frm_Clr_Frm(this, ref Changes);
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;

            ImportantNotes.Visible = false;

            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;

            // Text1[15] is bound to timemp.edtdte and is given today's date.
            Text1[15].Text = MBDate.CurDte();
            headerHistories = new List<FieldChange>();
            Mnu_ViewRecordHistory.Enabled = false;

            LckEdt = 0;
        }


        #endregion New Record

        #region Load and Resize

        /// <summary>
        /// One-time setup. The caption and table name must be captured before Frm_Frm_Lod, and the
        /// toolbar is wired before the form is loaded. Permissions are cached, delete starts
        /// disabled, and the window state is restored from FormManager's default.
        /// </summary>
        private void Frm3_10_5_Load(Object eventSender, EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            ThsFle = "timemp";
            formBasicCaption = this.Text;

            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            ImportantNotes.SetFonts();

            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            Grid1.Redraw = true;

            // Supervisors keep the View menu, with Record History disabled until a record is
            // shown. For other users the whole View menu, including Security, is removed.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            Text1[15].Text = MBDate.CurDte();
            // Setting the date and loading the form may have marked the form dirty, so Changes is
            // cleared last.
            Changes = 0;

            // Items[1] is the grid-sum label, blank until cells are selected.
            StatusBar1.Items[1].Text = string.Empty;

            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Only closes started by the user, Windows shutdown or Task Manager ask about unsaved
        /// edits. Cancel, or a save that leaves Changes nonzero, keeps the form open; other close
        /// reasons pass straight through.
        /// </summary>
        private void Frm3_10_5_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            var Cancel = eventArgs.Cancel;
            var UnloadMode = eventArgs.CloseReason;

            switch (UnloadMode)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        case (int)DialogResult.Cancel:
                            Cancel = true;
                            break;
                        case (int)DialogResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                Cancel = true;
                            }
                            break;
                    }
                    break;
            }
            eventArgs.Cancel = Cancel;
        }

        /// <summary>
        /// Ignored during InitializeComponent. Otherwise it realigns the grid editor with redraw
        /// suspended, logs and swallows any exception from that, and rebuilds the title for the new
        /// width.
        /// </summary>
        private void Frm3_10_5_Resize(Object eventSender, EventArgs eventArgs)
        {
            if (this.isInitializingComponent)
            {
                return;
            }
            Grid1.Redraw = false;

            try
            {
                GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            Grid1.Redraw = true;

            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Releases the grid popup menu and this form's global registration, and clears the shared
        /// lookup SQL and source so the next form starts without them.
        /// </summary>
        private void Frm3_10_5_Closed(Object eventSender, EventArgs eventArgs)
        {
            popup.Dispose();
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
        }
        #endregion Load and Resize

        #region Grid Events

        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        /// <summary>
        /// Sorts by the double-clicked column, then clears any multi-cell selection and repaints
        /// the header so the sort state shows.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {

            bool Srtd = false;
            GridManager.Grd_Srt(Grid1, false, ref Srtd);
            this.Grid1.ClearMultiSelect();
            this.Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // The shared lookup SQL is cleared on entry so a lookup from another field does not
            // carry over.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }


        /// <summary>
        /// F8 opens the picklist only when exactly one cell is selected (Col equals ColSel and Row
        /// equals RowSel). Every other key goes to Grd_Dwn, and in security mode the indicator is
        /// refreshed for the grid.
        /// </summary>
        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int RDelta = 0;

            // F8 opens the picklist for the current grid cell
            if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
                return;
            }

            GridManager.Grd_Dwn(ref RDelta, 1000, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers);

            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(Grid1);
        }


        #region Grid Code Behind Keypress Event
        /// <summary>
        /// Grid code behind event for key press
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
        {
            // KeyAscii is passed by ref and not copied back to eventArgs, so changes Grd_Prs makes
            // to it do not alter the key here.
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);

            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        #endregion

        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            // Shows the total of the selected cells in the grid-sum status label.
            this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Syncs the editor with the new cell, passing whether the record-number box is enabled.
        /// When the grid is not in a suspended redraw, it refreshes the sum and fills empty columns
        /// 4 and 5 from column 3.
        /// </summary>
        private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);

            // only run this code on grid updates
            if (Grid1.Redraw == true)
            {
                this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);

                // default columns 4 and 5 from column 3 when they are empty
                if (Grid1.Col == 4 && Grid1.get_TextMatrix(Grid1.Row, 3).Trim().Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 4).Trim().Length == 0)
                {
                    // Column 4 defaults to column 3 times 1.5; for example, 20 in column 3 gives
                    // 30, formatted by Str_Fmt_Cur.
                    GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)) * 1.5m));
                }

                if (Grid1.Col == 5 && Grid1.get_TextMatrix(Grid1.Row, 3).Trim().Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 5).Trim().Length == 0)
                {
                    // Column 5 defaults to column 3 times 2; for example, 20 in column 3 gives 40.
                    GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)) * 2));
                }
            }

        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        #endregion Grid Events

        #region Menu Events

        /// <summary>
        /// Opens help at this form's HelpContextID, set in the designer, and disposes the help
        /// manager afterwards.
        /// </summary>
        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            using (HelpManager HelpProvider = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                HelpProvider.ShowHelp(this.HelpContextID);
            }
        }

        public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
        {
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
        }

        /// <summary>
        /// Counts the rows of the header table only and reports the number in a message box.
        /// </summary>
        public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int RcdCnt = 0;
                RcdCnt = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                MBMessageBox.mbMsgBox(RcdCnt.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Deletes the displayed record after the delete-rights check, the reference check and the
        /// user's confirmation. The lines are removed before the header in one transaction, which
        /// is committed only when the header delete succeeds; the form is then reset. SQL errors
        /// are logged and shown, and the form is left as it was.
        /// </summary>
        public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
        {
            int UsrSec = 0;
            string Sql = string.Empty;
            string strRecNum = string.Empty;
            string strChildRecNum = string.Empty;

            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                return;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The header recnum comes from Text1[0]; any record still referenced elsewhere
                // stops the delete silently here.
                bool hasDeleteReferences = DBFunctions.HasDeleteReferences(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(),
                    "recnum", ThsFle);
                if (hasDeleteReferences) return;
                // The record's contents are kept in CpyTxt before deletion so Paste can re-enter
                // them.
                CpyTxt = FormManager.Frm_Cpy_Txt(this);
                strRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();

                if (DBFunctions.Dbs_Cnf_Del())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {

                            // Detail lines are deleted first, selected by the header's recnum.
                            Sql = "Select recnum from tmemln Where recnum = " + strRecNum;
                            MiddleMan.DeleteRecords(transaction, Sql);

                            Dictionary<string, string> textFieldsAndValues = new Dictionary<string, string>();
                            textFieldsAndValues.Add("recnum", strRecNum);

                            // Commit happens only inside this branch; on failure the using block
                            // ends without a commit.
                            if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, textFieldsAndValues, UsrSec))
                            {
                                Changes = 0;
                                transaction.Commit();

                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same save prompt as the other actions, then Close. FormClosing prompts again, but after
        /// a save or discard Changes is the value it sees.
        /// </summary>
        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            Close();
        }

        /// <summary>
        /// Opens the shared query form for this table in find mode, with FndQry at -1 only for the
        /// duration of the Frm_Shw_Frm call.
        /// </summary>
        public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);

            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Focuses the toolbar's New button and runs it through Btn_Cmd_Click, so menu and toolbar
        /// share the New path.
        /// </summary>
        public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
        {

            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        /// <summary>
        /// The notes text before editing is kept so GetImportantNotes can compare it with the
        /// edited text. The panel is refreshed unless the global setting hides it on save, in which
        /// case it is hidden.
        /// </summary>
        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            string previousNotes = Text1[14].Text;
            FormManager.Frm_Edt_Nte(Text1[14], ref Changes);

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(previousNotes);
                return;
            }
            ImportantNotes.Visible = false;
        }

        public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
        {
            // Frm_Pst_Txt writes the stored record text into the form.
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
            // clear the lock check box on a paste
            Check1.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Clicked popup items are found by index in Mnu_Pop. Index 0 ("Display Lookup List") opens
        /// the grid lookup window, index 2 opens the picklist, and any other index goes to Grd_Btn
        /// with that index; focus is then restored by Grd_Pop_Fcs.
        /// </summary>
        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {
            int Index;

            Grid1.Refresh();

            GlobalConstants.WndSql = "";

            Index = Array.IndexOf(this.Mnu_Pop, eventSender);

            switch (Index)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 2:
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Pck_Lst(connection);
                    }
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    break;
            }

            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        /// <summary>
        /// After the save prompt, it selects the report menu entry 3, 10, 5, matching the form
        /// number in the caption, and opens the report-printing form with this form's modal state.
        /// </summary>
        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            GlobalConstants.RptMn1 = 3;
            GlobalConstants.RptMn2 = 10;
            GlobalConstants.RptMn3 = 5;
            FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(this.Modal));
        }

        /// <summary>
        /// Settles unsaved edits as the other actions do, then redisplays the record Frm_Lst_Rcd
        /// derives from LstRcd.
        /// </summary>
        public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
        {

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)DialogResult.Cancel:
                        return;
                    case (int)DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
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
        /// Saves only when Changes is -1 and the user has save permission. A record locked at load
        /// time is refused with message 32, and header or grid validation failures stop the save.
        /// Header and lines are written in one transaction; on success the optional new-record
        /// message is shown and the form is reset. On an SQL error Changes stays -1, which callers
        /// read as a failed save.
        /// </summary>
        public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {
            string ret = string.Empty;
            string RecNum = string.Empty;
            string Sql = string.Empty;
            decimal NewRec = 0m;
            string RetSql = string.Empty;
            decimal RecordNum = 0m;

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;

            if (Changes == -1)
            {
                RecordNum = MBString.Str_Num_Val(Text1[0].Text);
                // LckEdt is 1 only if the box was already checked when the record was loaded, so a
                // new record (number 0) or a lock just ticked does not block the save.
                if (RecordNum > 0 && Check1.CheckState == CheckState.Checked && LckEdt == 1)
                {
                    int RetSts = 0;
                    MessageStrings.Std_Msg(32, ref RetSts, string.Empty);
                    return;
                }

                // A return of 0 from Frm_Vfy_Txt means header validation failed.
                if (FormManager.Frm_Vfy_Txt(this, RecordNum) == 0)
                {
                    return;
                }

                if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
                {
                    return;
                }


                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string newKey = string.Empty;
                            // Dbs_Sav_Frm writes the header, updates LstRcd, and returns the
                            // record number and the new key through newKey.
                            NewRec = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, RetSql, out newKey);

                            // Check for non-specified key (validation would have failed previously)
                            if (NewRec == 0)
                            {
                                transaction.Rollback();
                                return;
                            }

                            RecNum = NewRec.ToString();
                            Dictionary<string, string> headerFieldsAndValues = new Dictionary<string, string>();
                            // Each line row is linked to the header by both its key and its record
                            // number.
                            headerFieldsAndValues.Add("_idref", newKey);
                            headerFieldsAndValues.Add("recnum", NewRec.ToString());
                            DBFunctions.SaveGrid(transaction, "tmemln", Grid1, headerFieldsAndValues);
                            transaction.Commit();
                        }

                    }
                    catch (SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }

                // When the global AssNew flag is -1, a message is shown about the newly assigned
                // record number.
                if (GlobalConstants.AssNew == -1)
                {
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(NewRec);
                }

                // Changes is cleared before the reset so the New path does not prompt for the
                // edits just saved.
                Changes = 0;
                Mnu_New_Click(Mnu_New, eventArgs);

            }
        }

        public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
        {
            // In the grid editor the undo is handed to Grd_Ctl with key code 90 (Keys.Z);
            // elsewhere Ctrl+Z is sent to the focused control.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                System.Windows.Forms.SendKeys.Send("^Z");
            }
        }

        #endregion Menu Events

        #region Text Events

        /// <summary>
        /// Any focus into a field clears the button-hover flag before FormManager's got-focus
        /// handling for that box.
        /// </summary>
        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            int Index;
            LstFcs = 0;

            Index = Array.IndexOf(this.Text1, eventSender);
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int Index;

            int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
            // For example, Ctrl+A has KeyData 0x20041, and dividing by 0x10000 gives 2.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // In security mode every key except F7 is swallowed, so fields cannot be edited while
            // security is shown.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            Index = Array.IndexOf(this.Text1, eventSender);
            FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);

            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(Text1[Index]);
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            int Index;

            Index = Array.IndexOf(this.Text1, eventSender);
            // Frm_Txt_Lng may change KeyAscii or set it to 0; a 0 marks the key handled so the box
            // ignores it.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Leave processing for header fields, skipped once after a toolbar or button hover. It
        /// always runs Frm_Txt_Lfc. When this form is the active one and the field left is the
        /// record-number box with text, that number is loaded.
        /// </summary>
        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            decimal RcdNum = 0m;
            int Status = 0;
            int Index;

            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                Status = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                // The active-form test compares captions, not form references.
                if (Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                {
                    // Find the index of the item being left
                    Index = Array.IndexOf(Text1, eventSender);

                    if (Index == 0)
                    {
                        #region text1_0
                        if (Text1[0].Text.Length > 0)
                        {
                            RcdNum = MBString.Str_Num_Val(Text1[0].Text);

                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, RcdNum);
                            }
                        }
                        #endregion text1_0
                    }
                }
            }
        }

        #endregion Text Events

        #region TextBox Events

        private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            // Keeps the grid cell in step with the editor text as it changes.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }
        private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
            // F8 opens the picklist for the current grid cell
            if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
                return;
            }

            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }
        /// <summary>
        /// Editor key handling gets its own connection, since Grd_Prt may query the database; a
        /// KeyAscii of 0 afterwards swallows the key.
        /// </summary>
        private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// When this form is active, leaving the editor first runs the grid's leave-cell logic. The
        /// editor's value is then handled by Grt_Lfc, and the editor is hidden.
        /// </summary>
        private void Text2_Leave(Object eventSender, EventArgs eventArgs)
        {
            int Status = 0;

            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }

            Status = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);

            Text2.Visible = false;
        }

        private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            // Mouse button flags start at 0x100000, so the division gives 1 for left, 2 for right
            // and 4 for middle.
            int Button = Convert.ToInt32(eventArgs.Button) / 0x100000;

            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }

        #endregion TextBox Events

        /// <summary>
        /// Builds the width-based title, then shows any record passed in through
        /// GlobalConstants.DlgDrl. DlgDrl is cleared afterwards so later showings do not reload it.
        /// </summary>
        private void Frm3_10_5_Shown(object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }
        }

        #region CodePort Code

        /// <summary>
        /// Registers the shared instance when none exists: always when built from DefInstance,
        /// otherwise only if this type declares the assembly entry point. Lookup errors are logged.
        /// It then builds the designer controls and fills the control arrays from them.
        /// </summary>
        public Frm3_10_5()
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
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                    }
                }
            }

            // The flag makes Frm3_10_5_Resize ignore the resize events raised while controls are
            // being created.
            this.isInitializingComponent = true;
            this.InitializeComponent();
            this.isInitializingComponent = false;
            // The control arrays are filled only after InitializeComponent, because the
            // underscore-named fields exist only from then.
            this.InitializeMnu_Pop();
            this.InitializeBtn_Find();
            this.InitializeBtn_Sht();
            this.InitializeBtn_Gtx();
            this.InitializeBtn_Wnd();
            this.InitializeText1();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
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
        /// Only index 1 is filled (by InitializeBtn_Gtx), and the handlers always use Btn_Gtx[1].
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];
        public Label[] Label1 = new Label[7];
        /// <summary>
        /// Only slots 0, 3, 14, 15 and 16 hold controls: record number, description, notes, entered
        /// date and user. Shared handlers find their box with Array.IndexOf on the sender.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[17];

        #region Windows Form Designer generated code

        #region Members Used by Windows Designer
        /// <summary>
        /// True while InitializeComponent runs; read by the Resize handler.
        /// </summary>
        bool isInitializingComponent;
        /// <summary>
        /// Passed by ref to DataControlHotKeyProcessor, which owns its value.
        /// </summary>
        bool isDisplayingRecord;
        #endregion Members Used by Windows Designer

        /// <summary>
        /// Designer layout. Each DataField binds a box to a timemp column, Grid1.Tag names the line
        /// table used by Dsp_Rcd, and the Text1 boxes share one set of Enter, KeyDown, KeyPress and
        /// Leave handlers.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_10_5));
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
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
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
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
            this._Btn_Gtx_1.Location = new System.Drawing.Point(232, 120);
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
            this._Btn_Find_0.Location = new System.Drawing.Point(21, 61);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 30;
            this._Btn_Find_0.TabStop = false;
            StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
                        | System.Drawing.StringFormatFlags.NoClip);
            StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = StringFormat1;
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
            this._Btn_Sht_0.Location = new System.Drawing.Point(26, 61);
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
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 61);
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
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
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
            // 
            // _Mnu_Pop_0
            // 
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
            this.Text2.Location = new System.Drawing.Point(67, 124);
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
            this.Grid1.Cols = 20;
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
            this.Grid1.Size = new System.Drawing.Size(755, 246);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 3;
            this.Grid1.Tag = "tmemln";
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
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // Check1
            // 
            this.Check1.AutoSize = true;
            this.Check1.BackColor = System.Drawing.SystemColors.Control;
            this.Check1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Check1.DataChanged = false;
            this.Check1.DataField = "timemp.lckedt";
            this.Check1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Check1.HasChangeHistory = false;
            this.Check1.HasSecurity = false;
            this.Check1.Location = new System.Drawing.Point(387, 62);
            this.Check1.Name = "Check1";
            this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Check1.Size = new System.Drawing.Size(74, 19);
            this.Check1.TabIndex = 2;
            this.Check1.Tag = "";
            this.Check1.Text = "Lock Edit";
            this.Check1.UseVisualStyleBackColor = false;
            this.Check1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this.Check1.Click += new System.EventHandler(this.Check1_Click);
            this.Check1.Enter += new System.EventHandler(this.Check1_Enter);
            this.Check1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this.Check1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "timemp.ntetxt";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(356, 62);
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
            this.Frame_Total.TabIndex = 25;
            StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
                        | System.Drawing.StringFormatFlags.NoClip);
            StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = StringFormat2;
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "timemp.usrnme";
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
            this._Text1_15.DataField = "timemp.edtdte";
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
            this._Text1_0.DataField = "timemp.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(49, 60);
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
            this._Text1_3.DataField = "timemp.tbldsc";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(150, 60);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 1;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Tbl Dsc";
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
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(498, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 192;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm3_10_5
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
            this.Controls.Add(this.Check1);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_14);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 567;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(9, 56);
            this.MinimumSize = new System.Drawing.Size(500, 270);
            this.Name = "Frm3_10_5";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_11_3";
            this.Text = "3-10-5 T&M Wage Rates";
            this.Activated += new System.EventHandler(this.Frm3_10_5_Activated);
            this.Closed += new System.EventHandler(this.Frm3_10_5_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_10_5_FormClosing);
            this.Load += new System.EventHandler(this.Frm3_10_5_Load);
            this.Shown += new System.EventHandler(this.Frm3_10_5_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm3_10_5_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_10_5_KeyPress);
            this.Resize += new System.EventHandler(this.Frm3_10_5_Resize);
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
        #endregion Windows Form Designer generated code
        /// <summary>
        /// These single-element arrays let the shared handlers turn a sender into an index with
        /// Array.IndexOf; that index is 0 for the one control, or -1 for any other sender.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        /// <summary>
        /// Puts the single popup item at index 0, the index Mnu_Pop_Click maps to the lookup
        /// window.
        /// </summary>
        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        /// <summary>
        /// Places each designer text box at the index its name carries, leaving the other slots of
        /// Text1 null.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[14] = _Text1_14;
            this.Text1[16] = _Text1_16;
            this.Text1[15] = _Text1_15;
            this.Text1[0] = _Text1_0;
            this.Text1[3] = _Text1_3;
        }
        #endregion CodePort Code

        #region Key Handling

        private void Frm3_10_5_KeyDown(object sender, KeyEventArgs eventArgs) {

            // Space goes through the security-mode check without a message; a key that was not
            // blocked is passed to the shared navigation hot-key processor.
            if(eventArgs.KeyCode == Keys.Space) { 
                eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }

            // If not handled by security, call processer to handle basic data control function keys.
            if (!eventArgs.Handled) {
                ZalriRix.MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor
                    (this, this.mbToolBar1, eventArgs, ref this.isDisplayingRecord);
            }
        }        

        private void Frm3_10_5_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Every character typed while security is shown outside the record-number box is
            // blocked, and the user is offered to leave security mode.
            eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true, meaning the key is blocked, when security is shown, focus is not on the
        /// record-number box and the key is not 'v'. With showMessage set, a Yes answer leaves
        /// security mode by clicking the Security menu item.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // Don't allow changes (including lookups) when viewing security, but allow the FormInformation lookup
            if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 'v')
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security." + "\n\n" +
                "Do you want to exit this mode and return to normal entry mode?", 4) == (int)DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                // True = block actual keypress, letting the keypress event go no further
                return true;
            }

            return false;
        }
        #endregion Key Handling

        #region Dispaly Record History
        /// <summary>
        /// Gathers the audit lines for the header record and for the same record number in each
        /// child table of timemp, then shows them together in a sortable list titled with the
        /// record number.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e) {

            decimal HdrRecNum = MBString.Str_Num_Val( this.Text1[0].Text); 

            List<AuditRecord> auditTrailLines = RecordHistory.GetCompleteHistoryForRecord("timemp", HdrRecNum);

            List<string> childTables = DataDefs.GetChildTables("timemp");
            foreach (string childTable in childTables)
            {
                 auditTrailLines.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, HdrRecNum));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(auditTrailLines), "History for T&M Wage Rate " + this.Text1[0].Text, this);
        }
        #endregion Dispaly Record History

        #region Security Code
        /// <summary>
        /// CheckOnClick toggles Checked before this runs, so Checked is the requested mode.
        /// Entering security mode first settles unsaved edits: Yes saves and reloads, No reloads
        /// the stored record or starts a new one, and Cancel or a failed save unchecks the item.
        /// Leaving security mode clears the indicators and redisplays the record, or starts a new
        /// one.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs) {

            if (Mnu_ViewSecurity.Checked) {
                // Entering Security Mode - save changes before entering if appropriate
                if (Changes != 0)
                {
                    // The number is read before saving, because a successful save resets the form
                    // through the New path.
                    decimal RecNum = MBString.Str_Num_Val(Text1[0].Text);

                    String yesNoCancelMessage = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n   " +
                        Convert.ToChar(0x2022) + " Click Yes to save your changes." + "\n   " +
                        Convert.ToChar(0x2022) + " Click No to discard your changes." + "\n   " +
                        Convert.ToChar(0x2022) + " Click Cancel to return to the record without viewing security.";

                    var saveSecurityChanges = (DialogResult)MBMessageBox.mbMsgBox(yesNoCancelMessage, 3);
                    if (saveSecurityChanges == DialogResult.Yes) {
                        Mnu_Save.PerformClick();
                        if (Changes != 0) {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
                            Dsp_Rcd(connection, RecNum);
                        }

                    } else if (saveSecurityChanges == DialogResult.No) {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
                            // If the record has never been stored, there is nothing to reload, so
                            // the discarded edits give way to a blank record.
                            if (MiddleMan.RecordExists(connection, ThsFle, RecNum.ToString(), "recnum")) {
                                Dsp_Rcd(connection, RecNum);
                            } else {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }                            
                        }
                    } else {
                        // hit cancel, so don't go into security mode after all
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                IsShowingSecurity = true;
                // The indicators are set only after any save or reload above, so they reflect the
                // record now shown.
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
            } else {
                // Exiting security mode - refresh form
                IsShowingSecurity = false;

                FormManager.ClearSecurityIndicators(this, this.MainMenu1);

                if (Text1[0].Enabled) { // no record in memory yet (hasn't been saved yet), do a new record
                    Mnu_New.PerformClick();
                } else {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
            }
        }        
        #endregion Security Code

        #region Important Notes
        /// <summary>
        /// Return focus to the form when the important notes window is hidden while it had focus
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Focus is handed back to the form's next field only when the panel had focus as it
            // closed.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Shows the important part of the notes, or hides the notes window when there is none
        /// </summary>
        /// <param name="existingNotes">the notes before editing</param>
        private void DisplayImportantNote(string existingNotes = "")
        {
            // No notes at all hides the panel.
            if (string.IsNullOrEmpty(Text1[14].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // GetImportantNotes takes the current notes and the notes before editing. A non-empty
            // result goes to the panel, which is not made visible here; an empty one hides it.
            string importantNotes = MBString.GetImportantNotes(Text1[14].Text, existingNotes);
            if (!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
                return;
            }

            ImportantNotes.Visible = false;
        }

        /// <summary>
        /// Hide the important notes window if Esc or Enter is pressed while it is visible
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The focus state is recorded on every command key, before the panel might be hidden
            // below.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible)
            {
                // Return or Escape only hides the panel and is consumed, so it does not reach the
                // focused control or the form's own key handlers.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion Important Notes

    }
}
