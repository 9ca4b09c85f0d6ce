using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Principal;
using ZalriRix.PathUtilities;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// Class to work with legacy MB7 and new Win7 (and higher OS) folders.
    /// </summary>
    public partial class PathHelper
    {
        #region Private fields

        /// <summary>
        /// The name of the company root folder.
        /// </summary>
        public static readonly string SageRootFolderName = "Sage";

        /// <summary>
        /// The name of the Sage 100 Contractor root folder.
        /// </summary>
        public static readonly string RalviZoRootFolderName = "Sage 100 Contractor";

        /// <summary>
        /// The name of the folder that stores common custom reports.
        /// </summary>
        public static readonly string CustomReportsFolderName = "Custom Reports";

        /// <summary>
        /// The name of the folder that stores user maps.
        /// </summary>
        public static readonly string UserMapsFolderName = "User Maps";

        /// <summary>
        /// The name of the folder that stores report forms.
        /// </summary>
        public static readonly string ReportFormsFolderName = "Report Forms";

        /// <summary>
        /// The relative name of the Sample Company folder (starting with the C:\MB7 folder).
        /// </summary>
        public static readonly string SampleCompanyFolderName = "Sample Company";

        /// <summary>
        /// The name of the Temporary file folder.
        /// </summary>
        public static readonly string TempFileFolderName = "Tempfile";

        /// <summary>
        /// The relative path to the folder that holds the legacy MB7 program files (starting with the root of the data drive, such as C:\, F:\, etc.).
        /// </summary>
        public static readonly string LegacyProgramsFolderRelativePath = "MB7";

        /// <summary>
        /// The name of the folder that holds the program files on the non-data drive.
        /// </summary>
        public static readonly string ProgramsFolderName = "Programs";

        /// <summary>
        /// The name of the folder that holds the gatekeeper database files.
        /// </summary>
        public static readonly string DatabaseFolderName = "Database";

        /// <summary>
        /// The name of the MB7 gatekeeper license file.
        /// </summary>
        public static readonly string GatekeeperFileName = "MB7.kpr";

        /// <summary>
        /// The name of the folder that holds the sample SMB reports.
        /// </summary>
        public static readonly string SampleReportsFolderName = "Sample Reports";

        /// <summary>
        /// The name of the folder that holds the system SMB reports (the ones with names something like 7####??...where # is a four-digit decimal 
        /// and ? is any letter or digit).
        /// </summary>
        public static readonly string SystemReportsFolderName = "System Reports";

        /// <summary>
        /// The name of the folder that holds a copy of legacy SMB reports (7####??...where # is a four-digit decimal 
        /// and ? is any letter or digit).
        /// </summary>
        public static readonly string LegacyRepositoryFolderName = "Legacy";

        /// <summary>
        /// The name of the Temporary file folder for data drive web.
        /// </summary>
        public static readonly string ApiTempFileFolderName = "ApiTempfile";

        /// <summary>
        /// These caches are process-wide statics and are never cleared.
        /// </summary>
        private static string _dataDrive = string.Empty;
        private static string _applicationDrive = string.Empty;
        private static string _installationRoot = string.Empty;
        private static string _programsFolder = string.Empty;

        #endregion Private fields

        #region Private methods

        private static void CreateUserApplicationDataFolders(params string[] folders)
        {
            // In most cases, these won't have to be created because they will have been created
            // at installation or even when the user launches an application from the main menu.
            // But we create them anyway just in case.
            foreach (string folder in folders)
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
        }
        #endregion Private methods

        #region Public properties

        /// <summary>
        /// Gets and sets the drive that holds the MB7 subfolder.
        /// </summary>
        public static string DataDrive
        {
            get
            {
                return _dataDrive;
            }
            set
            {
                _dataDrive = value;
            }
        }
        //set to true or false depending on whether the data drive is local or accessed from another computer
        public static bool IsDataDriveLocal()
        {
            // DataDrive must be set before this call; an empty or invalid drive makes DriveInfo
            // throw.
            DriveInfo driveInfo = new DriveInfo(DataDrive);
            return driveInfo.DriveType == System.IO.DriveType.Fixed;
        }

        /// <summary>
        /// Gets the drive that holds the program files for the application (such as C:\ or D:\, etc.).
        /// </summary>
        public static string ApplicationDrive
        {
            get
            {
                if (string.IsNullOrEmpty(_applicationDrive))
                {
                    string programsFolder = ProgramsFolder;
                    if (!string.IsNullOrEmpty(programsFolder) && programsFolder.Length > 2)
                    {
                        // Takes the drive letter and colon, for example "C:" from "C:\Program
                        // Files\...".
                        _applicationDrive = programsFolder.Substring(0, 2);
                    }
                }
                return _applicationDrive;
            }
        }

        // Gets the full root path to the database/data files
        public static string DataRoot
        {
            get
            {
                // Example: DataDrive "F:" gives "F:\MB7\". With an empty DataDrive the result is
                // "\MB7\", which is relative to the current drive.
                return Path.Combine(DataDrive + "\\", LegacyProgramsFolderRelativePath) + "\\";
            }
        }

        /// <summary>
        /// The TempFileFolder and ApiTempFileFolder getters also create their own folders when
        /// read.
        /// </summary>
        public static void EnsureAppDataPathsExist()
        {
            // In most cases, these won't have to be created because they will have been created
            // at installation or even when the user launches an application from the main menu.
            // But we create them anyway just in case.
            CreateUserApplicationDataFolders(UserAppDataRoot, UserCustomReportFormsFolder, UserCustomReportsFolder, UserMapsFolder, TempFileFolder, ApiTempFileFolder, CommonApplicationDataFolder);
        }


        /// <summary>
        /// Example: "C:\MB7\Reports" gives "MB7\Reports", or "\MB7\Reports\" when
        /// leavePrecedingSlash is true. Despite its name, that flag both ensures the leading slash
        /// and adds a trailing slash.
        /// </summary>
        public static string StripRoot(string fullRootedPath, bool leavePrecedingSlash)
        {
            // Remove the root path, if it has one
            if (Path.IsPathRooted(fullRootedPath))
            {
                String root = Path.GetPathRoot(fullRootedPath);

                if (!string.IsNullOrEmpty(root))
                {
                    fullRootedPath = fullRootedPath.Remove(0, root.Length);
                }
            }

            // Remove the leading slash, if there is one, and add a trailing slash
            if (leavePrecedingSlash)
            {
                fullRootedPath = fullRootedPath.Trim(new Char[] { '\\' });
                fullRootedPath = @"\" + fullRootedPath + @"\";
            }

            return fullRootedPath;
        }


        public static string LegacyMB7Root
        {
            get
            {
                // The first fixed drive in enumeration order that has an MB7 folder wins. Network
                // and removable drives are ignored. The result is cached, including the case where
                // no folder is found, so it stays empty.
                if (!_legacyMB7RootExists.HasValue)
                {
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    foreach (DriveInfo driveInfo in drives)
                    {
                        if (driveInfo.DriveType == System.IO.DriveType.Fixed)
                        {
                            string legacyFolder = Path.Combine(driveInfo.Name, LegacyProgramsFolderRelativePath);
                            if (Directory.Exists(legacyFolder))
                            {
                                _legacyMB7RootFolder = legacyFolder;
                                _legacyMB7RootExists = true;
                                break;
                            }
                        }
                    }
                    if (!_legacyMB7RootExists.HasValue)
                    {
                        _legacyMB7RootExists = false;
                    }
                }
                // This is empty when no legacy folder exists. Callers that combine it get paths
                // relative to the current directory.
                return _legacyMB7RootFolder;
            }
        }
        private static bool? _legacyMB7RootExists = null;
        private static string _legacyMB7RootFolder = string.Empty;



        /// <summary>
        /// Gets the full root path to the program/exe files.
        /// </summary>
        public static string ProgramsFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_programsFolder))
                {
                    // Under a 32-bit process on 64-bit Windows, ProgramFiles resolves to the x86
                    // folder.
                    _programsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Sage\Sage 100 Contractor") + "\\";
                }
                return _programsFolder;
            }
        }

        /// <summary>
        /// Gets the full path of the database folder.
        /// </summary>
        public static string DatabaseFolder
        {
            get
            {
                return Path.Combine(ProgramsFolder, DatabaseFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full path of the samples report folder.
        /// </summary>
        public static string SampleReportsFolder
        {
            get
            {
                return Path.Combine(ProgramsFolder, SampleReportsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full path of the SMB system reports folder.
        /// </summary>
        public static string SystemReportsFolder
        {
            get
            {
                return Path.Combine(ProgramsFolder, SystemReportsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full path of the SMB system report forms folder.
        /// </summary>
        public static string SystemReportFormsFolder
        {
            get
            {
                return Path.Combine(ProgramsFolder, ReportFormsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full path of the RalviZo folder containing the program data.
        /// </summary>
        public static string RalviZoRootInstallationFolder
        {
            get
            {
                string sageProgramFilesPath =  Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), SageRootFolderName);
                return Path.Combine(sageProgramFilesPath, RalviZoRootFolderName) + "\\";
            }
        }


        /// <summary>
        /// Gets the full path of the shared custom reports folder.
        /// </summary>
        public static string SharedCustomReportsFolder
        {
            get
            {
                return Path.Combine(DataRoot, CustomReportsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full path of the shared custom report forms folder.
        /// </summary>
        public static string SharedReportFormsFolder
        {
            get
            {
                return Path.Combine(DataRoot, ReportFormsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full root path to the RalviZo folder inside the Application Data Folder folder (hidden).
        /// </summary>
        public static string UserAppDataRoot
        {
            get
            {
                // This is per user and non-roaming, and it always ends with a backslash, which
                // ErrorLogPath relies on.
                return Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Sage\Sage 100 Contractor") + "\\";
            }
        }

        public static string CommonApplicationDataFolder
        {
            get
            {
                string commonApplicationDataFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(commonApplicationDataFolderPath, (SageRootFolderName + "\\" + RalviZoRootFolderName)) + "\\";
            }
        }

        /// <summary>
        /// Gets the path to the folder where temporary files (e.g. report pdf files) are written.
        /// The folder is contained within the user's UserAppDataRoot directory.
        /// </summary>
        public static string TempFileFolder
        {
            get
            {
                string tempFileFolderPath = Path.Combine(UserAppDataRoot, TempFileFolderName);
                if (!Directory.Exists(tempFileFolderPath))
                {
                    Directory.CreateDirectory(tempFileFolderPath);
                }
                return tempFileFolderPath + "\\";
            }
        }

        public static string ApiTempFileFolder
        {
            get
            {
                string tempFileFolderPath = Path.Combine(UserAppDataRoot, ApiTempFileFolderName);
                if (!Directory.Exists(tempFileFolderPath))
                {
                    Directory.CreateDirectory(tempFileFolderPath);
                }
                return tempFileFolderPath + "\\";
            }
        }

        /// <summary>
        /// Gets the full path to the Sample Company folder in legacy Drive:\MB7 folder (starting at the driveInfo root).
        /// </summary>
        public static string SampleCompanyFolder
        {
            get
            {
                return Path.Combine(LegacyMB7Root, PathHelper.SampleCompanyFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the path to the folder where maps will be written (and read from).
        /// The folder is contained within the user's UserAppDataRoot.
        /// </summary>
        public static string UserMapsFolder
        {
            get
            {
                return Path.Combine(UserAppDataRoot, UserMapsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the path to the folder where custom reports will be written (and read from).
        /// The folder is contained within the user's UserAppDataRoot.
        /// </summary>
        public static string UserCustomReportsFolder
        {
            get
            {
                return Path.Combine(UserAppDataRoot, PathHelper.CustomReportsFolderName) + "\\";
            }
        }


        /// <summary>
        /// Gets the full path to the folder where custom report forms will be written (and read from).
        /// The folder is contained within the user's UserAppDataRoot.
        /// </summary>
        public static string UserCustomReportFormsFolder
        {
            get
            {
                return Path.Combine(UserAppDataRoot, ReportFormsFolderName) + "\\";
            }
        }

        /// <summary>
        /// Gets the full name of the gatekeeper license file (including path).
        /// </summary>
        public static string GatekeeperFile
        {
            get
            {
                return Path.Combine(ProgramsFolder, GatekeeperFileName);
            }
        }


        /// <summary>
        /// Gets the full name of the common SMB fax file (including path).
        /// </summary>
        public static string SMBFaxFile
        {
            get
            {
                return Path.Combine(UserAppDataRoot, "smbfax.cov");
            }
        }

        /// <summary>
        /// Gets the full name of the common file that holds main menu settings (including path).
        /// </summary>
        public static string MainMenuDataFile
        {
            get
            {
                return Path.Combine(UserAppDataRoot, "MainMenu.dta");
            }
        }

        /// <summary>
        /// Gets the full name of the common file that holds the printer data (including path).
        /// </summary>
        public static string PrinterDataFile(string loginName)
        {
            return Path.Combine(UserAppDataRootSQL(loginName), "PrinterSetD.dta");
        }

        /// <summary>
        /// Gets the full link of the error.log file.
        /// </summary>
        public static string ErrorLogPath
        {
            get
            {
                // Plain concatenation works only because UserAppDataRoot ends with a backslash.
                return UserAppDataRoot + "Error.Log";
            }
        }

        public static bool HasLegacyMB7Root
        {
            get
            {
                // Reading LegacyMB7Root fills the cache, so the else branch then returns the
                // cached result.
                if (!_legacyMB7RootExists.HasValue && string.IsNullOrEmpty(LegacyMB7Root))
                {
                    return false;
                }
                else
                {
                    return _legacyMB7RootExists.GetValueOrDefault();
                }
            }
        }
        public static bool HasQAtxtFile()
        {
            string qaTxtFilePath = Path.Combine(UserAppDataRoot, "QA.TXT");
            if (File.Exists(qaTxtFilePath))
            {
                return true;
            }
            return false;
        }
        #endregion Public properties

        #region Public methods

        public static void WriteLineToErrorLog(params object[] commaDelimitedFields)
        {
            StringBuilder sb = new StringBuilder();
            // Despite its name, isFirst becomes true once a field has been written, and from then
            // on each later field gets a separator first. Null fields are skipped without a
            // separator, so ("a", null, "b") writes "a, b".
            bool isFirst = false;
            if (commaDelimitedFields != null)
            {
                foreach (object field in commaDelimitedFields)
                {
                    if (field != null)
                    {
                        if (isFirst)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(field.ToString());
                        isFirst = true;
                    }
                }
            }
            // Nothing is written when all fields are null or empty. The folder must already exist,
            // or the StreamWriter throws.
            if (sb.Length > 0)
            {
                using (StreamWriter sw = new StreamWriter(ErrorLogPath, true))
                {
                    sw.WriteLine(sb.ToString());
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Gets a path to a report form, checking first in the user's report form directory, then in Drive:\MB7\Report Forms, in that order.
        /// </summary>
        /// <param name="reportFormName">The name of the report form to look for.</param>
        public static string GetReportFormPath(string reportFormName)
        {
            if (!string.IsNullOrEmpty(reportFormName))
            {
                // Here the form name is used as the search pattern, so wildcards return the first
                // match in priority order.
                List<string> reportForms = GetReportForms(reportFormName, true);
                if (reportForms.Count > 0)
                {
                    return reportForms[0];
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Gets a path to a report, checking first in the system reports directory, then in the user's custom reports directory, then in Drive:\MB7\Custom Reports, in that order.
        /// </summary>
        /// <param name="reportName">The name of the report to look for.</param>
        public static string GetReportPath(string reportName)
        {
            if (!string.IsNullOrEmpty(reportName))
            {
                List<string> reports = GetReports(reportName);
                if (reports.Count > 0)
                {
                    return reports[0];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets a list of report forms (both user custom form and standard file) with path names applicable for the user.
        /// </summary>
        public static string[] GetReportFormsAsArray()
        {
            return GetReportFormsAsArray("*.*", true);
        }

        /// <summary>
        /// Gets a list of report forms (both user custom form and standard file) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        public static string[] GetReportFormsAsArray(string searchPattern)
        {
            return GetReportFormsAsArray(searchPattern, true);
        }

        /// <summary>
        /// Gets a list of report forms (both user custom form and standard file) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        /// <param name="isGettingUserCustomForms">Indicate if your doing a simple form check or user/system check as part of the plugin install process.</param>
        public static string[] GetReportFormsAsArray(string searchPattern, bool isGettingUserCustomForms)
        {
            List<string> reportFormList = GetReportForms(searchPattern, isGettingUserCustomForms);
            return reportFormList.ToArray();
        }

        /// <summary>
        /// Gets a list of report forms (both user custom form and standard file) with path names applicable for the user.
        /// </summary>
        public static List<string> GetReportForms()
        {
            return GetReportForms("*.*", true);
        }

        /// <summary>
        /// Gets a list of report forms (both user custom form and standard file) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        /// <param name="isGettingUserCustomForms">Indicate if your doing a simple form check or user/system check as part of the plugin install process.</param>
        public static List<string> GetReportForms(string searchPattern, bool isGettingUserCustomForms)
        {
            // Keys are upper-cased file names. The first folder added wins, so user forms override
            // shared forms, and shared forms override system forms.
            Dictionary<string, string> rForms = new Dictionary<string, string>();
            if (isGettingUserCustomForms)
            {
                AddFilesFromFolder(rForms, UserCustomReportFormsFolder, searchPattern);
            }
            AddFilesFromFolder(rForms, SharedReportFormsFolder, searchPattern);
            AddFilesFromFolder(rForms, SystemReportFormsFolder, searchPattern);
            List<string> returnList = new List<string>();
            // Dictionary enumeration order is not guaranteed, so index 0 may not be the
            // highest-priority folder.
            foreach (string val in rForms.Values)
            {
                returnList.Add(val);
            }
            return returnList;
        }

        /// <summary>
        /// Gets a list of reports (both user custom reports and standard files) with path names applicable for the user.
        /// </summary>
        public static string[] GetReportsAsArray()
        {
            return GetReportsAsArray("*.rpf", false,  true);
        }


        /// <summary>
        /// Gets a list of reports (both user custom reports and standard files) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        /// <param name="isGettingUnattachedReports">Indicate if your doing a general report check or unattached report check.</param>
        public static string[] GetReportsAsArray(string searchPattern, bool isGettingUnattachedReports)
        {
            List<string> reportList = GetReports(searchPattern, isGettingUnattachedReports,  true);
            return reportList.ToArray();
        }

        /// <summary>
        /// Gets a list of reports (both user custom reports and standard files) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        /// <param name="isGettingUnattachedReports">Indicate if your doing a general report check or unattached report check.</param>
        public static string[] GetReportsAsArray(string searchPattern, bool isGettingUnattachedReports, bool isGettingUserCustomReports)
        {
            List<string> reportList = GetReports(searchPattern, isGettingUnattachedReports, isGettingUserCustomReports);
            return reportList.ToArray();
        }

        /// <summary>
        /// Gets a list of reports (both user custom reports and standard files) with path names applicable for the user.
        /// </summary>
        public static List<string> GetReports(bool refreshList)
        {
            // refreshList is ignored.
            return GetReports("*.rpf", false, true);
        }

        /// <summary>
        /// Gets a list of reports (both user custom reports and standard files) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        public static List<string> GetReports(string searchPattern)
        {
            return GetReports(searchPattern, false, true);
        }

        /// <summary>
        /// Gets a list of reports (both user custom reports and standard files) with path names applicable for the user.
        /// </summary>
        /// <param name="searchPattern">Use to narrow the search.</param>
        /// <param name="isGettingUnattachedReports">Indicate if your doing a general report check or unattached report check.</param>
        public static List<string> GetReports(string searchPattern, bool isGettingUnattachedReports, bool isGettingUserCustomReports)
        {
            Dictionary<string, string> reports = new Dictionary<string, string>();
            if (!isGettingUnattachedReports)
            {
                // System reports are listed first, so they take priority over custom copies with
                // the same name. Unattached listing skips them completely.
                AddFilesFromFolder(reports, SystemReportsFolder, searchPattern, isGettingUnattachedReports);

            }
            if (isGettingUserCustomReports)
            {
                AddFilesFromFolder(reports, UserCustomReportsFolder, searchPattern, isGettingUnattachedReports);
            }
            AddFilesFromFolder(reports, SharedCustomReportsFolder, searchPattern, isGettingUnattachedReports);
            List<string> returnList = new List<string>();
            foreach (string val in reports.Values)
            {
                returnList.Add(val);
            }
            return returnList;
        }

        #endregion Public methods

        #region Private methods
        private static void AddFilesFromFolder(Dictionary<string, string> fileList, string folder, string searchPattern)
        {
            AddFilesFromFolder(fileList, folder, searchPattern, false);
        }

        private static void AddFilesFromFolder(Dictionary<string, string> fileList, string folder, string searchPattern, bool isGettingUnattachedReports)
        {
            if (Directory.Exists(folder))
            {
                // if fileList is null we just create a new dictionary
                if (fileList == null)
                {
                    // This new dictionary is local, so the caller never sees the files added to
                    // it.
                    fileList = new Dictionary<string, string>();
                }
                string[] files = Directory.GetFiles(folder, searchPattern);
                foreach (string filePath in files)
                {
                    string fileName = Path.GetFileName(filePath);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (!isGettingUnattachedReports ||  (isGettingUnattachedReports && IsUnattachedReport(fileName)))
                        {
                            if (!fileList.ContainsKey(fileName.ToUpper()))
                            {
                                fileList[fileName.ToUpper()] = filePath;
                            }
                        }
                    }
                }
            }
        }

        public static bool IsUnattachedReport(string fileName)
        {
            double theVal = 0;

            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

            // An eight-character name whose first seven characters are numeric is attached
            // when a system report shares its first six characters.
            if (fileNameWithoutExtension.Length == 8
                && double.TryParse(fileNameWithoutExtension.Substring(0, 7), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out theVal))
            {
                // Example: "7012345A" searches System Reports for "701234*.rpf". The
                // NumberStyles.Any parse also accepts signs, decimals and spaces, so it does not
                // require digits only.
                string folderToFind = fileNameWithoutExtension.Substring(0, 6) + "*.rpf";
                // This throws if the System Reports folder does not exist.
                string[] reportFiles = Directory.GetFiles(SystemReportsFolder, folderToFind);
                if (reportFiles.Length > 0)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion Private methods
    }
}
