/*
 * Holds ledger state shared across the process as public static fields of a partial class: a
 * source-number enum, a CRLF line break, fixed-length decimal arrays, subtotals and settings
 * flags. Every field except the constant can be changed, so a value set by one caller is seen by
 * all others until it is reset.
 */
namespace ZalriRix.BusinessLogic
{
    public static partial class LedgerProps
    {
        /// <summary>
        /// Ledger sources (srcnum) that the ledger screens give their program alerts.
        /// </summary>
        public enum TransactionSource
        {
            /// <summary>
            /// Values are fixed srcnum numbers with gaps between them, so casting an unlisted
            /// number still gives a TransactionSource that has no name.
            /// </summary>
            Checks = 2,
            Produce_AR_Invoices = 5,
            Produce_AR_Credits = 6,
            Produce_AP_Invoices = 11,
            Produce_Payroll_Detail = 16
        }

        public const string CrtLnf = "\r\n";
        /// <summary>
        /// Each array is created once with a fixed length of 26 or 18, and its elements start at
        /// zero. An index outside that length throws IndexOutOfRangeException.
        /// </summary>
        public static decimal[] LgrDed = new decimal[26];
        public static decimal[] LgrLow = new decimal[18];
        public static decimal[] LgrHgh = new decimal[18];
        public static decimal LowLgr = 0;
        public static decimal HghLgr = 0;
        /// <summary>
        /// These three subtotals have no initializer, so they start at the decimal default of 0.
        /// </summary>
        public static decimal POTaxSub;
        public static decimal DirCostSub;
        public static decimal OvrCstSub;
        public static int DefaultPeriod = 0;
        public static int VerifyPeriod = 0;
        public static string CurrentUser = string.Empty;
        public static string FiscalYearEnd = string.Empty;
        public static int RequireCostTypeOnExpenseAccount = 0;
        public static bool gblnQATestArchivingFailure = false;
        public static bool StopAudit = false;

        public static decimal UseTaxPayable = 0;
        public static decimal UseTaxWIP = 0;
        public static decimal UseTaxDirectCost = 0;
        public static decimal UseTaxOverheadCost = 0;
        public static decimal UseTaxEquipmentCost = 0;
        public static int RequireUseTaxExpensePostingAccounts = 0;



    }
}
