/*
 * One-way converter that trims leading and trailing whitespace from a string bound value.
 */
using System;
using System.Windows.Data;

namespace Bratalin.Calvitro.Insight
{
  public class TextValueTrimConverter : IValueConverter
  {
    /// <summary>
    /// Only an exact System.String is accepted: null or any other type throws ArgumentException, so
    /// the binding source must supply a string.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value != null)
      {
        if (value.GetType() == typeof(String))
          return (value as String).Trim();
        else
          throw new ArgumentException(String.Format("Expected the value for the TextValueTrimConverter converter to be of type System.String; received a value of type {0}.", value.GetType().FullName));
      }
      else
        throw new ArgumentException("Expected a value for the TextValueTrimConverter converter of type System.String; received a null value.");
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
