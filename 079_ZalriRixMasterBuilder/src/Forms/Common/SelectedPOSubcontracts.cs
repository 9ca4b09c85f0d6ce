/*
 * Holds a job and vendor pair, both stored as decimal values.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
    public class SelectedPOSubcontracts
    {
        public decimal Job { get; set; }
        public decimal Vendor { get; set; }
    }
}
