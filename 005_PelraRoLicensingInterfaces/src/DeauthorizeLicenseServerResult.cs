using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an enumeration of deauthorize license server results.
    /// </summary>
    [DataContract]
    public enum DeauthorizeLicenseServerResult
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
        Deauthorized,
        [EnumMember]
        EntitlementManagementSystemBelievesSiteNotRegistered,
        [EnumMember]
        InClientMode,
        [EnumMember]
        NotAbleToContactEntitlementManagementSystem,
        [EnumMember]
        ServerNotKnown,
        [EnumMember]
        SiteNotRegistered,
    }
}
