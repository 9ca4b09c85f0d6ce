using System.Collections;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// Custom Comparer object for sorting Columns on a ListView
    /// </summary>
    internal class ListViewItemComparer : IComparer
    {
        private int col;
        private ColumnDataType colDataType;
        /// <summary>
        /// Constructor passes in the column number and column type
        /// </summary>
        /// <param name="column">column number to sort on</param>
        /// <param name="dataType">data type of the column to sort on</param>
        public ListViewItemComparer(int column, ColumnDataType dataType)
        {
            col = column;
            colDataType = dataType;
        }

        /// <summary>
        /// compare one value to another
        /// </summary>
        /// <param name="x">use the subitem object of column number</param>
        /// <param name="y">use the subitem object of column number</param>
        /// <returns>result of the sort</returns>
        public int Compare(object x, object y)
        {

            switch (colDataType)
            {
                case ColumnDataType.Number:
                case ColumnDataType.Version:
                    // Numbers and versions are compared as text, so "10" sorts before "9".
                    return string.CompareOrdinal(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                case ColumnDataType.DateTime:
                    System.DateTime firstDate;
                    if (((ListViewItem)x).SubItems[col].Text == string.Empty)
                    {
                        // An empty cell becomes DateTime.MinValue, so blank dates sort first in
                        // ascending order.
                        firstDate = new System.DateTime();
                    }
                    else
                    {
                        // Parse uses the current culture and throws on text it cannot read.
                        firstDate = System.DateTime.Parse(((ListViewItem)x).SubItems[col].Text);
                    }
                    System.DateTime secondDate;
                    if (((ListViewItem)y).SubItems[col].Text == string.Empty)
                    {
                        secondDate = new System.DateTime();
                    }
                    else
                    {
                        secondDate = System.DateTime.Parse(((ListViewItem)y).SubItems[col].Text);
                    }
                    return System.DateTime.Compare(firstDate, secondDate);
                default:
                    // Other column types use culture-sensitive string comparison.
                    return string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            }
        }
    }
}
