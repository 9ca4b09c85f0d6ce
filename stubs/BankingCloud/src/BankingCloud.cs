// Stand-in for the bank feeds client library (the banking cloud service's client and its setup
// wizard). The service cannot be reached from here, so every call to it fails the way an
// unreachable service does: a WebException (ConnectFailure) inside the library's exception.
// The setup wizard says that the service is not available and links no account; the signing
// key refresh and re-authorisation report that they did not succeed. The settings and data
// objects the program fills in and reads are plain holders.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Sage.BankingCloud.Client.Interfaces;
using Sage.BankingCloud.Client.Models;

namespace Sage.BankingCloud.Client.Interfaces
{
    public interface ILogger
    {
        void Info(string message);
        void Debug(string message);
        void Warning(string message);
        void Error(string message);
    }

    /// <summary>Where the access key of the organisation is kept.</summary>
    public interface IKeyStorage
    {
        string ReadKey();
        void WriteKey(string accessKey);
    }

    /// <summary>What identifies the product, the organisation and the linked bank account.</summary>
    public interface IBankCloudDetails
    {
        string OrgID { get; set; }
        string ProductID { get; set; }
        string ProviderHeader { get; set; }
        string ProductSigningKey { get; set; }
        string APIEndpoint { get; set; }
        string APITokenServiceEndpoint { get; set; }
        string CompanyID { get; set; }
        string AdminUserID { get; set; }
        IKeyStorage SigningKey { get; set; }
        string BankAccountID { get; set; }
        Dictionary<string, string> ClientData { get; set; }
        Dictionary<string, string> LicenseData { get; set; }
    }
}

namespace Sage.BankingCloud.Client.Models
{
    public class Payee
    {
        public string payeeId { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string postalCode { get; set; }
    }

    public class BankTransaction
    {
        public int transactionId { get; set; }
        public string transactionHash { get; set; }
        public string transactionStatus { get; set; }
        public string transactionType { get; set; }
        public decimal transactionAmount { get; set; }
        public string checkNum { get; set; }
        public string referenceNumber { get; set; }
        public string name { get; set; }
        public string extendedName { get; set; }
        public Payee payee { get; set; }
        public DateTime? datePosted { get; set; }
    }

    /// <summary>One page of transactions: items startIndex to endIndex of total; next links the following page.</summary>
    public class BankTransactionList
    {
        public double startIndex { get; set; }
        public double endIndex { get; set; }
        public double total { get; set; }
        public string next { get; set; }
        public BankTransaction[] transactions { get; set; } = new BankTransaction[0];
    }

    public class BankAccount
    {
        public string bankAccountId { get; set; }
        public string status { get; set; }
        public string dataProvider { get; set; }
        public bool authAlwaysRequired { get; set; }
    }

    public class BankTransactions
    {
        public BankAccount bankAccount { get; set; }
        public BankTransactionList bankTransactionList { get; set; }
    }

    /// <summary>A request as the client is about to send it, for a preview hook.</summary>
    public class ApiPreviewData
    {
        public string Method { get; set; }
        public string Uri { get; set; }
        public string Body { get; set; }
    }
}

namespace Sage.BankingCloud.Client
{
    public delegate void PreviewAction(ref ApiPreviewData data);

    public class AuthenticationHandler
    {
        public AuthenticationHandler(ILogger logger)
        {
            Logger = logger;
        }

        public ILogger Logger { get; }
    }

    /// <summary>The service calls. The service is not reachable here: each call fails.</summary>
    public class ApiWrapper
    {
        private readonly ILogger logger;
        private string apiBaseAddress = string.Empty;
        private PreviewAction previewAction;

        public ApiWrapper(ILogger logger, object messageHandler, AuthenticationHandler authentication, IKeyStorage keyStorage)
        {
            this.logger = logger;
            Authentication = authentication;
            KeyStorage = keyStorage;
        }

        public AuthenticationHandler Authentication { get; }
        public IKeyStorage KeyStorage { get; }
        public string ProductHeader { get; private set; }
        public string ProviderHeader { get; private set; }
        public string TokenServiceAddress { get; private set; }

        public void SetBankingCloudAPIBaseAddress(string address) { apiBaseAddress = address ?? string.Empty; }
        public void SetProductHeader(string header) { ProductHeader = header; }
        public void SetProviderHeader(string header) { ProviderHeader = header; }
        public void SetTokenServiceAPIBaseAddress(string address) { TokenServiceAddress = address; }
        public void SetPreviewAction(PreviewAction action) { previewAction = action; }

        public BankAccount GetBankAccount(string accessAccount, string orgId, string companyId, string bankAccountId, string queryString)
        {
            Send("GET", "/organisations/" + orgId + "/companies/" + companyId + "/bankAccounts/" + bankAccountId + queryString);
            return null;
        }

