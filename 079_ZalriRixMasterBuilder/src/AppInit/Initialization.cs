/*
 * Starts the desktop application: Main runs a fixed sequence of environment checks, settings
 * migration, logging and telemetry setup, licensing and finally the message loop for the main
 * menu, returning early whenever a check fails. Handlers for unhandled exceptions are attached in
 * Main and detached in its finally block; when given an exception they log it and end the process
 * with exit code 0, as does the ApplicationExit handler. Several startup chores run on thread-pool
 * tasks so Main does not wait for them, and in the cloud a background loop releases licence uses
 * once a forced logoff is flagged. The remaining static helpers serve Main or outside callers:
 * closing open forms, environment and capability probes, a table-name to help-ID map and a QA.TXT
 * reader that sets global flags.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;

using App_Scribe;

using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.ObjectRelationalMapper;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;


using SMBFaxServer = ZalriRix.FaxServer;

using Sage;
using Sage.ApplicationTelemetry;

namespace ZalriRix.MasterBuilder.AppInit
{
    /// <summary>
    /// Holds only static members, so nothing in this class needs an instance; state shared between
    /// calls lives in GlobalConstants and the static splash field.
    /// </summary>
    public class Initialization
    {

        #region Static Fields

        /// <summary>
        /// Created in Main before any check, so it exists even when it is never shown; Cls_Prg
        /// leaves a form named "Splash" open when it closes the other forms.
        /// </summary>
        internal static Splash splashScreen;

        #endregion

        #region Initialization

        // If we're on a client machine and an update is in progress,
        // just exit now. We don't want any client machines trying
        // to use the server's EXE files before the update is finished..
        [STAThread]
        public static void Main( string[] args )
        {
            // Nothing has been registered or logged yet, so returning here leaves the process with
            // no handlers attached and no log file opened.
            if ( Sage.Environment.Machine.IsUpdateInProgress() )
            {
                return;
            }

            // Quickstart stuff for Cloud.
            if ( Cloud.IsSageCloud() && QuickStart( args ) )
            {
                // QuickStart returns true only when this process was started with the single
                // "quickstart" argument and has already shown and closed its form, so the normal
                // startup must not continue.
                return;
            }

            // Attached before anything else can call Application.Exit, so every exit path through
            // the message loop reaches Environment.Exit(0) in Application_ApplicationExit.
            Application.ApplicationExit += new System.EventHandler( Application_ApplicationExit );

            Sage.Diagnostics.Log.Settings.UseSettingsDefaults();
            Sage.Diagnostics.Log.SetCurrentThreadName( "Main" );
            // Logging is configured here, so the two early returns above write nothing to the log.
            Sage.Diagnostics.Log.OpenLogFile( false ); // first time, open log file in its own folder.

            // Ensure that AppTel has the up-to-date ID. AppTel can sometimes beat the event for
            // initializing the licensing stuff.
            AppTel.ClientId = ZalriRix.LicensingHelper.Information.ClientId;

            // Quit if running under Microsoft account. We must do this before AppTel reports
            // "AppStart" because Sage can't support Microsoft accounts.
            if ( !Cloud.IsSageCloud() && QuitBecauseOfMicrosoftAccount() )
            {
                // Returning here skips everything below, so no splash, licensing or message loop
                // is started when the user answers No.
                return;
            }

            if ( Cloud.IsSageCloud() )
            {
                // This block and the call to StartLicenseReleaserThread run only in the cloud
                // environment; on other machines none of it happens.
                Cloud.UseLocalHostForEntitlementServer();

                // Set the computer to have no sound schemes because I don't know how to prevent
                // 'Interactive Services Detected Modal Dialog' from popping up.
                Sage.Environment.Audio.SetSoundSchemeToNoSounds();

                // Starts a polling task that outlives Main's setup and runs until the ForcedLogoff
                // user setting appears.
                StartLicenseReleaserThread();

            }

            // do this early to be able to read System-wide settings.
            MigrateGlobalSettings();

            Task.Run
            (
                () =>
                {
                    // Runs on a pool thread so that looking up the documents folder does not delay
                    // startup; the message is written whenever the task gets to run, not in a
                    // fixed place in the log.
                    Sage.Diagnostics.Log.Information( $"User Documents Directory = “{Sage.Environment.User.GetUserDocuments()}”.", "", "" );
                }
            );

            Task.Run
            (
                () =>
                {
                    // The thread name is set inside the task so the Scribe's log lines are tagged
                    // with it rather than with "Main".
                    Sage.Diagnostics.Log.SetCurrentThreadName( "Environment Scribe" );
                    Sage.Environment.Scribe.Record();
                }
            );

            // This must happen before any window is created, because DPI awareness affects how
            // later windows are scaled. user32 stands only on Windows.
            if ( System.Environment.OSVersion.Platform == PlatformID.Win32NT )
            {
                // Called once, before Splash or any other form is constructed; Splash is created
                // further down inside the try block.
                SetProcessDPIAware();
            }

            AppContext.SetSwitch( "Switch.UseLegacyAccessibilityFeatures", true ); // This is a performance thing: stops accessibiliy queies
            AppContext.SetSwitch( "Switch.UseLegacyAccessibilityFeatures.2", true ); // This is a performance thing: stops accessibiliy queies
            AppContext.SetSwitch( "Switch.UseLegacyAccessibilityFeatures.3", true ); // This is a performance thing: stops accessibiliy queies
            AppContext.SetSwitch( "Switch.UseLegacyToolTipDisplay", true ); // This is to get around a bug that hangs the app for 5 seconds when ever it does freaking anything.
            AppContext.SetSwitch( "Switch.System.Windows.Controls.ItemsControlDoesNotSupportAutomation", true ); //For validation without this several forms use copious amounts of memory (a list box may use a GB)

            // The outer try catches what escapes the inner block, including anything thrown while
            // the handlers are detached in the finally below.
            try
            {
                try
                {
                    // Set up the global event handler to process errors.
                    Application.ThreadException += new System.Threading.ThreadExceptionEventHandler( Application_ThreadException );
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler( CurrentDomain_UnhandledException );
                    // CatchException sends exceptions from UI-thread event handlers to
                    // Application_ThreadException instead of the default error dialog; passing
                    // true applies the mode to every thread.
                    Application.SetUnhandledExceptionMode( UnhandledExceptionMode.CatchException, true );

                    try
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault( false );
                        // The splash is built here but shown only after all environment checks
                        // pass and ShowSplash allows it.
                        splashScreen = new Splash();

                        // Must run before licensing and the main menu so that the QA flags in
                        // GlobalConstants are set before any code reads them.
                        Set_QA_Variables();

                        // Each failing check in this chain shows one message and then falls out of
                        // the try, so Main ends without reaching Application.Run.
                        if( Cloud.IsSageCloud() && !Cloud.AreDrivesReady() )
                        {
                            MBMessageBox.mbMsgBox( GateKeeper.FullProdName + " requires drives B:, C:, D:, and T:." );
                        }
                        else if( !IsMinimumOSLevel() )
                        {
                            if( Sage.Environment.OSVersion.IsWindowsServer() )
                            {
                                MBMessageBox.mbMsgBox( GateKeeper.FullProdName + " requires Windows Server 2016 or later." );
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox( GateKeeper.FullProdName + " requires Windows 10 or later." );
                            }
                        }
                        else if( !SMB.FileUtilities.DotNetVersion.IsMinimumDotNetVersion() )
                        {
                            MBMessageBox.mbMsgBox( SMB.FileUtilities.DotNetVersion.GetMessageTextForInvalidDotNet() );
                        }
                        else
                        {
                            // Reached only when the cloud-drive, OS-level and .NET checks have all
                            // passed.
                            Sage.Environment.Registry.CreateInternetZoneExceptionsForSageHelp();

                            if ( ShowSplash() )
                            {
                                splashScreen.Show();
                            }

                            // The && short-circuits, so GK_Initialize is not called when Licensed
                            // returns false and no main menu loop is started.
                            if ( Licensed() && GateKeeper.GK_Initialize() )
                            {
                                //License evaluation succeeded proceed with application load.
                                Task.Run
                                (
                                    () =>
                                    {
                                        // These chores run concurrently with the rest of startup;
                                        // any exception inside this task stays in the task and
                                        // does not reach the handlers attached above.
                                        FileIO.OneTime_DeleteAllCustomDictionaryTempFiles();
                                        RegistrySpellingDictionaries.CleanRegistryListOfDictionaries();
                                        JustInTimeRegistrationOfEtakeoffDll();
                                        bool bExcel = GlobalConstants.gblnExcelEnabled;
                                        bool bOutlook = GlobalConstants.gblnOutlookEnabled;
                                    }
                                );

                                // Both readers fill GlobalConstants before Application.Run, so
                                // forms opened from the main menu see these values.
                                ReadSettings();
                                ReadBankingCloudEnvironmentVariables();

                                // The dates follow the edition, as Saam and Sara set them at their start;
                                // a Canadian company's own setting is read when it opens.
                                ZalriRix.DateUtilities.MBDate.SetDateFormat(GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada ? "CA" : "US");

                                // RunPEP does nothing when IsHosted reports a hosted environment.
                                RunPEP();

                                // Blocks until the main menu's message loop ends; the finally
                                // block below runs only after that.
                                Application.Run( MBMainMenu.DefInstance );
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is written both to the Sage log and to the Diagnostic log,
                        // and Main then returns normally.
                        Sage.Diagnostics.Log.Exception( ex );

                        Diagnostic.Log.LogException(ex);
                    }
                }
                finally
                {
                    // Removing with a fresh delegate works because delegates compare equal when
                    // they refer to the same static method, so this detaches the handler attached
                    // above.
                    AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler( CurrentDomain_UnhandledException );
                    Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler( Application_ThreadException );
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception( ex );

                Diagnostic.Log.LogException(ex);
            }
        }




        #region Quick Start

        /// <summary>
        /// Returns true only after the quick-start form has run, which tells Main to stop. A second
        /// process is launched when exactly one handle is found for "RalviZo" under the current
        /// user; in that case the method returns false and this process carries on with the normal
        /// startup.
        /// </summary>
        private static bool QuickStart( string[] args )
        {
            if ( Cloud.IsSageCloud() )
            {
                // With NoQuickStart set in the shared settings, the method returns false before
                // checking the arguments, so even a "quickstart" argument leads to a normal start.
                if ( Sage.Settings.Shared.IsSet( "NoQuickStart" ) )
                {
                    // i.e. do not do this part because we are trying to accelerate the startup time.
                    return false;
                }

                // The match is case-insensitive and needs exactly one argument: "QuickStart"
                // matches, while "quickstart /x" does not.
                if ( args.Length == 1 && args[ 0 ].Equals( "quickstart", StringComparison.OrdinalIgnoreCase ) )
                {
                    QuickStartMessage();
                    return true;
                }


                // With zero or more than one handle no second process is launched.
                IntPtr[] processHandles = Sage.Environment.Process.GetProcessHandlesForCurrentUser( "RalviZo" );

                if ( processHandles.Length == 1 )
                {
                    StartQuickStartProcess();
                }
            }

            return false;
        }

        private static void StartQuickStartProcess()
        {
            // Relaunches the same executable (element 0 of the command-line arguments) with the
            // "quickstart" argument, using its own folder as the working directory. The child is
            // not waited on.
            var processStartInfo = new ProcessStartInfo( System.Environment.GetCommandLineArgs()[ 0 ], "quickstart" )
                                   {
                                       WorkingDirectory = Path.GetDirectoryName( System.Environment.GetCommandLineArgs()[ 0 ] ),
                                       WindowStyle = ProcessWindowStyle.Minimized,
                                       CreateNoWindow = true,
                                   };

            Process.Start( processStartInfo );
        }

        private static void QuickStartMessage()
        {
            // Application.Run blocks until the form closes, and the using block then disposes it.
            using ( var form = new CloudQuickStart() )
            {
                Application.Run( form );
            }
        }




        #endregion


        #region Cloud


        /// <summary>
        /// Polls the ForcedLogoff user setting every 500 ms on a pool thread; the first time it is
        /// set, licence uses are released once and the loop ends. Without the flag the loop runs
        /// for the life of the process.
        /// </summary>
        private static void StartLicenseReleaserThread()
        {
            if ( Cloud.IsSageCloud() )
            {
                try
                {
                    Task.Run( () =>
                              {
                                  while ( true )
                                  {
                                      if ( Sage.Settings.User.IsSet( "ForcedLogoff" ) )
                                      {
                                          LicenseManagement.ReleaseUses();
                                          break;
                                      }

                                      System.Threading.Thread.Sleep( 500 );
                                  }
                              } );
                }
                catch ( Exception exc )
                {
                    Sage.Diagnostics.Log.Exception( exc );
                }
            }
        }

        #endregion


        #region Microsoft Accounts


        /// <summary>
        /// Returns true only when the user is signed in with a Microsoft account, has not yet seen
        /// the warning, and answers No. Answering Yes stores MicrosoftAccountWarningSeen, so the
        /// question is not asked on later starts.
        /// </summary>
        private static bool QuitBecauseOfMicrosoftAccount()
        {
            bool quit = false;

            if ( Sage.Environment.User.IsMicrosoftAccount() && !Sage.Settings.User.IsSet( "MicrosoftAccountWarningSeen" ) )
            {
                string message = $"You are currently signed into this computer using a\r\n" +
                                 $"Microsoft account.\r\n" +
                                 $"\r\n" +
                                 $"{Application.ProductName} cannot connect to SQL Server with Windows Authentication while using a Microsoft account.\r\n" +
                                 $"\r\n" +
                                 $"If you continue, you must connect to SQL server using\r\n" +
                                 $"SQL Server Authentication.\r\n" +
                                 $"\r\n" +
                                 $"Do you want to continue?";
                // The warning text goes to the log before the dialog opens, so the log records it
                // whatever the user answers.
                Sage.Diagnostics.Log.Error( message );

                // There is no owner window and DefaultDesktopOnly is set, because no form exists
                // this early in Main; Yes (Button1) is the default.
                quit = MessageBox.Show( null,
                                        message,
                                        Application.ProductName,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Error,
                                        MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.DefaultDesktopOnly ) == DialogResult.No;

                if ( !quit ) //Continue
                {
                    // Set this so we don't whine to them every time.
                    Sage.Settings.User.SetSetting( "MicrosoftAccountWarningSeen" );
                }
            }

            return quit;
        }

        #endregion


        /// <summary>
        /// Moves older setting values into the shared or application scopes before Main reads
        /// settings such as AcceptableOSLevel, NoSplash and the QA flags. Keys built with nameof
        /// follow the GlobalSettings property names, so renaming a property changes the key that
        /// gets moved. The first group goes to the shared scope; the rest go to the application
        /// scope.
        /// </summary>
        private static void MigrateGlobalSettings()
        {
            Sage.Settings.Migrator.MoveOldSetting_ToShared(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.PathToDotNetAssemblies ) );
            Sage.Settings.Migrator.MoveOldSetting_ToShared(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.MasterDatabaseKeyOverride ) );

            // These keys are literal strings passed as they stand, not derived from property
            // names.
            Sage.Settings.Migrator.MoveOldSetting_ToShared( "*-SageOnlyAppsEnabled" );
            Sage.Settings.Migrator.MoveOldSetting_ToShared( "*-SSMSEnabled" );

            Sage.Settings.Migrator.MoveOldSetting_ToShared( "NoAppTel" );
            Sage.Settings.Migrator.MoveOldSetting_ToShared(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.ProperlyFormattedDataSourceOverride ) );

            Sage.Settings.Migrator.MoveOldSetting_ToShared(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.InterceptorInstalled ) );
            Sage.Settings.Migrator.MoveOldSetting_ToShared(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.PerDatabaseConnectionTimeout ) );

            //Settings related to GUI work area performance improvments
            Sage.Settings.Migrator.MoveOldSetting_ToApplication(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.UseAlternateMethodOfSavingTakeoffLines ) );
            Sage.Settings.Migrator.MoveOldSetting_ToApplication(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.SkipCalculationOfCostCellOnAssemblyRowsInTakeoffs ) );

            //A setting to suppress backup warnings during QA processing
            Sage.Settings.Migrator.MoveOldSetting_ToApplication(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.NoBackupWarnings ) );

            Sage.Settings.Migrator.MoveOldSetting_ToApplication(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.SkipPayrollCalcsForW2s_ForRenbeMex ) );
            Sage.Settings.Migrator.MoveOldSetting_ToApplication(nameof( ZalriRix.MasterBuilder.Properties.GlobalSettings.SkipPayrollCalcsForW2s ) );
        }

        /// <summary>
        /// SimulateOldOS is checked first, so when both shared settings are set the result is
        /// false. AcceptableOSLevel alone skips the real OS check and returns true.
        /// </summary>
        private static bool IsMinimumOSLevel()
        {
            if ( Sage.Settings.Shared.IsSet( "SimulateOldOS" ) )
            {
                return false;
            }

            if ( Sage.Settings.Shared.IsSet( "AcceptableOSLevel" ) )
            {
                return true;
            }

            return Sage.Environment.OSVersion.HasMinimumRequiredOperatingSystem();
        }
        #endregion

        #region Error Handling

        // Error handler for the application.
        private static void CurrentDomain_UnhandledException( object sender, UnhandledExceptionEventArgs e )
        {
            // ExceptionObject is typed as object; anything that is not an Exception is neither
            // logged nor followed by Exit here.
            if( e != null && e.ExceptionObject != null )
            {
                Exception ex = e.ExceptionObject as Exception;
                if( ex != null )
                {
                    Diagnostic.Log.LogException(ex);

                    // All errors are fatal; exit after logging
                    System.Environment.Exit( 0 );
                }
            }

        }

        // Error handler for the application thread exception.
        private static void Application_ThreadException( object sender, System.Threading.ThreadExceptionEventArgs e )
        {

            // Exit(0) ends the process at once, so no other ThreadException handler, finally block
            // or form-closing code runs after the log entry.
            if( e != null && e.Exception != null )
            {
                Diagnostic.Log.LogException( e.Exception );

                // All errors are fatal; exit after logging
                System.Environment.Exit( 0 );
            }
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Module availability is cleared first, so after a failed check no module stays marked as
        /// available. Reading Handle makes the main menu create its native window if it has none,
        /// so that form is built before licensing is checked.
        /// </summary>
        private static bool Licensed()
        {
            bool licensed = false;

            LicenseManagement.ClearModuleAvailability();

            if ( ZalriRix.LicensingHelper.ServerConnection.IsLicenseServerEstablished( MBMainMenu.DefInstance.Handle ) )
            {
                LicenseManagement.SetModuleAvailability();
                licensed = true;
            }
            else
            {
                // The message is the only result the user sees; the caller then skips
                // GK_Initialize and the main menu.
                ZalriRix.Messaging.MBMessageBox.mbMsgBox( $"Unable to start program. You need to specify the Sage license server before using {GateKeeper.FullProdName}. For more information, refer to the user documentation or your system administrator." );
            }

            return licensed;
        }

        /// <summary>
        /// Hosted environments skip the call entirely; otherwise PepUtils.RunPEP is called with the
        /// flags true and false.
        /// </summary>
        private static void RunPEP()
        {
            if ( !IsHosted() )
            {
                ZalriRix.MasterBuilder.IO.PepUtils.RunPEP( true, false );
            }
        }

        /// <summary>
        /// The splash is shown unless the NoSplash application setting is set.
        /// </summary>
        private static bool ShowSplash()
        {
            if( Sage.Settings.Application.IsSet( "NoSplash" ) )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read the printer caching and posted transaction editing settings
        /// </summary>
        private static void ReadSettings()
        {
            // A new Settings instance reads the stored values. Editing of posted transactions is
            // the inverse of DisableEditingPostedTransactions: when that setting is false, editing
            // is enabled.
            Properties.Settings ss = new Properties.Settings();
            GlobalConstants.UsePrinterCaching = ss.UsePrinterCaching;
            GlobalConstants.EditingPostedTransactionsEnabled = !ss.DisableEditingPostedTransactions;
        }

        /// <summary>
        /// Read the machine environment variables for the Banking Cloud
        /// </summary>
        private static void ReadBankingCloudEnvironmentVariables()
        {
            // Only machine-scope variables are read; a user or process variable with the same name
            // has no effect.
            var inBankingEnv = System.Environment.GetEnvironmentVariable( "SAGE100CON_BANKING_CLOUD_ENV", EnvironmentVariableTarget.Machine );
            if ( !string.IsNullOrEmpty( inBankingEnv ) )
            {
                int environment;
                // A value that does not parse, such as "abc", leaves BankingCloudEnv as it was;
                // "2" sets it to 2.
                if ( int.TryParse( inBankingEnv, out environment ) )
                {
                    GlobalConstants.BankingCloudEnv = environment;
                }
            }

            var inBankingLogInfo = System.Environment.GetEnvironmentVariable( "SAGE100CON_BANKING_CLOUD_LOG_INFO", EnvironmentVariableTarget.Machine );
            if ( !string.IsNullOrEmpty( inBankingLogInfo ) )
            {
                bool logInfo;
                // bool.TryParse accepts "true" or "False" in any letter case but not "1" or "yes";
                // those leave BankingCloudLogInfo unchanged.
                if ( bool.TryParse( inBankingLogInfo, out logInfo ) )
                {
                    GlobalConstants.BankingCloudLogInfo = logInfo;
                }
            }
        }

        /// <summary>
        /// Closes every open form except those named MBMainMenu and Splash, saves the printer
        /// settings, then calls Application.Exit, which leads to the ApplicationExit handler and
        /// Environment.Exit(0).
        /// </summary>
        public static void Cls_Prg()
        {
            // Forms are collected into a separate list first, because closing a form while looping
            // over Application.OpenForms changes that collection and breaks the foreach.
            List<Form> rmvForms = new List<Form>();
            foreach( Form frm in Application.OpenForms )
            {
                if( frm.Name != "MBMainMenu" && frm.Name != "Splash" )
                {
                    rmvForms.Add( frm );
                }
            }

            for( int i = 0; i <= ( rmvForms.Count - 1 ); i++ )
            {
                if( rmvForms[ i ] is VbxForm )
                {
                    ( ( VbxForm )rmvForms[ i ] ).Close();
                }
                else
                {
                    rmvForms[ i ].Close();
                }
            }

            // Printer settings are saved after the other forms are closed and before the exit
            // begins.
            CodePort.Controls.PrinterSet.GetInst().Save();
            Application.Exit();
        }

        private static void Application_ApplicationExit( object sender, EventArgs e )
        {
            // Application.Exit and the end of the main loop both lead here, so the process ends
            // with code 0 instead of waiting for background threads such as the licence releaser
            // loop.
            System.Environment.Exit( 0 );
        }

        public static void HandleLegacyTasksConversion()
        {
            // The updater is looked up in the programs folder. When it is missing, nothing happens
            // and no error is raised.
            string taskUpdaterLocation = FileIO.Combine( PathHelper.ProgramsFolder, "Sage.100.Contractor.ScheduledTaskUpdater.exe" );

            if ( FileIO.Exist( taskUpdaterLocation ) )
            {
                var startInfo = new ProcessStartInfo();
                startInfo.FileName = taskUpdaterLocation;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.CreateNoWindow = true;

                var taskUpdaterProcess = new Process();
                taskUpdaterProcess.StartInfo = startInfo;
                // Set on the StartInfo object assigned above, so it applies to this launch. The
                // process is started and not waited on.
                taskUpdaterProcess.StartInfo.UseShellExecute = true;
                taskUpdaterProcess.Start();
            }
        }

        public static bool IsHosted()
        {
            // Other helpers here rely on this value: RunPEP and IsFaxAvailable both do nothing
            // when it is true.
            return HostedEnvironmentManager.IsHosted;
        }

        /// <summary>True on Windows Vista (NT 6.0) or later.</summary>
        public static bool IsWindowsVersionVistaOrNewer()
        {
            // Example: Windows 10 reports major version 10 or at least 6, so the result is true;
            // any non-NT platform gives false whatever its version number.
            return System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>The edition the licence gate found (the same as GateKeeper.GetProductEdition).</summary>
        public static ZalriRix.BusinessLogic.ProductEdition GetProductEdition()
        {
            return GateKeeper.GetProductEdition();
        }

        public static bool IsVistaUserAdmin()
        {
            // Checks the current Windows identity's token. Under UAC a non-elevated process holds
            // a filtered token, so an administrator who has not elevated gets false.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Sets QgrdHlpID from the lower-cased table name; unknown names get the default 2539.
        /// Several names share one ID, such as cstcde and cstdiv, which both give 6029. A null
        /// TblNme throws when ToLower is called.
        /// </summary>
        public static void Get_Hlp_ID( string TblNme, ref int QgrdHlpID )
        {
            switch( TblNme.ToLower() )
            {
                case "acrpmt":
                    QgrdHlpID = 2560; break; //Help:"ONLINEHELP_ACR_PO_LINES";
                case "acppmt":
                    QgrdHlpID = 80; break; //Help:"ONLINEHELP_ACC_AP_PAYMENT" ;
                case "apttyp":
                    QgrdHlpID = 2520; break; //Help:"ONLINEHELP_APT_TYPE";
                case "audithistory":
                    QgrdHlpID = 1028; break; //Help:"ONLINEHELP_AUDIT_HISTORY"; 
                case "benfit":
                    QgrdHlpID = 5587; break; //Help:"ONLINEHELP_BENEFIT_MAINTENANCE"; 
                case "biditm":
                    QgrdHlpID = 514; break; //Help:"ONLINEHELP_JC_BID_ITEMS"; 
                case "brdftg":
                    QgrdHlpID = 2052; break; //Help:"ONLINEHELP_INV_BRD_FTG_QTY"; 
                case "ca_tax":
                    QgrdHlpID = 4580; break; //Help:"ONLINEHELP_LOCAL_TAX" ;
                case "calnte":
                    QgrdHlpID = 607; break; //Help:"ONLINEHELP_CALENDAR_NOTES" ; 
                case "chgtyp":
                    QgrdHlpID = 6025; break; //Help:"ONLINEHELP_CHG_TYPE";
                case "clnsts":
                    QgrdHlpID = 598; break; //Help:"ONLINEHELP_CLN_STATUS" ;
                case "clntyp":
                    QgrdHlpID = 599; break; //Help:"ONLINEHELP_CLN_TYPE" ; 
                case "conlst":
                    QgrdHlpID = 606; break; //Help:"ONLINEHELP_CONTACT_LIST" ; 
                case "cortyp":
                    QgrdHlpID = 6114; break; //Help:"ONLINEHELP_COR_TYPE";
                // These six attachment tables all map to 6117.
                case "coratc":
                case "pcorat":
                case "pmcgat":
                case "rqifat":
                case "rqprat":
                case "sbcnat":
                    QgrdHlpID = 6117; break; //Help:"ONLINEHELP_CERTIFICATE_ATTACHMENTS"; 
                case "cstcde":
                case "cstdiv":
                    QgrdHlpID = 6029; break; //Help:"ONLINEHELP_COST_CODE" ;
                case "csttyp":
                    QgrdHlpID = 6032; break; //Help:"ONLINEHELP_COST_TYPE";
                case "ddpnet":
                    QgrdHlpID = 5644; break; //Help:"ONLINEHELP_DIRECT_DEPOSIT_PRENOTIFICATION"; 
                case "dsptch":
                    QgrdHlpID = 7537; break; //Help:"ONLINEHELP_SERVICE_DISPATCH_LINES"; 
                case "dptmnt":
                    QgrdHlpID = 4554; break; // Help: "ONLINEHELP_DEPARTMENT_MAINTENANCE";
                case "emplic":
                    QgrdHlpID = 5515; break; //Help:"ONLINEHELP_EMPLOYEE_LICENSE_EXPIRATION"; 
                case "emptrn":
                    QgrdHlpID = 5516; break; //Help:"ONLINEHELP_EMPLOYEE_TRAINING_EXPIRATION"; 
                case "eqpmln":
                    QgrdHlpID = 1519; break; //Help:"ONLINEHELP_EQP_MILEAGE_ADJUSTMENT"; 
                case "eqptyp":
                    QgrdHlpID = 1509; break; //Help:"ONLINEHELP_EQUIPMENT_TYPE"; 
                case "fdrpin":
                    QgrdHlpID = 6105; break; //Help:"ONLINEHELP_FDR_PO_LINES";
                case "fdrpmt":
                    QgrdHlpID = 6106; break; //Help:"ONLINEHELP_FDR_AP_PAYMENT" ;
                case "fdrpor":
                    QgrdHlpID = 6109; break; //Help:"ONLINEHELP_FDR_OTHER_RECEIPTS";
                case "grplst":
                    QgrdHlpID = 8006; break; //Help:"ONLINEHELP_GROUP_LIST" ;
                case "inctyp":
                    QgrdHlpID = 6130; break; //Help:"ONLINEHELP_INC_TYPE";
                case "invloc":
                    QgrdHlpID = 4005; break; //Help:"ONLINEHELP_INVENTORY_LOCATION"; 
                case "invqty":
                    QgrdHlpID = 2013; break; //Help:"ONLINEHELP_INV_BALANCE";
                case "jobcertificates":
                    QgrdHlpID = 505; break; //Help:"ONLINEHELP_JOB_CERTIFICATE" ; 
                case "jobpgp":
                    QgrdHlpID = 518; break; //Help:"ONLINEHELP_JC_PHOTO" ;
                case "jobphs":
                    QgrdHlpID = 512; break; // Help:"ONLINEHELP_JC_PHASE_CODES" ;
                case "jobsts":
                    QgrdHlpID = 661; break; // Help:"ONLINEHELP_JOB_STATUS" ;
                case "jobtyp":
                    QgrdHlpID = 612; break; // Help:"ONLINEHELP_JOB_TYPE" ;
                case "ledsrc":
                    QgrdHlpID = 601; break; // Help:"ONLINEHELP_LEAD_SOURCE" ;
                case "loctax":
                    QgrdHlpID = 5519; break; //Help:"ONLINEHELP_LOCAL_TAX" ;
                case "mallst":
                    QgrdHlpID = 604; break; // Help:"ONLINEHELP_MAILING_LIST" ;
                case "mtgtyp":
                    QgrdHlpID = 6129; break; //Help:"ONLINEHELP_MTG_TYPE";
                case "paygrp":
                    QgrdHlpID = 5586; break; //Help:"ONLINEHELP_PAY_GROUP"; 
                case "paypst":
                    QgrdHlpID = 5517; break; //Help:"ONLINEHELP_PAY_POST"; 
                case "plnrcv":
                    QgrdHlpID = 6133; break; //Help:"ONLINEHELP_PLNRCV";
                case "payuni":
                    QgrdHlpID = 5590; break; //Help:"ONLINEHELP_PAY_UNION";
                case "pchtyp":
                    QgrdHlpID = 6041; break; //Help:"ONLINEHELP_PCH_TYPE";
                case "prdlst":
                    QgrdHlpID = 600; break; // Help:"ONLINEHELP_PROSPECT_LIST" ;
                case "reqtyp":
                    QgrdHlpID = 6091; break; //Help:"ONLINEHELP_REQ_TYPE";
                // This is the only case with a side effect. When GlobalConstants.ReferByID is -1,
                // it is set to 0 and 608 is returned; a second call with "referl" then finds 0 and
                // returns 609. Other callers that set ReferByID back to -1 make the next call
                // return 608 again.
                case "referl":
                    if( GlobalConstants.ReferByID == -1 )
                    {
                        GlobalConstants.ReferByID = 0;
                        QgrdHlpID = 608; // Help:"ONLINEHELP_REFERRAL_LIST" ;
                    }
                    else
                    {
                        QgrdHlpID = 609; // Help:"ONLINEHELP_REFERRAL_LIST_ADVANCED" ;
                    }
                    break;
                case "rfityp":
                    QgrdHlpID = 6127; break; //Help:"ONLINEHELP_RFI_TYPE";
                case "routin":
                    QgrdHlpID = 6118; break; //Help:"ONLINEHELP_ROUTING";
                case "rptscd":
                    QgrdHlpID = 3530; break; //Help:"ONLINEHELP_RPT_SCHEDULER_WIZARD";
                case "scdlen":
                    QgrdHlpID = 73; break; // Help:"ONLINEHELP_SCD_LEN" ;
                case "scdpay":
                    QgrdHlpID = 27; break; // Help:"ONLINEHELP_SCD_PAY";
                case "schtsk":
                    QgrdHlpID = 7013; break; // Help:"ONLINEHELP_SCHTSK";
                case "srveqp":
                    QgrdHlpID = 610; break; // Help:"ONLINEHELP_SRVEQP_LIST" ;
                case "srvgeo":
                    QgrdHlpID = 7509; break; // Help:"ONLINEHELP_SERVICE_GEO_CODE" ;
                case "srvloc":
                    QgrdHlpID = 7581; break; // Help:"ONLINEHELP_SERVICE_AGREEMENT_LOCATION" ;
                case "srvrte":
                    QgrdHlpID = 7532; break; // Help:"ONLINEHELP_SERVICE_ROUTES" ;
                case "srvtyp":
                    QgrdHlpID = 7513; break; // Help:"ONLINEHELP_SERVICE_CALL_TYPE" ;
                case "sbctyp":
                    QgrdHlpID = 6061; break; //Help:"ONLINEHELP_SBC_TYPE" ;
                case "smttyp":
                    QgrdHlpID = 6100; break; //Help:"ONLINEHELP_SMT_TYPE" ;
                case "srvpmt":
                    QgrdHlpID = 7510; break; // Help: "ONLINEHELP_SERVICE_AP_PAYMENT" ;
                case "stetax":
                    QgrdHlpID = 8021; break; // Help:"ONLINEHELP_STATE_TAX" ;
                case "szelst":
                    QgrdHlpID = 603; break; // Help:"ONLINEHELP_SIZE_LIST" ;
                case "taxdst":
                case "taxent":
                    QgrdHlpID = 594; break; //Help:"ONLINEHELP_TAXING_ENTITIES" ;
                case "trmtyp":
                    QgrdHlpID = 6097; break; //Help:"ONLINEHELP_TRM_TYPE" ;
                case "tsktyp":
                    QgrdHlpID = 7015; break; // Help:"ONLINEHELP_SCHTSK_TYPE";
                case "usrlst":
                    QgrdHlpID = 8004; break; // Help:"ONLINEHELP_USER_LIST" ;
                case "vndcrt":
                    QgrdHlpID = 8; break; // Help:"ONLINEHELP_AP_VENDOR_CERTIFICATE" ;
                case "vndprc":
                    QgrdHlpID = 2009; break; // Help:"ONLINEHELP_INV_VENDOR_PRICE" ;
                case "vndrmt":
                    QgrdHlpID = 9; break; // Help:"ONLINEHELP_AP_RM_TO" ;
                case "vndtyp":
                    QgrdHlpID = 10; break; // Help:"ONLINEHELP_AP_VENDOR_TYPE" ;
                case "wkrcmp":
                    QgrdHlpID = 5599; break; // Help:"ONLINEHELP_WORKERS_COMPENSATION_MAINTENANCE";
                default:
                    //Default to help for principal screen
                    QgrdHlpID = 2539; break; // Help:"ONLINEHELP_PRINCIPAL_GENERIC" ;
            }
        }

        /// <summary>
        /// Returns false at once in a hosted environment without creating a fax server. Otherwise
        /// the server counts as available only when Init returns 0; any other return value, or an
        /// exception (which is logged), gives false.
        /// </summary>
        public static bool IsFaxAvailable()
        {
            bool faxAvailable = false;

            if ( IsHosted() )
            {
                return false;
            }

            try
            {
                SMBFaxServer.CFaxServer m_objFaxServer = null;
                m_objFaxServer = new SMBFaxServer.CFaxServer();
                if (m_objFaxServer.Init() == 0 )
                {
                    return true;
                }
                m_objFaxServer = null;
            }
            catch ( Exception ex )
            {
                Sage.Diagnostics.Log.Exception( ex );
            }
            return faxAvailable;
        }

        /// <summary>
        /// Starts an Excel automation object through its ProgID to see whether one can be created.
        /// If the ProgID is not registered, GetTypeFromProgID returns null and CreateInstance
        /// throws; that exception and any failure from Excel itself are logged, and the result is
        /// false.
        /// </summary>
        public static bool IsExcelAvailable()
        {
            bool excelAvailable = false;
            Microsoft.Office.Interop.Excel.Application objExcel = null;
            try
            {
                objExcel = ( Microsoft.Office.Interop.Excel.Application )Activator.CreateInstance( Type.GetTypeFromProgID( "Excel.Application" ) );

                objExcel = null;
                return true;
            }
            catch ( Exception ex )
            {
                // If Excel automation doesn't work then Reports/Imports/Exports that depend on it won't work. 
                Sage.Diagnostics.Log.Exception( ex );

                // set error so not available
                objExcel = null;
                excelAvailable = false;
            }
            return excelAvailable;
        }

        /// <summary>
        /// Does nothing when there is no QA.TXT. When the file has at least one line, all seven QA
        /// flags are first reset to false and then set from the file, so a flag missing from the
        /// file ends up false.
        /// </summary>
        private static void Set_QA_Variables()
        {
            // Parse the QA.TXT file where the user can specify QA options.
            // Reads line by line from QA.TXT file with the given format and sets the variables
            if ( !PathHelper.HasQAtxtFile() )
            {
                return;
            }

            string strQAOption = string.Empty;
            string strQAValue = string.Empty;
            bool logicalValue = false;

            //QA options must be accessible on file server. All workstations can read those options from file server.
            string qaTxtPath = FileIO.Combine( PathHelper.CommonApplicationDataFolderSQL, "QA.TXT" );
            List<string> qaTxtLines = FileIO.ReadData( qaTxtPath );

            // An empty file leaves the flags as they were, because the reset happens only inside
            // this block.
            if ( qaTxtLines.Count > 0 )
            {
                GlobalConstants.gblnSkipYearEndWarnings = false;
                GlobalConstants.gblnQAShowHiddenColumns = false;
                GlobalConstants.gblnQACreateReadableAUF = false;
                GlobalConstants.gblnQATestTransProcessing = false;
                GlobalConstants.gblnQAShowHiddenPostingFields = false;
                GlobalConstants.gblnQAPerformPEPUploads = false;
                GlobalConstants.gblnQACreateDuplicateBankFeedsTranHash = false;

                foreach( string information in qaTxtLines )
                {
                    var line = information;
                    // The option name comes from Str_Nxt_Str with "=" as the separator; line is
                    // passed by ref, and whatever is left in it afterwards is taken as the value.
                    strQAOption = MBString.Str_Nxt_Str( 1, ref line, "=" ).Trim();
                    strQAValue = line.Trim();
                    logicalValue = strQAValue.ToUpper() == "TRUE"; // Only checks of the value is TRUE, i.e. anything else is false.

                    // Option names are matched without regard to case, and unknown names are
                    // skipped. When an option appears twice, the later line wins.
                    switch( strQAOption.ToUpper() )
                    {
                        case "SKIPYEARENDWARNINGS":
                            GlobalConstants.gblnSkipYearEndWarnings = logicalValue;
                            break;
                        case "SHOWHIDDENCOLUMNS":
                            GlobalConstants.gblnQAShowHiddenColumns = logicalValue;
                            break;
                        case "CREATEREADABLEAUF":
                            GlobalConstants.gblnQACreateReadableAUF = logicalValue;
                            break;
                        case "TESTTRANSPROCESS":
                            GlobalConstants.gblnQATestTransProcessing = logicalValue;
                            break;
                        case "SHOWHIDDENPOSTINGFIELDS":
                            GlobalConstants.gblnQAShowHiddenPostingFields = logicalValue;
                            break;
                        case "PERFORMPEPUPLOADS":
                            GlobalConstants.gblnQAPerformPEPUploads = logicalValue;
                            break;
                        case "CREATEDUPLICATEBANKFEEDSTRANHASH":
                            GlobalConstants.gblnQACreateDuplicateBankFeedsTranHash = logicalValue;
                            break;
                    }
                }
            }
        }

        #endregion

        #region Import statements for PInvokes.

        /// <summary>
        /// Main calls this once, before any form exists; its bool result is not checked.
        /// </summary>
        [DllImport( "user32.dll" )]
        internal static extern bool SetProcessDPIAware();
        #endregion

        #region Just In Time Registration of eTakeoff

        /// <summary>
        /// Starts the registration executable from the programs folder without waiting for it, and
        /// only when the file exists. Main calls this from its background task after licensing
        /// succeeds.
        /// </summary>
        public static void JustInTimeRegistrationOfEtakeoffDll()
        {
            if ( System.IO.File.Exists( Path.Combine( PathHelper.ProgramsFolder, "eTakeoffDllRegistration.exe" ) ) )
            {
                Process.Start( Path.Combine( PathHelper.ProgramsFolder, "eTakeoffDllRegistration.exe" ) );
            }
        }
        #endregion

    }
}
