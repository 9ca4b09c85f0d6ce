/*
 * Builds the request XML for voiding a transaction from a VoidObject, placing merchant credentials
 * and the transaction ID, type and VAN reference into a Request_v1 graph. The graph is serialized
 * to indented UTF-16 text and returned as a string. When a log path is given, the same text is
 * also copied to a file with credentials masked.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.Void
{
    /// <summary>
    /// Contains methods to build the request for a Void transaction
    /// </summary>
    public class VoidHelper
    {                
        public string PopulateData(VoidObject voidObj, String xmlLogPath)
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

                Payments_ pt = new Payments_();
                // PaymentType must exist before the following lines, which set members through
                // pt.PaymentType and would throw on null.
                pt.PaymentType = new Payment_Type();

                Merchant_ merchant = new Merchant_();
                merchant.MerchantID = voidObj.MerchantID;
                merchant.MerchantKey = voidObj.MerchantKey;

                pt.PaymentType.Merchant = merchant;
                // TransactionBase is likewise created before its three values are assigned through
                // it.
                pt.PaymentType.TransactionBase = new Transaction_Base();
                pt.PaymentType.TransactionBase.TransactionID = voidObj.TransactionID;
                pt.PaymentType.TransactionBase.TransactionType = voidObj.TransactionType;
                pt.PaymentType.TransactionBase.VANReference = voidObj.VANReference;

                request.Payments = pt;

                ser.Serialize(xmlWriter, request);

                // Rewind after serializing so that ReadToEnd sees the whole document; XMLLogger
                // later re-reads the same stream and rewinds it again itself.
                ms.Position = 0;

                StreamReader sr = new StreamReader(ms);
                xml = sr.ReadToEnd();

                // log the xml
                if (xmlLogPath.Length > 0)
                    XMLLogger.LogXML(xmlLogPath, ms);

                sr.Close();
            }

            ms.Close();

            return xml;
        }
    }
}
