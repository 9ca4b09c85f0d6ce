using System;
using System.Linq;
using Data.Tests;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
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
                        MiddleMan.LoadStaticColumnProperties(connection);
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "actrec", "recnum\tjobnme\taddrs1\tctynme\tstate_\tzipcde\tstatus", "42\tMain Street\t12 Elm Road\tSpringfield\tOR\t97401\t4", "", ""));
                            transaction.Commit();
                        }
                    }
                    DatabaseConnection.Server = server;
                    DatabaseConnection.singleton.Database = server.GetDatabase(name);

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
