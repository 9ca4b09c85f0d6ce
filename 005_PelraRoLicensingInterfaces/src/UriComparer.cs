using System;
using System.Collections.Generic;

using Sage.Diagnostics;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Provides a comparer for System.Uri that performs a case-insensitive string comparison of the URIs.
    /// </summary>
    public sealed class UriComparer : IEqualityComparer<Uri>
    {
        /// <summary>
        /// Determines whether the specified System.Uri objects are equal.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public Boolean Equals(
            Uri x,
            Uri y)
        {
            // two null objects are equal
            if (x == null && y == null)
            {
                // Matches GetHashCode, which returns 0 for null, so null keys behave consistently
                // in hashed collections.
                return true;
            }

            // if only one of the objects is null, then they're not equal
            if (x == null || y == null)
            {
                return false;
            }

            // if we get here, then both are non-null, so perform a string comparison
            return String.Compare(x.ToString(), y.ToString(), true) == 0;
        }

        /// <summary>
        /// Returns a hash code for the specified System.Uri object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Int32 GetHashCode(
            Uri obj)
        {
            if (obj == null)
            {
                return 0;
            }
            // Hashing the same string form with the same culture ignoring case keeps equal URIs on
            // equal hashes.
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.ToString());
        }
    }
}
