using System;
using System.IO;
using Sage.Diagnostics;

namespace Sage.Settings
{
    /// <summary>
    /// Moves settings that earlier versions kept in the settings root into the shared or application settings.
    /// </summary>
    public static class Migrator
    {
        /// <summary>
        /// Moves old global settings (files in the settings root) whose names match the pattern
        /// ('*' matches any run of characters) into the shared settings.
        /// </summary>
        public static void MoveOldSetting_ToShared(string pattern)
        {
            MoveOldSetting(pattern, Shared.GetPath());
        }

        /// <summary>
        /// Moves old global settings whose names match the pattern into this application's settings.
        /// </summary>
        public static void MoveOldSetting_ToApplication(string pattern)
        {
            MoveOldSetting(pattern, Application.GetPath());
        }

        /// <summary>
        /// A setting already present at the destination wins; the old copy is then removed.
        /// </summary>
        private static void MoveOldSetting(string pattern, string destinationDirectory)
        {
            try
            {
                string oldDirectory = Path.GetDirectoryName(Shared.GetPath().TrimEnd('\\', '/'));
                if (string.IsNullOrEmpty(oldDirectory) || string.IsNullOrEmpty(destinationDirectory) || !Directory.Exists(oldDirectory))
                    return;

                char[] invalid = Path.GetInvalidFileNameChars();
                var fileNamePattern = new System.Text.StringBuilder();
                foreach (char c in pattern)
                    fileNamePattern.Append(c == '*' || Array.IndexOf(invalid, c) < 0 ? c : '_');

                foreach (string oldFile in Directory.GetFiles(oldDirectory, fileNamePattern.ToString()))
                {
                    string newFile = Path.Combine(destinationDirectory, Path.GetFileName(oldFile));
                    if (File.Exists(newFile))
                        File.Delete(oldFile);
                    else
                        File.Move(oldFile, newFile);
                    Log.Information("Setting “" + Path.GetFileName(oldFile) + "” moved to “" + destinationDirectory + "”.");
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
    }
}
