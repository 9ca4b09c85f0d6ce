using NorveTor.SQL;

namespace NorveTor.Database
{
    /// <summary>
    /// Company-database jobs of the product.
    /// </summary>
    public static partial class Database_Extensions
    {
        /// <summary>
        /// The version a company database must be at for this build: the latest of the upgrade
        /// scripts this library carries.
        /// </summary>
        public static NorveTor.SQL.Database.Version GetRequiredDatabaseVersion()
        {
            return NorveTor.SQL.Database.GetLatestScriptVersion(typeof(LocalizedVersion).Assembly, "NorveTor.Database.UpgradeScripts");
        }

        /// <summary>
        /// \\[server machine]\[company]: the share that holds the company's files.
        /// </summary>
        public static string GetCompanyUNCShare(Server server, string databaseName)
        {
            return string.Format(@"\\{0}\{1}", server.GetMachineName(), databaseName);
        }

        /// <summary>
        /// The name of the connection holding the database's ExclusiveAccess mutex; null when no
        /// one holds it.
        /// </summary>
        public static string IsExclusiveAccess(NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("Name", "ExclusiveAccess");
                var value = command.ExecuteScalar("SELECT CAST([Connection] AS nvarchar(128)) FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = @Name");
                return value as string;
            }
        }

        /// <summary>
        /// True while a company copy into this database has not finished: cmpany.docopy still
        /// holds the InProgress marker the copy sets first and clears last.
        /// </summary>
        public static bool IsCopyInProgress(NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("marker", "InProgress");
                var value = command.ExecuteScalar("SELECT CAST(COUNT(*) AS int) FROM [dbo].[cmpany] WHERE [docopy] = @marker");
                return System.Convert.ToInt32(value) > 0;
            }
        }
    }
}
