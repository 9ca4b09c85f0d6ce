using System;

namespace NorveTor.WebApi.Core.Exceptions
{
    /// <summary>
    /// Base class for the exceptions raised by the API.
    /// </summary>
    public abstract class ExceptionBase : Exception
    {
        /// <param name="msg">Message to register.</param>
        protected ExceptionBase(string msg) : base(msg)
        {
        }

        /// <param name="msg">Message to register.</param>
        /// <param name="innerException">Inner exception to log.</param>
        protected ExceptionBase(string msg, Exception innerException) : base(msg, innerException)
        {
        }
    }
}
