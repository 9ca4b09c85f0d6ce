using System;
using Sage.Diagnostics;

namespace PelraRo.Licensing.Interfaces
{
	/// <summary>
	/// Store use information relative to a client application request.
	/// </summary>
	[Serializable]
	public sealed class UseInfo
	{
		#region -  Private   -

		private readonly License _license;
		private readonly ClientRequestContext _clientRequestContext;
		private readonly String _requestId;
		private readonly DateTime _lastRenewal;
		private readonly Uri _licenseServiceCheckedOutFrom;
		private String _stringRepresentation;

		#endregion -  Private   -

		#region - C'tor/D'tor -

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="license">License that was checked out.</param>
		/// <param name="clientRequestContext">Client request context the license was checked out under.</param>
		/// <param name="useRequestId">Request id associated with the check out.</param>
		/// <param name="lastRenewal">Last renewal of the checked out license.</param>
		/// <param name="licenseServiceCheckedOutFrom">Host where the license was checked out from.</param>
		public UseInfo(
			License license,
			ClientRequestContext clientRequestContext,
			string useRequestId,
			DateTime lastRenewal,
			Uri licenseServiceCheckedOutFrom)
		{
			ArgumentValidator.ValidateNonNullReference(license, "license",
				String.Format("{0}.ctor()", typeof (UseInfo).Name));
			ArgumentValidator.ValidateNonNullReference(clientRequestContext, "clientRequestContext",
				String.Format("{0}.ctor()", typeof (UseInfo).Name));
			// Unlike the other two reference checks, this also rejects an empty request id.
			ArgumentValidator.ValidateNonEmptyString(useRequestId, "useRequestId", 
				String.Format("{0}.ctor()", typeof (UseInfo).Name));

			_license = license;
			_clientRequestContext = clientRequestContext;
			_requestId = useRequestId;
			// lastRenewal is kept as given, with no check of its DateTimeKind or range.
			_lastRenewal = lastRenewal;
			// licenseServiceCheckedOutFrom may be null; ToString prints "null" for it instead of
			// throwing.
			_licenseServiceCheckedOutFrom = licenseServiceCheckedOutFrom;
		}

		#endregion - C'tor/D'tor -

		#region -  Interface -

		/// <summary>
		/// The license for which use info is being stored relative to a particular client request.
		/// </summary>
		public License License
		{
			get { return _license; }
		}

		/// <summary>
		/// Client request context relative to instance of this class is being created.
		/// </summary>
		public ClientRequestContext ClientRequestContext
		{
			get { return _clientRequestContext; }
		}

		/// <summary>
		/// Request id with which the license was checked out.
		/// </summary>
		public String RequestId
		{
			get { return _requestId; }
		}
		/// <summary>
		/// Last heart beat.
		/// </summary>
		public DateTime LastRenewal
		{
			get { return _lastRenewal; }
		}

		/// <summary>
		/// Retrieves the Uri to the host where the license was checked out from.
		/// </summary>
		public Uri LicenseServiceCheckedOutFrom
		{
			get { return _licenseServiceCheckedOutFrom; }
		}
		#endregion - Interface -

		#region -  Overrides Of Object -
		/// <inheritdoc />
		public override String ToString()
		{
			// No locking, no biggy and removes the need for a finaliser.
			if (String.IsNullOrEmpty(_stringRepresentation)) 
			{
				// The cached string holds license and context text as they were at first call, so
				// later changes inside those objects are not reflected. Concurrent first calls may
				// each build the string, but they build the same value, so the last write wins
				// harmlessly. LastRenewal is not part of the text.
				_stringRepresentation = String.Format(
					"[{0}:{1}:{2}:{3}]",
					_license.ToString(),
					_clientRequestContext.ToString(),
					_requestId, 
					_licenseServiceCheckedOutFrom == null? "null" : _licenseServiceCheckedOutFrom.ToString());
			}
			return _stringRepresentation;
		}

		#endregion -  Overrides Of Object -
	}
}
