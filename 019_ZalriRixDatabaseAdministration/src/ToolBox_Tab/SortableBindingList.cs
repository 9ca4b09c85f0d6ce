using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A binding list that a DataGridView can sort by clicking a column header.
    /// </summary>
    internal class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        public SortableBindingList() { }

        public SortableBindingList(IEnumerable<T> items) : base(items.ToList()) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => isSorted;
        protected override ListSortDirection SortDirectionCore => sortDirection;
        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var items = (List<T>)Items;
            Comparison<T> compare = (a, b) =>
            {
                object x = prop.GetValue(a), y = prop.GetValue(b);
                int result = x == null ? (y == null ? 0 : -1) : y == null ? 1 : x is IComparable c ? c.CompareTo(y) : string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
                return direction == ListSortDirection.Ascending ? result : -result;
            };
            items.Sort(compare);
            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
