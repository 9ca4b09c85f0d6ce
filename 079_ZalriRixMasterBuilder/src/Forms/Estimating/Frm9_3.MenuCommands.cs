/*
 * Handles the form's grid, menu and form events for Frm9_3, and lays out the footer text boxes to
 * the form's current width. Most grid events pass Grid1, the Text2 edit box and Btn_Gtx[1] to
 * GridManager helpers. Several handlers share state. EntDta holds a cell's text from when it was
 * entered. laborPartNumber remembers the last part number whose import set LabFnd.
 * mSuppressGridImportLaborPart stays true except while key or popup-menu edits run. Exit, Print
 * and Recall first run the same save prompt through Frm_Ext_Msg. Each database action opens its
 * own connection from DatabaseConnection.singleton and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using NorveTor.Database;
using NorveTor.SQL.Exceptions;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    internal partial class Frm9_3 : VbxForm
    {
        #region Private Methods

        /// <summary>
        /// Spreads the difference between the design width and the current width evenly over nine
        /// footer columns. For example, with formDesignWidth 1000 and Width 905, gridWidthChange is
        /// 95 and compenstateBy is 95 / 9 = 10 (integer division), so each box becomes
        /// textBoxDesignWidth - 10. A form wider than its design gives a negative change, and the
        /// boxes grow instead.
        /// </summary>
        private void CompressTheForm()
        {
            // Must stay equal to the number of footer boxes resized below (Text1[51] to
            // Text1[59]), or the row will no longer fill the same span.
            const int divideBy = 9; //Based on counted columns in design.

            int gridWidthChange = formDesignWidth - Width;
            int compenstateBy = gridWidthChange / divideBy;

            int widthForTextBox = textBoxDesignWidth - compenstateBy;

            //Setting default widths for footer controls
            Text1[51].Width = widthForTextBox;
            Text1[52].Width = widthForTextBox;
            Text1[53].Width = widthForTextBox;
            Text1[54].Width = widthForTextBox;
            Text1[55].Width = widthForTextBox;
            Text1[56].Width = widthForTextBox;
            Text1[57].Width = widthForTextBox;
            Text1[58].Width = widthForTextBox;
            Text1[59].Width = widthForTextBox;

            // Each caption is three DPI-scaled pixels wider than the box under it. The int cast
            // truncates, so a dpiFactor of 1.25 gives 3.75, which becomes 3.
            Label2[1].Width = Text1[51].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[2].Width = Text1[52].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[3].Width = Text1[53].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[4].Width = Text1[54].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[5].Width = Text1[55].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[6].Width = Text1[56].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[7].Width = Text1[57].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[8].Width = Text1[58].Width + (int)(3 * GlobalConstants.dpiFactor);
            Label2[9].Width = Text1[59].Width + (int)(3 * GlobalConstants.dpiFactor);

            // These three boxes take the same column width so they line up with the footer columns
            // they are moved under at the end of this method.
            Text1[28].Width = widthForTextBox;
            Text1[30].Width = widthForTextBox;
            Text1[31].Width = widthForTextBox;

            //Setting default locations for footer controls
            Text1[52].Left = Text1[51].Right + (int)(4 * GlobalConstants.dpiFactor);
            // Each box is placed four scaled pixels right of the previous box's Right. The steps
            // must run in order from 52 up, because each one reads the position set just before
            // it. Text1[51] keeps its designer Left and anchors the row.
            Text1[53].Left = Text1[52].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[54].Left = Text1[53].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[55].Left = Text1[54].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[56].Left = Text1[55].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[57].Left = Text1[56].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[58].Left = Text1[57].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[59].Left = Text1[58].Right + (int)(4 * GlobalConstants.dpiFactor);

            // Captions 2 to 9 follow their boxes. Label2[1] keeps its designer position beside
            // Text1[51].
            Label2[2].Left = Text1[52].Left;
            Label2[3].Left = Text1[53].Left;
            Label2[4].Left = Text1[54].Left;
            Label2[5].Left = Text1[55].Left;
            Label2[6].Left = Text1[56].Left;
            Label2[7].Left = Text1[57].Left;
            Label2[8].Left = Text1[58].Left;
            Label2[9].Left = Text1[59].Left;

            // These must run after the Left chain above. Text1[28] sits under the second footer
            // column, Text1[30] under the fourth and Text1[31] under the last.
            Text1[28].Left = Text1[52].Left;
            Text1[30].Left = Text1[54].Left;
            Text1[31].Left = Text1[59].Left;
        }

        #endregion Private Methods

        #region Form Events

        /// <summary>
        /// Tears the form down in this order: it removes the handlers from each top-level menu item
        /// and its dynamic children, disposes the helpers, resets OnlFrm, and then passes the form
        /// to Frm_Unl_Glb. customFields is only closed if it was ever created.
        /// </summary>
        private void Frm9_3_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            //Remove On Click Handler for dynamically generated menu controls
            foreach (ToolStripMenuItem subMenu in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(subMenu);
            }
            assemblyRecordReservation.Dispose();
            _dropMan.Dispose();

            popup.Dispose();

            OnlFrm = 0;
            FormManager.Frm_Unl_Glb(this);

            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        private void Frm9_3_LocationChanged(Object eventSender, EventArgs eventArgs)
        {
            // Skips moves raised while the form is still loading, before the fields screen can be
            // placed.
            if (!HasLoaded) return;

            // Update the form's position if the user drags and moves an a bolt-enabled entry screen's main form while keeping their fields screen form open
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                // Keeps the fields screen flush against the form's right edge. A form at Left 100
                // with Width 800 puts the screen's Left at 900, with the same Top.
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

        #endregion Form Events

        #region Grid1 Events

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_MouseDownEvent(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // The popup menu, TextPop and popup are passed by ref, so Grd_Mse_Dwn may replace the
            // instances this form holds. The mouse point is in grid client coordinates.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
        {
            // Status bar item 1 shows the sum text for the selected cells. Grid1_RowColChange sets
            // the same text after a cursor move.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        /// <summary>
        /// Sorting is refused while any row's column 1 holds a two-character value, as checked by
        /// CanSortPartDetailsGrid.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            // Check if the part grid has the arrow/green graphic in its first column.  If so then we can't sort the grid.
            if (CanSortPartDetailsGrid() == false)
            {
                MBMessageBox.mbMsgBox("Unable to sort the grid when the 'Arrow' column (the first column in the grid) contains a green arrow pointing in the upper right direction.");
            }
            else
            {
                bool blnGrdNeedsSorting = false;

                GridManager.Grd_Srt(Grid1, false, ref blnGrdNeedsSorting);
            }

            // If the user clicks a column sort header, then deselect any cell selection that may exist, then redraw the arrow/green column in the grid and the header cell.
            Grid1.ClearMultiSelect();
            // Runs after both branches, so the selection is cleared and the headers repainted even
            // when the sort was refused.
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            // This entry text is what Grid1_LeaveCellSpecial compares against to tell whether the
            // part number in column 2 was changed.
            EntDta = Grid1.CtlText;

            if (Grid1.Col != 1)
            {
                Grid1.FillRepeat = true;
            }
            else
            {
                // Turn repeat mode off if the user enters a cell in the arrow/green column.
                Grid1.FillRepeat = false;
            }
        }

        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Switches to the first tab only while Redraw is on. Grid1_LeaveCellSpecial turns
            // Redraw off during its import, so focus changes in that step don't flip tabs.
            if (Grid1.Redraw)
            {
                if (SSTab1.SelectedIndex != 0)
                {
                    SSTab1.SelectedIndex = 0;
                }
            }

            GridManager.Grd_Gfc(Grid1);
        }

        /// <summary>
        /// Checks run in order. F12 on a cell with history shows that history and ends the handler.
        /// Delete, Ctrl+V and Ctrl+X are marked as deleting edits. F8 on a single-cell selection
        /// opens Pick_List. Every other key goes to Grd_Dwn.
        /// </summary>
        private void Grid1_KeyDownEvent(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            
            // See if they are trying to open part change history
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // History entries are matched on the row's text in the asmprt.prtnum column and on
                // the field bound to the current column. Only the first match's field name is
                // passed as the caption.
                int partNumberColumn = GridManager.GetColumnNumberOfField(Grid1, "asmprt.prtnum");
                string kitColumnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);

                // Check for history of the cell
                List<FieldChange> changes = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, partNumberColumn) && x.DataField == kitColumnDataField);
                if (changes.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(changes, changes[0].DataField, "Part", Grid1.get_TextMatrix(Grid1.Row, partNumberColumn), string.Empty, this);
                }
                // The key is marked handled even when no entries match, so F12 on a cell flagged
                // with history never reaches Grd_Dwn.
                eventArgs.Handled = true;
                return;
            }

            bool blnIsDeleting = false;
            switch (eventArgs.KeyCode)
            {
                case Keys.Delete:
                    blnIsDeleting = true;
                    break;

                case Keys.V:
                case Keys.X:
                    {
                        if (eventArgs.Control)
                        {
                            blnIsDeleting = true;
                        }

                        break;
                    }
            }

            // Col == ColSel and Row == RowSel means exactly one cell is selected. A block
            // selection falls through to Grd_Dwn instead.
            if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(cn);
                }
                return;
            }

            int vKstate = 0;

            if (blnIsDeleting)
            {
                // The import suppression is lifted only around Grd_Dwn for deleting edits. Any
                // Grid1_LeaveCellSpecial raised during that call can then import the part number
                // now in column 2. The flag is set back to true afterwards in every case.
                mSuppressGridImportLaborPart = false;
            }
            GridManager.Grd_Dwn(ref vKstate, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            mSuppressGridImportLaborPart = true;

            if (blnIsDeleting)
            {
                // Column 1 is redrawn through Grd_Arw after a deleting edit, and again below for
                // Space in column 1, the same call used after arrow toggles.
                GridManager.Grd_Arw(Grid1, 1);
            }

            switch (eventArgs.KeyCode)
            {
                case Keys.Space:
                    {
                        if (Grid1.Col == 1)
                        {
                            GridManager.Grd_Arw(Grid1, 1);
                        }

                        break;
                    }
            }
        }

        private void Grid1_KeyPressEvent(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int RowLower = 0;
            int RowUpper = 0;
            int row = 0;

            // Grd_Prs works on a copy of the key by ref. The Space test below reads the original
            // KeyChar, not any value Grd_Prs writes back.
            int keyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref keyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);

            if (eventArgs.KeyChar == ' ')
            {

                RowLower = Grid1.Row;
                RowUpper = Grid1.RowSel;
                // Puts the selected rows in ascending order for the loop. For example, Row 7 with
                // RowSel 3 becomes the range 3 to 7.
                if (RowLower > RowUpper)
                {
                    MBNumber.Swp_Num_Int(ref RowLower, ref RowUpper);
                }

                switch (Grid1.Col)
                {
                    // Only the arrow column reacts to Space. In other columns, Grd_Prs has already
                    // handled the key.
                    case 1:  //if in arrow column

                        row = RowLower;
                        while (row <= RowUpper)
                        {
                            // Rows with a part number cycle the cell through empty, one space, two
                            // spaces, and back to empty. Any other value also becomes one space.
                            // The two-space state is what CanSortPartDetailsGrid treats as
                            // blocking a sort. Rows with a blank column 2 are cleared.
                            if (Grid1.get_TextMatrix(row, 2).Trim().Length > 0)
                            {
                                switch (Grid1.get_TextMatrix(row, Grid1.Col))
                                {
                                    case " ":
                                        Grid1.set_TextMatrix(row, Grid1.Col, "  ");
                                        break;

                                    case "  ":
                                        Grid1.set_TextMatrix(row, Grid1.Col, "");
                                        break;

                                    default:
                                        Grid1.set_TextMatrix(row, Grid1.Col, " ");
                                        break;
                                }
                            }
                            else
                            {
                                Grid1.set_TextMatrix(row, Grid1.Col, "");
                            }

                            row++;
                        }
                        GridManager.Grd_Arw(Grid1, 1);
                        break;
                }
            }
        }

        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        /// <summary>
        /// Imports part details when the user leaves column 2. It runs only while Redraw is on and
        /// the suppression flag is off. The locals are zero or empty values passed to Grd_Imp,
        /// apart from Entnty and Entcar, which are set to -1 below.
        /// </summary>
        private void Grid1_LeaveCellSpecial(object eventSender, EventArgs eventArgs)
        {
            string Filter = string.Empty;
            int Asm = 0;
            string PrtNum = string.Empty;
            string Alppad = string.Empty;
            string Alpexp = string.Empty;
            string Altpad = string.Empty;
            string Altexp = string.Empty;
            int Entnty = 0;
            int Entcar = 0;
            int Conlin = 0;

            int Conrec = 0;
            decimal Conqty;
            Conqty = default(decimal);
            int Idrec = 0;

            if (Grid1.Col == 2 && Grid1.Redraw && !mSuppressGridImportLaborPart)
            {
                string sNewPrtnum = Grid1.get_TextMatrix(Grid1.Row, 2);
                // Imports only if the text differs from the text on entry, isn't the labor part
                // just imported, and isn't empty. Any other case clears laborPartNumber so that
                // the next matching entry is imported again.
                if (EntDta != sNewPrtnum && laborPartNumber != sNewPrtnum && sNewPrtnum.Length > 0)
                {

                    using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The filter pairs grid column numbers with fields to fill. Checking
                        // Mnu_Prt_Nte adds column 14 with ntetxt.
                        Filter = Mnu_Prt_Nte.Checked ? "1,grdarw,3,prtnme,4,alpnum,5,prtunt,6,labunt," + "7,prtcst,10,cstcde,11,csttyp,12,prttsk,14,ntetxt" : "1,grdarw,3,prtnme,4,alpnum,5,prtunt,6,labunt," + "7,prtcst,10,cstcde,11,csttyp,12,prttsk";

                        Entnty = -1;
                        Entcar = -1;
                        GridManager.Grd_Imp(cn, Asm, PrtNum, Alppad, Alpexp, Altpad, Altexp, Entnty, Entcar, Conlin, 2, Grid1, Filter, Idrec, Conqty, Conrec, decimal.Zero, decimal.Zero, decimal.Zero, ref LabFnd);
                        GridManager.Grd_Lvc(Grid1);
                        // Redraw is kept off while the cursor moves between columns, so
                        // Grid1_Enter won't switch tabs and this handler won't re-enter its
                        // import.
                        Grid1.Redraw = false;
                        // A nonzero LabFnd records the part number as the labor part and moves the
                        // cursor up one row, so the picture below goes on that row.
                        if (LabFnd != 0)
                        {
                            laborPartNumber = Grid1.get_TextMatrix(Grid1.Row, 2);
                            Grid1.Row -= 1;
                        }

                        Grid1.Col = 1;
                        Grid1.SetCellPicture(Resources.PartToAssembly, Grid1.Row, 1);
                        Grid1.Col = 2;
                        Grid1.Redraw = true;
                    }
                }
                else
                {
                    laborPartNumber = "";
                }
                
                // Cleared after every column 2 leave that passes the guard. A later leave without
                // a new Grid1_EnterCell then compares against the empty string.
                EntDta = string.Empty;
            }
        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        #endregion Grid1 Events

        #region Private Methods

        /// <summary>
        /// Scans the data rows starting at row 1 and stops at the first two-character arrow cell.
        /// The Space toggle in Grid1_KeyPressEvent produces that value. An empty grid returns true.
        /// </summary>
        private bool CanSortPartDetailsGrid()
        {
            // check if the arrow/green graphic is in the first column. if it is then we can't sort (BSP37395)
            for (int i = 1; i < Grid1.Rows; i++)
            {
                if (Grid1.get_TextMatrix(i, 1).Length == 2)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion Private Methods

        #region Mnu_Default Events

        private void Image1_DoubleClick(Object eventSender, System.EventArgs eventArgs)
        {
            // Double-clicking the image does the same as choosing Mnu_Image.
            Mnu_Image_Click(Mnu_Image, eventArgs);
        }

        #endregion Mnu_Default Events

        #region Mnu Events

        public void Mnu_CalcFlatRate_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            btnCalcFlatRate.PerformClick();
        }

        public void Mnu_Calculate_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Clc_Ttl gets a connection that is disposed as soon as the calculation returns.
            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Clc_Ttl(cn);
            }
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpViewer.HelpManager masterContractorHelp = new HelpViewer.HelpManager())
            {
                masterContractorHelp.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Mnu_Paste_Click later pastes this snapshot. The user-defined values are copied into
            // new UDFObject instances, so later edits to _udfMan don't change the copy.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            // Also copy the user-defined fields so they can be written to the pasted record.
            _copyUDMan = new UDFManager();
            foreach (UDFObject udfColumn in _udfMan.UDFData)
            {
                UDFObject newUdfColumn = new UDFObject(udfColumn.TableDotField, udfColumn.DisplayOrder, udfColumn.Value, udfColumn.IsCheckbox);
                _copyUDMan.UDFData.Add(newUdfColumn);
            }
        }

        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                MBMessageBox.mbMsgBox(DBFunctions.Dbs_Rcd_Cnt(cn, ThsFle) + " records found.");
            }
        }

        /// <summary>
        /// Gives up silently or with a message, touching nothing, unless the record is valid, the
        /// user has delete rights, no references block it, and the user confirms. Only then does it
        /// delete inside one transaction.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                {
                    return;
                }

                if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                {
                    return;
                }

                if (DBFunctions.HasDeleteReferences(cn, MBString.Str_Num_Val(Text1[0].Text.ToString()).ToString(), "recnum", ThsFle))
                {
                    return;
                }

                if (MBMessageBox.mbMsgBox("You have selected to delete assembly number " + Text1[0].Text + "." + "\n\nDo you want to continue?", MessageBoxConstants.vbYesNo) == MessageBoxConstants.vbNo)
                {
                    return;
                }

                // The form text is snapshotted before the delete, so a later Paste writes back
                // this assembly's fields.
                CpyTxt = FormManager.Frm_Cpy_Txt(this);

                try
                {
                    // Deletes the part lines selected by recnum, then the attachments, then the
                    // assemb row. The transaction is committed only when Dbs_Del_Rcd reports
                    // success. Otherwise it is disposed without a commit.
                    using (var cmd = cn.BeginTransaction())
                    {
                        string sql = "Select _linref from asmprt where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString();
                        MiddleMan.DeleteRecords(cmd, sql);
                        _dropMan.DeleteAttachments(cmd);
                        Dictionary<string, string> _where = new Dictionary<string, string>();
                        _where.Add("recnum", Text1[0].Text);
                        if (DBFunctions.Dbs_Del_Rcd(cmd, ThsFle, _where, 0))
                        {
                            cmd.Commit();
                        }
                    }
                }
                catch (SQLException sex)
                {
                    MessageStrings.ShowSQLErrorMessage(sex.Message);
                    return;
                }

                // Runs after any delete that didn't throw SQLException, including one where
                // Dbs_Del_Rcd returned false, and clears the form for a new record.
                Mnu_New_Click(Mnu_New, eventArgs);
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Cancel stops. Yes saves, and stops if the record still counts as changed afterwards.
            // Any other answer falls through and closes without saving.
            int Response = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (Response)
            {
                case MessageBoxConstants.vbCancel:
                    return;

                case MessageBoxConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }

                    break;
            }

            Close();
        }

        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // These globals set up the Queries form for a find on this table. FndQry is put back
            // to 0 once Frm_Shw_Frm returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void Mnu_Image_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            IO.FileIO.Fil_Img_Vew(Text1[5], ref Changes, ThsFle);
        }

        public void mnu_IncFormula_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Flips the check and lets Upd_Mnu_Dft act on the new state.
            mnu_IncFormula.Checked = !mnu_IncFormula.Checked;
            Upd_Mnu_Dft();
        }

        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Focuses the toolbar's New button and then runs its click handler, the same path a
            // user click takes. Mnu_Delete_Click relies on this after a delete.
            FormManager.Frm_Set_Fcs((System.Windows.Forms.ToolStripButton)this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The note text before editing is handed to DisplayImportantNote. When the global
            // setting hides the pop-up, ImportantNotes is hidden instead.
            string vOldNote = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(vOldNote);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Pastes the CpyTxt snapshot, then updates the attachment owner and user-defined
            // values to the record number now in Text1[0].
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

            GridManager.Grd_Arw(Grid1, 1);

            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

            // Write the user-defined fields from the "copy"
            foreach (UDFObject udfColumn in _copyUDMan.UDFData)
            {
                // Copied values are matched by TableDotField. Columns missing from the current set
                // are skipped, and current columns with no copied value keep theirs.
                UDFObject targetColumn = _udfMan.UDFData.Find(delegate (UDFObject i) { return i.TableDotField == udfColumn.TableDotField; });
                if (targetColumn != null)
                {
                    targetColumn.Value = udfColumn.Value;
                }
            }
            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));

            // On a bolted entry screen, the fields screen is shown only when there is at least one
            // user-defined field.
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
        }

        /// <summary>
        /// The chosen item is found by its position in the Mnu_Pop array. Tab 0 works on Grid1 with
        /// Text2 and Btn_Gtx[1], and any other tab works on Grid2 with Text4 and Btn_Gtx[2].
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string sGrdHdr = string.Empty;
            bool blnIsPrintable = false;
            int index;

            if (SSTab1.SelectedIndex == 0)
            {
                Grid1.Refresh();

                index = Array.IndexOf(this.Mnu_Pop, eventSender);
                switch (index)
                {
                    case 0:
                        GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                        break;

                    case 1:
                        SendKeys.Send("{F6}");
                        break;

                    case 2:
                        using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Pick_List(cn);
                        }
                        break;

                    case 17:
                        // Check if the part grid has the arrow/green graphic in its first column.  If so then we can't sort the grid.
                        if (CanSortPartDetailsGrid() == false)
                        {
                            MBMessageBox.mbMsgBox("Unable to sort the grid when the 'Arrow' column (the first column in the grid) contains a green arrow pointing in the upper right direction.");
                            // When the sort is refused, the cursor goes back to row 1, and
                            // RaiseRowColChange runs the row-change handling so the edit box and
                            // status bar follow.
                            Grid1.Row = 1;
                            Grid1.RowSel = 1;
                            Grid1.RaiseRowColChange();
                        }
                        else
                        {
                            // The import suppression is lifted only while Grd_Btn runs, as in
                            // Grid1_KeyDownEvent. EntDta is then refreshed, so the next leave
                            // compares against the text left in the cell.
                            mSuppressGridImportLaborPart = false;
                            GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], sGrdHdr, ref blnIsPrintable);
                            mSuppressGridImportLaborPart = true;
                            EntDta = Grid1.CtlText;
                            GridManager.Grd_Arw(Grid1, 1);
                        }

                        break;

                    default:
                        // If we are doing a copy and paste then we have to get the hidden
                        // columns as well, things will not work if we don't do this
                        if (Array.IndexOf(this.Mnu_Pop, eventSender) == 12)
                        {
                            sGrdHdr = GridManager.Grd_View_Hdr(Grid1);
                            sGrdHdr = MBString.Str_Mid_Rpc(1, sGrdHdr, "Arrow", "\t");
                        }
                        mSuppressGridImportLaborPart = false;
                        GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], sGrdHdr, ref blnIsPrintable);
                        mSuppressGridImportLaborPart = true;
                        EntDta = Grid1.CtlText;
                        // After items 12 and 16, the column widths are set again through
                        // Grd_Col_Wtd.
                        if (Array.IndexOf(this.Mnu_Pop, eventSender) == 12 || Array.IndexOf(this.Mnu_Pop, eventSender) == 16)
                        {
                            GridManager.Grd_Col_Wtd(Grid1, "1,250,");
                        }

                        GridManager.Grd_Arw(Grid1, 1);
                        break;
                }

                GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
            }
            else
            {
                Grid2.Refresh();
                GridManager.Grd_Btn(Grid2, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text4, Btn_Gtx[2]);
                GridManager.Grd_Pop_Fcs(TextPop, Text4, Grid2);
            }
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Response = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (Response)
            {
                case MessageBoxConstants.vbCancel:
                    return;

                case MessageBoxConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }

                    break;
            }

            // The record number goes to the report only while Text1[0] is disabled. Otherwise
            // PrtRecNum keeps whatever value it already held.
            if (!Text1[0].Enabled)
            {
                GlobalConstants.PrtRecNum = "assemb.recnum," + Text1[0].Text;
            }

            // These three values pick the report for ReportPrinting. The Modal flag is passed as 0
            // or 1.
            GlobalConstants.RptMn1 = 9;
            GlobalConstants.RptMn2 = 3;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void mnu_Prt_Nte_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Besides updating the menu defaults, this check decides whether
            // Grid1_LeaveCellSpecial imports ntetxt into column 14.
            Mnu_Prt_Nte.Checked = !Mnu_Prt_Nte.Checked;
            Upd_Mnu_Dft();
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Response = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (Response)
            {
                case MessageBoxConstants.vbCancel:
                    return;

                case MessageBoxConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // After the save prompt, Frm_Lst_Rcd gives the record to recall, which is shown
                // with a fresh connection before the focus moves on with Frm_Nxt_Tab.
                Dsp_Rcd(cn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            FormManager.Frm_Nxt_Tab(this);
        }
        #endregion
    }
}
