/*
 * Immutable set of inputs for LicenseServerRegistration and the registry it builds: a registry
 * sub-key path, a default catalog service port and a help handler. The values are stored as given
 * with no checks, except that a null help handler leaves the no-op default in place.
 */
using PelraRo.Licensing.UI.Internal;

namespace PelraRo.Licensing.UI
{
    public sealed class LicenseServerRegistrationParams
    {
        private readonly string _registrySubKeyPath;
        private readonly int _defaultCatalogServicePort;
        /// <summary>
        /// Defaults to a no-op, so the LicensingHelpHandler property never returns null.
        /// </summary>
        private readonly LicensingHelpHandler _licensingHelpHandler = (sender, e) => { };

        public LicenseServerRegistrationParams(string registrySubKeyPath,
                                               int defaultCatalogServicePort,
                                               LicensingHelpHandler licensingHelpHandler)
        {
            _registrySubKeyPath = registrySubKeyPath;
            _defaultCatalogServicePort = defaultCatalogServicePort;

            if (licensingHelpHandler != null)
            {
                _licensingHelpHandler = licensingHelpHandler;
            }
        }

        public string RegistrySubKeyPath
        {
            get { return _registrySubKeyPath; }
        }

        public int DefaultCatalogServicePort
        {
            get { return _defaultCatalogServicePort; }
        }

        public LicensingHelpHandler LicensingHelpHandler
        {
            get { return _licensingHelpHandler;  }
        }

    }
}
