using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// An enumeration of authorization statuses indicating whether an operation
    /// is authorized.
    /// </summary>
    [DataContract]
    public enum AuthorizationStatus
    {
        /// <summary>
        /// Unused.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// The operation is authorized.
        /// </summary>
        [EnumMember]
        Authorized,
        /// <summary>
        /// The license is unknown to the server.
        /// </summary>
        [EnumMember]
        UnknownLicense,
        /// <summary>
        /// The server has no uses remaining on the license.
        /// </summary>
        [EnumMember]
        NoUsesAvailable, 
        /// <summary>
        /// The license has expired.
        /// </summary>
        [EnumMember]
        LicenseExpired,
        /// <summary>
        /// The license is no longer enabled.
        /// </summary>
        [EnumMember]
        LicenseNotEnabled,
        /// <summary>
        /// The feature is unknown to the server.
        /// </summary>
        [EnumMember]
        UnknownFeature,
        /// <summary>
        /// The operation is not authorized because the required license
        /// hasn't been acquired by the service.
        /// </summary>
        [EnumMember]
        RequiredLicenseNotAcquired,
        /// <summary>
        /// The names under which the main program reads NoUsesAvailable and LicenseNotEnabled
        /// (same values, not sent as names of their own).
        /// </summary>
        CannotGetGuaranteedResponse = NoUsesAvailable,
        OperationDeniedForOriginator = LicenseNotEnabled,
    }
}
