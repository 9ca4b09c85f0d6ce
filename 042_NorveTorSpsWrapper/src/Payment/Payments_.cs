/*
 * Nodes of the payment request below Payments. A PaymentType groups the merchant credentials, the
 * transaction fields, a customer with name and address, and an optional vault storage node.
 * Elements take the member names, so the underscored class names never appear in the XML. Null
 * members, such as an unset VaultStorage, are left out.
 */
using System;

namespace NorveTor.SpsWrapper.Payment
{
   public class Payments_
    {
        public Payment_Type PaymentType;
    }

   public class Payment_Type
    {
        public Merchant_ Merchant;
        public Transaction_Base TransactionBase;
        public Customer_ Customer;
        public Vault_Storage VaultStorage;
    }

   public class Merchant_
   {
        public String MerchantID { get; set; }
        public String MerchantKey { get; set; }
   }

   public class Transaction_Base
   {
        public String TransactionID { get; set; }
        public String TransactionType { get; set; }
        public String Reference1 { get; set; }
        public String Amount { get; set; }
   }

   public class Customer_
   {
       public Customer_Name Name;
       public Customer_Address Address;
   }

   public class Customer_Name
   {
        public String FirstName { get; set; }
        public String MI { get; set; }
        public String LastName { get; set; }
   }

   public class Customer_Address
   {
       public String AddressLine1 { get; set; }
       public String AddressLine2 { get; set; }
       public String City { get; set; }
       public String State { get; set; }
       public String ZipCode { get; set; }
       public String Country { get; set; }
       public String EmailAddress { get; set; }
       public String Telephone { get; set; }
       public String Fax { get; set; }
    }

    /// <summary>
    /// Service holds CREATE or UPDATE as set by PaymentHelper, and GUID is filled only for UPDATE.
    /// </summary>
    public class Vault_Storage
    {
        public String Service { get; set; }
        public String GUID { get; set; }
    }
}
