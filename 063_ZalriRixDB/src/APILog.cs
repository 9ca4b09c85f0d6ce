using System;
using System.IO;

namespace ZalriRix.DB
{
	/// <summary>
	/// Class to do logging.  This class allows you to use a simple means by which to do
	/// logging functionality.  set the file name, start logging, log many messages, end logging.  
	/// this class uses events/triggers from code to show how a method flows and what might be causing a 
	/// specific series of events.  Do NOT write your business logic in your code controlled by this class, however. 
	/// 
	/// You do NOT have to use a filename when you use this class.  If you look at the procedures, you will realize that
	/// the procedure first checks that a log file is utilized, if it is not, the class simply returns.  Thus,
	/// you may utilize this class as one single class to write log entries to anything that you desire.
	/// </summary>
	public class APILog
	{
		//holds log name
		private static String strLogName=String.Empty;
		//hold log writer
		private static StreamWriter logWriter = null;

		/// <summary>
		/// Method to check if logging is utilized correctly with a log file
		/// </summary>
		/// <returns>true or false</returns>
		public static bool IsLogging()
		{
			if (APILog.logWriter ==null)
				return(false);
			else return(true);
		}

		/// <summary>
		/// Method to set name of log file
		/// </summary>
		/// <param name="strName">path to log file</param>
		/// <returns>true or false</returns>
		public static bool setLogName(String strName)
		{
				APILog.strLogName = strName;
				return(false);
		}

		/// <summary>
		/// Method to begin logging
		/// </summary>
		/// <returns>true or false</returns>
		public static bool startLog()
		{
			bool bHasgoodFile= false;

			// A writer left open from an earlier start is closed first, so its file is released
			// before a new one is opened.
			if (APILog.logWriter != null)
				APILog.endLog();	// it was forgotten.. so shut it off
			try
			{
				// Opens strLogName for writing and replaces any existing contents of that file.
				APILog.logWriter = new StreamWriter(strLogName);
				return(true);
			}
			catch
			{
				// Any failure to open leaves logWriter null, so later logMsg and endLog calls do
				// nothing.
				bHasgoodFile=false;
				APILog.logWriter = null;
			}
			return(bHasgoodFile);
		}

		/// <summary>
		/// Method to actually write a log entry to a log file
		/// </summary>
		/// <param name="Msg">The message to write to the log</param>
		public static void logMsg(String Msg)
		{
			// The writer buffers its output, so messages may not reach the file until endLog.
			if (APILog.logWriter != null)
				APILog.logWriter.WriteLine(Msg + " " + System.DateTime.Now.ToLongTimeString());
		}

		/// <summary>
		/// To end logging
		/// </summary>
		public static void endLog()
		{
			if (APILog.logWriter != null)
			{
				APILog.logWriter.Dispose();
				// Clearing the field makes a second endLog do nothing and IsLogging return false.
				APILog.logWriter = null;
			}
		}
	}
}
