/*
 * Checks that SortableBindingList sorts through IBindingList by a PropertyDescriptor. Amounts 3,
 * 1, 3, 2 for a, b, c, d sort ascending to b, d, a, c and descending to a, c, d, b. The tied a and
 * c keep their original relative order both ways, and IsSorted and SortDirection follow the last
 * ApplySort.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;
using Sage.InProductMessaging.Common;

namespace Libraries.Tests
{
    public class SortingTests
    {
        public class Entry
        {
            public string Name { get; set; }
            public int Amount { get; set; }
        }

        [Fact]
        public void SortableBindingList_Sorts_By_Property_Both_Ways_Keeping_Ties_In_Order()
        {
            SortableBindingList<Entry> list = new SortableBindingList<Entry>(new List<Entry>
            {
                new Entry { Name = "a", Amount = 3 },
                new Entry { Name = "b", Amount = 1 },
                new Entry { Name = "c", Amount = 3 },
                new Entry { Name = "d", Amount = 2 },
            });
            IBindingList bindingList = list;
            // The descriptor is looked up by property name from TypeDescriptor, which is the form
            // ApplySort takes.
            PropertyDescriptor amount = TypeDescriptor.GetProperties(typeof(Entry))["Amount"];

            Assert.True(bindingList.SupportsSorting);
            bindingList.ApplySort(amount, ListSortDirection.Ascending);
            Assert.Equal("bdac", string.Concat(list.Select(e => e.Name)));
            Assert.True(bindingList.IsSorted);

            bindingList.ApplySort(amount, ListSortDirection.Descending);
            // The descending sort runs on the list already sorted ascending, and the tie still
            // keeps a ahead of c.
            Assert.Equal("acdb", string.Concat(list.Select(e => e.Name)));
            Assert.Equal(ListSortDirection.Descending, bindingList.SortDirection);
        }
    }
}
