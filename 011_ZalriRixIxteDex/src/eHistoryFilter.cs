namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Results of the employee history based on their historical data.
    /// </summary>
    public enum eHistoryFilter : int
    {
        /// <summary>
        /// Get the union of payroll, 1099 and contractor employee results.
        /// </summary>
        All = 0,
        /// <summary>
        /// Get payroll and 1099 as W-2 employee results.
        /// </summary>
        Payroll = 1,
        /// <summary>
        /// Get 1099 employee results that have not any payroll history.
        /// </summary>
        l099 = 2,
        /// <summary>
        /// Get contractor employee results that have no history.
        /// </summary>
        Contractor = 3,
        /// <summary>
        /// Get HR employee results
        /// </summary>
        HR = 4,
        // Names the forms screens use for the same filters.
        eHistoryFedAndStateForms = Payroll, AH_FedFilter = Payroll, FILTER_GENERICPROD_FORM = Payroll,
        FilingEvents = l099,
        AH_HRFilter = HR
    }
}
