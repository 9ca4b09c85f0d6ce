using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Product identity made of an ID and a Version. It is used in the License domain identity, so
    /// changing its format changes license keys.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class Product
    {
        #region Member Variables

        [DataMember]
        private readonly string _productId;
        /// <summary>
        /// System.Version is a reference type, so it is validated for null in the constructor.
        /// </summary>
        [DataMember]
        private readonly Version _version;

        private string _stringRepresentation;
        private string _domainIdentity;

        #endregion Member Variables

        #region Constructor

        public Product(string productId, Version version)
        {
            ArgumentValidator.ValidateNonEmptyString(productId, "productId", String.Format("{0}.ctor()", typeof(Product).Name));
            ArgumentValidator.ValidateNonNullReference(version, "version", String.Format("{0}.ctor()", typeof(Product).Name));

            _productId = productId;
            _version = version;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Same text as ToString, e.g. "[P1:1.2.0]", but cached separately; changing one format
        /// without the other makes them differ.
        /// </summary>
        public string DomainIdentity { get { if (String.IsNullOrEmpty(_domainIdentity)) _domainIdentity = String.Format("[{0}:{1}]", _productId, _version); return _domainIdentity; } }

        public string ProductId { get { return _productId; } }

        public Version Version { get { return _version; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}]", _productId, _version);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
