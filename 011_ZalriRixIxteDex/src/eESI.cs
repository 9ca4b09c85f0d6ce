/*
 * Numbers ESI fields 0 to 16. ESI.Definition keeps the same order after its tag, so value n sits
 * at index n + 1 there; for example, ExemptOTWages 16 is at index 17.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// ESI Fields
    /// </summary>
    public enum eESI : int
    {
        State = 0,
        CheckDate = 1,
        PIM_ID = 2,
        TotalWagesAndTips = 3,
        TaxableWagesAndTips = 4,
        Tips = 5,
        Amount = 6,
        Hours = 7,
        Days = 8,
        Weeks = 9,
        PayPeriodStart = 10,
        PayPeriodEnd = 11,
        Commissions = 12,
        Allowances = 13,
        AccountNumber = 14,
        HoursWorked = 15,
        ExemptOTWages = 16
    };
}
