using System.IO;
using System.IO.Compression;
using Sage.Diagnostics;
using System.Management;

namespace Sage.ExtensionMethods
{
    /// <summary>
    /// http://stackoverflow.com/questions/7802477/gzipstream-fileinfo-and-relative-paths
    /// </summary>
    /// Stream-based approach
    public static class System_IO_FileInfo
    {
        /// <summary>
        /// Compress the specified file info.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <returns></returns>
        public static FileInfo Zip(this FileInfo fileInfo)
        {
            string path = fileInfo.FullName;
            // The gzip data is first written to a unique temporary path next to the original, so a
            // failure while compressing never touches the original file.
            string pathCopy = System_String.MakeUnique(path);
            try
            {
                using (FileStream originalFileStream = fileInfo.OpenRead())
                {
                    using (FileStream compressedFileStream = File.Create(pathCopy))
                    {
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            originalFileStream.CopyTo(compressionStream);
                        }
                    }
                }

                // Rename them in such a way that they don't overwrite any existing backup filse
                string pathBackup = System_String.MakeUnique(path);
                try
                {
                    // The original is moved aside before the copy takes its name. If the second
                    // move fails, the catch moves the backup back.
                    File.Move(path, pathBackup);
                    File.Move(pathCopy, path);
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    // Make sure we leave the original file intact.
                    if (!File.Exists(path))
                    {
                        File.Move(pathBackup, path);
                    }
                    throw;
                }
                finally
                {
                    // On success the backup is deleted. If restoring the original failed, the
                    // backup is kept as the only remaining copy of the original content.
                    if (File.Exists(pathBackup) && File.Exists(path))
                    {
                        File.Delete(pathBackup);
                    }
                }
            }
            finally
            {
                // On failure the temporary copy is removed. After a successful swap it no longer
                // exists under pathCopy.
                if (File.Exists(pathCopy))
                {
                    File.Delete(pathCopy);
                }
            }
            // The same FileInfo now describes the compressed content under the original name, with
            // an unchanged extension.
            fileInfo.Refresh();
            return fileInfo;
        }
        /// <summary>
        /// Uncompress the specified file info.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <returns></returns>
        public static FileInfo Unzip(this FileInfo fileInfo)
        {
            string path = fileInfo.FullName;
            string pathCopy = System_String.MakeUnique(path);

            try
            {
                using (FileStream originalFileStream = fileInfo.OpenRead())
                {
                    using (FileStream compressedFileStream = File.Create(pathCopy))
                    {
                        // Non-gzip input throws InvalidDataException. The finally below then
                        // deletes the partial copy, and the original stays untouched.
                        using (GZipStream compressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                        {
                            compressionStream.CopyTo(compressedFileStream);
                        }
                    }
                }
                // Rename them in such a way that they don't overwrite any existing backup filse
                string pathBackup = System_String.MakeUnique(path);
                try
                {
                    File.Move(path, pathBackup);
                    File.Move(pathCopy, path);
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    // Make sure we leave the original file intact.
                    if (!File.Exists(path))
                    {
                        File.Move(pathBackup, path);
                    }
                    throw;
                }
                finally
                {
                    if (File.Exists(pathBackup) && File.Exists(path))
                    {
                        File.Delete(pathBackup);
                    }
                }
            }
            finally
            {
                if (File.Exists(pathCopy))
                {
                    File.Delete(pathCopy);
                }
            }
            fileInfo.Refresh();
            return fileInfo;
        }
        /// <summary>
        /// Compresses the specified file info.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <returns></returns>
        public static FileInfo Compress(this FileInfo fileInfo)
        {
            if ((fileInfo.Attributes & FileAttributes.Compressed) == 0)
            {
                try
                {
                    // Do it in c# so it is faster.
                    using (ManagementObject managementObject = new ManagementObject(string.Format("CIM_DataFile='{0}'", fileInfo.FullName.Replace("\\", "\\\\").Replace("'", "\\'"))))
                    {
                        using (var outParams = managementObject.InvokeMethod("Compress", null, null))
                        {
                            if (((uint)outParams.Properties["ReturnValue"].Value) != 0)
                            {
                                throw new System.Exception(string.Format("Failed to compress {0}", fileInfo.FullName));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    throw new System.Exception(string.Format("Failed to compress {0}.", fileInfo.FullName), ex);
                }
            }
            fileInfo.Refresh();
            return fileInfo;
        }

        /// <summary>
        /// Uncompresses the specified file info.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <returns></returns>
        public static FileInfo Uncompress(this FileInfo fileInfo)
        {
            if (((int)fileInfo.Attributes & (int)FileAttributes.Compressed) > 0)
            {
                try
                {
                    // Do it in c# so it is faster.
                    using (ManagementObject managementObject = new ManagementObject(string.Format("CIM_DataFile='{0}'", fileInfo.FullName.Replace("\\", "\\\\").Replace("'", "\\'"))))
                    {
                        using (var outParams = managementObject.InvokeMethod("Uncompress", null, null))
                        {
                            if (((uint)outParams.Properties["ReturnValue"].Value) != 0)
                            {
                                throw new System.Exception(string.Format("Failed to uncompress {0}", fileInfo.FullName));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex);
                    throw new System.Exception(string.Format("Failed to uncompress {0}.", fileInfo.FullName), ex);
                }
            }
            fileInfo.Refresh();
            return fileInfo;
        }
    }
}
