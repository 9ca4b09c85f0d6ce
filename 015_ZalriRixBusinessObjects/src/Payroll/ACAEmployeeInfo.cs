/*
 * Carries one employee's values for a single calendar year and month, with work status, offer of
 * coverage and safe-harbor choices stored as int indexes and the premium share as a decimal.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class ACAEmployeeInfo
    {
        public decimal EmployeeNumber { get; set; }
        public int CalendarYear { get; set; }
        public int CalendarMonth { get; set; }
        public int WorkStatusIndex { get; set; }
        public int OfferOfCoverageIndex { get; set; }
        public int SafeHarborCodeIndex { get; set; }
        public decimal ShareOfPremium { get; set; }
        public string OfferOfCoverageZipCode { get; set; }      
        public string LineId { get; set; }     
    }
}
