/*
 * Caches two license server endpoints in static fields. The selected server comes from the
 * licensing registration. The acting server is localhost on the default service port when licenses
 * are checked out here, and otherwise the registered host and port. Each getter loads both the
 * name and port of its pair on first use, and the Changed methods reset the caches for the next
 * read.
 */
using System;
using System.Linq;
using PelraRo.Licensing.UI;

namespace ZalriRix.LicensingHelper
{
    /// <summary>
    /// Information about the serving license server that can be used to build proxies
    /// </summary>
    public static class ServerProperties
    {
        //selected server (server that is selected in the registry)
        private static string _selectedServerName = string.Empty;
        /// <summary>
        /// Zero marks not loaded; a negative registration port is stored as 0, so it is read again
        /// on every call.
        /// </summary>
        private static int _selectedPortNumber = 0;

        /// <summary>
        /// this is the server name provided to the proxy factory,
        /// and is disconnected from the server that holds the user's license
        /// </summary>
        public static string GetSelectedServerName()
        {
            if (_selectedServerName.Length == 0)
            {
                LicenseServerRegistration licenseServerRegistration = new LicenseServerRegistration(new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(), ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));

                _selectedServerName = licenseServerRegistration.Host.Trim();

                // Case-insensitive substring test, so any host containing unknown is treated as
                // unset; an empty name stays not loaded and the registration is read again on the
                // next call.
                if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
                    _selectedServerName = string.Empty;

                // Loading the port together with the name lets GetSelectedPortNumber skip its own
                // registration read.
                _selectedPortNumber = licenseServerRegistration.CatalogServicePort;

                if (_selectedPortNumber < 0)
                    _selectedPortNumber = 0;

                licenseServerRegistration = null;
            }

            return _selectedServerName;
        }

        public static int GetSelectedPortNumber()
        {
            // Loading through the port also overwrites the cached name from the same registration.
            if (_selectedPortNumber == 0)
            {
                LicenseServerRegistration licenseServerRegistration = new LicenseServerRegistration(new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(), ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));

                _selectedServerName = licenseServerRegistration.Host.Trim();

                if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
                    _selectedServerName = string.Empty;

                _selectedPortNumber = licenseServerRegistration.CatalogServicePort;

                if (_selectedPortNumber < 0)
                    _selectedPortNumber = 0;

                licenseServerRegistration = null;
            }

            return _selectedPortNumber;
        }

        //acting server (servers whose licenses we have checked out)

        private static string _actingServerName = string.Empty;
        private static int _actingPortNumber = 0;

        /// <summary>
        /// This is the server where the user's allocated license came from. This will
        /// differ from GetSelectedServerName if the user has checked out licenses to this instance.
        /// </summary>
        public static string GetActingServerName()
        {
            if (_actingServerName.Length == 0)
            {
                // With checked-out licenses the pair is localhost plus the port from the hosting
                // config file, or 48760 if that file has no StartingPort element.
                if (ServerConnection.HasCheckedOutLicense)
                {
                    _actingServerName = "localhost";
                    _actingPortNumber = ServerConnection.GetDefaultServicePortNumber();
                }
                else
                {
                    LicenseServerRegistration licenseServerRegistration = new LicenseServerRegistration(new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(), ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));

                    // Unlike the selected pair, the host is not screened for unknown and a
                    // negative port is kept.
                    _actingServerName = licenseServerRegistration.Host.Trim();
                    _actingPortNumber = licenseServerRegistration.CatalogServicePort;

                    licenseServerRegistration = null;
                }
            }

            return _actingServerName;
        }

        public static int GetActingPortNumber()
        {
            if (_actingPortNumber == 0)
            {
                // Repeats the checked-out test because either acting getter may be called first.
                if (ServerConnection.HasCheckedOutLicense)
                {
                    _actingServerName = "localhost";
                    _actingPortNumber = ServerConnection.GetDefaultServicePortNumber();
                }
                else
                {
                    LicenseServerRegistration licenseServerRegistration = new LicenseServerRegistration(new LicenseServerRegistrationParams(ServerConnection.GetRegistrySubKeyPath(), ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(ServerConnection.DisplayHelp)));

                    _actingServerName = licenseServerRegistration.Host.Trim();
                    _actingPortNumber = licenseServerRegistration.CatalogServicePort;

                    licenseServerRegistration = null;
                }
            }

            return _actingPortNumber;
        }

        public static void ActingServerChanged()
        {
            // The empty and zero markers make the next getter call rebuild the pair from current
            // registry state.
            _actingServerName = string.Empty;
            _actingPortNumber = 0;
        }

        public static void SelectedServerChanged()
        {
            _selectedServerName = string.Empty;
            _selectedPortNumber = 0;

            // The acting pair is cleared too, because without checked-out licenses it comes from
            // the same registration.
            ActingServerChanged();
        }

        public static bool IsThisLicenseServer()
        {
            string hostName = GetSelectedServerName();

            return hostName == "127.0.0.1";
        }

    }
}
