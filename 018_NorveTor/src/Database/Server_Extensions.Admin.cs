using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;

namespace NorveTor.Database
{
    /// <summary>
    /// Server-level company jobs that Database Administration (019) runs: listing the company
    /// databases, dropping a company, and reading a company backup.
    /// </summary>
    public static partial class Server_Extensions
    {
        /// <summary>
        /// The name of the product's sample company database.
        /// </summary>
        public const string SampleCompanyName = "Sample Company";

        /// <summary>
        /// The names of the databases on the server that are the product's company databases
        /// (database type RalviZo), whatever the login may do in them.
        /// </summary>
        public static List<string> EnumerateRalviZoDatabase(this Server server)
        {
            var result = new List<string>();
            foreach (string databaseName in server.EnumerateNonSystemDatabases())
            {
                try
                {
                    using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
                    using (Connection connection = database.CreateConnection())
                    {
                        if (connection.GetDatabaseType() == RalviZoDatabaseType)
                            result.Add(databaseName);
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// The information of every company database on the server that can be read, archives included.
        /// </summary>
        public static List<DatabaseInfo> EnumerateAllValidRalviZoDatabases(this Server server)
        {
            var result = new List<DatabaseInfo>();
            foreach (string databaseName in server.EnumerateRalviZoDatabase())
            {
                var info = ReadDatabaseInfo(server, databaseName, 15);
                if (info != null)
                    result.Add(info);
            }
            return result;
        }

        /// <summary>
        /// True when the sample company database is on the server.
        /// </summary>
        public static bool DoesSampleCompanyExist(Server server)
        {
            return server.DoesDatabaseExist(SampleCompanyName);
        }

        /// <summary>
        /// Drops a company database, closing other connections first. Only the product's company
        /// databases are dropped; any other database name is refused. The company's user names
        /// (removeUserNamesFromDB) are rows of its usrlst table, so they go with the database.
        /// </summary>
        public static void DropCompanyDatabase(this Server server, string databaseName, bool removeUserNamesFromDB = false)
        {
            if (!server.EnumerateRalviZoDatabase().Contains(databaseName, StringComparer.OrdinalIgnoreCase))
                throw new ArgumentException(string.Format("“{0}” is not a company database on this server.", databaseName), nameof(databaseName));

            server.DropDatabase(databaseName, true);
        }

        /// <summary>
        /// The company a backup zip (as BackupDataAndAttachments writes it) holds: the name of its
        /// .bak entry without the extension. Empty when the file is not such a backup.
        /// </summary>
        public static string GetCompanyNameFromZipFile(string zipFile)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zipFile))
                {
                    ZipArchiveEntry bak = archive.Entries.FirstOrDefault(e => e.FullName == e.Name && e.Name.EndsWith(".bak", StringComparison.OrdinalIgnoreCase));
                    return bak == null ? string.Empty : Path.GetFileNameWithoutExtension(bak.Name);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return string.Empty;
            }
        }

        // The programs read the company list from the server each time (EnumerateValidRalviZoDatabases
        // keeps no per-login cache), so there is no cached list to add to or delete.
        public static void AddCompanyToCache(Server server, string login, string companyName) { }
        public static void DeleteCompanyListCache(this Server server, string login) { }

        /// <summary>
        /// Upgrades every company database on the server to the version this build requires.
        /// </summary>
        public static void UpgradeAllRalviZoDatabases(this Server server)
        {
            UpgradeCompanies(server, server.EnumerateAllValidRalviZoDatabases());
        }

        /// <summary>
        /// As UpgradeAllRalviZoDatabases, leaving archives as they are.
        /// </summary>
        public static void UpgradeAllRalviZoDatabases_ExcludeArchives(this Server server)
        {
            UpgradeCompanies(server, server.EnumerateAllValidRalviZoDatabases().Where(x => !x.IsArchive));
        }

        private static void UpgradeCompanies(Server server, IEnumerable<DatabaseInfo> companies)
        {
            foreach (DatabaseInfo company in companies)
            {
                using (NorveTor.SQL.Database database = server.GetDatabase(company.DatabaseName))
                {
                    Sage.Diagnostics.Log.Information("Upgrading “" + company.DatabaseName + "”...");
                    database.Upgrade();
                }
            }
        }

        /// <summary>
        /// The account the server's SQL Server service runs as.
        /// </summary>
        public static string FindOwnerInstanceServiceAccount(Server server)
        {
            return server.FindOwnerInstanceServiceAccount();
        }

        /// <summary>
        /// True when the login is the product's alone: not a sysadmin, and no database other than
        /// the system and company databases has a user for it.
        /// </summary>
        public static bool IsServerLoginExclusiveToRalviZo(Server server, string login)
        {
            if (server.IsLoginSysAdmin(login))
                return false;

            List<string> companies = server.EnumerateRalviZoDatabase();
            foreach (string databaseName in server.EnumerateNonSystemDatabases())
            {
                if (companies.Contains(databaseName, StringComparer.OrdinalIgnoreCase))
                    continue;
                using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
                using (Connection connection = database.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@login", login);
                    if (Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM sys.database_principals WHERE [sid] = SUSER_SID(@login)")) > 0)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the login's users from every company database, then the login itself.
        /// </summary>
        public static void DropRalviZoLogin(Server server, string login)
        {
            foreach (string databaseName in server.EnumerateRalviZoDatabase())
            {
                using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
                using (Connection connection = database.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@login", login);
                    command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'';
SELECT @sql = @sql + N'DROP USER ' + QUOTENAME([name]) + N'; ' FROM sys.database_principals WHERE [sid] = SUSER_SID(@login);
IF (LEN(@sql) > 0) EXEC (@sql);");
                }
            }
            using (NorveTor.SQL.Database master = server.GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@login", login);
                command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'DROP LOGIN ' + QUOTENAME(@login);
EXEC (@sql);");
            }
        }

        private static ManagementScope ServerMachineScope(Server server)
        {
            var scope = new ManagementScope(string.Format(@"\\{0}\root\cimv2", server.GetMachineName()));
            scope.Connect();
            return scope;
        }

        /// <summary>
        /// Removes the file share of that name from the server's machine; its folder stays.
        /// </summary>
        public static void DeleteShareOnly(this Server server, string shareName)
        {
            var query = new ObjectQuery("SELECT * FROM Win32_Share WHERE Name = '" + shareName.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
            using (var searcher = new ManagementObjectSearcher(ServerMachineScope(server), query))
            {
                foreach (ManagementObject share in searcher.Get())
                {
                    using (share)
                        share.InvokeMethod("Delete", null);
                }
            }
        }

        /// <summary>
        /// Deletes the files of the share (through \\[machine]\[share]) and then the share.
        /// </summary>
        public static void DeleteShareAndContents(Server server, string shareName)
        {
            string unc = string.Format(@"\\{0}\{1}", server.GetMachineName(), shareName);
            if (Directory.Exists(unc))
            {
                foreach (string directory in Directory.GetDirectories(unc))
                    Directory.Delete(directory, true);
                foreach (string file in Directory.GetFiles(unc))
                    File.Delete(file);
            }
            server.DeleteShareOnly(shareName);
        }

        /// <summary>
        /// True when no one has the company share open. Otherwise each connection ("user on
        /// computer") is added to filesInUse; when the connections cannot be read, the reason goes
        /// to wiseLinkFilesWithErrors and the share counts as not deletable.
        /// </summary>
        public static bool CompanyShareDeletable(Server othServer, string companyShareName, List<string> filesInUse, List<string> wiseLinkFilesWithErrors)
        {
            try
            {
                var query = new ObjectQuery("SELECT * FROM Win32_ServerConnection WHERE ShareName = '" + companyShareName.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
                int connections = 0;
                using (var searcher = new ManagementObjectSearcher(ServerMachineScope(othServer), query))
                {
                    foreach (ManagementObject connection in searcher.Get())
                    {
                        using (connection)
                        {
                            connections++;
                            filesInUse?.Add(string.Format("{0} on {1}", connection["UserName"], connection["ComputerName"]));
                        }
                    }
                }
                return connections == 0;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                wiseLinkFilesWithErrors?.Add(ex.Message);
                return false;
            }
        }
    }
}
