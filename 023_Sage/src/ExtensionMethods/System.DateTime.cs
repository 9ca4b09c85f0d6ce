namespace Sage.ExtensionMethods
{
    using System;

    /// <summary>
    /// Contains DateTime extension methods.
    /// </summary>
    public static class System_DateTime
    {
        #region Public Methods and Operators
        /// <summary>
        /// The Kind is Unspecified, so time_t subtracts from the given value as is, with no UTC
        /// conversion.
        /// </summary>
        private static readonly DateTime UnixEpochStart = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// Displays the date time in ctime time_t format.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>Long value of the time_t.</returns>
        public static long time_t(this DateTime dateTime)
        {
            // Example: 1970-01-02 00:00 gives 86,400. Fractional seconds are rounded by
            // Convert.ToInt64, not truncated.
            return Convert.ToInt64((dateTime - UnixEpochStart).TotalSeconds);
        }
        
        /// <summary>
        /// Returns the max DateTime of the two specified.
        /// </summary>
        public static DateTime Max(DateTime left, DateTime right)
        {
            // When the two values are equal, right is returned.
            if (left > right)
            {
                return left;
            }
            else
            {
                return right;
            }
        }
        /// <summary>
        /// Returns the min DateTime of the two specified.
        /// </summary>
        public static DateTime Min(DateTime left, DateTime right)
        {
            // When the two values are equal, right is returned.
            if (left < right)
            {
                return left;
            }
            else
            {
                return right;
            }
        }
        #endregion Public Methods and Operators
    }
}
