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
        
        /// <summary>
        /// The base Message is the default "Exception of type ... was thrown." text. AddEvent cuts
        /// through "was thrown.", so only errMessage reaches the log.
        /// </summary>
        public override string Message
        {
            get
            {
                string msg = base.Message;
                if(this.errMessage != null)
                    msg +=errMessage;
                return msg;
            }
        }
    }
}
