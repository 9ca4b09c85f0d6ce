/*
 * Holds one contact's name, job title, phone numbers, email, fax and memo, serialized as child
 * elements of whichever element the owning entity uses: ClientContactAdd, JobContactAdd or
 * VendorContactAdd. Every field is a string with no checks here, and a null field leaves its
 * element out.
 */
using System;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization.SMBEntities
{
    [Serializable]
    public class ContactAdd
    {
        #region Member Variables

        private string _contactName;
        private string _jobTitle;
        private string _phone;
        private string _extension;
        private string _email;
        private string _mobile;
        private string _fax;
        private string _otherPhone;
        private string _otherDescription;
        private string _memo;
        

        #endregion


        #region Public Properties

        /// <summary>
        /// XmlElement with no name uses the property name, so renaming a property renames its
        /// element in the XML.
        /// </summary>
        [XmlElement]
        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }

        [XmlElement]
        public string JobTitle
        {
            get { return _jobTitle; }
            set { _jobTitle = value; }
        }

        [XmlElement]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        [XmlElement]
        public string Extension
        {
            get { return _extension; }
            set { _extension = value; }
        }

        [XmlElement]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        [XmlElement]
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        [XmlElement]
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        [XmlElement]
        public string OtherPhone
        {
            get { return _otherPhone; }
            set { _otherPhone = value; }
        }

        /// <summary>
        /// The element is named OtherDesc even though the backing field is _otherDescription; the
        /// XML name comes from the property.
        /// </summary>
        [XmlElement]
        public string OtherDesc
        {
            get { return _otherDescription; }
            set { _otherDescription = value; }
        }

        [XmlElement]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        #endregion

    }
}
