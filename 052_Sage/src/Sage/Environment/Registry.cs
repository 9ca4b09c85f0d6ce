using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Sage.Diagnostics;

namespace Sage.Environment
{
    /// <summary>
    /// API to interact with Windows Registry.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Allow the use of “map local PCs” in shared folders over a Remote Desktop Connection. 
        /// This is needed to enable setting Microsoft SQL Server 2012 roles from a Sage Price Management application server.
        /// </summary>
        public static void AllowQueryDirPrefetch(bool allowed = true)
        {
            try
            {
                // Writes under HKLM, so it needs rights to create the key. Any failure is logged
                // and swallowed, and callers cannot tell whether the write took effect.
                string keyPath = @"SYSTEM\CurrentControlSet\Control\Terminal Server\WinStations\RDP-Tcp"; ;
                // Stored as a DWORD of 1 or 0.
                Registry.SetValue_LocalMachine(keyPath, "fAllowQueryDirPrefetch", allowed ? 1 : 0);
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        /// <summary>
        /// Get a value of an unknown type in HKCU/keyPath/name, or return a defaultValue.
        /// </summary>
        /// <remarks>C#6.0 supports defaulted parameters. C#7.0 should support return the entire tuple, but isn't supported in Visual Studio 2013.</remarks>
        public static T GetValue_CurrentUser<T>(string keyPath, string name, T defaultValue = default(T))
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                T result = defaultValue;
                // Unlike the HKLM reader, this method lets exceptions reach the caller.
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
                {   // Open but do not create
                    if (null != key)
                    {
                        object value = key.GetValue(name);
                        // No conversion is attempted. A REG_DWORD reads back as int, so asking for
                        // long or string returns defaultValue.
                        if ((null != value) && (value is T))
                        {
                            result = (T)value;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Set a value of HKCU/keyPath/name to value.
        /// </summary>
        public static void SetValue_CurrentUser(string keyPath, string name, string value)
        {
            // The key is created if missing and opened writable; the string is stored as REG_SZ.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath, true))
            {   // Create path if it doesn't exist
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Get a list of Keys at keyPath 
        /// </summary>
        public static List<string> GetKeys_CurrentUser(string keyPath)
        {
            List<string> result = new List<string>();
            // Creates the key as a side effect, so a missing path returns an empty list and leaves
            // an empty key behind.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath))
            {   // Create path if it doesn't exist
                result.AddRange(key.GetSubKeyNames());
            }
            return result;
        }

        /// <summary>
        /// Set an integer value in HKLM\\keyPath.
        /// </summary>
        public static void SetValue_LocalMachine(string keyPath, string name, int value)
        {
            // An int is stored as REG_DWORD, and the key is created if missing. This needs write
            // access to HKLM, and failures throw to the caller.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath, true))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Set a string value in HKLM\\keyPath.
        /// </summary>
        public static void SetValue_LocalMachine(string keyPath, string name, string value)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath, true))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Set a string[] value in HKLM\\keyPath.
        /// </summary>
        public static void SetValue_LocalMachine(string keyPath, string name, string[] values)
        {
            // A string array is stored as REG_MULTI_SZ.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath, true))
            {
                key.SetValue(name, values);
            }
        }

        /// <summary>
        /// Get a single value of an unkown type in HKLM\keyPath.
        /// </summary>
        /// <remarks>C#6.0 supports defaulted parameters. C#7.0 should support return the entire tuple, but isn't supported in Visual Studio 2013.</remarks>
        public static T GetValue_LocalMachine<T>(string keyPath, string name, T defaultValue = default(T))
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                T result = defaultValue;
                try
                {
                    // Opened through the process's own registry view, so a 32-bit process reads
                    // the Wow6432Node copy of SOFTWARE keys.
                    using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
                    {   // Open but do not create
                        if (null != key)
                        {
                            object value = key.GetValue(name);

                            if ((null != value) && (value is T))
                            {
                                result = (T)value;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including access denied, is logged and the default is returned.
                    Log.Exception(e);
                }

                return (result);
            }
        }

        /// <summary>
        /// Get a single value of an unkown type in HKLM\keyPath.
        /// Not for 32-bit applications!
        /// Reads values written in the 64-bit registry; even by 32-bit applications.
        /// Does not look in Wow6432Node.
        /// </summary>
        /// <remarks>C#6.0 supports defaulted parameters. C#7.0 should support return the entire tuple, but isn't supported in Visual Studio 2013.</remarks>
        /// <param name="keyPath">e.g. “SOFTWARE\\Microsoft\\Windows\\CurrentVersion”</param>
        public static T GetValue_LocalMachine64<T>(string keyPath, string name, T defaultValue = default(T))
        {
            using (ScopeLogger logger = new ScopeLogger())
            {
                // The 64-bit view is forced regardless of the process's bitness, so a 32-bit
                // process bypasses Wow6432Node.
                RegistryKey rkeyParent = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                T result = defaultValue;
                using (RegistryKey key = rkeyParent.OpenSubKey(keyPath))
                {   // Open but do not create
                    if (null != key)
                    {
                        object value = key.GetValue(name);
                        if ((null != value) && (value is T))
                        {
                            result = (T)value;
                        }
                    }
                }
                return result;
            }
        }


        public static void CreateInternetExploreEscDomain(string protocol, string machineName, string domainName)
        {
            // Builds EscDomains\domainName\machineName, creating both levels if they are missing.
            // An existing value for the protocol is overwritten.
            using (RegistryKey machineKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\EscDomains\" + domainName))
            {
                using (RegistryKey machine = machineKey.CreateSubKey(machineName))
                {
                    // The protocol is used as the value name, so http and https entries for one
                    // host sit side by side.
                    machine.SetValue(protocol, 2); // Set to Trusted Zone
                }
            }
        }

        /// <summary>
        /// Do not assert failures for HTTP and HTTPS. Why? The only protocol that is set to be exempt from Protect Mode settings is the about: protocol; all others are still subject to Protect Mode. 
        /// If a site is not assigned to a zone, the default zone is used. The Internet zone is used by default. 
        /// </summary>
        public static void CreateInternetZoneExceptionsForSageHelp()
        {
            // One failure stops the remaining entries; the error is logged and not rethrown.
            try
            {
                // The "blank" key with an "about" value covers pages such as about:blank, which
                // otherwise fall into the default zone.
                using (RegistryKey blankKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\EscDomains\blank"))
                {
                    blankKey.SetValue("about", 2); // Set to Trusted Zone
                }

                CreateInternetExploreEscDomain("https", "www", "google-analytics.com");
                CreateInternetExploreEscDomain("https", "www", "googletagmanager.com");

                // Both schemes are registered for the help host, and each needs its own value.
                CreateInternetExploreEscDomain("http", "help.na", "product-help.example");
                CreateInternetExploreEscDomain("https", "help.na", "product-help.example");
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }
    }
}
