using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Principal;

using Sage.Diagnostics;
using Sage.PInvoke;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// An instance of the <see cref="ClientRequestContext"/> class provides context about a
    /// client that is requesting certain operations from the licensing system, e.g.
    /// user name, machine name, process environment.
    /// </summary>
    [DataContract(
        Namespace = Constants.SERVICE_NAMESPACE)]
    public sealed class ClientRequestContext
    {
        /// <summary>
        /// Only fields marked DataMember travel over the wire; the cached string below is rebuilt
        /// on demand on each side.
        /// </summary>
        [DataMember]
        private readonly ClientType _clientType;
        [DataMember]
        private readonly String _userName;
        [DataMember]
        private readonly String _machineName;
        [DataMember]
        private readonly Int32 _sessionId;
        [DataMember]
        private readonly Int32 _processId;
        [DataMember]
        private readonly Int32 _appDomainId;
        [DataMember]
        private readonly ProfileData _profileData;
        [DataMember]
        private readonly LicensingSystemFingerprint _systemFingerprint;
        /// <summary>
        /// Lazily built by ToString and never serialized, so a deserialized copy starts with it
        /// null.
        /// </summary>
        private String _stringRepresentation;

        /// <summary>
        /// Process-wide caches shared by every instance; they are filled without locking, so
        /// concurrent first calls may each compute the value, and the last write wins.
        /// </summary>
        private static Int32? _staticTerminalServicesSessionId;
        private static LicensingSystemFingerprint _staticSystemFingerprint;

        /// <summary>
        /// Constructs a new instance of the <see cref="ClientRequestContext"/> class.
        /// </summary>
        /// <param name="clientType"></param>
        public ClientRequestContext(
            ClientType clientType)
            : this(clientType, null)
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ClientRequestContext"/> class.
        /// </summary>
        /// <param name="clientType"></param>
        /// <param name="profileData"></param>
        public ClientRequestContext(
            ClientType clientType,
            ProfileData profileData)
        {
            _clientType = clientType;
            // All identity values are captured from the calling process at construction, so a
            // context built on one thread or process describes that caller only.
            _userName = WindowsIdentity.GetCurrent().Name;
            _machineName = Dns.GetHostName();
            _sessionId = GetTerminalServicesSessionId();
            _processId = Process.GetCurrentProcess().Id;
            _appDomainId = AppDomain.CurrentDomain.Id;
            _profileData = profileData;
            _systemFingerprint = GetSystemFingerprint();
        }
        
        /// <summary>
        /// Copy constructor used by Clone: every captured field is copied as is and only the
        /// profile data is replaced, so the clone keeps the original caller's identity and
        /// fingerprint.
        /// </summary>
        private ClientRequestContext(
            ClientRequestContext context,
            ProfileData profileData)
        {
            _clientType = context.ClientType;
            _userName = context.UserName;
            _machineName = context.MachineName;
            _sessionId = context.SessionId;
            _processId = context.ProcessId;
            _appDomainId = context.AppDomainId;
            _profileData = profileData;
            _systemFingerprint = context.SystemFingerprint;
        }

        /// <summary>
        /// Returns a clone of this instance with or without profile data.
        /// </summary>
        /// <param name="excludeProfileData">Excludes profile data on clone.</param>
        /// <returns>A clone of this instance with or without profile data.</returns>
        public ClientRequestContext Clone(
            Boolean excludeProfileData)
        {
            // Passing true yields a clone whose ProfileData is null.
            return new ClientRequestContext(this, excludeProfileData ? null : this.ProfileData);
        }

        /// <summary>
        /// Returns the client type.
        /// </summary>
        public ClientType ClientType
        {
            get { return _clientType; }
        }

        /// <summary>
        /// Returns the user name.
        /// </summary>
        public String UserName
        {
            get { return _userName; }
        }

        /// <summary>
        /// Returns the machine name.
        /// </summary>
        public String MachineName
        {
            get { return _machineName; }
        }

        /// <summary>
        /// Returns the terminal services session id.
        /// </summary>
        public Int32 SessionId
        {
            get { return _sessionId; }
        }

        /// <summary>
        /// Returns the process id.
        /// </summary>
        public Int32 ProcessId
        {
            get { return _processId; }
        }

        /// <summary>
        /// Returns the appdomain id.
        /// </summary>
        public Int32 AppDomainId
        {
            get { return _appDomainId; }
        }

        /// <summary>
        /// Returns the custom profile data, if any.
        /// </summary>
        public ProfileData ProfileData
        {
            get { return _profileData; }
        }

        /// <summary>
        /// Returns the system fingerprint.
        /// </summary>
        public LicensingSystemFingerprint SystemFingerprint
        {
            get { return _systemFingerprint; }
        }

        /// <summary>
        /// Returns the string representation of the request context.
        /// </summary>
        /// <returns>The string representation of the request context.</returns>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = String.Format("[{0}:{1}:{2}:{3}:{4}]", 
                    _userName, _machineName, _sessionId, _processId, _appDomainId);
            }
            return _stringRepresentation;
        }

        /// <summary>
        /// Returns the cached session id; it is zero when the process is not in an application
        /// server session or when the WTS query fails.
        /// </summary>
        private static Int32 GetTerminalServicesSessionId()
        {
            if (!_staticTerminalServicesSessionId.HasValue)
            {
                // defaults to zero
                _staticTerminalServicesSessionId = 0;

                // try to get the session id by windows API
                if (TerminalServices.IsAppServerSession)
                {
                    IntPtr buffer = IntPtr.Zero;
                    Int32 bytesReturned = 0;
                    if (Wtsapi32.WTSQuerySessionInformation(
                        IntPtr.Zero,
                        Wtsapi32.WTS_CURRENT_SESSION,
                        WtsInfoClass.WTSSessionId,
                        ref buffer,
                        ref bytesReturned))
                    {
                        // The buffer is only read and freed when the query succeeded; on failure
                        // nothing was allocated.
                        _staticTerminalServicesSessionId = System.Runtime.InteropServices.Marshal.ReadInt32(buffer);
                        Wtsapi32.WTSFreeMemory(buffer);
                        buffer = IntPtr.Zero;
                    }
                }
            }
            return _staticTerminalServicesSessionId.Value;
        }

        /// <summary>
        /// Although an instance method, it returns the one static fingerprint, so all contexts in
        /// the process share the same object.
        /// </summary>
        private LicensingSystemFingerprint GetSystemFingerprint()
        {
            // we only create the fingerprint once since its data doesn't
            // change that often
            if (_staticSystemFingerprint == null)
            {
               _staticSystemFingerprint = new LicensingSystemFingerprint();
            }
            return _staticSystemFingerprint;
        }
    }
}
