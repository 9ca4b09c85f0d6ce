/*
 * Checks whether a license with id "ACT" is installed on a license server for the product edition
 * found in the registry. The server and port come from one of two places. If the current user's
 * registry flag says a license is checked out, the service is queried on the local machine at the
 * default service port. Otherwise they come from a LicenseServerRegistration built on the same
 * registry sub-key. The default port is read from a service config file found on a fixed drive.
 * Host, port and default port are cached in static fields after the first lookup, and these fields
 * are never reset.
 */
using System;
using System.IO;
using System.Resources;
using System.Xml;
using PelraRo.HostingFramework.Proxy.Advanced;
using Microsoft.Win32;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.UI;
using PelraRo.Licensing.Proxy;

using Sage.Diagnostics;
using ZalriRix.PathUtilities;

namespace NorveTor.ApiInterface
{
    /// <summary>
    /// Static class for license checking for the RENBEREN module
    /// </summary>
    public static class RENBERENLicensingHelper
    {
        // Registry sub-key path to store registration info
        private const string _registrySubKeyPath = "SOFTWARE\\Sage\\Sage Master Builder v2\\LicenseServerRegistry";
        #region Properties

        /// <summary>
        /// True to indicate that the entitlement has been established.
        /// </summary>
        private static bool _isEntitled = false;

        #endregion


