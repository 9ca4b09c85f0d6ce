/*
 * Reads the registry: one helper returns a string value from HKLM or HKCR, and the other tests
 * whether an HKLM subkey exists.
 */
using Microsoft.Win32;

namespace ZalriRix.FaxServer
{
    class RegistryIO
    {
        /// <summary>
        /// Returns the value as text, or an empty string when the key or value is missing; an empty
        /// strValue reads the key's default value.
        /// </summary>
        public static string GetSettingString(string strPath, string strValue, bool isLocalMachine)
        {
            string strResult = string.Empty;
            RegistryKey rKey = null;

            if (isLocalMachine)
            {
                rKey = Registry.LocalMachine.OpenSubKey(strPath);
            }
            else
            {
                rKey = Registry.ClassesRoot.OpenSubKey(strPath);
            }

            if (rKey != null)
            {
                object objRet = rKey.GetValue(strValue);
                if (objRet != null)
                {
                    strResult = objRet.ToString();
                }

            }
            return strResult;
        }
    
        /// <summary>
        /// True only when the subkey can be opened under HKLM; HKCR is never consulted.
        /// </summary>
        public static bool IsValidRegKey(string strPath)
        {
            bool bRes = false;
            RegistryKey rKey = null;
            // it has to be an HKLM search since we need it to be all inclusive 
            // for most windows applications
            rKey = Registry.LocalMachine.OpenSubKey(strPath);
            if(rKey != null)
            {
                bRes = true;
            }
            return bRes;
        }

    }
}
