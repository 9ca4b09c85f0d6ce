/*
 * Wraps one open SqlConnection handed out by a Database. The internal constructor clones the
 * database's connection string builder, applies the application name and timeout, and opens the
 * connection; for non-system databases it then runs login-correction stored procedures whose
 * completion is remembered in static caches. Commands and transactions are all created on that
 * single SqlConnection. The BeginTransaction overloads funnel into one that names the transaction
 * and can open a symmetric key inside it, and WithDeadLockRetryTransaction repeats a whole
 * transaction on deadlock. The remaining helpers call Common-schema functions and procedures for
 * backup and maintenance times, database type and version, and Dispose hands the object back
 * through the Database's ReleaseConnection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace NorveTor.SQL
{
    public sealed class Connection : IDisposable
    {
        /// <summary>
        /// Set only in DEBUG builds, by ConditionalStartTheTimer, as the connection opens.
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// Runs the action in a fresh transaction up to three times, retrying only when the thrown
        /// exception's Number is 1205, SQL Server's deadlock-victim error. Trace: the first failure
        /// leaves attemptsLeft at 2 and sleeps (3-2)*1000 = 1000 ms, the second leaves 1 and sleeps
        /// 2000 ms, and the third leaves 0 and rethrows. Every caught exception is logged first,
        /// and a non-deadlock one is rethrown at once. Success breaks out before the sleep.
        /// </summary>
        public void WithDeadLockRetryTransaction(Action<Transaction> action)
        {
            const int maximumAttempts = 3;

            var attemptsLeft = maximumAttempts;
            // Because of the post-decrement, the test sees 3, 2 and 1, so the body runs at most
            // three times.
            while (attemptsLeft-- > 0)
            {
                // The using block disposes the failed transaction before the wait and the next
                // attempt, so each retry starts a new transaction.
                using (var transaction = this.BeginTransaction())
                {
                    try
                    {
                        action(transaction);
                        break;
                    }
                    catch (Exceptions.SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        if (ex.Number != 1205 || attemptsLeft == 0)
                        {
                            throw;
                        }
                    }
                }

                var millisecondsToSleep = (maximumAttempts - attemptsLeft) * 1000;
                Thread.Sleep(millisecondsToSleep);
            }
        }

        public Transaction BeginTransaction()
        {
            return this.BeginTransaction(IsolationLevel.ReadCommitted, false);
        }

        public Transaction BeginTransaction(bool openEncryptionKey)
        {
            return this.BeginTransaction(IsolationLevel.ReadCommitted, openEncryptionKey);
        }

        /// <summary>
        /// The default name is a GUID without hyphens, which is 32 hex characters and fits SQL
        /// Server's 32-character limit on transaction names.
        /// </summary>
        public Transaction BeginTransaction(IsolationLevel isolationLevel, bool openEncryptionKey)
        {
            var transactionName = Guid.NewGuid().ToString().Replace("-", string.Empty);

            return BeginTransaction(isolationLevel, transactionName, openEncryptionKey);
        }

        public Transaction BeginTransaction(IsolationLevel isolationLevel, string transactionName, bool openEncryptionKey)
        {
            SqlTransaction sqlTransaction = _connection.BeginTransaction(isolationLevel, transactionName);
            var result = new Transaction(this, sqlTransaction, openEncryptionKey);

            // The key is opened through a command created from the new transaction, so the
            // statement runs inside it before the caller receives it.
            if (openEncryptionKey)
            {
                using (var command = result.CreateCommand())
                {
                    command.ExecuteNonQuery("OPEN SYMMETRIC KEY [SageSQL_Secured_Key] DECRYPTION BY CERTIFICATE [SageSQL_Secured_Certificate]");
                }
            }

            return result;
        }

        [Conditional("DEBUG")]
        private void BeginTransactionBreak()
        {
            if (Sage.Settings.Shared.IsSet("BeginTransactionBreak"))
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Builds a Transaction with no SqlTransaction behind it; the key-opening step works as in
        /// BeginTransaction.
        /// </summary>
        public Transaction BeginNoopTransaction(string transactionName = "", bool openEncryptionKey = false)
        {
            if (string.IsNullOrEmpty(transactionName))
            {
                transactionName = Guid.NewGuid().ToString().Replace("-", string.Empty);
            }

            var result = new Transaction(this, null, openEncryptionKey);

            if (openEncryptionKey)
            {
                using (var command = result.CreateCommand())
                {
                    command.ExecuteNonQuery("OPEN SYMMETRIC KEY [SageSQL_Secured_Key] DECRYPTION BY CERTIFICATE [SageSQL_Secured_Certificate]");
                }
            }

            return result;
        }

        public Command CreateCommand()
        {
            return this.CreateCommand(0);
        }

        /// <summary>
        /// A timeout of 0, as used by the parameterless overload, makes SqlCommand wait without
        /// limit.
        /// </summary>
        public Command CreateCommand(Int32 timeoutInSeconds)
        {
            var sqlCommand = _connection.CreateCommand();
            sqlCommand.CommandTimeout = timeoutInSeconds;
            return new Command(this, null, sqlCommand);
        }

        public DateTime? GetLastBackup()
        {
            using (var command = this.CreateCommand())
            {
                // A NULL from the function comes back as DBNull, which the 'as' conversion turns
                // into null.
                return command.ExecuteScalar("SELECT [Common].[GetLastBackup]()") as DateTime?;
            }
        }

        public void SetLastBackup(DateTime? value)
        {
            using (var command = this.CreateCommand())
            {
                command.SetParameter("value", value);
                // The object returned by ExecuteStoredProcedure is disposed right away, because
                // nothing from it is read.
                command.ExecuteStoredProcedure("[Common].[SetLastBackup]").Dispose();
            }
        }

        public DateTime? GetLastMaintenance()
        {
            using (var command = this.CreateCommand())
            {
                // As with GetLastBackup, a NULL or non-date result comes back as null.
                return command.ExecuteScalar("SELECT [Common].[GetLastMaintenance]()") as DateTime?;
            }
        }

        public void SetLastMaintenance(DateTime? value)
        {
            using (var command = this.CreateCommand())
            {
                command.SetParameter("value", value);
                command.ExecuteStoredProcedure("[Common].[SetLastMaintenance]").Dispose();
            }
        }

        /// <summary>
        /// COUNT(*) cast to bit gives 0 for no match and 1 for any positive count, so the (bool)
        /// cast yields true when an object of that name exists in that schema.
        /// </summary>
        public bool ObjectExists(string schema, string name)
        {
            using (var command = this.CreateCommand())
            {
                command.SetParameter("schema", schema);
                command.SetParameter("name", name);
                return (bool)command.ExecuteScalar(@"SELECT CAST(COUNT(*) as bit) FROM [sys].[objects] JOIN [sys].[schemas] ON [sys].[schemas].[schema_id] = [sys].[objects].[schema_id] WHERE [sys].[schemas].[name] = @schema AND [sys].[objects].[name] = @name");
            }
        }

        /// <summary>
        /// Appends ':Corrupted:' and the reason to the current type; for example, 'X' and 'bad
        /// page' give 'X:Corrupted:bad page'. If the type is null, concatenation treats it as empty
        /// and writes ':Corrupted:bad page'.
        /// </summary>
        public void MarkAsCorrupted(string reason)
        {
            var type = this.GetDatabaseType();

            using (var command = this.CreateCommand())
            {
                command.SetParameter("Type", type + ":Corrupted:" + reason);
                command.ExecuteStoredProcedure_NoResultSet("[Common].[SetDatabaseType]");
            }
        }

        public string GetDatabaseType()
        {
            using (var command = this.CreateCommand())
            {
                // Databases without the function give a typed NULL instead of an error. The 'as'
                // conversion turns the resulting DBNull into null.
                return command.ExecuteScalar(@"
IF (OBJECT_ID(N'[Common].[GetDatabaseType]') IS NOT NULL)
	SELECT [Common].[GetDatabaseType]() [Sage.Common.Type]
ELSE
	SELECT CAST(NULL as sysname) [Sage.Common.Type]
") as string;
            }
        }

        public Database.Version GetVersion()
        {
            using (var command = this.CreateCommand())
            {
                // Unlike the getters above, this uses a direct cast, so a NULL result (DBNull)
                // throws InvalidCastException instead of giving null.
                return new Database.Version((string)command.ExecuteScalar("SELECT [Common].[GetDatabaseVersion]()"));
            }
        }

        public void SetVersion(Database.Version version)
        {
            using (var command = this.CreateCommand())
            {
                // The version is sent as its ToString text, the same string form that GetVersion
                // hands to the Version constructor.
                command.SetParameter("version", version.ToString());
                command.ExecuteStoredProcedure("[Common].[SetDatabaseVersion]").Dispose();
            }
        }

        /// <summary>
        /// Targets a database-level extended property, because every level argument is null. The
        /// property is added when missing and updated otherwise, so repeated calls overwrite the
        /// value.
        /// </summary>
        public void SetExtendedProperty(String name, String value)
        {
            using (var command = this.CreateCommand())
            {
                command.SetParameter("name", name);
                command.SetParameter("value", value);
                command.ExecuteNonQuery(@"
IF (NOT EXISTS(SELECT * FROM [sys].[fn_listextendedproperty] (@name, null, null, null, null, null, null)))
    EXEC [sys].[sp_addextendedproperty] @name, @value, null, null, null, null, null, null
ELSE
    EXEC [sys].[sp_updateextendedproperty] @name, @value, null, null, null, null, null, null
");
                            }
        }

        /// <summary>
        /// True once the connection has been handed back to its Database.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Does not close the SqlConnection itself; it passes this object to the owning Database's
        /// ReleaseConnection, then marks it disposed.
        /// </summary>
        public void Dispose()
        {
            _database.ReleaseConnection(this);
            Disposed = true;
        }

        /// <summary>
        /// Applies only in DEBUG builds with a debugger attached and the setting present. It breaks
        /// when the connection has been open longer than the setting's milliseconds (5000 if the
        /// setting is empty), unless the method two or three frames up is listed in longConEx.
        /// </summary>
        [Conditional("DEBUG")]
        private void BreakOnLongOpenConnection()
        {
            if (Debugger.IsAttached)
            {
                var stopTime = DateTime.UtcNow;
                var settingName = "BreakOnLongOpenConnection";
                if (Sage.Settings.Shared.IsSet(settingName))
                {
                    var availableMilliseconds = Sage.Settings.Shared.GetSetting(settingName);
                    var maximumMilliseconds = 5000;
                    if (!string.IsNullOrEmpty(availableMilliseconds))
                    {
                        maximumMilliseconds = Convert.ToInt32(availableMilliseconds);
                    }
                    var milliseconds = Convert.ToInt32((stopTime - startTime).TotalMilliseconds);
                    if (milliseconds > maximumMilliseconds)
                    {
                        var stackTrace = new StackTrace(fNeedFileInfo: true);
                        var caller2 = stackTrace.GetFrame(2).GetMethod();
                        var methodFullName2 = string.Format("{0}.{1}.{2}", caller2.DeclaringType.Namespace, caller2.DeclaringType.Name, caller2.Name);

                        var caller3 = stackTrace.GetFrame(3).GetMethod();
                        var methodFullName3 = string.Format("{0}.{1}.{2}", caller3.DeclaringType.Namespace, caller3.DeclaringType.Name, caller3.Name);
                        // Exceptions
                        if (!(longConEx.Contains(methodFullName2) || longConEx.Contains(methodFullName3)))
                        {
                            Debugger.Break();
                        }
                    }
                }
            }
        }

        public Database Database { get { return _database; } }

        public string ConnectionString { get { return _connection.ConnectionString; } }

        internal Connection(Database database, string applicationName, int connectionTimeout)
        {
            _database = database;

            // Works on a clone, so this connection's application name and timeout never alter the
            // Database's shared builder.
            var connectionStringBuilder = _database.ConnectionStringBuilder.Clone();
            if (!string.IsNullOrEmpty(applicationName))
                connectionStringBuilder.ApplicationName = applicationName;
            connectionStringBuilder.ConnectTimeout = connectionTimeout;

            _connection = new SqlConnection(connectionStringBuilder.ConnectionString);
            _connection.Open();

            // Order matters here: the connection must already be open before the correction
            // procedures below, which run commands on it.
            this.ConditionalStartTheTimer();
            // Login corrections are skipped for system databases. Each correction is skipped once
            // its key is in that correction's static cache.
            if (!database.IsSystemDatabase())
            {
                Autocorrect_ORIGINAL_LOGIN();

                if (Sage.Environment.User.IsMicrosoftAccount())
                    Correct_ORIGINAL_LOGIN_ForMicrosoftAccount();

                if (Sage.Cloud.IsSageCloud())
                    PopulateAuditLoginFriendlyName();
            }
        }

        /// <summary>
        /// Namespace.Type.Method names that are compared with the calling frames in
        /// BreakOnLongOpenConnection.
        /// </summary>
        private static string[] longConEx =
            {
                "ZalriRix.DatabaseAdministration.BackupRestore_Tab.BackupRestore.RunTask",
                "NorveTor.SQL.Database.UpgradeDatabase",
                "NorveTor.Database.Database_Extensions.Upgrade"  // the cloud method
            };

        /// <summary>
        /// Internal, so other classes of this library can reach the owning Database and the raw
        /// SqlConnection.
        /// </summary>
        internal Database _database { get; set; }

        internal SqlConnection _connection { get; set; }

        /// <summary>
        /// Each key is the user name, '¦' and this connection's string. That string carries the
        /// application name and timeout, so each distinct combination counts separately.
        /// </summary>
        private static ConcurrentDictionary<string, bool> AuditLoginFriendlyName_Cache = new ConcurrentDictionary<string, bool>();
        private void PopulateAuditLoginFriendlyName()
        {
            if (Sage.Cloud.IsSageCloud())
            {
                string name = Sage.Environment.User.Name() + "¦" + this.ConnectionString;
                try
                {
                    // Runs only for a named database other than master.
                    if (!string.IsNullOrEmpty(Database.Name))
                    {
                        if (Database.Name != "master")
                        {
                            bool result;
                            if (!AuditLoginFriendlyName_Cache.TryGetValue(name, out result))
                            {
                                string friendly = Sage.Cloud.Login.GetPedanticName(Sage.SageID.GetUserSageIDEmail());
                                if (!string.IsNullOrEmpty(friendly))
                                {
                                    using (var command = this.CreateCommand())
                                    {
                                        command.SetParameter("FriendlyName", friendly);
                                        command.ExecuteStoredProcedure_NoResultSet("[Security].[PopulateAuditLoginFriendlyName]");
                                    }
                                }
                                // The key is cached even when no friendly name was found, so the
                                // lookup is not retried for that key. An exception anywhere skips
                                // the caching and is swallowed, so the next connection tries
                                // again.
                                AuditLoginFriendlyName_Cache.TryAdd(name, true);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private static ConcurrentDictionary<string, bool> Correct_ORIGINAL_LOGIN_cache = new ConcurrentDictionary<string, bool>();

        private void Autocorrect_ORIGINAL_LOGIN()
        {
            try
            {
                string name = Sage.Environment.User.Name() + "¦" + this.ConnectionString;
                bool result;
                // The key is cached only after the procedure returns; a failure is swallowed and
                // leaves the key uncached, so later connections retry.
                if (!Correct_ORIGINAL_LOGIN_cache.TryGetValue(name, out result))
                {
                    using (var command = this.CreateCommand())
                    {
                        command.ExecuteStoredProcedure_NoResultSet("[Security].[Autocorrect_ORIGINAL_LOGIN]");
                    }
                    Correct_ORIGINAL_LOGIN_cache.TryAdd(name, true);
                }
            }
            catch
            {
            }
        }

        private static ConcurrentDictionary<string, bool> Correct_ORIGINAL_LOGIN_ForMicrosoft_cache = new ConcurrentDictionary<string, bool>();

        private void Correct_ORIGINAL_LOGIN_ForMicrosoftAccount()
        {
            string name = Sage.Environment.User.Name() + "¦" + this.ConnectionString;
            try
            {
                bool result;
                if (!Correct_ORIGINAL_LOGIN_ForMicrosoft_cache.TryGetValue(name, out result))
                {
                    // Nothing is cached when the name is null or master, so this check repeats on
                    // every connection to such a database.
                    if (_database.Name != null && _database.Name != "master")
                    {
                        using (var command = this.CreateCommand())
                        {
                            string account = Sage.Environment.User.GetAccoutName();
                            command.SetParameter("correction", account);
                            command.ExecuteStoredProcedure_NoResultSet("[Security].[Correct_ORIGINAL_LOGIN]");
                            Correct_ORIGINAL_LOGIN_ForMicrosoft_cache.TryAdd(name, true);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        [Conditional("DEBUG")]
        private void ConditionalStartTheTimer()
        {
            startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Throws on any call, so instances come only from the internal constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private Connection()
        {
            throw new NotImplementedException();
        }
    }
}
