/*
 * Exercises the cloud connector plug-in against companies built on the stub SQL server. One test
 * feeds serializer-style XML through the API root formatter and checks the element names it gives.
 * Another writes a job row through MiddleMan, points the shared DatabaseConnection singleton at
 * the company and reads the job back through the plug-in. The third wires a private IMBXML
 * instance into the plug-in's static API field, posts two time lines and reads the daily payroll
 * table. The database tests share static state (DatabaseConnection, MiddleMan's caches, the
 * registry), so each restores it in finally, and the "company" collection keeps them from running
 * in parallel with its other members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using Data.Tests;
using Microsoft.Win32;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.API;
using ZalriRix.DataAccess;

namespace Api.Tests
{
    /// <summary>
    /// The cloud connector plug-in (056) reads the open company's jobs through its own query code
    /// (CBFunctions over SQL Server) into the records it hands its host.
    /// </summary>
    [Collection("company")]
    public class ScaPluginTests
    {
        /// <summary>
        /// A message set as the serializer writes it becomes the API's form: each typed action is
        /// named by its type, closed by the same name, and its text stays as it was.
        /// </summary>
        [Fact]
        public void EachTypedActionIsNamedByItsType()
        {
            // The actions carry xsi:type as the serializer writes it, and the second action's text
            // contains "/action", which looks like a closing tag.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<MBXML xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><MBXMLMsgsRq messageSetID=\"1\">" +
                         "<action xsi:type=\"JobAddRq\"><Name>Main Street</Name></action>" +
                         "<action xsi:type=\"DailyPayrollAddRq\"><Notes>Framing/action items</Notes></action></MBXMLMsgsRq></MBXML>";

            var document = new System.Xml.XmlDocument();
            document.LoadXml(NorveTor.ScaPlugin.Shared.API.XmlSerialization.APIXMLManager.FormatXmlRootForApi(xml, false));

            // DocumentElement is MBXML and its first child the message set, so these are the
            // renamed action elements in their original order.
            var actions = document.DocumentElement.FirstChild.ChildNodes.Cast<System.Xml.XmlNode>().ToArray();
            Assert.Equal(new[] { "JobAddRq", "DailyPayrollAddRq" }, actions.Select(a => a.Name));
            // The "/action" inside the text must survive the rewrite unchanged, showing only the
            // element names were touched.
            Assert.Equal("Framing/action items", actions[1].InnerText);
        }

        [SqlStubFact]
        public void JobListComesFromTheCompanysJobs()
        {
            string name = "scatests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        // Loads column properties into MiddleMan's static state before any
                        // IsUpdatedRecord call; FlushCaches in finally clears them for the next
                        // test.
                        MiddleMan.LoadStaticColumnProperties(connection);
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            // Columns and values are parallel tab-separated lists, so recnum pairs
                            // with 42 and status with 4, which the plug-in reports as "Current"
                            // below.
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "actrec", "recnum\tjobnme\taddrs1\tctynme\tstate_\tzipcde\tstatus", "42\tMain Street\t12 Elm Road\tSpringfield\tOR\t97401\t4", "", ""));
                            transaction.Commit();
                        }
                    }
                    // The plug-in reads through the static DatabaseConnection rather than a passed
                    // connection, so server and company are set globally here and cleared in
                    // finally.
                    DatabaseConnection.Server = server;
                    DatabaseConnection.singleton.Database = server.GetDatabase(name);

                    // Single() fails the test if the query returns no job or more than one.
                    var job = NorveTor.ScaPlugin.Entities.Jobs.GetJobs(name).Single();
                    Console.WriteLine("jobs: " + string.Join(" | ", job.UniqueIdentifier, job.Name, job.Address1, job.City, job.State, job.Zip, job.Status));
                    Assert.Equal("42", job.UniqueIdentifier);
                    Assert.Equal("Main Street", job.Name);
                    Assert.Equal("12 Elm Road", job.Address1);
                    Assert.Equal("Springfield", job.City);
                    Assert.Equal("97401", job.Zip);
                    Assert.Equal("Current", job.Status);
                }
                finally
                {
                    // Clearing the singleton keeps later tests from seeing this company through
                    // it.
                    DatabaseConnection.singleton.Database = null;
                    DatabaseConnection.Server = null;
                    MiddleMan.FlushCaches();
                    // DROP DATABASE runs from master rather than the company itself; the existence
                    // check covers a failure before the database was created.
                    if (server.DoesDatabaseExist(name))
                        using (var master = server.GetMasterDatabase())
                        using (var connection = master.CreateConnection())
                        using (var command = connection.CreateCommand())
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }

        /// <summary>
        /// Time entry (TimeEntryManagerV2, behind the entry class's company folder check) posts the
        /// cloud connector's two time lines for an employee and a job the test wrote as daily payroll
        /// add requests through the XML API (its host's part done as ClientListTests does it).
        /// </summary>
        [SqlStubFact]
        public void TimeLinesArePostedAsTheCompanysDailyPayroll()
        {
            string name = "h37scatime_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            const string user = "TIMEENTRY";
            // The key lies in the 32-bit registry view on 64-bit Windows; ProductRegion is written
            // there before the API's InitApp runs.
            const string productKey = @"Software\WOW6432Node\Sage\Sage 100 Contractor";
            // Records whether the key already existed, so finally deletes it only when this test
            // created it.
            bool installed = Registry.LocalMachine.OpenSubKey(productKey) != null;
            // ApiManager is not reachable by name from here, so it is found through a public type
            // in the same assembly and its static "api" field is set by reflection.
            Type manager = typeof(NorveTor.ScaPlugin.EntityPostingV2).Assembly.GetType("NorveTor.ScaPlugin.ApiManager");
            FieldInfo apiField = manager.GetField("api", BindingFlags.NonPublic | BindingFlags.Static);
            var api = new IMBXML();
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
                            // Employee 7 and job 42 are the identifiers the time lines below refer
                            // to.
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "employ", "recnum\tfstnme\tlstnme\tstatus", "7\tPat\tLee\t1", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "actrec", "recnum\tjobnme\tstatus", "42\tMain Street\t4", "", ""));
                            // The lines' pay type is a record of 5-3-10's pay types (dlypyr.paytyp relates to paytyp.recnum, which the request is checked against).
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "paytyp", "recnum\ttypnme", "1\tRegular", "", ""));
                            // The group row and a user in group 1 give the name later passed to
                            // PostTimeEntry a record in the company's user list.
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "grplst", "recnum\tgrpnme\tpmsave", "1\tapi\tY", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "usrlst", "usrnme\tgroup1", user + "\t1", "", ""));
                            transaction.Commit();
                        }
                    }
                    DatabaseConnection.Server = server;
                    // CreateSubKey opens the key or creates it; writing under HKEY_LOCAL_MACHINE
                    // normally needs the test to run with administrator rights.
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(productKey))
                        key.SetValue("ProductRegion", "UnitedStates");
                    // InitApp on the internal mbAPIGlobal type has to return true before the API
                    // instance is used.
                    Assert.True((bool)typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIGlobal").GetMethod("InitApp").Invoke(null, null));
                    // SetDataSource is expected to return 0 for the stub server's address.
                    Assert.Equal(0, api.SetDataSource(SqlStub.Address));
                    // The instance's private document, error handler and setup flag are set
                    // directly, so bSetupDone is true without its own setup path; the handler's
                    // type is not public, hence Activator with nonPublic true.
                    foreach (var field in new[] { Tuple.Create("document", (object)new System.Xml.XmlDocument()), Tuple.Create("theErrH", Activator.CreateInstance(typeof(IMBXML).Assembly.GetType("ZalriRix.API.mbAPIErrorHandler"), true)), Tuple.Create("bSetupDone", (object)true) })
                        typeof(IMBXML).GetField(field.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(api, field.Item2);
                    // From here the plug-in's posting code uses this instance; finally sets the
                    // field back to null.
                    apiField.SetValue(null, api);
                    DatabaseConnection.singleton.Database = server.GetDatabase(name);

                    // Two lines for the same employee, job and pay type on consecutive days, 8 and
                    // 6.5 hours, the second carrying a note.
                    var lines = new List<TimeEntryV2>
                    {
                        new TimeEntryV2 { EmployeeUniqueIdentifier = "7", JobUniqueIdentifier = "42", PayTypeUniqueIdentifier = "1", WorkDate = new DateTime(2026, 12, 7), Hours = 8m },
                        new TimeEntryV2 { EmployeeUniqueIdentifier = "7", JobUniqueIdentifier = "42", PayTypeUniqueIdentifier = "1", WorkDate = new DateTime(2026, 12, 8), Hours = 6.5m, Notes = { new Note { Content = "Framing" } } },
                    };
                    // PostTimeEntry is reached by reflection and gets the user name, an empty
                    // SecureString, the company folder written as "/name/", and the lines.
                    var response = (PostEntryResponse<TimeEntryV2>)typeof(NorveTor.ScaPlugin.EntityPostingV2).Assembly.GetType("NorveTor.ScaPlugin.Time_Entry.TimeEntryManagerV2")
                        .GetMethod("PostTimeEntry").Invoke(null, new object[] { user, new SecureString(), "/" + name + "/", lines });
                    Console.WriteLine("accepted: " + response.AcceptedPostings.Count() + "; rejected: " + string.Join(" | ", response.RejectedPostings.Select(r => r.Error.Message)));

                    // Both lines must be accepted; the rejected messages printed above explain a
                    // failure.
                    Assert.Equal(2, response.AcceptedPostings.Count());
                    using (var database = server.GetDatabase(name))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        // Rows flatten to empnum|jobnum|date|hours|paytyp in pay-date order, so 8
                        // hours becomes "8.0" and 6.5 stays "6.5" under the "0.0" format.
                        var rows = command.FillTable("select empnum, jobnum, paydte, payhrs, paytyp from dlypyr order by paydte").Rows.Cast<System.Data.DataRow>()
                            .Select(r => string.Join("|", r[0], r[1], ((DateTime)r[2]).ToString("yyyy-MM-dd"), ((decimal)r[3]).ToString("0.0"), r[4])).ToArray();
                        Console.WriteLine("dlypyr: " + string.Join(" / ", rows));
                        Assert.Equal(new[] { "7|42|2026-12-07|8.0|1", "7|42|2026-12-08|6.5|1" }, rows);
                    }
                }
                finally
                {
                    // The static API field is cleared and requests disabled before the registry
                    // and connection state are undone.
                    apiField.SetValue(null, null);
                    api.DisableRequests();
                    // DeleteSubKeyTree with false does not throw if the key is already gone.
                    if (!installed)
                        Registry.LocalMachine.DeleteSubKeyTree(productKey, false);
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
    }
}
