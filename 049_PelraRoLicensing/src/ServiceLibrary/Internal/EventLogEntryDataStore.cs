using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class provides access to event log entries.
    internal sealed class EventLogEntryDataStore : GenericDataStore<IEnumerable<EventLogEntry>, EventLogEntryDataStoreParams, EventLogEntryDataStoreUpgrader>
    {}
}
