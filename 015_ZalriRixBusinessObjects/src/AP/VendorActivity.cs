/*
 * Pairs a vendor number with one year's activity amount, all set through the constructor.
 */
namespace ZalriRix.BusinessObjects.AP
{
    public class VendorActivity
    {
        public decimal VendorNumber { get; set; }
        public int Year { get; set; }
        public decimal Activity { get; set; }

        public VendorActivity(decimal vendorNumber, int year, decimal activity)
        {
            VendorNumber = vendorNumber;
            Year = year;
            Activity = activity;
        }
    }
}
