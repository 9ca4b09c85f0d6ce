using System;
using System.Runtime.InteropServices;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// The shell call the desktop uses to get the icon of a file it shows as a shortcut.
    /// </summary>
    internal static class Win32
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
    }

    /// <summary>What SHGetFileInfo is asked for.</summary>
    [Flags]
    internal enum SHGFI : uint
    {
        LargeIcon = 0x000000000,
        SmallIcon = 0x000000001,
        Icon = 0x000000100,
        DisplayName = 0x000000200,
        TypeName = 0x000000400,
        UseFileAttributes = 0x000000010
    }
}
