/*
 * Runs InventoryProcessor.Hld_Stk and ArchiveProcessor.RemoveInventoryActivity on a scratch
 * company from WithPart. WithPart inserts part 10 with 5 on hand and available at location 1,
 * loads MiddleMan's column properties, hands the connection to the test and always drops the
 * database. Results are read back as tab-joined rows. The "LedgerProps" collection keeps these
 * tests from running alongside others that set the static LedgerProps.FiscalYearEnd.
 */
using System;
using NorveTor.Database;
using NorveTor.SQL;
using Data.Tests;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;

namespace BusinessLogic.Tests
{
    /// <summary>
    /// Stock holds and the fiscal-year archive's quantities on a company made with the project's scripts:
    /// part 10, serialized and tracked by location, with an invqty row at location 1.
    /// </summary>
    [Collection("LedgerProps")]
    public class InventoryTests
    {
        [SqlStubFact]
        public void HoldingTwoRowsKeepsTheHoldOfALocationWithNoQuantityRecord()
        {
            WithPart(connection =>
            {
                using (Transaction transaction = connection.BeginTransaction())
                {
                    // 2 held at location 1, then 3 at location 2, which has no invqty row yet.
                    InventoryProcessor.Hld_Stk(transaction, 1, "10\t1\t\t\t2\r10\t2\t\t\t3\r");
                    transaction.Commit();
                }
                // Location 1 starts with 5 available, so holding 2 leaves 3; location 2 gets a new
                // row at -3.
                Assert.Equal(new[] { "1\t3", "2\t-3" }, connection.ReadData("Select locnum,qtyavl from invqty where prtnum = 10 order by locnum").GetFieldData());
            });
        }

        [SqlStubFact]
        public void ArchivedPartQuantityIsTheSumOfItsLocationsAfterANegativeOneIsCleared()
        {
            WithPart(connection =>
            {
                using (var command = connection.CreateCommand())
                {
                    // Opening 10 at location 1 and 5 at location 2; in 2025, 3 came in at 1 and 8 left 2.
                    command.ExecuteNonQuery("UPDATE [dbo].[invqty] SET [begqty] = 10");
                    // The new row's _idref comes from the part's _idnum, the same link WithPart
                    // gives location 1.
                    command.ExecuteNonQuery("INSERT INTO [dbo].[invqty] ([_idref],[prtnum],[locnum],[begqty]) SELECT [_idnum], 10, 2, 5 FROM [dbo].[tkfprt]");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[invhst] ([prtnum],[locnum],[prtqty],[postyr]) VALUES (10, 1, 3, 2025), (10, 2, -8, 2025)");
                }
                // The archive reads the fiscal year end from static LedgerProps, which is why the
                // class sits in the shared collection.
                LedgerProps.FiscalYearEnd = "12/31/2025";
                using (Transaction transaction = connection.BeginTransaction())
                {
                    ArchiveProcessor.RemoveInventoryActivity(transaction, 2025, true);
                    transaction.Commit();
                }
                // Location 2 ends at 0 rather than -3, and the part holds 13 + 0.
                Assert.Equal(new[] { "1\t13", "2\t" }, connection.ReadData("Select locnum,qtyohn from invqty where prtnum = 10 order by locnum").GetFieldData());
                // The part's on-hand total is taken from its locations after the clearing.
                Assert.Equal("13", MiddleMan.GetField(connection, "tkfprt", "qtyohn", "10", "recnum"));
            });
        }

        private static void WithPart(Action<Connection> test)
        {
            string name = "inventory_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("INSERT INTO [dbo].[tkfprt] ([recnum],[prtnme],[stkitm],[serinv]) VALUES (10, N'Valve', 1, N'1')");
                            // INSERT ... SELECT takes _idref from the single tkfprt row, linking
                            // the quantity row to part 10.
                            command.ExecuteNonQuery("INSERT INTO [dbo].[invqty] ([_idref],[prtnum],[locnum],[qtyohn],[qtyavl]) SELECT [_idnum], 10, 1, 5, 5 FROM [dbo].[tkfprt]");
                        }
                        // Loaded after the raw inserts; FlushCaches in finally clears these
                        // properties so the next company starts fresh.
                        MiddleMan.LoadStaticColumnProperties(connection);
                        test(connection);
                    }
                }
                finally
                {
                    MiddleMan.FlushCaches();
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                }
            }
        }
    }
}
