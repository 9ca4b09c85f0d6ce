/*
 * Wraps one SQL Server catalog on a Server. It builds Connection objects from a per-database
 * connection string and records each one in a shared list. Most operations open a connection, run
 * one statement, stored procedure or query, and dispose it. Larger workflows sit on top of these.
 * Upgrade scripts read from assembly resources run in ascending Version order and are recorded
 * with an MD5 checksum in [Upgrade].[Sentry], so later runs skip them or detect edits; tables can
 * also be exported as batched INSERT scripts, and backups, recovery mode and session termination
 * go through the server or the master database. Dispose disposes any connections still listed and
 * then hands the instance back to its Server.
 */
#nullable disable
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;

using Sage.Settings;
using Settings = Sage.Settings;
using Directory = System.IO.Directory;
using Debugger = System.Diagnostics.Debugger;
using Sage.IO;
using Sage.Diagnostics;
using NorveTor.SQL.Exceptions;

namespace NorveTor.SQL
{
    /// <summary>
    /// The Database class provides access to a Microsoft SQL Server database and its shared set of connections.
    /// </summary>
    public sealed class Database : IDisposable
    {
        /// <summary>
        /// Owning server; used for master-database access, login checks, the default backup
        /// location and the release in Dispose.
        /// </summary>
        public Server Server { get; set; }
        public string Name { get; private set; }
        public string AttachmentsLeafName { get; set; }
        /// <summary>
        /// Per-database connection settings, filled by the constructor from the server's builder,
        /// with InitialCatalog set to Name when Name is non-empty.
        /// </summary>
        public SqlConnectionStringBuilder ConnectionStringBuilder { get; internal set; }
        /// <summary>
        /// Held while exclusive access is set and null otherwise; only SetExclusiveAccess and
        /// ClearExlusiveAccess write it.
        /// </summary>
        private Mutex ExclusiveAccessMutex;
        /// <summary>
        /// Every Connection created through CreateConnectionInteral and not yet released. All
        /// access locks the list itself, so connections can be created and released from different
        /// threads.
        /// </summary>
        internal List<Connection> _connections = new List<Connection>();

        internal Database(Server server, string name)
        {
            Server = server;
            Name = name;
            // A null or empty name skips the InitialCatalog assignment, so the catalog from
            // server.Csb is kept; IsSystemDatabase also treats such a name as a system database.
            ConnectionStringBuilder = server.Csb.Clone();
            if (!string.IsNullOrEmpty(name))
                ConnectionStringBuilder.InitialCatalog = name;
            AttachmentsLeafName = "Attachments";
        }
        /// <summary>
        /// Runs [Common].[MaintainDatabase] only when GetActiveUsers, with its default filter,
        /// returns nobody, and reports whether it ran. The reader returned by the procedure call is
        /// disposed at once because no result rows are used. Exceptions from the check or the
        /// procedure propagate, so false means only that other users were found.
        /// </summary>
        public bool RunDatabaseMaintenance()
        {
            bool wasPerformed = false;

            // if no one's using the DB, then run it.
            if (GetActiveUsers().Count == 0)
            {
                using (Connection cxn = CreateConnection())
                {
                    using (Command cmd = cxn.CreateCommand())
                    {
                        cmd.ExecuteStoredProcedure("[Common].[MaintainDatabase]").Dispose();
                        wasPerformed = true;
                    }
                }
            }

            return wasPerformed;
        }

        #region Connection
        #region CreateConnection
        /// <summary>
        /// Creates a connection with the default application name and timeout of
        /// CreateConnectionInteral. The caller owns it and must dispose it; the methods in this
        /// class do that with using.
        /// </summary>
        public Connection CreateConnection()
        {
            return CreateConnectionInteral();
        }

        /// <summary>
        /// Same as CreateConnection, but with a caller-chosen connection timeout instead of the
        /// default 15 and no application name.
        /// </summary>
        public Connection CreateConnection(int connectionTimeout)
        {
            return CreateConnectionInteral(null, connectionTimeout);
        }

        /// <summary>
        /// Creates a connection tagged with applicationName and the default timeout of 15.
        /// </summary>
        public Connection CreateConnection(string applicationName)
        {
            return CreateConnectionInteral(applicationName);
        }

        /// <summary>
        /// Builds an application name from the current process name and its main module's product
        /// version, joined by ¦, and creates a connection with it. For example, process App with
        /// product version 1.2 gives App¦Backdoor¦1.2.
        /// </summary>
        public Connection CreateConnectionForBackdoorAccess()
        {
            var customApplicationName = $"{Process.GetCurrentProcess().ProcessName}¦Backdoor¦{Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion}";
            return this.CreateConnection(customApplicationName);
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are removed from builds where
        /// DEBUG is not defined. In debug builds it breaks only when the CreateConnectionBreak
        /// setting is set.
        /// </summary>
        [Conditional("DEBUG")]
        private void BreakOnCondition()
        {
            // This is a good debugging zone.  If you set DB.CreateConnectionBreak to any value, it will break into the debugger here.
            if (Settings.Shared.IsSet("CreateConnectionBreak"))
                Debugger.Break();
        }

        /// <summary>
        /// Central factory behind all CreateConnection overloads. A new Connection is added to
        /// _connections under the lock before it is returned, so Dispose can reach it later. Only
        /// SqlException is handled: it is logged and passed to SQLExceptionFactory.CreateException
        /// with this database and cxn, which is still null if the Connection constructor threw. The
        /// original exception is then rethrown with throw; which keeps its stack trace. Other
        /// exception types pass through unlogged.
        /// </summary>
        private Connection CreateConnectionInteral(string applicationName = null, int connectionTimeout = 15)
        {
            Connection cxn = null;
            try
            {
                cxn = new Connection(this, applicationName, connectionTimeout);
                lock (_connections)
                {
                    _connections.Add(cxn);
                }
                return cxn;
            }
            catch (SqlException e)
            {
                Log.Exception(e);
                SQLExceptionFactory.CreateException(e, null, cxn, this);
                throw;
            }
        }
        #endregion

        #region ReleaseConnection
        /// <summary>
        /// Counterpart to CreateConnectionInteral, internal so Connection code in this assembly can
        /// call it. It disposes the wrapped ADO.NET connection and nulls the field, so a second
        /// release of the same Connection skips the dispose. It then removes the connection from
        /// _connections under the lock; Remove on a connection that is not listed simply returns
        /// false.
        /// </summary>
        internal void ReleaseConnection(Connection connection)
        {
            // release the .NET connection object here.
            if (connection._connection != null)
            {
                connection._connection.Dispose();
                connection._connection = null;
            }
            lock (_connections)
            {
                _connections.Remove(connection);
            }
            connection = null;
        }
        #endregion
        #endregion

        /// <summary>
        /// Reads create_date for this.Name from sys.databases through a separate Database for
        /// master, so the lookup is by name rather than through this catalog. The master Database,
        /// its connection and the command are all disposed on return.
        /// </summary>
        public DateTime GetCreationDate()
        {
            using (var masterDatabase = Server.GetMasterDatabase())
            {
                using (var connection = masterDatabase.CreateConnection())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.SetParameter("DBNAME", this.Name);
                        return (DateTime)command.ExecuteScalar("SELECT [create_date] FROM [sys].[databases] WHERE [name] = @DBNAME");
                    }
                }
            }
        }
        /// <summary>
        /// Delegates to Connection.GetLastBackup on a short-lived connection; SetLastBackup,
        /// GetLastMaintenance and SetLastMaintenance follow the same pattern.
        /// </summary>
        public DateTime? GetLastBackup()
        {
            using (Connection cxn = this.CreateConnection())
            {
                return cxn.GetLastBackup();
            }
        }
        public void SetLastBackup(DateTime? value)
        {
            using (Connection cxn = this.CreateConnection())
            {
                cxn.SetLastBackup(value);
            }
        }
        /// <summary>
        /// Fills the «COLLATE_CS» and «COLLATE_CI» placeholders from the enum name of the database
        /// collation. A placeholder asking for the sensitivity the database already has becomes
        /// empty. The other becomes a COLLATE clause with _CI_ and _CS_ swapped. For example, with
        /// Latin1_General_CI_AI, «COLLATE_CS» becomes " COLLATE Latin1_General_CS_AI" and
        /// «COLLATE_CI» is removed; a _CS_ collation works the other way round. If the name
        /// contains neither marker, both placeholders are removed.
        /// </summary>
        public string AdjustCollation(string statement)
        {
            // adjusts the collation during creates / alters using the database's collation instead of the server's collation.

            // The Collation will either end with "_CS_AI" for Case "Sensitive", Accent "Insensitive" or
            // "_CI_AI" for Case "Insensitve", Accent "Insensitive"
            var dbCollation = this.GetCollation().ToString();
            // Stays empty unless the database collation has the opposite sensitivity; an empty
            // insertion leaves the column on the database default.
            var ciInsertion = string.Empty;
            var coInsertion = string.Empty;

            // we're going to replace "«COLLATE_CS»" and "«COLLATE_CI»" in the source with the correct variation 

            if (dbCollation.Contains("_CS_"))
            {
                coInsertion = string.Format(" COLLATE {0}", dbCollation.Replace("_CS_", "_CI_"));
            }

            if (dbCollation.Contains("_CI_"))
            {
                ciInsertion = string.Format(" COLLATE {0}", dbCollation.Replace("_CI_", "_CS_"));
            }

            // Replace is ordinal and replaces every occurrence, so a statement may use each
            // placeholder several times.
            return statement.Replace("«COLLATE_CS»", ciInsertion).Replace("«COLLATE_CI»", coInsertion);
        }
        public DateTime? GetLastMaintenance()
        {
            using (Connection cxn = this.CreateConnection())
            {
                return cxn.GetLastMaintenance();
            }
        }
        public void SetLastMaintenance(DateTime? value)
        {
            using (Connection cxn = this.CreateConnection())
            {
                cxn.SetLastMaintenance(value);
            }
        }
        /// <summary>
        /// Inserts a new [dbo].[cmpany] row, with a fresh GUID string as _idnum and the name from
        /// TruncatedCompanyName. Each call adds another row rather than updating one. Any failure
        /// is logged and swallowed, so callers get no signal that the insert did not happen.
        /// </summary>
        public void SetCompanyName()
        {
            try
            {
                using (var cxn = this.CreateConnection())
                using (var cmd = cxn.CreateCommand())
                {
                    cmd.SetParameter("idnum", Guid.NewGuid().ToString());
                    cmd.SetParameter("cmpnme", TruncatedCompanyName());
                    cmd.ExecuteNonQuery("INSERT INTO [dbo].[cmpany] ([_idnum],[cmpnme]) VALUES (@idnum, @cmpnme)");
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        /// <summary>
        /// Returns cmpnme from one row. TOP(1) has no ORDER BY, so with several rows the server
        /// picks which one.
        /// </summary>
        public string GetCompanyName()
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string) cmd.ExecuteScalar("SELECT TOP(1) [cmpnme] FROM [dbo].[cmpany];");
            }
        }


