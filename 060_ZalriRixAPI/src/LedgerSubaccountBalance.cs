/*
 * Holds the balance and budget of one ledger subaccount under its controlling account for one
 * period and year, together with a record number; the constructor fills all seven properties,
 * which stay settable afterwards.
 */
namespace ZalriRix.API
{
	public class LedgerSubaccountBalance
	{
		public decimal RecordNumber
		{
			get;
			set;
		}

		public decimal LedgerControllingAccount
		{
			get;
			set;
		}

		public decimal LedgerSubaccount
		{
			get;
			set;
		}

		public int Period
		{
			get;
			set;
		}

		public int Year
		{
			get;
			set;
		}

		public decimal Balance
		{
			get;
			set;
		}

		public decimal Budget
		{
			get;
			set;
		}

		public LedgerSubaccountBalance(decimal recordNumber, decimal ledgerControllingAccount, decimal ledgerSubaccount, int period, int year, decimal balance, decimal budget)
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
