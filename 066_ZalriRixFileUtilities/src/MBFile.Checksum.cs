namespace ZalriRix.FileUtilities
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography;

    public partial class MBFile
    {
        /// <summary>
        /// True when the file exists, its MD5 checksum (hex) is the expected one, and, when a company
        /// name is given, its version information names that company.
        /// </summary>
        public static bool IsExpectedFile(string fileName, string expectedChecksum, string companyName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            string checksum;
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(fileName))
                checksum = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");

            if (!string.IsNullOrEmpty(expectedChecksum) && !string.Equals(checksum, expectedChecksum, StringComparison.OrdinalIgnoreCase))
                return false;

            return string.IsNullOrEmpty(companyName)
                || string.Equals(FileVersionInfo.GetVersionInfo(fileName).CompanyName, companyName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
