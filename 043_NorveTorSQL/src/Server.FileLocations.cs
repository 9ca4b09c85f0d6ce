/*
 * Finds where the SQL Server instance keeps data, log and backup files, reads its collation and
 * whether a trace flag is among its startup parameters, and starts, stops, pauses or queries
 * Windows services for the rest of Server. Each server-property method opens its own master
 * connection, runs one query and disposes everything before returning, so nothing stays open
 * between calls. The trace-flag check reads the 64-bit registry in two steps: instance name to
 * instance ID, then that ID's Parameters key. The service helpers check
 * LocalServices.NoServiceManager and otherwise use ServiceController, waiting up to two minutes
 * for the target state.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using ServiceProcess.StandIn;

namespace NorveTor.SQL
{
    /// <summary>
    /// Service control, registry and server-property helpers the other parts of Server call.
    /// </summary>
    public sealed partial class Server : IDisposable
    {
        /// <summary>
        /// What DoesDatabaseHaveCorruption returns.
        /// </summary>
        public enum CorruptionReturnValues
        {
            /// <summary>
            /// The values are explicit, so the numbers callers compare against stay fixed if
            /// members are reordered.
            /// </summary>
            NoCorruption = 0,
            Corruption = 1,
            UnableToCheck = 2,
        }

        /// <summary>
        /// SERVERPROPERTY(N'MACHINENAME') by DataSource.
        /// </summary>
        private static readonly Dictionary<string, string> machineNameCache = new Dictionary<string, string>();

        /// <summary>
        /// A GUID that sorts after the ones made before it on this machine; a random one where the
        /// system cannot make sequential GUIDs.
        /// </summary>
        public static Guid NewSequentialGuid()
        {
            // A nonzero status from UuidCreateSequential, or a missing native library or entry
            // point, falls through to Guid.NewGuid, so a GUID is always returned; any other
            // exception still propagates.
            try
            {
                Guid guid;
                if (UuidCreateSequential(out guid) == 0)
                    return guid;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
            }
            return Guid.NewGuid();
        }

        #region Server properties

        public string DetermineDefaultDataFileLocation()
        {
            // ServerPropertyPath trims the trailing backslash, so "D:\Data\" comes back as
            // "D:\Data"; a NULL property gives an empty string.
            return ServerPropertyPath("InstanceDefaultDataPath");
        }

        public string DetermineDefaultLogFileLocation()
        {
            return ServerPropertyPath("InstanceDefaultLogPath");
        }

        /// <summary>
        /// The backup folder set for the instance (registry value BackupDirectory as the server
        /// reads it).
        /// </summary>
        public string DetermineDefaultBackupFileLocation()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                // The OUTPUT variable receives the registry value and the final SELECT returns it
                // as a single-column row for the reader.
                using (Reader reader = command.ExecuteQuery(@"DECLARE @BackupDirectory nvarchar(4000);
EXEC master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory', @BackupDirectory OUTPUT;
SELECT @BackupDirectory;"))
                {
                    // No row or a NULL value means no backup folder is set; the default data
                    // folder is returned instead, also without a trailing backslash.
                    if (reader.Read() && !reader.IsDBNull(0))
                        return reader.GetString(0).TrimEnd('\\');
                }
            }
            return DetermineDefaultDataFileLocation();
        }

        private string ServerPropertyPath(string property)
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                // SERVERPROPERTY returns sql_variant, so the cast makes the scalar come back as a
                // string; a NULL result fails the as-cast and becomes an empty string.
                var value = command.ExecuteScalarFunction(string.Format(CultureInfo.InvariantCulture, "CAST(SERVERPROPERTY(N'{0}') AS nvarchar(4000))", property));
                return (value as string ?? string.Empty).TrimEnd('\\');
            }
        }

        /// <summary>
        /// The server's collation; ServerDefault when the name is not one this library knows.
        /// </summary>
        public Collation GetCollation()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                var name = command.ExecuteScalarFunction("CAST(SERVERPROPERTY(N'Collation') AS nvarchar(128))") as string;
                Collation collation;
                // Enum.TryParse ignores case, so a server collation name matches a Collation
                // member whatever its case; null or a name with no matching member gives
                // ServerDefault.
                return (name != null && Enum.TryParse(name, true, out collation)) ? collation : Collation.ServerDefault;
            }
        }

        #endregion

        #region Trace flags

        /// <summary>
        /// The instance's startup-parameters key, e.g.
        /// SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL15.SAGE100CON\MSSQLServer\Parameters.
        /// </summary>
        private string GetRegistryLocationForTraceFlags()
        {
            // An empty InstanceName means the default instance, which is registered under the name
            // MSSQLSERVER.
            string instanceName = string.IsNullOrEmpty(InstanceName) ? "MSSQLSERVER" : InstanceName;
            // The 64-bit view is opened explicitly so a 32-bit process reads the same keys as a
            // 64-bit one instead of being redirected.
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey names = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
            {
                // names is null when the Instance Names key is absent; the null-conditional then
                // yields null and the throw below reports the instance as not installed.
                var instanceId = names?.GetValue(instanceName) as string;
                if (string.IsNullOrEmpty(instanceId))
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The SQL Server instance “{0}” is not installed on this machine.", instanceName));
                return string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer\Parameters", instanceId);
            }
        }

        public bool IsTraceFlagSet(int flagNumber)
        {
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey regKey = hklm.OpenSubKey(GetRegistryLocationForTraceFlags()))
            {
                // The flag counts as set only when a whole value equals "-T" plus the number,
                // ignoring case: flag 1222 matches "-t1222" but not "-T12220"; values that are not
                // strings become null and never match.
                return regKey.GetValueNames()
                    .Select(name => regKey.GetValue(name) as string)
                    .Any(value => string.Equals(value, $"-T{flagNumber}", StringComparison.OrdinalIgnoreCase));
            }
        }

        #endregion

        #region Services

        private static ServiceControllerStatus GetServiceState(string serviceName, string machineName)
        {
            // Without a service manager the status comes from LocalServices and machineName is not
            // used.
            if (LocalServices.NoServiceManager)
                return LocalServices.GetStatus(serviceName);
            using (var service = new ServiceController(serviceName, machineName))
                return service.Status;
        }

        public static void StartLocalService(string serviceName)
        {
            if (LocalServices.NoServiceManager)
                LocalServices.Control(serviceName, "start");
            using (var service = new ServiceController(serviceName))
            {
                // A paused service is resumed with Continue rather than Start; one already running
                // or starting is only waited on.
                if (service.Status == ServiceControllerStatus.Paused)
                    service.Continue();
                else if (service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
                    service.Start();
                // WaitForStatus blocks for at most two minutes and throws
                // System.ServiceProcess.TimeoutException if Running is not reached.
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(2));
            }
        }

        public static void StopLocalService(string serviceName)
        {
            if (LocalServices.NoServiceManager)
                LocalServices.Control(serviceName, "stop");
            using (var service = new ServiceController(serviceName))
            {
                // Stop is sent only when the service is neither stopped nor stopping, so calling
                // this twice just waits the second time.
                if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                    service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(2));
            }
        }

        private static void PauseLocalService(string serviceName)
        {
            if (LocalServices.NoServiceManager)
                LocalServices.Control(serviceName, "pause");
            using (var service = new ServiceController(serviceName))
            {
                // Only a running service is asked to pause; in any other state the wait below
                // still expects Paused and times out after two minutes unless the service gets
                // there.
                if (service.Status == ServiceControllerStatus.Running)
                    service.Pause();
                service.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromMinutes(2));
            }
        }

        /// <summary>
        /// True when this machine has the instance's SQL Server service.
        /// </summary>
        public bool IsValidLocalSQLService()
        {
            try
            {
                // ServiceName may be either the display name or the service key name, compared
                // ignoring case; any failure while listing services is logged and reported as
                // false.
                return ServiceController.GetServices().Any(s => s.DisplayName.Equals(ServiceName, StringComparison.OrdinalIgnoreCase) || s.ServiceName.Equals(ServiceName, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
        }

        public bool IsLocalSQLServiceRunning()
        {
            // "." is the local machine; pending states count as not running.
            return GetServiceState(ServiceName, ".") == ServiceControllerStatus.Running;
        }

        public bool IsLocalSQLBrowserServiceRunning()
        {
            return GetServiceState("SQL Server Browser", ".") == ServiceControllerStatus.Running;
        }

        #endregion
    }
}
