using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.CodeBase.DB;
using ZalriRix.CodeBase.Utility;
using ZalriRix.PathUtilities;

namespace ZalriRix.DB
{
    /// <summary>
    /// Contains the static methods for the User Access Control class
    /// </summary>
    public static class UACManager
    {
        #region Variables

        /// <summary>
        /// A FoxPro table is its data (.dbf), memo (.fpt) and index (.cdx) files. Copy and delete
        /// both walk this list, so an extension added here applies to both.
        /// </summary>
        private static readonly List<string> _tableFileExtensions = new List<string>() { "dbf", "fpt", "cdx" };

        #endregion

        #region Methods

        /// <summary>
        /// Copies a FoxPro table to the temp location
        /// </summary>
        /// <param name="sourceFolder">the source folder</param>
        /// <param name="tableName">the table name</param>
        public static void CopyFoxProTableToTempLocation(string sourceFolder, string tableName)
        {
            CopyFoxProTableToTempLocation(sourceFolder, tableName, PathHelper.TempFileFolder);
        }

        /// <summary>
        /// Copies a FoxPro table to the temp location
        /// </summary>
        /// <param name="sourceFolder">the source folder</param>
        /// <param name="tableName">the table name</param>
        /// <param name="tempLocationFolder">Allows location to be partially overridden</param>
        public static void CopyFoxProTableToTempLocation(string sourceFolder, string tableName, string tempLocationFolder)
        {
            // Any exception ends the loop and is swallowed, so a failure partway can leave some
            // files copied and others not, with nothing reported to the caller.
            try
            {
                // Earlier copies go first because File.Copy without overwrite throws when the
                // target exists.
                DeleteFoxProTableFromTempLocation(tableName, tempLocationFolder);
                string fileName;
                foreach (string ext in _tableFileExtensions)
                {
                    fileName = string.Format("{0}.{1}", tableName, ext);
                    // Absent files are skipped, so a table without memo or index copies only what
                    // exists.
                    if (File.Exists(Path.Combine(sourceFolder, fileName)))
                        File.Copy(Path.Combine(sourceFolder, fileName), Path.Combine(tempLocationFolder, fileName));
                }
            }
            catch //just eat it.
            {
                //Presumbaly file doesn't exist or is in-use do nothing.
            }
        }

        /// <summary>
        /// Deletes a FoxPro table from the temp location
        /// </summary>
        /// <param name="tableName">the table name</param>
        public static void DeleteFoxProTableFromTempLocation(string tableName)
        {
            DeleteFoxProTableFromTempLocation(tableName, PathHelper.TempFileFolder);
        }

        /// <summary>
        /// Deletes a FoxPro table from the temp location
        /// </summary>
        /// <param name="tableName">the table name</param>
        /// <param name="tempLocationFolder">Allows location to be partially overridden</param>
        public static void DeleteFoxProTableFromTempLocation(string tableName, string tempLocationFolder)
        {
            try
            {
                string fileName;
                foreach (string ext in _tableFileExtensions)
                {
                    fileName = string.Format("{0}.{1}", tableName, ext);
                    if (File.Exists(Path.Combine(tempLocationFolder, fileName)))
                    {
                        // The table is closed by name before deleting, so an open handle does not
                        // block File.Delete.
                        CBFunctions.Dbs_CloseTableByName(Path.Combine(tempLocationFolder, fileName));
                        File.Delete(Path.Combine(tempLocationFolder, fileName));
                    }
                }
            }
            catch //just eat it. This is temporary table 
            {
                //Presumbaly file doesn't exist or is in-use do nothing.
            }
        }

        #endregion
    }
}
