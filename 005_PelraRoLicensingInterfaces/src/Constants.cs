using System;

namespace PelraRo.Licensing.Interfaces
{
    /// <summary>
    /// A collection of various licensing system constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Shared XML namespace for every data and service contract here; changing it breaks wire
        /// compatibility with existing clients.
        /// </summary>
        public const String SERVICE_NAMESPACE = "http://service-contracts.example";
    }
}
