/*
 * Describes one general ledger account: names, balances, next check and deposit numbers, type
 * codes and flags. The second constructor takes nullable values as read from storage and turns
 * nulls into safe defaults.
 */
using System;

namespace ZalriRix.BusinessObjects.GL
{
    public class LedgerAccount
    {
        public decimal RecordNumber { get; set; }
        /// <summary>The account (record) number under the name the payroll screens use.</summary>
        public decimal AccountNumber { get { return RecordNumber; } set { RecordNumber = value; } }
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
        /// <summary>
        /// Account types (lgract.acttyp) that the posting rules tell apart.
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// AccountType is a plain int, so tests against these values need a cast, for example
            /// AccountType == (int)Types.DirectCosts matches 13.
            /// </summary>
            WorkInProgress = 3,
            DirectCosts = 13,
            EquipmentCosts = 14,
        }

        public int AccountType { get; set; }
        public int DebitCredit { get; set; }
        public string NoteText { get; set; }
        public int JobAsSubaccount { get; set; }
        public int IsCreditCardAccount { get; set; }

        /// <summary>
        /// Leaves every property at its default, so ShortName, LongName and NoteText stay null
        /// here, unlike the other constructor, which never leaves them null.
        /// </summary>
        public LedgerAccount()
        {
        }

        /// <summary>
        /// Null string arguments become String.Empty; a null numeric argument is skipped, leaving
        /// that property at 0. For example, costType null gives CostType 0, and noteText null gives
        /// NoteText "".
        /// </summary>
        public LedgerAccount(decimal recordNumber, string shortName, string longName, int? subAccount, decimal? summaryAccount,
            int? costType, decimal? beginningBalance, decimal? endingBalance, int? nextCheck, int? nextDeposit,
            decimal? startingBalance, int? accountType, int? debitCredit, string noteText, int? jobAsSubaccount, int? isCreditCardAccount)
        {
            this.RecordNumber = recordNumber;

            if (shortName == null)
            {
                this.ShortName = String.Empty;
            }
            else
            {
                this.ShortName = shortName;
            }

            if (longName == null)
            {
                this.LongName = String.Empty;
            }
            else
            {
                this.LongName = longName;
            }

            if (subAccount != null)
            {
                this.SubAccount = subAccount.Value;
            }

            if (summaryAccount != null)
            {
                this.SummaryAccount = summaryAccount.Value;
            }

            if (costType != null)
            {
                this.CostType = costType.Value;
            }

            if (beginningBalance != null)
            {
                this.BeginningBalance = beginningBalance.Value;
            }

            if (endingBalance != null)
            {
                this.EndingBalance = endingBalance.Value;
            }

            // nextCheck and nextDeposit arrive as int? but are stored in decimal properties; the
            // int value widens without loss.
            if (nextCheck != null)
            {
                this.NextCheck = nextCheck.Value;
            }

            if (nextDeposit != null)
            {
                this.NextDeposit = nextDeposit.Value;
            }

            if (startingBalance != null)
            {
                this.StartingBalance = startingBalance.Value;
            }

            if (accountType != null)
            {
                this.AccountType = accountType.Value;
            }

            if (debitCredit != null)
            {
                this.DebitCredit = debitCredit.Value;
            }

            if (noteText == null)
            {
                this.NoteText = String.Empty;
            }
            else
            {
                this.NoteText = noteText;
            }

            if (jobAsSubaccount != null)
            {
                this.JobAsSubaccount = jobAsSubaccount.Value;
            }

            if (isCreditCardAccount != null)
            {
                this.IsCreditCardAccount = isCreditCardAccount.Value;
            }
        }
    }
}
