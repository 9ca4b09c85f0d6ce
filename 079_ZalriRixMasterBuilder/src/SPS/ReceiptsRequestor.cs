/*
 * Builds request objects from the stored merchant ID and key plus data from the call, sends each
 * one through a new Communicator created for the given login name, and returns the response.
 * Validation, payment, credit and void responses first go through ResponseErrorHandler, which
 * turns failure statuses into exceptions, so a returned value means that check found nothing to
 * throw. The settlement-status query skips that step and returns the raw response. Payment and
 * credit requests take their transaction ID from the same Communicator that then sends them. Each
 * private builder reads the credentials again when it is called.
 */
using System.Collections.Generic;

using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;

using NorveTor.SpsWrapper;
using NorveTor.SpsWrapper.AccountQuery;
using NorveTor.SpsWrapper.Payment;
using NorveTor.SpsWrapper.Credit;
using NorveTor.SpsWrapper.TransactionStatusQuery;
using NorveTor.SpsWrapper.Void;

namespace ZalriRix.MasterBuilder.SPS
{
    public class ReceiptsRequestor
    {
        /// <summary>
        /// ResponseErrorHandler adds CreditCard and VirtualCheck to the caller's list according to
        /// the service flags in the account query response.
        /// </summary>
        public enum MerchantServices
        {
            Unknown,
            CreditCard,
            VirtualCheck
        }

        #region Properties

        /// <summary>
        /// These are copied into every request object built below, so changing them after
        /// construction changes the credentials that later calls send.
        /// </summary>
        public string MerchantID { get; set; }
        public string MerchantKey { get; set; }
        /// <summary>
        /// Starts false and is set from the error handler's result by ValidateMerchantCredentials.
        /// </summary>
        private bool IsValidMerchant { get; set; }

        #endregion Properties

        #region Constructors

