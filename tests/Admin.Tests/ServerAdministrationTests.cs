using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DatabaseAdministration.ServerManagement_Tab;

namespace Admin.Tests
{
    /// <summary>
    /// The server jobs Database Administration (019) runs through 043 and 018, against the SQL
    /// Server stand-in, and the rules they rest on.
    /// </summary>
    public class ServerAdministrationTests
    {
        private static Server Connect()
        {
            return new Server(SqlStub.Address, SqlStub.User, SqlStub.Password);
        }

        [SqlStubFact]
        public void LoginJob_TheServerNamesTheSignedInLogin()
        {
            using (var server = Connect())
            {
                // Compared ignoring case, so only the login's name has to match, not its casing.
                Assert.Equal(SqlStub.User, server.CurrentLogin(), StringComparer.OrdinalIgnoreCase);
                Assert.Equal(Server.Authentication.Sql, server.AuthenticationMode);
            }
        }

        [SqlStubFact]
        public void WindowsLoginJob_SignsInThroughKerberosOnceTheLoginExists()
        {
            // The Windows login 019 makes for the running user; .ci/run sets up the Kerberos realm (stubs/SqlServer/kerberos.sh).
            string login = Environment.UserDomainName + "\\" + Environment.UserName;
            using (var server = Connect())
            using (var windows = new Server(SqlStub.Address))
            {
                // The server made with only an address signs in as the running user, and that
                // user's login does not exist yet, so no connection can be made at this point.
                Assert.False(windows.ConnectionPossible(5));
                // Drops pooled connections, so that the Windows server's next connection is opened
                // anew once the login exists.
                System.Data.SqlClient.SqlConnection.ClearAllPools();
                // A Windows login is given no password, hence the null.
                server.CreateLogin(login, Server.Authentication.Windows, null);
                try
                {
                    Assert.Equal(Server.Authentication.Windows, windows.AuthenticationMode);
                    Assert.Equal(login, windows.CurrentLogin(), StringComparer.OrdinalIgnoreCase);
                }
                finally
                {
                    // The login is dropped even when an assertion fails, so the next run starts
                    // without it.
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP LOGIN [" + login + "]");
                }
            }
        }

        [SqlStubFact]
        public void VersionJob_TitleTextComesFromTheServersVersionAndLevel()
        {
            using (var server = Connect())
            {
                string nameAndLevel = server.GetVersionNamePlusProductLevel();
                // Example: a 15.x server gives a title that starts with "SQL Server 2019 " and
                // goes on with the product level.
                Assert.StartsWith(Server.VersionName(server.GetVersion()) + " ", nameAndLevel);
                string enhanced = server.GetEnhancedVersionString();
                // The enhanced string extends the name-and-level text, ends with the full version
                // number and contains the edition somewhere in between.
                Assert.StartsWith(nameAndLevel, enhanced);
                Assert.EndsWith(server.GetVersion().ToString(), enhanced);
                Assert.Contains(server.GetEditionString(), enhanced);
            }
        }

