namespace ZalriRix.BusinessLogic
{
    public static partial class LedgerProps
    {
        /// <summary>
        /// Ledger transaction sources (lgrtrn.srcnum) as 1-3 Journal Transactions compares them
        /// (Text1[9]) and stores them on a transaction to void.
        /// </summary>
        public enum MoneyTypeIDs
        {
            // 1-1 Checks writes srcnum 1 (Frm1_1 New_Rcd and save).
            ManualCheck = 1,
            // 1-3 starts a new entry with source 3 ("3 Journal"); LedgerEntries.ManualJournal.
            GeneralLedger = 3,
            // Payable invoices: LedgerEntries.AccountsPayable; the AP reports select srcnum 11.
            AccountsPayable = 11,
            // Payable payment checks: LedgerEntries.AccountsPayablePayment; Positive Pay (1-11)
            // exports them as its AP checks (srcnum 14).
            AccountsPayableCheck = 14,
            // Payroll checks: Positive Pay's payroll checks and the payroll posting (srcnum 16,
            // detail posting; 17 is the summary posting).
            PayrollCheck = 16,
            // 1-3 names four more sources whose numbers stand nowhere in the code, the reports or the
            // schema; they are kept apart from every ledger source number, so no entry is taken for one.
            Conceptual = -1,
            PostDated = -2,
            Statement = -3,
            Contract = -4
        }
    }
}
