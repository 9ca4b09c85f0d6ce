using NorveTor.SQL;
using System;
using System.Collections.Generic;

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
                        if (connection.GetDatabaseType() as string != RalviZoDatabaseType)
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
    }
}
