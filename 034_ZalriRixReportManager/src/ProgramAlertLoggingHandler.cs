/*
 * Appends program-alert events as single text lines to a per-login log file or to one startup log,
 * reads back the entries from the last given number of days, and prunes each file to its last 90
 * days. AddEvent writes each line as a date, a space and a time, then fields joined by
 * LOGDELIMITER. GetRecentEventsFromLog splits the line apart in that same order. Four event types
 * go to the startup log with only the timestamp and description. ClearOldEventsFromLog first
 * rewrites slash-style dates to yyyy-MM-dd when the IsCanadaVersion flag is set, then reruns the
 * recent-events read to rewrite the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using Sage.Environment;

namespace ZalriRix.ReportManager
{
    public static class ProgramAlertLoggingHandler
    {
        #region properties
        /// <summary>
        /// Separator between the fields of a log line; the reader splits on this exact two-space
        /// string, so changing it breaks the parsing of lines already written.
        /// </summary>
        private const string LOGDELIMITER = ";  ";
        #endregion

        #region startup logic
        /// <summary>
        /// The file name is appended directly to the folder string returned for this login name.
        /// </summary>
        public static string GetEventLogFilePath(string loginName)
        {
            return PathHelper.UserAppDataRootSQL(loginName) + "ProgramAlertsEventLog.txt";
        }

        /// <summary>
        /// Holding file used only while ClearOldEventsFromLog migrates old dates to the new format.
        /// </summary>
        private static string GetRenamedEventLogFilePath(string loginName)
        {
            return PathHelper.UserAppDataRootSQL(loginName) + "ProgramAlertsEventLogOld.txt";
        }
        #endregion
        #region record events
        public static void AddEvent(ProgramAlertEventTypes eventType)
        {
            AddEvent(eventType, string.Empty, 0, string.Empty, string.Empty);
        }

        public static void AddEvent(ProgramAlertEventTypes eventType, string customDescription)
        {
            AddEvent(eventType, customDescription, 0, string.Empty, string.Empty);
        }

        /// <summary>
        /// Builds one log line and appends it to the chosen file. Any exception is logged and
        /// swallowed, so callers never see a failure. The shorter overloads pass alert type 0 and
        /// empty names.
        /// </summary>
        public static void AddEvent(ProgramAlertEventTypes eventType, string customDescription, int alertType, string subscriberName, string programAlertName)
        {
            string subscriberId = string.Empty;
            string emailAddresses = string.Empty;
            string logDate = string.Empty;
            string alertTypeString = string.Empty;
            string description = string.Empty;
            string eventDescription = string.Empty;
            try
            {
                // With the IsCanadaVersion flag the date is written as yyyy-MM-dd in en-US so the
                // reader's TryParseExact can read it back; the time part still uses the current
                // culture's long time format.
                if(GlobalValues.IsCanadaVersion)
                {
                    DateTime date = DateTime.Now;
                    date = date.Date;
                    string dateString = date.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
                    DateTime time = DateTime.Now;
                    string tmpTime = time.ToLongTimeString();
                    logDate = dateString + " " + tmpTime + LOGDELIMITER;
                }
                else
                {
                    logDate =  MBDate.CurDateTimeNow()+ LOGDELIMITER;
                }
                
                // subscriberName fills the second field and also picks the log file below, so it
                // acts as the login name.
                emailAddresses = subscriberName + LOGDELIMITER;
                int logEntryValue = alertType;
                alertTypeString = logEntryValue.ToString() + LOGDELIMITER;
                subscriberId = programAlertName + LOGDELIMITER;

                #region build Description based on event type
                // Event types without a case here leave the description empty.
                switch (eventType)
                {
                    // Keeps only the text after "was thrown." (11 characters): "Exception of type
                    // X was thrown. Disk full" becomes " Disk full". Line breaks are removed so
                    // the entry stays on one line, which the line-by-line reader needs.
                    case ProgramAlertEventTypes.CustomErrorMsg:
                        string tmpCustomDesc = customDescription;
                        int index = tmpCustomDesc.IndexOf("was thrown.");
                        if (index >= 0)
                        {
                            tmpCustomDesc = tmpCustomDesc.Substring(index+11);
                        }
                        description = tmpCustomDesc.Replace("\r\n", "");
                        break;
                    case ProgramAlertEventTypes.CompanyOpenedExclusive:
                        description = "Unable to process program alerts sent via email: The data was opened with exclusive access";
                        break;
                    case ProgramAlertEventTypes.InvalidDatabaseConnection:
                        description = "Unable to process program alerts sent via email: The database connection was invalid";
                        break;
                    case ProgramAlertEventTypes.NotificationSentToDashboard:
                        description = "Notification sent to dashboard";
                        break;
                    case ProgramAlertEventTypes.NotificationSentToEmail:
                        description = "Notification emailed";
                        break;
                    case ProgramAlertEventTypes.NotificationEmailFailed:
                        description = "Failure sending notification email: " + customDescription;
                        break;
                    case ProgramAlertEventTypes.SQLServerVersionNotMinimum:
                        description = "Unable to process program alerts sent via email: The SQL Server version dosen't the minimum standards";
                        break;
                    case ProgramAlertEventTypes.ProgramVersionMismatch:
                        description = "Unable to process program alerts: The alert processing program version does not match the Sage 100 Contractor program version";
                        break;
                    case ProgramAlertEventTypes.CommandLineParseError:
                        description = "Unable to process program alerts sent via email: " + customDescription;
                        break;
                }
                #endregion
                // A single trailing period is dropped, so "Notification failed." is logged as
                // "Notification failed".
                if(description.EndsWith("."))
                {
                    description = description.Substring(0,description.Length-1);
                }
                bool isStartupLog = false;
                #region decide if this is a startup log event
                // These four types go to the shared startup log with only the timestamp and
                // description; all other types also carry subscriber, alert type and alert name.
                if (eventType == ProgramAlertEventTypes.InvalidDatabaseConnection ||
                    eventType == ProgramAlertEventTypes.SQLServerVersionNotMinimum || 
                    eventType == ProgramAlertEventTypes.ProgramVersionMismatch ||
                    eventType == ProgramAlertEventTypes.CommandLineParseError)
                {
                    isStartupLog = true;
                    eventDescription = logDate + description;
                }
                else
                {
                    eventDescription = logDate + emailAddresses + alertTypeString + subscriberId + description;
                }
                #endregion

                #region determine file path and write the log entry to the file
                string logPath = string.Empty;
                if (isStartupLog)
                {
                    logPath = GetStartupEventLogFilePath();
                }
                else
                {
                    logPath = GetEventLogFilePath(subscriberName);
                }
                // Opened in append mode, which creates the file if it is missing.
                using (StreamWriter writer = new StreamWriter(logPath, true))
                {
                    writer.WriteLine(eventDescription);
                }
                #endregion
            }
            catch(Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex , "", "");
            }
        }
        #endregion

        #region get recent events
        /// <summary>
        /// With an empty subscription list the raw lines come back unchanged, which suits startup
        /// lines because they lack the subscriber and alert-type fields.
        /// </summary>
        public static List<string> GetRecentEventsFromStartupLog(List<int> subscriptionList, int numberOfDays, bool formatDate)
        {
            return GetRecentEventsFromLog(string.Empty, true, subscriptionList, numberOfDays, formatDate);
        }

        public static List<string> GetRecentEventsFromLog(string loginName, List<int> subscriptionList, int numberOfDays, bool formatDate)
        {
            return GetRecentEventsFromLog(loginName, false, subscriptionList, numberOfDays, formatDate);
        }

        /// <summary>
        /// Returns log lines dated on or after today minus numberOfDays. With an empty
        /// subscriptionList every recent line is returned exactly as stored. Otherwise only lines
        /// whose alert type is listed or is 0 are kept, and they are rebuilt in a shorter form.
        /// Lines whose first token is not a date are skipped, and a missing file gives an empty
        /// list.
        /// </summary>
        public static List<string> GetRecentEventsFromLog(string loginName, bool isStartupLog, List<int> subscriptionList, int numberOfDays, bool formatDate)
        {
           

            List<string> events = new List<string>();
            // The cutoff is midnight of that day: if today is the 31st and numberOfDays is 10,
            // entries from the 21st onward pass.
            DateTime eventDateLimit = DateTime.Today.AddDays(-numberOfDays);
            string eventDateString = eventDateLimit.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
            DateTime.TryParseExact(eventDateString, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out eventDateLimit);
            string logFilePath = string.Empty;
            if (isStartupLog)
            {
                logFilePath = GetStartupEventLogFilePath();
            }
            else { logFilePath = GetEventLogFilePath(loginName); }
            
            if (File.Exists(logFilePath))
            {
                using (StreamReader reader = new StreamReader(logFilePath))
                {
                    while (!reader.EndOfStream)
                    {
                        string log = reader.ReadLine();
                        string data = log;

                        // Fields are read in the order AddEvent writes them. The date runs up to
                        // the first space. Time, subscriber, alert type, alert name and
                        // description follow, each ending at LOGDELIMITER.
                        string eventDate = MBString.Str_Nxt_Stx(ref data, " ").Trim();
                        string eventTimeString = MBString.Str_Nxt_Stx(ref data, LOGDELIMITER).Trim();
                        string eventSubscriber = MBString.Str_Nxt_Stx(ref data, LOGDELIMITER).Trim();
                        int eventAlertType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, LOGDELIMITER));
                        string eventProgramAlertId = MBString.Str_Nxt_Stx(ref data, LOGDELIMITER).Trim();
                        string eventDesc = MBString.Str_Nxt_Stx(ref data, LOGDELIMITER).Trim();

                        if (MBDate.MbIsDate(eventDate))
                        {
                            DateTime parsedEventDate;

                            // Here dates are parsed as exact yyyy-MM-dd, and formatDate only
                            // reformats them for display in this branch. If the exact parse fails,
                            // parsedEventDate is DateTime.MinValue and the line falls before any
                            // cutoff.
                            if (GlobalValues.IsCanadaVersion)
                            {
                                DateTime.TryParseExact(eventDate, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out parsedEventDate);
                                if (formatDate)
                                {
                                    eventDate = MBDate.FormatDate(parsedEventDate);
                                }
                            }
                            else
                            {
                                parsedEventDate = MBDate.Parse(eventDate);
                            }
                            if (parsedEventDate >= eventDateLimit)
                            {
                                // With no filter the stored line is kept untouched; both ClearOld
                                // methods rely on this when they rewrite the file.
                                if (subscriptionList.Count == 0)
                                { events.Add(log); }
                                else
                                {
                                    // Alert type 0 is what the shorter AddEvent overloads write,
                                    // so those entries pass any filter.
                                    if (subscriptionList.Contains(eventAlertType) || eventAlertType == 0)
                                    {
                                        #region convert event time from UTC to local time
                                        // In that environment stored times are treated as UTC and
                                        // shown in local time. Both date and time are replaced
                                        // because the conversion can cross midnight.
                                        if (Machine.IsSageCloud())
                                        {
                                            TimeSpan? eventTime = MBDate.GetTimeFromString(eventTimeString); //get the UTC time
                                            if (eventTime.HasValue)
                                            {
                                                TimeSpan eventTimeSpan = eventTime.Value;
                                                DateTime utcDateTime = new DateTime(parsedEventDate.Year, parsedEventDate.Month, parsedEventDate.Day, eventTimeSpan.Hours, eventTimeSpan.Minutes, eventTimeSpan.Seconds, DateTimeKind.Utc);
                                                DateTime localDateTime = TimeZoneInfo.ConvertTimeFromUtc(utcDateTime, TimeZoneInfo.Local);

                                                eventDate = MBDate.FormatDate(localDateTime); //update the event date
                                                eventTimeString = localDateTime.ToLongTimeString(); //update the event time string
                                            }
                                        }
                                        #endregion

                                        // The rebuilt line leaves out the alert type and any empty
                                        // subscriber or alert name, so it no longer matches the
                                        // stored layout.
                                        System.Text.StringBuilder modifiedEventLogString = new System.Text.StringBuilder();
                                        modifiedEventLogString.Append(eventDate + " " + eventTimeString + LOGDELIMITER);
                                        if (eventSubscriber.Length > 0)
                                        {
                                            modifiedEventLogString.Append(eventSubscriber + LOGDELIMITER);
                                        }
                                        if (eventProgramAlertId.Length > 0)
                                        {
                                            modifiedEventLogString.Append(eventProgramAlertId + LOGDELIMITER);
                                        }
                                        modifiedEventLogString.Append(eventDesc);
                                        events.Add(modifiedEventLogString.ToString());
                                    }

                                }

                            }
                        }
                    }
                }
            }
            return events;

        }

        /// <summary>
        /// Keeps only the last 90 days of the per-login log. The file is rewritten only when at
        /// least one line survives; when no entry is recent it is left as it is.
        /// </summary>
        public static void ClearOldEventsFromLog(string loginName)
        {
            #region special processing for CA conversion of dates to new standardized format
            //previous versions of CA code wrote the date in MM/dd/yyyy HH:mm:ss format which meant an alert might processed twice if the user had 
            //just updated due to the recency check logic.  This function checks for this and stores them with deterministic structure.
            if (GlobalValues.IsCanadaVersion && LogFileUsesOlderDateFormat(loginName))
            {
                //the log file uses the older date format - we need to modify it and rename it
                //clear out the new file if it already exists
                if (File.Exists(GetRenamedEventLogFilePath(loginName)))
                {
                    // File.Move throws if the destination exists, so any earlier holding file is
                    // removed first.
                    File.Delete(GetRenamedEventLogFilePath(loginName));
                }
                //rename the old event log
                File.Move(GetEventLogFilePath(loginName), GetRenamedEventLogFilePath(loginName));
                //write each entry back to the event log with its date in the new format
                using (StreamReader reader = new StreamReader(GetRenamedEventLogFilePath(loginName)))
                using (StreamWriter writer = new StreamWriter(GetEventLogFilePath(loginName), false))
                {
                    string log;
                    while ((log = reader.ReadLine()) != null)
                    {
                        // Only the leading date is reparsed as en-US; the space and everything
                        // after it are kept. A line whose date does not parse is copied as it is.
                        int spaceIndex = log.IndexOf(' ');
                        DateTime oldEventDate;
                        if (spaceIndex > 0 && DateTime.TryParse(log.Substring(0, spaceIndex), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out oldEventDate))
                        {
                            log = oldEventDate.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US")) + log.Substring(spaceIndex);
                        }
                        writer.WriteLine(log);
                    }
                }
            }
            #endregion 
            List<int> subscriptionsList = new List<int>();
            // An empty subscription list returns recent lines exactly as stored, so rewriting with
            // them drops only old or undated lines.
            List<string> events = ProgramAlertLoggingHandler.GetRecentEventsFromLog(loginName, subscriptionsList, 90, false);
            if (events.Count > 0)
            {
                using (StreamWriter writer = new StreamWriter(GetEventLogFilePath(loginName), false))
                {
                    foreach (string eventString in events)
                    {
                        writer.WriteLine(eventString);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first line is checked: a slash in its date means the older format. An empty log
        /// or an empty first token returns false. OpenOrCreate makes an empty file when none
        /// exists, so the rename that follows a true result always has a source.
        /// </summary>
        private static bool LogFileUsesOlderDateFormat(string loginName)
        {
            bool usesOlderDateFormat = false;
            using (FileStream fileStream = new FileStream(GetEventLogFilePath(loginName), FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    string log = string.Empty;
                    while ((log = reader.ReadLine()) != null)
                    {
                        string data = log;
                        string eventDate = MBString.Str_Nxt_Stx(ref data, " ").Trim();

                        if (eventDate.Length <= 0)
                        {
                            break;
                        }

                        usesOlderDateFormat = eventDate.Contains(@"/");
                        break;
                    }
                }
            }

            return usesOlderDateFormat;
        }
        #endregion

        #region startup logic
        /// <summary>
        /// A single startup log under the local app data root; no login name goes into the path, so
        /// every login shares it.
        /// </summary>
        public static string GetStartupEventLogFilePath()
        {
            return PathHelper.UserLocalAppDataRootSQL + "ProgramAlertsInitializationEventLog.txt";
        }

        /// <summary>
        /// Trims the startup log to its last 90 days in the same way as ClearOldEventsFromLog,
        /// without the date migration.
        /// </summary>
        public static void ClearOldEventsFromStartupLog()
        {
            List<int> subscriptionsList = new List<int>();
            List<string> events = ProgramAlertLoggingHandler.GetRecentEventsFromStartupLog(subscriptionsList, 90, false);
            if (events.Count > 0)
            {
                using (StreamWriter writer = new StreamWriter(GetStartupEventLogFilePath(), false))
                {
                    foreach (string eventLog in events)
                    {
                        writer.WriteLine(eventLog);
                    }
                }
            }
        }
        #endregion
    }
}
