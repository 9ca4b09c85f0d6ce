/*
 * Builds the XML text for a void request. VoidHelper.PopulateData reuses the payment request
 * classes and fills only the merchant credentials and the transaction base (ID, type and
 * reference) from a VoidObject. It serializes that tree as indented UTF-16 XML in memory and
 * returns it as a string, logging it when a log path is given.
 */
using System;
using System.IO;
using System.Text;
using NorveTor.SpsWrapper.Payment;
using System.Xml.Serialization;
using System.Xml;

namespace NorveTor.SpsWrapper.Void
{
    public class VoidHelper
    {
        /// <summary>
        /// xmlLogPath must not be null because its Length is read; an empty string skips logging.
        /// </summary>
        public string PopulateData(VoidObject voidObj, string xmlLogPath)
        {
            string retVal = string.Empty;
            #region Build XML Request for Void Transaction
            // Through the using directive, Request_v1 resolves to the payment request type, so a
            // void is sent in the same envelope as a payment. Its UI member is never set, so
            // XmlSerializer leaves it out.
            XmlSerializer xmlSer = new XmlSerializer(typeof(Request_v1));
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.Encoding = Encoding.Unicode;
            using (var stream = new MemoryStream())
            {
                using (var xml = XmlWriter.Create(stream, xmlSettings))
                {
                    Request_v1 request = new Request_v1();
                    Application_ app = new Application_();
                    request.Application = app;
                    Payments_ pay = new Payments_();
                    // PaymentType must be created before its Merchant and TransactionBase are
                    // assigned, or those assignments would dereference null.
                    pay.PaymentType = new Payment_Type();
                    Merchant_ merchant = new Merchant_();
                    merchant.MerchantID = voidObj.MerchantID;
                    merchant.MerchantKey = voidObj.MerchantKey;
                    pay.PaymentType.Merchant = merchant;
                    
                    pay.PaymentType.TransactionBase = new Transaction_Base();
                    pay.PaymentType.TransactionBase.TransactionID = voidObj.TransactionID;
                    pay.PaymentType.TransactionBase.TransactionType = voidObj.TransactionType;
                    pay.PaymentType.TransactionBase.VANReference = voidObj.VANReference;
                    request.Payments = pay;
                    //Create XML
                    xmlSer.Serialize(xml, request);
                    // Serialize leaves the stream at its end; rewinding to 0 lets ReadToEnd return
                    // the whole document instead of an empty string.
                    stream.Position = 0;
                    using (var streamReader = new StreamReader(stream))
                    {
                        retVal = streamReader.ReadToEnd();
                        //Logging xml request sent for void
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
