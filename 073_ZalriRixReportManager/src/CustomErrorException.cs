/*
 * An exception whose Message returns the text given to its constructor, falling back to the base
 * Exception message when that text is null.
 */
using System;

namespace ZalriRix.ReportManager
{
    public class CustomErrorException : Exception
    {
        string errMessage;
        public CustomErrorException(string errMessage)
            : base()
        {
            this.errMessage = errMessage;            
        }
        
        public override string Message
        {
            get
            {
                string msg = base.Message;
                if(this.errMessage != null)
                    msg = errMessage;
                return msg;
            }
        }
    }
}
