/*
 * Pairs a client request context with the requested licenses and caches their combined bracketed
 * text form the first time ToString is called.
 */
using System.Collections.Generic;
using PelraRo.Licensing.Interfaces;
using Sage.ExtensionMethods;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// Parameters for the AppendProfileDataEx method
    /// </summary>
    internal sealed class AppendProfileDataArgs
    {
        /// <summary>
        /// Filled by the first ToString call; later changes to either property do not alter the
        /// cached text.
        /// </summary>
        private string _stringRepresentation;

        public ClientRequestContext ClientRequestContext { get; set; }

        public List<License> RequestedLicenses { get; set; }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                // Produces "[context:licenses]".
                _stringRepresentation = string.Format("[{0}:{1}]", ClientRequestContext, RequestedLicenses.AsStringRepresentation());
            }

            return _stringRepresentation;
        }
    }
}
