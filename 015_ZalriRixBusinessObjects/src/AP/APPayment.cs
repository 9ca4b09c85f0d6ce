/*
 * Carries one accounts-payable payment: check details, posting period and year, and the paid,
 * discount, set-to-pay and applied-credit amounts, all as plain settable values.
 */
namespace ZalriRix.BusinessObjects.AP
{
    public class APPayment
    {
        public decimal RecordNumber { get; set; }
        public string Description { get; set; }
        public string CheckNumber { get; set; }
        /// <summary>
        /// Check and deposit dates are plain strings, so this class does no date parsing or format
        /// checking.
        /// </summary>
        public string CheckDate { get; set; }
        public string DepositDate { get; set; }
        public int PostingPeriod { get; set; }
        public int PostingYear { get; set; }
        public decimal Amount { get; set; }
        public decimal DiscountTaken { get; set; }
        public decimal SetToPay { get; set; }
        public decimal AppliedCredit { get; set; }
        public decimal LedgerReference { get; set; }
        public int ACHBatch { get; set; }
    }
}
