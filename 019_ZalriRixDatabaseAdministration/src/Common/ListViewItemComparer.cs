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
                    {
                        // Numbers are compared by value; cells that are not numbers sort first, as text.
                        string firstText = ((ListViewItem)x).SubItems[col].Text;
                        string secondText = ((ListViewItem)y).SubItems[col].Text;
                        decimal firstNumber, secondNumber;
                        bool firstIsNumber = decimal.TryParse(firstText, out firstNumber);
                        bool secondIsNumber = decimal.TryParse(secondText, out secondNumber);
                        if (firstIsNumber && secondIsNumber)
                            return decimal.Compare(firstNumber, secondNumber);
                        if (firstIsNumber != secondIsNumber)
                            return firstIsNumber ? 1 : -1;
                        return string.CompareOrdinal(firstText, secondText);
                    }
                case ColumnDataType.Version:
                    // Versions are compared part by part, numeric parts by value.
                    return CompareVersions(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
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

        private static int CompareVersions(string first, string second)
        {
            string[] firstParts = first.Split('.');
            string[] secondParts = second.Split('.');
            for (int i = 0; i < firstParts.Length && i < secondParts.Length; i++)
            {
                int firstPart, secondPart;
                bool firstIsNumber = int.TryParse(firstParts[i], out firstPart);
                bool secondIsNumber = int.TryParse(secondParts[i], out secondPart);
                int result;
                if (firstIsNumber && secondIsNumber)
                    result = firstPart.CompareTo(secondPart);
                else if (firstIsNumber != secondIsNumber)
                    result = firstIsNumber ? -1 : 1;
                else
                    result = string.CompareOrdinal(firstParts[i], secondParts[i]);
                if (result != 0)
                    return result;
            }
            return firstParts.Length.CompareTo(secondParts.Length);
        }
    }
}
