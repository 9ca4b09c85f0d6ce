/*
 * Converts a DateTime to whole seconds since the Unix epoch and picks the later or earlier of two
 * DateTimes.
 */
using System;
namespace Sage.ExtensionMethods
{
    public static class System_DateTime
    {
        static readonly System.DateTime UnixEpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// C equivalent of time_t
        /// </summary>
        /// <returns> time_t</returns>
        public static long time_t(this DateTime dateTime)
        {
            // The subtraction ignores DateTime.Kind, and Convert.ToInt64 rounds to the nearest
            // whole number, so 2.5 seconds gives 2 and 3.5 gives 4.
            return Convert.ToInt64((dateTime - UnixEpochStart).TotalSeconds);
        }

        public static DateTime Max(DateTime left, DateTime right)
        {
            // When both values are equal, right is returned; Min at 46 behaves the same way.
            return left > right ? left : right;
        }
        public static DateTime Min(DateTime left, DateTime right)
        {
            return left < right ? left : right;
        }
    }
}
