using System;
using System.Net;

namespace Bratalin.Calvitro.Cloud.Website
{
    /// <summary>
    /// The enrollment calls to the e-file server (its address as the SkyClient's
    /// CalvitroServerAddress). The page name is this client's choice; the server's own pages are
    /// not in the sources.
    /// </summary>
    public static class EnrollmentWebService
    {
        public static string ServerUrl { get; set; } = "";

        /// <summary>
        /// Throws when the username is taken or can't be checked.
        /// </summary>
        public static void VerifyUsername(string username)
        {
            if (string.IsNullOrEmpty(ServerUrl)) throw new Exception("No enrollment server is set, so the username can't be checked.");
            using (WebClient wc = new WebClient())
            {
                wc.Headers["username"] = username;
                if (wc.DownloadString(ServerUrl.TrimEnd('/') + "/public/api/isusernameavailable.aspx") != "1")
                    throw new Exception("The username '" + username + "' is already taken.");
            }
        }
    }
}
