using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// A generic implementation of IComparer
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <remarks>
    /// This is used to provide a generic comparer over a list that uses a PropertyComparer. 
    /// 
    /// Given a PropertyDescriptor and an object we can create the property comparer to 
    /// sort list with direction of sort by passing ListSortDirection into this constructor
    /// </remarks>
    public class PropertyComparer<T> : IComparer<T>
    {
        private IComparer comparer;
        private PropertyDescriptor propertyDescriptor;
        private int reverse;

        public PropertyComparer( PropertyDescriptor property, ListSortDirection direction )
        {
            propertyDescriptor = property;
            // The property type is known only at run time, so Comparer<T>.Default for it is
            // fetched by reflection and used through the non-generic IComparer on the boxed
            // property values.
            var comparerForPropertyType = typeof( Comparer<> ).MakeGenericType( property.PropertyType );
            comparer = (IComparer)comparerForPropertyType.InvokeMember(
                "Default",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty,
                null,
                null,
                null );
            SetListSortDirection( direction );
        }
#region IComparer<T> Members

        public int Compare(T x, T y)
        {
            // reverse is always 1 or -1, so multiplying flips the order for descending while equal
            // values stay equal.
            return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
        }

#endregion

        private void SetPropertyDescriptor( PropertyDescriptor descriptor )
        {
            propertyDescriptor = descriptor;
            comparer = (IComparer)typeof( Comparer<> ).MakeGenericType( descriptor.PropertyType ).InvokeMember(
                "Default",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty,
                null,
                null,
                null );
        }

        private void SetListSortDirection( ListSortDirection direction )
        {
            // Any direction other than Ascending sorts descending.
            reverse = direction == ListSortDirection.Ascending ?  1 : -1;
        }

        public void SetPropertyAndDirection( PropertyDescriptor descriptor, ListSortDirection direction )
        {
            SetPropertyDescriptor( descriptor ); 
            SetListSortDirection( direction );
        }
    }
}
