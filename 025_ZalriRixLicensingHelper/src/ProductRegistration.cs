/*
 * Queries the license server for registration details and the service plan expiration date. Each
 * method builds a fresh proxy to the acting server from ServerProperties and makes one call. It
 * then closes the proxy on success, or aborts it in the finally block when the call threw, and
 * reports success as a bool with defaulted out values.
 */
using System;
using System.Linq;
using Diagnostics = Sage.Diagnostics;
using PelraRo.Licensing.Proxy;
using Sage.Settings;
using PelraRo.HostingFramework.Proxy.Advanced;
using PelraRo.Licensing.Interfaces;

namespace ZalriRix.LicensingHelper
{
    public static class ProductRegistration
    {
        /// <summary>
        /// Get the registration info from the license server
        /// </summary>
        public static bool GetRegistrationInfo(out string sageID, out string registrationName)
        {
            bool retVal = false;
            sageID = string.Empty;
            registrationName = string.Empty;

            // When the SimulateNoLicense setting exists, return false without contacting the
            // server.
            if (Sage.Settings.Application.IsSet("SimulateNoLicense"))
            {
                return false;
            }

            try
            {
                LicenseServiceProxy tempProxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                {
                    try
                    {
                        RegistrationInfo regInfo = tempProxy.GetRegistrationInfo();
                        sageID = regInfo.ClientId;
                        registrationName = regInfo.RegistrationName;
                        // Both values must be non-empty. A client ID with an empty name still
                        // fills the out values but returns false, so Information caches nothing.
                        retVal = sageID.Length > 0 && registrationName.Length > 0;
                        tempProxy.Close();
                        // A null reference tells the finally block that the proxy closed normally;
                        // otherwise it is aborted.
                        tempProxy = null;
                    }
                    finally
                    {
                        if (tempProxy != null)
                        {
                            tempProxy.Abort();
                            tempProxy = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
            }

            return retVal;
        }

        /// <summary>
        /// Get the Service Plan Expiration Date
        /// </summary>
        /// <param name="productEdition">US of CANADA</param>
        /// <param name="servicePlanExpiration">default value if error</param>
        public static bool GetServicePlanExpirationDate(string productEdition, out DateTime servicePlanExpiration)
        {
            bool retVal = false;
            // DateTime.MinValue, year 1, is returned if the server is never reached.
            servicePlanExpiration = new DateTime();

            try
            {
                LicenseServiceProxy tempProxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                {
                    try
                    {
                        ServerStatusInfo serverStatusInfo = tempProxy.GetServerStatusInfo(ProductProperties.GetProduct(productEdition));
                        servicePlanExpiration = serverStatusInfo.SupportPlanExpiration;
                        // Years before 2000 count as no plan: year 1999 gives false and 2000 gives
                        // true, yet the date is passed out either way.
                        retVal = servicePlanExpiration.Date.Year >= 2000;
                        tempProxy.Close();
                        tempProxy = null;
                    }
                    finally
                    {
                        if (tempProxy != null)
                        {
                            tempProxy.Abort();
                            tempProxy = null;
                        }
                    }
                }
            }
            catch (Sage.ServiceModel.CommunicationFailureException ex)
            {
                // Only communication failures are caught; any other exception reaches the caller,
                // after the finally block aborts the proxy if the status call threw.
                Diagnostics.Log.Exception(ex, "", "");
            }

            return retVal;
        }
    }
}
