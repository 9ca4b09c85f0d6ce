/*
 * Bundles a set of license records with the fingerprint of the system they are checked out for, as
 * a data contract. The constructor rejects a null argument through ArgumentValidator and copies
 * the license sequence into its own list.
 */
using Sage.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
	[DataContract(Namespace = "http://PelraRo.Licensing.com")]
	public sealed class CheckOutInfo
	{
		[DataMember]
		private List<LicenseInfo> _licenseInfo;

		[DataMember]
		private LicensingSystemFingerprint _systemFingerprint;

		public CheckOutInfo(IEnumerable<LicenseInfo> licenseInfo, LicensingSystemFingerprint systemFingerprint)
		{
			ArgumentValidator.ValidateNonNullReference(licenseInfo, "licenseInfo", String.Format("{0}.ctor()", typeof(IEnumerable<LicenseInfo>).Name));
			ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", String.Format("{0}.ctor()", typeof(LicensingSystemFingerprint).Name));

			// ToList enumerates the source once here, so a lazy query is evaluated at
			// construction, and later changes to the caller's collection do not reach this object.
			this._licenseInfo = licenseInfo.ToList();
			this._systemFingerprint = systemFingerprint;
		}
		public IEnumerable<LicenseInfo> LicenseInfo
		{
			get { return this._licenseInfo; }
		}
		public LicensingSystemFingerprint SystemFingerprint
		{
			get { return this._systemFingerprint; }
		}
	}
}
