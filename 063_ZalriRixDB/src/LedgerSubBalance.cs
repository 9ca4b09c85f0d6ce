namespace ZalriRix.DB
{
    /// <summary>
    /// Represents a LedgerBalances table row
    /// </summary>
    public class LedgerSubBalance
    {
        /// <summary>
        /// Record number
        /// </summary>
        public decimal RecordNumber { get; set; }

        /// <summary>
        /// Ledger account
        /// </summary>
        public decimal LedgerControllingAccount { get; set; }

        /// <summary>
        /// Ledger subaccount
        /// </summary>
        public decimal LedgerSubaccount { get; set; }

        /// <summary>
        /// Period
        /// </summary>
        public int Period { get; set; }

        /// <summary>
        /// Year
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Balance
        /// </summary>
        public decimal Balance { get; set; }

        /// <summary>
        /// Budget
        /// </summary>
        public decimal Budget { get; set; }

        /// <summary>
        /// Stores each argument as given. No range check is made on period or year, and record
        /// number, account and subaccount are all held as decimals.
        /// </summary>
        public LedgerSubBalance(decimal recordNumber, decimal ledgerControllingAccount, decimal ledgerSubaccount, int period, int year, decimal balance, decimal budget)
        {
            this.RecordNumber = recordNumber;
            this.LedgerControllingAccount = ledgerControllingAccount;
            this.LedgerSubaccount = ledgerSubaccount;
            this.Period = period;
            this.Year = year;
            this.Balance = balance;
            this.Budget = budget;
        }
    }
}
