// The v1 (LFAC) form of LicenseAllocationMode, read only by the v1 data store upgrader; the members are those of
// PelraRo.Licensing.Interfaces.LicenseAllocationMode, to which the upgrader casts by number.
using System.Runtime.Serialization;

namespace Sage.LS2.LFAC.Interfaces
{
    [DataContract(Namespace = LFACv1.Namespace)]
    public enum LicenseAllocationMode
    {
        [EnumMember]
        None,
        [EnumMember]
        RequestedUseCountsOnly,
        [EnumMember]
        AllAvailableUseCounts,
    }
}
