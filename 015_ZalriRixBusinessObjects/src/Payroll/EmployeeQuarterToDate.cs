/*
 * Holds one calculation's settings and quarter amounts for an employee, keyed by EmployeeNumber
 * and CalculationNumber: rate and maximum, allowance counts, table number, withholding extras and
 * four quarter totals.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class EmployeeQuarterToDate
    {
        public decimal EmployeeNumber { get; set; }
        public int CalculationNumber { get; set; }
        /// <summary>
        /// Active is a string rather than a bool, so it holds whatever text is stored; nothing here
        /// maps it to true or false.
        /// </summary>
        public string Active { get; set; }
        public decimal DeductionRate { get; set; }
        public decimal DeductionMax { get; set; }
        public int MaritalStatus { get; set; }
        public int Allowances { get; set; }
        public int AdditioanlAllowances { get; set; }
        public decimal AnnualAllowance { get; set; }
        public int TableNumber { get; set; }
        public decimal AdditionalWithholding { get; set; }
        public decimal Offset { get; set; }
        public decimal Quarter1 { get; set; }
        public decimal Quarter2 { get; set; }
        public decimal Quarter3 { get; set; }
        public decimal Quarter4 { get; set; }
        public int TD1Code { get; set; }
        public decimal OtherTaxCredits { get; set; }       
        public int DisabledDependents { get; set; }
    }
}
