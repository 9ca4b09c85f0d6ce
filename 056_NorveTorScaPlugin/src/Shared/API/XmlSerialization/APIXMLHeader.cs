/*
 * Root object serialized as the MBXML request, holding a session block and a message block. Both
 * are created up front, so neither is null when serialized. FormatXmlRootForApi later rewrites
 * this root tag into the api namespace.
 */
namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization
{
	using System;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using NorveTor.ScaPlugin.Shared.API.XmlSerialization;

	/// <remarks/>
	[XmlRoot("MBXML")]
	[Serializable()]
    public class APIXMLHeader
	{
        private MBXMLSessionRq _mbXmlSessionReq = new MBXMLSessionRq();
        private MBXMLMsgsRq _mbXmlMsgsRq = new MBXMLMsgsRq();

        /// <remarks/>
        [XmlElement()]
        public MBXMLSessionRq MBXMLSessionRq
        {
            get { return _mbXmlSessionReq; }
            set { _mbXmlSessionReq = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public MBXMLMsgsRq MBXMLMsgsRq
        {
            get { return _mbXmlMsgsRq; }
            set { _mbXmlMsgsRq = value; }
        }
	}
}
