using System;
using System.Reflection;
using System.Xml;
using Data.Tests;
using Microsoft.Win32;
using NorveTor.ApiInterface.XmlSerialization;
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

                    string request = ApiManager.GetXmlForQuery("select Name, ShortName from Client", name, User);
                    string response = api.submitXML(request, string.Empty);
                    Console.WriteLine("sent: " + request);
                    Console.WriteLine("came back: " + response);

                    var answer = new XmlDocument();
                    answer.LoadXml(response);
                    XmlNode rows = answer.SelectSingleNode("//MBXMLMsgsRs/SQLRunRs");
                    Assert.NotNull(rows);
                    Assert.Equal("0", rows.Attributes["statusCode"].Value);
                    Assert.Contains("Name=\"Harbor Builders\" ShortName=\"HARBOR\"", rows.InnerXml);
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
