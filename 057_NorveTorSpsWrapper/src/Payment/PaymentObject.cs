/*
 * Input for PaymentHelper.PopulateData: merchant credentials, transaction data, and customer name
 * and contact details as strings, plus the vault settings. Every string starts empty rather than
 * null, so the Length checks in PopulateData hold unless a caller assigns null.
 */
namespace NorveTor.SpsWrapper.Payment
{
    public class PaymentObject
    {
        public string MerchantID = string.Empty;
        public string MerchantKey = string.Empty;
        public string TransactionID = string.Empty;
        public string TransactionType = string.Empty;
        public string Reference1 = string.Empty;
        public string Amount = string.Empty;
        public string FirstName = string.Empty;
        public string MI = string.Empty;
        public string LastName = string.Empty;
        public string AddressLine1 = string.Empty;
        public string AddressLine2 = string.Empty;
        public string City = string.Empty;
        public string State = string.Empty;
        public string ZipCode = string.Empty;
        public string Country = string.Empty;
        public string EmailAddress = string.Empty;
        public string Telephone = string.Empty;
        public string Fax = string.Empty;
        /// <summary>
        /// When true, an empty GUID produces a vault CREATE, and a non-empty GUID produces an
        /// UPDATE that carries it.
        /// </summary>
        public bool IncludeVaultStorage = false;
        public string GUID = string.Empty;
    }
}