        [SqlStubFact]
        public void DatabaseListingJob_LeavesOutDatabasesThatAreNotCompanies()
        {
            string name = "AdminTests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = Connect())
            {
                // Made as a bare database rather than from the company scripts; only the returned
                // handle is disposed, and the database itself stays.
                server.CreateDatabase(name).Dispose();
                try
                {
                    // The database counts as non-system, yet neither company listing includes it.
                    Assert.Contains(name, server.EnumerateNonSystemDatabases());
                    Assert.DoesNotContain(name, server.EnumerateRalviZoDatabase());
                    Assert.DoesNotContain(server.EnumerateAllValidRalviZoDatabases(), x => x.DatabaseName == name);

                    // Dropping a company refuses a database that is not one, and leaves it be.
                    Assert.Throws<ArgumentException>(() => server.DropCompanyDatabase(name));
                    // After the refused drop the database is still there.
                    Assert.True(server.DoesDatabaseExist(name));
                }
                finally
                {
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        [SqlStubFact]
        public void RemovingAUserFromACompanyDeletesOnlyThatUsersRow()
        {
            string name = "AdminTests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = Connect())
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    {
                        using (var connection = database.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("INSERT INTO [dbo].[usrlst] ([usrnme]) VALUES (N'RalviZoWebUser'), (N'Pat O''Hara');");

                        Assert.True(database.TryDeleteFromUsrLst("RalviZoWebUser", out string error), error);
                        // A name with no row is still a success: there was nothing to delete.
                        Assert.True(database.TryDeleteFromUsrLst("nobody", out error), error);

                        using (var connection = database.CreateConnection())
                        using (var command = connection.CreateCommand())
                        using (var reader = command.ExecuteQuery("SELECT [usrnme] FROM [dbo].[usrlst]"))
                        {
                            // Exactly one row is left, and it is the other user's.
                            Assert.True(reader.Read());
                            Assert.Equal("Pat O'Hara", reader.GetString(0));
                            Assert.False(reader.Read());
                        }
                    }

                    using (var database = server.GetDatabase(name))
                    {
                        using (var connection = database.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP TABLE [dbo].[usrlst]");
                        // With the table gone the call does not throw; it returns false and fills
                        // in the error text.
                        Assert.False(database.TryDeleteFromUsrLst("RalviZoWebUser", out string error));
                        Assert.NotEmpty(error);
                    }
                }
                finally
                {
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        [SqlStubFact]
        public void NewFiscalYearLinksACarriedSubaccountBalanceToItsSubaccount()
        {
            // Copy Company's period set-up (019's LedgerProcessorLite) carries period 12's sub-account balance
            // into each period of the next year; the new subbal rows belong to the lgrsub row, as 1-1's are.
            string name = "AdminTests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = Connect())
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Account 1010 gets one lgrsub row (recnum 1), whose _idref is the
                            // account's _idnum. It also gets a 2025 period-12 subbal row of 150,
                            // whose _idref is that lgrsub row's _idnum.
                            command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([recnum],[shtnme],[acttyp],[dbtcrd],[subact]) VALUES (1010, N'Cash', 1, 1, 1)");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[lgrsub] ([recnum],[_idref],[ctract],[shtnme]) SELECT 1, [_idnum], 1010, N'Checking' FROM [dbo].[lgract] WHERE [recnum] = 1010");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[subbal] ([_idref],[ctract],[subact],[postyr],[actprd],[balnce]) SELECT [_idnum], 1010, 1, 2025, 12, 150 FROM [dbo].[lgrsub]");
                        }
                        // Loaded from this connection before the ledger processor runs; they are
                        // flushed in finally so that cached column data does not outlast the
                        // dropped database.
                        ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties(connection);
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            ZalriRix.DatabaseAdministration.Deployment_Tab.LedgerProcessorLite.SetupPeriodsAndBalanceRecordsForNewFiscalYear(transaction, 2026);
                            transaction.Commit();
                        }
                        // Expected "12 12": twelve 2026 rows that carry the 150 balance, and
                        // COUNT([s].[recnum]) counts only rows that joined an lgrsub row. One
                        // unlinked row would give "12 11".
                        using (var command = connection.CreateCommand())
                            Assert.Equal("12 12", command.ExecuteScalar("SELECT CAST(COUNT(*) AS nvarchar(5)) + N' ' + CAST(COUNT([s].[recnum]) AS nvarchar(5)) FROM [dbo].[subbal] [b] LEFT JOIN [dbo].[lgrsub] [s] ON [s].[_idnum] = [b].[_idref] WHERE [b].[postyr] = 2026 AND [b].[balnce] = 150"));
                    }
                }
                finally
                {
                    ZalriRix.DataAccess.MiddleMan.FlushCaches();
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        /// <summary>
        /// Accepted forms are a machine, a machine\instance, and either of these behind "tcp:" with
        /// a numeric port. Rejected are an empty string, a missing machine or instance around the
        /// backslash, two backslashes, a port that is not a number or is above 65535, and a space
        /// in the name.
        /// </summary>
        [Theory]
        [InlineData("MACHINE", true)]
        [InlineData(@"MACHINE\SAGE100CON", true)]
        [InlineData("tcp:127.0.0.1,14330", true)]
        [InlineData(@"tcp:MACHINE\SAGE100CON,1433", true)]
        [InlineData("", false)]
        [InlineData(@"MACHINE\", false)]
        [InlineData(@"\SAGE100CON", false)]
        [InlineData(@"A\B\C", false)]
        [InlineData("tcp:127.0.0.1,port", false)]
        [InlineData("tcp:127.0.0.1,70000", false)]
        [InlineData("MY MACHINE", false)]
        public void DataSourceMustNameAMachineAndAtMostOneInstance(string dataSource, bool wellFormed)
        {
            Assert.Equal(wellFormed, Server.ProperlyFormattedDataSource(dataSource));
        }

        /// <summary>
        /// 10.50 and 10.0 share major version 10 yet have different names, so for that release the
        /// minor number counts too.
        /// </summary>
        [Theory]
        [InlineData("13.0.4001.0", "SQL Server 2016")]
        [InlineData("15.0.2000.5", "SQL Server 2019")]
        [InlineData("16.0.1000.6", "SQL Server 2022")]
        [InlineData("10.50.1600.1", "SQL Server 2008 R2")]
        [InlineData("10.0.1600.22", "SQL Server 2008")]
        public void ReleaseNameFollowsTheMajorVersion(string version, string name)
        {
            Assert.Equal(name, Server.VersionName(new Version(version)));
        }

        /// <summary>
        /// Server Management's Test API: when another site answers on the API's port with its own
        /// page, the API did not respond as expected.
        /// </summary>
        [Fact]
        public void TestApiFailsWhenAnotherSiteAnswersOnThePort()
        {
            // Binding port 0 lets the system choose a free port. The port is read and the probe
            // stopped, so the HttpListener below can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Saved so the static port can be put back in finally, whatever the test's outcome.
            ushort oldPort = ServerManagement.WebsitePort;
            using (var site = new HttpListener())
            using (var tab = new ServerManagement())
            {
                // The "*" host makes the site answer on the port for any host name the API test
                // uses.
                site.Prefixes.Add("http://*:" + port + "/");
                site.Start();
                // Serves a single request with a plain HTML page, which is not the answer the API
                // gives.
                Task.Run(() =>
                {
                    HttpListenerContext context = site.GetContext();
                    byte[] page = Encoding.ASCII.GetBytes("<html><body>Welcome</body></html>");
                    context.Response.ContentType = "text/html";
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                });
                try
                {
                    ServerManagement.WebsitePort = (ushort)port;
                    // TestApi is non-public, so it is found and invoked by reflection; false means
                    // the answer on the port was not the API's.
                    Assert.False((bool)typeof(ServerManagement).GetMethod("TestApi", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, null));
                }
                finally
                {
                    ServerManagement.WebsitePort = oldPort;
                }
            }
        }

        /// <summary>
        /// Firewall exceptions on a machine without the SQL Server Browser installed (as here): the
        /// instance's rule stands and the Browser's, with no program to name, is not made. netsh is
        /// 019's stand-in beside the tests; the instance's rule is made with it, as its SQLBinRoot
        /// needs a real server.
        /// </summary>
        [Fact]
        public void FirewallJob_WithoutTheBrowserInstalledTheBrowserRuleIsLeftOut()
        {
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + oldPath);
            // Each call waits for netsh to exit, so a rule is in place, or gone, before the next
            // step runs.
            Action<string> netsh = args => { using (var p = System.Diagnostics.Process.Start("netsh.exe", "advfirewall firewall " + args)) p.WaitForExit(); };
            try
            {
                // Removes any Browser rule left from an earlier run, so it cannot be mistaken for
                // one this run made.
                netsh("delete rule name=\"Sage 100 Contractor SQL Server Browser\"");
                // The rule name ends in the instance name, ADMINTESTS, matching the server made
                // below.
                netsh("add rule name=\"Sage 100 Contractor SQL - ADMINTESTS\" dir=in action=allow program=\"sqlservr.exe\" enable=yes");
                using (var server = new Server(@"HOST\ADMINTESTS", "someone", "secret"))
                {
                    server.CreateFirewallExceptionsForSQLServer();
                    // With the Browser's rule left out, the server does not report its firewall
                    // exceptions as present.
                    Assert.False(server.HasFirewallExceptions());
                }
            }
            finally
            {
                netsh("delete rule name=\"Sage 100 Contractor SQL - ADMINTESTS\"");
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
        }

        [Fact]
        public void CompanyOfABackupIsItsBakEntry()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AdminTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string backup = Path.Combine(folder, "backup.zip");
                using (var archive = ZipFile.Open(backup, ZipArchiveMode.Create))
                {
                    // This .bak sits in the attachments folder and is written first, yet it is not
                    // taken as the company.
                    archive.CreateEntry(Database_Extensions.AttachmentsFolderInBackup + "/Other.bak");
                    archive.CreateEntry("Acme Builders.bak");
                }
                // The company name is the top-level .bak entry's name without its extension.
                Assert.Equal("Acme Builders", Server_Extensions.GetCompanyNameFromZipFile(backup));

                string noBak = Path.Combine(folder, "nobak.zip");
                using (var archive = ZipFile.Open(noBak, ZipArchiveMode.Create))
                    archive.CreateEntry("readme.txt");
                // A zip with no .bak entry gives an empty name.
                Assert.Equal(string.Empty, Server_Extensions.GetCompanyNameFromZipFile(noBak));

                string notZip = Path.Combine(folder, "plain.zip");
                File.WriteAllText(notZip, "not a zip");
                // A file that is not a zip also gives an empty name rather than an exception.
                Assert.Equal(string.Empty, Server_Extensions.GetCompanyNameFromZipFile(notZip));
            }
            finally
            {
                // Removes the folder together with all three zips.
                Directory.Delete(folder, true);
            }
        }
    }
}
