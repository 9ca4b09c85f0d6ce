/*
 * Writes and reads a log file made of fixed-size blocks. Block 0 is a header. Each later block
 * holds one record: hex id, hex UTC file time, hex thread id, thread name, type, category, kind
 * and data, separated by ASCII unit separators, ended by a record separator and padded with
 * spaces. A static constructor opens the single current log from Log.Settings and may start a
 * daily cleaner. Static Write is the entry point and forwards to RawWrite, which escapes control
 * characters, splits long data into continuation records and appends under a lock. Readers seek to
 * a block by number times block size and undo the escaping. The first exception inside Write stops
 * all later Write calls, and a full disk also deletes a 1 GB reserve file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

using Sage.ExtensionMethods;
using Sage.Settings;

namespace Sage.Diagnostics
{
    public static partial class Log
    {
        /// <summary>
        /// Names for entry types. Several contain spaces, so they are display text rather than
        /// identifiers.
        /// </summary>
        static private readonly string Information_              = "Information";
        static private readonly string Environment_              = "Environment";
        static private readonly string Configuration_          = "Configuration";
        static private readonly string Detail_            = "Detail";
        static private readonly string Warning_                  = "Warning";
        static private readonly string Error_                    = "Error";
        static private readonly string Exception_                = "Exception";
        static private readonly string UnhandledException_       = "Unhandled Exception";
        static private readonly string FirstChanceException_     = "First-chance Exception";
        static private readonly string Debug_                    = "Debug";
        static private readonly string Diagnostic_               = "Diagnostic";
        static private readonly string Trace_                    = "Trace";
        static private readonly string SecurityAudit_            = "Security Audit";
        static private readonly string SecurityViolation_        = "Security Violation";
        static private readonly string SQL_                      = "SQL";
        static private readonly string SQLError_                 = "SQL Error";
        static private readonly string SQLWarning_               = "SQL Warning";
        static private readonly string SQLException_             = "SQL Exception";
        static private readonly string WebAPIRequest_            = "WebAPI Request";
        static private readonly string WebAPIResponse_           = "WebAPI Response";
        static private readonly string WebAPIError_              = "WebAPI Error";
        static private readonly string WebAPIValidationFailure_  = "WebAPI Validation Failure";
        static private readonly string WebAPIRequestPayload_     = "WebAPI Request Payload";
        static private readonly string WebAPIResponsePayload_    = "WebAPI Response Payload";
    }

    public static partial class Log
    {
        /// <summary>
        /// Owns one open log file and its header, and holds the static state shared by every
        /// caller: the current log, the thread-name table and the per-thread record builder. Writes
        /// and reads on an instance go through streamLock. The record count is changed only with
        /// Interlocked calls, so ids can be handed out outside the lock.
        /// </summary>
        internal class Internal : IDisposable
        {
            /// <summary>
            /// Runs once, the first time Internal is used, so the current log exists before any
            /// Write. The cleaner loops forever, deleting expired files and then sleeping a day.
            /// LongRunning asks for a dedicated thread, so this endless loop does not hold a pool
            /// thread.
            /// </summary>
            static Internal()
            {
                Initialize();
                if (Settings.DeleteOldLogFiles)
                {
                    Task.Factory.StartNew(() => 
                    {
                        SetCurrentThreadName("Log Cleaner");
                        while (true)
                        {
                            RemoveExpiredLogFiles();

                            Thread.Sleep(TimeSpan.FromDays(1));
                        }
                    }, TaskCreationOptions.LongRunning);
                }
            }

            /// <summary>
            /// Becomes 1 after the first exception in Write and never goes back to 0. Every later
            /// Write then returns at once.
            /// </summary>
            static int slogIsDead = 0;
            /// <summary>
            /// Number of records in the file, not counting the header block. RawWrite's
            /// Interlocked.Increment makes it the next record id, so a new file's first record gets
            /// id 1.
            /// </summary>
            long recordCount;
            FileStream stream;
            /// <summary>
            /// ASCII unit separator between fields and record separator after the data.
            /// EscapeControlCharacters prefixes any copy of these in the data with ESC (0x1B), so
            /// ReadRecord splits only on real separators.
            /// </summary>
            const string FieldSeparator = "\x1F";
            const string RecordSeparator = "\x1E";

            /// <summary>
            /// Each thread reuses its own builder across RawWrite calls, which avoids allocating
            /// one per record without needing a lock. ThreadStatic fields start as null on every
            /// thread, hence the lazy creation in RawWrite.
            /// </summary>
            [ThreadStatic]
            private static StringBuilder sb = null;
            private Header header = new Header();
            private object streamLock = new object();
            /// <summary>
            /// The one log that static Write, Close, RemoveExpiredLogFiles and the shortcut helpers
            /// act on. Initialize sets it and Close clears it to null.
            /// </summary>
            private static Log.Internal currentLog = null;
            private static object ThreadNameLock = new object();
            /// <summary>
            /// Maps a managed thread id to the last name given through SetCurrentThreadName. Unlike
            /// Thread.Name, it can change more than once. Guarded by ThreadNameLock.
            /// </summary>
            private static Dictionary<int,string> ThreadName = new Dictionary<int, string>();
            /// <summary>
            /// True when the file is UTF-16 (it starts with bytes FF FE). It is set only by
            /// ReadHeader, so a newly created file uses UTF-8. It picks the encoding for every read
            /// and write.
            /// </summary>
            bool unicode;
            /// <summary>
            /// Shared generator used only by the DEBUG-only Fun.
            /// </summary>
            static Random random = new Random();
            /// <summary>
            /// Captured once per process and used as the base for the retention cutoff in
            /// RemoveExpiredLogFiles.
            /// </summary>
            static readonly DateTime StartTime = DateTime.UtcNow;

            public static Internal CurrentLog
            { 
                get { return currentLog; }
            }

            /// <summary>
            /// Thread.Name can be assigned only once on .NET Framework, so it is set only while
            /// empty. The dictionary entry is always overwritten, so later renames still reach the
            /// log records.
            /// </summary>
            public static void SetCurrentThreadName(string name)
            {
                if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                    Thread.CurrentThread.Name = name;
                lock (ThreadNameLock)
                {
                    if (!ThreadName.ContainsKey(Thread.CurrentThread.ManagedThreadId))
                        ThreadName.Add(Thread.CurrentThread.ManagedThreadId, name);
                    else
                        ThreadName[Thread.CurrentThread.ManagedThreadId] = name;
                }
            }

            public static string GetCurrentThreadName()
            {
                // Fallback used when no name was registered through SetCurrentThreadName.
                string currentName = string.IsNullOrEmpty(Thread.CurrentThread.Name) ? "anonymous" : Thread.CurrentThread.Name;
                string name = currentName;

                lock (ThreadNameLock)
                {
                    // TryGetValue sets name to null on a miss, so it has to be reset to the
                    // fallback.
                    if (!ThreadName.TryGetValue(Thread.CurrentThread.ManagedThreadId, out name))
                        name = currentName;
                }

                return name;
            }

            public static bool LogFileExists()
            {
                return (File.Exists(currentLog.FileName));
            }

            /// <summary>
            /// Opens or creates the log at fileName. If an existing file fails IsValidLogFile, it
            /// is deleted or moved aside depending on LogFileAction. If that step throws, logging
            /// goes to a uniquely named file instead. An existing valid file is reopened for
            /// appending, and its header and record count are read back.
            /// </summary>
            public Internal(string fileName, bool reserveSpace = true)
            {
                bool logFileAlreadyExists = File.Exists(fileName);

                if (logFileAlreadyExists)
                {
                    if (!IsValidLogFile(fileName))
                    {
                        try
                        {
                            switch (Log.Settings.LogFileAction)
                            {
                                case Log.Settings.CorruptLogFileAction.Overwrite:
                                    File.Delete(fileName);
                                    break;

                                default:
                                    File.Move(fileName, fileName.MakeUnique());
                                    break;
                            }
                        }
                        catch
                        {
                            // Leaves the bad file in place and writes the log next to it under a
                            // new name.
                            fileName = fileName.MakeUnique();
                        }
                    }
                }


                FileName = fileName;
                // Checked again because the delete above may have removed the file, or fileName
                // may now point to a new, unused path.
                logFileAlreadyExists = File.Exists(FileName);
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));

                ReserveFileName = Path.Combine(Path.GetDirectoryName(FileName), "SageLog≡Reserve");

                // Logs under the common documents folder keep the reserve file one level higher,
                // so a single reserve file can serve the log folders beneath that folder.
                if (FileName.StartsWith(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments)))
                    ReserveFileName = Path.Combine(Path.GetDirectoryName(FileName), "..", "SageLog≡Reserve");

                lock (streamLock)
                {
                    // A new log is not created while logging is disabled. stream stays null, and
                    // RawWrite then returns without writing. An existing file is still opened.
                    if (!logFileAlreadyExists && Log.Settings.LoggingDisabled)
                        return;

                    // Both flags are bools, so the non-short-circuit & acts as a plain AND here.
                    if (Log.Settings.ReserveSpace & reserveSpace)
                    {
                        DriveInfo drive = new DriveInfo(Path.GetPathRoot(FileName));
                        bool createdReserveFile = true;

                        // The reserve file is created only if the drive has at least 1 GiB free.
                        // An existing reserve file is kept whatever the free space is.
                        if ((drive.AvailableFreeSpace < (Int64)1024 * 1024 * 1024) & (!File.Exists(ReserveFileName)))
                            createdReserveFile = false;

                        if (!File.Exists(ReserveFileName) && createdReserveFile)
                        {
                            using (FileStream fs = new FileStream(ReserveFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 4096))
                            {
                                // SetLength claims the whole 1 GiB up front. Write deletes this
                                // file on a disk-full error to free the space.
                                fs.SetLength((Int64)1024 * 1024 * 1024);
                            }
                            File.SetAttributes(ReserveFileName, FileAttributes.Hidden | FileAttributes.System);
                        }
                    }

                    // FileShare.ReadWrite lets other readers and writers open the file while this
                    // log writes to it.
                    stream = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

                    if (!logFileAlreadyExists)
                    {
                        if (Log.Settings.CompressedFile)
                            Compress(FileName);

                        if (!Log.Settings.LoggingDisabled)
                            WriteHeader(header);
                    }
                    else
                    {
                        header = ReadHeader();
                        // Whole blocks minus the header block. For example, a 40960-byte file with
                        // 4096-byte blocks holds 10 blocks and so 9 records.
                        var count = ((stream.Length / header.RecordBlockSize) - 1);
                        Interlocked.Exchange(ref recordCount, count);
                        // Moves to the end of the file so the stream position starts after the
                        // last record.
                        stream.Seek(0, SeekOrigin.End);
                    }
                }
            }

            /// <summary>
            /// Counts records again from the file's current size on disk, for example after another
            /// process has appended to it.
            /// </summary>
            public void UpdateRecordCount()
            {
                var count = ((new FileInfo(FileName).Length / header.RecordBlockSize) - 1);
                Interlocked.Exchange(ref recordCount, count);
            }

            /// <summary>
            /// Does nothing if the current log file has not been created, for instance while
            /// logging is disabled.
            /// </summary>
            public static void OpenLogFile(bool force = false)
            {
                if (File.Exists(currentLog.FileName))
                {
                    OpenLogFile(currentLog.FileName, force);
                }
            }

            public static void OpenLogFile(string fileName, bool force = false)
            {
                // Opens the file with its associated program through the shell "open" verb. This
                // happens only for an interactive session with the OpenLog application setting, or
                // when force is true.
                if ((System.Environment.UserInteractive && Sage.Settings.Application.IsSet("OpenLog")) | force)
                {
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = fileName,
                        CreateNoWindow = false,
                        Verb = "open"
                    };

                    Process.Start(startInfo);
                }
            }

            /// <summary>
            /// Creates a shell shortcut named name in the log folder that points at the current
            /// log, and can hide the log file itself. Any failure is swallowed, and the shortcut
            /// path is returned whether or not the shortcut was made.
            /// </summary>
            public static string CreateLogFileShortcut(string name, string info, bool hideTarget)
            {
                var fileName = Path.Combine(Path.GetDirectoryName(currentLog.FileName), name);
                try
                {
                    if (File.Exists(currentLog.FileName))
                    {
                        CreateShortcut(fileName, currentLog.FileName, null, null, info, string.Empty, null);
                        if(hideTarget)
                        {
                            var fi = new FileInfo(currentLog.FileName);
                            fi.Attributes = fi.Attributes | FileAttributes.Hidden;
                        }
                    }
                }
                catch
                {
                }
                return fileName;
            }

            /// <summary>
            /// A file counts as valid when it starts with FF FE 01 (UTF-16) or 01 (UTF-8), and its
            /// length is a whole multiple of the record size. The size is taken from one hex digit
            /// after the marker, times 1024. For example, the digit 4 gives 4096, so a 12288-byte
            /// file passes and a 12000-byte file does not. Any other start returns false.
            /// </summary>
            public static bool IsValidLogFile(string fileName)
            {
                using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    bool returnValue = false;
                    fs.Seek(0, SeekOrigin.Begin);
                    byte[] bom = new byte[6];
                    fs.Read(bom, 0, 3);

                    if (bom[0] == 0xFF && bom[1] == 0xFE && bom[2] == 0x01)
                    {
                        fs.Seek(4, SeekOrigin.Begin);
                        byte[] blockSizeText = new byte[2];
                        fs.Read(blockSizeText, 0, 2);
                        // In UTF-16 the digit follows the 2-byte byte-order mark and the 2-byte
                        // 0x01 code unit, so it sits at bytes 4 and 5.
                        int recordSize = Int32.Parse(Encoding.Unicode.GetString(blockSizeText, 0, 2), System.Globalization.NumberStyles.HexNumber) * 1024;
                        if (fs.Length % recordSize == 0)
                            returnValue = true;
                    }

                    else if (bom[0] == 0x01)
                    {
                        fs.Seek(1, SeekOrigin.Begin);
                        byte[] blockSizeText = new byte[2];
                        fs.Read(blockSizeText, 0, 2);
                        // In UTF-8 the digit is the single byte right after the 0x01 marker.
                        int recordSize = Int32.Parse(Encoding.UTF8.GetString(blockSizeText, 0, 1), System.Globalization.NumberStyles.HexNumber) * 1024;
                        if (fs.Length % recordSize == 0)
                            returnValue = true;
                    }
                    return returnValue;
                }
            }

            /// <summary>
            /// Reads block 0 back into a Header and sets the unicode flag, which every later read
            /// and write depends on. The block size is first read from the hex digit after the
            /// marker, because ReadRecord needs it to read the rest of the header.
            /// </summary>
            public Header ReadHeader()
            {
                Header returnValue = new Header();
                lock (streamLock)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    byte[] bom = new byte[2];
                    stream.Read(bom, 0, 2);

                    unicode = bom[0] == 0xFF && bom[1] == 0xFE;

                    int recordSize = 0;

                    if (unicode)
                    {
                        stream.Seek(4, SeekOrigin.Begin);
                        byte[] blockSizeText = new byte[2];
                        stream.Read(blockSizeText, 0, 2);
                        recordSize = Int32.Parse(Encoding.Unicode.GetString(blockSizeText, 0, 2), System.Globalization.NumberStyles.HexNumber) * 1024;
                    }
                    else
                    {
                        stream.Seek(1, SeekOrigin.Begin);
                        byte[] blockSizeText = new byte[1];
                        stream.Read(blockSizeText, 0, 1);
                        recordSize = Int32.Parse(Encoding.UTF8.GetString(blockSizeText, 0, 1), System.Globalization.NumberStyles.HexNumber) * 1024;
                    }

                    // Record 0 is the header block at offset 0.
                    var entry = ReadRecord(stream, 0, recordSize, unicode);

                    // The first field starts with the marker characters (the BOM character and
                    // 0x01 in UTF-16, just 0x01 in UTF-8), so these are skipped before the hex
                    // digit is parsed.
                    returnValue.RecordBlockSize = Int32.Parse(entry[0].Substring( unicode ? 2 : 1), System.Globalization.NumberStyles.HexNumber) * 1024;
                    returnValue.ApplicationName = entry[1];
                    returnValue.ApplicationVersion = entry[2];
                    returnValue.CommandLine = entry[3];
                    returnValue.UserName = entry[4];
                    returnValue.MachineName = entry[5];
                    returnValue.OSVersion = entry[6];
                    returnValue.UTCOffset = System.Convert.ToInt32(entry[7]);
                    returnValue.IsDaylightSavings = System.Convert.ToBoolean(entry[8]);
                    returnValue.DaylightName = entry[9];
                    returnValue.StandardName = entry[10];
                    // Headers with fewer fields keep the category and kind names set by the Header
                    // constructor.
                    if (entry.Length > 11)
                        returnValue.CategoryName = entry[11];
                    if (entry.Length > 12)
                        returnValue.KindName = entry[12];
                }
                return returnValue;
            }

            /// <summary>
            /// Reads record recordNumber (0 is the first record after the header) from this log's
            /// own stream, holding streamLock because the seek and read must not interleave with
            /// writes.
            /// </summary>
            public Entry ReadEntry(long recordNumber, bool readData = true)
            {
                return ReadEntry(recordNumber, readData, this.streamLock, this.stream);
            }

            /// <summary>
            /// Reads from a stream the caller supplies, without taking streamLock. This lets a
            /// separately opened reader use this log's block size and encoding.
            /// </summary>
            public Entry ReadEntry(long recordNumber, bool readData, FileStream stream)
            {
                var returnValue = ReadEntry(stream, recordNumber, HeaderInformation.RecordBlockSize, readData, unicode);
                return returnValue;
            }

            private Entry ReadEntry(long recordNumber, bool readData, object streamLock, FileStream stream)
            {
                lock (streamLock)
                {
                    var returnValue = ReadEntry(stream, recordNumber, HeaderInformation.RecordBlockSize, readData, unicode);
                    return returnValue;
                }
            }

            /// <summary>
            /// Writes the header block at offset 0 and pads it with spaces to RecordBlockSize, so
            /// record n always starts at (n + 1) × RecordBlockSize.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            private void WriteHeader(Header header)
            {
                StringBuilder sb = new StringBuilder(this.header.RecordBlockSize * 2);
                sb.AppendFormat("",
                        (Convert.ToString(header.RecordBlockSize / 1024, 16)),
                        (header.ApplicationName),
                        (header.ApplicationVersion),
                        (header.CommandLine),
                        (header.UserName),
                        (header.MachineName),
                        (header.OSVersion),
                        (header.UTCOffset.ToString()),
                        (header.IsDaylightSavings.ToString()),
                        (header.DaylightName),
                        (header.StandardName),
                        (header.CategoryName),
                        (header.KindName));

                byte[] data = null;

                if (unicode)
                {
                    data = Encoding.Unicode.GetBytes(sb.ToString());
                }
                else
                { 
                    data = Encoding.UTF8.GetBytes(sb.ToString());
                }

                // Pad it out to the record block size.
                int pad = this.header.RecordBlockSize - ((unicode ? 2 : 0)  + data.Length);
                // Clamped so a header longer than one block gets no padding instead of a negative
                // count.
                pad = Math.Max(0, pad);
                byte[] pad_ = Enumerable.Repeat((byte)32, pad).ToArray();

                lock (streamLock)
                {
                    stream.Seek(0, SeekOrigin.Begin);

                    stream.Write(data, 0, data.Length);
                    stream.Write(pad_, 0, pad_.Length);
                    stream.Flush();
                }
            }

            /// <summary>
            /// Static entry point for every log write. Null arguments become empty strings, and
            /// nothing happens when there is no current log. An exception marks logging dead for
            /// good. It then tries to report the exception to the Windows Application event log and
            /// as a last record in the file. All errors raised while reporting are swallowed.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            internal static void Write(string data, string type, string category = "", string kind = "", long now = 0)
            {
                try
                {
                    // Compare-exchange with value and comparand both 1 never changes the flag, so
                    // it acts as an atomic read of slogIsDead.
                    if (0 != Interlocked.CompareExchange(ref slogIsDead, 1, 1))
                        return;

                    data = data ?? string.Empty;
                    type = type ?? string.Empty;
                    category = category ?? string.Empty;
                    kind = kind ?? string.Empty;

                    currentLog?.RawWrite(data, type, category, kind, now);
                }
                catch (Exception x)
                {
                    Interlocked.Exchange(ref slogIsDead, 1);

                    // The disk-full case is detected by the start of the exception message text.
                    if(x is IOException && x.Message.StartsWith("There is not enough space on the disk.") )
                    {
                        try
                        {
                            if (File.Exists(CurrentLog.ReserveFileName))
                            {
                                // The reserve file was marked hidden and system when it was
                                // created. Its attributes are reset to Normal before deleting it.
                                File.SetAttributes(CurrentLog.ReserveFileName, FileAttributes.Normal);
                                File.Delete(CurrentLog.ReserveFileName);
                                var drive = Path.GetPathRoot(CurrentLog.FileName);
                                var message = $"Low disk space on drive {drive}.\nThe 1GB “SageLog≡Reserve” file has been deleted to facilitate system stability.\nSage logging is now disabled.\nApplication: “{Log.Settings.ApplicationName}”\nLog file: “{CurrentLog.FileName}”";
                                new EventLog("Application") { Source = "Application" }.WriteEntry(message, EventLogEntryType.Error);
                                // RawWrite is called directly on the instance, so this record is
                                // still written after slogIsDead has been set.
                                currentLog.RawWrite(message, "Exception", "", "");
                            }
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        new EventLog("Application") { Source = "Application" }.WriteEntry($"Sage logging encountered an exception.\n\nApplication: “{Log.Settings.ApplicationName}”.\nLog file: “{CurrentLog.FileName}”.\n\nException:\n{x}", EventLogEntryType.Error);
                        currentLog.RawWrite(x.ToString(), "Exception", "", "");
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Builds the current log once from Log.Settings. Defaults are loaded first if no file
            /// name is set. Calling it when a log already exists does nothing.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static void Initialize()
            {
                if (currentLog == null)
                {
                    if (string.IsNullOrEmpty(Log.Settings.FileName))
                        Log.Settings.UseSettingsDefaults();

                    currentLog = new Internal(Log.Settings.FileName);
                }
            }

            public long RecordCount { get { return Interlocked.Read(ref recordCount); } }
            public Header HeaderInformation { get { return header; } }
            public string FileName { get; protected set; }
            /// <summary>
            /// Path of the 1 GiB reserve file, set in the constructor and deleted by Write when the
            /// disk fills.
            /// </summary>
            string ReserveFileName { get; set; }

            /// <summary>
            /// Disposes the current log and sets currentLog to null, ignoring errors. Later Write
            /// calls do nothing until Initialize runs again.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static void Close()
            {
                if (currentLog != null)
                {
                    try
                    {
                        currentLog.Dispose();
                    }
                    catch { }
                    currentLog = null;
                }
            }

            #region IDisposable implementation

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);

            }

            /// <summary>
            /// Flushes and releases the stream under streamLock, so a write in progress finishes
            /// first. Setting the stream to null makes RawWrite return early afterwards.
            /// </summary>
            protected virtual void Dispose(bool managedResource)
            {
                if (managedResource)
                {
                    lock (streamLock)
                    {
                        if (stream != null)
                        {
                            stream.Flush();
                            stream.Close();
                            stream.Dispose();
                            stream = null;
                        }
                    }
                }
            }

            /// <summary>
            /// Record numbers skip the header, so record n is read from block n + 1. The record
            /// starts with the Environment.NewLine that RawWrite writes first, which Substring(2)
            /// removes before the hex id is parsed. Records with six or seven fields have no
            /// category or kind.
            /// </summary>
            static Entry ReadEntry(FileStream stream, long recordNumber, int recordBlockSize, bool readData, bool unicode)
            {
                var returnValue = new Entry();
                var entry = ReadRecord(stream, recordNumber + 1, recordBlockSize, unicode);

                int index = 0;
                returnValue.Id = long.Parse(entry[index++].Substring(2), System.Globalization.NumberStyles.HexNumber);
                // The date is stored as hex Windows file time (UTC, in 100-nanosecond ticks).
                returnValue.Date = DateTime.FromFileTimeUtc(long.Parse(entry[index++], System.Globalization.NumberStyles.HexNumber));
                returnValue.DateLong = returnValue.Date.ToFileTime();
                returnValue.ThreadId = Int32.Parse(entry[index++], System.Globalization.NumberStyles.HexNumber);
                returnValue.ThreadName = entry[index++];
                returnValue.ThreadDisplayName = $"{returnValue.ThreadId:000} - {returnValue.ThreadName}";
                returnValue.Type = entry[index++];

                if (entry.Length > 6)
                    returnValue.Category = entry[index++];

                if (entry.Length > 7)
                    returnValue.Kind = entry[index++];

                if (readData)
                {

                    returnValue.Data = entry[index++];
                    // A leading 0x1A marks the rest of a split record and a trailing 0x1A marks a
                    // record that continues. Each marker is shown as a "[Continued]" line.
                    if (returnValue.Data.StartsWith("\x1A"))
                        returnValue.Data = $"[Continued]{System.Environment.NewLine}{returnValue.Data.TrimStart(new char[] { '\x1A' })}";
                    else if (returnValue.Data.EndsWith("\x1A"))
                        returnValue.Data = $"{returnValue.Data.TrimEnd(new char[] { '\x1A' })}{System.Environment.NewLine}[Continued]";
                }
                return returnValue;
            }
            #endregion
            /// <summary>
            /// Sets NTFS compression on the file through the WMI CIM_DataFile Compress method. It
            /// returns true if the file is already compressed or WMI returns 0, and false on any
            /// failure.
            /// </summary>
            static bool Compress(string fileName)
            {
                bool returnValue = false;
                FileInfo fi = new FileInfo(fileName);

                if ((fi.Attributes & FileAttributes.Compressed) == 0)
                {
                    try
                    {
                        // Backslashes and single quotes are escaped because the path goes inside a
                        // quoted WMI object path.
                        var path = fi.FullName.Replace("\\", "\\\\").Replace("'", "\\'");
                        using (System.Management.ManagementObject obj = new System.Management.ManagementObject($"CIM_DataFile='{path}'"))
                        {
                            using (System.Management.ManagementBaseObject outParams = obj.InvokeMethod("Compress", null, null))
                            {
                                returnValue = ((uint)(outParams.Properties["ReturnValue"]).Value) == 0;
                            }
                        }
                    }
                    catch
                    {
                        returnValue = false;
                    }
                }
                else returnValue = true;

                return returnValue;
            }

            /// <summary>
            /// The first check lets the NoSQLRedaction application setting turn redaction off.
            /// Otherwise the first sensitive prefix found (case-insensitive) is kept as is, and
            /// every letter or digit after it is replaced with ■. Punctuation and spaces stay, so
            /// the shape of the statement is still visible, and " [Redacted]" is appended. A
            /// statement with no match is returned trimmed.
            /// </summary>
            internal static string RedactSQLStatement(string statement)
            {
                if (Sage.Settings.Application.IsSet("NoSQLRedaction"))
                    return statement;

                // Trim any extra whitespace.
                statement = statement.Trim();

                string redactedStatement = statement;
                // Fun is marked Conditional("DEBUG"), so this call is removed from non-DEBUG
                // builds.
                Fun(ref statement);


                foreach (string sensitiveStatement in sensitiveSQLStatements)
                {
                    var token = statement.IndexOf(sensitiveStatement, 0, StringComparison.OrdinalIgnoreCase);

                    if (token >= 0)
                    {
                        redactedStatement = statement.Substring(0, token + sensitiveStatement.Length);
                        for (  int i = token + sensitiveStatement.Length; i < statement.Length; i++ )
                        {
                            if (Char.IsLetterOrDigit(statement[i]))
                                redactedStatement += "■";
                            else
                                redactedStatement += statement[i].ToString();
                        }

                        redactedStatement += " [Redacted]";

                        return redactedStatement;
                    }
                }

                //Protect encryption keys from login.
                foreach (var sensitiveStatement in encryptionOptions)
                {
                    // Unlike the loop above, this search uses the default string IndexOf, which is
                    // case-sensitive.
                    var token = statement.IndexOf(sensitiveStatement);

                    if (token >= 0)
                    {
                        redactedStatement = statement.Substring(0, token + sensitiveStatement.Length);
                        // Example: "X WITH ENCRYPTION BY PASSWORD = 'ab1'" keeps "X WITH
                        // ENCRYPTION" and turns the rest into " ■■ ■■■■■■■■ = '■■■'" followed by "
                        // [Redacted]".
                        for (int i = token + sensitiveStatement.Length; i < statement.Length; i++)
                        {
                            if (char.IsLetterOrDigit(statement[i]))
                                redactedStatement += "■";
                            else
                                redactedStatement += statement[i].ToString();
                        }

                        redactedStatement += " [Redacted]";

                        return redactedStatement;
                    }
                }

                return redactedStatement;
            }

            /// <summary>
            /// In DEBUG builds only, about once in 12345 calls, appends one word from paraniodWords
            /// to the statement.
            /// </summary>
            [Conditional("DEBUG")]
            static void Fun(ref string statement)
            {
                if (random.Next() % 12345 == 0)
                {
                    statement += paraniodWords[random.Next(0, paraniodWords.Length - 1)];
                }
            }

            static string[] paraniodWords = new string[] {
                "CIA"                       ,
                "Kennedy"                   ,
                "Castro"                    ,
                "Aliens"                    ,
                "Illuminati"                ,
                "Assassination"             ,
                "Secret"                    ,
                "MK ULTRA"                  ,
                "Templars"                  ,
                "tinfoil"                   ,
                "Roswell"                   ,
                "Area 51"                   ,
                "Mulder"                    ,
                "Scully"                    ,
                "Government Denies Knowledge",
                "Grassy Knoll"              ,
                "Sheeple"                   ,
                "Inside Job"                ,
                "Black Flag"                ,
                "Chem Trails"
            };

            /// <summary>
            /// Prefixes whose following text is hidden. The match is on the prefix alone, so any
            /// parameters or literals after it are covered.
            /// </summary>
            static string[] sensitiveSQLStatements = new string[] {     //These statements are partial, so do not need closing quote.
                "EXEC [Security].[CreateMasterEncryptionKey]",  //Partial for multiple parameters.
                "IF NOT (EXISTS(SELECT * FROM [syslogins] WHERE [name] = N'SageTimeSync'))",
                "IF (NOT EXISTS(SELECT * FROM sys.server_principals WHERE [name] = 'SageApplicationTelemetry'))",
                "IF NOT (EXISTS(SELECT * FROM [syslogins] WHERE [name] = N'SageAuthorizationToken'))",
                "IF (NOT EXISTS(SELECT * FROM [sys].[server_principals]"
            };

            /// <summary>
            /// Spellings of an ENCRYPTION option with different spacing and commas. Each one is
            /// searched for separately.
            /// </summary>
            static string[] encryptionOptions = new string[] {
                "WITH ENCRYPTION",
                ",ENCRYPTION",
                ", ENCRYPTION",
                "ENCRYPTION,",
                "ENCRYPTION, ",
                "ENCRYPTION ,"
            };

            /// <summary>
            /// DEBUG-only hook that breaks into the debugger when elapsed exceeds a threshold. The
            /// threshold comes from the shared BreakOnLongCommandExecute setting, or 1000000 when
            /// that setting is missing or not a number.
            /// </summary>
            [System.Diagnostics.Conditional("DEBUG")]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            internal static void BreakOnLongCommandExecute(double elapsed)
            {
                string[] tasksToTest = new string[] { "NorveTor.SQL.Server.CreateDatabase", "Sage.BISQL.Server_Extensions.CreateCompanyDatabase", "Sage.SageReplicator.Replicator.BulkCopier.ExecuteBulkTransferProcedure", "Sage.SageReplicator.Replicator.Program.ApplyPermissions" };

                if (Debugger.IsBreakRequired(false, "BreakOnLongCommandExecute", tasksToTest))
                {
                    int breakValue = 1000000;
                    var sBreakValue = Sage.Settings.Shared.GetSetting("BreakOnLongCommandExecute");
                    if (!string.IsNullOrEmpty(sBreakValue))
                    {
                        if (!int.TryParse(sBreakValue, out breakValue))
                            breakValue = 1000000;
                    }

                    // The cast drops the fractional part before comparing with the integer
                    // threshold.
                    int executeTime = (int)elapsed;


                    if (executeTime > breakValue)
                    {
                        Sage.Diagnostics.Debugger.Break();
                    }
                }
            }

            /// <summary>
            /// Creates and saves a .lnk file through the WScript.Shell COM object using late
            /// binding. The icon is set only when its file exists.
            /// </summary>
            static void CreateShortcut(string fileName, string targetPath, string arguments, string workingDirectory, string description, string hotkey, string iconPath)
            {
                // type and shell are expression-bodied properties, so each call looks up the
                // ProgID again and creates a new shell object.
                Type t = Internal.type;
                var shell = Internal.shell;
                IWshShortcut shortcut = (IWshShortcut)t.InvokeMember("CreateShortcut", System.Reflection.BindingFlags.InvokeMethod, null, shell, new object[] { fileName });

                if (shortcut != null)
                {
                    shortcut.Description = description;     // The description of the shortcut
                    shortcut.Hotkey = hotkey;               // The hotkey that activates the shortcut
                    shortcut.TargetPath = targetPath;       // The file or folder to open
                    shortcut.WorkingDirectory = workingDirectory;   // Working folder
                    shortcut.Arguments = arguments;
                    if (!string.IsNullOrEmpty(iconPath) && File.Exists(iconPath))
                        shortcut.IconLocation = iconPath;
                    shortcut.Save();                        // Save it
                }
            }

            /// <summary>
            /// Deletes .slg and .lnk files in the current log's folder that were last written
            /// before StartTime minus LogRetentionDays, and .slg files smaller than MinimumEntries
            /// blocks. For example, 10 entries with 4096-byte blocks means any file under 40960
            /// bytes. The current log and read-only files are skipped. Files that cannot be deleted
            /// are ignored.
            /// </summary>
            private static void RemoveExpiredLogFiles()
            {
                int retentionDays = Log.Settings.LogRetentionDays;
                int minimumEntries = Log.Settings.MinimumEntries;
                var deleteAfter = StartTime.AddDays(-retentionDays);

                Log.Information($"Deleting Sage Log (.slg) and shortcut files older than {deleteAfter} or with fewer than {minimumEntries} entries.");
                var folder = Path.GetDirectoryName(CurrentLog.FileName);

                foreach (var fileName in Directory.GetFiles(folder, "*.slg").Union(Directory.GetFiles(folder, "*.lnk")))
                {
                    if (fileName.Equals(CurrentLog.FileName, StringComparison.OrdinalIgnoreCase))
                        continue;

                    try
                    {
                        var fi = new FileInfo(fileName);
                        if ((File.GetLastWriteTimeUtc(fileName) < deleteAfter) || (Path.GetExtension(fileName).Equals(".slg", StringComparison.OrdinalIgnoreCase) && fi.Length < (minimumEntries * CurrentLog.HeaderInformation.RecordBlockSize)))
                            if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                            {
                                File.Delete(fileName);
                                Log.Information($"Deleted {fileName}");
                            }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            #region Lots of support routines, variables, worker classes

            /// <summary>
            /// Details of the process and machine, taken when a Header is built. Block 0 of a new
            /// file is written from it, and ReadHeader fills one from an existing file.
            /// </summary>
            public class Header
            {
                public int RecordBlockSize { get; set; }
                public string ApplicationName { get; set; }
                public string ApplicationVersion { get; set; }
                public string CommandLine { get; set; }
                public string UserName { get; set; }
                public string MachineName { get; set; }
                public string OSVersion { get; set; }
                /// <summary>
                /// Offset from UTC in minutes at the time the header was built. DetailedInformation
                /// adds it to an entry's UTC date to get the writer's local time.
                /// </summary>
                public int UTCOffset { get; set; }
                public bool IsDaylightSavings { get; set; }
                public string DaylightName { get; set; }
                public string StandardName { get; set; }
                public string CategoryName { get; set; } = "Category";
                public string KindName { get; set; } = "Kind";
                public Header()
                {
                    RecordBlockSize = Log.Settings.RecordBlockSize;
                    ApplicationName = Log.Settings.ApplicationName ?? System.Windows.Forms.Application.ProductName;
                    ApplicationVersion = Log.Settings.ApplicationVersion ?? Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
                    CommandLine = System.Environment.GetCommandLineArgs()[0];
                    UserName = $"{(String.IsNullOrEmpty(System.Environment.UserDomainName) ? System.Environment.MachineName : System.Environment.UserDomainName)}\\{System.Environment.UserName}";
                    MachineName = System.Environment.MachineName;
                    OSVersion = System.Environment.OSVersion.ToString();
                    UTCOffset = Convert.ToInt32(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes);
                    IsDaylightSavings = TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now);
                    DaylightName = TimeZone.CurrentTimeZone.DaylightName;
                    StandardName = TimeZone.CurrentTimeZone.StandardName;
                    CategoryName = Log.Settings.CategoryName;
                    KindName = Log.Settings.KindName;
               }
            }

            /// <summary>
            /// One decoded record, as returned by ReadEntry.
            /// </summary>
            public class Entry
            {
                public long Id { get; set; }
                public DateTime Date { get; set; }
                public long DateLong { get; set; }
                public int ThreadId { get; set; }
                public string ThreadName { get; set; }
                public string ThreadDisplayName { get; set; }
                public string Type { get; set; }
                public string Category { get; set; } = "";
                public string Kind { get; set; } = "";
                public string Data { get; set; }

                public bool ContainsSearchText(string text)
                {
                    // Case-insensitive substring search over the data field only.
                    return Data.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                }

                /// <summary>
                /// Turns the data into a display string: control characters become visible glyphs
                /// and LF becomes CRLF. An empty TrimStart array trims white space, so Trace
                /// entries lose their scope indentation. With showHeader, the data is wrapped in a
                /// block listing the id, UTC time, the writer's local time (from the header's
                /// offset) and the viewer's local time.
                /// </summary>
                public string DetailedInformation(Log.Internal.Header header, bool showHeader)
                {
                    var data = ShowControlCharacterGlyphs(Data);
                    data = data.Replace("\n", "\r\n");
                    if (Type.StartsWith("Trace", StringComparison.OrdinalIgnoreCase))
                        data = data.TrimStart(new char[] { });

                    if (showHeader)
                    {
                        var name = ThreadName;
                        // Placeholders are indexes into detail below. For example, {3} ({10} {9})
                        // is the writer's local date, its 12-hour time and the writer's time-zone
                        // name.
                        const string format = "           Entry Id:  {0:N0}\r\n"
                                            + "            Created:  {1} (UTC)\r\n"
                                            + " Creator Local Time:  {3} ({10} {9})\r\n"
                                            + "Observer Local Time:  {2} ({11} {8})\r\n"
                                            + "  \r\n"
                                            + "          Thread Id:  {4} - {5}\r\n"
                                            + "         Entry Type:  {6}\r\n"
                                            + "         {13}:  {12}\r\n"
                                            + "         {14}:  {15}\r\n"
                                            + "               Data:\r\n"
                                            + "\r\n"
                                            + "{7}\r\n";
                        var detail = new object[]
                        {
                            Id,
                            Date.ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
                            Date.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
                            Date.AddMinutes(header.UTCOffset).ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
                            ThreadId,
                            name,
                            Type,
                            data,
                            TimeZone.CurrentTimeZone.IsDaylightSavingTime(Date.ToLocalTime()) //local time
                                                    ? TimeZone.CurrentTimeZone.DaylightName
                                                    : TimeZone.CurrentTimeZone.StandardName,
                            (header.IsDaylightSavings ? header.DaylightName : header.StandardName),
                            Date.AddMinutes(header.UTCOffset).ToString("~hh:mm:ss.fff tt"),
                            Date.ToLocalTime().ToString("~hh:mm:ss.fff tt"),
                            Category,
                            header.CategoryName.PadLeft(10),
                            header.KindName.PadLeft(10),
                            Kind
                        };
                        return String.Format(format, detail);
                    }
                    return data;
                }

                /// <summary>
                /// Replaces code points 0–31, except tab, LF and CR, with the matching Unicode
                /// Control Pictures character at 0x2400 + code. For example, 0x1A (26) becomes
                /// U+241A. This makes separators and continuation markers visible. The optional
                /// flags also turn newlines or tabs into spaces.
                /// </summary>
                private string ShowControlCharacterGlyphs(string data, bool newlineToSpace = false, bool tabToSpace = false)
                {
                    for (int i = 0; i < 32; i++)
                    {
                        switch (i)
                        {
                            case 10:
                                continue;

                            case 13:
                                continue;

                            case 9:
                                continue;

                            default:
                                data = data.Replace(char.ConvertFromUtf32(i), char.ConvertFromUtf32(9216 + i));
                                break;
                        }
                    }

                    if (newlineToSpace)
                    {
                        data = data.Replace(char.ConvertFromUtf32(10), " ");
                        data = data.Replace(char.ConvertFromUtf32(13), " ");
                        if (!Type.StartsWith("Trace", StringComparison.OrdinalIgnoreCase))
                            data = data.TrimStart(new char[] { });
                    }

                    if (tabToSpace)
                    {
                        data = data.Replace(char.ConvertFromUtf32(9), "    ");
                        if (!Type.StartsWith("Trace", StringComparison.OrdinalIgnoreCase))
                            data = data.TrimStart(new char[] { });
                    }
                    return data;
                }
            }

            /// <summary>
            /// COM interface for a shell shortcut object, giving CreateShortcut typed access to its
            /// properties and Save.
            /// </summary>
            [ComImport]
            [TypeLibType(0x1040)]
            [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
            interface IWshShortcut
            {
                [DispId(0)] string FullName { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

                [DispId(1000)] string Arguments { [DispId(1000)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1000)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
                [DispId(1001)] string Description { [DispId(1001)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1001)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
                [DispId(1002)] string Hotkey { [DispId(1002)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1002)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
                [DispId(1003)] string IconLocation { [DispId(1003)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1003)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
                [DispId(1004)] string RelativePath { [DispId(1004)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
                [DispId(1005)]
                string TargetPath { [DispId(1005)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1005)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
                [DispId(1006)] int WindowStyle { [DispId(1006)] get; [DispId(1006)] [param:In] set; }
                [DispId(1007)] string WorkingDirectory { [DispId(1007)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1007)] [param:In, MarshalAs(UnmanagedType.BStr)] set; }
                [TypeLibFunc(0x40)][DispId(2000)]
                void Load([In, MarshalAs(UnmanagedType.BStr)] string PathLink);

                [DispId(2001)]
                void Save();
            }

            #endregion
            /// <summary>
            /// Formats one record and appends it at the end of the file in a single block. Data too
            /// long for one block is split, and the remainder is written recursively as further
            /// records. Each continuation gets a file time one tick later and its own id, so every
            /// piece sorts after the one before.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            private void RawWrite(string data, string type, string category, string kind, long now = 0)
            {
                if (stream == null)
                    return;

                data = EscapeControlCharacters(data);
                type = EscapeControlCharacters(type);
                category = EscapeControlCharacters(category);
                kind = EscapeControlCharacters(kind);

                // Build the log-line:
                var indent = Interlocked.Read(ref ScopeLogger.Indent);
                if (indent < 0) indent = 0;
                // Indentation is four spaces per ScopeLogger.Indent level, with negative levels
                // treated as 0.
                data = string.Format("{0}{1}", new String(' ', (int)indent * 4), data);
                if (now == 0)
                    now = DateTime.UtcNow.ToFileTimeUtc();

                long id = Interlocked.Increment(ref this.recordCount);
                var currentThread = Thread.CurrentThread;

                if (sb == null)
                    sb = new StringBuilder(header.RecordBlockSize * 2);
                else
                    sb.Clear();

                // Each record starts with a newline, so the file can also be read as text.
                // ReadEntry strips these two characters from the id field.
                sb.Append(System.Environment.NewLine);
                sb.Append(Convert.ToString(id, 16));
                sb.Append(FieldSeparator);
                sb.Append(Convert.ToString(now, 16));
                sb.Append(FieldSeparator);
                sb.Append(Convert.ToString((long)currentThread.ManagedThreadId, 16));
                sb.Append(FieldSeparator);
                sb.Append(GetCurrentThreadName());
                sb.Append(FieldSeparator);
                sb.Append(type);
                sb.Append(FieldSeparator);
                sb.Append(category);
                sb.Append(FieldSeparator);
                sb.Append(kind);
                sb.Append(FieldSeparator);

                string table0 = null;
                // Halving the block size leaves room for UTF-16's two bytes per character. For
                // example, a 4096-byte block with a 60-character prefix allows 2048 − 60 − 1 =
                // 1987 characters. Data longer than that keeps its first 1986 characters plus 0x1A
                // here, and the remainder starts with 0x1A.
                int tableMaxLength = header.RecordBlockSize / 2 - sb.Length - 1;
                if (data.Length > tableMaxLength)
                {
                    table0 = "\x1A" + data.Substring(  tableMaxLength - 1 );
                    data = data.Substring(0, tableMaxLength - 1 ) + "\x1A";
                }

                sb.Append(data);
                sb.Append(RecordSeparator);

                byte[] fieldStringBytes = null;

                if (unicode)
                    fieldStringBytes = System.Text.Encoding.Unicode.GetBytes(sb.ToString());
                else
                    fieldStringBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());

                int padLength = header.RecordBlockSize;
                padLength -= fieldStringBytes.Length;
                padLength = Math.Max(0, padLength);
                byte[] pad = Enumerable.Repeat((byte)32, padLength).ToArray();

                lock (streamLock)
                {
                    stream.Seek(0, SeekOrigin.End);

                    // Writes at most one block of bytes. Together with the space padding, this
                    // keeps every record at exactly RecordBlockSize, so record positions stay
                    // computable.
                    stream.Write(fieldStringBytes, 0, Math.Min(fieldStringBytes.Length, header.RecordBlockSize));
                    stream.Write(pad, 0, pad.Length);
                    stream.Flush();
                }

                if (!string.IsNullOrEmpty(table0))
                    RawWrite(table0, type, category, kind, now + 1);
            }

            /// <summary>
            /// Reads the whole block at recordNumber × recordBlockSize and decodes it. Decoding
            /// stops at the first record separator, which leaves out the padding. Each ESC is
            /// dropped and the character after it is kept literally. The result is split on unit
            /// separators.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            static string[] ReadRecord(FileStream stream, long recordNumber, int recordBlockSize, bool unicode)
            {
                long pos = recordNumber * recordBlockSize;
                stream.Seek(pos, SeekOrigin.Begin);
                byte[] recordData = new byte[recordBlockSize];
                stream.Read(recordData, 0, recordBlockSize);
                string rawString;
                if (unicode)
                    rawString = System.Text.Encoding.Unicode.GetString(recordData, 0, recordBlockSize);
                else
                    rawString = System.Text.Encoding.UTF8.GetString(recordData, 0, recordBlockSize);

                var fields = new StringBuilder(recordBlockSize);
                for (int i = 0; i < rawString.Length; i++)
                {
                    char c = rawString[i];

                    //Fields are to this object really "internal" - so can 'look ahead'.
                    if (c == '\x1E')
                        break;

                    if (c == '\x1B')
                        c = rawString[++i];

                    fields = fields.Append(c);
                }
                return fields.ToString().Split(new char[] { '\x1F' });
            }

            /// <summary>
            /// ESC is doubled first. If it were done last, the ESC bytes added for the other
            /// characters would be doubled too. 0x01 is escaped because it is the marker that
            /// starts the header.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            private static string EscapeControlCharacters(string data)
            {
                data = data.Replace("\x1B", "\x1B\x1B");
                data = data.Replace("\x01", "\x1B\x01");
                data = data.Replace("\x1F", "\x1B\x1F");
                data = data.Replace("\x1E", "\x1B\x1E");
                return data;
            }

            static Type type => Type.GetTypeFromProgID("WScript.Shell");
            static object shell => Activator.CreateInstance(type);
        }
    }
}
