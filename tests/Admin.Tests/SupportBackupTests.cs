/*
 * Runs the support-backup sequence end to end against the stub SQL server. A fresh company gets
 * one employee row that is inserted and then renamed, is backed up, and that backup is restored
 * under a second name and then deleted. The copy runs the scrub script and is backed up again with
 * the last flag set, then dropped. The test then checks the copy's rows, that the folder holds
 * only the support file, and that the original company's audit history still has the real name;
 * finally removes both databases and the temp folder whatever failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DatabaseAdministration.BackupRestore_Tab;

namespace Admin.Tests
{
    /// <summary>
    /// Database Administration's Create Sage Support Backup, in the steps its panel takes: the company is backed up and
    /// restored as a copy, the copy scrubbed with the panel's script, backed up as the support backup and dropped.
    /// </summary>
    public class SupportBackupTests
    {
        [SqlStubFact]
        public void SupportBackupLeavesItsFileFromAScrubbedCopy()
        {
            // The random eight-hex suffix keeps runs from colliding, and the copy's name is the
            // one the file-name assertion below expects as a prefix.
            string name = "support_" + Guid.NewGuid().ToString("N").Substring(0, 8), copy = name + "_BackupForSage";
            string folder = Path.Combine(Path.GetTempPath(), name);
            // The script is read by reflection from the panel's private static field, so the test
            // runs exactly the text the panel runs; if the field is renamed, GetField returns null
            // and this line throws.
            string script = (string)typeof(BackupRestore).GetField("ScrubPersonalInfoFromBackupForSageScript", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                try
                {
                    var errors = new List<string>();
                    string backup;
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates))
                    {
                        using (var connection = database.CreateConnection())
                        using (var command = connection.CreateCommand())
                        {
                            command.ExecuteNonQuery("INSERT INTO [dbo].[employ] ([recnum],[lstnme],[fstnme],[socsec]) VALUES (7, N'Lane', N'Ann', N'123-45-6789')");
                            command.ExecuteNonQuery("UPDATE [dbo].[employ] SET [lstnme] = N'Lake' WHERE [recnum] = 7");
                        }
                        // The path of this first backup, made with the last flag false, is kept
                        // only so the copy can be restored from it.
                        backup = database.BackupDataAndAttachments(folder, errors, false, false);
                    }
                    server.RestoreDataAndAttachments(copy, backup, false, false, errors);
                    // Deleting the intermediate backup is what lets the later check expect the
                    // support file to be the only file in the folder.
                    File.Delete(backup);

                    string support;
                    using (var database = server.GetDatabase(copy))
                    {
                        database.ExecuteScript(script);
                        // The same call with the last flag true produces the support backup, whose
                        // name is checked below to start with the copy's name and " Support ".
                        support = database.BackupDataAndAttachments(folder, errors, false, true);
                        using (var connection = database.CreateConnection())
                        using (var command = connection.CreateCommand())
                        {
                            Assert.Equal("Employee|", command.ExecuteScalar("SELECT [lstnme] + N'|' + [socsec] FROM [dbo].[employ]"));
                            // The history of the insert and the update holds the scrubbed name and no number either.
                            Assert.Equal(3, command.ExecuteScalar("SELECT COUNT(*) FROM [dbo_Audit].[employ] WHERE [lstnme] = N'Employee' AND [socsec] IS NULL"));
                            Assert.Equal(3, command.ExecuteScalar("SELECT COUNT(*) FROM [dbo_Audit].[employ]"));
                        }
                    }
                    server.DropCompanyDatabase(copy);

                    // Errors from both backups and the restore go into one list, so an empty list
                    // covers every step.
                    Assert.Empty(errors);
                    Assert.Equal(new[] { support }, Directory.GetFiles(folder));
                    Assert.StartsWith(copy + " Support ", Path.GetFileName(support));
                    // The original company is reopened to show the scrub touched only the copy:
                    // its update audit row ('AU') still holds the renamed value.
                    using (var database = server.GetDatabase(name))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                        Assert.Equal("Lake", command.ExecuteScalar("SELECT [lstnme] FROM [dbo_Audit].[employ] WHERE [_Action] = N'AU'"));
                }
                finally
                {
                    // DoesDatabaseExist guards each drop because a failure may come before either
                    // database exists, or after the copy was already dropped.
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
