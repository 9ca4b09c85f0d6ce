/*
 * Holds the outcome of a checkout: a server identifier, the license records that were checked out
 * and the use tokens that were already checked out. It is marked Serializable rather than being a
 * data contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelraRo.Licensing.Interfaces
{
	[Serializable]
	public sealed class CheckOutResults
	{
		private Guid _serverGuid;
		private List<LicenseInfo> _checkedOutLicenseInfos;
		private List<LicenseUseToken> _alreadyCheckedOutUses;

		public CheckOutResults(Guid serverGuid, IEnumerable<LicenseInfo> checkedOutLicenseInfos, IEnumerable<LicenseUseToken> alreadyCheckedOutUses)
		{
			this._serverGuid = serverGuid;

			// Null input becomes an empty list, so neither collection property ever returns null.
			this._checkedOutLicenseInfos = checkedOutLicenseInfos != null ? checkedOutLicenseInfos.ToList() : new List<LicenseInfo>();
			this._alreadyCheckedOutUses = alreadyCheckedOutUses != null ? alreadyCheckedOutUses.ToList() : new List<LicenseUseToken>();
		}
		public Guid ServerGuid
		{
			get { return this._serverGuid; }
		}
		public IEnumerable<LicenseInfo> CheckedOutLicenseInfos
		{
			get { return this._checkedOutLicenseInfos; }
		}
		public IEnumerable<LicenseUseToken> AlreadyCheckedOutUses
		{
			get { return this._alreadyCheckedOutUses; }
		}
	}
}
