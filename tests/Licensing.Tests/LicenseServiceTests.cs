/*
 * Tests the licence service's seat, check-out and data-store rules, pointing DataStoreParams at a
 * new temp folder for each test and deleting it in Dispose. WithService hosts LicenseService on a
 * loopback net.tcp port and hands a proxy to the test, so requests go through WCF while the test
 * seeds or reads the same stores directly. Helpers build tokens, seed site info with seats already
 * held, and make another user's request context by rewriting a serialized one. They also poll for
 * store changes. Parallelisation is disabled for the assembly so no two tests share the static
 * folder setting at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using PelraRo.Licensing.ServiceLibrary;
using PelraRo.Licensing.ServiceLibrary.Internal;
using Xunit;
using V1 = Sage.LS2.LFAC.Interfaces;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Licensing.Tests
{
    /// <summary>
    /// The licence service's own rules, with its data stores in a fresh folder and, where the
    /// program reaches it over WCF, the service hosted on this machine.
    /// </summary>
    public sealed class LicenseServiceTests : IDisposable
    {
        private static readonly Product Product = new Product("SMB", new Version(1, 0));
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "LicensingTests", Guid.NewGuid().ToString("N"));

        public LicenseServiceTests()
        {
            DataStoreParams.Folder = _folder;
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void RequestUses_GrantsASeatOnlyWhileOneIsFree_AndRenewsTheHoldersOwnUse()
        {
            // CORE has a use count of 1, and the seeded use by another user already holds that
            // seat, so the first request is refused.
            License core = new License(Product, "CORE", DateTime.MaxValue, 1);
            ClientRequestContext otherUser = ContextOfUser("OTHER");
            StoreSite(new[] { core }, new UseInfo(core, otherUser, "other-use", DateTime.UtcNow, null));

            WithService(proxy =>
            {
                LicenseUseToken refused = proxy.RequestUses(new[] { core }).Single();
                Assert.Equal(AuthorizationStatus.NoUsesAvailable, refused.AuthorizationStatus);
                Assert.False(proxy.IsUseAuthorized(refused));

                // Releasing the other user's use by its request id frees the only seat; WaitFor
                // then polls until the store shows no uses before asking again.
                proxy.RelinquishUses(new[] { LicenseUseToken.CreateRenewedUse("other-use", core, AuthorizationStatus.Authorized, null) });
                WaitFor(() => SiteInfoManager.ReadUseInfo().Count() == 0);

                LicenseUseToken granted = proxy.RequestUses(new[] { core }).Single();
                Assert.Equal(AuthorizationStatus.Authorized, granted.AuthorizationStatus);
                Assert.True(proxy.IsUseAuthorized(granted));

                // A repeat request from the same context renews the use it holds: same RequestId,
                // and the store still has one use.
                LicenseUseToken renewed = proxy.RequestUses(new[] { core }).Single();
                Assert.True(renewed.IsRenewedUse);
                Assert.Equal(granted.RequestId, renewed.RequestId);
                Assert.Single(SiteInfoManager.ReadUseInfo());
            });
        }

        [Fact]
        public void RequestUses_RefusesExpiredDisabledAndUnknownLicenses()
        {
            License expired = new License(Product, "EXPIRED", DateTime.UtcNow.AddDays(-1), 5);
            License disabled = new License(Product, "DISABLED", DateTime.MaxValue, 5);
            License unknown = new License(Product, "UNKNOWN", DateTime.MaxValue, 5);
            // UNKNOWN is not stored at all; EXPIRED expired a day ago, and DISABLED is stored with
            // its enabled flag false.
            SiteInfoManager.Update(new[]
            {
                new LicenseInfo(expired, 5, 0, 5, true, null),
                new LicenseInfo(disabled, 5, 0, 5, false, null)
            });

            WithService(proxy =>
            {
                List<LicenseUseToken> tokens = proxy.RequestUses(new[] { expired, disabled, unknown }).ToList();
                // Statuses come back in request order, and no refused request leaves a use in the
                // store.
                Assert.Equal(new[] { AuthorizationStatus.LicenseExpired, AuthorizationStatus.LicenseNotEnabled, AuthorizationStatus.UnknownLicense },
                    tokens.Select(x => x.AuthorizationStatus).ToArray());
                Assert.Empty(SiteInfoManager.ReadUseInfo());
            });
        }

        [Fact]
        public void RenewUses_MovesOnlyKnownUsesLastRenewal()
        {
            License core = new License(Product, "CORE", DateTime.MaxValue, 2);
            DateTime old = DateTime.UtcNow.AddMinutes(-5);
            StoreSite(new[] { core }, new UseInfo(core, ContextOfUser("A"), "use-a", old, null));

            // Only use-a exists, so the "gone" token is ignored, and use-a's LastRenewal moves
            // from five minutes ago to now, more than four minutes later.
            SiteInfoManager.RenewUses(new[]
            {
                LicenseUseToken.CreateRenewedUse("use-a", core, AuthorizationStatus.Authorized, null),
                LicenseUseToken.CreateRenewedUse("gone", core, AuthorizationStatus.Authorized, null)
            });

            UseInfo use = SiteInfoManager.ReadUseInfo().Single();
            Assert.Equal("use-a", use.RequestId);
            Assert.True(use.LastRenewal > old.AddMinutes(4));
        }

        [Fact]
        public void CheckOutAndCheckIn_CountEachUseCountedLicenseOncePerMachine()
        {
            License a = new License(Product, "A", DateTime.MaxValue, 3);
            License b = new License(Product, "B", DateTime.MaxValue, 3);
            // U has no use count, so it is never recorded as checked out.
            License uncounted = new License(Product, "U");
            LicensingSystemFingerprint machine = new LicensingSystemFingerprint("PC1", "S", "V", "C", "M", "SID");

            // Checking out A a second time adds nothing, so after both calls the machine holds A
            // and B once each.
            CheckOutInfoManager.UpdateAllocationAndCheckOut(machine, new[] { Token(a), Token(uncounted) });
            CheckOutInfoManager.UpdateAllocationAndCheckOut(machine, new[] { Token(a), Token(b) });
            Assert.Equal(new[] { "A", "B" }, CheckedOut(machine).ToArray());

            // Checking in A removes only A; B stays checked out.
            CheckOutInfoManager.UpdateAllocationAndCheckIn(machine, new[] { Token(a) });
            Assert.Equal(new[] { "B" }, CheckedOut(machine).ToArray());

            // Checking in the last licence deauthorizes the machine at the entitlement service;
            // with none reachable the check-in fails and the machine keeps its licence.
            Assert.ThrowsAny<Exception>(() => CheckOutInfoManager.UpdateAllocationAndCheckIn(machine, new[] { Token(b) }));
            Assert.Equal(new[] { "B" }, CheckedOut(machine).ToArray());
        }

        [Fact]
        public void DataStore_UpgradesV1SiteInfoOnceAndRefusesUnprotectedData()
        {
            V1.License v1License = new V1.License(new V1.Product("SMB", new Version(1, 0)), "CORE", DateTime.MaxValue, 4);
            V1.SiteInfo v1Site = new V1.SiteInfo(new V1.RegistrationInfo("C1", "Reg"),
                new[] { new V1.LicenseInfo(v1License, 4, 0, 4, true) }, new V1.UseInfo[0]);
            byte[] v1Data = Serialize(v1Site);
            string file = new SiteInfoDataStoreParams().FilePath;
            Directory.CreateDirectory(_folder);

            // Raw bytes that are not protected are not accepted: reading them gives a site with no
            // licence info.
            File.WriteAllBytes(file, v1Data);
            Assert.Empty(SiteInfoDataStore.ReadObject().LicenseInfo);

            // The same V1 bytes, protected with local-machine scope and the service's fixed
            // entropy, are read and upgraded to the current SiteInfo.
            File.WriteAllBytes(file, ProtectedData.Protect(v1Data, Encoding.ASCII.GetBytes("ELNETIALicensing"), DataProtectionScope.LocalMachine));
            SiteInfo upgraded = SiteInfoDataStore.ReadObject();
            Assert.Equal("C1", upgraded.RegistrationInfo.ClientId);
            LicenseInfo licenseInfo = upgraded.LicenseInfo.Single();
            // The upgraded licence keeps product SMB 1.0 and id CORE in its domain identity;
            // spaces are removed before comparing.
            Assert.Equal("[[SMB:1.0]:CORE]", licenseInfo.License.DomainIdentity.Replace(" ", ""));
            Assert.Equal(4, licenseInfo.License.UseCount);
            Assert.Null(licenseInfo.LicenseServiceCheckedOutFrom);

            // The first read rewrote the file; a second read must leave those bytes unchanged, so
            // the upgrade happens only once.
            byte[] rewritten = File.ReadAllBytes(file);
            Assert.Equal("C1", SiteInfoDataStore.ReadObject().RegistrationInfo.ClientId);
            Assert.Equal(rewritten, File.ReadAllBytes(file));
        }

        private static LicenseUseToken Token(License license)
        {
            return LicenseUseToken.CreateNewUse(license, AuthorizationStatus.Authorized, null);
        }

        private static IEnumerable<string> CheckedOut(LicensingSystemFingerprint machine)
        {
            // The machine's check-out record is found by its fingerprint, and ids are sorted so
            // the assertions do not depend on stored order.
            return CheckOutInfoManager.FindMatchingCheckOutInfo(CheckOutInfoManager.ReadCheckOutInfo(), machine)
                .LicenseInfo.Select(x => x.License.LicenseId).OrderBy(x => x);
        }

        private static void StoreSite(IEnumerable<License> licenses, params UseInfo[] uses)
        {
            // Each licence is stored with its own use count, a zero, the enabled flag true, and
            // the given uses held against it.
            SiteInfoDataStore.WriteObject(new SiteInfo(new RegistrationInfo("C1", "Reg"),
                licenses.Select(x => new LicenseInfo(x, x.UseCount, 0, x.UseCount, true, null)).ToList(), uses));
        }

        /// <summary>
        /// A request context of this process under another user name, as another seat holder.
        /// </summary>
        private static ClientRequestContext ContextOfUser(string userName)
        {
            // A context for this process is serialized, its _userName element rewritten, and the
            // XML read back, so only the user name differs from this process's own context.
            DataContractSerializer serializer = new DataContractSerializer(typeof(ClientRequestContext));
            XDocument xml = XDocument.Parse(Encoding.UTF8.GetString(Serialize(new ClientRequestContext(ClientType.SageApplication))));
            xml.Descendants().First(x => x.Name.LocalName == "_userName").Value = userName;
            return (ClientRequestContext)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(xml.ToString())));
        }

        private static byte[] Serialize<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                return stream.ToArray();
            }
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 50 ms, about five seconds, then returns without failing; if
            // the condition never held, the caller's next assertions fail instead.
            for (int i = 0; i < 100 && !condition(); i++)
                System.Threading.Thread.Sleep(50);
        }

        private static void WithService(Action<LicenseServiceProxy> test)
        {
            // Port 0 makes the system choose a free port, which is read and released for the
            // service host to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Uri uri = new Uri(string.Format("net.tcp://localhost:{0}/LicenseService", port));
            ServiceHost host = new ServiceHost(typeof(LicenseService));
            // Security is off, reliable sessions are on (the second argument), and the message
            // size limit is raised to int.MaxValue.
            host.AddServiceEndpoint(typeof(ILicenseService), new NetTcpBinding(SecurityMode.None, true) { MaxReceivedMessageSize = int.MaxValue }, uri);
            host.Open();
            try
            {
                LicenseServiceProxy proxy = LicenseServiceProxyFactory.Create(uri);
                test(proxy);
                // The proxy is closed only when the test returns normally; the finally closes the
                // host either way.
                proxy.Close();
            }
            finally
            {
                host.Close();
            }
        }
    }
}
