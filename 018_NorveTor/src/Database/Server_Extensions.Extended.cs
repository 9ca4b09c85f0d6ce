using NorveTor.SQL;
using System;
using System.Collections.Generic;

namespace NorveTor.Database
{
    public static partial class Server_Extensions
    {
        /// <summary>
        /// As EnumerateValidRalviZoDatabases(timeout), and for each company also whether the
        /// current login may take it for exclusive use (it holds ALTER on the database).
        /// </summary>
        public static List<DatabaseInfo_Extended> EnumerateValidRalviZoDatabases_WithExtendedProperties(this Server server, int timeoutInSeconds)
        {
            var result = new List<DatabaseInfo_Extended>();
            foreach (DatabaseInfo info in server.EnumerateValidRalviZoDatabases(timeoutInSeconds))
            {
                var extended = new DatabaseInfo_Extended();
                DatabaseInfo asBase = extended;
                asBase.DatabaseName = extended.DatabaseName = info.DatabaseName;
                asBase.Edition = extended.Edition = info.Edition;
                asBase.IsArchive = extended.IsArchive = info.IsArchive;
                asBase.IsCurrentUserAdmin = extended.IsCurrentUserAdmin = info.IsCurrentUserAdmin;
                asBase.Version = extended.Version = info.Version;
                asBase.LastBackup = extended.LastBackup = info.LastBackup;
                asBase.LastMaintenance = extended.LastMaintenance = info.LastMaintenance;
                extended.IsCurrentUserPermittedExclusiveAccess = IsPermittedExclusiveAccess(server, info.DatabaseName, timeoutInSeconds);
                result.Add(extended);
            }
            return result;
        }

        private static bool IsPermittedExclusiveAccess(Server server, string databaseName, int timeoutInSeconds)
        {
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            {
                try
                {
                    using (Connection connection = database.CreateConnection(timeoutInSeconds))
                    using (Command command = connection.CreateCommand())
                    {
                        object permitted = command.ExecuteScalar("SELECT HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'ALTER')");
                        return permitted != null && permitted != DBNull.Value && Convert.ToInt32(permitted) == 1;
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    return false;
                }
            }
        }
    }
}
