/*
 * Keeps one ServerStatusInfo record per product, matched by Product.DomainIdentity, in the list
 * held by ServerStatusInfoDataStore. Every writer runs the same cycle under
 * Locks.ServerStatusInfo: read the whole list, find the product's entry, put a rebuilt record in
 * its place, and write the whole list back, with the lock released in a finally block. Records are
 * never edited in place; each change builds a new ServerStatusInfo that copies all fields but the
 * changed one. ShouldUpdateEntitlmentInfo reads the schedule and moves it forward a day in one
 * locked step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using PelraRo.Licensing.Interfaces;
using Sage.Diagnostics;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    internal sealed class ServerStatusInfoManager
    {
        /// <summary>
        /// Returns the stored record for the product, or a new default record that is not saved. No
        /// lock is taken here; ShouldUpdateEntitlmentInfo calls it while holding
        /// Locks.ServerStatusInfo.
        /// </summary>
        public static ServerStatusInfo ReadStatusInfo(Product product)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.ReadStatusInfo()", typeof(SiteInfoManager).Name));

            ServerStatusInfo result = null;

            IEnumerable<ServerStatusInfo> serverStatusInfo = ServerStatusInfoDataStore.ReadObject();

            string productDomaintIdentity = product.DomainIdentity;
            // SingleOrDefault returns null when no entry matches and throws
            // InvalidOperationException if two entries share the DomainIdentity, so the store must
            // hold at most one entry per product.
            result = serverStatusInfo.SingleOrDefault(x => x.Product.DomainIdentity == productDomaintIdentity);

            if (result == null)
            {
                // Default for an unknown product: empty server GUID, Site mode, all dates at
                // DateTime.MinValue and no occurrences. Because the mode is Site,
                // ShouldUpdateEntitlmentInfo treats an unknown product as not due.
                result = new ServerStatusInfo(product, Guid.Empty, LicenseAllocationMode.Site, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, new List<DateTime>());
            }

            return result;
        }

        /// <summary>
        /// Returns true when the product's scheduled check is due, and in that case moves the
        /// schedule to one day after now, so later callers get false until then. The registry debug
        /// flag can also force true.
        /// </summary>
        public static bool ShouldUpdateEntitlmentInfo(Product product)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.ShouldUpdateEntitlmentInfo()", typeof(SiteInfoManager).Name));

            bool shouldUpdateEntitlmentInfo = false;
            // The check and the move of the schedule are done under one lock so they form one
            // step; UpdateNextScheduledUpdate takes the same lock again while it is held here.
            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                ServerStatusInfo serverStatusInfo = ReadStatusInfo(product);

                // Example: mode not Site, NextScheduledUpdate yesterday 10:00 UTC, now today 09:00
                // UTC: the time has passed, so the schedule becomes tomorrow 09:00 and the result
                // is true. In Site mode the schedule is not checked.
                if (serverStatusInfo.LicenseAllocationMode != LicenseAllocationMode.Site
                    && serverStatusInfo.NextScheduledUpdate < DateTime.UtcNow)
                {
                    UpdateNextScheduledUpdate(product, DateTime.UtcNow.AddDays(1.0));
                    shouldUpdateEntitlmentInfo = true;
                }
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }

            // The registry override is read after the lock is released, and only when the schedule
            // did not already give true. It leaves NextScheduledUpdate unchanged, so while the
            // flag is set every call returns true.
            return shouldUpdateEntitlmentInfo || GetDebugForcePhoneHome();
        }

        /// <summary>
        /// Reads DebugAlwaysPhoneHome from the licensing key under HKLM, opened read-only. A
        /// missing key gives false; a missing value defaults to 0, which Convert.ToBoolean turns
        /// into false, and any nonzero number gives true.
        /// </summary>
        private static bool GetDebugForcePhoneHome()
        {
            bool result = false;
            using (RegistryKey licensingKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sage\ELNETIA\Licensing", false))
            {
                if (licensingKey != null)
                {
                    result = Convert.ToBoolean(licensingKey.GetValue("DebugAlwaysPhoneHome", 0));
                }

                VerboseTrace.WriteLine(null, "DebugAlwaysPhoneHome = {0}", result);
            }

            return result;
        }

        /// <summary>
        /// Stores the given record as the product's entry. An existing entry with the same
        /// DomainIdentity is removed and the new one is appended at the end, so unlike the other
        /// writers this also adds records for new products.
        /// </summary>
        public static void Update(ServerStatusInfo serverStatusInfo)
        {
            ArgumentValidator.ValidateNonNullReference(serverStatusInfo, "serverStatusInfo", string.Format("{0}.Update()", typeof(SiteInfoManager).Name));

            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                List<ServerStatusInfo> serverStatusInfos = ServerStatusInfoDataStore.ReadObject().ToList();

                string productDomaintIdentity = serverStatusInfo.Product.DomainIdentity;
                ServerStatusInfo existingServerStatusInfo = serverStatusInfos.SingleOrDefault(x => x.Product.DomainIdentity == productDomaintIdentity);
                if (existingServerStatusInfo != null)
                {
                    serverStatusInfos.Remove(existingServerStatusInfo);
                }

                serverStatusInfos.Add(serverStatusInfo);

                ServerStatusInfoDataStore.WriteObject(serverStatusInfos);
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }
        }

        /// <summary>
        /// Sets LastUpdate on the product's entry and keeps its list position. If the product has
        /// no entry, nothing is added and the list is written back unchanged.
        /// </summary>
        public static void UpdateLastUpdate(Product product, DateTime lastUpdateDateTime)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.UpdateLastUpdate()", typeof(SiteInfoManager).Name));

            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                List<ServerStatusInfo> serverStatusInfos = ServerStatusInfoDataStore.ReadObject().ToList();

                string productDomaintIdentity = product.DomainIdentity;
                ServerStatusInfo existingServerStatusInfo = serverStatusInfos.SingleOrDefault(x => x.Product.DomainIdentity == productDomaintIdentity);
                if (existingServerStatusInfo != null)
                {
                    // Only the fourth constructor argument takes the new value; all the others are
                    // copied from the existing record.
                    serverStatusInfos[serverStatusInfos.IndexOf(existingServerStatusInfo)] = new ServerStatusInfo(existingServerStatusInfo.Product, existingServerStatusInfo.ServerGuid, existingServerStatusInfo.LicenseAllocationMode, lastUpdateDateTime, existingServerStatusInfo.NextScheduledUpdate, existingServerStatusInfo.SupportPlanExpiration, existingServerStatusInfo.UseCountExceededOccurrences);
                }

                ServerStatusInfoDataStore.WriteObject(serverStatusInfos);
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }
        }

        /// <summary>
        /// Sets NextScheduledUpdate the same way UpdateLastUpdate sets LastUpdate: in place by
        /// index, with no entry created for an unknown product.
        /// </summary>
        public static void UpdateNextScheduledUpdate(Product product, DateTime nextScheduledUpdateDateTime)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.UpdateNextScheduledUpdate()", typeof(SiteInfoManager).Name));

            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                List<ServerStatusInfo> serverStatusInfos = ServerStatusInfoDataStore.ReadObject().ToList();

                string productDomaintIdentity = product.DomainIdentity;
                ServerStatusInfo existingServerStatusInfo = serverStatusInfos.SingleOrDefault(x => x.Product.DomainIdentity == productDomaintIdentity);
                if (existingServerStatusInfo != null)
                {
                    serverStatusInfos[serverStatusInfos.IndexOf(existingServerStatusInfo)] = new ServerStatusInfo(existingServerStatusInfo.Product, existingServerStatusInfo.ServerGuid, existingServerStatusInfo.LicenseAllocationMode, existingServerStatusInfo.LastUpdate, nextScheduledUpdateDateTime, existingServerStatusInfo.SupportPlanExpiration, existingServerStatusInfo.UseCountExceededOccurrences);
                }

                ServerStatusInfoDataStore.WriteObject(serverStatusInfos);
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }
        }

        /// <summary>
        /// Resets the entry's ServerGuid to Guid.Empty, the same value ReadStatusInfo gives an
        /// unknown product, and keeps every other field.
        /// </summary>
        public static void ClearServerGuid(Product product)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.UpdateLastUpdate()", typeof(SiteInfoManager).Name));

            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                List<ServerStatusInfo> serverStatusInfos = ServerStatusInfoDataStore.ReadObject().ToList();

                string productDomainIdentity = product.DomainIdentity;
                ServerStatusInfo existingServerStatusInfo = serverStatusInfos.SingleOrDefault(x => x.Product.DomainIdentity == productDomainIdentity);
                if (existingServerStatusInfo != null)
                {
                    serverStatusInfos[serverStatusInfos.IndexOf(existingServerStatusInfo)] = new ServerStatusInfo(existingServerStatusInfo.Product, Guid.Empty, existingServerStatusInfo.LicenseAllocationMode, existingServerStatusInfo.LastUpdate, existingServerStatusInfo.NextScheduledUpdate, existingServerStatusInfo.SupportPlanExpiration, existingServerStatusInfo.UseCountExceededOccurrences);
                }

                ServerStatusInfoDataStore.WriteObject(serverStatusInfos);
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }
        }

        /// <summary>
        /// Sets the allocation mode on an existing entry. Switching to Site stops
        /// ShouldUpdateEntitlmentInfo from returning true on the schedule.
        /// </summary>
        public static void UpdateLicenseAllocationMode(Product product, LicenseAllocationMode licenseAllocationMode)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.UpdateLicenseAllocationMode()", typeof(SiteInfoManager).Name));

            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                List<ServerStatusInfo> serverStatusInfos = ServerStatusInfoDataStore.ReadObject().ToList();

                string productDomaintIdentity = product.DomainIdentity;
                ServerStatusInfo existingServerStatusInfo = serverStatusInfos.SingleOrDefault(x => x.Product.DomainIdentity == productDomaintIdentity);
                if (existingServerStatusInfo != null)
                {
                    serverStatusInfos[serverStatusInfos.IndexOf(existingServerStatusInfo)] = new ServerStatusInfo(existingServerStatusInfo.Product, existingServerStatusInfo.ServerGuid, licenseAllocationMode, existingServerStatusInfo.LastUpdate, existingServerStatusInfo.NextScheduledUpdate, existingServerStatusInfo.SupportPlanExpiration, existingServerStatusInfo.UseCountExceededOccurrences);
                }

                ServerStatusInfoDataStore.WriteObject(serverStatusInfos);
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }
        }

        /// <summary>
        /// Adds one timestamp to the entry's list of use-count-exceeded times. Duplicates are kept,
        /// and an unknown product is ignored.
        /// </summary>
        public static void AppendUseCountExceededOccurrence(Product product, DateTime dateTime)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.AppendUseCountExceededOccurrence()", typeof(SiteInfoManager).Name));

            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                List<ServerStatusInfo> serverStatusInfos = ServerStatusInfoDataStore.ReadObject().ToList();

                string productDomaintIdentity = product.DomainIdentity;
                ServerStatusInfo existingServerStatusInfo = serverStatusInfos.SingleOrDefault(x => x.Product.DomainIdentity == productDomaintIdentity);
                if (existingServerStatusInfo != null)
                {
                    // The list is copied with ToList before the add, so the old record's
                    // collection stays as it was; for example [t1, t2] becomes [t1, t2, dateTime]
                    // in the new record.
                    List<DateTime> dateTimes = existingServerStatusInfo.UseCountExceededOccurrences.ToList();
                    dateTimes.Add(dateTime);
                    serverStatusInfos[serverStatusInfos.IndexOf(existingServerStatusInfo)] = new ServerStatusInfo(existingServerStatusInfo.Product, existingServerStatusInfo.ServerGuid, existingServerStatusInfo.LicenseAllocationMode, existingServerStatusInfo.LastUpdate, existingServerStatusInfo.NextScheduledUpdate, existingServerStatusInfo.SupportPlanExpiration, dateTimes);
                }

                ServerStatusInfoDataStore.WriteObject(serverStatusInfos);
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }
        }
    }
}
