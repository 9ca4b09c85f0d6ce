/*
 * Formats a TimeSpan at a scale chosen by its size, padded on the left to leftPad.
 */
using System;

namespace Sage.ExtensionMethods
{
    public static class System_TimeSpan
    {
#pragma warning disable MA0049 // Avoid overly generalized identifiers for extension type name
        public static string Scaled(this TimeSpan ts, int leftPad = 10)
        {
            // Under a minute it shows whole milliseconds with group separators, such as "1,234
            // ms". A 90-second span falls to the next branch and shows "01:30.00".
            if (ts.TotalMilliseconds < 60 * 1000)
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

            // A day or more shows days, hours and minutes, so seconds are dropped.
            return string.Format("{0:###}d {1:00}:{2:00}.00", ts.Days, ts.Hours, ts.Minutes).PadLeft(leftPad);
        }
#pragma warning restore MA0049 // Avoid overly generalized identifiers for extension type name

    }
}
