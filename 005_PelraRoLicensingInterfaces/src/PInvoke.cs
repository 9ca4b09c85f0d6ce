// Sage.PInvoke: the Windows terminal services calls that ClientRequestContext uses to find its
// session id. Named nowhere else in the parts, so written here from that caller.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.PInvoke
{
    public enum WtsInfoClass
    {
        WTSSessionId = 4
    }

    public static class Wtsapi32
    {
        public const Int32 WTS_CURRENT_SESSION = -1;

        [DllImport("Wtsapi32.dll", SetLastError = true)]
        public static extern Boolean WTSQuerySessionInformation(IntPtr hServer, Int32 sessionId, WtsInfoClass wtsInfoClass, ref IntPtr ppBuffer, ref Int32 pBytesReturned);

        [DllImport("Wtsapi32.dll")]
        public static extern void WTSFreeMemory(IntPtr pMemory);
    }

    public static class TerminalServices
    {
        /// <summary>
        /// True when the process runs in a remote (terminal server) session.
        /// </summary>
        public static Boolean IsAppServerSession
        {
            get { return SystemInformation.TerminalServerSession; }
        }
    }
}
