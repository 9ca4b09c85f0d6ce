/*
 * Returns the outcome of a reallocation: an UpdateEntitlementsResult, per-machine response data
 * and a support plan expiration date, all set once in the constructor. A factory builds failure
 * responses with empty data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class ReAllocateEntitlementsResp
    {
        #region Member Variables

        [DataMember]
        private readonly UpdateEntitlementsResult _result;
        [DataMember]
        private readonly List<ReAllocateEntitlementsResponseData> _reAllocateEntitlementsReponseData;
        /// <summary>
        /// Not readonly but assigned only in the constructor, as no setter exists.
        /// </summary>
        [DataMember]
        private DateTime _supportPlanExpiration;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Factory Methods

        /// <summary>
        /// Uses an empty list and DateTime.MinValue for the expiration, so a failed response still
        /// exposes a non-null list.
        /// </summary>
        public static ReAllocateEntitlementsResp CreateFailResponse(UpdateEntitlementsResult result) => new ReAllocateEntitlementsResp(result, new List<ReAllocateEntitlementsResponseData>(), DateTime.MinValue);

        #endregion Factory Methods

        #region Constructor

        public ReAllocateEntitlementsResp(UpdateEntitlementsResult result, IEnumerable<ReAllocateEntitlementsResponseData> reAllocateEntitlementsReponseData, DateTime supportPlanExpiration)
        {
            _result = result;
            // ToList copies the incoming sequence; a null sequence makes it throw
            // ArgumentNullException.
            _reAllocateEntitlementsReponseData = reAllocateEntitlementsReponseData.ToList();
            _supportPlanExpiration = supportPlanExpiration;
        }

        #endregion Constructor

        #region Public Methods

        public UpdateEntitlementsResult Result { get { return _result; } }

        public DateTime SupportPlanExpiration { get { return _supportPlanExpiration; } }

        public List<ReAllocateEntitlementsResponseData> ReAllocateEntitlementsReponseData { get { return _reAllocateEntitlementsReponseData; } }

        /// <summary>
        /// Caches [result:data:expiration] on the first call; the date is formatted with the
        /// current culture at that moment.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}]", _result, _reAllocateEntitlementsReponseData.ToString(), _supportPlanExpiration);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
