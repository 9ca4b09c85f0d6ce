/*
 * Immutable DataContract response carrying a result code, the returned licences, a server GUID and
 * a support plan expiry. Its cached text form shows only the licence count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Entitlement.Interfaces
{
    /// <summary>
    /// EntitlementService.UpdateEntitlements *RESPONSE*: the result code, the server's licenses,
    /// its server guid and the support plan expiry.
    /// </summary>
    [DataContract(Namespace = @"http://PelraRo.Entitlement.com")]
    public sealed class UpdateEntitlementsResp
    {
        #region Member Variables

        [DataMember]
        private readonly UpdateEntitlementsResult _result;
        /// <summary>
        /// Never null for a locally built instance, and ToString relies on this when it reads
        /// Count.
        /// </summary>
        [DataMember]
        private readonly List<License> _licenses;
        [DataMember]
        private readonly Guid _serverGuid;
        [DataMember]
        private readonly DateTime _supportPlanExpiration;

        private string _stringRepresentation;

        #endregion Member Variables

        #region Constructor

        public UpdateEntitlementsResp(UpdateEntitlementsResult result, IEnumerable<License> licenses, Guid serverGuid, DateTime supportPlanExpiration)
        {
            _result = result;
            // A null licence sequence becomes an empty list, and any other sequence is copied once
            // with ToList, so the response does not change when the caller's collection does.
            _licenses = licenses == null ? new List<License>() : licenses.ToList();
            _serverGuid = serverGuid;
            _supportPlanExpiration = supportPlanExpiration;
        }

        #endregion Constructor

        #region Public Properties

        public UpdateEntitlementsResult Result { get { return _result; } }

        public IEnumerable<License> Licenses { get { return _licenses; } }

        public Guid ServerGuid { get { return _serverGuid; } }

        public DateTime SupportPlanExpiration { get { return _supportPlanExpiration; } }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // Shows the number of licences, not their contents; three licences give
            // [result:3:guid:expiry].
            if (String.IsNullOrEmpty(_stringRepresentation))
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}]", _result, _licenses.Count, _serverGuid, _supportPlanExpiration);

            return _stringRepresentation;
        }

        #endregion Public Methods
    }
}
