/*
 * Answers the connector's credential questions by checking a user name and password against the
 * back-office data paths through ApiManager. ValidateConnection is the single check. It resolves
 * the connection to a data path, points ApiManager at that path's drive, asks whether the user is
 * valid for the company named in the path, and deinitializes the plugin before returning. The
 * other methods call it for each known data path, either stopping at the first success or
 * collecting every success as a connection. Each public method initializes the plugin on entry, so
 * a nested call runs its own initialize and deinitialize cycle.
 */
using System;
using System.Collections.Generic;
using System.Security;
using PelraRo.CloudConnector.Integration.Interfaces;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Internal;
using NorveTor.ScaPlugin.Shared;
using NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin
{
    public class VerifyCredentials : IVerifyCredentials
    {
        #region IVerifyCredentials Implemented Members

        /// <summary>
        /// Always reports that administrator credentials are required, with no messages.
        /// </summary>
        public ApplicationAdministratorCredentialsRequiredResponse ApplicationAdministratorCredentialsRequired()
        {
            List<string> retMessages = new List<string>();
            bool _bAdministratorRequired = true;
            return new ApplicationAdministratorCredentialsRequiredResponse(retMessages,_bAdministratorRequired);
        }

        /// <summary>
        /// A user counts as an administrator only when the name upper-cases to "SUPERVISOR" and the
        /// credentials are valid on at least one data path. Any other name gets false without any
        /// data path being checked.
        /// </summary>
        public ValidApplicationAdministratorResponse ValidApplicationAdministrator(string userName, SecureString password)
        {
            Initialization.InitializePlugin();

            List<string> retMessages = new List<string>();
            if (userName.ToUpper() == "SUPERVISOR")
            {
                ValidCredentialsResponse response = ValidCredentials(userName, password);
                return new ValidApplicationAdministratorResponse(retMessages, response.IsValid);
            }
            else
            {
                return new ValidApplicationAdministratorResponse(retMessages, false);
            }
        }

        /// <summary>
        /// Returns one connection per data path that accepts the credentials, using the path as
        /// description, connection info and application data. If no path is valid, the list is
        /// empty.
        /// </summary>
        public ValidConnectionsForCredentialsResponse ValidConnectionsForCredentials(string userName, SecureString password)
        {
            Initialization.InitializePlugin();

            List<Connection> connections = new List<Connection>();
            List<string> retMessages = new List<string>();
            List<ErrorInformation> errorInformation = new List<ErrorInformation>();
            List<string> dataPaths = Utilities.GetAllDataPaths();

            foreach (string dataPath in dataPaths)
            {
                ValidateConnectionResponse response = ValidateConnection(userName, password, dataPath);
                if (response.IsValidConnection)
                {
                    string connectionDescription = dataPath;
                    string connectionInfo = dataPath;
                    string applicationData = dataPath;
                    connections.Add(new Connection(connectionDescription, connectionInfo, applicationData));
                }
            }

            return new ValidConnectionsForCredentialsResponse(retMessages, connections);

        }

        /// <summary>
        /// Returns true as soon as one data path accepts the credentials and skips the rest. It
        /// returns false when none do or when there are no data paths.
        /// </summary>
        public ValidCredentialsResponse ValidCredentials(string userName, SecureString password)
        {
            Initialization.InitializePlugin();

            List<string> retMessages = new List<string>();
            List<ErrorInformation> errorInformation = new List<ErrorInformation>();
            List<string> dataPaths = Utilities.GetAllDataPaths();
            
            foreach (string dataPath in dataPaths)
            {
                ValidateConnectionResponse response = ValidateConnection(userName, password, dataPath);
                if (response.IsValidConnection)
                    return new ValidCredentialsResponse(retMessages, true);
            }

            return new ValidCredentialsResponse(retMessages, false);
        }

        /// <summary>
        /// A success response carries the warnings list. Failure responses carry the errors and a
        /// null result.
        /// </summary>
        public ValidateConnectionResponse ValidateConnection(string userName, SecureString password, string connectionInfo)
        {
            Initialization.InitializePlugin();

            List<string> retMessages = new List<string>();
            List<ErrorInformation> errorInformation = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            string dataPath = Utilities.GetDataPathFromConnectionInfo(connectionInfo);

            if (!string.IsNullOrEmpty(dataPath))
            {
                string unc = dataPath.Substring(0, 1);
                string company = MBString.GetCompanyNameFromPath(dataPath);
                
                try
                {
                    try
                    {
                        // The drive is switched only when none is set or when its first character
                        // differs from this path's drive. The comparison is case-sensitive, so "f"
                        // and "F" count as different.
                        if (ApiManager.GetDataDrive().Length == 0 || unc != ApiManager.GetDataDrive().Substring(0,1))
                        {
                            //Bypass Vertical checks as they can cause hangs and timeouts
                            ApiManager.DisableRequests();
                            ApiManager.SetDataDrive(unc);
                            ApiManager.EnableRequests();
                        }

                        // The company name comes from the data path, and the password is passed as
                        // plain text.
                        if (ApiManager.IsValidUser(company, userName, Utilities.ToUnencryptedString(password)))
                            return new ValidateConnectionResponse(retMessages, true, warnings);
                        else
                        {
                            errorInformation.Add(new ErrorInformation("The username or password is incorrect.", "The username or password is incorrect."));
                            return new ValidateConnectionResponse(errorInformation, null, retMessages);
                        }
                    }
                    catch (Exception ex)
                    {
                        string ExMsg = string.Empty;
                        // Any exception from the drive switch or the user check becomes an error
                        // entry with an empty prefix.
                        Utilities.FormatExceptionText(ex, ExMsg, ref errorInformation);
                        return new ValidateConnectionResponse(errorInformation, null, retMessages);
                    } 
                }
                finally
                {
                    // This runs on every return from the try block, so the plugin is deinitialized
                    // whether the check succeeds, fails or throws.
                    Initialization.DeInitializePlugin();
                }
            }
            // Reached only when the connection info gives no data path. That case skips the try
            // block, so it deinitializes explicitly.
            errorInformation.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInfo, Strings.UNCMapping_Error + ": " + connectionInfo));
            Initialization.DeInitializePlugin();
            return new ValidateConnectionResponse(errorInformation, null, retMessages);
        }
        #endregion        
    }
}
