/*
 * Describes a vendor to add as one action in a message set: a name, an owner name, an address, a
 * vendor type reference, a memo and any number of contacts, all serialized as elements named after
 * their properties. GetApiResponseType names the vendor response the caller should expect.
 * EntityContactAdd writes the contacts as repeated VendorContactAdd elements directly inside the
 * vendor element, with no wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    /// <summary>
    /// Represents next add request for an vendor object.
    /// </summary>
    [Serializable]
    public class VendorAddNextRq : SmbXmlEntityAction
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor.
        /// </summary>
        public VendorAddNextRq()
        {

        }

        /// <summary>
        /// Replaces the base method, which throws NotImplementedException, so this request type can
        /// report its vendor response string.
        /// </summary>
        public override string GetApiResponseType()
        {
            return StringsInternal.VendorResponseString;
        }

        #region Member Variables

        /// <summary>
        /// ObjectRef and VendorTypeRef start with ObjectID 0 and are always serialized; assign null
        /// to leave one out.
        /// </summary>
        private SmbXmlObject _objectRef = new SmbXmlObject();
        private SmbXmlObject _vendorTypeRef = new SmbXmlObject();
        /// <summary>
        /// Holds the contacts behind EntityContactAdd; it starts empty, so no VendorContactAdd
        /// elements are written until contacts are set.
        /// </summary>
        private List<ContactAdd> _vendorContactAdd = new List<ContactAdd>();
        private string _name;
        private string _shortName;
        private string _ownerName;
        private string _address1;
        private string _address2;
        private string _city;
        private string _state;
        private string _postalCode;
        private string _memo;  
        #endregion

        #region Public Properties

        /// <summary>
        /// Sets or returns the ObjectRef
        /// </summary>
        [XmlElement]
        public SmbXmlObject ObjectRef
        {
            get { return this._objectRef; }
            set { this._objectRef = value; }
        }
        [XmlElement]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        [XmlElement]
        public string ShortName
        {
            get { return this._shortName; }
            set { this._shortName = value; }
        }
        [XmlElement]
        public string OwnerName
        {
            get { return this._ownerName; }
            set { this._ownerName = value; }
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
        /// Sets or returns the VendorTypeRef
        /// </summary>
        [XmlElement]
        public SmbXmlObject VendorTypeRef
        {
            get { return this._vendorTypeRef; }
            set { this._vendorTypeRef = value; }
        }

        [XmlElement]
        public string Memo
        {
            get { return this._memo; }
            set { this._memo = value; }
        }

        /// <summary>
        /// Sets or returns the VendorContactAdd array
        /// </summary>
        [XmlElement("VendorContactAdd", typeof(ContactAdd))]
        public override ContactAdd[] EntityContactAdd
        {
            // Each read builds a new array from the list, so edits to that array are lost.
            get { return this._vendorContactAdd.ToArray(); }
            // Replaces all contacts with a copy of the given array; a null argument throws
            // ArgumentNullException.
            set { this._vendorContactAdd = new List<ContactAdd>(value); }
        }
        #endregion 
    }
}
