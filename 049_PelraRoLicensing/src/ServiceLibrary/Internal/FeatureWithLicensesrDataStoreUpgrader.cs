using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.LS2.LFAC.ServiceLibrary.Internal;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class is used to manage upgrading of data from previous versions to current version.
    internal sealed class FeatureWithLicensesrDataStoreUpgrader : IDataStoreUpgrader<IEnumerable<FeatureWithLicenses>>
    {
        // The memory stream contains the data as it was serialized in the previous version.
        // Return the upgraded object.
        public IEnumerable<FeatureWithLicenses> ReadObjectAndUpgrade(MemoryStream memoryStream)
        {
            // Data in the earlier FeatureWithLicenses format is converted item by item. ToList
            // runs the whole conversion before returning.
            return (DeserializeFromV1Data(memoryStream) as IEnumerable<Sage.LS2.LFAC.ServiceLibrary.Internal.FeatureWithLicenses>).Select(x=>LFACv1DataStoreUpgrader.TransformFeatureWithLicenses(x)).ToList();
        }

        /// <summary>
        /// The stream must hold a sequence of the earlier type, or the cast above yields null.
        /// </summary>
        private static object DeserializeFromV1Data(MemoryStream memoryStream)
        {
            return (new Sage.ServiceModel.DataContractSerializer<IEnumerable<Sage.LS2.LFAC.ServiceLibrary.Internal.FeatureWithLicenses>>()).ReadObject(memoryStream);
        }
    }
}
