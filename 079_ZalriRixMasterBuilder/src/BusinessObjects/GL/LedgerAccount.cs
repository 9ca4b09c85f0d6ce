/*
 * Carries one general ledger account record. The constructor takes nullable values and turns them
 * into non-null properties: a null string becomes an empty string, and a null number leaves its
 * property at the default of zero.
 */
namespace ZalriRix.MasterBuilder.BusinessObjects.GL
{
    public class LedgerAccount
    {
        public decimal RecordNumber { get; set; }
        public string ShortName { get; set; }
        public string LongName { get; set; }
        public int SubAccount { get; set; }
        public decimal SummaryAccount { get; set; }
        public int CostType { get; set; }
        public decimal BeginningBalance { get; set; }
        public decimal EndingBalance { get; set; }
        public decimal NextCheck { get; set; }
        public decimal NextDeposit { get; set; }
        public decimal StartingBalance { get; set; }
        public int AccountType { get; set; }
        public int DebitCredit { get; set; }
        public string NoteText { get; set; }
        public int JobAsSubaccount { get; set; }
        public int IsCreditCardAccount { get; set; }

        /// <summary>
        /// Only recordNumber is required, and every other argument may be null. nextCheck and
        /// nextDeposit are int? but widen implicitly to the decimal properties they fill.
        /// </summary>
        public LedgerAccount(decimal recordNumber, string shortName, string longName,
            int? subAccount, decimal? summaryAccount, int? costType, decimal? beginningBalance,
            decimal? endingBalance, int? nextCheck, int? nextDeposit, decimal? startingBalance,
            int? accountType, int? debitCredit, string noteText, int? jobAsSubaccount, int? isCreditCardAccount)
        {
            this.RecordNumber = recordNumber;

            // A null name is replaced with string.Empty. Callers can then use Length or string
            // methods on ShortName, LongName and NoteText without a null check.
            if (shortName != null)
                this.ShortName = shortName;
            else
                this.ShortName = string.Empty;

            if (longName != null)
                this.LongName = longName;
            else
                this.LongName = string.Empty;

            // A null number skips the assignment, so the property keeps the type default. Passing
            // null for subAccount gives SubAccount 0, the same result as passing 0, so the two
            // cannot be told apart afterwards.
            if (subAccount != null)
                this.SubAccount = subAccount.Value;

            if (summaryAccount != null)
                this.SummaryAccount = summaryAccount.Value;

            if (costType != null)
                this.CostType = costType.Value;

            if (beginningBalance != null)
                this.BeginningBalance = beginningBalance.Value;

            if (endingBalance != null)
                this.EndingBalance = endingBalance.Value;

            if (nextCheck != null)
                this.NextCheck = nextCheck.Value;

            if (nextDeposit != null)
                this.NextDeposit = nextDeposit.Value;

            if (startingBalance != null)
                this.StartingBalance = startingBalance.Value;

            if (accountType != null)
                this.AccountType = accountType.Value;

            if (debitCredit != null)
                this.DebitCredit = debitCredit.Value;

            if (noteText != null)
                this.NoteText = noteText;
            else
                this.NoteText = string.Empty;

            if (jobAsSubaccount != null)
                this.JobAsSubaccount = jobAsSubaccount.Value;

            if (isCreditCardAccount != null)
                this.IsCreditCardAccount = isCreditCardAccount.Value;
        }
    }
}
