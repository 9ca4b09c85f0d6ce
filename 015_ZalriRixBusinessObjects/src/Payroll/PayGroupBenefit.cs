/*
 * Links one calculation, by number, name and rate, to a pay group, with an employee offset amount.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class PayGroupBenefit
    {
        public int PayGroupNumber { get; set; }
        public int CalculationNumber { get; set; }
        public string CalculationName { get; set; }
        public decimal CalculationRate { get; set; }
        public decimal EmployeeOffset { get; set; }
    }
}
