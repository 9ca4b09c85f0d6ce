using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    /// <summary>
    /// Each XmlInclude lets XmlSerializer write and read that subtype where an action is declared;
    /// a new action type must be listed here too.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(VendorAddNextRq))]
    [XmlInclude(typeof(ClientAddNextRq))]
    [XmlInclude(typeof(JobAddNextWithCustomJobStatusRq))]
    [XmlInclude(typeof(SQLRunRq))]
    public abstract class SmbXmlEntityAction
    {
        /// <summary>
        /// Gets the API response type for the specified AddRq class object.
        /// I.E. VendorAddRq class object is the entity description for Vendor AddRq.
        /// By calling this API through a VendorAddRq object, we know that the API response should be that of a VendorAddRs object.
        /// </summary>
        /// <returns></returns>
        public virtual string GetApiResponseType()
        {
            // Every request type must override this; the base gives no default response type.
            throw new NotImplementedException(StringsInternal.OverrideGetApiResponseType_Exception);
        }

        /// <summary>
        /// Gets and sets the EntityContactAdd
        /// </summary>
        [XmlIgnore]
        public virtual ContactAdd[] EntityContactAdd
        {
            // XmlIgnore keeps the serializer from touching this throwing base member; subclasses
            // override it with their own element name.
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }
}
