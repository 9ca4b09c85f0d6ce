/*
 * Serializable pairing of a feature id with the licenses that grant it, stored as given without
 * checks. FeatureWithLicensesDataStore persists lists of this type.
 */
using System;
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    [Serializable]
    internal sealed class FeatureWithLicenses
    {
        private readonly string _featureId;
        private readonly IEnumerable<License> _licenses;
        private string _stringRepresentation;

        public FeatureWithLicenses(string featureId, IEnumerable<License> licenses)
        {
            _featureId = featureId;
            _licenses = licenses;
        }

        public string FeatureId
        {
            get
            {
                return _featureId;
            }
        }

        public IEnumerable<License> Licenses
        {
            get
            {
                return _licenses;
            }
        }

        public override string ToString()
        {
            // The "[featureId]" text is built on the first call and then cached. A null id still
            // caches "[]", because the check is on the formatted result.
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = string.Format("[{0}]", _featureId);
            }

            return _stringRepresentation;
        }
    }
}
