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
                    command.ExecuteNonQuery("INSERT INTO [dbo].[invqty] ([_idref],[prtnum],[locnum],[begqty]) SELECT [_idnum], 10, 2, 5 FROM [dbo].[tkfprt]");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[invhst] ([prtnum],[locnum],[prtqty],[postyr]) VALUES (10, 1, 3, 2025), (10, 2, -8, 2025)");
                }
                LedgerProps.FiscalYearEnd = "12/31/2025";
                using (Transaction transaction = connection.BeginTransaction())
                {
                    ArchiveProcessor.RemoveInventoryActivity(transaction, 2025, true);
                    transaction.Commit();
                }
                // Location 2 ends at 0 rather than -3, and the part holds 13 + 0.
                Assert.Equal(new[] { "1\t13", "2\t" }, connection.ReadData("Select locnum,qtyohn from invqty where prtnum = 10 order by locnum").GetFieldData());
                Assert.Equal("13", MiddleMan.GetField(connection, "tkfprt", "qtyohn", "10", "recnum"));
            });
        }

        [SqlStubFact]
        public void TwoInvoiceLinesOfOnePartTakeSuccessiveFifoLayers()
        {
            WithLayers(line =>
            {
                // The first line takes 3 at 2.00; the second the last 2 at 2.00 and 1 at 3.00.
                Assert.Equal(6.00m, line(10, 3));
                Assert.Equal(7.00m, line(10, 3));
            });
        }

        [SqlStubFact]
        public void AnInvoiceLineTakingMoreThanThePartsLayersHoldIsRefused()
        {
            WithLayers(line =>
            {
                // Part 11's layer follows part 10's, which hold 12 after the first line.
                Assert.Equal(6.00m, line(10, 3));
                Assert.Equal(4.00m, line(11, 1));
                Assert.Null(line(10, 13));
            });
        }

        /// <summary>
        /// Parts 10 and 11 at location 1, valued first in, first out: part 10 holds 5 bought at 2.00, then
        /// 10 at 3.00, and part 11 holds 5 at 4.00. Each line of one invoice is checked by GL.Lgr_Vfy_Prt
        /// with the same layer arrays, as 079's ledger grid does; a line gives its value, or null if refused.
        /// </summary>
        private static void WithLayers(Action<Func<decimal, decimal, decimal?>> test)
        {
            WithPart(connection =>
            {
                using (var command = connection.CreateCommand())
                {
                    command.ExecuteNonQuery("UPDATE [dbo].[tkfprt] SET [serinv] = N'0', [qtyohn] = 15");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[tkfprt] ([recnum],[prtnme],[stkitm],[serinv],[qtyohn]) VALUES (11, N'Gasket', 1, N'0', 5)");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[invloc] ([recnum],[locnme]) VALUES (1, N'Yard')");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[invbal] ([prtnum],[prtprc],[qtyrmn],[trndte],[trntme]) VALUES (10, 2, 5, '2025-01-01', N'08:00'), (10, 3, 10, '2025-02-01', N'08:00'), (11, 4, 5, '2025-01-01', N'08:00')");
                }
                decimal[] parts = new decimal[1], remaining = new decimal[1], prices = new decimal[1];
                decimal lineValue = 0, averageValue = 0, total = 0, archive = 0, amount = 0;
                int number = 0;
                test((part, quantity) =>
                {
                    string serial = "", rows = "", error;
                    number++;
                    return GL.Lgr_Vfy_Prt(connection, true, new decimal[10], 22, 0, part, 0, 1, 0, ref quantity, ref serial, ref rows, number, 0, ref lineValue, ref averageValue, ref total, false, ref parts, ref remaining, ref prices, 3, ref archive, ref amount, out error) == 0 ? lineValue : (decimal?)null;
                });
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
                            command.ExecuteNonQuery("INSERT INTO [dbo].[invqty] ([_idref],[prtnum],[locnum],[qtyohn],[qtyavl]) SELECT [_idnum], 10, 1, 5, 5 FROM [dbo].[tkfprt]");
                        }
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
