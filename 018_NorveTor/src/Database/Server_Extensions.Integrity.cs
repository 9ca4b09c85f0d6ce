using System;

namespace NorveTor.Database
{
    public static partial class Server_Extensions
    {
        /// <summary>
        /// Checks that a company is as CreateRalviZoDatabase leaves it: every upgrade script this
        /// library carries recorded against it (throws on the first missing or changed), and its
        /// edition property set to the edition given.
        /// </summary>
        public static void EnsureIntegrityOfNewRalviZoDatabase(this NorveTor.SQL.Server server, string databaseName, Enum edition)
        {
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            {
                database.EnsureScriptIntegrity(typeof(LocalizedVersion).Assembly, "NorveTor.Database.UpgradeScripts", Database_Extensions.GetRequiredDatabaseVersion());
                database.SetExtendedProperty("Sage.Database.Edition", Convert.ToInt32(edition).ToString());
            }
        }
    }
}
