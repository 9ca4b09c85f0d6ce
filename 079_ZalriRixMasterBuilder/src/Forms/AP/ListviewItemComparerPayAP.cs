using System.Collections;
using System.Windows.Forms;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    /// <summary>
    /// Orders pay-AP list rows. Column 2 is paytype, column 1 is check number, and any other column
    /// is vendor number. The item's Text holds the value used as a tie-breaker.
    /// </summary>
    internal class ListViewItemComparerPayAP : IComparer
    {
        private int column;

        public ListViewItemComparerPayAP()
        {
            column = 0;
        }

        public ListViewItemComparerPayAP(int columnClicked)
        {
            column = columnClicked;
        }

        // Determine whether one Listviewitem sorts before, after,
        // or is equal to the second.
        public int Compare(object x, object y)
        {
            // When column 2 of both x and y is non-empty, both rows are compared by the numeric value of
            // their Text. Otherwise the column strings are compared in reverse order. Both rows'
            // columns are checked.
            if (column == 2)
            {
                // If we get here, we're sorting the paytype column, 
                // which we store as a 2-digit string.  If there's a 
                // string in the wkpaytype item, we should sort it 
                // as a number.  Otherwise, we should sort it as a string.
                decimal wkpaytypex = MBString.Str_Num_Val(((ListViewItem)x).Text);
                decimal wkpaytypey = MBString.Str_Num_Val(((ListViewItem)y).Text);

                string stringType1 = ((ListViewItem)x).SubItems[column].Text;
                string stringType2 = ((ListViewItem)y).SubItems[column].Text;

                if (stringType1.Length > 0 && stringType2.Length > 0)
                {
                    // If we have a string, sort on the numeric values.
                    return decimal.Compare(wkpaytypex, wkpaytypey);
                }
                else
                {
                    int sortVal = -1;
                    sortVal = string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
                    // Reversing the sign puts rows in descending string order. For example, "B"
                    // sorts before "A".
                    sortVal = sortVal * -1;  //mult -1 to key off of something other than 0 and to reverse the display order
                    return sortVal;
                }
            }
            else if (column == 1)
            {
                // If we get here, we're sorting the Check Number column,
                // which we store as a 6-digit string.  Convert that to 
                // a number and compare.
                decimal x1 = MBString.Str_Num_Val(((ListViewItem)x).SubItems[column].Text);
                decimal y1 = MBString.Str_Num_Val(((ListViewItem)y).SubItems[column].Text);
                // Numeric comparison makes "000010" sort after "000009". Equal check numbers fall
                // back to the string order of Text.
                if (decimal.Compare(x1, y1) == 0)
                {
                    //Same check number, sort on paytype (stored in Text property of the listview item
                    return string.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
                }
                else
                {
                    return decimal.Compare(x1, y1);
                }
            }
            else
            {
                // If we're not sorting on column 1 or 2, then we must be 
                // sorting on Vendor Number, which is also stored as 
                // a string.  Convert the numbers to decimals and
                // compare them for a sort order.
                decimal x1 = MBString.Str_Num_Val(((ListViewItem)x).Text);
                decimal y1 = MBString.Str_Num_Val(((ListViewItem)y).Text);
                // If the numeric values of Text are equal, the string order of Text breaks the
                // tie. That means values like "1" and "01" still get a stable order.
                if (decimal.Compare(x1, y1) == 0)
                {
                    //Same vendor number, sort on paytype (stored in Text property of the listview item
                    return string.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
                }
                else
                {
                    return decimal.Compare(x1, y1);
                }
            }
        }
    }
}
