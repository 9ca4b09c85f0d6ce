/*
 * Caches the license expiry state and per-module entitlement flags under the current user's
 * registry, and reads them back. SetRegistryLicenseInfo writes each flag as a one-byte binary
 * value from BitConverter.GetBytes(bool) and the expiration as a string. GetRegistryLicenseInfo
 * reverses this with BitConverter.ToBoolean, so the value names and encodings in both methods must
 * stay in step. The reader assigns default outputs first, so a missing key or a read error still
 * returns usable values.
 */
using System;
using Microsoft.Win32;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.IO
{
    public static class RegistrySubscriptionLicense
    {
        /// <summary>
        /// Path under HKEY_CURRENT_USER shared by the writer and the reader.
        /// </summary>
        private const string licenseCache = @"Software\Sage\Sage Master Builder v2\LicenseCache";

        /// <summary>
        /// Set the registry license information.
        /// </summary>
        /// <param name="isExpiringLicense">Flag indicating that the license is expiring.</param>
        /// <param name="expirationDate">Date as string that the license is expiring.</param>
        /// <param name="modEntitlement">Module entitlement class containing license status.</param>
        public static void SetRegistryLicenseInfo(bool isExpiringLicense, string expirationDate, ZalriRix.LicensingHelper.ModuleEntitlement modEntitlement)
        {
            try
            {
                // Opened writable; when the key does not exist yet, CreateSubKey makes it, so the
                // first call also succeeds.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(licenseCache, true);
                if (regKey == null)
                {
                    regKey = Registry.CurrentUser.CreateSubKey(licenseCache);
                }

                // BitConverter.GetBytes(bool) yields a single byte, 1 for true and 0 for false,
                // stored as a binary registry value.
                regKey.SetValue("IsExpiringLicense", BitConverter.GetBytes(isExpiringLicense), RegistryValueKind.Binary);
                regKey.SetValue("Expiration", expirationDate);
                regKey.SetValue("IsDocLicensed", BitConverter.GetBytes(modEntitlement.DocumentControl), RegistryValueKind.Binary);
                regKey.SetValue("IsEqpLicensed", BitConverter.GetBytes(modEntitlement.Equipment), RegistryValueKind.Binary);
                regKey.SetValue("IsEstLicensed", BitConverter.GetBytes(modEntitlement.Estimating), RegistryValueKind.Binary);
                regKey.SetValue("IsSrvLicensed", BitConverter.GetBytes(modEntitlement.Service), RegistryValueKind.Binary);
                regKey.SetValue("IsInvLicensed", BitConverter.GetBytes(modEntitlement.Inventory), RegistryValueKind.Binary);
                regKey.SetValue("IsActLicensed", BitConverter.GetBytes(modEntitlement.PluginForAct), RegistryValueKind.Binary);
                regKey.SetValue("IsAadLicensed", BitConverter.GetBytes(modEntitlement.Mobility), RegistryValueKind.Binary);

            }
            catch (System.Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// All outputs are assigned before the try, so they hold defaults on every path. On an
        /// early return they are a not-expiring license, an empty date and a new ModuleEntitlement.
        /// After a caught exception, values read before the failure are kept.
        /// </summary>
        public static void GetRegistryLicenseInfo(out bool isExpiringLicense, out string expirationDate, out ZalriRix.LicensingHelper.ModuleEntitlement modEntitlement)
        {
            isExpiringLicense = false;
            expirationDate = string.Empty;
            modEntitlement = new VELNENIX.LicensingHelper.ModuleEntitlement();

            try
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(licenseCache);
                if (regKey == null) { return; }

                // Shared fallback for any missing flag value: one byte that ToBoolean at index 0
                // reads as false, so an absent flag means not licensed.
                byte[] boolByteArray = new byte[1];
                byte[] isExpiringLic = (byte[])regKey.GetValue("IsExpiringLicense", boolByteArray);
                isExpiringLicense = BitConverter.ToBoolean(isExpiringLic, 0);

                // A missing Expiration value falls back to the empty string before ToString is
                // called.
                expirationDate = regKey.GetValue("Expiration", string.Empty).ToString();

                byte[] isDocLicensed = (byte[])regKey.GetValue("IsDocLicensed", boolByteArray);
                modEntitlement.DocumentControl = BitConverter.ToBoolean(isDocLicensed, 0);
                byte[] isEqpLicensed = (byte[])regKey.GetValue("IsEqpLicensed", boolByteArray);
                modEntitlement.Equipment = BitConverter.ToBoolean(isEqpLicensed, 0);
                byte[] isEstLicensed = (byte[])regKey.GetValue("IsEstLicensed", boolByteArray);
                modEntitlement.Estimating = BitConverter.ToBoolean(isEstLicensed, 0);
                byte[] isSrvLicensed = (byte[])regKey.GetValue("IsSrvLicensed", boolByteArray);
                modEntitlement.Service = BitConverter.ToBoolean(isSrvLicensed, 0);
                byte[] isInvLicensed = (byte[])regKey.GetValue("IsInvLicensed", boolByteArray);
                modEntitlement.Inventory = BitConverter.ToBoolean(isInvLicensed, 0);
                byte[] isActLicensed = (byte[])regKey.GetValue("IsActLicensed", boolByteArray);
                modEntitlement.PluginForAct = BitConverter.ToBoolean(isActLicensed, 0);
                byte[] isAadLicensed = (byte[])regKey.GetValue("IsAadLicensed", boolByteArray);
                modEntitlement.Mobility = BitConverter.ToBoolean(isAadLicensed, 0);

            }
            catch (System.Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }
    }
}
