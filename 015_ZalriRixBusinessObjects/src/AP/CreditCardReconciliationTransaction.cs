/*
 * Holds one credit card transaction being reconciled: its account, status code, date, payee,
 * amount and a stored hash string.
 */
using System;

namespace ZalriRix.BusinessObjects.AP
{
    public class CreditCardReconciliationTransaction
    {
        public decimal RecordNumber { get; set; }
        public string CreditCardAccount { get; set; }
        public int ReconciliationStatus { get; set; }
        public string TransactionNumber { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Payee { get; set; }
        public decimal Amount { get; set; }
        public string TransactionHash { get; set; }
    }
}
