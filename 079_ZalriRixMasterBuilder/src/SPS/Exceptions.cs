/*
 * Defines the exceptions that ResponseErrorHandler throws for each kind of failed gateway call.
 * ReceiptsResponseHandler catches them one type at a time to decide what to log and show. Four of
 * them carry no text of their own and report the default message that Exception builds. The other
 * five keep a message passed in at the throw site and return it from Message, so that text reaches
 * the message box unchanged.
 */
using System;

using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;


namespace ZalriRix.MasterBuilder.SPS
{
    /// <summary>
    /// Thrown by the response check when status 0 arrives with the account marked inactive. It has
    /// no custom text, so the caller shows its own wording instead.
    /// </summary>
    public class InvalidMerchantIdOrKeyException : Exception
    {
        public InvalidMerchantIdOrKeyException()
        {

        }
    }

    /// <summary>
    /// Thrown for status codes 4 and 6. The handlers only log it and show nothing to the user.
    /// </summary>
    public class UserCancelledException : Exception
    {
        public UserCancelledException()
        {

        }
    }

    public class SageExchangeTimedOutException : Exception
    {
        /// <summary>
        /// The constructor does not pass this text to the base Exception, so the Message override
        /// below is the only place where it is read.
        /// </summary>
        private string errMessage;
        public SageExchangeTimedOutException(string errMessage)
        {
            this.errMessage = errMessage;
        }

        /// <summary>
        /// Returns the stored text when there is one. With null it falls back to base.Message,
        /// which is the default text naming the exception type, because no message reached the base
        /// constructor.
        /// </summary>
        public override string Message
        {
            get
            {
                string message = string.Empty;
                if (errMessage != null)
                {
                    message = errMessage;
                }
                else
                {
                    message = base.Message;
                }
                return message;
            }
        }
    }

    public class UnexpectedResponseErrorException : Exception
    {
        public UnexpectedResponseErrorException()
        {

        }
    }

    public class SPSCommunicationException : Exception
    {
        private string errMessage;
        public SPSCommunicationException(string errMessage)
        {
            this.errMessage = errMessage;
        }

        public override string Message
        {
            get
            {
                string message = string.Empty;
                if (errMessage != null)
                {
                    message = errMessage;
                }
                else
                {
                    message = base.Message;
                }
                return message;
            }
        }

    }

    public class MerchantValidationException : Exception
    {
        public MerchantValidationException()
        {

        }
    }

    public class PaymentDeclinedException : Exception
    {
        private string errMessage;
        public PaymentDeclinedException(string errMessage)
        {
            this.errMessage = errMessage;
        }

        public override string Message
        {
            get
            {
                string message = string.Empty;
                if (errMessage != null)
                {
                    message = errMessage;
                }
                else
                {
                    message = base.Message;
                }
                return message;
            }
        }
    }

    public class PaymentErrorException : Exception
    {
        private string errMessage;
        public PaymentErrorException(string errMessage)
        {
            this.errMessage = errMessage;
        }

        public override string Message
        {
            get
            {
                string message = string.Empty;
                if (errMessage != null)
                {
                    message = errMessage;
                }
                else
                {
                    message = base.Message;
                }
                return message;
            }
        }
    }

    /// <summary>
    /// Thrown for status codes 8 and 10, and its fixed text is shown to the user as it is.
    /// </summary>
    public class CouldNotConnectException : Exception
    {
        private string errMessage;
        public CouldNotConnectException(string errMessage)
        {
            this.errMessage = errMessage;
        }

        public override string Message
        {
            get
            {
                string message = string.Empty;
                if (errMessage != null)
                {
                    message = errMessage;
                }
                else
                {
                    message = base.Message;
                }
                return message;
            }
        }
    }
}
