namespace ZalriRix.PayrollTax
{
    /// <summary>
    /// Marital status codes as the tax tables receive them: 2 and 5 take the married brackets,
    /// 1, 3 and 4 the single ones (see WestVirginia).
    /// </summary>
    internal enum MilitaryMaritialStatus
    {
        Single = 1,
        Married = 2,
        HeadOfHousehold = 3,
        Estate = 4,
        MarriedHeadOfHousehold = 5
    }
}
