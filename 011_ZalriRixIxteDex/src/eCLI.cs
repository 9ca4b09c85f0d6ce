/*
 * Numbers the CLI record's fields from 0 to 13, beginning with State, CheckDate and PIM_ID and
 * ending with the pay period bounds.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// CLI Fields
    /// </summary>
    public enum eCLI : int
    {
        State = 0,
        CheckDate = 1,
        PIM_ID = 2,
        AccountNumber = 3,
        TotalWagesAndTips = 4,
        TaxableWagesAndTips = 5,
        Tips = 6,
        Amount = 7,
        Rate = 8,
        Hours = 9,
        Days = 10,
        Weeks = 11,
        PayPeriodStart = 12,
        PayPeriodEnd = 13
    };
}
