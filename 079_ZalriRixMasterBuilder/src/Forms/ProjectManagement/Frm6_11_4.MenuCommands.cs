/*
 * Handles the events and menu commands of a submittal entry form whose header fields sit in the
 * Text1 array, whose line items sit in Grid1 and whose custom fields are kept by _udfMan. Grid
 * events go to GridManager, which is passed Grid1 with the companion controls Text2 and Btn_Gtx[1]
 * and, where edits can happen, the form's Changes counter by reference. The commands that leave or
 * replace the current record (Exit, New, Print, Recall) first ask through Frm_Ext_Msg whether to
 * save unsaved changes, and they stop if a requested save still leaves the record changed. Saving
 * writes the header, grid lines, routing, attachments and custom fields in one transaction and
 * then clears the form through the New command, leaving the number of a newly created record in
 * lastNewRecordNumber for the print commands. Copy and Paste share CpyTxt and _copyUDMan, so Paste
 * reuses whatever the last Copy or Delete captured.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sage.Diagnostics;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{


	internal partial class Frm6_11_4 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		//================================================================
		//Forms Closed event
		//================================================================
		private void Frm6_11_4_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{

            // Each top-level item of MainMenu1 is cast to ToolStripMenuItem by the foreach, so
            // every item in that collection must be a menu item or the loop throws
            // InvalidCastException.
            foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }

            // The grid popup and the drop manager belong to this form and are disposed here
            // because the form is closing.
            popup.Dispose();
            _dropMan.Dispose();

            // These are the same globals that Grid1_Enter and New_Rcd reset; clearing them here
            // keeps values from this form from carrying over after it unloads.
            GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			FormManager.Frm_Unl_Glb(this);
			// customFields is only built on demand, so a null value means the custom fields window
			// was never opened and has nothing to close.
			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}

		}
		//================================================================
		//End of Closed
		//================================================================

		//================================================================
		//Forms LocationChanged event
		//================================================================
		private void Frm6_11_4_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Moves that happen while the form is still loading are ignored, because the custom
			// fields window may not be set up yet.
			if (!HasLoaded) { return; }

			// A bolted custom fields window is kept against the form's right edge: a form at Left
			// 100 with Width 800 puts the window at Left 900 with the same Top. A hidden or
			// unbuilt window is not moved.
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
				customFields.Left = this.Left + this.Width;
				customFields.Top = this.Top;
			}
		}
		//================================================================
		//End of LocationChanged
		//================================================================

		//================================================================
		//Grid Column Header Double Click
		//================================================================
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The sort flag is passed by reference so GridManager can record whether the editable
            // grid is now sorted; New_Rcd resets it to false. Any multi-cell selection is then
            // dropped and the header cells repainted so they match the new order.
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }
		//================================================================
		//End of Column Header Double Click
		//================================================================

		//================================================================
		//Grid Double Click
		//================================================================
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A double-click is handed to GridManager together with Text2, the companion control
            // used by most grid handlers here.
            GridManager.Grd_Dbc(Grid1, Text2);
        }
		//================================================================
		//End of Double Click
		//================================================================

		//================================================================
		//Grid ColResize
		//================================================================
		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The same companion controls, Btn_Gtx[1] and Text2, are passed along with the grid
            // whenever a column is resized.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }
		//================================================================
		//End of ColResize
		//================================================================

		//================================================================
		//Grid MouseDown
		//================================================================
		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The popup menu, its text and the popup object are passed by reference so GridManager
			// can change them, together with the mouse button and the click point in grid
			// coordinates.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
		}
		//================================================================
		//End of MouseDown
		//================================================================

		//================================================================
		//Grid Multi-Cell Selection Changed
		//================================================================
		private void Grid1_MultiCellSelectionChanged(object Sender, System.EventArgs e)
		{
			// Status bar item 1 shows the text for the sum of the selected cells.
			// Grid1_RowColChange refreshes it as well, so it follows both kinds of selection
			// change.
			this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}
		//================================================================
		//End of Multi-Cell Selection Changed
		//================================================================

		//================================================================
		//Grid Scroll
		//================================================================
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
            // Scrolling passes the grid and its companion controls so GridManager can handle them
            // for the new scroll position.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
		//================================================================
		//End of Scroll
		//================================================================

		//================================================================
		//Grid Enter
		//================================================================
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Entering the grid clears the shared WndSql global before GridManager handles the
            // focus change.
            GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid1);
		}
		//================================================================
		//End of Enter
		//================================================================

		//================================================================
		//Grid Key Down
		//================================================================
		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
            // GrdHlp only exists to satisfy Grd_Dwn's by-reference parameter; its value is not
            // read after the call.
            int GrdHlp = 0;

            // F12 on a cell that has change history shows that history in place of normal key
            // handling, and the key is marked handled even when no matching entries are found.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The last grid column holds the row's record ID. With Cols = 8 the ID is read
                // from column 7, and history entries must match both that ID (compared as text)
                // and the data field of the current column.
                int rowIdColumn = Grid1.Cols - 1;
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                List<FieldChange> histories = this.gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
                // ShowFieldHistory is only called when at least one entry matched, and it takes
                // the field name from the first match.
                if (histories.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(histories, histories[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                eventArgs.Handled = true; 
                return;
            }

            // Changes is passed by reference so any edit made through the key press marks the form
            // as changed.
            GridManager.Grd_Dwn(ref GrdHlp, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            // In security view the indicator is refreshed after each key so it reflects the grid's
            // current cell.
            if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(Grid1); }
		}
		//================================================================
		//End of Key Down
        //================================================================

        //================================================================
        //Grid Key Press
        //================================================================
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // The character is widened to an int code so it can be passed by reference to
            // GridManager.
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }
        //================================================================
        //End of Key Press
        //================================================================

        //================================================================
        //Grid Leave Cell
        //================================================================
        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Leaving a cell is handed straight to GridManager.
            GridManager.Grd_Lvc(Grid1);
        }
        //================================================================
        //End of Leave Cell
        //================================================================

        //================================================================
        //Grid Leave
        //================================================================
        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Leaving the grid passes the companion controls so GridManager can handle them when
            // focus moves away.
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }
        //================================================================
        //End of Leave
        //================================================================

        //================================================================
        //Grid RowCol Change (This event works better than Grd_Mse_Dwn to 
        //trigger multi-cell selection changed)
        //================================================================
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Text1[0].Enabled is passed as a flag to Grd_Chg, and the selection sum in the status
            // bar is refreshed afterward.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        //================================================================
        //End of RowColChange
        //================================================================

        //================================================================
        //Context-Sensitive Help Menu Click
        //================================================================
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The help manager is created for each request and disposed by the using block right
            // after the topic for HelpContextID is shown.
            using (HelpManager _helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                _helpManager.ShowHelp(HelpContextID);
            }
        }
        //================================================================
        //End of Help Click
        //================================================================

        //================================================================
        //Copy Menu Click
        //================================================================
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //Save the Text1 of each control as a text string in the CpyTxt variable
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            // The copy gets a fresh manager and new UDFObject instances built from each field's
            // name, order, value and checkbox flag, so later edits to the live custom fields do
            // not change what Paste will restore.
            _copyUDMan = new UDFManager();
            foreach (var udfElement in _udfMan.UDFData)
            {
                var newUDF = new ZalriRix.MasterBuilder.UIManagement.UDFObject(udfElement.TableDotField, udfElement.DisplayOrder, udfElement.Value, udfElement.IsCheckbox);
                _copyUDMan.UDFData.Add(newUDF);
            }
        }
        //================================================================
        //End of Copy Click
        //================================================================

        //================================================================
        //Count Menu Click
        //================================================================
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The connection is opened only for the count. A result of 42 shows the message "42
            // records found.".
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Rcd_Cnt = 0;
                Rcd_Cnt = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                MBMessageBox.mbMsgBox(Rcd_Cnt + " records found.");
            }
        }
        //================================================================
        //End of Count Click
        //================================================================

        //================================================================
        //Delete Menu Click
        //================================================================
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            string Cap = "";
            int Hlp = 0;
            string Msg = "";
            string Qry = "";
            string Snd_Qry = "";
            string SQLstr = "";
            bool hasRoutingFailed = false;

            // A user without delete rights gets a message from this check and nothing else
            // happens.
            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }
            // The record's text is captured into CpyTxt before deleting, so Paste can still bring
            // back the deleted values afterward.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            // Only the numeric value of Text1[0] is turned back into text, and that text is placed
            // directly into the queries below.
            SQLstr = MBString.Str_Num_Val(Text1[0].Text).ToString();
			// Nothing is deleted unless the user confirms.
			if (DBFunctions.Dbs_Cnf_Del())
			{
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        // Deletion runs in a single transaction in this order: line items in
                        // sbmtln with the same recnum, attachments, routing, and finally the
                        // header record in ThsFle. The commit is reached only when every step
                        // succeeds.
                        using (var transaction = connection.BeginTransaction())
                        {
                            Snd_Qry = "Select recnum from sbmtln Where recnum = " + SQLstr;
                            DataAccess.MiddleMan.DeleteRecords(transaction, Snd_Qry);
                            _dropMan.DeleteAttachments(transaction);
                            // When removing routing fails, the header delete and the commit are
                            // skipped, so the transaction ends uncommitted.
                            hasRoutingFailed = DBFunctions.DeleteRoutingFailed(transaction, MBString.Str_Num_Val(SQLstr), ThsFle, Hlp);
                            if (!hasRoutingFailed)
                            {
                                // A failed header delete returns before Commit, and disposing the
                                // transaction ends it without saving the earlier steps.
                                if (!DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, SQLstr, "recnum", Hlp)) return;
                                transaction.Commit();
                                // After a successful commit the form is cleared through the New
                                // command, with the same event arguments passed on.
                                this.Mnu_New_Click(Mnu_New, eventArgs);
                            }
						}
					}
					catch(NorveTor.SQL.Exceptions.SQLException ex)
					{
						// A SQL error is logged and shown to the user, and the form keeps the
						// record it had.
						Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
					}
				}
			}

        }
        //================================================================
        //End of Delete
        //================================================================

        //================================================================
        //Exit Menu Click
        //================================================================
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Cancel keeps the form open. Yes saves first and stays open if the record is still
            // changed afterward, for example when validation stopped the save. No, or any other
            // answer, falls through to Close.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case CodePort.VBConstants.vbCancel:
                    return;
                case CodePort.VBConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            this.Close();
        }
        //================================================================
        //End of Exit
        //================================================================

        //================================================================
        //Find Menu Click
        //================================================================
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // FndQry is -1 only while the Queries form is shown by Frm_Shw_Frm, and it goes back
            // to 0 as soon as that call returns. DlgTxt names this form's table for the search.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
        //================================================================
        //End of Find
        //================================================================

        //================================================================
        //Help Menu Click
        //================================================================
        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
		}
		//================================================================
		//End of Help
		//================================================================

		//================================================================
		//New Menu Click
		//================================================================
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The New menu acts like the toolbar's New button: the button gets focus first, and
            // then it is passed as the sender to Btn_Cmd_Click.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            this.Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        /// <summary>
        /// Clears the current form to empty given that it passes several checks.
        /// </summary>
		private void New_Rcd()
		{
            string strSQLQry = "";

            // This uses the same save prompt as Exit. Cancel, or a save that leaves changes
            // behind, returns before anything is cleared.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case CodePort.VBConstants.vbCancel:
                    return;
                case CodePort.VBConstants.vbYes:
                    this.Mnu_Save_Click(this.Mnu_Save, new System.EventArgs());
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            // Grid redraw is turned off while the form and grid are cleared and back on afterward,
            // so the grid repaints once.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;

            // Field history from the previous record is dropped, and the history menus are turned
            // off because a new record has no history.
            headerHistories = new List<FieldChange>();

            this.Mnu_ViewFieldHistory.Checked = false;
            this.Mnu_ViewRecordHistory.Enabled = false;
            this.Mnu_ViewFieldHistory.Enabled = false;
            this.IsShowingFieldHistory = false;
            this.sortedEditableGridWithLineNum = false;
            ImportantNotes.Visible = false;

            // Custom field values are cleared, the display refreshed, and the defaults applied in
            // that order. A bolted entry screen is then shown again for the empty record.
            _udfMan.ClearData();
			RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);
			if (this._udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// LckEdt goes back to 0 so the locked-record check in Mnu_Save_Click, which requires
			// LckEdt == 1, does not block a new record.
			LckEdt = 0;

			// A new record cannot be cut or deleted, but paste and templates are allowed.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
			Mnu_Template.Enabled = true;
			// Empty RouGrd with RouGrdChg 0 makes Mnu_Save_Click skip writing routing.
			RouGrd = "";
			RouGrdChg = 0;
            // lastNewRecordNumber is reset here, so Mnu_Save_Click sets it only after it has
            // finished its own call to the New command.
            lastNewRecordNumber = 0;

            GlobalConstants.JobAct = "";
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			// When Frm6_12 is open, Text1[3] is prefilled from its Text1[1]. Both change flags are
			// then cleared so the prefill alone does not count as an unsaved change.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
				Changes = 0;
                _udfMan.Changes = false;
			}

        }
        //================================================================
        //End of New
        //================================================================

        //================================================================
        //Notes Menu Click
        //================================================================
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The note text is kept from before the edit so DisplayImportantNote gets the earlier
            // value for comparison.
            string var_ImportantNoteBeforeEdit = Text1[33].Text;

            // Changes is passed by reference so editing the note marks the form as changed.
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

            // When the global setting hides the pop-up, the important-note area is hidden instead
            // of being refreshed.
            if (!GlobalConstants.HideImportantNotesPopUpOnSave) 
            {
                DisplayImportantNote(var_ImportantNoteBeforeEdit);
            }
            else {
                ImportantNotes.Visible = false;
            }
        }
        //================================================================
        //End of Notes
        //================================================================

        //================================================================
        //Paste Menu Click
        //================================================================
        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Pasting fills the form from CpyTxt, which was set by the last Copy or Delete, and
            // updates Changes.
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
            // Check1[2] is the box that Mnu_Save_Click checks together with LckEdt to refuse
            // saving a locked record, so a pasted record starts unchecked.
            Check1[2].CheckState = System.Windows.Forms.CheckState.Unchecked;

            // Notify the drop manager of the new owner
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[14].Text.Trim());

            // Copied custom field values are matched by TableDotField. Copied fields with no match
            // on the current form are ignored, and unmatched current fields keep their values.
            foreach (var udf in _copyUDMan.UDFData)
            {
                var udfUIElement = _udfMan.UDFData.Find(i => i.TableDotField == udf.TableDotField);
                if (udfUIElement != null)
                {
                    udfUIElement.Value = udf.Value;
                }
            }

            // The custom fields are pointed at the number in Text1[0], which is 0 for a record not
            // yet saved.
            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            // The bolted custom fields screen is shown only when there are fields to show.
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
                ShowCustomFieldsScreen(true, false);
            }
        }
        //================================================================
        //End of Paste
        //================================================================

        //================================================================
        //Grid Menu pop-up item events
        //================================================================
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The menu item is identified by its position in Mnu_Pop: 0 opens Grd_Wnd, 1 sends an
			// F6 keystroke, and any other index, including -1 for a sender not in the array, goes
			// to Grd_Btn with that index.
			Grid1.Refresh();
            switch (System.Array.IndexOf(Mnu_Pop, eventSender))
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 1:
                    SendKeys.Send("{F6}");
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                    break;
            }
            // Focus is then put back by GridManager using TextPop, Text2 and the grid.
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }
        //================================================================
        //End of Grid Pop-Up
        //================================================================

        //================================================================
        //Print Menu Click
        //================================================================
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The record number is read before any save because a successful save ends by clearing
            // the form.
            string recText = Text1[0].Text;
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case CodePort.VBConstants.vbCancel:
                    return;
                case CodePort.VBConstants.vbYes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    // A new record has number 0 until it is saved. If the save created record 57,
                    // recText becomes "57" and the report filter becomes "submtl.recnum,57".
                    if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
                    break;
            }
            GlobalConstants.PrtRecNum = "submtl.recnum," + recText;
            // The three report menu numbers are the same triple as in the form's name.
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 11;
            GlobalConstants.RptMn3 = 4;
            // The report form is shown with the Modal value converted to an int.
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
        }
        //================================================================
        //End of Print
        //================================================================

        //================================================================
        //Recall Menu Click
        //================================================================
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{            
            // This is the same save prompt as in Exit: Cancel returns, and a Yes whose save leaves
            // changes behind also returns.
            switch(FormManager.Frm_Ext_Msg(Convert.ToInt32(IsRecordChanged())))
			{
                case CodePort.VBConstants.vbCancel:
					return;
                case CodePort.VBConstants.vbYes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
						return;
					}
					break;
			}

            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd works out the record to recall and updates LstRcd by reference.
                // Dsp_Rcd loads it on the connection opened here, and focus then moves to the next
                // tab stop.
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        //================================================================
        //End of Recall
        //================================================================

        //================================================================
        //Routing Click
        //================================================================
        public void Mnu_Routing_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The Routing menu simply runs the second View button's click handler.
			Btn_View_Click(Btn_View[1], eventArgs);
        }
        //================================================================
        //End of Routing
        //================================================================

        //================================================================
        //Save Menu Click
        //================================================================
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
			var query = string.Empty;
            var Snd_Qry = string.Empty;
			var lngRecordNumber = 0m;
            var strNumberSave = string.Empty;
            var lngSubNo = default(decimal);
            var Reply = string.Empty;
            // lastNewRecordNumber is cleared first, so after a failed save the print commands find
            // 0 and not an older number.
            lastNewRecordNumber = 0;
            // A user without save rights gets the security message and nothing is saved.
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
				return;
			}

			// An unchanged record is not saved at all.
			if (IsRecordChanged() == CodePort.VBConstants.vbTrue)
			{
                // lngSubNo is 0 for a record that has never been saved and positive for an
                // existing one.
                lngSubNo = MBString.Str_Num_Val(Text1[0].Text);
                GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();

                // Locked record is saved?
                if (lngSubNo > 0 && Check1[2].CheckState == System.Windows.Forms.CheckState.Checked && LckEdt == 1)
                {
                    // An existing record whose Check1[2] is checked while LckEdt is 1 is refused
                    // with standard message 32.
                    int Msg_Stat = 0;
                    MessageStrings.Std_Msg(32, ref Msg_Stat);
                    return;
                }

				// Header fields are checked first and the grid second. Dbs_Grd_Vld returning
				// anything other than vbFalse counts as a failure.
				if (FormManager.Frm_Vfy_Txt(this, lngSubNo) == CodePort.VBConstants.vbFalse)
				{
					return;
				}

				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != CodePort.VBConstants.vbFalse)
				{
					return;
				}
                string missingCodes = string.Empty;

                if (this._udfMan.UDFData.Count == 0) // may be empty if New button was pressed
                {
                    // The custom fields are loaded for this table and record number so their
                    // required rules can be checked below.
                    this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                }

                if (_udfMan.UDFData.Count > 0)
                {
                    // A visible custom fields window is validated directly, with focus moved there
                    // for the check and back to the form afterward. Otherwise the values are
                    // checked in memory, and the window is opened and flagged if any are invalid.
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.Focus();
                        if (FormManager.Frm_Vfy_Txt(customFields, lngSubNo) == CodePort.VBConstants.vbFalse)
                        {
                            return;
                        }
                        this.Focus();
                    }
                    else
                    {
                        if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            ShowCustomFieldsScreen(false, true);
                            return;
                        }
                    }
                }
                // missingCodes receives the required fields that are empty. A visible bolted
                // window takes focus to the first missing field; otherwise the shared
                // UserDefinedFields form is told which fields are missing and shown.
                if (!FormManager.HasUDFRequiredFields(_udfMan, lngSubNo, out missingCodes))
                {
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.MissingTableDotField = missingCodes;
                        customFields.Focus();
                        customFields.SetFocusToMissingRequiredField();
                        return;
                    }

                    UserDefinedFields.DefInstance.MissingTableDotField = missingCodes;
                    ShowCustomFieldsScreen(false, true);
                    return;
                }

                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        // The header, grid lines, routing, attachments and custom fields are all
                        // written in this one transaction and committed together at the end.
                        using (var transaction = connection.BeginTransaction())
                        {
                            string addFldIds = string.Empty;
                            // Dbs_Sav_Frm returns the saved record number and hands back addFldIds
                            // for the grid and custom field saves. A result of 0 returns before
                            // Commit, so nothing in this transaction is kept.
                            lngRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, Reply, out addFldIds);
                            if (lngRecordNumber == 0m) { return; }


                            // Save the grid

                            strNumberSave = lngRecordNumber.ToString();

                            // One filter set serves both sources named in the comments: _idref for
                            // session data and recnum for the database.
                            var parentFilters = new Dictionary<string, string>();
                            parentFilters.Add("_idref", addFldIds); // use this filter when Reading from a session data source
                            parentFilters.Add("recnum", lngRecordNumber.ToString()); // use this filter when Reading from the database.  This is also used when writing to the database.

                            DBFunctions.SaveGrid(transaction, "sbmtln", Grid1, parentFilters);

                            // Save routing if there were changes

                            if (RouGrd != "" | RouGrdChg == -1)
                            {
                                query = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,_idnum";
                                // The filter dictionary is reused for routing, keyed by the record
                                // number and this form's table name.
                                parentFilters.Clear();
                                parentFilters.Add("rourec", strNumberSave.ToString());
                                parentFilters.Add("routbl", ThsFle); // use this filter when Reading from the database.  This is also used when writing to the database.

                                DBFunctions.SaveGridFromString(transaction, "routin", query, RouGrd, parentFilters);
                            }

                            // Attachments are moved to the owner in Text1[3] and the saved record
                            // number before being written, so a new record's attachments get its
                            // new number.
                            _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), lngRecordNumber);
                            _dropMan.Save(transaction);
                            // The custom fields are likewise pointed at the saved record number
                            // before they are written.
                            _udfMan.UpdateParentRecord(lngRecordNumber);
                            _udfMan.Save(transaction, addFldIds);

                            transaction.Commit();
                        }
						
					}
					catch(NorveTor.SQL.Exceptions.SQLException ex)
					{
						// On a SQL error the transaction has not been committed, and the form
						// keeps its values and change flags so the user can try again.
						Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
					}
				}

				
				// When the AssNew global is true, a message is shown for the record number just
				// saved.
				if (GlobalConstants.AssNew == CodePort.VBConstants.vbTrue)
				{
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(lngRecordNumber);
                }
				// Both change flags are cleared before the New command runs, so its save prompt is
				// not raised for the record that was just saved.
				Changes = 0;
                _udfMan.Changes = false;
                Mnu_New_Click(Mnu_New, eventArgs);
                // After a new record is saved, focus goes to Text1[14], and its number is kept for
                // Mnu_Print_Click and Mnu_SavePrint_Click to use.
                if (lngSubNo == 0)
                {
                    FormManager.Frm_Set_Fcs(Text1[14]);
                    lastNewRecordNumber = lngRecordNumber;
                }
            }
        }

        /// <summary>
        /// This saves if needed and then prints. The current number is read before the save because
        /// the save clears the form.
        /// </summary>
        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {
            if (IsRecordChanged() != 0)
            {
                var currentRec = MBString.Str_Num_Val(Text1[0].Text);
                // The save runs through Mnu_Save.PerformClick, so it goes through the same rights
                // and validation checks as the Save menu.
                Mnu_Save.PerformClick();

                //If there are still changes notify an abort instead of entering a no data to print report in an infinite loop
                if (IsRecordChanged() != 0) { return; }

                // An existing record prints under its own number; a new one prints under
                // lastNewRecordNumber from the save. For example, a new record saved as 57 prints
                // with filter "submtl.recnum,57".
                decimal recordToPrint = 0;
                if (currentRec > 0)
                {
                    recordToPrint = currentRec;
                }
                else
                {
                    recordToPrint = lastNewRecordNumber;
                }

                GlobalConstants.PrtRecNum = "submtl.recnum," + recordToPrint;
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 11;
                GlobalConstants.RptMn3 = 4;
                FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
            }
            else
            {
                // With nothing to save, the normal Print command runs, and its save prompt is not
                // needed.
                Mnu_Print.PerformClick();
            }
        }
        //================================================================
        //End of Save
        //================================================================

        //================================================================
        //Save As Template Menu Click
        //================================================================
        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{			
			// Templates are stored under the key "M6M11M4", the same key Mnu_Template_Click uses
			// to list and load them, and the custom fields are included.
			FormManager.Frm_Sve_Tmp(this, "M6M11M4", _udfMan);
		}
		//================================================================
		//End of Save Template
		//================================================================

		//================================================================
		//Template Menu Click
		//================================================================
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The template key is set before the Templates form is shown. A non-empty DlgTxt
			// afterward names the chosen template; an empty one means nothing is loaded.
			GlobalConstants.TmpltFrm = "M6M11M4";
			FormManager.Frm_Shw_Frm(Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
            {
				FormManager.Frm_Lod_Tmp(this, "M6M11M4", GlobalConstants.DlgTxt, ref Changes, this._udfMan);
                // The important-note display is refreshed with an empty previous value after the
                // template fills the form.
                DisplayImportantNote("");

                if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                // Notify the drop manager of the new owner
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[14].Text.Trim());
			}
			// When there are no templates left, the Template menu is turned off.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}
		//================================================================
		//End of Template
		//================================================================

		//================================================================
		//Undo Menu Click
		//================================================================
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The control name is compared in upper case. When the grid's Text2 control is active,
            // undo goes through GridManager; any other control receives a Ctrl+Z keystroke through
            // SendKeys.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }
        //================================================================
        //End of Undo
        //================================================================

        //================================================================
        //Submittal Package (SubType)
        //================================================================
        private void SubType_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Any click on SubType, or any change of its selected index, marks the form as
            // changed.
            Changes = CodePort.VBConstants.vbTrue;
        }

        private void SubType_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            SubType_Click(eventSender, eventArgs);
        }

        private void SubType_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // In field-history mode every key is swallowed, and F12 also shows the combo box's
            // history. In security view every key except F7 is swallowed.
            int KeyCode = (int)eventArgs.KeyCode;

            if (this.IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox firedControl = ((VbxComboBox)eventSender);
                    RecordHistory.ShowFieldHistory(this.headerHistories, firedControl.DataField, "Submittal", this.Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            // Keys that get past these checks go to the shared combo box handler, and in security
            // view the indicator is then refreshed.
            FormManager.Frm_Cmb_Dwn(SubType, ref KeyCode);
            if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(SubType); }
        }

        
		//================================================================
		//End of Submittal Package
		//================================================================

		//================================================================
		//Text1 Enter
		//================================================================
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
			// The sender's position in the Text1 array picks the control, so the same handler
			// serves every Text1 box.
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }
        //================================================================
        //End of Text1 Enter
        //================================================================

        //================================================================
        //Text1 Key Down
        //================================================================
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier flags sit above the low 16 bits of KeyData, so dividing by 0x10000 gives 1
            // for Shift, 2 for Ctrl and 4 for Alt. For example, Shift+Ctrl+A is 0x30041, which
            // gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // Field-history and security views swallow keys just as SubType_KeyDown does: F12
            // shows a field's history, and only F7 gets through security view.
            if (this.IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox firedControl = ((VbxTextBox)eventSender);
                    RecordHistory.ShowFieldHistory(this.headerHistories, firedControl.DataField, "Submittal", this.Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            // LstFcs is reset on each handled key, as it is in Text1_Enter.
            LstFcs = 0;

			// The shared key handler is given this table's phase and job number field names, plus
			// "job".
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

			// After F7 on Text1[20], whether a zip code is required is worked out again, and the
			// label tied to Text1[21] and Text1[20] is resized to match.
			if (eventArgs.KeyCode == Keys.F7)
			{
				if (Array.IndexOf(Text1, eventSender) == 20)
				{
					isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[20]);
					FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[20], isZipCodeRequired);
				}

			}

            if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]); }
        }
        //================================================================
        //End of Text1 Key Down
        //================================================================

        //================================================================
        //Text1 Key Press
        //================================================================
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Frm_Txt_Lng can change the character or set it to 0. A 0 marks the key as handled,
            // and the possibly changed code is written back as the character to insert.
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        //================================================================
        //End of Text1 Key Press
        //================================================================

    }
    //====================================================================
    //End of Frm6_11_4
    //====================================================================
}
