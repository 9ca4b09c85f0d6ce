namespace ZalriRix.FileUtilities
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using ZalriRix.PathUtilities;

    public partial class MBFile
    {
        /// <summary>
        /// Returns "major.minor.build" from the product version of the executable in the programs
        /// folder, or an empty string if it is absent.
        /// </summary>
        public static string GetVersion()
        {
            string fileLoc = Path.Combine(PathHelper.ProgramsFolder, "RalviZo.exe");

            if (File.Exists(fileLoc))
            {
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fileLoc);
                return string.Format("{0}.{1}.{2}", fileVersionInfo.ProductMajorPart.ToString(), fileVersionInfo.ProductMinorPart.ToString(), fileVersionInfo.ProductBuildPart.ToString());
            }

            return string.Empty;
        }

        // Tests for the existence of the given file.
        public static bool Exist(string path)
        {
            // Any exception while checking is treated as the file not existing.
            try
            {
                return File.Exists(path);
            }
            catch
            {
                // Disregard
            }

            return false;
        }

        public static bool DirExists(string DirName)
        {
            try
            {
                return Directory.Exists(DirName);
            }
            catch
            {
                // Disregard
            }

            return false;
        }

        // Create a file in the temp directory.
        public static string CreateUniqueFileNameInTempfile()
        {
            return CreateUniqueFileNameInTempfile(".tmp");
        }

        // Create a file in the temp directory.
        public static string CreateUniqueFileNameInTempfile(string fileExt)
        {
            // The name is the local long time with colons replaced by underscores, for example
            // 14:05:09 becomes "14_05_09" plus the extension.
            string strTimestamp = string.Empty;

            // Get the path name
            string tempFolder = PathHelper.TempFileFolder;
            string outFile;

            // Do until
            do
            {
                // Take the current time as a string
                strTimestamp = DateTime.Now.ToLongTimeString();
                strTimestamp = strTimestamp.Replace(":", "_");

                // Concat the folder, the timestamp and the extension to make up the new file name
                outFile = tempFolder + strTimestamp + fileExt;
            }

            // Loop while a file named outFile exists
            while (Exist(outFile));

            return outFile;
        }

        // Delete an existing file.
        public static void Fil_Kil_Fle(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch
            {
                // Disregard
            }
        }

        // Read file and return image object.
        // Also pass file name by refrence so
        // that it can be saved for writing.
        public static Image LoadImage(ref string path)
        {
            // With no path given, the user picks a picture; the chosen path is written back
            // through the ref parameter.
            Image result = null;
            if (path == null || path.Length == 0)
            {
                OpenFileDialog openDlg = new OpenFileDialog();
                openDlg.Title = "Assign Picture";
                openDlg.Filter = "Picture files (*.bmp,*.gif,*.jpg)|*.bmp;*.gif;*.jpg";
                // FilterIndex is one-based, and the filter above has a single entry.
                openDlg.FilterIndex = 2;
                openDlg.RestoreDirectory = true;

                if (openDlg.ShowDialog() == DialogResult.OK)
                {
                    path = openDlg.FileName;
                }
            }

            if (path != null && path.Length > 0 && Exist(path))
            {
                // Image.FromFile keeps the file locked until the returned image is disposed.
                result = Image.FromFile(path);
            }
            else
            {
                 // The ref path is replaced with the placeholder picture's path, so callers see
                 // the substitute path rather than the one they passed in; null is returned if
                 // that picture is missing too.
                 path = Path.Combine(PathHelper.ProgramsFolder, "ImgNtFnd.bmp");

                if (Exist(path))
                {
                    result = Image.FromFile(path);
                }
            }

            return result;
        }

        /// <summary>
        /// Tests if the user has permission to list the contents of a folder
        /// </summary>
        /// <param name="path">the folder to test</param>
        /// <returns>true if the folder is access</returns>
        public static bool UserCanListFolderContents(string path, out string errMessage)
        {
            bool hasFileAccess = true;
            errMessage = string.Empty;

            // A folder that does not exist is reported as accessible, and only
            // UnauthorizedAccessException counts as a denial.
            if (Directory.Exists(path))
            {
                // test to see if the user can get files
                try
                {
                    Directory.GetFiles(path);
                }
                catch (UnauthorizedAccessException)
                {
                    hasFileAccess = false;
                    errMessage = "Unable to continue: This function requires accessing a complete list of all files in your company folder. You have been denied this permission by your system administrator.";

                    return hasFileAccess;
                }

                // test to see if the user can get folders
                try
                {
                    Directory.GetDirectories(path);
                }
                catch (UnauthorizedAccessException)
                {
                    hasFileAccess = false;
                    errMessage = "Unable to continue: This function requires accessing a complete list of all files in your company folder. You have been denied this permission by your system administrator.";
                }
            }

            return hasFileAccess;
        }

        // Delete an existing file.
        public static void Delete(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch
            {
                // Disregard
            }
        }
    }
}
