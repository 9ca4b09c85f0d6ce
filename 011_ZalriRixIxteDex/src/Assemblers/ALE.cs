namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an ALE record.  
    /// If any keys in the existing data map match a value in eALE, the pertinent value will be overridden.
    /// </summary>
    public class ALEMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public ALEMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eALE fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class ALE
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the ALE tag. Four coverage-offer fields come next, then twelve
            // month blocks from January to December. Each block has five fields in the same order:
            // essential coverage, full-time count, total count, aggregated group and transition
            // relief. The authoritative-transmittal flag comes after December, as the last column.
            // The position of a month field is 9 + 5*(month-1) + offset. For example, the March
            // full-time count is at 9 + 10 + 1 = 20. Inserting a field in any block moves every
            // later month, so a new field goes after the last column.
            return new string[]
            {
                "ALE",	
                "DesignatedGovernmentEntityIndicator",
                "AggregatedALEGroupMemberIndicator",
                "SelfInsuredEmployerIndicator",
                "COEQualifyingOfferMethod",
                "COE_QualifyingOfferMethodTransitionRelief",
                "COE_Section4980HTransitionRelief",
                "COE_98PercentOfferMethod",
                "JanMinEssentialCovIndicator",
                "JanFullTimeEmpCount",
                "JanTotalEmpCount",
                "JanAggregatedGroupIndicator",
                "JanTransitionReliefIndicator",
                "FebMinEssentialCovIndicator",
                "FebFullTimeEmpCount",
                "FebTotalEmpCount",
                "FebAggregatedGroupIndicator",
                "FebTransitionReliefIndicator",
                "MarMinEssentialCovIndicator",
                "MarFullTimeEmpCount",
                "MarTotalEmpCount",
                "MarAggregatedGroupIndicator",
                "MarTransitionReliefIndicator",
                "AprMinEssentialCovIndicator",
                "AprFullTimeEmpCount",
                "AprTotalEmpCount",
                "AprAggregatedGroupIndicator",
                "AprTransitionReliefIndicator",
                "MayMinEssentialCovIndicator",
                "MayFullTimeEmpCount",
                "MayTotalEmpCount",
                "MayAggregatedGroupIndicator",
                "MayTransitionReliefIndicator",
                "JunMinEssentialCovIndicator",
                "JunFullTimeEmpCount",
                "JunTotalEmpCount",
                "JunAggregatedGroupIndicator",
                "JunTransitionReliefIndicator",
                "JulMinEssentialCovIndicator",
                "JulFullTimeEmpCount",
                "JulTotalEmpCount",
                "JulAggregatedGroupIndicator",
                "JulTransitionReliefIndicator",
                "AugMinEssentialCovIndicator",
                "AugFullTimeEmpCount",
                "AugTotalEmpCount",
                "AugAggregatedGroupIndicator",
                "AugTransitionReliefIndicator",
                "SepMinEssentialCovIndicator",
                "SepFullTimeEmpCount",
                "SepTotalEmpCount",
                "SepAggregatedGroupIndicator",
                "SepTransitionReliefIndicator",
                "OctMinEssentialCovIndicator",
                "OctFullTimeEmpCount",
                "OctTotalEmpCount",
                "OctAggregatedGroupIndicator",
                "OctTransitionReliefIndicator",
                "NovMinEssentialCovIndicator",
                "NovFullTimeEmpCount",
                "NovTotalEmpCount",
                "NovAggregatedGroupIndicator",
                "NovTransitionReliefIndicator",
                "DecMinEssentialCovIndicator",
                "DecFullTimeEmpCount",
                "DecTotalEmpCount",
                "DecAggregatedGroupIndicator",
                "DecTransitionReliefIndicator",
				"AuthoritativeTransmittalIndicator"
            };
        }
        #endregion
    }
}
