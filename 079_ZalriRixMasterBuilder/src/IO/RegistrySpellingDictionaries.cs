/*
 * Prunes the current user's spelling dictionary list in the registry so that it names only files
 * that exist. The method opens the key in the 32-bit registry view for writing and reads the
 * _Global_ multi-string value. It keeps each non-empty path that File.Exists confirms, and writes
 * the filtered array back only when at least one path was missing. Any registry or file error is
 * logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.IO
{
    public static class RegistrySpellingDictionaries
    {
        private static String DictionariesKey = @"SOFTWARE\Microsoft\Spelling\Dictionaries";

        /// <summary>
        /// Purpose: The designer uses a list of available dictionaries found in the registry and sets the list in 
        /// the MAPIControl.  Older dictionaries are occasionally not installed with new version of Outlook. This routine
        /// will look at the dictionary registry setting and remove any dictionaries which do not exist in the file system.
        /// </summary>
        public static void CleanRegistryListOfDictionaries()
        {
            bool needToClean = false;
            List<string> validFilenames = new List<string>();

            try
            {
                // The key is opened writable because SetValue below writes to it, and the 32-bit
                // view is chosen explicitly.
                using (RegistryKey spellingDictionaryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(DictionariesKey, true))
                {
                    // A missing key or a missing _Global_ value means there is nothing to clean.
                    if (spellingDictionaryKey == null || spellingDictionaryKey.GetValue("_Global_") == null)
                        return;

                    // The cast expects a multi-string value; any other value kind throws, and the
                    // catch below logs it.
                    string[] dictionariesFromRegistry = (string[])spellingDictionaryKey.GetValue("_Global_");
                    foreach (string filename in dictionariesFromRegistry)
                    {
                        // Empty entries are dropped without setting needToClean, so they disappear
                        // only when a real path is also missing. For example, {"a.dic" exists, "",
                        // "b.dic" missing} is rewritten as {"a.dic"}, while {"a.dic" exists, ""}
                        // is left as it is.
                        if (filename.Length > 0)
                        {
                            if (File.Exists(filename))
                            {
                                validFilenames.Add(filename);
                            }
                            else
                            {
                                needToClean = true;
                            }
                        }
                    }

                    if (needToClean)
                    {
                        spellingDictionaryKey.SetValue("_Global_", validFilenames.ToArray(), RegistryValueKind.MultiString);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }
    }
}
