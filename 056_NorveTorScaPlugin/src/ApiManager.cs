using System;
using System.IO;
using System.Security;
using System.Xml.Serialization;
using NorveTor.ScaPlugin.Shared.API.XmlSerialization;
using NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities;
using ZalriRix.API;

namespace NorveTor.ScaPlugin
{
    /// <summary>
    /// One IMBXML instance is shared by every caller. All members except InitializeAPI assume
    /// InitializeAPI has already run; otherwise api is null and they throw.
    /// </summary>
    internal static class ApiManager
    {
        private static IMBXML api;

        public static void InitializeAPI()
        {
            // The instance is created only once, but IntializeAPI is called again on every
            // InitializeAPI call.
            if (api == null)
            {
                api = new IMBXML();
            }
            api.IntializeAPI();
        }

        public static void EnableRequests()
        {
            api.EnableRequests();
        }

        public static void SetDataDrive(string dataDrive)
        {
            api.SetDataDrive(dataDrive);
        }

        public static string GetDataDrive()
        {
            return api.GetDataDrive();
        }

        public static bool IsValidUser(string companyName, string userName, string password)
        {
            return api.IsValidUser(companyName, userName, password);
        }

        public static void DisableRequests()
        {
            api.DisableRequests();        
        }

        public static void DeInitializeAPI()
        {
        }

        /// <summary>
        /// Makes the request to save the given Entity through the SMB data API.
        /// </summary>
        /// <param name="drive">The drive.</param>
        /// <param name="password">The password.</param>
        /// <param name="action">RENBEREN Action entity</param>
        /// <param name="company">Company Mbg Name</param>
        /// <param name="user">User name</param>
        /// <param name="statusMessage">MBXML API failure code text</param>
        ///
        /// <returns>The id returned by the API</returns>
        public static string PushToApi(string drive, SmbXmlEntityAction action, string company, string user, string password, out string statusMessage)
        {
           
            
            string xmlResponse = PushEntityToApi(action, company, user, password, drive);

            statusMessage = string.Empty;
            string id = string.Empty;

                // The third out value is discarded. Only the id and status message reach the
                // caller. If the response yields no id, the empty string set above is returned.
                APIXMLManager.ParseInsertResponse(xmlResponse, action.GetApiResponseType(), out id, out statusMessage, out string _);

            return id;
        }

        /// <summary>
        /// Sends the xml to the API and returns the results.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string PushXmlToApi(string xml, string password, string drive)
        {
            // The password travels with each submission. Nothing in this class holds it.
            string xmlResponse = api.submitXML(xml, password);

            return xmlResponse;
        }

        /// <summary>
        /// Builds the XML needed for use with the SMB data API and sends it.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="companyName"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        /// 
        public static string PushEntityToApi(SmbXmlEntityAction entity, string companyName, string userName, string password, string drive)
        {
            return PushXmlToApi(GetXmlForEntity(entity, companyName, userName), password, drive);
        }

        public static string GetXmlForEntity(SmbXmlEntityAction entity, string companyName, string userName)
        {

            // root node
            //construct xml data to be passed to API. 
            APIXMLHeader header = new APIXMLHeader();

            //proper user and session setuo
            header.MBXMLSessionRq.Company = companyName;
            header.MBXMLSessionRq.User = userName;

            //set proper responses
            header.MBXMLMsgsRq.messageSetID = "1";
            // With continueOnError, a failing action does not abort the message set. The failure
            // surfaces in the response status, which ParseInsertResponse reads.
            header.MBXMLMsgsRq.onError = "continueOnError";
            // Each request wraps exactly one action, so each response is parsed for a single id.
            header.MBXMLMsgsRq.action = new SmbXmlEntityAction[] { entity };

            // serialize to xml
            string xmlMessage;
            using (StringWriter sw = new StringWriter())
            {
                // The whole header is serialized, so the session and message-set fields above must
                // be set before this point.
                XmlSerializer xser = new XmlSerializer(typeof(APIXMLHeader));
                xser.Serialize(sw, header);
                xmlMessage = sw.ToString();
                sw.Close();
            }

                // Only DailyPayrollAddRq and DailyPayrollAddRq_Canada get the separate MBXML root.
                // The exact type test means subclasses of these do not match.
                bool hasSeparateMbxmlRoot = entity.GetType() == typeof(DailyPayrollAddRq) || entity.GetType() == typeof(DailyPayrollAddRq_Canada);
                 return APIXMLManager.FormatXmlRootForApi(xmlMessage, hasSeparateMbxmlRoot);
          }


    }
}
