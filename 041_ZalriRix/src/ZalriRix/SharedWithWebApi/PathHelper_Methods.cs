using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ZalriRix.SharedWithWebApi
{
    /// <summary>
    /// Folders on the SQL Server machine that the web API and the administration tools share.
    /// </summary>
    public static class PathHelper_Methods
    {
        /// <summary>
        /// Folder of a company's attachments under Company\[company]\Files that holds the
        /// user agreements shown by the mobile apps.
        /// </summary>
        public static readonly string UserAgreementsForMobileAppsFolderName = "UserAgreementsForMobileApps";

        /// <summary>
        /// Root of the data system on the server (holds Company\[company]); the setting
        /// DataDirectoryRootOnServer replaces the default C:\Sage100Con.
        /// </summary>
        public static string DataDirectoryRootOnServer
        {
            get
            {
                string setting = Sage.Settings.Shared.GetSetting("DataDirectoryRootOnServer");
                return string.IsNullOrEmpty(setting) ? Path.Combine(Path.GetPathRoot(System.Environment.SystemDirectory) ?? @"C:\", "Sage100Con") : setting;
            }
        }

        /// <summary>
        /// Logs sit beside the data: [root]\Logs.
        /// </summary>
        public static string LogDirectoryRoot => Path.Combine(DataDirectoryRootOnServer, "Logs");

        /// <summary>
        /// The web API's own log folder (IIS worker process).
        /// </summary>
        public static string LogFileDirectory => Path.Combine(LogDirectoryRoot, "w3wp");

        /// <summary>
        /// Marker files that switch logging levels.
        /// </summary>
        public static string LogSettingsDirectory => Path.Combine(LogDirectoryRoot, "LogSettings");

        /// <summary>
        /// Creates the folder (if needed) and grants everyone full control of it and what it holds.
        /// </summary>
        public static void CreateDirectoryWithWideOpenAccess(string path)
        {
            var info = Directory.CreateDirectory(path);
            var security = info.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            info.SetAccessControl(security);
        }
    }
}
