using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Sage.IO
{
    /// <summary>
    /// File helpers.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// An id of the file that stays the same while the file exists where it is.
        /// </summary>
        public static Guid GetId(string fileName)
        {
            var info = new System.IO.FileInfo(fileName);
            string key = info.FullName.ToUpperInvariant() + "|" + info.CreationTimeUtc.Ticks;
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(key)));
            }
        }

        /// <summary>
        /// Encrypts the file for the current user, where the file system can.
        /// </summary>
        public static void Encrypt(string fileName)
        {
            try
            {
                System.IO.File.Encrypt(fileName);
            }
            catch (Exception x) when (x is PlatformNotSupportedException || x is NotSupportedException || x is System.IO.IOException)
            {
                Sage.Diagnostics.Log.Exception(x);
            }
        }

        /// <summary>
        /// Deletes the file, trying again 100 ms apart while it is in use; the last failure is
        /// thrown. A missing file is not an error.
        /// </summary>
        public static void DeleteWithRetries(string fileName, int retries = 10)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    System.IO.File.Delete(fileName);
                    return;
                }
                catch (Exception x) when ((x is System.IO.IOException || x is UnauthorizedAccessException) && attempt < retries)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Deletes the file on a background thread, trying again while it is in use.
        /// </summary>
        public static void DeleteWithRetriesInThread(string fileName, int retries)
        {
            new Thread(() =>
            {
                for (int attempt = 0; attempt <= retries; attempt++)
                {
                    try
                    {
                        System.IO.File.Delete(fileName);
                        return;
                    }
                    catch (System.IO.IOException)
                    {
                        Thread.Sleep(100);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        Thread.Sleep(100);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs the action on a file kept hidden: the hidden mark is taken off while the action runs
        /// and put back on the file (if it is there) afterwards.
        /// </summary>
        public static void WithObscureFile(string fileName, Action action)
        {
            if (System.IO.File.Exists(fileName))
                System.IO.File.SetAttributes(fileName, System.IO.File.GetAttributes(fileName) & ~System.IO.FileAttributes.Hidden);
            try
            {
                action();
            }
            finally
            {
                if (System.IO.File.Exists(fileName))
                    System.IO.File.SetAttributes(fileName, System.IO.File.GetAttributes(fileName) | System.IO.FileAttributes.Hidden);
            }
        }

        /// <summary>
        /// Runs the action on a folder kept hidden, as WithObscureFile does for a file.
        /// </summary>
        public static void WithObscureDirectory(string directoryName, Action action)
        {
            var info = new System.IO.DirectoryInfo(directoryName);
            if (info.Exists)
                info.Attributes &= ~System.IO.FileAttributes.Hidden;
            try
            {
                action();
            }
            finally
            {
                info.Refresh();
                if (info.Exists)
                    info.Attributes |= System.IO.FileAttributes.Hidden;
            }
        }
    }
}
