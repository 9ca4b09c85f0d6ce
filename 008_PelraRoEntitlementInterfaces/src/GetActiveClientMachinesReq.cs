/*
 * Describes a request to list the active client machines for a client, registration name, product
 * and server Guid. The constructor checks and stores the values once, read-only properties expose
 * them, and ToString caches a bracketed summary.
 */
using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class GetActiveClientMachinesReq
    {
        #region Member Variables

        [DataMember]
        private readonly string _clientId;
        [DataMember]
        private readonly string _registrationName;
        [DataMember]
        private readonly Product _product;
        [DataMember]
        private readonly Guid _serverGuid;

        /// <summary>
        /// Excluded from serialization because it lacks DataMember; deserialized copies rebuild it
        /// lazily on first use.
        /// </summary>
        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Validation calls for all four arguments run before any field is assigned.
        /// </summary>
        public GetActiveClientMachinesReq(string clientId, string registrationName, Product product, Guid serverGuid)
        {
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonNullReference(serverGuid, "serverGuid", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            _serverGuid = serverGuid;
        }

        #endregion Constructor

        #region Public Properties

        public string ClientId { get { return _clientId; } }

        public string RegistrationName { get { return _registrationName; } }

        public Product Product { get { return _product; } }

        public Guid ServerGuid { get { return _serverGuid; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Builds the text only while the cache is null or empty; since the result always contains
        /// brackets, it is computed once. Example: client C1, registration R and product ACC 1.2
        /// give [C1:R:[ACC:1.2]: followed by the Guid in its default hyphenated form and a closing
        /// bracket.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}]", _clientId, _registrationName, _product, _serverGuid.ToString());

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
