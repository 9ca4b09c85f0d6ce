using System;
using System.IO;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// One-time migration of per-user files from the legacy folders to the SQL-era folders, plus
    /// seeding of default user files.
    /// </summary>
    public class FolderStructureManager
    {
        // Constructor
        public FolderStructureManager() { }
         
        /// <summary>
        /// Moves files from old 19.0 SAFE folder structure to new 200 SQL folder structure
        /// </summary>
        /// <param name="loginName">User login name</param>
        public static void MoveFolderStructure(string loginName)
        {
            // The destination app data folders must exist before any copy, since File.Copy does
            // not create directories.
            PathHelper.EnsureAppDataPathsExist(loginName);                        
            CopyMiscellaneousFiles(loginName, false);
            CopyCustomReports(loginName, false);
            CopyReportForms(loginName, false);
            CopyUserMaps(loginName, false);
            // Every step runs as a copy (false), so the legacy files remain in place after
            // migration.
            CopyBratalinRegInfoFile(false);
        }

        /// <summary>
        /// Initialize several different files in the user application data folder
        /// </summary>
        /// <param name="loginName">User login name</param>
        public static void InitializeUserFiles(string loginName)
        {
            InitializeUserFile(loginName, "SMBfax.cov");
            InitializeUserFile(loginName, "User Dictionary.tlx");
        }

        /// <summary>
        /// Initialize a file in the user application data folder
        /// </summary>
        /// <param name="loginName">User login name</param>
        /// <param name="fileName">Name of file to initialize</param>
        private static void InitializeUserFile(string loginName, string fileName)
        {
            string userFile = Path.Combine(PathHelper.UserAppDataRootSQL(loginName), fileName);
            string initialFile = Path.Combine(PathHelper.ProgramsFolder, fileName);
            if (File.Exists(initialFile) && !File.Exists(userFile))
            {
                File.Copy(initialFile, userFile);
            }
        }

        /// <summary>
        /// Copy BratalinRegInfo.dta from the legacy common application data folder to the SQL common application data folder,
        /// if it is not there yet, and optionally delete the old file.
        /// </summary>
        /// <param name="deleteOldFilesWhenDone">true if you want to delete the copied files, false if you don't</param>
        public static void CopyBratalinRegInfoFile(bool deleteOldFilesWhenDone)
        {
            try
            {
                string newFileLocation = Path.Combine(PathHelper.CommonApplicationDataFolderSQL, "BratalinRegInfo.dta"); // "C:\...\Common\BratalinRegInfo.dta"
                // Nothing is done, including any delete, when the new file already exists; the old
                // file then stays even when deletion was requested.
                if (!File.Exists(newFileLocation))
                {
                    string oldFileLocation = Path.Combine(PathHelper.CommonApplicationDataFolderLegacy, "BratalinRegInfo.dta"); // "C:\...\Common\BratalinRegInfo.dta"
                    if (File.Exists(oldFileLocation))
                    {
                        File.Copy(oldFileLocation, newFileLocation);
                    }

                    // The delete runs even when no copy happened in this call, but only if the old
                    // file still exists; read-only is cleared first because Delete fails on
                    // read-only files.
                    if (deleteOldFilesWhenDone && File.Exists(oldFileLocation))
                    {
                        File.SetAttributes(oldFileLocation, FileAttributes.Normal);
                        File.Delete(oldFileLocation);
                    }
                }
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
        }             

        // --------- From 18.0 Mover ---------------        
        /// <summary>
        /// Copy the custom user maps from the old location in Program Files in the Shared\UserMaps folder to the new app data folder.
        /// If OneTimeCopiedV19UserMapsCompleted was not set in registry, copy all files and folders under the Shared\UserMaps folder
        /// and mark the registry setting as complete only after that.
        /// </summary>
        /// <param name="deleteOldFolderWhenDone">true if you want to delete the copied files after copy(move rather than copy), false if you don't</param>
        public static void CopyUserMaps(string loginName, bool deleteOldFolderWhenDone)
        {
            string settingName = "OneTimeCopiedV19UserMapsCompleted";
            // A one-time flag: once set, maps are never migrated again for any user on this
            // machine.
            if (!Sage.Settings.Application.IsSet(settingName))
            {
                if (Directory.Exists(Path.Combine(PathHelper.UserAppDataRootSQL(loginName), PathHelper.UserMapsFolderName)))
                {
                    //If the User Maps folder already exist in AppData, then it was created in V200 (or newer) and does not need to be moved.  Prevent the software from checking this
                    //if & when the user moves workstations.
                    Sage.Settings.Application.SetSetting(settingName);
                }
                else
                {
                    // The flag is set even when the legacy folder is missing, since CopyFolderTree
                    // then returns silently.
                    CopyFolderTree(PathHelper.UserMapsFolderLegacy, PathHelper.UserMapsFolderSQL(loginName), deleteOldFolderWhenDone);
                    Sage.Settings.Application.SetSetting(settingName);
                }
            }
        }

        /// <summary>
        /// Copy an entire folder structure.  Loops are recursive.  Called by CopyUserMaps.
        /// </summary>
        /// <param name="currentfolderName">The folder or directory to copy files from</param>
        /// <param name="parentFolder">The destination folder or directory</param>
        /// <param name="deleteOldFolderWhenDone">true if you want to delete the copied files after copy(move rather than copy), false if you don't</param>
        public static void CopyFolderTree(String currentfolderName, string parentFolder, bool deleteOldFolderWhenDone)
        {
            // Both folders must already exist; otherwise the call does nothing and reports
            // nothing.
            if (String.IsNullOrEmpty(currentfolderName) || !Directory.Exists(currentfolderName) ||
                String.IsNullOrEmpty(parentFolder) || !Directory.Exists(parentFolder))
            {
                return;
            }
            string newFolder = Path.Combine(parentFolder, Path.GetFileName(currentfolderName));
            if (!Directory.Exists(newFolder))
            {
                Directory.CreateDirectory(newFolder);
            }

            //Copy all of the files into the directory
            String[] files = Directory.GetFiles(currentfolderName);
            foreach (string file in files)
            {
                string destFile = Path.Combine(newFolder, Path.GetFileName(file));
                if (!File.Exists(destFile))
                {
                    if (deleteOldFolderWhenDone)
                    {
                        File.Move(file, destFile);
                    }
                    else
                    {
                        File.Copy(file, destFile);
                    }
                }
                else if (deleteOldFolderWhenDone)
                {
                    File.Delete(file);
                }
            }

            //Now let's get the subfolders of the current folder and loop through them recursively
            string[] folders = Directory.GetDirectories(currentfolderName);
            foreach (string folder in folders)
            {
                CopyFolderTree(folder, newFolder, deleteOldFolderWhenDone);
            }

            // Directory.Delete without recursion fails if anything remains, for example a file
            // that could not be moved.
            if (deleteOldFolderWhenDone)
            {
                Directory.Delete(currentfolderName);
            }
        }

        /// <summary>
        /// Copy miscellaneous files which do not have their own function or method.
        /// If OneTimeCopiedV19MiscellaneousFilesCompleted was not set in the registry, copy several miscelaneous user files.
        /// </summary>
        /// <param name="deleteOldFilesWhenDone">true if you want to delete the copied files, false if you don't</param>
        public static void CopyMiscellaneousFiles(string loginName, bool deleteOldFilesWhenDone)
        {
            // For now we are copying PrinterSetD.dta, SMBfax.cov, and User Dictionary.tlx.
            string settingName = "OneTimeCopiedV19MiscellaneousFilesCompleted";
            // The flag is set after the three attempts even if a copy failed, because
            // CopyProgramsFile logs and swallows errors.
            if (!Sage.Settings.Application.IsSet(settingName))
            {
                CopyProgramsFile(loginName, "PrinterSetD.dta", deleteOldFilesWhenDone);
                CopyProgramsFile(loginName, "SMBfax.cov", deleteOldFilesWhenDone);
                CopyProgramsFile(loginName, "User Dictionary.tlx", deleteOldFilesWhenDone);
                Sage.Settings.Application.SetSetting(settingName);
            }
        }

        /// <summary>
        /// Copy a miscellaneous programs file from the legacy user app data folder to the SQL user app data folder.
        /// </summary>
        /// <param name="fileName">name of the file to copy, such as SMBfax.cov</param>
        /// <param name="deleteOldFileWhenDone">true if you want to delete the copied files, false if you don't</param>
        private static void CopyProgramsFile(string loginName, string fileName, bool deleteOldFileWhenDone)
        {
            string oldPathName = Path.Combine(PathHelper.UserAppDataRootLegacy, fileName);
            string newPathName = Path.Combine(PathHelper.UserAppDataRootSQL(loginName), fileName);
            // Existing destination files are never replaced; the old file is deleted only after a
            // successful copy.
            if (File.Exists(oldPathName) && !File.Exists(newPathName))
            {
                try
                {
                    File.Copy(oldPathName, newPathName);
                    if (deleteOldFileWhenDone)
                    {
                        File.Delete(oldPathName);
                    }
                }
                catch (Exception e)
                {
                    Sage.Diagnostics.Log.Exception(e, "", "");
                }
            }
        }

        /// <summary>
        /// Copy the shared user report form files from the legacy report forms folder to the new location in app data.
        /// If OneTimeCopiedV19ReportFormsCompleted was not set, copy all files in that folder whose last write time
        /// is on or after 2000/11/02 and mark the setting as complete only after that.
        /// </summary>
        /// <param name="loginName">User login name</param>
        /// <param name="deleteOldFilesWhenDone">true if you want to delete the copied files, false if you don't</param>
        public static void CopyReportForms(string loginName, bool deleteOldFilesWhenDone)
        {
            string settingName = "OneTimeCopiedV19ReportFormsCompleted";
            // The flag is set even when the legacy folder is missing, so the scan never runs again
            // on this machine.
            if (!Sage.Settings.Application.IsSet(settingName))
            {
                if (Directory.Exists(PathHelper.UserCustomReportFormsFolderLegacy))
                {
                    string destFolder = PathHelper.UserCustomReportFormsFolderSQL(loginName);
                    string[] files = Directory.GetFiles(PathHelper.UserCustomReportFormsFolderLegacy);
                    foreach (string file in files)
                    {
                        if (IsCustomReportForm(file))
                        {
                            string fileName = Path.GetFileName(file);
                            if (!String.IsNullOrEmpty(fileName))
                            {
                                string newLocation = Path.Combine(destFolder, fileName);
                                if (!File.Exists(newLocation))
                                {
                                    if (deleteOldFilesWhenDone)
                                    {
                                        File.Move(file, newLocation);
                                    }
                                    else
                                    {
                                        File.Copy(file, newLocation);
                                    }
                                }
                            }
                        }
                    }
                }
                Sage.Settings.Application.SetSetting(settingName);
            }
        }
        
        /// <summary>
        /// Copy the custom user report files from the legacy custom reports folder to the new location in app data.
        /// If OneTimeCopiedV19CustomReportsCompleted was not set, copy all .RPF files in that folder whose name does not
        /// begin with 70000 and does not end in a number from 21 to 99, and mark the setting as complete only after that is done.
        /// </summary>
        /// <param name="loginName">User login name</param>
        /// <param name="deleteOldFilesWhenDone">true if you want to delete the copied files, false if you don't</param>
        public static void CopyCustomReports(string loginName, bool deleteOldFilesWhenDone)
        {
            string settingName = "OneTimeCopiedV19CustomReportsCompleted";
            if (!Sage.Settings.Application.IsSet(settingName))
            {
                // Path.Combine over a single element just returns that path.
                string sourceFolder = Path.Combine(new string[] { PathHelper.UserCustomReportsFolderLegacy });
                if (Directory.Exists(sourceFolder))
                {
                    string[] files = Directory.GetFiles(sourceFolder);
                    foreach (string file in files)
                    {
                        if (IsCustomReport(file))
                        {
                            string fileName = Path.GetFileName(file);
                            if (!String.IsNullOrEmpty(fileName))
                            {
                                string newLocation = Path.Combine(PathHelper.UserCustomReportsFolderSQL(loginName), fileName);
                                if (!File.Exists(newLocation))
                                {
                                    if (deleteOldFilesWhenDone)
                                    {
                                        File.Move(file, newLocation);
                                    }
                                    else
                                    {
                                        File.Copy(file, newLocation);
                                    }
                                }
                            }
                        }
                    }
                }
                Sage.Settings.Application.SetSetting(settingName);
            }
        }

        //***********************************  MISCELLANEOUS FUNCTIONS ****************************************

        /// <summary>
        /// Check a report form file path and name to determine whether it is a custom report form.
        /// Files last modified before 11/02/2000 (the original build date of the product) are not treated as custom forms.
        /// </summary>
        /// <param name="reportFormPath">Full path & name of a report form to check</param>
        /// <returns>true if the file exists and was last written on or after 11/02/2000, false otherwise</returns>
        private static bool IsCustomReportForm(string reportFormPath)
        {
            if (String.IsNullOrEmpty(reportFormPath))
            {
                return false;
            }

            // Only files last written on or after this date count as custom forms; older ones are
            // left behind.
            DateTime productCreationDate = new DateTime(2000, 11, 2);
            if (File.Exists(reportFormPath))
            {
                // File.GetLastWriteTime returns the local date and time the reportFormPath file was last written.
                DateTime modDate = File.GetLastWriteTime(reportFormPath);
                // The comparison uses local time. For example, a file written 2000-11-01 23:59 is
                // excluded, while one written 2000-11-02 00:00 is included.
                if (modDate >= productCreationDate)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check report file path and name to determine whether it is a custom report path and name.  It isn't if it's not an .RPF file
        /// or if it has a standard product report file name.
        /// </summary>
        /// <param name="reportFilePath">A report file path and name</param>
        /// <returns>true if it is a custom report/form, false if it isn't.</returns>
        private static bool IsCustomReport(string reportFilePath)
        {
            if (String.IsNullOrEmpty(reportFilePath))
            {
                return false;
            }

            if (string.Compare(Path.GetExtension(reportFilePath), ".RPF", System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            string fileName = Path.GetFileNameWithoutExtension(reportFilePath);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Any name that starts with 70000 is treated as a standard report and is not migrated.
            if (fileName.Length >= 5 && fileName.StartsWith("70000"))
            {
                return false;
            }

            // Names ending in a number from 21 to 99 are standard product reports
            int len = fileName.Length;
            if (len > 2)
            {
                // Looks only at the last two characters. For example, "Job45" gives 45 and is
                // excluded, "Job05" gives 5 and is kept, and "Job1A" fails to parse and is kept.
                // Names of two characters or fewer skip this test.
                string right2 = fileName.Substring(len - 2, 2);
                int ia = -1;

                if (int.TryParse(right2, out ia) && ia >= 21 && ia <= 99)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
