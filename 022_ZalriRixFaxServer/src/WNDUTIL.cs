/*
 * Shared enums plus window and process helpers for the fax code. enumMBFaxSrv holds the result
 * codes CFaxServer returns, and enumOSVER the values GetOSVersion maps registry version strings
 * onto. wndUtil finds windows and processes and closes them: FindAndKillAdobe looks up viewer
 * processes by name and asks their main windows to close, KillTargetWnd ends the process owning a
 * window found by class and title, and IsHeuristicPdfMatch compares a window title with an
 * expected one. GetHostName supplies the machine name that CFaxServer.Init connects to, with a
 * registry fallback.
 */
using System;
using System.Security;
using System.Diagnostics;
using Microsoft.Win32;
namespace ZalriRix.FaxServer
{
    /// <summary>
    /// 0 is success, 1 and 2 come from Init, 10 to 19 from SendFax; SUCCESS is a second name for 0.
    /// </summary>
    public enum enumMBFaxSrv
    {
        eSuccess = 0,
        eNoFaxService = 1,
        eNoModemDetected = 2,
        eDocumentNotFound = 10,
        eInvalidDocType = 11,
        eNoDoc = 12,
        eCannotQDoc = 19,
        SUCCESS = eSuccess
    }//end of enum

    /// <summary>
    /// eOSVer_Unknown takes 0 by default; GetOSVersion returns only Unknown, W2K or XP.
    /// </summary>
    public enum enumOSVER
    {
	    eOSVer_Unknown,
	    eOSVer_NT=4,
	    eOSVer_W2K=5,
	    eOSVer_XP=51
    }//end of enum OSVER

    class wndUtil
    {
        public const int WM_CLOSE = 0x10;
        public const string strControlSetKey = @"SYSTEM\CurrentControlSet\Control";
        public const string strComputerNameSubKey = @"ComputerName\ComputerName";
        public const string strOSVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// getStrFromLP returns this shared value whatever lparam it is given.
        /// </summary>
        private static string strLParam = string.Empty;
        public static string getStrFromLP(int lparam)
        {
            return strLParam;
        }

        //utility methods
        public static void KillTargetWnd(string strCls, string strTargetName)
        {
            // Finds the window by class and title, gets its owning process id, asks that process
            // to close its main window, waits up to 5 seconds and then kills it if it is still
            // running; nothing happens when no window or process id is found, and exceptions such
            // as a process that has already exited are logged, not thrown.
            int hwnd = NativeWIN32.FindWindow(strCls, strTargetName);
            int threadId=0;
            int processId=0;
            if (hwnd > 0)
            {
                threadId = NativeWIN32.GetWindowThreadProcessId(hwnd, out processId);
                if (processId != 0)
                {
                    try
                    {
                        Process myProcess = Process.GetProcessById(processId);
                        myProcess.CloseMainWindow();
                        myProcess.WaitForExit(5000);
                        if (myProcess.HasExited == false)
                        {
                            myProcess.Kill();
                        }
                    }
                    catch (Exception e)
                    {
                        Sage.Diagnostics.Log.Exception(e);
                    }
                }
            }
        }//end of KillTargetWindow
        public static Boolean FindAndKillAdobe()
        {
            Boolean bRetVal = false;

            // Tries ACRORD32 processes first and ACROBAT ones only if none of those accepted a
            // close request, stopping at the first process that does; returns false when no such
            // process with a titled main window exists or none accepted.
            Process[] myProcess = Process.GetProcessesByName("ACRORD32");
            if (myProcess.Length > 0)
            {
                for (int i = 0; i < myProcess.Length; ++i)
                {
                    bRetVal = KillAdobe(myProcess[i]);
                    if (bRetVal == true)
                    {
                        break;
                    }
                }
            }
            //on non-Citrix workstations, it was found that the process name became ACROBAT when a pdf doc is sent for fax
            if (bRetVal == false)
            {
                myProcess = Process.GetProcessesByName("ACROBAT");
                if (myProcess.Length > 0)
                {
                    for (int i = 0; i < myProcess.Length; ++i)
                    {
                        bRetVal = KillAdobe(myProcess[i]);
                        if (bRetVal == true)
                        {
                            break;
                        }
                    }
                }
            }
            return bRetVal;
        }//end of FindAndKillAdobe
        private static bool KillAdobe(Process myProcess)
        {
            // Skips processes without a titled main window; otherwise sends a close request and
            // waits up to 10 seconds. Returns whether the request was sent, not whether the
            // process exited, and never forces termination.
            bool bRetVal = false;
            string strMW = string.Empty;
            strMW = myProcess.MainWindowTitle;
            if ((strMW.Length > 0) && (myProcess.MainWindowHandle.ToInt32() > 0))
            {
                bRetVal = myProcess.CloseMainWindow();
                myProcess.WaitForExit(10000);
            }
            return bRetVal;
        }//end of KillAdobe

