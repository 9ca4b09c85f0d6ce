/*
 * Reads values from a fixed key in the local-machine registry hive, checks whether a second key
 * exists in the machine or current-user hive, and passes strings to two native encrypt and decrypt
 * functions. Each registry method opens a key, uses it, and closes it before returning, so no
 * state is kept between calls.
 */
using System;
using Microsoft.Win32;

namespace ZalriRix.StringUtilities
{
    public static class RegistryIO
    {
        private const string productKey = @"Software\Sage\Sage 100 Contractor";

        /// <summary>
        /// Member names are used as the registry value names, so renaming a member changes which
        /// value is read.
        /// </summary>
        public enum RegistryItems
        {
            InstallLocation,
            PepParticipant,
            ProductEdition,
            ProductVersion
        }

        public static string GetProductValueFromRegistry(RegistryItems item)
        {
            string value = String.Empty;

            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(productKey);

            // If the key is missing, the method returns the empty string.
            if (regKey != null)
            {
                // For example, RegistryItems.ProductVersion reads the value named
                // "ProductVersion", and a missing value gives the empty-string default.
                value = (String)regKey.GetValue(item.ToString(), String.Empty);
                regKey.Close();
            }

            return value;
        }

        public static bool IsSagePaymentSDKInstalled()
        {
            const string paymentSDKKey = @"Software\Sage Payment Solutions\Sage Exchange";
            bool installed = false;

            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(paymentSDKKey);
            // Only the key's existence is checked; none of its values are read.
            if (regKey != null)
            {
                installed = true;
                regKey.Close();
            }

            return installed;
        }

        public static bool IsSageExchangeInstalled()
        {
            const string paymentSDKKey = @"Software\Sage Payment Solutions\Sage Exchange";
            bool installed = false;
            
            // This uses the same key path as IsSagePaymentSDKInstalled but looks it up in the
            // current-user hive.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(paymentSDKKey);
            if (regKey != null)
            {
                installed = true;
                regKey.Close();
            }

            return installed;
        }
    }

    public class RSA
    {
        /// <summary>
        /// The native functions return a short status, which the wrappers widen to int; the output
        /// string is passed by reference as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("IMBsec.dll")]
        public static extern short encrypt(string inpStr, string key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]ref string strEncrypted);
        [System.Runtime.InteropServices.DllImport("IMBsec.dll")]
        public static extern short decrypt(string inpStr, string key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]ref string strDecrypted);
        public static int RSAEncrypt(string strInput, string strKey, ref string strEncrypted)
        {
            return encrypt(strInput, strKey, ref strEncrypted);
        }
        public static int RSADecrypt(string strInput, string strKey, ref string strDecrypted)
        {
            return decrypt(strInput, strKey, ref strDecrypted);
        }
    }

}
