/*
 * Shows and edits one record of the "submtl" table, with its line items from "sbmtln" in Grid1,
 * and keeps the layout, menus and docked custom-field window in step with it. Start-up runs once,
 * from either the Load event or BackgroundLoad. ConfigureToolBar routes every toolbar button to
 * Btn_Dta_Click (record navigation) or Btn_Cmd_Click (commands). Btn_Cmd_Click forwards each
 * command to the matching menu handler. Navigation, closing and several dialogs share the Changes
 * marker: handlers set it to -1 when something is edited, the unsaved-changes prompt reads it
 * through IsRecordChanged, and it is cleared after a load, a discard or a new record. Dsp_Rcd
 * fills the screen for a record number returned by the DBFunctions navigation calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_4 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region "Stored Globals"
		private bool TextPop = false;
		/// <summary>
		/// Set to -1 while the pointer is over a command, shortcut or lookup button, and back to 0
		/// when it leaves.
		/// </summary>
		private int LstFcs = 0;
		/// <summary>
		/// Dirty marker passed by ref to FormManager, DBFunctions and GridManager. A check-box
		/// click or an accepted routing edit sets it to -1; it is reset to 0 after start-up, on a
		/// "No" answer to the save prompt, and before Dsp_Rcd starts a new record.
		/// </summary>
		private int Changes = 0;
		/// <summary>
		/// Passed by ref to Dbs_Dsp_Rcd together with LstRcd, so the display call can update both
		/// record positions.
		/// </summary>
		private decimal PrvRcd;
		/// <summary>
		/// Copied from the CheckState of Check1[2] each time Dsp_Rcd shows an existing record.
		/// </summary>
		private int LckEdt = 0;

        /// <summary>
        /// Becomes -1 once the routing dialog reports saved changes, and 0 again after each
        /// Dsp_Rcd. It travels with RouGrd, which holds the returned routing grid.
        /// </summary>
        private int RouGrdChg = 0;
        private int FrmSave = 0;
        bool mblnHasFormDeleteRights = false;
        private bool focusOnImportantNotes = false;
        /// <summary>
        /// Only computed for the Canada edition in MyOnLoad; CompressTheForm passes it on when it
        /// resizes the zip-code label.
        /// </summary>
        private bool isZipCodeRequired = false;
		/// <summary>
		/// Reset to false whenever an existing record is displayed.
		/// </summary>
		private bool sortedEditableGridWithLineNum = false;

        #endregion

        private decimal lastNewRecordNumber = 0;

        /// <summary>
        /// Guard that keeps MyOnLoad from running a second time when both the Load event and
        /// BackgroundLoad reach it.
        /// </summary>
        private bool OnLoadRan = false;
        private bool isDisplayingRecord = false;

        private const int MOUSEEVENTF_LEFTDOWN = 2;
        private const int MOUSEEVENTF_LEFTUP = 4;
        private const int MOUSEEVENTF_RIGHTDOWN = 8;
        private const int MOUSEEVENTF_RIGHTUP = 16;
        private const int WM_PARENTNOTIFY = 528;
        private const int WM_LBUTTONDOWN = 513;

        /// <summary>
        /// Btn_Cmd_Click sets this after a dispatched command when the custom-field screen is
        /// docked. While it is true, toolbar command clicks only advance the tab focus and run no
        /// command.
        /// </summary>
        private bool skipBtnCmd = false;

        private static Frm6_11_4 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        #region "Controls"

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_Sep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Routing;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private VbxTextBox _Text1_22;
        public VbxTextBox Text2;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private System.Windows.Forms.Button _Cmb_Lst_1;
        private VbxCheckBox _Check1_2;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_13;
        private VbxCheckBox _Check1_1;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public VbxComboBox SubType;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private System.Windows.Forms.Button _Btn_View_1;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_15;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.Panel pnlOptionButtons;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;

        #endregion

        /// <summary>
        /// P/Invoke declaration of the Win32 mouse_event function from user32, which synthesizes
        /// mouse input; the MOUSEEVENTF_ constants above are flag values for its first argument.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        #region "Frm6_11_4_Load to MyOnLoad"
        /// <summary>
        /// Both this event and BackgroundLoad lead to MyOnLoad; whichever comes second returns at
        /// once because of OnLoadRan.
        /// </summary>
        private void Frm6_11_4_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            MyOnLoad();
		}

		///';';';' Called when parent screen is fully visible
		public void BackgroundLoad()
		{
            // May run before or after the Load event; MyOnLoad's guard makes the later call a
            // no-op.
            MyOnLoad();
		}

		/// <summary>
		/// One-time set-up, in this order: toolbar, generic form load, custom fields, notes fonts,
		/// rights, menus, Canada layout. Changes is cleared last, so edits made during set-up do
		/// not count as user edits.
		/// </summary>
		private void MyOnLoad()
		{
            if (OnLoadRan)
            {
                return;
            }
            OnLoadRan = true;

            // Redraw stays off for the whole set-up and is turned back on only after the menus are
            // wired.
            Grid1.Redraw = false;

			// This table key drives Frm_Frm_Lod, custom-field population and every navigation and
			// display query on the form.
			ThsFle = "submtl";
            formBasicCaption = this.Text;

            ConfigureToolBar();

            // Changes is passed by ref and may be altered here, which is one reason it is forced
            // back to 0 near the end of set-up.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            // Custom fields are loaded for the record number parsed from Text1[0], the
            // record-number box hosted in the toolbar.
            _udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(_udfMan);

            // Decides whether custom fields appear in a docked window beside the form; Resize,
            // Activated and Dsp_Rcd all branch on this flag.
            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            ImportantNotes.SetFonts();

            // ISO code
            FrmSave = GlobalConstants.PmSave;

            // ISO code to check whether the user is having delete rights or not.
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // Supervisors keep the View menu, but its history items stay disabled until Dsp_Rcd
            // shows a record. Other users lose the View menu entirely.
            if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Delete is off until a record is on screen; Dsp_Rcd turns it on.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;

            // Each top-level menu item is cast to ToolStripMenuItem by the foreach, so every
            // top-level entry must be one.
            foreach (ToolStripMenuItem topMenu in MainMenu1.Items)
            {
                AddMenuItemHandlers(topMenu);
            }

            Grid1.Redraw = true;

            // zipTextBoxDesignWidth is reduced here, before CompressTheForm uses it on the first
            // Resize, so the narrower zip box holds through every later layout pass.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.CanadaSB)
            {
                zipTextBoxDesignWidth -= FormManager.PostalCodeTextBoxSizeReductionForCanada;
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[21], Text1[20]);

                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[20]);
            }

            // Clears any change marks left by the load steps above, so a newly opened form does
            // not prompt to save.
            Changes = 0;

            // Clears the second status-bar panel.
            StatusBar1.Items[1].Text = string.Empty;
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        #endregion

        #region "Dsp_Rcd"

        ///';';';' **********************************************************************
        ///';';';' Description : This sub procedure loads the selected record on screen
        ///';';'                 with the respective data values from the selected row.
        ///';';';' **********************************************************************
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
		{
			// Passed empty to Dbs_Dsp_Rcd, which therefore gets no field name to refocus.
			string LstFcsTag = string.Empty;
			int Recordcount = 0;
			string tsql = string.Empty;
			string gridTag = string.Empty;
			int returncode = -1;

			// The result picks one of three paths. A value of -1 means an existing record was
			// loaded and the rest of the screen is filled in. A value of 0 resets the histories
			// and custom fields. Any other value starts a new record.
			Recordcount = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, LstFcsTag, ref returncode);

			if (Recordcount == -1)
			{
				// Runs after Dbs_Dsp_Rcd so that Text1[3], Text1[0] and Text1[14] already hold the
				// loaded record's values when they are read here.
				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[14].Text.Trim());

				_udfMan.ClearAll();
				// Custom fields are cleared and then refilled for RcdNum, so values from the
				// previous record cannot carry over.
				_udfMan.Populate(ThsFle, RcdNum);

				_udfMan.ParentRecordExists = true;

				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}

				// Reconstructs the data for the grid(s).
				gridTag = ("sbmtln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
				// Reads every line of this record in line-number order; the same gridTag string
				// tells ReadGrid which columns to fill.
				tsql = "Select " + gridTag + " from sbmtln where recnum = " + RcdNum.ToString() + " order by sbmtln.linnum";
				Recordcount = DBFunctions.ReadGrid(connection, tsql, gridTag, Grid1, Text2);

                LckEdt = (int)Check1[2].CheckState;

                // With a record loaded, Delete is enabled, while Paste and Template are disabled.
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                Mnu_Delete.Enabled = true;

                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;
                Mnu_Template.Enabled = false;

                // If field-history view is on, its markers are redrawn for the new record, and for
                // the docked custom-field window too when it is showing.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();

                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }

                // History items become usable only once a record exists; MyOnLoad left them
                // disabled for supervisors.
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

				sortedEditableGridWithLineNum = false;

				DisplayImportantNote("");
			}
			else if (Recordcount == 0)
			{
				// Fresh, empty history lists, so the next field-history view shows nothing from
				// the previous record.
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();

				RefreshCustomFields();

				_udfMan.ParentRecordExists = false;

				ImportantNotes.Visible = false;

			    // The docked custom-field window is re-pointed at the record number now in
			    // Text1[0] before it is shown again.
			    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			    {
			        _udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			        ShowCustomFieldsScreen(true, false);
			    }
            }
			else
			{
				// Cleared first so that New_Rcd starts without an unsaved-changes state.
				Changes = 0;
				New_Rcd();
			}

			// Lets pending window messages run before the grid editor is positioned.
			Application.DoEvents();

			// Routing data is reset on all three paths, so a routing grid from the last record is
			// never saved with this one.
			RouGrd = "";
			RouGrdChg = 0;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
		}

        #endregion

        #region "ConfigureToolBar"
        
        /// <summary>
        /// Text1[0] is hosted in the data toolbar with tab index 0. The two extra buttons are added
        /// before the handler loops, so they are wired like the rest.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave",
                            MBToolBar.InsertRelation.InsertAfter);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments",
                            MBToolBar.InsertRelation.InsertBefore);
            
            // Only ToolStripButton items get a handler; separators and the hosted text box are
            // skipped.
            foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Dta_Click;
                }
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

        #endregion

        #region "Btn_Cmd_Click"

        /// <summary>
        /// The tab move runs on every click, even when skipBtnCmd stops the dispatch. Button names
        /// are mapped to menu handlers, and an unknown name does nothing.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            if (!skipBtnCmd)
            {
                switch (((ToolStripButton)eventSender).Name)
			    {
				    case "btnSave" : 
					    Mnu_Save_Click(Mnu_Save, eventArgs); 
					    break;
                    case "btnSaveAndPrint" :
					    Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs); 
					    break;
				    // New calls New_Rcd directly, not Mnu_New_Click.
				    case "btnNew" : 
					    New_Rcd(); 
					    break;
				    case "btnRecall" : 
					    Mnu_Recall_Click(Mnu_Recall, eventArgs); 
					    break;
				    case "btnFind" : 
					    Mnu_Find_Click(Mnu_Find, eventArgs); 
					    break;
                    case "btnAttachments":
					    Mnu_Attachments_Click(Mnu_Attachments, eventArgs); 
					    break;
				    case "btnCut" : 
					    Mnu_Delete_Click(Mnu_Delete, eventArgs); 
					    break;
				    case "btnCopy" : 
					    Mnu_Copy_Click(Mnu_Copy, eventArgs); 
					    break;
				    case "btnPaste" : 
					    Mnu_Paste_Click(Mnu_Paste, eventArgs); 
					    break;
                    case "btnUserDefinedFields":
                        Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                        break;
                    case "btnNotes" : 
					    Mnu_Notes_Click(Mnu_Notes, eventArgs); 
					    break;
				    case "btnPrint" : 
					    Mnu_Print_Click(Mnu_Print, eventArgs); 
					    break;
			    }

                // After the first dispatched command with a docked custom-field screen, later
                // command clicks are skipped.
                if(_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
            }

		}

        #endregion

        #region "Btn_Cmd_MouseEnter"

        private void Btn_Cmd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        #endregion

        #region "Btn_Cmd_MouseLeave"

        private void Btn_Cmd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        #endregion

        #region "Btn_Dta_Click"

        ///';';';' *****************************************************************************************************
        ///';';';' Description : This subprocedure handles thet event when the user click on
        ///';';';'                  the trasfer data always the form navigation button.
        ///';';';' *****************************************************************************************************
        private void Btn_Dta_Click(object eventSender, System.EventArgs eventArgs)
        {
            // The connection opened for this click is disposed when the using block ends, even on
            // an early return.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal retVal = 0;
                int response = 0;

                // Cancel stops navigation. Yes saves, then stops if the record still shows
                // changes. No discards the edits and runs the New handler. Any other response goes
                // straight on to navigate.
                response = FormManager.Frm_Ext_Msg(IsRecordChanged());
                switch (response)
                {
                    //cancel
                    case (int)DialogResult.Cancel:
                        return;

                    case (int)DialogResult.Yes:
                        //If user selected Save, save the record and
                        Mnu_Save_Click(Mnu_Save, eventArgs);

                        //if something is wrong (determined by "changes" = true)
                        //then don't do anything else
                        if (IsRecordChanged() != 0)
                            return;
                        break;

                    case (int)DialogResult.No:
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The navigation buttons stay disabled while the next record is looked up and
                // displayed, and are re-enabled below.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        retVal = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;

                    case "btnPrevious":
                        retVal = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;

                    // Lookup asks through the Text1[0] box instead of the open connection.
                    case "btnLookup":
                        retVal = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;

                    case "btnNext":
                        retVal = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;

                    case "btnLast":
                        retVal = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }

                // Only a positive record number is displayed; 0 or a negative value leaves the
                // current screen as it is. Field-history view is switched off before the new
                // record appears.
                if (retVal > 0)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;

                    Dsp_Rcd(connection, retVal);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                // Focus is advanced only when the important-notes panel is hidden, so a shown note
                // keeps focus.
                if (!ImportantNotes.Visible)
                    FormManager.Frm_Nxt_Tab(this);
            }
        }

        #endregion

        #region "Btn_Gtx_Click"

        private void Btn_Gtx_Click(object eventSender, System.EventArgs eventArgs)
        {
            // WndSql is cleared before the grid lookup window opens, so no earlier query is
            // reused.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        #endregion

        #region "Btn_Sht_*"

        private void Btn_Sht_Click(object eventSender, System.EventArgs eventArgs)
        {
            // The sender must be in Btn_Sht; otherwise IndexOf gives -1 and indexing Text1 throws.
            // The button's index picks the Text1 box with the same index.
            int Index = System.Array.IndexOf(Btn_Sht, eventSender);

            FormManager.Frm_Sht_Clk(Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Sht_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        #endregion

        #region "Btn_View_Click"

        private void Btn_View_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // A control whose Tag names a restricted action does nothing.
            if (eventSender is Control && ((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
            {
                return;
            }

            int Index;
            Index = System.Array.IndexOf(Btn_View, eventSender);

            if (Index == 1)
            {
                // The GridForm dialog gets its columns, query, title, edit and save settings and
                // the current routing grid through these globals, all set before it is shown.
                GlobalConstants.DlgTag = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt";
                GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " from routin where routin.rourec = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " And routin.routbl = '" + ThsFle + " '";
                GlobalConstants.DlgTtl = "Routing";
                GlobalConstants.DlgEdt = -1;
                GlobalConstants.HideAuditHistory = true;
                GlobalConstants.DlgSav = 1;
                GlobalConstants.DlgRtn = RouGrd;
                // Seeded with this form's routing-change marker; a nonzero value after the dialog
                // means routing was saved.
                GlobalConstants.SavGrdStr = RouGrdChg;

                FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                // The returned grid is adopted, and both the form and the routing are marked
                // changed. SavGrdStr is reset so later readers start from 0.
                if (GlobalConstants.SavGrdStr != 0)
                {
                    GlobalConstants.SavGrdStr = 0;
                    Changes = -1;
                    RouGrdChg = -1;
                    RouGrd = GlobalConstants.DlgRtn;
                }
            }

            Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        #endregion

        #region "Btn_Wnd_*"

        private void Btn_Wnd_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Same index rule as Btn_Sht_Click: the button's position in Btn_Wnd picks the
            // matching Text1 box.
            int Index = System.Array.IndexOf(Btn_Wnd, eventSender);

            FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Wnd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        #endregion

        #region "Form Size Handling"

        /// <summary>
        /// Grid scrolling errors are logged and swallowed, so Redraw is always turned back on and
        /// the layout still runs.
        /// </summary>
        private void Frm6_11_4_Resize(object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            try
            {
                GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
            Grid1.Redraw = true;

            CompressTheForm();

            // When maximized, the docked custom-field window is closed and docking is saved as
            // off. Otherwise the window is moved to the form's right edge and made no taller than
            // the form.
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (WindowState == FormWindowState.Maximized)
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
            
            // The caption is rebuilt from the base caption saved in MyOnLoad, because its fitted
            // form depends on the new width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Shares the width difference across three columns using integer division. For example, a
        /// design width of 900 and a width of 840 give 60/3 = 20, so each box shrinks by 20; a
        /// width of 960 gives -20, so each box grows by 20. 50/3 truncates to 16.
        /// </summary>
        private void CompressTheForm()
        {
            int difference = formDesignWidth - this.Width;
            int totalSpaces = 3;
            int spaceChange = difference / totalSpaces;

            Text1[14].Width = textBoxDesignWidth - spaceChange;
            Text1[3].Width = textBoxDesignWidth - spaceChange;
            Text1[8].Width = textBoxDesignWidth - spaceChange;
            Text1[19].Width = textBoxDesignWidth - spaceChange;
            Text1[7].Width = textBoxDesignWidth - spaceChange;
            Text1[17].Width = textBoxDesignWidth - spaceChange;
            Text1[18].Width = textBoxDesignWidth - spaceChange;
            Text1[22].Width = textBoxDesignWidth - spaceChange;
            Text1[12].Width = textBoxDesignWidth - spaceChange;
            Text1[1].Width = textBoxDesignWidth - spaceChange;
            Text1[11].Width = textBoxDesignWidth - spaceChange;
            Text1[4].Width = textBoxDesignWidth - spaceChange;
            Text1[2].Width = textBoxDesignWidth - spaceChange;
            Text1[20].Width = zipTextBoxDesignWidth - spaceChange;

            SubType.Width = mediumTextBoxDesignWidth - spaceChange;
            Text1[6].Width = mediumTextBoxDesignWidth - spaceChange;
            Text1[10].Width = mediumTextBoxDesignWidth - spaceChange;
            Text1[5].Width = mediumTextBoxDesignWidth - spaceChange;
            Text1[13].Width = mediumTextBoxDesignWidth - spaceChange;
            Text1[9].Width = mediumTextBoxDesignWidth - spaceChange;

            // Column two starts after column one's resized right edge, and column three after
            // column two's, so the widths must be set before these positions.
            int Column2Left = Text1[14].Left + Text1[14].Width + spaceBeforeColumnTwo;
            Text1[22].Left = Column2Left;
            Text1[12].Left = Column2Left;
            Text1[1].Left = Column2Left;
            Text1[11].Left = Column2Left;
            Text1[4].Left = Column2Left;
            Text1[2].Left = Column2Left;
            Text1[21].Left = Column2Left;
            // The zip box is right-aligned with Text1[2], and its label is resized after that.
            Text1[20].Left = Text1[2].Right - Text1[20].Width;

            FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[20], isZipCodeRequired);

            int Column3Left = Text1[22].Left + Text1[22].Width + spaceBeforeColumnThree;
            SubType.Left = Column3Left;
            Text1[6].Left = Column3Left;
            Text1[10].Left = Column3Left;
            Text1[5].Left = Column3Left;
            Text1[13].Left = Column3Left;
            Text1[9].Left = Column3Left;
            Cmb_Lst[1].Left = SubType.Right + 1;
            Check1[1].Left = Column3Left + 1;

            // Check1[2] goes near Text1[9]'s right edge, but at least 12 scaled pixels right of
            // Check1[1]. With dpiFactor 1, Text1[9].Right 500 and width 80, the candidate is 426;
            // if Check1[1].Right is 430, the minimum is 442, so 442 is used.
            int prevCounterbranchNameRight = Text1[9].Right - Check1[2].Width + (int)(6 * GlobalConstants.dpiFactor);
            if (prevCounterbranchNameRight < (Check1[1].Right + (int)(12 * GlobalConstants.dpiFactor)))
                Check1[2].Left = Check1[1].Right + (int)(12 * GlobalConstants.dpiFactor);
            else
                Check1[2].Left = prevCounterbranchNameRight;
        }

 
        #endregion

        #region "Check1_*"


        private void Check1_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Any check-box change marks the record changed.
            Changes = -1;
        }

        //Click is called only for a mouse click, so support for CheckStateChanged is added
        private void Check1_CheckStateChanged(Object eventSender, System.EventArgs eventArgs)
        {
                Check1_Click(eventSender, eventArgs);
        }

        #endregion

        #region "Check1_Enter"

        private void Check1_Enter(Object eventSender, System.EventArgs eventArgs)
        {
            // The sender is located in the Check1 array, and that element is handed to the focus
            // routine.
            int iIndex = System.Array.IndexOf(Check1, eventSender);

            FormManager.Frm_Cmb_Gfc(Check1[iIndex]);
        }

        #endregion

        #region "Check1_KeyDown"

        ///';';';' *****************************************************************************************************
        ///';';';'  Description : This subprocedure handles the check box's KeyDown events
        ///';';';' *****************************************************************************************************
        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // In field-history mode every key is swallowed. F12 on a box that has history opens
            // its history for this submittal's record number.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox thisControl = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, thisControl.DataField, "Submittal", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            int arrayIndex = System.Array.IndexOf(Check1, eventSender);

            // Normal key handling happens only outside history mode. The security indicator is
            // refreshed only while security view is on.
            FormManager.Frm_Chk_Dwn(Check1[arrayIndex], KeyCode);
            

            if (this.IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[arrayIndex]);
            }
        }

        #endregion

        #region "Check1_KeyPress"

        ///';';';' *****************************************************************************************************
        ///';';';' Description : This subprocedure handles the check box's KeyPress events
        ///';';';' *****************************************************************************************************
        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            // Frm_Cmb_Prs may change the key or zero it; 0 marks the key handled, and the result
            // is written back as the typed character.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        #endregion

        #region "Cmb_Lst_*"

        ///';';';' **********************************************************************
        ///';';';' Description : This subprocdure calls the ListBoxMngr CMD_Lst_Clk
        ///';';';'                 function to make a listbox appear based on
        ///';';';'                 which commandbutton was pressed.
        ///';';';' **********************************************************************
        private void Cmb_Lst_Click(Object eventSender, System.EventArgs eventArgs)
        {
            int Index;
            Index = System.Array.IndexOf(Cmb_Lst, eventSender);

            // Only button index 1 has an action: it opens the editable "smttyp" list for SubType.
            if (Index == 1)
            {
                ListBoxManager.Lst_Edt_Lst(ref SubType, "smttyp", "Submittal Types");
            }
        }

        #endregion

        #region "Frm6_11_4_Activated"

        private void Frm6_11_4_Activated(Object eventSender, System.EventArgs eventArgs)
        {
            // A SkipActivate value of -1 skips exactly one activation and is then reset to 0.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            // The flag is cleared before the custom-field screen is shown again, so it reappears
            // only once per request and never while maximized.
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }

        #endregion

        #region "Frm6_11_4_FormClosing"

        private void Frm6_11_4_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            // Only user, shutdown and Task Manager closes prompt about unsaved changes; other
            // close reasons pass without a prompt.
            switch (eventArgs.CloseReason)
            {
                case System.Windows.Forms.CloseReason.UserClosing:
                case System.Windows.Forms.CloseReason.WindowsShutDown:
                case System.Windows.Forms.CloseReason.TaskManagerClosing:
                {
                    int response = FormManager.Frm_Ext_Msg(IsRecordChanged());

                    switch (response)
                    {
                        case (int)DialogResult.Cancel:
                            eventArgs.Cancel = true;
                            break;

                        // Closing is cancelled when saving leaves the record still marked changed;
                        // a No answer lets the close go ahead.
                        case (int)DialogResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (IsRecordChanged() != 0)
                                eventArgs.Cancel = true;
                            break;
                    }
                    break;
                }
            }
        }

        #endregion

    }
}
