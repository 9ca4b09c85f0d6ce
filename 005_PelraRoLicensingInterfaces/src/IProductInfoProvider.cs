using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an interface to provides the licensing system with known product information.
    /// </summary>
    public interface IProductInfoProvider
    {
        /// <summary>
        /// Provides the product.
        /// </summary>
        /// <returns></returns>
        Product GetProduct();
        /// <summary>
        /// Provides the mappings of features to licenses.
        /// </summary>
        /// <returns></returns>
        Dictionary<String, IEnumerable<String>> GetFeatureLicenseMappings();
        /// <summary>
        /// Provides the dependencies of licenses to each other.
        /// </summary>
        /// <returns></returns>
        Dictionary<String, IEnumerable<String>> GetLicenseDependencies();
    }
}
