/*
 * Holds one deposit split of a net-pay record, identified by RecordNumber and IndexNumber, with
 * the account and routing numbers in plain and EFT form and the Amount for that account.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class DirectDepositNetPay
    {
        public string IDNum { get; set; }
        public decimal RecordNumber { get; set; }
        public int IndexNumber { get; set; }
        public string AccountNumber { get; set; }
        public string EFTAccountNumber { get; set; }
        public decimal Amount { get; set; }
        public string RoutingNumber { get; set; }
        public int AccountType { get; set; }
        public int RateType { get; set; }      
        public string InstituionId { get; set; }
        public string EFTRoutingNumber { get; set; }
    }
}
