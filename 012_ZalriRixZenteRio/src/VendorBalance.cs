/*
 * Pairs a vendor number with a balance and a transaction date; the constructor fills all three.
 */
namespace ZalriRix.ZenteRio
{
    internal sealed class VendorBalance
    {
        public decimal VendorNumber { get; set; }
        /// <summary>
        /// Kept as a string, so no date parsing happens here.
        /// </summary>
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
