using System;
using System.Text;


namespace ZalriRix.API
{
	/// <summary>
	/// This exists to handle setting and reading error codes and messages
	/// </summary>
	internal class mbAPIErrorHandler
	{
		private const string OBJECT_NAME = "Error Handler";

		
		private string mvarErrorMsg = string.Empty;
		private int mvarErrorCode;

		/// <summary>
		///SetError sets the internal state of the API error to a specific code
		///string param is used to append info to the message string
		///  bLoadRes set to False means don't try to read value from dictionary
		/// </summary>
		/// <param name="nErrCode">The error code.</param>
		/// <param name="strParam">Extra data to be appended to the message.</param>
		/// <param name="bLoadRes">True to use and resource based message.</param>
		public void SetError(Int32 nErrCode, string strParam, bool bLoadRes)
		{
			string strParamAddition = "";
						
			// We used to set the error message to a default message, but will leave blank instead
			if (bLoadRes)
			{
				// With bLoadRes false the message starts empty instead of taking the resource
				// text.
				strParamAddition = mbAPIGlobal.loadErrorString(nErrCode);
			}
			
			
			// The string param represents any variables and system data known at the time of error
			// we concatenate it to the end of the message string we loaded earlier
			if (strParam.Length > 0)
			{
                strParamAddition = strParamAddition + "\t" + translateMsg(nErrCode, strParam);
			}
			
			// Cleared only after the message is built, since ClearError overwrites the message
			// with the text for code 0.
			ClearError();
			mvarErrorMsg = strParamAddition;
			mvarErrorCode = nErrCode;
		}

		/// <summary>
		/// Sets an error with additional data.
		/// </summary>
		/// <param name="nErrCode">The error code.</param>
		/// <param name="strParam">The user data.</param>
		public void SetError(Int32 nErrCode, string strParam)
		{	
			SetError(nErrCode, strParam, true);
		}

		/// <summary>
		/// Sets an error without additional data.
		/// </summary>
		/// <param name="nErrCode">The error code.</param>
		public void SetError(Int32 nErrCode)
		{
			SetError(nErrCode , "");
		}

        private string translateMsg(Int32 nErrCode, string inpMsg)
        {
            StringBuilder ar = new StringBuilder();
            ar.Append(string.Empty);

            string[] errWords = null;
            string translatedVal = string.Empty;

            // Any time we make changes, we can do the i18n piece here easily.
            if ((nErrCode % 100) > 49)
            {
                errWords = inpMsg.Split(' ');
                ar = new StringBuilder("");
                for (int ix = 0; ix <= errWords.GetUpperBound(0); ix++)
                {
                    translatedVal = mbAPIGlobal.translateContextStringToXml(errWords[ix]);
                    // An empty result means no translation, so the original word is kept.
                    if (translatedVal != "") { errWords[ix] = translatedVal; }
                    ar.Append(errWords[ix].ToString() + " ");
                }
            }
            else
            {
                ar = new StringBuilder(inpMsg);
            }

            return ar.ToString();

        }

        /// <summary>
        /// Appends more context info to the end of an error message.
        /// </summary>
        /// <param name="strParams">An array of extra context information.</param>
        public void appendMsgs(string[] strParams)
        {
            // Context is only appended when a message already exists; with an empty message the
            // extra strings are dropped.
            if (mvarErrorMsg != "")
            {
                foreach ( string strParam in strParams)
                {
                    mvarErrorMsg = mvarErrorMsg + "\t" + strParam;
                }
            }
        }

        /// <summary>
        /// Sets a detailed error.
        /// </summary>
        /// <param name="nErrCode">The error code.</param>
        /// <param name="strParams">An array of extra context information.</param>
        public void setErrorWithMsgs(Int32 nErrCode, ref string[] strParams)
        {
            // SetError(nErrCode) loads the resource text and resets state, so the appended context
            // always follows the fresh message.
            SetError(nErrCode);
            appendMsgs(strParams);
        }


        /// <summary>
        /// Gets the error code of the current error.
        /// </summary>
        /// <returns>An integer representing the current error code.</returns>
        public int GetErrorCode()
		{	
			return mvarErrorCode;
		}

        /// <summary>
        /// Gets the error message of the current error.
        /// </summary>
        /// <returns>The error message.</returns>
		public string GetErrorMsg()
		{	
			return mvarErrorMsg;
		}

		/// <summary>
		/// Returns a boolean value indicating whether an API error exists
		/// </summary>
		/// <returns>True if an error exists, false otherwise.</returns>
		public bool IsError()
		{	
			bool nResult = false;
			// Codes 500-999 and zero or negative codes do not count as errors, even though they
			// are stored.
			if (mvarErrorCode > 0)
			{
				if (mvarErrorCode < 500 || mvarErrorCode >=1000)
				{
					nResult = true;
				}
			}
			return nResult;
		}

		/// <summary>
		/// Sets the API error to an unknown state
		/// </summary>
		public void ClearError()
		{
            mvarErrorCode = 0;
            // The message after clearing is whatever the resource lookup returns for code 0.
            mvarErrorMsg = mbAPIGlobal.loadErrorString(mvarErrorCode);
        }

        /// <summary>
        /// Default ctor.  
        /// </summary>
        public mbAPIErrorHandler()
		{
			ClearError();
		}

        /// <summary>
        /// Creating an mbAPIGlobal first ensures its setup has run before any handler loads error
        /// strings.
        /// </summary>
        static mbAPIErrorHandler()
		{
			new mbAPIGlobal();
		}
	}
}
