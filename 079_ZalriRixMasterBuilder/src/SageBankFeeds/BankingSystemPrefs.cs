using System;
using System.Linq;
using Sage.BankingCloud.Client.Interfaces;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.SageBankFeeds
{
    /// <summary>
    /// This class provides storage services for the Banking Cloud client library.
    /// </summary>
    class BankingSystemPrefs : IKeyStorage
    {
        // Constants for identifying registry keys
        private const string ORGANIZATION_KEY = "BankingCloudOrganizationId";
        private const string COMPANY_KEY = "BankingCloudCompanyId";
        private const string ADMIN_EMAIL_KEY = "BankingCloudAdminEmail";
        private const string ACCESS_SIGNING_KEY = "BankingCloudAccessProviderKey";

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BankingSystemPrefs()
            : base()
        {
            // Construction reads stored settings straight away and may open a database connection,
            // so creating an instance is not free of I/O.
            Initialize();
        }

        #endregion

        #region Public members

        /// <summary>
        /// Saves the organization, admin email and company values.
        /// </summary>
        public void Save()
        {
            // Store the organization & admin email
            try
            {
                // A failure here is logged and reported, but the company is still saved. The two
                // stores are independent, so one can succeed while the other fails.
                BankingCloudSettings.SaveBankingCloudSettingsWithoutKey(OrganizationId, AdminEmail);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                Diagnostic.Log.LogException(ex, true);
            }

            // Store the company
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    // The update uses its own transaction.
                    using (Transaction trans = conn.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedField(trans, "cmpany", "bnkcld", CompanyId, "", "", false);
                        // The commit comes before any messages are shown, so the message box opens
                        // only after the company change is in place.
                        trans.Commit();

                        // Display any messages that may have occurred.
                        if (trans.HasMessages())
                        {
                            using (ScrollableMessage msgBox = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                msgBox.Show(trans.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
                            }
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    // Only SQL exceptions are caught here. Any other exception from the connection
                    // or update reaches the caller.
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Load the preferences from the persistent storage.
        /// </summary>
        private void Initialize()
        {
            // Get the organization & admin email
            BankingCloudSettings settings = BankingCloudSettings.GetBankingCloudSettings();

            this.OrganizationId = settings.OrganizationId;
            this.AdminEmail = settings.AdminEmail;

            // Loading the company requires a database read.
            if(this.OrganizationId.Length > 0)
            {
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    CompanyId = MiddleMan.GetField(conn, "cmpany", "bnkcld", "", "");
                }
            }
            else
            {
                CompanyId = String.Empty;
            }

        }

        #endregion

        #region Public properties

        /// <summary>
        /// The organization for this instance.
        /// </summary>
        public string OrganizationId
        {
            get;
            set;
        }

        /// <summary>
        /// The company for this instance
        /// </summary>
        public string CompanyId
        {
            get;
            set;
        }

        /// <summary>
        /// The admin email for this instance
        /// </summary>
        public string AdminEmail
        {
            get;
            set;
        }

        /// <summary>
        /// The encrypted access key.
        /// </summary>
        protected string AccessKey
        {
            // Settings are read again on every access rather than cached in Initialize, so a key
            // saved by WriteKey after construction is seen here.
            get
            {
                // Get the access key from the settings
                BankingCloudSettings settings = BankingCloudSettings.GetBankingCloudSettings();

                return settings.AccessKey;
            }
        }

        #endregion

        #region IStorageMethods

        /// <summary>
        /// Read the encrypted Banking Cloud signing key and decrypt it.
        /// </summary>
        /// <returns>Plaintext Signing key</returns>
        public string ReadKey()
        {
            string plaintext = String.Empty;
            string key = string.Empty;
            try
            {
                key = AccessKey;
            }
            catch (Exception ex)
            {
                // A read failure is only logged, and decryption still runs with the empty key.
                Log.Exception(ex, "", "");
            }
            bool bExceptionOccurred = false;
            plaintext = MBString.DecryptValue(key, "Error decrypting Banking Cloud signing key:\n{0}", out bExceptionOccurred);
            if (bExceptionOccurred)
            {
                // A decryption failure gives the caller an empty string instead of an exception.
                return String.Empty;
            }

            return plaintext;
        }

        /// <summary>
        /// Encrypt and store the Banking Cloud signing key.
        /// </summary>
        /// <param name="accessKey">Plaintext signing key to store</param>
        public void WriteKey(string accessKey)
        {
            // Encrypt the key.
            bool bExceptionOccurred = false;
            string encryptedKey = MBString.EncryptValue(accessKey, "Error encrypting Banking Cloud signing key:\n{0}", out bExceptionOccurred);
            if (bExceptionOccurred)
            {
                // If encryption fails, nothing is stored and the previously saved key stays in
                // place.
                return;
            }

            // Store the encrypted access key.
            try
            {
                BankingCloudSettings.SaveBankingCloudAccessKey(encryptedKey);
            }
            catch (Exception ex)
            {
                // Storage failures are logged and reported but not rethrown, so the caller cannot
                // tell that the write failed.
                Log.Exception(ex, "", "");
                Diagnostic.Log.LogException(ex, true);
            }
        }
        #endregion
    }
}
