using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.Reporting;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;

using System.Windows.Forms;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing.Printing;

namespace ZalriRix.Sara
{
	/// <summary>
	/// Parses command-line arguments
	/// </summary>
	public class Arguments
	{
		
		//Variables
		StringDictionary Parameters;

		// Retrieve a parameter value if it exists 
		public string this[string Param]
		{
			get
			{
				// StringDictionary keys are case-insensitive and stored lowercased, so "/FILE" and
				// "/file" name the same entry. A missing key gives null.
				return (Parameters[Param]);
			}
		}

		// Constructor, split the arguments    
		public Arguments(string[] Args)
		{
			Parameters = new StringDictionary();

			Regex Spliter = new Regex(@"^/",
				RegexOptions.IgnoreCase | RegexOptions.Compiled);

			Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
				RegexOptions.IgnoreCase | RegexOptions.Compiled);

			string Parameter = null;
			string[] Parts;

			foreach (string Txt in Args)
			{
				// Split off a leading slash, for example "/FILE"
				Parts = Spliter.Split(Txt, 3);

				switch (Parts.Length)
				{

						// Found a value (for the last parameter) like "lalal.txt".
					case 1:
						// A bare value with no pending parameter is dropped. Only the first value
						// given for a parameter is kept, and later duplicates are ignored.
						if (Parameter != null)
						{
							if (!Parameters.ContainsKey(Parameter))
							{
								// Strips one optional quote from each end, so "'a b'" becomes "a
								// b".
								Parts[0] = Remover.Replace(Parts[0], "$1");

								Parameters.Add(Parameter, Parts[0]);
							}
							Parameter = null;
						}
						continue;

						// Found a parameter (for example "/FILE"). We just 
						// record it , and wait for the value
					case 2:
						// A parameter directly followed by another parameter is stored as a flag
						// with an empty value.
						if (Parameter != null)
						{
							if (!Parameters.ContainsKey(Parameter))
								Parameters.Add(Parameter, "");
						}
						Parameter = Parts[1];
						continue;

						// Found a parameter and a value in one; store both
					case 3:
						if (Parameter != null)
						{
							if (!Parameters.ContainsKey(Parameter))
								Parameters.Add(Parameter, "");
						}

						Parameter = Parts[1];

						if (!Parameters.ContainsKey(Parameter))
						{
							Parts[2] = Remover.Replace(Parts[2], "$1");
							Parameters.Add(Parameter, Parts[2]);
						}

						Parameter = null;
						continue;
				}
			}

			// A trailing parameter with no value is stored as a flag with an empty value.
			if (Parameter != null)
			{
				if (!Parameters.ContainsKey(Parameter))
					Parameters.Add(Parameter, "");
			}
		}

