namespace PelraRo.Entitlement.Interfaces
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum indicating what type of license allocation is being requested.
    /// </summary>
    [DataContract(Namespace = Constants.SERVICE_NAMESPACE)]
    public enum LicenseAllocationMode
    {
        /// <summary>
        /// Indicates that no allocation mode was provided.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Indicates that the License Allocation is targeting Requested Use Counts ONLY.
        /// If no system resource variables are found in the HardwarePartitionMap and
        /// a Wildcard mapping does NOT exist, then a redundant key license allocation 
        /// will occur.
        /// </summary>
        [EnumMember]
        RequestedUseCountsOnly,

        /// <summary>
        /// Indicates that an attempt should be made to allocate all licenses available.
        /// When no system resource restrictions exist (via the HardwarePartitionMap), an
        /// allocation will occur utilizing all uses available.
        /// </summary>
        [EnumMember]
        AllAvailableUseCounts,
        [EnumMember]
        Allocation,
        [EnumMember]
        AllocationExceptRequestedUseCounts,
        [EnumMember]
        FixedCount,
        [EnumMember]
        VariableCount,
        [EnumMember]
        MaximumCount,
    }
}
