/*
 * Result codes returned by both DeauthorizeServer and DeauthorizeMultipleServers on
 * IEntitlementService, so one code has to describe a whole batch as well as a single server.
 */
namespace PelraRo.Entitlement.Interfaces
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Entitlement.DeauthorizeServer Result Code
    /// </summary>
    [DataContract(Namespace = Constants.SERVICE_NAMESPACE)]
    public enum DeauthorizeServerResult
    {
        /// <summary>
        /// Declared first, so None is the value 0 and the default of an unset field.
        /// </summary>
        [EnumMember]
        None,

        [EnumMember]
        UnknownRegistrationInfo,

        [EnumMember]
        ServerNotAuthorized,

        [EnumMember]
        WrongRegistrationInfoForServer,

        [EnumMember]
        Success,
        [EnumMember]
        ClientNotBelievedRegistered,
        [EnumMember]
        DeauthorizationFailure,
        [EnumMember]
        ServerNotKnown,
        [EnumMember]
        Unknown,
    }
}
