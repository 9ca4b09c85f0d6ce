/*
 * Serves the licensing server's remote contract: each call reads or changes locally stored site,
 * checkout, status and event-log data through static manager classes, and allocation changes go to
 * a remote entitlement service through a proxy. The per-call behavior gives every request a fresh
 * instance, so no state lives in fields; shared data sits behind the managers and is guarded by
 * LockManager locks on SiteInfo and CheckOutInfo. Every public method traces entry, logs any
 * exception and rethrows it. Check-out, check-in, full refreshes and refreshes queued in the
 * background all end in ProcessReAllocRequest, which sends the request and writes the answer back
 * locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using PelraRo.Entitlement.Interfaces;
using PelraRo.Entitlement.Proxy;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.ServiceLibrary.Internal;
using PelraRo.HostingFramework.LinkedSource;
using Product = PelraRo.Licensing.Interfaces.Product;
using License = PelraRo.Licensing.Interfaces.License;
using LicenseAllocationMode = PelraRo.Licensing.Interfaces.LicenseAllocationMode;
using UpdateEntitlementsResult = PelraRo.Licensing.Interfaces.UpdateEntitlementsResult;
using RequestedUseCountAllocation = PelraRo.Entitlement.Interfaces.RequestedUseCountAllocation;

namespace PelraRo.Licensing.ServiceLibrary
{
    /// <summary>
    ///  Provides the implementation for the service interface on the Licensing Server.
    /// </summary>
    [ServiceBehavior(InstanceContextMode=InstanceContextMode.PerCall, ConfigurationName="LicenseService", Namespace="http://licensing-service.example")]
    public class LicenseService : ILicenseService
    {
        /// <summary>Get the site registration info</summary>
        /// <returns>Returns the right <see langword="RegistrationInfo"/> object matching the criteria</returns>
        public RegistrationInfo GetRegistrationInfo()
        {
            // Pass-through read: the result is whatever SiteInfoManager.ReadRegistrationInfo
            // returns, null included. The catch logs and rethrows, so the completion trace and the
            // return are reached only when the read succeeded. Every public method below repeats
            // this pattern.
            VerboseTrace.WriteLine(this, "invoked");

            RegistrationInfo result = null;
            try
            {
                result = SiteInfoManager.ReadRegistrationInfo();
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "complete; result = {0}", result);
            return result;
        }

        /// <summary>Get the check out info</summary>
        /// <returns>List of <see langword="CheckOutInfo"/> matching the criteria</returns>
        public IEnumerable<CheckOutInfo> GetCheckOutInfo()
        {
            // Returns the checkout records of every client with no filtering.
            // GetCheckOutInfoForClient and GetCheckOutTokensForClient narrow the same data down to
            // a single machine.
            VerboseTrace.WriteLine(this, "invoked");

            IEnumerable<CheckOutInfo> result = null;
            try
            {
                result = CheckOutInfoManager.ReadCheckOutInfo();
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "complete; result = {0}", result);
            return result;
        }

        /// <summary>Get check out info for a specific client.</summary>
        /// <param name="clientRequestContext">The <see cref="ClientRequestContext">ClientRequestContext</see> for the client making the request.</param>
        /// <returns>Returns the right <see langword="CheckOutInfo"/> object matching the criteria; returns null if none found.</returns>
        public CheckOutInfo GetCheckOutInfoForClient(ClientRequestContext clientRequestContext)
        {
            VerboseTrace.WriteLine(this, "invoked");

            CheckOutInfo result = null;
            try
            {
                // Matching uses only the system fingerprint from the context, so all users on one
                // machine share a single checkout record. Null comes back when no record matches.
                // A null context fails on the property access inside the try and is logged and
                // rethrown like any other error.
                result = CheckOutInfoManager.FindMatchingCheckOutInfo(CheckOutInfoManager.ReadCheckOutInfo(), clientRequestContext.SystemFingerprint);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "complete; result = {0}", result);
            return result;
        }

        /// <summary>Gets all check out license use tokens.</summary>
        /// <returns>Returns license use tokens for all checked out licenses.</returns>
        public IEnumerable<LicenseUseToken> GetCheckOutTokensForClient(ClientRequestContext clientRequestContext)
        {
            VerboseTrace.WriteLine(this, "invoked");

            // Starts empty, so a machine with no checkout record gets an empty list and never
            // null. Tokens are built in two passes: first one new-use token per license info in
            // the machine's checkout record, then one per installed non-use-counted license of any
            // product that record covers. Every token carries Authorized and this service's local
            // address.
            List<LicenseUseToken> result = new List<LicenseUseToken>();

            try
            {
                CheckOutInfo checkOutInfo = CheckOutInfoManager.FindMatchingCheckOutInfo(CheckOutInfoManager.ReadCheckOutInfo(), clientRequestContext.SystemFingerprint);
                if (checkOutInfo != null)
                {
                    // Use-counted licenses first... they are the most liberal with tokens
                    checkOutInfo.LicenseInfo.ForEach(x => result.Add(LicenseUseToken.CreateNewUse(x.License,
                        AuthorizationStatus.Authorized,
                        ServiceUtils.GetLocalAddressUri())));

                    // Follow up with non-use-counted license tokens
                    ProductEqualityComparer productComparer = new ProductEqualityComparer();
                    // Distinct with ProductEqualityComparer collapses repeated products. A record
                    // holding licenses A and B of product P and license C of product Q yields just
                    // P and Q. An installed non-use-counted license of P or Q then adds one token,
                    // while one of any other product adds none. The query is deferred, so Any
                    // below runs it again for each installed license tested.
                    IEnumerable<Product> checkedOutProducts = checkOutInfo.LicenseInfo.Select(x => x.License.Product).Distinct(productComparer);
                    IEnumerable<LicenseInfo> licenseInfo = SiteInfoManager.ReadLicenseInfo();
                    // Installed license info can be null. In that case only the tokens from the
                    // checkout record are returned.
                    if (licenseInfo != null)
                    {
                        foreach (LicenseInfo licInfo in licenseInfo)
                        {
                            // find matching license and add it to the results. Allow any non-use-counted license from that product.
                            if (!licInfo.License.IsUseCountedLicense && checkedOutProducts.Any(x => productComparer.Equals(x, licInfo.License.Product)))
                            {
                                // Use-counted installed licenses are left out of this pass,
                                // because only the checkout record decides which of those the
                                // machine holds.
                                result.Add(LicenseUseToken.CreateNewUse(licInfo.License, AuthorizationStatus.Authorized, ServiceUtils.GetLocalAddressUri()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "complete; result = {0}", result);
            return result;
        }

        /// <summary>Get requested uses for the client.</summary>
        /// <param name="clientRequestContext">The <see cref="ClientRequestContext">ClientRequestContext</see> for the client making the request.</param>
        /// <returns>Returns the right <see langword="LicenseUseToken"/> list matching the criteria; returns an empty list if none found.</returns>
        public IEnumerable<LicenseUseToken> GetRequestedUsesForClient(ClientRequestContext clientRequestContext)
        {
            VerboseTrace.WriteLine(this, "invoked");

            // Collects one renewed-use token for every use record whose context equals the
            // caller's under ClientRequestContextEqualityComparer. Each token reuses the record's
            // RequestId together with its license. No match yields an empty list rather than null.
            List<LicenseUseToken> result = new List<LicenseUseToken>();
            try
            {
                ClientRequestContextEqualityComparer requestContextComparer = new ClientRequestContextEqualityComparer();
                IEnumerable<UseInfo> useInfo = SiteInfoManager.ReadUseInfo().Where(x => requestContextComparer.Equals(x.ClientRequestContext, clientRequestContext));
                if (useInfo != null)
                {
                    // Every token is marked Authorized and stamped with this service's local
                    // address, just like the checkout tokens built in GetCheckOutTokensForClient.
                    useInfo.ForEach(x => result.Add(LicenseUseToken.CreateRenewedUse(x.RequestId, x.License, AuthorizationStatus.Authorized, ServiceUtils.GetLocalAddressUri())));
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "complete; result = {0}", result);
            return result;
        }

        /// <summary>Update the site registration info</summary>
        /// <param name="registrationInfo">The site registration info</param>
        public void UpdateRegistrationInfo(RegistrationInfo registrationInfo)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", registrationInfo);

            try
            {
                // In client mode the registration is not written and the method returns silently,
                // skipping the completion trace, so the caller gets no signal that nothing was
                // stored.
                if (SiteInfoManager.IsClientMode())
                {
                    return;
                }

                SiteInfoManager.Update(registrationInfo);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0} complete", registrationInfo);
        }

        /// <summary>Get the server status info</summary>
        /// <param name="product">The product to get the server status info for</param>
        /// <returns>Returns the right <see langword="ServerStatusInfo"/> object matching the criteria</returns>
        public ServerStatusInfo GetServerStatusInfo(Product product)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            ServerStatusInfo result = null;
            try
            {
                // ReadStatusInfo must return an object for the product, because the result is
                // dereferenced immediately. A missing status therefore surfaces as an exception
                // that is logged and rethrown.
                result = ServerStatusInfoManager.ReadStatusInfo(product);
                result.SetServerTimeInternal();
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            return result;
        }

        /// <summary>Enables or disables an installed license</summary>
        /// <param name="license">The license to enable or disable</param>
        /// <param name="enabled">True to enable, False to disable</param> 
        public void EnableInstalledLicense(License license, bool enabled)
        {
            VerboseTrace.WriteLine(null, "{0}, {1} invoked", license, enabled);

            try
            {
                // Enables or disables a single installed license in the site data. There is no
                // client-mode early return here, so the update is attempted in either mode.
                SiteInfoManager.Update(license, enabled);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0}, {1} complete", license, enabled);
        }

        /// <summary>Sets the allocation mode on the licensing server. This operation removes any use-count allocations on the licensing server.</summary>
        /// <param name="product">The product for which to set the allocation mode.</param>
        public void SetAllocationModeToAll(Product product)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            // The SiteInfo lock is taken before the client-mode test, so the finally below always
            // pairs it with an Unlock, including on the early return.
            LockManager.Lock(Locks.SiteInfo);
            try
            {
                if (SiteInfoManager.IsClientMode())
                {
                    return;
                }

                // Clear the requested use-count allocations
                SiteInfoManager.ClearRequestedUseCountAllocations(product);
                // Requested allocations for the product are cleared first and the mode is switched
                // second, both under the same lock. The stored mode
                // AllocationExceptRequestedUseCounts is what UpdateEntitlements later sends with
                // this server's own entry.
                ServerStatusInfoManager.UpdateLicenseAllocationMode(product, LicenseAllocationMode.AllocationExceptRequestedUseCounts);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo);
            }

            VerboseTrace.WriteLine(this, "{0} complete", product);
        }

        /// <summary>Sets the allocation mode on the licensing server. This operation overwrites any use-count allocations in the specified list.</summary>
        /// <param name="product">The product for which to set the allocation mode.</param>
        /// <param name="requests">The requests for use-count allocations</param>
        public void SetAllocationModeToRequestedUseCountsOnly(Product product, IEnumerable<PelraRo.Licensing.Interfaces.RequestedUseCountAllocation> requests)
        {
            VerboseTrace.WriteLine(this, "{0}, {1} invoked", product, requests.AsStringRepresentation());

            // Same locking shape as SetAllocationModeToAll: one lock covers both writes and is
            // released in the finally, even on the client-mode return.
            LockManager.Lock(Locks.SiteInfo);
            try
            {
                if (SiteInfoManager.IsClientMode())
                {
                    return;
                }

                // Update the requested use-count allocations
                SiteInfoManager.UpdateRequestedUseCountAllocations(product, requests);
                // The supplied requests overwrite matching allocations before the mode becomes
                // RequestedUseCountsOnly. In that mode, check-ins raise this server's requested
                // counts, and CheckServerAllocationAgainstCheckOutData compares the service's
                // answer with the local checkouts.
                ServerStatusInfoManager.UpdateLicenseAllocationMode(product, LicenseAllocationMode.RequestedUseCountsOnly);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo);
            }

            VerboseTrace.WriteLine(null, "{0}, {1} complete", product, requests.AsStringRepresentation());
        }

        /// <summary>Deauthorizes the license server for a specified product.</summary>
        /// <param name="product">The product</param>
        public DeauthorizeLicenseServerResult DeauthorizeLicenseServer(Product product)
        {
            VerboseTrace.WriteLine(null, "{0} invoked", product);

            // The client-mode test comes before any lock is taken. That path returns InClientMode
            // with no completion trace and no event-log entry.
            if (SiteInfoManager.IsClientMode())
            {
                return DeauthorizeLicenseServerResult.InClientMode;
            }

            // Success here means no failure has happened yet. It gates each later step and is
            // replaced by Deauthorized, ServerNotKnown or an error value once the service answers.
            // It reaches the caller unchanged only when the service returns a value the switch
            // below does not handle.
            DeauthorizeLicenseServerResult result = DeauthorizeLicenseServerResult.Success;
            // One UTC timestamp is taken before the lock, so every event-log entry written by this
            // call carries the same time.
            DateTime time = DateTime.UtcNow;

            // Both locks are held for the whole operation, including the remote call. The request
            // is built from site and checkout data, and the outcome may clear both stores.
            LockManager.Lock(Locks.SiteInfo | Locks.CheckOutInfo);
            try
            {
                SiteInfo siteInfo = SiteInfoManager.ReadSiteInfo();

                // Check preconditions
                if (String.IsNullOrEmpty(siteInfo.RegistrationInfo.ClientId) || String.IsNullOrEmpty(siteInfo.RegistrationInfo.RegistrationName))
                {
                    // An empty client id or registration name skips the remote call and also the
                    // allocation-mode reset at the end, so nothing local changes.
                    result = DeauthorizeLicenseServerResult.SiteNotRegistered;
                }

                // Ask the server to do the deauthorization
                if (result == DeauthorizeLicenseServerResult.Success)
                {
                    // Initialize and create the proxy
                    EntitlementServiceProxy proxy = null;
                    // The service address comes from product info for this product. A malformed
                    // address makes the Uri constructor throw inside the inner try, and the call
                    // then reports NotAbleToContactEntitlementManagementSystem.
                    string serverAddress = ServerProductInfoManager.GetEntitlementServiceAddress(product);

                    List<DeauthorizeServerReq> requests = new List<DeauthorizeServerReq>();
                    PelraRo.Entitlement.Interfaces.Product entitlementProduct = EntitlementDomainTransformer.GetProduct(product);
                    ServerStatusInfo statusInfo = ServerStatusInfoManager.ReadStatusInfo(product);

                    // Add a request for the actual server described by the service being called
                    DeauthorizeServerReq req = new DeauthorizeServerReq(siteInfo.RegistrationInfo.ClientId,
                        siteInfo.RegistrationInfo.RegistrationName,
                        entitlementProduct,
                        statusInfo.ServerGuid);
                    // Starts as Unknown and is read only after the remote call succeeded, at which
                    // point it holds the service's single combined answer.
                    DeauthorizeServerResult respFromCallingServer = DeauthorizeServerResult.Unknown;
                    // The list always starts with this server's own entry, which carries the
                    // product's stored ServerGuid and is built without a fingerprint argument.
                    // Entries for checkout clients follow it.
                    requests.Add(req);

                    // Cache the service name and service display name
                    string serviceName = null;
                    string serviceDisplayName = null;
                    // Service names come from the running service's constants when those exist,
                    // and otherwise from SystemFingerprintHelper. They are attached to every
                    // client fingerprint sent, so client entries carry this service's names rather
                    // than the client's.
                    ServiceConstants serviceConstants = ServiceUtils.GetServiceConstants();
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

                    // Add all the other servers that are checking out licenses.
                    IEnumerable<CheckOutInfo> checkOutInfos = CheckOutInfoManager.ReadCheckOutInfo();
                    // With a null checkout list only this server's entry is sent. Otherwise one
                    // request is added per checkout record, whatever its products. Example: two
                    // machines with checkouts give three requests in total.
                    if (checkOutInfos != null)
                    {
                        foreach (CheckOutInfo info in checkOutInfos)
                        {
                            // Each client's hardware identity is copied field by field into an
                            // entitlement fingerprint, with this service's names added.
                            PelraRo.Entitlement.Interfaces.SystemFingerprint currentSysFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint(
                                info.SystemFingerprint.MachineName,
                                info.SystemFingerprint.SystemEnclosureSerialNumber,
                                info.SystemFingerprint.SystemDriveVolumeSerialNumber,
                                info.SystemFingerprint.CpuProcessorId,
                                info.SystemFingerprint.MacAddress,
                                info.SystemFingerprint.MachineSid,
                                serviceName,
                                serviceDisplayName);

                            // Client entries pass Guid.Empty in the position where this server's
                            // own entry carries its ServerGuid, and add the fingerprint as an
                            // extra argument.
                            DeauthorizeServerReq currentRequest = new DeauthorizeServerReq(
                                siteInfo.RegistrationInfo.ClientId,
                                siteInfo.RegistrationInfo.RegistrationName,
                                entitlementProduct,
                                Guid.Empty,
                                currentSysFingerprint);

                            requests.Add(currentRequest);
                        }
                    }

                    try
                    {
                        // If creating the proxy, the call or Close throws, the inner catch turns
                        // the failure into a result value instead of an exception.
                        proxy = EntitlementServiceProxyFactory.Create(new Uri(serverAddress));

                        // All requests go out in one call, and one combined answer comes back.
                        // Per-client outcomes are not examined.
                        respFromCallingServer = proxy.DeauthorizeMultipleServers(requests);

                        // On success the proxy is closed and nulled so the finally skips Abort. If
                        // anything before this point threw, the proxy is still set and the finally
                        // aborts it.
                        proxy.Close();
                        proxy = null;
                    }
                    catch (Exception ex)
                    {
                        // A communication failure is logged with the exception message and
                        // recorded in the event log with the registration identity. Local license
                        // data stays untouched, but the allocation mode is still reset below.
                        ErrorTrace.WriteException(this, ex);
                        result = DeauthorizeLicenseServerResult.NotAbleToContactEntitlementManagementSystem;
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.DeauthorizeCommunicationError, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName, ex.Message));
                    }
                    finally
                    {
                        if (proxy != null)
                        {
                            proxy.Abort();
                            proxy = null;
                        }
                    }

                    // The reply is mapped only when no communication error replaced Success.
                    if (result == DeauthorizeLicenseServerResult.Success)
                    {
                        // ClientNotBelievedRegistered and DeauthorizationFailure only log and
                        // report. DeauthorizationFailure reaches the caller as SiteNotRegistered.
                        switch (respFromCallingServer)
                        {
                            case DeauthorizeServerResult.ClientNotBelievedRegistered:
                                result = DeauthorizeLicenseServerResult.EntitlementManagementSystemBelievesSiteNotRegistered;
                                EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.DeauthorizeClientNotBelievedRegistered, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                                break;
                            // ServerNotKnown clears exactly what Success clears: this product's
                            // license data in both the site and checkout stores, plus the stored
                            // server guid. The only difference is the result value and the
                            // event-log message.
                            case DeauthorizeServerResult.ServerNotKnown:
                                result = DeauthorizeLicenseServerResult.ServerNotKnown;
                                SiteInfoManager.ClearLicenseInfo(product);
                                CheckOutInfoManager.ClearLicenseInfo(product);
                                ServerStatusInfoManager.ClearServerGuid(product);
                                EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.DeauthorizeServerNotKnown, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                                break;
                            case DeauthorizeServerResult.DeauthorizationFailure:
                                result = DeauthorizeLicenseServerResult.SiteNotRegistered;
                                EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.DeauthorizeDeauthorizationFailure, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                                break;
                            // Success is the only answer reported as Deauthorized, which is
                            // distinct from the initial Success value.
                            case DeauthorizeServerResult.Success:
                                result = DeauthorizeLicenseServerResult.Deauthorized;
                                SiteInfoManager.ClearLicenseInfo(product);
                                CheckOutInfoManager.ClearLicenseInfo(product);
                                ServerStatusInfoManager.ClearServerGuid(product);
                                EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.DeauthorizeSuccess, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                                break;
                            // An unrecognized answer leaves the result at Success, which the
                            // caller can tell apart from Deauthorized. Nothing local is cleared,
                            // and the unknown reply is logged.
                            default:
                                result = DeauthorizeLicenseServerResult.Success;
                                EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.DeauthorizeRespFromServerIsUnknown, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                                break;
                        }
                    }

                    // Runs after every attempt that passed the registration check, including a
                    // failed call. The next entitlement update therefore sees Unknown and resets
                    // the mode to AllocationExceptRequestedUseCounts.
                    ServerStatusInfoManager.UpdateLicenseAllocationMode(product, LicenseAllocationMode.Unknown);
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }
            finally
            {
                // Both locks are released together, whether the operation returned normally or
                // threw.
                LockManager.Unlock(Locks.SiteInfo | Locks.CheckOutInfo);
            }

            VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            return result;
        }

        /// <summary>Gets all granted user contexts for the specified product</summary>
        /// <param name="product">The product context for which to get the granted user licenses</param>
        /// <returns>The list of granted user contexts</returns>
        public IEnumerable<GrantedUserContext> GetGrantedUserContexts(Product product)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            IEnumerable<GrantedUserContext> result = null;
            try
            {
                // Pass-through to SiteInfoManager for the product. No lock is taken in this
                // method.
                result = SiteInfoManager.GetGrantedUserContexts(product);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            return result;
        }

        /// <summary>Gets the event log entries</summary>
        /// <returns>Returns all event log entries</returns>
        public IEnumerable<EventLogEntry> GetEventLogEntries()
        {
            VerboseTrace.WriteLine(this, "invoked");

            IEnumerable<EventLogEntry> result = null;
            try
            {
                result = EventLogManager.ReadEventLogEntries();
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            // The completion trace counts the entries, which enumerates the returned sequence once
            // before it is handed back.
            VerboseTrace.WriteLine(this, "complete; result = {0} entries", result.Count());
            return result;
        }

        /// <summary>Clears the event log entries</summary>
        public void ClearEventLogEntries()
        {
            VerboseTrace.WriteLine(this, "invoked");

            try
            {
                // Removes every stored event-log entry. Operations called afterwards keep
                // appending to the same, now empty, log.
                EventLogManager.Clear();
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "complete");
        }

        /// <summary>Gets information about the currently installed licenses.</summary>
        /// <param name="product">The product for which to get license information</param>
        /// <returns>A list of license info objects</returns>
        public IEnumerable<LicenseInfo> GetInstalledLicenseInfo(Product product)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            IEnumerable<LicenseInfo> result = null;
            try
            {
                ProductEqualityComparer productComparer = new ProductEqualityComparer();
                // ReadLicenseInfo is called now, but the Where is deferred. The product filter,
                // using ProductEqualityComparer, runs whenever the returned sequence is
                // enumerated.
                result = SiteInfoManager.ReadLicenseInfo().Where(licenseInfo => productComparer.Equals(licenseInfo.License.Product, product));
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            // Runs outside the try, after a successful read. It queues a background refresh when
            // one is due and never delays this reply.
            UpdateEntitlementsIfNeeded(product);

            VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result.AsStringRepresentation());
            return result;
        }

        /// <summary>Gets a list of Features for the specified set of Licenses.</summary>
        /// <param name="licenses">The licenses</param>
        /// <returns>A list of Features for the licenses</returns>
        /// <remarks>The method takes license dependencies into account and does not include
        /// features for licenses with unmet dependencies.</remarks>
        public IEnumerable<Feature> GetFeaturesForLicenses(IEnumerable<License> licenses)
        {
            VerboseTrace.WriteLine(this, "{0}", licenses.AsStringRepresentation());

            List<Feature> result = new List<Feature>();
            try
            {
                List<LicenseWithFeatures> licensesWithFeatures = new List<LicenseWithFeatures>();

                IEnumerable<LicenseWithFeatures> productLicensesWithFeatures = ServerProductInfoManager.ReadLicensesWithFeatures();

                IEnumerable<LicenseDescriptor> licenseDescriptors = ServerProductInfoManager.ReadLicenseDescriptors();

                List<License> validInputLicenses = new List<License>();
                // Only licenses whose dependencies are all present in the same input set survive,
                // checked recursively against the license descriptors. Example: in {A, B}, where A
                // depends on B and B has a descriptor with no dependencies, both are kept. {A}
                // alone drops A. A license with no descriptor is always dropped.
                validInputLicenses.AddRange(licenses.Where(x => LicenseDependenciesAreSatisfied(x, licenses, licenseDescriptors)));

                foreach (License license in validInputLicenses)
                {
                    // Licenses are matched to product feature data by DomainIdentity only. Nothing
                    // removes duplicates, so a license given twice in the input adds its features
                    // twice.
                    licensesWithFeatures.AddRange(productLicensesWithFeatures.Where(x => x.License.DomainIdentity == license.DomainIdentity));
                }

                foreach (LicenseWithFeatures productLicense in licensesWithFeatures)
                {
                    // Each feature id becomes a Feature tied to the product of the license record
                    // it came from. Example: a license listing feature ids f1 and f2 yields two
                    // features for that license's product.
                    result.AddRange(productLicense.FeatureIds.Select(x => new Feature(productLicense.License.Product, x)));
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0} complete; result = {1} features", licenses, result.Count());
            return result;
        }

        /// <summary>Requests uses for licenses</summary>
        /// <param name="clientRequestContext">The context for this user and application. Info should be provided when it is known.</param>
        /// <param name="licenses">The IEnumerable{License} object</param>
        /// <returns>A list of license use tokens indicating the result of the request, one per license requested.</returns>
        public IEnumerable<LicenseUseToken> RequestUses(ClientRequestContext clientRequestContext, IEnumerable<License> licenses)
        {
            VerboseTrace.WriteLine(null, "{0}, {1} invoked", clientRequestContext, licenses.AsStringRepresentation());

            IEnumerable<LicenseUseToken> uses = null;
            try
            {
                // SiteInfoManager decides every use and returns the tokens. This method only
                // reports on them and schedules refreshes.
                uses = SiteInfoManager.RequestUses(clientRequestContext, licenses);

                // One event-log entry is written per distinct product with at least one
                // NoUsesAvailable token, and one per distinct product with at least one Authorized
                // token. A mixed request for one product therefore logs both, and tokens with
                // other statuses log nothing.
                uses.Where(x => x.AuthorizationStatus == AuthorizationStatus.NoUsesAvailable).Select(x => x.License.Product).Distinct(new ProductEqualityComparer()).ForEach(x =>
                    EventLogManager.Append(new EventLogEntry(DateTime.UtcNow, EventLogEntryMessage.LicenseNotAvailable, clientRequestContext.UserName, clientRequestContext.MachineName, x.ProductId, x.Version.ToString())));

                uses.Where(x => x.AuthorizationStatus == AuthorizationStatus.Authorized).Select(x => x.License.Product).Distinct(new ProductEqualityComparer()).ForEach(x =>
                    EventLogManager.Append(new EventLogEntry(DateTime.UtcNow, EventLogEntryMessage.LicenseRequestSucceeded, clientRequestContext.UserName, clientRequestContext.MachineName, x.ProductId, x.Version.ToString())));
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            // Runs after the try, so a failed request never reaches it. The products checked come
            // from the requested licenses, not from the granted ones.
            UpdateEntitlementsIfNeeded(licenses);

            VerboseTrace.WriteLine(this, "{0}, {1} complete; result = {2}", clientRequestContext, licenses, uses.AsStringRepresentation());
            return uses;
        }

        /// <summary>Renews license uses</summary>
        /// <param name="licenseUseTokens">The LicenseUseToken objects to renew</param>
        public void RenewUses(IEnumerable<LicenseUseToken> licenseUseTokens)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", licenseUseTokens.AsStringRepresentation());

            try
            {
                // SiteInfoManager performs the renewal. Afterwards, as in RequestUses, each
                // distinct product among the tokens gets a refresh check.
                SiteInfoManager.RenewUses(licenseUseTokens);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            UpdateEntitlementsIfNeeded(licenseUseTokens);

            VerboseTrace.WriteLine(this, "{0} complete", licenseUseTokens.AsStringRepresentation());
        }

        /// <summary>Relinquishes specified license uses</summary>
        /// <param name="licenseUseTokens">The License Use Tokens representing uses to relinquish</param>
        public void RelinquishUses(IEnumerable<LicenseUseToken> licenseUseTokens)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", licenseUseTokens.AsStringRepresentation());

            try
            {
                // Same flow as RenewUses, with SiteInfoManager removing the uses instead of
                // renewing them.
                SiteInfoManager.RelinquishUses(licenseUseTokens);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            UpdateEntitlementsIfNeeded(licenseUseTokens);

            VerboseTrace.WriteLine(this, "{0} complete", licenseUseTokens.AsStringRepresentation());
        }

        /// <summary>Gets the authorization status of the specified feature for the specified client context</summary>
        /// <param name="clientRequestContext">The client request context</param>
        /// <param name="feature">The feature</param>
        /// <returns>The authorization status of the feature for the specified client</returns>
        public AuthorizationStatus GetAuthorizationStatus(ClientRequestContext clientRequestContext, Feature feature)
        {
            VerboseTrace.WriteLine(this, "{0}, {1} invoked", clientRequestContext, feature);

            AuthorizationStatus result = AuthorizationStatus.None;
            try
            {
                // Uses are matched on the string from GetUseCountedSignificantData rather than on
                // the full context comparer. Two contexts count as the same whenever that string
                // is equal.
                string contextSignificantData = ClientRequestContextEqualityComparer.GetUseCountedSignificantData(clientRequestContext);
                IEnumerable<UseInfo> granted = SiteInfoManager.ReadUseInfo().Where(x =>
                    ClientRequestContextEqualityComparer.GetUseCountedSignificantData(x.ClientRequestContext) == contextSignificantData);
                // Several use records for the same license collapse into one license under
                // LicenseEqualityComparer before the dependency check.
                IEnumerable<License> grantedLicensesForContext = granted.Select(x => x.License).Distinct(new LicenseEqualityComparer());

                IEnumerable<LicenseDescriptor> licenseDescriptors = ServerProductInfoManager.ReadLicenseDescriptors();
                // Dependencies are checked only against licenses granted to this same context. A
                // granted license whose dependency is granted only to another context does not
                // count. The check is deferred and runs when the intersection below enumerates it.
                IEnumerable<License> grantedLicensesWithMetDependenciesForContext = grantedLicensesForContext.Where(x => LicenseDependenciesAreSatisfied(x, grantedLicensesForContext, licenseDescriptors));

                // SingleOrDefault throws if two feature records share the FeatureId, and that
                // exception is logged and rethrown. No record at all yields UnknownFeature.
                FeatureWithLicenses featureWithLicenses = ServerProductInfoManager.ReadFeaturesWithLicenses().SingleOrDefault(x => x.FeatureId == feature.FeatureId);
                if (featureWithLicenses != null)
                {
                    IEnumerable<string> licenseIdsForFeature = featureWithLicenses.Licenses.Select(x => x.DomainIdentity);
                    IEnumerable<string> licenseIdsForGrantedLicenses = grantedLicensesWithMetDependenciesForContext.Select(x => x.DomainIdentity);
                    // Authorized needs at least one DomainIdentity shared by the feature's license
                    // list and the dependency-checked granted licenses. Example: a feature served
                    // by L1 or L2, with the context holding L2 and L2's dependencies met, gives
                    // Authorized. If the context holds only L3, the result is
                    // RequiredLicenseNotAcquired.
                    if (licenseIdsForFeature.Intersect(licenseIdsForGrantedLicenses).Count() > 0)
                    {
                        result = AuthorizationStatus.Authorized;
                    }
                    else
                    {
                        result = AuthorizationStatus.RequiredLicenseNotAcquired;
                    }
                }
                else
                {
                    result = AuthorizationStatus.UnknownFeature;
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0}, {1} complete; result = {2}", clientRequestContext, feature, result);
            return result;
        }

        /// <summary>Determines whether a particular use is authorized</summary>
        /// <param name="licenseUseToken">The LicenseUseToken identifying the use</param>
        /// <returns>True if the use is authorized; false otherwise</returns>
        public bool IsUseAuthorized(LicenseUseToken licenseUseToken)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", licenseUseToken);

            // A use counts as authorized only while a use record with the token's RequestId
            // exists. SingleOrDefault throws if two records share that id. Nothing else on the
            // token, such as its license, is compared.
            bool isUseAuthorized = false;
            try
            {
                // If the use is not found in the use info list, that means it either never was
                // granted, or it was revoked at the server level for some reason (license renewal.)
                if (SiteInfoManager.ReadUseInfo().SingleOrDefault(x => x.RequestId == licenseUseToken.RequestId) != null)
                {
                    isUseAuthorized = true;
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0}complete; result = {1}", licenseUseToken, isUseAuthorized);
            return isUseAuthorized;
        }

        /// <summary>Checks out use for specified licenses.</summary>
        /// <param name="existingUseTokens">The license use tokens to check out.</param>
        public IEnumerable<LicenseUseToken> CheckOutUses(IEnumerable<LicenseUseToken> existingUseTokens)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", existingUseTokens.AsStringRepresentation());
            IEnumerable<LicenseUseToken> invalidRelinquishesAfterCheckIn = null;

            // When SiteInfoManager forbids check-in and check-out, the method returns null at
            // once, before the try and without a completion trace. Callers must handle null as
            // well as a sequence.
            if (!SiteInfoManager.CanPerformCheckInAndOut())
            {
                return invalidRelinquishesAfterCheckIn;
            }

            try
            {
                // The returned tokens come straight from SiteInfoManager.CheckOutUses. This method
                // adds only tracing and error logging.
                invalidRelinquishesAfterCheckIn = SiteInfoManager.CheckOutUses(existingUseTokens);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0} complete", existingUseTokens.AsStringRepresentation());
            return invalidRelinquishesAfterCheckIn;
        }

        /// <summary>Checks in use for specified licenses.</summary>
        /// <param name="existingUseTokens">The license use tokens to check in.</param>
        public void CheckInUses(IEnumerable<LicenseUseToken> existingUseTokens)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", existingUseTokens.AsStringRepresentation());

            // Same gate as CheckOutUses. When check-in is not allowed, it is skipped silently.
            if (!SiteInfoManager.CanPerformCheckInAndOut())
            {
                return;
            }

            try
            {
                SiteInfoManager.CheckInUses(existingUseTokens);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            VerboseTrace.WriteLine(this, "{0} complete", existingUseTokens.AsStringRepresentation());
        }

        /// <summary>Updates and gets the updated allocation info for the specified client</summary>
        /// <param name="product">The product for which to get Checked Out Licenses</param>
        /// <param name="clientRequestContext">The client request context</param>
        /// <param name="originalLicenseInfos">The license info associated with the checkout info for this client before the License Use Tokens were applied</param>
        /// <param name="checkOutUseTokens">The license use tokens to check out</param>
        /// <returns>Returns a list of updated LicenseInfo objects representing the checked out licenses and their use counts</returns>
        public CheckOutResults UpdateAllocationAndCheckOut(Product product, ClientRequestContext clientRequestContext, IEnumerable<LicenseInfo> originalLicenseInfos, IEnumerable<LicenseUseToken> checkOutUseTokens)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", product.ToString().AsStringRepresentation());

            List<LicenseInfo> checkedOutLicenses = new List<LicenseInfo>();
            IEnumerable<LicenseUseToken> invalidRelinquishesAfterCheckIn = null;
            Guid checkOutReceiptGuid = Guid.Empty;

            // In client mode the caller gets a result with Guid.Empty, an empty license list and
            // null for the invalid relinquishes, and no event is logged.
            if (SiteInfoManager.IsClientMode())
            {
                return new CheckOutResults(checkOutReceiptGuid, checkedOutLicenses, invalidRelinquishesAfterCheckIn);
            }

            LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
            ProductEqualityComparer productComparer = new ProductEqualityComparer();

            // Tokens for other products are dropped here, so the rest of the method concerns this
            // product only. The filter is deferred, and the call below may replace the sequence
            // through its ref parameter.
            IEnumerable<LicenseUseToken> licenseUseTokens = checkOutUseTokens.Where(x => productComparer.Equals(x.License.Product, product));
            VerboseTrace.WriteLine(this, "{0}, {1} invoked", product, licenseUseTokens.AsStringRepresentation());

            try
            {
                //  Get fresh information about entitlements from the entitlement server since check out requires
                //  fresh information about the entitlement information on the server.
                CheckOutInfoManager.RefreshCheckOutInfoFromEntitlements(product);

                // Runs only after the refresh above has pulled current allocations from the
                // entitlement service. Its return value becomes the third part of the result, and
                // whatever it leaves in licenseUseTokens is what the following steps act on.
                invalidRelinquishesAfterCheckIn = CheckOutInfoManager.FilterOutAlreadyCheckedOutLicenses(clientRequestContext.SystemFingerprint, ref licenseUseTokens);

                // Update the checkout info
                CheckOutInfo updatedCheckOutInfo = CheckOutInfoManager.UpdateAllocationAndCheckOut(clientRequestContext.SystemFingerprint, licenseUseTokens);
                // A null record from UpdateAllocationAndCheckOut skips the entitlement update and
                // leaves the license list empty. The method still returns normally, logging
                // CheckOutSuccessful and giving Guid.Empty as the receipt.
                if (updatedCheckOutInfo != null)
                {
                    // Check out the specified tokens
                    List<License> affectedLicenses = new List<License>();
                    // All remaining tokens count as affected, non-use-counted ones included.
                    // UpdateEntitlementsForCheckOutAndIn lowers requested counts only for the
                    // use-counted ones.
                    licenseUseTokens.ForEach(x => affectedLicenses.Add(x.License));

                    // Build an updated version of the clients allocation info list.
                    List<LicenseInfo> updatedLicenseInfos = new List<LicenseInfo>(originalLicenseInfos);
                    // The client's allocation list is the caller's original list plus every
                    // license in the updated checkout record that it lacks, matched with
                    // LicenseEqualityComparer; originals win on conflicts. Example: original {A}
                    // and record {A, B} give {original A, record B}.
                    foreach (LicenseInfo checkedOutLicenceInfo in updatedCheckOutInfo.LicenseInfo)
                    {
                        if (updatedLicenseInfos.FirstOrDefault(x => licenseComparer.Equals(x.License, checkedOutLicenceInfo.License)) == null)
                        {
                            updatedLicenseInfos.Add(checkedOutLicenceInfo);
                        }
                    }

                    // Update the entitlement server with the checkouts
                    Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>> grantedNonUseCountedLicenses;
                    // Passing true selects the check-out branch. The receipt is the product's
                    // ServerGuid, which stays Guid.Empty when the site is not registered. The
                    // dictionary returns non-use-counted licenses the service granted to client
                    // fingerprints.
                    UpdateEntitlementsForCheckOutAndIn(product,
                        clientRequestContext.SystemFingerprint,
                        affectedLicenses,
                        updatedLicenseInfos,
                        true,
                        out checkOutReceiptGuid,
                        out grantedNonUseCountedLicenses);

                    // Get the checked out licenses
                    CheckOutInfo checkOutInfoForClient = CheckOutInfoManager.FindMatchingCheckOutInfo(CheckOutInfoManager.ReadCheckOutInfo(), clientRequestContext.SystemFingerprint);
                    // The checkout store is read again because ProcessReAllocRequest may have
                    // rewritten this client's record. Each entry for this product is copied with
                    // this service's address attached, and other products are left out.
                    Uri currentLicenseService = ServiceUtils.GetLocalAddressUri();
                    if (checkOutInfoForClient != null)
                    {
                        checkOutInfoForClient.LicenseInfo.ForEach(x =>
                        {
                            if (productComparer.Equals(x.License.Product, product))
                            {
                                checkedOutLicenses.Add(new LicenseInfo(x.License, x.TotalUseCount, x.AllocatedToOtherServersUseCount, x.RequestedUseCountAllocation, x.Enabled, currentLicenseService));
                            }
                        });
                    }
                    // Only granted licenses of this product, found under a key equal to the
                    // caller's fingerprint, are appended. Each gets this service's address, like
                    // the checkout entries above.
                    if (grantedNonUseCountedLicenses != null && grantedNonUseCountedLicenses.Keys != null)
                    {
                        grantedNonUseCountedLicenses.Keys.ForEach(x =>
                        {
                            if (LicensingSystemFingerprintHelper.AreFingerprintsEqual(x, clientRequestContext.SystemFingerprint))
                            {
                                grantedNonUseCountedLicenses[x].ForEach(y =>
                                {
                                    if (productComparer.Equals(y.License.Product, product))
                                    {
                                        checkedOutLicenses.Add(new LicenseInfo(y.License, y.TotalUseCount, y.AllocatedToOtherServersUseCount, y.RequestedUseCountAllocation, y.Enabled, currentLicenseService));
                                    }
                                });
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            // The entry records the caller's machine name and this host's name, and it is written
            // even when no license changed hands.
            EventLogManager.Append(new EventLogEntry(DateTime.Now, EventLogEntryMessage.CheckOutSuccessful, clientRequestContext.MachineName, Environment.MachineName));

            VerboseTrace.WriteLine(this, "{0}, {1} complete", product, licenseUseTokens.AsStringRepresentation());
            return new CheckOutResults(checkOutReceiptGuid, checkedOutLicenses, invalidRelinquishesAfterCheckIn);
        }

        /// <summary>Updates and gets the updated allocation info for the specified client</summary>
        /// <param name="product">The product for which to get Checked Out Licenses</param>
        /// <param name="clientRequestContext">The client request context</param>
        /// <param name="originalLicenseInfos">The license info associated with the checkout info records for this client before the License Use Tokens were applied</param>
        /// <param name="checkInUseTokens">The license use tokens to check in</param>
        /// <returns>Returns the guid for the Entitlement Client Server check in receipt.</returns>
        public Guid UpdateAllocationAndCheckIn(Product product, ClientRequestContext clientRequestContext, IEnumerable<LicenseInfo> originalLicenseInfos, IEnumerable<LicenseUseToken> checkInUseTokens)
        {
            VerboseTrace.WriteLine(this, "{0}, {1} invoked", product, clientRequestContext);

            Guid checkInReceiptGuid = Guid.Empty;

            // In client mode the receipt is Guid.Empty and nothing is logged.
            if (SiteInfoManager.IsClientMode())
            {
                return checkInReceiptGuid;
            }

            ProductEqualityComparer productComparer = new ProductEqualityComparer();
            // Only tokens for this product are handled. The check-in filter may replace the
            // sequence through its ref parameter before the checkout record is updated.
            IEnumerable<LicenseUseToken> licenseUseTokens = checkInUseTokens.Where(x => productComparer.Equals(x.License.Product, product));

            try
            {
                // Check what licenses are being checkin back in by the same machine they were originally checked out.
                CheckOutInfoManager.FilterOutAlreadyCheckedInLicenses(clientRequestContext.SystemFingerprint, ref licenseUseTokens);

                // Update the checkout info
                CheckOutInfoManager.UpdateAllocationAndCheckIn(clientRequestContext.SystemFingerprint, licenseUseTokens);

                // Only use-counted tokens become affected licenses, so only they can raise
                // requested counts. The entitlement update is sent even when none of the tokens is
                // use-counted, with an empty affected list.
                IEnumerable<LicenseUseToken> useCountedLicenseUseTokens = licenseUseTokens.Where(x => x.License.IsUseCountedLicense);
                if (useCountedLicenseUseTokens != null)
                {
                    List<License> affectedLicenses = new List<License>();
                    useCountedLicenseUseTokens.ForEach(x => affectedLicenses.Add(x.License));

                    // Build an updated version of the clients allocation info.
                    LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
                    // The client's new allocation list is the original minus every license named
                    // by any remaining token, use-counted or not. Example: original {A, B, C} with
                    // check-in tokens for B and C leaves {A}.
                    List<LicenseInfo> updatedLicenseInfos = new List<LicenseInfo>();
                    foreach (LicenseInfo origLicenseInfo in originalLicenseInfos)
                    {
                        bool include = true;
                        foreach (LicenseUseToken tokenToRemove in licenseUseTokens)
                        {
                            if (licenseComparer.Equals(tokenToRemove.License, origLicenseInfo.License))
                            {
                                include = false;
                                break;
                            }
                        }

                        if (include)
                        {
                            updatedLicenseInfos.Add(origLicenseInfo);
                        }
                    }

                    // Update the entitlement server with the checkins
                    Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>> grantedNonUseCountedLicenses;
                    // Passing false selects the check-in branch. The receipt is the product's
                    // ServerGuid, and the dictionary of granted non-use-counted licenses is not
                    // used on this path.
                    UpdateEntitlementsForCheckOutAndIn(product,
                        clientRequestContext.SystemFingerprint,
                        affectedLicenses,
                        updatedLicenseInfos,
                        false,
                        out checkInReceiptGuid,
                        out grantedNonUseCountedLicenses);
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }

            // Logged after any successful return, with only the caller's machine name.
            EventLogManager.Append(new EventLogEntry(DateTime.Now, EventLogEntryMessage.CheckInSuccessful, clientRequestContext.MachineName));

            VerboseTrace.WriteLine(this, "{0}, {1} complete; result = {2}", product, clientRequestContext, checkInReceiptGuid);
            return checkInReceiptGuid;
        }

        /// <summary>Updates the entitlement information of the Entitlement Client Server, and also updates allocations (if needed) with the Entitlement Server</summary>
        /// <returns>Returns an enumeration indicating the result of the attempt.</returns>
        private UpdateEntitlementsResult UpdateEntitlementsForCheckOutAndIn(Product product,
            LicensingSystemFingerprint clientSystemFingerprint,
            IEnumerable<License> affectedLicenses,
            IEnumerable<LicenseInfo> clientLicenseInfo,
            bool isCheckout,
            out Guid serverGuid,
            out Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>> grantedNonUseCountedLicenses)
        {
            // Shared by check-out and check-in. It recomputes this server's and the client's
            // requested use counts and sends them in one reallocation request. Both out values are
            // set first, so every return path, client mode included, leaves them defined.
            VerboseTrace.WriteLine(this, "{0} invoked", product);
            serverGuid = Guid.Empty;
            grantedNonUseCountedLicenses = new Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>>();
            if (SiteInfoManager.IsClientMode())
            {
                return UpdateEntitlementsResult.InClientMode;
            }

            // Create a fingerprint in the entitlements hierarchy to represent the entitlement client server
            PelraRo.Entitlement.Interfaces.SystemFingerprint entitlementClientserversystemFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint();
            string serviceName = null;
            string serviceDisplayName = null;
            // The parameterless fingerprint supplies this machine's identity values, and its own
            // service names when GetServiceConstants returns null. A second fingerprint copies
            // that identity with the chosen names and stands for this server in every entry.
            ServiceConstants serviceConstants = ServiceUtils.GetServiceConstants();
            if (serviceConstants != null)
            {
                serviceName = serviceConstants.Name;
                serviceDisplayName = serviceConstants.DisplayName;
            }
            else
            {
                serviceName = entitlementClientserversystemFingerprint.ServiceName;
                serviceDisplayName = entitlementClientserversystemFingerprint.ServiceDisplayName;
            }
            PelraRo.Entitlement.Interfaces.SystemFingerprint entitlementClientserversystemFingerprintWithServiceNames = new PelraRo.Entitlement.Interfaces.SystemFingerprint(
                entitlementClientserversystemFingerprint.MachineName,
                entitlementClientserversystemFingerprint.SystemEnclosureSerialNumber,
                entitlementClientserversystemFingerprint.SystemDriveVolumeSerialNumber,
                entitlementClientserversystemFingerprint.CpuProcessorId,
                entitlementClientserversystemFingerprint.MacAddress,
                entitlementClientserversystemFingerprint.MachineSid,
                serviceName,
                serviceDisplayName);

            UpdateEntitlementsResult result = UpdateEntitlementsResult.Success;
            // The lock is taken only after the client-mode test and fingerprint setup. It is held
            // across the remote call and every local write made by ProcessReAllocRequest.
            LockManager.Lock(Locks.SiteInfo | Locks.CheckOutInfo);
            try
            {
                // Create a fingerprint in the entitlements hierarchy to represent requests via the service
                PelraRo.Entitlement.Interfaces.SystemFingerprint clientRequestSystemFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint(
                    clientSystemFingerprint.MachineName,
                    clientSystemFingerprint.SystemEnclosureSerialNumber,
                    clientSystemFingerprint.SystemDriveVolumeSerialNumber,
                    clientSystemFingerprint.CpuProcessorId,
                    clientSystemFingerprint.MacAddress,
                    clientSystemFingerprint.MachineSid,
                    serviceName,
                    serviceDisplayName);

                // Site and checkout data are read once under the lock. ProcessReAllocRequest uses
                // these same objects to decide which client records to update.
                SiteInfo siteInfo = SiteInfoManager.ReadSiteInfo();
                IEnumerable<CheckOutInfo> checkOutInfo = CheckOutInfoManager.ReadCheckOutInfo();

                // Check preconditions
                if (String.IsNullOrEmpty(siteInfo.RegistrationInfo.ClientId) || String.IsNullOrEmpty(siteInfo.RegistrationInfo.RegistrationName))
                {
                    // An unregistered site skips the request, but the allocation-mode default
                    // below is still stored.
                    result = UpdateEntitlementsResult.SiteNotRegistered;
                }

                // Make sure that entitlement allocation mode is set
                ServerStatusInfo serverStatusInfo = ServerStatusInfoManager.ReadStatusInfo(product);
                LicenseAllocationMode origLicenseAllocationMode = serverStatusInfo.LicenseAllocationMode;
                // A product whose mode is still Unknown, for example right after
                // DeauthorizeLicenseServer, is switched to AllocationExceptRequestedUseCounts. The
                // new mode is stored before the request is built.
                if (origLicenseAllocationMode == LicenseAllocationMode.Unknown)
                {
                    origLicenseAllocationMode = LicenseAllocationMode.AllocationExceptRequestedUseCounts;
                    ServerStatusInfoManager.UpdateLicenseAllocationMode(product, origLicenseAllocationMode);
                }

                // Ask the server to do the update
                if (result == UpdateEntitlementsResult.Success)
                {
                    PelraRo.Entitlement.Interfaces.Product entitlementsProduct = EntitlementDomainTransformer.GetProduct(product);

                    List<ReAllocateEntitlementsRequestData> updateRequests = new List<ReAllocateEntitlementsRequestData>();

                    // The starting point is this server's requested counts for every installed
                    // license in site info, across all products. updatedNewClientUseCounts keeps
                    // this unchanged copy and is passed as the initial requests.
                    // updatedOriginalClientUseCounts is adjusted below and is passed as the
                    // post-update requests.
                    List<RequestedUseCountAllocation> updatedOriginalClientUseCounts = new List<RequestedUseCountAllocation>(
                        siteInfo.LicenseInfo.Select(x => EntitlementDomainTransformer.GetRequestedUseCountAllocation(x)));
                    List<RequestedUseCountAllocation> updatedNewClientUseCounts = new List<RequestedUseCountAllocation>(updatedOriginalClientUseCounts);
                    // The caller's client list, converted lazily. It is sent unchanged as the
                    // client's entry in both branches.
                    IEnumerable<RequestedUseCountAllocation> updatedCurrentClientLicenseInfo = clientLicenseInfo.Select(x => EntitlementDomainTransformer.GetRequestedUseCountAllocation(x));

                    if (isCheckout)
                    {
                        foreach (License affectedLicense in affectedLicenses)
                        {
                            if (affectedLicense.IsUseCountedLicense)
                            {
                                // Check-out lowers this server's requested count by one for each
                                // affected use-counted license, floored at zero. Licenses this
                                // server has no request for are left alone. Example: a request of
                                // 3 for L becomes 2, while a request of 0 stays 0.
                                RequestedUseCountAllocation origClientRequestedUsecount = updatedOriginalClientUseCounts.FirstOrDefault(x => x.License.DomainIdentity == affectedLicense.DomainIdentity);
                                if (origClientRequestedUsecount != null)
                                {
                                    // The old entry is removed and a new one appended, so an
                                    // adjusted license moves to the end of the list. A license
                                    // affected twice is lowered twice.
                                    RequestedUseCountAllocation newClientRequestedUsecount = new RequestedUseCountAllocation(origClientRequestedUsecount.License, Math.Max(0, origClientRequestedUsecount.UseCount - 1));
                                    updatedOriginalClientUseCounts.Remove(origClientRequestedUsecount);
                                    updatedOriginalClientUseCounts.Add(newClientRequestedUsecount);
                                }
                            }
                        }

                        // First entry: this server, with its ServerGuid and the lowered counts in
                        // Allocation mode. Its flag is false only when the stored mode is
                        // AllocationExceptRequestedUseCounts. In that mode a third entry below
                        // repeats the counts with that mode and the flag set.
                        updateRequests.Add(new ReAllocateEntitlementsRequestData(entitlementClientserversystemFingerprintWithServiceNames, serverStatusInfo.ServerGuid,
                            updatedOriginalClientUseCounts, PelraRo.Entitlement.Interfaces.LicenseAllocationMode.Allocation, origLicenseAllocationMode == LicenseAllocationMode.AllocationExceptRequestedUseCounts ? false : true, Guid.Empty));
                        // Second entry: the client fingerprint with Guid.Empty in the server-guid
                        // position and this server's ServerGuid as the last argument. It carries
                        // the client's merged allocation list.
                        updateRequests.Add(new ReAllocateEntitlementsRequestData(clientRequestSystemFingerprint, Guid.Empty,
                            updatedCurrentClientLicenseInfo, PelraRo.Entitlement.Interfaces.LicenseAllocationMode.Allocation, true, serverStatusInfo.ServerGuid));
                        if (origLicenseAllocationMode == LicenseAllocationMode.AllocationExceptRequestedUseCounts)
                        {
                            updateRequests.Add(new ReAllocateEntitlementsRequestData(entitlementClientserversystemFingerprintWithServiceNames, serverStatusInfo.ServerGuid,
                                updatedOriginalClientUseCounts, PelraRo.Entitlement.Interfaces.LicenseAllocationMode.AllocationExceptRequestedUseCounts,
                                true, Guid.Empty));
                        }
                    }
                    else
                    {
                        // Check-in changes this server's requested counts only in
                        // RequestedUseCountsOnly mode. In any other mode they are sent unchanged.
                        if (origLicenseAllocationMode == LicenseAllocationMode.RequestedUseCountsOnly)
                        {
                            foreach (License affectedLicense in affectedLicenses)
                            {
                                if (affectedLicense.IsUseCountedLicense)
                                {
                                    RequestedUseCountAllocation origClientRequestedUsecount = updatedOriginalClientUseCounts.FirstOrDefault(x => x.License.DomainIdentity == affectedLicense.DomainIdentity);
                                    if (origClientRequestedUsecount != null)
                                    {
                                        // Each use-counted license checked in raises this server's
                                        // request by one. Example: a request of 2 for L becomes 3
                                        // after one L token is checked in.
                                        RequestedUseCountAllocation newClientRequestedUsecount = new RequestedUseCountAllocation(origClientRequestedUsecount.License, origClientRequestedUsecount.UseCount + 1);
                                        updatedOriginalClientUseCounts.Remove(origClientRequestedUsecount);
                                        updatedOriginalClientUseCounts.Add(newClientRequestedUsecount);
                                    }
                                    else
                                    {
                                        // Server side request does not know about the use count license, because it was apparently granted
                                        // by the license system directly
                                        origClientRequestedUsecount = new RequestedUseCountAllocation(EntitlementDomainTransformer.GetLicense(affectedLicense, -1, -1), 1);
                                        // When this server had no request for the license, a new
                                        // request with count 1 is appended instead.
                                        updatedOriginalClientUseCounts.Add(origClientRequestedUsecount);
                                    }
                                }
                            }
                        }

                        // Check-in sends the client entry first and this server's entry second,
                        // the reverse of check-out.
                        updateRequests.Add(new ReAllocateEntitlementsRequestData(clientRequestSystemFingerprint, Guid.Empty,
                            updatedCurrentClientLicenseInfo, PelraRo.Entitlement.Interfaces.LicenseAllocationMode.Allocation, true, serverStatusInfo.ServerGuid));
                        // This server's entry carries the stored mode in entitlement form.
                        updateRequests.Add(new ReAllocateEntitlementsRequestData(entitlementClientserversystemFingerprintWithServiceNames, serverStatusInfo.ServerGuid,
                            updatedOriginalClientUseCounts, EntitlementDomainTransformer.GetLicenseAllocationMode(origLicenseAllocationMode), true, Guid.Empty));
                    }

                    // Registration identity and product frame every entry in one request.
                    ReAllocateEntitlementsReq request = new ReAllocateEntitlementsReq(siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName, entitlementsProduct, updateRequests);
                    // skipConsistencyCheck is false only on this path, so only check-out and
                    // check-in compare the service's answer with local checkouts.
                    result = ProcessReAllocRequest(product, request, serverStatusInfo, siteInfo, checkOutInfo, origLicenseAllocationMode,
                        entitlementClientserversystemFingerprintWithServiceNames, updatedNewClientUseCounts, updatedOriginalClientUseCounts, false,
                        out grantedNonUseCountedLicenses);
                    // The receipt is the ServerGuid read before the call. Any MachineGuid stored
                    // from the answer does not change this local object.
                    serverGuid = serverStatusInfo.ServerGuid;
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }
            finally
            {
                // Both locks are released and the result traced even when an exception escapes.
                LockManager.Unlock(Locks.SiteInfo | Locks.CheckOutInfo);
                VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            }

            return result;
        }

        /// <summary>Updates the entitlement information and server allocation data of the Entitlement Client Server and synchronizes with the Entitlement Server</summary>
        /// <returns>Returns an enumeration indicating the result of the attempt.</returns>
        public UpdateEntitlementsResult UpdateEntitlements(Product product)
        {
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            // Entry point for a full refresh of one product. Clients call it directly, and
            // DoUpdateEntitlements calls it on pool threads. Client mode returns before any lock
            // or remote work.
            if (SiteInfoManager.IsClientMode())
            {
                return UpdateEntitlementsResult.InClientMode;
            }

            // Create a fingerprint in the entitlements hierarchy to represent the entitlement client server
            PelraRo.Entitlement.Interfaces.SystemFingerprint entitlementClientServerSystemFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint();
            string serviceName = null;
            string serviceDisplayName = null;
            ServiceConstants serviceConstants = ServiceUtils.GetServiceConstants();
            if (serviceConstants != null)
            {
                serviceName = serviceConstants.Name;
                serviceDisplayName = serviceConstants.DisplayName;
            }
            else
            {
                serviceName = entitlementClientServerSystemFingerprint.ServiceName;
                serviceDisplayName = entitlementClientServerSystemFingerprint.ServiceDisplayName;
            }
            // Same fingerprint setup as UpdateEntitlementsForCheckOutAndIn: machine identity from
            // the parameterless fingerprint, with service names from the constants when available.
            PelraRo.Entitlement.Interfaces.SystemFingerprint entitlementClientserversystemFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint(
                entitlementClientServerSystemFingerprint.MachineName,
                entitlementClientServerSystemFingerprint.SystemEnclosureSerialNumber,
                entitlementClientServerSystemFingerprint.SystemDriveVolumeSerialNumber,
                entitlementClientServerSystemFingerprint.CpuProcessorId,
                entitlementClientServerSystemFingerprint.MacAddress,
                entitlementClientServerSystemFingerprint.MachineSid,
                serviceName,
                serviceDisplayName);

            UpdateEntitlementsResult result = UpdateEntitlementsResult.Success;
            // Held for the whole refresh, including the checkout refresh and the remote call.
            LockManager.Lock(Locks.SiteInfo | Locks.CheckOutInfo);
            try
            {
                // Checkout data is refreshed from the entitlement service before the site and
                // checkout data are read, so the request below is built from the refreshed
                // records.
                CheckOutInfoManager.RefreshCheckOutInfoFromEntitlements(product);

                SiteInfo siteInfo = SiteInfoManager.ReadSiteInfo();
                IEnumerable<CheckOutInfo> checkOutInfos = CheckOutInfoManager.ReadCheckOutInfo();

                // Check preconditions
                if (String.IsNullOrEmpty(siteInfo.RegistrationInfo.ClientId) || String.IsNullOrEmpty(siteInfo.RegistrationInfo.RegistrationName))
                {
                    result = UpdateEntitlementsResult.SiteNotRegistered;
                }

                // Make sure that entitlement allocation mode is set
                ServerStatusInfo serverStatusInfo = ServerStatusInfoManager.ReadStatusInfo(product);
                LicenseAllocationMode origLicenseAllocationMode = serverStatusInfo.LicenseAllocationMode;
                if (origLicenseAllocationMode == LicenseAllocationMode.Unknown)
                {
                    origLicenseAllocationMode = LicenseAllocationMode.AllocationExceptRequestedUseCounts;
                    ServerStatusInfoManager.UpdateLicenseAllocationMode(product, origLicenseAllocationMode);
                }

                // Ask the server to do the update
                if (result == UpdateEntitlementsResult.Success)
                {
                    PelraRo.Entitlement.Interfaces.Product entitlementsProduct = EntitlementDomainTransformer.GetProduct(product);
                    // This server's requested counts are sent unchanged. The same list serves as
                    // both the initial and the post-update requests to ProcessReAllocRequest.
                    List<RequestedUseCountAllocation> updateRequestedUseCounts = new List<RequestedUseCountAllocation>(
                        siteInfo.LicenseInfo.Select(x => EntitlementDomainTransformer.GetRequestedUseCountAllocation(x)));
                    List<ReAllocateEntitlementsRequestData> updateRequests = new List<ReAllocateEntitlementsRequestData>();

                    foreach (CheckOutInfo checkOutInfo in checkOutInfos)
                    {
                        // Only checkout records holding at least one license are sent, whatever
                        // their products. Example: machine M1 with two licenses and M2 with none
                        // yield one client entry for M1, plus this server's own entry.
                        if (checkOutInfo.LicenseInfo != null && checkOutInfo.LicenseInfo.Count() > 0)
                        {
                            PelraRo.Entitlement.Interfaces.SystemFingerprint systemFingerprintOfClientRequests = new PelraRo.Entitlement.Interfaces.SystemFingerprint(
                                checkOutInfo.SystemFingerprint.MachineName,
                                checkOutInfo.SystemFingerprint.SystemEnclosureSerialNumber,
                                checkOutInfo.SystemFingerprint.SystemDriveVolumeSerialNumber,
                                checkOutInfo.SystemFingerprint.CpuProcessorId,
                                checkOutInfo.SystemFingerprint.MacAddress,
                                checkOutInfo.SystemFingerprint.MachineSid,
                                serviceName,
                                serviceDisplayName);

                            IEnumerable<RequestedUseCountAllocation> checkedOutLicenses = checkOutInfo.LicenseInfo.Select(x => EntitlementDomainTransformer.GetRequestedUseCountAllocation(x));
                            // Each client entry has Guid.Empty second and this server's ServerGuid
                            // last, in Allocation mode, the same layout as the client entry on
                            // check-out.
                            updateRequests.Add(new ReAllocateEntitlementsRequestData(systemFingerprintOfClientRequests, Guid.Empty,
                                checkedOutLicenses, PelraRo.Entitlement.Interfaces.LicenseAllocationMode.Allocation, true, serverStatusInfo.ServerGuid));
                        }
                    }

                    // This server's entry goes last, in the entitlement form of the stored mode.
                    updateRequests.Add(new ReAllocateEntitlementsRequestData(entitlementClientserversystemFingerprint, serverStatusInfo.ServerGuid,
                        updateRequestedUseCounts, EntitlementDomainTransformer.GetLicenseAllocationMode(origLicenseAllocationMode), true, Guid.Empty));

                    ReAllocateEntitlementsReq request = new ReAllocateEntitlementsReq(siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName, entitlementsProduct, updateRequests);
                    Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>> grantedNonUseCountedLicenses;
                    // skipConsistencyCheck is true, so a full refresh always takes the service's
                    // allocation for this server as final. The granted non-use-counted licenses
                    // are not used here.
                    result = ProcessReAllocRequest(product, request, serverStatusInfo, siteInfo, checkOutInfos, origLicenseAllocationMode, entitlementClientserversystemFingerprint, updateRequestedUseCounts, updateRequestedUseCounts, true, out grantedNonUseCountedLicenses);
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo | Locks.CheckOutInfo);
                VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            }

            return result;
        }

        /// <summary>Performs the actual work of updating allocations and entitlement info</summary>
        /// <param name="product">The product</param>
        /// <param name="request">The UpdateEntitlements request for the server</param>
        /// <param name="serverStatusInfo">The status info for the product for this ECS</param>
        /// <param name="siteInfo">The site info obtained from the ECS</param>
        /// <param name="checkOutInfos">The checked out licenses obtained from the ECS</param>
        /// <param name="licenseAllocationMode">The license mode according to the ECS</param>
        /// <param name="serverSystemFingerprint">The fingerprint of the system on the entitlement server representing the actual entitlement client server.</param>
        /// <param name="initialServerAllocationRequests">The original list of requested use counts for the licenses installed on the ECS and the servers
        /// checking out licenses via this ECS before this update is done.</param>
        /// <param name="serverAllocationRequests">The list of requested use counts for the licenses installed on the ECS and the servers
        /// checking out licenses via this ECS after this update is done.</param>
        /// <param name="skipConsistencyCheck">True if check should not be done to determine if the entitlement server deviated.</param>
        /// <param name="grantedNonUseCountedLicenses">Set to the non-use counted licenses that were granted to other systems</param>
        /// <returns>Returns an object giving the result of the update</returns>
        private UpdateEntitlementsResult ProcessReAllocRequest(
            Product product,
            ReAllocateEntitlementsReq request,
            ServerStatusInfo serverStatusInfo,
            SiteInfo siteInfo,
            IEnumerable<CheckOutInfo> checkOutInfos,
            LicenseAllocationMode licenseAllocationMode,
            PelraRo.Entitlement.Interfaces.SystemFingerprint serverSystemFingerprint,
            List<RequestedUseCountAllocation> initialServerAllocationRequests,
            List<RequestedUseCountAllocation> serverAllocationRequests,
            bool skipConsistencyCheck,
            out Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>> grantedNonUseCountedLicenses)
        {
            // Sends the request, fetches support-plan data over the same proxy, and then applies
            // the answer to status, site, checkout and event-log data. Every caller holds both
            // locks. The return value is the licensing result mapped from the service's answer.
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            UpdateEntitlementsResult result = UpdateEntitlementsResult.Success;

            DateTime time = DateTime.UtcNow;
            // Always a fresh dictionary. It is filled only on a Success answer, for clients with
            // checkout records that receive use-counted licenses.
            grantedNonUseCountedLicenses = new Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>>();
            // This server's identity without service names. It is used below to tell this server's
            // own answer entry apart from client entries.
            LicensingSystemFingerprint licensingSystemFingerprint = new LicensingSystemFingerprint(
                serverSystemFingerprint.MachineName,
                serverSystemFingerprint.SystemEnclosureSerialNumber,
                serverSystemFingerprint.SystemDriveVolumeSerialNumber,
                serverSystemFingerprint.CpuProcessorId,
                serverSystemFingerprint.MacAddress,
                serverSystemFingerprint.MachineSid);

            EntitlementServiceProxy proxy = null;
            string serverAddress = ServerProductInfoManager.GetEntitlementServiceAddress(product);
            ReAllocateEntitlementsResp response = null;
            // Stays DateTime.MinValue unless the maintenance answer is Success or
            // SupportPlanExpired. The Success and Unauthorized branches store whatever value it
            // holds.
            DateTime supportPlanInvalidationDate = DateTime.MinValue;
            try
            {
                proxy = EntitlementServiceProxyFactory.Create(new Uri(serverAddress));
                // Both remote calls share one try. If the maintenance call or Close fails after
                // ReAllocateEntitlements answered, the whole call still counts as a communication
                // error and the answer is ignored.
                response = proxy.ReAllocateEntitlements(request);

                // Get new support plan info
                GetMaintenanceContractReq getMaintenanceContractReq = new GetMaintenanceContractReq(siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName, request.Product);
                GetMaintenanceContract2Resp getMaintenanceContractResp = proxy.GetMaintenanceContract2(getMaintenanceContractReq);
                if (getMaintenanceContractResp.Result == GetMaintenanceContractResult.Success || getMaintenanceContractResp.Result == GetMaintenanceContractResult.SupportPlanExpired)
                {
                    // If the response was a success or a support plan expired warning,
                    // then the GetMaintenanceContract2Resp answer will contain the support plan expired date.
                    supportPlanInvalidationDate = getMaintenanceContractResp.SupportPlanExpiration;
                }

                // Closing and nulling on success keeps the finally from aborting a closed proxy.
                proxy.Close();
                proxy = null;
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);

                // After a communication error, status keeps its previous last-update time and
                // support-plan date, and the fifth ServerStatusInfo argument is set one day after
                // this call's time. The mode resolved by the caller is stored, and local licenses
                // are untouched.
                result = UpdateEntitlementsResult.CommunicationError;
                ServerStatusInfoManager.Update(
                    new ServerStatusInfo(
                        serverStatusInfo.Product,
                        serverStatusInfo.ServerGuid,
                        licenseAllocationMode,
                        serverStatusInfo.LastUpdate,
                        time.AddDays(1),
                        serverStatusInfo.SupportPlanExpiration,
                        serverStatusInfo.UseCountExceededOccurrences));
                EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateCommunicationError, ex.Message));
            }
            finally
            {
                // Reached only when something threw before Close completed.
                if (proxy != null)
                {
                    proxy.Abort();
                    proxy = null;
                }
            }

            // Analyze the result of the update depending on input result
            if (result == UpdateEntitlementsResult.Success)
            {
                // A null answer is treated as InvalidRequest and falls to the default branch.
                // Mapping: ClientSiteNotRegistered gives RegistrationRejected, ClientSiteNotKnown
                // gives SiteNotKnown, ClientNotAuthorized gives SiteNotRegistered, Unauthorized
                // gives NoLicense, and Success gives Updated.
                switch (response != null ? response.Result : PelraRo.Entitlement.Interfaces.UpdateEntitlementsResult.InvalidRequest)
                {
                    // The three registration rejections each clear this product's licenses from
                    // site and checkout data, keep the old last-update time, and reset the
                    // support-plan date to MinValue. They differ only in result and log message.
                    case PelraRo.Entitlement.Interfaces.UpdateEntitlementsResult.ClientSiteNotRegistered:
                        result = UpdateEntitlementsResult.RegistrationRejected;
                        SiteInfoManager.ClearLicenseInfo(product);
                        CheckOutInfoManager.ClearLicenseInfo(product);
                        ServerStatusInfoManager.Update(
                            new ServerStatusInfo(
                                serverStatusInfo.Product,
                                serverStatusInfo.ServerGuid,
                                licenseAllocationMode,
                                serverStatusInfo.LastUpdate,
                                time.AddDays(1),
                                DateTime.MinValue,
                                serverStatusInfo.UseCountExceededOccurrences));
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateClientSiteNotRegisteredBelieved, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                        break;
                    case PelraRo.Entitlement.Interfaces.UpdateEntitlementsResult.ClientSiteNotKnown:
                        result = UpdateEntitlementsResult.SiteNotKnown;
                        SiteInfoManager.ClearLicenseInfo(product);
                        CheckOutInfoManager.ClearLicenseInfo(product);
                        ServerStatusInfoManager.Update(
                            new ServerStatusInfo(
                                serverStatusInfo.Product,
                                serverStatusInfo.ServerGuid,
                                licenseAllocationMode,
                                serverStatusInfo.LastUpdate,
                                time.AddDays(1),
                                DateTime.MinValue,
                                serverStatusInfo.UseCountExceededOccurrences));
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateClientSiteNotKnown));
                        break;
                    case PelraRo.Entitlement.Interfaces.UpdateEntitlementsResult.ClientNotAuthorized:
                        result = UpdateEntitlementsResult.SiteNotRegistered;
                        SiteInfoManager.ClearLicenseInfo(product);
                        CheckOutInfoManager.ClearLicenseInfo(product);
                        ServerStatusInfoManager.Update(
                            new ServerStatusInfo(
                                serverStatusInfo.Product,
                                serverStatusInfo.ServerGuid,
                                licenseAllocationMode,
                                serverStatusInfo.LastUpdate,
                                time.AddDays(1),
                                DateTime.MinValue,
                                serverStatusInfo.UseCountExceededOccurrences));
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateClientNotAuthorized, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));
                        break;
                    // Success first rewrites client checkout records from the answer's client
                    // entries, then this server's site licenses, then status, event log and
                    // profile data.
                    case PelraRo.Entitlement.Interfaces.UpdateEntitlementsResult.Success:
                        result = UpdateEntitlementsResult.Updated;

                        // Update the checkout info
                        foreach (ReAllocateEntitlementsResponseData responseData in response.ReAllocateEntitlementsReponseData.Where(
                            x => !LicensingSystemFingerprintHelper.AreFingerprintsEqual(new LicensingSystemFingerprint(
                                x.SystemFingerprint.MachineName,
                                x.SystemFingerprint.SystemEnclosureSerialNumber,
                                x.SystemFingerprint.SystemDriveVolumeSerialNumber,
                                x.SystemFingerprint.CpuProcessorId,
                                x.SystemFingerprint.MacAddress,
                                x.SystemFingerprint.MachineSid), licensingSystemFingerprint)))
                        {
                            // A client entry with no licenses removes that fingerprint's checkout
                            // licenses for the product, whether or not that fingerprint was in
                            // this request.
                            if (responseData.Licenses == null || responseData.Licenses.Count() == 0)
                            {
                                // Remove all checkout info
                                CheckOutInfoManager.ClearLicenseInfo(product, new LicensingSystemFingerprint(
                                    responseData.SystemFingerprint.MachineName,
                                    responseData.SystemFingerprint.SystemEnclosureSerialNumber,
                                    responseData.SystemFingerprint.SystemDriveVolumeSerialNumber,
                                    responseData.SystemFingerprint.CpuProcessorId,
                                    responseData.SystemFingerprint.MacAddress,
                                    responseData.SystemFingerprint.MachineSid));
                            }
                            else if (responseData.Licenses.Exists(x => x.IsUseCountedLicense))
                            {
                                // Update checkout info for requested systems that have applicable use-counted license info
                                LicensingSystemFingerprint fingerprint = new LicensingSystemFingerprint(
                                    responseData.SystemFingerprint.MachineName,
                                    responseData.SystemFingerprint.SystemEnclosureSerialNumber,
                                    responseData.SystemFingerprint.SystemDriveVolumeSerialNumber,
                                    responseData.SystemFingerprint.CpuProcessorId,
                                    responseData.SystemFingerprint.MacAddress,
                                    responseData.SystemFingerprint.MachineSid);

                                // The entitlement server may have sent information about other systems. Find the
                                // ones that actually have check out info for this call to update.
                                CheckOutInfo currentCheckoutInfo = CheckOutInfoManager.FindMatchingCheckOutInfo(checkOutInfos, fingerprint);
                                // Entries with at least one use-counted license update only
                                // machines that already have a record in the checkout data read
                                // earlier. Entries holding only non-use-counted licenses change
                                // nothing.
                                if (currentCheckoutInfo != null)
                                {
                                    // The record keeps its license infos for other products:
                                    // product id differs case-insensitively, or version differs.
                                    // It takes this product's use-counted licenses from the
                                    // answer, enabled, with no service address and the use count
                                    // floored at zero. Example: record {P1, Q1} with answer {P2}
                                    // becomes {Q1, P2}.
                                    List<LicenseInfo> newLicenseInfos = new List<LicenseInfo>(currentCheckoutInfo.LicenseInfo.Where(x => string.Compare(x.License.Product.ProductId, request.Product.ProductId, true) != 0
                                            || x.License.Product.Version.CompareTo(request.Product.Version) != 0));
                                    newLicenseInfos.AddRange(responseData.Licenses.Where(x => string.Compare(x.Product.ProductId, request.Product.ProductId, true) == 0
                                            && x.Product.Version.CompareTo(request.Product.Version) == 0 && x.IsUseCountedLicense).Select(x => new LicenseInfo(
                                            EntitlementDomainTransformer.GetLicense(x),
                                            x.TotalUseCount,
                                            x.AllocatedToOtherServersUseCount,
                                            Math.Max(0, x.UseCount),
                                            true,
                                            null)));

                                    // The merged list replaces the record for that fingerprint.
                                    CheckOutInfoManager.Update(newLicenseInfos, fingerprint);

                                    // Non-use-counted licenses of this product in the same entry
                                    // are not stored. They are returned to the caller, keyed by
                                    // the client's fingerprint.
                                    grantedNonUseCountedLicenses.Add(fingerprint, responseData.Licenses.Where(x => string.Compare(x.Product.ProductId, request.Product.ProductId, true) == 0
                                        && x.Product.Version.CompareTo(request.Product.Version) == 0 && !x.IsUseCountedLicense).Select(x => new LicenseInfo(
                                        EntitlementDomainTransformer.GetLicense(x),
                                        x.TotalUseCount,
                                        x.AllocatedToOtherServersUseCount,
                                        Math.Max(0, x.UseCount),
                                        true,
                                        null)));
                                }
                            }
                        }

                        // Update site allocations with information from response from entitlement server
                        IEnumerable<LicenseInfo> updateLicenses = siteInfo.LicenseInfo.Where(
                            x => string.Compare(x.License.Product.ProductId, request.Product.ProductId, true) != 0
                            || x.License.Product.Version.CompareTo(request.Product.Version) != 0);

                        // Site license infos of other products are kept as they are; this
                        // product's are rebuilt from the answer below.
                        List<LicenseInfo> manageLicenses = updateLicenses != null ? updateLicenses.ToList<LicenseInfo>()
                                    : new List<LicenseInfo>();

                        // First throws if the answer has no entry for this server's fingerprint.
                        // The exception leaves the switch and reaches the caller's catch, which
                        // logs it and rethrows after the locks are released.
                        ReAllocateEntitlementsResponseData productResponse = response.ReAllocateEntitlementsReponseData.First(
                            x => LicensingSystemFingerprintHelper.AreFingerprintsEqual(new LicensingSystemFingerprint(
                                x.SystemFingerprint.MachineName,
                                x.SystemFingerprint.SystemEnclosureSerialNumber,
                                x.SystemFingerprint.SystemDriveVolumeSerialNumber,
                                x.SystemFingerprint.CpuProcessorId,
                                x.SystemFingerprint.MacAddress,
                                x.SystemFingerprint.MachineSid), licensingSystemFingerprint));

                        // Unless a consistency correction was sent to the entitlement server instead,
                        // update the local license info with the allocation from the response.
                        if (skipConsistencyCheck || !CheckServerAllocationAgainstCheckOutData(productResponse, initialServerAllocationRequests, licenseAllocationMode))
                        {
                            // Add in the allocation info
                            Dictionary<string, int> serverRequestedUseCounts = new Dictionary<string, int>();
                            // Requested counts are keyed by DomainIdentity from the post-update
                            // list. Dictionary.Add throws on a repeated key, so that list must
                            // hold each license only once.
                            serverAllocationRequests.ForEach(x => serverRequestedUseCounts.Add(x.License.DomainIdentity, x.UseCount));
                            // This product's licenses from this server's answer entry replace the
                            // stored ones. The requested count comes from the post-update list, or
                            // 0 when the license was not requested. Example: answer licenses L1
                            // and L2 with requests {L1: 2} store L1 with 2 and L2 with 0.
                            IEnumerable<LicenseInfo> updatedServerAllocationInfos = productResponse.Licenses.Where(x => string.Compare(x.Product.ProductId, request.Product.ProductId, true) == 0
                                    && x.Product.Version.CompareTo(request.Product.Version) == 0)
                                .Select(x => new LicenseInfo(
                                    EntitlementDomainTransformer.GetLicense(x),
                                    x.TotalUseCount,
                                    x.AllocatedToOtherServersUseCount,
                                    serverRequestedUseCounts.ContainsKey(x.DomainIdentity) ? serverRequestedUseCounts[x.DomainIdentity] : 0,
                                    true,
                                    null)); // We are receiving this response from the server, so there is no applicable licensing service

                            // Other products first, this product second; the whole list replaces
                            // the site licenses.
                            manageLicenses.AddRange(updatedServerAllocationInfos);

                            // Skipped when a correction was sent. That correction runs its own
                            // ProcessReAllocRequest, which writes site licenses when it succeeds.
                            SiteInfoManager.Update(manageLicenses);
                        }

                        // Success stores the MachineGuid from this server's answer entry and marks
                        // this call's time as the last update. It also sets the fifth argument one
                        // day ahead and records the fetched support-plan date.
                        ServerStatusInfoManager.Update(
                            new ServerStatusInfo(
                                serverStatusInfo.Product,
                                productResponse.MachineGuid,
                                licenseAllocationMode,
                                time,
                                time.AddDays(1),
                                supportPlanInvalidationDate,
                                serverStatusInfo.UseCountExceededOccurrences));
                        // Logged with the registration identity; the profile push below is not
                        // awaited.
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateSuccessful, siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName));

                        // Update the profile data
                        UpdateProfileDataArgs profileUpdateArgs = new UpdateProfileDataArgs
                        {
                            EntitlementServiceAddress = serverAddress,
                            ClientId = request.ClientId,
                            RegistrationName = request.RegistrationName,
                            Product = product,
                            ServerGuid = productResponse.MachineGuid,
                            SystemFingerprint = serverSystemFingerprint
                        };
                        // Profile data is pushed on a pool thread with the endpoint, registration,
                        // product, new MachineGuid and this server's fingerprint. The reply does
                        // not wait for it, and it may run after the locks are released.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ServerProfileDataManager.DoUpdateProfileData), profileUpdateArgs);
                        break;
                    // Unauthorized clears this product's licenses like the rejections above.
                    // Unlike them, it records this call's time as the last update and keeps the
                    // fetched support-plan date.
                    case PelraRo.Entitlement.Interfaces.UpdateEntitlementsResult.Unauthorized:
                        result = UpdateEntitlementsResult.NoLicense;
                        SiteInfoManager.ClearLicenseInfo(product);
                        CheckOutInfoManager.ClearLicenseInfo(product);
                        ServerStatusInfoManager.Update(
                            new ServerStatusInfo(
                                serverStatusInfo.Product,
                                serverStatusInfo.ServerGuid,
                                licenseAllocationMode,
                                time,
                                time.AddDays(1),
                                supportPlanInvalidationDate,
                                serverStatusInfo.UseCountExceededOccurrences));
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateUnauthorized));
                        break;
                    // Any other answer keeps the result at Success instead of Updated, clears the
                    // support-plan date and logs an unknown error, without touching license data.
                    default:
                        result = UpdateEntitlementsResult.Success;
                        ServerStatusInfoManager.Update(
                            new ServerStatusInfo(
                                serverStatusInfo.Product,
                                serverStatusInfo.ServerGuid,
                                licenseAllocationMode,
                                serverStatusInfo.LastUpdate,
                                time.AddDays(1),
                                DateTime.MinValue,
                                serverStatusInfo.UseCountExceededOccurrences));
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.AllocationAndInfoUpdateUnknownError));
                        break;
                }
            }

            // Every result other than Updated, communication errors included, checks how long ago
            // the last successful update happened.
            if (result != UpdateEntitlementsResult.Updated)
            {
                DateTime lastUpdateTime = serverStatusInfo.LastUpdate;
                // A LastUpdate of MinValue means no update has ever succeeded, and no overdue
                // entry is written.
                if (lastUpdateTime != DateTime.MinValue)
                {
                    TimeSpan span = time.Subtract(lastUpdateTime);
                    // Thresholds are whole days since the stored last update: 10 to 19 log a
                    // warning, 20 or more log a critical entry. Example: 12 days 5 hours gives
                    // span.Days 12 and a warning. 9 days 23 hours gives 9 and nothing.
                    if (span.Days >= 10 && span.Days < 20)
                    {
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.OverdueAllocationUpdateWarning));
                    }
                    else if (span.Days >= 20)
                    {
                        EventLogManager.Append(new EventLogEntry(time, EventLogEntryMessage.OverdueAllocationUpdateCritical));
                    }
                }
            }

            VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            return result;
        }

        /// <summary>Checks if the server allocation for each product license is consistent with the information
        /// in the checkout info, and if it is not, then it creates its own request to correct the inconsistency.</summary>
        /// <param name="serverResponseData">The response from the entitlement server for the allocation for the client</param>
        /// <param name="initialServerRequests">The use-count allocation information that was passed to the server.</param>
        /// <param name="licenseAllocationMode">The license allocation mode for the product on this entitlement client server.</param>
        /// <returns>Returns true if a correction was sent. Returns false if no updates were done.</returns>
        private bool CheckServerAllocationAgainstCheckOutData(ReAllocateEntitlementsResponseData serverResponseData, List<RequestedUseCountAllocation> initialServerRequests, LicenseAllocationMode licenseAllocationMode)
        {
            // Called only from the check-out and check-in path, under the caller's locks. It does
            // work only in RequestedUseCountsOnly mode and returns false at once in any other
            // mode.
            VerboseTrace.WriteLine(this, "invoked");
            bool localUpdateDone = false;
            if (licenseAllocationMode == LicenseAllocationMode.RequestedUseCountsOnly)
            {
                LicenseEqualityComparer licenseComparer = new LicenseEqualityComparer();
                // Counts, per license, how many checkout records list it, not the use counts
                // inside them. Example: three machines each holding L give L mapped to 3. The
                // comparer makes equal licenses share one key.
                Dictionary<License, int> totalAllocationForClientGuid = new Dictionary<License, int>(licenseComparer);
                IEnumerable<CheckOutInfo> checkOutInfos = CheckOutInfoManager.ReadCheckOutInfo();
                if (checkOutInfos != null)
                {
                    foreach (CheckOutInfo checkOutInfo in checkOutInfos)
                    {
                        foreach (LicenseInfo licenseInfo in checkOutInfo.LicenseInfo)
                        {
                            if (!totalAllocationForClientGuid.Keys.Contains(licenseInfo.License, licenseComparer))
                            {
                                totalAllocationForClientGuid[licenseInfo.License] = 1;
                            }
                            else
                            {
                                totalAllocationForClientGuid[licenseInfo.License] += 1;
                            }
                        }
                    }
                }

                bool massiveChangesDetected = false;
                List<LicenseInfo> newMachineLicenseInfo = new List<LicenseInfo>();
                // Each of this server's original requests is compared against the service's answer
                // and the checkout count.
                foreach (RequestedUseCountAllocation originalAllocRequest in initialServerRequests)
                {
                    License initialLicense = EntitlementDomainTransformer.GetLicense(originalAllocRequest.License);
                    // Only requests whose license object carries a positive UseCount are checked.
                    // The others are left out of the correction list entirely.
                    if (initialLicense.UseCount > 0)
                    {
                        int totalKnownAllocation = totalAllocationForClientGuid.Keys.Contains(initialLicense) ? totalAllocationForClientGuid[initialLicense] : 0;
                        PelraRo.Entitlement.Interfaces.License responseLicense = serverResponseData.Licenses.FirstOrDefault(x => licenseComparer.Equals(EntitlementDomainTransformer.GetLicense(x), initialLicense));
                        int responseLicenseUseCount = responseLicense != null ? responseLicense.UseCount : 0;

                        // A license is flagged when this server's original request exceeds the
                        // service's count for it plus the number of checkout records holding it.
                        // Example: request 5, answer 1, records 2 gives 5 > 3, so it is flagged.
                        // Request 3 with the same numbers is not flagged and keeps the answer's 1.
                        if (originalAllocRequest.UseCount > (responseLicenseUseCount + totalKnownAllocation))
                        {
                            // The client reports probably more allocations than the entitlement server knows.
                            // Must do sanity check, the entitlement server may have made a mistake, or maybe
                            // re-established connection with a home server that has been cut-off for a while.

                            massiveChangesDetected = true;
                            // A flagged entry asks for the license object's own UseCount minus the
                            // checkout count. That value comes from the license, not from the
                            // request's UseCount.
                            newMachineLicenseInfo.Add(new LicenseInfo(initialLicense, 0, 0, initialLicense.UseCount - totalKnownAllocation, true, null));
                        }
                        else
                        {
                            // Unflagged licenses keep the count the service just allocated.
                            newMachineLicenseInfo.Add(new LicenseInfo(initialLicense, 0, 0, responseLicenseUseCount, true, null));
                        }
                    }
                }

                // One flagged license is enough to send a request covering every checked license,
                // through UpdateEntitlementsForServerOnly. That call passes skipConsistencyCheck
                // true, so it cannot trigger another correction.
                if (massiveChangesDetected)
                {
                    List<RequestedUseCountAllocation> newMachineRequestLicenseInfo = new List<RequestedUseCountAllocation>(
                        newMachineLicenseInfo.Select(x => EntitlementDomainTransformer.GetRequestedUseCountAllocation(x)));

                    // First is safe here, because the flag is set only after an entry was added.
                    // The product is taken from that first entry.
                    UpdateEntitlementsForServerOnly(newMachineLicenseInfo.First().License.Product, newMachineRequestLicenseInfo);
                    localUpdateDone = true;
                }
            }

            VerboseTrace.WriteLine(this, "complete; result = {0}", localUpdateDone);
            return localUpdateDone;
        }

        /// <summary>Updates the entitlement information of the Entitlement Client Server, and also updates allocations (if needed) with the Entitlement Server</summary>
        /// <param name="product">The product</param>
        /// <param name="serverAllocationRequests">The list of requested use counts for the licenses installed on the ECS and the servers</param>
        /// <returns>Returns an enumeration indicating the result of the update</returns>
        private UpdateEntitlementsResult UpdateEntitlementsForServerOnly(Product product, List<RequestedUseCountAllocation> serverAllocationRequests)
        {
            // Sends only this server's entry and is used for consistency corrections. It has the
            // same setup as UpdateEntitlements, but no checkout refresh and no client entries.
            VerboseTrace.WriteLine(this, "{0} invoked", product);

            // Client mode returns before any lock or remote work.
            if (SiteInfoManager.IsClientMode())
            {
                return UpdateEntitlementsResult.InClientMode;
            }

            // Create a fingerprint in the entitlements hierarchy to represent the entitlement client server
            PelraRo.Entitlement.Interfaces.SystemFingerprint entitlementClientServerSystemFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint();
            string serviceName = null;
            string serviceDisplayName = null;
            ServiceConstants serviceConstants = ServiceUtils.GetServiceConstants();
            if (serviceConstants != null)
            {
                serviceName = serviceConstants.Name;
                serviceDisplayName = serviceConstants.DisplayName;
            }
            else
            {
                serviceName = entitlementClientServerSystemFingerprint.ServiceName;
                serviceDisplayName = entitlementClientServerSystemFingerprint.ServiceDisplayName;
            }
            PelraRo.Entitlement.Interfaces.SystemFingerprint entitlementClientserversystemFingerprint = new PelraRo.Entitlement.Interfaces.SystemFingerprint(
                entitlementClientServerSystemFingerprint.MachineName,
                entitlementClientServerSystemFingerprint.SystemEnclosureSerialNumber,
                entitlementClientServerSystemFingerprint.SystemDriveVolumeSerialNumber,
                entitlementClientServerSystemFingerprint.CpuProcessorId,
                entitlementClientServerSystemFingerprint.MacAddress,
                entitlementClientServerSystemFingerprint.MachineSid,
                serviceName,
                serviceDisplayName);
            UpdateEntitlementsResult result = UpdateEntitlementsResult.Success;
            // The lock and the precondition and mode handling follow UpdateEntitlements.
            LockManager.Lock(Locks.SiteInfo | Locks.CheckOutInfo);
            try
            {
                SiteInfo siteInfo = SiteInfoManager.ReadSiteInfo();
                IEnumerable<CheckOutInfo> checkOutInfos = CheckOutInfoManager.ReadCheckOutInfo();

                // Check preconditions
                if (String.IsNullOrEmpty(siteInfo.RegistrationInfo.ClientId) || String.IsNullOrEmpty(siteInfo.RegistrationInfo.RegistrationName))
                {
                    result = UpdateEntitlementsResult.SiteNotRegistered;
                }

                // Make sure that entitlement allocation mode is set
                ServerStatusInfo serverStatusInfo = ServerStatusInfoManager.ReadStatusInfo(product);
                LicenseAllocationMode origLicenseAllocationMode = serverStatusInfo.LicenseAllocationMode;
                if (origLicenseAllocationMode == LicenseAllocationMode.Unknown)
                {
                    origLicenseAllocationMode = LicenseAllocationMode.AllocationExceptRequestedUseCounts;
                    ServerStatusInfoManager.UpdateLicenseAllocationMode(product, origLicenseAllocationMode);
                }

                // Ask the server to do the update
                if (result == UpdateEntitlementsResult.Success)
                {
                    PelraRo.Entitlement.Interfaces.Product entitlementsProduct = EntitlementDomainTransformer.GetProduct(product);
                    List<ReAllocateEntitlementsRequestData> updateRequests = new List<ReAllocateEntitlementsRequestData>();
                    // The single entry carries the supplied requests in the entitlement form of
                    // the stored mode, with this server's ServerGuid.
                    updateRequests.Add(new ReAllocateEntitlementsRequestData(entitlementClientserversystemFingerprint, serverStatusInfo.ServerGuid,
                        serverAllocationRequests, EntitlementDomainTransformer.GetLicenseAllocationMode(origLicenseAllocationMode), true, Guid.Empty));

                    ReAllocateEntitlementsReq request = new ReAllocateEntitlementsReq(siteInfo.RegistrationInfo.ClientId, siteInfo.RegistrationInfo.RegistrationName, entitlementsProduct, updateRequests);

                    Dictionary<LicensingSystemFingerprint, IEnumerable<LicenseInfo>> grantedNonUseCountedLicenses;
                    // The same list is passed as both initial and post-update requests, and
                    // skipConsistencyCheck is true, so the service's answer is written to site
                    // data without another comparison.
                    result = ProcessReAllocRequest(product, request, serverStatusInfo, siteInfo, checkOutInfos, origLicenseAllocationMode, entitlementClientserversystemFingerprint, serverAllocationRequests, serverAllocationRequests, true, out grantedNonUseCountedLicenses);
                }
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
                throw;
            }
            finally
            {
                LockManager.Unlock(Locks.SiteInfo | Locks.CheckOutInfo);
                VerboseTrace.WriteLine(this, "{0} complete; result = {1}", product, result);
            }

            return result;
        }

        /// <summary>Updates licensing information if the entitlement status says it should be done</summary>
        private void UpdateEntitlementsIfNeeded(Product product)
        {
            VerboseTrace.WriteLine(this, "invoked");

            // ServerStatusInfoManager.ShouldUpdateEntitlmentInfo decides whether a refresh is due.
            if (ServerStatusInfoManager.ShouldUpdateEntitlmentInfo(product))
            {
                VerboseTrace.WriteLine(this, "starting worker thread");
                // UpdateEntitlements runs on a pool thread, and the caller's reply does not wait
                // for it.
                ThreadPool.QueueUserWorkItem(new WaitCallback(DoUpdateEntitlements), product);
            }

            VerboseTrace.WriteLine(this, "complete");
        }

        /// <summary>Updates licensing information if the entitlement status says it should be done for the products represented by the licenses,</summary>
        private void UpdateEntitlementsIfNeeded(IEnumerable<License> licenses)
        {
            // Each distinct product among the licenses gets one check, using
            // ProductEqualityComparer. An empty list queues nothing.
            foreach (Product p in licenses.Select(x => x.Product).Distinct(new ProductEqualityComparer()))
            {
                UpdateEntitlementsIfNeeded(p);
            }
        }
        /// <summary>Updates licensing information if the entitlement status says it should be done for the products represented by the license use tokens,</summary>
        private void UpdateEntitlementsIfNeeded(IEnumerable<LicenseUseToken> licenseUseTokens)
        {
            // Same as the license overload, with products taken from the tokens' licenses.
            foreach (Product p in licenseUseTokens.Select(x => x.License.Product).Distinct(new ProductEqualityComparer()))
            {
                UpdateEntitlementsIfNeeded(p);
            }
        }

        /// <summary>Performs the actual work of updating entitlements for the specified product</summary>
        /// <param name="productAsObject">The object representing the product for which to update entitlements</param>
        private void DoUpdateEntitlements(object productAsObject)
        {
            VerboseTrace.WriteLine(this, "invoked");
            try
            {
                // Runs on a pool thread, so every exception is logged and swallowed here, since an
                // unhandled exception on a pool thread would end the process. An argument that is
                // not a Product becomes null through as.
                UpdateEntitlements(productAsObject as Product);
            }
            catch (Exception ex)
            {
                ErrorTrace.WriteException(this, ex);
            }

            VerboseTrace.WriteLine(this, "complete");
        }

        /// <summary>
        /// Decides recursively whether a license counts. It needs a descriptor, and every
        /// dependency that descriptor names must be in the given set and satisfied in turn. A
        /// descriptor with no dependencies makes the license count. Example: A needs B and B needs
        /// C; in {A, B, C} with all descriptors A is true, and in {A, B} both are false.
        /// </summary>
        private bool LicenseDependenciesAreSatisfied(License license, IEnumerable<License> licenses, IEnumerable<LicenseDescriptor> licenseDescriptors)
        {
            bool dependenciesAreSatisfied = true;
            // SingleOrDefault throws if two descriptors share the license's identity. The same
            // holds below when two licenses in the set share one dependency identity.
            LicenseDescriptor descriptor = licenseDescriptors.SingleOrDefault(x => x.LicenseDomainIdentity == license.DomainIdentity);
            if (descriptor != null)
            {
                // The flag is part of the loop condition, so checking stops at the first unmet
                // dependency.
                for (int index = 0; dependenciesAreSatisfied && (index < descriptor.DependencyDomainIdentities.Count()); index++)
                {
                    string dependencyLicenseDomainIdentity = descriptor.DependencyDomainIdentities.ElementAt(index);
                    // A dependency is looked up only in the set passed in, so the result depends
                    // on which licenses the caller groups together.
                    License dependencyLicense = licenses.SingleOrDefault(x => x.DomainIdentity == dependencyLicenseDomainIdentity);

                    // All dependency licenses for this license must be present for this license to count for products and features.
                    if (dependencyLicense == null || !LicenseDependenciesAreSatisfied(dependencyLicense, licenses, licenseDescriptors))
                    {
                        dependenciesAreSatisfied = false;
                    }
                }
            }
            else // the descriptor is not known, so the dependencies cannot be checked. return false.
            {
                // Without a descriptor nothing can be checked, so the license does not count.
                dependenciesAreSatisfied = false;
            }

            return dependenciesAreSatisfied;
        }
    }
}
