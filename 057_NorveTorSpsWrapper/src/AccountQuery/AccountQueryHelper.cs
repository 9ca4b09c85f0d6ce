/*
 * Builds the account-query request XML that Communicator sends, and masks the merchant key in any
 * XML that gets logged. PopulateData puts application data and the caller's merchant ID and key
 * into a Request_v1, serializes it to an indented string, and, when given a log path, hands a
 * masked copy to XMLLogger. Communicator also calls MaskMerchantKey on the reply text before
 * logging it.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace NorveTor.SpsWrapper.AccountQuery
{
    public class AccountQueryHelper
    {
        /// <summary>
        /// Returns the unmasked request XML. xmlLogPath must not be null, and an empty string turns
        /// logging off.
        /// </summary>
        public string PopulateData(AccountQueryObject aqo, string xmlLogPath)
        {
            string returnValue = string.Empty;
            XmlSerializer ser = new XmlSerializer(typeof(AccountQuery.Request_v1));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Because of this setting, the XML declaration in the returned string names utf-16.
            settings.Encoding = System.Text.Encoding.Unicode;
            MemoryStream ms = new MemoryStream();
            using (XmlWriter sw = XmlWriter.Create(ms, settings))
            {
                AccountQuery.Request_v1 _Request = new AccountQuery.Request_v1();
                AccountQuery.Application_ Application = new AccountQuery.Application_();
                _Request.Application = Application;
                AccountQuery.Account_Query inputxml = new NorveTor.SpsWrapper.AccountQuery.Account_Query();
                AccountQuery.Merchant_ MerchantInfo = new AccountQuery.Merchant_();
                MerchantInfo.MerchantID = aqo.MerchantID;
                MerchantInfo.MerchantKey = aqo.MerchantKey;
                inputxml.Merchant = MerchantInfo;
                _Request.AccountQuery = inputxml;
                ser.Serialize(sw, _Request);
                // Rewinds the stream so that ReadToEnd returns everything the serializer wrote.
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                returnValue = sr.ReadToEnd();
                // Log the XML
                if (xmlLogPath.Length > 0)
                {
                    // Only the logged copy is masked, so returnValue still carries the real key
                    // for sending.
                    MemoryStream logStream = XMLLogger.GenerateStreamFromString(MaskMerchantKey(returnValue, aqo.MerchantKey));
                    XMLLogger.LogXML(xmlLogPath, logStream);
                    logStream.Close();
                }
                sr.Close();
            }
            ms.Close();
            return returnValue;
        }

        internal static string MaskMerchantKey(string xml, string merchantKey)
        {
            // An empty key returns early because string.Replace throws when the search value is
            // empty.
            if (string.IsNullOrEmpty(xml) || string.IsNullOrEmpty(merchantKey))
                return xml;
            // Builds the key as it looks in element text once &, < and > are written as entities;
            // for a key a<b that is a&lt;b.
            string escapedKey = merchantKey.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
            // The escaped form is replaced first and any raw occurrence second, so both forms
            // become eight asterisks.
            return xml.Replace(escapedKey, "********").Replace(merchantKey, "********");
        }
    }
}
