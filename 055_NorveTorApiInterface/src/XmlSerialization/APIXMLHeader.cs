using System;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization
{
    /// <summary>
    /// Serialized root of every request. ApiManager later rewrites the &lt;MBXML&gt; root into the
    /// api-namespaced form.
    /// </summary>
    [Serializable]
    [XmlRoot("MBXML")]
    public class APIXMLHeader
    {
        /// <summary>
        /// Both children start initialized, so the builders can set their fields straight away
        /// without null checks.
        /// </summary>
        private MBXMLSessionRq _mbXmlSessionReq = new MBXMLSessionRq();
        private MBXMLMsgsRq _mbXmlMsgsRq = new MBXMLMsgsRq();

        /// <summary> 
        /// MB XML API Session Request element required for the API e.g. MBXMLSessionRq. 
        /// </summary> 
        [XmlElement]
        public MBXMLSessionRq MBXMLSessionRq
        {
            get { return _mbXmlSessionReq; }
            set { _mbXmlSessionReq = value; }
        }

        /// <summary> 
        /// MB XML API Message Request element required for the API e.g. MBXMLMsgsRq. 
        /// </summary> 
        [XmlElement]
        public MBXMLMsgsRq MBXMLMsgsRq
        {
            get { return _mbXmlMsgsRq; }
            set { _mbXmlMsgsRq = value; }
        }
    }
}
