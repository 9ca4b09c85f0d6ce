namespace NorveTor.ScaPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using PelraRo.CloudConnector.Integration.Interfaces;
    using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
    using NorveTor.ScaPlugin.Internal;
    using NorveTor.ScaPlugin.Reporting;
    using NorveTor.ScaPlugin.Shared;

    /// <summary>
    /// Class defining the IReportRequest for the Cloud Connector
    /// </summary>
    public class ReportRequest : IReportRequest
    {
        /// <summary>
        /// Return a list of the reports available for the S100Contractor (SCA) product.
        /// </summary>
        /// <param name="userName">The requesting user credential</param>
		/// <param name="password">The requesting password credential</param>
        /// <param name="connectionInformation">The requesting connection information.</param>
        /// <param name="hashValue">Hashcode of the ReportList that was last cached.</param>
        /// <returns>Generates the report list response of the reports available for this product.</returns>
        public ReportListResponse ReportList(string userName, SecureString password, string connectionInformation, string hashValue)
        {
            // Every return path below calls DeInitializePlugin, so each request opens and closes
            // the database itself.
            Initialization.InitializePlugin();

            List<string> traces = new List<string>();
            List<ErrorInformation> errors = new List<ErrorInformation>();

            TimeSpan? timespan;

            // Get the Company ID from the connection info.
            string dbPath = Utilities.GetDataPathFromConnectionInfo(connectionInformation);

            if (!string.IsNullOrEmpty(dbPath))
            {
                // Make sure the credentials provided are valid.
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dbPath, ref traces, ref errors, out timespan))
                {
                    // Something wasn't valid, get out.
                    Initialization.DeInitializePlugin();
                    // Validation failures carry the retry delay, if any, back to the caller.
                    return new ReportListResponse(errors, timespan, traces);
                }

                // Get a list of the reports.
                ReportDescriptor[] rds = ReportManager.GetReportsList(dbPath);

                // Generate a hash value for the report list.
                string hashcode = HashCode.GenerateHashCode(rds).ToString();
                // The plain string comparison means an empty or null hashValue never matches, so
                // the full list is sent.
                bool noChanges = (hashcode == hashValue);

                if (noChanges)
                {
                    // When nothing has changed, the list is sent empty but the hash is still
                    // returned, so the caller keeps its cached copy.
                    rds = new List<ReportDescriptor>().ToArray();
                }

                Initialization.DeInitializePlugin();
                return new ReportListResponse(traces, hashcode, noChanges, rds);
            }
            else
            {
                // We'll get here if the mapping of the UNC path in the ini file failed.
                errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInformation, Strings.UNCMapping_Error + ": " + connectionInformation));
                Initialization.DeInitializePlugin();
                // A path that cannot be mapped is not treated as retryable, so the retry delay is
                // null.
                return new ReportListResponse(errors, null, traces);
            }
        }

        /// <summary>
        /// The central repository point for running a report which was requested by the cloud connector.
        /// </summary>
        /// <param name="userName">The requesting user credential</param>
		/// <param name="password">The requesting password credential</param>
        /// <param name="connectionInformation">The connection information</param>
        /// <param name="reportUniqueIdentifier">The key value 'RDAssembly' in the cache.ini file</param>
        /// <param name="reportResponseFilepath">The key value 'RDResponse' in the cache.ini file</param>
        /// <param name="parameterValues">The report parameter values, which are not being used in this product release.</param>
        /// <param name="filterValues">The report parameter values, which are not being used in this product release.</param>
        /// <returns>Generates the report request response.</returns>
        public RequestReportResponse RequestReport(string userName, SecureString password, string connectionInformation, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues)
        {
            Initialization.InitializePlugin();

            string dbPath = Utilities.GetDataPathFromConnectionInfo(connectionInformation);
            if (!string.IsNullOrEmpty(dbPath))
            {
                List<string> traces = new List<string>();
                List<ErrorInformation> errors = new List<ErrorInformation>();

                TimeSpan? timespan;

                // Make sure the credentials provided are valid.
                if (!ArgumentValidation.IsValidCredentialsAndConnection(userName, password, dbPath, ref traces, ref errors, out timespan))
                {
                    // Something wasn't valid, get out.
                    Initialization.DeInitializePlugin();
                    return new RequestReportResponse(errors, timespan, traces);
                }

                // The success path returns without calling DeInitializePlugin, so the databases
                // stay open after the report runs.
                return ReportManager.RunReport(dbPath, reportUniqueIdentifier, reportResponseFilepath, parameterValues, filterValues);
            }
            else
            {
                // We'll get here if the mapping of the UNC path in the ini file failed.

                List<string> traces = new List<string>();
                List<ErrorInformation> errors = new List<ErrorInformation>();
                // The connection information is appended to the message so the failed mapping can
                // be identified.
                errors.Add(new ErrorInformation(Strings.UNCMapping_Error + ": " + connectionInformation, Strings.UNCMapping_Error + ": " + connectionInformation));
                Initialization.DeInitializePlugin();
                return new RequestReportResponse(errors, null, traces);
            }
        }
    }
}
