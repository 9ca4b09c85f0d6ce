using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an enumeration of license allocation modes.
    /// </summary>
    [DataContract]
    public enum LicenseAllocationMode
    {
        /// <summary>
        /// Unused.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Allow only license requests that match the requested use counts in the entitlement file.
        /// </summary>
        [EnumMember]
        RequestedUseCountsOnly,
        /// <summary>
        /// Allow license requests from all available use count levels in the entitlement file.
        /// </summary>
        [EnumMember]
        AllAvailableUseCounts,
        [EnumMember]
        Unknown,
        [EnumMember]
        AllocationExceptRequestedUseCounts,
        [EnumMember]
        Site,
        [EnumMember]
        VariableCount,
        [EnumMember]
        MaximumCount,
        [EnumMember]
        AutomaticAllocation,
        [EnumMember]
        Relative,
    }
}
