/*
 * Wraps a directory path with a Guid identity so that different paths to the same folder can
 * compare equal. The identity comes from an object ID that DeviceIoControl returns for the opened
 * folder. If that fails, it comes from a hidden marker file created inside the folder. Equality,
 * hashing and the conversion operators all build on that identity. The class also offers delete
 * helpers: retrying in-process, on a thread-pool task, or in a hidden PowerShell loop.
 */
using Sage.Diagnostics;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Sage.IO
{
	/// <summary>
	/// Class used to add properties and methods to the Directory class.
	/// The ID is the the DeviceIoControl used for the Kernel32.dll.
	/// </summary>
	[DebuggerDisplay("{Path}")]
	public class Directory
	{
		/// <summary>
		/// Path stays null and Id stays empty, so this compares equal to any Directory with a null
		/// or empty path.
		/// </summary>
		public Directory()
		{
			Path = null;
			Id   = Guid.Empty;
		}

		/// <summary>
		/// Computing the Id can touch the disk and may create a marker file in the folder.
		/// </summary>
		public Directory(string path)
		{
			Path = path;
			Id   = GetId(Path);
		}

		/// <summary>
		/// A null info leaves Path null and Id at its default empty Guid.
		/// </summary>
		public Directory(System.IO.DirectoryInfo info)
		{
			if (info != null)
			{
				Path = info.FullName;
				Id = GetId(Path);
			}
		}


		#region Equality Operators

		public static bool AreIdentical(string leftDirectory, string rightDirectory)
		{
			Directory left  = new Directory(leftDirectory);
			Directory right = new Directory(rightDirectory);
			return left.Equals(right);
		}

		/// <summary>
		/// Only a Win32Exception triggers the fallback, and other exceptions propagate. The 16-byte
		/// ObjectId fits the Guid constructor exactly.
		/// </summary>
		public static Guid GetId(string directory)
		{
			try
			{
				byte[] array = GetFolderIdBuffer(directory).ObjectId;
				return new Guid(array);
			}
			catch(Win32Exception win32Exception)
			{
				Log.Exception(win32Exception);

				// A missing directory gets an empty Id, which Equals treats as unknown.
				if (!System.IO.Directory.Exists(directory))
					return Guid.Empty;

				// Fall-back, create a hidden marker file in the directory.  It will not be deleted.
				string halon =  System.IO.Path.Combine(directory, "S≡DMF");
				// OpenOrCreate creates the marker only if it is absent, so repeat calls reuse the
				// same file.
				using (FileStream stream = new FileStream(halon, System.IO.FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
					System.IO.File.SetAttributes(halon, System.IO.FileAttributes.Hidden);
				return Sage.IO.File.GetId(halon);
			}
		}

		/// <summary>
		/// Paths equal ignoring case match without a disk lookup. Otherwise both Ids must be known
		/// and equal, so "C:\\Data" and "c:\\data" match at once, while two different spellings of
		/// one folder match only through the Id.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool retVal = false;
			if (obj != null)
			{
				if (obj is Directory)
				{
					Directory that = obj as Directory;
					// A path that is null on one side only falls through and leaves the result
					// false.
					if (string.IsNullOrEmpty(Path) && string.IsNullOrEmpty(that.Path))
					    retVal = true;
                    else if (Path != null && that.Path != null)
                    {
                        if (Path.Equals(that.Path, StringComparison.OrdinalIgnoreCase))
                            retVal = true;
                        else if (this.Id != Guid.Empty && that.Id != Guid.Empty)
                            retVal = Id.Equals(that.Id);
					}
				}
				else if (obj is string)
				{
					// A string is wrapped in a Directory, which computes its Id, then compared.
					Directory temp = new Directory((string)obj);
					return Equals(temp);
				}
			}
			return retVal;
		}

		/// <summary>
		/// The Id is hashed rather than the path, so different paths with equal Ids hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			if (!string.IsNullOrEmpty(Path))
				return Id.GetHashCode();
            return base.GetHashCode();
        }

		public static bool operator ==(Directory left, Directory right)
		{
			// Two null references are equal, and a null on only one side is not.
			return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(Directory left, Directory right)
		{
			return !(ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right));
		}

		public static bool operator ==(Directory left, string right)
		{
			return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(Directory left, string right)
		{
			return !(ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right));
		}

		/// <summary>
		/// A null right gives false, because Equals rejects null.
		/// </summary>
		public static bool operator ==(string left, Directory right)
		{
			Directory leftd = new Directory(left);
			return leftd.Equals(right);
		}

		public static bool operator !=(string left, Directory right)
		{
			Directory leftd = new Directory(left);
			return !leftd.Equals(right);
		}

		#endregion


		#region Implicit Operators

		/// <summary>
		/// Each conversion builds a new Directory and so computes an Id.
		/// </summary>
		public static implicit operator Directory(string path)
		{
			return new Directory(path);
		}

		public static implicit operator Directory(System.IO.DirectoryInfo directoryInfo)
		{
			return new Directory(directoryInfo);
		}

		#endregion


		#region Public Properties and Private Member Variables

		public string Path { get; protected set; }

		/// <summary>
		/// Guid.Empty marks an Id that could not be found.
		/// </summary>
		protected Guid Id { get; set;}

		#endregion


		#region Methods

#pragma warning disable MA0011 // IFormatProvider is missing
        /// <summary>
        /// Gets a unique ID for the directory. This is the NTFS object id of the folder, or else the file index of a hidden marker file within the directory.
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private static string GetMarkerFileInfo(string directory)
		{
			// Returns null for an empty or missing directory.
			string id = null;

			if (!string.IsNullOrEmpty(directory))
			{
				if (System.IO.Directory.Exists(directory))
				{
					// On failure GetNTFSFolderId logs and returns an empty string, which sends
					// control to the marker-file branch.
					id = GetNTFSFolderId(directory);

					// Fall-back, create a hidden marker file in the directory.  It will not be deleted.
					if (string.IsNullOrEmpty(id))
					{
						string halon = System.IO.Path.Combine(directory, "S≡DMF");
						using (FileStream stream = System.IO.File.Open(halon, System.IO.FileMode.OpenOrCreate, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
						{
							System.IO.File.SetAttributes(halon, System.IO.FileAttributes.Hidden);
							IntPtr handle = stream.SafeFileHandle.DangerousGetHandle();
							GetFileInformationByHandle(handle, out BY_HANDLE_FILE_INFORMATION info);
							// The two 32-bit halves of the file index are joined into one value
							// and written as 16 hex digits.
							id = string.Format("{0:X16}", ((long)(info.FileIndexHigh) << 32) + info.FileIndexLow);
						}
					}
				}
            }
            return id;
		}
#pragma warning restore MA0011 // IFormatProvider is missing

        #endregion


        #region Helper Functions and Structures

        private static string GetNTFSFolderId(string folderPath)
        {
            try
            {
                // The 16 object-ID bytes become 32 hex digits with no hyphens.
                return BitConverter.ToString(GetFolderIdBuffer(folderPath).ObjectId).Replace("-", string.Empty);
            }
            catch(Exception exception)
            { 
                Log.Exception(exception);
                return string.Empty;
            }
        }

        private static FILE_OBJECTID_BUFFER GetFolderIdBuffer(string path)
        {
            // The handle is disposed when the using ends, on success or failure.
            using (Microsoft.Win32.SafeHandles.SafeFileHandle handle = CreateFile(path, unchecked((int)0x80000000), FileShare.Read, IntPtr.Zero, System.IO.FileMode.Open, 0x2000000, IntPtr.Zero))
            {
                // Both failure paths throw a Win32Exception carrying the last Win32 error, which
                // GetId catches.
                if (handle == null || handle.IsInvalid)
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                IntPtr dataBuffer = IntPtr.Zero;
                try
                {
                    FILE_OBJECTID_BUFFER data = default(FILE_OBJECTID_BUFFER);
                    int dataSize = Marshal.SizeOf(data);
                    // The unmanaged buffer matches the struct's marshalled size and is freed in
                    // finally, even if marshalling throws.
                    dataBuffer = Marshal.AllocHGlobal(dataSize);
                    uint bytesReturned = 0;
                    if (!DeviceIoControl(handle, 0x0009009c, IntPtr.Zero, 0, dataBuffer, dataSize, ref bytesReturned, IntPtr.Zero))
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    Type typeDatabuffer = typeof(FILE_OBJECTID_BUFFER);
                    return (FILE_OBJECTID_BUFFER)Marshal.PtrToStructure(dataBuffer, typeDatabuffer);
                }
                finally
                {
                    if (dataBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(dataBuffer);
                }
            }
        }

        /// <summary>
        /// Deletes the directory from a hidden PowerShell process that retries until the directory is gone.
        /// </summary>
        /// <param name="directory"></param>
        public static void DeleteOutOfProcess(string directory)
        {
            // The path sits inside single-quoted PowerShell literals, so quote characters must be
            // escaped first.
            string quoted = QuoteForPowershell(directory);
            ProcessStartInfo i = new ProcessStartInfo();
            i.FileName = Environment.Powershell.Get64bitExecutable();
            // The script re-checks every ten seconds until the path is gone. The process is not
            // awaited, so this method returns at once.
            i.Arguments = "while (Test-Path -LiteralPath '" + quoted + "') { Remove-Item -Recurse -Force -LiteralPath '" + quoted + "'; Start-Sleep -Seconds 10 }";
            i.CreateNoWindow = true;
            i.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(i);
        }

        private static string QuoteForPowershell(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            // PowerShell treats the ASCII apostrophe and the typographic single quotes as quote
            // marks, so each is doubled to stay literal.
            return value.Replace("'", "''").Replace("\u2018", "\u2018\u2018").Replace("\u2019", "\u2019\u2019").Replace("\u201A", "\u201A\u201A").Replace("\u201B", "\u201B\u201B");
        }

        public static void DeleteWithRetries(string directory, int retries = 10)
        {
            try
            {
                // Each attempt is followed by a 100 ms pause on failure. A retries value of zero
                // or less makes no attempt at all.
                while (retries-- > 0)
                {
                    try
                    {
                        System.IO.Directory.Delete(directory, true);
                        return;
                    }
                    catch
                    {
                        // Do not wait on the main thread, tasks are really expensive.
                        Thread.Sleep(100);
                    }
                }
                // An error is logged only if the directory still exists. A directory that was
                // already missing fails every attempt, yet logs nothing.
                if (System.IO.Directory.Exists(directory))
                    Log.Error("Failed to delete directory “" + directory + "”.");
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
            }
            return;
        }

        public static void DeleteWithRetriesInThread(string directory, int retries = 10)
        {
            // The task runs on the thread pool and is not awaited, so its failures are logged only
            // inside DeleteWithRetries.
            try { System.Threading.Tasks.Task.Run(() => DeleteWithRetries(directory, retries)); }
            catch (Exception exception) { Log.Exception(exception); }
            return;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern Microsoft.Win32.SafeHandles.SafeFileHandle CreateFile(string fileName, int dwDesiredAccess, FileShare dwShareMode, IntPtr securityAttrs_MustBeZero, System.IO.FileMode dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile_MustBeZero);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool DeviceIoControl([In] Microsoft.Win32.SafeHandles.SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, [Out] IntPtr lpOutBuffer, int nOutBufferSize, ref uint lpBytesReturned, IntPtr lpOverlapped);

        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern bool GetFileInformationByHandle(IntPtr hFile, out BY_HANDLE_FILE_INFORMATION lpFileInformation);

        /// <summary>
        /// The field order and types must match the native layout, because
        /// GetFileInformationByHandle fills this by position.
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
        /// SizeConst fixes each array's length so the struct marshals to a set size. GetId and
        /// GetNTFSFolderId read only ObjectId.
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
            }
        }

        #endregion
    }

}
