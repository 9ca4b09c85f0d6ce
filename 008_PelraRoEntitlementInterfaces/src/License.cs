/*
 * Represents a license granted for a product: license id, expiration, and three use counts.
 * Shorter constructors chain to the full one with sentinel defaults, DateTime.MaxValue for no
 * expiry and -1 for no use count, which IsExpiringLicense and IsUseCountedLicense test.
 * DomainIdentity and ToString each build their text once and cache it in fields that are not data
 * members.
 */
using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    [Serializable]
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class License
    {
        #region Member Variables

        [DataMember]
        private readonly Product _product;
        [DataMember]
        private readonly string _licenseId;
        [DataMember]
        private readonly DateTime _expirationDate;
        [DataMember]
        private readonly int _totalUseCount;
        [DataMember]
        private readonly int _allocatedToOtherServersUseCount;
        [DataMember]
        private readonly int _useCount;

        private string _stringRepresentation;
        private string _domainIdentity;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Defaults to no expiry and uncounted use, with zero total and zero
        /// allocated-to-other-servers counts.
        /// </summary>
        public License(Product product, string licenseId) : this(product, licenseId, DateTime.MaxValue, -1, 0, 0)
        {
            return;
        }

        public License(Product product, string licenseId, DateTime expirationDate) : this(product, licenseId, expirationDate, -1, 0, 0)
        {
            return;
        }

        /// <summary>
        /// Sets a use count while keeping DateTime.MaxValue, so License(p, "L1", 5) is counted but
        /// not expiring.
        /// </summary>
        public License(Product product, string licenseId, int uses) : this(product, licenseId, DateTime.MaxValue, uses, 0, 0)
        {
            return;
        }

        public License(Product product, string licenseId, DateTime expirationDate, int useCount, int totalUseCount, int allocatedToOtherServersUseCount)
        {
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(License).Name));
            ArgumentValidator.ValidateNonEmptyString(licenseId, "licenseId", String.Format("{0}.ctor()", typeof(License).Name));
            // Only useCount gets a range check, with bounds -1 to Int32.MaxValue so the -1
            // sentinel is admitted; the other two counts and the date are stored unchecked.
            ArgumentValidator.ValidateIntegerRange(useCount, "useCount", String.Format("{0}.ctor()", typeof(License).Name), -1, Int32.MaxValue);

            _product = product;
            _licenseId = licenseId;
            _expirationDate = expirationDate;
            _useCount = useCount;
            _totalUseCount = totalUseCount;
            _allocatedToOtherServersUseCount = allocatedToOtherServersUseCount;
        }

        #endregion Constructor

        #region Static Properties

        #region Static Methods

        /// <summary>
        /// Wraps the product's DomainIdentity and the id in another bracket pair: product ACC
        /// version 1.2 with id L1 gives [[ACC:1.2]:L1]. A null product raises
        /// NullReferenceException here.
        /// </summary>
        public static string GetDomainIdentity(Product product, string licenseID)
        {
            return String.Format("[{0}:{1}]", product.DomainIdentity, licenseID);
        }

        #endregion Static Methods

        #endregion Static Properties

        #region Public Properties

        public string DomainIdentity { get { if (String.IsNullOrEmpty(_domainIdentity)) _domainIdentity = GetDomainIdentity(_product, _licenseId); return _domainIdentity; } }

        public Product Product { get { return _product; } }

        public string LicenseId { get { return _licenseId; } }

        /// <summary>
        /// Returns the full ToString text, not just the id.
        /// </summary>
        public string ProductLicenseId { get { return ToString(); } }

        public bool IsExpiringLicense { get { return _expirationDate != DateTime.MaxValue; } }

        /// <summary>
        /// Only -1 marks an uncounted license, so a use count of 0 is still use-counted.
        /// </summary>
        public bool IsUseCountedLicense { get { return _useCount != -1; } }

        public DateTime ExpirationDate { get { return _expirationDate; } }

        public int TotalUseCount { get { return _totalUseCount; } }

        public int AllocatedToOtherServersUseCount { get { return _allocatedToOtherServersUseCount; } }

        public int UseCount { get { return _useCount; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Formats six fields in the order product, id, expiration, total, allocated-to-others and
        /// use count, so the last number is UseCount, not the total.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}:{5}]", _product, _licenseId, _expirationDate, _totalUseCount, _allocatedToOtherServersUseCount, _useCount);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
