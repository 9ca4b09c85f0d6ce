// Stand-in for the Windows service manager on a machine that has none (Mono on Linux, whose
// System.ServiceProcess.ServiceController is not implemented there). Only the services that
// NorveTor.SQL.Server controls are known, by service or display name, and a service runs while
// a process of this machine listens where the Windows service would: the SQL Server instance on
// its TCP port (the instance's IPAll TcpPort in the registry, else 1433), SQL Server Browser on
// UDP 1434, the Server (file sharing) service on TCP 445. Nothing is started, stopped or paused
// from here: that is the program the service stands for. The start mode is kept where Windows
// keeps it, HKLM\SYSTEM\CurrentControlSet\Services\<name>\Start.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using Microsoft.Win32;

namespace ServiceProcess.StandIn
{
    public static class LocalServices
    {
        /// <summary>
        /// True where this machine has no Windows service manager.
        /// </summary>
        public static bool NoServiceManager => Path.DirectorySeparatorChar != '\\';

        public static ServiceControllerStatus GetStatus(string serviceName)
        {
            string name = ServiceName(serviceName);
            IPGlobalProperties ip = IPGlobalProperties.GetIPGlobalProperties();
            bool listening = name == "SQLBrowser"
                ? ip.GetActiveUdpListeners().Any(endPoint => endPoint.Port == 1434)
                : ip.GetActiveTcpListeners().Any(endPoint => endPoint.Port == (name == "LanmanServer" ? 445 : SqlServerPort(name)));
            return listening ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
        }

        public static void Control(string serviceName, string action)
        {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Cannot {0} service {1} on computer '.': this machine has no service manager; {0} the program it stands for by hand.", action, ServiceName(serviceName)));
        }

        public static void SetStartMode(string serviceName, ServiceStartMode mode)
        {
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey service = hklm.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName(serviceName)))
                service.SetValue("Start", (int)mode, RegistryValueKind.DWord);
        }

        /// <summary>
        /// The service name for a service or display name; throws as Windows does for a service it doesn't have.
        /// </summary>
        private static string ServiceName(string name)
        {
            if (name.Equals("Server", StringComparison.OrdinalIgnoreCase) || name.Equals("LanmanServer", StringComparison.OrdinalIgnoreCase))
                return "LanmanServer";
            if (name.Equals("SQL Server Browser", StringComparison.OrdinalIgnoreCase) || name.Equals("SQLBrowser", StringComparison.OrdinalIgnoreCase))
                return "SQLBrowser";
            if (name.StartsWith("SQL Server (", StringComparison.OrdinalIgnoreCase) && name.EndsWith(")", StringComparison.Ordinal))
            {
                string instance = name.Substring("SQL Server (".Length, name.Length - "SQL Server (".Length - 1);
                name = instance.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase) ? "MSSQLSERVER" : "MSSQL$" + instance;
            }
            if (name.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase) || name.StartsWith("MSSQL$", StringComparison.OrdinalIgnoreCase))
                return name;
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Service {0} was not found on computer '.'.", name));
        }

        /// <summary>
        /// The TCP port the instance of an MSSQLSERVER / MSSQL$NAME service listens on.
        /// </summary>
        private static int SqlServerPort(string serviceName)
        {
            string instance = serviceName.StartsWith("MSSQL$", StringComparison.OrdinalIgnoreCase) ? serviceName.Substring("MSSQL$".Length) : "MSSQLSERVER";
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey names = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
            {
                string instanceId = names?.GetValue(instance) as string;
                if (string.IsNullOrEmpty(instanceId))
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Service {0} was not found on computer '.'.", serviceName));
                using (RegistryKey ipAll = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceId + @"\MSSQLServer\SuperSocketNetLib\Tcp\IPAll"))
                    return int.TryParse(ipAll?.GetValue("TcpPort") as string, NumberStyles.None, CultureInfo.InvariantCulture, out int port) ? port : 1433;
            }
        }
    }
}
