/*
 * Holds one entitlement as settable properties: a product, license id, use count, expiration date
 * and a server-license flag, none of them validated.
 */
using System;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    public sealed class Entitlement
    {
        public Product Product { get; set; }

        public string LicenseId { get; set; }

        public Int32 UseCount { get; set; }

        public DateTime ExpirationDate { get; set; }

        public Boolean IsServerLicense { get; set; }
    }
}
