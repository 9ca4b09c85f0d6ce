namespace ZalriRix.DateUtilities
{
    /// <summary>
    ///   The MBDate methods that callers also call on the value itself (dateText.Date2Num()).
    /// </summary>
    public static class MBDateExtensions
    {
        public static int Date2Num(this string DteStr) => MBDate.Date2Num(DteStr);
    }
}
