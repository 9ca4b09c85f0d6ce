/*
 * Records the balance and budget of one subaccount under a controlling ledger account for a period
 * and year.
 */
namespace ZalriRix.BusinessObjects.GL
{
    public class LedgerSubaccountBalance
    {
        public decimal RecordNumber { get; set; }
        public decimal LedgerControllingAccount { get; set; }
        public decimal LedgerSubaccount { get; set; }
        public int Period { get; set; }
        public int Year { get; set; }
        public decimal Balance { get; set; }
        public decimal Budget { get; set; }

        /// <summary>
        /// Takes seven positional arguments with four decimals and two ints among them; swapping
        /// ledgerControllingAccount and ledgerSubaccount, or period and year, compiles silently.
        /// </summary>
        public LedgerSubaccountBalance(decimal recordNumber, decimal ledgerControllingAccount, decimal ledgerSubaccount, int period, int year, decimal balance, decimal budget)
        {
            RecordNumber = recordNumber;
            LedgerControllingAccount = ledgerControllingAccount;
            LedgerSubaccount = ledgerSubaccount;
            Period = period;
            Year = year;
            Balance = balance;
            Budget = budget;
        }
    }
}
