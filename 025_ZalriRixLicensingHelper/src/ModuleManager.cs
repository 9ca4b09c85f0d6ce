using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics = Sage.Diagnostics;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using System.IO;
using ZalriRix.StringUtilities;

namespace ZalriRix.LicensingHelper
{
    /// <summary>
    /// Builds the module flags from the license server, returning an all-false set on any
    /// connection or lookup failure instead of throwing.
    /// </summary>
    public class ModuleManager
    {
        /// <summary>
        /// Return an object containing the allowed Modules
        /// Switches the _modules license server to local
        /// </summary>
        public static ModuleEntitlement GetModulesFromEntitlement( bool forceCurrentMachineAsLicenseServer, bool useCurrentMachineAsLicenseServerIfNotEstablished, IntPtr windowHandle)
        {
            LicenseServiceProxy tempProxy = null;

            //Connect to the Local License Server
            if (forceCurrentMachineAsLicenseServer)
            {
                //Go get the license information now
                try
                {
                    // A forced local connection that fails returns at once and never falls back to
                    // the registered server or the selection dialog.
                    tempProxy = PelraRo.HostingFramework.Proxy.Advanced.CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog("localhost", ServerConnection.GetDefaultServicePortNumber());
                }
                catch
                {
                    //Return zeroed out modules
                    return new ModuleEntitlement();
                }
            }

            //Connect to the License Server set in the registry
            else if (useCurrentMachineAsLicenseServerIfNotEstablished)
            {
                //Go get the license information from the current server.
                //Use the local server if the server isn't yet set (at all)
                string hostName = ServerProperties.GetSelectedServerName();
                // An empty name or a zero port from ServerProperties means nothing is stored yet,
                // so the local machine and the default port from the config file are used.
                if(hostName.Length == 0)
                    hostName = "localhost";

                int portNumber = ServerProperties.GetSelectedPortNumber();
                if(portNumber == 0)
                    portNumber = ServerConnection.GetDefaultServicePortNumber();

                try
                {
                    tempProxy = PelraRo.HostingFramework.Proxy.Advanced.CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(hostName, portNumber);
                }
                catch
                {
                    //Keep proxy null;
                }
            }

            // When the registry has no configured marker, any proxy built above is dropped, so
            // even the forced localhost connection goes through IsLicenseServerEstablished.
            if (!ServerConnection.IsServerConfigured())
                tempProxy = null;

            //Connect to the License Server set in the registry
            if (tempProxy == null)
            {
                // This may show the server selection dialog against windowHandle; false means the
                // user cancelled or it failed.
                if (ServerConnection.IsLicenseServerEstablished(windowHandle))
                {
                    // Clears the cached selected and acting servers so the next lines reread
                    // whatever the dialog just wrote to the registry.
                    ServerProperties.SelectedServerChanged();
                    //Go get the license information from the current server.
                    //Use the local server if the server isn't yet set (at all)
                    try
                    {
                        tempProxy = PelraRo.HostingFramework.Proxy.Advanced.CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetSelectedServerName(), ServerProperties.GetSelectedPortNumber());
                    }
                    catch
                    {
                        //Return zeroed out modules
                        return new ModuleEntitlement();
                    }
                }
                else
                {
                    //User canceled server or an error occured
                    return new ModuleEntitlement();
                }
            }

            if (tempProxy != null)
            {
                try
                {
                    // Any failure in either remote call, including a null result from the server,
                    // yields no modules rather than a partial set.
                    return GetModulesFromEntitlement(tempProxy.GetInstalledLicenseInfo(ProductProperties.GetProduct()), tempProxy.GetRegistrationInfo());
                }
                catch
                {
                    //Return a new set of module entitlements (no modules licensed) if an exceptions occur.
                    return new ModuleEntitlement();
                }
            }
            else
            {
                return new ModuleEntitlement();
            }
        }

