using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelraRo.Licensing.Interfaces;
using Sage.ServiceModel;
using LicensingEntitlementServiceLibrary = Sage.LS2.LFAC.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Represents the params used to instantiate a ServerStatusInfoDataStore.
    /// </summary>
    internal sealed class ServerStatusInfoDataStoreParams : DataStoreParams, IDataStoreParams
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerStatusInfoDataStoreParams"/> class.
        /// </summary>
        public ServerStatusInfoDataStoreParams()
            : base("Data7", true, new InvalidSystemFingerprintHandler(InvalidSystemFingerprintHelper.Handle))
        {
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Gets a new empty object which is used during data store initialization.
        /// </summary>
        /// <returns>A new empty object.</returns>
        public object GetEmptyObject()
        {
            // We create and return an empty collection because at some customer sites this data store will end up being upgraded from v1.  Since the objects in this data store are stored
            // as an enumerable (which is the way they come to the server from Create), the v1 data store upgrader needs to know that it should deserialize as an enumerable so we
            // return an empty enumerable here to give it a hint.
            return new List<ServerStatusInfo>();
        }

        #endregion
    }

    /// <summary>
    /// Represents a class which can upgrade existing legacy LFAC v1 data and create a new ELNETIA data store from it.
    /// </summary>
    /// <remarks>
    /// v1 stored its ServerStatusInfo objects as an enumerable, so we need to convert them back into that form during deserialization, but we
    /// convert them to a List as soon as we get them.
    /// </remarks>
    internal sealed class ServerStatusInfoDataStoreUpgrader : IDataStoreUpgrader<IEnumerable<ServerStatusInfo>>
    {
        #region Public methods

        /// <summary>
        /// Reads an old object out of the memory stream and returns a new upgraded object.
        /// </summary>
        /// <param name="memoryStream">The memory stream.</param>
        /// <returns>The new upgraded object.</returns>
        public IEnumerable<ServerStatusInfo> ReadObjectAndUpgrade(MemoryStream memoryStream)
        {
            // The cast yields null if the v1 data is not an enumerable of ServerStatusInfo, and
            // Select then throws. ToList makes the conversion run once, here, rather than every
            // time the result is enumerated.
            return (DeserializeFromV1Data(memoryStream) as IEnumerable<LicensingEntitlementServiceLibrary.ServerStatusInfo>)
                    .Select(x => LFACv1DataStoreUpgrader.TransformServerStatusInfo(x)).ToList();
        }

        /// <summary>
        /// Deserializes from v1 data.
        /// </summary>
        /// <param name="memoryStream">The memory stream.</param>
        /// <returns>The deserialized object.</returns>
        private static object DeserializeFromV1Data(MemoryStream memoryStream)
        {
            // The type argument must match the enumerable shape v1 wrote; the empty List returned
            // by GetEmptyObject is what tells the upgrader to expect that shape.
            return new DataContractSerializer<IEnumerable<LicensingEntitlementServiceLibrary.ServerStatusInfo>>().ReadObject(memoryStream);
        }

        #endregion
    }

    /// <summary>
    /// Represents a data store for storing server status info (dummy override).
    /// </summary>
    internal sealed class ServerStatusInfoDataStore : GenericDataStore<IEnumerable<ServerStatusInfo>, ServerStatusInfoDataStoreParams, ServerStatusInfoDataStoreUpgrader>
    {
    }
}
