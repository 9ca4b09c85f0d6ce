/*
 * Turns the XML reply to a transaction status query into nested objects for XmlSerializer. The
 * root holds a flat array of TransactionStatusQueryResponses elements, each wrapping one
 * TransactionStatusQueryResponseType. That in turn holds optional Response, VaultResponse,
 * RecurringResponse, TransactionResponse, TransactionSettlementStatus and Customer blocks. The
 * type names repeat those of the payment reply but are separate types in their own namespace, so
 * code must use this namespace to read status replies. All leaf values stay raw strings, missing
 * elements leave null, and empty ones give empty strings.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    /// <summary>
    /// This is top level response object
    /// It contains only one node of type Response_v1TransactionStatustResponses
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Response_v1
    {
        /// <summary>
        /// Array backing the repeated TransactionStatusQueryResponses elements; null until the
        /// deserializer or a caller sets it.
        /// </summary>
        private Response_v1TransactionStatustResponses[] transactionStatusResponseField;
        
        /// <summary>
        /// The element name pinned here differs from the property name, so the XML must carry
        /// TransactionStatusQueryResponses exactly. Items appear as siblings directly under the
        /// root with no wrapper element, one array entry per element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TransactionStatusQueryResponses")]
        public Response_v1TransactionStatustResponses[] TransactionStatustResponse {
            get {
                return this.transactionStatusResponseField;
            }
            set {
                this.transactionStatusResponseField = value;
            }
        }
    }

    /// <summary>
    /// /// This is child node of Response_v1
    /// It contains only one object called Response_ResponseType
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_v1TransactionStatustResponses
    {
        /// <summary>
        /// Holds the single response type child of one TransactionStatusQueryResponses element.
        /// </summary>
        private Response_ResponseType transactionStatusResponseTypeField;

        
        /// <summary>
        /// Maps the element TransactionStatusQueryResponseType to a property of a different name;
        /// editing this string, not the property name, is what changes which element is read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TransactionStatusQueryResponseType")]
        public Response_ResponseType TransactionStatusQueryResponse
        {
            get
            {
                return this.transactionStatusResponseTypeField;
            }
            set
            {
                this.transactionStatusResponseTypeField = value;
            }
        }
    }

    /// <summary>
    /// /// This is child node of Response_v1TransactionStatustResponses object
    /// It holds the Response, VaultResponse, RecurringResponse, TransactionResponse, TransactionSettlementStatus and Customer nodes
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_ResponseType
    {
        /// <summary>
        /// Each block field below stays null when the reply lacks the matching element, so callers
        /// must check the block before reading its values.
        /// </summary>
        private Response_Response responseField;        
        private Response_VaultResponse vaultResponseField;
        /// <summary>
        /// Recurring block holding only a recurring identifier; the payment reply has no such
        /// block.
        /// </summary>
        private Response_RecurringResponse recurringResponseField;
        private Response_TransactionResponse transactionResponseField;
        /// <summary>
        /// Settlement block read from the TransactionSettlementStatus element named in its property
        /// attribute, even though the field name differs.
        /// </summary>
        private Response_TransactionSettlementStatus settlementStatusResponse;        
        private Response_Customer customerField;

        /// <summary>
        /// As in the payment reply, each block name is pinned by an explicit string, so renaming a
        /// property here leaves the XML mapping unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Response")]
        public Response_Response Response
        {
            get
            {
                return this.responseField;
            }
            set
            {
                this.responseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VaultResponse")]
        public Response_VaultResponse VaultResponse
        {
            get
            {
                return this.vaultResponseField;
            }
            set
            {
                this.vaultResponseField = value;
            }
        }

        /// <summary>
        /// Maps RecurringResponse; absent in most replies that carry no recurring data, in which
        /// case it is null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RecurringResponse")]
        public Response_RecurringResponse RecurringResponse
        {
            get
            {
                return this.recurringResponseField;
            }
            set
            {
                this.recurringResponseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TransactionResponse")]
        public Response_TransactionResponse TransactionResponse
        {
            get
            {
                return this.transactionResponseField;
            }
            set
            {
                this.transactionResponseField = value;
            }
        }

        /// <summary>
        /// Maps TransactionSettlementStatus, the source of the transaction type, settlement type,
        /// settlement date and batch reference for a status result.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TransactionSettlementStatus")]
        public Response_TransactionSettlementStatus TransactionSettlementStatus
        {
            get
            {
                return this.settlementStatusResponse;
            }
            set
            {
                this.settlementStatusResponse = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Customer")]
        public Response_Customer Customer
        {
            get
            {
                return this.customerField;
            }
            set
            {
                this.customerField = value;
            }
        }
    }

    /// <summary>
    /// /// Below are sub children  of Response_ResponseType object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Response
    {
        /// <summary>
        /// Raw text of the ResponseIndicator element, with no check of allowed values.
        /// </summary>
        private string responseIndicatorField;

        private string responseCodeField;

        private string responseMessageField;

        /// <summary>
        /// The argument-free attribute uses the property name, so this reads ResponseIndicator;
        /// every such attribute in these classes works the same way.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ResponseIndicator
        {
            get
            {
                return this.responseIndicatorField;
            }
            set
            {
                this.responseIndicatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string ResponseCode
        {
            get
            {
                return this.responseCodeField;
            }
            set
            {
                this.responseCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string ResponseMessage
        {
            get
            {
                return this.responseMessageField;
            }
            set
            {
                this.responseMessageField = value;
            }
        }
    }

    /// <summary>
    /// /// Below are sub children  of Response_ResponseType object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_VaultResponse
    {
        /// <summary>
        /// Vault token kept as text with no format check.
        /// </summary>
        private string guidField;

        private string expirationDateField;

        private string last4Field;

        private string paymentDescriptionField;

        private string paymentTypeIDField;

        /// <summary>
        /// Element names are case-sensitive, so only GUID in capitals fills this property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string GUID
        {
            get
            {
                return this.guidField;
            }
            set
            {
                this.guidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string ExpirationDate
        {
            get
            {
                return this.expirationDateField;
            }
            set
            {
                this.expirationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Last4
        {
            get
            {
                return this.last4Field;
            }
            set
            {
                this.last4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentDescription
        {
            get
            {
                return this.paymentDescriptionField;
            }
            set
            {
                this.paymentDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentTypeID
        {
            get
            {
                return this.paymentTypeIDField;
            }
            set
            {
                this.paymentTypeIDField = value;
            }
        }
    }

    /// <summary>
    /// /// Below are sub children  of Response_ResponseType object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_RecurringResponse
    {
        /// <summary>
        /// Backing field for the one value this block carries.
        /// </summary>
        private string recurringID;

        /// <summary>
        /// Maps the RecurringID element; missing means null, empty means an empty string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string RecurringID
        {
            get
            {
                return this.recurringID;
            }
            set
            {
                this.recurringID = value;
            }
        }
    }

    /// <summary>
    /// /// Below are sub children  of Response_ResponseType object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_TransactionResponse
    {
        /// <summary>
        /// This TransactionResponse has fewer fields than the payment one. XmlSerializer skips
        /// unknown elements by default, so elements such as EntryMode or SignatureImageData in a
        /// status reply are dropped rather than causing an error.
        /// </summary>
        private string authCodeField;

        private string aVSResultField;

        private string cVVResultField;

        private string vANReferenceField;

        private string transactionIDField;

        private string last4Field;

        private string paymentDescriptionField;

        /// <summary>
        /// Amount kept as exact text; parse it before doing any arithmetic.
        /// </summary>
        private string amountField;

        private string paymentTypeIDField;
        private string reference1Field;
        /// <summary>
        /// Transaction date as text; no DateTime parsing, so an unusual format cannot make
        /// deserialization fail.
        /// </summary>
        private string transactionDateField;


        /// <summary>
        /// An empty AuthCode element gives an empty string, and a missing one leaves null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string AuthCode
        {
            get
            {
                return this.authCodeField;
            }
            set
            {
                this.authCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string AVSResult
        {
            get
            {
                return this.aVSResultField;
            }
            set
            {
                this.aVSResultField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string CVVResult
        {
            get
            {
                return this.cVVResultField;
            }
            set
            {
                this.cVVResultField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string VANReference
        {
            get
            {
                return this.vANReferenceField;
            }
            set
            {
                this.vANReferenceField = value;
            }
        }

        /// <summary>
        /// The transaction identifier as echoed back in the reply, held as text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string TransactionID
        {
            get
            {
                return this.transactionIDField;
            }
            set
            {
                this.transactionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Last4
        {
            get
            {
                return this.last4Field;
            }
            set
            {
                this.last4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentDescription
        {
            get
            {
                return this.paymentDescriptionField;
            }
            set
            {
                this.paymentDescriptionField = value;
            }
        }

        /// <summary>
        /// Maps the Amount element; the text is returned unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentTypeID
        {
            get
            {
                return this.paymentTypeIDField;
            }
            set
            {
                this.paymentTypeIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Reference1
        {
            get
            {
                return this.reference1Field;
            }
            set
            {
                this.reference1Field = value;
            }
        }

        /// <summary>
        /// Maps the TransactionDate element with no conversion.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string TransactionDate
        {
            get
            {
                return this.transactionDateField;
            }
            set
            {
                this.transactionDateField = value;
            }
        }
    }

    /// <summary>
    /// /// Below are sub children  of Response_ResponseType object
    /// Type of transaction is for now which needs particular settlement type so that it can be settled.
    /// Settlement type - A value assigned to a transaction that determines how the payment processor will group it (Capture/Settle) with other transactions 
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_TransactionSettlementStatus
    {

        /// <summary>
        /// The settlement values below stay strings even though
        /// TransactionStatusQueryResponseObject holds TransactionType and SettlementType as ints.
        /// Moving them there requires parsing, and parsing the text 08 yields 8, so the leading
        /// zero is lost.
        /// </summary>
        private string transactionTypeField;

        private string settlementTypeField;

        private string settlementDateField;

        /// <summary>
        /// Backing field for the BatchReference element; the field name differs from the element
        /// name, which comes from the property.
        /// </summary>
        private string batchRefField;


        /// <summary>
        /// Maps the TransactionType element as text; parsing it to a number needs a null or empty
        /// check first, since either makes int parsing fail.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string TransactionType
        {
            get
            {
                return this.transactionTypeField;
            }
            set
            {
                this.transactionTypeField = value;
            }
        }

        /// <summary>
        /// Maps the SettlementType element as text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string SettlementType
        {
            get
            {
                return this.settlementTypeField;
            }
            set
            {
                this.settlementTypeField = value;
            }
        }

        /// <summary>
        /// Settlement date kept as text, with no date parsing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string SettlementDate
        {
            get
            {
                return this.settlementDateField;
            }
            set
            {
                this.settlementDateField = value;
            }
        }

        /// <summary>
        /// A batch that is not yet assigned may arrive as an empty element, which gives an empty
        /// string, or as no element at all, which gives null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string BatchReference
        {
            get
            {
                return this.batchRefField;
            }
            set
            {
                this.batchRefField = value;
            }
        }
    }

    /// <summary>
    /// /// Below is another child node of Response_ResponseType object as that indicates customer's information of card holder like name, address, Email... 
    /// </summary>
    /// The object will be populated if provisional payment is established during capture
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Customer
    {

        /// <summary>
        /// Customer child blocks; each is null when its element is absent.
        /// </summary>
        private Response_CustomerName nameField;

        private Response_CustomerAddress addressField;

        private Response_CustomerCompany companyField;

        /// <summary>
        /// Maps the Name element to a first, middle and last name object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_CustomerName Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <summary>
        /// Maps the Address element to the split address object defined below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_CustomerAddress Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <summary>
        /// Maps the Company element, whose address is a single string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_CustomerCompany Company
        {
            get
            {
                return this.companyField;
            }
            set
            {
                this.companyField = value;
            }
        }
    }
    /// <summary>
    /// /// Contains sub childs for Customer node object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_CustomerName
    {
        /// <summary>
        /// Backing fields for the name parts, each filled from an element of the same name as its
        /// property.
        /// </summary>
        private string firstNameField;

        private string miField;
        private string lastNameField;
        [System.Xml.Serialization.XmlElementAttribute()]
        public string FirstName
        {
            get
            {
                return this.firstNameField;
            }
            set
            {
                this.firstNameField = value;
            }
        }

        /// <summary>
        /// Reads the MI element, matched by that exact name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string MI
        {
            get
            {
                return this.miField;
            }
            set
            {
                this.miField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
            }
        }
    }

    /// <summary>
    /// /// Contains sub childs for Customer node object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_CustomerAddress
    {
        /// <summary>
        /// All address parts, including email, telephone and fax, are free text with no format
        /// checks.
        /// </summary>
        private string addressLine1Field;
        private string addressLine2Field;
        private string cityField;
        private string stateField;
        private string zipCodeField;
        private string countryField;
        private string emailAddressField;
        private string telephoneField;
        private string faxField;
        /// <summary>
        /// Each property below maps an element of the same name through the argument-free
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string AddressLine1
        {
            get
            {
                return this.addressLine1Field;
            }
            set
            {
                this.addressLine1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string AddressLine2
        {
            get
            {
                return this.addressLine2Field;
            }
            set
            {
                this.addressLine2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string City
        {
            get
            {
                return this.cityField;
            }
            set
            {
                this.cityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string ZipCode
        {
            get
            {
                return this.zipCodeField;
            }
            set
            {
                this.zipCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Country
        {
            get
            {
                return this.countryField;
            }
            set
            {
                this.countryField = value;
            }
        }

        /// <summary>
        /// Email address as sent, not validated.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string EmailAddress
        {
            get
            {
                return this.emailAddressField;
            }
            set
            {
                this.emailAddressField = value;
            }
        }

        /// <summary>
        /// Telephone number kept as free text, so any punctuation in the reply is preserved.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Telephone
        {
            get
            {
                return this.telephoneField;
            }
            set
            {
                this.telephoneField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Fax
        {
            get
            {
                return this.faxField;
            }
            set
            {
                this.faxField = value;
            }
        }
    }

    /// <summary>
    /// /// Contains sub childs for Customer node object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_CustomerCompany
    {

        /// <summary>
        /// The company's address is one string, not the split address object used for the customer.
        /// </summary>
        private string addressField;

        /// <summary>
        /// Maps the Address element under Company.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }
    }
}
