/*
 * Wraps each ReceiptsRequestor call for the Windows Forms UI. It shows the wait cursor, makes the
 * call, catches the typed exceptions raised by ResponseErrorHandler, logs each one and usually
 * shows a message box, then restores the default cursor and returns a simple result. Merchant
 * validation reports whether the account has credit card or virtual check service. Payment and
 * credit report whether a response came back and pass it out through an out parameter. Voids
 * report whether the indicator was "A", and settlement returns a three-way enum. A user
 * cancellation is logged but never shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using Diagnostics = Sage.Diagnostics;
using Payment = NorveTor.SpsWrapper.Payment;
using TransactionStatusQuery = NorveTor.SpsWrapper.TransactionStatusQuery;
using Void = NorveTor.SpsWrapper.Void;


namespace ZalriRix.MasterBuilder.SPS
{
    public class ReceiptsResponseHandler
    {
        #region Public Methods

        /// <summary>
        /// For callers that do not need the service list. The list created here is replaced by the
        /// out assignment inside the other overload.
        /// </summary>
        public bool IsValidMerchant(string loginName, ReceiptsRequestor spsReceiptsManager, bool showValidAccountMessage)
        {
            List<ReceiptsRequestor.MerchantServices> merchantServices = new List<ReceiptsRequestor.MerchantServices>();
            return IsValidMerchant(loginName, spsReceiptsManager, showValidAccountMessage, out merchantServices);
        }

        /// <summary>
        /// Returns true only when validation finishes and the account has CreditCard or
        /// VirtualCheck. Every caught exception leaves the result false after its message.
        /// </summary>
        public bool IsValidMerchant(string loginName, ReceiptsRequestor spsReceiptsManager, bool showValidAccountMessage, out List<ReceiptsRequestor.MerchantServices> merchantServices)
        {
            bool isValidMerchant = false;

            // Set before the call that may block so the user sees the wait cursor. It is reset to
            // the default after the try block.
            Cursor.Current = Cursors.WaitCursor;

            // Assigned before the try so the out parameter holds an empty list even when
            // validation throws.
            merchantServices = new List<ReceiptsRequestor.MerchantServices>();

            try
            {
                //try to validate the merchant credentials against Paya Exchange
                spsReceiptsManager.ValidateMerchantCredentials(loginName, out merchantServices);

                //check the merchant services available for the merchant and see if
                //contains any of the valid services
                if (!merchantServices.Contains(ReceiptsRequestor.MerchantServices.CreditCard) && !merchantServices.Contains(ReceiptsRequestor.MerchantServices.VirtualCheck))
                {
                    // Reached when ProcessForError did not throw but the account has neither
                    // service, meaning the credentials passed the status check yet allow no
                    // receipts.
                    string validMerchantIdORKeyMsg = "The merchant credentials you entered are not valid for processing electronic receipts in " + GateKeeper.FullProdName + ". Contact Paya to obtain credentials for credit card or virtual check processing.";

                    // For the ElectronicReceipts edition the virtual check wording is removed. For
                    // example, "...for credit card or virtual check processing." becomes "...for
                    // credit card processing."
                    if (GateKeeper.GetProductEdition() == ProductEdition.ElectronicReceipts)
                    {
                        validMerchantIdORKeyMsg = validMerchantIdORKeyMsg.Replace(" or virtual check ", " ");
                    }

                    MBMessageBox.mbMsgBox(validMerchantIdORKeyMsg);
                    isValidMerchant = false;
                }
                else
                {
                    // Callers pass false to validate without a confirmation box.
                    if (showValidAccountMessage)
                    {
                        MBMessageBox.mbMsgBox("The merchant credentials are valid.");
                    }
                    isValidMerchant = true;
                }
            }
            catch (InvalidMerchantIdOrKeyException sageErrorEx)
            {
                // This exception carries only the default text, so a fixed explanation is shown
                // instead.
                Diagnostics.Log.Exception(sageErrorEx, "", "");
                MBMessageBox.mbMsgBox("The merchant credentials are not valid. Confirm that you have entered your Merchant ID and Key correctly, and then try again.");
            }
            catch (UserCancelledException userCancelledEx)
            {
                // A cancellation is only logged, with no message box, and the result stays false.
                Diagnostics.Log.Exception(userCancelledEx, "", "");
            }
            catch (CouldNotConnectException couldNotConnectEx)
            {
                Diagnostics.Log.Exception(couldNotConnectEx, "", "");
                MBMessageBox.mbMsgBox(couldNotConnectEx.Message);
            }
            catch (UnexpectedResponseErrorException unexpectedErrorEx)
            {
                Diagnostics.Log.Exception(unexpectedErrorEx, "", "");
                MBMessageBox.mbMsgBox("Attempting to validate the merchant credentials resulted in an error.");
            }
            catch (SPSCommunicationException sageCommunicationEx)
            {
                Diagnostics.Log.Exception(sageCommunicationEx, "", "");
                MBMessageBox.mbMsgBox(sageCommunicationEx.Message);
            }
            catch (Exception ex)
            {
                // Handles any exception not caught above and shows GetStandardExceptionMessage,
                // which prefers the inner exception's text.
                Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox(GetStandardExceptionMessage(ex));
            }

            Cursor.Current = Cursors.Default;

            return isValidMerchant;
        }

        /// <summary>
        /// Returns true once GetElectronicPaymentResponse returns, because that call has already
        /// thrown for declined, errored or failed responses. The response is passed out through
        /// acceptedTransactionResponse, which stays null when a failure is caught.
        /// </summary>
        public bool IsAcceptedElectronicPayment(string loginName,
                                                        ReceiptsRequestor spsReceiptsRequestor,
                                                        decimal amount,
                                                        bool includeVaultStorage,
                                                        string vaultGUID,
                                                        string firstName,
                                                        string middleInitial,
                                                        string LastName,
                                                        string addressLine1,
                                                        string addressLine2,
                                                        string city,
                                                        string state,
                                                        string zipCode,
                                                        string country,
                                                        string emailAddress,
                                                        out Payment.PaymentResponseObject acceptedTransactionResponse)
        {
            bool isAccepted = false;

            Cursor.Current = Cursors.WaitCursor;

            acceptedTransactionResponse = null;

            try
            {
                //try to get a response based on the request
                acceptedTransactionResponse = spsReceiptsRequestor.GetElectronicPaymentResponse(loginName,
                                                                                                                        amount,
                                                                                                                        includeVaultStorage,
                                                                                                                        vaultGUID,
                                                                                                                        firstName,
                                                                                                                        middleInitial,
                                                                                                                        LastName,
                                                                                                                        addressLine1,
                                                                                                                        addressLine2,
                                                                                                                        city,
                                                                                                                        state,
                                                                                                                        zipCode,
                                                                                                                        country,
                                                                                                                        emailAddress);

                // Reached only when neither the request nor its error check threw.
                isAccepted = true;
            }
            catch (UserCancelledException userCancelledEx)
            {
                Diagnostics.Log.Exception(userCancelledEx, "", "");
            }
            catch (SageExchangeTimedOutException timedOutEx)
            {
                // The timeout, connection, declined, error and communication exceptions carry text
                // built where they were thrown, so that text is shown as it is.
                Diagnostics.Log.Exception(timedOutEx, "", "");
                MBMessageBox.mbMsgBox(timedOutEx.Message);
            }
            catch (CouldNotConnectException couldNotConnectEx)
            {
                Diagnostics.Log.Exception(couldNotConnectEx, "", "");
                MBMessageBox.mbMsgBox(couldNotConnectEx.Message);
            }
            catch (PaymentDeclinedException paymentDeclinedEx)
            {
                Diagnostics.Log.Exception(paymentDeclinedEx, "", "");
                MBMessageBox.mbMsgBox(paymentDeclinedEx.Message);
            }
            catch (PaymentErrorException paymentErrorEx)
            {
                Diagnostics.Log.Exception(paymentErrorEx, "", "");
                MBMessageBox.mbMsgBox(paymentErrorEx.Message);
            }
            catch (SPSCommunicationException sageCommunicationEx)
            {
                Diagnostics.Log.Exception(sageCommunicationEx, "", "");
                MBMessageBox.mbMsgBox(sageCommunicationEx.Message);
            }
            catch (UnexpectedResponseErrorException unexpectedErrorEx)
            {
                // This exception has no custom text, so a fixed message replaces its default one.
                Diagnostics.Log.Exception(unexpectedErrorEx, "", "");
                MBMessageBox.mbMsgBox("Paya Exchange returned an unexpected error.");
            }

            Cursor.Current = Cursors.Default;

            return isAccepted;
        }

        /// <summary>
        /// Follows the payment flow for a credit against a VAN reference, and also has a final
        /// catch that shows GetStandardExceptionMessage for any other exception.
        /// </summary>
        public bool IsAcceptedCredit(string loginName,
                                                        ReceiptsRequestor spsReceiptsRequestor,
                                                        decimal amount,
                                                        string VANReference,
                                                        out Payment.PaymentResponseObject acceptedCreditResponse)
        {
            bool isAccepted = false;

            Cursor.Current = Cursors.WaitCursor;

            acceptedCreditResponse = null;

            try
            {
                //try to get a response based on the request
                acceptedCreditResponse = spsReceiptsRequestor.GetCreditResponse(loginName,
                                                                                       amount,
                                                                                       VANReference);

                isAccepted = true;
            }
            catch (UserCancelledException userCancelledEx)
            {
                Diagnostics.Log.Exception(userCancelledEx, "", "");
            }
            catch (SageExchangeTimedOutException timedOutEx)
            {
                Diagnostics.Log.Exception(timedOutEx, "", "");
                MBMessageBox.mbMsgBox(timedOutEx.Message);
            }
            catch (CouldNotConnectException couldNotConnectEx)
            {
                Diagnostics.Log.Exception(couldNotConnectEx, "", "");
                MBMessageBox.mbMsgBox(couldNotConnectEx.Message);
            }
            catch (PaymentDeclinedException paymentDeclinedEx)
            {
                Diagnostics.Log.Exception(paymentDeclinedEx, "", "");
                MBMessageBox.mbMsgBox(paymentDeclinedEx.Message);
            }
            catch (PaymentErrorException paymentErrorEx)
            {
                Diagnostics.Log.Exception(paymentErrorEx, "", "");
                MBMessageBox.mbMsgBox(paymentErrorEx.Message);
            }
            catch (SPSCommunicationException sageCommunicationEx)
            {
                Diagnostics.Log.Exception(sageCommunicationEx, "", "");
                MBMessageBox.mbMsgBox(sageCommunicationEx.Message);
            }
            catch (UnexpectedResponseErrorException unexpectedErrorEx)
            {
                Diagnostics.Log.Exception(unexpectedErrorEx, "", "");
                MBMessageBox.mbMsgBox("Paya Exchange returned an unexpected error.");
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox(GetStandardExceptionMessage(ex));
            }

            Cursor.Current = Cursors.Default;

            return isAccepted;
        }

        /// <summary>
        /// Maps the settlement query onto three outcomes. SettlementType 2 gives Settled, any other
        /// value gives NotSettled, and any exception is logged and gives UnKnown without a message
        /// box.
        /// </summary>
        public TransactionSettlementResponse IsSettledTransaction(string loginName,
                                                                                        ReceiptsRequestor spsReceiptsRequestor,
                                                                                        string transactionID)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                //try to get a response based on the request
                TransactionStatusQuery.TransactionStatusQueryResponseObject transactionStatusRespone = spsReceiptsRequestor.GetTransactionSettlementStatus(loginName, transactionID);

                if (transactionStatusRespone.SettlementType == 2)
                {
                    return TransactionSettlementResponse.Settled;
                }
                else
                {
                    return TransactionSettlementResponse.NotSettled;
                }
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                return TransactionSettlementResponse.UnKnown;
            }
            finally
            {
                // The finally block restores the cursor on both return paths and on the catch
                // path.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true and fills transactionDate only when the void response indicator is "A".
        /// Indicators E and X have already thrown in the requestor's check. Any other indicator
        /// returns false, leaves transactionDate empty and shows no message.
        /// </summary>
        public bool IsVoidedTransaction(string loginName,
                                                        ReceiptsRequestor spsReceiptsRequestor,
                                                        string transactionID,
                                                        string vanReference,
                                                        out string transactionDate)
        {
            bool isVoided = false;
            // Set before the call so the out value is empty on every failure path.
            transactionDate = string.Empty;

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                //try to get a response based on the request
                Void.VoidResponseObject voidTransactionResponse = spsReceiptsRequestor.GetTransactionVoidResponse(loginName,
                                                                                                      transactionID,
                                                                                                      vanReference);

                // The comparison is exact and case-sensitive, so "a" would not count as voided.
                if (voidTransactionResponse.ResponseIndicator == "A")
                {

                    isVoided = true;
                    transactionDate = voidTransactionResponse.TransactionDate;
                }
            }
            catch (UserCancelledException userCancelledEx)
            {
                Diagnostics.Log.Exception(userCancelledEx, "", "");
            }
            catch (CouldNotConnectException couldNotConnectEx)
            {
                Diagnostics.Log.Exception(couldNotConnectEx, "", "");
                MBMessageBox.mbMsgBox(couldNotConnectEx.Message);
            }
            catch (PaymentDeclinedException paymentDeclinedEx)
            {
                Diagnostics.Log.Exception(paymentDeclinedEx, "", "");
                MBMessageBox.mbMsgBox(paymentDeclinedEx.Message);
            }
            catch (PaymentErrorException paymentErrorEx)
            {
                Diagnostics.Log.Exception(paymentErrorEx, "", "");
                MBMessageBox.mbMsgBox(paymentErrorEx.Message);
            }
            catch (SPSCommunicationException sageCommunicationEx)
            {
                Diagnostics.Log.Exception(sageCommunicationEx, "", "");
                MBMessageBox.mbMsgBox(sageCommunicationEx.Message);
            }
            catch (UnexpectedResponseErrorException unexpectedErrorEx)
            {
                Diagnostics.Log.Exception(unexpectedErrorEx, "", "");
                MBMessageBox.mbMsgBox("Paya Exchange returned an unexpected error.");
            }
            catch (Exception ex)
            {
                Diagnostics.Log.Exception(ex, "", "");
                MBMessageBox.mbMsgBox(GetStandardExceptionMessage(ex));
            }


            Cursor.Current = Cursors.Default;

            return isVoided;

        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Builds the fallback text from the product name prefix, then the inner exception's
        /// message if there is one, or else the exception's own message. A full stop is added when
        /// missing. Example: inner message "Timeout" gives "&lt;product name&gt; returned an
        /// unexpected error. Timeout.".
        /// </summary>
        private string GetStandardExceptionMessage(Exception ex)
        {
            string returnMessage = GateKeeper.FullProdName + " returned an unexpected error. ";

            if (ex.InnerException != null)
            {
                returnMessage += ex.InnerException.Message;
            }
            else
            {
                returnMessage += ex.Message;
            }
            if (!returnMessage.EndsWith(@"."))
            {
                returnMessage += ".";
            }
            return returnMessage;
        }

        #endregion Private Methods

        #region Enums

        /// <summary>
        /// Result of IsSettledTransaction. UnKnown means the query failed, not that a settlement
        /// state was read.
        /// </summary>
        public enum TransactionSettlementResponse
        {
            Settled,
            NotSettled,
            UnKnown
        }

        #endregion Enums
    }
}
