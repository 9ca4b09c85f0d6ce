/*
 * Defines the ECV record. ECVMap stores string values under eECV member names through the
 * AssemblerMap base. ECV.Definition lists the record name, an ElectronicOnly flag, three fields
 * for each month (offer-of-coverage code, employee share, safe-harbor code) and three trailing
 * plan fields. The XML sketch marks the record and ElectronicOnly as required, but neither class
 * enforces that, so an unset field reads back from GetData as an empty string.
 */
using ZalriRix.IxteDex;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// One instance is filled per record. Values are kept as plain strings with no format check, so
    /// amounts and codes stay exactly as the caller passed them.
    /// </summary>
    public class ECVMap : AssemblerMap
    {
        /// <summary>
        /// Builds the key from the enum member's name. The base calls Dictionary.Add, so a repeated
        /// member throws ArgumentException instead of overwriting the first value. A null value is
        /// stored as given, and GetData then returns null rather than an empty string.
        /// </summary>
        public void SetData(eECV fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }

    /**
     * <ECV>[Required]
     * <ElectronicOnly>eETIMEElectronicOnly</ElectronicOnly> [Required]
     * <JanOfferOfCoverageCode>eJanOfferOfCoverageCode</JanOfferOfCoverageCode>
     * <JanEmployeeShare>eJanEmployeeShare</JanEmployeeShare>
     * <JanSafeHarborCode>eJanSafeHarborCode</JanSafeHarborCode>
     * <FebOfferOfCoverageCode>eFebOfferOfCoverageCode</FebOfferOfCoverageCode>
     * <FebEmployeeShare>eFebEmployeeShare</FebEmployeeShare>
     * <FebSafeHarborCode>eFebSafeHarborCode</FebSafeHarborCode>
     * <MarOfferOfCoverageCode>eMarOfferOfCoverageCode</MarOfferOfCoverageCode>
     * <MarEmployeeShare>eMarEmployeeShare</MarEmployeeShare>
     * <MarSafeHarborCode>eMarSafeHarborCode</MarSafeHarborCode>
     * <AprOfferOfCoverageCode>eAprOfferOfCoverageCode</AprOfferOfCoverageCode>
     * <AprEmployeeShare>eAprEmployeeShare</AprEmployeeShare>
     * <AprSafeHarborCode>eAprSafeHarborCode</AprSafeHarborCode>
     * <MayOfferOfCoverageCode>eMayOfferOfCoverageCode</MayOfferOfCoverageCode>
     * <MayEmployeeShare>eMayEmployeeShare</MayEmployeeShare>
     * <MaySafeHarborCode>eMaySafeHarborCode</MaySafeHarborCode>
     * <JunOfferOfCoverageCode>eJunOfferOfCoverageCode</JunOfferOfCoverageCode>
     * <JunEmployeeShare>eJunEmployeeShare</JunEmployeeShare>
     * <JunSafeHarborCode>eJunSafeHarborCode</JunSafeHarborCode>
     * <JulOfferOfCoverageCode>eJulOfferOfCoverageCode</JulOfferOfCoverageCode>
     * <JulEmployeeShare>eJulEmployeeShare</JulEmployeeShare>
     * <JulSafeHarborCode>eJulSafeHarborCode</JulSafeHarborCode>
     * <AugOfferOfCoverageCode>eAugOfferOfCoverageCode</AugOfferOfCoverageCode>
     * <AugEmployeeShare>eAugEmployeeShare</AugEmployeeShare>
     * <AugSafeHarborCode>eAugSafeHarborCode</AugSafeHarborCode>
     * <SepOfferOfCoverageCode>eSepOfferOfCoverageCode</SepOfferOfCoverageCode>
     * <SepEmployeeShare>eSepEmployeeShare</SepEmployeeShare>
     * <SepSafeHarborCode>eSepSafeHarborCode</SepSafeHarborCode>
     * <OctOfferOfCoverageCode>eOctOfferOfCoverageCode</OctOfferOfCoverageCode>
     * <OctEmployeeShare>eOctEmployeeShare</OctEmployeeShare>
     * <OctSafeHarborCode>eOctSafeHarborCode</OctSafeHarborCode>
     * <NovOfferOfCoverageCode>eNovOfferOfCoverageCode</NovOfferOfCoverageCode>
     * <NovEmployeeShare>eNovEmployeeShare</NovEmployeeShare>
     * <NovSafeHarborCode>eNovSafeHarborCode</NovSafeHarborCode>
     * <DecOfferOfCoverageCode>eDecOfferOfCoverageCode</DecOfferOfCoverageCode>
     * <DecEmployeeShare>eDecEmployeeShare</DecEmployeeShare>
     * <DecSafeHarborCode>eDecSafeHarborCode</DecSafeHarborCode>
     * <PolicyOriginCode>esCBECoverageOriginCode</PolicyOriginCode>
     * <SelfInsuredEmployeeIndicator>esSelfInsuredEmployeeIndicator</SelfInsuredEmployeeIndicator>
     * <PlanStartMonth>ePlanStartMonth</PlanStartMonth> 
     * </ECV>
     * 
     */
    internal class ECV
    {
        internal static string[] Definition()
        {
            // Forty-one entries. Month m (1 to 12) fills indices 3m - 1 to 3m + 1, in the order
            // offer code, employee share, safe-harbor code: January at 2 to 4, June (m = 6) at 17
            // to 19, December at 35 to 37. PolicyOriginCode, SelfInsuredEmployeeIndicator and
            // PlanStartMonth follow at 38, 39 and 40.
            string[] typeElements =
                {
                    "ECV",
                    "ElectronicOnly",
                    "JanOfferOfCoverageCode",
                    "JanEmployeeShare",
                    "JanSafeHarborCode",
                    "FebOfferOfCoverageCode",
                    "FebEmployeeShare",
                    "FebSafeHarborCode",
                    "MarOfferOfCoverageCode",
                    "MarEmployeeShare",
                    "MarSafeHarborCode",
                    "AprOfferOfCoverageCode",
                    "AprEmployeeShare",
                    "AprSafeHarborCode",
                    "MayOfferOfCoverageCode",
                    "MayEmployeeShare",
                    "MaySafeHarborCode",
                    "JunOfferOfCoverageCode",
                    "JunEmployeeShare",
                    "JunSafeHarborCode",
                    "JulOfferOfCoverageCode",
                    "JulEmployeeShare",
                    "JulSafeHarborCode",
                    "AugOfferOfCoverageCode",
                    "AugEmployeeShare",
                    "AugSafeHarborCode",
                    "SepOfferOfCoverageCode",
                    "SepEmployeeShare",
                    "SepSafeHarborCode",
                    "OctOfferOfCoverageCode",
                    "OctEmployeeShare",
                    "OctSafeHarborCode",
                    "NovOfferOfCoverageCode",
                    "NovEmployeeShare",
                    "NovSafeHarborCode",
                    "DecOfferOfCoverageCode",
                    "DecEmployeeShare",
                    "DecSafeHarborCode",
                    "PolicyOriginCode",
                    "SelfInsuredEmployeeIndicator",
                    "PlanStartMonth"
                };

            // A new array is returned each time, so a caller may change its copy without affecting
            // later calls.
            return typeElements;
        }
    }
}
