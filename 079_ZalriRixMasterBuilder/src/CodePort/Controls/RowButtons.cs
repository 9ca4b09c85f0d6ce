using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Maps the report designer's row type list (Heading, Group1-3, Detail, Subtotal3-1, Total,
    /// No Print, in that order) to the page object row types, which list the same kinds after
    /// None.
    /// </summary>
    internal static class RowButtons
    {
        /// <summary>The row type of a list position; no selection (-1) gives None.</summary>
        internal static PageObject.eRowType GetRowType(int listIndex)
        {
            if (listIndex < 0 || listIndex > (int)PageObject.eRowType.NoPrint - 1)
            {
                return PageObject.eRowType.None;
            }
            return (PageObject.eRowType)(listIndex + 1);
        }

        /// <summary>The list position of a row type; None and the kinds not in the list give -1.</summary>
        internal static int GetRowTypeValue(PageObject.eRowType rowType)
        {
            if (rowType < PageObject.eRowType.Heading || rowType > PageObject.eRowType.NoPrint)
            {
                return -1;
            }
            return (int)rowType - 1;
        }
    }
}
