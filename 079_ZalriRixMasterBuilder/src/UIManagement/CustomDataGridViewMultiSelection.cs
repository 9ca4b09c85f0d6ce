using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.UIManagement
{
    // This is a class that used for custom multiple selections within a DatagridView.
    // It is done because the default MultiGrid selection can make a mess of Merged cells when you drag the mouse across the grid.
    // The default functionality can result in a selection of cells part of merged cells, and things turn into a mess.
    internal class CustomDataGridViewMultiSelection
    {
        // The private _selectionList is a list of DataGridViewCells that have been selected.  Items are added, one by one, as the mouse is dragged across the grid.
        private SortedList<CellId, DataGridViewCell> _selectionList;

        // The constructor for this class.
        internal CustomDataGridViewMultiSelection()
        {
            // Initialize an empty list of DataGridViewCells to track the items that are selected.
            this._selectionList = new SortedList<CellId, DataGridViewCell>();
        }

        // This function adds a newly selected CustomDataGridViewCell to the _selectionList
        public void Add(CellId cellId, DataGridViewCell dataGridViewCell)
        {
            // If we are adding a cell that is a CustomDataGridViewCell, toggle the flag on the Cell for IsCustomMultiSelected.
            if (dataGridViewCell is CustomDataGridViewCell)
            {
                ((CustomDataGridViewCell)dataGridViewCell).IsCustomMultiSelected = true;
            }

            // Add the cell to the list of selected cells.
            this._selectionList.Add(cellId, dataGridViewCell);
        }

        // This function attempts to get a DataGridView cell by key.
        public bool TryGetValue(CellId cellId, out DataGridViewCell value)
        {
            // Lookup is by CellId through the SortedList, so CellId must give a consistent
            // ordering for keys to be found.
            return this._selectionList.TryGetValue(cellId, out value);
        }

        // This function resets the var _selectionList to an empty list.
        public void Clear()
        {
            // Loop on all members of _selectionList to toggle the flag for IsCustomMultiSelected to false.
            foreach (var item in this.Values)
            {
                // Toggle the flag on the Cell for IsCustomMultiSelected.
                if(item is CustomDataGridViewCell)
                {
                    ((CustomDataGridViewCell)item).IsCustomMultiSelected = false;
                }
            }

            // Reset the _selectionList to an empty list of selected cells.
            this._selectionList.Clear();
        }

        // This getter property Value will return a IList of all DataGridViewCell objects that have been selected.
        public IList<DataGridViewCell> Values
        {
            get 
            {
                // This is a live view of the SortedList's values, in CellId order. Later Add or
                // Clear calls show through it, and it is read-only.
                return this._selectionList.Values;
            }
        }

        // This function returns the SortedList of DataGridViewCell objects that were located in ths CustomDataGridViewMultiSelection object.
        public SortedList<CellId, DataGridViewCell> GetSortedList()
        {
            // The caller gets the internal list itself. Adding to it directly skips setting
            // IsCustomMultiSelected on the cell.
            return this._selectionList;
        }

        // This function complies the SUM of the selected values in the Datagridview.  Also sets up the average and count of all selected items.
        private decimal SumOfSelectedCells(out int count, out decimal average)
        {
            // Initialize local variables to zero.
            decimal retVal = 0;
            // Out parameters must be set before any return, even when the selection is empty.
            count = 0;
            average = 0;

            // Loop on all members of the selected cells, and complete the sum by parsing each cell value to decimal.
            foreach (var cell in this._selectionList.Values)
            {
                // Attempt to parse the cell value.
                decimal tempInt;
                // Only cells whose value is not null, whose column is visible and whose text
                // parses as decimal count toward the sum and count. Parsing uses the current
                // culture, so "1,5" may parse differently by locale.
                if (cell.Value != null && cell.OwningColumn.Visible && decimal.TryParse(cell.Value.ToString(), out tempInt))
                {
                    // Decimal addition throws an OverflowException if the running sum goes past
                    // decimal.MaxValue.
                    retVal += tempInt;
                    count++;
                }
            }

            // Compute the average.
            if(count > 0)
            {
                // The average covers only the parsed cells, not every selected cell. With values
                // 2, 3 and "abc" selected, count is 2 and the average is 2.5.
                average = retVal / count;
            }

            // An empty selection, or one with no parsable values, returns zero with count and
            // average also zero.
            return retVal;
        }

        // This function returns a getTextForSumOfSelectedCells by calling SumOfSelectedCells.
        public string GetTextForSumOfSelectedCells(bool includeCountAndAverage)
        {
            // Initialize locals for the sum, count, and average variables.
            int selectionCount = 0;
            // These starting values are always overwritten by the out parameters.
            decimal selectionAverage = 0;

            // Call SumOfSelectedCells to compute the local variabes.
            decimal selectionSumRaw = SumOfSelectedCells(out selectionCount, out selectionAverage);

            // If more than one value was summed and the sum is not zero, return a formatted string.  
            if (selectionCount > 1 && selectionSumRaw != 0)
            {
                // Return a string formatted with Count and Average.
                if (includeCountAndAverage)
                {

                    // Return a formatted string.
                    return "Average: " + selectionAverage.ToString("###,###,###,##0.####")
                           + "     Count: " + selectionCount.ToString()
                           + "     Sum: " + selectionSumRaw.ToString("###,###,###,##0.00####");
                }
                else
                {
                    // Return a formatted string.
                    return "Sum: " + selectionSumRaw.ToString("###,###,###,##0.00####");
                }
            }

            // Nothing to show.
            return string.Empty;
        }
    }
}
