/*
 * Numbers ELI fields 0 to 13. ELI.Definition keeps the same order after its tag, so value n sits
 * at index n + 1 there; for example, HoursWorked 13 is at index 14.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// ELI Fields
    /// </summary>
    public enum eELI : int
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
        AccountNumber = 12,
        HoursWorked = 13
    };
}
