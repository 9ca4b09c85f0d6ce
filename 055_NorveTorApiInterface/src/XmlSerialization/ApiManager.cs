using System;
using System.IO;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using NorveTor.ApiInterface.Exceptions;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;
using ZalriRix.StringUtilities;

namespace NorveTor.ApiInterface.XmlSerialization
{
    /// <summary>
    /// Static gateway to the XML API. One shared IMBXML instance serves every call, and each call
    /// first points it at ServerName. Concurrent calls for different servers therefore compete for
    /// the same instance and data source.
    /// </summary>
    public class ApiManager
    {
        /// <summary>
        /// The numeric values matter because GetProductEdition returns them as ints and
        /// FormatXmlRootForApi compares against (int)ProductEdition.Canada. UnitedStates is 0 and
        /// Canada is 1.
        /// </summary>
        enum ProductEdition
        {
            UnitedStates,
            Canada
        }

        /// <summary>
        /// Starts empty and is only set by PushXmlToApi and GetCompanyNamesForServer before they
        /// touch Api. The Api getter reads it to choose the data source.
        /// </summary>
        static string _serverName = string.Empty;
        static ZalriRix.API.IMBXML _api;
        private static Dictionary<int, string> _statusCodeToString;

        /// <summary>
        /// Private constructor so the class is only used through its static members.
        /// </summary>
        private ApiManager()
        {
        }

        static string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        /// <summary>
        /// On every access this drops a cached instance whose data source differs from ServerName
        /// and creates and initializes a new one if needed. It then re-points requests at
        /// ServerName and enables them. Any failure to initialize or enable throws
        /// ApiInitializationException. Reading this property twice repeats the disable, set and
        /// enable sequence.
        /// </summary>
        static ZalriRix.API.IMBXML Api
        {
            get
            {
                // The server name comparison ignores case, so "SRV01" and "srv01" reuse the same
                // instance.
                if (_api != null && string.Compare(ServerName, _api.GetDataSource(), StringComparison.OrdinalIgnoreCase) != 0)
                {
                    try
                    {
                        // Failure to disable the old instance is only logged, so switching servers
                        // can still go ahead with a fresh instance.
                        _api.DisableRequests();
                    }
                    catch (Exception connectException)
                    {
                        Sage.Diagnostics.Log.Exception(connectException);
                    }
                    _api = null;
                }

                if (_api == null)
                {
                    _api = new ZalriRix.API.IMBXML();
                    // A status of 0 means success. 5001 and 5002 add a specific hint after the
                    // generic message, and any other non-zero status gets only the generic text.
                    int apiInitStatus = _api.IntializeAPI();
                    if (apiInitStatus != 0)
                    {
                        string apiInitFailureMessage = StringsCustomerFacing.ApiInitializationFailedGeneric_Message;

                        if (apiInitStatus == 5001)
                        {
                            apiInitFailureMessage = string.Concat(apiInitFailureMessage, " ", StringsCustomerFacing.ApiInitializationFailedMissingDependencies_Message);
                        }
                        else if (apiInitStatus == 5002)
                        {
                            apiInitFailureMessage = string.Concat(apiInitFailureMessage, " ", StringsCustomerFacing.ApiInitializationFailedVersionMismatch_Message);
                        }

                        //failed to initialize
                        throw new ApiInitializationException(apiInitFailureMessage);
                    }
                }

                // Requests are disabled before the data source changes and then enabled again.
                // This order runs even when the cached instance was already on the right server.
                _api.DisableRequests();
                _api.SetDataSource(ServerName);
                int apiEnableStatus = _api.EnableRequests();
                if (apiEnableStatus != 0)
                {
                    throw new ApiInitializationException(StringsCustomerFacing.ApiEnableRequestsFailedGeneric_Message);
                }

                return _api;
            }
        }

