/*
 * Formats a TimeSpan as right-aligned, fixed-width text whose unit grows with the duration. Under
 * a minute it shows milliseconds, under an hour minutes:seconds, and under a day
 * hours:minutes:seconds. Longer spans show days with hours and minutes.
 */
using System;

namespace Sage.ExtensionMethods
{
    public static class System_TimeSpan
    {
        public static String Scaled(this TimeSpan ts, int leftPad = 10)
        {
            if (ts.TotalMilliseconds < 60000)
            {
                return string.Format("{0:N0} ms", ts.TotalMilliseconds).PadLeft(leftPad);
            }

            if (ts.TotalMinutes < 60)
            {
                return string.Format("{0:00}:{1:00}.00", ts.Minutes, ts.Seconds).PadLeft(leftPad);
            }

            if (ts.TotalHours < 24)
            {
                return string.Format("{0:00}:{1:00}:{2:00}.00", ts.Hours, ts.Minutes, ts.Seconds).PadLeft(leftPad);
            }

            return string.Format("{0:###}d {1:00}:{2:00}.00", ts.Days, ts.Hours, ts.Minutes).PadLeft(leftPad);
        }
    }
}
