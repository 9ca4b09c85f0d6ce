/*
 * Holds estimate takeoff rows as fixed-width rows of string cells. TemplateGrid is a plain list of
 * rows tagged with a bid ID. TakeoffGrid edits rows through a cursor: PasteData and AddRow write
 * into the current Row across the column span Col through ColSel. Row numbers shown to users come
 * from DetermineVisibleRow, which gives a row's place within its run of rows that share one bid
 * item and phase. Both classes hand out each row's own column array, so changing a returned array
 * changes the grid.
 */
namespace ZalriRix.MasterBuilder.Forms.Estimating {
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TemplateGrid
    {
        public string BidID { get; private set; }
        public int Rows { get { return rowData.Count; } }

        private List<rowData> rowData = new List<rowData>();

        /// <summary>
        /// The given row becomes the first row and its column 1 value becomes BidID; the cells are
        /// copied, so later changes to the array don't reach the grid.
        /// </summary>
        public TemplateGrid(string[] columns)
        {
            this.BidID = columns[1]; // Bid Item column
            AddRow(columns);
        }

        public TemplateGrid(string id)
        {
            this.BidID = id;
        }

        internal void AddRow(string[] columns)
        {
            rowData.Add(new rowData(columns));
        }

        internal string[] GetRow(int row)
        {
            return rowData[row].GetRowData();
        }

        internal void ClearRows()
        {
            rowData = new List<rowData>();
        }


        internal string GetExportRow(int row)
        {
            return rowData[row].GetRowForExport();
        }
    }


    public class TakeoffGrid
    {
        private List<rowData> rowData = new List<rowData>();

        internal int Row { get; set; }
        internal int Col { get; set; }
        internal int ColSel { get; set; }
        internal string Tag { get; set; }

        /// <summary>
        /// Assigning any value appends one blank row; the value itself is ignored.
        /// </summary>
        internal int Rows { set { rowData.Add(new rowData()); } get { return rowData.Count; } }
        /// <summary>
        /// Needs at least one row to exist; every row has the same width of 32 cells.
        /// </summary>
        internal int Cols { get { return rowData[0].GetColumnCount(); } }

        internal string Clip { set { PasteData(value); } }

        /// <summary>
        /// Splits on tabs and writes the fields in order into Row, from Col through ColSel. The
        /// text therefore needs at least ColSel - Col + 1 fields, and any extra fields are dropped.
        /// </summary>
        private void PasteData(string data)
        {
            string[] rowData = data.Split(char.Parse("\t"));
            int idx = 0;
            for (int c = Col; c <= ColSel; c++)
            {
                set_TextMatrix(Row, c, rowData[idx++]);
            }
        }

        /// <summary>
        /// Walks back from the last row past rows with no text in any column, and returns the index
        /// of the last row that holds text. Example: with five rows where rows 3 and 4 are blank,
        /// the result is 2. Row 0 is never tested, so the result is 0 when no later row has text.
        /// </summary>
        internal int FindLastRow()
        {
            int rowCount = Rows - 1;
            if (rowCount <= 0)
            {
                return 0;
            }
            while (rowCount > 0 && rowData[rowCount] != null && rowData[rowCount].IsEmpty(false))
            {
                rowCount--;
            }
            return rowCount;
        }

        internal string get_TextMatrix(int row, int col)
        {
            return rowData[row].GetColumnData(col);
        }

        internal void set_TextMatrix(int row, int col, string text)
        {
            rowData[row].SetColumnData(col, text);
        }

        internal void RemoveItem(int row)
        {
            rowData.RemoveAt(row);
        }

        /// <summary>
        /// Inserts a blank row and widens the cursor to every column, so a non-empty data string
        /// must carry one tab-separated field per column.
        /// </summary>
        internal void AddItem(string data, int row)
        {
            Row = row;
            rowData.Insert(row, new rowData());
            Col = 0;
            ColSel = Cols - 1;

            if (data != string.Empty)
            {
                PasteData(data);
            }
        }

        internal void ClearAll()
        {
            rowData = new List<rowData>();
            rowData.Add(new rowData());
            Row = 1;
        }

        internal void GetRow(int row, out string[] values)
        {
            values = rowData[row].GetRowData();
        }

        internal Dictionary<int, string[]> GetAllRows()
        {
            var takeoffLines = new Dictionary<int, string[]>();
            for (int r = 0; r < rowData.Count; r++)
            {
                takeoffLines.Add(r, rowData[r].GetRowData());
            }
            return takeoffLines;
        }

        /// <summary>
        /// Overwrites the existing row at Row rather than adding a new one, and starts at column 1,
        /// so colData[0] is skipped.
        /// </summary>
        internal void AddRow(string[] colData)
        {
            for (int c = 1; c < colData.Length; c++)
            {
                set_TextMatrix(Row, c, colData[c]);
            }
        }

        internal void AddTemplateRow(string[] fields)
        {
            rowData.Add(new rowData(fields));
        }

        /// <summary>
        /// Finds the first row that has text past column 2 but no description in column 6. On
        /// success, row holds that row's position within its bid item and phase group, not its list
        /// index.
        /// </summary>
        internal bool IsDescriptionMissing(out string item, out string phase, out int row) {
            phase = string.Empty;
            item = string.Empty;
            row = 0;

            while (row < this.rowData.Count) {
                if (this.rowData[row].IsMissingDescription()) {
                    item = this.rowData[row].GetBidItem();
                    phase = this.rowData[row].GetPhase();
                    row = DetermineVisibleRow(row, item, phase);
                    return true;
                }

                row++;
            }

            return false;
        }

        /// <summary>
        /// Counts the row's place in the run of consecutive rows that share item and phase,
        /// counting itself as 1. Example: rows 1 to 3 share both, so for row 3 the walk passes rows
        /// 2 and 1, stops at 0, and returns 3 - 0 = 3. Row 0 is never compared.
        /// </summary>
        private int DetermineVisibleRow(int row, string item, string phase) {
            int topRow = row--;
            while ((row > 0) && (this.rowData[row].GetBidItem() == item) && (this.rowData[row].GetPhase() == phase)) {
                row--;
            }

            return topRow - row;
        }

        /// <summary>
        /// Columns 0 to 2 are ignored, so a row holding only a bid item and phase counts as blank.
        /// </summary>
        internal bool IsBlankRow(int row) {
            return this.rowData[row].IsEmpty(true);
        }

        /// <summary>
        /// The key is the numeric bid item, the numeric phase, and the row's position within its
        /// group.
        /// </summary>
        internal Tuple<decimal, decimal, decimal> GenerateRowKey(int row) {
            var item = this.rowData[row].GetBidItem();
            var phase = this.rowData[row].GetPhase();
            decimal realRow = DetermineVisibleRow(row, item, phase);
            return new Tuple<decimal, decimal, decimal>(MBString.Str_Num_Val(item), MBString.Str_Num_Val(phase), realRow);
        }

        internal void ClearRow(int row) {
            this.rowData[row].Clear();
        }
    }
}
