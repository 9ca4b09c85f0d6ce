/*
 * Keeps the persisted site record (registration, the held licenses and the active client uses) and
 * hands out, renews, releases and expires those uses. Each mutating method takes the SiteInfo
 * lock, reads the whole record through the generic data store, builds new lists and writes a fresh
 * SiteInfo back, so every change replaces the record as a whole. Granting, renewing or
 * relinquishing uses starts or stops one background thread. Every four minutes that thread drops
 * uses whose last renewal is older than the expiration threshold, and it ends itself when none
 * remain. When held licenses record the service they were checked out from, the code runs in
 * client mode and syncs its lists with those services through proxies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using Sage.ServiceModel;
using License = PelraRo.Licensing.Interfaces.License;
using EventLogEntry = PelraRo.Licensing.Interfaces.EventLogEntry;


namespace PelraRo.Licensing.ServiceLibrary.Internal
{
   /// <summary>
   /// All members are static. The only mutable in-memory state is the monitor thread, its stop
   /// event and the lock object that guards them; all licensing data lives in the data store.
   /// </summary>
   sealed class SiteInfoManager
   {
      static readonly int _monitorThreadIntervalInMinutes = 4;  // Four minute intervals is used because the use expiration threshold is seven minutes
					                                                    // and four minutes is evenly informed
      static readonly int _expirationThresholdInMinutes = 7; // seven minutes is used as the default because the MonitorInterval is four
                                                                        // minutes. anything less than two times the monitor interval may cause
                                                                        // frequent disconnects from the license server.
      static readonly object _syncRoot;
      /// <summary>
      /// Signalled to end the monitor loop. It is reset before each new thread starts and set by
      /// shutdown.
      /// </summary>
      static readonly ManualResetEvent _stopMonitorThread;
      /// <summary>
      /// Null whenever no monitor thread runs. It is set on start and cleared either by shutdown or
      /// by the thread itself when no uses remain, so the next grant or renewal can start a fresh
      /// thread.
      /// </summary>
      static Thread _useInfoMonitorThread;
      
      // static ctor
      static SiteInfoManager()
      {
         // _syncRoot serializes starting and stopping the monitor thread as well as each expiry
         // pass in CheckForExpiredUses.
         _syncRoot = new Object();
         _stopMonitorThread = new ManualResetEvent(false);
         // The optional environment setting can lengthen the expiry threshold but never shorten
         // it, because Math.Max keeps the larger value: "5" leaves 7 minutes and "12" gives 12. A
         // value Convert.ToInt32 cannot parse throws inside this static constructor, so the type
         // fails to initialize.
         string expirationThresholdInMinutes = Environment.GetEnvironmentVariable("PELRARO_LICENSING_EXPIRATION_THRESHOLD");

         if(!string.IsNullOrEmpty(expirationThresholdInMinutes))
            _expirationThresholdInMinutes = Math.Max(_expirationThresholdInMinutes, Convert.ToInt32(expirationThresholdInMinutes));
         
         // Logs the effective threshold once, when the type is first used.
         VerboseTrace.WriteLine(null, "_expirationThresholdInMinutes set to {1}", typeof(SiteInfoManager).FullName, _expirationThresholdInMinutes);
      }

      // methods
      public static RegistrationInfo ReadRegistrationInfo()
      {
         // Each read method loads the whole SiteInfo from the store and returns one part of it.
         // None of the read methods takes the SiteInfo lock.
         return GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject().RegistrationInfo;
      }

      public static SiteInfo ReadSiteInfo()
      {
         return GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
      }

      /// <summary>
      /// IsClientMode and CanPerformCheckInAndOut both build on this list.
      /// </summary>
      public static IEnumerable<LicenseInfo> ReadLicenseInfo()
      {
         return GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject().LicenseInfo;
      }

      public static IEnumerable<UseInfo> ReadUseInfo()
      {
         return GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject().UseInfo;
      }

      /// <summary>
      /// Replaces only the registration part and carries the license and use lists over from the
      /// stored record. The read and the write sit inside the lock so a concurrent change made
      /// between them is not overwritten.
      /// </summary>
      public static void Update(RegistrationInfo registrationInfo)
      {
         ArgumentValidator.ValidateNonNullReference(registrationInfo, "registrationInfo", String.Format("{0}.Update()", typeof(SiteInfoManager).Name));

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(registrationInfo, storedSiteInfo.LicenseInfo, storedSiteInfo.UseInfo));
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Replaces the whole license list with the given one while keeping registration and uses; an
      /// empty sequence clears the held licenses. It then stamps the last-update time of each
      /// distinct product in the new list.
      /// </summary>
      public static void Update(IEnumerable<LicenseInfo> licenseInfo)
      {
         ArgumentValidator.ValidateNonNullReference(licenseInfo, "licenseInfo", String.Format("{0}.Update()", typeof(SiteInfoManager).Name));

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

            // The timestamp is taken before the write, so every product stamped below gets the
            // same instant, the moment the update began.
            DateTime updateStart = DateTime.UtcNow;
            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, licenseInfo, storedSiteInfo.UseInfo));

            // licenseInfo is enumerated a second time here. ProductEqualityComparer decides which
            // products are the same, so three licenses covering two products yield two stamps.
            IEnumerable<Product> distinctProductsOnEveryLicense = licenseInfo.Select(x => x.License.Product).Distinct(new ProductEqualityComparer());
            foreach (Product product in distinctProductsOnEveryLicense)
            {
               ServerStatusInfoManager.UpdateLastUpdate(product, updateStart);
            }
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Drops every held license whose product matches and keeps registration and uses. Active
      /// uses of that product stay in the use list, and a product with no held licenses leaves the
      /// list unchanged apart from being rewritten.
      /// </summary>
      public static void ClearLicenseInfo(Product product)
      {
         ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ClearLicenseInfo()", typeof(SiteInfoManager).Name));

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

            ProductEqualityComparer productComparer = new ProductEqualityComparer();
            IEnumerable<LicenseInfo> updatedLicenseInfos = storedSiteInfo.LicenseInfo.Where(x => !productComparer.Equals(x.License.Product, product));
            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, updatedLicenseInfos, storedSiteInfo.UseInfo));
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Sets the Enabled flag of the held license whose DomainIdentity matches and keeps its
      /// counts and source. An unknown license rewrites the list unchanged, and SingleOrDefault
      /// throws if two held licenses share that identity.
      /// </summary>
      public static void Update(License license, bool enabled)
      {
         ArgumentValidator.ValidateNonNullReference(license, "license", String.Format("{0}.Update()", typeof(SiteInfoManager).Name));

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
            // Copied to a list so the matching entry can be replaced by index.
            List<LicenseInfo> licenseInfoList = storedSiteInfo.LicenseInfo.ToList();

            string licenseDomainIdentity = license.DomainIdentity;
            LicenseInfo licenseInfo = licenseInfoList.SingleOrDefault(x => x.License.DomainIdentity == licenseDomainIdentity);

            // The new entry takes the old one's index, so list order is kept.
            if(licenseInfo != null)
               licenseInfoList[licenseInfoList.IndexOf(licenseInfo)] = new LicenseInfo(licenseInfo.License, 
                                                                                       licenseInfo.TotalUseCount,
                                                                                       licenseInfo.AllocatedToOtherServersUseCount,
                                                                                       licenseInfo.RequestedUseCountAllocation,
                                                                                       enabled,
                                                                                       licenseInfo.LicenseServiceCheckedOutFrom);

            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, licenseInfoList, storedSiteInfo.UseInfo));
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Returns one token per requested license, in request order. First the unknown, disabled and
      /// expired checks run in turn; then a use this request context already holds is renewed; then
      /// the use-count limit applies to whatever is left. A request that passes everything gets a
      /// new Authorized use. Only granted or renewed uses are stored, and any such write starts the
      /// monitor thread.
      /// </summary>
      public static IEnumerable<LicenseUseToken> RequestUses(ClientRequestContext clientRequestContext, IEnumerable<License> requestedLicenses)
      {
         ArgumentValidator.ValidateNonNullReference(clientRequestContext, "clientRequestContext", String.Format("{0}.RequestUses()", typeof(SiteInfoManager).Name));
         ArgumentValidator.ValidateNonNullReference(requestedLicenses, "requestedLicenses", String.Format("{0}.RequestUses()", typeof(SiteInfoManager).Name));

         // The profile data processing needs to be asynchronous so that we can be performant.
         AppendProfileDataArgs profileDataArgs = new AppendProfileDataArgs { ClientRequestContext = clientRequestContext, RequestedLicenses = requestedLicenses.ToList() };
         // requestedLicenses was turned into a list above, so the pool thread gets its own fixed
         // list rather than enumerating the caller's sequence later.
         ThreadPool.QueueUserWorkItem(ServerProfileDataManager.DoAppendProfileData, profileDataArgs);

         // From here on the method uses the object returned by Clone(true). Its ToString() value
         // is the request id that ties stored uses to this client context.
         clientRequestContext = clientRequestContext.Clone(true);

         List<LicenseUseToken> results = new List<LicenseUseToken>();
         // An empty request skips the lock and the store entirely and returns an empty list,
         // although profile data has already been queued.
         if(requestedLicenses.Count() > 0)
         {
            LockManager.Lock(Locks.SiteInfo);
            // Client mode is decided once, before any refresh, and holds for the whole loop.
            bool isClientMode = IsClientMode();
            // The local service address, which is the granting service on each token unless client
            // mode replaces it below.
            Uri licenseServicUri = ServiceUtils.GetLocalAddressUri();
            string requestId = clientRequestContext.ToString();

            LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
            try
            {
               SiteInfo storedSiteInfo;
                
               // In client mode each distinct source service of the held licenses is probed by
               // creating a proxy. Only services that answer without an endpoint, communication or
               // timeout failure are refreshed, and entries from unreachable services are left as
               // they are.
               if (isClientMode)
               {
                  UriComparer uriComparer = new UriComparer();
                  IEnumerable<Uri> distinctGrantingLicenseServices = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject().LicenseInfo.Select(x => x.LicenseServiceCheckedOutFrom).Distinct(uriComparer);
                  List<Uri> availableGrantingLicenseServices = new List<Uri>();
                  if (distinctGrantingLicenseServices != null)
                  {
                     foreach (Uri grantingLicenseService in distinctGrantingLicenseServices)
                     {
                        try
                        {
                           LicenseServiceProxyFactory.Create(grantingLicenseService);
                           availableGrantingLicenseServices.Add(grantingLicenseService);
                        }
                        catch (System.ServiceModel.EndpointNotFoundException)
                        {
                        }
                        catch (CommunicationFailureException)
                        {
                        }
                        catch (TimeoutException)
                        {
                        }
                     }
                  }

                  if(availableGrantingLicenseServices.Count > 0)
                     RefreshCheckedOutLicensesFromNetworkService(availableGrantingLicenseServices);
               }
               // Read again after the refresh so the checks below see the synced license and use
               // lists.
               storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
               
               IEnumerable<LicenseInfo> storedLicenseInfos = storedSiteInfo.LicenseInfo;
               // storedUseInfos is a working copy. Renewed uses are removed from it and re-added
               // with a new timestamp through updatedUseInfos, and the two lists are merged at the
               // end.
               List<UseInfo> storedUseInfos = new List<UseInfo>(storedSiteInfo.UseInfo);
               List<UseInfo> updatedUseInfos = new List<UseInfo>();

               VerboseTrace.WriteLine(null, "{1} recorded active use(s) found", typeof(SiteInfoManager).FullName, storedUseInfos.Count);
               foreach(License requestedLicense in requestedLicenses)
               {
                  VerboseTrace.WriteLine(null, "use requested for {1}", typeof(SiteInfoManager).FullName, requestedLicense.DomainIdentity);
                  LicenseUseToken licenseUse = null;

                  // Lookup uses LicenseEqualityComparer, and SingleOrDefault throws if two held
                  // licenses compare equal. The three status checks below each run only while
                  // licenseUse is still null, so the first failing check fixes the status.
                  LicenseInfo storedLicenseInfo = storedLicenseInfos.SingleOrDefault(x => licenseComparer.Equals(x.License, requestedLicense));
                  if(storedLicenseInfo == null)
                     licenseUse = LicenseUseToken.CreateNewUse(requestedLicense, AuthorizationStatus.UnknownLicense, null);

                  if(licenseUse == null && !storedLicenseInfo.Enabled)
                     licenseUse = LicenseUseToken.CreateNewUse(requestedLicense, AuthorizationStatus.LicenseNotEnabled, null);

                  // Only expiring licenses are date-checked, and the comparison is in UTC, so an
                  // ExpirationDate one second before now yields LicenseExpired.
                  if(licenseUse == null && storedLicenseInfo.License.IsExpiringLicense && storedLicenseInfo.License.ExpirationDate < DateTime.UtcNow)
                     licenseUse = LicenseUseToken.CreateNewUse(requestedLicense, AuthorizationStatus.LicenseExpired, null);

                  // The granting service defaults to this service. In client mode it becomes the
                  // source of the first held license equal to the request.
                  Uri grantingLicenseService = licenseServicUri;
                  if(isClientMode)
                  {
                     LicenseInfo clientFacingLicenseInfo = storedLicenseInfos.FirstOrDefault(x => licenseComparer.Equals(x.License, requestedLicense));
                     if(clientFacingLicenseInfo != null)
                        grantingLicenseService = clientFacingLicenseInfo.LicenseServiceCheckedOutFrom;
                  }

                  // A use counts as pre-existing only when both the license and the request
                  // context string match. The same license under a different context is treated as
                  // a new use and is subject to the count limit below.
                  UseInfo useInfo = storedUseInfos.SingleOrDefault(x => licenseComparer.Equals(x.License, requestedLicense) && x.ClientRequestContext.ToString() == requestId);
                  if(useInfo != null)
                  {
                     if(isClientMode)
                        grantingLicenseService = useInfo.LicenseServiceCheckedOutFrom;

                     VerboseTrace.WriteLine(null, "renewing pre-existing use to {1} as {2}", typeof(SiteInfoManager).FullName, useInfo.License.DomainIdentity, useInfo.RequestId);
                     // The renewal keeps the old RequestId and the use's recorded source and sets
                     // licenseUse regardless of the checks above. Because licenseUse is now set,
                     // the count-limit and new-grant steps below are skipped.
                     licenseUse = LicenseUseToken.CreateRenewedUse(useInfo.RequestId, storedLicenseInfo.License, AuthorizationStatus.Authorized, grantingLicenseService);
                     updatedUseInfos.Add(new UseInfo(requestedLicense, clientRequestContext, licenseUse.RequestId, DateTime.UtcNow, useInfo.LicenseServiceCheckedOutFrom));
                     // Removing the old record from the working copy keeps the merged list from
                     // holding both it and the renewed record.
                     storedUseInfos.Remove(useInfo);
                  }

                  // The limit counts distinct client contexts, not individual uses. With a total
                  // of 3 and contexts A, B and C already holding this license, a request from D
                  // gets NoUsesAvailable, while a further request from A is allowed because A is
                  // already counted.
                  if(licenseUse == null && storedLicenseInfo.License.IsUseCountedLicense)
                  {
                     string matchingLicenseDomainIdentity = storedLicenseInfo.License.DomainIdentity;
                     IEnumerable<ClientRequestContext> distinctUseContexts = storedUseInfos.Where(x => x.License.DomainIdentity == matchingLicenseDomainIdentity).Select(x => x.ClientRequestContext).Distinct(new ClientRequestContextEqualityComparer());

                     VerboseTrace.WriteLine(null, "{1} distinct use(s) of {2} are currently granted", typeof(SiteInfoManager).FullName, distinctUseContexts.Count(), matchingLicenseDomainIdentity);
                     if(!distinctUseContexts.Contains(clientRequestContext, new ClientRequestContextEqualityComparer()) &&
                         distinctUseContexts.Count() >= GetTotalServerUseCountForLicense(storedLicenseInfo.License))
                        licenseUse = LicenseUseToken.CreateNewUse(requestedLicense, AuthorizationStatus.NoUsesAvailable, grantingLicenseService);
                  }

                  // Reached only when no earlier step set a token. The new use records a source
                  // only in client mode and null otherwise.
                  if(licenseUse == null)
                  {
                     licenseUse = LicenseUseToken.CreateNewUse(requestedLicense, AuthorizationStatus.Authorized, grantingLicenseService);
                     updatedUseInfos.Add(new UseInfo(requestedLicense, clientRequestContext, licenseUse.RequestId, DateTime.UtcNow, isClientMode ? grantingLicenseService : null));
                     VerboseTrace.WriteLine(null, "granting new use to {1} as {2}", typeof(SiteInfoManager).FullName, requestedLicense.DomainIdentity, licenseUse.RequestId);
                  }

                  VerboseTrace.WriteLine(null, "result for request for {1} is '{2}'", typeof(SiteInfoManager).FullName, requestedLicense.DomainIdentity, licenseUse.AuthorizationStatus);
                  results.Add(licenseUse);
               }
               VerboseTrace.WriteLine(null, "granting {1} of {2} requested use(s)", typeof(SiteInfoManager).FullName, updatedUseInfos.Count, requestedLicenses.Count());

               List<UseInfo> mergedUseInfoCollection = new List<UseInfo>();
               // The store is written only when something was granted or renewed. A batch in which
               // every request failed leaves the record and the monitor thread untouched.
               if(updatedUseInfos.Count > 0)
               {
                  mergedUseInfoCollection.AddRange(storedUseInfos);
                  mergedUseInfoCollection.AddRange(updatedUseInfos);

                  GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, storedSiteInfo.LicenseInfo, mergedUseInfoCollection));
                  VerboseTrace.WriteLine(null, "{1} total use(s) now currently active", typeof(SiteInfoManager).FullName, mergedUseInfoCollection.Count);

                  // Always true here, because the merged list contains at least the updated uses,
                  // so this path only ever starts the monitor.
                  bool startup = mergedUseInfoCollection.Count() > 0;
                  ManageUseInfoMonitorThread(startup);
               }
            }
            finally
            {
               LockManager.Unlock(Locks.SiteInfo);
            }
         }

         return results;
      }

      /// <summary>
      /// Moves LastRenewal to now for each stored use whose RequestId matches a token, keeping its
      /// license, context and source. Tokens with no stored match are ignored, and a use left
      /// unrenewed past the threshold is removed by the monitor.
      /// </summary>
      public static void RenewUses(IEnumerable<LicenseUseToken> licenseUses)
      {
         ArgumentValidator.ValidateNonNullReference(licenseUses, "licenseUses", String.Format("{0}.RenewUses()", typeof(SiteInfoManager).Name));

         if(licenseUses.Count() > 0)
         {
            LockManager.Lock(Locks.SiteInfo);
            try
            {
               SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

               List<UseInfo> existingActiveUseInfos = new List<UseInfo>(storedSiteInfo.UseInfo);
               List<UseInfo> updatedUseInfos = new List<UseInfo>();

               VerboseTrace.WriteLine(null, "{1} recorded active use(s) found", typeof(SiteInfoManager).FullName, existingActiveUseInfos.Count);
               foreach(LicenseUseToken licenseUse in licenseUses)
               {
                  // SingleOrDefault throws if two stored uses share a RequestId. A matched use
                  // leaves the working list, so a token repeated in the same call finds nothing
                  // the second time.
                  UseInfo matchingUse = existingActiveUseInfos.SingleOrDefault(x => x.RequestId == licenseUse.RequestId);
                  if(matchingUse != null)
                  {
                     VerboseTrace.WriteLine(null, "renewing use {1} of {2}", typeof(SiteInfoManager).FullName, matchingUse.RequestId, matchingUse.License.DomainIdentity);
                     updatedUseInfos.Add(new UseInfo(matchingUse.License, matchingUse.ClientRequestContext, matchingUse.RequestId, DateTime.UtcNow, matchingUse.LicenseServiceCheckedOutFrom));
                     existingActiveUseInfos.Remove(matchingUse);
                  }
               }

               if(updatedUseInfos.Count > 0)
               {
                  VerboseTrace.WriteLine(null, "renewing {1} use(s)", typeof(SiteInfoManager).FullName, updatedUseInfos.Count);
                  List<UseInfo> mergedUseInfoCollection = new List<UseInfo>(existingActiveUseInfos);
                  mergedUseInfoCollection.AddRange(updatedUseInfos);

                  GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, storedSiteInfo.LicenseInfo, mergedUseInfoCollection));
                  VerboseTrace.WriteLine(null, "{1} total use(s) now currently active", typeof(SiteInfoManager).FullName, mergedUseInfoCollection.Count);

                  // Always true here, since updatedUseInfos is non-empty.
                  bool startup = mergedUseInfoCollection.Count() > 0;
                  ManageUseInfoMonitorThread(startup);
               }
            }
            finally
            {
               LockManager.Unlock(Locks.SiteInfo);
            }
         }
      }

      /// <summary>
      /// Removes the stored uses named by the tokens. For uses whose licenses a client had checked
      /// out, it also adjusts the allocation and clears the check-out record. Tokens with no stored
      /// use are ignored, and nothing is written when none match.
      /// </summary>
      public static void RelinquishUses(IEnumerable<LicenseUseToken> licenseUses)
      {
         ArgumentValidator.ValidateNonNullReference(licenseUses, "licenseUses", String.Format("{0}.RelinquishUses()", typeof(SiteInfoManager).Name));

         if(licenseUses.Count() > 0)
         {
            LockManager.Lock(Locks.SiteInfo);
            try
            {
               SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

               IEnumerable<UseInfo> existingActiveUseInfos = new List<UseInfo>(storedSiteInfo.UseInfo);
               List<UseInfo> relinquishedUses = new List<UseInfo>();

               VerboseTrace.WriteLine(null, "{1} recorded active use(s) found", typeof(SiteInfoManager).FullName, existingActiveUseInfos.Count());
               foreach (LicenseUseToken licenseUse in licenseUses)
               {
                  UseInfo matchingUse = existingActiveUseInfos.SingleOrDefault(x => x.RequestId == licenseUse.RequestId);
                  if (matchingUse != null)
                  {
                     VerboseTrace.WriteLine(null, "relinquishing use {1} of {2}", typeof(SiteInfoManager).FullName, matchingUse.RequestId, matchingUse.License.DomainIdentity);
                     relinquishedUses.Add(matchingUse);
                  }
               }

               List<UseInfo> updatedUseInfo = new List<UseInfo>(existingActiveUseInfos);
               List<LicenseInfo> updatedLicenseInfo = new List<LicenseInfo>(storedSiteInfo.LicenseInfo);
               if (relinquishedUses.Count > 0)
               {
                  VerboseTrace.WriteLine(null, "relinquishing {1} use(s)", typeof(SiteInfoManager).FullName, relinquishedUses.Count);
                  relinquishedUses.ForEach(ui => updatedUseInfo.Remove(ui));

                  // Relinquished uses are grouped first by client context and then by product, so
                  // each client's licenses for one product are handled and cleared together.
                  IEnumerable<CheckOutInfo> allCheckedOutLicenses = CheckOutInfoManager.ReadCheckOutInfo();
                  if (allCheckedOutLicenses != null && allCheckedOutLicenses.Count() > 0)
                  {
                     List<CheckOutInfo> readCheckOutInfoList = allCheckedOutLicenses.ToList();
                     ClientRequestContextEqualityComparer requestContextComparer = new ClientRequestContextEqualityComparer();
                     LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
                     ProductEqualityComparer productComparer = new ProductEqualityComparer();             

                     foreach (ClientRequestContext clientRequestContext in relinquishedUses.Select(x => x.ClientRequestContext).Distinct(requestContextComparer))
                     {
                        IEnumerable<UseInfo> allUsesForClientContext = relinquishedUses.Where(x => requestContextComparer.Equals(x.ClientRequestContext, clientRequestContext));
                        if (allUsesForClientContext != null)
                        {
                           // Every use in the group shares this context under the comparer, so the
                           // first one's system fingerprint identifies the client's check-out
                           // record.
                           LicensingSystemFingerprint currentSystemFingerprint = allUsesForClientContext.First().ClientRequestContext.SystemFingerprint;
                           foreach (Product product in allUsesForClientContext.Select(x => x.License.Product).Distinct(productComparer))
                           {
                              IEnumerable<UseInfo> allUsesForProduct = allUsesForClientContext.Where(x => productComparer.Equals(x.License.Product, product));
                              if (allUsesForProduct != null)
                              {
                                 List<License> licensesToRemove = new List<License>();
                                 allUsesForProduct.ForEach(x => {
                                    licensesToRemove.Add(x.License);
                                    // Only licenses that the client's check-out record actually
                                    // lists adjust the allocation below.
                                    CheckOutInfo matchingCheckOutInfo = CheckOutInfoManager.FindMatchingCheckOutInfo(readCheckOutInfoList, currentSystemFingerprint);
                                    if (matchingCheckOutInfo != null && matchingCheckOutInfo.LicenseInfo.FirstOrDefault(y => licenseComparer.Equals(y.License, x.License)) != null)
                                    {
                                       LicenseInfo keyLicenseInfo = updatedLicenseInfo.FirstOrDefault(y => licenseComparer.Equals(x.License, y.License));
                                       // In Relative allocation mode each relinquished checked-out
                                       // use raises RequestedUseCountAllocation by one. The entry
                                       // is looked up afresh each time, so two such uses of a
                                       // license at 4 leave it at 6, and the updated entry ends up
                                       // at the end of the list.
                                       if (keyLicenseInfo != null && ServerStatusInfoManager.ReadStatusInfo(product).LicenseAllocationMode == LicenseAllocationMode.Relative)
                                       {
                                          LicenseInfo updatedKeyLicenseInfo = new LicenseInfo(keyLicenseInfo.License,
                                                                                              keyLicenseInfo.TotalUseCount,
                                                                                              keyLicenseInfo.AllocatedToOtherServersUseCount,
                                                                                              keyLicenseInfo.RequestedUseCountAllocation + 1,
                                                                                              keyLicenseInfo.Enabled,
                                                                                              keyLicenseInfo.LicenseServiceCheckedOutFrom);

                                          updatedLicenseInfo.Remove(keyLicenseInfo);
                                          updatedLicenseInfo.Add(updatedKeyLicenseInfo);
                                       }
                                    }
                                 });
                                 // Called for every product group, whether or not any of its
                                 // licenses appeared in the check-out record.
                                 CheckOutInfoManager.ClearLicenseInfo(licensesToRemove, currentSystemFingerprint);
                              }
                           }
                        }
                     }
                  }

                  // The license and use lists are written together in one record, so the
                  // allocation change and the use removal land at once.
                  GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, updatedLicenseInfo, updatedUseInfo));
                  VerboseTrace.WriteLine(null, "{1} total use(s) now currently active", typeof(SiteInfoManager).FullName, updatedUseInfo.Count);

                  // Stops the monitor when this call removed the last active use; otherwise it
                  // makes sure the monitor is running.
                  bool startup = updatedUseInfo.Count() > 0;
                  ManageUseInfoMonitorThread(startup);
               }
            }
            finally
            {
               LockManager.Unlock(Locks.SiteInfo);
            }
         }
      }

      /// <summary>
      /// Returns one entry per distinct client context holding any use of the product. Expired uses
      /// are purged first so that stale clients are not listed.
      /// </summary>
      public static IEnumerable<GrantedUserContext> GetGrantedUserContexts(Product product)
      {
         ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.GetGrantedUserContexts()", typeof(SiteInfoManager).Name));

         IEnumerable<GrantedUserContext> grantedUseContexts = null;

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            int unused;
            CheckForExpiredUses(out unused); // make sure no users are included that have a use that's actually expired
            SiteInfo storedSiteInfo = ReadSiteInfo();

            ProductEqualityComparer productComparer = new ProductEqualityComparer();
            // ToList runs the query before the lock is released, rather than later when the caller
            // enumerates the result.
            grantedUseContexts = storedSiteInfo.UseInfo.Where(x => productComparer.Equals(x.License.Product, product)).Select(x => x.ClientRequestContext).Distinct(new ClientRequestContextEqualityComparer()).Select(x => new GrantedUserContext(x.UserName, x.MachineName, x.SessionId)).ToList();
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }

         return grantedUseContexts;
      }

      /// <summary>
      /// Sets RequestedUseCountAllocation to 0 for every held license of the product, keeping all
      /// other fields, and leaves other products' licenses as they are. The result goes through
      /// Update, which also stamps the product's last-update time.
      /// </summary>
      public static void ClearRequestedUseCountAllocations(Product product)
      {
         ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ClearRequestedUseCountAllocations()", typeof(SiteInfoManager).Name));

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            IEnumerable<LicenseInfo> storedLicenseInfo = ReadSiteInfo().LicenseInfo;

            ProductEqualityComparer productComparer = new ProductEqualityComparer();
            IEnumerable<LicenseInfo> otherProductLicenseInfos = storedLicenseInfo.Where(x => !productComparer.Equals(x.License.Product, product));

            // The product's reset entries come first and other products' entries follow. Union
            // with LicenseInfoEqualityComparer drops any entry that equals one already taken.
            IEnumerable<LicenseInfo> updatedLicenseInfo = storedLicenseInfo.Where(x => productComparer.Equals(x.License.Product, product)).Select(x => new LicenseInfo(x.License, 
                                                                                                                                              x.TotalUseCount, 
                                                                                                                                              x.AllocatedToOtherServersUseCount, 
                                                                                                                                              0, 
                                                                                                                                              x.Enabled,
                                                                                                                                              x.LicenseServiceCheckedOutFrom)).Union(otherProductLicenseInfos, new LicenseInfoEqualityComparer());

            // Update re-reads the store, keeps its registration and use lists, and writes this
            // sequence as the new license list.
            Update(updatedLicenseInfo);
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Applies requested allocations by DomainIdentity. Each held license with a matching request
      /// gets the request's License, its UseCount as the requested allocation and Enabled set to
      /// true, while total count, other-server count and source are kept. Requests naming no held
      /// license are dropped.
      /// </summary>
      public static void UpdateRequestedUseCountAllocations(Product product, IEnumerable<RequestedUseCountAllocation> requests)
      {
         ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.UpdateRequestedUseCountAllocations()", typeof(SiteInfoManager).Name));
         ArgumentValidator.ValidateNonNullReference(requests, "requests", String.Format("{0}.UpdateRequestedUseCountAllocations()", typeof(SiteInfoManager).Name));

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            IEnumerable<LicenseInfo> storedLicenseInfo = ReadSiteInfo().LicenseInfo;

            Dictionary<string, RequestedUseCountAllocation> requestsByDomainIdentity = new Dictionary<string, RequestedUseCountAllocation>();
            // Dictionary.Add throws ArgumentException if two requests share a DomainIdentity, so
            // duplicates fail before the store is written.
            requests.ForEach(request => requestsByDomainIdentity.Add(request.License.DomainIdentity, request));

            List<LicenseInfo> updatedLicenseInfo = new List<LicenseInfo>();
            foreach (LicenseInfo licenseInfo in storedLicenseInfo)
            {
               if (!requestsByDomainIdentity.ContainsKey(licenseInfo.DomainIdentity))
                  updatedLicenseInfo.Add(licenseInfo);
               else
               {
                  RequestedUseCountAllocation request = requestsByDomainIdentity[licenseInfo.DomainIdentity];
                  updatedLicenseInfo.Add(new LicenseInfo(request.License,
                                                         licenseInfo.TotalUseCount,
                                                         licenseInfo.AllocatedToOtherServersUseCount,
                                                         request.UseCount, 
                                                         true,
                                                         licenseInfo.LicenseServiceCheckedOutFrom));
               }
            }

            Update(updatedLicenseInfo);
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// true makes sure the monitor runs and false stops it and waits for it. Both do nothing when
      /// the thread is already in that state.
      /// </summary>
      static void ManageUseInfoMonitorThread(bool startup)
      {
         if(startup)
            StartupUseInfoMonitoring();
         else
            ShutdownUseInfoMonitorThread();
      }

      static void StartupUseInfoMonitoring()
      {
         lock(_syncRoot)
         {
            if(_useInfoMonitorThread == null)
            {
               VerboseTrace.WriteLine(null, "starting thread", typeof(SiteInfoManager).FullName);

               // The event is cleared before the thread starts. If it were still set from an
               // earlier shutdown, WaitOne would return at once and the new thread would exit on
               // its first check.
               _stopMonitorThread.Reset();
               
               _useInfoMonitorThread = new Thread(UseInfoMonitorThread);
               // A background thread does not keep the process alive at exit.
               _useInfoMonitorThread.IsBackground = true;
               _useInfoMonitorThread.Name = "UseInfoMonitorThread";
               _useInfoMonitorThread.Start();

               VerboseTrace.WriteLine(null, "'starting thread' completed", typeof(SiteInfoManager).FullName);
            }
         }
      }

      static void ShutdownUseInfoMonitorThread()
      {
         lock(_syncRoot)
         {
            if(_useInfoMonitorThread != null)
            {
               VerboseTrace.WriteLine(null, "stopping thread", typeof(SiteInfoManager).FullName);

               // Set wakes the thread out of its wait, and Join blocks until any pass in progress
               // finishes and the loop exits.
               _stopMonitorThread.Set();
               _useInfoMonitorThread.Join();
               // Clearing the field after Join lets a later start create a new thread.
               _useInfoMonitorThread = null;

               VerboseTrace.WriteLine(null, "'stopping thread' completed", typeof(SiteInfoManager).FullName);
            }
         }
      }

      /// <summary>
      /// WaitOne returns false on each four-minute timeout, which runs a pass, and true once
      /// shutdown sets the event, which ends the loop. With the default 7-minute threshold, a use
      /// last renewed at 10:00 survives the 10:04 pass (cutoff 9:57) and is removed at 10:08
      /// (cutoff 10:01), unless its client's check-out record lists its license.
      /// </summary>
      static void UseInfoMonitorThread()
      {
         VerboseTrace.WriteLine(null, "thread started", typeof(SiteInfoManager).FullName);

         while(!_stopMonitorThread.WaitOne(new TimeSpan(0, _monitorThreadIntervalInMinutes, 0)))
         {
            VerboseTrace.WriteLine(null, "timeout received, renewing active uses", typeof(SiteInfoManager).FullName);
            LockManager.Lock(Locks.SiteInfo);

            try
            {
               int activeUseCount;
               CheckForExpiredUses(out activeUseCount);

               // With no uses left, the thread clears its own field and breaks out of the loop.
               // The finally block still releases the lock, and the next grant starts a new
               // thread.
               if(activeUseCount == 0)
               {
                  VerboseTrace.WriteLine(null, "no remaining active use(s), monitor thread self-terminating", typeof(SiteInfoManager).FullName);
                  _useInfoMonitorThread = null;
                  break;
               }
            }
            finally
            {
               LockManager.Unlock(Locks.SiteInfo);
            }
         }

         VerboseTrace.WriteLine(null, "thread stopped", typeof(SiteInfoManager).FullName);
      }

      /// <summary>
      /// Removes stored uses whose last renewal is older than now minus the threshold, then reports
      /// how many uses remain. An expired use is kept when the check-out record found for its
      /// client's system fingerprint lists its license.
      /// </summary>
      static void CheckForExpiredUses(out int activeUseCount)
      {
         VerboseTrace.WriteLine(null, "invoked");
         // The cutoff is in UTC. With 7 minutes and a current time of 10:00, a use last renewed
         // before 9:53 is expired, while one renewed exactly at 9:53 is not, because the
         // comparison is strict.
         DateTime expiredDateTime = DateTime.UtcNow.Subtract(new TimeSpan(0, _expirationThresholdInMinutes, 0));
         lock(_syncRoot)
         {
            SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
            List<UseInfo> readUseInfo = new List<UseInfo>(storedSiteInfo.UseInfo);
            List<UseInfo> expiredUses = readUseInfo.Where(x => expiredDateTime.CompareTo(x.LastRenewal) > 0).ToList();
            // Starts as a copy of the expired list. Entries backed by a matching check-out are
            // taken out of it, leaving only the uses to delete.
            List<UseInfo> nonResponsiveClientUses = new List<UseInfo>(expiredUses);

            if (expiredUses.Count > 0)
            {
               IEnumerable<CheckOutInfo> allCheckedOutLicenses = CheckOutInfoManager.ReadCheckOutInfo();
               if (allCheckedOutLicenses != null)
               {
                  LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
                  foreach (UseInfo expiredUseInfo in expiredUses)
                  {
                     CheckOutInfo matchingCheckOutInfo = CheckOutInfoManager.FindMatchingCheckOutInfo(allCheckedOutLicenses, expiredUseInfo.ClientRequestContext.SystemFingerprint);
                     if (matchingCheckOutInfo != null && matchingCheckOutInfo.LicenseInfo.FirstOrDefault(x => licenseComparer.Equals(x.License, expiredUseInfo.License)) != null)
                     {
                        nonResponsiveClientUses.Remove(expiredUseInfo);
                     }
                  }
               }

            }

            VerboseTrace.WriteLine(null, "{1} recorded active use(s) found", typeof(SiteInfoManager).FullName, readUseInfo.Count);
            if (nonResponsiveClientUses.Count > 0)
            {
               VerboseTrace.WriteLine(null, "expiring {1} non-renewed use(s)", typeof(SiteInfoManager).FullName, nonResponsiveClientUses.Count);

               nonResponsiveClientUses.ForEach(ui => readUseInfo.Remove(ui));
               // The record is written only when something is removed.
               GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, storedSiteInfo.LicenseInfo, readUseInfo));
            }

            // The count after removals includes expired uses kept for checked-out licenses, so
            // such uses keep the monitor alive.
            activeUseCount = readUseInfo.Count;
         }
         VerboseTrace.WriteLine(null, "complete; result = {0}", activeUseCount);
      }

      /// <summary>
      /// Checks licenses out from the single remote service that granted the caller's Authorized
      /// tokens, after syncing with it. It returns an empty list, with no write and no event log
      /// entry, when the tokens name zero or several granting services or when a held license came
      /// from another source. Otherwise it returns the already-checked-out tokens plus the caller's
      /// token for each license newly checked out.
      /// </summary>
      public static IEnumerable<LicenseUseToken> CheckOutUses(IEnumerable<LicenseUseToken> existingUseTokens)
      {
         IEnumerable<LicenseUseToken> existingUseTokensToMaintain = existingUseTokens.Where(x => x.AuthorizationStatus == AuthorizationStatus.Authorized);
         List<LicenseUseToken> results = new List<LicenseUseToken>();

         LockManager.Lock(Locks.SiteInfo);
         try
         {
            // Tokens without a granting service take no part in the check-out.
            IEnumerable<LicenseUseToken> useTokensToMaintainWithGrantingLicenseServices = existingUseTokensToMaintain.Where(x => x.GrantingLicenseService != null);

            UriComparer uriComparer = new UriComparer();
            IEnumerable<Uri> distinctGrantingLicenseServices = useTokensToMaintainWithGrantingLicenseServices.Select(x => x.GrantingLicenseService).Distinct(uriComparer);
            
            // if not in client mode, then there should be no use tokens with a granting license service
            // and there should be exactly one use token with a granting license service (same license service for all)
            if (distinctGrantingLicenseServices == null || distinctGrantingLicenseServices.Count() != 1)
               return results;

            // Syncs the local license and use lists with the granting service before they are
            // compared and sent.
            RefreshCheckedOutLicensesFromNetworkService(distinctGrantingLicenseServices);
            SiteInfo updatedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();

            List<LicenseInfo> updatedLicenseInfos = updatedSiteInfo.LicenseInfo.ToList();
            if (updatedSiteInfo.LicenseInfo.Any(x => !uriComparer.Equals(x.LicenseServiceCheckedOutFrom, distinctGrantingLicenseServices.First())))
            {
               // don't have a single source for all checkouts; to prevent dual client grants we need the client to redo the check out
               return results;
            }

            // loop through all license services with checked out tokens from the client
            foreach (Uri grantingLicenseService in distinctGrantingLicenseServices)
            {
               // Because of the count check above, this loop runs for exactly one service.
               IEnumerable<LicenseUseToken> tokensForGrantingLicenseService = useTokensToMaintainWithGrantingLicenseServices.Where(x => uriComparer.Equals(x.GrantingLicenseService, grantingLicenseService));
               // The proxy is closed and set to null only after every product is processed. If a
               // call throws, the finally block finds it still set and aborts it instead.
               LicenseServiceProxy licenseServiceProxy = LicenseServiceProxyFactory.Create(grantingLicenseService);

               try
               {
                  ProductEqualityComparer productComparer = new ProductEqualityComparer();
                  // One call per product, sending the whole held license list together with that
                  // product's tokens.
                  foreach (Product product in tokensForGrantingLicenseService.Select(x => x.License.Product).Distinct(productComparer))
                  {
                     // ServiceHost maintains the visible license info, but ServiceHostInternal maintains the route info
                     CheckOutResults updatedCheckOutResults = licenseServiceProxy.UpdateAllocationAndCheckOut(product, updatedSiteInfo.LicenseInfo, tokensForGrantingLicenseService.Where(x => productComparer.Equals(x.License.Product, product)));
                     if (updatedCheckOutResults != null)
                     {
                        // add any already checked out grants to the results, it will cause them to show up in the client's store
                        updatedCheckOutResults.AlreadyCheckedOutUses.ForEach(x => results.Add(x));

                        if(updatedCheckOutResults.CheckedOutLicenseInfos != null && updatedCheckOutResults.CheckedOutLicenseInfos.Count() > 0 )
                        {
                           LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
                           foreach (LicenseInfo checkedOutLicenseInfo in updatedCheckOutResults.CheckedOutLicenseInfos)
                           {
                              // Each license the service returns replaces the local entry for the
                              // same license, or is appended when no local entry exists.
                              LicenseInfo existingLicenseMatch = updatedLicenseInfos.FirstOrDefault(x => licenseComparer.Equals(x.License, checkedOutLicenseInfo.License));
                              if (existingLicenseMatch != null)
                                 updatedLicenseInfos.Remove(existingLicenseMatch);
                              updatedLicenseInfos.Add(checkedOutLicenseInfo);

                              // The token reported back is the first of all the caller's tokens
                              // for that license, not only the Authorized ones.
                              LicenseUseToken impactedLicenseUseToken = existingUseTokens.FirstOrDefault(x => licenseComparer.Equals(x.License, checkedOutLicenseInfo.License));
                              if (impactedLicenseUseToken != null)
                                 results.Add(impactedLicenseUseToken);
                           }
                        }
                     }
                  }
                  licenseServiceProxy.Close();
                  licenseServiceProxy = null;
               }
               finally
               {
                  if (licenseServiceProxy != null)
                  {
                     licenseServiceProxy.Abort();
                     licenseServiceProxy = null;
                  }
               }
            }

            // All replacements are written in one record, keeping registration and uses from the
            // refreshed read.
            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(updatedSiteInfo.RegistrationInfo, updatedLicenseInfos, updatedSiteInfo.UseInfo));
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
         // Logged after the lock is released, with local time and the account and machine running
         // this process.
         EventLogManager.Append(new EventLogEntry(DateTime.Now, EventLogEntryMessage.ClientCheckOutPerformed, Environment.UserName, Environment.MachineName));
         return results;
      }

      /// <summary>
      /// Checks the caller's Authorized tokens back in to each service that granted them, one call
      /// per product, then removes the local license entry and use record matching each token's
      /// license and source. Tokens without a granting service are skipped. When no service
      /// remains, the record is still written back unchanged and a check-in is still logged.
      /// </summary>
      public static void CheckInUses(IEnumerable<LicenseUseToken> existingUseTokens)
      {
         LockManager.Lock(Locks.SiteInfo);
         IEnumerable<LicenseUseToken> existingUseTokensToRelinquish = existingUseTokens.Where(x => x.AuthorizationStatus == AuthorizationStatus.Authorized);
         try
         {
            IEnumerable<LicenseUseToken> useTokensToRelinquishWithGrantingLicenseServices = existingUseTokensToRelinquish.Where(x => x.GrantingLicenseService != null);

            UriComparer uriComparer = new UriComparer();
            ProductEqualityComparer productComparer = new ProductEqualityComparer();
            IEnumerable<Uri> distinctGrantingLicenseServices = useTokensToRelinquishWithGrantingLicenseServices.Select(x => x.GrantingLicenseService).Distinct(uriComparer);

            // since there's no constraint (and no way) to ensure that currently checked out licenses originate from only one server
            RefreshCheckedOutLicensesFromNetworkService(distinctGrantingLicenseServices);

            SiteInfo updatedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
            List<LicenseInfo> updatedLicenseInfos = updatedSiteInfo.LicenseInfo.ToList();
            List<UseInfo> updatedUseInfos = updatedSiteInfo.UseInfo.ToList();

            // loop through all license services with checked out tokens from the client
            foreach (Uri grantingLicenseService in distinctGrantingLicenseServices)
            {
               IEnumerable<LicenseUseToken> tokensForGrantingLicenseService = useTokensToRelinquishWithGrantingLicenseServices.Where(x => uriComparer.Equals(x.GrantingLicenseService, grantingLicenseService));
               LicenseServiceProxy licenseServiceProxy = LicenseServiceProxyFactory.Create(grantingLicenseService);
               
               try
               {
                  // Each product is reported to the service separately, along with the held
                  // license list as read after the refresh.
                  foreach (Product product in tokensForGrantingLicenseService.Select(x => x.License.Product).Distinct(new ProductEqualityComparer()))
                  {
                     // ServiceHost maintains the visible license info, but ServiceHostInternal maintains the route info
                     licenseServiceProxy.UpdateAllocationAndCheckIn(product, updatedSiteInfo.LicenseInfo, tokensForGrantingLicenseService.Where(x => productComparer.Equals(x.License.Product, product)));
                     
                     LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
                     // This loop walks all of the service's tokens, not just this product's, so it
                     // repeats for each product. After the first pass the matching entries are
                     // gone and later passes find nothing.
                     foreach (LicenseUseToken checkedInUseToken in tokensForGrantingLicenseService)
                     {
                        // Per token, only the first entry matching both license and source is
                        // removed, in the license list and in the use list alike.
                        LicenseInfo licenseInfoToRemove = updatedLicenseInfos.FirstOrDefault(x => licenseComparer.Equals(x.License, checkedInUseToken.License) && uriComparer.Equals(x.LicenseServiceCheckedOutFrom, checkedInUseToken.GrantingLicenseService));
                        if (licenseInfoToRemove != null)
                           updatedLicenseInfos.Remove(licenseInfoToRemove);

                        UseInfo useInfoToRemove = updatedUseInfos.FirstOrDefault(x => licenseComparer.Equals(x.License, checkedInUseToken.License) && uriComparer.Equals(x.LicenseServiceCheckedOutFrom, checkedInUseToken.GrantingLicenseService));
                        if (useInfoToRemove != null)
                           updatedUseInfos.Remove(useInfoToRemove);
                     }
                  }
                  licenseServiceProxy.Close();
                  licenseServiceProxy = null;
               }
               finally
               {
                  if (licenseServiceProxy != null)
                  {
                     licenseServiceProxy.Abort();
                     licenseServiceProxy = null;
                  }
               }
            }

            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(updatedSiteInfo.RegistrationInfo, updatedLicenseInfos, updatedUseInfos));
            EventLogManager.Append(new EventLogEntry(DateTime.Now, EventLogEntryMessage.ClientCheckInPerformed, Environment.UserName, Environment.MachineName));
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Brings local entries from each given service in line with what that service reports as
      /// checked out to this client, then writes the license and use lists in one record.
      /// Comparisons use the snapshot taken at the start, so removals made for one service do not
      /// change what is compared for the next.
      /// </summary>
      public static void RefreshCheckedOutLicensesFromNetworkService(IEnumerable<Uri> distinctGrantingLicenseServices)
      {
         LockManager.Lock(Locks.SiteInfo);
         SiteInfo storedSiteInfo = GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.ReadObject();
         List<LicenseInfo> readNetLicenseInfo = storedSiteInfo.LicenseInfo.ToList();
         List<UseInfo> readNetUseInfo = storedSiteInfo.UseInfo.ToList();
         List<LicenseInfo> updatedLicenseInfo = new List<LicenseInfo>(readNetLicenseInfo);
         List<UseInfo> updatedUseInfo = new List<UseInfo>(readNetUseInfo);
         try
         {
            UriComparer uriComparer = new UriComparer();
            LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
            foreach (Uri grantingLicenseService in distinctGrantingLicenseServices)
            {
               LicenseServiceProxy licenseServiceProxy = LicenseServiceProxyFactory.Create(grantingLicenseService);
               try
               {
                  // Only local entries whose source equals this service are compared with its
                  // answer.
                  IEnumerable<LicenseInfo> readLicenseInfoFromLocalLicenseService = readNetLicenseInfo.Where(x => uriComparer.Equals(x.LicenseServiceCheckedOutFrom, grantingLicenseService));
                  IEnumerable<UseInfo> readUseInfoForLicenseService = readNetUseInfo.Where(x => uriComparer.Equals(x.LicenseServiceCheckedOutFrom, grantingLicenseService));

                  CheckOutInfo readCheckOutInfo = licenseServiceProxy.GetCheckOutInfoForClient();

                  // When the service reports no check-out, every local license from it is dropped,
                  // along with the first use of each.
                  if (readCheckOutInfo == null || readCheckOutInfo.LicenseInfo == null || readCheckOutInfo.LicenseInfo.Count() == 0)  // Client is apparently not active on grantingLicenseService
                  {
                     // remove all check outs from this license service
                     foreach (LicenseInfo localLicenseInfo in readLicenseInfoFromLocalLicenseService)
                     {
                        updatedLicenseInfo.Remove(localLicenseInfo);

                        UseInfo useInfoToRemove = readUseInfoForLicenseService.FirstOrDefault(x => licenseComparer.Equals(x.License, localLicenseInfo.License));
                        if (useInfoToRemove != null)
                           updatedUseInfo.Remove(useInfoToRemove);
                     }
                  }
                  else
                  {
                     // clear out any that might not actually be checked out;  the client might not have known about them when it asked
                     // for all and got some that we'd cleared due to getting a relinquish
                     foreach (LicenseInfo localLicenseInfo in readLicenseInfoFromLocalLicenseService)
                     {
                        // Otherwise, only use-counted licenses that the service no longer lists
                        // are dropped. Licenses that are not use-counted stay even when they are
                        // missing from the service's answer.
                        if (localLicenseInfo.License.IsUseCountedLicense && readCheckOutInfo.LicenseInfo.FirstOrDefault(x => licenseComparer.Equals(x.License, localLicenseInfo.License)) == null)
                        {
                           updatedLicenseInfo.Remove(localLicenseInfo);
                           UseInfo useInfoToRemove = readUseInfoForLicenseService.FirstOrDefault(x => licenseComparer.Equals(x.License, localLicenseInfo.License));
                           if (useInfoToRemove != null)
                              updatedUseInfo.Remove(useInfoToRemove);
                        }
                     }

                     // Licenses the service lists but the local store lacks from that source are
                     // added exactly as the service sent them.
                     foreach (LicenseInfo serverLicenseInfo in readCheckOutInfo.LicenseInfo)
                     {
                        if (readLicenseInfoFromLocalLicenseService.FirstOrDefault(x => licenseComparer.Equals(x.License, serverLicenseInfo.License)) == null) // if we don't have it locally already
                           updatedLicenseInfo.Add(serverLicenseInfo);
                     }
                  }
                  licenseServiceProxy.Close();
                  licenseServiceProxy = null;
               }
               finally
               {
                  if (licenseServiceProxy != null)
                  {
                     licenseServiceProxy.Abort();
                     licenseServiceProxy = null;
                  }
               }
            }

            // One write covers all services, and an empty service list writes the record back
            // unchanged.
            GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>.WriteObject(new SiteInfo(storedSiteInfo.RegistrationInfo, updatedLicenseInfo, updatedUseInfo));
         }
         finally
         {
            LockManager.Unlock(Locks.SiteInfo);
         }
      }

      /// <summary>
      /// Client mode means at least one held license records the service it was checked out from.
      /// An empty list gives false.
      /// </summary>
      public static bool IsClientMode()
      {
         return ReadLicenseInfo().Any(x => x.LicenseServiceCheckedOutFrom != null);
      }

      /// <summary>
      /// True in client mode or when no licenses are held locally, so it is false only when
      /// licenses are held and none came from another service. Each call reads the store twice,
      /// once here and once in IsClientMode.
      /// </summary>
      public static bool CanPerformCheckInAndOut()
      {
         IEnumerable<LicenseInfo> readLicenseInfo = ReadLicenseInfo();
         return IsClientMode() || readLicenseInfo == null || readLicenseInfo.Count() == 0;
      }

      /// <summary>
      /// Starts from the license's own UseCount and adds the UseCount of every entry, in any client
      /// check-out record, that equals this license. With UseCount 5 and the license listed in two
      /// check-out records that each carry 5, the result is 15. A null license gives 0.
      /// </summary>
      public static int GetTotalServerUseCountForLicense(License license)
      {
         if (license == null)
            return 0;

         if (!license.IsUseCountedLicense)
            return -1; // and managers give up any responsibility to understand that value despite it's inclusion in the faux return type

         int totalUseCount = license.UseCount;

         LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
         IEnumerable<CheckOutInfo> allCheckedOutLicenses = CheckOutInfoManager.ReadCheckOutInfo();
         if (allCheckedOutLicenses != null)
         {
            foreach (CheckOutInfo checkedOutLicense in allCheckedOutLicenses)
            {
               foreach (LicenseInfo licenseInfo in checkedOutLicense.LicenseInfo)
               {
                  if (licenseComparer.Equals(licenseInfo.License, license))
                     totalUseCount = totalUseCount + licenseInfo.License.UseCount;
               }
            }
         }


         return totalUseCount;
      }
   }
}
