using System.Collections.Generic;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class holds all the data store information necessary for storing FeatureWithLicenses.
    internal sealed class FeatureWithLicensesDataStoreParams : DataStoreParams, IDataStoreParams
    {
        /// <summary>
        /// Stored under Data2, with the same fingerprint handling as the other stores.
        /// </summary>
        public FeatureWithLicensesDataStoreParams()
            : base("Data2", false, InvalidSystemFingerprintHelper.Handle)
        {
        }

        /// <summary>
        /// An empty list is used when there is no stored data.
        /// </summary>
        public object GetEmptyObject()
        {
            return new List<FeatureWithLicenses>();
        }
    }
}
