/*
 * Reads and replaces the single SiteInfo held in SiteInfoDataStore. A write builds a whole new
 * SiteInfo from three parts under Locks.SiteInfo, while a read takes no lock.
 */
using System.Collections.Generic;
using System.ServiceModel;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using Sage.Diagnostics;
using Sage.ServiceModel;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    internal sealed class SiteInfoManager
    {
        public static SiteInfo ReadSiteInfo()
        {
            SiteInfo result;

            result = SiteInfoDataStore.ReadObject();

            return result;
        }

        public static void UpdateSiteInfo(RegistrationInfo registrationInfo, IEnumerable<LicenseInfo> licenseInfos, IEnumerable<UseInfo> useInfos)
        {
            LockManager.Lock(Locks.SiteInfo);
            try
            {
                // The previous SiteInfo is replaced entirely, not merged, so any part not passed
                // in is lost.
                SiteInfoDataStore.WriteObject(new SiteInfo(registrationInfo, licenseInfos, useInfos));
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo);
            }
        }
    }
}
