/*
 * Builds a credit request as an indented UTF-16 XML string. The merchant ID and key, plus the
 * transaction ID, type, amount and VAN reference, are copied from a CreditObject into Merchant_
 * and Transaction_Base nodes under Payments and PaymentType. A fresh Application_ block is
 * attached, and XmlSerializer writes the tree to a memory stream. The stream is read back as text
 * and, when a log path is given, also passed to XMLLogger.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace NorveTor.SpsWrapper.Credit
{
    public class CreditHelper
    {
        /// <summary>
        /// Values go in as given: Amount is a string, so it is sent exactly as the caller formatted
        /// it. A null xmlLogPath throws, and an empty one skips logging.
        /// </summary>
        public string PopulateData(CreditObject co, string xmlLogPath)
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
                    Payments_ p = new Payments_();
                    Merchant_ m = new Merchant_();
                    Payment_Type pt = new Payment_Type();
                    Transaction_Base tb = new Transaction_Base();

                    requestV1.Application = a;
                    m.MerchantID = co.MerchantID;
                    m.MerchantKey = co.MerchantKey;
                    pt.Merchant = m;

                    tb.TransactionID = co.TransactionID;
                    tb.TransactionType = co.TransactionType;
                    tb.Amount = co.Amount;
                    tb.VANReference = co.VANReference;

                    pt.TransactionBase = tb;

                    p.PaymentType = pt;

                    requestV1.Payments = p;

                    xmlSerializer.Serialize(writer, requestV1);

                    // Rewind after serializing so the reader starts at the byte-order mark and
                    // decodes the UTF-16 text.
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
