/*
 * Mutable value struct grouping a record number with totals of payments, discounts and credits.
 */
namespace ZalriRix.Reporting
{
    public struct PaymentHistoryType
    {
        public decimal RecNum;
        public decimal TotalPayments;
        public decimal TotalDiscountsTaken;
        public decimal TotalCreditsTaken;
    }
}
