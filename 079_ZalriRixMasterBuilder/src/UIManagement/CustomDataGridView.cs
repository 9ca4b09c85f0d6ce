using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Position of a cell (row, then column) used as the key of the custom multi-selection.
    /// </summary>
    internal struct CellId : IComparable<CellId>
    {
        public readonly int RowIndex;
        public readonly int ColumnIndex;

        public CellId(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int CompareTo(CellId other)
        {
            int d = RowIndex.CompareTo(other.RowIndex);
            return d != 0 ? d : ColumnIndex.CompareTo(other.ColumnIndex);
        }
    }

    /// <summary>
    /// Text cell of MBGrid's inner grid that knows whether it is part of the custom multi-selection.
    /// </summary>
    public class CustomDataGridViewCell : DataGridViewTextBoxCell
    {
        public bool IsCustomMultiSelected { get; set; }
    }

    /// <summary>
    /// The DataGridView that MBGrid hosts; it keeps the grid's own multi-selection.
    /// </summary>
    public class CustomDataGridView : DataGridView
    {
        private readonly CustomDataGridViewMultiSelection _customMultiSelection = new CustomDataGridViewMultiSelection();

        public CustomDataGridView()
        {
            DoubleBuffered = true;
        }

        internal CustomDataGridViewMultiSelection CustomMultiSelection
        {
            get { return _customMultiSelection; }
        }

        public bool IsRowInCustomMultiSelection(int rowIndex)
        {
            foreach (CellId id in _customMultiSelection.GetSortedList().Keys)
            {
                if (id.RowIndex == rowIndex) return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Helpers shared by the custom header cells.
    /// </summary>
    public static class CustomDataGridViewCommon
    {
        /// <summary>
        /// Sets the string format's horizontal (Alignment) and vertical (LineAlignment) placement from
        /// a cell alignment and returns it.
        /// </summary>
        public static StringFormat ConvertDataGridAlignmentToStringFormatAlignment(StringFormat stringFormat, DataGridViewContentAlignment alignment)
        {
            // The shared GenericTypographic instance can't be changed, so work on a copy.
            StringFormat format = (StringFormat)stringFormat.Clone();
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
            }
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.TopRight:
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.MiddleRight:
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                    format.LineAlignment = StringAlignment.Far;
                    break;
            }
            return format;
        }
    }
}
