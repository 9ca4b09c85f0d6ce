/*
 * Orders ListView rows by the text of one sub-item column, for use as a list sorter. The
 * constructor flags choose between three rules: the hidden-column rule, a numeric rule for menu
 * columns, or plain string comparison.
 */
using System;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    class ListViewReportComparer : System.Collections.IComparer
    {
        private int col;
        private bool isMenuColumn;
        private bool isHiddenColumn;


        public ListViewReportComparer(int column, bool isMenuCol, bool isHiddenCol)
        {
            col = column;
            isMenuColumn = isMenuCol;
            isHiddenColumn = isHiddenCol;
        }


        public int Compare(object x, object y)
        {
            var colTextX = ((System.Windows.Forms.ListViewItem)x).SubItems[col].Text;
            var colTextY = ((System.Windows.Forms.ListViewItem)y).SubItems[col].Text;

            if (isHiddenColumn)
            {
                // When exactly one text is empty, the arguments are swapped so that empty cells
                // sort after filled ones rather than before them.
                if (colTextX.Length == 0 && colTextY.Length > 0 || colTextX.Length > 0 && colTextY.Length == 0)
                {
                    return String.Compare(((System.Windows.Forms.ListViewItem)y).SubItems[col].Text, ((System.Windows.Forms.ListViewItem)x).SubItems[col].Text);
                }
                else
                {
                    return String.Compare(((System.Windows.Forms.ListViewItem)x).SubItems[col].Text, ((System.Windows.Forms.ListViewItem)y).SubItems[col].Text);
                }
            }
            else if (isMenuColumn && !IsCustomReport(colTextX, colTextY))
            {
                return CompareValues(colTextX, colTextY);
            }

            return String.Compare(colTextX, colTextY);
        }


        private bool IsCustomReport(string colTextX, string colTextY)
        {
            // If either text starts with "C", the menu rule is skipped and plain string comparison
            // is used.
            return colTextX.StartsWith("C") || colTextY.StartsWith("C");
        }


        private int CompareValues(string x, string y)
        {
            if (x.Contains("-") && y.Contains("-"))
            {
                // The number is the text before the first "-". For example, "12-A" against "3-B"
                // gives 12 > 3, so the result is 1, where string order would put "12" first.
                // int.Parse throws if that prefix is not an integer.
                int xIntValue = int.Parse(x.Substring(0, x.IndexOf("-")));
                int yIntValue = int.Parse(y.Substring(0, y.IndexOf("-")));

                if (xIntValue < yIntValue)
                {
                    return -1;
                }
                if (xIntValue > yIntValue)
                {
                    return 1;
                }
            }

            // Equal prefixes, or a text without "-", compare as equal.
            return 0;
        }
    }
}