        public ReceiptsRequestor(string merchantID, string merchantKey)
        {
            MerchantID = merchantID;
            MerchantKey = merchantKey;
            IsValidMerchant = false;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// If the status is a failure, ProcessForError throws before any service is added, so the
        /// exception reaches the caller and IsValidMerchant keeps its earlier value.
        /// </summary>
        public void ValidateMerchantCredentials(string loginName, out List<MerchantServices> merchantServices)
        {
            // A fresh list is needed because the error handler appends to it by ref. An account
            // with both services ends up with two entries, CreditCard and then VirtualCheck.
            merchantServices = new List<MerchantServices>();

            //get the account query request
            AccountQueryObject accountQueryRequestor = CreateAccountQueryRequestor();

            //retrieve the response
            Communicator spsCommunicator = new Communicator(loginName);
            AccountQueryResponseObject accountQueryResponse = spsCommunicator.GetAccountQueryResponse(accountQueryRequestor);

            bool blnValidMerchant = false;
            ResponseErrorHandler spsErrorHandler = new ResponseErrorHandler();
            spsErrorHandler.ProcessForError(accountQueryResponse, out blnValidMerchant, ref merchantServices);
            IsValidMerchant = blnValidMerchant;
        }

        /// <summary>
        /// Gets the transaction ID from the same Communicator instance that later sends the
        /// request, and only then builds the payment from the billing fields.
        /// </summary>
        public PaymentResponseObject GetElectronicPaymentResponse(string loginName,
                                                                    decimal amount,
                                                                    bool includeVaultStorage,
                                                                    string vaultGUID,
                                                                    string firstName,
                                                                    string middleInitial,
                                                                    string lastName,
                                                                    string addressLine1,
                                                                    string addressLine2,
                                                                    string city,
                                                                    string state,
                                                                    string zipCode,
                                                                    string country,
                                                                    string emailAddress)
        {
            //retrieve the response
            Communicator spsCommunicator = new Communicator(loginName);

            //create a payment request
            PaymentObject paymentRequest = CreatePaymentObject(spsCommunicator.GetTransactionID(),
                                                                    amount,
                                                                    includeVaultStorage,
                                                                    vaultGUID,
                                                                    firstName,
                                                                    middleInitial,
                                                                    lastName,
                                                                    addressLine1,
                                                                    addressLine2,
                                                                    city,
                                                                    state,
                                                                    zipCode,
                                                                    country,
                                                                    emailAddress);

            //get the response for the requested electronic payment request
            PaymentResponseObject paymentResponse = spsCommunicator.GetPaymentResponse(paymentRequest);

            ResponseErrorHandler spsErrorHandler = new ResponseErrorHandler();
            // Throws for indicator E (declined), indicator X (error) and for failure status codes,
            // so the response is returned only when none of these apply.
            spsErrorHandler.ProcessForError(paymentResponse);
            return paymentResponse;
        }

        /// <summary>
        /// The response is returned without going through ResponseErrorHandler, so status codes
        /// here never become the typed exceptions and the caller reads SettlementType directly.
        /// </summary>
        public TransactionStatusQueryResponseObject GetTransactionSettlementStatus(string loginName, string transactionID)
        {
            TransactionStatusQueryObject transactionStatusRequest = CreateTransactionStatusRequestor(transactionID);

            //retrieve the response
            Communicator spsCommunicator = new Communicator(loginName);
            TransactionStatusQueryResponseObject transactionStatusResponse = spsCommunicator.GetTransactionSettlementStatusResponse(transactionStatusRequest);

            return transactionStatusResponse;
        }

        /// <summary>
        /// Builds a void that names both the transaction ID and the VAN reference, then runs the
        /// void check, which throws on indicator E or X. Any other indicator is returned for the
        /// caller to interpret.
        /// </summary>
        public VoidResponseObject GetTransactionVoidResponse(string loginName, string transactionID, string vanReference)
        {
            VoidObject transactionVoidRequest = CreateTransactionVoidRequestor(transactionID, vanReference);

            //retrieve the response
            Communicator spsCommunicator = new Communicator(loginName);
            VoidResponseObject transactionVoidResponse = spsCommunicator.GetVoidResponse(transactionVoidRequest);

            ResponseErrorHandler spsErrorHandler = new ResponseErrorHandler();
            spsErrorHandler.ProcessForError(transactionVoidResponse);
            return transactionVoidResponse;
        }

        /// <summary>
        /// A credit response comes back as a PaymentResponseObject, so it goes through the payment
        /// overload of ProcessForError and uses the payment wording for declines and errors.
        /// </summary>
        public PaymentResponseObject GetCreditResponse(string loginName, decimal amount, string VANReference)
        {
            //retrieve the response
            Communicator spsCommunicator = new Communicator(loginName);

            //create a credit request
            CreditObject creditRequest = CreateCreditObject(spsCommunicator.GetTransactionID(),
                                                                   amount, VANReference);

            //get the response for the requested credit request
            PaymentResponseObject creditResponse = spsCommunicator.GetCreditResponse(creditRequest);

            ResponseErrorHandler spsErrorHandler = new ResponseErrorHandler();
            spsErrorHandler.ProcessForError(creditResponse);
            return creditResponse;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The account query needs only the merchant ID and key.
        /// </summary>
        private AccountQueryObject CreateAccountQueryRequestor()
        {
            AccountQueryObject accountQueryRequestor  = new AccountQueryObject();

            //set Merchant ID
            accountQueryRequestor.MerchantID = this.MerchantID;
            //set Merchant Key
            accountQueryRequestor.MerchantKey = this.MerchantKey;

            return accountQueryRequestor;
        }

        /// <summary>
        /// Copies the caller's fields onto a payment request with a fixed transaction type and the
        /// Communicator's transaction ID.
        /// </summary>
        private PaymentObject CreatePaymentObject(string transactionID,
                                                         decimal amount,
                                                         bool includeVaultStorage,
                                                         string vaultGUID,
                                                         string firstName,
                                                         string middleInitial,
                                                         string lastName,
                                                         string addressLine1,
                                                         string addressLine2,
                                                         string city,
                                                         string state,
                                                         string zipCode,
                                                         string country,
                                                         string emailAddress)
        {
            PaymentObject payment = new PaymentObject();

            payment.MerchantID = this.MerchantID;
            payment.MerchantKey = this.MerchantKey;
            payment.GUID = vaultGUID;
            payment.IncludeVaultStorage = includeVaultStorage;
            payment.TransactionID = transactionID;

            payment.FirstName = firstName;
            payment.MI = middleInitial;
            payment.LastName = lastName;
            payment.TransactionType = "11";
            // The amount is sent with a dot decimal, whatever the machine's culture.
            payment.Amount = amount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            payment.AddressLine1 = addressLine1;
            payment.AddressLine2 = addressLine2;
            payment.City = city;
            payment.State = state;
            payment.ZipCode = zipCode;
            // country must not be null, because its Length is read. A non-empty country is used as
            // given. Otherwise a state that IsCanadaAddress accepts gives "Canada", and any other
            // state leaves the country empty. Example: country "" with a state the helper accepts
            // sends "Canada".
            if (country.Length > 0)
            {
                payment.Country = country;
            }
            else if (StringUtilities.MBString.IsCanadaAddress(state))
            {
                payment.Country = "Canada";
            }
            else
            {
                payment.Country = "";
            }
            payment.EmailAddress = emailAddress;
            // No parameter supplies a telephone or fax number, so both are sent as empty strings.
            payment.Telephone = string.Empty;
            payment.Fax = string.Empty;

            return payment;
        }

        /// <summary>
        /// Builds a credit against an earlier transaction, identified by its VAN reference, with a
        /// new transaction ID and a fixed transaction type.
        /// </summary>
        private CreditObject CreateCreditObject(string transactionID,
                                                 decimal amount, string VANReference)
        {
            CreditObject credit = new CreditObject();

            credit.MerchantID = this.MerchantID;
            credit.MerchantKey = this.MerchantKey;
            credit.VANReference = VANReference;
            credit.TransactionID = transactionID;

            credit.TransactionType =  "06";
            // Invariant formatting gives a dot decimal and no group separators, so 1234.5m becomes
            // "1234.5".
            credit.Amount = amount.ToString(System.Globalization.CultureInfo.InvariantCulture);

            return credit;
        }

        /// <summary>
        /// The status query needs only the credentials and the transaction ID being asked about.
        /// </summary>
        private TransactionStatusQueryObject CreateTransactionStatusRequestor(string transactionID)
        {
            TransactionStatusQueryObject transactionStatusRequestor = new TransactionStatusQueryObject();

            //set Merchant ID
            transactionStatusRequestor.MerchantID = this.MerchantID;
            //set Merchant Key
            transactionStatusRequestor.MerchantKey = this.MerchantKey;
            //set Transaction ID
            transactionStatusRequestor.TransactionID = transactionID;

            return transactionStatusRequestor;
        }

        /// <summary>
        /// Unlike the credit builder, the void sends the caller's transaction ID rather than a new
        /// one, together with the VAN reference and a fixed transaction type.
        /// </summary>
        private VoidObject CreateTransactionVoidRequestor(string transactionID, string vanReference)
        {
            VoidObject transactionVoidRequestor = new VoidObject();

            //set Merchant ID
            transactionVoidRequestor.MerchantID = this.MerchantID;
            //set Merchant Key
            transactionVoidRequestor.MerchantKey = this.MerchantKey;
            //set Transaction ID
            transactionVoidRequestor.TransactionID = transactionID;
            //set VAN Reference
            transactionVoidRequestor.VANReference = vanReference;

            transactionVoidRequestor.TransactionType = "04";

            return transactionVoidRequestor;
        }

        #endregion Private Methods
    }
}
