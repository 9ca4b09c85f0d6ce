using System.Collections.Generic;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class provides access to features with licenses.
    internal sealed class FeatureWithLicensesDataStore : GenericDataStore<IEnumerable<FeatureWithLicenses>, FeatureWithLicensesDataStoreParams, FeatureWithLicensesrDataStoreUpgrader>
    {
    }
}
