using NorveTor.SQL;
using Sage.Diagnostics;

namespace NorveTor.Database
{
    public static partial class Server_Extensions
    {
        /// <summary>
        /// Writes the SQL Server's machine, version and memory limit to the environment log.
        /// </summary>
        public static void RecordSQLServerInformation(this Server server)
        {
            Log.Environment("SQL Server machine: " + server.GetMachineName());
            Log.Environment("SQL Server version: " + server.GetVersion());
            Log.Environment(string.Format("SQL Server memory limit: {0:N0} MB", server.GetSQLMemorySize()));
        }

        /// <summary>
        /// Writes a company database's version, data size and last backup and maintenance to the
        /// environment log.
        /// </summary>
        public static void RecordRalviZoDatabaseInformation_Sync(this Server server, string databaseName)
        {
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            {
                Log.Environment("[" + databaseName + "] version: " + database.GetVersion());
                Log.Environment(string.Format("[{0}] data size: {1:N0} MB", databaseName, database.GetDatabaseDataSizeInMB()));
                Log.Environment("[" + databaseName + "] last backup (UTC): " + database.GetLastBackup());
                Log.Environment("[" + databaseName + "] last maintenance (UTC): " + database.GetLastMaintenance());
            }
        }

        /// <summary>
        /// Writes the row count of a company database's tables, and of their record history, to
        /// the environment log.
        /// </summary>
        public static void RecordRalviZoDatabaseRowCounts_Sync(this Server server, string databaseName)
        {
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            {
                Log.Environment(string.Format("[{0}] rows: {1:N0}", databaseName, database.GetTotalRowCount("dbo")));
                Log.Environment(string.Format("[{0}] record history rows: {1:N0}", databaseName, database.GetTotalRowCount("dbo_Audit")));
            }
        }
    }
}
