/*
 * Records one status change for an employee: the change, hire and inactive dates as strings, and
 * the new and previous status codes.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class EmployeeHireHistory
    {
        public decimal EmployeeNumber { get; set; }
        public string ChangeDate { get; set; }
        public string HireDate { get; set; }
        public string InactiveDate { get; set; }        
        public int Status { get; set; }
        public int PreviousStatus { get; set; }
    }

}
