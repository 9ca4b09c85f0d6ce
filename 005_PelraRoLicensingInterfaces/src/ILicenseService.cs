using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// The web service interface for the licensing service.
    /// </summary>
    [ServiceContract(
        Namespace = Constants.SERVICE_NAMESPACE)]
    public interface ILicenseService
    {
        /// <summary>
        /// Gets the registration info for the licensed product.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        RegistrationInfo GetRegistrationInfo();
        
        /// <summary>
        /// Gets the checked out licensed info for installed client licenses.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<CheckOutInfo> GetCheckOutInfo();
        
        /// <summary>
        /// Gets the checked out licensed info for installed client licenses 
        /// associated with a particular client.
        /// </summary>
        /// <param name="clientRequestContext"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        CheckOutInfo GetCheckOutInfoForClient(ClientRequestContext clientRequestContext);

        /// <summary>
        /// Gets the license use tokens for checked out installed client licenses 
        /// associated with a particular client.
        /// </summary>
        /// <param name="clientRequestContext"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<LicenseUseToken> GetCheckOutTokensForClient(ClientRequestContext clientRequestContext);

        /// <summary>
        /// Gets the license use tokens for installed client licenses 
        /// associated with a particular client.
        /// </summary>
        /// <param name="clientRequestContext"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<LicenseUseToken> GetRequestedUsesForClient(ClientRequestContext clientRequestContext);
            
        /// <summary>
        /// Updates the registration info for the licensed product.
        /// </summary>
        /// <remarks>
        /// Forces a license synchronization with the entitlement
        /// server so a registered environment doesn't require a
        /// separate update entitlements call.
        /// </remarks>
        /// <param name="registrationInfo"></param>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        void UpdateRegistrationInfo(
            RegistrationInfo registrationInfo);
       
        /// <summary>
        /// Deauthorizes the license server.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        [OperationContract]
        DeauthorizeLicenseServerResult DeauthorizeLicenseServer(
            Product product);
        
        /// <summary>
        /// Gets the server status info for the license server.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        ServerStatusInfo GetServerStatusInfo(
            Product product);
        
        /// <summary>
        /// Updates the installed license to be enabled or disabled.
        /// </summary>
        /// <param name="license"></param>
        /// <param name="enabled"></param>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        void EnableInstalledLicense(
            License license,
            Boolean enabled);

        /// <summary>
        /// Updates the license server allocation mode to allocate from
        /// all available use counts.
        /// </summary>
        /// <param name="product"></param>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        void SetAllocationModeToAll(
            Product product);
        
        /// <summary>
        /// Updates the license server allocation mode to allocate only
        /// from the requested use counts.
        /// </summary>
        /// <param name="product"></param>
        /// <param name="requests"></param>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        void SetAllocationModeToRequestedUseCountsOnly(
            Product product,
            IEnumerable<RequestedUseCountAllocation> requests);
        
        /// <summary>
        /// Instructs the license server to update it's state from the entitlement server.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        UpdateEntitlementsResult UpdateEntitlements(
            Product product);

        /// <summary>
        /// Gets the currently granted licensed product user contexts.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<GrantedUserContext> GetGrantedUserContexts(
            Product product);
        
        /// <summary>
        /// Gets the current event log entries.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<EventLogEntry> GetEventLogEntries();

        /// <summary>
        /// Clear all current event log entries.
        /// </summary>
        [OperationContract]
        void ClearEventLogEntries();

        /// <summary>
        /// Gets the installed licenses for the product.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<LicenseInfo> GetInstalledLicenseInfo(
            Product product);

        /// <summary>
        /// Gets the licensed features for licenses.
        /// </summary>
        /// <param name="licenses"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<Feature> GetFeaturesForLicenses(
            IEnumerable<License> licenses);

        /// <summary>
        /// Requests license uses.
        /// </summary>
        /// <param name="clientRequestContext"></param>
        /// <param name="licenses"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<LicenseUseToken> RequestUses(
            ClientRequestContext clientRequestContext,
            IEnumerable<License> licenses);

        /// <summary>
        /// Requests check out of licenses.
        /// </summary>
        /// <param name="product"></param>
        /// <param name="clientRequestContext"></param>
        /// <param name="originalLicenseInfos"></param>
        /// <param name="checkOutUseTokens"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        CheckOutResults UpdateAllocationAndCheckOut(
            Product product,
            ClientRequestContext clientRequestContext,
            IEnumerable<LicenseInfo> originalLicenseInfos,
            IEnumerable<LicenseUseToken> checkOutUseTokens);

        /// <summary>
        /// Requests check in of licenses.
        /// </summary>
        /// <param name="product"></param>
        /// <param name="clientRequestContext"></param>
        /// <param name="originalLicenseInfos"></param>
        /// <param name="checkInUseTokens"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        Guid UpdateAllocationAndCheckIn(
            Product product,
            ClientRequestContext clientRequestContext,
            IEnumerable<LicenseInfo> originalLicenseInfos,
            IEnumerable<LicenseUseToken> checkInUseTokens);

        /// <summary>
        /// Checks out uses from the license server.
        /// </summary>
        /// <param name="existingUseTokens"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        IEnumerable<LicenseUseToken> CheckOutUses(
            IEnumerable<LicenseUseToken> existingUseTokens);

        /// <summary>
        /// Checks in uses to the license server.
        /// </summary>
        /// <param name="existingUseTokens"></param>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        void CheckInUses(
            IEnumerable<LicenseUseToken> existingUseTokens);

        /// <summary>
        /// Renews uses with the license server.
        /// </summary>
        /// <param name="licenseUseTokens"></param>
        [OperationContract(IsOneWay=true)]
        void RenewUses(
            IEnumerable<LicenseUseToken> licenseUseTokens);
        
        /// <summary>
        /// Relinquishes uses with the license server.
        /// </summary>
        /// <param name="licenseUseTokens"></param>
        [OperationContract(IsOneWay=true)]
        void RelinquishUses(
            IEnumerable<LicenseUseToken> licenseUseTokens);

        /// <summary>
        /// Gets the authorization status of a client operation given a
        /// request context.
        /// </summary>
        /// <param name="clientRequestContext"></param>
        /// <param name="feature"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        AuthorizationStatus GetAuthorizationStatus(
            ClientRequestContext clientRequestContext,
            Feature feature);

        /// <summary>
        /// Returns whether the use represented by a license use token is authorized.
        /// </summary>
        /// <param name="licenseUseToken"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(InvalidLicenseStateFault))]
        Boolean IsUseAuthorized(
            LicenseUseToken licenseUseToken);
   }
}
