using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class holds all the data store information necessary for storing LicenseWithFeatures.
    internal sealed class LicenseWithFeaturesDataStoreParams : DataStoreParams, IDataStoreParams
    {
        /// <summary>
        /// Stored under Data4, with the same fingerprint handling as the other stores.
        /// </summary>
        public LicenseWithFeaturesDataStoreParams()
            : base("Data4", false, InvalidSystemFingerprintHelper.Handle)
        {
        }

        /// <summary>
        /// An empty list is used when there is no stored data.
        /// </summary>
        public object GetEmptyObject()
        {
            return new List<LicenseWithFeatures>();
        }
    }
}
