/*
 * Sets up and controls a local IIS-hosted web API on Windows. It enables the IIS and WAS Windows
 * features through DISM, applies header and cookie settings with appcmd, and creates the
 * application pool and site through Microsoft.Web.Administration. It also gives the pool identity
 * a sysadmin login on the connected database server and runs InstallAADAP.exe for credential
 * checks and install or uninstall. EnableWebApi_Async is the main path: each step runs only while
 * the earlier steps succeeded, and it returns -1 when a reboot is pending, 1 on success and 0 on
 * failure. Command-line tools run hidden through LaunchCommand_Async and LaunchProcess_Async,
 * which wait a bounded time and do not check exit codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using NorveTor.Database;
using NorveTor.SQL;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
    internal class SetupWebApi
    {
        #region Constants
        /// <summary>
        /// Text searched for in each line of DISM's Get-FeatureInfo output; a line containing it
        /// marks the feature as already enabled.
        /// </summary>
        private const string strFeatureStateEnabled = @"State : Enabled";
        /// <summary>
        /// Marker in the second field of a feature entry; when present, the Enable-Feature command
        /// gets /All so DISM also enables the feature's parent features.
        /// </summary>
        private const string strDismAll = "A";
        /// <summary>
        /// Marker in the third field of a feature entry; when present, the feature's state is
        /// queried first and the enable step is skipped if it is already on.
        /// </summary>
        private const string strStatus = "S";
        /// <summary>
        /// Milliseconds LaunchProcess_Async waits for a child process before moving on: 150000 ms
        /// is 2.5 minutes.
        /// </summary>
        private const int iWait = 150000;
        /// <summary>
        /// Static and rebuilt for every feature in TurnWindowsFeaturesOn_Async, so after a run it
        /// holds the last DISM command line built.
        /// </summary>
        private static string strDismCMDLine;
        #endregion

        #region enum
        /// <summary>
        /// Result shared by GetWebsiteStatus for IIS sites and GetServiceStatus for Windows
        /// services, so one UI can show either kind of host.
        /// </summary>
        public enum WebsiteStatus
        {
            NotInstalled = 0,
            Stopped = 1,
            Running = 2,
            Unknown = 3
        }
        #endregion

        #region AADAP

        /// <summary>
        /// Runs InstallAADAP.exe with the validcreds verb and returns its exit code, where 0 is
        /// treated as success and anything else also logs the tool's error output.
        /// </summary>
        public static async Task<int> ValidateCredentials_Async(string aduser, string adpassword)
        {
            // The helper executable is expected in the programs folder; a missing file makes
            // Process.Start throw out of the Task.Run and through the await to the caller.
            string filename = Path.Combine(ZalriRix.PathUtilities.PathHelper.ProgramsFolder, "InstallAADAP.exe");
            int exitCode = -1;

            await Task.Run(
                () =>
                {
                    // This environment variable will be read by AADAP
                    System.Environment.SetEnvironmentVariable("SAGE_PARAM_ADPASSWORD", adpassword, EnvironmentVariableTarget.Process);
                    // The password was just placed in a process-level environment variable, which
                    // the child process inherits; reassigning the local means the quoted argument
                    // built next carries this literal instead of the caller's value.
                    adpassword = "abracadabra";
                    // Each argument is wrapped in double quotes, and StripQuotes removes quotes
                    // from the user name so it cannot end its own argument early; the third
                    // argument is empty for this verb.
                    ProcessStartInfo info = new ProcessStartInfo(filename, $"validcreds \"{StripQuotes(aduser)}\" \"{adpassword}\" \"\"");
                    info.CreateNoWindow = true;
                    info.UseShellExecute = false;
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    // Both streams are redirected so the tool's output can go to the log rather
                    // than a console window, which UseShellExecute = false makes possible.
                    info.RedirectStandardOutput = true;
                    info.RedirectStandardError = true;
                    Process p = Process.Start(info);
                    // Standard error is drained in the background while standard output is read to
                    // the end on this thread; reading both synchronously could stall if the child
                    // filled the error pipe while the parent waited on the output pipe.
                    Task<string> stdErr = p.StandardError.ReadToEndAsync();
                    string stdOut = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    exitCode = p.ExitCode;
                    Sage.Diagnostics.Log.Detail(stdOut);
                    if (exitCode != 0)
                    {
                        // Result blocks until the background read of standard error completes,
                        // which happens once the process has exited and closed the stream.
                        Sage.Diagnostics.Log.Error(stdErr.Result);
                    }
                });

            return exitCode;
        }
        
        /// <summary>
        /// Same process pattern as ValidateCredentials_Async with the install verb; the third
        /// argument passes neverExpire with any double quotes removed.
        /// </summary>
        public static async Task<int> InstallAADAP_Async(string aduser, string adpassword, string neverExpire)
        {
            string filename = Path.Combine(ZalriRix.PathUtilities.PathHelper.ProgramsFolder, "InstallAADAP.exe");
            int exitCode = -1;
            
            await Task.Run(
                () =>
                {
                    // This environment variable will be read by AADAP
                    System.Environment.SetEnvironmentVariable("SAGE_PARAM_ADPASSWORD", adpassword, EnvironmentVariableTarget.Process);
                    // The real password reaches the tool only through the inherited environment
                    // variable; the command line gets this literal in its place.
                    adpassword = "abracadabra";
                    ProcessStartInfo info = new ProcessStartInfo(filename, $"install \"{StripQuotes(aduser)}\" \"{adpassword}\" \"{StripQuotes(neverExpire)}\"");
                    info.CreateNoWindow = true;
                    info.UseShellExecute = false;
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.RedirectStandardOutput = true;
                    info.RedirectStandardError = true;
                    Process p = Process.Start(info);
                    Task<string> stdErr = p.StandardError.ReadToEndAsync();
                    string stdOut = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    exitCode = p.ExitCode;
                    Sage.Diagnostics.Log.Detail(stdOut);
                    if (exitCode != 0)
                    {
                        Sage.Diagnostics.Log.Error(stdErr.Result);
                    }
                });

            return exitCode;
        }

        /// <summary>
        /// Same process pattern with the uninstall verb and an empty third argument; returns the
        /// tool's exit code.
        /// </summary>
        public static async Task<int> UninstallAADAP_Async(string aduser, string adpassword)
        {
            string filename = Path.Combine(ZalriRix.PathUtilities.PathHelper.ProgramsFolder, "InstallAADAP.exe");
            int exitCode = -1;

            await Task.Run(
                () =>
                {
                    // This environment variable will be read by AADAP
                    System.Environment.SetEnvironmentVariable("SAGE_PARAM_ADPASSWORD", adpassword, EnvironmentVariableTarget.Process);
                    adpassword = "abracadabra";
                    ProcessStartInfo info = new ProcessStartInfo(filename, $"uninstall \"{StripQuotes(aduser)}\" \"{adpassword}\" \"\"");
                    info.CreateNoWindow = true;
                    info.UseShellExecute = false;
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.RedirectStandardOutput = true;
                    info.RedirectStandardError = true;
                    Process p = Process.Start(info);
                    Task<string> stdErr = p.StandardError.ReadToEndAsync();
                    string stdOut = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    exitCode = p.ExitCode;
                    Sage.Diagnostics.Log.Detail(stdOut);
                    if (exitCode != 0)
                    {
                        Sage.Diagnostics.Log.Error(stdErr.Result);
                    }
                });

            return exitCode;
        }


        /// <summary>
        /// Polls the web API ping endpoint until it answers 200 OK or the deadline passes, updating
        /// the label with the minutes left; returns whether a ping succeeded.
        /// </summary>
        public static async Task<bool> TestForEnabledAADAP_Async(Label lblOutput)
        {
            int timeoutMinutes = 30;
            if (Sage.Settings.Application.IsSet("AADAPTimeout"))
            {
                 // The optional AADAPTimeout setting overrides the 30-minute default; Int32.Parse
                 // throws on a non-numeric value, and that exception reaches the caller.
                 timeoutMinutes = Int32.Parse(Sage.Settings.Application.GetSetting("AADAPTimeout"));
            }

            DateTime eta = DateTime.UtcNow.AddMinutes(timeoutMinutes);
            lblOutput.Text = "Waiting for Microsoft to allocate resources...";
            lblOutput.Refresh();

            string url = ZalriRix.PathUtilities.PathHelper.GetWebApiEndpoint();
            // The first wait is 30 seconds and later waits are 15 seconds. With the default 30
            // minutes that means a ping at about 30 s and then roughly every 15 s, about 119
            // attempts at most.
            int delay = 30000;
            bool pingSucceeded = false;
            // The deadline is checked before the delay, so the final attempt can land up to one
            // delay after the deadline.
            while (DateTime.UtcNow < eta)
            {
                await Task.Delay(delay);
                pingSucceeded = TestAPIPingEndpoint(url);
                if (pingSucceeded)
                {
                    break;
                }
                TimeSpan timeRemaining = eta - DateTime.UtcNow;
                // TotalMinutes is truncated by the int cast, so 14.9 minutes left is shown as 14.
                string remainder = string.Format("Waiting for Microsoft. This could take up to {0} more minutes...", (int)timeRemaining.TotalMinutes);
                lblOutput.Text = remainder;
                lblOutput.Refresh();
                // Later polls use the shorter interval.
                delay = 15000;
            }

            return pingSucceeded;
        }

        /// <summary>
        /// Sends a GET to the endpoint with "api/ping" appended directly, so the base URL must
        /// already end with a slash; any exception, including the WebException HttpWebRequest
        /// raises for error status codes, is logged and returns false.
        /// </summary>
        private static bool TestAPIPingEndpoint(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url + "api/ping");
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch(Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
        }
        #endregion

        #region IIS

        /// <summary>
        /// Runs the full setup in a fixed order: Windows features, folder permissions, WAS startup
        /// type, IIS settings, app pool and database login, web site, then recycle and service
        /// restart. A failed step skips every later step except the login grants noted below;
        /// lblOutput may be null, in which case progress goes to the log.
        /// </summary>
        public static async Task<int> EnableWebApi_Async(string websiteName, ushort websitePort, string appPoolName, string appName, string aadapServiceName, Label lblOutput)
        {
            // Turn windows services on (IIS, ASP.NET, etc)
            bool success = await SetupWebApi.TurnWindowsFeaturesOn_Async(lblOutput);

            // once we have ASP.NET 4.5 installed, permissions don't get set correctly unless
            // we reboot - we detect that it will take a reboot to finish installing features and
            // return -1 so the outer code can tell the user that
            // we're going to have to reboot here to finish

            if (success && Sage.Environment.OS.UpdateRestartRequired())
            {
                // -1 tells the caller setup stopped early because the just-installed features need
                // a restart; no later step runs in that case.
                return -1;
            }

            if (success)
            {
                if (lblOutput != null)
                {
                    lblOutput.Text = "Adding 'Local Service' account to folder permissions...";
                    lblOutput.Refresh();
                }
                else
                {
                    Sage.Diagnostics.Log.Information("Adding 'Local Service' account to folder permissions...");
                }
                try
                {
                    // Folder permission repair runs before IIS objects are created; an exception
                    // here is logged and turns success off, so nothing after it runs.
                    ZalriRix.PathUtilities.PathHelper.Repair_CompanyDirectory(Program.ConnectedServer.FindOwnerInstanceServiceAccount(), null);
                    ZalriRix.PathUtilities.PathHelper.Repair_SettingsDirectory();
                }
                catch (Exception ex)
                {
                    success = false;
                    Sage.Diagnostics.Log.Exception(ex);
                }

            }

            if (success)
            {
                if (lblOutput != null)
                {
                    lblOutput.Text = "Verifying 'WAS' service startup type...";
                    lblOutput.Refresh();
                }
                else
                {
                    Sage.Diagnostics.Log.Information("Verifying 'WAS' service startup type...");
                }
                // The WAS service must not be disabled for IIS application pools to start; this
                // step changes a disabled WAS to Manual and fails if that change cannot be
                // confirmed.
                success = await SetWindowsProcessActivationServiceStartupMode_Async();
            }

            if (success)
            {
                if (lblOutput != null)
                {
                    lblOutput.Text = "Configuring IIS...";
                    lblOutput.Refresh();
                }
                else
                {
                    Sage.Diagnostics.Log.Information("Configuring IIS...");
                }
                // ConfigureIIS_Async reports false only on an exception; failures of individual
                // appcmd commands are not detected.
                success = await SetupWebApi.ConfigureIIS_Async(websiteName, appName);
            }

            // The identity that gets the database login matches the app pool identity chosen in
            // CreateIISAppPool_Async: LocalService by default, LocalSystem when the IISLOCALSYSTEM
            // setting is present.
            string iisUser = @"NT AUTHORITY\LOCAL SERVICE";
            if (Sage.Settings.Application.IsSet("IISLOCALSYSTEM"))
            {
                iisUser = @"NT AUTHORITY\SYSTEM";
            }

            if (success)
            {
                if (lblOutput != null)
                {
                    lblOutput.Text = "Creating IIS application pool...";
                    lblOutput.Refresh();
                }
                else
                {
                    Sage.Diagnostics.Log.Information("Creating IIS application pool...");
                }

                // Creates the w3wp and LogSettings folders under the shared log root;
                // Directory.CreateDirectory does nothing if a folder already exists.
                string licenseFolder = System.IO.Path.Combine(ZalriRix.SharedWithWebApi.PathHelper_Methods.LogDirectoryRoot, "w3wp");
                Directory.CreateDirectory(licenseFolder);

                licenseFolder = System.IO.Path.Combine(ZalriRix.SharedWithWebApi.PathHelper_Methods.LogDirectoryRoot, "LogSettings");
                Directory.CreateDirectory(licenseFolder);

                licenseFolder = System.IO.Path.Combine(ZalriRix.SharedWithWebApi.PathHelper_Methods.LogDirectoryRoot, "LogSettings", "CustomerLoggingEnabled");
                // File.Create makes the CustomerLoggingEnabled file under LogSettings, or
                // truncates it to zero bytes if it exists; Close releases the handle at once so
                // other processes can open it.
                File.Create(licenseFolder).Close();

                // Creates a 64-bit, integrated-pipeline, v4.0 pool unless one with this name
                // exists; the login calls below run whatever this returns, while the site step
                // checks the result.
                success = await SetupWebApi.CreateIISAppPool_Async(appPoolName, false, ManagedPipelineMode.Integrated, "v4.0");

                // A login is created only when the verification call returns no value; the
                // sysadmin grant and the enable call then run in either case.
                if (!Program.ConnectedServer.VerifyLoginForLocalServiceAccount().HasValue)
                {
                    Program.ConnectedServer.CreateLogin(iisUser, NorveTor.SQL.Server.Authentication.integrated, string.Empty);
                }

                Program.ConnectedServer.AddLoginToSysAdminRole(iisUser);

                Program.ConnectedServer.EnableLoginForLocalServiceAccount();

            }

            if (success)
            {
                if (lblOutput != null)
                {
                    lblOutput.Text = "Creating IIS web site...";
                    lblOutput.Refresh();
                }
                else
                {
                    Sage.Diagnostics.Log.Information("Creating IIS web site...");
                }

                // The site's content root is the WebApi folder under the installation root.
                string physicalPath = Path.Combine(ZalriRix.PathUtilities.PathHelper.RalviZoRootInstallationFolder, "WebApi");
                success = await SetupWebApi.CreateIISWebsite_Async(websiteName, websitePort, physicalPath, appPoolName);
              }

            if (success)
            {
                if (lblOutput != null)
                {
                    lblOutput.Text = "Recycling IIS application pool...";
                    lblOutput.Refresh();
                }
                else
                {
                    Sage.Diagnostics.Log.Information("Recycling IIS application pool...");
                }

                // Recycling makes the pool pick up the settings and permissions applied above, and
                // also restarts the named Windows service.
                success = await SetupWebApi.RecycleAppPool_Async(appPoolName, aadapServiceName);
            }

            // Maps the step chain to 1 for success and 0 for failure; -1 comes only from the
            // reboot check.
            return success ? 1 : 0;
        }
        
        // Turns on WebApi and other associated Windows Features
        public static async Task<bool> TurnWindowsFeaturesOn_Async(Label actionLabel = null)
        {
            try
            {
                List<string> features = new List<string>() {
                    @"IIS-WebServerRole;" + strDismAll + ";" + strStatus,
                    @"IIS-ASPNET45;" + strDismAll + ";" + strStatus,
                    @"IIS-WebServerManagementTools;N;" + strStatus,
                    @"IIS-ManagementConsole;N;" + strStatus,
                    @"IIS-CommonHttpFeatures;N;" + strStatus,
                    @"IIS-DefaultDocument;N;" + strStatus,
                    @"IIS-HttpErrors;N;" + strStatus,
                    @"IIS-HttpRedirect;N;" + strStatus,
                    @"IIS-StaticContent;N;" + strStatus,
                    @"IIS-CertProvider;N;" + strStatus,
                    @"IIS-ClientCertificateMappingAuthentication;N;" + strStatus,
                    @"IIS-DigestAuthentication;N;" + strStatus,
                    @"IIS-URLAuthorization;N;" + strStatus,
                    @"IIS-ApplicationDevelopment;N;" + strStatus,
                    @"IIS-ISAPIExtensions;N;" + strStatus,
                    @"IIS-ISAPIFilter;N;" + strStatus,
                    @"IIS-ApplicationInit;N;" + strStatus,
                    @"IIS-NetFxExtensibility;N;" + strStatus,
                    @"IIS-NetFxExtensibility45;N;" + strStatus,
                    @"IIS-ASP;N;" + strStatus,
                    @"IIS-ASPNET;N;" + strStatus,
                    @"IIS-HostableWebCore;N;" + strStatus,
                    @"WAS-WindowsActivationService;N;" + strStatus,
                    @"WAS-NetFxEnvironment;N;" + strStatus,
                    @"WAS-ConfigurationAPI;N;" + strStatus,
                    @"WAS-ProcessModel;N;" + strStatus
                };

                // The sysnative alias under the Windows folder lets a 32-bit process reach the
                // native System32 copy of dism.exe instead of the redirected SysWOW64 one.
                string strDismPath = Path.Combine(System.Environment.GetEnvironmentVariable("windir"), "sysnative\\dism.exe");
                Sage.Diagnostics.Log.Diagnostic(string.Format("Path to Dism = {0}.", strDismPath));

                string strCMDPath = Path.Combine(System.Environment.SystemDirectory, "CMD.exe");
                Sage.Diagnostics.Log.Diagnostic(string.Format("Path to CMD.exe = {0}.", strCMDPath));

                // The feature query writes its output to a file in this folder, which
                // FindFeatureStatusInFile_Async reads back.
                string strTempFolder = System.Environment.GetEnvironmentVariable("TEMP");
                Sage.Diagnostics.Log.Diagnostic(string.Format("TEMP Folder = {0}.", strTempFolder));

                int curPos = 0;
                int total = features.Count;

                foreach (string strFeature in features)
                {
                    curPos++;
                    bool bVerifyStatus = true;
                    bool bTurnOnFeature = true;

                    string[] strFeatureSeperator = strFeature.Split(';');

                    string strFeatureName = strFeatureSeperator[0];
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Feature Name = {0}.", strFeatureName));

                    string strDependencies = strFeatureSeperator[1];
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Feature Dependencies = {0}.", strDependencies));

                    string strFeatureStatus = strFeatureSeperator[2];
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Feature Status Search = {0}.", strFeatureStatus));

                    // Contains is a substring check, so a status field holding "S" anywhere
                    // triggers the query; without it the feature is enabled unconditionally.
                    if (strFeatureStatus.Contains(strStatus))
                    {
                        if (actionLabel != null)
                        {
                            actionLabel.Text = string.Format("Verifying Windows Features ({0} of {1}): checking status of '", curPos, total) + strFeatureName + "'...";
                            actionLabel.Refresh();
                        }
                        // A failed query or an unreadable output file yields false, so the feature
                        // is then enabled anyway.
                        bVerifyStatus = await FindFeatureStatusInFile_Async(strCMDPath, strDismPath, strFeatureName, strTempFolder);

                        if (bVerifyStatus)
                        {
                            bTurnOnFeature = false;
                            Sage.Diagnostics.Log.Diagnostic(string.Format("Feature {0} is Enabled.", strFeatureName));
                        }
                        else
                        {
                            Sage.Diagnostics.Log.Diagnostic(string.Format("Feature {0} is Disabled.", strFeatureName));
                        }

                    }

                    if (bTurnOnFeature)
                    {
                        // "N" does not contain "A", so only entries marked "A" get /All.
                        if (strDependencies.Contains(strDismAll))
                        {
                            strDismCMDLine = " /Online /Enable-Feature /FeatureName:" + strFeatureName + " /All /NoRestart /Quiet";
                        }
                        else
                        {
                            strDismCMDLine = " /Online /Enable-Feature /FeatureName:" + strFeatureName + " /NoRestart /Quiet";
                        }
                        Sage.Diagnostics.Log.Diagnostic(string.Format("Dism CMDLine = {0}.", strDismCMDLine));

                        if (actionLabel != null)
                        {
                            actionLabel.Text = string.Format("Verifying Windows Features ({0} of {1}): turning on '", curPos, total) + strFeatureName + "'...";
                            actionLabel.Refresh();
                        }

                        // /NoRestart keeps DISM from rebooting; a pending restart is detected
                        // later by the caller. Exit codes are not checked, so a failed enable does
                        // not stop the loop.
                        await TurnWindowsFeatureOn_Async(strDismPath, strDismCMDLine);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs a fixed list of appcmd configuration commands. They remove the Server and
        /// X-Powered-By headers, turn off the ASP.NET version header for the site and for the
        /// site's application, and make cookies HttpOnly and SSL-only in the root web.config. They
        /// also add Referrer-Policy, X-Content-Type-Options, X-Frame-Options and X-XSS-Protection
        /// headers at the apphost level.
        /// </summary>
        public static async Task<bool> ConfigureIIS_Async(string websiteHostName, string websiteAppName)
        {
            try
            {
                List<string> strCMDs = new List<string>();
                strCMDs.Add(" set config /section:system.webServer/security/requestFiltering /removeServerHeader:true /commit:apphost");
                strCMDs.Add(" set config -section:system.webServer/httpProtocol \"/-customHeaders.[name='X-Powered-By']\" /commit:apphost");
                // The X-Powered-By removal is issued for both the full and the short section name.
                strCMDs.Add(" set config -section:httpProtocol \"/-customHeaders.[name='X-Powered-By']\" /commit:apphost");
                // Site and application names are quoted with internal quotes removed; for site
                // "Api" and app "v1" the second command targets "Api/v1".
                strCMDs.Add(" set config \"" + StripQuotes(websiteHostName) + "\" /section:system.web/httpRuntime /enableVersionHeader:false");
                strCMDs.Add(" set config \"" + StripQuotes(websiteHostName) + "/" + StripQuotes(websiteAppName) + "\" /section:system.web/httpRuntime /enableVersionHeader:false");
                strCMDs.Add(" set config /section:system.web/httpCookies /httpOnlyCookies:true /commit:webroot");
                strCMDs.Add(" set config /section:system.web/httpCookies /requireSsl:true /commit:webroot");
                strCMDs.Add(" set config /section:httpProtocol \"/+customHeaders.[name='Referrer-Policy',value='no-referrer']\" /commit:apphost");
                strCMDs.Add(" set config /section:httpProtocol \"/+customHeaders.[name='X-Content-Type-Options',value='nosniff']\" /commit:apphost");
                strCMDs.Add(" set config /section:httpProtocol \"/+customHeaders.[name='X-Frame-Options',value='SAMEORIGIN']\" /commit:apphost");
                strCMDs.Add(" set config /section:httpProtocol \"/+customHeaders.[name='X-XSS-Protection',value='1']\" /commit:apphost");



                // IIS records its install folder under this key; when the key or value is missing,
                // no commands run and the method still returns true.
                RegistryKey inetstpKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp");

                if (inetstpKey != null && inetstpKey.GetValue("InstallPath") != null)
                {
                    string strIISPath = inetstpKey.GetValue("InstallPath").ToString();
                    Sage.Diagnostics.Log.Diagnostic(string.Format("IIS InstallPath = {0},", strIISPath));

                    string strAppCMDPath = Path.Combine(strIISPath, "appcmd.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to AppCMD = {0}.", strAppCMDPath));

                    string strCMDPath = Path.Combine(System.Environment.SystemDirectory, "CMD.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to CMD.exe = {0}.", strCMDPath));

                    foreach (string strCMD in strCMDs)
                    {
                        // Each command runs as cmd /c <appcmd path> <arguments>, one after
                        // another; LaunchCommand_Async logs and swallows its own failures, so one
                        // failing command does not stop the rest.
                        string strCMDLine = " /c " + strAppCMDPath + strCMD;
                        Sage.Diagnostics.Log.Diagnostic(string.Format("CMD Line = {0}", strCMDLine));
                        await SetupWebApi.LaunchCommand_Async(strCMDPath, strCMDLine).ConfigureAwait(false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds netsh firewall rules: inbound and outbound for websitePort, and outbound only for
        /// port80 and port443. Rule names embed the port, so websitePort 8443 gives two rules
        /// sharing one name, one per direction. netsh.exe runs directly from System32 without cmd,
        /// and each call adds a new rule.
        /// </summary>
        public static async Task<bool> OpenPortsInWindowsFirewall_Async(int websitePort, int port80, int port443)
        {
            try
            {
                List<string> strCMDs = new List<string>() {
                    " advfirewall firewall add rule name=\"Sage 100 Contractor TCP Port " + websitePort.ToString() + "\" dir=in action=allow protocol=TCP localport=" + websitePort.ToString(),
                    " advfirewall firewall add rule name=\"Sage 100 Contractor TCP Port " + websitePort.ToString() + "\" dir=out action=allow protocol=TCP localport=" + websitePort.ToString(),
                    " advfirewall firewall add rule name=\"Sage 100 Contractor TCP Port " + port80.ToString() + "\" dir=out action=allow protocol=TCP localport=" + port80.ToString(),
                    " advfirewall firewall add rule name=\"Sage 100 Contractor TCP Port " + port443.ToString() + "\" dir=out action=allow protocol=TCP localport=" + port443.ToString()
                };

                string strNetshPath = Path.Combine(System.Environment.SystemDirectory, "netsh.exe");
                Sage.Diagnostics.Log.Diagnostic(string.Format("Path to Netsh.exe = {0}.", strNetshPath));

                foreach (string strCMD in strCMDs)
                {
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Open Firewall CMD Line = {0}", strCMD));
                    await SetupWebApi.LaunchCommand_Async(strNetshPath, strCMD).ConfigureAwait(false);
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }
        #endregion

        #region IIS
        /// <summary>
        /// Recycles the pool through appcmd when IIS is found, then restarts the named service even
        /// when IIS is not found; returns false only if an exception escapes.
        /// </summary>
        public static async Task<bool> RecycleAppPool_Async(string appPoolName, string aadapServiceName)
        {
            try
            {
                RegistryKey inetstpKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp");

                if (inetstpKey != null && inetstpKey.GetValue("InstallPath") != null)
                {
                    string strIISPath = inetstpKey.GetValue("InstallPath").ToString();
                    Sage.Diagnostics.Log.Diagnostic(string.Format("IIS InstallPath = {0},", strIISPath));

                    string strAppCMDPath = Path.Combine(strIISPath, "appcmd.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to AppCMD = {0}.", strAppCMDPath));

                    string strCMDPath = Path.Combine(System.Environment.SystemDirectory, "CMD.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to CMD.exe = {0}.", strCMDPath));

                    // Double quotes are stripped from the pool name before it is quoted, so the
                    // name stays one appcmd argument.
                    string strArguments = " recycle apppool /apppool.name:\"" + StripQuotes(appPoolName) + "\"";
                    string strCMDLine = " /c " + strAppCMDPath + strArguments;
                    Sage.Diagnostics.Log.Diagnostic(string.Format("CMD Line = {0}", strCMDLine));
                    await SetupWebApi.LaunchCommand_Async(strCMDPath, strCMDLine).ConfigureAwait(false);
                }

                // RestartAadapService_Async always completes with true because RestartAadapService
                // logs and swallows its own exceptions.
                await RestartAadapService_Async(aadapServiceName);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the pool through cmd and appcmd; returns true when IIS is not found or the
        /// command fails, since neither raises an exception here.
        /// </summary>
        public static async Task<bool> StartAppPool_Async(string appPoolName)
        {
            try
            {
                RegistryKey inetstpKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp");

                if (inetstpKey != null && inetstpKey.GetValue("InstallPath") != null)
                {
                    string strIISPath = inetstpKey.GetValue("InstallPath").ToString();
                    Sage.Diagnostics.Log.Diagnostic(string.Format("IIS InstallPath = {0},", strIISPath));

                    string strAppCMDPath = Path.Combine(strIISPath, "appcmd.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to AppCMD = {0}.", strAppCMDPath));

                    string strCMDPath = Path.Combine(System.Environment.SystemDirectory, "CMD.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to CMD.exe = {0}.", strCMDPath));

                    string strArguments = " start apppool /apppool.name:\"" + StripQuotes(appPoolName) + "\"";
                    string strCMDLine = " /c " + strAppCMDPath + strArguments;
                    Sage.Diagnostics.Log.Diagnostic(string.Format("CMD Line = {0}", strCMDLine));
                    await SetupWebApi.LaunchCommand_Async(strCMDPath, strCMDLine).ConfigureAwait(false);
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mirror of StartAppPool_Async using appcmd's stop verb, with the same return behaviour.
        /// </summary>
        public static async Task<bool> StopAppPool_Async(string appPoolName)
        {
            try
            {
                RegistryKey inetstpKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp");

                if (inetstpKey != null && inetstpKey.GetValue("InstallPath") != null)
                {
                    string strIISPath = inetstpKey.GetValue("InstallPath").ToString();
                    Sage.Diagnostics.Log.Diagnostic(string.Format("IIS InstallPath = {0},", strIISPath));

                    string strAppCMDPath = Path.Combine(strIISPath, "appcmd.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to AppCMD = {0}.", strAppCMDPath));

                    string strCMDPath = Path.Combine(System.Environment.SystemDirectory, "CMD.exe");
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Path to CMD.exe = {0}.", strCMDPath));

                    string strArguments = " stop apppool /apppool.name:\"" + StripQuotes(appPoolName) + "\"";
                    string strCMDLine = " /c " + strAppCMDPath + strArguments;
                    Sage.Diagnostics.Log.Diagnostic(string.Format("CMD Line = {0}", strCMDLine));
                    await SetupWebApi.LaunchCommand_Async(strCMDPath, strCMDLine).ConfigureAwait(false);
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true without changes when a pool with this name exists, so an existing pool
        /// keeps its settings and this method does not grant it a login. AppPoolExists is called
        /// outside the try, so its exceptions reach the caller.
        /// </summary>
        public static async Task<bool> CreateIISAppPool_Async(string poolName, bool enable32bitOn64, Microsoft.Web.Administration.ManagedPipelineMode mode, string runtimeVersion = "v4.0")
        {
            if (AppPoolExists(poolName))
            {
                return true;
            }
            try
            {
                await Task.Run(() =>
                {
                    string iisUser = @"NT AUTHORITY\LOCAL SERVICE";
                    using (ServerManager manager = new ServerManager())
                    {
                        Microsoft.Web.Administration.ApplicationPool p = manager.ApplicationPools.Add(poolName);
                        p.ManagedRuntimeVersion = runtimeVersion;
                        p.Enable32BitAppOnWin64 = enable32bitOn64;
                        p.ManagedPipelineMode = mode;
                        // AlwaysRunning makes IIS start the worker process with the pool rather
                        // than on the first request; a zero IdleTimeout stops it being shut down
                        // when idle.
                        p.SetAttributeValue("startMode", (int)Microsoft.Web.Administration.StartMode.AlwaysRunning);
                        p.ProcessModel.IdleTimeout = TimeSpan.Zero;
                        p.ProcessModel.IdentityType = Microsoft.Web.Administration.ProcessModelIdentityType.LocalService;
                        // The IISLOCALSYSTEM setting switches both the pool identity and the login
                        // name granted below to LocalSystem, matching the choice in
                        // EnableWebApi_Async.
                        if (Sage.Settings.Application.IsSet("IISLOCALSYSTEM"))
                        {
                            iisUser = @"NT AUTHORITY\SYSTEM";
                            p.ProcessModel.IdentityType = Microsoft.Web.Administration.ProcessModelIdentityType.LocalSystem;
                            
                        }
                        // Nothing is written to the IIS configuration until CommitChanges; the
                        // using block disposes the ServerManager afterwards.
                        manager.CommitChanges();
                    }
                    // Runs after the pool is committed; an exception here makes the method return
                    // false even though the pool already exists.
                    Program.ConnectedServer.AddLoginToSysAdminRole(iisUser);
                }).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Removes the first pool whose name matches exactly (ordinal, case-sensitive) and commits;
        /// the loop breaks right away because the collection was changed. Returns true when no pool
        /// matches.
        /// </summary>
        public static bool RemoveIISAppPool(string poolName)
        {
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    Microsoft.Web.Administration.ApplicationPoolCollection pools = manager.ApplicationPools;
                    foreach (Microsoft.Web.Administration.ApplicationPool p in pools)
                    {
                        if (p.Name == poolName)
                        {
                            manager.ApplicationPools.Remove(p);
                            manager.CommitChanges();
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks existence before state, so a missing site or any error while listing sites
        /// reports NotInstalled. Errors from IsWebsiteRunning are not caught and reach the caller.
        /// </summary>
        public static WebsiteStatus GetWebsiteStatus(string websiteName)
        {
            if (!WebsiteExists(websiteName))
            {
                return WebsiteStatus.NotInstalled;
            }
            if (IsWebsiteRunning(websiteName))
            {
                return WebsiteStatus.Running;
            }
            return WebsiteStatus.Stopped;
        }

        /// <summary>
        /// Any exception while reading the service state, such as a service that does not exist, is
        /// reported as NotInstalled. StartPending counts as Running, and every other state,
        /// including Paused and StopPending, counts as Stopped.
        /// </summary>
        public static WebsiteStatus GetServiceStatus(string serviceName)
        {
            ServiceControllerStatus state;
            try
            {
                state = NorveTor.SQL.Server.GetLocalServiceState(serviceName);
            }
            catch
            {
                return WebsiteStatus.NotInstalled;
            }

            if (state == ServiceControllerStatus.StartPending || state == ServiceControllerStatus.Running)
            {
                return WebsiteStatus.Running;
            }
            return WebsiteStatus.Stopped;
        }

        /// <summary>
        /// Returns true without changes when a site with this name exists. Otherwise it adds an
        /// HTTP site on the given port and points the default and every existing application at
        /// appPool.
        /// </summary>
        public static async Task<bool> CreateIISWebsite_Async(string websiteName, ushort port, string physicalPath, string appPool)
        {
            if (WebsiteExists(websiteName))
            {
                return true;
            }
            try
            {
                await Task.Run(() =>
                {
                    using (ServerManager manager = new ServerManager())
                    {
                        // The binding "*:8080:" for port 8080 means every local IP address, port
                        // 8080 and no host-name filter.
                        manager.Sites.Add(websiteName, "http", "*:" + port.ToString() + ":", physicalPath);
                        manager.Sites[websiteName].ApplicationDefaults.ApplicationPoolName = appPool;
                        // Sites.Add creates the root application, so this loop assigns the pool to
                        // it; ApplicationDefaults covers applications added later.
                        foreach (Microsoft.Web.Administration.Application a in manager.Sites[websiteName].Applications)
                        {
                            a.ApplicationPoolName = appPool;
                        }
                        manager.CommitChanges();
                    }
                }).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same exact-name search, remove, commit and break pattern as RemoveIISAppPool, and also
        /// returns true when nothing matches.
        /// </summary>
        public static bool RemoveIISWebsite(string websiteName)
        {
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    Microsoft.Web.Administration.SiteCollection sites = manager.Sites;
                    foreach (Microsoft.Web.Administration.Site site in sites)
                    {
                        if (site.Name == websiteName)
                        {
                            manager.Sites.Remove(site);
                            manager.CommitChanges();
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when a matching site was found and Start did not throw; a missing site
        /// returns false. Start acts on the running site without CommitChanges.
        /// </summary>
        public static bool StartWebsite(string websiteName)
        {
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    Microsoft.Web.Administration.SiteCollection sites = manager.Sites;
                    foreach (Microsoft.Web.Administration.Site site in sites)
                    {
                        if (site.Name == websiteName)
                        {
                            site.Start();
                            return true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Mirror of StartWebsite using Stop, with the same return values.
        /// </summary>
        public static bool StopWebsite(string websiteName)
        {
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    Microsoft.Web.Administration.SiteCollection sites = manager.Sites;
                    foreach (Microsoft.Web.Administration.Site site in sites)
                    {
                        if (site.Name == websiteName)
                        {
                            site.Stop();
                            return true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
            return false;
        }
        #endregion

        #region Aadap Service
        /// <summary>
        /// Stops then starts the named service through the database library helpers; if the stop
        /// throws, the start is skipped, and the exception is only logged.
        /// </summary>
        public static void RestartAadapService(string aadapServiceName)
        {
            try
            {
                NorveTor.SQL.Server.StopLocalService(aadapServiceName);
                NorveTor.SQL.Server.StartLocalService(aadapServiceName);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }

        /// <summary>
        /// Runs the restart off the calling thread; the result is always true because the
        /// synchronous method does not rethrow.
        /// </summary>
        public static async Task<bool> RestartAadapService_Async(string aadapServiceName)
        {
            await Task.Run(() =>
            {
                RestartAadapService(aadapServiceName);
            }).ConfigureAwait(false);
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Treats null as empty and removes every double quote, so 'a"b' becomes 'ab' and cannot
        /// close the quoted argument it is placed in.
        /// </summary>
        private static string StripQuotes(string value)
        {
            return (value ?? string.Empty).Replace("\"", string.Empty);
        }

        #region windows setup

        /// <summary>
        /// Runs cmd /c dism /Online /Get-FeatureInfo with the output redirected to Features.txt in
        /// the temp folder, then reports whether any line contains the enabled-state text. Each
        /// call overwrites the same file, so calls must not overlap; any failure is logged and
        /// gives false.
        /// </summary>
        private static async Task<bool> FindFeatureStatusInFile_Async(string strCMDPath, string strDismPath, string strFeatureName, string strTempFolder)
        {
            Process process = new Process();
            bool bFeatureEnabled = false;

            try
            {
                string strFeatureFilePath = Path.Combine(strTempFolder, "Features.txt");
                Sage.Diagnostics.Log.Diagnostic(string.Format("File Path = {0}.", strFeatureFilePath));

                // The > redirection is done by cmd, which is why dism runs through cmd here
                // instead of being launched directly.
                string strCMDLine = " /c " + strDismPath + " /Online /Get-FeatureInfo /FeatureName:" + strFeatureName + " > " + strFeatureFilePath;
                Sage.Diagnostics.Log.Diagnostic(string.Format("CmdLine = {0}.", strCMDLine));

                await SetupWebApi.LaunchProcess_Async(process, strCMDPath, strCMDLine).ConfigureAwait(false);

                // If dism has not finished within iWait, reading ExitCode in LaunchProcess_Async
                // throws and control reaches the catch before this read.
                string[] lines = File.ReadAllLines(strFeatureFilePath);
                foreach (string line in lines)
                {
                    Sage.Diagnostics.Log.Diagnostic(string.Format("Item: {0}.", line));
                    if (line.Contains(strFeatureStateEnabled))
                    {
                        Sage.Diagnostics.Log.Diagnostic(string.Format("Feature state enabled: {0}.", line));
                        bFeatureEnabled = true;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                process.Dispose();
            }

            return bFeatureEnabled;
        }

        /// <summary>
        /// Launches dism directly with the prepared arguments; exceptions are logged and swallowed
        /// and the exit code is not examined, so the caller cannot tell whether the feature was
        /// enabled.
        /// </summary>
        private static async Task TurnWindowsFeatureOn_Async(string strDismPath, string strDismCmdLine)
        {
            Process process = new Process();
            try
            {
                await SetupWebApi.LaunchProcess_Async(process, strDismPath, strDismCmdLine).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                process.Dispose();
            }

            return;
        }

        /// <summary>
        /// Returns true when WAS is not disabled. When it is disabled, it sets WAS to Manual and
        /// returns whether a fresh controller then reads Manual. There is no try here, so an
        /// exception, for example when the WAS service does not exist, reaches EnableWebApi_Async.
        /// </summary>
        private static async Task<bool> SetWindowsProcessActivationServiceStartupMode_Async()
        {
            bool isValidStartupType = false;
            await Task.Run(() =>
            {
                using (ServiceController sc = new ServiceController("WAS"))
                {
                    if (sc.StartType == ServiceStartMode.Disabled)
                    {
                        NorveTor.SQL.Server.SetLocalServiceStartupMode("WAS", ServiceStartMode.Manual);
                        using (ServiceController sc2 = new ServiceController("WAS"))
                        {
                            isValidStartupType = (sc2.StartType == ServiceStartMode.Manual);
                        }
                    }
                    else
                    {
                        isValidStartupType = true;
                    }
                }
            }).ConfigureAwait(false);
            return isValidStartupType;
        }
        #endregion

        #region IIS

        /// <summary>
        /// Exact, case-sensitive name match over the configured pools; exceptions from
        /// ServerManager are not caught and reach the caller.
        /// </summary>
        private static bool AppPoolExists(string poolName)
        {
            bool found = false;
            using (ServerManager manager = new ServerManager())
            {
                Microsoft.Web.Administration.ApplicationPoolCollection pools = manager.ApplicationPools;
                foreach (Microsoft.Web.Administration.ApplicationPool p in pools)
                {
                    if (p.Name == poolName)
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Any exception while reading the site list is logged as a diagnostic and treated as not
        /// found, which GetWebsiteStatus reports as NotInstalled.
        /// </summary>
        private static bool WebsiteExists(string websiteName)
        {
            bool found = false;
            try
            { 
            using (Microsoft.Web.Administration.ServerManager manager = new Microsoft.Web.Administration.ServerManager())
            {
                Microsoft.Web.Administration.SiteCollection sites = manager.Sites;
                foreach (Microsoft.Web.Administration.Site site in sites)
                {
                    if (site.Name == websiteName)
                    {
                        found = true;
                        break;
                    }
                }
            }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Diagnostic(ex.Message);
            }
            return found;
        }

        /// <summary>
        /// A matching site counts as running when it is Started or Starting; a missing site or any
        /// other state returns false.
        /// </summary>
        private static bool IsWebsiteRunning(string websiteName)
        {
            using (Microsoft.Web.Administration.ServerManager manager = new Microsoft.Web.Administration.ServerManager())
            {
                Microsoft.Web.Administration.SiteCollection sites = manager.Sites;
                foreach (Microsoft.Web.Administration.Site site in sites)
                {
                    if (site.Name == websiteName)
                    {
                        if (site.State == Microsoft.Web.Administration.ObjectState.Started || site.State == Microsoft.Web.Administration.ObjectState.Starting)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Process
        /// <summary>
        /// Shared launcher for the appcmd and netsh calls: it logs and swallows every exception, so
        /// callers continue as if the command ran.
        /// </summary>
        private static async Task LaunchCommand_Async(string strProgramPath, string strCmdLine)
        {
            Process process = new Process();
            try
            {
                 await SetupWebApi.LaunchProcess_Async(process, strProgramPath, strCmdLine).ConfigureAwait(false);
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                process.Dispose();
            }

            return;
        }

        /// <summary>
        /// Fills in the caller-supplied Process, starts it hidden without the shell, and waits at
        /// most iWait milliseconds on a pool thread. The exit code is only logged, not returned.
        /// </summary>
        private static async Task LaunchProcess_Async(Process process, string strCmdPath, string strCmdLine)
        {
            await Task.Run(() =>
            {
                process.StartInfo.FileName = strCmdPath;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.Arguments = strCmdLine;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.ErrorDialog = true;

                process.Start();
                Sage.Diagnostics.Log.Diagnostic(@"Waiting for process...");
                // If the wait times out, the process keeps running, and reading ExitCode on the
                // next line throws InvalidOperationException; that exception reaches the callers'
                // catch blocks.
                process.WaitForExit(SetupWebApi.iWait);
                Sage.Diagnostics.Log.Diagnostic(string.Format("Finished waiting for process. Exit code {0}", process.ExitCode));
            }).ConfigureAwait(false);
        }
        #endregion

        #endregion
    }
}
