namespace ZalriRix.BusinessLogic
{
    public static partial class LedgerProps
    {
        /// <summary>
        /// Buckets of the ten-element cost-by-type array the posting screens total (index = the
        /// account's cost type); 0 holds direct expense posted with no cost type.
        /// </summary>
        public enum LedgerCostAccounts
        {
            cmDirectCost = 0
        }
    }

    /// <summary>Text1 index of the tax district on 3-2/3-11 invoices.</summary>
    public static class ARInvoice_Extensions
    {
        public enum ARInvoiceFields { taxinf = 9 }
    }

    /// <summary>Text1 index of the tax district on receivable credits (3-11 layout).</summary>
    public static class ARCredit_Extensions
    {
        public enum ARCreditFields { taxinf = 9 }
    }

    /// <summary>Text1 index of the vendor on 4-2 payable invoices.</summary>
    public static class APInvoice_Extensions
    {
        public enum APInvoiceFields { vndact = 5 }
    }

    /// <summary>Text1 index of the tax state/province (taxste) on 5-2-2 payroll records.</summary>
    public static class PRCheck_Extensions
    {
        public enum PRCheckFields { taxcde = 6 }
    }
}
