namespace ZalriRix.API
{
	/// <summary>
	/// This exists to define API side error codes.
	/// </summary>
	internal class mbApiErrCodes
	{
        public const string eStatusInfo = "Info";
        public const string eStatusWarning = "Warning";
        public const string eStatusError = "Error";

        /// <summary>
        /// Creating an mbAPIGlobal here makes its setup run before these constants' class is first
        /// used.
        /// </summary>
        static mbApiErrCodes()
		{
			new mbAPIGlobal();
		}
	}
}
