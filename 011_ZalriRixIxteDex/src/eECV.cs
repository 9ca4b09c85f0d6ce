/*
 * Numbers the ECV record's fields with implicit values, so each member's value is its position
 * from 0. Inserting a member shifts every later one.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// ECV Fields
    /// </summary>
    public enum eECV : int
    {
        ElectronicOnly,
        /// <summary>
        /// From 1 on, each month takes three consecutive values in the order OfferOfCoverageCode,
        /// EmployeeShare, SafeHarborCode, starting at 1 + 3 × monthIndex with January as 0. For
        /// example, JunEmployeeShare is 1 + 3 × 5 + 1 = 17.
        /// </summary>
        JanOfferOfCoverageCode,
        JanEmployeeShare,
        JanSafeHarborCode,
        FebOfferOfCoverageCode,
        FebEmployeeShare,
        FebSafeHarborCode,
        MarOfferOfCoverageCode,
        MarEmployeeShare,
        MarSafeHarborCode,
        AprOfferOfCoverageCode,
        AprEmployeeShare,
        AprSafeHarborCode,
        MayOfferOfCoverageCode,
        MayEmployeeShare,
        MaySafeHarborCode,
        JunOfferOfCoverageCode,
        JunEmployeeShare,
        JunSafeHarborCode,
        JulOfferOfCoverageCode,
        JulEmployeeShare,
        JulSafeHarborCode,
        AugOfferOfCoverageCode,
        AugEmployeeShare,
        AugSafeHarborCode,
        SepOfferOfCoverageCode,
        SepEmployeeShare,
        SepSafeHarborCode,
        OctOfferOfCoverageCode,
        OctEmployeeShare,
        OctSafeHarborCode,
        NovOfferOfCoverageCode,
        NovEmployeeShare,
        NovSafeHarborCode,
        DecOfferOfCoverageCode,
        DecEmployeeShare,
        DecSafeHarborCode,
        /// <summary>
        /// The monthly triples end with DecSafeHarborCode at 36, so these four members take 37 to
        /// 40.
        /// </summary>
        PolicyOriginCode,
        SelfInsuredEmployeeIndicator,
        PlanStartMonth,
        FilingState,
        /// <summary>
        /// The monthly ZIP code fields run from January at 41 to December at 52.
        /// </summary>
        JanZipCode,
        FebZipCode,
        MarZipCode,
        AprZipCode,
        MayZipCode,
        JunZipCode,
        JulZipCode,
        AugZipCode,
        SepZipCode,
        OctZipCode,
        NovZipCode,
        DecZipCode
    }
}
