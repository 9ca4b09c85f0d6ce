using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace NorveTor.Database
{
    /// <summary>
    /// Company-database jobs that Database Administration (019) runs: backup with attachments,
    /// closing other connections, re-linking users to logins, and upgrading.
    /// </summary>
    public static partial class Database_Extensions
    {
        /// <summary>
        /// The folder inside a backup zip that holds the company's attachment files.
        /// </summary>
        public const string AttachmentsFolderInBackup = "Attachments";

        /// <summary>
        /// \\[server machine]\[company] for this database.
        /// </summary>
        public static string GetCompanyUNCShare(this NorveTor.SQL.Database database)
        {
            return GetCompanyUNCShare(database.Server, database.Name);
        }

        /// <summary>
        /// Backs the company up into a zip in backupLocation (made when missing): "[company].bak"
        /// from SQL Server, and with includeAttachments the files of the company share's
        /// Attachments folder under "Attachments/" (where RestoreDataAndAttachments puts them
        /// back; a company without that folder has none to keep). The zip is named "[company] [UTC time].zip"; a backup for Sage support carries
        /// "Support" in its name. Returns the zip's path, or an empty string with the reason
        /// added to errors.
        /// </summary>
        public static string BackupDataAndAttachments(this NorveTor.SQL.Database database, string backupLocation, List<string> errors, bool includeAttachments = true, bool isBackupForSage = false)
        {
            string bakFile = null;
            try
            {
                Directory.CreateDirectory(backupLocation);
                string company = database.Name;
                bakFile = Path.Combine(backupLocation, company + ".bak");
                if (File.Exists(bakFile))
                    File.Delete(bakFile);
                database.Backup(bakFile, string.Format(CultureInfo.InvariantCulture, "{0} backup on {1:u}", company, DateTime.UtcNow));

                string zipFile = Path.Combine(backupLocation, string.Format(CultureInfo.InvariantCulture, "{0}{1} {2:yyyy-MM-dd HHmmss}.zip", company, isBackupForSage ? " Support" : "", DateTime.UtcNow));
                using (ZipArchive archive = ZipFile.Open(zipFile, ZipArchiveMode.Create))
                {
                    archive.CreateEntryFromFile(bakFile, company + ".bak", CompressionLevel.Optimal);
                    if (includeAttachments)
                    {
                        string attachments = Path.Combine(database.GetCompanyUNCShare(), AttachmentsFolderInBackup);
                        if (Directory.Exists(attachments))
                        {
                            foreach (string file in Directory.GetFiles(attachments, "*", SearchOption.AllDirectories))
                            {
                                string relative = file.Substring(attachments.Length).TrimStart('\\', '/').Replace('\\', '/');
                                archive.CreateEntryFromFile(file, AttachmentsFolderInBackup + "/" + relative, CompressionLevel.Optimal);
                            }
                        }
                    }
                }
                database.SetLastBackup(DateTime.UtcNow);
                return zipFile;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                errors?.Add(ex.Message);
                return string.Empty;
            }
            finally
            {
                try
                {
                    if (bakFile != null && File.Exists(bakFile))
                        File.Delete(bakFile);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Closes every other connection to the database: open transactions get the given number
        /// of seconds to finish and are then rolled back; the database is then opened to all users
        /// again. True when it worked.
        /// </summary>
        public static bool TerminateUserConnections(NorveTor.SQL.Database database, int secondsToWait)
        {
            try
            {
                using (NorveTor.SQL.Database master = database.Server.GetMasterDatabase())
                using (Connection connection = master.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@name", database.Name);
                    command.SetParameter("@seconds", secondsToWait);
                    command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@name) + N' SET SINGLE_USER WITH ROLLBACK AFTER ' + CAST(@seconds AS nvarchar(10)) + N' SECONDS; '
                           + N'ALTER DATABASE ' + QUOTENAME(@name) + N' SET MULTI_USER;';
EXEC (@sql);");
                }
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Re-links the database's SQL users to the server logins of the same name (after a
        /// restore onto another server the security identifiers differ).
        /// </summary>
        public static void RepairLogins(Connection connection)
        {
            using (Command command = connection.CreateCommand())
            {
                command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'';
SELECT @sql = @sql + N'ALTER USER ' + QUOTENAME([users].[name]) + N' WITH LOGIN = ' + QUOTENAME([logins].[name]) + N'; '
FROM sys.database_principals [users]
JOIN sys.server_principals [logins] ON [logins].[name] = [users].[name] AND [logins].[sid] <> [users].[sid]
WHERE [users].[type] IN ('S', 'U', 'G') AND [users].[principal_id] > 4;
IF (LEN(@sql) > 0) EXEC (@sql);");
            }
        }

        /// <summary>
        /// Upgrades the company database to the version this build requires, with the upgrade
        /// scripts this library carries.
        /// </summary>
        public static NorveTor.SQL.Database.Version Upgrade(this NorveTor.SQL.Database database)
        {
            return database.UpgradeDatabase(typeof(LocalizedVersion).Assembly, "NorveTor.Database.UpgradeScripts", GetRequiredDatabaseVersion());
        }

        /// <summary>
        /// Removes the user's row from the company's user list (usrlst); false, with the server's
        /// message, when it fails. No row is no failure.
        /// </summary>
        public static bool TryDeleteFromUsrLst(this NorveTor.SQL.Database database, string usrnme, out string error)
        {
            try
            {
                using (Connection connection = database.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@usrnme", usrnme);
                    command.ExecuteNonQuery("DELETE FROM [dbo].[usrlst] WHERE [usrnme] = @usrnme");
                }
                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Empties the history (audit) tables of the company's data (schema dbo) of entries older
        /// than the given number of days; 0 empties them.
        /// </summary>
        public static void FlushHistoryTables(this NorveTor.SQL.Database database, int retentionDays)
        {
            database.FlushAuditTables("dbo", retentionDays);
        }
    }
}
