/*
 * Identifies one feature of a product by pairing a Product with a feature id, as a data contract.
 * It is built either from an XML element carrying ProductId, Version and FeatureId attributes, or
 * from values checked by ArgumentValidator.
 */
using System;
using System.Xml.Linq;
using Sage.Diagnostics;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
	[DataContract(Namespace = "http://PelraRo.Licensing.com")]
	public sealed class Feature
	{
		[DataMember]
		private readonly Product _product;

		[DataMember]
		private readonly String _featureId;

		private String _domainIdentity;
		private String _stringRepresentation;

		/// <summary>
		/// No validation here: a missing attribute throws on Value, and the Version constructor
		/// throws on a malformed version string.
		/// </summary>
		public Feature(XElement xElement)
		{
			this._product  = new Product(xElement.Attribute("ProductId").Value, new Version(xElement.Attribute("Version").Value));
			this._featureId = xElement.Attribute("FeatureId").Value;
		}
		public Feature(Product product, String featureId)
		{
			ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(Feature).Name));
			ArgumentValidator.ValidateNonEmptyString(featureId, "featureId", String.Format("{0}.ctor()", typeof(Feature).Name));

			this._product = product;
			this._featureId = featureId;
		}

		/// <summary>
		/// Built once from the product's DomainIdentity and the feature id, as "[&lt;product
		/// identity&gt;:&lt;feature id&gt;]", then cached; the cache is not serialized.
		/// </summary>
		public String DomainIdentity
		{
			get
			{
				if (String.IsNullOrEmpty(this._domainIdentity))
				{
					this._domainIdentity = String.Format("[{0}:{1}]", this._product.DomainIdentity, this._featureId);
				}

				return this._domainIdentity;
			}
		}
		public Product Product
		{
			get { return this._product; }
		}
		public String FeatureId
		{
			get { return this._featureId; }
		}

		public override String ToString()
		{
			if (String.IsNullOrEmpty(this._stringRepresentation))
			{
				this._stringRepresentation = String.Format("[{0}:{1}]", this._product, this._featureId);
			}

			return this._stringRepresentation;
		}
	}
}
