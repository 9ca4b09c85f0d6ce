/*
 * Describes the XML shape of a transaction status query reply so that XmlSerializer can read it
 * into objects. The root holds an array of responses, and each one wraps a single response-type
 * node. That node carries optional sections: the result triple (indicator, code, message), vault
 * storage details, a recurring ID, transaction details, settlement status and customer data. Every
 * leaf value is kept as a string, so any numeric or date parsing falls to the caller, and a
 * section absent from the XML leaves its property null rather than an empty object.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    /// <summary>
    /// Serializable only matters to runtime serializers and is ignored by XmlSerializer;
    /// DebuggerStepThrough makes the debugger step over these accessors instead of into them, and
    /// both attributes repeat on every class below.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Response_v1
    {
        /// <summary>
        /// Backing field for the array of per-query responses; it stays null when the reply has no
        /// TransactionStatusQueryResponses element.
        /// </summary>
        private Response_v1TransactionStatustResponses[] transactionStatusResponseField;


        /// <summary>
        /// XmlElement on an array means each TransactionStatusQueryResponses element directly under
        /// the root becomes one array item, with no wrapping list element, so two such elements
        /// yield a two-item array. Only the element name in the attribute must match the XML; the
        /// property name can change freely.
        /// </summary>
        [XmlElement("TransactionStatusQueryResponses")]
        public Response_v1TransactionStatustResponses[] TransactionStatustResponse
        {
            get
            {
                return this.transactionStatusResponseField;
            }
            set
            {
                this.transactionStatusResponseField = value;
            }
        }
    }


    /// <summary>
    /// One entry of the response array, which only forwards to the single response-type node inside
    /// it.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_v1TransactionStatustResponses
    {
        /// <summary>
        /// Null when the TransactionStatusQueryResponseType element is missing, so readers must
        /// check it before descending.
        /// </summary>
        private Response_ResponseType transactionStatusResponseTypeField;


        /// <summary>
        /// Binds the XML element TransactionStatusQueryResponseType to a property named without the
        /// Type suffix; renaming the property is harmless, but changing the string breaks binding.
        /// </summary>
        [XmlElement("TransactionStatusQueryResponseType")]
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
    /// Container for the sections of one response; each property is set only if its element
    /// appears, so any combination of null and non-null sections can come back.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_ResponseType
    {
        private Response_Response responseField;

        private Response_VaultResponse vaultResponseField;

        private Response_RecurringResponse recurringResponseField;

        private Response_TransactionResponse transactionResponseField;

        /// <summary>
        /// Named differently from the other backing fields, but it is the one behind
        /// TransactionSettlementStatus.
        /// </summary>
        private Response_TransactionSettlementStatus settlementStatusResponse;

        private Response_Customer customerField;

        /// <summary>
        /// The result block; its three values match the ResponseIndicator, ResponseCode and
        /// ResponseMessage string fields of TransactionStatusQueryResponseObject one to one.
        /// </summary>
        [XmlElement("Response")]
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


        /// <summary>
        /// Vault details; XmlSerializer matches element names case-sensitively, so the element must
        /// be spelled exactly VaultResponse.
        /// </summary>
        [XmlElement("VaultResponse")]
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
        /// Section that holds only a recurring ID.
        /// </summary>
        [XmlElement("RecurringResponse")]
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


        /// <summary>
        /// Transaction details block, bound by the exact element name TransactionResponse.
        /// </summary>
        [XmlElement("TransactionResponse")]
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
        /// Settlement section; its four strings line up with TransactionType, SettlementType,
        /// SettlementDate and SettlementBatchReference in TransactionStatusQueryResponseObject,
        /// where the first two are ints and would need converting when copied.
        /// </summary>
        [XmlElement("TransactionSettlementStatus")]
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


        /// <summary>
        /// Customer section, itself split into name, address and company sub-elements.
        /// </summary>
        [XmlElement("Customer")]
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
    /// Result block of a reply; all three values are strings, so a numeric code such as 0 arrives
    /// as the text "0" and must be compared as text or parsed first.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_Response
    {

        private string responseIndicatorField;

        private string responseCodeField;

        private string responseMessageField;

        /// <summary>
        /// An empty XmlElement attribute uses the property name, so the element must be spelled
        /// ResponseIndicator; a missing element leaves null, while an empty element gives an empty
        /// string.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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
    /// Vault storage details (GUID, expiry, last four digits, description and payment type), all
    /// kept as raw text.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_VaultResponse
    {
        private string guidField;

        private string expirationDateField;

        private string last4Field;

        private string paymentDescriptionField;

        private string paymentTypeIDField;

        /// <summary>
        /// The element is GUID in upper case, so an element spelled Guid would not bind; the value
        /// stays a string and its format is not checked here.
        /// </summary>
        [XmlElement()]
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


        /// <summary>
        /// The expiry is not parsed into a date, so whatever format the service sends reaches the
        /// caller unchanged.
        /// </summary>
        [XmlElement()]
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


        /// <summary>
        /// Kept as text, so leading zeros such as in 0042 survive.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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
    /// Single-value section carrying the recurring ID.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_RecurringResponse
    {
        private string recurringID;

        [XmlElement()]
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
    /// Transaction details of a reply as eleven strings; Amount and TransactionDate stay text, so a
    /// value like 10.50 keeps its exact formatting until a caller parses it.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_TransactionResponse
    {
        private string authCodeField;

        private string aVSResultField;

        private string cVVResultField;

        private string vANReferenceField;

        private string transactionIDField;

        private string last4Field;

        private string paymentDescriptionField;

        private string amountField;

        private string paymentTypeIDField;

        private string reference1Field;

        private string transactionDateField;

        [XmlElement()]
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


        /// <summary>
        /// The element name is AVSResult with exactly this casing; CVVResult follows the same rule.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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


        /// <summary>
        /// VoidObject has a string field with the same name, so no conversion is needed between the
        /// two.
        /// </summary>
        [XmlElement()]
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
        /// Transaction ID as text, the same string form that TransactionStatusQueryObject and
        /// VoidObject hold.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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
        /// Amount is not converted to a number here, so culture-specific parsing is left to the
        /// reader.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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
        /// Mirrored by the string TransactionDate in VoidResponseObject, so it copies across
        /// without conversion.
        /// </summary>
        [XmlElement()]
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
    /// Settlement state of the queried transaction, with type codes, date and batch reference, all
    /// as strings.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_TransactionSettlementStatus
    {
        private string transactionTypeField;

        private string settlementTypeField;

        private string settlementDateField;

        private string batchRefField;

        /// <summary>
        /// Arrives as text, while TransactionStatusQueryResponseObject.TransactionType is an int,
        /// so copying it needs int parsing and a non-numeric value would fail there.
        /// </summary>
        [XmlElement()]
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
        /// Same conversion applies: text here, int in the flat response object.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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
        /// The element is BatchReference; the backing field uses a shorter name, and the flat
        /// response object calls the same value SettlementBatchReference.
        /// </summary>
        [XmlElement()]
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
    /// Groups three optional parts of the customer data, and each part is null when its element is
    /// missing.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_Customer
    {
        private Response_CustomerName nameField;
        private Response_CustomerAddress addressField;
        private Response_CustomerCompany companyField;

        [XmlElement()]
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

        [XmlElement()]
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

        [XmlElement()]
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
    /// Customer name split into first name, middle initial and last name.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_CustomerName
    {
        private string firstNameField;

        private string miField;

        private string lastNameField;

        [XmlElement()]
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
        /// The element name is MI in capitals.
        /// </summary>
        [XmlElement()]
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


        [XmlElement()]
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
    /// Postal and contact details as nine strings, none of them validated or normalised here.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_CustomerAddress
    {
        private string addressLine1Field;

        private string addressLine2Field;

        private string cityField;

        private string stateField;

        private string zipCodeField;

        private string countryField;

        private string emailAddressField;

        private string telephoneField;

        private string faxField;

        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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


        [XmlElement()]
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
    /// Company section holding a single Address string, separate from the structured
    /// Response_CustomerAddress.
    /// </summary>
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    public class Response_CustomerCompany
    {
        private string addressField;

        [XmlElement()]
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
