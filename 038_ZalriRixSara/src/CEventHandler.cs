using System;
using System.Text;
using System.Security.Principal;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Media;
using Sage.Diagnostics;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.SystemOutput;
using ZalriRix.Fax;
using ZalriRix.Reporting;
using NorveTor.SQL;
using ZalriRix.DataAccess;

namespace ZalriRix.Sara
{
    /// <summary>
    /// Each log is kept in memory from initialization to close. The files stay open exclusively in
    /// between and are rewritten whole at close, so events recorded without a later close call are
    /// never saved.
    /// </summary>
    internal static class CEventHandler
    {
        #region Fields

        /// <summary>
        /// Fields in each log line are joined with this delimiter. The date is written first and is
        /// followed by a space, because the retention filter takes its date from the text ahead of
        /// a space.
        /// </summary>
        private const string LOGDELIMITER = ";  ";
        private static StringBuilder _logContents = new StringBuilder();
        private static StringBuilder _startupLogContents = new StringBuilder();

        /// <summary>
        /// The local log file (I multiple users are running, one for each user).
        /// </summary>
        private static FileStream _logFile;
        private static StreamReader _logReader;

        /// <summary>
        /// The log file used during initialization (I only one, common to all users)
        /// </summary>
        private static FileStream _startupLogFile;
        private static StreamReader _startupLogReader;

        /// <summary>
        /// If the user is running the SCP, then write error messages to a disk file and not
        /// the event log so they can be processed by SCP
        /// </summary>
        public static bool IsSCAConnector = false;

        /// <summary>
        /// If the generated report is run by a sca system connector, specify an exit code to pass back to
        /// task scheduler indicating the specific issue that was encountered when running the report.
        /// </summary>
        public static int SCAConnectorExitCode = 0;

        /// <summary>
        /// The custom error file name used to pass back warning/error messages to SCP only
        /// </summary>
        private static string _SCACustomErrorFilePath = string.Empty;

        #endregion


        #region Methods

        /// <summary>
        /// Get the log file path
        /// </summary>
        public static string GetEventLogFilePath(string loginName)
        {
            return PathHelper.UserAppDataRootSQL(loginName) + @"SaraEventLog.txt";
        }

        private static string GetRenamedEventLogFilePath(string loginName)
        {
            return PathHelper.UserAppDataRootSQL(loginName) + @"SARAEventLogOld.txt";
        }

