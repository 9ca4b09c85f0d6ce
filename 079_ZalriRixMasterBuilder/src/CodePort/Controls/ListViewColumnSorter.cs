using ZalriRix.MasterBuilder.Forms.BankFeeds;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// The list view item sorter of the e-mail document lists: the same sorter the bank feed lists
    /// use (SortColumn, OrderOfSort, IsDateColumn, IsNumericColumn).
    /// </summary>
    public class ListViewColumnSorter : CreditCardListViewColumnSorter
    {
    }
}
