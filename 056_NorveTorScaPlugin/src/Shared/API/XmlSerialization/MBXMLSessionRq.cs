/*
 * Session block naming the company and user; a string left null is omitted from the serialized
 * XML.
 */
namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization
{
	using System.Xml.Serialization;

    public class MBXMLSessionRq
    {
        private string _company;
        private string _user;

        /// <remarks/>
        [XmlElement()]
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        /// <remarks/>
        [XmlElement()]
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }
    }
}
