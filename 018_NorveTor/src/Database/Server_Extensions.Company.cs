using NorveTor.SQL;
using Sage.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.IO;

namespace NorveTor.Database
{
    /// <summary>
    /// Server jobs of the database administration program: preparing the server, creating and
    /// copying company databases, making the current login a company administrator, and the
    /// cloud servers.
    /// </summary>
    public static partial class Server_Extensions
    {
        /// <summary>
        /// Prepares the server for the product's companies: the global database is created when missing.
        /// </summary>
        public static void PrepareForSMB(this Server server)
        {
            if (!server.DoesGlobalDatabaseExist())
                server.CreateGlobalDatabase();
        }

        /// <summary>
        /// Prepares a cloud server for the signed-in Sage ID user; off the cloud it does nothing.
        /// </summary>
        public static void SupportSageID(Server server)
        {
            if (!Sage.Cloud.IsSageCloud())
                return;
            server.PrepareForSMB();
        }

        /// <summary>
        /// Creates (on the server machine) the folder for company database files, "Company" under the
        /// server's default data folder, and returns it.
        /// </summary>
        public static string CreateDatabaseCompanyDirectory(this Server server)
        {
            string folder = Path.Combine(server.DetermineDefaultDataFileLocation(), "Company");
            using (NorveTor.SQL.Database master = server.GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("path", folder);
                command.ExecuteNonQuery("EXEC master.dbo.xp_create_subdir @path");
            }
            return folder;
        }

        /// <summary>
        /// Creates an empty company database at this build's version. With addCurrentUserAsAdministrator
        /// the current login becomes its company administrator. The edition is the product's, given by the caller.
        /// </summary>
        public static NorveTor.SQL.Database CreateNewRalviZoDatabase(Server server, string databaseName, bool addCurrentUserAsAdministrator, Enum edition)
        {
            return CreateRalviZoDatabase(server, databaseName, addCurrentUserAsAdministrator, edition, 0);
        }

        /// <summary>
        /// Creates the company database that migrated data is written to, with its data file sized
        /// sizeInMB (0 = the server's default), at this build's version.
        /// </summary>
        public static NorveTor.SQL.Database CreateSQLBaselineRalviZoDatabase(this Server server, string databaseName, bool addCurrentUserAsAdministrator, Enum edition, int sizeInMB)
        {
            return CreateRalviZoDatabase(server, databaseName, addCurrentUserAsAdministrator, edition, sizeInMB);
        }

        private static NorveTor.SQL.Database CreateRalviZoDatabase(Server server, string databaseName, bool addCurrentUserAsAdministrator, Enum edition, int sizeInMB)
        {
            Sage.Diagnostics.Log.Information("Creating company " + databaseName + " (" + edition + ").", "", "");
            // An application database (the Upgrade sentry and the Common version and type) that the
            // company's upgrade scripts then build on.
            NorveTor.SQL.Database database = sizeInMB > 0
                ? server.CreateApplicationDatabase(server.DetermineDefaultDataFileLocation(), server.DetermineDefaultLogFileLocation(), databaseName, sizeInMB)
                : server.CreateApplicationDatabase(databaseName);
            database.Upgrade();
            // Read back as the company's edition by [Security].[GetLoginProperties].
            database.SetExtendedProperty("Sage.Database.Edition", Convert.ToInt32(edition).ToString());
            // And as dbprps.prdedt (1 US, 2 Canada), where the programs read the company's edition.
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("edition", Convert.ToInt32(edition));
                command.ExecuteNonQuery("UPDATE [dbo].[dbprps] SET [prdedt] = @edition");
            }
            if (addCurrentUserAsAdministrator)
                server.AddCurrentUserAsCompanyAdministrator(databaseName);
            return database;
        }

        /// <summary>
        /// Makes the current login a company administrator of the company (its usrlst row, added when missing).
        /// </summary>
        public static void AddCurrentUserAsCompanyAdministrator(this Server server, string databaseName)
        {
            string login = server.CurrentLogin();
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("userName", login);
                command.SetParameter("idnum", Guid.NewGuid());
                command.SetParameter("isIntSec", login.Contains("\\") ? "Y" : "N");
                command.ExecuteNonQuery("IF EXISTS (SELECT 1 FROM [dbo].[usrlst] WHERE [usrnme] = @userName) "
                    + "UPDATE [dbo].[usrlst] SET [cmpadm] = N'Y' WHERE [usrnme] = @userName "
                    + "ELSE INSERT INTO [dbo].[usrlst] ([_idnum],[usrnme],[cmpadm],[intsec]) VALUES (@idnum, @userName, N'Y', @isIntSec)");
            }
        }

        public static void AddCurrentUserAsCompanyAdministratorToSampleCompany(Server server)
        {
            if (DoesSampleCompanyExist(server))
                server.AddCurrentUserAsCompanyAdministrator(SampleCompanyName);
        }

        /// <summary>
        /// Restores a company backup under the company name the zip file holds.
        /// </summary>
        public static void RestoreDataAndAttachments(this Server server, string backupFile, bool includeAttachments, bool upgradeToLatestVersion, List<string> errors)
        {
            server.RestoreDataAndAttachments(GetCompanyNameFromZipFile(backupFile), backupFile, includeAttachments, upgradeToLatestVersion, errors);
        }

        /// <summary>
        /// The password of the cloud's Security_Bootstrap login, kept encrypted in the machine's
        /// environment variable of that name; empty when there is none.
        /// </summary>
        public static string GetSecurityBootstrapPassword()
        {
            string stored = System.Environment.GetEnvironmentVariable(Sage.Cloud.Security_Bootstrap, EnvironmentVariableTarget.Machine);
            return string.IsNullOrEmpty(stored) ? string.Empty : stored.DecryptPerMachine();
        }

        /// <summary>
        /// The cloud instance, signed in as the Security_Bootstrap login.
        /// </summary>
        public static Server CreateServerForCloudUsingSecurityBootstrap()
        {
            return new Server(Sage.Cloud.InstanceName, Server.Authentication.Sql, Sage.Cloud.Security_Bootstrap, GetSecurityBootstrapPassword(), Server.Language.English);
        }

        /// <summary>
        /// The cloud instance, signed in as the Sage ID user (SQL) or the Windows user.
        /// </summary>
        public static Server CreateServerForCloud()
        {
            if (Sage.Cloud.UsesSQLAuthorization())
                return new Server(Sage.Cloud.InstanceName, Server.Authentication.Sql, Sage.Cloud.UserName, Sage.Cloud.Password, Server.Language.English);
            return new Server(Sage.Cloud.InstanceName, Server.Authentication.Windows, Sage.Environment.User.GetUserName_FromSystemDotEnvironment(), string.Empty, Server.Language.English);
        }
    }
}
