/*
 * Carries one imported credit card receipt: the card account it came from, payee and amount, where
 * to charge it (ledger account, job, equipment), and its Canadian sales tax split with the
 * accounts those taxes post to.
 */
namespace ZalriRix.BusinessObjects.AP
{
    public class ImportCreditCardReceipt
    {
        public decimal CreditCardIssuerAccount { get; set; }
        public decimal CreditCardSubaccount { get; set; }
        public int TaxCode { get; set; }
        public string TransactionNumber { get; set; }
        public string Payee { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public string PostedDate { get; set; }
        public string Notes { get; set; }
        public decimal Account { get; set; }
        public decimal Subaccount { get; set; }
        public decimal Job { get; set; }
        public decimal Phase { get; set; }
        public string WorkOrderNumber { get; set; }
        public decimal JCCostCode { get; set; }
        public int JCCostType { get; set; }
        public decimal Equipment { get; set; }
        public decimal EQCostCode { get; set; }
        public int EQCostType { get; set; }
        public string TransactionHash { get; set; }
        public decimal GSTAmount { get; set; }
        public decimal HSTAmount { get; set; }
        public decimal PSTAmount { get; set; }
        public decimal RITCAmount { get; set; }
        public decimal GSTHstPaidAccount { get; set; }
        public decimal RITCPaidAccount { get; set; }
        public decimal QSTPaidAccount { get; set; }
        /// <summary>
        /// AmountWithoutTax, Amount and the tax amounts are stored separately; nothing here works
        /// one out from the others, so whoever fills the receipt must keep them consistent.
        /// </summary>
        public decimal AmountWithoutTax { get; set; }
    }
}
