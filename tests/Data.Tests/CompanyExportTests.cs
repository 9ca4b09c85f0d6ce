/*
 * Checks what a freshly created company reports before any backup or maintenance, and that an
 * insert script written for a table can rebuild its rows exactly. WithNewCompany creates a
 * uniquely named company on the SQL stub server, hands it to the test and drops it in a finally
 * block. Each test body therefore sees only a live Database and never has to clean up.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;

namespace Data.Tests
{
    /// <summary>
    /// A new company's records as Database Administration reads them: last backup and maintenance
    /// before any were made, and a table written out as an insert script (043's CreateInsertScript)
    /// and run back in.
    /// </summary>
    public class CompanyExportTests
    {
        [SqlStubFact]
        public void NewCompanyHasNoBackupOrMaintenanceYet()
        {
            WithNewCompany(database =>
            {
                Assert.Null(database.GetLastBackup());
                Assert.Null(database.GetLastMaintenance());
            });
        }

        [SqlStubFact]
        public void InsertScriptRestoresTheRowsAsTheyWere()
        {
            // The script goes to a temp file, which the outer finally deletes even if creating the
            // company throws.
            string script = Path.GetTempFileName();
            try
            {
                WithNewCompany(database =>
                {
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        // The row holds a decimal with two fractional digits and a datetime with
                        // milliseconds, both of which the script must reproduce exactly.
                        command.ExecuteNonQuery("INSERT INTO [Common].[PerformanceMetric] ([Machine], [Test], [Measured], [Recorded]) VALUES (N'PC1', N'Open', 1.25, '2026-03-04T05:06:07.123')");
                        database.CreateInsertScript(new Database.Object("Common", "PerformanceMetric"), script);
                        command.ExecuteNonQuery("DELETE FROM [Common].[PerformanceMetric]");
                        // The script is split on lines holding only GO, the batch separator,
                        // because the server does not accept GO as SQL. Empty pieces are dropped
                        // before each batch is run.
                        foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
                            command.ExecuteNonQuery(batch);
                        using (var reader = command.ExecuteQuery("SELECT [Measured], [Recorded] FROM [Common].[PerformanceMetric]"))
                        {
                            Assert.True(reader.Read());
                            Assert.Equal(1.25m, Convert.ToDecimal(reader.Get(0)));
                            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7, 123), Convert.ToDateTime(reader.Get(1)));
                            // Exactly one row came back, so the delete removed the original and
                            // the script inserted one.
                            Assert.False(reader.Read());
                        }
                    }
                });
            }
            finally
            {
                File.Delete(script);
            }
        }

        private static void WithNewCompany(Action<Database> test)
        {
            // A random suffix keeps the company name unique for each run.
            string name = "export_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    server.PrepareForSMB();
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates))
                        test(database);
                }
                finally
                {
                    // The drop is guarded because creation may have failed before the database
                    // existed.
                    if (server.DoesDatabaseExist(name))
                        server.DropDatabase(name);
                }
            }
        }
    }
}
