/*
 * Holds the merchant ID and key that AccountQueryHelper.PopulateData copies into the request.
 */
namespace NorveTor.SpsWrapper.AccountQuery
{
    public class AccountQueryObject
    {
        public string MerchantID = string.Empty;
        public string MerchantKey = string.Empty;
    }
}
