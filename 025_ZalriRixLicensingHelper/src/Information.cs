using System.Linq;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.LicensingHelper
{
    /// <summary>
    /// Information methods to access RegistrationName and ClientId (SageID)
    /// </summary>
    public static class Information
    {
        /// <summary>
        /// One lock guards both caches, because each lookup fills ClientId_cache and
        /// RegistrationName_cache together from a single GetRegistrationInfo call.
        /// </summary>
        private static readonly object Synchronizer = new object();
        private static string RegistrationName_cache = string.Empty;
        private static string ClientId_cache = string.Empty;

        /// <summary>
        /// Get the registration name
        /// </summary>
        public static string RegistrationName()
        {
            lock (Synchronizer)
            {
                //Go get the Registration Name from the license server
                if (string.IsNullOrEmpty(RegistrationName_cache))
                {
                    string clientId;
                    string registrationName;
                    // GetRegistrationInfo returns true only when both the client ID and the name
                    // are non-empty, so a failed or partial lookup leaves the cache empty and the
                    // server is asked again on the next call.
                    if (ProductRegistration.GetRegistrationInfo(out clientId, out registrationName))
                    {
                        ClientId_cache = clientId;
                        RegistrationName_cache = registrationName;
                    }
                }

                // Returns an empty string when the lookup fails; unlike ClientId, this path logs
                // no warning.
                return RegistrationName_cache;
            }
        }

        /// <summary>
        /// Get the client ID.  For SBD this is the SageID number.
        /// GetRegistrationInfo is an expensive call, so call it once and store the needed data
        /// </summary>
        public static string ClientId
        {
            get
            {
                lock (Synchronizer)
                {
                    //Go get the Client ID from the license server, aka SageID
                    if (string.IsNullOrEmpty(ClientId_cache))
                    {
                        string clientId;
                        string registrationName;
                        // Filling both caches here means a later RegistrationName call does not
                        // need another server round trip.
                        if (ProductRegistration.GetRegistrationInfo(out clientId, out registrationName))
                        {
                            ClientId_cache = clientId;
                            RegistrationName_cache = registrationName;
                        }
                        else
                        {
                            Diagnostics.Log.Warning("Unable to get Customer Registration Information", "", "");
                            // Nothing is cached on failure, so every later read retries the
                            // expensive call and logs the warning again.
                            return string.Empty;
                        }
                    }

                    return ClientId_cache;
                }
            }
        }

        /// <summary>
        /// return the ProductLine
        /// </summary>
        /// <remarks>This should not be used and will be removed.  SBD no longer has concept of product families
        ///          and currently only RalviZo is using this product record.</remarks>
        public static string ProductLine()
        {
            return "RalviZo";
        }
    }
}
