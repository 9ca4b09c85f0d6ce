/*
 * Holds a granted user's name, machine name and session id as an immutable data contract, and
 * ToString caches them as '[user:machine:session]'.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class GrantedUserContext
    {
        [DataMember] private readonly string _userName;
        [DataMember] private readonly string _machineName;
        [DataMember] private readonly int _sessionId;
        private string _stringRepresentation;

        public GrantedUserContext(string userName, string machineName, int sessionId)
        {
            _userName = userName;
            _machineName = machineName;
            _sessionId = sessionId;
        }

        public string UserName
        {
            get { return _userName; }
        }

        public string MachineName
        {
            get { return _machineName; }
        }

        public int SessionId
        {
            get { return _sessionId; }
        }

        #region Overrides of Object

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                // Computed once; the fields are readonly, so the cached text cannot go stale after
                // construction. A null name prints as an empty segment.
                _stringRepresentation = string.Format("[{0}:{1}:{2}]", _userName, _machineName, _sessionId);
            }

            return _stringRepresentation;
        }

        #endregion
    }
}
