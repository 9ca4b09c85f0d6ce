/*
 * Describes a request to reallocate entitlements for one client, registration name and product,
 * carrying a list of per-machine ReAllocateEntitlementsRequestData entries. The constructor
 * validates the inputs, copies the entries into a private list and fixes all values; ToString
 * caches a bracketed summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Sage.Diagnostics;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class ReAllocateEntitlementsReq
    {
        #region Member Variables

        [DataMember]
        private readonly string _clientId;
        [DataMember]
        private readonly string _registrationName;
        [DataMember]
        private readonly Product _product;
        [DataMember]
        private readonly List<ReAllocateEntitlementsRequestData> _reAllocationData;

        /// <summary>
        /// Not a DataMember, so it is left out of serialization and rebuilt on demand.
        /// </summary>
        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// All four arguments are validated before assignment; the entry sequence gets only a
        /// null-reference check, not a count check.
        /// </summary>
        public ReAllocateEntitlementsReq(string clientId, string registrationName, Product product, IEnumerable<ReAllocateEntitlementsRequestData> reAllocationData)
        {
            ArgumentValidator.ValidateNonEmptyString(clientId, "clientId", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonEmptyString(registrationName, "registrationName", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonNullReference(product, "product", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));
            ArgumentValidator.ValidateNonNullReference(reAllocationData, "reAllocationData", String.Format("{0}.ctor()", typeof(UpdateEntitlementsReq).FullName));

            _clientId = clientId;
            _registrationName = registrationName;
            _product = product;
            // The copy means later changes to the caller's sequence do not alter the request,
            // though the stored list itself can still be modified through ReAllocationData.
            _reAllocationData = reAllocationData.ToList();
        }

        #endregion Constructor

        #region Public Properties

        public string ClientId { get { return _clientId; } }

        public string RegistrationName { get { return _registrationName; } }

        public Product Product { get { return _product; } }

        public List<ReAllocateEntitlementsRequestData> ReAllocationData { get { return _reAllocationData; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Built once on the first call; the fourth part comes from the list's own ToString.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}]", _clientId, _registrationName, _product, _reAllocationData.ToString());

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
