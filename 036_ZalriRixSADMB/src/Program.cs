/*
 * Runs a nightly integrity check, maintenance and backup for one SQL Server company database named
 * on the command line, then reports the outcome. Main parses the arguments with ParseCommandLine
 * and connects using the current Windows identity. It asks the server for a corruption check and
 * branches three ways: corruption found, check impossible, or clean. Only a clean check goes on to
 * maintenance, backup, pruning of old backups, an optional copy elsewhere, and temp-folder
 * cleanup. Every path appends to two text builders that feed the results file, the Windows event
 * log and the diagnostic log. The static success flag decides the exit code and whether
 * SendFailureEmail runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.ExtensionMethods;
using ZalriRix.LicensingHelper;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using NorveTor.Database;
using NorveTor.SQL;
using Sage.Diagnostics;
using Sage.ApplicationTelemetry;

namespace ZalriRix.SADMB
{
  /// <summary>
  /// Static entry point. The helpers below are called only from the clean-check branch of Main,
  /// except ParseCommandLine and SendFailureEmail.
  /// </summary>
  internal class Program
  {
    /// <summary>
    /// Filled by BackupDataAndAttachments during the backup. Any entry left after the call marks
    /// the run as failed, even though a backup file path is still returned.
    /// </summary>
    static List<string> backupErrors = new List<string>();
    /// <summary>
    /// Set true in one place only: after a backup with no collected errors. Every other path leaves
    /// it false, which leads to the failure email and exit code -1.
    /// </summary>
    static bool success = false;

    [STAThread]
    static void Main(string[] command)
    {
      Process currentProcess = Process.GetCurrentProcess();
      // Builds a per-run log file name from the process name, the cleaned user name, a timestamp
      // and the PID. The time separators are full-width colons rather than ASCII ':', which
      // Windows does not allow in file names.
      Log.Settings.FileName = Path.Combine(PathHelper.LogFileDirectory, $"{currentProcess.ProcessName} - User： “{WindowsIdentity.GetCurrent().Name.FileSystemClean()}” Date：{DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss.FFFFFFF")} - PID：{currentProcess.Id}.slg");
      Log.Settings.SetSettingsDirectory(PathHelper.LogSettingsDirectory);

      // Declared outside the logging scope because the exit logic after that scope needs both.
      // They stay empty if the run fails before the arguments are parsed.
      string companyName = string.Empty;
      string failedNotificationEmail = string.Empty;

      using (ScopeLogger log = new ScopeLogger("Trace"))
      {
        try
        {
          // Both handlers only log. They are removed again in the finally block near the end of
          // Main.
          Application.ThreadException += Application_ThreadException;

          AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
          Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);

          try
          {
            //
            //  Run Nightly Maintenace and Backup
            //

            try
            {
              //
              //  Record application call
              //

              AppTel.ClientId = Information.ClientId;
              // Started without being awaited, so it runs alongside the backup. Environment.Exit
              // at the end of Main does not wait for it.
              Task.Run(() =>
              {
                Log.SetCurrentThreadName("Environment Scribe");
                Sage.Environment.Scribe.Record();
              });

              // Used with InvariantCulture on every line of log_string, so timestamps look the
              // same whatever the machine's regional settings are.
              const string logTimeFormat = "yyyy-MM-dd HH:mm:ss";

              // Supplies the extra copy location and the retention periods for on-demand backups.
              // SendFailureEmail reads the settings again on its own.
              BackupSettings backupSettings = BackupSettings.GetBackupSettings();

              // Created before any database work. This ensures the results file, which lives in
              // this folder, can be written even when the arguments are invalid.
              string nightlyFolder = Path.Combine(PathHelper.BackupsDirectoryOnServer, "Nightly");
              if (!Directory.Exists(nightlyFolder))
                Directory.CreateDirectory(nightlyFolder);

              // log_string goes to the results file and the diagnostic log. event_string is never
              // cleared, so a later WriteEntry in the same run repeats the text of earlier
              // entries.
              StringBuilder log_string = new StringBuilder();
              StringBuilder event_string = new StringBuilder();

              using (EventLog eventLog = new EventLog("Application"))
              {
                eventLog.Source = "Sage 100 Contractor SQL Nightly Backup";

                try
                {
                  // An empty argument array passes this test and is then rejected by
                  // ParseCommandLine, which demands exactly six arguments.
                  if (command != null)
                  {
                    string serverName;
                    string errorMessage;

                    // These starting values are replaced by the out parameters of
                    // ParseCommandLine.
                    NorveTor.SQL.Server.Authentication ServerAuthentication = NorveTor.SQL.Server.Authentication.SQLServer;
                    string serverLogin = string.Empty;
                    string serverPassword = string.Empty;

                    string databaseName = string.Empty;
                    int backupRetention = 0;

                    // On false, errorMessage holds only the last problem found. The else branch
                    // logs a generic message rather than errorMessage.
                    if (ParseCommandLine(command, out serverName, out ServerAuthentication, out serverLogin, out serverPassword, out databaseName, out backupRetention, out errorMessage))
                    {
                      // Set only after a successful parse, so the failure email names the company
                      // only when the arguments were valid.
                      companyName = databaseName;

                      // Overrides the parsed login and authentication type. The connection, and
                      // the UserCanConnect check below, always use the account the process runs
                      // under with Windows authentication. The parsed password is still passed but
                      // plays no part in the connection.
                      serverLogin = WindowsIdentity.GetCurrent().Name;
                      ServerAuthentication = NorveTor.SQL.Server.Authentication.Windows;

                      // The server object is disposed when this block ends, after the environment
                      // recording further down.
                      using (NorveTor.SQL.Server server = Server_Extensions.CreateServer(serverName, ServerAuthentication, serverLogin, serverPassword))
                      {
                        // Three checks come in turn: the server is reachable, the database exists,
                        // and the login can connect. Each failure has its own else branch that
                        // writes log and event text and leaves success false.
                        if (server.ConnectionPossible())
                        {
                          if (server.DoesDatabaseExist(databaseName))
                          {
                            using (NorveTor.SQL.Database database = server.GetDatabase(databaseName))
                            {
                              try
                              {
                                if (database.UserCanConnect(serverLogin))
                                {
                                  int nightlyMaintenanceResult;
                                  string nightlyMaintenanceInfo;

                                  // Returns an int and fills nightlyMaintenanceInfo with the
                                  // server's report. As the branches below treat it, 1 means
                                  // corruption was found, 2 means integrity could not be checked,
                                  // and any other value continues to maintenance.
                                  nightlyMaintenanceResult = server.DoesDatabaseHaveCorruption(databaseName, out nightlyMaintenanceInfo);

                                  // No maintenance or backup runs in this branch, so success stays
                                  // false and the failure email is sent.
                                  if (nightlyMaintenanceResult == 1)
                                  {
                                    //
                                    //  Data corruption found
                                    //

                                    //
                                    //  Don't update existing last run, thus the next nightly start will again trigger this alert
                                    //

                                    try
                                    {
                                      // Stores the detection time in UTC. A later clean check
                                      // drops this property in the else branch below.
                                      database.SetExtendedProperty("Sage.Database.DataCorruptionFound", DateTime.UtcNow);
                                    }
                                    catch
                                    {
                                      //
                                      //  Not fatal, telephone mobile app will just error
                                      //
                                    }

                                    try
                                    {
                                      // Overwrites any earlier flag file (append is false). If the
                                      // company Files folder is missing or not writable, the
                                      // failure is swallowed.
                                      string dataCorruptionFile = Path.Combine(PathHelper.DataDirectoryRootOnServer, "Company", databaseName, "Files", "__DataCorruptionFound");
                                      using (StreamWriter dataCorruptionStreamWriter = new StreamWriter(dataCorruptionFile, false))
                                      {
                                        dataCorruptionStreamWriter.WriteLine("A SEVERE SQL SERVER ERROR CONDITION was discovered while running nightly maintenance and backup.");
                                        dataCorruptionStreamWriter.WriteLine("SQL Server reported the following data integrity issues from DBCC CHECKDB:");
                                        dataCorruptionStreamWriter.WriteLine(nightlyMaintenanceInfo);
                                      }
                                    }
                                    catch
                                    {
                                    }

                                    // Each line gets a timestamp and a bracketed database-name
                                    // prefix. The multi-line report is added raw, and a blank line
                                    // separates this entry from later runs in the same file.
                                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  Maintenance and backup failed");
                                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  A SEVERE SQL SERVER ERROR CONDITION was discovered while running nightly maintenance and backup");
                                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  SQL Server reported the following data integrity issues from DBCC CHECKDB:");
                                    log_string.AppendLine(nightlyMaintenanceInfo);
                                    log_string.AppendLine("");

                                    event_string.AppendLine($"Nightly maintenance and backup process failed for '{databaseName}'");
                                    event_string.AppendLine("A SEVERE SQL SERVER ERROR CONDITION was discovered while running nightly maintenance.");
                                    event_string.AppendLine("SQL Server reported the following data integrity issues from DBCC CHECKDB:");
                                    event_string.AppendLine(nightlyMaintenanceInfo);

                                    // Logged as Error in the Application event log.
                                    eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                  }
                                  else if (nightlyMaintenanceResult == 2)
                                  {
                                    //
                                    //  Unable to determine data integrity
                                    //

                                    //
                                    //  Try to add a flag file, but no need to add the data corruption database property, the database is presumably corrupt
                                    //

                                    try
                                    {
                                      // A separate flag file name from the corruption case, so
                                      // both can exist at once. The clean branch deletes both.
                                      string dataCorruptionFile = Path.Combine(PathHelper.DataDirectoryRootOnServer, "Company", databaseName, "Files", "__UnableToCheckDataIntegrity");
                                      using (StreamWriter dataCorruptionStreamWriter = new StreamWriter(dataCorruptionFile, false))
                                      {
                                        dataCorruptionStreamWriter.WriteLine("The database could not be accessed during nightly maintenance and backup for the purpose of checking integrity of the data");
                                        dataCorruptionStreamWriter.WriteLine("SQL Server reported the following error from DBCC CHECKDB:");
                                        dataCorruptionStreamWriter.WriteLine(nightlyMaintenanceInfo);
                                      }
                                    }
                                    catch
                                    {
                                    }

                                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  Maintenance and backup failed");
                                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  The database could not be accessed during nightly maintenance and backup for the purpose of checking integrity of the data");
                                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  SQL Server reported the following error from DBCC CHECKDB:");
                                    log_string.AppendLine(nightlyMaintenanceInfo);
                                    log_string.AppendLine("");

                                    event_string.AppendLine($"Nightly maintenance and backup process failed for '{databaseName}'");
                                    event_string.AppendLine("The database could not be accessed during nightly maintenance and backup for the purpose of checking integrity of the data.");
                                    event_string.AppendLine("SQL Server reported the following error from DBCC CHECKDB:");
                                    event_string.AppendLine(nightlyMaintenanceInfo);

                                    // Unlike most other branches, these two corruption branches do
                                    // not repeat the event text into the diagnostic log with
                                    // Log.Error.
                                    eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                  }
                                  else
                                  {
                                    //
                                    //  Nightly maintenance and backup
                                    //

                                    try
                                    {
                                      //
                                      //   No data corruption found
                                      //

                                      try
                                      {
                                        // A clean check clears every corruption marker, the
                                        // property and both flag files, so they reflect only the
                                        // latest result.
                                        database.DropExtendedProperty("Sage.Database.DataCorruptionFound");
                                      }
                                      catch
                                      {
                                        //
                                        //  In case property does not exist
                                        //
                                      }

                                      DeleteFile(Path.Combine(PathHelper.DataDirectoryRootOnServer, "Company", databaseName, "Files", "__DataCorruptionFound"));
                                      DeleteFile(Path.Combine(PathHelper.DataDirectoryRootOnServer, "Company", databaseName, "Files", "__UnableToCheckDataIntegrity"));

                                      // Maintenance is skipped without any log line when anyone is
                                      // connected. The backup still goes ahead either way.
                                      if (database.GetActiveUsers().Count == 0)
                                      {
                                        database.RunDatabaseMaintenance();
                                      }

                                      // History tables are trimmed to the audit retention days
                                      // only for companies that are not archives.
                                      if (!database.IsCompanyAnArchive())
                                      {
                                        database.FlushHistoryTables(database.GetAuditRetentionDays());
                                      }

                                      // Returns the path of the created file, which the copy step
                                      // below uses. Problems found during the backup are added to
                                      // backupErrors instead of being thrown.
                                      string backupFile = database.BackupDataAndAttachments($@"{nightlyFolder}", backupErrors, true, false);

                                      // Written whether or not backupErrors is empty. Only the two
                                      // corruption branches above leave this timestamp untouched.
                                      database.SetExtendedProperty("Sage.SADMB_LastRun", DateTime.UtcNow);

                                      // Pruning runs after the new file exists, so the new backup
                                      // counts toward the retention limit.
                                      DeleteOlderBackups(databaseName, backupRetention, nightlyFolder);

                                      if (backupErrors.Count > 0)
                                      {
                                        log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  Errors occurred during the backup");

                                        event_string.AppendLine($"Nightly backup process failed for '{databaseName}'");
                                        event_string.AppendLine("Errors occurred during the backup");

                                        foreach (string error in backupErrors)
                                        {
                                          // Cleans each message: for example, "Access denied.\r\n"
                                          // becomes "Access denied" once the ".\r\n" is removed
                                          // and trailing dots are trimmed.
                                          log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {error.Replace(".\r\n", "").TrimEnd('.')}");
                                          event_string.AppendLine($"ERROR: {error.Replace(".\r\n", "").TrimEnd('.')}");
                                        }

                                        eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                        Log.Error(event_string.ToString());
                                      }
                                      else
                                      {
                                        log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  Maintenance and backup completed");
                                        // The only assignment of true. Failures in the copy or
                                        // cleanup steps after this line do not reset it, so the
                                        // run can still exit with 0.
                                        success = true;
                                      }

                                      // An empty CopyNightlyBackupsToLocation turns the copy step
                                      // off.
                                      if (backupSettings.CopyNightlyBackupsToLocation.Length > 0)
                                      {
                                        string errorInfo = string.Empty;
                                        if (Program.CopyBackupToAdditionalLocation(backupFile, backupSettings.CopyNightlyBackupsToLocation, out errorInfo))
                                        {
                                          log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  Backup file copied to '{backupSettings.CopyNightlyBackupsToLocation}'");
                                        }
                                        else
                                        {
                                          // The error text gets the same ".\r\n" and trailing-dot
                                          // cleanup as the backup errors above.
                                          log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  Backup file failed to copy to '{backupSettings.CopyNightlyBackupsToLocation}'");
                                          log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {errorInfo.Replace(".\r\n", "").TrimEnd('.')}");

                                          event_string.AppendLine($"Nightly backup process encountered an error for '{databaseName}'");
                                          event_string.AppendLine($"Backup file was created, but failed to copy to the additional location '{backupSettings.CopyNightlyBackupsToLocation}'");
                                          event_string.AppendLine($"ERROR: {errorInfo.Replace(".\r\n", "").TrimEnd('.')}");

                                          eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                          Log.Error(event_string.ToString());
                                        }
                                      }

                                      // Each on-demand category has its own retention in days. A
                                      // folder that does not exist is skipped inside
                                      // DeleteExpiredBackups.
                                      DeleteExpiredBackups(Path.Combine(backupSettings.LocalBackupsFolder, "On Demand"), backupSettings.GeneralOnDemandBackupRetentionInDays);
                                      DeleteExpiredBackups(Path.Combine(backupSettings.LocalBackupsFolder, "On Demand", "_ArchivedCompanies"), backupSettings.ArchivedCompanyBackupRetentionInDays);
                                      DeleteExpiredBackups(Path.Combine(backupSettings.LocalBackupsFolder, "On Demand", "_DeletedCompanies"), backupSettings.DeletedCompanyBackupRetentionInDays);
                                      DeleteExpiredBackups(Path.Combine(backupSettings.LocalBackupsFolder, "On Demand", "_MovedCompanies"), backupSettings.MovedCompanyBackupRetentionInDays);
                                      DeleteExpiredBackups(Path.Combine(backupSettings.LocalBackupsFolder, "On Demand", "_UpgradedCompanies"), backupSettings.UpgradedCompanyBackupRetentionInDays);

                                      // Runs only after a clean check, like the rest of this
                                      // block.
                                      Program.DeleteOldTempFolders();
                                    }
                                    catch (Exception ex)
                                    {
                                      // Catches anything thrown from the steps above. Steps after
                                      // the failing one are skipped, but the environment recording
                                      // below still runs.
                                      Log.Exception(ex);

                                      log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  An unknown error occurred running the nightly maintenance and backup");
                                      log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {ex.Message}");

                                      event_string.AppendLine($"Nightly backup process failed for '{databaseName}'");
                                      event_string.AppendLine("An unknown error occurred running the nightly maintenance and backup");
                                      event_string.AppendLine($"ERROR: {ex.Message}");

                                      eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                      Log.Error(event_string.ToString());
                                    }
                                  }
                                }
                                else
                                {
                                  log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  An error occurred running the nightly maintenance and backup");
                                  log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {serverLogin} cannot connect to the {databaseName} database");

                                  event_string.AppendLine($"Nightly backup process failed for '{databaseName}'");
                                  event_string.AppendLine("An error occurred running the nightly maintenance and backup");
                                  event_string.AppendLine($"ERROR: {serverLogin} cannot connect to the {databaseName} database");

                                  eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                  Log.Error(event_string.ToString());
                                }
                              }
                              catch (Exception ex)
                              {
                                // Catches errors from UserCanConnect and the corruption check. The
                                // inner exception's message is included with its line breaks
                                // flattened to spaces, so each entry stays on one line.
                                Log.Exception(ex);

                                log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  An error occurred running the nightly maintenance and backup");
                                log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {ex.Message}");
                                if ((ex.InnerException != null) && (ex.InnerException.Message.Length > 0))
                                {
                                  log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {ex.InnerException.Message.Replace("\r\n", " ")}");
                                }

                                event_string.AppendLine($"Nightly backup process failed for '{databaseName}'");
                                event_string.AppendLine("An error occurred running the nightly maintenance and backup");
                                event_string.AppendLine($"ERROR: {ex.Message}");
                                if ((ex.InnerException != null) && (ex.InnerException.Message.Length > 0))
                                {
                                  event_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: {ex.InnerException.Message.Replace("\r\n", " ")}");
                                }

                                eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                                Log.Error(event_string.ToString());
                              }
                            }

                            //
                            //  Record and update container environment
                            //

                            try
                            {
                              // Runs whenever the database exists, whatever the maintenance
                              // outcome. Failures here are only logged and do not affect success.
                              server.RecordSQLServerInformation();
                              server.RecordRalviZoDatabaseInformation_Sync(databaseName);
                              server.RecordRalviZoDatabaseRowCounts_Sync(databaseName);
                            }
                            catch (Exception ex)
                            {
                              Log.Exception(ex);
                            }
                          }
                          else
                          {
                            log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  An error occurred running the nightly maintenance and backup");
                            // Names the server as ServerName\InstanceName, taken from the server
                            // object.
                            log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: The database does not exist on server {server.ServerName}\\{server.InstanceName}");

                            event_string.AppendLine($"Nightly backup process failed for '{databaseName}'");
                            event_string.AppendLine("An error occurred running the nightly maintenance and backup");
                            event_string.AppendLine($"ERROR: The database does not exist on server {server.ServerName}\\{server.InstanceName}");

                            eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                            Log.Error(event_string.ToString());
                          }
                        }
                        else
                        {
                          log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  An error occurred running the nightly maintenance and backup");
                          // The same ServerName\InstanceName form, this time for a server that
                          // could not be reached.
                          log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   [{databaseName}]  ERROR: Failed to connect to server {server.ServerName}\\{server.InstanceName}");

                          event_string.AppendLine($"Nightly backup process failed for '{databaseName}'");
                          event_string.AppendLine("An error occurred running the nightly maintenance and backup");
                          event_string.AppendLine($"ERROR: Failed to connect to server {server.ServerName}\\{server.InstanceName}");

                          eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                          Log.Error(event_string.ToString());
                        }
                      }
                    }
                    else
                    {
                      // Has no database prefix, because the database name is unknown when parsing
                      // fails.
                      log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   An error occurred attempting to run nightly maintenance and backup");
                      log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   ERROR: Invalid command-line arguments");

                      event_string.AppendLine("Nightly backup process failed");
                      event_string.AppendLine("An error occurred attempting to run nightly maintenance and backup");
                      event_string.AppendLine("ERROR: Invalid command-line arguments");

                      eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                      Log.Error(event_string.ToString());
                    }
                  }
                  else
                  {
                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   An error occurred attempting to run nightly maintenance and backup");
                    log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   ERROR: Missing command-line arguments");

                    event_string.AppendLine("Nightly backup process failed");
                    event_string.AppendLine("An error occurred attempting to run nightly maintenance and backup");
                    event_string.AppendLine("ERROR: Missing command-line arguments");

                    eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                    Log.Error(event_string.ToString());
                  }
                }
                catch (Exception ex)
                {
                  // Outer catch for anything the branches above throw outside their own handlers,
                  // for example an error writing to the event log.
                  Log.Exception(ex);

                  log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   An unknown error occurred attempting to run nightly maintenance and backup");
                  log_string.AppendLine($"{DateTime.Now.ToString(logTimeFormat, System.Globalization.CultureInfo.InvariantCulture)}   ERROR: {ex.Message}");

                  event_string.AppendLine("Nightly backup process failed");
                  event_string.AppendLine("An unknown error occurred attempting to run nightly maintenance and backup");
                  event_string.AppendLine($"ERROR: {ex.Message}");

                  eventLog.WriteEntry(event_string.ToString(), EventLogEntryType.Error);
                  Log.Error(event_string.ToString());
                }
              }

              //
              //  Save results to disk
              //

              string trackingFilePath = Path.Combine(nightlyFolder, "__SADMB_LastResultsLog.txt");
              // The results file is shared by every run that writes into this nightly folder.
              FileInfo trackingFile = new FileInfo(trackingFilePath);
              // If the file was last written more than 12 hours ago, it is deleted so it holds
              // only the most recent night's runs. A missing file reports a LastWriteTime far in
              // the past, so Delete is also tried then; that is harmless because File.Delete
              // ignores missing files.
              if (trackingFile.LastWriteTime < DateTime.Now.AddHours(-12))
              {
                //
                //  Not sure if flush does this or not, so explicitly...avoid any chance of a large file being written to
                //

                try
                {
                  File.Delete(trackingFilePath);
                }
                catch
                {
                }
              }

              // Opened for append with the system's default encoding, so runs within the same 12
              // hours add to one file.
              StreamWriter resultsStream = new StreamWriter(trackingFilePath, true, Encoding.Default);
              resultsStream.Write(log_string.ToString());
              resultsStream.Flush();
              resultsStream.Close();
              resultsStream.Dispose();

              Log.Information(log_string.ToString());

              // Passed to SendFailureEmail as failureInfo when the run did not succeed.
              failedNotificationEmail = event_string.ToString();
            }
            catch (Exception ex)
            {
              Log.Exception(ex);
            }
          }
          finally
          {
            // Unregistered whether the body finished normally or threw.
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            Application.ThreadException -= Application_ThreadException;
          }
        }
        catch (Exception ex)
        {
          Log.Exception(ex);
        }
      }

      // An application setting that forces the failure path, including the email, without a real
      // failure.
      if (Settings.Application.IsSet("SimulateCompanyBackupFailure"))
      {
        success = false;
      }

      // The exit code tells the caller the outcome: 0 only when success is still true, -1
      // otherwise.
      if (success)
      {
        System.Environment.Exit(0);
      }
      else
      {
        SendFailureEmail(companyName, failedNotificationEmail);

        System.Environment.Exit(-1);
      }
    }

    /// <summary>
    /// Sends a failure notice when recipients are configured. The connection settings are read from
    /// TwilioSettings.xml in the server's Common data folder. Missing recipients or missing sender
    /// and key details are logged as errors and nothing is sent.
    /// </summary>
    static void SendFailureEmail(string companyName, string failureInfo)
    {
      BackupSettings backupSettings = BackupSettings.GetBackupSettings();
      if (!string.IsNullOrEmpty(backupSettings.SendFailureNotificationsTo))
      {
        string twilioSettingsFilePath = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer, "Common", "TwilioSettings.xml");
        if (!System.IO.File.Exists(twilioSettingsFilePath))
        {
          // On first use, writes the serialized form of a new Twilio.Configuration. The file is
          // then read back and deserialized in every case.
          System.IO.File.WriteAllText(twilioSettingsFilePath, Twilio.Configuration.Serialize(new Twilio.Configuration()));
        }
        Twilio.Configuration configuration = Twilio.Configuration.Deserialize(System.IO.File.ReadAllText(twilioSettingsFilePath));

        // Both SenderIdentity and ApiKey must be non-empty before any email is built.
        if (!string.IsNullOrEmpty(configuration.SenderIdentity) && !string.IsNullOrEmpty(configuration.ApiKey))
        {
          //
          //  Send email
          //

          Twilio.Email email = new Twilio.Email();

          string[] notificationEmails = backupSettings.SendFailureNotificationsTo.Split(';');
          foreach (string notificationEmail in notificationEmails)
          {
            string emailTrimmed = notificationEmail.Trim();
            if (Twilio.Address.IsValidEmailAddress(emailTrimmed))
            {
              // Only valid addresses are added. Invalid ones are logged and skipped without
              // stopping the loop.
              email.Tos.Add(new Twilio.Address { Email = emailTrimmed });
            }
            else
            {
              Log.Error($"'{emailTrimmed}' is not a valid email address for sending notifications regarding backup failures. Open Database Administration and go to the Advanced Backup Settings page to make corrections.");
            }
          }

          email.From = new Twilio.Address { Email = configuration.SenderIdentity };
          email.Subject = "Sage 100 Contractor nightly company backup failed.";
          email.TextBody = $"Nightly company backup failed for {companyName}.";
          email.Important = true;

          try
          {
            // A send failure is only logged, and Main still exits with -1 afterwards.
            Twilio.Send(configuration.SenderIdentity, configuration.ApiKey, email);
          }
          catch (Exception ex)
          {
            Log.Exception(ex);
          }
        }
        else
        {
          Log.Error("Twilio information is needed to send emails regarding backup failures.");
        }
      }
      else
      {
        Log.Error("A backup failure has occured, but there are no emails registered.");
      }
    }

    /// <summary>
    /// Logs the event's exception object when it derives from Exception. Objects that do not derive
    /// from Exception reach neither logging branch.
    /// </summary>
    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      if (e.ExceptionObject is Exception)
      {
        Log.Exception(e.ExceptionObject as Exception);
      }
      else if (e.ExceptionObject is AggregateException)
      {
        AggregateException agex = e.ExceptionObject as AggregateException;
        foreach (Exception ex in agex.InnerExceptions)
        {
          Log.Exception(ex);
        }
      }
    }


    /// <summary>
    /// With UnhandledExceptionMode.CatchException set in Main, unhandled exceptions on Windows
    /// Forms UI threads arrive here and are logged.
    /// </summary>
    static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      Log.Exception(e.Exception);
    }


    /// <summary>
    /// Keeps only the newest backupRetention nightly zips for one database. Matches are sorted by
    /// creation time, oldest first, and deleted from the front. For example, 9 matching files with
    /// retention 7 gives totalToDeleteCount 2, so the two oldest go. A retention of 0 skips pruning
    /// entirely.
    /// </summary>
    static void DeleteOlderBackups(string databaseName, int backupRetention, string backupPath)
    {
      using (ScopeLogger log = new ScopeLogger("Trace"))
      {
        if (backupRetention > 0)
        {
          // Only files named after the database followed by an underscore, a date-and-time part
          // and " ver " match. Other files in the folder are never touched.
          string[] backups = Directory.GetFiles(backupPath, databaseName + "_????-??-??_?????? ver *.zip", SearchOption.TopDirectoryOnly);

          SortedDictionary<DateTime, string> sortableBackups = new SortedDictionary<DateTime, string>();

          foreach (string backup in backups)
          {
            FileInfo fileInfo = new FileInfo(backup);
            // SortedDictionary keeps its keys in ascending order, so the loop below meets the
            // oldest backup first.
            sortableBackups.Add(fileInfo.CreationTime, backup);
          }

          int totalToDeleteCount = backups.Length - backupRetention;
          foreach (KeyValuePair<DateTime, string> x in sortableBackups)
          {
            if (totalToDeleteCount <= 0)
              return;

            try
            {
              // Clears attributes such as read-only, which would otherwise make File.Delete fail.
              File.SetAttributes(x.Value, System.IO.FileAttributes.Normal);

              File.Delete(x.Value);
              // The counter drops only on a successful delete. A file that cannot be removed is
              // logged, and the next oldest is tried in its place.
              totalToDeleteCount--;
            }
            catch (Exception ex)
            {
              Log.Exception(ex);
            }
          }
        }
      }
    }

    /// <summary>
    /// Removes subfolders of the server Temp folder that are more than 24 hours old. Only folders
    /// that hold a *.RENBERENBackup file or a Files subfolder are removed; all others stay.
    /// </summary>
    static void DeleteOldTempFolders()
    {
      using (ScopeLogger log = new ScopeLogger("Trace"))
      {
        string tempFolder = Path.Combine(PathHelper.DataDirectoryRootOnServer, "Temp");

        if (Directory.Exists(tempFolder))
        {
          string[] directories = Directory.GetDirectories(tempFolder, "*", SearchOption.TopDirectoryOnly);
          foreach (string dir in directories)
          {
            if (Directory.GetCreationTime(dir) < DateTime.Now.AddHours(-24))
            {
              if ((Directory.GetFiles(dir, "*.RENBERENBackup", SearchOption.TopDirectoryOnly).Length > 0) || (Directory.Exists(Path.Combine(dir, "Files"))))
              {
                try
                {
                  // Each folder is deleted in its own try, so one failure does not stop the rest.
                  PathHelper.DeleteRecursiveFolder(dir);
                }
                catch (Exception ex)
                {
                  Log.Exception(ex);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Copies the backup into copyBackupTo, creating that folder if needed. Returns false with
    /// errorInfo set when creation, copying or removing the original fails. A shortcut failure is
    /// ignored and still returns true.
    /// </summary>
    static private bool CopyBackupToAdditionalLocation(string backupFile, string copyBackupTo, out string errorInfo)
    {
      using (ScopeLogger log = new ScopeLogger("Trace"))
      {
        errorInfo = string.Empty;

        if (!Directory.Exists(copyBackupTo))
        {
          try
          {
            Directory.CreateDirectory(copyBackupTo);
          }
          catch (Exception ex)
          {
            Log.Exception(ex);

            errorInfo = ex.Message;
            return false;
          }
        }

        try
        {
          // Copies without overwriting, so a file of the same name already at the destination
          // throws and makes the method return false.
          File.Copy(backupFile, Path.Combine(copyBackupTo, Path.GetFileName(backupFile)));

          if (Sage.Environment.Machine.IsSageCloud())
          {
            //
            //  Move it to B
            //     If we are in Sage Cloud, since the U drive is limited, and we have the B drive available, move backups to the B drive
            //     In the future this may need to be expanded to "Regular" Sage Cloud or when in other container types
            //

            try
            {
              // On such machines the copy becomes the only backup file, because the original in
              // the nightly folder is removed here.
              Sage.IO.File.DeleteWithRetries(backupFile);
            }
            catch (Exception ex)
            {
              Log.Exception(ex);

              errorInfo = ex.Message;
              return false;
            }

            //
            //  Create shortcuts
            //

            try
            {
              var BackupRedirect = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(backupFile), "Nightly backups have moved to the B Drive");
              // Placed in the nightly folder, where the original backup was, and pointing at
              // B:\Backups.
              var shortcut = new Shortcut(BackupRedirect, @"B:\Backups", "", "", "", false);
              shortcut.Create(true, true);
            }
            catch
            {
              //
              //  Not fatal
              //
            }
          }
        }
        catch (Exception ex)
        {
          Log.Exception(ex);

          errorInfo = ex.Message;
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Deletes *.zip files directly in folderName whose creation time is more than
    /// backupRetentionInDays days ago. For example, with 30 the cutoff is 30 days before now. With
    /// 0 the cutoff is now, so every zip there is deleted.
    /// </summary>
    static void DeleteExpiredBackups(string folderName, int backupRetentionInDays)
    {
      using (ScopeLogger log = new ScopeLogger("Trace"))
      {
        List<string> filesToDelete = new List<string>();

        if (Directory.Exists(folderName))
        {
          // Subfolders are not searched. The category subfolders under "On Demand" are handled by
          // separate calls with their own retention.
          string[] files = Directory.GetFiles(folderName, "*.zip", SearchOption.TopDirectoryOnly);
          foreach (string file in files)
          {
            FileInfo fileInfo = new FileInfo(file);
            if (fileInfo.CreationTime < DateTime.Now.AddDays(-backupRetentionInDays))
            {
              // Files are gathered first and deleted in a second loop, so deleting never changes
              // the list being scanned.
              filesToDelete.Add(file);
            }
          }

          // Each delete is tried separately. A failure is logged and the remaining files are still
          // processed.
          foreach (string deleteFile in filesToDelete)
          {
            try
            {
              File.SetAttributes(deleteFile, System.IO.FileAttributes.Normal);

              File.Delete(deleteFile);
            }
            catch (Exception ex)
            {
              Log.Exception(ex);
            }
          }
        }
      }
    }

    /// <summary>
    /// Deletes one file if it exists, clearing read-only first. Errors are logged rather than
    /// thrown, so callers can remove flag files without guarding.
    /// </summary>
    static void DeleteFile(string file)
    {
      if (File.Exists(file))
      {
        try
        {
          File.SetAttributes(file, System.IO.FileAttributes.Normal);
          File.Delete(file);
        }
        catch (Exception ex)
        {
          Log.Exception(ex);
        }
      }
    }

    /// <summary>
    /// Expects exactly six arguments, in this fixed order and with these prefixes: SERVER=,
    /// AUTHENTICATION=, LOGIN=, PASSWORD=, DATABASE=, MAX_BACKUPS=. Each failed check overwrites
    /// errorMessage, so only the last problem is kept. The result is true only when errorMessage is
    /// still empty.
    /// </summary>
    static bool ParseCommandLine(string[] commandLine,
        out string serverName, out NorveTor.SQL.Server.Authentication authentication, out string userName, out string password,
        out string databaseName, out int backupRetention, out string errorMessage)
    {
      using (ScopeLogger log = new ScopeLogger("Trace"))
      {
        errorMessage = string.Empty;

        serverName = string.Empty;
        authentication = NorveTor.SQL.Server.Authentication.Windows;
        userName = string.Empty;
        password = string.Empty;

        databaseName = string.Empty;
        backupRetention = 0;

        // Any other count fails at once, with every out value left at its default.
        if (commandLine.Length == 6)
        {
          if (commandLine[0].StartsWith("SERVER="))
          {
            // The 7 is the length of "SERVER=". The name is everything after the prefix.
            serverName = commandLine[0].Substring(7);
          }
          else
          {
            errorMessage = "Unable to determine the SQL Server name";
          }
          if (serverName.Length == 0)
          {
            errorMessage = "Unable to determine the SQL Server name";
          }

          if (commandLine[1].StartsWith("AUTHENTICATION="))
          {
            // The 15 is the length of "AUTHENTICATION=". Only 0 or 1 is accepted and cast to the
            // enum; any other number is an error.
            int authNum = (int)MBString.Str_Num_Val(commandLine[1].Substring(15));
            if ((authNum == 0) || (authNum == 1))
            {
              authentication = (NorveTor.SQL.Server.Authentication)((int)MBString.Str_Num_Val(commandLine[1].Substring(15)));
            }
            else
            {
              errorMessage = "Unable to determine the SQL Server authentication type";
            }
          }
          else
          {
            errorMessage = "Unable to determine the SQL Server authentication type";
          }

          if (commandLine[2].StartsWith("LOGIN="))
          {
            // The 6 is the length of "LOGIN=". "<_>" stands for a space, so an argument such as
            // "LOGIN=a<_>b" yields "a b".
            userName = commandLine[2].Substring(6).Replace("<_>", " ");
          }
          else
          {
            errorMessage = "Unable to determine the SQL Server login name";
          }
          if (userName.Length == 0)
          {
            errorMessage = "Unable to determine the SQL Server login name";
          }

          if (commandLine[3].StartsWith("PASSWORD="))
          {
            // The 9 is the length of "PASSWORD=". The remainder is passed through
            // MBString.omDecryptEx before use.
            password = MBString.omDecryptEx(commandLine[3].Substring(9));
          }
          else
          {
            errorMessage = "Unable to determine the SQL Server login password";
          }
          // An empty password is an error only for SQL Server authentication.
          if ((password.Length == 0) && (authentication == NorveTor.SQL.Server.Authentication.SQLServer))
          {
            errorMessage = "Unable to determine the SQL Server login password";
          }

          if (commandLine[4].StartsWith("DATABASE="))
          {
            // The 9 is the length of "DATABASE=". As with the login, "<_>" is turned back into a
            // space.
            databaseName = commandLine[4].Substring(9).Replace("<_>", " ");
          }
          else
          {
            errorMessage = "Unable to determine the database name";
          }
          if (databaseName.Length == 0)
          {
            errorMessage = "Unable to determine the database name";
          }

          if (commandLine[5].StartsWith("MAX_BACKUPS="))
          {
            // The 12 is the length of "MAX_BACKUPS=". The value is passed through
            // MBString.Str_Num_Val and cast to int.
            backupRetention = (int)MBString.Str_Num_Val(commandLine[5].Substring(12));
          }
          else
          {
            errorMessage = "Unable to determine the backup retention value";
          }
          // Accepts 0 to 99. Zero passes and makes DeleteOlderBackups keep every nightly backup.
          if ((backupRetention < 0) || (backupRetention > 99))
          {
            errorMessage = "Unable to determine the backup retention value";
          }
        }
        else
        {
          errorMessage = "Unable to parse command line arguments";
        }

        return (errorMessage.Length == 0);
      }
    }
  }
}
