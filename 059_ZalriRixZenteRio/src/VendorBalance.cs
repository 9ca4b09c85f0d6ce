/*
 * Holds one vendor's balance as of a transaction date, stored as text; the constructor sets all
 * three values, and the setters stay public.
 */
namespace ZalriRix.ZenteRio
{
    sealed class VendorBalance
    {
        public decimal VendorNumber { get; set; }
        public string TransactionDate { get; set; }
        public decimal Balance { get; set; }

        public VendorBalance(decimal vendorNumber, string transactionDate, decimal balance)
        {
            VendorNumber = vendorNumber;
            TransactionDate = transactionDate;
            Balance = balance;
        }
    }
}
