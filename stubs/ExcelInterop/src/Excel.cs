// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel). Excel is a COM server
// that is not installed here. Only the members the main program calls are present (report and
// positive-pay export to Excel, reading a workbook for import, the "is Excel available" check).
// Creating the Application fails the way the interop does when the COM class is not registered
// (COMException, REGDB_E_CLASSNOTREG), so callers take their "Excel is not available" path.
// Behind that, workbooks, sheets and cells are kept in memory only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignGeneral = 1, xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152 }

    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }

    public class Application
    {
        public Application()
        {
            throw new COMException("Class not registered: Excel is not installed.", unchecked((int)0x80040154));
        }

        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }
        public int Hwnd { get; } = 0;

        /// <summary>
        /// Here the active workbook is always the last one in Workbooks, and one is added if none
        /// is open; in Excel it is whichever workbook was last activated.
        /// </summary>
        private Workbook Active => Workbooks.Count > 0 ? Workbooks[Workbooks.Count] : Workbooks.Add(null);

        public Sheets Sheets => Active.Sheets;
        public Sheets Worksheets => Active.Worksheets;
        public Range Cells => ((Worksheet)Active.Worksheets[1]).Cells;

        public void Quit() { Workbooks.Clear(); }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public int Count => books.Count;

        public Workbook this[int index] => books[index - 1];

        public Workbook Add(object template)
        {
            var book = new Workbook("Book" + (books.Count + 1));
            books.Add(book);
            return book;
        }

        /// <summary>
        /// All arguments are ignored and the file is never read, so the book gets one empty sheet,
        /// unlike Excel, which loads the file's contents.
        /// </summary>
        public Workbook Open(string fileName, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            var book = new Workbook(fileName);
            books.Add(book);
            return book;
        }

        internal void Clear() { books.Clear(); }

        public IEnumerator GetEnumerator() => books.GetEnumerator();
    }

    public class Workbook
    {
        internal Workbook(string fullName)
        {
            FullName = fullName;
            Worksheets = new Sheets();
            Worksheets.Add(null, null, null, null);
        }

        public string FullName { get; }
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;

        public void Close(object saveChanges, object fileName, object routeWorkbook) { }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        public int Count => sheets.Count;

        /// <summary>A sheet by its 1-based number or by its name.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object index] => get_Item(index);

        public object get_Item(object index)
        {
            if (index is string name)
            {
                var sheet = sheets.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                if (sheet == null) throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return sheet;
            }
            return sheets[Convert.ToInt32(index) - 1];
        }

        public object Add(object before, object after, object count, object type)
        {
            var sheet = new Worksheet(this, "Sheet" + (sheets.Count + 1));
            sheets.Add(sheet);
            return sheet;
        }

        internal void MoveAfter(Worksheet sheet, Worksheet after)
        {
            sheets.Remove(sheet);
            sheets.Insert(sheets.IndexOf(after) + 1, sheet);
        }

        public IEnumerator GetEnumerator() => sheets.GetEnumerator();
    }

    public class Worksheet
    {
        private readonly Sheets owner;
        internal readonly Dictionary<long, Range> cells = new Dictionary<long, Range>();

        internal Worksheet(Sheets owner, string name)
        {
            this.owner = owner;
            Name = name;
            Cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        }

        public string Name { get; set; }
        public Range Cells { get; }
        public Range Columns => Cells;

        /// <summary>The smallest block holding every cell that has a value.</summary>
        public Range UsedRange
        {
            get
            {
                if (cells.Count == 0) return new Range(this, 1, 1, 1, 1);
                int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
                // cells holds every cell ever reached through the Range indexer, even one that was
                // only read, so such a cell widens this block; in Excel, reading a cell does not
                // widen the used range.
                foreach (var cell in cells.Values)
                {
                    top = Math.Min(top, cell.Row); left = Math.Min(left, cell.Column);
                    bottom = Math.Max(bottom, cell.Row); right = Math.Max(right, cell.Column);
                }
                return new Range(this, top, left, bottom - top + 1, right - left + 1);
            }
        }

        public void Select(object replace) { }

        public void Move(object before, object after)
        {
            if (after is Worksheet sheet) owner.MoveAfter(this, sheet);
        }

        internal Range Cell(int row, int column)
        {
            long key = ((long)row << 32) | (uint)column;
            Range cell;
            if (!cells.TryGetValue(key, out cell))
            {
                cell = new Range(this, row, column, 1, 1);
                cells[key] = cell;
            }
            return cell;
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int rowCount;
        private readonly int columnCount;

        internal Range(Worksheet sheet, int row, int column, int rowCount, int columnCount)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
        }

        public int Row { get; }
        public int Column { get; }
        public int Count => rowCount * columnCount;
        /// <summary>
        /// Rows, Columns and EntireColumn return new Range objects whose Value2, Font and Interior
        /// belong to no cell, so settings made on them reach no cell, unlike Excel.
        /// </summary>
        public Range Rows => new Range(sheet, Row, Column, rowCount, 1);
        public Range Columns => new Range(sheet, Row, Column, 1, columnCount);
        public Range EntireColumn => new Range(sheet, 1, Column, int.MaxValue, 1);

        /// <summary>The cell at a 1-based row and column within this range; setting it sets its value.</summary>
        public object this[object rowIndex, object columnIndex]
        {
            get { return sheet.Cell(Row + Convert.ToInt32(rowIndex) - 1, Column + Convert.ToInt32(columnIndex) - 1); }
            set { sheet.Cell(Row + Convert.ToInt32(rowIndex) - 1, Column + Convert.ToInt32(columnIndex) - 1).Value2 = value; }
        }

        public object Value2 { get; set; }
        /// <summary>
        /// Formula is only stored: Value2 is never computed from it and Calculate does nothing,
        /// whereas Excel evaluates the formula.
        /// </summary>
        public object Formula { get; set; } = string.Empty;
        public object NumberFormat { get; set; }
        public object HorizontalAlignment { get; set; }
        public object Locked { get; set; } = true;
        /// <summary>
        /// Text ignores NumberFormat and only converts Value2, while Excel gives the formatted
        /// display text.
        /// </summary>
        public object Text => Value2 == null ? string.Empty : Convert.ToString(Value2);
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();

        public object Calculate() => null;

        public object AutoFit() => null;
    }

    public class Font
    {
        public object Bold { get; set; }
        public object Italic { get; set; }
        public object Underline { get; set; }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
    }
}
