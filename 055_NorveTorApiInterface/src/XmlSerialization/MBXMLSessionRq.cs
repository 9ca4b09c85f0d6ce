/*
 * Carries the Company and User elements of a session request for XML serialization; a null value
 * leaves its element out.
 */
using System.Xml.Serialization;

namespace NorveTor.ApiInterface.XmlSerialization
{
    public class MBXMLSessionRq
    {
        public MBXMLSessionRq()
        {
        }

        private string _user;
        private string _company;

        [XmlElement]
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        [XmlElement]
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }
    }
}
