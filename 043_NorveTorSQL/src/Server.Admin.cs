using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

// Database Administration (019) reads the login's password to hand it to its scheduled tasks.
[assembly: InternalsVisibleTo("ZalriRix.DatabaseAdministration")]

namespace NorveTor.SQL
{
    /// <summary>
    /// Server administration that Database Administration (019) runs through SQL: logins, version
    /// and edition text, language, memory and access configuration.
    /// </summary>
    public sealed partial class Server
    {
        /// <summary>
        /// The login the server sees for this connection (SUSER_SNAME()).
        /// </summary>
        public string CurrentLogin()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                return Convert.ToString(command.ExecuteScalar("SELECT SUSER_SNAME()"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The server's SQL and Windows logins, without the internal ## logins and the
        /// NT AUTHORITY / NT SERVICE accounts.
        /// </summary>
        public List<Login> GetServerLogins()
        {
            return ReadServerLogins(false);
        }

        /// <summary>
        /// As GetServerLogins, with the NT AUTHORITY and NT SERVICE accounts.
        /// </summary>
        public List<Login> GetServerLogins_IncludeNTAuthorityAccounts()
        {
            return ReadServerLogins(true);
        }

        private List<Login> ReadServerLogins(bool includeNTAuthorityAccounts)
        {
            var logins = new List<Login>();
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteQuery(@"
SELECT [name], CAST(CASE WHEN IS_SRVROLEMEMBER(N'sysadmin', [name]) = 1 THEN 1 ELSE 0 END AS bit) AS [IsSysAdmin],
       CAST(CASE WHEN [type] IN ('U', 'G') THEN 1 ELSE 0 END AS bit) AS [IntegratedSecurity]
FROM sys.server_principals
WHERE [type] IN ('S', 'U', 'G') AND [name] NOT LIKE N'##%'
ORDER BY [name]"))
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    if (!includeNTAuthorityAccounts &&
                        (name.StartsWith(@"NT AUTHORITY\", StringComparison.OrdinalIgnoreCase) || name.StartsWith(@"NT SERVICE\", StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    logins.Add(new Login { Name = name, IsSysAdmin = reader.GetBoolean(1), IntegratedSecurity = reader.GetBoolean(2) });
                }
            }
            return logins;
        }

        /// <summary>
        /// True when the server has a login of this name.
        /// </summary>
        public bool HasLogin(string login)
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@name", login);
                return Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM sys.server_principals WHERE [name] = @name"), CultureInfo.InvariantCulture) > 0;
            }
        }

        /// <summary>
        /// Creates a login: a Windows login (FROM WINDOWS) or a SQL login with the given password.
        /// The name and password reach the server as parameters and are quoted there. Returns what
        /// the server reports for the batch (-1: no rows, as for any DDL).
        /// </summary>
        public int CreateLogin(string login, Authentication authentication, string password)
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@name", login);
                if (authentication == Authentication.Windows)
                {
                    return command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME(@name) + N' FROM WINDOWS';
EXEC (@sql);");
                }
                else
                {
                    command.SetParameter("@password", password ?? string.Empty);
                    return command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME(@name) + N' WITH PASSWORD = ' + QUOTENAME(@password, N'''') + N', CHECK_POLICY = OFF';
EXEC (@sql);");
                }
            }
        }

        /// <summary>
        /// Creates a SQL login; false, with the server's message, when it fails.
        /// </summary>
        public bool TryCreateLogin(string login, string password, out string errorText)
        {
            try
            {
                CreateLogin(login, Authentication.Sql, password);
                errorText = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                errorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gives a SQL login a new password. Returns what the server reports for the batch
        /// (-1: no rows, as for any DDL).
        /// </summary>
        public int ChangeLoginPassword(string login, string password)
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@name", login);
                command.SetParameter("@password", password ?? string.Empty);
                return command.ExecuteNonQuery(@"
DECLARE @sql nvarchar(max) = N'ALTER LOGIN ' + QUOTENAME(@name) + N' WITH PASSWORD = ' + QUOTENAME(@password, N'''');
EXEC (@sql);");
            }
        }

        /// <summary>
        /// Gives a SQL login a new password; false, with the server's message, when it fails.
        /// </summary>
        public bool TryChangeLoginPassword(string login, string password, out string errorText)
        {
            try
            {
                ChangeLoginPassword(login, password);
                errorText = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                errorText = ex.Message;
                return false;
            }
        }

        private string ServerProperty(string property)
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@property", property);
                object value = command.ExecuteScalar("SELECT CAST(SERVERPROPERTY(@property) AS nvarchar(128))");
                return value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The first line of @@VERSION, e.g. "Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (X64)".
        /// </summary>
        public string GetVersionString()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                string version = Convert.ToString(command.ExecuteScalar("SELECT @@VERSION"), CultureInfo.InvariantCulture) ?? string.Empty;
                int endOfLine = version.IndexOfAny(new[] { '\r', '\n' });
                return (endOfLine >= 0 ? version.Substring(0, endOfLine) : version).Trim();
            }
        }

        /// <summary>
        /// The edition, e.g. "Express Edition (64-bit)".
        /// </summary>
        public string GetEditionString()
        {
            return ServerProperty("Edition");
        }

        /// <summary>
        /// The release name from the major version, then the product level, e.g. "SQL Server 2019 RTM".
        /// </summary>
        public string GetVersionNamePlusProductLevel()
        {
            return (VersionName(GetVersion()) + " " + ServerProperty("ProductLevel")).Trim();
        }

        /// <summary>
        /// The version name, product level, edition and version number on one line, e.g.
        /// "SQL Server 2019 RTM Express Edition (64-bit) 15.0.2000.5".
        /// </summary>
        public string GetEnhancedVersionString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", GetVersionNamePlusProductLevel(), GetEditionString(), ServerProperty("ProductVersion")).Trim();
        }

