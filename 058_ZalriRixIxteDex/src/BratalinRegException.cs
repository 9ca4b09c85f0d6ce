/*
 * Exception that stores a caller-supplied text and returns it from Message in place of the base
 * message.
 */
using System;

namespace ZalriRix.IxteDex
{
    public class BratalinRegException : Exception
    {
        private string errMessage = string.Empty;

        public BratalinRegException (string errMessage)
        {
            this.errMessage = errMessage;
        }

        public override string Message
        {
	        get
	        {
                return errMessage;
            }
        }
    }
}
