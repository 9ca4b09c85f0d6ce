using System.IO;

namespace ZalriRix.PathUtilities
{
    public partial class PathHelper
    {
        /// <summary>
        /// The installation's Twilio e-mail settings, in the common data folder on the server.
        /// </summary>
        public static string GetTwilioSettingsFile()
        {
            return Path.Combine(CommonDataDirectoryOnServer, "TwilioSettings.xml");
        }
    }
}
