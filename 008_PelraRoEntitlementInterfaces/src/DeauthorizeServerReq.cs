/*
 * Describes one request to deauthorize a server: client id, registration name, product, server
 * Guid and a system fingerprint. Two constructors differ only in whether the caller supplies the
 * fingerprint; the shorter one creates a new SystemFingerprint, so the constructors never leave
 * the field null. Values are fixed after construction, and ToString builds a bracketed,
 * colon-separated summary once and caches it.
 */
using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class DeauthorizeServerReq
    {
        #region Member Variables

        [DataMember]
        private readonly String _clientId;
        [DataMember]
        private readonly String _registrationName;
        [DataMember]
        private readonly Product _product;
        [DataMember]
        private readonly Guid _serverGuid;
        [DataMember]
        private readonly SystemFingerprint _systemFingerprint;

        /// <summary>
        /// Not a DataMember, so the cached text is not serialized; a deserialized instance starts
        /// with null here and rebuilds it on its first ToString call.
        /// </summary>
        private String _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public DeauthorizeServerReq(String clientId, String registrationName, Product product, Guid serverGuid, SystemFingerprint systemFingerprint)
        {
            // Each argument goes through ArgumentValidator before any field is assigned, with the
            // type's full name plus .ctor() as the context string.
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonNullReference(serverGuid, "serverGuid", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonNullReference(systemFingerprint, "systemFingerprint", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            _serverGuid = serverGuid;
            _systemFingerprint = systemFingerprint;
        }

        public DeauthorizeServerReq(String clientId, String registrationName, Product product, Guid serverGuid)
        {
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));
            ArgumentValidator.ValidateNonNullReference(serverGuid, "serverGuid", String.Format("{0}.ctor()", typeof(DeauthorizeServerReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            _serverGuid = serverGuid;
            // Creates a new fingerprint when none is passed, so ToString can call
            // _systemFingerprint.ToString() on an object built here.
            _systemFingerprint = new SystemFingerprint();
        }

        #endregion Constructor

        #region Public Properties

        public String ClientId { get { return _clientId; } }

        public String RegistrationName { get { return _registrationName; } }

        public Product Product { get { return _product; } }

        public Guid ServerGuid { get { return _serverGuid; } }

        public SystemFingerprint SystemFingerprint { get { return _systemFingerprint; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Because IsNullOrEmpty gates the cache and the format always yields at least brackets and
        /// colons, the text is built on the first call only; with product id ACC and version 1.2
        /// the third part reads [ACC:1.2], nesting Product's own brackets inside this one's.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}]", _clientId, _registrationName, _product, _serverGuid, _systemFingerprint.ToString());

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
