/*
 * Models a general ledger transaction: a header with payee, address, period and status details,
 * and a list of TransactionLine objects carrying the account, subaccount and debit or credit
 * amounts. TotalCredits and TotalDebits are stored values; nothing here sums them from the lines
 * or checks that they balance.
 */
using System.Collections.Generic;

namespace ZalriRix.BusinessObjects.GL
{
    public class LedgerTransaction
    {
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
        /// Created with each instance, so a new transaction has an empty, non-null line list.
        /// </summary>
        public List<TransactionLine> TransactionLines = new List<TransactionLine>();

        /// <summary>
        /// TransactionLine is a class, not a struct like the invoice lines, so a line taken from
        /// the list can be edited in place and the change shows in the list.
        /// </summary>
        public class TransactionLine
        {
            public decimal RecordNumber { get; set; }
            public int LineNumber { get; set; }
            public string Description { get; set; }
            public decimal Account { get; set; }
            public decimal Subaccount { get; set; }
            /// <summary>
            /// Debit and credit are separate fields; nothing here stops one line from carrying
            /// both.
            /// </summary>
            public decimal DebitAmount { get; set; }
            public decimal CreditAmount { get; set; }
            public string UserDefined1 { get; set; }
        }
    }
}
