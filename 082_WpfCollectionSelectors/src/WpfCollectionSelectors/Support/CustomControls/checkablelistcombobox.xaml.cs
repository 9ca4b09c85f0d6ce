using Bratalin.Calvitro.Insight;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using static WpfCollectionSelectors.Support.CustomControls.ListComboBoxItemData;

namespace WpfCollectionSelectors.Support.CustomControls
{
	/// <summary>
	/// Interaction logic for CheckableListComboBox.xaml
	/// </summary>
	public partial class CheckableListComboBox : UserControl
	{
		#region Custom Vars
		#region DPs

		#region ComboBoxStyle
		/// <summary>
		/// Custom ComboBox style to use.
		/// </summary>
		public Style ComboBoxStyle
		{
			get
			{
				return (Style)GetValue(ComboBoxStyleProperty);
			}
			set
			{
				SetValue(ComboBoxStyleProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty ComboBoxStyleProperty =
		DependencyProperty.Register(
			nameof(ComboBoxStyle), typeof(Style), typeof(CheckableListComboBox), new PropertyMetadata()
			);
		#endregion

		#region SaveEntrySeparator
		/// <summary>
		/// Entry separator to use between entries.
		/// </summary>
		public string SaveEntrySeparator
		{
			get
			{
				return (string)GetValue(SaveEntrySeparatorProperty);
			}
			set
			{
				SetValue(SaveEntrySeparatorProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty SaveEntrySeparatorProperty =
		DependencyProperty.Register(
			nameof(SaveEntrySeparator), typeof(string), typeof(CheckableListComboBox), new PropertyMetadata(Environment.NewLine)
			);
		#endregion

		#region LoadEntrySeparator
		/// <summary>
		/// Entry separator to use between entries.
		/// </summary>
		public string LoadEntrySeparator
		{
			get
			{
				return (string)GetValue(LoadEntrySeparatorProperty);
			}
			set
			{
				SetValue(LoadEntrySeparatorProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty LoadEntrySeparatorProperty =
		DependencyProperty.Register(
			nameof(LoadEntrySeparator), typeof(string), typeof(CheckableListComboBox), new PropertyMetadata(Environment.NewLine)
			);
		#endregion

		#region TrimEntriesOnLoad
		/// <summary>
		/// Whether or not entries should be trimmed on LoadFromSaveString.
		/// </summary>
		public bool TrimEntriesOnLoad
		{
			get
			{
				return (bool)GetValue(TrimEntriesOnLoadProperty);
			}
			set
			{
				SetValue(TrimEntriesOnLoadProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty TrimEntriesOnLoadProperty =
		DependencyProperty.Register(
			nameof(TrimEntriesOnLoad), typeof(bool), typeof(CheckableListComboBox), new PropertyMetadata(false)
			);
		#endregion

		#region ItemsSource
		/// <summary>
		/// ItemsSource to use. All items will be treated as <see cref="ListComboBoxItemData"/>, with all other items being discarded.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)GetValue(ItemsSourceProperty);
			}
			set
			{
				SetValue(ItemsSourceProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty =
		DependencyProperty.Register(
			nameof(ItemsSource), typeof(IEnumerable), typeof(CheckableListComboBox),
			new PropertyMetadata(
				null,
				new PropertyChangedCallback((s, e) =>
				{
					// Skipped in the designer and when the source is cleared.
					if (!(s is CheckableListComboBox c) || c.ItemsSource == null || DesignerProperties.GetIsInDesignMode(c)) return;
					// The first checked item is passed with a null oldValue, so scope states are
					// recomputed without recording a change for that item. If nothing is checked,
					// data is null and only the display is refreshed.
					c.updateChecks(c.ItemsSource.OfType<ListComboBoxItemData>().FirstOrDefault(i => i.IsChecked == true));
					c.updateEmptyDisplayValueBindings();
					c.ItemsSourceChanged?.Invoke(e);
				})
			)
		);
		#endregion

		#region SelectedIndex
		/// <summary>
		/// Index of the selected item.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return (int)GetValue(SelectedIndexProperty);
			}
			set
			{
				SetValue(SelectedIndexProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty SelectedIndexProperty =
		DependencyProperty.Register(
			nameof(SelectedIndex), typeof(int), typeof(CheckableListComboBox), new PropertyMetadata(-1)
			);
		#endregion

		#region SelectedItem
		/// <summary>
		/// The selected item.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				return GetValue(SelectedItemProperty);
			}
			set
			{
				SetValue(SelectedItemProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty SelectedItemProperty =
		DependencyProperty.Register(
			nameof(SelectedItem), typeof(object), typeof(CheckableListComboBox)
			);
		#endregion

		#region SelectedValue
		/// <summary>
		/// The selected value.
		/// </summary>
		public object SelectedValue
		{
			get
			{
				return GetValue(SelectedValueProperty);
			}
			set
			{
				SetValue(SelectedValueProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty SelectedValueProperty =
		DependencyProperty.Register(
			nameof(SelectedValue), typeof(object), typeof(CheckableListComboBox)
			);
		#endregion

		#region SelectedValuePath
		/// <summary>
		/// Path of the selected value.
		/// </summary>
		public string SelectedValuePath
		{
			get
			{
				return (string)GetValue(SelectedValuePathProperty);
			}
			set
			{
				SetValue(SelectedValuePathProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty SelectedValuePathProperty =
		DependencyProperty.Register(
			nameof(SelectedValuePath), typeof(string), typeof(CheckableListComboBox)
			);
		#endregion

		#region HasCheckedItems
		/// <summary>
		/// Whether or not any non-scope item is checked.
		/// </summary>
		public bool HasCheckedItems
		{
			get
			{
				return (bool)GetValue(HasCheckedItemsProperty);
			}
			set
			{
				SetValue(HasCheckedItemsProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty HasCheckedItemsProperty =
		DependencyProperty.Register(
			nameof(HasCheckedItems), typeof(bool), typeof(CheckableListComboBox), new PropertyMetadata(false)
			);
		#endregion

		#region OverrideDisplayText
		/// <summary>
		/// Optional override text that is used for the display of this control.
		/// </summary>
		public string OverrideDisplayText
		{
			get
			{
				return (string)GetValue(OverrideDisplayTextProperty);
			}
			set
			{
				SetValue(OverrideDisplayTextProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty OverrideDisplayTextProperty =
		DependencyProperty.Register(
			nameof(OverrideDisplayText), typeof(string), typeof(CheckableListComboBox), new PropertyMetadata(
				null,
				new PropertyChangedCallback(onOverrideDisplayTextChanged)
			)
		);

		private static void onOverrideDisplayTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CheckableListComboBox)?.updateHasCheckedItems();
		}
		#endregion

		#region EmptyDisplayValue
		/// <summary>
		/// Value to use for the display text when no checkboxes are checked.
		/// </summary>
		public string EmptyDisplayValue
		{
			get
			{
				return (string)GetValue(EmptyDisplayValueProperty);
			}
			set
			{
				SetValue(EmptyDisplayValueProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty EmptyDisplayValueProperty =
		DependencyProperty.Register(
			nameof(EmptyDisplayValue), typeof(string), typeof(CheckableListComboBox), new PropertyMetadata(
				"None selected",
				new PropertyChangedCallback((s, _) => (s as CheckableListComboBox)?.updateEmptyDisplayValueBindings())
			)
		);
		#endregion

		#region EmptyDisplayFontStyle
		/// <summary>
		/// FontStyle to use for the display text when no checkboxes are checked.
		/// </summary>
		public FontStyle EmptyDisplayFontStyle
		{
			get
			{
				return (FontStyle)GetValue(EmptyDisplayFontStyleProperty);
			}
			set
			{
				SetValue(EmptyDisplayFontStyleProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty EmptyDisplayFontStyleProperty =
		DependencyProperty.Register(
			nameof(EmptyDisplayFontStyle), typeof(FontStyle), typeof(CheckableListComboBox), new PropertyMetadata(
				FontStyles.Italic
			)
		);
		#endregion

		#region EmptyDisplayForegroundBrush
		/// <summary>
		/// Brush to use for foreground when displaying <see cref="EmptyDisplayValue"/> across checkbox entry values.
		/// </summary>
		public Brush EmptyDisplayForegroundBrush
		{
			get
			{
				return (Brush)GetValue(EmptyDisplayForegroundBrushProperty);
			}
			set
			{
				SetValue(EmptyDisplayForegroundBrushProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty EmptyDisplayForegroundBrushProperty =
		DependencyProperty.Register(
			nameof(EmptyDisplayForegroundBrush), typeof(Brush), typeof(CheckableListComboBox), new PropertyMetadata(
				(SolidColorBrush)new BrushConverter().ConvertFromString("#FF909090")
			)
		);
		#endregion

		#region IsDropDownOpen

		/// <summary>
		/// Whether or not the drop down is open.
		/// </summary>
		public bool IsDropDownOpen
		{
			get
			{
				return (bool)GetValue(IsDropDownOpenProperty);
			}
			set
			{
				SetValue(IsDropDownOpenProperty, value);
			}
		}

		/// <summary>
		/// Backer field.
		/// </summary>
		public static readonly DependencyProperty IsDropDownOpenProperty =
		DependencyProperty.Register(
			nameof(IsDropDownOpen), typeof(bool), typeof(CheckableListComboBox), new PropertyMetadata(
				false
			)
		);
		#endregion

		#endregion

		#region Custom Event $INVOCATORS

		#region TemplateApplied
		/// <summary>
		/// Raised when <see cref="UserControl.OnApplyTemplate"/> is called.
		/// </summary>
		public event Action TemplateApplied;
		#endregion

		#region ItemsSourceChanged
		/// <summary>
		/// Raised when <see cref="ItemsSource"/> has changed. The changing of the logical
		/// child items in not notified here.
		/// </summary>
		public event Action<DependencyPropertyChangedEventArgs> ItemsSourceChanged;
		#endregion

		#region DropDownClosed
		/// <summary>
		/// Raised when <see cref="InternalComboBoxControl"/> is closed.
		/// <para/>Fully exposes <see cref="ComboBox.DropDownClosed"/>.
		/// </summary>
		public event EventHandler DropDownClosed;
		#endregion

		#region DropDownOpened
		/// <summary>
		/// Raised when <see cref="InternalComboBoxControl"/> is opened.
		/// <para/>Fully exposes <see cref="ComboBox.DropDownOpened"/>.
		/// </summary>
		public event EventHandler DropDownOpened;
		#endregion

		#region ChecksChanged
		/// <summary>
		/// One item's state change inside a ChecksChanged notification. CheckItem is never null.
		/// </summary>
		public class ChangedCheckData
		{
			public ListComboBoxItemData CheckItem { get; set; }
			public bool? OldValue { get; set; }
			public bool? NewValue { get; set; }

			public ChangedCheckData(ListComboBoxItemData checkItem, bool? oldValue, bool? newValue)
			{
				this.CheckItem = checkItem ?? throw new ArgumentNullException(nameof(checkItem));
				this.OldValue = oldValue;
				this.NewValue = newValue;
			}
		}

		/// <summary>
		/// Carries every change gathered in one updateChecks pass.
		/// </summary>
		public class ChecksChangedEventArgs : EventArgs
		{
			public List<ChangedCheckData> CheckItems { get; set; }

			public ChecksChangedEventArgs(List<ChangedCheckData> checkItems)
			{
				this.CheckItems = checkItems ?? throw new ArgumentNullException(nameof(checkItems));
			}
		}

		/// <summary>
		/// Raised when the checked states of items have changed.
		/// </summary>
		public event EventHandler<ChecksChangedEventArgs> ChecksChanged;

		/// <summary>
		/// <see cref="CheckableListComboBox.ChecksChanged"/> invocator.
		/// </summary>
		/// <param name="args"></param>
		private void onChecksChanged(ChecksChangedEventArgs args)
		{
			// A null argument raises nothing.
			if (args == null) return;
			ChecksChanged?.Invoke(this, args);
		}
		#endregion
		#endregion

		#region Derived Prop Exposures
		/// <summary>
		/// Fully exposes <see cref="cboCheckableList"/>s <see cref="ComboBox.ItemContainerGenerator"/>.
		/// </summary>
		public ItemContainerGenerator ItemContainerGenerator => this.cboCheckableList.ItemContainerGenerator;

		/// <summary>
		/// Fully exposes <see cref="cboCheckableList"/>s <see cref="ComboBox.Template"/>.
		/// </summary>
		public ControlTemplate ComboBoxTemplate => this.cboCheckableList.Template;

		/// <summary>
		/// Fully exposes <see cref="CheckableListComboBox.cboCheckableList"/>.
		/// </summary>
		public ComboBox InternalComboBoxControl => this.cboCheckableList;
		#endregion

		#region Custom Constructors
		/// <summary>
		/// Initializes a new instance of <see cref="CheckableListComboBox"/>.
		/// </summary>
		public CheckableListComboBox()
		{
			this.InitializeComponent();

			// Forwarded with the inner ComboBox as the sender.
			this.cboCheckableList.DropDownClosed += (s, e) => this.DropDownClosed?.Invoke(s, e);
			this.cboCheckableList.DropDownOpened += (s, e) => this.DropDownOpened?.Invoke(s, e);
		}
		#endregion
		#endregion

		#region Methods - Beginning

		#region Overrides
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Apply styles
			if (this.ComboBoxStyle == null) this.ComboBoxStyle = this.TryFindResource("ComboBoxDefaultStyle") as Style;

			// Raise the event
			this.TemplateApplied?.Invoke();
		}
		#endregion

		#region Event Handlers

		#region Global
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Item containers live in the drop-down popup and exist only once it has loaded or
			// opened. Their IsEnabled bindings are attached from these events.
			if (this.ComboBoxTemplate.FindName("PART_Popup", this.InternalComboBoxControl) is Popup dropDownPopup)
			{
				dropDownPopup.Loaded += (__, ___) =>
				{
					if (dropDownPopup?.FindName("ItemsPresenter") is ItemsPresenter itemsPresenter)
					{
						itemsPresenter.Loaded += (____, _____) =>
						{
							// Get all item containers bindings that are null
							this.updateItemBindings();
						};
					}
				};

				dropDownPopup.Opened += (__, ___) =>
					this.updateItemBindings();
				;
			}
		}

		private void updateItemBindings()
		{
			this.Dispatcher.Invoke(() =>
			{
				if (this.ItemsSource == null) return;

				// Make sure bindings exist and are setup properly
				foreach (var lig in this.ItemsSource.OfType<ListComboBoxItemData>()
					.Select(li => new
					{
						Item = li,
						BindingExpression = BindingOperations.GetBindingExpression(li, UIElement.IsEnabledProperty)
					})
					.Where(lig => lig.BindingExpression == null)
					.ToList()
				)
				{

					var container = this.ItemContainerGenerator.ContainerFromIndex(this.GetIndexOfItem(lig.Item));
					if (container != null)
					{
						var comboBoxItem = VisualHierarchyHelpers.TryFindChild<ComboBoxItem>(container, null, true);
						// Only unbound containers get a binding, so opening the drop-down again
						// does not replace existing bindings.
						if (comboBoxItem != null && BindingOperations.GetBindingExpression(comboBoxItem, UIElement.IsEnabledProperty) == null)
						{
							BindingOperations.SetBinding(
								comboBoxItem,
								UIElement.IsEnabledProperty,
								new Binding(nameof(ListComboBoxItemData.IsEnabled))
								{
									Source = lig.Item
								}
							);
						}
					}
				}
			}, DispatcherPriority.Render);
		}
		#endregion

		#region cboCheckableList
		private void cboCheckableList_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			// If key pressed is Space, manually trigger the check
			if (e.Key == Key.Space)
			{
				// If there's a check box, allow the control to handle this event
				if (e.OriginalSource is CheckBox || FindAncestor<CheckBox>((DependencyObject)e.OriginalSource) != null) return;

				// Check clicked control for data and set the value
				if ((e.OriginalSource as FrameworkElement)?.DataContext is ListComboBoxItemData data)
				{
					// A false value becomes true; true or null becomes false.
					data.IsChecked = data.IsChecked == false;
				}
			}
		}

		private void cboCheckableList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!(this.cboCheckableList.SelectedItem is ListComboBoxItemData listSel)) return;

			// If the CheckBox isn't the one clicked, manually check the item
			if (Mouse.DirectlyOver?.GetType() != typeof(CheckBox))
			{ listSel.IsChecked = listSel.IsChecked == false; }

			// Set SelectedIndex back to nothing
			this.cboCheckableList.SelectedIndex = -1;
		}

		private void cboCheckableList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Handle in this case so nothing else can
			var foundDataContext = FindAncestor<ComboBoxItem>(e.OriginalSource as DependencyObject);
			if (foundDataContext != null)
			{
				// A single click outside the CheckBox is swallowed on mouse down so the ComboBox
				// does not process it. Double clicks and clicks on the CheckBox itself pass
				// through.
				this.handledMouseDown = (e.ClickCount == 1 && FindAncestor<CheckBox>((DependencyObject)e.OriginalSource) == null);

				e.Handled = this.handledMouseDown;
				this.mouseDownItem = foundDataContext;
			}
		}

		private void cboCheckableList_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			var foundDataContext = FindAncestor<ComboBoxItem>(e.OriginalSource as DependencyObject);
			// Acts only when the button is released over the same item it was pressed on.
			if (foundDataContext != null && foundDataContext == this.mouseDownItem)
			{
				// Selecting the container raises SelectionChanged, which toggles this item first.
				// The range fill below then copies that new state, so this line must stay ahead of
				// it.
				foundDataContext.IsSelected = true;

				// If the Shift key is down and last was found, go from last to selected
				if (this.lastItem != null && foundDataContext != this.lastItem && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
				{
					var foundDCReal = (FindAncestor<ComboBoxItem>(e.OriginalSource as DependencyObject)?.DataContext as ListComboBoxItemData);
					if (foundDCReal != null)
					{
						var itemsSource = GetComboBoxItems(this.cboCheckableList).ToList();
						var foundDataContextIndex = itemsSource.IndexOf(foundDataContext);
						var lastFoundIndex = itemsSource.IndexOf(this.lastItem);

						if (foundDataContextIndex > lastFoundIndex)
						{
							var swappingInt = foundDataContextIndex;

							foundDataContextIndex = lastFoundIndex;
							lastFoundIndex = swappingInt;
						}

						// Both endpoints are excluded. The clicked item was already toggled, and
						// the anchor keeps its own state. With the anchor at index 2 and a click
						// at 6, only items 3, 4 and 5 change, and disabled ones are skipped.
						for (var i = foundDataContextIndex + 1; i < lastFoundIndex; i++)
						{
							if (this.cboCheckableList.Items[i] is ListComboBoxItemData listCbi && listCbi.IsEnabled)
							{
								listCbi.IsChecked = foundDCReal.IsChecked;
							}
						}
					}
				}

				// The clicked item becomes the anchor for the next shift-click.
				this.lastItem = foundDataContext;

				// Mouse up is marked handled the same way mouse down was, and the stored decision
				// is then cleared.
				e.Handled = this.handledMouseDown;
				this.handledMouseDown = false;
			}

			this.mouseDownItem = null;
		}
		#endregion

		#region chkCheckable
		private void chkCheckable_Checked(object sender, RoutedEventArgs e)
		{
			// The Checked event implies the previous value was false. There is no Indeterminate
			// handler, so changes to null never reach updateChecks through here.
			this.updateChecks((sender as FrameworkElement)?.DataContext as ListComboBoxItemData, false);
		}
		private void chkCheckable_Unchecked(object sender, RoutedEventArgs e)
		{
			// The Unchecked event implies the previous value was true.
			this.updateChecks((sender as FrameworkElement)?.DataContext as ListComboBoxItemData, true);
		}
		#endregion
		#endregion

		#region Methods
		/// <summary>
		/// Fetches a proper save string representing the datastate of this control, based
		/// on the information provided.
		/// </summary>
		/// <param name="style"></param>
		/// <returns></returns>
		public virtual string GetSaveString(SaveDataStyles style = SaveDataStyles.BooleanAndData)
		{
			StringBuilder sb = new StringBuilder();
			foreach (var dataObject in this.ItemsSource.OfType<ListComboBoxItemData>())
			{
				// Scope items are never saved. In JustData style only checked items are written.
				if (!dataObject.IsCheckScope)
				{
					if (style == SaveDataStyles.JustData)
						if (!dataObject.IsChecked.GetValueOrDefault())
							continue;

					var saveData = dataObject.GetSaveData(style);
					sb.Append(saveData);
					sb.Append(this.SaveEntrySeparator);
				}
			}

			var output = sb.ToString();
			// Removes the separator appended after the last entry. An empty ItemsSource gives an
			// empty string.
			if (output.EndsWith(this.SaveEntrySeparator, StringComparison.InvariantCultureIgnoreCase))
				output = output.Substring(0, output.Length - this.SaveEntrySeparator.Length);

			return output;
		}

		/// <summary>
		/// Loads a proper save string, based on the information provided. Throws
		/// an exception if data fails to load.
		/// </summary>
		/// <param name="saveString"></param>
		/// <param name="style"></param>
		public virtual void LoadFromSaveString(string saveString, SaveDataStyles style = SaveDataStyles.BooleanAndData, Dictionary<string, bool> canValueChangeMatches = null)
		{
			// Empty entries from adjacent separators are dropped. Trimming, when enabled, happens
			// after the split.
			var splitStrings = saveString.Split(new string[] { this.LoadEntrySeparator }, StringSplitOptions.RemoveEmptyEntries);
			if (this.TrimEntriesOnLoad) splitStrings = splitStrings.Select(e => e.Trim()).ToArray();

			var data = this.ItemsSource.OfType<ListComboBoxItemData>();
			var count = 0;
			foreach (var i in splitStrings)
			{
				// The identifier is the text after the first '|': for "A|B" it is "B". In JustData
				// style the whole entry is the identifier.
				var pipeIndex = i.IndexOf('|');
				if (pipeIndex == -1 && style != SaveDataStyles.JustData)
					throw new ArgumentException($"Save data in save string does not contain a valid identifier in position 2, entry index {count}.");
				var identifier = style == SaveDataStyles.JustData ? i : i.Substring(pipeIndex + 1);

				// Entries whose identifier matches no item are ignored, apart from a display
				// refresh through updateChecks(null).
				var item = data.FirstOrDefault(d => d.GetStringRepresentation_GetTextValue(false).Equals(identifier, StringComparison.InvariantCultureIgnoreCase));
				// Override values are looked up by the full entry string, not by the identifier.
				item?.LoadFromSaveData(i, style, canValueChangeMatches?.ContainsKey(i) == true ? canValueChangeMatches[i] : null);
				this.updateChecks(item);
				count++;
			}
		}

		/// <summary>
		/// Loads a proper save string, based on the information
		/// provided. Returns a value that represents whether or not
		/// the load was successful.
		/// </summary>
		/// <param name="saveString"></param>
		/// <param name="style"></param>
		/// <param name="canValueChangeMatches"></param>
		/// <returns></returns>
		public virtual bool TryLoadFromSaveString(string saveString, SaveDataStyles style = SaveDataStyles.BooleanAndData, Dictionary<string, bool> canValueChangeMatches = null)
		{
			try
			{
				// A null ItemsSource or any exception gives false. Entries processed before a
				// failing one stay applied.
				if (this.ItemsSource == null) return false;
				this.LoadFromSaveString(saveString, style, canValueChangeMatches);
			}
			catch { return false; }

			return true;
		}

		/// <summary>
		/// Resets all data ites represented through <see cref="ItemsSource"/> to their default
		/// <see langword="false"/> state.
		/// </summary>
		public void ResetEntries()
		{
			try
			{
				if (this.ItemsSource == null) return;

				// Both flags are set before the loop and cleared in finally, even if Reset throws
				// partway through.
				this.programaticallyChangingCheckBoxes = true;
				this.resettingEntries = true;

				foreach (var d in this.ItemsSource.OfType<ListComboBoxItemData>())
				{
					d.Reset();
					this.updateChecks(d, null);
				}
			}
			finally
			{
				this.programaticallyChangingCheckBoxes = false;
				this.resettingEntries = false;
			}
		}

		/// <summary>
		/// Updates the logic of <see cref="ItemsSource"/> piece by piece. Useful for large data structures.
		/// <para />
		/// Also provides prevention of updating from occurring when the items are not yet setup.
		/// </summary>
		private void updateChecks(ListComboBoxItemData data, bool? oldValue = null)
		{
			if (this.ItemsSource == null) return;

			var isLoading = data?.resetting == true || data?.loading == true;
			// Reentrancy guard. Setting IsChecked below fires the CheckBox Checked/Unchecked
			// handlers, which call back in here. Those nested calls return at once unless a reset
			// or load is running. Even then they return once a nested pass is already marked, so
			// only one level of recursion runs.
			if (this.programaticallyChangingCheckBoxes && (!(this.resettingEntries || isLoading) || this.programaticallyChangingCheckBoxes2)) return;

			var checksChanged = new List<ChangedCheckData>();
			try
			{
				// When the flag was already set on entry (reset or load), mark this as the nested
				// pass so any deeper calls stop at the guard above.
				if (this.programaticallyChangingCheckBoxes) this.programaticallyChangingCheckBoxes2 = true;
				this.programaticallyChangingCheckBoxes = true;

				if (data == null) return;

				// If the control is disabled and cannot change value, set back to original value if it can be changed
				if (!data.IsEnabled && data.CanValueChange && oldValue != null)
				{
					// A disabled item's state is put back to its previous value, or to false
					// during a reset. The handler fired by this assignment is stopped by the
					// guard.
					data.IsChecked = this.resettingEntries ? false : oldValue;
					return;
				}

				// A null oldValue means the call did not come from a checkbox event, so the item
				// itself gets no change record.
				if (oldValue != null && oldValue != data.IsChecked)
					checksChanged.Add(new ChangedCheckData(data, oldValue, data.IsChecked));

				// If this data represents a check scope, handle it's checking of all other items
				if (data.IsCheckScope)
				{
					// If IsChecked is null, change to true to prevent IsChecked from resolving to false on the group checkbox
					if (data.IsChecked == null)
					{
						checksChanged.Add(new ChangedCheckData(data, data.IsChecked, true));
						data.IsChecked = true;
					}

					foreach (var scr in this.ItemsSource.OfType<ListComboBoxItemData>())
					{
						var srv = scr;
						if (!srv.IsCheckScope)
						{
							// Continue with next item if a custom list exists in the data and the item is not contained in that list
							if (!data.CheckScope_All)
							{
								// The match key is DataString, or Content.ToString() when
								// DataString is empty. An item is kept if it matches any custom
								// string (case-insensitive invariant by default) or any regex
								// pattern; all other items are skipped. CheckScope_All bypasses
								// this filter.
								if (!(data.CheckScope_CustomStrings?.Count > 0 && data.CheckScope_CustomStrings.Contains(string.IsNullOrEmpty(srv.DataString) ? srv.Content.ToString() : srv.DataString, data.CheckScope_CustomStrings_StringComparer ?? StringComparer.InvariantCultureIgnoreCase)))
									if (!(data.CheckScope_CustomPatterns?.Count > 0 && data.CheckScope_CustomPatterns.Any(p => Regex.IsMatch(string.IsNullOrEmpty(srv.DataString) ? srv.Content.ToString() : srv.DataString, p, data.CheckScope_CustomPatterns_RegexOptions))))
												continue;
							}

							if (srv.IsChecked != data.IsChecked)
								checksChanged.Add(new ChangedCheckData(srv, srv.IsChecked, data.IsChecked));

							srv.IsChecked = data.IsChecked;
						}
					}
				}

				// Update the check scopes based on the other items
				var allItemsSource = this.ItemsSource.OfType<ListComboBoxItemData>().ToList();
				var checkScopeItems = allItemsSource.Where(i => i.CheckScope_All).ToList();
				var checkScopesCustom = allItemsSource.Where(i => i.CheckScope_CustomStrings?.Count > 0 || i.CheckScope_CustomPatterns?.Count > 0).ToList();
				var otherItems = allItemsSource.Where(i => !i.IsCheckScope).ToList();

				foreach (var checkScope in checkScopeItems)
				{
					// Tri-state result: all true gives true, all false gives false, and a mix
					// gives null. With 3 items and 2 checked, the scope becomes null. With no
					// non-scope items, All() is true on an empty list, so the scope becomes true.
					bool? checkVal = otherItems.All(s => s.IsChecked == true) ? true : (otherItems.All(s => s.IsChecked == false) ? false : null);
					if (checkScope.IsChecked != checkVal)
						checksChanged.Add(new ChangedCheckData(checkScope, checkScope.IsChecked, checkVal));

					checkScope.IsChecked = checkVal;
				}
				foreach (var checkScopeCustom in checkScopesCustom)
				{
					// Same tri-state rule, but computed only over the items this scope's strings
					// or patterns match.
					var otherItemsCustom = otherItems.Where(i => ValidateCustomStringMatch(checkScopeCustom, i) || ValidateCustomPatternMatch(checkScopeCustom, i)).ToList();
					bool? checkVal = otherItemsCustom.All(s => s.IsChecked == true) ? true : (otherItemsCustom.All(s => s.IsChecked == false) ? false : null);
					if (checkScopeCustom.IsChecked != checkVal)
						checksChanged.Add(new ChangedCheckData(checkScopeCustom, checkScopeCustom.IsChecked, checkVal));

					checkScopeCustom.IsChecked = checkVal;
				}
			}
			finally
			{
				this.programaticallyChangingCheckBoxes2 = false;

				// During ResetEntries the flag stays set between items, so handler calls raised by
				// the next item's Reset still go through the reset branch of the guard.
				if (!this.resettingEntries) this.programaticallyChangingCheckBoxes = false;

				this.updateHasCheckedItems();
				this.UpdateDisplayText();

				// Call for a changes event if count is greater than 0
				if (checksChanged.Count > 0 && !(this.resettingEntries || isLoading))
					this.onChecksChanged(new ChecksChangedEventArgs(checksChanged));
			}
		}

		private void updateHasCheckedItems()
		{
			// Scope items never count. OverrideDisplayText does not affect this value.
			this.HasCheckedItems = this.ItemsSource?.OfType<ListComboBoxItemData>()?.Any(i => !i.IsCheckScope && i.IsChecked == true) == true;
		}

		private void updateEmptyDisplayValueBindings()
		{
			var textMBE = BindingOperations.GetMultiBindingExpression(this.txbDisplayText, TextBlock.TextProperty);
			if (textMBE?.ParentMultiBinding is MultiBinding textMB)
			{
				if (textMB.Converter is Support.Converters.ListComboBoxItemDatasToSelectedDisplayTextMultiConverter textConv)
				{
					// The converter instance is reached through the live binding, because its
					// empty text is a plain property and cannot be bound.
					textConv.EmptyDisplayText = this.EmptyDisplayValue;
					this.updateHasCheckedItems();
				}
			}
		}

		/// <summary>
		/// Updates the TextBlock showing the summary of all entries based on the information provided.
		/// </summary>
		public void UpdateDisplayText()
		{
			this.updateHasCheckedItems();
			// The MultiBinding watches only ItemsSource and OverrideDisplayText, not each item's
			// check state. The target is refreshed by hand after every check update.
			BindingOperations.GetMultiBindingExpression(this.txbDisplayText, TextBlock.TextProperty).UpdateTarget();
		}

		/// <summary>
		/// Fully exposes <see cref="ItemCollection.IndexOf(object)"/> of <see cref="cboCheckableList"/>s <see cref="ComboBox.Items"/>.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public int GetIndexOfItem(ListComboBoxItemData item)
		{
			return this.cboCheckableList.Items.IndexOf(item);
		}

		/// <summary>
		/// Gets an <see cref="IEnumerable{ComboBoxItem}"/> from <see cref="ItemCollection"/>
		/// of <paramref name="comboBox"/>.
		/// </summary>
		/// <param name="comboBox"></param>
		/// <returns></returns>
		public static IEnumerable<ComboBoxItem> GetComboBoxItems(ComboBox comboBox)
		{
			// ContainerFromIndex returns null for items whose containers have not been generated,
			// so the sequence can hold nulls.
			for (int i = 0; i < comboBox.Items.Count; i++)
				yield return (ComboBoxItem)comboBox.ItemContainerGenerator.ContainerFromIndex(i);
		}

		/// <summary>
		/// Recursively searches the visual ancestors of <paramref name="obj"/> to find the first element
		/// of type <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static T FindAncestor<T>(DependencyObject obj) where T : DependencyObject
		{
			try
			{
				if (obj == null) return null;

				// The search starts at the parent, so obj itself is never returned even if it is a
				// T.
				var ancestor = VisualTreeHelper.GetParent(obj);
				if (ancestor == null) return null;

				return ancestor as T ?? FindAncestor<T>(ancestor);
			}
			catch { return null; }
		}
		#endregion
		#endregion
	}
}
