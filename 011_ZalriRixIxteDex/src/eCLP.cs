/*
 * Numbers the five CLP record fields from State at 0 to PaymentDate at 4.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// CLP Fields
    /// </summary>
    public enum eCLP : int
    {
        State = 0,
        CheckDate = 1,
        PIM_ID = 2,
        Payment = 3,
        PaymentDate = 4
    };
}
