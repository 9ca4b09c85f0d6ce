using System;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This helper logs an invalid system fingerprint and deletes the site, server status and server profile data stores
    internal sealed class InvalidSystemFingerprintHelper
    {
        /// <summary>
        /// Logs the event first, then deletes three stores one after another. Each store's lock is
        /// held only during its own delete, so the locks are never held together.
        /// </summary>
        public static void Handle()
        {
            // This goes through Append, which takes the event log lock, so this must not be called
            // while a lock that Append needs is already held.
            EventLogManager.Append(new EventLogEntry(DateTime.UtcNow, EventLogEntryMessage.InvalidSystemFingerprint));

            //Delete the SiteInfo data store
            LockManager.Lock(Locks.SiteInfo);
            try
            {
                SiteInfoDataStore.Delete();
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo);
            }

            // Delete the ServerStatusInfo
            LockManager.Lock(Locks.ServerStatusInfo);
            try
            {
                ServerStatusInfoDataStore.Delete();
            }
            finally
            {
                LockManager.Unlock(Locks.ServerStatusInfo);
            }

            // Delete the ServerProfileData
            LockManager.Lock(Locks.ServerProfileData);
            try
            {
                ServerProfileDataDataStore.Delete();
            }
            finally
            {
                LockManager.Unlock(Locks.ServerProfileData);
            }
        }
    }
}
