using Microsoft.Win32;
using Sage.Environment;

namespace NorveTor.SauPlugin
{
    /// <summary>
    /// Reads registry values, falling back from the 64-bit view to the 32-bit view on 64-bit
    /// systems.
    /// </summary>
    internal class RegistryReader
    {
        /// <summary>
        /// Read string registry value from registry location
        /// </summary>
        public static string RegRead(RegistryHive reghive, string subkey, string value, string defaultvalue = null)
        {
            // The cast throws if the stored value is not a string, for example a DWORD.
            return (string)ReadRegistryValue(reghive, subkey, value, defaultvalue);
        }

        /// <summary>
        /// Read Generic Registry Value
        /// </summary>
        public static object ReadRegistryValue(RegistryHive reghive, string subkey, string value, object defaultvalue = null)
        {
            object ret_val = defaultvalue;

            // The opened key is returned to this method and not closed here.
            RegistryKey key = GetRegistryKey(reghive, subkey);
            if (key != null)
            {
                // Returns defaultvalue when the key exists but the value name does not.
                ret_val = key.GetValue(value, defaultvalue);
            }

            return ret_val;
        }

        /// <summary>
        /// Return Registry Key based on platform.  
        /// </summary>
        public static RegistryKey GetRegistryKey(RegistryHive reghive, string strsubkey)
        {
            // A 32-bit system has only the 32-bit view, so no fallback is tried and null means not
            // found.
            if (false == OSVersion.Is64Bit())
            {
                // 32 bit operating system only search the 32 bit keys
                RegistryKey hKey = RegistryKey.OpenBaseKey(reghive, RegistryView.Registry32);
                if (hKey != null)
                {
                    RegistryKey returnkey = hKey.OpenSubKey(strsubkey);
                    return returnkey; //null if not found in machine hive
                }
            }

            // 64 bit 
            RegistryKey hKey64 = RegistryKey.OpenBaseKey(reghive, RegistryView.Registry64);
            if (hKey64 != null)
            {
                RegistryKey key64 = hKey64.OpenSubKey(strsubkey);
                if (key64 != null)
                {
                    return key64;  // found in 64 bit hive
                }
                else
                {
                    hKey64.Close();
                }
                // The 64-bit view takes precedence; the 32-bit view is consulted only when the
                // subkey is missing there.
                hKey64 = RegistryKey.OpenBaseKey(reghive, RegistryView.Registry32);
                if (hKey64 != null)
                {
                    key64 = hKey64.OpenSubKey(strsubkey);
                    if (key64 != null)
                    {
                        return key64; // found in 32 bit hive
                    }
                }
            }
            return null; // not found
        }
    }
}
