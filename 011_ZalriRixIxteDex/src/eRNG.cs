/*
 * Gives integer positions 0 to 4 to the fields of an RNG record.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// RNG Fields
    /// </summary>
    public enum eRNG : int
    {
        RNG = 0,
        NonemployeeCompensation = 1,
        PayerMadeDirectSales = 2,
        FederalIncomeTaxWithheld = 3,
        DestinationState = 4
    }
}
