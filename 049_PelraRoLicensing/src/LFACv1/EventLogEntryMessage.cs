// The v1 (LFAC) form of EventLogEntryMessage, read only by the v1 data store upgrader; the members are those of
// PelraRo.Licensing.Interfaces.EventLogEntryMessage, to which the upgrader casts by number.
using System.Runtime.Serialization;

namespace Sage.LS2.LFAC.Interfaces
{
    /// <summary>
    /// No member sets a value, so each one takes its position in the list: None is 0, LogCleared is
    /// 1, and so on in order. The numeric cast maps a v1 entry to the member with that same number,
    /// so inserting, removing or reordering a member here changes what every later stored value
    /// turns into.
    /// </summary>
    [DataContract(Namespace = LFACv1.Namespace)]
    public enum EventLogEntryMessage
    {
        /// <summary>
        /// EnumMember without a Value makes each contract name equal to the member name, and stored
        /// v1 data is read back by those exact names. The data contract serializer fails on a name
        /// it does not know, so renaming a member would make matching entries unreadable.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        LogCleared,
        [EnumMember]
        UpdateEntitlements,
        [EnumMember]
        UpdateEntitlementsFailed_ConnectToServer,
        [EnumMember]
        UpdateEntitlementsFailed_InvalidRegistrationInfo,
        [EnumMember]
        UpdateEntitlementsFailed_WrongMachine,
        [EnumMember]
        UpdateEntitlementsFailed_WrongRegistrationInfoForServer,
        [EnumMember]
        UpdateEntitlementsFailed_NoUses,
        [EnumMember]
        UpdateEntitlementsFailed_Unknown,
        [EnumMember]
        DeauthorizeServer,
        [EnumMember]
        DeauthorizeServerFailed_ConnectToServer,
        [EnumMember]
        DeauthorizeServerFailed_InvalidRegistrationInfo,
        [EnumMember]
        DeauthorizeServerFailed_WrongMachine,
        [EnumMember]
        DeauthorizeServerFailed_WrongRegistrationInfoForServer,
        [EnumMember]
        DeauthorizeServerFailed_Unknown,
        [EnumMember]
        RequestExceededUseCount,
        [EnumMember]
        ExpiredLicense,
        [EnumMember]
        PhoneHome_Gentle,
        [EnumMember]
        PhoneHome_Important,
        [EnumMember]
        InvalidSystemFingerprint_LicensesInvalidated,
        /// <summary>
        /// UpdateEntitlementsForClient is 20, and its six failure members take 21 to 26. The
        /// checkin and checkout members close the list at 27 and 28.
        /// </summary>
        [EnumMember]
        UpdateEntitlementsForClient,
        [EnumMember]
        UpdateEntitlementsForClientFailed_ConnectToServer,
        [EnumMember]
        UpdateEntitlementsForClientFailed_InvalidRegistrationInfo,
        [EnumMember]
        UpdateEntitlementsForClientFailed_WrongMachine,
        [EnumMember]
        UpdateEntitlementsForClientFailed_WrongRegistrationInfoForServer,
        [EnumMember]
        UpdateEntitlementsForClientFailed_NoUses,
        [EnumMember]
        UpdateEntitlementsForClientFailed_Unknown,
        [EnumMember]
        UpdateEntitlementsForCheckin,
        [EnumMember]
        UpdateEntitlementsForCheckout,
    }
}
