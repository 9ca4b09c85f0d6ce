/*
 * Holds a product's version details, with length limits on its string fields, and turns the whole
 * object into an XML string. The four string properties throw InvalidDataException for values
 * longer than their limit, while the four version numbers accept any int. XmlSerialize writes the
 * public properties through XmlSerializer into a memory stream and reads them back as text. If
 * serialization fails, it logs the error and returns an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Sage.PEP.Shared.Logging;

#region StyleCop suppressions
//This file falls under the .Interface 
//  directory with exceptions to the rule
#pragma warning disable 1591
#endregion

namespace Sage.PEP.Client
{
    
    public class VersionInformation
    {
        //Constants
        private const int MAX_NAME_LENGTH       = 50;
        private const int MAX_LANGUAGE_LENGTH   = 2;
        private const int MAX_SKU_LENGTH        = 32;
        private const int MAX_COMPANYID_LENGTH  = 60;

        //Member Variables
        private String m_versionName;
        private String m_language;
        private String m_sku; 
        private String m_companyID;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create this type.
        /// </summary>
        public VersionInformation()
        {
        }

        /// <summary>
        /// Each argument goes through its property setter, so the same limits apply here. A
        /// three-character language or a null string stops construction with an exception.
        /// </summary>
        public VersionInformation(String versionName, int majorVersion, int minorVersion,
                             int serviceRelease, int buildNumber, String language, 
                             String sku, String companyID)
        {
            VersionName = versionName;
            ProductLanguage = language;
            ProductSKU = sku;
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            ServiceRelease = serviceRelease;
            BuildNumber = buildNumber;
            CompanyID = companyID;
        }

        public string XmlSerialize()
        {
            // Stays empty if any step throws, so callers get an empty string rather than an
            // exception.
            string serializedString = string.Empty;

            try
            {
                MemoryStream ms = new MemoryStream();
                XmlSerializer xms = new XmlSerializer(typeof(VersionInformation));
                using (XmlTextWriter xtw = new XmlTextWriter(ms, Encoding.UTF8))
                {
                     xms.Serialize(xtw, this);
                    // Rewinds the stream so the reader starts at the first serialized byte instead
                    // of the end.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (TextReader tr = new StreamReader(ms))
                        serializedString = tr.ReadToEnd();
                }
            }
            catch(Exception e)
            {
                PEPLogger.Instance.LogError("VersionInformation", 
                        "XmlSerialize failed: " + e.Message);
                // XmlSerializer failures often carry their real cause in the inner exception, so
                // its message is logged as a second entry.
                if (e.InnerException != null)
                {
                    PEPLogger.Instance.LogError("VersionInformation",
                        e.InnerException.Message.ToString());
                }
            }

            return serializedString;
        }

        public string VersionName
        {
            get { return m_versionName; }
            set
            {
                // The limit is inclusive: a 50-character name is stored and a 51-character one
                // throws. A null value fails on Length with a NullReferenceException before the
                // check.
                if (value.Length > MAX_NAME_LENGTH)
                {
                    String strError = "Version Name maximum length is " + MAX_NAME_LENGTH;
                    throw new InvalidDataException(strError);
                }
                m_versionName = value;
            }
        }

        public string ProductLanguage
        {
            get { return m_language; }
            set
            {
                // Allows at most two characters, so "en" passes and "eng" throws.
                if (value.Length > MAX_LANGUAGE_LENGTH)
                {
                    String strError = "Product Language maximum length is " + MAX_LANGUAGE_LENGTH;
                    throw new InvalidDataException(strError);
                }
                m_language = value;
            }
        }

        public string ProductSKU
        {
            get { return m_sku; }
            set
            {
                if (value.Length > MAX_SKU_LENGTH)
                {
                    String strError = "Product SKU maximum length is " + MAX_SKU_LENGTH;
                    throw new InvalidDataException(strError);
                }
                m_sku = value;
            }
        }

        public string CompanyID
        {
            get { return m_companyID; }
            set
            {
                // A 60-character ID is accepted, and one more character throws.
                if (value.Length > MAX_COMPANYID_LENGTH)
                {
                    String strError = "Company ID maximum length is " + MAX_COMPANYID_LENGTH;
                    throw new InvalidDataException(strError);
                }
                m_companyID = value;
            }
        }

        /// <summary>
        /// The version numbers have no range checks, so zero or negative values are stored as
        /// given.
        /// </summary>
        public int MajorVersion
        { get; set;}

        public int MinorVersion
        { get; set; }

        public int ServiceRelease
        { get; set; }

        
        public int BuildNumber
        { get; set; }
    }
}
#pragma warning restore 1591
