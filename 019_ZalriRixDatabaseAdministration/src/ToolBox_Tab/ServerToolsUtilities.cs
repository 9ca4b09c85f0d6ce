/*
 * Helper routines for three tasks: starting the connected server's SQL profiler with an optional
 * trace template, and listing through WMI the disk shares whose folder matches a company files
 * layout. They also turn the counts from a support script run or an orphan cleanup into one status
 * sentence. The methods share no state and can be called in any order; only StartSQLProfiler
 * depends on Program.ConnectedServer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using Sage.Diagnostics;
using ZalriRix.PathUtilities;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// Internal utilities for use in ToolBoxTab of DatabaseAdministration application
    /// </summary>
    static class ServerToolsUtilities
    {
        /// <summary>
        /// Failures are logged through Log.Exception and not rethrown, so callers get no signal
        /// that the profiler did not start.
        /// </summary>
        internal static void StartSQLProfiler()
        {
            try
            {
                string sqlTraceTemplateFile = Path.Combine(PathHelper.RalviZoRootInstallationFolder, "SQLProfilerTemplate.tdf");
                if (!File.Exists(sqlTraceTemplateFile))
                {
                    // A missing template file is passed on as an empty path instead of being
                    // treated as an error.
                    sqlTraceTemplateFile = "";
                }
                Program.ConnectedServer.StartSQLProfiler(sqlTraceTemplateFile, "Sage 100 Contractor");
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
            }
        }

        internal static List<string> GetAllCompanySharesOnServer()
        {
            List<string> allCompanySharesOnServer = new List<string>();
            ObjectQuery query = new ObjectQuery("select * from win32_share");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            using (ManagementClass c = new ManagementClass("Win32_Share"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    // In Win32_Share, Type 0 denotes a disk drive share, so printer, IPC and
                    // administrative shares are skipped.
                    string shareType = mo["Type"].ToString();
                    if (shareType == "0")
                    {
                        string shareName = mo["Name"].ToString();
                        string shareFolder = mo["Path"].ToString();
                        // The share folder must end with the fixed company folders, then a folder
                        // named exactly like the share, then FILES, compared case-insensitively.
                        // For share X the path must end in '\COMPANY\X\FILES' after the fixed
                        // leading folder.
                        if (shareFolder.EndsWith(Path.Combine(@"\SAGE100CON\COMPANY", shareName, "FILES"), StringComparison.OrdinalIgnoreCase))
                        {
                            allCompanySharesOnServer.Add(shareName);
                        }
                    }
                }
            }
            return allCompanySharesOnServer;
        }

        /// <summary>
        /// Builds one status line from the counts, using words for one and digits for larger
        /// counts. For example, (2, 1) gives 'Script operation complete: 2 schema alterations made;
        /// one data row modified'. Zero or negative counts add nothing, and when both add nothing
        /// the message reports that no changes were made.
        /// </summary>
        internal static string HandleResultsForRunningSupportScript(int schemaAlterations, int rowsAffected)
        {
            string strResult = string.Empty;
            string schemaMsg = string.Empty;
            string schemaResultMsg = string.Empty;
            if (schemaAlterations > 1)
            {
                schemaResultMsg = schemaAlterations.ToString() + " schema alterations made";
            }
            else if (schemaAlterations == 1)
            {
                schemaResultMsg = "one schema alteration made";
            }
            string rowsAffectedResultMsg = string.Empty;
            if (rowsAffected > 1)
            {
                rowsAffectedResultMsg = rowsAffected.ToString() + " data rows modified";
            }
            else if (rowsAffected == 1)
            {
                rowsAffectedResultMsg = "one data row modified";
            }
            if ((schemaAlterations > 0) && (rowsAffected > 0))
            {
                schemaMsg = schemaResultMsg + "; " + rowsAffectedResultMsg;
            }
            else if (schemaAlterations > 0)
            {
                schemaMsg = schemaResultMsg;
            }
            else if (rowsAffected > 0)
            {
                schemaMsg = rowsAffectedResultMsg;
            }
            if (schemaMsg.Length > 0)
            {
                strResult = "Script operation complete: " + schemaMsg;
            }
            else
            {
                strResult = "Script operation complete: no changes were made to the database";
            }
            return strResult;
        }

        /// <summary>
        /// Forms the plural by appending 's' to the type. With one orphan found, the removed count
        /// only decides between 'removed' and 'could not be removed'. For example, (3, 2, "table")
        /// gives '3 orphaned tables found; 2 removed', and (3, 3, "table") gives '3 orphaned tables
        /// found and removed'.
        /// </summary>
        internal static string HandleResultsForRemovalOfOrphans(int numberOrphansFound, int numberOrphansRemoved, string singularOrphanType)
        {
            string result = string.Empty;
            if (numberOrphansFound == 0)
            {
                result = "No orphaned " + singularOrphanType + "s found";
            }
            else if (numberOrphansFound == 1)
            {
                if (numberOrphansRemoved == 1)
                {
                    result = "One orphaned " + singularOrphanType + " found and removed";
                }
                else
                {
                    result = "One orphaned " + singularOrphanType + " found but could not be removed";
                }
            }
            else if (numberOrphansRemoved == numberOrphansFound)
            {
                result = numberOrphansFound.ToString() + " orphaned " + singularOrphanType + "s found and removed";
            }
            else
            {
                result = numberOrphansFound.ToString() + " orphaned " + singularOrphanType + "s found; " + numberOrphansRemoved.ToString() + " removed";
            }
            return result;
        }
    }
}
