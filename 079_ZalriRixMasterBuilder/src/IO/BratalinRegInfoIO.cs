using System;
using System.IO;
using System.Text;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.IO
{
    /// <summary>
    /// The saved Bratalin registration details: BratalinRegInfo.dta in the common application data
    /// folder (where FolderStructureManager.CopyBratalinRegInfoFile puts it), holding the customer
    /// ID, the registered company name and the federal employer ID, one to a line.
    /// </summary>
    internal static class BratalinRegInfoIO
    {
        private static string RegInfoFile
        {
            get { return Path.Combine(PathHelper.CommonApplicationDataFolderSQL, "BratalinRegInfo.dta"); }
        }

        /// <summary>
        /// Returns false, with every value empty, when the file is missing or holds fewer than
        /// three lines.
        /// </summary>
        internal static bool ReadRegInfoFile(out string companyID, out string companyRegisteredName, out string federalID)
        {
            companyID = string.Empty;
            companyRegisteredName = string.Empty;
            federalID = string.Empty;

            try
            {
                if (!File.Exists(RegInfoFile))
                    return false;

                string[] lines = File.ReadAllLines(RegInfoFile, Encoding.Default);
                if (lines.Length < 3)
                    return false;

                companyID = lines[0];
                companyRegisteredName = lines[1];
                federalID = lines[2];
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                return false;
            }
        }

        internal static bool WriteRegInfoFile(string companyID, string companyRegisteredName, string federalID)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(RegInfoFile));
                File.WriteAllLines(RegInfoFile, new[] { companyID, companyRegisteredName, federalID }, Encoding.Default);
                return true;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                return false;
            }
        }

        internal static void RemoveRegInfoFile()
        {
            try
            {
                if (File.Exists(RegInfoFile))
                {
                    File.SetAttributes(RegInfoFile, FileAttributes.Normal);
                    File.Delete(RegInfoFile);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }
        }
    }
}
