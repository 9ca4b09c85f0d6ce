/*
 * Result codes sent by member name under the shared service namespace, because each member carries
 * EnumMember; None, declared first, is the zero default.
 */
namespace PelraRo.Entitlement.Interfaces
{
    using System.Runtime.Serialization;

    /// <summary>
    /// EntitlementService.UpdateEntitlements Result Code
    /// </summary>
    [DataContract(Namespace = Constants.SERVICE_NAMESPACE)]
    public enum UpdateEntitlementsResult
    {
        [EnumMember]
        None,

        [EnumMember]
        UnknownRegistrationInfo,

        [EnumMember]
        ServerNotAuthorized,

        [EnumMember]
        WrongRegistrationInfoForServer,

        [EnumMember]
        NoUsesAvailable,

        [EnumMember] 
        UnknownParentService, 

        /// <summary>
        /// Success is value 6 and is not last: five more codes follow it with values 7 to 11, so
        /// new members belong at the end to keep these numbers.
        /// </summary>
        [EnumMember]
        Success,
        [EnumMember]
        ClientNotAuthorized,
        [EnumMember]
        ClientSiteNotKnown,
        [EnumMember]
        ClientSiteNotRegistered,
        [EnumMember]
        InvalidRequest,
        [EnumMember]
        Unauthorized,
    }
}
