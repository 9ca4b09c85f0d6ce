/*
 * Keeps the Sage log's switches and file settings as static state, and lets them be changed while
 * the process runs. UseSettingsDefaults builds a per-process log file name and calls
 * SetSettingsDirectory. That starts a background task that checks a directory every 100 ms for
 * marker files named after the flags, and copies whether each file exists into the matching flag.
 * LoggingDisabled overrides every level, and LogEnabled turns on all three levels at once.
 * SetAssociation is separate: it registers a file extension in the registry and tells the shell
 * that associations changed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Win32;

using Sage.ExtensionMethods;
using Sage.Settings;

namespace Sage.Diagnostics
{
    public static partial class Log
    {
        public static class Settings
        {
            /// <summary>
            /// Used only by SetAssociation, so Explorer reloads associations and icons after the
            /// registry writes.
            /// </summary>
            [DllImport("shell32.dll", CharSet=CharSet.Auto, SetLastError=true)]
            static extern void SHChangeNotify(UInt32  wEventId, UInt32 uFlags ,IntPtr dwItem1, IntPtr dwItem2);

            // call once to be able to define or override these settings, or delay calling for just fixed
            // definitions

            public static string FileName
            {
                get { return (fileName); }
                set { fileName = value; }
            }

            public static string ApplicationName { get; set; }
            public static string ApplicationVersion { get; set; }

            public static bool LogEnabled { get; set; } = false;
            public static bool LoggingDisabled { get; set; } = false;

            private static bool _CustomerLoggingEnabled = false;
            public static bool CustomerLoggingEnabled
            {
                // LoggingDisabled wins over everything; otherwise LogEnabled or the level's own
                // flag is enough. With LogEnabled true, the own flag false and LoggingDisabled
                // false, this returns true; set LoggingDisabled and it returns false whatever the
                // others are.
                get { return (!LoggingDisabled && (LogEnabled || _CustomerLoggingEnabled)); }      
                set { _CustomerLoggingEnabled = value; }
            }
            private static bool _SupportLoggingEnabled = false;
            public static bool SupportLoggingEnabled
            {
                get { return (!LoggingDisabled && (LogEnabled || _SupportLoggingEnabled)); }
                set { _SupportLoggingEnabled = value; }
            }
            private static bool _DeveloperLoggingEnabled = false;
            public static bool DeveloperLoggingEnabled
            {
                get { return (!LoggingDisabled && (LogEnabled || _DeveloperLoggingEnabled)); }
                set { _DeveloperLoggingEnabled = value; }
            }
            public static bool TraceEnabled { get; set; } = false;

            public static int RecordBlockSize = 4096;
            public static bool Unicode = false;
            public static bool CompressedFile = true;
            public static string CategoryName { get; set; } = "Category";
            public static string KindName { get; set; } = "Kind";

            static Task monitor = null;
            static CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            public static void UseSettingsDefaults()
            {
                var process = System.Diagnostics.Process.GetCurrentProcess();
                var userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name.FileSystemClean();
                // The colons in the format are full-width characters, taken as literals, because
                // ':' is not allowed in Windows file names. FFFFFFF writes fractional seconds and
                // drops trailing zeros.
                var date = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss.FFFFFFF");
                // Process name, cleaned user name, time, session ID and process ID make the name
                // differ between processes and between runs of the same program.
                FileName = Path.Combine(Sage.Settings.Application.GetPath(), $"{process.ProcessName} - User： “{userName}” Date：{date} - SID：{process.SessionId} - PID：{process.Id}.slg");
                // The settings directory is "LogSettings" placed in the folder that holds the
                // shared settings path.
                SetSettingsDirectory(Path.Combine(Path.GetDirectoryName(Sage.Settings.Shared.GetPath()), "LogSettings"));
            }

            // You can override setting directory (i.e. for UNC library requests) but don't override until
            // after you have initialized the log and it has been used for other data. Or there will be two
            // log files the prior one holding the Start messages to its file and the new one the contents.
            public static void SetSettingsDirectory(string dirName)
            {
                // A freshly created directory gets a CustomerLoggingEnabled marker, so customer
                // logging turns on at the monitor's first poll; an existing directory is left as
                // it is.
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                    File.Create(Path.Combine(dirName, "CustomerLoggingEnabled")).Close();
                }

                // The old monitor is cancelled and given up to a second to stop. A cancelled token
                // source can't be reset, so a new one is made for the next task.
                if (monitor != null)
                {
                    cancellationTokenSource.Cancel();
                    monitor.Wait( 1000 );
                    monitor = null;
                    cancellationTokenSource = new CancellationTokenSource();
                }

                // The task captures dirName but reads the static cancellationTokenSource field at
                // each check.
                monitor = new Task(() =>
                {
                    Sage.Diagnostics.Log.SetCurrentThreadName("Log Settings Monitor");
                    while (!cancellationTokenSource.IsCancellationRequested)
                    {
                        try
                        {
                            while (!cancellationTokenSource.IsCancellationRequested)
                            {
                                // Each check compares the stored value with whether the marker
                                // exists, and writes and logs only when they differ. The log
                                // therefore records changes, not every poll.
                                if ( LoggingDisabled != File.Exists(Path.Combine(dirName, "LoggingDisabled")) )
                                {
                                    LoggingDisabled = File.Exists(Path.Combine(dirName, "LoggingDisabled"));
                                    Sage.Diagnostics.Log.Internal.Write($"{nameof(LoggingDisabled)}={LoggingDisabled}", Information_);
                                }

                                // This compares the backing field, not the property, because the
                                // property's getter also folds in LogEnabled and LoggingDisabled
                                // and could differ from the file even when nothing changed.
                                if ( _CustomerLoggingEnabled != File.Exists(Path.Combine(dirName, "CustomerLoggingEnabled")) )
                                {
                                    CustomerLoggingEnabled = File.Exists(Path.Combine(dirName, "CustomerLoggingEnabled"));
                                    Sage.Diagnostics.Log.Internal.Write($"{nameof(CustomerLoggingEnabled)}={CustomerLoggingEnabled}", Information_);
                                }

                                if ( _DeveloperLoggingEnabled != File.Exists(Path.Combine(dirName, "DeveloperLoggingEnabled")) )
                                {
                                    DeveloperLoggingEnabled = File.Exists(Path.Combine(dirName, "DeveloperLoggingEnabled"));
                                    Sage.Diagnostics.Log.Internal.Write($"{nameof(DeveloperLoggingEnabled)}={DeveloperLoggingEnabled}", Information_);
                                }

                                if ( _SupportLoggingEnabled != File.Exists(Path.Combine(dirName, "SupportLoggingEnabled")) )
                                {
                                    SupportLoggingEnabled = File.Exists(Path.Combine(dirName, "SupportLoggingEnabled"));
                                    Sage.Diagnostics.Log.Internal.Write($"{nameof(SupportLoggingEnabled)}={SupportLoggingEnabled}", Information_);
                                }

                                if ( TraceEnabled != File.Exists(Path.Combine(dirName, "TraceEnabled")) )
                                {
                                    TraceEnabled = File.Exists(Path.Combine(dirName, "TraceEnabled"));
                                    Sage.Diagnostics.Log.Internal.Write($"{nameof(TraceEnabled)}={TraceEnabled}", Information_);
                                }

                                // Polling interval: deleting or creating a marker file takes
                                // effect within about 100 ms.
                                System.Threading.Thread.Sleep(100);
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // After any exception the inner loop is left and, after a one-second
                            // pause, restarted by the outer loop. Only cancellation ends the task.
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch (Exception x)
                        {
                            Log.Exception(x);
                            System.Threading.Thread.Sleep(1000); 
                        }
                    }

                }, cancellationTokenSource.Token);
                // The task is created cold and started only after being stored in monitor, so a
                // later call always finds it there to cancel.
                monitor.Start();
            }

            static string fileName = string.Empty;
            public static CorruptLogFileAction LogFileAction = CorruptLogFileAction.Rename;

            public static bool ReserveSpace = true;

            public static bool DeleteOldLogFiles = true;
            public static int LogRetentionDays = 14;
            public static int MinimumEntries = 1;

            public enum CorruptLogFileAction
            {
                Rename,
                Overwrite
            }

            /// <summary>
            /// Under HKEY_CLASSES_ROOT this points the extension at keyName, and gives keyName the
            /// description, openWith's first icon, and edit and open commands that run openWith on
            /// the quoted file path (%1).
            /// </summary>
            public static void SetAssociation( string extension, string keyName, string openWith, string fileDescription )
            {
                using (new ScopeLogger("Trace"))
                {
                    using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(extension))
                    {
                        key.SetValue("", keyName);
                        using (var openMethod = Registry.ClassesRoot.CreateSubKey(keyName))
                        {
                            openMethod.SetValue("", fileDescription);
                            openMethod.CreateSubKey("DefaultIcon").SetValue("", "\"" + openWith + "\",0");
                            using (var openCommand = openMethod.CreateSubKey("Shell"))
                            {
                                openCommand.CreateSubKey("edit").CreateSubKey("command").SetValue("", "\"" + openWith + "\" \"%1\"");
                                openCommand.CreateSubKey("open").CreateSubKey("command").SetValue("", "\"" + openWith + "\" \"%1\"");
                            }
                        }
                    }

                    const string profilePath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts";
                    const int SHCNE_ASSOCCHANGED = 0x8000000;
                    const int SHCNF_FLUSH = 0;
                    // An explicit per-user choice stored under FileExts would take precedence over
                    // the new class key, so its UserChoice subkey is removed. OpenSubKey returns
                    // null when the user has never chosen, and DeleteSubKey with false does not
                    // throw if UserChoice is missing.
                    using (RegistryKey userKey = Registry.CurrentUser.OpenSubKey(profilePath + "\\" + extension, true))
                    {
                        if (userKey != null)
                            userKey.DeleteSubKey("UserChoice", false);
                    }

                    SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_FLUSH, System.IntPtr.Zero, System.IntPtr.Zero);
                }
            }
        }
    }
}
