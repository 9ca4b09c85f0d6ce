/*
 * Asks the license server for registration details and the support plan expiration, returning
 * success as a bool and the values through out parameters. Each method builds a catalog proxy from
 * the acting server name and port in ServerProperties, makes one call and closes it; if anything
 * throws first, the finally block aborts the proxy. The first method swallows all exceptions,
 * while the second catches only communication failures.
 */
using System;
using System.Linq;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using PelraRo.HostingFramework.Proxy.Advanced;
using System.ServiceModel;
using PelraRo.Licensing.UI;

namespace ZalriRix.LicensingHelper
{
  /// <summary>
  /// Gets information for license registration.
  /// </summary>
  public static class ProductRegistration
  {
    /// <summary>
    /// Gets client id and name from the license server.
    /// </summary>
    /// <param name="sageID">sage id for the contractor system</param>
    /// <param name="registrationName">name for the contractor system</param>
    public static bool GetRegistrationInfo(out string sageID, out string registrationName)
    {
      bool retValue = false;
      // Out values are set before the try so a failed call still leaves them as empty strings.
      sageID = string.Empty;
      registrationName = string.Empty;
      try
      {
        LicenseServiceProxy svcProxy = CatalogedServiceProxyFactory<LicenseServiceProxy,
              LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
        try
        {
          RegistrationInfo regInfo = svcProxy.GetRegistrationInfo();
          sageID = regInfo.ClientId;
          registrationName = regInfo.RegistrationName;
          // Success needs both values non-empty; an empty registration name gives false even
          // though the call worked.
          retValue = sageID.Length > 0 && registrationName.Length > 0;
          svcProxy.Close();
          // Clearing the reference after Close tells the finally block that shutdown is done; if
          // the call throws first, the proxy is still set and gets aborted.
          svcProxy = null;
        }
        finally
        {
          if (svcProxy != null)
          {
            svcProxy.Abort();
            svcProxy = null;
          }
        }
      }
      catch
      {
      }
      return retValue;
    }

    /// <summary>
    /// Gets the service plan expiration from the license server.
    /// </summary>
    public static bool GetServicePlanExpirationDate(string productEdition, out DateTime servicePlanExpiration)
    {
      bool retValue = false;
      servicePlanExpiration = new DateTime();
      try
      {
        LicenseServiceProxy svcProxy = CatalogedServiceProxyFactory<LicenseServiceProxy,
              LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
        try
        {
          // The edition "Canada" maps to product SMB_CA and any other edition maps to SMB.
          ServerStatusInfo serverInfo = svcProxy.GetServerStatusInfo(ProductProperties.GetProduct(productEdition));
          servicePlanExpiration = serverInfo.SupportPlanExpiration;
          // A year before 2000, such as year 1 of the default DateTime, counts as no expiration,
          // though the value is still passed out.
          retValue = servicePlanExpiration.Date.Year >= 2000;
          svcProxy.Close();
          svcProxy = null;
        }
        finally
        {
          if (svcProxy != null)
          {
            svcProxy.Abort();
            svcProxy = null;
          }
        }
      }
      catch (Sage.ServiceModel.CommunicationFailureException)
      {
      }
      return retValue;
    }

  
  }
}
