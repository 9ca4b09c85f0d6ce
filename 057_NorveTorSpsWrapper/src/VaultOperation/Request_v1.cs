/*
 * Defines the request graph for a vault operation: application identifiers plus merchant
 * credentials and a Vault_Storage block. VaultOperationHelper fills it from a
 * VaultOperationObject, and XmlSerializer writes it with Request_v1 as an unqualified root
 * element.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.VaultOperation
{
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Request_v1
    {
        public Application_ Application;        
        public Vault_Operation VaultOperation;
    }
    
    public class Application_
    {
        /// <summary>
        /// These initializers run on every construction and read their values from Helper each time
        /// a request is built.
        /// </summary>
        public string ApplicationID = Helper.GetApplicationID();

        public string LanguageID = Helper.GetLanguageID();
    }
    
    public class Vault_Operation
    {
        public Merchant_ Merchant;        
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
}
