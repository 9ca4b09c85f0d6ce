/*
 * Records one ledger account's balance and budget for a period and year, all set by the
 * constructor.
 */
namespace ZalriRix.BusinessObjects.GL
{
    public class LedgerAccountBalance
    {
        public decimal RecordNumber { get; set; }
        public decimal LedgerAccount { get; set; }
        public int Period { get; set; }
        public int Year { get; set; }
        public decimal Balance { get; set; }
        public decimal Budget { get; set; }

        /// <summary>
        /// The arguments are positional and several are decimal, so swapping balance and budget, or
        /// record number and account, still compiles.
        /// </summary>
        public LedgerAccountBalance(decimal recordNumber, decimal ledgerAccount, int period, int year, decimal balance, decimal budget)
        {
            RecordNumber = recordNumber;
            LedgerAccount = ledgerAccount;
            Period = period;
            Year = year;
            Balance = balance;
            Budget = budget;
        }
    }
}
