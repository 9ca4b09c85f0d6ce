/*
 * Checks JobWarnings.CalculateCanadaPST and Ledger's use-tax handling. The PST cases pin down the
 * compounding rule and the rounding of halves. The spread cases check that
 * SpreadUseTaxExpensePosting splits a use-tax amount across WIP, direct, overhead and equipment in
 * proportion to those expense amounts, and that the shares always sum to the amount. The last test
 * builds a throwaway company database on the SQL stub server to show PostedUseTax refusing an
 * invoice whose only line is sales tax, and drops that database afterwards.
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
    /// Canada sales-tax split and the use-tax spread that must balance against the tax posted.
    /// </summary>
    public class SalesTaxAndPostingTests
    {
        [Fact]
        public void CompoundedPstIsChargedOnTheAmountPlusGst()
        {
            // 100 with 5 % GST and 7 % PST: 7.35 compounded, 7.00 otherwise.
            Assert.Equal(7.35m, JobWarnings.CalculateCanadaPST(100m, true, true, true, 5m, 7m));
            // The arguments run: amount, GST taxable, PST taxable, compound, GST rate, PST rate.
            // With compounding off, the 7 % falls on the bare 100.
            Assert.Equal(7.00m, JobWarnings.CalculateCanadaPST(100m, true, true, false, 5m, 7m));
        }

        [Fact]
        public void PstBranches()
        {
            // Not PST taxable: nothing, whatever the GST.
            Assert.Equal(0m, JobWarnings.CalculateCanadaPST(100m, true, false, true, 5m, 7m));
            // Compounded but not GST taxable: the base has no GST in it.
            Assert.Equal(7.00m, JobWarnings.CalculateCanadaPST(100m, false, true, true, 5m, 7m));
            // Halves round away from zero: 10.50 at 5 % is 0.525.
            Assert.Equal(0.53m, JobWarnings.CalculateCanadaPST(10.50m, false, true, false, 0m, 5m));
            Assert.Equal(-0.53m, JobWarnings.CalculateCanadaPST(-10.50m, false, true, false, 0m, 5m));
        }

        [Fact]
        public void UseTaxSpreadAddsUpToTheTaxPosted()
        {
            decimal wip, direct, overhead, equipment;
            // The expenses are 600 WIP, 0 direct, 400 overhead and 0 equipment, 1000 in all. The
            // 50 of tax spreads as 600/1000 × 50 = 30 and 400/1000 × 50 = 20.
            Ledger.SpreadUseTaxExpensePosting(50m, 600m, 0m, 400m, 0m, out wip, out direct, out overhead, out equipment);

            Assert.Equal(30m, wip);
            Assert.Equal(0m, direct);
            Assert.Equal(20m, overhead);
            Assert.Equal(0m, equipment);
        }

        [Fact]
        public void UseTaxSpreadRoundingCentGoesToTheFirstNonZeroShare()
        {
            decimal wip, direct, overhead, equipment;

            // Three equal expenses give 3.33 each, 9.99 in total. The missing cent goes to WIP,
            // the first non-zero share, which makes it 3.34.
            Ledger.SpreadUseTaxExpensePosting(10m, 1m, 1m, 1m, 0m, out wip, out direct, out overhead, out equipment);
            Assert.Equal(10m, wip + direct + overhead + equipment);
            Assert.Equal(3.34m, wip);

            // No WIP: the cent goes to the direct share.
            Ledger.SpreadUseTaxExpensePosting(10m, 0m, 1m, 1m, 1m, out wip, out direct, out overhead, out equipment);
            Assert.Equal(10m, wip + direct + overhead + equipment);
            Assert.Equal(3.34m, direct);
        }

        [Fact]
        public void UseTaxSpreadWithNothingToSpreadOver()
        {
            decimal wip, direct, overhead, equipment;

            // Expenses that cancel out leave every share at zero rather than dividing by zero.
            Ledger.SpreadUseTaxExpensePosting(10m, 100m, -100m, 0m, 0m, out wip, out direct, out overhead, out equipment);
            Assert.Equal(0m, wip + direct + overhead + equipment);

            // Zero tax spread over a real expense also leaves every share at zero.
            Ledger.SpreadUseTaxExpensePosting(0m, 100m, 0m, 0m, 0m, out wip, out direct, out overhead, out equipment);
            Assert.Equal(0m, wip);
        }

        [SqlStubFact]
        public void UseTaxOnAnInvoiceWhoseOnlyLineIsSalesTaxIsRefused()
        {
            // A random eight-hex-digit suffix keeps each run's database name unique on the shared
            // server.
            string name = "usetax_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // Use tax payable 2150; the invoice's one line is its sales tax, which takes no use tax.
                            command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([recnum],[shtnme],[acttyp],[dbtcrd]) VALUES (2150, N'Use Tax', 5, 2), (5000, N'Materials', 13, 1)");
                            command.ExecuteNonQuery("INSERT INTO [dbo].[lgtnln] ([recnum],[linnum],[lgract],[dbtamt],[dscrpt]) VALUES (7, 1, 5000, 8.00, N'Sales tax')");
                        }
                        // Column properties are loaded from this company's connection after its
                        // rows are inserted and before posting is attempted.
                        MiddleMan.LoadStaticColumnProperties(connection);
                        // This static setting points use tax payable at account 2150, inserted
                        // above. The finally block resets it to 0 so later tests don't inherit it.
                        LedgerProps.UseTaxPayable = 2150;
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string error;
                            // Record 7 is the ledger transaction whose single sales-tax line was
                            // inserted above. The call reports the refusal by returning false and
                            // filling error, not by throwing.
                            Assert.False(Ledger.PostedUseTax(transaction, 7, 121, Guid.NewGuid().ToString(), 3, 2026, 100m, 5m, 1, out error));
                            Assert.NotEmpty(error);
                        }
                    }
                }
                finally
                {
                    // The static setting is restored and MiddleMan's caches are flushed, so
                    // nothing loaded from this company carries over into other tests once the
                    // database is dropped.
                    LedgerProps.UseTaxPayable = 0;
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
