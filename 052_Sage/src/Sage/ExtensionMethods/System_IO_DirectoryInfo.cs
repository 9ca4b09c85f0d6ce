/*
 * Turns file system compression on or off for a directory through the WMI Win32_Directory Compress
 * and Uncompress methods. The call is skipped when the Compressed attribute already has the wanted
 * state. Each method logs and wraps any failure, then refreshes and returns the same
 * DirectoryInfo, so calls can be chained and later attribute reads see the new state.
 */
using System.IO;
using Sage.Diagnostics;
using System.Management;

namespace Sage.ExtensionMethods
{
    public static class System_IO_DirectoryInfo
    {
        /// <summary>
        /// Compresses the specified directory info.
        /// </summary>
        /// <param name="directoryInfo">The directory info.</param>
        /// <returns></returns>
        public static DirectoryInfo Compress(this DirectoryInfo directoryInfo)
        {
            if ((directoryInfo.Attributes & FileAttributes.Compressed) == 0)
            {
                // The WMI object path doubles each backslash, drops trailing backslashes and
                // escapes single quotes. For example, C:\logs\ becomes
                // Win32_Directory.Name='C:\\logs'.
                try
                {
                    // Do it in c# so it is faster.
                    using (ManagementObject managementObject = new ManagementObject(string.Format("Win32_Directory.Name='{0}'", directoryInfo.FullName.Replace("\\", "\\\\").TrimEnd('\\').Replace("'", "\\'"))))
                    {
                        using (var outParams = managementObject.InvokeMethod("Compress", null, null))
                        {
                            // A ReturnValue of zero means success; any other value raises an
                            // exception that the catch below wraps.
                            if (((uint)outParams.Properties["ReturnValue"].Value) != 0)
                            {
                                throw new System.Exception(string.Format("Failed to compress {0}", directoryInfo.FullName));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    // Both WMI errors and the exception from the ReturnValue check end up as the
                    // inner exception of this one.
                    throw new System.Exception(string.Format("Failed to compress {0}.", directoryInfo.FullName), ex);
                }
            }
            // Refresh runs even when the call was skipped, so the cached attributes match the
            // disk.
            directoryInfo.Refresh();
            return directoryInfo;
        }

        /// <summary>
        /// Uncompresses the specified directory info.
        /// </summary>
        /// <param name="directoryInfo">The directory info.</param>
        /// <returns></returns>
        public static DirectoryInfo Uncompress(this DirectoryInfo directoryInfo)
        {
            // This is the same Compressed test as in Compress, but the directory must already be
            // compressed for the call to run.
            if (((int)directoryInfo.Attributes & (int)FileAttributes.Compressed) > 0)
            {
                try
                {
                    // Do it in c# so it is faster.
                    using (ManagementObject managementObject = new ManagementObject(string.Format("Win32_Directory.Name='{0}'", directoryInfo.FullName.Replace("\\", "\\\\").TrimEnd('\\').Replace("'", "\\'"))))
                    {
                        using (var outParams = managementObject.InvokeMethod("Uncompress", null, null))
                        {
                            // A nonzero ReturnValue means the uncompress failed; it is reported
                            // through the same wrap-and-rethrow path as in Compress.
                            if (((uint)outParams.Properties["ReturnValue"].Value) != 0)
                            {
                                throw new System.Exception(string.Format("Failed to uncompress {0}", directoryInfo.FullName));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    throw new System.Exception(string.Format("Failed to uncompress {0}.", directoryInfo.FullName), ex);
                }
            }
            // Refresh is needed so that Attributes no longer reports Compressed after a successful
            // call.
            directoryInfo.Refresh();
            return directoryInfo;
        }
    }
}
