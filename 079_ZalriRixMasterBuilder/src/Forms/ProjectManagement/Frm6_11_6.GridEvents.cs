/*
 * Event handlers for a tabbed record form with header text boxes, four grids and three buttons
 * that open a shared grid form. Those buttons pass their query, title and cached grid text to the
 * grid form through GlobalConstants fields and read the result back from the same fields once the
 * call returns. The `Changes` flag is shared by all handlers: loading resets it, and button
 * results and grid keystrokes set it. The close prompt then decides from `IsRecordChanged()`
 * whether to save. Each grid's handlers forward to GridManager together with that grid's own
 * editing text box and Btn_Gtx button: Grid1 uses Text2/Btn_Gtx[1], Grid2 uses Text3/Btn_Gtx[2],
 * Grid3 uses Text4/Btn_Gtx[3] and Grid4 uses Text5/Btn_Gtx[4].
 */
using System;
using NorveTor.SQL;
using Sage.Database;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	partial class Frm6_11_6 : VbxForm
	{
		#region Event Handlers

		/// <summary>
		/// Finds which Command1 button raised the event by its position in the Command1 array.
		/// Indexes 1 to 3 each set up the shared grid form for one child table, filtered by the
		/// parent record number in Text1[0]. Any other index skips the switch and only toggles the
		/// button's Enabled state at the end.
		/// </summary>
		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A button whose Tag names a restricted security action returns here, before any
            // globals are touched or a dialog is shown.
            if (((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
            {
                return;
            }
            int index;
			object[] TemporaryArray;
			TemporaryArray = Command1;
			index = System.Array.IndexOf(TemporaryArray, eventSender);
			switch (index)
			{
				case 1 : 
					 //<btncrs or radcrs> 
					GlobalConstants.DlgTag = "fdrpin.inctyp,fdrpin.dscrpt,fdrpin.inctim,fdrpin.ntetxt,fdrpin._idnum"; //Tags to Look For In Autoincremented
					// The parent record number goes through Str_Num_Val before being appended, so
					// the WHERE clause gets a number rather than the raw text. Rows come back in
					// linnum order.
					GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " From fdrpin Where fdrpin.recnum = " + MBString.Str_Num_Val(Text1[0].Text) + " Order By fdrpin.linnum"; //SQL single grid
					GlobalConstants.DlgTtl = "Incidents"; //Grid Title
					GlobalConstants.DlgEdt = -1; //Protect from Change
					GlobalConstants.DlgSav = 1; //Save_data
					// The form's cached text for this grid goes out in DlgRtn. After the call,
					// DlgRtn is read back as the edited result.
					GlobalConstants.DlgRtn = IncGrd; //Saved Grid Input
					GlobalConstants.ParentRecordNumberForGridForm = MBString.Str_Num_Val(Text1[0].Text);
					// Because the flag is seeded from IncGrdChg, a grid already marked changed
					// (-1) still reaches the copy-back branch below unless the grid form resets
					// SavGrdStr.
					GlobalConstants.SavGrdStr = IncGrdChg; //Save Form Data Grid Flag
					FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					// A non-zero flag means there is grid data to keep. The global is reset to 0
					// first so the next button starts clean. The record and this grid are marked
					// changed (-1), and the returned text replaces the cache.
					if (GlobalConstants.SavGrdStr != 0)
					{
						GlobalConstants.SavGrdStr = 0;
						Changes = -1;
						IncGrdChg = -1;
						IncGrd = GlobalConstants.DlgRtn;
					};
					break;
				// Same sequence as case 1, using the MtgGrd cache and the MtgGrdChg flag.
				case 2 : 
					 //<btncrs or radcrs> 
					GlobalConstants.DlgTag = "fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.presnt,fdrpmt.usrdf1,fdrpmt.ntetxt,fdrpmt._idnum"; //Tags to Look For In Autoincremented
					GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " From fdrpmt Where fdrpmt.recnum = " + MBString.Str_Num_Val(Text1[0].Text) + " Order By fdrpmt.linnum"; //SQL single grid
					GlobalConstants.DlgTtl = "Meetings"; //Grid Title
					GlobalConstants.DlgEdt = -1; //Protect from Change
					GlobalConstants.DlgSav = 1; //Save_data
					GlobalConstants.DlgRtn = MtgGrd; //Saved Grid Input
					GlobalConstants.ParentRecordNumberForGridForm = MBString.Str_Num_Val(Text1[0].Text);
					GlobalConstants.SavGrdStr = MtgGrdChg; //Save Form Data Grid Flag
					FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					if (GlobalConstants.SavGrdStr != 0)
					{
						GlobalConstants.SavGrdStr = 0;
						Changes = -1;
						MtgGrdChg = -1;
						MtgGrd = GlobalConstants.DlgRtn;
					};
					break;
				// Same sequence as case 1, using the OrdGrd cache and the OrdGrdChg flag.
				case 3 : 
					 //<btncrs or radcrs> 
					GlobalConstants.DlgTag = "fdrpor.ordnum,fdrpor.ordtyp,fdrpor.dscrpt,fdrpor.usrdf1,fdrpor.ntetxt,fdrpor._idnum"; //Tags to Look For In Autoincremented
					GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " From fdrpor Where fdrpor.recnum = " + MBString.Str_Num_Val(Text1[0].Text) + " Order By fdrpor.linnum"; //SQL single grid
					GlobalConstants.DlgTtl = "Field Orders"; //Grid Title
					GlobalConstants.DlgEdt = -1; //Protect from Change
					GlobalConstants.DlgSav = 1; //Save_data
					GlobalConstants.DlgRtn = OrdGrd; //Saved Grid Input
					GlobalConstants.ParentRecordNumberForGridForm = MBString.Str_Num_Val(Text1[0].Text);
					GlobalConstants.SavGrdStr = OrdGrdChg; //Save Form Data Grid Flag
					FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					if (GlobalConstants.SavGrdStr != 0)
					{
						GlobalConstants.SavGrdStr = 0;
						Changes = -1;
						OrdGrdChg = -1;
						OrdGrd = GlobalConstants.DlgRtn;
					};
					break;
			}
			// Recomputes the sender's index and turns the clicked button off and back on, which
			// leaves it enabled.
			short Index = (short) System.Array.IndexOf(TemporaryArray, eventSender);
			Command1[Index].Enabled = false;
			Command1[Index].Enabled = true;
		}

		/// <summary>
		/// SkipActivate set to -1 suppresses exactly one activation and is reset to 0 here, so the
		/// following activation runs normally.
		/// </summary>
		private void Frm6_11_6_Activated(Object eventSender, EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			// The custom-field window is reopened only when the form is not maximized,
			// user-defined data exists and the redisplay flag is set. The flag is cleared first so
			// this happens once per request.
			if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
			{
				_udfMan.RedisplayCustomFieldEntry = false;
				ShowCustomFieldsScreen(false, true);
			}
			// If focus is on an MBGrid when the form reactivates, that grid's focus handling
			// (Grd_Gfc) runs again.
			var controlOnForm = ActiveControl;
			
			if (controlOnForm is MBGrid)
			{
				GridManager.Grd_Gfc((MBGrid)controlOnForm);
			}
		}


        /// <summary>
        /// Public entry for loading outside the Load event. Together with Frm6_11_6_Load it relies
        /// on OnLoadRan, so setup runs only once whichever caller comes first.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        private void MyOnLoad()
        {
            if (OnLoadRan == true) { return; }
            OnLoadRan = true;
            // All four grids stop redrawing during setup and resume at the matching lines below.
            // The grid Enter handlers test Redraw, so no tab switching happens while it is false.
            Grid1.Redraw = false;
            Grid2.Redraw = false;
            Grid3.Redraw = false;
            Grid4.Redraw = false;
            // ThsFle is the table name passed both to Frm_Frm_Lod and to the user-defined-field
            // manager.
            ThsFle = "fldrpt";
            // The designer caption is saved before any resize, because Resize rebuilds the title
            // from it at each new width.
            formBasicCaption = Text;
            ConfigureToolBar();

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            // Runs after Frm_Frm_Lod, using the record number then held in Text1[0].
            _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(_udfMan);
            // This setting decides whether Resize and LocationChanged keep the custom-field window
            // docked to the form's right edge.
            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            ImportantNotes.SetFonts();
            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
            // Cut and Delete start disabled. The form's delete rights are stored separately in
            // mblnHasFormDeleteRights.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            SSTab1.SelectedIndex = 0;
            Btn_Gtx[1].Visible = false; //Button near grid
            Grid1.Redraw = true;
            Grid2.Redraw = true;
            Grid3.Redraw = true;
            Grid4.Redraw = true;
            //Set Cell alignment for Contacts tab
            Grid1.set_ColAlignment(3, 0);
            // Only a column wider than 40 is set to 85. For example, a width of 60 becomes 85,
            // while a width of 40 or less (including 0) is left alone.
            if (Grid1.get_ColWidth(3) > 40)
            {
                Grid1.set_ColWidth(3, 85);
            }
            Grid3.set_ColAlignment(4, 0);
            if (Grid3.get_ColWidth(4) > 40)
            {
                Grid3.set_ColWidth(4, 80);
            }
            // Handlers are attached to each top-level menu item here and removed in
            // Frm6_11_6_Closed.
            foreach (ToolStripMenuItem c in MainMenu1.Items)
            {
                AddMenuItemHandlers(c);
            }

            // Frm_Frm_Lod received Changes by reference. Resetting it to 0 here keeps the load
            // itself from counting as an unsaved edit.
            Changes = 0;
            StatusBar1.Items[1].Text = string.Empty;
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm6_11_6_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// Only shutdown, user and Task Manager closes prompt about unsaved work. Any other close
        /// reason unloads without the prompt. The prompt receives `IsRecordChanged()`: a return of
        /// 2 cancels the close, 6 saves first, and any other value lets the close go ahead without
        /// saving.
        /// </summary>
        private void Frm6_11_6_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;
            switch (UnloadMode)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    switch (MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
                    {
                        case 2 : 
                            //Cancel Unload
                            eventArgs.Cancel = true;
                            break;
                        case 6 : 
                            //Continue Unload
                            Mnu_Save_Click(Mnu_Save, eventArgs);	//Save File
                            // If the record still reports changes after the save attempt, the
                            // close is cancelled so the edits stay on screen.
                            if (IsRecordChanged() != 0)
                            {
                                eventArgs.Cancel = true;
                            } 
                            break;
                    } 
                    break;
            } 
        }

        /// <summary>
        /// Skipped while the designer is initializing. Otherwise only the grid on the selected tab
        /// re-syncs its editor and button, inside a try block, so an exception is logged and the
        /// redraws below are still restored.
        /// </summary>
        private void Frm6_11_6_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }
            Grid1.Redraw = false;
            Grid2.Redraw = false;
            Grid3.Redraw = false;
            Grid4.Redraw = false;

            try
            {
                switch (SSTab1.SelectedTab.Name)
                {
                    case "_SSTab1_TabPage0":
                        GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
                        break;
                    case "_SSTab1_TabPage1":
                        GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
                        break;
                    case "_SSTab1_TabPage2":
                        GridManager.Grd_Scrl(Grid3, Btn_Gtx[3], Text4);
                        break;
                    case "_SSTab1_TabPage3":
                        GridManager.Grd_Scrl(Grid4, Btn_Gtx[4], Text5);
                        break;
                }
            }
            catch (System.Exception excep)
            {
                Log.Exception(excep, "", "");
            }

            Grid1.Redraw = true;
            Grid2.Redraw = true;
            Grid3.Redraw = true;
            Grid4.Redraw = true;
            // Relayout of the header text boxes happens after the grids are redrawn. The
            // custom-field window's docking state then follows the new WindowState.
            CompressTheForm();
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
            if (_udfMan.IsBoltedEntryScreen)
            {
                // Maximizing closes the docked custom-field window, clears the reference and
                // records undocked state. Otherwise an open window is kept at the form's right
                // edge and is never taller than the form.
                if (WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else if(customFields != null)
                {
                    customFields.Left = this.Left + this.Width;
                    customFields.Top = this.Top;
                    if (customFields.Height > this.Height)
                    {
                        customFields.Height = this.Height;
                    }
                }
            }
            // The title is recomputed from the saved caption for the current width and caption-bar
            // buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Spreads the form's lost width over two columns of text boxes. For example, a design
        /// width of 900 and a current width of 800 give a difference of 100 and a change of 50, so
        /// each listed box becomes textBoxDesignWidth - 50. A form wider than its design gives a
        /// negative difference, so the boxes grow.
        /// </summary>
        private void CompressTheForm()
        {
            var differenceInFormWidths = formDesignWidth - this.Width;
            var maxColumnsOfTextBoxes = 2;
            var columnWidthChange = differenceInFormWidths / maxColumnsOfTextBoxes;
            Text1[1].Width = textBoxDesignWidth - columnWidthChange;
            Text1[3].Width = textBoxDesignWidth - columnWidthChange;
            Text1[8].Width = textBoxDesignWidth - columnWidthChange;
            Text1[7].Width = textBoxDesignWidth - columnWidthChange;
            Text1[4].Width = textBoxDesignWidth - columnWidthChange;
            Text1[5].Width = textBoxDesignWidth - columnWidthChange;
            Text1[2].Width = textBoxDesignWidth - columnWidthChange;
            Text1[17].Width = textBoxDesignWidth - columnWidthChange;
            Text1[18].Width = textBoxDesignWidth - columnWidthChange;
            // The second column starts after Text1[1]'s new right edge plus the fixed gap, so it
            // moves as the first column shrinks.
            var currentLeftOfSecondColumn = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
            Text1[5].Left = currentLeftOfSecondColumn;
            Text1[2].Left = currentLeftOfSecondColumn;
            Text1[17].Left = currentLeftOfSecondColumn;
            Text1[18].Left = currentLeftOfSecondColumn;
            Check1[1].Left = currentLeftOfSecondColumn + 1;
            // Check1[2] is right-aligned to Text1[18] with a 6-unit offset scaled by the DPI
            // factor.
            Check1[2].Left = Text1[18].Right - Check1[2].Width + (int)(6 * GlobalConstants.dpiFactor);
        }

        /// <summary>
        /// Mirrors the load steps: menu handlers are removed, popup and drop-down resources are
        /// disposed, the window SQL globals are cleared, the form is unregistered, and any open
        /// custom-field window is closed.
        /// </summary>
        private void Frm6_11_6_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem c in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(c);
            }
            popup.Dispose();
            _dropMan.Dispose();
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);

            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        /// <summary>
        /// Runs the Leave handler of the grid on the selected tab so a pending cell edit is
        /// finished when focus leaves the form. Index 3, or any other value, falls through to
        /// Grid4.
        /// </summary>
        private void Frm6_11_6_Deactivate(Object sender, EventArgs e)
        {
            if (SSTab1.SelectedIndex == 0) { Grid1_Leave(sender, e); }
            else if (SSTab1.SelectedIndex == 1) { Grid2_Leave(sender, e); }
            else if (SSTab1.SelectedIndex == 2) { Grid3_Leave(sender, e); }
            else { Grid4_Leave(sender, e); }
        }
        
        /// <summary>
        /// Keeps a visible docked custom-field window at the form's right edge while the form
        /// moves. It does nothing until the form has finished loading.
        /// </summary>
        private void Frm6_11_6_LocationChanged(object eventSender, EventArgs eventArgs)
        {
            if (isInitializingComponent || !HasLoaded)
            {
                return;
            }
            if (_udfMan.IsBoltedEntryScreen && customFields != null)
            {
                if (customFields.Visible)
                {
                    customFields.Left = this.Left + this.Width;
                    customFields.Top = this.Top;
                }
            }
        }

        /// <summary>
        /// Sorts on header double-click. The Cancel result from Grd_Srt is not used. The multi-cell
        /// selection is cleared because its cells no longer match after the rows move.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool Cancel = false;
            GridManager.Grd_Srt(Grid1, false, ref Cancel);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_MouseDownEvent(System.Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }
        
        private void Grid1_MultiCellSelectionChanged(object Sender, System.EventArgs e)
        {
            // Shows the sum of the selected cells in the second status bar panel.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(System.Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        /// <summary>
        /// When Redraw is on, entering the grid selects its tab so the visible tab matches the
        /// focused grid. WndSql is cleared before Grd_Gfc runs.
        /// </summary>
        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Grid1.Redraw == true)
            {
                if (SSTab1.SelectedTab.Name != "_SSTab1_TabPage0") {
                    SSTab1.SelectedTab = SSTab1.TabPages["_SSTab1_TabPage0"];
                }
            }

            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        /// <summary>
        /// F12 shows change history for the current cell. The row key is the text before the first
        /// '-' in the employee column, so "1042 - Name" matches records keyed "1042". F8 opens the
        /// pick list only when a single cell is selected, using a connection disposed after the
        /// call. Other keys go to Grd_Dwn with the job/phase lookup.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.F12
                && Grid1.CurrentCellHasChangeHistory)
            {
                //show change history from array
                int idColumnIndex = GridManager.GetColumnNumberOfField(Grid1, "fdrpln.empnum");
                var columnChanged = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                var historyList = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, idColumnIndex).Split('-')[0].Trim() && x.DataField == columnChanged);
                if (historyList.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(historyList, historyList[0].DataField, "Employee", Grid1.get_TextMatrix(Grid1.Row, idColumnIndex), "", this);
                }
                // The key is marked handled even when no matching history entries are found.
                eventArgs.Handled = true;
            }
            else if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (NorveTor.SQL.Connection dbConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(dbConnection);
                }
            }
            else
            {
                int KgrdVar = 0;
                GridManager.Grd_Dwn(ref KgrdVar, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this,Text2));
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Grid1);
                }
            }
        }

        /// <summary>
        /// Passes the typed character to Grd_Prs as an int code, along with the shared Changes
        /// flag.
        /// </summary>
        private void Grid1_KeyPressEvent(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        /// <summary>
        /// After the standard row/column update, entering an empty column 4 on a row whose column 1
        /// holds an employee number above 0 triggers a lookup of a default wage group for that row.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal ThsRco = 0;
            string ThsEmp = "";
            decimal WkgWgp = 0;	//Working Wage Group
            decimal GrpNum = 0;
            decimal JobWgp = 0;
            decimal EmpWgp = 0;
            decimal WagGrpEmpOrJob = 0;	//Wage Group Number for Employee of Job
            string WagGrpDsc = "";	//Wage Group Description
            string NewWagVal = "";	//New Wage Group Number
            string Cmd_0 = "";	//For storing SQL commands
            string[] Cll_0 = null;
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                if (Grid1.Col == 4 //Column
                && Grid1.get_TextMatrix(Grid1.Row, 4) == "")
                { //Wage Group
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)) > 0)
                    { //Emploee Number
                        using(NorveTor.SQL.Connection dbConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            ThsRco = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)); //Emploee Number
                            // Reads paypst and paygrp for the employee. The two Str_Nxt_Str calls
                            // below take the tab-separated values in that order.
                            ThsEmp = ZalriRix.DataAccess.MiddleMan.GetField(dbConnection, "employ", "paypst,paygrp", ThsRco.ToString(), "recnum");
                            WkgWgp = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref ThsEmp, "\t")); //Employee Pay State No
                            EmpWgp = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref ThsEmp, "\t")); //Employee Wage Group No
                            //If Pay State No Or Employee Pay Group No are available
                            JobWgp = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text); //Job No
                            if (JobWgp > 0 | EmpWgp > 0)
                            {
                                //Job No Is Found Check also Job Wage Group
                                if (JobWgp > 0)
                                {
                                    //We use "SQL Commands" in this code instead of other one to get PAYGRP
                                    Cmd_0 = "jobpgp.paygrp"; //Fields(s)
                                    Cmd_0 = "Select " + Cmd_0 + " from jobpgp where recnum = " + JobWgp.ToString() + " And reggrp = " + WkgWgp.ToString(); //DataSource
                                    Cll_0 = new string[2];
                                    RowData cmdResult = dbConnection.ReadData(Cmd_0);
                                    List<string> fieldData = cmdResult.GetFieldData();
                                    if (fieldData.Count > 0 )
                                    {
                                        Cll_0 = StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
                                        // The group is taken from index 1 of the first returned
                                        // row's converted array.
                                        GrpNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Cll_0[1]);
                                    }
                                    else
                                    {
                                        GrpNum = EmpWgp;
                                    }
                                }
                                else
                                {
                                    GrpNum = EmpWgp; //Employee Wage Group No
                                }
                                // A positive group number is formatted as "number - grpnme", for
                                // example "7 - " followed by that group's name.
                                if (GrpNum > 0)
                                {
                                    WagGrpDsc = ZalriRix.DataAccess.MiddleMan.GetField(dbConnection, "paygrp", "grpnme", GrpNum.ToString(), "recnum");
                                    //Wage Group No And Description
                                    NewWagVal = GrpNum.ToString() + " - " + WagGrpDsc;
                                }
                            }
                        }
                    };
                    // The default is written through Grd_Dft only when a value was built. An empty
                    // result leaves the cell untouched.
                    if (NewWagVal != "")
                    {
                        GridManager.Grd_Dft(3, Text2, Grid1, NewWagVal);
                    }
                }
            }
        }

        private void Grid2_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool Cancel = false;
            GridManager.Grd_Srt(Grid2, false, ref Cancel);
            Grid2.ClearMultiSelect();
            Grid2.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid2_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid2, Text3);
        }

        private void Grid2_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid2, Text3);
        }

        private void Grid2_MouseDownEvent(System.Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid2, Text3, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }
        
        private void Grid2_MultiCellSelectionChanged(object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
        }

        private void Grid2_Scroll(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
        }

        private void Grid2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Grid2.Redraw == true)
            {
                if (SSTab1.SelectedTab.Name != "_SSTab1_TabPage1"){ 
                    SSTab1.SelectedTab = SSTab1.TabPages["_SSTab1_TabPage1"];
                }
            }
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid2);
        }

        /// <summary>
        /// Same key handling as Grid1, but history comes from subcontractorsGridHistories keyed by
        /// the fdrpsb.vndnum column and labelled "Vendor". Grd_Dwn is called without the job/phase
        /// argument.
        /// </summary>
        private void Grid2_KeyDownEvent(System.Object eventSender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.F12
                && Grid2.CurrentCellHasChangeHistory)
            {
                //show change history from array
                int idColumnIndex = GridManager.GetColumnNumberOfField(Grid2, "fdrpsb.vndnum");
                var columnChanged = GridManager.GetFieldOfColumnNumber(Grid2, Grid2.Col);
                var historyList = subcontractorsGridHistories.FindAll(x => x.RecordKey == Grid2.get_TextMatrix(Grid2.Row, idColumnIndex).Split('-')[0].Trim() && x.DataField == columnChanged);
                if (historyList.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(historyList, historyList[0].DataField, "Vendor", Grid2.get_TextMatrix(Grid2.Row, idColumnIndex), "", this);
                }
                eventArgs.Handled = true;
            }
            else if (eventArgs.KeyCode == Keys.F8 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
            {
                using (NorveTor.SQL.Connection dbConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(dbConnection);
                }
            }
            else
            {
                int KgrdVar = 0;
                GridManager.Grd_Dwn(ref KgrdVar, 0, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2]);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Grid2);
                }
            }

        }

        private void Grid2_KeyPressEvent(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref KeyAscii, Grid2, Text3, ref Changes, Btn_Gtx[2]);
        }

        private void Grid2_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid2);
        }

        private void Grid2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid2, Text3, Btn_Gtx[2]);
        }

        /// <summary>
        /// Grid2 has no default lookup; it only updates the editor state and the selection sum.
        /// </summary>
        private void Grid2_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[2], Text3, Grid2, Text1[0].Enabled);
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
        }

        private void Grid3_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool Cancel = false;
            GridManager.Grd_Srt(Grid3, false, ref Cancel);
            Grid3.ClearMultiSelect();
            Grid3.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid3_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid3, Text4);
        }

        private void Grid3_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[3], Grid3, Text4);
        }

        private void Grid3_MouseDownEvent(System.Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[3], Grid3, Text4, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }
        
        private void Grid3_MultiCellSelectionChanged(object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid3.GetTextForSumOfSelectedCells(true);
        }

        private void Grid3_Scroll(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid3, Btn_Gtx[3], Text4);
        }

        /// <summary>
        /// Entering Grid3 selects the third tab when Redraw is on, then clears WndSql and runs
        /// Grd_Gfc.
        /// </summary>
        private void Grid3_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Grid3.Redraw == true)
            {
                if (SSTab1.SelectedTab.Name != "_SSTab1_TabPage2") {
                    SSTab1.SelectedTab = SSTab1.TabPages["_SSTab1_TabPage2"];
                }
            }
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid3);
        }

        /// <summary>
        /// Same key handling as Grid1, but history comes from equipmentGridHistories keyed by the
        /// fdrpeq.eqpnum column and labelled "Equipment". The job/phase lookup is made against
        /// Text4.
        /// </summary>
        private void Grid3_KeyDownEvent(System.Object eventSender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.F12
                && Grid3.CurrentCellHasChangeHistory)
            {
                //show change history from array
                int idColumnIndex = GridManager.GetColumnNumberOfField(Grid3, "fdrpeq.eqpnum");
                var columnChanged = GridManager.GetFieldOfColumnNumber(Grid3, Grid3.Col);
                var historyList = equipmentGridHistories.FindAll(x => x.RecordKey == Grid3.get_TextMatrix(Grid3.Row, idColumnIndex).Split('-')[0].Trim() && x.DataField == columnChanged);
                if (historyList.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(historyList, historyList[0].DataField, "Equipment", Grid3.get_TextMatrix(Grid3.Row, idColumnIndex), "", this);
                }
                eventArgs.Handled = true;
            }
            else if (eventArgs.KeyCode == Keys.F8 && Grid3.Col == Grid3.ColSel && Grid3.Row == Grid3.RowSel)
            {
                using (NorveTor.SQL.Connection dbConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(dbConnection);
                }
            }
            else
            {
                int KgrdVar = 0;
                GridManager.Grd_Dwn(ref KgrdVar, 0, ref Changes, Grid3, Text4, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[3],FormManager.FindJobAndPhase(this,Text4));
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Grid3);
                }
            }

        }
        #endregion
    }
}