        public static void DisableRequests()
        {
            // This evaluates the Api getter, which enables requests, and Api.DisableRequests then
            // evaluates it a second time. It can also throw ApiInitializationException instead of
            // just returning.
            if (Api != null)
            {
                Api.DisableRequests();
            }
        }

        // submits the xml to the api and returns the response from the api, or an exception if it fails.
        public static string PushXmlToApi(string xml, string password, string serverName)
        {
            // This must be set before Api is read, because the getter uses it to pick or replace
            // the connection.
            ServerName = serverName;
            // submit the xml to the api
            string response = Api.submitXML(xml, password);

            // validate the response
            if (response.Length == 0)
            {
                // An empty reply is treated as invalid XML. Any non-empty reply is returned
                // without further checks, even if it reports an error status.
                throw new ApiUpdateException(StringsCustomerFacing.InvalidXml_Message);
            }
            return response;
        }

        // serializes the smb entity and submits it to the api, returning the response from the api
        // throws an exception if the provided entity cannot be serialized to xml.
        public static string PushEntityToApi(SmbXmlEntityAction entity, string companyName, string userName, string password, string serverName)
        {
            return PushXmlToApi(GetXmlForEntity(entity, companyName, userName), password, serverName);
        }

        // serializes the smb entity and returns it, more for unit testing
        // throws an exception if the provided entity cannot be serialized to xml.
        public static string GetXmlForEntity(SmbXmlEntityAction entity, string companyName, string userName)
        {
            // Message set "1" carries a single entity action. onError is set to the resource value
            // ("continue") so the API keeps processing after a failed message.
            APIXMLHeader action = new APIXMLHeader();
            action.MBXMLSessionRq.Company = companyName;
            action.MBXMLSessionRq.User = userName;

            action.MBXMLMsgsRq.messageSetID = "1";
            action.MBXMLMsgsRq.onError = StringsInternal.Xml_MessageRequest_ContinueOnError;
            action.MBXMLMsgsRq.action = new SmbXmlEntityAction[] { entity };

            string xmlString;
            using (StringWriter sw = new StringWriter())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(APIXMLHeader));
                xmlSerializer.Serialize(sw, action);
                xmlString = sw.ToString();
                // Close is redundant inside the using block but harmless.
                sw.Close();
            }

