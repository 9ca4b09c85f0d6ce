/*
 * Reads the license server's host and catalog port and caches them in static fields for the rest
 * of the process. Both getters build a LicenseServerRegistration from a fixed registry subkey and
 * a default port, then adjust its results. A host that contains "UNKNOWN" in any letter case
 * becomes empty, and a negative port becomes 0. The default port comes from an XML config file
 * beside the executing assembly, with a built-in fallback.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using PelraRo.Licensing.UI;

namespace ZalriRix.RefreshManager
{
    /// <summary>
    /// Internal class for determining Licensing Information.
    /// This Class isnt meant to spread any farther into the application at this time. 
    /// Please discuss with the Accounting Orders team before using.
    /// </summary>
    internal class LicensingInfo
    {
        const string _registrySubKeyPath = @"SOFTWARE\Sage\Sage Master Builder\LicenseServerRegistry";

        public LicensingInfo()
        {
           
        }

        public static string GetSelectedServerName()
        {
            // The cache test is an empty name, so if the host resolves as unknown, every later
            // call reads the registration again. A read here also fills the port cache.
            if (_selectedServerName.Length == 0)
            {
                LicenseServerRegistration licServerReg = new LicenseServerRegistration(new LicenseServerRegistrationParams(_registrySubKeyPath, 
                    GetDefaultServicePortNumber(), null));
                 _selectedServerName = licServerReg.Host;
                if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
                {
                    _selectedServerName = string.Empty;
                }

                _selectedPortNumber = licServerReg.CatalogServicePort;
                if (_selectedPortNumber < 0)
                {
                    _selectedPortNumber = 0;
                }
                licServerReg = null;
            }
            return _selectedServerName;
        }

        public static int GetSelectedPortNumber()
        {
            // Works like GetSelectedServerName but tests the port: while the port is 0, including
            // a negative port forced to 0, each call reads again and also refreshes the name.
            if (_selectedPortNumber == 0)
            {
                LicenseServerRegistration licServerReg = new LicenseServerRegistration(new LicenseServerRegistrationParams(_registrySubKeyPath, 
                    GetDefaultServicePortNumber(), null));
                _selectedServerName = licServerReg.Host;
                if (_selectedServerName.ToUpper().Contains("UNKNOWN"))
                {
                    _selectedServerName = string.Empty;
                }

                _selectedPortNumber = licServerReg.CatalogServicePort;
                if (_selectedPortNumber < 0)
                {
                    _selectedPortNumber = 0;
                }
                licServerReg = null;
            }
            return _selectedPortNumber;
        }

        /// <summary>
        /// Static field initializers run before either getter can be called, so the name starts
        /// empty rather than null and the Length test is valid.
        /// </summary>
        static string _selectedServerName = string.Empty;
        static int _selectedPortNumber = 0;

        static int _defaultServicePortNumber = 0;

        /// <summary>
        /// Return the port number from the registry.
        /// </summary>
        /// <returns></returns>
        static int GetDefaultServicePortNumber()
        {
            // Zero means the value has not been computed yet, so a config StartingPort of 0 is
            // read again on every call.
            if (_defaultServicePortNumber == 0)
            {
                int portNo = 48750;
                string location = Assembly.GetExecutingAssembly().Location;
                String directory = Path.GetDirectoryName(location);
                String filename = @"PelraRo.HostingFramework.Service-InstanceConfig.xml";
                string path = Path.Combine(directory, filename);
                if (File.Exists(path))
                {
                    XmlReader reader = System.Xml.XmlReader.Create(path);

                    // Only the first element named StartingPort counts, and its text must parse as
                    // an integer; for example, <StartingPort>48760</StartingPort> gives 48760. If
                    // there is no file or no such element, 48750 is kept.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "StartingPort")
                            {
                                portNo = reader.ReadElementContentAsInt();
                                break;
                            }
                        }
                    }
                    reader.Close();
                    reader = null;
                }
                _defaultServicePortNumber = portNo;
            }
            return _defaultServicePortNumber;
        }
    }
}
