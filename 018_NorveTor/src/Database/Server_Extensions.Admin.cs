using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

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
                        if (connection.GetDatabaseType() as string == RalviZoDatabaseType)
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
    }
}
