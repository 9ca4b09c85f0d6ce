/*
 * Buffers alert-processing events in memory and saves them to a per-user text log, dropping
 * entries older than sixty days each time the log is rewritten. The expected order is
 * InitializeLogFile, then any number of AddEvent calls, then CloseLogFile. InitializeLogFile locks
 * the file exclusively and fills the static buffer with the recent entries that
 * GetRecentEventsFromLog reads back. CloseLogFile truncates the file and writes the whole buffer
 * into it. InitializeLogReader and CloseLogReader give a read-only exclusive open for callers that
 * only query the log. All state is static and shared by every caller, and each entry is one line
 * of fields joined by LOGDELIMITER.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.ReportManager
{
    public static class AlertLoggingHandler
    {
        #region GlobalVariables

        /// <summary>
        /// The open log stream. While it is non-null, GetRecentEventsFromLog reads through it
        /// instead of opening the file by path, and CloseLogFile writes through it.
        /// </summary>
        private static FileStream _logFile = null;
        /// <summary>
        /// Reader over the log. GetRecentEventsFromLog replaces it on each call, and only closes it
        /// there when _logFile is null.
        /// </summary>
        private static StreamReader _logReader = null;
        /// <summary>
        /// The full text that CloseLogFile writes back, one entry per line. AddEvent only appends
        /// here, so nothing reaches disk until CloseLogFile runs.
        /// </summary>
        private static StringBuilder _logContents = new StringBuilder();

        /// <summary>
        /// Separator between the fields of an entry: a semicolon followed by two spaces. AddEvent
        /// writes with it and GetRecentEventsFromLog splits on it, then trims each field.
        /// </summary>
        private const string LOGDELIMITER = ";  ";

        #endregion GlobalUltilities

        /// <summary>
        /// The file name is appended directly to UserAppDataRoot, with no separator added here.
        /// </summary>
        public static string GetEventLogFilePath()
        {
            return PathHelper.UserAppDataRoot + "SaamEventLog.txt";
        }
        /// <summary>
        /// Destination for a log in the older date format. Any earlier file there is deleted before
        /// the move, so only one such copy is kept.
        /// </summary>
        private static string GetRenamedEventLogFilePath()
        {
            return PathHelper.UserAppDataRoot + "SaamEventLogOld.txt";
        }

        #region Write Log File

        /// <summary>
        /// Retries forever: any exception in the rename or the open, not only a lock held
        /// elsewhere, sleeps a minute and starts the loop again, so a lasting failure blocks the
        /// calling thread.
        /// </summary>
        public static void InitializeLogFile()
        {
            bool tryAgain = true;
            while (tryAgain)    // Continue to try opening log file until no other thread has lock on it
            {
                try
                {
                    // The format check opens and closes its own stream, so it has to run before
                    // the exclusive open below. Moving the old file away makes the open create a
                    // fresh log in the new format.
                    if (GlobalValues.IsCanadaVersion && LogFileUsesOlderDateFormat())
                    {
                        if (File.Exists(GetRenamedEventLogFilePath()))
                            File.Delete(GetRenamedEventLogFilePath());
                        File.Move(GetEventLogFilePath(), GetRenamedEventLogFilePath());
                    }

                    // FileShare.None keeps other openers out until CloseLogFile. ReadWrite lets
                    // the same stream be read now and rewritten at close.
                    _logFile = new FileStream(GetEventLogFilePath(), FileMode.OpenOrCreate,
                                         FileAccess.ReadWrite, FileShare.None);
                    tryAgain = false;
                }
                catch
                {
                    Thread.Sleep(60000); // Sleep for a minute then try again
                }
            }

            _logReader = new StreamReader(_logFile);

            // Because _logFile is set, this reads through the locked stream and leaves its reader
            // open. With an empty company filter the raw lines come back unchanged, so the buffer
            // starts with the last 60 days of entries and older ones vanish when the file is
            // rewritten.
            List<string> recentEvents = GetRecentEventsFromLog(60);
            if (recentEvents.Count > 0)
            {
                foreach (string log in recentEvents)
                    _logContents.AppendLine(log);
            }
        }
        /// <summary>
        /// Does nothing when no file is open; buffered events then stay in _logContents.
        /// </summary>
        public static void CloseLogFile()
        {
            if (_logFile != null)
            {
                // Truncates the file so the buffer replaces the old contents instead of following
                // them.
                _logFile.SetLength(0);

                StreamWriter writer = new StreamWriter(_logFile);
                writer.Write(_logContents.ToString());
                // Closing the writer also closes _logFile, since StreamWriter closes its
                // underlying stream; the Close calls below then act on already closed objects.
                writer.Close();

                if (_logReader != null)
                    _logReader.Close();
                _logFile.Close();
                // Clears the buffer so a later InitializeLogFile does not add the recent entries a
                // second time.
                _logContents.Length = 0;
                _logReader = null;
                _logFile = null;
            }

        }

        /// <summary>
        /// Unlike InitializeLogFile, this tries once and returns false on any failure instead of
        /// retrying, and it creates no reader. A following GetRecentEventsFromLog reads through the
        /// opened stream and leaves its reader for CloseLogReader.
        /// </summary>
        public static bool InitializeLogReader()
        {
            bool logFileOpened = true;
            try
            {
                if (GlobalValues.IsCanadaVersion && LogFileUsesOlderDateFormat())
                {
                    if (File.Exists(GetRenamedEventLogFilePath()))
                        File.Delete(GetRenamedEventLogFilePath());
                    File.Move(GetEventLogFilePath(), GetRenamedEventLogFilePath());
                }

                // The stream is read-only but still uses FileShare.None, so while it is open no
                // other open of the file succeeds.
                _logFile = new FileStream(GetEventLogFilePath(), FileMode.OpenOrCreate,
                                     FileAccess.Read, FileShare.None);
            }
            catch
            {
                logFileOpened = false;
            }

            return logFileOpened;
        }
        /// <summary>
        /// Setting both fields to null lets later GetRecentEventsFromLog calls go back to opening
        /// the file by path.
        /// </summary>
        public static void CloseLogReader()
        {
            if (_logReader != null)
                _logReader.Close();
            if (_logFile != null)
                _logFile.Close();
            _logReader = null;
            _logFile = null;
        }
        #endregion Write Log File

        #region "Add Event Log"s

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
        /// Builds one line from the date and time, company, user, alert name (only when given) and
        /// description, each field but the last followed by LOGDELIMITER. The shorter overloads
        /// pass empty strings for the arguments they lack.
        /// </summary>
        public static void AddEvent(EventTypes eventType, string customDescription, string alertName, string otherUsersDashboard)
        {
            string alert = string.Empty;
            string user = string.Empty;
            string company = string.Empty;
            string datetime = string.Empty;
            string description = string.Empty;
            string logMessage = string.Empty;

            // Any exception in here is swallowed, including one from a null alertName or
            // customDescription, and the event is simply not recorded.
            try
            {
                // Format Date & Time ... OLD style Date format "10/11/2010 8:58:28 PM" NEW style format "2010-11-09 8:40:43 PM"
                if (GlobalValues.IsCanadaVersion)
                {
                    // The date uses en-US so it is always yyyy-MM-dd, which is the pattern
                    // GetRecentEventsFromLog parses for this version. The time follows the current
                    // culture, and a single space separates the two, which the reader splits on
                    // first.
                    string sortableDateFormat = DateTime.Now.Date.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo( "en-US" ));
                    string curTime = DateTime.Now.ToLongTimeString();
                    datetime = sortableDateFormat + " " + curTime + LOGDELIMITER;
                }
                else
                    datetime = MBDate.CurDateTimeNow() + LOGDELIMITER;

                company = MBString.GetCompanyNameFromPath(GlobalValues.strCompanyPath) + LOGDELIMITER;
                user = GlobalValues.strUserID + LOGDELIMITER;
                if (alertName.Length > 0)
                    alert = alertName + LOGDELIMITER;

                // Event types not listed here leave description empty, so the line ends right
                // after the user or alert field.
                switch (eventType)
                {
                    case EventTypes.ProcessStarted:
                        description = "=== Processing started: " + customDescription;
                        break;
                    case EventTypes.ProcessCanceled:
                        description = "+++ Processing canceled by user: Not all alerts were processed";
                        break;
                    case EventTypes.ProcessCompleted:
                        description = "=== Processing completed";
                        break;
                    case EventTypes.AlertDisabled:
                        description = "Alert disabled";
                        break;
                    case EventTypes.AlertSnoozed:
                        description = "Alert snoozed until " + customDescription;
                        break;
                    case EventTypes.AlertNotDue:
                        description = "Alert not scheduled until " + customDescription;
                        break;
                    case EventTypes.RecordsFound:
                        description = customDescription + " record(s) found to report";
                        break;
                    case EventTypes.RecordsNotFound:
                        description = "No records found to report";
                        break;
                    case EventTypes.CustomErrorMsg:
                        string excMessage = customDescription;

                        //Remove system exception text when log exception reported in log file
                        int index = excMessage.IndexOf("was thrown.");
                        // "was thrown." is 11 characters, so the substring starts just after it.
                        // For example, "Exception of type 'X' was thrown. Disk full" becomes "
                        // Disk full".
                        if (index >= 0)
                        {
                            excMessage = excMessage.Substring(index + 11);
                        }

                        // Removes only CR LF pairs, keeping the entry on one line for the
                        // line-based reader.
                        description = excMessage.Replace("\r\n", "");
                        break;
                    case EventTypes.CompanyOpenedExclusive:
                        description = "Unable to process alerts: The company data folder " + customDescription + " was opened with exclusive access";
                        break;
                    case EventTypes.CompanyPathNotFound:
                        description = "Unable to process alerts: The company data folder " + customDescription + " could not be found";
                        break;
                    case EventTypes.NotificationSentToMyDashboard:
                        description = "Notification sent to my dashboard";
                        break;
                    case EventTypes.NotificationSentToOtherDashboard:
                        description = "Notification sent to " + otherUsersDashboard + "'s dashboard";
                        break;
                    case EventTypes.NotificationSentToEmail:
                        description = "Notification emailed";
                        break;
                    case EventTypes.NotificationMyDashboardFailed:
                        description = "Failure sending notification to my dashboard";
                        break;
                    case EventTypes.NotificationOtherDashboardFailed:
                        description = "Failure sending notification to " + otherUsersDashboard + "'s dashboard";
                        break;
                    case EventTypes.NotificationEmailFailed:
                        description = "Failure sending notification email: " + customDescription;
                        break;
                    case EventTypes.SecurityViolation:
                        description = "Failure running alert query: " + customDescription;
                        break;
                }

                // A single trailing period is dropped, so "Disk full." is stored as "Disk full".
                if (description.EndsWith("."))
                    description = description.Substring(0, description.Length - 1);

                logMessage = datetime + company + user + alert + description;

                _logContents.AppendLine(logMessage);
            }
            catch
            {
                
            }
        }

        #endregion

        #region Get Recent Events from log

        /// <summary>
        /// With an empty company name, every dated entry in range comes back as its raw line;
        /// InitializeLogFile relies on this to fill the buffer.
        /// </summary>
        public static List<string> GetRecentEventsFromLog(int numberOfDays)
        {
            return GetRecentEventsFromLog(string.Empty, string.Empty, string.Empty, numberOfDays, false);
        }
        public static List<string> GetRecentEventsFromLog(string companyName, string userName, string alertName, int numberOfDays, bool formatDate)
        {
            List<string> eventsList = new List<string>();

            // Formatting and parsing back yields midnight of the start day. With numberOfDays 60,
            // an entry is kept when its date is on or after the day 60 days before today.
            DateTime startDate = DateTime.Today.AddDays(-numberOfDays);
            string sortableDateFormat = startDate.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
            DateTime.TryParseExact(sortableDateFormat, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out startDate);

            string fileName = GetEventLogFilePath();
            if (File.Exists(fileName))
            {
                // When the log is already open with FileShare.None, opening it again by path would
                // fail, so the existing stream is read instead and its reader is left for the
                // matching close method.
                if (_logFile != null)
                    _logReader = new StreamReader(_logFile);
                else
                    _logReader = new StreamReader(fileName);
                while (!_logReader.EndOfStream)
                {
                    string logEntry = _logReader.ReadLine();
                    string entryCopy = logEntry;

                    // The date is the text before the first space, and the time runs to the first
                    // delimiter. The following calls take company, user and the next two fields in
                    // order.
                    string datetime = (MBString.Str_Nxt_Stx(ref entryCopy, " ")).Trim();
                    string time = (MBString.Str_Nxt_Stx(ref entryCopy, LOGDELIMITER)).Trim();
                    string company = (MBString.Str_Nxt_Stx(ref entryCopy, LOGDELIMITER)).Trim();
                    string user = (MBString.Str_Nxt_Stx(ref entryCopy, LOGDELIMITER)).Trim();
                    var nextValue = (MBString.Str_Nxt_Stx(ref entryCopy, LOGDELIMITER)).Trim();
                    
                    string description = (MBString.Str_Nxt_Stx(ref entryCopy, LOGDELIMITER)).Trim();
                    // The fifth field is the alert name only when a sixth field exists. Otherwise
                    // the fifth field is the description and the alert name counts as empty.
                    if (description.Length == 0)
                    {
                        // Entry without an alert name: the description is in the alert position
                        description = nextValue;
                        nextValue = string.Empty;
                    }

                    // Lines whose first token MBDate.MbIsDate rejects are skipped entirely.
                    if (MBDate.MbIsDate(datetime))
                    {
                        DateTime dt;
                        if (GlobalValues.IsCanadaVersion)
                        {
                            // If the exact parse fails, dt is DateTime.MinValue, so the entry
                            // falls before startDate and is dropped.
                            DateTime.TryParseExact(datetime, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out dt);  // Must use en-US here since the log file is created in the same format _ALWAYS.
                            if (formatDate)
                                datetime = MBDate.FormatDate(dt);  // Use MBDate format function to convert to user format
                        }
                        else
                            dt = MBDate.Parse(datetime);

                        if (dt >= startDate)
                        {
                            // Without a company filter, the user and alert filters are ignored and
                            // the line is kept verbatim.
                            if (companyName.Length == 0)
                                eventsList.Add(logEntry);
                            else if (company.ToUpper() == companyName.ToUpper() && user.ToUpper() == userName.ToUpper())
                            {
                                // ToUpper makes company, user and alert match regardless of case;
                                // an empty alertName accepts every alert.
                                if (alertName.Length == 0 || nextValue.ToUpper() == alertName.ToUpper())
                                {
                                    // The filtered output leaves out company and user: it is the
                                    // date and time, then the description. The alert name goes
                                    // before the description only when no alert filter was given.
                                    StringBuilder outputEntry = new StringBuilder();
                                    outputEntry.Append(datetime + " " + time + LOGDELIMITER);
                                    if (alertName.Length == 0 && nextValue.Length > 0)
                                        outputEntry.Append(nextValue + LOGDELIMITER);
                                    outputEntry.Append(description);
                                    eventsList.Add(outputEntry.ToString());
                                }
                            }
                        }
                    }
                }
                // Only a reader that opened the file by path is closed here; a reader over
                // _logFile is closed by CloseLogFile or CloseLogReader.
                if (_logFile == null)
                    _logReader.Close();
            }

            return eventsList;
        }

        #endregion

        #region FormatDateField
        // With the 2021 release of Alert Manager, the Date field in the log file switches from using Sortable Date format with a '/' delimiter
        // To data format with a '-' delimiter
        private static bool LogFileUsesOlderDateFormat()
        {
            // Decides from the first line only. The text before its first space is taken as the
            // date, and a '/' in it means the older format.
            bool usesOlderFormat = false;

            string logEntry = string.Empty;
            // OpenOrCreate creates a missing log as an empty file here. An empty file, or a first
            // line with nothing before its first space, yields false.
            FileStream fileStream = new FileStream(GetEventLogFilePath(), FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
            StreamReader eventLogReader = new StreamReader(fileStream);
            
            while ((logEntry = eventLogReader.ReadLine()) != null)
            {
                string logLine = logEntry;
                string datetime = (MBString.Str_Nxt_Stx(ref logLine, " ")).Trim();
                if (datetime.Length <= 0)
                    break;
                usesOlderFormat = datetime.Contains("/");
                break;
            }

            eventLogReader.Close();
            fileStream.Close();

            return usesOlderFormat;
        }
        #endregion
    }
}
