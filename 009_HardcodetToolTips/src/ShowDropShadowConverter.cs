using System;
using System.Globalization;
using System.Windows.Data;

// ReSharper disable once CheckNamespace
namespace Hardcodet.ToolTips
{

    /// <summary>
    /// Checks whether or not a drop shadow can shown.
    /// This requires the shadow to be enabled and the teardrop to be large enough.
    /// </summary>
    public class ShowDropShadowConverter : IMultiValueConverter
    {
        private const int MinShadowSize = 18;

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expected order: shadow flag, teardrop width, teardrop height. The 'as' casts yield
            // null for unset or mistyped values, which leads to false.
            bool? dropShadow = values[0] as bool?;
            double? teardropWidth = values[1] as double?;
            double? teardropHeight = values[2] as double?;

            if (dropShadow == null || teardropWidth == null || teardropHeight == null) return false;

            // Both sides must reach the minimum. For example, 20 x 17 gives false and 18 x 18
            // gives true.
            return dropShadow.Value && teardropWidth.Value >= MinShadowSize && teardropHeight.Value >= MinShadowSize;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
