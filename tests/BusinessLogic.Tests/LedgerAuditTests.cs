using System;
using System.IO;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Data.Tests;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.PathUtilities;

namespace BusinessLogic.Tests
{
    /// <summary>
    /// 1-7 Audit Books (Ledger.Lgr_Aud_Bks), a repair and then an audit, on a company made with the project's
    /// scripts, as the fiscal-year archive runs it.
    /// </summary>
    [Collection("LedgerProps")]
    public class LedgerAuditTests
    {
        [SqlStubFact]
        public void PriorYearIncomeReachesRetainedEarningsAndEachLargeAdjustmentIsListedOnce()
        {
            OnCompany(connection =>
            {
                using (var command = connection.CreateCommand())
                {
                    // Fiscal year 2026 (2025 its prior-year period 0); retained earnings 3900, which opens with last
                    // year's sales of 250, numbered after the sales account 3800.
                    command.ExecuteNonQuery("UPDATE [dbo].[lgrset] SET [fscyrd] = '2026-01-01', [ar_ern] = 3900");
                    command.ExecuteNonQuery("UPDATE [dbo].[prdsts] SET [postyr] = CASE WHEN [actprd] = 0 THEN 2025 ELSE 2026 END");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([recnum],[shtnme],[acttyp],[dbtcrd]) VALUES (1000, N'Cash', 1, 1), (3800, N'Sales', 11, 2), (5000, N'Wages', 13, 1)");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[lgract] ([recnum],[shtnme],[acttyp],[dbtcrd],[begbal]) VALUES (3900, N'Retained Earnings', 9, 2, 250)");
                    // Records 1 to 3: last year's sales of 250; a draw on retained earnings; a payroll check with two
                    // adjustments above its first line.
                    foreach (string header in new[] { "N'S', 2025, 0, 2, '2025-12-31'", "N'D', 2026, 3, 2, '2026-03-20'", "N'P', 2026, 3, 16, '2026-03-31'" })
                        command.ExecuteNonQuery("INSERT INTO [dbo].[lgrtrn] ([trnnum],[postyr],[actprd],[srcnum],[trndte],[status]) VALUES (" + header + ", 1)");
                    command.ExecuteNonQuery("INSERT INTO [dbo].[lgtnln] ([recnum],[linnum],[lgract],[dbtamt],[crdamt],[dscrpt]) VALUES (1, 1, 1000, 250, 0, N'Cash in'), (1, 2, 3800, 0, 250, N'Sale'), " +
                        "(2, 1, 3900, 40, 0, N'Draw'), (2, 2, 1000, 0, 40, N'Cash out'), (3, 1, 5000, 100, 0, N'Wages'), (3, 2, 5000, 500, 0, N'Adjustment'), (3, 3, 5000, 600, 0, N'Adjustment'), (3, 4, 1000, 0, 1200, N'Cash out')");
                }
                MiddleMan.LoadStaticColumnProperties(connection);
                decimal[] accounts = new decimal[26];
                string fiscalYearEnd = "";
                int period = 0;
                LedgerSetup.GetLedgerSetUp(connection, ref accounts, ref fiscalYearEnd, ref period);
                Control label1 = new Label(), label2 = new Label();

                // The repair keeps the carried sales in retained earnings' opening balance; the audit then finds
                // only the payroll check, listed once.
                Ledger.Lgr_Aud_Bks(connection, ref label1, ref label2, true);
                Assert.Equal("250.00", MiddleMan.GetField(connection, "lgract", "begbal", "3900", "recnum"));
                string report;
                Assert.Equal(1, Ledger.Lgr_Aud_Bks(connection, ref label1, ref label2, false, out report));
                Assert.Single(File.ReadAllLines(report), line => line.Contains("Record:"));
            });
        }

        [SqlStubFact]
        public void AnAuditThatTheDatabaseStopsThrowsInsteadOfReportingNoErrors()
        {
            OnCompany(connection =>
            {
                using (var command = connection.CreateCommand())
                {
                    command.ExecuteNonQuery("UPDATE [dbo].[prdsts] SET [postyr] = 2026");
                    // The ledger transaction lines can't be read.
                    command.ExecuteNonQuery("DROP TABLE [dbo].[lgtnln]");
                }
                MiddleMan.LoadStaticColumnProperties(connection);
                Control label1 = new Label(), label2 = new Label();
                string report;
                Assert.Throws<SQLException>(() => Ledger.Lgr_Aud_Bks(connection, ref label1, ref label2, false, out report));
            });
        }

        /// <summary>
        /// Makes a company with the project's scripts and a share folder for its report, runs the
        /// test on a connection to it, and drops both again.
        /// </summary>
        private static void OnCompany(Action<Connection> test)
        {
            string name = "lgraudit_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string share = Path.Combine(Path.GetTempPath(), name);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        PathHelper.CompanyShareName = Directory.CreateDirectory(share).FullName;
                        test(connection);
                    }
                }
                finally
                {
                    PathHelper.CompanyShareName = string.Empty;
                    MiddleMan.FlushCaches();
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                    if (Directory.Exists(share))
                        Directory.Delete(share, true);
                }
            }
        }
    }
}
