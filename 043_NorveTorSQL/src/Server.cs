/*
 * Server wraps one SQL Server instance. The constructors turn an instance name, an authentication
 * choice and a language into a connection string. Most methods then open the master database
 * through GetMasterDatabase, run one statement and dispose the connection. Its largest job is a
 * server-wide logon trigger that admits only listed application names, hosts and logins; that list
 * moves between an XML file, the trigger's own header comment lines, and the Windows Application
 * event log where refused logons are recorded. Other methods list databases, read server
 * configuration values, and add or remove Windows Firewall rules by running netsh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using NorveTor.SQL.Exceptions;
using System.Text;
using NorveTor.SQL.ScriptDom;
using System.Security.Principal;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
namespace NorveTor.SQL
{
    public sealed partial class Server : IDisposable
    {
        // Windows Service Control Manager should not replace this constant.
        private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        /// <summary>
        /// Access-right flags and the no-change marker used with the Service Control Manager entry
        /// points declared below.
        /// </summary>
        private const uint SERVICE_QUERY_CONFIG = 0x00000001;
        private const uint SERVICE_CHANGE_CONFIG = 0x00000002;
        private const uint SC_MANAGER_ALL_ACCESS = 0x000F003F;

        #region Connection Settings
        /// <summary>
        /// Static, so one value is shared by every Server instance; it is null until assigned.
        /// </summary>
        private static ConnectionSettings connectionOverrides = null;
        #endregion

        /// <summary>
        /// P/Invoke into rpcrt4 for a sequential GUID; the int result is the RPC status code.
        /// </summary>
        [DllImport("rpcrt4.dll", EntryPoint = "UuidCreateSequential", SetLastError = true)]
        private static extern int UuidCreateSequential(out Guid guid);

        /// <summary>
        /// ChangeServiceConfig works on a handle from OpenService; SERVICE_NO_CHANGE for a numeric
        /// setting and null for a string leave that setting as it is.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ChangeServiceConfig(IntPtr hService, uint nServiceType, uint nStartType, uint nErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId, [In] char[] lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);

        /// <summary>
        /// OpenService needs a manager handle from OpenSCManager; both return IntPtr.Zero on
        /// failure, and SetLastError lets the cause be read through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        /// <summary>
        /// Releases handles returned by OpenSCManager and OpenService; a nonzero result means
        /// success.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle")]
        private static extern int CloseServiceHandle(IntPtr hSCObject);

        #region Constructors
        /// <summary>
        /// Uses Windows authentication with no user name and the client default language.
        /// </summary>
        public Server(string instanceName) : this(instanceName, Authentication.Windows, null, null, Language.ClientDefault, false) { }

        public Server(string instanceName, Language language) : this(instanceName, Authentication.Windows, null, null, language, false) { }

        /// <summary>
        /// SQL authentication: the user name and password are written into the connection string.
        /// </summary>
        public Server(string instanceName, string userName, string password) : this(instanceName, Authentication.Sql, userName, password, Language.ClientDefault, false) { }

        public Server(string instanceName, string userName, string password, Language language) : this(instanceName, Authentication.Sql, userName, password, language, false) { }
        /// <summary>
        /// Set from the constructor's last parameter; empty when it is not supplied.
        /// </summary>
        public string ImpersonatedSQLUser { get; set; } = string.Empty;

        List<string> DBCCErrors = new List<string>();

        /// <summary>
        /// Connection string under construction; the constructor fills its data source, security,
        /// credentials and language before the default and override steps run.
        /// </summary>
        private readonly SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();

        private List<Database> _databases = new List<Database>();

        /// <summary>
        /// Only Authentication.Windows yields integrated security; every other value stores
        /// userName and password in the builder. With Windows authentication and blockImpersonation
        /// set, a non-empty userName that differs, ignoring case, from the current Windows account
        /// name throws NotImplementedException; an empty userName passes.
        /// </summary>
        public Server(string server, Authentication authentication, string userName, string password, Language language, bool blockImpersonation = false, string impersonatedSQLUser = "")
        {
            // The builder keeps the full string with any protocol prefix, while DataSource below
            // receives the name without it.
            this.csb.DataSource = server;
            // The first Protocol member whose SQLString() plus ':' starts the name wins; for a
            // member whose SQLString() is "np", "np:HOST\INST" sets protocol to it and leaves
            // "HOST\INST". When nothing matches, protocol keeps its default.
            foreach (Protocol p in Enum.GetValues(typeof(Protocol)))
            {
                if (server.StartsWith(p.SQLString() + ":"))
                {
                    server = server.Substring(p.SQLString().Length + 1);
                    this.protocol = p;
                    break;
                }
            }
            this.DataSource = server;
            this.UserName = userName;
            this.csb.IntegratedSecurity = (authentication == Authentication.Windows);

            if (!this.csb.IntegratedSecurity)
            {
                this.csb.UserID = userName;
                this.csb.Password = password;
                this.Password = password;
            }
            else if (blockImpersonation)
            {
                if (!string.IsNullOrEmpty(userName) && !userName.Equals(WindowsIdentity.GetCurrent().Name, StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotImplementedException("NorveTor.SQL library does not support impersonation.");
                }
            }
            // ClientDefault leaves CurrentLanguage unset in the connection string.
            if (language != Language.ClientDefault)
            {
                this.csb.CurrentLanguage = language.SQLString();
            }
            this.ImpersonatedSQLUser = impersonatedSQLUser;
            this.ApplyDefaultConnectionProperties();

            //call this last so that it overrides the defaults
            this.OverrideConnectionProperties();
        }


        #endregion

        /// <summary>
        /// Returns true only when a connection to master opens without an exception; any failure is
        /// logged and reported as false rather than thrown.
        /// </summary>
        public bool IsValidLogin()
        {
            bool isValidLogin = false;
            try
            {
                using (Database d = this.GetMasterDatabase())
                {
                    using (Connection c = d.CreateConnection())
                    {
                        isValidLogin = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            return isValidLogin;
        }

        #region User Control SQL Server Permissions

        /// <summary>
        /// True when the logon trigger created by LimitSQLConnections exists; the query casts to
        /// bit so the scalar unboxes to bool.
        /// </summary>
        public bool IsAccessRestricted()
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        return (bool)cmd.ExecuteScalar(
@"IF (EXISTS(SELECT * FROM sys.server_triggers WHERE name = N'SageApplicationsOnly')) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)");
                    }
                }
            }
        }
        /// <summary>
        /// The login name goes through EscapeBrackets before it is placed between square brackets
        /// in ALTER LOGIN.
        /// </summary>
        public void EnableLogin(string login)
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        cmd.ExecuteNonQuery(@"ALTER LOGIN [" + login.EscapeBrackets() + "] ENABLE;");
                    }
                }
            }
        }
        /// <summary>
        /// Counterpart of EnableLogin with the same bracket handling.
        /// </summary>
        public void DisableLogin(string login)
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        cmd.ExecuteNonQuery(@"ALTER LOGIN [" + login.EscapeBrackets() + "] DISABLE;");
                    }
                }
            }
        }
        /// <summary>
        /// Looks for the exact sysadmin host-comparison text that LimitSQLConnections writes when
        /// limitSysAdminLocal is true. The definition is read only once the trigger is known to
        /// exist, and a missing trigger yields false.
        /// </summary>
        public bool IsSysAdminLimitedToLocalMachine()
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        if ((bool)cmd.ExecuteScalar(
@"IF (EXISTS(SELECT * FROM sys.server_triggers WHERE name = N'SageApplicationsOnly')) SELECT CAST(1 as bit) ELSE SELECT CAST(0 as bit)"))
                        {
                            // parent_class 100 selects server-level triggers; the text comes from
                            // server_sql_modules.
                            string definition = (string)cmd.ExecuteScalar(
@"
SELECT
ssmod.definition AS [Definition]
FROM
master.sys.server_triggers AS tr
LEFT OUTER JOIN master.sys.server_assembly_modules AS mod ON mod.object_id = tr.object_id
LEFT OUTER JOIN master.sys.server_sql_modules AS ssmod ON ssmod.object_id = tr.object_id
WHERE
(tr.parent_class = 100)and(tr.name=N'SageApplicationsOnly')
"
);
                            // This text must match the sysadmin block in LimitSQLConnections
                            // character for character, or a restricted server reports false.
                            return definition.Contains(@"(@HostName = CAST(SERVERPROPERTY('MACHINENAME') AS nvarchar(max)))");
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Drops the logon trigger if present, then calls FlipSetting on the shared setting keyed
        /// by DataSource plus a suffix when it is set; LimitSQLConnections sets the same key after
        /// creating the trigger.
        /// </summary>
        public void RemoveConnectionLimits()
        {
            using (Database d = this.GetMasterDatabase())
            {
                d.ExecuteNonQuery(
@"
IF (EXISTS(SELECT * FROM sys.server_triggers WHERE name = N'SageApplicationsOnly'))
    DROP TRIGGER [SageApplicationsOnly] ON ALL SERVER;");
                if (Sage.Settings.Shared.IsSet(this.DataSource + "-SageOnlyAppsEnabled"))
                {
                    Sage.Settings.Shared.FlipSetting(this.DataSource + "-SageOnlyAppsEnabled");
                }
            }
        }

        /// <summary>
        /// Each *.xml file holds bare Application elements, which are wrapped in an
        /// ArrayOfApplication root before deserializing; a file that fails to read or parse is
        /// logged and skipped.
        /// </summary>
        public static List<Application> ReadRestrictedApplicationsFromRegisterApplcationsDirectory(string directoryName)
        {
            List<Application> rv = new List<Application>();
            List<Application> allowed = new List<Application>();
            foreach (string filename in Directory.GetFiles(directoryName, "*.xml"))
            {
                try
                {
                    string outer = @"<?xml version=""1.0"" encoding=""utf - 16""?> <ArrayOfApplication> " + File.ReadAllText(filename) + " </ArrayOfApplication>";
                    List<Application> parsed = Application.Deserialize(outer);
                    rv.AddRange(parsed);
                    foreach (var app in parsed)
                    {
                        // Entries count only when AppName, with every '%' removed, has at least 8
                        // characters: 'Reports%' becomes 'Reports' (7) and is dropped, while
                        // 'Field Reports' (13) is kept.
                        if (app.AppName.Replace("%","").Length >= 8) allowed.Add(app);
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }
            return allowed;
        }
        /// <summary>
        /// Creates the folder if needed. When the file is missing, it seeds a fixed default list of
        /// 12 applications, writes it and returns it; otherwise it reads the file as UTF-16,
        /// matching the encoding WriteRestrictedApplciationToXMLFile uses.
        /// </summary>
        public static List<Application> ReadRestrictedApplicationsFromXMLFile(string filename)
        {
            if (!Directory.Exists(Path.GetDirectoryName(filename))) Directory.CreateDirectory(Path.GetDirectoryName(filename));
            if (!File.Exists(filename))
            {
                List<Application> rv = new List<Server.Application>();
                if (rv.Count == 0)
                {
                    rv.Add(Application.RalviZoServerApplications);
                    rv.Add(Application.RalviZoClientApplication);
                    rv.Add(Application.SageEstimating);
                    rv.Add(Application.MicrosoftSQLServerManagementStudioApplications);
                    rv.Add(Application.MicrosoftSQLServerProfiler);
                    rv.Add(Application.MicrosoftSQLServerReportingServices);
                    rv.Add(Application.MicrosoftOffice2016);
                    rv.Add(Application.MicrosoftOffice2013);
                    rv.Add(Application.MicrosoftOffice2010);
                    rv.Add(Application.MicrosoftOffice2007);
                    rv.Add(Application.MicrosoftOffice2003);
                    rv.Add(Application.CrystalReports);
                    WriteRestrictedApplciationToXMLFile(filename, rv);
                }
                return rv;
            }

            return Application.Deserialize(File.ReadAllText(filename, Encoding.Unicode));
        }
        /// <summary>
        /// Serializes the list, then reshapes the text with plain string replacements: the
        /// namespace-bearing root tag becomes a bare root followed by an explanatory XML comment,
        /// and tags are split onto indented lines. The replacements match the serializer's exact
        /// output, so a root tag in any other form leaves the header comment out.
        /// </summary>
        public static void WriteRestrictedApplciationToXMLFile(string filename, List<Application> apps)
        {
            string o = Application.Serialize(apps);
            o = o.Replace(@"<ArrayOfApplication xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">", @"
<ArrayOfApplication>
<!--
Edit this file to allow applications to connect to this SQL Server Instance.

After an application has failed to connect, check the EventLog on the SQL Server to determine the name of the application.

An example from the event log (Event ID 17063):
Error: 50000 Severity: 20 State: 1 SAGE ERROR 50004: The application 'Microsoft Office 2010' is not allowed to connect to this server.

The XML format is as follows (minus the comments after each line):
            <Application>
                <Allowed>true</Allowed> Is the application allowed to connect?
                <SysAdminOnly>true</SysAdminOnly> Can the application only be run by SysAdmins?
                <FormalName>Crystal Reports</FormalName> The name displayed in the Database Administration UI.
                <AppName>Crystal Reports</AppName> The ApplicationName set by the application in the SQL connection string. An exact match since no SQL LIKE wild-card characters are included.
                <AllowedHosts>'BobsLaptop','JoesDesktop'</AllowedHost> a single-quoted, comma-separated list of computer names that can connect using this application
                <AllowedLogins>'Joe','ACME\MarySmith'</AllowedLogins> a single-quoted, comma-separated list of SQL logins that are allowed to connect using this application
            </Application>

            <Application>
                <Allowed>true</Allowed> Is the application allowed to connect?
                <SysAdminOnly>false</SysAdminOnly> Can the application only be run by SysAdmins?
                <FormalName>Microsoft® Office (any version)</FormalName> The name displayed in the Database Administration UI.
                <AppName>Microsoft Office%</AppName> The ApplicationName set by the application in the SQL connection string. Percent allows any version of office.
                <AllowedHosts>'MarysDesktop','AcmeServer'</AllowedHost> a single-quoted, comma-separated list of computer names that can connect using this application
                <AllowedLogins>'Joe','ACME\MarySmith'</AllowedLogins> a single-quoted, comma-separated list of SQL logins that are allowed to connect using this application
            </Application>


%LOCALHOST% can be used to generically specify the local machine in <AllowedHosts>
%INSTANCE% can be used to generically specifiy the current SQL Server Instance name in <AllowedLogins>

-->");
            // Puts every adjacent tag pair on separate lines with 16-space indentation; the next
            // two replacements pull Application open and close tags back to 12 spaces.
            o = o.Replace(@"><", @">
                <");
            o = o.Replace(@"
                <Application>", @"
            <Application>");
            o = o.Replace(@"
                </Application>", @"
            </Application>");
            o = o.Replace(@"><Application>", @">
<Application>");
            o = o.Replace(@"                </ArrayOfApplication>", @"
</ArrayOfApplication>");
            // Empty values are written as open and close tag pairs instead of self-closing tags,
            // which leaves room to type hosts or logins by hand.
            o = o.Replace(@"<AllowedLogins />", @"<AllowedLogins></AllowedLogins>");
            o = o.Replace(@"<AllowedHosts />", @"<AllowedHosts></AllowedHosts>");
            File.WriteAllText(filename, o, Encoding.Unicode);
        }

        /// <summary>
        /// Rebuilds the application list from the header comment lines that LimitSQLConnections
        /// places before CREATE TRIGGER; the result is empty when the trigger or its definition is
        /// absent.
        /// </summary>
        public List<Application> GetRestrictedApplicationsFromTriggerDefinition()
        {
            List<Application> rv = new List<Application>();
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        string definition = (string)cmd.ExecuteScalar(
    @"
SELECT
ssmod.definition AS [Definition]
FROM
master.sys.server_triggers AS tr
LEFT OUTER JOIN master.sys.server_assembly_modules AS mod ON mod.object_id = tr.object_id
LEFT OUTER JOIN master.sys.server_sql_modules AS ssmod ON ssmod.object_id = tr.object_id
WHERE
(tr.parent_class = 100)and(tr.name=N'SageApplicationsOnly')
");
                        if (!string.IsNullOrEmpty(definition))
                        {
                            // Lines are split on Environment.NewLine, the separator the writer
                            // appends. Parsing stops at the first line not starting with '--', so
                            // only the leading block counts.
                            string[] lines = definition.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                            foreach (string line in lines)
                            {
                                if (line.StartsWith("--"))
                                {
                                    // Fields are split on the subscript-minus character '₋' and a
                                    // line needs exactly six, so a value that itself contains '₋'
                                    // changes the count and that entry is skipped. Example:
                                    // '--Allow₋Field Reports₋Field Reports%₋Everyone₋₋' gives
                                    // Allowed true, AppName 'Field Reports%', SysAdminOnly false
                                    // and empty logins and hosts.
                                    var parms = line.Split(new char[] { '₋' });
                                    if (parms.Length == 6)
                                    {
                                        Application app = new Application();
                                        app.Allowed = parms[0] == "--Allow";
                                        app.FormalName = parms[1];
                                        app.AppName = parms[2];
                                        app.SysAdminOnly = parms[3] == "AdminOnly";
                                        app.AllowedLogins = parms[4];
                                        app.AllowedHosts = parms[5];
                                        rv.Add(app);
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Snapshots the entries already stored in the trigger, then applies the file's list with
        /// sysadmins always allowed. On any failure the file is deleted and rebuilt from the
        /// defaults when the trigger held no entries, or from the trigger's entries otherwise, and
        /// that list is applied instead. An exception in this second attempt propagates.
        /// </summary>
        public void LimitSQLConnections(string filename, bool limitSysadminLocal, bool limitApplications)
        {
            List<Application> existingApps = new List<Server.Application>();
            try
            {
                existingApps = this.GetRestrictedApplicationsFromTriggerDefinition();
                List<Application> apps = Server.ReadRestrictedApplicationsFromXMLFile(filename);
                this.LimitSQLConnections(apps, true, limitSysadminLocal, limitApplications);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                File.Delete(filename);
                if (existingApps.Count == 0)
                {
                    // The file was just deleted, so this read writes and returns the default list.
                    existingApps = Server.ReadRestrictedApplicationsFromXMLFile(filename);
                }
                else
                {
                    Server.WriteRestrictedApplciationToXMLFile(filename, existingApps);
                }
                this.LimitSQLConnections(existingApps, true, limitSysadminLocal, limitApplications);
            }
        }

        /// <summary>
        /// Replaces the server-wide logon trigger. Its text starts with one '--' header line per
        /// application, which GetRestrictedApplicationsFromTriggerDefinition reads back, followed
        /// by the body. In the body the login sa always passes, then the sysadmin rules run, then
        /// one check per allowed application. A logon that reaches the end raises a severity 20
        /// error WITH LOG and rolls back, which refuses the connection.
        /// </summary>
        public void LimitSQLConnections(List<Application> applications, bool alwaysAllowSysAdmins, bool limitSysAdminLocal, bool limitApplications)
        {
            using (Database d = this.GetMasterDatabase())
            {
                // The old trigger is dropped first because CREATE TRIGGER fails while a trigger of
                // the same name exists.
                d.ExecuteNonQuery(
@"
IF (EXISTS(SELECT * FROM sys.server_triggers WHERE name = N'SageApplicationsOnly'))
    DROP TRIGGER [SageApplicationsOnly] ON ALL SERVER;");
                string sql = "";
                foreach (Application app in applications)
                {
                    // SingleLine keeps each field on its own header line, so the reader's line
                    // split and six-field check still work.
                    sql += string.Format("--{0}₋{1}₋{2}₋{3}₋{4}₋{5}{6}", 
                        app.Allowed ? "Allow" : "Deny",
                        SingleLine(app.FormalName),
                        SingleLine(app.AppName),
                        app.SysAdminOnly ? "AdminOnly" : "Everyone",
                        SingleLine(app.AllowedLogins),
                        SingleLine(app.AllowedHosts),
                        Environment.NewLine);
                }
                // HOST_NAME() is cut at the first '¦', so 'PC01¦abc' is compared as 'PC01'.
                sql += @"
CREATE TRIGGER [SageApplicationsOnly] ON ALL SERVER FOR LOGON
AS
BEGIN
	IF (ORIGINAL_LOGIN() = N'sa') RETURN; -- sa can always connect
    IF (SUSER_SNAME() = N'sa') RETURN; -- sa can always connect

    DECLARE @msg nvarchar(max) = N'';
	DECLARE @AppName sysname = APP_NAME();
	DECLARE @HostName sysname = HOST_NAME();
	DECLARE @pos int = CHARINDEX(N'¦',@HostName,1)
    DECLARE @Login sysname = SUSER_SNAME()
	IF (@pos > 0)
		SET @HostName = LEFT(@HostName, @pos-1)

";
                // With limitSysAdminLocal, a sysadmin on the server machine returns at once unless
                // the app name matches the Management Studio pattern, in which case it goes on to
                // the application checks; a sysadmin from any other host is refused with error
                // 50006. Without it, sysadmins return unless they use that pattern.
                if (alwaysAllowSysAdmins)
                {
                    if (limitSysAdminLocal)
                    {
                        sql += @"
	IF (EXISTS(
		SELECT * FROM sys.server_principals [logins]
		JOIN sys.server_role_members ON sys.server_role_members.member_principal_id = [logins].[principal_id]
		JOIN sys.server_principals [roles] ON [roles].[principal_id] = sys.server_role_members.role_principal_id
		WHERE [logins].[name] = SUSER_SNAME() AND [roles].[name] = N'sysadmin'
	    ))
        BEGIN
            IF (@HostName = CAST(SERVERPROPERTY('MACHINENAME') AS nvarchar(max)))  -- sysadmins can only connect from the local machine
            BEGIN
                IF (@AppName NOT LIKE 'Microsoft SQL Server Management Studio%')
                    RETURN;
            END
            ELSE
            BEGIN
	            SET @msg = N'SAGE ERROR 50006: Members of the sysadmin server role can only connect to this server from the server machine.'
	            RAISERROR (@msg, 20, 1) WITH LOG;
	            ROLLBACK;
            END
        END;
";
                    }
                    else
                    {
                        sql += @"
	IF (EXISTS(
		SELECT * FROM sys.server_principals [logins]
		JOIN sys.server_role_members ON sys.server_role_members.member_principal_id = [logins].[principal_id]
		JOIN sys.server_principals [roles] ON [roles].[principal_id] = sys.server_role_members.role_principal_id
		WHERE [logins].[name] = SUSER_SNAME() AND [roles].[name] = N'sysadmin'
	    )) AND (@AppName NOT LIKE 'Microsoft SQL Server Management Studio%') RETURN; -- sysadmins can always connect";
                    }
                }
                // With limitApplications false the body ends after the sa and sysadmin checks, so
                // every other logon is accepted.
                if (!limitApplications)
                {
                    sql += @"

    RETURN;
END";
                }
                else
                {
                    // Entries with Allowed false emit nothing and so reach the refusal at the end.
                    // For an allowed entry each IF governs the next statement, so the nested IFs
                    // act as an AND ending in RETURN. Example: AppName 'Reports%' with
                    // AllowedHosts "'PC1'" yields IF (@AppName LIKE N'Reports%') IF (@HostName IN
                    // (N'PC1')) RETURN;
                    foreach (Application app in applications)
                    {
                        if (app.Allowed)
                        {
                            // AppName goes through EscapeQuotes and stays a LIKE pattern, so '%'
                            // and '_' act as wildcards. The trailing '--' comment uses SingleLine
                            // so FormalName cannot spill onto a line of code.
                            sql += @"
    IF (@AppName LIKE N'" + app.AppName.EscapeQuotes() + @"') -- " + SingleLine(app.FormalName);
                            if (app.SysAdminOnly)
                            {
                                sql += @"
	    IF (EXISTS(
		    SELECT * FROM sys.server_principals [logins]
		    JOIN sys.server_role_members ON sys.server_role_members.member_principal_id = [logins].[principal_id]
		    JOIN sys.server_principals [roles] ON [roles].[principal_id] = sys.server_role_members.role_principal_id
		    WHERE [logins].[name] = SUSER_SNAME() AND [roles].[name] = N'sysadmin'
	        )) -- only sysadmins can use this application";
                            }
                            if (!string.IsNullOrEmpty(app.AllowedLogins))
                            {
                                // %INSTANCE% becomes this server's InstanceName, and the list is
                                // compared with ORIGINAL_LOGIN(), the login as it was before any
                                // impersonation.
                                sql += @"
        IF (ORIGINAL_LOGIN() IN (" + QuoteNameList(app.AllowedLogins.Replace("%INSTANCE%", this.InstanceName)) + @")) -- only these logins can use this application";
                            }
                            if (!string.IsNullOrEmpty(app.AllowedHosts))
                            {
                                // %LOCALHOST% becomes Environment.MachineName, the machine running
                                // this code, and the list is compared with the trimmed host name.
                                sql += @"
        IF (@HostName IN (" + QuoteNameList(app.AllowedHosts.Replace("%LOCALHOST%", Environment.MachineName)) + @")) -- only these computers can use this application";
                            }
                            sql += @"
        RETURN;";
                        }
                    }
                    // ReadDeniedApplicationsFromEventLog matches this message text; WITH LOG
                    // writes it to the server error log and the Windows Application event log.
                    sql += @"

	SET @msg = N'SAGE ERROR 50004: The application ''' + @AppName + N''' is not allowed to connect to this server. Host: ' + @HostName + N'   User: ' + @Login
	RAISERROR (@msg, 20, 1) WITH LOG;
	ROLLBACK;
END";
                }
                d.ExecuteNonQuery(sql);
                // Records under the key that RemoveConnectionLimits flips that restrictions are
                // on.
                Sage.Settings.Shared.SetSetting(this.DataSource + "-SageOnlyAppsEnabled", "");
            }
        }

        /// <summary>
        /// Replaces CR and LF with spaces so a value fits on one line; null passes through
        /// unchanged.
        /// </summary>
        private static string SingleLine(string text)
        {
            return text == null ? text : text.Replace("\r", " ").Replace("\n", " ");
        }

        /// <summary>
        /// Turns a comma-separated list into N'...' literals for an IN clause. An item may be
        /// single-quoted, with '' for an embedded quote and an optional N prefix, or bare, in which
        /// case the text up to the next comma is trimmed. Commas and whitespace between items are
        /// skipped. Example: "'Joe', N'O''Neil' ,Bob" gives N'Joe',N'O''Neil',N'Bob'.
        /// </summary>
        private static string QuoteNameList(string list)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < list.Length)
            {
                char ch = list[i];
                if (ch == ',' || char.IsWhiteSpace(ch))
                {
                    i++;
                    continue;
                }
                // An 'N' directly followed by a quote is the Unicode prefix and is skipped;
                // 'Nancy' stays a bare item.
                if ((ch == 'N' || ch == 'n') && i + 1 < list.Length && list[i + 1] == '\'')
                {
                    i++;
                    ch = list[i];
                }
                string item;
                if (ch == '\'')
                {
                    StringBuilder quoted = new StringBuilder();
                    i++;
                    while (i < list.Length)
                    {
                        // Inside a quoted item, doubled quotes collapse to one and a single quote
                        // closes it; a quote that is never closed takes the rest of the string.
                        if (list[i] == '\'')
                        {
                            if (i + 1 < list.Length && list[i + 1] == '\'')
                            {
                                quoted.Append('\'');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        quoted.Append(list[i]);
                        i++;
                    }
                    item = quoted.ToString();
                }
                else
                {
                    int start = i;
                    while (i < list.Length && list[i] != ',')
                    {
                        i++;
                    }
                    item = list.Substring(start, i - start).Trim();
                }
                if (sb.Length > 0) sb.Append(',');
                // Every item is quoted again with its quotes doubled, so the output does not
                // depend on how the input was quoted.
                sb.Append("N'").Append(item.Replace("'", "''")).Append('\'');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Scans the Windows Application event log for refusal messages raised by the logon
        /// trigger. It keeps the latest time each application name was refused and returns the
        /// entries keyed and sorted by that time.
        /// </summary>
        public static SortedDictionary<DateTime, string> ReadDeniedApplicationsFromEventLog()
        {
            SortedDictionary<string, DateTime> sortedByName = new SortedDictionary<string, DateTime>();

            using (var log = new EventLog("Application"))
            {
                foreach (EventLogEntry entry in log.Entries)
                {
                    if (entry.Message.StartsWith("Error: 50000 Severity: 20 State: 1 SAGE ERROR 50004:"))
                    {
                        try
                        {
                            DateTime dt = entry.TimeWritten;
                            // The name is the text between the first and last single quote, so
                            // "...50004: The application 'Reports' is not allowed..." gives
                            // Reports. A message without quotes throws here and is logged and
                            // skipped.
                            string name = entry.Message.Substring(entry.Message.IndexOf('\'')+1, entry.Message.LastIndexOf('\'') - entry.Message.IndexOf('\'')-1);
                            if (sortedByName.ContainsKey(name))
                            {
                                if (dt > sortedByName[name])
                                {
                                    sortedByName[name] = dt;
                                }
                            }
                            else
                            {
                                sortedByName.Add(name, dt);
                            }
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }
                }
            }

            // Inverting to a time-to-name map sorts by time; when two names share a TimeWritten,
            // only the one later in name order is kept.
            SortedDictionary<DateTime, string> rv = new SortedDictionary<DateTime, string>();
            foreach (var kvp in sortedByName)
            {
                rv[kvp.Value] = kvp.Key;
            }
            return rv;
        }
        #endregion

        #region Server Methods
        //changes protocol, eg. "np:"
        public Protocol protocol { get; set; }
        /// <summary>
        /// Lists every database name in order. Only the library's SQLException is caught and
        /// logged, which leaves a partial or empty list; other exceptions propagate.
        /// </summary>
        public List<string> EnumerateDatabases()
        {
            List<string> databaseNames = new List<string>();

            using (Database d = this.GetMasterDatabase())
            {
                try
                {
                    using (Connection c = d.CreateConnection())
                    {
                        using (Command cmd = c.CreateCommand())
                        {
                            using (Reader r = cmd.ExecuteQuery("SELECT [name] FROM [sys].[databases] ORDER BY [name]"))
                            {
                                if (r.HasRows)
                                {
                                    while (r.Read())
                                    {
                                        databaseNames.Add(r.GetString(0));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }
            return databaseNames;
        }
        /// <summary>
        /// Like EnumerateNonSystemDatabases, but it also requires HAS_DBACCESS(name) = 1 for the
        /// current login and leaves out one more named database.
        /// </summary>
        public List<string> EnumerateNonSystemDatabasesForCurrentLogin()
        {
            List<string> databaseNames = new List<string>();

            using (Database d = this.GetMasterDatabase())
            {
                try
                {
                    using (Connection c = d.CreateConnection())
                    {
                        using (Command cmd = c.CreateCommand())
                        {
                            using (Reader r = cmd.ExecuteQuery(
@"
SELECT
    [name]
FROM [sys].[databases]
WHERE
    HAS_DBACCESS(name) = 1
    AND [name] NOT IN (N'master', N'tempdb', N'msdb', N'model', N'SageApplicationTelemetry') 
    AND [name] NOT LIKE N'ReportServer%'
ORDER BY [name]
"))
                            {
                                if (r.HasRows)
                                {
                                    while (r.Read())
                                    {
                                        databaseNames.Add(r.GetString(0));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }
            return databaseNames;
        }
        /// <summary>
        /// Leaves out master, tempdb, msdb, model and any name beginning with ReportServer;
        /// SQLException handling matches EnumerateDatabases.
        /// </summary>
        public List<string> EnumerateNonSystemDatabases()
        {
            List<string> databaseNames = new List<string>();

            using (Database d = this.GetMasterDatabase())
            {
                try
                {
                    using (Connection c = d.CreateConnection())
                    {
                        using (Command cmd = c.CreateCommand())
                        {
                            using (Reader r = cmd.ExecuteQuery(
@"
SELECT
    [name]
FROM [sys].[databases]
WHERE
    [name] NOT IN (N'master', N'tempdb', N'msdb', N'model') 
    AND [name] NOT LIKE N'ReportServer%'
ORDER BY [name]
"))
                            {
                                if (r.HasRows)
                                {
                                    while (r.Read())
                                    {
                                        databaseNames.Add(r.GetString(0));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }
            return databaseNames;
        }

        /// <summary>
        /// xp_instance_regread maps the generic MSSQLServer registry path to this instance's own
        /// key, so the result is the instance's binn folder, which the firewall methods join with
        /// sqlservr.exe.
        /// </summary>
        private string GetSQLBinnRoot()
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        return (string)cmd.ExecuteScalar(
@"DECLARE @SQLBinnRoot nvarchar(512); EXEC [master].[dbo].[xp_instance_regread] N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\Setup', N'SQLBinRoot', @SQLBinnRoot OUTPUT; SELECT @SQLBinnRoot [SQLBinnRoot]");

                    }
                }
            }
        }
        /// <summary>
        /// Runs netsh to show the named rule, and a zero exit code counts as the rule existing.
        /// When server is given, the verbose output, compared in upper case, must also contain that
        /// server's sqlservr.exe path, so a rule with the same name for another executable is not
        /// accepted.
        /// </summary>
        private bool HasFirewallException(string name, Server server = null)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "netsh.exe";
            startInfo.Arguments = string.Format("advfirewall firewall show rule name=\"{0}\" verbose", name);
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            using (Process process = Process.Start(startInfo))
            {
                // Standard output is read to the end before WaitForExit so the child cannot block
                // on a full output pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                int exitCode = process.ExitCode;

                if (server != null)
                {
                    string path = Path.Combine(server.GetSQLBinnRoot(), "sqlservr.exe").ToUpperInvariant();
                    return (exitCode == 0 && output.ToUpperInvariant().Contains(path));
                }
                else
                {
                    return exitCode == 0;
                }
            }
        }
        /// <summary>
        /// Deletes the per-instance rule and the browser rule, each only when HasFirewallException
        /// reports it, without checking the program path.
        /// </summary>
        public void DeleteFirewallExceptionsForSQLServer()
        {
            string instance = this.InstanceName;

            if (this.HasFirewallException(string.Format("Sage 100 Contractor SQL - {0}", instance)))
            {
                string path = Path.Combine(this.GetSQLBinnRoot(), "sqlservr.exe");

                ProcessStartInfo startInfo1 = new ProcessStartInfo();
                startInfo1.FileName = "netsh.exe";
                startInfo1.Arguments = string.Format(@"advfirewall firewall delete rule name=""Sage 100 Contractor SQL - {0}""", instance);
                startInfo1.WindowStyle = ProcessWindowStyle.Hidden;

                using (Process process = Process.Start(startInfo1))
                {
                    process.WaitForExit();
                }
            }

            if (this.HasFirewallException("Sage 100 Contractor SQL Server Browser"))
            {
                string path = Server.GetServiceExecutable("SQLBrowser")?.Trim(new char[] { '"' });

                ProcessStartInfo startInfo2 = new ProcessStartInfo();
                startInfo2.FileName = "netsh.exe";
                startInfo2.Arguments = string.Format(@"advfirewall firewall delete rule name=""Sage 100 Contractor SQL Server Browser""");
                startInfo2.WindowStyle = ProcessWindowStyle.Hidden;

                using (Process process = Process.Start(startInfo2))
                {
                    process.WaitForExit();
                }
            }
        }
        /// <summary>
        /// True only when both rules exist; server, when given, tightens only the per-instance
        /// check.
        /// </summary>
        public bool HasFirewallExceptions(Server server = null)
        {
            return HasFirewallException(string.Format("Sage 100 Contractor SQL - {0}", this.InstanceName), server) && HasFirewallException("Sage 100 Contractor SQL Server Browser");
        }
        /// <summary>
        /// Adds an inbound allow rule for this instance's sqlservr.exe and one for the SQL Browser
        /// executable, each only when no rule of that name exists yet.
        /// </summary>
        public void CreateFirewallExceptionsForSQLServer()
        {
            string instance = this.InstanceName;

            if (!this.HasFirewallException(string.Format("Sage 100 Contractor SQL - {0}", instance)))
            {
                string path = Path.Combine(this.GetSQLBinnRoot(), "sqlservr.exe");

                ProcessStartInfo startInfo1 = new ProcessStartInfo();
                startInfo1.FileName = "netsh.exe";
                startInfo1.Arguments = string.Format(@"advfirewall firewall add rule name=""Sage 100 Contractor SQL - {0}"" dir=in action=allow program=""{1}"" enable=yes", instance, path);
                startInfo1.WindowStyle = ProcessWindowStyle.Hidden;

                using (Process process = Process.Start(startInfo1))
                {
                    process.WaitForExit();
                }
            }

            if (!this.HasFirewallException("Sage 100 Contractor SQL Server Browser"))
            {
                // ImagePath may be quoted, so the quotes are trimmed before the path is put into
                // the netsh argument. Without the Browser installed there is no program to allow.
                string path = Server.GetServiceExecutable("SQLBrowser")?.Trim(new char[] { '"' });
                if (path == null)
                    return;

                ProcessStartInfo startInfo2 = new ProcessStartInfo();
                startInfo2.FileName = "netsh.exe";
                startInfo2.Arguments = string.Format(@"advfirewall firewall add rule name=""Sage 100 Contractor SQL Server Browser"" dir=in action=allow program=""{0}"" enable=yes", path);
                startInfo2.WindowStyle = ProcessWindowStyle.Hidden;

                using (Process process = Process.Start(startInfo2))
                {
                    process.WaitForExit();
                }
            }

        }

        /// <summary>
        /// Reads the ImagePath value under the service's registry key. A missing key or value makes
        /// the call throw, which is logged and turned into null.
        /// </summary>
        public static string GetServiceExecutable(string serviceName)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\services\{0}", serviceName)))
                {
                    return key.GetValue("ImagePath").ToString();
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// Reads the 'max server memory (MB)' setting, so the result is in megabytes.
        /// </summary>
        public int GetSQLMemorySize()
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        return (int)cmd.ExecuteScalar(@"SELECT [value] FROM sys.configurations WHERE [Name] = N'max server memory (MB)'");
                    }
                }
            }
        }
        /// <summary>
        /// True when the 'remote access' configuration value is 1.
        /// </summary>
        public bool GetRemoteAccess()
        {
            using (Database d = this.GetMasterDatabase())
            {
                using (Connection c = d.CreateConnection())
                {
                    using (Command cmd = c.CreateCommand())
                    {
                        return (int)cmd.ExecuteScalar(@"SELECT [value] FROM sys.configurations WHERE [Name] = N'remote access'") == 1;
                    }
                }
            }
        }
        #endregion
    }
}
