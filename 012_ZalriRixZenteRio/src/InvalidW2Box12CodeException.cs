/*
 * Declares an exception type that adds no members, passing its message and inner exception
 * straight to Exception.
 */
using System;

namespace ZalriRix.ZenteRio
{
    public class InvalidW2Box12CodeException : Exception
    {
        public InvalidW2Box12CodeException() { }
        public InvalidW2Box12CodeException(string message) : base(message) { }
        /// <summary>
        /// Keeps a caught failure as InnerException when rethrowing it as this type.
        /// </summary>
        public InvalidW2Box12CodeException(string message, Exception inner) : base(message, inner) { }
    }
}
