/*
 * Defines the XML request graph for a void: application identifiers and a payment entry holding
 * merchant credentials, a transaction base and optional customer and vault sections. VoidHelper
 * fills only the merchant and the transaction base, so Customer and VaultStorage stay null and
 * XmlSerializer leaves those elements out.
 */
using System.Xml.Serialization;
using System;

namespace NorveTor.SpsWrapper.Void
{
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Request_v1
    {        
        public Application_ Application;
        public Payments_ Payments;
    }

    public class Application_
    {
        /// <summary>
        /// Evaluated on every construction, reading from Helper each time.
        /// </summary>
        public string ApplicationID = Helper.GetApplicationID();

        public string LanguageID = Helper.GetLanguageID();
    }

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
        private string merchantIDField;

        private string merchantKeyField;
               
        public string MerchantID
        {
            get
            {
                return this.merchantIDField;
            }
            set
            {
                this.merchantIDField = value;
            }
        }
     
        public string MerchantKey
        {
            get
            {
                return this.merchantKeyField;
            }
            set
            {
                this.merchantKeyField = value;
            }
        }
    }

    /// <summary>
    /// Customer name and address blocks; they are serialized only when set to non-null values.
    /// </summary>
    public class Customer_
    {
        public CustomerName Name;
        public CustomerAddress Address;
    }
}
