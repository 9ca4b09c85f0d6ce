/*
 * Declares user32 calls to find a top-level window by class or title, get its owning process, read
 * its title and send it a message; the two constants together ask a window to close.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalriRix.FaxServer
{
    /// <summary>
    /// The user32 calls that wndUtil uses to find and close a viewer window.
    /// </summary>
    class NativeWIN32
    {
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Sent as wParam with WM_SYSCOMMAND, this closes the window as its system menu's Close
        /// would, so the window may still prompt first.
        /// </summary>
        public const int SC_CLOSE = 0xF060;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct STRINGBUFFER
        {
            /// <summary>
            /// The title is marshalled as an inline buffer of 256 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szText;
        }

        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, out STRINGBUFFER lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
    }
}
