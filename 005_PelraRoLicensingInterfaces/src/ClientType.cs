using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an enumeration of client types.
    /// </summary>
    [DataContract]
    public enum ClientType
    {
        /// <summary>
        /// Unused.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// A interoperability applications (e.g., interop server, voice connector, reporting server).
        /// </summary>
        [EnumMember]
        SageInteroperability,
        /// <summary>
        /// Sage applications (e.g., ART, RW.NET).
        /// </summary>
        [EnumMember]
        SageApplication,
        /// <summary>
        /// Third-party applications.
        /// </summary>
        [EnumMember]
        ThirdParty,
    }
}
