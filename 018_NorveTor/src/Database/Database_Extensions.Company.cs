using NorveTor.SQL;
using System;
using System.IO;

namespace NorveTor.Database
{
    public static partial class Database_Extensions
    {
        /// <summary>
        /// The company's edition, the Sage.Database.Edition property that CreateRalviZoDatabase
        /// sets; United States when it is missing, as [Security].[GetLoginProperties] reads it.
        /// </summary>
        public static LocalizedVersion GetProductEdition(this NorveTor.SQL.Database database)
        {
            string edition = database.GetExtendedProperty_String("Sage.Database.Edition");
            return int.TryParse(edition, out int value) ? (LocalizedVersion)value : LocalizedVersion.UnitedStates;
        }

        /// <summary>
        /// False for a company whose version is below 20.1, the first released version.
        /// </summary>
        public static bool MinimumInitialVersion(this NorveTor.SQL.Database database)
        {
            return database.GetVersion() >= new NorveTor.SQL.Database.Version(20, 1, 0);
        }

        /// <summary>
        /// Who holds the company's ExclusiveAccess mutex; null when no one holds it.
        /// </summary>
        public static NorveTor.SQL.Database.ActiveUser GetExclusiveAccessUser(this NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("Name", "ExclusiveAccess");
                using (var reader = command.ExecuteQuery("SELECT [User], [Host], [Application], [Process] FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = @Name"))
                {
                    if (!reader.Read())
                        return null;
                    return new NorveTor.SQL.Database.ActiveUser
                    {
                        Name = reader.GetString(0),
                        Computer = reader.GetString(1),
                        Application = reader.GetString(2),
                        ProcessId = reader.GetInt64(3)
                    };
                }
            }
        }

        /// <summary>
        /// Writes what support asks of a company to a text file: the SQL Server, and the company's
        /// name, edition, version, size, files, backup and maintenance and connected users.
        /// </summary>
        public static void CreateInformationFile(NorveTor.SQL.Database database, string fileName)
        {
            Server server = database.Server;
            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                writer.WriteLine("Date: " + DateTime.Now);
                writer.WriteLine("Computer: " + Environment.MachineName);
                writer.WriteLine("Operating system: " + Environment.OSVersion);
                writer.WriteLine();
                writer.WriteLine("SQL Server machine: " + server.GetMachineName());
                writer.WriteLine("SQL Server version: " + server.GetVersion());
                writer.WriteLine(string.Format("SQL Server memory limit: {0:N0} MB", server.GetSQLMemorySize()));
                writer.WriteLine();
                writer.WriteLine("Company: " + database.Name);
                writer.WriteLine("Edition: " + database.GetProductEdition());
                writer.WriteLine("Version: " + database.GetVersion());
                writer.WriteLine("Created: " + database.GetCreationDate());
                writer.WriteLine(string.Format("Data size: {0:N0} MB", database.GetDatabaseDataSizeInMB()));
                writer.WriteLine("Last backup (UTC): " + database.GetLastBackup());
                writer.WriteLine("Last maintenance (UTC): " + database.GetLastMaintenance());
                writer.WriteLine("Files:");
                foreach (string file in database.GetPhysicalFiles())
                    writer.WriteLine("  " + file);
                writer.WriteLine("Connected users:");
                foreach (NorveTor.SQL.Database.ActiveUser user in database.GetActiveUsers(new string[0]))
                    writer.WriteLine(string.Format("  {0} on {1} ({2}, process {3}) since {4}", user.Name, user.Computer, user.Application, user.ProcessId, user.LastLogin));
            }
        }
    }
}
