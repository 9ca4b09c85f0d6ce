/*
 * Turns a path on a mapped network drive into its UNC form through WNetGetUniversalName in
 * Mpr.dll, checks a path for characters System.IO.Path rejects, and tells whether a path's drive
 * is removable. ConvertAttachmentPathToUNC builds on UNCPathFromMappedFolder and then parses the
 * result as a Uri to report whether it is UNC.
 */
namespace ZalriRix.FileUtilities
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;

    public class PathUtils
    {
        /// <summary>
        /// Matches the native structure returned at info level 1: one string pointer, which the API
        /// aims at text stored later in the same buffer. PtrToStructure copies that text into a
        /// managed string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct UNIVERSAL_NAME_INFO
        {
            public string lpUniversalName;
        }

        private const int DRIVE_UNKNOWN = 0;
        private const int DRIVE_NO_ROOT_DIR = 1;
        private const int DRIVE_REMOVABLE = 2;
        private const int DRIVE_FIXED = 3;
        private const int DRIVE_REMOTE = 4;
        private const int DRIVE_CDROM = 5;
        private const int DRIVE_RAMDISK = 6;

        private const int UNIVERSAL_NAME_INFO_LEVEL = 1;
        private const int REMOTE_NAME_INFO_LEVEL = 2;

        private const int ERROR_MORE_DATA = 234;
        private const int NOERROR = 0;

        [DllImport("Mpr.dll")]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int WNetGetUniversalName(
           string lpLocalPath,
           [MarshalAs(UnmanagedType.U4)] int dwInfoLevel,
           IntPtr lpBuffer,
           [MarshalAs(UnmanagedType.U4)] ref int lpBufferSize);

        public static string ConvertAttachmentPathToUNC(string fileName, ref  bool isUNC)
        {
            string uncFileName = PathUtils.UNCPathFromMappedFolder(fileName);

            Uri resultURI;

            // isUNC is written only when the result parses as an absolute URI; otherwise the
            // caller's value stays. For example "\\host\share\a.txt" gives true and "C:\a.txt"
            // gives false.
            if (Uri.TryCreate(uncFileName, UriKind.Absolute, out resultURI))
            {
                 isUNC = resultURI.IsUnc;
            }

            return uncFileName;
        }

        static public string UNCPathFromMappedFolder(string filePath)
        {
            string uncPath = filePath;

            UNIVERSAL_NAME_INFO UNI;
            UNI.lpUniversalName = string.Empty;

            int bufferSize = 0;
            // This first call is a size probe. With bufferSize 0 the function answers
            // ERROR_MORE_DATA and stores the needed byte count in bufferSize, which sizes the
            // allocation. Any other result, such as for a local drive, returns filePath unchanged.
            int result = PathUtils.WNetGetUniversalName(filePath, PathUtils.UNIVERSAL_NAME_INFO_LEVEL, (IntPtr)IntPtr.Size, ref bufferSize);

            if (result == ERROR_MORE_DATA)
            {
                IntPtr intPtr = Marshal.AllocHGlobal(bufferSize);

                try
                {
                    result = PathUtils.WNetGetUniversalName(filePath, UNIVERSAL_NAME_INFO_LEVEL, intPtr, ref bufferSize);

                    if (result == NOERROR)
                    {
                        UNI = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(intPtr, typeof(UNIVERSAL_NAME_INFO));

                        uncPath = UNI.lpUniversalName;
                    }
                }
                finally
                {
                    // Runs in finally so the unmanaged buffer is released even if marshaling
                    // throws; the string has already been copied out.
                    Marshal.FreeHGlobal(intPtr);
                }
            }

            return uncPath;
        }

        /// <summary>
        ///  validates path and file name to work with System.IO.Path
        /// </summary>
        /// <param name="fullyQualifiedFileName">fully qualified file name</param>
        /// <returns>returns true if no invalid characters exist</returns>
        public static bool IsValidPathAndFileName(string fullyQualifiedFileName)
        {
            if (String.IsNullOrEmpty(fullyQualifiedFileName))
                return false;

            // Get Invalid Path Chars
            char[] outboundInvalidPathChars = Path.GetInvalidPathChars();

            // Test for bad characters in Path
            foreach (char invalidChar in outboundInvalidPathChars)
            {
                if (fullyQualifiedFileName.Contains(invalidChar))
                    return false;
            }

            //Split up to file name allowing for path as well.
            string outboundFilename = Path.GetFileName(fullyQualifiedFileName);

            // Get Invalid File Name chars
            char[] outboundInvalidFilenameChars = Path.GetInvalidFileNameChars();

            // Test for bad characters in fileName    
            foreach (char invalidChar in outboundInvalidFilenameChars)
            {
                // Only the file-name part is checked here, because directory separators are
                // themselves invalid file-name characters and would reject every full path. For
                // example "C:\dir\a*.txt" is rejected because '*' is not allowed in Windows file
                // names.
                if (outboundFilename.Contains(invalidChar))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// test if path is to a removable drive
        /// </summary>
        /// <param name="path">the path to test</param>
        /// <returns>true if the path is to a removable media such as USB thumb drive</returns>
        public static bool IsPathToRemovableMedia(string path)
        {
            bool isPathToRemovableMedia = false;

            try
            {
                // The drive letter is the text before the first ':', so "E:\data\f.txt" gives "E".
                // A path without ':' makes Substring throw, and a null path throws too; both end
                // in the catch and return false.
                string driveLetter = path.Substring(0, path.IndexOf(":"));
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    // Drive names such as "E:\" are cut the same way. The comparison is
                    // case-sensitive, and the first matching drive decides the answer.
                    if (drive.Name.Substring(0, drive.Name.IndexOf(":")) == driveLetter)
                    {
                        return drive.DriveType == DriveType.Removable; 
                    }
                }
            }
            catch
            {
                // Disregard
            }

            return isPathToRemovableMedia;
        }
    }
}