        /// <summary>
        /// Returns true for the mobility feature if the serial number of the application
        /// is overridden to a dev serial number AND this machine has QA.txt with the mobility enablement tag
        /// </summary>
        /// <param name="isNaturallyAvailable">passes the mobility availability regardless</param>
        /// <param name="registrationInfo">registration info is needed to read the serial number and check for a dev serial number</param>
        private static bool IsEntitlementApprovedForWebApi(bool isNaturallyAvailable, RegistrationInfo registrationInfo)
        {
            // The QA override applies only with a non-empty client ID on a dev serial; otherwise
            // the server's own AAD result stands.
            if ( (registrationInfo != null) && (registrationInfo.ClientId.Length > 0) )
            {
                if(ZalriRix.SharedWithWebApi.Entitlement.IsDev())
                {
                    string qaPath = Path.Combine(ZalriRix.PathUtilities.PathHelper.CommonApplicationDataFolderSQL, "QA.txt");
                    if(File.Exists(qaPath))
                    {
                        using(StreamReader streamReader = new StreamReader(qaPath) )
                        {
                            while(!streamReader.EndOfStream)
                            {
                                string line = streamReader.ReadLine();
                                // Only the first line starting with EnableMobileFeatures counts;
                                // the text after "=" compared case-insensitively to TRUE decides,
                                // so any other value turns Mobility off even if it was licensed.
                                if(line.StartsWith("EnableMobileFeatures"))
                                {
                                    string entitlementParameters = MBString.Str_Nxt_Stx(ref line, "=");
                                    string value = line.Trim();
                                    return value.ToUpper() == "TRUE";
                                }
                            }
                        }

                        // A QA.txt without the tag, or no QA.txt at all, turns Mobility on for a
                        // dev serial whatever the license says.
                        return true;
                    }

                    //it's fine this is a null serial number, there's no QA.txt, so this is OK
                    return true;
                }
            }             
                
            return isNaturallyAvailable;
        }

        /// <summary>
        /// Convert the entitlement information to a set of bools indicating which modules are available
        /// </summary>
        public static ModuleEntitlement GetModulesFromEntitlement(IEnumerable<LicenseInfo> installedLicenses, RegistrationInfo registrationInfo)
        {
            ModuleEntitlement moduleEntitlement = new ModuleEntitlement();

            if (installedLicenses == null)
                return moduleEntitlement;

            // Unknown license IDs are ignored and duplicates just set the same flag again.
            foreach (LicenseInfo licInfo in installedLicenses)
            {
                if (licInfo != null)
                {
                    //set the SMB module and license Id from this
                    if (licInfo.License.LicenseId == "DOC") //(Features.DOCUMENTCONTROL) 
                    {
                        moduleEntitlement.DocumentControl = true;
                    }
                    else if (licInfo.License.LicenseId == "EQP") //(Features.EQUIPMENT) 
                    {
                        moduleEntitlement.Equipment = true;
                    }
                    else if (licInfo.License.LicenseId == "EST") //(Features.ESTIMATING) 
                    {
                        moduleEntitlement.Estimating = true;
                    }
                    else if (licInfo.License.LicenseId == "SRV") //(Features.SERVICE_MGMT) 
                    {
                        moduleEntitlement.Service = true;
                    }
                    else if (licInfo.License.LicenseId == "INV") //(Features.INVENTORY) 
                    {
                        moduleEntitlement.Inventory = true;
                    }
                    else if (licInfo.License.LicenseId == "ACT") //(Features.ACT_PLUGIN) 
                    {
                        moduleEntitlement.PluginForAct = true;
                    }
                    else if (licInfo.License.LicenseId == "AAD") //(Features.MOBILITY) 
                    {
                        moduleEntitlement.Mobility = true;
                    }
                }
            }

            // Applied after the loop so the dev override sees, and can replace, the licensed
            // Mobility value.
            moduleEntitlement.Mobility = IsEntitlementApprovedForWebApi(moduleEntitlement.Mobility, registrationInfo);

            return moduleEntitlement;
        }
    }
}
