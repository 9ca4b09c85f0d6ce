using System;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// An instance of the <see cref="RequestedUseCountAllocation"/> class provides
    /// the information necessary to allocate uses for serialized licensing scenarios.
    /// </summary>
    [DataContract(
        Namespace = Constants.SERVICE_NAMESPACE)]
    public sealed class RequestedUseCountAllocation
    {
        /// <summary>
        /// Both fields are readonly and set only in the constructors or by deserialization.
        /// </summary>
        [DataMember]
        private readonly License _license;
        [DataMember]
        private readonly Int32 _useCount;
        private String _stringRepresentation;

        /// <summary>
        /// Constructs a new instance of the <see cref="RequestedUseCountAllocation"/> class using an
        /// associated <see cref="XElement"/>.
        /// </summary>
        /// <param name="xElement"></param>
        public RequestedUseCountAllocation(
            XElement xElement)
        {
            // Takes the first License element at any depth below the element; with none, First
            // throws InvalidOperationException.
            _license = xElement.Descendants("License").Select(child => new License(child)).First();
            // The count comes from an attribute named RequestedUseCountAllocation on the same
            // element; no range check is applied on this path, unlike the other constructor.
            _useCount = Int32.Parse(xElement.Attribute("RequestedUseCountAllocation").Value);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="RequestedUseCountAllocation"/> class.
        /// </summary>
        /// <param name="license"></param>
        /// <param name="useCount"></param>
        public RequestedUseCountAllocation(
            License license,
            Int32 useCount)
        {
            // Validation messages name LicenseInfo rather than this class.
            ArgumentValidator.ValidateNonNullReference(license, "license", typeof(LicenseInfo).Name + ".ctor()");
            // Zero is accepted, so a request can allocate no uses; negative values are rejected.
            ArgumentValidator.ValidateIntegerRange(useCount, "useCount", typeof(LicenseInfo).Name + ".ctor()", 0, Int32.MaxValue);
            _license = license;
            _useCount = useCount;
        }
 
        /// <summary>
        /// Returns the license.
        /// </summary>
        public License License
        {
            get { return _license; }
        }

        /// <summary>
        /// Returns the use count.
        /// </summary>
        public Int32 UseCount
        {
            get { return _useCount; }
        }

        /// <summary>
        /// Returns the string representation of the requested use count allocation.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
            {
                // The license is formatted through its own ToString.
                _stringRepresentation = String.Format("[{0}:{1}]",
                    _license, _useCount);
            }
            return _stringRepresentation;
        }

    }
}
