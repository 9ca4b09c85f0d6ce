/*
 * Routes the Jobs entry screen's user input to shared form and grid helpers. Header text boxes and
 * job combo boxes pass their keystrokes to FormManager, except in field-history view, where only
 * F12 does anything, and in security view, where only F7 passes. The contact grid and its floating
 * editor box hand every event to GridManager, and share the form's Changes flag with the header
 * handlers. LstFcs, Changes and globals in GlobalConstants such as DlgDrl, DlgTxt and WndSql carry
 * state between these handlers and the dialogs they open. Print and Recall settle unsaved changes
 * through Frm_Ext_Msg first, and pre-lien entry requires a saved job.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    /// <summary>
    /// Event handlers that the designer of 3-5 Jobs hooks: header text boxes (Text1), job combo
    /// boxes, the contact grid (Grid1) and its in-place editor (Text2), the form's key and drag
    /// events, and the custom field, attachment, undo and template menu items. They follow the
    /// same handlers of the other AR entry screens (3-2 Invoices, 3-6 Clients, 3-7 Progress Billing).
    /// </summary>
    internal partial class Frm3_5 : VbxForm
    {
        #region Text1
        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Setting LstFcs to 0 clears any pending skip, so the next Text1_Leave runs its full
            // logic. The sender's place in the Text1 array picks the box for the shared gain-focus
            // handler.
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData carries the modifiers above bit 16, so this gives the VB shift mask.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // In field-history view every key is swallowed, so nothing can be edited. F12 on a box
            // with change history opens that field's entries from headerHistories, titled with the
            // job number in Text1[0].
            if (IsShowingFieldHistory)
            {
                VbxTextBox box = (VbxTextBox)eventSender;
                if (box.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Job", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            // In security view only F7 reaches the shared key handler.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            // Clears a pending leave skip before the shared key handler runs.
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
            // After F7 in security view, the same box's security indicator is refreshed once the
            // shared handler has run.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // The character is widened to an int code so the shared handler can change or zero it
            // by reference. Whatever code comes back is written to KeyChar below.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            // The shared handler sets KeyAscii to 0 to reject a character.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            // LstFcs of -1 skips this leave once.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            // Only 0 runs the leave logic; any value other than 0 or -1 does nothing here.
            if (LstFcs == 0)
            {
                int Index = Array.IndexOf(Text1, eventSender);
                FormManager.Frm_Txt_Lfc(Text1[Index]);
                // The job is looked up only while this form is the active one.
                if (Form.ActiveForm != null && Text1[Index].FindForm().Text == Form.ActiveForm.Text)
                {
                    // Only the job number box (index 0) loads a record, and only if it holds a
                    // positive number and is still enabled. For example, 125 loads job 125, while
                    // 0 does nothing.
                    if (Index == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled)
                    {
                        // The connection exists just for this load and is disposed when Dsp_Rcd
                        // returns.
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                }
            }
        }
        #endregion

        #region Job_Cmb
        private void Job_Cmb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Same field-history rule as the header text boxes: F12 shows the combo's history, and
            // every other key is swallowed.
            if (IsShowingFieldHistory)
            {
                VbxComboBox combo = (VbxComboBox)eventSender;
                if (combo.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    RecordHistory.ShowFieldHistory(headerHistories, combo.DataField, "Job", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            // In security view only F7 gets through, so the value cannot change.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Cmb_Dwn(Job_Cmb[Array.IndexOf(Job_Cmb, eventSender)], ref KeyCode);
            // After F7 in security view, the combo's indicator is refreshed.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Job_Cmb[Array.IndexOf(Job_Cmb, eventSender)]);
            }
        }

        private void Job_Cmb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Unlike the text box handler, this filter gets no control and no Changes flag; it
            // only accepts, changes or zeroes the character code.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion

        #region Grid1 (contacts)
        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            // A column resize hands the grid, the editor Text2 and the lookup button Btn_Gtx[1] to
            // the shared helper together, since all three sit over the grid's columns.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            // sortedEditableGridWithLineNum is passed by reference, so the sort state stays on the
            // form between header double-clicks. The multi-selection is cleared once the rows have
            // moved.
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // WndSql is also cleared before each grid lookup (Mnu_Pop_Click, Btn_Gtx_Click), so
            // the grid's lookups start without a query left in the global.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int rtnMesg = 0;
            // F12 on a cell with history is handled entirely here and never reaches Grd_Dwn.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The row ID lives in the last grid column; history is matched on it and on the
                // field of the current column.
                int rowIdColumn = Grid1.Cols - 1;
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                // For example, on row 3 of an 8-column grid, the ID is read from column 7 of row
                // 3. Only the gridHistories entries whose RecordID equals that ID and whose
                // DataField matches the current column are kept.
                var logItems = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
                if (logItems.Count > 0)
                {
                    // All matched entries share one DataField, so the first supplies it; the
                    // window is titled with the grid row number.
                    RecordHistory.ShowFieldHistory(logItems, logItems[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                eventArgs.Handled = true;
                return;
            }
            // All other keys go to the shared grid key handler. Besides the grid, it gets the
            // editor, the lookup button, the modifiers and the value FindJobAndPhase returns for
            // this form and Text2.
            GridManager.Grd_Dwn(ref rtnMesg, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2));
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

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
            // Mnu_PopUp, TextPop and popup are passed by reference, so the helper may replace
            // them. Mnu_Pop_Click later hands TextPop to Grd_Pop_Fcs to put focus back.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            // The helper is told whether the job number box is enabled.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            // While Redraw is off, the status bar sum is not recomputed on each row or column
            // change.
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            }
        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        /// <summary>
        /// The grid's pop-up menu has one item, Display Lookup Window.
        /// </summary>
        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {
            // The grid is repainted before a lookup window opens over it.
            Grid1.Refresh();
            GlobalConstants.WndSql = "";
            // Only item 0 opens a lookup, but focus is restored through TextPop for any item.
            if (Array.IndexOf(Mnu_Pop, eventSender) == 0)
            {
                GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            }
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            // Button 1 opens the lookup for the current contact grid cell.
            switch (Array.IndexOf(Btn_Gtx, eventSender))
            {
                case 1:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
            }
        }
        #endregion

        #region Text2 (grid editor)
        private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            // Keeps the grid cell in step with the in-place editor text.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Each time the editor gains focus, the grid and the editor are handed over together.
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // A connection is opened for every key press in the editor because Grd_Prt takes one;
            // it is disposed before the handler returns.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        /// <summary>
        /// The cell-leave handler runs only when this form is active, so focus moving to another
        /// window doesn't commit the grid edit.
        /// </summary>
        private void Text2_Leave(Object eventSender, EventArgs eventArgs)
        {
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            // Cleanup and hiding of the editor run whether or not the form is active; only the
            // commit depends on it.
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons.Left is 0x100000, giving 1; Right is 0x200000, giving 2.
            int Button = (int)eventArgs.Button / 0x100000;
            // Unlike the grid's mouse handler, Mnu_PopUp is passed by value here, while TextPop
            // still comes back by reference.
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }
        #endregion

        #region Form events
        private void Frm3_5_Shown(Object sender, EventArgs e)
        {
            // The title is rebuilt from formBasicCaption once the form is shown, using its width,
            // font and title bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            // The custom-fields manager learns the window state before any panel is shown below.
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                // The bolted-on panel opens at once without taking focus, and any earlier panel is
                // rebuilt.
                ShowCustomFieldsScreen(true, true);
            }
            // M3M5 is the same screen key used when saving and loading templates.
            FormManager.Frm_Tmp_Mnu(this, "M3M5");
            // A job handed over through DlgDrl (Frm_Shw_Tbl("actrec")) is shown once, then cleared.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                // Cleared so the same job is not loaded again by a later form.
                GlobalConstants.DlgDrl = "";
            }
        }

        private void Frm3_5_DragEnter(Object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Frm3_5_DragDrop(Object sender, DragEventArgs e)
        {
            // Changes and the attachment button are touched only when the drop manager reports
            // that files were stored.
            if (_dropMan.StoreFiles(e))
            {
                // Dropped files count as an unsaved change, so they are saved with the job.
                Changes = -1;
                FormManager.Frm_Load_Attachment_Button(true, this);
            }
        }

        private void Frm3_5_KeyDown(Object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                // Only Space is offered to BlockKeyEntry; when it blocks the key, the hot-key
                // processor is skipped. Every other key reaches the hot-key processor.
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }
            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }
        #endregion

        #region Menu events
        private void Mnu_Attachments_Click(Object sender, EventArgs e)
        {
            // The drop manager is pointed at the current job before the attachments window opens;
            // the job number is passed twice, as well as its text.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
            // _dropMan is read after Frm_Shw_Frm returns. A change there marks the job changed,
            // but no change leaves the form's flag as it was.
            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            FormManager.Frm_Load_Attachment_Button(_dropMan.HasUndeletedItems(), this);
        }

        private void Mnu_UserDefinedFields_Click(Object sender, EventArgs e)
        {
            // From the menu, focus goes into the custom fields, and a bolted-on panel is rebuilt
            // rather than refreshed.
            ShowCustomFieldsScreen(false, true);
        }

        public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
        {
            // In the grid editor the grid undoes the cell; elsewhere the text box gets Ctrl+Z.
            if (this.ActiveControl != null && this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                // 90 is the code of Z, and 2 is the Ctrl bit of the VB shift mask, so the grid
                // helper receives Ctrl+Z.
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                // SendKeys goes to whichever control has focus.
                SendKeys.Send("^Z");
            }
        }

        public void Mnu_SaveTmpl_Click(Object eventSender, EventArgs eventArgs)
        {
            // Stores the form's current values and custom fields as a template under the screen
            // key M3M5.
            FormManager.Frm_Sve_Tmp(this, "M3M5", _udfMan);
        }

        public void Mnu_Template_Click(Object eventSender, EventArgs eventArgs)
        {
            // TmpltFrm tells the Templates dialog which screen it serves. A nonempty DlgTxt
            // afterwards is taken as the chosen template.
            GlobalConstants.TmpltFrm = "M3M5";
            FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt.Length > 0)
            {
                FormManager.Frm_Lod_Tmp(this, "M3M5", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                // After a template loads, a bolted-on panel is rebuilt to show its custom field
                // values without taking focus.
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
            }
            // If NumTmpl is 0 after the dialog, the menu item is disabled; nothing here enables it
            // again.
            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
        }
        #endregion

        #region File and help menus
        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            // Closing asks about unsaved changes (Frm3_5_FormClosing).
            this.Close();
        }

        public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
        {
            // FndQry is set just while the search form is shown.
            GlobalConstants.FndQry = -1;
            // The search form receives this screen's table through DlgTxt.
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Counts the rows of ThsFle; for example, 42 gives "42 records found.".
                MBMessageBox.mbMsgBox(DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle) + " records found.");
            }
        }

        public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
        {
        }

        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            // The help manager is created for this call and disposed once the HelpContextID topic
            // is shown.
            using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(HelpContextID);
            }
        }
        #endregion

        #region Notes menu
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes box (Text1[39]) is edited in the notes window; its important note is
            // shown again unless the company hides it after a save.
            string originalNotes = Text1[39].Text;
            FormManager.Frm_Edt_Nte(Text1[39], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(originalNotes);
            else
                ImportantNotes.Visible = false;
        }


        public void Mnu_Image_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The job's image file is kept in Text1[52] (actrec.imgfle).
            IO.FileIO.Fil_Img_Vew(Text1[52], ref Changes, ThsFle);
        }
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Cancel (2) stops; Yes (6) saves first, and printing stops if changes remain.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    // After Yes, a failed or partial save stops printing, so the report does not
                    // run on an unsaved record.
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            // The report is tied to this record only when one is loaded (its number box is
            // locked). The menu numbers select this screen's report group.
            if (Text1[0].Enabled == false)
            {
                // For example, job 125 gives "actrec.recnum,125". With no job loaded, PrtRecNum is
                // left as it was.
                GlobalConstants.PrtRecNum = "actrec.recnum," + Text1[0].Text;
            }
            GlobalConstants.RptMn1 = 3;
            GlobalConstants.RptMn2 = 5;
            GlobalConstants.RptMn3 = 0;
            // The report window is shown in the same mode as this form's Modal setting.
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Unsaved changes are settled as for Print before the last record is shown again.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd supplies the record number to show and updates LstRcd by reference.
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            // After the record loads, Frm_Nxt_Tab is run on the form.
            FormManager.Frm_Nxt_Tab(this);
        }

        #endregion

        #region Options menu: the same views as the Btn_View buttons
        private void Mnu_BidItems_Click(Object eventSender, EventArgs eventArgs)
        {
            // Each Options item calls the Btn_View handler with its matching button, so the menu
            // and buttons share one code path.
            Btn_View_Click(Btn_View[1], eventArgs);
        }

        private void Mnu_Phases_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[2], eventArgs);
        }

        private void Mnu_Budget_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[3], eventArgs);
        }

        private void Mnu_PurchaseOrders_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[4], eventArgs);
        }

        private void Mnu_Subcontracts_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[5], eventArgs);
        }

        private void Mnu_Changes_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[6], eventArgs);
        }

        private void Mnu_Invoices_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[7], eventArgs);
        }

        private void Mnu_Payments_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[8], eventArgs);
        }

        private void Mnu_Recap_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[9], eventArgs);
        }

        private void Mnu_Proposal_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[10], eventArgs);
        }

        private void Mnu_Prelein_Click(Object eventSender, EventArgs eventArgs)
        {
            // A Tag on the item names a security action; if that action is restricted, nothing
            // opens. Items without a Tag are not checked.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            // Pre-lien information is kept for a saved job (PreLienInformation reads it by the
            // job's record number).
            if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Text1[0].Text, "actrec", "pre-lien information", "job") != 0)
            {
                // Any nonzero result from Frm_Rec_Vld means the job exists or was just saved, so
                // its number is handed to the pre-lien window.
                PreLienInformation.DefInstance.mcurJobRecNum = MBString.Str_Num_Val(Text1[0].Text);
                FormManager.Frm_Shw_Frm(PreLienInformation.DefInstance, 1);
            }
        }
        #endregion

        /// <summary>
        /// Returns -1 when the job exists or was just saved, 0 for an empty job number, a declined
        /// prompt or a failed save. The job must be saved before phases or bid items are entered,
        /// as on 9-2 Parts.
        /// </summary>
        public int Frm_Rec_Vld(ref int SavBtn, ref int SavSuc, string RecNum, string TblNme, string Dscrpt, string RecNme)
        {
            int Frm_Rec_Vld = 0;
            // A job number of 0 goes straight to the message below and returns 0.
            if (MBString.Str_Num_Val(RecNum) > 0)
            {
                // A read-only number box counts as a job not yet stored, without any query.
                // Otherwise the table is searched for RecNum in its recnum column.
                bool Doesnt_Exist = Text1[0].ReadOnly;
                if (Doesnt_Exist == false)
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (!MiddleMan.RecordExists(connection, TblNme, RecNum, "recnum"))
                        {
                            Doesnt_Exist = true;
                        }
                    }
                }
                if (Doesnt_Exist == true)
                {
                    // 36: a question with Yes and No; 6 is Yes.
                    if (MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", the " + RecNme + " record needs to be saved.\n\nDo you want to save this " + RecNme + " now?", 36) == MBMessageBox.mbYes)
                    {
                        // The save runs with SavBtn -1, and a nonzero SavSuc afterwards counts as
                        // success.
                        SavBtn = -1;
                        SavSuc = 0;
                        // Callers pass the form's own SavBtn and SavSuc, so the save handler sees
                        // SavBtn as -1 and can set SavSuc.
                        Mnu_Save_Click(Mnu_Save, new EventArgs());
                        // SavBtn is reset right after the save, so later saves run as usual.
                        SavBtn = 0;
                        if (SavSuc != 0)
                        {
                            Frm_Rec_Vld = -1;
                        }
                    }
                }
                else
                {
                    Frm_Rec_Vld = -1;
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", you need to first enter the " + RecNme + " number!");
            }
            return Frm_Rec_Vld;
        }

        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay = false)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            // Fields are loaded for this table and job only while the list is empty, so an empty
            // list is retried on each call.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count == 0)
            {
                // No custom fields defined yet: a supervisor may define one.
                if (BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
                    // Changes on the manager is cleared after a field is defined, so defining it
                    // does not count as a change to the job's values.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                // The view modes are copied on every call because they can change between calls.
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = IsShowingSecurity;
                _udfMan.IsParentModal = Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A visible panel is refreshed in place unless forceRedisplay is set.
                    // Otherwise any old panel is closed, and a new one is shown as owned by this
                    // form.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        customFields.PopulateEntries();
                    }
                    else
                    {
                        if (customFields != null)
                        {
                            customFields.Close();
                        }
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    // Focus returns to the job form after the panel opens beside it.
                    this.Focus();
                }
                else
                {
                    // When the panel is not bolted on, the shared custom fields window is used
                    // instead of a new panel.
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
                }
            }
        }
    }
}
