using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an enumeration of license server event log entry messages.
    /// </summary>
    [DataContract]
    public enum EventLogEntryMessage
    {
        /// <summary>
        /// None.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// The event log was cleared.
        /// </summary>
        [EnumMember]
        LogCleared,
        /// <summary>
        /// The license server entitlements were updated successfully (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlements,
        /// <summary>
        /// The license server entitlements update failed due to not being able
        /// to contact the entitlement server (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsFailed_ConnectToServer,
        /// <summary>
        /// The license server entitlements update failed due to invalid
        /// registration info (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsFailed_InvalidRegistrationInfo,
        /// <summary>
        /// The license server entitlements update failed due to being
        /// run on the wrong machine (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsFailed_WrongMachine,
        /// <summary>
        /// The license server entitlements update failed due to duplicate
        /// registration info (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsFailed_WrongRegistrationInfoForServer,
        /// <summary>
        /// The license server entitlements update failed due to running
        /// out of uses (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsFailed_NoUses,
        /// <summary>
        /// The license server entitlements update failed for an unknown
        /// reason (with no arguments).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsFailed_Unknown,
        /// <summary>
        /// The license server deauthorize was successful (with no arguments).
        /// </summary>
        [EnumMember]
        DeauthorizeServer,
        /// <summary>
        /// The license server deauthorization failed due to not being able
        /// to contact the entitlement server (with no arguments).
        /// </summary>
        [EnumMember]
        DeauthorizeServerFailed_ConnectToServer,
        /// <summary>
        /// The license server deauthorization failed due to invalid
        /// registration info (with no arguments).
        /// </summary>
        [EnumMember]
        DeauthorizeServerFailed_InvalidRegistrationInfo,
        /// <summary>
        /// The license server deauthorization failed due to being
        /// run on the wrong machine (with no arguments).
        /// </summary>
        [EnumMember]
        DeauthorizeServerFailed_WrongMachine,
        /// <summary>
        /// The license server deauthorization failed due to duplicate
        /// registration info (with no arguments).
        /// </summary>
        [EnumMember]
        DeauthorizeServerFailed_WrongRegistrationInfoForServer,
        /// <summary>
        /// The license server deauthorization failed for an unknown
        /// reason (with no arguments).
        /// </summary>
        [EnumMember]
        DeauthorizeServerFailed_Unknown,
        /// <summary>
        /// A request for a license use from a client exceeded the
        /// maximum number of uses allowed by the specified license
        /// (with two arguments - license, client guid).
        /// </summary>
        [EnumMember]
        RequestExceededUseCount,
        /// <summary>
        /// A license has expired (with one argument - license).
        /// </summary>
        [EnumMember]
        ExpiredLicense,
        /// <summary>
        /// The system fingerprint is out of sync with the license server.
        /// The license server will phone home at some point soon.
        /// </summary>
        [EnumMember]
        PhoneHome_Gentle,
        /// <summary>
        /// The system fingerprint is out of sync with the license server.
        /// It is not likely that client licenses will be valid.
        /// The license server will phone home soon.
        /// </summary>
        [EnumMember]
        PhoneHome_Important,
        /// <summary>
        /// The system fingerprint is out of sync with the license server.
        /// All client licenses have been invalidated.
        /// The license server will phone home soon.
        /// </summary>
        [EnumMember]
        InvalidSystemFingerprint_LicensesInvalidated,
        /// <summary>
        /// A client updated entitlements request succeeded (with two arguments - product, client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClient,
        /// <summary>
        /// A client entitlements update failed due to not being able
        /// to contact the entitlement server (with one argument - client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClientFailed_ConnectToServer,
        /// <summary>
        /// A client entitlements update failed due to invalid
        /// registration info (with one argument - client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClientFailed_InvalidRegistrationInfo,
        /// <summary>
        /// A client entitlements update failed due to being
        /// run on the wrong machine (with one argument - client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClientFailed_WrongMachine,
        /// <summary>
        /// A client entitlements update failed due to duplicate
        /// registration info (with one argument - client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClientFailed_WrongRegistrationInfoForServer,
        /// <summary>
        /// A client entitlements update failed due to running
        /// out of uses (with one argument - client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClientFailed_NoUses,
        /// <summary>
        /// A client entitlements update failed for an unknown
        /// reason (with one argument - client guid).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClientFailed_Unknown,
        /// <summary>
        /// A client uses checked in (with five arguments - product, client guid, user name, machine name, session id).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForCheckin,
        /// <summary>
        /// A client uses checked out (with five arguments - product, client guid, user name, machine name, session id).
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForCheckout,
        [EnumMember]
        AllocationAndInfoUpdateClientNotAuthorized,
        [EnumMember]
        AllocationAndInfoUpdateClientSiteNotKnown,
        [EnumMember]
        AllocationAndInfoUpdateClientSiteNotRegisteredBelieved,
        [EnumMember]
        AllocationAndInfoUpdateCommunicationError,
        [EnumMember]
        AllocationAndInfoUpdateSuccessful,
        [EnumMember]
        AllocationAndInfoUpdateUnauthorized,
        [EnumMember]
        AllocationAndInfoUpdateUnknownError,
        [EnumMember]
        CheckInSuccessful,
        [EnumMember]
        CheckOutSuccessful,
        [EnumMember]
        ClientCheckInPerformed,
        [EnumMember]
        ClientCheckOutPerformed,
        [EnumMember]
        DeauthorizeClientNotBelievedRegistered,
        [EnumMember]
        DeauthorizeCommunicationError,
        [EnumMember]
        DeauthorizeDeauthorizationFailure,
        [EnumMember]
        DeauthorizeRespFromServerIsUnknown,
        [EnumMember]
        DeauthorizeServerNotKnown,
        [EnumMember]
        DeauthorizeSuccess,
        [EnumMember]
        EventLogCleared,
        [EnumMember]
        InvalidSystemFingerprint,
        [EnumMember]
        LicenseNotAvailable,
        [EnumMember]
        LicenseRequestSucceeded,
        [EnumMember]
        OverdueAllocationUpdateCritical,
        [EnumMember]
        OverdueAllocationUpdateWarning,
        [EnumMember]
        UseCountExceeded,
    }
}
