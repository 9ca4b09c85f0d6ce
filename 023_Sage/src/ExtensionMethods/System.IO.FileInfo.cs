/*
 * Rewrites a file's content in place with a GZip-compressed or GZip-decompressed copy, and toggles
 * NTFS compression on a file through WMI. Zip and Unzip stream the data into a temporary path from
 * MakeUnique, then swap it in. To do this they move the original aside to a second MakeUnique
 * path, move the temporary file onto the original path, and delete the set-aside copy. Compress
 * and Uncompress mirror the directory versions but address CIM_DataFile. Every method refreshes
 * and returns the same FileInfo.
 */
namespace Sage.ExtensionMethods
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;

    using System.Management;

    using Sage.Diagnostics;
    using Diagnostics;

    using Sage.Properties;

    /// <summary>
    /// Contains FileInfo extension methods.
    /// </summary>
    public static class System_IO_FileInfo
    {
        #region Public Methods and Operators

        /// <summary>Zips the specified file by renaming the file, zipping it, and restoring the original file. NOT gzip!</summary>
        /// <param name="fileInfo">The fileInfo.</param>
        public static FileInfo Zip(this FileInfo fileInfo)
        {
            var originalFile = fileInfo.FullName;
            // The output is written to this separate path first, so the original stays intact
            // until compression has finished.
            var unzippedFile = originalFile.MakeUnique();
            try
            {
                using (FileStream originalFileStream = fileInfo.OpenRead())
                {
                    using (FileStream zippedFileStream = File.Create(unzippedFile))
                    {
                        // Disposing the GZipStream before the file stream flushes the final
                        // compressed block and footer into the file; reversing the using order
                        // would leave a truncated result.
                        using (GZipStream zippedStream = new GZipStream(zippedFileStream, CompressionMode.Compress))
                        {
                            originalFileStream.CopyTo(zippedStream);
                        }
                    }
                }

                // A second path is taken so the original can be set aside rather than overwritten,
                // which lets the catch below move it back.
                var movedFile = originalFile.MakeUnique();
                try
                {
                    // Order matters: the original must leave its path before the new file can be
                    // moved onto it, because File.Move fails when the destination already exists.
                    File.Move(originalFile, movedFile);
                    File.Move(unzippedFile, originalFile);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    // If the swap failed partway, the original is moved back so the path is never
                    // left empty. The error is then rethrown.
                    if (!File.Exists(originalFile))
                    {
                        File.Move(movedFile, originalFile);
                    }

                    throw;
                }
                finally
                {
                    // The set-aside original is deleted after the swap, so the old data is not
                    // kept. If moving it back failed, it is kept as the only copy.
                    if (File.Exists(movedFile) && File.Exists(originalFile))
                    {
                        File.Delete(movedFile);
                    }
                }
            }
            finally
            {
                // Removes the temporary output if it was never moved into place, for example when
                // reading or writing failed or the second move threw.
                if (File.Exists(unzippedFile))
                {
                    File.Delete(unzippedFile);
                }
            }

            // Refresh reloads length and timestamps so the returned FileInfo reflects the replaced
            // content.
            fileInfo.Refresh();
            return fileInfo;
        }

        /// <summary>Unzips the specified file by renaming the file, unzipping it, and restoring the original file.  NOT gzip!</summary>
        /// <param name="fileInfo">The fileInfo.</param>
        public static FileInfo Unzip(this FileInfo fileInfo)
        {
            var originalFile = fileInfo.FullName;
            var unzippedFile = originalFile.MakeUnique();
            try
            {
                using (FileStream originalFileStream = fileInfo.OpenRead())
                {
                    using (FileStream unzippedFileStream = File.Create(unzippedFile))
                    {
                        // Here the GZipStream wraps the source in Decompress mode. If the file is
                        // not GZip data, CopyTo throws and the outer finally deletes the partial
                        // output, leaving the original untouched.
                        using (GZipStream unzippedStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                        {
                            unzippedStream.CopyTo(unzippedFileStream);
                        }
                    }
                }

                var movedFile = originalFile.MakeUnique();
                try
                {
                    File.Move(originalFile, movedFile);
                    // This is the same swap as in Zip: the original is set aside and the
                    // decompressed file takes its path.
                    File.Move(unzippedFile, originalFile);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    // The original is restored if the swap failed partway, and the error is logged
                    // and rethrown.
                    if (!File.Exists(originalFile))
                    {
                        File.Move(movedFile, originalFile);
                    }

                    throw;
                }
                finally
                {
                    // Deleting only when both files exist ensures the set-aside copy is never
                    // removed while it is the sole copy of the data.
                    if (File.Exists(movedFile) && File.Exists(originalFile))
                    {
                        File.Delete(movedFile);
                    }
                }
            }
            finally
            {
                if (File.Exists(unzippedFile))
                {
                    File.Delete(unzippedFile);
                }
            }

            fileInfo.Refresh();
            return fileInfo;
        }

        /// <summary>Compresses the specified fileInfo path.</summary>
        /// <param name="fileInfo">The fileInfo.</param>
        /// <returns>Returns the Fileinfo.</returns>
        public static FileInfo Compress(this FileInfo fileInfo)
        {
            // Skips the WMI call when the file already carries the Compressed attribute.
            if ((fileInfo.Attributes & FileAttributes.Compressed) == 0)
            {
                try
                {
                    // The path is escaped for a quoted WMI object path, so "C:\a'b.txt" becomes
                    // "C:\\a\'b.txt"; unlike the directory version, no trailing separators are
                    // trimmed.
                    using (var managementObject = new ManagementObject(String.Format("CIM_DataFile='{0}'", fileInfo.FullName.Replace("\\", "\\\\").Replace("'", "\\'"))))
                    {
                        using (var compressReturn = managementObject.InvokeMethod("Compress", null, null))
                        {
                            // Any nonzero ReturnValue throws, and the catch logs it and wraps it
                            // with the file name, so the caller receives a nested exception.
                            if ((uint)compressReturn.Properties["ReturnValue"].Value != 0)
                            {
                                throw new Exception(String.Format("Failed to compress {0}", fileInfo.FullName));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw new Exception(String.Format("Failed to compress {0}.", fileInfo.FullName), ex);
                }
            }

            fileInfo.Refresh();
            return fileInfo;
        }

        /// <summary>Uncompresses the specified fileInfo path.</summary>
        /// <param name="fileInfo">The fileInfo.</param>
        /// <returns>Returns the Fileinfo.</returns>
        public static FileInfo Uncompress(this FileInfo fileInfo)
        {
            // Only a file currently flagged Compressed is passed to WMI Uncompress.
            if ((fileInfo.Attributes & FileAttributes.Compressed) > 0)
            {
                try
                {
                    using (var managementObject = new ManagementObject(String.Format("CIM_DataFile='{0}'", fileInfo.FullName.Replace("\\", "\\\\").Replace("'", "\\'"))))
                    {
                        using (var compressReturn = managementObject.InvokeMethod("Uncompress", null, null))
                        {
                            if ((uint)compressReturn.Properties["ReturnValue"].Value != 0)
                            {
                                throw new Exception(String.Format("Failed to uncompress {0}", fileInfo.FullName));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw new Exception(String.Format("Failed to uncompress {0}.", fileInfo.FullName), ex);
                }
            }

            fileInfo.Refresh();
            return fileInfo;
        }

        #endregion Public Methods and Operators
    }
}
