/*
 * Carries the licenses granted to one machine in a reallocation response, keyed by its fingerprint
 * and machine Guid. Values are fixed at construction and ToString caches a summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class ReAllocateEntitlementsResponseData
    {
        #region Member Variables

        [DataMember]
        private readonly SystemFingerprint _systemFingerprint;
        [DataMember]
        private readonly Guid _machineGuid;
        [DataMember]
        private readonly List<License> _licenses;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Fingerprint and license sequence pass through null-reference validation; the machine
        /// Guid is stored unchecked, so Guid.Empty is accepted.
        /// </summary>
        public ReAllocateEntitlementsResponseData(SystemFingerprint systemFingerprint, Guid machineGuid, IEnumerable<License> licenses)
        {
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", String.Format("{0}.ctor()", typeof(ReAllocateEntitlementsResponseData).Name));
            ArgumentValidator.ValidateNonNullReference(licenses, "licenses", String.Format("{0}.ctor()", typeof(ReAllocateEntitlementsResponseData).Name));

            _systemFingerprint = systemFingerprint;
            _machineGuid = machineGuid;
            // Copies licenses into a private list; the Licenses property returns that same list,
            // so callers editing it change this object's contents.
            _licenses = licenses.ToList();
        }

        #endregion Constructor

        #region Public Methods

        #region Public Properties

        public SystemFingerprint SystemFingerprint { get { return _systemFingerprint; } }

        public Guid MachineGuid { get { return _machineGuid; } }

        public List<License> Licenses { get { return _licenses; } }

        #endregion Public Properties

        /// <summary>
        /// Built once from the fingerprint, the Guid and the license list's own ToString, then
        /// reused on every later call.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}]", _systemFingerprint.ToString(), _machineGuid.ToString(), _licenses.ToString());

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
