/*
 * Keeps, for each product, a list of the profile data that clients send with their use requests.
 * The whole list of entries is read from and written back to the ServerProfileDataDataStore while
 * the ServerProfileData lock is held. DoAppendProfileData adds one request's profile data to the
 * entry of every distinct product it asks for. DoUpdateProfileData sends one product's collected
 * list through an entitlement service proxy and drops that entry only when the service answers
 * Success. Both take a plain object state, which matches the thread-pool callback signature.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelraRo.Entitlement.Interfaces;
using PelraRo.Entitlement.Proxy;
using PelraRo.Licensing.Interfaces;
using Sage.Diagnostics;
using Sage.ServiceModel;
using Product = PelraRo.Licensing.Interfaces.Product;
using ProfileData = PelraRo.Licensing.Interfaces.ProfileData;
using LicensingEntitlementServiceLibrary = Sage.LS2.LFAC.ServiceLibrary.Internal;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Parameters for the DoUpdateProfileData method
    /// </summary>
    internal sealed class UpdateProfileDataArgs
    {
        /// <summary>
        /// Turned into a Uri inside DoUpdateProfileData's try block, so a malformed address is
        /// caught and traced there.
        /// </summary>
        public string EntitlementServiceAddress { get; set; }

        public string ClientId { get; set; }

        public string RegistrationName { get; set; }

        /// <summary>
        /// The stored entry to send is chosen by this product's DomainIdentity, not by object
        /// reference.
        /// </summary>
        public Product Product { get; set; }

        public Guid ServerGuid { get; set; }

        public SystemFingerprint SystemFingerprint { get; set; }
    }

    /// <summary>
    /// Collects the profile data of the clients that request uses, per product, and sends it to
    /// the entitlement service after an allocation update. Both run on pool threads; a failure is
    /// traced and leaves the collected data for the next update.
    /// </summary>
    internal static class ServerProfileDataManager
    {
        public static void DoAppendProfileData(object state)
        {
            // The cast runs before the try block, so a state of any other type throws out of the
            // callback instead of being traced.
            AppendProfileDataArgs args = (AppendProfileDataArgs)state;
            try
            {
                ProfileData profileData = args.ClientRequestContext.ProfileData;
                // A request with no profile data returns here without ever taking the lock.
                if (profileData == null)
                    return;

                // The lock is held from the read to the write. That lets the whole list be
                // replaced in one step, under the same lock DoUpdateProfileData takes.
                LockManager.Lock(Locks.ServerProfileData);
                try
                {
                    List<ServerProfileData> stored = ServerProfileDataDataStore.ReadObject().ToList();
                    // Distinct makes one request add its data once per product. For example,
                    // licences for products A, A and B append the profile data once to A and once
                    // to B.
                    foreach (Product product in args.RequestedLicenses.Select(x => x.Product).Distinct(new ProductEqualityComparer()))
                    {
                        // SingleOrDefault throws if two entries share a DomainIdentity. Removing
                        // the old entry before adding its replacement keeps at most one entry per
                        // identity.
                        ServerProfileData existing = stored.SingleOrDefault(x => x.Product.DomainIdentity == product.DomainIdentity);
                        // When no entry exists, existing is null, and List.Remove(null) finds
                        // nothing and returns false.
                        stored.Remove(existing);
                        // The entry is rebuilt, not edited in place: the old profile data keeps
                        // its order and the new item goes on the end. Nothing is merged, so
                        // repeated requests from the same client store its data more than once.
                        stored.Add(new ServerProfileData(product, (existing == null ? new ProfileData[0] : existing.ProfileData).Concat(new[] { profileData })));
                    }
                    ServerProfileDataDataStore.WriteObject(stored);
                }
                finally
                {
                    LockManager.Unlock(Locks.ServerProfileData);
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(null, ex);
            }
        }

        public static void DoUpdateProfileData(object state)
        {
            // Like the append path, the cast happens before any try block.
            UpdateProfileDataArgs args = (UpdateProfileDataArgs)state;
            EntitlementServiceProxy proxy = null;
            // The lock is taken before the try block and released in its finally block. It is held
            // through the network call, so appends wait until the service has answered.
            LockManager.Lock(Locks.ServerProfileData);
            try
            {
                List<ServerProfileData> stored = ServerProfileDataDataStore.ReadObject().ToList();
                ServerProfileData serverProfileData = stored.SingleOrDefault(x => x.Product.DomainIdentity == args.Product.DomainIdentity);
                // When there is nothing to send, the method returns here; the finally block still
                // releases the lock.
                if (serverProfileData == null || !serverProfileData.ProfileData.Any())
                    return;

                // The proxy is assigned before the call, so if the call throws, proxy is still set
                // and the finally block aborts it.
                proxy = EntitlementServiceProxyFactory.Create(new Uri(args.EntitlementServiceAddress));
                UpdateProfileDataResult result = proxy.UpdateProfileData(new UpdateProfileDataReq(args.ClientId, args.RegistrationName,
                    EntitlementDomainTransformer.GetProduct(args.Product), args.ServerGuid,
                    serverProfileData.ProfileData.Select(x => EntitlementDomainTransformer.GetProfileData(x)), args.SystemFingerprint));
                proxy.Close();
                // After a clean Close, clearing the reference stops the finally block from also
                // calling Abort.
                proxy = null;

                // Any other result keeps the entry, so later appends add to it and the next update
                // sends the larger list.
                if (result == UpdateProfileDataResult.Success)
                {
                    // The whole entry for this product is dropped. Because the lock has been held
                    // since the read, no append can have added to it in the meantime.
                    stored.Remove(serverProfileData);
                    ServerProfileDataDataStore.WriteObject(stored);
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(null, ex);
            }
            finally
            {
                if (proxy != null)
                    proxy.Abort();
                LockManager.Unlock(Locks.ServerProfileData);
            }
        }
    }

    /// <summary>
    /// IDataStoreParams implementation for the server profile data store.
    /// </summary>
    internal sealed class ServerProfileDataDataStoreParams : DataStoreParams, IDataStoreParams
    {
        public ServerProfileDataDataStoreParams()
            : base("Data5", true, new InvalidSystemFingerprintHandler(InvalidSystemFingerprintHelper.Handle))
        {
        }

        /// <summary>
        /// Returns a new list on every call, so no two callers share one empty instance.
        /// </summary>
        public object GetEmptyObject()
        {
            return new List<ServerProfileData>();
        }
    }

    /// <summary>
    /// Upgrades the LFAC v1 server profile data.
    /// </summary>
    internal sealed class ServerProfileDataDataStoreUpgrader : IDataStoreUpgrader<IEnumerable<ServerProfileData>>
    {
        /// <summary>
        /// Reads the list with the v1 ServerProfileData type and converts each item through
        /// LFACv1DataStoreUpgrader.TransformServerProfileData. ToList runs every conversion now, so
        /// a failing conversion surfaces during the upgrade rather than when the list is first
        /// enumerated.
        /// </summary>
        public IEnumerable<ServerProfileData> ReadObjectAndUpgrade(MemoryStream memoryStream)
        {
            return new DataContractSerializer<IEnumerable<LicensingEntitlementServiceLibrary.ServerProfileData>>().ReadObject(memoryStream)
                .Select(x => LFACv1DataStoreUpgrader.TransformServerProfileData(x)).ToList();
        }
    }

    /// <summary>
    /// Represents a data store for storing server profile data.
    /// </summary>
    internal sealed class ServerProfileDataDataStore : GenericDataStore<IEnumerable<ServerProfileData>, ServerProfileDataDataStoreParams, ServerProfileDataDataStoreUpgrader>
    {
    }
}