        /// <summary>
        /// Open/re-open event log in read/write mode so that we can read it initially and
        /// write to it as events occur.  
        /// </summary>
        public static void InitializeLogFile(string loginName)
        {
            // Retries every 60 seconds with no limit while the file cannot be opened, such as when
            // another instance holds it with FileShare.None. Any exception, not only a sharing
            // conflict, leads to another wait.
            bool locked = true;
            while (locked)
            {
                try
                {
                    // Canada logs are written as yyyy-MM-dd and read back with an exact parse. An
                    // older log whose first date contains '/' is therefore archived; otherwise its
                    // dates would fail to parse and every line would be dropped at the 90-day
                    // trim.
                    if (Module1.IsCanadaLicense && LogFileUsesOlderDateFormat(loginName))
                    {
                        // The log file is using the year/month/day format, which is no longer used.
                        // Rename the log file to the new name to archive the older log.

                        if (File.Exists(GetRenamedEventLogFilePath(loginName)))
                        {
                            // File.Move throws if the target exists, so only the newest archive is
                            // kept.
                            File.Delete(GetRenamedEventLogFilePath(loginName));
                        }

                        File.Move(GetEventLogFilePath(loginName), GetRenamedEventLogFilePath(loginName));
                    }

                    // Opened after the format check and rename have finished with the file. The
                    // exclusive share lasts until CloseLogFile.
                    _logFile = new FileStream(GetEventLogFilePath(loginName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    locked = false;
                }
                catch (Exception ex)
                {
                    Log.Exception(ex, "", "");
                    Thread.Sleep(60000);
                }
            }
            _logReader = new StreamReader(_logFile);

            // Trimming happens only here. Lines older than 90 days, or without a readable leading
            // date, are left out of _logContents and are gone once CloseLogFile rewrites the file.
            // If reading fails, the error event is appended before these lines, so it appears
            // ahead of the older entries.
            List<string> logs = GetRecentEventsFromLog(loginName, _logReader, _logFile, 90); // last 90 days only
            if (logs.Count > 0)
            {
                foreach (string event_log_line in logs)
                {
                    _logContents.AppendLine(event_log_line);
                }
            }
        }

        /// <summary>
        /// Close local log file by writing out, then closing.
        /// </summary>
        public static void CloseLogFile()
        {
            if (_logFile != null)
            {
                // Truncating moves the position back to zero, so the buffer replaces the old
                // content instead of following it. Closing the writer also closes _logFile.
                _logFile.SetLength(0);
                StreamWriter sw = new StreamWriter(_logFile);
                sw.Write(_logContents.ToString());
                sw.Close();

                _logReader.Close();
                _logFile.Close();
            }
        }

        /// <summary>
        /// Add Event (overload)
        /// </summary>
        public static void AddEvent(Event_Types enumEvtTyp, string strDesc)
        {
            AddEvent(false, enumEvtTyp, strDesc);
        }

        /// <summary>
        /// Add an event with a description to the local log or the startup log.
        /// </summary>
        /// <param name="enumEvtTyp">
        /// The type of event
        /// </param>
        public static void AddEvent(bool isStartupEvent, Event_Types enumEvtTyp, string strDesc)
        {
            string strRptDesc = string.Empty;
            string strDateTime;
            string loginLine;
            string strDatabaseName = string.Empty;
            string strErrorDesc = string.Empty;

            try
            {
                string strRptTitle = GlobalValues.strReportRecord;

                // The Canada date is fixed as yyyy-MM-dd because GetRecentEventsFromLog parses it
                // back with that exact format. The time part still follows the current culture.
                if (Module1.IsCanadaLicense)
                {
                    string strDate = DateTime.Now.Date.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
                    string strTime = DateTime.Now.ToLongTimeString();
                    strDateTime = strDate + " " + strTime;
                }
                else
                {
                    // use current culture (U.S. users should be using U.S. dates)
                    strDateTime = DateUtilities.MBDate.CurDateTimeNow();
                }

                // Check the cases and populate the description accordingly
                if (enumEvtTyp == Event_Types.ReportStarted)
                {
                    strRptDesc = "=== Report processing started";
                }
                else if (enumEvtTyp == Event_Types.ReportCompleted)
                {
                    strRptDesc = "=== Report processing completed";
                }
                else if (enumEvtTyp == Event_Types.ReportUserCanceled)
                {
                    strRptDesc = "+++ Report processing cancelled by the user";
                }
                else if (enumEvtTyp == Event_Types.NoRecordsFound)
                {
                    strRptDesc = "No records found for the report";
                    // Connector exit codes set in this chain: 1 no records, 2 company opened
                    // exclusively, 3 spooler conflict, custom error or a failure in this method, 4
                    // connection, 5 SQL Server version, 6 upgrade needed, 7 version mismatch. The
                    // last event to set one wins, and Warning sets none.
                    SCAConnectorExitCode = 1;
                }
                else if (enumEvtTyp == Event_Types.ReportPrintSpoolerConflict)
                {
                    strRptDesc = "Report processing cancelled due to print spooler conflict";
                    strErrorDesc = strRptDesc;
                    SCAConnectorExitCode = 3;
                }
                else if (enumEvtTyp == Event_Types.ReportCustomErrorMsg || enumEvtTyp == Event_Types.Warning)
                {
                    if (enumEvtTyp == Event_Types.ReportCustomErrorMsg)
                    {
                        SCAConnectorExitCode = 3;
                    }

                    // Write a shorter description to the log
                    string shortDesc = strDesc;
                    // "was thrown." is 11 characters, so everything through it is dropped:
                    // "Exception of type 'X' was thrown. Disk full" becomes " Disk full". Only
                    // \r\n pairs are then removed, keeping the entry on one line for the
                    // line-by-line reader.
                    int index1 = shortDesc.IndexOf("was thrown.");
                    if (index1 >= 0)
                        shortDesc = shortDesc.Substring(index1 + 11);

                    strRptDesc = shortDesc.Replace("\r\n", "");
                    // Only spooler conflicts, custom errors and warnings fill strErrorDesc, so
                    // only they reach the connector's error file.
                    strErrorDesc = strRptDesc;
                }
                else if (enumEvtTyp == Event_Types.CompanyOpenedExclusive)
                {
                    strRptDesc = "Company database was opened with exclusive access by another user";
                    // For the database events, strDesc carries the database name, which becomes
                    // the second field; the fixed message is the description.
                    strDatabaseName = strDesc;
                    SCAConnectorExitCode = 2;
                }
                else if (enumEvtTyp == Event_Types.InvalidDatabaseConnection)
                {
                    strRptDesc = "Unable to connect to the database.";
                    strDatabaseName = strDesc;
                    SCAConnectorExitCode = 4;
                }
                else if (enumEvtTyp == Event_Types.SQLServerVersionNotMinimum)
                {
                    strRptDesc = "Unable to connect to the database because SQL Server version does not meet the minimum requirements.";
                    SCAConnectorExitCode = 5;
                }
                else if (enumEvtTyp == Event_Types.CompanyNeedsUpgradeScript)
                {
                    strRptDesc = "Company database needs to be upgraded to the latest version.";
                    strDatabaseName = strDesc;
                    SCAConnectorExitCode = 6;
                }
                else if (enumEvtTyp == Event_Types.ProgramVersionMismatch)
                {
                    strRptDesc = "The report processing program version does not match the Sage 100 Contractor program version";
                    strDatabaseName = strDesc;
                    SCAConnectorExitCode = 7;
                }


                // In connector mode nothing goes to either text log; only strErrorDesc is written,
                // to the error file.
                if (!IsSCAConnector)
                {
                    // One trailing period is dropped from the logged description. The error-file
                    // text keeps it.
                    if (strRptDesc.EndsWith("."))
                    {
                        strRptDesc = strRptDesc.Substring(0, strRptDesc.Length - 1);
                    }

                    if(isStartupEvent)
                    {
                        // Startup lines hold three fields (date, database name or empty,
                        // description) and need no database connection.
                        loginLine = strDateTime + LOGDELIMITER + strDatabaseName + LOGDELIMITER + strRptDesc;
                        _startupLogContents.AppendLine(loginLine);
                    }
                    else
                    {
                        // A connection is opened for each event to look up the report title
                        // (rptttl in rptscd by recnum). If that fails, the outer catch logs it,
                        // sets exit code 3, and this event is not recorded.
                        using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            string strRptTtl = MiddleMan.GetField(con, "rptscd", "rptttl", strRptTitle, "recnum");
                            string databaseName = DatabaseConnection.singleton.Database.Name;

                            loginLine = strDateTime + LOGDELIMITER + databaseName + LOGDELIMITER + GlobalValues.strUserID + LOGDELIMITER +
                            strRptTitle + LOGDELIMITER + strRptTtl + LOGDELIMITER + strRptDesc;
                            _logContents.AppendLine(loginLine);
                        }
                    }
                }
                else
                {
                    // Write this custom error to the disk, if it is not empty, for SCP to read
                    if (strErrorDesc.Length > 0)
                    {
                        // The file is appended to, so several errors in one run become several
                        // lines. A write failure is only logged.
                        try
                        {
                            #region SARA_ERROR File

                            // Write the error file to the disk
                            using (StreamWriter sw = new StreamWriter(_SCACustomErrorFilePath, true, Encoding.Default))
                            {
                                // SCP will read and parse this output for failures and custom warnings/errors
                                sw.WriteLine(strErrorDesc.ToString());
                            }

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Could not write output error file to show pass/fail
                            Log.Exception(ex, "", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Log the message but don't display anything.
                Log.Exception(ex, "", "");

                // indicate an error exit code
                SCAConnectorExitCode = 3;
            }
        }

        /// <summary>
        /// Add an event without a description to our local log.
        /// </summary>
        /// <param name="enumEvtTyp">
        /// The type of event
        /// </param>
        public static void AddEvent(Event_Types enumEvtTyp)
        {
            AddEvent(false, enumEvtTyp, "");
        }

        public static void AddEvent(bool isStartupEvent, Event_Types enumEvtTyp)
        {
            AddEvent(isStartupEvent, enumEvtTyp, "");
        }



        public static List<string> GetRecentEventsFromStartupLog(StreamReader sReader, FileStream fStream, int numberOfDays)
        {
            return GetRecentEventsFromLog(string.Empty, true, sReader, fStream, numberOfDays);
        }

        public static List<string> GetRecentEventsFromLog(string loginName, StreamReader sReader, FileStream fStream, int numberOfDays)
        {
            return GetRecentEventsFromLog(loginName, false, sReader, fStream, numberOfDays);
        }

        private static List<string> GetRecentEventsFromLog(string loginName, bool isStartupLog, StreamReader sReader, FileStream fStream, int numberOfDays)
        {
            List<string> eventList = new List<string>();

            // The cutoff is midnight numberOfDays before today, compared with >=. With 90, an
            // entry dated exactly 90 days ago is kept and one from 91 days ago is dropped.
            DateTime minValidEventLogDateTime = DateTime.Today.AddDays(-numberOfDays);
            DateTime.TryParseExact(minValidEventLogDateTime.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US")), "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out minValidEventLogDateTime);

            string strRptFile = string.Empty;

            if (isStartupLog)
                strRptFile = GetStartupEventLogFilePath();
            else
                strRptFile = GetEventLogFilePath(loginName);

            try
            {
                sReader = new StreamReader(fStream);
                while (!sReader.EndOfStream)
                {
                    string event_log_line = sReader.ReadLine();
                    string eventLoginTimeAndDescription = event_log_line;

                    // Quoted lines use a fixed-width layout, counted inside the quotes, and are
                    // rewritten to the delimited form: characters 0-9 option, 10-59 database,
                    // 60-76 date and time (":00" seconds added), 77 onward description.
                    if(eventLoginTimeAndDescription.StartsWith("\"") && eventLoginTimeAndDescription.EndsWith("\""))
                    {
                        // This is from a SCP generated log file

                        eventLoginTimeAndDescription = eventLoginTimeAndDescription.Substring(1, eventLoginTimeAndDescription.Length - 2);

                        // A quoted line shorter than 77 characters inside the quotes throws here,
                        // which ends the whole scan in the catch below. Lines collected so far are
                        // still returned.
                        string reportOption = eventLoginTimeAndDescription.Substring(0, 10).Trim();
                        string compnayDbName = eventLoginTimeAndDescription.Substring(10, 50).Trim();
                        string eventDateTime = eventLoginTimeAndDescription.Substring(60, 17) + ":00";
                        // Collapses a double space in the date-time text to one.
                        eventDateTime = eventDateTime.Replace("  ", " ");
                        string eventDescription = eventLoginTimeAndDescription.Substring(77).Trim();
                        string userID = string.Empty;
                        string reportName = string.Empty;

                        // Converted lines skip the date check, so they are kept whatever their
                        // age. Report name and user ID are left empty.
                        string event_log_with_delimiters_added = eventDateTime + LOGDELIMITER + compnayDbName + LOGDELIMITER + reportName +
                            LOGDELIMITER + reportOption + LOGDELIMITER + userID + LOGDELIMITER + eventDescription;

                        eventList.Add(event_log_with_delimiters_added);
                    }
                    else
                    {
                        // Get Date
                        string evtDate = StringUtilities.MBString.Str_Nxt_Stx(ref eventLoginTimeAndDescription, " ").Trim();

                        // If we found a vlaid date, check to see if the report event is within the correct date.
                        if (DateUtilities.MBDate.MbIsDate(evtDate))
                        {
                            // Parse the event date
                            DateTime eventLogDateTime;

                            // Lines whose leading text is not a date are dropped. For Canada a
                            // failed exact parse leaves DateTime.MinValue, which is below the
                            // cutoff, so that line is dropped too.
                            if (Module1.IsCanadaLicense)
                            {
                                DateTime.TryParseExact(evtDate, "yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out eventLogDateTime);
                            }
                            else
                            {
                                eventLogDateTime = DateUtilities.MBDate.Parse(evtDate);
                            }


                            // Check to see if this event occurred after the allowed number of previous days
                            if (eventLogDateTime >= minValidEventLogDateTime)
                            {
                                // this log should be included if it falls within the requested number of days
                                eventList.Add(event_log_line);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // The error goes through AddEvent, so it sets exit code 3 and lands in the
                // in-memory log rather than in the list returned here. The \r\n in the message is
                // removed there.
                AddEvent(isStartupLog, Event_Types.ReportCustomErrorMsg, "Error opening scheduled report event file: \r\n" + ex.Message);
            }                

            return eventList;
        }

        
        /// <summary>
        /// Set the custom error path from the report output path.  For SCA, it will output errors to the report name with 
        /// SARA_ERROR extension appended.  This is used so that the SCP can pick up file failures and even custom warnings/error.
        /// </summary>
        public static void SetCustomErrorPath(string reportOutputPath)
        {
            // Set this only for a SCA connector
            _SCACustomErrorFilePath = reportOutputPath.ToLower().Replace(".pdf", ".SARA_ERROR");
        }


        /// <summary>
        /// Determines whether the log file is using the older date format of yyyy/MM/dd
        /// The last version of SARA used this format while the latest version uses yyyy-MM-dd
        /// only for the Canada version of Sage 100 Contractor
        /// </summary>
        private static bool LogFileUsesOlderDateFormat(string loginName)
        {
            bool logFileUsesOldDateFormat = false;

            // OpenOrCreate creates an empty log if none exists; an empty log counts as the newer
            // format. This stream is closed before the exclusive open.
            using (var oldFileStream = new FileStream(GetEventLogFilePath(loginName), FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader sReader = new StreamReader(oldFileStream))
                {
                    string oldEventLogLine = string.Empty;
                    while ((oldEventLogLine = sReader.ReadLine()) != null)
                    {
                        string tempEventLog = oldEventLogLine;

                        // Get Date
                        string evtDate = StringUtilities.MBString.Str_Nxt_Stx(ref tempEventLog, " ").Trim();

                        if (evtDate.Length > 0)
                        {
                            logFileUsesOldDateFormat = evtDate.Contains("/");
                        }
                        // Only the first line decides. An empty leading token counts as the newer
                        // format even if later lines use slashes.
                        break;
                    }
                }
            }
            return logFileUsesOldDateFormat;
        }

        #endregion









        #region Initialize and manage the startup event log file

        /// <summary>
        /// Get the startup log file path
        /// </summary>
        public static string GetStartupEventLogFilePath()
        {
            // No login name is used here, so all users share this one file, opened exclusively
            // like the per-user log.
            return PathHelper.UserLocalAppDataRootSQL + @"SaraInitializationEventLog.txt";
        }

        /// <summary>
        /// Open/re-open the startup event log in read/write mode so that we can read it initially and
        /// write to it as events occur.  
        /// </summary>
        public static void InitializeStartupLogFile()
        {
            // Same unlimited 60-second retry as InitializeLogFile.
            bool locked = true;
            while (locked)
            {
                try
                {
                    _startupLogFile = new FileStream(GetStartupEventLogFilePath(), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    locked = false;
                }
                catch (Exception ex)
                {
                    Log.Exception(ex, "", "");
                    Thread.Sleep(60000);
                }
            }
            _startupLogReader = new StreamReader(_startupLogFile);

            // Same 90-day trim as the per-user log. Startup lines carry three fields but are
            // filtered by the same leading date.
            List<string> logs = GetRecentEventsFromStartupLog(_startupLogReader, _startupLogFile, 90); // last 90 days only
            if (logs.Count > 0)
            {
                foreach (string event_log_line in logs)
                {
                    _startupLogContents.AppendLine(event_log_line);
                }
            }
        }

        /// <summary>
        /// Close local log file by writing out, then closing.
        /// </summary>
        /// 

        public static void CloseStartupLogFile()
        {
            if (_startupLogFile != null)
            {
                // Truncate, then rewrite the whole buffer, as in CloseLogFile.
                _startupLogFile.SetLength(0);
                StreamWriter sw = new StreamWriter(_startupLogFile);
                sw.Write(_startupLogContents.ToString());
                sw.Close();

                _startupLogReader.Close();
                _startupLogFile.Close();
            }
        }
        #endregion



    }
}
