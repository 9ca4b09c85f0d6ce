using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// A binding list that grids can sort by any property (column header click), ascending or
    /// descending, through PropertyComparer.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection = ListSortDirection.Ascending;

        public SortableBindingList()
        {
        }

        public SortableBindingList(IList<T> list)
            : base(list)
        {
        }

        public SortableBindingList(IEnumerable<T> items)
            : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // List.Sort is not stable; ordering by position on ties keeps equal rows in place.
            PropertyComparer<T> comparer = new PropertyComparer<T>(prop, direction);
            List<KeyValuePair<int, T>> sorted = Items.Select((item, index) => new KeyValuePair<int, T>(index, item)).ToList();
            sorted.Sort((a, b) =>
            {
                int result = comparer.Compare(a.Value, b.Value);
                return result != 0 ? result : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < sorted.Count; i++)
            {
                Items[i] = sorted[i].Value;
            }

            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
            _sortProperty = null;
            _sortDirection = ListSortDirection.Ascending;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
