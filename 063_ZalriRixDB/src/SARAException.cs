using System;

namespace ZalriRix.DB
{
	/// <summary>
	/// Sage accounting and reporting API exception
	/// 
	/// Use of this exception allows better programming since you may easily differentiate what exceptions are
	/// UI object errors or business object errors that are not native .net errors....
	/// </summary>

	public class SARAException : System.Exception 
	{
		//holds the message
		String errMessage;

		/// <summary>
		/// Constructor
		/// </summary>
		public SARAException() : base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SARAException(String errMessage) : base()
		{
			this.errMessage = errMessage;
		}
		
        /// <summary>
        /// Gets the base message followed by the error message, if any
        /// </summary>
		public override String Message 
		{
			get 
			{
				// The base was built with no message, so this is the framework's default text.
				// errMessage is appended directly after it with no separator, or left off when
				// null.
				String strMessage = base.Message;
				if (errMessage != null)
					strMessage = strMessage + errMessage;
				
				return(strMessage);
			}
		}
	}
}
