using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an enumeration of update entitlements results.
    /// </summary>
    [DataContract]
    public enum UpdateEntitlementsResult
    {
        /// <summary>
        /// Unused.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Failed to contact the entitlement server.
        /// </summary>
        [EnumMember]
        FailedToContactEntitlementServer,
        /// <summary>
        /// The registration info is unknown.
        /// </summary>
        [EnumMember]
        UnknownRegistrationInfo,
        /// <summary>
        /// The server is not authorized.
        /// </summary>
        [EnumMember]
        ServerNotAuthorized,
        /// <summary>
        /// The registration info is not correct for the installed license server.
        /// </summary>
        [EnumMember]
        WrongRegistrationInfoForServer,
        /// <summary>
        /// There are no uses remaining on the entitlements file.
        /// </summary>
        [EnumMember]
        NoUsesAvailable,
        /// <summary>
        /// Success.
        /// </summary>
        [EnumMember]
        Success,
        /// <summary>
        /// The ClientLicenseService is not allowed to perform the requested action.
        /// </summary>
        [EnumMember]
        ActionNotAllowedForClientLicenseService,
        [EnumMember]
        InClientMode,
        [EnumMember]
        NoLicense,
        [EnumMember]
        RegistrationRejected,
        [EnumMember]
        SiteNotKnown,
        [EnumMember]
        SiteNotRegistered,
        [EnumMember]
        Updated,
        [EnumMember]
        CommunicationError,
    }
}
