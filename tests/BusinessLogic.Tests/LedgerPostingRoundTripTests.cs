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
    /// transaction) into a small company database on the SQL Server stand-in.
    /// </summary>
    public class LedgerPostingRoundTripTests
    {
        // The tables a posting reads and writes, in their plainest form, with the column catalogue
        // the MiddleMan loads: table, column, type, nullable, length, identity.
        private static readonly string[][] Columns =
        {
            new[] { "lgrset", "fscyrd", "Date", "YES", null, "0" },
            new[] { "lgrset", "lstlgr", "BigInt", "NO", null, "0" },
            new[] { "msctbl", "dtanme", "NVarChar", "YES", "30", "0" },
            new[] { "msctbl", "dtalin", "NVarChar", "YES", "100", "0" },
            new[] { "prdsts", "postyr", "Int", "NO", null, "0" },
            new[] { "lgract", "_idnum", "UniqueIdentifier", "NO", null, "0" },
            new[] { "lgract", "recnum", "BigInt", "NO", null, "0" },
            new[] { "lgract", "shtnme", "NVarChar", "YES", "30", "0" },
            new[] { "lgract", "lngnme", "NVarChar", "YES", "50", "0" },
            new[] { "lgract", "subact", "Int", "NO", null, "0" },
            new[] { "lgract", "csttyp", "Int", "NO", null, "0" },
            new[] { "lgract", "begbal", "Decimal", "NO", null, "0" },
            new[] { "lgract", "endbal", "Decimal", "NO", null, "0" },
            new[] { "lgract", "acttyp", "Int", "NO", null, "0" },
            new[] { "lgract", "dbtcrd", "Int", "NO", null, "0" },
            new[] { "lgrbal", "_idnum", "UniqueIdentifier", "NO", null, "0" },
            new[] { "lgrbal", "_idref", "UniqueIdentifier", "YES", null, "0" },
            new[] { "lgrbal", "recnum", "BigInt", "NO", null, "1" },
            new[] { "lgrbal", "lgract", "BigInt", "NO", null, "0" },
            new[] { "lgrbal", "postyr", "Int", "NO", null, "0" },
            new[] { "lgrbal", "actprd", "Int", "NO", null, "0" },
            new[] { "lgrbal", "balnce", "Decimal", "NO", null, "0" },
            new[] { "lgrbal", "budget", "Decimal", "NO", null, "0" },
            new[] { "lgrtrn", "_idnum", "UniqueIdentifier", "NO", null, "0" },
            new[] { "lgrtrn", "recnum", "BigInt", "NO", null, "1" },
            new[] { "lgrtrn", "lgrrec", "BigInt", "NO", null, "0" },
            new[] { "lgrtrn", "trnnum", "NVarChar", "YES", "20", "0" },
            new[] { "lgrtrn", "dscrpt", "NVarChar", "YES", "50", "0" },
            new[] { "lgrtrn", "srcnum", "Int", "NO", null, "0" },
            new[] { "lgrtrn", "actprd", "Int", "NO", null, "0" },
            new[] { "lgrtrn", "postyr", "Int", "NO", null, "0" },
            new[] { "lgtnln", "_idnum", "UniqueIdentifier", "NO", null, "0" },
            new[] { "lgtnln", "_idref", "UniqueIdentifier", "YES", null, "0" },
            new[] { "lgtnln", "recnum", "BigInt", "NO", null, "0" },
            new[] { "lgtnln", "linnum", "Int", "NO", null, "0" },
            new[] { "lgtnln", "dscrpt", "NVarChar", "YES", "50", "0" },
            new[] { "lgtnln", "lgract", "BigInt", "NO", null, "0" },
            new[] { "lgtnln", "subact", "BigInt", "NO", null, "0" },
            new[] { "lgtnln", "dbtamt", "Decimal", "NO", null, "0" },
            new[] { "lgtnln", "crdamt", "Decimal", "NO", null, "0" },
            new[] { "lgtnln", "usrdf1", "NVarChar", "YES", "30", "0" },
        };

        [SqlStubFact]
        public void JournalEntryPostsItsLinesAndBalances()
        {
            string name = "bltests_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                Execute(server.GetMasterDatabase(), "CREATE DATABASE [" + name + "]");
                try
                {
                    using (var database = server.GetDatabase(name))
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
                command.ExecuteNonQuery("CREATE TABLE [dbo].[lgrset] ([fscyrd] date NULL, [lstlgr] bigint NOT NULL DEFAULT 0)");
                command.ExecuteNonQuery("CREATE TABLE [dbo].[msctbl] ([dtanme] nvarchar(30) NULL, [dtalin] nvarchar(100) NULL)");
                command.ExecuteNonQuery("CREATE TABLE [dbo].[prdsts] ([postyr] int NOT NULL)");
                command.ExecuteNonQuery("CREATE TABLE [dbo].[lgract] ([_idnum] uniqueidentifier NOT NULL, [recnum] bigint NOT NULL, [shtnme] nvarchar(30) NULL, [lngnme] nvarchar(50) NULL, [subact] int NOT NULL DEFAULT 0, [csttyp] int NOT NULL DEFAULT 0, [begbal] decimal(14,2) NOT NULL DEFAULT 0, [endbal] decimal(14,2) NOT NULL DEFAULT 0, [acttyp] int NOT NULL DEFAULT 0, [dbtcrd] int NOT NULL DEFAULT 0)");
                command.ExecuteNonQuery("CREATE TABLE [dbo].[lgrbal] ([_idnum] uniqueidentifier NOT NULL, [_idref] uniqueidentifier NULL, [recnum] bigint IDENTITY(1,1) NOT NULL, [lgract] bigint NOT NULL, [postyr] int NOT NULL, [actprd] int NOT NULL, [balnce] decimal(14,2) NOT NULL DEFAULT 0, [budget] decimal(14,2) NOT NULL DEFAULT 0)");
                command.ExecuteNonQuery("CREATE TABLE [dbo].[lgrtrn] ([_idnum] uniqueidentifier NOT NULL, [recnum] bigint IDENTITY(1,1) NOT NULL, [lgrrec] bigint NOT NULL, [trnnum] nvarchar(20) NULL, [dscrpt] nvarchar(50) NULL, [srcnum] int NOT NULL DEFAULT 0, [actprd] int NOT NULL DEFAULT 0, [postyr] int NOT NULL DEFAULT 0)");
                command.ExecuteNonQuery("CREATE TABLE [dbo].[lgtnln] ([_idnum] uniqueidentifier NOT NULL, [_idref] uniqueidentifier NULL, [recnum] bigint NOT NULL, [linnum] int NOT NULL, [dscrpt] nvarchar(50) NULL, [lgract] bigint NOT NULL DEFAULT 0, [subact] bigint NOT NULL DEFAULT 0, [dbtamt] decimal(14,2) NOT NULL DEFAULT 0, [crdamt] decimal(14,2) NOT NULL DEFAULT 0, [usrdf1] nvarchar(30) NULL)");

                // Fiscal year 2026; an archive kept 120 as the last ledger number (lgrset.lstlgr
                // 115, the MscTbl entry 120: the larger wins).
                command.ExecuteNonQuery("INSERT INTO [dbo].[lgrset] ([fscyrd],[lstlgr]) VALUES ('2026-01-01', 115)");
                command.SetParameter("dtanme", "LASTYRLGRREC".PadRight(30));
                command.ExecuteNonQuery("INSERT INTO [dbo].[msctbl] ([dtanme],[dtalin]) VALUES (@dtanme, N'120')");
                command.ExecuteNonQuery("INSERT INTO [dbo].[prdsts] ([postyr]) VALUES (2026)");
                command.RemoveParameters();
                // Account types: 1 cash (debit side 1), 11 operating income (credit side 2).
                command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([_idnum],[recnum],[shtnme],[acttyp],[dbtcrd]) VALUES ('6f9619ff-8b86-d011-b42d-00c04fc964ff', 1000, N'Cash', 1, 1)");
                command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([_idnum],[recnum],[shtnme],[acttyp],[dbtcrd]) VALUES ('7f9619ff-8b86-d011-b42d-00c04fc964ff', 4000, N'Sales', 11, 2)");

                command.ExecuteNonQuery("CREATE SCHEMA [Common]");
                var catalogue = new List<string>();
                for (int i = 0; i < Columns.Length; i++)
                {
                    string[] c = Columns[i];
                    catalogue.Add(string.Format("SELECT N'{0}', N'{1}', {2}, N'{3}', N'{4}', {5}, N'', {6}, CAST({7} AS bit)",
                        c[0], c[1], i + 1, c[2], c[3], c[4] ?? "CAST(NULL AS int)", c[2] == "Decimal" ? "2" : "CAST(NULL AS int)", c[5]));
                }
                command.ExecuteNonQuery("CREATE PROCEDURE [Common].[LoadStaticColumnProperties_dbo] AS\n" + string.Join("\nUNION ALL ", catalogue));
            }
        }
    }
}
