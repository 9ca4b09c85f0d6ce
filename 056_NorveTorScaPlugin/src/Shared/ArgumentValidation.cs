namespace NorveTor.ScaPlugin.Shared
{
    using System.Collections.Generic;
    using System.Security;
    using System;
    using NorveTor.ScaPlugin.Internal;
    using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
    using ZalriRix.DB;

    /// <summary>
    /// Validates the credentials and connection information.
    /// </summary>
    internal static class ArgumentValidation
    {
        /// <summary>
        /// Verify the invocation of the plug-in contains the required components 
        ///   (Valid database (using provided connection information) and provided credentials)
        /// </summary>
        /// <param name="userName">The user name to validate</param>
        /// <param name="password">The password to validate</param>
        /// <param name="connectionInfo">The connection inforamtion (path to the MBD file) to validate</param>
        /// <param name="traces">The trace logs sent by lower levels for debugging.</param>
        /// <param name="errors">The errors found during validation.</param>
        /// <param name="timeSpan">Allows user to specify how long to hold off before retry the request.</param>
        /// <returns>True if the credentials, connection information, and database are valid; false otherwise.</returns>
        internal static bool IsValidCredentialsAndConnection(string userName, SecureString password, string connectionInfo, ref List<string> traces, ref List<ErrorInformation> errors, out TimeSpan? timeSpan)
        {
            // Null lists are replaced with new empty ones, so the ref parameters always come back
            // non-null.
            if (errors == null)
            {
                errors = new List<ErrorInformation>();
            }

            if (traces == null)
            {
                traces = new List<string>();
            }

            // timeSpan stays null unless the failure is one worth retrying later.
            timeSpan = null;

            // First, make sure this path actually exists.
            bool dbdirectoryResult = Utilities.ValidateDatabaseDirectory(connectionInfo);
            if (!dbdirectoryResult)
            {
                errors.Add(new ErrorInformation(Strings.DatabaseInvalid_Error, Strings.DatabaseInvalid_Error));
                // The checks stop at the first failure, so only one error is ever added per call.
                return false;
            }

            // Next, make sure it's safe to attach to this data path without the risk of an unhandled exception.
            DataFunctions.SetDataPath(connectionInfo + @"\");
            bool unableToConnectEx = Utilities.CanAttachToDatabase();
            if (!unableToConnectEx)
            {
                errors.Add(new ErrorInformation(Strings.DatabaseOpenedExclusively_Error, Strings.DatabaseOpenedExclusively_Error));
                // An exclusive lock is treated as temporary, so the caller is told to retry after
                // 5 minutes. This is the only failure that sets a retry delay.
                timeSpan = TimeSpan.FromMinutes(5);
                return false;
            }

            // Now determine if this version of the database is even compatible with RENBEVIA SmarTime
            bool databaseParameterResult = Utilities.ValidateCompanyDatabase();
            // The version check runs only after attach succeeds, because it needs the data path
            // that was set above.
            if (!databaseParameterResult)
            {
                errors.Add(new ErrorInformation(Strings.DatabaseInvalidVersion_Error, Strings.DatabaseInvalidVersion_Error));
                return false;
            }

            // Next, make sure the credentials are valid before continuing to perform time-consuming tasks
            VerifyCredentials vc = new VerifyCredentials();
            // Credentials are checked last, after the cheaper database checks, because this step
            // is time-consuming.
            ValidateConnectionResponse response = vc.ValidateConnection(userName, password, connectionInfo);

            if (!response.IsValidConnection)
            {
                errors.Add(new ErrorInformation(Strings.DatabaseInvalidCredentials_Error, Strings.DatabaseInvalidCredentials_Error));
                return false;
            }

            return true;
        }
    }
}
