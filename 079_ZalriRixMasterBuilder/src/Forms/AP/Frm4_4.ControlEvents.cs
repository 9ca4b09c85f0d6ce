/*
 * Event handlers and helpers for a vendor entry form that loads, validates and edits vendor
 * records through the Text1, Combo1 and Check1 control arrays and the Grid1 contact grid. Leaving
 * slot 0 of Text1 with a positive number loads that record with Dsp_Rcd, and leaving slot 39 runs
 * a phone-number search that can jump to another record after the usual save-or-discard prompt.
 * Grid1 events are passed to GridManager together with the Text2 in-cell editor, and many of them
 * receive the shared Changes flag by ref so they can mark the record as edited. Grid column 11
 * holds per-line reference keys that tie rows to the email (column 5) and fax (column 7)
 * dictionaries. The remaining methods keep a docked custom-fields window next to the form and
 * check the direct deposit and EFT fields before a save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Forms.Common;
using PelraRo.Security;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.MB_CommonLib;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Forms.Common.Data_Classes;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_4
        : VbxForm
	{
        #region Handles

        /// <summary>
        /// The sender's slot is found with Array.IndexOf on the Text1 array. A positive number in
        /// an enabled slot 0 loads that record with a fresh connection. Every other leave goes
        /// through the LstFcs gate and then the per-slot checks below.
        /// </summary>
        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            int indexmnu = 0;
            decimal recordNum;

            recordNum = 0;

            //If the focus is Vendor Number.
            if (Array.IndexOf(Text1, eventSender) == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled)
            {
                // Grab id
                recordNum = MBString.Str_Num_Val(Text1[0].Text);

                // Display record
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The using block disposes the connection as soon as Dsp_Rcd returns, so each
                    // load opens its own connection.
                    Dsp_Rcd(conn, recordNum);
                }
            }

            else
            {
                //Check for validation.
                if (LstFcs == -1)
                {
                    // A value of -1 skips validation for this one leave and sets the gate back to
                    // 0, so the next leave runs the checks again.
                    LstFcs = 0;
                    return;
                }
                else if (LstFcs == 0)
                {
                    // FormManager.Frm_Txt_Lfc runs for whichever Text1 control is being left,
                    // before any slot-specific handling below.
                    indexmnu = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                    if (Array.IndexOf(Text1, eventSender) == 39)
                    {
                        // The lower-cased text is compared with the placeholder that
                        // ResetPhoneSearch writes ("Phone# search"). Leaving the box untouched
                        // therefore only greys it again and starts no search.
                        if (Text1[39].Text.ToLower() == "phone# search")
                        {
                            Text1[39].ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GrayText);
                        }
                        else if (Text1[39].Text.Length >= 7)
                        {
                            // The length test counts the raw typed text, separators included. For
                            // example, "555-12" has six characters and only resets the
                            // placeholder, while "555-1234" has eight and starts a search.
                            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                List<String> rec = new List<String>();
                                List<String> phone = new List<String>();
                                // GetPhoneLists fills two parallel lists from vndcnt through its
                                // ref arguments. FindMatchingPhoneNumber then receives both lists
                                // with the normalized input and returns a record number string,
                                // which is tested for length before it is used.
                                DBFunctions.GetPhoneLists(conn, "vndcnt", ref phone, ref rec);

                                String newPhone = MBString.FormatPhoneWithOnlyNumbers(Text1[39].Text);
                                Decimal vndnum = 0;
                                // An empty result means no row matched, so vndnum stays 0 and the
                                // "No matching" branch below is taken.
                                String vendorRecnum = MBString.FindMatchingPhoneNumber(rec, phone, newPhone);
                                if (vendorRecnum.Length > 0)
                                {
                                    // The numeric value GetField returns for the "phnnum" field of
                                    // the matched vndcnt row becomes the number to load. If that
                                    // value is 0, the lookup is repeated with "cllphn".
                                    vndnum = MBString.Str_Num_Val(MiddleMan.GetField(conn, "vndcnt", "recnum", vendorRecnum, "phnnum"));
                                    if (vndnum == 0)
                                    {
                                        vndnum = MBString.Str_Num_Val(MiddleMan.GetField(conn, "vndcnt", "recnum", vendorRecnum, "cllphn"));
                                    }
                                }

                                Cursor.Current = Cursors.Default;
                                if (vndnum == 0)
                                {
                                    // This branch is reached both when nothing matched and when
                                    // both GetField lookups gave a zero value.
                                    MBMessageBox.mbMsgBox("No matching Phone# found.");
                                    ResetPhoneSearch();
                                }
                                else
                                {
                                    ResetPhoneSearch();

                                    // Before switching records, the user is asked about unsaved
                                    // changes. Cancel stays on the current record. Yes saves, and
                                    // the jump is abandoned if IsRecordChanged is still non-zero
                                    // afterwards. No clears both change flags and resets the form
                                    // with Mnu_New_Click. btnContact_Click uses the same sequence.
                                    switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                                    {
                                        case GlobalConstants.MSG_CANCEL:
                                            {
                                                return;
                                            }
                                        case GlobalConstants.MSG_YES:
                                            {
                                                Mnu_Save_Click(Mnu_Save, eventArgs);

                                                if (IsRecordChanged() != 0)
                                                {
                                                    return;
                                                }
                                                break;
                                            }
                                        case GlobalConstants.MSG_NO:
                                            {
                                                Changes = 0;
                                                _udfMan.Changes = false;
                                                Mnu_New_Click(Mnu_New, eventArgs);
                                                break;
                                            }
                                    }
                                    // Slot 0 is filled only after the save-or-discard step, so the
                                    // number is in place for Dsp_Rcd and for anything that reads
                                    // slot 0 later.
                                    Text1[0].Text = vndnum.ToString();
                                    Dsp_Rcd(conn, vndnum);

                                    FormManager.Frm_Nxt_Tab(this);
                                    // The reset is repeated after the load and the focus move, so
                                    // the search box ends in its grey placeholder state.
                                    ResetPhoneSearch();
                                }
                            }
                        }
                        else
                        {
                            ResetPhoneSearch();
                        }
                    }

                    // Leaving either slot 47 or slot 52 triggers the ACH email check. Which slot
                    // gets focus back depends only on the product edition (52 for Office, 47
                    // otherwise), not on which slot was left.
                    if (Array.IndexOf(Text1, eventSender) == 47 || Array.IndexOf(Text1, eventSender) == 52)
                    {
                        if (IsInvalidACHEmailAddress())
                        {
                            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Office)
                            {
                                FormManager.Frm_Set_Fcs(Text1[52]);
                               
                            }
                            else
                            {
                                FormManager.Frm_Set_Fcs(Text1[47]);
                               
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The caption is fitted to the current width, and the bolted custom-fields screen opens
        /// when there is UDF data. Then the menu template, initial focus and phone placeholder are
        /// set. GlobalConstants.DlgDrl carries a value handed over by another screen, which decides
        /// whether a record is loaded on open.
        /// </summary>
        private void Frm4_4_Shown(Object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M4M4");

            FormManager.Frm_Set_Fcs(Text1[0]);

            ResetPhoneSearch();

            // A positive value is a record number to load at once, after which it is cleared so a
            // later Shown does not act on it. "-2" only sets OnlFrm. "-9.5" loads the record held
            // in invalidData.Record. The two literal checks are reached only when the numeric test
            // fails.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
                OnlFrm = -1;
            }
            else if (GlobalConstants.DlgDrl == "-2")
            {
                OnlFrm = -1;
            }
            else if (GlobalConstants.DlgDrl == "-9.5")
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, MBString.Str_Num_Val(invalidData.Record));
                }
                GlobalConstants.DlgDrl = "";
                OnlFrm = -1;
            }
            
            
            // Populate runs after any load above, so it uses whatever slot 0 holds at this point,
            // both as a number and as text.
            _dropMan.Populate("actpay", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "Vendor");

        }

        /// <summary>
        /// When StoreFiles accepts the dropped files, the attachment button is shown and Changes is
        /// set to -1, so the record counts as edited and the save prompts apply.
        /// </summary>
        private void Frm4_4_DragDrop(Object sender, DragEventArgs e)
        {
            
                if (_dropMan.StoreFiles(e))
                {
                    FormManager.Frm_Load_Attachment_Button(true, this);
                    Changes = -1;
                }
        }

        private void Frm4_4_DragEnter(Object sender, DragEventArgs e)
        {
            // SetEffect receives the event args by ref so it can set the drag effect the cursor
            // shows while over the form.
            _dropMan.SetEffect(ref e);
        }

        /// <summary>
        /// The owner info is refreshed from slot 0 first, so the attachments dialog works on the
        /// vendor now displayed. The dialog is modal, so the change flag and button state are read
        /// only after it closes.
        /// </summary>
        private void Mnu_Attachments_Click(Object sender, EventArgs e)
        {
            bool attachmentsAreNeeded = false;
          
                // Set Up Drag and Drop Parent Owner Info
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

                // Send to attachments
                Common.Attachments.DefInstance.SetDropManager(_dropMan);
                FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, GlobalConstants.MODAL);

                // Update Changes
                if (_dropMan.Changes)
                    Changes = -1;

                // Check to see if attachments are needed.
                if (_dropMan.HasUndeletedItems())
                {
                    attachmentsAreNeeded = true;
                }

                // The attachment button is shown when at least one undeleted item remains, and
                // hidden when none remain.
                FormManager.Frm_Load_Attachment_Button(attachmentsAreNeeded, this);
            
        }

        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            // sortedEditableGridWithLineNum is passed by ref so Grd_Srt can update the form's
            // record of the sort. Multi-selection is cleared afterwards, so rows picked before the
            // sort are not carried over to the reordered rows.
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
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Windows Forms keeps the modifier flags in the high bits of KeyData (Shift 0x10000,
            // Control 0x20000, Alt 0x40000). Dividing by 65536 turns them into 1, 2 and 4. For
            // example, Ctrl+Shift+A gives 0x30041, which divided by 65536 is 3.
            int Shift = (int)eventArgs.KeyData / 65536;

            int indexmnu = 0;
            // F12 on a cell with change history shows that history instead of going to
            // GridManager.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The last grid column holds the row's record id. History entries are matched on
                // both that id and the data field of the current column, so only this cell's
                // changes are shown.
                var rowIdColumn = Grid1.Cols - 1;
                var columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                var relevantHistories = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
                if (relevantHistories.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(relevantHistories, relevantHistories[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                // The key is marked handled and the method returns, so Grd_Dwn never also
                // processes this F12.
                eventArgs.Handled = true;
                return;
            }


            // Grd_Dwn gets Changes by ref so a key-driven edit can mark the record changed.
            // Afterwards the security indicator is refreshed for the cell that is now current,
            // when indicators are being shown.
            GridManager.Grd_Dwn(ref indexmnu, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(Grid1);
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = System.Convert.ToInt32(eventArgs.KeyChar);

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
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup, true);
        }

        private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            // The enabled state of slot 0 is passed along with the editor controls each time the
            // current cell changes.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
        }

        private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Text2_Enter(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        /// <summary>
        /// A connection is opened for each key press and disposed at the end of the handler.
        /// Grd_Prt may change the key code through its ref argument.
        /// </summary>
        private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(conn, Grid1, Text2, ref Changes, ref KeyAscii);

                // A key code of 0 coming back means the key is swallowed. Any other value is
                // written back as the character, so Grd_Prt can replace the typed key.
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_Leave(Object eventSender, EventArgs eventArgs)
        {
            int returnValue = 0;
            //Run this code only if it isn't killing grid leave.
            if (Form.ActiveForm != null && Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }

            // Handle leave event for the textbox and grid
            returnValue = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);

            // The editor is hidden after every leave, whatever Grt_Lfc returned.
            Text2.Visible = false;
        }

        private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons keeps buttons in high bits (Left 0x100000, Right 0x200000, Middle
            // 0x400000). Dividing by 1048576 gives 1, 2 or 4. For example, a right click gives
            // 2097152 / 1048576 = 2.
            int Button = (int)eventArgs.Button / 1048576;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
        }

        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {
          

                // Column 5 is the column that BuildDisplayedEmailFaxDictionaries reads as email.
                // The button launches Outlook there instead of calling Grd_Wnd.
                if (Grid1.Col == 5)
                {
                    GridManager.Grd_LaunchOutlook(Grid1, 5);
                    return;
                }

                GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            
        }

        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {


            // The grid is refreshed first. The chosen action is the sender's index in the Mnu_Pop
            // array, and Grd_Pop_Fcs then sets focus from TextPop, Text2 and Grid1 once the action
            // has run.
            Grid1.Refresh();

            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], "", 5, ref sortedEditableGridWithLineNum);

            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        private void Frm4_4_Resize(System.Object sender, System.EventArgs e)
        {
            // Resize events raised before HasLoaded is set are ignored, so none of the layout
            // below runs during construction.
            if (!HasLoaded)
                return;

            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

            // For the bolted custom-fields window: maximizing the form closes it and saves the
            // undocked state through SaveDocking(false). Otherwise the window is kept against the
            // form's right edge and trimmed to the form's height.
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
                        // The window is placed at the form's right edge. For example, Left 100 and
                        // Width 800 put it at Left 900, level with the form's top.
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;
                        if (customFields.Height > this.Height)
                        {
                            customFields.Height = this.Height;
                        }
                    }

                }
            }

            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // Redraw is switched off while Grd_Scrl runs and switched back on straight after.
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
        }

        /// <summary>
        /// Moving the form keeps a visible custom-fields window against its right edge. Unlike
        /// Resize, this handler does not change the window's height.
        /// </summary>
        private void Frm4_4_LocationChanged(object eventSender, EventArgs eventArgs)
        {
            if (!HasLoaded)
                return;

            if (_udfMan.IsBoltedEntryScreen)
            {
                if (customFields != null && customFields.Visible)
                {
                    customFields.Left = this.Left + this.Width;
                    customFields.Top = this.Top;
                }
            }
        }

        /// <summary>
        /// Column 11 is cleared in rows 1 through the count from GridManager.Fnd_Lst. When that
        /// count is 0, the loop does not run.
        /// </summary>
        private void ClearLineRef()
        {
            int numberOfRows = GridManager.Fnd_Lst(Grid1);
            for (int iLoop = 1; iLoop <= numberOfRows; iLoop++)
            {
                Grid1.set_TextMatrix(iLoop, 11, String.Empty);
            }
        }

        /// <summary>
        /// The comparison is an exact, case-sensitive string match on the given column. The loop
        /// stops at the first hit and returns false when no row matches or the count is 0.
        /// </summary>
        private Boolean ScheduleEmailOrFaxExistsInGrid(String searchItem, int searchCol)
        {
            Boolean exists = false;
            int numberOfRows = GridManager.Fnd_Lst(Grid1);
            for (int iLoop = 1; iLoop <= numberOfRows; iLoop++)
            {
                String searchColValue = Grid1.get_TextMatrix(iLoop, searchCol);
                if (searchColValue == searchItem)
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// This is a reverse lookup from an email address to its line reference. When two lines
        /// hold the same address, the first in enumeration order wins. An empty string is returned
        /// when none matches.
        /// </summary>
        private String FindLineRefForEmail(String emailAddress)
        {
            String foundLineRef = String.Empty;
            foreach (KeyValuePair<string, string> entry in _DisplayedEmailList)
            {
                if (entry.Value == emailAddress)
                {
                    foundLineRef = entry.Key;
                    break;
                }
            }

            return foundLineRef;
        }

        /// <summary>
        /// This works the same way as the email lookup, but over the fax dictionary built from
        /// column 7.
        /// </summary>
        private String FindLineRefForFax(String fax)
        {
            String foundLineRef = String.Empty;
            foreach (KeyValuePair<string, string> entry in _DisplayedFaxList)
            {
                if (entry.Value == fax)
                {
                    foundLineRef = entry.Key;
                    break;
                }
            }

            return foundLineRef;
        }

        /// <summary>
        /// The row whose column 11 equals lineRef supplies the text of gridCol, and an empty string
        /// is returned when no row matches. An empty lineRef matches the first row whose column 11
        /// is blank.
        /// </summary>
        private String GetCellTextByLineRef(String lineRef, int gridCol)
        {
            String retValue = String.Empty;
            int numberOfRows = GridManager.Fnd_Lst(Grid1);
            for (int iLoop = 1; iLoop <= numberOfRows; iLoop++)
            {
                String lineRefValue = Grid1.get_TextMatrix(iLoop, 11);
                if (lineRefValue == lineRef)
                {
                    retValue = Grid1.get_TextMatrix(iLoop, gridCol);
                    break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Rows that already have a reference keep it, so links stored against existing lines stay
        /// valid. Only blank rows get a new one.
        /// </summary>
        private void Assign_LineGuids()
        {
            int numberOfRows = GridManager.Fnd_Lst(Grid1);
            for (int iLoop = 1; iLoop <= numberOfRows; iLoop++)
            {
                if (Grid1.get_TextMatrix(iLoop, 11).Length == 0)
                {
                    // This is a new line - so assign a line guid
                    String newGuid = System.Guid.NewGuid().ToString();
                    // The 36-character GUID string loses its four hyphens and is upper-cased,
                    // leaving 32 characters. For example, "1a2b…-…" becomes "1A2B…".
                    newGuid = newGuid.Replace("-", "");
                    newGuid = newGuid.ToUpper();
                    Grid1.set_TextMatrix(iLoop, 11, newGuid);
                }
            }
        }

        /// <summary>
        /// Both dictionaries are rebuilt from scratch, keyed by the column 11 reference, with email
        /// taken from column 5 and fax from column 7. Rows without a reference are skipped, so new
        /// lines appear here only after Assign_LineGuids has given them one.
        /// </summary>
        private void BuildDisplayedEmailFaxDictionaries()
        {
            _DisplayedEmailList.Clear();
            _DisplayedFaxList.Clear();

            int numberOfRows = GridManager.Fnd_Lst(Grid1);
            for (int iLoop = 1; iLoop <= numberOfRows; iLoop++)
            {
                String lineRef = Grid1.get_TextMatrix(iLoop, 11);
                if (lineRef.Length > 0)
                {
                    String email = Grid1.get_TextMatrix(iLoop, 5);
                    String fax = Grid1.get_TextMatrix(iLoop, 7);
                    if (email.Length > 0)
                    {
                        _DisplayedEmailList.Add(lineRef, email);
                    }
                    if (fax.Length > 0)
                    {
                        _DisplayedFaxList.Add(lineRef, fax);
                    }
                }
            }
        }

        private void btnContact_Click(Object sender, EventArgs eventArgs)
        {
            // WndTbl is set before the Lookup dialog opens, so the dialog knows which table to
            // search. The choice comes back in GlobalConstants.DlgTxt, and an empty value means
            // nothing was picked.
            GlobalConstants.WndTbl = "vndcnt";
            using (Lookup _Lookup = new Lookup())
            {
                _Lookup.ShowDialog(this);
            }

            if (GlobalConstants.DlgTxt.Length > 0)
            {
                int indexmnu;
                decimal recordNum;
                
                indexmnu = FormManager.Frm_Ext_Msg(IsRecordChanged());
                switch (indexmnu)
                {
                    case GlobalConstants.MSG_CANCEL:
                        {
                            return;
                        }
                    case GlobalConstants.MSG_YES:
                        {
                            Mnu_Save_Click(Mnu_Save, eventArgs);

                            if (IsRecordChanged() != 0)
                            {
                                return;
                            }

                            break;
                        }
                    case GlobalConstants.MSG_NO:
                        {
                            Changes = 0;
                            _udfMan.Changes = false;
                            Mnu_New_Click(Mnu_New, eventArgs);
                            break;
                        }
                }
                // The picked number is put in slot 0 only after the save-or-discard step and is
                // then loaded. Cancel, or a failed save, returns before this point.
                Text1[0].Text = GlobalConstants.DlgTxt;

                recordNum = MBString.Str_Num_Val(GlobalConstants.DlgTxt);
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, recordNum);
                }

                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// The placeholder text, italic font and grey colour mark the box as empty. Text1_Leave
        /// checks for this exact text when deciding whether to search. A new Font object is created
        /// on each call.
        /// </summary>
        private void ResetPhoneSearch()
        {
            Text1[39].Text = "Phone# search";
            Text1[39].Font = new System.Drawing.Font(Text1[39].Font.Name, Text1[39].Font.Size, System.Drawing.FontStyle.Italic);
            Text1[39].ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GrayText);
        }

        private void Mnu_SetOverPOWarning_Click(System.Object sender, System.EventArgs e)
        {
            // The menu item's Tag names the security action. A restricted action stops here,
            // before any shared setting is touched.
            if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;    //check for form level security before going forward
            }

            JobWarnings.VendorOverPOSetting = "";

            // Slots 40 to 44 are joined into one tab-terminated string in the shared
            // JobWarnings.VendorOverPOSetting. For example, A, B, C, D and E become
            // "A\tB\tC\tD\tE\t". A copy of the string is kept so the value after the dialog can be
            // compared with it.
            for (int i = 40; i <= 44; i++)
            {
                JobWarnings.VendorOverPOSetting = JobWarnings.VendorOverPOSetting + Text1[i].Text + "\t";
            }

            string originalBudgetWarning = JobWarnings.VendorOverPOSetting;

            // These two settings tell the shared OverBudgetWarningSettings dialog that it is
            // editing a vendor-specific accounts payable setting. They must be set before the
            // modal show below.
            OverBudgetWarningSettings.DefInstance._isVendorSpecificOverPOSetting = true;
            OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.AccountsPayableVendor;

            FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, GlobalConstants.MODAL);

            if (originalBudgetWarning != JobWarnings.VendorOverPOSetting)
            {
                // The five slots are read back in the same order by five MBString.Str_Nxt_Stx
                // calls, each taking the setting by ref. Changes is raised only when the string
                // differs from the saved copy.
                for (int i = 40; i <= 44; i++)
                {
                    Text1[i].Text = MBString.Str_Nxt_Stx(ref JobWarnings.VendorOverPOSetting, "\t");
                }
                Changes = -1;
            }
        }

        /// <summary>
        /// Disabling resets Combo1[8] to its first entry and clears slots 45 and 46. For the back
        /// colour, a slot with security always keeps the security colour; otherwise it shows the
        /// window colour when enabled and the form's colour when disabled.
        /// </summary>
        private void Enable_DirectDep_Fields(Boolean blnEnable)
        {
            if (!blnEnable)
                Combo1[8].SelectedIndex = 0;
            Combo1[8].Enabled = blnEnable;

            if (blnEnable)
            {
                Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
            }
            else
            {
                Text1[45].Text = "";
                Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            }

            if (blnEnable)
            {
                Text1[46].BackColor = Text1[46].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
            }
            else
            {
                Text1[46].Text = "";
                Text1[46].BackColor = Text1[46].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            }
        }

        /// <summary>
        /// In the Accounting edition the state follows Combo1[7], and in the Office edition it
        /// follows slot 48. When that control is at index 0 or empty, it stays enabled and the
        /// dependent fields are switched off. Otherwise the fields follow enable and the edit
        /// buttons may be shown.
        /// </summary>
        private void AllowEditOfDirectDepositInfo(Boolean enable)
        {
            Boolean showButton = false;
            var backColor = this.BackColor;

            if (enable)
            {
                backColor = System.Drawing.SystemColors.Window;
            }

            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Accounting)
            {
                if (Combo1[7].SelectedIndex == 0)
                {
                    Combo1[7].Enabled = true;
                    Enable_DirectDep_Fields(false);
                }
                else
                {
                    showButton = true;

                    Combo1[7].Enabled = enable;
                    Combo1[8].Enabled = enable;

                    Text1[45].BackColor = Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : backColor;
                    Text1[46].BackColor = Text1[46].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : backColor;
                }
            }
            else if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Office)
            {
                if (Text1[48].Text.Length == 0)
                {
                    Text1[48].Enabled = true;
                    Enable_DirectDep_Fields(false);
                }
                else
                {
                    showButton = true;

                    Text1[48].Enabled = enable;
                    Text1[49].BackColor = Text1[49].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : backColor;
                    Text1[50].BackColor = Text1[50].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : backColor;
                    Text1[51].BackColor = Text1[51].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : backColor;
                }
            }

            // The edit buttons and menu item are updated only when enable is false. Enabling
            // leaves them as they were, and editions other than these two disable them.
            if (!enable)
            {
                btnEditAchPaymentInfo.Enabled = showButton;
                btnEditEftPaymentInfo.Enabled = showButton;
                Mnu_EditDirectDepositInfo.Enabled = showButton;
            }
        }

        /// <summary>
        /// This check runs before a save. Status 1 or 3 needs a non-zero account type, a routing
        /// number in slot 45 and an account number in slot 46. The first missing item shows its
        /// message, opens tab 4, focuses the control and returns false.
        /// </summary>
        private Boolean ValidDirectDeposit()
        {
            switch ((int)MBString.Str_Num_Val(Combo1[7].Text))
            {
                case 1:
                case 3:
                    {
                        //If user enables ACH, they need to have a proper account type(either checking(1) or savings(2))
                        if (MBString.Str_Num_Val(Combo1[8].Text) == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Account Type needs to be either 1 - Checking or 2 - Savings.");
                            SSTab1.SelectedIndex = 4;
                            FormManager.Frm_Set_Fcs(Combo1[8]);
                            return false;
                        }
                        else if (Text1[45].Text.Trim().Length == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Missing Routing#.");
                            SSTab1.SelectedIndex = 4;
                            FormManager.Frm_Set_Fcs(Text1[45]);
                            return false;
                        }
                        else if (Text1[46].Text.Trim().Length == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Missing Bank Account Number.");
                            SSTab1.SelectedIndex = 4;
                            FormManager.Frm_Set_Fcs(Text1[46]);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                default:
                    {
                        // For any other status the user chooses. Yes returns false with focus on
                        // the status combo. No clears Check1[2] and returns true, so the save goes
                        // ahead without that option.
                        if (MBMessageBox.mbMsgBox("Warning: To enable ACH payments, ACH Account Status needs to be either 1 - Prenote or 3 - Active." + "\n" + "\n" + "Do you want to edit the Account Status?" + "\n" + "\n" + "Responding no, will uncheck the 'Enable ACH payment' checkbox.", GlobalConstants.YESNO, "") == GlobalConstants.MSG_YES)
                        {
                            SSTab1.SelectedIndex = 4;
                            FormManager.Frm_Set_Fcs(Combo1[7]);
                            return false;
                        }
                        else
                        {
                            Check1[2].Checked = false;
                            return true;
                        }
                    }
            }
        }

        /// <summary>
        /// The checks run in order, and the first failure shows its message, opens tab 4 and
        /// focuses that slot. Slot 51 may be blank but otherwise must be 3 characters. The length
        /// checks count the untrimmed text, so spaces count toward the 3 or 5.
        /// </summary>
        private Boolean ValidEFT()
        {
            if (Text1[48].Text.Trim().Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to save. Missing Institution ID#.");
                SSTab1.SelectedIndex = 4;
                FormManager.Frm_Set_Fcs(Text1[48]);
                return false;
            }
            else if (Text1[48].Text.Length != 3)
            {
                MBMessageBox.mbMsgBox("Unable to save. Institution ID# needs to be 3 digits long.");
                SSTab1.SelectedIndex = 4;
                FormManager.Frm_Set_Fcs(Text1[48]);
                return false;
            }
            else if (Text1[49].Text.Trim().Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to save. Missing Branch Routing#.");
                SSTab1.SelectedIndex = 4;
                FormManager.Frm_Set_Fcs(Text1[49]);
                return false;
            }
            else if (Text1[49].Text.Length != 5)
            {
                MBMessageBox.mbMsgBox("Unable to save. Branch Routing# needs to be 5 digits long.");
                SSTab1.SelectedIndex = 4;
                FormManager.Frm_Set_Fcs(Text1[49]);
                return false;
            }
            else if (Text1[50].Text.Trim().Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to save. Missing Bank Account#.");
                SSTab1.SelectedIndex = 4;
                FormManager.Frm_Set_Fcs(Text1[50]);
                return false;
            }
            else if (Text1[51].Text.Trim().Length > 0 && Text1[51].Text.Trim().Length != 3)
            {
                MBMessageBox.mbMsgBox("Unable to save. Transaction Type needs to be 3 digits long.");
                SSTab1.SelectedIndex = 4;
                FormManager.Frm_Set_Fcs(Text1[51]);
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion Handles
    }
}
