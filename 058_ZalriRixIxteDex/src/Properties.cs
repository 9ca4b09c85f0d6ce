/*
 * Supplies fixed settings: a constant vendor code, and the application folder that holds the
 * registration DLL. The folder is found by probing under the ProgramFiles location first, then
 * under ProgramFiles(x86), and the first folder that exists wins.
 */
using System;
using System.IO;

namespace ZalriRix.IxteDex
{
    public static class Properties
    {
        /// <summary>
        /// Returns the assigned Vendor Code
        /// </summary>
        /// <returns></returns>
        public static string GetVendorCode()
        {
            return "SMB029";
        }

        /// <summary>
        /// Returns the path to the Bratalin application
        /// </summary>
        /// <returns></returns>
        public static void GetBratalinApplicationFolder(out string pathToBratalinApp)
        {
            // Stays empty if neither folder exists, so callers must test for empty; Registration
            // treats an empty folder as a reason to skip its directory change.
            pathToBratalinApp = String.Empty;

            string programFiles = System.Environment.GetEnvironmentVariable("ProgramFiles");
            string programFilesX86 = System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");

            if (Directory.Exists(programFiles + "\\Bratalin Software\\Bratalin Forms\\SMB"))
            {
                pathToBratalinApp = programFiles + "\\Bratalin Software\\Bratalin Forms\\SMB"; ;
            }
            else if (programFilesX86 != null && 
                Directory.Exists(programFilesX86 + "\\Bratalin Software\\Bratalin Forms\\SMB"))
            {
                pathToBratalinApp = programFilesX86 + "\\Bratalin Software\\Bratalin Forms\\SMB";
            }
        }
    }
}
