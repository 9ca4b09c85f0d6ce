/*
 * Numbers GTO fields densely from 0 to 23, with no members for the nine "Unused" items in
 * GTO.Definition. The offset to a Definition index starts at 2, then grows to 3 at SSWages, 7 at
 * EIC and 10 at NineFortyDeposit, so EIC 11 sits at index 18.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// GTO Fields
    /// </summary>
    public enum eGTO : int
    {
        CheckDate = 0,
        GrossPay = 1,
        NetPay = 2,
        SSWages = 3,
        SSLiability = 4,
        MedicareWages = 5,
        MedicareLiability = 6,
        FedWages = 7,
        FedWithholdingLiability = 8,
        TaxableFUTAWages = 9,
        FUTALiability = 10,
        EIC = 11,
        SSTips = 12,
        TotalFUTAWages = 13,
        PayPeriodStart = 14,
        PayPeriodEnd = 15,
        NineFortyDeposit = 16,
        NineFortyOneDeposit = 17,
        NineFortyThreeDeposit = 18,
        NineFortyFiveDeposit = 19,
        SSEmployerMatch = 20,
        MedicareEmployerMatch = 21,
        AdditionalMedicareTax = 22,
        AdditionalMedicareWages = 23
    };
}
