/*
 * Numbers CSP fields 0 to 4; CSP.Definition holds each field at index value + 1, after its tag.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// CSP Fields
    /// </summary>
    public enum eCSP : int
    {
        State = 0,
        CheckDate = 1,
        PIM_ID = 2,
        Payment = 3,
        PaymentDate = 4
    };
}
