/*
 * Links general-ledger accounts to a remote bank-feeds service, then reads account status,
 * downloads transactions and disconnects accounts through that service. Each instance builds an
 * ApiWrapper from shared endpoint, product and provider settings, and then reuses one lazily
 * created BankingSystemPrefs. Static helpers build the crud manager and app info objects that the
 * setup UI library needs for its wizard, re-authentication and signing-key refresh dialogs. The
 * service's bank account id is stored per account in the lgract table's bnk_id column. The setup
 * wizard writes it, disconnect clears it, and the other operations read it back and cache it in
 * bcAccount. Most public entry points catch and log all exceptions and return a default value:
 * false, empty or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using Sage.BankingCloud.Client;
using Sage.BankingCloud.Client.Defaults;
using Sage.BankingCloud.Client.Interfaces;
using Sage.BankingCloud.Client.Models;
using Sage.BankingCloud.Common.BusinessLogic;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.BankFeeds;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.SharedWithWebApi;
using ZalriRix.StringUtilities;
using CommonUI = Sage.BankingCloud.Common.UI;
using System.IO;

namespace ZalriRix.MasterBuilder.SageBankFeeds
{
    /// <summary>
    /// The <see cref="BankingCloudManager"/> class manages all requests to the Banking Cloud library.
    /// </summary>
    public class BankingCloudManager
    {
        #region Private Constants

        /// <summary>
        /// Product ids chosen by edition in ProductID and sent as the product header and in the
        /// crud manager's details.
        /// </summary>
        private const string US_PRODUCT_ID = "<US_PRODUCT_ID>";
        private const string CAN_PRODUCT_ID = "<CAN_PRODUCT_ID>";
        private const string PROVIDER_HDR = "<PROVIDER_HEADER>";

        /// <summary>
        /// Remote account status values compared case-insensitively in StartDownloadProcess.
        /// Pending and cancelled accounts skip the download, and authRequired forces
        /// re-authentication first.
        /// </summary>
        private const string BC_ACCOUNT_PENDING = "pending";
        private const string BC_ACCOUNT_CANCELLED = "cancelled";
        private const string BC_ACCOUNT_REQUIRE_AUTH = "authRequired";
        #endregion

        #region Protected Properties

        protected ApiWrapper Wrapper { get; set; }

        protected string AccountRecSelectedAcntGUID { get; set; }

        protected double TransPagingSize { get; set; }
        #endregion

        #region Private Properties

        /// <summary>
        /// Indexed by GetBankingCloudEnv together with API_BASE_ADDRESS, so both arrays must keep
        /// the same number of entries in matching order.
        /// </summary>
        private static readonly string[] TOKEN_SERVICE_ADDRESS = {
            "https://www.auth-provider.example/api/v1",
            "https://pp.auth-provider.example/api/v1",
            "https://qa.auth-provider.example/api/v1"
        };

        private static readonly string[] API_BASE_ADDRESS = {
            "https://www.feeds-provider.example/api/v1",
            "https://pp.feeds-provider.example/api/v1",
            "https://qa.feeds-provider.example/api/v1"
        };

        /// <summary>
        /// Backing field for BankingCloudSysPrefs, created on first read.
        /// </summary>
        private BankingSystemPrefs m_bankingSysPrefs;
        /// <summary>
        /// Cached service bank account id for this instance, filled on first use by the disconnect,
        /// status and download paths. Once it is non-null, later calls reuse it whatever glAccount
        /// they pass.
        /// </summary>
        private string bcAccount;

        #endregion

        #region Construction
        /// <summary>
        /// Constructor for standard connection
        /// </summary>
        public BankingCloudManager()
        {
            var logger = new DefaultLogger();
            // The wrapper reads BankingCloudSysPrefs here, which creates the prefs object before
            // any other member touches it.
            Wrapper = new ApiWrapper(logger, null, new AuthenticationHandler(logger), BankingCloudSysPrefs);

            Wrapper.SetBankingCloudAPIBaseAddress(APIBaseUrl);
            Wrapper.SetProductHeader(ProductID);
            Wrapper.SetProviderHeader(PROVIDER_HDR);
            Wrapper.SetTokenServiceAPIBaseAddress(TokenServiceUrl);
            Wrapper.SetPreviewAction(PreviewActionHandler);

            // Number of index positions asked for per page in DownloadTransactions.
            TransPagingSize = 100;

            bcAccount = null;
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Lazily creates the prefs on first get, so callers never see null unless null is assigned
        /// through the setter.
        /// </summary>
        internal BankingSystemPrefs BankingCloudSysPrefs
        {
            get
            {
                if (m_bankingSysPrefs == null)
                {
                    m_bankingSysPrefs = new BankingSystemPrefs();
                }

                return m_bankingSysPrefs;
            }
            set => m_bankingSysPrefs = value;
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// Both endpoint URLs are chosen by the same clamped environment index, so an out-of-range
        /// setting falls back to the first entry of each array.
        /// </summary>
        private static string APIBaseUrl => API_BASE_ADDRESS[GetBankingCloudEnv()];

        private static string TokenServiceUrl => TOKEN_SERVICE_ADDRESS[GetBankingCloudEnv()];

        private static string ProductSigningKey
        {
            get
            {
                var key = string.Empty;
                // Any edition other than United States or Canada leaves the key as an empty
                // string.
                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    key = "<US_PRODUCT_SIGNING_KEY>";
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    key = "<CAN_PRODUCT_SIGNING_KEY>";
                }

                return key;
            }
        }

        private static string ProductID
        {
            get
            {
                var prodId = string.Empty;
                // Same edition test as ProductSigningKey; other editions get an empty product id.
                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    prodId = US_PRODUCT_ID;
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    prodId = CAN_PRODUCT_ID;
                }

                return prodId;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Win32 call that returns the handle of the calling thread's active window, used as the
        /// owner for the wizard and download dialogs.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        /// <summary>
        /// ShowSetupBankAccount Triggers the Wizard
        /// </summary>
        public static bool ShowSetupBankAccount(string glAccount)
        {
            // Throws unless the calling assembly carries the same public key as this assembly; the
            // same check guards every other entry point that repeats it.
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }

            var isBankingCloud = false;
            try
            {
                // Any existing service id for this ledger account is passed into the wizard, so an
                // account that is already linked opens with its current link.
                var bankAccountId = RetrieveBankAccountFromGLAccount_Static(glAccount);
                // Uses fresh prefs rather than an instance's cached ones, because this method is
                // static.
                var bankingSysPrefs = new BankingSystemPrefs();

                var crudManager = CreateCrudManager(bankAccountId, ProductSigningKey, bankingSysPrefs);

                // The wizard runs modally and records its outcome in
                // crudManager.ProductBankCloudDetails, which the next lines read.
                CommonUI.SetupAccount.SetupAccount.ShowWizard(CreateAppInfo(bankingSysPrefs), crudManager);

                // Runs after the wizard whether or not a link was made. It always saves the admin
                // email and company id, but writes bnk_id only when an account id came back.
                UpdateBankCloudDetails(crudManager.ProductBankCloudDetails, glAccount, bankingSysPrefs);

                // The link counts as made only when the wizard left a non-empty BankAccountID; for
                // example, a cancelled wizard gives an empty id and the method returns false.
                isBankingCloud = !string.IsNullOrEmpty(crudManager.ProductBankCloudDetails.BankAccountID);

                if (isBankingCloud)
                {
                    var descMessageToUser = MessageStrings.MSG_BF_LinkedAccount + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                    descMessageToUser += MessageStrings.MSG_BF_GoToDisplayItemsToDownload;

                    MBMessageBox.mbMsgBox(descMessageToUser);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an unparsable account id in UpdateBankCloudDetails, is
                // logged and leaves the result false.
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }

            return isBankingCloud;
        }

        /// <summary>
        /// Removes the account from the remote service first and clears the local bnk_id only if
        /// that succeeded. It returns true only when both steps completed.
        /// </summary>
        public bool DisconnectBankAccount(string Sage100Account)
        {
            bool isDisconnected = false;
            Cursor tempCursor = Cursor.Current;
            // Shows the wait cursor for the whole operation; the finally block restores the saved
            // cursor even on failure.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                if (DisconnectBankAccountFromBankingCloud(Sage100Account))
                {
                    using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (var trans = conn.BeginTransaction())
                            {
                                // Writes an empty bnk_id for the row whose recnum matches the
                                // account, which unlinks it locally.
                                MiddleMan.IsUpdatedField(trans, "lgract", "bnk_id", string.Empty, Sage100Account, "recnum", false);

                                trans.Commit();

                                isDisconnected = true;
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            Log.Exception(ex, string.Empty, string.Empty);
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }
            finally
            {
                Cursor.Current = tempCursor;
            }

            return isDisconnected;
        }

        /// <summary>
        /// Returns the remote status string, or empty when the account is not linked or the lookup
        /// failed.
        /// </summary>
        public string GetBankAccountStatus(string glAccount)
        {
            string status = string.Empty;
            Cursor tempCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                status = GetBankAccountStatusFromBankingCloud(glAccount);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }
            finally
            {
                Cursor.Current = tempCursor;
            }

            return status;
        }

        /// <summary>
        /// Public entry point for a download; it delegates to StartDownloadProcess, which checks
        /// status, re-authenticates if needed and shows the download dialog. It returns null on an
        /// unhandled failure.
        /// </summary>
        public BankTransactions GetAllTransactions(string glAccount, string lastTransactionID)
        {
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }

            BankTransactions bankTrans = null;
            try
            {
                bankTrans = StartDownloadProcess(glAccount, lastTransactionID);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }

            return bankTrans;
        }

        /// <summary>
        /// Fetches every transaction after lastTransactionID in pages of TransPagingSize and merges
        /// them into one BankTransactions result.
        /// </summary>
        internal BankTransactions DownloadTransactions(string glAccount, string lastTransactionID)
        {
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }

            BankTransactions bankTrans = null;
            // Without a last id the download starts at index 1.
            var startIdx = 1.0;
            if (!string.IsNullOrWhiteSpace(lastTransactionID))
            {
                // A failed parse sets startIdx to 0, which the next test turns into 1. For
                // example, "250" gives startIdx 251 and endIdx 351, while "abc" or "0" gives 1 and
                // 101.
                Double.TryParse(lastTransactionID, out startIdx);
                if (startIdx < 1.0)
                {
                    startIdx = 1.0;
                }
                else
                {
                    startIdx += 1;
                }
            }
            var endIdx = startIdx + TransPagingSize;

            var bankAccountGUID = RetrieveBankAccountFromGLAccount(glAccount);

            bankTrans = Wrapper.GetTransactions(
                accessAccount: BankingCloudSysPrefs.AdminEmail,
                orgId: BankingCloudSysPrefs.OrganizationId,
                companyId: BankingCloudSysPrefs.CompanyId,
                bankAccountId: bankAccountGUID,
                queryString: BuildGetTransactionsPagingQuery(startIdx, endIdx)
            );

            // Keeps paging while the server reports fewer items than its total and gives a next
            // link. If the first page already covers the total, the single response is returned as
            // is.
            if (bankTrans.bankTransactionList.endIndex < bankTrans.bankTransactionList.total &&
                !string.IsNullOrEmpty(bankTrans.bankTransactionList.next))
            {
                var transList = new List<BankTransaction>();
                // Seeds the merged list with the first page before the loop overwrites bankTrans.
                transList.AddRange(bankTrans.bankTransactionList.transactions.ToList());
                do
                {
                    // get next paging 
                    startIdx = bankTrans.bankTransactionList.endIndex + 1;
                    // Each page starts after the previous page's reported endIndex. For example, a
                    // page ending at 100 of 250 leads to a request for 101 to 201.
                    endIdx = startIdx + TransPagingSize;
                    bankTrans = Wrapper.GetTransactions(
                   accessAccount: BankingCloudSysPrefs.AdminEmail,
                   orgId: BankingCloudSysPrefs.OrganizationId,
                   companyId: BankingCloudSysPrefs.CompanyId,
                   bankAccountId: bankAccountGUID,
                   queryString: BuildGetTransactionsPagingQuery(startIdx, endIdx)
                );
                    // add transactions
                    transList.AddRange(bankTrans.bankTransactionList.transactions.ToList());
                } while (bankTrans.bankTransactionList.endIndex < bankTrans.bankTransactionList.total &&
                    !string.IsNullOrEmpty(bankTrans.bankTransactionList.next));
                // copy all retrieved transactions
                bankTrans.bankTransactionList.transactions = transList.ToArray();
            }

            // After paging, the returned object carries the last page's index and total fields but
            // the full merged transaction array.
            return bankTrans;
        }

        /// <summary>
        /// Opens the library's signing-key refresh dialog using the given prefs' admin user and
        /// signing key. It returns the dialog's result, which StartDownloadProcess uses to decide
        /// whether to retry.
        /// </summary>
        internal static bool ManualKeyRefresh(BankingSystemPrefs bankingCloudSysPrefs)
        {
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }
            // No bank account or product signing key is supplied here; only the prefs-backed
            // details are used.
            var crudManager = CreateCrudManager(string.Empty, string.Empty, bankingCloudSysPrefs);

            return CommonUI.SetupAccount.SetupAccount.ManualSigningKeyRefresh(
                 CreateAppInfo(bankingCloudSysPrefs),
                 crudManager,
                 string.Format(MessageStrings.MSG_BF_AdvancedConfidentialMessage, string.Empty),
                 crudManager.ProductBankCloudDetails.AdminUserID,
                 crudManager.ProductBankCloudDetails.SigningKey
            );
        }

        #endregion

        #region Protected Methods

        private string BuildGetTransactionsPagingQuery(double startIndex, double endIndex)
        {
            // start building query
            var qry = "?startIndex=";
            var appendSep = "&endIndex=";
            // For startIndex 1 and endIndex 101 this yields "?startIndex=1&endIndex=101".
            qry = $"{qry}{startIndex}{appendSep}{endIndex}";

            return qry;
        }

        private static void PreviewActionHandler(ref ApiPreviewData data)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reads lgract.bnk_id for the row whose recnum equals glAccount. It returns empty if the
        /// read throws, and otherwise whatever GetField returns.
        /// </summary>
        public string RetrieveBankAccountFromGLAccount(string glAccount)
        {
            string glAcntGuid = string.Empty;
            try
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    glAcntGuid = MiddleMan.GetField(conn, "lgract", "bnk_id", glAccount, "recnum");
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }
            return glAcntGuid;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Static copy of RetrieveBankAccountFromGLAccount, needed because ShowSetupBankAccount has
        /// no instance.
        /// </summary>
        private static string RetrieveBankAccountFromGLAccount_Static(string Sage100Account)
        {
            string glAcntGuid = string.Empty;
            try
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    glAcntGuid = MiddleMan.GetField(conn, "lgract", "bnk_id", Sage100Account, "recnum");
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }
            return glAcntGuid;
        }

        /// <summary>
        /// Persists the wizard outcome: the admin and company settings go to prefs, and the linked
        /// account id goes to lgract.bnk_id.
        /// </summary>
        private static void UpdateBankCloudDetails(IBankCloudDetails auth, string glAccount, BankingSystemPrefs bankingCloudSysPrefs)
        {
            // Save 'Organization' details
            bankingCloudSysPrefs.AdminEmail = auth.AdminUserID;
            bankingCloudSysPrefs.CompanyId = auth.CompanyID;
            // The prefs are saved before the database update, so they persist even when no account
            // was linked or the update fails.
            bankingCloudSysPrefs.Save();

            // Save 'LinkedAccount' details to the Db 
            var bcGuid = string.IsNullOrEmpty(auth.BankAccountID) ? Guid.Empty : new Guid(auth.BankAccountID);
            if (!Equals(bcGuid, Guid.Empty))
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (var trans = conn.BeginTransaction())
                        {
                            // Stores the GUID in its standard hyphenated form against the ledger
                            // row.
                            MiddleMan.IsUpdatedField(trans, "lgract", "bnk_id", bcGuid.ToString(), glAccount, "recnum", false);

                            trans.Commit();

                            // output any messages and warnings if needed
                            if (trans.HasMessages())
                            {
                                using (var msg = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                {
                                    msg.Show(trans.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.ButtonsOK, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        Log.Exception(ex, string.Empty, string.Empty);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the host description the setup UI library needs: owner window, product name,
        /// region code, logger, help link, icon, and a callback for manual key refresh.
        /// </summary>
        private static CommonUI.DefaultAppInfo CreateAppInfo(BankingSystemPrefs bankingCloudSysPrefs)
        {
            var region = String.Empty;
            // Region is "USA" or "CAN" by edition; any other edition sends an empty region.
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                region = "USA";
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                region = "CAN";
            }

            return new CommonUI.DefaultAppInfo
            {
                AppWindow = GetActiveWindow(),
                ProductName = GateKeeper.FullProdName,
                SupportedRegion = region,
                Logger = new BankingCloudLogger(),
                LearnMoreURL = GetHelpURL(),
                DoManualKeyRefresh = () => ManualKeyRefresh(bankingCloudSysPrefs),
                AppIcon = Resources.ProductIcon
            };
        }

        /// <summary>
        /// Assembles the service credentials, license data and company info into a
        /// DefaultBankCloudCrudManager for the setup UI calls. The prefs object is shared with the
        /// returned details, so changes made through them land in the caller's prefs.
        /// </summary>
        private static DefaultBankCloudCrudManager CreateCrudManager(string bankAccountId,
            string productSigningKey, BankingSystemPrefs bankingCloudSysPrefs)
        {
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }
            long clientID = 0;
            string regName;
            string calAppID;
            ProductRegistration.GetRegistrationInfo(out regName, out calAppID);
            // The client id comes from the registration name; if that name is not numeric,
            // clientID stays 0.
            long.TryParse(regName, out clientID);

            if (Entitlement.IsDev())
            {
                // Development builds can override the client id and registration name from a text
                // file of KEY=value lines, where lines starting with "--" and blank lines are
                // skipped.
                string qaFileName = Path.Combine(PathHelper.CommonApplicationDataFolderSQL, "QA_BankFeeds.txt");
                if (File.Exists(qaFileName))
                {
                    using (StreamReader r = new StreamReader(qaFileName))
                    {
                        while (!r.EndOfStream)
                        {
                            var line = r.ReadLine();
                            if (!line.StartsWith("--") && line.Length > 0)
                            {
                                if (line.StartsWith("CLIENT_ID"))
                                {
                                    long.TryParse(line.Split('=')[1].Trim(), out clientID);
                                }
                                else if (line.StartsWith("REGISTRATION_NAME"))
                                {
                                    calAppID = line.Split('=')[1].Trim();
                                }
                            }
                        }

                    }
                }
                // If the file is missing or left either value unset, both are replaced with
                // built-in development values together.
                if (clientID == 0 || calAppID.Length == 0)
                {
                    clientID = 4000248805;
                    calAppID = "<DEV_REGISTRATION_NAME>";
                }

            }

            Dictionary<string, string> licenseInfo = new Dictionary<string, string>();
            licenseInfo.Add("ClientId", clientID.ToString());
            licenseInfo.Add("RegistrationName", calAppID);
            licenseInfo.Add("ProductId", "100");

            // Product, endpoints and signing key come from this class's statics, while company,
            // admin and org values come from the shared prefs.
            var auth = new RalviZoBankCloudDetails
            {
                ProductID = ProductID,
                ProviderHeader = PROVIDER_HDR,
                ProductSigningKey = productSigningKey,
                APIEndpoint = APIBaseUrl,
                APITokenServiceEndpoint = TokenServiceUrl,
                BankingCloudSysPrefs = bankingCloudSysPrefs,
                CompanyID = bankingCloudSysPrefs.CompanyId,
                AdminUserID = bankingCloudSysPrefs.AdminEmail,
                SigningKey = bankingCloudSysPrefs,
                BankAccountID = bankAccountId,
                ClientData = new Dictionary<string, string>(),
                LicenseData = licenseInfo
            };

            var compName = "null";
            var compZip = "null";
            var userID = "null";
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                var searchFields = "cmpnme,zipcde";
                // Reads the cmpnme and zipcde fields as one tab-separated string from the cmpany
                // table.
                var values = MiddleMan.GetField(conn, "cmpany", searchFields, "", "");

                // Both calls take field 1 of values, which is passed by ref, in order name then
                // zip, matching the order the fields were requested.
                compName = MBString.Str_Nxt_Str(1, ref values, "\t").Trim();
                compZip = MBString.Str_Nxt_Str(1, ref values, "\t").Trim();
            }

            var compInfo = new DefaultCompanyInfo
            {
                CompanyName = compName,
                StdIndustryCode = "null",
                ZipCode = compZip,
                VatNumber = "null",
                UserID = userID
            };

            // The admin email is pre-filled for the library only when one is already stored.
            if (!string.IsNullOrEmpty(auth.AdminUserID))
            {
                auth.ClientData.Add("PREPOP_ADMIN_EMAIL", auth.AdminUserID);
            }

            return new DefaultBankCloudCrudManager(auth, compInfo);
        }

        /// <summary>
        /// Deletes the linked account on the remote service and returns true only if the get and
        /// delete calls both complete without throwing.
        /// </summary>
        private bool DisconnectBankAccountFromBankingCloud(string glAccount)
        {
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }

            var isDisconnected = false;
            try
            {
                // Only a null cache triggers the lookup; a cached empty string is reused here.
                if (bcAccount == null)
                {
                    bcAccount = RetrieveBankAccountFromGLAccount(glAccount);
                }

                var bankAccount = Wrapper.GetBankAccount(
                                          accessAccount: BankingCloudSysPrefs.AdminEmail,
                                          orgId: BankingCloudSysPrefs.OrganizationId,
                                          companyId: BankingCloudSysPrefs.CompanyId,
                                          bankAccountId: bcAccount,
                                          queryString: string.Empty);
                // Accounts that are not from an indirect bank get a message before removal. The
                // deletion goes ahead either way.
                var indirectBank = BankInfo.IsIndirectBank(bankAccount.dataProvider);
                if (!indirectBank)
                {
                    var descMessageToUser = MessageStrings.MSG_BF_ContactBeforeDisconnect;
                    MBMessageBox.mbMsgBox(descMessageToUser);
                }
                Wrapper.DeleteBankAccount(
                          accessAccount: BankingCloudSysPrefs.AdminEmail,
                          orgId: BankingCloudSysPrefs.OrganizationId,
                          companyId: BankingCloudSysPrefs.CompanyId,
                          bankAccountId: bcAccount);
                isDisconnected = true;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }

            return isDisconnected;
        }

        /// <summary>
        /// Looks up the linked account and returns its status field; empty means not linked or
        /// failed.
        /// </summary>
        private string GetBankAccountStatusFromBankingCloud(string glAccount)
        {
            var status = string.Empty;
            try
            {
                // Unlike the other paths, an empty cached id is re-read here, and an id that is
                // still empty returns at once without a remote call.
                if (string.IsNullOrEmpty(bcAccount))
                {
                    bcAccount = RetrieveBankAccountFromGLAccount(glAccount);
                    if (string.IsNullOrEmpty(bcAccount))
                    {
                        return string.Empty; // do not call BC if GUID is empty
                    }
                }

                var bankAccount = Wrapper.GetBankAccount(
                                          accessAccount: BankingCloudSysPrefs.AdminEmail,
                                          orgId: BankingCloudSysPrefs.OrganizationId,
                                          companyId: BankingCloudSysPrefs.CompanyId,
                                          bankAccountId: bcAccount,
                                          queryString: string.Empty);

                status = bankAccount.status;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Diagnostic.Log.LogException(ex);
            }

            return status;
        }

        /// <summary>
        /// Checks the account's remote status, re-authenticates if required, then opens the
        /// download dialog with this manager and returns the transactions it produced.
        /// </summary>
        private BankTransactions StartDownloadProcess(string glAccount, string lastTransactionID)
        {
            if (!Assembly.GetExecutingAssembly().GetName().GetPublicKey().SequenceEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey()))
            {
                throw new InvalidOperationException("Examplesoft Internal Use Only");
            }

            BankTransactions bankTrans = null;
            Cursor tempCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // A null cache is filled from the database before the status request.
                if (bcAccount == null)
                {
                    bcAccount = RetrieveBankAccountFromGLAccount(glAccount);
                }

                var bankAccount = Wrapper.GetBankAccount(
                                          accessAccount: BankingCloudSysPrefs.AdminEmail,
                                          orgId: BankingCloudSysPrefs.OrganizationId,
                                          companyId: BankingCloudSysPrefs.CompanyId,
                                          bankAccountId: bcAccount,
                                          queryString: string.Empty);

                // The cursor is reset before any re-authentication or download dialog opens, so
                // those dialogs are not shown under the wait cursor.
                Cursor.Current = tempCursor;
                var isExecutable = true;

                if ((string.Equals(BC_ACCOUNT_PENDING, bankAccount.status, StringComparison.OrdinalIgnoreCase) ||
                     string.Equals(BC_ACCOUNT_CANCELLED, bankAccount.status, StringComparison.OrdinalIgnoreCase)))
                {
                    isExecutable = false;
                    // Pending or cancelled accounts return an empty BankTransactions rather than
                    // null, and no dialog is shown.
                    bankTrans = new BankTransactions();
                }
                else if (bankAccount.authAlwaysRequired || string.Equals(BC_ACCOUNT_REQUIRE_AUTH, bankAccount.status, StringComparison.OrdinalIgnoreCase))
                {
                    var appInfo = CreateAppInfo(BankingCloudSysPrefs);
                    var crudManager = CreateCrudManager(bcAccount, string.Empty, BankingCloudSysPrefs);

                    // The download continues only if the library's re-authentication reports
                    // success.
                    isExecutable = CommonUI.SetupAccount.SetupAccount.IndirectReAuth(appInfo, crudManager, true);
                }

                if (isExecutable)
                {
                    // ReSharper disable once InconsistentNaming
                    using (var DownloadBankFeedsTransactions = new DownloadBankFeedsTransactions())
                    {
                        // The dialog receives this manager and the account details; its BankTrans
                        // property is read only after the modal dialog closes.
                        DownloadBankFeedsTransactions.SetAccount(this, glAccount, lastTransactionID);
                        DownloadBankFeedsTransactions.ShowDialog(NativeWindow.FromHandle(GetActiveWindow()));
                        bankTrans = DownloadBankFeedsTransactions.BankTrans;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                // When the inner exception matches an HTTP 401 check, a successful manual key
                // refresh restarts the whole process recursively. If the refresh returns false,
                // the result stays as it was.
                if ((ex.InnerException != null) &&
                    (ex.InnerException.CheckWebException(HttpStatusCode.Unauthorized)))
                {
                    if (ManualKeyRefresh(BankingCloudSysPrefs))
                    {
                        bankTrans = StartDownloadProcess(glAccount, lastTransactionID);
                    }
                }
                else
                {
                    Diagnostic.Log.LogException(ex);
                }
            }
            finally
            {
                Cursor.Current = tempCursor;
            }

            return bankTrans;
        }

        /// <summary>
        /// Returns GlobalConstants.BankingCloudEnv when it is a valid index into the address arrays
        /// and 0 otherwise. For example, -1 or 3 both give 0.
        /// </summary>
        private static int GetBankingCloudEnv()
        {
            var env = GlobalConstants.BankingCloudEnv;
            if ((env < 0) || (env >= API_BASE_ADDRESS.Length))
            {
                env = 0;
            }
            return env;
        }

        /// <summary>
        /// Resolves the help link for the auth-token pop-up topic; the help manager is disposed
        /// once the URL is returned.
        /// </summary>
        private static string GetHelpURL()
        {
            using (var helpManager = new ZalriRix.HelpViewer.HelpManager(null, GateKeeper.GetProductEdition()))
            {
                return helpManager.GetURL((int)HelpViewer.HelpTopic.BankFeedAuthTokenPopUpWindow);
            }
        }

        #endregion

        #region RalviZo Bank Cloud Details
        /// <summary>
        /// Details object that sends OrgID reads and writes to the shared prefs.
        /// BankingCloudSysPrefs must be assigned before OrgID is used, which CreateCrudManager does
        /// in its initializer.
        /// </summary>
        protected class RalviZoBankCloudDetails : DefaultBankCloudDetails
        {
            public override string OrgID
            {
                get => BankingCloudSysPrefs.OrganizationId;

                set
                {
                    BankingCloudSysPrefs.OrganizationId = value;
                    // Saves at once, so an org id set by the library persists without a separate
                    // save call.
                    BankingCloudSysPrefs.Save();
                }
            }

            internal BankingSystemPrefs BankingCloudSysPrefs { get; set; }
        }
        #endregion
    }
}
