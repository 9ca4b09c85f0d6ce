/*
 * Detects, once per process, whether the program runs in a hosted environment, and caches the
 * hosted data and user roots read from the registry. Hosting counts only when the machine-wide
 * IsHosted value is the integer 1 and both DataRoot and UserRoot exist as strings under the
 * current user's HostedEnvironment key. The two root properties return empty text otherwise.
 */
using Microsoft.Win32;
using System;

namespace ZalriRix.PathUtilities
{
    public static class HostedEnvironmentManager
    {
        /// <summary>
        /// Null until IsHosted first runs; after that the result and the roots below are never
        /// re-read, so registry changes made later in the process are not seen.
        /// </summary>
        private static bool? _isHosted = null;
        private static string _hostedDataRoot = String.Empty;
        private static string _hostedUserDataRoot = String.Empty;

        public static bool IsHosted
        {
            get
            {
                if (!_isHosted.HasValue)
                {
                    object isHostedKey = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Sage\Sage 100 Contractor", "IsHosted", 0);
                    // A missing value yields the default 0 and a missing key yields null. A string
                    // "1" also fails this test, because only a boxed int counts.
                    if (isHostedKey != null && isHostedKey is int && (int)isHostedKey == 1)
                    {
                        _isHosted = true; // Only set if they are using Sage 100 Cloud Hosting application system

                        // The default false is not a string, so a missing DataRoot turns hosting
                        // off; the same holds for UserRoot below.
                        object hostedDataRootValue = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Sage\Sage Master Builder\HostedEnvironment", "DataRoot", false);
                        if (hostedDataRootValue != null && hostedDataRootValue is String)
                        {
                            _hostedDataRoot = (String)hostedDataRootValue;
                        }
                        else
                        {
                            _hostedDataRoot = String.Empty;
                            _isHosted = false;
                        }

                        object hostedUserRootValue = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Sage\Sage Master Builder\HostedEnvironment", "UserRoot", false);
                        if (hostedUserRootValue != null && hostedUserRootValue is String)
                        {
                            _hostedUserDataRoot = (String)hostedUserRootValue;
                        }
                        else
                        {
                            _hostedUserDataRoot = String.Empty;
                            _isHosted = false;
                        }
                    }
                    else
                    {
                        _isHosted = false;
                    }
                }
                return _isHosted.Value;
            }
        }

        public static string HostedDataRoot
        {
            get
            {
                if (IsHosted)
                {
                    return _hostedDataRoot;
                }
                return String.Empty;
            }
        }

        public static string UserDataRoot
        {
            get
            {
                if (IsHosted)
                {
                    return _hostedUserDataRoot;
                }
                return String.Empty;
            }
        }
    }
}
