/*
 * XML object model for the payment gateway's response, read with XmlSerializer. The Response_v1
 * root holds repeated PaymentResponses elements, and each wraps one PaymentResponseType that may
 * contain a Response status, a VaultResponse, a TransactionResponse and a Customer. Every leaf
 * value, Amount and TransactionDate included, is kept as a string, so any conversion to numbers or
 * dates is left to the code that reads the tree. Elements missing from the XML leave their members
 * null, so each level has to be checked before use.
 */
using System.Xml.Serialization;


namespace NorveTor.SpsWrapper.Payment
{
    /// <summary>
    /// Serializable serves runtime serialization and is not needed by XmlSerializer.
    /// DebuggerStepThrough makes the debugger step over these accessors. Because the XmlRoot
    /// attribute names no element and sets an empty namespace, the root is expected as an element
    /// called Response_v1 with no XML namespace.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Response_v1
    {
        /// <summary>
        /// Holds one entry per PaymentResponses element, in document order.
        /// </summary>
        private Response_v1PaymentResponses[] paymentResponseField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PaymentResponses")]
        public Response_v1PaymentResponses[] PaymentResponse
        {
            // The XML name differs from the property name: the document uses PaymentResponses,
            // while code reads PaymentResponse. Because the attribute is on an array, the items
            // sit directly under the root as repeated elements with no wrapping list element. For
            // example, two PaymentResponses siblings give an array of length two.
            get
            {
                return this.paymentResponseField;
            }
            set
            {
                this.paymentResponseField = value;
            }
        }
    }

    /// <summary>
    /// One entry of the root array. Its only content is a single PaymentResponseType element, so a
    /// PaymentResponses element without that child yields an entry whose PaymentResponseType is
    /// null.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_v1PaymentResponses
    {
        private Response_ResponseType paymentResponseTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PaymentResponseType")]
        public Response_ResponseType PaymentResponseType
        {
            get
            {
                return this.paymentResponseTypeField;
            }
            set
            {
                this.paymentResponseTypeField = value;
            }
        }
    }

    /// <summary>
    /// Groups the parts of one payment response. Any of the four children can be absent; for
    /// example, a reply with no VaultResponse element leaves VaultResponse null, so each property
    /// needs a null check before its members are read.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_ResponseType
    {
        /// <summary>
        /// Each of these four fields is set only when the element named in its property's
        /// XmlElement attribute is present in the document.
        /// </summary>
        private Response_Response responseField;
        private Response_VaultResponse vaultResponseField;
        private Response_TransactionResponse transactionResponseField;
        private Response_Customer customerField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    /// Status part of a response: indicator, code and message, all kept as raw strings and not
    /// interpreted here. A missing element leaves its property null rather than empty.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Response
    {
        private string responseIndicatorField;

        /// <summary>
        /// ResponseCode is a string, so codes with leading zeros or letters survive unchanged.
        /// </summary>
        private string responseCodeField;

        private string responseMessageField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    /// Vault storage result, read from the VaultResponse element. A PaymentObject that sends a
    /// non-empty value in GUID produces an UPDATE request instead of CREATE. Last4,
    /// PaymentDescription and PaymentTypeID appear here as well as on TransactionResponse.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_VaultResponse
    {
        private string guidField;
        /// <summary>
        /// ExpirationDate is read as plain text with no date format imposed, and
        /// PaymentResponseObject has no field for it.
        /// </summary>
        private string expirationDateField;
        /// <summary>
        /// Last4 and PaymentDescription exist on both VaultResponse and TransactionResponse.
        /// PaymentResponseObject has one field for each, so only one of the two sources fits there.
        /// </summary>
        private string last4Field;
        private string paymentDescriptionField;
        private string paymentTypeIDField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    /// Transaction result with eleven values, among them AuthCode, AVSResult, CVVResult,
    /// identifiers, amount and date. All are strings exactly as the XML carries them, and an absent
    /// element leaves its property null.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_TransactionResponse
    {
        private string authCodeField;
        private string aVSResultField;
        private string cVVResultField;
        /// <summary>
        /// VANReference uses the same name as the field the credit request's transaction block
        /// sends from CreditObject.
        /// </summary>
        private string vANReferenceField;
        private string transactionIDField;
        private string last4Field;
        private string paymentDescriptionField;
        /// <summary>
        /// Amount stays text here, while PaymentResponseObject.Amount is a decimal. A value such as
        /// 12.50 must be parsed before it can be stored there, and a missing or empty element gives
        /// null or an empty string, which decimal parsing rejects.
        /// </summary>
        private string amountField;
        private string paymentTypeIDField;
        /// <summary>
        /// Reference1 matches the field PaymentHelper copies into the request's transaction block,
        /// whose UI entry is sent with Enabled false.
        /// </summary>
        private string reference1Field;
        /// <summary>
        /// TransactionDate is also kept as text, in whatever format the response uses.
        /// </summary>
        private string transactionDateField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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


        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    /// Customer part of the response, with name, address and company blocks, each of which is null
    /// when its element is absent. The name and address element names match those that
    /// PaymentHelper fills on the request's Customer_Name and Customer_Address.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Customer
    {
        private Response_CustomerName nameField;
        private Response_CustomerAddress addressField;
        /// <summary>
        /// Company carries a single Address string, and PaymentResponseObject has no field for it.
        /// </summary>
        private Response_CustomerCompany companyField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    /// Three name strings under the element names FirstName, MI and LastName, the same names
    /// PaymentHelper sets on the request side.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_CustomerName
    {
        private string firstNameField;

        private string mIField;

        private string lastNameField;

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string MI
        {
            get
            {
                return this.mIField;
            }
            set
            {
                this.mIField = value;
            }
        }

        /// <remarks/>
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
    /// Nine address and contact strings whose element names match the ones PaymentHelper fills in
    /// Customer_Address, from AddressLine1 through Fax. PaymentResponseObject has fields for seven
    /// of them, calling the two address lines Address1 and Address2, but has none for Telephone or
    /// Fax.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    /// Company block of the customer. Only an Address string is read, so any other child elements
    /// in the XML are skipped by XmlSerializer.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_CustomerCompany
    {
        private string addressField;

        /// <remarks/>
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
