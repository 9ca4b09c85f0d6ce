/*
 * Toggles NTFS compression on a directory through the WMI Win32_Directory Compress and Uncompress
 * methods. Each method first tests the Compressed attribute, so a directory already in the wanted
 * state skips the WMI call. Otherwise it builds an escaped object path, invokes the method, and
 * treats any nonzero ReturnValue as failure. Failures are logged and rethrown, wrapped with the
 * directory name, and both methods refresh and return the same DirectoryInfo for chaining.
 */
namespace Sage.ExtensionMethods
{
    using System;
    using System.IO;
    using System.IO.Compression;

    using System.Management;

    using Diagnostics;

    using Sage.Properties;

    /// <summary>
    /// Contains DirectoryInfo extension methods.
    /// </summary>
    public static class System_IO_DirectoryInfo
    {
        #region Public Methods and Operators

        /// <summary>Compresses the specified physical path.</summary>
        /// <param name="directoryInfo">The directoryInfo.</param>
        /// <returns>Returns the DirectoryInfo.</returns>
        public static DirectoryInfo Compress(this DirectoryInfo directoryInfo)
        {
            // Only a directory without the Compressed bit is sent to WMI; an already compressed
            // one falls straight through to the refresh.
            if ((directoryInfo.Attributes & FileAttributes.Compressed) == 0)
            {
                try
                {
                    // Backslashes are doubled and quotes escaped because the name sits inside a
                    // quoted WMI object path, then trailing separators are trimmed, so "C:\Data\"
                    // becomes "C:\\Data".
                    using (var managementObject = new ManagementObject(String.Format("Win32_Directory.Name='{0}'", directoryInfo.FullName.Replace("\\", "\\\\").TrimEnd('\\').Replace("'", "\\'"))))
                    {
                        using (var compressReturn = managementObject.InvokeMethod("Compress", null, null))
                        {
                            // ReturnValue comes back boxed as an unsigned integer; zero means
                            // success, and any other code throws here, to be logged and wrapped by
                            // the catch below.
                            if ((uint)compressReturn.Properties["ReturnValue"].Value != 0)
                            {
                                throw new Exception(String.Format("Failed to compress {0}", directoryInfo.FullName));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    throw new Exception(String.Format("Failed to compress {0}.", directoryInfo.FullName), ex);
                }
            }

            // Refresh reloads the cached attributes so the caller sees the new Compressed state.
            directoryInfo.Refresh();
            return directoryInfo;
        }

        /// <summary>Uncompresses the specified physical path.</summary>
        /// <param name="directoryInfo">The directoryInfo.</param>
        /// <returns>Returns the DirectoryInfo.</returns>
        public static DirectoryInfo Uncompress(this DirectoryInfo directoryInfo)
        {
            // This is the reverse of the Compress test: only a directory currently flagged
            // Compressed is processed.
            if ((directoryInfo.Attributes & FileAttributes.Compressed) > 0)
            {
                try
                {
                    using (var managementObject = new ManagementObject(String.Format("Win32_Directory.Name='{0}'", directoryInfo.FullName.Replace("\\", "\\\\").TrimEnd('\\').Replace("'", "\\'"))))
                    {
                        using (var compressReturn = managementObject.InvokeMethod("Uncompress", null, null))
                        {
                            if ((uint)compressReturn.Properties["ReturnValue"].Value != 0)
                            {
                                throw new Exception(String.Format("Failed to uncompress {0}", directoryInfo.FullName));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    throw new Exception(String.Format("Failed to uncompress {0}.", directoryInfo.FullName), ex);
                }
            }

            directoryInfo.Refresh();
            return directoryInfo;
        }

        #endregion Public Methods and Operators
    }
}
