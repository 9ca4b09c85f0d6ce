using System.Collections.Generic;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class provides access to license descriptors.
    internal sealed class LicenseDescriptorDataStore : GenericDataStore<IEnumerable<LicenseDescriptor>, LicenseDescriptorDataStoreParams, LicenseDescriptorDataStoreUpgrader>
    {
    }
}
