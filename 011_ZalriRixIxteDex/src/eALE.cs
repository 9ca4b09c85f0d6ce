/*
 * Numbers the fields of the ALE record. Seven entity-wide indicators come first, then a fixed
 * block of five fields for each month from January to December, then one closing indicator. The
 * values are explicit and contiguous from 0 to 67, so a month field's value can be computed
 * instead of looked up.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// ALE Fields
    /// </summary>
    public enum eALE : int
    {
        /// <summary>
        /// Members 0 to 6 apply to the whole record rather than to a single month.
        /// </summary>
        DesignatedGovernmentEntityIndicator = 0,
        AggregatedALEGroupMemberIndicator = 1,
        SelfInsuredEmployerIndicator = 2,
        COEQualifyingOfferMethod = 3,
        COE_QualifyingOfferMethodTransitionRelief = 4,
        COE_Section4980HTransitionRelief = 5,
        COE_98PercentOfferMethod = 6,
        /// <summary>
        /// Each month takes five consecutive values in the order MinEssentialCovIndicator,
        /// FullTimeEmpCount, TotalEmpCount, AggregatedGroupIndicator, TransitionReliefIndicator. A
        /// month's block starts at 7 + 5 × monthIndex, with January as 0. For example, March is
        /// month 2, so its block starts at 17 and MarTotalEmpCount is 17 + 2 = 19.
        /// </summary>
        JanMinEssentialCovIndicator = 7,
        JanFullTimeEmpCount = 8,
        JanTotalEmpCount = 9,
        JanAggregatedGroupIndicator = 10,
        JanTransitionReliefIndicator = 11,
        FebMinEssentialCovIndicator = 12,
        FebFullTimeEmpCount = 13,
        FebTotalEmpCount = 14,
        FebAggregatedGroupIndicator = 15,
        FebTransitionReliefIndicator = 16,
        MarMinEssentialCovIndicator = 17,
        MarFullTimeEmpCount = 18,
        MarTotalEmpCount = 19,
        MarAggregatedGroupIndicator = 20,
        MarTransitionReliefIndicator = 21,
        AprMinEssentialCovIndicator = 22,
        AprFullTimeEmpCount = 23,
        AprTotalEmpCount = 24,
        AprAggregatedGroupIndicator = 25,
        AprTransitionReliefIndicator = 26,
        MayMinEssentialCovIndicator = 27,
        MayFullTimeEmpCount = 28,
        MayTotalEmpCount = 29,
        MayAggregatedGroupIndicator = 30,
        MayTransitionReliefIndicator = 31,
        JunMinEssentialCovIndicator = 32,
        JunFullTimeEmpCount = 33,
        JunTotalEmpCount = 34,
        JunAggregatedGroupIndicator = 35,
        JunTransitionReliefIndicator = 36,
        JulMinEssentialCovIndicator = 37,
        JulFullTimeEmpCount = 38,
        JulTotalEmpCount = 39,
        JulAggregatedGroupIndicator = 40,
        JulTransitionReliefIndicator = 41,
        AugMinEssentialCovIndicator = 42,
        AugFullTimeEmpCount = 43,
        AugTotalEmpCount = 44,
        AugAggregatedGroupIndicator = 45,
        AugTransitionReliefIndicator = 46,
        SepMinEssentialCovIndicator = 47,
        SepFullTimeEmpCount = 48,
        SepTotalEmpCount = 49,
        SepAggregatedGroupIndicator = 50,
        SepTransitionReliefIndicator = 51,
        OctMinEssentialCovIndicator = 52,
        OctFullTimeEmpCount = 53,
        OctTotalEmpCount = 54,
        OctAggregatedGroupIndicator = 55,
        OctTransitionReliefIndicator = 56,
        NovMinEssentialCovIndicator = 57,
        NovFullTimeEmpCount = 58,
        NovTotalEmpCount = 59,
        NovAggregatedGroupIndicator = 60,
        NovTransitionReliefIndicator = 61,
        DecMinEssentialCovIndicator = 62,
        DecFullTimeEmpCount = 63,
        DecTotalEmpCount = 64,
        DecAggregatedGroupIndicator = 65,
        DecTransitionReliefIndicator = 66,
        /// <summary>
        /// Comes directly after the December block, which ends at 7 + 5 × 11 + 4 = 66.
        /// </summary>
        AuthoritativeTransmittalIndicator = 67
    };
}
