/*
 * Keeps a maintenance flag for each company name, plus one named master, as a named
 * operating-system semaphore with a single slot. Taking the slot sets maintenance and releasing it
 * clears it, so other processes that open the same name see the flag. Timestamp files in the
 * Maintenance folder hold the UTC time maintenance is expected to end, and GetMinutes turns that
 * into a minutes message for the overloads with a delay argument. A company also counts as in
 * maintenance when its database holds an ExclusiveAccess row in Common.Mutex. Every public path
 * takes the one static lock, and the cached semaphores are touched only under it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using Sage.ExtensionMethods;
using Sage;
using Sage.W100C.Utilities;
using NorveTor.SQL;

namespace ZalriRix.SharedWithWebApi
{
    public static class ServerMaintenance
    {
        private static readonly string FileName;
        private static readonly string DirectoryName;
        /// <summary>
        /// Keyed by cleaned company name. Each entry stays open while the process runs, so this
        /// process keeps its handle on the named semaphore.
        /// </summary>
        private static readonly Dictionary<string, Semaphore> namedSemaphores;
        /// <summary>
        /// C# locks are re-entrant, so overloads that call one another while holding this lock do
        /// not deadlock.
        /// </summary>
        private static readonly object locker = new object();

#pragma warning disable IDE1006

        static ServerMaintenance()
        {
            // FileName is the master timestamp file, the file named master inside DirectoryName.
            FileName = System.Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Sage\Sage 100 Contractor SQL\WebApi\Maintenance\master");
            DirectoryName = System.Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Sage\Sage 100 Contractor SQL\WebApi\Maintenance");
            namedSemaphores = new Dictionary<string, Semaphore>();
            // Creating the folder here lets later timestamp writes find it; the call does nothing
            // when the folder already exists.
            Directory.CreateDirectory(DirectoryName);

        }

        // Master
        public static bool InMaintenanceMode()
        {
            return InMaintenanceMode("master");
        }

        public static bool InMaintenanceMode(out string delay)
        {
            lock (locker)
            {
                // delay comes from the master timestamp file, while the flag itself comes from the
                // semaphore and the company database check.
                delay = GetMinutes(FileName);
                return InMaintenanceMode();
            }
        }

        /// <summary>
        /// The company's maintenance semaphore, opened once per process under the one name that
        /// setting, testing and clearing maintenance share. Outside the cloud environment, the
        /// Global\ prefix shares the flag across sessions and app pools.
        /// </summary>
        private static Semaphore NamedSemaphore(string companyName)
        {
            Semaphore semaphore;
            if (!namedSemaphores.TryGetValue(companyName, out semaphore))
            {
                // If a semaphore with this name already exists, the constructor opens it and
                // ignores the initial count of 1, so the state another process set is kept.
                var mutexName = !Sage.Environment.Machine.IsSageCloud() ? $@"Global\{companyName}" : companyName; // IIS app pool prevention
                semaphore = new Semaphore(1, 1, mutexName);
                namedSemaphores.Add(companyName, semaphore);
            }
            return semaphore;
        }

        public static bool InMaintenanceMode(string companyName)
        {
            lock (locker)
            {
                companyName = companyName.FileSystemClean();
                Semaphore semaphore = NamedSemaphore(companyName);
                // A take without waiting succeeds only when no one has set maintenance, and the
                // slot is released at once so the test leaves the count unchanged. A failed take
                // means the slot is held, so maintenance is on.
                if (semaphore.WaitOne(0))
                {
                    semaphore.Release();
                    return IsExclusiveAccess(companyName);
                }
                return true;
            }
        }

        public static bool InMaintenanceMode(string companyName, out string delay)
        {
            lock (locker)
            {
                companyName = companyName.FileSystemClean();
                string fileName = Path.Combine(DirectoryName, companyName);
                delay = GetMinutes(fileName);
                return InMaintenanceMode(companyName);
            }
        }

        public static void SetMaintenanceMode()
        {
            SetMaintenanceMode("master");
        }

        public static void SetMaintenanceMode(string companyName)
        {
            lock (locker)
            {
                companyName = companyName.FileSystemClean();
                Semaphore semaphore = NamedSemaphore(companyName);
                // Takes the slot and keeps it. If the slot is already taken, WaitOne(0) returns
                // false and nothing changes, so repeated calls leave the flag set.
                semaphore.WaitOne(0);
            }
        }

        public static void SetMaintenanceMode(int minutes)
        {
            lock (locker)
            {
                // Stores the expected end as a UTC file time. Only the delay text reads it, and
                // nothing here clears the flag when that time passes.
                File.WriteAllText(FileName, DateTime.UtcNow.AddMinutes(minutes).ToFileTimeUtc().ToString());
                SetMaintenanceMode();
            }
        }

        public static void SetMaintenanceMode(string companyName, int minutes)
        {
            lock (locker)
            {
                companyName = companyName.FileSystemClean();
                string fileName = Path.Combine(DirectoryName, companyName);
                File.WriteAllText(fileName, DateTime.UtcNow.AddMinutes(minutes).ToFileTimeUtc().ToString());
                SetMaintenanceMode(companyName);
            }
        }

        public static void ClearMaintenanceMode()
        {
            ClearMaintenanceMode("master");
        }

        public static void ClearMaintenanceMode(string companyName)
        {
            lock (locker)
            {
                companyName = companyName.FileSystemClean();
                string fileName = Path.Combine(DirectoryName, companyName);
                // File.Delete does not throw when the file is missing.
                File.Delete(fileName);
                Semaphore semaphore = NamedSemaphore(companyName);
                // Release on a semaphore already at its maximum of 1 throws
                // SemaphoreFullException, and ignoring it lets clearing run when maintenance was
                // never set. Any process can release, because semaphores have no owning thread.
                try { semaphore.Release(); } catch (SemaphoreFullException) { }
            }
        }



        /// <summary>
        /// Returns false when the company folder under the server data root is missing, or when
        /// opening or querying the database throws, so an unreachable database reports no
        /// maintenance.
        /// </summary>
        private static bool IsExclusiveAccess(string companyName) // remove if company detach maintenance is not wanted
        {
            lock (locker)
            {
                try
                {
                    string path = Path.Combine(PathHelper_Methods.DataDirectoryRootOnServer, "Company", companyName);
                    if (!Directory.Exists(path))
                        return false;
                    string connectionString = GetConnectionString(companyName);
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    {
                        connection.Open();
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandTimeout = 0;
                            command.CommandText = @"IF (EXISTS(SELECT * FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = N'ExclusiveAccess')) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit);";
                            // The query always yields one bit, which SqlClient returns as a bool.
                            return (bool)command.ExecuteScalar();
                        }
                    }
                }
                catch { }
            }
            return false;
        }


        // Returns the string representation of a UTC timestamp file minus a file timestamp value. If the operation fails, "a while" is returned.
        private static string GetMinutes(string databaseName)
        {
            // The argument is a timestamp file path.
            string delay = "a while";
            if (File.Exists(databaseName))
            {
                string timeString = File.ReadAllText(databaseName);
                if (!string.IsNullOrEmpty(timeString))
                {
                    // Contents that are not a number make long.Parse throw, and that exception
                    // reaches the caller.
                    var postMaintenance = DateTime.FromFileTimeUtc(long.Parse(timeString));
                    if (postMaintenance > DateTime.UtcNow)
                    {
                        // {0:N0} rounds to whole minutes, so 2.7 gives "3 minutes" and exactly 1.0
                        // gives "1 minute". An end time that has already passed leaves "a while".
                        double minutes = (postMaintenance - DateTime.UtcNow).TotalMinutes;
                        if (minutes > 0)
                            delay = string.Format("{0:N0} minute{1}", minutes, ((minutes > 0 && minutes <= 1) ? "" : "s"));
                    }
                }
            }
            return delay;
        }

        private static string GetConnectionString(string companyName)
        {
            return ConnectionString_Methods.GetConnectionString(companyName);
        }
#pragma warning restore IDE1006

    }
}
