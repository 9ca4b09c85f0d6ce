using System.IO;

namespace ZalriRix.PathUtilities
{
    public partial class PathHelper
    {
        /// <summary>
        /// Logs of the programs that run on the server sit beside the data: [root]\Logs.
        /// </summary>
        public static string LogDirectoryRoot
        {
            get { return ZalriRix.SharedWithWebApi.PathHelper_Methods.LogDirectoryRoot; }
        }

        /// <summary>
        /// The folder the server programs (administration, nightly backup) write their logs to; the web
        /// API's own logs go in its w3wp folder below it.
        /// </summary>
        public static string LogFileDirectory
        {
            get { return LogDirectoryRoot; }
        }

        /// <summary>
        /// Marker files that switch logging levels.
        /// </summary>
        public static string LogSettingsDirectory
        {
            get { return ZalriRix.SharedWithWebApi.PathHelper_Methods.LogSettingsDirectory; }
        }

        /// <summary>
        /// Company backups kept on the server: [root]\Backups (nightly backups go in its Nightly folder).
        /// </summary>
        public static string BackupsDirectoryOnServer
        {
            get { return Path.Combine(DataDirectoryRootOnServer, "Backups"); }
        }
    }
}