        private static bool MyEnumThreadWindowsProc(IntPtr hwnd, IntPtr lParam)
	    {
		    // Reads up to 256 characters of the window title; an untitled window returns false at
		    // once, a title matching the target gets a system close command and returns true, and
		    // any other returns false.
		    NativeWIN32.STRINGBUFFER szName;
		    NativeWIN32.GetWindowText(hwnd, out szName, 256);
            string strNameBuf = szName.szText;
            if (strNameBuf.Length == 0)
            {
                return false;
            }
		    string strTarget = string.Empty;
            strTarget = wndUtil.getStrFromLP(lParam.ToInt32());
            if (IsHeuristicPdfMatch(ref strNameBuf, strTarget))
            {
                NativeWIN32.SendMessage(hwnd, NativeWIN32.WM_SYSCOMMAND, NativeWIN32.SC_CLOSE, 0);
                return true;
            }
            return false; //do not continue
	    }//end of MyEnumThreadWindowsProc
        public static bool IsHeuristicPdfMatch(ref string strNameBuf, string strTarget)
        {
            bool bRetVal = false;
            // An exact, case-sensitive match returns true at once.
            if (string.Compare(strNameBuf, strTarget) == 0)
            {
                return true;
            }
            //Check for .pdf file names World Class compatibility
            string strDelim = "- [";
            string strExt = "pdf]";
            // Builds the prefix to compare: for target "Viewer - [a.pdf]" the delimiter starts at
            // 7, iPos becomes 8 and then 10, so the prefix is "Viewer - ["; a target without the
            // delimiter gives iPos 2 and only its first two characters.
            int iPos = strTarget.IndexOf(strDelim)+1;
            iPos += strDelim.Length - 1; //reverses strrchr affect from C++, -1 is a heuristic delta
            string strSubToTest = strTarget.Substring(0, Math.Min(strTarget.Length, iPos));
            // A title also matches if its upper-cased extension is "PDF]" and its first iPos
            // characters equal the prefix, so "Viewer - [b.pdf]" matches the target above though
            // it names another file; the prefix comparison stays case-sensitive.
            if ((string.Compare(faxUtil.ParseFileExtension(strNameBuf.ToUpper()), strExt.ToUpper()) == 0) &&
                (strNameBuf.Length >= iPos) &&
                (string.Compare(strNameBuf.Substring(0, Math.Min(strNameBuf.Length, iPos)), strSubToTest) == 0))
            {
                return true;
            }
            return bRetVal;
        }
        public static string GetHostName()
	    {
		    // Environment.MachineName is used first; only an empty result falls back to the
		    // ComputerName value under HKEY_LOCAL_MACHINE.
		    string strHost=System.Environment.MachineName;
            if (strHost.Length == 0)
            {
                strHost = RegistryIO.GetSettingString(strControlSetKey + @"\" + strComputerNameSubKey, "ComputerName", true);
            }
            return strHost;
        }//end of GetHostName
        public static enumOSVER GetOSVersion()
	    {
		    //Determine if XP is alive
		    string strOSVer = RegistryIO.GetSettingString(strOSVersionKey, "CurrentVersion", true);
            // "5.0" gives W2K whatever the product name, "5.1" also needs "XP" in the product
            // name, and anything else, including missing values read back as empty strings, gives
            // Unknown.
            string strProdName = RegistryIO.GetSettingString(strOSVersionKey, "ProductName", true);
            if (strOSVer == "5.0")
            {
                return enumOSVER.eOSVer_W2K;
            }
		    if ((strOSVer == "5.1") && (strProdName.IndexOf("XP") >= 0))
            {
                return enumOSVER.eOSVer_XP;
            }
            return enumOSVER.eOSVer_Unknown;
        }//end of GetOSVersion
    }//end of wndUtils
}//end of namespace
