/*
 * Reports the allocation state of one license: its total use count, the uses allocated to other
 * servers, the requested allocation, whether it is enabled and the service it was checked out
 * from. Instances are immutable once built. They come from explicit values or from an XML element,
 * whose first License descendant is parsed by License's XML constructor. DomainIdentity forwards
 * to the license, and ToString caches a bracketed summary that prints 'null' when no checkout
 * service is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Linq;

namespace PelraRo.Licensing.Interfaces
{
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class LicenseInfo
    {
        [DataMember] private readonly License _license;
        [DataMember] private readonly int _totalUseCount;
        [DataMember] private readonly int _allocatedToOtherServersUseCount;
        [DataMember] private readonly int _requestedUseCountAllocation;
        [DataMember] private readonly bool _enabled;
        [DataMember] private readonly Uri _licenseServiceCheckedOutFrom;
        private string _stringRepresentation;

        public LicenseInfo(License license, int totalUseCount, int allocatedToOtherServersUseCount, int requestedUseCountAllocation, bool enabled, Uri licenseServiceCheckedOutFrom)
        {
            _license = license;
            _totalUseCount = totalUseCount;
            _allocatedToOtherServersUseCount = allocatedToOtherServersUseCount;
            _requestedUseCountAllocation = requestedUseCountAllocation;
            _enabled = enabled;
            _licenseServiceCheckedOutFrom = licenseServiceCheckedOutFrom;
        }

        // For deserialization from XML
        public LicenseInfo(XElement xElement)
        {
            // Descendants searches every depth, and First takes the earliest License element in
            // document order. With none present it throws InvalidOperationException.
            _license = xElement.Descendants("License").Select(child => new License(child)).First();
            // Every attribute below is required. A missing one throws NullReferenceException, and
            // text that is not a number or boolean throws FormatException.
            _totalUseCount = int.Parse(xElement.Attribute("TotalUseCount").Value);
            _allocatedToOtherServersUseCount = int.Parse(xElement.Attribute("AllocatedToOtherServersUseCount").Value);
            _requestedUseCountAllocation = int.Parse(xElement.Attribute("RequestedUseCountAllocation").Value);
            _enabled = bool.Parse(xElement.Attribute("Enabled").Value);
            // The Uri constructor needs an absolute URI here, so unlike the value constructor this
            // path cannot produce a null checkout service.
            _licenseServiceCheckedOutFrom = new Uri(xElement.Attribute("LicenseServiceCheckedOutFrom").Value);
        }

        public string DomainIdentity
        {
            get { return _license.DomainIdentity; }
        }

        public License License
        {
            get { return _license; }
        }

        public int TotalUseCount
        {
            get { return _totalUseCount; }
        }

        public int AllocatedToOtherServersUseCount
        {
            get { return _allocatedToOtherServersUseCount; }
        }

        public int RequestedUseCountAllocation
        {
            get { return _requestedUseCountAllocation; }
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public Uri LicenseServiceCheckedOutFrom
        {
            get { return _licenseServiceCheckedOutFrom; }
        }

        #region Overrides of Object

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = string.Format("[{0}:{1}:{2}:{3}:{4}:{5}]", _license, _totalUseCount, 
                    _allocatedToOtherServersUseCount, _requestedUseCountAllocation, _enabled, 
                    _licenseServiceCheckedOutFrom == null ? "null" : _licenseServiceCheckedOutFrom.ToString());
            }

            return _stringRepresentation;
        }

        #endregion
    }
}
