/*
 * Describes one entry of a checkable list: its text (Content or DataString), its check state, its
 * separator and header or footer role, and optional check-scope rules. An item becomes a check
 * scope when CheckScope_All is set or when it holds custom strings or regex patterns.
 * GetStringRepresentation uses the checked scopes to build a comma-separated summary in which a
 * scope stands in for the plain items it covers. Property callbacks pass IsChecked and IsEnabled
 * changes on to PropertyChanged and to CLR events, and recompute IsCheckScope. GetSaveData and
 * LoadFromSaveData save and restore the check state, keyed by the item's unshortened text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace WpfCollectionSelectors.Support.CustomControls
{
  public class ListComboBoxItemData : DependencyObject, INotifyPropertyChanged
  {
    #region Dependency Properties & Related

    /// <summary>
    /// Its ToString is the item's display text; DataString is used only when that string is null or
    /// empty.
    /// </summary>
    public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ListComboBoxItemData));
    public object Content
    {
      get { return GetValue(ContentProperty); }
      set { SetValue(ContentProperty, value); }
    }

    /// <summary>
    /// Display prefers Content over DataString, but scope matching does the opposite: a non-empty
    /// DataString wins there.
    /// </summary>
    public static readonly DependencyProperty DataStringProperty = DependencyProperty.Register("DataString", typeof(String), typeof(ListComboBoxItemData));
    public String DataString
    {
      get { return (String)GetValue(DataStringProperty); }
      set { SetValue(DataStringProperty, value); }
    }

    public enum SeparatorPlacement { None, Above, Below, Both }
    public static readonly DependencyProperty SeparatorProperty = DependencyProperty.Register("Separator", typeof(SeparatorPlacement), typeof(ListComboBoxItemData), new PropertyMetadata(SeparatorPlacement.None));
    public SeparatorPlacement Separator
    {
      get { return (SeparatorPlacement)GetValue(SeparatorProperty); }
      set { SetValue(SeparatorProperty, value); }
    }

    public enum MenuItemTypes { Item, Header, Footer }
    public static readonly DependencyProperty MenuItemTypeProperty = DependencyProperty.Register("MenuItemType", typeof(MenuItemTypes), typeof(ListComboBoxItemData), new PropertyMetadata(MenuItemTypes.Item));
    public MenuItemTypes MenuItemType
    {
      get { return (MenuItemTypes)GetValue(MenuItemTypeProperty); }
      set { SetValue(MenuItemTypeProperty, value); }
    }

    /// <summary>
    /// Defaults to false. The callback runs only on an actual change; it raises PropertyChanged and
    /// then IsEnabledChanged with the old and new values.
    /// </summary>
    public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(ListComboBoxItemData), new PropertyMetadata(false, (s, e) =>
    {
      if (s is ListComboBoxItemData d)
      {
        d.NotifyPropertyChanged(nameof(IsEnabled));
        d.IsEnabledChanged?.Invoke(s, new RoutedPropertyChangedEventArgs<bool>((bool)e.OldValue, (bool)e.NewValue));
      }
    }));
    public bool IsEnabled
    {
      get { return (bool)GetValue(IsEnabledProperty); }
      set { SetValue(IsEnabledProperty, value); }
    }
    /// <summary>
    /// Defaults to true; LoadFromSaveData sets it every time it loads.
    /// </summary>
    public static readonly DependencyProperty CanValueChangeProperty = DependencyProperty.Register("CanValueChange", typeof(bool), typeof(ListComboBoxItemData), new PropertyMetadata(true));
    public bool CanValueChange
    {
      get { return (bool)GetValue(CanValueChangeProperty); }
      set { SetValue(CanValueChangeProperty, value); }
    }
    public static readonly RoutedEvent IsEnabledChangedEvent = EventManager.RegisterRoutedEvent("IsEnabledChanged",
      RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ListComboBoxItemData));
    public event RoutedPropertyChangedEventHandler<bool> IsEnabledChanged;

    /// <summary>
    /// Nullable: null is the third, indeterminate state, which the save data writes as an empty
    /// boolean section.
    /// </summary>
    public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ListComboBoxItemData), new PropertyMetadata(false, (s, e) =>
    {
      if (s is ListComboBoxItemData d)
      {
        d.NotifyPropertyChanged(nameof(IsChecked));
        d.IsCheckedChanged?.Invoke(s, new RoutedPropertyChangedEventArgs<bool?>((bool?)e.OldValue, (bool?)e.NewValue));
      }
    }));
    public bool? IsChecked
    {
      get { return (bool?)GetValue(IsCheckedProperty); }
      set { SetValue(IsCheckedProperty, value); }
    }
    public static readonly RoutedEvent IsCheckedChangedEvent = EventManager.RegisterRoutedEvent("IsCheckedChanged",
      RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ListComboBoxItemData));
    public event RoutedPropertyChangedEventHandler<bool?> IsCheckedChanged;

    /// <summary>
    /// The key is private and the setter protected, so only this class and its subclasses can
    /// change IsCheckScope.
    /// </summary>
    private static readonly DependencyPropertyKey IsCheckScopePropertyKey = DependencyProperty.RegisterReadOnly("IsCheckScope", typeof(bool), typeof(ListComboBoxItemData),
      new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
    public static readonly DependencyProperty IsCheckScopeProperty = IsCheckScopePropertyKey.DependencyProperty;
    public bool IsCheckScope
    {
      get { return (bool)GetValue(IsCheckScopeProperty); }
      protected set { SetValue(IsCheckScopePropertyKey, value); }
    }
    /// <summary>
    /// A null collection gives a null count, and null &gt; 0 is false, so a null collection counts
    /// as having no rules.
    /// </summary>
    private void updateIsCheckScope()
    {
      IsCheckScope = (CheckScope_All
        || CheckScope_CustomPatterns?.Count > 0
        || CheckScope_CustomStrings?.Count > 0);
    }

    public static readonly DependencyProperty CheckScope_AllProperty = DependencyProperty.Register("CheckScope_All", typeof(bool), typeof(ListComboBoxItemData), new PropertyMetadata(false, (s, _) =>
    {
      (s as ListComboBoxItemData)?.updateIsCheckScope();
    }));
    public bool CheckScope_All
    {
      get { return (bool)GetValue(CheckScope_AllProperty); }
      set { SetValue(CheckScope_AllProperty, value); }
    }

    /// <summary>
    /// Recomputed only when the collection instance is replaced; adding strings to an existing
    /// collection does not update IsCheckScope.
    /// </summary>
    public static readonly DependencyProperty CheckScope_CustomStringsProperty = DependencyProperty.Register("CheckScope_CustomStrings", typeof(ObservableCollection<String>), typeof(ListComboBoxItemData), new PropertyMetadata(null, (s, _) =>
    {
      (s as ListComboBoxItemData)?.updateIsCheckScope();
    }));
    public ObservableCollection<String> CheckScope_CustomStrings
    {
      get { return (ObservableCollection<String>)GetValue(CheckScope_CustomStringsProperty); }
      set { SetValue(CheckScope_CustomStringsProperty, value); }
    }
    /// <summary>
    /// Used by ValidateCustomStringMatch; when null, that method falls back to an invariant,
    /// case-insensitive comparison.
    /// </summary>
    public StringComparer CheckScope_CustomStrings_StringComparer { get; set; } = StringComparer.InvariantCultureIgnoreCase;
    /// <summary>
    /// Parameters are first the ListComboBoxItemData containing the CheckScope_CustomStrings collection, and second a scope item (where DataString or Content is considered)
    /// that we're testing a match on; must return true or false.
    /// </summary>
    public static bool ValidateCustomStringMatch(ListComboBoxItemData checkScopeItem, ListComboBoxItemData dataItem)
    {
      // Example: with strings {"Apples"}, an item with an empty DataString and Content "apples"
      // matches under the default comparer.
      if (checkScopeItem.CheckScope_CustomStrings?.Count > 0)
        return checkScopeItem.CheckScope_CustomStrings.Contains(
          String.IsNullOrEmpty(dataItem.DataString) ? dataItem.Content.ToString() : dataItem.DataString,
          checkScopeItem.CheckScope_CustomStrings_StringComparer ?? StringComparer.InvariantCultureIgnoreCase);
      else
        return false;
    }

    public static readonly DependencyProperty CheckScope_CustomPatternsProperty = DependencyProperty.Register("CheckScope_CustomPatterns", typeof(ObservableCollection<String>), typeof(ListComboBoxItemData),
      new PropertyMetadata(null, (s, _) => (s as ListComboBoxItemData)?.updateIsCheckScope()));
    public ObservableCollection<String> CheckScope_CustomPatterns
    {
      get { return (ObservableCollection<String>)GetValue(CheckScope_CustomPatternsProperty); }
      set { SetValue(CheckScope_CustomPatternsProperty, value); }
    }
    public RegexOptions CheckScope_CustomPatterns_RegexOptions { get; set; } = RegexOptions.IgnoreCase;
    /// <summary>
    /// Parameters are first the ListComboBoxItemData containing the CheckScope_CustomPatterns collection, and second a scope item (where DataString or Content is considered)
    /// that we're testing a match on; must return true or false.
    /// </summary>
    public static Boolean ValidateCustomPatternMatch(ListComboBoxItemData checkScopeItem, ListComboBoxItemData dataItem)
    {
      // Regex.IsMatch is not anchored, so a match anywhere counts; with the default IgnoreCase,
      // "apple" matches "Green Apple".
      return (checkScopeItem.CheckScope_CustomPatterns?.Count > 0 && checkScopeItem.CheckScope_CustomPatterns.Any(
        p => Regex.IsMatch(
          String.IsNullOrEmpty(dataItem.DataString) ? dataItem.Content.ToString() : dataItem.DataString,
          p, checkScopeItem.CheckScope_CustomPatterns_RegexOptions)));
    }

    /// <summary>
    /// Each pattern is removed from the item's text when the short form is requested.
    /// </summary>
    public static readonly DependencyProperty StringRepresentation_ShortenPatternsProperty = DependencyProperty.Register("StringRepresentation_ShortenPatterns", typeof(ObservableCollection<String>), typeof(ListComboBoxItemData));
    public ObservableCollection<String> StringRepresentation_ShortenPatterns
    {
      get { return (ObservableCollection<String>)GetValue(StringRepresentation_ShortenPatternsProperty); }
      set { SetValue(StringRepresentation_ShortenPatternsProperty, value); }
    }

    #endregion

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The callbacks pass property names explicitly, so CallerMemberName is not relied on there.
    /// </summary>
    private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #region Utility

    /// <summary>
    /// True only while Reset or LoadFromSaveData runs, including during the IsChecked change events
    /// they trigger.
    /// </summary>
    internal bool resetting = false;
    internal bool loading = false;

    public enum SaveDataStyles { BooleanAndData, JustData }

    internal const Char SaveSeparator = '|';
    /// <summary>
    /// Example: a checked item "Apples" gives "True|Apples" and an indeterminate one gives
    /// "|Apples"; in JustData an item that is not checked gives null. Unshortened text is used so
    /// that shorten patterns never change the identifier.
    /// </summary>
    public virtual String GetSaveData(SaveDataStyles style = SaveDataStyles.BooleanAndData)
    {
      switch (style)
      {
        case SaveDataStyles.BooleanAndData:
          return String.Format("{0}{1}{2}", IsChecked, SaveSeparator, GetStringRepresentation_GetTextValue(false));
        case SaveDataStyles.JustData:
          return IsChecked == true ? GetStringRepresentation_GetTextValue(false) : null;
        default:
          return null;
      }
    }

    /// <summary>
    /// Loads only when the text after the first '|' equals this item's unshortened text, ignoring
    /// case; otherwise it throws. The identifier may itself contain '|'. In JustData there is no
    /// boolean section: the whole string is compared as the identifier and IsChecked
    /// becomes true. CanValueChange ends false only when false is passed; null and true both set it
    /// to true.
    /// </summary>
    public virtual void LoadFromSaveData(String saveData, SaveDataStyles style = SaveDataStyles.BooleanAndData, bool? canValueChange = null)
    {
      try
      {
        loading = true;
        Int32 index = saveData.IndexOf(SaveSeparator);
        if (index == -1 && style != SaveDataStyles.JustData)
          throw new ArgumentException("Save data does not contain a valid identifier in position 2.");

        // Example: "False|Apples" gives booleanData "False" and identifier "Apples".
        String booleanData = style == SaveDataStyles.JustData ? bool.TrueString : saveData.Substring(0, index);
        String identifier = style == SaveDataStyles.JustData ? saveData : saveData.Substring(index + 1);
        if (!identifier.Equals(GetStringRepresentation_GetTextValue(false), StringComparison.InvariantCultureIgnoreCase))
          throw new ArgumentException("The identifier doesn't match this instance; the save data could not be loaded.", "saveData");

        bool? isChecked;
        // An empty section becomes null, which matches what GetSaveData writes for an
        // indeterminate state.
        if (String.IsNullOrEmpty(booleanData))
          isChecked = null;
        else if (Boolean.TryParse(booleanData, out Boolean b))
          isChecked = b;
        else
          throw new ArgumentException("The IsChecked section of the save data is invalid; the save data could not be loaded.", "saveData");
        // Change events fire here while loading is still true.
        IsChecked = isChecked;

        CanValueChange = canValueChange != false;
      }
      finally
      {
        // Cleared in finally, so loading is false again even after one of the throws above.
        loading = false;
      }
    }

    /// <summary>
    /// Plain items become unchecked and check-scope items keep their state; rewriting the same
    /// value on a scope fires no change callback.
    /// </summary>
    public virtual void Reset()
    {
      try
      {
        resetting = true;
        bool? isChecked = IsChecked;
        IsChecked = IsCheckScope ? isChecked : false;
      }
      finally
      {
        resetting = false;
      }
    }

    #endregion

    /// <summary>
    /// Example: scope "All fruit" with patterns ["apple", "pear"] is checked, and "Green apple",
    /// "Pear" and "Plum" are all checked, giving "All fruit, Plum". The first checked scope with
    /// CheckScope_All returns its text alone, dropping anything already appended, and unchecked
    /// scopes hide nothing.
    /// </summary>
    public static String GetStringRepresentation(IEnumerable<ListComboBoxItemData> datas, bool shortString = false, String emptyDisplayText = "None selected")
    {
      StringBuilder representation = new StringBuilder();

      // Lazy query; scopes are visited in collection order.
      var checkScopeItems = datas.Where(d => d.IsCheckScope);
      List<ListComboBoxItemData> pendingItems = datas.Where(d => !d.IsCheckScope).ToList();

      foreach (var checkScopeItem in checkScopeItems)
      {
        if (checkScopeItem.IsChecked == true)
        {
          if (checkScopeItem.CheckScope_All)
            return checkScopeItem.GetStringRepresentation_GetTextValue(shortString);
          else
          {
            // start by showing the check scopes
            if (representation.Length > 0)
              representation.Append(", ");
            representation.Append(checkScopeItem.GetStringRepresentation_GetTextValue(shortString));

            // remove any pending items that match the scope
            foreach (var pendingData in pendingItems.ToList()) // need to copy the collection here
            {
              // Covered items are removed whether or not they are checked, so the scope's text
              // replaces them; the copy is iterated because removing from a List while enumerating
              // it throws.
              if (ListComboBoxItemData.ValidateCustomPatternMatch(checkScopeItem, pendingData)
                || ListComboBoxItemData.ValidateCustomStringMatch(checkScopeItem, pendingData))
                pendingItems.Remove(pendingData);
            }
          }
        }
      }

      // now add in any pending items, if any, that are checked
      if (pendingItems.Count > 0)
      {
        // Only checked plain items are listed; if none are checked, pendingDisplay is "" and no
        // comma is added.
        String pendingDisplay = String.Join(", ", pendingItems.Where(s => s.IsChecked == true).Select(s => s.GetStringRepresentation_GetTextValue(shortString)));
        if (representation.Length > 0 && pendingDisplay.Length > 0)
          representation.Append(", ");
        representation.Append(pendingDisplay);
      }

      // Nothing checked gives the fallback, "None selected" by default.
      if (representation.Length == 0)
        return emptyDisplayText;

      return representation.ToString();
    }

    /// <summary>
    /// Short form removes every match of each pattern in turn, using
    /// CheckScope_CustomPatterns_RegexOptions; for example, the pattern " \(.*\)$" turns "Apples
    /// (red)" into "Apples".
    /// </summary>
    public virtual String GetStringRepresentation_GetTextValue(bool shortString)
    {
      String s = Content?.ToString();
      String item = String.IsNullOrEmpty(s) ? DataString : s;
      if (shortString && this.StringRepresentation_ShortenPatterns != null)
        foreach (String pattern in this.StringRepresentation_ShortenPatterns)
          item = Regex.Replace(item, pattern, "", this.CheckScope_CustomPatterns_RegexOptions);
      return item;
    }

    #region Debugging

    /// <summary>
    /// Summary for debugging: collections are shown as counts, and "[null]" tells a null value
    /// apart from an empty one.
    /// </summary>
    public override String ToString()
    {
      return String.Format("{0}: {1}; {2}: {3}; {4}: {5}; {6}: {7}; {8}: {9}; {10}: {11}; {12} Count = {13}; {14}: {15}; {16} Count = {17}; {18}: {19}",
        "Content", Content == null ? "[null]" : $"\"{Content}\"",
        "IsChecked", IsChecked,
        "DataString", DataString == null ? "[null]" : "\"" + DataString + "\"",
        "Separator", Separator,
        "IsCheckScope", IsCheckScope,
        "CheckScope_All", CheckScope_All,
        "CheckScope_CustomStrings", CheckScope_CustomStrings?.Count.ToString() ?? "[null]",
        "CheckScope_CustomStrings_StringComparer", CheckScope_CustomStrings_StringComparer,
        "CheckScope_CustomPatterns", CheckScope_CustomPatterns?.Count.ToString() ?? "[null]",
        "CheckScope_CustomPatterns_RegexOptions", CheckScope_CustomPatterns_RegexOptions);
    }

    #endregion
  }
}
