/*
 * Turns a data path into a drive-letter path. For a UNC path it takes the part before \MB7\ and
 * reuses a letter from Z: down to E: already showing that share. Otherwise it picks the highest
 * letter whose lookup comes back empty. It maps the share to that letter and rebuilds the path on
 * it. A local path only gets a trailing backslash.
 */
using System;
using ZalriRix.Sara;
using ZalriRix.DB;
using ZalriRix.PathUtilities;

namespace ZalriRix.Sara
{
    internal class Utilities
    {
        internal static string GetDataPathFromUNC(string taskSchedulerDataPath)
        {
            string dataPath = string.Empty;
            if (IsUNCPath(taskSchedulerDataPath))
            {
                string mb7Parent = GetMB7ParentFromUNCPath(taskSchedulerDataPath);
                string driveLetter = GetDriveMappingForPath(mb7Parent);
                if (!string.IsNullOrEmpty(driveLetter))
                {
                    // The mapping result code is ignored; the path is built from driveLetter
                    // either way.
                    NetworkUtilities.MapNetworkDrive(mb7Parent, driveLetter);
                }
                else
                {
                    // Passing an empty string finds the highest letter whose lookup returns an
                    // empty remote name.
                    driveLetter = GetDriveMappingForPath(string.Empty);
                    if (!string.IsNullOrEmpty(driveLetter))
                    {
                        NetworkUtilities.MapNetworkDrive(mb7Parent, driveLetter);
                    }
                }
                if (!string.IsNullOrEmpty(driveLetter))
                {
                    // For "\\srv\share\MB7\Co1" with parent "\\srv\share" and letter "Z:", this
                    // gives "Z:\MB7\Co1\"; the @"" adds nothing.
                    dataPath = driveLetter + @"" + taskSchedulerDataPath.Substring(mb7Parent.Length) + @"\";
                }
                else
                {
                    // No usable letter found, so callers receive an empty path.
                    dataPath = string.Empty;
                }
            }
            else
            {
                if (!taskSchedulerDataPath.EndsWith(@"\"))
                {
                    taskSchedulerDataPath += @"\";
                }
                dataPath = taskSchedulerDataPath;
            }
            return dataPath;
        }

        internal static bool IsUNCPath(string dataPath)
        {
            return dataPath.StartsWith(@"\\");
        }

        internal static string GetMB7ParentFromUNCPath(string dataPath)
        {
            string unc = string.Empty;
            if (IsUNCPath(dataPath))
            {
                // Case-sensitive, so "\mb7\" is not found and the whole path is used; a match
                // can't sit at 0 because the path begins with two backslashes.
                int index = dataPath.IndexOf(@"\MB7\");
                if (index > 0)
                {
                    unc = dataPath.Substring(0, index);
                }
                else
                {
                    unc = dataPath;
                }
            }
            return unc;
        }

        internal static string GetDriveMappingForPath(string uncPath)
        {
            // Scans from Z: down to E: and returns the first match, so A: to D: are never
            // considered.
            for (int i = (int)'Z'; i >= (int)'E'; i--)
            {
                string drive = ((char)i) + @":";
                if (NetworkUtilities.GetNetworkNameForDrive(drive) == uncPath)
                {
                    return drive;
                }
            }
            return string.Empty;
        }
}
}
