/*
 * Holds two settable decimal values, Job and Vendor, with no logic.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
    public class SelectedLienWaivers
    {
        public decimal Job { get; set; }
        public decimal Vendor { get; set; }

    }
}
