/*
 * Holds a copy of SQL Server connection options, taken from a SqlConnectionStringBuilder or from
 * another instance, and turns it to and from XML text with XmlSerializer. The public fields are
 * what the serializer writes, one element each, and Deserialize reads the same shape back into a
 * new instance. Serialize reworks the XML text so it drops the schema namespace declarations and
 * puts each child element on its own indented line.
 */
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;

namespace NorveTor.SQL
{
    public class ConnectionSettings
    {
        public bool AsynchronousProcessing;
        public int ConnectTimeout;
        public string CurrentLanguage;
        public string Protocol;
        public string DataSource;
        public bool Encrypt;
        public string FailoverPartner;
        public int LoadBalanceTimeout;
        public bool MultiSubnetFailover;
        public string NetworkLibrary;
        public int PacketSize;
        public bool Replication;
        public bool TrustServerCertificate;
        public string TypeSystemVersion;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to build instances in
        /// Deserialize.
        /// </summary>
        public ConnectionSettings() { }

        /// <summary>
        /// Takes the values the builder reports, and the builder supplies its defaults for keys its
        /// connection string does not set, so an unset ConnectTimeout reads 15.
        /// </summary>
        public ConnectionSettings(SqlConnectionStringBuilder csb)
        {
            AsynchronousProcessing = csb.AsynchronousProcessing;
            ConnectTimeout = csb.ConnectTimeout;
            CurrentLanguage = csb.CurrentLanguage;
            DataSource = csb.DataSource;
            Encrypt = csb.Encrypt;
            FailoverPartner = csb.FailoverPartner;
            LoadBalanceTimeout = csb.LoadBalanceTimeout;
            MultiSubnetFailover = csb.MultiSubnetFailover;
            NetworkLibrary = csb.NetworkLibrary;
            PacketSize = csb.PacketSize;
            Replication = csb.Replication;
            TrustServerCertificate = csb.TrustServerCertificate;
            TypeSystemVersion = csb.TypeSystemVersion;
        }

        /// <summary>
        /// The fields are strings, bools and ints, so the copy shares no mutable state with other.
        /// </summary>
        public ConnectionSettings(ConnectionSettings other)
        {
            AsynchronousProcessing = other.AsynchronousProcessing;
            ConnectTimeout = other.ConnectTimeout;
            CurrentLanguage = other.CurrentLanguage;
            DataSource = other.DataSource;
            Encrypt = other.Encrypt;
            FailoverPartner = other.FailoverPartner;
            LoadBalanceTimeout = other.LoadBalanceTimeout;
            MultiSubnetFailover = other.MultiSubnetFailover;
            NetworkLibrary = other.NetworkLibrary;
            PacketSize = other.PacketSize;
            Replication = other.Replication;
            TrustServerCertificate = other.TrustServerCertificate;
            TypeSystemVersion = other.TypeSystemVersion;
        }

        public static string Serialize(ConnectionSettings value)
        {
            XmlSerializer xsSubmit = new XmlSerializer(typeof(ConnectionSettings));
            using (var stringWriter = new StringWriter())
            {
                using (var writer = System.Xml.XmlWriter.Create(stringWriter))
                {
                    xsSubmit.Serialize(writer, value);
                    // The first Replace turns the root tag and its xsi and xsd declarations into a
                    // bare <ConnectionSettings>, and matches only when the serializer writes those
                    // attributes in exactly this order. The second puts a line break and four
                    // spaces between every pair of adjacent tags, and the last two move the
                    // opening and closing root tags back to column zero. For example,
                    // <DataSource>x</DataSource><Encrypt>false</Encrypt> ends up on two indented
                    // lines.
                    return stringWriter.
                        ToString().
                        Replace("<ConnectionSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<ConnectionSettings>").
                        Replace("><", ">\r\n    <").
                        Replace("\r\n    <ConnectionSettings>", "\r\n<ConnectionSettings>").
                        Replace("\r\n    </ConnectionSettings>", "\r\n</ConnectionSettings>");
                }
            }
        }

        /// <summary>
        /// Reads XML in the shape Serialize writes, since the removed namespace declarations are
        /// not needed to read it back; XmlSerializer throws InvalidOperationException for text that
        /// does not parse.
        /// </summary>
        public static ConnectionSettings Deserialize(string s)
        {
            XmlSerializer xsSubmit = new XmlSerializer(typeof(ConnectionSettings));
            using (TextReader reader = new StringReader(s))
            {
                return (ConnectionSettings)xsSubmit.Deserialize(reader);
            }
        }
    }

}
