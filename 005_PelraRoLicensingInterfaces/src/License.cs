/*
 * Describes one license: the product it covers, its id, an optional expiration date and an
 * optional use count. Sentinels mark the optional parts: DateTime.MaxValue means no expiration and
 * -1 means uses are not counted, which IsExpiringLicense and IsUseCountedLicense test. Licenses
 * come from an XML element or from a chain of constructors that all end in the validating
 * four-argument one.
 */
using System;
using Sage.Diagnostics;
using System.Xml.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
	[Serializable]
	[DataContract(Namespace = "http://PelraRo.Licensing.com")]
	public sealed class License
	{
		[DataMember]
		private readonly Product _product;

		[DataMember]
		private readonly String _licenseId;

		[DataMember]
		private readonly DateTime _expirationDate;

		[DataMember]
		private readonly Int32 _useCount;

		private String _stringRepresentation;
		private String _domainIdentity;

		public License(XElement xElement)
		{
			this._product  = new Product(xElement.Attribute("ProductId").Value, new Version(xElement.Attribute("Version").Value));
			this._licenseId = xElement.Attribute("LicenseId").Value;

			// A missing ExpirationDate becomes the MaxValue sentinel; a present one is relabelled
			// as UTC without conversion.
			if (xElement.Attribute("ExpirationDate") != null)
			{
				this._expirationDate = DateTime.SpecifyKind(DateTime.Parse(xElement.Attribute("ExpirationDate").Value), DateTimeKind.Utc);
			}
			else
			{
				this._expirationDate = DateTime.MaxValue;
			}

			// Without a UseCount attribute the field keeps its default of 0, not the -1 sentinel
			// the other constructors use.
			if (xElement.Attribute("UseCount") != null)
			{
				this._useCount = Convert.ToInt32(xElement.Attribute("UseCount").Value);
			}
		}
		/// <summary>
		/// The shorter constructors fill missing parts with the sentinels; License(p, "L1", 5) gets
		/// expiration DateTime.MaxValue and use count 5.
		/// </summary>
		public License(Product product, String licenseId) : this(product, licenseId, DateTime.MaxValue, -1)
		{
		}
		public License(Product product, String licenseId, DateTime expirationDate) : this(product, licenseId, expirationDate, -1)
		{
		}
		public License(Product product, String licenseId, Int32 uses) : this(product, licenseId, DateTime.MaxValue, uses)
		{
		}
		public License(Product product, String licenseId, DateTime expirationDate, Int32 useCount)
		{
			ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(License).Name));
			ArgumentValidator.ValidateNonEmptyString(licenseId, "licenseId", String.Format("{0}.ctor()", typeof(License).Name));
			// -1 is the lowest accepted count because it is the not-counted sentinel.
			ArgumentValidator.ValidateIntegerRange(useCount, "useCount", String.Format("{0}.ctor()", typeof(License).Name), -1, Int32.MaxValue);

			this._product = product;
			this._licenseId = licenseId;
			this._expirationDate = expirationDate;
			this._useCount = useCount;
		}

		public Product Product
		{
			get { return this._product; }
		}
		public String LicenseId
		{
			get { return this._licenseId; }
		}
		public String DomainIdentity
		{
			get
			{
				if (String.IsNullOrEmpty(this._domainIdentity))
				{
					this._domainIdentity = String.Format("[{0}:{1}]", this._product.DomainIdentity, this._licenseId);
				}

				return this._domainIdentity;
			}
		}
		public Boolean IsExpiringLicense
		{
			get { return this._expirationDate != DateTime.MaxValue; }
		}
		public Boolean IsUseCountedLicense
		{
			get { return !(this._useCount == -1); }
		}
		public DateTime ExpirationDate
		{
			get { return this._expirationDate; }
		}
		public Int32 UseCount
		{
			get { return this._useCount; }
		}

		public override String ToString()
		{
			if (String.IsNullOrEmpty(this._stringRepresentation))
			{
				this._stringRepresentation = String.Format("[{0}:{1}:{2}:{3}]", this._product, this._licenseId, this._expirationDate, this._useCount);
			}

			return this._stringRepresentation;
		}
	}
}
