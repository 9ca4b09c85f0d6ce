using System;
using System.Reflection;
using System.Xml;
using Data.Tests;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.API;
using ZalriRix.DataAccess;

namespace Api.Tests
{
    /// <summary>
    /// The XML API (060) serving a SQL Server data source: the host sets the data source and sends
    /// the company-list request as 055's ApiManager builds it; the API's request path for requests
    /// without a session (what submitXML runs once the installed program and the licence let it)
    /// answers with the companies on the server.
    /// </summary>
    [Collection("company")]
    public class XmlApiTests
    {
        [SqlStubFact]
        public void CompanyListRequestAnswersWithTheServersCompanies()
        {
            OnCompany((server, name) =>
            {
                var api = new IMBXML();
                Assert.Equal(0, api.SetDataSource(SqlStub.Address));

                var request = new XmlDocument();
                request.LoadXml("<api:MBXML xmlns:api=\"http://ralvizo.com/api\"><CompanyNamesGetRq requestID=\"1\"><User>" + SqlStub.User + "</User></CompanyNamesGetRq></api:MBXML>");
                XmlElement response = request.CreateElement("api", "MBXML", "http://ralvizo.com/api");
                object[] arguments = { request.DocumentElement, response };
                typeof(IMBXML).GetMethod("processRqWithoutSession", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(api, arguments);
                response = (XmlElement)arguments[1];

                Console.WriteLine("sent: " + request.OuterXml);
                Console.WriteLine("came back: " + response.OuterXml);
                XmlNode answer = response.SelectSingleNode("CompanyNamesGetRs");
                Assert.NotNull(answer);
                Assert.NotNull(answer.SelectSingleNode("Company[text()='" + name + "']"));
            });
        }

        /// <summary>
        /// The budget look-up that the purchase order and subcontract handlers make for each line
        /// closes its query when the job, phase and cost code have no budget line, for every cost type.
        /// </summary>
        [SqlStubFact]
        public void BudgetLookUpWithoutABudgetLineLeavesNoQueryOpen()
        {
            var cursors = (System.Collections.IDictionary)typeof(ZalriRix.DB.CBFunctions).GetField("cursors", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            OnCompany((server, name) =>
            {
                try
                {
                    DatabaseConnection.singleton.Database = server.GetDatabase(name);
                    int open = cursors.Count;
                    for (int costType = 1; costType <= 9; costType++)
                        Assert.Equal(0m, ZalriRix.DB.JobWarnings.BudgetTotal(42, 0, 1, costType));
                    Assert.Equal(open, cursors.Count);
                }
                finally
                {
                    DatabaseConnection.singleton.Database = null;
                }
            });
        }

        /// <summary>
        /// An attachment whose file is missing is not copied, so the data handler keeps the path as
        /// given and answers false, instead of handing back the path of a copy that does not exist.
        /// </summary>
        [Fact]
        public void AttachmentWhoseFileIsMissingIsNotTakenAsCopied()
        {
            bool existed = System.IO.Directory.Exists("Attachments");
            Type type = typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIDataHandler");
            object[] arguments = { "/tmp/no such folder/drawing.pdf" };
            try
            {
                object copied = type.GetMethod("SaveCopyOfAttachmentFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(type, true), arguments);
                Assert.Equal("/tmp/no such folder/drawing.pdf", arguments[0]);
                Assert.Equal(false, copied);
            }
            finally
            {
                if (!existed && System.IO.Directory.Exists("Attachments"))
                    System.IO.Directory.Delete("Attachments", true);
            }
        }

        /// <summary>
        /// Makes a company with the project's scripts, sets its server as the API's, runs the test
        /// and drops the company again.
        /// </summary>
        private static void OnCompany(Action<Server, string> test)
        {
            string name = "apitests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates).Dispose();
                    DatabaseConnection.Server = server;
                    test(server, name);
                }
                finally
                {
                    DatabaseConnection.Server = null;
                    if (server.DoesDatabaseExist(name))
                        using (var master = server.GetMasterDatabase())
                        using (var connection = master.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }
    }
}
