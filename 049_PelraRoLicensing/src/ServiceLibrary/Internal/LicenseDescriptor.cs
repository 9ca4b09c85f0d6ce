/*
 * Serializable record of a license's domain identity and the domain identities it depends on,
 * stored as lists by LicenseDescriptorDataStore. Unlike its sibling types, it is public and
 * validates its constructor arguments.
 */
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;
using Sage.Diagnostics;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    [System.Serializable]
    public sealed class LicenseDescriptor
    {
        private readonly string _licenseDomainIdentity;
        private readonly IEnumerable<string> _dependencyDomainIdentities;
        private string _stringRepresentation;

        public LicenseDescriptor(string licenseDomainIdentity, IEnumerable<string> dependencyDomainIdentities)
        {
            // Rejects an empty identity and a null dependency list, and names
            // "LicenseDescriptor.ctor()" as the context. An empty dependency list is accepted.
            ArgumentValidator.ValidateNonEmptyString(licenseDomainIdentity, "licenseDomainIdentity", string.Format("{0}.ctor()", typeof(LicenseDescriptor).Name));
            ArgumentValidator.ValidateNonNullReference(dependencyDomainIdentities, "dependencyDomainIdentities", string.Format("{0}.ctor()", typeof(LicenseDescriptor).Name));
            _licenseDomainIdentity = licenseDomainIdentity;
            _dependencyDomainIdentities = dependencyDomainIdentities;
        }

        public string LicenseDomainIdentity
        {
            get
            {
                return _licenseDomainIdentity;
            }
        }

        public IEnumerable<string> DependencyDomainIdentities
        {
            get
            {
                return _dependencyDomainIdentities;
            }
        }

        public override string ToString()
        {
            // Caches "[identity]" on the first call. The formatted text is never empty, so later
            // calls reuse it.
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = string.Format("[{0}]", _licenseDomainIdentity);
            }

            return _stringRepresentation;
        }
    }
}