        public BankTransactions GetTransactions(string accessAccount, string orgId, string companyId, string bankAccountId, string queryString)
        {
            Send("GET", "/organisations/" + orgId + "/companies/" + companyId + "/bankAccounts/" + bankAccountId + "/transactions" + queryString);
            return null;
        }

        public void DeleteBankAccount(string accessAccount, string orgId, string companyId, string bankAccountId)
        {
            Send("DELETE", "/organisations/" + orgId + "/companies/" + companyId + "/bankAccounts/" + bankAccountId);
        }

        private void Send(string method, string path)
        {
            ApiPreviewData data = new ApiPreviewData { Method = method, Uri = apiBaseAddress + path };
            previewAction?.Invoke(ref data);
            WebException unreachable = new WebException("The banking cloud service cannot be reached: " + data.Uri, WebExceptionStatus.ConnectFailure);
            logger?.Error(unreachable.Message);
            throw new InvalidOperationException("The banking cloud request failed.", unreachable);
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>True when the exception is a web exception whose response has the given HTTP status.</summary>
        public static bool CheckWebException(this Exception ex, HttpStatusCode statusCode)
        {
            WebException webException = ex as WebException;
            HttpWebResponse response = webException?.Response as HttpWebResponse;
            return response != null && response.StatusCode == statusCode;
        }
    }
}

namespace Sage.BankingCloud.Client.Defaults
{
    public class DefaultLogger : ILogger
    {
        public void Info(string message) { Trace.TraceInformation(message); }
        public void Debug(string message) { System.Diagnostics.Debug.WriteLine(message); }
        public void Warning(string message) { Trace.TraceWarning(message); }
        public void Error(string message) { Trace.TraceError(message); }
    }

    public class DefaultBankCloudDetails : IBankCloudDetails
    {
        public virtual string OrgID { get; set; }
        public string ProductID { get; set; }
        public string ProviderHeader { get; set; }
        public string ProductSigningKey { get; set; }
        public string APIEndpoint { get; set; }
        public string APITokenServiceEndpoint { get; set; }
        public string CompanyID { get; set; }
        public string AdminUserID { get; set; }
        public IKeyStorage SigningKey { get; set; }
        public string BankAccountID { get; set; }
        public Dictionary<string, string> ClientData { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> LicenseData { get; set; } = new Dictionary<string, string>();
    }

    public class DefaultCompanyInfo
    {
        public string CompanyName { get; set; }
        public string StdIndustryCode { get; set; }
        public string ZipCode { get; set; }
        public string VatNumber { get; set; }
        public string UserID { get; set; }
    }

    /// <summary>The details and company the setup wizard works on; the wizard writes its results into the details.</summary>
    public class DefaultBankCloudCrudManager
    {
        public DefaultBankCloudCrudManager(IBankCloudDetails details, DefaultCompanyInfo companyInfo)
        {
            ProductBankCloudDetails = details;
            CompanyInfo = companyInfo;
        }

        public IBankCloudDetails ProductBankCloudDetails { get; }
        public DefaultCompanyInfo CompanyInfo { get; }
    }
}

namespace Sage.BankingCloud.Common.BusinessLogic
{
    public static class BankInfo
    {
        /// <summary>
        /// True when the account's data comes through an aggregator rather than straight from the
        /// bank; a bank's own feed names no provider.
        /// </summary>
        public static bool IsIndirectBank(string dataProvider)
        {
            return !string.IsNullOrWhiteSpace(dataProvider);
        }
    }
}

namespace Sage.BankingCloud.Common.UI
{
    public class DefaultAppInfo
    {
        public IntPtr AppWindow { get; set; }
        public string ProductName { get; set; }
        public string SupportedRegion { get; set; }
        public ILogger Logger { get; set; }
        public string LearnMoreURL { get; set; }
        public Func<bool> DoManualKeyRefresh { get; set; }
        public Icon AppIcon { get; set; }
    }
}

namespace Sage.BankingCloud.Common.UI.SetupAccount
{
    using Sage.BankingCloud.Client.Defaults;

    /// <summary>The account setup screens. Without the service they can only say so.</summary>
    public static class SetupAccount
    {
        private const string NotAvailable = "The bank feeds service is not available, so no bank account can be linked now.";

        public static void ShowWizard(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager)
        {
            Tell(appInfo, NotAvailable);
        }

        public static bool ManualSigningKeyRefresh(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager, string message, string adminUserId, IKeyStorage signingKey)
        {
            Tell(appInfo, NotAvailable);
            return false;
        }

        public static bool IndirectReAuth(DefaultAppInfo appInfo, DefaultBankCloudCrudManager crudManager, bool showMessages)
        {
            if (showMessages)
            {
                Tell(appInfo, NotAvailable);
            }
            return false;
        }

        private static void Tell(DefaultAppInfo appInfo, string text)
        {
            appInfo?.Logger?.Warning(text);
            MessageBox.Show(text, appInfo?.ProductName ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
