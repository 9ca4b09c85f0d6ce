using Microsoft.Win32;
using System;
using System.Linq;

namespace ZalriRix.StringUtilities
{
    public static class RegistryIO
    {
        /// <summary>
        /// Enum for items in the registry
        /// </summary>
        public enum RegistryItems
        {
            /// <summary>
            /// Fully qualified path to the main Accounting Station install location
            /// </summary>
            InstallLocation,

            /// <summary>
            /// 'Y' or 'N' for whether or not the machine is set up as a PEP participant
            /// </summary>
            PepParticipant,

            /// <summary>
            /// Product Edition ie 'Standard', Premium', etc.
            /// </summary>
            ProductEdition,

            /// <summary>
            /// Product Version, ie. '4.5.0.0'
            /// </summary>
            ProductVersion,

            /// <summary>
            /// Country edition, 'UnitedStates' or 'Canada'
            /// </summary>
            ProductRegion
        };

        /// <summary>
        /// A 64-bit process sees the 32-bit registry view only under WOW6432Node, so the path
        /// depends on process bitness.
        /// </summary>
        private const string productKey = @"Software\Sage\Sage 100 Contractor";
        private const string productKeyFor64BitProcess = @"Software\WOW6432Node\Sage\Sage 100 Contractor";
        /// <summary>
        /// Retrieves a product level value from the registry
        /// </summary>
        public static string GetProductValueFromRegistry(RegistryItems item)
        {
            // Returned unchanged when the product key is absent.
            string retVal = string.Empty;
            RegistryKey key = null;

            if (Environment.Is64BitProcess)            
                key = Registry.LocalMachine.OpenSubKey(productKeyFor64BitProcess);            
            else
                key = Registry.LocalMachine.OpenSubKey(productKey);

            if (key != null)
            {
                // The value name is the enum member's name, so renaming a member changes what is
                // read. A missing value gives an empty string; a non-string value makes the cast
                // throw.
                retVal = (string)key.GetValue(item.ToString(), string.Empty);
            }

            if (key != null)
            {
                key.Close();
            }

            return retVal;
        }
    }
}
