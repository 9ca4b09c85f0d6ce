using System;
using Microsoft.Win32;

namespace ZalriRix.FaxServer
{
    class RegistryIO
    {
        //public static methods invoked by other classes within this namespace
        public static string GetSettingString(string strPath, string strValue, bool isLocalMachine)
        {
            string strRet = string.Empty;
            RegistryKey rkMapKey=null;
            if (isLocalMachine)
            {
                rkMapKey = Registry.LocalMachine.OpenSubKey(strPath);
            }
            else
            {
                rkMapKey = Registry.ClassesRoot.OpenSubKey(strPath);
            }
            if (rkMapKey != null)
            {
                Object oReg = rkMapKey.GetValue(strValue);
                if(oReg !=null) strRet = oReg.ToString();
            }
            return strRet;
        }//end of GetSettingString

        /// <summary>
        /// Checks only under HKEY_LOCAL_MACHINE, and only that the key exists.
        /// </summary>
        public static bool IsValidRegKey(string strPath)
        {
            bool bRetVal = false;
            RegistryKey rkMapKey=null;
            rkMapKey = Registry.LocalMachine.OpenSubKey(strPath);
            if (rkMapKey != null)
            {
                bRetVal = true;
            }
            return bRetVal;            
        }//end of IsValid RegKey
    }//end of RegistryIO
}//end of namespace
