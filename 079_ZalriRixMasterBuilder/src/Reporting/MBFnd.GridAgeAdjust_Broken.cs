/*
 * Turns an MBGrid's visible rows and columns into tab-delimited report records for printing.
 * Init_GridPrinting first builds a header record from row 0 and stores it in
 * ReportManager.GlobalValues.RptHdr and GlobalConstants.GrdHdr. It then appends one record per
 * visible data row to GridData. When the estimated width exceeds 945, column widths come from
 * GetTextWidths, which measures cell text and pads the results through AddColumnWidthBuffer and
 * CalcBuffer; otherwise the grid's own column widths are used. The method resets and writes global
 * report state along the way, so callers read those globals after the call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// Collects printable grid records; one instance keeps adding rows across every
    /// Init_GridPrinting call made on it.
    /// </summary>
    internal class GridPrintIntializer
    {
        #region member variables

        /// <summary>
        /// Each entry is one data row's record with its cells separated by tabs; entries are only
        /// ever added, so a reused instance keeps earlier rows.
        /// </summary>
        List<string> _gridData = new List<string>();

        #endregion
        #region public properties

        /// <summary>
        /// Returns the list object itself, so callers see and can change the stored records
        /// directly.
        /// </summary>
        public List<string> GridData
        {
            get { return _gridData; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Same as the two-argument overload with printZero false, so ordinary cells end with the
        /// ",0,," flag.
        /// </summary>
        public void Init_GridPrinting(MBGrid GridX)
        {
            Init_GridPrinting(GridX, false);
        }

        /// <summary>
        /// Builds the header from row 0 and one record per visible data row. printZero changes only
        /// the trailing flag of cells whose column is not listed in msgArr. The grid's redraw is
        /// switched off and a wait cursor is shown until the end of the method.
        /// </summary>
        public void Init_GridPrinting(MBGrid GridX, bool printZero)
        {
            ReportManager.GlobalValues.RplOpt = 4;
            // Captured before GridData is cleared on the next line; later it decides whether data
            // row heights are used raw (was null) or divided by dpiFactor.
            bool isGridDataNullFromReportYN = GlobalConstants.GridData == null;
            GlobalConstants.GridData = null;

            string column = string.Empty;
            MiddleMan.FldPrp FldData = new MiddleMan.FldPrp();
            int newRow = 0;
            int Row = 0; //Grid CTL rows 
            int Col = 0; //Grid CTL def'd columns
            int bldLine = 0;
            int Bold = 0;
            int Italic = 0;
            int Underline = 0;
            string fontName = string.Empty;
            decimal fontNumeric = 0;
            System.Drawing.Color foreColor = Color.Black;
            System.Drawing.Color backColor = Color.White;
            string gridCell_fontStyleSize = string.Empty;
            string endOfLine = string.Empty;
            int ourAlignment = 0;
            int columnLeft = 0;
            decimal printWidth = 0;
            string textLabels = string.Empty;
            string rec = string.Empty;
            string msgArr = string.Empty;
            string lstWordOnLine = string.Empty;
            string saveCell_fontStyleSize = string.Empty;
            int CellHeight;
            const int excelOffset = 6;

            GridX.FindForm().Cursor = Cursors.WaitCursor;
            ReportManager.GlobalValues.RepOpt = string.Empty;
            GlobalConstants.RptFnm = string.Empty;
            ReportManager.ReportUtilities.SetReportVersion(1);
            int lastRow = GridManager.Fnd_Lst(GridX);
            int lastCol = GridManager.Fnd_Col(GridX);
            GridX.Redraw = false;
            gridCell_fontStyleSize = "Arial, 9, 0, 1, 0, " + foreColor.ToString() + "," + backColor.ToString();
            // Row is still 0 here, so the header height comes from row 0. It is raised to at least
            // 17: a height of 240 with dpiFactor 15 gives 16, which becomes 17.
            CellHeight = (int)(GridX.get_RowHeight(Row) / GlobalConstants.dpiFactor);
            if (CellHeight < 17)
            {
                CellHeight = 17;
            }
            textLabels = "2\t5\t" + CellHeight.ToString() + "\t";
            int UseThisColumnCount = 0;
            // When row headers are shown, every column loop below starts at 1 and skips column 0.
            if (GridX.RowHeadersVisible) {
                UseThisColumnCount = 1;
            } else {
                UseThisColumnCount = 0;
            }
            // Rough width estimate. With more than one column it sums the scaled widths; otherwise
            // Col is still 0, so column 0's scaled width is used, capped at 700.
            if (lastCol > 1)
            {
                for (Col = UseThisColumnCount; Col <= lastCol; Col++)
                {
                    printWidth += (int)(GridX.get_ColWidth(Col) * 1.05 / GlobalConstants.dpiFactor);
                }
            }
            else
            {
                printWidth = System.Math.Min((int)(GridX.get_ColWidth(Col) / GlobalConstants.dpiFactor), 700);
            }
            
            List<int> textWidths;
            textWidths = new List<int>();

            // Above 945, grid widths are replaced by measured text widths. The entry appended
            // afterwards is either the leftover up to 945, or 0 together with a warning. It sits
            // at index lastCol, past anything the column loops read.
            if (printWidth > 945)
            {
                textWidths = GetTextWidths(GridX, lastRow, lastCol);
                printWidth = 0;
                foreach (int currentWidth in textWidths)
                    printWidth += currentWidth;

                // For example, a measured total of 900 appends 45. A total of 1000 appends 0 and
                // shows the message, but the records are still built.
                if (printWidth < 946)
                {
                    int buffer = 945 - (int)printWidth;
                    textWidths.Add(buffer);
                }
                else
                {
                    textWidths.Add(0);
                    MBMessageBox.mbMsgBox("The contents of the grid will not fit on a printed page. Try going back to the grid and hiding empty columns or making wider columns more narrow and try again.");
                }
            }

            printWidth = 0;
            for (Col = UseThisColumnCount; Col <= lastCol; Col++)
            {
                if (GridX.get_ColWidth(Col) > 0)
                {
                    ourAlignment = GetColumnAlignment(GridX, Col, ref columnLeft, excelOffset);

                    int colWidth;
                    // textWidths starts at grid column 1, so column Col reads index Col-1; column
                    // 0 always uses its grid width.
                    if (textWidths.Count > 0 && Col > 0)
                        colWidth = textWidths[Col - 1];
                    else
                        colWidth = GridX.get_ColWidth(Col);

                    // For example, colWidth 1500 with dpiFactor 15 gives 1500*1.05/15 = 105.
                    // columnLeft then advances by 109, leaving a gap of 4.
                    int outWidth = (int)(colWidth * 1.05 / GlobalConstants.dpiFactor);

                    textLabels = textLabels + "1," + newRow.ToString() + "," + columnLeft.ToString() + "," + outWidth.ToString() + ",270," + ourAlignment.ToString() + "\t" + gridCell_fontStyleSize + "\t" + GridX.get_TextMatrix(Row, Col) + "  \t0,,0,,\t";
                    // printWidth now sums unscaled colWidth values, or is recomputed from the grid
                    // and capped at 700 when there is a single column. It decides the orientation
                    // below.
                    if (lastCol > 1)
                    {
                        printWidth += colWidth;
                    }
                    else
                    {
                        printWidth = System.Math.Min((int)(GridX.get_ColWidth(Col) / GlobalConstants.dpiFactor), 700);
                    }
                    // Only the first header cell carries the style string; later header cells get
                    // an empty style field.
                    gridCell_fontStyleSize = "";
                    columnLeft += outWidth + 4;
                }
            }
            ReportManager.GlobalValues.RepSel = string.Empty;
            // The header is a fixed leading line, the row 0 cell record and a fixed trailing line,
            // joined by CrtLnf.
            ReportManager.GlobalValues.RptHdr = "1\t5\t 16\t 3,13,1,741,13, 0\tArial, 1, 0, 0, 0, 0, 16777215\t\t 0,, 0,, 0\t" + ReportManager.GlobalValues.CrtLnf + textLabels;
            ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.RptHdr + ReportManager.GlobalValues.CrtLnf + "3\t5\t 16\t 3,10,1,741,10, 0\tArial, 1, 0, 0, 0, 0, 16777215\t\t 0,, 0,, 0\t" + ReportManager.GlobalValues.CrtLnf;

            GlobalConstants.GrdOrt = 0;
            // Above 720, GrdOrt becomes -1 and ",741," becomes ",948,". Replace changes every
            // match, so both fixed header lines are affected.
            if (printWidth > 720)
            {
                GlobalConstants.GrdOrt = -1;
                ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.RptHdr.Replace(",741,", ",948,");
            }
            GlobalConstants.GrdHdr = ReportManager.GlobalValues.RptHdr;
            // The lowered Tag is treated as a comma-separated field list. Str_Nxt_Stx takes rec by
            // ref, and the loop runs until rec is empty.
            rec = GridX.Tag.ToString().ToLower();
            while (rec.Length > 0)
            {
                column = MBString.Str_Nxt_Stx(ref rec, ",");
                MiddleMan.Dbs_Get_Prp_New(ref column, ref FldData);
                // For fields of type "M", the value from Str_Ins_Col is later compared with column
                // numbers as text. It is added to the tab-delimited msgArr only if not already
                // present (IndexOf + 1 == 0 means not found), so a value such as "3" appears once.
                if ((FldData.FldTyp == "M"))
                {
                    string headers = GridX.Tag.ToString().ToLower();
                    lstWordOnLine = MBString.Str_Ins_Col(headers, column, ",").ToString().Trim();
                    if (("\t" + msgArr).IndexOf("\t" + lstWordOnLine + "\t") + 1 == 0)
                    {
                        msgArr = msgArr + lstWordOnLine + "\t";
                    }
                }
            }

            // Row 0 already went into the header, so data starts at row 1; rows with zero height
            // or that are not visible produce no record.
            for (Row = 1; Row <= lastRow; Row++)
            {
                if (isGridDataNullFromReportYN)
                {
                    CellHeight = GridX.get_RowHeight(Row);
                }
                else
                {
                    CellHeight = (int)(GridX.get_RowHeight(Row) / GlobalConstants.dpiFactor);
                }
                bool isRowVisible = GridX.get_RowIsVisible(Row);
                if (CellHeight > 0 & isRowVisible)
                {
                    bldLine = CellHeight;
                    textLabels = "1\t5\t" + bldLine.ToString() + "\t";
                    columnLeft = 0;
                    // Reset for each row, so the first cell of every row always carries its full
                    // style string.
                    saveCell_fontStyleSize = "";
                    for (Col = UseThisColumnCount; Col <= lastCol; Col++)
                    {
                        if (GridX.get_ColWidth(Col) > 0)
                        {
                            var _font = GridX.get_CellFont(Row, Col);
                            Bold = Convert.ToInt32(_font.Bold);
                            Italic = Convert.ToInt32(_font.Italic);
                            Underline = Convert.ToInt32(_font.Underline);
                            // Colours are always black on white. Only bold, italic and underline
                            // come from the cell font, each converted to 0 or 1.
                            if (GlobalConstants.QGrdLog == 0)
                            {
                                fontName = "Arial";
                                fontNumeric = 9;
                            }
                            else
                            {
                                fontName = "Courier New";
                                fontNumeric = 9;
                            }
                            gridCell_fontStyleSize = fontName + "," + fontNumeric.ToString() + "," + Italic.ToString() + "," + Bold.ToString() + "," + Underline.ToString() + "," + foreColor.ToString() + "," + backColor.ToString();
                            // A style is written only when it differs from the previous cell in
                            // the same row; repeats get an empty field. endOfLine keeps the last
                            // written style for the listed columns below.
                            if (saveCell_fontStyleSize != gridCell_fontStyleSize)
                            {
                                saveCell_fontStyleSize = gridCell_fontStyleSize;
                                endOfLine = gridCell_fontStyleSize;
                            }
                            else
                            {
                                gridCell_fontStyleSize = "";
                            }
                            ourAlignment = GetColumnAlignment(GridX, Col, ref columnLeft, excelOffset);

                            int colWidth;
                            if (textWidths.Count > 0 && Col > 0)
                                colWidth = textWidths[Col - 1];
                            else
                                colWidth = GridX.get_ColWidth(Col);

                            int outWidth = (int)(colWidth * 1.05 / GlobalConstants.dpiFactor);

                            // Columns not listed in msgArr get their text unchanged and end with
                            // ",0,,", or ",1,," when printZero is set.
                            if (("\t" + msgArr).IndexOf("\t" + Col.ToString().Trim() + "\t") == -1)
                            {
                                if (!printZero)
                                {
                                    textLabels = textLabels + "1," + newRow.ToString() + "," + columnLeft.ToString() + "," + outWidth.ToString() + "," + bldLine.ToString() + "," + ourAlignment.ToString() + "\t" + gridCell_fontStyleSize + "\t" + GridX.get_TextMatrix(Row, Col) + "  \t0,,0,,";
                                }
                                else
                                {
                                    textLabels = textLabels + "1," + newRow.ToString() + "," + columnLeft.ToString() + "," + outWidth.ToString() + "," + bldLine.ToString() + "," + ourAlignment.ToString() + "\t" + gridCell_fontStyleSize + "\t" + GridX.get_TextMatrix(Row, Col) + "  \t0,,1,,";
                                }
                            }
                            else
                            {
                                // Listed columns always carry endOfLine as their style, have
                                // CrtLnf replaced with "|", and end with 32767 instead of 0.
                                textLabels = textLabels + "1," + newRow.ToString() + "," + columnLeft.ToString() + "," + outWidth.ToString() + "," + bldLine.ToString() + "," + ourAlignment.ToString() + "\t" + endOfLine + "\t" + GridX.get_TextMatrix(Row, Col).Replace(GlobalConstants.CrtLnf, "|") + "  \t 32767,,0,,";
                            }
                            columnLeft += outWidth + 4;
                            // The record is added to GridData only after the last visible grid
                            // column.
                            if (Col < lastCol)
                            {
                                textLabels += "\t";
                            }
                            else
                            {
                                // This branch sits inside the nonzero-width check, so a row is
                                // stored only when column lastCol itself has a width above 0.
                                _gridData.Add(textLabels);
                            }
                        }
                    }
                }
            }
            // Lets pending window messages run before redraw is restored and the wait cursor set
            // at the start is removed.
            System.Windows.Forms.Application.DoEvents();
            GridX.Redraw = true;
            GridX.FindForm().Cursor = Cursors.Default;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Returns one width per column from 1 to lastCol, based on the widest text in that column
        /// and padded by AddColumnWidthBuffer.
        /// </summary>
        private List<int> GetTextWidths(MBGrid gridX, int lastRow, int lastCol)
        {
            List<int> textWidths;
            textWidths = new List<int>();

            using (Graphics graphics = gridX.FindForm().CreateGraphics())
            {
                Font eachFont = gridX.FindForm().Font;
                for (int Col = 1; Col <= lastCol; Col++)
                {
                    // Columns with zero width, or whose row 0 text contains "Notes", get 0. The
                    // others take the widest measured text in rows 0 to lastRow, capped at the
                    // grid column width.
                    if (gridX.get_ColWidth(Col) > 0 && (gridX.get_TextMatrix(0, Col).IndexOf("Notes")) == -1)
                    {
                        int width = 0;
                        for (int Row = 0; Row <= lastRow; Row++)
                        {
                            string sText = gridX.get_TextMatrix(Row, Col);
                            // The style comes from the grid's CellFontBold and CellFontItalic
                            // properties, not from the cell at Row, Col.
                            var style = gridX.CellFontBold ? FontStyle.Bold : FontStyle.Regular;
                            if (gridX.CellFontItalic)
                                style |= FontStyle.Italic;

                            eachFont = new Font(eachFont, style);
                            int thisWidth = (int)graphics.MeasureString(gridX.get_TextMatrix(Row, Col), eachFont).Width;
                            width = Math.Max(thisWidth, width);
                        }
                        textWidths.Add(Math.Min(width, gridX.get_ColWidth(Col)));
                    }
                    else
                    {
                        textWidths.Add(0);
                    }
                }
                if (eachFont != null) eachFont.Dispose();
            }
            // Padding is applied after measuring, and it does not change the number of entries.
            textWidths = AddColumnWidthBuffer(textWidths, lastCol);
            return textWidths;
        }

        /// <summary>
        /// Adds the same buffer to every width, including entries that are 0.
        /// </summary>
        private List<int> AddColumnWidthBuffer(List<int> textWidths, int lastCol)
        {
            List<int> newWidths;
            newWidths = new List<int>();

            int totalWidths = 0;
            foreach (int currentWidth in textWidths)
                totalWidths += currentWidth;

            int buffer = CalcBuffer(totalWidths, lastCol);

            foreach (int currentWidth in textWidths)
                newWidths.Add(currentWidth + buffer);

            return newWidths;
        }

        /// <summary>
        /// For example, a total of 800 with lastCol 10 gives (945-800)/10 = 14 by integer division.
        /// A total of 900 with lastCol 2 gives 22, cut to 15. A total above 945 goes negative and
        /// is raised to 0. lastCol must be nonzero.
        /// </summary>
        private int CalcBuffer(int total, int lastCol)
        {
            int buffer = (945 - total) / lastCol;

            if (buffer > 15) // centering for eye appeal
                buffer = 15;
            if (buffer < 0) // buffer cannot be negative
                buffer = 0;

            return buffer;
        }

        /// <summary>
        /// Returns 1 for alignment codes 6, 7 and 8, and 0 for every other code. For codes 0 to 2
        /// on a column after column 1 whose left neighbour has code 6, 7 or 8, it also moves the
        /// caller's columnLeft right by excelOffset.
        /// </summary>
        private int GetColumnAlignment(MBGrid gridX, int column, ref int columnLeft, int excelOffset)
        {
            switch (gridX.get_ColAlignment(column))
            {
                case 0:
                case 1:
                case 2:
                    if (column > 1)
                    {
                        if (gridX.get_ColAlignment(column - 1) == 6 ||
                            gridX.get_ColAlignment(column - 1) == 7 ||
                            gridX.get_ColAlignment(column - 1) == 8)
                        {
                            columnLeft += excelOffset;
                        }
                    }
                    return 0;
                default:
                    return 0;
                case 6:
                case 7:
                case 8:
                    return 1;
            }
        }

        #endregion
    }
}
