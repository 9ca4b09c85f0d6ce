/*
 * Gives the web API a client proxy for the remote license service. Every license operation, from
 * registration and server status through allocation, check-out, check-in, renewal and
 * authorization queries, is passed unchanged to the WCF channel that ClientBase builds for the
 * service contract. Each result or exception comes back to the caller unaltered. Create builds one
 * in code, pairing a NetTcp binding with a given address, while the other constructors read
 * binding and address from application configuration. An instance holds one channel, so its calls
 * share that connection, and the caller owns the instance's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using PelraRo.Licensing.Interfaces;
namespace NorveTor.WebApi.Infrastructure.Licensing
{
    [ExcludeFromCodeCoverage]
    public class LicenseServiceClient : ClientBase<ILicenseService>, ILicenseService
    {
        /// <summary>
        /// The parameterless and name-based constructors take binding and address from the client
        /// endpoint section of the application configuration. The name selects one endpoint
        /// element, and a remoteAddress argument replaces the configured address.
        /// </summary>
        public LicenseServiceClient()
        {
        }

        public LicenseServiceClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public LicenseServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LicenseServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public LicenseServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Builds a client without configuration. Only the address varies between callers and the
        /// binding is fixed here, so the server must expose a NetTcp endpoint with matching
        /// settings.
        /// </summary>
        public static LicenseServiceClient Create(EndpointAddress endpointAddress)
        {
            // SecurityMode.None turns off transport and message security, and the second argument
            // turns on reliable sessions. The receive limit is raised from the default 65536 bytes
            // to int.MaxValue, so large replies such as long license lists or event logs are not
            // rejected for size.
            var binding = new NetTcpBinding(SecurityMode.None, true) { MaxReceivedMessageSize = 2147483647 };
            return new LicenseServiceClient(binding, endpointAddress);
        }

        #region Delegation Implementation Methods

        /// <summary>
        /// Each member below forwards its arguments to the same-named operation on Channel and
        /// returns its result. The first access to Channel opens the client if it was not already
        /// open. Communication failures and service faults surface as exceptions from these calls.
        /// </summary>
        public RegistrationInfo GetRegistrationInfo()
        {
            return this.Channel.GetRegistrationInfo();
        }

        public IEnumerable<CheckOutInfo> GetCheckOutInfo()
        {
            return this.Channel.GetCheckOutInfo();
        }

        public CheckOutInfo GetCheckOutInfoForClient(ClientRequestContext clientRequestContext)
        {
            return this.Channel.GetCheckOutInfoForClient(clientRequestContext);
        }

        public IEnumerable<LicenseUseToken> GetCheckOutTokensForClient(ClientRequestContext clientRequestContext)
        {
            return this.Channel.GetCheckOutTokensForClient(clientRequestContext);
        }

        public IEnumerable<LicenseUseToken> GetRequestedUsesForClient(ClientRequestContext clientRequestContext)
        {
            return this.Channel.GetRequestedUsesForClient(clientRequestContext);
        }

        public void UpdateRegistrationInfo(RegistrationInfo registrationInfo)
        {
            this.Channel.UpdateRegistrationInfo(registrationInfo);
        }

        public ServerStatusInfo GetServerStatusInfo(Product product)
        {
            return this.Channel.GetServerStatusInfo(product);
        }

        public void EnableInstalledLicense(License license, bool enabled)
        {
            this.Channel.EnableInstalledLicense(license, enabled);
        }

        public void SetAllocationModeToAll(Product product)
        {
            this.Channel.SetAllocationModeToAll(product);
        }

        public void SetAllocationModeToRequestedUseCountsOnly(Product product, IEnumerable<RequestedUseCountAllocation> requests)
        {
            this.Channel.SetAllocationModeToRequestedUseCountsOnly(product, requests);
        }

        public UpdateEntitlementsResult UpdateEntitlements(Product product)
        {
            return this.Channel.UpdateEntitlements(product);
        }

        public DeauthorizeLicenseServerResult DeauthorizeLicenseServer(Product product)
        {
            return this.Channel.DeauthorizeLicenseServer(product);
        }

        public IEnumerable<GrantedUserContext> GetGrantedUserContexts(Product product)
        {
            return this.Channel.GetGrantedUserContexts(product);
        }

        public IEnumerable<EventLogEntry> GetEventLogEntries()
        {
            return this.Channel.GetEventLogEntries();
        }

        public void ClearEventLogEntries()
        {
            this.Channel.ClearEventLogEntries();
        }

        public IEnumerable<LicenseInfo> GetInstalledLicenseInfo(Product product)
        {
            return this.Channel.GetInstalledLicenseInfo(product);
        }

        public IEnumerable<Feature> GetFeaturesForLicenses(IEnumerable<License> licenses)
        {
            return this.Channel.GetFeaturesForLicenses(licenses);
        }

        public IEnumerable<LicenseUseToken> RequestUses(ClientRequestContext userToken, IEnumerable<License> licenseTokens)
        {
            return this.Channel.RequestUses(userToken, licenseTokens);
        }

        public CheckOutResults UpdateAllocationAndCheckOut(Product product, ClientRequestContext clientRequestContext, IEnumerable<LicenseInfo> originalLicenseInfos, IEnumerable<LicenseUseToken> checkOutUseTokens)
        {
            return this.Channel.UpdateAllocationAndCheckOut(product, clientRequestContext, originalLicenseInfos, checkOutUseTokens);
        }

        public Guid UpdateAllocationAndCheckIn(Product product, ClientRequestContext clientRequestContext, IEnumerable<LicenseInfo> originalLicenseInfos, IEnumerable<LicenseUseToken> checkInUseTokens)
        {
            return this.Channel.UpdateAllocationAndCheckIn(product, clientRequestContext, originalLicenseInfos, checkInUseTokens);
        }

        public IEnumerable<LicenseUseToken> CheckOutUses(IEnumerable<LicenseUseToken> existingUseTokens)
        {
            return this.Channel.CheckOutUses(existingUseTokens);
        }

        public void CheckInUses(IEnumerable<LicenseUseToken> existingUseTokens)
        {
            this.Channel.CheckInUses(existingUseTokens);
        }

        public void RenewUses(IEnumerable<LicenseUseToken> licenseUseTokens)
        {
            this.Channel.RenewUses(licenseUseTokens);
        }

        public void RelinquishUses(IEnumerable<LicenseUseToken> licenseUseTokens)
        {
            this.Channel.RelinquishUses(licenseUseTokens);
        }

        public AuthorizationStatus GetAuthorizationStatus(ClientRequestContext licenseUseContext, Feature feature)
        {
            return this.Channel.GetAuthorizationStatus(licenseUseContext, feature);
        }

        public bool IsUseAuthorized(LicenseUseToken licenseUseToken)
        {
            return this.Channel.IsUseAuthorized(licenseUseToken);
        }

        #endregion
    }
}
