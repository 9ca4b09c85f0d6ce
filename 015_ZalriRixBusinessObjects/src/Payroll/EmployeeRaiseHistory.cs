/*
 * Records one pay-rate change for an employee, keeping the original, change, percent and new
 * amounts side by side; none is computed from the others.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class EmployeeRaiseHistory
    {
        public decimal EmployeeNumber { get; set; }
        public string ChangeDate { get; set; }
        public int RateType { get; set; }        
        public decimal OriginalAmount { get; set; }        
        public decimal ChangeAmount { get; set; }
        public decimal PercentChange { get; set; }
        public decimal NewAmount { get; set; }
    }

}
