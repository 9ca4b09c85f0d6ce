/*
 * Describes one machine's part of a reallocation request: its fingerprint and Guid, the use-count
 * allocations it asks for, an allocation mode, a flag asking for results, and a parent machine
 * Guid. Only the fingerprint and allocation sequence are validated; the rest is stored as given.
 * ToString caches a summary built on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class ReAllocateEntitlementsRequestData
    {
        #region Member Variables

        [DataMember]
        private readonly SystemFingerprint _systemFingerprint;
        [DataMember]
        private readonly Guid _machineGuid;
        [DataMember]
        private readonly List<RequestedUseCountAllocation> _requestedUseCountAllocations;
        [DataMember]
        private readonly LicenseAllocationMode _licenseAllocationMode;
        /// <summary>
        /// Serialized with the rest but read only through ResultsRequested; nothing in this type
        /// acts on it.
        /// </summary>
        [DataMember]
        private readonly bool _resultsRequested;
        [DataMember]
        private readonly Guid _parentMachineGuid;

        /// <summary>
        /// Cache for ToString, not serialized as a data member.
        /// </summary>
        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Neither Guid is checked, so Guid.Empty is accepted for machineGuid and parentMachineGuid
        /// alike.
        /// </summary>
        public ReAllocateEntitlementsRequestData(SystemFingerprint systemFingerprint, Guid machineGuid, IEnumerable<RequestedUseCountAllocation> requestedUseCountAllocations, LicenseAllocationMode licenseAllocationMode, bool resultsRequested, Guid parentMachineGuid)
        {
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", String.Format("{0}.ctor()", typeof(ReAllocateEntitlementsRequestData).Name));
            ArgumentValidator.ValidateNonNullReference(requestedUseCountAllocations, "requestedUseCountAllocations", String.Format("{0}.ctor()", typeof(ReAllocateEntitlementsRequestData).Name));

            _systemFingerprint = systemFingerprint;
            _machineGuid = machineGuid;
            // Copied into a new list so the request does not share the caller's collection.
            _requestedUseCountAllocations = requestedUseCountAllocations.ToList();
            _licenseAllocationMode = licenseAllocationMode;
            _resultsRequested = resultsRequested;
            _parentMachineGuid = parentMachineGuid;
        }

        #endregion Constructor

        #region Public Properties

        public SystemFingerprint SystemFingerprint { get { return _systemFingerprint; } }

        public Guid MachineGuid { get { return _machineGuid; } }

        public List<RequestedUseCountAllocation> RequestedUseCountAllocations { get { return _requestedUseCountAllocations; } }

        public LicenseAllocationMode LicenseAllocationMode { get { return _licenseAllocationMode; } }

        public bool ResultsRequested { get { return _resultsRequested; } }

        public Guid ParentMachineGuid { get { return _parentMachineGuid; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The summary lists fingerprint, machine Guid, allocations, mode and parent Guid;
        /// ResultsRequested is not part of it, so two instances differing only in that flag print
        /// alike.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}]", _systemFingerprint.ToString(), _machineGuid.ToString(), _requestedUseCountAllocations.ToString(), _licenseAllocationMode, _parentMachineGuid.ToString());

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
