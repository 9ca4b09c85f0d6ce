/*
 * An exception whose Message returns the text given to its constructor; the parameterless
 * constructor leaves Message null.
 */
using System;

namespace ZalriRix.DataAccess
{
    public class QueryParseError : Exception
    {
        private string errMessage;

        public QueryParseError()
        {
        }

        public QueryParseError(string message)
        {
            errMessage = message;
        }

        public override string Message
        {
            get { return errMessage; }
        }
    }
}
