/*
 * Migrates files from a legacy install tree (found by PathHelper.LegacyMB7Root) and from the
 * program install folder into per-user and machine-wide data folders. MoveFolderStructure first
 * has PathHelper create the destination folders, then runs each copy step with the delete flag
 * off, so that path only copies and leaves every source in place. Each step skips a file whose
 * destination already exists, so running it again keeps earlier results and nothing is
 * overwritten. With the delete flag on, copies become moves and sources are removed.
 * IsCustomReport and IsCustomReportForm decide which legacy report files count as user-made and
 * get carried over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// Class to work with legacy MB7 and new Win7 (and higher OS) folders.
    /// </summary>
    public class FolderStructureManager
    {
        /// <summary>
        /// Copies legacy MB7\Programs files and folders to their Windows 7 (or higher OS) locations.
        /// </summary>
        public static void MoveFolderStructure()
        {
            // Make sure the PathHelper cached paths exist.
            PathHelper.EnsureAppDataPathsExist();

            // Copy legacy miscellaneous files from the legacy MB7\Programs folder to the user's application data folder.
            FolderStructureManager.CopyMiscellaneousFiles(false);

            // Copy legacy custom report files and shared report files to the user's custom reports folder.
            FolderStructureManager.CopyReportFiles(false);

            // Copy legacy user report form files from the legacy MB7\Report Forms folder to the user's report forms folder.
            FolderStructureManager.CopyReportForms(false);

            // Copy legacy map files from the legacy MB7\Programs folder to the user's application data folder.
            FolderStructureManager.CopyUserMapsFiles(false);

            // Copy the legacy BratalinRegInfo.dta file to the common application data folder.
            FolderStructureManager.CopyBratalinRegInfoFile(false);
        }

        /// <summary>
        /// Seeds the per-user data folder with two files shipped in the install folder; unlike
        /// CopyMiscellaneousFiles, the source here is PathHelper.ProgramsFolder, not the legacy
        /// root.
        /// </summary>
        public static void InitializeUserFiles()
        {
            InitializeUserFile("SMBfax.cov");
            InitializeUserFile("User Dictionary.tlx");
        }
        /// <summary>
        /// Copies only when the source exists and the destination does not, so a user's edited copy
        /// is kept; there is no catch, so a failed copy reaches the caller.
        /// </summary>
        private static void InitializeUserFile(string fileName)
        {
            string destFile = Path.Combine(PathHelper.UserAppDataRoot, fileName);
            string sourceFile = Path.Combine(PathHelper.ProgramsFolder, fileName);
            if (File.Exists(sourceFile) && !File.Exists(destFile))
            {
                File.Copy(sourceFile, destFile);
            }
        }

        public static void CopyBratalinRegInfoFile(bool deleteOldFilesWhenDone)
        {
            // Any exception from a copy or a delete is swallowed, so this never fails its caller;
            // a failed copy also skips the deletes, since control jumps straight to the catch.
            try
            {
                string regInfoFile = Path.Combine(PathHelper.CommonApplicationDataFolder, "BratalinRegInfo.dta");

                // Nothing happens once the machine-wide file exists, the deletes included, so old
                // sources are removed only on a call that found the destination missing.
                if (!File.Exists(regInfoFile))
                {
                    string regInfoSourceFile1 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Bratalin Software\Bratalin Forms\SMB\BratalinRegInfo.dta");
                    string regInfoSourceFile2 = Path.Combine(PathHelper.LegacyMB7Root, @"Programs\BratalinRegInfo.dta");

                    // The per-user Bratalin copy wins over the one in the legacy MB7\Programs
                    // folder.
                    if (File.Exists(regInfoSourceFile1))
                    {
                        File.Copy(regInfoSourceFile1, regInfoFile);
                    }
                    else if (File.Exists(regInfoSourceFile2))
                    {
                        File.Copy(regInfoSourceFile2, regInfoFile);
                    }

                    // Both sources are deleted, including the one that was not the copy's source.
                    if (deleteOldFilesWhenDone)
                    {
                        if (File.Exists(regInfoSourceFile1))
                        {
                            // The attributes are reset first so that a read-only source can be
                            // deleted.
                            File.SetAttributes(regInfoSourceFile1, FileAttributes.Normal);
                            File.Delete(regInfoSourceFile1);
                        }

                        if (File.Exists(regInfoSourceFile2))
                        {
                            File.SetAttributes(regInfoSourceFile2, FileAttributes.Normal);
                            File.Delete(regInfoSourceFile2);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static void CopyUserMapsFiles(bool deleteOldFolderWhenDone)
        {
            // The source is <legacy root>\Programs\User Maps; because CopyFolderTree appends the
            // source folder's own name, the maps land in UserAppDataRoot\User Maps, the folder
            // PathHelper.UserMapsFolder names.
            string sourceFolder = string.Format("{0}\\{1}\\{2}", PathHelper.LegacyMB7Root, PathHelper.ProgramsFolderName, PathHelper.UserMapsFolderName);
            CopyFolderTree(sourceFolder, PathHelper.UserAppDataRoot, deleteOldFolderWhenDone);
        }

        /// <summary>
        /// Recreates currentfolderName as a child of parentFolder, named after its last path
        /// segment, and fills it recursively. Example: (C:\Old\Maps, D:\New, true) creates
        /// D:\New\Maps, moves C:\Old\Maps\a.map to D:\New\Maps\a.map, handles C:\Old\Maps\Sub the
        /// same way under D:\New\Maps, then deletes the emptied C:\Old\Maps.
        /// </summary>
        public static void CopyFolderTree(string currentfolderName, string parentFolder, bool deleteOldFolderWhenDone)
        {
            // A null, empty or missing source or destination makes the call a silent no-op.
            if (string.IsNullOrEmpty(currentfolderName) || !Directory.Exists(currentfolderName) || string.IsNullOrEmpty(parentFolder) || !Directory.Exists(parentFolder))
            {
                return;
            }

            // If currentfolderName ends with a separator, GetFileName returns an empty string and
            // the files go straight into parentFolder.
            string parentChildFolder = Path.Combine(parentFolder + "\\", Path.GetFileName(currentfolderName));
            if (!Directory.Exists(parentChildFolder))
            {
                Directory.CreateDirectory(parentChildFolder);
            }

            string[] files = Directory.GetFiles(currentfolderName);
            foreach (string file in files)
            {
                string destFile = Path.Combine(parentChildFolder + "\\", Path.GetFileName(file));
                // An existing destination file always wins; when deleting, the source file is
                // discarded instead of being written over it.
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

            // Children are handled after this folder's files, and each deletes itself when done,
            // so this folder is empty by the time it is deleted below.
            string[] childFolders = Directory.GetDirectories(currentfolderName);
            foreach (string childFolder in childFolders)
            {
                CopyFolderTree(childFolder, parentChildFolder, deleteOldFolderWhenDone);
            }
            if (deleteOldFolderWhenDone)
            {
                // The non-recursive delete needs every file and child folder to have been moved or
                // deleted above; anything left makes it throw, and nothing here catches that.
                Directory.Delete(currentfolderName);
            }
        }

        /// <summary>
        /// Copies four known files from &lt;legacy root&gt;\Programs into UserAppDataRoot, one call
        /// each, so one failing file does not stop the others.
        /// </summary>
        public static void CopyMiscellaneousFiles(bool deleteOldFilesWhenDone)
        {
            CopyProgramsFile("MainMenu.dta", deleteOldFilesWhenDone);
            CopyProgramsFile("PrinterSetD.dta", deleteOldFilesWhenDone);
            CopyProgramsFile("SMBfax.cov", deleteOldFilesWhenDone);
            CopyProgramsFile("User Dictionary.tlx", deleteOldFilesWhenDone);
        }
        private static void CopyProgramsFile(string fileName, bool deleteOldFileWhenDone)
        {
            string sourceFile = string.Format("{0}\\{1}\\{2}", PathHelper.LegacyMB7Root, PathHelper.ProgramsFolderName, fileName);
            string destFile = Path.Combine(PathHelper.UserAppDataRoot, fileName);

            // A missing source or an existing destination leaves both files untouched.
            if (File.Exists(sourceFile) && (!File.Exists(destFile)))
            {
                try
                {
                    File.Copy(sourceFile, destFile);
                    // The source is deleted only after the copy succeeded, because a failed copy
                    // throws past this line into the catch.
                    if (deleteOldFileWhenDone)
                    {
                        File.Delete(sourceFile);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Carries report forms from &lt;legacy root&gt;\Report Forms to the user's report forms
        /// folder, taking only those IsCustomReportForm accepts by last write time. A file whose
        /// destination already exists is skipped and, even with the delete flag on, stays in the
        /// legacy folder. No I/O errors are caught here.
        /// </summary>
        public static void CopyReportForms(bool deleteOldFilesWhenDone)
        {
            string sourceFolder = Path.Combine(PathHelper.LegacyMB7Root, PathHelper.ReportFormsFolderName);
            if (Directory.Exists(sourceFolder))
            {
                string destFolder = PathHelper.UserCustomReportFormsFolder;
                string[] sourceReportFiles = Directory.GetFiles(sourceFolder);
                foreach (string sourceReportFile in sourceReportFiles)
                {
                    if (IsCustomReportForm(sourceReportFile))
                    {
                        string fileName = Path.GetFileName(sourceReportFile);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            string destFile = Path.Combine(destFolder, fileName);
                            if (!File.Exists(destFile))
                            {
                                if (deleteOldFilesWhenDone)
                                {
                                    File.Move(sourceReportFile, destFile);
                                }
                                else
                                {
                                    File.Copy(sourceReportFile, destFile);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the user's custom reports folder from two sources in order: first the legacy
        /// System Reports files that IsCustomReport accepts, then every file in the install
        /// folder's Custom Reports. Because existing destinations are skipped, a legacy report wins
        /// over a shared one with the same name.
        /// </summary>
        public static void CopyReportFiles(bool deleteOldFilesWhenDone)
        {
            // Copy custom report files from the legacy MB7\System Reports folder to the user's custom reports folder.

            string sourceFolder = Path.Combine(PathHelper.LegacyMB7Root, "System Reports");

            if (Directory.Exists(sourceFolder))
            {
                string[] sourceReportFiles = Directory.GetFiles(sourceFolder);
                foreach (string sourceReportFile in sourceReportFiles)
                {
                    if (IsCustomReport(sourceReportFile))
                    {
                        string fileName = Path.GetFileName(sourceReportFile);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            string destFile = Path.Combine(PathHelper.UserCustomReportsFolder, fileName);
                            if (!File.Exists(destFile))
                            {
                                if (deleteOldFilesWhenDone)
                                {
                                    File.Move(sourceReportFile, destFile);
                                }
                                else
                                {
                                    File.Copy(sourceReportFile, destFile);
                                }
                            }
                        }
                    }
                }
            }

            // Copy shared report files from the programs Custom Reports folder to the user's custom reports folder.
            string sharedReportsFolder = Path.Combine(PathHelper.ProgramsFolder, "Custom Reports");
            // This second source lies under PathHelper.ProgramsFolder rather than the legacy root,
            // and its files pass through no name filter.
            if (Directory.Exists(sharedReportsFolder))
            {
                string[] sharedReportFiles = Directory.GetFiles(sharedReportsFolder);
                foreach (string sharedReportFile in sharedReportFiles)
                {
                    string fileName = Path.GetFileName(sharedReportFile);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        string destFile = Path.Combine(PathHelper.UserCustomReportsFolder, fileName);
                        if (!File.Exists(destFile))
                        {
                            if (deleteOldFilesWhenDone)
                            {
                                File.Move(sharedReportFile, destFile);
                            }
                            else
                            {
                                File.Copy(sharedReportFile, destFile);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works inside one drive's legacy tree: accepted reports in
        /// &lt;drive&gt;\&lt;LegacyProgramsFolderRelativePath&gt;\System Reports go to the Custom
        /// Reports folder beside it. That destination folder is not created here, so it must
        /// already exist or the copy or move throws.
        /// </summary>
        public static void CopySharedReportFiles(string drive, bool deleteOldFilesWhenDone)
        {
            // Copy custom report files from drive \MB7\System Reports folder to drive \MB7\Custom Reports folder.
            string sourceFolder = Path.Combine(drive, PathHelper.LegacyProgramsFolderRelativePath + @"\System Reports");

            if (Directory.Exists(sourceFolder))
            {
                string[] sourceReportFiles = Directory.GetFiles(sourceFolder);
                foreach (string sourceReportFile in sourceReportFiles)
                {
                    if (IsCustomReport(sourceReportFile))
                    {
                        string fileName = Path.GetFileName(sourceReportFile);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            string destFile = Path.Combine(drive, PathHelper.LegacyProgramsFolderRelativePath + "\\Custom Reports\\" + fileName);
                            if (!File.Exists(destFile))
                            {
                                if (deleteOldFilesWhenDone)
                                {
                                   File.Move(sourceReportFile, destFile);
                                }
                                else
                                {
                                    File.Copy(sourceReportFile, destFile);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for an existing file whose last write time, in local time as
        /// File.GetLastWriteTime returns it, is on or after the cutoff below; a null, empty or
        /// missing path gives false.
        /// </summary>
        private static bool IsCustomReportForm(string reportFormPath)
        {
            if (string.IsNullOrEmpty(reportFormPath))
            {
                return false;
            }

            // Report forms written on or after November 2, 2000 are treated as custom.
            DateTime minDateTime = new DateTime(2000, 11, 2);
            if (File.Exists(reportFormPath))
            {
                DateTime fileDate = File.GetLastWriteTime(reportFormPath);
                if (fileDate >= minDateTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Judges a report by its file name alone. Examples: Budget.rpf and Job05.RPF pass (05
        /// parses to 5, below 21), while Job25.rpf fails on its last two digits, 7000012.rpf on its
        /// prefix, and Budget.txt on its extension.
        /// </summary>
        private static bool IsCustomReport(string reportFilePath)
        {
            if (string.IsNullOrEmpty(reportFilePath))
            {
                return false;
            }

            // Check the file extension, which should be RPF
            if (string.Compare(Path.GetExtension(reportFilePath), ".RPF", StringComparison.OrdinalIgnoreCase) != 0) 
            {
                return false;
            }

            string fileName = Path.GetFileNameWithoutExtension(reportFilePath);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // If the name starts with 70000, it's a legacy report.
            if (fileName.Length >= 5 && fileName.StartsWith("70000"))
            {
                return false;
            }

            // If the name ends with a two-digit number from 21 to 99, it's not a custom report.
            int totalLength = fileName.Length;
            // Names of two characters or fewer skip the digit test, so 25.rpf is accepted; a pair
            // that does not parse, such as b1 in Job1.rpf, also leaves the name accepted.
            if (totalLength > 2)
            {
                string lastTwoChars = fileName.Substring(totalLength - 2, 2);
                int result = -1;
                if (int.TryParse(lastTwoChars, out result) && result >= 21 && result <= 99)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
