/*
 * Manages one SQL Server instance described by the connection string builder csb: it sets and
 * clears startup trace flags in the registry, runs DBCC CHECKDB, checks and waits for database
 * readiness, starts and stops services, creates, upgrades and drops databases, and reads and
 * changes sysadmin membership. Most database work opens a master Database, a Connection and a
 * Command in nested using blocks and runs one statement. ServerName and InstanceName parse
 * csb.DataSource and feed ServiceName, IsServerLocal and the service wrappers. Creation flows from
 * the public CreateDatabase overloads into one private builder, then WaitForDatabaseReady polls
 * IsDatabaseReady before GetDatabase is returned. Upgrade scripts come from embedded .sql
 * resources sorted by version, with same-version correction scripts able to replace their bodies.
 */
using Microsoft.Win32;
using Sage.Diagnostics;
using Sage.Settings;
using NorveTor.SQL.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace NorveTor.SQL
{
	public sealed partial class Server : IDisposable
	{
		/// <summary>
		/// Adds "-T&lt;flag&gt;" as a new SQLArgN value under the key from
		/// GetRegistryLocationForTraceFlags, for local instances only, and by default restarts the
		/// service so the new startup argument is picked up.
		/// </summary>
		public void SetTraceFlag(int flagNumber, bool restartSQL = true)
		{
			if(IsServerLocal() == false)
				throw new InvalidOperationException("Trace flags can only be changed on local SQL Server Instances.");

			// A flag already reported as set is left alone and no restart happens.
			if(IsTraceFlagSet(flagNumber))
				return; // if is already set return.

			// The 64-bit registry view is opened explicitly so a 32-bit process still reaches the
			// 64-bit keys instead of the redirected WOW6432Node ones.
			using(RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
			using(RegistryKey regKey = hklm.OpenSubKey(GetRegistryLocationForTraceFlags(), true))
			{
				var valueNames = regKey.GetValueNames();
				var index = 0;
				var foundIndex = false;

				// index is incremented after each test, so it ends one past the free slot.
				// Example: with SQLArg0 to SQLArg2 present, the tests of 0, 1 and 2 succeed,
				// SQLArg3 is missing with index now 4, and the value is written as SQLArg3. Gaps
				// are filled first: with only SQLArg0 and SQLArg2, SQLArg1 is used.
				while(foundIndex == false) // loop until we find the first one that isn't in the value names.
					foundIndex = !valueNames.Contains($"SQLArg{index++}");

				regKey.SetValue($"SQLArg{index - 1}", $"-T{flagNumber}");
			}

			// The service is stopped and started because startup arguments are only read when SQL
			// Server starts.
			if(restartSQL)
			{
				StopLocalSQLService();
				StartLocalSQLService();
			}
		}

		/// <summary>
		/// Deletes the first registry value whose string equals "-T&lt;flag&gt;" ignoring case;
		/// values that are not strings are skipped. The service is restarted only when restartSQL
		/// is true and a value was actually removed, so clearing an absent flag costs no restart.
		/// </summary>
		public void ClearTraceFlag(int flagNumber, bool restartSQL = true)
		{
			if(IsServerLocal() == false)
				throw new InvalidOperationException("Trace flags can only be changed on local SQL Server Instances.");

			var regKey = GetRegistryLocationForTraceFlags();
			var wasTraceSet = false;
			using(RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
			using(RegistryKey registryKey = hklm.OpenSubKey(regKey, true))
			{
				foreach(var valueName in registryKey.GetValueNames())
				{
					var value = registryKey.GetValue(valueName);
					if(value is string)
					{
						var strValue = value as string;
						if(strValue.Equals($"-T{flagNumber}", StringComparison.OrdinalIgnoreCase))
						{
							// Deleting inside the loop is possible because GetValueNames returned
							// an array; the loop stops at the first match, so a second entry for
							// the same flag would stay.
							registryKey.DeleteValue(valueName);
							wasTraceSet = true;
							break;
						}
					}
				}
			}

			if((restartSQL && wasTraceSet))
			{
				StopLocalSQLService();
				StartLocalSQLService();
			}
		}

		/// <summary>
		/// The name is passed as a parameter rather than spliced into the text, so it needs no
		/// escaping; the query yields a bit that the cast turns into bool.
		/// </summary>
		public bool DoesDatabaseExist(string databaseName)
		{
			using(Database master = GetMasterDatabase())
			{
				const string cmd = @"IF (EXISTS(SELECT * FROM [sys].[databases] WHERE [name] = @databaseName)) SELECT CAST(1 AS [bit]) ELSE SELECT CAST(0 as [bit])";

				using(Connection connection = master.CreateConnection())
				using(Command command = connection.CreateCommand())
				{
					command.SetParameter("databaseName", databaseName);

					return (bool)command.ExecuteScalar(cmd);
				}
			}
		}

		/// <summary>
		/// Runs DBCC CHECKDB and returns a CorruptionReturnValues member as an int, with errors
		/// holding the collected text. Findings arrive through Connection_InfoMessage, which
		/// appends to the DBCCErrors field; that field is replaced with a new list at the start of
		/// each call.
		/// </summary>
		public int DoesDatabaseHaveCorruption(string databaseName, out string errors)
		{
			// When the SimulateDatabaseCorruption application setting is set, no query runs and 1
			// is returned with a fixed message.
			if(Sage.Settings.Application.IsSet("SimulateDatabaseCorruption"))
			{
				errors = "Simulated database corruption.";
				return 1;
			}

			var returnValue = (int)CorruptionReturnValues.NoCorruption;
			errors = string.Empty;
			DBCCErrors = new List<string>();

			using(var master = this.GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			{
				// The handler is attached to the underlying SqlConnection before the command runs,
				// because DBCC reports its findings as info messages rather than result rows; the
				// finally detaches it even when the check throws.
				connection._connection.InfoMessage += Connection_InfoMessage;
				try
				{
					using(Command command = connection.CreateCommand())
					{
						try
						{
							// WITH NO_INFOMSGS suppresses purely informational output, so after a
							// normal return an empty DBCCErrors means no corruption and any
							// collected message means corruption. EscapeBrackets is needed because
							// the name is spliced into a bracketed identifier.
							command.ExecuteNonQuery($"DBCC CHECKDB([{databaseName.EscapeBrackets()}]) WITH NO_INFOMSGS;");

							if(DBCCErrors.Count == 0)
							{
								returnValue = (int)CorruptionReturnValues.NoCorruption;
							}
							else
							{
								errors = string.Join(Environment.NewLine, DBCCErrors);
								returnValue = (int)CorruptionReturnValues.Corruption;
							}
						}
						catch(SQLException exception)
						{
							// These four server error numbers and the two lost-connection messages
							// below are classed as UnableToCheck; any other SQL error is treated
							// as Corruption.
							if(exception.Number == 942) { returnValue = (int)CorruptionReturnValues.UnableToCheck; }

							else if(exception.Number == 945) { returnValue = (int)CorruptionReturnValues.UnableToCheck; }

							else if(exception.Number == 5030) { returnValue = (int)CorruptionReturnValues.UnableToCheck; }

							else if(exception.Number == 5120) { returnValue = (int)CorruptionReturnValues.UnableToCheck; }

							// The connection with the server was lost; the database is treated as unable to check.
							else if(exception.Message.Contains("A transport-level error has occurred when receiving results from the server.")) { returnValue = (int)CorruptionReturnValues.UnableToCheck; }

							// The physical connection is no longer usable; the database is treated as unable to check.
							else if(exception.Message.Contains("error: 19 - Physical connection is not usable")) { returnValue = (int)CorruptionReturnValues.UnableToCheck; }

							else { returnValue = (int)CorruptionReturnValues.Corruption; }

							// The text is the collected messages, a blank line, then the
							// exception; Trim drops the leading newlines when nothing was
							// collected, so with no messages only the exception text remains.
							errors = string.Join(Environment.NewLine, DBCCErrors);
							errors = $"{errors}\n\n{exception.ToString()}";
							errors = errors.Trim();
						}
						catch(Exception exception)
						{
							// Any exception that is not a SQLException is reported as Corruption
							// with the same text layout.
							returnValue = (int)CorruptionReturnValues.Corruption;
							errors = string.Join(Environment.NewLine, DBCCErrors);
							errors = $"{errors}\n\n{exception.ToString()}";
							errors = errors.Trim();
						}
					}

				}
				finally
				{
					connection._connection.InfoMessage -= Connection_InfoMessage;
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Turns each SqlError of an info message event into one tab-separated line in DBCCErrors,
		/// labelled from the sender's connection string or with "Unknown" when the sender is not a
		/// SqlConnection. Class 0 entries add only the message text; higher classes add the whole
		/// SqlError through string.Format.
		/// </summary>
		private void Connection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
		{
			string databaseName = "Unknown";
			string instanceName = "Unknown";
			SqlConnection conn = sender as SqlConnection;
			if(conn != null)
			{
				var csb = new SqlConnectionStringBuilder(conn.ConnectionString);
				databaseName = csb.DataSource;
				instanceName = csb.InitialCatalog;
			}

			foreach(SqlError error in e.Errors)
			{
				if(error.Class == 0)
				{
					// DBCC executed
					DBCCErrors.Add("Instance: “" + databaseName + "”\tDatabase: “" + instanceName + "”\tMessage: “" + error.Message + "”");
				}
				else
				{
					DBCCErrors.Add(string.Format("Instance: “{0}”\tDatabase: “{1}”\tError: “{2}”", databaseName, instanceName, error));
				}
			}
		}


		/// <summary>
		/// Readiness is tested by switching to the database and running a trivial query; USE fails
		/// while a database is offline, recovering or otherwise unavailable, so any exception is
		/// logged and turned into false.
		/// </summary>
		public bool IsDatabaseReady(string databaseName)
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				try
				{
					var ver = (string)command.ExecuteScalar($"USE [{databaseName.EscapeBrackets()}]; SELECT @@VERSION;");
					return true;
				}
				catch(Exception exception)
				{
					Log.Exception(exception);
					return false;
				}
			}
		}

		/// <summary>
		/// A default instance has no instance name and maps to MSSQLSERVER: "dbhost" gives "SQL
		/// Server (MSSQLSERVER)", "dbhost\SQLEXPRESS" gives "SQL Server (SQLEXPRESS)".
		/// </summary>
		public string ServiceName
		{
			get
			{
				var instanceName = InstanceName;
				if(string.IsNullOrEmpty(instanceName))
					instanceName = "MSSQLSERVER";
				return string.Format(CultureInfo.InvariantCulture, "SQL Server ({0})", instanceName);
			}
		}

		public string ServerName
		{
			get
			{
				// Only the machine part before the backslash (or the ",port") is kept. A leading "<protocol>:"
				// prefix is then removed if it matches a known Protocol.
				var sqlServer = csb.DataSource.Split('\\')[0].Split(',')[0]; // machine name, without a ",port"
				// The loop stops at the first protocol whose SQLString plus a colon prefixes the
				// name, so at most one prefix is removed; "dbhost,1433" simply becomes "dbhost".
				foreach(Protocol protocol in Enum.GetValues(typeof(Protocol)))
					if(sqlServer.StartsWith($"{protocol.SQLString()}:", StringComparison.OrdinalIgnoreCase))
					{
						sqlServer = sqlServer.Remove(0, protocol.SQLString().Length + 1);
						break;
					}
				return sqlServer;
			}
		}

		/// <summary>
		/// Asks the server for the host name it reports and caches it in the static
		/// machineNameCache keyed by DataSource, so each data source is queried once per process.
		/// The query runs while the lock is held, so a concurrent caller waits rather than querying
		/// again and calling Add with a key that is already present.
		/// </summary>
		public string GetMachineName()
		{
			string computerName = null;

			lock(machineNameCache)
			{
				var ds = this.DataSource;
				if(!Server.machineNameCache.TryGetValue(ds, out computerName))
				{
					using(Database master = GetMasterDatabase())
					using(Connection connection = master.CreateConnection())
					using(Command command = connection.CreateCommand())
					{
						computerName = (string)command.ExecuteScalarFunction("SERVERPROPERTY(N'MACHINENAME')");
						Server.machineNameCache.Add(ds, computerName);
					}
				}
			}

			return computerName;
		}

		/// <summary>
		/// ServerName is passed as the machine on which the service is looked up, whereas the
		/// start, stop and pause wrappers pass only a service name.
		/// </summary>
		public ServiceControllerStatus GetSQLServiceState()
		{
			return GetServiceState(ServiceName, ServerName);
		}


		public void StartLocalSQLService()
		{
			StartLocalService(ServiceName);
		}

		public void StopLocalSQLService()
		{
			StopLocalService(ServiceName);
		}

		public void PauseLocalSQLService()
		{
			PauseLocalService(ServiceName);
		}


		/// <summary>
		/// The browser and Server services have fixed names and do not depend on an instance, which
		/// is why these wrappers are static.
		/// </summary>
		public static void StartLocalSQLBrowserService()
		{
			StartLocalService("SQL Server Browser");
		}

		public static void StopLocalSQLBrowserService()
		{
			StopLocalService("SQL Server Browser");
		}

		public static void PauseLocalSQLBrowserService()
		{
			PauseLocalService("SQL Server Browser");
		}

		public static void StartLocalServerService()
		{
			StartLocalService("Server");
		}

		/// <summary>
		/// "dbhost\INST" gives "INST"; a data source without a backslash is a default instance and
		/// gives an empty string, which ServiceName maps to MSSQLSERVER.
		/// </summary>
		public string InstanceName
		{
			get
			{
				var dataSourceParts = csb.DataSource.Split('\\');
				if(dataSourceParts.Length == 1)
					return string.Empty;
				return dataSourceParts[1];
			}
		}


		/// <summary>
		/// The aliases "(local)", "localhost" and "." match without any lookup; otherwise the
		/// server name and this machine's name are resolved through DNS and any shared address
		/// counts as local. A failed lookup, such as an unknown host, is logged and reported as not
		/// local, which makes the trace flag methods throw.
		/// </summary>
		public bool IsServerLocal()
		{
			if(ServerName.Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
				ServerName.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
				ServerName.Equals(".", StringComparison.OrdinalIgnoreCase))
				return true;

			try
			{
				var serverAddresses = Dns.GetHostEntry(ServerName).AddressList;

				foreach(var ip1 in serverAddresses)
				foreach(var ip2 in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
					if(ip1.Equals(ip2))
						return true;
			}
			catch(Exception exception)
			{
				Log.Exception(exception);
			}

			return false;
		}

		public void DropDatabase(string databaseName)
		{
			DropDatabase(databaseName, true);
		}

		public void DropDatabase(string databaseName, bool force)
		{
			DropDatabase(databaseName, force, false);
		}

		/// <summary>
		/// The data folder is read first, while the database still exists and can be opened.
		/// </summary>
		public void DropDatabase(string databaseName, bool force, bool dropBackups)
		{
			// get data folder in case we need to delete it after dropping the database.
			string dataFolder = string.Empty;
			using(Database database = GetDatabase(databaseName))
			{
				dataFolder = database.GetDataFolderLocation();
			}

			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				// Backup history in msdb is removed through a parameter; RemoveParameters later
				// clears that parameter from the reused command.
				if(dropBackups)
				{
					const string cmd = @"EXEC msdb.dbo.sp_delete_database_backuphistory @databaseName";
					command.SetParameter("databaseName", databaseName);
					command.ExecuteNonQuery(cmd);
				}

				// With force, SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other
				// sessions so open connections cannot block the DROP; without it the drop fails
				// while anyone is connected.
				if(force)
					command.ExecuteNonQuery(string.Format(CultureInfo.InvariantCulture,
						"ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE [{0}];", databaseName.EscapeBrackets()));
				else
					command.ExecuteNonQuery(string.Format(CultureInfo.InvariantCulture,
						"DROP DATABASE [{0}];", databaseName.EscapeBrackets()));

				command.RemoveParameters();

				// The whole folder that held the data file is then deleted, including any other
				// files in it, unless it equals the server's default data location ignoring case.
				if(!dataFolder.Equals(DetermineDefaultDataFileLocation(), StringComparison.OrdinalIgnoreCase)) // don't delete the default data folder
				{
					Server.DeleteDirectoryRecursive(dataFolder);
				}
			}
		}

		/// <summary>
		/// Recurses depth first so each folder is empty before Directory.Delete runs; attributes
		/// are reset to Normal because File.Delete refuses read-only files. A path that does not
		/// exist is ignored.
		/// </summary>
		private static void DeleteDirectoryRecursive(string folderPath)
		{
			if(Directory.Exists(folderPath))
			{
				var folders = Directory.GetDirectories(folderPath);
				foreach(var folder in folders)
				{
					Server.DeleteDirectoryRecursive(folder);
				}
				var files = Directory.GetFiles(folderPath);
				foreach(var file in files)
				{
					File.SetAttributes(file, FileAttributes.Normal);
					File.Delete(file);
				}

				Directory.Delete(folderPath);
			}
		}


		/// <summary>
		/// Creates the database when missing and upgrades it from the embedded scripts under
		/// NorveTor.SQL.AppTel, starting at version 0.0.0. The shared NoAppTel setting skips all of
		/// it, and any failure is logged and swallowed, so callers never see an exception.
		/// </summary>
		public void InitializeAppTelDatabase(string databaseName)
		{
			try
			{
				if(Shared.IsSet("NoAppTel"))
					return;

				if(DoesDatabaseExist(databaseName) == false)
					CreateApplicationDatabase(databaseName);

				Database database = GetDatabase(databaseName);
				database.UpgradeDatabase(this.GetType().Assembly, "NorveTor.SQL.AppTel",
					new Database.Version(0, 0, 0), null);
			}
			catch(Exception exception)
			{
				Log.Exception(exception);
			}
		}

		/// <summary>
		/// Uses the forced drop overload; failures are logged, not thrown.
		/// </summary>
		public void DropAppTelDatabase(string databaseName)
		{
			try
			{
				if(DoesDatabaseExist(databaseName) == true)
					DropDatabase(databaseName);
			}
			catch(Exception exception)
			{
				Log.Exception(exception);
			}
		}

		/// <summary>
		/// sizeInMB becomes the data size, with 100 MB data growth, a 50 MB log and 10 MB log
		/// growth; the Upgrade schema and Sentry table are laid down before the
		/// NorveTor.SQL.Scripts upgrades run from 0.0.0.
		/// </summary>
		public Database CreateApplicationDatabase(string dataPath, string logPath, string name, int sizeInMB = 150)
		{
			var database = CreateDatabase(dataPath, logPath, name, sizeInMB, 100, 50, 10);

			Assembly assembly = Assembly.GetExecutingAssembly();
			// GO separates batches because SQL Server requires CREATE SCHEMA to be the only
			// statement in its batch; the unique index keeps each Sentry GUID recorded at most
			// once.
			var initSql = @"
CREATE SCHEMA [Upgrade]
GO
CREATE TABLE [Upgrade].[Sentry]
(
    [_Id] [int] CONSTRAINT [NC:Upgrade.Sentry._Id] NOT NULL identity(1,1) CONSTRAINT [PK:Upgrade.Sentry._Id] PRIMARY KEY CLUSTERED,
    [Sentry] [uniqueidentifier] CONSTRAINT [NC:Upgrade.Sentry.Sentry] NOT NULL,
    [Filename] [nvarchar](max) CONSTRAINT [NC:Upgrade.Sentry.Filename] NULL,
    [Checksum] [nvarchar](128) CONSTRAINT [NC:Upgrade.Sentry.Checksum] NULL,
    [Host] [nvarchar](128) CONSTRAINT [NC:Upgrade.Sentry.Host] NOT NULL CONSTRAINT [DF:Upgrade.Sentry.Host] DEFAULT (HOST_NAME()),
    [User] [nvarchar](128) CONSTRAINT [NC:Upgrade.Sentry.User] NOT NULL CONSTRAINT [DF:Upgrade.Sentry.User] DEFAULT (SUSER_SNAME()),
    [Application] [nvarchar](128) CONSTRAINT [NC:Upgrade.Sentry.Application] NOT NULL CONSTRAINT [DF:System.Sentry.Application] DEFAULT (APP_NAME())
)
GO
CREATE UNIQUE INDEX [UIX:Upgrade.Sentry.Sentry] ON [Upgrade].[Sentry]([Sentry])
GO
";

			database.ExecuteScript(initSql);
			database.UpgradeDatabase(this.GetType().Assembly, "NorveTor.SQL.Scripts",
				new Database.Version(0, 0, 0), null);
			return database;
		}

		public Database CreateApplicationDatabase(string name)
		{
			var dataPath = DetermineDefaultDataFileLocation();
			var logPath = DetermineDefaultLogFileLocation();
			return CreateApplicationDatabase(dataPath, logPath, name);
		}

		/// <summary>
		/// Collects every embedded .sql resource under resourceNamespace into a map sorted by
		/// version, skipping names that UpgradeScript.Parse rejects. Only for the
		/// NorveTor.Database.UpgradeScripts namespace are the correction scripts read first, each
		/// replacing the body of the script with the same version. Two resources parsing to the
		/// same version make Add throw ArgumentException.
		/// </summary>
		internal static SortedDictionary<Database.Version, UpgradeScript> ReadUpgradeScripts(Assembly assembly, string resourceNamespace)
		{
			var upgradeScripts = new SortedDictionary<Database.Version, UpgradeScript>();
			var upgradeFixupScripts = new SortedDictionary<Database.Version, UpgradeScript>();
			if(resourceNamespace == "NorveTor.Database.UpgradeScripts")
			{
				// Query and read all upgrade scripts.
				var resFixScriptNames = assembly.GetManifestResourceNames();
				foreach(var fullResourceName in resFixScriptNames)
				{
					var upgradeFixupScriptResourceNamespace = "NorveTor.Database.UpgradeScriptCorrections";
					if(fullResourceName.StartsWith(upgradeFixupScriptResourceNamespace, StringComparison.Ordinal)
						&& fullResourceName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
					{
						// The namespace, the dot after it and the ".sql" extension are stripped,
						// so "NorveTor.Database.UpgradeScriptCorrections.X.sql" gives "X".
						var upgradeFilename = fullResourceName.Remove(0, upgradeFixupScriptResourceNamespace.Length + 1);
						upgradeFilename = upgradeFilename.Remove(upgradeFilename.Length - 4, 4);

						var upgradeFixup = UpgradeScript.Parse(upgradeFilename);
						if(upgradeFixup != null)
						{
							upgradeFixup.Filename = $"{upgradeFixupScriptResourceNamespace}:{upgradeFilename}";
							upgradeFixup.Contents = Server.ReadEmbeddedResource(assembly, fullResourceName);
							upgradeFixupScripts.Add(upgradeFixup.Version, upgradeFixup);
						}
					}
				}
			}


			var resFullScriptNames = assembly.GetManifestResourceNames();

			foreach(var fullResourceName in resFullScriptNames)
			{
				var upgradeResourceNamespace = resourceNamespace;
				if(fullResourceName.StartsWith(upgradeResourceNamespace, StringComparison.Ordinal)
					&& fullResourceName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
				{
					// The same trimming as for corrections: "NS.X.sql" under namespace "NS"
					// becomes "X", and Filename is recorded as "NS:X".
					var upgradeFilename = fullResourceName.Remove(0, upgradeResourceNamespace.Length + 1);
					upgradeFilename = upgradeFilename.Remove(upgradeFilename.Length - 4, 4);

					var upgrade = UpgradeScript.Parse(upgradeFilename);
					if(upgrade != null)
					{
						upgrade.Filename = $"{upgradeResourceNamespace}:{upgradeFilename}";
						upgrade.Contents = Server.ReadEmbeddedResource(assembly, fullResourceName);

						// replace script body with fix body
						PerformEmergencyUpgradeScriptContentsCorrection(assembly, upgrade, upgradeFixupScripts);

						upgradeScripts.Add(upgrade.Version, upgrade);
					}
				}
			}
			return upgradeScripts;
		}

		/// <summary>
		/// A correction keeps the script's own version and Filename and swaps in only its Contents;
		/// a script without a matching version is left as read.
		/// </summary>
		internal static void PerformEmergencyUpgradeScriptContentsCorrection(Assembly assembly, UpgradeScript script, SortedDictionary<Database.Version, UpgradeScript> corrections)
		{
			if(script != null && corrections.ContainsKey(script.Version))
			{
				script.Contents = corrections[script.Version].Contents;
			}
		}

		/// <summary>
		/// The lock on _databases keeps this removal from interleaving with other code that locks
		/// the same list.
		/// </summary>
		internal void ReleaseDatabase(Database database)
		{
			lock(_databases)
				_databases.Remove(database);
		}

		/// <summary>
		/// A missing resource name makes GetManifestResourceStream return null, and the
		/// StreamReader constructor then throws ArgumentNullException.
		/// </summary>
		public static string ReadEmbeddedResource(Assembly assembly, string resourceName)
		{
			if(assembly == null)
				throw new ArgumentNullException(nameof(assembly));

			using(var resourceStream = assembly.GetManifestResourceStream(resourceName))
			using(var resourceReader = new StreamReader(resourceStream))
				return resourceReader.ReadToEnd();
		}

		public Database GetOrCreateDatabase(string name)
		{
			return GetOrCreateDatabase(name, 10, 10, 10, 10);
		}

		/// <summary>
		/// The size arguments only matter when the database is created; an existing database is
		/// returned as it is.
		/// </summary>
		public Database GetOrCreateDatabase(string name, int dataSizeInMB, int dataGrowthInMB, int logSizeInMB, int logGrowthInMB)
		{
			if(DoesDatabaseExist(name))
				return GetDatabase(name);
			else
				return CreateDatabase(name, dataSizeInMB, dataGrowthInMB, logSizeInMB, logGrowthInMB);
		}

		public Database CreateDatabase(string name)
		{
			return CreateDatabase(name, 10, 10, 10, 10);
		}

		public Database CreateDatabase(string dataPath, string logPath, string name)
		{
			return CreateDatabase(dataPath, logPath, name, 10, 10, 10, 10);
		}

		public Database CreateDatabase(string name, int dataSizeInMB, int dataGrowthInMB, int logSizeInMB, int logGrowthInMB)
		{
			var dataPath = DetermineDefaultDataFileLocation();
			var logPath = DetermineDefaultLogFileLocation();
			return CreateDatabase(dataPath, logPath, name, dataSizeInMB, dataGrowthInMB, logSizeInMB, logGrowthInMB);
		}

		/// <summary>
		/// The GUID, uppercased with its dashes removed, keeps file names unique even when files of
		/// a same-named database remain. Example: name "Sales" gives logical names Sales_Data and
		/// Sales_Log and a file like Sales_Data_&lt;32 hex digits&gt;.MDF under dataPath. One data
		/// file is used, with the collation from GetCollation, chaining off and TRUSTWORTHY on.
		/// </summary>
		public Database CreateDatabase(string dataPath, string logPath, string name, int dataSizeInMB, int dataGrowthInMB, int logSizeInMB, int logGrowthInMB)
		{
			var guid = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
			Server.FileSpecification data = new Server.FileSpecification(true, string.Format(CultureInfo.InvariantCulture, "{0}_Data", name), Path.Combine(dataPath, string.Format(CultureInfo.InvariantCulture, "{0}_Data_{1}.MDF", name, guid)), dataSizeInMB, null, dataGrowthInMB);
			Server.FileSpecification log = new Server.FileSpecification(false, string.Format(CultureInfo.InvariantCulture, "{0}_Log", name), Path.Combine(logPath, string.Format(CultureInfo.InvariantCulture, "{0}_Log_{1}.LDF", name, guid)), logSizeInMB, null, logGrowthInMB);

			var fileSpecs = new List<Server.FileSpecification>();
			fileSpecs.Add(data);

			return CreateDatabase(name, fileSpecs, log, GetCollation(), false, true);
		}

		/// <summary>
		/// Like the sized overloads, but with 1 MB sizes and growth, the caller's collation and the
		/// GUID kept in its dashed form.
		/// </summary>
		public Database CreateDatabase(string name, Server.Collation collation)
		{
			var dataPath = DetermineDefaultDataFileLocation();
			var logPath = DetermineDefaultLogFileLocation();
			var guid = Guid.NewGuid().ToString();
			Server.FileSpecification data = new Server.FileSpecification(true, string.Format(CultureInfo.InvariantCulture, "{0}_Data", name), Path.Combine(dataPath, string.Format(CultureInfo.InvariantCulture, "{0}_Data_{1}.MDF", name, guid)), 1, null, 1);
			Server.FileSpecification log = new Server.FileSpecification(false, string.Format(CultureInfo.InvariantCulture, "{0}_Log", name), Path.Combine(logPath, string.Format(CultureInfo.InvariantCulture, "{0}_Log_{1}.LDF", name, guid)), 1, null, 1);
			var fileSpecs = new List<Server.FileSpecification>();
			fileSpecs.Add(data);

			return CreateDatabase(name, fileSpecs, log, collation, false, true);
		}

		public Database CreateDatabase(string name, string dataPath, string logPath, Server.Collation collation)
		{
			var guid = Guid.NewGuid().ToString();
			var fileSpecs = new List<Server.FileSpecification>();
			Server.FileSpecification data = new Server.FileSpecification(true, string.Format(CultureInfo.InvariantCulture, "{0}_Data", name), Path.Combine(dataPath, string.Format(CultureInfo.InvariantCulture, "{0}_Data_{1}.MDF", name, guid)), 1, null, 1);
			Server.FileSpecification log = new Server.FileSpecification(false, string.Format(CultureInfo.InvariantCulture, "{0}_Log", name), Path.Combine(logPath, string.Format(CultureInfo.InvariantCulture, "{0}_Log_{1}.LDF", name, guid)), 1, null, 1);

			fileSpecs.Add(data);

			return CreateDatabase(name, fileSpecs, log, collation, false, true);
		}

		/// <summary>
		/// The same 1 MB files in the default locations, with chaining and trustworthy left to the
		/// caller.
		/// </summary>
		public Database CreateDatabase(string name, Server.Collation collation, bool chaining, bool trustworthy)
		{
			var guid = Guid.NewGuid().ToString();
			var dataPath = DetermineDefaultDataFileLocation();
			var logPath = DetermineDefaultLogFileLocation();

			Server.FileSpecification data = new Server.FileSpecification(true, string.Format(CultureInfo.InvariantCulture, "{0}_Data", name), Path.Combine(dataPath, string.Format(CultureInfo.InvariantCulture, "{0}_Data_{1}.MDF", name, guid)), 1, null, 1);
			Server.FileSpecification log = new Server.FileSpecification(false, string.Format(CultureInfo.InvariantCulture, "{0}_Log", name), Path.Combine(logPath, string.Format(CultureInfo.InvariantCulture, "{0}_Log_{1}.LDF", name, guid)), 1, null, 1);

			var fileSpecs = new List<Server.FileSpecification>();
			fileSpecs.Add(data);

			return CreateDatabase(name, fileSpecs, log, collation, chaining, trustworthy);
		}

		/// <summary>
		/// Builds one CREATE DATABASE statement: the bracket-escaped name, ON, the data specs
		/// joined by comma and newline, LOG ON with the log spec, COLLATE unless the collation is
		/// ServerDefault, and a WITH clause. In the COLLATE line the interpolated {{0}} becomes a
		/// literal {0} that string.Format fills with the collation's name. After running it, the
		/// method blocks in WaitForDatabaseReady before returning GetDatabase.
		/// </summary>
		private Database CreateDatabase(string name, List<Server.FileSpecification> fileSpecs, Server.FileSpecification log, Server.Collation collation, bool chaining, bool trustworthy)
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				var createDatabaseSql = string.Format(CultureInfo.InvariantCulture, "CREATE DATABASE [{0}]", name.EscapeBrackets());

				createDatabaseSql += $" ON{Environment.NewLine}";

				var createFileSpecs = new List<string>();

				foreach(var fileSpec in fileSpecs)
					createFileSpecs.Add(fileSpec.SQLString());

				if(createFileSpecs.Count > 0)
					createDatabaseSql += string.Join("," + Environment.NewLine, createFileSpecs.ToArray());

				// Database Log line item.
				if(log != null)
					createDatabaseSql += $"{Environment.NewLine}LOG ON {log.SQLString()}";

				// Database Collation
				if(collation != Collation.ServerDefault)
					createDatabaseSql += string.Format(CultureInfo.InvariantCulture, $"{Environment.NewLine}COLLATE {{0}}", collation);

				// Database With Line items
				if((chaining || trustworthy))
				{
					// Chaining and trustworthy share one WITH clause, separated by a comma when
					// both are set.
					createDatabaseSql += $"{Environment.NewLine}WITH ";

					if(chaining && trustworthy)
						createDatabaseSql += "DB_CHAINING ON, TRUSTWORTHY ON";
					else if(chaining)
						createDatabaseSql += "DB_CHAINING ON";
					else if(trustworthy)
						createDatabaseSql += "TRUSTWORTHY ON";
				}

				// create the database.
				command.ExecuteNonQuery(createDatabaseSql);
			}

			// The new database may not accept connections as soon as CREATE returns, so readiness
			// is polled first; with the default arguments there is no practical time limit.
			WaitForDatabaseReady(name);

			return GetDatabase(name);
		}

		/// <summary>
		/// Polls once a second with int.MaxValue milliseconds as the timeout, about 24.8 days.
		/// </summary>
		public bool WaitForDatabaseReady(string databaseName)
		{
			return WaitForDatabaseReady(databaseName, 1000, int.MaxValue);
		}

		/// <summary>
		/// Counts rounds instead of measuring time: the round count is rounded up, and the final
		/// sleep is set to timeoutInMilliseconds % samplePeriodInMilliseconds. Example: timeout
		/// 2500 and period 1000 give 3 rounds with sleeps of 1000, 1000 and 500 ms. A zero sample
		/// period throws DivideByZeroException.
		/// </summary>
		public bool WaitForDatabaseReady(string databaseName, int samplePeriodInMilliseconds, int timeoutInMilliseconds)
		{
			var ready = false;

			var remaining = timeoutInMilliseconds / samplePeriodInMilliseconds;
			if((timeoutInMilliseconds % samplePeriodInMilliseconds) > 0)
				remaining++;

			while(remaining-- > 0)
			{
				if(remaining == 0)
					samplePeriodInMilliseconds = timeoutInMilliseconds % samplePeriodInMilliseconds;

				if(IsDatabaseReady(databaseName))
				{
					ready = true;
					break;
				}

				Thread.Sleep(samplePeriodInMilliseconds);
			}

			return ready;
		}

		/// <summary>
		/// Determines if the user that was authenticated by the SqlClient driver is a member
		/// of the system administrator role.
		/// </summary>
		/// <returns>true if the user is a member of the SysAdmin role.  false if the user is not a member of the SysAdmin role.</returns>
		public bool IsCurrentUserSysAdmin()
		{
			// SUSER_SNAME and ORIGINAL_LOGIN differ under EXECUTE AS impersonation, so true comes
			// back when either the current context or the login that opened the connection is a
			// sysadmin member; the second query runs only when the first returns false.
			return IsSUSER_SNAMESysAdmin() || IsOriginalLoginSysAdmin();
		}


		private bool IsOriginalLoginSysAdmin()
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				var cmd = @"
IF (EXISTS(
	SELECT * FROM sys.server_principals [logins]
	JOIN sys.server_role_members ON sys.server_role_members.member_principal_id = [logins].[principal_id]
	JOIN sys.server_principals [roles] ON [roles].[principal_id] = sys.server_role_members.role_principal_id
	WHERE [logins].[name] = ORIGINAL_LOGIN() AND [roles].[name] = N'sysadmin'
))
SELECT CAST(1 as bit)
ELSE
SELECT CAST(0 as bit)
";
				return (bool)command.ExecuteScalar(cmd);
			}
		}


		private bool IsSUSER_SNAMESysAdmin()
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				var cmd = @"
IF (EXISTS(
	SELECT * FROM sys.server_principals [logins]
	JOIN sys.server_role_members ON sys.server_role_members.member_principal_id = [logins].[principal_id]
	JOIN sys.server_principals [roles] ON [roles].[principal_id] = sys.server_role_members.role_principal_id
	WHERE [logins].[name] = SUSER_SNAME() AND [roles].[name] = N'sysadmin'
))
SELECT CAST(1 as bit)
ELSE
SELECT CAST(0 as bit)
";
				return (bool)command.ExecuteScalar(cmd);
			}
		}

		public void AddLoginToSysAdminRole(string login)
		{
			AddLoginToServerRole(login, "sysadmin");
		}

		public void AddLoginToServerRole(string login, string role)
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				command.SetParameter("@loginame", login);
				command.SetParameter("@rolename", role);
				command.ExecuteStoredProcedure("[master]..[sp_addsrvrolemember]").Dispose();
			}
		}

		public void RemoveLoginFromSysAdminRole(string login)
		{
			RemoveLoginFromServerRole(login, "sysadmin");
		}

		/// <summary>
		/// Mirrors AddLoginToServerRole with sp_dropsrvrolemember and the same parameter names.
		/// </summary>
		public void RemoveLoginFromServerRole(string login, string role)
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				command.SetParameter("@loginame", login);
				command.SetParameter("@rolename", role);
				command.ExecuteStoredProcedure("[master]..[sp_dropsrvrolemember]").Dispose();
			}
		}

		/// <summary>
		/// Uses the same role membership join as the private checks, but for a login name passed as
		/// a parameter; a name with no matching login gives false.
		/// </summary>
		public bool IsLoginSysAdmin(string login)
		{
			using(Database master = GetMasterDatabase())
			using(Connection connection = master.CreateConnection())
			using(Command command = connection.CreateCommand())
			{
				command.SetParameter("@login", login);

				var cmd = @"
IF (EXISTS(
	SELECT * FROM sys.server_principals [logins]
	JOIN sys.server_role_members ON sys.server_role_members.member_principal_id = [logins].[principal_id]
	JOIN sys.server_principals [roles] ON [roles].[principal_id] = sys.server_role_members.role_principal_id
	WHERE [logins].[name] = @login AND [roles].[name] = N'sysadmin'
))
SELECT CAST(1 as bit)
ELSE
SELECT CAST(0 as bit)
";
				return (bool)command.ExecuteScalar(cmd);
			}
		}
	}
}
