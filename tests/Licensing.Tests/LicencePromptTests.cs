/*
 * Hosts the licence service through the hosting program's Open on a free loopback port, then
 * writes the registry values that the main program's licence prompt saves. It then makes the same
 * calls the main program makes at start, to confirm that an empty licence store grants nothing.
 * The constructor points DataStoreParams at a new temp folder and snapshots the prompt's registry
 * values for the current user. Dispose deletes the key, writes those values back, calls
 * SelectedServerChanged and removes the folder. Test parallelisation is disabled for the assembly,
 * so no other test shares the static folder setting or the registry key at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Microsoft.Win32;
using PelraRo.HostingFramework.Proxy.Advanced;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using PelraRo.Licensing.ServiceLibrary.Internal;
using ZalriRix.LicensingHelper;
using Xunit;
using HostingService = PelraRo.HostingFramework.Service.Program;

namespace Licensing.Tests
{
    /// <summary>
    /// The licence service started by its hosting-framework stand-in, and the main program's licence
    /// prompt pointed at it: the client calls its start makes (Initialization.Licensed and
    /// LicenseManagement.SetModuleAvailability / RequestUses).
    /// </summary>
    public sealed class LicencePromptTests : IDisposable
    {
        /// <summary>
        /// Key under the current user whose Host, CatalogServicePort and IsConfigured values choose
        /// the licence server.
        /// </summary>
        private const string PromptKey = @"SOFTWARE\Sage\Sage Master Builder v2\LicenseServerRegistry";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "LicensingTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Values found under the key before the test, keyed by value name; empty if the key did
        /// not exist.
        /// </summary>
        private readonly Dictionary<string, object> _before = new Dictionary<string, object>();

        public LicencePromptTests()
        {
            DataStoreParams.Folder = _folder;
            Directory.CreateDirectory(_folder);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PromptKey))
                foreach (string name in key == null ? new string[0] : key.GetValueNames())
                    _before[name] = key.GetValue(name);
        }

        public void Dispose()
        {
            // The false argument means a missing key raises no error; the key is created again
            // only if it held values, so a key that existed but was empty is not recreated.
            Registry.CurrentUser.DeleteSubKeyTree(PromptKey, false);
            if (_before.Count > 0)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PromptKey))
                    foreach (var value in _before)
                        key.SetValue(value.Key, value.Value);
            // Called after the registry is restored so that ServerProperties works from the
            // restored settings, just as the test calls it after writing its own.
            ServerProperties.SelectedServerChanged();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ThePromptPointedAtTheHostedServiceGetsNoLicence()
        {
            // Listening on port 0 lets the system pick a free port, which is read and released so
            // the hosted service can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string instanceConfig = Path.Combine(_folder, HostingService.InstanceConfigFileName);
            // The instance config carries that port as StartingPort, which
            // HostingService.StartingPort reads back for Open.
            File.WriteAllText(instanceConfig, "<InstanceConfig><StartingPort>" + port + "</StartingPort></InstanceConfig>");
            ServiceHost host = HostingService.Open(HostingService.StartingPort(instanceConfig));
            try
            {
                // What the prompt's OK stores for this user: the server's host and port.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PromptKey))
                {
                    key.SetValue("Host", "localhost");
                    key.SetValue("CatalogServicePort", port.ToString());
                    key.SetValue("IsConfigured", "True");
                }
                ServerProperties.SelectedServerChanged();

                // With the registry pointing at the hosted service, the program must see a licence
                // server as established.
                Assert.True(ServerConnection.IsLicenseServerEstablished(IntPtr.Zero));
                // The proxy is looked up in the catalog at the acting server name and port, which
                // are the values just written to the registry.
                LicenseServiceProxy proxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                List<LicenseInfo> installed = proxy.GetInstalledLicenseInfo(ProductProperties.GetProduct("UnitedStates")).ToList();
                ModuleEntitlement modules = ModuleManager.GetModulesFromEntitlement(installed, proxy.GetRegistrationInfo());
                List<LicenseUseToken> uses = proxy.RequestUses(installed.Select(x => x.License)).ToList();
                proxy.Close();

                // No licence: no module, and no CORE use, so the start ends at its licence message.
                Assert.Equal(port, ServerProperties.GetActingPortNumber());
                Assert.Empty(installed);
                Assert.False(modules.Estimating || modules.Service || modules.Inventory || modules.DocumentControl || modules.Equipment || modules.Mobility || modules.PluginForAct);
                // With no installed licences, RequestUses gets an empty list, so no CORE token can
                // come back and every module flag stays false.
                Assert.DoesNotContain(uses, x => x.License.LicenseId == "CORE");
            }
            finally
            {
                host.Close();
            }
        }
    }
}
