using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// Defines an enumeration of license server event log entry types.
    /// </summary>
    [DataContract]
    public enum EventLogEntryType
    {
        /// <summary>
        /// None.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Informational message.
        /// </summary>
        [EnumMember]
        Info,
        /// <summary>
        /// Warning message.
        /// </summary>
        [EnumMember]
        Warning,
        /// <summary>
        /// Error message.
        /// </summary>
        [EnumMember]
        Error,
    }
}
