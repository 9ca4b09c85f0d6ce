/*
 * Writes a one-time snapshot of the process, operating system, .NET Framework, machine, CPU,
 * network and current user to the diagnostic log. Record hands all the work to a thread-pool task
 * and returns at once, so the caller never waits on the slower probes. The lambda queries the
 * helper classes in a fixed order and writes one line per value. RedactCommandLine masks the
 * password segment of the command line before it is logged.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

using Sage.Diagnostics;

using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Sage.Environment
{
    /// <summary>
    /// API’s for logging environment information: Operating System, hardware, etc.
    /// </summary>
    public static class Scribe
    {
        /// <summary>
        /// Logs basic information about the system’s hardware.
        /// </summary>
        public static void Record()
        {
            // The try covers only queuing the task. Once queued, the lambda runs on its own, and
            // an exception thrown inside it stays with the returned Task, which nothing awaits.
            // When that happens, none of the later lines in the sequence are written.
            try
            {
                Task.Run(() =>
                {
                    Log.SetCurrentThreadName("Environment Scribe");

                    // ProductVersion comes from the version resource of the process's main
                    // executable. That may be a different module from the assembly whose file
                    // supplies the build time on the next line.
                    string buildVersion = Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
                    // The build time is the creation time of the executing assembly's file on
                    // disk, so copying or reinstalling the file changes it.
                    DateTime buildDate = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);

                    Log.Information("Product Name: “" + Application.ProductName + "”      Process ID: " + Process.GetCurrentProcess().Id + "      Version: " + buildVersion + "       Build Time: " + buildDate + "");

                    // The command line goes through RedactCommandLine so that a PASSWORD= argument
                    // is not written to the log verbatim.
                    Log.Information("Command line: “" + RedactCommandLine(System.Environment.CommandLine) + "”");

                    Log.Environment("OS Name: " + OSVersion.Description());
                    Log.Environment(string.Format("OS Version: {0}", OSVersion.RealVersion()));
                    Log.Environment("OS Edition: " + OSVersion.GetEditionString(OSVersion.GetEdition()));
                    Log.Environment(string.Format("OS Code base: {0}", OSVersion.CodeBase));
                    Log.Environment("OS Version (compatibility mode): " + System.Environment.OSVersion.VersionString);

                    int dotNetVersionInt = 0;
                    string dotNetVersionSource = string.Empty;
                    // GetVersionInformation also fills in the release number and the name of the
                    // source it read; both are logged below, alongside the parsed version.
                    System.Version dotNetVersion = DotNetFramework.GetVersionInformation(out dotNetVersionInt, out dotNetVersionSource);
                    Log.Environment(string.Format(".NET Framework Version: {0}", dotNetVersion));
                    Log.Environment(string.Format(".NET Framework release: {0}", dotNetVersionInt));
                    Log.Environment(".NET Framework source: " + dotNetVersionSource);

                    Log.Environment(string.Format("UAC Level: {0}", Machine.UAC()));

                    Log.Environment(string.Format("Crash Dump Enabled: {0}", Machine.CrashDumpEnabled()));

                    Log.Environment(string.Format("System uptime: {0}", Machine.Uptime()));

                    Log.Environment(string.Format("System Total Physical Memory: {0:N0} GB", Machine.TotalPhysicalMemoryInGB()));

                    Log.Environment(string.Format("Domain Controller: {0}", Machine.IsDomainController()));

                    Log.Environment(string.Format("Virtual Machine: {0}", Machine.VirtualMachine()));

                    Log.Environment(string.Format("Is SageCloud: {0}", Machine.IsSageCloud()));
                    Log.Environment(string.Format("Workgroup: {0}", Machine.IsWorkgroup()));

                    Log.Environment(string.Format("System Drive free space: {0:N0} GB", Machine.SystemDriveAvailableFreeSpaceInGB));

                    Log.Environment("CPU: " + Machine.CPUName());
                    Log.Environment(string.Format("{0} CPUs at {1:N0} MHz", Performance.NumberOfProcessors(), Performance.ProcessorSpeedInMHz()));

                    long intPerfEstimate = Performance.IntegerPerformanceEstimate();
                    Log.Environment(string.Format("CPU Integer Performance: {0:N0} IntMarks", intPerfEstimate));

                    Log.Environment(string.Format("NIC Speed: {0:N0} Mbps", Performance.NICSpeedInMbps()));

                    Log.Environment("Current Login account: " + User.Name());
                    Log.Environment(string.Format("Current Login is Administrator: {0}", User.InAdministratorsRole()));

                    // Integer division truncates: a working set of 157,286,400 bytes becomes 150
                    // MB, and anything under 1 MB logs as 0.
                    Log.Environment(string.Format("Current memory working set: {0:N0} MBs", Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024));

                    Log.Environment("OS Regional Settings: " + System.Threading.Thread.CurrentThread.CurrentCulture.Name + ".");
                    Log.Environment("GetUserName_EmailFormat = " + User.GetUserName_EmailFormat());
                }
                ); // Task.Run lambda.
            } // try
            catch { } // Ignore any exceptions.
        }

        /// <summary>
        /// Masks everything from PASSWORD= up to, but not including, DATABASE=. For "PASSWORD=abc
        /// DATABASE=db1" the substring "PASSWORD=abc " (with its trailing space) is replaced,
        /// giving "PASSWORD=***** DATABASE=db1". Matching is case-sensitive. If either key is
        /// missing, or DATABASE= comes first, the line is returned unchanged, password included.
        /// </summary>
        private static string RedactCommandLine(string commandLine)
        {
            int indexOfPassword = commandLine.IndexOf("PASSWORD=");
            int indexOfDatabase = commandLine.IndexOf("DATABASE=");

            if (indexOfPassword >= 0 && indexOfDatabase >= 0 && indexOfDatabase > indexOfPassword)
            {
                string passwordSubstring = commandLine.Substring(indexOfPassword, indexOfDatabase - indexOfPassword);

                // Replace swaps every occurrence of the captured substring, not only the first.
                // The replacement ends with a space so that DATABASE= stays separated from the
                // mask.
                return commandLine.Replace(passwordSubstring, "PASSWORD=***** ");
            }

            return commandLine;
        }
    }
}
