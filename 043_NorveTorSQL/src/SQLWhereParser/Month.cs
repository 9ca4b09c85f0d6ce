/*
 * Recognizes an English month name in a filter value, full or abbreviated, ignoring case and
 * surrounding whitespace, and turns it into its month number from 1 to 12. IsMonth and the
 * explicit string conversion both go through Parse, which returns 0 for anything that is not a
 * month. The conversion throws FormatException for such input instead of building a Month.
 */
using System;
using System.Globalization;

namespace NorveTor.SQL.SQLWhereParser
{
    /// <summary>
    /// A month named in a filter value: its full or abbreviated English name ("March", "Mar"),
    /// in any case.
    /// </summary>
    public class Month
    {
        public int Number { get; private set; }

        private Month(int number)
        {
            Number = number;
        }

        public static bool IsMonth(string value)
        {
            return Parse(value) != 0;
        }

        public static explicit operator Month(string value)
        {
            int number = Parse(value);
            if (number == 0)
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "“{0}” is not a month.", value));
            return new Month(number);
        }

        private static int Parse(string value)
        {
            // Null, empty and whitespace-only input is rejected before Trim, so Trim never runs on
            // null.
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            value = value.Trim();
            var names = CultureInfo.InvariantCulture.DateTimeFormat;
            // Invariant-culture names are used, so the result does not depend on the current
            // culture; i + 1 turns the zero-based index into the month number, so "mar" or " March
            // " gives 3.
            for (int i = 0; i < 12; i++)
            {
                if (string.Equals(value, names.MonthNames[i], StringComparison.OrdinalIgnoreCase)
                    || string.Equals(value, names.AbbreviatedMonthNames[i], StringComparison.OrdinalIgnoreCase))
                    return i + 1;
            }
            return 0;
        }
    }
}
