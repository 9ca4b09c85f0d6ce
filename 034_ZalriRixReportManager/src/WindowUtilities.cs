using System;
using System.Runtime.InteropServices;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// The foreground window calls the e-mail path uses to give focus back after Outlook.
    /// </summary>
    internal static class WindowUtilities
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
