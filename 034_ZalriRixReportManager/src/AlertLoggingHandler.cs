/*
 * Keeps two text event logs, an alert log under the login's app-data folder and a startup log
 * under the local app-data root. Each log is held as an exclusively opened file plus an in-memory
 * StringBuilder. The Initialize methods open the file and reload only entries from the last 60 or
 * 90 days into the buffer. AddEvent appends new lines to one buffer or the other, and the Close
 * methods truncate the file and write the buffer back, so older entries drop out on each cycle.
 * The GetRecentEvents methods parse the same ';  '-delimited layout that AddEvent writes, and
 * filter it for display.
 */
using Sage.Diagnostics;
using Sage.Environment;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace ZalriRix.ReportManager
{
	public static class AlertLoggingHandler
	{
		public static string GetEventLogFilePath(string loginName)
		{
			return PathHelper.UserAppDataRootSQL(loginName) + "SaamEventLog.txt";
		}

		/// <summary>
		/// Destination for a log whose dates use the older slash format. Any earlier copy is
		/// deleted before the move, so only one old log is kept.
		/// </summary>
		private static string GetRenamedEventLogFilePath(string loginName)
		{
			return PathHelper.UserAppDataRootSQL(loginName) + "SaamEventLogOld.txt";
		}

		/// <summary>
		/// Opens the alert log for exclusive read/write and loads the last LOG_EVENT_DURATION days
		/// into _logContents. It must come before any AddEvent call whose entries should survive
		/// CloseLogFile.
		/// </summary>
		public static void InitializeLogFile(string loginName)
		{
			bool init = true;

			// The loop retries every 60 seconds with no limit until the file opens, so a file held
			// by another process blocks this call until it is released.
			while (init)
			{
				try
				{
					// A log whose first date contains '/' is moved aside so the new log starts
					// empty. This check opens and closes the file itself, so it must run before
					// the exclusive stream below is created.
					if (GlobalValues.IsCanadaVersion && LogFileUsesOlderDateFormat(loginName))
					{
						if(File.Exists(GetRenamedEventLogFilePath(loginName)))
						{
							File.Delete(GetRenamedEventLogFilePath(loginName));
						}
						File.Move(GetEventLogFilePath(loginName), GetRenamedEventLogFilePath(loginName));
					}

					// FileShare.None keeps other openers out until CloseLogFile, and OpenOrCreate
					// starts an empty file when none exists.
					_logFile = new FileStream(GetEventLogFilePath(loginName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

					init = false;
				}
				catch (Exception x)
				{
					Log.Exception(x);

					Thread.Sleep(60000);
				}
			}

			if (_logFile != null)
			{
				// GetRecentEventsFromLog sees _logFile set and reads through this stream instead
				// of opening the path again, which the exclusive share mode would refuse.
				_logReader = new StreamReader(_logFile);

				// An empty company name makes the reader return whole raw lines, so reloaded
				// entries keep their stored format. Lines older than 60 days, or without a
				// recognised date, are not reloaded and are gone after the next CloseLogFile.
				List<string> logEvents = GetRecentEventsFromLog(loginName, LOG_EVENT_DURATION);

				if (logEvents.Count > 0)
				{
					foreach (string s in logEvents)
					{
						_logContents.AppendLine(s);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the file's contents with the buffer. Truncating to zero length first stops
		/// bytes from a longer old file from remaining after the new text. The fields are reset so
		/// a later InitializeLogFile starts with an empty buffer.
		/// </summary>
		public static void CloseLogFile()
		{
			if (_logFile != null)
			{
				_logFile.SetLength(0);

				StreamWriter writer = new StreamWriter(_logFile);
				writer.Write(_logContents.ToString());
				writer.Close();

				_logReader?.Close();

				_logFile.Close();
				_logContents.Length = 0;
				_logReader = null;
				_logFile = null;
			}
		}

		/// <summary>
		/// Opens the alert log read-only and exclusively, after the same old-format rename as
		/// InitializeLogFile, and returns whether that succeeded. It tries only once and does not
		/// load the buffer, so reads then go through GetRecentEventsFromLog using this stream.
		/// </summary>
		public static bool InitializeLogReader(string loginName)
		{
			bool fileOpenError = true;

			try
			{
				if (GlobalValues.IsCanadaVersion && LogFileUsesOlderDateFormat(loginName))
				{
					if(File.Exists(GetRenamedEventLogFilePath(loginName)))
					{
						File.Delete(GetRenamedEventLogFilePath(loginName));
					}
					File.Move(GetEventLogFilePath(loginName), GetRenamedEventLogFilePath(loginName));
				}

				_logFile = new FileStream(GetEventLogFilePath(loginName), FileMode.OpenOrCreate, FileAccess.Read, FileShare.None);

				fileOpenError = false;
			}
			catch (Exception x)
			{
				Log.Exception(x);
			}
			return !fileOpenError;
		}

		/// <summary>
		/// Closes the handle without writing anything back; nothing in _logContents reaches the
		/// file on this path.
		/// </summary>
		public static void CloseLogReader()
		{
			_logReader?.Close();

			if (_logFile != null)
			{
				_logFile.Close();
			}
			_logReader = null;
			_logFile = null;
		}

		/// <summary>
		/// The shorter overloads pass empty strings for the omitted parts, so an empty alert name
		/// leaves the alert column out of the line.
		/// </summary>
		public static void AddEvent(EventTypes eventType)
		{
			AddEvent(eventType, string.Empty, string.Empty);
		}

		public static void AddEvent(EventTypes eventType, string customDescription)
		{
			AddEvent(eventType, customDescription, string.Empty);
		}

		public static void AddEvent(EventTypes eventType, string customDescription, string alertName)
		{
			AddEvent(eventType, customDescription, alertName, string.Empty);
		}

		/// <summary>
		/// Builds one line and appends it to a buffer only; nothing reaches disk until CloseLogFile
		/// or CloseStartupLogFile. Any exception, including one from the database lookup, is logged
		/// and the event is dropped.
		/// </summary>
		public static void AddEvent(EventTypes eventType, string customDescription, string alertName, string otherUsersDashboard)
		{
			string userName = string.Empty;
			string companyName = string.Empty;
			string description = string.Empty;
			string logTime = string.Empty;
			string result = string.Empty;
			string entryToLog = string.Empty;

			try
			{
				// Canadian builds write the date as yyyy-MM-dd under en-US so that the reader's
				// TryParseExact and the '/' old-format test work. Other builds use MBDate's
				// format, which the reader parses with MBDate.Parse.
				if (GlobalValues.IsCanadaVersion)
				{
					DateTime logCreateTime = DateTime.Now;

					//2014-09-02 Always log the date in US format.
					logCreateTime = logCreateTime.Date;
					string logCreateDate = logCreateTime.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN));

					string logCreateDateTime = DateTime.Now.ToLongTimeString();

					// One space separates the date from the time, and the time ends with the
					// delimiter, matching how the readers split the first two fields.
					logTime = logCreateDate + " " + logCreateDateTime + LOGDELIMITER;
				}
				else
				{
					logTime = MBDate.CurDateTimeNow() + LOGDELIMITER;
				}

				// An alert column is added only when a name is given; readers detect its absence
				// by an empty sixth field.
				if (alertName.Length > 0)
				{
					userName = alertName + LOGDELIMITER;
				}

				switch (eventType)
				{
					case EventTypes.ProcessStarted:
						result = "=== Processing started: " + customDescription;
						break;

					case EventTypes.ProcessCanceled:
						result = "+++ Processing canceled by user: Not all alerts were processed";
						break;

					case EventTypes.ProcessCompleted:
						result = "=== Processing completed";
						break;

					case EventTypes.AlertDisabled:
						result = "Alert disabled";
						break;

					case EventTypes.AlertSnoozed:
						result = "Alert snoozed until " + customDescription;
						break;

					case EventTypes.AlertNotDue:
						result = "Alert not scheduled until " + customDescription;
						break;

					case EventTypes.RecordsFound:
						result = customDescription + " record(s) found to report";
						break;

					case EventTypes.RecordsNotFound:
						result = "No records found to report";
						break;

					case EventTypes.CustomErrorMsg:
						// Keeps only the text after the first 'was thrown.' (11 characters) and
						// drops CRLF pairs so the message stays on one log line. For example,
						// "Exception of type 'E' was thrown. Disk full" becomes " Disk full",
						// which the reader trims.
						int errIndex = customDescription.IndexOf("was thrown.");
						if (errIndex >= 0)
						{
							customDescription = customDescription.Substring(errIndex + 11);
						}
						result = customDescription.Replace("\r\n", "");
						break;

					case EventTypes.CompanyOpenedExclusive:
						result = "Unable to process alerts: The company data " + customDescription + " was opened with exclusive access";
						break;

					case EventTypes.InvalidDatabaseConnection:
						result = "Unable to process alerts: The database connection was invalid";
						// Here the description carries a company name rather than message text,
						// and it fills the startup log's company column.
						companyName = customDescription;
						break;

					case EventTypes.CompanyNeedsUpgradeScript:
						result = "Unable to process alerts: The database needs to be upgraded";
						companyName = customDescription;
						break;

					case EventTypes.ProgramVersionMismatch:
						result = "Unable to process alerts: The alert processing program version does not match the Sage 100 Contractor program version";
						companyName = customDescription;
						break;

					case EventTypes.NotificationSentToMyDashboard:
						result = "Notification sent to my dashboard";
						break;

					case EventTypes.NotificationSentToOtherDashboard:
						result = "Notification sent to " + otherUsersDashboard + "'s dashboard";
						break;

					case EventTypes.NotificationSentToEmail:
						result = "Notification emailed";
						break;

					case EventTypes.NotificationMyDashboardFailed:
						result = "Failure sending notification to my dashboard";
						break;

					case EventTypes.NotificationOtherDashboardFailed:
						result = "Failure sending notification to " + otherUsersDashboard + "'s dashboard";
						break;

					case EventTypes.NotificationEmailFailed:
						result = "Failure sending notification email: " + customDescription;
						break;

					case EventTypes.SecurityViolation:
						result = "Failure running alert query: " + customDescription;
						break;

					case EventTypes.SQLServerVersionNotMinimum:
						result = "Unable to process alerts: The SQL Server version dosen't the minimum standards";
						break;

					case EventTypes.CommandLineParseError:
					case EventTypes.SQLServerDataUpdateError:
						result = "Unable to process alerts: " + customDescription;
						break;
				}
				// Removes one trailing period, so "Alert snoozed until X." becomes "Alert snoozed
				// until X". Event types not listed in the switch leave result empty.
				if (result.EndsWith(".") == true)
				{
					result = result.Substring(0, result.Length - 1);
				}

				bool _logToStartupLog = false;
				// These four events go to the startup log, which has no user or alert columns.
				// Their company column is empty except for InvalidDatabaseConnection, and
				// GetRecentEventsFromStartupLog shows entries with an empty company for every
				// company.
				if (eventType == EventTypes.InvalidDatabaseConnection ||
					eventType == EventTypes.SQLServerVersionNotMinimum ||
					eventType == EventTypes.CommandLineParseError ||
					eventType == EventTypes.SQLServerDataUpdateError)
				{
					_logToStartupLog = true;
					entryToLog = logTime + companyName + LOGDELIMITER + result;
				}
				else
				{
					// Other events take the open database's name and the current user ID, giving
					// date time; company; user; [alert; ]text, which GetRecentEventsFromLog
					// filters on.
					companyName = DatabaseConnection.singleton.Database.Name + LOGDELIMITER;
					description = GlobalValues.strUserID + LOGDELIMITER;
					entryToLog = logTime + companyName + description + userName + result;
				}

				if (_logToStartupLog)
				{
					_startupLogContents.AppendLine(entryToLog);
				}
				else
				{
					_logContents.AppendLine(entryToLog);
				}
			}
			catch (Exception x)
			{
				Log.Exception(x);
			}
		}

		public static List<string> GetRecentEventsFromLog(string userName, int numberOfDays)
		{
			// This is the reload form used by InitializeLogFile: an empty company and alert mean
			// every dated line in range is returned unchanged.
			return GetRecentEventsFromLog(string.Empty, userName, string.Empty, numberOfDays, false);
		}

		/// <summary>
		/// Retrieves events from the log file for the given date range
		/// </summary>
		/// <param name="numberOfDays">Retrieves events for the given day range</param>
		/// <param name="formatDate">If true, format the date in the current locale's date format</param>
		public static List<string> GetRecentEventsFromLog(string companyName, string userName, string alertName, int numberOfDays, bool formatDate)
		{
			List<string> events = new List<string>();
			string file = GetEventLogFilePath(userName);

			// The cutoff is round-tripped through the same yyyy-MM-dd text the log uses, giving
			// midnight of the day numberOfDays before today. With 60, an entry dated exactly 60
			// days ago is still kept by the >= test below.
			DateTime daysAgo = DateTime.Today.AddDays(-numberOfDays);
			string daysAgoStr = daysAgo.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN));
			DateTime.TryParseExact(daysAgoStr, "yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN), DateTimeStyles.None, out daysAgo);

			if (File.Exists(file))
			{
				// While the log is held open exclusively, the reader must reuse that stream and
				// reads from its current position. Otherwise the file is opened by path here and
				// closed at the end.
				if (_logFile != null)
				{
					_logReader = new StreamReader(_logFile);
				}
				else
				{
					_logReader = new StreamReader(file);
				}

				while (!_logReader.EndOfStream)
				{
					string data = _logReader.ReadLine();
					string rawData = data;
					// Fields are cut in the order AddEvent writes them: the date up to the first
					// space, then time, company, user, alert and description, each up to a
					// delimiter and trimmed.
					string date = MBString.Str_Nxt_Stx(ref rawData, " ").Trim();
					string time = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();
					string company = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();
					string user = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();
					string alert = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();
					string desc = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();

					// Entries written without an alert name have one field fewer, so their text
					// lands in the alert slot; shifting it keeps desc as the message in both
					// layouts.
					if (desc.Length == 0)
					{
						desc = alert;
						alert = string.Empty;
					}

					// Lines whose first token is not a date are skipped entirely.
					if (MBDate.MbIsDate(date))
					{
						DateTime dhDate;
						if (GlobalValues.IsCanadaVersion)
						{
							// If this parse fails, dhDate is DateTime.MinValue, so the line falls
							// before the cutoff and is skipped.
							DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN), DateTimeStyles.None, out dhDate);
							if (formatDate)
							{
								date = MBDate.FormatDate(dhDate);
							}
						}
						else
						{
							dhDate = MBDate.Parse(date);
						}
						if (dhDate >= daysAgo)
						{
							// An empty company returns the raw line unfiltered. Otherwise company
							// and user must match case-insensitively, and a non-empty alertName
							// must match as well.
							if (companyName.Length == 0)
							{
								events.Add(data);
							}
							else if (company.ToUpper() == companyName.ToUpper() && user.ToUpper() == userName.ToUpper())
							{
								if (alertName.Length == 0 || alert.ToUpper() == alertName.ToUpper())
								{
									// When Machine's cloud check is true, the stored time is taken
									// as UTC on the entry's date and shown in local time,
									// replacing both the date and time text.
									if (Machine.IsSageCloud())
									{
										TimeSpan? utcTime = MBDate.GetTimeFromString(time);

										if (utcTime.HasValue)
										{
											TimeSpan thisTimeLocal = utcTime.Value;
											DateTime dateTimeUtc = new DateTime(dhDate.Year, dhDate.Month, dhDate.Day, thisTimeLocal.Hours, thisTimeLocal.Minutes, thisTimeLocal.Seconds, DateTimeKind.Utc);
											DateTime dateTimeLocal = TimeZoneInfo.ConvertTimeFromUtc(dateTimeUtc, TimeZoneInfo.Local);

											date = MBDate.FormatDate(dateTimeLocal);
											time = dateTimeLocal.ToLongTimeString();
										}
									}

									StringBuilder sb = new StringBuilder();
									sb.Append(date + " " + time + LOGDELIMITER);
									// The alert column is kept only when the results are not
									// already limited to one alert.
									if (alertName.Length == 0 && alert.Length > 0)
									{
										sb.Append(alert + LOGDELIMITER);
									}
									sb.Append(desc);
									events.Add(sb.ToString());
								}
							}
						}
					}
				}

				if (_logFile == null)
				{
					_logReader.Close();
				}
			}
			return events;
		}

		/// <summary>
		/// Only the first line is inspected: a date token containing '/' marks the whole file as
		/// old format, and an empty or missing first line gives false. Because of OpenOrCreate, the
		/// file exists after this call.
		/// </summary>
		private static bool LogFileUsesOlderDateFormat(string loginName)
		{
			bool usesOldFormatDate = false;

			using (FileStream saamEventLogFile = new FileStream(GetEventLogFilePath(loginName), FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read))
			{
				using (StreamReader reader = new StreamReader(saamEventLogFile))
				{
					string currLine = string.Empty;
					while ((currLine = reader.ReadLine()) != null)
					{
						string rawData = currLine;
						string date = MBString.Str_Nxt_Stx(ref rawData, " ").Trim();

						if (date.Length == 0)
						{
							break;
						}

						usesOldFormatDate = date.Contains("/");

						//Don't need to check the entire log file to fined one entry with the old date format
						break;
					}
				}
			}

			return usesOldFormatDate;
		}

		public static string GetStartupEventLogFilePath()
		{
			// Unlike the alert log, this path does not depend on the login.
			return PathHelper.UserLocalAppDataRootSQL + STARTUP_EVENT_LOGFILE;
		}

		/// <summary>
		/// Uses the same retry-and-reload sequence as InitializeLogFile, for the startup log, with
		/// a 90-day window and no old-format rename.
		/// </summary>
		public static void InitializeStartupLogFile()
		{
			bool init = true;

			while (init)
			{
				try
				{
					_startupLogFile = new FileStream(GetStartupEventLogFilePath(), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

					init = false;
				}
				catch (Exception x)
				{
					Log.Exception(x);

					Thread.Sleep(60000);
				}
			}

			if (_startupLogFile != null)
			{
				_startupLogReader = new StreamReader(_startupLogFile);

				List<string> logEvents = GetRecentEventsFromStartupLog(string.Empty, START_UP_LOG_EVENT_DURATION, false);

				if (logEvents.Count > 0)
				{
					foreach (string s in logEvents)
					{
						_startupLogContents.AppendLine(s);
					}
				}
			}
		}

		/// <summary>
		/// Retrieves events from the startup log file for the given date range
		/// </summary>
		/// <param name="numberOfDays">Retrieves events for the given day range</param>
		/// <param name="formatDate">If true, format the date in the current locale's date format</param>
		public static List<string> GetRecentEventsFromStartupLog(string companyName, int numberOfDays, bool formatDate)
		{
			List<string> events = new List<string>();
			string file = GetStartupEventLogFilePath();

			DateTime daysAgo = DateTime.Today.AddDays(-numberOfDays);
			string daysAgoStr = daysAgo.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN));
			DateTime.TryParseExact(daysAgoStr, "yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN), DateTimeStyles.None, out daysAgo);

			if (File.Exists(file))
			{
				if (_startupLogFile != null)
				{
					_startupLogReader = new StreamReader(_startupLogFile);
				}
				else
				{
					_startupLogReader = new StreamReader(file);
				}

				while (!_startupLogReader.EndOfStream)
				{
					string data = _startupLogReader.ReadLine();
					string rawData = data;
					// Startup lines hold only date, time, company and description, as AddEvent
					// writes them for the four startup events.
					string date = MBString.Str_Nxt_Stx(ref rawData, " ").Trim();
					string time = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();
					string company = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();
					string desc = MBString.Str_Nxt_Stx(ref rawData, LOGDELIMITER).Trim();

					if (MBDate.MbIsDate(date))
					{
						DateTime dhDate;
						if (GlobalValues.IsCanadaVersion)
						{
							DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.GetCultureInfo(CURRENT_LANG_EN), DateTimeStyles.None, out dhDate);
							if (formatDate)
							{
								date = MBDate.FormatDate(dhDate);
							}
						}
						else
						{
							dhDate = MBDate.Parse(date);
						}
						if (dhDate >= daysAgo)
						{
							//2015-02-19 Show any entries for the supplied company name or any entries registered against all companies
							// An empty company returns the raw lines; InitializeStartupLogFile uses this to
							// reload the file.
							if (companyName.Length == 0)
							{
								events.Add(data);
							}
							else if (company.ToUpper() == companyName.ToUpper() || company.Length == 0)
							{
								if (Machine.IsSageCloud())
								{
									TimeSpan? utcTime = MBDate.GetTimeFromString(time);

									if (utcTime.HasValue)
									{
										TimeSpan thisTimeLocal = utcTime.Value;
										DateTime dateTimeUtc = new DateTime(dhDate.Year, dhDate.Month, dhDate.Day, thisTimeLocal.Hours, thisTimeLocal.Minutes, thisTimeLocal.Seconds, DateTimeKind.Utc);
										DateTime dateTimeLocal = TimeZoneInfo.ConvertTimeFromUtc(dateTimeUtc, TimeZoneInfo.Local);

										date = MBDate.FormatDate(dateTimeLocal);
										time = dateTimeLocal.ToLongTimeString();
									}
								}

								StringBuilder sb = new StringBuilder();
								sb.Append(date + " " + time + LOGDELIMITER);
								sb.Append(desc);
								events.Add(sb.ToString());
							}
						}
					}
				}

				if (_startupLogFile == null)
				{
					_startupLogReader.Close();
				}
			}
			return events;
		}

		/// <summary>
		/// Writes the buffer over the file the same way CloseLogFile does, but leaves the fields
		/// and _startupLogContents as they are.
		/// </summary>
		public static void CloseStartupLogFile()
		{
			if (_startupLogFile != null)
			{
				_startupLogFile.SetLength(0);

				StreamWriter writer = new StreamWriter(_startupLogFile);
				writer.Write(_startupLogContents.ToString());
				writer.Close();

				_startupLogReader?.Close();

				_startupLogFile.Close();
			}
		}

		/// <summary>
		/// Makes a single exclusive read-only attempt and returns false after logging if the file
		/// cannot be opened.
		/// </summary>
		public static bool InitializeStartupLogReader()
		{
			bool fileOpenError = true;

			try
			{
				_startupLogFile = new FileStream(GetStartupEventLogFilePath(), FileMode.OpenOrCreate, FileAccess.Read, FileShare.None);

				fileOpenError = false;
			}
			catch (Exception x)
			{
				Log.Exception(x);
			}
			return !fileOpenError;
		}

		public static void CloseStartupLogReader()
		{
			_startupLogReader?.Close();

			if (_startupLogFile != null)
			{
				_startupLogFile.Close();
			}
		}

		/// <summary>
		/// Shared alert-log state: the exclusive stream, the reader over it, and the buffered lines
		/// that CloseLogFile writes back. All three are static, so every caller in the process
		/// shares one open log.
		/// </summary>
		private static FileStream _logFile = null;
		private static StreamReader _logReader = null;
		private static StringBuilder _logContents = new StringBuilder();

		private static FileStream _startupLogFile = null;
		private static StreamReader _startupLogReader = null;
		private static StringBuilder _startupLogContents = new StringBuilder();

		/// <summary>
		/// Separator between fields. The readers split on this exact text and then trim, so
		/// changing it makes existing log lines unreadable to the GetRecentEvents methods.
		/// </summary>
		private const string LOGDELIMITER = ";  ";
		/// <summary>
		/// Days of history kept when the alert log and the startup log are reloaded.
		/// </summary>
		private const int LOG_EVENT_DURATION = 60;
		private const int START_UP_LOG_EVENT_DURATION = 90;
		private const string CURRENT_LANG_EN = "en-US";
		private const string STARTUP_EVENT_LOGFILE = "SaamInitializationEventLog.txt";
	}
}
