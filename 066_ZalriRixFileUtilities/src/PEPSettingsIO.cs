using System;
using Microsoft.Win32;
using ZalriRix.BusinessObjects.Common;

namespace ZalriRix.FileUtilities
{
    /// <summary>
    /// Reads and writes the product experience (PEP) settings where the PEP client keeps them:
    /// values under HKLM\SOFTWARE\ZalriRix\PEP.
    /// </summary>
    public static class PEPSettingsIO
    {
        private const string PEPSubKey = @"SOFTWARE\ZalriRix\PEP";

        /// <summary>
        /// Without the key the defaults of PEPSettings stand. The customer takes part unless the
        /// opt-in value is "N"; a stop flag counts only when it names this application id.
        /// </summary>
        public static PEPSettings GetPEPSettings()
        {
            PEPSettings settings = new PEPSettings();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PEPSubKey))
            {
                if (key != null)
                {
                    string applicationId = ReadValue(key, "ApplicationId");
                    if (applicationId.Length > 0)
                    {
                        settings.ApplicationId = applicationId;
                    }
                    settings.IsParticipant = !ReadValue(key, "OptIn").Equals("N", StringComparison.OrdinalIgnoreCase);
                    string lastReportedVersion = ReadValue(key, "LastReportedVersion");
                    settings.LastReportedVersion = lastReportedVersion.Length > 0 ? lastReportedVersion : null;
                    string stopped = ReadValue(key, "Stopped");
                    settings.IsStopped = stopped.Length > 0 && stopped == settings.ApplicationId;
                    settings.IsDisabled = ReadValue(key, "Disable") == "1" || ReadValue(key, "GloballyDisabled") == "1";
                }
            }
            return settings;
        }

        /// <summary>
        /// Saves the customer's choice to take part ("Y" or "N"); the other values belong to the PEP client.
        /// </summary>
        public static void SavePEPSettings(PEPSettings settings)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PEPSubKey))
            {
                key.SetValue("OptIn", settings.IsParticipant ? "Y" : "N");
            }
        }

        private static string ReadValue(RegistryKey key, string name)
        {
            return Convert.ToString(key.GetValue(name, string.Empty));
        }
    }
}
