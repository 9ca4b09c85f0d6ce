/*
 * Holds one report selection criterion: its data field, display text, operator, two column values
 * and option or checkbox settings. The constructor copies the arguments and works out whether the
 * criterion already carries a preset value. HasProccessedRuntimeCriteria starts false and can be
 * set later through its public setter.
 */
namespace NorveTor.ScaPlugin.Reporting
{
    internal class SARACriteria
    {
        public int Counter { get; set; }

        public string Datafield { get; set; }

        public string DisplayText { get; set; }

        public string ComparisonOperator { get; set; }

        public string ColumnOneValue { get; set; }

        public string ColumnTwoValue { get; set; }

        public bool IsOptionSelection { get; set; }

        public string OptionSelectedDisplayText { get; set; }

        public bool IsCheckBox { get; set; }

        public string CheckBoxValue { get; set; }

        public bool RPFHasPreSetSelection { get; set; }

        public bool HasProccessedRuntimeCriteria { get; set; }

        public SARACriteria(
            int counter,
            string datafield,
            string displayText,
            string comparisonOperator,
            string columnOneValue,
            string columnTwoValue,
            string optionSelectedDisplayText,
            bool isCheckBox,
            string checkBoxValue,
            bool isOptionSelection)
        {
            this.Counter = counter;
            this.Datafield = datafield;
            this.DisplayText = displayText;
            this.ComparisonOperator = comparisonOperator;
            this.ColumnOneValue = columnOneValue;
            this.ColumnTwoValue = columnTwoValue;
            this.OptionSelectedDisplayText = optionSelectedDisplayText;
            this.IsCheckBox = isCheckBox;
            this.CheckBoxValue = checkBoxValue;
            this.IsOptionSelection = isOptionSelection;

            // if the datafield is ACTPRD or ACTPER it has to have a value when loading the rpt file or it will fail
            if ((datafield.ToLower().EndsWith("actprd") ||
                    datafield.ToLower().EndsWith("actper")))
            {
                // These period fields never count as preset, even when ColumnOneValue holds a
                // value. For example, "ACTPER" with "5" still gives false.
                this.RPFHasPreSetSelection = false;
            }
            else if (this.ColumnOneValue.Length > 0)
            {
                // Otherwise any non-empty first column value counts as a preset selection. "X"
                // gives true and "" gives false.
                this.RPFHasPreSetSelection = true;
            }
            else
            {
                this.RPFHasPreSetSelection = false;
            }

            this.HasProccessedRuntimeCriteria = false;
        }
    }
}
