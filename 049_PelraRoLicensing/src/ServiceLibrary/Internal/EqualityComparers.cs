using System;
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Products are equal when their domain identities (id and version) are.
    /// </summary>
    internal sealed class ProductEqualityComparer : IEqualityComparer<Product>
    {
        public bool Equals(Product x, Product y)
        {
            return ReferenceEquals(x, y) || (x != null && y != null && x.DomainIdentity == y.DomainIdentity);
        }

        public int GetHashCode(Product obj)
        {
            return obj == null ? 0 : obj.DomainIdentity.GetHashCode();
        }
    }

    /// <summary>
    /// Licenses are equal when their domain identities (product and license id) are.
    /// </summary>
    internal sealed class LicenseEqualityComparer : IEqualityComparer<License>
    {
        public bool Equals(License x, License y)
        {
            return ReferenceEquals(x, y) || (x != null && y != null && x.DomainIdentity == y.DomainIdentity);
        }

        public int GetHashCode(License obj)
        {
            return obj == null ? 0 : obj.DomainIdentity.GetHashCode();
        }
    }

    /// <summary>
    /// Client contexts are equal when they stand for the same seat: the same user on the same
    /// machine in the same session, whatever process or application domain asks.
    /// </summary>
    internal sealed class ClientRequestContextEqualityComparer : IEqualityComparer<ClientRequestContext>
    {
        public static string GetUseCountedSignificantData(ClientRequestContext context)
        {
            return string.Format("[{0}:{1}:{2}]", context.UserName, context.MachineName, context.SessionId).ToUpperInvariant();
        }

        public bool Equals(ClientRequestContext x, ClientRequestContext y)
        {
            return ReferenceEquals(x, y) || (x != null && y != null && GetUseCountedSignificantData(x) == GetUseCountedSignificantData(y));
        }

        public int GetHashCode(ClientRequestContext obj)
        {
            return obj == null ? 0 : GetUseCountedSignificantData(obj).GetHashCode();
        }
    }

    internal static class LicensingSystemFingerprintHelper
    {
        /// <summary>
        /// Fingerprints are equal when all their machine values are.
        /// </summary>
        public static bool AreFingerprintsEqual(LicensingSystemFingerprint x, LicensingSystemFingerprint y)
        {
            return ReferenceEquals(x, y) || (x != null && y != null && x.ToString() == y.ToString());
        }
    }
}
