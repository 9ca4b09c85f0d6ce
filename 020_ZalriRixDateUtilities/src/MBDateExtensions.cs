/*
 * Each method passes its string unchanged to the MBDate method of the same name and returns that
 * result, adding no checks, so null or malformed text behaves exactly as it does in MBDate.
 */
namespace ZalriRix.DateUtilities
{
    /// <summary>
    ///   The MBDate methods that callers also call on the value itself (dateText.Date2Num()).
    /// </summary>
    public static class MBDateExtensions
    {
        public static int Date2Num(this string DteStr) => MBDate.Date2Num(DteStr);
        /// <summary>
        /// The two Dte_Tim_Val forms mirror MBDate's overloads, with and without isStart.
        /// </summary>
        public static decimal Dte_Tim_Val(this string time, bool isStart) => MBDate.Dte_Tim_Val(time, isStart);
        public static decimal Dte_Tim_Val(this string Tim) => MBDate.Dte_Tim_Val(Tim);
        public static int GetYearValue(this string date) => MBDate.GetYearValue(date);
        public static int GetMonthValue(this string date) => MBDate.GetMonthValue(date);
        public static bool MbIsDate(this string date) => MBDate.MbIsDate(date);
        public static System.DateTime Parse(this string date) => MBDate.Parse(date);
    }
}
