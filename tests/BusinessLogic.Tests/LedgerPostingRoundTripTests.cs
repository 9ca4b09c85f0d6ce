using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.Database;
using NorveTor.SQL;
using Data.Tests;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;

namespace BusinessLogic.Tests
{
    /// <summary>
    /// A journal entry posted as the program posts one (GL.Dbs_Lgr_Rcd, then GL.Dbs_Lgr_Grd in one
    /// transaction) into a company made with the project's scripts on the SQL Server stand-in.
    /// </summary>
    public class LedgerPostingRoundTripTests
    {
        [SqlStubFact]
        public void JournalEntryPostsItsLinesAndBalances()
        {
            string name = "bltests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        CreateCompany(connection);
                        MiddleMan.LoadStaticColumnProperties(connection);

                        // Cash (asset, debit side) 1000 against sales (income, credit side) 4000.
                        decimal ledgerReference = 0;
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string header = "trnnum\tJ-1\tdscrpt\tDeposit\tsrcnum\t2\tactprd\t3\tpostyr\t2026\t";
                            string lines = "Cash in\t1000\t0\t250.00\t0\t\rSale\t4000\t0\t0\t250.00\t";
                            string headerGuid;
                            decimal record = GL.Dbs_Lgr_Rcd(transaction, header, ref ledgerReference, out headerGuid);
                            Assert.Equal(0, GL.Dbs_Lgr_Grd(transaction, headerGuid, lines, record, 3, 2026, new decimal[20]));
                            transaction.Commit();
                        }

                        // Ledger numbers continue after the last one an archive kept.
                        Assert.Equal(121m, ledgerReference);
                        Assert.Equal(new[] { "121\tJ-1\t3\t2026" }, connection.ReadData("Select lgrrec,trnnum,actprd,postyr from lgrtrn").GetFieldData());
                        // Zero amounts read back empty.
                        Assert.Equal(new[] { "1\t1000\t250.00\t", "2\t4000\t\t250.00" },
                            connection.ReadData("Select linnum,lgract,dbtamt,crdamt from lgtnln order by linnum").GetFieldData());
                        Assert.Equal("250.00", MiddleMan.GetField(connection, "lgract", "endbal", "1000", "recnum"));
                        Assert.Equal("250.00", MiddleMan.GetField(connection, "lgract", "endbal", "4000", "recnum"));
                        // Cash rolls through every later period; income changes its own period only.
                        Assert.Equal(Enumerable.Range(3, 10).Select(period => period + "\t250.00"),
                            Select(connection, "Select actprd,balnce from lgrbal where lgract = 1000 order by actprd"));
                        Assert.Equal(new[] { "3\t250.00" }, Select(connection, "Select actprd,balnce from lgrbal where lgract = 4000 order by actprd"));

                        // The next posting takes the next number from lgrtrn itself.
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            Assert.Equal(122m, transaction.GetNextLedgerRef());
                        }
                    }
                }
                finally
                {
                    MiddleMan.FlushCaches();
                    Execute(server.GetMasterDatabase(), "DROP DATABASE [" + name + "]");
                }
            }
        }

        private static List<string> Select(Connection connection, string query)
        {
            return connection.ReadData(query).GetFieldData();
        }

        private static void Execute(Database database, string statement)
        {
            using (database)
            using (var connection = database.CreateConnection())
            using (var command = connection.CreateCommand())
                command.ExecuteNonQuery(statement);
        }

        private static void CreateCompany(Connection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Fiscal year 2026; an archive kept 120 as the last ledger number (lgrset.lstlgr
                // 115, the MscTbl entry 120: the larger wins).
                command.ExecuteNonQuery("UPDATE [dbo].[lgrset] SET [fscyrd] = '2026-01-01', [lstlgr] = 115");
                command.SetParameter("dtanme", "LASTYRLGRREC".PadRight(30));
                command.ExecuteNonQuery("INSERT INTO [dbo].[msctbl] ([dtanme],[dtalin]) VALUES (@dtanme, N'120')");
                command.ExecuteNonQuery("UPDATE [dbo].[prdsts] SET [postyr] = 2026");
                command.RemoveParameters();
                // Account types: 1 cash (debit side 1), 11 operating income (credit side 2).
                command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([_idnum],[recnum],[shtnme],[acttyp],[dbtcrd]) VALUES ('6f9619ff-8b86-d011-b42d-00c04fc964ff', 1000, N'Cash', 1, 1)");
                command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([_idnum],[recnum],[shtnme],[acttyp],[dbtcrd]) VALUES ('7f9619ff-8b86-d011-b42d-00c04fc964ff', 4000, N'Sales', 11, 2)");
            }
        }
    }
}
