/*
 * Runs the payroll archive from start to finish against a SQL server reached through SqlStub. The
 * test creates a new company database, seeds one payroll year, asks ArchivePayroll which year to
 * archive, and archives that year using a throwaway form, label and progress bar. Both databases
 * are then checked: the archive keeps the year's rows, and the live company starts the next year
 * empty. Program.ConnectedServer and DatabaseManager.DefaultBackupLocation are static state. The
 * test sets them before the work and clears them in the finally block, which also drops both
 * databases and the backup folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DatabaseAdministration;
using ZalriRix.DatabaseAdministration.Archive_Tab;
using ZalriRix.DatabaseAdministration.Common;

namespace Admin.Tests
{
    /// <summary>
    /// Database Administration's Archive Oldest Payroll Year (ArchivePayroll, as the Archive panel
    /// runs it) on a company made with the project's scripts.
    /// </summary>
    public class ArchivePayrollTests
    {
        [SqlStubFact]
        public void ArchivingThePayrollYearMovesItIntoTheArchiveRestoredFromItsBackup()
        {
            // Eight hex digits of a new GUID keep each run's database and backup folder apart,
            // e.g. archpay_i30_1a2b3c4d; the archive database takes the same name plus _archive.
            string name = "archpay_i30_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string backups = Path.Combine(Path.GetTempPath(), name);
            ApplicationInfo.SetProductionEditionFromRegistry(); // as Main's load does
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                Program.ConnectedServer = server;
                // Backups are written to a folder under the temp path named after the database,
                // and the finally block deletes that folder.
                DatabaseManager.DefaultBackupLocation = backups;
                try
                {
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        // Payroll year 2025 with one employee who quit and a posted check.
                        command.ExecuteNonQuery("UPDATE [dbo].[dbprps] SET [pryear] = 2025");
                        // recnum 7 links the payrec row below to this employee, and the later
                        // asserts count rows by that number in both databases.
                        command.ExecuteNonQuery("INSERT INTO [dbo].[employ] ([recnum],[lstnme],[status],[inactv]) VALUES (7, N'Lane', 3, 1)");
                        command.ExecuteNonQuery("INSERT INTO [dbo].[payrec] ([empnum],[chkdte],[status],[grspay]) VALUES (7, '2025-06-30', 3, 1500)");
                    }

                    int year;
                    bool hasSnapShots;
                    using (var database = server.GetDatabase(name))
                    using (var connection = database.CreateConnection())
                        year = ArchivePayroll.DetermineArchiveYear(connection, out hasSnapShots);
                    Assert.Equal(2025, year);
                    Assert.False(hasSnapShots);

                    int removed, inactivated;
                    string failureMessage;
                    // A single removal rule for employees who quit, so removed should count only
                    // the one seeded employee.
                    var removals = new List<EmployeeRemoval> { new EmployeeRemoval(EmployeeRemoval.EmployeeStatus.Quit, false, true) };
                    ArchivePayroll.Result result;
                    // Archive reports progress through the form, label and progress bar it is
                    // given; fresh ones are made here, and the form is disposed as soon as Archive
                    // returns.
                    using (var form = new Form())
                        result = ArchivePayroll.Archive(name, name + "_archive", year, hasSnapShots, removals, false, out removed, out inactivated,
                            new Label(), new ProgressBar(), form, out failureMessage);

                    // The year is closed, the company backed up and the archive restored from that backup;
                    // the archive keeps the year, the live company moves on without it and removes the
                    // employee who quit, whose payroll went with it.
                    Assert.True(ArchivePayroll.Result.Success == result, result + ": " + failureMessage);
                    Assert.Equal(1, removed);
                    using (var database = server.GetDatabase(name + "_archive"))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        // pryear and isarch are joined as text, so one assertion checks both that
                        // the archive kept year 2025 and that it is flagged with isarch 1.
                        Assert.Equal("2025 1", command.ExecuteScalar("SELECT CAST([pryear] AS nvarchar(10)) + N' ' + CAST([isarch] AS nvarchar(10)) FROM [dbo].[dbprps]"));
                        Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo].[payrec] WHERE [empnum] = 7")));
                        Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo].[employ] WHERE [recnum] = 7")));
                        // The dbo_SnapShot copy of employ stays empty, in line with
                        // DetermineArchiveYear reporting no snapshots.
                        Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo_SnapShot].[employ]")));
                    }
                    using (var database = server.GetDatabase(name))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        Assert.Equal(2026, Convert.ToInt32(command.ExecuteScalar("SELECT [pryear] FROM [dbo].[dbprps]")));
                        // The live company records the archive database's name in cmpany.payarc.
                        Assert.Equal(name + "_archive", command.ExecuteScalar("SELECT [payarc] FROM [dbo].[cmpany]"));
                        Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo].[payrec]")));
                        Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo].[employ]")));
                        Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo_SnapShot].[employ]")));
                    }
                }
                finally
                {
                    // The static server and caches set by the run are cleared before the drops;
                    // SQL Server refuses to drop a database that still has open connections.
                    DatabaseManager.CloseCommunicationWithDatabase();
                    Program.ConnectedServer = null;
                    ZalriRix.DataAccess.MiddleMan.FlushCaches();
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("DROP DATABASE [" + name + "]");
                        // The archive may be missing if Archive failed early, so it is dropped
                        // only when present.
                        if (server.DoesDatabaseExist(name + "_archive"))
                            command.ExecuteNonQuery("DROP DATABASE [" + name + "_archive]");
                    }
                    if (Directory.Exists(backups))
                        Directory.Delete(backups, true);
                }
            }
        }
    }
}
