/*
 * Holds a vendor number, a year and an activity amount, all set by the constructor and still
 * writable afterwards through public setters.
 */
namespace ZalriRix.MasterBuilder.BusinessObjects.AP
{
    public class VendorActivity
    {
        public decimal VendorNumber { get; set; }
        public int Year { get; set; }
        public decimal Activity { get; set; }

        public VendorActivity(decimal vendorNumber, int year, decimal activity)
        {
            this.VendorNumber = vendorNumber;
            this.Year = year;
            this.Activity = activity;
        }
    }
}
