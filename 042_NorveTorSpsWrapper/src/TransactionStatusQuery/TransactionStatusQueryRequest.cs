/*
 * Builds the XML text for a transaction status query. PopulateData copies the merchant ID, key and
 * transaction ID from a TransactionStatusQueryObject into a Request_v1 tree and serializes it as
 * indented UTF-16 XML in memory. It then reads the XML back as a string and, when a log path is
 * given, passes the stream to XMLLogger. The small classes here only set the element nesting that
 * XmlSerializer writes.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    /// <summary>
    /// This class is created to serialize Request.xml for TransactionStatusQuery
    /// </summary>
    public class Request_v1
    {
        public Application_ Application;
        public TransactionStatus_Queries TransactionStatusQueries;
    }
    public class Application_
    {
        /// <summary>
        /// Values come from Helper each time an Application_ is created, so every request picks up
        /// the values Helper returns at that moment.
        /// </summary>
        public string ApplicationID = Helper.GetApplicationID();
        public string LanguageID = Helper.GetLanguageID();
        public string ClientID = Helper.GetApplicationID();
        public string ClientKey = Helper.GetClientKey();
    }
    public class TransactionStatus_Queries
    {
        public TransactionStatus_QueryType TransactionStatusQueryType;
    }
    public class TransactionStatus_QueryType
    {
        public Merchant_ Merchant;
        /// <summary>
        /// A null TransactionID is left out of the XML by XmlSerializer, while the empty-string
        /// default of TransactionStatusQueryObject produces an empty element.
        /// </summary>
        public string TransactionID;
    }
    public class Merchant_
    {
        public string MerchantID { get; set; }
        public string MerchantKey { get; set; }
    }
    public class TransactionStatusQueryHelper
    {
        /// <summary>
        /// xmlLogPath must not be null because its Length is read; an empty string skips logging.
        /// </summary>
        public string PopulateData(TransactionStatusQueryObject tso, string xmlLogPath)
        {
            string retVal = string.Empty;
            #region Build XML Request for Transaction Status Query
            XmlSerializer xmlSer = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            // With Encoding.Unicode the writer emits UTF-16 bytes, and the XML declaration names
            // that encoding.
            xmlSettings.Encoding = Encoding.Unicode;
            using (var stream = new MemoryStream())
            {
                using (var xml = XmlWriter.Create(stream, xmlSettings))
                {                   
                    Request_v1 request = new Request_v1();
                    Application_ app = new Application_();
                    request.Application = app;
                    TransactionStatus_Queries qs = new TransactionStatus_Queries();
                    TransactionStatus_QueryType qst = new TransactionStatus_QueryType();
                    Merchant_ merchant = new Merchant_();
                    merchant.MerchantID = tso.MerchantID;
                    merchant.MerchantKey = tso.MerchantKey;
                    qst.Merchant = merchant;
                    qst.TransactionID = tso.TransactionID;
                    qs.TransactionStatusQueryType = qst;
                    request.TransactionStatusQueries = qs;
                    //Create XML
                    xmlSer.Serialize(xml, request);
                    // Serializing leaves the stream position after the last written byte.
                    // Rewinding to 0 lets the reader return the whole document; without it,
                    // ReadToEnd would return an empty string.
                    stream.Position = 0;
                    using (var streamReader = new StreamReader(stream))
                    {
                        retVal = streamReader.ReadToEnd();
                        //Logging xml request sent for transaction status query
                        if (xmlLogPath.Length > 0)
                            XMLLogger.LogXML(xmlLogPath, stream);
                    }
                }
            }
            #endregion

            return retVal;
        }

    }
}
