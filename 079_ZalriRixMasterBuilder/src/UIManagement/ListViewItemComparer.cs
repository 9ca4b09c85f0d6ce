/*
 * Orders ListView rows by the text of one column, read as a number, a date or plain text as chosen
 * when the comparer is built.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    class ListViewItemComparer : IComparer
    {
        private int col;
        private bool isColDate;
        private bool isColNumber;

        public ListViewItemComparer(int column, bool isColumnDateType, bool isColumnNumberType)
        {
            col = column;
            isColDate = isColumnDateType;
            isColNumber = isColumnNumberType;
        }

        public int Compare(object x, object y)
        {

            // Number mode wins when both flags are set; the text is parsed by Str_Num_Val and
            // compared as decimals, so 10 sorts after 9.
            if (isColNumber)
            {
                decimal numX = MBString.Str_Num_Val((((ListViewItem)x).SubItems[col].Text));
                decimal numY = MBString.Str_Num_Val(((ListViewItem)y).SubItems[col].Text);

                return decimal.Compare(numX, numY);
            }
            else if (isColDate)
            {
                string dteX = ((ListViewItem)x).SubItems[col].Text;
                string dteY = ((ListViewItem)y).SubItems[col].Text;

                // Both dates are converted to the codebase form and then compared as strings, so
                // that form's ordering decides the result.
                dteX = MBDate.ConvertToCodebase(dteX);
                dteY = MBDate.ConvertToCodebase(dteY);
                return String.Compare(dteX, dteY);
            }
            else
            {
                // Plain text uses String.Compare with the current culture.
                return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            }
        }
    }
}
