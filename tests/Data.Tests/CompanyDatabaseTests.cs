using System;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DataAccess;

namespace Data.Tests
{
    /// <summary>
    /// A company made as the program makes one (Server_Extensions.CreateNewRalviZoDatabase, which
    /// runs the upgrade scripts 043 and 018 carry), opened, then records written and read through
    /// the MiddleMan in a ledger, a payroll and a job table.
    /// </summary>
    public class CompanyDatabaseTests
    {
        [SqlStubFact]
        public void NewCompanyTakesLedgerPayrollAndJobRecords()
        {
            string name = "company_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    // As Database Administration's New Company does: the server first, then the company.
                    server.PrepareForSMB();
                    using (var global = server.GetGlobalDatabase())
                        Assert.Equal("09C00A6B-A5D3-4488-AEBF-395F08A61B60", global.GetExtendedProperty_String("GlobalDatabaseMarker"));
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        Assert.Equal(Database_Extensions.GetRequiredDatabaseVersion(), database.GetVersion());
                        Assert.Contains(name, server.EnumerateRalviZoDatabase());
                        MiddleMan.LoadStaticColumnProperties(connection);
                        // Opening the company as the program does takes its user and terminator locks;
                        // its field library loads, typed as the tables are.
                        DatabaseConnection.Server = server;
                        DatabaseConnection.singleton.Database = server.GetDatabase(name);
                        Assert.False(DatabaseConnection.singleton.ExclusiveAccess);
                        MiddleMan.LoadStaticFieldProperties(database);
                        var amount = new MiddleMan.FldPrp();
                        MiddleMan.Dbs_Get_Prp("lgtnln.dbtamt", ref amount);
                        Assert.Equal("N", amount.FldTyp);

                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "lgract", "recnum\tshtnme\tlngnme\tacttyp\tdbtcrd", "1000\tCash\tCash in bank\t1\t1", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "employ", "recnum\tlstnme\tfstnme\tpayrt1", "7\tSmith\tPat\t31.25", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "actrec", "recnum\tjobnme\tstatus", "42\tMain Street\t4", "", ""));
                            Assert.True(MiddleMan.IsUpdatedRecord(transaction, "actrec", "status", "5", "42", "recnum"));
                            transaction.Commit();
                        }

                        Assert.Equal("Cash in bank", MiddleMan.GetField(connection, "lgract", "lngnme", "1000", "recnum"));
                        Assert.Equal("31.2500", MiddleMan.GetField(connection, "employ", "payrt1", "7", "recnum"));
                        Assert.Equal(new[] { "42\tMain Street\t5" }, connection.ReadData("Select recnum,jobnme,status from actrec").GetFieldData());
                        // The company opens with its own name and this login as its administrator.
                        Assert.Equal(name, MiddleMan.GetField(connection, "cmpany", "cmpnme"));
                        Assert.Equal("Y", MiddleMan.GetField(connection, "usrlst", "cmpadm", SqlStub.User, "usrnme"));
                    }
                }
                finally
                {
                    DatabaseConnection.singleton.Database = null;
                    MiddleMan.FlushCaches();
                    if (server.DoesDatabaseExist(name))
                        server.DropCompanyDatabase(name);
                }
            }
        }

        /// <summary>
        /// SADMB's nightly run records the company's row counts in its environment log after the backup
        /// (036 Program.cs:413, RecordRalviZoDatabaseRowCounts_Sync, which counts through 043's
        /// Database.GetTotalRowCount); two records more are two rows more.
        /// </summary>
        [SqlStubFact]
        public void NightlyRunRecordsTheCompanysRowCounts()
        {
            string name = "rows_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    server.PrepareForSMB();
                    Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates).Dispose();
                    server.RecordRalviZoDatabaseRowCounts_Sync(name);
                    using (var database = server.GetDatabase(name))
                    {
                        long rows = database.GetTotalRowCount("dbo");
                        Assert.True(rows > 0);
                        database.ExecuteNonQuery("INSERT INTO [dbo].[cstcde] ([recnum], [cdenme]) VALUES (1.100, N'Permits'), (1.200, N'Survey')");
                        Assert.Equal(rows + 2, database.GetTotalRowCount("dbo"));
                    }
                }
                finally
                {
                    if (server.DoesDatabaseExist(name))
                        server.DropCompanyDatabase(name);
                }
            }
        }
    }
}
