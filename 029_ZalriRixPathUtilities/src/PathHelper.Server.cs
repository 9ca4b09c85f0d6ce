using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// Folders under the data root on the server that the administration program prepares and repairs.
    /// </summary>
    public partial class PathHelper
    {
        /// <summary>
        /// Downloads (SQL Server setup, updates) kept on the server: [root]\Downloads, created when missing.
        /// </summary>
        public static string DownloadsDirectoryOnServer
        {
            get { return CreatedFolder(Path.Combine(DataDirectoryRootOnServer, "Downloads")); }
        }

        /// <summary>
        /// Files of the applications registered to reach the server: [root]\Common\Registered Applications.
        /// </summary>
        public static string RegisteredApplicationsDirectoryOnServer
        {
            get { return CreatedFolder(Path.Combine(CommonDataDirectoryOnServer, "Registered Applications")); }
        }

        /// <summary>
        /// Creates the folder on the product share that holds one folder per user.
        /// </summary>
        public static void CreateUserDataDirectoryOnServer()
        {
            CreatedFolder(Path.Combine(ProductShareName, UserDataFolderName));
        }

        /// <summary>
        /// Creates the folder on the product share that partner add-ons write to.
        /// </summary>
        public static void CreatePartnerDataDirectoryOnServer()
        {
            CreatedFolder(Path.Combine(ProductShareName, "Partner Data"));
        }

        /// <summary>
        /// Tells whether the data root exists on this machine, creating its common folder when the root is there.
        /// </summary>
        public static bool HasRalviZoDirectoryBeenCopied()
        {
            if (string.IsNullOrEmpty(DataDirectoryRootOnServer) || !Directory.Exists(DataDirectoryRootOnServer))
                return false;
            CreatedFolder(CommonDataDirectoryOnServer);
            return true;
        }

        /// <summary>
        /// Opens the data root in the file explorer of the server machine.
        /// </summary>
        public static void OpenSage100CON_ServerOnly()
        {
            if (!string.IsNullOrEmpty(DataDirectoryRootOnServer) && Directory.Exists(DataDirectoryRootOnServer))
                Process.Start(DataDirectoryRootOnServer);
        }

        /// <summary>
        /// The address of the web API on this server, on the port kept in the shared settings (8080 when unset).
        /// </summary>
        public static string GetWebApiEndpoint()
        {
            string port = "8080";
            if (Sage.Settings.Shared.IsSet("RalviZo_TCPPortForAADAP"))
                port = Sage.Settings.Shared.GetSetting("RalviZo_TCPPortForAADAP");
            return "http://" + Environment.MachineName + ":" + port + "/";
        }

        /// <summary>
        /// Gives the SQL Server service account full control of the company folder (of one company when
        /// companyName is given, else of all of them).
        /// </summary>
        public static void Repair_CompanyDirectory(string serviceAccount, string companyName)
        {
            string folder = Path.Combine(DataDirectoryRootOnServer, "Company");
            if (!string.IsNullOrEmpty(companyName))
                folder = Path.Combine(folder, companyName);
            GrantFullControl(CreatedFolder(folder), serviceAccount);
        }

        /// <summary>
        /// Gives the users of this machine full control of the settings folder.
        /// </summary>
        public static void Repair_SettingsDirectory()
        {
            GrantFullControl(CreatedFolder(Path.Combine(DataDirectoryRootOnServer, "Settings")), new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount)).Value);
        }

        /// <summary>
        /// Restores the permissions of the company, settings and common folders.
        /// </summary>
        public static void RepairFilePermissions(string serviceAccount)
        {
            Repair_CompanyDirectory(serviceAccount, null);
            Repair_SettingsDirectory();
            GrantFullControl(CreatedFolder(CommonDataDirectoryOnServer), serviceAccount);
        }

        private static void GrantFullControl(string folder, string account)
        {
            if (string.IsNullOrEmpty(account))
                return;
            DirectoryInfo info = new DirectoryInfo(folder);
            DirectorySecurity security = info.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(account, FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            info.SetAccessControl(security);
        }
    }
}
