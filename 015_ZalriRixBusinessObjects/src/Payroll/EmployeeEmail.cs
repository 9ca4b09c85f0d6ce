/*
 * Holds an employee's names and two separate email addresses, one named for direct deposit and one
 * for general contact.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class EmployeeEmail
    {
        public decimal EmployeeNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string DirectDepositEmail { get; set; }
        public string GeneralContactEmail { get; set; }
    }
}
