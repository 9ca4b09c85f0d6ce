using System;
using System.IO;

namespace AuditFileDLL
{
    /// <summary>
    /// Paths in the audit file are kept relative to the company directory (the audit file's own
    /// folder, once one is opened; the application directory before that), so the file does not
    /// depend on where the data is installed.
    /// </summary>
    public static class PathHandling
    {
        private static string companyDir;

        private static string BaseDir
        {
            get { return companyDir ?? AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static void SetCompanyDirFromPath(string path)
        {
            companyDir = Path.GetDirectoryName(Path.GetFullPath(path));
        }

        public static string ConvertPathToAbsolute(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path)) { return path; }
            return Path.Combine(BaseDir, path);
        }

        public static string ConvertPathToRelative(string path)
        {
            if (string.IsNullOrEmpty(path)) { return path; }
            var baseDir = BaseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? path.Substring(baseDir.Length) : path;
        }
    }
}
