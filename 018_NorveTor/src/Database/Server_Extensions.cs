using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace NorveTor.Database
{
    /// <summary>
    /// Server-level jobs of the product: opening a server and finding its company databases and
    /// shares.
    /// </summary>
    public static partial class Server_Extensions
    {
        /// <summary>
        /// The product's own company databases are marked with this database type.
        /// </summary>
        public const string RalviZoDatabaseType = "RalviZo";

        /// <summary>
        /// The file share on the server that holds the product's data system.
        /// </summary>
        public const string ProductShareName = "RalviZo";

        public static Server CreateServer(string dataSource)
        {
            return new Server(dataSource);
        }

        public static Server CreateServer(string dataSource, Server.Authentication authentication, string userName, string password)
        {
            return new Server(dataSource, authentication, userName, password, Server.Language.ClientDefault);
        }

        public static Server CreateServer(string dataSource, Server.Authentication authentication, string userName, string password, bool blockImpersonation, string impersonatedSQLUser)
        {
            return new Server(dataSource, authentication, userName, password, Server.Language.ClientDefault, blockImpersonation, impersonatedSQLUser);
        }

        /// <summary>
        /// The product's company databases that the current login can use, each opened with the
        /// given connection timeout; a database that cannot be opened is left out.
        /// </summary>
        public static List<DatabaseInfo> EnumerateValidRalviZoDatabases(this Server server, int timeoutInSeconds)
        {
            var result = new List<DatabaseInfo>();
            foreach (string databaseName in server.EnumerateNonSystemDatabasesForCurrentLogin())
            {
                var info = ReadDatabaseInfo(server, databaseName, timeoutInSeconds);
                if (info != null)
                    result.Add(info);
            }
            return result;
        }

        /// <summary>
        /// As EnumerateValidRalviZoDatabases(timeout); the list is always read from the server.
        /// </summary>
        public static List<DatabaseInfo> EnumerateValidRalviZoDatabases(this Server server, bool skipCompanyCache, int timeoutInSeconds)
        {
            return server.EnumerateValidRalviZoDatabases(timeoutInSeconds);
        }

        /// <summary>
        /// The company's information, or null when it is not a company database the login can use.
        /// </summary>
        public static DatabaseInfo IsValidRalviZoDatabases(Server server, string databaseName)
        {
            return ReadDatabaseInfo(server, databaseName, 15);
        }

        /// <summary>
        /// \\[server machine]\RalviZo.
        /// </summary>
        public static string GetProductShare(this Server server)
        {
            return string.Format(@"\\{0}\{1}", server.GetMachineName(), ProductShareName);
        }

        private static DatabaseInfo ReadDatabaseInfo(Server server, string databaseName, int timeoutInSeconds)
        {
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            {
                try
                {
                    using (Connection connection = database.CreateConnection(timeoutInSeconds))
                    {
                        if (connection.GetDatabaseType() != RalviZoDatabaseType)
                            return null;

                        using (Command command = connection.CreateCommand())
                        using (Reader reader = command.ExecuteStoredProcedure("[Security].[GetLoginProperties]"))
                        {
                            DatabaseInfo info = null;
                            while (reader.Read())
                            {
                                info = new DatabaseInfo();
                                info.DatabaseName = reader.GetString(0);
                                info.Edition = (LocalizedVersion)reader.GetInt32(1);
                                info.IsArchive = reader.GetBoolean(2);
                                info.IsCurrentUserAdmin = reader.GetBoolean(3);
                                info.Version = NorveTor.SQL.Database.Version.Parse(reader.GetString(4));
                                info.LastBackup = reader.GetDateTime_Nullable(5);
                                info.LastMaintenance = reader.GetDateTime_Nullable(6);
                            }
                            return info;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Restores a company from a backup made by BackupDataAndAttachments: a zip holding the
        /// data backup (a .bak file) and the company's attachment files under Attachments/. The
        /// database is restored as databaseName, over one of that name, its files moved to the
        /// server's default data and log folders. With includeAttachments the files go to the
        /// company share's Attachments folder; with upgradeToLatestVersion the database is then
        /// upgraded to this build's version. A failure is added to errors. The .bak is unpacked
        /// beside the zip, so the server must be able to read that folder.
        /// </summary>
        public static void RestoreDataAndAttachments(this Server server, string databaseName, string backupFile, bool includeAttachments, bool upgradeToLatestVersion, List<string> errors)
        {
            string workFolder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(backupFile)), Path.GetFileNameWithoutExtension(backupFile) + ".restore");
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(backupFile))
                {
                    ZipArchiveEntry dataEntry = zip.Entries.FirstOrDefault(e => e.FullName.EndsWith(".bak", StringComparison.OrdinalIgnoreCase));
                    if (dataEntry == null)
                    {
                        errors.Add("The file '" + backupFile + "' holds no company data backup.");
                        return;
                    }
                    Directory.CreateDirectory(workFolder);
                    string dataFile = Path.Combine(workFolder, dataEntry.Name);
                    dataEntry.ExtractToFile(dataFile, true);
                    RestoreDatabase(server, databaseName, dataFile);

                    if (includeAttachments)
                    {
                        string attachmentsFolder = Path.Combine(Database_Extensions.GetCompanyUNCShare(server, databaseName), "Attachments");
                        foreach (ZipArchiveEntry entry in zip.Entries.Where(e => e.Name.Length > 0 && e.FullName.Replace('\\', '/').StartsWith("Attachments/", StringComparison.OrdinalIgnoreCase)))
                        {
                            string target = Path.Combine(attachmentsFolder, entry.FullName.Replace('\\', '/').Substring("Attachments/".Length).Replace('/', Path.DirectorySeparatorChar));
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            entry.ExtractToFile(target, true);
                        }
                    }
                }

                if (upgradeToLatestVersion)
                {
                    using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
                    {
                        database.UpgradeDatabase(typeof(LocalizedVersion).Assembly, "NorveTor.Database.UpgradeScripts", Database_Extensions.GetRequiredDatabaseVersion());
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                errors.Add(ex.Message);
            }
            finally
            {
                if (Directory.Exists(workFolder))
                    Directory.Delete(workFolder, true);
            }
        }

        /// <summary>
        /// RESTORE DATABASE of dataFile as databaseName, replacing a database of that name (its
        /// users are put out first), with each file of the backup moved under the new name.
        /// </summary>
        private static void RestoreDatabase(Server server, string databaseName, string dataFile)
        {
            string dataFolder = server.DetermineDefaultDataFileLocation();
            string logFolder = server.DetermineDefaultLogFileLocation();
            bool exists = server.DoesDatabaseExist(databaseName);
            using (NorveTor.SQL.Database master = server.GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("fileName", dataFile);
                var files = new List<KeyValuePair<string, bool>>();
                using (Reader reader = command.ExecuteQuery("RESTORE FILELISTONLY FROM DISK = @fileName"))
                {
                    // Columns 0 and 2: LogicalName and Type (D data, L log).
                    while (reader.Read())
                        files.Add(new KeyValuePair<string, bool>(reader.GetString(0), reader.GetString(2) == "L"));
                }

                string statement = string.Format(CultureInfo.InvariantCulture, "RESTORE DATABASE [{0}] FROM DISK = @fileName WITH REPLACE", databaseName.EscapeBrackets());
                for (int i = 0; i < files.Count; i++)
                {
                    string physicalName = files[i].Value
                        ? string.Format(CultureInfo.InvariantCulture, @"{0}\{1}_log{2}.ldf", logFolder, databaseName, i == files.Count - 1 ? "" : "_" + i)
                        : string.Format(CultureInfo.InvariantCulture, @"{0}\{1}{2}", dataFolder, databaseName, i == 0 ? ".mdf" : "_" + i + ".ndf");
                    command.SetParameter("logical" + i, files[i].Key);
                    command.SetParameter("physical" + i, physicalName);
                    statement += string.Format(CultureInfo.InvariantCulture, ", MOVE @logical{0} TO @physical{0}", i);
                }

                if (exists)
                    command.ExecuteNonQuery(string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE", databaseName.EscapeBrackets()));
                command.ExecuteNonQuery(statement);
            }
        }
    }
}
