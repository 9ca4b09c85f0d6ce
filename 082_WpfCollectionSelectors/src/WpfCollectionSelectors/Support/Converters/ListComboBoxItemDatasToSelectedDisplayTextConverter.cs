using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using WpfCollectionSelectors.Support.CustomControls;

namespace WpfCollectionSelectors.Support.Converters
{
  public class ListComboBoxItemDatasToSelectedDisplayTextConverter : IValueConverter
  {
    public String EmptyDisplayText { get; set; } = "None selected";

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Accepts a List or an ObservableCollection of items, since both are IEnumerable of the item
      // type. Any other value yields null.
      IEnumerable<ListComboBoxItemData> data = value as IEnumerable<ListComboBoxItemData>; // could be either an ObservableCollection or a List
      if (data == null)
        return null;

      // A parameter of "True" in any case asks for the short form. Anything else, including no
      // parameter, leaves shortString false because TryParse sets it to false on failure.
      Boolean.TryParse(parameter?.ToString(), out Boolean shortString);
      return ListComboBoxItemData.GetStringRepresentation(data, shortString, EmptyDisplayText);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }

  /// <summary>
  /// Takes the item collection as the first value and an explicit display text as the second. When the explicit display text is set,
  /// it is shown as is; otherwise the text is built from the checked items.
  /// </summary>
  public class ListComboBoxItemDatasToSelectedDisplayTextMultiConverter : IMultiValueConverter
  {
    public String EmptyDisplayText { get; set; } = "None selected";

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if (values.Length != 2)
        throw new ArgumentException("Multibinding ListComboBoxItemDatasToSelectedDisplayTextMultiConverter requires two values.");

      String explicitDisplayText = values[1]?.ToString(); // an object
      // An unresolved binding passes UnsetValue, whose ToString is not empty, and this check keeps
      // that text from being shown. A null or empty explicit text falls through to the built
      // summary.
      if (values[1] != DependencyProperty.UnsetValue)
        if (!String.IsNullOrEmpty(explicitDisplayText))
          return explicitDisplayText;

      IEnumerable<ListComboBoxItemData> data = values[0] as IEnumerable<ListComboBoxItemData>; // could be either an ObservableCollection or a List
      if (data == null)
        return null;

      Boolean.TryParse(parameter?.ToString(), out Boolean shortString);
      return ListComboBoxItemData.GetStringRepresentation(data, shortString, EmptyDisplayText);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
