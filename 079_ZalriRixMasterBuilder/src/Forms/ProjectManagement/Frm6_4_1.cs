/*
 * Provides the record display and toolbar logic for a form that edits one header record with two
 * detail grids. Grid1 is loaded from pmcgln and Grid2 is loaded from sbcgln. New_Rcd clears the
 * form for a new entry after offering to save pending edits. Dsp_Rcd loads a record through
 * DBFunctions.Dbs_Dsp_Rcd, fills both grids, turns Grid2's status codes and line references into
 * readable text, and enables menus and toolbar buttons according to the status stored in prmchg.
 * ConfigureToolBar adds the extra toolbar buttons and wires every toolbar button to Btn_Dta_Click
 * or Btn_Cmd_Click, and Btn_Cmd_Click routes each click to the matching menu handler. The methods
 * share the Changes counter, LckEdt, RouGrd/RouGrdChg and the approved-line and subcontract
 * arrays, which are reset before each load and rebuilt during it.
 */
using System;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.Quinn;
using ZalriRix.QueryManager;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.QueryManager.QueryManager;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_4_1
        : MasterBuilder.CodePort.Controls.VbxForm
	{
		bool TextPop;
		/// <summary>
		/// Set to -1 while the pointer is over a toolbar command button and back to 0 when it
		/// leaves (see Btn_Cmd_MouseEnter and Btn_Cmd_MouseLeave).
		/// </summary>
		int LstFcs;
		/// <summary>
		/// Pending-change counter for the header; FormManager.Frm_Clr_Frm and
		/// DBFunctions.Dbs_Dsp_Rcd both receive it by ref and may reset it.
		/// </summary>
		int Changes;
		/// <summary>
		/// Passed by ref to Dbs_Dsp_Rcd together with LstRcd on every display.
		/// </summary>
		decimal PrvRcd;
		/// <summary>
		/// Numeric status read from prmchg.status in Dsp_Rcd; its value selects which menus and
		/// toolbar buttons are enabled.
		/// </summary>
		int ChgStas;
		/// <summary>
		/// Cleared to 0, together with RouGrd being set to empty, both when a new record starts and
		/// after a record is displayed.
		/// </summary>
		int RouGrdChg;
		int RcdCnt = 0;
		/// <summary>
		/// Holds the CheckState of the ecLckEdtChk check box as an int (0 unchecked, 1 checked, 2
		/// indeterminate), and is 0 for a new or missing record.
		/// </summary>
		int LckEdt;
		/// <summary>
		/// When nonzero and there is no import list, New_Rcd closes the form instead of preparing a
		/// blank record.
		/// </summary>
		int Import;
		int FrmSave;
		int FrmPrd;
        bool mblnHasFormDeleteRights = false;
        bool mblnDisplayedClosedJobReminder = false; //CRQ3178
        bool focusOnImportantNotes;
        bool mblnSkipCalc = false; //Jira DEV-29090

        // PBI CN-431
        string[] mstrApprovedLineRef;
        /// <summary>
        /// Parallel arrays filled by Dsp_Rcd, one slot per approved Grid2 line that has a line
        /// reference; slot 0 is left unused, so the first entry sits at index 1.
        /// </summary>
        decimal[] mcurApprovedLineAmt;

        //Subcontract Diffs / Before Edit Save
        string[] mstrSubConRec;
        string[] mstrSubConLin;

        /// <summary>
        /// Cleared whenever a new record starts or a record is displayed.
        /// </summary>
        bool sortedEditableGridWithLineNum;
        /// <summary>
        /// Reset to 0 by New_Rcd.
        /// </summary>
        decimal lastNewRecordNumber;

        public bool IsCostToCompleteImport = false;

        bool isInitializingComponent;
		
		/// <summary>
		/// Win32 mouse_event flag values, declared with the P/Invoke import of user32 mouse_event
		/// below.
		/// </summary>
		const int MOUSEEVENTF_LEFTDOWN = 0x0002; /* left button down */
		const int MOUSEEVENTF_LEFTUP = 0x0004; /* left button up */
		const int MOUSEEVENTF_RIGHTDOWN = 0x0008; /* right button down */
		const int MOUSEEVENTF_RIGHTUP = 0x0010; /* right button up */
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		/// <summary>
		/// Standard Win32 window message identifiers for a child-window notification and a
		/// left-button press.
		/// </summary>
		const int WM_PARENTNOTIFY = 0x210;
		const int WM_LBUTTONDOWN = 0x201;
		/// <summary>
		/// When true, Btn_Cmd_Click only moves to the next tab and runs no command; Btn_Cmd_Click
		/// sets it after a dispatch while the bolted entry screen is active.
		/// </summary>
		bool skipBtnCmd;
		
		private bool OnLoadRan;
		private bool isDisplayingRecord;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_SepFle;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep4;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_MakeInvoice;
		public System.Windows.Forms.ToolStripMenuItem Mnu_MakePO;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Routing;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_DisplayDesc;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private VbxCheckBox _Check1_3;
		private VbxPictureBox _Btn_Find_0;
		private System.Windows.Forms.Button _Cmb_Lst_1;
		private VbxCheckBox _Check1_2;
		private VbxCheckBox _Check1_1;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_23;
		private VbxTextBox _Text1_24;
		private VbxTextBox _Text1_22;
		private VbxTextBox _Text1_21;
		private System.Windows.Forms.Button _Btn_View_2;
		private System.Windows.Forms.Button _Btn_View_1;
		private VbxTextBox _Text1_29;
		private VbxTextBox _Text1_28;
		private VbxTextBox _Text1_14;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_32;
		private System.Windows.Forms.Button _Btn_View_4;
		private VbxTextBox _Text1_20;
		private VbxTextBox _Text1_19;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_9;
		public VbxPanel Frame2;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_4;
		private VbxComboBox _ChgComb_1;
		private VbxComboBox _ChgComb_0;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_12;
		private VbxTextBox _Text1_11;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_8;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		/// <summary>
		/// Estimate lines, loaded from pmcgln in linnum order, with Text2 as its companion edit
		/// box.
		/// </summary>
		public MBGrid Grid1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		private System.Windows.Forms.TabPage _SSTab1_TabPage0;
		/// <summary>
		/// Budget and subcontract change lines, loaded from sbcgln in linnum order, with Text3 as
		/// its companion edit box.
		/// </summary>
		public MBGrid Grid2;
		private System.Windows.Forms.Button _Btn_Gtx_2;
		public VbxTextBox Text3;
		private System.Windows.Forms.TabPage _SSTab1_TabPage1;
		public MBTabControl SSTab1;
		private int SSTab1PreviousTab;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel pnlOptionButtons;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_26;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
		public AlertNotes ImportantNotes;


        #region default instance

        /// <summary>
        /// Indicates whether the sinlgeton instance of the form
        /// is being created.
        /// </summary>
        private static bool m_InitializingDefInstance;
        
        /// <summary>
        /// Singleton instance of the Form.
        /// </summary>
        private static Frm6_4_1 m_vb6FormDefInstance;

        #endregion

        /// <summary>
        /// Starts a blank record: first resolves unsaved edits, then clears the header,
        /// custom-field and drop managers, both grids, posting-period fields and history state, and
        /// sets menus to the editable new-record state. It finishes by running an import, closing
        /// the form, or prefilling the number from Frm6_12.
        /// </summary>
        private void New_Rcd()
		{
			// A result of 2 leaves the current record untouched. A result of 6 saves first, and if
			// IsRecordChanged still reports changes after the save, the method stops so nothing is
			// lost. Any other result falls through and the edits are discarded.
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2 : return; 
				//cancel 
				case 6 : 
					Mnu_Save_Click(Mnu_Save, new System.EventArgs()); 
					if (IsRecordChanged() != 0) return;
					//yes 
					 
					break;
				
			}
			// Redraw is off while both grids are cleared and is turned back on once both are
			// reset, so the grids repaint once instead of cell by cell.
			Grid1.Redraw = false; 
			Grid2.Redraw = false;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            this._dropMan.ClearAll();
            _udfMan.ClearData();
            this.RefreshCustomFields();
            ZalriRix.MasterBuilder.UIManagement.FormManager.SetUDFDefaults(_udfMan);
            // On a bolted entry screen the custom fields are shown at once for the new record.
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1); 
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
            Grid1.Redraw = true;
            Grid2.Redraw = true;
			ImportantNotes.Visible = false;
			LckEdt = 0;
			Text1[(int) Contractor.eProjCostChg.ecPostedGLYear].Text = "";
			Text1[(int) Contractor.eProjCostChg.ecPostedGLPeriod].Text = "";
			Text1[(int) Contractor.eProjCostChg.ecPostedGLPeriodAndYear].Text = "";
            // With period-from-date enabled, a status value of 1 plus a non-empty change date sets
            // the toolbar period from that date. Otherwise the default period and the current
            // fiscal year are used. The connection is disposed when the using block ends.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if (MBString.Str_Num_Val(this.ChgComb[(int)Contractor.eProjCostChg.ecStatus].Text) == 1 && this.Text1[(int)Contractor.eProjCostChg.ecChgDate].Text.Length > 0)
                    {
                        FormManager.SetPostingPeriodFromDate(connection, this.mbToolBar1, this.Text1[(int)Contractor.eProjCostChg.ecChgDate].Text);
                    }
                    else
                    {
                        mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                    }
                }
            }

            //Reset History
            //Reload Record History
			this.headerHistories = new System.Collections.Generic.List<FieldChange>();
            this.Mnu_ViewFieldHistory.Checked = false;
            this.Mnu_ViewRecordHistory.Enabled = false;
            this.Mnu_ViewFieldHistory.Enabled = false;
            this.IsShowingFieldHistory = false;
            this.sortedEditableGridWithLineNum = false;
			// A new record cannot be deleted, but it can be saved, pasted into, given a period,
			// invoiced and turned into a purchase order.
			Mnu_Delete.Enabled = false;
			Mnu_Paste.Enabled = true;
			Mnu_Period.Enabled = true;
			Mnu_Save.Enabled = true;
			Mnu_MakeInvoice.Enabled = true;
			Mnu_MakePO.Enabled = true;
			Btn_View[2].Enabled = true;
			Btn_View[1].Enabled = true;
			mbToolBar1.SetCommandButtonEnablement("btnSave", true);
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Template.Enabled = true;
			ChgComb[(int) Contractor.eProjCostChg.ecStatus].Enabled = true;
			RouGrd = "";
			RouGrdChg = 0;
			// Clears the subcontract arrays so no values from the previously displayed record
			// remain.
			Initialize_Subcontract_Record_Arrays();
            mblnDisplayedClosedJobReminder = false; //CRQ3178
            this.lastNewRecordNumber = 0;
			// A non-empty import list makes Import_CO fill the new record. Otherwise a nonzero
			// Import closes the form, and the return right after Close keeps the rest of the
			// method from touching the closing form.
			if (ImpLst.Length > 0)
				Import_CO(); 
			//check for import 
			else
			{
				if (Import != 0)
				{
					Close(); 
					return;
				}
				// When Frm6_12 is open, its number is copied into Text1[3]. Changes and the
				// custom-field change flag are then cleared so this prefill alone does not count
				// as an unsaved edit.
				if (FormManager.Frm_Is_Opn("Frm6_12"))
				{
					Text1[3].Text = Frm6_12.DefInstance.Text1[(int) Contractor.eChgCrd.ccNumber].Text;
                    Changes = 0; //CRQ2838
                    _udfMan.Changes = false;
				}
			}
		}
		
        /// <summary>
        /// Displays record RcdNum on the given connection. A Dbs_Dsp_Rcd result of -1 loads the
        /// header, custom fields, both grids and the derived grid text; 0 keeps the typed number as
        /// an empty record; any other result falls back to New_Rcd. After that, status-based
        /// enablement and grid title positions are applied, and the subcontract arrays are captured
        /// last.
        /// </summary>
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
		{
			string tmpDsc = String.Empty;
			decimal CstCde = 0;
			string CstCdeStr = String.Empty;
			string CstCdeDsc = String.Empty;
			int i;
			int RGrd;
            int j = 0;
            int RCd;
            string sSelect;

            string strSQL;
            int intPos;
            int rcdResult;

			string ChgSta;
            // Resets the subcontract arrays before loading, so the Set_Subcontract_Record_Arrays
            // call at the end reflects only this record.
            Initialize_Subcontract_Record_Arrays();

            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }

            intPos = -1;
            // intPos starts at -1 and is passed by ref. ThsFle selects the table and this form
            // receives the loaded field values.
            rcdResult = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, "", ref intPos);
			if (rcdResult == -1)
			{
                //Update the drop associations to reflect what was loaded from the database.
                _dropMan.ClearAll();
                // Drop associations are rebuilt from the loaded job number, record number and the
                // trimmed Text1[1] value.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[(int)Contractor.eProjCostChg.ecJobNumber].Text),
                    MBString.Str_Num_Val(Text1[(int)Contractor.eProjCostChg.ecRecordNumber].Text),
                    Text1[1].Text.Trim());
				
                _udfMan.ClearAll();
                // Custom fields are reloaded for this table and record number and marked as
                // belonging to an existing parent. The bolted screen is shown only when there is
                // at least one custom value.
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0) {
                    ShowCustomFieldsScreen(true, false);
                }

                // Posted GL year, period and combined text are blanked whenever the status combo
                // is not on its first entry.
                if (ChgComb[(int)Contractor.eProjCostChg.ecStatus].SelectedIndex != 0)
				{
					Text1[(int) Contractor.eProjCostChg.ecPostedGLYear].Text = "";
					Text1[(int) Contractor.eProjCostChg.ecPostedGLPeriod].Text = "";
					Text1[(int) Contractor.eProjCostChg.ecPostedGLPeriodAndYear].Text = "";
				}
				LckEdt = (int) Check1[(int) Contractor.eProjCostChg.ecLckEdtChk].CheckState;
				
				//Load the Estimate tab (Grid #1)
				sSelect = "pmcgln.dscrpt,pmcgln.estamt,pmcgln.ovhmrk,pmcgln.pftmrk,pmcgln.reqprc,pmcgln.aprprc," +
						  "pmcgln.cstcde,pmcgln.csttyp,pmcgln.usrdf1,pmcgln.ntetxt,pmcgln._idnum";
				// The SQL embeds the numeric RcdNum directly. Ordering by linnum makes grid rows
				// follow the stored line order.
				strSQL = "Select " + sSelect + " from pmcgln where pmcgln.recnum = " + RcdNum.ToString() +
						 " order by pmcgln.linnum";
				// ReadGrid fills the grid columns in the same order as the names listed in
				// sSelect.
				RCd = ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, strSQL, sSelect, Grid1, Text2);
				
				//Load the Budget/Subcontract Change Orders tab (Grid #2)
				sSelect = "sbcgln.dscrpt,sbcgln.chghrs,sbcgln.chgunt,sbcgln.bdgprc,sbcgln.ovhmrk,sbcgln.vndnum," + 
                          "sbcgln.vndctc,sbcgln.ctclin,sbcgln.chgnum,sbcgln.chgsts,sbcgln.chgdte,sbcgln.cstcde," + 
                          "sbcgln.csttyp,sbcgln.usrdf1,sbcgln.ntetxt,sbcgln.linref,sbcgln._idnum";
				strSQL = "Select " + sSelect + " from sbcgln where sbcgln.recnum = " + RcdNum.ToString() + " order by sbcgln.linnum";
                RCd = ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, strSQL, sSelect, Grid2, Text3);

                //UPDATE THE POSTING PERIOD TEXT
                int intPostedGLPeriod = (int)MBString.Str_Num_Val(Text1[(int)Contractor.eProjCostChg.ecPostedGLPeriod].Text);
                // Shows the calendar month and year only for a positive posted period. For
                // example, period 3 with the loaded year is converted by PeriodHelper, while a
                // blank or 0 period leaves the combined field as it was.
                int intPostedGlYear = (int)MBString.Str_Num_Val(Text1[(int)Contractor.eProjCostChg.ecPostedGLYear].Text);
                if (intPostedGLPeriod > 0)
                {
                    Text1[(int)Contractor.eProjCostChg.ecPostedGLPeriodAndYear].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, intPostedGLPeriod, intPostedGlYear, true);
                }


				
				//Update the status field to include the description of the numeric value
				for (i = 1; i <= GridManager.Fnd_Lst(Grid2); i++)
				{ //Get each CO Status
					// Replaces the stored status number with a number-and-label text. For example,
					// "3" becomes "3 - Review", and any value outside 1 through 6, including
					// blank, becomes an empty cell.
					RGrd = (int) MBString.Str_Num_Val(Grid2.get_TextMatrix(i, (int) eGrdChg.ceChgSta)); //Get the numeric value
					switch(RGrd)
					{
						case 1 :  //Get the description for that status 
							ChgSta = "1 - Approved"; 
							break;
						case 2 :  
							ChgSta = "2 - Open"; 
							break;
						case 3 : 
							ChgSta = "3 - Review"; 
							break;
						case 4 : 
							ChgSta = "4 - Disputed"; 
							break;
						case 5 : 
							ChgSta = "5 - Void"; 
							break;
						case 6 : 
							ChgSta = "6 - Rejected"; 
							break;
						default:
							ChgSta = "";
							break;						
					}
					Grid2.set_TextMatrix(i, (int)eGrdChg.ceChgSta, ChgSta); //... and insert it into the grid


					// A line reference is looked up in sbcnln, which returns linnum and dscrpt as
					// tab-separated text. If the lookup finds nothing, a warning names the grid
					// row and both the description and the reference are cleared, so the missing
					// link is not carried forward.
					if (Grid2.get_TextMatrix(i, (int) eGrdChg.ceLinRef).Length > 0)
					{ //Has a reference, find the description and put it there as well
						tmpDsc = Grid2.get_TextMatrix(i, (int) eGrdChg.ceLinRef);
                        tmpDsc = MiddleMan.GetField(connection, "sbcnln", "linnum,dscrpt", tmpDsc, "linref");
						if (string.IsNullOrEmpty(tmpDsc)) 
						{ //not found
							MBMessageBox.mbMsgBox("Warning: The Subcontract Line referenced on line " + i.ToString() + " of the Budget and Subcontract Changes tab was not found.");
							Grid2.set_TextMatrix(i, (int)eGrdChg.ceSubDsc, string.Empty);
							Grid2.set_TextMatrix(i, (int)eGrdChg.ceLinRef, string.Empty);
						}
						else
						{ //Get the line descriptions and strip off the reference
                            // Str_Nxt_Str takes successive tab-separated pieces from tmpDsc, which
                            // it receives by ref. For example, "12\tConcrete" yields 12 and
                            // "Concrete", and the cell shows "12 - Concrete".
                            CstCde = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpDsc, "\t"));
                            CstCdeDsc = MBString.Str_Nxt_Str(1, ref tmpDsc, "\t");
                            Grid2.set_TextMatrix(i, (int)eGrdChg.ceSubDsc, CstCde.ToString() + " - " + CstCdeDsc);
						}

						//PBI CN-431 change will prevent any Subcon CO lines that have a referenced Subcontract
						//Line and are status approved to get the CO value added to that Subcontract Line AND the
						//actual Subcontract header amount (done at save time; this is for display of existing info).

						//build the array that keeps track of what line reference has already been approved
						//and what the approved amount is, to duplicate logic in the save
                        if (ChgSta == "1 - Approved" && ListBoxManager.Lst_Cmb_Val(ChgComb[(int)Contractor.eProjCostChg.ecStatus]) < 5)
						{ //Add only a certain type of approved CO Lines to the array
							j += 1; //redim by 1
							System.Array.Resize(ref mstrApprovedLineRef, j + 1);
							System.Array.Resize(ref mcurApprovedLineAmt, j + 1);
							mstrApprovedLineRef[j] = Grid2.get_TextMatrix(i, (int)eGrdChg.ceLinRef);
							mcurApprovedLineAmt[j] = MBString.Str_Num_Val(Grid2.get_TextMatrix(i, (int)eGrdChg.ceBdgPrc));
						}
					}
				} //end of for
				
                // When field history is on, the indicators are refreshed for the newly loaded
                // values.
                if (IsShowingFieldHistory) {
                    SetFieldHistoryIndicators();
                }

                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                sortedEditableGridWithLineNum = false;

                DisplayImportantNote("");
			}
			else if (rcdResult == 0)
			{
                // No stored record has this number, so the lock flag, posted GL fields and all
                // three history lists are reset. Custom fields are marked as having no parent yet,
                // and if the bolted screen is visible they are re-pointed at the typed record
                // number.
                ImportantNotes.Visible = false;
				LckEdt = 0;
				Text1[(int) Contractor.eProjCostChg.ecPostedGLYear].Text = "";
				Text1[(int) Contractor.eProjCostChg.ecPostedGLPeriod].Text = "";
				Text1[(int) Contractor.eProjCostChg.ecPostedGLPeriodAndYear].Text = "";
                //Build the "last opened" version
                this.headerHistories = new System.Collections.Generic.List<FieldChange>();
                this.primeChangeGridHistories = new System.Collections.Generic.List<FieldChange>();
                this.subcontractChangeGridHistories = new System.Collections.Generic.List<FieldChange>();
                this.RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(this.Text1[(int)Contractor.eProjCostChg.ecRecordNumber].Text)); //update the parent foreign key for the UDFs
                    this.ShowCustomFieldsScreen(true, false);
                }
				//Record does not exist
			}
			else
			{
				// Changes is zeroed before New_Rcd, which starts by checking IsRecordChanged
				// before it clears the form.
				Changes = 0;
				New_Rcd();
			}
			
			
			// Runs for every result above. When descriptions are chosen, each non-empty cost code
			// cell becomes "code; description" using subcon.dscrpt looked up by recnum; for
			// example, "12" becomes "12; " followed by that description.
			if (Mnu_DisplayDesc.Checked)
			{ //User selected to display the cost codes instead of the numeric value
				for (i = 1; i <= GridManager.Fnd_Lst(Grid2); i++)
				{
					if (Grid2.get_TextMatrix(i, (int) eGrdChg.ceCstCde) !="")
					{ //Get the description of each cost code and put it in the grid
						CstCdeStr = Grid2.get_TextMatrix(i, (int) eGrdChg.ceCstCde);
						CstCde = MBString.Str_Num_Val(CstCdeStr);
                        CstCdeDsc = ZalriRix.DataAccess.MiddleMan.GetField(connection, "subcon", "dscrpt", CstCde.ToString(), "recnum");
						Grid2.set_TextMatrix(i, (int) eGrdChg.ceCstCde, CstCdeStr + "; " + CstCdeDsc);
					}
					
				}
			}

            if (Text1[(int)Contractor.eProjCostChg.ecRecordNumber].Text != "")
            {
                // The status is read again from prmchg by record number. int.Parse throws a
                // FormatException if the lookup returns empty or non-numeric text.
                ChgStas = int.Parse(MiddleMan.GetField(connection, "prmchg", "status", Text1[(int)Contractor.eProjCostChg.ecRecordNumber].Text.ToString(), "recnum"));
                // Approved records can be saved, deleted and turned into purchase orders, but not
                // repasted or reperioded. Open, review and disputed records stay editable, with
                // period changes allowed and both view buttons off. Void records cannot be saved
                // and their status combo is locked. Any other value leaves the current enablement
                // unchanged.
                switch (ChgStas)
                { //Determine what capabilities to grant based on the CO's status
                    case (int)Contractor.eChgSta.csApproved:
                        Btn_View[2].Enabled = true;
                        mbToolBar1.SetCommandButtonEnablement("btnSave", true);
                        mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Always need to be true to activate button
                        mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                        mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                        // A positive invoice number turns off Make Invoice and Btn_View[1]; blank
                        // or 0 turns them back on.
                        if (MBString.Str_Num_Val(Text1[(int)Contractor.eProjCostChg.ecInvNum].Text) > 0)
                        { //Only enabled the billing button if there is not a Progress Invoice Number
                            Mnu_MakeInvoice.Enabled = false; //Disable the menu item to IN and disable the button
                            Btn_View[1].Enabled = false;
                        }
                        else
                        {
                            Mnu_MakeInvoice.Enabled = true; //Enable the menu item to IN and enabled the button
                            Btn_View[1].Enabled = true;
                        }
                        Mnu_Delete.Enabled = true;
                        Mnu_Paste.Enabled = false;
                        Mnu_Period.Enabled = false;
                        Mnu_Save.Enabled = true;
                        Mnu_MakePO.Enabled = true;
                        Mnu_Template.Enabled = false;
                        break;
                    case (int)Contractor.eChgSta.csOpen:
                    case (int)Contractor.eChgSta.csReview:
                    case (int)Contractor.eChgSta.csDisputed:
                        Btn_View[2].Enabled = false;
                        Btn_View[1].Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnSave", true);
                        mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Always need to be true to activate button
                        mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                        mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
                        Mnu_Delete.Enabled = true;
                        Mnu_Paste.Enabled = false;
                        Mnu_Period.Enabled = true;
                        Mnu_Save.Enabled = true;
                        Mnu_MakeInvoice.Enabled = false;
                        Mnu_MakePO.Enabled = false;
                        Mnu_Template.Enabled = false;
                        break;
                    case (int)Contractor.eChgSta.csVoidRejected:
                    case (int)Contractor.eChgSta.csVoidUnapproved:
                        Btn_View[2].Enabled = false;
                        Btn_View[1].Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnSave", false);
                        mbToolBar1.SetCommandButtonEnablement("btnCut", true); //Always need to be true to activate button
                        mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                        mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                        ChgComb[1].Enabled = false;
                        Mnu_Delete.Enabled = true;
                        Mnu_Paste.Enabled = false;
                        Mnu_Period.Enabled = false;
                        Mnu_Save.Enabled = false;
                        Mnu_MakeInvoice.Enabled = false;
                        Mnu_MakePO.Enabled = false;
                        Mnu_Template.Enabled = false;
                        break;
                }

                // The EnterCell handlers are called directly so the per-cell state matches the
                // freshly loaded grids.
                Grid1_EnterCell(Grid1, new System.EventArgs());
                Grid2_EnterCell(Grid2, new System.EventArgs());
            }


            // Lets pending window messages, including repaints from the grid loads, be processed
            // before the grid titles are moved.
            System.Windows.Forms.Application.DoEvents();
            
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, this.Text2, true); //Shift Grid Title Up
            GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, this.Text3, true); //Shift Grid Title Up

			// The subcontract arrays are captured only after every change to Grid2 above,
			// including the status and reference texts.
			RouGrd = "";
			RouGrdChg = 0;
            Set_Subcontract_Record_Arrays();
		}
		
		/// <summary>
		/// Makes the record number the first tab stop and the toolbar's data control, then adds the
		/// Save and Print, Period and custom-field buttons. The buttons are added before the loops
		/// so they are wired too. Only ToolStripButton items get handlers. Each call adds another
		/// set of subscriptions, so running it twice would dispatch every click twice.
		/// </summary>
		private void ConfigureToolBar()
		{
			this.Text1[(int)Contractor.eProjCostChg.ecRecordNumber].TabIndex = 0;
			mbToolBar1.ShowDataControl(this.Text1[0]);
			mbToolBar1.AddCommandButton(CodePort.Controls.MBToolBar.CommandButton.SaveAndPrint, "btnSave", CodePort.Controls.MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(CodePort.Controls.MBToolBar.CommandButton.Period, "btnAttachments", CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(CodePort.Controls.MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, false);

			foreach (System.Windows.Forms.ToolStripItem stripItem in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (stripItem is System.Windows.Forms.ToolStripButton)
				{
					// Data-control buttons, used for record navigation, all go to Btn_Dta_Click.
					stripItem.Click += new System.EventHandler(this.Btn_Dta_Click);
				}
			}

			foreach (System.Windows.Forms.ToolStripItem stripItem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (stripItem is System.Windows.Forms.ToolStripButton)
				{
					// Command buttons go to Btn_Cmd_Click, and their enter and leave events keep
					// LstFcs in step with the pointer.
					stripItem.Click += new System.EventHandler(this.Btn_Cmd_Click);
					stripItem.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
					stripItem.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
				}
			}


            using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Shows the default period and the current fiscal year on the Period button until
                // a record sets its own.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
		}
		
		/// <summary>
		/// Moves focus to the next tab stop first, then routes the click by button name to the
		/// matching menu handler, passing that menu item as the sender. Unknown names do nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs) 
		{
			FormManager.Frm_Nxt_Tab(this);
            if (!skipBtnCmd)
            {
                // The cast relies on ConfigureToolBar, which wires only ToolStripButton items to
                // this handler.
                switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
                {
                    case "btnSave":
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    case "btnSaveAndPrint":
                        this.Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
                        break;
                    case "btnNew":
                        this.New_Rcd();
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
                    case "btnPeriod":
                        Mnu_Period_Click(Mnu_Period, eventArgs);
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
                // On a bolted entry screen, later clicks are suppressed after the first dispatch
                // until skipBtnCmd is cleared elsewhere.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
                	
            }
		}
		
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// -1 marks the pointer as over a command button.
			LstFcs = -1;
		}
		
		
		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// 0 marks that the pointer has left the command button.
			LstFcs = 0;
		}
	}
}
