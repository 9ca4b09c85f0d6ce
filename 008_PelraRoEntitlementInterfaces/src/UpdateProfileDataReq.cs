/*
 * Immutable request that carries a client id, a registration name, a product, a server GUID,
 * profile data and a system fingerprint to IEntitlementService.UpdateProfileData. Both
 * constructors run their argument checks before they assign any field, and they copy the profile
 * sequence into a private list. The five-argument constructor supplies a new SystemFingerprint, so
 * the fingerprint field is set whichever constructor runs. The DataMember attributes sit on the
 * private fields, so the serializer reads and writes those fields directly. ToString builds its
 * text once and caches it.
 */
namespace PelraRo.Entitlement.Interfaces
{
    using Sage.Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// EntitlementService.UpdateProfileData *REQUEST*
    /// </summary>
    [DataContract(Namespace = Constants.SERVICE_NAMESPACE)]
    sealed public class UpdateProfileDataReq
    {
        #region Private Fields

        /// <summary>
        /// Field names marked DataMember are the member names on the wire; renaming one breaks
        /// compatibility with peers that use the old name.
        /// </summary>
        [DataMember]
        readonly string _clientId;

        [DataMember]
        readonly string _registrationName;

        [DataMember]
        readonly Product _product;

        [DataMember]
        readonly Guid _serverGuid;

        [DataMember]
        readonly SystemFingerprint _systemFingerprint;

        [DataMember]
        readonly List<ProfileData> _profileData;
        /// <summary>
        /// This field is not a DataMember, so it is never sent, and a received instance starts
        /// without a cached string.
        /// </summary>
        private string _stringRepresentation;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Each check gets the parameter name and a context string made from the type's full name
        /// plus ".ctor()".
        /// </summary>
        public UpdateProfileDataReq(string clientId, string registrationName, Product product, Guid serverGuid, IEnumerable<ProfileData> profileData, SystemFingerprint systemFingerprint )
        {
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(serverGuid, "serverGuid", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(profileData, "profileData", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            _serverGuid = serverGuid;
            // ToList enumerates the caller's sequence once, here, so later changes to that
            // collection do not reach this request.
            _profileData = Enumerable.ToList(profileData);
            _systemFingerprint = systemFingerprint;
        }

        /// <summary>
        /// Same checks as the six-argument constructor, minus the fingerprint check, because this
        /// constructor creates the fingerprint itself.
        /// </summary>
        public UpdateProfileDataReq(string clientId, string registrationName, Product product, Guid serverGuid, IEnumerable<ProfileData> profileData)
        {
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(serverGuid, "serverGuid", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));
            ArgumentValidator.ValidateNonNullReference(profileData, "profileData", string.Format("{0}.ctor()", typeof(UpdateProfileDataReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            _serverGuid = serverGuid;
            _profileData = Enumerable.ToList(profileData);
            // A new empty fingerprint keeps the field non-null for ToString, which calls
            // _systemFingerprint.ToString().
            _systemFingerprint = new SystemFingerprint();
        }

        #endregion Public Constructors

        #region Public Properties

        public string ClientId
        {
            get
            {
                return _clientId;
            }
        }

        public string RegistrationName
        {
            get
            {
                return _registrationName;
            }
        }

        public Product Product
        {
            get
            {
                return _product;
            }
        }

        public Guid ServerGuid
        {
            get
            {
                return _serverGuid;
            }
        }

        public SystemFingerprint SystemFingerprint
        {
            get
            {
                return _systemFingerprint;
            }
        }

        public IEnumerable<ProfileData> ProfileData
        {
            get
            {
                // Returns the list built in the constructor, exposed as IEnumerable.
                return _profileData;
            }
        }

        #endregion Public Properties

        #region public methods

        /// <summary>
        /// The cache stays valid because every field in the text is readonly.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                // For client "c1" and registration "reg" the result is "[c1:reg:" followed by the
                // product, the GUID and the fingerprint, joined by colons and closed with "]"; the
                // brackets and colons keep it non-empty, so it is built once.
                _stringRepresentation = string.Format("[{0}:{1}:{2}:{3}:{4}]", _clientId, _registrationName, _product, _serverGuid, _systemFingerprint.ToString());
            }
            return _stringRepresentation;
        }

        #endregion public methods
    }
}
