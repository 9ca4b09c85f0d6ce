/*
 * Decides once per process whether the program runs hosted, from a machine-wide registry flag plus
 * two per-user root paths, and caches that answer together with both roots. HostedDataRoot and
 * UserDataRoot read through IsHosted, so they return the stored roots only when hosted and an
 * empty string otherwise. EnsureValidHostedDataFolder uses the data root to create the legacy
 * folder tree on first use and seed it from the sample company.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// Class to manage hosted environment functions.
    /// </summary>
    public static class HostedEnvironmentManager
    {
        #region Private fields
        /// <summary>
        /// Null until IsHosted first runs; after that, the registry is not read again for the life
        /// of the process.
        /// </summary>
        private static bool? _isHosted = null;
        private static string _hostedDataRoot = string.Empty;
        private static string _hostedUserDataRoot = string.Empty;
        #endregion Private fields

        #region Public properties

        public static bool IsHosted
        {
            get
            {
                if (!_isHosted.HasValue)
                {
                    object serviceControlScriptPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Sage\\Sage 100 Contractor", "IsHosted", 0);
                    // Registry.GetValue returns null for a missing key and the given default for a
                    // missing value, and either one means not hosted; only a DWORD value of
                    // exactly 1 passes.
                    if (serviceControlScriptPath != null &&
                        serviceControlScriptPath is Int32 &&
                        ((int)serviceControlScriptPath) == 1)
                    {
                        _isHosted = true;
                        // Each per-user root must come back as a string; the default false is a
                        // bool, so a missing value fails this test and clears the hosted flag.
                        object root = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Sage\\Sage Master Builder\\HostedEnvironment", "DataRoot", false);
                        if (root != null && root is string)
                        {
                            _hostedDataRoot = (string)root;
                        }
                        else
                        {
                            _hostedDataRoot = string.Empty;
                            _isHosted = false;
                        }


                        // This lookup runs even when DataRoot failed; either failure leaves
                        // IsHosted false, and the getters then hide whichever root was stored.
                        root = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Sage\\Sage Master Builder\\HostedEnvironment", "UserRoot", false);
                        if (root != null && root is string)
                        {
                            _hostedUserDataRoot = (string)root;
                        }
                        else
                        {
                            _hostedUserDataRoot = string.Empty;
                            _isHosted = false;
                        }

                    }
                    else
                    {
                        _isHosted = false;
                    }
                }
                return _isHosted.GetValueOrDefault();
            }
        }

        // This method ensures the existence of the Hosted Env DataRoot path.
        // This is neede for hosted envvironment 
        public static void EnsureValidHostedDataFolder()
        {
            if (!HostedEnvironmentManager.IsHosted)
            {
                return;
            }

            // Any error is swallowed, so a partly created tree is left as it is.
            try
            {
                string legacyProgramsFolderPath = Path.Combine(HostedDataRoot, PathHelper.LegacyProgramsFolderRelativePath);

                // Seeding happens only when the legacy folder is missing, so an existing folder is
                // never refilled, even if its sample company copy is absent.
                if (!Directory.Exists(legacyProgramsFolderPath))
                {
                    Directory.CreateDirectory(legacyProgramsFolderPath);
                    if (Directory.Exists(PathHelper.SampleCompanyFolder))
                    {
                        string sampleCompanyFolder = Path.Combine(legacyProgramsFolderPath, PathHelper.SampleCompanyFolderName);
                        Directory.CreateDirectory(sampleCompanyFolder);
                        // CopyFolderTree adds the source folder's own name under its destination
                        // argument, but SampleCompanyFolder ends with a separator, so no name is
                        // added and the files land in the sample company folder.
                        FolderStructureManager.CopyFolderTree(PathHelper.SampleCompanyFolder, sampleCompanyFolder, false);
                    }
                }
            }
            catch
            {
            }
        }

        public static string HostedDataRoot
        {
            get
            {
                 if (HostedEnvironmentManager.IsHosted)
                {
                    return _hostedDataRoot;
                }
                return string.Empty;
            }
        }

        public static string UserDataRoot
        {
            get
            {
                if (HostedEnvironmentManager.IsHosted)
                {
                    return _hostedUserDataRoot;
                }
                return string.Empty;
            }
        }

        #endregion Public properties

    }
}
