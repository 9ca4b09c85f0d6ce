using System;
using System.Globalization;
using System.IO;

namespace PelraRo.Licensing.LinkedSource
{
    /// <summary>
    ///		Common constants referenced and used by our components.
    /// </summary>
    internal static class LibraryConstants
    {
        /// <summary>
        /// 	The Linked Source LibrarySetId
        /// </summary>
        public const string LibrarySetId = "ELNETIA";

        /// <summary>
        /// 	The Linked Source LibraryName
        /// </summary>
        public const string LibraryName = "Licensing";

        /// <summary>
        ///		Our current version in the ELNETIA library set.
        /// </summary>
        public const string LibraryVersion = "4.6";

        /// <summary>
        ///		Return the Library default FullName for the given DisplayName.
        /// </summary>
        /// <returns>
        ///		Our DefaultFullName.
        /// </returns>
        public static string LibraryAssemblyFullName(string assemblyDisplayName)
        {
            return String.Format(CultureInfo.InvariantCulture,
                "{0},Version={1}.0.0,Culture=neutral,PublicKeyToken=3e78b2cabf12f868", assemblyDisplayName,
                LibraryVersion);
        }

        public class VersionSpecific
        {
            /// <summary>
            /// Yields "ELNETIA\Licensing\4.6"; changing LibraryVersion moves every version-specific
            /// folder and registry key.
            /// </summary>
            private static string LibraryRelativePath
            {
                get
                {
                    return
                        String.Format(CultureInfo.InvariantCulture, "{0}\\{1}\\{2}", LibrarySetId, LibraryName,
                            LibraryVersion);
                }
            }

            /// <summary>
            /// 	Return the location of component specific files that are version specific and should
            /// not be shared across versions.
            /// </summary>
            public static string LibraryApplicationDataFolder(string sharedConfigLocation)
            {
                return Path.Combine(sharedConfigLocation, LibraryRelativePath);
            }

            /// <summary>
            /// 	Return the location of common files that are version specific and should be
            /// shared across modules.
            /// </summary>
            public static string LibraryCommonFilesFolder(string sharedLibrariesLocation)
            {
                return Path.Combine(sharedLibrariesLocation, LibraryRelativePath);
            }

            /// <summary>
            ///		Returns the library specific Registry location(branch) that should be used when
            /// storing values that are specific to this library version to the registry. The branch
            /// is generic for ELNETIA - please specify a sub key under this branch location that best
            /// represents your specific library location.
            /// </summary>
            public static string LibraryRegistryKeyName
            {
                // Path.Combine is used on a registry path, giving
                // "SOFTWARE\Sage\ELNETIA\Licensing\4.6" since the separator is a backslash on Windows.
                get { return Path.Combine("SOFTWARE\\Sage", LibraryRelativePath); }
            }
        }

        public class VersionIndependent
        {
            private static string LibraryRelativePath
            {
                get
                {
                    // Yields "ELNETIA\Licensing", so these locations stay the same across library
                    // versions.
                    return String.Format(CultureInfo.InvariantCulture, "{0}\\{1}", LibrarySetId, LibraryName);
                }
            }

            /// <summary>
            /// Location of files that are shared across all versions of this library.
            /// </summary>
            public static string LibraryApplicationDataFolder(string sharedConfigLocation)
            {
                return Path.Combine(sharedConfigLocation, LibraryRelativePath);
            }

            public static string LibraryCommonFilesFolder(string sharedLibrariesLocation)
            {
                return Path.Combine(sharedLibrariesLocation, LibraryRelativePath);
            }
            public static string LibraryRegistryKeyName
            {
                get { return Path.Combine("SOFTWARE\\Sage", LibraryRelativePath); }
            }
        }
    }
}
