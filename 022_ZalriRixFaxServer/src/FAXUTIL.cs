/*
 * Static helpers used around a fax send: a registry check for an installed modem, file-extension
 * parsing, and detection of the PDF viewer that a PDF send relies on. IsModemInstalled probes
 * numbered subkeys under a fixed device-class key in HKEY_LOCAL_MACHINE. IsStickyDocType and
 * IsStickyDocServerLoaded treat only the pdf extension as special, the latter looking for a
 * top-level window of the viewer's class. GetTargetStrings combines the bare file name with the
 * viewer version that GetPdfServerVersion reads from HKEY_CLASSES_ROOT to predict the viewer's
 * window title. Each extension test here goes through ParseFileExtension and compares in lower
 * case.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ZalriRix.FaxServer
{
    class faxUtil
    {
        public const string  strModemRootKey = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E96D-E325-11CE-BFC1-08002BE10318}";
        public const string strEnumModemKey = "0000";

        [DllImport("user32.dll")]
        public static extern int FindWindow(string strClass, string strName);
        //methods
        public static bool IsStickyDocType(string strFaxFile)
        {
            string strExt= ParseFileExtension(strFaxFile);
            string strTmpExt = strExt.ToLower();
            if (strTmpExt == "pdf")
            {
                return true;
            }
            return false;

        }//end of IsStickyDocType
        /// <summary>
        /// True only for a PDF when a top-level window of the viewer's class exists; strFaxFile is
        /// only read here, not changed, although it is passed by ref.
        /// </summary>
        public static bool IsStickyDocServerLoaded(ref string strFaxFile)
        {
            bool bRetVal = false;
            if (IsStickyDocType(strFaxFile) == false)
            {
                return bRetVal;
            }
            string strExt = ParseFileExtension(strFaxFile);
            string strClass = string.Empty;
            int iHndlWnd = 0;
            string strTmpExt = strExt.ToLower();
            if ( strTmpExt == "pdf")
            {
                strClass = "Acrobat Viewer";
                // A null title lets FindWindow match any window of that class.
                iHndlWnd = FindWindow(strClass, null);
                if (iHndlWnd > 0)
                {
                    bRetVal = true;
                }
            }
            else
            {
                bRetVal = false;
            }
            return bRetVal;
        }//end of IsStickyDocServerLoaded

        /// <summary>
        /// For a PDF, sets strClass to the viewer's window class and strName to the title the
        /// viewer is expected to show, and returns true; for any other extension both are emptied
        /// and it returns false.
        /// </summary>
        public static bool GetTargetStrings(string strFile, ref string strClass, ref string strName)
        {
            bool bRetVal = false;
            string strExt = ParseFileExtension(strFile);
            string strTmpExt = strExt.ToLower();
            int iPos =0;
            string strAdobeVersion = string.Empty;
            string strTarget=String.Empty;
            switch (strTmpExt)
            {
                case "pdf":            //we have a .pdf document
                    strClass = "Acrobat Viewer";
                    strTarget = strFile;
                    // Cuts the path off: for "C:\docs\a.pdf" the last backslash is at 7, iPos
                    // becomes 8 and the substring from 8 is "a.pdf"; with no backslash iPos is 0
                    // and the name is kept whole.
                    iPos = strTarget.LastIndexOf(@"\");
                    //if no path is supplied, then iPos is -1
                    iPos++;
                    if (iPos > 0)
                    {
                        strTarget = strTarget.Substring(strTarget.Length - Math.Min(strTarget.Length, (strTarget.Length - iPos)));
                    }
                    strAdobeVersion = GetPdfServerVersion();
                    int iHeuristic = 0;
                    if (strAdobeVersion.Length > 0)
                    {
                        // Only the first character of the version picks the title form, so "6.0"
                        // selects case 6 while "10.0" reads as 1 and falls to the default; a first
                        // character that is not a digit makes Convert.ToInt32 throw.
                        iHeuristic = Convert.ToInt32(strAdobeVersion.Substring(0, Math.Min(strAdobeVersion.Length, 1)));
                        switch (iHeuristic)
                        {
                            case 5: //Adobe Acrobat 5.x
                                strName = "Acrobat Reader - [" + strTarget + "]";
                                break;
                            case 6: //Adobe Reader 6.x
                                strName = "Adobe Reader - [" + strTarget + "]";
                                break;
                            default:
                                strName = strTarget + " - Adobe Reader";
                                break;
                        }
                    }
                    else
                    {
                        // With no version recorded, the same title form as the default case is
                        // used.
                        strName = strTarget + " - Adobe Reader";
                    }


                    bRetVal = true;
                    break;
                default:
                    strClass = "";
                    strName = "";
                    bRetVal = false;
                    break;
            }//end of switch
            return bRetVal;
        }//end of GetTargetStrings

        /// <summary>
        /// Returns the text after the last dot: "a.pdf" gives "pdf", "a." gives an empty string, a
        /// name with no dot comes back whole because iPos is then 0, and "C:\v1.2\file" gives
        /// "2\file" since the dot in the folder counts.
        /// </summary>
        public static string ParseFileExtension(string strFile)
        {
            string strRetVal= strFile;            
            int iPos = strFile.LastIndexOf('.');
            iPos++;
            strRetVal = strFile.Substring(strFile.Length - Math.Min(strFile.Length, strFile.Length - iPos));
            return strRetVal;
        }//end of ParseFileExtension

        /// <summary>
        /// Tries the nine subkeys 0000 through 0008 under strModemRootKey, built as "\000" plus the
        /// counter, and stops at the first one that opens.
        /// </summary>
        public static bool IsModemInstalled()
        {
            bool bRetVal = false;
            string strTestRegPath = string.Empty;
            for(int ctr=0; ctr <= 8; ctr ++)
            {
                strTestRegPath = faxUtil.strModemRootKey + @"\000" + ctr.ToString();
                if(RegistryIO.IsValidRegKey(strTestRegPath))
                {
                    bRetVal = true;
                    break;
                }
            }//end of for(...)
            return bRetVal;
        }//end of IsModemInstalled


        /// <summary>
        /// Reads the default value of .pdf in HKEY_CLASSES_ROOT to get the registered type name,
        /// then the default value of that type's AcrobatVersion subkey; returns an empty string if
        /// either is missing.
        /// </summary>
        public static string GetPdfServerVersion()
        {           
            string strTmpVer = string.Empty;
            strTmpVer = "";
            string strPdfProgId = string.Empty;
            string strProgIdVersion = string.Empty;
            strPdfProgId = RegistryIO.GetSettingString(".pdf", "", false);

            if (strPdfProgId.Length > 0)
            {
                strProgIdVersion = RegistryIO.GetSettingString(strPdfProgId + @"\AcrobatVersion", "", false);
            }
            if (strProgIdVersion.Length > 0)
            {
                strTmpVer = strProgIdVersion;
            }

            return strTmpVer;
        }//end of GetPdfServerVersion
    }// end of faxUtil
}//end of namespace
