/*
 * Treats two LicenseInfo values as equal when their DomainIdentity strings match ignoring case,
 * for example "Abc" and "aBC".
 */
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    internal sealed class LicenseInfoEqualityComparer : IEqualityComparer<LicenseInfo>
    {
        public bool Equals(LicenseInfo x, LicenseInfo y)
        {
            return string.Compare(x.DomainIdentity, y.DomainIdentity, true) == 0;
        }

        public int GetHashCode(LicenseInfo obj)
        {
            // Lower-casing keeps hash codes consistent with that case-insensitive Equals.
            return obj.DomainIdentity.ToLower().GetHashCode();
        }
    }
}
