/*
 * Immutable request identifying the client, registration, product, server GUID and
 * SystemFingerprint, serialized by DataContract. The constructor validates every argument except
 * the GUID through ArgumentValidator, then stores them. ToString caches a text form that nests the
 * fingerprint's own bracketed text.
 */
using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// EntitlementService.UpdateEntitlements *REQUEST*: the registration, product and server whose
    /// licenses are to be brought up to date.
    /// </summary>
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class UpdateEntitlementsReq
    {
        #region Member Variables

        [DataMember]
        private readonly string _clientId;
        [DataMember]
        private readonly string _registrationName;
        [DataMember]
        private readonly Product _product;
        /// <summary>
        /// Not validated, so Guid.Empty is accepted and sent as it is.
        /// </summary>
        [DataMember]
        private readonly Guid _serverGuid;
        /// <summary>
        /// Holds a reference to the caller's fingerprint object. That object cannot change
        /// afterwards, since its fields are readonly.
        /// </summary>
        [DataMember]
        private readonly SystemFingerprint _systemFingerprint;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public UpdateEntitlementsReq(string clientId, string registrationName, Product product, Guid serverGuid, SystemFingerprint systemFingerprint)
        {
            // The checks run before any assignment and name this constructor by the type's full
            // name. They apply only to requests built locally, since deserialization skips
            // constructors.
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            _serverGuid = serverGuid;
            _systemFingerprint = systemFingerprint;
        }

        #endregion Constructor

        #region Public Properties

        public string ClientId { get { return _clientId; } }

        public string RegistrationName { get { return _registrationName; } }

        public Product Product { get { return _product; } }

        public Guid ServerGuid { get { return _serverGuid; } }

        public SystemFingerprint SystemFingerprint { get { return _systemFingerprint; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // The fingerprint contributes its own cached text, so the result nests brackets, as in
            // [id:name:product:guid:[HOST:...]].
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}]", _clientId, _registrationName, _product, _serverGuid, _systemFingerprint);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
