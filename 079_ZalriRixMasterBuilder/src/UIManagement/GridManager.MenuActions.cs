/*
 * Provides the editing commands for an MBGrid that is paired with a VbxTextBox used as its
 * in-place editor. Grd_Dbc and Grd_Shft_Qst act on the current cell according to the field type of
 * the editor's DataField: they toggle marker pictures, open notes, lookup, file or calculator
 * helpers, or show the editor. Grd_Btn maps numbered menu commands onto cut, copy, paste, insert,
 * clear, view, sort, find and cursor settings. Grd_Grp inserts subtotal rows, and Clr_Grd, Fnd_Lst
 * and Grd_Add are helpers for clearing, finding the last used row and inserting rows. Values pass
 * to and from modal forms through GlobalConstants fields (DlgTxt, WndTbl, WndVal, ClcPst, DlgRtn),
 * so each is set just before a form is shown and read just after it returns. Edits are committed
 * by focusing the editor and sending an ENTER keystroke.
 */
using System;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class GridManager
    {
        public static void Grd_Dbc(MBGrid GridX, VbxTextBox TextX)
        {
            // The field properties come from the editor's DataField, not from the grid column, so
            // the editor must already be bound to the current cell's field.
            ZalriRix.DataAccess.MiddleMan.FldPrp fieldProps = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField);
            // Grd_Edt is called with false here and with true in Grd_Cut; when it returns false
            // nothing happens.
            if (!Grd_Edt(GridX, false))
                return;

            int firstRow = GridX.Row;
            int lastRow = GridX.RowSel;
            int firstCol = GridX.Col;
            int lastCol = GridX.ColSel;
            // Because && binds tighter than ||, this returns when the selection runs from the
            // first non-fixed row to the last row, or from the first non-fixed column to the last
            // column. Example: FixedRows 1, Rows 10, Row 1, RowSel 9 returns without acting.
            if (firstRow == GridX.FixedRows && lastRow == GridX.Rows - 1 || firstCol == GridX.FixedCols && lastCol == GridX.Cols - 1)
                return;

            switch (fieldProps.FldTyp)
            {
                // Type "O" acts only in column 1, or in column 2 when column 1 of the same row is
                // empty; any other column returns.
                case "O":
                    if (GridX.Col == 2)
                    {
                        if (GridX.get_TextMatrix(GridX.Row, 1).Length != 0)
                            return;
                    }
                    else if (GridX.Col != 1)
                    {
                        return;
                    }

                    // The foreground is set to the background colour so the space characters used
                    // as state markers are not visible; the picture shows the state.
                    GridX.CellForeColor = GridX.BackColor;
                    // Three states cycle on the cell text: one space becomes two spaces with
                    // PartToPart, two spaces become empty with no picture, and anything else,
                    // including empty, becomes one space with PartToAssembly.
                    if (GridX.Text == " ")
                    {
                        GridX.Text = "  ";
                        GridX.SetCellPicture(Properties.Resources.PartToPart, GridX.Row, GridX.Col);
                    }
                    else if (GridX.Text == "  ")
                    {
                        GridX.Text = string.Empty;
                        GridX.CellPicture = null;
                    }
                    else
                    {
                        GridX.Text = " ";
                        GridX.SetCellPicture(Properties.Resources.PartToAssembly, GridX.Row, GridX.Col);
                    }
                    break;

                case "L":
                    // Type "L" toggles between two states: one space with the Lock picture, or
                    // empty with no picture.
                    if (GridX.Text == " ")
                    {
                        GridX.Text = string.Empty;
                        GridX.CellPicture = null;
                    }
                    else
                    {
                        GridX.Text = " ";
                        GridX.SetCellPicture(Properties.Resources.Lock, GridX.Row, GridX.Col);
                    }
                    break;

                case "M":
                    // Cell text stores line breaks as "|". They become CrtLnf for the Notes form
                    // and are turned back into "|" afterwards. OrgTxt keeps the text as it was
                    // before editing.
                    GlobalConstants.DlgTxt = GridX.Text.Replace("|", GlobalConstants.CrtLnf);
                    GlobalConstants.OrgTxt = GlobalConstants.DlgTxt;
                    FormManager.Frm_Shw_Frm(Forms.Common.Notes.DefInstance, 1);
                    // The Notes result is read from DlgTxt once Frm_Shw_Frm returns.
                    GridX.Text = GlobalConstants.DlgTxt.Replace(GlobalConstants.CrtLnf, "|");
                    // When the edited text differs from the editor's text, the editor is shown,
                    // focused and filled, and ENTER is sent to it so the change goes through the
                    // editor's normal commit path. DoEvents first processes pending messages.
                    if (TextX.Text != GridX.Text)
                    {
                        Application.DoEvents();
                        TextX.Visible = true;
                        TextX.Enabled = true;
                        FormManager.Frm_Set_Fcs(TextX);
                        TextX.Text = GridX.Text;
                        SendKeys.Send("{ENTER}");
                    }
                    // DlgTxt is cleared so the next dialog does not start with this text.
                    GlobalConstants.DlgTxt = string.Empty;
                    break;

                default:
                    // Any other field type selects all of the editor's text and shows and focuses
                    // it, but only when the editor is enabled.
                    if (TextX.Enabled)
                    {
                        TextX.SelectionStart = 0;
                        TextX.SelectionLength = TextX.Text.Length;
                        TextX.Visible = true;
                        FormManager.Frm_Set_Fcs(TextX);
                    }
                    break;
            }
        }

        /// <summary>
        /// Chooses a helper by the field type of the editor's DataField. Types not listed in the
        /// switch do nothing.
        /// </summary>
        private static void Grd_Shft_Qst(MBGrid GridX, VbxTextBox TextX)
        {
            ZalriRix.DataAccess.MiddleMan.FldPrp fieldProps = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField);

            switch (fieldProps.FldTyp)
            {
                case "C":
                case "I":
                    // For "C" and "I" fields, F5 is sent only when QwkLst is nonzero.
                    if (fieldProps.QwkLst != 0)
                        SendKeys.Send("{F5}");
                    break;

                case "F":
                    string currentText = GridX.Text;
                    string dataField = TextX.DataField;
                    // For "F" fields, the cell text is replaced by whatever Fil_Fnd_Fle returns
                    // for the current text and the DataField.
                    GridX.Text = IO.FileIO.Fil_Fnd_Fle(currentText, dataField);
                    break;

                case "N":
                    if (fieldProps.RelFld.Length > 0)
                    {
                        // WndTbl takes at most the first six characters of RelFld; Math.Min keeps
                        // Substring in range for shorter values, so "abc" stays "abc".
                        GlobalConstants.WndTbl = fieldProps.RelFld.Substring(0, Math.Min(fieldProps.RelFld.Length, 6));
                        // For "LGRSUB" with a non-empty CtlAct, the numeric value of CtlAct is
                        // compared with several LgrDed entries to choose another table. The checks
                        // run in order and a later match overwrites an earlier one. With no match,
                        // WndTbl keeps the RelFld prefix with its original case.
                        if (GlobalConstants.WndTbl.ToUpper() == "LGRSUB" && GlobalConstants.CtlAct.Length > 0)
                        {
                            decimal ledgerType = MBString.Str_Num_Val(GlobalConstants.CtlAct);
                            if (ledgerType == LedgerProps.LgrDed[4] || ledgerType == LedgerProps.LgrDed[5] || ledgerType == LedgerProps.LgrDed[7])
                            {
                                GlobalConstants.WndTbl = "eqpmnt";
                            }
                            if (ledgerType == LedgerProps.LgrDed[1])
                            {
                                GlobalConstants.WndTbl = "actrec";
                            }
                            if (ledgerType == LedgerProps.LgrDed[2])
                            {
                                GlobalConstants.WndTbl = "reccln";
                            }
                            if (ledgerType == LedgerProps.LgrDed[6])
                            {
                                GlobalConstants.WndTbl = "actpay";
                            }
                        }

                        // A "BIDITM" lookup needs JobAct to be non-empty; otherwise a message is
                        // shown and the lookup form never opens.
                        if (GlobalConstants.WndTbl.ToUpper() == "BIDITM" && GlobalConstants.JobAct.Length == 0)
                        {
                            MBMessageBox.mbMsgBox("A job has not been selected!");
                            return;
                        }

                        // WndVal carries the numeric value of the current cell into the lookup.
                        // DlgTxt is emptied so that an empty value afterwards means nothing was
                        // chosen.
                        GlobalConstants.WndVal = MBString.Str_Num_Val(GridX.Text);
                        GlobalConstants.DlgTxt = string.Empty;
                        // The using block disposes the lookup form after ShowDialog returns; the
                        // grid's form is the owner.
                        using (Forms.Common.Lookup lookup = new Forms.Common.Lookup())
                        {
                            lookup.OutLine1.Enabled = false;
                            lookup.callingDataField = TextX.DataField;
                            lookup.ShowDialog(GridX.FindForm());
                        }

                        // A non-empty result shows and focuses the editor. The value
                        // "SHOWPICKLIST", in any case, sends F8 instead of being entered as text,
                        // and DlgTxt is cleared first.
                        if (GlobalConstants.DlgTxt.Length > 0)
                        {
                            TextX.Visible = true;
                            FormManager.Frm_Set_Fcs(TextX);
                            Application.DoEvents();
                            if (GlobalConstants.DlgTxt.ToUpper() == "SHOWPICKLIST")
                            {
                                GlobalConstants.DlgTxt = string.Empty;
                                SendKeys.Send("{F8}");
                                return;
                            }
                            // Any other result is placed in the editor and committed with ENTER.
                            TextX.Text = GlobalConstants.DlgTxt;
                            Application.DoEvents();
                            SendKeys.Send("{ENTER}");
                            return;
                        }

                        // An empty lookup result only returns focus to the grid.
                        FormManager.Frm_Set_Fcs(GridX);
                    }
                    else if (fieldProps.FldDec > 0)
                    {
                        FormManager.Frm_Shw_Frm(Forms.Common.Calculator.DefInstance, 1);
                        if (GlobalConstants.ClcPst.Length > 0 && TextX.Enabled)
                        {
                            TextX.Visible = true;
                            FormManager.Frm_Set_Fcs(TextX);
                            TextX.Text = GlobalConstants.ClcPst;
                            SendKeys.Send("{ENTER}");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Changes is set to -1 once the checks pass. Nml is lowered once per row actually removed.
        /// DeleteOnly skips the clipboard. The row and column bounds are normalized before use.
        /// </summary>
        public static void Grd_Cut(MBGrid GridX, ref int Changes, ref int Nml, bool DeleteOnly)
        {
            // The cut proceeds when either IsFullRowDeleteOnEmptyRows or Grd_Edt(GridX, true)
            // allows it.
            if (!IsFullRowDeleteOnEmptyRows(GridX) && !Grd_Edt(GridX, true))
                return;

            GridX.CellForeColor = GridX.ForeColor;
            int firstRow = GridX.Row;
            int lastRow = GridX.RowSel;
            int firstCol = GridX.Col;
            int lastCol = GridX.ColSel;

            // A selection from the first visible column to at least the last visible column is
            // widened to columns 1 through Cols-1. The mirrored case, dragged right to left, gives
            // reversed bounds that the swap below puts in order. Example: Cols 8 gives 7 and 1,
            // which become 1 and 7.
            if (GridX.Col == GridX.FirstVisibleColumn && GridX.ColSel >= GridX.LastVisibleColumn)
            {
                firstCol = 1;
                lastCol = GridX.Cols - 1;
            }
            else if (GridX.ColSel == GridX.FirstVisibleColumn && GridX.Col >= GridX.LastVisibleColumn)
            {
                firstCol = GridX.Cols - 1;
                lastCol = 1;
            }

            // Both axes are normalized so first is not greater than last, whichever direction the
            // selection was dragged.
            if (lastRow < firstRow)
                MBNumber.Swp_Num_Int(ref firstRow, ref lastRow);
            if (lastCol < firstCol)
                MBNumber.Swp_Num_Int(ref firstCol, ref lastCol);
            // ExcludeLineIDColumn may reduce lastCol when the selection reaches the final column.
            if (lastCol == GridX.Cols - 1)
                ExcludeLineIDColumn(GridX, ref lastCol);

            Changes = -1;
            // The text is read before the zero bounds are adjusted below; it is used only to
            // decide whether anything gets cleared.
            string selectedText = Grd_Get(GridX, firstRow, lastRow, firstCol, lastCol);

            // A bound of 0 is remapped: first row or column 0 becomes 1, last row 0 becomes
            // Rows-1, and last column 0 becomes Cols-1, trimmed by ExcludeLineIDColumn only when
            // firstCol is above 1.
            if (firstRow == 0)
                firstRow = 1;
            if (firstCol == 0)
                firstCol = 1;
            if (lastRow == 0)
                lastRow = GridX.Rows - 1;
            if (lastCol == 0)
            {
                lastCol = GridX.Cols - 1;
                if (firstCol > 1)
                    ExcludeLineIDColumn(GridX, ref lastCol);
            }

            if (!DeleteOnly)
            {
                try
                {
                    // Two clipboard formats are stored: a plain string built for pasting outside
                    // the grid, and a CopyCat object built by Grd_Get_Copy. Any clipboard
                    // exception is swallowed so the cut still goes on.
                    DataObject clipboardData = new DataObject();
                    clipboardData.SetData(DataFormats.StringFormat, Grd_Get_Copy_For_External_Paste(GridX, firstRow, lastRow, firstCol, lastCol));
                    clipboardData.SetData(new CopyCat(Grd_Get_Copy(GridX, firstRow, lastRow, firstCol, lastCol)));
                    Clipboard.Clear();
                    Clipboard.SetDataObject(clipboardData);
                }
                catch
                {
                }
            }

            // This uses the raw Col, ColSel, Row and RowSel values. Example: Rows 10, Row 1,
            // RowSel 9 gives 8, which equals Rows-2. With enough columns also covered, the user is
            // asked to confirm clearing the whole grid, and both answers return before the cells
            // are cleared.
            if (Math.Abs(GridX.ColSel - firstCol) >= GridX.LastVisibleColumn - 1 && Math.Abs(GridX.RowSel - GridX.Row) == GridX.Rows - 2)
            {
                GridX.Redraw = true;
                // Yes clears the grid with Clr_Grd and raises leave-cell. No restores the
                // selection ends to lastRow and lastCol. In either case the clipboard has already
                // been filled unless DeleteOnly is set.
                if (MBMessageBox.mbMsgBox("Reminder: Entire grid will be cleared.\n\nDo you want to continue?", 4, "") == MBMessageBox.mbYes)
                {
                    FormManager.Frm_Set_Fcs(GridX);
                    Clr_Grd(GridX);
                    GridX.RaiseLeaveCell();
                    return;
                }
                FormManager.Frm_Set_Fcs(GridX);
                GridX.ColSel = lastCol;
                GridX.RowSel = lastRow;
                return;
            }

            // Nothing is cleared when the selected text is empty.
            if (selectedText.Length > 0)
            {
                Grd_Put(GridX, firstRow, lastRow, firstCol, lastCol, string.Empty);
                GridX.Redraw = false;
                // When the cleared block covers every visible column, whole rows are removed as
                // well as blanked.
                if (firstCol <= GridX.FirstVisibleColumn && lastCol >= GridX.LastVisibleColumn)
                {
                    // RemoveItem(firstRow) is repeated because the rows below move up after each
                    // removal. Removal stops while only two rows remain, but the loop still runs
                    // the full count.
                    for (int i = 1; i <= lastRow - firstRow + 1; i++)
                    {
                        if (GridX.Rows > 2)
                        {
                            GridX.RemoveItem(firstRow);
                            Nml = Nml - 1;
                        }
                    }
                    Grd_Ren(GridX, 1);
                    GridX.RowSel = GridX.Row;
                }

                // The column selection collapses, and Col is stepped away and back to the same
                // column. At the last column the step goes left first so that Col never exceeds
                // Cols-1.
                GridX.ColSel = GridX.Col;
                if (GridX.Col + 1 <= GridX.Cols - 1)
                {
                    GridX.Col = GridX.Col + 1;
                    GridX.Col = GridX.Col - 1;
                }
                else
                {
                    GridX.Col = GridX.Col - 1;
                    GridX.Col = GridX.Col + 1;
                }
                // Grd_Set is given firstRow and firstCol before focus and redraw are restored.
                Grd_Set(GridX, firstRow, firstCol);
                FormManager.Frm_Set_Fcs(GridX);
                GridX.Redraw = true;
            }
        }

        public static void Grd_Btn(MBGrid GridX, int Index, ref int Changes, VbxTextBox TextX, Button WndBtn, string GrdStr, ref bool sortedEditableGridWithLineNum)
        {
            Grd_Btn(GridX, Index, ref Changes, TextX, WndBtn, GrdStr, 0, ref sortedEditableGridWithLineNum);
        }

        /// <summary>
        /// Index selects the command. Redraw stays off while it runs and comes back on at the end.
        /// Cases that return early turn it back on themselves, and an unknown Index only processes
        /// messages and redraws.
        /// </summary>
        public static void Grd_Btn(MBGrid GridX, int Index, ref int Changes, VbxTextBox TextX, Button WndBtn, string GrdStr, int outlookColumn, ref bool sortedEditableGridWithLineNum)
        {
            GridX.Redraw = false;
            switch (Index)
            {
                // Command 1 only sends F6.
                case 1:
                    SendKeys.Send("{F6}");
                    GridX.Redraw = true;
                    return;

                // Command 4 cuts the current selection. Command 9 first widens it to whole rows,
                // from the first visible column to the last column between Row and RowSel, then
                // after the cut clears the multi-select and restores the saved column. The
                // removed-row count is discarded.
                case 4:
                case 9:
                    int savedCol = 0;
                    int removedRows = 0;
                    if (Index == 9)
                    {
                        savedCol = GridX.Col;
                        int firstRow = GridX.Row;
                        int lastRow = GridX.RowSel;
                        if (lastRow < firstRow)
                            MBNumber.Swp_Num_Int(ref firstRow, ref lastRow);
                        GridX.Row = firstRow;
                        GridX.Col = GridX.FirstVisibleColumn;
                        GridX.ColSel = GridX.Cols - 1;
                        GridX.RowSel = lastRow;
                    }
                    Grd_Cut(GridX, ref Changes, ref removedRows, false);
                    if (Index == 9)
                    {
                        GridX.ClearMultiSelect();
                        GridX.Col = savedCol;
                    }
                    // Grt_Mve_Pos is given the button, grid and editor, and the editor text is
                    // synced to the new current cell.
                    Grt_Mve_Pos(WndBtn, GridX, TextX);
                    TextX.Text = GridX.Text;
                    break;

                case 5:
                    FormManager.Frm_Set_Fcs(GridX);
                    Grd_Cpy(GridX);
                    break;

                case 6:
                    FormManager.Frm_Set_Fcs(GridX);
                    // Before a paste, the cell foreground is reset to the grid's foreground
                    // colour.
                    GridX.CellForeColor = GridX.ForeColor;
                    Grd_Pst(GridX, TextX, ref Changes);
                    break;

                case 8:
                    // Inserting and clearing are allowed only when header cell (0,0) trims to
                    // "Row".
                    if (GridX.get_TextMatrix(0, 0).Trim() != "Row")
                    {
                        GridX.Redraw = true;
                        MBMessageBox.mbMsgBox("Inserting rows is not allowed on this grid.");
                        return;
                    }
                    FormManager.Frm_Set_Fcs(GridX);
                    Grd_Add(GridX);
                    Changes = -1;
                    TextX.Text = GridX.Text;
                    break;

                case 10:
                    GridX.Redraw = true;
                    if (GridX.get_TextMatrix(0, 0).Trim() != "Row")
                    {
                        MBMessageBox.mbMsgBox("Clear is not allowed on this grid.");
                        return;
                    }
                    // If confirmed, the grid is cleared, Grt_Mve_Pos is called and Changes becomes
                    // -1; otherwise nothing changes.
                    if (MBMessageBox.mbMsgBox("Reminder: Entire grid will be cleared.\n\nDo you want to continue?", 36, "") == MBMessageBox.mbYes)
                    {
                        FormManager.Frm_Set_Fcs(GridX);
                        Clr_Grd(GridX);
                        Grt_Mve_Pos(WndBtn, GridX, TextX);
                        Changes = -1;
                    }
                    break;

                case 12:
                    FormManager.Frm_Set_Fcs(GridX);
                    // The GridView form gets its column list from GrdStr, or from Grd_View_Hdr
                    // when GrdStr is empty. A non-empty DlgRtn is applied with Grd_View_Set and
                    // then reset.
                    if (GrdStr.Length == 0)
                    {
                        Forms.Common.GridView.DefInstance.ColLst = Grd_View_Hdr(GridX);
                    }
                    else
                    {
                        Forms.Common.GridView.DefInstance.ColLst = GrdStr;
                    }
                    Grd_View_Col(GridX);
                    Forms.Common.GridView.DefInstance.ViewGrid = GridX;
                    FormManager.Frm_Shw_Frm(Forms.Common.GridView.DefInstance, 1);
                    if (GlobalConstants.DlgRtn.Length > 0)
                    {
                        Grd_View_Set(GridX, GlobalConstants.DlgRtn, false);
                    }
                    GlobalConstants.DlgRtn = "";
                    Grt_Mve_Pos(WndBtn, GridX, TextX);
                    break;

                case 13:
                    Grd_Hid(GridX);
                    Grt_Mve_Pos(WndBtn, GridX, TextX);
                    break;

                case 14:
                    Grd_Sve_Dft(GridX);
                    break;

                case 16:
                    FormManager.Frm_Set_Fcs(GridX);
                    // Grd_Sze is called with 0, 0 and then Grt_Mve_Pos.
                    Grd_Sze(GridX, 0, 0);
                    Grt_Mve_Pos(WndBtn, GridX, TextX);
                    break;

                case 17:
                    FormManager.Frm_Set_Fcs(GridX);
                    Application.DoEvents();
                    // Commands 17 and 18 differ only in the second argument to Grd_Srt. The flag
                    // goes by reference, so the caller sees any change Grd_Srt makes.
                    Grd_Srt(GridX, false, ref sortedEditableGridWithLineNum);
                    TextX.Text = GridX.Text;
                    break;

                case 18:
                    FormManager.Frm_Set_Fcs(GridX);
                    Application.DoEvents();
                    Grd_Srt(GridX, true, ref sortedEditableGridWithLineNum);
                    TextX.Text = GridX.Text;
                    break;

                case 19:
                    GridX.Redraw = true;
                    FormManager.Frm_Set_Fcs(GridX);
                    Grd_Fnd(WndBtn, GridX, TextX);
                    break;

                case 21:
                    // Commands 21 and 22 set CursorDirection to 0 or 1 and store it with
                    // Grd_Sve_Csr.
                    GridX.CursorDirection = 0;
                    Grd_Sve_Csr(GridX);
                    FormManager.Frm_Set_Fcs(GridX);
                    break;

                case 22:
                    GridX.CursorDirection = 1;
                    Grd_Sve_Csr(GridX);
                    FormManager.Frm_Set_Fcs(GridX);
                    break;

                case 24:
                    // outlookColumn is 0 unless the caller used the overload that takes it.
                    Grd_LaunchOutlook(GridX, outlookColumn);
                    FormManager.Frm_Set_Fcs(GridX);
                    break;
            }
            Application.DoEvents();
            GridX.Redraw = true;
        }

        public static void Grd_Btn(MBGrid GridX, int Index, ref int Changes, VbxTextBox TextX, Button WndBtn)
        {
            // The sort flag is a local, so any update from a sort command is discarded.
            bool sortedEditableGridWithLineNum = false;
            Grd_Btn(GridX, Index, ref Changes, TextX, WndBtn, string.Empty, ref sortedEditableGridWithLineNum);
        }

        public static void Grd_Btn(MBGrid GridX, int Index, ref int Changes, VbxTextBox TextX, Button WndBtn, ref bool sortedEditableGridWithLineNum)
        {
            Grd_Btn(GridX, Index, ref Changes, TextX, WndBtn, string.Empty, ref sortedEditableGridWithLineNum);
        }

        public static void Grd_Btn(MBGrid GridX, int Index, ref int Changes, VbxTextBox TextX)
        {
            // An invisible, disabled, zero-size button is created so the callees that take WndBtn
            // receive a real Button.
            Button hiddenButton = new Button();
            hiddenButton.Height = 0;
            hiddenButton.Width = 0;
            hiddenButton.Visible = false;
            hiddenButton.Enabled = false;
            bool sortedEditableGridWithLineNum = false;
            Grd_Btn(GridX, Index, ref Changes, TextX, hiddenButton, string.Empty, ref sortedEditableGridWithLineNum);
        }

        /// <summary>
        /// Inserts a subtotal row after each group of consecutive rows with the same key, then a
        /// final subtotal and, when it differs, a grand total row. An empty GroupQuery does
        /// nothing.
        /// </summary>
        public static void Grd_Grp(MBGrid GridX, string GroupQuery)
        {
            bool grandTotalsDiffer = false;
            string previousKey = string.Empty;
            int col = 0;
            string[] columnNames = new string[GridX.Cols];
            bool[] isTotaled = new bool[GridX.Cols];
            bool[] isFourDecimals = new bool[GridX.Cols];
            decimal[] groupTotals = new decimal[GridX.Cols];
            decimal[] grandTotals = new decimal[GridX.Cols];
            ZalriRix.DataAccess.MiddleMan.FldPrp fieldProps = default(ZalriRix.DataAccess.MiddleMan.FldPrp);

            if (GroupQuery.Length > 0)
            {
                // GridX.Tag holds comma-separated field names, one per column from column 1.
                // Str_Nxt_Str takes them from the front, so the list must not name more fields
                // than Cols-1.
                string columnList = GridX.Tag.ToString();
                while (columnList.Length != 0)
                {
                    col++;
                    string fieldName = MBString.Str_Nxt_Str(1, ref columnList, ",");
                    columnNames[col] = fieldName;
                    ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(ref fieldName, ref fieldProps);
                    // Only numeric fields with 2 or 4 decimals are totaled; 4-decimal fields are
                    // formatted with four places.
                    if (fieldProps.FldTyp == "N" && (fieldProps.FldDec == 2 || fieldProps.FldDec == 4))
                    {
                        isTotaled[col] = true;
                        isFourDecimals[col] = fieldProps.FldDec == 4;
                    }
                }

                int row = 0;
                // The walk goes to Rows-1, which grows as subtotal rows are inserted. A column
                // counts towards the key when its name occurs anywhere in GroupQuery as a
                // substring.
                while (row != GridX.Rows - 1)
                {
                    row++;
                    string currentKey = "";
                    for (col = 1; col <= GridX.Cols - 1; col++)
                    {
                        if (GroupQuery.IndexOf(columnNames[col]) >= 0)
                            currentKey += GridX.get_TextMatrix(row, col);
                    }

                    // When the key changes, a subtotal row is inserted above the current data row
                    // and a blank spacer below it, and row advances by two back onto the data row.
                    // Example: keys A, A, B in rows 1–3 give the subtotal in row 3, a blank in row
                    // 4 and B in row 5.
                    if (row > 1 && currentKey != previousKey)
                    {
                        // If Grd_Vfy_Int refuses the extra row, grouping stops partway and leaves
                        // the rows inserted so far.
                        if (!Grd_Vfy_Int(GridX.Rows + 1, GridX, true))
                            return;
                        GridX.AddItem("", row);
                        for (col = 1; col <= GridX.Cols - 1; col++)
                        {
                            if (isTotaled[col])
                            {
                                if (!isFourDecimals[col])
                                    GridX.set_TextMatrix(row, col, groupTotals[col].ToString("###,###,##0.00"));
                                else
                                    GridX.set_TextMatrix(row, col, groupTotals[col].ToString("###,###,##0.0000"));
                                groupTotals[col] = 0m;
                            }
                        }
                        if (!Grd_Vfy_Int(GridX.Rows + 1, GridX, true))
                            return;
                        row++;
                        GridX.AddItem("", row);
                        row++;
                    }
                    else if (row > 1)
                    {
                        // In later rows of the same group the key columns are blanked, so the key
                        // shows only on each group's first row. previousKey was taken before the
                        // blanking.
                        for (col = 1; col <= GridX.Cols - 1; col++)
                        {
                            if (GroupQuery.IndexOf(columnNames[col]) >= 0)
                                GridX.set_TextMatrix(row, col, string.Empty);
                        }
                    }

                    previousKey = currentKey;
                    // Each data row is added to both the running group total and the grand total,
                    // using Str_Num_Val on the cell text.
                    for (col = 1; col <= GridX.Cols - 1; col++)
                    {
                        if (isTotaled[col])
                        {
                            groupTotals[col] = groupTotals[col] + MBString.Str_Num_Val(GridX.get_TextMatrix(row, col));
                            grandTotals[col] = grandTotals[col] + MBString.Str_Num_Val(GridX.get_TextMatrix(row, col));
                        }
                    }
                }

                // The final group's subtotal goes just below the last non-empty row found by
                // Fnd_Lst, and only when that row is above 1.
                int lastRow = Fnd_Lst(GridX);
                if (lastRow > 1)
                {
                    if (!Grd_Vfy_Int(lastRow + 1, GridX, true))
                        return;
                    GridX.AddItem("", lastRow + 1);
                    for (col = 1; col <= GridX.Cols - 1; col++)
                    {
                        if (isTotaled[col])
                        {
                            if (!isFourDecimals[col])
                                GridX.set_TextMatrix(lastRow + 1, col, groupTotals[col].ToString("###,###,##0.00"));
                            else
                                GridX.set_TextMatrix(lastRow + 1, col, groupTotals[col].ToString("###,###,##0.0000"));
                        }
                    }

                    if (!Grd_Vfy_Int(lastRow + 5, GridX, true))
                        return;
                    GridX.AddItem("", lastRow + 2);
                    GridX.AddItem("", lastRow + 3);
                    for (col = 1; col <= GridX.Cols - 1; col++)
                    {
                        // Grand totals are written only for columns where they differ from the
                        // last group's total, which happens when earlier groups contributed.
                        if (isTotaled[col] && grandTotals[col] != groupTotals[col])
                        {
                            if (!isFourDecimals[col])
                                GridX.set_TextMatrix(lastRow + 3, col, grandTotals[col].ToString("###,###,##0.00"));
                            else
                                GridX.set_TextMatrix(lastRow + 3, col, grandTotals[col].ToString("###,###,##0.0000"));
                            grandTotalsDiffer = true;
                        }
                    }
                    // With no differing column, the two spacer rows are removed, higher index
                    // first so the lower index still points at the same row.
                    if (!grandTotalsDiffer)
                    {
                        GridX.RemoveItem(lastRow + 3);
                        GridX.RemoveItem(lastRow + 2);
                    }
                }
                Grd_Ren(GridX, 1);
            }
        }

        /// <summary>
        /// Does nothing for a null grid or one with no visible columns.
        /// </summary>
        public static void Clr_Grd(MBGrid mbGrid)
        {
            if (mbGrid != null && mbGrid.GetVisibleColumnCount() > 0)
            {
                for (int row = 1; row <= mbGrid.Rows - 1; row++)
                {
                    for (int col = 1; col <= mbGrid.Cols - 1; col++)
                    {
                        // Only non-empty cells are written. Each row's Tag is also cleared, while
                        // the row count stays the same.
                        if (mbGrid.get_TextMatrix(row, col).Length > 0)
                            mbGrid.set_TextMatrix(row, col, string.Empty);
                    }
                    mbGrid.GetRow(row).Tag = null;
                }

                // Change history, multi-select and sort state are reset; SortColumn -1 leaves no
                // sorted column.
                mbGrid.ClearChangeHistory();
                mbGrid.ClearMultiSelect();
                mbGrid.SortOrder = SortOrder.None;
                mbGrid.SortColumn = -1;
                mbGrid.CellForeColor = mbGrid.ForeColor;
                // The cursor moves to row 1 and the first column with a width above 0. If every
                // column is hidden, Col is left unchanged.
                mbGrid.Row = 1;
                for (int col = 1; col <= mbGrid.Cols - 1; col++)
                {
                    if (mbGrid.get_ColWidth(col) > 0)
                    {
                        mbGrid.Col = col;
                        break;
                    }
                }
                mbGrid.ColSel = mbGrid.Col;
                mbGrid.RowSel = mbGrid.Row;
                // The selection is collapsed to the cursor, which is then made visible, and the
                // scroll bars are reset to zero.
                Grd_Pos(mbGrid);
                mbGrid.ResetScrollBarsToZero();
            }
        }

        public static void Grd_Pos(MBGrid mbGrid)
        {
            mbGrid.MakeCellVisible();
        }

        public static int Fnd_Lst(MBGrid mbGrid)
        {
            // Passing -1 means no column is excluded from the search.
            return Fnd_Lst(mbGrid, -1);
        }

        /// <summary>
        /// Scans upward from the last row and returns the first row with non-blank trimmed text in
        /// any column other than lineIDColumn. Row 0 is never checked, and the result is 0 for a
        /// null grid or an empty one.
        /// </summary>
        public static int Fnd_Lst(MBGrid mbGrid, int lineIDColumn)
        {
            if (mbGrid != null)
            {
                // Column 0 is searched only when the grid has no fixed columns.
                int firstCol = mbGrid.FixedCols == 0 ? 0 : 1;
                for (int row = mbGrid.Rows - 1; row >= 1; row--)
                {
                    for (int col = firstCol; col <= mbGrid.Cols - 1; col++)
                    {
                        if (lineIDColumn != col && mbGrid.get_TextMatrix(row, col).Trim().Length > 0)
                            return row;
                    }
                }
            }
            return 0;
        }

        public static void Grd_Add(MBGrid GridX)
        {
            try
            {
                GridX.CellBackColor = System.Drawing.SystemColors.Window;
                GridX.CellForeColor = System.Drawing.SystemColors.WindowText;
                // Inserts as many blank rows as the selection spans at the current Row. Example:
                // Row 3, RowSel 5 inserts three.
                int rowsToAdd = Math.Abs(GridX.RowSel - GridX.Row) + 1;
                for (int i = 1; i <= rowsToAdd; i++)
                {
                    // Rows includes the header row, so adding stops with a message once Rows
                    // reaches MaxRows+1. Rows inserted before that stay.
                    if (GridX.Rows >= GridX.MaxRows + 1)
                    {
                        MBMessageBox.mbMsgBox("Unable to add rows. This grid already has its maximum number of lines of " + GridX.MaxRows.ToString() + ".", 64, "");
                        break;
                    }
                    GridX.AddItem(string.Empty, GridX.Row);
                }
                Grd_Ren(GridX, 1);
                FormManager.Frm_Set_Fcs(GridX);
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so callers get no failure signal.
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
        }

        public static void Grd_Chg(Button WndBtn, VbxTextBox TextX, MBGrid GridX, bool Enable)
        {
            // Each short overload fills the omitted trailing arguments with false or an empty
            // string and forwards to the next longer one.
            Grd_Chg(WndBtn, TextX, GridX, Enable, false, false, string.Empty);
        }

        public static void Grd_Chg(Button WndBtn, VbxTextBox TextX, MBGrid GridX, bool Enable, bool forceChange)
        {
            Grd_Chg(WndBtn, TextX, GridX, Enable, forceChange, false, string.Empty);
        }

        public static void Grd_Chg(Button WndBtn, VbxTextBox TextX, MBGrid GridX, bool Enable, bool forceChange, bool userCanEditPostedRecord)
        {
            Grd_Chg(WndBtn, TextX, GridX, Enable, forceChange, userCanEditPostedRecord, string.Empty);
        }

        public static void Grd_Chg(Button WndBtn, VbxTextBox TextX, MBGrid GridX, bool Enable, bool forceChange, bool userCanEditPostedRecord, string exceptionFields)
        {
            Grd_Chg(WndBtn, TextX, GridX, Enable, forceChange, userCanEditPostedRecord, exceptionFields, false);
        }
    }
}
