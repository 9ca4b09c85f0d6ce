using System;
using System.Linq;
using PelraRo.Licensing.UI;
using ZalriRix.HelpViewer;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Xml;
using PelraRo.HostingFramework.Proxy;
using PelraRo.Licensing.Proxy;

namespace ZalriRix.LicensingHelper
{
    /// <summary>
    /// Manages connection to the license server
    /// </summary>
    public static class ServerConnection
    {
        //the registry sub key path should not be used outside the LicensingHelper assembly
        private const string _registrySubKeyPath = @"SOFTWARE\Sage\Sage Master Builder v2\LicenseServerRegistry";
        /// <summary>
        /// Lets ServerProperties build registrations on the same key without making the path
        /// public.
        /// </summary>
        internal static string GetRegistrySubKeyPath()
        {
            return _registrySubKeyPath;
        }

        /// <summary>
        /// Zero means not read yet; GetDefaultServicePortNumber fills it once and keeps it for the
        /// process.
        /// </summary>
        private static int _defaultServicePortNumber = 0;
        // The Core Licensing proposal identified immutable port assignments for all Core 
        // products with Core services. Every Core product that has a service should set 
        // Startup port+0 as its HostingFramework port.

        /// <summary>
        /// Indicates if the license server has ever been established.
        /// This will popup the server selection dialog the first time the method is called.
        /// </summary>
        public static bool IsLicenseServerEstablished(IntPtr winHandle)
        {
            bool retVal = false;

            // The help handler lets the dialog open this product's help topics through
            // DisplayHelp.
            LicenseServerRegistration licenseServerRegistration = new LicenseServerRegistration(new LicenseServerRegistrationParams(_registrySubKeyPath, ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(DisplayHelp)));
            retVal = licenseServerRegistration.IsServerEstablished(winHandle);

            licenseServerRegistration = null;

            return retVal;
        }

        /// <summary>
        /// Allows launching of the server selection dialog under any circumstances. Updates the registry.
        /// </summary>
        public static bool ChangeServer(IntPtr winHandle)
        {
            bool retVal = false;

            LicenseServerRegistration licenseServerRegistration = new LicenseServerRegistration(new LicenseServerRegistrationParams(_registrySubKeyPath, ServerConnection.GetDefaultServicePortNumber(), new LicensingHelpHandler(DisplayHelp)));
            retVal = licenseServerRegistration.ChangeServer(winHandle);

            licenseServerRegistration = null;

            return retVal;
        }

        /// <summary>
        /// Gets the port number specified in the HostingFramework config file
        /// </summary>
        public static int GetDefaultServicePortNumber()
        {
            // The config file is read only on the first call; later edits are not seen until
            // restart.
            if (_defaultServicePortNumber == 0)
            {
                // Override the default if a different port is specified in the HostingFramework config XML
                int port = 48760;
                // The config file is looked up beside this assembly, not in the working directory.
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string configFile = "PelraRo.HostingFramework.Service-InstanceConfig.xml";
                string configFilePath = Path.Combine(dir, configFile);

                if (File.Exists(configFilePath))
                {
                    using (XmlReader reader = XmlReader.Create(configFilePath))
                    {
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "StartingPort")
                            {
                                // The first StartingPort element wins; content that is not an
                                // integer throws out of this method and nothing is cached.
                                port = reader.ReadElementContentAsInt();
                                break;
                            }
                        }
                    }
                }
                _defaultServicePortNumber = port;
            }

            return _defaultServicePortNumber;
        }

        /// <summary>
        /// Returns whether or not we have checked out licenses on this machine. For the purposes
        /// of Licensing laziness, we assume that if we can't read this value, it's false, and
        /// return false as well.
        /// </summary>
        public static bool HasCheckedOutLicense
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(_registrySubKeyPath);
                // Missing key or value reads as false; the check ignores case.
                return (key != null && key.GetValue("HasCheckedOutLicense", "false").ToString().ToUpper() == "TRUE");
            }

            // Setting this does not reset the cached acting server; call
            // ServerProperties.ActingServerChanged for that.
            set
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(_registrySubKeyPath);
                if (key != null)
                    key.SetValue("HasCheckedOutLicense", value);
            }
        }

        /// <summary>
        /// Indicates if the license server has ever been established.
        /// This method shouldn't be called to but directly.  Use ServerProperties.GetSelectedServerName()
        /// </summary>
        public static bool IsServerConfigured()
        {
            // Check for the configured marker in the registry directly because HasServerBeenEstablished
            // doesn't store that in its non-persistent static variable and does a lot of other work
            // totally unrelated to this method.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(_registrySubKeyPath);
            // Missing key or value counts as not configured; the check ignores case.
            return (key != null && key.GetValue("IsConfigured", "false").ToString().ToUpper() == "TRUE");
        }

        // Chose not to implement ILicensingHelpHandler because we would need to make all it's associates
        // public and that might cause problems elsewhere
        internal static void DisplayHelp(object sender, LicensingHelpEventArgs eventArgs)
        {
            int helpTopicId = 0;

            switch (eventArgs.Context)
            {
                case LicensingHelpContext.ProxyError: // could happen from GetInstalledLicenseInfo or ValidateServer
                // Both contexts share topic 200.
                case LicensingHelpContext.LicenseCheckoutFailure:  // Waring: this may appear in cases of value Zero which might choke bigtime
                    helpTopicId = 200; // No license info was found. You may be using the wrong server. Please change the server and try again. If you need help...
                    break;
                case LicensingHelpContext.RegistrationDisplay: // Showing the registration info
                    helpTopicId = 201; // This is the registration info that is used for all your Sage registered products. If you need help contacting Sage support, email this info along
                    break;
                case LicensingHelpContext.ServerNameInputBlank: // The host value is blank in the server changer
                    helpTopicId = 202; // You must enter a server name or IP address before you can continue. If a port is not specified, the default port for licensing, 48760, will be u
                    break;
                case LicensingHelpContext.ServerConfigurationFailure: // Some sort of bad server error from the server selector
                    helpTopicId = 203; // The application cannot use the server or port you have provided. Please provide a valid server or IP address along with a valid port and try again
                    break;
                case LicensingHelpContext.ServerInputSelection:   // Selecting the help icon before proxy request
                case LicensingHelpContext.ServiceActivation: // Just initializing the proxy service // Selecting the help icon after proxy request
                // These contexts leave the topic at 0, so no help window opens.
                default:
                    break;
            }

            // Zero means no topic is mapped for this context.
            if (helpTopicId > 0)
            {
                using (HelpManager helpMan = new HelpManager(HelpSystem.SpecifyLicenseServer))
                {
                    helpMan.ShowHelp(helpTopicId);
                }
            }
        }
    }
}
