using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Security.Cryptography;

namespace NorveTor.SpsWrapper.VaultOperation
{
    /// <summary>
    /// This class is created to serialize Request.xml for VaultOperation. Class name changed to Request_v1 as the generic Request class has already been included in the namespace 'NorveTor.SpsWrapper.Payment'
    /// </summary>
    public class Request_v1
    {
        /// <summary>
        /// Fields are serialized in the order they are declared, so this order is the element order
        /// in the request.
        /// </summary>
        public Application_ Application;
        public Vault_Operation VaultOperation;
    }
    /// <summary>
    /// A separate copy of Application_ for this namespace. The field initializers run Helper on
    /// every instantiation.
    /// </summary>
    public class Application_
    {        
        public string ApplicationID = Helper.GetApplicationID();
        public string LanguageID = Helper.GetLanguageID();
        /// <summary>
        /// ClientID takes the same value as ApplicationID, not a separate client identifier.
        /// </summary>
        public string ClientID = Helper.GetApplicationID();
        public string ClientKey = Helper.GetClientKey();
    }
    public class Vault_Operation
    {
        public Merchant_ Merchant;
        public Vault_Storage VaultStorage;
    }
    public class Merchant_
    {
        public string MerchantID { get; set; }
        public string MerchantKey { get; set; }
    }
    /// <summary>
    /// Null properties are left out of the output, so a Vault_Storage without a GUID produces no
    /// GUID element.
    /// </summary>
    public class Vault_Storage
    {
        public string Service { get; set; }
        public string GUID { get; set; }
    }
    public class VaultOperationHelper
    {
        /// <summary>
        /// Builds the vault operation request and returns it as a UTF-16 XML string. voo, voo.GUID
        /// and xmlLogPath must not be null. An empty xmlLogPath skips logging.
        /// </summary>
        public string PopulateData(VaultOperationObject voo, string xmlLogPath)
        {
            string retVal = string.Empty;
            #region Build XML Request for Vault Operation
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
                    Vault_Operation vaultOperationObj = new Vault_Operation();
                    Merchant_ merchant = new Merchant_();
                    merchant.MerchantID = voo.MerchantID;
                    merchant.MerchantKey = voo.MerchantKey;
                    vaultOperationObj.Merchant = merchant;
                    Vault_Storage vaultStorageObj = new Vault_Storage();
                    // ServiceType is already a string, so ToString passes it through unchanged. An
                    // empty value still writes an empty Service element.
                    vaultStorageObj.Service = voo.ServiceType.ToString();
                    // An empty GUID stays null so that no GUID element is sent at all, rather than
                    // an empty one.
                    if (voo.GUID.Length > 0)
                    {
                        vaultStorageObj.GUID = voo.GUID;
                    }
                    vaultOperationObj.VaultStorage = vaultStorageObj;

                    request.VaultOperation = vaultOperationObj;
                    //Create XML
                    xmlSer.Serialize(xml, request);
                    // The stream is rewound so ReadToEnd starts from the byte order mark and not
                    // from the end of the written data.
                    stream.Position = 0;
                    using (var streamReader = new StreamReader(stream))
                    {
                        retVal = streamReader.ReadToEnd();
                        //Logging xml request sent for vault operation
                        if (xmlLogPath.Length > 0)
                            XMLLogger.LogXML(xmlLogPath, stream);
                    }
                }
            }
            #endregion

            return retVal;
        }

    }
    /// <summary>
    /// Here object to hold data needed for creating xml object
    /// </summary>
    public class VaultOperationObject
    {
        /// <summary>
        /// Unique numeric identifier assigned to Customer by Provider (used for calling Card Connect API)
        /// </summary>
        public string MerchantID = string.Empty;

        /// <summary>
        /// Credentials required to authenticate Client (8 digit pass-phrase)
        /// </summary>
        public string MerchantKey = string.Empty;

        /// <summary>
        /// Copied into Vault_Storage.Service exactly as given.
        /// </summary>
        public string ServiceType = string.Empty;

        /// <summary>
        /// Left empty when the operation does not target an existing vault entry. In that case the
        /// request omits the GUID element.
        /// </summary>
        public string GUID = string.Empty;

    }
}