            // The serializer writes a plain <MBXML> root with an xsi:type action element, so it is
            // rewritten into the form the API expects.
            return FormatXmlRootForApi(xmlString);
        }

        // serializes the sql query request and submits it to the api, returning the response from the api
        public static string PushQueryToApi(string sql, string companyName, string userName, string password, string serverName)
        {
            return PushXmlToApi(GetXmlForQuery(sql, companyName, userName), password, serverName);
        }

        // serializes the sql query request and returns it, more for unit testing
        public static string GetXmlForQuery(string sql, string companyName, string userName)
        {
            APIXMLHeader action = new APIXMLHeader();
            action.MBXMLSessionRq.Company = companyName;
            action.MBXMLSessionRq.User = userName;

            // Queries use message set "2000" instead of "1". The SQL text is wrapped as a single
            // SQLRunRq action.
            action.MBXMLMsgsRq.messageSetID = "2000";
            action.MBXMLMsgsRq.onError = StringsInternal.Xml_MessageRequest_ContinueOnError;

            SQLRunRq sqlAction = new SQLRunRq();
            sqlAction.SQL = sql;
            action.MBXMLMsgsRq.action = new SmbXmlEntityAction[] { sqlAction };

            string xmlString;
            using (StringWriter sw = new StringWriter())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(APIXMLHeader));
                xmlSerializer.Serialize(sw, action);
                xmlString = sw.ToString();
                sw.Close();
            }

            return FormatXmlRootForApi(xmlString);
        }

        /// <summary>
        /// Checks the session-level element MBXMLSessionRs first, so a session error such as a bad
        /// login takes precedence over the entity result. It only falls back to the responseType
        /// element when that is absent. If neither element exists, the result is false with a
        /// generic error message.
        /// </summary>
        public static bool ParseInsertResponse(string xmlResponse, string responseType, out string statusMessage, out string entityID)
        {
            bool responseCreated;
            if (!TryParseInsertResponseInternal(xmlResponse, "MBXMLSessionRs", out responseCreated, out statusMessage, out entityID) &&
                !TryParseInsertResponseInternal(xmlResponse, responseType, out responseCreated, out statusMessage, out entityID))
            {
                responseCreated = false;
                statusMessage = StringsCustomerFacing.InvalidEntityGeneralError_Message;
            }

            return responseCreated;
        }

        /// <summary>
        /// Returns whether the responseType element was found, not whether the request succeeded.
        /// Success, the message and the ID come back through the out parameters. Only a
        /// statusSeverity of "info" counts as success. A known status code maps to a local message,
        /// and otherwise the API's own statusMessage is used.
        /// </summary>
        static bool TryParseInsertResponseInternal(string xmlResponse, string responseType, out bool successful, out string statusMessage, out string entityID)
        {   
            bool statusElementFound = false;
            successful = false;
            statusMessage = string.Empty;
            entityID = string.Empty;

            using (StringReader sr = new StringReader(xmlResponse))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    if (reader.ReadToFollowing(responseType))
                    {
                        statusElementFound = true;

                        reader.MoveToAttribute("statusCode");
                        string statusCode = reader.Value;

                        // first attempt to get the status message by code
                        if(!TryGetStatusMessageForCode(statusCode, out statusMessage))
                        {
                            //if unable to get the message by code, grab the default status message from the api
                            reader.MoveToAttribute("statusMessage");
                            statusMessage = reader.Value;
                        }

                        reader.MoveToAttribute("statusSeverity");
                        if (string.Compare("info", reader.Value, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Moves back from the attribute to the element so the descendant
                            // search starts at the response element.
                            reader.MoveToElement();

                            // get the ObjectID out of the response
                            if (reader.ReadToDescendant("ObjectRef") && reader.ReadToDescendant("ObjectID"))
                            {
                                // Steps into ObjectID so the reader sits on its text node, making
                                // Value the ID text. entityID stays empty when ObjectRef or
                                // ObjectID is absent, even on success.
                                reader.ReadStartElement();
                                entityID = reader.Value;
                            }

                            successful = true;
                        }
                    }
                }
            }
            return statusElementFound;
        }

        /// <summary>
        /// Returns false, with an empty message, for non-numeric codes and for codes without a
        /// mapped message. Several of the mapped messages still contain {0} placeholders that
        /// callers have to fill in.
        /// </summary>
        public static bool TryGetStatusMessageForCode(string statusCode, out string statusMessage)
        {
            statusMessage = string.Empty;
            int statusCodeValue;
            if (!int.TryParse(statusCode, out statusCodeValue))
            {
                return false;
            }

            if (!StatusCodeToString.TryGetValue(statusCodeValue, out statusMessage))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Built lazily on first use and then cached for the process lifetime. The messages are
        /// read through the resource culture in effect at that moment.
        /// </summary>
        private static Dictionary<int, string> StatusCodeToString
        {
            get
            {
                if (_statusCodeToString == null)
                {
                    _statusCodeToString = new Dictionary<int, string>();

                    _statusCodeToString[10001] = StringsCustomerFacing.ApiError10001InvalidUserNameOrPassword_Message;
                    _statusCodeToString[10606] = StringsCustomerFacing.ApiError10606InvalidCompany_Message;
                    _statusCodeToString[10602] = StringsCustomerFacing.ApiError10602VersionMismatch_Message;
                    _statusCodeToString[10004] = StringsCustomerFacing.ApiError10004SupervisorNotAllowed_Message;
                    _statusCodeToString[10005] = StringsCustomerFacing.ApiError10005UserIsNotAMemberOfApiGroup_Message;
                    _statusCodeToString[12801] = StringsCustomerFacing.ApiError12801AccessNotAllowedEntity_Message;
                    _statusCodeToString[12000] = StringsCustomerFacing.ApiError12000CannotAddDuplicateEntity_Message;
                }
                return _statusCodeToString;
            }
        }

        /// <summary>
        /// Returns true as soon as a z:row has Name or ShortName equal to the given values. The
        /// comparison trims spaces and ignores case, so "  Acme " matches "acme". A null or empty
        /// name is compared as "", which means it matches any row whose Name is blank. Only a
        /// statusMessage of "ok" is searched, and any other status gives false.
        /// </summary>
        public static bool FindEntityNameInResponseString(string xmlResponse, string name, string shortName)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            if (string.IsNullOrEmpty(shortName))
            {
                shortName = string.Empty;
            }

            using (StringReader sr = new StringReader(xmlResponse))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    reader.ReadToFollowing("SQLRunRs");
                    reader.MoveToAttribute("statusMessage");
                    string statusMessage = reader.Value;
                    if (string.Compare(statusMessage, "ok", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (reader.ReadToFollowing("z:row"))
                        do
                        {
                            reader.MoveToAttribute("Name");
                            string existingName = string.IsNullOrEmpty(reader.Value) ? string.Empty : reader.Value;

                            if (string.Compare(existingName.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return true;
                            }

                            string existingShortName = reader.MoveToAttribute("ShortName") ? reader.Value : string.Empty;

                            if (string.Compare(existingShortName.Trim(), shortName.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return true;
                            }
                        } while (reader.ReadToNextSibling("z:row"));
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if Sage 100 Contractor is locally installed on the current machine.
        /// </summary>
        /// <returns></returns>
        public static bool IsRENBERENLocallyInstalled()
        {
            bool retVal = false;
            string programsFolder = ZalriRix.PathUtilities.PathHelper.ProgramsFolder;

            // Strip out the drive letter, but preserve the programs folder path
            String subDir = "\\" + (programsFolder.Substring(Path.GetPathRoot(programsFolder).Length));
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    // drive.Name looks like "D:\", so the first two characters give "D:". The
                    // executable name is appended directly, so the suffix has to end with a
                    // separator.
                    string programFilesDir = string.Format("{0}" + subDir, drive.Name.Substring(0, 2));
                    if (File.Exists(string.Format(@"{0}RalviZo.exe", programFilesDir)) == true)
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        //sends the api a CompanyNamesGetRq, if the response is ok, return the list of company display names on the server from the api
        //else return an empty list
        public static List<string> GetCompanyNamesForServer(string serverName, string windowsUserName)
        {
            ServerName = serverName;
            // The user name is escaped because it is inserted into the XML text. The namespace
            // here is a literal and not the MBAPI_Xml_Namespace resource. An empty password is
            // sent.
            string xmlInput = string.Format("<api:MBXML xmlns:api=\"{0}\"><CompanyNamesGetRq requestID=\"1\"><User>{1}</User></CompanyNamesGetRq></api:MBXML>", "http://ralvizo.com/api", SecurityElement.Escape(windowsUserName));
            string response = Api.submitXML(xmlInput, string.Empty);

            List<string> returnVal = new List<string>();
            using (StringReader sr = new StringReader(response))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    // Any status other than "0", or a missing response element, produces an empty
                    // list instead of an exception. Empty company names are skipped.
                    if (reader.ReadToFollowing("CompanyNamesGetRs") && reader.MoveToAttribute("statusCode"))
                    {
                        string statusCode = reader.Value;
                        if (string.Compare(statusCode, "0", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            if (reader.ReadToFollowing("Company"))
                            {
                                do
                                {
                                    // ReadString leaves the reader on the Company end tag, which
                                    // is where ReadToNextSibling can continue to the next Company.
                                    string companyName = reader.ReadString();
                                    if (!string.IsNullOrEmpty(companyName))
                                    {
                                        returnVal.Add(companyName);
                                    }
                                }
                                while (reader.ReadToNextSibling("Company"));
                            }
                        }
                    }
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Runs a harmless lookup query and relies on ParseIDValueResponse throwing when the
        /// credentials or company are rejected. The parsed values are discarded.
        /// </summary>
        public static void ValidateUserNameAndPassword(string company, string user, string password, string selectedServerName)
        {
            string response = PushQueryToApi(StringsInternal.SQL_ClientStatus_Query, company, user, password, selectedServerName);
            ParseIDValueResponse(response, "Name");
        }

        /// <summary>
        /// A session element in the reply always throws, even when its severity is "info", because
        /// a normal query reply has no session element. A non-zero SQL status also throws, using
        /// the local message when one exists. Rows whose ObjectID is not an integer are skipped. A
        /// duplicate ObjectID keeps the last value seen.
        /// </summary>
        public static Dictionary<int, string> ParseIDValueResponse(string xmlResponse, string valueName)
        {
            bool responseCreated;
            string statusMessage;
            string entityID;

            if (TryParseInsertResponseInternal(xmlResponse, "MBXMLSessionRs", out responseCreated, out statusMessage, out entityID))
            {
                if (!responseCreated)
                {
                    throw new Exception(statusMessage);
                }
                else
                {
                    throw new Exception("Unable to read from the selected company");
                }
            }

            Dictionary<int, string> returnVal = new Dictionary<int, string>();
            using (StringReader sr = new StringReader(xmlResponse))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    reader.ReadToFollowing("SQLRunRs");
                    reader.MoveToAttribute("statusCode");
                    string statusCode = reader.Value;
                    reader.MoveToAttribute("statusMessage");
                    string preferredMessage = reader.Value;
                    if (string.Compare(statusCode, "0", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        string calculatedMessage = string.Empty;
                        if(!TryGetStatusMessageForCode(statusCode, out calculatedMessage))
                        {
                            calculatedMessage = preferredMessage; //default to the api for a message if unable to provide a default
                        }
                        throw new Exception(calculatedMessage);
                    }

                    reader.ReadToFollowing("z:row");
                    do
                    {
                        reader.MoveToAttribute("ObjectID");
                        int objectID;

                        if (int.TryParse(reader.Value, out objectID))
                        {
                            returnVal[objectID] = reader.MoveToAttribute(valueName) ? reader.Value.Trim() : string.Empty;
                        }
                    } while (reader.ReadToNextSibling("z:row"));
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Uses the same session and status checks as ParseIDValueResponse, except that 12801
        /// raises ApiAccessNotAllowedForEntityException. Any other non-zero status returns an empty
        /// dictionary without throwing.
        /// </summary>
        public static Dictionary<int, string> ParseEmployeeListResponse(string xmlResponse)
        {
            bool responseCreated;
            string statusMessage;
            string entityID;

            if (TryParseInsertResponseInternal(xmlResponse, "MBXMLSessionRs", out responseCreated, out statusMessage, out entityID))
            {
                if(!responseCreated)
                {
                    throw new Exception(statusMessage);
                }
                else
                {
                    throw new Exception("Unable to find employees in the selected company");
                }
            }

            Dictionary<int, string> returnVal = new Dictionary<int, string>();
            using (StringReader sr = new StringReader(xmlResponse))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    reader.ReadToFollowing("SQLRunRs");
                    reader.MoveToAttribute("statusCode");
                    string statusCode = reader.Value;
                    reader.MoveToAttribute("statusMessage");
                    string defaultMessage = reader.Value;

                    if (string.Compare(statusCode, "12801", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        throw new ApiAccessNotAllowedForEntityException(StringsCustomerFacing.ApiError12801AccessNotAllowedEntity_Message);
                    }

                    if (string.Compare(statusCode, "0", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        reader.ReadToFollowing("z:row");
                        do
                        {
                            int objectID;
                            if (reader.MoveToAttribute("ObjectID") && int.TryParse(reader.Value, out objectID))
                            {
                                // only parse the employee with a status of Active
                                int status;
                                // EmployeeStatus 1 is the only value accepted as active. Rows with
                                // any other value, or with a value that is not a number, are left
                                // out.
                                if (reader.MoveToAttribute("EmployeeStatus") && int.TryParse(reader.Value, out status) && status == 1)
                                {

                                    string firstName = reader.MoveToAttribute("FirstName") ? reader.Value : string.Empty;
                                    string lastName = reader.MoveToAttribute("LastName") ? reader.Value : string.Empty;

                                    // Joins the trimmed names with a space only when a first name
                                    // is present. For example, " Ann " and "Lee" give "Ann Lee",
                                    // and just "Lee" gives "Lee". If both are empty, the employee
                                    // is skipped.
                                    string fullName = string.Format("{0}{1}",
                                           (string.IsNullOrEmpty(firstName) ? string.Empty : firstName.Trim() + " "),
                                           (string.IsNullOrEmpty(lastName) ? string.Empty : lastName.Trim())).Trim();
                                    if (!string.IsNullOrEmpty(fullName))
                                    {
                                        returnVal[objectID] = fullName;
                                    }
                                }
                            }
                        } while (reader.ReadToNextSibling("z:row"));
                    }
                }
            }
            return returnVal;
        }

        /// <summary> 
        /// Searches for the first occurance of a root know as "MBXML" within the xml
        /// string and adds the "api" equivalent namespace. 
        /// XML Example: <MBXML> becomes <api:MBXML xmlns:api="..."> .
        /// For the Canada edition the state tags are replaced with province tags.
        /// </summary> 
        static string FormatXmlRootForApi(string xmlString)
        {
            //Search for the first occurancce of a root node named "MBXML".
            int rootTagNameStartPos = xmlString.IndexOf("<MBXML", StringComparison.Ordinal); //the angle bracket begins root node
            if (rootTagNameStartPos < 0)
            {
                return xmlString;
            }

            //Locate the end of the root node.
            int rootEndPos = xmlString.IndexOf(">", rootTagNameStartPos + 1, StringComparison.Ordinal);
            // Returns the input unchanged when no closing bracket follows the root start.
            if (rootEndPos < 0 || rootEndPos <= rootTagNameStartPos)
            {
                return xmlString;
            }

            //Remove the entire root node as we have pinpointed the start and end position.
            string xmlStringMinusRoot = xmlString.Remove(rootTagNameStartPos, (rootEndPos - rootTagNameStartPos) + 1);

            //Insert a new root into the front of the xml string.
            xmlStringMinusRoot = xmlStringMinusRoot.Insert(rootTagNameStartPos, "<api:MBXML xmlns:api=\"" + StringsInternal.MBAPI_Xml_Namespace + "\">");

            //Search for and replace the last occurance of the closing root node and replace with namespace.
            xmlStringMinusRoot = xmlStringMinusRoot.Replace("</MBXML>", "</api:MBXML>");

            //Remove the Xml header from the front of the string.
            xmlStringMinusRoot = RemoveXmlHeader(xmlStringMinusRoot);

            //Remove the xsi element found within the action nodes and convert to native <tag> equivilant.
            xmlStringMinusRoot = FormatActionElement(xmlStringMinusRoot);

            // The edition is read from the registry on every call, and any value other than
            // "Canada" is treated as the US edition.
            if (GetProductEdition() == (int)ProductEdition.Canada)
            {
                xmlStringMinusRoot = ReplaceStateTag(xmlStringMinusRoot);
            }

            return xmlStringMinusRoot;
        }

        /// <summary> 
        /// Remove the XML header element from the front of the xml string e.g. <?xml version="1.0" encoding="utf-8"?>. 
        /// </summary> 
        static string RemoveXmlHeader(string xmlString)
        {
            //Search for the first occurancce of a header which starts with <? and ends with ?>.
            int headerStartPos = xmlString.IndexOf("<?", StringComparison.Ordinal); //the angle bracket begins header node
            if (headerStartPos < 0)
            {
                return xmlString;
            }

            //Locate the end of the header node.
            int headerEndPos = xmlString.IndexOf(">", headerStartPos + 1, StringComparison.Ordinal);
            if (headerEndPos < 0 || headerEndPos <= headerStartPos)
            {
                return xmlString;
            }

            //Remove the entire header elemnt as we have pinpointed the start and end position.
            return xmlString.Remove(headerStartPos, (headerEndPos - headerStartPos) + 1).Trim();
        }

        /// <summary> 
        /// Remove the action element attribute xsi type that is required for the xml deserialization and 
        /// replace it with the SMB action type e.g. <action xsi:type="AccountCreateRq"> becomes <AccountCreateRq requestID="1">.
        /// </summary> 
        static string FormatActionElement(string xmlString)
        {
            //Search for the action start element with the xsi:type attribute followed by the action value.
            int actionStartPos = xmlString.IndexOf("<action xsi:type=\"", StringComparison.Ordinal); //includes xsi element
            if (actionStartPos < 0)
            {
                return xmlString;
            }

            //Locate the end of the action element.
            int actionEndPos = xmlString.IndexOf("\">", actionStartPos + 1, StringComparison.Ordinal);
            if (actionEndPos < 0 || actionEndPos <= actionStartPos)
            {
                return xmlString;
            }

            //Extract the action element and action value between those carets as we have pinpointed the start and end position.
            string actionDefinition = xmlString.Substring(actionStartPos, (actionEndPos - actionStartPos) + 2);

            //grap the action type out
            int xsiTypeDefinitionPos = actionDefinition.IndexOf('"');
            int actionNamePos = actionDefinition.LastIndexOf('"');

            actionDefinition = actionDefinition.Substring(xsiTypeDefinitionPos + 1, (actionNamePos - (xsiTypeDefinitionPos + 1)));

            //First modify the action element so that it no longer includes the xsi type.
            string newActionElement = string.Format("<action xsi:type=\"{0}\">", actionDefinition);

            //Construct the new action element with namespaces
            string xmlElement = string.Format("<{0} requestID=\"1\">", actionDefinition);

            //Replace the actions xml element.
            string formattedXml = xmlString.Replace(newActionElement, xmlElement);

            //Replace the closing action element.
            formattedXml = formattedXml.Replace("/action", string.Format("/{0}", actionDefinition));
            return formattedXml;
        }

        //if this is a canada instance that is serializing the client entity, change the 'state' tag to 'province'
        static string ReplaceStateTag(string xmlString)
        {
            // Renaming is keyed on a closing tag being present. The prefix replacement also
            // renames any other element whose name starts with State.
            if (xmlString.Contains("</State"))
            {
                xmlString = xmlString.Replace("<State", "<Province");
                xmlString = xmlString.Replace("</State", "</Province");
            }
            if (xmlString.Contains("</BillingState"))
            {
                xmlString = xmlString.Replace("<BillingState", "<BillingProvince");
                xmlString = xmlString.Replace("</BillingState", "</BillingProvince");
            }
            if (xmlString.Contains("</ShippingState"))
            {
                xmlString = xmlString.Replace("<ShippingState", "<ShippingProvince");
                xmlString = xmlString.Replace("</ShippingState", "</ShippingProvince");
            }

            return xmlString;
        }

        /// <summary> 
        /// Retrieve the current installed Product Edition e.g. US or Canada 
        /// </summary> 
        static int GetProductEdition()
        {
            string edition = RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductRegion);
            if (edition == ProductEdition.Canada.ToString())
            {
                return (int)ProductEdition.Canada;
            }
            else
            {
                //default to US
                return (int)ProductEdition.UnitedStates;
            }
        }
    }
}
