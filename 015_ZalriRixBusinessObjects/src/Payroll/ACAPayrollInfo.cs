/*
 * Holds one payroll record's hours and pay for an employee, with two separate ACA hour figures
 * beside TotalHours and GrossPay. Pay period dates are strings, and no member derives one value
 * from another.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class ACAPayrollInfo
    {
        public bool IsCurrentLoggedInCompany { get; set; }
        public decimal PayrollRecordNumber { get; set; }
        public decimal EmployeeNumber { get; set; }
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }
        public string PayPeriodStart { get; set; }
        public string PayPeriodEnd { get; set; }
        public decimal ACAHours1 { get; set; }
        public decimal ACAHours2 { get; set; }
        public decimal TotalHours { get; set; }
        public decimal GrossPay { get; set; }
        public int PayType { get; set; }
    }
}
