/*
 * Immutable DataContract reply carrying a GetMaintenanceContractResult and an expiry time;
 * ToString builds its text once and caches it.
 */
using System;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// GetMaintenanceContract reply holding the result code and the support plan expiry.
    /// </summary>
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class GetMainenanceContractResp
    {
        #region Member Variables

        [DataMember]
        private readonly GetMaintenanceContractResult _result;
        [DataMember]
        private readonly DateTime _supportPlanExpiration;

        /// <summary>
        /// Not a DataMember, so it is never sent. A received instance starts with it null and
        /// builds it on the first ToString.
        /// </summary>
        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public GetMainenanceContractResp(GetMaintenanceContractResult result, DateTime supportPlanExpiration)
        {
            _result = result;
            _supportPlanExpiration = supportPlanExpiration;
        }

        #endregion Constructor

        #region Public Properties

        public GetMaintenanceContractResult Result { get { return _result; } }

        public DateTime SupportPlanExpiration { get { return _supportPlanExpiration; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // Both serialized fields are readonly, so the cached text cannot go stale. Two threads
            // racing here only build the same string twice.
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}]", _result, _supportPlanExpiration);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
