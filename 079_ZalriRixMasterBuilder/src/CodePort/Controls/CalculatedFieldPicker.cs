/*
 * Lists calculated fields in a two-column list and reports the one the user picks. Populate
 * rebuilds the columns and rows, storing each field's code in the row's Tag and recording
 * code-to-name pairs in a dictionary that persists until ClearCalcDictionary is called. A
 * double-click or the Enter key raises CalculatedFieldSelected with the first selected row's name
 * and code, then moves the selection to the next row so fields can be picked in sequence.
 */
using ZalriRix.MasterBuilder.Reporting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class CalculatedFieldPicker : UserControl
    {
        private Dictionary<string, string> _calcCodeDictionary = new Dictionary<string, string>();

        public CalculatedFieldPicker()
        {
            InitializeComponent();
        }

        public void Populate(List<CalcField> calcFields)
        {
            #region Size Column Headers Based on Font Size

            // Widths scale with the list font. For example, at 8.25 points the first width is
            // (int)148.5 = 148 and the second is (int)445.5 = 445; the narrower one goes to the
            // Name column.
            int descriptionHeaderWidth = (int)(18 * this.lstCalculatedFields.Font.SizeInPoints);
            int titleHeaderWidth = (int)(54 * this.lstCalculatedFields.Font.SizeInPoints);

            #endregion

            this.lstCalculatedFields.Items.Clear();
            // Clearing the columns discards the designer's headers, so the two added below replace
            // them rather than sitting beside them.
            this.lstCalculatedFields.Columns.Clear();
            this.lstCalculatedFields.View = System.Windows.Forms.View.Details;
            this.lstCalculatedFields.Columns.Add("Name", descriptionHeaderWidth, HorizontalAlignment.Left);
            this.lstCalculatedFields.Columns.Add("Description", titleHeaderWidth, HorizontalAlignment.Left);

            AddCalcFieldsToListView(calcFields);

            // Records the row count after this call, since the list was cleared first.
            CalculationCount = lstCalculatedFields.Items.Count;
        }

        public void ClearCalcDictionary()
        { 
            _calcCodeDictionary.Clear();
        }

        private void AddCalcFieldsToListView(List<CalcField> calcFields)
        {
            foreach (CalcField calcField in calcFields)
            {
                var item = new ListViewItem(calcField.Name);
                item.SubItems.Add(calcField.Description);
                item.Tag = calcField.Code;
                this.lstCalculatedFields.Items.Add(item);

                // Populate does not clear the dictionary, so entries accumulate across calls; for
                // a repeated code only the first name seen is kept.
                if (!_calcCodeDictionary.ContainsKey(calcField.Code))
                {
                    _calcCodeDictionary.Add(calcField.Code, calcField.Name);
                }
            }
        }

        public event CalculatedFieldSelectedEventHandler CalculatedFieldSelected;

        private void lstCalculatedFields_DoubleClick(object sender, EventArgs eventArgs)
        {
            // Without a subscriber or a selection nothing happens, and the selection does not
            // advance either.
            if (CalculatedFieldSelected != null && lstCalculatedFields.SelectedItems != null && lstCalculatedFields.SelectedItems.Count > 0)
            {
                string calculatedFieldCode = (string)lstCalculatedFields.SelectedItems[0].Tag;
                CalculatedFieldSelected(sender, new CalculatedFieldSelectedEventArgs(lstCalculatedFields.SelectedItems[0].SubItems[0].Text, calculatedFieldCode));

                int index = lstCalculatedFields.SelectedIndices[0];
                // Advances only when the row is not the last; with 5 rows, a pick at index 4
                // leaves the selection where it is.
                if (index < lstCalculatedFields.Items.Count - 1)
                { 
                    //deselect currently selected item
                    lstCalculatedFields.Items[index].Selected = false;

                    //select next item
                    index++;
                    lstCalculatedFields.Items[index].Selected = true;
                    lstCalculatedFields.Items[index].EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Scans the pairs linearly and returns the key of the first value equal to name in
        /// enumeration order, or an empty string when none matches.
        /// </summary>
        private static string GetCodeFromName(string name, Dictionary<string, string> _calcCodeDictionary)
        {
            string code = string.Empty;
            foreach (KeyValuePair<string, string> item in _calcCodeDictionary)
            {
                if (item.Value == name)
                {
                    code = item.Key;
                    break;
                }
            }
            return code;
        }

        private void lstCalculatedFields_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int keyValue = (int)eventArgs.KeyCode;
            int modifier = (int)eventArgs.KeyData / 65536;

            // Key code 13 is Keys.Enter, which reuses the double-click path so selection and
            // advance behave the same.
            if (keyValue == 13)
            {
                lstCalculatedFields_DoubleClick(lstCalculatedFields, eventArgs);
            }
        }

        /// <summary>
        /// Only Populate sets this value.
        /// </summary>
        public int CalculationCount { get { return _calculationCount; } private set { _calculationCount = value; } }

        private int _calculationCount = 0;
    }

    public delegate void CalculatedFieldSelectedEventHandler(object sender, CalculatedFieldSelectedEventArgs eventArgs);
    /// <summary>
    /// Carries the row's displayed name and the code taken from its Tag.
    /// </summary>
    public class CalculatedFieldSelectedEventArgs : EventArgs
    {
        public string CalculatedFieldName { get; set; }
        public string CalculatedFieldCode { get; set; }

        public CalculatedFieldSelectedEventArgs(string calculatedFieldName, string calculatedFieldCode)
        {
            CalculatedFieldName = calculatedFieldName;
            CalculatedFieldCode = calculatedFieldCode;
        }
    }
}