        /// <summary>
        /// Check if ACT is available from the license server.
        /// </summary>
        /// <remarks>True if a license is available.</remarks>
        public static bool IsActModuleAvailable()
        {
            // Only a positive result short-circuits, so after a false result every later call asks
            // the server again.
            if (_isEntitled)
            {
                return true;
            }

            bool result = false;

            try
            {
                // Arguments are evaluated left to right, so GetActingServerName runs first and
                // fills both the cached host and port. GetActingPortNumber then usually just
                // returns the cached port.
                LicenseServiceProxy licenseProxy = PelraRo.HostingFramework.Proxy.Advanced.CatalogedServiceProxyFactory<
                    PelraRo.Licensing.Proxy.LicenseServiceProxy,
                    PelraRo.Licensing.Proxy.LicenseServiceProxyFactoryParams>
                    .CreateFromCatalog(GetActingServerName(), GetActingPortNumber());
                // On success the proxy is closed and the variable set to null. The finally block
                // therefore aborts the proxy only when the query, the loop or Close threw.
                try
                {
                    var licenses = licenseProxy.GetInstalledLicenseInfo(GetProduct());
                    foreach (var license in licenses)
                    {
                        // The license id must match exactly, including case, and the first match
                        // ends the scan.
                        if (license.License.LicenseId == "ACT")
                        {
                            result = true;
                            break;
                        }
                    }
                    licenseProxy.Close();
                    licenseProxy = null;
                }
                finally
                {
                    if (licenseProxy != null)
                    {
                        licenseProxy.Abort();
                        licenseProxy = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from creating the proxy, querying it or closing it, is logged and
                // swallowed, which leaves result false.
                Sage.Diagnostics.Log.Exception(ex);
            }

            _isEntitled = result;
            return result;
        }

        /// <summary>
        /// Get product name
        /// </summary>
        /// <returns>Return new object that contains the product name USA/CANADA.</returns>
        private static PelraRo.Licensing.Interfaces.Product GetProduct()
        {
            string productEdition = GetProductEditionFromRegistry();
            return new PelraRo.Licensing.Interfaces.Product(productEdition, new Version("1.0"));
        }

        /// <summary>
        /// Get product edition from registry.
        /// </summary>
        /// <returns>Return edition (Canada/USA).</returns>
        private static string GetProductEditionFromRegistry()
        {
            // If the key is missing, the edition stays empty and falls through to the default
            // below.
            string productEdition = string.Empty;

            RegistryKey rootKey = Registry.LocalMachine.OpenSubKey("Software\\Sage\\Sage 100 Contractor");
            if (rootKey != null)
            {
                productEdition = rootKey.GetValue("ProductEdition").ToString();
                rootKey.Close();
            }

            // The comparison is upper-cased, so "Canada" and "canada" both map to SMB_CA. Any
            // other value, including empty, maps to SMB.
            if (productEdition.ToUpper() == "CANADA")
            {
                productEdition = "SMB_CA";
            }
            else
            {
                productEdition = "SMB";
            }

            return productEdition;
        }

        /// <summary>
        /// Get port number
        /// </summary>
        /// <returns>return port number from registry.</returns>
        private static int GetActingPortNumber()
        {
            // Zero means the port is not yet resolved. This uses the same resolution as
            // GetActingServerName and sets host and port together, so whichever getter runs first
            // fills both.
            if (_actingPortNumber == 0)
            {
                // A checked-out license sends the query to this machine at the default port
                // instead of to the registered server.
                if (HasCheckedOutLicense)
                {
                    _actingServerName = "localhost";
                    _actingPortNumber = GetDefaultServicePortNumber();
                }
                else
                {
                    // The registration reads from the shared sub-key and is given the default port
                    // and the DisplayHelp callback. Its host is trimmed before it is cached.
                    LicenseServerRegistration registration = new LicenseServerRegistration(new LicenseServerRegistrationParams(_registrySubKeyPath, GetDefaultServicePortNumber(), DisplayHelp));
                    _actingServerName = registration.Host.Trim();
                    _actingPortNumber = registration.CatalogServicePort;
                    registration = null;
                }
            }

            return _actingPortNumber;
        }

        /// <summary>
        /// Get default service port number
        /// </summary>
        /// <returns>return port number from registry.</returns>
        private static int GetDefaultServicePortNumber()
        {
            // The value is computed once per process. The cache is set even when the search fails,
            // so a failed lookup fixes the port at 48760 for the rest of the run.
            if (_defaultServicePortNumber == 0)
            {
                // This fallback is used when no config file is found, or when the file has no
                // StartingPort element.
                int defaultPortNumber = 48760;
                try
                {
                    string programsPath = PathHelper.ProgramsFolder;
                    // This turns the programs folder into a path relative to its drive root. For
                    // example, "C:\Programs\X" has root "C:\" of length 3, so it becomes
                    // "\Programs\X" and can be tried on every fixed drive.
                    string pathFromRoot = "\\" + programsPath.Substring(Path.GetPathRoot(programsPath).Length);

                    var allDrives = DriveInfo.GetDrives();

                    foreach (DriveInfo drive in allDrives)
                    {
                        if (drive.DriveType == DriveType.Fixed)
                        {
                            // The drive name "D:\" is cut to "D:", which gives a path such as
                            // "D:\Programs\X\PelraRo.HostingFramework.Service-InstanceConfig.xml".
                            string filePath = string.Format("{0}" + pathFromRoot + "\\PelraRo.HostingFramework.Service-InstanceConfig.xml", drive.Name.Substring(0, 2));
                            if (File.Exists(filePath))
                            {
                                using (XmlReader xmlReader = XmlReader.Create(filePath))
                                {
                                    while (xmlReader.Read())
                                    {
                                        // Only the first StartingPort element is read. If its
                                        // content is not an integer, ReadElementContentAsInt
                                        // throws, the outer catch logs it, and the port stays
                                        // 48760.
                                        if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.Name == "StartingPort"))
                                        {
                                            defaultPortNumber = xmlReader.ReadElementContentAsInt();
                                            break;
                                        }
                                    }
                                    xmlReader.Close();
                                }
                                // The first fixed drive that holds the file wins, even if that
                                // file had no StartingPort.
                                break; // Once found, we don't need to look in other drives.
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
                _defaultServicePortNumber = defaultPortNumber;
            }

            return _defaultServicePortNumber;
        }

        /// <summary>
        /// Get server name
        /// </summary>
        /// <returns>return server name from registry.</returns>
        private static string GetActingServerName()
        {
            // An empty name means the host is not yet resolved. Both branches set the host and the
            // port in one step.
            if (_actingServerName.Length == 0)
            {
                if (HasCheckedOutLicense)
                {
                    _actingServerName = "localhost";
                    _actingPortNumber = GetDefaultServicePortNumber();
                }
                else
                {
                    LicenseServerRegistration registration = new LicenseServerRegistration(new LicenseServerRegistrationParams(_registrySubKeyPath, GetDefaultServicePortNumber(), DisplayHelp));
                    _actingServerName = registration.Host.Trim();
                    _actingPortNumber = registration.CatalogServicePort;
                    registration = null;
                }
            }

            return _actingServerName;
        }

        /// <summary>
        /// Method called to display help to the user about how to enter the server
        /// name and port when submitting entitlements.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        internal static void DisplayHelp(object sender, LicensingHelpEventArgs eventArgs)
        {
        }

        #region Properties

        /// <summary>
        /// These cached host and port values are shared by both getters. Zero and empty mean not
        /// yet resolved.
        /// </summary>
        private static int _actingPortNumber = 0;
        private static string _actingServerName = string.Empty;

        private static int _defaultServicePortNumber = 0;
        /// <summary>
        /// Return true if SMB has a checked-out license.
        /// </summary>
        private static bool HasCheckedOutLicense
        {
            get
            {
                RegistryKey registration = Registry.CurrentUser.OpenSubKey(_registrySubKeyPath);
                // A missing key or value reads as false. The stored text is compared as "TRUE"
                // regardless of case.
                return registration != null && registration.GetValue("HasCheckedOutLicense", "false").ToString().ToUpper() == "TRUE";
            }

            set
            {
                // CreateSubKey opens or creates the key under the current user. A bool is stored
                // as its string form, "True" or "False", which the getter's upper-cased comparison
                // reads back correctly.
                RegistryKey registration = Registry.CurrentUser.CreateSubKey(_registrySubKeyPath);
                if (registration != null)
                {
                    registration.SetValue("HasCheckedOutLicense", value);
                }
            }
        }
        #endregion
    }
}
