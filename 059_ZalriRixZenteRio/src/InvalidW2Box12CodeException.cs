/*
 * Exception type with the three standard constructors, each passing its arguments straight to
 * Exception; it adds no state of its own.
 */
using System;

namespace ZalriRix.ZenteRio
{
    public class InvalidW2Box12CodeException : Exception
    {
        public InvalidW2Box12CodeException()
            : base()
        {
        }

        public InvalidW2Box12CodeException(string message)
            : base(message)
        {
        }

        public InvalidW2Box12CodeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
