using System;
using System.IO;
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Reads a stream and upgrades the data contained within to the current form of
    /// a List&lt;CheckOutInfo&gt;
    /// </summary>
    internal sealed class CheckOutInfoDataStoreUpgrader : IDataStoreUpgrader<IEnumerable<CheckOutInfo>>
    {
        /// <summary>
        /// Implementation of IDataStoreUpgrader.ReadObjectAndUpgrade
        /// </summary>
        /// <param name="memoryStream">Memory stream to be processed</param>
        /// <returns>Always null; no upgrade is performed.</returns>
        public IEnumerable<CheckOutInfo> ReadObjectAndUpgrade(MemoryStream memoryStream)
        {
            // Returns null for any stream, so no older stored data is converted into CheckOutInfo
            // records.
            return null;
        }

        /// <summary>
        /// Read data from a v1 data contract.
        /// </summary>
        /// <param name="memoryStream">Memory stream to be processed</param>
        /// <returns>Always null.</returns>
        private static object DeserializeFromV1Data(MemoryStream memoryStream)
        {
            // Not called by ReadObjectAndUpgrade; it returns null whatever the stream holds.
            return null;
        }
    }
}
