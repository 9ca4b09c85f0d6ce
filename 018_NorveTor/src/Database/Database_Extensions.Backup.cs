using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace NorveTor.Database
{
    public static partial class Database_Extensions
    {
        /// <summary>
        /// True for an archive company (the IsArchive column of [Security].[GetLoginProperties]).
        /// </summary>
        public static bool IsCompanyAnArchive(this NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteStoredProcedure("[Security].[GetLoginProperties]"))
            {
                bool isArchive = false;
                while (reader.Read())
                {
                    isArchive = reader.GetBoolean(2);
                }
                return isArchive;
            }
        }

        /// <summary>
        /// Removes the record history (the audit copies of the dbo tables) older than
        /// retentionDays; 0 removes all of it.
        /// </summary>
        public static void FlushHistoryTables(this NorveTor.SQL.Database database, int retentionDays)
        {
            database.FlushAuditTables("dbo", retentionDays);
        }

        /// <summary>
        /// Backs up the company into folder as "[company]_yyyy-MM-dd_HHmmss ver [version].zip": the
        /// data backup ([company].bak) and, with includeAttachments, the files of the company
        /// share's Attachments folder under Attachments/ (the form RestoreDataAndAttachments
        /// reads). The .bak is written by the server into a work folder beside the zip, so the
        /// server must be able to write there. Returns the zip's path, or an empty string when the
        /// data could not be backed up; every failure is added to errors, and an attachment that
        /// cannot be read is left out. A backup made for the maker's support (isBackupForSage)
        /// does not count as the company's last backup.
        /// </summary>
        public static string BackupDataAndAttachments(this NorveTor.SQL.Database database, string folder, List<string> errors, bool includeAttachments = true, bool isBackupForSage = false)
        {
            string databaseName = database.DB_NAME();
            DateTime now = DateTime.Now;
            string zipName = string.Format(CultureInfo.InvariantCulture, "{0}_{1:yyyy-MM-dd_HHmmss} ver {2}.zip", databaseName, now, database.GetVersion());
            string zipFile = Path.Combine(folder, zipName);
            string workFolder = Path.Combine(folder, Path.GetFileNameWithoutExtension(zipName) + ".backup");

            try
            {
                Directory.CreateDirectory(workFolder);
                string dataFile = Path.Combine(workFolder, databaseName + ".bak");
                database.Backup(dataFile, string.Format(CultureInfo.InvariantCulture, "{0} backup on {1:yyyy-MM-dd HH:mm:ss}", databaseName, now));

                using (ZipArchive zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(dataFile, databaseName + ".bak");

                    string attachmentsFolder = Path.Combine(GetCompanyUNCShare(database.Server, databaseName), "Attachments");
                    if (includeAttachments && Directory.Exists(attachmentsFolder))
                    {
                        foreach (string file in Directory.GetFiles(attachmentsFolder, "*", SearchOption.AllDirectories))
                        {
                            string entryName = "Attachments/" + file.Substring(attachmentsFolder.Length).TrimStart('\\', '/').Replace('\\', '/');
                            try
                            {
                                zip.CreateEntryFromFile(file, entryName);
                            }
                            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                                errors.Add("The attachment '" + file + "' could not be backed up: " + ex.Message);
                            }
                        }
                    }
                }

                if (!isBackupForSage)
                {
                    database.SetLastBackup(DateTime.UtcNow);
                }

                return zipFile;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                errors.Add(ex.Message);
                if (File.Exists(zipFile))
                {
                    File.Delete(zipFile);
                }
                return string.Empty;
            }
            finally
            {
                if (Directory.Exists(workFolder))
                {
                    Directory.Delete(workFolder, true);
                }
            }
        }
    }
}
