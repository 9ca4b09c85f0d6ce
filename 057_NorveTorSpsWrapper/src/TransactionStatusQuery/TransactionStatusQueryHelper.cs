/*
 * Turns a TransactionStatusQueryObject into the request XML string for a transaction status query.
 * The merchant ID, key and transaction ID are copied into a Request_v1 graph, which is serialized
 * as indented UTF-16 text. When a log path is given, the same bytes also go to a file through
 * XMLLogger, which masks credentials.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.TransactionStatusQuery
{
    public class TransactionStatusQueryHelper
    {
        /// <summary>
        /// Returns the XML; an empty xmlLogPath skips logging, and a null one throws at the Length
        /// check after serialization has run.
        /// </summary>
        public string PopulateData(TransactionStatusQueryObject tso, String xmlLogPath)
        {
            String xml = String.Empty;

            XmlSerializer ser = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;
            xws.Encoding = System.Text.Encoding.Unicode;

            MemoryStream ms = new MemoryStream();
            using (XmlWriter xmlWriter = XmlWriter.Create(ms, xws))
            {
                Request_v1 request = new Request_v1();

                Application_ application = new Application_();
                request.Application = application;

                TransactionStatus_Queries tsq = new TransactionStatus_Queries();
                TransactionStatus_QueryType tsqt = new TransactionStatus_QueryType();

                Merchant_ merchant = new Merchant_();
                merchant.MerchantID = tso.MerchantID;
                merchant.MerchantKey = tso.MerchantKey;

                tsqt.Merchant = merchant;
                tsqt.TransactionID = tso.TransactionID;

                tsq.TransactionStatusQueryType = tsqt;

                request.TransactionStatusQueries = tsq;

                ser.Serialize(xmlWriter, request);

                // Serialization leaves the stream at its end, and rewinding lets ReadToEnd return
                // the whole document; the reader decodes it using the byte-order mark written for
                // Encoding.Unicode.
                ms.Position = 0;

                StreamReader sr = new StreamReader(ms);
                xml = sr.ReadToEnd();

                // log the xml
                if (xmlLogPath.Length > 0)
                    XMLLogger.LogXML(xmlLogPath, ms);

                // LogXML rewinds ms itself before reading, so logging after ReadToEnd still sees
                // the full document.
                sr.Close();
            }

            ms.Close();

            return xml;
        }
    }
}
