/*
 * Outcome codes sent by member name under the shared service namespace, so renaming a member
 * changes what travels between client and service.
 */
namespace PelraRo.Entitlement.Interfaces
{
    using System.Runtime.Serialization;

    /// <summary>
    /// EntitlementService.GetMaintenanceContract Result Code
    /// </summary>
    [DataContract(Namespace = Constants.SERVICE_NAMESPACE)]
    public enum GetMaintenanceContractResult
    {
        [EnumMember]
        None,

        [EnumMember]
        UnknownRegistrationInfo,

        [EnumMember]
        NoContractAvailable,

        [EnumMember]
        Success,
        /// <summary>
        /// Declared after Success, this member has the integer value 4; adding new codes at the end
        /// keeps the existing values unchanged.
        /// </summary>
        [EnumMember]
        SupportPlanExpired,
    }
}
