/*
 * Checks how Server builds its connection string from an address and a SQL login. The tests cover
 * the default tcp: protocol, an explicit protocol prefix, instance and service names, and
 * connection overrides. Overrides come either from the static value set by SetConnectionOverrides
 * or, when none is set, from a per-instance XML file. Both apply to every Server created
 * afterwards, so the tests that use them undo them in finally blocks.
 */
using System.IO;
using NorveTor.SQL;
using Xunit;

namespace Data.Tests
{
    public class ConnectionStringTests
    {
        [Fact]
        public void SqlLoginGoesOutOverTcpByDefault()
        {
            using (var server = new Server("127.0.0.1,14330", "someone", "secret"))
            {
                // With no prefix given, tcp: is put in front of the address.
                Assert.Equal("tcp:127.0.0.1,14330", server.Csb.DataSource);
                Assert.False(server.Csb.IntegratedSecurity);
                Assert.Equal("someone", server.Csb.UserID);
                Assert.Equal("secret", server.Csb.Password);
            }
        }

        [Fact]
        public void GivenProtocolPrefixIsKeptAndStrippedFromTheNames()
        {
            using (var server = new Server(@"np:HOST\SAGE100CON", "someone", "secret"))
            {
                Assert.Equal(@"np:HOST\SAGE100CON", server.Csb.DataSource);
                // The prefix stays in the connection string but is stripped from DataSource. The
                // part after the backslash is the instance, and it also names the service.
                Assert.Equal(@"HOST\SAGE100CON", server.DataSource);
                Assert.Equal("HOST", server.ServerName);
                Assert.Equal("SAGE100CON", server.InstanceName);
                Assert.Equal("SQL Server (SAGE100CON)", server.ServiceName);
            }
        }

        [Fact]
        public void DefaultInstanceHasNoInstanceName()
        {
            using (var server = new Server("tcp:HOST", "someone", "secret"))
            {
                Assert.Equal(string.Empty, server.InstanceName);
                // With no instance, the service is the default MSSQLSERVER one.
                Assert.Equal("SQL Server (MSSQLSERVER)", server.ServiceName);
            }
        }

        [Fact]
        public void OverridesReplaceTheDefaultsForNewServers()
        {
            // The settings are passed through Serialize and Deserialize first, so the XML form is
            // exercised as well.
            var overrides = ConnectionSettings.Deserialize(ConnectionSettings.Serialize(new ConnectionSettings
            {
                ConnectTimeout = 42,
                Encrypt = true,
                TrustServerCertificate = true,
                Protocol = "tcp",
                DataSource = "127.0.0.1,14331",
            }));
            try
            {
                Server.SetConnectionOverrides(overrides);
                using (var server = new Server(@"HOST\SAGE100CON", "someone", "secret"))
                {
                    Assert.Equal(42, server.Csb.ConnectTimeout);
                    Assert.True(server.Csb.Encrypt);
                    Assert.True(server.Csb.TrustServerCertificate);
                    // The protocol and data source from the overrides replace the given
                    // HOST\SAGE100CON entirely.
                    Assert.Equal("tcp:127.0.0.1,14331", server.Csb.DataSource);
                    // The login is never taken from the overrides.
                    Assert.Equal("someone", server.Csb.UserID);
                }
            }
            finally
            {
                // Setting null clears the static overrides so later tests get the defaults again.
                Server.SetConnectionOverrides(null);
            }
        }

        [Fact]
        public void InstanceOverrideFileIsReadWhenNoOverridesAreSet()
        {
            string fileName;
            using (var probe = new Server(@"HOST\DATATESTS", "someone", "secret"))
                fileName = probe.GetConnectionSettingsOverrideFileName();
            Assert.EndsWith("DATATESTS_ConnectionSettings.xml", fileName);

            File.WriteAllText(fileName, ConnectionSettings.Serialize(new ConnectionSettings { ConnectTimeout = 7, Encrypt = true }));
            try
            {
                using (var server = new Server(@"HOST\DATATESTS", "someone", "secret"))
                {
                    Assert.Equal(7, server.Csb.ConnectTimeout);
                    Assert.True(server.Csb.Encrypt);
                    // The file sets no DataSource, so the given address is kept, with tcp: added.
                    Assert.Equal(@"tcp:HOST\DATATESTS", server.Csb.DataSource);
                }
                // Another instance does not pick up this file.
                using (var other = new Server(@"HOST\OTHER", "someone", "secret"))
                    Assert.Equal(15, other.Csb.ConnectTimeout);
            }
            finally
            {
                // The file is removed so later servers for this instance don't pick it up.
                File.Delete(fileName);
            }
        }
    }
}
