/*
 * Checks for an Internet connection and, if there is none, tries to bring one up by dialing
 * Windows dial-up phonebook entries through the wininet and RAS APIs. IsConnected is the entry
 * point: it asks InternetGetConnectedState first and only falls back to Attempt_Dialup when that
 * reports no connection. A successful dial records the connection handle and a hang-up flag on the
 * instance, and the finalizer reads both to drop the line. SYSTEMTIME copies a DateTime into
 * Win32-style separate fields.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.FaxServer;
using ZalriRix.FileUtilities;
using ZalriRix.Reporting;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using System.Runtime.InteropServices;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Sara
{
    internal class CSendMail
    {
        /// <summary>
        /// Filled by InternetDial through its ref argument; the finalizer passes it to
        /// InternetHangUp.
        /// </summary>
        public int mlConnectionNumber;
        /// <summary>
        /// Set only after polling sees the connection come up, so the finalizer hangs up only
        /// connections this instance made.
        /// </summary>
        private bool mblnHangup;

        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        public static extern int InternetGetConnectedState(int lpdwFlags, int dwReserved);
        [DllImport("wininet.dll", EntryPoint = "InternetHangUp")]
        public static extern int InternetHangUp(int dwConnection, int dwReserved);
        [DllImport("rasapi32.dll", EntryPoint = "RasEnumEntriesA")]
        public static extern int RasEnumEntriesA(string Reserved, string lpszPhonebook, object lprasentryname, int lpcb, int lpcEntries);
        [DllImport("wininet.dll", EntryPoint = "InternetDial")]
        public static extern int InternetDial(int hwnd, string sConnectoid, int dwFlags, ref int lpdwConnection, int dwReserved);

        /// <summary>
        /// Returns true at once when already online, otherwise returns the dial-up result; any
        /// exception gives false.
        /// </summary>
        public bool IsConnected(Frm_Sara FormX)
        {
            try
            {
                int lpdwFlags = 0;
                if (InternetGetConnectedState(lpdwFlags, 0) != 0)
                {
                    return true;
                }
                bool dialed = this.Attempt_Dialup(FormX);
                return dialed;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Dials the enumerated entries in order, polling after each dial until online or until
        /// about 10 seconds pass.
        /// </summary>
        private bool Attempt_Dialup(Frm_Sara FormX)
        {
            bool connected = false;
            int bufferSize = 0;
            int entryCount = 0;
            string entryText = string.Empty;
            RAS_ENTRIES[] entries = new RAS_ENTRIES[0x100];
            string entryName = string.Empty;
            float startSeconds = 0f;
            bool isOnline = false;
            bool withinTimeout = false;
            int stateFlags = 0;
            try
            {
                // 0x108 is 264 bytes per entry, so the buffer size is 256 × 264 = 67,584 bytes.
                entries[0].dwSize = 0x108;
                bufferSize = 0x100 * entries[0].dwSize;
                RasEnumEntriesA("", "", entries[0].szEntryname, bufferSize, entryCount);
                // The loop below runs from 0 to entryCount minus one; when that is negative, no
                // entry is dialed.
                entryCount--;
                if (entryCount >= 0)
                {
                    int lastIndex = entryCount;
                    for (int i = 0; i <= lastIndex; i++)
                    {
                        entryText = entries[i].szEntryname.ToString();
                        // Phonebook names are NUL-terminated, so the name is cut at the first NUL.
                        entryName = entryText.Substring(0, Math.Min(entryText.Length, entryText.IndexOf("\0")));
                        InternetDial(FormX.Handle.ToInt32(), entryName, 0x2f, ref this.mlConnectionNumber, 0);
                        startSeconds = (float)DateTime.Now.TimeOfDay.TotalSeconds;
                        withinTimeout = true;
                        while (!isOnline && withinTimeout)
                        {
                            isOnline = InternetGetConnectedState(stateFlags, 0) != 0;
                            // The deadline is measured in seconds since midnight on the local
                            // clock.
                            withinTimeout = (startSeconds + 10f) > DateTime.Now.TimeOfDay.TotalSeconds;
                            if (isOnline)
                            {
                                connected = true;
                                this.mblnHangup = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                connected = false;
            }
            return connected;
        }

        /// <summary>
        /// Runs at garbage collection, not at a fixed time, so the hang-up happens whenever the
        /// object is collected.
        /// </summary>
        ~CSendMail()
        {
            if (this.mblnHangup)
            {
                InternetHangUp(this.mlConnectionNumber, 0);
            }
        }

        private struct RAS_ENTRIES
        {
            public int dwSize;
            public byte[] szEntryname;
            public void Initialize()
            {
                this.szEntryname = new byte[0x101];
            }
        }
    }

    /// <summary>
    /// Each field is an int, so values are copied as whole numbers.
    /// </summary>
    public struct SYSTEMTIME
    {
        public int wYear;
        public int wMonth;
        public int wDayOfWeek;
        public int wDay;
        public int wHour;
        public int wMinute;
        public int wSecond;
        public int wMilliseconds;

        /// <summary>
        /// The DateTime constructor rejects out-of-range fields, for example a month of 0 in a
        /// default instance; wDayOfWeek is not used.
        /// </summary>
        private DateTime GetDateTime()
        {
            return new DateTime(this.wYear, this.wMonth, this.wDay, this.wHour, this.wMinute, this.wSecond, this.wMilliseconds);
        }

        public void LoadDateTime(ref DateTime dt)
        {
            this.wYear = dt.Year;
            this.wMonth = dt.Month;
            // DayOfWeek counts from Sunday as 0, so a Wednesday stores 3.
            this.wDayOfWeek = (int)dt.DayOfWeek;
            this.wDay = dt.Day;
            this.wHour = dt.Hour;
            this.wMinute = dt.Minute;
            this.wSecond = dt.Second;
            this.wMilliseconds = dt.Millisecond;
        }
    }
}
