using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// What the tabs share about the connected server: its company databases, the data source,
    /// the latest database version, the backup and restore folders, and the open company that
    /// the data-access layer works on.
    /// </summary>
    internal static class DatabaseManager
    {
        /// <summary>
        /// The company databases of the connected server, as last loaded.
        /// </summary>
        internal static List<DatabaseInfo> Databases = new List<DatabaseInfo>();

        /// <summary>
        /// The data source of the connected server; empty while not connected.
        /// </summary>
        internal static string DataSource = string.Empty;

        /// <summary>
        /// The version a company database has after an upgrade with this build.
        /// </summary>
        internal static NorveTor.SQL.Database.Version LatestDatabaseVersion;

        /// <summary>
        /// Where backups are written: the backup folder of the backup settings.
        /// </summary>
        internal static string DefaultBackupLocation = string.Empty;

        /// <summary>
        /// Where restores look first: the backup folder.
        /// </summary>
        internal static string DefaultRestoreLocation
        {
            get { return DefaultBackupLocation; }
        }

        /// <summary>
        /// True when the loaded list holds the sample company.
        /// </summary>
        internal static bool HasSampleCompany
        {
            get { return Databases.Exists(x => string.Equals(x.DatabaseName, Server_Extensions.SampleCompanyName, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// Reads the connected server's company databases into Databases, sorted by name.
        /// </summary>
        internal static void LoadAllDatabases()
        {
            if (Program.ConnectedServer == null)
            {
                Databases = new List<DatabaseInfo>();
                return;
            }
            Databases = Program.ConnectedServer.EnumerateAllValidRalviZoDatabases();
            Databases.Sort((a, b) => string.Compare(a.DatabaseName, b.DatabaseName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds a company (just made on the connected server) to the list.
        /// </summary>
        internal static void AddDatabaseToList(string databaseName)
        {
            if (Program.ConnectedServer == null || Databases.Exists(x => x.DatabaseName == databaseName))
                return;

            DatabaseInfo info = Server_Extensions.IsValidRalviZoDatabases(Program.ConnectedServer, databaseName);
            if (info != null)
            {
                Databases.Add(info);
                Databases.Sort((a, b) => string.Compare(a.DatabaseName, b.DatabaseName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Takes a company off the list.
        /// </summary>
        internal static void RemoveDatabaseFromList(string databaseName)
        {
            Databases.RemoveAll(x => x.DatabaseName == databaseName);
        }

        /// <summary>
        /// LatestDatabaseVersion from the upgrade scripts of this build.
        /// </summary>
        internal static void SetLatestDatabaseVersion()
        {
            LatestDatabaseVersion = Database_Extensions.GetRequiredDatabaseVersion();
        }

        /// <summary>
        /// DefaultBackupLocation from the saved backup settings.
        /// </summary>
        internal static void SetDefaultBackupLocation()
        {
            DefaultBackupLocation = BackupSettings.GetBackupSettings().LocalBackupsFolder;
        }

        /// <summary>
        /// True when a database of this name is on another instance of this machine; instanceName
        /// then names that instance.
        /// </summary>
        internal static bool DatabaseOnADifferentInstance(string databaseName, ref string instanceName)
        {
            foreach (string otherInstance in NorveTor.SQL.Server.EnumerateRunningLocalSQLServers())
            {
                if (string.Equals(otherInstance, DataSource, StringComparison.OrdinalIgnoreCase))
                    continue;
                try
                {
                    using (var other = new NorveTor.SQL.Server(otherInstance, Program.ConnectedServer.AuthenticationMode, Program.ConnectedServer.UserName, Program.ConnectedServer.Password, NorveTor.SQL.Server.Language.ClientDefault))
                    {
                        if (other.DoesDatabaseExist(databaseName))
                        {
                            instanceName = otherInstance;
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// True when others are connected to the company; the user is then told who, and that the
        /// action cannot go ahead until they leave.
        /// </summary>
        internal static bool HasActiveUsers(NorveTor.SQL.Server server, string databaseName, string action, Form owner)
        {
            List<NorveTor.SQL.Server.ActiveLogin> others;
            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
            {
                others = database.GetActiveLogins();
            }
            if (others.Count == 0)
                return false;

            string names = string.Join(System.Environment.NewLine, others.Select(x => x.Name).Distinct());
            MessageBox.Show(owner, string.Format("You cannot {0} while these users are working in “{1}”:{2}{2}{3}", action, databaseName, System.Environment.NewLine, names),
                            "Database Administration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return true;
        }

        /// <summary>
        /// Opens the company for the data-access layer (DatabaseConnection), with its column and
        /// field properties, which MiddleMan's reads and writes look up, its folder on the share and
        /// its ledger setup (LedgerProps), as the main program loads them when it opens a company.
        /// </summary>
        internal static void InitializeCommunicationWithDatabase(NorveTor.SQL.Database database)
        {
            DatabaseConnection.Server = database.Server;
            DatabaseConnection.singleton.Database = database;
            PathHelper.CompanyShareName = MiddleMan.GetCompanyShareName(database.Server, database.Name);
            MiddleMan.LoadStaticColumnProperties(database);
            MiddleMan.LoadStaticFieldProperties(database);
            using (Connection connection = database.CreateConnection())
                ZalriRix.BusinessLogic.LedgerSetup.GetLedgerSetUp(connection, ref ZalriRix.BusinessLogic.LedgerProps.LgrDed, ref ZalriRix.BusinessLogic.LedgerProps.FiscalYearEnd, ref ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ref ZalriRix.BusinessLogic.LedgerProps.VerifyPeriod, ref ZalriRix.BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount, ref ZalriRix.BusinessLogic.LedgerProps.RequireUseTaxExpensePostingAccounts);
        }

        /// <summary>
        /// Closes the company that InitializeCommunicationWithDatabase opened.
        /// </summary>
        internal static void CloseCommunicationWithDatabase()
        {
            DatabaseConnection.singleton.Database = null;
        }

        /// <summary>
        /// The user names (usrlst) of a company.
        /// </summary>
        internal static List<string> GetUsersFromCompanyDatabase(NorveTor.SQL.Database database)
        {
            var users = new List<string>();
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteQuery("SELECT [usrnme] FROM [dbo].[usrlst]"))
            {
                while (reader.Read())
                    users.Add(reader.GetString(0));
            }
            return users;
        }

        // The programs read the company list from the server each time (018 keeps no per-user
        // company cache), so there is no cache file for these to update.
        internal static void AddCompanyToUsersCacheFiles(string dataSource, string companyName, List<string> users) { }
        internal static void RemoveCompanyFromUsersCacheFiles(string companyToRemove) { }
        internal static void ReplaceCompanyInUsersCacheFiles(string oldCompany, string newCompany) { }
        internal static void CopyCompanyToUsersCacheFiles(string sourceCompany, string newCompany) { }
        internal static void DeleteAllUsersCacheFiles() { }

        /// <summary>
        /// The connected server's connection-string settings.
        /// </summary>
        internal static SqlConnectionStringBuilder GetCSB()
        {
            return new SqlConnectionStringBuilder(Program.ConnectedServer.Csb.ConnectionString);
        }

        /// <summary>
        /// Saves connection settings as the server's override file and applies them to servers
        /// opened from now on.
        /// </summary>
        internal static void SetCSB(NorveTor.SQL.Server server, ConnectionSettings settings)
        {
            File.WriteAllText(server.GetConnectionSettingsOverrideFileName(), ConnectionSettings.Serialize(settings));
            NorveTor.SQL.Server.SetConnectionOverrides(settings);
        }

        internal static bool GetRemoteAccess()
        {
            return Program.ConnectedServer.GetRemoteAccess();
        }

        internal static bool GetSysAdminLocalHostOnly()
        {
            return Program.ConnectedServer.IsSysAdminLimitedToLocalMachine();
        }

        internal static bool GetRestrictedAccess()
        {
            return Program.ConnectedServer.IsAccessRestricted();
        }
    }
}
