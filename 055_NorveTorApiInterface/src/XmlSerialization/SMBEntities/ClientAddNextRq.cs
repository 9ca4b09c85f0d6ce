/*
 * Describes a client to be added as one action in a message set: a name, main, billing and
 * shipping addresses, references to salesperson, source and status records, a memo and any number
 * of contacts. XmlSerializer writes each property as an element named after it, in the order the
 * properties are declared, and leaves out string properties that are null. GetApiResponseType
 * names the response the caller should expect, and EntityContactAdd exposes the contacts under the
 * ClientContactAdd element name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;


namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    public class ClientAddNextRq:SmbXmlEntityAction
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build instances when it reads
        /// XML.
        /// </summary>
        public ClientAddNextRq()
        {

        }
        /// <summary>
        /// Each reference starts as an SmbXmlObject with ObjectID 0, so its element is always
        /// written and holds 0 until a real ID is set; assigning null instead drops the element.
        /// </summary>
        private SmbXmlObject _objectRef = new SmbXmlObject();
        private SmbXmlObject _clientStatusRef = new SmbXmlObject();
        private SmbXmlObject _sourceRef = new SmbXmlObject();
        private SmbXmlObject _salespersonRef = new SmbXmlObject();
        /// <summary>
        /// Backing list for EntityContactAdd; it starts empty, so a client whose contacts were
        /// never set serializes with no contact elements.
        /// </summary>
        private List<ContactAdd> _clientContactAdd = new List<ContactAdd>();
        private string _shortName;
        private string _name;
        private string _address1;
        private string _address2;
        private string _city;
        private string _state;
        private string _postalCode;
        private string _billingAddress1;
        private string _billingAddress2;
        private string _billingCity;
        private string _billingState;
        private string _billingPostalCode;
        private string _shippingAddress1;
        private string _shippingAddress2;
        private string _shippingCity;
        private string _shippingState;
        private string _shippingPostalCode;
        private string _crossStreet;
        private string _memo;

        /// <summary>
        /// Replaces the base method, which throws NotImplementedException; the returned resource
        /// string identifies the client response type expected for this request.
        /// </summary>
        public override string GetApiResponseType()
        {
            return StringsInternal.ClientResponseString;
        }

        /// <summary>
        /// ObjectRef, like the other SmbXmlObject properties here, is written as an element
        /// containing an ObjectID child.
        /// </summary>
        [XmlElement]
        public SmbXmlObject ObjectRef
        {
            get { return this._objectRef; }
            set { this._objectRef = value; }
        }

        [XmlElement]
        public string ShortName
        {
            get { return this._shortName; }
            set { this._shortName = value; }
        }
        [XmlElement]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        [XmlElement]
        public string Addr1
        {
            get { return this._address1; }
            set { this._address1 = value; }
        }
        [XmlElement]
        public string Addr2
        {
            get { return this._address2; }
            set { this._address2 = value; }
        }
        [XmlElement]
        public string City
        {
            get { return this._city; }
            set { this._city = value; }
        }
        [XmlElement]
        public string State
        {
            get { return this._state; }
            set { this._state = value; }
        }
        [XmlElement]
        public string PostalCode
        {
            get { return this._postalCode; }
            set { this._postalCode = value; }
        }
        /// <summary>
        /// The billing and shipping groups are separate fields with no link to Addr1 through
        /// PostalCode; nothing copies one group into another, so each must be set on its own.
        /// </summary>
        [XmlElement]
        public string BillingAddr1
        {
            get { return this._billingAddress1; }
            set { this._billingAddress1 = value; }
        }
        [XmlElement]
        public string BillingAddr2
        {
            get { return this._billingAddress2; }
            set { this._billingAddress2 = value; }
        }
        [XmlElement]
        public string BillingCity
        {
            get { return this._billingCity; }
            set { this._billingCity = value; }
        }
        [XmlElement]
        public string BillingState
        {
            get { return this._billingState; }
            set { this._billingState = value; }
        }
        [XmlElement]
        public string BillingPostalCode
        {
            get { return this._billingPostalCode; }
            set { this._billingPostalCode = value; }
        }
        [XmlElement]
        public string ShippingAddr1
        {
            get { return this._shippingAddress1; }
            set { this._shippingAddress1 = value; }
        }
        [XmlElement]
        public string ShippingAddr2
        {
            get { return this._shippingAddress2; }
            set { this._shippingAddress2 = value; }
        }
        [XmlElement]
        public string ShippingCity
        {
            get { return this._shippingCity; }
            set { this._shippingCity = value; }
        }
        [XmlElement]
        public string ShippingState
        {
            get { return this._shippingState; }
            set { this._shippingState = value; }
        }
        [XmlElement]
        public string ShippingPostalCode
        {
            get { return this._shippingPostalCode; }
            set { this._shippingPostalCode = value; }
        }
        [XmlElement]
        public SmbXmlObject SalespersonRef
        {
            get { return this._salespersonRef; }
            set { this._salespersonRef = value; }
        }
        [XmlElement]
        public SmbXmlObject SourceRef
        {
            get { return this._sourceRef; }
            set { this._sourceRef = value; }
        }
        [XmlElement]
        public SmbXmlObject ClientStatusRef
        {
            get { return this._clientStatusRef; }
            set { this._clientStatusRef = value; }
        }
        [XmlElement]
        public string CrossStreet
        {
            get { return this._crossStreet; }
            set { this._crossStreet = value; }
        }
        [XmlElement]
        public string Memo
        {
            get { return this._memo; }
            set { this._memo = value; }
        }

        /// <summary>
        /// Sets or returns the ClientContactAdd array
        /// </summary>
        [XmlElement("ClientContactAdd", typeof(ContactAdd))]
        public override ContactAdd[] EntityContactAdd
        {
            // Returns a copy of the list, so adding to the returned array does not add contacts;
            // pass a full array to the setter instead.
            get { return this._clientContactAdd.ToArray(); }
            // Copies the given array into a new list, replacing any earlier contacts; a null array
            // throws ArgumentNullException from the List constructor.
            set { this._clientContactAdd = new List<ContactAdd>(value); }
        }     
    }
}
