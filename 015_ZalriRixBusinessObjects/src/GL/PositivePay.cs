/*
 * Holds settings for producing a positive pay file for one bank account: which kinds of checks to
 * include, issue and void indicators, date and amount format, header choice, and per-field order
 * and length arrays.
 */
namespace ZalriRix.BusinessObjects.GL
{
    public class PositivePay
    {
        public string IDReference { get; set; }
        public decimal RecordNumber { get; set; }
        public string BankAccountNumber { get; set; }
        public string RoutingNumber { get; set; }
        public string CanadaBankAccountNumber { get; set; }
        public string CanadaRoutingNumber { get; set; }
        public bool IncludeAPChecks { get; set; }
        public bool IncludePayrollChecks { get; set; }
        public bool IncludeOtherChecks { get; set; }
        public int FileOption { get; set; }
        public string StartingDate { get; set; }
        public bool IncludeVoidedChecks { get; set; }
        public string IssueIndicator { get; set; }
        public string VoidIndicator { get; set; }
        public bool IncludeHeader { get; set; }
        public bool CombinePayee { get; set; }
        public bool AllowBlankPayee { get; set; }
        public string DateFormat { get; set; }
        public int FileFormat { get; set; }
        public bool FormatAmountWithoutDecimal { get; set; }
        /// <summary>
        /// Both arrays are created with ten zeroed slots, so valid indexes run from 0 to 9;
        /// assigning a new array can change that length.
        /// </summary>
        public int[] FieldOrders = new int[10];
        public int[] FieldLengths = new int[10];
    }
}
