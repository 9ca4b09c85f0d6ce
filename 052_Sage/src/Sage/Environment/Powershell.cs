using Sage.Diagnostics;
using Sage.Settings;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Sage.Environment
{
    /// <summary>
    /// PowerShell functions and tools.
    /// </summary>
    public static class Powershell
    {
        /// <summary>
        /// Get the version of Powershell installed.  NOTE: Launching psversion is the better test since it confirms it executes.
        /// </summary>
        /// <returns>The version or 0.0.0.0 if Powershell is not installed.</returns>
        public static Version GetVersion()
        {
            Version version = new Version(0, 0, 0, 0);

            try
            {
                // Read from the engine key under "3". A missing value yields null, which
                // Version.Parse rejects, so the method falls back to 0.0.0.0.
                string sVersion = Registry.GetValue_LocalMachine<string>("SOFTWARE\\Microsoft\\PowerShell\\3\\PowerShellEngine", "PowerShellVersion"); // e.g. “4.0”
                // The setting overrides the registry value whenever it is set, even when
                // PowerShell is absent.
                if(Sage.Settings.Application.IsSet("SimulatedPowerShellVersion"))
                {   // Test Only: Simulate different versions of PowerShell.
                    sVersion = Sage.Settings.Application.GetSetting("SimulatedPowerShellVersion");
                }

                return (Version.Parse(sVersion));
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }

            return (version);
        }

        #region Execution

        /// <summary>
        /// Returns true if Powershell executables are allowed to execute.
        /// </summary>
        public static bool CanLaunch()
        {
            bool powershellEnabled = false;
            try
            {
                // Launches the same executable that ExecuteCommand64bit uses, so the test reflects
                // what later commands will run.
                Process p = Process.Start(new ProcessStartInfo()
                {
                    FileName = Get64bitExecutable(),
                    Arguments = "exit",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                });

                // Waits with no timeout, so a PowerShell that never exits blocks the caller.
                p.WaitForExit();

                if (p.ExitCode == 0)
                {
                    powershellEnabled = true;
                }   
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }

            // Checked after the real launch, so the setting forces false even when PowerShell ran
            // successfully, and the launch still happens.
            if(Shared.IsSet("SimulatePowershellRestriction"))
            {
                powershellEnabled = false;
            }

            return powershellEnabled;
        }

        #endregion Execution

        /// <summary>
        /// Execute Powershell on the local machine, but use a 64-bit version.
        /// </summary>
        /// <returns>Process exit code. 0 for success.</returns>
        public static int ExecuteCommand64bit(string command, out string output, out string errors)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = Get64bitExecutable();
            processInfo.Arguments = command;
            processInfo.CreateNoWindow = true;
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processInfo.RedirectStandardOutput = true;
            processInfo.RedirectStandardError = true;
            // Shell execute must be off for standard output and error to be redirected.
            processInfo.UseShellExecute = false;

            Process p = Process.Start(processInfo);
            // Standard error is drained on another task while standard output is read here.
            // Reading the two in turn can deadlock once the unread pipe's buffer fills.
            Task<string> errorsTask = p.StandardError.ReadToEndAsync();
            output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Blocks until standard error has been read to its end; by this point the process has
            // exited.
            errors = errorsTask.Result;

            int exitCode = p.ExitCode;
            // A non-zero exit code is logged as errors with the full command line, output and
            // error text. Success goes to the diagnostic level only.
            if(0 != exitCode)
            {
                Log.Error($"{processInfo.FileName} {processInfo.Arguments} returns ExitCode: {exitCode}.");

                if(!string.IsNullOrEmpty(output))
                {
                    Log.Error(processInfo.FileName + " " + processInfo.Arguments + " Output: " + output + ".");
                }

                if (!string.IsNullOrEmpty(errors))
                {
                    Log.Error(processInfo.FileName + " " + processInfo.Arguments + " Error: " + errors + ".");
                }
            }
            else
            {
                Log.Diagnostic($"{processInfo.FileName} {processInfo.Arguments} returns ExitCode: {exitCode}.");
                if (!string.IsNullOrEmpty(output))
                {
                    Log.Diagnostic(processInfo.FileName + " " + processInfo.Arguments + " Output: " + output + ".");
                }

                if (!string.IsNullOrEmpty(errors))
                {
                    Log.Diagnostic(processInfo.FileName + " " + processInfo.Arguments + " Error: " + errors + ".");
                }
            }
            return exitCode;
        }

        /// <summary>
        /// Get the path and executable for Powershell, such that it specifically runs the 64-bit version of Powershell, if available. Especially important to use this on 64-bit PCs, since Visual Studio is 32-bit code. When running in the debugger, it would default to the 32-bit version.
        /// </summary>
        /// <returns>5.1.xxxx.y.  PowerShell x64 version is installed in C:\WINDOWS\system32\WindowsPowerShell\v1.0\powershell.exe. 
        /// NOTE: 1) PowerShell 32-bit version is installed in C:\WINDOWS\SysWOW64\WindowsPowerShell\v1.0\powershell.exe. 
        /// 2) Windows 7 and 8.1 does not have PowerShell 4.0+. Windows 10 does resolve PowerShell.exe into 64-bit.
        /// 3) BTW, SysWow64 actually IS 64-bit, and system32 is the 32-bit version.
        /// 4) When running in the 32bit debugger - overrides PowerShell.exe with SystemRoot: \sysnative\WindowsPowerShell\v1.0\powershell.exe
        /// </returns>
        public static string Get64bitExecutable()
        {
            // Left unqualified, the name is resolved through the PATH of the launching process.
            string executable = "powershell.exe";
            // Only a 32-bit process on a Windows Server with the Windows 10 code base is
            // redirected. The sysnative alias lets a 32-bit process reach the 64-bit System32
            // instead of the WOW64 copy.
            if (!System.Environment.Is64BitProcess && OSVersion.IsWindowsServer() && OSVersion.CodeBase == OSVersion.CodeBaseVersions.Windows10)
            {   // Some Windows Server 2016 Core will attempt to launch WoW64 PowerShell (even after fixing the PATH) !!!
                executable = System.Environment.ExpandEnvironmentVariables(@"%SystemRoot%\sysnative\WindowsPowerShell\v1.0\powershell.exe");
            }

            // This setting wins over both paths above, and environment variables in it are
            // expanded.
            if (Settings.Application.IsSet("PowerShellLocation"))
            {   // Hint: Use this during debugging
                executable = System.Environment.ExpandEnvironmentVariables(Settings.Application.GetSetting("PowerShellLocation"));
            }


            return executable;
        }
    }
}
