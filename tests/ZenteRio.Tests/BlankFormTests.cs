/*
 * Each test gets a new company database and a temporary folder, runs a QueryManager report on it,
 * and reads back the files the report writes. OnCompany controls the whole lifecycle. It creates
 * the database, loads column properties and sets the US date format, then builds the manager. It
 * passes the open connection, the manager and the output base path to the test body, and drops the
 * database and folder in its finally block. The test bodies seed rows through that same connection
 * before they call a Run method.
 */
using System;
using System.IO;
using System.Linq;
using NorveTor.SQL;
using Xunit;
using ZalriRix.ZenteRio;
using Data.Tests;

namespace ZenteRio.Tests
{
    /// <summary>
    /// The report runs on a company made with the project's scripts on the SQL Server stand-in: the
    /// blank form's company row read from cmpany and written as the CMP record of a readable AUF
    /// file next to the encrypted one, and a health coverage run with no full-time employee.
    /// </summary>
    public class BlankFormTests
    {
        /// <summary>
        /// Makes a company, runs the report through a QueryManager writing to a temporary folder,
        /// and drops the company again.
        /// </summary>
        private static void OnCompany(Action<Connection, QueryManager, string> run)
        {
            // The random eight-hex suffix keeps each company's database and folder name unique, so
            // runs never share a database.
            string name = "zenterio_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    // Both using blocks end before the finally block, so this database and its
                    // connection are disposed before the DROP DATABASE runs.
                    using (var database = NorveTor.Database.Server_Extensions.CreateNewRalviZoDatabase(server, name, false, NorveTor.Database.LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    {
                        ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties(connection);
                        // The dates passed to QueryManager below are MM/dd/yyyy strings, which
                        // match the US format set here.
                        ZalriRix.DateUtilities.MBDate.SetDateFormat("US");
                        // The output path has no extension; the tests append .aef and .auf to it.
                        var manager = new QueryManager(database, "01/01/2024", "12/31/2024", 2024, 0, 0, Path.Combine(folder, "report"));
                        manager.Key = "0123456789ABCDEF0123456789ABCDEF";
                        // The tests read the .auf file line by line, so readable output is
                        // switched on here.
                        manager.IncludeReadableOutput = true;
                        run(connection, manager, Path.Combine(folder, "report"));
                    }
                }
                finally
                {
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                    Directory.Delete(folder, true);
                }
            }
        }

        [SqlStubFact]
        public void BlankFormWritesTheCompanyRecord()
        {
            OnCompany((connection, manager, output) =>
            {
                string[] columns = { "cmpnme", "cmpad1", "cmpad2", "ctynme", "state_", "zipcde", "phnnum", "faxnum", "e_mail" };
                string[] values = { "Acme Builders", "1 Main St", "Suite 2", "Springfield", "IL", "62701", "217-555-0100", "217-555-0101", "office@acme.test" };
                using (var command = connection.CreateCommand())
                {
                    for (int i = 0; i < columns.Length; i++)
                        command.SetParameter(columns[i], values[i]);
                    // This UPDATE has no WHERE clause, so every cmpany row takes these values,
                    // whichever row the report reads.
                    command.ExecuteNonQuery("UPDATE [dbo].[cmpany] SET " + string.Join(",", columns.Select(c => "[" + c + "] = @" + c)));
                }
                // The EIN comes from the manager, not the database, and appears as field 20 of the
                // CMP record.
                manager.CompanyID = "12-3456789";
                manager.RunBlankForm(connection);

                Assert.True(manager.HasRecords);
                Assert.True(File.Exists(output + ".aef"));
                string[] lines = File.ReadAllLines(output + ".auf");
                // Single fails unless exactly one CMP line exists. Field 0 is the CMP tag, so the
                // data fields start at index 1.
                string[] cmp = lines.Single(l => l.StartsWith("CMP\t")).Split('\t');
                Assert.Equal("Acme Builders", cmp[1]);      // Name
                Assert.Equal("1 Main St", cmp[3]);          // Address1
                Assert.Equal("Suite 2", cmp[4]);            // Address2
                Assert.Equal("Springfield", cmp[5]);        // City
                Assert.Equal("IL", cmp[6]);                 // State
                Assert.Equal("62701", cmp[9]);              // ZIPCode
                // Country is not among the updated columns, so the report fills it in by itself.
                Assert.Equal("United States", cmp[10]);     // Country
                Assert.Equal("217-555-0100", cmp[16]);      // PhoneNumber
                Assert.Equal("217-555-0101", cmp[18]);      // FaxNumber
                Assert.Equal("12-3456789", cmp[20]);        // EIN
                // The company has no employ rows, so the employee count is zero.
                Assert.Equal("0", cmp[28]);                 // NumberOfEmployees
                Assert.Equal("office@acme.test", cmp[30]);  // EmailAddress
            });
        }

        [SqlStubFact]
        public void HealthCoverageRunWithNoFullTimeEmployeeClosesItsFile()
        {
            OnCompany((connection, manager, output) =>
            {
                // Employee 7 has one acaemp row for 2024 with wrksts 2. The run then finds nothing
                // to report, as HasRecords shows below.
                using (var command = connection.CreateCommand())
                    command.ExecuteNonQuery("INSERT INTO [dbo].[employ] ([recnum],[lstnme],[fullst]) VALUES (7, N'Lane', N'Lane, Ann');"
                        + " INSERT INTO [dbo].[acaemp] ([recnum],[calyer],[calmnt],[wrksts]) VALUES (7, 2024, N'1', 2)");

                manager.RunACAReport(connection, string.Empty);

                Assert.False(manager.HasRecords);
                string[] lines = File.ReadAllLines(output + ".auf");
                Assert.Equal(2, lines.Length);              // the header alone: VER and DAT
                Assert.StartsWith("VER", lines[0]);
                Assert.StartsWith("DAT", lines[1]);
            });
        }
    }
}
