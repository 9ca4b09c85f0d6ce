/*
 * Immutable request naming a client id, a registration name and a Product, serialized by
 * DataContract. The constructor checks its arguments through ArgumentValidator before storing
 * anything, and ToString caches its bracketed text on first use.
 */
using System;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// EntitlementService.GetMaintenanceContract and GetMaintenanceContract2 *REQUEST*
    /// </summary>
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class GetMaintenanceContractReq
    {
        #region Member Variables

        [DataMember]
        private readonly string _clientId;
        [DataMember]
        private readonly string _registrationName;
        [DataMember]
        private readonly Product _product;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public GetMaintenanceContractReq(string clientId, string registrationName, Product product)
        {
            // All three checks run before any field is set, and each names this constructor by the
            // type's full name in its context text. They cover only instances built here:
            // deserialization bypasses the constructor, so a received request is not checked.
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", String.Format("{0}.ctor()", typeof(GetMaintenanceContractReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", String.Format("{0}.ctor()", typeof(GetMaintenanceContractReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(GetMaintenanceContractReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
        }

        #endregion Constructor

        #region Public Properties

        public string ClientId { get { return _clientId; } }

        public string RegistrationName { get { return _registrationName; } }

        public Product Product { get { return _product; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // Produces [clientId:registrationName:product], with the last part taken from
            // Product's own ToString. The result is kept in _stringRepresentation for later calls.
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}]", _clientId, _registrationName, _product);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
