using System;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// Called when a custom error message is thrown within reporting AFTER the printer header information has already been sent.
    /// </summary>
    public class CustomErrorException : Exception
    {
        private string errMessage;

        public CustomErrorException(string errMessage)
        {
            this.errMessage = errMessage;
        }
		
        public override string Message
        {
            get
            {
                string msg = base.Message;
                if (errMessage != null)
                {
                    msg = errMessage;
                }
                return msg;
            }
        }
    }
}
