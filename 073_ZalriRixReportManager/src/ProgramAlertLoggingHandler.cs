using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// This class contains methods for logging events in the program alert log file and retrieving log entries from it.
    /// </summary>
    public static class ProgramAlertLoggingHandler
    {
        private const string LOGDELIMITER = ";  ";

        /// <summary>
        /// Get the full path for the log file used for storing program alert events.
        /// </summary>
        public static string GetEventLogFilePath()
        {
            return PathHelper.UserAppDataRoot + "ProgramAlertsEventLog.txt";
        }

        /// <summary>
        /// Get the full path for the old log file, with renamed file name.
        /// </summary>
        private static string GetRenamedEventLogFilePath()
        {
            return PathHelper.UserAppDataRoot + "ProgramAlertsEventLogOld.txt";
        }

        /// <summary>
        /// Add an event to the program alerts log. 
        /// </summary>
        public static void AddEvent(ProgramAlertEventTypes eventType)
        {
            ProgramAlertLoggingHandler.AddEvent(eventType, string.Empty, 0, string.Empty, string.Empty);
        }

        /// <summary>
        /// Add an event to the program alerts log, with a custom description.
        /// </summary>
        public static void AddEvent(ProgramAlertEventTypes eventType, string customDescription)
        {
            ProgramAlertLoggingHandler.AddEvent(eventType, customDescription, 0, string.Empty, string.Empty);
        }

        /// <summary>
        /// Add an event to the program alerts log. Include subscriber name and alert name to provide more information.
        /// </summary>
        public static void AddEvent(ProgramAlertEventTypes eventType, string customDescription, int alertType, string subscriberName, string programAlertName)
        {
            string eventName, eventTime, eventType2, eventSubscriberName, eventDescription, oneLine;
            // All fields start out empty so that an unset field adds nothing to the line.
            eventName = eventTime = eventType2 = eventSubscriberName = eventDescription = oneLine = string.Empty;

            try
            {
                //Format for each line in log file:   eventTime;  subscriberName;  eventType;  eventName;  eventDescription
                if (GlobalValues.IsCanadaVersion)
                {
                    string s = DateTime.Now.Date.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
                    string strTime = DateTime.Now.ToLongTimeString();
                    // The date is written as yyyy-MM-dd followed by a space, which is the shape
                    // the Canada branch of the reader parses.
                    eventTime = s + " " + strTime + ProgramAlertLoggingHandler.LOGDELIMITER;
                }
                else
                {
                    eventTime = MBDate.CurDateTimeNow() + ProgramAlertLoggingHandler.LOGDELIMITER;
                }
                // Every field gets the delimiter appended, including empty ones, so the column
                // positions stay fixed for the reader.
                eventSubscriberName = subscriberName + ProgramAlertLoggingHandler.LOGDELIMITER;
                eventType2 = alertType.ToString() + ProgramAlertLoggingHandler.LOGDELIMITER;
                eventName = programAlertName + ProgramAlertLoggingHandler.LOGDELIMITER;
                // Event types that are not listed here get an empty description.
                switch (eventType)
                {
                    case ProgramAlertEventTypes.CustomErrorMsg:
                        string exceptionMessage = customDescription;
                        // Keeps only the text after "was thrown." (11 characters) when that phrase
                        // appears. Line breaks are removed so each event stays on one line, which
                        // the reader needs.
                        int start = exceptionMessage.IndexOf("was thrown.");
                        if (start >= 0)
                            exceptionMessage = exceptionMessage.Substring(start + 11);//eliminate exception type display

                        eventDescription = exceptionMessage.Replace("\r\n", "");
                        break;
                    case ProgramAlertEventTypes.CompanyOpenedExclusive:
                        {
                            eventDescription = "Unable to process program alerts sent via email: "
                                    + "The data was opened with exclusive access";
                            break;
                        }
                    case ProgramAlertEventTypes.CompanyPathNotFound:
                        {
                            eventDescription = "Unable to process program alerts sent via email: "
                                    + "The company data folder could not be found";
                            break;
                        }
                    case ProgramAlertEventTypes.NotificationSentToDashboard:
                        eventDescription = "Notification sent to dashboard";
                        break;
                    case ProgramAlertEventTypes.NotificationSentToEmail:
                        eventDescription = "Notification emailed";
                        break;
                    case ProgramAlertEventTypes.NotificationEmailFailed:
                        eventDescription = "Failure sending notification email: " + customDescription;
                        break;
                }
                // A single trailing period is removed from the description, presumably so it reads
                // consistently when more text follows it in the line.
                if (eventDescription.EndsWith("."))
                    eventDescription = eventDescription.Substring(0, eventDescription.Length - 1);

                // The description is not escaped. A ";  " inside it splits it when read back, and
                // only the part before that delimiter is kept.
                oneLine = eventTime + eventSubscriberName + eventType2 + eventName + eventDescription;
                // now open the text file and append the new line
                System.IO.StreamWriter sw = new System.IO.StreamWriter(ProgramAlertLoggingHandler.GetEventLogFilePath(), true);
                sw.WriteLine(oneLine);
                sw.Close();
                sw.Dispose();
            }
            catch
            {
                //A catch-all. If there are any problems logging an event, it should not be so serious as to stop the program alert process.
            }

        }

        /// <summary>
        /// Get a collection of log events from the last {numberOfDays} days.
        /// </summary>
        public static List<string> GetRecentEventsFromLog(int numberOfDays)
        {
            List<int> subscriberIDs = new List<int>();
            return ProgramAlertLoggingHandler.GetRecentEventsFromLog(subscriberIDs, numberOfDays);
        }

        /// <summary>
        /// Get a collection of log events for a given list of subscriptions from the last {numberOfDays} days.
        /// </summary>
        public static List<string> GetRecentEventsFromLog(List<int> subscriptionList, int numberOfDays)
        {
            return ProgramAlertLoggingHandler.GetRecentEventsFromLog(subscriptionList, numberOfDays, false);
        }

        /// <summary>
        /// Get a collection of log events for a given list of subscriptions from the last {numberOfDays} days.
        /// </summary>
        public static List<string> GetRecentEventsFromLog(List<int> subscriptionList, int numberOfDays, bool formatDate)
        {
            List<string> recentEvents = new List<string>();
            // Example: with numberOfDays = 90 on 2024-05-31, startDate is 2024-03-02 at midnight.
            // Any entry on or after that day is kept.
            DateTime startDate = DateTime.Today.AddDays(-numberOfDays);
            string s = startDate.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
            // Formatting with yyyy-MM-dd and parsing it back keeps only the date part at midnight.
            // If the parse fails, startDate becomes DateTime.MinValue.
            DateTime.TryParseExact(s, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out startDate);
            string programAlertLoggingFilePath = GetEventLogFilePath();
            if (File.Exists(programAlertLoggingFilePath))
            {
                StreamReader reader = new StreamReader(programAlertLoggingFilePath);
                while (!reader.EndOfStream)
                {
                    string eventProperties = reader.ReadLine();
                    string restOfLine = eventProperties;

                    // Format for each line in log file:   eventTime;  subscriberName;  eventType;  eventName;  eventDescription
                    string eventTime = MBString.Str_Nxt_Stx(ref restOfLine, " ").Trim();
                    string eventName = MBString.Str_Nxt_Stx(ref restOfLine, LOGDELIMITER).Trim();
                    string subscriberName = MBString.Str_Nxt_Stx(ref restOfLine, LOGDELIMITER).Trim();
                    int alertType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref restOfLine, LOGDELIMITER));
                    string programAlertName = MBString.Str_Nxt_Stx(ref restOfLine, LOGDELIMITER).Trim();
                    string eventDescription = MBString.Str_Nxt_Stx(ref restOfLine, LOGDELIMITER).Trim();

                    DateTime eventDateTime;
                    if (MBDate.MbIsDate(eventTime))
                    {
                        if (GlobalValues.IsCanadaVersion)//ignore the time of day
                        {
                            // Only the yyyy-MM-dd date token is parsed. If parsing fails,
                            // eventDateTime is DateTime.MinValue, which is earlier than startDate,
                            // so the line is dropped.
                            DateTime.TryParseExact(eventTime, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out eventDateTime);
                            if (formatDate)
                                eventTime = MBDate.FormatDate(eventDateTime);
                        }
                        else
                        {
                            eventDateTime = MBDate.Parse(eventTime);
                        }
                        if (eventDateTime >= startDate)
                        {
                            // With no subscriptions given, the raw line is returned exactly as
                            // stored. Otherwise the line is rebuilt without the alert-type column.
                            if (subscriptionList.Count == 0)
                            {
                                recentEvents.Add(eventProperties);
                            }
                            else if (subscriptionList.Contains(alertType) || alertType == 0)
                            {
                                StringBuilder formattedEventLine = new StringBuilder();
                                formattedEventLine.Append(eventTime + " " + eventName + ProgramAlertLoggingHandler.LOGDELIMITER);
                                if (subscriberName.Length > 0)
                                    formattedEventLine.Append(subscriberName + ProgramAlertLoggingHandler.LOGDELIMITER);
                                if (programAlertName.Length > 0)
                                    formattedEventLine.Append(programAlertName + ProgramAlertLoggingHandler.LOGDELIMITER);
                                formattedEventLine.Append(eventDescription);
                                recentEvents.Add(formattedEventLine.ToString());
                            }
                        }
                    }
                }
                reader.Close();
                reader.Dispose();
            }
            return recentEvents;
        }

        /// <summary>
        /// Delete old events from the program alerts log, rewrite the file only retaining 90 days of data
        /// </summary>
        public static void ClearOldEventsFromLog()
        {
            //if using Canada and the old date format: rename old file
            if (GlobalValues.IsCanadaVersion && ProgramAlertLoggingHandler.LogFileUsesOlderDateFormat())
            {
                // File.Move throws if the target exists, so any earlier renamed log is deleted
                // first.
                if (File.Exists(GetRenamedEventLogFilePath()))
                    File.Delete(GetRenamedEventLogFilePath());
                // Moving the log away means the 90-day read below finds no file and returns
                // nothing. The log then starts fresh instead of being parsed with the yyyy-MM-dd
                // format it no longer matches.
                File.Move(GetEventLogFilePath(), GetRenamedEventLogFilePath());
            }

            // The list comes from the overload with an empty subscription list, so every line is
            // returned unchanged. Rewriting the file therefore keeps the original line format.
            List<string> recentEvents = ProgramAlertLoggingHandler.GetRecentEventsFromLog(90);
            // When no entries fall within 90 days, the file is left as it is rather than
            // truncated.
            if (recentEvents.Count > 0)
            {
                // Opens the file for overwrite, not append, so only the retained lines remain.
                StreamWriter writer = new StreamWriter(GetEventLogFilePath(), false);
                foreach (string eventInformation in recentEvents)
                {
                    writer.WriteLine(eventInformation);
                }
                writer.Close();
                writer.Dispose();
            }
        }

        /// <summary>
        /// Checks only the first line of the log. Returns true when its leading token, up to the
        /// first space, contains "/". An empty first line or an empty log counts as the newer
        /// format. OpenOrCreate creates an empty log file when none exists.
        /// </summary>
        private static bool LogFileUsesOlderDateFormat()
        {
            bool logFileUsesOlderDateFormat = false;
            string line = string.Empty;
            FileStream fStream = new FileStream(ProgramAlertLoggingHandler.GetEventLogFilePath(), FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
            StreamReader eventLogStreamReader = new StreamReader(fStream);

            while ((line = eventLogStreamReader.ReadLine()) != null)
            {
                //Format for each line in log file: eventTime; subscriberName; eventType; eventName; eventDescription
                string restOfLine = line;
                string eventDate = MBString.Str_Nxt_Stx(ref restOfLine, " ").Trim();
                if (eventDate.Length > 0)
                {
                    logFileUsesOlderDateFormat = eventDate.Contains("/");
                }
                break;//no need to read the whole log file.
            }
            eventLogStreamReader.Close();
            fStream.Close();
            return logFileUsesOlderDateFormat;
        }
    }
}
