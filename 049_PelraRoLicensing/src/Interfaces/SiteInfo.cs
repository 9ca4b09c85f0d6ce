using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sage.Diagnostics;

namespace PelraRo.Licensing.Interfaces
{
	/// <summary>
	/// Stores information about every license checked out for a site, relative to a client application request.
	/// </summary>
	[Serializable]
	internal sealed class SiteInfo
	{
		#region -  Private   -

		private RegistrationInfo _registrationInfo;
		private List<LicenseInfo> _licenseInfo;
		private List<UseInfo> _useInfo;

		#endregion -  Private   -

		#region - C'tor/D'tor -

		///<summary>
		/// Constructor, instance built from the XData section of the syncde pds.
		///</summary>
		///<param name="xElement">The syncIDAndPDSInfo XData element.</param>
		public SiteInfo(XElement xElement)
		{
			// First throws InvalidOperationException when no RegistrationInfo element exists
			// anywhere below xElement; if several exist, only the first in document order is used.
			_registrationInfo = (from x in xElement.Descendants("RegistrationInfo")
								 select new RegistrationInfo(x)).First();

			// Only LicenseInfo elements nested under a LicenseInfos element are read, so an
			// element with no LicenseInfos gives an empty list, not an error.
			_licenseInfo = (from x in xElement.Descendants("LicenseInfos").Descendants("LicenseInfo")
							select new LicenseInfo(x)).ToList();

			// Use info is never read from the XML, so a SiteInfo built this way always starts with
			// no checkouts.
			_useInfo = new List<UseInfo>();
		}

		///<summary>
		/// Constructor that requires the information, which would have been
		/// stored in the syncIDAndPDSInfo XData section of the PDS.
		///</summary>
		public SiteInfo(RegistrationInfo registrationInfo, IEnumerable<LicenseInfo> licenseInfo, IEnumerable<UseInfo> useInfo)
		{
			ArgumentValidator.ValidateNonNullReference(registrationInfo, "registrationInfo",
				String.Format("{0}.ctor()", typeof (SiteInfo).Name));
			_registrationInfo = registrationInfo;

			// licenseInfo and useInfo are not checked for null; a null sequence throws from
			// ToList, and ToList takes a snapshot so later changes to the caller's sequence are
			// not seen.
			_licenseInfo = licenseInfo.ToList();
			_useInfo = useInfo.ToList();
		}

		#endregion - C'tor/D'tor -

		#region -  Interface -

		///<summary>
		/// Retrieves the registration info.
		///</summary>
		public RegistrationInfo RegistrationInfo
		{
			get { return _registrationInfo; }
		}

		///<summary>
		/// Retrieve the license info.
		///</summary>
		public IEnumerable<LicenseInfo> LicenseInfo
		{
			// The backing List is returned as is, so a caller can cast it back and change this
			// instance's contents.
			get { return _licenseInfo; }
		}

		/// <summary>
		/// Retrieves the use info.
		/// </summary>
		public IEnumerable<UseInfo> UseInfo
		{
			get { return _useInfo; }
		}
		#endregion -  Interface -
	}
}
