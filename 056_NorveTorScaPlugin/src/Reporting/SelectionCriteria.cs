/*
 * Holds one selection criterion: a data field, its display text, a comparison operator and one
 * selection value, plus flags for checkbox and option-list input. The constructor only copies its
 * arguments, and all properties stay settable afterwards.
 */
namespace NorveTor.ScaPlugin.Reporting
{
    internal class SelectionCriteria
    {
        public string Datafield { get; set; }

        public string DisplayText { get; set; }

        public string ComparisonOperator { get; set; }

        public string SelectionValue { get; set; }

        public bool IsCheckBox { get; set; }

        public bool IsOptionSelection { get; set; }

        public SelectionCriteria(string dataField, string displayText, string comparisonOperator, string selectionValue, bool isCheckBox, bool isOptionSelection)
        {
            this.Datafield = dataField;
            this.DisplayText = displayText;
            this.ComparisonOperator = comparisonOperator;
            this.SelectionValue = selectionValue;
            this.IsCheckBox = isCheckBox;
            this.IsOptionSelection = isOptionSelection;
        }
    }
}
