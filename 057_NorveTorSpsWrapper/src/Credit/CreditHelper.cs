/*
 * Turns a CreditObject into an indented XML credit request and returns it as text. A Request_v1
 * gets an Application block, whose IDs come from Helper, and a Payments block with the merchant ID
 * and key and the transaction ID, type, amount and VAN reference. The request is serialized into a
 * memory stream and read back as a string. When a log path is given, the same stream is also
 * passed to XMLLogger.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace NorveTor.SpsWrapper.Credit
{
    public class CreditHelper
    {
        /// <summary>
        /// xmlLogPath must not be null because its Length is read, and an empty path turns logging
        /// off. Exceptions from building or serializing the request are not caught, so they reach
        /// the caller.
        /// </summary>
        public string PopulateData(CreditObject co, string xmlLogPath)
        {
            string strCredit = string.Empty;
            XmlSerializer Serializer = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = System.Text.Encoding.Unicode;
            MemoryStream ms = new MemoryStream();

            try
            {
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    Request_v1 request = new Request_v1();

                    // Application
                    Application_ th_application = new Application_();
                    request.Application = th_application;

                    Payments_ th_payments = new Payments_();
                    Payment_Type th_ptype = new Payment_Type();
                    Merchant_ th_merc = new Merchant_();
                    th_merc.MerchantID = co.MerchantID;
                    th_merc.MerchantKey = co.MerchantKey;
                    th_ptype.Merchant = th_merc;
                    
                    Transaction_Base th_tb = new Transaction_Base();
                    th_tb.TransactionID = co.TransactionID;
                    th_tb.TransactionType = co.TransactionType;
                    th_tb.Amount = co.Amount;
                    th_tb.VANReference = co.VANReference;
                    th_ptype.TransactionBase = th_tb;

                    th_payments.PaymentType = th_ptype;
                    request.Payments = th_payments;

                    Serializer.Serialize(writer, request);
                    // Rewinds the stream so that ReadToEnd starts at the first byte written rather
                    // than at the end of the stream.
                    ms.Position = 0;
                    StreamReader sr = new StreamReader(ms);
                    strCredit = sr.ReadToEnd();

                    if (xmlLogPath.Length > 0)
                        XMLLogger.LogXML(xmlLogPath, ms);

                    sr.Close();
                }
            }
            finally
            { }

            ms.Close();
            return strCredit;
        }
    }
}
