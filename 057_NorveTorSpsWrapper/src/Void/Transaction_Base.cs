/*
 * Plain data classes holding only string auto-properties: a transaction record, a customer name, a
 * customer address with contact fields, and a service/GUID pair. None of them validates input or
 * refers to another, and every property starts as null.
 */
namespace NorveTor.SpsWrapper.Void
{
    public class Transaction_Base
    {
        public string TransactionID { get; set; }
        public string TransactionType { get; set; }
        public string VANReference { get; set; }
        /// <summary>
        /// Held as a string, so no numeric format or range is checked here.
        /// </summary>
        public string Amount { get; set; }
    }
    public class CustomerName
    {
        public string FirstName { get; set; }
        public string MI { get; set; }
        public string LastName { get; set; }
    }
    public class CustomerAddress
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string EmailAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
    }
    /// <summary>
    /// It has the same members as VaultOperation.Vault_Storage but is a separate type.
    /// </summary>
    public class Vault_Storage
    {
        public string Service { get; set; }
        public string GUID { get; set; }
    }


}
