/*
 * Event handlers and helpers for a proposal entry form that pairs header text boxes (Text1) with a
 * grid (Grid1) whose cells are edited through the floating text box Text2. Pending edits are
 * tracked in Changes and in _udfMan.Changes; IsRecordChanged combines the two, and most handlers
 * disable BdgtCombo once either is set. A record is loaded by Dsp_Rcd when the job box loses focus
 * or, on Shown, from GlobalConstants.DlgDrl, and each load opens and disposes its own connection.
 * Field-history mode and security mode are read-only views that swallow keys. Turning either one
 * on first clicks the other off, and each change is copied to _udfMan and to any visible
 * custom-fields window.
 */
#pragma warning disable 108

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;



namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_9 : VbxForm
	{
		/// <summary>
		/// Handles the two view options, which hide one of grid columns 1 and 2 and show the other.
		/// Before a column is hidden, its width is saved in Col1Width or Col2Width so the other
		/// option can restore it. Example: with column 1 at 1500, choosing option 0 stores 1500 and
		/// sets the width to 0; choosing option 1 later puts 1500 back.
		/// </summary>
		private void Option1_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			// Checking a radio button during designer setup would otherwise rearrange columns
			// before the grid is ready.
			if(isInitializingComponent) { return; }
			// Unchecking the old button raises the event too, so only the newly checked button
			// acts.
			if(((RadioButton)eventSender).Checked){ //Option Check
				int Index = 0;
				var TempEnum = Option1;
				Index = Array.IndexOf(TempEnum, eventSender);
				switch(Index){ //action
					case 0:
						Col1Width = Grid1.get_ColWidth(1);
						Grid1.set_ColWidth(1, 0);
						// Column 2 is restored only when it is hidden and UserTag1 also records it
						// as -1. Otherwise only column 1's hidden state is written back to
						// UserTag1.
						if(Grid1.get_ColWidth(2) == 0 && (MBString.Str_Mid_Str(2, Grid1.UserTag1, ",") == "-1")){ //arrange columns
							Grid1.set_ColWidth(2, Col2Width);
							Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1,2", "-1," + Col2Width.ToString());
						}
						else
						{
							Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1", "-1");
						} //arrange columns

						// The cursor moves to the column that stays visible, so it never rests in
						// a zero-width column.
						if(Grid1.Col != 2){ //Set cell focus and make sure it's visible
							Grid1.Col = 2;
						} //Set cell focus and make sure it's visible
						// Budget import is enabled in this view only, and case 1 disables it
						// again.
						Mnu_ImpBudget.Enabled = true;
						break;
					case 1:
						Col2Width = Grid1.get_ColWidth(2);
						Grid1.set_ColWidth(2, 0);
						if(Grid1.get_ColWidth(1) == 0 && (MBString.Str_Mid_Str(1, Grid1.UserTag1, ",") == "-1")){ //view columns
							Grid1.set_ColWidth(1, Col1Width);
							Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1,2", Col1Width.ToString() + ",-1");
						}
						else
						{
							Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "2", "-1");
						} //view columns

						if(Grid1.Col != 1){ //Set cell focus and make sure it's visible
							Grid1.Col = 1;
						} //Set cell focus and make sure it's visible
						Mnu_ImpBudget.Enabled = false;
						break;
				} //action
				// Runs for both cases after the column switch, scrolling the grid to the newly
				// chosen cell.
				Grid1.MakeCellVisible();
			}
		}

		private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			// IsRecordChanged returns -1 while edits are pending, and BdgtCombo stays disabled
			// until something else turns it back on.
			if(IsRecordChanged() != 0)
			{ //buttons
				BdgtCombo.Enabled = false;
			} //buttons
		}

		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			if(IsRecordChanged() != 0)
			{ //buttons
				BdgtCombo.Enabled = false;
			} //buttons
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// The modifier bits of KeyData sit above bit 16, so dividing by 65536 gives 1 for
			// Shift, 2 for Ctrl and 4 for Alt. For example, Ctrl+Shift gives 3.
			int Shift = (int)eventArgs.KeyData / 65536;

			// In field-history mode every key is swallowed, even on the job box. F12 on a box that
			// has change history opens that field's history, using the headerHistories loaded by
			// SetFieldHistoryIndicators.
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox currentControl = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, currentControl.DataField, "Proposal", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			
			// Applies to the job box only: this key is refused, with a message, while the
			// toolbar's lookup button is disabled.
			if(Array.IndexOf(Text1, eventSender) == 0 && KeyCode == 116 && mbToolBar1.GetDataLookupButtonEnablement() == false)
			{
				MBMessageBox.mbMsgBox("Unable to use Lookup Window when a job is already displayed.");
				return;
			}
			// Clearing LstFcs here lets the following Leave event run its record load. A value of
			// -1 makes Leave skip one load and reset the flag.
			LstFcs = 0;
			// Frm_Key_Dwn receives the control found by its index in Text1 and may update Changes
			// by reference.
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}

			if(IsRecordChanged() != 0)
			{ //buttons
				BdgtCombo.Enabled = false;
			} //buttons
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may set KeyAscii to 0. That case is turned into Handled below so the
			// character is dropped.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if(IsRecordChanged() != 0)
			{ //buttons
				BdgtCombo.Enabled = false;
			} //buttons
			if(KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{

			decimal Rcn = 0;
			int Index = 0;
			// A value of -1 suppresses exactly one load, and the flag is reset to 0 for the next
			// leave.
			if(LstFcs == -1)
			{
				LstFcs = 0;
			}
			else if(LstFcs == 0)
			{ //bottom of file
				Index = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				// The load runs only when this form is the active form, matched by caption text.
				// Leaving the box because another window was activated therefore does not load a
				// record.
				if(System.Windows.Forms.Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
				{
					switch(Array.IndexOf(Text1, eventSender))
					{
						// Only the job box (index 0) triggers a load, and only when it is
						// non-empty. Str_Num_Val turns its text into the record number passed to
						// Dsp_Rcd.
						case 0: 
                            //Job
							if(Text1[0].Text != "")
							{
								Rcn = MBString.Str_Num_Val(Text1[0].Text);
								using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
								{
								  Dsp_Rcd(connection, Rcn);
								}
								// Focus moves into the grid after the record is shown.
								FormManager.Frm_Set_Fcs(Grid1);
							}
							break;
					}
				}
			} //bottom of file
		}
		
		private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			// Text2 floats over the current grid cell, so each text change is passed to Grd_Tbc
			// together with the grid.
			GridManager.Grd_Tbc(Grid1, Text2);
		}
		
		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}
		
		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 65536;
			// Key 119 opens the pick list only when the selection is a single cell. Any other key,
			// or a multi-cell selection, goes to Grt_Dwn instead.
			if(KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{ //pick list
				using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
				  Pick_List(connection);
				}
			} //pick list
			else
			{ //other effects
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			} //other effects

			if(IsRecordChanged() != 0)
			{ //buttons
				BdgtCombo.Enabled = false;
			} //buttons
		}
		
		private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
            // MouseButtons.Left is 0x100000, so dividing by 1048576 gives 1 for left, 2 for right
            // and 4 for middle.
            int Button = (int)eventArgs.Button / 1048576;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}
		
		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// A connection is opened for every key press, because Grd_Prt needs it to process the
			// character.
			using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{ //variable declarations
				var KeyAscii = (int)eventArgs.KeyChar;
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				if(IsRecordChanged() != 0)
				{ //buttons
					BdgtCombo.Enabled = false;
				} //buttons
				if(KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			} //variable declarations
		}
		
		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			// The cell's leave logic runs only while this form is active. Text2 is then
			// repositioned through Grt_Lfc and hidden on every path.
			if(System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}
		
		private void Pick_List(Connection connection)
		{
            decimal Rcn;
            Rcn = default(decimal);
            // WndSql is cleared on each call. Only the Product column sets a filter, so the Phase
            // list never inherits a stale one.
            GlobalConstants.WndSql = "";
            if (Grid1.Picklist)
            { //pick list
                if (Grid1.Col == 1)
                { //Product
                    // The filter is built from the job number before the empty-job check below,
                    // and that check returns before Imp_Lst is reached.
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[0].Text);
                    GlobalConstants.WndTbl = "biditm";
                    if (Text1[0].Text == "")
                    { //jobs
                        // The message result is ignored; the switch has no cases.
                        switch (MBMessageBox.mbMsgBox("You need to first select a job."))
                        {

                        }
                        // Focus goes to the job box. The early return also skips Grt_Mve_Pos, so
                        // Text2 is not moved back over the cell.
                        FormManager.Frm_Set_Fcs(Text1[0]);
                        return;
                    } //jobs
                    else
                    { //fine
                        bool StaCrd = true;
                        // decimal.Parse throws a FormatException if GlobalConstants.JobAct is not
                        // numeric. The selected value is written to column 1 ("1,1"), and Imp_Lst
                        // may set Changes.
                        GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1", "biditm.itmnum,biditm.itmnme", 0, 2, decimal.Parse(GlobalConstants.JobAct), StaCrd);
                        if (IsRecordChanged() != 0)
                        { //buttons
                            BdgtCombo.Enabled = false;
                        } //buttons
                    } //fine
                } //Product
                else if (Grid1.Col == 2)
                { //Phase
                    GlobalConstants.WndTbl = "cstcde";
                    if (Text1[0].Text == "")
                    { //jobs
                        switch (MBMessageBox.mbMsgBox("You need to first select a job."))
                        {

                        }
                        FormManager.Frm_Set_Fcs(Text1[0]);
                        return;
                    } //jobs
                    else
                    { //fine
                        bool StaCrd = true;
                        // Rcn is still its default of 0 at this point. Phase lookup also receives
                        // the job and phase context that FindJobAndPhase finds from this form and
                        // Text2.
                        GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "2,2", "cstcde.recnum,cstcde.cdenme", 0, 2, Rcn, StaCrd, FormManager.FindJobAndPhase(this, Text2));
                        if (IsRecordChanged() != 0)
                        { //buttons
                            BdgtCombo.Enabled = false;
                        } //buttons
                    } //fine
                } //Phase
                // Runs for any pick-list column, including ones other than 1 and 2 that import
                // nothing.
                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
            } //pick list
        }
        
		private void Frm6_9_Shown(Object eventSender, EventArgs eventArgs)
		{
            // The caption is built once the form has its final width, because it depends on Width,
            // Font and the caption-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			// _udfMan is told whether this form is maximized before any custom-fields window is
			// opened.
			_udfMan.IsParentMaximized = this.WindowState == System.Windows.Forms.FormWindowState.Maximized;

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                // The first argument skips moving focus into the custom fields, so focus stays on
                // this form.
                this.ShowCustomFieldsScreen(true, true);
            }

            // A positive DlgDrl means a record number was passed in from a search window. It is
            // cleared after use so a later Shown does not load it again.
            if(MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{ //from search window
				using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
				  Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";
			} //from search window
			// Attachments are loaded for the current job number, which is the loaded record's
			// number when a record was just displayed.
			_dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
		}
		
		private void Frm6_9_DragDrop(Object eventSender, DragEventArgs eventArgs)
		{
			if(_dropMan.StoreFiles(eventArgs))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				// Storing dropped files counts as a pending change, which makes IsRecordChanged
				// return -1.
				Changes = -1;
			}
		}
		
		private void Frm6_9_DragEnter(Object eventSender, DragEventArgs eventArgs)
		{
			_dropMan.SetEffect(ref eventArgs);
		}
		
		private void Mnu_Attachments_Click(Object eventSender, EventArgs eventArgs)
		{ //populate attachment listing and redisplay
			bool HasItems = false;
			// The drop manager is pointed at the current job before the dialog opens, so
			// attachments are listed and filed under that record.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Attachments.DefInstance);
			// Both flags are read after Frm_Shw_Frm returns, and the attachment button shows
			// whether any undeleted items remain.
			if(_dropMan.Changes)
			{ //set changes
				Changes = -1;
			} //set changes
			if(_dropMan.HasUndeletedItems())
			{
				HasItems = true;
			}
			FormManager.Frm_Load_Attachment_Button(HasItems, this);
		}
		
		private void Frm6_9_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			if(eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
			{
				// Space is checked against the view modes without a message; KeyPress shows one.
				// Any key that is not swallowed reaches the toolbar hotkey processor.
				eventArgs.Handled = BlockKeyEntry(eventSender, (ushort)(int)eventArgs.KeyCode, false);
			}

			if (!eventArgs.Handled)
			{ //check hotkeys for Standard Toolbar
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			} //check hotkeys for Standard Toolbar
		}

		private void Mnu_UserDefinedFields_Click(Object eventSender, EventArgs eventArgs)
		{
            ShowCustomFieldsScreen(false, true);
		}

        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            //do this before the "Shown" routine gets into action
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            // Custom fields are loaded lazily for the current record. If none are defined after
            // loading, no entry screen is shown.
            if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}
			if (_udfMan.UDFData.Count == 0)
			{
				// A supervisor is sent to define a new field. Changes is cleared afterwards so
				// that defining fields does not mark the record as edited.
				if (Security.IsCurrentUserSupervisor)
				{
					UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
					FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance);
					_udfMan.Changes = false;
				}
				else
				{
					MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				}
				return;
			}
			
			// The current view modes are copied before either custom-fields window opens, so it
			// starts in the same mode as this form.
			_udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
			_udfMan.IsShowingSecurity = this.IsShowingSecurity;
			_udfMan.IsParentModal = this.Modal;

			if (_udfMan.IsBoltedEntryScreen)
			{ //bringing up custom fields entry form via the toolbar
				// A visible embedded window is only refreshed unless forceRedisplay is set.
				// Otherwise any old window is closed and a new one is shown, owned by this form.
				if (customFields != null && customFields.Visible && !forceRedisplay)
				{
					customFields.PopulateEntries();
				}
				else
				{
					if(customFields != null)
					{
                        customFields.Close();
                    }
					customFields = null;
                    customFields = new Common.UserDefinedFields();
					customFields.SetUDFManager(_udfMan);
					customFields.Show(this);
				}

                // Focus is returned to this form after the custom-fields window opens.
                this.Focus();
			}
			else
			{
				// When not embedded, the shared UserDefinedFields instance is used.
				UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
				FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance);
			}
		}

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // focusOnImportantNotes is recorded by ProcessCmdKey. When the notes panel hides while
            // it had focus, focus moves on to the next tab stop.
            if(!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // The notes text comes from Text1[33]. An empty box hides the panel, and so does an
            // empty result from GetImportantNotes.
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            string notes = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if(!string.IsNullOrEmpty(notes))
            {
                ImportantNotes.SetText(notes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        private void Mnu_ViewRecordHistory_Click(Object eventSender, EventArgs eventArgs)
		{
			// Set up record history search criteria
			decimal proposalId = MBString.Str_Num_Val(Text1[0].Text);
            // The child-table criteria hold the proposal number and the selected phase.
            Dictionary<string, string> criteria = GetCriteria();

            // Get all the data for the records and also its child tables' criteria matching the key values of the parent record
            List<AuditRecord> histories = RecordHistory.GetCompleteHistoryForRecord("propsl", proposalId);
            // The header history is looked up by record number. Each child table's history is then
            // appended, matched on record number and phase.
            var dataFileTables = DataDefs.GetChildTables("propsl");
            foreach (var file in dataFileTables)
            {
                histories.AddRange(RecordHistory.GetCompleteHistoryForRecord(file, criteria));
            }

			// All histories are shown together in one sortable list, titled with the proposal and
			// the phase text.
			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(histories), "History for Proposal " + Text1[0].Text + ", Phase " + BdgtCombo.Text, this);
		}
		
		private void Mnu_ViewFieldHistory_Click(Object eventSender, EventArgs eventArgs)
        {
            // Checked already holds the new state here. Security mode is clicked off first so the
            // two read-only modes never overlap.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();

                // The custom-fields manager and any visible embedded custom-fields window are kept
                // in the same mode as this form.
                _udfMan.IsShowingFieldHistory = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                IsShowingFieldHistory = false;
                SetFieldHistoryIndicators();

                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                    customFields.ClearFieldHistoryIndicators();
                }
            }
        }

		private void SetFieldHistoryIndicators()
		{
			// Grid redraw is suspended while flags are applied to many cells, and is switched back
			// on at the end of both branches.
			Grid1.Redraw = false;

			if (this.IsShowingFieldHistory)
			{
                //Set up record history search criteria
                Dictionary<string, string> criteria = GetCriteria();

                //Get Proposal Change History
                DateTime recordCreationTime;
				// headerHistories is kept for F12 in Text1_KeyDown. The record's creation time is
				// also handed to _udfMan.
				this.headerHistories = RecordHistory.GetFieldChangesForRecord("propsl", MBString.Str_Num_Val(Text1[0].Text), out recordCreationTime);
				_udfMan.ParentRecordCreationTime = recordCreationTime;

                //Get Grid Change History
				string dataField = string.Empty;
				if (Option1[0].Checked)
					dataField = "cstcde";		// Phase View
				else
					dataField = "itmnum";		// Item View

				// Grid history is keyed on whichever column the current view shows. The cutoff
				// passed is one minute after the record's creation time.
				gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("prplin", criteria, dataField, recordCreationTime.AddMinutes(1));

				// Controls and grid cells are flagged using header changes and grid changes. The
				// grid changes are matched on the "prplin." column name.
				ZalriRix.MasterBuilder.UIManagement.FormManager.SetHistoryFlagForControls(this, headerHistories, this.Grid1, gridHistories, "prplin." + dataField);
			}
			else
			{
                // Leaving the mode empties gridHistories so later drawing finds no history.
                gridHistories = new List<FieldChange>();
                ZalriRix.MasterBuilder.UIManagement.FormManager.ClearHistoryIndicatorsForControls(this);
			}

			Grid1.Redraw = true;
		}

		private void Frm6_9_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
		}

		private bool BlockKeyEntry(System.Object sender, int KeyAscii, bool showMessage)
        {
            // The job box is exempt so a different proposal can still be entered in either mode.
            // When a block applies, it returns true so the caller marks the key handled.
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != 123)
            {
                // Answering yes turns the mode off by clicking its menu item, which runs the
                // matching Click handler. The key is swallowed either way.
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
                    Mnu_ViewFieldHistory.PerformClick();
                return true;
            }
            else if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 118)
            {
                if(showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
                    Mnu_ViewSecurity.PerformClick();
                return true;
            }
            return false;
		}

        private Dictionary<string, string> GetCriteria()
        {
            // Both values are read from the controls on each call, so the criteria always follow
            // the displayed proposal and phase. For example, if they parse to 1024 and 3, the
            // result is recnum "1024" and phsnum "3".
            decimal proposalId = MBString.Str_Num_Val(Text1[0].Text);
            decimal phase = MBString.Str_Num_Val(BdgtCombo.Text);

            //Set up record history search criteria
            var criteria = new Dictionary<string, string>();
            criteria.Add("recnum", proposalId.ToString());
            criteria.Add("phsnum", phase.ToString());

            return criteria;
        }

        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        private int IsRecordChanged()
        {
            // Returns VB-style truth values, -1 or 0, which is why callers compare the result with
            // 0. Edits on the form or in custom fields each count as a change.
            if(Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }
            return 0;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The focus is recorded before any key is consumed, so ImportantNotes_VisibleChanged
            // knows whether to move focus on.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;
            if(ImportantNotes.Visible)
            {
                // While the notes panel is visible, Return and Escape only close it and never
                // reach the form.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            // While an embedded custom-fields window is visible, a left click on this form is
            // watched for when another form is active. The click is then passed on to the toolbar
            // or menu item under the cursor.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN && System.Windows.Forms.Form.ActiveForm != this)
                    {
                        var curPt = Cursor.Position;
                        var parentPt = this.PointToClient(curPt);
                        // The cursor position is converted to this form's coordinates to find the
                        // top-level child under it.
                        Control pointCtl = this.GetChildAtPoint(parentPt);

                        if (pointCtl is MBToolBar)
                        {
                            MBToolBar tb = pointCtl as MBToolBar;
                            parentPt = tb.PointToClient(curPt);
                            foreach (object c in tb.toolStrip_CommandButtons.Items)
                            {
                                if (c is ToolStripButton)
                                {
                                    ToolStripButton tsb = c as ToolStripButton;
                                    // Command-button bounds are shifted by the strip's Left so
                                    // they can be tested in toolbar coordinates, while
                                    // data-control buttons below are tested unshifted.
                                    Rectangle r = new Rectangle(tsb.Bounds.X + tb.toolStrip_CommandButtons.Left, tsb.Bounds.Y, tsb.Bounds.Width, tsb.Bounds.Height);
                                    if (tsb != null && r.Contains(parentPt))
                                    {
                                        // Send the mouse click to the parent form.
                                        // m.WParam can be used to determine whether other keys are being held down, but using it
                                        // should not be necessary in this case.
                                        mouse_event(6, (uint)parentPt.X, (uint)parentPt.Y, 0, 0);
                                        return;
                                    }
                                }
                            }

                            foreach (var c in tb.toolStrip_DataControl.Items)
                            {
                                if (c is ToolStripButton)
                                {
                                    ToolStripButton tsb = c as ToolStripButton;

                                    if (tsb.Bounds.Contains(parentPt))
                                    {
                                        // Send the mouse click to the parent form.
                                        // m.WParam can be used to determine whether other keys are being held down, but using it
                                        // should not be necessary in this case.
                                        mouse_event(6, (uint)parentPt.X, (uint)parentPt.Y, 0, 0);
                                        return;
                                    }
                                }
                            }
                        }
                        else if (pointCtl is MenuStrip)
                        {
                            var ms = pointCtl as MenuStrip;
                            parentPt = ms.PointToClient(curPt);
                            foreach (var c in ms.Items)
                            {
                                if (c is ToolStripMenuItem)
                                {
                                    ToolStripMenuItem tsb = c as ToolStripMenuItem;

                                    if (tsb.Bounds.Contains(parentPt))
                                    {
                                        // Items with children open their drop-down; leaf items are
                                        // clicked directly.
                                        if(tsb.HasDropDownItems)
                                        {
                                            tsb.ShowDropDown();
                                        }
                                        else
                                        {
                                            tsb.PerformClick();
                                        }
                                        
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            base.WndProc(ref m);
            // Cleared after every message that reaches the base handler.
            this.skipBtnCmd = false;
        }

        /// <summary>
        /// Walks the menu tree recursively, skipping separators.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Leaf items with a Tag hook KeyDown on their parent drop-down once, however many
            // such items it holds, so one F7 press runs the handler once.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                //separators no longer seem to raise keydown events...
                //if key down event is added, error occurs when any key is pressed
                if (menuItem.DropDownItems[i] is ToolStripSeparator)
                {
                    continue;
                }

                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    // Items with children are recursed into; only leaf items with a Tag affect the
                    // handler.
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {//submenu
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if(menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree. Removing a handler that is not attached
        /// has no effect.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                //separators no longer seem to raise keydown events...
                //if key down event is added, error occurs when any key is pressed
                if (menuItem.DropDownItems[i] is ToolStripSeparator)
                {
                    continue;
                }

                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {//submenu
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // do not process other keys that are not shortcut keys
            if (e.KeyCode != Keys.F7)
            {
                return;
            }

            // The sender is the drop-down that owns the handler, not the item, so security is set
            // for the whole drop-down.
            var mItem = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(mItem);

            if (this.IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, mItem);
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // Checked already holds the new state. Field history is clicked off first, keeping the
            // two modes exclusive.
            if (this.Mnu_ViewSecurity.Checked)
            {
                if (this.IsShowingFieldHistory)
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }

                this.IsShowingSecurity = true;
                // Indicators cover both the form's controls and MainMenu1.
                FormManager.SetSecurityIndicators(this, this.MainMenu1);

                _udfMan.IsShowingSecurity = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                this.IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);

                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }
            }
        }

		/// <summary>
		/// Lazily creates a shared instance and creates a new one once the old one is disposed.
		/// m_InitializingDefInstance is true only while the constructor runs. The setter replaces
		/// the instance without disposing the old one.
		/// </summary>
		public static Frm6_9 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_9();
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
    }
#pragma warning restore 108
}
