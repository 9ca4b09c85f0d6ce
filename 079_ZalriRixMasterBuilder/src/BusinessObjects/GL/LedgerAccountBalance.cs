/*
 * Holds one ledger account's balance and budget for a given period and year, under its own record
 * number. The constructor copies all six arguments as given, and none can be null.
 */
namespace ZalriRix.MasterBuilder.BusinessObjects.GL
{
    public class LedgerAccountBalance
    {
        public decimal RecordNumber { get; set; }
        public decimal LedgerAccount { get; set; }
        public int Period { get; set; }
        public int Year { get; set; }
        public decimal Balance { get; set; }
        public decimal Budget { get; set; }

        public LedgerAccountBalance(decimal recordNumber, decimal ledgerAccount, int period,
            int year, decimal balance, decimal budget)
        {
            this.RecordNumber = recordNumber;
            this.LedgerAccount = ledgerAccount;
            this.Period = period;
            this.Year = year;
            this.Balance = balance;
            this.Budget = budget;
        }
    }
}
