using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NorveTor.SQL
{
    /// <summary>
    /// Connection-string building, database access and the nested types that the other parts of
    /// Server use.
    /// </summary>
    public sealed partial class Server : IDisposable
    {
        /// <summary>
        /// How the server checks who connects.
        /// </summary>
        public enum Authentication
        {
            Windows,
            Sql,
            integrated = Windows,
            SQL = Sql,
            SQLServer = Sql,
            Server = Sql,
            SqlServerAuthentication = Sql,
        }

        #region Connection string

        /// <summary>
        /// The data source as given, less any protocol prefix ("tcp:", "np:", ...).
        /// </summary>
        public string DataSource { get; private set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        /// <summary>
        /// The connection-string builder every Database of this server copies.
        /// </summary>
        public SqlConnectionStringBuilder Csb
        {
            get { return this.csb; }
        }

        /// <summary>
        /// Settings every connection starts from: the data source goes out with its protocol
        /// prefix (TCP unless the name gave another), connection pooling on, the default
        /// timeout of 15 seconds, and multiple active result sets, since callers run further
        /// commands on a connection while a Reader of it is still open.
        /// </summary>
        public void ApplyDefaultConnectionProperties()
        {
            this.csb.DataSource = this.protocol.SQLString() + ":" + this.DataSource;
            this.csb.Pooling = true;
            this.csb.ConnectTimeout = 15;
            this.csb.MultipleActiveResultSets = true;
        }

        /// <summary>
        /// Applies the connection overrides: those set by SetConnectionOverrides, else the ones in
        /// this instance's override file when there is one. Only transport options are taken over;
        /// the server name is replaced only when the overrides name one.
        /// </summary>
        public void OverrideConnectionProperties()
        {
            ConnectionSettings overrides = connectionOverrides;
            if (overrides == null)
            {
                string fileName = GetConnectionSettingsOverrideFileName();
                if (File.Exists(fileName))
                {
                    string text = File.ReadAllText(fileName);
                    if (text.Length > 0)
                        overrides = ConnectionSettings.Deserialize(text);
                }
            }
            if (overrides == null)
                return;

            this.csb.AsynchronousProcessing = overrides.AsynchronousProcessing;
            if (overrides.ConnectTimeout > 0)
                this.csb.ConnectTimeout = overrides.ConnectTimeout;
            if (!string.IsNullOrEmpty(overrides.CurrentLanguage))
                this.csb.CurrentLanguage = overrides.CurrentLanguage;
            if (!string.IsNullOrEmpty(overrides.DataSource))
                this.csb.DataSource = (string.IsNullOrEmpty(overrides.Protocol) ? string.Empty : overrides.Protocol + ":") + overrides.DataSource;
            else if (!string.IsNullOrEmpty(overrides.Protocol))
                this.csb.DataSource = overrides.Protocol + ":" + this.DataSource;
            this.csb.Encrypt = overrides.Encrypt;
            if (!string.IsNullOrEmpty(overrides.FailoverPartner))
                this.csb.FailoverPartner = overrides.FailoverPartner;
            if (overrides.LoadBalanceTimeout > 0)
                this.csb.LoadBalanceTimeout = overrides.LoadBalanceTimeout;
            this.csb.MultiSubnetFailover = overrides.MultiSubnetFailover;
            if (!string.IsNullOrEmpty(overrides.NetworkLibrary))
                this.csb.NetworkLibrary = overrides.NetworkLibrary;
            if (overrides.PacketSize > 0)
                this.csb.PacketSize = overrides.PacketSize;
            this.csb.Replication = overrides.Replication;
            this.csb.TrustServerCertificate = overrides.TrustServerCertificate;
            if (!string.IsNullOrEmpty(overrides.TypeSystemVersion))
                this.csb.TypeSystemVersion = overrides.TypeSystemVersion;
        }

        /// <summary>
        /// Sets the overrides that every Server made after this call applies.
        /// </summary>
        public static void SetConnectionOverrides(ConnectionSettings overrides)
        {
            connectionOverrides = overrides;
        }

        /// <summary>
        /// [instance]_ConnectionSettings.xml beside the shared settings folder.
        /// </summary>
        public string GetConnectionSettingsOverrideFileName()
        {
            string instanceName = string.IsNullOrEmpty(InstanceName) ? "MSSQLSERVER" : InstanceName;
            string folder = Path.GetDirectoryName(Sage.Settings.Shared.GetPath().TrimEnd('\\', '/')) ?? string.Empty;
            return Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, "{0}_ConnectionSettings.xml", instanceName));
        }

        #endregion

        #region Databases

        /// <summary>
        /// A Database of this server by name. The server keeps it until it is disposed.
        /// </summary>
        public Database GetDatabase(string name)
        {
            var database = new Database(this, name);
            lock (_databases)
                _databases.Add(database);
            return database;
        }

        public Database GetMasterDatabase()
        {
            return GetDatabase(SystemDatabase.Master.SQLString());
        }

        /// <summary>
        /// True when a connection to master opens within the timeout; failures are logged.
        /// </summary>
        public bool ConnectionPossible(int timeOutInSeconds = 15)
        {
            try
            {
                using (Database master = GetMasterDatabase())
                using (Connection connection = master.CreateConnection(timeOutInSeconds))
                    return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// The server's product version, e.g. 15.0.2000.5.
        /// </summary>
        public Version GetVersion()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                return new Version((string)command.ExecuteScalarFunction("CAST(SERVERPROPERTY(N'ProductVersion') AS nvarchar(128))"));
            }
        }

        /// <summary>
        /// True for SQL Server Express (engine edition 4).
        /// </summary>
        public bool IsExpressEdition()
        {
            using (Database master = GetMasterDatabase())
            using (Connection connection = master.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                return Convert.ToInt32(command.ExecuteScalarFunction("SERVERPROPERTY(N'EngineEdition')"), CultureInfo.InvariantCulture) == 4;
            }
        }

        /// <summary>
        /// The SQL Server instances whose services run on this machine, as MACHINE\INSTANCE
        /// (MACHINE alone for the default instance).
        /// </summary>
        public static List<string> EnumerateRunningLocalSQLServers()
        {
            var result = new List<string>();
            try
            {
                foreach (var service in ServiceController.GetServices())
                {
                    using (service)
                    {
                        if (service.Status != ServiceControllerStatus.Running)
                            continue;
                        if (service.ServiceName.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase))
                            result.Add(System.Environment.MachineName);
                        else if (service.ServiceName.StartsWith("MSSQL$", StringComparison.OrdinalIgnoreCase))
                            result.Add(System.Environment.MachineName + "\\" + service.ServiceName.Substring("MSSQL$".Length));
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
            return result;
        }

        /// <summary>
        /// Disposes the databases still held, which closes their connections.
        /// </summary>
        public void Dispose()
        {
            Database[] databases;
            lock (_databases)
                databases = _databases.ToArray();
            foreach (var database in databases)
                database.Dispose();
        }

        #endregion

        #region Nested types

        /// <summary>
        /// A server login as [Security].[GetServerLogins] lists it.
        /// </summary>
        public class Login
        {
            public string Name { get; set; }
            public bool IsSysAdmin { get; set; }
            public bool IntegratedSecurity { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// A login with a session open on the server.
        /// </summary>
        public class ActiveLogin
        {
            public string Name { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// One file of a new database: the data file (in the PRIMARY filegroup) or the log file.
        /// Sizes are in MB; a null maximum size grows without limit.
        /// </summary>
        public class FileSpecification
        {
            public FileSpecification(bool primary, string name, string fileName, int sizeInMB, int? maximumSizeInMB, int growthInMB)
            {
                Primary = primary;
                Name = name;
                FileName = fileName;
                SizeInMB = sizeInMB;
                MaximumSizeInMB = maximumSizeInMB;
                GrowthInMB = growthInMB;
            }

            public bool Primary { get; }
            public string Name { get; }
            public string FileName { get; }
            public int SizeInMB { get; }
            public int? MaximumSizeInMB { get; }
            public int GrowthInMB { get; }

            public string SQLString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}(NAME = N'{1}', FILENAME = N'{2}', SIZE = {3}MB, MAXSIZE = {4}, FILEGROWTH = {5}MB)",
                    Primary ? "PRIMARY " : string.Empty,
                    Name.Replace("'", "''"),
                    FileName.Replace("'", "''"),
                    SizeInMB,
                    MaximumSizeInMB.HasValue ? MaximumSizeInMB.Value.ToString(CultureInfo.InvariantCulture) + "MB" : "UNLIMITED",
                    GrowthInMB);
            }
        }

        /// <summary>
        /// An application that the logon trigger lets connect (or not), matched on the
        /// connection's application name with SQL LIKE.
        /// </summary>
        public class Application
        {
            public bool Allowed { get; set; }
            public bool SysAdminOnly { get; set; }
            public string FormalName { get; set; }
            public string AppName { get; set; }
            public string AllowedHosts { get; set; } = string.Empty;
            public string AllowedLogins { get; set; } = string.Empty;

            public Application() { }

            private Application(bool allowed, bool sysAdminOnly, string formalName, string appName)
            {
                Allowed = allowed;
                SysAdminOnly = sysAdminOnly;
                FormalName = formalName;
                AppName = appName;
            }

            public override string ToString()
            {
                return FormalName;
            }

            public static Application RalviZoServerApplications => new Application(true, false, "Sage 100 Contractor Server Applications", "%¦%");
            public static Application RalviZoClientApplication => new Application(true, false, "Sage 100 Contractor", ".Net SqlClient Data Provider");
            public static Application SageEstimating => new Application(true, false, "Sage Estimating", "Sage Estimating%");
            public static Application SageConstructionAnywhere => new Application(true, false, "Sage Construction Anywhere", "Sage Construction Anywhere%");
            public static Application MicrosoftSQLServerManagementStudioApplications => new Application(true, true, "Microsoft SQL Server Management Studio", "Microsoft SQL Server Management Studio%");
            public static Application MicrosoftSQLServerProfiler => new Application(true, true, "Microsoft SQL Server Profiler", "SQL Server Profiler%");
            public static Application MicrosoftSQLServerReportingServices => new Application(true, false, "Microsoft SQL Server Reporting Services", "Report Server%");
            public static Application MicrosoftOffice2016 => new Application(false, false, "Microsoft Office 2016", "Microsoft Office 2016");
            public static Application MicrosoftOffice2013 => new Application(false, false, "Microsoft Office 2013", "Microsoft Office 2013");
            public static Application MicrosoftOffice2010 => new Application(false, false, "Microsoft Office 2010", "Microsoft Office 2010");
            public static Application MicrosoftOffice2007 => new Application(false, false, "Microsoft Office 2007", "Microsoft Office 12.0");
            public static Application MicrosoftOffice2003 => new Application(false, false, "Microsoft Office 2003", "Microsoft Office 2003");
            public static Application CrystalReports => new Application(false, false, "Crystal Reports", "Crystal Reports");

            public static string Serialize(List<Application> applications)
            {
                var serializer = new XmlSerializer(typeof(List<Application>));
                using (var writer = new StringWriter(CultureInfo.InvariantCulture))
                {
                    serializer.Serialize(writer, applications);
                    return writer.ToString();
                }
            }

            public static List<Application> Deserialize(string xml)
            {
                var serializer = new XmlSerializer(typeof(List<Application>));
                using (var reader = new StringReader(xml.Substring(Math.Max(0, xml.IndexOf("<ArrayOfApplication", StringComparison.Ordinal)))))
                {
                    return (List<Application>)serializer.Deserialize(reader);
                }
            }
        }

        #endregion
    }
}
