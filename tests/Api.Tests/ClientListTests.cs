using System;
using System.Reflection;
using System.Xml;
using Data.Tests;
using Microsoft.Win32;
using NorveTor.ApiInterface.XmlSerialization;
using NorveTor.ApiInterface.XmlSerialization.SMBEntities;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.API;
using ZalriRix.DataAccess;

namespace Api.Tests
{
    /// <summary>
    /// The XML API (060) answering a client list as 055 asks for one (RENBERENEntity's
    /// "select Name, ShortName from Client", sent in an SQLRunRq by ApiManager.GetXmlForQuery) from a
    /// company made by the project's schema with one client written in. The host's part that needs
    /// the installed program (its drive, version and request schema file) is done here: the product
    /// region an installation records, InitApp as IntializeAPI calls it, and the request document.
    /// </summary>
    [Collection("company")]
    public class ClientListTests
    {
        private const string User = "APICLIENTS";
        private const string ProductKey = @"Software\WOW6432Node\Sage\Sage 100 Contractor";

        [SqlStubFact]
        public void ClientListQueryAnswersWithTheCompanysClient()
        {
            XmlNode rows = Answer(Submit(name => ApiManager.GetXmlForQuery("select Name, ShortName from Client", name, User))[0], "SQLRunRs");
            Assert.Equal("0", rows.Attributes["statusCode"].Value);
            Assert.Contains("Name=\"Harbor Builders\" ShortName=\"HARBOR\"", rows.InnerXml);
        }

        /// <summary>
        /// A date column compared with a value shorter than a date ("" for jobs without a contract
        /// date) is answered, not failed as a whole.
        /// </summary>
        [SqlStubFact]
        public void JobQueryOnADateColumnWithAShortValueIsAnswered()
        {
            XmlNode rows = Answer(Submit(name => ApiManager.GetXmlForQuery("select Name from Job where ContractDate = \"\"", name, User))[0], "SQLRunRs");
            Assert.Equal("0", rows.Attributes["statusCode"].Value);
            Assert.DoesNotContain("Main Street", rows.InnerXml);
        }

        /// <summary>
        /// The API's group has no save right (grplst.pmsave empty), so the user may read clients but
        /// not add one, as in the main program.
        /// </summary>
        [SqlStubFact]
        public void UserWithoutSaveRightCannotAddAClient()
        {
            string[] responses = Submit(
                name => ApiManager.GetXmlForEntity(new ClientAddNextRq { ShortName = "ACME", Name = "Acme Supply" }, name, User),
                name => ApiManager.GetXmlForQuery("select Name from Client", name, User));
            Assert.NotEqual("0", Answer(responses[0], "ClientAddNextRs").Attributes["statusCode"].Value);
            Assert.DoesNotContain("Acme Supply", Answer(responses[1], "SQLRunRs").InnerXml);
        }

        /// <summary>
        /// A company whose field library fails to load (it holds no fields) is refused at sign-in
        /// each time, not taken as loaded on the second request.
        /// </summary>
        [SqlStubFact]
        public void CompanyWhoseFieldLibraryFailsToLoadIsRefusedEachTime()
        {
            Func<string, string> query = name => ApiManager.GetXmlForQuery("select Name from Client", name, User);
            string[] responses = Submit(name =>
            {
                using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
                using (var connection = server.GetDatabase(name).CreateConnection())
                using (var command = connection.CreateCommand())
                    command.ExecuteNonQuery("DELETE FROM fldlib");
                return query(name);
            }, name =>
            {
                // Lets 017's termination watcher of the first request's open begin its wait: a close
                // just after an open is not always seen by it under Mono, and the next open then waits
                // for the stand-in's five minutes.
                System.Threading.Thread.Sleep(2000);
                return query(name);
            });
            foreach (string response in responses)
            {
                var answer = new XmlDocument();
                answer.LoadXml(response);
                Assert.NotNull(answer.SelectSingleNode("//MBXMLSessionRs"));
            }
        }

        private static XmlNode Answer(string response, string element)
        {
            var answer = new XmlDocument();
            answer.LoadXml(response);
            XmlNode node = answer.SelectSingleNode("//MBXMLMsgsRs/" + element);
            Assert.NotNull(node);
            return node;
        }

        /// <summary>
        /// Makes the company with one client and one job, signs in the API's user and sends the
        /// requests in turn; returns the responses.
        /// </summary>
        private static string[] Submit(params Func<string, string>[] requests)
        {
            string name = "apiclients_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var api = new IMBXML();
            bool enabled = false;
            bool installed = Registry.LocalMachine.OpenSubKey(ProductKey) != null;
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        MiddleMan.LoadStaticColumnProperties(connection);
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "reccln", "recnum\tclnnme\tshtnme\tstatus", "7\tHarbor Builders\tHARBOR\t1", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "actrec", "recnum\tjobnme\tstatus\tctcdte", "42\tMain Street\t4\t01/05/2024", "", ""));
                            // A user of the company in the API's group, as 7-2-2 sets one up.
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "grplst", "recnum\tgrpnme", "1\tapi", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "usrlst", "usrnme\tgroup1", User + "\t1", "", ""));
                            transaction.Commit();
                        }
                    }
                    DatabaseConnection.Server = server;
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey))
                        key.SetValue("ProductRegion", "UnitedStates");
                    Type global = typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIGlobal");
                    Assert.True((bool)global.GetMethod("InitApp").Invoke(null, null));
                    Assert.Equal(0, api.SetDataSource(SqlStub.Address));
                    Assert.Equal(0, api.EnableRequests());
                    enabled = true;
                    SetField(api, "document", new XmlDocument());
                    SetField(api, "theErrH", Activator.CreateInstance(typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIErrorHandler"), true));
                    SetField(api, "bSetupDone", true);

                    var responses = new string[requests.Length];
                    for (int i = 0; i < requests.Length; i++)
                    {
                        string request = requests[i](name);
                        responses[i] = api.submitXML(request, string.Empty);
                        Console.WriteLine("sent: " + request);
                        Console.WriteLine("came back: " + responses[i]);
                    }
                    return responses;
                }
                finally
                {
                    if (enabled)
                        api.DisableRequests();
                    if (!installed)
                        Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
                    DatabaseConnection.singleton.Database = null;
                    DatabaseConnection.Server = null;
                    MiddleMan.FlushCaches();
                    if (server.DoesDatabaseExist(name))
                        using (var master = server.GetMasterDatabase())
                        using (var connection = master.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        private static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
