/*
 * Starts the database administration program either as a Windows Forms UI or as a command-line run
 * that connects to a local SQL Server instance and carries out batch operations. Main opens the
 * log and handles two single-argument maintenance modes. Everything else runs inside a
 * single-instance guard: environment checks, background configuration tasks, and then either
 * Main_CLI (when any argument is given) or the main form. Main_CLI parses name=value arguments
 * through ParseCommandLine, fills the connection dialog's fields to connect, and runs sample
 * deployment, upgrade, backup restore and Web API setup in that fixed order against the shared
 * static ConnectedServer. Any failure on the command-line path is logged and ends the process with
 * exit code 1, while success ends it with 0. A second instance started while the guard is held
 * can, after two confirmations, kill the running instance and relaunch itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.ApplicationTelemetry;
using Sage.Diagnostics;
using Sage.Environment;
using Sage.ExtensionMethods;
using ZalriRix.LicensingHelper;
using ZalriRix.PathUtilities;
using Sage.Settings;
using NorveTor.Database;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.ServerManagement_Tab;
using ZalriRix.Messaging;
using StringCollection = System.Collections.Specialized.StringCollection;

namespace ZalriRix.DatabaseAdministration
{
    public static class Program
    {
        /// <summary>
        /// Set only on the UI path, from whether Shift was down when the form was about to be
        /// built, so it stays false in command-line runs.
        /// </summary>
        public static bool ShiftHeld = false;
        /// <summary>
        /// Shared connection for every command-line operation; those methods use it without a null
        /// check, so Main_CLI only calls them after confirming it is set.
        /// </summary>
        internal static NorveTor.SQL.Server ConnectedServer = null;

        /// <summary>
        /// Main entry point for command-line operation
        /// </summary>
        public static void Main_CLI(string[] args)
        {
            Log.Information("Database Administration invoked from command prompt.", "", "");

            // Parse the command-line arguments.
            string dataDrive = string.Empty;
            string sqlInstance = string.Empty;
            string sqlLogin = string.Empty;
            string password = string.Empty;
            bool isDeployingSampleCompany = false;
            bool isUpgradingAll = false;
            string backupFileToRestore = string.Empty;
            bool enableWebApi = false;
            
            try
            {
                // Invalid or conflicting arguments throw from ParseCommandLine, so the process
                // exits with 1 before any connection attempt.
                ParseCommandLine(args, out dataDrive, out sqlInstance, out sqlLogin, out password, out isDeployingSampleCompany, out isUpgradingAll, out backupFileToRestore, out enableWebApi);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                System.Environment.Exit(1);
            }
            
            // Connect to the server; instantiate ConnectedServer
            Log.Information("Initializing Database Administration...", "", "");
            ApplicationInfo.SetProductionEditionFromRegistry();
            // With the default drive the data root is C:\ plus the fixed folder name; DATADRIVE=D
            // gives D:\ plus the same folder.
            PathUtilities.PathHelper.DataDirectoryRootOnServer = Path.Combine(dataDrive, "Sage100Con");

            try
            {
                // The connection dialog is used as a helper: its fields are filled in code and
                // Connect(false) is called without the dialog ever being shown here.
                using (var connectToSQLServer = new ConnectToServer())
                {
                    // ParseCommandLine only lets a password through together with a login, so a
                    // non-empty password selects authentication index 1 with those credentials,
                    // and otherwise index 0 is used with no credentials entered. The server is
                    // always this machine, e.g. machine SRV01 with the default instance gives
                    // "SRV01\" followed by that instance name.
                    if ( password.Length > 0 )
                    {
                        connectToSQLServer.cmbServerName.Text = System.Environment.MachineName + "\\" + sqlInstance;
                        connectToSQLServer.cmbAuthentication.SelectedIndex = 1;
                        connectToSQLServer.txtUserName.Text = sqlLogin;
                        connectToSQLServer.txtPassword.Text = password;
                        connectToSQLServer.Connect(false);
                    }
                    else
                    {
                        connectToSQLServer.cmbServerName.Text = System.Environment.MachineName + "\\" + sqlInstance;
                        connectToSQLServer.cmbAuthentication.SelectedIndex = 0;
                        connectToSQLServer.Connect(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                System.Environment.Exit(1);
            }

            // Execute the requested operation(s)
            try
            {
                // If ConnectedServer is still null after the connection step, the run is treated
                // as a connection failure and exits with 1 through the catch below.
                if (ConnectedServer != null)
                {
                    Log.Information("Database Administration successfully initialized.", "", "");
                    
                    // The operations run in a fixed order of sample deployment, upgrade, restore
                    // and Web API, and the first one to throw skips all later ones.
                    if (isDeployingSampleCompany)
						DeploySampleFromCommandLine();

                    if (isUpgradingAll)
                    {
                        // In the cloud environment the upgrade call that excludes archive
                        // databases is used; everywhere else every company database is upgraded.
                        if (Cloud.IsSageCloud())
                        {
                            ConnectedServer.UpgradeAllRalviZoDatabases_ExcludeArchives();                        
                        }
                        else
                        {
                            ConnectedServer.UpgradeAllRalviZoDatabases();
                        }
                    }

                    // An empty path means RESTOREBACKUPFILE was not supplied.
                    if (backupFileToRestore.Length > 0)
                        RestoreBackupFromCommandLine(backupFileToRestore);

                    if ( enableWebApi )
						EnableWebApiFromCommandLine();
				}
                else
                {
                    throw new ArgumentException("Unable to connect to server.");
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                System.Environment.Exit(1);
            }

            // Reached only when every requested operation finished without throwing, giving exit
            // code 0.
            Log.Information("Command-line operation completed.", "", "");
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Reads arguments by fixed upper-case prefixes, matched case-sensitively; unknown
        /// arguments are ignored and a repeated argument keeps its last value. Each Substring
        /// offset equals its prefix length, for example "SQLINSTANCE=" is 12 characters. A bad
        /// value throws at once, and rules that span several arguments are checked after the loop.
        /// </summary>
        private static void ParseCommandLine(string[] commandLine, out string dataDrive, out string sqlInstance, out string sqlLogin, out string password, out bool isDeployingSampleCompany, out bool isUpgradingAll, out string backupFileToRestore, out bool enableWebApi)
        {
            bool foundCallerID = false;
            bool foundSQLLogin = false;
            bool foundPassword = false;
            // Defaults used when the matching argument is absent.
            dataDrive = @"C:\";
            sqlInstance = "SAGE100CON";
            sqlLogin = string.Empty;
            password = string.Empty;
            isDeployingSampleCompany = false;
            isUpgradingAll = false;
            backupFileToRestore = string.Empty;
            enableWebApi = false;

            for (int i = 0; i < commandLine.Length; i++)
            {
                string argument = commandLine[i];

                // Any CALLERID other than the fixed value sets the flag back to false, so a later
                // wrong CALLERID cancels an earlier correct one.
                if (argument.StartsWith("CALLERID="))
                {
                    string callerID = argument.Substring(9);
                    foundCallerID = callerID == "10241680-C3E5-4652-8980-84880895F92B";
                }
                else if (argument.StartsWith("DATADRIVE="))
                {
                    string sDataDrive = argument.Substring(10);
                    // Only a bare drive letter is accepted: DATADRIVE=D becomes "D:\", while "D:"
                    // or an empty value throws.
                    if (sDataDrive.Length == 1)
                    {
                        dataDrive = sDataDrive + ":\\";
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument for 'DATADRIVE'");
                    }
                }
                else if (argument.StartsWith("SQLINSTANCE="))
                {
                    string sSqlInstance = argument.Substring(12);
                    // An empty SQLINSTANCE= throws instead of falling back to the default
                    // instance.
                    if (sSqlInstance.Length > 0)
                    {
                        sqlInstance = sSqlInstance;
                    }

                    else
                    {
                        throw new ArgumentException("Invalid argument for 'SQLINSTANCE'");
                    }
                }
                else if (argument.StartsWith("SQLLOGIN="))
                {
                    string sqlLoginInArgs = argument.Substring(9);
                    if (sqlLoginInArgs.Length > 0)
                    {
                        foundSQLLogin = true;
                        sqlLogin = sqlLoginInArgs;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument for 'SQLLOGIN'");
                    }
                }
                else if (argument.StartsWith("PASSWORD="))
                {
                    string passwordWithinArgs = argument.Substring(9);
                    if (passwordWithinArgs.Length > 0)
                    {
                        foundPassword = true;
                        password = passwordWithinArgs;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument for 'PASSWORD'");
                    }
                }
                else if (argument.StartsWith("DEPLOYSAMPLE="))
                {
                    // Exactly one character is required: "Y" or "y" turns the option on, any other
                    // single character such as "N" leaves it off, and "YES" throws.
                    string value = argument.Substring(13);
                    if (value.Length == 1)
                    {
                        isDeployingSampleCompany = value.ToUpper() == "Y";
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument for 'DEPLOYSAMPLE'");
                    }
                }
                else if (argument.StartsWith("UPGRADEALL="))
                {
                    // Same one-character rule as DEPLOYSAMPLE.
                    string value = argument.Substring(11);
                    if (value.Length == 1)
                    {
                        isUpgradingAll = value.ToUpper() == "Y";
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument for 'UPGRADINGALL'");
                    }
                } 
                else if (argument.StartsWith("RESTOREBACKUPFILE="))
                {
                    string value = argument.Substring(18);
                    // The value must be longer than the extension and end with lower-case ".zip":
                    // "a.zip" passes, while ".zip" alone and "a.ZIP" throw. Whether the file
                    // exists is checked later, in RestoreBackupFromCommandLine.
                    if (value.Length > 4 && value.EndsWith(".zip"))
                    {
                        backupFileToRestore = value;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid argument for 'RESTOREBACKUPFILE'");
                    }
                }
                else if (argument.StartsWith("ENABLEWEBAPI="))
				{
					// Same one-character rule as DEPLOYSAMPLE.
					string value = argument.Substring(13);
					if (value.Length == 1)
					{
						enableWebApi = value.ToUpper() == "Y";
					}
					else
					{
						throw new ArgumentException("Invalid argument for 'ENABLEWEBAPI'");
					}
				}
                
            }

            // The rules are checked in this order, so only the first broken one is reported; the
            // caller ID is required even when no other argument is given.
            if (!foundCallerID)
            {
                throw new ArgumentException("Missing or invalid caller ID");
            }
            else if (sqlLogin.ToUpper() == "SA")
            {
                throw new ArgumentException("SQL login 'sa' is not valid for this process.");
            }
            else if (foundSQLLogin && !foundPassword)
            {
                throw new ArgumentNullException("Missing argument for 'PASSWORD'. You need to specify 'PASSWORD' if you specify 'SQLLOGIN'.");
            }
            else if (!foundSQLLogin && foundPassword)
            {
                throw new ArgumentException("Invalid arguments for 'SQLLOGIN' and 'PASSWORD'. You specified 'PASSWORD' without also specifying 'SQLLOGIN'.");
            }
        }

        /// <summary>
        /// Replaces any database with the fixed sample name by the bundled archive and makes the
        /// current user its company administrator. A missing archive throws, which Main_CLI turns
        /// into exit code 1.
        /// </summary>
        private static void DeploySampleFromCommandLine()
        {
            Log.Information("[Request:] Deploy Sample Company", "", "");

            var sampleName = "Sample Company";
            // The archive name is the product value plus ".zip", inside the "Sample Data" folder
            // under the programs folder.
            var sourceFile = Path.Combine(PathHelper.ProgramsFolder, "Sample Data", Common.ApplicationInfo.Product.ToString() + ".zip");

            if (!File.Exists(sourceFile))
            {
                // Sample data is missing or the file was renamed.
                throw new ArgumentException("Unable to deploy the " + sampleName + ": The source file could not be found. Reinstall the Database Administration application and try again.");
            }

            // The existing database is matched case-insensitively and dropped first, so each
            // deployment starts from the archive alone.
            if (ConnectedServer.EnumerateDatabases().Contains(sampleName, StringComparer.OrdinalIgnoreCase))
            {
                ConnectedServer.DropCompanyDatabase(sampleName);
                Log.Information("Pre-existing Sample Company removed.", "", "");
            }

            // An empty list is passed, so no byte columns are marked to keep; the restore
            // overwrites and includes attachments.
            var bytesColumnsToKeep = new List<string>();
            var overwriteExisting = true;
            var restoreAttachments = true;

            Log.Information("Deploying Sample Company...", "", "");

            ConnectedServer.RestoreDataAndAttachments(sampleName, sourceFile, overwriteExisting, restoreAttachments, bytesColumnsToKeep);
            ConnectedServer.AddCurrentUserAsCompanyAdministrator(sampleName);

            Log.Information("Sample Company successfully deployed.", "", "");

            // Runs after the success message; its own failures are only logged and do not fail the
            // deployment.
            RemoveNTAUTHORITYSYSTEMfromUsrlstInSampleCompany();
        }

        /// <summary>
        /// Deletes rows for the local system account from the usrlst table of the sample database,
        /// with the name passed as a parameter. It does nothing when that database is absent, and
        /// it catches every exception so this cleanup never aborts the command-line run.
        /// </summary>
        private static void RemoveNTAUTHORITYSYSTEMfromUsrlstInSampleCompany()
        {
            try
            {
                if (ConnectedServer.DoesDatabaseExist("Sample Company"))
                {
                    using (var database = ConnectedServer.GetDatabase("Sample Company"))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        command.SetParameter("usrnme", "NT AUTHORITY\\SYSTEM");
                        command.ExecuteNonQuery("DELETE FROM [dbo].[usrlst] WHERE ([usrnme] = @usrnme);");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Restores an archive as the company named inside it, replacing any database of that name,
        /// then makes the current user its company administrator.
        /// </summary>
        private static void RestoreBackupFromCommandLine(string backupFileToRestore)
        {
            string companyName = string.Empty;

            if (File.Exists(backupFileToRestore))
            {
                // An empty name means the archive was not recognised as a company backup, and that
                // is reported as an invalid file.
                companyName = Server_Extensions.GetCompanyNameFromZipFile(backupFileToRestore);

                if (companyName.Length == 0)
                    throw new ArgumentException("Unable to restore backup. The specified file is not a valid Sage 100 Contractor company backup.");
            }
            else
            {
                throw new ArgumentException("Unable to restore backup. The specified file could not be found.");
            }

            // Restore backup file:
            Log.Information("[Request:] Restore backup of " + companyName, "", "");

            // As with the sample, a case-insensitive name match is dropped before restoring.
            if (ConnectedServer.EnumerateDatabases().Contains(companyName, StringComparer.OrdinalIgnoreCase))
            {
                ConnectedServer.DropCompanyDatabase(companyName);
                Log.Information("Pre-existing " + companyName + " removed.", "", "");
            }

            var bytesColumnsToKeep = new List<string>();
            var overwriteExisting = true;
            var restoreAttachments = true;

            Log.Information("Restoring backup of " + companyName + "...", "", "");
            ConnectedServer.RestoreDataAndAttachments(companyName, backupFileToRestore, overwriteExisting, restoreAttachments, bytesColumnsToKeep);

            ConnectedServer.AddCurrentUserAsCompanyAdministrator(companyName);
            Log.Information("Backup of " + companyName + " successfully restored.", "", "");
        }

        /// <summary>
        /// Requires the licence entitlement to include Mobility, then runs the asynchronous Web API
        /// setup and blocks until it returns.
        /// </summary>
        private static void EnableWebApiFromCommandLine()
		{
            Log.Information("[Request:] Enable Web Api", "", "");

            var entitlement = ModuleManager.GetModulesFromEntitlement(true, false, IntPtr.Zero);
            if (!entitlement.Mobility)
            {
                throw new ArgumentException("Unable to enable the Web Api: The licensed entitlement does not include this feature.");
            }

            Log.Information("Enabling Web Api...", "", "");

            // The setup runs on the thread pool and Result blocks this thread until it finishes,
            // without resuming on this thread's context. A setup exception surfaces from Result as
            // an AggregateException, which Main_CLI logs before exiting with 1.
            var result = Task.Run(async () =>
            {
                var apiResult = await SetupWebApi.EnableWebApi_Async("Sage 100 Contractor Web API",
                                                                     ServerManagement.WebsitePort,
                                                                     "Sage 100 Contractor AppPool",
                                                                     "Sage.100.Contractor.WebApi",
                                                                     "WAPCSvc",
                                                                     null);
                return apiResult;
            });

            var resultValue = result.Result;
            // Result codes: 1 is success, -1 means a restart is needed, and any other value is a
            // plain failure. For example, 0 leads to removal of the website and app pool.
            var succeeded = resultValue == 1;
            var restartRequired = resultValue == -1;

            if (!succeeded)
            {
                // After a restart-required result, the partial setup is left in place. Any other
                // failure removes the website and app pool. In both cases the method throws, so
                // the command-line run exits with 1.
                if (restartRequired)
                {
                    Log.Information("Unable to enable the Web Api: Computer restart is required after turning on Windows features. Restart the computer and try again.", "", "");
                }
                else
                {
                    SetupWebApi.RemoveIISWebsite("Sage 100 Contractor Web API");
                    SetupWebApi.RemoveIISAppPool("Sage 100 Contractor AppPool");
                    Log.Information($"Unable to enable the Web Api.", "", "");
                }
                throw new InvalidOperationException("Unable to enable the Web Api.");
            }

            Log.Information("Web Api successfully enabled.", "", "");
        }

        /// <summary>
        /// Main entry point for GUI operation
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Logging is set up first so every later step, including the two maintenance modes,
            // writes to this process's own log file.
            PrepareForSlogging();
            Log.SetCurrentThreadName("Main");
            Log.OpenLogFile(false);            

            try
            {
                // Returns silently, with no UI and no message, while an update is in progress.
                if (Machine.IsUpdateInProgress())
                    return;

                // Check for Security Bootstrap prior to running single-instance test.
                if (args.Length == 1 && args[0] == Cloud.Security_Bootstrap)
                {
                    // Exit code 0 when the login was created and stored, and -1 on any failure.
                    int exitCode = InstallSecurityBootstrap() ? 0 : -1;
                    System.Environment.Exit(exitCode);
                    return;
                }

                // Check for PrepareForUpgrade prior to running single-instance test.
                if (args.Length == 1 && args[0].Equals("PrepareForUpgrade", StringComparison.OrdinalIgnoreCase))
                {
                    // PrepareForUpgrade returns 0 only in the cloud environment.
                    int exitCode = PrepareForUpgrade();
                    System.Environment.Exit(exitCode);
                    return;
                }

                // The callback holds the whole program run. A false result from the guard sends
                // control to the block below, which handles the case where another instance holds
                // the name.
                if (!Sage.Environment.SingleInstance.SingleInstanceApplication("Global\\A6FA5EC3-4E13-493A-BFC1-EC06FD93FA93", () =>
                {
                    // Records who started this instance so that a later second instance can name
                    // them in its warning.
                    Settings.Application.SetSetting("LastLogin", Sage.Environment.User.GetUserName_FromSystemDotEnvironment());
                    Log.SetCurrentThreadName("Main");
                    AppTel.ClientId = LicensingHelper.Information.ClientId;
                    LogEnvironmentInformation();

                    // Each check returns true to stop startup, and all of them run before any
                    // configuration change is made.
                    if (BadSystemDriveSectorSize())
                        return;

                    if (BadMemoryAddressWidth())
                        return;

                    if (BadVirtualMachine())
                        return;

                    if (BadMicrosoftAccount())
                        return;

                    // These three start background tasks and return at once; startup does not wait
                    // for them.
                    ConfigureInternetExplorer();
                    ConfigureMicrosoftDefender();
                    ConfigureFileExtensionAssociations();

                    // In the cloud environment this throws when the required drives are not ready,
                    // which stops startup before either mode begins.
                    ConfigureForSageCloud();

                    // Any argument at all selects command-line mode, and every path through
                    // Main_CLI ends the process with Environment.Exit.
                    if (args.Length != 0)
                    {
                        Main_CLI(args);
                    }
                    else
                    {
                        try
                        {
                            try
                            {
                                // The handlers are attached before the form exists, so exceptions
                                // while it is built are caught too; CatchException mode sends
                                // UI-thread exceptions to ThreadException.
                                System.Windows.Forms.Application.ApplicationExit += Application_ApplicationExit;
                                System.Windows.Forms.Application.ThreadException += Application_ThreadException;
                                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                                System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);

                                try
                                {
                                    System.Windows.Forms.Application.EnableVisualStyles();
                                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                                    // Read once here, so pressing or releasing Shift later does
                                    // not change it.
                                    ShiftHeld = (Control.ModifierKeys & Keys.Shift) != 0;
                                    if (BadScreenResolution())
                                        return;

                                    // Settings are migrated before the main form is created; the
                                    // cleanup of old CU files runs in the background.
                                    MigrateGlobalSettings();
                                    DeleteOldCUFiles();
                                    MainForm = new Main();
                                    System.Windows.Forms.Application.Run(MainForm);
                                }
                                catch (Exception ex)
                                {
                                    Log.Exception(ex, "", "");
                                }
                            }
                            finally
                            {
                                // Both exception handlers are removed after the message loop ends,
                                // but the ApplicationExit handler stays attached.
                                AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                                System.Windows.Forms.Application.ThreadException -= Application_ThreadException;
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex, "", "");
                        }
                    }

                }))
                {
                    // Reached when the guard reports another instance. Usage is recorded in both
                    // modes, but the prompt appears only when there are no arguments.
                    AppTel.RecordUsage("OtherDBAUser");

                    if (args.Length == 0)
                    {
                        string LastLogin = null;
                        LastLogin = Settings.Application.GetSetting("LastLogin");
                        // Falls back to a generic name when no LastLogin was stored.
                        if (string.IsNullOrEmpty(LastLogin))
                            LastLogin = "Unknown User";

                        // Cancel is the default button, so pressing Enter leaves the other
                        // instance running.
                        DialogResult result = MessageBox.Show(null, @"
Cannot start a new instance of Database Administration.

Only one instance of Database Administration
can run at a time.

User '" + LastLogin + @"' is already running an instance. 

Contact '" + LastLogin + @"' and ask them to close Database Administration.

If they cannot close Database Administration safely,
you can terminate their instance as a last resort.

Click OK to terminate the other instance.
".Trim(), "Database Administration", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);

                        if (result == DialogResult.OK)
                        {
                            // Second confirmation, again with Cancel as the default.
                            DialogResult result2 = MessageBox.Show(null, @"
Warning!

Terminating Database Administration abruptly can corrupt your databases and your server permanently.

Terminate the other instance only if you cannot close it safely.

Click OK to terminate the other instance of Database Administration.
", "Database Administration", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);

                            if (result2 == DialogResult.OK)
                            {
                                // After the kill it waits three seconds, then relaunches this
                                // executable (GetCommandLineArgs()[0]) with its own folder as
                                // working directory; this process then exits below.
                                KillOtherDBAs();
                                System.Threading.Thread.Sleep(3000);
                                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(System.Environment.GetCommandLineArgs()[0]);
                                info.WorkingDirectory = Path.GetDirectoryName(info.FileName);
                                System.Diagnostics.Process.Start(info);
                            }
                        }
                    }

                    // Every second-instance path ends here with -2, whether or not a relaunch
                    // happened.
                    System.Environment.Exit(-2);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Looks for processes with this process's name and kills the first one whose ID differs
        /// from ours, then stops, so with several other instances only one is killed. Errors are
        /// logged and not rethrown.
        /// </summary>
        private static void KillOtherDBAs()
        {
            try
            {
                Process currSept = Process.GetCurrentProcess();
                foreach (Process proc in Process.GetProcessesByName(currSept.ProcessName))
                {
                    Log.Diagnostic(string.Format("Found process with PID: {0}", proc.Id), "", "");
                    if (proc.Id != currSept.Id)
                    {
                        proc.Kill();
                        Log.Information(string.Format("Kill “{0}” with PID {1}.", proc.ProcessName, proc.Id), "", "");

                        AppTel.RecordUsage("KillOtherDBAs");
                        MessageBox.Show(null, "Terminated Database Administration instance.", "Database Administration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Logs the exception and asks Windows Forms to exit; exception objects that are not
        /// Exception instances are ignored.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e != null && e.ExceptionObject != null)
            {
                Exception ex = e.ExceptionObject as Exception;
                if (ex != null)
                {
                    Log.Exception(ex, "", "");
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        /// <summary>
        /// Receives UI-thread exceptions routed here by CatchException mode, logs them and asks
        /// Windows Forms to exit.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {

            if (e != null && e.Exception != null)
            {
                Log.Exception(e.Exception, "", "");
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Ends the whole process with code 0 as soon as Windows Forms raises ApplicationExit.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Set once in Main before the message loop starts; it is never set in command-line runs.
        /// </summary>
        internal static Main MainForm
        {
            get;
            private set;
        }

        /// <summary>
        /// Open the log file with a name that specifies the process name, user, pid and date-time
        /// </summary>
        public static void PrepareForSlogging(string fileName = null)
        {
            Process currentProcess = Process.GetCurrentProcess();

            // The default name combines the process name, the cleaned Windows user name, the local
            // time and the PID. Full-width colons stand in for ':' because Windows file names
            // cannot contain it, and FFFFFFF drops trailing zero fractions.
            if (fileName == null)
            {                
                fileName = Path.Combine(PathHelper.LogFileDirectory, string.Format("{0} - User： “{1}” Date：{2} - PID：{3}.slg",
                                                                                                            currentProcess.ProcessName,
                                                                                                            System.Security.Principal.WindowsIdentity.GetCurrent().Name.FileSystemClean(),
                                                                                                            DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss.FFFFFFF"),
                                                                                                            currentProcess.Id));
            }

            // The file name and settings directory are set before Open so the log starts in that
            // file.
            Log.Settings.FileName = fileName;
            Log.Settings.SetSettingsDirectory(PathHelper.LogSettingsDirectory);
            Log.Open("");
        }

        public static void LogEnvironmentInformation()
        {
            Sage.Environment.Scribe.Record();
        }

        /// <summary>
        /// Returns true, stopping startup, when the reported sector size is above 4096, for example
        /// 8192. The user may apply the registry change, but true is returned either way because
        /// the change only takes effect after a restart.
        /// </summary>
        private static bool BadSystemDriveSectorSize()
        {
            bool result = false;

            int sectorSizeInKB = Sage.Environment.Disk.GetSystemDriveSectorSizeInKB();
            Log.Environment(string.Format("System Disk Sector Size = {0}", sectorSizeInKB), "", "");

            // This code treats 4095 as meaning the override entry is already in effect; it is only
            // logged and does not stop startup.
            if (sectorSizeInKB == 4095)
                Log.Environment("System Disk Sector Size registry entry “ForcedPhysicalSectorSizeInBytes” has been applied.", "", "");

            if (sectorSizeInKB > 4096)
            {
                result = true;

                string msg = "Microsoft SQL Server requires the system disk to use a standard 4K sector size.\r\n\r\n" +
                            "" +
                            "Database Administration has detected that your system disk uses an 8K sector size, which is not supported.\r\n\r\n" +
                            "Database Administration can apply a registry change to force the drive to use standard 4K sectors.\r\n\r\n" +
                            "To learn more, see Sage KB article entitled “SQL Server will not install on a hard disk that has 8K sector sizes”.\r\n\r\n" +
                            "Click OK to apply the change.\r\n" +
                            "Note: You need to restart your computer for the change to take effect.";

                Log.Error(msg, "", "");
                DialogResult dr = (DialogResult)MBMessageBox.mbMsgBox(msg, 1 /* = OKCancel */ + 256 /* = DefaultButton2 */);

                if (dr == DialogResult.OK)
                    Sage.Environment.Disk.Apply8KSectorRegistryHack();
            }

            return result;
        }

        private static bool BadVirtualMachine()
        {
            bool result = false;

            if (Machine.VirtualMachine())
            {
                Cloud.IsSageCloud();
            }

            return result;
        }

        /// <summary>
        /// Returns true, stopping startup, on a non-64-bit operating system after showing an error
        /// box.
        /// </summary>
        private static bool BadMemoryAddressWidth()
        {
            bool result = false;

            if (!Sage.Environment.OSVersion.Is64Bit())
            {
                string msg = System.Windows.Forms.Application.ProductName + " requires a 64-bit operating system.";
                Log.Error(msg, "", "");
                MessageBox.Show(null, msg, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Continues when the user answers Yes (the default button); only No stops startup.
        /// </summary>
        private static bool BadMicrosoftAccount()
        {
            bool result = false;

            if (Sage.Environment.User.IsMicrosoftAccount())
            {
                string msg = @"You are currently signed into this computer using a
Microsoft account.

" + System.Windows.Forms.Application.ProductName + @" cannot connect to SQL Server with Windows Authentication while using a Microsoft account.

If you continue, you must connect to SQL server using
SQL Server Authentication.

Do you want to continue?";

                Log.Error(msg, "", "");
                DialogResult dr = MessageBox.Show(null, msg, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (dr == DialogResult.No)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true, stopping startup, when the display is smaller than 1024×768 in either
        /// dimension as judged by Display.MinimumSize.
        /// </summary>
        private static bool BadScreenResolution()
        {
            bool result = false;

            if (!Display.MinimumSize(1024, 768))
            {
                string msg = "Database Administration requires a screen size of at least 1024×768.";
                MessageBox.Show(null, msg, "Database Administration", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                Log.Error(msg, "", "");
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Runs in the background without being awaited, and only when PowerShell can be launched.
        /// </summary>
        static void ConfigureMicrosoftDefender()
        {
            Task.Run(() =>
            {
                Log.SetCurrentThreadName("ConfigureMicrosoftDefender");

                if (Powershell.CanLaunch())
                    WindowsDefender.RemoveExclusionForCurrentProcess();
            });
        }

        static void ConfigureInternetExplorer()
        {
            Task.Run(() =>
                     {
                         Log.SetCurrentThreadName("ConfigureInternetExplorer");

                         Sage.Environment.Registry.CreateInternetZoneExceptionsForSageHelp();	// without user confirmation
                     });
        }

        /// <summary>
        /// Returns 0 only in the cloud environment, after ending user connections, stopping
        /// third-party services and stopping the SQL Server service in that order; anywhere else it
        /// does nothing and returns -1.
        /// </summary>
        static int PrepareForUpgrade()
        {
            int exitCode = -1;

            if (Cloud.IsSageCloud())
            {
                SageCloud.TerminateUserConnectionsWithWarning();
                SageCloud.Shutdown3rdPartyServices();
                SageCloud.StopSQLServerService();
                exitCode = 0;
            }

            return exitCode;
        }

        /// <summary>
        /// Connects to Cloud.InstanceName with Windows authentication as the current user, creates
        /// a SQL-authenticated login named by the bootstrap constant with a generated 20-character
        /// password, and adds it to the sysadmin role. Any exception is logged and turned into
        /// false.
        /// </summary>
        static bool InstallSecurityBootstrap()
        {
            try
            {
                using (var server = new NorveTor.SQL.Server(Cloud.InstanceName, NorveTor.SQL.Server.Authentication.Windows, Sage.Environment.User.GetUserName_FromSystemDotEnvironment(), string.Empty, NorveTor.SQL.Server.Language.English, false, ""))
                {
                    string name = Cloud.Security_Bootstrap;

                    string login = Sage.Environment.User.GeneratePassword(20);
                    server.CreateLogin(name, NorveTor.SQL.Server.Authentication.SQL, login);
                    server.AddLoginToSysAdminRole(name);

                    // The password passes through EncryptPerMachine before it is stored in a
                    // machine-level environment variable with the same name as the login.
                    login = login.EncryptPerMachine();
                    System.Environment.SetEnvironmentVariable(name, login, System.EnvironmentVariableTarget.Machine);
                    Log.Information("Security Bootstrap installed.", "", "");
                    Console.WriteLine("Security Boostrap installed.");

                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                return false;
            }
        }

        /// <summary>
        /// Does nothing outside the cloud environment. There it needs the drives to be reported
        /// ready, and otherwise it shows a message and throws to stop startup.
        /// </summary>
        static void ConfigureForSageCloud()
        {
            if (Cloud.IsSageCloud())
            {
                if (Cloud.AreDrivesReady())
                {
                    Cloud.HideLocalDisks();
                    Cloud.UseLocalHostForEntitlementServer();
                    string customerId, customerName;
                    ProductRegistration.GetRegistrationInfo(out customerId, out customerName);
                    System.Environment.SetEnvironmentVariable("CustomerName",customerName, EnvironmentVariableTarget.Process); // For use in each applicationStart, so machine -> process
                    System.Environment.SetEnvironmentVariable("CustomerName",customerName, EnvironmentVariableTarget.Machine); // For use immediately here, so no Process.

                    Audio.SetSoundSchemeToNoSounds();

                    Sage.Environment.Registry.AllowQueryDirPrefetch(true);
                    
                    try
                    {
                        // Each BitLocker command has its own try, so a failure on D does not
                        // prevent the attempt on T; output and errors are only logged.
                        string output, error;
                        Powershell.ExecuteCommand64bit("Disable-BitLocker -MountPoint D", out output, out error);
                        Log.Diagnostic("“Disable-BitLocker -MountPoint D” returns output=“" + output + "”.", "", "");
                        Log.Diagnostic("“Disable-BitLocker -MountPoint D” returns errors=“" + error + "”.", "", "");
                    }
                    catch (Exception ex2)
                    {
                        Log.Exception(ex2, "", "");
                    }

                    try
                    {
                        string output, error;
                        Powershell.ExecuteCommand64bit("Disable-BitLocker -MountPoint T", out output, out error);
                       Log.Diagnostic("“Disable-BitLocker -MountPoint T” returns output=“" + output + "”.", "", "");
                       Log.Diagnostic("“Disable-BitLocker -MountPoint T” returns errors=“" + error + "”.", "", "");
                    }
                    catch (Exception ex1)
                    {
                       Log.Exception(ex1, "", "");
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Database Administration requires drives B:, C:, D:, and T:.",
                                                         "Sage 100 Contractor Database Administration - Error");
                    throw new InvalidOperationException("Drives B, C, D, and T must be available for use.");
                }
            }
        }

        /// <summary>
        /// The outer catch only covers starting the task; the inner catch logs failures of the
        /// association itself.
        /// </summary>
        static void ConfigureFileExtensionAssociations()
        {
            try
            {
                 Task.Run(() =>
                          {
                              try
                              {
                                  Log.SetCurrentThreadName("ConfigureFileExtensionAssociations");
                                  // Associates .slg log files with the log viewer at a fixed path
                                  // under Program Files (x86).
                                  Log.Settings.SetAssociation(".slg", "Sage_Log_Viewer", Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), "Sage", "Sage 100 Contractor SQL", "Sage.LogViewer.exe"), "Sage Log File");
                              }
                              catch (Exception ex)
                              {
                                  Log.Exception(ex, "", "");
                              }
                          });
            }
            catch (Exception ex)
            {
                 Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Deletes, in the background, SQL Server 2019 CU installers in the server downloads folder
        /// that were last written before a cutoff.
        /// </summary>
        static void DeleteOldCUFiles()
        {
            try
            {
                Task.Run(() =>
                         {
                             Log.SetCurrentThreadName("DeleteOldCUFiles");

                             try
                             {
                                 // The day count is negative so that AddDays moves the cutoff into
                                 // the past. By default the cutoff is 30 days before now in UTC,
                                 // and a setting of "-7" removes files not written in the last 7
                                 // days.
                                 int days = -30;
                                 if (Settings.Application.IsSet("CUDownloadExpirationDays"))
                                 {
                                     // A failed TryParse leaves days at 0, so the default is put
                                     // back.
                                     if (!int.TryParse(Settings.Application.GetSetting("CUDownloadExpirationDays"), out days))
                                         days = -30;
                                 }

                                 DateTime olderThan = DateTime.UtcNow.AddDays(days);
                                 Log.Information($"Searching for SQL Server 2019 CU downloads older than {olderThan}.", "", "");

                                 if (Settings.Application.IsSet("ForceAllCUDelete"))
                                     Log.Information($"Because the application-specific global settings file “ForceAllCUDelete” has been set, all SQL Server 2019 CU files will be moved to the Recycle Bin.", "", "");

                                 string vendorDirectoryOnServer = PathHelper.DownloadsDirectoryOnServer;
                                 if (Directory.Exists(vendorDirectoryOnServer))
                                 {
                                     // Only file names matching the CU installer pattern are
                                     // considered; other downloads are left alone.
                                     foreach (string file in Directory.GetFiles(vendorDirectoryOnServer, "SQLServer2019-KB*-x64.exe"))
                                     {
                                         // Each file has its own try, so one file that cannot be
                                         // deleted does not stop the rest.
                                         try
                                         {
                                             DateTime fileModifiedDate = File.GetLastWriteTimeUtc(file);
                                             // When ForceAllCUDelete is set, every matching file
                                             // is deleted regardless of its age.
                                             if (fileModifiedDate < olderThan || Settings.Application.IsSet("ForceAllCUDelete"))
                                             {
                                                 File.Delete(file);
                                                 Log.Information($"Deleted old SQL Server 2019 CU installer: “{file}” (last modified on {fileModifiedDate}).", "", "");
                                             }
                                         }
                                         catch (Exception ex)
                                         {
                                             Log.Exception(ex, "", "");
                                         }
                                     }
                                 }
                             }
                             catch (Exception ex)
                             {
                                 Log.Exception(ex, "", "");
                             }
                         });
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }

        static void MigrateGlobalSettings()
        {
            // Runs once. The marker is written only after every move, so if a move throws, the
            // marker stays unset and the whole migration repeats on the next start.
            if (!Settings.Application.IsSet("MigrateGlobalSettings"))
            {
                // Shared settings
                Migrator.MoveOldSetting_ToShared("PathToDotNetAssemblies");
                Migrator.MoveOldSetting_ToShared("MasterDatabaseKeyOverride");
                Migrator.MoveOldSetting_ToShared("*-SageOnlyAppsEnabled");
                Migrator.MoveOldSetting_ToShared("*-SSMSEnabled");
                Migrator.MoveOldSetting_ToShared("NoAppTel");
                Migrator.MoveOldSetting_ToShared("ProperlyFormattedDataSourceOverride");
                Migrator.MoveOldSetting_ToShared("InterceptorInstalled");
                Migrator.MoveOldSetting_ToShared("PerDatabaseConnectionTimeout");

                // Client-Server settings
                Migrator.MoveOldSetting_ToApplication("RunBeforeDatabaseUpgradeCustomSQLScripts");
                // These two go to the application settings, like the per-product group below, and
                // not to the shared store.
                Migrator.MoveOldSetting_ToApplication("RunAfterDatabaseUpgradeCustomSQLScripts");

                // Per-product settings
                Migrator.MoveOldSetting_ToApplication("OneTimeTrace272Application¦*");
                Migrator.MoveOldSetting_ToApplication("OneTimeUserDirectoryRenameCompleted");
                Migrator.MoveOldSetting_ToApplication("ShowDownloadSQL");
                Migrator.MoveOldSetting_ToApplication("AllowAnyDrive");
                Migrator.MoveOldSetting_ToApplication("EnableDeleteAllDatabases");
                Migrator.MoveOldSetting_ToApplication("AlwaysEnableDeleteAllDatabases");
                Migrator.MoveOldSetting_ToApplication("DeleteSingleDatabase_DontBackupFirst");
                Migrator.MoveOldSetting_ToApplication("AcceptableMachinePerformance");
                Migrator.MoveOldSetting_ToApplication("AllowDBAOnVM");
                Migrator.MoveOldSetting_ToApplication("GotoSage100ConDirectory");
                Migrator.MoveOldSetting_ToApplication("NoDatabaseBackupOnUpgrade");

                // Mark as migrated
                Settings.Application.SetSetting("MigrateGlobalSettings", "");
            }
        }
    }
}
