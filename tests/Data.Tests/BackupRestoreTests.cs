/*
 * Round-trips a new company through a backup zip and a restore under a second name on the SQL stub
 * server. The test inserts an account row and backs up data and attachments to a temp folder. It
 * checks that the zip holds only the .bak file and that no loose .bak is left, then restores the
 * zip as a copy. It reads the row, a dbprps value and the schema version back from the copy, then
 * runs the corruption check on the copy and on a name that doesn't exist. The finally block drops
 * both databases and deletes the folder, whatever step failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;

namespace Data.Tests
{
    /// <summary>
    /// A company backed up as Database Administration backs one up (018's BackupDataAndAttachments
    /// through 043's Database.Backup) and restored from that zip under another name.
    /// </summary>
    public class BackupRestoreTests
    {
        [SqlStubFact]
        public void BackupZipRestoresAsANewCompanyHoldingTheRow()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Both names share one suffix, so the finally block can find and drop each of them.
            string name = "backup_" + suffix, copy = "restored_" + suffix;
            string folder = Path.Combine(Path.GetTempPath(), "BackupRestoreTests-" + suffix);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    server.PrepareForSMB();
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, true, LocalizedVersion.UnitedStates))
                    {
                        using (var connection = database.CreateConnection())
                        using (var command = connection.CreateCommand())
                        {
                            command.SetParameter("recnum", 1000);
                            command.SetParameter("lngnme", "Cash in bank");
                            command.ExecuteNonQuery("INSERT INTO lgract (recnum, shtnme, lngnme, acttyp, dbtcrd) VALUES (@recnum, 'Cash', @lngnme, 1, 1)");
                        }
                        var errors = new List<string>();
                        string zip = database.BackupDataAndAttachments(folder, errors);
                        // If no zip was produced, the errors collected during the backup become
                        // the failure message.
                        Assert.True(File.Exists(zip), string.Join("; ", errors));
                        using (var archive = ZipFile.OpenRead(zip))
                            Assert.Equal(new[] { name + ".bak" }, archive.Entries.Select(e => e.FullName));
                        // Only the zip may remain; the intermediate .bak must be gone from the
                        // folder.
                        Assert.False(File.Exists(Path.Combine(folder, name + ".bak")));
                        Assert.NotNull(database.GetLastBackup());

                        // The same errors list is passed again, so the Empty check below also
                        // proves the backup added no errors.
                        server.RestoreDataAndAttachments(copy, zip, true, false, errors);
                        Assert.Empty(errors);
                    }
                    using (var restored = server.GetDatabase(copy))
                    using (var connection = restored.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        Assert.Equal("Cash in bank", command.ExecuteScalar("SELECT lngnme FROM lgract WHERE recnum = 1000"));
                        Assert.Equal(1, command.ExecuteScalar("SELECT prdedt FROM dbprps"));
                        // The restored copy must already be at the version this build requires.
                        Assert.Equal(Database_Extensions.GetRequiredDatabaseVersion(), restored.GetVersion());
                    }
                    // The nightly check finds the restored company clean, and one that is gone unchecked.
                    Assert.Equal(0, server.DoesDatabaseHaveCorruption(copy, out string clean));
                    Assert.Equal("", clean);
                    // A missing database gives a non-zero result and a message rather than an
                    // exception.
                    Assert.NotEqual(0, server.DoesDatabaseHaveCorruption("missing_" + suffix, out string missing));
                    Assert.Contains("Could not find database", missing);
                }
                finally
                {
                    // Each drop is guarded because a failure can happen before either database
                    // exists.
                    foreach (string database in new[] { name, copy })
                        if (server.DoesDatabaseExist(database))
                            server.DropDatabase(database);
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            }
        }
    }
}
