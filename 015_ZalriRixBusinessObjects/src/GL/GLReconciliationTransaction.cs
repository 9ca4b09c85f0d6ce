/*
 * Holds one ledger transaction as seen in reconciliation: status, number, date, payee, amount,
 * category and a stored hash string.
 */
using System;

namespace ZalriRix.BusinessObjects.GL
{
    public class GLReconciliationTransaction
    {
        public decimal RecordNumber { get; set; }
        public int ReconciliationStatus { get; set; }
        public string TransactionNumber { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Payee { get; set; }
        public decimal Amount { get; set; }
        public int Category { get; set; }
        public string TransactionHash { get; set; }
    }
}
