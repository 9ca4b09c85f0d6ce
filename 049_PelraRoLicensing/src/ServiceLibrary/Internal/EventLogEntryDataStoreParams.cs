using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class holds all the data store information necessary for storing EventLog entries.
    internal sealed class EventLogEntryDataStoreParams : DataStoreParams, IDataStoreParams
    {
        /// <summary>
        /// The fingerprint helper is passed as the handler the base store uses when the system
        /// fingerprint is invalid.
        /// </summary>
        public EventLogEntryDataStoreParams()
            : base("Data1", false, InvalidSystemFingerprintHelper.Handle)
        {
        }

        /// <summary>
        /// An empty list is used when there is no stored data.
        /// </summary>
        public object GetEmptyObject()
        {
            return new List<EventLogEntry>();
        }
    }
}
