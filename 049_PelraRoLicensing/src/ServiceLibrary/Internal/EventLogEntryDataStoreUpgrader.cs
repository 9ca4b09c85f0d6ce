using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelraRo.Licensing.Interfaces;
using Sage.LS2.LFAC.ServiceLibrary.Internal;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class is used to manage upgrading of data from previous versions to current version.
    internal sealed class EventLogEntryDataStoreUpgrader : IDataStoreUpgrader<IEnumerable<EventLogEntry>>
    {
        // The memory stream contains the data as it was serialized in the previous version.
        // Return the upgraded object.
        public IEnumerable<EventLogEntry> ReadObjectAndUpgrade(MemoryStream memoryStream)
        {
            // Older data is read as the earlier entry type and converted one by one; ToList forces
            // the whole conversion before returning.
            return (DeserializeFromV1Data(memoryStream) as IEnumerable<Sage.LS2.LFAC.Interfaces.EventLogEntry>).Select(x=>LFACv1DataStoreUpgrader.TransformEventLogEntry(x)).ToList();
        }

        /// <summary>
        /// The stream must hold a serialized sequence of the earlier entry type, or the cast above
        /// yields null.
        /// </summary>
        private static object DeserializeFromV1Data(MemoryStream memoryStream)
        {
            return (new Sage.ServiceModel.DataContractSerializer<IEnumerable<Sage.LS2.LFAC.Interfaces.EventLogEntry>>()).ReadObject(memoryStream);
        }
    }
}
