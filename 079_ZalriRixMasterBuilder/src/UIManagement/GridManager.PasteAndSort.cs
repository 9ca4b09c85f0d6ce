/*
 * Static MBGrid helpers. They look up part prices and tax flags through MiddleMan and direct SQL,
 * order rows by a column, fit column widths, draw lock and assembly marker pictures, clear in-cell
 * edit state when focus leaves, and paste or sort grid contents. Paste is the longest path:
 * Grd_Pst reads the clipboard, strips color cells and the line-ID column with the two Remove
 * helpers, checks the size against Rows, MaxRows and Cols, then writes through Grd_Put or
 * Grd_Put_From_External_Copy and raises leave-cell events. Grd_Srt reads the current column's
 * field properties from the grid Tag, rewrites cell text into a sortable form, sets GridX.Sort,
 * then rebuilds the display text and can put back the saved line ID column. Sizing, locking,
 * pasting, sorting and arrow marking turn Redraw off while they change cells, and the lock and
 * arrow passes save and restore TopRow and RowSel so the user's place survives.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.WindowsToolBox;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Somewhat like the CoreGridManager. Intended to be the place where "Grid" functions are grouped together.
    /// </summary>
    partial class GridManager
    {

        /// <summary>
        /// Returns a price string for PrtNum chosen by PrcOpt, and sets VndNum only on options 3
        /// and 4. Options 0 to 2 each read one tkfprt column. Options 3 and 4 start from prtcst and
        /// then look at the vndprc rows for the part's numeric record number. Any other PrcOpt
        /// returns an empty string. VndNum is cleared first, so it stays empty when no vendor row
        /// is read.
        /// </summary>
        public static string Grd_Vnd(Connection connection, int PrcOpt, string PrtNum, out string VndNum)
        {
            string Results = string.Empty;
            VndNum = string.Empty;
            string SelectStmt = string.Empty;
            string SqlFields = string.Empty;

            switch (PrcOpt)
            {
                case 0:
                    Results = MiddleMan.GetField(connection, "tkfprt", "prtcst", PrtNum);
                    break;
                case 1:
                    Results = MiddleMan.GetField(connection, "tkfprt", "prtbil", PrtNum);
                    break;
                case 2:
                    Results = MiddleMan.GetField(connection, "tkfprt", "avgcst", PrtNum);
                    break;
                // Cheapest positive vendor price: only rows with vndprc above zero, ordered by
                // price ascending. Only the first row is used because the loop breaks after one
                // pass. With no such row, the prtcst value read just above stays as the result and
                // VndNum stays empty.
                case 3:
                    Results = MiddleMan.GetField(connection, "tkfprt", "prtcst", PrtNum);
                    SqlFields = "vndnum,vndprc";
                    // PrtNum goes through Str_Num_Val before being joined into the statement, so
                    // the WHERE clause holds its numeric value rather than the raw text.
                    SelectStmt = "Select vndnum,vndprc From vndprc Where RecNum = " + MBString.Str_Num_Val(PrtNum) + " and vndprc > 0 Order By vndprc";
                    RowData dataSet = connection.ReadData(SelectStmt);
                    string[] FldArray = new string[3];
                    foreach (string rowString in dataSet.GetFieldData())
                    {
                        // Element 1 is read as the vendor number and element 2 as the price, in
                        // the same order as the two selected columns.
                        FldArray = MBString.ConvertToStringArray(rowString);
                        VndNum = FldArray[1];
                        Results = FldArray[2];
                        break;
                    }
                    break;
                // Preferred vendor: rows are ordered by vndprf with no price filter. The first row
                // always supplies VndNum, but its price replaces the prtcst fallback only when it
                // is above zero. A first vendor with a zero price therefore yields that vendor's
                // number paired with the part cost.
                case 4:
                    Results = MiddleMan.GetField(connection, "tkfprt", "prtcst", PrtNum);
                    SqlFields = "vndnum,vndprc";
                    SelectStmt = "Select vndnum,vndprc From vndprc Where RecNum = " + MBString.Str_Num_Val(PrtNum) + " Order By vndprf";
                    FldArray = new string[3];
                    RowData vendorPrice = connection.ReadData(SelectStmt);
                    foreach (string rowString in vendorPrice.GetFieldData())
                    {
                        FldArray = MBString.ConvertToStringArray(rowString);
                        VndNum = FldArray[1];
                        if (MBString.Str_Num_Val(FldArray[2]) > 0)
                        {
                            Results = FldArray[2];
                        }
                        break;
                    }
                    break;
            }
            return Results;
        }

        /// <summary>
        /// Answers "Yes" or "No" for whether cost type CstTyp is flagged in tax district TaxDst.
        /// CstTyp 1 to 9 picks one of the taxdst flag columns, and the stored flag must be exactly
        /// "Y" to give "Yes"; a lowercase y, a blank or any other value gives "No". A cost type or
        /// district whose Str_Num_Val is zero or less returns "No" without a database read.
        /// </summary>
        private static string Grd_Txb(Connection connection, string TaxDst, string CstTyp)
        {
            string Grd_Txb = string.Empty;
            string FldNme = string.Empty;
            int TblNum = (int)MBString.Str_Num_Val(CstTyp);

            if (TblNum > 0 && MBString.Str_Num_Val(TaxDst) > 0)
            {
                switch (TblNum)
                {
                    case 1:
                        FldNme = "mattax";
                        break;
                    case 2:
                        FldNme = "labtax";
                        break;
                    case 3:
                        FldNme = "eqptax";
                        break;
                    case 4:
                        FldNme = "subtax";
                        break;
                    case 5:
                        FldNme = "othtax";
                        break;
                    case 6:
                        FldNme = "usrcs6";
                        break;
                    case 7:
                        FldNme = "usrcs7";
                        break;
                    case 8:
                        FldNme = "usrcs8";
                        break;
                    case 9:
                        FldNme = "usrcs9";
                        break;
                }
                Grd_Txb = MiddleMan.GetField(connection, "taxdst", FldNme, TaxDst);
                if (Grd_Txb == "Y")
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
            else
            {
                return "No";
            }
        }

        /// <summary>
        /// Fills RowArray with grid row numbers ordered by the values in column Col, without moving
        /// any grid rows. RowArray's upper bound sets how many rows are read (1 up to that bound),
        /// so the caller sizes it to the rows to order; element 0 is never touched. ColTyp 1
        /// compares Str_Num_Val values, ColTyp 2 compares uppercase text, and any other value
        /// leaves RowArray as passed.
        /// </summary>
        public static void Grd_Str_Srt(MBGrid GridX, int Col, int[] RowArray, int ColTyp)
        {
            int r = 0;
            double[] dX_20 = null;
            string[] sX_20 = null;

            if (GridX != null)
            {
                switch (ColTyp)
                {
                    case 0:
                        break;
                    case 1:
                        // Seed step: slot r holds the value of grid row r and RowArray[r] is set
                        // to r, so each swap below carries the row number along with its value.
                        dX_20 = new double[RowArray.GetUpperBound(0) + 1];
                        r = 1;
                        while (r <= RowArray.GetUpperBound(0))
                        {
                            dX_20[r] = (double)GridX.get_TextMatrix(r, Col).Str_Num_Val();
                            RowArray[r] = r;
                            r++;
                        }
                        // Gnome sort from index 2: an out-of-order pair is swapped and r steps
                        // back (never below 2) to re-check; otherwise r moves forward. Only
                        // strictly smaller values move, so equal values keep their grid order.
                        // Example with values 5, 3, 4 in rows 1 to 3: 3 swaps before 5, then 4
                        // swaps before 5, leaving RowArray as 2, 3, 1.
                        r = 2;
                        while (r < RowArray.GetUpperBound(0) + 1)
                        {
                            if (dX_20[r] < dX_20[r - 1])
                            {
                                MBNumber.Swp_Num_Dbl(ref dX_20[r], ref dX_20[r - 1]);
                                MBNumber.Swp_Num_Int(ref RowArray[r], ref RowArray[r - 1]);
                                if (r > 2) r--;
                            }
                            else
                            {
                                r++;
                            }
                        }
                        break;
                    case 2:
                        sX_20 = new string[RowArray.GetUpperBound(0) + 1];
                        r = 1;
                        while (r <= RowArray.GetUpperBound(0))
                        {
                            sX_20[r] = GridX.get_TextMatrix(r, Col).ToUpper();
                            RowArray[r] = r;
                            r++;
                        }
                        r = 2;
                        while (r < RowArray.GetUpperBound(0) + 1)
                        {
                            // CompareTo on uppercased text uses a culture-sensitive comparison, so
                            // ordering ignores case but follows the current culture's rules.
                            if (sX_20[r].CompareTo(sX_20[r - 1]) < 0)
                            {
                                MBString.Str_Swp_Str(ref sX_20[r], ref sX_20[r - 1]);
                                MBNumber.Swp_Num_Int(ref RowArray[r], ref RowArray[r - 1]);
                                if (r > 2) r--;
                            }
                            else
                            {
                                r++;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sets each column from FirstCol to LastCol to its widest measured text plus 15, measuring
        /// the header row and every row up to the one Fnd_Lst returns. Passing 0 for FirstCol
        /// starts at column 1, so column 0 is never resized. Passing 0 for LastCol runs to the last
        /// column. Columns whose header contains "Notes" and columns already at width 0 are
        /// skipped, so hidden columns stay hidden.
        /// </summary>
        public static void Grd_Sze(MBGrid GridX, int FirstCol, int LastCol)
        {
            int TxtCol = 0;
            int R = 0;
            int TxtWdh = 0;
            int LstRow = 0;

            if (GridX != null)
            {
                LstRow = Fnd_Lst(GridX);
                // The wait cursor is shown only when Fnd_Lst reports rows past the header; the
                // cursor is reset to Default at the end either way.
                if (LstRow > 0)
                {
                    (System.Windows.Forms.Cursor.Current) = (System.Windows.Forms.Cursors.WaitCursor);
                }
                // Redraw stays off across the whole measuring loop, so the width changes are
                // painted once when it is turned back on.
                GridX.Redraw = false;
                if (FirstCol == 0)
                    FirstCol = 1;
                if (LastCol == 0)
                    LastCol = GridX.Cols - 1;
                // Text is measured with a Graphics from the grid's form using each cell's own
                // font, so a bold or larger cell widens its column. The using block disposes the
                // Graphics after the loop.
                using (Graphics gX = GridX.FindForm().CreateGraphics())
                {
                    for (TxtCol = FirstCol; TxtCol <= LastCol; TxtCol++)
                    {
                        // IndexOf returns -1 when "Notes" is absent, so adding 1 and testing for 0
                        // selects only columns without it in the header.
                        if (GridX.get_TextMatrix(0, TxtCol).IndexOf("Notes") + 1 == 0 && GridX.get_ColWidth(TxtCol) != 0)
                        {
                            TxtWdh = 0;
                            R = 0;
                            // R starts at 0 so the header text is measured too, keeping a column
                            // at least as wide as its caption.
                            while (R <= LstRow)
                            {
                                int fontWidth = (int)gX.MeasureString(GridX.get_TextMatrix(R, TxtCol), GridX.get_CellFont(R, TxtCol)).Width;
                                //IMPORTANT!!!!
                                //The width of the MBGrid after the AddScaleFactor is multiplied by dpiFactor.
                                //So you do NOT need to include a dpiFactor in this calculation.
                                if (fontWidth > TxtWdh)
                                {
                                    TxtWdh = fontWidth;
                                }
                                R++;
                            }
                            GridX.set_ColWidth(TxtCol, TxtWdh + 15);
                        }
                    }
                }
                GridX.Redraw = true;
                (System.Windows.Forms.Cursor.Current) = (System.Windows.Forms.Cursors.Default);
            }
        }

        /// <summary>
        /// Resets the current cell's fore color to the grid's ForeColor, but only while Redraw is
        /// on; calls made while drawing is suspended leave the color as it is.
        /// </summary>
        public static void Grd_Lvc(MBGrid mbGrid)
        {
            if (mbGrid != null && mbGrid.Redraw)
            {
                mbGrid.CellForeColor = mbGrid.ForeColor;
            }
        }

        /// <summary>
        /// Clears the grid's TextDefault when drawing is on and the active form has the same
        /// caption as the grid's form. Forms are matched by Text, not by reference, so two open
        /// forms sharing a caption count as the same form. When no form is active nothing changes.
        /// </summary>
        public static void Grd_Lfc(MBGrid GridX)
        {
            if (GridX.Redraw && Form.ActiveForm != null && GridX.FindForm().Text == Form.ActiveForm.Text)
            {
                GridX.TextDefault = string.Empty;
            }
        }
        public static void Grd_Lfc(MBGrid GridX, ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox TextX, Button WndBtn)
        {
            Grd_Lfc(GridX, TextX, WndBtn, null);
        }

        /// <summary>
        /// Decides whether focus is still inside the grid's editing session and stores the answer
        /// in GridX.IsGridWorkingControl. If focus has left, it clears the in-cell edit state:
        /// TextDefault is emptied, WndBtn is hidden, the multi-select is dropped, and the current
        /// row and column header cells are repainted. A grid that is not on a form is ignored.
        /// </summary>
        public static void Grd_Lfc(MBGrid GridX, ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox TextX, Button WndBtn, List<Control> otherGridControls)
        {
            Form gridForm = GridX.FindForm();
            if (gridForm == null) { return; }

            //To tell if this grid is actually losing focus, using GotFocus/LostFocus doesn't work because it gives false alarms
            //based on the activity of the member control objects.
            //Used Form.ActiveForm just now to find out if this is a new Form that opened and if so, don't check whether the user is 
            //working within the "session" of this Form. If the user has opened a new form because their focus was on "this" grid,
            //things like the multi-select cell highlight need to be removed anyway.

            bool otherFormIsActivated = Form.ActiveForm != null && Form.ActiveForm == gridForm;

            // Despite its name, otherFormIsActivated is true only when the grid's own form is the
            // active form. The grid itself counts as the working control only in that case. The
            // text box, the window button and any listed control count whenever they are the
            // form's active control.
            Control activeControl = gridForm.ActiveControl;
            GridX.IsGridWorkingControl = (activeControl == GridX && otherFormIsActivated) || 
                activeControl == TextX ||
                activeControl == WndBtn || 
                (otherGridControls != null && otherGridControls.Contains(activeControl));

            //Only intervene when the focus has moved outside of this grid or of this grid's session (editing the text, datetimepicker, window button, etc)
            if (!GridX.IsGridWorkingControl)
            {
                // Cleanup runs when the grid's form is active or when there is no multi-select. If
                // the form is not active and a multi-select exists, the selection and button are
                // left in place. WndBtn must be non-null on this path because its Visible property
                // is set.
                if (otherFormIsActivated || !GridX.HasMultiSelect)
                { 
                    GridX.TextDefault = string.Empty;
                    WndBtn.Visible = false;
                    GridX.ClearMultiSelect();
                    GridX.RepaintCurrentRowAndColumnHeaderCells();
                }
            }
        }

        /// <summary>
        /// Turns column Col into a lock indicator column. The header gets the lock picture, and a
        /// visible column is set to 20 times dpiFactor. Each data row whose text is a single space
        /// or "L" shows the lock picture; every other row has its text and picture cleared. With
        /// KillRedraw true the grid is left with Redraw off, so the caller can batch more changes
        /// before drawing.
        /// </summary>
        public static void Grd_Lck(MBGrid GridX, int Col, bool KillRedraw)
        {
            int TxtRow = 0;
            int RstRow = 0;
            int TopRow = 0;
            try
            {
                // TopRow and RowSel are saved before the loop and restored after it, so the scroll
                // position and selection end survive the per-row picture changes.
                TopRow = GridX.TopRow;
                RstRow = GridX.RowSel;
                GridX.Redraw = false;
                GridX.SetCellColumnHeaderPicture(Resources.Lock, Col);
                if (GridX.get_ColWidth(Col) > 0)
                {
                    GridX.set_ColWidth(Col, (int)(20 * GlobalConstants.dpiFactor));
                }
                TxtRow = 1;
                while (TxtRow <= GridX.Rows - 1)
                {
                    string defaultText = GridX.get_TextMatrix(TxtRow, Col);
                    if (defaultText == " " || defaultText == "L")
                    {
                        GridX.SetCellPicture(Resources.Lock, TxtRow, Col);
                    }
                    else
                    {
                        GridX.set_TextMatrix(TxtRow, Col, string.Empty);
                        GridX.SetCellPicture(null, TxtRow, Col);
                    }
                    TxtRow++;
                }
                GridX.RowSel = RstRow;
                GridX.TopRow = TopRow;
                if (!KillRedraw)
                {
                    GridX.Redraw = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller gets no failure signal.
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }
        }
        public static void Grd_Lck(MBGrid GridX, int Col)
        {
            Grd_Lck(GridX, Col, false);
        }

        /// <summary>
        /// Returns the clipboard text with every cell that reads as a color blanked, or the text
        /// unchanged when none does. A cell counts as a color when ToColorFromARGB, splitting on
        /// '|', gives a non-empty color that IsKnownColor accepts. The tab before a blanked cell is
        /// still written, so each row keeps its column count and later cells stay in their columns.
        /// Text without "255|" anywhere is returned without parsing.
        /// </summary>
        public static string RemoveARGBValuesFromClipboardText(string clipboardText)
        {
            try
            {

                if (clipboardText.Contains("255|"))
                {
                    StringBuilder trimmedClip = new StringBuilder();
                    // Rows are split on '\r' alone. Grd_Pst removes '\n' before calling, so CRLF
                    // text arrives here as CR-separated rows.
                    string[] rows = clipboardText.Split('\r');
                    bool firstRow = true;
                    bool hasColors = false;
                    foreach (string row in rows)
                    {
                        if (!firstRow)
                            trimmedClip.Append('\r');
                        bool firstCol = true;
                        string[] cols = row.Split('\t');
                        foreach (string col in cols)
                        {
                            if (!firstCol)
                                trimmedClip.Append('\t');
                            System.Drawing.Color checkIfColor = ZalriRix.ReportManager.POConvert.ToColorFromARGB(col, '|');
                            if (!checkIfColor.IsEmpty && checkIfColor.IsKnownColor)
                            {
                                hasColors = true;
                                //skip the value
                            }
                            else
                            {
                                trimmedClip.Append(col);
                            }

                            firstCol = false;
                        }
                        firstRow = false;
                    }
                    // The rebuilt string is used only when at least one color cell was found, so
                    // text that merely contains "255|" passes through untouched.
                    if (hasColors)
                        return trimmedClip.ToString();
                }
            }
            catch (Exception ex)
            {
                // On any exception the original text is returned unchanged.
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }
            return clipboardText;
        }

        /// <summary>
        /// Removes from every row the clipboard column whose 1-based position equals the position
        /// Str_Ins_Col returns for "_idnum" in the grid Tag's comma list, together with the tab in
        /// front of it. Nothing changes when that position is 1 or less, or when the first
        /// clipboard row is narrower than it. Example with idColumn 2: "A\tB\tC" becomes "A\tC".
        /// </summary>
        public static string RemoveLineIDValuesFromClipboardText(MBGrid gridX, string clipboardText)
        {
            try
            {
                int idColumn = gridX.Tag.ToString().Str_Ins_Col("_idnum", ",");
                if (idColumn > 1)//we have a line guid or ID column
                {
                    StringBuilder trimmedClip = new StringBuilder();
                    string[] rows = clipboardText.Split('\r');
                    // The column count comes from the first row only; a later row shorter than
                    // idColumn simply has nothing removed.
                    int cols = rows[0].Str_Ins_Cnt("\t") + 1;
                    if (idColumn > cols)
                        return clipboardText;//the clipboard text doesn't reach the ID column
                    bool firstRow = true;
                    foreach (string row in rows)
                    {
                        if (!firstRow)
                            trimmedClip.Append('\r');
                        bool firstCol = true;
                        string[] colArray = row.Split('\t');
                        int curCol = 0;
                        foreach (string col in colArray)
                        {
                            curCol++;
                            // The separator is skipped when curCol equals idColumn, which drops
                            // the tab that would come before the ID cell. Because idColumn is at
                            // least 2, the removed cell is never the first one, so no row starts
                            // with a stray tab.
                            if (!firstCol && curCol != idColumn)
                                trimmedClip.Append('\t');

                            //Skip the ID column of this grid if it exists.
                            if (curCol != idColumn)
                            {
                                trimmedClip.Append(col);
                            }

                            firstCol = false;
                        }
                        firstRow = false;
                    }
                    return trimmedClip.ToString();
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }
            return clipboardText;
        }

        /// <summary>
        /// Pastes clipboard text into GridX at the current cell. Whole rows are inserted when the
        /// clipboard is at least as wide as the last visible column; otherwise the text fills a
        /// block. A CopyCat object on the clipboard takes priority over plain text and is written
        /// through Grd_Put, while plain text goes through Grd_Put_From_External_Copy. Changes is
        /// set to -1 only when the paste reaches the end; every early return leaves it as it was.
        /// </summary>
        public static void Grd_Pst(MBGrid GridX, ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox TextX, ref int Changes)
        {
            string ClpTxt = string.Empty;
            int CopCol = 0; int R = 0; int BegRow = 0; int BegCol = 0; int EndRow = 0; int EndCol = 0; int AddRow = 0; int CopCnt = 0;
            string MsgXtr = string.Empty;
            string CpyTxt = string.Empty;
            bool isCopyCatClipboard = false;

            // When Grd_Edt refuses editing, drawing is turned back on and nothing is pasted.
            if (!Grd_Edt(GridX, true))
            {
                GridX.Redraw = true;
                return;
            }

            try
            {
                // Clipboard errors are swallowed by the empty catch. CpyTxt then stays empty, and
                // the paste ends at the length check below.
                System.Windows.Forms.DataObject iData = (System.Windows.Forms.DataObject)Clipboard.GetDataObject();
                if (iData != null)
                {
                    if (iData.GetDataPresent(typeof(CopyCat)))
                    {
                        CopyCat cat = iData.GetData(typeof(CopyCat)) as CopyCat;
                        if (cat != null)
                        {
                            CpyTxt = cat.Clip;
                            isCopyCatClipboard = true;
                        }
                    }
                    else if (Clipboard.ContainsText())
                    {
                        CpyTxt = Clipboard.GetText();
                    }
                }
            }
            catch { }

            if (CpyTxt.Length == 0) return;

            // Removing every '\n' turns CRLF line ends into bare '\r', the only row separator used
            // from here on.
            CpyTxt = CpyTxt.Str_Stp_Chr("\n");

            // The row count is the number of '\r' characters, plus one when the text does not end
            // with one. Example: "a\tb\rc\td\r" gives 2, and "a\tb" gives 0 + 1 = 1. The count is
            // taken before the color and ID cleanup, which both keep every row.
            CopCnt = CpyTxt.Str_Ins_Cnt("\r");
            if (CpyTxt.Substring(CpyTxt.Length - Math.Min(CpyTxt.Length, 1)) != "\r") //check for extra lineending
                CopCnt++;

            CpyTxt = RemoveARGBValuesFromClipboardText(CpyTxt);
            //When pasting ARGB values from Excel into the grid and we have cell-level colorability the PaasMBGrid
            //interprets these pasted values as actual cell colors.
            //Where cell-level colorability is turned off (keeping idnum) so that conditional formatting can be used
            //instead, we need to remove these argb values when pasting so that they can't
            //interfere with the conditional formatting.

            CpyTxt = RemoveLineIDValuesFromClipboardText(GridX, CpyTxt);
            //Interaction with the grid now uses an idnum column to track lines in the grid. This goes to and from Excel.
            //If the user copied and pasted this value into the grid, we need to clear it otherwise they will overwrite the
            //grid's idnum column with the one they pasted which will cause all sorts of 'undesired effects'.

            //Find out how many items are in the first row, if more than one row, find out how many are
            // in the copied text, if pasting into a multi-selected area.
            if (CopCnt > 1)
            {
                // With several rows, only the first row's tabs are counted; with one row, the
                // whole text is that row. A CopCnt above 1 guarantees at least one '\r', so
                // IndexOf cannot return -1 here. The count is taken after the ID column was
                // removed, so it excludes that column.
                CopCol = CpyTxt.Substring(0, Math.Min(CpyTxt.Length, CpyTxt.IndexOf("\r"))).Str_Ins_Cnt("\t") + 1;
            }
            else
            {
                CopCol = CpyTxt.Str_Ins_Cnt("\t") + 1;
            }

            // Refuses when the last target row, Row + CopCnt - 1, would pass MaxRows. Example: Row
            // 5, CopCnt 3 and MaxRows 6 give 4 + 3 = 7, which reaches MaxRows + 1 = 7, so the
            // paste stops.
            if (GridX.Row - 1 + CopCnt >= GridX.MaxRows + 1)
            {
                //We don't have enough rows in the grid to paste all of the rows
                //from the clipboard
                GridX.Redraw = true;
                MBMessageBox.mbMsgBox("Unable to paste. Pasting " + CopCnt.ToString() + " rows starting at row " + System.Convert.ToString(GridX.Row) + " will exceed the maximum number of rows (" + System.Convert.ToString(GridX.MaxRows) + ") allowed for this grid.", 64, "");
                return;
            }

            if (CopCol > GridX.Cols - 1) //causes the grid to lock up and show a blank screen
            {
                GridX.Redraw = true;
                MsgXtr = "Unable to paste. Too many columns in clipboard text!";
                MBMessageBox.mbMsgBox(MsgXtr, 64, "");
                return;
            }

            // Pastes wider than one column need the top-left header cell to read "Row". With any
            // other text there, multi-column pastes are refused while single-column pastes
            // continue.
            if (CopCol > 1 && GridX.get_TextMatrix(0, 0).Trim() != "Row")
            {
                GridX.Redraw = true;
                MBMessageBox.mbMsgBox("Unable to paste. This grid has protected cells.");
                return;
            }
            (System.Windows.Forms.Cursor.Current) = (System.Windows.Forms.Cursors.WaitCursor);
            // Whole-row mode: CopCnt blank rows are added, each AddItem passing the current row as
            // its position, and the data is written across columns 1 to Cols - 1. The capacity
            // check compares the grid's existing row count plus CopCnt against MaxRows, because
            // rows are added rather than overwritten.
            if (CopCol >= GridX.LastVisibleColumn)
            {
                // Check to see if we can add enough rows for the paste
                if (GridX.Rows - 1 + CopCnt >= (GridX.MaxRows + 1))
                {
                    // We won't be able to add enough rows for the paste without going over the MaxRows limit:
                    // Prompt the user before adding rows up to the MaxRows limit
                    GridX.Redraw = true;
                    MBMessageBox.mbMsgBox("Unable to paste. Pasting " + CopCnt.ToString() + " rows starting at row " + System.Convert.ToString(GridX.Row) + " will exceed the maximum number of rows (" + System.Convert.ToString(GridX.MaxRows) + ") allowed for this grid.", 64, "");

                    (System.Windows.Forms.Cursor.Current) = (System.Windows.Forms.Cursors.Default);
                    return;
                }

                // BegRow and EndRow capture the selection before rows are added and are swapped so
                // BegRow is the smaller. Only the single-row branch keeps these values; the
                // multi-row branch replaces them.
                BegRow = GridX.Row;
                EndRow = GridX.RowSel;
                for (R = 1; R <= CopCnt; R++)
                {
                    GridX.AddItem("", GridX.Row);
                }
                if (EndRow < BegRow)
                {
                    NumberUtilities.MBNumber.Swp_Num_Int(ref BegRow, ref EndRow);
                }

                BegCol = 1;
                EndCol = GridX.Cols - 1;
                if (CopCnt > 1)
                {
                    // Multi-row: the target is CopCnt rows starting at the current row, and RowSel
                    // is then collapsed onto BegRow.
                    BegRow = GridX.Row;
                    EndRow = GridX.Row + CopCnt - 1;
                    if (isCopyCatClipboard)
                    {
                        Grd_Put(GridX, BegRow, EndRow, BegCol, EndCol, CpyTxt);
                    }
                    else
                    {
                        Grd_Put_From_External_Copy(GridX, BegRow, EndRow, BegCol, EndCol, CpyTxt);
                    }
                    GridX.RowSel = BegRow;
                }
                else
                {
                    // One clipboard row: each row of the selection is passed as the start row with
                    // the same text, so that line is filled down the whole selection.
                    for (R = BegRow; R <= EndRow; R++)
                    {
                        if (isCopyCatClipboard)
                        {
                            Grd_Put(GridX, R, EndRow, BegCol, EndCol, CpyTxt);
                        }
                        else
                        {
                            Grd_Put_From_External_Copy(GridX, R, EndRow, BegCol, EndCol, CpyTxt);
                        }
                    }
                }
                Grd_Ren(GridX, BegRow);
            }
            else
            {
                //Not enough space in the grid, add the required rows to the bottom of the grid
                if (GridX.Row - 1 + CopCnt > GridX.Rows - 1)
                {
                    // AddRow is the number of rows below the current one (Rows - Row - 1). CopCnt
                    // - AddRow rows are added, and each AddItem call passes the current row as its
                    // position.
                    AddRow = GridX.Rows - GridX.Row - 1;
                    for (R = 1; R <= CopCnt - AddRow; R++)
                    {
                        GridX.AddItem("", GridX.Row);
                    }
                }

                //Target grid cell range to paste happens here
                if (CopCnt > 1)  //Paste starting on the current row down to the end
                {
                    // Block mode: columns run from the current column for CopCol columns, and rows
                    // run from the current row for CopCnt rows.
                    BegCol = GridX.Col;
                    EndCol = GridX.Col + CopCol - 1;
                    BegRow = GridX.Row;
                    EndRow = GridX.Row + CopCnt - 1;
                    if (isCopyCatClipboard)
                    {
                        Grd_Put(GridX, BegRow, EndRow, BegCol, EndCol, CpyTxt);
                    }
                    else
                    {
                        Grd_Put_From_External_Copy(GridX, BegRow, EndRow, BegCol, EndCol, CpyTxt);
                    }
                    Grd_Ren(GridX, BegRow);
                }
                else//Paste to selected range
                {
                    // A single clipboard row fills each selected row from the current column
                    // rightward, with the same text repeated on every row.
                    BegRow = GridX.Row;
                    EndRow = GridX.RowSel;
                    if (EndRow < BegRow)
                    {
                        NumberUtilities.MBNumber.Swp_Num_Int(ref BegRow, ref EndRow);
                    }
                    BegCol = GridX.Col;
                    EndCol = GridX.Col + CopCol - 1;
                    for (R = BegRow; R <= EndRow; R++)
                    {
                        if (isCopyCatClipboard)
                        {
                            Grd_Put(GridX, R, EndRow, BegCol, EndCol, CpyTxt);
                        }
                        else
                        {
                            Grd_Put_From_External_Copy(GridX, R, EndRow, BegCol, EndCol, CpyTxt);
                        }
                    }
                    // For a single-cell paste the in-cell editor is refreshed: TextDefault is
                    // cleared, DispText runs, and TextX gets the grid's new text in a regular
                    // font.
                    if (BegRow == EndRow && BegCol == EndCol)
                    {
                        GridX.TextDefault = string.Empty;
                        GridX.DispText();
                        TextX.Font = new Font(TextX.Font, FontStyle.Regular);
                        TextX.Text = GridX.Text;
                    }
                }
            }
            // When the paste covered everything from the first visible column to the last column,
            // drawing stays suspended during the event pass below and is turned back on at the
            // end.
            if (BegCol == GridX.FirstVisibleColumn && EndCol == GridX.Cols - 1)
            {
                GridX.Redraw = false;
            }
            // Leave-cell events are raised only for single-column pastes, once per pasted row, so
            // handlers of those events run for each changed row. Multi-column pastes raise none.
            if (BegCol == EndCol)
            {
                if (BegRow != EndRow)
                {
                    GridX.TextDisplay = false;
                    GridX.RowSel = BegRow;
                    int prevRows = GridX.Rows;
                    // The leave events are raised for the current row first. Row is then moved
                    // with enter and leave suppressed, so the move itself fires nothing extra. If
                    // a handler adds rows, both row and EndRow shift by the growth in Rows, so the
                    // walk skips the added rows and still ends on the last pasted row. Example:
                    // BegRow 3, EndRow 5, and one row added while leaving row 3 moves the walk to
                    // row 5 and EndRow to 6.
                    for (int row = BegRow + 1; row <= EndRow; row += 1)
                    {
                        GridX.RaiseLeaveCellSpecial();
                        GridX.RaiseLeaveCell();
                        GridX.SuppressLeaveCell = true;
                        GridX.SuppressEnterCell = true;
                        EndRow += GridX.Rows - prevRows;
                        row += GridX.Rows - prevRows;
                        prevRows = GridX.Rows;
                        GridX.Row = row;
                        GridX.SuppressLeaveCell = false;
                        GridX.SuppressEnterCell = false;
                    }
                    // The last row reached gets its leave events here because the loop raises them
                    // only before moving on. Row then returns to BegRow and text display is turned
                    // back on.
                    GridX.RaiseLeaveCellSpecial();
                    GridX.RaiseLeaveCell();
                    GridX.Row = BegRow;
                    GridX.TextDisplay = true;
                }
                else
                {
                    GridX.RaiseLeaveCellSpecial();
                    GridX.RaiseLeaveCell();
                }
            }
            (System.Windows.Forms.Cursor.Current) = (System.Windows.Forms.Cursors.Default);
            GridX.Redraw = true;
            Changes = -1;
        }

        /// <summary>
        /// Sorts data rows 1 to the row Fnd_Lst returns by the current column. How the cells are
        /// prepared depends on the field properties MiddleMan returns for that column's Tag entry.
        /// For related numeric fields whose cells hold more than a bare number, each cell is split,
        /// sorted by one part and rebuilt. Date fields are converted to the codebase form for
        /// sorting and back again. sortedEditableGridWithLineNum is only ever set to true here,
        /// never cleared. With one row or none, nothing is sorted and RowSel is set to 1.
        /// </summary>
        public static void Grd_Srt(MBGrid GridX, bool sortNumericColumnByAlpha, ref bool sortedEditableGridWithLineNum)
        {
            string FmtStr = string.Empty;
            string NumStr = string.Empty;
            string TxtStr = string.Empty;
            string LinTbl = string.Empty;
            int NumRow = 0;
            string[] numAX_21 = null;
            string[] txtAX_21 = null;

            var txtBD_21 = new System.Collections.Generic.Dictionary<string, string>();
            string[] linAX_21 = null;
            string[] orgLinAX_21 = null;
            bool hasLnuFld = false;

            GridX.Redraw = false;
            GridX.CellForeColor = System.Drawing.SystemColors.WindowText; //Reset color to black
            NumRow = Fnd_Lst(GridX);
            orgLinAX_21 = new string[NumRow + 1];
            int C = GridX.Cols - 1;
            // Searching from the last column down to column 1 leaves C on the "line id" column
            // when one is found. If none is found, C ends at 0 and is not used, because hasLnuFld
            // stays false.
            for (C = GridX.Cols - 1; (C > 0); C--) //For Estimating flex grids, Lineguids were added for better linewise performance, this allows for saving sorted results 
            {
                if (GridX.get_TextMatrix(0, C).ToLower() == "line id")
                {
                    hasLnuFld = true;
                    break; //found the LineGuids Column
                }
            }
            //Store the original LineNumber values of each line, before the sort takes place. 
            //This allows you to update the lines properly after the sort.
            if (hasLnuFld)
            {
                // orgLinAX_21 keeps each row's line ID before sorting. The IDs are written back to
                // the same row positions later, so they stay with positions rather than with moved
                // content.
                for (int R = 1; R <= NumRow; R++)
                {
                    orgLinAX_21[R] = GridX.get_TextMatrix(R, C); //LineGuid
                }
            }
            GridX.Row = 1;
            int Row = 1;

            if (NumRow > GridX.Row)
            {
                GridX.RowSel = NumRow;
                TxtStr = GridX.Tag.ToString();
                // The column's field name is the GridX.Col-th entry of the comma-separated Tag.
                // Dbs_Get_Prp_New turns it into the type, related field, decimal count and table
                // name used below.
                NumStr = MBString.Str_Nxt_Str(GridX.Col, ref TxtStr, ",");
                var FldPrp = MiddleMan.Dbs_Get_Prp_New(ref NumStr);
                switch (FldPrp.FldTyp)
                {
                    case "N":
                        if (FldPrp.RelFld == "")
                        {
                            GridX.Sort = 2;
                        }
                        else
                        {
                            bool SrtAlf = false;
                            // The scan stops at the first row that Str_Not_Ins flags against
                            // digits, comma and period. That row triggers splitting every row into
                            // a number part (numAX_21) and a text part (txtAX_21). Without such a
                            // row the arrays stay null and only the numeric reformat runs.
                            for (Row = 1; Row <= NumRow; Row++)
                            {
                                if (MBString.Str_Not_Ins(0, GridX.get_TextMatrix(Row, GridX.Col), "1234567890,."))
                                {
                                    numAX_21 = new string[NumRow + 1];
                                    txtAX_21 = new string[NumRow + 1];
                                    linAX_21 = new string[NumRow + 1];
                                    for (int R = 1; R <= NumRow; R++)
                                    {
                                        numAX_21[R] = GridX.get_TextMatrix(R, GridX.Col).Str_Num_Val().ToString();
                                        TxtStr = GridX.get_TextMatrix(R, GridX.Col);
                                        // Str_Nxt_Str is called for its effect on TxtStr through
                                        // ref; what remains afterward is kept as the row's text
                                        // part.
                                        MBString.Str_Nxt_Str(1, ref TxtStr, " ");
                                        txtAX_21[R] = TxtStr;
                                        // In alphabetical mode a second Str_Nxt_Str call trims
                                        // TxtStr again. The result becomes both the match key in
                                        // linAX_21 and the cell's temporary content, and SrtAlf is
                                        // set.
                                        if (sortNumericColumnByAlpha)
                                        {
                                            MBString.Str_Nxt_Str(1, ref TxtStr, " ");
                                            linAX_21[R] = TxtStr;
                                            // txtBD_21 maps each number to its text. A new number
                                            // whose text is already mapped to another number would
                                            // make the text key ambiguous. In that case rows 1 to
                                            // R-1, already rewritten, are restored to "number
                                            // text" form and the sort is abandoned with a message;
                                            // rows from R onward were not changed yet. A number
                                            // seen before is not checked again.
                                            if (!txtBD_21.ContainsKey(numAX_21[R]))
                                            {
                                                if (txtBD_21.ContainsValue(txtAX_21[R]))
                                                {
                                                    if (R > 1)
                                                    {
                                                        for (int R1 = 1; R1 < R; R1++)
                                                        {
                                                            GridX.set_TextMatrix(R1, GridX.Col, numAX_21[R1] + " " + txtAX_21[R1].Trim(), true);
                                                        }
                                                    }
                                                    GridX.Redraw = true;
                                                    MBMessageBox.mbMsgBox("Unable to sort this column alphabetically because two numbers have the same name in this column.");
                                                    return;
                                                }
                                                else
                                                {
                                                    txtBD_21.Add(numAX_21[R], txtAX_21[R]);
                                                }
                                            }
                                            GridX.set_TextMatrix(R, GridX.Col, TxtStr, true);
                                            SrtAlf = true;
                                        }
                                    }

                                    break;
                                }
                            }
                            // Numeric mode: each cell is reduced to its Str_Num_Val value, sorted
                            // with Sort = 2, then reformatted with FmtStr.
                            if (!SrtAlf)
                            {
                                for (int R = 1; R <= NumRow; R++)
                                {
                                    GridX.set_TextMatrix(R, GridX.Col, GridX.get_TextMatrix(R, GridX.Col).Str_Num_Val().ToString().Trim(), true);
                                }
                                GridX.Sort = 2;
                                // Phase and item numbers use a pattern ending in "0", so zero
                                // shows as "0"; other fields are formatted by their decimal count.
                                // Example with FldDec 2: 1234.5 becomes "1,234.50". With FldDec 0,
                                // the all-'#' pattern turns zero into an empty string.
                                if (FldPrp.RelFld == "jobphs.phsnum" || FldPrp.RelFld == "biditm.itmnum")
                                {
                                    FmtStr = "##############0";
                                }
                                else
                                {
                                    switch (FldPrp.FldDec)
                                    {
                                        case 0:
                                            FmtStr = "###############";
                                            break;
                                        case 2:
                                            FmtStr = "###,###,###,###,##0.00";
                                            break;
                                        case 3:
                                            FmtStr = "##############0.000";
                                            break;
                                        default:
                                            FmtStr = "###,###,###,###,##0." + new string('0', FldPrp.FldDec);
                                            break;
                                    }
                                }
                                for (int R = 1; R <= NumRow; R++)
                                {
                                    GridX.set_TextMatrix(R, GridX.Col, GridX.get_TextMatrix(R, GridX.Col).Str_Num_Val().ToString(FmtStr).Trim(), true);
                                    // Cells that Str_Not_Ins does not flag against "0." are
                                    // blanked, so a formatted zero such as "0.00" shows empty,
                                    // except in phase and item number columns.
                                    if (!MBString.Str_Not_Ins(0, GridX.get_TextMatrix(R, GridX.Col), "0.") && FldPrp.RelFld != "jobphs.phsnum" && FldPrp.RelFld != "biditm.itmnum")
                                    {
                                        GridX.set_TextMatrix(R, GridX.Col, string.Empty, true);
                                    }
                                }
                            }
                            else
                            {
                                GridX.Sort = 1;
                            }

                            // Rebuild pass: numAX_21 is non-null only when the split above ran.
                            // For each sorted row, the first matching source row R1 is found, by
                            // the text key in alphabetical mode or by numeric value otherwise, and
                            // its number and text are joined back. Rows sharing a value all take
                            // the first match's text.
                            if (numAX_21 != null && numAX_21.GetUpperBound(0) > 0)
                            {
                                for (int R = 1; R <= NumRow; R++)
                                {
                                    for (int R1 = 1; R1 <= NumRow; R1++)
                                    {
                                        if (SrtAlf)
                                        {
                                            if (linAX_21[R1] == GridX.get_TextMatrix(R, GridX.Col))
                                            {
                                                string TxtVal = (txtAX_21[R1].Trim().Length > 0) ? numAX_21[R1] + " " + txtAX_21[R1].Trim() : "";
                                                GridX.set_TextMatrix(R, GridX.Col, TxtVal, true);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (numAX_21[R1].Trim() == GridX.get_TextMatrix(R, GridX.Col).Str_Num_Val().ToString().Trim())
                                            {
                                                GridX.set_TextMatrix(R, GridX.Col, GridX.get_TextMatrix(R, GridX.Col).Trim() + " " + txtAX_21[R1].Trim(), true);
                                                break;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        break;
                    // Cells that MbIsDate accepts are converted with ConvertToCodebase before Sort
                    // = 1. Afterward, every cell exactly 8 characters long is converted back, so
                    // the reverse step picks cells by length alone.
                    case "D":
                        for (int R = 1; R <= NumRow; R++)
                        {
                            if (MBDate.MbIsDate(GridX.get_TextMatrix(R, GridX.Col)))
                            {
                                GridX.set_TextMatrix(R, GridX.Col, MBDate.ConvertToCodebase(GridX.get_TextMatrix(R, GridX.Col)), true);
                            }
                        }
                        GridX.Sort = 1;
                        for (int R = 1; R <= NumRow; R++)
                        {
                            if (GridX.get_TextMatrix(R, GridX.Col).Length == 8)
                            {
                                GridX.set_TextMatrix(R, GridX.Col, MBDate.ConvertFromCodeBase(GridX.get_TextMatrix(R, GridX.Col)), true);
                            }
                        }
                        break;
                    default:
                        GridX.Sort = 1;
                        break;
                }
                // Line IDs are put back by position only when all of these hold: the grid is
                // editable, a "line id" header was found, the field's table has a linnum column,
                // and KeepLineGuidsWithRowContent is off. Otherwise the IDs travel with their
                // sorted rows.
                if (!GridX.NoEditFlag && hasLnuFld && DataDefs.GetColumnsInfo(FldPrp.TblNme, false).ContainsKey("linnum") && !GridX.KeepLineGuidsWithRowContent)
                {
                    //We're sorting results! Restore the grid's Original LinNumbers.... 
                    sortedEditableGridWithLineNum = true;

                    for (int R = 1; R <= NumRow; R++)
                    {
                        GridX.set_TextMatrix(R, C, orgLinAX_21[R], true); //Restore Original LineNum values.
                    }
                }
                // After sorting, the current row goes to 1 and header row 0 is invalidated so it
                // repaints. DoEvents at the end lets pending messages run before the method
                // returns.
                Grd_Ren(GridX, 1);
                GridX.Row = 1;
                GridX.InvalidateRow(0);
            }
            else
            {
                GridX.RowSel = 1;
            }

            GridX.Redraw = true;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Formats column Col as an assembly marker column and shows or hides rows by their marker.
        /// "1" or "L" is rewritten to a single space and then treated like " ". Two spaces or "R"
        /// mark rows governed by HideLabor, which get the part-to-part picture. Hidden rows get
        /// height 0 and shown rows 20 times dpiFactor; rows with any other text get no picture and
        /// are always shown. Row, TopRow, RowSel and ColSel are saved first and restored after the
        /// pass.
        /// </summary>
        public static void Grd_Arw(MBGrid GridX, int Col, bool HideDetails, bool HideLabor, int NoRowColChg, bool KillRedraw)
        {
            string OldStr = string.Empty;
            int R = 0;
            int CurRow = 0;
            int CurRstRow = 0;
            int CurTopRow = 0;
            int CurRstCol = 0;

            try
            {
                CurRow = GridX.Row;
                CurTopRow = GridX.TopRow;
                CurRstRow = GridX.RowSel;
                CurRstCol = GridX.ColSel;
                GridX.Redraw = false;
                GridX.SetCellColumnHeaderPicture(Resources.PartToAssembly, Col);
                if (GridX.get_ColWidth(Col) > 0)
                {
                    GridX.set_ColWidth(Col, (int)(20 * GlobalConstants.dpiFactor));
                }

                R = 1;
                while (R <= GridX.Rows - 1)
                {
                    GridX.ColSel = GridX.Cols - 1;
                    OldStr = GridX.get_TextMatrix(R, Col);
                    if (GridX.get_TextMatrix(R, Col) == "1" || GridX.get_TextMatrix(R, Col) == "L")
                    {
                        GridX.set_TextMatrix(R, Col, " ");
                        if (HideDetails)
                        {
                            GridX.set_RowHeight(R, 0);
                        }
                        else
                        {
                            GridX.set_RowHeight(R, (int)(20 * GlobalConstants.dpiFactor));
                            GridX.SetCellPicture(Resources.PartToAssembly, R, Col);
                        }
                    }
                    else if (GridX.get_TextMatrix(R, Col) == " ")
                    {
                        if (HideDetails)
                        {
                            GridX.set_RowHeight(R, 0);
                        }
                        else
                        {
                            GridX.set_RowHeight(R, (int)(20 * GlobalConstants.dpiFactor));
                            GridX.SetCellPicture(Resources.PartToAssembly, R, Col);
                        }
                    }
                    else if (GridX.get_TextMatrix(R, Col) == "  " || GridX.get_TextMatrix(R, Col) == "R")
                    {
                        // A two-space or "R" row is also hidden whenever get_RowIsVisible reports
                        // the row above as not visible. Rows are processed top-down in one pass,
                        // so with HideDetails on, such a row directly below a detail row just set
                        // to height 0 can follow it.
                        if (HideLabor || (R > 1 && !GridX.get_RowIsVisible(R - 1)))
                        {
                            GridX.set_RowHeight(R, 0);
                        }
                        else
                        {
                            GridX.set_RowHeight(R, (int)(20 * GlobalConstants.dpiFactor));
                            // Writing back two spaces turns an "R" marker into the two-space form,
                            // so a later call matches it by that value.
                            GridX.set_TextMatrix(R, Col, "  ");
                            GridX.SetCellPicture(Resources.PartToPart, R, Col);
                        }
                    }
                    else
                    {
                        GridX.SetCellPicture(null, R, Col);
                        GridX.set_RowHeight(R, (int)(20 * GlobalConstants.dpiFactor));
                    }
                    R++;
                }
                // With drawing on, the saved RowSel is stepped upward until it lands on a visible
                // row, so the selection end is not left on a row just hidden.
                if (!KillRedraw)
                {
                    while (!GridX.get_RowIsVisible(CurRstRow))
                        CurRstRow--;
                }
                GridX.ColSel = CurRstCol;
                GridX.RowSel = CurRstRow;
                GridX.Row = CurRow;
                GridX.TopRow = CurTopRow;
                if (!KillRedraw)
                {
                    GridX.Redraw = true;
                }
                // RaiseRowColChange fires only when NoRowColChg is 0, the value each shorter
                // overload passes.
                if (NoRowColChg == 0)
                {
                    GridX.RaiseRowColChange();
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// The shorter overloads pass KillRedraw false so drawing resumes. The two-argument form
        /// also passes false for both hide flags, so every marked row is shown.
        /// </summary>
        public static void Grd_Arw(MBGrid GridX, int Col, bool HideDetails, bool HideLabor, int NoRowColChg)
        {
            Grd_Arw(GridX, Col, HideDetails, HideLabor, NoRowColChg, false);
        }

        /// <summary>Grd_Arw with details and labor shown.</summary>
        public static void Grd_Arw(MBGrid GridX, int Col)
        {
            Grd_Arw(GridX, Col, false, false, 0, false);
        }

        public static void Grd_Arw(MBGrid GridX, int Col, bool HideDetails, bool HideLabor)
        {
            Grd_Arw(GridX, Col, HideDetails, HideLabor, 0, false);
        } 
    }
}
