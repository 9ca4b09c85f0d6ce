/*
 * Supplies the sort hooks that BindingList leaves unimplemented, so a DataGridView bound to it can
 * sort rows from a column header click. ApplySortCore reorders the underlying items in place and
 * records the property and direction. The three core properties then report them back to the grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Sage.InProductMessaging.Common
{
    /// <summary>
    /// A binding list that a DataGridView can sort by any column's property.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        bool m_isSorted;
        ListSortDirection m_sortDirection;
        PropertyDescriptor m_sortProperty;

        public SortableBindingList() { }

        /// <summary>
        /// BindingList wraps the given list rather than copying it, so sorting also reorders the
        /// caller's list.
        /// </summary>
        public SortableBindingList(IList<T> list) : base(list) { }

        /// <summary>
        /// ToList builds a new list, so the source sequence is left as it was.
        /// </summary>
        public SortableBindingList(IEnumerable<T> items) : base(items.ToList()) { }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return m_isSorted; } }
        protected override ListSortDirection SortDirectionCore { get { return m_sortDirection; } }
        protected override PropertyDescriptor SortPropertyCore { get { return m_sortProperty; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = new List<T>(Items);
            // Compares through IComparable, with null ordered first. Column values of a type that
            // does not implement IComparable make the sort throw.
            Comparer<object> comparer = Comparer<object>.Default;
            // List.Sort is not stable, so equal keys keep their order through the original index.
            List<KeyValuePair<int, T>> indexed = new List<KeyValuePair<int, T>>();
            for (int i = 0; i < items.Count; i++) indexed.Add(new KeyValuePair<int, T>(i, items[i]));
            indexed.Sort((a, b) =>
            {
                int result = comparer.Compare(prop.GetValue(a.Value), prop.GetValue(b.Value));
                if (direction == ListSortDirection.Descending) result = -result;
                // Ties fall back to the original index, even in descending order. For example, two
                // equal keys at positions 0 and 3 stay 0 before 3 either way.
                return result != 0 ? result : a.Key.CompareTo(b.Key);
            });

            bool raise = RaiseListChangedEvents;
            // Per-item change events are off while the items are written back, so the grid gets a
            // single Reset once the new order is in place.
            RaiseListChangedEvents = false;
            for (int i = 0; i < indexed.Count; i++) Items[i] = indexed[i].Value;
            RaiseListChangedEvents = raise;

            m_sortProperty = prop;
            m_sortDirection = direction;
            m_isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            m_isSorted = false;
            // Only clears the recorded sort; the items keep their sorted order.
            m_sortProperty = null;
        }
    }
}
