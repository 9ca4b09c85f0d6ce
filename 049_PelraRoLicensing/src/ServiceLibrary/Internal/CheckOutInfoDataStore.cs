using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Reads the CheckOutInformation from a data store. If the data store does not
    /// exist, an empty list is returned.
    /// </summary>
    internal sealed class CheckOutInfoDataStore : GenericDataStore<IEnumerable<CheckOutInfo>, CheckOutInfoDataStoreParams, CheckOutInfoDataStoreUpgrader>
    {
    }
}
