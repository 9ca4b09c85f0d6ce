/*
 * Inputs for a credit request: merchant ID and key, transaction ID, transaction type, an amount
 * held as a string, and VANReference, passed to CreditHelper.PopulateData.
 */
namespace NorveTor.SpsWrapper.Credit
{
   public class CreditObject
    {
        public string MerchantID = string.Empty;
        public string MerchantKey = string.Empty;
        
        public string TransactionID = string.Empty;

        public string TransactionType = string.Empty;
        public string Amount = string.Empty;
        public string VANReference = string.Empty;
    }
}
