/*
 * Handles a purchase order form's price-update menu commands, its header text boxes and combo
 * boxes, the grid cell editor, the part pick list, and the form's startup and attachment events.
 * Both price commands read the grid rows and write each qualifying row in its own database
 * transaction. Header fields are told apart by their index in the Text1 array; focus, key and
 * leave events hand the actual work to FormManager helpers. The shared Changes field is set to -1
 * whenever an edit, selection or dropped file should mark the record as modified. LstFcs set to -1
 * makes the next Text1 leave skip its checks once.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_6_1
    {
        #region Price Updates
        /// <summary>
        /// Update the vendor price and the default part cost from the grid lines
        /// </summary>
        public void Mnu_UpdBoth_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The menu item's Tag holds a security action key; if the form manager says that
            // action is restricted, nothing happens. An item with no Tag is never checked.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                return;

            string queryData = string.Empty;
            string tables = string.Empty;
            string criteria = string.Empty;
            // Stays 0 unless at least one grid row has both a record number and a price; the -1
            // set inside the loop only picks the closing message.
            int rowUpdated = 0;
            double actPrice = 0;
            decimal refNum = 0;

            int rowCount = 0;
            // Fnd_Lst gives the last used grid row. The loop below reads rows 1 through that
            // value, so zero or less skips straight to the "No parts to update" message.
            rowCount = GridManager.Fnd_Lst(Grid1);

            if (rowCount > 0)
            {
                if (MBMessageBox.mbMsgBox("You have chosen to update both the Vendor Price and Default Cost for parts. Lines without part prices will not be updated.\n\nDo you want to continue?", (int)MessageBoxButtons.YesNo | (int)MessageBoxIcon.Question, "") == MBMessageBox.mbYes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    for (int row = 1; row <= rowCount; row++)
                    {
                        // Column 1 holds the part record number and column 6 the price. A row
                        // where either parses to zero is skipped, which is how lines without
                        // prices are left alone.
                        refNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1));
                        actPrice = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6));
                        if (refNum != 0 && actPrice != 0)
                        {
                            rowUpdated = -1;
                            // The vendor number is parsed from header field 22, so the vendor
                            // price row is found by both vendor and part record number.
                            criteria = "Select recnum from vndprc Where vndnum = " + MBString.Str_Num_Val(Text1[22].Text).ToString() + " And recnum = " + refNum.ToString();
                            tables = "vndprc,lstupd";
                            // Field names and values are passed as comma-separated lists in the
                            // same order: the new price, then today's date for the last-update
                            // field.
                            queryData = actPrice + "," + MBDate.CurDte() + ",";
                                                        
                            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    // Each row gets its own connection and transaction, so the
                                    // vendor price and default cost for one part are committed
                                    // together. Rows committed before a failing row stay
                                    // committed.
                                    using (var transaction = connection.BeginTransaction())
                                    {
                                        MiddleMan.Dbs_Upd_Qry(transaction, criteria, tables, queryData);
                                        // The second update uses tab-separated field and value
                                        // lists rather than commas, and writes the same price as
                                        // the part's default cost, keyed by recnum in the parts
                                        // table.
                                        tables = "prtcst" + "\t" + "lstupd";
                                        queryData = actPrice + "\t" + MBDate.CurDte();
                                        MiddleMan.IsUpdatedField(transaction, "tkfprt", tables, queryData, refNum.ToString(), "recnum", false);
                                        transaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    // On a SQL error the exception is logged, the message is
                                    // shown, and the cursor is restored before returning. The
                                    // remaining rows and the completion message are skipped.
                                    Sage.Diagnostics.Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }//Using
                        }
                    }
                    this.Cursor = Cursors.Default;
                    // Example: three grid rows where only row 2 has both a record number and a
                    // price still give "Update complete"; if no row qualifies, rowUpdated stays 0.
                    if (rowUpdated == 0)
                    {
                        MBMessageBox.mbMsgBox("No parts found to update.");
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Update complete.");
                    }
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("No parts to update.");
            }
        }

        /// <summary>
        /// Update the vendor price from the grid lines
        /// </summary>
        public void Mnu_VendorPriceUpd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same security check as the combined update: a restricted Tag ends the handler before
            // anything is read.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                return;

            string queryData = string.Empty;
            string tables = string.Empty;
            string criteria = string.Empty;
            int rowUpdated = 0;
            double actPrice = 0;
            decimal refNum = 0;

            int rowCount = 0;
            // Same row scan as the combined update, but only the vendor price table is written.
            // The part's default cost is left unchanged.
            rowCount = GridManager.Fnd_Lst(Grid1);

            if (rowCount > 0)
            {
                if (MBMessageBox.mbMsgBox("You have chosen to update the Vendor Price for parts. Lines without part prices will not be updated.\n\nDo you want to continue?", (int)MessageBoxButtons.YesNo | (int)MessageBoxIcon.Question, "") == MBMessageBox.mbYes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    for (int row = 1; row <= rowCount; row++)
                    {
                        refNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1));
                        actPrice = (double)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6));
                        if (refNum != 0 && actPrice != 0)
                        {
                            rowUpdated = -1;
                            // The vendor comes from header field 22 and the part from grid column
                            // 1, so a part with no price row for that vendor is matched by
                            // nothing.
                            criteria = "Select recnum from vndprc Where vndnum = " + MBString.Str_Num_Val(Text1[22].Text).ToString() + " And recnum = " + refNum.ToString();
                            tables = "vndprc,lstupd";
                            queryData = actPrice + "," + MBDate.CurDte() + ",";
                                                        
                            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    // Only a single update runs in this transaction, but per-row
                                    // commit still means earlier rows persist if a later row
                                    // fails.
                                    using (var transaction = connection.BeginTransaction())
                                    {
                                        MiddleMan.Dbs_Upd_Qry(transaction, criteria, tables, queryData);
                                        transaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    // Returning here skips the closing message, so the user sees
                                    // only the SQL error.
                                    Sage.Diagnostics.Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }//Using
                        }
                    }
                    this.Cursor = Cursors.Default;
                    // A nonzero value only means some row had a number and a price, not that the
                    // vendor price row existed.
                    if (rowUpdated == 0)
                    {
                        MBMessageBox.mbMsgBox("No parts found to update.");
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Update complete.");
                    }
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("No parts to update.");
            }
        }
        #endregion

        #region Controls
        /// <summary>
        /// Any click or selection change on a purchase combo marks the record as changed by setting
        /// Changes to -1.
        /// </summary>
        private void PchComb_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void PchComb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Selection changes go through the click handler so both paths set the same dirty
            // flag.
            PchComb_Click(eventSender, eventArgs);
        }

        private void PchComb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The sender is matched to its slot in the PchComb control array, and that control is
            // handed to the focus helper.
            FormManager.Frm_Cmb_Gfc(this.PchComb[Array.IndexOf(this.PchComb, eventSender)]);
        }

        private void PchComb_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int iKeyCode = (int)eventArgs.KeyCode;

            // In field-history mode every key is consumed. F12 on a combo with recorded changes
            // opens that field's history for the purchase order number in Text1[0].
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox cmb = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, cmb.DataField, "Purchase Order", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            // The key code is passed by reference, so the helper can change it. The value it
            // leaves behind is not used here.
            FormManager.Frm_Cmb_Dwn(this.PchComb[Array.IndexOf(this.PchComb, eventSender)], ref iKeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(this.PchComb[Array.IndexOf(this.PchComb, eventSender)]);
            }
        }

        private void PchComb_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int iKeyAscii = eventArgs.KeyChar;
            // The helper can filter the key; a result of 0 means the keystroke is swallowed, and
            // the possibly changed value is written back to KeyChar.
            FormManager.Frm_Cmb_Prs(ref iKeyAscii);
            if (iKeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(iKeyAscii);
        }

        private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Only header field 35 is rewritten. A numeric value from 1 to 5 is replaced by that
            // number plus its label, and any other value is left as typed.
            if (System.Array.IndexOf(this.Text1, eventSender) == 35)
            {
                switch ((int)MBString.Str_Num_Val(Text1[35].Text)) {
                    case 1:
                        Text1[35].Text = "1 - Master PO";
                        break;
                    case 2:
                        Text1[35].Text = "2 - Takeoff";
                        break;
                    case 3:
                        Text1[35].Text = "3 - RFP";
                        break;
                    case 4:
                        Text1[35].Text = "4 - Work Order";
                        break;
                    case 5:
                        Text1[35].Text = "5 - Change Order";
                        break;
                    default:
                        break;
                }
            }
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Every Text1 field stores its text in origJob on entry, but only the leave handler
            // for field 3 compares against it to detect a job change.
            this.origJob = this.Text1[System.Array.IndexOf(this.Text1, eventSender)].Text;

            // Entering a field resets LstFcs to 0, so the leave checks run normally when focus
            // moves on.
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int iKeyCode = (int)eventArgs.KeyCode;
            // Dividing the key data by 0x10000 moves the Shift, Control and Alt modifier bits to
            // 1, 2 and 4, giving the shift state the helper expects.
            int iShift = (int)eventArgs.KeyData / 0x10000;

            if (IsShowingFieldHistory)
            {
                // Field-history and security handling match the combo key handler: F12 shows
                // history, and in security mode only F7 gets through.
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox txt = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, txt.DataField, "Purchase Order", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            // The helper receives the phase and job field names qualified by this form's table
            // (ThsFle), together with the job lookup table.
            FormManager.Frm_Key_Dwn(this.Text1[System.Array.IndexOf(this.Text1, eventSender)], iKeyCode, iShift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

            // After F7 on field 25, zip-code requirement is re-evaluated and the label size for
            // field 32 is updated to match.
            if (eventArgs.KeyCode == Keys.F7 && System.Array.IndexOf(this.Text1, eventSender) == 25)
            {
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[25]);
                FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[32], Text1[25], isZipCodeRequired);
            }

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);
            } 
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int iKeyAscii = eventArgs.KeyChar;
            // The text-length helper can change Changes and may set the key to 0 to reject it; a 0
            // marks the event handled.
            FormManager.Frm_Txt_Lng(ref Changes, ref iKeyAscii, this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);
            if (iKeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(iKeyAscii);
        }

        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal _dblTmpNum = 0;
            int _intLstFcsCnt = 0;
            // LstFcs -1 suppresses the leave checks once and resets itself, so the following leave
            // behaves normally.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {

                    // Field 35 gets no leave processing at all; its value is handled only in the
                    // text-changed event.
                    if (System.Array.IndexOf(this.Text1, eventSender) != 35)
                    {
                        if (Form.ActiveForm != null)
                        {
                            // The checks run only when the form owning the field has the same
                            // caption as the active form, which keeps them from firing while focus
                            // is moving to another window.
                            if (this.Text1[System.Array.IndexOf(this.Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                            {
                                if (System.Array.IndexOf(this.Text1, eventSender) == 8)
                                {
                                    // Leaving field 8 copies the parsed job number from field 3
                                    // into the global job value before the form's leave helper
                                    // runs.
                                    GlobalConstants.JobAct = MBString.Str_Num_Val(this.Text1[3].Text).ToString();
                                }
                            }
                        }
                        _intLstFcsCnt = FormManager.Frm_Txt_Lfc(this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);
                        if (Form.ActiveForm != null)
                        {
                            if (this.Text1[System.Array.IndexOf(this.Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                            {
                                int intIndex = System.Array.IndexOf(this.Text1, eventSender);
                                switch (intIndex) {
                                    case 0:
                                        if (Text1[0].Text != "")
                                        {
                                            _dblTmpNum = MBString.Str_Num_Val(Text1[0].Text);
                                            // Leaving field 0 with any text loads the record for
                                            // that number. An empty field loads nothing.
                                            Dsp_Rcd(connection, _dblTmpNum); //Display Record.
                                        }
                                        break;
                                    case 3:
                                        // The closed-job check runs only for a non-empty job field
                                        // with the normal window background color. A system status
                                        // of 5 or 6 shows the reminder and sets the flag.
                                        if (Text1[3].Text.Trim().Length > 0 && Text1[3].BackColor == System.Drawing.SystemColors.Window)
                                        {
                                            int systemStatus = BusinessLogic.JobWarnings.GetJobSystemStatus(connection, MBString.Str_Num_Val(Text1[3].Text));
                                            if (systemStatus == 5 || systemStatus == 6)
                                            {
                                                MBMessageBox.mbMsgBox("Reminder: This job has a completed or closed system status.");
                                                mblnDisplayedClosedJobReminder = true;
                                            }
                                        }
                                        // Job defaults are reloaded only when the job text differs
                                        // from its value at entry, and origJob is then updated so
                                        // the same change is not applied twice.
                                        if (Text1[3].Text != origJob)
                                        {
                                            Get_Job_Dft(connection);
                                            origJob = Text1[3].Text;
                                        }
                                        break;
                                    case 22:
                                        // If CancelChangingVendor returns true and the displayed
                                        // PO has a vendor, the field is restored to "number -
                                        // name" from the vendor table. Vendor defaults are then
                                        // loaded either way.
                                        if (CancelChangingVendor() && _poDisplayed != null && _poDisplayed.Vendor > 0)
                                        {
                                            string vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", _poDisplayed.Vendor.ToString(), "recnum");
                                            Text1[22].Text = _poDisplayed.Vendor.ToString() + " - " + vendorName;
                                        }
                                        Get_Vnd_Dft(connection);
                                        break;
                                    case 27:
                                        // Leaving field 27 refreshes the tax district cost-type
                                        // taxability from the database.
                                        GetTaxDistrictCostTypeTaxability(connection);
                                        break;
                                }
                            }
                        }
                    }
                } // Using
            }//if
        }
        #endregion

        #region Grid Events
        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Text2 is the floating editor over the current Grid1 cell. Its text, focus, keys,
            // mouse and leave events are forwarded to GridManager with the grid.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int intKeyCode = (int)eventArgs.KeyCode;
            // The pick list opens only for key code 119 when the grid selection is a single cell;
            // every other key goes to the grid key handler.
            if (intKeyCode == 119 & Grid1.Col == Grid1.ColSel & Grid1.Row == Grid1.RowSel)
            {
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(connection);
                } // using
            }
            else
            {
                GridManager.Grt_Dwn(Grid1, Text2, intKeyCode, ref Changes);
            }
        }

        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int iKeyAscii = eventArgs.KeyChar;
                // Part entry in the cell editor can reach the database, so a connection is opened
                // for each keystroke. A returned key of 0 is swallowed.
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref iKeyAscii);
                if (iKeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(iKeyAscii);
            }
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // Dividing the mouse button flags by 0x100000 turns left, right and middle into 1, 2
            // and 4 for the popup menu helper.
            int iButton = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(iButton, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }

        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Form.ActiveForm != null)
            {
                if (this.Text == Form.ActiveForm.Text)
                {
                    // The special leave-cell logic runs before the standard one, and both run only
                    // while this form is active. The editor is then committed through Grt_Lfc and
                    // hidden.
                    Grid1_LeaveCellSpecial(Grid1, eventArgs);
                    Grid1_LeaveCell(Grid1, eventArgs);
                }
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Pick_List(NorveTor.SQL.Connection connection)
        {
            int _intLstFcsCnt = 0;
            int _intNavLev = 0;
            int _intSttLev = 0;
            string _strPhsDsc = string.Empty;
            int _intPrtCnt = 0;
            decimal _decCstCde = 0;
            int _intJobPch = 0;
            string _strPatNum = string.Empty;
            string _strPtyNum = string.Empty;
            string _strPrnPrt = string.Empty;
            string _strVndPrt = string.Empty;
            string _strWndFltr = string.Empty;
            int _intManLvl = 0;
            string _strWndSql = string.Empty;
            decimal _decVndNum = 0;
            int _intTmpBln = 0;
            string _strWndFlds = string.Empty;

            // Nothing happens unless the grid is in pick-list mode.
            if (Grid1.Picklist)
            {
                // The global lookup SQL is cleared before the lookup dialog opens, so an earlier
                // query does not carry over.
                GlobalConstants.WndSql = "";
                // The field map is built as alternating grid column and field name pairs. For
                // example, "2,prtnme,3,alpnum," places the part name in column 2 and the alpha
                // number in column 3.
                _strWndFlds = 2 + ",prtnme" + ",";
                _strWndFlds = _strWndFlds + 3 + ",alpnum" + ",";
                _strWndFlds = _strWndFlds + 4 + ",prtunt" + ",";
                _strWndFlds = _strWndFlds + 6 + ",prtcst" + ",";
                _strWndFlds = _strWndFlds + 14 + ",cstcde" + ",";
                _strWndFlds = _strWndFlds + 15 + ",csttyp" + ",";
                _strWndFlds = _strWndFlds + 18 + ",lgract" + ",";
                _strWndFlds = _strWndFlds + 19 + ",subact";
                // The manufacturer level is -1 when the manufacturer-details menu item is checked,
                // and 0 otherwise.
                _intManLvl = Mnu_ManfDetails.Checked ? -1 : 0;
                _strVndPrt = MBString.Str_Num_Val(Text1[22].Text).ToString();
                _strWndFltr = MBString.Str_Num_Val(Text1[3].Text).ToString();

                // Part defaults are computed from the vendor in field 22 and the job in field 3,
                // and return the part filters and window SQL by reference.
                GridManager.Get_Prt_Dft(_strVndPrt, _strWndFltr, ref _strPatNum, ref _strPtyNum, ref _strPrnPrt, ref _strWndSql);

                GlobalConstants.WndTbl = "tkfprt";
                GlobalConstants.PckLst = -1;
                // The lookup dialog reads the table and pick-list flag from the globals set just
                // before it and runs modally. Its chosen text is then read from
                // GlobalConstants.DlgTxt.
                using (ZalriRix.MasterBuilder.Forms.Common.Lookup lookup235 = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
                {
                    lookup235.ShowDialog(this);
                }

                _intTmpBln = 1;
                _decVndNum = MBString.Str_Num_Val(Text1[22].Text);

                // The selection fills the grid row through the field map, using the vendor from
                // field 22. The cell editor is then moved to the new grid position.
                GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, _strWndFlds, _intSttLev, _strPatNum, _strPtyNum, _strPrnPrt, _strWndSql, _strPhsDsc, _intJobPch, _intNavLev, _intPrtCnt, _intTmpBln, _intLstFcsCnt, _decCstCde, _intManLvl, ref Changes, _decVndNum);
                GridManager.Grt_Mve_Pos(this.Btn_Gtx[1], Grid1, Text2);
            }
        }
        #endregion

        #region Form Events
        private void Frm6_6_1_Shown(object sender, EventArgs e)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int intTmpBln = 0;
                // The form is compressed before the title is computed, because the dynamic title
                // depends on the current width and font.
                CompressTheForm();

                this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

                _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);

                //Display the custom fields screen at startup only if the screen is a bolted entry screen and has custom field data
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, true);
                }
                // The form's menus are set up with the key "M6M6M1" before any drill-down record
                // is shown.
                FormManager.Frm_Tmp_Mnu(this, "M6M6M1");
                if (GlobalConstants.DlgDrl.Length > 0)
                {
                    // A drill-down string starting with "PO_ISSUE" and a tab marks the form as
                    // opened from issuing. That prefix is removed, and the issue and retract menus
                    // are disabled once the record is shown.
                    if (GlobalConstants.DlgDrl.ToUpper().IndexOf("PO_ISSUE\t") >= 0)
                    {
                        intTmpBln = -1;
                        GlobalConstants.DlgDrl = GlobalConstants.DlgDrl.Substring(GlobalConstants.DlgDrl.IndexOf("\t") + 1);
                    }
                    // A record is displayed and the drill-down string cleared only when what
                    // remains parses to a positive number. Any other value is left in place.
                    if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                        if (intTmpBln != 0)
                        {
                            mnu_IssuePO.Enabled = false;
                            mnu_IssuePOBatch.Enabled = false;
                            mnu_RetractPO.Enabled = false;
                            mnu_RetractPOBatch.Enabled = false;
                        }
                        GlobalConstants.DlgDrl = "";
                        OnlFrm = -1;
                    }
                }
                // A pending new-record request is cleared before New_Rcd runs, so it is handled
                // only once.
                if (GlobalConstants.GblnDlgDrlNew)
                {
                    GlobalConstants.GblnDlgDrlNew = false;
                    New_Rcd(connection);
                }
                // Attachments are loaded with the job from field 3, this form's table, the record
                // number from field 0 and the trimmed value from field 1.
                _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim(), "");
            }
        }

        private void Frm6_6_1_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Frm6_6_1_DragDrop(object sender, DragEventArgs e)
        {
            // The drop manager decides whether files can be stored. Only a successful store marks
            // the record changed and shows the attachment button as filled.
            if (_dropMan.StoreFiles(e))
            {
                Changes = -1;
                FormManager.Frm_Load_Attachment_Button(true, this);
            }
        }

        private void Mnu_Attachments_Click(Object sender, EventArgs e)
        {
            bool hasAttachments = false;
            //send DropManager to attachments
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
            // After the attachments form closes, changes made there mark this record changed. The
            // attachment button shows filled only if items remain that are not deleted.
            if (_dropMan.Changes)
                this.Changes = -1;
            if (_dropMan.HasUndeletedItems())
                hasAttachments = true;
            FormManager.Frm_Load_Attachment_Button(hasAttachments, this);
        }
        #endregion
    }
}
