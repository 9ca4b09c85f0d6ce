/*
 * Holds one posting line: account, department and amount, all stored as decimals.
 */
namespace ZalriRix.MasterBuilder.Forms.AR
{
    public class ServiceDiscountGivenPosting
    {
        public decimal Account { get; set; }
        public decimal Department { get; set; }
        public decimal Amount { get; set; }
    }
}
