/*
 * Returns the .NET Framework 4.x version named in the setup registry key and reports where it came
 * from. A Release read as 0 means no such install is recorded, so the running runtime's version is
 * returned with source "runtime".
 */
using System;

namespace Sage.Environment
{
    /// <summary>
    /// The installed .NET Framework version, read from its registry release number.
    /// </summary>
    public static class DotNetFramework
    {
        private const string SetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        public static Version GetVersionInformation(out int release, out string source)
        {
            release = Registry.GetValue_LocalMachine(SetupKey, "Release", 0);
            if (release == 0)
            {
                source = "runtime";
                return System.Environment.Version;
            }
            source = @"HKEY_LOCAL_MACHINE\" + SetupKey;
            string version = Registry.GetValue_LocalMachine(SetupKey, "Version", "");
            Version parsed;
            // An unparsable Version string also falls back to the runtime's version, although
            // source still names the key.
            return Version.TryParse(version, out parsed) ? parsed : System.Environment.Version;
        }
    }
}
