/*
 * Builds the XML for a vault operation from a VaultOperationObject. The merchant credentials and
 * service type go into a Request_v1 graph, with a GUID only when one was supplied, and the graph
 * is serialized to indented UTF-16 text. The string is returned and, given a non-empty log path,
 * also written to a log file with credentials masked.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.VaultOperation
{
    public class VaultOperationHelper
    {
        public String PopulateData(VaultOperationObject voo, String xmlLogPath)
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

                Vault_Operation vo = new Vault_Operation();
                Merchant_ merchant = new Merchant_();
                merchant.MerchantID = voo.MerchantID;
                merchant.MerchantKey = voo.MerchantKey;
                vo.Merchant = merchant;

                Vault_Storage vs = new Vault_Storage();
                // ServiceType is already a string, so ToString returns the same text, and a null
                // ServiceType would throw here.
                vs.Service = voo.ServiceType.ToString();

                // With the default empty GUID, the property keeps whatever value Vault_Storage
                // starts with, so no empty text is copied in; a null GUID would throw on Length.
                if(voo.GUID.Length > 0)
                    vs.GUID = voo.GUID;

                vo.VaultStorage = vs;

                request.VaultOperation = vo;

                ser.Serialize(xmlWriter, request);

                // Rewind after serializing so that ReadToEnd reads from the first byte instead of
                // returning nothing.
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


    /// <summary>
    /// Input for VaultOperationHelper; every field starts as an empty string, so the ToString on
    /// ServiceType and the Length check on GUID work even when they are never set.
    /// </summary>
    public class VaultOperationObject
    {
        public string MerchantID = string.Empty;
        public string MerchantKey = string.Empty;
        public string ServiceType = string.Empty;
        public string GUID = string.Empty;
    }
}
