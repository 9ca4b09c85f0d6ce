// The v1 (LFAC) form of ClientType, read only by the v1 data store upgrader; the members are those of
// PelraRo.Licensing.Interfaces.ClientType, to which the upgrader casts by number.
using System.Runtime.Serialization;

namespace Sage.LS2.LFAC.Interfaces
{
    [DataContract(Namespace = LFACv1.Namespace)]
    public enum ClientType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        SageInteroperability,
        [EnumMember]
        SageApplication,
        [EnumMember]
        ThirdParty,
    }
}
