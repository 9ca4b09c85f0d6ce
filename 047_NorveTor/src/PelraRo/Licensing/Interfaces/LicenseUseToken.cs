/*
 * Records the outcome of one license-use request: a request id, the license, its authorization
 * status, whether the use is a renewal and which service granted it. The constructor is private,
 * so tokens come only from the two factories. CreateNewUse generates a fresh GUID-based request id
 * and marks the use as new. CreateRenewedUse keeps the request id the caller supplies and marks
 * the use as renewed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class LicenseUseToken
    {
        [DataMember] private readonly string _requestId;
        [DataMember] private readonly AuthorizationStatus _authorizationStatus;
        [DataMember] private readonly License _license;
        [DataMember] private readonly bool _isRenewedUse;
        [DataMember] private readonly Uri _grantingLicenseService;
        private string _stringRepresentation;

        public static LicenseUseToken CreateNewUse(License license, AuthorizationStatus authorizationStatus, Uri grantingLicenseService)
        {
            // Guid.ToString() with no format argument gives the hyphenated 8-4-4-4-12 hex form, so
            // each new use gets a distinct id.
            return new LicenseUseToken(Guid.NewGuid().ToString().Trim(new []{'{', '}'}), license, authorizationStatus, false, grantingLicenseService);
        }

        public static LicenseUseToken CreateRenewedUse(string requestId, License license, AuthorizationStatus authorizationStatus, Uri grantingLicenseService)
        {
            // The caller supplies the request id and nothing here checks it; the token only flags
            // the use as renewed.
            return new LicenseUseToken(requestId, license, authorizationStatus, true, grantingLicenseService);
        }

        private LicenseUseToken(string requestId, License license, AuthorizationStatus authorizationStatus, bool isRenewedUse, Uri grantingLicenseService)
        {
            _requestId = requestId;
            _license = license;
            _authorizationStatus = authorizationStatus;
            _isRenewedUse = isRenewedUse;
            _grantingLicenseService = grantingLicenseService;
        }

        public string RequestId
        {
            get { return _requestId; }
        }

        public License License
        {
            get { return _license; }
        }

        public AuthorizationStatus AuthorizationStatus
        {
            get { return _authorizationStatus; }
        }

        public bool IsRenewedUse
        {
            get { return _isRenewedUse; }
        }

        public Uri GrantingLicenseService
        {
            get { return _grantingLicenseService; }
        }

        #region Overrides of Object

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents this <see cref="LicenseUseToken"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents this <see cref="LicenseUseToken"/>.
        /// </returns>
        public override string ToString()
        {
            // Cached on the first call; a null license or service prints as an empty segment.
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = string.Format("[{0}:{1}:{2}:{3}:{4}]", _requestId, _license, _authorizationStatus, _isRenewedUse, _grantingLicenseService);
            }

            return _stringRepresentation;
        }

        #endregion
    }
}
