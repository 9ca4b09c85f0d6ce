using System.Windows.Controls;

namespace WpfCollectionSelectors.Support.CustomControls
{
	public partial class CheckableListComboBox
	{
		/// <summary>
		/// The mouse-down on an item was swallowed, so the matching mouse-up is swallowed too.
		/// </summary>
		private bool handledMouseDown;

		/// <summary>
		/// The item the mouse went down on; the click counts only if it comes up on the same one.
		/// </summary>
		private ComboBoxItem mouseDownItem;

		/// <summary>
		/// The item last clicked, where a Shift-click range starts.
		/// </summary>
		private ComboBoxItem lastItem;

		/// <summary>
		/// Set while the control itself changes check boxes (the second flag while a change
		/// nests inside another), so the check handlers don't react to their own changes.
		/// </summary>
		private bool programaticallyChangingCheckBoxes;
		private bool programaticallyChangingCheckBoxes2;

		/// <summary>
		/// Set while every entry is being cleared.
		/// </summary>
		private bool resettingEntries;
	}
}
