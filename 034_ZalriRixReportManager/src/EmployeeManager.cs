namespace ZalriRix.ReportManager
{
    /// <summary>
    /// Employee and time records that raise program alerts.
    /// </summary>
    public static class EmployeeManager
    {
        /// <summary>
        /// Alert sources of payroll and job cost records, beside the ledger's GlobalValues.PostingType.
        /// Job cost entries carry their ledger source 31.
        /// </summary>
        public enum TransactionSource
        {
            PayrollFix = 16,
            TSLaborEquip = 31,
            PayrollTimesheet = 96,
            JobCostTimeEntry = 97
        }
    }
}
