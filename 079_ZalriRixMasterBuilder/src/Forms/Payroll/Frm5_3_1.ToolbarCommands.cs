/*
 * Drives the toolbar, record navigation, checkbox presets and combo-box rules of the Payroll
 * Calculation form. ConfigureToolBar attaches handlers to the toolbar buttons. Command buttons are
 * routed by button name to the matching Mnu_* handlers. Data-control buttons first settle unsaved
 * changes and then move through records of ThsFle, starting from LstRcd, on a connection opened
 * for that click. Clicks on checkboxes and combos set the shared Changes flag to -1, and the mouse
 * handlers set LstFcs to -1 while the pointer is over a button and back to 0 when it leaves. The
 * combo handlers keep lastSelectedTaxTypeIndex and lastSelectedCalcTypeIndex so they can tell
 * which arrow key moved the selection.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
  /// <summary>
  /// Describes the Payroll Calculation form.
  /// </summary>
	internal partial class Frm5_3_1
    : VbxForm
  {
    #region "Framework"
    /// <summary>
    /// Applies a preset to the subject checkboxes Check1[0]–[9] and the Total Wage box Check1[11],
    /// setting both checked state and whether the user may change it. Values outside 0–4 match no
    /// case, so only the Command-edition block at the end runs. For example, Value 3 leaves boxes
    /// 0, 1, 3, 5, 6, 7, 8 and 11 checked and boxes 2, 4 and 9 unchecked, with 4–9 editable.
    /// </summary>
    void Set_Subj(int Value)
    {
      switch (Value)
      {
        // Clears and locks all ten subject boxes; Total Wage keeps whatever state it already had.
        case 0:
          
          // Gross Wages
          Check1[ 0].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 0].Enabled = false;
          // 401 (k)
          Check1[ 1].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 1].Enabled = false;
          // Pretax
          Check1[ 2].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 2].Enabled = false;
          // Subject Wages
          Check1[ 3].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 3].Enabled = false;
          // Subject SUI 
          Check1[ 4].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 4].Enabled = false;
          // Subject SDI
          Check1[ 5].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 5].Enabled = false;
          // Subject SIT
          Check1[ 6].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 6].Enabled = false;
          // Subject EIC
          Check1[ 7].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 7].Enabled = false;
          // Subject ER/FUTA
          Check1[ 8].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 8].Enabled = false;
          // Subject SIU
          Check1[ 9].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 9].Enabled = false;
          
          break;
          
        // Checks and locks all ten subject boxes, and also Total Wage.
        case 1:
          
          // Gross Wages
          Check1[ 0].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 0].Enabled = false;
          // 401 (k)
          Check1[ 1].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 1].Enabled = false;
          // Pretax
          Check1[ 2].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 2].Enabled = false;
          // Subject Wages
          Check1[ 3].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 3].Enabled = false;
          // Subject SUI 
          Check1[ 4].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 4].Enabled = false;
          // Subject SDI
          Check1[ 5].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 5].Enabled = false;
          // Subject SIT
          Check1[ 6].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 6].Enabled = false;
          // Subject EIC
          Check1[ 7].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 7].Enabled = false;
          // Subject ER/FUTA
          Check1[ 8].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 8].Enabled = false;
          // Subject SIU
          Check1[ 9].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 9].Enabled = false;
          
          //Total Wage
          Check1[11].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[11].Enabled = false;
          
          break;
          
        // Clears all ten boxes; the first four stay locked while boxes 4–9 become editable. Total
        // Wage is not touched.
        case 2:
          
          // Gross Wages
          Check1[ 0].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 0].Enabled = false;
          // 401 (k)
          Check1[ 1].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 1].Enabled = false;
          // Pretax
          Check1[ 2].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 2].Enabled = false;
          // Subject Wages
          Check1[ 3].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 3].Enabled = false;
          
          // Subject SUI 
          Check1[ 4].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 4].Enabled = true;
          // Subject SDI
          Check1[ 5].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 5].Enabled = true;
          // Subject SIT
          Check1[ 6].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 6].Enabled = true;
          // Subject EIC
          Check1[ 7].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 7].Enabled = true;
          // Subject ER/FUTA
          Check1[ 8].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 8].Enabled = true;
          // Subject SIU
          Check1[ 9].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 9].Enabled = true;
          
          break;
          
        // Mixed preset: the wage boxes are fixed and locked, while the subject boxes 4–9 get
        // defaults the user may change.
        case 3:
          
          // Gross Wages
          Check1[ 0].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 0].Enabled = false;
          // 401 (k)
          Check1[ 1].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 1].Enabled = false;
          // Pretax
          Check1[ 2].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 2].Enabled = false;
          // Subject Wages
          Check1[ 3].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 3].Enabled = false;
          
          // Subject SUI 
          Check1[ 4].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 4].Enabled = true;
          // Subject SDI
          Check1[ 5].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 5].Enabled = true;
          // Subject SIT
          Check1[ 6].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 6].Enabled = true;
          // Subject EIC
          Check1[ 7].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 7].Enabled = true;
          // Subject ER/FUTA
          Check1[ 8].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 8].Enabled = true;
          // Subject SIU
          Check1[ 9].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 9].Enabled = true;
          
          //Total Wage
          Check1[11].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[11].Enabled = false;
          
          break;

        // Boxes 3, 4 and 9 are not touched here and keep their previous state. Among the boxes
        // this case sets, only ER/FUTA stays editable.
        case 4:

          // Gross Wages
          Check1[ 0].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 0].Enabled = false;
          // 401 (k)
          Check1[ 1].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 1].Enabled = false;
          // Pretax
          Check1[ 2].CheckState = System.Windows.Forms.CheckState.Unchecked;
          Check1[ 2].Enabled = false;
          
          // Subject SDI
          Check1[ 5].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 5].Enabled = false;
          // Subject SIT
          Check1[ 6].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 6].Enabled = false;
          // Subject EIC
          Check1[ 7].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 7].Enabled = false;
          // Subject ER/FUTA
          Check1[ 8].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[ 8].Enabled = true;
          //Total Wage
          Check1[11].CheckState = System.Windows.Forms.CheckState.Checked;
          Check1[11].Enabled = false;
          
          break;
      }

      //Bratalin Taxspan product only allows ER/FUTA
      if(ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Command)
      {
        // In the Command edition, ER/FUTA is editable unless the number Str_Num_Val reads from the
        // tax type combo text equals 6. Boxes 3, 4 and 9 are then unchecked whatever the case set,
        // but their Enabled state is left as the case chose.
        Check1[8].Enabled = ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1[1].Text) != 6);
        Check1[3].CheckState = System.Windows.Forms.CheckState.Unchecked;
        Check1[4].CheckState = System.Windows.Forms.CheckState.Unchecked;
				Check1[9].CheckState = System.Windows.Forms.CheckState.Unchecked;

			}
    }
    #endregion
    #region "Toolbar - new"

    /// <summary>
    /// Setup the toolbar
    /// </summary>
    private void ConfigureToolBar()
    {
      // Text1[0] gets the first tab position and is the control the data toolbar works with. The
      // Lookup button later passes this same field to Dbs_Wnd_Rcd.
      Text1[0].TabIndex = 0;
      this.mbToolBar1.ShowDataControl(Text1[0]);
			// The user-defined-fields button is inserted before btnAttachments. It must exist
			// before the loops below, or it would get no Click handler.
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);


			//Add Event Handlers
			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				// Only ToolStripButton items are wired; separators and other item types get no
				// handlers. Each call adds another subscription, so a second call would make every
				// button run its handler twice.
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
		/// <summary>
		/// Focus moves to the next tab stop before the command runs. Once skipBtnCmd is true, later
		/// clicks do nothing beyond that focus move, and nothing in this handler sets it back to
		/// false.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
            if (!skipBtnCmd)
            {
                // Dispatch is by the button's Name, so a renamed button silently does nothing. The
                // Cut button maps to Delete.
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnSave":
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    case "btnNew":
                        Mnu_New_Click(Mnu_New, eventArgs);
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

                // Checked after the command has run, so the command that opened the bolted entry
                // screen still completes and only later clicks are blocked.
                if(_udfMan.IsBoltedEntryScreen)
                {
                   //  buttons should be disabled when bolted screen is up.  The win,exe logic is using form based binding
                   // so just disabling the buttons is a couple of lines, vs making drastic changes.
                    skipBtnCmd = true; 
                }
         
            }

			
        }

		/// <summary>
		/// LstFcs is -1 while the pointer is over a command button and 0 after it leaves. The
		/// Btn_Sht and Btn_Wnd mouse handlers below follow the same pattern.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The connection is used by the navigation calls and by Dsp_Rcd, and it is disposed
			// when the using block ends.
			using (NorveTor.SQL.Connection sdnDB = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal Rcds = 0;
				// Frm_Ext_Msg is given the IsRecordChanged result and returns the user's choice.
				// Cancel leaves before the toolbar is disabled, so nothing has to be restored.
				switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case MBConstants.IDCANCEL:

						return;
					// After a Save, IsRecordChanged is checked again; a nonzero result means the
					// save did not clear the changes, and navigation stops.
					case MBConstants.IDYES:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						//if Save fails, do not continue with Next, First, etc.
						if (IsRecordChanged() != 0) 
							return;
						break;
					// Both change flags are cleared before Mnu_New_Click runs, so the discarded
					// edits no longer count as unsaved.
					case MBConstants.IDNO:

						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				// The data toolbar stays disabled for the lookup and display and is enabled again
				// after the using block.
				ControlEnabled( mbToolBar1.toolStrip_DataControl, false);

				// First and Last need only ThsFle. Previous and Next step from LstRcd. Lookup
				// works from Text1[0] and does not use the open connection.
				switch (((ToolStripButton)eventSender).Name)
				{

					case "btnFirst":
						Rcds = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(sdnDB, ThsFle);
						break;
					case "btnPrevious":
						Rcds = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(sdnDB, ThsFle, LstRcd);
						break;
					case "btnLookup":
						Rcds = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						Rcds = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(sdnDB, ThsFle, LstRcd);
						break;
					case "btnLast":
						Rcds = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(sdnDB, ThsFle);
						break;
				}
				// A result of zero means no record was found; the current display, including the
				// field-history mode, is then left unchanged.
				if (Rcds > 0)
				{
					// Field-history mode is turned off before the new record is shown, so the new
					// record is not displayed in history mode.
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(sdnDB, Rcds);
				}
			}

			ControlEnabled( mbToolBar1.toolStrip_DataControl, true);
			// Focus moves on only when the ImportantNotes panel is not showing.
			if (!ImportantNotes.Visible) {
				FormManager.Frm_Nxt_Tab(this);
			}
		}
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The sender's position in Btn_Sht picks the Text1 field with the same index, so the
			// two arrays must stay aligned. Changes is passed by ref so the helper can update it.
			FormManager.Frm_Sht_Clk( Text1[System.Array.IndexOf(Btn_Sht,eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Uses the same index pairing as Btn_Sht_Click, but between Btn_Wnd and Text1.
			FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd,eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
				private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Setting Changes to -1 marks the record as edited.
			Changes = -1;
		}
		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Any state change, including one made in code such as in Set_Subj, goes through
			// Check1_Click and sets Changes.
			Check1_Click(eventSender,eventArgs);
			// Secondary EIC Indicator
			if (eventSender == Check1[17])
			{
				// When the secondary EIC box is checked, Text1[23] gets the window colour, or the
				// security colour when it has security. When it is unchecked, its text is cleared
				// and it takes the form's colour, again unless it has security.
				if (Check1[17].Checked)
				{
					Text1[23].BackColor = (Text1[23].HasSecurity == true)
						? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
				}
				else
				{
					Text1[23].Text = string.Empty;
					Text1[23].BackColor = (Text1[23].HasSecurity == true)
						? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				}
			}
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc( Check1[System.Array.IndexOf(Check1,eventSender)]);
		}

		private void Check1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// In field-history mode, F12 on a box with change history opens that field's history.
			// Every key is then marked handled and normal key processing is skipped.
			if (IsShowingFieldHistory)
			{
				if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ((VbxCheckBox) eventSender).DataField, "Payroll Calculation", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			// Normal key handling goes to Frm_Chk_Dwn. When security display is on, the box's
			// security indicator is refreshed afterwards.
			FormManager.Frm_Chk_Dwn(Check1[System.Array.IndexOf(Check1,eventSender)], KeyCode);
			if (IsShowingSecurity)
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Check1[System.Array.IndexOf(Check1,eventSender)]);
        }

		private void Check1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Cmb_Prs may rewrite the key code; 0 means the key is swallowed. The possibly
			// changed code is written back to KeyChar.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0) eventArgs.Handled = true;
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
		private void combo1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
        }
        #region Tax and Calc Type combo issue

		private void combo1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Selection changes mark the record as edited in the same way a click does.
			combo1_Click(eventSender, eventArgs);
            }

        /// <summary>
        /// Handles Tax Type and Calculation Type combo selection committed.
        /// </summary>
        private void combo1_SelectionChangeCommitted(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Index 1 is the Tax Type combo. Entries containing "NOT APPLICABLE", in any letter
            // case, cannot stay selected.
            if (((VbxComboBox)eventSender).Index == 1)  // Tax Type combo
            {
                VbxComboBox cmb = (VbxComboBox)eventSender;

                if (cmb.SelectedItem == null) return;

                if (cmb.SelectedItem.ToString().ToUpper().Contains("NOT APPLICABLE"))
                {
                    // When the list is closed, the change came from the keyboard. The selection
                    // then skips in the direction of travel to the next valid entry. Example: with
                    // lastSelectedTaxTypeIndex 0, an arrow down onto index 1 searches from index 2
                    // onward. If no valid entry lies in that direction, newIndex stays 0.
                    if (!cmb.DroppedDown)
                    {
                        int newIndex = 0;

                        if (cmb.SelectedIndex > lastSelectedTaxTypeIndex) // down arrow key was pressed
                        {
                            for (int i = cmb.SelectedIndex + 1; i < cmb.Items.Count; i++)
                            {
                                if (!cmb.Items[i].ToString().ToUpper().Contains("NOT APPLICABLE"))
                                {
                                    newIndex = i;
                                    break;
                                }

                            }

                        }
                        else  // up arrow key was pressed
                        {
                            for (int i = cmb.SelectedIndex - 1; i > -1; i--)
                            {
                                if (!cmb.Items[i].ToString().ToUpper().Contains("NOT APPLICABLE"))
                                {
                                    newIndex = i;
                                    break;
                                }
                            }
                        }
                        cmb.SelectedIndex = newIndex;
                    }
                    else
                    {
                        // A pick from the open list is refused: the user sees a message and the
                        // combo is cleared to -1.
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your selection is not valid.");
                        cmb.SelectedIndex = -1;
                    }
                }

                // Stored after any correction, so the next change compares against the index
                // actually shown; after a refusal that is -1.
                lastSelectedTaxTypeIndex = cmb.SelectedIndex;                
            }
            else if (((VbxComboBox)eventSender).Index == 2)  // Calculation Type combo
            {
                // Applies only in the Payroll edition and only when the tax type reads as 10. In
                // that case only calculation types 1 and 3 are accepted.
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Payroll)
                {
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Combo1[1].Text) == 10)  // if tax type = '10 - State Disability'
                    {
                        VbxComboBox cmb = (VbxComboBox)eventSender;

                        switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(cmb.Text))
                        {
                            case 1:  // 1-Deduct from Employee
                                break;
                            case 3:  // 3-Employer Cost
                                break;
                            default:
                                // Keyboard moves land on index 0 or 2. Moving down from an index
                                // above 0 goes to 2; moving up goes to 0 from index 2 or below,
                                // and to 2 from higher.
                                if (!cmb.DroppedDown)
                                {
                                    int newIndex = 0;

                                    if (cmb.SelectedIndex > lastSelectedCalcTypeIndex) // down arrow key was pressed
                                    {
                                        if (cmb.SelectedIndex > 0)
                                            newIndex = 2;
                                    }
                                    else  // up arrow key was pressed
                                    {
                                        if (cmb.SelectedIndex <= 2)
                                            newIndex = 0;
                                        else
                                            newIndex = 2;
                                    }
                                    cmb.SelectedIndex = newIndex;
                                }
                                else
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your selection is not valid. Only '1 - Deduct from Employee' or '3 - Employer Cost' can be selected for calculations using Tax Type of '10 - State Disability'.");
                                    // A refused pick from the open list resets the combo to index
                                    // 0 rather than clearing it.
                                    cmb.SelectedIndex = 0;
                                }

                                break;
                        }

                        // Updated only inside the tax-type-10 branch, so calc-type changes under
                        // other tax types leave it stale.
                        lastSelectedCalcTypeIndex = cmb.SelectedIndex;
                    }
                }
            }
        }
        #endregion

        private void Combo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Entering a combo hands it to the shared focus handler that the checkboxes also use.
			FormManager.Frm_Cmb_Gfc( Combo1[System.Array.IndexOf(Combo1,eventSender)]);
		}

		private void Combo1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Same field-history handling as Check1_KeyDown: F12 may show history, and every key
			// is swallowed.
			if (IsShowingFieldHistory)
			{
				if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ((VbxComboBox) eventSender).DataField, "Payroll Calculation", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
            // Don't allow dropdown to open if showing security
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            // KeyCode is passed by ref, but its updated value is not used after the call.
            FormManager.Frm_Cmb_Dwn(Combo1[System.Array.IndexOf(Combo1,eventSender)], ref KeyCode);			
			
            if (IsShowingSecurity)
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Combo1[System.Array.IndexOf(Combo1,eventSender)]);
		}

		private void Combo1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Same key filtering as Check1_KeyPress, through the shared Frm_Cmb_Prs rule.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0) eventArgs.Handled = true;
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
    }
	}
