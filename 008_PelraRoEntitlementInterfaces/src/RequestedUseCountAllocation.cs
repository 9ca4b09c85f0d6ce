/*
 * Immutable DataContract pair of a License and a use count, with arguments checked when built
 * locally and a cached bracketed text form.
 */
using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// The number of uses of a license that a machine asks the entitlement server to allocate.
    /// </summary>
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class RequestedUseCountAllocation
    {
        #region Member Variables

        [DataMember]
        private readonly License _license;
        [DataMember]
        private readonly int _useCount;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public RequestedUseCountAllocation(License license, int useCount)
        {
            // These messages name the constructor by the type's short Name, unlike the request
            // classes, which use FullName. The range check passes the bounds 0 and Int32.MaxValue;
            // no int is above the upper bound, so only negative counts can fall outside it.
            ArgumentValidator.ValidateNonNullReference(license, "license", String.Format("{0}.ctor()", typeof(RequestedUseCountAllocation).Name));
            ArgumentValidator.ValidateIntegerRange(useCount, "useCount", String.Format("{0}.ctor()", typeof(RequestedUseCountAllocation).Name), 0, Int32.MaxValue);

            _license = license;
            _useCount = useCount;
        }

        #endregion Constructor

        #region Public Properties

        public License License { get { return _license; } }

        public int UseCount { get { return _useCount; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // For example, a license whose ToString gives L, with a count of 3, yields [L:3].
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}]", _license, _useCount);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
