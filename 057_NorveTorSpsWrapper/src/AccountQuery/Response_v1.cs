/*
 * XmlSerializer types for the account-query reply, read by Communicator.GetAccountQueryResponse.
 * The root is Response_v1 in no namespace. It contains AccountQueryResponse, which holds a
 * Response block with indicator, code and message, a Merchant with ID and key, a Services list and
 * an Active flag. An element missing from the reply leaves its reference property null and Active
 * false, so each level needs a null check before use.
 */
namespace NorveTor.SpsWrapper.AccountQuery {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these accessors instead of into them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Response_v1 {
        
        private Response_AccountQueryResponse accountQueryResponseField;
        
        [System.Xml.Serialization.XmlElementAttribute("AccountQueryResponse")]
        public Response_AccountQueryResponse AccountQueryResponse {
            get {
                return this.accountQueryResponseField;
            }
            set {
                this.accountQueryResponseField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Response {

        /// <summary>
        /// Communicator compares this with "A" before it copies any other account data.
        /// </summary>
        private string responseIndicatorField;

        private string responseCodeField;

        private string responseMessageField;

        /// <summary>
        /// An XmlElement attribute with no name uses the property name as the element name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ResponseIndicator {
            get {
                return this.responseIndicatorField;
            }
            set {
                this.responseIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ResponseMessage {
            get {
                return this.responseMessageField;
            }
            set {
                this.responseMessageField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_AccountQueryResponse {
        
        private Response_Response response;
        
        /// <summary>
        /// The reply type carries a merchant key, which is why Communicator masks the reply text
        /// before logging it.
        /// </summary>
        private Response_Merchant merchant;
        
        private string[] services;
        
        private bool active;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_Response Response {
            get {
                return this.response;
            }
            set {
                this.response = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_Merchant Merchant {
            get {
                return this.merchant;
            }
            set {
                this.merchant = value;
            }
        }
        
        /// <summary>
        /// With no XML attributes, a string array maps to a Services element whose items are child
        /// elements named string. Communicator matches their text against CREDITCARD and
        /// VIRTUALCHECK.
        /// </summary>
        public string[] Services {
            get {
                return this.services;
            }
            set {
                this.services = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer reads this as xs:boolean and accepts true, false, 1 or 0. Any other text
        /// makes Deserialize throw, and an absent element leaves false.
        /// </summary>
        public bool Active {
            get {
                return this.active;
            }
            set {
                this.active = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Merchant {
        
        private string merchantIDField;
        
        private string merchantKeyField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string MerchantID {
            get {
                return this.merchantIDField;
            }
            set {
                this.merchantIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string MerchantKey {
            get {
                return this.merchantKeyField;
            }
            set {
                this.merchantKeyField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Services {
    }
}
