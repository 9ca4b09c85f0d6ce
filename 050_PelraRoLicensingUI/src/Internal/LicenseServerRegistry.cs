using Microsoft.Win32;

namespace PelraRo.Licensing.UI.Internal
{
    /// <summary>
    /// The licence server (host and catalog service port) this user's product talks to.
    /// </summary>
    internal interface ILicenseServerRegistry
    {
        bool IsConfigured { get; }

        string Host { get; }

        int CatalogServicePort { get; }

        LicensingHelpHandler LicensingHelpHandler { get; }

        void Configure(string host, int catalogServicePort);
    }

    /// <summary>
    /// Keeps the licence server in the current user's registry under the product's sub key:
    /// "Host", "CatalogServicePort" and "IsConfigured". Until configured it names this machine
    /// ("localhost") and the product's default port.
    /// </summary>
    internal sealed class LicenseServerRegistry : ILicenseServerRegistry
    {
        private readonly LicenseServerRegistrationParams _registrationParams;

        public LicenseServerRegistry(LicenseServerRegistrationParams registrationParams)
        {
            _registrationParams = registrationParams;
        }

        public bool IsConfigured
        {
            get { return ReadValue("IsConfigured", "false").ToUpperInvariant() == "TRUE"; }
        }

        public string Host
        {
            get { return ReadValue("Host", "localhost"); }
        }

        public int CatalogServicePort
        {
            get
            {
                int port;
                return int.TryParse(ReadValue("CatalogServicePort", string.Empty), out port) ? port : _registrationParams.DefaultCatalogServicePort;
            }
        }

        public LicensingHelpHandler LicensingHelpHandler
        {
            get { return _registrationParams.LicensingHelpHandler; }
        }

        public void Configure(string host, int catalogServicePort)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registrationParams.RegistrySubKeyPath))
            {
                key.SetValue("Host", host);
                key.SetValue("CatalogServicePort", catalogServicePort.ToString());
                key.SetValue("IsConfigured", "True");
            }
        }

        private string ReadValue(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_registrationParams.RegistrySubKeyPath))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }
    }
}
