using System;

namespace ZalriRix.DatabaseAdministration
{
    /// <summary>
    /// Scales designer pixel values by the display's DPI factor (UIManagement.DpiFactor).
    /// </summary>
    internal static class ScalingExtensions
    {
        /// <summary>
        /// The value times the factor, rounded to the nearest pixel.
        /// </summary>
        internal static int ScaleBy(this int value, decimal factor)
        {
            return (int)Math.Round(value * factor, MidpointRounding.AwayFromZero);
        }
    }
}
