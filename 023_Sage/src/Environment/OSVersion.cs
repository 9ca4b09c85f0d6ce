/*
 * Reads Windows' own version numbers, product name, edition and installation type from the
 * CurrentVersion registry key, falling back to the runtime's view of the OS where a value is
 * missing. CodeBase turns the version into a single CodeBaseVersions flag. IsAcceptableVersion
 * tests that flag against a set of flags, and HasMinimumRequiredOperatingSystem fixes the set at
 * the Windows 10 build base.
 */
using System;
using Microsoft.Win32;

namespace Sage.Environment
{
    /// <summary>
    /// The operating system the program runs on: its real version (not the compatibility-mode one),
    /// edition and code base.
    /// </summary>
    public static class OSVersion
    {
        /// <summary>
        /// Code bases the program knows; a set of them names the acceptable ones.
        /// </summary>
        [Flags]
        public enum CodeBaseVersions
        {
            Unknown = 0,
            Windows7 = 1,
            Windows8 = 2,
            Windows10 = 4,
            WindowsServer2016 = 8,
            WindowsServer2019 = 16,
            WindowsServer2022 = 32,
            /// <summary>
            /// 4 | 8 | 16 | 32 = 60: a set meaning any of the four, which CodeBase itself never
            /// returns.
            /// </summary>
            Windows10BuildBase = Windows10 | WindowsServer2016 | WindowsServer2019 | WindowsServer2022,
        }

        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// The real version, read from the registry where Windows keeps it, else from the runtime.
        /// </summary>
        public static Version RealVersion()
        {
            // CurrentMajorVersionNumber is absent on releases older than Windows 10, so the -1
            // default sends them to the runtime's version.
            int major = Registry.GetValue_LocalMachine(CurrentVersionKey, "CurrentMajorVersionNumber", -1);
            int minor = Registry.GetValue_LocalMachine(CurrentVersionKey, "CurrentMinorVersionNumber", 0);
            int build;
            // The build number is stored as text, hence the parse; e.g. major 10, minor 0 and
            // "19045" give 10.0.19045.
            if (major >= 0 && int.TryParse(Registry.GetValue_LocalMachine(CurrentVersionKey, "CurrentBuildNumber", ""), out build))
            {
                return new Version(major, minor, build);
            }
            return System.Environment.OSVersion.Version;
        }

        public static string Description()
        {
            string name = Registry.GetValue_LocalMachine(CurrentVersionKey, "ProductName", "");
            return string.IsNullOrEmpty(name) ? System.Environment.OSVersion.VersionString : name;
        }

        public static string TerseDescription()
        {
            // For example, "Microsoft Windows Server 2019 Standard" becomes "Win Server 2019
            // Standard".
            return Description().Replace("Microsoft ", "").Replace("Windows ", "Win ");
        }

        public static string GetEdition()
        {
            return Registry.GetValue_LocalMachine(CurrentVersionKey, "EditionID", "");
        }

        public static string GetEditionString(string edition)
        {
            return string.IsNullOrEmpty(edition) ? "Unknown" : edition;
        }

        public static bool IsWindowsServer()
        {
            // A Server Core install reports "Server Core", which fails the equality, so the
            // product name is also searched for "Server".
            return Registry.GetValue_LocalMachine(CurrentVersionKey, "InstallationType", "") == "Server"
                || Description().IndexOf("Server", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool Is64Bit()
        {
            // This is the operating system's bitness; it is also true for a 32-bit process on
            // 64-bit Windows.
            return System.Environment.Is64BitOperatingSystem;
        }

        public static CodeBaseVersions CodeBase
        {
            get
            {
                if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    return CodeBaseVersions.Unknown;
                }
                Version version = RealVersion();
                // Servers share major 10 and are told apart by build: 20348 or later is 2022,
                // 17763 to 20347 is 2019, and lower is 2016. Any major-10 client, e.g. build
                // 19045, is Windows10.
                if (version.Major >= 10)
                {
                    if (!IsWindowsServer()) return CodeBaseVersions.Windows10;
                    if (version.Build >= 20348) return CodeBaseVersions.WindowsServer2022;
                    if (version.Build >= 17763) return CodeBaseVersions.WindowsServer2019;
                    return CodeBaseVersions.WindowsServer2016;
                }
                // Minor 2 and 3 (Windows 8 and 8.1) both map to Windows8; 6.0 and anything older
                // stays Unknown.
                if (version.Major == 6 && version.Minor >= 2) return CodeBaseVersions.Windows8;
                if (version.Major == 6 && version.Minor == 1) return CodeBaseVersions.Windows7;
                return CodeBaseVersions.Unknown;
            }
        }

        /// <summary>
        /// True when the code base is one of the acceptable ones.
        /// </summary>
        public static bool IsAcceptableVersion(CodeBaseVersions acceptable)
        {
            // For example, WindowsServer2019 (16) & Windows10BuildBase (60) = 16, accepted;
            // Windows8 (2) & 60 = 0, rejected. Unknown (0) is never accepted.
            return (CodeBase & acceptable) != 0;
        }

        public static bool HasMinimumRequiredOperatingSystem()
        {
            return IsAcceptableVersion(CodeBaseVersions.Windows10BuildBase);
        }
    }
}
