namespace WpfCollectionSelectors.Support.StyleSelectors
{
    public class SeparatorStyleSelector : System.Windows.Controls.StyleSelector
    {
        /// <summary>
        /// Falls back to the base style when the item is not ListComboBoxItemData, its placement is
        /// None, or the resource is missing or not aimed at ComboBoxItem.
        /// </summary>
        public override System.Windows.Style SelectStyle( object item, System.Windows.DependencyObject container )
        {
            if( item is CustomControls.ListComboBoxItemData itemData )
            {
                if( itemData?.Separator != CustomControls.ListComboBoxItemData.SeparatorPlacement.None )
                {
                    if( container is System.Windows.FrameworkElement feContainer )
                    {
                        // It's up to whatever is calling SelectStyle to decide whether to check this, but by checking it here
                        //  rather than leaving it up to the calling source, this will cut down on any potential programmer error.
                        if( feContainer.TryFindResource( itemData.Separator == CustomControls.ListComboBoxItemData.SeparatorPlacement.Above ? "ComboBoxItemWithSeparatorAbove" :
                                itemData.Separator == CustomControls.ListComboBoxItemData.SeparatorPlacement.Below ? "ComboBoxItemWithSeparatorBelow" :
                                itemData.Separator == CustomControls.ListComboBoxItemData.SeparatorPlacement.Both  ? "ComboBoxItemWithSeparatorBoth"  :
                                    "ComboBoxItemDefault_NoSeparator" ) is System.Windows.Style style && style.TargetType == typeof( System.Windows.Controls.ComboBoxItem ) )
                            return style;
                    }
                }
            }

            return base.SelectStyle( item, container );
        }
    }
}
