/*
 * Runs a Windows Forms entry screen for records of the "trnmtl" table, whose line items are read
 * from "tnmtln" into Grid1. Toolbar buttons are wired once at load: data-control buttons go to
 * Btn_Dta_Click to move between records, and command buttons go to Btn_Cmd_Click, which calls the
 * same handlers as the matching menu items. Before leaving a record, creating a new one or
 * closing, the form asks through Frm_Ext_Msg whether to save, based on IsRecordChanged. Navigation
 * then finds a record number and Dsp_Rcd loads the header, custom fields, grid lines and notes.
 * Edit state lives in Changes, which is reset to 0 after loads and set to -1 by edits, and is
 * passed by ref to the FormManager and DBFunctions helpers; LstRcd, PrvRcd and the routing text in
 * RouGrd are shared the same way.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.DBConversion;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_3
        : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		bool TextPop = false;
		/// <summary>
		/// Set to -1 while the pointer is over a command, lookup or sheet button and back to 0 when
		/// it leaves.
		/// </summary>
		int LstFcs = 0;
		/// <summary>
		/// Edit flag: -1 after any user change, 0 after a load, clear or discard; helpers receive
		/// it by ref and may change it.
		/// </summary>
		int Changes = 0;
		/// <summary>
		/// Passed by ref to Dbs_Dsp_Rcd together with LstRcd when a record is displayed.
		/// </summary>
		decimal PrvRcd = 0;
		/// <summary>
		/// Copied from the check state of Check1[1] when a record is displayed (0 unchecked, 1
		/// checked), and reset to 0 for a new record.
		/// </summary>
		int LckEdt = 0;
		/// <summary>
		/// -1 once the routing dialog has returned saved changes for the current record; 0 after a
		/// new record or a display.
		/// </summary>
		int RouGrdChg = 0;
		/// <summary>
		/// Copied from GlobalConstants.PmSave during load.
		/// </summary>
		int FrmSave = 0;

        //CR#48485
        bool mblnHasFormDeleteRights = false;
        //CR#47874
        bool focusOnImportantNotes;
        /// <summary>
        /// Set only for the Canada edition, from the postal code box Text1[20].
        /// </summary>
        bool isZipCodeRequired = false;
        bool sortedEditableGridWithLineNum = false;
        decimal lastNewRecordNumber = 0; //Stores the last new record number. It is needed to decide whether the grid is sorted or not.

        /// <summary>
        /// Guards MyOnLoad so that the Load event and BackgroundLoad together run the setup only
        /// once.
        /// </summary>
        private bool OnLoadRan = false;

        const uint MOUSEEVENTF_LEFTDOWN = 0x0002;
        const uint MOUSEEVENTF_LEFTUP = 0x0004;
        const uint MOUSEEVENTF_RIGHTDOWN = 0x0008;
        const uint MOUSEEVENTF_RIGHTUP = 0x0010;
        const uint WM_PARENTNOTIFY = 0x210;
        const uint WM_LBUTTONDOWN = 0x0201;//A button-down event

        bool isDisplayingRecord = false;

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
        /// <summary>
        /// mouse_event flags: left button down and up (a click).
        /// </summary>
        private enum MouseEventFlags : uint { LEFTDOWN = 0x0002, LEFTUP = 0x0004 }

        /// <summary>
        /// Set to true after a dispatched command when custom fields are docked; while true,
        /// command clicks only run Frm_Nxt_Tab.
        /// </summary>
        bool skipBtnCmd = false;    // flag to indicate whether skip button from command click

        #region Controls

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
        public ToolStripSeparator Mnu_sep;
        public ToolStripMenuItem Mnu_SaveTmpl;
        public ToolStripMenuItem Mnu_Template;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Delete;
        public ToolStripMenuItem Mnu_Copy;
        public ToolStripMenuItem Mnu_Paste;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Routing;
        public ToolStripMenuItem Mnu_OPtions;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        public VbxTextBox Text2;
        private Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private Button _Cmb_Lst_1;
        private VbxCheckBox _Check1_1;
        private VbxTextBox _Text1_14;
        private VbxCheckBox _Check1_2;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public VbxComboBox TrnType;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private Button _Btn_View_1;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_15;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_8;
        private Button _Btn_Sht_0;
        private Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private ToolStripMenuItem Mnu_Attachments;
        public MBToolBar mbToolBar1;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private Panel pnlOptionButtons;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;

        #endregion

        #region defInstance

        static Frm6_11_3 m_vb6FormDefInstance;
        static bool m_InitializingDefInstance;

        #endregion

        /// <summary>
        /// Starts a blank record. The save prompt runs first: Cancel aborts, and Yes saves and then
        /// aborts if IsRecordChanged still reports changes. Any other answer falls through and
        /// discards the edits.
        /// </summary>
        void New_Rcd()
        {
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case (int)MsgBoxResult.Cancel:
                    return;
                case (int)MsgBoxResult.Yes:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            // Redraw stays off while the form and grid are cleared and is turned back on
            // afterwards, so the grid is not repainted row by row.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            // A fresh empty list means F12 field history cannot show changes from the previously
            // displayed record.
            headerHistories = new System.Collections.Generic.List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;
            sortedEditableGridWithLineNum = false;
            ImportantNotes.Visible = false;

            // Custom fields are cleared and their defaults reapplied; a docked custom field screen
            // is shown again for the blank record.
            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }

            // With no saved record there is nothing to delete, so Cut and Delete are off, while
            // Paste and Template are on; Dsp_Rcd sets the reverse.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
            Mnu_Template.Enabled = true;
            LckEdt = 0;
            RouGrd = "";
            RouGrdChg = 0;
            lastNewRecordNumber = 0;

            // Clears shared lookup state in GlobalConstants so that a lookup on the new record
            // starts empty.
            GlobalConstants.JobAct = "";
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            // When Frm6_12 is open, its Text1[1] value prefills Text1[3]. Changes and the custom
            // field flag are then zeroed so this prefill alone does not trigger a save prompt.
            if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Is_Opn("Frm6_12"))
            {
                Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
                Changes = 0;
                _udfMan.Changes = false;
            }
        }

        /// <summary>
        /// Loads record RcdNum through Dbs_Dsp_Rcd. A result of -1 means found, 0 means not found,
        /// and any other value resets to a new record. Routing state is cleared and the grid
        /// position is reset in every case.
        /// </summary>
        void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
        {
            string myWhere = string.Empty;
            int recordCount = 0;
            string strSelect = string.Empty;
            string strSelectPart = string.Empty;
            int vbStatus = -1;
            // myWhere is empty, so the lookup is by RcdNum alone; PrvRcd, LstRcd, Changes and
            // vbStatus may be updated by the call.
            int result = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, myWhere, ref vbStatus);
            switch (result)
            {
                case -1: //Record Found
                    _dropMan.ClearAll();
                    // The drop manager is pointed at the values in Text1[3] and Text1[0], and
                    // custom fields are reloaded for this record so they follow the header.
                    _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), "");
                    _udfMan.ClearAll();
                    _udfMan.Populate(ThsFle, RcdNum);
                    _udfMan.ParentRecordExists = true;
                    if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }
                    // Grid columns come from Grid1.Tag with the line number always first. For
                    // example, a Tag of ",tnmtln.dscrpt" gives "tnmtln.linnum,,tnmtln.dscrpt", and
                    // the Replace turns that into "tnmtln.linnum,tnmtln.dscrpt".
                    strSelectPart = "tnmtln.linnum," + Grid1.Tag;
                    strSelectPart = strSelectPart.Replace(",,", ",");
                    // Ordering by linnum keeps the grid rows in line-number order. ReadGrid fills
                    // Grid1 and Text2 and returns the row count.
                    strSelect = "Select " + strSelectPart + " from tnmtln where recnum = " + RcdNum + " order by tnmtln.linnum";
                    recordCount = DBFunctions.ReadGrid(connection, strSelect, strSelectPart, Grid1, Text2);

                    LckEdt = (int)Check1[1].CheckState;
                    mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                    Mnu_Paste.Enabled = false;
                    Mnu_Template.Enabled = false;
                    // When field history view is on, the change markers are refreshed for the new
                    // record, including on the docked custom field screen if it is visible.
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
                    // A freshly read grid is in line-number order, so this flag starts false
                    // again.
                    sortedEditableGridWithLineNum = false;

                    DisplayImportantNote("");

                    break;
                // The history lists are emptied and notes hidden so nothing from the earlier
                // record remains. A visible docked custom field screen is tied to the number in
                // Text1[0] and marked as having no saved parent.
                case 0: //No Record Found
                    headerHistories = new List<FieldChange>();
                    gridHistories = new List<FieldChange>();
                    ImportantNotes.Visible = false;
                    RefreshCustomFields();
                    _udfMan.ParentRecordExists = false;
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) 
                    {
                        _udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                        ShowCustomFieldsScreen(true, false);
                    }
                    break;
                // Changes is zeroed before New_Rcd so that the reset does not raise a save prompt.
                default:
                    Changes = 0;
                    New_Rcd();
                    break;
            }
            // Pending window messages are processed before the routing state is cleared and the
            // grid position is reset.
            Application.DoEvents();
            RouGrd = "";
            RouGrdChg = 0;
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
        }

        /// <summary>
        /// Puts Text1[0] first in the tab order and into the toolbar's data strip, adds the Save
        /// and Print and custom field buttons, then attaches handlers. It must run only once; each
        /// extra run would attach the handlers again and fire every click twice.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            // Only ToolStripButton items get handlers; separators and other strip items are
            // skipped.
            foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (item is ToolStripButton)
                    item.Click += Btn_Dta_Click;
            }

            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Cmd_Click;
                    item.MouseEnter += Btn_Cmd_MouseEnter;
                    item.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Sends a toolbar command to the same handler as its menu item, chosen by the button name,
        /// so toolbar and menu share one code path. Names not listed do nothing. Frm_Nxt_Tab runs
        /// first even when skipBtnCmd blocks the dispatch.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            if (!skipBtnCmd)
            {
                switch ((eventSender as ToolStripButton).Name)
                {
                    case "btnSave":
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    case "btnSaveAndPrint":
                        Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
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
                // With docked custom fields, later command clicks are stopped from dispatching
                // while skipBtnCmd stays true.
                if (_udfMan.IsBoltedEntryScreen) skipBtnCmd = true;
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
        /// Moves to the first, previous, next or last record, or to one picked by lookup. A
        /// connection is opened for the whole step and disposed when the using block ends.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection dataconnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = 0;
                // Cancel, or a save that leaves changes behind, returns before the data strip is
                // disabled, so nothing needs re-enabling. No discards the edits by zeroing both
                // change flags and starting a new record.
                switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case (int)MsgBoxResult.Cancel:
                        return;
                    case (int)MsgBoxResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                    case (int)MsgBoxResult.No:
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The data strip is disabled while the record loads so its buttons cannot be
                // clicked again in the middle of the load.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch ((eventSender as ToolStripButton).Name)
                {
                    case "btnFirst":
                        RcdNum = DBFunctions.Dbs_Fst_Rcd(dataconnection, ThsFle);
                        break;
                    case "btnPrevious":
                        // Previous and Next step from LstRcd, the record last displayed. Lookup
                        // uses Text1[0] and does not take this connection.
                        RcdNum = DBFunctions.Dbs_Prv_Rcd(dataconnection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        RcdNum = DBFunctions.Dbs_Nxt_Rcd(dataconnection, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        RcdNum = DBFunctions.Dbs_Lst_Rcd(dataconnection, ThsFle);
                        break;
                }
                // A result of 0 means no record was found, and the form is left as it is. Field
                // history view is switched off first so the new record opens without history
                // markers.
                if (RcdNum > 0)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(dataconnection, RcdNum);
                }
            }
            // Runs after the connection has been disposed and re-enables navigation on every path
            // that reached the disable.
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
            // Frm_Nxt_Tab is skipped when the important notes panel is showing.
            if (!ImportantNotes.Visible)
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
        }


        private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
        {
            // The global WndSql is emptied before Grd_Wnd runs; Grd_Wnd may update Changes.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }


        private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
        {
            // The sender's position in Btn_Sht selects the Text1 box with the same index. The
            // field names are built from ThsFle, so for "trnmtl" they become "trnmtl.phsnum" and
            // "trnmtl.jobnum".
            var index = Array.IndexOf(Btn_Sht, eventSender);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(Text1[index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }


        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }


        private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }


        private void Btn_View_Click(object eventSender, EventArgs eventArgs)
        {
            // A button whose Tag names a restricted security action does nothing.
            if (((Control)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
                return;

            int Index = 0;
            Index = Array.IndexOf(Btn_View, eventSender);
            switch (Index)
            {
                // Opens the shared grid dialog on routing rows for this record, where rourec is
                // the value in Text1[0] and routbl is the table name. The current RouGrd and
                // RouGrdChg go in as its starting state.
                case 1: //Routing/Action
                    GlobalConstants.DlgTag = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,_idnum";
                    GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " from routin where routin.rourec = " +
                    ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " And routin.routbl = '" + ThsFle + " '";
                    GlobalConstants.DlgTtl = "Routing";
                    GlobalConstants.DlgEdt = -1;
                    GlobalConstants.HideAuditHistory = true;
                    GlobalConstants.DlgSav = 1;
                    GlobalConstants.DlgRtn = RouGrd;
                    GlobalConstants.SavGrdStr = RouGrdChg;
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    // A nonzero SavGrdStr means the dialog saved routing edits. The global is
                    // reset, the record is marked changed, and the returned text is kept in
                    // RouGrd.
                    if (GlobalConstants.SavGrdStr != 0)
                    {
                        GlobalConstants.SavGrdStr = 0;
                        Changes = -1;
                        RouGrdChg = -1;
                        RouGrd = GlobalConstants.DlgRtn;
                    }
                    break;
            }
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }


        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            // Same pairing as Btn_Sht_Click: the button's index selects the Text1 box, with the
            // same phase and job field names, but it calls Frm_Wnd_Clk.
            var index = Array.IndexOf(Btn_Wnd, eventSender);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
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
        /// Any click marks the record as changed.
        /// </summary>
        private void Check1_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        /// <summary>
        /// State changes made by code also pass through here, so they set Changes to -1 as well.
        /// </summary>
        private void Check1_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_Enter(object eventSender, EventArgs eventArgs)
        {
            var index = Array.IndexOf(Check1, eventSender);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1[index]);
        }


        /// <summary>
        /// While field history view is on, every key is consumed and F12 on a checkbox with
        /// recorded changes opens its history for this record. Otherwise the key goes to
        /// Frm_Chk_Dwn, and the security marker is refreshed when security view is on.
        /// </summary>
        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)(eventArgs.KeyCode);

            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox TheText = (VbxCheckBox)eventSender;
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, TheText.DataField, "Transmittal", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            var index = Array.IndexOf(Check1, eventSender);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1[index], KeyCode);
            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Check1[index]);
            }
        }


        /// <summary>
        /// Frm_Cmb_Prs may change the key code; a result of 0 marks the key as handled, and the
        /// character is then set to the null character.
        /// </summary>
        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }


        private void Cmb_Lst_Click(Object eventSender, EventArgs eventArgs)
        {
            // Only index 1 does anything: it edits the "trmtyp" list that feeds the TrnType combo.
            int Index = System.Array.IndexOf(Cmb_Lst, eventSender);
            switch (Index)
            {
                case 1:
                    ListBoxManager.Lst_Edt_Lst(ref TrnType, "trmtyp", "Transmittal Types");
                    break;
            }
        }

        private void Frm6_11_3_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate of -1 consumes exactly one activation and resets the flag to 0.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            // The docked custom field screen is shown again once, and only when the form is not
            // maximized and there is custom field data. The flag is cleared before the call.
            if (WindowState != FormWindowState.Maximized && (_udfMan.UDFData.Count > 0) && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }
        public void BackgroundLoad()
        {
            MyOnLoad();
        }
        /// <summary>
        /// One-time setup shared by the Load event and BackgroundLoad. ThsFle is set before
        /// Frm_Frm_Lod and the custom field load, which both read it.
        /// </summary>
        private void MyOnLoad()
        {
            if (OnLoadRan)
                return;

            OnLoadRan = true;
            Grid1.Redraw = false;
            ThsFle = "trnmtl";
            // The designer caption is kept so the resize handler can build each window title from
            // it, rather than from a title already changed.
            formBasicCaption = this.Text;
            ConfigureToolBar();
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            _udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(_udfMan);

            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            //Initialize Fonts and Captions for Important Notes
            ImportantNotes.SetFonts();

            FrmSave = GlobalConstants.PmSave;

            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // Supervisors keep the View menu with its history items disabled until Dsp_Rcd shows a
            // record; other users have the View menu removed.
            if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;

            // Every top-level menu gets handlers, after the toolbar has been configured.
            foreach (ToolStripMenuItem mnuMenu in MainMenu1.Items)
            {
                AddMenuItemHandlers(mnuMenu);
            }
            Grid1.Redraw = true;

            // In the Canada edition the postal code box design width is reduced, the state and
            // postal code boxes (Text1[21] and Text1[20]) are adjusted, and isZipCodeRequired is
            // set.
            if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == global::ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                zipTextBoxDesignWidth = zipTextBoxDesignWidth - FormManager.PostalCodeTextBoxSizeReductionForCanada;
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[21], Text1[20]);
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[20]);
            }

            // Setup may have set Changes, so it is zeroed to keep an untouched form from prompting
            // to save.
            Changes = 0;
            StatusBar1.Items[1].Text = string.Empty;
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm6_11_3_Load(Object eventSender, EventArgs eventArgs)
        {
            MyOnLoad();
        }


        private void Frm6_11_3_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            // Only user, Windows shutdown and Task Manager closes ask to save; every other close
            // reason goes ahead without a prompt.
            switch (UnloadMode)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
                    {
                        // Cancel keeps the form open. Yes saves, and the form also stays open if
                        // changes still remain after the save.
                        case (int)MsgBoxResult.Cancel:
                            eventArgs.Cancel = true;
                            return;
                        case (int)MsgBoxResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (IsRecordChanged() != 0)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }


        private void Frm6_11_3_Resize(Object eventSender, EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            // A failure while scrolling the grid is logged, so the rest of the resize still runs
            // and Redraw is always turned back on.
            try
            {
                GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc, "", "");
            }
            Grid1.Redraw = true;

            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;

            // Docked custom fields are closed and undocked when the form is maximized. Otherwise
            // they sit on the form's right edge at the same top. For example, Left 100 and Width
            // 800 give Left 900, and their height is capped at the form's height.
            if (_udfMan.IsBoltedEntryScreen) //Custom Fields are docked
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    if (customFields != null)
                    {
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;
                        if (customFields.Height > this.Height)
                        {
                            customFields.Height = this.Height;
                        }
                    }
                }
            }

            // The title is rebuilt from the saved caption for the new width, font and caption
            // buttons.
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

        }
    }
}
