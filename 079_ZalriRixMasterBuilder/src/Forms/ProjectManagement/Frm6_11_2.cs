/*
 * Runs a data-entry form whose records live in the table named by ThsFle, which MyOnLoad sets to
 * "reqinf". MyOnLoad runs once, from either the Load event or BackgroundLoad. It fills the Status
 * list, wires the toolbar buttons to handlers and loads the form's fields and custom (UDF) data.
 * Toolbar command buttons are sent on to the matching menu handlers. Navigation buttons first
 * offer to save any unsaved changes, then ask DBFunctions for a record number and pass it to
 * Dsp_Rcd, which shows the record and resets the menus, custom fields and routing state. The
 * handlers share the Changes flag (-1 means unsaved edits, 0 means clean), the record numbers
 * passed by reference to DBFunctions, and the _udfMan and customFields objects. Resizing splits
 * the notes area between the two note boxes and narrows or widens the three columns of fields
 * through CompressTheForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BO.ProjectMgmt;
using ZalriRix.MasterBuilder.Models.General;
using ZalriRix.MasterBuilder.UIManagement;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Models.MBField;
using ZalriRix.DataAccess.SqlHelpers;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_2 : VbxForm
	{

        /// <summary>
        /// Set to -1 while the mouse is over a toolbar command button or a Btn_Sht or Btn_Wnd
        /// button, and back to 0 when it leaves.
        /// </summary>
        int LstFcs = 0;
		/// <summary>
		/// Dirty flag: -1 after a checkbox edit or a saved routing-grid change, and 0 once cleared.
		/// DBFunctions and FormManager calls also get it by reference, so they can read or reset
		/// it.
		/// </summary>
		int Changes = 0;
		/// <summary>
		/// Passed by reference to Dbs_Dsp_Rcd, which may update it each time a record is displayed.
		/// </summary>
		decimal PrvRcd = 0;
		/// <summary>
		/// Copied from the state of Check1[3] each time a record is displayed successfully.
		/// </summary>
		int LckEdt = 0;
		/// <summary>
		/// Set to -1 when the routing grid dialog reports a saved change, and to 0 after every
		/// Dsp_Rcd.
		/// </summary>
		int RouGrdChg = 0;
		/// <summary>
		/// Taken from GlobalConstants.PmSave during MyOnLoad.
		/// </summary>
		int FrmSave = 0;
        bool mblnHasFormDeleteRights;
        bool focusOnImportantNotes = false;
        /// <summary>
        /// Only set on the Canadian edition, in MyOnLoad; otherwise it stays false when
        /// CompressTheForm lays out the postal-code label.
        /// </summary>
        bool isZipCodeRequired;
		decimal lastNewRecordNumber;
        /// <summary>
        /// Guards MyOnLoad so that both BackgroundLoad and the Load event can call it, while the
        /// setup (list items, toolbar handlers, menu handlers) runs only once.
        /// </summary>
        bool OnLoadRan = false;
        /// <summary>
        /// While true, the Resize handler returns at once so that layout code does not touch
        /// controls before they exist.
        /// </summary>
        private bool isInitializingComponent;

        private bool isDisplayingRecord;

        #region Constants

        /// <summary>
        /// Win32 flag values for the dwFlags argument of the mouse_event import at the end of the
        /// class, plus two standard window-message numbers.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08; // right button down
        private const int MOUSEEVENTF_RIGHTUP = 0x10; // right button up
        const int WM_PARENTNOTIFY = 0x0210;          // receiving window message
        const int WM_LBUTTONDOWN = 0x0201;

        #endregion

        /// <summary>
        /// While true, Btn_Cmd_Click still moves the tab focus but sends no command. It is set
        /// after each command on a bolted custom-field entry screen.
        /// </summary>
        private bool skipBtnCmd;

		#region "Upgrade Support "
        private static Frm6_11_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

		#endregion
		#region "Windows Form Designer generated code "
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripSeparator Mnu_sep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Routing;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_23;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_6;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_5;
        private System.Windows.Forms.Button _Cmb_Lst_5;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox RFITyp;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_4;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Status;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.WpfTextBox _TextNote_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.WpfTextBox _TextNote_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_22;
        private System.Windows.Forms.Button _Btn_View_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_24;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.Label _Label2_1;
        private System.Windows.Forms.Label _Label2_0;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel vbxPanel1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel pnlOptionButtons;
        private ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
        public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;
		#endregion

		/// <summary>
		/// Shows record RcdNum and then brings the menus, toolbar, custom fields and routing state
		/// in line with the result of Dbs_Dsp_Rcd. A result of -1 is handled as a loaded record, 0
		/// as an empty form for a record that does not exist yet, and any other value resets the
		/// form through Mnu_New_Click.
		/// </summary>
		private void Dsp_Rcd(decimal RcdNum)
		{
            using(Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string columns = string.Empty;

                int retVal = -1;
                // PrvRcd, LstRcd and Changes go by reference, so the call can update the
                // last-record position and the dirty flag that Btn_Dta_Click later uses for
                // Previous/Next.
                int result = DBFunctions.Dbs_Dsp_Rcd(conn, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, columns, ref retVal);

                if (result == -1)
                {
                    // This must come after Dbs_Dsp_Rcd, because the parent values are read from
                    // Text1[3], Text1[0] and Text1[5], which now hold the newly displayed record.
                    _dropMan.ClearAll();
                    //update the parent owner
                    _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[5].Text.Trim());
                    
                    // Clearing before Populate keeps custom-field values from the previously shown
                    // record from carrying over to this one.
                    _udfMan.ClearAll();
                    _udfMan.Populate(ThsFle, RcdNum);
                    _udfMan.ParentRecordExists = true;


                    // A docked custom-field screen opens on its own only when this record actually
                    // has custom-field data.
                    if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }

                    // CheckState converts to 0 for Unchecked, 1 for Checked and 2 for
                    // Indeterminate.
                    LckEdt = Convert.ToInt32(Check1[3].CheckState);
                    // A stored record can be deleted but not pasted over or templated, so Delete
                    // is enabled and Paste and Template are disabled, on both the toolbar and the
                    // menu.
                    mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                    Mnu_Paste.Enabled = false;
                    Mnu_Template.Enabled = false;

                    //Update the Field History indicators if we are currently displaying Field History for this screen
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

                    DisplayImportantNote("");
                }
                else if (result == 0)
                {
                    // An empty history list means that F12 history lookups find nothing for a
                    // record that is not stored.
                    headerHistories = new List<FieldChange>();
                    RefreshCustomFields();
                    _udfMan.ParentRecordExists = false;
                    ImportantNotes.Visible = false;
                    
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        // The docked custom-field screen is pointed at the record number typed in
                        // Text1[0], so its entries attach to the record once it is saved.
                        _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                        ShowCustomFieldsScreen(true, false);
                    }
                }
                else
                {
                    // The dirty flag is cleared before the form is reset, so the reset does not
                    // treat the failed display as unsaved work.
                    Changes = 0;
                    Mnu_New_Click("Dsp_Rcd", EventArgs.Empty);
                }

                // This runs for every result, so routing-grid edits never carry over from one
                // record to the next.
                RouGrd = ""; //clear previous Routing grid values first
                RouGrdChg = 0;
            }
		}

        /// <summary>
        /// Adds the Save-and-Print and User-Defined-Fields buttons, then attaches click handlers to
        /// every ToolStripButton on the two toolbar strips. The buttons must be added before the
        /// loops so they get handlers too. Items of other kinds, such as separators, are skipped.
        /// Each run adds handlers again, so it depends on MyOnLoad's once-only guard.
        /// </summary>
        private void ConfigureToolBar()
        {
            this.Text1[0].TabIndex = 0;
            this.mbToolBar1.ShowDataControl(this.Text1[0]);
            this.mbToolBar1.AddCommandButton(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            this.mbToolBar1.AddCommandButton(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            foreach (System.Windows.Forms.ToolStripItem item in this.mbToolBar1.toolStrip_DataControl.Items)
            {
                if (item is System.Windows.Forms.ToolStripButton)
                {
                    item.Click += this.Btn_Dta_Click;
                }
            }
            foreach (System.Windows.Forms.ToolStripItem item in this.mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is System.Windows.Forms.ToolStripButton)
                {
                    item.Click += this.Btn_Cmd_Click;
                    item.MouseEnter += this.Btn_Cmd_MouseEnter;
                    item.MouseLeave += this.Btn_Cmd_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Sends each toolbar command to its menu handler by button name, passing the menu item as
        /// the sender so the handler sees the same sender as a menu click. Names with no case do
        /// nothing. The cast is safe only because ConfigureToolBar attaches this handler to
        /// ToolStripButton items alone.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            if (!this.skipBtnCmd)
            {
                switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
                {
                    case "btnSave":
                        this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        break;
                    case "btnSaveAndPrint":
                        Mnu_SavePrint_Click(this.Mnu_SavePrint, eventArgs);
                        break;
                    case "btnNew":
                        this.Mnu_New_Click(this.Mnu_New, eventArgs);
                        break;
                    case "btnRecall":
                        this.Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
                        break;
                    case "btnFind":
                        this.Mnu_Find_Click(this.Mnu_Find, eventArgs);
                        break;
                    case "btnAttachments":
                        this.Mnu_Attachments_Click(this.Mnu_Attachments, eventArgs);
                        break;
                    case "btnCut":
                        this.Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
                        break;
                    case "btnCopy":
                        this.Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
                        break;
                    case "btnPaste":
                        this.Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
                        break;
                    case "btnUserDefinedFields":
                        this.Mnu_UserDefinedFields_Click(this.Mnu_UserDefinedFields, eventArgs);
                        break;
                    case "btnNotes":
                        this.Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
                        break;
                    case "btnPrint":
                        this.Mnu_Print_Click(this.Mnu_Print, eventArgs);
                        break;
                }

                // On a bolted entry screen, the first command blocks all later ones by setting
                // skipBtnCmd.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    this.skipBtnCmd = true;
                }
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
        /// Moves to another record. It first offers to save unsaved changes, then asks DBFunctions
        /// for the target record number and displays it. Results 2, 6 and 7 from Frm_Ext_Msg are
        /// handled as cancel, yes and no, the Win32 IDCANCEL, IDYES and IDNO values. Any other
        /// result goes straight to navigation.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal N = 0;

                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2:
                        return; //User pressed cancel
                    case 6:
                        //saves the changes BEFORE moving
                        Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        // A save that still leaves the record changed stops the move, so the
                        // unsaved edits are not lost by switching records.
                        if (IsRecordChanged() != 0)
                            return; //The user cancelled a rename message during a check by reference save
                        break;
                    case 7:
                        // For "no", both the form's flag and the custom-field flag are cleared
                        // before the reset, so the discarded edits are not reported again.
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The navigation strip stays disabled while the lookup runs, and is re-enabled
                // below whether or not a record was found.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        N = DBFunctions.Dbs_Fst_Rcd(conn, ThsFle);
                        break;
                    case "btnPrevious":
                        N = DBFunctions.Dbs_Prv_Rcd(conn, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        N = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        N = DBFunctions.Dbs_Nxt_Rcd(conn, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        N = DBFunctions.Dbs_Lst_Rcd(conn, ThsFle);
                        break;
                }

                // A result of 0 or less means no record was found, and the current display is left
                // as it is.
                if (N > 0)
                {
                    //Turn off Field History when going to a different record
                    Mnu_ViewFieldHistory.Checked = false;
                    // Field history is turned off before Dsp_Rcd, so the new record does not show
                    // the old record's history indicators.
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(N);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                if (!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }


        /// <summary>
        /// Uses the position of the clicked button in Btn_Sht to choose the Text1 box with the same
        /// index. With ThsFle set to "reqinf", the column names passed are "reqinf.phsnum" and
        /// "reqinf.jobnum".
        /// </summary>
        private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
        {                   
            {
                var withBlock = Text1;
                SMB.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(withBlock[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
            }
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
        /// Opens a grid dialog for the routing entries of the current record. Only the button at
        /// index 2 does this; for other indexes it only toggles the button's Enabled state. If the
        /// button's Tag names a restricted action, it returns before anything else runs.
        /// </summary>
        private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
        {
            if (((System.Windows.Forms.Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString()))
                return;
            
            int Index = Array.IndexOf(Btn_View, eventSender);

            if (Index == 2)
            {
                // The dialog takes its setup from shared GlobalConstants fields: the column list,
                // the query filtered by the record number in Text1[0] and by ThsFle, and the
                // title.
                GlobalConstants.DlgTag = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,_idnum";
                GlobalConstants.DlgTxt = "Select routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt from routin where routin.rourec = " + MBString.Str_Num_Val(Text1[0].Text) + " And routin.routbl = '" + ThsFle + " '";
                GlobalConstants.DlgTtl = "Routing";

                GlobalConstants.DlgEdt = -1;
                GlobalConstants.DlgSav = 1;
                GlobalConstants.HideAuditHistory = true;

                // Unsaved grid edits are passed back in through DlgRtn and SavGrdStr, so reopening
                // the grid before saving shows them again.
                GlobalConstants.DlgRtn = RouGrd;
                GlobalConstants.SavGrdStr = RouGrdChg;

                FormManager.Frm_Shw_Frm(null, 1, "GridForm"); //show the routing grid

                // A nonzero SavGrdStr after the dialog means the grid was changed. The returned
                // text is kept in RouGrd, the record is marked dirty, and the global is reset so
                // the next dialog does not read a stale value.
                if (GlobalConstants.SavGrdStr != 0)
                {
                    GlobalConstants.SavGrdStr = 0;
                    Changes = -1;
                    RouGrdChg = -1;
                    RouGrd = GlobalConstants.DlgRtn;
                }
            }

            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

		/// <summary>
		/// Like Btn_Sht_Click: the index of the button in Btn_Wnd picks the Text1 box of the same
		/// index, and the same phase and job column names are passed.
		/// </summary>
		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{           
            {
                var withBlock = Text1;
                FormManager.Frm_Wnd_Clk(withBlock[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
            }
		}

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

		/// <summary>
		/// Any checkbox click marks the record as having unsaved changes.
		/// </summary>
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

        /// <summary>
        /// CheckStateChanged also fires for keyboard and programmatic changes, so sending it here
        /// marks those as edits too.
        /// </summary>
        private void Check1_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			{
				var withBlock = Check1;
                FormManager.Frm_Cmb_Gfc(withBlock[Array.IndexOf(Check1, eventSender)]);
			}
		}

        /// <summary>
        /// In field-history mode, every key is swallowed so the checkbox cannot be edited, and F12
        /// opens the change history when the box has any. Otherwise the key goes to FormManager,
        /// and the security indicator is refreshed if security view is on.
        /// </summary>
        private void Check1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            {
                var withBlock = Check1;
                int KeyCode = (int)eventArgs.KeyCode;

                if (IsShowingFieldHistory)
                {
                    if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                    {
                        VbxCheckBox cb = (VbxCheckBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, cb.DataField, "Request for Information", Text1[0].Text, this);
                    }
                    eventArgs.Handled = true;
                    return;
                }

                FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);

                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
                }
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite or zero the key code. Zero marks the key handled, and the
        /// result, possibly '\0', is written back to KeyChar.
        /// </summary>
        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs( ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Opens the editor for the "rfityp" list. The combo box goes by reference so the
            // editor can refresh its items.
            ListBoxManager.Lst_Edt_Lst(ref RFITyp, "rfityp", "RFI Types"); //RFI Types
		}

        /// <summary>
        /// A public way to run the one-time setup without the Load event. A later Load then finds
        /// OnLoadRan set and does nothing.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        /// <summary>
        /// The one-time setup. ThsFle must be set before Frm_Frm_Lod and the UDF population, which
        /// both read it.
        /// </summary>
        private void MyOnLoad()
        {

            if (OnLoadRan)
                return;
            OnLoadRan = true;

            // The leading number on each status entry follows its position in the list: item 0 is
            // "1 - Open", item 3 is "4 - Void".
            Status.Items.Add("1 - Open");
            Status.Items.Add("2 - Submitted");
            Status.Items.Add("3 - Returned");
			Status.Items.Add("4 - Void");

            ThsFle = "reqinf";
            // The design-time caption is saved before any resize, because the Resize handler
            // replaces Text with a title built from formBasicCaption.
            formBasicCaption = Text;

            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            //Set the dynamic height for the Question description box
            TextNote[1].MinimumSize = new Size(0, (int)(TextNote[1].MinimumSize.Height * GlobalConstants.dpiFactor));
            TextNote[1].Width = vbxPanel1.Left - TextNote[1].Left - (int)(20 * GlobalConstants.dpiFactor);

            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            //Get the Fonts
            ImportantNotes.SetFonts();

            // Supervisors keep the View menu, but its history items stay disabled until Dsp_Rcd
            // displays a record. Other users lose the View menu entirely.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr) == true)
            {
                this.Mnu_ViewRecordHistory.Enabled = false;
                this.Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Delete stays off until a stored record is displayed, because Dsp_Rcd is what enables
            // it.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;

            //Add our event handlers for menu item selection below
            foreach (ToolStripMenuItem topLevelMenu in MainMenu1.Items)
            {
                AddMenuItemHandlers(topLevelMenu);
            }

            //set the length of text boxes that can have longer zip codes if the database is in Canada
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // The zip width is reduced before the forced resize below, so CompressTheForm's
                // first layout already uses the narrower postal-code box.
                zipTextBoxDesignWidth = zipTextBoxDesignWidth - FormManager.PostalCodeTextBoxSizeReductionForCanada;
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[21], Text1[23]);
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[23]);
            }

            // Forces one pass through the resize layout, so fields and note boxes fit the current
            // size before the form is shown.
            OnSizeChanged(EventArgs.Empty);
            // Setup may have fired change handlers such as CheckStateChanged; clearing here keeps
            // a freshly loaded form from being reported as having unsaved changes.
            Changes = 0;
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm6_11_2_Load(Object eventSender, EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// Only user, Windows-shutdown and Task Manager closes ask about unsaved changes; other
        /// close reasons go ahead without a prompt. Cancel keeps the form open, and so does a save
        /// after which the record still shows as changed.
        /// </summary>
        private void Frm6_11_2_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            {
                var withBlock = Text1;
                System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;
                switch (Cancel)
                {
                    case System.Windows.Forms.CloseReason.WindowsShutDown:
                    case System.Windows.Forms.CloseReason.UserClosing:
                    case System.Windows.Forms.CloseReason.TaskManagerClosing:
                        switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                        {
                            case 2:     // cancel out
                                eventArgs.Cancel = true;
                                break;
                            case 6:		// yes
                                this.Mnu_Save_Click(Mnu_Save, eventArgs);
                                if (IsRecordChanged() != 0)
                                {
                                    eventArgs.Cancel = true;
                                }
                                break;
                            default:	// no
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Splits the height between the top of TextNote[1] and Frame_Total across the two note
        /// boxes. For example, with a gap c of 400 and dpiFactor 1, TextNote[1] gets 400/2-12 =
        /// 188. Label2[1] is placed 27 pixels below it, and TextNote[2] starts 24 pixels below it
        /// and fills down to 8 pixels above Frame_Total. Layout errors are logged and the rest of
        /// the handler still runs.
        /// </summary>
        private void Frm6_11_2_Resize(Object eventSender, EventArgs eventArgs)
        {
            if (isInitializingComponent)
                return;
            

            int c = 0;

            try
            {
                c = Frame_Total.Top - TextNote[1].Top;
                TextNote[1].Height = (c / 2) - (int)(12 * GlobalConstants.dpiFactor);
                Label2[1].Top = TextNote[1].Bottom + (int)(27 * GlobalConstants.dpiFactor);
                TextNote[2].Top = TextNote[1].Bottom + (int)(24 * GlobalConstants.dpiFactor);
                TextNote[2].Height = Frame_Total.Top - TextNote[2].Top - (int)(8 * GlobalConstants.dpiFactor);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }

            CompressTheForm();

            _udfMan.IsParentMaximized = WindowState == System.Windows.Forms.FormWindowState.Maximized;

            // On a bolted entry screen, maximizing closes the docked custom-field window and
            // records that it is no longer docked. Otherwise the window is kept flush with the
            // right edge and top of this form and no taller than it.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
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
                        customFields.Left = Left + Width;
                        customFields.Top = Top;
                        if (customFields.Height > this.Height)
                            customFields.Height = this.Height;
                        
                    }
                }
            }

            // The title is rebuilt from formBasicCaption to fit the new width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Spreads the width lost or gained against the design width evenly over three columns of
        /// fields. For example, with design width 1200 and current width 1050, WidthOffset is 150
        /// and ResizeFactor is 50, so a 200-pixel box becomes 150. A form wider than the design
        /// gives a negative offset, and the boxes grow. Integer division drops remainders: an
        /// offset of 100 gives 33.
        /// </summary>
        private void CompressTheForm()
        {
            int WidthOffset = formDesignWidth - this.Width;
            int MaxEntries = 3;

            int ResizeFactor = WidthOffset/MaxEntries;

            Text1[3].Width = textBoxDesignWidth - ResizeFactor;
            Text1[8].Width = textBoxDesignWidth - ResizeFactor;
            Text1[5].Width = textBoxDesignWidth - ResizeFactor;
            Text1[19].Width = textBoxDesignWidth - ResizeFactor;
            Text1[7].Width = textBoxDesignWidth - ResizeFactor;
            Text1[17].Width = textBoxDesignWidth - ResizeFactor;
            Text1[18].Width = textBoxDesignWidth - ResizeFactor;
            Text1[22].Width = textBoxDesignWidth - ResizeFactor;
            Text1[6].Width = textBoxDesignWidth - ResizeFactor;
            Text1[10].Width = textBoxDesignWidth - ResizeFactor;
            Text1[13].Width = textBoxDesignWidth - ResizeFactor;
            Text1[14].Width = textBoxDesignWidth - ResizeFactor;
            Text1[12].Width = textBoxDesignWidth - ResizeFactor;
            Text1[23].Width = zipTextBoxDesignWidth - ResizeFactor;

            Status.Width = mediumTextBoxDesignWidth - ResizeFactor;
            RFITyp.Width = mediumTextBoxDesignWidth - ResizeFactor;
            Text1[11].Width = mediumTextBoxDesignWidth - ResizeFactor;
            Text1[20].Width = mediumTextBoxDesignWidth - ResizeFactor;
            Text1[4].Width = mediumTextBoxDesignWidth - ResizeFactor;
            Text1[24].Width = mediumTextBoxDesignWidth - ResizeFactor;
            Text1[25].Width = mediumTextBoxDesignWidth - ResizeFactor;
            Text1[9].Width = mediumTextBoxDesignWidth - ResizeFactor;

            // Widths are set before positions, because each column's Left comes from the right
            // edge of a box in the previous column.
            int textLeft = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;
            Text1[22].Left = textLeft;
            Text1[6].Left = textLeft;
            Text1[10].Left = textLeft;
            Text1[13].Left = textLeft;
            Text1[14].Left = textLeft;
            Text1[12].Left = textLeft;
            Text1[21].Left = textLeft;
            // This must follow the Left assignment of Text1[12]: the zip box is right-aligned to
            // the right edge of Text1[12].
            Text1[23].Left = Text1[12].Right - Text1[23].Width;
            
			Check1[4].Left = textLeft + 1;
			Check1[3].Left = Text1[23].Left + 1;
            FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[23], isZipCodeRequired);

            int mediumTextLeft = Text1[22].Left + Text1[22].Width + spaceBeforeColumnThree;
            Status.Left = mediumTextLeft;
            RFITyp.Left = mediumTextLeft;
            Text1[11].Left = mediumTextLeft;
            Text1[20].Left = mediumTextLeft;
            Text1[4].Left = mediumTextLeft;
            Text1[24].Left = mediumTextLeft;
            Text1[25].Left = mediumTextLeft;
            Text1[9].Left = mediumTextLeft;
            // Keeps the list-edit button just to the right of the RFITyp combo box.
            Cmb_Lst[5].Left = RFITyp.Right + 1;
            
        }

        /// <summary>
        /// A SkipActivate value of -1 consumes exactly one activation and resets the flag.
        /// Otherwise a pending custom-field redisplay runs, but only when the form is not
        /// maximized, matching the Resize handler, which closes that window on maximize.
        /// </summary>
        private void Frm6_11_2_Activated(Object eventSender, EventArgs eventArgs)
        {
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            if (WindowState != System.Windows.Forms.FormWindowState.Maximized)
            {
                if (_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
                {
                    _udfMan.RedisplayCustomFieldEntry = false;
                    ShowCustomFieldsScreen(false, true);
                }
            }
        }

        #region Mouse event handling
        /// <summary>
        /// Declares the Win32 user32 mouse_event function, which creates synthetic mouse input from
        /// the MOUSEEVENTF flags and the position and data arguments.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll",
            EntryPoint = "mouse_event",
            CharSet = System.Runtime.InteropServices.CharSet.Auto,
           CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
        #endregion
    }
}
