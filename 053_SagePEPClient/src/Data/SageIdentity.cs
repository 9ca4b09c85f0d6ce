/*
 * Holds a numeric account ID and three identifying strings of at most 50 characters each, and
 * turns them into an XML string with XmlSerializer. The four-argument constructor assigns through
 * the properties, so the length limits apply there too, while the parameterless one leaves the
 * strings null for the serializer.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Sage.PEP.Shared.Logging;

namespace Sage.PEP.Client.Data
{
    /// <summary>
    /// Identifies the customer, user and product that submit data.
    /// </summary>
    public class SageIdentity
    {
        /// <summary>
        /// A 50-character value is stored; 51 characters throw InvalidDataException and keep the
        /// previous value.
        /// </summary>
        private const int MAX_FIELD_LENGTH = 50;

        private long m_atlasID;
        private string m_customerID;
        private string m_userID;
        private string m_productKey;

        public SageIdentity() { }

        public SageIdentity(long atlasID, string customerID, string userID, string productKey)
        {
            AtlasCustomerID = atlasID;
            CustomerID = customerID;
            UserID = userID;
            ProductKey = productKey;
        }

        /// <summary>
        /// Serializes the SageIdentity object
        /// </summary>
        public string XmlSerialize()
        {
            string xmlStr = String.Empty;
            try
            {
                // The serializer writes UTF-8 into this stream, which is then rewound and read
                // back as text.
                MemoryStream ms = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(SageIdentity));
                using (XmlTextWriter xw = new XmlTextWriter(ms, Encoding.UTF8))
                {
                    xs.Serialize(xw, this);
                    ms.Seek(0, SeekOrigin.Begin);
                    using (TextReader tr = new StreamReader(ms))
                    {
                        xmlStr = tr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the message and one level of inner exception are logged and the empty
                // string is returned, so callers must treat an empty result as failure.
                PEPLogger.Instance.LogError("SageIdentity", "XmlSerialize failed: " + e.Message);
                if (e.InnerException != null)
                {
                    PEPLogger.Instance.LogError("SageIdentity", e.InnerException.Message.ToString());
                }
            }

            return xmlStr;
        }

        /// <summary>
        /// Not range-checked; zero is its value after the parameterless constructor.
        /// </summary>
        public long AtlasCustomerID
        {
            get { return m_atlasID; }
            set { m_atlasID = value; }
        }

        public string CustomerID
        {
            get { return m_customerID; }
            set
            {
                if (value.Length > MAX_FIELD_LENGTH)
                {
                    throw new InvalidDataException("CustomerID maximum length is " + MAX_FIELD_LENGTH);
                }
                m_customerID = value;
            }
        }

        public string UserID
        {
            get { return m_userID; }
            set
            {
                if (value.Length > MAX_FIELD_LENGTH)
                {
                    throw new InvalidDataException("UserID maximum length is " + MAX_FIELD_LENGTH);
                }
                m_userID = value;
            }
        }

        public string ProductKey
        {
            get { return m_productKey; }
            set
            {
                if (value.Length > MAX_FIELD_LENGTH)
                {
                    throw new InvalidDataException("ProductKey maximum length is " + MAX_FIELD_LENGTH);
                }
                m_productKey = value;
            }
        }
    }
}
