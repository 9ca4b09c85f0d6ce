/*
 * Numbers CSI fields 0 to 12. CSI.Definition adds its tag and an "Unused" item after PIM_ID, so
 * from TotalWagesAndTips on, value n sits at index n + 2 there; for example, Rate 7 is at index 9.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// CSI Fields
    /// </summary>
    public enum eCSI : int
    {
        State = 0,
        CheckDate = 1,
        PIM_ID = 2,
        TotalWagesAndTips = 3,
        TaxableWagesAndTips = 4,
        Tips = 5,
        Amount = 6,
        Rate = 7,
        Hours = 8,
        Days = 9,
        Weeks = 10,
        PayPeriodStart = 11,
        PayPeriodEnd = 12
    };
}
