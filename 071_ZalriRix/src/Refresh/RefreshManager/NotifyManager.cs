/*
 * Holds public key constants and two static identity strings: a database id and a machine-and-user
 * name that is built when first read.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;

namespace ZalriRix.Refresh.RefreshManager
{
    static class NotifyManager
    {
        #region fields

        public const string _fullRefreshKey = "ALL";
        public const string _updateKey = "UPDATE";
        public const string _addKey ="ADD";
        public const string _deleteKey ="DELETE";
        public const string _pingKey = "PING";

        static string _databaseid;
        static string _machineUser;
        /// <summary>
        /// Joins the data source and the catalog with a backslash; for example, "SRV\SQL" and
        /// "Books" give "SRV\SQL\Books".
        /// </summary>
        static void UpdateDatabaseId(string dataSource, string initialCatalog)
        {
            string temp = string.Format("{0}\\{1}", dataSource, initialCatalog);
            _databaseid = temp;
        }
        #endregion

        #region properties
        public static string MachineUser
        {
            get
            {
                if (String.IsNullOrEmpty(_machineUser))
                {
                    string temp1 = System.Environment.MachineName;
                    string temp2 = System.Environment.UserName;
                    _machineUser = string.Format("{0}\\{1}", temp1, temp2);
                }
                return _machineUser;
            }
        }
        #endregion
    }
}
