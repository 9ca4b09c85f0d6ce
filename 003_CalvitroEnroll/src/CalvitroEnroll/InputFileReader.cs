/*
 * Parses a key=value enrollment input file line by line and logs each entry, masking password
 * values. Two keys become boolean out flags and are kept out of the dictionary. The vendor code is
 * returned separately and is also stored, and every other key goes into the dictionary unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CalvitroEnroll
{
    public static class InputFileReader
    {
        /// <summary>
        /// Read input enrollment values.
        /// </summary>
        /// <param name="filePath"></param>
        public static void ReadInputFile(string filePath, out bool isThirdPartyPreparer, out bool isUserDefined,
            out Dictionary<string, string> enrollmentValues, out string vendorCode)
        {
            // These defaults hold when the file lacks a key or its value cannot be parsed.
            isThirdPartyPreparer = false;
            isUserDefined = false;
            enrollmentValues = new Dictionary<string, string>();
            vendorCode = "";
            Logger.Output("Reading input file...");

            var lines = File.ReadAllLines(filePath);
            foreach (string line in lines)
            {
                var configEntry = line.Trim();
                // /# and / are comments
                if (configEntry.StartsWith("[") || line.StartsWith("/")) continue;
                // Splitting on the first '=' only keeps any later '=' in the value, so a value
                // such as "a=b" is stored whole.
                string[] parts = configEntry.Split("=".ToCharArray(), 2);
                // Lines with no '=' at all, including blank ones, are ignored.
                if (parts.Length < 2) continue;

                // Any key containing PASSWORD, in any letter case, has its value replaced by
                // asterisks in the log.
                var loggedValue = parts[0].ToUpper().Contains("PASSWORD") ? "********" : parts[1];
                Logger.Output("  {0}={1}", parts[0], loggedValue);

                // Keys are matched without regard to case but stored under their original
                // spelling, and a repeated key overwrites the earlier value.
                switch (parts[0].ToUpper())
                {
                    case "ISTHIRDPARTYPREPARER":
                        // A bad value leaves the flag as it was and logs the failure instead of
                        // aborting the read.
                        try
                        {
                            isThirdPartyPreparer = convertBool(parts[1]);
                            Logger.Output("  IsThirdPartyPreparer set successfully.");
                        }
                        catch
                        {
                            Logger.Output("  IsThirdPartyPreparer was unable to be set.");
                        }
                        break;

                    case "ISUSERDEFINED":
                        try
                        {
                            isUserDefined = convertBool(parts[1]);
                            Logger.Output("  IsUserDefined set successfully.");
                        }
                        catch
                        {
                            Logger.Output("  IsUserDefined was unable to be set.");
                        }
                        break;

                    case "VENDORCODE":
                        vendorCode = parts[1];
                        enrollmentValues[parts[0]] = parts[1];
                        break;

                    default:
                        enrollmentValues[parts[0]] = parts[1];
                        break;
                }
            }
        }

        /// <summary>
        /// Accepts exactly "Y" or "N". Anything else goes to bool.Parse, which takes "true" or
        /// "false" in any case and throws FormatException otherwise, so "y" or "yes" fails.
        /// Example: IsThirdPartyPreparer=Y sets the flag true.
        /// </summary>
        private static bool convertBool(string value)
        {
            if (value == "Y") return true;
            if (value == "N") return false;
            return bool.Parse(value);
        }
    }
}
