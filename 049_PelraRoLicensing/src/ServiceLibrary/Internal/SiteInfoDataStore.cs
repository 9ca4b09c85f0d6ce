using System.Collections.Generic;
using System.IO;
using PelraRo.Licensing.Interfaces;
using Sage.ServiceModel;
using LicensingEntitlementServiceLibrary = Sage.LS2.LFAC.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Represents the params used to instantiate a SiteInfoDataStore.
    /// </summary>
    internal sealed class SiteInfoDataStoreParams : DataStoreParams, IDataStoreParams
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteInfoDataStoreParams"/> class.
        /// </summary>
        public SiteInfoDataStoreParams()
            : base("Data6", true, new InvalidSystemFingerprintHandler(InvalidSystemFingerprintHelper.Handle))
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
            // Empty strings and lists give a SiteInfo that exists before anything is registered,
            // so readers never see null.
            return new SiteInfo(new RegistrationInfo(string.Empty, string.Empty), new List<LicenseInfo>(), new List<UseInfo>());
        }

        #endregion
    }

    /// <summary>
    /// Represents a class which can upgrade existing legacy LFAC v1 data and create a new ELNETIA data store from it.
    /// </summary>
    internal sealed class SiteInfoDataStoreUpgrader : IDataStoreUpgrader<SiteInfo>
    {
        #region Public methods

        /// <summary>
        /// Reads an old object out of the memory stream and returns a new upgraded object.
        /// </summary>
        /// <param name="memoryStream">The memory stream.</param>
        /// <returns>The new upgraded object.</returns>
        public SiteInfo ReadObjectAndUpgrade(MemoryStream memoryStream)
        {
            // If the v1 data is not a SiteInfo, the cast passes null to TransformSiteInfo.
            return LFACv1DataStoreUpgrader.TransformSiteInfo(DeserializeFromV1Data(memoryStream) as LicensingEntitlementServiceLibrary.SiteInfo);
        }

        /// <summary>
        /// Deserializes from v1 data.
        /// </summary>
        /// <param name="memoryStream">The memory stream.</param>
        /// <returns>The deserialized object.</returns>
        private static object DeserializeFromV1Data(MemoryStream memoryStream)
        {
            // The type argument must be the v1 SiteInfo contract so the old data deserializes
            // before TransformSiteInfo maps it to the new type.
            return new DataContractSerializer<LicensingEntitlementServiceLibrary.SiteInfo>().ReadObject(memoryStream);
        }

        #endregion
    }

    /// <summary>
    /// Represents a data store for storing site info (dummy override).
    /// </summary>
    internal sealed class SiteInfoDataStore : GenericDataStore<SiteInfo, SiteInfoDataStoreParams, SiteInfoDataStoreUpgrader>
    {
    }
}
