using System;
using System.IO;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// SQL-era folders. The per-user folders live on the server under the product share, one
    /// folder per login ("DOMAIN\user" is stored as "DOMAIN¦user"), while the PathHelper.cs
    /// folders of the 19.x file version are kept under their *Legacy names for the one-time move.
    /// </summary>
    public partial class PathHelper
    {
        /// <summary>
        /// The name of the folder on the server that holds one folder per user.
        /// </summary>
        public static readonly string UserDataFolderName = "User Data";

        /// <summary>
        /// The UNC name of the product share on the server (such as \\HOST\Share), set after connecting to a server.
        /// </summary>
        public static string ProductShareName { get; set; } = string.Empty;

        /// <summary>
        /// The local root of the data on the server machine (such as E:\Sage100Con).
        /// </summary>
        public static string DataDirectoryRootOnServer { get; set; } = string.Empty;

        /// <summary>
        /// Gets the settings folder on the server, creating it when it is missing.
        /// </summary>
        public static string SettingsDirectoryOnServer
        {
            get { return CreatedFolder(Path.Combine(ProductShareName, "Settings")); }
        }

        /// <summary>
        /// Gets the banking cloud settings folder on the server, creating it when it is missing.
        /// </summary>
        public static string BankingCloudSettingsDirectoryOnServer
        {
            get { return CreatedFolder(Path.Combine(SettingsDirectoryOnServer, "Banking Cloud")); }
        }

        /// <summary>
        /// Gets the SQL-era common application data folder of this machine.
        /// </summary>
        public static string CommonApplicationDataFolderSQL
        {
            get
            {
                string commonApplicationDataFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(commonApplicationDataFolderPath, "Sage100Con", "Common") + "\\";
            }
        }

        public static string UserAppDataRootLegacy { get { return UserAppDataRoot; } }
        public static string UserMapsFolderLegacy { get { return UserMapsFolder; } }
        public static string UserCustomReportsFolderLegacy { get { return UserCustomReportsFolder; } }
        public static string UserCustomReportFormsFolderLegacy { get { return UserCustomReportFormsFolder; } }
        public static string CommonApplicationDataFolderLegacy { get { return CommonApplicationDataFolder; } }

        /// <summary>
        /// Gets the user's folder on the server; it always ends with a backslash.
        /// </summary>
        public static string UserAppDataRootSQL(string loginName)
        {
            return Path.Combine(ProductShareName, UserDataFolderName, loginName.Replace("\\", "¦")) + "\\";
        }

        public static string UserMapsFolderSQL(string loginName)
        {
            return Path.Combine(UserAppDataRootSQL(loginName), UserMapsFolderName) + "\\";
        }

        public static string UserCustomReportsFolderSQL(string loginName)
        {
            return Path.Combine(UserAppDataRootSQL(loginName), CustomReportsFolderName) + "\\";
        }

        public static string UserCustomReportFormsFolderSQL(string loginName)
        {
            return Path.Combine(UserAppDataRootSQL(loginName), ReportFormsFolderName) + "\\";
        }

        /// <summary>
        /// Creates the user's SQL-era folders and the common application data folder.
        /// </summary>
        public static void EnsureAppDataPathsExist(string loginName)
        {
            CreateUserApplicationDataFolders(UserAppDataRootSQL(loginName), UserCustomReportFormsFolderSQL(loginName), UserCustomReportsFolderSQL(loginName), UserMapsFolderSQL(loginName), CommonApplicationDataFolderSQL);
        }

        private static string CreatedFolder(string folder)
        {
            CreateUserApplicationDataFolders(folder);
            return folder;
        }
    }
}
