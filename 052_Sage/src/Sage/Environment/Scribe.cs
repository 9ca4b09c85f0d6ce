/*
 * Record starts a background task that writes product, command-line, OS, .NET Framework, machine,
 * CPU, network and user details to the log, then returns at once without waiting for it. The task
 * reads most of these values from Machine, OSVersion, DotNetFramework, Performance and User.
 * RedactCommandLine masks the PASSWORD= argument before the command line is logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.Diagnostics;

namespace Sage.Environment
{
    /// <summary>
    /// Record all meaningful data about the system and Price Management app from the boot-up to the shutdown.
    /// </summary>
    public static class Scribe
    {
        /// <summary>
        /// Record the process entry event, environment, and UAC state. 
        /// </summary>
        public static void Record()
        {
            // The try only covers scheduling the task. An exception thrown inside the lambda is
            // stored on the Task that Task.Run returns, and that Task is discarded, so this catch
            // never sees it.
            try
            {
                // Getting PC settings, such as processor speed, takes about 4 seconds. 1. Don't put to normal critical path that delays rendering the splash screen. 2. Worker thread off to start this ASAP so we can correlate out-of-order log events later.
                Task.Run(() =>
                {
                    // Naming the worker thread lets its log entries be told apart from those of
                    // the startup thread, which keeps running in parallel.
                    Log.SetCurrentThreadName("Environment Scribe");   

                    string productVersion = Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
                    // The reported build time is the creation time of the executing assembly file
                    // on disk.
                    DateTime creationTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);

                    Log.Information($"Product Name: “{Application.ProductName}”      Process ID: {Process.GetCurrentProcess().Id}      Version: {productVersion}       Build Time: {creationTime}");
                    Log.Information("Command line: “" + RedactCommandLine(System.Environment.CommandLine) + "”");

                    // Record enough to ascertain that the OS environment is valid.
                    Log.Environment("OS Name: " + OSVersion.Description());
                    Log.Environment($"OS Version: {OSVersion.RealVersion()}");
                    Log.Environment("OS Edition: " + OSVersion.GetEditionString(OSVersion.GetEdition()));
                    Log.Environment($"OS Code base: {OSVersion.CodeBase}");
                    Log.Environment("OS Version (compatibility mode): " + System.Environment.OSVersion.VersionString);

                    int releaseNumber = 0;
                    string registryKey = string.Empty;
                    // GetVersionInformation fills releaseNumber and registryKey through its out
                    // parameters, so their initial values are only placeholders.
                    System.Version netFrameworkVersion = DotNetFramework.GetVersionInformation(out releaseNumber, out registryKey);
                    Log.Environment($".NET Framework Version: {netFrameworkVersion}");
                    Log.Environment($".NET Framework release: {releaseNumber}");
                    Log.Environment($".NET Framework source: {registryKey}");

                    Log.Environment($"UAC Level: {Machine.UAC()}");
                    Log.Environment($"Crash Dump Enabled: {Machine.CrashDumpEnabled()}");

                    Log.Environment($"System uptime: {Machine.Uptime()}");
                    Log.Environment($"System Total Physical Memory: {Machine.TotalPhysicalMemoryInGB():N0} GB");

                    Log.Environment($"Domain Controller: {Machine.IsDomainController()}");
                    Log.Environment($"Virtual Machine: {Machine.VirtualMachine()}");
                    Log.Environment($"Is SageCloud: {Machine.IsSageCloud()}");
                    Log.Environment($"Workgroup: {Machine.IsWorkgroup()}");

                    Log.Environment($"System Drive free space: {Machine.SystemDriveAvailableFreeSpaceInGB:N0} GB");
                    
                    // Performance
                    Log.Environment("CPU: " + Machine.CPUName());
                    Log.Environment($"{Performance.NumberOfProcessors()} CPUs at {Performance.ProcessorSpeedInMHz():N0} MHz");
                    // This call runs an int.MaxValue-iteration addition loop at RealTime priority,
                    // so it takes most of the task's time. The result is iterations per second
                    // multiplied by the logical processor count, and it is 0 if the loop's sum
                    // check fails.
                    long perf = Performance.IntegerPerformanceEstimate();
                    Log.Environment($"CPU Integer Performance: {perf:N0} IntMarks");
                    Log.Environment($"NIC Speed: {Performance.NICSpeedInMbps():N0} Mbps");
                    Log.Environment("Current Login account: " + User.Name());
                    Log.Environment($"Current Login is Administrator: {User.InAdministratorsRole()}");
                    
                    // Two integer divisions by 1024 turn bytes into whole MB, truncating any
                    // remainder; for example, 157,286,400 bytes becomes 150.
                    Log.Environment($"Current memory working set: {Process.GetCurrentProcess().WorkingSet64 / 1024 / 1024:N0} MBs");
                    Log.Environment("OS Regional Settings: " + Thread.CurrentThread.CurrentCulture.Name + ".");

                    Log.Environment("GetUserName_EmailFormat = " + User.GetUserName_EmailFormat());
                });
            }
            catch
            {
                // Do not raise exceptions during lifecycle management
            }
        }

        static string RedactCommandLine(string commandLine)
        {
            int indexOfPassword = commandLine.IndexOf("PASSWORD=");
            int indexOfDatabase = commandLine.IndexOf("DATABASE=");
            // Both markers are matched case-sensitively. For "app.exe PASSWORD=secret DATABASE=x",
            // the text from PASSWORD= up to DATABASE=, "PASSWORD=secret ", is replaced, giving
            // "app.exe PASSWORD=***** DATABASE=x". Replace swaps every occurrence of that text,
            // not only the first.
            if (indexOfPassword >= 0 && indexOfDatabase >= 0 && indexOfDatabase > indexOfPassword)
            {
                string stringToRedact = commandLine.Substring(indexOfPassword, indexOfDatabase - indexOfPassword);
                return commandLine.Replace(stringToRedact, "PASSWORD=***** ");
            }
            // This branch runs when DATABASE= is missing or comes before PASSWORD=. Everything
            // from PASSWORD= to the end is cut off, including any later arguments.
            if (indexOfPassword >= 0)
            {   // No DATABASE= follows, so hide everything after PASSWORD=
                return commandLine.Substring(0, indexOfPassword) + "PASSWORD=*****";
            }
            return commandLine;
        }
    }
}
