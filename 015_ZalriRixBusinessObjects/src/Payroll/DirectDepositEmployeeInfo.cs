/*
 * Stores one direct-deposit account entry for an employee, keyed by EmployeeNumber and
 * IndexNumber, with plain and EFT forms of the account and routing numbers, an amount with its
 * rate type, and a pre-note flag.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class DirectDepositEmployeeInfo
    {
        public decimal EmployeeNumber { get; set; }
        public int IndexNumber { get; set; }
        public string AccountNumber { get; set; }
        public string EFTAccountNumber { get; set; }
        public string RoutingNumber { get; set; }
        public int AccountType { get; set; }
        public int RateType { get; set; }
        public decimal DepositAmount { get; set; }
        public string InstituionId { get; set; }
        public string EFTRoutingNumber { get; set; }
        public bool IsPreNote { get; set; }      
    }
}
