/*
 * Records a vendor's balance as of a transaction date, which is kept as a string and not parsed.
 */
namespace ZalriRix.BusinessObjects.AP
{
    public class VendorBalance
    {
        public decimal VendorNumber { get; set; }
        public string TransactionDate { get; set; }
        public decimal Balance { get; set; }

        public VendorBalance(
            decimal vendorNumber,
            string transactionDate,
            decimal balance)
        {
            VendorNumber = vendorNumber;
            TransactionDate = transactionDate;
            Balance = balance;
        }
    }
}
