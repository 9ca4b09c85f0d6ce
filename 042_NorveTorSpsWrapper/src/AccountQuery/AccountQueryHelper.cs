/*
 * Builds an account query request as an indented UTF-16 XML string. The merchant ID and key from
 * an AccountQueryObject go into a Request_v1 tree next to a freshly built Application_ block.
 * XmlSerializer writes that tree into a memory stream, and the stream is read back as text; when a
 * log path is given, the stream is also handed to XMLLogger.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace NorveTor.SpsWrapper.AccountQuery
{
   public class AccountQueryHelper
    {
        /// <summary>
        /// A null aqo throws when the merchant values are copied, a null xmlLogPath throws at the
        /// Length check, and an empty xmlLogPath skips logging.
        /// </summary>
        public string PopulateData(AccountQueryObject aqo, string xmlLogPath)
        {
            String processingString = String.Empty;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.Encoding = Encoding.Unicode;

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, xmlSettings))
                {
                    Request_v1 requestV1 = new Request_v1();
                    Application_ a = new Application_();
                    Account_Query aq = new Account_Query();
                    Merchant_ m = new Merchant_();

                    requestV1.Application = a;
                    
                    m.MerchantID = aqo.MerchantID;
                    m.MerchantKey = aqo.MerchantKey;

                    aq.Merchant = m;

                    requestV1.AccountQuery = aq;

                    xmlSerializer.Serialize(writer, requestV1);

                    // Serialize flushes the writer, so the bytes are already in the stream;
                    // rewinding lets the reader start at the byte-order mark and decode the UTF-16
                    // text.
                    stream.Position = 0;

                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        processingString = streamReader.ReadToEnd();

                        if (xmlLogPath.Length > 0)
                        {
                            XMLLogger.LogXML(xmlLogPath, stream);
                        }
                    }
                }
            }
            return processingString;
        }
    }
}
