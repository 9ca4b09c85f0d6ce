using System.Windows;

namespace Hardcodet.ToolTips
{
    /// <summary>
    /// Utility helper for general operations.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Converts a content object into a display string.
        /// </summary>
        internal static string ContentObjectToString(object content)
        {
            // Null content maps to an empty string, not null.
            if (content == null)
            {
                return string.Empty;
            }

            // Elements give no meaningful text, so null is returned rather than their type name.
            if (content is FrameworkElement)
            {
                return null;
            }

            return content.ToString();
        }
    }
}
