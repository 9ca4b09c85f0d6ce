/*
 * Serializable pairing of a licensing-side License with the feature ids it enables, the reverse
 * view of FeatureWithLicenses. Both values are stored as given.
 */
using System;
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    [Serializable]
    internal sealed class LicenseWithFeatures
    {
        private readonly PelraRo.Licensing.Interfaces.License _license;
        private readonly IEnumerable<string> _featureIds;
        private string _stringRepresentation;

        public LicenseWithFeatures(PelraRo.Licensing.Interfaces.License license, IEnumerable<string> featureIds)
        {
            _license = license;
            _featureIds = featureIds;
        }

        public PelraRo.Licensing.Interfaces.License License
        {
            get
            {
                return _license;
            }
        }

        public IEnumerable<string> FeatureIds
        {
            get
            {
                return _featureIds;
            }
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                // Built once and cached as the license's own ToString text wrapped in brackets.
                // The first call therefore requires a non-null license.
                _stringRepresentation = string.Format("[{0}]", _license.ToString());
            }

            return _stringRepresentation;
        }
    }
}
