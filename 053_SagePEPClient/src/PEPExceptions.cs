using System;

namespace Sage.PEP.Client
{

    /// <summary>
    /// Abstract base class for PEP exceptions.
    /// </summary>
    public abstract class PEPBaseException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PEPBaseException(string msg, PEPCOMErrorCode errorCode) : base(msg)
        {
            // The error code is stored as the HResult, so COM callers receive it as the failing
            // HRESULT.
            HResult = (int)errorCode;
        }

        /// <summary>
        /// Give access to the COMErrorCode;
        /// </summary>
        public int COMErrorCode
        {
            // This is the PEPCOMErrorCode value given to the constructor, cast to int.
            get { return HResult; }
        }

        protected static string GetExceptionInfo(Exception ex)
        {
            return ex.Message;
        }
    }

    #region Invalid Data Exceptions

    /// <remarks>
    /// Exception raised when data is invalid
    /// </remarks>
    public class InvalidDataException : PEPBaseException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="msg">Error message</param>
        public InvalidDataException(string msg) : base(msg, PEPCOMErrorCode.INVALID_DATA) { }

        /// <summary>
        /// Lets subclasses keep the invalid-data type while reporting their own code, as
        /// OversizedDataException does.
        /// </summary>
        public InvalidDataException(string msg, PEPCOMErrorCode errorCode) : base(msg, errorCode) { }
    }

    /// <remarks>
    /// Exception raised when data is too big
    /// </remarks>
    public class OversizedDataException : InvalidDataException
    { public OversizedDataException(string msg) : base(msg, PEPCOMErrorCode.OVERSIZED_DATA) { } }


    #endregion

    #region Other Exceptions

    /// <remarks>
    /// Exceptions raised when data is locked and cannot be updated.
    /// </remarks>
    public class DataLockedException : PEPBaseException
    { public DataLockedException(string msg) : base(msg, PEPCOMErrorCode.DATA_LOCKED) { } }

    #endregion

    #region Wrapped Exceptions

    /// <summary>
    /// Exceptions that wrap another exception.
    /// </summary>
    public abstract class PEPWrappedException : PEPBaseException
    {
        /// <summary>
        /// The message is built before the base constructor runs, so GetMessage has to be static.
        /// </summary>
        public PEPWrappedException(Exception ex, PEPCOMErrorCode errorCode) : base(GetMessage(ex), errorCode) { }

        /// <summary>
        /// Returns the information to display for an exception
        /// </summary>
        private static string GetMessage(Exception ex)
        {
            // Each exception in the chain gets one message line, and each inner one is preceded by
            // a numbered header. Example: outer "A" with inner "B" gives "A", "InnerException 1",
            // "B", each ending in a newline.
            Exception innerEx = ex;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int count = 0;
            sb.AppendLine(GetExceptionInfo(ex));
            while (innerEx.InnerException != null)
            {
                count++;
                innerEx = innerEx.InnerException;
                sb.AppendLine("InnerException " + count);
                sb.AppendLine(GetExceptionInfo(innerEx));
            }
            return sb.ToString();
        }
    }


    /// <summary>
    /// Exception raised when a general exception occurs.
    /// </summary>
    public class GeneralException : PEPWrappedException
    {
        public GeneralException(Exception ex) : base(ex, PEPCOMErrorCode.GENERAL) { }
    }

    /// <summary>
    /// Exception raised when a connection exception occurs.
    /// </summary>
    public class ConnectionException : PEPWrappedException
    { public ConnectionException(System.Net.WebException ex) : base(ex, PEPCOMErrorCode.CONNECTION) { } }

    /// <summary>
    /// Exception raised when a server exception occurs.
    /// </summary>
    public class ServerException : PEPWrappedException
    { public ServerException(System.Web.Services.Protocols.SoapException ex) : base(ex, PEPCOMErrorCode.SERVER) { } }

    #endregion

    public class PEPExceptionHelper
    {
        /// <summary>
        /// Only WebException and SoapException get specific types. Anything else, including an
        /// exception that is already a PEPBaseException, is wrapped as GeneralException with the
        /// GENERAL code.
        /// </summary>
        public static PEPBaseException GetWrappedException(Exception ex)
        {
            System.Net.WebException connectionException = ex as System.Net.WebException;
            if (connectionException != null) return new ConnectionException(connectionException);

            System.Web.Services.Protocols.SoapException serverException = ex as System.Web.Services.Protocols.SoapException;
            if (serverException != null) return new ServerException(serverException);

            // This is not a known error, return a General Exception
            return new GeneralException(ex);
        }
    }
}