		/// <summary>
		/// After the arguments have been read from the dictionary
		/// this function can be used to determine if the parameter
		/// exists.
		/// </summary>
		/// <param name="parameter">The parameter to check for</param>        
		/// <returns>True if exists otherwise false</returns>
		public bool ContainsParameter(string parameter)
		{
			if (Parameters.ContainsKey(parameter))
				return true;

			return false;
		}
	}

	/// <summary>
	/// Buffers all events in memory while the log file is held open exclusively. CloseLogFile
	/// rewrites the whole file from the buffer, so events only reach disk if CloseLogFile runs.
	/// </summary>
	internal static class CEventHandler
	{
		private const string LOGDELIMITER = ";  ";
		private static StringBuilder _logContents = new StringBuilder();
		public static bool IsSCAConnector = false;
		public static int SCAConnectorExitCode = 0;
		private static string _SCACustomErrorFilePath = string.Empty;
		private static System.IO.FileStream _logFile;
		private static System.IO.StreamReader _logReader;

		/// <summary>
		/// Returns the fully qualified path of SARA's event filename
		/// </summary>
		/// <returns>Path as a string</returns>
		public static string GetEventLogFilePath()
		{
			return (PathHelper.UserAppDataRoot + "SaraEventLog.txt");
		}

		/// <summary>
		/// Returns the fully qualified path of SARA's old event file that used older date format
		/// </summary>
		/// <returns></returns>
		private static string GetRenamedEventLogFilePath()
		{
			return (PathHelper.UserAppDataRoot + "SARAEventLogOld.txt");
		}

		/// <summary>
		/// Keeps the eventlog file open until the SARA process is complete.  In the meantime,
		/// the _logContents StringBuilder keeps bufferring events
		/// </summary>
		public static void InitializeLogFile()
		{
			// Retry until the file can be opened, since multiple SARA runs may hold it
			bool notOpened = true;
			while (notOpened)
			{
				try
				{
					// If the event log file uses an older date format, rename it and create a new one.
					// Only done for Canada, where entries are written with ISO dates.
					if (Module1.IsCanadaLicense)
						if (LogFileUsesOlderDateFormat())
						{
							// Move file to SaraOldEventLog file
							if (System.IO.File.Exists(GetRenamedEventLogFilePath()))
								System.IO.File.Delete(GetRenamedEventLogFilePath());

							// The rename must finish before the FileStream below is opened;
							// otherwise OpenOrCreate would reopen the old-format file.
							System.IO.File.Move(GetEventLogFilePath(), GetRenamedEventLogFilePath());								
						}

					// Create a new file if none exists
					_logFile = new System.IO.FileStream(GetEventLogFilePath(), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
					notOpened = false;
				}
				catch (Exception)
				{
					// Another SARA process holds the file with FileShare.None, so this waits a
					// minute and retries without limit. Any other failure, such as a bad path,
					// also loops forever.
					System.Threading.Thread.Sleep(60000);
				}
			}

			// GetRecentEventsFromLog reads through _logFile, so the stream must be open before the
			// call below.
			_logReader = new System.IO.StreamReader(_logFile);

			// Get recent events from event log.
			List<string> recentEvents = GetRecentEventsFromLog(90);

			// add recent events back into the _logcontents and rewrite the entire file when process is complete
			if (recentEvents.Count > 0)
			{
				foreach (string wkStr in recentEvents)
					_logContents.AppendLine(wkStr);
			}
		}

		/// <summary>
		/// Clears current contents of log file and then writes the current contents of the
		/// contents.  This is done to maintain only the last 90 days of event history in the event log
		/// </summary>
		public static void CloseLogFile()
		{
			if (_logFile != null)
			{
				// Truncating the stream that is still held open keeps other processes out until
				// the rewritten contents are flushed.
				_logFile.SetLength(0); // Clear the contents of the file

				// add the current events to the log file before closing
				System.IO.StreamWriter sw = new System.IO.StreamWriter(_logFile);

				sw.Write(_logContents.ToString());

				// Closing the writer also closes _logFile. Closing the reader and the file again
				// afterwards has no further effect.
				sw.Close();
				_logReader.Close();
				_logFile.Close();
			}
		}

		/// <summary>
		/// Adds a log event
		/// </summary>
		/// <param name="enumEvtTyp">Event Types enumeration variable</param>
		public static void AddEvent(Event_Types enumEvtTyp)
		{
			AddEvent(enumEvtTyp, "");
		}

		/// <summary>
		/// Appends event text to _logContents for the current SARA process
		/// </summary>
		/// <param name="enumEvtTyp">Event_Types indicating the type of event to log</param>
		/// <param name="strDesc">A string to log</param>
		public static void AddEvent(Event_Types enumEvtTyp, string strDesc)
		{
			string strReportName = string.Empty;
			try
			{
				string strRecnum;

				strReportName = GlobalValues.strReportRecord;

				string strDataPath = DataFunctions.GetDataPath();

				// Assumes the data path ends with a separator, so "C:\Data\Acme\" yields company
				// "Acme". A path of length 0 throws, and the outer catch then sets exit code 3.
				string strCompany = strDataPath.Substring(0, strDataPath.Length - 1);
				strCompany = strCompany.Substring(strCompany.LastIndexOf(@"\") + 1);
				string strDate;

				string strLogString;
				string strDescription = string.Empty;
				string strError = string.Empty;

				// Canada writes the event date in ISO format
				if (Module1.IsCanadaLicense)
				{		
					DateTime myDateTime = DateTime.Now;
					string sortDate = myDateTime.Date.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));				
					string sortTime = DateTime.Now.ToLongTimeString();
					strDate = sortDate + " " + sortTime;
				}
				else
					strDate = MBDate.CurDateTimeNow();

				switch (enumEvtTyp)
				{
					case Event_Types.ReportStarted:
						strDescription = "=== Report processing started";
						break;
					case Event_Types.ReportCompleted:
						strDescription = "=== Report processing completed";
						break;
					case Event_Types.ReportUserCanceled:
						strDescription = "+++ Report processing cancelled by the user";
						break;
					case Event_Types.NoRecordsFound:
						strDescription = "No records found for the report";
						// The exit codes form a ranking: 1 means no records, 2 means the company
						// is opened exclusively, and 3 means an error. The last event logged wins.
						CEventHandler.SCAConnectorExitCode = 1; break;
					case Event_Types.ReportPrintSpoolerConflict:
						strDescription = "Report processing cancelled due to print spooler conflict";
						strError = strDescription;
						CEventHandler.SCAConnectorExitCode = 3; break;
					case Event_Types.ReportCustomErrorMsg:
					case Event_Types.Warning:
						{
							if (enumEvtTyp == Event_Types.ReportCustomErrorMsg)
							{
								CEventHandler.SCAConnectorExitCode = 3;
							}
							string theErr = strDesc;

							// Drops text up to and including the 11-character "was thrown.", so
							// "Exception of type X was thrown. Disk full" becomes " Disk full".
							int wkPos = theErr.IndexOf("was thrown.");
							if (wkPos >= 0)
							{
								theErr = theErr.Substring(wkPos + 11);
							}
						
							strDescription = theErr.Replace("\r\n","");
							strError = strDescription;
						}
						break;
					case Event_Types.CompanyOpenedExclusive:
						strDescription = "Company database was opened with exclusive access by another user";
						CEventHandler.SCAConnectorExitCode = 2; break;
				}
				// In connector mode nothing goes to the event log. Only events with error text are
				// appended to the SARA_ERROR file.
				if (!IsSCAConnector)
				{
					if (strDescription.EndsWith("."))
						strDescription = strDescription.Substring(0, strDescription.Length - 1);

					// Each event performs a database lookup of the report's record number by its
					// title.
					strRecnum = CBFunctions.Dbs_Get_Fld(strDataPath, "rptscd", "rptttl", strReportName, "recnum");
					strLogString = strDate + LOGDELIMITER + strCompany + LOGDELIMITER + GlobalValues.strUserID + LOGDELIMITER + strReportName + LOGDELIMITER + strRecnum + LOGDELIMITER + strDescription;

					_logContents.AppendLine(strLogString);
				}
				else //Puts away the custom error event if any. only write a custom error if event.description is not empty
				{
					if (strError.Length > 0)
					{
						try
						{
							// If SetCustomErrorPath was never called, the path is empty, the
							// constructor throws, and the error is silently lost.
							System.IO.StreamWriter sw2 = new System.IO.StreamWriter(_SCACustomErrorFilePath, true, System.Text.Encoding.Default);
							sw2.WriteLine(strError.ToString());
							sw2.Close();
						}
						catch ( Exception )
						{
						}
					}
				}
			}
			catch 
			{
				// Any failure while building the event, including the data path or database
				// lookup, counts as an error for the connector exit code.
				CEventHandler.SCAConnectorExitCode = 3; 
			}
		}

		/// <summary>
		/// Returns a list of all event lines for the given number of past days.
		/// </summary>
		/// <returns>List populated with lines</returns>
		public static List<string> GetRecentEventsFromLog(int numberOfDays)
		{
			List<string> recentLines = new List<string>();
			DateTime cutoffDate = System.DateTime.Today.AddDays(-numberOfDays);

			// convert the MM/dd/yyyy to yyyy-MM-dd format regardless of SDE setting
			string cutoffDateStr = cutoffDate.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
			// Round-tripping through the yyyy-MM-dd string leaves only the date part of Today
			// minus numberOfDays. For 90 days from 2020-06-01, the cutoff is 2020-03-03 00:00.
			DateTime.TryParseExact(cutoffDateStr, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out cutoffDate);

			string strLogFile = GetEventLogFilePath();

			try
			{
				// Reads from the current position of the shared stream, which is the start of the
				// file immediately after InitializeLogFile opens it.
				_logReader = new System.IO.StreamReader(_logFile);

				while (!_logReader.EndOfStream)
				{
					string thisLine = _logReader.ReadLine();
					string wkString = thisLine;

					// convert original format into new format
					if (wkString.StartsWith("\"") && wkString.EndsWith("\""))
					{
						// strip leading and trailing quote marks
						wkString = wkString.Substring(1, wkString.Length - 2);
						// Fixed-width quoted lines: date in columns 0-9, company in 10-59, time in
						// 60-76, description from 77. A shorter line throws, which ends the whole
						// read through the catch.
						string eventDate = wkString.Substring(0, 10).Trim();
						string eventCompany = wkString.Substring(10, 50).Trim();
						string eventTime = wkString.Substring(60, 17) + ":00";
						eventTime = eventTime.Replace("  ", " ");
						string eventDescrip = wkString.Substring(77).Trim();
						string eventRecord = string.Empty;
						string eventUser = string.Empty;

						// Converted lines keep no date filter, and the date is placed in the
						// report-name position.
						string strNewLogString = eventTime + LOGDELIMITER + eventCompany + LOGDELIMITER + eventUser + LOGDELIMITER + eventDate + LOGDELIMITER + eventRecord + LOGDELIMITER + eventDescrip;
						recentLines.Add(strNewLogString);
						
					}
					else
					{
						string wkDateStr = MBString.Str_Nxt_Stx(ref wkString, " ").Trim();

						// Skip any line that doesn't make with a date string
						if (MBDate.MbIsDate(wkDateStr))
						{
							DateTime eventDate;

							// Convert original string to a DateTime value
							// for comparision with the cutoffDate
							
							if ( Module1.IsCanadaLicense )
								DateTime.TryParseExact(wkDateStr, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out eventDate);
							else
								eventDate = MBDate.Parse(wkDateStr);

							// append only to events newer than cutoffdate
							if (eventDate >= cutoffDate)
								recentLines.Add(thisLine);
						}
					}
				}
			}
			catch ( Exception ex )
			{
				// Logging the read error appends to _logContents, which InitializeLogFile then
				// extends with the lines read before the failure.
				AddEvent(Event_Types.ReportCustomErrorMsg, "Error opening scheduled report event file: \r\n" + ex.Message);
			}

			return recentLines;

		}

		/// <summary>
		/// Sets the output path for SARA_ERROR files when programming is in NonInteractive mode
		/// </summary>
		/// <param name="reportOutputPath"></param>
		public static void SetCustomErrorPath(string reportOutputPath)
		{
			// Lowercases the whole path, so "C:\Out\Rep.PDF" becomes "c:\out\rep.SARA_ERROR". A
			// path without ".pdf" is used unchanged as the error file.
			_SCACustomErrorFilePath = reportOutputPath.ToLower().Replace(".pdf", ".SARA_ERROR");
		}

		/// <summary>
		/// Determines if the event log file uses a slash-separated date format, which will cause issues
		/// with the logging subunit
		/// </summary>
		/// <returns></returns>
		private static bool LogFileUsesOlderDateFormat()
		{
			bool isOldFormat=false;
			string thisLine=string.Empty;
			// open file with read access shared between application instances
			System.IO.FileStream wkLogFile = new System.IO.FileStream(GetEventLogFilePath(), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			System.IO.StreamReader wkLogReader = new System.IO.StreamReader(wkLogFile);

			while ((thisLine = wkLogReader.ReadLine()) != null)
			{

				// filter out blank lines files
				string wkString = thisLine;
				string wkDateStr = MBString.Str_Nxt_Stx(ref wkString, " ").Trim();

				// Only the first line decides the format. An empty first line, or an empty file,
				// counts as the new format.
				if (!(wkDateStr.Length > 0))
					break;

				isOldFormat = (wkDateStr.Contains("/"));
				break;
			}

			wkLogReader.Close();
			wkLogFile.Close();

			return isOldFormat;
		}
	}

	/// <summary>
	/// Scheduling check used by reports in place of the CScheduleReport class
	/// </summary>
	internal class cNoSchedule
	{
		/// <summary>
		/// Returns whether the given report can be scheduled.
		/// </summary>
		/// <param name="ReportName">Name of the report</param>
		/// <returns>true if the report can be scheduled</returns>
		public bool Can_Schedule_Report(string ReportName)
		{
			return ReportUtilities.CanScheduleReport( ReportName );
		}
	}

}
