using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Forms.BankFeeds
{
    /// <summary>
    /// IComparer for ListView.ListViewItemSorter. Every argument passed to Compare must be a
    /// ListViewItem with a subitem at SortColumn, or the cast or index throws.
    /// </summary>
    public class CreditCardListViewColumnSorter : IComparer
    {
        private int _sortColumn;
        private SortOrder _sortOrder;
        private CaseInsensitiveComparer _objectCompare;
        private bool _isDateColumn;
        private bool _isDecimalColumn;

        /// <summary>
        /// Gets or sets the column to sort by
        /// </summary>
        public int SortColumn
        {
            get => _sortColumn;
            set => _sortColumn = value;
        }

        /// <summary>
        /// Gets or sets the order of sorting
        /// </summary>
        public SortOrder OrderOfSort
        {
            get => _sortOrder;
            set => _sortOrder = value;
        }

        /// <summary>
        /// Gets or sets the object comparer
        /// </summary>
        public CaseInsensitiveComparer ObjectCompare
        {
            get => _objectCompare;
            set => _objectCompare = value;
        }

        /// <summary>
        /// Gets or sets whether the column is a date column
        /// </summary>
        public bool IsDateColumn
        {
            get => _isDateColumn;
            set => _isDateColumn = value;
        }

        /// <summary>
        /// Gets or sets whether the column is a decimal/numeric column
        /// </summary>
        public bool IsNumericColumn
        {
            get => _isDecimalColumn;
            set => _isDecimalColumn = value;
        }

        /// <summary>
        /// Class constructor. Initializes the sorting settings
        /// </summary>
        public CreditCardListViewColumnSorter()
        {
            _sortColumn = 0;
            // Sorting starts switched off until the screen sets an order.
            _sortOrder = SortOrder.None;
            _objectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// Compares two list items according to sorting settings
        /// </summary>
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listItemX = (ListViewItem)x;
            ListViewItem listItemY = (ListViewItem)y;

            // The date flag wins over the numeric flag when both are set.
            if (_isDateColumn)
            {
                // Parse dates and compare them
                string strDateX = MBDate.ConvertToCodebase(listItemX.SubItems[_sortColumn].Text);
                string strDateY = MBDate.ConvertToCodebase(listItemY.SubItems[_sortColumn].Text);
                // Dates are converted to a codebase string first and compared ordinally by
                // culture-aware string compare, so order is only chronological if that string form
                // sorts that way.
                compareResult = string.Compare(strDateX, strDateY);
            }
            else if (_isDecimalColumn)
            {
                // Parse decimals and compare them
                decimal decimalX = StringUtilities.MBString.Str_Num_Val(listItemX.SubItems[_sortColumn].Text);
                decimal decimalY = StringUtilities.MBString.Str_Num_Val(listItemY.SubItems[_sortColumn].Text);
                // Numeric compare, so "10.00" sorts after "9.50", which plain text comparison
                // would reverse.
                compareResult = decimalX.CompareTo(decimalY);
            }
            else
            {
                // Compare as strings (case insensitive)
                compareResult = _objectCompare.Compare(listItemX.SubItems[_sortColumn].Text,
                                                       listItemY.SubItems[_sortColumn].Text);
            }

            // Calculate correct return value based on object comparison
            if (_sortOrder == SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (_sortOrder == SortOrder.Descending)
            {
                // Negating flips the order for descending, e.g. 1 becomes -1.
                return -compareResult;
            }
            else
            {
                // With SortOrder.None every pair compares equal, leaving the sort with no ordering
                // to apply.
                return 0;
            }
        }
    }
}
