/*
 * Represents a folder whose identity survives different spellings of its path. Equality compares
 * paths ignoring case, then a Guid read from the folder when both sides have one. GetId gets that
 * Guid from the NTFS object id via CreateFile and DeviceIoControl, falling back to a hidden marker
 * file in the folder. Constructing from a path, converting implicitly, and comparing with a string
 * all run that lookup, so they touch the disk and can create the marker file. Static helpers
 * delete folders with retries, on a background task, or through a separate PowerShell process.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Management;
using Microsoft.Win32.SafeHandles;
using System.ComponentModel;
using System.IO;

namespace Sage.IO
{
    [System.Diagnostics.DebuggerDisplay("{Path}")]
    public class Directory
    {
        /// <summary>
        /// Control code that GetFolderIdBuffer sends through DeviceIoControl to read the folder's
        /// object id.
        /// </summary>
        private const uint FSCTL_GET_OBJECT_ID = 0x0009009C;

        /// <summary>
        /// Empty instance with a null Path and a Guid.Empty Id; two empty instances compare equal
        /// in Equals.
        /// </summary>
        public Directory()
        {
            Path = null;
            Id = Guid.Empty;
        }
        /// <summary>
        /// Looks up the id immediately, so this constructor does disk I/O and may leave a hidden
        /// marker file in a folder that has no object id.
        /// </summary>
        public Directory(string path)
        {
            Path = path;
            Id = GetId(Path);
        }
        /// <summary>
        /// A null info leaves Path null and Id as Guid.Empty, the same as the parameterless
        /// constructor.
        /// </summary>
        public Directory(System.IO.DirectoryInfo info)
        {
            if (info != null)
            {
                Path = info.FullName;
                Id = GetId(Path);
            }
        }
        /// <summary>
        /// Builds both sides, so each path goes through GetId before Equals compares paths and ids.
        /// </summary>
        public static bool AreIdentical(string leftDirectory, string rightDirectory)
        {
            return new Directory(leftDirectory).Equals(new Directory(rightDirectory));
        }

        /// <summary>
        /// Uses the NTFS object id. Where that fails, it creates a hidden empty marker file in the
        /// folder and uses the file's id, so the folder must be writable; a missing folder gets
        /// Guid.Empty.
        /// </summary>
        public static Guid GetId(string directory)
        {
            try
            {
                // GetFolderIdBuffer throws Win32Exception when the folder cannot be opened or the
                // object-id request fails. Only that exception type leads to the fallback; other
                // exceptions propagate.
                Directory.FILE_OBJECTID_BUFFER folderId = GetFolderIdBuffer(directory);

                return new Guid(folderId.ObjectId);
            }
            catch (Win32Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);

                if (!System.IO.Directory.Exists(directory))
                {
                    return Guid.Empty;
                }

                // for non NTFS aka USB drive folder identifiers
                //  via maintained zero byte marker file
                string markerFile = System.IO.Path.Combine(directory, "S≡DMF");

                // OpenOrCreate leaves an existing marker untouched and creates an empty one
                // otherwise. The using closes the marker before its id is read.
                using (System.IO.FileStream fileStream =
                    new System.IO.FileStream(markerFile, System.IO.FileMode.OpenOrCreate,
                                       System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    System.IO.File.SetAttributes(markerFile, System.IO.FileAttributes.Hidden);
                }

                return Sage.IO.File.GetId(markerFile);
            }

        }

        /// <summary>
        /// Control call whose output buffer is unmanaged memory that GetFolderIdBuffer allocates
        /// and frees.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode,
            IntPtr lpInBuffer, uint nInBufferSize, 
            [Out] IntPtr lpOutBuffer, int nOutBufferSize,
            ref uint lpBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// The managed FileShare and FileMode enums are passed as raw 32-bit values. FileShare.Read
        /// (1) matches FILE_SHARE_READ and FileMode.Open (3) matches OPEN_EXISTING.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string fileName,
            [MarshalAs(UnmanagedType.U4)] int dwDesiredAccess,
            [MarshalAs(UnmanagedType.U4)] FileShare dwShareMode,
            IntPtr securityAttrs_MustBeZero,
            [MarshalAs(UnmanagedType.U4)] FileMode dwCreationDisposition,
            int dwFlagsAndAttributes,
            IntPtr hTemplateFile_MustBeZero);

        /// <summary>
        /// Takes a raw handle, so the stream that owns the handle must stay open for the whole
        /// call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GetFileInformationByHandle(
                IntPtr hFile, out BY_HANDLE_FILE_INFORMATION lpFileInformation);

        /// <summary>
        /// The sequential field order mirrors the Win32 structure; reordering the fields would
        /// misplace the file index.
        /// </summary>
        private struct BY_HANDLE_FILE_INFORMATION
        {
            public uint FileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWriteTime;
            public uint VolumeSerialNumber;
            public uint FileSizeHigh;
            public uint FileSizeLow;
            public uint NumberOfLinks;
            public uint FileIndexHigh;
            public uint FileIndexLow;
        }


        /// <summary>
        /// SizeConst fixes the marshalled array lengths, and GetFolderIdBuffer sizes its output
        /// buffer with Marshal.SizeOf of this struct. Only the 16-byte ObjectId is read here.
        /// </summary>
        public struct FILE_OBJECTID_BUFFER
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ObjectId;
            public Union BirthInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public byte[] ExtendedInfo;

            public struct Union
            {
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public byte[] BirthVolumeId;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public byte[] BirthObjectId;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public byte[] DomainId;
            };
        };

        /// <summary>
        /// Stored exactly as given, with no normalising, so path equality is plain case-insensitive
        /// text comparison.
        /// </summary>
        public string Path { get; protected set; }
        /// <summary>
        /// Guid.Empty means no id, and Equals then relies on paths alone. GetHashCode uses Id
        /// whenever Path is set.
        /// </summary>
        protected System.Guid Id { get; set; }


        /// <summary>
        /// Builds a text id: the NTFS object id as 32 hex digits when available, otherwise the
        /// hidden marker file's 64-bit file index as 16 hex digits. Returns null for an empty or
        /// missing directory.
        /// </summary>
        private static string GetMarkerFileInfo(string directory)
        {
            string id = null;

            if (!string.IsNullOrEmpty(directory))
            {
                if (System.IO.Directory.Exists(directory))
                {
                    id = Sage.IO.Directory.GetNTFSFolderId(directory);

                    // for non NTFS aka USB drive folder identifiers
                    //  via maintained zero byte marker file
                    if (string.IsNullOrEmpty(id))
                    {

                        string markerFile = System.IO.Path.Combine(directory, "S≡DMF");

                        using (System.IO.FileStream fileStream =
                        System.IO.File.Open(markerFile, System.IO.FileMode.OpenOrCreate,
                                           System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                        {
                            System.IO.File.SetAttributes(markerFile, System.IO.FileAttributes.Hidden);

                            Sage.IO.Directory.BY_HANDLE_FILE_INFORMATION finfo;

                            // The raw handle stays valid because fileStream is still open inside
                            // this using.
                            Sage.IO.Directory.GetFileInformationByHandle(fileStream.SafeFileHandle.DangerousGetHandle(), out finfo);

                            // The high and low halves join into one 64-bit value. High 1 and low 2
                            // give 0x100000002, formatted as "0000000100000002".
                            id = string.Format("{0:X16}", (((Int64)finfo.FileIndexHigh << 32) + finfo.FileIndexLow));
                        }

                    }
                }
            }

            return id;
        }
        /// <summary>
        /// Both paths empty means equal, and a null path against a set path is never equal. When
        /// both paths are set, they are compared ignoring case; only if they differ are the ids
        /// compared, and only when both are non-empty. So "C:\Data" and "c:\data" are equal by
        /// text, while two different spellings of one folder are equal only through matching ids. A
        /// string argument is first wrapped in a new Directory, which runs GetId.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj != null)
            {
                if (obj is Directory)
                {
                    Directory folder = obj as Directory;

                    if (string.IsNullOrEmpty(Path) && string.IsNullOrEmpty(folder.Path))
                    {
                        result = true;

                    }
                    else if (Path != null && folder.Path != null)
                    {
                        if (Path.Equals(folder.Path, StringComparison.OrdinalIgnoreCase))
                        {
                            result = true;

                        }
                        else if (Id != Guid.Empty && folder.Id != Guid.Empty)
                        {
                            result = (Id.Equals(folder.Id));
                        }
                    }
                }
                else if (obj is string)
                {
                    Directory folderPath = new Directory((string)obj);
                    return Equals(folderPath);
                }
            }

            return result;


        }
        /// <summary>
        /// With a path set, hashes only Id, so objects equal through matching ids hash alike.
        /// Objects that are equal by path but have no ids both hash Guid.Empty. Without a path it
        /// falls back to the reference-based hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(Path))
            {
                return Id.GetHashCode();
            }

            return base.GetHashCode();
        }

        /// <summary>
        /// A null left operand equals only a null right operand.
        /// </summary>
        public static bool operator ==(Directory left, Directory right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }
        public static bool operator !=(Directory left, Directory right)
        {
            return !(left == right);
        }
        /// <summary>
        /// A null Directory equals only a null string; otherwise the string is wrapped and compared
        /// through Equals.
        /// </summary>
        public static bool operator ==(Directory left, string right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }
        public static bool operator !=(Directory left, string right)
        {
            return !(left == right);
        }
        /// <summary>
        /// The string side is always wrapped in a new Directory, including its id lookup, before
        /// Equals runs.
        /// </summary>
        public static bool operator ==(string left, Directory right)
        {
            Directory folder = new Directory(left);
            return folder.Equals(right);

        }
        public static bool operator !=(string left, Directory right)
        {
            Directory folder = new Directory(left);
            return !folder.Equals(right);
        }
        /// <summary>
        /// Both implicit conversions call the constructors, so even a plain assignment of a path
        /// does disk I/O.
        /// </summary>
        public static implicit operator Directory(string path)
        {
            return new Directory(path);
        }
        public static implicit operator Directory(System.IO.DirectoryInfo directoryInfo)
        {
            return new Directory(directoryInfo);
        }
        /// <summary>
        /// Returns the object id as 32 uppercase hex digits without dashes. Any failure is logged
        /// and gives an empty string, which GetMarkerFileInfo treats as "no id".
        /// </summary>
        private static String GetNTFSFolderId(String folderPath)
        {
            try
            {
                Directory.FILE_OBJECTID_BUFFER folderId = GetFolderIdBuffer(folderPath);

                return BitConverter.ToString(folderId.ObjectId).Replace("-", string.Empty);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);

                return string.Empty;
            }
        }

        /// <summary>
        /// Opens the folder read-only with FILE_FLAG_BACKUP_SEMANTICS, which CreateFile needs in
        /// order to return a handle to a directory. It then requests the object id and copies it
        /// into a managed struct. GENERIC_READ is 0x80000000, which does not fit in a positive int,
        /// so int.MinValue supplies the same bit pattern.
        /// </summary>
        private static Sage.IO.Directory.FILE_OBJECTID_BUFFER GetFolderIdBuffer(string path)
        {
            // https://stackoverflow.com/questions/3828835/how-can-we-check-if-a-file-is-a-symbolic-link-in-c
            // https://www.daniweb.com/programming/software-development/threads/512977/getting-ntfs-file-id-of-a-file

            using (SafeFileHandle fileHandle = Sage.IO.Directory.CreateFile(
                path,
                int.MinValue, // GENERIC_READ
                FileShare.Read,
                IntPtr.Zero,
                 FileMode.Open,
                 0x02000000, /*FILE_FLAG_BACKUP_SEMANTICS*/
                IntPtr.Zero
            ))
            {
                // Failures are raised as Win32Exception carrying the last Win32 error, the
                // exception type GetId catches for its fallback.
                if (fileHandle == null || fileHandle.IsInvalid)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                IntPtr outBuffer = IntPtr.Zero;

                try
                {
                    FILE_OBJECTID_BUFFER result = default(Sage.IO.Directory.FILE_OBJECTID_BUFFER);

                    int outBufferSize = Marshal.SizeOf(result);

                    outBuffer = Marshal.AllocHGlobal(outBufferSize);

                    uint bytesReturned = 0;

                    // A failed request also throws Win32Exception, so a folder that cannot supply
                    // an object id ends up in GetId's marker-file fallback.
                    if (!Sage.IO.Directory.DeviceIoControl(
                        fileHandle,
                        Sage.IO.Directory.FSCTL_GET_OBJECT_ID,
                        IntPtr.Zero,
                        0,
                        outBuffer,
                        outBufferSize,
                        ref bytesReturned,
                        IntPtr.Zero
                    ))
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }


                    Type type = typeof(Sage.IO.Directory.FILE_OBJECTID_BUFFER);
                    // Copies the unmanaged bytes into the struct's managed arrays before the
                    // finally frees the buffer.
                    result = (Sage.IO.Directory.FILE_OBJECTID_BUFFER)Marshal.PtrToStructure(outBuffer, type);

                    return result;

                }
                finally
                {
                    // Runs on both success and throw, so the unmanaged buffer is released either
                    // way.
                    if (outBuffer != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(outBuffer);
                    }
                }
            }
        }
        /// <summary>
        /// Starts a hidden PowerShell process that repeatedly removes the folder, recursively and
        /// with force, sleeping 10 seconds between tries until the path no longer exists. This
        /// method returns once the process has started and does not wait for it. -LiteralPath keeps
        /// wildcard characters in the name from being expanded.
        /// </summary>
        public static void DeleteOutOfProcess(string directory)
        {
            // Single quotes are doubled because that is how a quote is written inside a PowerShell
            // single-quoted string; null becomes an empty string.
            string quotedDirectory = (directory ?? string.Empty).Replace("'", "''");

            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
            psi.FileName = Sage.Environment.Powershell.Get64bitExecutable();
            psi.Arguments = "while (Test-Path -LiteralPath '" + quotedDirectory + "') { Remove-Item -Recurse -Force -LiteralPath '" + quotedDirectory + "'; Start-Sleep -Seconds 10 }";
            psi.CreateNoWindow = true;
            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            System.Diagnostics.Process.Start(psi);
        }

        /// <summary>
        /// Makes up to retries attempts, sleeping 100 ms after each failure, so the default ten
        /// attempts take about a second at worst. Every exception is swallowed, and an error is
        /// logged only if the folder still exists afterwards. A folder that is already missing also
        /// fails each attempt, but nothing is logged. Zero or negative retries skip deletion
        /// entirely.
        /// </summary>
        public static void DeleteWithRetries(string directory, int retries = 10)
        {
            try
            {
                while (retries-- > 0)
                {
                    try
                    {
                        System.IO.Directory.Delete(directory, true);

                        return;
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }

                if (System.IO.Directory.Exists(directory))
                {
                    Sage.Diagnostics.Log.Error("Failed to delete directory “" + directory + "”.");
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }
        /// <summary>
        /// Queues DeleteWithRetries on the thread pool and returns at once. The catch only covers
        /// failure to start the task, because DeleteWithRetries already logs its own errors.
        /// </summary>
        public static void DeleteWithRetriesInThread(string directory, int retries = 10)
        {
            try
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    Sage.IO.Directory.DeleteWithRetries(directory, retries);
                });
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }
    }
}