        /// <summary>
        /// The release name of a SQL Server product version ("SQL Server 2019" for 15.x).
        /// </summary>
        public static string VersionName(Version version)
        {
            switch (version.Major)
            {
                case 10: return version.Minor >= 50 ? "SQL Server 2008 R2" : "SQL Server 2008";
                case 11: return "SQL Server 2012";
                case 12: return "SQL Server 2014";
                case 13: return "SQL Server 2016";
                case 14: return "SQL Server 2017";
                case 15: return "SQL Server 2019";
                case 16: return "SQL Server 2022";
                default: return "SQL Server " + version.ToString(2);
            }
        }

        /// <summary>
        /// The connection's language, found by its alias in sys.syslanguages (us_english has the
        /// alias English); ClientDefault for a language the enum does not name.
        /// </summary>
        public Language GetLanguage()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                string language = Convert.ToString(command.ExecuteScalar("SELECT ISNULL((SELECT TOP (1) [alias] FROM sys.syslanguages WHERE [name] = @@LANGUAGE), @@LANGUAGE)"), CultureInfo.InvariantCulture) ?? string.Empty;
                foreach (Language candidate in Enum.GetValues(typeof(Language)))
                {
                    if (candidate != Language.ClientDefault && string.Equals(candidate.SQLString(), language, StringComparison.OrdinalIgnoreCase))
                        return candidate;
                }
                return Language.ClientDefault;
            }
        }

        private void SetConfiguration(string name, int value, bool advanced)
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@name", name);
                command.SetParameter("@value", value);
                command.ExecuteNonQuery((advanced ? "EXEC sp_configure N'show advanced options', 1; RECONFIGURE WITH OVERRIDE;\r\n" : "") +
                                        "EXEC sp_configure @name, @value; RECONFIGURE WITH OVERRIDE;");
            }
        }

        /// <summary>
        /// The physical memory of the server's machine in MB.
        /// </summary>
        public int GetServerMemorySize()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                return Convert.ToInt32(command.ExecuteScalar("SELECT CAST([physical_memory_kb] / 1024 AS int) FROM sys.dm_os_sys_info"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Sets "max server memory (MB)"; with restartSQL the local service is restarted afterwards.
        /// </summary>
        public void SetSQLMemorySize(int sizeInMB, bool restartSQL)
        {
            SetConfiguration("max server memory (MB)", sizeInMB, true);
            if (restartSQL)
            {
                StopLocalSQLService();
                StartLocalSQLService();
            }
        }

        /// <summary>
        /// Applies the restricted-applications file with applications limited, as
        /// LimitSQLConnections(filename, limitSysadminLocal, true).
        /// </summary>
        public void LimitSQLConnections(string filename, bool limitSysadminLocal)
        {
            LimitSQLConnections(filename, limitSysadminLocal, true);
        }

        /// <summary>
        /// Turns the "remote access" setting on or off.
        /// </summary>
        public void SetRemoteAccess(bool enabled)
        {
            SetConfiguration("remote access", enabled ? 1 : 0, false);
        }

        /// <summary>
        /// Windows when the server accepts Windows logins only, otherwise SQL Server (mixed mode).
        /// </summary>
        public Authentication GetServerAuthenticationModeConfiguration()
        {
            return ServerProperty("IsIntegratedSecurityOnly") == "1" ? Authentication.Windows : Authentication.SQLServer;
        }

        /// <summary>
        /// The server's tempdb.
        /// </summary>
        public Database GetTempDatabase()
        {
            return GetDatabase("tempdb");
        }

        /// <summary>
        /// Writes the server's version, edition and login to the log.
        /// </summary>
        public void LogSQLEnvironment()
        {
            Sage.Diagnostics.Log.Information(string.Format(CultureInfo.InvariantCulture, "SQL Server “{0}”: {1}; login “{2}”.", this.DataSource, GetEnhancedVersionString(), CurrentLogin()));
        }

        /// <summary>
        /// A data source is well formed when it has a machine part and at most one instance part:
        /// "MACHINE", "MACHINE\INSTANCE", or with a protocol prefix and port ("tcp:HOST,PORT").
        /// </summary>
        public static bool ProperlyFormattedDataSource(string dataSource)
        {
            if (string.IsNullOrWhiteSpace(dataSource))
                return false;

            string server = dataSource.Trim();
            int colon = server.IndexOf(':');
            if (colon >= 0)
                server = server.Substring(colon + 1);

            int comma = server.IndexOf(',');
            if (comma >= 0)
            {
                if (!int.TryParse(server.Substring(comma + 1), NumberStyles.None, CultureInfo.InvariantCulture, out int port) || port < 1 || port > 65535)
                    return false;
                server = server.Substring(0, comma);
            }

            string[] parts = server.Split('\\');
            if (parts.Length > 2)
                return false;
            foreach (string part in parts)
            {
                if (part.Length == 0 || part.IndexOfAny(new[] { ' ', '/', ':', ',', ';', '\'', '"' }) >= 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Every SQL Server instance installed on this machine (running or not), as MACHINE\INSTANCE
        /// (MACHINE alone for the default instance).
        /// </summary>
        public static List<string> EnumerateLocalSQLServers()
        {
            var result = new List<string>();
            try
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey names = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
                {
                    if (names != null)
                    {
                        foreach (string instance in names.GetValueNames())
                        {
                            result.Add(instance.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase)
                                ? System.Environment.MachineName
                                : System.Environment.MachineName + "\\" + instance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            return result;
        }
    }
}
