/*
 * Runs the employee maintenance form's lifecycle and the event handling for its calculations grid,
 * Grid1. Load fills the coded drop-down lists, chooses the ACH or EFT direct deposit frame and the
 * tax-year limits by product edition, sets menu and security states, and finally resets Changes so
 * that setup does not count as an edit. FormClosing uses IsRecordChanged to ask about saving,
 * Resize and LocationChanged keep the docked custom-fields window beside the form, and Closed
 * releases handlers, locks and helper objects. The Grid1 handlers pass keys, clicks and scrolling
 * to GridManager, with Text2 as the edit box and Btn_Gtx[1] as the companion button, and share the
 * Changes counter by ref. Grid1.Redraw being false marks the loading phase, during which some
 * handlers skip their extra work.
 */
using ZalriRix.MasterBuilder.CodePort;

using System.Windows.Forms;
using System.Drawing;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using NorveTor.SQL;
using System;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.HelpViewer;


namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    partial class Frm5_2_1
        : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
		private
			void Frm5_2_1_Load(Object eventSender, System.EventArgs eventArgs)
		{
			// One connection serves both the empque row count and the federal income tax calc
			// lookup further down; `using var` disposes it when the method returns, and whrStr is
			// declared on the same line.
			using var setupCon = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection();            string whrStr;

			// Each item starts with its numeric code, and codes are added in ascending order. For
			// lists that start at 1 the item index is the code minus one (code 3 "Quit" is index
			// 2); for lists that start at 0 the index equals the code.
			EmplComb[0].Items.Add("1 - Current");
			EmplComb[0].Items.Add("2 - On leave");
			EmplComb[0].Items.Add("3 - Quit");
			EmplComb[0].Items.Add("4 - Laid off");
			EmplComb[0].Items.Add("5 - Terminated");
			EmplComb[0].Items.Add("6 - On probation");
			EmplComb[0].Items.Add("7 - Deceased");
			EmplComb[0].Items.Add("8 - Retired");
			EmplComb[7].Items.Add("1 - Male");
			EmplComb[7].Items.Add("2 - Female");
			EmplComb[7].Items.Add("3 - Nonbinary");
			EmplComb[1].Items.Add("0 - Unassigned");
			EmplComb[1].Items.Add("1 - Single");
			EmplComb[1].Items.Add("2 - Married");
			EmplComb[1].Items.Add("3 - Single with dependents");
			EmplComb[1].Items.Add("4 - Married with dependents");
			EmplComb[3].Items.Add("0 - Unassigned");
			EmplComb[3].Items.Add("1 - Hourly");
			EmplComb[3].Items.Add("2 - Shift");
			EmplComb[3].Items.Add("3 - Day");
			EmplComb[3].Items.Add("4 - Week");
			EmplComb[3].Items.Add("5 - Salary");
			EmplComb[3].Items.Add("6 - Piece");
			EmplComb[3].Items.Add("7 - Commission");
			// EmplComb[4] is moved onto EmplComb[8]'s position, so the dental coverage and race
			// lists occupy the same spot on the form.
			EmplComb[4].Location = EmplComb[8].Location;
			EmplComb[4].Items.Add("0 - Unassigned");
			EmplComb[4].Items.Add("1 - No dental insurance or coverage");
			EmplComb[4].Items.Add("2 - Payee");
			EmplComb[4].Items.Add("3 - Payee, spouse and dependents");
			EmplComb[4].Items.Add("4 - Payee and spouse");
			EmplComb[4].Items.Add("5 - Payee and dependents");
			EmplComb[8].Items.Add("0 - Decline to state");
			EmplComb[8].Items.Add("1 - White (not Hispanic/Latino)");
			EmplComb[8].Items.Add("2 - Black/African American");
			EmplComb[8].Items.Add("3 - Hispanic/Latino (any race)");
			EmplComb[8].Items.Add("4 - Asian");
			EmplComb[8].Items.Add("5 - American Indian/Alaska Native");
			EmplComb[8].Items.Add("6 - Native Hawaiian/Pacific Islander");
			EmplComb[8].Items.Add("7 - Two or more races");
			// new combo box for benefit eligibility
			EmplComb[9].Items.Add("1 - Regular full-time");
			EmplComb[9].Items.Add("2 - Regular part-time");
			EmplComb[9].Items.Add("3 - Temporary full-time");
			EmplComb[9].Items.Add("4 - Temporary part-time");

			EmplComb[2].Items.Add("1 - Weekly");
			EmplComb[2].Items.Add("2 - Bi-weekly");
			EmplComb[2].Items.Add("3 - Semi-monthly");
			EmplComb[2].Items.Add("4 - Monthly");
			EmplComb[2].Items.Add("5 - Quarterly");
			EmplComb[2].Items.Add("6 - Semi-annual");
			EmplComb[2].Items.Add("7 - Annual");
			EmplComb[11].Items.Add("1 - Per period");
			EmplComb[11].Items.Add("2 - Per hour");
			EmplComb[12].Items.Add("1 - Per period");
			EmplComb[12].Items.Add("2 - Per hour");
			// Filing status choices for the federal W-4 fields, numbered from 1.
			EmplComb[5].Items.Add("1 - Single or Married filing separately");
			EmplComb[5].Items.Add("2 - Married filing jointly (or Qualifying widow(er))");
			EmplComb[5].Items.Add("3 - Head of household");

			// These loops fill only indexes 1 to 4 of each control array, one per bank account
			// row, so index 0 of each array gets no items.
			for (int idx = 1; idx < 5; idx++)
			{
				ActTyp[idx].Items.Add("1 - Checking");
				ActTyp[idx].Items.Add("2 - Savings");
			}
			for (int idx = 1; idx < 5; idx++)
			{
				EFTStatus[idx].Items.Add("0 - None");
				EFTStatus[idx].Items.Add("1 - Active");
				EFTStatus[idx].Items.Add("2 - Inactive");
			}
			for (int idx = 1; idx < 5; idx++)
			{
				RteTyp[idx].Items.Add("0 - None");
				RteTyp[idx].Items.Add("1 - Dollar amount");
				RteTyp[idx].Items.Add("2 - Percent of net pay");
				RteTyp[idx].Items.Add("3 - Remainder of check");
			}
			for (int idx = 1; idx < 5; idx++)
			{
				RteTypEFT[idx].Items.Add("0 - None");
				RteTypEFT[idx].Items.Add("1 - Dollar amount");
				RteTypEFT[idx].Items.Add("2 - Percent of net pay");
				// Same choices as RteTyp, spelled for the EFT frame that the Canadian edition
				// shows.
				RteTypEFT[idx].Items.Add("3 - Remainder of cheque");
			}
			for (int idx = 1; idx < 5; idx++)
			{
				Prenote[idx].Items.Add("0 - None");
				Prenote[idx].Items.Add("1 - Prenote");
				Prenote[idx].Items.Add("2 - 10 day wait");
				Prenote[idx].Items.Add("3 - Active");
				Prenote[idx].Items.Add("4 - Inactive");
			}
			// The edition decides which direct deposit frame is visible. Canada also brings the
			// EFT frame to the front so it draws over the ACH frame, and any other edition leaves
			// both frames as designed.
			ProductEdition thisProductEdition = AppInit.GateKeeper.GetProductEdition();
			switch (thisProductEdition)
			{
				case ProductEdition.UnitedStates:
					{
						Frame_ACH.Visible = true;
						Frame_EFT.Visible = false;
						Frame_EFT.SendToBack();
						break;
					}
				case ProductEdition.Canada:
					{
						Frame_ACH.Visible = false;
						Frame_EFT.Visible = true;
						Frame_EFT.BringToFront();
						break;
					}
			}

			// Direct deposit editing starts disabled on both the toolbar button and the menu item.
			btnEditDirectDepositInfo.Enabled = false;
			this.Mnu_EditDirectDepositInfo.Enabled = false;

			ImportantNotes.SetFonts();

			// ThsFle names the table that Frm_Frm_Lod, UDF population and Mnu_Count_Click all work
			// on.
			ThsFle = "employ";
			// Grid1's column-to-field map, with the row ID field _idnum last; the F12 history
			// lookup in Grid1_KeyDownEvent reads row IDs from the grid's last column.
			this.Grid1.Tag = "" + "empqtd.clcnum,empqtd.active,empqtd.dedrte,empqtd.dedmax,empqtd.mrtsts,empqtd.allows,empqtd.addall," + "empqtd.annall,empqtd.tblnum,empqtd.addste,empqtd.offset,empqtd.td1cde,empqtd.othcrd," + "empqtd.dsbldp,empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr," + "mscfld.empytd,empqtd._idnum";

			// Messages and grid repaints stay off until the loading steps finish. While Redraw is
			// false, Grid1_RowColChange skips its status bar updates and Grid1_Enter does not
			// switch tabs.
			blnSkipMsge = true;
			Grid1.Redraw = false;
			Grid2.Redraw = false;

			// store the original caption so it can be changed dynamically later
			formBasicCaption = this.Text;

			// For Custom UDF Tab functionality
			ConfigureToolBar();

			// Order matters here: the UDF population right after this call reads the record number
			// from Text1[0].Text.
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

			// Loads custom field values for this table and the current record number, converted
			// from the text box by Str_Num_Val.
			_udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
			// When true, custom fields appear in a separate window docked at the form's right
			// edge, which Resize and LocationChanged keep in place.
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			InitializeACATabControls();
			InitializeW4InfoTabControls();

			// Both grids repaint again only after the ACA and W-4 tabs are set up.
			Grid1.Redraw = true;
			Grid2.Redraw = true;

			blnSkipMsge = false;

			// FrmSave keeps the global PmSave value from load time; the Alaska and Quebec handlers
			// write it back before they open their forms.
			FrmSave = GlobalConstants.PmSave;
			// The delete right is captured once per form load from the global flag.
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
			//For SP-1-1430463 - Picking up current payroll tax year values
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
			{
				// The US edition copies the current tax year's social security rates, wage caps
				// and dollar caps for employee and employer into fields on the form.
				ZalriRix.PayrollTax.PayrollTaxes loPayrollTaxes = new ZalriRix.PayrollTax.PayrollTaxes();
				taxYear = loPayrollTaxes.TaxYear;
				employeeSocialSecurityTaxRate = loPayrollTaxes.EmployeeSocialSecurityTaxRate;
				employeeSocialSecurityMaxWage = loPayrollTaxes.EmployeeSocialSecurityMaxWage;
				employeeSocialSecurityMaxDollars = loPayrollTaxes.EmployeeSocialSecurityMaxDollars;
				employerSocialSecurityTaxRate = loPayrollTaxes.EmployerSocialSecurityTaxRate;
				employerSocialSecurityMaxWage = loPayrollTaxes.EmployerSocialSecurityMaxWage;
				employerSocialSecurityMaxDollars = loPayrollTaxes.EmployerSocialSecurityMaxDollars;
				loPayrollTaxes = null;

			}
			else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				// The Canadian edition hides the W-2 options panel and copies CPP, EI, Quebec EI,
				// QPP and second CPP/QPP rates and maximum wages.
				pnlW2options.Visible = false;
				ZalriRix.PayrollTax.PayrollTaxes_Canada loPayrollTaxes = new ZalriRix.PayrollTax.PayrollTaxes_Canada();
				taxYear = loPayrollTaxes.TaxYear;
				employeeCPPTaxRate = loPayrollTaxes.EmployeeCPPTaxRate;
				employeeCPPMaxWage = loPayrollTaxes.EmployeeCPPMaxWage;
				employerCPPTaxRate = loPayrollTaxes.EmployerCPPTaxRate;
				employerCPPMaxWage = loPayrollTaxes.EmployerCPPMaxWage;

				employeeEITaxRate = loPayrollTaxes.EmployeeEITaxRate;
				employeeEIMaxWage = loPayrollTaxes.EmployeeEIMaxWage;
				employerEITaxRate = loPayrollTaxes.EmployerEITaxRate;
				employerEIMaxWage = loPayrollTaxes.EmployerEIMaxWage;

				employeeQuebecEITaxRate = loPayrollTaxes.EmployeeQuebecEITaxRate;
				employeeQuebecEIMaxWage = loPayrollTaxes.EmployeeQuebecEIMaxWage;
				employerQuebecEITaxRate = loPayrollTaxes.EmployerQuebecEITaxRate;
				employerQuebecEIMaxWage = loPayrollTaxes.EmployerQuebecEIMaxWage;

				employeeQPPTaxRate = loPayrollTaxes.EmployeeQPPTaxRate;
				employeeQPPMaxWage = loPayrollTaxes.EmployeeQPPMaxWage;
				employerQPPTaxRate = loPayrollTaxes.EmployerQPPTaxRate;
				employerQPPMaxWage = loPayrollTaxes.EmployerQPPMaxWage;

				secondCPPTaxRate = loPayrollTaxes.SecondCPPTaxRate;
				secondCPPMaxWage = loPayrollTaxes.SecondCPPMaxWage;
				secondQPPTaxRate = loPayrollTaxes.SecondQPPTaxRate;
				secondQPPMaxWage = loPayrollTaxes.SecondQPPMaxWage;

				loPayrollTaxes = null;

				whrStr = "Select recnum From empque";
				// If the empque table has no rows, the Quebec personal tax credit update item is
				// removed from the Options menu for the life of this form.
				if (MiddleMan.Dbs_Qry_Cnt(setupCon, whrStr) == 0)
				{
					Mnu_Options.DropDownItems.RemoveByKey("Mnu_UpdateQuebecPersonalTaxCredits");
				}
			}
			//End of SP-1-1430463
			Mnu_Delete.Enabled = false;
			// Commands that need a loaded record start disabled: delete, cut, two view buttons,
			// earnings, payroll and audit payroll.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Btn_View[2].Enabled = false;
			Btn_View[3].Enabled = false;
			Mnu_Earnings.Enabled = false;
			Mnu_Payroll.Enabled = false;
			Mnu_AuditPayroll.Enabled = false;

			Mnu_Inactive.Enabled = false; // reset the menu state upon form load

			// Supervisors keep the View menu with its history items disabled; every other user
			// loses the View menu entirely.
			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			// The foreach casts each top-level item to ToolStripMenuItem, so every top-level entry
			// must be one. Handlers added here are removed again in Frm5_2_1_Closed.
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				AddMenuItemHandlers(menuItem);
			}

			// Only users with payroll admin rights see this check box.
			Check1[11].Visible = DataAccess.PayrollSecurity.UserHasPayrollAdminRights;

			// move the state code text box
			// it is going to be different sized for Canada vs US
			// so set it here
			FormManager.AdjustStateAndZipCodeTextboxForCanada((Text1[41]), (Text1[8]));


			//Finds The income tax calc reference we need for entering/adjust W-4 information
			//Because it's a unique "TaxTyp" entry we shouldn't have to request data from the user or make
			//any assumptions. If something happens and it isn't there we will just open the form without
			//defining the ref# -which is the same as no ref# setup anyway
			federalIncomeTaxCalcNumber = (int) MBString.Str_Num_Val(MiddleMan.GetField(setupCon, "payded", "recnum", "5", "taxtyp"));

			// The existing comment gives the reason for starting on tab 0; tab index 4 holds Grid1
			// and index 5 holds Grid2, as the Resize switch shows.
			SSTab1.SelectedIndex = 0;	// for CQ Report Properties, initial selection must be tab index 0 (Basic Info)

            // Resetting the counter after every load step means IsRecordChanged reports no edits
            // for a freshly opened form.
            Changes = 0;

			// Clears the pane that shows the sum of selected grid cells.
			StatusBar1.Items[1].Text = string.Empty;

			WindowState = FormManager.GetDefaultWindowState(this);
		}
		/// <summary>
		/// Asks whether to save only for some close reasons; the event's Cancel flag keeps the form
		/// open when the user cancels or the save leaves changes pending.
		/// </summary>
		private
			void Frm5_2_1_FormClosing(Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
            CloseReason Cancel = eventArgs.CloseReason;
            // CloseReason values run None 0, WindowsShutDown 1, MdiFormClosing 2, UserClosing 3,
            // TaskManagerClosing 4, FormOwnerClosing 5, ApplicationExitCall 6. The test therefore
            // covers 1, 3 and 4; MDI parent, owner and application-exit closes skip the prompt.
            if ((Cancel == CloseReason.WindowsShutDown || Cancel >= CloseReason.UserClosing && Cancel <= CloseReason.TaskManagerClosing))
            {
                // On Yes the record is saved, and the close is cancelled if IsRecordChanged is
                // still nonzero afterwards. Cancel keeps the form open, and any other answer, such
                // as No, lets it close without saving.
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case (int)DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() == 0)
                        {
                        }
                        else
                        {
                            eventArgs.Cancel = true;
                        }

                        break;
                    case (int)DialogResult.Cancel:
                        eventArgs.Cancel = true;

                        break;
                }
            }
		}
		private
			void Frm5_2_1_Resize(Object eventSender, System.EventArgs eventArgs)
		{
			// Resize fires while the designer code runs, before the grids and tabs exist.
			if (isInitializingComponent)
			{
				return;
			}
			Grid1.Redraw = false;
			Grid2.Redraw = false;

			try
			{
				// Only the visible grid's edit box and button are realigned: Grid1 for tab 4 and
				// Grid2 for tab 5. Any exception is logged and swallowed so that Redraw is still
				// turned back on below.
				switch (SSTab1.SelectedIndex)
				{
					case 4 : 
						GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
						 //Adjust States
						break;
					case 5 : 
						GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
						 //Adjust Earnings
						break;
				}
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
			}

			Grid1.Redraw = true;
			Grid2.Redraw = true;

			SetACACoveredIndividualsDisplay();

            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;

            // In docked mode, maximizing closes the custom-fields window and saves the docking
            // state as off. Otherwise the window is placed at the form's right edge, and its
            // height is trimmed if it is taller than the form.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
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

            // The title is rebuilt from the caption stored at load on every resize, so earlier
            // shortened titles are never the input.
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

        }
		private
			void Frm5_2_1_LocationChanged(Object eventSender, System.EventArgs eventArgs)
		{
			// HasLoaded blocks moves raised during loading. After that, a visible docked
			// custom-fields window follows the form's right edge.
			if (this.isInitializingComponent || this.HasLoaded == false)
				return;

			//the moved event occurs even when the form is loading
			//it causes the panel to show before all looks correct, so we just ignore that
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{
				customFields.Left = this.Left + this.Width;
				customFields.Top = this.Top;
			}
		}

        private
            void Frm5_2_1_Closed(Object eventSender, System.EventArgs eventArgs)
        {
            // Removes the handlers added in Load, then releases the record reservation, the popup
            // and _dropMan, in that order, before the global unload.
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }

            // make sure we lose our reservation lock (record may still belong to us)
            employeeRecordReservation.Dispose();

            popup.Dispose();

            // making sure to dispose of the worker object when we are done.
            // otherwise we will fail if we open another window--as is common in the case of this window
            _dropMan.Dispose();


            // clear the open form ID so other forms may be opened
            OnlFrm = 0;

            // OnlFrm is cleared before the global unload; the docked custom-fields window, if any,
            // is closed and disposed last.
            FormManager.Frm_Unl_Glb(this);
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        /// <summary>
        /// When the form loses activation with the calculations tab showing, Grid1_Leave runs so
        /// the grid's leave-focus handling is not skipped.
        /// </summary>
        private
			void Frm5_2_1_Deactivate(Object sender, System.EventArgs e)
		{
			if (SSTab1.SelectedIndex == 4)
			{
				Grid1_Leave(sender, e);
			}
		}
		private
			void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
		{
			// Realigns Text2 and Btn_Gtx[1] after a column width change.
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		private
			void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
		{
			// Sorts Grid1 on header double-click, with sortedEditableGridWithLineNum passed by
			// ref, then drops any multi-cell selection and repaints the headers.
			GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }
        private
            void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}
		private
			void Grid1_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Calculations need a record number. Without one, a message is shown and focus is
			// pushed back to Text1[0].
			if (Text1[0].Text == "")
			{
				MBMessageBox.mbMsgBox("You need to enter a record number before accessing calculations!");
				FormManager.Frm_Set_Fcs(Text1[0]);
				//Force the focus off
			}
			else
			{
				// Entering Grid1 from another tab switches to the calculations tab, but only after
				// loading, while Redraw is true.
				if (Grid1.Redraw && SSTab1.SelectedIndex != 4)
				{
					SSTab1.SelectedIndex = 4;
				}

                GridManager.Grd_Gfc(Grid1);
			}
		}
        private void Grid1_KeyDownEvent(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // F12 on a cell with history shows the changes recorded for that row ID and column
            // field. The key is marked handled even when no history entry matches.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
            {
                if (Grid1.CurrentCellHasChangeHistory)
                {
                    int rowIDColumn = Grid1.Cols - 1;
                    string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                    System.Collections.Generic.List<ZalriRix.MasterBuilder.UIManagement.FieldChange> filteredList = calculationsGridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIDColumn) && x.DataField == columnDataField);
                    if (filteredList.Count > 0)
                    {
                        // found matching history
                        ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(filteredList, filteredList[0].DataField, "Row", Grid1.Row.ToString(), this);
                    }
                    eventArgs.Handled = true;
                    return;
                }
            }
            // Outside lookup mode, F4 and F5 do nothing in this grid.
            if (Grid1.Lookup == false)
            {
                if (eventArgs.KeyCode == System.Windows.Forms.Keys.F4 || eventArgs.KeyCode == System.Windows.Forms.Keys.F5)
                {
                    return;
                }
            }
            int retPstIdx = 0;
            int retEdt1 = 0;
            int retPst2 = 0;
            int retPst3 = 0;
            int retComCol = 0;
            // Delete, or X with modifier value 2, goes through the deletion checks. The selection
            // is ordered so retEdt1 is the top row; for example, Row 7 and RowSel 3 become rows 3
            // to 7. If NoDeleteMessageShown returns true, handling stops here.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Delete || eventArgs.KeyCode == System.Windows.Forms.Keys.X && EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers) == 2)
            {
                //Delete key.  Key=46
                bool deleteSubordinatesWithDetail;
                if (CheckRowsForDelete(out deleteSubordinatesWithDetail, out retComCol))
                {
                    retEdt1 = Grid1.Row;
                    retPstIdx = Grid1.RowSel;
                    if (retEdt1 > retPstIdx)
                    {
                        // swap here so first row is the smallest
                        MBNumber.Swp_Num_Int(ref retEdt1, ref retPstIdx);
                    }
                    // to streamline code just send full width to confirmation---it will be set to
                    // entire width if not already set
                    bool confirmDeletion = false;
                    // if we have hit the right, make sure we set the flag
                    if (retComCol == (Grid1.Cols - 1))
                    {
                        // A selection that reaches the last column is flagged so that deletion
                        // asks for confirmation.
                        confirmDeletion = true;
                    }
                    if (NoDeleteMessageShown(retEdt1, retPstIdx, deleteSubordinatesWithDetail, confirmDeletion))
                    {
                        return;
                    }
                }
            }
            // Paste into the calculations grid is refused with a beep.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.V && EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers) == 2)
            {
                //Ctrl-V - Paste  Key=172, Modifier=2(ctrl key)
                System.Media.SystemSounds.Beep.Play();
                return;
            }
            // F8 with a single selected cell opens the pick list on its own connection; every
            // other key goes to Grd_Dwn, which can update Changes through its ref argument.
            if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using var oLiveCon = DatabaseConnection.singleton.Database.CreateConnection();
                {
                    Pck_Lst(oLiveCon);
                }
            }
            else
            {
                GridManager.Grd_Dwn(ref retPst2, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

                // Refreshes the security indicator after the key has been processed, when security
                // display is on.
                if (IsShowingSecurity == true)
                {
                    FormManager.UpdateSecurityIndicator(Grid1);
                }

                if (retPst3 == -1)
                {
                    Grid1.RaiseRowColChange();
                }
            }
        }
        private
			void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// The typed character is passed to Grd_Prs as an int code by ref, together with
			// Changes.
			int vlrret = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref vlrret, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}
		private
			void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
		{
			string pmTxt = string.Empty;
			string strTmp = string.Empty;
			string maxTxt = string.Empty;
			string tmpVal = string.Empty;

            int rowNumber;

			rowNumber = Grid1.Row;

            //update the rate and max amounts if user selected a new tax code:
            if (Grid1.Col == 1 && Grid1.get_TextMatrix(rowNumber, 1) != "")
            {
                if (Text2.BackColor.Equals(SystemColors.Window))
                {
                    using var orgCon = DatabaseConnection.singleton.Database.CreateConnection();
                    {
                        tmpVal = (Grid1.get_TextMatrix(rowNumber, 1) == "") ? "0" : MBString.Str_Num_Val(Grid1.get_TextMatrix(rowNumber, 1)).ToString();
                        // The rate and maximum come back as one tab-separated string. Reading the
                        // same ref string twice at position 1 gives the rate first and then the
                        // maximum; for example, "1.5\t1000" gives "1.5" and "1000".
                        strTmp = MiddleMan.GetField(orgCon, "payded", "dftrte,dftmax", tmpVal, "recnum");
                        pmTxt = MBString.Str_Nxt_Str(1, ref strTmp, "\t");
                        maxTxt = MBString.Str_Nxt_Str(1, ref strTmp, "\t");
                        // A newly chosen tax code sets column 2 to "Yes" and overwrites columns 3
                        // and 4 with the defaults.
                        Grid1.set_TextMatrix(rowNumber, 2, "Yes");
                        Grid1.set_TextMatrix(rowNumber, 3, pmTxt);
                        Grid1.set_TextMatrix(rowNumber, 4, maxTxt);
                    }
                }
            }
            GridManager.Grd_Lvc(Grid1);
		}
		private
			void Grid1_Leave(Object eventSender, EventArgs eventArgs)
		{
            // Completes the grid's leave-focus handling with the shared edit box and button.
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

		private
			void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
		{
            var pntTmp = new System.Drawing.Point(eventArgs.X, eventArgs.Y);
            // Builds the click point from the mouse coordinates; the popup menu, TextPop and popup
            // are passed by ref so GridManager can change them.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, pntTmp, ref popup);
        }
        private
            void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            // Shows the sum of the selected cells in the second status bar pane.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
		private
			void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
		{
			// Grd_Chg is told whether the record number box is enabled. The extra steps below run
			// only after loading, while Redraw is true.
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                if (Grid1.Col == 1 && Grid1.get_TextMatrix(Grid1.Row, 1) != "")
                {
                    // In the tax code column, Str_Not_Ins is checked against digits and space, and
                    // a true result resets the grid's edit properties.
                    if (MBString.Str_Not_Ins(0, Grid1.get_TextMatrix(Grid1.Row, 1), ("" + "1234567890 ")))
                    {
                        GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                    }
                }
                else if (Grid1.Col >= 5 && Grid1.Col <= 10)
                {
                    // In columns 5 to 10 of the federal income tax row, the status bar points to
                    // the W-4 tab. For example, with federalIncomeTaxCalcNumber 12 and a row code
                    // of "12", the message appears.
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(this.Grid1.Row, 1)) == federalIncomeTaxCalcNumber)
                    {
                        StatusBar1.Items[0].Text = "Enter or adjust federal W-4 information on the W-4 Information tab";
                    }
                }
            }
        }
		private
			void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
		{
			// Keeps the edit box and button aligned while Grid1 scrolls.
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
        private
            void Image1_DoubleClick(Object eventSender, EventArgs eventArgs)
        {
            // Double-clicking the image does the same thing as the Image menu item.
            Mnu_Image_Click(Mnu_Image, eventArgs);
        }
        public void Mnu_Image_Click(Object eventSender, EventArgs eventArgs)
        {
            // Text1[44] holds the employee's image file (employ.imgfle).
            ZalriRix.MasterBuilder.IO.FileIO.Fil_Img_Vew(Text1[44], ref Changes, ThsFle);
        }
        /// <summary>
        /// Opens the Alaska domicile form for the current employee. It returns early when the menu
        /// tag names a restricted action or Frm_Vld_Rcd rejects the record number.
        /// </summary>
        public void Mnu_Alaska_Click(Object eventSender, EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }
            if (!FormManager.Frm_Vld_Rcd(Text1[0]))
            {
                return;
            }
            // The global save setting is restored from the load-time value before the child form
            // opens.
            GlobalConstants.PmSave = FrmSave;
            AlaskaDomicile.DefInstance.mcurEmpRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(AlaskaDomicile.DefInstance, 1);
        }
        /// <summary>
        /// Works like Mnu_Alaska_Click, but opens the Quebec tax information form.
        /// </summary>
        public void Mnu_Quebec_Click(Object eventSender, EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }
            if (!FormManager.Frm_Vld_Rcd(Text1[0]))
            {
                return;
            }

            GlobalConstants.PmSave = FrmSave;
            QuebecTaxInformation.DefInstance.mcurEmpRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(QuebecTaxInformation.DefInstance, 1);

        }

        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            // A HelpContextID of 0 falls back to help topic 1, and the help manager is disposed
            // after the call.
            using (HelpManager obj = new HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                if (HelpContextID != 0)
                {
                    obj.ShowHelp(HelpContextID);
                }
                else
                {
                    obj.ShowHelp(1);
                }
            }
        }

        /// <summary>
        /// Unsaved changes must be saved before copying. Any answer other than Yes, or a save that
        /// leaves SavSuc at 0, stops the copy.
        /// </summary>
        public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
        {
            // For SP-1-485512, prompt the user when record is changed, before copying.
            if (IsRecordChanged() != 0)
            {
                if (MBMessageBox.mbMsgBox("Changes need to be saved prior to copying this employee record.\n\nDo you want to save changes now?", 36, "") == MBMessageBox.mbYes)
                {
                    // SavBtn is -1 only while this save runs, and SavSuc is cleared first so that
                    // only a successful save can make it nonzero.
                    SavBtn = -1;
                    SavSuc = 0;
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    SavBtn = 0;
                    if (SavSuc == 0)
                    {
                        // user disallowed saving OR save failed due to record reservation
                        return;
                    }
                }
                else
                {
                    // user clicked Cancel
                    return;
                }
            }

            this.Cursor = Cursors.WaitCursor;

            // Covered-individual rows are cleared before Frm_Cpy_Txt captures the form, then
            // reloaded and redisplayed for the year chosen in cmbACAYear.
            DeleteAllCoveredIndividualRows();

			CpyTxt = FormManager.Frm_Cpy_Txt(this);


            //Make a copy of this form's UDF object.
            _copyUDMan = new UDFManager();
            // Each UDF entry is rebuilt as a new UDFObject in _copyUDMan, so the copy does not
            // share entry objects with _udfMan.
            foreach (UDFObject thisObj in _udfMan.UDFData)
            {
                UDFObject newUDF = new UDFObject(thisObj.TableDotField, thisObj.DisplayOrder, thisObj.Value, thisObj.IsCheckbox);
                _copyUDMan.UDFData.Add(newUDF);
            }
            LoadACACoveredIndividuals(MBString.Str_Num_Val(Text1[0].Text));

            DisplayACACoveredIndividuals((int) MBString.Str_Num_Val(cmbACAYear.Text));

            this.Cursor = Cursors.Default;
        }
		/// <summary>
		/// Counts the records in the ThsFle table on a connection used only for this count, and
		/// reports the number in a message box.
		/// </summary>
		public
			void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
		{
			int rcd_cnt_num = 0;

			using var dbCon = DatabaseConnection.singleton.Database.CreateConnection();
            rcd_cnt_num = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Rcd_Cnt(dbCon, ThsFle);
            MBMessageBox.mbMsgBox(rcd_cnt_num + " records found.");
		}
    }

}
