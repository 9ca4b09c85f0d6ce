using System;
using ZalriRix.RefreshManager;
namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Holds the message keys and environment identifiers used for refresh notifications.
    /// </summary>
    static class NotifyManager
    {


        /// <summary>
        /// Data source and catalog key identifying the active database.
        /// </summary>
        static string _databaseid;


        #region Update methods
        /// <summary>
        /// Builds the key as data source, a backslash, then catalog; for example server "SQL01" and
        /// catalog "Jobs" give "SQL01\Jobs".
        /// </summary>
        private static void UpdateDatabaseId(string dataSource, string initialCatalog)
        {
            _databaseid = String.Format("{0}\\{1}", dataSource, initialCatalog);
        } // UpdateDatabaseId
        #endregion Update methods

        #region Fields
        /// <summary>
        /// Message type keys compared as exact strings, so their spelling must stay as written for
        /// messages to match.
        /// </summary>
        public const string _fullRefreshKey = "ALL";
        public const string _updateKey = "UPDATE";
        public const string _addKey = "ADD";
        public const string _deleteKey = "DELETE";
        public const string _pingKey = "PING";


        /// <summary>
        /// Machine\User string for current environment.
        /// </summary>
        static string _machineUser;
        #endregion Fields


        /// <summary>
        /// Computer\User string for current environment.
        /// </summary>
        public static string MachineUser
        {
            get
            {
                // Built once on first read and reused; an empty cached value is treated as not yet
                // built and rebuilt.
                if (string.IsNullOrEmpty(_machineUser))
                {
                    string machineName = Environment.MachineName;
                    string userName = Environment.UserName;
                    // For example machine "PC1" and user "jsmith" give "PC1\jsmith".
                    _machineUser = string.Format("{0}\\{1}", machineName, userName);
                }
                return (_machineUser);
            }
        }
    } // NotifyManager
} // ZalriRix.Refresh.RefreshManager
