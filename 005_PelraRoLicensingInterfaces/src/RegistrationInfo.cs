using System;
using System.Xml.Linq;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// An instance of the <see cref="RegistrationInfo"/> class provides the information
    /// necessary to register the installed server with the entitlement system.
    /// </summary>
    [DataContract(
        Namespace = Constants.SERVICE_NAMESPACE)]
    public sealed class RegistrationInfo
    {
        /// <summary>
        /// The XElement constructor reads these from ClientId and RegistrationName attributes; a
        /// missing attribute makes Attribute return null and the Value access throw.
        /// </summary>
        [DataMember]
        private readonly String _clientId;
        [DataMember]
        private readonly String _registrationName;
        private String _stringRepresentation;

        /// <summary>
        /// Constructs a new instance of the <see cref="RegistrationInfo"/> class
        /// using an associated <see cref="XElement"/> instance.
        /// </summary>
        /// <param name="xElement"></param>
        public RegistrationInfo(
            XElement xElement)
        {
            _clientId = xElement.Attribute("ClientId").Value;
            _registrationName = xElement.Attribute("RegistrationName").Value;
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="RegistrationInfo"/> class.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="registrationName"></param>
        public RegistrationInfo(
            String clientId, 
            String registrationName)
        {
            _clientId = clientId;
            _registrationName = registrationName;
        }

        /// <summary>
        /// The client id.
        /// </summary>
        public String ClientId
        {
            get { return _clientId; }
        }

        /// <summary>
        /// The registration name (e.g., dealer name).
        /// </summary>
        public String RegistrationName
        {
            get { return _registrationName; }
        }

        /// <summary>
        /// Returns the string representation of the registration info.
        /// </summary>
        /// <returns>The string representation of the registration info.</returns>
        public override string ToString()
        {
            // Cached on first call; if both fields are null the format still yields "[:]", which
            // is non-empty, so caching holds.
            if (String.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = String.Format("[{0}:{1}]", _clientId, _registrationName);
            }
            return _stringRepresentation;
        }
    }
}
