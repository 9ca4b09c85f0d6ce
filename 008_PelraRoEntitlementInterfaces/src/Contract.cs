/*
 * Holds a product id with its start and end dates, with no validation.
 */
using System;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    public sealed class Contract
    {
        public string ProductId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
