/*
 * Defines the object graph that XmlSerializer turns into a transaction status query request: a
 * root holding application identifiers and one query, which pairs merchant credentials with the
 * transaction ID to look up. TransactionStatusQueryHelper builds this graph from a
 * TransactionStatusQueryObject and serializes it, and each public field or property becomes a
 * child element named after the member.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    /// <summary>
    /// The empty namespace keeps the root element Request_v1 unqualified in the output XML.
    /// </summary>
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Request_v1
    {        
        public Application_ Application;
        public TransactionStatus_Queries TransactionStatusQueries;
    }

    public class Application_
    {
        /// <summary>
        /// Both initializers run on every construction, so each new Application_ reads its values
        /// from Helper at that moment.
        /// </summary>
        public string ApplicationID = Helper.GetApplicationID();

        public string LanguageID = Helper.GetLanguageID();
    }

    public class TransactionStatus_Queries
    {
        public TransactionStatus_QueryType TransactionStatusQueryType;                
    }

    public class TransactionStatus_QueryType
    {
        public Merchant_ Merchant;
        
        public string TransactionID;        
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
