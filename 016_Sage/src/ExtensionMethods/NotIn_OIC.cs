using System;
using System.Linq;

namespace Sage.ExtensionMethods
{
    internal static class System_String_NotIn
    {
        /// <summary>
        /// True when the string equals none of the values, compared ordinally ignoring case.
        /// </summary>
        public static bool NotIn_OIC(this string s, params string[] values)
        {
            return !values.Any(v => string.Equals(s, v, StringComparison.OrdinalIgnoreCase));
        }
    }
}
