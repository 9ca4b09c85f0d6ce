using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

// ReSharper disable once CheckNamespace
namespace Hardcodet.ToolTips
{
    /// <summary>
    /// Evaluates a target object for <i>is assigned and has content</i>
    /// which is typically used to collapse containers with Width="Auto".
    /// </summary>
    public class HasContentConverter : IValueConverter
    {
        #region IValueConverter Members

        [DebuggerStepThrough]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-empty string counts as content, including whitespace.
            string content = value as string;
            if (content != null)
            {
                return !string.IsNullOrEmpty(content);
            }
            try
            {
                // Non-string values count when they convert to a non-zero number. Null converts
                // to 0 and true converts to 1. Values that cannot be converted throw, and that
                // exception is caught so they give true, as they are assigned objects.
                return System.Convert.ToDouble(value) != 0;
            }
            catch
            {
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
