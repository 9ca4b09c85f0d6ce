/*
 * Numbers the RDG record's fields, with RDG at 0 for the record tag and the fields at 1 to 19.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// RDG Fields
    /// </summary>
    public enum eRDG : int
    {
        RDG = 0,
        TotalOrdinaryDividends = 1,
        TotalCapitalGainDistr = 2,
        CollectiblesGain = 3,
        /// <summary>
        /// Unused, and Unused2 at 13, hold their positions so later members keep their values. C#
        /// requires distinct member names, which is why the second placeholder has a different
        /// name.
        /// </summary>
        Unused = 4,
        UnrecapSec1250Gain = 5,
        Section1202Gain = 6,
        NondividendDistributions = 7,
        FederalIncomeTaxWithheld = 8,
        InvestmentExpenses = 9,
        CashLiquidationDistr = 10,
        NoncashLiquidationDistr = 11,
        QualifiedDividends = 12,
        Unused2 = 13,
        DestinationState = 14,
        ExemptInterestDividends = 15,
        SpecifiedPrivateActivityBondInterestDividends = 16,
        Section199ADividends = 17,
        Section897OrdinaryDividends = 18,
        Section897CapitalGain = 19
    }
}
