/*
 * Keeps a stored collection of check-out records, one per client system fingerprint, each listing
 * the use-counted licenses that system currently holds, and keeps it in step with the entitlement
 * service. Every method that writes takes the CheckOutInfo lock, reads the whole collection
 * through GenericDataStore, builds a changed list, writes the whole list back and releases the
 * lock in a finally block. Records are found with FindMatchingCheckOutInfo, and a changed record
 * is swapped in by removing the old instance and appending a new one, not by editing it. When a
 * system's last license is cleared, DeauthorizeClientLicenseService asks the entitlement service
 * to deauthorize that machine. RefreshCheckOutInfoFromEntitlements drops records for machines the
 * service no longer reports and, in automatic allocation mode, returns their licenses to the
 * site's requested allocation.
 */
namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PelraRo.Entitlement.Interfaces;
    using PelraRo.Entitlement.Proxy;
    using PelraRo.Licensing.Interfaces;
    using Sage.Diagnostics;
    using Sage.ExtensionMethods;
    using Product = PelraRo.Licensing.Interfaces.Product;
    using License = PelraRo.Licensing.Interfaces.License;
    using LicenseAllocationMode = PelraRo.Licensing.Interfaces.LicenseAllocationMode;

    /// <summary>
    /// Holds only static methods and no fields; its state lives in the datastore entries for
    /// check-out records and site info, which the methods guard with the locks named in Locks.
    /// </summary>
    internal sealed class CheckOutInfoManager
    {
        /// <summary>
        /// Reads the CheckOutInfo entity from the datastore.
        /// </summary>
        /// <returns>The CheckOutInfo entity.</returns>
        public static IEnumerable<CheckOutInfo> ReadCheckOutInfo()
        {
            // Reads without taking the CheckOutInfo lock, so the result reflects the store at the
            // moment of the call; the other methods here treat a null result as an empty
            // collection.
            return GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
        }

        /// <summary>
        /// Updates the allocation and increments check out for the licenses specified.
        /// </summary>
        /// <remarks>
        /// This method will also increment the RequestedUseCountAllocation for the licenses specified.  Use this method when checking out
        /// licenses.
        /// </remarks>
        /// <param name="systemFingerprint">system fingerprint of the requestor.</param>
        /// <param name="existingUseTokens">current allocation.</param>
        /// <returns>The CheckOutInfo instance that represents the current check out levels for all client workstations and servers.</returns>
        public static CheckOutInfo UpdateAllocationAndCheckOut(LicensingSystemFingerprint systemFingerprint, IEnumerable<LicenseUseToken> existingUseTokens)
        {
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "UpdateAllocationAndCheckOut"));
            ArgumentValidator.ValidateNonNullReference(existingUseTokens, "existingUseTokens", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "UpdateAllocationAndCheckOut"));

            CheckOutInfo matchingCheckOutInfo = null;
            // An empty token set returns null without locking or touching the store, so callers
            // must handle a null result.
            if (existingUseTokens.Count() > 0)
            {
                // The read, the merge and the write all happen under one lock, so another writer
                // that takes the same lock cannot run between them and overwrite this system's
                // additions.
                LockManager.Lock(Locks.CheckOutInfo);
                try
                {
                    IEnumerable<CheckOutInfo> DatastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
                    // A null store result starts an empty list, so the first check-out ever
                    // creates the stored collection.
                    List<CheckOutInfo> checkOutInfoCollection = DatastoreCheckOutInfoCollection != null ? DatastoreCheckOutInfoCollection.ToList() : new List<CheckOutInfo>();

                    matchingCheckOutInfo = FindMatchingCheckOutInfo(checkOutInfoCollection, systemFingerprint);

                    // With no record for this fingerprint, a new one is built from the use-counted
                    // tokens only. Example: tokens for license A (counted) and license B (not
                    // counted) give a record holding only A. The record is added even when no
                    // token was counted, which leaves an empty record in the store.
                    if (matchingCheckOutInfo == null)
                    {
                        List<LicenseInfo> newLicenseInfoList = new List<LicenseInfo>();
                        existingUseTokens.ForEach(x =>
                        {
                            if (x.License.IsUseCountedLicense == true)
                            {
                                // New entries are built with the arguments -1, -1, 1, true and
                                // null after the license; lookups in this class compare only the
                                // License part.
                                newLicenseInfoList.Add(new LicenseInfo(x.License, -1, -1, 1, true, null));
                            }
                        });

                        matchingCheckOutInfo = new CheckOutInfo(newLicenseInfoList, systemFingerprint);
                        checkOutInfoCollection.Add(matchingCheckOutInfo);
                    }
                    else
                    {
                        LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();

                        // The existing entries are copied and only licenses not yet present are
                        // appended, so a license this system already holds is neither duplicated
                        // nor rebuilt.
                        List<LicenseInfo> refreshedLicenseInfoList = matchingCheckOutInfo.LicenseInfo.ToList();
                        existingUseTokens.ForEach(licenseUseToCheckOut =>
                        {
                            if (licenseUseToCheckOut.License.IsUseCountedLicense == true)
                            {
                                bool licenseFound = false;
                                // The search runs against the stored entries, not the growing
                                // refreshed list, so two tokens for the same new license in one
                                // call each append an entry.
                                foreach (LicenseInfo licenseInfoItem in matchingCheckOutInfo.LicenseInfo.ToList())
                                {
                                    if (licenseComparer.Equals(licenseInfoItem.License, licenseUseToCheckOut.License))
                                    {
                                        licenseFound = true;
                                        break;
                                    }
                                }

                                if (licenseFound == false)
                                {
                                    refreshedLicenseInfoList.Add(new LicenseInfo(licenseUseToCheckOut.License, -1, -1, 1, true, null));
                                }
                            }
                        });

                        // The old instance is removed with List.Remove, which relies on
                        // CheckOutInfo equality, and the new record goes to the end of the list.
                        CheckOutInfo newCheckOutInfo = new CheckOutInfo(refreshedLicenseInfoList, systemFingerprint);

                        checkOutInfoCollection.Remove(matchingCheckOutInfo);
                        checkOutInfoCollection.Add(newCheckOutInfo);

                        matchingCheckOutInfo = newCheckOutInfo;
                    }

                    // The whole collection is written back, with the records of other systems
                    // unchanged.
                    GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.WriteObject(checkOutInfoCollection);
                }
                finally
                {
                    LockManager.Unlock(Locks.CheckOutInfo);
                }
            }

            // Returns the record now stored for this system, or null when no tokens were passed.
            return matchingCheckOutInfo;
        }

        /// <summary>
        /// Updates the allocation and decrements the RequestedUseCountAllocation for the licenses specified.
        /// </summary>
        /// <remarks>
        /// This method will also decrement the RequestedUseCountAllocation for the licenses specified.  Use this method when checking in
        /// licenses.
        /// </remarks>
        /// <param name="systemFingerprint">system fingerprint of the requestor.</param>
        /// <param name="existingUseTokens">current allocation.</param>
        public static void UpdateAllocationAndCheckIn(LicensingSystemFingerprint systemFingerprint, IEnumerable<LicenseUseToken> existingUseTokens)
        {
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "UpdateAllocationAndCheckIn"));
            ArgumentValidator.ValidateNonNullReference(existingUseTokens, "existingUseTokens", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "UpdateAllocationAndCheckIn"));

            if (existingUseTokens.Count() > 0)
            {
                // Every token's license is collected, counted or not, and the removal is handed to
                // ClearLicenseInfo, which takes the lock itself; an empty token set does nothing.
                List<License> licensesToRemove = new List<License>();
                existingUseTokens.ForEach(x =>
                {
                    licensesToRemove.Add(x.License);
                });

                ClearLicenseInfo(licensesToRemove, systemFingerprint);
            }
        }

        /// <summary>
        /// Removes the license info.
        /// </summary>
        /// <param name="product">product for which license info will be removed.</param>
        public static void ClearLicenseInfo(Product product)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "ClearLicenseInfo"));

            // Strips the product from every system's record, not just one. A record left with no
            // entries is still written back, and no deauthorization is sent.
            LockManager.Lock(Locks.CheckOutInfo);
            try
            {
                IEnumerable<CheckOutInfo> datastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
                // With no stored collection nothing is written.
                if (datastoreCheckOutInfoCollection != null)
                {
                    List<CheckOutInfo> newCheckOutInfoCollection = new List<CheckOutInfo>();

                    ProductEqualityComparer productComparer = new ProductEqualityComparer();

                    foreach (var checkOutInfoItem in datastoreCheckOutInfoCollection)
                    {
                        // Entries are compared by ProductEqualityComparer on the license's
                        // product, so every license of that product is dropped whatever its other
                        // fields; the filter is a deferred Where handed to the CheckOutInfo
                        // constructor.
                        CheckOutInfo newCheckOutInfo = new CheckOutInfo(
                            checkOutInfoItem.LicenseInfo.Where(x => { return !productComparer.Equals(x.License.Product, product); }),
                            checkOutInfoItem.SystemFingerprint);
                        newCheckOutInfoCollection.Add(newCheckOutInfo);
                    }

                    GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.WriteObject(newCheckOutInfoCollection);
                }
            }
            finally
            {
                LockManager.Unlock(Locks.CheckOutInfo);
            }
        }

        /// <summary>
        /// Removes the license info.
        /// </summary>
        /// <param name="product">product for which license info will be removed.</param>
        /// <param name="systemFingerprint">system fingerprint of the requestor.</param>
        public static void ClearLicenseInfo(Product product, LicensingSystemFingerprint systemFingerprint)
        {
            // Only product is validated; systemFingerprint goes straight to the fingerprint match.
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "ClearLicenseInfo"));

            LockManager.Lock(Locks.CheckOutInfo);
            try
            {
                IEnumerable<CheckOutInfo> datastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
                if (datastoreCheckOutInfoCollection != null)
                {
                    List<CheckOutInfo> newCheckOutInfoCollection = datastoreCheckOutInfoCollection.ToList();
                    CheckOutInfo matchingCheckOutInfo = FindMatchingCheckOutInfo(newCheckOutInfoCollection, systemFingerprint);
                    // If this system has no record, nothing is written and no deauthorization is
                    // sent.
                    if (matchingCheckOutInfo != null)
                    {
                        // An entry is kept when its product id or its version differs, so it is
                        // dropped only when both CompareTo calls return zero. Example: given
                        // version 2 of a product, entries for version 1 of the same id stay.
                        CheckOutInfo newCheckOutInfo = new CheckOutInfo(
                            matchingCheckOutInfo.LicenseInfo.Where(x => { return x.License.Product.ProductId.CompareTo(product.ProductId) != 0 || x.License.Product.Version.CompareTo(product.Version) != 0; }),
                            systemFingerprint);
                        // The emptied record is kept in the collection, unlike in the license-list
                        // overload, which removes it.
                        newCheckOutInfoCollection.Remove(matchingCheckOutInfo);
                        newCheckOutInfoCollection.Add(newCheckOutInfo);

                        GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.WriteObject(newCheckOutInfoCollection);

                        // Deauthorization is sent after the write and while the lock is still
                        // held, so a slow entitlement call delays release of the lock, and an
                        // exception from it propagates after the store has already been updated.
                        if (newCheckOutInfo == null || newCheckOutInfo.LicenseInfo == null || newCheckOutInfo.LicenseInfo.Count() == 0)
                        {
                            DeauthorizeClientLicenseService(new List<Product> { product }, systemFingerprint);
                        }
                    }
                }
            }
            finally
            {
                LockManager.Unlock(Locks.CheckOutInfo);
            }
        }

        /// <summary>
        /// Removes the license info.
        /// </summary>
        /// <param name="licenseList">license list for which license info will be removed.</param>
        /// <param name="systemFingerprint">system fingerprint of the requestor.</param>
        public static void ClearLicenseInfo(List<License> licenseList, LicensingSystemFingerprint systemFingerprint)
        {
            // Only licenseList is validated; the fingerprint is used as given.
            ArgumentValidator.ValidateNonNullReference(licenseList, "licenseList", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "ClearLicenseInfo"));

            LockManager.Lock(Locks.CheckOutInfo);
            try
            {
                IEnumerable<CheckOutInfo> datastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
                if (datastoreCheckOutInfoCollection != null)
                {
                    List<CheckOutInfo> newCheckOutInfoCollection = datastoreCheckOutInfoCollection.ToList();
                    CheckOutInfo matchingCheckOutInfo = FindMatchingCheckOutInfo(newCheckOutInfoCollection, systemFingerprint);
                    List<LicenseInfo> remainingLicenseInfoList = new List<LicenseInfo>();

                    // With no record for this system, nothing is written and no deauthorization is
                    // sent.
                    if (matchingCheckOutInfo != null)
                    {
                        LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();

                        // check each license info to see if it's license is in the licenseList; if it is not, then add the LicenseInfo entity to the new collection
                        foreach (var licenseInfoToCheck in matchingCheckOutInfo.LicenseInfo)
                        {
                            bool addLicense = true;
                            foreach (var license in licenseList)
                            {
                                if (licenseComparer.Equals(license, licenseInfoToCheck.License))
                                {
                                    addLicense = false;
                                    break;
                                }
                            }

                            if (addLicense == true)
                            {
                                // Kept entries are rebuilt from their License alone with the
                                // arguments -1, -1, 1, true and null, so any other values the
                                // stored entry held are not carried over.
                                remainingLicenseInfoList.Add(new LicenseInfo(licenseInfoToCheck.License, -1, -1, 1, true, null));
                            }
                        }

                        // When nothing remains, the whole record is dropped and deauthorization is
                        // sent once for each distinct product in licenseList. Example: licenses A1
                        // and A2 of product P and B of product Q give two requests, one for P and
                        // one for Q. Deauthorization runs before the write, so if it throws, the
                        // store keeps the old record.
                        if (remainingLicenseInfoList.Count == 0)
                        {
                            newCheckOutInfoCollection.Remove(matchingCheckOutInfo);
                            DeauthorizeClientLicenseService(licenseList.Select(x => x.Product).Distinct(new ProductEqualityComparer()), systemFingerprint);
                        }
                        else
                        {
                            // Some licenses remain, so the record is replaced by one holding only
                            // those, and the system stays authorized.
                            CheckOutInfo newCheckOutInfo = new CheckOutInfo(remainingLicenseInfoList, systemFingerprint);

                            newCheckOutInfoCollection.Remove(matchingCheckOutInfo);
                            newCheckOutInfoCollection.Add(newCheckOutInfo);
                        }

                        // Written only when a record matched; otherwise the store is left as it
                        // was read.
                        GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.WriteObject(newCheckOutInfoCollection);
                    }
                }
            }
            finally
            {
                LockManager.Unlock(Locks.CheckOutInfo);
            }
        }

        /// <summary>
        /// Updates the licensing entity of the specific type to include the licenseInfo.
        /// </summary>
        /// <param name="licenseInfo">license info to be updated.</param>
        /// <param name="systemFingerprint">system fingerprint to be updated.</param>
        public static void Update(IEnumerable<LicenseInfo> licenseInfo, LicensingSystemFingerprint systemFingerprint)
        {
            // Only licenseInfo is validated; the fingerprint is used as given.
            ArgumentValidator.ValidateNonNullReference(licenseInfo, "licenseInfo", string.Format("{0}.{1}()", typeof(CheckOutInfoManager).Name, "Update"));

            LockManager.Lock(Locks.CheckOutInfo);
            try
            {
                IEnumerable<CheckOutInfo> datastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
                // With no stored collection nothing is written, so this method cannot create the
                // first record; UpdateAllocationAndCheckOut does that.
                if (datastoreCheckOutInfoCollection != null)
                {
                    List<CheckOutInfo> newCheckOutInfoCollection = datastoreCheckOutInfoCollection.ToList();
                    CheckOutInfo matchingCheckOutInfo = FindMatchingCheckOutInfo(newCheckOutInfoCollection, systemFingerprint);
                    CheckOutInfo newCheckOutInfo = new CheckOutInfo(licenseInfo, systemFingerprint);
                    // With a match, the record is replaced wholesale by the given entries; with no
                    // match, Remove is handed null and the new record is appended.
                    newCheckOutInfoCollection.Remove(matchingCheckOutInfo);
                    newCheckOutInfoCollection.Add(newCheckOutInfo);

                    GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.WriteObject(newCheckOutInfoCollection);
                }
            }
            finally
            {
                LockManager.Unlock(Locks.CheckOutInfo);
            }
        }

        /// <summary>
        /// Finds the matching check out info given the list and lciensing system fingerprint.
        /// </summary>
        /// <param name="checkOutInfoList">check out info list to look into.</param>
        /// <param name="systemFingerprint">System fingerprint to search for.</param>
        /// <returns>The matching check out info.</returns>
        public static CheckOutInfo FindMatchingCheckOutInfo(IEnumerable<CheckOutInfo> checkOutInfoList, LicensingSystemFingerprint systemFingerprint)
        {
            // A null list yields null rather than throwing.
            if (checkOutInfoList == null)
            {
                return null;
            }

            // SingleOrDefault throws InvalidOperationException when two records match the same
            // fingerprint, so the collection must hold at most one record per system; each write
            // path here replaces the matched record instead of adding a second one.
            return checkOutInfoList.SingleOrDefault(x =>
            {
                return LicensingSystemFingerprintHelper.AreFingerprintsEqual(x.SystemFingerprint, systemFingerprint);
            });
        }

        /// <summary>
        /// Filters out already checked out licenses from the list.
        /// </summary>
        /// <param name="systemFingerprint">system fingerprint.</param>
        /// <param name="useTokens">Reference to The license use tokens.</param>
        /// <returns>Returns a collection of tokens that were filtered out of <paramref name="useTokens"/>.</returns>
        public static IEnumerable<LicenseUseToken> FilterOutAlreadyCheckedOutLicenses(LicensingSystemFingerprint systemFingerprint, ref IEnumerable<LicenseUseToken> useTokens)
        {
            // Returns null both when useTokens is null and when nothing matched, so a null result
            // does not mean the input was null.
            if (useTokens == null)
            {
                return null;
            }

            List<LicenseUseToken> matchingFound = new List<LicenseUseToken>();

            // Reads without the lock, so a concurrent write can change the store right after this
            // check.
            IEnumerable<CheckOutInfo> DatastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
            if (DatastoreCheckOutInfoCollection != null)
            {
                CheckOutInfo matchingCheckOutInfo = FindMatchingCheckOutInfo(DatastoreCheckOutInfoCollection.ToList(), systemFingerprint);
                if (matchingCheckOutInfo != null)
                {
                    LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();

                    // A token matches when this system's record holds an entry whose License
                    // equals the token's license under LicenseEqualityComparer; whether the
                    // license is use-counted plays no part here.
                    foreach (LicenseUseToken useToken in useTokens)
                    {
                        if (matchingCheckOutInfo.LicenseInfo.FirstOrDefault(x => { return licenseComparer.Equals(x.License, useToken.License); }) != null)
                        {
                            matchingFound.Add(useToken);
                        }
                    }
                }
            }

            // useTokens is replaced only when something matched, with a new list of the remaining
            // tokens; otherwise the caller's sequence is left as it was. Example: tokens A, B and
            // C with A already recorded return [A] and leave useTokens as [B, C].
            if (matchingFound.Count > 0)
            {
                List<LicenseUseToken> useTokenList = useTokens.ToList();
                foreach (LicenseUseToken matchingFoundItem in matchingFound)
                {
                    // Each matched token was added to matchingFound on its own, so duplicate
                    // matching tokens in the input are all removed, one per Remove call.
                    useTokenList.Remove(matchingFoundItem);
                }

                useTokens = new List<LicenseUseToken>(useTokenList);

                return matchingFound;
            }

            return null;
        }

        /// <summary>
        /// Filters out already checked in licenses from the list.
        /// </summary>
        /// <param name="systemFingerprint">system fingerprint.</param>
        /// <param name="useTokens">Reference to The license use tokens.</param>
        public static void FilterOutAlreadyCheckedInLicenses(LicensingSystemFingerprint systemFingerprint, ref IEnumerable<LicenseUseToken> useTokens)
        {
            // A null input is left null.
            if (useTokens == null)
            {
                return;
            }

            List<LicenseUseToken> matchingFound = new List<LicenseUseToken>();

            IEnumerable<CheckOutInfo> DatastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
            if (DatastoreCheckOutInfoCollection != null)
            {
                CheckOutInfo matchingCheckOutInfo = FindMatchingCheckOutInfo(DatastoreCheckOutInfoCollection.ToList(), systemFingerprint);
                if (matchingCheckOutInfo != null)
                {
                    LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();

                    // Tokens for licenses that are not use-counted are kept because such licenses
                    // are never recorded; use-counted tokens are kept only when this system's
                    // record holds their license.
                    foreach (LicenseUseToken useToken in useTokens)
                    {
                        if (useToken.License.IsUseCountedLicense == false)
                        {
                            matchingFound.Add(useToken);
                        }
                        else if (matchingCheckOutInfo.LicenseInfo.FirstOrDefault(x => { return licenseComparer.Equals(x.License, useToken.License); }) != null)
                        {
                            matchingFound.Add(useToken);
                        }
                    }
                }
            }

            // useTokens is always replaced here; with no stored collection or no record for this
            // system, the result is an empty list, even for tokens that are not use-counted.
            // Example: tokens A (counted, recorded), B (counted, not recorded) and C (not counted)
            // leave [A, C].
            useTokens = new List<LicenseUseToken>(matchingFound);
        }

        /// <summary>
        /// Refreshes the CheckOutInfo entity by filtering out any machines no longer existing in the Entitlement service.
        /// </summary>
        /// <remarks>
        /// This method will ready the CheckOutInfo from the datastore and extract a list of fingerprints from this collection.  Then
        /// it calls the GetActiveClientMachines method of the Entitlement service to get a list of machines that are still active.
        /// The CheckOutInfo entity is then refreshed with the fingerprints that match the list received from the Entitlement service.
        /// </remarks>
        /// <param name="product">The product.</param>
        public static void RefreshCheckOutInfoFromEntitlements(Product product)
        {
            // Takes the SiteInfo and CheckOutInfo locks together, because automatic allocation
            // mode also rewrites site info.
            LockManager.Lock(Locks.SiteInfo | Locks.CheckOutInfo);
            try
            {
                IEnumerable<CheckOutInfo> datastoreCheckOutInfoCollection = GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.ReadObject();
                // Starts from a copy of every stored record and removes stale ones from the copy,
                // so the stored sequence can be walked while records are dropped.
                List<CheckOutInfo> newCheckOutInfoCollection = new List<CheckOutInfo>(datastoreCheckOutInfoCollection ?? Enumerable.Empty<CheckOutInfo>());

                // With no records, no site info is read, no service call is made and nothing is
                // written.
                if (datastoreCheckOutInfoCollection != null && datastoreCheckOutInfoCollection.Count() > 0)
                {
                    // get the registration info
                    RegistrationInfo registrationInfo = SiteInfoManager.ReadRegistrationInfo();

                    // get the server guid
                    ServerStatusInfo serverStatusInfo = ServerStatusInfoManager.ReadStatusInfo(product);

                    // create the client machines request
                    GetActiveClientMachinesReq clientMachinesReq = new GetActiveClientMachinesReq(registrationInfo.ClientId, registrationInfo.RegistrationName, EntitlementDomainTransformer.GetProduct(product), serverStatusInfo.ServerGuid);

                    // call the web service to get the results
                    EntitlementServiceProxy entitlementServiceProxy = EntitlementServiceProxyFactory.Create(new Uri(ServerProductInfoManager.GetEntitlementServiceAddress(product)));
                    GetActiveClientMachinesResp getActiveClientMachinesResponse = null;
                    // On success the proxy is closed and nulled; if the call or Close throws, the
                    // finally block aborts the proxy instead, and the exception propagates with
                    // nothing written.
                    try
                    {
                        getActiveClientMachinesResponse = entitlementServiceProxy.GetActiveClientMachinesForServer(clientMachinesReq);
                        entitlementServiceProxy.Close();
                        entitlementServiceProxy = null;
                    }
                    finally
                    {
                        if (entitlementServiceProxy != null)
                        {
                            entitlementServiceProxy.Abort();
                            entitlementServiceProxy = null;
                        }
                    }

                    // With no response, or any result other than Success, no record is pruned, but
                    // the unchanged collection is still written back below.
                    if (getActiveClientMachinesResponse != null && getActiveClientMachinesResponse.Result == GetActiveClientMachinesResult.Success)
                    {
                        List<LicensingSystemFingerprint> licensingFingeprintsFound = new List<LicensingSystemFingerprint>();
                        getActiveClientMachinesResponse.ClientMachines.ForEach(x =>
                        {
                            // Each reported client machine becomes a licensing fingerprint built
                            // from its six identifying fields, for comparison with the stored
                            // records.
                            licensingFingeprintsFound.Add(new LicensingSystemFingerprint(x.MachineName, x.SystemEnclosureSerialNumber, x.SystemDriveVolumeSerialNumber, x.CpuProcessorId, x.MacAddress, x.MachineSid));
                        });

                        LicenseInfoEqualityComparer licenseInfoComparer = new LicenseInfoEqualityComparer();

                        foreach (var currentCheckOutInfo in datastoreCheckOutInfoCollection)
                        {
                            // A record survives only if some reported machine's fingerprint equals
                            // it under AreFingerprintsEqual.
                            if (licensingFingeprintsFound.Exists(x =>
                                {
                                    return LicensingSystemFingerprintHelper.AreFingerprintsEqual(x, currentCheckOutInfo.SystemFingerprint);
                                }) == false)
                            {
                                newCheckOutInfoCollection.Remove(currentCheckOutInfo);

                                // In automatic allocation mode, each license the dropped record
                                // held adds one to the matching site entry's
                                // RequestedUseCountAllocation. Example: a site entry requesting 3
                                // whose license sat on one removed workstation becomes 4, and two
                                // removed workstations holding it make 5.
                                if (serverStatusInfo.LicenseAllocationMode == LicenseAllocationMode.AutomaticAllocation)
                                {
                                    // adjust the requested use count allocation for these licenses
                                    SiteInfo localSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
                                    List<LicenseInfo> siteLicenseInfoCollection = localSiteInfo.LicenseInfo.ToList();
                                    foreach (var removedCheckOutLicenseInfo in currentCheckOutInfo.LicenseInfo)
                                    {
                                        // Site entries are matched with
                                        // LicenseInfoEqualityComparer against the whole check-out
                                        // entry; a removed entry with no matching site entry
                                        // changes nothing.
                                        LicenseInfo siteLicenseInfo = siteLicenseInfoCollection.FirstOrDefault(x =>
                                        {
                                            return licenseInfoComparer.Equals(x, removedCheckOutLicenseInfo);
                                        });

                                        if (siteLicenseInfo != null)
                                        {
                                            // The site entry is replaced, not edited; every field
                                            // except the requested allocation is copied from the
                                            // old entry.
                                            LicenseInfo newSiteLicenseInfo = new LicenseInfo(
                                                siteLicenseInfo.License,
                                                siteLicenseInfo.TotalUseCount,
                                                siteLicenseInfo.AllocatedToOtherServersUseCount,
                                                siteLicenseInfo.RequestedUseCountAllocation + 1,
                                                siteLicenseInfo.Enabled,
                                                siteLicenseInfo.LicenseServiceCheckedOutFrom);

                                            siteLicenseInfoCollection.Remove(siteLicenseInfo);
                                            siteLicenseInfoCollection.Add(newSiteLicenseInfo);
                                        }
                                    }

                                    // Site info is read and written once per removed record, so
                                    // the next removed record starts from the already-increased
                                    // values.
                                    GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(
                                        new SiteInfo(localSiteInfo.RegistrationInfo, siteLicenseInfoCollection, localSiteInfo.UseInfo));
                                }
                            }
                        }
                    }

                    // Written even when the service call did not succeed.
                    GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>.WriteObject(newCheckOutInfoCollection);
                }
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo | Locks.CheckOutInfo);
            }
        }

        /// <summary>
        /// For each product, opens a proxy at that product's entitlement address and sends one
        /// deauthorization request for this system under the site registration, with Guid.Empty as
        /// the server guid. Callers in this class still hold the CheckOutInfo lock during these
        /// network calls.
        /// </summary>
        private static void DeauthorizeClientLicenseService(IEnumerable<Product> productCollection, LicensingSystemFingerprint systemFingerprint)
        {
            EntitlementServiceProxy entitlementServiceProxy = null;
            try
            {
                // Site info is read for the registration client id and name sent with each
                // request.
                SiteInfo localSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

                string serviceName = null;
                string serviceDisplayName = null;

                // The service name and display name come from the hosting service constants when
                // these are available, and from SystemFingerprintHelper otherwise.
                PelraRo.HostingFramework.LinkedSource.ServiceConstants serviceConstants = ServiceUtils.GetServiceConstants();
                if (serviceConstants != null)
                {
                    serviceName = serviceConstants.Name;
                    serviceDisplayName = serviceConstants.DisplayName;
                }
                else
                {
                    serviceName = SystemFingerprintHelper.GetServiceName();
                    serviceDisplayName = SystemFingerprintHelper.GetServiceDisplayName();
                }

                // The entitlement fingerprint copies the six machine fields of the licensing
                // fingerprint and adds the service names.
                SystemFingerprint entitlementSystemFingerprint = new SystemFingerprint(systemFingerprint.MachineName,
                                                                                       systemFingerprint.SystemEnclosureSerialNumber,
                                                                                       systemFingerprint.SystemDriveVolumeSerialNumber,
                                                                                       systemFingerprint.CpuProcessorId,
                                                                                       systemFingerprint.MacAddress,
                                                                                       systemFingerprint.MachineSid,
                                                                                       serviceName,
                                                                                       serviceDisplayName);

                // Proxies are created and closed one at a time. If a request throws, the finally
                // block aborts only the proxy then open, and the products later in the sequence
                // are not deauthorized.
                foreach (var product in productCollection)
                {
                    entitlementServiceProxy = EntitlementServiceProxyFactory.Create(new Uri(ServerProductInfoManager.GetEntitlementServiceAddress(product)));
                    PelraRo.Entitlement.Interfaces.Product entitlementServiceProduct = EntitlementDomainTransformer.GetProduct(product);

                    DeauthorizeServerReq req = new DeauthorizeServerReq(localSiteInfo.RegistrationInfo.ClientId,
                                                                        localSiteInfo.RegistrationInfo.RegistrationName,
                                                                        entitlementServiceProduct,
                                                                        Guid.Empty,
                                                                        entitlementSystemFingerprint);
                    entitlementServiceProxy.DeauthorizeMultipleServers(new List<DeauthorizeServerReq> { req });
                    entitlementServiceProxy.Close();
                    entitlementServiceProxy = null;
                }
            }
            finally
            {
                if (entitlementServiceProxy != null)
                {
                    entitlementServiceProxy.Abort();
                    entitlementServiceProxy = null;
                }
            }
        }
    }
}
