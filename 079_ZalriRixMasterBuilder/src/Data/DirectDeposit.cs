namespace ZalriRix.MasterBuilder.Data
{
    /// <summary>Direct deposit settings of an employee's account.</summary>
    internal static class DirectDeposit
    {
        /// <summary>
        /// How an account's share of net pay is set (rtetyp), as the employee window lists them:
        /// 0 none, 1 a dollar amount, 2 a percent of net pay, 3 the remainder.
        /// </summary>
        internal enum RateType
        {
            None = 0,
            Fixed = 1,
            Percent = 2,
            Balance = 3
        }
    }
}
