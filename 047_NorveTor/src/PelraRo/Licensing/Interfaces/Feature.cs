/*
 * Identifies one feature of a product as a serializable pair of product and feature id, built
 * directly or from XML. DomainIdentity and ToString each build a bracketed string on first use and
 * cache it in fields that are not data members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace PelraRo.Licensing.Interfaces
{
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class Feature
    {
        [DataMember] private readonly Product _product;
        [DataMember] private readonly string _featureId;
        private string _domainIdentity;
        private string _stringRepresentation;

        public Feature(Product product, string featureId)
        {
            _product = product;
            _featureId = featureId;
        }

        // For deserialization from XML
        public Feature(XElement xElement)
        {
            // Requires ProductId, Version and FeatureId attributes: a missing one throws
            // NullReferenceException, and a malformed version string makes the Version constructor
            // throw.
            _product = new Product(xElement.Attribute("ProductId").Value, new Version(xElement.Attribute("Version").Value));
            _featureId = xElement.Attribute("FeatureId").Value;
        }

        public string DomainIdentity
        {
            get
            {
                if (string.IsNullOrEmpty(_domainIdentity))
                {
                    // For product identity P and feature 'F1' this gives '[P:F1]'; it is rebuilt
                    // only while the cache is null or empty.
                    _domainIdentity = String.Format("[{0}:{1}]", _product.DomainIdentity, _featureId);
                }

                return _domainIdentity;
            }
        }

        public Product Product
        {
            get { return _product; }
        }

        public string FeatureId
        {
            get { return _featureId; }
        }

        #region Overrides of Object

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = String.Format("[{0}:{1}]", _product, _featureId);
            }

            return _stringRepresentation;
        }

        #endregion
    }
}
