/*
 * Holds one transaction from a bank feed, with its payee and address details, posted date and
 * status, plus the ledger records it may match: candidates found, ones assigned by a user, and one
 * auto-matched record.
 */
using System.Collections.Generic;
using System;

namespace ZalriRix.BusinessObjects.GL
{
    public class BankFeedsTransaction
    {
        /// <summary>
        /// Both match lists are created with each instance, so they start empty rather than null.
        /// </summary>
        public List<decimal> PossibleLedgerRecordMatches = new List<decimal>();
        public List<decimal> UserAssignedLedgerRecordMatches = new List<decimal>();

        public string TransactionHash { get; set; }
        public int TransactionId { get; set; }
        public string BankAccountId { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// TransactionAmount is double while ledger amounts here are decimal; comparing them needs
        /// an explicit conversion, since C# has no implicit conversion between the two.
        /// </summary>
        public double TransactionAmount { get; set; }
        public string CheckNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string Name { get; set; }
        public string ExtendedName { get; set; }
        public string PayeeId { get; set; }
        public string DisplayedPayee { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public DateTime PostedDate { get; set; }
        public int Category { get; set; }
        public int ReconciliationStatus { get; set; }
        public decimal AutoMatchedLedgerRecord { get; set; }
    }
}
