using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Sage.SupportConsole
{
    using Environment = System.Environment;

    /// <summary>
    /// Provides methods for creating and inspecting Windows shortcut (.lnk) files.
    /// Encapsulates COM interop via WshShell for shortcut creation.
    /// </summary>
    public class Shortcut
    {
        /// <summary>
        /// Gets or sets the full path to the shortcut file (the constructor appends .lnk if missing).
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets command-line arguments passed to the target when the shortcut is activated.
        /// </summary>
        public string Arguments { get; set; }

        /// <summary>
        /// Gets or sets the description shown in the Properties dialog and hover tooltip.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the path to the executable or document the shortcut launches.
        /// </summary>
        public string TargetPath { get; set; }

        /// <summary>
        /// Gets or sets the working directory that becomes active when the shortcut is activated.
        /// </summary>
        public string WorkingDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the shortcut requires elevated (admin) permissions on launch.
        /// </summary>
        public bool RunAsAdministrator { get; set; }

        /// <summary>Determines whether a shortcut file already exists at the configured location.</summary>
        public bool Exists()
        {
            return File.Exists(FileName);
        }

        /// <summary>
        /// Creates the shortcut file using the Windows Script Host. Target path may be nonexistent only if <paramref name="createRegardlessOfMissingTarget"/> is true.
        /// </summary>
        /// <param name="force">If true, deletes the existing shortcut before creating the new one.</param>
        /// <param name="createRegardlessOfMissingTarget">If true, allows creation even when the target file does not yet exist.</param>
        public void Create(bool force, bool createRegardlessOfMissingTarget = false)
        {
            // Without force, an existing shortcut is left untouched, including its admin byte, and
            // the call does nothing.
            if (force && Exists())
                File.Delete(FileName);

            if (!Exists())
            {
                // WScript.Shell's Save does not create missing folders, so the parent directory is
                // created first. A bare file name with no folder makes GetDirectoryName return an
                // empty string, and Directory.CreateDirectory throws on that.
                if (!Directory.Exists(Path.GetDirectoryName(FileName))) Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                
                // A directory counts as a valid target. If the target is missing and the flag is
                // false, no shortcut is created and no error is raised.
                if ((File.Exists(TargetPath) || Directory.Exists(TargetPath)) || createRegardlessOfMissingTarget)
                {
                    // No hotkey or icon is passed. The empty icon path is skipped by the check in
                    // the helper.
                    Create(FileName, TargetPath, Arguments, WorkingDirectory, Description, string.Empty, string.Empty);
                    // The patch edits the binary written by Save, so it must run after the COM
                    // call. The Exists check skips it when nothing was written.
                    if (RunAsAdministrator && Exists())
                    {
                        // This opens the existing file without truncating it, so only the single
                        // byte changes and the rest of the saved link stays intact.
                        using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.ReadWrite))
                        {
                            // Offset 0x15 is the second byte of the LinkFlags field in the Shell
                            // Link header. This writes the whole byte at once, so any other flags
                            // the shell stored in that byte are replaced by 0x22.
                            fs.Seek(0x15, SeekOrigin.Begin);
                            fs.WriteByte(0x22);
                        }
                    }

                }

                
            }
        }
        /// <summary>
        /// Inspects the .lnk binary structure to determine whether the shortcut has RunAsAdministrator flag set.
        /// Uses offset 0x15 per shortcut specification (Shell Link Binary Format).
        /// </summary>
        /// <param name="fileName">Full path to the .lnk file.</param>
        public static bool IsRunAsBitSet(string fileName)
        {
            // The file is opened for ReadWrite although it is only read, so a read-only or locked
            // .lnk throws here. A missing file also throws rather than returning false.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite))
            {
                fs.Seek(0x15, SeekOrigin.Begin); //Go to the 22nd byte.
                // This compares the whole byte, so it returns true only when the byte is exactly
                // 0x22, as written by Create. A shortcut with other flags in the same byte reports
                // false even if the admin bit is set.
                return fs.ReadByte() == 0x22; //Read that byte.
            }
        }

        /// <summary>Initializes a shortcut description, expanding environment variables in the paths.</summary>
        public Shortcut(string filename, string target, string arguments, string workingDirectory, string description, bool runAsAdministrator)
        {
            FileName = Environment.ExpandEnvironmentVariables(filename);
            // A name like "Tool" becomes "Tool.lnk", while "Tool.LNK" is left unchanged.
            // CreateShortcut needs the .lnk extension.
            if (!Path.GetExtension(FileName).Equals(".lnk", StringComparison.OrdinalIgnoreCase)) FileName += ".lnk";
            TargetPath = Environment.ExpandEnvironmentVariables(target);
            Arguments = arguments;
            // Arguments and description are stored as given. Only the paths have their %VAR%
            // references expanded.
            WorkingDirectory = Environment.ExpandEnvironmentVariables(workingDirectory);
            Description = description;
            RunAsAdministrator = runAsAdministrator;

        }

        /// <summary>
        /// The COM shell is created once per process, when the type is first used. If WScript.Shell
        /// is not registered, the type initializer fails and every later use of Shortcut throws.
        /// </summary>
        private static Type type = Type.GetTypeFromProgID("WScript.Shell");
        private static object shell = Activator.CreateInstance(type);

        /// <summary>
        /// Creates a shortcut using the WScript.Shell COM object. Supports hotkey and custom icon path.
        /// </summary>
        /// <param name="fileName">Full path to the resulting .lnk file.</param>
        private static void Create(string fileName, string targetPath, string arguments, string workingDirectory, string description, string hotkey, string iconPath)
        {
            // The call goes through late-bound IDispatch, and the returned object is cast to the
            // local dual interface declared below.
            IWshShortcut shortcut = (IWshShortcut)type.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { fileName });

            if (shortcut != null)
            {
                shortcut.Description = description;
                shortcut.Hotkey = hotkey;
                shortcut.TargetPath = targetPath;
                shortcut.WorkingDirectory = workingDirectory;
                shortcut.Arguments = arguments;
                if (!string.IsNullOrEmpty(iconPath) && File.Exists(iconPath))
                {
                    shortcut.IconLocation = iconPath;
                }

                shortcut.Save();
            }
        }

        [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
        private interface IWshShortcut
        {
            // The interface definitions below match the Windows Script Host IWshShortcut COM interface.
            [DispId(0)]
            string FullName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }
            /// <summary>
            /// These DispIds must match the WSH type library exactly, because the interface is
            /// marshalled by dispatch ID rather than by name.
            /// </summary>
            [DispId(1000)]
            string Arguments { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1000)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1000)] set; }
            [DispId(1001)]
            string Description { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1001)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1001)] set; }
            [DispId(1002)]
            string Hotkey { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1002)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1002)] set; }
            [DispId(1003)]
            string IconLocation { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1003)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1003)] set; }
            [DispId(1004)]
            string RelativePath { [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1004)] set; }
            [DispId(1005)]
            string TargetPath { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1005)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1005)] set; }
            [DispId(1006)]
            int WindowStyle { [DispId(1006)] get; [param: In] [DispId(1006)] set; }
            [DispId(1007)]
            string WorkingDirectory { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1007)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1007)] set; }
            [TypeLibFunc(0x40), DispId(2000)]
            void Load([In, MarshalAs(UnmanagedType.BStr)] string PathLink);
            [DispId(2001)]
            void Save();
        }

    }

}
