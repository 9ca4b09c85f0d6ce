using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PelraRo.HostingFramework.Proxy.Advanced;
using PelraRo.Licensing.Proxy;
using PelraRo.Licensing.UI;
using System.Net.NetworkInformation;

namespace ZalriRix.LicensingHelper
{
  /// <summary>
  /// Properties about the license server.
  /// </summary>
  public static class ServerProperties
  {
    #region Fields
    /// <summary>
    /// Selected values mirror what the registry names; acting values are what connections actually
    /// use, and they become localhost when a license is checked out.
    /// </summary>
    private static string _selectedServerName = string.Empty;
    private static int _selectedPortNumber = 0;
    private static string _actingServerName = string.Empty;
    private static int _actingPortNumber = 0;
    #endregion
    #region Properties

    #region Public Methods

    /// <summary>
    /// Name of the license service server defined in the registry
    /// </summary>
    public static string GetSelectedServerName()
    {
      // Empty means not loaded yet. The port is filled in at the same time, so both values always
      // come from the same read.
      if (_selectedServerName.Length == 0)
      {
        LicenseServerRegistration registration = new LicenseServerRegistration(
            new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(),
            ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));
        _selectedServerName = registration.Host.Trim();
        // A host name containing "UNKNOWN" in any case is treated as no server configured.
        if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
          _selectedServerName = string.Empty;
        _selectedPortNumber = registration.CatalogServicePort;
        // Negative ports are stored as 0, which also marks the value as not yet loaded, so the
        // next call reads again.
        if (_selectedPortNumber < 0)
          _selectedPortNumber = 0;
        registration = null;
      }
      return _selectedServerName;
    }
    /// <summary>
    /// Port number of the license service server defined in the registry
    /// </summary>
    public static int GetSelectedPortNumber()
    {
      // A port of zero triggers a reload, which also refreshes the cached server name.
      if (_selectedPortNumber == 0)
      {
        LicenseServerRegistration registration = new LicenseServerRegistration(
            new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(),
            ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));
        _selectedServerName = registration.Host.Trim();
        if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
          _selectedServerName = string.Empty;
        _selectedPortNumber = registration.CatalogServicePort;
        if (_selectedPortNumber < 0)
          _selectedPortNumber = 0;
        registration = null;
      }
      return _selectedPortNumber;
    }

    /// <summary>
    /// Name of the license server to connect to.
    /// Depending on the license type
    /// </summary>
    public static string GetActingServerName()
    {
      // The name and port are set together; a checked-out license redirects to the local service
      // on its default port.
      if (_actingServerName.Length == 0)
      {
        if (ServerConnection.HasCheckedOutLicense)
        {
          _actingServerName = "localhost";
          _actingPortNumber = ServerConnection.GetDefaultServicePortNumber();
        }
        else
        {
          LicenseServerRegistration registration = new LicenseServerRegistration(
              new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(),
              ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));
          // Unlike the selected name, the acting name is not filtered for "UNKNOWN" and a negative
          // port is kept as it is.
          _actingServerName = registration.Host.Trim();
          _actingPortNumber = registration.CatalogServicePort;
          registration = null;
        }
      }
      return _actingServerName;
    }
    /// <summary>
    /// Port number for the license server to connect to.
    /// Depending on the license type
    /// </summary>
    public static int GetActingPortNumber()
    {
      // Mirrors GetActingServerName so that whichever of the two is called first fills both.
      if (_actingPortNumber == 0)
      {
        if (ServerConnection.HasCheckedOutLicense)
        {
          _actingServerName = "localhost";
          _actingPortNumber = ServerConnection.GetDefaultServicePortNumber();
        }
        else
        {
          LicenseServerRegistration registration = new LicenseServerRegistration(
              new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(),
              ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));
          _actingServerName = registration.Host.Trim();
          _actingPortNumber = registration.CatalogServicePort;
          registration = null;
        }
      }
      return _actingPortNumber;
    }

    /// <summary>
    /// Signal that it is time to get the new name of the license server to connect to.
    /// </summary>
    public static void ActingServerChanged()
    {
      _actingServerName = string.Empty;
      _actingPortNumber = 0;
    }

    /// <summary>
    /// Signal that it is time to get the new name of the license service server defined in the registry
    /// </summary>
    public static void SelectedServerChanged()
    {
      _selectedServerName = string.Empty;
      _selectedPortNumber = 0;
      // A change of the selected server also makes the acting server stale, so both caches are
      // cleared.
      ActingServerChanged();
    }

    /// <summary>
    /// Is this the machine that the license server is on?
    /// </summary>
    public static bool IsThisLicenseServer()
    {
      // Only the literal loopback address counts; "localhost" or this machine's name does not
      // match.
      string licensingServer = GetSelectedServerName();
      return licensingServer == "127.0.0.1";

    }
    #endregion

    #endregion
  }
}
