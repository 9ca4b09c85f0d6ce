/*
 * Holds one ledger transaction as plain data: header properties plus TransactionLines, a list of
 * TransactionLine structs, each with separate debit and credit amounts. TotalDebits and
 * TotalCredits are ordinary properties, not sums over the lines, so they hold only what a caller
 * assigns.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.BusinessObjects.GL
{
    public class LedgerTransaction
    {
        /// <summary>
        /// TransactionLine is a struct, so a line taken from TransactionLines is a copy, and edits
        /// must be written back by index.
        /// </summary>
        public struct TransactionLine
        {
            public decimal RecordNumber;
            public int LineNumber;
            public string Description;
            public decimal Account;
            public decimal Subaccount;
            public decimal DebitAmount;
            public decimal CreditAmount;
            public string UserDefined1;
        }

        public decimal RecordNumber { get; set; }
        public string TransactionNumber { get; set; }
        public string TransactionDate { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
        public int Source { get; set; }
        public int Period { get; set; }
        public string EntryDate { get; set; }
        public decimal Vendor { get; set; }
        public string Payee { get; set; }
        public string Payee2 { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public decimal ArchiveRecordNumber { get; set; }
        public string UserName { get; set; }
        public decimal LedgerReference { get; set; }
        public string Notes { get; set; }
        public string Zip { get; set; }
        public decimal CheckAmount { get; set; }
        public int ReconciliationInProcess { get; set; }
        public decimal VoidedTransactionRecord { get; set; }
        public int PostingYear { get; set; }
        public decimal Amount1099 { get; set; }
        public decimal TotalCredits { get; set; }
        public decimal TotalDebits { get; set; }
        public string JobCostGrid { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so a new transaction has zero lines until a
        /// caller adds them.
        /// </summary>
        public List<TransactionLine> TransactionLines = new List<TransactionLine>();
    }
}