        /// <summary>
        /// Same insert as SetCompanyName() but on the caller's transaction, so it commits or rolls
        /// back with it. Errors are still logged and swallowed here, which leaves the transaction
        /// for the caller to decide on.
        /// </summary>
        public void SetCompanyName(Transaction transaction)
        {
            try
            {
                using (var cmd = transaction.CreateCommand())
                {
                    cmd.SetParameter("idnum", Guid.NewGuid().ToString());
                    cmd.SetParameter("cmpnme", TruncatedCompanyName());
                    cmd.ExecuteNonQuery("INSERT INTO [dbo].[cmpany] ([_idnum],[cmpnme]) VALUES (@idnum, @cmpnme)");
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        /// <summary>
        /// Fits Name into the 50-character cmpnme column; names of 50 or fewer characters are
        /// returned unchanged. Longer ones are cut at the last space inside the first 50
        /// characters, so no word is split. For example, a 60-character name whose last space in
        /// that window is at index 42 becomes its first 42 characters. If there is no such space,
        /// or the only one is at index 0, the first 50 characters are kept.
        /// </summary>
        private string TruncatedCompanyName()
        {
            // The company name in the database has a max size of 50 so we will convert the database name
            // to fit into the company name field. We will either truncate the name could at 50 or strip off 
            // the start of the file name before we put it to SQL.

            var truncDBName = this.Name;
            if (truncDBName.Length > 50)
            {
                if (truncDBName.Substring(0, 50).LastIndexOf(' ') > 0)
                {
                    truncDBName = truncDBName.Substring(0,
                        truncDBName.Substring(0, 50).LastIndexOf(' '));
                }
                else
                {
                    truncDBName = this.Name.Substring(0, 50);
                }
            }

            return truncDBName;
        }
        /// <summary>
        /// Asks [Common].[PredictedDateOfSpaceExhaustion] for a date, passing maxSize. A null
        /// result and any exception both yield DateTime.MaxValue, so callers cannot tell a failure
        /// from a database with no predicted date. A DBNull result ends the same way:
        /// Convert.ToDateTime throws InvalidCastException for it, and the catch turns that into
        /// MaxValue.
        /// </summary>
        public DateTime GetPredictedDateOfSpaceExhaustion()
        {
            try
            {
                decimal maxSize = 10240;
                
                using (var cxn = this.CreateConnection())
                using (var cmd = cxn.CreateCommand())
                {
                    cmd.SetParameter("maxSize", maxSize);
                    var value = cmd.ExecuteScalar("EXEC [Common].[PredictedDateOfSpaceExhaustion] @maxSize");

                    if (value is null)
                    {
                        return DateTime.MaxValue;
                    }

                    return Convert.ToDateTime(value);
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
                //Something went wrong, default this to it will never expire or auto backup.
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Passes schema to [Common].[EnableAuditTriggers] on a new connection and disposes the
        /// returned reader unread. DisableAuditTriggers makes the same call to the disabling
        /// procedure.
        /// </summary>
        public void EnableAuditTriggers(string schema)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("schema", schema);
                cmd.ExecuteStoredProcedure("[Common].[EnableAuditTriggers]").Dispose();
            }
        }
        public void DisableAuditTriggers(string schema)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("schema", schema);
                cmd.ExecuteStoredProcedure("[Common].[DisableAuditTriggers]").Dispose();
            }
        }
        /// <summary>
        /// Per-table variant that runs inside the caller's transaction, so the trigger change is
        /// undone if that transaction rolls back. DisableAuditTrigger mirrors it.
        /// </summary>
        public void EnableAuditTrigger(Transaction transaction, string schema, string table)
        {
            using (Command cmd = transaction.CreateCommand())
            {
                cmd.SetParameter("schema", schema);
                cmd.SetParameter("table", table);
                cmd.ExecuteStoredProcedure("[Common].[EnableAuditTrigger]").Dispose();
            }
        }
        public void DisableAuditTrigger(Transaction transaction, string schema, string table)
        {
            using (Command cmd = transaction.CreateCommand())
            {
                cmd.SetParameter("schema", schema);
                cmd.SetParameter("table", table);
                cmd.ExecuteStoredProcedure("[Common].[DisableAuditTrigger]").Dispose();
            }
        }
        /// <summary>
        /// Hands schema, table and retentionDays to [Common].[FlushAuditTable], which decides which
        /// rows go. FlushAuditTables does the same for a whole schema.
        /// </summary>
        public void FlushAuditTable(string schema, string table, int retentionDays)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("schema", schema);
                cmd.SetParameter("table", table);
                cmd.SetParameter("retentionDays", retentionDays);
                cmd.ExecuteStoredProcedure("[Common].[FlushAuditTable]").Dispose();
            }
        }
        public void FlushAuditTables(string schema, int retentionDays)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("schema", schema);
                cmd.SetParameter("retentionDays", retentionDays);
                cmd.ExecuteStoredProcedure("[Common].[FlushAuditTables]").Dispose();
            }
        }
        
        /// <summary>
        /// The unboxing cast needs the function to return an int value; NULL or any other type
        /// throws.
        /// </summary>
        public int GetAuditRetentionDays()
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                return (int)cmd.ExecuteScalar("SELECT [Common].[GetAuditRetentionDays]()");
            }
        }
        /// <summary>
        /// Stores days through [Common].[SetAuditRetentionDays] as parameter value;
        /// GetAuditRetentionDays reads it back through the matching function.
        /// </summary>
        public void SetAuditRetentionDays(int days)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("value", days);
                cmd.ExecuteStoredProcedure("[Common].[SetAuditRetentionDays]").Dispose();
            }
        }
        /// <summary>
        /// Runs [Common].[GetTotalRowCount] for schema. The (long) cast succeeds only if the result
        /// is a bigint, which unboxes to long.
        /// </summary>
        public long GetTotalRowCount(string schema)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("@schema", schema);
                return (long)cmd.ExecuteScalar("EXEC [Common].[GetTotalRowCount] @schema");
            }
        }

        #region [sys].[server_principals]
        /// <summary>
        /// Reads every row of [Security].[GetServerLogins] into Server.Login objects, using columns
        /// 0 to 2 as name, sysadmin flag and integrated-security flag. No filtering happens on the
        /// client side, and an empty result gives an empty list.
        /// </summary>
        public List<Server.Login> GetServerLoginsForNonSysAdmins()
        {
            var results = new List<Server.Login>();
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            using (var reader = cmd.ExecuteStoredProcedure("[Security].[GetServerLogins]"))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
						Server.Login login = new Server.Login();
                        login.Name = reader.GetString(0);
                        login.IsSysAdmin = reader.GetBoolean(1);
                        login.IntegratedSecurity = reader.GetBoolean(2);
						results.Add(login);
                    }
                }
            }
            return results;
        }

        #endregion

        #region ActiveUser
        /// <summary>
        /// One session row from [Common].[GetActiveUsers], filled column by column in
        /// GetActiveUsers.
        /// </summary>
        public class ActiveUser
        {
            public string Name { get; set; }
            public string Computer { get; set; }
            public string Application { get; set; }
            public long ProcessId { get; set; }
            public DateTime LastLogin { get; set; }
        }

        /// <summary>
        /// Returns the scalar from [Common].[GetClientApplicationName] called with null.
        /// </summary>
        public string GetProduct()
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalar(@"SELECT [Common].[GetClientApplicationName](null)");
            }
        }

        /// <summary>
        /// Lists sessions from [Common].[GetActiveUsers], passing this process's id. It drops any
        /// session whose Application exactly matches an entry in allowedApplications. Null applies
        /// the default list of one WebApi application, and an empty array turns the filter off so
        /// every row is returned. Contains on the string array compares case-sensitively.
        /// RunDatabaseMaintenance relies on the default filter to decide whether the database is
        /// idle.
        /// </summary>
        public List<ActiveUser> GetActiveUsers(string[] allowedApplications = null)
        {
            // by default we'll filter out WebApi users since they are handled dynamically.
            if (allowedApplications == null)
            {
                allowedApplications = new string[]
                {
                "Sage.100.Contractor.WebApi", 
                };
            }

            var results = new List<ActiveUser>();
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("@ProcessId", (long)Process.GetCurrentProcess().Id);
                using (var reader = cmd.ExecuteStoredProcedure("[Common].[GetActiveUsers]"))
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Column order is fixed: name, computer, application, process id as a
                            // 64-bit value, then last login.
                            ActiveUser user = new ActiveUser()
                            {
                                Name = reader.GetString(0),
                                Computer = reader.GetString(1),
                                Application = reader.GetString(2),
                                ProcessId = reader.GetInt64(3),
                                LastLogin = reader.GetDateTime(4)
                            };

                            // filter out apps that we allow connections from.
                            if (!allowedApplications.Contains(user.Application))
                            {
                                results.Add(user);
                            }
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Counts all rows in [Common].[Mutex], read WITH (NOLOCK) so the count does not wait on
        /// locks. With more than one row, it kills the sessions recorded in rows whose Name starts
        /// with Terminator¦ and whose Process is not this process, then returns timeout unchanged.
        /// With zero or one row, it kills nothing and returns 0. For example, three rows, two of
        /// them Terminator¦ rows from other processes, end those two sessions and the caller gets
        /// its timeout back.
        /// </summary>
        public int WarnActiveUsersOfTermination(int timeout)
        {
            using (var connection = this.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                int mutexCount = (int)command.ExecuteScalar("SELECT COUNT(*) FROM [Common].[Mutex] WITH (NOLOCK)");

                if (mutexCount > 1) // If there's more than one person using the database, it's risky to run the maintenance on it. 
                {
                    // The Process filter keeps rows owned by this process out of the cursor, so
                    // its own sessions are not killed.
                    command.SetParameter("Process", Process.GetCurrentProcess().Id);

                    command.ExecuteNonQuery(@"
DECLARE [CR:Security.KillNonSA] CURSOR LOCAL FOR
    SELECT [Connection] FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] LIKE N'Terminator¦%' AND [Process] != @Process
DECLARE @spid int

OPEN [CR:Security.KillNonSA]
FETCH NEXT FROM [CR:Security.KillNonSA] INTO @spid
WHILE (@@FETCH_STATUS = 0)
BEGIN
    BEGIN TRY
        DECLARE @statement nvarchar(max) = N'KILL ' + CAST(@spid AS nvarchar(max)) + N';'
        EXEC (@statement)
    END TRY
    BEGIN CATCH
    END CATCH
    FETCH NEXT FROM [CR:Security.KillNonSA] INTO @spid
END
CLOSE [CR:Security.KillNonSA]
DEALLOCATE [CR:Security.KillNonSA]
");
                }
                else
                {
                    timeout = 0;
                }
            }
            return timeout;
        }
        public void DisconnectActiveUsers()
        {
            using (var connection = this.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("@DatabaseName", this.Name);
                command.ExecuteNonQuery(@"
DECLARE [CR:Security.KillNonSA] CURSOR LOCAL FOR
    SELECT
        [sys].[sysprocesses].[spid]
    FROM [sys].[sysprocesses]
    JOIN [sys].[databases] on [sys].[databases].[database_id] = [sys].[sysprocesses].[dbid]
    JOIN [sys].[syslogins] on [sys].[syslogins].[sid] = [sys].[sysprocesses].[sid]
    WHERE [sys].[databases].[name] = @DatabaseName AND [sys].[sysprocesses].[spid] != @@SPID

DECLARE @spid int

OPEN [CR:Security.KillNonSA]
FETCH NEXT FROM [CR:Security.KillNonSA] INTO @spid
WHILE (@@FETCH_STATUS = 0)
BEGIN
    BEGIN TRY
        DECLARE @statement nvarchar(max) = N'KILL ' + CAST(@spid AS nvarchar(max)) + N';'
        EXEC (@statement)
    END TRY
    BEGIN CATCH
    END CATCH
    FETCH NEXT FROM [CR:Security.KillNonSA] INTO @spid
END
CLOSE [CR:Security.KillNonSA]
DEALLOCATE [CR:Security.KillNonSA]
");
            }
        }
        #endregion

        #region ActiveLogin
        /// <summary>
        /// Reads only column 0, the name, of each row from [Security].[GetActiveLogins].
        /// </summary>
        public List<Server.ActiveLogin> GetActiveLogins()
        {
            var results = new List<Server.ActiveLogin>();
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            using (var reader = cmd.ExecuteStoredProcedure("[Security].[GetActiveLogins]"))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        Server.ActiveLogin user = new Server.ActiveLogin()
                        {
                            Name = reader.GetString(0),
                        };
                        results.Add(user);
                    }
                }
            }
            return results;
        }
        #endregion

        /// <summary>
        /// GetUser and GetMachine each call a scalar function in [Common] on a fresh connection and
        /// cast the result to string.
        /// </summary>
        public string GetUser()
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalar("SELECT [Common].[GetUserName]()");
            }
        }
        public string GetMachine()
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalar("SELECT [Common].[GetHostName](null)");
            }
        }

        /// <summary>
        /// Sums size over the current database's data files (type 0); size counts 8 KB pages, so
        /// size × 8 is KB. For example, 1,280 pages gives 10,240 KB, which divided by 1024 is 10
        /// MB. The query returns a single summed row, but the loop would add any rows read.
        /// Convert.ToInt64 rounds the double to the nearest whole number, with halves going to the
        /// even value.
        /// </summary>
        public long GetDatabaseDataSizeInMB()
        {
            long size = 0;
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            using (var reader = cmd.ExecuteQuery(@"SELECT SUM([size] * CONVERT(float,8)) AS [Size] FROM sys.database_files WITH (NOLOCK) WHERE ([type] = 0)"))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        long o = Convert.ToInt64((reader.GetDouble(0) / 1024)); // each result should be in KB, converting to MB
                        size = size + o;// sum up all the sizes of the db and its files
                    }
                }
            }
            return size;
        }

        /// <summary>The physical file locations of each of the databases components.</summary>
        public List<string> GetPhysicalFiles()
        {
            // One entry per row of sys.database_files for the current catalog, data and log files
            // alike, in the order the server returns them.
            List<string> results = new List<string>();
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            using (var reader = cmd.ExecuteQuery(
@"SELECT [physical_name] FROM [sys].[database_files]"))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        results.Add(reader.GetString(0));
                    }
                }
            }
            return results;
        }

        #region ObjectInfo
        /// <summary>
        /// Returns schema and table pairs from [Common].[GetTableDependencies](), sorted by Level
        /// descending and then by ObjectID, schema and name, so ties are broken in a fixed order.
        /// CreateInsertScripts numbers its output files in this order.
        /// </summary>
        public List<Object> GetTableDependencies()
        {
            List<Object> results = new List<Object>();
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            using (var reader = cmd.ExecuteQuery("SELECT [SchemaName], [TableName] FROM [Common].[GetTableDependencies]() ORDER BY [Level] DESC, [ObjectID], [SchemaName], [TableName]"))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        Object info = new Object();
                        info.Schema = reader.GetString(0);
                        info.Name = reader.GetString(1);
                        results.Add(info);
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Exports every table from GetTableDependencies into its own file in directory, which is
        /// created if missing, and returns that list with Filename set. The numeric prefix is
        /// zero-padded to floor(log10(count)) + 1 digits, which is the digit count of the table
        /// count. For example, 57 tables give the format {0:00} and files 01 - [dbo].[A].sql
        /// through 57 - …, which sort by name in export order.
        /// </summary>
        public List<Object> CreateInsertScripts(string directory)
        {
            List<Object> tables = GetTableDependencies();

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            int index = 1;
            string indexFormat = "{0:" + new string('0', (int)Math.Log10(tables.Count) + 1) + "}";
            foreach (var table in tables)
            {
                table.Filename = Path.Combine(directory, string.Format(indexFormat + " - [{1}].[{2}].sql", index++, table.Schema, table.Name));
                CreateInsertScript(table, table.Filename);
            }

            return tables;
        }
        /// <summary>
        /// Like the other overload, but it keeps only tables whose Schema equals schema (all tables
        /// when schema is null or empty) and names each file like an upgrade script. The counter
        /// starts at 300 and advances only for exported tables, while the padding still comes from
        /// the count of all tables. For example, with 40 tables the format is {0:00}, so the first
        /// dbo match becomes dbo¦20.01.00.0300¦00000000-0000-0000-0020-000000000300.sql. The
        /// returned list holds every table, but only exported ones have Filename set.
        /// </summary>
        public List<Object> CreateInsertScripts(string directory, string schema) 
        {
            List<Object> tables = GetTableDependencies();

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            int index = 300;
            string indexFormat = "{0:" + new string('0', (int)Math.Log10(tables.Count) + 1) + "}";
            foreach (var table in tables)
            {
                if (String.IsNullOrEmpty(schema) || table.Schema == schema)
                {
                    // Lets format each insert statement like an upgrade script
                    table.Filename = Path.Combine(directory, string.Format("{2}¦20.01.00.0" + indexFormat + "¦00000000-0000-0000-0020-000000000"+ indexFormat + ".sql", index++, table.Schema, table.Name));
                    CreateInsertScript(table, table.Filename);
                }
            }
            return tables;

        }
        /// <summary>
        /// Writes a T-SQL script that re-inserts the rows of selectCommand into [Schema].[Name].
        /// Column names, identity and uniqueness come from FillSchema. Values are read by each
        /// schema column's ordinal, so selectCommand must return the table's columns in the order
        /// SELECT * does. StreamWriter creates or overwrites filename, and the data query runs on
        /// its own connection.
        /// </summary>
        public void CreateInsertScript(Object table, string filename, string selectCommand)
        {
            using (DataTable schema = FillSchema(table))
            {
                List<string> uniqueColumnNames = new List<string>();
                List<string> columnNames = new List<string>();
                // Set when any column is auto-increment. The script then wraps the inserts in SET
                // IDENTITY_INSERT ON and OFF so stored identity values can be inserted explicitly.
                bool hasIdentity = false;
                foreach (DataColumn column in schema.Columns)
                {
                    columnNames.Add(string.Format("[{0}]", column.ColumnName));
                    if (column.AutoIncrement)
                        hasIdentity = true;
                    if (column.Unique)
                        uniqueColumnNames.Add(column.ColumnName);
                }

                string columnNamesCommaSeparated = string.Join(",", columnNames.ToArray());

                if (uniqueColumnNames.Count > 0)
                {
                    // When any column is unique, an ORDER BY on those columns is appended, which
                    // makes the row order in the file repeatable. For example, unique columns Id
                    // and Code give " ORDER BY [Id],[Code]". The clause is appended as is, so
                    // selectCommand must end where an ORDER BY can follow.
                    string order = string.Format(" ORDER BY [{0}]", string.Join("],[", uniqueColumnNames.ToArray()));
                    selectCommand += order;
                }

                using (var stream = new StreamWriter(filename))
                {
                    // Rows are grouped 64 to an INSERT … VALUES statement, and each group ends
                    // with GO. With 130 rows, rows 1–64 and 65–128 form two full statements, each
                    // closed by GO inside the loop. Rows 129–130 form a third, closed by the GO
                    // after the loop. With exactly 128 rows, the trailing check sees 128 % 64 == 0
                    // and writes no extra GO.
                    int batchSize = 64;
                    if (hasIdentity)
                    {
                        stream.WriteLine(string.Format("SET IDENTITY_INSERT [{0}].[{1}] ON{2}GO", table.Schema, table.Name, Environment.NewLine));
                    }

                    using (var cxn = this.CreateConnection())
                    using (var cmd = cxn.CreateCommand())
                    using (var reader = cmd.ExecuteQuery(selectCommand))
                    {
                        // Reused buffer for the current row's literals, cleared before each row.
                        List<string> insertValueStrings = new List<string>(schema.Columns.Count);
                        // With no rows, no INSERT or GO is written, so only the IDENTITY_INSERT
                        // lines, if any, reach the file.
                        if (reader.HasRows)
                        {
                            int index = 0;
                            while (reader.Read())
                            {
                                // The first row of each group starts a new INSERT header; later
                                // rows in the group are preceded by a comma line.
                                if (index % batchSize == 0)
                                    stream.WriteLine(string.Format("INSERT INTO [{0}].[{1}] ({2}) VALUES", table.Schema, table.Name, columnNamesCommaSeparated));
                                else
                                    stream.WriteLine(",");
                                ++index;

                                insertValueStrings.Clear();

                                foreach (DataColumn column in schema.Columns)
                                {
                                    // NULL is checked first so the typed getters below are never
                                    // called on a null value.
                                    if (reader.IsDBNull(column.Ordinal))
                                    {
                                        insertValueStrings.Add("NULL");
                                        continue;
                                    }

                                    // The literal form is chosen by the .NET type name of the
                                    // schema column.
                                    switch (column.DataType.Name)
                                    {
                                        case "Boolean":
                                            bool b = reader.GetBoolean(column.Ordinal);
                                            insertValueStrings.Add((b) ? "1" : "0");
                                            continue;
                                        case "DateTime":
                                            // DateTime is written as an ISO 8601 string with
                                            // milliseconds using the invariant culture, so the
                                            // output does not depend on the machine's regional
                                            // settings.
                                            insertValueStrings.Add(string.Format("'{0}'", reader.GetDateTime(column.Ordinal).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)));
                                            continue;
                                        case "TimeSpan":
                                            // The TimeSpan is formatted without a culture, which
                                            // gives the constant form such as 01:02:03, placed
                                            // inside quotes.
                                            insertValueStrings.Add(string.Format("'{0}'", reader.GetTimespan(column.Ordinal)));
                                            continue;
                                        case "Guid":
                                            // Guid is written in its default hyphenated form
                                            // inside quotes, which SQL Server converts to
                                            // uniqueidentifier.
                                            insertValueStrings.Add(string.Format("'{0}'", reader.GetGuid(column.Ordinal)));
                                            continue;
                                        case "String":
                                            // Strings become N'…' Unicode literals after
                                            // EscapeQuotes is applied to the text.
                                            var s = reader.GetString(column.Ordinal);
                                            var str = s.EscapeQuotes();
                                            insertValueStrings.Add(string.Format("N'{0}'", str));
                                            continue;
                                        default:
                                            // Everything else, such as numeric types, is formatted
                                            // with the invariant culture, so decimals always use a
                                            // period.
                                            var value = reader.GetValue(column.Ordinal);
                                            // A byte[] becomes a hexadecimal binary literal:
                                            // BitConverter gives 0A-FF for {0x0A,0xFF}, and
                                            // removing the dashes yields 0x0AFF.
                                            if (value is byte[] bytes)
                                                insertValueStrings.Add("0x" + BitConverter.ToString(bytes).Replace("-", string.Empty));
                                            else
                                                insertValueStrings.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
                                            continue;
                                    }
                                }

                                var rowInsertValuesList = string.Join(",", insertValueStrings.ToArray());
                                var rowInsertString = string.Format("({0})", rowInsertValuesList);
                                stream.Write(rowInsertString);

                                // After the 64th row of a group, GO closes the statement so the
                                // next row starts a new INSERT.
                                if (index % batchSize == 0)
                                    stream.WriteLine(string.Format("{0}GO{0}", Environment.NewLine));
                            }
                            // Closes a final partial group.
                            if (index % batchSize != 0)
                                stream.WriteLine(string.Format("{0}GO", Environment.NewLine));
                        }
                    }

                    if (hasIdentity)
                    {
                        stream.WriteLine(string.Format("SET IDENTITY_INSERT [{0}].[{1}] OFF{2}GO", table.Schema, table.Name, Environment.NewLine));
                    }

                }
            }
        }

        /// <summary>
        /// Exports the whole table with SELECT * FROM [Schema].[Name]; schema and name are placed
        /// inside the brackets as given.
        /// </summary>
        public void CreateInsertScript(Object table, string filename)
        {
            string select = string.Format("SELECT * FROM [{0}].[{1}]", table.Schema, table.Name);
            CreateInsertScript(table, filename, select);
        }
        /// <summary>
        /// Builds an empty DataTable named [Schema].[Name] whose columns carry the table's source
        /// metadata as read by SqlDataAdapter.FillSchema with SchemaType.Source. That metadata
        /// includes the AutoIncrement and Unique flags that CreateInsertScript uses. CommandTimeout
        /// 0 lets the command wait without limit. The caller owns the returned table and disposes
        /// it.
        /// </summary>
        public DataTable FillSchema(Object table)
        {
            DataTable schema = null;
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                cmd.command.CommandType = CommandType.Text;
                cmd.command.CommandText = string.Format("SELECT * FROM [{0}].[{1}]", table.Schema, table.Name);
                cmd.command.CommandTimeout = 0;
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd.command))
                {
                    schema = new DataTable(string.Format("[{0}].[{1}]", table.Schema, table.Name));
                    // The invariant locale keeps the table's string comparisons and formatting
                    // independent of the machine's culture.
                    schema.Locale = CultureInfo.InvariantCulture;
                    adapter.FillSchema(schema, SchemaType.Source);
                }
            }
            return schema;

        }

        #endregion

        #region Exclusive Access
        /// <summary>
        /// Disposes any earlier Mutex first, so at most one is held per Database, then creates one
        /// named ExclusiveAccess for this database.
        /// </summary>
        public void SetExclusiveAccess()
        {
            ClearExlusiveAccess();
            ExclusiveAccessMutex = new Mutex(this, "ExclusiveAccess");
        }
        /// <summary>
        /// Can be called when nothing is held; it then only sets the field to null.
        /// </summary>
        public void ClearExlusiveAccess()
        {
            if (ExclusiveAccessMutex != null)
                ExclusiveAccessMutex.Dispose();
            ExclusiveAccessMutex = null;
        }
        #endregion

        #region Upgrade Script Logic

        #region Version Class Implementation

        /// <summary>
        /// Immutable version made of major, minor and a decimal revision, written as four
        /// dot-separated parts of which the last two form the revision. Ordering compares Major,
        /// then Minor, then Revision. That is the key order of the SortedDictionary used by
        /// UpgradeDatabase, so scripts run in this order.
        /// </summary>
        public class Version : IComparable, IComparable<Version>, IEquatable<Version>
        {
            /// <summary>
            /// All-zero instance returned by Empty and tested by IsNullOrEmpty.
            /// </summary>
            private static readonly Version EmptyVersion = new Version();

            private readonly int major;
            private readonly int minor;
            /// <summary>
            /// A decimal, so 1.5 and 1.5000 compare equal even though ToString writes at least four
            /// fractional digits.
            /// </summary>
            private readonly decimal revision;

            /// <summary>
            /// Leaves all parts zero, the same value as Empty.
            /// </summary>
            public Version()
            {
            }

            /// <summary>
            /// Parses the text with Parse and copies its parts; the exceptions Parse throws
            /// propagate.
            /// </summary>
            public Version(string version)
            {
                Version v = Parse(version);
                this.major = v.Major;
                this.minor = v.Minor;
                this.revision = v.Revision;
            }

            /// <summary>
            /// Rejects negative parts with ArgumentOutOfRangeException; zero is allowed.
            /// </summary>
            public Version(int major, int minor, decimal revision)
            {
                if (major < 0)
                    throw new ArgumentOutOfRangeException("major", major, "The major version needs to be positive.");
                if (minor < 0)
                    throw new ArgumentOutOfRangeException("minor", minor, "The minor version needs to be positive.");
                if (revision < 0)
                    throw new ArgumentOutOfRangeException("revision", revision, "The revision number needs to be positive.");

                this.major = major;
                this.minor = minor;
                this.revision = revision;
            }

            public static Version Empty
            {
                get { return EmptyVersion; }
            }

            public int Major
            {
                get { return this.major; }
            }

            public int Minor
            {
                get { return this.minor; }
            }

            public decimal Revision
            {
                get { return this.revision; }
            }

            /// <summary>
            /// Needs exactly four period-separated parts: the first two are the int major and
            /// minor, and the last two are joined with a period and read as the decimal revision.
            /// For example, "20.1.0.0300" gives major 20, minor 1 and revision 0.0300, while
            /// "1.2.3" throws ArgumentException for having three parts. Non-numeric or empty parts
            /// throw FormatException and out-of-range numbers throw OverflowException, both from
            /// Convert with the invariant culture.
            /// </summary>
            public static Version Parse(string version)
            {
                if (version == null)
                    throw new ArgumentNullException("version");

                if (version.Length == 0)
                    throw new ArgumentException("version.Length cannot equal 0", "version");

                string[] values = version.Split('.');
                if (values.Length != 4)
                    throw new ArgumentException("version needs to have four numeric parts separated by periods.", "version");

                int major = Convert.ToInt32(values[0], CultureInfo.InvariantCulture);
                if (major < 0)
                    throw new ArgumentOutOfRangeException("version", major, "The major version needs to be positive.");
                int minor = Convert.ToInt32(values[1], CultureInfo.InvariantCulture);
                if (minor < 0)
                    throw new ArgumentOutOfRangeException("version", minor, "The minor version needs to be positive.");

                decimal revision = 0;
                string revisionText = values[2] + "." + values[3];
                revision = Convert.ToDecimal(revisionText, CultureInfo.InvariantCulture);
                if (revision < 0)
                    throw new ArgumentOutOfRangeException("version", revision, "The revision number needs to be positive.");

                return new Version(major, minor, revision);
            }

            /// <summary>
            /// Returns false and logs for the exception types Parse can throw. These are
            /// ArgumentException (including ArgumentNullException and ArgumentOutOfRangeException),
            /// FormatException, and ArithmeticException, which covers OverflowException. result is
            /// null on failure.
            /// </summary>
            public static bool TryParse(string version, out Version result)
            {
                result = null;
                try
                {
                    result = Version.Parse(version);
                    return true;
                }
                catch (ArgumentException ex)
                {
                    Log.Exception(ex);
                }
                catch (FormatException ex)
                {
                    Log.Exception(ex);
                }
                catch (ArithmeticException ex)
                {
                    Log.Exception(ex);
                }
                return false;
            }

            /// <summary>
            /// Casting to object tests for null without recursing into this operator. Two nulls are
            /// equal; a null and a non-null are not.
            /// </summary>
            public static bool operator ==(Version version1, Version version2)
            {
                if ((object)version1 == null)
                    return (object)version2 == null;

                return version1.Equals(version2);
            }

            public static bool operator !=(Version version1, Version version2)
            {
                return !(version1 == version2);
            }

            /// <summary>
            /// Throws ArgumentNullException when the left side is null. A null right side counts as
            /// smaller because CompareTo returns 1 for it.
            /// </summary>
            public static bool operator <(Version version1, Version version2)
            {
                if ((object)version1 == null)
                    throw new ArgumentNullException("version1");

                return version1.CompareTo(version2) < 0;
            }

            public static bool operator <=(Version version1, Version version2)
            {
                if ((object)version1 == null)
                    throw new ArgumentNullException("version1");

                return version1.CompareTo(version2) <= 0;
            }

            /// <summary>
            /// &gt; and &gt;= swap the operands into &lt; and &lt;=, so it is the right-hand value
            /// that must not be null.
            /// </summary>
            public static bool operator >(Version version1, Version version2)
            {
                return version2 < version1;
            }

            public static bool operator >=(Version version1, Version version2)
            {
                return version2 <= version1;
            }

            public static bool IsNullOrEmpty(Version value)
            {
                return (object)value == null || value.Equals(Version.EmptyVersion);
            }

            #region IComparable Members

            /// <summary>
            /// Non-generic comparison: null sorts below any Version, and any other type throws
            /// ArgumentException.
            /// </summary>
            int IComparable.CompareTo(object obj)
            {
                if (obj == null)
                    return 1;

                Version target = obj as Version;
                if ((object)target == null)
                {
                    string message = string.Format(CultureInfo.CurrentCulture, "object needs to be of type {0}", typeof(Version).Name);
                    throw new ArgumentException(message, "obj");
                }

                return CompareTo(target);
            }

            #endregion

            #region IComparable<Version> Members

            public int CompareTo(Version other)
            {
                if ((object)other == null)
                    return 1;

                if (Major != other.Major)
                    return Major < other.Major ? -1 : 1;
                if (Minor != other.Minor)
                    return Minor < other.Minor ? -1 : 1;
                if (Revision != other.Revision)
                    return Revision <= other.Revision ? -1 : 1;

                return 0;
            }

            #endregion

            #region IEquatable<Version> Members

            /// <summary>
            /// Any non-Version object becomes null through as and so compares unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                Version target = obj as Version;
                return Equals(target);
            }

            public bool Equals(Version other)
            {
                return (object)other != null && this.Major == other.Major
                    && this.Minor == other.Minor
                    && this.Revision == other.Revision;
            }

            #endregion 

            /// <summary>
            /// Combines the parts with multiplier 31. Using decimal's own hash keeps equal
            /// revisions such as 1.5 and 1.50 on the same hash, matching Equals.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 713 + this.Major;
                hash = (hash * 31) + this.Minor;
                hash = (hash * 31) + this.Revision.GetHashCode();
                return hash;
            }

            /// <summary>
            /// Writes the revision with at least four decimal places, so Version(20, 1, 0.03M)
            /// prints as 20.1.0.0300, and Parse reads that back as an equal value.
            /// </summary>
            public override string ToString()
            {
                string revisionText = Revision.ToString("0.0000########################", CultureInfo.InvariantCulture);
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", Major, Minor, revisionText);
            }
        }
        #endregion

        #region Object

        /// <summary>
        /// Simple holder for a schema-qualified database object. GetTableDependencies fills Schema
        /// and Name, and the CreateInsertScripts overloads set Filename.
        /// </summary>
        public class Object
        {
            public Object() { }
            public Object(string schema, string name)
            {
                Schema = schema;
                Name = name;
            }

            public string Schema { get; set; }
            public string Name { get; set; }
            public string Comment { get; set; }
            public string Type { get; set; }
            public string Contents { get; set; }
            public string Filename { get; set; }
        }
        #endregion

        /// <summary>
        /// Scans the assembly's manifest resources for names that start with folderName (ordinal,
        /// case-sensitive) and end in .sql (case-insensitive). For each, it strips the folder
        /// prefix plus one separator character and the four-character extension, and passes the
        /// rest to UpgradeScript.Parse. The highest Version among non-null results wins; with no
        /// match the result is 0.0.0, equal to Empty. For example, folder Scripts and resource
        /// Scripts.dbo¦20.01.00.0300¦x.sql pass dbo¦20.01.00.0300¦x to Parse.
        /// </summary>
        public static Version GetLatestScriptVersion(Assembly assembly, string folderName)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            Database.Version maxVersion = new Database.Version(0, 0, decimal.Zero);
            foreach (string resourceName in assembly.GetManifestResourceNames())
            {
                if (resourceName.StartsWith(folderName, StringComparison.Ordinal) && resourceName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
                {
                    string embeddedFilename = resourceName;
                    embeddedFilename = embeddedFilename.Remove(0, folderName.Length + 1);
                    embeddedFilename = embeddedFilename.Remove(embeddedFilename.Length - 4, 4);

                    UpgradeScript u = UpgradeScript.Parse(embeddedFilename);
                    if (u != null && u.Version > maxVersion)
                    {
                        maxVersion = u.Version;
                    }
                }
            }
            return maxVersion;
        }

        /// <summary>
        /// Recovery models accepted by SetRecoveryMode, which turns each into SQL text through
        /// SQLString.
        /// </summary>
        public enum RecoveryMode
        {
            Full,
            BulkLogged,
            Simple
        }

        /// <summary>
        /// Looks up sentry in [Upgrade].[Sentry] and returns false only when there is no row. If a
        /// row exists, its stored checksum must equal checksum, ignoring case, or an exception
        /// naming filename is thrown because the script text no longer matches what ran. Both
        /// queries share one command and its Sentry parameter.
        /// </summary>
        public bool HasUpgradeScriptBeenExecuted(string filename, Guid sentry, string checksum)
        {
            using (var connection = this.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("Sentry", sentry);

                // Has the file been executed already?
                bool hasBeenExecuted = (bool)command.ExecuteScalar(@"IF (EXISTS(SELECT * FROM [Upgrade].[Sentry] WHERE [Upgrade].[Sentry].[Sentry] = @Sentry)) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)");

                // If the script was already executed then make sure the contents of the script has not changed.
                if (hasBeenExecuted)
                {
                    string databaseChecksum = (string)command.ExecuteScalar(@"SELECT [Checksum] FROM [Upgrade].[Sentry] WHERE [Upgrade].[Sentry].[Sentry] = @Sentry");
                    if (!checksum.Equals(databaseChecksum, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new Exception(string.Format("The database upgrade script named: '{0}' has changed after it was last run against this database.", filename));
                    }
                }

                return hasBeenExecuted;
            }
        }

        /// <summary>
        /// Records a run by inserting sentry, file name and checksum; it always inserts and never
        /// updates. UpgradeDatabase calls it only after HasUpgradeScriptBeenExecuted has returned
        /// false.
        /// </summary>
        public void MarkUpgradeScriptExecuted(Guid sentry, string fileName, string checksum)
        {
            using (var connection = this.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("Sentry", sentry);
                command.SetParameter("Filename", fileName);
                command.SetParameter("Checksum", checksum);
                command.ExecuteNonQuery(@"INSERT INTO [Upgrade].[Sentry]([Sentry],[Filename],[Checksum]) VALUES (@Sentry, @Filename, @Checksum)");
            }
        }

        /// <summary>
        /// Upgrades from the version currently stored in the database up to destination; a null
        /// destination means no upper limit.
        /// </summary>
        public Database.Version UpgradeDatabase(Assembly assembly, string folderName, Database.Version destination)
        {
            return this.UpgradeDatabase(assembly, folderName, this.GetVersion(), destination);
        }

        /// <summary>
        /// Checks every embedded script against the sentry table, using the stored version as the
        /// current one.
        /// </summary>
        public Database.Version EnsureScriptIntegrity(Assembly assembly, string folderName, Database.Version destination)
        {
            return this.EnsureScriptIntegrity(assembly, folderName, this.GetVersion(), destination);

        }

        /// <summary>
        /// Goes through every script in folderName in version order, whatever its version, and
        /// requires each one to be recorded in [Upgrade].[Sentry] with an unchanged checksum. The
        /// first unrecorded script throws with its filename, and a changed one throws from
        /// HasUpgradeScriptBeenExecuted. On success it returns the version stored in the database,
        /// which this method does not change.
        /// </summary>
        public Database.Version EnsureScriptIntegrity(Assembly assembly, string folderName, Database.Version currentVersion, Database.Version destinationVersion)
        {
            Database.Version originalVersion = Database.Version.Empty;
            // Read all embedded .SQL resources as upgrade scripts.
            SortedDictionary<Database.Version, UpgradeScript> upgradeScripts = NorveTor.SQL.Server.ReadUpgradeScripts(assembly, folderName);

            foreach (KeyValuePair<Database.Version, UpgradeScript> kvp in upgradeScripts)
            {
                Database.Version version = kvp.Key;
                UpgradeScript script = kvp.Value;
                if (!this.HasUpgradeScriptBeenExecuted(script.Filename, script.Sentry, ComputeChecksum(script.Contents)))
                {
                    throw new Exception(string.Format("The database script '{0}' has not been executed against the database.", script.Filename));
                }
            }

            return this.GetVersion();
        }
        
        /// <summary>
        /// Runs, in ascending version order, each script whose version is above currentVersion and
        /// not above destinationVersion (null means no limit). A script already recorded with a
        /// matching checksum is not run again, but the stored version is still set to its version,
        /// so an interrupted upgrade resumes at the right point. For example, with current
        /// 1.0.0.0001, scripts …0002 to …0004 and destination …0003, two scripts run and the
        /// database ends at 1.0.0.0003.
        /// </summary>
        public Database.Version UpgradeDatabase(Assembly assembly, string folderName, Database.Version currentVersion, Database.Version destinationVersion)
        {
            Database.Version originalVersion = Database.Version.Empty;
            // Read all embedded .SQL resources as upgrade scripts.
            SortedDictionary<Database.Version, UpgradeScript> upgradeScripts = NorveTor.SQL.Server.ReadUpgradeScripts(assembly, folderName);

            {
                foreach (KeyValuePair<Database.Version, UpgradeScript> kvp in upgradeScripts)
                {
                    Database.Version version = kvp.Key;
                    UpgradeScript script = kvp.Value;

                    if (version > currentVersion) 
                    {
                        if (destinationVersion == null || version <= destinationVersion)
                        {
                            if (!this.HasUpgradeScriptBeenExecuted(script.Filename, script.Sentry, ComputeChecksum(script.Contents)))
                            {
                                // Execution comes before marking, so a failed script leaves no
                                // sentry row, the stored version stays where it was, and the
                                // script is tried again next time.
                                this.ExecuteScript(script);
                                this.MarkUpgradeScriptExecuted(script.Sentry, script.Filename, ComputeChecksum(script.Contents));
                            }
                            // The version is stamped after each script rather than once at the
                            // end, so the stored version tracks each completed step.
                            this.SetVersionForUpdater(script.Version);
                        }
                    }
                }
            }

            // Reads the version back from the database instead of returning the last script's
            // version.
            return this.GetVersion();

        }

        /// <summary>
        /// MD5 of the UTF-8 bytes, written as 32 uppercase hex digits without dashes; this is the
        /// value stored in and compared against [Upgrade].[Sentry].
        /// </summary>
        private static string ComputeChecksum(string s)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                return BitConverter.ToString(md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s))).Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
            }
        }


        #endregion

        #region Database Versioning
        /// <summary>
        /// Delegates to Connection.MarkAsCorrupted; the versioning helpers below follow the same
        /// one-connection pattern.
        /// </summary>
        public void MarkAsCorrupted(string reason)
        {
            using (Connection cxn = this.CreateConnection())
            {
                cxn.MarkAsCorrupted(reason);
            }
        }
        public string GetDatabaseType()
        {
            using (Connection cxn = this.CreateConnection())
            {
                return cxn.GetDatabaseType();
            }
        }
        /// <summary>
        /// Reads the stored version through Connection.GetVersion; UpgradeDatabase and
        /// EnsureScriptIntegrity both call this.
        /// </summary>
        public Version GetVersion()
        {
            using (Connection cxn = this.CreateConnection())
            {
                return cxn.GetVersion();
            }
        }
        public void SetVersion(Version version)
        {
            using (Connection cxn = this.CreateConnection())
            {
                cxn.SetVersion(version);
            }
        }
        /// <summary>
        /// Versions below 0.0.0.0003 are stored as text in the Sage.Database.Version extended
        /// property, and that threshold and above go through Connection.SetVersion. For example,
        /// 0.0.0.0002 is written as the text 0.0.0.0002, while 0.0.0.0005 goes through SetVersion.
        /// </summary>
        public void SetVersionForUpdater(Version version)
        {
            if (version < new Version(0, 0, 0.0003M))
            {
                // Older versions of the Updater / Configurator need's string
                SetExtendedProperty("Sage.Database.Version", version.ToString());
            }
            else
            {
                using (Connection cxn = this.CreateConnection())
                {
                    cxn.SetVersion(version);
                }
            }
        }

        /// <summary>
        /// Reads extended property Sage.Database.Version.&lt;name&gt; and parses it; text that is
        /// not in the four-part form makes the Version constructor throw.
        /// </summary>
        public Version GetNamedVersion(string name)
        {
            return new Version(GetExtendedProperty_String("Sage.Database.Version." + name));
        }
        /// <summary>
        /// Stores version.ToString(), which GetNamedVersion parses back to an equal Version.
        /// </summary>
        public void SetNamedVersion(string name, Version version)
        {
            SetExtendedProperty("Sage.Database.Version." + name, version.ToString());
        }
        #endregion

        #region Extended Properties
        /// <summary>
        /// Drops the database-level property only if fn_listextendedproperty finds it, so dropping
        /// a missing property is not an error.
        /// </summary>
        public void DropExtendedProperty(string name)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("name", name);
                cmd.ExecuteNonQuery(@"
IF (EXISTS(SELECT * FROM [sys].[fn_listextendedproperty] (@name, null, null, null, null, null, null)))
    EXEC [sys].[sp_dropextendedproperty] @name
");
            }
        }
        /// <summary>
        /// The sql_variant value is cast to nvarchar(max), and COALESCE turns a NULL value into an
        /// empty string.
        /// </summary>
        public string GetExtendedProperty_String(string name)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("name", name);
                return (string)cmd.ExecuteScalar(@"SELECT COALESCE(CAST([value] AS [nvarchar](max)), N'') FROM [sys].[fn_listextendedproperty](@name,null,null,null,null,null,null)");
            }
        }

        /// <summary>
        /// Reads the value cast to datetime2; SetExtendedProperty(string, DateTime?) is the
        /// matching writer.
        /// </summary>
        public DateTime? GetExtendedProperty_DateTime(string name)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("name", name);
                return (DateTime?)cmd.ExecuteScalar(@"SELECT CAST([value] as datetime2) FROM [sys].[fn_listextendedproperty](@name,null,null,null,null,null,null)");
            }
        }

        /// <summary>
        /// String values are written through Connection.SetExtendedProperty.
        /// </summary>
        public void SetExtendedProperty(string name, string value)
        {
            using (Connection cxn = this.CreateConnection())
            {
                cxn.SetExtendedProperty(name, value);
            }
        }
        /// <summary>
        /// Adds the property when fn_listextendedproperty finds none and updates it otherwise, so
        /// repeated calls overwrite the value.
        /// </summary>
        public void SetExtendedProperty(string name, DateTime? value)
        {
            using (Connection cxn = this.CreateConnection())
            using (Command cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("name", name);
                cmd.SetParameter("value", value);
                cmd.ExecuteNonQuery(@"
IF (NOT EXISTS(SELECT * FROM [sys].[fn_listextendedproperty] (@name, null, null, null, null, null, null)))
    EXEC [sys].[sp_addextendedproperty] @name, @value, null, null, null, null, null, null
ELSE
    EXEC [sys].[sp_updateextendedproperty] @name, @value, null, null, null, null, null, null
");
            }
        }
        #endregion

        #region Execute NonQuery
        /// <summary>
        /// P/Invoke of the Win32 NetUserModalsGet. At level 0 it returns a USER_MODALS_INFO_0
        /// buffer that the caller must free with NetApiBufferFree; only GetMinimumPasswordLength
        /// calls it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint NetUserModalsGet(
           [MarshalAs(UnmanagedType.LPWStr)] string server,
           int level, out IntPtr BufPtr);

        /// <summary>
        /// Field order and sizes mirror the Win32 USER_MODALS_INFO_0 structure so
        /// Marshal.PtrToStructure can read the buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct USER_MODALS_INFO_0
        {
            public int usrmod0_min_passwd_len;
            public int usrmod0_max_passwd_age;
            public int usrmod0_min_passwd_age;
            public int usrmod0_force_logoff;
            public int usrmod0_password_hist_len;
        }

        [System.Runtime.InteropServices.DllImport("Netapi32.dll", SetLastError = true)]
        static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// Runs one statement on a new connection and returns the count that
        /// Command.ExecuteNonQuery reports.
        /// </summary>
        public int ExecuteNonQuery(string statement)
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return cmd.ExecuteNonQuery(statement);
            }
        }
        /// <summary>
        /// Runs the statement inside the caller's transaction; no connection is created here.
        /// </summary>
        public int ExecuteNonQuery(Transaction transaction, string statement)
        {
            using (var cmd = transaction.CreateCommand())
            {
                return cmd.ExecuteNonQuery(statement);
            }
        }

        /// <summary>
        /// Splits the script at lines holding only GO (any case, trailing whitespace allowed) and
        /// runs each non-empty piece after token replacement, all on one shared connection and
        /// command. Application.DoEvents is called before each batch so a Windows Forms message
        /// loop keeps pumping during long scripts. A failing batch is logged and rethrown, wrapped
        /// with the script name, filename and batch text. Returns the sum of the affected-row
        /// counts.
        /// </summary>
        public int ExecuteScript(UpgradeScript script)
        {
            int rows = 0;

            string[] statements = System.Text.RegularExpressions.Regex.Split(script.Contents, "^GO(\\s)*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                foreach (var substatement in statements)
                {
                    if (!string.IsNullOrEmpty(substatement))
                    {
                        System.Windows.Forms.Application.DoEvents();
                        try
                        {
                            rows += cmd.ExecuteNonQuery(ReplaceTokens(substatement, script));
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex);
                            throw new Exception(string.Format("Upgrade script error.\n\nName: {0}.\n\nFilename: {1}.\n\nStatement: {2}.\n\nError: {3}", script.Name, script.Filename, substatement, ex.Message), ex);
                        }
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Applies two substitutions to a batch. For the script whose version is exactly
        /// 0.0.0.0005, a fixed quoted placeholder is replaced by a quoted GeneratePassword result,
        /// once per batch that contains it. Every batch also has «DotNetAssemblies» replaced by the
        /// directory from GetDotNet4XAssembliesDirectory.
        /// </summary>
        private string ReplaceTokens(string source, UpgradeScript script)
        {
            string target = source;

            if ((script.Version == new Version(0, 0, 0.0005M)) && target.Contains("N'$01tintin'"))
                target = target.Replace("N'$01tintin'", string.Format("N'{0}'", GeneratePassword())); // Token for master database login.

            // «DotNetAssemblies» replacement
            target = target.Replace("«DotNetAssemblies»", GetDotNet4XAssembliesDirectory());

            return target;
        }

        /// <summary>
        /// Returns the PathToDotNetAssemblies setting when it is non-empty; otherwise returns the
        /// .NET Framework 4 directory under %windir%, with the variable expanded.
        /// </summary>
        private string GetDotNet4XAssembliesDirectory()
        {
            // The setting PathToDotNetAssemblies overrides the value used.  
            // Instructions:  
            //    Open settings as normal, go to Configuration->Settings->Local Machine->NorveTor.SQL
            //    Add the key "PathToDotNetAssemblies" and value to the path where to find your CLR assembly files

            var targetFrameworkDirectoryOverride = Settings.Shared.GetSetting("PathToDotNetAssemblies");
            if (string.IsNullOrEmpty(targetFrameworkDirectoryOverride))
            {
                return Environment.ExpandEnvironmentVariables(@"%windir%\Microsoft.NET\Framework\v4.0.30319");
            }
            else
            {
                return targetFrameworkDirectoryOverride;
            }
        }

        /// <summary>
        /// Reads the local machine's minimum password length through NetUserModalsGet, addressing
        /// the machine as two backslashes plus Environment.MachineName. Returns 0 when the call
        /// returns a non-zero status or anything throws. The finally block frees the buffer
        /// whenever one was returned, including after a failed PtrToStructure.
        /// </summary>
        private static int GetMinimumPasswordLength()
        {
            int returnValue = 0;
            try
            {
                IntPtr pBuf = IntPtr.Zero;
                try
                {
                    USER_MODALS_INFO_0 umiA;
                    umiA = new USER_MODALS_INFO_0();
                    uint retVal = NetUserModalsGet("\\\\" + Environment.MachineName, 0, out pBuf);
                    if (retVal == 0)
                    {
                        umiA = (USER_MODALS_INFO_0)Marshal.PtrToStructure(pBuf, typeof(USER_MODALS_INFO_0));
                        returnValue = umiA.usrmod0_min_passwd_len;
                    }
                }
                finally
                {
                    if (pBuf != System.IntPtr.Zero)
                    {
                        NetApiBufferFree(pBuf);
                    }
                    pBuf = System.IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Draws four bytes from rng, reads them as a uint and reduces it modulo maxExclusive,
        /// giving a value from 0 to maxExclusive − 1; for example, maxExclusive 3 yields 0, 1 or 2.
        /// maxExclusive must be positive, since 0 makes the modulo throw DivideByZeroException.
        /// </summary>
        private static int NextSecure(RandomNumberGenerator rng, int maxExclusive)
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxExclusive);
        }
        
        /// <summary>
        /// Chooses the value ReplaceTokens inserts, in three steps. A MasterDatabaseKeyOverride
        /// setting wins and is returned after FlipSetting is called on it. Next comes a persistent
        /// per-account setting, returned after an attempt to encrypt its settings file whose
        /// failure is only logged. Otherwise a random value is built: a leading $ followed by one
        /// character per unit of the Windows minimum password length, or 16 characters when that
        /// length is 0, giving 17 in total.
        /// </summary>
        public static string GeneratePassword()
        {
           if (Settings.Shared.IsSet("MasterDatabaseKeyOverride"))
            {
                // Can override hard-coded password via debug switch
                var settingValueOverride = Settings.Shared.GetSetting("MasterDatabaseKeyOverride");
                // Clear the setting switch
                Settings.Shared.FlipSetting("MasterDatabaseKeyOverride");

                return settingValueOverride;
            }

            // The account key is the domain, or the machine name when the domain is empty, then an
            // underscore and the user name. For example, domain CORP and user ops give CORP_ops,
            // so the setting checked is MasterDatabaseKeyOverride_Persistent_CORP_ops.
            string value = ((String.IsNullOrEmpty(Environment.UserDomainName)) ? Environment.MachineName : Environment.UserDomainName) + "_" + Environment.UserName;
            string settingName = "MasterDatabaseKeyOverride_Persistent_" + value;

            if (Settings.Shared.IsSet(settingName))
            {
                string settingsFile = System.IO.Path.Combine(Settings.Shared.GetPath(), settingName);
                try
                {
                    Sage.IO.File.Encrypt(settingsFile);
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                }

                return Settings.Shared.GetSetting(settingName);
            }

            try
            {
                string pwd = "$";

                using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
                {
                    int pwdLen = GetMinimumPasswordLength();
                    if (pwdLen == 0)
                        pwdLen = 16; // to be on safe side

                    while (pwdLen-- > 0)
                    {
                        // Picks one of three character classes for each position: 0 gives a digit,
                        // 1 an uppercase letter and 2 a lowercase letter. Each is offset from '0',
                        // 'A' or 'a' by a second NextSecure draw.
                        int rnval = NextSecure(rnd, 3);

                        if (rnval == 0)
                            pwd += Convert.ToChar(NextSecure(rnd, 0x39 - 0x30) + 0x30); // generate a number
                        else if (rnval == 1)
                            pwd += Convert.ToChar(NextSecure(rnd, 'Z' - 'A') + 'A'); // generate an upper case character
                        else if (rnval == 2)
                            pwd += Convert.ToChar(NextSecure(rnd, 'z' - 'a') + 'a'); // generate a lower case character
                    }
                }

                return pwd;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return "$123ABCabcp@$$w0rd";
            }
        }

        /// <summary>
        /// Same GO splitting and DoEvents pumping as ExecuteScript(UpgradeScript), but with no
        /// token replacement and no wrapping, so a failing batch's exception propagates as thrown.
        /// </summary>
        public int ExecuteScript(string script)
        {
            int rows = 0;

            string[] statements = System.Text.RegularExpressions.Regex.Split(script, "^GO(\\s)*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                foreach (var substatement in statements)
                {
                    if (!string.IsNullOrEmpty(substatement))
                    {
                        System.Windows.Forms.Application.DoEvents();
                        rows += cmd.ExecuteNonQuery(substatement);
                    }
                }
            }

            return rows;
        }
        #endregion

        #region Execute SELECT-ing Queries
        /// <summary>
        /// Delegates to Connection.ObjectExists for schema and name.
        /// </summary>
        public bool ObjectExists(string schema, string name)
        {
            using (var cxn = this.CreateConnection())
            {
                return cxn.ObjectExists(schema, name);
            }
        }
        
        /// <summary>
        /// Computes size × 8 / 1024 as an int number of MB for the current database's files of type
        /// 0 or 2 that are not dropped and are joined to a filegroup. The query has no SUM, so it
        /// produces one value per file. The cast expects the scalar to come back as int.
        /// </summary>
        public int DatabaseSizeInMB()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (int)cmd.ExecuteScalar(@"SELECT CAST(((s.size * CONVERT(float,8)) / 1024) AS int) AS [Size] FROM sys.filegroups AS g INNER JOIN sys.master_files AS s ON ((s.type = 2 or s.type = 0) and s.database_id = db_id() and (s.drop_lsn IS NULL)) AND (s.data_space_id=g.data_space_id)");
            }
        }

        /// <summary>
        /// Type R restricts the match to database roles.
        /// </summary>
        public bool HasRole(string roleName)
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("roleName", roleName);
                return (bool)cmd.ExecuteScalar(@"IF (EXISTS(SELECT * FROM [sys].[database_principals] WHERE [name] = @roleName AND [type] IN (N'R'))) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)");
            }
        }
        /// <summary>
        /// Types S and U are SQL users and Windows users, so roles, groups and other principal
        /// types don't count.
        /// </summary>
        public bool HasUser(string userName)
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("@userName", userName);
                return (bool)cmd.ExecuteScalar(@"IF (EXISTS(SELECT * FROM [sys].[database_principals] WHERE [name] = @userName AND [type] IN (N'S',N'U'))) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)");
            }
        }
        /// <summary>
        /// A login that Server.IsLoginSysAdmin reports as sysadmin can always connect. Otherwise
        /// the user needs a CONNECT permission (type CO) in state G (granted) or W (granted with
        /// grant option) on a principal whose name matches in upper case. A DENY or no row gives
        /// false.
        /// </summary>
        public bool UserCanConnect(string userName)
        {
            if (this.Server.IsLoginSysAdmin(userName))
                return true;

            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("@userName", userName);
                return (bool)cmd.ExecuteScalar(@"IF (EXISTS(SELECT * FROM [sys].[database_principals] JOIN [sys].[database_permissions] ON [sys].[database_permissions].[grantee_principal_id] = [sys].[database_principals].[principal_id]
WHERE UPPER([sys].[database_principals].[name]) = UPPER(@userName) AND [sys].[database_permissions].[type] = N'CO' AND [sys].[database_permissions].[state] IN (N'G',N'W'))) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)");
            }
        }
        /// <summary>
        /// True when a membership row links the named role to the named user. Only direct
        /// membership is checked; roles nested inside other roles are not followed.
        /// </summary>
        public bool UserInRole(string userName, string roleName)
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                cmd.SetParameter("userName", userName);
                cmd.SetParameter("roleName", roleName);
                return (bool)cmd.ExecuteScalar(@"IF (EXISTS(SELECT * FROM [sys].[database_role_members]
JOIN [sys].[database_principals] [Users] ON [Users].[principal_id] = [sys].[database_role_members].[member_principal_id]
JOIN [sys].[database_principals] [Roles] ON [Roles].[principal_id] = [sys].[database_role_members].[role_principal_id]
WHERE [Roles].[name] = @roleName AND [Users].[name] = @userName)) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)");
            }
        }
        /// <summary>
        /// Takes the physical path of a data file (type 0) and returns its directory.
        /// </summary>
        public string GetDataFolderLocation() // MDF
        {
            using (var cxn = this.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                string filename = (string)cmd.ExecuteScalar("select [physical_name] from sys.database_files where [type] = 0");
                return Path.GetDirectoryName(filename);
            }
        }
        /// <summary>
        /// Runs ALTER DATABASE on a master connection. The target name comes from DB_NAME() on this
        /// database and is escaped with EscapeBrackets before being bracketed, and SQLString
        /// supplies the recovery keyword. WITH NO_WAIT makes the statement fail rather than wait if
        /// it cannot complete at once.
        /// </summary>
        public void SetRecoveryMode(RecoveryMode mode)
        {
            using (var master = this.Server.GetMasterDatabase())
            using (var cxn = master.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                string databaseName = DB_NAME();
                cmd.ExecuteNonQuery(string.Format(CultureInfo.InvariantCulture, "ALTER DATABASE [{0}] SET RECOVERY {1} WITH NO_WAIT", databaseName.EscapeBrackets(), mode.SQLString()));
            }
        }

        /// <summary>
        /// Names the backup set '&lt;db&gt; backup on &lt;date&gt; &lt;time&gt;', using the UTC
        /// time formatted by the current culture's short date and time patterns. It writes
        /// &lt;db&gt;.bak to the server's default backup folder.
        /// </summary>
        public string Backup()
        {
            DateTime date = DateTime.UtcNow;
            string databaseName = DB_NAME();
            string backupName = string.Format(CultureInfo.InvariantCulture, "{0} backup on {1} {2}", databaseName, date.ToShortDateString(), date.ToShortTimeString());
            return this.BackupEasy(backupName, "bak");
        }

        /// <summary>
        /// Builds &lt;folder&gt;\&lt;db&gt;.&lt;extension&gt; from the server's default backup
        /// location and DB_NAME(), then runs the full backup. For example, extension bak for
        /// database Ledger gives Ledger.bak in that folder.
        /// </summary>
        public string BackupEasy(string backupName, string extension)
        {
            string destination = this.Server.DetermineDefaultBackupFileLocation();
            string databaseName = this.DB_NAME();
            string databaseBakFile = System.IO.Path.Combine(destination, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", databaseName, extension));
            string result = this.Backup(databaseBakFile, backupName);
            return result;
        }

        /// <summary>
        /// Uses the default folder and a .bak file named after the database, with the caller's
        /// backup set name.
        /// </summary>
        public string Backup(string backupName) // default to .bak backup to usual backup location (with same name as the db).
        {
            return this.BackupEasy(backupName, "bak");
        }

        /// <summary>
        /// Runs a full BACKUP DATABASE from a master connection to fileName, a path that the SQL
        /// Server service resolves. NOINIT appends a new backup set instead of overwriting the
        /// file, SKIP skips the expiration and name checks, and NOFORMAT keeps existing media
        /// headers; NOREWIND and NOUNLOAD are tape options. The file and set names are parameters,
        /// while the database name is bracket-escaped into the text. Returns fileName unchanged.
        /// </summary>
        public string Backup(string fileName, string backupName) // Full Backup Directly
        {
            using (var master = this.Server.GetMasterDatabase())
            using (var cxn = master.CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                string databaseName = DB_NAME();
                string statement = string.Format(CultureInfo.InvariantCulture, "BACKUP DATABASE [{0}] TO DISK = @fileName WITH", databaseName.EscapeBrackets());
                statement += " NOFORMAT";
                statement += ", NOINIT";
                statement += ", NAME = @backupName";
                statement += ", SKIP";
                statement += ", NOREWIND";
                statement += ", NOUNLOAD";

                cmd.SetParameter("backupName", backupName);
                cmd.SetParameter("fileName", fileName);
                cmd.ExecuteNonQuery(statement);

                return fileName;
            }
        }
        #endregion

        #region Misc ENvironment / Current Databse / System.Infomration
        /// <summary>
        /// Disposes every connection still listed, walking from the end so that connections
        /// removing themselves from _connections, as ReleaseConnection does, don't shift entries
        /// not yet visited. The lock is held throughout; C# locks are re-entrant, so a nested lock
        /// on the same list from this thread does not block. Finally the instance is returned to
        /// its Server through ReleaseDatabase.
        /// </summary>
        public void Dispose()
        {
            lock (_connections)
            {
                for (int i = _connections.Count - 1; i >= 0; i--)
                {
                    _connections[i].Dispose();
                }
            }
            this.Server.ReleaseDatabase(this);
        }
        /// <summary>
        /// Asks the server for the current catalog name. Backup, BackupEasy and SetRecoveryMode use
        /// this value instead of Name.
        /// </summary>
        public string DB_NAME()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalarFunction("DB_NAME()");
            }
        }
        /// <summary>
        /// SUSER_SNAME(SUSER_SID()) is the login name of this connection's security context;
        /// SUSER_SNAME() below asks for it with no argument.
        /// </summary>
        public string CurrentUser()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalarFunction("SUSER_SNAME(SUSER_SID())");
            }
        }
        public string SUSER_SNAME()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalarFunction("SUSER_SNAME()");
            }
        }
        /// <summary>
        /// Enum.Parse throws ArgumentException when the server's collation_name is not a member
        /// name of Server.Collation; AdjustCollation depends on this value.
        /// </summary>
        public Server.Collation GetCollation()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (Server.Collation)Enum.Parse(typeof(Server.Collation), (string)cmd.ExecuteScalar(@"SELECT [collation_name] FROM [sys].[databases] WHERE [name] = DB_NAME()"));
            }
        }
        /// <summary>
        /// Reads is_db_chaining_on for the current catalog; IsTrustworthy reads is_trustworthy_on
        /// the same way.
        /// </summary>
        public bool IsChainingEnabled()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (bool)cmd.ExecuteScalar(@"SELECT [is_db_chaining_on] FROM [sys].[databases] WHERE [name] = DB_NAME()");
            }
        }

        public bool IsTrustworthy()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (bool)cmd.ExecuteScalar(@"SELECT [is_trustworthy_on] FROM [sys].[databases] WHERE [name] = DB_NAME()");
            }
        }
        /// <summary>
        /// Treats a null or empty Name as a system database, since such an instance never sets a
        /// catalog of its own. Otherwise Name is compared exactly, including case, against master,
        /// model, tempdb and msdb in lowercase, and any other text returns false.
        /// </summary>
        public bool IsSystemDatabase()
        {
            if (string.IsNullOrEmpty(this.Name))
                return true;
            if (this.Name == "Master".ToLowerInvariant())
                return true;
            if (this.Name == "Model".ToLowerInvariant())
                return true;
            if (this.Name == "TempDB".ToLowerInvariant())
                return true;
            if (this.Name == "MSDB".ToLowerInvariant())
                return true;

            return false;
        }

        /// <summary>
        /// Returns the application name SQL Server records for the connection opened here, which
        /// uses the default application name of CreateConnectionInteral.
        /// </summary>
        public string APP_NAME()
        {
            using (var cxn = CreateConnection())
            using (var cmd = cxn.CreateCommand())
            {
                return (string)cmd.ExecuteScalarFunction("APP_NAME()");
            }
        }
        #endregion
    }
}
