/*
 * Numbers GEN fields densely from 0 to 21, while GEN.Definition also holds its tag and four
 * "Unused" items. The offset to a Definition index is 1 through GrossPay, 2 from NetPay to
 * TaxableFUTAWages, and 5 from EIC on, so EIC 10 is at index 15.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// GEN Fields
    /// </summary>
    public enum eGEN : int
    {
        CheckDate = 0,
        GrossPay = 1,
        NetPay = 2,
        SSWages = 3,
        SSWithheld = 4,
        MedicareWages = 5,
        MedicareWithheld = 6,
        FedWages = 7,
        FedWithheld = 8,
        TaxableFUTAWages = 9,
        EIC = 10,
        SSTips = 11,
        FUTALiability = 12,
        TotalFUTAWages = 13,
        PayPeriodStart = 14,
        PayPeriodEnd = 15,
        SSEmployerMatch = 16,
        MedicareEmployerMatch = 17,
        AdditionalMedicareTax = 18,
        AdditionalMedicareWages = 19,
        EEOHours = 20,
        CAEEOHours = 21
    };
}
