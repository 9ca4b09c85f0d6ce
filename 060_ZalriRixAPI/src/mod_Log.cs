using System;
using System.IO;
using System.Text;

namespace ZalriRix.API
{
    // Module mod_log
	internal class mod_log
	{
		#region "mod_log_general"

		public static bool IsLogging()
		{
			return ( logWriter != null);
		}

		#endregion

		#region "mod_log_variables"

		private static String strLogName = String.Empty;
		private static StreamWriter logWriter;


		#endregion

		static mod_log()
		{
			new mbAPIGlobal();
		}

		/// <summary>
		/// Only stores the name, and it always returns false. It takes effect at the next startLog.
		/// </summary>
		public static bool setLogName(string strName)
		{
			strLogName = strName;
			return false;
		}

		public static bool startLog()
		{

			bool functionReturnValue = false;
			if ( logWriter != null ) {

				//if log is open, close it first and then open it

				endLog();
			}

			try {
				// This overwrites an existing file. On failure logging stays off and logMsg writes
				// nothing.
				logWriter = new StreamWriter( strLogName );
				return true;
			}
			catch {
				functionReturnValue = false;
				logWriter = null;
			}
			return functionReturnValue;
		}

		// Routine will log a message to the log
		public static void logMsg(string Msg)
		{
			if ( !((logWriter == null)) ) {
				logWriter.WriteLine(Msg + " " + DateTime.Now.ToLongTimeString());
			}
		}

		public static void endLog()
		{
			try {
				if ( logWriter != null ) {
					logWriter.Dispose();
					logWriter = null;
					// A log with an empty or missing first line is deleted, so a run that logged
					// nothing leaves no file. Errors here are swallowed.
					using(var sr = new StreamReader(strLogName, Encoding.Default)) {
						String line = sr.ReadLine();
						sr.Close();
						//if it is the only string in file, delete the file
						if( line == null || line.Length == 0 ) {
							File.Delete(strLogName);
						}
					}
				}
			}
			catch {
			}
		}
	}
}
