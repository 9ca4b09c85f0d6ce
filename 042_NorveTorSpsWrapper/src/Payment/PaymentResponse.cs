/*
 * Turns the XML reply to a payment request into nested objects that XmlSerializer fills. The root
 * holds a flat array of PaymentResponses elements, each one wraps a single PaymentResponseType,
 * and that holds the optional Response, VaultResponse, TransactionResponse, Customer and
 * EmvResponse blocks. Every leaf value stays a raw string, so amounts, codes and dates keep the
 * exact text of the reply and are never parsed here. A missing element leaves its property null,
 * and an empty element gives an empty string, so readers must test for both.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.Payment
{
    /// <summary>
    /// This is top level response object
    /// It contains only one node of type Response_v1PaymentResponses
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Response_v1
    {
        
        /// <summary>
        /// Backing array for the repeated PaymentResponses elements; it has no initializer, so it
        /// is null until the deserializer or a caller sets it.
        /// </summary>
        private Response_v1PaymentResponses[] paymentResponseField;
        
        /// <summary>
        /// The XML must match the string in this attribute, not the property name. Renaming the
        /// property is harmless, but editing the string stops the elements from being read. Because
        /// XmlElement sits on an array, the items are sibling PaymentResponses elements directly
        /// under the root with no wrapper; a reply with two of them yields an array of length two.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PaymentResponses")]
        public Response_v1PaymentResponses[] PaymentResponse {
            get {
                return this.paymentResponseField;
            }
            set {
                this.paymentResponseField = value;
            }
        }
    }

    /// <summary>
    /// /// This is child node of Response_v1
    /// It contains only one object called Response_ResponseType
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_v1PaymentResponses
    {
        /// <summary>
        /// Holds the single PaymentResponseType child; it stays null when that element is absent
        /// from its PaymentResponses parent.
        /// </summary>
        private Response_ResponseType paymentResponseTypeField;

        
        /// <summary>
        /// The attribute pins the element name PaymentResponseType. The property is one object, not
        /// an array, so only one such child per PaymentResponses is modelled.
        /// </summary>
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
    /// /// This is child node of Response_v1PaymentResponses object
    /// Other nodes are Response_Response and Response_TransactionResponse
    /// For sale and void transaction response there won't be any customer depending on settings for others type of transactions
    /// Customer object will have billing information of the customer. 
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_ResponseType
    {
        
        /// <summary>
        /// Status block carrying indicator, code and message. Like every block field in this class,
        /// it is filled only when the reply carries the matching element and is null otherwise.
        /// </summary>
        private Response_Response responseField;
        
        /// <summary>
        /// Vault block with the stored-payment token and card summary; null when the reply has no
        /// VaultResponse element.
        /// </summary>
        private Response_VaultResponse vaultResponseField;

        /// <summary>
        /// Per-transaction result block with codes, amount and card details, all as text.
        /// </summary>
        private Response_TransactionResponse transactionResponseField;

        /// <summary>
        /// Billing details block; callers must null-check it before reading the name or address.
        /// </summary>
        private Response_Customer customerField;
        private Response_EmvResponse emvResponseField;

        /// <summary>
        /// Each block property in this class pins its element name with an explicit string equal to
        /// the property name. So a property can be renamed without changing which XML element it
        /// reads, as long as the attribute string is kept.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Response")]
        public Response_Response Response {
            get {
                return this.responseField;
            }
            set {
                this.responseField = value;
            }
        }

        /// <summary>
        /// Maps the VaultResponse element; absent in the reply means null here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VaultResponse")]
        public Response_VaultResponse VaultResponse {
            get {
                return this.vaultResponseField;
            }
            set {
                this.vaultResponseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TransactionResponse")]
        public Response_TransactionResponse TransactionResponse {
            get {
                return this.transactionResponseField;
            }
            set {
                this.transactionResponseField = value;
            }
        }

        /// <summary>
        /// Maps the Customer element; its own Name, Address and Company children are each optional
        /// in turn.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Customer")]
        public Response_Customer Customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }

        /// <summary>
        /// Null when the reply has no EmvResponse element, so any use of EMV values needs a null
        /// check on this object first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EmvResponse")]
        public Response_EmvResponse EmvResponse
        {
            get
            {
                return this.emvResponseField;
            }
            set
            {
                this.emvResponseField = value;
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
        /// Raw text of the ResponseIndicator element; no check against a set of allowed values is
        /// made on read.
        /// </summary>
        private string responseIndicatorField;
        
        private string responseCodeField;
        
        private string responseMessageField;
        
        /// <summary>
        /// An XmlElementAttribute with no arguments uses the property name as the element name, so
        /// this reads the ResponseIndicator element. The same holds for every argument-free
        /// attribute in these classes.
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

    /// <summary>
    /// /// Below are sub children  of Response_ResponseType object
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_VaultResponse
    {
        
        /// <summary>
        /// Vault token kept as plain text, so no GUID format check happens when the reply is read.
        /// </summary>
        private string guidField;
        
        private string expirationDateField;
        
        private string last4Field;

        private string paymentDescriptionField;

        private string paymentTypeIDField;

        /// <summary>
        /// Matching of XML names is case-sensitive, so only an element spelled GUID in capitals
        /// fills this property; a Guid element would be skipped.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string GUID {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        /// <summary>
        /// Expiration date as sent; its format is not validated or converted here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Last4 {
            get {
                return this.last4Field;
            }
            set {
                this.last4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentDescription {
            get {
                return this.paymentDescriptionField;
            }
            set {
                this.paymentDescriptionField = value;
            }
        }

        /// <summary>
        /// Payment type identifier stays text; nothing here maps it to a fixed list of types.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentTypeID {
            get {
                return this.paymentTypeIDField;
            }
            set {
                this.paymentTypeIDField = value;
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
        /// The fields below hold each TransactionResponse child as a string. An element missing
        /// from the reply leaves its field null, and an empty element sets it to an empty string.
        /// </summary>
        private string authCodeField;
        
        private string avsResultField;
        
        private string cvvResultField;
        
        private string vanReferenceField;
        
        private string transactionIDField;
        
        private string last4Field;
        
        private string paymentDescriptionField;
        
        /// <summary>
        /// Amount stays a string, so the value keeps every digit and decimal as sent with no
        /// rounding; any arithmetic must parse it first.
        /// </summary>
        private string amountField;

        /// <summary>
        /// Same element name as in VaultResponse, but a separate field, so the two blocks can carry
        /// different values.
        /// </summary>
        private string paymentTypeIDField;

        private string reference1Field;

        /// <summary>
        /// Transaction date kept as text. Because no DateTime parsing happens, a date in an
        /// unexpected format cannot make deserialization fail.
        /// </summary>
        private string transactionDateField;
        private string entryModeField;

        private string networkIDField;

        /// <summary>
        /// Card expiration date from the transaction block, separate from the ExpirationDate held
        /// in the vault block.
        /// </summary>
        private string cardExpirationDateField;

        private string currencyCodeField;

        /// <summary>
        /// Signature data is held as the element's text with no decoding; turning it into an image
        /// is left to the code that reads this property, using SignatureFormat.
        /// </summary>
        private string signatureImageDataField;

        private string signatureFormatField;

        /// <summary>
        /// An empty AuthCode element gives an empty string, while a missing one leaves null. Code
        /// that checks for an approval code must treat both as having none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string AuthCode {
            get {
                return this.authCodeField;
            }
            set {
                this.authCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string AVSResult {
            get {
                return this.avsResultField;
            }
            set {
                this.avsResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string CVVResult {
            get {
                return this.cvvResultField;
            }
            set {
                this.cvvResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string VANReference {
            get {
                return this.vanReferenceField;
            }
            set {
                this.vanReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Last4 {
            get {
                return this.last4Field;
            }
            set {
                this.last4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentDescription {
            get {
                return this.paymentDescriptionField;
            }
            set {
                this.paymentDescriptionField = value;
            }
        }
        
        /// <summary>
        /// Maps the Amount element; the value is returned exactly as received.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PaymentTypeID {
            get {
                return this.paymentTypeIDField;
            }
            set {
                this.paymentTypeIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Reference1 {
            get {
                return this.reference1Field;
            }
            set {
                this.reference1Field = value;
            }
        }

        /// <summary>
        /// Maps the TransactionDate element with no parsing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string TransactionDate {
            get {
                return this.transactionDateField;
            }
            set {
                this.transactionDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string EntryMode {
            get
            {
                return this.entryModeField;
            }
            set
            {
                this.entryModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string NetworkID {
            get {
                return this.networkIDField;
            }
            set
            {
                this.networkIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string CardExpirationDate
        {
            get
            {
                return this.cardExpirationDateField;
            }
            set
            {
                this.cardExpirationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string CurrencyCode
        {
            get
            {
                return this.currencyCodeField;
            }
            set
            {
                this.currencyCodeField = value;
            }
        }

        /// <summary>
        /// Maps the SignatureImageData element; a large signature is held whole in memory as one
        /// string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string SignatureImageData
        {
            get
            {
                return this.signatureImageDataField;
            }
            set
            {
                this.signatureImageDataField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string SignatureFormat
        {
            get
            {
                return this.signatureFormatField;
            }
            set
            {
                this.signatureFormatField = value;
            }
        }
    }

    /// <summary>
    /// /// Below is another child node of Response_PaymentResponseType object as that indicates customer's information of card holder like name, address, Email... 
    /// </summary>
    /// The object will be populated if provisional payment is established during capture
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_Customer
    {
        
        /// <summary>
        /// Child blocks of Customer; each is null when its element is absent, so a Customer element
        /// holding only an Address leaves Name and Company null.
        /// </summary>
        private Response_CustomerName nameField;
        
        private Response_CustomerAddress addressField;
        
        private Response_CustomerCompany companyField;
        
        /// <summary>
        /// Maps the Name element to a structured first, middle and last name object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_CustomerName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_CustomerAddress Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public Response_CustomerCompany Company {
            get {
                return this.companyField;
            }
            set {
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
        
        private string firstNameField;
        
        /// <summary>
        /// Backing field for the MI element, matched by that exact name.
        /// </summary>
        private string miField;

        private string lastNameField;
        [System.Xml.Serialization.XmlElementAttribute()]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string MI {
            get {
                return this.miField;
            }
            set {
                this.miField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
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
        /// checks on read.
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
        public string AddressLine1 {
            get {
                return this.addressLine1Field;
            }
            set {
                this.addressLine1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string AddressLine2 {
            get {
                return this.addressLine2Field;
            }
            set {
                this.addressLine2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <summary>
        /// Email address as sent; its format is not validated.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Fax {
            get {
                return this.faxField;
            }
            set {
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
        /// Company holds its address as one string, unlike the customer's own address, which is
        /// split into separate parts.
        /// </summary>
        private string addressField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }

    /// <summary>
    /// EMV values from the reply, each kept as a raw string with no decoding.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Response_EmvResponse
    {
        private string aidField;

        private string tvrField;

        private string iadField;

        private string tsiField;

        private string arcField;

        /// <summary>
        /// Only AID carries an explicit attribute, but TVR, IAD, TSI and ARC need none, because
        /// XmlSerializer maps every public read/write property to an element of the same name by
        /// default. All five are therefore read alike.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string AID
        {
            get
            {
                return this.aidField;
            }
            set
            {
                this.aidField = value;
            }
        }

        /// <summary>
        /// Read from a TVR element by the default property-name mapping.
        /// </summary>
        public string TVR
        {
            get
            {
                return this.tvrField;
            }
            set
            {
                this.tvrField = value;
            }
        }

        public string IAD
        {
            get
            {
                return this.iadField;
            }
            set
            {
                this.iadField = value;
            }
        }

        public string TSI
        {
            get
            {
                return this.tsiField;
            }
            set
            {
                this.tsiField = value;
            }
        }

        /// <summary>
        /// Read from an ARC element by the same default mapping; null when the reply omits it.
        /// </summary>
        public string ARC
        {
            get
            {
                return this.arcField;
            }
            set
            {
                this.arcField = value;
            }
        }
    }
}
