/*
 * Helpers that classify a document by its extension and probe the registry and the desktop for
 * Acrobat. IsStickyDocServerLoaded and GetTargetStrings treat only "pdf" as a sticky type. The
 * first looks for an "Acrobat Viewer" window; the second builds the class and title such a window
 * is expected to have, choosing the title by the installed reader's major version read through
 * GetPdfServerVersion. IsModemInstalled probes numbered subkeys of a fixed registry class key.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace ZalriRix.FaxServer
{
    class faxUtil
    {
        [DllImport("user32.dll")]
        public static extern int FindWindow(string strClass, string strName);

        public const string strModemRootKey = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E96D-E325-11CE-BFC1-08002BE10318}";
        public const string strEnumModemKey = "0000";
        
        /// <summary>
        /// Case-insensitive: "a.PDF" counts, and any other extension does not.
        /// </summary>
        public static bool IsStickyDocType(string strFaxFile)
        {
            string strExt = ParseFileExtension(strFaxFile);
            
            switch (strExt.ToLower())
            {
                case "pdf":
                    return true;
                default:
                    break;
            }

            return false;
        }

 
        /// <summary>
        /// True only for a pdf file while a top-level window of class "Acrobat Viewer" exists;
        /// strFaxFile is read, not changed.
        /// </summary>
        public static bool IsStickyDocServerLoaded(ref string strFaxFile)
        {
            bool bRes = false;

            #region Acrobat Reader support

            if (!IsStickyDocType(strFaxFile))
            {
                return bRes;
            }

            string strExt = ParseFileExtension(strFaxFile);

            string strServer = string.Empty;
            int iWnd = 0;

            switch (strExt.ToLower())
            {
                case "pdf":
                    strServer = @"Acrobat Viewer";
                    iWnd = FindWindow(strServer,null);
                                       
                    if (iWnd > 0)
                    {
                        bRes = true;
                    }
                    break;
                default:
                    bRes = false;
                    break;
            }

            #endregion Acrobat Reader support

            return bRes;
        }

        /// <summary>
        /// Returns false, with both strings emptied, for any file that is not a pdf.
        /// </summary>
        public static bool GetTargetStrings(string strFile,ref string strClass, ref string strName)
        {
            bool bRes = false;

            string strExt = ParseFileExtension(strFile);

            string strFileName = string.Empty;
            int i= 0;
            string strServerVer = string.Empty;
            switch (strExt.ToLower())
            {
                case "pdf":
                    strClass = @"Acrobat Viewer";
                    
                    // GET THE FILENAME ONLY
                    strFileName = strFile;

                    // Keeps the text after the last backslash: "C:\docs\a.pdf" gives i = 8 and
                    // "a.pdf"; with no backslash, i is 0 and the whole string stays.
                    i = strFileName.LastIndexOf(@"\")+1;
                    if(i > 0)
                    {
                        strFileName = strFileName.Substring(strFileName.Length-Math.Min(strFileName.Length,strFileName.Length - i));
                    }

                    // DETERMINE THE PDF SERVER VERSION

                    strServerVer = faxUtil.GetPdfServerVersion();

                    int iPdfSrvMajVer = 0;
                    if (strServerVer.Length > 0)
                    {
                        // Only the first character is read as the major version, so "6.0" gives 6
                        // and "Adobe Reader - [a.pdf]", while "10.0" gives 1 and falls through to
                        // "a.pdf - Adobe Reader".
                        iPdfSrvMajVer = Convert.ToInt32(strServerVer.Substring(0, Math.Min(strServerVer.Length,1)));
                        switch (iPdfSrvMajVer)
                        {
                            case 5:
                                strName = @"Acrobat Reader - [" + strFileName + @"]";
                                break;
                            case 6:
                                strName = @"Adobe Reader - [" + strFileName + @"]";
                                break;
                            default:
                                strName = strFileName + @" - Adobe Reader";
                                break;
                        }
                    }
                    else
                    {
                        // UNKNOWN, GUESS
                        strName = strFileName + @" - Adobe Reader";
                    }

                    bRes = true;
                    break;
                default:
                    strClass = "";
                    strName = "";
                    bRes = false;
                    break;
            }

            return bRes;
        }

        /// <summary>
        /// Returns the text after the last dot: "a.pdf" has i = 2 and start 5 - 3 = 2, giving
        /// "pdf". With no dot, i is 0 and the whole string comes back.
        /// </summary>
        public static string ParseFileExtension(string strFile)
        {
            int i = strFile.LastIndexOf('.') + 1;
            return strFile.Substring(strFile.Length-Math.Min(strFile.Length,strFile.Length - i));
        }

        /// <summary>
        /// Checks subkeys 0000 through 0008 in order and stops at the first one that exists under
        /// HKLM.
        /// </summary>
        public static bool IsModemInstalled()
        {
            bool bRes = false;
            string strRegPath = string.Empty;
            for (int i = 0; i <= 8; i++)
            {
                strRegPath = faxUtil.strModemRootKey + @"\000" + i.ToString();
                if (RegistryIO.IsValidRegKey(strRegPath))
                {
                    bRes = true;
                    break;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Reads the default value of HKCR\.pdf as the handler name, then the default value of that
        /// handler's AcrobatVersion subkey; the result is empty if either is missing.
        /// </summary>
        public static string GetPdfServerVersion()
        {
            string strVersion = string.Empty;
            strVersion = "";

            string strVer = string.Empty;
            string strPdfRoot = RegistryIO.GetSettingString(".pdf", "", false);
            if (strPdfRoot.Length > 0)
            {
                strVer = RegistryIO.GetSettingString(strPdfRoot + @"\AcrobatVersion","",false);
            }

            if (strVer.Length > 0)
            {
                strVersion = strVer;
            }

            return strVersion;
        }

    }
}
