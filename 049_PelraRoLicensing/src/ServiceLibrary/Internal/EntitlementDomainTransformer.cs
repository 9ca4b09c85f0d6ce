/*
 * Converts license, product, allocation and machine-profile values between the licensing-side
 * types in PelraRo.Licensing.Interfaces and the entitlement-side types in
 * PelraRo.Entitlement.Interfaces. Licenses are converted in both directions. Each method builds a
 * new target object from the source's fields and keeps no state, so the methods can be called in
 * any order. GetRequestedUseCountAllocation and GetProfileData use GetProduct and
 * GetCpuProfileData for their nested values.
 */
using System;
using System.Linq;
using SageProduct = PelraRo.Entitlement.Interfaces.Product;
using ElnetiaLicense = PelraRo.Entitlement.Interfaces.License;
using ElnetiaRequestedUseCountAllocation = PelraRo.Entitlement.Interfaces.RequestedUseCountAllocation;
using ElnetiaLicenseAllocationMode = PelraRo.Entitlement.Interfaces.LicenseAllocationMode;
using ElnetiaProfileData = PelraRo.Entitlement.Interfaces.ProfileData;
using ElnetiaCpuProfileData = PelraRo.Entitlement.Interfaces.CpuProfileData;
using EntitlementProduct = PelraRo.Entitlement.Interfaces.Product;
using EntitlementLicense = PelraRo.Entitlement.Interfaces.License;
using EntitlementLicenseAllocationMode = PelraRo.Entitlement.Interfaces.LicenseAllocationMode;
using EntitlementProfileData = PelraRo.Entitlement.Interfaces.ProfileData;
using EntitlementCpuProfileData = PelraRo.Entitlement.Interfaces.CpuProfileData;
using EntitlementManagerLicense = PelraRo.Licensing.Interfaces.License;
using EntitlementManagerProduct = PelraRo.Entitlement.Interfaces.Product;
using EntitlementManagerProfileData = PelraRo.Entitlement.Interfaces.ProfileData;
using EntitlementManagerCpuProfileData = PelraRo.Entitlement.Interfaces.CpuProfileData;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    static class EntitlementDomainTransformer
    {
        /// <summary>
        /// Maps a licensing-side Product to the entitlement-side Product. Despite the shared
        /// prefix, the EntitlementManagerProduct alias names the entitlement type, while
        /// EntitlementManagerLicense names the licensing License.
        /// </summary>
        public static EntitlementManagerProduct GetProduct(Product product)
        {
            EntitlementManagerProduct result = new EntitlementManagerProduct(product.ProductId, product.Version);
            return (result);
        }

        /// <summary>
        /// Entitlement-to-licensing direction. Only product id and version, license id, expiration
        /// date and use count are read from the source.
        /// </summary>
        public static EntitlementManagerLicense GetLicense(EntitlementLicense license)
        {
            EntitlementManagerLicense result = new EntitlementManagerLicense(
                new Product(license.Product.ProductId, license.Product.Version),
                license.LicenseId,
                license.ExpirationDate,
                license.UseCount);
            return (result);
        }

        /// <summary>
        /// Licensing-to-entitlement direction. The two extra counts come from the caller, not from
        /// the license; for example, use count 5, total 20 and 12 on other servers are passed
        /// straight through.
        /// </summary>
        public static EntitlementLicense GetLicense(EntitlementManagerLicense license, int totalUseCount, int allocatedToOtherServersUseCount)
        {
            EntitlementLicense result = new EntitlementLicense(
                new EntitlementProduct(license.Product.ProductId, license.Product.Version),
                license.LicenseId,
                license.ExpirationDate,
                license.UseCount,
                totalUseCount,
                allocatedToOtherServersUseCount);
            return (result);
        }

        /// <summary>
        /// Builds the entitlement License with its three-argument constructor, using the requested
        /// allocation as its count, and wraps it together with that same requested count.
        /// </summary>
        public static ElnetiaRequestedUseCountAllocation GetRequestedUseCountAllocation(LicenseInfo licenseInfo)
        {
            ElnetiaRequestedUseCountAllocation result = new ElnetiaRequestedUseCountAllocation(
                new EntitlementLicense(
                            GetProduct(licenseInfo.License.Product),
                            licenseInfo.License.LicenseId,
                            licenseInfo.RequestedUseCountAllocation),
                licenseInfo.RequestedUseCountAllocation);
            return (result);
        }

        /// <summary>
        /// The result starts as FixedCount. FixedCount, and any value other than VariableCount or
        /// MaximumCount, including an undefined integer cast to the enum, comes out as FixedCount.
        /// </summary>
        public static ElnetiaLicenseAllocationMode GetLicenseAllocationMode(Interfaces.LicenseAllocationMode licenseAllocationMode)
        {
            ElnetiaLicenseAllocationMode result = ElnetiaLicenseAllocationMode.FixedCount;
            switch (licenseAllocationMode)
            {
                case LicenseAllocationMode.VariableCount:
                    result = ElnetiaLicenseAllocationMode.VariableCount;
                    break;
                case LicenseAllocationMode.MaximumCount:
                    result = ElnetiaLicenseAllocationMode.MaximumCount;
                    break;
            }
            return(result);
        }

        public static EntitlementManagerProfileData GetProfileData(ProfileData d)
        {
            // Screen sizes are flattened into width and height pairs. The CPU list is passed as a
            // deferred Select query, so GetCpuProfileData runs on each entry only when the
            // sequence is enumerated; a null CpuProfileData throws ArgumentNullException here.
            EntitlementManagerProfileData result = new EntitlementManagerProfileData(
                                        d.MachineName, d.OSVersion, d.OSVersionString,
                                        d.MonitorCount,
                                        d.PrimaryMonitorSize.Width, d.PrimaryMonitorSize.Height,
                                        d.VirtualScreenSize.Width, d.VirtualScreenSize.Height,
                                        d.TotalPhysicalMemoryInMB, d.TotalPageFileMemoryInMB, d.TotalVirtualMemoryInMB,
                                        d.CpuProfileData.Select(x => GetCpuProfileData(x)));
            return result;
        }

        public static EntitlementManagerCpuProfileData GetCpuProfileData(CpuProfileData d)
        {
            // Copies the twelve CPU fields positionally into the entitlement-side CpuProfileData.
            EntitlementManagerCpuProfileData result = new EntitlementManagerCpuProfileData(
                                        d.AddressWidth, d.Architecture, d.Caption, d.DataWidth, d.ExtClock, d.Family, d.Level,
                                        d.Manufacturer, d.MaxClockSpeed, d.Name, d.NumberOfCores, d.NumberOfLogicalProcessors);
            return result;
        }
   }
}
