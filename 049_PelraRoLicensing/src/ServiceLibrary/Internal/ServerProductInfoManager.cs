using System;
using System.Collections.Generic;
using System.Configuration;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// This class provides access to licenses with features.
    /// </summary>
    internal sealed class LicenseWithFeaturesDataStore : GenericDataStore<IEnumerable<LicenseWithFeatures>, LicenseWithFeaturesDataStoreParams, LicenseWithFeaturesDataStoreUpgrader>
    {
    }

    /// <summary>
    /// What the server knows of its products: which licenses hold which features, license
    /// dependencies, and where the entitlement service is.
    /// </summary>
    internal static class ServerProductInfoManager
    {
        public static IEnumerable<LicenseWithFeatures> ReadLicensesWithFeatures()
        {
            return LicenseWithFeaturesDataStore.ReadObject();
        }

        public static IEnumerable<LicenseDescriptor> ReadLicenseDescriptors()
        {
            return LicenseDescriptorDataStore.ReadObject();
        }

        public static IEnumerable<FeatureWithLicenses> ReadFeaturesWithLicenses()
        {
            return FeatureWithLicensesDataStore.ReadObject();
        }

        /// <summary>
        /// The entitlement service address from the hosting service's settings
        /// ("EntitlementServiceAddress"); a server without one cannot reach the entitlement service.
        /// </summary>
        public static string GetEntitlementServiceAddress(Product product)
        {
            string address = ConfigurationManager.AppSettings["EntitlementServiceAddress"];
            if (string.IsNullOrEmpty(address))
                throw new InvalidOperationException(string.Format("No entitlement service address is set for {0}.", product));
            return address;
        }
    }
}
