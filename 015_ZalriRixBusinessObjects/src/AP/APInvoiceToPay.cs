/*
 * Holds one invoice chosen for payment, with the amount paid and the discount taken.
 */
namespace ZalriRix.BusinessObjects.AP
{
    public class APInvoiceToPay
    {
        public decimal InvoiceRecordNumber { get; set; }
        public decimal Amount { get; set; }
        public decimal DiscountTaken { get; set; }
    }
}
