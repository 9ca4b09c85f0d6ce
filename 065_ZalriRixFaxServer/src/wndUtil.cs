/*
 * Window and process helpers: closing Acrobat windows, reading the host name and classifying the
 * Windows version from the registry. After a PDF is faxed, FindAndKillAdobe asks the first Adobe
 * reader or Acrobat process with a titled main window to close. IsHeuristicPdfMatch compares
 * window titles against a title built like those from faxUtil.GetTargetStrings.
 */
using System;
using System.Diagnostics;


namespace ZalriRix.FaxServer
{
    class wndUtil
    {
        public const int WM_CLOSE = 0x10;
        public const string strControlSetKey = @"SYSTEM\CurrentControlSet\Control";
        public const string strComputerNameSubKey = @"ComputerName\ComputerName";
        public const string strOSVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private static string strLParam = string.Empty;

        public static string getStrFromLP(int lparam)
        {
            return wndUtil.strLParam;
        }
            
        /// <summary>
        /// Finds the window by class and title, gets its owning process, requests a close and waits
        /// up to 5000 ms before killing the process; failures while handling the process are
        /// swallowed.
        /// </summary>
        public static void KillTargetWnd(string strCls, string strTargetName)
        {
            int iWnd = NativeWIN32.FindWindow(strCls, strTargetName);
            int iPID = 0;
            if (iWnd > 0)
            {
                NativeWIN32.GetWindowThreadProcessId(iWnd, out iPID);
                if (iPID != 0)
                {
                    try
                    {
                        Process myProcess = Process.GetProcessById(iPID);
                        myProcess.CloseMainWindow();
                        myProcess.WaitForExit(1000 * 5);
                        if (!(myProcess.HasExited))
                        {
                            myProcess.Kill();
                        }
                    }
                    catch (Exception e)
                    {
                        // ignored
                    }
                }


            }
			
        }

        /// <summary>
        /// ACRORD32 processes are tried first, and ACROBAT only when none of them accepted a close
        /// request. True means a close message was sent, not that the process ended.
        /// </summary>
        public static bool FindAndKillAdobe()
        {
            bool bRes = false;
            Process[] myProcs = System.Diagnostics.Process.GetProcessesByName("ACRORD32");
            foreach (Process myProc in myProcs)
            {
                bRes = wndUtil.KillAdobe(myProc);
                if(bRes) break;
            }
            if(!bRes)
            {
                Process[] myProcs2 = System.Diagnostics.Process.GetProcessesByName("ACROBAT");
                foreach (Process myProc2 in myProcs2)
                {
                    bRes = wndUtil.KillAdobe(myProc2);
                    if(bRes) break;
                }
            }

            return bRes;
        }

        /// <summary>
        /// Only processes with a non-empty main window title and a positive window handle are asked
        /// to close, followed by a wait of up to 10 seconds.
        /// </summary>
        private static bool KillAdobe(System.Diagnostics.Process myProcess)
        {
            bool bRes = false;
            string wndTitle = string.Empty;

            wndTitle = myProcess.MainWindowTitle;
            if ((wndTitle.Length > 0) && (myProcess.MainWindowHandle.ToInt32() > 0))
            {
                bRes = myProcess.CloseMainWindow();
                myProcess.WaitForExit(1000 * 10);
            }
            return bRes;
        }

        #region Win32 API Callback Routines
        
        /// <summary>
        /// Empty and non-matching titles return false; a heuristic match is sent a close command
        /// and returns true.
        /// </summary>
        private static bool MyEnumThreadWindowsProc(IntPtr hwnd, IntPtr lParam)
        {
            NativeWIN32.STRINGBUFFER szBuffer;

            NativeWIN32.GetWindowText(hwnd, out szBuffer, 256); // try to get up to 256 chars
            string strText = szBuffer.szText;
            
            if (strText.Length == 0) return false;

            string strTarget = getStrFromLP(lParam.ToInt32());
            if (IsHeuristicPdfMatch(ref strText, strTarget))
            {
                   // WM_SYSCOMMAND
                   NativeWIN32.SendMessage(hwnd, 0x0112, 0xF060, (int)IntPtr.Zero);
                   // 0xF060 is SC_CLOSE
                   return true;
            }
            return false;
        }

        /// <summary>
        /// True on an exact, case-sensitive title match, or on the prefix-and-extension match
        /// below.
        /// </summary>
        public static bool IsHeuristicPdfMatch(ref string strNameBuf, string strTarget)
        {
            bool bRes = false;
            if (string.Compare(strNameBuf, strTarget) == 0)
            {
                return true;
            }

            // if not exact, look for partial match for the target PDF window based 
            // on facts and present knowledge of the window being targeted
            string strParsedExt = "- " + "[";
            string strGenExt = "pdf" + "]";
            // i points just past "- [" in the target: "Adobe Reader - [a.pdf]" gives i = 13 + 3 =
            // 16. A title then matches if its uppercased text after the last dot is "PDF]" and its
            // first 16 characters equal "Adobe Reader - [", as in "Adobe Reader - [b.pdf]". A
            // target without "- [" gives i = 2.
            int i = strTarget.IndexOf(strParsedExt) + 1 + strParsedExt.Length - 1;
            string strParsedTarget = strTarget.Substring(0, Math.Min(strTarget.Length,i));

            if ((string.Compare(faxUtil.ParseFileExtension(strNameBuf.ToUpper()), strGenExt.ToUpper()) == 0
                && (strNameBuf.Length >= i)
                && (string.Compare(strNameBuf.Substring(0, Math.Min(strNameBuf.Length,i)), strParsedTarget) == 0)))
            {
                return true;
            }
            return bRes;
        }

        #endregion Win32 API Callback Routines

        /// <summary>
        /// Uses Environment.MachineName, and falls back to the HKLM ComputerName value only if that
        /// is empty.
        /// </summary>
        public static string GetHostName()
        {
            string strFaxSrv = Environment.MachineName;
            if (strFaxSrv.Length == 0)
            {
                strFaxSrv = RegistryIO.GetSettingString(strControlSetKey + @"\" + strComputerNameSubKey, "ComputerName", true);
            }

            return strFaxSrv;
        }

        /// <summary>
        /// "5.0" gives W2K, and "5.1" gives XP only if ProductName contains "XP"; every other value
        /// gives eOSVer_Unknown, so eOSVer_NT is never returned.
        /// </summary>
        public static enumOSVER GetOSVersion()
        {
            string strSubVer = RegistryIO.GetSettingString(strOSVersionKey, "CurrentVersion", true);
            string strProdVer = RegistryIO.GetSettingString(strOSVersionKey,"ProductName",true);
            if(strSubVer == "5.0")
            {
                return enumOSVER.eOSVer_W2K;
            }
            if (strSubVer == "5.1" && strProdVer.IndexOf("XP") >= 0)
            {
                return enumOSVER.eOSVer_XP;
            }

            return enumOSVER.eOSVer_Unknown;
        }




    }
}
