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
        /// The local root of the data on the server machine (such as E:\Sage100Con), kept in the shared
        /// setting DataDirectoryRootOnServer that the web API reads too (PathHelper_Methods); C:\Sage100Con when unset.
        /// </summary>
        public static string DataDirectoryRootOnServer
        {
            get { return ZalriRix.SharedWithWebApi.PathHelper_Methods.DataDirectoryRootOnServer; }
            set { Sage.Settings.Shared.SetSetting("DataDirectoryRootOnServer", value); }
        }

        /// <summary>
        /// The UNC name of the open company's share on the server, set after a company is opened.
        /// </summary>
        public static string CompanyShareName { get; set; } = string.Empty;

        /// <summary>
        /// Gets the open company's folder on the server; it always ends with a backslash.
        /// </summary>
        public static string CompanyDataFolderUNC
        {
            get { return CompanyShareName.TrimEnd('\\') + "\\"; }
        }

        public static string CompanyReportFormsFolder
        {
            get { return CompanyDataFolderUNC + ReportFormsFolderName + "\\"; }
        }

        public static string CompanyCustomReportsFolder
        {
            get { return CompanyDataFolderUNC + CustomReportsFolderName + "\\"; }
        }

        /// <summary>
        /// Gets the common data folder under the data root on the server (the folder the product share names).
        /// </summary>
        public static string CommonDataDirectoryOnServer
        {
            get { return Path.Combine(DataDirectoryRootOnServer, "Common"); }
        }

        /// <summary>
        /// Gets the signed-in Windows account as DOMAIN\user.
        /// </summary>
        public static string WindowsUserName
        {
            get { return System.Environment.UserDomainName + "\\" + System.Environment.UserName; }
        }

        /// <summary>
        /// Gets the SQL-era local application data folder of this user; it always ends with a backslash.
        /// </summary>
        public static string UserLocalAppDataRootSQL
        {
            get { return CreatedFolder(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sage100Con")) + "\\"; }
        }

        /// <summary>
        /// Gets the SQL-era temporary file folder of this user, creating it when it is missing.
        /// </summary>
        public static string TempFileFolderSQL
        {
            get { return CreatedFolder(Path.Combine(UserLocalAppDataRootSQL, TempFileFolderName)) + "\\"; }
        }

        public static string TempFileFolderLegacy { get { return TempFileFolder; } }

        /// <summary>
        /// Deletes a folder with everything in it; read-only files are cleared first.
        /// Always returns true; failures surface as exceptions.
        /// </summary>
        public static bool DeleteRecursiveFolder(string folderPath)
        {
            foreach (string subfolderPath in Directory.GetDirectories(folderPath))
            {
                DeleteRecursiveFolder(subfolderPath);
            }

            foreach (string filePath in Directory.GetFiles(folderPath))
            {
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
            }

            Directory.Delete(folderPath);
            return true;
        }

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

        public static string ProgramsFolderLegacy { get { return ProgramsFolder; } }
        public static string MainMenuDataLegacyFile { get { return MainMenuDataFile; } }

        /// <summary>
        /// Gets the file (XML) that holds this user's main menu settings in the SQL era.
        /// </summary>
        public static string MainMenuDataSQLFile
        {
            get { return Path.Combine(UserLocalAppDataRootSQL, "MainMenu.xml"); }
        }

        /// <summary>
        /// Gets the full name of the user's fax cover file.
        /// </summary>
        public static string VELNENIXFaxFile(string loginName)
        {
            return Path.Combine(UserAppDataRootSQL(loginName), "smbfax.cov");
        }

        /// <summary>
        /// Gets the open company's folder of takeoff templates; it always ends with a backslash.
        /// </summary>
        public static string CompanyTakeoffTemplatesFolder
        {
            get { return CompanyDataFolderUNC + "Takeoff Templates\\"; }
        }

        /// <summary>
        /// Opens the open company's takeoff templates folder, creating it when it is missing.
        /// </summary>
        public static void OpenTakeoffTemplatesFolder()
        {
            System.Diagnostics.Process.Start(CreatedFolder(CompanyTakeoffTemplatesFolder));
        }

        /// <summary>
        /// Gets this user's folders of files sent to and received from the cloud; they always end with a backslash.
        /// </summary>
        public static string SageCloudUploadsFolder
        {
            get { return Path.Combine(UserLocalAppDataRootSQL, "Uploads") + "\\"; }
        }

        public static string SageCloudDownloadsFolder
        {
            get { return Path.Combine(UserLocalAppDataRootSQL, "Downloads") + "\\"; }
        }

        /// <summary>
        /// Cuts a file name to at most maximumLength characters, keeping its extension.
        /// </summary>
        public static string TruncateFileName(string fileName, int maximumLength)
        {
            if (fileName.Length <= maximumLength)
            {
                return fileName;
            }
            string extension = Path.GetExtension(fileName);
            if (extension.Length >= maximumLength)
            {
                return fileName.Substring(0, maximumLength);
            }
            return Path.GetFileNameWithoutExtension(fileName).Substring(0, maximumLength - extension.Length) + extension;
        }

        private static string CreatedFolder(string folder)
        {
            CreateUserApplicationDataFolders(folder);
            return folder;
        }
    }
}
