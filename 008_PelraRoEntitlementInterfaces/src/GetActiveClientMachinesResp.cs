/*
 * Returns a result code together with the fingerprints of the active client machines; the list is
 * copied at construction and exposed through read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class GetActiveClientMachinesResp
    {
        #region Member Variables

        [DataMember]
        private readonly GetActiveClientMachinesResult _result;
        [DataMember]
        private readonly List<SystemFingerprint> _clientMachines;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Factory Methods

        /// <summary>
        /// Builds a failure response with an empty machine list, so callers can iterate
        /// ClientMachines without a null check.
        /// </summary>
        public static GetActiveClientMachinesResp CreateFailResponse(GetActiveClientMachinesResult result) => new GetActiveClientMachinesResp(result, new List<SystemFingerprint>());

        #endregion Factory Methods

        #region Constructor

        public GetActiveClientMachinesResp(GetActiveClientMachinesResult result, IEnumerable<SystemFingerprint> clientMachines)
        {
            _result = result;
            // ToList copies the sequence into a new list, detaching it from the caller's
            // collection; a null argument makes ToList throw ArgumentNullException.
            _clientMachines = clientMachines.ToList();
        }

        #endregion Constructor

        #region Public Properties

        public GetActiveClientMachinesResult Result { get { return _result; } }

        public List<SystemFingerprint> ClientMachines { get { return _clientMachines; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Caches the formatted text on the first call and returns the same string afterwards.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}]", _result, _clientMachines.ToString());

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
