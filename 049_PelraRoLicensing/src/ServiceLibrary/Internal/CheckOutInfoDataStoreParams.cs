using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// IDataStoreParams implementation for the reading of the CheckOutInfo file via the
    /// GenericDataStore class
    /// </summary>
    internal sealed class CheckOutInfoDataStoreParams : DataStoreParams, IDataStoreParams
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public CheckOutInfoDataStoreParams() : base("Data8", true, new InvalidSystemFingerprintHandler(InvalidSystemFingerprintHelper.Handle))
        {
        }

        /// <summary>
        /// Get a new empty list
        /// </summary>
        /// <returns>A new empty list (never null)</returns>
        public object GetEmptyObject()
        {
            // A fresh list on each call, so callers can modify the result without affecting other
            // users of the store.
            return new List<CheckOutInfo>();
        }
    }
}
