/*
 * Groups maintenance contracts and entitlements in two settable lists, both null until assigned.
 */
using System;
using System.Collections.Generic;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    public sealed class EntitlementModel
    {
        public List<Contract> ProductMaintenanceContracts { get; set; }

        public List<Entitlement> Entitlements { get; set; }
    }
}
