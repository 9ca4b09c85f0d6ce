using System;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// Reads the machine values of a fingerprint and the Windows service the current process runs
    /// as. Each returns an empty string when the value cannot be read (no WMI, or not a service).
    /// </summary>
    public static class SystemFingerprintHelper
    {
        public static string GetServiceName()
        {
            return ReadWmi(String.Format("SELECT Name FROM Win32_Service WHERE ProcessId={0}", Process.GetCurrentProcess().Id), "Name");
        }

        public static string GetServiceDisplayName()
        {
            return ReadWmi(String.Format("SELECT DisplayName FROM Win32_Service WHERE ProcessId={0}", Process.GetCurrentProcess().Id), "DisplayName");
        }

        /// <summary>
        /// The machine SID is the domain part of a local account's SID.
        /// </summary>
        public static string GetMachineSid()
        {
            string accountSid = ReadWmi(String.Format("SELECT SID FROM Win32_UserAccount WHERE LocalAccount=TRUE AND Domain='{0}'", Environment.MachineName), "SID");
            try
            {
                return accountSid.Length == 0 ? accountSid : new SecurityIdentifier(accountSid).AccountDomainSid.Value;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// First non-empty value of a property over the objects a WMI query returns.
        /// </summary>
        public static string ReadWmi(string query, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementBaseObject managementObject in searcher.Get())
                    {
                        object value = managementObject[property];
                        if (value != null && value.ToString().Trim().Length > 0)
                            return value.ToString().Trim();
                    }
                }
            }
            catch (Exception)
            { }
            return String.Empty;
        }
    }
}
