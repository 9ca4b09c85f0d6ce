/*
 * Copies account query, payment and void responses into a GenericResponse and checks all of them
 * in one place. Failures become the typed exceptions that ReceiptsResponseHandler catches. The
 * generic check switches on StatusCode. For status 0 it then looks at the unexpected-error flag,
 * account activity and the response indicator. Returning without an exception means the response
 * passed, and the account query overload then also reports the available services.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using NorveTor.SpsWrapper;
using TransactionStatusQuery = NorveTor.SpsWrapper.TransactionStatusQuery;
using AccountQuery = NorveTor.SpsWrapper.AccountQuery;
using Payment = NorveTor.SpsWrapper.Payment;
using Credit = NorveTor.SpsWrapper.Credit;
using Void = NorveTor.SpsWrapper.Void;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.SPS
{
    /// <summary>
    /// Fields that a typed overload does not set keep their defaults, which keeps the checks apart.
    /// ResponseIndicator starts empty, so an account query never matches "E" or "X".
    /// IsActiveAccount starts as Unknown, so payments and voids never reach the inactive-account
    /// branch.
    /// </summary>
    internal class GenericResponse
    {
        public ResponseType Type { get; set; }
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string ResponseIndicator { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public bool UnexpectedError { get; set; }
        public ResponseBool IsActiveAccount { get; set; }

        public GenericResponse()
        {
            this.ResponseIndicator = string.Empty;
            IsActiveAccount = ResponseBool.Unknown;
        }
    }

    public class ResponseErrorHandler
    {
        /// <summary>
        /// Runs the generic check first, so an unexpected error, an inactive account or a failure
        /// status throws before any service is looked at. Otherwise it appends CreditCard and then
        /// VirtualCheck for each flag that is set.
        /// </summary>
        internal void ProcessForError(AccountQuery.AccountQueryResponseObject response, out bool isValidMerchant, ref List<ReceiptsRequestor.MerchantServices> merchantServices)
        {
            GenericResponse genericCCResponse = new GenericResponse();
            genericCCResponse.Type = ResponseType.AccountQuery;
            genericCCResponse.StatusCode = response.StatusCode;
            genericCCResponse.StatusDescription = response.StatusDescription;
            genericCCResponse.ResponseCode = response.ResponseCode;
            genericCCResponse.ResponseMessage = response.ResponseMessage;
            genericCCResponse.UnexpectedError = response.UnexpectedError;
            if (response.IsActive)
            {
                genericCCResponse.IsActiveAccount = ResponseBool.True;
            }
            else
            {
                genericCCResponse.IsActiveAccount = ResponseBool.False;
            }

            ProcessForError(genericCCResponse);

            // With neither service the list is left as it is and isValidMerchant is false, but
            // nothing is thrown, so the caller decides what to show.
            if (response.HasCreditCardService == false && response.HasVirtualCheckService == false)
            {
                isValidMerchant = false;
                return;
            }

            if (response.HasCreditCardService)
            {
                merchantServices.Add(ReceiptsRequestor.MerchantServices.CreditCard);
            }
            if (response.HasVirtualCheckService)
            {
                merchantServices.Add(ReceiptsRequestor.MerchantServices.VirtualCheck);
            }

            isValidMerchant = true;


        }

        /// <summary>
        /// Also receives credit responses, because they arrive as PaymentResponseObject, so a
        /// declined credit uses the payment wording.
        /// </summary>
        internal void ProcessForError(Payment.PaymentResponseObject response)
        {
            GenericResponse genericResponse = new GenericResponse();
            genericResponse.Type = ResponseType.Payment;
            genericResponse.StatusCode = response.StatusCode;
            genericResponse.StatusDescription = response.StatusDescription;
            genericResponse.ResponseCode = response.ResponseCode;
            genericResponse.ResponseMessage = response.ResponseMessage;
            genericResponse.ResponseIndicator = response.ResponseIndicator;
            genericResponse.UnexpectedError = response.UnexpectedError;
            ProcessForError(genericResponse);
        }

        internal void ProcessForError(Void.VoidResponseObject response)
        {
            GenericResponse genericResponse = new GenericResponse();
            genericResponse.Type = ResponseType.Void;
            genericResponse.StatusCode = response.StatusCode;
            genericResponse.StatusDescription = response.StatusDescription;
            genericResponse.ResponseCode = response.ResponseCode;
            genericResponse.ResponseMessage = response.ResponseMessage;
            genericResponse.ResponseIndicator = response.ResponseIndicator;
            genericResponse.UnexpectedError = response.UnexpectedError;
            ProcessForError(genericResponse);
        }

        /// <summary>
        /// Status codes not listed here leave the switch without throwing. So does status 0 with an
        /// indicator other than E or X.
        /// </summary>
        internal void ProcessForError(GenericResponse response)
        {
            switch (response.StatusCode)
            {
                case 0:

                    // The unexpected-error flag is checked before account activity, so a response
                    // with both set throws UnexpectedResponseErrorException.
                    if (response.UnexpectedError)
                    {
                        throw new UnexpectedResponseErrorException();
                    }
                    else if (response.IsActiveAccount == ResponseBool.False)
                    {
                        throw new InvalidMerchantIdOrKeyException();
                    }

                    // The inner switches have no case for AccountQuery, so an account query
                    // response never throws on its indicator.
                    if (response.ResponseIndicator == "E")
                    {
                        switch (response.Type)
                        {
                            case ResponseType.Payment:
                                // Response code "05" with message "Declined" ends the text with
                                // "The error code is 05: Declined.".
                                throw new PaymentDeclinedException("The electronic transaction was declined by Paya Exchange. The error code is " + response.ResponseCode + @": " + response.ResponseMessage + @".");
                            case ResponseType.Void:
                                throw new PaymentDeclinedException("The void of the electronic transaction was declined by Paya Exchange. The error code is " + response.ResponseCode + @": " + response.ResponseMessage + @".");
                        }
                    }
                    else if (response.ResponseIndicator == "X")
                    {
                        switch (response.Type)
                        {
                            case ResponseType.Payment:
                                throw new PaymentErrorException("The electronic transaction could not be processed by Paya Exchange due to an error. The error code is " + response.ResponseCode + @": " + response.ResponseMessage + @".");
                            case ResponseType.Void:
                                throw new PaymentErrorException("The void of the electronic transaction could not be processed by Paya Exchange due to an error. The error code is " + response.ResponseCode + @": " + response.ResponseMessage + @".");
                        }
                    }
                    break;
                case 6:
                    //no break;
                    throw new UserCancelledException();
                case 4:
                    throw new UserCancelledException();
                // Status 7 is the only code that gives the timeout exception, and its message is
                // fixed.
                case 7:
                    throw new SageExchangeTimedOutException("Paya Exchange Desktop closed without processing the payment. The time allowed to complete a transaction was exceeded.");
                case 8:
                    //no break;
                case 10:
                    throw new CouldNotConnectException("A problem was encountered while attempting to connect to Paya Exchange that could be due to an internet connection error.");
                case 1:
                    //no break;
                case 2:
                    //no break;
                case 3:
                    //no break;
                case 5:
                    //no break;
                case 9:
                    //no break;
                case 11:
                    // Codes 1, 2, 3, 5, 9 and 11 share one communication exception, whose text
                    // includes the response code and message.
                    throw new SPSCommunicationException("A problem was encountered while attempting to communicate with Paya Exchange. The error code is " + response.ResponseCode + @": " + response.ResponseMessage + @".");
            }
        }
    }
}
