/*
 * Describes a product license by product, id, expiry date and use count. It can be serialized as a
 * data contract or through the Serializable attribute, and built from XML. A missing limit is
 * encoded by a sentinel: DateTime.MaxValue means no expiry and -1 means no use count, which
 * IsExpiringLicense and IsUseCountedLicense test. The three shorter constructors chain to the
 * four-argument one and fill the missing limit with its sentinel. DomainIdentity and ToString are
 * built on first use and cached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace PelraRo.Licensing.Interfaces
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class License
    {
        [DataMember] private readonly Product _product;
        [DataMember] private readonly string _licenseId;
        [DataMember] private readonly DateTime _expirationDate;
        [DataMember] private readonly int _useCount;
        private string _stringRepresentation;
        private string _domainIdentity;

        public License(Product product, string licenseId)
            : this(product, licenseId, DateTime.MaxValue, -1)
        {
        }

        public License(Product product, string licenseId, DateTime expirationDate)
            : this(product, licenseId, expirationDate, -1)
        {
        }

        public License(Product product, string licenseId, int uses)
            : this(product, licenseId, DateTime.MaxValue, uses)
        {
        }

        /// <summary>
        /// Stores values without checks. Any count other than -1, including 0, marks the license as
        /// use-counted.
        /// </summary>
        public License(Product product, string licenseId, DateTime expirationDate, int useCount)
        {
            _product = product;
            _licenseId = licenseId;
            _expirationDate = expirationDate;
            _useCount = useCount;
        }

        // For deserialization from XML
        public License(XElement xElement)
        {
            // ProductId, Version and LicenseId are required attributes; a missing one throws
            // NullReferenceException.
            _product = new Product(xElement.Attribute("ProductId").Value, new Version(xElement.Attribute("Version").Value));
            _licenseId = xElement.Attribute("LicenseId").Value;

            if (xElement.Attribute("ExpirationDate") != null)
            {
                // Parsed with the current culture and labelled UTC without conversion; an absent
                // attribute means no expiry.
                _expirationDate = DateTime.SpecifyKind(DateTime.Parse(xElement.Attribute("ExpirationDate").Value), DateTimeKind.Utc);
            }
            else
            {
                _expirationDate = DateTime.MaxValue;
            }

            if (xElement.Attribute("UseCount") != null)
            {
                _useCount = Convert.ToInt32(xElement.Attribute("UseCount").Value);
            }
        }

        public Product Product
        {
            get { return _product; }
        }

        public string LicenseId
        {
            get { return _licenseId; }
        }

        public string DomainIdentity
        {
            get
            {
                if (string.IsNullOrEmpty(_domainIdentity))
                {
                    // For product identity P and id 'L1' this gives '[P:L1]'.
                    _domainIdentity = String.Format("[{0}:{1}]", _product.DomainIdentity, _licenseId);
                }

                return _domainIdentity;
            }
        }

        public bool IsExpiringLicense
        {
            // An exact comparison with the sentinel, so any other date, even one far in the
            // future, counts as expiring.
            get { return (_expirationDate != DateTime.MaxValue); }
        }

        public bool IsUseCountedLicense
        {
            get { return (_useCount != -1); }
        }

        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
        }

        public int UseCount
        {
            get { return _useCount; }
        }

        #region Overrides of Object

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = string.Format("[{0}:{1}:{2}:{3}]", _product, _licenseId, _expirationDate, _useCount);
            }

            return _stringRepresentation;
        }

        #endregion
    }
}
