/*
 * Keeps a flex-grid style table model (lists of rows, each holding one cell per column, plus
 * per-column settings) and shows it through a DataGridView in virtual mode. The DataGridView holds
 * only the data rows and columns, so a model index is the view index plus FixedRows or FixedCols.
 * The view reads cell text back through CellValueNeeded. Any change to the model's shape sets
 * _viewDirty, and SyncView then rebuilds the view's columns, rows, sizes and header texts, but
 * only while Redraw is on. The current cell and selection flow both ways: SyncSelectionToView
 * pushes them to the view, and the DataGridView's events pull user moves back. The _syncingView
 * flag stops each direction from echoing the other. LeaveCell, RowColChange and EnterCell are
 * raised around every move of the current cell, whichever way it came.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Column alignment values used with MBGrid.ColAlignment and CellAlignment.
    /// </summary>
    public static class AlignmentSettingsConstants
    {
        /// <summary>
        /// The numbers go column by column: left is 0 to 2, centre is 3 to 5 and right is 6 to 8,
        /// each running top, centre, bottom. ToContentAlignment turns them into DataGridView
        /// alignments, and 9 (general) falls back to MiddleLeft there.
        /// </summary>
        public const int flexAlignLeftTop = 0;
        public const int flexAlignLeftCenter = 1;
        public const int flexAlignLeftBottom = 2;
        public const int flexAlignCenterTop = 3;
        public const int flexAlignCenterCenter = 4;
        public const int flexAlignCenterBottom = 5;
        public const int flexAlignRightTop = 6;
        public const int flexAlignRightCenter = 7;
        public const int flexAlignRightBottom = 8;
        public const int flexAlignGeneral = 9;
    }

    /// <summary>
    /// Picture type values that designers assign to MBGrid.PictureType.
    /// </summary>
    public static class PictureType
    {
        /// <summary>
        /// The grid keeps whatever number is given in its PictureType property and does nothing
        /// else with it.
        /// </summary>
        public const int BMP = 0;
        public const int Monochrome = 1;
    }

    /// <summary>
    /// The grid the forms use: a flex-grid style model (Rows/Cols with fixed header rows and columns,
    /// TextMatrix, the current cell Row/Col with the selection corner RowSel/ColSel, and per-cell
    /// colours, fonts and pictures) shown through a DataGridView in virtual mode. Fixed row 0 is shown
    /// as the column headers and fixed column 0 as the row headers.
    /// </summary>
    public class MBGrid : UserControl
    {
        #region Event delegates and constants

        /// <summary>
        /// Every event of the grid is raised with EventArgs.Empty, so handlers read Row, Col,
        /// RowSel, ColSel, MouseRow and similar properties to learn what happened.
        /// </summary>
        public delegate void ColResizeHandler(object sender, EventArgs e);
        public delegate void DblClickHandler(object sender, EventArgs e);
        public delegate void EnterCellHandler(object sender, EventArgs e);
        public delegate void LeaveCellHandler(object sender, EventArgs e);
        public delegate void LeaveCellSpecialHandler(object sender, EventArgs e);
        public delegate void RowColChangeHandler(object sender, EventArgs e);
        public delegate void MultiCellSelectionChangedHandler(object sender, EventArgs e);
        public delegate void ColumnHeaderDblClickHandler(object sender, EventArgs e);

        /// <summary>
        /// ColResize fires only after the user changes a column width. DblClick fires only for data
        /// rows, not for the column header row. LeaveCellSpecial fires only through
        /// RaiseLeaveCellSpecial.
        /// </summary>
        public event ColResizeHandler ColResize;
        public event DblClickHandler DblClick;
        public event EnterCellHandler EnterCell;
        public event LeaveCellHandler LeaveCell;
        public event LeaveCellSpecialHandler LeaveCellSpecial;
        public event RowColChangeHandler RowColChange;
        public event MultiCellSelectionChangedHandler MultiCellSelectionChanged;
        public event ColumnHeaderDblClickHandler ColumnHeaderDblClick;
        /// <summary>
        /// These fire once per call that grows or shrinks the row list (Rows, AddItem, RemoveItem,
        /// FindNextEmptyRow, FormatString), however many rows were added or removed.
        /// </summary>
        public event EventHandler RowAdded;
        public event EventHandler RowRemoved;

        /// <summary>Where the Enter key moves the cursor: 0 right, 1 down.</summary>
        public static class CursorDirectionConstants
        {
            /// <summary>
            /// These values are meant for the CursorDirection property. The grid stores that
            /// property and does not move the cursor on Enter itself.
            /// </summary>
            public const int Right = 0;
            public const int RightThenWrap = 0;
            public const int Down = 1;
        }

        public static class CursorDirectionSettings
        {
            public const int Right = 0;
            public const int Down = 1;
        }

        public static class PictureTypeConstants
        {
            public const int Color = 0;
            public const int Monochrome = 1;
            public const int Both = 2;
        }

        public static class PictureTypeSettings
        {
            public const int ColorMap = 0;
            public const int Monochrome = 1;
            public const int UncheckedBox = 2;
            public const int CheckedBox = 3;
        }

        /// <summary>Alignment type that converted designer code casts to; the grid keeps it as int.</summary>
        public struct AlignSetting
        {
            /// <summary>
            /// The explicit conversion from int and the implicit one back to int let a cast value
            /// go straight into int properties. For example, CellAlignment = (AlignSetting)4 stores
            /// 4, which ToContentAlignment shows as MiddleCenter.
            /// </summary>
            private readonly int value;
            private AlignSetting(int value) { this.value = value; }
            public static explicit operator AlignSetting(int value) { return new AlignSetting(value); }
            public static implicit operator int(AlignSetting setting) { return setting.value; }
        }

        /// <summary>Picture type that converted designer code casts to; the grid keeps it as int.</summary>
        public struct EPictureType
        {
            /// <summary>
            /// Same round trip as AlignSetting: the int goes in through the cast and comes back out
            /// unchanged.
            /// </summary>
            private readonly int value;
            private EPictureType(int value) { this.value = value; }
            public static explicit operator EPictureType(int value) { return new EPictureType(value); }
            public static implicit operator int(EPictureType pictureType) { return pictureType.value; }
        }

        /// <summary>Alignment type that converted designer code casts to; the grid keeps it as int.</summary>
        public struct GridAlignment
        {
            private readonly int value;
            private GridAlignment(int value) { this.value = value; }
            public static explicit operator GridAlignment(int value) { return new GridAlignment(value); }
            public static implicit operator int(GridAlignment setting) { return setting.value; }
        }

        /// <summary>Picture alignment type that converted designer code casts to; the grid keeps it as a ContentAlignment.</summary>
        public struct CellPictureAlignmentType
        {
            /// <summary>
            /// The number is cast unchanged to ContentAlignment, so it is read as a
            /// ContentAlignment flag value (for example 32 is MiddleCenter). It does not go through
            /// the 0 to 9 flex numbering.
            /// </summary>
            private readonly int value;
            private CellPictureAlignmentType(int value) { this.value = value; }
            public static explicit operator CellPictureAlignmentType(int value) { return new CellPictureAlignmentType(value); }
            public static implicit operator ContentAlignment(CellPictureAlignmentType setting) { return (ContentAlignment)setting.value; }
        }

        /// <summary>Picture type that converted designer code casts to; the grid keeps it as int.</summary>
        public struct GridPictureType
        {
            private readonly int value;
            private GridPictureType(int value) { this.value = value; }
            public static explicit operator GridPictureType(int value) { return new GridPictureType(value); }
            public static implicit operator int(GridPictureType setting) { return setting.value; }
        }

        public static class PictureTypes
        {
            public const int NormalBMP = 0;
            public const int Monochrome = 1;
        }

        /// <summary>Alignment values by position name (same numbers as AlignmentSettingsConstants).</summary>
        public enum AlignmentSettings
        {
            /// <summary>
            /// The names put the vertical position first, but each number means the same as in
            /// AlignmentSettingsConstants. For example, flexAlignTopCenter = 3 equals
            /// flexAlignCenterTop = 3.
            /// </summary>
            flexAlignTopLeft = 0,
            flexAlignCenterLeft = 1,
            flexAlignBottomLeft = 2,
            flexAlignTopCenter = 3,
            flexAlignCenterCenter = 4,
            flexAlignBottomCenter = 5,
            flexAlignTopRight = 6,
            flexAlignCenterRight = 7,
            flexAlignBottomRight = 8,
            flexAlignGeneral = 9
        }

        /// <summary>Columns of the bank reconciliation grid (Frm4_7_5), in the order its Tag lists the fields.</summary>
        public enum ColumnSettings
        {
            /// <summary>
            /// Numbering starts at 1 because model column 0 is the fixed row header column. This
            /// matches IdColumn, which maps Tag field i to column i + 1.
            /// </summary>
            flxRecord = 1,
            flxClr = 2,
            flxRef = 3,
            flxTrnDte = 4,
            flxPayee = 5,
            flxPayment = 6,
            flxDeposit = 7,
            flxBankFeedBankTransactionIdColumn = 8
        }

        /// <summary>The row object returned by GetRow: the row's own data slot.</summary>
        public class GridRow
        {
            /// <summary>
            /// Each RowData owns one GridRow, so a Tag stays with its row when Sort, AddItem or
            /// RemoveItem move rows around.
            /// </summary>
            public object Tag { get; set; }
        }

        #endregion

        #region Model

        /// <summary>
        /// Empty colours, a null FontName, a FontSize of 0 and an Alignment of -1 all mean
        /// "inherit". The Cell... getters and Grid_CellFormatting then fall back to the control's
        /// colours and font or to the column's alignment.
        /// </summary>
        private class CellData
        {
            public string Text = string.Empty;
            public Color BackColor = Color.Empty;
            public Color ForeColor = Color.Empty;
            public bool Bold;
            public bool Italic;
            public bool Underline;
            public bool StrikeThrough;
            public string FontName;
            public float FontSize;
            public Image Picture;
            public int Alignment = -1;
            public bool HasChangeHistory;
            public bool Overridden;
            public bool Disabled;
            public bool Unused;

            /// <summary>
            /// MemberwiseClone is shallow, so a clone shares the same Picture object with the
            /// original.
            /// </summary>
            public CellData Clone()
            {
                return (CellData)MemberwiseClone();
            }
        }

        /// <summary>
        /// Cells always holds one entry per column: NewRow fills it to _cols.Count, and the Cols
        /// setter adds or removes an entry in every row.
        /// </summary>
        private class RowData
        {
            public readonly List<CellData> Cells = new List<CellData>();
            /// <summary>
            /// A height of -1 means default (see get_RowHeight) and 0 means hidden. SyncView uses
            /// the row template height for any value of 2 or less that is not 0.
            /// </summary>
            public int Height = -1;
            public readonly GridRow Row = new GridRow();
        }

        /// <summary>
        /// Setting Visible to false keeps Width, so the column comes back at its old size.
        /// Meanwhile get_ColWidth reports 0, and the rest of the grid treats a width of 0 as
        /// hidden.
        /// </summary>
        private class ColData
        {
            public int Width = DefaultColWidth;
            public int Alignment = AlignmentSettingsConstants.flexAlignGeneral;
            public bool Visible = true;
            public bool SecurityIndicator;
            public Image HeaderPicture;
        }

        /// <summary>
        /// Both values are in pixels, the unit the DataGridView uses for widths and heights and
        /// that MeasureString returns in FormatString.
        /// </summary>
        private const int DefaultColWidth = 64;
        private const int DefaultRowHeight = 20;

        /// <summary>
        /// Both lists use model coordinates, fixed rows and columns included, so _rows[0] is the
        /// header row whenever FixedRows &gt; 0.
        /// </summary>
        private readonly List<RowData> _rows = new List<RowData>();
        private readonly List<ColData> _cols = new List<ColData>();
        private int _fixedRows = 1;
        private int _fixedCols = 1;
        /// <summary>
        /// _row and _col are the current cell and the anchor of the selection. _rowSel and _colSel
        /// are the opposite corner, which may lie above or to the left of the anchor.
        /// </summary>
        private int _row = 1;
        private int _col = 1;
        private int _rowSel = 1;
        private int _colSel = 1;
        private bool _redraw = true;
        /// <summary>
        /// _viewDirty is set whenever the DataGridView's row or column layout no longer matches the
        /// model, and SyncView clears it. _syncingView is set while the grid itself writes to the
        /// DataGridView, so the events those writes trigger are ignored instead of written back.
        /// </summary>
        private bool _viewDirty;
        private bool _syncingView;
        private string _formatString = string.Empty;
        /// <summary>
        /// These hold model coordinates of the last mouse down or move, set by UpdateMouseCell.
        /// </summary>
        private int _mouseRow;
        private int _mouseCol;
        private int _sort;
        private readonly CustomDataGridView _grid;

        #endregion

        /// <summary>
        /// The DataGridView is made read-only and cannot add, delete or reorder rows or columns
        /// itself. That keeps its data rows and columns matched one to one with the model after the
        /// FixedRows and FixedCols offsets.
        /// </summary>
        public MBGrid()
        {
            _grid = new CustomDataGridView();
            _grid.Dock = DockStyle.Fill;
            // In virtual mode the view stores no values: every displayed cell asks
            // Grid_CellValueNeeded, which reads the model.
            _grid.VirtualMode = true;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToOrderColumns = false;
            _grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.RowTemplate.Height = DefaultRowHeight;
            _grid.RowTemplate.HeaderCell = new CustomDataGridViewRowHeaderCell();
            _grid.TopLeftHeaderCell = new CustomDataGridViewTopLeftHeaderCell();

            // Formatting and painting come from the model on each draw, so a change to CellData
            // only needs the cell invalidated, not copied into the view.
            _grid.CellValueNeeded += Grid_CellValueNeeded;
            _grid.CellFormatting += Grid_CellFormatting;
            _grid.CellPainting += Grid_CellPainting;
            _grid.CurrentCellChanged += Grid_CurrentCellChanged;
            _grid.SelectionChanged += Grid_SelectionChanged;
            _grid.ColumnWidthChanged += Grid_ColumnWidthChanged;
            _grid.CellDoubleClick += Grid_CellDoubleClick;
            // Input events are forwarded as the control's own events, so forms subscribe to MBGrid
            // and never to the inner DataGridView.
            _grid.ColumnHeaderMouseDoubleClick += (s, e) => ColumnHeaderDblClick?.Invoke(this, EventArgs.Empty);
            _grid.Scroll += (s, e) => OnScroll(e);
            _grid.KeyDown += (s, e) => OnKeyDown(e);
            _grid.KeyPress += (s, e) => OnKeyPress(e);
            // The selection is read back before KeyUp and MouseUp are forwarded, so handlers
            // already see RowSel and ColSel after keyboard or drag selection.
            _grid.KeyUp += (s, e) => { UpdateSelectionFromView(); OnKeyUp(e); };
            _grid.MouseDown += Grid_MouseDown;
            // Mouse positions are shifted by the DataGridView's offset so that handlers get
            // coordinates relative to this control, not to the inner grid.
            _grid.MouseUp += (s, e) => { UpdateSelectionFromView(); OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + _grid.Left, e.Y + _grid.Top, e.Delta)); };
            _grid.MouseMove += Grid_MouseMove;
            _grid.Click += (s, e) => OnClick(e);
            _grid.DragDrop += (s, e) => OnDragDrop(e);
            _grid.DragEnter += (s, e) => OnDragEnter(e);
            _grid.DragOver += (s, e) => OnDragOver(e);
            Controls.Add(_grid);

            // Rows must be set before Cols: Rows adds rows with zero cells, then Cols adds one
            // cell to each. With the default single fixed row and column, this leaves exactly one
            // data cell.
            Rows = 2;
            Cols = 2;
        }

        #region Dimensions

        /// <summary>
        /// Shrinking drops rows from the end. The current cell and selection are clamped before the
        /// view is synced and before RowAdded or RowRemoved fire. For example, going from 2 to 5
        /// rows appends three rows and raises RowAdded once. Setting the same count raises neither
        /// event.
        /// </summary>
        public int Rows
        {
            get { return _rows.Count; }
            set
            {
                // A negative value is treated as 0 rather than thrown.
                int count = Math.Max(0, value);
                bool grew = count > _rows.Count;
                while (_rows.Count < count)
                {
                    _rows.Add(NewRow());
                }
                // This is computed after the growing loop, so a call can only ever be marked as
                // grown or as shrunk, never both.
                bool shrank = _rows.Count > count;
                if (shrank)
                {
                    _rows.RemoveRange(count, _rows.Count - count);
                }
                // The current cell must be clamped before Invalidate_View, because SyncView and
                // SyncSelectionToView index the view with _row and _col.
                ClampCurrentCell();
                Invalidate_View();
                if (grew) RowAdded?.Invoke(this, EventArgs.Empty);
                if (shrank) RowRemoved?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Columns are added and removed together with one cell in every row, so each RowData.Cells
        /// keeps the same length as _cols. No RowAdded or RowRemoved style event fires here.
        /// </summary>
        public int Cols
        {
            get { return _cols.Count; }
            set
            {
                int count = Math.Max(0, value);
                while (_cols.Count < count)
                {
                    _cols.Add(new ColData());
                    foreach (RowData r in _rows) r.Cells.Add(new CellData());
                }
                if (_cols.Count > count)
                {
                    _cols.RemoveRange(count, _cols.Count - count);
                    foreach (RowData r in _rows) r.Cells.RemoveRange(count, r.Cells.Count - count);
                }
                ClampCurrentCell();
                Invalidate_View();
            }
        }

        /// <summary>
        /// Raising FixedRows adds rows when the grid is too short. Lowering it never removes rows,
        /// only moves the header or data boundary that SyncView uses.
        /// </summary>
        public int FixedRows
        {
            get { return _fixedRows; }
            set
            {
                // Rows already holding text become data rows or fixed rows as the boundary moves;
                // their text is not moved.
                _fixedRows = Math.Max(0, value);
                if (Rows < _fixedRows) Rows = _fixedRows;
                ClampCurrentCell();
                Invalidate_View();
            }
        }

        /// <summary>
        /// Works the same way as FixedRows but for columns: model column 0 becomes the row header
        /// once FixedCols &gt; 0.
        /// </summary>
        public int FixedCols
        {
            get { return _fixedCols; }
            set
            {
                _fixedCols = Math.Max(0, value);
                if (Cols < _fixedCols) Cols = _fixedCols;
                ClampCurrentCell();
                Invalidate_View();
            }
        }

        /// <summary>
        /// Rows, AddItem and FindNextEmptyRow do not check this limit.
        /// </summary>
        public long MaxRows { get; set; }

        /// <summary>
        /// The new row gets one empty cell per existing column, which keeps the cells-per-row rule
        /// that the Cols setter maintains.
        /// </summary>
        private RowData NewRow()
        {
            RowData r = new RowData();
            for (int c = 0; c < _cols.Count; c++) r.Cells.Add(new CellData());
            return r;
        }

        /// <summary>
        /// After any change in size this pulls all four indices back into range. For example, with
        /// _row = 7 and Rows shrunk to 5, _row becomes 4. On an empty grid every index becomes 0,
        /// even though Cell(0, 0) would then throw; that is why Text and similar members first
        /// check Rows and Cols.
        /// </summary>
        private void ClampCurrentCell()
        {
            _row = Clamp(_row, Rows);
            _col = Clamp(_col, Cols);
            _rowSel = Clamp(_rowSel, Rows);
            _colSel = Clamp(_colSel, Cols);
        }

        /// <summary>
        /// Clamp(-3, 5) gives 0, Clamp(9, 5) gives 4, and any value with count 0 gives 0.
        /// </summary>
        private static int Clamp(int value, int count)
        {
            if (count == 0) return 0;
            return Math.Max(0, Math.Min(value, count - 1));
        }

        /// <summary>
        /// All cell reads and writes that go through here get a bounds check. The exception's
        /// parameter name says which coordinate was out of range.
        /// </summary>
        private CellData Cell(int row, int col)
        {
            if (row < 0 || row >= _rows.Count || col < 0 || col >= _cols.Count)
            {
                throw new ArgumentOutOfRangeException(row < 0 || row >= _rows.Count ? "row" : "col",
                    "Cell (" + row + ", " + col + ") is outside the grid of " + Rows + " rows and " + Cols + " columns.");
            }
            return _rows[row].Cells[col];
        }

        /// <summary>Cells of the selection rectangle (current cell to RowSel/ColSel), or only the current cell when FillRepeat is off.</summary>
        private IEnumerable<CellData> TargetCells()
        {
            // With FillRepeat off, only the current cell is returned, whatever the selection is.
            if (!FillRepeat)
            {
                yield return Cell(_row, _col);
                yield break;
            }
            // Min and Max make the rectangle work whichever way it was dragged. For example, _row
            // = 5 with _rowSel = 2 covers rows 2 to 5. The iterator is lazy, so cells are fetched
            // while the caller loops.
            for (int r = Math.Min(_row, _rowSel); r <= Math.Max(_row, _rowSel); r++)
                for (int c = Math.Min(_col, _colSel); c <= Math.Max(_col, _colSel); c++)
                    yield return Cell(r, c);
        }

        #endregion

        #region Text

        /// <summary>
        /// Row and column are model coordinates, so (0, c) is the header text of column c when
        /// FixedRows &gt; 0.
        /// </summary>
        public string get_TextMatrix(int row, int col)
        {
            return Cell(row, col).Text;
        }

        public void set_TextMatrix(int row, int col, string value)
        {
            // Null is stored as an empty string, so Text is never null. IsRowEmpty and GetRowGUIDs
            // call Trim on it without a check.
            Cell(row, col).Text = value ?? string.Empty;
            InvalidateCell(row, col);
        }

        /// <summary>
        /// Writes a cell. The last argument marks a write made only while the grid is rearranged
        /// (sorting), which stores the text the same way.
        /// </summary>
        public void set_TextMatrix(int row, int col, string value, bool temporary)
        {
            // The temporary flag is not used, so this overload behaves exactly like the
            // three-argument one.
            set_TextMatrix(row, col, value);
        }

        /// <summary>
        /// These overloads, the indexer and the Get/Set pair below all call the same get_TextMatrix
        /// and set_TextMatrix.
        /// </summary>
        public string TextMatrix(int row, int col) { return get_TextMatrix(row, col); }
        public void TextMatrix(int row, int col, string value) { set_TextMatrix(row, col, value); }
        public string this[int row, int col]
        {
            get { return get_TextMatrix(row, col); }
            set { set_TextMatrix(row, col, value); }
        }

        public string GetTextMatrix(int row, int col) { return get_TextMatrix(row, col); }
        public void SetTextMatrix(int row, int col, string value) { set_TextMatrix(row, col, value); }

        /// <summary>Text of the current cell; a write fills the whole selection when FillRepeat is on.</summary>
        public override string Text
        {
            // On an empty grid this returns an empty string instead of calling Cell, which would
            // throw.
            get { return Rows == 0 || Cols == 0 ? string.Empty : Cell(_row, _col).Text; }
            set
            {
                if (Rows == 0 || Cols == 0) return;
                // Every cell of TargetCells gets the same text. The whole grid is then repainted,
                // since the selection may span many cells.
                foreach (CellData c in TargetCells()) c.Text = value ?? string.Empty;
                InvalidateSelection();
            }
        }

        /// <summary>
        /// This only forwards to Text.
        /// </summary>
        public string CtlText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Text the current cell held when it became current (used to undo an edit).</summary>
        public string LastText { get; private set; } = string.Empty;

        /// <summary>Header text of the current column.</summary>
        public string ColumnHeaderText
        {
            // This always uses model row 0, which is the displayed column header only when
            // FixedRows is 1; with more fixed rows the header shows row FixedRows - 1.
            get { return FixedRows > 0 ? get_TextMatrix(0, _col) : string.Empty; }
            set
            {
                if (FixedRows > 0 && Cols > 0) set_TextMatrix(0, _col, value);
            }
        }

        /// <summary>
        /// Tab separated cells and carriage-return separated rows of the selection. A write fills the
        /// selection from its top-left cell.
        /// </summary>
        public string Clip
        {
            get
            {
                // Rows after the first are joined by '\r' and cells by '\t'. For example, a 2 by 2
                // selection holding a, b / c, d gives "a\tb\rc\td".
                StringBuilder sb = new StringBuilder();
                for (int r = Math.Min(_row, _rowSel); r <= Math.Max(_row, _rowSel) && r < Rows; r++)
                {
                    // The separator depends on the row index as well as on the buffer length, so
                    // empty cells in the first row still produce the '\r' before the second row.
                    if (sb.Length > 0 || r > Math.Min(_row, _rowSel)) sb.Append('\r');
                    for (int c = Math.Min(_col, _colSel); c <= Math.Max(_col, _colSel) && c < Cols; c++)
                    {
                        if (c > Math.Min(_col, _colSel)) sb.Append('\t');
                        sb.Append(Cell(r, c).Text);
                    }
                }
                return sb.ToString();
            }
            set
            {
                if (Rows == 0 || Cols == 0) return;
                // "\r\n" and '\n' are first turned into '\r', so text pasted with any line ending
                // splits into the same lines.
                string[] lines = (value ?? string.Empty).Replace("\r\n", "\r").Replace('\n', '\r').Split('\r');
                int top = Math.Min(_row, _rowSel), left = Math.Min(_col, _colSel);
                int bottom = Math.Max(_row, _rowSel), right = Math.Max(_col, _colSel);
                // Text never goes past the selection: extra lines and fields are dropped, and a
                // shorter text leaves the rest unchanged. For example, "x\ty\tz" pasted into a 2
                // by 2 selection writes x and y into the first row, drops z and leaves the second
                // row alone.
                for (int i = 0; i < lines.Length && top + i <= bottom; i++)
                {
                    string[] parts = lines[i].Split('\t');
                    for (int j = 0; j < parts.Length && left + j <= right; j++)
                    {
                        Cell(top + i, left + j).Text = parts[j];
                    }
                }
                InvalidateSelection();
            }
        }

        /// <summary>Adds a row holding the tab separated item, at the end or before the given row.</summary>
        public void AddItem(string item)
        {
            // An index equal to Rows means "append", which the range check in the two-argument
            // overload allows.
            AddItem(item, Rows);
        }

        public void AddItem(string item, int index)
        {
            if (index < 0 || index > Rows) throw new ArgumentOutOfRangeException("index");
            RowData r = NewRow();
            // The fields start at model column 0. With one fixed column, "\tA\tB" leaves the row
            // header empty and puts A and B in the first two data columns. Fields beyond Cols are
            // dropped.
            string[] parts = (item ?? string.Empty).Split('\t');
            for (int c = 0; c < parts.Length && c < Cols; c++) r.Cells[c].Text = parts[c];
            _rows.Insert(index, r);
            // This only keeps indices in range. _row is not shifted, so after an insert above the
            // current row it points to whatever row now sits at that index.
            ClampCurrentCell();
            Invalidate_View();
            RowAdded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Adds a row before the row given as a boxed number.</summary>
        public void AddItem(string item, object index)
        {
            // Convert.ToInt32 accepts any convertible box, such as a short, a double or a numeric
            // string. A value that cannot be converted throws before any row is added.
            AddItem(item, Convert.ToInt32(index));
        }

        public void RemoveItem(int index)
        {
            // As with AddItem, _row is not shifted, so removing a row above the current row makes
            // the current index point to the next row down.
            if (index < 0 || index >= Rows) throw new ArgumentOutOfRangeException("index");
            _rows.RemoveAt(index);
            ClampCurrentCell();
            Invalidate_View();
            RowRemoved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// There is no bounds check here. List indexing throws ArgumentOutOfRangeException for a
        /// row outside 0 to Rows - 1.
        /// </summary>
        public GridRow GetRow(int row)
        {
            return _rows[row].Row;
        }

        /// <summary>
        /// Column layout string: "&lt;Left|^Centre|&gt;Right" gives the columns, their header texts and
        /// alignments; an optional ";row1|row2" part gives the row header texts.
        /// </summary>
        public string FormatString
        {
            get { return _formatString; }
            set
            {
                // An empty value is stored and returns at once, so it leaves the existing columns,
                // widths and headers as they are.
                _formatString = value ?? string.Empty;
                if (_formatString.Length == 0) return;
                string colPart = _formatString;
                string rowPart = null;
                // Everything after the first ';' is the row part. A string made only of ";a|b"
                // changes row headers but not the columns.
                int semi = _formatString.IndexOf(';');
                if (semi >= 0)
                {
                    colPart = _formatString.Substring(0, semi);
                    rowPart = _formatString.Substring(semi + 1);
                }
                if (colPart.Length > 0)
                {
                    // For example, "<Name|^Qty|>Amount" makes 3 columns with alignments 1, 4 and 7
                    // and header texts Name, Qty and Amount. It reshapes the grid to exactly that
                    // many columns, removing any extra ones.
                    string[] heads = colPart.Split('|');
                    Cols = heads.Length;
                    // CreateGraphics makes the control create its window handle if it has none
                    // yet, so setting FormatString before the form is shown still gives measured
                    // widths.
                    using (Graphics g = CreateGraphics())
                    {
                        for (int c = 0; c < heads.Length; c++)
                        {
                            string h = heads[c];
                            int align = AlignmentSettingsConstants.flexAlignLeftCenter;
                            // Only the first character is checked as a prefix. A header with no
                            // prefix, or with '<', is left-aligned.
                            if (h.StartsWith("<")) { h = h.Substring(1); }
                            else if (h.StartsWith("^")) { h = h.Substring(1); align = AlignmentSettingsConstants.flexAlignCenterCenter; }
                            else if (h.StartsWith(">")) { h = h.Substring(1); align = AlignmentSettingsConstants.flexAlignRightCenter; }
                            _cols[c].Alignment = align;
                            // The text goes into model row 0, which is the displayed header only
                            // when FixedRows is 1.
                            if (FixedRows > 0 && Rows > 0) _rows[0].Cells[c].Text = h;
                            // The width is the measured text width in the control's font plus 8
                            // pixels of padding. An empty header is measured as a single space, so
                            // the column does not shrink to the padding alone.
                            _cols[c].Width = (int)Math.Ceiling(g.MeasureString(h.Length == 0 ? " " : h, Font).Width) + 8;
                        }
                    }
                }
                // The first entry of the row part lands in row 0, the top-left corner cell, so
                // data row headers start with the second entry. Rows are added when the list is
                // longer than the grid, but never removed.
                if (rowPart != null && FixedCols > 0)
                {
                    string[] heads = rowPart.Split('|');
                    if (Rows < heads.Length) Rows = heads.Length;
                    for (int r = 0; r < heads.Length; r++) _rows[r].Cells[0].Text = heads[r];
                }
                Invalidate_View();
            }
        }

        /// <summary>Writes the row number into the row header column from startRow down.</summary>
        public void RenumberRowHeaders(int startRow)
        {
            if (FixedCols == 0) return;
            // Numbering starts at 1 on the first data row. With FixedRows 1, row 1 shows "1" and
            // row 5 shows "5". A startRow inside the fixed rows is raised to FixedRows.
            for (int r = Math.Max(startRow, FixedRows); r < Rows; r++)
            {
                _rows[r].Cells[0].Text = (r - FixedRows + 1).ToString(CultureInfo.InvariantCulture);
            }
            Invalidate_View();
        }

        /// <summary>Shows the current cell's text again (after an editor over it was hidden).</summary>
        public void DispText()
        {
            // This only repaints the cell; the text itself is always read from the model.
            InvalidateCell(_row, _col);
        }

        #endregion

        #region Current cell and selection

        public int Row
        {
            get { return _row; }
            // The designers set -1 for no row chosen: the current cell stays.
            set { if (value != -1) MoveTo(value, _col); }
        }

        /// <summary>
        /// Any other value goes to MoveTo, which throws when it is out of range. Setting Col also
        /// collapses the selection onto the new cell.
        /// </summary>
        public int Col
        {
            get { return _col; }
            // The designers set -1 for no column chosen: the current cell stays.
            set { if (value != -1) MoveTo(_row, value); }
        }

        public int RowSel
        {
            get { return _rowSel; }
            set
            {
                // Out-of-range values are clamped, not thrown, and no LeaveCell or EnterCell is
                // raised. Setting Row or Col collapses the selection, so they must be set before
                // RowSel and ColSel.
                _rowSel = Clamp(value, Rows);
                SyncSelectionToView();
            }
        }

        public int ColSel
        {
            get { return _colSel; }
            set
            {
                _colSel = Clamp(value, Cols);
                SyncSelectionToView();
            }
        }

        /// <summary>
        /// These mute only the LeaveCell and EnterCell raised by moves of the current cell.
        /// RaiseLeaveCell and RowColChange are not affected.
        /// </summary>
        public bool SuppressEnterCell { get; set; }
        public bool SuppressLeaveCell { get; set; }

        /// <summary>
        /// Moves the current cell; the selection collapses onto it. LeaveCell is raised before and
        /// RowColChange and EnterCell after the move, when the cell changes.
        /// </summary>
        private void MoveTo(int row, int col)
        {
            // Rows == 0 lets row 0 pass, so an empty grid can still be given Row = 0. Fixed rows
            // and columns are valid targets.
            if (row < 0 || (row >= Rows && Rows > 0)) throw new ArgumentOutOfRangeException("Row", "Row " + row + " is outside the grid of " + Rows + " rows.");
            if (col < 0 || (col >= Cols && Cols > 0)) throw new ArgumentOutOfRangeException("Col", "Col " + col + " is outside the grid of " + Cols + " columns.");
            bool changed = row != _row || col != _col;
            // LeaveCell fires while Row and Col still name the old cell, so a handler can read or
            // validate the cell being left.
            if (changed && !SuppressLeaveCell) LeaveCell?.Invoke(this, EventArgs.Empty);
            _row = row;
            _col = col;
            _rowSel = row;
            _colSel = col;
            // Setting the same cell again still collapses the selection and syncs it to the view,
            // but it raises no events and keeps LastText.
            if (changed)
            {
                LastText = Rows > 0 && Cols > 0 ? Cell(row, col).Text : string.Empty;
            }
            // The view is updated before RowColChange and EnterCell fire, so handlers see the
            // DataGridView already on the new cell.
            SyncSelectionToView();
            if (changed)
            {
                RowColChange?.Invoke(this, EventArgs.Empty);
                if (!SuppressEnterCell) EnterCell?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These raise the events directly, without the Suppress flags and without moving anything.
        /// </summary>
        public void RaiseLeaveCell() { LeaveCell?.Invoke(this, EventArgs.Empty); }
        public void RaiseLeaveCellSpecial() { LeaveCellSpecial?.Invoke(this, EventArgs.Empty); }
        public void RaiseRowColChange() { RowColChange?.Invoke(this, EventArgs.Empty); }

        /// <summary>
        /// This is true for any selection bigger than one cell, in either direction.
        /// </summary>
        public bool HasMultiSelect
        {
            get { return _row != _rowSel || _col != _colSel; }
        }

        /// <summary>
        /// True only when the selection spans several columns of the current row.
        /// </summary>
        public bool HasMultiSelectOnSingleRow()
        {
            return _row == _rowSel && _col != _colSel;
        }

        /// <summary>
        /// Collapsing the selection raises no events; only the view's highlight changes.
        /// </summary>
        public void ClearMultiSelect()
        {
            _rowSel = _row;
            _colSel = _col;
            SyncSelectionToView();
        }

        /// <summary>Selects the visible cells of the current row.</summary>
        public void HighlightRow_Special()
        {
            // A grid without visible data columns, or a current row inside the fixed rows, is left
            // unchanged.
            int first = FirstVisibleColumn, last = LastVisibleColumn;
            if (first < 0 || _row < FixedRows) return;
            // _col is changed directly, bypassing MoveTo, so no LeaveCell, RowColChange or
            // EnterCell is raised and LastText keeps its old value.
            _col = first;
            _colSel = last;
            _rowSel = _row;
            SyncSelectionToView();
        }

        /// <summary>
        /// _mouseDown is set on every mouse down and is cleared only here. Grid_CurrentCellChanged
        /// reads it to tell a drag selection apart from a click.
        /// </summary>
        public void ClearMouseDownFlag()
        {
            _mouseDown = false;
        }

        private bool _mouseDown;

        /// <summary>
        /// Both values are model indices from the last mouse down or move. A column header hit
        /// gives row 0, a row header hit gives column 0, and anything outside the cells gives -1.
        /// </summary>
        public int MouseRow { get { return _mouseRow; } }
        public int MouseCol { get { return _mouseCol; } }

        /// <summary>Sum (and optionally count and average) of the numbers in the selected visible cells.</summary>
        public string GetTextForSumOfSelectedCells()
        {
            // Without count and average, only the sum is returned.
            return GetTextForSumOfSelectedCells(false);
        }

        public string GetTextForSumOfSelectedCells(bool includeCountAndAverage)
        {
            int count = 0;
            decimal sum = 0;
            for (int r = Math.Min(_row, _rowSel); r <= Math.Max(_row, _rowSel); r++)
            {
                // Fixed rows and hidden rows (height 0) are skipped, so a selection that covers
                // headers or collapsed rows adds only visible data.
                if (r < FixedRows || !get_RowIsVisible(r)) continue;
                for (int c = Math.Min(_col, _colSel); c <= Math.Max(_col, _colSel); c++)
                {
                    // Fixed columns and hidden or zero-width columns are skipped in the same way.
                    if (c < FixedCols || !GetColumnVisible(c) || _cols[c].Width <= 0) continue;
                    decimal d;
                    // The text is parsed with the current culture. Cells that fail to parse are
                    // neither summed nor counted.
                    if (decimal.TryParse(Cell(r, c).Text, out d))
                    {
                        sum += d;
                        count++;
                    }
                }
            }
            // At least two numbers and a non-zero total are needed; otherwise the result is empty.
            // For example, 10, 20 and "x" give count 2 and sum 30, so "Sum: 30.00". A single
            // number or a total of exactly 0 gives "".
            if (count > 1 && sum != 0)
            {
                if (includeCountAndAverage)
                {
                    // With the same cells this gives "Average: 15     Count: 2     Sum: 30.00".
                    // The average shows up to four decimals. The sum always shows two decimals and
                    // can show up to six.
                    return "Average: " + (sum / count).ToString("###,###,###,##0.####")
                        + "     Count: " + count.ToString()
                        + "     Sum: " + sum.ToString("###,###,###,##0.00####");
                }
                return "Sum: " + sum.ToString("###,###,###,##0.00####");
            }
            return string.Empty;
        }

        #endregion

        #region Cell formatting (current cell or selection)

        /// <summary>
        /// With true (the default), the Cell... setters and Text write to the whole selection
        /// rectangle. With false, they write to the current cell only.
        /// </summary>
        public bool FillRepeat { get; set; } = true;

        public Color CellBackColor
        {
            // An empty stored colour falls back to the control's BackColor. Setting Color.Empty
            // makes the cells inherit again.
            get { Color c = Cell(_row, _col).BackColor; return c.IsEmpty ? BackColor : c; }
            // All setters of this kind write first and then repaint once for the whole selection.
            set { foreach (CellData c in TargetCells()) c.BackColor = value; InvalidateSelection(); }
        }

        public Color CellForeColor
        {
            get { Color c = Cell(_row, _col).ForeColor; return c.IsEmpty ? ForeColor : c; }
            set { foreach (CellData c in TargetCells()) c.ForeColor = value; InvalidateSelection(); }
        }

        public bool CellFontBold
        {
            get { return Cell(_row, _col).Bold; }
            set { foreach (CellData c in TargetCells()) c.Bold = value; InvalidateSelection(); }
        }

        public bool CellFontItalic
        {
            get { return Cell(_row, _col).Italic; }
            set { foreach (CellData c in TargetCells()) c.Italic = value; InvalidateSelection(); }
        }

        public bool CellFontUnderline
        {
            get { return Cell(_row, _col).Underline; }
            set { foreach (CellData c in TargetCells()) c.Underline = value; InvalidateSelection(); }
        }

        public bool CellFontStrikeThrough
        {
            get { return Cell(_row, _col).StrikeThrough; }
            set { foreach (CellData c in TargetCells()) c.StrikeThrough = value; InvalidateSelection(); }
        }

        /// <summary>
        /// Setting null brings the cells back to the control's font name.
        /// </summary>
        public string CellFontName
        {
            get { return Cell(_row, _col).FontName ?? Font.Name; }
            set { foreach (CellData c in TargetCells()) c.FontName = value; InvalidateSelection(); }
        }

        public float CellFontSize
        {
            // A size of 0 or less means "use the control font's size".
            get { float s = Cell(_row, _col).FontSize; return s > 0 ? s : Font.Size; }
            set { foreach (CellData c in TargetCells()) c.FontSize = value; InvalidateSelection(); }
        }

        /// <summary>
        /// Both values are stored only; get_CellFont does not use them.
        /// </summary>
        public float CellFontWidth { get; set; }
        public float FontWidth { get; set; }

        public int CellAlignment
        {
            // -1 means the cell has no alignment of its own, so the column's alignment is
            // reported.
            get { int a = Cell(_row, _col).Alignment; return a < 0 ? _cols[_col].Alignment : a; }
            set { foreach (CellData c in TargetCells()) c.Alignment = value; InvalidateSelection(); }
        }

        public Image CellPicture
        {
            get { return Cell(_row, _col).Picture; }
            // On an empty grid the setter does nothing rather than throwing.
            set { if (Rows == 0 || Cols == 0) return; foreach (CellData c in TargetCells()) c.Picture = value; InvalidateSelection(); }
        }

        /// <summary>
        /// Grid_CellPainting always draws pictures at the right edge and centred vertically,
        /// whatever this value is.
        /// </summary>
        public ContentAlignment CellPictureAlignment { get; set; }
        public Image CellHeaderPicture { get; set; }

        /// <summary>
        /// Only the named cell changes; FillRepeat and the selection play no part.
        /// </summary>
        public void SetCellPicture(Image picture, int row, int col)
        {
            Cell(row, col).Picture = picture;
            InvalidateCell(row, col);
        }

        /// <summary>Sets a cell picture; with keepText false the cell text is cleared so only the picture shows.</summary>
        public void SetCellPicture(Image picture, int row, int col, bool keepText)
        {
            Cell(row, col).Picture = picture;
            // The text is cleared after the picture is set, so a picture that comes with keepText
            // false replaces the text.
            if (!keepText) Cell(row, col).Text = string.Empty;
            InvalidateCell(row, col);
        }

        /// <summary>
        /// col is a model index. Grid_CellPainting draws header pictures only for data columns, so
        /// a picture on a fixed column is stored but not shown.
        /// </summary>
        public void SetCellColumnHeaderPicture(Image picture, int col)
        {
            _cols[col].HeaderPicture = picture;
            Invalidate_View();
        }

        /// <summary>Background colour of one cell.</summary>
        public void SetColor(int row, int col, Color color)
        {
            // Only one cell changes and FillRepeat is ignored. Color.Empty returns it to the
            // inherited colour.
            Cell(row, col).BackColor = color;
            InvalidateCell(row, col);
        }

        public Font get_CellFont(int row, int col)
        {
            CellData cd = Cell(row, col);
            // The style is built from the four flags. For example, Bold plus Underline gives
            // FontStyle.Bold | FontStyle.Underline.
            FontStyle style = FontStyle.Regular;
            if (cd.Bold) style |= FontStyle.Bold;
            if (cd.Italic) style |= FontStyle.Italic;
            if (cd.Underline) style |= FontStyle.Underline;
            if (cd.StrikeThrough) style |= FontStyle.Strikeout;
            string name = cd.FontName ?? Font.Name;
            float size = cd.FontSize > 0 ? cd.FontSize : Font.Size;
            // When nothing differs from the control font, that same Font object is returned. Any
            // difference creates a new Font on each call. A cell with no flags still gets Regular
            // style, even if the control's font is bold.
            if (style == Font.Style && name == Font.Name && size == Font.Size) return Font;
            return new Font(name, size, style);
        }

        /// <summary>
        /// These always cover the whole selection rectangle, whatever FillRepeat is set to.
        /// </summary>
        public void SetSelectedCellsFontBold(bool value) { ForEachSelected(c => c.Bold = value); }
        public void SetSelectedCellsFontItalic(bool value) { ForEachSelected(c => c.Italic = value); }
        public void SetSelectedCellsFontUnderline(bool value) { ForEachSelected(c => c.Underline = value); }

        private void ForEachSelected(Action<CellData> action)
        {
            // The rectangle includes fixed cells when the selection reaches them, since there is
            // no FixedRows or FixedCols check.
            for (int r = Math.Min(_row, _rowSel); r <= Math.Max(_row, _rowSel); r++)
                for (int c = Math.Min(_col, _colSel); c <= Math.Max(_col, _colSel); c++)
                    action(Cell(r, c));
            InvalidateSelection();
        }

        /// <summary>
        /// The colour only shows while IsShowingChangeHistory is true; see Grid_CellFormatting.
        /// </summary>
        public bool CurrentCellHasChangeHistory
        {
            get { return Cell(_row, _col).HasChangeHistory; }
            set { Cell(_row, _col).HasChangeHistory = value; InvalidateCell(_row, _col); }
        }

        /// <summary>
        /// This clears every cell's flag and also turns the display off.
        /// </summary>
        public void ClearChangeHistory()
        {
            foreach (RowData r in _rows)
                foreach (CellData c in r.Cells) c.HasChangeHistory = false;
            IsShowingChangeHistory = false;
            Invalidate_View();
        }

        public bool IsShowingChangeHistory { get; set; }

        /// <summary>
        /// On an empty grid this reads false and the write is ignored. Nothing is repainted,
        /// because the flag does not affect drawing.
        /// </summary>
        public bool CurrentCellOverridden
        {
            get { return Rows > 0 && Cols > 0 && Cell(_row, _col).Overridden; }
            set { if (Rows > 0 && Cols > 0) Cell(_row, _col).Overridden = value; }
        }

        public bool CurrentCellEnabled
        {
            // On an empty grid this reads enabled. A disabled cell is drawn in grey text by
            // Grid_CellFormatting.
            get { return Rows == 0 || Cols == 0 || !Cell(_row, _col).Disabled; }
            set { if (Rows > 0 && Cols > 0) { Cell(_row, _col).Disabled = !value; InvalidateCell(_row, _col); } }
        }

        /// <summary>Marks a cell as not used: it is drawn in the fixed colour.</summary>
        public void SetCellUnused(int row, int col, bool unused)
        {
            // Grid_CellFormatting gives Unused priority over the cell's own colour and over the
            // change history colour.
            Cell(row, col).Unused = unused;
            InvalidateCell(row, col);
        }

        #endregion

        #region Columns and rows

        public int get_ColWidth(int col)
        {
            ColData c = _cols[col];
            // A hidden column reports 0 but keeps its stored Width. Callers throughout use a width
            // of 0 to mean "not visible".
            return c.Visible ? c.Width : 0;
        }

        public void set_ColWidth(int col, int width)
        {
            // A width of 0 hides the column at the next SyncView. Negative widths are treated as
            // 0.
            _cols[col].Width = Math.Max(0, width);
            Invalidate_View();
        }

        public int get_ColAlignment(int col) { return _cols[col].Alignment; }

        public void set_ColAlignment(int col, int alignment)
        {
            _cols[col].Alignment = alignment;
            Invalidate_View();
        }

        /// <summary>
        /// Out-of-range indices return false instead of throwing. The check looks at the Visible
        /// flag only, not at a width of 0.
        /// </summary>
        public bool GetColumnVisible(int col) { return col >= 0 && col < Cols && _cols[col].Visible; }

        public void SetColumnVisible(int col, bool visible)
        {
            _cols[col].Visible = visible;
            Invalidate_View();
        }

        /// <summary>
        /// Only data columns with a width above 0 are counted, so both hidden and zero-width
        /// columns are left out.
        /// </summary>
        public int GetVisibleColumnCount()
        {
            int n = 0;
            for (int c = FixedCols; c < Cols; c++) if (get_ColWidth(c) > 0) n++;
            return n;
        }

        /// <summary>
        /// Gives -1 when no data column is visible. HighlightRow_Special and ResetScrollBarsToZero
        /// check for that.
        /// </summary>
        public int FirstVisibleColumn
        {
            get
            {
                for (int c = FixedCols; c < Cols; c++) if (get_ColWidth(c) > 0) return c;
                return -1;
            }
        }

        public int LastVisibleColumn
        {
            get
            {
                for (int c = Cols - 1; c >= FixedCols; c--) if (get_ColWidth(c) > 0) return c;
                return -1;
            }
        }

        /// <summary>
        /// -1 means the default height, which is the larger of RowHeightMin and 20. For example,
        /// RowHeightMin 25 gives 25. SyncView ignores RowHeightMin and sizes default rows by the
        /// row template instead.
        /// </summary>
        public int get_RowHeight(int row)
        {
            int h = _rows[row].Height;
            return h < 0 ? Math.Max(RowHeightMin, DefaultRowHeight) : h;
        }

        public void set_RowHeight(int row, int height)
        {
            // A height of 0 hides the row. Heights of 1 or 2 are shown at the template height by
            // SyncView.
            _rows[row].Height = Math.Max(0, height);
            Invalidate_View();
        }

        /// <summary>
        /// Out-of-range rows report false instead of throwing.
        /// </summary>
        public bool get_RowIsVisible(int row)
        {
            return row >= 0 && row < Rows && get_RowHeight(row) > 0;
        }

        /// <summary>
        /// This is read only by get_RowHeight for rows that have no height of their own.
        /// </summary>
        public int RowHeightMin { get; set; }

        public bool IsRowEmpty(int row)
        {
            // Fixed columns are not checked, and text made only of whitespace counts as empty. A
            // row outside the grid throws from Cell.
            for (int c = FixedCols; c < Cols; c++)
                if (Cell(row, c).Text.Trim().Length > 0) return false;
            return true;
        }

        /// <summary>First empty row at or below the given row, adding a row when none is left.</summary>
        public int FindNextEmptyRow(int row)
        {
            // The search starts no higher than the first data row. When every row below is filled,
            // one row is appended, RowAdded fires and the new index is returned. For example, 4
            // rows with rows 1 to 3 filled give Rows = 5 and the result 4.
            for (int r = Math.Max(row, FixedRows); r < Rows; r++)
                if (IsRowEmpty(r)) return r;
            Rows = Rows + 1;
            return Rows - 1;
        }

        /// <summary>Column holding the record ids: the grid's Tag field list entry ending in "_idnum".</summary>
        private int IdColumn()
        {
            // Tag is read as a comma-separated list of field names, one for each data column.
            if (Tag == null) return -1;
            string[] fields = Tag.ToString().Split(',');
            for (int i = 0; i < fields.Length; i++)
            {
                string f = fields[i].Trim();
                // The suffix check ignores case. Field i maps to column i + 1, because column 0
                // holds the row headers. For example, a Tag of "name, amount, line_idnum" gives
                // column 3.
                if (f.Length >= 6 && f.Substring(f.Length - 6).ToLower() == "_idnum") return i + 1;
            }
            return -1;
        }

        /// <summary>
        /// The row ids by row number, from the header row (no id) to the last row that holds one, as
        /// DBFunctions.SaveGrid reads them: rows 1 to Count - 1 are updated under their ids.
        /// </summary>
        public List<string> GetGUIDs()
        {
            // The list index is the row number. Rows without an id hold "" and entry 0 is always
            // "", because the search starts at FixedRows. For example, ids in rows 1 and 3 give
            // ["", id1, "", id3]. With no ids at all the list is empty.
            Dictionary<int, string> ids = GetRowGUIDs();
            List<string> list = new List<string>();
            // Calling Keys.Max() only when ids.Count > 0 avoids the exception Max throws on an
            // empty sequence.
            for (int r = 0; ids.Count > 0 && r <= ids.Keys.Max(); r++)
            {
                list.Add(ids.ContainsKey(r) ? ids[r] : string.Empty);
            }
            return list;
        }

        public Dictionary<int, string> GetRowGUIDs()
        {
            Dictionary<int, string> ids = new Dictionary<int, string>();
            // Without a Tag or an "_idnum" field, or when that field points past the last column,
            // the result is an empty dictionary.
            int col = IdColumn();
            if (col < 0 || col >= Cols) return ids;
            for (int r = FixedRows; r < Rows; r++)
            {
                string id = Cell(r, col).Text.Trim();
                // The text is trimmed. Rows whose id is blank are left out, so the keys can skip
                // row numbers.
                if (id.Length > 0) ids.Add(r, id);
            }
            return ids;
        }

        /// <summary>
        /// The grid stores this setting; nothing in it reads the value back.
        /// </summary>
        public bool KeepLineGuidsWithRowContent { get; set; }

        /// <summary>Columns whose data the user may not see; their headers show the security colour.</summary>
        public void SetGridColumnSecurityIndicators(List<int> cols)
        {
            // The indices count from the first data column. With FixedCols 1, entry 0 marks model
            // column 1. Indices out of range are skipped.
            foreach (int c in cols)
            {
                // This adds to any columns already marked; ClearGridColumnSecurityIndicators is
                // the only way to unmark them.
                int col = c + FixedCols;
                if (col >= 0 && col < Cols) _cols[col].SecurityIndicator = true;
            }
            Invalidate_View();
        }

        public void ClearGridColumnSecurityIndicators()
        {
            foreach (ColData c in _cols) c.SecurityIndicator = false;
            Invalidate_View();
        }

        /// <summary>True when a column with a security indicator is hidden.</summary>
        public bool GridHasHiddenSecureData
        {
            // A column counts as hidden when its Visible flag is off or its stored width is 0 or
            // less.
            get { return _cols.Any(c => c.SecurityIndicator && (!c.Visible || c.Width <= 0)); }
        }

        /// <summary>
        /// Sorts the selected rows (Row..RowSel) by the current column: 1 by text, 2 by number.
        /// Sorting the same column again reverses the order.
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            // The value is stored before any checks, so 0 or any other number is kept and read
            // back but sorts nothing.
            set
            {
                _sort = value;
                if (value != 1 && value != 2) return;
                // The range is clipped to data rows, so selecting from the header row down sorts
                // only the rows below the fixed rows.
                int top = Math.Max(FixedRows, Math.Min(_row, _rowSel));
                int bottom = Math.Max(_row, _rowSel);
                // Fewer than two rows, or a range reaching past the last row, returns without
                // sorting and without changing SortColumn or SortOrder.
                if (bottom >= Rows || bottom <= top) return;
                int col = _col;
                // Sorting the same column again after an ascending sort gives descending, and a
                // third sort gives ascending again. Only the column is compared, not the row
                // range.
                bool descending = SortColumn == col && SortOrder == SortOrder.Ascending;
                List<RowData> part = _rows.GetRange(top, bottom - top + 1);
                Comparison<RowData> cmp;
                if (value == 2)
                {
                    // The mode 2 sort compares by ParseNumber, so text that does not parse sorts
                    // as 0.
                    cmp = (a, b) => ParseNumber(a.Cells[col].Text).CompareTo(ParseNumber(b.Cells[col].Text));
                }
                else
                {
                    // The mode 1 sort compares text in the current culture, ignoring case, so
                    // "apple" and "Apple" are equal keys and keep their order.
                    cmp = (a, b) => string.Compare(a.Cells[col].Text, b.Cells[col].Text, StringComparison.CurrentCultureIgnoreCase);
                }
                // Stable: rows with equal keys keep their order.
                List<int> order = Enumerable.Range(0, part.Count).ToList();
                // The indices are sorted rather than the rows, so that the original position can
                // break ties. For example, the values 3, 1, 2 by number give 1, 2, 3, and sorting
                // again gives 3, 2, 1.
                order.Sort((x, y) =>
                {
                    int d = cmp(part[x], part[y]);
                    // Only the key comparison is flipped. The tie-break below stays ascending, so
                    // equal rows keep their order in descending sorts too.
                    if (descending) d = -d;
                    return d != 0 ? d : x.CompareTo(y);
                });
                List<RowData> sorted = order.Select(i => part[i]).ToList();
                // Whole RowData objects are moved, so formatting, heights and GridRow.Tag move
                // with their rows. _row and _rowSel keep their indices, so the same positions stay
                // selected while their contents change.
                for (int i = 0; i < sorted.Count; i++) _rows[top + i] = sorted[i];
                // SortColumn stores the model column index, the same numbering as Col.
                SortColumn = col;
                SortOrder = descending ? SortOrder.Descending : SortOrder.Ascending;
                Invalidate_View();
            }
        }

        private static decimal ParseNumber(string s)
        {
            decimal d;
            // Commas and dollar signs are removed first. For example, "(1,234.50)" becomes
            // "(1234.50)", which is then read as -1234.50.
            string t = (s ?? string.Empty).Replace(",", "").Replace("$", "").Trim();
            bool negative = t.StartsWith("(") && t.EndsWith(")");
            if (negative) t = t.Substring(1, t.Length - 2);
            // A trailing minus also marks a negative number, so "75-" gives -75.
            if (t.EndsWith("-")) { negative = true; t = t.Substring(0, t.Length - 1); }
            // The text is parsed with invariant culture, so the decimal point is always '.'. Text
            // that still fails to parse gives 0.
            if (!decimal.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return 0;
            return negative ? -d : d;
        }

        public int SortColumn { get; set; } = -1;
        public SortOrder SortOrder { get; set; } = SortOrder.None;

        #endregion

        /// <summary>Total of a column (GridManager.Grd_Ttl).</summary>
        public decimal Grd_Ttl(int col) { return GridManager.Grd_Ttl(this, col); }

        /// <summary>Last row holding text (GridManager.Fnd_Lst).</summary>
        public int Fnd_Lst() { return GridManager.Fnd_Lst(this); }

        /// <summary>Text of a block of cells (GridManager.Grd_Get).</summary>
        public string Grd_Get(int startRow, int endRow, int startCol, int endCol) { return GridManager.Grd_Get(this, startRow, endRow, startCol, endCol); }

        #region Settings stored for the forms

        /// <summary>
        /// Of these settings, KillHighlight and AlternateGridColors change how the grid draws. The
        /// rest are kept for the forms to read.
        /// </summary>
        public bool AllowBigSelection { get; set; }
        public bool AllowColumnAccessToHiddenRows { get; set; }
        public bool AlternateGridColors { get; set; }
        public bool Calendar { get; set; }
        public bool Lookup { get; set; }
        public bool Outlook { get; set; }
        public bool Picklist { get; set; }
        public bool Quicklist { get; set; }
        public bool Shortcut { get; set; }
        public bool NoEditFlag { get; set; }
        public bool KillHighlight { get; set; }
        public bool TextDisplay { get; set; } = true;
        public int TextOffset { get; set; }
        public string TextDefault { get; set; } = string.Empty;
        public bool SupressDefault { get; set; }
        public string UserTag1 { get; set; } = string.Empty;
        public int CursorDirection { get; set; }
        public int PictureType { get; set; }
        public Color PictureBackColor { get; set; }
        public Image MouseIcon { get; set; }
        public bool FocusRect { get; set; }
        public bool ScrollTrack { get; set; }
        public bool WordWrap { get; set; }
        public int GridLineWidth { get; set; } = 1;
        public bool HorisontalGridLinesVisibleOnly { get; set; }
        public Color CtlBackColor { get; set; } = SystemColors.Control;
        public Color CtlForeColor { get; set; } = SystemColors.WindowText;

        /// <summary>
        /// This starts false; the setter below repaints the header cells when it changes.
        /// </summary>
        private bool _isGridWorkingControl;

        /// <summary>True while the grid is the control being worked in; its current row header is highlighted.</summary>
        public bool IsGridWorkingControl
        {
            get { return _isGridWorkingControl; }
            set
            {
                // Setting the same value again does nothing, so no repaint happens.
                if (_isGridWorkingControl == value) return;
                _isGridWorkingControl = value;
                RepaintCurrentRowAndColumnHeaderCells();
            }
        }

        /// <summary>
        /// This only forwards to Enabled.
        /// </summary>
        public bool CtlEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        /// <summary>
        /// These colour properties forward straight to the DataGridView. They take effect at once,
        /// whatever Redraw is set to.
        /// </summary>
        public Color BackColorBkg
        {
            get { return _grid.BackgroundColor; }
            set { _grid.BackgroundColor = value; }
        }

        /// <summary>
        /// Grid_CellFormatting uses BackColorFixed as the background of cells marked Unused.
        /// </summary>
        public Color BackColorFixed { get; set; } = SystemColors.Control;
        public Color ForeColorFixed { get; set; } = SystemColors.ControlText;

        public Color BackColorSel
        {
            get { return _grid.DefaultCellStyle.SelectionBackColor; }
            set { _grid.DefaultCellStyle.SelectionBackColor = value; }
        }

        public Color ForeColorSel
        {
            get { return _grid.DefaultCellStyle.SelectionForeColor; }
            set { _grid.DefaultCellStyle.SelectionForeColor = value; }
        }

        public Color GridColor
        {
            get { return _grid.GridColor; }
            set { _grid.GridColor = value; }
        }

        public Color GridColorFixed { get; set; } = Color.Black;

        /// <summary>
        /// Any border style other than None counts as visible. Setting true always picks Single.
        /// </summary>
        public bool GridLinesVisible
        {
            get { return _grid.CellBorderStyle != DataGridViewCellBorderStyle.None; }
            set { _grid.CellBorderStyle = value ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None; }
        }

        public Color ColumnHeaderBackColor
        {
            get { return _grid.ColumnHeadersDefaultCellStyle.BackColor; }
            // Header visual styles are turned off because the DataGridView ignores header back
            // colours while they are on. They stay off afterwards.
            set { _grid.EnableHeadersVisualStyles = false; _grid.ColumnHeadersDefaultCellStyle.BackColor = value; }
        }

        public Color ColumnHeaderForeColor
        {
            get { return _grid.ColumnHeadersDefaultCellStyle.ForeColor; }
            set { _grid.ColumnHeadersDefaultCellStyle.ForeColor = value; }
        }

        public bool ColumnHeadersVisible
        {
            get { return _grid.ColumnHeadersVisible; }
            set { _grid.ColumnHeadersVisible = value; }
        }

        public bool RowHeadersVisible
        {
            get { return _grid.RowHeadersVisible; }
            set { _grid.RowHeadersVisible = value; }
        }

        public bool AllowUserToResizeColumns
        {
            get { return _grid.AllowUserToResizeColumns; }
            set { _grid.AllowUserToResizeColumns = value; }
        }

        public bool AllowUserToResizeRows
        {
            get { return _grid.AllowUserToResizeRows; }
            set { _grid.AllowUserToResizeRows = value; }
        }

        public DataGridViewSelectionMode SelectionMode
        {
            get { return _grid.SelectionMode; }
            set { _grid.SelectionMode = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return _grid.ScrollBars; }
            set { _grid.ScrollBars = value; }
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            // The inner grid must allow dropping too; otherwise the forwarded DragEnter, DragOver
            // and DragDrop events would never fire.
            set { base.AllowDrop = value; _grid.AllowDrop = value; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            // The null check covers calls made before the constructor has created _grid.
            set { base.BackColor = value; if (_grid != null) _grid.DefaultCellStyle.BackColor = value; }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; if (_grid != null) _grid.DefaultCellStyle.ForeColor = value; }
        }

        /// <summary>Runs the action with the wait cursor shown, restoring the cursor afterwards.</summary>
        public void WithWaitCursor(Action action)
        {
            // The old cursor is restored in finally, so an exception thrown by the action does not
            // leave the wait cursor showing.
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                action();
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        /// <summary>
        /// The cursor is set on the inner grid as well, because the DataGridView fills the control
        /// and shows its own cursor.
        /// </summary>
        public void UseDefaultCursor()
        {
            Cursor = Cursors.Default;
            _grid.Cursor = Cursors.Default;
        }

        #endregion

        #region Geometry and scrolling

        /// <summary>Left of the inner grid inside this control (border and padding).</summary>
        public int LeftMargin { get { return _grid.Left; } }

        /// <summary>
        /// This is the system's vertical scroll bar width, not a measure of this grid.
        /// </summary>
        public int ScrollWidth { get { return SystemInformation.VerticalScrollBarWidth; } }

        public bool VScrollVisible
        {
            // The DataGridView keeps its scroll bars as child controls, so a visible VScrollBar
            // among them means vertical scrolling is on.
            get { return _grid.Controls.OfType<VScrollBar>().Any(v => v.Visible); }
        }

        /// <summary>
        /// The result is in the DataGridView's coordinates; LeftMargin gives the offset to this
        /// control. A cell that is not displayed gives an empty rectangle.
        /// </summary>
        private Rectangle CurrentCellRectangle()
        {
            // SyncView runs first so that the view's row and column counts match the model before
            // they are indexed.
            SyncView();
            int vr = _row - FixedRows, vc = _col - FixedCols;
            if (vr >= _grid.RowCount || vc >= _grid.ColumnCount) return Rectangle.Empty;
            return _grid.GetCellDisplayRectangle(vc, vr, false);
        }

        public int CellLeft { get { return CurrentCellRectangle().Left; } }
        public int CellTop { get { return CurrentCellRectangle().Top; } }
        /// <summary>
        /// When the cell is not displayed, its width and height come from the model instead of the
        /// empty rectangle.
        /// </summary>
        public int CellWidth { get { Rectangle r = CurrentCellRectangle(); return r.Width > 0 ? r.Width : get_ColWidth(_col); } }
        public int CellHeight { get { Rectangle r = CurrentCellRectangle(); return r.Height > 0 ? r.Height : get_RowHeight(_row); } }

        public bool ColIsFullyVisible
        {
            get
            {
                SyncView();
                int vc = _col - FixedCols;
                if (vc < 0 || vc >= _grid.ColumnCount || !_grid.Columns[vc].Visible) return false;
                // A column cut off at the edge shows fewer pixels than its width, so it reports
                // false.
                return _grid.Columns[vc].Displayed && _grid.GetColumnDisplayRectangle(vc, true).Width == _grid.Columns[vc].Width;
            }
        }

        public bool RowIsFullyVisible
        {
            get
            {
                SyncView();
                int vr = _row - FixedRows;
                if (vr < 0 || vr >= _grid.RowCount) return false;
                // This compares the shown part of the row with the row's full height, the same
                // test as for columns.
                return _grid.GetRowDisplayRectangle(vr, true).Height == _grid.Rows[vr].Height;
            }
        }

        public int TopRow
        {
            // FirstDisplayedScrollingRowIndex is -1 when nothing is displayed, which makes TopRow
            // report FixedRows.
            get { return Math.Max(0, _grid.FirstDisplayedScrollingRowIndex) + FixedRows; }
            set
            {
                SyncView();
                int vr = value - FixedRows;
                // Hidden rows and rows outside the grid are ignored, because the DataGridView
                // cannot put them first.
                if (vr >= 0 && vr < _grid.RowCount && _grid.Rows[vr].Visible)
                {
                    // The DataGridView throws InvalidOperationException when it cannot scroll
                    // there yet. That case is dropped, leaving the scroll position as it was.
                    try { _grid.FirstDisplayedScrollingRowIndex = vr; } catch (InvalidOperationException) { }
                }
            }
        }

        public int LeftCol
        {
            get { return Math.Max(0, _grid.FirstDisplayedScrollingColumnIndex) + FixedCols; }
            set
            {
                SyncView();
                int vc = value - FixedCols;
                if (vc >= 0 && vc < _grid.ColumnCount && _grid.Columns[vc].Visible)
                {
                    try { _grid.FirstDisplayedScrollingColumnIndex = vc; } catch (InvalidOperationException) { }
                }
            }
        }

        /// <summary>
        /// Brings the current cell into view without forcing its row to the top.
        /// </summary>
        public void MakeCellVisible()
        {
            MakeCellVisible(false);
        }

        /// <summary>Scrolls the current cell into view; with toTop the row is brought to the top.</summary>
        public void MakeCellVisible(bool toTop)
        {
            // The view is synced first so that the view indices checked below are valid.
            SyncView();
            int vr = _row - FixedRows, vc = _col - FixedCols;
            // Fixed cells give negative view indices and are ignored, as are hidden rows and
            // columns.
            if (vr < 0 || vr >= _grid.RowCount || vc < 0 || vc >= _grid.ColumnCount) return;
            if (!_grid.Rows[vr].Visible || !_grid.Columns[vc].Visible) return;
            try
            {
                // A row that is out of view is scrolled just enough to become the last displayed
                // row. For example, view row 30 with 10 rows shown makes row 21 the first
                // displayed row. A column is scrolled to become the first displayed column.
                if (toTop) _grid.FirstDisplayedScrollingRowIndex = vr;
                else if (!_grid.Rows[vr].Displayed) _grid.FirstDisplayedScrollingRowIndex = Math.Max(0, vr - Math.Max(0, _grid.DisplayedRowCount(false) - 1));
                if (!_grid.Columns[vc].Displayed) _grid.FirstDisplayedScrollingColumnIndex = vc;
            }
            catch (InvalidOperationException)
            {
                // The grid has no room to scroll yet (not laid out).
            }
        }

        /// <summary>
        /// Scrolls back to the first data row and the first visible column.
        /// </summary>
        public void ResetScrollBarsToZero()
        {
            SyncView();
            try
            {
                if (_grid.RowCount > 0 && _grid.Rows[0].Visible) _grid.FirstDisplayedScrollingRowIndex = 0;
                // The first visible column is used instead of 0, because a hidden column cannot be
                // the first displayed one.
                int first = FirstVisibleColumn - FixedCols;
                if (first >= 0 && first < _grid.ColumnCount) _grid.FirstDisplayedScrollingColumnIndex = first;
            }
            catch (InvalidOperationException)
            {
            }
        }

        #endregion

        #region Painting control

        /// <summary>While false, changes are kept in the grid but not shown; true shows them all.</summary>
        public bool Redraw
        {
            get { return _redraw; }
            // The usual sequence is Redraw = false, many changes, then Redraw = true, which
            // catches up with a single SyncView.
            set
            {
                _redraw = value;
                // Setting Redraw to true repaints even when nothing has changed.
                if (value)
                {
                    SyncView();
                    _grid.Invalidate();
                }
            }
        }

        public override void Refresh()
        {
            // SyncView does not check Redraw, so Refresh pushes the model to the view even while
            // Redraw is off.
            SyncView();
            base.Refresh();
        }

        public void InvalidateRow(int row)
        {
            // Any fixed row repaints the whole column header strip, because only one header row is
            // shown.
            if (row < FixedRows)
            {
                if (_grid.ColumnHeadersVisible) _grid.Invalidate(new Rectangle(0, 0, _grid.Width, _grid.ColumnHeadersHeight));
                return;
            }
            int vr = row - FixedRows;
            if (vr < _grid.RowCount) _grid.InvalidateRow(vr);
        }

        /// <summary>
        /// This repaints only the row header of the current row and the column header of the
        /// current column, so their drawing follows IsGridWorkingControl and the current cell.
        /// </summary>
        public void RepaintCurrentRowAndColumnHeaderCells()
        {
            int vr = _row - FixedRows;
            if (vr >= 0 && vr < _grid.RowCount && _grid.RowHeadersVisible) _grid.InvalidateCell(-1, vr);
            int vc = _col - FixedCols;
            if (vc >= 0 && vc < _grid.ColumnCount && _grid.ColumnHeadersVisible) _grid.InvalidateCell(vc, -1);
        }

        /// <summary>
        /// While Redraw is off, this only marks the view dirty. The sync happens when Redraw is set
        /// back to true or when Refresh is called.
        /// </summary>
        private void Invalidate_View()
        {
            _viewDirty = true;
            if (_redraw) SyncView();
        }

        private void InvalidateCell(int row, int col)
        {
            // While a full sync is pending or Redraw is off, a single-cell repaint would work on
            // an outdated layout, so the full path is taken instead.
            if (!_redraw || _viewDirty) { Invalidate_View(); return; }
            // Fixed cells are not virtual-mode cells. Their text has to be copied into the header
            // cells directly.
            if (row < FixedRows || col < FixedCols)
            {
                ShowHeaderText(row, col);
                return;
            }
            int vr = row - FixedRows, vc = col - FixedCols;
            if (vr < _grid.RowCount && vc < _grid.ColumnCount) _grid.InvalidateCell(vc, vr);
        }

        /// <summary>Shows a fixed cell's text: the last fixed row in the column headers, column 0 in the row headers.</summary>
        private void ShowHeaderText(int row, int col)
        {
            // Only the last fixed row is shown as the column headers and only column 0 as the row
            // headers. For example, with FixedRows 2, text written to row 0 stays in the model and
            // never shows.
            if (row < FixedRows && col < FixedCols)
            {
                // Only the corner cell at the last fixed row and column 0 is shown, in the
                // top-left header.
                if (row == FixedRows - 1 && col == 0) _grid.TopLeftHeaderCell.Value = _rows[row].Cells[col].Text;
            }
            else if (row < FixedRows)
            {
                if (row == FixedRows - 1 && col - FixedCols < _grid.ColumnCount) _grid.Columns[col - FixedCols].HeaderText = _rows[row].Cells[col].Text;
            }
            else if (col == 0 && row - FixedRows < _grid.RowCount)
            {
                // The row header is written only when its text changed, which avoids a repaint of
                // a header that would look the same.
                object current = _grid.Rows[row - FixedRows].HeaderCell.Value;
                string text = _rows[row].Cells[0].Text;
                if (!Equals(current, text)) _grid.Rows[row - FixedRows].HeaderCell.Value = text;
            }
        }

        /// <summary>
        /// The whole grid is repainted, because the selection can cover any number of cells.
        /// </summary>
        private void InvalidateSelection()
        {
            if (_redraw && !_viewDirty) _grid.Invalidate();
            else Invalidate_View();
        }

        /// <summary>Brings the DataGridView's rows, columns, sizes and headers in line with the model.</summary>
        private void SyncView()
        {
            // The guard stops re-entry: changing RowCount, column visibility or the current cell
            // raises DataGridView events that could otherwise call back into SyncView.
            if (!_viewDirty || _syncingView) return;
            _syncingView = true;
            try
            {
                int dataCols = Math.Max(0, Cols - FixedCols);
                // With no data columns, no data rows are shown either, since a DataGridView cannot
                // hold rows without columns.
                int dataRows = dataCols == 0 ? 0 : Math.Max(0, Rows - FixedRows);
                if (dataCols == 0) _grid.RowCount = 0;
                while (_grid.ColumnCount > dataCols) _grid.Columns.RemoveAt(_grid.ColumnCount - 1);
                // New columns are not sortable, so a header click cannot reorder the view behind
                // the model's back. Sorting goes through the Sort property only.
                while (_grid.ColumnCount < dataCols)
                {
                    DataGridViewColumn column = new DataGridViewColumn(new CustomDataGridViewCell());
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    _grid.Columns.Add(column);
                }
                for (int vc = 0; vc < dataCols; vc++)
                {
                    int col = vc + FixedCols;
                    int w = get_ColWidth(col);
                    DataGridViewColumn column = _grid.Columns[vc];
                    // The current cell is released before its column is hidden.
                    // SyncSelectionToView picks the current cell again afterwards, but only if it
                    // is visible.
                    if (w <= 0 && _grid.CurrentCell != null && _grid.CurrentCell.ColumnIndex == vc) _grid.CurrentCell = null;
                    column.Visible = w > 0;
                    // Width is set only for visible columns and never below MinimumWidth, which
                    // the DataGridView enforces.
                    if (w > 0) column.Width = Math.Max(w, column.MinimumWidth);
                    // The header text comes from the last fixed row, the same row that
                    // ShowHeaderText updates for single-cell changes.
                    column.HeaderText = FixedRows > 0 ? _rows[FixedRows - 1].Cells[col].Text : string.Empty;
                    column.HeaderCell.Style.BackColor = _cols[col].SecurityIndicator ? GlobalConstants.BackColorForControlsWithSecurity : Color.Empty;
                    column.DefaultCellStyle.Alignment = ToContentAlignment(_cols[col].Alignment);
                }
                if (FixedCols > 0 && Cols > 0)
                {
                    int w = get_ColWidth(0);
                    // The DataGridView rejects a row header width below 4, so smaller widths leave
                    // the current width.
                    if (w >= 4) _grid.RowHeadersWidth = w;
                }
                if (FixedRows > 0 && Rows > 0)
                {
                    // The column header height follows the height of the last fixed row, with the
                    // same minimum of 4.
                    int h = get_RowHeight(FixedRows - 1);
                    if (h >= 4) _grid.ColumnHeadersHeight = h;
                    if (FixedCols > 0 && Cols > 0) _grid.TopLeftHeaderCell.Value = _rows[FixedRows - 1].Cells[0].Text;
                }
                // RowCount is set only when it differs, because in virtual mode setting it
                // rebuilds rows and drops the current cell.
                if (_grid.RowCount != dataRows) _grid.RowCount = dataRows;
                for (int vr = 0; vr < _grid.RowCount; vr++)
                {
                    RowData rd = _rows[vr + FixedRows];
                    DataGridViewRow gr = _grid.Rows[vr];
                    // Only a stored height of 0 hides a row. The default -1 and small heights of 1
                    // or 2 show the row at the template height.
                    bool visible = rd.Height != 0;
                    if (!visible && _grid.CurrentCell != null && _grid.CurrentCell.RowIndex == vr) _grid.CurrentCell = null;
                    if (gr.Visible != visible) gr.Visible = visible;
                    int height = rd.Height > 2 ? rd.Height : _grid.RowTemplate.Height;
                    if (visible && gr.Height != height) gr.Height = height;
                    // The row header text is written only when it changed, just as in
                    // ShowHeaderText.
                    if (FixedCols > 0 && Cols > 0 && !Equals(gr.HeaderCell.Value, rd.Cells[0].Text)) gr.HeaderCell.Value = rd.Cells[0].Text;
                }
                // _viewDirty is cleared only after every step has worked. If any step throws, the
                // view stays dirty and the next call retries.
                _viewDirty = false;
            }
            finally
            {
                _syncingView = false;
            }
            // The selection is pushed after the finally block, because SyncSelectionToView returns
            // early while _viewDirty or _syncingView is still set.
            SyncSelectionToView();
            _grid.Invalidate();
        }

        /// <summary>
        /// Values 0 to 8 follow the flex numbering. 9 (general) and any unknown number show as
        /// MiddleLeft.
        /// </summary>
        private static DataGridViewContentAlignment ToContentAlignment(int flex)
        {
            switch (flex)
            {
                case 0: return DataGridViewContentAlignment.TopLeft;
                case 1: return DataGridViewContentAlignment.MiddleLeft;
                case 2: return DataGridViewContentAlignment.BottomLeft;
                case 3: return DataGridViewContentAlignment.TopCenter;
                case 4: return DataGridViewContentAlignment.MiddleCenter;
                case 5: return DataGridViewContentAlignment.BottomCenter;
                case 6: return DataGridViewContentAlignment.TopRight;
                case 7: return DataGridViewContentAlignment.MiddleRight;
                case 8: return DataGridViewContentAlignment.BottomRight;
                default: return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        /// <summary>Shows the model's current cell and selection in the DataGridView.</summary>
        private void SyncSelectionToView()
        {
            // Nothing is pushed while drawing is off, while the layout is outdated, or while
            // another sync is running. SyncView calls this again once those conditions clear.
            if (!_redraw || _viewDirty || _syncingView) return;
            int vr = _row - FixedRows, vc = _col - FixedCols;
            _syncingView = true;
            try
            {
                // The DataGridView's highlight and the multi-selection are cleared first, so a
                // selection that cannot be shown leaves nothing highlighted.
                _grid.ClearSelection();
                _grid.CustomMultiSelection.Clear();
                if (vr >= 0 && vc >= 0 && vr < _grid.RowCount && vc < _grid.ColumnCount
                    && _grid.Rows[vr].Visible && _grid.Columns[vc].Visible)
                {
                    // The current cell is set only when it differs, because setting it raises
                    // CurrentCellChanged and may scroll the view.
                    if (_grid.CurrentCell == null || _grid.CurrentCell.RowIndex != vr || _grid.CurrentCell.ColumnIndex != vc)
                    {
                        // The DataGridView can refuse to change its current cell with
                        // InvalidOperationException. The model keeps its cell in that case.
                        try { _grid.CurrentCell = _grid.Rows[vr].Cells[vc]; } catch (InvalidOperationException) { }
                    }
                    // The model rectangle is clipped to the data area, so the fixed part of a
                    // selection is not highlighted.
                    int r1 = Math.Max(0, Math.Min(_row, _rowSel) - FixedRows), r2 = Math.Min(_grid.RowCount - 1, Math.Max(_row, _rowSel) - FixedRows);
                    int c1 = Math.Max(0, Math.Min(_col, _colSel) - FixedCols), c2 = Math.Min(_grid.ColumnCount - 1, Math.Max(_col, _colSel) - FixedCols);
                    // The multi-selection gets entries only when more than one cell is covered,
                    // which matches UpdateSelectionFromView.
                    bool multi = r1 != r2 || c1 != c2;
                    for (int r = r1; r <= r2; r++)
                    {
                        for (int c = c1; c <= c2; c++)
                        {
                            // With KillHighlight on, no cell is marked Selected, but the
                            // multi-selection is still filled so selection logic keeps working.
                            if (!KillHighlight) _grid.Rows[r].Cells[c].Selected = true;
                            if (multi) _grid.CustomMultiSelection.Add(new CellId(r, c), _grid.Rows[r].Cells[c]);
                        }
                    }
                }
            }
            finally
            {
                _syncingView = false;
            }
        }

        #endregion

        #region DataGridView events

        /// <summary>
        /// In virtual mode the DataGridView asks for each value it draws. Here data cells and row
        /// header cells are both served from the model.
        /// </summary>
        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex + FixedRows;
            if (row < 0 || row >= Rows) return;
            // A column index of -1 is the row header, which shows model column 0 when there is a
            // fixed column.
            if (e.ColumnIndex < 0)
            {
                e.Value = FixedCols > 0 ? _rows[row].Cells[0].Text : string.Empty;
                return;
            }
            int col = e.ColumnIndex + FixedCols;
            if (col < Cols) e.Value = _rows[row].Cells[col].Text;
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells (index -1) get no model formatting here; their look comes from the
            // DataGridView's header styles.
            int row = e.RowIndex + FixedRows, col = e.ColumnIndex + FixedCols;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || row >= Rows || col >= Cols) return;
            CellData cd = _rows[row].Cells[col];
            // Background priority: Unused first, then change history while it is shown, then the
            // cell's own colour, then light striping on odd view rows. The stripes use view row
            // numbers, so hidden rows still count toward the odd and even pattern.
            Color back = cd.BackColor;
            if (cd.Unused) back = BackColorFixed;
            else if (cd.HasChangeHistory && IsShowingChangeHistory) back = GlobalConstants.BackColorForControlsWithChangeHistory;
            else if (back.IsEmpty && AlternateGridColors && (e.RowIndex % 2) == 1) back = ControlPaint.Light(SystemColors.ControlLight, 0.5f);
            if (!back.IsEmpty) e.CellStyle.BackColor = back;
            if (!cd.ForeColor.IsEmpty) e.CellStyle.ForeColor = cd.ForeColor;
            // A disabled cell is grey even when it has its own ForeColor, because this line runs
            // after that colour is applied.
            if (cd.Disabled) e.CellStyle.ForeColor = SystemColors.GrayText;
            if (cd.Alignment >= 0) e.CellStyle.Alignment = ToContentAlignment(cd.Alignment);
            // A cell font is built only when some font setting differs. get_CellFont creates a new
            // Font each time that happens.
            if (cd.Bold || cd.Italic || cd.Underline || cd.StrikeThrough || cd.FontName != null || cd.FontSize > 0)
            {
                e.CellStyle.Font = get_CellFont(row, col);
            }
            // Selected cells are drawn with their normal colours, so the selection stays in effect
            // but cannot be seen.
            if (KillHighlight)
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        /// <summary>
        /// Only cells with a picture are drawn here; all other cells keep the DataGridView's own
        /// painting.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Image picture = null;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                int row = e.RowIndex + FixedRows, col = e.ColumnIndex + FixedCols;
                if (row < Rows && col < Cols) picture = _rows[row].Cells[col].Picture;
            }
            else if (e.RowIndex < 0 && e.ColumnIndex >= 0 && e.ColumnIndex + FixedCols < Cols)
            {
                picture = _cols[e.ColumnIndex + FixedCols].HeaderPicture;
            }
            if (picture == null) return;
            // The normal background, text and borders are drawn first, so the picture lands on top
            // of them.
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            // The picture is scaled to at most the cell height minus 2, keeping its aspect ratio.
            // For example, in a 20 pixel cell a 32 by 16 picture stays 32 by 16, and a 64 by 64
            // picture becomes 18 by 18.
            int size = Math.Min(e.CellBounds.Height - 2, picture.Height);
            int w = picture.Height > 0 ? picture.Width * size / picture.Height : size;
            // The picture sits 2 pixels in from the right edge, centred vertically.
            e.Graphics.DrawImage(picture, new Rectangle(e.CellBounds.Right - w - 2, e.CellBounds.Top + (e.CellBounds.Height - size) / 2, w, size));
            // Marking the event handled stops the DataGridView from painting the cell again over
            // the picture.
            e.Handled = true;
        }

        /// <summary>
        /// This handles current cell moves made in the DataGridView by keyboard or mouse, and turns
        /// them into model moves with the same events that MoveTo raises.
        /// </summary>
        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Changes made by SyncSelectionToView or SyncView are ignored, because the model
            // already holds that cell.
            if (_syncingView || _grid.CurrentCell == null) return;
            int row = _grid.CurrentCell.RowIndex + FixedRows, col = _grid.CurrentCell.ColumnIndex + FixedCols;
            if (row == _row && col == _col) return;
            _syncingView = true;
            try
            {
                // A shift key move, or a left-button drag over several cells, extends the
                // selection instead of moving the anchor. Returning early keeps _row and _col, and
                // UpdateSelectionFromView then sets RowSel and ColSel.
                bool keepSel = (ModifierKeys & Keys.Shift) == Keys.Shift || _mouseDown && (MouseButtons & MouseButtons.Left) != 0 && _grid.SelectedCells.Count > 1;
                // Returning inside try still runs finally, which resets the guard. No events fire
                // for a selection that only grows.
                if (keepSel) return;
                if (!SuppressLeaveCell) LeaveCell?.Invoke(this, EventArgs.Empty);
                _row = row;
                _col = col;
                _rowSel = row;
                _colSel = col;
                LastText = Cell(row, col).Text;
            }
            finally
            {
                _syncingView = false;
            }
            // The events fire after the guard is reset, so a handler can move the current cell
            // again through Row or Col.
            RowColChange?.Invoke(this, EventArgs.Empty);
            if (!SuppressEnterCell) EnterCell?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// User selection changes update RowSel and ColSel; changes made by the grid itself are
        /// ignored by the guard inside.
        /// </summary>
        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionFromView();
        }

        /// <summary>Takes the user's selection rectangle from the DataGridView (RowSel/ColSel and the multi-selection).</summary>
        private void UpdateSelectionFromView()
        {
            // Changes caused by SyncSelectionToView are skipped, so the model's corner is not
            // overwritten by its own echo.
            if (_syncingView) return;
            DataGridViewSelectedCellCollection cells = _grid.SelectedCells;
            if (cells.Count == 0) return;
            // The bounding box of all selected view cells is taken, which turns a ragged selection
            // into a rectangle.
            int r1 = int.MaxValue, r2 = -1, c1 = int.MaxValue, c2 = -1;
            foreach (DataGridViewCell c in cells)
            {
                r1 = Math.Min(r1, c.RowIndex); r2 = Math.Max(r2, c.RowIndex);
                c1 = Math.Min(c1, c.ColumnIndex); c2 = Math.Max(c2, c.ColumnIndex);
            }
            int anchorRow = _row - FixedRows, anchorCol = _col - FixedCols;
            int oldRowSel = _rowSel, oldColSel = _colSel, oldCount = _grid.CustomMultiSelection.Values.Count;
            // The selection corner is the rectangle's corner opposite the current cell.
            _rowSel = (anchorRow <= r1 ? r2 : r1) + FixedRows;
            // For example, with the anchor at view row 2 and cells selected in rows 2 to 5,
            // _rowSel becomes 5 + FixedRows. With rows 0 to 2 selected, it becomes 0 + FixedRows.
            _colSel = (anchorCol <= c1 ? c2 : c1) + FixedCols;
            _grid.CustomMultiSelection.Clear();
            // A single selected cell leaves the multi-selection empty, matching what
            // SyncSelectionToView builds.
            if (cells.Count > 1)
            {
                foreach (DataGridViewCell c in cells) _grid.CustomMultiSelection.Add(new CellId(c.RowIndex, c.ColumnIndex), c);
            }
            // MultiCellSelectionChanged fires only when the corner or the number of selected cells
            // changed, so repeated SelectionChanged events for the same selection stay quiet.
            if (oldRowSel != _rowSel || oldColSel != _colSel || oldCount != _grid.CustomMultiSelection.Values.Count)
            {
                MultiCellSelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Widths set by SyncView are skipped, so only a user's resize reaches the model and
            // raises ColResize.
            if (_syncingView) return;
            int col = e.Column.Index + FixedCols;
            // Hidden columns are not written back, so their stored width survives for when they
            // are shown again.
            if (col < Cols && e.Column.Visible) _cols[col].Width = e.Column.Width;
            ColResize?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A double-click on a column header has a RowIndex of -1 and raises ColumnHeaderDblClick
        /// instead.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) DblClick?.Invoke(this, EventArgs.Empty);
        }

        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            // The flag stays set after the button is released; only ClearMouseDownFlag clears it.
            _mouseDown = true;
            UpdateMouseCell(e.X, e.Y);
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + _grid.Left, e.Y + _grid.Top, e.Delta));
        }

        /// <summary>
        /// The mouse cell is refreshed on every move, so MouseRow and MouseCol follow the pointer
        /// even with no button pressed.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateMouseCell(e.X, e.Y);
            OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X + _grid.Left, e.Y + _grid.Top, e.Delta));
        }

        private void UpdateMouseCell(int x, int y)
        {
            DataGridView.HitTestInfo hit = _grid.HitTest(x, y);
            // Hits are converted to model indices. For example, view row 3 gives 3 + FixedRows. A
            // column header hit gives row 0 and a row header hit gives column 0, which is exact
            // only with a single fixed row or column. Anything else gives -1.
            _mouseRow = hit.RowIndex >= 0 ? hit.RowIndex + FixedRows : (hit.Type == DataGridViewHitTestType.ColumnHeader ? 0 : -1);
            _mouseCol = hit.ColumnIndex >= 0 ? hit.ColumnIndex + FixedCols : (hit.Type == DataGridViewHitTestType.RowHeader ? 0 : -1);
        }

        #endregion
    }
}
